/*
 * Defines an abstract base for device connectors. The constructor stores the device's identity and
 * address, and subclasses keep the connection flag and last error code in protected fields.
 * ErrorConnectingDevice hands error details to any host subscribed to DeviceConnError, and
 * GetStringFromLastError turns the current code into message text that a subclass can put in those
 * details. The rest is a long set of abstract operations (connection, users, enrollment, logs,
 * doors, display panels, device configuration) that every concrete connector must override,
 * including operations its device has no use for.
 */
using System;
using System.Collections;
using System.Data;

namespace DeviceConnections
{
    /// <summary>
    /// Holds no connection itself. A subclass must keep _connected and _lastError current, since
    /// Connected and GetStringFromLastError read only these fields.
    /// </summary>
    public abstract class DeviceConnection
    {
        protected string _idDevice;
        protected string _name;
        protected string _ip;
        protected bool _connected;
        /// <summary>
        /// Starts as NET_ERROR_CONNECTING, the enum's zero member, until a subclass assigns it. A
        /// fresh instance therefore already maps to the connecting-error message.
        /// </summary>
        protected LastError _lastError;
        /// <summary>
        /// Starts as empty rather than null, so it can be concatenated or compared without a null
        /// check.
        /// </summary>
        protected string _lastErrorString = string.Empty;
        /// <summary>
        /// Never set here; both type fields keep LED_PANEL, their zero member, unless a subclass
        /// assigns them.
        /// </summary>
        protected DevicesType _deviceType;
        protected TimeTrackDevicesType _timeTrackDeviceType;
        /// <summary>
        /// Private and read-only through Port and ValueAddInSummerTime, so these values are fixed
        /// after construction, even for subclasses.
        /// </summary>
        private int _port;
        private int _valueAddInSummerTime;

        /// <summary>
        /// C# lets only the declaring class invoke an event, so subclasses raise this one through
        /// ErrorConnectingDevice.
        /// </summary>
        public event EventHandler<DeviceConnErrorEventArgs> DeviceConnError;

