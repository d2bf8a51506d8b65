/*
 * Builds training read models and records training data for employees in a SQL database, all
 * through the injected GenericRepository. The dashboard, Annex C and training-record queries are
 * built as SQL text and mapped onto view models by column alias. The mandatory-training status is
 * instead computed in memory from several full-table loads, joined through dictionaries keyed on
 * employee, department, profile and course ids. The Annex C report merges four row sources
 * (training actions, compensation, worker-student and no-training employees), keeps each employee
 * out of the no-training source once another source covers them, and sorts the result. Worker
 * compensation minutes are looked up per employee and year and upserted by two public methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels;
using track.application.Helpers;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Each public query that takes an employee id list returns an empty list without touching the
    /// database when the list is null or empty. The exception is the mandatory status, which then
    /// covers every employee.
    /// </summary>
    public class TrainingRepository : ITrainingRepository
    {
        /// <summary>
        /// Shared data access used for raw SQL through QueryCustom and for entity Get, GetAll,
        /// Insert and Update; every method here goes through it.
        /// </summary>
        private readonly GenericRepository _repository;

        public TrainingRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Fallback annual target of 2400 minutes (40 × 60), written into the dashboard SQL when an
        /// employee has no applicable EmployeeTrainingTarget row.
        /// </summary>
        public int DefaultAnnualRequiredMinutes => 40 * 60;

        /// <summary>
        /// Returns one row per requested, non-deleted employee whose department is also non-deleted
        /// (inner join), ordered by employee number. CompletedMinutes sums the numberOfHours column
        /// of that year's non-deleted trainings, so that column is read as minutes; an employee
        /// with no trainings gets 0.
        /// </summary>
        public List<TrainingDashboardRowViewModel> GetTrainingDashboardData(List<Guid> idEmployeesList, int year)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<TrainingDashboardRowViewModel>();
            }

            // The id list is turned into SQL literal text and spliced into the IN clause, and the
            // year is spliced the same way; the query takes no parameters.
            var idEmployeesFilter = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);
            // The second OUTER APPLY picks one target: a row for this exact year sorts first (the
            // CASE gives 0), a yearless row (NULL year) comes second, and with neither, ISNULL
            // falls back to DefaultAnnualRequiredMinutes. Example: with a row of 1800 for year Y
            // and a NULL-year row of 3000, year Y gives 1800, any other year gives 3000, and no
            // rows at all gives 2400.
            var sql = $@"
            SET DATEFORMAT ymd;
            SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS DepName, e.rhEmployeeNumber AS RhEmployeeNumber,
                   ISNULL(tr.CompletedMinutes, 0) AS CompletedMinutes,
                   ISNULL(tt.RequiredMinutes, {DefaultAnnualRequiredMinutes}) AS RequiredMinutes
            FROM Employees e
            JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
            OUTER APPLY (
                SELECT SUM(t.numberOfHours) AS CompletedMinutes
                FROM Training t
                WHERE t.deletedAt IS NULL AND t.idEmployee = e.idEmployees AND YEAR(t.dateTraining) = {year}
            ) tr
            OUTER APPLY (
                SELECT TOP 1 et.requiredMinutes AS RequiredMinutes
                FROM EmployeeTrainingTarget et
                WHERE et.deletedAt IS NULL AND et.idEmployee = e.idEmployees AND (et.[year] = {year} OR et.[year] IS NULL)
                ORDER BY CASE WHEN et.[year] = {year} THEN 0 ELSE 1 END
            ) tt
            WHERE e.deletedAt IS NULL AND e.idEmployees IN ({idEmployeesFilter})
            ORDER BY e.number;";

            return _repository.QueryCustom<TrainingDashboardRowViewModel>(sql).ToList();
        }

        /// <summary>
        /// Produces one row per active plan, targeted employee and plan course, with a status
        /// computed against asOf. Plans, targets, plan-course links, courses, profile links and
        /// completions are all loaded in full and joined in memory, so the cost grows with table
        /// size rather than with the number of requested employees.
        /// </summary>
        public List<TrainingMandatoryStatusViewModel> GetMandatoryTrainingStatus(List<Guid> idEmployeesList, DateTime asOf)
        {
            var result = new List<TrainingMandatoryStatusViewModel>();
            // When no active plan exists, nothing else is loaded.
            var mandatoryPlans = _repository.GetAll<TrainingMandatoryPlanDto>().Where(plan => plan.IsActive).ToList();
            if (mandatoryPlans.Count == 0)
            {
                return result;
            }

            // Deleted targets and course links are dropped here. Targets of inactive plans stay in
            // the lookup but are never reached, because the loop visits only active plans.
            var allTargets = _repository.GetAll<TrainingMandatoryPlanTargetDto>().Where(target => !target.DeletedAt.HasValue).ToList();
            var allPlanCourses = _repository.GetAll<TrainingMandatoryPlanCourseDto>().Where(link => !link.DeletedAt.HasValue).ToList();
            // Holds names of non-deleted courses only; a plan course missing from this map gets an
            // empty CourseName below.
            var courseNames = _repository.GetAll<TrainingCourseDto>()
                .Where(course => !course.DeletedAt.HasValue)
                .ToDictionary(course => course.IdTrainingCourse, course => course.Name);

            // A null or empty list loads every non-deleted employee in a non-deleted department,
            // and only these employees can be targeted below.
            var employees = LoadEmployeeBaseRows(idEmployeesList);
            if (employees.Count == 0)
            {
                return result;
            }

            // employeesById is used to reject employee targets outside the loaded set;
            // employeesByDepartment maps each department to its loaded employees.
            var employeesById = employees.ToDictionary(employee => employee.IdEmployee, employee => employee);
            var employeesByDepartment = employees
                .GroupBy(employee => employee.IdDepartment)
                .ToDictionary(group => group.Key, group => group.Select(employee => employee.IdEmployee).ToList());
            // Profile links and latest completions are loaded for all employees, not just the
            // requested ones; the lookups below only use ids from the loaded set.
            var employeeProfiles = LoadProfilesByEmployee();
            var latestCompletions = LoadLastCompletionsByEmployeeCourse();

            var targetsByPlan = allTargets
                .GroupBy(target => target.IdTrainingMandatoryPlan)
                .ToDictionary(group => group.Key, group => group.ToList());

            var coursesByPlan = allPlanCourses
                .GroupBy(link => link.IdTrainingMandatoryPlan)
                .ToDictionary(group => group.Key, group => group.Select(link => link.IdTrainingCourse).ToList());

            foreach (var plan in mandatoryPlans)
            {
                // A plan with no non-deleted targets produces no rows.
                if (!targetsByPlan.TryGetValue(plan.IdTrainingMandatoryPlan, out var planTargets))
                {
                    continue;
                }

                // Explicit plan-course links take precedence. The plan's single IdTrainingCourse
                // is used only when the plan has no links at all, and a plan with neither produces
                // no rows.
                var soughtCourses = new List<Guid>();
                if (coursesByPlan.TryGetValue(plan.IdTrainingMandatoryPlan, out var planCourses))
                {
                    soughtCourses.AddRange(planCourses);
                }
                else if (plan.IdTrainingCourse.HasValue)
                {
                    soughtCourses.Add(plan.IdTrainingCourse.Value);
                }

                if (soughtCourses.Count == 0)
                {
                    continue;
                }

                // The set merges an employee reached through several targets (for example by both
                // department and profile), so each employee gets each course only once per plan.
                var employeeIds = new HashSet<Guid>();
                foreach (var target in planTargets)
                {
                    // Target types other than these three add nobody.
                    switch (target.TargetType)
                    {
                        case TrainingMandatoryTargetType.Employee:
                            if (employeesById.ContainsKey(target.TargetId))
                            {
                                employeeIds.Add(target.TargetId);
                            }
                            break;
                        case TrainingMandatoryTargetType.Department:
                            if (employeesByDepartment.TryGetValue(target.TargetId, out var deptEmployees))
                            {
                                foreach (var idEmployee in deptEmployees)
                                {
                                    employeeIds.Add(idEmployee);
                                }
                            }
                            break;
                        // Profile targets scan every loaded employee and test membership in that
                        // employee's profile set, so an employee without any profile never
                        // matches.
                        case TrainingMandatoryTargetType.Profile:
                            foreach (var employee in employees)
                            {
                                if (employeeProfiles.TryGetValue(employee.IdEmployee, out var profiles) && profiles.Contains(target.TargetId))
                                {
                                    employeeIds.Add(employee.IdEmployee);
                                }
                            }
                            break;
                    }
                }

                foreach (var idEmployee in employeeIds)
                {
                    // Every id in the set came from the loaded employees, so this lookup is
                    // expected to succeed.
                    if (!employeesById.TryGetValue(idEmployee, out var employee))
                    {
                        continue;
                    }

                    foreach (var idCourse in soughtCourses)
                    {
                        // Completions are looked up by employee and course only, so one completion
                        // of a course counts for every plan that includes that course.
                        DateTime? lastDate = null;
                        if (latestCompletions.TryGetValue((idEmployee, idCourse), out var completion))
                        {
                            lastDate = completion;
                        }

                        courseNames.TryGetValue(idCourse, out var courseName);
                        var viewModel = new TrainingMandatoryStatusViewModel
                        {
                            IdEmployee = employee.IdEmployee,
                            Number = employee.Number,
                            Name = employee.Name,
                            DepName = employee.DepName,
                            IdTrainingMandatoryPlan = plan.IdTrainingMandatoryPlan,
                            PlanName = plan.Name,
                            IdTrainingCourse = idCourse,
                            CourseName = courseName ?? string.Empty,
                            Area = plan.Area,
                            LastCompletionDate = lastDate
                        };

                        // Without any completion, NextDueDate and DaysUntilDue stay unset.
                        if (lastDate == null)
                        {
                            viewModel.Status = TrainingMandatoryStatus.NoTraining;
                        }
                        else
                        {
                            // The due date is the last completion plus ValidityMonths; AddMonths
                            // clamps to the last day of the target month, so a completion on the
                            // 31st plus one month lands on the 30th or earlier. Days count whole
                            // calendar days and ignore the time of day. Example: with
                            // ValidityMonths 12 and asOf 14 days before the due date, the count is
                            // 14, which is ExpiringSoon when AlertDaysBefore is 30. A count of 31
                            // is UpToDate, and the day after the due date gives -1, which is
                            // Expired.
                            var dueDate = lastDate.Value.AddMonths(plan.ValidityMonths);
                            var daysUntilDue = (dueDate.Date - asOf.Date).Days;
                            viewModel.NextDueDate = dueDate;
                            viewModel.DaysUntilDue = daysUntilDue;
                            if (daysUntilDue < 0)
                            {
                                viewModel.Status = TrainingMandatoryStatus.Expired;
                            }
                            else if (daysUntilDue <= plan.AlertDaysBefore)
                            {
                                viewModel.Status = TrainingMandatoryStatus.ExpiringSoon;
                            }
                            else
                            {
                                viewModel.Status = TrainingMandatoryStatus.UpToDate;
                            }
                        }

                        result.Add(viewModel);
                    }
                }
            }

            // Sorting is done once at the end, by employee number, then plan name, then course
            // name; the order in which rows were built is not kept.
            return result.OrderBy(row => row.Number).ThenBy(row => row.PlanName).ThenBy(row => row.CourseName).ToList();
        }

        /// <summary>
        /// Builds the Annex C report rows for a year from four sources and returns them sorted by
        /// employee number, situation code and then action order.
        /// </summary>
        public List<TrainingAnnexCReportRowViewModel> GetAnnexCReport(int year, List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<TrainingAnnexCReportRowViewModel>();
            }

            // The same filter fragment, including its leading AND, is appended to every source
            // query, so all sources cover the same employees.
            var employeeFilterSql = $"AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})";
            var trainingActionsSql = BuildAnnexCReportTrainingActionsQuery(year, employeeFilterSql);
            var rows = _repository.QueryCustom<TrainingAnnexCReportRowViewModel>(trainingActionsSql).ToList();
            // The mapper processes the training action rows before the set of covered employees is
            // built below.
            TrainingAnnexCReportMapper.ApplyAttendedRows(rows);

            var compensationRows = LoadCompensationRows(year, employeeFilterSql);
            var workerStudentRows = LoadWorkerStudentRows(year, employeeFilterSql);

            // Collects every employee who already has a training, compensation or worker-student
            // row. These employees are then dropped from the no-training rows, so no employee also
            // appears as having had no training.
            var employeesWithRows = new HashSet<Guid>(rows.Select(row => row.IdEmployee));
            foreach (var row in compensationRows)
            {
                employeesWithRows.Add(row.IdEmployee);
            }

            foreach (var row in workerStudentRows)
            {
                employeesWithRows.Add(row.IdEmployee);
            }

            // The no-training query already excludes disabled employees and those with any
            // training in the year. The filters below also require the employee to be active in
            // the year, per TrainingAnnexCActiveEmployeeFilter, and to be absent from the other
            // sources.
            var noTrainingSql = BuildAnnexCReportNoTrainingQuery(year, employeeFilterSql);
            var noTrainingRows = _repository.QueryCustom<TrainingAnnexCReportRowViewModel>(noTrainingSql).ToList();
            TrainingAnnexCReportMapper.ApplyNoTrainingRows(noTrainingRows);
            var activeEmployeeIds = TrainingAnnexCActiveEmployeeFilter.BuildActiveEmployeeIds(_repository.GetAll<EmployeeDto>(), year);
            noTrainingRows = noTrainingRows
                .Where(row => activeEmployeeIds.Contains(row.IdEmployee))
                .Where(row => !employeesWithRows.Contains(row.IdEmployee))
                .ToList();

            // TrainingFrequencySituation is compared as text. Compensation rows carry "2" and
            // worker-student rows carry "3", both with TrainingActionOrder 0, and training actions
            // keep their per-employee ROW_NUMBER order.
            return rows
                .Concat(compensationRows)
                .Concat(workerStudentRows)
                .Concat(noTrainingRows)
                .OrderBy(row => row.Number)
                .ThenBy(row => row.TrainingFrequencySituation)
                .ThenBy(row => row.TrainingActionOrder)
                .ToList();
        }

        /// <summary>
        /// Returns the stored minutes for the employee and year, or 0 when the id is Guid.Empty or
        /// no non-deleted row exists. If several rows match, TOP 1 takes one of them in no defined
        /// order.
        /// </summary>
        public int GetWorkerCompensationMinutes(Guid idEmployee, int year)
        {
            if (idEmployee == Guid.Empty)
            {
                return 0;
            }

            // Unlike the report builders, this query passes the id and year as parameters.
            var rows = _repository.QueryCustom<CompensationMinutesRow>(@"
            SELECT TOP 1 compensationMinutes AS CompensationMinutes
            FROM TrainingAnnexCWorkerCompensation
            WHERE deletedAt IS NULL
                  AND idEmployee = @IdEmployee
                  AND year = @Year;", new { IdEmployee = idEmployee, Year = year }).ToList();

            return rows.Count > 0 ? rows[0].CompensationMinutes : 0;
        }

        /// <summary>
        /// Upserts the compensation minutes for an employee and year; a Guid.Empty id is ignored.
        /// </summary>
        public void SaveWorkerCompensationMinutes(Guid idEmployee, int year, int compensationMinutes)
        {
            if (idEmployee == Guid.Empty)
            {
                return;
            }

            // Negative input is stored as 0; for example, -30 saves 0.
            var minutes = compensationMinutes < 0 ? 0 : compensationMinutes;
            var existing = _repository.QueryCustom<CompensationIdRow>(@"
            SELECT idTrainingAnnexCWorkerCompensation AS IdTrainingAnnexCWorkerCompensation
            FROM TrainingAnnexCWorkerCompensation
            WHERE deletedAt IS NULL
                  AND idEmployee = @IdEmployee
                  AND year = @Year;", new { IdEmployee = idEmployee, Year = year }).FirstOrDefault();

            // When no row exists, a value of 0 creates nothing. A positive value inserts a new row
            // stamped with local time.
            if (existing == null)
            {
                if (minutes == 0)
                {
                    return;
                }

                var compensation = new TrainingAnnexCWorkerCompensationDto
                {
                    IdTrainingAnnexCWorkerCompensation = Guid.NewGuid(),
                    IdEmployee = idEmployee,
                    Year = year,
                    CompensationMinutes = minutes,
                    CreatedAt = DateTime.Now
                };

                _repository.Insert(compensation);
                return;
            }

            // The existing row is read again as an entity, and nothing is written if it has
            // vanished or been soft-deleted between the two reads. Otherwise it is updated even
            // when the new value is 0; the row is kept, and GetWorkerCompensationMinutes then
            // returns 0.
            var toUpdate = _repository.Get<TrainingAnnexCWorkerCompensationDto>(existing.IdTrainingAnnexCWorkerCompensation);
            if (toUpdate == null || toUpdate.DeletedAt.HasValue)
            {
                return;
            }

            toUpdate.CompensationMinutes = minutes;
            toUpdate.UpdatedAt = DateTime.Now;
            _repository.Update(toUpdate);
        }

        /// <summary>
        /// Loads the situation "2" rows: employees with positive compensation minutes for the year,
        /// with those minutes converted to hours.
        /// </summary>
        private List<TrainingAnnexCReportRowViewModel> LoadCompensationRows(int year, string employeeFilterSql)
        {
            var compensationSql = BuildAnnexCReportSpecialSituationEmployeeQuery(year, includeCompensationJoin: true, employeeFilterSql);
            var compensationRows = _repository.QueryCustom<TrainingAnnexCReportRowViewModel>(compensationSql).ToList();

            foreach (var row in compensationRows)
            {
                // Social security numbers come encrypted from the query and are decrypted row by
                // row.
                row.SocialSecurityNiss = DecryptSocialSecurityValue(row.SocialSecurityEncrypted);
                row.TrainingFrequencySituation = "2";
                row.TrainingActionOrder = 0;
                // Hours are minutes divided by 60, rounded to two decimals away from zero: 90
                // minutes gives 1.50 and 100 minutes gives 1.67.
                row.DurationHours = row.Minutes > 0 ? Math.Round(row.Minutes / 60m, 2, MidpointRounding.AwayFromZero) : 0m;
                row.ModalityCode = string.Empty;
            }

            // The INNER JOIN already requires compensationMinutes > 0; this filter applies the
            // same rule to the mapped values.
            return compensationRows.Where(row => row.Minutes > 0).ToList();
        }

        /// <summary>
        /// Loads the situation "3" rows for enabled employees flagged isTrainingWorkerStudent, with
        /// duration and minutes set to zero.
        /// </summary>
        private List<TrainingAnnexCReportRowViewModel> LoadWorkerStudentRows(int year, string employeeFilterSql)
        {
            // The flag condition is appended after the built query. This works because that query
            // ends with the filter fragment and has no ORDER BY or terminator; adding either at
            // the end there would break this concatenation.
            var workerStudentSql = BuildAnnexCReportSpecialSituationEmployeeQuery(year, includeCompensationJoin: false, employeeFilterSql)
                + " AND e.isTrainingWorkerStudent = 1";
            var workerStudentRows = _repository.QueryCustom<TrainingAnnexCReportRowViewModel>(workerStudentSql).ToList();

            foreach (var row in workerStudentRows)
            {
                row.SocialSecurityNiss = DecryptSocialSecurityValue(row.SocialSecurityEncrypted);
                row.TrainingFrequencySituation = "3";
                row.TrainingActionOrder = 0;
                row.DurationHours = 0m;
                row.ModalityCode = string.Empty;
                row.Minutes = 0;
            }

            // Unlike compensation rows, worker-student rows are also restricted to employees
            // active in the year; GetAll loads every employee to build that set.
            var activeEmployeeIds = TrainingAnnexCActiveEmployeeFilter.BuildActiveEmployeeIds(_repository.GetAll<EmployeeDto>(), year);
            return workerStudentRows.Where(row => activeEmployeeIds.Contains(row.IdEmployee)).ToList();
        }

        /// <summary>
        /// Returns SQL for one placeholder row per enabled, non-deleted employee in a non-deleted
        /// department, with empty training columns. With includeCompensationJoin, the INNER JOIN
        /// keeps only employees with a positive, non-deleted compensation for the year and returns
        /// those minutes; without it, Minutes is 0.
        /// </summary>
        private static string BuildAnnexCReportSpecialSituationEmployeeQuery(
            int year,
            bool includeCompensationJoin,
            string employeeFilterSql = null)
        {
            var filter = employeeFilterSql ?? string.Empty;
            var compensationSelect = includeCompensationJoin
                ? "ISNULL(comp.compensationMinutes, 0) AS Minutes"
                : "0 AS Minutes";
            var compensationJoin = includeCompensationJoin
                ? $@"
            INNER JOIN TrainingAnnexCWorkerCompensation comp
                ON comp.idEmployee = e.idEmployees
               AND comp.deletedAt IS NULL
               AND comp.year = {year}
               AND comp.compensationMinutes > 0"
                : string.Empty;

            return $@"
            SET DATEFORMAT ymd;
            SELECT e.idEmployees AS IdEmployee,
                   e.number AS Number,
                   {PensionRegimeSql} AS PensionRegime,
                   e.socialSecurity AS SocialSecurityEncrypted,
                   e.name AS EmployeeName,
                   d.name AS DepName,
                   e.rhEmployeeNumber AS RhEmployeeNumber,
                   0 AS TrainingActionOrder,
                   '' AS TrainingReferencePeriod,
                   '' AS CourseName,
                   '' AS Description,
                   '' AS Area,
                   NULL AS DateTraining,
                   {compensationSelect},
                   '' AS Initiative,
                   '' AS Schedule,
                   '' AS TrainingEntity,
                   '' AS EntityName,
                   '' AS Certified,
                   '' AS QualificationLevel,
                   '' AS Theme,
                   NULL AS Presence,
                   NULL AS Efficiency,
                   0 AS DeliveryType
            FROM Employees e
            JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
            {compensationJoin}
            WHERE e.deletedAt IS NULL
                  AND e.enable = 1
                  {filter}";
        }

        /// <summary>
        /// SQL CASE for the pension regime: a non-blank trimmed pensionRegimeCode wins; otherwise
        /// the result is '2' when isPensioner is 1 and '1' in every other case, including a NULL
        /// isPensioner. It refers to alias e, so it only fits queries that name Employees e.
        /// </summary>
        private static string PensionRegimeSql => "CASE\r\n" +
            "            WHEN NULLIF(LTRIM(RTRIM(e.pensionRegimeCode)), '') IS NOT NULL\r\n" +
            "                THEN LTRIM(RTRIM(e.pensionRegimeCode))\r\n" +
            "            WHEN e.isPensioner = 1 THEN '2'\r\n" +
            "            ELSE '1'\r\n" +
            "          END";

        /// <summary>
        /// Blank or whitespace input returns an empty string without calling CryptorEngine, and a
        /// null decryption result also becomes an empty string.
        /// </summary>
        private static string DecryptSocialSecurityValue(string encryptedValue)
        {
            if (string.IsNullOrWhiteSpace(encryptedValue))
            {
                return string.Empty;
            }

            return CryptorEngine.Decrypt(encryptedValue) ?? string.Empty;
        }

        /// <summary>
        /// Returns only the training action rows for the employees and year, mapped as in the Annex
        /// C report but without compensation, worker-student or no-training rows.
        /// </summary>
        public List<TrainingAnnexCReportRowViewModel> GetTrainingRecords(List<Guid> idEmployeesList, int year)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<TrainingAnnexCReportRowViewModel>();
            }

            var idEmployeesFilter = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);
            var sql = BuildAnnexCReportTrainingActionsQuery(year, $"AND e.idEmployees IN ({idEmployeesFilter})");

            var rows = _repository.QueryCustom<TrainingAnnexCReportRowViewModel>(sql).ToList();
            TrainingAnnexCReportMapper.ApplyAttendedRows(rows);
            return rows;
        }

        /// <summary>Fallback do course quando o training não guarda o campo (registos antigos).</summary>
        private static string AnnexCFieldCoalesce(string trainingColumn, string courseColumn)
        {
            // Each column is trimmed and a blank value becomes NULL, so a whitespace-only training
            // value falls through to the course. For example, t.theme '  ' with c.theme 'X' gives
            // 'X', and two blank values give ''. The column names are inserted into the SQL text
            // unchanged.
            return $"COALESCE(NULLIF(LTRIM(RTRIM({trainingColumn})), ''), NULLIF(LTRIM(RTRIM({courseColumn})), ''), '')";
        }

        /// <summary>
        /// Builds a query with one row per non-deleted training in the year, for non-deleted
        /// employees in non-deleted departments. The course LEFT JOIN keeps trainings with no
        /// course or a deleted course; for those, the course side of each fallback is NULL, so the
        /// value comes from the training or is '', and DeliveryType is 0.
        /// </summary>
        private static string BuildAnnexCReportTrainingActionsQuery(int year, string employeeFilterSql)
        {
            var filter = employeeFilterSql ?? string.Empty;
            var referencePeriod = AnnexCFieldCoalesce("t.referencePeriod", "c.referencePeriod");
            var initiative = AnnexCFieldCoalesce("t.initiative", "c.initiative");
            var schedule = AnnexCFieldCoalesce("t.schedule", "c.schedule");
            var entity = AnnexCFieldCoalesce("t.entity", "c.entity");
            var entityName = AnnexCFieldCoalesce("t.entityName", "c.entityName");
            var certified = AnnexCFieldCoalesce("t.certified", "c.certified");
            var valueTraining = AnnexCFieldCoalesce("t.valueTraining", "c.valueTraining");
            var theme = AnnexCFieldCoalesce("t.theme", "c.theme");
            var area = AnnexCFieldCoalesce("t.area", "c.area");
            var description = AnnexCFieldCoalesce("t.description", "c.description");

            // ROW_NUMBER numbers each employee's trainings 1, 2, 3… by date and then name,
            // restarting for each employee, and the report later orders actions by it. Minutes
            // reads numberOfHours, as the dashboard does. The filter sits after the year condition
            // and before ORDER BY, so it must begin with AND.
            return $@"
            SET DATEFORMAT ymd;
            SELECT e.idEmployees AS IdEmployee,
                   e.number AS Number,
                   {PensionRegimeSql} AS PensionRegime,
                   e.socialSecurity AS SocialSecurityEncrypted,
                   e.name AS EmployeeName,
                   d.name AS DepName,
                   e.rhEmployeeNumber AS RhEmployeeNumber,
                   ROW_NUMBER() OVER (PARTITION BY e.idEmployees ORDER BY t.dateTraining, t.name) AS TrainingActionOrder,
                   {referencePeriod} AS TrainingReferencePeriod,
                   t.name AS CourseName,
                   {description} AS Description,
                   {area} AS Area,
                   t.dateTraining AS DateTraining,
                   ISNULL(t.numberOfHours, 0) AS Minutes,
                   {initiative} AS Initiative,
                   {schedule} AS Schedule,
                   {entity} AS TrainingEntity,
                   {entityName} AS EntityName,
                   {certified} AS Certified,
                   {valueTraining} AS QualificationLevel,
                   {theme} AS Theme,
                   t.presence AS Presence,
                   t.efficiency AS Efficiency,
                   ISNULL(c.deliveryType, 0) AS DeliveryType
            FROM Training t
            JOIN Employees e ON t.idEmployee = e.idEmployees AND e.deletedAt IS NULL
            JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
            LEFT JOIN TrainingCourse c ON t.idTrainingCourse = c.idTrainingCourse AND c.deletedAt IS NULL
            WHERE t.deletedAt IS NULL AND YEAR(t.dateTraining) = {year}
                  {filter}
            ORDER BY e.number, t.dateTraining, t.name;";
        }

        /// <summary>
        /// Builds placeholder rows for enabled, non-deleted employees with no non-deleted training
        /// dated in the year. The NOT EXISTS uses the same year test as the training actions query,
        /// so an employee never appears in both sources.
        /// </summary>
        private static string BuildAnnexCReportNoTrainingQuery(int year, string employeeFilterSql)
        {
            var filter = employeeFilterSql ?? string.Empty;

            return $@"
            SET DATEFORMAT ymd;
            SELECT e.idEmployees AS IdEmployee,
                   e.number AS Number,
                   {PensionRegimeSql} AS PensionRegime,
                   e.socialSecurity AS SocialSecurityEncrypted,
                   e.name AS EmployeeName,
                   d.name AS DepName,
                   e.rhEmployeeNumber AS RhEmployeeNumber,
                   0 AS TrainingActionOrder,
                   '' AS TrainingReferencePeriod,
                   '' AS CourseName,
                   '' AS Description,
                   '' AS Area,
                   NULL AS DateTraining,
                   0 AS Minutes,
                   '' AS Initiative,
                   '' AS Schedule,
                   '' AS TrainingEntity,
                   '' AS EntityName,
                   '' AS Certified,
                   '' AS QualificationLevel,
                   '' AS Theme,
                   NULL AS Presence,
                   NULL AS Efficiency,
                   0 AS DeliveryType
            FROM Employees e
            JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
            WHERE e.deletedAt IS NULL
                  AND e.enable = 1
                  AND NOT EXISTS (
                      SELECT 1
                      FROM Training t
                      WHERE t.deletedAt IS NULL
                            AND t.idEmployee = e.idEmployees
                            AND YEAR(t.dateTraining) = {year})
                  {filter}
            ORDER BY e.number;";
        }

        /// <summary>
        /// Records a completed mandatory course as a new Training row and returns its id. It
        /// returns null when any id is Guid.Empty, when the course or plan is missing or
        /// soft-deleted, or when the insert reports failure.
        /// </summary>
        public Guid? RegisterMandatoryTrainingCompletion(Guid idEmployee, Guid idTrainingCourse, Guid idTrainingMandatoryPlan, DateTime completionDate)
        {
            if (idEmployee == Guid.Empty || idTrainingCourse == Guid.Empty || idTrainingMandatoryPlan == Guid.Empty)
            {
                return null;
            }

            var course = _repository.Get<TrainingCourseDto>(idTrainingCourse);
            if (course == null || course.DeletedAt.HasValue)
            {
                return null;
            }

            var plan = _repository.Get<TrainingMandatoryPlanDto>(idTrainingMandatoryPlan);
            if (plan == null || plan.DeletedAt.HasValue)
            {
                return null;
            }

            // Minutes come from the plan when it requires a positive amount, otherwise from the
            // course default: a plan value of 0 with a course default of 120 gives 120, and a plan
            // value of 90 gives 90 whatever the course says.
            var numberOfHours = plan.RequiredMinutes > 0 ? plan.RequiredMinutes : course.DefaultMinutes;
            // The date is cut to midnight, so the due date later derived from it carries no time
            // of day; presence and efficiency are both set to true.
            var training = new TrainingDto
            {
                IdTraining = Guid.NewGuid(),
                IdEmployee = idEmployee,
                IdTrainingCourse = idTrainingCourse,
                DateTraining = completionDate.Date,
                NumberOfHours = numberOfHours,
                Presence = true,
                Efficiency = true,
                CreatedAt = DateTime.Now
            };

            // Copies Annex C fields onto the training before insertion, so whatever it sets is
            // saved by the single Insert below.
            TrainingCourseAnnexCFields.ApplyToEmployeeTraining(course, training, plan);

            if (!_repository.Insert(training))
            {
                return null;
            }

            return training.IdTraining;
        }

        /// <summary>
        /// A null or empty list leaves the filter empty and returns every non-deleted employee; the
        /// inner join excludes employees whose department is missing or deleted.
        /// </summary>
        private List<EmployeeBaseRow> LoadEmployeeBaseRows(List<Guid> idEmployeesList)
        {
            var filterClause = string.Empty;
            if (idEmployeesList != null && idEmployeesList.Count > 0)
            {
                filterClause = $" AND e.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})";
            }

            var sql = $@"
            SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS DepName, e.idDepartment AS IdDepartment
            FROM Employees e
            JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
            WHERE e.deletedAt IS NULL{filterClause}
            ORDER BY e.number;";

            return _repository.QueryCustom<EmployeeBaseRow>(sql).ToList();
        }

        /// <summary>
        /// Maps each employee to the set of profile ids from non-deleted EmployeeProfile rows.
        /// Duplicate links collapse into one entry, and employees without profiles get no key.
        /// </summary>
        private Dictionary<Guid, HashSet<Guid>> LoadProfilesByEmployee()
        {
            var profiles = _repository.QueryCustom<EmployeeProfileRow>(@"
            SELECT ep.idEmployee AS IdEmployee, ep.idProfile AS IdProfile
            FROM EmployeeProfile ep
            WHERE ep.deletedAt IS NULL;").ToList();

            var map = new Dictionary<Guid, HashSet<Guid>>();
            foreach (var row in profiles)
            {
                if (!map.TryGetValue(row.IdEmployee, out var set))
                {
                    set = new HashSet<Guid>();
                    map[row.IdEmployee] = set;
                }

                set.Add(row.IdProfile);
            }

            return map;
        }

        private Dictionary<(Guid IdEmployee, Guid IdTrainingCourse), DateTime> LoadLastCompletionsByEmployeeCourse()
        {
            // MAX per employee and course gives the most recent training date. Rows without a
            // course or date are skipped, and dates later than the status asOf are included as
            // well.
            var rows = _repository.QueryCustom<CompletionRow>(@"
            SET DATEFORMAT ymd;
            SELECT t.idEmployee AS IdEmployee, t.idTrainingCourse AS IdTrainingCourse, MAX(t.dateTraining) AS LastDate
            FROM Training t
            WHERE t.deletedAt IS NULL AND t.idTrainingCourse IS NOT NULL AND t.dateTraining IS NOT NULL
            GROUP BY t.idEmployee, t.idTrainingCourse;").ToList();

            var map = new Dictionary<(Guid IdEmployee, Guid IdTrainingCourse), DateTime>();
            foreach (var row in rows)
            {
                // GROUP BY makes each key unique, so the indexer assignment never overwrites an
                // earlier entry.
                map[(row.IdEmployee, row.IdTrainingCourse)] = row.LastDate;
            }

            return map;
        }

        /// <summary>
        /// QueryCustom fills these private row shapes by matching property names to SQL column
        /// aliases, so renaming a property means renaming its alias too.
        /// </summary>
        private sealed class EmployeeBaseRow
        {
            public Guid IdEmployee { get; set; }
            public int Number { get; set; }
            public string Name { get; set; } = string.Empty;
            public string DepName { get; set; } = string.Empty;
            public Guid IdDepartment { get; set; }
        }

        private sealed class EmployeeProfileRow
        {
            public Guid IdEmployee { get; set; }
            public Guid IdProfile { get; set; }
        }

        /// <summary>
        /// LastDate is non-nullable; the query excludes NULL dates, so MAX never yields NULL for a
        /// group.
        /// </summary>
        private sealed class CompletionRow
        {
            public Guid IdEmployee { get; set; }
            public Guid IdTrainingCourse { get; set; }
            public DateTime LastDate { get; set; }
        }

        /// <summary>
        /// Holds the single column returned by the compensation minutes lookup.
        /// </summary>
        private sealed class CompensationMinutesRow
        {
            public int CompensationMinutes { get; set; }
        }

        /// <summary>
        /// Holds only the row id, which SaveWorkerCompensationMinutes uses to load the full entity
        /// for an update.
        /// </summary>
        private sealed class CompensationIdRow
        {
            public Guid IdTrainingAnnexCWorkerCompensation { get; set; }
        }
    }
}
