/*
 * Builds T-SQL text for device commands, temperature readings, security tokens and user
 * verification codes, and runs it through GetFromDB for reads or ExecuteScalar for writes. Caller
 * strings go through EscapeSqlLiteral or QuoteSqlList before they are placed inside literals. Sort
 * direction is reduced to ASC, DESC or empty by SortDirection. Every timestamp is formatted as
 * yyyy-MM-dd HH:mm:ss to match the SET DATEFORMAT ymd prefix that each statement carries. The
 * command and temperature reads exclude rows whose deletedAt is set, and DeleteCommand stamps that
 * column instead of removing the row.
 */
using System;
using System.Data;
using track.domain.Helpers;

namespace Data
{
    public partial class AuxTables : MainObject
    {

        /// <summary>
        /// Reduces a caller's sort word to exactly "ASC", "DESC" or "", because the result is
        /// placed raw after ORDER BY rather than escaped. Matching ignores case and surrounding
        /// whitespace, so " desc " yields "DESC". Null, empty or any other text, such as "DESC; x",
        /// yields "", which leaves SQL Server's default ascending order.
        /// </summary>
        private static string SortDirection(string order)
        {
            // Null becomes empty first so that Trim is never called on null.
            var value = (order ?? "").Trim();
            if (value.Equals("ASC", StringComparison.OrdinalIgnoreCase))
            {
                return "ASC";
            }
            if (value.Equals("DESC", StringComparison.OrdinalIgnoreCase))
            {
                return "DESC";
            }
            return "";
        }

