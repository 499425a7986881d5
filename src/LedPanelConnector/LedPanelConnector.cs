/*
 * Drives an LED display panel over the network through the CP5200 native library, as one kind of
 * DeviceConnection. Each command that reaches the panel (connect, set clock, send text, send
 * static text, send picture) first calls InitComm. InitComm turns the configured IP into a uint
 * and passes it, with the port, an all-ones mask and a timeout, to CP5200_Net_Init. After that,
 * the command treats a negative library result as failure. The remaining overrides either return a
 * fixed value without touching the panel, or throw inside their own try so that the catch records
 * the error, raises ErrorConnectingDevice and returns a fixed value. Colors are packed as BGR
 * integers, and font size and style are packed into one int for the text commands.
 */
using DeviceConnections;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using AccessUtils;

namespace LedPanelConnector
{
    /// <summary>
    /// Only ConnectEthernet, SetDeviceTime, SendTextLedPanel, SendStaticTextLedPanel and
    /// SendPictureLedPanel call into CP5200. Every other override answers from local code alone.
    /// </summary>
    public class LedPanelConnector : DeviceConnections.DeviceConnection
    {
        /// <summary>
        /// Decides which branch of InitComm runs. Holding 1, it selects the network branch, which
        /// uses Ip and Port.
        /// </summary>
        private byte m_nCommType = 1;
        /// <summary>
        /// Passed unchanged as the last argument of CP5200_Net_Init on every InitComm call.
        /// </summary>
        private int m_nTimeout = 3600;
        private long[] m_lBaudtbl = new long[] { 115200L, 57600L, 38400L, 19200L, 9600L, 4800L, 2400L };

        /// <summary>
        /// Forwards all settings to DeviceConnection, inserting false for the two base parameters
        /// that follow communicationPassword. It then sets both the device type and the time-track
        /// device type to LED_PANEL.
        /// </summary>
        public LedPanelConnector(
            string idDevice,
            string name,
            string location,
            string ip,
            int port,
            bool enable,
            string communicationLogin,
            string communicationPassword,
            bool timeDevice,
            bool accessDevice,
            bool deleteMovimentsAfterImport,
            bool isIntegrated,
            bool needCardConversion,
            bool needSentTwoCards,
            int numberToAddTwoCards,
            bool useGroups,
            int addHoursInDaylightSavings,
            int deviceTimeZone,
            int valueAddInSummerTime,
            bool timeAndAccessMovementDefinedInDevice,
            bool exclusiveTaskDevice,
            int secondsToIgnoreMovementsFromIntegrationDevice,
            bool realTimeMovs)
          : base(
          idDevice,
          name,
          location,
          ip,
          port,
          enable,
          communicationLogin,
          communicationPassword,
          false,
          false,
          timeDevice,
          accessDevice,
          deleteMovimentsAfterImport,
          isIntegrated,
          needCardConversion,
          needSentTwoCards,
          numberToAddTwoCards,
          useGroups,
          addHoursInDaylightSavings,
          deviceTimeZone,
          valueAddInSummerTime,
          timeAndAccessMovementDefinedInDevice,
          exclusiveTaskDevice,
          secondsToIgnoreMovementsFromIntegrationDevice,
          realTimeMovs)
        {
            _deviceType = DevicesType.LED_PANEL;
            _timeTrackDeviceType = TimeTrackDevicesType.LED_PANEL;
        }

        /// <summary>
        /// Parses a dotted IPv4 string and reverses the byte order of IPAddress.Address. On a
        /// little-endian machine this leaves the first octet in the most significant byte.
        /// </summary>
        private uint GetIP(string strIp)
        {
            // Parse throws on null or malformed text, and reading Address throws for an IPv6
            // address. InitComm catches either exception, logs it and returns -1.
            System.Net.IPAddress address = System.Net.IPAddress.Parse(strIp);
            uint ip = (uint)address.Address;
            ip = ((ip & 0xFF000000) >> 24) + ((ip & 0x00FF0000) >> 8) + ((ip & 0x0000FF00) << 8) + ((ip & 0x000000FF) << 24);
            return ip;
        }

