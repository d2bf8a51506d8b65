using System;

namespace SupremaServer
{
    /// <summary>
    /// What the server keeps for one connected terminal: the connection handle, the Suprema
    /// device type and the terminal's id (its serial number).
    /// </summary>
    public class DevicesValues
    {
        public int handle;
        public int deviceType;
        public uint serialNumber;

        public DevicesValues(int handle, int deviceType, uint serialNumber)
        {
            this.handle = handle;
            this.deviceType = deviceType;
            this.serialNumber = serialNumber;
        }
    }

    public delegate void LogEventHandler(object sender, LogEventArgs e);

    /// <summary>One event a terminal reported: who, where, when and which kind.</summary>
    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(uint deviceID, string ip, int userID, int eventType, DateTime time, int tnaEvent)
        {
            DeviceID = deviceID;
            Ip = ip;
            UserID = userID;
            EventType = eventType;
            Time = time;
            TnaEvent = tnaEvent;
        }

        public uint DeviceID { get; }

        public string Ip { get; }

        public int UserID { get; }

        public int EventType { get; }

        public DateTime Time { get; }

        public int TnaEvent { get; }
    }
}
