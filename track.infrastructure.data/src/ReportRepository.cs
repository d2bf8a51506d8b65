/*
 * Builds SQL Server report and dashboard queries as text and runs each one through the injected
 * GenericRepository, returning the rows as lists of DTOs or view models. Most public methods
 * follow one path: return early on an empty id list, format the date bounds and id lists into
 * literals, choose optional WHERE fragments from flags or option numbers, prepend SET DATEFORMAT
 * ymd, run the query and call ToList. Some methods also work in C# after the query. The schedule
 * consults load door and floor configurations and format device text. The tracking request consult
 * resolves approver and deleter names with a second query. The department hour report fills a
 * per-hour histogram and adds zero rows for empty days. The sport class report decrypts visitor
 * fields and counts rows per class. Apart from the repository reference, no state is kept between
 * calls, so the methods can be called in any order.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Dtos.Reports;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.application.ViewModels;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.data.Repositories.Sql;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Implements IReportRepository. Each public method builds its own SQL from its arguments and
    /// never shares text or results with another call. The private helpers only split query
    /// building, row mapping and name lookups into smaller steps.
    /// </summary>
    public class ReportRepository : IReportRepository
    {
        /// <summary>
        /// The only dependency. Every query in the class runs through it, including the single
        /// scalar count. It is assigned once in the constructor and never replaced.
        /// </summary>
        private readonly GenericRepository _repository;

        /// <summary>
        /// Stores the repository exactly as it is given, with no checks, so the class holds no
        /// other setup state.
        /// </summary>
        public ReportRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Lists access movements of the given employees between the two instants, one row per
        /// movement, in date order. Only movements whose isAccessMoviment flag is 'True' or NULL
        /// count, and deleted employees, movements and devices are excluded. BETWEEN includes both
        /// ends, so a movement exactly at endDate is returned. The department join is an inner
        /// join, so an employee without a matching department row gives no rows.
        /// </summary>
        public List<ReportAccessMovementsDto> GetReportAccessMovementsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // Both helpers receive the aliases used in the FROM clause below: m for the movement,
            // d for the device and dic for the configuration. They must be changed together with
            // those aliases.
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("m", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("m", "d", "dic");
            // SET DATEFORMAT ymd makes SQL Server read the quoted date literals in year-month-day
            // order, whatever the session language. Every query in this class starts with it for
            // the same reason.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, {deviceLabelWhenDoor} as DeviceName, md.nameMovimentsDirection as MovimentDirection
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                {inbioJoin}
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND e.idEmployees in ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY m.date";

            // ToList runs the query and holds all rows before the method returns, so callers never
            // get a lazy sequence tied to the repository.
            return _repository.QueryCustom<ReportAccessMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Same joins and filters as the movement list above. The device location and the movement
        /// type name are added to each row, so the caller can show where each movement happened and
        /// of what kind it was.
        /// </summary>
        public List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("m", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("m", "d", "dic");
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, {deviceLabelWhenDoor} as DeviceName, md.nameMovimentsDirection as MovimentDirection, d.location, mt.name as MovimentsType
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                {inbioJoin}
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND e.idEmployees in ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY m.date";

            return _repository.QueryCustom<ReportAccessEmployeeMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Lists visitor movements in the range for the given visitors, in date order. Unlike the
        /// employee queries, this one drops rows flagged ignored and has no access-flag filter. The
        /// optional device list narrows the rows only when it has at least one id; null or empty
        /// leaves every device in.
        /// </summary>
        public List<ReportAccessVisitorsMovementsDto> GetReportAccessVisitorsMovementsListDto(
            List<Guid> idVisitorsList,
            DateTime startDate,
            DateTime endDate,
            List<Guid>? idDeviceList = null)
        {
            // Build optional device filter clause
            var deviceFilter = idDeviceList != null && idDeviceList.Count > 0
                ? $" AND mv.device IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)}) "
                : string.Empty;

            // Here the movement alias is mv, matching the MovimentsVisitors alias in the FROM
            // clause, so the label and the join refer to the visitor movement.
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("mv", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("mv", "d", "dic");

            // The device filter begins with AND and ends with a space, so it can follow the date
            // condition directly, or it can be an empty string that leaves the WHERE clause
            // unchanged.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    v.idVisitors AS IdVisitors,
                    v.number AS Number,
                    v.name AS Name,
                    v.company AS Company,
                    mt.name AS MovimentsType,
                    md.nameMovimentsDirection AS MovimentDirection,
                    mv.infoString AS InfoString,
                    mv.date AS Date,
                    {deviceLabelWhenDoor} AS DeviceName,
                    d.location AS Location
                FROM MovimentsVisitors mv
                INNER JOIN Visitors v ON mv.idVisitors = v.idVisitors
                INNER JOIN Devices d ON mv.device = d.idDevices
                {inbioJoin}
                INNER JOIN MovimentsType mt ON mv.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON mv.idMovimentsDirection = md.idMovimentsDirection
                WHERE mv.deletedAt IS NULL 
                  AND v.deletedAt IS NULL 
                  AND d.deletedAt IS NULL 
                  AND mv.ignored = 0
                  AND v.idVisitors IN ({DomainLogicHelper.ListGuidToStringSql(idVisitorsList)})
                  AND mv.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                  {deviceFilter}
                ORDER BY mv.date";

            return _repository.QueryCustom<ReportAccessVisitorsMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Lists licence-plate readings from LprInfoReceived that are linked to an employee and to
        /// no visitor, each joined to its movement. A movement whose type equals the granted id
        /// gets the first label, and every other type gets the second label, not only the denied
        /// type. The date filter uses the reading's own date while the rows are ordered by movement
        /// date. Missing department, plate, direction or location values become empty strings.
        /// </summary>
        public List<ReportLprEmployeeAccessRowDto> GetReportLprEmployeeAccessListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDateInclusive)
        {
            // An empty or null list returns no rows without querying, so the IN clause is never
            // built from an empty list.
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<ReportLprEmployeeAccessRowDto>();
            }

            // The lower bound is the start day's midnight, so any time part of startDate is
            // dropped. For example, a start of day N at 09:30 still includes readings from day N
            // at 00:00.
            var from = DateTimeHelper.DateTimeToString(startDate.Date);
            // The upper bound is exclusive and one day past the end date's midnight, so every
            // record on the end day is included whatever its time. For example, an end date of day
            // N at 15:00 becomes "before day N+1 at 00:00".
            var toExclusive = DateTimeHelper.DateTimeToString(endDateInclusive.Date.AddDays(1));
            // The granted id is turned into text once and written into the CASE as a quoted
            // literal, so the label is decided inside SQL.
            var grantedId = AppIdentifiers.idMovimentsTypeAccessGranted.ToString();
            var idList = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);
            // The device label is built inline here rather than through the shared helper. A
            // positive door id with a non-blank door name gives the device name, a dash and the
            // door name. A positive door id without a usable name gives the device name, a dash
            // and the door number. A NULL or non-positive door id gives the bare device name. The
            // configuration join is a LEFT JOIN, so devices without door configuration still
            // produce rows.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    e.idEmployees AS IdEmployees,
                    e.number AS Number,
                    e.name AS Name,
                    ISNULL(dep.name, '') AS DepartmentName,
                    ISNULL(lir.plate, '') AS Plate,
                    CASE WHEN m.movimentType = '{grantedId}' THEN N'Autorizado' ELSE N'Negado' END AS AccessLabel,
                    m.date AS Date,
                    CASE
                        WHEN ISNULL(m.doorID, 0) > 0 AND dic.doorName IS NOT NULL AND LTRIM(RTRIM(dic.doorName)) <> N'' THEN CONCAT(d.name, N' - ', dic.doorName)
                        WHEN ISNULL(m.doorID, 0) > 0 THEN CONCAT(d.name, N' - ', CAST(m.doorID AS nvarchar(20)))
                        ELSE d.name
                    END AS DeviceName,
                    ISNULL(md.nameMovimentsDirection, '') AS MovimentDirection,
                    ISNULL(d.location, '') AS Location
                FROM LprInfoReceived lir
                INNER JOIN Employees e ON lir.idEmployees = e.idEmployees AND lir.idVisitors IS NULL
                INNER JOIN Moviments m ON lir.idMoviments = m.idMoviments
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                LEFT JOIN department dep ON e.idDepartment = dep.idDepartment
                LEFT JOIN DevicesInbioConfigurations dic ON dic.deletedAt IS NULL AND dic.idDevices = m.device AND dic.doorNumber = m.doorID
                WHERE lir.deletedAt IS NULL
                  AND e.deletedAt IS NULL
                  AND m.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND lir.date >= '{from}' AND lir.date < '{toExclusive}'
                  AND e.idEmployees IN ({idList})
                ORDER BY m.date";

            return _repository.QueryCustom<ReportLprEmployeeAccessRowDto>(query).ToList();
        }

        /// <summary>
        /// Visitor counterpart of the employee plate report. It uses readings tied to a visitor and
        /// no employee, joined to the visitor movement, with the same next-midnight end bound and
        /// the same label and device-text rules. It also drops ignored visitor movements, which the
        /// employee version does not filter on.
        /// </summary>
        public List<ReportLprVisitorAccessRowDto> GetReportLprVisitorAccessListDto(List<Guid> idVisitorsList, DateTime startDate, DateTime endDateInclusive)
        {
            // A null or empty list returns no rows without a query, so the IN clause is never
            // built from an empty list.
            if (idVisitorsList == null || idVisitorsList.Count == 0)
            {
                return new List<ReportLprVisitorAccessRowDto>();
            }

            var from = DateTimeHelper.DateTimeToString(startDate.Date);
            // The same exclusive bound as in the employee version. An end date of day N at any
            // time becomes "before day N+1 at 00:00", so the whole end day is included.
            var toExclusive = DateTimeHelper.DateTimeToString(endDateInclusive.Date.AddDays(1));
            var grantedId = AppIdentifiers.idMovimentsTypeAccessGranted.ToString();
            var idList = DomainLogicHelper.ListGuidToStringSql(idVisitorsList);
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    v.idVisitors AS IdVisitors,
                    v.number AS Number,
                    v.name AS Name,
                    ISNULL(v.company, '') AS Company,
                    ISNULL(lir.plate, '') AS Plate,
                    CASE WHEN mv.movimentType = '{grantedId}' THEN N'Autorizado' ELSE N'Negado' END AS AccessLabel,
                    mv.date AS Date,
                    CASE
                        WHEN ISNULL(mv.doorID, 0) > 0 AND dic.doorName IS NOT NULL AND LTRIM(RTRIM(dic.doorName)) <> N'' THEN CONCAT(d.name, N' - ', dic.doorName)
                        WHEN ISNULL(mv.doorID, 0) > 0 THEN CONCAT(d.name, N' - ', CAST(mv.doorID AS nvarchar(20)))
                        ELSE d.name
                    END AS DeviceName,
                    ISNULL(md.nameMovimentsDirection, '') AS MovimentDirection,
                    ISNULL(d.location, '') AS Location
                FROM LprInfoReceived lir
                INNER JOIN Visitors v ON lir.idVisitors = v.idVisitors AND lir.idEmployees IS NULL
                INNER JOIN MovimentsVisitors mv ON lir.idMoviments = mv.idMovimentsVisitos
                INNER JOIN MovimentsDirection md ON mv.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON mv.device = d.idDevices
                LEFT JOIN DevicesInbioConfigurations dic ON dic.deletedAt IS NULL AND dic.idDevices = mv.device AND dic.doorNumber = mv.doorID
                WHERE lir.deletedAt IS NULL
                  AND v.deletedAt IS NULL
                  AND mv.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND mv.ignored = 0
                  AND lir.date >= '{from}' AND lir.date < '{toExclusive}'
                  AND v.idVisitors IN ({idList})
                ORDER BY mv.date";

            return _repository.QueryCustom<ReportLprVisitorAccessRowDto>(query).ToList();
        }

        /// <summary>
        /// Employee access movements selected by device instead of by employee, with the same
        /// access-flag, soft-delete and date filters. The rows are ordered by date across all the
        /// chosen devices, so movements from different devices are interleaved.
        /// </summary>
        public List<ReportAccessDeviceMovementsDto> GetReportAccessDeviceMovementsListDto(List<Guid> idDeviceList, DateTime startDate, DateTime endDate)
        {
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("m", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("m", "d", "dic");
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, {deviceLabelWhenDoor} as DeviceName, md.nameMovimentsDirection as MovimentDirection, d.location, mt.name as MovimentsType
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                {inbioJoin}
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND m.device in ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY m.date";

            return _repository.QueryCustom<ReportAccessDeviceMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Raw records received from the given devices in the time range, optionally limited to those not yet imported.
        /// </summary>
        public List<ReportDeviceMovimentsFromDeviceRowDto> GetReportDeviceMovimentsFromDeviceListDto(
            List<Guid> idDeviceList,
            DateTime startDate,
            DateTime endDate,
            bool includeAllImported)
        {
            // Unless includeAllImported is set, only records not yet imported are listed.
            if (idDeviceList == null || idDeviceList.Count == 0)
            {
                return new List<ReportDeviceMovimentsFromDeviceRowDto>();
            }

            // When includeAllImported is true, the fragment is an empty string and the WHERE
            // clause ends at the date condition. Otherwise the fragment keeps only records whose
            // imported column is 0.
            var importedFilter = includeAllImported ? "" : " AND mfd.imported = 0 ";
            var idList = DomainLogicHelper.ListGuidToStringSql(idDeviceList);
            // Unlike the plate reports, these bounds keep their time parts, and BETWEEN includes
            // both ends.
            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("mfd", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("mfd", "d", "dic");

            // Rows are read directly from the raw device table without joining employees, so
            // DwEnrollNumber and the other device fields appear exactly as stored, whether or not
            // an employee matches them. The results are ordered by device name and then by device
            // date.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT {deviceLabelWhenDoor} AS DeviceName,
                       mfd.dwEnrollNumber AS DwEnrollNumber,
                       mfd.dwDate AS DwDate,
                       mfd.createdAt AS CreatedAt,
                       mfd.dwVerifyMode AS DwVerifyMode,
                       mfd.dwInOUTMode AS DwInOUTMode,
                       mfd.dwWorkCode AS DwWorkCode,
                       mfd.doorID AS DoorID,
                       mfd.tnaEvent AS TnaEvent,
                       mfd.eventType AS EventType,
                       mfd.description AS Description
                FROM MovimentsFromDevice mfd
                INNER JOIN Devices d ON mfd.idDevices = d.idDevices
                {inbioJoin}
                WHERE mfd.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND mfd.idDevices IN ({idList})
                  AND mfd.dwDate BETWEEN '{start}' AND '{end}'
                  {importedFilter}
                ORDER BY d.name, mfd.dwDate";

            return _repository.QueryCustom<ReportDeviceMovimentsFromDeviceRowDto>(query).ToList();
        }

        /// <summary>
        /// filterOption 1 limits to granted movements and 2 to denied movements. Any other value
        /// counts all access movements.
        /// </summary>
        public List<ReportAccessDeviceHourDto> GetReportAccessDeviceHourListDto(
            List<Guid> idDeviceList,
            DateTime startDate,
            DateTime endDate,
            int filterOption)
        {
            // Determine additional filter clause for the movement type
            string movimentTypeFilter = "";
            if (filterOption == 1)
            {
                // The identifier is written as a quoted literal. The fully qualified name points
                // to the same AppIdentifiers class that the other methods reach through the using
                // directive.
                movimentTypeFilter = $" AND m.movimentType = '{track.domain.AppIdentifiers.idMovimentsTypeAccessGranted}' ";
            }
            else if (filterOption == 2)
            {
                movimentTypeFilter = $" AND m.movimentType = '{track.domain.AppIdentifiers.idMovimentsTypeAccessDenied}' ";
            }

            // NOTE: The query is MSSQL specific, using PIVOT-like summation
            var idList = DomainLogicHelper.ListGuidToStringSql(idDeviceList);
            // Both bounds keep their time parts, and BETWEEN includes both ends.
            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("m", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("m", "d", "dic");

            // Movements are first counted per device, day and hour, then spread into 24 hour
            // columns. ISNULL turns hours with no movements into 0. TotalDay is the sum across all
            // hours.
            var query = $@"
            SET DATEFORMAT ymd;

            WITH MovementRows AS (
                SELECT
                    d.idDevices,
                    {deviceLabelWhenDoor} AS DeviceName,
                    CAST(m.date AS date) AS Dia,
                    DATEPART(HOUR, m.date) AS HourSlot
                FROM Moviments m
                INNER JOIN Devices d ON m.device = d.idDevices
                {inbioJoin}
                WHERE (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                  AND m.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND m.device IN ({idList})
                  AND m.date BETWEEN '{start}' AND '{end}'
                  {movimentTypeFilter}
            ),
            Base AS (
                SELECT
                    idDevices,
                    DeviceName,
                    Dia,
                    HourSlot,
                    COUNT(*) AS Qty
                FROM MovementRows
                GROUP BY idDevices, DeviceName, Dia, HourSlot
            )
            SELECT 
                b.idDevices AS IdDevice,
                b.DeviceName,
                b.Dia AS Day,
                ISNULL(SUM(CASE WHEN HourSlot = 0 THEN Qty END),0) AS Hour00,
                ISNULL(SUM(CASE WHEN HourSlot = 1 THEN Qty END),0) AS Hour01,
                ISNULL(SUM(CASE WHEN HourSlot = 2 THEN Qty END),0) AS Hour02,
                ISNULL(SUM(CASE WHEN HourSlot = 3 THEN Qty END),0) AS Hour03,
                ISNULL(SUM(CASE WHEN HourSlot = 4 THEN Qty END),0) AS Hour04,
                ISNULL(SUM(CASE WHEN HourSlot = 5 THEN Qty END),0) AS Hour05,
                ISNULL(SUM(CASE WHEN HourSlot = 6 THEN Qty END),0) AS Hour06,
                ISNULL(SUM(CASE WHEN HourSlot = 7 THEN Qty END),0) AS Hour07,
                ISNULL(SUM(CASE WHEN HourSlot = 8 THEN Qty END),0) AS Hour08,
                ISNULL(SUM(CASE WHEN HourSlot = 9 THEN Qty END),0) AS Hour09,
                ISNULL(SUM(CASE WHEN HourSlot = 10 THEN Qty END),0) AS Hour10,
                ISNULL(SUM(CASE WHEN HourSlot = 11 THEN Qty END),0) AS Hour11,
                ISNULL(SUM(CASE WHEN HourSlot = 12 THEN Qty END),0) AS Hour12,
                ISNULL(SUM(CASE WHEN HourSlot = 13 THEN Qty END),0) AS Hour13,
                ISNULL(SUM(CASE WHEN HourSlot = 14 THEN Qty END),0) AS Hour14,
                ISNULL(SUM(CASE WHEN HourSlot = 15 THEN Qty END),0) AS Hour15,
                ISNULL(SUM(CASE WHEN HourSlot = 16 THEN Qty END),0) AS Hour16,
                ISNULL(SUM(CASE WHEN HourSlot = 17 THEN Qty END),0) AS Hour17,
                ISNULL(SUM(CASE WHEN HourSlot = 18 THEN Qty END),0) AS Hour18,
                ISNULL(SUM(CASE WHEN HourSlot = 19 THEN Qty END),0) AS Hour19,
                ISNULL(SUM(CASE WHEN HourSlot = 20 THEN Qty END),0) AS Hour20,
                ISNULL(SUM(CASE WHEN HourSlot = 21 THEN Qty END),0) AS Hour21,
                ISNULL(SUM(CASE WHEN HourSlot = 22 THEN Qty END),0) AS Hour22,
                ISNULL(SUM(CASE WHEN HourSlot = 23 THEN Qty END),0) AS Hour23,
                SUM(Qty) AS TotalDay
            FROM Base b
            GROUP BY b.idDevices, b.DeviceName, b.Dia

            ORDER BY DeviceName, Day;";
            // Example: three granted movements on one device on one day, at 09:10, 09:40 and
            // 14:00, with filterOption 1, give one row with Hour09 = 2, Hour14 = 1, every other
            // hour 0 and TotalDay = 3. DeviceName is in both GROUP BY lists, so a device gets one
            // row per distinct label value that the label expression produces for it.
            return _repository.QueryCustom<ReportAccessDeviceHourDto>(query).ToList();
        }

        /// <summary>
        /// Same aggregation as employee device-hour report but reads from <c>MovimentsVisitors</c> with visitors sport filters.
        /// </summary>
        public List<ReportAccessDeviceHourDto> GetReportSportVisitorDeviceHourListDto(
            List<Guid> idDeviceList,
            DateTime startDate,
            DateTime endDate,
            int filterOption)
        {
            if (idDeviceList == null || idDeviceList.Count == 0)
            {
                return new List<ReportAccessDeviceHourDto>();
            }

            // The fragment comes from BuildSportVisitorDeviceHourWhereClause and may be empty, in
            // which case every movement type and direction is counted.
            var movimentTypeFilter = BuildSportVisitorDeviceHourWhereClause(filterOption);
            var idList = DomainLogicHelper.ListGuidToStringSql(idDeviceList);
            // Both bounds keep their time parts, and BETWEEN includes both ends, as in the
            // employee version.
            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("mv", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("mv", "d", "dic");

            // Same count-then-spread shape as the employee device-hour query, reading
            // MovimentsVisitors under the mv alias. This query has neither the ignored filter nor
            // the access-flag filter.
            var query = $@"
            SET DATEFORMAT ymd;

            WITH MovementRows AS (
                SELECT
                    d.idDevices,
                    {deviceLabelWhenDoor} AS DeviceName,
                    CAST(mv.date AS date) AS Dia,
                    DATEPART(HOUR, mv.date) AS HourSlot
                FROM MovimentsVisitors mv
                INNER JOIN Devices d ON mv.device = d.idDevices
                {inbioJoin}
                WHERE mv.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND mv.device IN ({idList})
                  AND mv.date BETWEEN '{start}' AND '{end}'
                  {movimentTypeFilter}
            ),
            Base AS (
                SELECT
                    idDevices,
                    DeviceName,
                    Dia,
                    HourSlot,
                    COUNT(*) AS Qty
                FROM MovementRows
                GROUP BY idDevices, DeviceName, Dia, HourSlot
            )
            SELECT 
                b.idDevices AS IdDevice,
                b.DeviceName,
                b.Dia AS Day,
                ISNULL(SUM(CASE WHEN HourSlot = 0 THEN Qty END),0) AS Hour00,
                ISNULL(SUM(CASE WHEN HourSlot = 1 THEN Qty END),0) AS Hour01,
                ISNULL(SUM(CASE WHEN HourSlot = 2 THEN Qty END),0) AS Hour02,
                ISNULL(SUM(CASE WHEN HourSlot = 3 THEN Qty END),0) AS Hour03,
                ISNULL(SUM(CASE WHEN HourSlot = 4 THEN Qty END),0) AS Hour04,
                ISNULL(SUM(CASE WHEN HourSlot = 5 THEN Qty END),0) AS Hour05,
                ISNULL(SUM(CASE WHEN HourSlot = 6 THEN Qty END),0) AS Hour06,
                ISNULL(SUM(CASE WHEN HourSlot = 7 THEN Qty END),0) AS Hour07,
                ISNULL(SUM(CASE WHEN HourSlot = 8 THEN Qty END),0) AS Hour08,
                ISNULL(SUM(CASE WHEN HourSlot = 9 THEN Qty END),0) AS Hour09,
                ISNULL(SUM(CASE WHEN HourSlot = 10 THEN Qty END),0) AS Hour10,
                ISNULL(SUM(CASE WHEN HourSlot = 11 THEN Qty END),0) AS Hour11,
                ISNULL(SUM(CASE WHEN HourSlot = 12 THEN Qty END),0) AS Hour12,
                ISNULL(SUM(CASE WHEN HourSlot = 13 THEN Qty END),0) AS Hour13,
                ISNULL(SUM(CASE WHEN HourSlot = 14 THEN Qty END),0) AS Hour14,
                ISNULL(SUM(CASE WHEN HourSlot = 15 THEN Qty END),0) AS Hour15,
                ISNULL(SUM(CASE WHEN HourSlot = 16 THEN Qty END),0) AS Hour16,
                ISNULL(SUM(CASE WHEN HourSlot = 17 THEN Qty END),0) AS Hour17,
                ISNULL(SUM(CASE WHEN HourSlot = 18 THEN Qty END),0) AS Hour18,
                ISNULL(SUM(CASE WHEN HourSlot = 19 THEN Qty END),0) AS Hour19,
                ISNULL(SUM(CASE WHEN HourSlot = 20 THEN Qty END),0) AS Hour20,
                ISNULL(SUM(CASE WHEN HourSlot = 21 THEN Qty END),0) AS Hour21,
                ISNULL(SUM(CASE WHEN HourSlot = 22 THEN Qty END),0) AS Hour22,
                ISNULL(SUM(CASE WHEN HourSlot = 23 THEN Qty END),0) AS Hour23,
                SUM(Qty) AS TotalDay
            FROM Base b
            GROUP BY b.idDevices, b.DeviceName, b.Dia

            ORDER BY DeviceName, Day;";

            return _repository.QueryCustom<ReportAccessDeviceHourDto>(query).ToList();
        }

        /// <summary>
        /// Options 1 and 2 filter by type, 3 and 4 by direction, and 5 to 8 by both together. Any
        /// other value adds no filter.
        /// </summary>
        private static string BuildSportVisitorDeviceHourWhereClause(int filterOption)
        {
            // Each identifier is turned into text once, and the switch below then quotes these
            // strings.
            var granted = AppIdentifiers.idMovimentsTypeAccessGranted.ToString();
            var denied = AppIdentifiers.idMovimentsTypeAccessDenied.ToString();
            var entry = AppIdentifiers.idMovimentsDirectionEntry.ToString();
            var exit = AppIdentifiers.idMovimentsDirectionExit.ToString();

            // Every clause starts with AND and ends with a space, so it can be dropped straight
            // after the date condition. Example: option 6 combines the exit direction with the
            // granted type, so only granted exits are counted per hour.
            return filterOption switch
            {
                1 => $" AND mv.movimentType = '{granted}' ",
                2 => $" AND mv.movimentType = '{denied}' ",
                3 => $" AND mv.idMovimentsDirection = '{entry}' ",
                4 => $" AND mv.idMovimentsDirection = '{exit}' ",
                5 => $" AND mv.idMovimentsDirection = '{entry}' AND mv.movimentType = '{granted}' ",
                6 => $" AND mv.idMovimentsDirection = '{exit}' AND mv.movimentType = '{granted}' ",
                7 => $" AND mv.idMovimentsDirection = '{entry}' AND mv.movimentType = '{denied}' ",
                8 => $" AND mv.idMovimentsDirection = '{exit}' AND mv.movimentType = '{denied}' ",
                _ => string.Empty
            };
        }

        /// <summary>
        /// Overload that also limits the rows to the given devices and keeps only granted
        /// movements. The rows are ordered by employee number and then by date, so each employee's
        /// movements stay together in the output.
        /// </summary>
        public List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate,
            List<Guid> idDeviceList)
        {
            var deviceLabelWhenDoor = DeviceDisplaySql.DeviceNameWithDoorExpression("m", "d", "dic");
            var inbioJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("m", "d", "dic");
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, {deviceLabelWhenDoor} as DeviceName, md.nameMovimentsDirection as MovimentDirection, d.location, mt.name as MovimentsType
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                {inbioJoin}
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND e.idEmployees in ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                    AND d.idDevices in ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.movimentType = '{track.domain.AppIdentifiers.idMovimentsTypeAccessGranted}'
                    AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY e.number, m.date";

            return _repository.QueryCustom<ReportAccessEmployeeMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Lists people whose most recent movement on the chosen devices within the range is a
        /// granted exit, and optionally adds visitors. Each row is the movement found at that
        /// latest instant. If someone has two movements at exactly the same latest instant and both
        /// are granted exits, both rows are returned.
        /// </summary>
        public List<ReportAccessEvacuationDto> GetReportAccessEvacuationListDto(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate,
            List<Guid> idDeviceList,
            bool includeVisitors = false)
        {
            // The employee half and the visitor half each have their own configuration join, so
            // they use different configuration aliases (dic and dicv) with their own movement
            // aliases.
            var deviceLabelWhenDoorM = DeviceDisplaySql.DeviceNameWithDoorExpression("m", "d", "dic");
            var inbioJoinM = DeviceDisplaySql.DevicesInbioConfigurationsJoin("m", "d", "dic");
            var deviceLabelWhenDoorV = DeviceDisplaySql.DeviceNameWithDoorExpression("mv", "d", "dicv");
            var inbioJoinV = DeviceDisplaySql.DevicesInbioConfigurationsJoin("mv", "d", "dicv");

            // An employee is listed only if their latest movement on the given devices within the
            // range is a granted exit. The MAX subquery looks at movements of every type, so a
            // later entry or denial on those devices drops the employee.
            var queryEmployees = $@"
                SELECT 
                    e.idEmployees AS IdEmployees,
                    e.number AS Number,
                    e.name AS Name,
                    dep.name AS DepartmentName,
                    mt.name AS type,
                    m.date AS Date,
                    {deviceLabelWhenDoorM} AS DeviceName
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                {inbioJoinM}
                INNER JOIN Department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL 
                  AND m.deletedAt IS NULL 
                  AND d.deletedAt IS NULL
                  AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                  AND d.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                  AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                  AND m.movimentType = '{track.domain.AppIdentifiers.idMovimentsTypeAccessGranted}'
                  AND m.idMovimentsDirection = '{track.domain.AppIdentifiers.idMovimentsDirectionExit}'
                  AND m.date = (
                      SELECT MAX(m2.date)
                      FROM Moviments m2
                      WHERE m2.idEmployee = m.idEmployee
                        AND m2.deletedAt IS NULL
                        AND m2.device IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                        AND m2.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                  )";

            string query;
            // Unlike the employee half, the visitor half has no visitor id filter. Every visitor
            // whose latest movement on the chosen devices is a granted exit is included.
            if (includeVisitors)
            {
                // Visitor ids are returned in the IdEmployees column and DepartmentName is empty,
                // so both halves share one column layout for UNION ALL.
                var queryVisitors = $@"
                    SELECT 
                        v.idVisitors AS IdEmployees,
                        v.number AS Number,
                        v.name AS Name,
                        '' AS DepartmentName,
                        mt.name AS type,
                        mv.date AS Date,
                        {deviceLabelWhenDoorV} AS DeviceName
                    FROM Visitors v
                    INNER JOIN MovimentsVisitors mv ON mv.idVisitors = v.idVisitors
                    INNER JOIN Devices d ON mv.device = d.idDevices
                    {inbioJoinV}
                    INNER JOIN MovimentsType mt ON mv.movimentType = mt.idMovimentsType
                    INNER JOIN MovimentsDirection md ON mv.idMovimentsDirection = md.idMovimentsDirection
                    WHERE v.deletedAt IS NULL 
                      AND mv.deletedAt IS NULL 
                      AND d.deletedAt IS NULL
                      AND mv.ignored = 0
                      AND d.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                      AND mv.movimentType = '{track.domain.AppIdentifiers.idMovimentsTypeAccessGranted}'
                      AND mv.idMovimentsDirection = '{track.domain.AppIdentifiers.idMovimentsDirectionExit}'
                      AND mv.date = (
                          SELECT MAX(mv2.date)
                          FROM MovimentsVisitors mv2
                          WHERE mv2.idVisitors = mv.idVisitors
                            AND mv2.deletedAt IS NULL
                            AND mv2.device IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                            AND mv2.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                      )";

                // The ORDER BY follows the last SELECT and so applies to the combined UNION ALL
                // result.
                query = $@"
                    SET DATEFORMAT ymd;
                    {queryEmployees}
                    UNION ALL
                    {queryVisitors}
                    ORDER BY Number, Date";
            }
            else
            {
                // Without visitors only the employee half runs, with the same ordering by number
                // and date as in the combined case.
                query = $@"
                    SET DATEFORMAT ymd;
                    {queryEmployees}
                    ORDER BY Number, Date";
            }

            return _repository.QueryCustom<ReportAccessEvacuationDto>(query).ToList();
        }

        /// <summary>
        /// Filters on device and access zone are added only when they are given. idAccessZones must
        /// not be null, because its Count is read.
        /// </summary>
        public List<DashboardCountPeopleDto> GetDashboardCountPeopleListDto(DateTime startDate, DateTime endDate, Guid? idDevices, List<Guid> idAccessZones)
        {
            // At this point query holds only the optional AND clauses. The full statement is put
            // together in query2 below.
            string query = "";

            if(idDevices != null)
            {
                // The nullable id is written through its string form inside quotes. When it is
                // null, no device condition is added.
                query += $" AND c.idDevices = '{idDevices}'";
            }

            // With no zones, rows from every zone linked to the device are returned, so one count
            // can appear once per zone.
            if(idAccessZones.Count > 0)
            {
                query += $" AND az.idAccessZones IN ({DomainLogicHelper.ListGuidToStringSql(idAccessZones)})";
            }

            // This query reads count rows with typeRegister 0, while the count-people reports
            // further down read typeRegister 1. NumberEntryExit and MovimentTypeImg come back as
            // fixed zeros, and the rows are ordered newest first. No semicolon follows SET
            // DATEFORMAT ymd here, and SQL Server still treats the SELECT as a separate statement.
            string query2 = $@"
                SET DATEFORMAT ymd
                SELECT c.idCountPeople, d.idDevices, az.idAccessZones, c.entryValue, c.exitValue, c.registerDate, 0 as NumberEntryExit, d.name as Device, 0 as MovimentTypeImg, az.name as zone
                FROM CountPeople c
                JOIN Devices as d ON c.idDevices = d.idDevices
                JOIN AccessZonesDevices ad ON d.idDevices = ad.idDevices
                JOIN AccessZones az ON az.idAccessZones = ad.idAccessZones
                WHERE c.deletedAt IS NULL AND d.deletedAt IS NULL AND ad.deletedAt IS NULL 
                AND c.typeRegister = 0 AND c.registerDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' {query}
                ORDER BY c.registerDate DESC;";

            return _repository.QueryCustom<DashboardCountPeopleDto>(query2).ToList();
        }

        /// <summary>
        /// Lists capacity log entries of the given zones, newest first. updatedAt falls back to
        /// createdAt when it is NULL. statusText holds one fixed label for status 0 and the other
        /// label for every other status. The comma join together with the equality in the WHERE
        /// clause acts as an inner join.
        /// </summary>
        public List<ReportAccessZonesCapacityDto> GetReportAccessZonesCapacityListDto(List<Guid> idAccessZones, DateTime startDate, DateTime endDate)
        {
            string query = $@"
                SET DATEFORMAT ymd
                SELECT azcl.status, azcl.actualCapacity, azcl.actualMaxCapacity, azcl.createdAt, ISNULL(azcl.updatedAt, azcl.createdAt) as updatedAt, az.name, CASE WHEN azcl.[status] = 0 then 'Lotação livre' ELSE 'Lotação máxima atingida' END AS statusText
                FROM AccessZonesCapacityLog azcl, AccessZones az
                WHERE azcl.deletedAt IS NULL AND azcl.idAccessZones = az.idAccessZones AND az.idAccessZones in ({DomainLogicHelper.ListGuidToStringSql(idAccessZones)}) 
                AND azcl.createdAt BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY azcl.createdAt desc ;";

            return _repository.QueryCustom<ReportAccessZonesCapacityDto>(query).ToList();
        }

        /// <summary>
        /// type 1 counts entries, 2 counts exits and 3 counts their sum. Any other value falls back
        /// to entries.
        /// </summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleListDto(List<Guid> listIdDevices, DateTime startDate, DateTime endDate, int type)
        {
            string dataColumn;
            switch (type)
            {
                case 1: dataColumn = "c.entryValue"; break;
                case 2: dataColumn = "c.exitValue"; break;
                case 3: dataColumn = "(c.entryValue + c.exitValue)"; break;
                default: dataColumn = "c.entryValue"; break;
            }

            // Records are grouped per calendar day and per device name. Each H column adds the
            // chosen value only for records in that hour and 0 for all others, and Date is text in
            // style 23 (yyyy-mm-dd), which also sorts by date. Example with type 3: a record at
            // 08:15 with 4 entries and 1 exit adds 5 to H8 and 5 to Total. Two devices with the
            // same name share one row.
            var query = $@"
        SET DATEFORMAT ymd;
        SELECT 
            CONVERT(varchar(10), CAST(c.registerDate AS DATE), 23) AS Date,
            d.name AS DeviceName,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 0 THEN {dataColumn} ELSE 0 END) AS H0,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 1 THEN {dataColumn} ELSE 0 END) AS H1,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 2 THEN {dataColumn} ELSE 0 END) AS H2,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 3 THEN {dataColumn} ELSE 0 END) AS H3,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 4 THEN {dataColumn} ELSE 0 END) AS H4,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 5 THEN {dataColumn} ELSE 0 END) AS H5,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 6 THEN {dataColumn} ELSE 0 END) AS H6,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 7 THEN {dataColumn} ELSE 0 END) AS H7,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 8 THEN {dataColumn} ELSE 0 END) AS H8,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 9 THEN {dataColumn} ELSE 0 END) AS H9,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 10 THEN {dataColumn} ELSE 0 END) AS H10,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 11 THEN {dataColumn} ELSE 0 END) AS H11,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 12 THEN {dataColumn} ELSE 0 END) AS H12,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 13 THEN {dataColumn} ELSE 0 END) AS H13,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 14 THEN {dataColumn} ELSE 0 END) AS H14,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 15 THEN {dataColumn} ELSE 0 END) AS H15,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 16 THEN {dataColumn} ELSE 0 END) AS H16,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 17 THEN {dataColumn} ELSE 0 END) AS H17,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 18 THEN {dataColumn} ELSE 0 END) AS H18,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 19 THEN {dataColumn} ELSE 0 END) AS H19,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 20 THEN {dataColumn} ELSE 0 END) AS H20,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 21 THEN {dataColumn} ELSE 0 END) AS H21,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 22 THEN {dataColumn} ELSE 0 END) AS H22,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 23 THEN {dataColumn} ELSE 0 END) AS H23,
            SUM({dataColumn}) AS Total
        FROM CountPeople c
        INNER JOIN Devices d ON c.idDevices = d.idDevices
        WHERE c.deletedAt IS NULL
          AND d.deletedAt IS NULL
          AND c.typeRegister = 1
          AND c.registerDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
          AND c.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(listIdDevices)})
        GROUP BY CAST(c.registerDate AS DATE), d.name
        ORDER BY Date, DeviceName;";

            return _repository.QueryCustom<ReportCountPeopleDto>(query).ToList();
        }


        /// <summary>
        /// Same as the per-device report, but devices are merged into one row per day.
        /// </summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleByDayListDto(List<Guid> listIdDevices, DateTime startDate, DateTime endDate, int type) {
            
            // Maps type to a column exactly as the per-device report does, written here as a
            // switch expression.
            string datacolumn = type switch
            {
                1 => "c.entryValue",
                2 => "c.exitValue",
                3 => "(c.entryValue + c.exitValue)",
                _ => "c.entryValue"
            };

            // Grouping is by day only, so all the requested devices add into one row per day. For
            // example, two devices with 3 and 5 entries in hour 10 of the same day give H10 = 8
            // for that day.
            var query = $@"
        SET DATEFORMAT ymd;
        SELECT 
            CONVERT(varchar(10), CAST(c.registerDate AS DATE), 23) AS Date,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 0 THEN {datacolumn} ELSE 0 END) AS H0,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 1 THEN {datacolumn} ELSE 0 END) AS H1,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 2 THEN {datacolumn} ELSE 0 END) AS H2,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 3 THEN {datacolumn} ELSE 0 END) AS H3,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 4 THEN {datacolumn} ELSE 0 END) AS H4,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 5 THEN {datacolumn} ELSE 0 END) AS H5,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 6 THEN {datacolumn} ELSE 0 END) AS H6,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 7 THEN {datacolumn} ELSE 0 END) AS H7,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 8 THEN {datacolumn} ELSE 0 END) AS H8,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 9 THEN {datacolumn} ELSE 0 END) AS H9,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 10 THEN {datacolumn} ELSE 0 END) AS H10,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 11 THEN {datacolumn} ELSE 0 END) AS H11,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 12 THEN {datacolumn} ELSE 0 END) AS H12,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 13 THEN {datacolumn} ELSE 0 END) AS H13,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 14 THEN {datacolumn} ELSE 0 END) AS H14,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 15 THEN {datacolumn} ELSE 0 END) AS H15,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 16 THEN {datacolumn} ELSE 0 END) AS H16,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 17 THEN {datacolumn} ELSE 0 END) AS H17,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 18 THEN {datacolumn} ELSE 0 END) AS H18,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 19 THEN {datacolumn} ELSE 0 END) AS H19,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 20 THEN {datacolumn} ELSE 0 END) AS H20,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 21 THEN {datacolumn} ELSE 0 END) AS H21,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 22 THEN {datacolumn} ELSE 0 END) AS H22,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 23 THEN {datacolumn} ELSE 0 END) AS H23,
            SUM({datacolumn}) AS Total
        FROM CountPeople c
        INNER JOIN Devices d ON c.idDevices = d.idDevices
        WHERE c.deletedAt IS NULL
          AND d.deletedAt IS NULL
          AND c.typeRegister = 1
          AND c.registerDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
          AND c.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(listIdDevices)})
        GROUP BY CAST(c.registerDate AS DATE)
        ORDER BY Date;";

            return _repository.QueryCustom<ReportCountPeopleDto>(query).ToList();
        }


        /// <summary>
        /// Only the year and month of date are used. The C# yyyy-MM format writes the month text,
        /// and the YEAR and MONTH tests select the salary rows, so the day part of date is ignored.
        /// The joins are inner joins, so an employee with no salary row in that month does not
        /// appear at all.
        /// </summary>
        public List<EmployeeSalaryReportViewModel> GetEmployeeSalaryReportViewModelList(List<Guid> idEmployeesList, DateTime date)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeSalaryReportViewModel>();

            // Salary values for the month are summed per employee. Date is returned as the yyyy-MM
            // text of the requested month.
            var query = $@"
            SET DATEFORMAT ymd;
            SELECT e.idEmployees, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, d.name AS depName, SUM(es.value) AS total, '{date:yyyy-MM}' AS Date
            FROM EmployeesSalary es
            INNER JOIN Employees e ON es.idEmployees = e.idEmployees
            INNER JOIN Department d ON e.idDepartment = d.idDepartment
            WHERE es.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL 
                AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)}) 
                AND YEAR(es.date) = {date.Year} AND MONTH(es.date) = {date.Month}
            GROUP BY e.idEmployees, e.number, e.name, e.idDepartment, d.name, e.rhEmployeeNumber
            ORDER BY e.number;";

            return _repository.QueryCustom<EmployeeSalaryReportViewModel>(query).ToList();
        }

        /// <summary>
        /// The lower bound is the current moment from DateTimeNowToString. If date is earlier than
        /// now, the BETWEEN range is empty and no rows come back. The rows are ordered by employee
        /// number and then by end date.
        /// </summary>
        public List<EmployeesContractsReportViewModel> GetEmployeesContractsReportViewModelList(List<Guid> idEmployeesList, DateTime date)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeesContractsReportViewModel>();

            // Lists contracts ending between now and the given date.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT ec.idEmployee, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, d.name AS Department, ec.endDate, c.name AS ContractName
                FROM EmployeeContract ec
                INNER JOIN Contracts c ON ec.idContract = c.idContract
                INNER JOIN Employees e ON ec.idEmployee = e.idEmployees
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL 
                    AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)}) 
                    AND ec.endDate BETWEEN '{DateTimeHelper.DateTimeNowToString()}' AND '{DateTimeHelper.DateTimeToString(date)}'
                ORDER BY e.number, ec.endDate;";

            return _repository.QueryCustom<EmployeesContractsReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Returns one export row per employee. Every related table uses an inner join, so an
        /// employee missing any joined row (profile, identity city, passport country, nationality,
        /// city, country or academic degree) is left out. Gender 0 maps to the first label and
        /// every other value to the second. Marital status codes 0 to 5 map to labels, and any
        /// other code gives an empty string.
        /// </summary>
        public List<EmployeesCustomExportReportViewModel> GetEmployeesCustomExport(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeesCustomExportReportViewModel>();

            // Each correlated subquery takes one latest value. Vacations come from the latest
            // summary by year, the hours package from the latest year and month, contract and
            // category from the latest start date, and salary from the latest date. A missing
            // value becomes 0 or ''. Training sums numberOfHours and shows it as a four-digit
            // quotient by 60, a colon and a two-digit remainder. For example, 125 gives '0002:05'.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name,
                       CASE WHEN e.gender = 0 THEN 'Masculino' ELSE 'Feminino' END AS Gender,
                       CASE WHEN e.maritalStatus = 0 THEN 'Solteiro' WHEN e.maritalStatus = 1 THEN 'Casado' WHEN e.maritalStatus = 2 THEN 'Divorciado' WHEN e.maritalStatus = 3 THEN 'Viúvo' WHEN e.maritalStatus = 4 THEN 'União de fato' WHEN e.maritalStatus = 5 THEN 'Separado' ELSE '' END AS MaritalStatus,
                       e.dateBirth AS DateBirth, e.joinDate AS JoinDate, e.rhEmployeeNumber AS RhEmployeeNumber,
                       d.name AS Department, e.identityTicket AS IdentityTicket, e.identityTicketDate AS IdentityTicketDate,
                       e.fiscalNumber AS FiscalNumber, e.socialSecurity AS SocialSecurity,
                       acaDegree.name AS AcademicDegreeName, nat.name AS NationalityName,
                       e.address AS Address, e.postalCode AS PostalCode, city1.name AS CityName,
                       e.companyMobilePhone AS CompanyMobilePhone, e.companyEmail AS CompanyEmail,
                       ISNULL((SELECT TOP(1)(total - used + older) FROM VacationsResume vr WHERE vr.deletedAt IS NULL AND vr.idEmployee = e.idEmployees ORDER BY vr.year DESC), 0) AS Vacations,
                       ISNULL((SELECT TOP(1)balance FROM HoursPackage hp WHERE hp.deletedAt IS NULL AND hp.idEmployee = e.idEmployees ORDER BY hp.year DESC, hp.month DESC), 0) AS HoursPackage,
                       ISNULL((SELECT RIGHT('0000' + CAST((SUM(t.numberOfHours) / 60) AS VARCHAR(8)), 4) + ':' + RIGHT('00' + CAST((SUM(t.numberOfHours) % 60) AS VARCHAR(2)), 2) FROM Training t WHERE t.deletedAt IS NULL AND t.idEmployee = e.idEmployees GROUP BY t.idEmployee), 0) AS Training,
                       ISNULL((SELECT TOP(1)c.name FROM EmployeeContract ec INNER JOIN Contracts c ON ec.idContract = c.idContract WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = e.idEmployees ORDER BY ec.startDate DESC), '') AS ContractName,
                       ISNULL((SELECT TOP(1)ec.startDate FROM EmployeeContract ec WHERE ec.deletedAt IS NULL AND ec.idEmployee = e.idEmployees ORDER BY ec.startDate DESC), '') AS ContractDate,
                       ISNULL((SELECT TOP(1)c.name FROM EmployeeCareerFunction ec INNER JOIN CareerFunction c ON ec.idCareerFunction = c.idCareerFunction WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = e.idEmployees ORDER BY ec.startDate DESC), '') AS Category,
                       ISNULL((SELECT TOP(1)es.value FROM EmployeesSalary es WHERE es.deletedAt IS NULL AND es.idEmployees = e.idEmployees ORDER BY es.date DESC), 0) AS Salary,
                       e.exitDate AS ExitDate
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                INNER JOIN [Profile] p ON e.idProfile = p.idProfile
                INNER JOIN City c ON e.identityTicketCity = c.idCity
                INNER JOIN Country country ON e.passportCountry = country.idCountry
                INNER JOIN Nationality nat ON e.nationality = nat.idNationality
                INNER JOIN City city1 ON e.city = city1.idCity
                INNER JOIN Country country1 ON e.country = country1.idCountry
                INNER JOIN AcademicDegree acaDegree ON e.idAcademicDegree = acaDegree.idAcademicDegree
                WHERE e.deletedAt IS NULL AND d.deletedAt IS NULL AND p.deletedAt IS NULL
                      AND c.deletedAt IS NULL AND country.deletedAt IS NULL AND nat.deletedAt IS NULL
                      AND city1.deletedAt IS NULL AND country1.deletedAt IS NULL AND acaDegree.deletedAt IS NULL
                      AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.number;";

            return _repository.QueryCustom<EmployeesCustomExportReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Lists employee data change records by approval state. The shown date is updatedAt when
        /// it is set and createdAt otherwise. The user is shown by name, or by username when the
        /// name is NULL or empty. Sorting always uses createdAt, even when the displayed date is
        /// updatedAt.
        /// </summary>
        public List<EmployeesDataChangedHistoricReportViewModel> GetEmployeesDataChanged(bool approved, bool deleted, string order)
        {
            // When deleted is true, the deletedAt filter on the change rows is dropped, so
            // soft-deleted changes are returned as well.
            var queryDeleted = deleted ? "" : "edc.deletedAt IS NULL AND";
            // Only the literal text DESC (any case, trimmed) sorts descending. Anything else,
            // including null, sorts ascending, so only these two keywords ever reach the ORDER BY.
            var sortOrder = string.Equals(order?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // queryDeleted is either a first condition that ends in AND or an empty string, so the
            // employee condition that follows always becomes valid SQL. approved is compared
            // through Conversions.BoolToInt.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT edc.idEmployeesDataChanged AS IdEmployeesDataChanged, e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS Department, edc.name AS NameField, edc.value AS Value, edc.oldValue AS OldValue, edc.approved AS Approved, ISNULL(edc.updatedAt, edc.createdAt) AS Date, ISNULL(NULLIF(u.name, ''), u.username) AS UserName
                FROM EmployeesDataChanged edc
                INNER JOIN Employees e ON e.idEmployees = edc.idEmployees
                INNER JOIN Department d ON d.idDepartment = e.idDepartment
                INNER JOIN Users u ON u.idUsers = edc.idUsers
                WHERE {queryDeleted}
                      e.deletedAt IS NULL AND d.deletedAt IS NULL AND u.deletedAt IS NULL
                      AND edc.approved = {Conversions.BoolToInt(approved)}
                ORDER BY edc.createdAt {sortOrder};";

            return _repository.QueryCustom<EmployeesDataChangedHistoricReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Only enabled employees with typeOfApproval 0, 3 or 4 are listed. In the hasSuperior mode
        /// an employee with several active superiors appears once per superior, because each
        /// EmployeeSuperior row joins separately.
        /// </summary>
        public List<EmployeesSuperiorReportViewModel> GetEmployeesSuperiorReportViewModelList(List<Guid> idEmployeesList, bool hasSuperior)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeesSuperiorReportViewModel>();

            // With hasSuperior, employees are joined to their active superiors. Without it, only
            // employees with no active superior are returned, with placeholder superior columns.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e1.idEmployees AS IdEmployee, e1.number AS Number, e1.name AS Name, d.name AS Department, e1.rhEmployeeNumber AS RhEmployeeNumber, {(hasSuperior ? "e2.number" : "'0'")} AS NumberSup, {(hasSuperior ? "e2.name" : "''")} AS NameSup
                FROM Employees e1
                INNER JOIN Department d ON e1.idDepartment = d.idDepartment
                {(hasSuperior ? "INNER JOIN EmployeeSuperior es ON e1.idEmployees = es.idEmployees INNER JOIN Employees e2 ON e2.idEmployees = es.idEmployeesSuperior" : "")}
                WHERE e1.enable = 'True' AND (e1.typeOfApproval = 0 OR e1.typeOfApproval = 3 OR e1.typeOfApproval = 4) 
                    {(hasSuperior ? "AND es.deletedAt IS NULL" : "AND e1.idEmployees NOT IN (SELECT es.idEmployees FROM EmployeeSuperior es WHERE es.deletedAt IS NULL)")} 
                    AND e1.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e1.number;";

            return _repository.QueryCustom<EmployeesSuperiorReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Here the given ids are the superiors. Each row is an active subordinate link of an
        /// enabled superior with typeOfApproval 0, 3 or 4, ordered by the superior's number. A
        /// subordinate linked to two of the listed superiors appears twice.
        /// </summary>
        public List<EmployeesSubordinateReportViewModel> GetEmployeesSubordinateReportViewModelList(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeesSubordinateReportViewModel>();

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e1.idEmployees AS IdEmployee, e1.number AS Number, e1.name AS Name, d.name AS Department, e1.rhEmployeeNumber AS RhEmployeeNumber, e2.number AS NumberSup, e2.name AS NameSup
                FROM Employees e1
                INNER JOIN Department d ON e1.idDepartment = d.idDepartment
                INNER JOIN EmployeeSuperior es ON e1.idEmployees = es.idEmployees
                INNER JOIN Employees e2 ON e2.idEmployees = es.idEmployeesSuperior
                WHERE e2.enable = 'True' AND (e2.typeOfApproval = 0 OR e2.typeOfApproval = 3 OR e2.typeOfApproval = 4) 
                AND es.deletedAt IS NULL
                AND e2.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e2.number;";

            return _repository.QueryCustom<EmployeesSubordinateReportViewModel>(query).ToList();
        }

        /// <summary>
        /// For each enabled, undeleted employee, flags whether a password and each kind of card or
        /// biometric record exist, as 1 or 0. EXISTS only tests for at least one undeleted row, so
        /// several records still give 1. An empty password string counts as no password.
        /// </summary>
        public List<RegisterEmployeesReportViewModel> GetRegisterEmployeesReport(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<RegisterEmployeesReportViewModel>();

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS NameDepartment, e.rhEmployeeNumber AS RhEmployeeNumber,
                       CASE WHEN e.password IS NOT NULL AND e.password <> '' THEN 1 ELSE 0 END AS Password,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesRfidCards r WHERE r.idEmployees = e.idEmployees AND r.deletedAt IS NULL) THEN 1 ELSE 0 END AS Card,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesFingerPrint f WHERE f.idEmployees = e.idEmployees AND f.deletedAt IS NULL) THEN 1 ELSE 0 END AS FingerPrint,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesFace fa WHERE fa.idEmployees = e.idEmployees AND fa.deletedAt IS NULL) THEN 1 ELSE 0 END AS Face,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesFaceVisibleLight fv WHERE fv.idEmployees = e.idEmployees AND fv.deletedAt IS NULL) THEN 1 ELSE 0 END AS FaceVisibleLight,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesBioPhoto b WHERE b.idEmployees = e.idEmployees AND b.deletedAt IS NULL) THEN 1 ELSE 0 END AS BioPhoto,
                       CASE WHEN EXISTS (SELECT 1 FROM Palm p WHERE p.idEmployees = e.idEmployees AND p.deletedAt IS NULL) THEN 1 ELSE 0 END AS Palm
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL 
                      AND e.enable = 'True'
                      AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.number;";

            return _repository.QueryCustom<RegisterEmployeesReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Sums each employee's training in the given year and formats it as the quotient by 60, a
        /// colon and a two-digit remainder. For example, 95 gives '01:35'. The joins are inner
        /// joins, so an employee with no training that year does not appear.
        /// </summary>
        public List<TrainingReportViewModel> GetTrainingAccumulatedByYear(List<Guid> idEmployeesList, int year)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return new List<TrainingReportViewModel>();

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS DepName, e.rhEmployeeNumber AS RhEmployeeNumber,
                       RIGHT('0' + CAST(SUM(t.numberOfHours) / 60 AS VARCHAR(10)), 2) + ':' + RIGHT('0' + CAST(SUM(t.numberOfHours) % 60 AS VARCHAR(2)), 2) AS TotalStr
                FROM Training t, Employees e, Department d
                WHERE t.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
                      AND t.idEmployee = e.idEmployees AND e.idDepartment = d.idDepartment
                      AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)}) 
                      AND YEAR(t.dateTraining) = {year}
                GROUP BY e.idEmployees, e.number, e.name, e.idDepartment, d.name, e.rhEmployeeNumber
                ORDER BY e.number;";

            return _repository.QueryCustom<TrainingReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Lists profile assignments of enabled employees that overlap the range, ordered by number
        /// and assignment start. The four OR tests catch assignments that start inside the range,
        /// end inside it, or span either bound. For example, an assignment from day 1 to day 30
        /// against a range of day 10 to 12 matches only through the third test.
        /// </summary>
        public List<ScaleReportViewModel> GetScaleReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return new List<ScaleReportViewModel>();

            var startDateString = DateTimeHelper.DateTimeToString(startDate);
            var endDateString = DateTimeHelper.DateTimeToString(endDate);

            var query = $@"
                SET DATEFORMAT ymd;

                SELECT 
                    e.idEmployees AS IdEmployee,
                    e.number AS Number,
                    e.name AS Name,
                    d.name AS Department,
                    e.rhEmployeeNumber AS RhEmployeeNumber,
                    p.name AS ProfileName,
                    ep.dataInit AS DataInit,
                    ep.dataEnd AS DataEnd
                FROM Employees e
                JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
                JOIN EmployeeProfile ep ON ep.idEmployee = e.idEmployees AND ep.deletedAt IS NULL
                JOIN Profile p ON p.idProfile = ep.idProfile AND p.deletedAt IS NULL
                WHERE e.deletedAt IS NULL
                    AND e.enable = 1
                    AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                    AND (
                            (ep.dataInit BETWEEN '{startDateString}' AND '{endDateString}')
                        OR  (ep.dataEnd BETWEEN '{startDateString}' AND '{endDateString}')
                        OR  ('{startDateString}' BETWEEN ep.dataInit AND ep.dataEnd)
                        OR  ('{endDateString}' BETWEEN ep.dataInit AND ep.dataEnd)
                        )
                ORDER BY e.number, ep.dataInit;
                ";

            return _repository.QueryCustom<ScaleReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Each change date is rebuilt from the year, month and day columns. RIGHT('00' + LTRIM(x),
        /// 2) pads a month of 3 to '03', so the text forms yyyymmdd before it is cast to DATETIME.
        /// The same expression is used in both the SELECT and the WHERE. The output Date is style
        /// 23 text, so ordering by it is also chronological. TypeChange is a fixed label.
        /// </summary>
        public List<ScheduleChangesReportViewModel> GetScheduleChangesReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return new List<ScheduleChangesReportViewModel>();

            var startDateString = DateTimeHelper.DateTimeToString(startDate);
            var endDateString = DateTimeHelper.DateTimeToString(endDate);
            var idEmployeesSql = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    e.idEmployees AS IdEmployee,
                    e.number AS Number,
                    e.name AS Name,
                    d3.name AS Department,
                    e.rhEmployeeNumber AS RhEmployeeNumber,
                    'Horário' AS TypeChange,
                    s2.name AS OldValue,
                    s.name AS NewValue,
                    CONVERT(varchar(10), 
                        CAST(
                            CAST(sc.year AS CHAR(4)) +
                            RIGHT('00' + LTRIM(sc.month), 2) +
                            RIGHT('00' + LTRIM(sc.day), 2)
                        AS DATETIME), 23) AS Date
                FROM Employees e
                JOIN SchedulesChanges sc ON sc.idEmployee = e.idEmployees AND sc.deletedAt IS NULL
                JOIN Schedules s ON s.idSchedules = sc.idScheduleAfter
                JOIN Schedules s2 ON s2.idSchedules = sc.idScheduleBefore
                JOIN Department d3 ON d3.idDepartment = e.idDepartment AND d3.deletedAt IS NULL
                WHERE e.deletedAt IS NULL
                    AND e.idEmployees IN ({idEmployeesSql})
                    AND CAST(CAST(sc.year AS CHAR(4)) 
                        + RIGHT('00' + LTRIM(sc.month), 2) 
                        + RIGHT('00' + LTRIM(sc.day), 2) AS DATETIME) BETWEEN '{startDateString}' AND '{endDateString}'

                ORDER BY Date;
                ";

            return _repository.QueryCustom<ScheduleChangesReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Lists time movements whose workCode matches a TaskManagement code. The listed codes and
        /// an empty or NULL code are excluded. The movement must not be ignored, must be approved
        /// or have a NULL approval, and must have approvedBySuperior = 1. The isTimeMoviment test
        /// accepts 'True' or NULL, as the access queries do with their own flag.
        /// </summary>
        public List<TaskManagementMovementReportViewModel> GetTaskManagementMovementReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return new List<TaskManagementMovementReportViewModel>();

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, dep.name AS DepName, e.rhEmployeeNumber AS RhEmployeeNumber, mt.name AS MtName, tm.name AS TaskName, m.date AS Date, m.justification AS Justification, d.name AS DeviceName
                FROM Moviments AS m
                INNER JOIN MovimentsType AS mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN Devices AS d ON m.device = d.idDevices
                INNER JOIN Employees AS e ON m.idEmployee = e.idEmployees
                INNER JOIN Department AS dep ON e.idDepartment = dep.idDepartment
                INNER JOIN TaskManagement AS tm ON tm.code = m.workCode
                WHERE 
                    m.deletedAt IS NULL 
                    AND mt.deletedAt IS NULL 
                    AND e.deletedAt IS NULL 
                    AND dep.deletedAt IS NULL 
                    AND tm.deletedAt IS NULL 
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                    AND m.ignored = 0
                    AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND ISNULL(m.workCode, '') NOT IN ('0','1','-1','2','3','4','5','6','7','8','9','10','')
                ORDER BY m.date ASC;";

            return _repository.QueryCustom<TaskManagementMovementReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Even options (0, 2, 4) list the schedules of employees, visitors or groups with their
        /// devices. Odd options (1, 3, 5) list those of them with no schedule at all. Any other
        /// value returns an empty list.
        /// </summary>
        public List<AccessScheduleConsultDto> GetAccessScheduleConsultListDto(int option)
        {
            switch (option)
            {
                // The even options go through the mapped path, which needs device ids, types and
                // door and floor values to build the device text.
                case 0:
                    return MapAccessScheduleConsultRows(QueryAccessScheduleConsultEmployeeRows());
                case 1:
                    // The odd options go through the plain path. Their rows have empty Device and
                    // Schedule columns and NULL dates, so they map straight onto
                    // AccessScheduleConsultDto with no formatting. The bodies leave out SET
                    // DATEFORMAT because the helper adds it.
                    return QueryAccessScheduleConsultWithoutDevice(
                        "SELECT e.idEmployees AS Id, e.number AS Code, e.name AS Name, '' AS Device, '' AS Schedule, NULL AS startDate, NULL AS endDate\r\n" +
                        "                          FROM Employees e\r\n" +
                        "                          WHERE e.deletedAt IS NULL AND e.enable = 'true'\r\n" +
                        "                            AND e.idEmployees NOT IN (SELECT idEmployees FROM TimeZonesEmployeesSchedules WHERE deletedAt IS NULL)\r\n" +
                        "                            AND (e.typeOfApproval IN (0, 3, 4))\r\n" +
                        "                          ORDER BY e.number, e.name");
                case 2:
                    return MapAccessScheduleConsultRows(QueryAccessScheduleConsultVisitorRows());
                case 3:
                    return QueryAccessScheduleConsultWithoutDevice(
                        "SELECT e.idVisitors AS Id, e.number AS Code, e.name AS Name, '' AS Device, '' AS Schedule, NULL AS startDate, NULL AS endDate\r\n" +
                        "                          FROM Visitors e\r\n" +
                        "                          WHERE e.deletedAt IS NULL AND e.active = 'true'\r\n" +
                        "                            AND e.idVisitors NOT IN (SELECT idVisitors FROM TimeZonesVisitorsSchedules WHERE deletedAt IS NULL)\r\n" +
                        "                          ORDER BY e.name");
                case 4:
                    return MapAccessScheduleConsultRows(QueryAccessScheduleConsultGroupRows());
                case 5:
                    return QueryAccessScheduleConsultWithoutDevice(
                        "SELECT g.idGroups AS Id, '0' AS Code, g.name AS Name, '' AS Device, '' AS Schedule, NULL AS startDate, NULL AS endDate\r\n" +
                        "                          FROM Groups g\r\n" +
                        "                          WHERE g.deletedAt IS NULL\r\n" +
                        "                            AND g.idGroups NOT IN (SELECT idGroups FROM TimeZonesGroupsSchedules WHERE deletedAt IS NULL)\r\n" +
                        "                          ORDER BY g.name");
                // Any option other than 0 to 5 runs no query and returns an empty list.
                default:
                    return new List<AccessScheduleConsultDto>();
            }
        }

        /// <summary>
        /// Reads the raw employee schedule rows with the device id, device type and the assigned
        /// door and floor values that MapAccessScheduleConsultRows needs to build the device text.
        /// NULL door and floor values become 0. Only enabled employees with typeOfApproval 0, 3 or
        /// 4 are included.
        /// </summary>
        private List<AccessScheduleConsultQueryRowDto> QueryAccessScheduleConsultEmployeeRows()
        {
            const string body = @"
                SET DATEFORMAT ymd;
                SELECT te.idTimeZonesEmployeesSchedules AS Id,
                       e.number AS Code,
                       e.name AS Name,
                       d.name AS DeviceName,
                       t.name AS Schedule,
                       te.startDate AS StartDate,
                       te.endDate AS EndDate,
                       d.idDevices AS IdDevices,
                       d.type AS IdDevicesType,
                       ISNULL(te.doorsInBio, 0) AS DoorsInBio,
                       ISNULL(te.floorsInEc16, 0) AS FloorsInEc16
                FROM TimeZonesEmployeesSchedules te
                INNER JOIN Employees e ON e.idEmployees = te.idEmployees
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                WHERE e.deletedAt IS NULL
                  AND e.enable = 'true'
                  AND te.deletedAt IS NULL
                  AND t.deletedAt IS NULL
                  AND (e.typeOfApproval IN (0, 3, 4))
                ORDER BY e.number, d.name, te.startDate";
            return _repository.QueryCustom<AccessScheduleConsultQueryRowDto>(body).ToList();
        }

        /// <summary>
        /// Visitor counterpart with the same columns, ordered by visitor number, device name and
        /// start date. This query also drops deleted devices.
        /// </summary>
        private List<AccessScheduleConsultQueryRowDto> QueryAccessScheduleConsultVisitorRows()
        {
            const string body = @"
                SET DATEFORMAT ymd;
                SELECT te.idTimeZonesVisitorsSchedules AS Id,
                       e.number AS Code,
                       e.name AS Name,
                       d.name AS DeviceName,
                       t.name AS Schedule,
                       te.startDate AS StartDate,
                       te.endDate AS EndDate,
                       d.idDevices AS IdDevices,
                       d.type AS IdDevicesType,
                       ISNULL(te.doorsInBio, 0) AS DoorsInBio,
                       ISNULL(te.floorsInEc16, 0) AS FloorsInEc16
                FROM TimeZonesVisitorsSchedules te
                INNER JOIN Visitors e ON e.idVisitors = te.idVisitors
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                WHERE e.deletedAt IS NULL
                  AND te.deletedAt IS NULL
                  AND t.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                ORDER BY e.number, d.name, te.startDate";
            return _repository.QueryCustom<AccessScheduleConsultQueryRowDto>(body).ToList();
        }

        /// <summary>
        /// Group counterpart. Code is the fixed text '0', and the rows are ordered by group name.
        /// </summary>
        private List<AccessScheduleConsultQueryRowDto> QueryAccessScheduleConsultGroupRows()
        {
            const string body = @"
                SET DATEFORMAT ymd;
                SELECT te.idTimeZonesGroupsSchedules AS Id,
                       '0' AS Code,
                       g.name AS Name,
                       d.name AS DeviceName,
                       t.name AS Schedule,
                       te.startDate AS StartDate,
                       te.endDate AS EndDate,
                       d.idDevices AS IdDevices,
                       d.type AS IdDevicesType,
                       ISNULL(te.doorsInBio, 0) AS DoorsInBio,
                       ISNULL(te.floorsInEc16, 0) AS FloorsInEc16
                FROM TimeZonesGroupsSchedules te
                INNER JOIN Groups g ON g.idGroups = te.idGroups
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                WHERE g.deletedAt IS NULL
                  AND te.deletedAt IS NULL
                  AND t.deletedAt IS NULL
                ORDER BY g.name, d.name, te.startDate";
            return _repository.QueryCustom<AccessScheduleConsultQueryRowDto>(body).ToList();
        }

        /// <summary>
        /// Returns the schedules of each requested enabled employee with typeOfApproval 0, 3 or 4,
        /// with the group name filled in for group schedules and left empty for personal ones. The
        /// two branches are joined with UNION ALL, so a schedule reached through two enabled groups
        /// appears twice. The final ORDER BY uses the column aliases of the first SELECT.
        /// </summary>
        public List<EmployeeAccessScheduleConsultDto> GetEmployeeAccessScheduleConsultListDto(List<Guid> employeeIds)
        {
            if (employeeIds == null || employeeIds.Count == 0)
                return new List<EmployeeAccessScheduleConsultDto>();

            // The same id list text is used in both branches, so it is built once.
            var idList = DomainLogicHelper.ListGuidToStringSql(employeeIds);

            // Each employee gets their enabled groups' schedules. Personal schedules are added
            // only when the employee belongs to no enabled, undeleted group.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT te.idTimeZonesGroupsSchedules AS Id,
                       e.idEmployees AS IdEmployees,
                       e.number AS Code,
                       e.name AS Name,
                       dep.name AS Department,
                       g.name AS GroupName,
                       d.name AS DeviceName,
                       t.name AS Schedule,
                       te.startDate AS StartDate,
                       te.endDate AS EndDate,
                       d.idDevices AS IdDevices,
                       d.type AS IdDevicesType,
                       ISNULL(te.doorsInBio, 0) AS DoorsInBio,
                       ISNULL(te.floorsInEc16, 0) AS FloorsInEc16
                FROM Employees e
                INNER JOIN GroupsEmployees ge ON ge.idEmployees = e.idEmployees AND ge.deletedAt IS NULL
                INNER JOIN Groups g ON g.idGroups = ge.idGroups AND g.deletedAt IS NULL AND g.[enable] = 1
                INNER JOIN TimeZonesGroupsSchedules te ON te.idGroups = g.idGroups AND te.deletedAt IS NULL
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones AND t.deletedAt IS NULL
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                INNER JOIN Department dep ON dep.idDepartment = e.idDepartment AND dep.deletedAt IS NULL
                WHERE e.deletedAt IS NULL
                  AND e.enable = 'true'
                  AND (e.typeOfApproval IN (0, 3, 4))
                  AND e.idEmployees IN ({idList})
                UNION ALL
                SELECT te.idTimeZonesEmployeesSchedules AS Id,
                       e.idEmployees AS IdEmployees,
                       e.number AS Code,
                       e.name AS Name,
                       dep.name AS Department,
                       '' AS GroupName,
                       d.name AS DeviceName,
                       t.name AS Schedule,
                       te.startDate AS StartDate,
                       te.endDate AS EndDate,
                       d.idDevices AS IdDevices,
                       d.type AS IdDevicesType,
                       ISNULL(te.doorsInBio, 0) AS DoorsInBio,
                       ISNULL(te.floorsInEc16, 0) AS FloorsInEc16
                FROM Employees e
                INNER JOIN TimeZonesEmployeesSchedules te ON te.idEmployees = e.idEmployees AND te.deletedAt IS NULL
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones AND t.deletedAt IS NULL
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                INNER JOIN Department dep ON dep.idDepartment = e.idDepartment AND dep.deletedAt IS NULL
                WHERE e.deletedAt IS NULL
                  AND e.enable = 'true'
                  AND (e.typeOfApproval IN (0, 3, 4))
                  AND e.idEmployees IN ({idList})
                  AND NOT EXISTS (
                      SELECT 1
                      FROM GroupsEmployees ge
                      INNER JOIN Groups g ON g.idGroups = ge.idGroups AND g.deletedAt IS NULL AND g.[enable] = 1
                      WHERE ge.idEmployees = e.idEmployees AND ge.deletedAt IS NULL
                  )
                ORDER BY Code, DeviceName, StartDate";

            // Rows are read into the query-row type, which carries the device id and the door and
            // floor values, and are then formatted into the public DTO.
            var raw = _repository.QueryCustom<EmployeeAccessScheduleConsultQueryRowDto>(query).ToList();
            return MapEmployeeAccessScheduleConsultRows(raw);
        }

        /// <summary>
        /// Device text is built from the door and floor configurations loaded once per call. A
        /// device with no configuration gets empty lists.
        /// </summary>
        private List<EmployeeAccessScheduleConsultDto> MapEmployeeAccessScheduleConsultRows(List<EmployeeAccessScheduleConsultQueryRowDto> rows)
        {
            if (rows == null || rows.Count == 0)
                return new List<EmployeeAccessScheduleConsultDto>();

            // Both lookups read every undeleted configuration once per call, however many rows
            // follow. The number of queries does not grow with the number of rows.
            var inbioByDevice = LoadInbioConfigurationsByDevice();
            var ec16FloorsByDevice = LoadEc16FloorsByDevice();
            var result = new List<EmployeeAccessScheduleConsultDto>(rows.Count);
            foreach (var r in rows)
            {
                // TryGetValue leaves the list null when the device is missing, and this is
                // replaced by an empty list below.
                inbioByDevice.TryGetValue(r.IdDevices, out var inbioList);
                ec16FloorsByDevice.TryGetValue(r.IdDevices, out var ec16List);

                // Null department and group names become empty strings. The device text is built
                // by InbioDoorsHelper from the name, the device type, the door and floor values
                // and that device's configuration lists.
                result.Add(new EmployeeAccessScheduleConsultDto
                {
                    Id = r.Id,
                    IdEmployees = r.IdEmployees,
                    Code = r.Code,
                    Name = r.Name,
                    Department = r.Department ?? string.Empty,
                    Group = r.GroupName ?? string.Empty,
                    Device = InbioDoorsHelper.FormatDeviceWithAssignedDoors(
                        r.DeviceName,
                        r.IdDevicesType,
                        r.DoorsInBio,
                        r.FloorsInEc16,
                        inbioList ?? new List<DeviceInbioConfigurationDto>(),
                        ec16List ?? new List<DeviceEc16FloorConfigurationDto>()),
                    Schedule = r.Schedule,
                    StartDate = r.StartDate,
                    EndDate = r.EndDate
                });
            }

            return result;
        }

        /// <summary>
        /// Row shape for the name query in PopulateTrackingRequestEmployeeNames. Name is nullable
        /// because the column is read as stored.
        /// </summary>
        private class TrackingRequestEmployeeNameLookup
        {
            public Guid IdEmployees { get; set; }
            public string? Name { get; set; }
        }

        /// <summary>
        /// Single-column row read by GetDepartmentName. Name starts empty.
        /// </summary>
        private sealed class DepartmentNameLookup
        {
            public string Name { get; set; } = "";
        }

        /// <summary>
        /// One raw movement row for the department hour report, read before it is bucketed into the
        /// in-memory histogram.
        /// </summary>
        private sealed class DepartmentHourMovementRow
        {
            public Guid IdDepartment { get; set; }
            public string DepartmentName { get; set; } = "";
            public DateTime Date { get; set; }
        }

        /// <summary>
        /// Raw row of the sport class query. The three fields ending in Enc hold the stored text,
        /// which is only decrypted after the query, while the class rows are built.
        /// </summary>
        private sealed class SportVisitorInClassSqlRow
        {
            public Guid IdVisitors { get; set; }
            public Guid IdSportClasses { get; set; }
            public string Name { get; set; } = "";
            public int Number { get; set; }
            public string DateBirthEnc { get; set; } = "";
            public string FiscalEnc { get; set; } = "";
            public string CellEnc { get; set; } = "";
            public string Class { get; set; } = "";
            public DateTime EndDate { get; set; }
            public int MaxUsers { get; set; }
        }

        /// <summary>
        /// The body must not already start with SET DATEFORMAT, because that statement is prepended
        /// here.
        /// </summary>
        private List<AccessScheduleConsultDto> QueryAccessScheduleConsultWithoutDevice(string bodyWithoutSetDateFormat)
        {
            // The semicolon ends SET DATEFORMAT before the body, so the two run as separate
            // statements in one batch.
            var q = "SET DATEFORMAT ymd; " + bodyWithoutSetDateFormat;
            return _repository.QueryCustom<AccessScheduleConsultDto>(q).ToList();
        }

        /// <summary>
        /// Same mapping as the employee variant, without department or group. A device with no
        /// configuration gets empty lists.
        /// </summary>
        private List<AccessScheduleConsultDto> MapAccessScheduleConsultRows(List<AccessScheduleConsultQueryRowDto> rows)
        {
            if (rows == null || rows.Count == 0)
                return new List<AccessScheduleConsultDto>();

            var inbioByDevice = LoadInbioConfigurationsByDevice();
            var ec16FloorsByDevice = LoadEc16FloorsByDevice();
            var result = new List<AccessScheduleConsultDto>(rows.Count);
            foreach (var r in rows)
            {
                inbioByDevice.TryGetValue(r.IdDevices, out var list);
                ec16FloorsByDevice.TryGetValue(r.IdDevices, out var ec16List);
                result.Add(new AccessScheduleConsultDto
                {
                    Id = r.Id,
                    Code = r.Code,
                    Name = r.Name,
                    Device = InbioDoorsHelper.FormatDeviceWithAssignedDoors(
                        r.DeviceName,
                        r.IdDevicesType,
                        r.DoorsInBio,
                        r.FloorsInEc16,
                        list ?? new List<DeviceInbioConfigurationDto>(),
                        ec16List ?? new List<DeviceEc16FloorConfigurationDto>()),
                    Schedule = r.Schedule,
                    StartDate = r.StartDate,
                    EndDate = r.EndDate
                });
            }

            return result;
        }

        /// <summary>
        /// All undeleted configurations are loaded and grouped by device, so each list is ordered
        /// by door number as in the query.
        /// </summary>
        private Dictionary<Guid, List<DeviceInbioConfigurationDto>> LoadInbioConfigurationsByDevice()
        {
            var q = "SET DATEFORMAT ymd;\r\n                SELECT *\r\n                FROM DevicesInbioConfigurations\r\n                WHERE deletedAt IS NULL\r\n                ORDER BY idDevices, doorNumber";
            var all = _repository.QueryCustom<DeviceInbioConfigurationDto>(q).ToList();
            // GroupBy keeps the source order inside each group. A device with no configuration
            // rows has no key, and callers treat that case with TryGetValue.
            return all.GroupBy(c => c.IdDevices).ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>
        /// Same as above, for floor configurations ordered by floor number.
        /// </summary>
        private Dictionary<Guid, List<DeviceEc16FloorConfigurationDto>> LoadEc16FloorsByDevice()
        {
            var q = "SET DATEFORMAT ymd;\r\n                SELECT *\r\n                FROM DevicesEc16FloorConfigurations\r\n                WHERE deletedAt IS NULL\r\n                ORDER BY idDevices, floorNumber";
            var all = _repository.QueryCustom<DeviceEc16FloorConfigurationDto>(q).ToList();
            // Each list keeps the floor-number order of the query.
            return all.GroupBy(c => c.IdDevices).ToDictionary(g => g.Key, g => g.ToList());
        }

        public StatisticDto? GetStatisticListDtoByDate(DateTime date)
        {
            // GetEndDay sets the upper bound of the single day. Only the first matching row is
            // returned, or null when there is none.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM [Statistics]
                WHERE deletedAt IS NULL
                AND date BETWEEN '{DateTimeHelper.DateTimeToString(date.Date)}' AND '{DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(date))}';";

            return _repository.QueryCustom<StatisticDto>(query).FirstOrDefault();
        }

        /// <summary>
        /// The range runs from the start day's midnight to the end of the end day as computed by
        /// AppConstants.GetEndDay. The time parts of both arguments are therefore ignored, and the
        /// rows are ordered by date.
        /// </summary>
        public List<StatisticDto> GetStatisticListDtoByDateRange(DateTime startDate, DateTime endDate)
        {
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM [Statistics]
                WHERE deletedAt IS NULL
                AND date BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Date)}' AND '{DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate))}'
                ORDER BY date;";

            return _repository.QueryCustom<StatisticDto>(query).ToList();
        }

        /// <summary>
        /// Groups by zone name, so zones with the same name add into one count.
        /// </summary>
        public List<TotalDistinctEntriesByZonesViewModel> GetTotalDistinctEntriesByZones(DateTime startDate, DateTime endDate)
        {
            // Distinct employees with an entry type of movement are counted per zone.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT z.name, COUNT(DISTINCT m.idEmployee) AS total
                FROM Moviments m
                INNER JOIN Zones z ON m.idZones = z.idZones
                WHERE m.deletedAt IS NULL AND z.deletedAt IS NULL
                  AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                  AND m.movimentType IN ('{AppIdentifiers.idMovimentsTypeEntryWork}', '{AppIdentifiers.idMovimentsTypeEntryAfterBreak}', '{AppIdentifiers.idMovimentsTypeEntryExtraHours}')
                GROUP BY z.name";

            return _repository.QueryCustom<TotalDistinctEntriesByZonesViewModel>(query).ToList();
        }

        /// <summary>
        /// Same distinct count of employees with an entry type, grouped per device name. Devices
        /// with the same name merge into one row.
        /// </summary>
        public List<TotalDistinctEntriesByDevicesViewModel> GetTotalDistinctEntriesByDevices(DateTime startDate, DateTime endDate)
        {
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT d.name, COUNT(DISTINCT m.idEmployee) AS total
                FROM Moviments m
                INNER JOIN Devices d ON m.device = d.idDevices
                WHERE m.deletedAt IS NULL AND d.deletedAt IS NULL
                  AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                  AND m.movimentType IN ('{AppIdentifiers.idMovimentsTypeEntryWork}', '{AppIdentifiers.idMovimentsTypeEntryAfterBreak}', '{AppIdentifiers.idMovimentsTypeEntryExtraHours}')
                GROUP BY d.name";

            return _repository.QueryCustom<TotalDistinctEntriesByDevicesViewModel>(query).ToList();
        }

        /// <summary>
        /// Combines department history and superior history for the given employees, ordered by
        /// number and then start. UNION removes identical rows. Department rows have an empty
        /// relatedNumber. Superior rows use the link's createdAt as the start and its deletedAt as
        /// the end, so an active link has a NULL end.
        /// </summary>
        public List<EmployeeChangeHistory> GetEmployeeChangeHistoryDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeChangeHistory>();

            var query = $@"
            SET DATEFORMAT ymd;
            SELECT e1.number, e1.name, d.name AS department, '' AS relatedNumber, d2.name AS relatedName, dh.startDate AS startDate, dh.endDate AS endDate, 'Departamento' AS type
            FROM Employees e1
            INNER JOIN Department d ON e1.idDepartment = d.idDepartment
            INNER JOIN DepartmentHistory dh ON e1.idEmployees = dh.idEmployee
            INNER JOIN Department d2 ON dh.idDepartment = d2.idDepartment
            WHERE e1.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
            AND dh.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'

            UNION

            SELECT e1.number, e1.name, d.name AS department, e2.number AS relatedNumber, e2.name AS relatedName, es.createdAt AS startDate, es.deletedAt AS endDate, 'Chefia' AS type
            FROM Employees e1
            INNER JOIN Department d ON e1.idDepartment = d.idDepartment
            INNER JOIN EmployeeSuperior es ON e1.idEmployees = es.idEmployees
            INNER JOIN Employees e2 ON es.idEmployeesSuperior = e2.idEmployees
            WHERE e2.enable = 'True' AND e2.typeOfApproval IN (0, 3, 4)
            AND e1.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
            AND es.createdAt BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'

            ORDER BY number, startDate;";

            return _repository.QueryCustom<EmployeeChangeHistory>(query).ToList();
        }

        /// <summary>
        /// The first branch lists document assignments of warnings that have documents, matched
        /// when they were created, downloaded or read in the range. The second branch covers
        /// warnings with no undeleted document, read from EmployeeWarnings, with an empty document
        /// name and no download data. The NOT IN keeps a warning from appearing in both branches.
        /// Without employee ids, every employee with access is included.
        /// </summary>
        public List<WarningDocumentEmployeeReportViewModel> GetWarningsDocumentsEmployeesByWarnings(List<Guid> idWarningsList, List<Guid>? idEmployeesList, DateTime startDate, DateTime endDate)
        {
            var idWarningsSql = DomainLogicHelper.ListGuidToStringSql(idWarningsList);
            var employeesFilter = string.Empty;
            if (idEmployeesList != null && idEmployeesList.Count > 0)
            {
                // The same employee filter text is placed in both branches, so both halves are
                // limited to the same employees.
                employeesFilter = $" AND wde.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})";
            }

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT wde.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS Department, e.rhEmployeeNumber AS RhEmployeeNumber, ISNULL(e.photoUrl, '') AS PhotoUrl, w.title AS Title, wd.documentName AS DocumentName, wde.download AS Download, wde.dateDownload AS DateDownload, wde.readed AS Readed, wde.dateReaded AS DateReaded
                FROM Warnings w
                JOIN WarningsDocuments wd ON w.idWarnings = wd.idWarnings
                JOIN WarningsDocumentsEmployees wde ON wd.idWarningsDocuments = wde.idWarningsDocuments
                JOIN Employees e ON wde.idEmployees = e.idEmployees
                JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE w.deletedAt IS NULL AND wd.deletedAt IS NULL AND wde.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
                AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
                AND w.idWarnings IN ({idWarningsSql}) {employeesFilter}
                AND (wde.createdAt BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                OR wde.dateDownload BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                OR wde.dateReaded BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}')

                UNION

                SELECT wde.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS Department, e.rhEmployeeNumber AS RhEmployeeNumber, ISNULL(e.photoUrl, '') AS PhotoUrl, w.title AS Title, '' AS DocumentName, CAST(0 AS bit) AS Download, NULL AS DateDownload, wde.readed AS Readed, wde.dateReaded AS DateReaded
                FROM Warnings w
                JOIN EmployeeWarnings wde ON w.idWarnings = wde.idWarnings
                JOIN Employees e ON wde.idEmployees = e.idEmployees
                JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE w.deletedAt IS NULL AND wde.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
                AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
                AND w.idWarnings NOT IN (SELECT idWarnings FROM WarningsDocuments WHERE deletedAt IS NULL)
                AND w.idWarnings IN ({idWarningsSql}) {employeesFilter}
                AND (wde.createdAt BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                OR wde.dateReaded BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}')

                ORDER BY Title, DocumentName, Number;";

            return _repository.QueryCustom<WarningDocumentEmployeeReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Combines vacation, absence and movement requests. Each branch supplies its own DateType
        /// and Notes. TypeOfTrackingText starts empty and is not filled here. ApprovedRejected,
        /// Deleted and the raw id columns are never NULL because of ISNULL.
        /// </summary>
        public List<TrackingRequestConsultViewModel> GetTrackingRequestConsultViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool searchByOccurenceDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<TrackingRequestConsultViewModel>();
            }

            // With searchByOccurenceDate, each branch filters on its own event date (vacation
            // start, absence start or movement date). Otherwise all three branches filter on the
            // request date.
            var vacationDateExpr = searchByOccurenceDate ? "v.startDate" : "tr.dateRequest";
            var absenceDateExpr = searchByOccurenceDate ? "a.startDate" : "tr.dateRequest";
            var movementDateExpr = searchByOccurenceDate ? "m.date" : "tr.dateRequest";
            var idList = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);

            // UNION ALL keeps every row, and the final ORDER BY sorts the combined rows by request
            // date.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    tr.idTrackingRequests AS IdTrackingRequests,
                    tr.typeOfTracking AS TypeOfTrackingCode,
                    '' AS TypeOfTrackingText,
                    tr.idGeneral AS IdGeneral,
                    tr.idEmployeesRequest AS IdEmployeesRequest,
                    tr.idEmployeesWhoMadeTheRequest AS IdEmployeesWhoMadeTheRequest,
                    tr.dateRequest AS DateRequest,
                    ISNULL(tr.approvedRejected, '') AS ApprovedRejected,
                    ISNULL(tr.idEmployeesApprovedRejected, '') AS IdEmployeesApprovedRejectedRaw,
                    tr.dateApprovedRejected AS DateApprovedRejected,
                    ISNULL(tr.deleted, '') AS Deleted,
                    ISNULL(tr.idEmployeesDeleted, '') AS IdEmployeesDeletedRaw,
                    tr.dateDeleted AS DateDeleted,
                    e1.number AS Number,
                    e1.name AS Name,
                    e4.number AS NumberEmployeesWhoMadeTheRequest,
                    e4.name AS NameEmployeesWhoMadeTheRequest,
                    '' AS NameEmployeeApproveDisplay,
                    '' AS NameEmployeeDeletedDisplay,
                    v.startDate AS DateType,
                    '' AS Notes
                FROM TrackingRequests tr
                INNER JOIN Employees e1 ON tr.idEmployeesRequest = e1.idEmployees
                INNER JOIN Employees e4 ON tr.idEmployeesWhoMadeTheRequest = e4.idEmployees
                INNER JOIN Vacations v ON tr.idGeneral = v.idVacations
                WHERE tr.typeOfTracking = 'vacations'
                  AND e1.idEmployees IN ({idList})
                  AND {vacationDateExpr} BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'

                UNION ALL

                SELECT 
                    tr.idTrackingRequests AS IdTrackingRequests,
                    tr.typeOfTracking AS TypeOfTrackingCode,
                    '' AS TypeOfTrackingText,
                    tr.idGeneral AS IdGeneral,
                    tr.idEmployeesRequest AS IdEmployeesRequest,
                    tr.idEmployeesWhoMadeTheRequest AS IdEmployeesWhoMadeTheRequest,
                    tr.dateRequest AS DateRequest,
                    ISNULL(tr.approvedRejected, '') AS ApprovedRejected,
                    ISNULL(tr.idEmployeesApprovedRejected, '') AS IdEmployeesApprovedRejectedRaw,
                    tr.dateApprovedRejected AS DateApprovedRejected,
                    ISNULL(tr.deleted, '') AS Deleted,
                    ISNULL(tr.idEmployeesDeleted, '') AS IdEmployeesDeletedRaw,
                    tr.dateDeleted AS DateDeleted,
                    e1.number AS Number,
                    e1.name AS Name,
                    e4.number AS NumberEmployeesWhoMadeTheRequest,
                    e4.name AS NameEmployeesWhoMadeTheRequest,
                    '' AS NameEmployeeApproveDisplay,
                    '' AS NameEmployeeDeletedDisplay,
                    a.startDate AS DateType,
                    r.name AS Notes
                FROM TrackingRequests tr
                INNER JOIN Employees e1 ON tr.idEmployeesRequest = e1.idEmployees
                INNER JOIN Employees e4 ON tr.idEmployeesWhoMadeTheRequest = e4.idEmployees
                INNER JOIN Absences a ON tr.idGeneral = a.idAbsences
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE tr.typeOfTracking = 'absences'
                  AND e1.idEmployees IN ({idList})
                  AND {absenceDateExpr} BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'

                UNION ALL

                SELECT 
                    tr.idTrackingRequests AS IdTrackingRequests,
                    tr.typeOfTracking AS TypeOfTrackingCode,
                    '' AS TypeOfTrackingText,
                    tr.idGeneral AS IdGeneral,
                    tr.idEmployeesRequest AS IdEmployeesRequest,
                    tr.idEmployeesWhoMadeTheRequest AS IdEmployeesWhoMadeTheRequest,
                    tr.dateRequest AS DateRequest,
                    ISNULL(tr.approvedRejected, '') AS ApprovedRejected,
                    ISNULL(tr.idEmployeesApprovedRejected, '') AS IdEmployeesApprovedRejectedRaw,
                    tr.dateApprovedRejected AS DateApprovedRejected,
                    ISNULL(tr.deleted, '') AS Deleted,
                    ISNULL(tr.idEmployeesDeleted, '') AS IdEmployeesDeletedRaw,
                    tr.dateDeleted AS DateDeleted,
                    e1.number AS Number,
                    e1.name AS Name,
                    e4.number AS NumberEmployeesWhoMadeTheRequest,
                    e4.name AS NameEmployeesWhoMadeTheRequest,
                    '' AS NameEmployeeApproveDisplay,
                    '' AS NameEmployeeDeletedDisplay,
                    m.date AS DateType,
                    m.justification AS Notes
                FROM TrackingRequests tr
                INNER JOIN Employees e1 ON tr.idEmployeesRequest = e1.idEmployees
                INNER JOIN Employees e4 ON tr.idEmployeesWhoMadeTheRequest = e4.idEmployees
                INNER JOIN Moviments m ON tr.idGeneral = m.idMoviments
                WHERE tr.typeOfTracking = 'moviments'
                  AND e1.idEmployees IN ({idList})
                  AND {movementDateExpr} BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'

                ORDER BY DateRequest ASC;";

            // The approver and deleter names are filled in afterwards, because the raw columns may
            // hold several ids in one string.
            var list = _repository.QueryCustom<TrackingRequestConsultViewModel>(query).ToList();
            // The names are written onto the same objects that are returned, so the list needs no
            // copy.
            PopulateTrackingRequestEmployeeNames(list);
            return list;
        }

        public List<TemperatureHourlyTotalsRowDto> GetTemperatureHourlyTotalsListDto(int aggregateMode, DateTime startDate, DateTime endDate)
        {
            // Only modes 3, 4 and 5 are valid. Any other mode returns an empty list without a
            // query.
            if (aggregateMode < 3 || aggregateMode > 5)
            {
                return new List<TemperatureHourlyTotalsRowDto>();
            }

            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);
            // Mode 3 joins the normal and elevated per-day rows with UNION. RowType differs
            // between the two sides, so no row from one side can remove a row from the other.
            string sql = aggregateMode switch
            {
                3 => "SET DATEFORMAT ymd; " +
                     BuildTemperatureHourlyTotalsSelect(start, end, elevatedOnly: false) +
                     " UNION " +
                     BuildTemperatureHourlyTotalsSelect(start, end, elevatedOnly: true),
                4 => "SET DATEFORMAT ymd; " + BuildTemperatureHourlyTotalsSelect(start, end, elevatedOnly: true),
                5 => "SET DATEFORMAT ymd; " + BuildTemperatureHourlyTotalsSelect(start, end, elevatedOnly: false),
                _ => string.Empty
            };

            if (string.IsNullOrWhiteSpace(sql))
            {
                return new List<TemperatureHourlyTotalsRowDto>();
            }

            return _repository.QueryCustom<TemperatureHourlyTotalsRowDto>(sql).ToList();
        }

        /// <summary>
        /// The builder is given the same value for elevatedRowsOnly and isElevatedBit in every call
        /// here, so IsElevated always matches the temperature side of the row.
        /// </summary>
        public List<TemperatureDashboardRecordDto> GetTemperatureDashboardRecordsListDto(int filterType, DateTime startDate, DateTime endDate)
        {
            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);

            // Filter 0 merges elevated and normal rows, ordered newest first. Filters 1 and 2
            // return one side only. Any other value returns an empty list.
            string sql = filterType switch
            {
                0 => "SET DATEFORMAT ymd;\r\n" +
                    "SELECT * FROM (\r\n" +
                    BuildTemperatureDashboardRecordSelect(start, end, elevatedRowsOnly: true, isElevatedBit: true) +
                    "\r\nUNION ALL\r\n" +
                    BuildTemperatureDashboardRecordSelect(start, end, elevatedRowsOnly: false, isElevatedBit: false) +
                    "\r\n) AS t\r\nORDER BY t.RecordDate DESC",
                1 => "SET DATEFORMAT ymd; " +
                    BuildTemperatureDashboardRecordSelect(start, end, elevatedRowsOnly: true, isElevatedBit: true) +
                    " ORDER BY RecordDate DESC",
                2 => "SET DATEFORMAT ymd; " +
                    BuildTemperatureDashboardRecordSelect(start, end, elevatedRowsOnly: false, isElevatedBit: false) +
                    " ORDER BY RecordDate DESC",
                _ => string.Empty
            };

            if (string.IsNullOrWhiteSpace(sql))
            {
                return new List<TemperatureDashboardRecordDto>();
            }

            return _repository.QueryCustom<TemperatureDashboardRecordDto>(sql).ToList();
        }

        public int GetTemperatureDashboardRecordCountDto(int temperatureCategory, DateTime startDate, DateTime endDate)
        {
            // Any category other than 1 or 2 returns 0 without a query.
            if (temperatureCategory != 1 && temperatureCategory != 2)
            {
                return 0;
            }

            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);
            // 37.5 is the boundary for elevated temperatures. A reading of exactly 37.5 counts as
            // elevated (category 1), and anything lower counts as normal (category 2).
            var temperaturePredicate = temperatureCategory == 1 ? "tr.temperature >= 37.5" : "tr.temperature < 37.5";
            // The SQL is built by plain concatenation. The only variable parts are the chosen
            // predicate and the two formatted bounds.
            var sql =
                "SET DATEFORMAT ymd;\r\n" +
                "SELECT COUNT(*)\r\n" +
                "FROM TemperatureRecord tr\r\n" +
                "INNER JOIN Employees e ON tr.idEmployees = e.idEmployees\r\n" +
                "INNER JOIN Devices d ON tr.idDevices = d.idDevices\r\n" +
                "WHERE tr.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL\r\n" +
                "  AND " + temperaturePredicate + "\r\n" +
                "  AND tr.date BETWEEN '" + start + "' AND '" + end + "'";

            // A null scalar is reported as 0.
            return _repository.QueryScalar<int?>(sql).GetValueOrDefault();
        }

        /// <summary>
        /// Shared SELECT for the dashboard list. elevatedRowsOnly chooses the temperature side and
        /// isElevatedBit chooses the constant IsElevated column. An employee name that is NULL or
        /// empty is shown as a fixed placeholder label. The ORDER BY is added by the caller.
        /// </summary>
        private static string BuildTemperatureDashboardRecordSelect(string start, string end, bool elevatedRowsOnly, bool isElevatedBit)
        {
            var temperaturePredicate = elevatedRowsOnly ? "tr.temperature >= 37.5" : "tr.temperature < 37.5";
            var isElevatedSql = isElevatedBit ? "CAST(1 AS bit)" : "CAST(0 AS bit)";
            return
                "SELECT\r\n" +
                "  tr.idTemperatureRecord AS IdTemperatureRecord,\r\n" +
                "  tr.temperature AS Temperature,\r\n" +
                "  tr.date AS RecordDate,\r\n" +
                "  d.name AS DeviceName,\r\n" +
                "  ISNULL(NULLIF(e.name, ''), N'Anónimo') AS EmployeeName,\r\n" +
                "  e.number AS EmployeeNumber,\r\n" +
                "  " + isElevatedSql + " AS IsElevated\r\n" +
                "FROM TemperatureRecord tr\r\n" +
                "INNER JOIN Employees e ON tr.idEmployees = e.idEmployees\r\n" +
                "INNER JOIN Devices d ON tr.idDevices = d.idDevices\r\n" +
                "WHERE tr.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL\r\n" +
                "  AND " + temperaturePredicate + " AND tr.date BETWEEN '" + start + "' AND '" + end + "'";
        }

        /// <summary>
        /// Builds Total plus 24 columns named Hour0 to Hour23. COUNT skips the NULL that the CASE
        /// yields outside the hour, so each column counts only that hour's rows.
        /// </summary>
        private static string BuildTemperatureHourlyTotalsHourColumnList()
        {
            // Total counts the rows with a non-NULL date. The loop then adds Hour0 to Hour23 in
            // order, so the DTO sees Total first and then 24 hour columns.
            var parts = new List<string> { "COUNT([date]) AS Total" };
            for (int h = 0; h < 24; h++)
            {
                parts.Add($"COUNT(CASE WHEN DATEPART(HOUR, [date]) = {h} THEN 1 ELSE NULL END) AS Hour{h}");
            }

            // Joined with commas and newlines into one SELECT list.
            return string.Join("," + Environment.NewLine, parts);
        }

        private static string BuildTemperatureHourlyTotalsSelect(string start, string end, bool elevatedOnly)
        {
            // The column list is rebuilt on every call, so in mode 3 it is built twice, once for
            // each side.
            var hourCols = BuildTemperatureHourlyTotalsHourColumnList();
            var temperaturePredicate = elevatedOnly ? "temperature >= 37.5" : "temperature < 37.5";
            // RowType tells the elevated rows from the normal ones after a UNION, and it keeps the
            // two sides from merging.
            var rowTypeLiteral = elevatedOnly ? "'Elevado'" : "'Normal'";

            // Rows are grouped by day using style 126 (yyyy-mm-ddThh...) cut to 10 characters,
            // then cast back to a date for ReportDate.
            return
                "SELECT " + hourCols + ",\r\n" +
                "    CAST(CONVERT(char(10), [date], 126) AS DATE) AS ReportDate,\r\n" +
                "    " + rowTypeLiteral + " AS RowType\r\n" +
                "FROM TemperatureRecord\r\n" +
                "WHERE deletedAt IS NULL\r\n" +
                "  AND date BETWEEN '" + start + "' AND '" + end + "'\r\n" +
                "  AND " + temperaturePredicate + "\r\n" +
                "GROUP BY CONVERT(char(10), [date], 126)";
        }

        /// <summary>
        /// Preenche <see cref="TrackingRequestConsultViewModel.NameEmployeeApproveDisplay"/> e
        /// <see cref="TrackingRequestConsultViewModel.NameEmployeeDeletedDisplay"/> a partir dos ids
        /// colados em <see cref="TrackingRequestConsultViewModel.IdEmployeesApprovedRejectedRaw"/> e
        /// <see cref="TrackingRequestConsultViewModel.IdEmployeesDeletedRaw"/>.
        /// </summary>
        private void PopulateTrackingRequestEmployeeNames(List<TrackingRequestConsultViewModel> trackingRequests)
        {
            if (trackingRequests == null || trackingRequests.Count == 0)
            {
                return;
            }

            // The set collects each id once across all requests, so the lookup query lists every
            // employee only once.
            var allEmployeeIds = new HashSet<Guid>();
            foreach (var tr in trackingRequests)
            {
                foreach (var id in ParseTrackingRequestEmployeeIds(tr.IdEmployeesApprovedRejectedRaw))
                    allEmployeeIds.Add(id);
                foreach (var id in ParseTrackingRequestEmployeeIds(tr.IdEmployeesDeletedRaw))
                    allEmployeeIds.Add(id);
            }

            // When no request holds a parsable id, the name lookup query is skipped and both
            // display names are cleared.
            if (allEmployeeIds.Count == 0)
            {
                foreach (var tr in trackingRequests)
                {
                    tr.NameEmployeeApproveDisplay = string.Empty;
                    tr.NameEmployeeDeletedDisplay = string.Empty;
                }

                return;
            }

            // Reads only the employees that were referenced. There is no deletedAt filter, so
            // names of deleted employees are still shown.
            var idListSql = DomainLogicHelper.ListGuidToStringSql(allEmployeeIds.ToList());
            var nameQuery = "\r\n                SELECT idEmployees AS IdEmployees, name AS Name\r\n                FROM Employees\r\n                WHERE idEmployees IN (" + idListSql + ");";
            var lookup = _repository.QueryCustom<TrackingRequestEmployeeNameLookup>(nameQuery).ToList();
            // If the lookup returns the same id more than once, the first name wins. A null name
            // becomes an empty string.
            var byId = lookup
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First().Name ?? string.Empty);

            foreach (var tr in trackingRequests)
            {
                // Both display columns are resolved against the same lookup, for each request in
                // turn.
                tr.NameEmployeeApproveDisplay = ResolveTrackingRequestEmployeeNames(tr.IdEmployeesApprovedRejectedRaw, byId);
                tr.NameEmployeeDeletedDisplay = ResolveTrackingRequestEmployeeNames(tr.IdEmployeesDeletedRaw, byId);
            }
        }

        /// <summary>
        /// Ids may be separated by ';' or ','. Empty pieces and pieces that are not GUIDs are
        /// dropped silently. For example, "a-guid; x ;b-guid" yields two ids.
        /// </summary>
        private static IEnumerable<Guid> ParseTrackingRequestEmployeeIds(string rawEmployeesValue)
        {
            if (string.IsNullOrWhiteSpace(rawEmployeesValue))
            {
                return Enumerable.Empty<Guid>();
            }

            var ids = new List<Guid>();
            // RemoveEmptyEntries drops the empty pieces left by doubled separators such as ";;"
            // before any parsing.
            var parts = rawEmployeesValue.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var part in parts)
            {
                var trimmed = part.Trim();
                if (Guid.TryParse(trimmed, out var id))
                {
                    ids.Add(id);
                }
            }

            return ids;
        }

        /// <summary>
        /// Names are joined with "; " after removing duplicates. Ids with no name, or a blank name,
        /// are left out.
        /// </summary>
        private static string ResolveTrackingRequestEmployeeNames(string rawEmployeesValue, Dictionary<Guid, string> namesByEmployeeId)
        {
            // With an empty lookup, every request gets an empty name without being parsed.
            if (namesByEmployeeId == null || namesByEmployeeId.Count == 0)
            {
                return string.Empty;
            }

            var names = new List<string>();
            foreach (var id in ParseTrackingRequestEmployeeIds(rawEmployeesValue))
            {
                if (namesByEmployeeId.TryGetValue(id, out var n) && !string.IsNullOrWhiteSpace(n))
                {
                    names.Add(n);
                }
            }

            // Distinct keeps the order of first appearance. For example, ids resolving to X, Y and
            // X again give "X; Y".
            return string.Join("; ", names.Distinct());
        }

        /// <summary>
        /// The given ids are matched only against the type 26 movements. The paired type 3 movement
        /// may belong to any employee on any device, because the pairing uses the door id and the
        /// time alone. The door name is found by matching doorNumber either as an integer or as
        /// text, so both stored forms work.
        /// </summary>
        public List<ReportEmployeesDependenciesRowDto> GetReportEmployeesDependenciesListDto(List<Guid> childEmployeeIds, DateTime startDate, DateTime endDate)
        {
            if (childEmployeeIds == null || childEmployeeIds.Count == 0)
            {
                return new List<ReportEmployeesDependenciesRowDto>();
            }

            // Each child event (type 26) is paired with the first type 3 event on the same door id
            // that comes after it. The TOP 1 subquery picks that single next event, so there is
            // one parent row per child event.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    m.date AS Date,
                    e.number AS ChildNumber,
                    e.name AS ChildName,
                    e2.number AS ParentNumber,
                    e2.name AS ParentName,
                    d.name AS Device,
                    ISNULL(dib.doorName, '') AS DoorName
                FROM Moviments m
                INNER JOIN Moviments m2 ON m2.deletedAt IS NULL AND m2.doorID = m.doorID AND m2.eventType = 3 AND m2.date > m.date
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
                INNER JOIN Employees e2 ON e2.idEmployees = m2.idEmployee AND e2.deletedAt IS NULL
                INNER JOIN Devices d ON d.idDevices = m.device AND d.deletedAt IS NULL
                LEFT JOIN DevicesInbioConfigurations dib ON dib.deletedAt IS NULL AND dib.idDevices = m.device
                    AND (TRY_CAST(dib.doorNumber AS INT) = m.doorID OR dib.doorNumber = CAST(m.doorID AS varchar(30)))
                WHERE m.deletedAt IS NULL
                  AND m.eventType = 26
                  AND m.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(childEmployeeIds)})
                  AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                  AND m2.idMoviments = (
                        SELECT TOP 1 m3.idMoviments
                        FROM Moviments m3
                        WHERE m3.deletedAt IS NULL
                          AND m3.date > m.date
                          AND m3.eventType = 3
                          AND m3.doorID = m.doorID
                        ORDER BY m3.date
                    )
                ORDER BY m.date";

            return _repository.QueryCustom<ReportEmployeesDependenciesRowDto>(query).ToList();
        }

        /// <summary>
        /// Reads MovimentsLogs instead of Moviments and shows the bare device name with no door
        /// label. Each join carries its own soft-delete filter, so a deleted department, device or
        /// direction removes the row.
        /// </summary>
        public List<ReportAccessMovementsDto> GetReportAccessMovimentsLogsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<ReportAccessMovementsDto>();
            }

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    e.idEmployees AS IdEmployees,
                    e.number AS Number,
                    e.name AS Name,
                    dep.name AS DepartmentName,
                    m.date AS Date,
                    d.name AS DeviceName,
                    md.nameMovimentsDirection AS MovimentDirection
                FROM MovimentsLogs m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
                INNER JOIN department dep ON dep.idDepartment = e.idDepartment AND dep.deletedAt IS NULL
                INNER JOIN Devices d ON d.idDevices = m.idDevice AND d.deletedAt IS NULL
                INNER JOIN MovimentsDirection md ON md.idMovimentsDirection = m.idMovimentsDirection AND md.deletedAt IS NULL
                WHERE m.deletedAt IS NULL
                  AND m.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                  AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY m.date";

            return _repository.QueryCustom<ReportAccessMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Builds the department hour rows in C# from raw movement rows instead of in SQL, so that
        /// requested departments and days with no movements can be output as zero rows. Departments
        /// and devices must both be non-empty, or nothing is queried.
        /// </summary>
        public List<ReportAccessDepartmentHourRowDto> GetReportAccessDepartmentHourListDto(List<Guid> departmentIds, List<Guid> deviceIds, DateTime startDate, DateTime endDate)
        {
            var result = new List<ReportAccessDepartmentHourRowDto>();
            if (departmentIds == null || departmentIds.Count == 0 || deviceIds == null || deviceIds.Count == 0)
            {
                return result;
            }

            // Every non-ignored access movement whose type is not the denied id is counted,
            // including types other than granted.
            var denied = track.domain.AppIdentifiers.idMovimentsTypeAccessDenied.ToString();
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT dep.idDepartment AS IdDepartment, dep.name AS DepartmentName, m.date AS Date
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
                INNER JOIN department dep ON dep.idDepartment = e.idDepartment AND dep.deletedAt IS NULL
                WHERE m.deletedAt IS NULL
                  AND m.ignored = 0
                  AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                  AND m.movimentType <> '{denied}'
                  AND dep.idDepartment IN ({DomainLogicHelper.ListGuidToStringSql(departmentIds)})
                  AND m.device IN ({DomainLogicHelper.ListGuidToStringSql(deviceIds)})
                  AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'";

            // Only the department id, the department name and the movement instant are read. All
            // counting happens in the loop below.
            var rows = _repository.QueryCustom<DepartmentHourMovementRow>(query).ToList();
            // Counts movements per department and calendar day, with one 24-slot array indexed by
            // hour. A movement at 14:05 adds one to slot 14 of that day's array.
            var hist = new Dictionary<(Guid idDep, DateTime date), int[]>();
            foreach (var r in rows)
            {
                // The key uses the calendar day, so movements at any time on that day share one
                // array.
                var d = r.Date.Date;
                var key = (r.IdDepartment, d);
                if (!hist.TryGetValue(key, out var arr))
                {
                    arr = new int[24];
                    hist[key] = arr;
                }

                var h = r.Date.Hour;
                if (h >= 0 && h < 24)
                {
                    arr[h]++;
                }
            }

            // The name for each department comes from the first row seen. Departments that appear
            // in no row are looked up later, one query each.
            var nameByDep = rows
                .GroupBy(r => r.IdDepartment)
                .ToDictionary(g => g.Key, g => g.First().DepartmentName);

            // One row is produced per distinct requested department for every day in the range, so
            // days and departments with no movements still appear with zero counts.
            foreach (var depId in departmentIds.Distinct())
            {
                // A department with no matching movements has no name in the query results, so its
                // name is looked up separately.
                if (!nameByDep.TryGetValue(depId, out var depName))
                {
                    // Returns an empty name when the department is deleted or missing.
                    depName = GetDepartmentName(depId);
                }

                // Walks whole calendar days from start to end inclusive, ignoring the time parts.
                // A range from day 1 at 18:00 to day 3 at 08:00 yields three rows per department.
                for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
                {
                    var key = (depId, day);
                    // A day with no movements has no array, so it is reported as 24 zero hours.
                    hist.TryGetValue(key, out var h);
                    if (h == null)
                    {
                        h = new int[24];
                    }

                    // The total is the sum of the 24 slots. For example, 2 movements at 09:00 and
                    // 1 at 17:00 give a total of 3.
                    var rowTotal = h.Sum();

                    result.Add(new ReportAccessDepartmentHourRowDto
                    {
                        DepartmentName = depName,
                        Day = day,
                        Hour0 = h[0], Hour1 = h[1], Hour2 = h[2], Hour3 = h[3], Hour4 = h[4], Hour5 = h[5], Hour6 = h[6], Hour7 = h[7], Hour8 = h[8],
                        Hour9 = h[9], Hour10 = h[10], Hour11 = h[11], Hour12 = h[12], Hour13 = h[13], Hour14 = h[14], Hour15 = h[15], Hour16 = h[16],
                        Hour17 = h[17], Hour18 = h[18], Hour19 = h[19], Hour20 = h[20], Hour21 = h[21], Hour22 = h[22], Hour23 = h[23],
                        Total = rowTotal
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one department name by id. The id is written as a quoted literal, and the result
        /// is empty when no undeleted row matches.
        /// </summary>
        private string GetDepartmentName(Guid departmentId)
        {
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT TOP 1 name AS Name FROM department WHERE deletedAt IS NULL AND idDepartment = '{departmentId}'";
            var row = _repository.QueryCustom<DepartmentNameLookup>(query).FirstOrDefault();
            return row?.Name ?? string.Empty;
        }

        public List<TicketingPrintedTicketRowDto> GetReportTicketingPrintedTicketsListDto(List<Guid> deviceIds, DateTime startDate, DateTime endDate)
        {
            // Without device ids, printed tickets from every device are included.
            var deviceFilter = deviceIds != null && deviceIds.Count > 0
                ? $" AND vpt.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(deviceIds)}) "
                : string.Empty;
            // The LEFT JOINs keep tickets whose device or visitor is missing or deleted, showing
            // an empty name. The rows are ordered by print time.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    vpt.datePrint AS DatePrint,
                    ISNULL(vpt.ticketNumber, '') AS TicketNumber,
                    ISNULL(d.name, '') AS DeviceName,
                    ISNULL(v.name, '') AS VisitorName
                FROM VisitorsPrintTickets vpt
                LEFT JOIN Devices d ON d.idDevices = vpt.idDevices AND d.deletedAt IS NULL
                LEFT JOIN Visitors v ON v.idVisitors = vpt.idVisitors AND v.deletedAt IS NULL
                WHERE vpt.deletedAt IS NULL
                  AND vpt.datePrint BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                  {deviceFilter}
                ORDER BY vpt.datePrint";

            return _repository.QueryCustom<TicketingPrintedTicketRowDto>(query).ToList();
        }

        /// <summary>
        /// Duration columns are always returned as 0. Only the ticket count and the entry and exit
        /// flag sums vary.
        /// </summary>
        public List<TicketingTicketAccessReportRowDto> GetReportTicketingTicketAccessListDto(List<Guid> deviceIds, DateTime startDate, DateTime endDate)
        {
            var deviceFilter = deviceIds != null && deviceIds.Count > 0
                ? $" AND vpt.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(deviceIds)}) "
                : string.Empty;

            // Tickets are grouped per print day. TotalEntry adds alreadyEnter and TotalNoEntry
            // adds alreadyExit, with NULL counted as 0. For example, three tickets on one day with
            // alreadyEnter 1, 1 and NULL give Total 3 and TotalEntry 2.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    CAST(vpt.datePrint AS date) AS Date,
                    COUNT(*) AS Total,
                    SUM(ISNULL(vpt.alreadyEnter, 0)) AS TotalEntry,
                    SUM(ISNULL(vpt.alreadyExit, 0)) AS TotalNoEntry,
                    CAST(0 AS float) AS MinDuration,
                    CAST(0 AS float) AS MediaDuration,
                    CAST(0 AS float) AS MaxDuration
                FROM VisitorsPrintTickets vpt
                WHERE vpt.deletedAt IS NULL
                  AND vpt.datePrint BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                  {deviceFilter}
                GROUP BY CAST(vpt.datePrint AS date)
                ORDER BY CAST(vpt.datePrint AS date)";

            return _repository.QueryCustom<TicketingTicketAccessReportRowDto>(query).ToList();
        }

        /// <summary>
        /// An empty or null device list returns no rows.
        /// </summary>
        public List<DeviceKeyActivationReportRowDto> GetReportDeviceKeyActivationListDto(List<Guid> deviceIds, DateTime startDate, DateTime endDate)
        {
            if (deviceIds == null || deviceIds.Count == 0)
            {
                return new List<DeviceKeyActivationReportRowDto>();
            }

            // The filter is always present here, because an empty list has already returned.
            var deviceFilter = $" AND da.idDevice IN ({DomainLogicHelper.ListGuidToStringSql(deviceIds)}) ";
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    da.date AS Date,
                    ISNULL(da.description, '') AS Description,
                    ISNULL(d.name, '') AS DeviceName
                FROM DeviceAlert da
                INNER JOIN Devices d ON d.idDevices = da.idDevice AND d.deletedAt IS NULL
                WHERE da.deletedAt IS NULL
                  {deviceFilter}
                  AND da.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY da.date";

            return _repository.QueryCustom<DeviceKeyActivationReportRowDto>(query).ToList();
        }

        /// <summary>
        /// Lists visitors in sport classes at a reference instant, drawn from two sources: class
        /// enrolments, and access zone records of type 2 whose idType names the class. Both windows
        /// are open at each end, so start must be before the reference and stop after it. A visitor
        /// whose window starts exactly at the reference is not included.
        /// </summary>
        public List<SportClassClientReportRowDto> GetReportSportVisitorsInClassesAtReferenceListDto(
            DateTime referenceInstant,
            IReadOnlyList<Guid> sportClassIds)
        {
            var refStr = DateTimeHelper.DateTimeToString(referenceInstant);
            // With no class ids given, every enabled class that is not deleted is included, not
            // none.
            var sportClassPredicate = sportClassIds.Count > 0
                ? "sc.idSportClasses IN (" + DomainLogicHelper.ListGuidToStringSql(sportClassIds.ToList()) + ")"
                : "sc.idSportClasses IN (SELECT idSportClasses FROM SportClasses WHERE deletedAt IS NULL AND [enable] = 1)";

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    q.IdVisitors,
                    q.IdSportClasses,
                    q.Number,
                    q.Name,
                    q.DateBirthEnc,
                    q.FiscalEnc,
                    q.CellEnc,
                    q.Class,
                    q.EndDate,
                    q.MaxUsers
                FROM (
                    SELECT
                        v.idVisitors AS IdVisitors,
                        sc.idSportClasses AS IdSportClasses,
                        v.number AS Number,
                        v.name AS Name,
                        ISNULL(v.dateBirth, '') AS DateBirthEnc,
                        ISNULL(v.fiscalNumber, '') AS FiscalEnc,
                        ISNULL(v.cellphone, '') AS CellEnc,
                        sc.name AS Class,
                        vsc.Stop AS EndDate,
                        sc.maxUsers AS MaxUsers
                    FROM Visitors v
                    INNER JOIN VisitorsSportClasses vsc ON v.idVisitors = vsc.idVisitors AND vsc.deletedAt IS NULL
                    INNER JOIN SportClasses sc ON sc.idSportClasses = vsc.idSportClasses AND sc.deletedAt IS NULL
                    WHERE v.deletedAt IS NULL
                      AND ({sportClassPredicate})
                      AND vsc.start < '{refStr}'
                      AND vsc.stop > '{refStr}'
                    UNION
                    SELECT
                        v.idVisitors,
                        sc.idSportClasses,
                        v.number,
                        v.name,
                        ISNULL(v.dateBirth, ''),
                        ISNULL(v.fiscalNumber, ''),
                        ISNULL(v.cellphone, ''),
                        sc.name,
                        vsac.endDate,
                        sc.maxUsers
                    FROM Visitors v
                    INNER JOIN VisitorsSportAccessZones vsac ON v.idVisitors = vsac.idVisitors AND vsac.deletedAt IS NULL
                    INNER JOIN SportClasses sc ON sc.idSportClasses = vsac.idType AND sc.deletedAt IS NULL
                    WHERE v.deletedAt IS NULL
                      AND ({sportClassPredicate})
                      AND vsac.type = 2
                      AND vsac.startDate < '{refStr}'
                      AND vsac.endDate > '{refStr}'
                ) q
                ORDER BY q.Class, q.Number";

            // The Enc columns come back as stored and are decrypted per row below. A field that
            // cannot be decrypted becomes empty without stopping the report.
            var rows = _repository.QueryCustom<SportVisitorInClassSqlRow>(query).ToList();
            var rrows = new List<SportClassClientReportRowDto>(rows.Count);
            foreach (var sqlRow in rows)
            {
                rrows.Add(new SportClassClientReportRowDto
                {
                    IdVisitors = sqlRow.IdVisitors,
                    IdSportClasses = sqlRow.IdSportClasses,
                    Number = sqlRow.Number,
                    Name = sqlRow.Name ?? string.Empty,
                    Birthdate = FormatDecryptedBirthdateColumn(SafeDecryptField(sqlRow.DateBirthEnc)),
                    FiscalNumber = SafeDecryptField(sqlRow.FiscalEnc),
                    Cellphone = SafeDecryptField(sqlRow.CellEnc),
                    Class = sqlRow.Class ?? string.Empty,
                    EndDate = sqlRow.EndDate,
                    MaxUsers = sqlRow.MaxUsers,
                    Users = 0
                });
            }

            // Users is the number of result rows per class, taken after the SQL UNION has removed
            // identical rows. A visitor enrolled through both sources with the same end date
            // counts once; with different end dates they count twice.
            var countByClass = rrows.GroupBy(r => r.IdSportClasses).ToDictionary(g => g.Key, g => g.Count());
            foreach (var r in rrows)
            {
                if (countByClass.TryGetValue(r.IdSportClasses, out var n))
                {
                    r.Users = n;
                }
            }

            return rrows;
        }

        /// <summary>
        /// Any decryption failure, and any blank input, gives an empty string, so one bad field
        /// never stops the report.
        /// </summary>
        private static string SafeDecryptField(string? value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            try
            {
                // A null result is also turned into an empty string, so callers always get a
                // string.
                return CryptorEngine.Decrypt(value) ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Decrypted birthdates are normalised to yyyy-MM-dd. The current culture is tried first
        /// and the invariant culture second; text that neither can parse is returned unchanged.
        /// </summary>
        private static string FormatDecryptedBirthdateColumn(string decrypted)
        {
            if (string.IsNullOrWhiteSpace(decrypted))
            {
                return string.Empty;
            }
            // An ambiguous day-and-month text is read in the current culture's order first. The
            // invariant culture, which reads month first, is tried only when that fails.
            if (DateTime.TryParse(decrypted, CultureInfo.CurrentCulture, DateTimeStyles.None, out var dtLocal))
            {
                return dtLocal.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            if (DateTime.TryParse(decrypted, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
            {
                return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            return decrypted;
        }

        /// <summary>
        /// Lists the classes whose name contains the text, each with the number of distinct
        /// visitors active at the reference instant across both sources. The inner UNION removes
        /// repeated ids, so a visitor in both sources counts once here. An empty filter gives LIKE
        /// '%%', which matches every class whose name is not NULL.
        /// </summary>
        public List<SportReportClassRowDto> GetSportReportClassesListDto(string nameContains, DateTime referenceInstant)
        {
            // Single quotes are doubled so the text stays inside the LIKE string literal. LIKE
            // wildcards such as % and _ in the input still act as wildcards.
            var safe = (nameContains ?? string.Empty).Replace("'", "''");
            var refStr = DateTimeHelper.DateTimeToString(referenceInstant);

            // The count subquery uses the same open windows as the per-visitor report: start
            // before the reference and stop after it.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT
                    sc.idSportClasses AS IdSportClasses,
                    ISNULL(sc.name, '') AS Name,
                    sc.start AS Start,
                    sc.stop AS Stop,
                    ISNULL(sc.daysWeek, '') AS DaysWeek,
                    sc.maxUsers AS MaxUsers,
                    (
                        SELECT COUNT(*) FROM (
                            SELECT v.idVisitors
                            FROM Visitors v
                            INNER JOIN VisitorsSportClasses vsc ON v.idVisitors = vsc.idVisitors AND vsc.deletedAt IS NULL
                            WHERE v.deletedAt IS NULL
                              AND vsc.idSportClasses = sc.idSportClasses
                              AND vsc.start < '{refStr}'
                              AND vsc.stop > '{refStr}'
                            UNION
                            SELECT v.idVisitors
                            FROM Visitors v
                            INNER JOIN VisitorsSportAccessZones vsac ON v.idVisitors = vsac.idVisitors AND vsac.deletedAt IS NULL
                            WHERE v.deletedAt IS NULL
                              AND vsac.idType = sc.idSportClasses
                              AND vsac.type = 2
                              AND vsac.startDate < '{refStr}'
                              AND vsac.endDate > '{refStr}'
                        ) t
                    ) AS Users
                FROM SportClasses sc
                WHERE sc.deletedAt IS NULL
                  AND sc.name LIKE '%{safe}%'
                ORDER BY sc.name ASC";

            return _repository.QueryCustom<SportReportClassRowDto>(query).ToList();
        }
    }
}
