/*
 * Reads and updates movement rows in Moviments, the device staging rows in MovimentsFromDevice and
 * rows in Exceptions, by assembling T-SQL text and running it through the injected
 * GenericRepository. Most queries start with SET DATEFORMAT ymd, so the date literals built by
 * DateTimeHelper.DateTimeToString are read as year-month-day. Optional conditions are built as
 * string fragments and appended to a WHERE clause that always holds fixed conditions. Joined
 * queries place empty Split columns between tables so one row maps to several DTOs. Several reads
 * pair with a matching write: not-exported movements with MarkMovementsExported, pending task
 * movements with MarkMovementsSentToEticadata, and staging rows with
 * UpdateMovimentFromDeviceImportStatus.
 */
using track.application.Dtos.Aggregates;
using track.application.Dtos.TaskManagement;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.infrastructure.data.Repositories.Sql;
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.infrastructure.data.Repositories
{
    public class MovementRepository : IMovementRepository
    {
        /// <summary>
        /// The only dependency and the only state; every method passes its SQL through it.
        /// </summary>
        private readonly GenericRepository _repository;

        public MovementRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// With the defaults this returns only time movements that are not rejected and are
        /// approved by a superior, for all employees and dates, oldest first. approvedFilter 1
        /// keeps approved rows, 2 keeps rows rejected at either level, and any other value adds no
        /// approval condition.
        /// </summary>
        public List<MovementDto> GetList(List<Guid> employeeIds = null,
            DateTime? startDate = null,
            DateTime? endDate = null,
            bool onlyTimeMovements = true,
            bool onlyAccessMovements = false,
            int approvedFilter = 1,
            bool onlyDrive = false)
        {
            // A NULL isTimeMoviment counts as a time movement, so rows with the flag unset are
            // kept.
            string strIsTimeMoviment = onlyTimeMovements ? "AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) " : string.Empty;
            if (onlyAccessMovements)
            {
                // This replaces the time condition instead of adding to it. With onlyTimeMovements
                // true and onlyAccessMovements true, only the access condition is applied.
                strIsTimeMoviment = "AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL) ";
            }

            var approvedFilterSql = "";
            // With approvedFilter 0 or 3, for example, approvedFilterSql stays empty and approval
            // state is ignored.
            switch (approvedFilter)
            {
                case 1:
                    approvedFilterSql = " AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1";
                    break;
                case 2:
                    approvedFilterSql = " AND (m.approved = 0 OR m.approvedBySuperior = 0)";
                    break;
            }

            // A null or empty list adds no condition, which means every employee, not none.
            string strEmployees = employeeIds != null && employeeIds.Any() ? "AND m.idEmployee IN (" + DomainLogicHelper.ListGuidToStringSql(employeeIds) + ") " : "";
            // Both dates are needed. If only one is given, no period condition is added. BETWEEN
            // includes both ends.
            string strPeriod = startDate != null && endDate != null ? "AND m.date BETWEEN '" + DateTimeHelper.DateTimeToString(startDate.Value) + "' AND '" + DateTimeHelper.DateTimeToString(endDate.Value) + "' " : "";
            string strDrive = onlyDrive ? "AND m.driveMovement = 1" : "";

            // Each optional fragment begins with AND (or a space and then AND), and the WHERE
            // clause always has two fixed conditions, so any mix of empty and filled fragments
            // still gives valid SQL.
            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    " + strIsTimeMoviment + @"
                    " + strEmployees + @"
                    " + strPeriod + @"
                    " + approvedFilterSql + @"
                    " + strDrive + @"
                ORDER BY m.date ASC";

            // Rows map onto MovementDto through SELECT m.*, so the column names must match its
            // properties.
            return _repository.QueryCustom<MovementDto>(sqlCommand).ToList();
        }

        /// <summary>Movimentos por códigos de tarefa (workCode) e período.</summary>
        public List<MovementDto> GetListByWorkCodes(List<string> workCodes, DateTime startDate, DateTime endDate)
        {
            // Returning early avoids running the query with an empty IN () list, which T-SQL
            // rejects.
            if (workCodes == null || !workCodes.Any())
                return new List<MovementDto>();

            // A null code becomes an empty literal and single quotes are doubled. For example, the
            // codes A and O'B become 'A','O''B'.
            var codesIn = string.Join(",", workCodes.Select(x => "'" + (x ?? string.Empty).Replace("'", "''") + "'"));
            // The approval rule is fixed to the same one as approvedFilter 1 in GetList. Time and
            // access flags are not checked, and rows come grouped by employee and then by date.
            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND m.date BETWEEN '" + DateTimeHelper.DateTimeToString(startDate) + "' AND '" + DateTimeHelper.DateTimeToString(endDate) + @"'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND m.workcode IN (" + codesIn + @")
                ORDER BY m.idEmployee, m.date ASC;";

            return _repository.QueryCustom<MovementDto>(sqlCommand).ToList();
        }

        /// <summary>Movimentos com workCode de TASK_MANAGEMENT no período para o relatório Horas Colab. (TASK_MANAGEMENT).</summary>
        public List<TaskManagementMovementForHoursReportDto> GetTaskManagementMovementsForHoursReport(List<Guid> employeeIds, List<Guid> taskManagementIds, DateTime startDate, DateTime endDate)
        {
            // If either list is null or empty, the result is empty and no query runs.
            if (employeeIds == null || employeeIds.Count == 0 || taskManagementIds == null || taskManagementIds.Count == 0)
                return new List<TaskManagementMovementForHoursReportDto>();

            // Because the joins are inner, a movement is dropped when its type, employee,
            // department or matching TaskManagement row is missing or soft-deleted. The task is
            // matched on code equal to workCode. ISNULL turns a NULL workCode into '', and '' is
            // in the excluded list, so NULL and empty codes are removed along with the listed
            // values.
            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT
                    e.idEmployees AS IdEmployee,
                    tm.idCostCenter AS IdCostCenter,
                    tm.idTaskManagement AS IdTaskManagement,
                    dep.idDepartment AS IdDepartment,
                    m.workCode AS WorkCode,
                    m.date AS Date,
                    e.number AS EmployeeNumber,
                    e.name AS EmployeeName,
                    e.rhEmployeeNumber AS RhEmployeeNumber,
                    dep.name AS DepartmentName
                FROM Moviments AS m
                INNER JOIN MovimentsType AS mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN Employees AS e ON m.idEmployee = e.idEmployees
                INNER JOIN Department AS dep ON e.idDepartment = dep.idDepartment
                INNER JOIN TaskManagement AS tm ON tm.code = m.workCode AND tm.deletedAt IS NULL
                WHERE m.deletedAt IS NULL
                    AND mt.deletedAt IS NULL
                    AND e.deletedAt IS NULL
                    AND dep.deletedAt IS NULL
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.idEmployee IN (" + DomainLogicHelper.ListGuidToStringSql(employeeIds) + @")
                    AND tm.idTaskManagement IN (" + DomainLogicHelper.ListGuidToStringSql(taskManagementIds) + @")
                    AND m.ignored = 0
                    AND m.date BETWEEN '" + DateTimeHelper.DateTimeToString(startDate) + "' AND '" + DateTimeHelper.DateTimeToString(endDate) + @"'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND ISNULL(m.workCode, '') NOT IN ('0','1','-1','2','3','4','5','6','7','8','9','10','')
                ORDER BY m.idEmployee, m.date ASC;";

            // The aliases in the SELECT list name the DTO properties, so renaming a column alias
            // breaks the mapping.
            return _repository.QueryCustom<TaskManagementMovementForHoursReportDto>(sqlCommand).ToList();
        }

        /// <summary>
        /// Applies the same rule as approvedFilter 2 in GetList, but an employee list is required
        /// and only time movements are kept.
        /// </summary>
        public List<MovementDto> GetListNotApproved(List<Guid> employeeIds, DateTime startDate, DateTime endDate)
        {
            if (employeeIds == null || !employeeIds.Any())
            {
                return new List<MovementDto>();
            }

            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)                     
                    AND m.idEmployee IN (" + DomainLogicHelper.ListGuidToStringSql(employeeIds) + @")
                    AND m.ignored = 0
                    AND m.date BETWEEN '" + DateTimeHelper.DateTimeToString(startDate) + "' AND '" + DateTimeHelper.DateTimeToString(endDate) + @"'
                    AND (m.approved = 0 OR m.approvedBySuperior = 0)
                ORDER BY m.date ASC";

            return _repository.QueryCustom<MovementDto>(sqlCommand).ToList();
        }

        /// <summary>
        /// Finds a movement of one employee whose date equals the formatted date text. If several
        /// rows match, the query has no ORDER BY, so which one comes first is not fixed by this
        /// code. The result is null when nothing matches.
        /// </summary>
        public MovementDto GetByEmployeeAndDate(Guid employeeId, DateTime date, bool onlyApproved = false, Guid? deviceId = null)
        {
            string approvedFilter = onlyApproved ? "AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1" : string.Empty;
            // A null or Guid.Empty deviceId adds no device condition.
            string deviceFilter = deviceId != null && deviceId != Guid.Empty ? string.Format("AND m.device = '{0}'", deviceId.Value) : string.Empty;

            // Placeholders {2} and {3} may both be empty strings, which leaves only whitespace
            // before the closing semicolon.
            string sqlCommand = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL AND m.ignored = 0
                    AND m.idEmployee = '{0}'
                    AND m.date = '{1}'
                    {2}
                    {3};", employeeId, DateTimeHelper.DateTimeToString(date), approvedFilter, deviceFilter);

            return _repository.QueryCustom<MovementDto>(sqlCommand).FirstOrDefault();
        }

        /// <summary>
        /// Builds the WHERE clause from a list of conditions joined by AND. Unlike GetList,
        /// requesting both time and access movements adds both conditions, so a row must satisfy
        /// each one.
        /// </summary>
        public List<MovementAggregateDto> GetAggregateList(MovementAggregateFilter filterData)
        {
            if (filterData == null)
            {
                // A null filter is replaced by a new MovementAggregateFilter, so the rest of the
                // method reads its properties without null checks on the object itself.
                filterData = new MovementAggregateFilter();
            }

            // These two base conditions keep the list from ever being empty, so the WHERE clause
            // always has content.
            var filters = new List<string>
            {
                "m.deletedAt IS NULL",
                "m.ignored = 0"
            };

            if (filterData.OnlyTimeMovements)
            {
                filters.Add("(m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)");
            }

            if (filterData.OnlyAccessMovements)
            {
                filters.Add("(m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)");
            }

            // Uses the same meanings as in GetList: 1 for approved, 2 for rejected at either
            // level, and no condition for any other value.
            switch (filterData.ApprovedFilter)
            {
                case 1:
                    filters.Add("(m.approved IS NULL OR m.approved = 'True')");
                    filters.Add("m.approvedBySuperior = 1");
                    break;
                case 2:
                    filters.Add("(m.approved = 0 OR m.approvedBySuperior = 0)");
                    break;
            }

            // An empty list adds no condition and means all employees. The same holds for devices
            // and work codes below.
            if (filterData.EmployeeIds.Any())
            {
                filters.Add($"m.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(filterData.EmployeeIds)})");
            }

            if (filterData.DeviceIds.Any())
            {
                filters.Add($"m.device IN ({DomainLogicHelper.ListGuidToStringSql(filterData.DeviceIds)})");
            }

            if (filterData.OnlyWithCoordinates)
            {
                // This single entry holds its own AND. That is valid because entries are joined
                // with AND and it has no OR.
                filters.Add("m.latitude IS NOT NULL AND m.longitude IS NOT NULL");
            }

            if (filterData.StartDate != null && filterData.EndDate != null)
            {
                // Both bounds are needed, as in GetList. CreatedAtStart is handled separately
                // below as a lower bound only.
                filters.Add($"m.date BETWEEN '{DateTimeHelper.DateTimeToString(filterData.StartDate.Value)}' AND '{DateTimeHelper.DateTimeToString(filterData.EndDate.Value)}'");
            }

            if (filterData.WorkCodes.Any())
            {
                // Quotes are doubled as in GetListByWorkCodes. Unlike there, a null entry here is
                // not turned into an empty string before Replace is called.
                var workCodesList = string.Join(",", filterData.WorkCodes.Select(workCodeValue => "'" + workCodeValue.Replace("'", "''") + "'"));
                filters.Add($"m.workcode IN ({workCodesList})");
            }

            if (filterData.CreatedAtStart != null)
            {
                filters.Add($"m.createdAt >= '{DateTimeHelper.DateTimeToString(filterData.CreatedAtStart.Value)}'");
            }

            // For example, the two base conditions become "m.deletedAt IS NULL", a new line, and
            // then "    AND m.ignored = 0".
            var whereClause = string.Join($"{Environment.NewLine}    AND ", filters);
            // A Top of 0 or less means no limit. A Top of 50 gives SELECT TOP 50 e.*, and so on.
            var topClause = filterData.Top > 0 ? $"TOP {filterData.Top}" : string.Empty;
            // Only the literals DESC or ASC reach the SQL. Any value other than desc, compared
            // without regard to case, and a null value both give ASC.
            var orderDirection = filterData.Order?.ToUpper() == "DESC" ? "DESC" : "ASC";

            // The table order in this SELECT, the type array and the split string must agree. Each
            // '' AS SplitN column marks where the next object begins, so reordering one without
            // the others maps columns onto the wrong DTO.
            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT " + topClause + @" e.*, '' AS Split1, m.*, '' AS Split2, d.*, '' AS Split3, dep.*, '' AS Split4, mt.*, '' AS Split5, u.*, '' AS Split6, z.*, '' AS Split7, md.*
                FROM Moviments AS m
                JOIN Employees e ON e.idEmployees = m.idEmployee
                JOIN Devices d ON d.idDevices = m.device
                LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                JOIN MovimentsType mt ON mt.idMovimentsType = m.movimentType
                JOIN Users u ON u.idUsers = m.idUser
                LEFT JOIN Zones z ON z.idZones = m.idZones
                LEFT JOIN MovimentsDirection md ON md.idMovimentsDirection = m.idMovimentsDirection
                WHERE " + whereClause + @"
                ORDER BY m.date " + orderDirection;

            // Index i in objects holds an instance of the i-th type in this array.
            var sqlResult = _repository.QueryMultipleObjects<MovementAggregateDto>(sqlCommand, new[] { typeof(EmployeeDto), typeof(MovementDto), typeof(DeviceDto), typeof(DepartmentDto), typeof(MovimentTypeDto), typeof(UserDto), typeof(ZoneDto), typeof(MovimentDirectionDto) },
                (objects) =>
                {
                    var employee = (EmployeeDto)objects[0];
                    var movement = (MovementDto)objects[1];
                    var device = (DeviceDto)objects[2];
                    // Department, zone and direction come from LEFT JOINs and may be null, so they
                    // use as instead of a direct cast. The inner-joined tables use direct casts.
                    var department = objects[3] as DepartmentDto;
                    var movimentType = (MovimentTypeDto)objects[4];
                    var user = (UserDto)objects[5];
                    var zone = objects[6] as ZoneDto;
                    var movimentDirection = objects[7] as MovimentDirectionDto;

                    return new MovementAggregateDto
                    {
                        Employee = employee,
                        Movement = movement,
                        Device = device,
                        Department = department,
                        MovimentType = movimentType,
                        User = user,
                        Zone = zone,
                        MovimentDirection = movimentDirection
                    };
                }, null, "Split1,Split2,Split3,Split4,Split5,Split6,Split7");

            return sqlResult.ToList();
        }

        /// <summary>
        /// Selects time movements of live employees with aprovmentLevel 0. Here isTimeMoviment must
        /// equal 1, so NULL rows are excluded, unlike the methods above. The ignored flag is not
        /// checked.
        /// </summary>
        public List<MovementAggregateDto> GetUntreatedTimeMovements()
        {
            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, m.*
                FROM Moviments m
                INNER JOIN Employees e ON m.idEmployee = e.idEmployees
                WHERE m.deletedAt IS NULL
                  AND e.deletedAt IS NULL
                  AND m.aprovmentLevel = 0
                  AND m.isTimeMoviment = 1
                ORDER BY m.date ASC";

            // The single split marker divides each row into the employee columns and then the
            // movement columns.
            var sqlResult = _repository.QueryMultipleObjects<MovementAggregateDto>(sqlCommand, new[] { typeof(EmployeeDto), typeof(MovementDto) },
                (objects) =>
                {
                    return new MovementAggregateDto
                    {
                        Employee = (EmployeeDto)objects[0],
                        Movement = (MovementDto)objects[1]
                    };
                }, null, "Split1");

            return sqlResult.ToList();
        }

        /// <summary>
        /// Returns time movements for the given employees whose exported flag is 0 or NULL. Rows
        /// whose employee or device is missing or deleted are skipped, and results come ordered by
        /// employee number and then by date. These rows are what MarkMovementsExported later flags.
        /// </summary>
        public List<MovementAggregateDto> GetNotExportedMovements(List<Guid> employeeIds)
        {
            if (employeeIds == null || !employeeIds.Any())
            {
                return new List<MovementAggregateDto>();
            }

            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, m.*, '' AS Split2, d.*
                FROM Moviments m
                INNER JOIN Employees e ON m.idEmployee = e.idEmployees
                INNER JOIN Devices d ON m.device = d.idDevices
                WHERE m.deletedAt IS NULL
                  AND e.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND m.ignored = 0
                  AND m.isTimeMoviment = 1
                  AND (m.exported = 0 OR m.exported IS NULL)
                  AND m.idEmployee IN (" + DomainLogicHelper.ListGuidToStringSql(employeeIds) + @")
                ORDER BY e.number, m.date ASC";

            // Split1 and Split2 divide each row into employee, movement and device, in that order.
            var sqlResult = _repository.QueryMultipleObjects<MovementAggregateDto>(sqlCommand, new[] { typeof(EmployeeDto), typeof(MovementDto), typeof(DeviceDto) },
                (objects) =>
                {
                    return new MovementAggregateDto
                    {
                        Employee = (EmployeeDto)objects[0],
                        Movement = (MovementDto)objects[1],
                        Device = (DeviceDto)objects[2]
                    };
                }, null, "Split1,Split2");

            return sqlResult.ToList();
        }

        /// <summary>
        /// Sets exported to 1 for the given ids and returns the value from ExecuteCustom. The WHERE
        /// clause has no deletedAt condition, so soft-deleted ids are updated too. A null or empty
        /// list returns 0 without a query.
        /// </summary>
        public int MarkMovementsExported(List<Guid> movementIds)
        {
            if (movementIds == null || !movementIds.Any())
            {
                return 0;
            }

            string sqlCommand = @"
                UPDATE Moviments
                SET exported = 1,
                    updatedAt = @UpdatedAt
                WHERE idMoviments IN (" + DomainLogicHelper.ListGuidToStringSql(movementIds) + ")";

            // updatedAt is passed as a parameter with local server time, not as a formatted
            // literal.
            return _repository.ExecuteCustom(sqlCommand, new { UpdatedAt = DateTime.Now });
        }

        /// <summary>
        /// Counts every non-deleted row, including ignored ones.
        /// </summary>
        public int GetMovementCount()
        {
            return _repository.QueryScalar<int>("SELECT COUNT(*) FROM Moviments WHERE deletedAt IS NULL");
        }

        /// <summary>
        /// Filters the period on createdAt, the time the row was recorded, instead of the movement
        /// date. Results are still ordered by movement date. Only the employee number, date, type
        /// id and device number are returned, and the approval rule matches approvedFilter 1.
        /// </summary>
        public List<InfosMultiMovementExportModel> GetInfosMultiMovementsByCreatedAt(List<Guid> employeeIds, DateTime startDate, DateTime endDate)
        {
            if (employeeIds == null || !employeeIds.Any())
            {
                return new List<InfosMultiMovementExportModel>();
            }

            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT e.number AS Number,
                       m.date AS Date,
                       m.movimentType AS MovimentType,
                       d.number AS DeviceNumber
                FROM Moviments AS m
                INNER JOIN Employees AS e ON e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
                INNER JOIN Devices AS d ON d.idDevices = m.device AND d.deletedAt IS NULL
                INNER JOIN MovimentsType AS mt ON mt.idMovimentsType = m.movimentType AND mt.deletedAt IS NULL
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.idEmployee IN (" + DomainLogicHelper.ListGuidToStringSql(employeeIds) + @")
                    AND m.createdAt BETWEEN '" + DateTimeHelper.DateTimeToString(startDate) + "' AND '" + DateTimeHelper.DateTimeToString(endDate) + @"'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                ORDER BY m.date ASC";

            return _repository.QueryCustom<InfosMultiMovementExportModel>(sqlCommand).ToList();
        }

        /// <summary>
        /// Returns time movements not yet flagged as sent whose type is one of the two task type
        /// ids in AppIdentifiers and whose workCode matches a live TaskManagement code. Ordering by
        /// employee number, work code and then date keeps each employee's rows for one code
        /// together in time order.
        /// </summary>
        public List<EticadataTaskMovementExportModel> GetTaskMovementsPendingEticadataExport()
        {
            string sqlCommand = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, m.*
                FROM Moviments AS m
                INNER JOIN Employees AS e ON e.idEmployees = m.idEmployee AND e.deletedAt IS NULL
                INNER JOIN TaskManagement AS tm ON tm.code = m.workCode AND tm.deletedAt IS NULL
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND (m.sentToEticadata = 0 OR m.sentToEticadata IS NULL)
                    AND m.movimentType IN ('{0}', '{1}')
                ORDER BY e.number, m.workCode, m.date ASC",
                AppIdentifiers.idMovimentsTypeTaskStart,
                AppIdentifiers.idMovimentsTypeTaskStop);

            // Each row splits at Split1 into the employee and the movement.
            return _repository.QueryMultipleObjects<EticadataTaskMovementExportModel>(sqlCommand, new[] { typeof(EmployeeDto), typeof(MovementDto) },
                (objects) =>
                {
                    return new EticadataTaskMovementExportModel
                    {
                        Employee = (EmployeeDto)objects[0],
                        Movement = (MovementDto)objects[1]
                    };
                }, null, "Split1")
                .ToList();
        }

        /// <summary>
        /// The write side of the pending task query. It sets sentToEticadata to 1 and updatedAt for
        /// the given ids, with no deletedAt condition. A null or empty list returns 0.
        /// </summary>
        public int MarkMovementsSentToEticadata(List<Guid> movementIds)
        {
            if (movementIds == null || !movementIds.Any())
            {
                return 0;
            }

            string sqlCommand = @"
                UPDATE Moviments
                SET sentToEticadata = 1,
                    updatedAt = @UpdatedAt
                WHERE idMoviments IN (" + DomainLogicHelper.ListGuidToStringSql(movementIds) + ")";

            return _repository.ExecuteCustom(sqlCommand, new { UpdatedAt = DateTime.Now });
        }

        /// <summary>
        /// Inserts a staging row only if no row has the same nine device fields, from idDevices to
        /// eventType. A repeated device reading therefore adds nothing. CreatedAt must have a
        /// value, because .Value on a null nullable throws InvalidOperationException.
        /// </summary>
        public int AddMovimentFromDeviceDtoWithIf(MovimentFromDeviceDto dto)
        {
            // Placeholders 0 to 8 feed the existence check and 9 to 20 feed the INSERT. The same
            // DTO values are passed twice in matching order, so changing a column means changing
            // both halves of the argument list.
            string sqlCommand = string.Format(@"
                SET DATEFORMAT ymd;

                IF NOT EXISTS (SELECT 1 FROM MovimentsFromDevice WHERE idDevices = '{0}' AND dwEnrollNumber = '{1}' AND dwVerifyMode = '{2}' AND dwInOUTMode = '{3}' AND dwWorkCode = '{4}' AND dwDate = '{5}' AND doorID = '{6}' AND tnaEvent = '{7}' AND eventType = '{8}')
                INSERT INTO MovimentsFromDevice (idMovimentsFromDevice, idDevices, dwEnrollNumber, dwVerifyMode, dwInOUTMode, dwWorkCode, dwDate, doorID, tnaEvent, eventType, imported, createdAt)
                VALUES ('{9}', '{10}', '{11}', '{12}', '{13}', '{14}', '{15}', '{16}', '{17}', '{18}', '{19}', '{20}');
            ",
            dto.IdDevices, EscapeSqlText(dto.DwEnrollNumber), EscapeSqlText(dto.DwVerifyMode), EscapeSqlText(dto.DwInOUTMode), EscapeSqlText(dto.DwWorkCode),
            DateTimeHelper.DateTimeToString(dto.DwDate), EscapeSqlText(dto.DoorID), EscapeSqlText(dto.TnaEvent), EscapeSqlText(dto.EventType),
            dto.IdMovimentsFromDevice, dto.IdDevices, EscapeSqlText(dto.DwEnrollNumber), EscapeSqlText(dto.DwVerifyMode), EscapeSqlText(dto.DwInOUTMode),
            EscapeSqlText(dto.DwWorkCode), DateTimeHelper.DateTimeToString(dto.DwDate), EscapeSqlText(dto.DoorID), EscapeSqlText(dto.TnaEvent), EscapeSqlText(dto.EventType),
            dto.Imported, DateTimeHelper.DateTimeToString(dto.CreatedAt.Value));

            return _repository.ExecuteCustom(sqlCommand);
        }

        public MovimentFromDeviceDto FindFromDeviceByDevicePinAndDate(Guid idDevices, string enrollNumber, DateTime date)
        {
            // A null, empty or whitespace enrollNumber returns null without a query.
            if (string.IsNullOrWhiteSpace(enrollNumber))
            
                return null;
            // Para as marcações da app as unicas colunas que temos valores significativos preenchidos é whrkCode (token), date (e idDevice)
            // temos de usar um range de verificação mais estrito (pois em app vários utilizadores usam o mesmo device)
            var rangeStart = date.AddSeconds(-1);
            var rangeEnd = date.AddSeconds(1);
            var list = _repository.GetByFilters<MovimentFromDeviceDto>(new[] {
                CrudFilter.Equal(nameof(MovimentFromDeviceDto.IdDevices), idDevices),
                CrudFilter.Equal(nameof(MovimentFromDeviceDto.DwEnrollNumber), enrollNumber),
                CrudFilter.Between(nameof(MovimentFromDeviceDto.DwDate), rangeStart, rangeEnd)
            });
            // The return picks the first listed row whose difference from date is under one
            // second, or otherwise the first row. For example, for 10:00:00 with rows at 09:59:59
            // and 10:00:00.5, the 09:59:59 row differs by exactly 1 second and fails the test, so
            // 10:00:00.5 is returned.
            if (list == null || list.Count == 0)
                return null;
            // devolver o mais próximo da data pretendida (para desempate)
            return list.FirstOrDefault(m => Math.Abs((m.DwDate - date).TotalSeconds) < 1) ?? list[0];
        }

        /// <summary>Exceções não tratadas e não ignoradas para o colaborador no período (Exception Management export).</summary>
        public List<UntreatedExceptionRowDto> GetUntreatedExceptionsForEmployee(Guid employeeId, DateTime startDate, DateTime endDate)
        {
            // Columns are aliased to the DTO property names. Day, month, year, date and priority
            // are bracketed as identifiers. Only rows with both trated and ignored at 0 are
            // returned, in date order.
            string sqlCommand = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT idException AS IdException, [day] AS Day, [month] AS Month, [year] AS Year, [date] AS Date,
                    idEmployee AS IdEmployee, idMoviment AS IdMoviment, exceptionType AS ExceptionType,
                    [priority] AS Priority, comments AS Comments, trated AS Trated, ignored AS Ignored
                FROM Exceptions
                WHERE deletedAt IS NULL
                    AND [date] BETWEEN '{0}' AND '{1}'
                    AND idEmployee = '{2}'
                    AND trated = 0 AND ignored = 0
                ORDER BY [date];", DateTimeHelper.DateTimeToString(startDate), DateTimeHelper.DateTimeToString(endDate), employeeId);

            return _repository.QueryCustom<UntreatedExceptionRowDto>(sqlCommand).ToList();
        }

        /// <summary>
        /// Sets manualyClassified to 1 or 0 on every non-deleted movement of the employee in the
        /// inclusive period, ignored rows included, and stamps updatedAt with the current time as
        /// text.
        /// </summary>
        public int UpdateManuallyClassifiedByEmployeeAndDate(Guid employeeId, bool manuallyClassified, DateTime startDate, DateTime endDate)
        {
            int manuallyClassifiedInt = manuallyClassified ? 1 : 0;
            string sqlCommand = string.Format(@"
                SET DATEFORMAT ymd;
                UPDATE [Moviments]
                SET manualyClassified = {0}, updatedAt = '{1}'
                WHERE deletedAt IS NULL AND idEmployee = '{2}'
                    AND [date] BETWEEN '{3}' AND '{4}';", manuallyClassifiedInt, DateTimeHelper.DateTimeNowToString(), employeeId, DateTimeHelper.DateTimeToString(startDate), DateTimeHelper.DateTimeToString(endDate));
            return _repository.ExecuteCustom(sqlCommand);
        }

        /// <summary>
        /// Movimentos dos devices no staging (MovimentsFromDevice) para sincronização.
        /// </summary>
        public List<DeviceMovementSyncRowVm> GetDeviceMovementSyncList(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, bool includeAllImported)
        {
            // A null or empty device list returns an empty list without a query.
            if (idDeviceList == null || idDeviceList.Count == 0)
                return new List<DeviceMovementSyncRowVm>();

            // When includeAllImported is false, only rows whose imported value is 0 are returned.
            // Any other imported value is then left out.
            string importedFilter = includeAllImported ? string.Empty : " AND mfd.imported = 0 ";
            string deviceIds = DomainLogicHelper.ListGuidToStringSql(idDeviceList);
            string start = DateTimeHelper.DateTimeToString(startDate);
            string end = DateTimeHelper.DateTimeToString(endDate);

            // Both fragments are built from the alias names mfd, d and dic, which must match the
            // aliases used in the FROM clause below.
            string deviceNameExpr = DeviceDisplaySql.DeviceNameWithDoorExpression("mfd", "d", "dic");
            string inbioConfigurationsJoin = DeviceDisplaySql.DevicesInbioConfigurationsJoin("mfd", "d", "dic");
            string sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT mfd.idMovimentsFromDevice AS IdMovimentsFromDevice,
                       mfd.idDevices AS IdDevices,
                       " + deviceNameExpr + @" AS DeviceName,
                       mfd.dwEnrollNumber AS DwEnrollNumber,
                       mfd.dwDate AS DwDate,
                       mfd.createdAt AS CreatedAt,
                       mfd.dwVerifyMode AS DwVerifyMode,
                       mfd.dwInOUTMode AS DwInOUTMode,
                       mfd.dwWorkCode AS DwWorkCode,
                       mfd.doorID AS DoorID,
                       mfd.tnaEvent AS TnaEvent,
                       mfd.eventType AS EventType,
                       mfd.description AS Description,
                       mfd.imported AS Imported
                FROM MovimentsFromDevice mfd
                INNER JOIN Devices d ON mfd.idDevices = d.idDevices
                " + inbioConfigurationsJoin + @"
                WHERE mfd.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND mfd.idDevices IN (" + deviceIds + @")
                  AND mfd.dwDate BETWEEN '" + start + @"' AND '" + end + @"'
                  " + importedFilter + @"
                ORDER BY d.name, mfd.dwDate";

            // Aliases in the SELECT list name the view model properties, and rows come ordered by
            // device name and then by reading time.
            var result = _repository.QueryCustom<DeviceMovementSyncRowVm>(sqlCommand).ToList();
            foreach (var r in result)
            {
                // RowId is never empty: it falls back to a new Guid when the staging id came back
                // empty. FromStaging is set on every row.
                r.RowId = r.IdMovimentsFromDevice != Guid.Empty ? r.IdMovimentsFromDevice : Guid.NewGuid();
                r.FromStaging = true;
            }
            return result;
        }

        /// <summary>
        /// Atualiza o estado de importação (imported e description) de um registo em MovimentsFromDevice.
        /// </summary>
        /// <param name="idMovimentsFromDevice">Id do registo em MovimentsFromDevice.</param>
        /// <param name="imported">Estado de importação.</param>
        /// <param name="description">Mensagem. Na tabela a coluna chama-se description.</param>
        /// <returns>Número de linhas afetadas (0 ou 1).</returns>
        public int UpdateMovimentFromDeviceImportStatus(Guid idMovimentsFromDevice, int imported, string description)
        {
            // Guid.Empty returns 0 without a query.
            if (idMovimentsFromDevice == Guid.Empty)            
                return 0;        

            // Values go in as parameters. Soft-deleted rows are not updated, so 0 is returned for
            // them as well as for unknown ids.
            string sqlCommand = @"
                UPDATE MovimentsFromDevice
                SET imported = @Imported,
                    description = @Description,
                    updatedAt = @UpdatedAt
                WHERE idMovimentsFromDevice = @Id
                  AND deletedAt IS NULL";

            // A null description is stored as an empty string.
            return _repository.ExecuteCustom(sqlCommand, new { Id = idMovimentsFromDevice, Imported = imported, Description = description ?? string.Empty, UpdatedAt = DateTime.Now });
        }

        /// <summary>
        /// Convert.ToString turns a null object into an empty string, so null input gives an empty
        /// literal. Single quotes are doubled for use inside a quoted literal, so A'B becomes A''B.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