        /// <summary>
        /// Picks one of several CommandsDevices queries by option. Options 0 to 3 and 6 return raw
        /// rows of pending (done = 0) or completed (done = 1) commands, some narrowed by a fixed
        /// type id. Options 4, 5 and 7 return a joined report over a date range. Any other value
        /// returns all non-deleted rows. The dates, device and user filters and byUpdatedAt affect
        /// only options 4, 5 and 7, and order is used by every option except 0.
        /// </summary>
        public DataTable GetCommands(int option, DateTime startDate = new DateTime(), DateTime endDate = new DateTime(), string idDevices = "", string idUsers = "", bool byUpdatedAt = false, string listIdDevices = "", string order = "")
        {
            // Normalised before anything else so that only ASC, DESC or empty can reach the ORDER
            // BY clauses below.
            order = SortDirection(order);
            var filterDevices = "";
            // A single device id takes precedence: when both idDevices and listIdDevices are
            // non-empty, the list is ignored.
            if (idDevices != "")
            {
                filterDevices = string.Format(" AND cd.idDevices = \'{0}\' ", EscapeSqlLiteral(idDevices));
            }
            else if (listIdDevices != "")
            {
                // The whole list string goes to QuoteSqlList, and its output is placed inside IN
                // (...) unchanged.
                filterDevices = string.Format(" AND cd.idDevices in ({0}) ", QuoteSqlList(listIdDevices));
            }
            var filterUsers = "";
            if (idUsers != "")
            {
                filterUsers = string.Format(" AND cd.idUsers = \'{0}\' ", EscapeSqlLiteral(idUsers));
            }
            // Chooses which timestamp column both the BETWEEN range and the ORDER BY use in
            // options 4, 5 and 7. It is always one of two fixed column names, never caller text.
            var filterDate = "cd.createdAt";
            if (byUpdatedAt)
            {
                filterDate = "cd.updatedAt";
            }
            switch (option)
            {
                // Pending commands of every type, oldest first; the order argument is not applied
                // in this branch.
                case 0:
                    string text1 =
                        string.Format("SET DATEFORMAT ymd SELECT * FROM CommandsDevices WHERE deletedAt IS NULL AND done = 0 ORDER BY createdAt ");
                    return GetFromDB(text1).Tables[0];
                // Pending commands of a single fixed command type id.
                case 1:
                    string text2 =
                        string.Format("SET DATEFORMAT ymd SELECT * FROM CommandsDevices WHERE deletedAt IS NULL AND done = 0 AND idCommandsDevicesType = \'8fe7c711-c634-447f-8c12-a7ee75424ec6\' ORDER BY createdAt {0} ", order);
                    return GetFromDB(text2).Tables[0];
                // Pending commands whose type is neither the id used by option 1 nor the id used
                // by option 6. Options 1, 2 and 6 together therefore cover every pending command
                // with a non-null type id.
                case 2:
                    string text3 =
                        string.Format("SET DATEFORMAT ymd SELECT * FROM CommandsDevices WHERE deletedAt IS NULL AND done = 0 AND idCommandsDevicesType <> \'8fe7c711-c634-447f-8c12-a7ee75424ec6\' AND idCommandsDevicesType <> \'e14d30a5-ec57-4c23-b450-ffffbb0a9078\' ORDER BY createdAt {0}", order);
                    return GetFromDB(text3).Tables[0];
                // Completed commands of any type.
                case 3:
                    string text4 =
                        string.Format("SET DATEFORMAT ymd SELECT * FROM CommandsDevices WHERE deletedAt IS NULL AND done = 1 ORDER BY createdAt {0} ", order);
                    return GetFromDB(text4).Tables[0];
                // Report of completed commands inside the window. The comma-style joins act as
                // inner joins, so a command with no matching type, device or user row is dropped.
                // BETWEEN includes both ends. Callers must pass both dates, because the parameter
                // defaults are DateTime's minimum value. Style 120 turns the timestamps into
                // yyyy-mm-dd hh:mi:ss text. The username column falls back to the login when the
                // display name is null or empty. nameCommandsDevicesType is always an empty
                // string.
                case 4:
                    string text5 =
                    string.Format(
@"SET DATEFORMAT ymd 
    SELECT cd.idCommandsDevices, cd.idDevices, cd.idCommandsDevicesType, cd.command, cd.description, cd.done, cd.lastMessage, cd.logMessage, convert(varchar, cd.createdAt, 120) as requestDate, convert(varchar, cd.updatedAt, 120) as conclusionDate, cdt.name, d.name as device, '' as nameCommandsDevicesType, ISNULL(NULLIF(u.name, ''), u.username) as username
    FROM CommandsDevices cd, CommandsDevicesType cdt, Devices d, Users u
    WHERE cd.deletedAt IS NULL AND cd.idCommandsDevicesType = cdt.idCommandsDevicesType AND cd.idDevices = d.idDevices AND cd.idUsers = u.idUsers
    AND cd.done = 1 AND {4} BETWEEN '{0}' AND '{1}' {2} {3} 
    ORDER BY {4} {5} ",
                        Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                        Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), filterDevices, filterUsers, filterDate, order
                    );
                    return GetFromDB(text5).Tables[0];
                // Same report as option 4 but without the done condition, so pending and completed
                // commands in the window are both returned.
                case 5:
                    string text51 =
                    string.Format(
@"SET DATEFORMAT ymd 
    SELECT cd.idCommandsDevices, cd.idDevices, cd.idCommandsDevicesType, cd.command, cd.description, cd.done, cd.lastMessage, cd.logMessage, convert(varchar, cd.createdAt, 120) as requestDate, convert(varchar, cd.updatedAt, 120) as conclusionDate, cdt.name, d.name as device, '' as nameCommandsDevicesType, ISNULL(NULLIF(u.name, ''), u.username) as username
    FROM CommandsDevices cd, CommandsDevicesType cdt, Devices d, Users u
    WHERE cd.deletedAt IS NULL AND cd.idCommandsDevicesType = cdt.idCommandsDevicesType AND cd.idDevices = d.idDevices AND cd.idUsers = u.idUsers
    AND {4} BETWEEN '{0}' AND '{1}' {2} {3} 
    ORDER BY {4} {5} ",
                        Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                        Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), filterDevices, filterUsers, filterDate, order
                    );
                    return GetFromDB(text51).Tables[0];
                // Pending commands of the second fixed type id, the one that option 2 excludes.
                case 6:
                    string text6 =
                        string.Format("SET DATEFORMAT ymd SELECT * FROM CommandsDevices WHERE deletedAt IS NULL AND done = 0 AND idCommandsDevicesType = \'e14d30a5-ec57-4c23-b450-ffffbb0a9078\' ORDER BY createdAt {0}", order);
                    return GetFromDB(text6).Tables[0];
                // Same report as option 4 restricted to pending commands (done = 0).
                case 7:
                    string text7 =
                    string.Format(
@"SET DATEFORMAT ymd 
    SELECT cd.idCommandsDevices, cd.idDevices, cd.idCommandsDevicesType, cd.command, cd.description, cd.done, cd.lastMessage, cd.logMessage, convert(varchar, cd.createdAt, 120) as requestDate, convert(varchar, cd.updatedAt, 120) as conclusionDate, cdt.name, d.name as device, '' as nameCommandsDevicesType, ISNULL(NULLIF(u.name, ''), u.username) as username
    FROM CommandsDevices cd, CommandsDevicesType cdt, Devices d, Users u
    WHERE cd.deletedAt IS NULL AND cd.idCommandsDevicesType = cdt.idCommandsDevicesType AND cd.idDevices = d.idDevices AND cd.idUsers = u.idUsers
    AND cd.done = 0 AND {4} BETWEEN '{0}' AND '{1}' {2} {3} 
    ORDER BY {4} {5}",
                        Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                        Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), filterDevices, filterUsers, filterDate, order
                    );
                    return GetFromDB(text7).Tables[0];
                // Any other option value, including negative numbers, lists every non-deleted
                // command whether or not it is done.
                default:
                    string text = string.Format("SET DATEFORMAT ymd SELECT * FROM CommandsDevices WHERE deletedAt IS NULL ORDER BY createdAt {0} ", order);
                    return GetFromDB(text).Tables[0];
            }
        }

        /// <summary>
        /// Records the outcome of one command. It overwrites done and both message columns and sets
        /// updatedAt to local DateTime.Now, which is the column that GetCommands filters and sorts
        /// on when byUpdatedAt is true. done is an int but is written inside quotes, so it relies
        /// on SQL Server converting text such as '1' to the column's type. The method returns
        /// ExecuteScalar's result unchanged.
        /// </summary>
        public int UpdateCommand(string idCommandsDevices, int done, string lastMessage, string logMessage)
        {
            string text = string.Format("SET DATEFORMAT ymd UPDATE CommandsDevices SET done = \'{1}\', lastMessage = \'{2}\', logMessage = \'{3}\', updatedAt = \'{4}\' WHERE idCommandsDevices = '{0}' ", EscapeSqlLiteral(idCommandsDevices), done, EscapeSqlLiteral(lastMessage), EscapeSqlLiteral(logMessage), Conversions.DateTimeToString(DateTime.Now, "yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(text);
        }

        /// <summary>
        /// Soft delete. It writes the same columns as UpdateCommand but stamps deletedAt instead of
        /// updatedAt. Every GetCommands branch requires deletedAt IS NULL, so the row disappears
        /// from all of them while updatedAt keeps its previous value.
        /// </summary>
        public int DeleteCommand(string idCommandsDevices, int done, string lastMessage, string logMessage)
        {
            string text = string.Format("SET DATEFORMAT ymd UPDATE CommandsDevices SET done = \'{1}\', lastMessage = \'{2}\', logMessage = \'{3}\', deletedAt = \'{4}\' WHERE idCommandsDevices = '{0}' ", EscapeSqlLiteral(idCommandsDevices), done, EscapeSqlLiteral(lastMessage), EscapeSqlLiteral(logMessage), Conversions.DateTimeToString(DateTime.Now, "yyyy-MM-dd HH:mm:ss"));
            return ExecuteScalar(text);
        }

        /// <summary>
        /// Inserts a new pending command with done = 0, empty lastMessage and logMessage, and
        /// createdAt set to local time; updatedAt and deletedAt are left unset. Only
        /// ExecuteScalar's result is returned, not the generated id, so a caller that needs the new
        /// row must look it up.
        /// </summary>
        public int CreateCommand(string idDevices, string idCommandsDevicesType, string command, string idUsers, string description)
        {
            // A fresh GUID is generated on each call and used as the row key, so no key has to be
            // fetched from the database first.
            var oid = Guid.NewGuid().ToString();
            string text =
                string.Format(
                    "SET DATEFORMAT ymd INSERT INTO CommandsDevices (idCommandsDevices, idDevices, idCommandsDevicesType, command, done, lastMessage, logMessage, createdAt, idUsers, description) VALUES (\'{0}\', \'{1}\', \'{2}\', \'{3}\', \'{4}\', \'{5}\', \'{6}\', \'{7}\', \'{8}\', \'{9}\') ",
                    oid, EscapeSqlLiteral(idDevices), EscapeSqlLiteral(idCommandsDevicesType), EscapeSqlLiteral(command), 0, "", "", Conversions.DateTimeToString(DateTime.Now, "yyyy-MM-dd HH:mm:ss"), EscapeSqlLiteral(idUsers), EscapeSqlLiteral(description));
            return ExecuteScalar(text);
        }

        /// <summary>
        /// Reads TemperatureRecord for a date window in one of six shapes chosen by type. Types 0
        /// to 2 return individual readings joined to employee and device, and types 3 to 5 return
        /// per-day hourly counts. Any other type returns null rather than an empty table. The 37.5
        /// threshold is the same throughout: temperature &gt;= 37.5 is elevated and anything lower
        /// is normal, so a reading of exactly 37.5 counts as elevated.
        /// </summary>
        public DataTable GetTemperatureRecord(int type, DateTime startDate, DateTime endDate)
        {
            switch (type)
            {
                // Both classes of reading, tagged by an elevated column holding the text 'true' or
                // 'false'. A reading with a non-null temperature meets exactly one of the two
                // conditions. The final ORDER BY applies to the combined UNION and sorts it newest
                // first. A reading is dropped when its employee or device row is missing or
                // soft-deleted, and the name falls back to 'Anónimo' when it is null or empty.
                case 0:
                    string text0 =
                        string.Format(
@"SET DATEFORMAT ymd 
    SELECT tr.*, e.number, ISNULL(NULLIF(e.name, ''), 'Anónimo') AS name, d.name as device, 'true' as elevated
    FROM TemperatureRecord tr, Employees e, Devices d
    WHERE tr.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
    AND tr.idEmployees = e.idEmployees AND tr.idDevices = d.idDevices
    AND tr.temperature >= 37.5 AND tr.date BETWEEN '{0}' AND '{1}'

    UNION

    SELECT tr.*, e.number, ISNULL(NULLIF(e.name, ''), 'Anónimo') AS name, d.name as device, 'false' as elevated
    FROM TemperatureRecord tr, Employees e, Devices d
    WHERE tr.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
    AND tr.idEmployees = e.idEmployees AND tr.idDevices = d.idDevices
    AND tr.temperature < 37.5 AND tr.date BETWEEN '{0}' AND '{1}'

    ORDER BY tr.date DESC
 ", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
                    return GetFromDB(text0).Tables[0];
                // Elevated readings only; same columns as type 0.
                case 1:
                    string text1 =
                        string.Format(
@"SET DATEFORMAT ymd 
    SELECT tr.*, e.number, ISNULL(NULLIF(e.name, ''), 'Anónimo') AS name, d.name as device, 'true' as elevated
    FROM TemperatureRecord tr, Employees e, Devices d
    WHERE tr.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
    AND tr.idEmployees = e.idEmployees AND tr.idDevices = d.idDevices
    AND tr.temperature >= 37.5 AND tr.date BETWEEN '{0}' AND '{1}'
    ORDER BY tr.date DESC
 ", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
                    return GetFromDB(text1).Tables[0];
                // Normal readings only; same columns as type 0.
                case 2:
                    string text2 =
                        string.Format(
@"SET DATEFORMAT ymd 
    SELECT tr.*, e.number, ISNULL(NULLIF(e.name, ''), 'Anónimo') AS name, d.name as device, 'false' as elevated
    FROM TemperatureRecord tr, Employees e, Devices d
    WHERE tr.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
    AND tr.idEmployees = e.idEmployees AND tr.idDevices = d.idDevices
    AND tr.temperature < 37.5 AND tr.date BETWEEN '{0}' AND '{1}'
    ORDER BY tr.date DESC
 ", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
                    return GetFromDB(text2).Tables[0];
                // Per-day histogram for both classes. Rows are grouped by CONVERT(char(10), date,
                // 126), which keeps the yyyy-mm-dd part of the ISO 8601 text. total counts all of
                // that day's readings in the class, and each numbered column counts readings whose
                // time of day falls within the bounds written for that hour. A day can produce up
                // to two rows, one 'Normal' and one 'Elevado'. There is no ORDER BY, so the order
                // of rows in the result is not fixed.
                case 3:
                    string text3 =
                    string.Format(
@"SET DATEFORMAT ymd 
    SELECT COUNT([date]) total,
    count(case when CAST([date] as time) > '00:00:00' AND CAST([date] as time) < '00:59:59' then 1 else NULL end) as '0',
    count(case when CAST([date] as time) > '01:00:00' AND CAST([date] as time) < '01:59:59' then 1 else NULL end) as '1',
    count(case when CAST([date] as time) > '02:00:00' AND CAST([date] as time) < '02:59:59' then 1 else NULL end) as '2',
    count(case when CAST([date] as time) > '03:00:00' AND CAST([date] as time) < '03:59:59' then 1 else NULL end) as '3',
    count(case when CAST([date] as time) > '04:00:00' AND CAST([date] as time) < '04:59:59' then 1 else NULL end) as '4',
    count(case when CAST([date] as time) > '05:00:00' AND CAST([date] as time) < '05:59:59' then 1 else NULL end) as '5',
    count(case when CAST([date] as time) > '06:00:00' AND CAST([date] as time) < '06:59:59' then 1 else NULL end) as '6',
    count(case when CAST([date] as time) > '07:00:00' AND CAST([date] as time) < '07:59:59' then 1 else NULL end) as '7',
    count(case when CAST([date] as time) > '08:00:00' AND CAST([date] as time) < '08:59:59' then 1 else NULL end) as '8',
    count(case when CAST([date] as time) > '09:00:00' AND CAST([date] as time) < '09:59:59' then 1 else NULL end) as '9',
    count(case when CAST([date] as time) > '10:00:00' AND CAST([date] as time) < '10:59:59' then 1 else NULL end) as '10',
    count(case when CAST([date] as time) > '11:00:00' AND CAST([date] as time) < '11:59:59' then 1 else NULL end) as '11',
    count(case when CAST([date] as time) > '12:00:00' AND CAST([date] as time) < '12:59:59' then 1 else NULL end) as '12',
    count(case when CAST([date] as time) > '13:00:00' AND CAST([date] as time) < '13:59:59' then 1 else NULL end) as '13',
    count(case when CAST([date] as time) > '14:00:00' AND CAST([date] as time) < '14:59:59' then 1 else NULL end) as '14',
    count(case when CAST([date] as time) > '15:00:00' AND CAST([date] as time) < '15:59:59' then 1 else NULL end) as '15',
    count(case when CAST([date] as time) > '16:00:00' AND CAST([date] as time) < '16:59:59' then 1 else NULL end) as '16',
    count(case when CAST([date] as time) > '17:00:00' AND CAST([date] as time) < '17:59:59' then 1 else NULL end) as '17',
    count(case when CAST([date] as time) > '18:00:00' AND CAST([date] as time) < '18:59:59' then 1 else NULL end) as '18',
    count(case when CAST([date] as time) > '19:00:00' AND CAST([date] as time) < '19:59:59' then 1 else NULL end) as '19',
    count(case when CAST([date] as time) > '20:00:00' AND CAST([date] as time) < '20:59:59' then 1 else NULL end) as '20',
    count(case when CAST([date] as time) > '21:00:00' AND CAST([date] as time) < '21:59:59' then 1 else NULL end) as '21',
    count(case when CAST([date] as time) > '22:00:00' AND CAST([date] as time) < '22:59:59' then 1 else NULL end) as '22',
    count(case when CAST([date] as time) > '23:00:00' AND CAST([date] as time) < '23:59:59' then 1 else NULL end) as '23',
    CONVERT(char(10), [date],126) as date,
    'Normal' as type
    FROM TemperatureRecord
    WHERE deletedAt IS NULL
    AND date BETWEEN '{0}' AND '{1}' 
    AND temperature < 37.5
    GROUP BY CONVERT(char(10), [date],126)

    UNION

    SELECT COUNT([date]) total,
    count(case when CAST([date] as time) > '00:00:00' AND CAST([date] as time) < '00:59:59' then 1 else NULL end) as '0',
    count(case when CAST([date] as time) > '01:00:00' AND CAST([date] as time) < '01:59:59' then 1 else NULL end) as '1',
    count(case when CAST([date] as time) > '02:00:00' AND CAST([date] as time) < '02:59:59' then 1 else NULL end) as '2',
    count(case when CAST([date] as time) > '03:00:00' AND CAST([date] as time) < '03:59:59' then 1 else NULL end) as '3',
    count(case when CAST([date] as time) > '04:00:00' AND CAST([date] as time) < '04:59:59' then 1 else NULL end) as '4',
    count(case when CAST([date] as time) > '05:00:00' AND CAST([date] as time) < '05:59:59' then 1 else NULL end) as '5',
    count(case when CAST([date] as time) > '06:00:00' AND CAST([date] as time) < '06:59:59' then 1 else NULL end) as '6',
    count(case when CAST([date] as time) > '07:00:00' AND CAST([date] as time) < '07:59:59' then 1 else NULL end) as '7',
    count(case when CAST([date] as time) > '08:00:00' AND CAST([date] as time) < '08:59:59' then 1 else NULL end) as '8',
    count(case when CAST([date] as time) > '09:00:00' AND CAST([date] as time) < '09:59:59' then 1 else NULL end) as '9',
    count(case when CAST([date] as time) > '10:00:00' AND CAST([date] as time) < '10:59:59' then 1 else NULL end) as '10',
    count(case when CAST([date] as time) > '11:00:00' AND CAST([date] as time) < '11:59:59' then 1 else NULL end) as '11',
    count(case when CAST([date] as time) > '12:00:00' AND CAST([date] as time) < '12:59:59' then 1 else NULL end) as '12',
    count(case when CAST([date] as time) > '13:00:00' AND CAST([date] as time) < '13:59:59' then 1 else NULL end) as '13',
    count(case when CAST([date] as time) > '14:00:00' AND CAST([date] as time) < '14:59:59' then 1 else NULL end) as '14',
    count(case when CAST([date] as time) > '15:00:00' AND CAST([date] as time) < '15:59:59' then 1 else NULL end) as '15',
    count(case when CAST([date] as time) > '16:00:00' AND CAST([date] as time) < '16:59:59' then 1 else NULL end) as '16',
    count(case when CAST([date] as time) > '17:00:00' AND CAST([date] as time) < '17:59:59' then 1 else NULL end) as '17',
    count(case when CAST([date] as time) > '18:00:00' AND CAST([date] as time) < '18:59:59' then 1 else NULL end) as '18',
    count(case when CAST([date] as time) > '19:00:00' AND CAST([date] as time) < '19:59:59' then 1 else NULL end) as '19',
    count(case when CAST([date] as time) > '20:00:00' AND CAST([date] as time) < '20:59:59' then 1 else NULL end) as '20',
    count(case when CAST([date] as time) > '21:00:00' AND CAST([date] as time) < '21:59:59' then 1 else NULL end) as '21',
    count(case when CAST([date] as time) > '22:00:00' AND CAST([date] as time) < '22:59:59' then 1 else NULL end) as '22',
    count(case when CAST([date] as time) > '23:00:00' AND CAST([date] as time) < '23:59:59' then 1 else NULL end) as '23',
    CONVERT(char(10), [date],126) as date,
    'Elevado' as type
    FROM TemperatureRecord
    WHERE deletedAt IS NULL
    AND date BETWEEN '{0}' AND '{1}' 
    AND temperature >= 37.5
    GROUP BY CONVERT(char(10), [date],126)
 ", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
                    return GetFromDB(text3).Tables[0];
                // Only the 'Elevado' half of type 3.
                case 4:
                    string text4 =
                    string.Format(
@"SET DATEFORMAT ymd 
    SELECT COUNT([date]) total,
    count(case when CAST([date] as time) > '00:00:00' AND CAST([date] as time) < '00:59:59' then 1 else NULL end) as '0',
    count(case when CAST([date] as time) > '01:00:00' AND CAST([date] as time) < '01:59:59' then 1 else NULL end) as '1',
    count(case when CAST([date] as time) > '02:00:00' AND CAST([date] as time) < '02:59:59' then 1 else NULL end) as '2',
    count(case when CAST([date] as time) > '03:00:00' AND CAST([date] as time) < '03:59:59' then 1 else NULL end) as '3',
    count(case when CAST([date] as time) > '04:00:00' AND CAST([date] as time) < '04:59:59' then 1 else NULL end) as '4',
    count(case when CAST([date] as time) > '05:00:00' AND CAST([date] as time) < '05:59:59' then 1 else NULL end) as '5',
    count(case when CAST([date] as time) > '06:00:00' AND CAST([date] as time) < '06:59:59' then 1 else NULL end) as '6',
    count(case when CAST([date] as time) > '07:00:00' AND CAST([date] as time) < '07:59:59' then 1 else NULL end) as '7',
    count(case when CAST([date] as time) > '08:00:00' AND CAST([date] as time) < '08:59:59' then 1 else NULL end) as '8',
    count(case when CAST([date] as time) > '09:00:00' AND CAST([date] as time) < '09:59:59' then 1 else NULL end) as '9',
    count(case when CAST([date] as time) > '10:00:00' AND CAST([date] as time) < '10:59:59' then 1 else NULL end) as '10',
    count(case when CAST([date] as time) > '11:00:00' AND CAST([date] as time) < '11:59:59' then 1 else NULL end) as '11',
    count(case when CAST([date] as time) > '12:00:00' AND CAST([date] as time) < '12:59:59' then 1 else NULL end) as '12',
    count(case when CAST([date] as time) > '13:00:00' AND CAST([date] as time) < '13:59:59' then 1 else NULL end) as '13',
    count(case when CAST([date] as time) > '14:00:00' AND CAST([date] as time) < '14:59:59' then 1 else NULL end) as '14',
    count(case when CAST([date] as time) > '15:00:00' AND CAST([date] as time) < '15:59:59' then 1 else NULL end) as '15',
    count(case when CAST([date] as time) > '16:00:00' AND CAST([date] as time) < '16:59:59' then 1 else NULL end) as '16',
    count(case when CAST([date] as time) > '17:00:00' AND CAST([date] as time) < '17:59:59' then 1 else NULL end) as '17',
    count(case when CAST([date] as time) > '18:00:00' AND CAST([date] as time) < '18:59:59' then 1 else NULL end) as '18',
    count(case when CAST([date] as time) > '19:00:00' AND CAST([date] as time) < '19:59:59' then 1 else NULL end) as '19',
    count(case when CAST([date] as time) > '20:00:00' AND CAST([date] as time) < '20:59:59' then 1 else NULL end) as '20',
    count(case when CAST([date] as time) > '21:00:00' AND CAST([date] as time) < '21:59:59' then 1 else NULL end) as '21',
    count(case when CAST([date] as time) > '22:00:00' AND CAST([date] as time) < '22:59:59' then 1 else NULL end) as '22',
    count(case when CAST([date] as time) > '23:00:00' AND CAST([date] as time) < '23:59:59' then 1 else NULL end) as '23',
    CONVERT(char(10), [date],126) as date,
    'Elevado' as type
    FROM TemperatureRecord
    WHERE deletedAt IS NULL
    AND date BETWEEN '{0}' AND '{1}' 
    AND temperature >= 37.5
    GROUP BY CONVERT(char(10), [date],126)
 ", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
                    return GetFromDB(text4).Tables[0];
                // Only the 'Normal' half of type 3.
                case 5:
                    string text5 =
                    string.Format(
@"SET DATEFORMAT ymd 
    SELECT COUNT([date]) total,
    count(case when CAST([date] as time) > '00:00:00' AND CAST([date] as time) < '00:59:59' then 1 else NULL end) as '0',
    count(case when CAST([date] as time) > '01:00:00' AND CAST([date] as time) < '01:59:59' then 1 else NULL end) as '1',
    count(case when CAST([date] as time) > '02:00:00' AND CAST([date] as time) < '02:59:59' then 1 else NULL end) as '2',
    count(case when CAST([date] as time) > '03:00:00' AND CAST([date] as time) < '03:59:59' then 1 else NULL end) as '3',
    count(case when CAST([date] as time) > '04:00:00' AND CAST([date] as time) < '04:59:59' then 1 else NULL end) as '4',
    count(case when CAST([date] as time) > '05:00:00' AND CAST([date] as time) < '05:59:59' then 1 else NULL end) as '5',
    count(case when CAST([date] as time) > '06:00:00' AND CAST([date] as time) < '06:59:59' then 1 else NULL end) as '6',
    count(case when CAST([date] as time) > '07:00:00' AND CAST([date] as time) < '07:59:59' then 1 else NULL end) as '7',
    count(case when CAST([date] as time) > '08:00:00' AND CAST([date] as time) < '08:59:59' then 1 else NULL end) as '8',
    count(case when CAST([date] as time) > '09:00:00' AND CAST([date] as time) < '09:59:59' then 1 else NULL end) as '9',
    count(case when CAST([date] as time) > '10:00:00' AND CAST([date] as time) < '10:59:59' then 1 else NULL end) as '10',
    count(case when CAST([date] as time) > '11:00:00' AND CAST([date] as time) < '11:59:59' then 1 else NULL end) as '11',
    count(case when CAST([date] as time) > '12:00:00' AND CAST([date] as time) < '12:59:59' then 1 else NULL end) as '12',
    count(case when CAST([date] as time) > '13:00:00' AND CAST([date] as time) < '13:59:59' then 1 else NULL end) as '13',
    count(case when CAST([date] as time) > '14:00:00' AND CAST([date] as time) < '14:59:59' then 1 else NULL end) as '14',
    count(case when CAST([date] as time) > '15:00:00' AND CAST([date] as time) < '15:59:59' then 1 else NULL end) as '15',
    count(case when CAST([date] as time) > '16:00:00' AND CAST([date] as time) < '16:59:59' then 1 else NULL end) as '16',
    count(case when CAST([date] as time) > '17:00:00' AND CAST([date] as time) < '17:59:59' then 1 else NULL end) as '17',
    count(case when CAST([date] as time) > '18:00:00' AND CAST([date] as time) < '18:59:59' then 1 else NULL end) as '18',
    count(case when CAST([date] as time) > '19:00:00' AND CAST([date] as time) < '19:59:59' then 1 else NULL end) as '19',
    count(case when CAST([date] as time) > '20:00:00' AND CAST([date] as time) < '20:59:59' then 1 else NULL end) as '20',
    count(case when CAST([date] as time) > '21:00:00' AND CAST([date] as time) < '21:59:59' then 1 else NULL end) as '21',
    count(case when CAST([date] as time) > '22:00:00' AND CAST([date] as time) < '22:59:59' then 1 else NULL end) as '22',
    count(case when CAST([date] as time) > '23:00:00' AND CAST([date] as time) < '23:59:59' then 1 else NULL end) as '23',
    CONVERT(char(10), [date],126) as date,
    'Normal' as type
    FROM TemperatureRecord
    WHERE deletedAt IS NULL
    AND date BETWEEN '{0}' AND '{1}' 
    AND temperature < 37.5
    GROUP BY CONVERT(char(10), [date],126)
 ", Conversions.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), Conversions.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"));
                    return GetFromDB(text5).Tables[0];
                // An unknown type returns null, so callers must check the result before using it.
                default: return null;
            }
        }

        /// <summary>
        /// Finds the rows of a token that are still active (state '0'), newest first. A token can
        /// have several rows because UpdateSecurityToken inserts another row with the same token
        /// rather than editing the existing one. After DeleteSecurityToken every row has state
        /// '-1', so none of them match here.
        /// </summary>
        public DataTable GetSecurityToken(string pToken)
        {
            string text = string.Format(@"SET DATEFORMAT ymd SELECT * FROM [SecurityToken] WHERE state = '0' and token = '{0}' ORDER BY DATE DESC", EscapeSqlLiteral(pToken));
            // Null is returned when GetFromDB gives no DataSet or a DataSet with no tables;
            // otherwise the first table is returned.
            DataSet dsTemp = GetFromDB(text);
            if (dsTemp != null)
                if (dsTemp.Tables.Count > 0)
                    return dsTemp.Tables[0];
            return null;
        }
        /// <summary>
        /// Issues a new random token for a login and stores it with state '0' and the action
        /// "GetSecurityToken". The row key and the token are two separate GUIDs, so knowing the
        /// token does not reveal the key. The token is returned when ExecuteScalar reports zero or
        /// more; otherwise the string "-1" is returned, so callers must compare against that value
        /// rather than test for null.
        /// </summary>
        public string CreateSecurityToken(string pLogin)
        {
            string token = Guid.NewGuid().ToString();
            string oidSecurityToken = Guid.NewGuid().ToString();
            string text = string.Format(@"SET DATEFORMAT ymd INSERT INTO [SecurityToken](oid, [token], [username], [date], [state], [action]) VALUES('{0}', '{1}', '{2}', '{3}', '{4}', '{5}')",
                                                     oidSecurityToken, token, EscapeSqlLiteral(pLogin), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), "0", "GetSecurityToken");
            int execRes = ExecuteScalar(text, false);
            // Only the sign of ExecuteScalar's result is checked here; its actual value is
            // discarded.
            if (execRes >= 0)
            {
                return token;
            }
            else
                return "-1";
        }
        /// <summary>
        /// Revokes a token by setting state '-1' and storing pInfo as the action on every row with
        /// that token. The rows stay in the table, but GetSecurityToken stops returning them
        /// because it matches only state '0'.
        /// </summary>
        public int DeleteSecurityToken(string pToken, string pInfo)
        {
            return ExecuteScalar(string.Format(@"SET DATEFORMAT ymd UPDATE [SecurityToken] SET [state] = '-1', [action] = '{1}' WHERE  [token] = '{0}' ", EscapeSqlLiteral(pToken), EscapeSqlLiteral(pInfo)));
        }

        /// <summary>
        /// Appends a new active row for an existing token and login, with pInfo as the action,
        /// instead of changing earlier rows. The history of the token is kept this way, and because
        /// the new row carries the current time, GetSecurityToken's descending date order normally
        /// lists it first. Unlike CreateSecurityToken, it returns ExecuteScalar's integer directly.
        /// </summary>
        public int UpdateSecurityToken(string pLogin, string pToken, string pInfo)
        {
            string oidSecurityToken = Guid.NewGuid().ToString();
            return ExecuteScalar(string.Format(@"SET DATEFORMAT ymd INSERT INTO [SecurityToken](oid, [token], [username], [date], [state], [action]) VALUES('{0}', '{1}', '{2}', '{3}', '{4}', '{5}')",
                                                     oidSecurityToken, EscapeSqlLiteral(pToken), EscapeSqlLiteral(pLogin), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), "0", EscapeSqlLiteral(pInfo)), false);
        }

        /// <summary>
        /// Stores a verification code for a user under a fresh GUID key, with createdAt set to the
        /// current time. Earlier codes for the same user are neither removed nor marked used here,
        /// so a user can hold several codes at once. The method returns ExecuteScalar's result
        /// unchanged.
        /// </summary>
        public int CreateUsersVerificationCode(string idUsers, string code)
        {
            var oid = Guid.NewGuid().ToString();
            string text =
                string.Format(
                    "SET DATEFORMAT ymd INSERT INTO UsersVerificationCode (idUsersVerificationCode, idUsers, code, createdAt) VALUES (\'{0}\', \'{1}\', \'{2}\', \'{3}\') ",
                    oid, EscapeSqlLiteral(idUsers), EscapeSqlLiteral(code), Conversions.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false));
            return ExecuteScalar(text);
        }
    }
}
