/*
 * Reads and summarises daily work records (WorkResume rows) for employees over a date range, and
 * also performs one bulk update and one compensatory-break total. GetWorkResumeAggregate loads
 * each day in one multi-mapped query, together with its work information, employee, department,
 * schedule and approved hour package. It can then load movements, vacations, absences and
 * extra-hour details with one query per kind and hand them out to the days in memory. The other
 * methods each run their queries through the shared GenericRepository, and date bounds are written
 * into the SQL as literals after SET DATEFORMAT ymd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using track.domain.Entities;
using track.application.Interfaces;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.application.Models;
using static track.application.Helpers.DomainLogicHelper;
using static track.application.Helpers.DateTimeHelper;
using static track.application.Models.CrudFilter;
using static track.infrastructure.data.Repositories.Sql.DeviceDisplaySql;

namespace track.infrastructure.data.Repositories
{
    public class WorkResumeRepository : IWorkResumeRepository
    {
        private readonly GenericRepository _repository;
        /// <summary>
        /// The vacation and absence repositories are used only in the additional-data step of
        /// GetWorkResumeAggregate.
        /// </summary>
        private readonly IVacationRepository _vacationRepository;
        private readonly IAbsenceRepository _absenceRepository;

        public WorkResumeRepository(GenericRepository repository, IVacationRepository vacationRepository, IAbsenceRepository absenceRepository)
        {
            _repository = repository;
            _vacationRepository = vacationRepository;
            _absenceRepository = absenceRepository;
        }

        /// <summary>
        /// All filters combine with AND. A null or empty employee list adds no employee filter, so
        /// every employee's days in the range are returned. Rows are ordered by employee number and
        /// then date, ascending or descending as orderDesc asks. When loadAditionalData is false,
        /// this method does not fill the movement, vacation, absence or extra-hour lists.
        /// </summary>
        public List<WorkResumeAggregateDto> GetWorkResumeAggregate(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate,
            bool onlyWithErrors = false,
            bool orderDesc = false,
            bool onlyExtraHoursApproved = false,
            bool onlyExtraHoursGreaterThan0 = false,
            bool errorsAndNotApproved = false, 
            bool onlyValidated = false,
            bool loadAditionalData = true)
        {
            string employeesIds = idEmployeesList != null && idEmployeesList.Any() ? "AND wr.idEmployee in (" + ListGuidToStringSql(idEmployeesList) +")" : string.Empty; 
            // onlyWithErrors takes precedence over errorsAndNotApproved. With both true, only
            // fault or exception days are kept. With only errorsAndNotApproved true, days with
            // pending movement, absence or vacation approvals are kept as well.
            string onlyWithErrorsWhereSql = onlyWithErrors ? "AND (fault = '1' OR hasExceptions = '1')" : errorsAndNotApproved ? "AND (fault = '1' OR hasExceptions = '1' OR hasMovementsToApprove = '1' OR hasAbsencesToApprove = '1' OR hasVacationsToApprove = '1')" : "";
            string orderBySql = orderDesc ? "ORDER BY e.number, wr.date DESC" : "ORDER BY e.number, wr.date";
            string onlyExtraHoursApprovedSql = onlyExtraHoursApproved ? " AND wr.extraHoursAproved = 1 ": "";
            // Extra hours are turned into minutes from their hour and minute parts only, so
            // seconds are ignored. For example, 01:30 gives 90 and passes, while 00:00:45 gives 0
            // and is excluded.
            string onlyExtraHoursGreaterThan0Sql = onlyExtraHoursGreaterThan0 ? " AND CAST(DATEPART(hour, wr.[extraHours]) as float) * 60 + CAST(DATEPART(minute, wr.[extraHours]) as float) > 0 " : "";
            string onlyValidatedSql = onlyValidated ? " AND wr.closed = 1 " : "";

            // The empty Split columns mark where each table's columns begin, and they must match
            // the splitOn list and the order of the type array. The hour package join ignores time
            // of day and keeps only approved, non-deleted packages justified by the employee. Each
            // matching package yields its own row for the same day.
            string bulkSql = $@"
                SET DATEFORMAT ymd;

                SELECT wr.*, '' AS Split1, wi.*, '' AS Split2, e.*, '' AS Split3, dep.*, '' AS Split4, s.*, '' AS Split5, hpr.*
                FROM WorkResume wr
                LEFT JOIN WorkInformation wi ON wi.idWorkInformation = wr.idWorkInformation
                LEFT JOIN Employees e ON e.idEmployees = wr.idEmployee
                LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                LEFT JOIN Schedules s ON s.idSchedules = wr.idSchedule
                LEFT JOIN HoursPackageResume hpr ON CAST(wr.date as date) = CAST(hpr.date as date) AND wr.idEmployee = hpr.idEmployee AND hpr.approved = 1 AND hpr.deletedAt IS NULL AND hpr.justificationByEmployee = 1
                WHERE wr.deletedAt IS NULL AND e.deletedAt IS NULL AND wr.date BETWEEN '{DateTimeToString(startDate)}' AND '{DateTimeToString(endDate)}' {employeesIds} {onlyWithErrorsWhereSql} {onlyExtraHoursApprovedSql} {onlyExtraHoursGreaterThan0Sql} {onlyValidatedSql}
                {orderBySql};
            ";

            // The mapper receives one object per type in the array's order, so objects[0] to
            // objects[5] must stay aligned with the SELECT list and splitOn.
            List<WorkResumeAggregateDto> data = _repository.QueryMultipleObjects<WorkResumeAggregateDto>(
                bulkSql, 
                new[] { typeof(WorkResumeDto), typeof(WorkInformationDto), typeof(EmployeeDto), typeof(DepartmentDto), typeof(ScheduleDto), typeof(HourPackageResumeDto) }, 
                objects =>
                {
                    WorkResumeDto wr = (WorkResumeDto)objects[0];
                    WorkInformationDto wi = (WorkInformationDto)objects[1];
                    EmployeeDto e = (EmployeeDto)objects[2];
                    DepartmentDto dep = (DepartmentDto)objects[3];
                    ScheduleDto s = (ScheduleDto)objects[4];
                    HourPackageResumeDto hpr = (HourPackageResumeDto)objects[5];

                    return new WorkResumeAggregateDto()
                    {
                        WorkResume = wr,
                        WorkInformation = wi,
                        Employee = e,
                        Department = dep,
                        Schedule = s,
                        HoursPackageResume = hpr
                    };
                },
                splitOn: "Split1,Split2,Split3,Split4,Split5"
            ).ToList();

            if (loadAditionalData)
            {
                // Applies the same employee rule as the main query, on the movement alias.
                string idEmployeesWhereSql = idEmployeesList != null && idEmployeesList.Any() ? "AND m.idEmployee IN (" + ListGuidToStringSql(idEmployeesList) +")" : string.Empty;
                // Loads only time movements that are not deleted or ignored, not rejected, and
                // approved by a superior. They are sorted by date so each day's slice stays in
                // chronological order.
                string movSql = $@"
                    SET DATEFORMAT ymd;
                    SELECT m.*
                    FROM Moviments AS m
                    WHERE m.deletedAt IS NULL
                        AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                        {idEmployeesWhereSql}
                        AND m.ignored = 0
                        AND m.date BETWEEN '{DateTimeToString(startDate)}' AND '{DateTimeToString(endDate)}'
                        AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1
                    ORDER BY m.date ASC";
                var movList = _repository.QueryCustom<MovementDto>(movSql).ToList();

                List<VacationDto> vacationList = _vacationRepository.GetVacationListDto(idEmployeesList, startDate, endDate);
                List<AbsenceWithReasonDto> absenceList = _absenceRepository.GetAbsencesWithReasonListDto(idEmployeesList, startDate, endDate);

                // Extra-hour details are fetched by the ids of the loaded days. When no days were
                // loaded, GetWorkResumeExtraHoursListDto returns early without querying.
                var idWorkResumeList = data.Select(x => x.WorkResume.IdWorkResume).ToList();
                List<WorkResumeExtraHourDto> extraHoursList = GetWorkResumeExtraHoursListDto(idWorkResumeList);

                foreach (var item in data)
                {
                    var wr = item.WorkResume;
                    // Movements are matched to the day's StartOfDay–EndOfDay window inclusively,
                    // not to the calendar date. Only movements already fetched inside
                    // startDate–endDate can match. Vacations and absences are matched on the
                    // calendar date of DateOfProccess.
                    item.Moviments = movList.Where(x => x.IdEmployee == item.Employee.IdEmployees && x.Date >= wr.StartOfDay && x.Date <= wr.EndOfDay).ToList();
                    item.Vacations = vacationList.Where(x => x.IdEmployees == item.Employee.IdEmployees && x.DateOfProccess.Date == wr.Date.Date).ToList();
                    item.Absences = absenceList.Where(x => x.Absence.IdEmployees == item.Employee.IdEmployees && x.Absence.DateOfProccess.Date == wr.Date.Date).ToList();
                    item.WorkResumeExtraHours = extraHoursList.Where(x => x.IdWorkResume == wr.IdWorkResume).ToList();
                }
            }

            return data;
        }

        /// <summary>
        /// Returns an empty list when no employees are given, unlike GetWorkResumeAggregate. Only
        /// work resume and hour package columns are mapped. The Employees join supplies the deleted
        /// filter and the number ordering. The package join here takes every non-deleted package
        /// for that date, whatever its approval.
        /// </summary>
        public List<EmployeeTreatmentViewModel> GetWorkResumeEmployeeTreatmentViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeTreatmentViewModel>();
            }

            string bulkSql = $@"
                SET DATEFORMAT ymd;

                SELECT wr.*, '' AS Split1, hpr.*
                FROM WorkResume wr
                LEFT JOIN WorkInformation wi ON wi.idWorkInformation = wr.idWorkInformation
                LEFT JOIN Employees e ON e.idEmployees = wr.idEmployee
                LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                LEFT JOIN Schedules s ON s.idSchedules = wr.idSchedule
                LEFT JOIN HoursPackageResume hpr ON CAST(wr.date as date) = CAST(hpr.date as date) AND wr.idEmployee = hpr.idEmployee AND hpr.deletedAt IS NULL 
                WHERE wr.deletedAt IS NULL AND e.deletedAt IS NULL AND wr.date BETWEEN '{DateTimeToString(startDate)}' AND '{DateTimeToString(endDate)}' AND wr.idEmployee IN ({ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.number, wr.date;
            ";

            List<EmployeeTreatmentViewModel> data = _repository.QueryMultipleObjects<EmployeeTreatmentViewModel>(
                bulkSql, 
                new[] { typeof(WorkResumeDto), typeof(HourPackageResumeDto) }, 
                objects =>
                {
                    WorkResumeDto wr = (WorkResumeDto)objects[0];
                    HourPackageResumeDto hpr = (HourPackageResumeDto)objects[1];

                    return new EmployeeTreatmentViewModel()
                    {
                        WorkResume = wr,
                        HourPackageResume = hpr
                    };
                },
                splitOn: "Split1"
            ).ToList();

            return data;
        }

        /// <summary>
        /// Returns an empty list without querying for a null or empty id list. Otherwise it loads
        /// every row whose IdWorkResume is in the list and sorts them by that id in memory.
        /// </summary>
        public List<WorkResumeExtraHourDto> GetWorkResumeExtraHoursListDto(List<Guid> idWorkResumeList)
        {
            if (idWorkResumeList == null || !idWorkResumeList.Any())
            {
                return new List<WorkResumeExtraHourDto>();
            }

            return _repository.GetByFilter<WorkResumeExtraHourDto>(In<Guid>("IdWorkResume", idWorkResumeList))
                .OrderBy(x => x.IdWorkResume)
                .ToList();
        }

        /// <summary>
        /// Marks every non-deleted extra-hour detail of the given day as not approved and stamps
        /// updatedAt with the server time. The id is passed as a query parameter.
        /// </summary>
        public void DisapproveAllExtraHourDetailsForWorkResume(Guid idWorkResume)
        {
            _repository.ExecuteCustom(@"
                UPDATE WorkResumeExtraHours
                SET extraHoursApproved = 0, updatedAt = GETDATE()
                WHERE idWorkResume = @IdWorkResume AND deletedAt IS NULL", new { IdWorkResume = idWorkResume });
        }

        /// <summary>
        /// Sums compensatory break seconds for one employee. option 1 keeps only positive day
        /// values, option 2 only negative ones, and any other value keeps all of them. onlyManual
        /// skips the WorkResume sum and adds the manual adjustments dated inside the range.
        /// includeManual adds every manual adjustment dated before endDate, with no start bound.
        /// </summary>
        public int GetTotalCompensatoryBreakFromEmployeeAndDate(Guid idEmployee, DateTime startDate, DateTime endDate, int option, bool includeManual, bool onlyManual)
        {
            int total = 0;

            if (!onlyManual)
            {
                string filterSql = option == 1 ? " AND compensatoryBreakSeconds > 0 " : option == 2 ? " AND compensatoryBreakSeconds < 0 " : "";
                // The end bound moves to the last second of endDate's day, so an endDate at 14:00
                // still includes that whole day. The manual queries below use endDate unchanged.
                string sqlWorkResume = $@"
                    SET DATEFORMAT ymd;
                    SELECT ISNULL(SUM(compensatoryBreakSeconds), 0)
                    FROM WorkResume
                    WHERE deletedAt IS NULL AND idEmployee = '{idEmployee}'
                      AND date BETWEEN '{DateTimeToString(startDate)}' AND '{DateTimeToString(endDate.Date.AddDays(1).AddSeconds(-1))}'
                      {filterSql}";
                total = _repository.QueryScalar<int>(sqlWorkResume);
            }

            if (includeManual)
            {
                string sqlManual = $@"
                    SELECT ISNULL(SUM(balance), 0)
                    FROM CompensatoryBreakManualAdjustments
                    WHERE deletedAt IS NULL AND idEmployees = '{idEmployee}' AND date < '{DateTimeToString(endDate)}'";
                total += _repository.QueryScalar<int>(sqlManual);
            }

            if (onlyManual)
            {
                string sqlManual = $@"
                    SELECT ISNULL(SUM(balance), 0)
                    FROM CompensatoryBreakManualAdjustments
                    WHERE deletedAt IS NULL AND idEmployees = '{idEmployee}'
                      AND date BETWEEN '{DateTimeToString(startDate)}' AND '{DateTimeToString(endDate)}'";
                total += _repository.QueryScalar<int>(sqlManual);
            }

            return total;
        }

        /// <summary>
        /// Returns an empty list when no employees are given. The INNER JOINs drop details whose
        /// day, employee or department is missing or deleted. HoursExtra is the extra time in
        /// minutes from its hour and minute parts. Rows are ordered by employee, then date, then
        /// extra start.
        /// </summary>
        public List<WorkResumeExtraHoursDetailPortalRow> GetWorkResumeExtraHoursDetailsForEmployees(
            List<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate,
            bool onlyApproved)
        {
            if (employeeIds == null || employeeIds.Count == 0)
            {
                return new List<WorkResumeExtraHoursDetailPortalRow>();
            }

            string onlyApprovedSql = onlyApproved ? " AND wreh.extraHoursApproved = 1 " : string.Empty;
            string idsSql = ListGuidToStringSql(employeeIds);

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT
                    wreh.idWorkResumeExtraHours AS IdWorkResumeExtraHours,
                    wr.idWorkResume AS IdWorkResume,
                    wr.idEmployee AS IdEmployee,
                    wr.date AS Date,
                    e.Name AS EmplName,
                    e.Number AS Number,
                    dep.name AS DepName,
                    wreh.extraStart AS ExtraStart,
                    wreh.extraEnd AS ExtraEnd,
                    wreh.extraHours AS ExtraHours,
                    wreh.extraHoursApproved AS ExtraHoursApproved,
                    wreh.compensation AS Compensation,
                    wreh.fundament AS Fundament,
                    wreh.validationObs AS ValidationObs,
                    wr.closed AS Closed,
                    CAST(DATEPART(hour, wreh.extraHours) AS float) * 60 + CAST(DATEPART(minute, wreh.extraHours) AS float) AS HoursExtra
                FROM WorkResumeExtraHours wreh
                INNER JOIN WorkResume wr ON wr.idWorkResume = wreh.idWorkResume AND wr.deletedAt IS NULL
                INNER JOIN Employees e ON e.idEmployees = wr.idEmployee AND e.deletedAt IS NULL
                INNER JOIN Department dep ON dep.idDepartment = e.idDepartment AND dep.deletedAt IS NULL
                WHERE wreh.deletedAt IS NULL
                    AND wr.idEmployee IN ({idsSql})
                    AND wr.date BETWEEN '{DateTimeToString(startDate)}' AND '{DateTimeToString(endDate)}'
                    {onlyApprovedSql}
                ORDER BY wr.idEmployee, wr.date ASC, wreh.extraStart;";

            return _repository.QueryCustom<WorkResumeExtraHoursDetailPortalRow>(sql).ToList();
        }
    }
}