        /// <summary>
        /// Returns the CP5200_Net_Init result, or -1 when the call is skipped or anything throws.
        /// Exceptions are logged, not rethrown. Only ConnectEthernet checks this value. The other
        /// callers ignore it and rely on their own command's result.
        /// </summary>
        private int InitComm()
        {
            int ret = -1;

            try
            {
                if (m_nCommType == 0)
                {
                }
                else
                {
                    uint ip = GetIP(Ip);
                    uint mask = GetIP("255.255.255.255");
                    if (ip != 0 && mask != 0)
                        ret = CP5200.CP5200_Net_Init(ip, Port, mask, m_nTimeout);

                    // Logged on every pass, including the -1 left when the init call was skipped.
                    LogMessage("res led: " + ret);
                }
            }
            catch (Exception error)
            {
                LogMessage("error init comm led panel: " + error.Message, error);
            }

            return ret;
        }

        /// <summary>
        /// Succeeds when InitComm returns zero or more. The method returns _connected, which is set
        /// to true only on that path.
        /// </summary>
        public override bool ConnectEthernet()
        {
            // Cleared before the attempt, so a negative InitComm result leaves Connected false.
            Connected = false;
            try
            {
                if (InitComm() >= 0)
                {
                    Connected = true;
                    _connected = true;
                }
            }
            catch (System.Exception error)
            {
                // Builds the error text from the last-error description plus the exception message
                // and source, then reports it through ErrorConnectingDevice.
                _lastError = LastError.NET_ERROR_CONNECTING;
                _lastErrorString = GetStringFromLastError() + "\n" + error.Message + "\nSource : " + error.Source;

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
            return _connected;
        }

        /// <summary>
        /// Sends nothing to the panel. It only clears both connection flags and returns true.
        /// </summary>
        public override bool Disconnect()
        {
            try
            {
                Connected = false;
                _connected = false;
                return true;
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_DISCONNECTING;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Reports success without sending anything to the panel.
        /// </summary>
        public override bool Restart(string idDevices)
        {
            try
            {
                return true;
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_RESTART;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without acting. The LED panel has no door, so nothing is unlocked.
        /// </summary>
        public override bool UnlockDoor(string idDevices, int delay, int doorNumber, bool manualClosing)
        {
            try
            {
                return true;
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// The try block throws unconditionally, so every call takes the catch path. The catch
        /// stores NET_ERROR_CONNECTING in _lastError and turns it into text with
        /// GetStringFromLastError. It then raises ErrorConnectingDevice with this device's id,
        /// name, IP and the current time, and returns an empty string. The later overrides built
        /// this way differ only in the error code stored and the value returned.
        /// </summary>
        public override string ReadFingerPrint()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.NET_ERROR_CONNECTING;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }
        /// <summary>
        /// Raises the error event and returns a new DataTable with no columns, not null.
        /// </summary>
        public override DataTable ReadFingerPrintZKUSBv10()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.NET_ERROR_CONNECTING;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return new DataTable();
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool SwitchRelay(string idDevice, int doorNumber, bool activate)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.NET_ERROR_CONNECTING;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false, so the SDK is never reported as initialised.
        /// </summary>
        public override bool InitSDK()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event with ERROR_SETTING_ACCESS_PERIODS_TO_USER, yet returns true. A
        /// caller that checks only the bool sees success.
        /// </summary>
        public override bool SetAccessPeriodOfTime(System.DateTime startTime1, System.DateTime stopTime1, System.DateTime startTime2, System.DateTime stopTime2, System.DateTime startTime3, System.DateTime stopTime3)
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_SETTING_ACCESS_PERIODS_TO_USER;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event and returns false. No table is touched.
        /// </summary>
        public override bool RemoveIDFromHashTable(string key)
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string FirmwareVersion()
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the panel clock from this machine's local time, shifted by the given GMT offset and
        /// by the summer-time addition when daylight saving is in effect. Returns true only when
        /// CP5200_Net_SetTime gives zero or more. Any exception yields false after the error event.
        /// </summary>
        public override bool SetDeviceTime(int timeZoneGMT)
        {
            try
            {
                // The init result is ignored. A failed init shows up only through the set-time
                // result or an exception.
                InitComm();
                int ret;
                byte[] time = new byte[7];

                DateTime dateTimePriorTimeZoneConversion = DateTime.Now;
                // Only offsets from -12 to 12 are applied. For example, 3 turns 10:30:15 into
                // 13:30:15, while 14 leaves the time as it is.
                if (timeZoneGMT <= 12 && timeZoneGMT >= -12)
                {
                    dateTimePriorTimeZoneConversion = dateTimePriorTimeZoneConversion.AddHours(timeZoneGMT);
                }
                // Applies only when ValueAddInSummerTime is non-zero and the local zone is in
                // daylight saving right now. For example, a value of 1 turns 13:30:15 into
                // 14:30:15.
                if (ValueAddInSummerTime != 0)
                {
                    if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                    {
                        dateTimePriorTimeZoneConversion = dateTimePriorTimeZoneConversion.AddHours(ValueAddInSummerTime);
                    }
                }

                // Packs the time in this order: second, minute, hour, weekday, day, month,
                // two-digit year.
                time[0] = Convert.ToByte(dateTimePriorTimeZoneConversion.Second);
                time[1] = Convert.ToByte(dateTimePriorTimeZoneConversion.Minute);
                time[2] = Convert.ToByte(dateTimePriorTimeZoneConversion.Hour);
                // The DayOfWeek enum gives Sunday as 0 through Saturday as 6.
                time[3] = Convert.ToByte(Convert.ToInt32(dateTimePriorTimeZoneConversion.DayOfWeek));
                time[4] = Convert.ToByte(dateTimePriorTimeZoneConversion.Day);
                time[5] = Convert.ToByte(dateTimePriorTimeZoneConversion.Month);
                // Stores the year as an offset from 2000, so a year of 2000+n stores n. A year
                // outside 2000 to 2255 makes Convert.ToByte throw OverflowException, which the
                // catch turns into false.
                time[6] = Convert.ToByte(dateTimePriorTimeZoneConversion.Year - 2000);
                ret = CP5200.CP5200_Net_SetTime(1, time);
                return ret >= 0;
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// No real-time reading exists for this device. Starting it always reports success.
        /// </summary>
        public override bool StartRealTimeReads()
        {
            return true;
        }

        /// <summary>
        /// Stopping real-time reading always reports success, since nothing was started.
        /// </summary>
        public override bool StopRealTimeReads()
        {
            return true;
        }

        /// <summary>
        /// Serial connection is not used. It raises the error event and returns false, so only
        /// ConnectEthernet can connect.
        /// </summary>
        public override bool ConnectCOM()
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Nothing can be in progress, so cancelling always returns true.
        /// </summary>
        public override bool CancelOperation()
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool StartIdentifyMode()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false. No enrolment starts.
        /// </summary>
        public override bool StartEnroll(int userId, int fingerID)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false. The enrolment data is discarded.
        /// </summary>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Same as the overload above. The template bytes are also discarded.
        /// </summary>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false. The face data is discarded.
        /// </summary>
        public override bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Accepts and discards the user data and returns true without raising any event.
        /// </summary>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime)
        {
            return true;
        }
        /// <summary>
        /// Same as the overload above. The access flag and group are also discarded.
        /// </summary>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime)
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and returns null, so callers must check for null before reading
        /// rows.
        /// </summary>
        public override DataTable GetUserInfo(int dwEnrollNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Raises the error event and returns null.
        /// </summary>
        public override DataTable GetAllUserInfo()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Raises the error event, then returns the table built by
        /// AccessUtils.GenerateUserInformationTable instead of null.
        /// </summary>
        public override DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return AccessUtils.AccessUtils.GenerateUserInformationTable();
            }
        }

        /// <summary>
        /// Raises the error event and returns -1 for any requested info code.
        /// </summary>
        public override int GetDeviceInfo(int dwInfo)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }

        /// <summary>
        /// Raises the error event and returns false. The panel makes no sound.
        /// </summary>
        public override bool Beep(int delayMS)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without doing anything.
        /// </summary>
        public override bool PlaySound(int index)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without clearing anything.
        /// </summary>
        public override bool ClearLCD()
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without writing anything. In this class, text reaches the panel only
        /// through SendTextLedPanel and SendStaticTextLedPanel.
        /// </summary>
        public override bool WriteToLCD(int row, int col, string text)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ProductCode()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Raises the error event and returns -1.
        /// </summary>
        public override int GetDeviceStatus(int dwInfo)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }

        /// <summary>
        /// Raises the error event and returns null, whatever period is requested.
        /// </summary>
        public override DataTable GetGeneralLogData(bool byPeriod, System.DateTime startDate, System.DateTime endDate)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Returns true. No enrolment data exists to delete.
        /// </summary>
        public override bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber)
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and returns null.
        /// </summary>
        public override DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Returns true without any device action.
        /// </summary>
        public override bool ClearAdministrators()
        {
            return true;
        }

        /// <summary>
        /// Returns true without any device action, whatever period is given.
        /// </summary>
        public override bool ClearLog(bool byPeriod, System.DateTime startDate, System.DateTime endDate)
        {
            return true;
        }

        /// <summary>
        /// Returns true without any device action.
        /// </summary>
        public override bool ClearAllData()
        {
            return true;
        }

        /// <summary>
        /// Returns true for both enable and disable, without any device action.
        /// </summary>
        public override bool EnableDevice(bool enable)
        {
            return true;
        }

        /// <summary>
        /// Raises the error event. Having no return value, it gives the caller no sign of the
        /// failure other than the event and _lastError.
        /// </summary>
        public override void SetCardNumber(int index, uint cardNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool RefreshData()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool ReleaseMovimentsOnBuffer()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true. The time-zone list is ignored.
        /// </summary>
        public override bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds)
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and still returns true.
        /// </summary>
        public override bool EnableUser(int enrollNumber, bool enable)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Returns true. The group is ignored.
        /// </summary>
        public override bool SetUserGroup(int enrollNumber, string idGroup, int userGroup)
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and still returns true.
        /// </summary>
        public override bool SetGroupTZ(int groupId, ArrayList timeZoneIds)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Returns true. The week table is ignored.
        /// </summary>
        public override bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone)
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and still returns true.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Same as the overload above, with the schedule group also ignored.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Returns true at once, raising no event. This differs from the two overloads above.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces)
        {
            return true;
        }

        /// <summary>
        /// After raising its own error event, it calls GetGeneralLogData. That call raises a second
        /// ErrorConnectingDevice event and returns null, so the caller gets null and two events.
        /// </summary>
        public override DataTable GetNewRecords()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
            }
        }

