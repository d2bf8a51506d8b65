/*
 * Reads and writes task-management data in SQL Server through one shared GenericRepository: tasks,
 * the sectors each task passes through, employee and machine work movements inside those sectors,
 * and clock movements in Moviments whose workCode matches a task code. Each public method builds
 * one SQL batch and runs it through QueryCustom, QueryScalar, QueryMultipleObjects or
 * ExecuteCustom. Most batches format their values straight into the text; a few bind a parameter
 * object instead. The method returns mapped rows, a count or a status code. Id lists that arrive
 * as strings are re-parsed by GuidInClause, and free text passes through SqlEsc before being
 * spliced in. FinishTaskManagementSectors and GetTaskManagementValidationMovements chain several
 * statements, and the validation reader writes computed normal hours back while it reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using track.application.Dtos.TaskManagement;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.data.Repositories;
using track.infrastructure.logging;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Holds no state apart from the injected repository, so calls depend on each other only
    /// through the rows they write.
    /// </summary>
    public class TaskManagementRepository : ITaskManagementRepository
    {
        /// <summary>
        /// Every query and command in this class goes through this instance. It is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly GenericRepository _repository;

        public TaskManagementRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns the live employee-task links for the given employees and skips links whose task
        /// is soft-deleted. A null or empty list returns an empty list without touching the
        /// database, which also keeps an empty IN () list out of the SQL. Results are grouped by
        /// employee and, within each employee, sorted by task name.
        /// </summary>
        public List<EmployeeTaskManagementDto> GetEmployeeTaskManagementListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeTaskManagementDto>();

            // SET DATEFORMAT ymd makes SQL Server read ambiguous string date literals in year,
            // month, day order. The batches in this class that embed formatted dates start with
            // it.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesTaskManagement et
                JOIN TaskManagement t ON t.idTaskManagement = et.idTaskManagement
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            return _repository.QueryCustom<EmployeeTaskManagementDto>(sql).ToList();
        }

        /// <summary>
        /// Lists movements that are still open (done = 0) and whose startDate falls inside the
        /// inclusive window. Each one must either belong to a listed employee or have been started
        /// by one. A machine movement started by a listed employee is therefore returned even when
        /// its idEmployees is another value or NULL. The same empty-list short-circuit applies as
        /// above, and rows are ordered by employee, then start date.
        /// </summary>
        public List<TaskManagementEmployeeOrMachineMovementDto> GetTaskManagementEmployeeOrMachineMovementListDtoToClose(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<TaskManagementEmployeeOrMachineMovementDto>();

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT tmemm.*
                FROM TaskManagementEmployeesOrMachinesMovements tmemm
                WHERE tmemm.deletedAt IS NULL
                    AND (tmemm.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)}) OR tmemm.idEmployeesThatStarted IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)}))
                    AND tmemm.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                    AND tmemm.done = 0 
                ORDER BY tmemm.idEmployees, tmemm.startDate";

            return _repository.QueryCustom<TaskManagementEmployeeOrMachineMovementDto>(sql).ToList();
        }

        /// <summary>
        /// Returns production rows for one employee whose startDate lies in the inclusive window,
        /// oldest first. No empty-input guard is needed because the id is a single Guid.
        /// </summary>
        public List<TaskManagementProductionDto> GetTaskManagementProductionByDateAndEmployee(Guid idEmployees, DateTime startDate, DateTime endDate)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT tmp.*
                FROM TaskManagementProduction tmp
                WHERE tmp.deletedAt IS NULL
                    AND tmp.idEmployees = '{idEmployees}'
                    AND tmp.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
                ORDER BY tmp.startDate";

            return _repository.QueryCustom<TaskManagementProductionDto>(sql).ToList();
        }

        /// <summary>
        /// Marks as approved every clock movement in Moviments that is a time movement (flag 'True'
        /// or NULL), not deleted, not ignored, not yet approved, dated strictly before date, and
        /// whose workCode equals a live task's code. Date and UpdatedAt are bound as parameters
        /// rather than formatted into the text. The WHERE clause mirrors
        /// CountPendingTaskMovementsToApprove apart from the employee filter. A change to one
        /// belongs in the other too, or the count stops predicting what this method approves.
        /// </summary>
        public int ApprovePendingTaskMovementsBefore(DateTime date)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE Moviments
                SET approved = 1,
                    updatedAt = @UpdatedAt
                WHERE (isTimeMoviment = 'True' OR isTimeMoviment IS NULL)
                  AND deletedAt IS NULL
                  AND ignored = 0
                  AND approved = 0
                  AND workCode IN (
                      SELECT code
                      FROM TaskManagement
                      WHERE deletedAt IS NULL
                  )
                  AND date < @Date";

            // UpdatedAt takes DateTime.Now, the local clock, like every other updatedAt stamp
            // written in this class.
            return _repository.ExecuteCustom(sql, new { Date = date, UpdatedAt = DateTime.Now });
        }

        /// <summary>
        /// Receives the one aliased Count column produced by CountPendingTaskMovementsToApprove.
        /// </summary>
        private sealed class CountOnlyDto
        {
            public int Count { get; set; }
        }

        /// <summary>
        /// Counts, for one employee, the pending task movements that
        /// ApprovePendingTaskMovementsBefore would approve. Both values are bound as parameters. If
        /// no row object comes back, the null-conditional and coalesce make the result 0.
        /// </summary>
        public int CountPendingTaskMovementsToApprove(Guid employeeId, DateTime date)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT COUNT(1) AS Count
                FROM Moviments AS m
                WHERE (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND m.approved = 'False'
                    AND m.idEmployee = @EmployeeId
                    AND m.workCode IN (
                        SELECT code
                        FROM TaskManagement
                        WHERE deletedAt IS NULL
                    )
                    AND m.date < @Date";

            return _repository.QueryCustom<CountOnlyDto>(sql, new { EmployeeId = employeeId, Date = date }).FirstOrDefault()?.Count ?? 0;
        }

        /// <summary>
        /// Sets active to the given value on every non-deleted task created strictly before date
        /// and stamps updatedAt. It returns ExecuteCustom's result for the update.
        /// </summary>
        public int UpdateTaskManagementActiveByCreatedAt(bool active, DateTime date)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE TaskManagement
                SET active = @Active,
                    updatedAt = @UpdatedAt
                WHERE deletedAt IS NULL
                    AND createdAt < @Date";

            return _repository.ExecuteCustom(sql, new { Active = active, Date = date, UpdatedAt = DateTime.Now });
        }

        public List<EticadataTaskMovementStateModel> GetLastTaskManagementMovementStates(Guid taskId, DateTime date)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM (
                    SELECT s.codeEticadata AS CodeEticadata,
                           tmm.startDate AS Date
                    FROM TaskManagementEmployeesOrMachinesMovements AS tmm
                    INNER JOIN Sectors AS s ON s.idSectors = tmm.idSectors AND s.deletedAt IS NULL
                    WHERE tmm.deletedAt IS NULL
                        AND tmm.idTaskManagement = @TaskId

                    UNION ALL

                    SELECT s.codeEticadata AS CodeEticadata,
                           tmm.endDate AS Date
                    FROM TaskManagementEmployeesOrMachinesMovements AS tmm
                    INNER JOIN Sectors AS s ON s.idSectors = tmm.idSectors AND s.deletedAt IS NULL
                    WHERE tmm.deletedAt IS NULL
                        AND tmm.idTaskManagement = @TaskId
                ) AS movementStates
                WHERE movementStates.Date >= @Date
                ORDER BY movementStates.Date DESC";

            return _repository.QueryCustom<EticadataTaskMovementStateModel>(sql, new { TaskId = taskId, Date = date }).ToList();
        }

        /// <summary>
        /// Writes the sendedEticadata flag for one task whatever its deletedAt state, with all
        /// values bound as parameters. GetTaskHoursByTaskAndSectorRows reports this flag as Done on
        /// its task-total rows.
        /// </summary>
        public int UpdateTaskManagementSendedEticadata(Guid taskId, bool sendedEticadata)
        {
            string sql = @"
                UPDATE TaskManagement
                SET sendedEticadata = @SendedEticadata,
                    updatedAt = @UpdatedAt
                WHERE idTaskManagement = @TaskId";

            return _repository.ExecuteCustom(sql, new { TaskId = taskId, SendedEticadata = sendedEticadata, UpdatedAt = DateTime.Now });
        }

        /// <summary>
        /// Lists the sectors a task passes through, with each link's done state and the sector's
        /// lastSector flag and codeEticadata. Rows are ordered by orderSectors, with sector number
        /// breaking ties. Soft-deleted sectors or links are left out by the join and the filter.
        /// </summary>
        public List<EticadataTaskSectorModel> GetTaskManagementSectorsForEticadata(Guid taskId)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT tms.idTaskManagement AS IdTaskManagement,
                       tms.idSectors AS IdSectors,
                       tms.orderSectors AS OrderSectors,
                       tms.done AS Done,
                       s.lastSector AS LastSector,
                       s.codeEticadata AS CodeEticadata
                FROM TaskManagementSectors AS tms
                INNER JOIN Sectors AS s ON s.idSectors = tms.idSectors AND s.deletedAt IS NULL
                WHERE tms.deletedAt IS NULL
                    AND tms.idTaskManagement = @TaskId
                ORDER BY tms.orderSectors, s.number";

            return _repository.QueryCustom<EticadataTaskSectorModel>(sql, new { TaskId = taskId }).ToList();
        }

        /// <summary>
        /// Sums the labour cost of one employee on one task. The inner query groups that employee's
        /// movements by task and sector attributes and turns total minutes into hours. It
        /// multiplies by the employee price after swapping a decimal comma for a point and rounds
        /// each group to two decimals; the outer SUM then adds the groups. Example: 150 minutes in
        /// one sector at price "12,50" gives 150 / 60 × 12.5 = 31.25. A movement with NULL endDate
        /// adds 0 minutes through ISNULL. If no row object comes back, the method returns 0.
        /// </summary>
        public decimal GetTaskEmployeesCost(Guid taskId, Guid employeeId)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT SUM(cost) AS Total
                FROM (
                    SELECT CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) / 60 * CAST(REPLACE(e.price, ',', '.') AS float) AS decimal(10,2)) AS cost
                    FROM TaskManagementEmployeesOrMachinesMovements AS tmm
                    INNER JOIN TaskManagement AS tm ON tm.idTaskManagement = tmm.idTaskManagement AND tm.deletedAt IS NULL
                    INNER JOIN Sectors AS s ON s.idSectors = tmm.idSectors AND s.deletedAt IS NULL
                    INNER JOIN Employees AS e ON e.idEmployees = tmm.idEmployees AND e.deletedAt IS NULL
                    WHERE tmm.deletedAt IS NULL
                        AND tmm.idTaskManagement = @TaskId
                        AND e.idEmployees = @EmployeeId
                    GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, e.number, e.name, e.price
                ) AS employeeCosts";

            return _repository.QueryCustom<DecimalOnlyDto>(sql, new { TaskId = taskId, EmployeeId = employeeId }).FirstOrDefault()?.Total ?? 0;
        }

        /// <summary>
        /// Uses the same cost formula as GetTaskEmployeesCost, applied to the task's machine
        /// movements with the machine price. There is no machine filter, so the result is the
        /// task's machine cost across all machines and sectors.
        /// </summary>
        public decimal GetTaskMachinesCost(Guid taskId)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT SUM(cost) AS Total
                FROM (
                    SELECT CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) / 60 * CAST(REPLACE(m.price, ',', '.') AS float) AS decimal(10,2)) AS cost
                    FROM TaskManagementEmployeesOrMachinesMovements AS tmm
                    INNER JOIN TaskManagement AS tm ON tm.idTaskManagement = tmm.idTaskManagement AND tm.deletedAt IS NULL
                    INNER JOIN Sectors AS s ON s.idSectors = tmm.idSectors AND s.deletedAt IS NULL
                    INNER JOIN Machines AS m ON m.idMachines = tmm.idMachines AND m.deletedAt IS NULL
                    WHERE tmm.deletedAt IS NULL
                        AND tmm.idTaskManagement = @TaskId
                    GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, m.code, m.name, m.price
                ) AS machineCosts";

            return _repository.QueryCustom<DecimalOnlyDto>(sql, new { TaskId = taskId }).FirstOrDefault()?.Total ?? 0;
        }

        /// <summary>
        /// Returns one row per employee with movements on the task, holding total minutes plus the
        /// employee's number, name, rhEmployeeNumber and id. A movement with NULL endDate counts 0
        /// minutes. Minutes are not split by sector, because no sector column is in the GROUP BY.
        /// </summary>
        public List<EticadataTaskEmployeeHoursModel> GetTaskEmployeesHours(Guid taskId)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT tmm.idTaskManagement AS IdTaskManagement,
                       tm.code AS Code,
                       tm.name AS Name,
                       e.number AS Number,
                       e.name AS EmployeeName,
                       e.rhEmployeeNumber AS RhEmployeeNumber,
                       e.idEmployees AS IdEmployees,
                       CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) AS Minutes
                FROM TaskManagementEmployeesOrMachinesMovements AS tmm
                INNER JOIN TaskManagement AS tm ON tm.idTaskManagement = tmm.idTaskManagement AND tm.deletedAt IS NULL
                INNER JOIN Employees AS e ON e.idEmployees = tmm.idEmployees AND e.deletedAt IS NULL
                WHERE tmm.deletedAt IS NULL
                    AND tmm.idTaskManagement = @TaskId
                GROUP BY tmm.idTaskManagement, tm.code, tm.name, e.number, e.name, e.rhEmployeeNumber, e.idEmployees";

            return _repository.QueryCustom<EticadataTaskEmployeeHoursModel>(sql, new { TaskId = taskId }).ToList();
        }

        /// <summary>
        /// Finds tasks whose link to a last sector (lastSector = 1) was marked done with updatedAt
        /// at or after date, oldest update first. An empty Split1 column sits between t.* and
        /// CodeEticadata. "Split1" is passed as the split marker, so the task columns land in a
        /// TaskManagementDto and the trailing column in a second object. The lambda copies that
        /// code into one combined model. A task with several done last-sector links appears once
        /// per link.
        /// </summary>
        public List<EticadataTaskStateUpdateModel> GetTaskManagementUpdatedInLastSector(DateTime date)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT t.*, '' AS Split1, s.codeEticadata AS CodeEticadata
                FROM Sectors AS s
                INNER JOIN TaskManagementSectors AS tms ON tms.idSectors = s.idSectors AND tms.deletedAt IS NULL
                INNER JOIN TaskManagement AS t ON t.idTaskManagement = tms.idTaskManagement AND t.deletedAt IS NULL
                WHERE s.deletedAt IS NULL
                    AND s.lastSector = 1
                    AND tms.updatedAt >= @Date
                    AND tms.done = 1
                ORDER BY tms.updatedAt";

            return _repository.QueryMultipleObjects<EticadataTaskStateUpdateModel>(
                sql,
                new[] { typeof(TaskManagementDto), typeof(EticadataTaskStateUpdateModel) },
                objects => new EticadataTaskStateUpdateModel
                {
                    Task = (TaskManagementDto)objects[0],
                    CodeEticadata = ((EticadataTaskStateUpdateModel)objects[1]).CodeEticadata
                },
                new { Date = date },
                "Split1").ToList();
        }

        /// <summary>
        /// Builds the grid for one sector from two unioned parts. Type 0 rows are the sector links
        /// of active tasks, with the movement columns left empty. Type 1 rows are the movements
        /// recorded in the sector. ORDER BY Type DESC puts movements first, each part sorted by
        /// creation time. The alias tms means TaskManagementSectors in the first part and the
        /// movements table in the second, so taskDone filters links while employeeClause filters
        /// movements.
        /// </summary>
        public List<SectorMovementGridRowDto> GetSectorMovementsGridInformation(Guid idSectors, string departmentIdInClause, Guid? filterEmployeeId, bool showMovementsDone, bool showTasksDone)
        {
            string sectorId = idSectors.ToString();
            // A non-blank department list keeps only movements with no starter or started by an
            // employee of those departments. GuidInClause re-parses the list and throws
            // ArgumentException if any item is not a Guid.
            string employeeClause = string.IsNullOrWhiteSpace(departmentIdInClause) ? "" :
                $" AND (tms.idEmployeesThatStarted is null OR tms.idEmployeesThatStarted in (select idemployees from employees where idDepartment in ({GuidInClause(departmentIdInClause)}))) ";
            // With a filterEmployeeId, movements started by someone else are dropped; those with
            // no recorded starter still pass.
            employeeClause += filterEmployeeId.HasValue
                ? $" AND (tms.idEmployeesThatStarted is null OR tms.idEmployeesThatStarted = '{filterEmployeeId}')"
                : "";
            // This tests the movement's own done flag. taskDone on the next line tests the link's
            // done and isAvailable flags, so the two switches act on different rows.
            employeeClause += showMovementsDone ? "" : " AND tms.done = 0";
            string taskDone = showTasksDone ? "" : " AND tms.done = 0 AND tms.isAvailable = 1";

            // Style 120 turns dates into text so both UNION parts share string columns. Duration
            // is endDate minus startDate in style 8 (hh:mm:ss), and a NULL endDate shows
            // '00:00:00'.
            string sql = $@"SET DATEFORMAT ymd 
            SELECT convert(nvarchar(36), tms.idTaskManagementSectors) as Id, tm.idTaskManagement, tm.name as TaskName, '' as IdEmployees, '' as EmployeeName, '' as IdMachines, '' as MachineNam, '' as StartDate, '' as EndDate, '' as Duration, 0 as Type, tms.createdAt as CreatedAt, tms.done as Done, tm.code as TaskCode, '' as EmployeesThatStarted, '' as EmployeesThatFinished

            FROM TaskManagementSectors tms, TaskManagement tm
        
            WHERE tms.deletedAt IS NULL AND tm.active = 1 AND tm.deletedAt IS NULL AND tm.idTaskManagement = tms.idTaskManagement 
            AND tms.idSectors = '{sectorId}' {taskDone}
            
            UNION

            SELECT convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as Id, tm.idTaskManagement, tm.name as TaskName, ISNULL(convert(nvarchar(36), e.idEmployees), '') as IdEmployees, ISNULL(e.name, '') as EmployeeName, ISNULL(convert(nvarchar(36), m.idMachines), '') as IdMachines, ISNULL(m.name, '') as MachineNam, convert(varchar, tms.startDate, 120) as StartDate, ISNULL(convert(varchar, tms.endDate, 120), '') as EndDate, ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as Duration, 1 as Type, tms.createdAt as CreatedAt, tms.done as Done, tm.code as TaskCode, ISNULL(em2.name, '') as EmployeesThatStarted, ISNULL(em3.name, '') as EmployeesThatFinished

            FROM TaskManagementEmployeesOrMachinesMovements tms
            LEFT JOIN TaskManagement tm ON tm.deletedAt IS NULL AND tm.idTaskManagement = tms.idTaskManagement AND tm.active = 1
            LEFT JOIN Employees e ON e.deletedAt IS NULL AND e.idEmployees = tms.idEmployees
            LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
            LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
            LEFT JOIN Machines m ON m.deletedAt IS NULL AND m.idMachines = tms.idMachines
        
            WHERE tms.deletedAt IS NULL AND tms.idSectors = '{sectorId}' {employeeClause}

            ORDER BY Type DESC, CreatedAt";

            return _repository.QueryCustom<SectorMovementGridRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns true when the task has at least one open, non-deleted movement in the sector;
        /// TOP 1 stops at the first match.
        /// </summary>
        public bool CheckIfTaskHasOpenMovements(Guid idSectors, Guid idTaskManagement)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT TOP 1 idTaskManagementEmployeesOrMachinesMovements AS Id FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAt IS NULL AND t.idTaskManagement = '{idTaskManagement}' AND t.idSectors = '{idSectors}' AND t.done = 0";
            return _repository.QueryCustom<IdOnlyDto>(sql).Any();
        }

        /// <summary>
        /// Finishes a task's work in one sector and unlocks the sectors that depend on it. It
        /// returns a status code: "-4" while an open movement exists in that task-sector, and "-1"
        /// when the update result is negative. It returns "-3" on any exception, after logging it.
        /// Otherwise it returns "2" when the sector has dependent sectors and "1" when it has none.
        /// "2" only means dependents were examined, not that any was enabled.
        /// </summary>
        public string FinishTaskManagementSectors(Guid idTaskManagement, Guid idSectors)
        {
            try
            {
                string taskId = idTaskManagement.ToString();
                string sectorId = idSectors.ToString();

                // The method stops here while any live movement in this task-sector is still open,
                // so it does not mark a sector done with work still running in it.
                string checkOpenSql = $@"SET DATEFORMAT ymd SELECT TOP 1 idTaskManagementEmployeesOrMachinesMovements AS Id FROM [TaskManagementEmployeesOrMachinesMovements] WHERE [idTaskManagement] = '{taskId}' AND [idSectors] = '{sectorId}' AND [done] = 0 AND deletedAt IS NULL";
                List<IdOnlyDto> openRows = _repository.QueryCustom<IdOnlyDto>(checkOpenSql).ToList();
                if (openRows.Count > 0)
                    return "-4";

                // This update has to run before the dependency walk. The walk reads done flags
                // from TaskManagementSectors, so this sector must already count as done when its
                // dependents check their main sectors.
                string updateSql = $@"SET DATEFORMAT ymd UPDATE [TaskManagementSectors] SET [done] = '1', [isAvailable] = '0', updatedAt = '{DateTimeHelper.DateTimeToString(DateTime.Now)}' WHERE [idTaskManagement] = '{taskId}' AND [idSectors] = '{sectorId}'";
                int result = _repository.ExecuteCustom(updateSql);

                // Only a negative result counts as failure; zero rows matched still goes on to the
                // dependency walk.
                if (result < 0)
                    return "-1";

                // Each row names a secondary sector that waits on the sector just finished.
                string dependentSql = $"Select idSectorsSecondary FROM SectorsDependent WHERE  idSectorsMain = '{sectorId}' AND deletedAt IS NULL";
                List<SectorsDependentRow> dependentSectors = _repository.QueryCustom<SectorsDependentRow>(dependentSql).ToList();

                foreach (SectorsDependentRow dependent in dependentSectors)
                {
                    string enabledById = dependent.IdSectorsSecondary.ToString();
                    // A secondary sector may wait on several main sectors. It is made available
                    // only when every one of them is done for this task.
                    string masterSql = $"SET DATEFORMAT ymd SELECT [idSectorsMain] FROM SectorsDependent  WHERE [idSectorsSecondary] = '{enabledById}' AND deletedAt IS NULL";
                    List<SectorsDependentMainRow> masterRows = _repository.QueryCustom<SectorsDependentMainRow>(masterSql).ToList();

                    // Example: finishing A, where B depends on both A and C. A already counts as
                    // done from the update above. If C has no link row for this task, or its first
                    // row has done false, the inner loop breaks and B stays unavailable. Finishing
                    // C later repeats this check from C's side and then enables B.
                    bool allMastersDone = true;
                    foreach (SectorsDependentMainRow card in masterRows)
                    {
                        string statusSql = $@"SET DATEFORMAT ymd SELECT [done] FROM [TaskManagementSectors] WHERE  [idTaskManagement] = '{taskId}' AND [idSectors] = '{card.IdSectorsMain}' AND deletedAt IS NULL";
                        List<DoneBitDto> statusRows = _repository.QueryCustom<DoneBitDto>(statusSql).ToList();
                        // A main sector with no link to this task blocks the dependent, as does
                        // one not yet done. Only the first returned row is read.
                        if (statusRows.Count == 0)
                        {
                            allMastersDone = false;
                            break;
                        }
                        else
                        {
                            bool row = statusRows[0].Done;
                            if (!row)
                            {
                                allMastersDone = false;
                                break;
                            }
                        }
                    }

                    if (allMastersDone)
                    {
                        // Makes the dependent sector available for this task without touching its
                        // done flag; the command result is not checked.
                        string availableSql = $"SET DATEFORMAT ymd UPDATE [TaskManagementSectors] SET updatedAt = '{DateTimeHelper.DateTimeToString(DateTime.Now)}', [isAvailable] = '1' WHERE [idTaskManagement] = '{taskId}' AND [idSectors] = '{enabledById}' ";
                        _repository.ExecuteCustom(availableSql);
                    }
                }

                return dependentSectors.Count > 0 ? "2" : "1";
            }
            catch (Exception e)
            {
                // Exceptions from any step are logged under the method name and turned into "-3".
                AppLog.Log.Error("FinishTaskManagementSectors", e);
                return "-3";
            }
        }

        /// <summary>
        /// Closes one movement: it writes endDate, updatedAt, done = 1, the finishing employee and
        /// the onBreak flag. It returns "0" for any non-negative result, including zero rows
        /// matched, and "-1" for a negative one. It returns "-3" after logging an exception.
        /// </summary>
        public string UpdateTaskManagementEmployeesOrMachinesMovementsDone(Guid idTaskManagementEmployeesOrMachinesMovements, Guid idEmployeesThatFinished, DateTime endDate, bool onBreak)
        {
            try
            {
                string sql = $"SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET endDate = '{DateTimeHelper.DateTimeToString(endDate)}', updatedAt = '{DateTimeHelper.DateTimeToString(DateTime.Now)}', done = '1', idEmployeesThatFinished = '{idEmployeesThatFinished}', onBreak = '{Conversions.BoolToInt(onBreak)}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{idTaskManagementEmployeesOrMachinesMovements}'";
                int result = _repository.ExecuteCustom(sql);

                return result >= 0 ? "0" : "-1";
            }
            catch (Exception e)
            {
                AppLog.Log.Error("UpdateTaskManagementEmployeesOrMachinesMovementsDone", e);
                return "-3";
            }
        }

        /// <summary>
        /// Returns clock movements in Moviments whose workCode equals a live task's code, for the
        /// listed employees within the inclusive window. Only non-ignored movements of enabled
        /// employees with typeOfApproval 0, 3 or 4 count. A null or empty list returns an empty
        /// list. Rows are ordered by employee number, then date.
        /// </summary>
        public List<TaskManagementMovementRawDto> GetTaskManagementMovements(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return new List<TaskManagementMovementRawDto>();

            string strIdEmployees = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);

            string sql = $@"SET DATEFORMAT ymd
            SELECT e.number AS Number, e.name AS Name, m.date AS Date, m.workCode AS WorkCode, m.idMoviments AS IdMoviments, e.idEmployees AS IdEmployees, tm.name AS Task, m.approved AS Approved, m.device AS Device, m.idUser AS IdUser
            FROM Moviments m, Employees e, TaskManagement tm
            WHERE m.deletedAt IS NULL AND e.deletedAt IS NULL AND tm.deletedAt IS NULL
            AND m.idEmployee = e.idEmployees AND m.ignored = 0 AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4) 
            AND m.workCode = tm.code
            AND m.idEmployee in ({strIdEmployees}) AND m.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
            ORDER BY e.number, m.date ";

            return _repository.QueryCustom<TaskManagementMovementRawDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the task clock movements of one employee in the inclusive window, with the task
        /// name, oldest first. Workcodes '0' through '10' are excluded, and the rest must equal a
        /// live task's code. Movements must be time movements, not ignored, with approved NULL or
        /// 'True', and approvedBySuperior = 1. The joins to MovimentsType, devices and department
        /// return no columns; they only require those rows to exist. All of them except devices
        /// must also not be soft-deleted.
        /// </summary>
        public List<TaskManagementWorkCodeMovementGridRowDto> GetEmployeeWorkCodeMovementsFromInterval(Guid idEmployee, DateTime startDate, DateTime endDate)
        {
            string employeeId = idEmployee.ToString();
            string start = DateTimeHelper.DateTimeToString(startDate);
            string end = DateTimeHelper.DateTimeToString(endDate);

            string sql = $@"SET DATEFORMAT ymd 
            SELECT m.date AS Date, tm.name AS TaskName
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep, TaskManagement tm
            WHERE m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.idEmployee = '{employeeId}' AND e.idEmployees = '{employeeId}' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '{start}' AND '{end}' 
            AND m.workcode <> '0' AND m.workcode <> '1' AND m.workcode <> '2' AND m.workcode <> '3' AND m.workcode <> '4' AND m.workcode <> '5' AND m.workcode <> '6' AND m.workcode <> '7' AND m.workcode <> '8' AND m.workcode <> '9' AND m.workcode <> '10' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND tm.code = m.workCode
            ORDER BY m.date ASC";

            return _repository.QueryCustom<TaskManagementWorkCodeMovementGridRowDto>(sql).ToList();
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. Example: O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlEsc(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated id list given as a string into Guids and rebuilds the list with
        /// DomainLogicHelper.ListGuidToStringSql. Blank items are skipped. An item that is not a
        /// Guid, or a list with nothing left, throws ArgumentException naming inClause. Example:
        /// "'x', , 'y'" with x and y valid Guids yields two ids, while "'x', abc" throws.
        /// </summary>
        private static string GuidInClause(string inClause)
        {
            List<Guid> ids = new List<Guid>();
            foreach (string item in (inClause ?? string.Empty).Split(','))
            {
                // Trims spaces, then the quotes at both ends, then any spaces that sat inside the
                // quotes. Example: " ' g ' " becomes "' g '", then " g ", then "g".
                string value = item.Trim().Trim('\'').Trim();
                if (value.Length == 0)
                    continue;
                if (!Guid.TryParse(value, out Guid id))
                    throw new ArgumentException("Invalid identifier list.", nameof(inClause));
                ids.Add(id);
            }
            // Input such as ", ," would otherwise produce an empty IN () list.
            if (ids.Count == 0)
                throw new ArgumentException("Invalid identifier list.", nameof(inClause));
            return DomainLogicHelper.ListGuidToStringSql(ids);
        }

        /// <summary>
        /// Returns one row per task-sector link with that link's total minutes; an empty sector
        /// list or "-1" means all sectors. The date window only limits which movements are summed
        /// inside the subquery, not which links are listed. A link with no movements in the window
        /// therefore still appears, with 0 minutes. justNotCompleted keeps only links that are not
        /// done and still available. The employee, machine, Total, Cost and NumberOfTasks columns
        /// are fixed empty or zero values that fill out SectorTimeSummaryRowDto.
        /// </summary>
        public List<SectorTimeSummaryRowDto> GetSectorTimeSummary(string sectorIdInClause, DateTime startDate, DateTime endDate, bool justNotCompleted)
        {
            string sectorClause = string.IsNullOrEmpty(sectorIdInClause) || sectorIdInClause == "-1" ? "" : $"AND tms.idSectors in ({GuidInClause(sectorIdInClause)})";
            string taskClause = justNotCompleted ? "AND tms.done = 0 AND tms.isAvailable = 1" : "";
            string start = DateTimeHelper.DateTimeToString(startDate);
            string end = DateTimeHelper.DateTimeToString(endDate);
            string dateClause = $"AND tmm.deletedAt IS NULL AND tmm.startDate BETWEEN '{start}' AND '{end}'";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT tm.code as TaskCode, tm.name as Task, s.name as Sector, s.number as SectorNumber, 0 as EmployeeNumber, '' as Employee, '' as Machine, '' as MachineCode, tms.done as Done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors {dateClause}), 0) as TotalMinutes, '' as Total, CAST(0 as decimal(18,2)) as Cost, 0 as NumberOfTasks, tms.idSectors as IdSectors
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors {sectorClause} {taskClause}
            ORDER BY TaskCode, SectorNumber";

            return _repository.QueryCustom<SectorTimeSummaryRowDto>(sql).ToList();
        }

        /// <summary>
        /// Uses the same row shape and sector handling as GetSectorTimeSummary, but with no date
        /// window and no done filter. It lists every task-sector link in the chosen sectors with
        /// all-time minutes.
        /// </summary>
        public List<SectorTimeSummaryRowDto> GetTasksInProgressBySectors(string sectorIdInClause)
        {
            string sectorClause = string.IsNullOrEmpty(sectorIdInClause) || sectorIdInClause == "-1" ? "" : $"AND tms.idSectors in ({GuidInClause(sectorIdInClause)})";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT tm.code as TaskCode, tm.name as Task, s.name as Sector, s.number as SectorNumber, 0 as EmployeeNumber, '' as Employee, '' as Machine, '' as MachineCode, tms.done as Done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors), 0) as TotalMinutes, '' as Total, CAST(0 as decimal(18,2)) as Cost, 0 as NumberOfTasks, tms.idSectors as IdSectors
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors {sectorClause}
            ORDER BY TaskCode, SectorNumber";

            return _repository.QueryCustom<SectorTimeSummaryRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the status of every sector of the listed tasks: availability, done flag and
        /// all-time minutes. It also gives the first start and last end of the task-sector's
        /// movements, which are NULL when there are none. Blank input returns an empty list before
        /// GuidInClause can throw.
        /// </summary>
        public List<TaskManagementSectorStatusRowDto> GetTaskManagementSectorStatusRows(string taskIdInClause)
        {
            if (string.IsNullOrWhiteSpace(taskIdInClause))
                return new List<TaskManagementSectorStatusRowDto>();

            string sql = $@"SET DATEFORMAT ymd 
            SELECT tms.idTaskManagementSectors as IdTaskManagementSectors, tm.idTaskManagement as IdTaskManagement, s.idSectors as IdSectors, tm.code as TaskCode, tm.name as TaskName, s.name as SectorName, s.number as SectorNumber, tms.isAvailable as IsAvailable, tms.done as Done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors), 0) as TotalMinutes, '' as Total, CAST(0 as decimal(18,2)) as Cost, (SELECT MIN(startDate) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as StartDate, (SELECT MAX(endDate) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as EndDate
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL 
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors AND tm.idTaskManagement in ({GuidInClause(taskIdInClause)})
            ORDER BY tm.code, s.number ";

            return _repository.QueryCustom<TaskManagementSectorStatusRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns movement detail rows in the inclusive start-date window; here the alias tm is
        /// the movements table and ts the task. An empty sector or task list means no filter.
        /// Unlike the summary queries, "-1" is not treated as all and would reach GuidInClause and
        /// throw. onlyOpen keeps movements not done. LEFT JOINs keep a movement whose task, sector,
        /// machine or employees are deleted or absent, with NULL names.
        /// </summary>
        public List<TaskSectorMovementDetailRowDto> GetMovementsBySectorsAndTasks(string sectorIdInClause, string taskIdInClause, DateTime startDate, DateTime endDate, bool onlyOpen)
        {
            string sectorClause = string.IsNullOrEmpty(sectorIdInClause) ? "" : $" AND tm.idSectors in ({GuidInClause(sectorIdInClause)}) ";
            sectorClause += string.IsNullOrEmpty(taskIdInClause) ? "" : $" AND tm.idTaskManagement in ({GuidInClause(taskIdInClause)}) ";
            sectorClause += onlyOpen ? " AND tm.done = 0 " : "";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagementEmployeesOrMachinesMovements as IdTaskManagementEmployeesOrMachinesMovements, 
                   tm.idTaskManagement as IdTaskManagement, 
                   ts.name as TaskName, 
                   tm.idSectors as IdSectors, 
                   st.name as SectorName, 
                   tm.idMachines as IdMachines,
                   ma.name as MachineName,
                   tm.idEmployees as IdEmployees,
                   em.name as EmployeeName,
                   tm.startDate as StartDate,
                   tm.endDate as EndDate, ISNULL(convert(varchar, tm.endDate - tm.startDate, 8), '00:00:00') as Duration,
                   tm.done as TaskEnded, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished, tm.approved as Approved, 
                   ts.code as TaskCode
            FROM TaskManagementEmployeesOrMachinesMovements tm
			LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tm.idTaskManagement = ts.idTaskManagement
			LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tm.idSectors = st.idSectors 
			LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tm.idMachines = ma.idMachines
			LEFT JOIN Employees em ON em.deletedAt IS NULL AND tm.idEmployees = em.idEmployees
			LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tm.idEmployeesThatStarted = em2.idEmployees
			LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tm.idEmployeesThatFinished = em3.idEmployees
            WHERE tm.deletedAt IS NULL AND tm.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}'
            {sectorClause}
            ORDER BY tm.startDate ";

            return _repository.QueryCustom<TaskSectorMovementDetailRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the sectors of a task where the user may record movements. With
        /// allSectorsAvailable, every sector linked to the task is returned. Otherwise only the
        /// sectors also linked to the user through UsersSectors are returned. Both branches order
        /// by orderSectors, then sector number.
        /// </summary>
        public List<SectorDto> GetSectorsForTaskMovement(Guid idTaskManagement, Guid idUsers, bool allSectorsAvailable)
        {
            string task = SqlEsc(idTaskManagement.ToString());
            string sql;

            if (allSectorsAvailable)
            {
                sql = $@"SET DATEFORMAT ymd 
            SELECT s.idSectors as IdSectors, s.number as Number, s.name as Name, s.active as Active, s.lastSector as LastSector, s.codeEticadata as CodeEticadata
            FROM TaskManagementSectors tms
            INNER JOIN Sectors s ON s.deletedAt IS NULL AND tms.idSectors = s.idSectors
            WHERE tms.deletedAt IS NULL AND tms.idTaskManagement = '{task}'
            ORDER BY tms.orderSectors, s.number";
            }
            else
            {
                string user = SqlEsc(idUsers.ToString());
                sql = $@"SET DATEFORMAT ymd 
            SELECT s.idSectors as IdSectors, s.number as Number, s.name as Name, s.active as Active, s.lastSector as LastSector, s.codeEticadata as CodeEticadata
            FROM UsersSectors us
            INNER JOIN Sectors s ON s.deletedAt IS NULL AND us.deletedAt IS NULL AND us.idSectors = s.idSectors
            INNER JOIN TaskManagementSectors tms ON tms.deletedAt IS NULL AND tms.idSectors = s.idSectors
            WHERE us.idUsers = '{user}' AND tms.idTaskManagement = '{task}'
            ORDER BY tms.orderSectors, s.number";
            }

            return _repository.QueryCustom<SectorDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the active machines of the sector that have no open movement anywhere. The NOT
        /// IN subquery checks every task and sector, so a machine busy elsewhere is not offered.
        /// Rows are ordered by code.
        /// </summary>
        public List<MachineDto> GetMachinesBySectorAvailableForMovement(Guid idSectors)
        {
            string sectorId = SqlEsc(idSectors.ToString());
            string sql = $@"SET DATEFORMAT ymd 
            SELECT m.idMachines as IdMachines, m.code as Code, m.name as Name, m.canWorkWithoutEmployee as CanWorkWithoutEmployee
            FROM Machines m, SectorsMachines sm 
            WHERE m.deletedAt IS NULL AND sm.deletedAt IS NULL AND m.active = 1 AND m.idMachines = sm.idMachines AND sm.idSectors = '{sectorId}' 
            AND m.idMachines NOT IN (SELECT idMachines FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAt IS NULL AND t.idMachines = m.idMachines AND t.done = 0)
            ORDER BY m.code";

            return _repository.QueryCustom<MachineDto>(sql).ToList();
        }

        /// <summary>
        /// Returns active tasks that still have an unfinished link to this sector, by name.
        /// isAvailable is not checked, so tasks whose link is still waiting on other sectors are
        /// listed too.
        /// </summary>
        public List<TaskManagementDto> GetTasksInSectorForAddMovements(Guid idSectors)
        {
            string sectorId = SqlEsc(idSectors.ToString());
            string sql = $@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagement as IdTaskManagement, tm.code as Code, tm.name as Name
            FROM TaskManagementSectors tms
            INNER JOIN TaskManagement tm ON tm.deletedAt IS NULL AND tm.idTaskManagement = tms.idTaskManagement
            WHERE tms.deletedAt IS NULL AND tm.active = 1 AND tms.done = 0 AND tms.idSectors = '{sectorId}'
            ORDER BY tm.name ASC";

            return _repository.QueryCustom<TaskManagementDto>(sql).ToList();
        }

        /// <summary>
        /// Returns employees who can be picked for a new movement in the sector. Each must be
        /// enabled, have typeOfApproval 0, 3 or 4, and not be the employee whose id is held in
        /// systemUserEmployee. They must also either have no user, have a user allowed all sectors,
        /// or have a user assigned to this sector. DISTINCT removes the repeats that several
        /// matching user rows would produce through the LEFT JOIN. onlyIsData narrows the result to
        /// onlyDataEmployeeId.
        /// </summary>
        public List<TaskMovementEmployeePickDto> GetEmployeesForSectorMovementAdd(Guid idSectors, string departmentIdInClause, bool isAdmin, bool onlyIsData, Guid onlyDataEmployeeId, bool excludeUsersNotAppearOnSectorsAddMovements = false)
        {
            string sectorId = SqlEsc(idSectors.ToString());
            string systemUserEmployee = "2f890c23-f934-4b95-ad6d-8a7cbda52b22";
            // Admins ignore departmentIdInClause entirely, and a non-admin with a blank list is
            // not scoped by department.
            string scopeClause = !isAdmin && !string.IsNullOrWhiteSpace(departmentIdInClause)
                ? $" AND e.idDepartment IN ({GuidInClause(departmentIdInClause)}) "
                : "";
            string onlyDataClause = onlyIsData
                ? $" AND e.idEmployees = '{SqlEsc(onlyDataEmployeeId.ToString())}' "
                : "";
            // When set, employees whose user has notAppearOnSectorsAddMovements set are dropped.
            // Employees without a user always stay.
            string appearOnSectorsFilter = excludeUsersNotAppearOnSectorsAddMovements
                ? " AND (u.idUsers IS NULL OR ISNULL(u.notAppearOnSectorsAddMovements, 0) = 0) "
                : string.Empty;

            string sql = $@"SET DATEFORMAT ymd 
            SELECT DISTINCT e.idEmployees as IdEmployees, e.number as Number, e.name as Name
            FROM Employees e
            LEFT JOIN Users u ON u.deletedAt IS NULL AND u.idEmployees = e.idEmployees
            WHERE e.deletedAt IS NULL AND e.idEmployees <> '{systemUserEmployee}' AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4)
            {onlyDataClause}{scopeClause}{appearOnSectorsFilter}
            AND (
                u.idUsers IS NULL 
                OR ISNULL(u.allSectorsAvailable, 0) = 1 
                OR u.idUsers IN (SELECT us.idUsers FROM UsersSectors us WHERE us.deletedAt IS NULL AND us.idSectors = '{sectorId}')
            )
            ORDER BY e.number";

            return _repository.QueryCustom<TaskMovementEmployeePickDto>(sql).ToList();
        }

        /// <summary>
        /// Returns active tasks with no machine (idMachine IS NULL) and a live profile.
        /// HasTasksToApprove is set when any started movement of the task is unapproved, and those
        /// tasks sort first, then by code. The inner join to CostCenter requires a cost-centre row
        /// but does not check its deletedAt. showAll skips the approval filter. Otherwise only
        /// tasks with at least one started movement whose approved equals showApproved are kept.
        /// </summary>
        public List<TaskManagementValidationSheetRowDto> GetTaskManagementValidationSheetRows(bool showApproved, bool showAll)
        {
            string approvedFilter = "";
            if (!showAll)
            {
                int approvedValue = showApproved ? 1 : 0;
                approvedFilter = $"AND tm.idTaskManagement IN (SELECT DISTINCT t.idTaskManagement FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAt IS NULL AND t.startDate IS NOT NULL AND t.approved = {approvedValue})";
            }

            string sql = $@"SET DATEFORMAT ymd 
SELECT tm.idTaskManagement AS IdTaskManagement, tm.code AS Code, tm.codeAuxiliar AS CodeAuxiliar, tm.name AS Name, tm.nameDevice AS NameDevice,
tmp.name AS ProfileName, tm.active AS Active,
CAST(CASE WHEN EXISTS (SELECT t.idTaskManagement FROM TaskManagementEmployeesOrMachinesMovements t WHERE t.deletedAt IS NULL AND t.startDate IS NOT NULL AND t.approved = 0 AND t.idTaskManagement = tm.idTaskManagement) THEN 1 ELSE 0 END AS bit) AS HasTasksToApprove
FROM TaskManagement tm
INNER JOIN TaskManagementProfile tmp ON tmp.deletedAt IS NULL AND tm.idTaskManagementProfile = tmp.idTaskManagementProfile
INNER JOIN CostCenter cc ON cc.idCostCenter = tm.idCostCenter
WHERE tm.deletedAt IS NULL AND tmp.deletedAt IS NULL AND tm.idMachine IS NULL AND tm.active = 1
{approvedFilter}
ORDER BY HasTasksToApprove DESC, tm.code ";

            return _repository.QueryCustom<TaskManagementValidationSheetRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the movements of one task in the window, each needing a live employee and a live
        /// starter through the inner joins. A row with no end date gets EndDate = StartDate. A row
        /// with no normal hours gets them computed and written back through
        /// UpdateTaskManagementMovementNormalHours, so reading this list can change the database.
        /// Each row then gets HH:mm strings for display.
        /// </summary>
        public List<TaskManagementValidationMovementRowDto> GetTaskManagementValidationMovements(Guid idTaskManagement, bool showApproved, bool showAll, DateTime startDate, DateTime endDate)
        {
            string taskId = SqlEsc(idTaskManagement.ToString());
            int approvedValue = showApproved ? 1 : 0;
            // showAll drops the filter; otherwise only movements whose approved equals
            // showApproved are kept.
            string approvedFilter = showAll ? string.Empty : $"AND tm.approved = {approvedValue}";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagementEmployeesOrMachinesMovements AS IdTaskManagementEmployeesOrMachinesMovements,
                   tm.idTaskManagement AS IdTaskManagement,
                   tm.idEmployees AS IdEmployees,
                   tm.idSectors AS IdSectors,
                   e.number AS Number,
                   e.name AS EmployeeName,
                   e2.name AS Employee,
                   tm.startDate AS StartDate,
                   tm.endDate AS EndDate,
                   tm.extraHours AS ExtraHours,
                   tm.breakHours AS BreakHours,
                   tm.driveHours AS DriveHours,
                   tm.observations AS Observations,
                   tm.approved AS Approved,
                   tm.normalHours AS NormalHours
            FROM TaskManagementEmployeesOrMachinesMovements tm
            INNER JOIN TaskManagement t ON t.deletedAt IS NULL AND tm.idTaskManagement = t.idTaskManagement
            INNER JOIN Sectors s ON s.deletedAt IS NULL AND tm.idSectors = s.idSectors
            INNER JOIN Employees e ON e.deletedAt IS NULL AND e.idEmployees = tm.idEmployees
            INNER JOIN Employees e2 ON e2.deletedAt IS NULL AND tm.idEmployeesThatStarted = e2.idEmployees
            WHERE tm.deletedAt IS NULL AND tm.startDate IS NOT NULL
            AND tm.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate))}'
            AND tm.idTaskManagement = '{taskId}'
            {approvedFilter}
            ORDER BY tm.startDate, t.code";

            List<TaskManagementValidationMovementRowDto> list = _repository.QueryCustom<TaskManagementValidationMovementRowDto>(sql).ToList();

            foreach (TaskManagementValidationMovementRowDto row in list)
            {
                // An unset EndDate is replaced by StartDate, so the duration below becomes zero
                // rather than a span back to year 1.
                if (row.EndDate == default)
                    row.EndDate = row.StartDate;

                // Normal hours are (end − start) − extra − break, where extra and break are
                // DateTimes whose time of day holds a duration. Example: 08:00 to 17:30 with extra
                // 01:00 and break 00:30 gives 9:30 − 1:00 − 0:30 = 8:00, which is stored as
                // 2000-01-01 08:00. A negative result is clamped to zero.
                if (row.NormalHours == default)
                {
                    var time = row.EndDate - row.StartDate;
                    time = time.Subtract(new TimeSpan(row.ExtraHours.Hour, row.ExtraHours.Minute, row.ExtraHours.Second));
                    time = time.Subtract(new TimeSpan(row.BreakHours.Hour, row.BreakHours.Minute, row.BreakHours.Second));
                    if (time.TotalHours < 0)
                        time = TimeSpan.Zero;
                    // Only the hours, minutes and seconds of the span are kept. They are placed on
                    // 2000-01-01, the date the inserts use for the other duration fields.
                    row.NormalHours = new DateTime(2000, 1, 1, time.Hours, time.Minutes, time.Seconds);
                    UpdateTaskManagementMovementNormalHours(row.IdTaskManagementEmployeesOrMachinesMovements, row.NormalHours);
                }

                row.StartTime = row.StartDate.ToString("HH:mm");
                row.EndTime = row.EndDate.ToString("HH:mm");
                row.NormalHoursTime = row.NormalHours.ToString("HH:mm");
                row.ExtraHoursTime = row.ExtraHours.ToString("HH:mm");
                row.BreakHoursTime = row.BreakHours.ToString("HH:mm");
                row.DriveHoursTime = row.DriveHours.ToString("HH:mm");
                // Rows with fewer than eight normal hours are flagged; exactly 08:00 is not.
                row.HighlightAsLowNormalHours = row.NormalHours.Hour < 8;
            }

            return list;
        }

        /// <summary>
        /// Builds an hours report for the listed tasks from four unioned row kinds sharing one
        /// column layout. They are: a task total (Task filled, Done from sendedEticadata), one row
        /// per task-sector (Sector filled), machine groupings with cost and employee groupings with
        /// cost. The SQL has no date condition; rows are filtered afterwards in memory. Blank input
        /// returns an empty list. The machine and employee parts inner-join both starter and
        /// finisher employees, so they only cover movements with a live finisher.
        /// </summary>
        public List<TaskHoursByTaskAndSectorRowDto> GetTaskHoursByTaskAndSectorRows(string taskIdInClause, DateTime startDate, DateTime endDate)
        {
            if (string.IsNullOrWhiteSpace(taskIdInClause))
                return new List<TaskHoursByTaskAndSectorRowDto>();

            // The same task clause is spliced into all four parts of the union.
            string taskClause = $"AND tm.idTaskManagement in ({GuidInClause(taskIdInClause)})";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT tm.idTaskManagement as IdTaskManagement, tm.code as TaskCode, tm.name as Task, '' as Sector, 0 as SectorNumber, 0 as EmployeeNumber, '' as Employee, '' as Machine, '' as MachineCode, CAST(tm.sendedEticadata as bit) as Done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as TotalMinutes, '' as Total, CAST(0 as decimal(18,2)) as Cost, MIN(tmm.startDate) as StartDate, MAX(tmm.endDate) as EndDate, '' as EmployeesThatStarted, '' as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement {taskClause}
            GROUP BY tm.idTaskManagement, tmm.idTaskManagement, tm.name, tm.code, tm.sendedEticadata
            UNION
            SELECT tm.idTaskManagement as IdTaskManagement, tm.code as TaskCode,'' as Task, s.name as Sector, s.number as SectorNumber, 0 as EmployeeNumber, '' as Employee, '' as Machine, '' as MachineCode, tms.done as Done, ISNULL((SELECT SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors), 0) as TotalMinutes, '' as Total, CAST(0 as decimal(18,2)) as Cost, (SELECT MIN(startDate) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as StartDate, (SELECT MAX(endDate) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = tms.idSectors) as EndDate, '' as EmployeesThatStarted, '' as EmployeesThatFinished
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors s
            WHERE tms.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL 
            AND tms.idTaskManagement = tm.idTaskManagement AND tms.idSectors = s.idSectors {taskClause}
            UNION
            SELECT tm.idTaskManagement as IdTaskManagement, tm.code as TaskCode,'' as Task, '' as Sector, s.number as SectorNumber, 0 as EmployeeNumber, '' as Employee, m.name as Machine, m.code as MachineCode, tmm.done as Done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as TotalMinutes, '' as Total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) / 60 * CAST(REPLACE(m.price, ',', '.') AS float) as decimal(10,2)) as Cost, MIN(tmm.startDate) as StartDate, MAX(tmm.endDate) as EndDate, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Machines m, Employees em2, Employees em3
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND m.deletedAt IS NULL AND em2.deletedAt IS NULL AND em3.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idEmployeesThatStarted = em2.idEmployees AND tmm.idEmployeesThatFinished = em3.idEmployees AND tmm.idMachines = m.idMachines {taskClause}
            GROUP BY tm.idTaskManagement, tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, m.code, m.name, m.price, tmm.done, em2.name, em3.name
            UNION
            SELECT tm.idTaskManagement as IdTaskManagement, tm.code as TaskCode, '' as Task, '' as Sector, s.number as SectorNumber, e.number as EmployeeNumber, e.name as Employee, '' as Machine, '' as MachineCode, tmm.done as Done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as TotalMinutes, '' as Total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0))as decimal) / 60 * CAST(REPLACE(e.price, ',', '.') AS float) as decimal(10,2)) as Cost, MIN(tmm.startDate) as StartDate, MAX(tmm.endDate) as EndDate, em2.name as EmployeesThatStarted, em3.name as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Employees e, Employees em2, Employees em3
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL AND em2.deletedAt IS NULL AND em3.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idEmployeesThatStarted = em2.idEmployees AND tmm.idEmployeesThatFinished = em3.idEmployees AND tmm.idEmployees = e.idEmployees {taskClause}
            GROUP BY tm.idTaskManagement, tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, e.number, e.name, e.price, tmm.done, em2.name, em3.name
            ORDER BY TaskCode, SectorNumber, MachineCode, EmployeeNumber";

            List<TaskHoursByTaskAndSectorRowDto> rows = _repository.QueryCustom<TaskHoursByTaskAndSectorRowDto>(sql).ToList();
            // Date filtering happens here, after the database call, by comparing each row's first
            // start and last end with the window.
            return FilterTaskHoursByTaskAndSectorRowsForDateRange(rows, startDate, endDate);
        }

        /// <summary>
        /// Keeps the rows whose movement span touches the requested window, as decided by
        /// RowOverlapsReportDateRange.
        /// </summary>
        private static List<TaskHoursByTaskAndSectorRowDto> FilterTaskHoursByTaskAndSectorRowsForDateRange(
            List<TaskHoursByTaskAndSectorRowDto> rows,
            DateTime startDate,
            DateTime endDate)
        {
            return rows.Where(row => RowOverlapsReportDateRange(row, startDate, endDate)).ToList();
        }

        /// <summary>
        /// A row is kept when its first start is on or before endDate and its last end is on or
        /// after startDate; a NULL end counts as the start. Example: for a window of 1–31 January,
        /// a row from 28 December to 2 January is kept, while one ending 31 December is dropped. A
        /// row with no StartDate is kept only when Sector is non-empty, which holds for the
        /// per-sector rows.
        /// </summary>
        private static bool RowOverlapsReportDateRange(TaskHoursByTaskAndSectorRowDto row, DateTime startDate, DateTime endDate)
        {
            if (row.StartDate == null)
                return !string.IsNullOrEmpty(row.Sector);

            DateTime movementStart = row.StartDate.Value;
            DateTime movementEnd = row.EndDate ?? row.StartDate.Value;
            return movementStart <= endDate && movementEnd >= startDate;
        }

        /// <summary>
        /// Returns employee minutes and cost per task and sector for movements starting in the
        /// inclusive window; an empty list means all employees. IdTaskManagement is filled with
        /// NEWID(), a fresh random value per row, not the task's id. Done is always 0.
        /// </summary>
        public List<TaskHoursByTaskAndSectorRowDto> GetEmployeeHoursBySectorRows(string employeeIdInClause, DateTime startDate, DateTime endDate)
        {
            string employeeClause = string.IsNullOrEmpty(employeeIdInClause) ? "" : $"AND tmm.idEmployees in ({GuidInClause(employeeIdInClause)})";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT CAST(NEWID() as uniqueidentifier) as IdTaskManagement, tm.code as TaskCode, tm.name as Task, s.name as Sector, s.number as SectorNumber, e.number as EmployeeNumber, e.name as Employee, '' as Machine, '' as MachineCode, CAST(0 as bit) as Done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as TotalMinutes, '' as Total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0))as decimal) / 60 * CAST(REPLACE(e.price, ',', '.') AS float) as decimal(10,2)) as Cost, MIN(tmm.startDate) as StartDate, MAX(tmm.endDate) as EndDate, '' as EmployeesThatStarted, '' as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Employees e
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idEmployees = e.idEmployees AND tmm.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' {employeeClause}
            GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, e.number, e.name, e.price
            ORDER BY TaskCode, SectorNumber";

            return _repository.QueryCustom<TaskHoursByTaskAndSectorRowDto>(sql).ToList();
        }

        /// <summary>
        /// Works like GetEmployeeHoursBySectorRows, but for machines. Grouping also by starter and
        /// finisher ids splits one machine's time in a task-sector into a row per starter/finisher
        /// pair. The names come from correlated subqueries.
        /// </summary>
        public List<TaskHoursByTaskAndSectorRowDto> GetMachineHoursBySectorRows(string machineIdInClause, DateTime startDate, DateTime endDate)
        {
            string machineClause = string.IsNullOrEmpty(machineIdInClause) ? "" : $"AND tmm.idMachines in ({GuidInClause(machineIdInClause)})";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT CAST(NEWID() as uniqueidentifier) as IdTaskManagement, tm.code as TaskCode, tm.name as Task, s.name as Sector, s.number as SectorNumber, 0 as EmployeeNumber, '' as Employee, m.name as Machine, m.code as MachineCode, CAST(0 as bit) as Done, SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) as TotalMinutes, '' as Total, CAST(CAST(SUM(ISNULL(DATEDIFF(minute, startDate, endDate), 0)) AS decimal) / 60 * CAST(REPLACE(m.price, ',', '.') AS float) as decimal(10,2)) as Cost, MIN(tmm.startDate) as StartDate, MAX(tmm.endDate) as EndDate, (SELECT name FROM Employees WHERE idEmployees = tmm.idEmployeesThatStarted) as EmployeesThatStarted, (SELECT name FROM Employees WHERE idEmployees = tmm.idEmployeesThatFinished) as EmployeesThatFinished
            FROM TaskManagementEmployeesOrMachinesMovements tmm, TaskManagement tm, Sectors s, Machines m
            WHERE tmm.deletedAt IS NULL AND tm.deletedAt IS NULL AND s.deletedAt IS NULL AND m.deletedAt IS NULL 
            AND tmm.idTaskManagement = tm.idTaskManagement AND tmm.idSectors = s.idSectors AND tmm.idMachines = m.idMachines AND tmm.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' {machineClause}
            GROUP BY tmm.idTaskManagement, tm.code, tm.name, s.number, s.name, m.code, m.name, m.price, tmm.idEmployeesThatStarted, tmm.idEmployeesThatFinished
            ORDER BY TaskCode, SectorNumber";

            return _repository.QueryCustom<TaskHoursByTaskAndSectorRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns timesheet rows for the listed tasks with movements starting in the inclusive
        /// window, oldest first. Day is startDate formatted dd-MM-yyyy by FORMAT. The movement's
        /// employee and its starter must both exist and be live. Blank input returns an empty list.
        /// </summary>
        public List<TaskManagementSheetMovementRowDto> GetSheetMovementsForTasks(string taskIdInClause, DateTime startDate, DateTime endDate)
        {
            if (string.IsNullOrWhiteSpace(taskIdInClause))
                return new List<TaskManagementSheetMovementRowDto>();

            string clause = $" AND tm.idTaskManagement in ({GuidInClause(taskIdInClause)})";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT t.code, t.codeAuxiliar, t.name, t.observations as TaskObservations, s.name as Sector, e.number, e.name as EmployeeName, e2.name as Employee, FORMAT(tm.startDate, 'dd-MM-yyyy') as Day, tm.startDate, tm.endDate, tm.extraHours, tm.breakHours, tm.driveHours, tm.observations, tm.normalHours, tm.approved,
            tm.idTaskManagementEmployeesOrMachinesMovements
            FROM TaskManagementEmployeesOrMachinesMovements tm, TaskManagement t, Sectors s, Employees e, Employees e2
            WHERE tm.deletedAt IS NULL AND t.deletedAt IS NULL AND s.deletedAt IS NULL AND e.deletedAt IS NULL AND e2.deletedAt IS NULL
            AND tm.idTaskManagement = t.idTaskManagement AND tm.idSectors = s.idSectors AND e.idEmployees = tm.idEmployees AND tm.idEmployeesThatStarted = e2.idEmployees 
            AND tm.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' {clause}
            ORDER BY tm.startDate, t.code ";

            return _repository.QueryCustom<TaskManagementSheetMovementRowDto>(sql).ToList();
        }

        /// <summary>
        /// Overwrites normalHours for one movement and stamps updatedAt.
        /// GetTaskManagementValidationMovements calls it for rows whose normal hours are unset.
        /// </summary>
        public int UpdateTaskManagementMovementNormalHours(Guid idMovement, DateTime normalHours)
        {
            string sql = $"SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET normalHours = '{DateTimeHelper.DateTimeToString(normalHours)}', updatedAt = '{DateTimeHelper.DateTimeToString(DateTime.Now)}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{idMovement}'";
            return _repository.ExecuteCustom(sql);
        }

        /// <summary>
        /// Saves an edited movement. A null endDate is stored as startDate, observations pass
        /// through SqlEsc, and approved goes through Conversions.BoolToInt.
        /// </summary>
        public int UpdateTaskManagementMovementValidation(Guid idMovement, DateTime startDate, DateTime? endDate, DateTime normalHours, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations, bool approved)
        {
            DateTime finalEndDate = endDate ?? startDate;
            string obs = SqlEsc(observations);
            string sql = $"SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET startDate = '{DateTimeHelper.DateTimeToString(startDate)}', endDate = '{DateTimeHelper.DateTimeToString(finalEndDate)}', normalHours = '{DateTimeHelper.DateTimeToString(normalHours)}', extraHours = '{DateTimeHelper.DateTimeToString(extraHours)}', breakHours = '{DateTimeHelper.DateTimeToString(breakHours)}', driveHours = '{DateTimeHelper.DateTimeToString(driveHours)}', observations = '{obs}', approved = '{Conversions.BoolToInt(approved)}', updatedAt = '{DateTimeHelper.DateTimeToString(DateTime.Now)}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{idMovement}'";
            return _repository.ExecuteCustom(sql);
        }

        /// <summary>
        /// Starts a movement under a new Guid with endDate equal to startDate, done and onBreak 0,
        /// and no finisher. Extra, break and drive hours are set to midnight on 2000-01-01, which
        /// the validation code turns into zero spans. A missing employee or machine is written as
        /// SQL NULL. Observations are stored as an empty string. Returns ExecuteCustom's result,
        /// not the new id.
        /// </summary>
        public int InsertOpenTaskManagementMovement(Guid idTaskManagement, Guid idSectors, Guid? idEmployees, Guid? idMachines, Guid idEmployeesThatStarted, DateTime startDate, bool approved)
        {
            Guid id = Guid.NewGuid();
            string employeesSql = idEmployees.HasValue ? $"'{idEmployees.Value}'" : "NULL";
            string machinesSql = idMachines.HasValue ? $"'{idMachines.Value}'" : "NULL";
            DateTime zero = new DateTime(2000, 1, 1, 0, 0, 0);
            string sql = $"SET DATEFORMAT ymd INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, idEmployees, idMachines, startDate, endDate, createdAt, done, idEmployeesThatStarted, idEmployeesThatFinished, onBreak, approved, extraHours, breakHours, driveHours, observations) Values ('{id}', '{idTaskManagement}', '{idSectors}', {employeesSql}, {machinesSql}, '{DateTimeHelper.DateTimeToString(startDate)}','{DateTimeHelper.DateTimeToString(startDate)}', '{DateTimeHelper.DateTimeToString(DateTime.Now)}', '0', '{idEmployeesThatStarted}', NULL, '0', '{Conversions.BoolToInt(approved)}', '{DateTimeHelper.DateTimeToString(zero)}', '{DateTimeHelper.DateTimeToString(zero)}', '{DateTimeHelper.DateTimeToString(zero)}', '')";
            return _repository.ExecuteCustom(sql);
        }

        /// <summary>
        /// Returns the serial number of a live device, or an empty string when nothing matches or
        /// the value is NULL.
        /// </summary>
        public string GetDeviceSerialNumber(Guid idDevice)
        {
            string sql = $"SELECT TOP 1 serialNumber FROM Devices WHERE deletedAt IS NULL AND idDevices = '{idDevice}'";
            return _repository.QueryScalar<string>(sql) ?? string.Empty;
        }

        /// <summary>
        /// Returns the live child tasks of a parent task, ordered by code.
        /// </summary>
        public List<TaskManagementChildSyncRowDto> GetTaskManagementChildrenForSync(Guid idParent)
        {
            string sql = $"SET DATEFORMAT ymd SELECT idTaskManagement as IdTaskManagement, code as Code, name as Name, nameDevice as NameDevice FROM TaskManagement WHERE deletedAt IS NULL AND idParent = '{idParent}' ORDER BY code";
            return _repository.QueryCustom<TaskManagementChildSyncRowDto>(sql).ToList();
        }

        /// <summary>
        /// Builds dashboard rows of three unioned kinds: Type 0 open movements, Type 1 movements
        /// closed while on break, and Type 2 open sector links of active tasks. Type 2 rows carry
        /// TotalMovs, the count of live movements in that task-sector. The sector list, with empty
        /// or "-1" meaning all, applies to every part, while employeeFilter applies only to the
        /// movement parts. Sorting is by Type, TaskCode, the StartDate text, then sector Number.
        /// GetMobileSectorMovementsGridRows repeats this query with extra columns, so a change here
        /// belongs there as well.
        /// </summary>
        public List<SectorDashboardMovementRowDto> GetSectorsTasksAndMovementsDashboardRows(string sectorIdInClause, bool showAllTasks, Guid idEmployees)
        {
            string sectorClause = string.IsNullOrEmpty(sectorIdInClause) || sectorIdInClause == "-1" ? "" : $" AND tms.idSectors in ({GuidInClause(sectorIdInClause)}) ";
            // Unless showAllTasks is set, a movement shows when it belongs to the employee, or
            // when it has no employee and was started by them.
            string employeeFilter = showAllTasks ? "" : $" AND (tms.idEmployees = '{idEmployees}' OR (tms.idEmployees IS NULL AND tms.idEmployeesThatStarted = '{idEmployees}')) ";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as Id, 
                    tms.idTaskManagement, 
                    ts.name as TaskName, 
                    tms.idSectors, 
                    st.name as SectorName, 
                    ISNULL(convert(nvarchar(36), tms.idMachines), '') as IdMachines,
                    ISNULL(ma.name, '') as MachineName,
                    ISNULL(convert(nvarchar(36), tms.idEmployees), '') as IdEmployees,
                    ISNULL(em.name, '') as EmployeeName,
                    convert(varchar, tms.startDate, 120) as StartDate, 
                    ISNULL(convert(varchar, tms.endDate, 120), '') as EndDate,
                    ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as Duration,
                    tms.done as TaskEnded,
                    0 as Type, 0 as Number, 0 as TotalMovs, ISNULL(em2.name, '') as EmployeesThatStarted, ISNULL(em3.name, '') as EmployeesThatFinished, 
                    ISNULL(ts.code, '') as TaskCode
            FROM TaskManagementEmployeesOrMachinesMovements tms
            LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tms.idTaskManagement = ts.idTaskManagement
            LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tms.idSectors = st.idSectors 
            LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tms.idMachines = ma.idMachines
            LEFT JOIN Employees em ON em.deletedAt IS NULL AND tms.idEmployees = em.idEmployees
            LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
            LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
            WHERE tms.deletedAt IS NULL AND tms.done = '0'
            {sectorClause} {employeeFilter}
            UNION 
            SELECT convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as Id, 
                    tms.idTaskManagement, 
                    ts.name as TaskName, 
                    tms.idSectors, 
                    st.name as SectorName, 
                    ISNULL(convert(nvarchar(36), tms.idMachines), '') as IdMachines,
                    ISNULL(ma.name, '') as MachineName,
                    ISNULL(convert(nvarchar(36), tms.idEmployees), '') as IdEmployees,
                    ISNULL(em.name, '') as EmployeeName,
                    convert(varchar, tms.startDate, 120) as StartDate, 
                    ISNULL(convert(varchar, tms.endDate, 120), '') as EndDate,
                    ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as Duration,
                    tms.done as TaskEnded,
                    1 as Type, 0 as Number, 0 as TotalMovs, ISNULL(em2.name, '') as EmployeesThatStarted, ISNULL(em3.name, '') as EmployeesThatFinished, 
                    ISNULL(ts.code, '') as TaskCode
            FROM TaskManagementEmployeesOrMachinesMovements tms
            LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tms.idTaskManagement = ts.idTaskManagement
            LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tms.idSectors = st.idSectors 
            LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tms.idMachines = ma.idMachines
            LEFT JOIN Employees em ON em.deletedAt IS NULL AND tms.idEmployees = em.idEmployees
            LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
            LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
            WHERE tms.deletedAt IS NULL AND tms.done = '1' AND tms.onBreak = '1'
            {sectorClause} {employeeFilter}
            UNION 
            SELECT convert(nvarchar(36), tms.idTaskManagementSectors) as Id, 
            tm.idTaskManagement, 
            tm.name as TaskName, 
            tms.idSectors, 
            st.name as SectorName, 
            '' as IdMachines, 
            '' as MachineName, 
            '' as IdEmployees, '' as EmployeeName,  
            '' as StartDate,
            '' as EndDate, 
            '' as Duration,
            tms.done as TaskEnded,
            2 as Type,
            st.number as Number,
            (SELECT COUNT(*) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.deletedAt IS NULL AND tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = st.idSectors) as TotalMovs,
            '' as EmployeesThatStarted, '' as EmployeesThatFinished, 
            ISNULL(tm.code, '') as TaskCode
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors st
            WHERE tms.deletedAt IS NULL AND st.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND tm.idTaskManagement = tms.idTaskManagement AND st.idSectors = tms.idSectors
            AND tm.active = 1 AND tms.done = 0
            {sectorClause}
            ORDER BY Type, TaskCode, StartDate, Number";

            return _repository.QueryCustom<SectorDashboardMovementRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns true when the employee already has an open movement in this task-sector.
        /// </summary>
        public bool HasOpenEmployeeMovementForTaskSector(Guid idEmployees, Guid idTaskManagement, Guid idSectors)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT TOP 1 idTaskManagementEmployeesOrMachinesMovements AS Id FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = 0 AND idEmployees = '{idEmployees}' AND idTaskManagement = '{idTaskManagement}' AND idSectors = '{idSectors}'";
            return _repository.QueryCustom<DashboardIdOnlyDto>(sql).Any();
        }

        /// <summary>
        /// Does the same check for a machine.
        /// </summary>
        public bool HasOpenMachineMovementForTaskSector(Guid idMachines, Guid idTaskManagement, Guid idSectors)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT TOP 1 idTaskManagementEmployeesOrMachinesMovements AS Id FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = 0 AND idMachines = '{idMachines}' AND idTaskManagement = '{idTaskManagement}' AND idSectors = '{idSectors}'";
            return _repository.QueryCustom<DashboardIdOnlyDto>(sql).Any();
        }

        /// <summary>
        /// Returns the machine movements in this task-sector that were closed with onBreak set and
        /// finished by the given employee, with each machine's canWorkWithoutEmployee flag. The
        /// batch embeds no dates, so it carries no SET DATEFORMAT.
        /// </summary>
        public List<MachineOnBreakRowDto> GetMachinesOnBreakByEmployee(Guid idEmployees, Guid idTaskManagement, Guid idSectors)
        {
            string sql = $@"SELECT t.idTaskManagementEmployeesOrMachinesMovements as IdTaskManagementEmployeesOrMachinesMovements, t.idMachines as IdMachines, m.canWorkWithoutEmployee as CanWorkWithoutEmployee 
            FROM TaskManagementEmployeesOrMachinesMovements t, Machines m 
            WHERE t.deletedAt IS NULL AND m.deletedAt IS NULL AND t.idMachines = m.idMachines
            AND t.done = '1' AND t.onBreak = '1' AND t.idMachines IS NOT NULL 
            AND t.idEmployeesThatFinished = '{idEmployees}' AND t.idSectors = '{idSectors}' AND t.idTaskManagement = '{idTaskManagement}'";

            return _repository.QueryCustom<MachineOnBreakRowDto>(sql).ToList();
        }

        /// <summary>
        /// Returns open movements in this task-sector started by the employee on machines with
        /// canWorkWithoutEmployee = 0. Its filter matches the extra OR branch in
        /// CloseTaskManagementMovementForDashboard, so it lists what a close by that employee would
        /// also close.
        /// </summary>
        public List<TaskManagementEmployeeOrMachineMovementDto> GetMachinesStartedByEmployee(Guid idEmployees, Guid idTaskManagement, Guid idSectors)
        {
            string sql = $@"SET DATEFORMAT ymd SELECT * FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = '0' AND idMachines IS NOT NULL AND idEmployeesThatStarted = '{idEmployees}' AND idSectors = '{idSectors}' AND idTaskManagement = '{idTaskManagement}' AND idMachines in (SELECT idMachines FROM Machines WHERE deletedAt IS NULL AND canWorkWithoutEmployee = '0')";
            return _repository.QueryCustom<TaskManagementEmployeeOrMachineMovementDto>(sql).ToList();
        }

        /// <summary>
        /// Performs the same insert as InsertOpenTaskManagementMovement, except that observations
        /// pass through SqlEsc instead of being stored empty.
        /// </summary>
        public int InsertOpenTaskManagementMovementWithObservations(Guid idTaskManagement, Guid idSectors, Guid? idEmployees, Guid? idMachines, Guid idEmployeesThatStarted, DateTime startDate, bool approved, string observations)
        {
            Guid id = Guid.NewGuid();
            string employeesSql = idEmployees.HasValue ? $"'{idEmployees.Value}'" : "NULL";
            string machinesSql = idMachines.HasValue ? $"'{idMachines.Value}'" : "NULL";
            DateTime zero = new DateTime(2000, 1, 1, 0, 0, 0);
            string obs = SqlEsc(observations);
            string sql = $"SET DATEFORMAT ymd INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, idEmployees, idMachines, startDate, endDate, createdAt, done, idEmployeesThatStarted, idEmployeesThatFinished, onBreak, approved, extraHours, breakHours, driveHours, observations) Values ('{id}', '{idTaskManagement}', '{idSectors}', {employeesSql}, {machinesSql}, '{DateTimeHelper.DateTimeToString(startDate)}','{DateTimeHelper.DateTimeToString(startDate)}', '{DateTimeHelper.DateTimeToString(DateTime.Now)}', '0', '{idEmployeesThatStarted}', NULL, '0', '{Conversions.BoolToInt(approved)}', '{DateTimeHelper.DateTimeToString(zero)}', '{DateTimeHelper.DateTimeToString(zero)}', '{DateTimeHelper.DateTimeToString(zero)}', '{obs}')";
            return _repository.ExecuteCustom(sql);
        }

        /// <summary>
        /// Closes one movement with its end date, finisher, onBreak and approved values. When
        /// idEmployees is given, the OR branch also closes every open movement in the same
        /// task-sector that this employee started on a machine with canWorkWithoutEmployee = 0. It
        /// returns "0" for any non-negative result and "-1" for a negative one. It returns "-3"
        /// after logging an exception.
        /// </summary>
        public string CloseTaskManagementMovementForDashboard(Guid idTaskManagementEmployeesOrMachinesMovements, Guid? idEmployees, Guid idTaskManagement, Guid idSectors, Guid idEmployeesThatFinished, DateTime endDate, bool onBreak, bool approved)
        {
            try
            {
                string multipleMovements = idEmployees.HasValue
                    ? $"OR (idMachines in (SELECT idMachines FROM Machines WHERE deletedAt IS NULL AND canWorkWithoutEmployee = '0') AND idEmployeesThatStarted = '{idEmployees.Value}' AND done = '0' AND idSectors = '{idSectors}' AND idTaskManagement = '{idTaskManagement}')"
                    : "";
                string sql = $@"SET DATEFORMAT ymd UPDATE TaskManagementEmployeesOrMachinesMovements SET endDate = '{DateTimeHelper.DateTimeToString(endDate)}', updatedAt = '{DateTimeHelper.DateTimeToString(DateTime.Now)}', done = '1', idEmployeesThatFinished = '{idEmployeesThatFinished}', onBreak = '{Conversions.BoolToInt(onBreak)}', approved = '{Conversions.BoolToInt(approved)}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{idTaskManagementEmployeesOrMachinesMovements}' {multipleMovements}";
                return _repository.ExecuteCustom(sql) >= 0 ? "0" : "-1";
            }
            catch (Exception e)
            {
                AppLog.Log.Error("CloseTaskManagementMovementForDashboard", e);
                return "-3";
            }
        }

        /// <summary>
        /// Sets or clears onBreak on one movement. SET DATEFORMAT is prefixed here at the call
        /// rather than inside the text.
        /// </summary>
        public int UpdateTaskManagementMovementOnBreak(Guid idMovement, bool onBreak)
        {
            string sql = $"UPDATE TaskManagementEmployeesOrMachinesMovements SET onBreak = '{Conversions.BoolToInt(onBreak)}', updatedAt = '{DateTimeHelper.DateTimeToString(DateTime.Now)}' WHERE idTaskManagementEmployeesOrMachinesMovements = '{idMovement}'";
            return _repository.ExecuteCustom($"SET DATEFORMAT ymd " + sql);
        }

        /// <summary>
        /// Finds the employee for a task-management login by number and password. A blank number
        /// returns null without querying, and a null password is compared as an empty string. The
        /// trimmed number is matched as text against number or deviceNumber. If it matches
        /// different employees in each column, ORDER BY ranks the number match first and TOP 1
        /// takes it. Only enabled, live employees with typeOfApproval 0, 3 or 4 qualify. IdUsers
        /// comes from an active user of the employee, or from the constant in ISNULL when there is
        /// none.
        /// </summary>
        public TaskManagementEmployeeSessionLookupDto GetEmployeeByNumberAndPasswordForTaskManagement(string number, string password)
        {
            if (string.IsNullOrWhiteSpace(number))
                return null;

            string safeNumber = SqlEsc(number.Trim());
            string safePassword = SqlEsc(password ?? string.Empty);
            string sql = $@"
SET DATEFORMAT ymd;
SELECT TOP 1
    e.idEmployees AS IdEmployees,
    e.name AS Name,
    e.number AS Number,
    ISNULL(u.idUsers, '00000000-0000-0000-0000-000000000000') AS IdUsers
FROM Employees e
LEFT JOIN Users u ON u.deletedAt IS NULL AND u.idEmployees = e.idEmployees AND u.active = 1
WHERE e.deletedAt IS NULL
  AND e.enable = 1
  AND e.typeOfApproval IN (0, 3, 4)
  AND e.password = '{safePassword}'
  AND (CONVERT(nvarchar(50), e.number) = '{safeNumber}' OR CONVERT(nvarchar(50), e.deviceNumber) = '{safeNumber}')
ORDER BY CASE WHEN CONVERT(nvarchar(50), e.number) = '{safeNumber}' THEN 0 ELSE 1 END";

            return _repository.QueryCustom<TaskManagementEmployeeSessionLookupDto>(sql).FirstOrDefault();
        }

        /// <summary>
        /// Finds the employee for a card login: an enabled, live employee with typeOfApproval 0, 3
        /// or 4, linked through a live EmployeesRfidCards row to a live RfidCards row with that
        /// number. Blank input returns null. With no ORDER BY, which row TOP 1 returns is not fixed
        /// when several employees share the card.
        /// </summary>
        public TaskManagementEmployeeSessionLookupDto GetEmployeeByCardNumberForTaskManagement(string cardNumber)
        {
            if (string.IsNullOrWhiteSpace(cardNumber))
                return null;

            string safeCard = SqlEsc(cardNumber.Trim());
            string sql = $@"
SET DATEFORMAT ymd;
SELECT TOP 1
    e.idEmployees AS IdEmployees,
    e.name AS Name,
    e.number AS Number,
    ISNULL(u.idUsers, '00000000-0000-0000-0000-000000000000') AS IdUsers
FROM Employees e
INNER JOIN EmployeesRfidCards erc ON e.idEmployees = erc.idEmployees AND erc.deletedAt IS NULL
INNER JOIN RfidCards r ON erc.idRfidCards = r.idRfidCards AND r.deletedAt IS NULL
LEFT JOIN Users u ON u.deletedAt IS NULL AND u.idEmployees = e.idEmployees AND u.active = 1
WHERE e.deletedAt IS NULL
  AND e.enable = 1
  AND e.typeOfApproval IN (0, 3, 4)
  AND r.number = '{safeCard}'";

            return _repository.QueryCustom<TaskManagementEmployeeSessionLookupDto>(sql).FirstOrDefault();
        }

        /// <summary>
        /// Runs the same three-part query, filters and ordering as
        /// GetSectorsTasksAndMovementsDashboardRows. It adds the starter's id and the icon names of
        /// task and machine. Type 2 rows carry only the task icon.
        /// </summary>
        public List<MobileSectorMovementGridRowDto> GetMobileSectorMovementsGridRows(string sectorIdInClause, bool showAllTasks, Guid idEmployees)
        {
            string sectorClause = string.IsNullOrEmpty(sectorIdInClause) || sectorIdInClause == "-1" ? "" : $" AND tms.idSectors in ({GuidInClause(sectorIdInClause)}) ";
            string employeeFilter = showAllTasks ? "" : $" AND (tms.idEmployees = '{idEmployees}' OR (tms.idEmployees IS NULL AND tms.idEmployeesThatStarted = '{idEmployees}')) ";

            string sql = $@"SET DATEFORMAT ymd 
            SELECT convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as Id, 
                    tms.idTaskManagement, 
                    ts.name as TaskName, 
                    tms.idSectors, 
                    st.name as SectorName, 
                    ISNULL(convert(nvarchar(36), tms.idMachines), '') as IdMachines,
                    ISNULL(ma.name, '') as MachineName,
                    ISNULL(convert(nvarchar(36), tms.idEmployees), '') as IdEmployees,
                    ISNULL(em.name, '') as EmployeeName,
                    convert(varchar, tms.startDate, 120) as StartDate, 
                    ISNULL(convert(varchar, tms.endDate, 120), '') as EndDate,
                    ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as Duration,
                    tms.done as TaskEnded,
                    0 as Type, 0 as Number, 0 as TotalMovs, ISNULL(em2.name, '') as EmployeesThatStarted, ISNULL(em3.name, '') as EmployeesThatFinished, 
                    ISNULL(ts.code, '') as TaskCode,
                    ISNULL(convert(nvarchar(36), tms.idEmployeesThatStarted), '') as IdEmployeesThatStarted,
                    ISNULL(ts.iconName, '') as IconNameT,
                    ISNULL(ma.iconName, '') as IconNameM
            FROM TaskManagementEmployeesOrMachinesMovements tms
            LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tms.idTaskManagement = ts.idTaskManagement
            LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tms.idSectors = st.idSectors 
            LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tms.idMachines = ma.idMachines
            LEFT JOIN Employees em ON em.deletedAt IS NULL AND tms.idEmployees = em.idEmployees
            LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
            LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
            WHERE tms.deletedAt IS NULL AND tms.done = '0'
            {sectorClause} {employeeFilter}
            UNION 
            SELECT convert(nvarchar(36), tms.idTaskManagementEmployeesOrMachinesMovements) as Id, 
                    tms.idTaskManagement, 
                    ts.name as TaskName, 
                    tms.idSectors, 
                    st.name as SectorName, 
                    ISNULL(convert(nvarchar(36), tms.idMachines), '') as IdMachines,
                    ISNULL(ma.name, '') as MachineName,
                    ISNULL(convert(nvarchar(36), tms.idEmployees), '') as IdEmployees,
                    ISNULL(em.name, '') as EmployeeName,
                    convert(varchar, tms.startDate, 120) as StartDate, 
                    ISNULL(convert(varchar, tms.endDate, 120), '') as EndDate,
                    ISNULL(convert(varchar, tms.endDate - tms.startDate, 8), '00:00:00') as Duration,
                    tms.done as TaskEnded,
                    1 as Type, 0 as Number, 0 as TotalMovs, ISNULL(em2.name, '') as EmployeesThatStarted, ISNULL(em3.name, '') as EmployeesThatFinished, 
                    ISNULL(ts.code, '') as TaskCode,
                    ISNULL(convert(nvarchar(36), tms.idEmployeesThatStarted), '') as IdEmployeesThatStarted,
                    ISNULL(ts.iconName, '') as IconNameT,
                    ISNULL(ma.iconName, '') as IconNameM
            FROM TaskManagementEmployeesOrMachinesMovements tms
            LEFT JOIN TaskManagement ts ON ts.deletedAt IS NULL AND tms.idTaskManagement = ts.idTaskManagement
            LEFT JOIN Sectors st ON st.deletedAt IS NULL AND tms.idSectors = st.idSectors 
            LEFT JOIN Machines ma ON ma.deletedAt IS NULL AND tms.idMachines = ma.idMachines
            LEFT JOIN Employees em ON em.deletedAt IS NULL AND tms.idEmployees = em.idEmployees
            LEFT JOIN Employees em2 ON em2.deletedAt IS NULL AND tms.idEmployeesThatStarted = em2.idEmployees
            LEFT JOIN Employees em3 ON em3.deletedAt IS NULL AND tms.idEmployeesThatFinished = em3.idEmployees
            WHERE tms.deletedAt IS NULL AND tms.done = '1' AND tms.onBreak = '1'
            {sectorClause} {employeeFilter}
            UNION 
            SELECT convert(nvarchar(36), tms.idTaskManagementSectors) as Id, 
            tm.idTaskManagement, 
            tm.name as TaskName, 
            tms.idSectors, 
            st.name as SectorName, 
            '' as IdMachines, 
            '' as MachineName, 
            '' as IdEmployees, '' as EmployeeName,  
            '' as StartDate,
            '' as EndDate, 
            '' as Duration,
            tms.done as TaskEnded,
            2 as Type,
            st.number as Number,
            (SELECT COUNT(*) FROM TaskManagementEmployeesOrMachinesMovements tmm WHERE tmm.deletedAt IS NULL AND tmm.idTaskManagement = tms.idTaskManagement AND tmm.idSectors = st.idSectors) as TotalMovs,
            '' as EmployeesThatStarted, '' as EmployeesThatFinished, 
            ISNULL(tm.code, '') as TaskCode,
            '' as IdEmployeesThatStarted,
            ISNULL(tm.iconName, '') as IconNameT,
            '' as IconNameM
            FROM TaskManagementSectors tms, TaskManagement tm, Sectors st
            WHERE tms.deletedAt IS NULL AND st.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND tm.idTaskManagement = tms.idTaskManagement AND st.idSectors = tms.idSectors
            AND tm.active = 1 AND tms.done = 0
            {sectorClause}
            ORDER BY Type, TaskCode, StartDate, Number";

            return _repository.QueryCustom<MobileSectorMovementGridRowDto>(sql).ToList();
        }

        public void QueueDeviceWorkCodeAdd(string workCode, string workCodeName, string deviceSerialNumber)
        {
            AppLog.Log.Warn(
                $"QueueDeviceWorkCodeAdd is not implemented in the portal repository layer. WorkCode: {workCode}, Device: {deviceSerialNumber}.");
        }

        public void QueueDeviceWorkCodeDelete(string workCode, string deviceSerialNumber)
        {
            AppLog.Log.Warn(
                $"QueueDeviceWorkCodeDelete is not implemented in the portal repository layer. WorkCode: {workCode}, Device: {deviceSerialNumber}.");
        }

        /// <summary>
        /// Receives the single Total column of the cost queries.
        /// </summary>
        private sealed class DecimalOnlyDto
        {
            public decimal Total { get; set; }
        }

        /// <summary>
        /// Receives the Id column of the open-movement checks; callers only test whether any row
        /// exists.
        /// </summary>
        private sealed class IdOnlyDto
        {
            public Guid Id { get; set; }
        }

        /// <summary>
        /// Holds the done flag read for each main sector in FinishTaskManagementSectors.
        /// </summary>
        private sealed class DoneBitDto
        {
            public bool Done { get; set; }
        }

        /// <summary>
        /// Holds one secondary sector found for the sector being finished.
        /// </summary>
        private sealed class SectorsDependentRow
        {
            public Guid IdSectorsSecondary { get; set; }
        }

        /// <summary>
        /// Holds one main sector that a secondary sector waits on.
        /// </summary>
        private sealed class SectorsDependentMainRow
        {
            public Guid IdSectorsMain { get; set; }
        }

        /// <summary>
        /// Has the same shape as IdOnlyDto and is used by the dashboard existence checks.
        /// </summary>
        private sealed class DashboardIdOnlyDto
        {
            public Guid Id { get; set; }
        }

    }
}
