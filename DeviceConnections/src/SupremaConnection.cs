/*
 * Passes every operation to a shared SupremaServer, naming the terminal by its Ip. Connecting
 * starts the server if it is not running and then asks it about this address. Log reads always
 * fetch the whole table from the server and apply any date limit locally. Work codes are not
 * supported.
 */
using System;
using System.Data;
using System.Linq;

namespace DeviceConnections
{
    /// <summary>
    /// A Suprema terminal: every call hands on to the SupremaServer the terminal connects to,
    /// which finds the terminal by its IP address.
    /// </summary>
    internal class SupremaConnection : DeviceConnection
    {
        private readonly SupremaServer.SupremaServer _server;

        public SupremaConnection(string idDevice, string name, string ip, SupremaServer.SupremaServer server, bool isTimeDevice, bool deleteMovimentsAfterImport, int addHoursInDaylightSavings)
            : base(TimeTrackDevicesType.SUPREMA, idDevice, name, ip, isTimeDevice, false, deleteMovimentsAfterImport, addHoursInDaylightSavings)
        {
            _server = server;
        }

        /// <summary>Starts the server the terminals connect to.</summary>
        public override void InitSDK()
        {
            if (!_server.startServer)
            {
                _server.startService();
            }
        }

        public override bool ConnectEthernet()
        {
            // InitSDK runs first so that checkConnect asks a started server, and it starts the
            // server only when startServer is false.
            InitSDK();
            Connected = _server.checkConnect(Ip);
            return Connected;
        }

        public override bool UnlockDoor(int delaySeconds, int relay)
        {
            return _server.UnlockDoor(Ip, delaySeconds, relay);
        }

        public override int GetDeviceStatus(int status)
        {
            // The status argument is not read. The result is the row count of the full log, or -1
            // when the server returns null.
            var table = _server.GetGeneralLogData(Ip, AddHoursInDaylightSavings);
            return table == null ? -1 : table.Rows.Count;
        }

        public override DataTable GetNewRecords()
        {
            // With the date limit off, the two Now values are ignored and the whole log is
            // returned.
            return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
        }

        public override DataTable GetGeneralLogData(bool useDateLimit, DateTime start, DateTime stop)
        {
            var table = _server.GetGeneralLogData(Ip, AddHoursInDaylightSavings);
            if (table == null || !useDateLimit)
            {
                return table;
            }

            // ToList copies the matching rows first, because removing rows while enumerating Rows
            // would throw. Both bounds are inclusive: with start 08:00 and stop 18:00, a row at
            // 07:59 is removed and a row at 18:00 is kept.
            foreach (var row in table.Rows.Cast<DataRow>().Where(r => (DateTime)r["dwDate"] < start || (DateTime)r["dwDate"] > stop).ToList())
            {
                table.Rows.Remove(row);
            }

            return table;
        }

        /// <summary>A Suprema terminal deletes its whole log.</summary>
        public override bool ClearLog(bool useDateLimit, DateTime start, DateTime stop)
        {
            // The date arguments are not used.
            return _server.ClearLog(Ip);
        }

        public override bool SetDeviceTime(int timeZoneGMT)
        {
            return _server.SetDeviceTime(Ip, timeZoneGMT);
        }

        /// <summary>Suprema terminals keep no work codes.</summary>
        public override bool deleteWorkCode(string code)
        {
            return false;
        }

        public override string setWorkCode(string code, string name)
        {
            return "not supported";
        }

        public override bool SetUserInfo(int enrollNumber, string name, string password, int privilege, bool enabled, string card, string fingerPrints, string faces)
        {
            // A non-numeric password leaves pin at 0, and a non-numeric card leaves cardNumber at
            // 0, without any error.
            int.TryParse(password, out var pin);
            uint.TryParse(card, out var cardNumber);
            // The fingerPrints and faces arguments are not sent.
            return _server.PerformSetUserInfo(Ip, enrollNumber, name, pin, enabled, privilege, cardNumber, 0, new byte[0], 1, 0);
        }

        public override bool DeleteEnrollData(int enrollNumber, int backupNumber)
        {
            return _server.DeleteEnrollData(Ip, enrollNumber, backupNumber);
        }
    }
}