        /// <summary>
        /// Raises the error event and returns true. The string overload returns true without
        /// raising any event.
        /// </summary>
        public override bool Restart()
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Returns true without acting.
        /// </summary>
        public override bool UnlockDoor(int delay, int doorNumber)
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool ReadCard()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true. Every slot value is ignored.
        /// </summary>
        public override bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3)
        {
            return true;
        }

        /// <summary>
        /// Returns true. The authorisation is ignored.
        /// </summary>
        public override bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId)
        {
            return true;
        }

        /// <summary>
        /// Like ReadFingerPrint, it stores NET_ERROR_CONNECTING rather than the code used by the
        /// other enrolment overloads. It returns false.
        /// </summary>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.NET_ERROR_CONNECTING;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string. No work code is stored.
        /// </summary>
        public override string setWorkCode(string workCodeId, string workCodeName)
        {
            return "";
        }

        /// <summary>
        /// Returns true whether or not ConnectEthernet succeeded.
        /// </summary>
        public override bool CheckConnection()
        {
            return true;
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadTag()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool WriteTag(string tagNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns null instead of template bytes.
        /// </summary>
        public override byte[] StartEnrollWithReturn(int userId, int fingerID)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadCardWithReturn()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadSystemInfo()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ReadConfig()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Raises the error event and still returns true. No network setting is changed.
        /// </summary>
        public override bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event and still returns true.
        /// </summary>
        public override bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event and still returns true.
        /// </summary>
        public override bool deleteInbioMultiCard(string index, string group)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult)
        {
            // Assigned before the try so the out parameter is set on every path, as C# requires
            // before any return.
            strResult = "";
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ERROR_UNLOCKING_DOOR_SOLENOID;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without sending anything.
        /// </summary>
        public override bool SendInbioInformation()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty string. No screenshot is taken or saved.
        /// </summary>
        public override string ScreenShot(string path)
        {
            return "";
        }

        /// <summary>
        /// Packs a color as 0x00BBGGRR and drops alpha. Pure red (R=255, G=0, B=0) gives "0000FF",
        /// which is 255. A color with R=0x12, G=0x34, B=0x56 gives 0x563412.
        /// </summary>
        public static int GetColor(Color color)
        {
            string strColor = color.B.ToString("X2") + color.G.ToString("X2") + color.R.ToString("X2");
            // Six hex digits are at most 0xFFFFFF, so the parse always fits an int.
            return Convert.ToInt32(strColor.Replace("#", ""), 16);
        }

        /// <summary>
        /// Builds a four-byte font word. Byte 0 holds the size, byte 1 is 0, byte 2 holds the style
        /// bits followed by 01111, and byte 3 is 0.
        /// </summary>
        private int getFontSizeStyle(int fSize, int fStyle)
        {
            // A style of 0 gives "0", padded to "000". A style of 5 gives "101", which needs no
            // padding.
            string sStyle = Convert.ToString(fStyle, 2);
            byte[] bFontStyle = new byte[4];
            if (sStyle.Length == 1)
                sStyle = "00" + sStyle;
            if (sStyle.Length == 2)
                sStyle = "0" + sStyle;

            bFontStyle[0] = Convert.ToByte(fSize);
            bFontStyle[1] = Convert.ToByte(0);
            // A style of 0 gives "00001111" (0x0F) and a style of 5 gives "10101111" (0xAF). A
            // style above 7 or below 0 yields more than eight bits, and Convert.ToByte throws
            // OverflowException. The same happens for a size above 255.
            bFontStyle[2] = Convert.ToByte(sStyle + "01111", 2);
            bFontStyle[3] = Convert.ToByte(0);
            // BitConverter reads the bytes in machine order. On a little-endian machine, size 16
            // with style 0 gives bytes {16,0,15,0}, which is 0x000F0010 (983056).
            return BitConverter.ToInt32(bFontStyle, 0);
        }

        /// <summary>
        /// Sends scrolling text to a window of the panel and returns true when CP5200_Net_SendText
        /// gives zero or more. This method has no try, so parse, overflow or library exceptions
        /// reach the caller.
        /// </summary>
        public override bool SendTextLedPanel(int window, string text, string color, int font)
        {
            InitComm();
            // Accepts HTML color forms such as "#FF0000" or a known color name, then converts the
            // color to the BGR int the call expects.
            Color objColor = System.Drawing.ColorTranslator.FromHtml(color);
            int colorLed = GetColor(objColor);
            // The style is always 0 here, so the style byte is always 0x0F and only the font size
            // varies.
            int fontStyle = getFontSizeStyle(font, 0);
            // These display settings are the same for every call. Only the window, text, color and
            // font come from the caller.
            int mode = 0x3;
            int speed = 0;
            int stay = 3;
            int swipe = 1;
            // The text is copied into unmanaged memory as ANSI, using the system code page.
            // Characters that the page cannot represent are replaced.
            IntPtr ptr = Marshal.StringToHGlobalAnsi(text);
            int ret = CP5200.CP5200_Net_SendText(1, window, ptr, colorLed, fontStyle, mode, speed, stay, swipe);
            if (ret >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends fixed text into a window sized from the panel dimensions. It returns true when
        /// CP5200_Net_SendStatic gives zero or more.
        /// </summary>
        public override bool SendStaticTextLedPanel(int window, string text, string color, int font, int width, int height)
        {
            InitComm();
            Color objColor = System.Drawing.ColorTranslator.FromHtml(color);
            int colorLed = GetColor(objColor);
            int mode = 1;
            int[] rcWins = new int[8];
            GetSplitWnd(rcWins, width, height);
            IntPtr ptr = Marshal.StringToHGlobalAnsi(text);
            // The font value is passed raw, not through getFontSizeStyle. The area always starts
            // at 0,0 and measures width/2 by height whatever the window, so a 128x32 panel gets
            // 64x32.
            int ret = CP5200.CP5200_Net_SendStatic(1, window, ptr, colorLed, font, mode, 0, 0, rcWins[2] - rcWins[0], rcWins[3] - rcWins[1]);

            if (ret >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fills two rectangles of four ints each (left, top, right, bottom). Both start at 0,0 and
        /// span half the width and the full height. The array must hold at least 8 ints. Integer
        /// division rounds down, so a width of 127 gives 63.
        /// </summary>
        private void GetSplitWnd(int[] rcWins, int nWidth, int nHeight)
        {
            rcWins[0] = 0;
            rcWins[1] = 0;
            rcWins[2] = nWidth / 2;
            rcWins[3] = nHeight;
            rcWins[4] = 0;
            rcWins[5] = 0;
            rcWins[6] = nWidth / 2;
            rcWins[7] = nHeight;
        }

        /// <summary>
        /// Sends a picture to one of the two split windows and returns true when
        /// CP5200_Net_SendPicture gives zero or more.
        /// </summary>
        public override bool SendPictureLedPanel(int window, int width, int height, string picture)
        {
            int ret;
            int[] rcWins = new int[8];
            GetSplitWnd(rcWins, width, height);
            InitComm();
            // The window number selects its rectangle at offset window*4. Window 1 reads
            // rcWins[6]-rcWins[4] = width/2 and rcWins[7]-rcWins[5] = height. A window below 0 or
            // above 1 indexes past the array and throws IndexOutOfRangeException, which is not
            // caught here.
            ret = CP5200.CP5200_Net_SendPicture(1, window, 0, 0, rcWins[2 + (window * 4)] - rcWins[window * 4], rcWins[3 + (window * 4)] - rcWins[1 + (window * 4)], Marshal.StringToHGlobalAnsi(picture), 1, 0, 3, 0);

            if (ret >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true without any device action.
        /// </summary>
        public override bool SupremaRemoveDoor()
        {
            return true;
        }
        /// <summary>
        /// Returns true. Every door setting is ignored.
        /// </summary>
        public override bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType, string supremaSecureIO, bool supremaDoorRelayFromSecureIO, bool supremaExitButtonFromSecureIO, int supremaSensorRelay, int supremaSensorSwitchType, bool supremaSensorFromSecureIO)
        {
            return true;
        }

        /// <summary>
        /// Returns true. The authentication settings are ignored.
        /// </summary>
        public override bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess, int authTimeout)
        {
            return true;
        }
        /// <summary>
        /// Returns true. The system settings are ignored.
        /// </summary>
        public override bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted, bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper)
        {
            return true;
        }
        /// <summary>
        /// Returns true. No counter is cleared.
        /// </summary>
        public override bool ClearCountPeople()
        {
            return true;
        }
        /// <summary>
        /// Returns an empty string because no slave device is searched for.
        /// </summary>
        public override string SupremaFindSlave()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns true. The RS485 mode is ignored.
        /// </summary>
        public override bool SupremaSetRS485(int mode)
        {
            return true;
        }
    }
}