        /// <summary>
        /// Stores the id, name, address, port and summer-time value without validating them. A
        /// malformed or unreachable address only shows up when a subclass tries to connect; the
        /// tests expect ConnectEthernet to fail for both of their bad addresses.
        /// </summary>
        protected DeviceConnection(
            string idDevice,
            string name,
            string location,
            string ip,
            int port,
            bool enable,
            string communicationLogin,
            string communicationPassword,
            bool flag1,
            bool flag2,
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
        {
            _idDevice = idDevice;
            _name = name;
            _ip = ip;
            _port = port;
            _valueAddInSummerTime = valueAddInSummerTime;
        }

        /// <summary>
        /// The public setter changes the flag without any connect or disconnect, so Connected
        /// reports what was last set, not the real state of the link.
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        public string Ip
        {
            get { return _ip; }
        }

        public int Port
        {
            get { return _port; }
        }

        public int ValueAddInSummerTime
        {
            get { return _valueAddInSummerTime; }
        }

        /// <summary>
        /// Writes straight to the console, so the output lands wherever Console.Out points; the
        /// tests redirect it to a buffer.
        /// </summary>
        protected void LogMessage(string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Formats the message, a space, then the error text in parentheses. "Send failed" with an
        /// exception whose Message is "timeout" prints "Send failed (timeout)". A null error throws
        /// NullReferenceException.
        /// </summary>
        protected void LogMessage(string message, System.Exception error)
        {
            Console.WriteLine(message + " (" + error.Message + ")");
        }

        /// <summary>
        /// Maps the current _lastError to a fixed English message, one distinct text per code. Any
        /// other value, such as an integer cast to LastError, yields an empty string.
        /// </summary>
        protected string GetStringFromLastError()
        {
            switch (_lastError)
            {
                case LastError.NET_ERROR_CONNECTING:
                    return "Error connecting to the device.";
                case LastError.ERROR_DISCONNECTING:
                    return "Error disconnecting from the device.";
                case LastError.ERROR_RESTART:
                    return "Error restarting the device.";
                case LastError.ERROR_UNLOCKING_DOOR_SOLENOID:
                    return "Error unlocking the door.";
                case LastError.ERROR_SETTING_ACCESS_PERIODS_TO_USER:
                    return "Error setting the access periods of the user.";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Copies the delegate into a local before the null check, so a subscriber removed on
        /// another thread between the check and the call cannot cause a null invocation. With no
        /// subscribers it does nothing and throws nothing. Sender and args pass through unchanged,
        /// so the caller builds DeviceConnErrorEventArgs itself.
        /// </summary>
        protected void ErrorConnectingDevice(object sender, DeviceConnErrorEventArgs e)
        {
            EventHandler<DeviceConnErrorEventArgs> handler = DeviceConnError;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Every non-abstract subclass must override each abstract member below, so adding one here
        /// forces a change in all of them. Program prints the bool results exactly as they are
        /// returned.
        /// </summary>
        public abstract bool ConnectEthernet();
        public abstract bool Disconnect();
        public abstract bool Restart(string idDevices);
        public abstract bool UnlockDoor(string idDevices, int delay, int doorNumber, bool manualClosing);
        public abstract string ReadFingerPrint();
        public abstract DataTable ReadFingerPrintZKUSBv10();
        public abstract bool SwitchRelay(string idDevice, int doorNumber, bool activate);
        public abstract bool InitSDK();
        public abstract bool SetAccessPeriodOfTime(System.DateTime startTime1, System.DateTime stopTime1, System.DateTime startTime2, System.DateTime stopTime2, System.DateTime startTime3, System.DateTime stopTime3);
        public abstract bool RemoveIDFromHashTable(string key);
        public abstract string FirmwareVersion();
        public abstract bool SetDeviceTime(int timeZoneGMT);
        public abstract bool StartRealTimeReads();
        public abstract bool StopRealTimeReads();
        public abstract bool ConnectCOM();
        public abstract bool CancelOperation();
        public abstract bool StartIdentifyMode();
        public abstract bool StartEnroll(int userId, int fingerID);
        /// <summary>
        /// The three SetEnrollData overloads differ only in trailing template bytes and a version
        /// number. Each one needs its own override, and a call binds to one of them by argument
        /// count.
        /// </summary>
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes);
        public abstract bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length);
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime);
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime);
        public abstract DataTable GetUserInfo(int dwEnrollNumber);
        /// <summary>
        /// Program calls the three-flag overload with all flags true and reads only the column
        /// names of the returned table. The tests expect EnrollNumber, Name and CardNumber among
        /// them, even with no connection.
        /// </summary>
        public abstract DataTable GetAllUserInfo();
        public abstract DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm);
        public abstract int GetDeviceInfo(int dwInfo);
        public abstract bool Beep(int delayMS);
        public abstract bool PlaySound(int index);
        public abstract bool ClearLCD();
        public abstract bool WriteToLCD(int row, int col, string text);
        public abstract string ProductCode();
        public abstract int GetDeviceStatus(int dwInfo);
        public abstract DataTable GetGeneralLogData(bool byPeriod, System.DateTime startDate, System.DateTime endDate);
        public abstract bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber);
        public abstract DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber);
        public abstract bool ClearAdministrators();
        public abstract bool ClearLog(bool byPeriod, System.DateTime startDate, System.DateTime endDate);
        public abstract bool ClearAllData();
        public abstract bool EnableDevice(bool enable);
        public abstract void SetCardNumber(int index, uint cardNumber);
        public abstract bool RefreshData();
        public abstract bool ReleaseMovimentsOnBuffer();
        /// <summary>
        /// ArrayList and Hashtable are untyped, so overrides must cast the elements they read, and
        /// a wrong element type fails only at run time.
        /// </summary>
        public abstract bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds);
        public abstract bool EnableUser(int enrollNumber, bool enable);
        public abstract bool SetUserGroup(int enrollNumber, string idGroup, int userGroup);
        public abstract bool SetGroupTZ(int groupId, ArrayList timeZoneIds);
        public abstract bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone);
        /// <summary>
        /// The overload is chosen by argument types: a uint card with byte[] faces, with or without
        /// scheduleGroup, or a string card with a DataTable of faces.
        /// </summary>
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces);
        public abstract DataTable GetNewRecords();
        public abstract bool Restart();
        public abstract bool UnlockDoor(int delay, int doorNumber);
        public abstract bool ReadCard();
        /// <summary>
        /// Takes thirty values in a fixed order: three per day from Sunday to Saturday, then three
        /// for each of three holidays. The arguments are positional, so two swapped ones still
        /// compile.
        /// </summary>
        public abstract bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3);
        public abstract bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint);
        public abstract string setWorkCode(string workCodeId, string workCodeName);
        public abstract bool CheckConnection();
        public abstract string ReadTag();
        public abstract bool WriteTag(string tagNumber);
        public abstract byte[] StartEnrollWithReturn(int userId, int fingerID);
        public abstract string ReadCardWithReturn();
        public abstract string ReadSystemInfo();
        public abstract string ReadConfig();
        public abstract bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port);
        public abstract bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5);
        public abstract bool deleteInbioMultiCard(string index, string group);
        public abstract bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template);
        /// <summary>
        /// Because strResult is an out parameter, every override must assign it before returning,
        /// on failure as well.
        /// </summary>
        public abstract bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult);
        public abstract bool SendInbioInformation();
        public abstract string ScreenShot(string path);
        /// <summary>
        /// These three panel calls back Program's text, static and picture commands. The tests pass
        /// colour as "#RRGGBB" text and the picture as a file path.
        /// </summary>
        public abstract bool SendTextLedPanel(int window, string text, string color, int font);
        public abstract bool SendStaticTextLedPanel(int window, string text, string color, int font, int width, int height);
        public abstract bool SendPictureLedPanel(int window, int width, int height, string picture);
        public abstract bool SupremaRemoveDoor();
        public abstract bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType, string supremaSecureIO, bool supremaDoorRelayFromSecureIO, bool supremaExitButtonFromSecureIO, int supremaSensorRelay, int supremaSensorSwitchType, bool supremaSensorFromSecureIO);
        public abstract bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess, int authTimeout);
        public abstract bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted, bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper);
        public abstract bool ClearCountPeople();
        public abstract string SupremaFindSlave();
        public abstract bool SupremaSetRS485(int mode);
    }
}
