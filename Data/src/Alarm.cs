/*
 * Stores alarm definitions in an Alarm table by building SQL text with string.Format and running
 * it through the base class helpers, using the connection set by the constructor. One method both
 * inserts and updates, chosen by an id sentinel. All three reads skip rows whose deletedAt is set.
 * Deletion only stamps deletedAt, so deleted alarms stay in the table but no longer appear in any
 * query here.
 */
using System;
using System.Data;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace Data
{
    public class Alarm : MainObject
    {
        public Alarm(string conn)
        {
            SetConnection(conn);
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. it's becomes
        /// it''s; a null value passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Returns the new GUID after an insert and "0" after an update. Returns "-2" or "-3" when
        /// the insert or update throws; the error is logged, not rethrown.
        /// </summary>
        public string newOrUpdateAlarm(string idAlarm, string name, string strTime, DateTime date, int active, int repeat, string daysToRepeat, int secondsToPlay, bool allDevices, string devicesIds, int relay)
        {
            var strSQL = "";

            // "-1" marks a new alarm; any other value is taken as the key of an existing row.
            if (idAlarm == "-1") // insert
            {
                try
                {
                    string id = Guid.NewGuid().ToString();
                    // SET DATEFORMAT ymd makes the server read the yyyy-MM-dd strings as year,
                    // month, day; createdAt gets the current time.
                    strSQL = string.Format(@"SET DATEFORMAT ymd 
                    INSERT INTO Alarm (idAlarm, name, time, date, active, repeat, daysToRepeat, secondsToPlay, allDevices, devicesIds, relay, createdAt) 
                    Values('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}')",
                                          id, EscapeSql(name), EscapeSql(strTime), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), active, repeat, EscapeSql(daysToRepeat), secondsToPlay, allDevices, EscapeSql(devicesIds), relay, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
                    ExecuteScalar(strSQL);

                    return id;

                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error add new alarm!", ex);
                    return "-2";
                }
            }
            else // update
            {
                try
                {
                    // The doubled braces come out of interpolation as {0} to {11}, which
                    // string.Format then fills; idAlarm is the last argument, matching the WHERE
                    // placeholder.
                    strSQL = string.Format($@"SET DATEFORMAT ymd 
                    UPDATE Alarm SET name = '{{0}}', time = '{{1}}', date = '{{2}}', active = '{{3}}', repeat = '{{4}}', daysToRepeat = '{{5}}', secondsToPlay = '{{6}}', allDevices = '{{7}}', devicesIds = '{{8}}', relay = '{{9}}', updatedAt = '{{10}}' WHERE idAlarm = '{{11}}'",
                                                 EscapeSql(name), EscapeSql(strTime), Conversions.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), active, repeat, EscapeSql(daysToRepeat), secondsToPlay, allDevices, EscapeSql(devicesIds), relay, Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"), EscapeSql(idAlarm));
                    ExecuteScalar(strSQL);

                    return "0";

                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("Error change alarm!", ex);
                    return "-3";
                }
            }
        }

        public DataTable getAlarmById(string idAlarm)
        {
            var strSQL = string.Format("SET DATEFORMAT ymd SELECT * FROM Alarm WHERE idAlarm = '{0}' AND deletedAt IS NULL", EscapeSql(idAlarm));
            return GetFromDBDataTable(strSQL);
        }

        public DataTable getAlarmByName(string name)
        {
            var strSQL = string.Format("SET DATEFORMAT ymd SELECT * FROM Alarm WHERE name = '{0}' AND deletedAt IS NULL", EscapeSql(name));
            return GetFromDBDataTable(strSQL);
        }

        public DataTable getAllAlarm(bool includeDisable)
        {
            // When includeDisable is false, only rows with active = '1' are returned.
            var strWhere = includeDisable ? "" : " AND active = '1'";
            var strSQL = $"SET DATEFORMAT ymd SELECT * FROM Alarm WHERE deletedAt IS NULL{strWhere} ORDER BY name";
            return GetFromDBDataTable(strSQL);
        }

        public int deleteAlarm(string idAlarm)
        {
            // Stamps deletedAt only on rows not already deleted, so a repeated call keeps the
            // first timestamp; the return value is always 0.
            var strSQL = string.Format("SET DATEFORMAT ymd UPDATE Alarm SET deletedAt = '{1}' WHERE deletedAt IS NULL AND idAlarm = '{0}'", EscapeSql(idAlarm), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss"));
            ExecuteScalar(strSQL);

            return 0;
        }
    }
}
