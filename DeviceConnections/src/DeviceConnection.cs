using System;
using System.Data;

namespace DeviceConnections
{
    /// <summary>
    /// One terminal or relay box as the service and the desktop use it: its identity and flags,
    /// the connection, the punch log, the clock, users, work codes and doors. SuportedDevices
    /// creates the connector of each device type.
    /// </summary>
    public abstract partial class DeviceConnection
    {
        public enum TimeTrackDevicesType
        {
            ZK,
            ZK_DLL,
            ZK_COM,
            ZK_DLL_COM,
            ZK_COM_WEB,
            ZK_SDK_COM_WEB,
            ZK_COM_OLD,
            ZK_UNIVERSAL,
            ZK_UNIVERSAL_COM,
            ZK_Q,
            USB,
            USB_NV,
            SUPREMA_BIOTIME,
            SUPREMA,
            ANVIZ,
            FK,
            PC,
            MOBILE,
            RELAY,
            saturno,
            infoprocessamento3,
            vitaCloud,
            solo,
            safe,
            vitaPro,
            jetty,
        }

        public enum TimeTrackStatusDevice
        {
            LOG_COUNT,
        }

        /// <summary>The state of a row of MovimentsFromDevice.</summary>
        public enum TimeTrackStatusImport
        {
            Pending = 0,
        }

        protected DeviceConnection(TimeTrackDevicesType type, string idDevice, string name, string ip,
            bool isTimeDevice, bool isAdms, bool deleteMovimentsAfterImport, int addHoursInDaylightSavings)
        {
            TimeTrackDeviceType = type;
            IdDevice = idDevice;
            Name = name;
            Ip = ip;
            IsTimeDevice = isTimeDevice;
            IsAdms = isAdms;
            DeleteMovimentsAfterImport = deleteMovimentsAfterImport;
            AddHoursInDaylightSavings = addHoursInDaylightSavings;
        }

        public bool Enable { get; set; }

        public TimeTrackDevicesType TimeTrackDeviceType { get; }

        public string IdDevice { get; }

        public string Name { get; }

        public string Ip { get; }

        public bool Connected { get; set; }

        public bool IsAdms { get; }

        public bool IsTimeDevice { get; }

        public bool DeleteMovimentsAfterImport { get; }

        /// <summary>Hours added to a punch that falls in daylight-saving time.</summary>
        public int AddHoursInDaylightSavings { get; }

        /// <summary>Prepares the vendor library once, before the first connection.</summary>
        public virtual void InitSDK()
        {
        }

        public abstract bool ConnectEthernet();

        public virtual void Disconnect()
        {
            Connected = false;
        }

        /// <summary>Opens the door of the relay for delaySeconds.</summary>
        public abstract bool UnlockDoor(int delaySeconds, int relay);

        /// <summary>A count the terminal keeps (TimeTrackStatusDevice), or -1 when it can't be read.</summary>
        public abstract int GetDeviceStatus(int status);

        /// <summary>The punches not read before.</summary>
        public abstract DataTable GetNewRecords();

        /// <summary>The punch log, or only its punches from start to stop with useDateLimit.</summary>
        public abstract DataTable GetGeneralLogData(bool useDateLimit, DateTime start, DateTime stop);

        public abstract bool ClearLog(bool useDateLimit, DateTime start, DateTime stop);

        /// <summary>
        /// Sets the terminal's clock: 99 (any value outside -12..12) is this machine's local time,
        /// otherwise the time of that GMT offset.
        /// </summary>
        public abstract bool SetDeviceTime(int timeZoneGMT);

        /// <summary>Deletes one work code, or all of them with "-1".</summary>
        public abstract bool deleteWorkCode(string code);

        public abstract string setWorkCode(string code, string name);

        public abstract bool SetUserInfo(int enrollNumber, string name, string password, int privilege, bool enabled, string card, string fingerPrints, string faces);

        public abstract bool DeleteEnrollData(int enrollNumber, int backupNumber);

        /// <summary>Makes the terminal take up the changes written to it.</summary>
        public virtual bool RefreshData()
        {
            return Connected;
        }

        /// <summary>The time to send for SetDeviceTime's argument, as 012 computes it for Suprema.</summary>
        protected static DateTime DeviceTime(int timeZoneGMT)
        {
            var now = DateTime.Now;
            if (timeZoneGMT > 12 || timeZoneGMT < -12)
            {
                return now;
            }

            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second).AddHours(timeZoneGMT - TimeZoneInfo.Local.BaseUtcOffset.Hours);
        }
    }
}
