/*
 * Carries one device error to DeviceConnError subscribers: which device (id, name, address), when
 * it happened, and the message. Values are fixed in the constructor and only readable afterwards.
 */
using System;

namespace DeviceConnections
{
    public class DeviceConnErrorEventArgs : EventArgs
    {
        private string _idDevice;
        private string _name;
        private string _ip;
        private DateTime _date;
        private string _error;

        /// <summary>
        /// Stores the arguments exactly as given, with no checks, so null strings pass straight
        /// through to subscribers.
        /// </summary>
        public DeviceConnErrorEventArgs(string idDevice, string name, string ip, DateTime date, string error)
        {
            _idDevice = idDevice;
            _name = name;
            _ip = ip;
            _date = date;
            _error = error;
        }

        public string IdDevice
        {
            get { return _idDevice; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Ip
        {
            get { return _ip; }
        }

        public DateTime Date
        {
            get { return _date; }
        }

        public string Error
        {
            get { return _error; }
        }
    }
}
