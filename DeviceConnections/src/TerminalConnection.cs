/*
 * Reaches a terminal through the Terminal library. ConnectEthernet opens it at the resolved
 * address and sets Connected. Every later operation calls Open, which yields a terminal only while
 * Connected is true, so before a successful connect each operation returns false, null, -1 or "not
 * connected". Punch reads go through ToTable, which builds the general log table and applies the
 * daylight-saving hour shift. SetUserInfo keeps the templates already stored on the terminal.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Devices;

namespace DeviceConnections
{
    /// <summary>
    /// The ZK, Anviz and FK terminals, the PC and mobile clocks and the relay boxes: each reaches
    /// its terminal at its address (the IP address, or the code of a PC/mobile clock) through the
    /// terminal library of stubs/Devices.
    /// </summary>
    internal class TerminalConnection : DeviceConnection
    {
        private readonly string _address;

        /// <param name="address">the terminal's IP address, or the code of a PC/mobile clock without one</param>
        public TerminalConnection(TimeTrackDevicesType type, string idDevice, string name, string ip, string address,
            bool isTimeDevice, bool isAdms, bool deleteMovimentsAfterImport, int addHoursInDaylightSavings)
            : base(type, idDevice, name, ip, isTimeDevice, isAdms, deleteMovimentsAfterImport, addHoursInDaylightSavings)
        {
            // The IP wins when it has non-whitespace text. An empty or blank IP falls back to the
            // given address.
            _address = string.IsNullOrWhiteSpace(ip) ? address : ip;
        }

        public override bool ConnectEthernet()
        {
            // The opened terminal is not kept. Connected only records whether it answered.
            Connected = Terminal.Open(_address) != null;
            if (!Connected)
            {
                AccessUtils.AccessUtils.Log.Debug("Device " + Name + " does not answer at " + _address);
            }

            return Connected;
        }

        public override bool UnlockDoor(int delaySeconds, int relay)
        {
            var terminal = Open();
            // Unlock takes the relay first and the delay second. True means only that the terminal
            // opened.
            terminal?.Unlock(relay, delaySeconds);
            return terminal != null;
        }

        public override int GetDeviceStatus(int status)
        {
            var terminal = Open();
            if (terminal == null)
            {
                return -1;
            }

            // The status argument is ignored, and every punch on the terminal is counted.
            return terminal.ReadPunches().Count;
        }

        public override DataTable GetNewRecords()
        {
            var terminal = Open();
            // New punches are returned without a date filter.
            return terminal == null ? null : ToTable(terminal.ReadNewPunches());
        }

        public override DataTable GetGeneralLogData(bool useDateLimit, DateTime start, DateTime stop)
        {
            var terminal = Open();
            if (terminal == null)
            {
                return null;
            }

            // Both bounds are inclusive, and they are compared with the unshifted punch times,
            // because ToTable adds the daylight-saving hours afterwards.
            return ToTable(terminal.ReadPunches().Where(p => !useDateLimit || (p.Date >= start && p.Date <= stop)));
        }

        public override bool ClearLog(bool useDateLimit, DateTime start, DateTime stop)
        {
            var terminal = Open();
            // The date limit and range are passed on to the terminal, which applies them itself.
            terminal?.ClearPunches(useDateLimit, start, stop);
            return terminal != null;
        }

        public override bool SetDeviceTime(int timeZoneGMT)
        {
            var terminal = Open();
            terminal?.SetClock(DeviceTime(timeZoneGMT));
            return terminal != null;
        }

        public override bool deleteWorkCode(string code)
        {
            var terminal = Open();
            // A code of "-1" is passed on as null.
            terminal?.DeleteWorkCode(code == "-1" ? null : code);
            return terminal != null;
        }

        public override string setWorkCode(string code, string name)
        {
            var terminal = Open();
            if (terminal == null)
            {
                return "not connected";
            }

            terminal.SetWorkCode(code, name);
            return "ok";
        }

        public override bool SetUserInfo(int enrollNumber, string name, string password, int privilege, bool enabled, string card, string fingerPrints, string faces)
        {
            var terminal = Open();
            if (terminal == null)
            {
                return false;
            }

            // Enrollment numbers are matched as invariant-culture strings. The templates of an
            // existing user are carried over, and a new user gets none. The fingerPrints and faces
            // arguments are not used.
            var old = terminal.ReadUsers().FirstOrDefault(u => u.Enroll == enrollNumber.ToString(CultureInfo.InvariantCulture));
            terminal.SaveUser(new TerminalUser
            {
                Enroll = enrollNumber.ToString(CultureInfo.InvariantCulture),
                Name = name,
                Password = password,
                Privilege = privilege,
                Enabled = enabled,
                Card = card,
                Templates = old?.Templates ?? new byte[0],
            });
            // The result of SaveUser is not checked, so true follows any save that does not throw.
            return true;
        }

        public override bool DeleteEnrollData(int enrollNumber, int backupNumber)
        {
            var terminal = Open();
            return terminal != null && terminal.DeleteUser(enrollNumber.ToString(CultureInfo.InvariantCulture));
        }

        private Terminal Open()
        {
            // A fresh terminal is opened on each call, and null is returned whenever
            // ConnectEthernet has not succeeded.
            return Connected ? Terminal.Open(_address) : null;
        }

        private DataTable ToTable(System.Collections.Generic.IEnumerable<Punch> punches)
        {
            var table = AccessUtils.AccessUtils.GenerateGeneralLogTable();
            foreach (var p in punches)
            {
                var date = p.Date;
                // The shift applies only when the offset is nonzero and the punch falls in local
                // daylight-saving time. With an offset of 1, a summer punch at 10:00 becomes
                // 11:00, and a winter punch is unchanged.
                if (AddHoursInDaylightSavings != 0 && TimeZoneInfo.Local.IsDaylightSavingTime(date))
                {
                    date = date.AddHours(AddHoursInDaylightSavings);
                }

                // The values must follow the column order of GenerateGeneralLogTable.
                table.Rows.Add(p.Enroll, p.VerifyMode, p.InOutMode, p.WorkCode, date, p.DoorId, p.TnaEvent, p.EventType);
            }

            return table;
        }
    }
}
