using System;
using System.Data;
using track.domain;
using track.infrastructure.logging;

namespace AccessUtils
{
    /// <summary>
    /// What the push server (011), the Suprema server (012) and the device connectors (023) share:
    /// their loggers, the device-type tests of the push protocol, and the tables a terminal's users,
    /// fingerprints and punch log are read into.
    /// </summary>
    public static class AccessUtils
    {
        /// <summary>The general log of the device code.</summary>
        public static IStaticLog Log => AppLog.Log;

        /// <summary>The log of the push (ADMS) conversation with the terminals.</summary>
        public static IStaticLog LogPush => AppLog.Log;

        /// <summary>
        /// True for the ZK access panels (InBio and C3), which take one command per check-in.
        /// deviceType is the id of the device's type as the Devices table stores it.
        /// </summary>
        public static bool IsZkInBioFamily(string deviceType)
        {
            return Guid.TryParse(deviceType, out Guid type)
                && (type == AppIdentifiers.idDevicesTypeZKInbio || type == AppIdentifiers.idDevicesTypeZKC3);
        }

        /// <summary>True for a command that updates the DoorParameters table of a panel.</summary>
        public static bool IsDoorParametersDataCommand(string command)
        {
            return command != null && command.TrimStart().StartsWith("DATA UPDATE DoorParameters", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// IndexOf that answers -1 instead of throwing when the text is null or the start lies
        /// past its end.
        /// </summary>
        public static int IndexOfEx(this string text, string value, int startIndex, StringComparison comparison)
        {
            if (text == null || value == null || startIndex < 0 || startIndex > text.Length)
            {
                return -1;
            }

            return text.IndexOf(value, startIndex, comparison);
        }

        /// <summary>The users of a terminal, one row a user, its fingers in a nested table.</summary>
        public static DataTable GenerateUserInformationTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("dwEnrollNumber", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("password", typeof(string));
            dt.Columns.Add("privilege", typeof(int));
            dt.Columns.Add("enabled", typeof(bool));
            dt.Columns.Add("card", typeof(string));
            dt.Columns.Add("fingers", typeof(DataTable));
            dt.Columns.Add("fromDevice", typeof(bool));
            dt.Columns.Add("cardCustomID", typeof(int));
            dt.Columns.Add("faces", typeof(DataTable));
            dt.Columns.Add("photo", typeof(DataTable));
            return dt;
        }

        /// <summary>The fingerprint templates of one user, one row a finger.</summary>
        public static DataTable GenerateFingerTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("fingerIndex", typeof(int));
            dt.Columns.Add("flag", typeof(string));
            dt.Columns.Add("size", typeof(int));
            dt.Columns.Add("template", typeof(byte[]));
            return dt;
        }

        /// <summary>
        /// A terminal's punch log, one row a punch, with the columns the service imports into
        /// MovimentsFromDevice.
        /// </summary>
        public static DataTable GenerateGeneralLogTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("dwEnrollNumber", typeof(string));
            dt.Columns.Add("dwVerifyMode", typeof(int));
            dt.Columns.Add("dwInOUTMode", typeof(int));
            dt.Columns.Add("dwWorkCode", typeof(int));
            dt.Columns.Add("dwDate", typeof(DateTime));
            dt.Columns.Add("doorID", typeof(string));
            dt.Columns.Add("tnaEvent", typeof(int));
            dt.Columns.Add("eventType", typeof(int));
            return dt;
        }
    }
}
