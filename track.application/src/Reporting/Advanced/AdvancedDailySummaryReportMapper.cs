/*
 * Builds the per-employee view models for the detailed daily summary report from the DataTables of
 * one report section. Day rows are grouped by employee id and attached to one master per
 * selected-employee row, and the employee fields are then merged with the employee aggregates when
 * any are given. Without options the masters only get unique row keys, dd-MM-yyyy dates,
 * black-on-white colours and totals. With options, the method can also add requested employees who
 * have no results, load photos, fill every day of the period or drop employees without days, and
 * colour rows by absence, vacation, holiday or weekend. Totals are computed last, so they include
 * any blank days that were added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.application.ViewModels.Reporting.Advanced;
using track.domain.Entities;

namespace track.application.Reporting.Advanced
{
    /// <summary>
    /// Converte o resultado do ConsultParams (GeneralDayResumeConsultResult) em ViewModels hierárquicos
    /// por funcionário para o relatório do Resumo Diário Detalhado.
    /// </summary>
    public static class AdvancedDailySummaryReportMapper
    {
        /// <summary>
        /// Mapeia os dados devolvidos pelos queries de reporte para a estrutura consumida pelo relatório.
        /// Se options != null, aplica as regras do modo avançado (secção, ShowAbsencesColor, fotografias, FillAllDaysInPeriod).
        /// </summary>
        public static List<AdvancedDailySummaryEmployeeReportViewModel> Map(
            PortalReportsQueries.GeneralDayResumeConsultResult? consultResult,
            IEnumerable<EmployeeAggregateDto>? employeeAggregates,
            AdvancedDailySummaryMapOptions? options = null)
        {
            // A null result returns an empty list even when options ask for requested employees or
            // filled periods, so no blank masters are created in that case.
            if (consultResult == null)
            {
                return new List<AdvancedDailySummaryEmployeeReportViewModel>();
            }

            // With no options the Main section is used; options pick which pair of result and
            // selected-employee tables feeds the rest of the method.
            var (resultTable, selectedTable) = ResolveSectionTables(
                consultResult,
                options?.Section ?? AdvancedDailySummarySection.Main);

            // Day rows are grouped by the employee id text with a case-insensitive comparer, so
            // ids that differ only in letter case still match the selected-employee rows; each
            // group keeps the table's row order.
            var resumeRowsByEmployee = resultTable.Rows
                .Cast<DataRow>()
                .GroupBy(
                    row => AdvancedReportDataTableReader.GetString(row, "idEmployee"),
                    StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.OrdinalIgnoreCase);

            var mastersList = new List<AdvancedDailySummaryEmployeeReportViewModel>();

            // One master is created per selected-employee row, so a duplicated id in that table
            // gives two masters that share the same day rows.
            foreach (DataRow empRow in selectedTable.Rows)
            {
                var employeeId = AdvancedReportDataTableReader.GetString(empRow, "idEmployee");
                var master = new AdvancedDailySummaryEmployeeReportViewModel
                {
                    Employee = MapEmployee(empRow),
                };

                // Employees with no day rows in the result table keep the WorkResumes the view
                // model starts with and are not enriched from day data.
                if (resumeRowsByEmployee.TryGetValue(employeeId, out var dayRows))
                {
                    master.WorkResumes = dayRows
                        .Select(MapWorkResumeRow)
                        .ToList();
                    // Runs after MapEmployee so that only fields still blank after the
                    // selected-employee row are filled from the first day row.
                    EnrichEmployeeFromDayRows(master, dayRows);
                }
                mastersList.Add(master);
            }

            // Merge com os dados dos agregados de funcionários para garantir
            // que nome/departamento/RH vêm sempre da mesma fonte.
            var employeeAggregatesList = employeeAggregates?.ToList() ?? new List<EmployeeAggregateDto>();
            // The merge runs only when at least one aggregate is supplied; otherwise the names and
            // departments come only from the DataTables.
            if (employeeAggregatesList.Count > 0)
            {
                EmployeeInfoMerger.MergeEmployeeDisplayInfo(
                    mastersList.Select(master => master.Employee),
                    employeeAggregatesList);
            }

            // Without options: no requested-employee filling, no photos, no removal of empty
            // masters, and every row is forced to black text on white.
            if (options == null)
            {
                NormalizeWorkResumeRowKeys(mastersList);
                NormalizeWorkResumeDisplayAndDates(mastersList, false, null);
                ComputeEmployeeTotals(mastersList);
                return mastersList;
            }

            // ToDictionary throws ArgumentException if two aggregates share the same IdEmployees,
            // so the aggregates must be unique per employee on this path.
            var aggregatesById = employeeAggregatesList.ToDictionary(aggregate => aggregate.IdEmployees);
            var masters = mastersList;
            // Tracks the employees that already have a master, so requested ids are added at most
            // once, including when the same id is requested twice.
            var existingIds = new HashSet<Guid>(masters.Select(master => master.Employee.IdEmployee));

            // Funcionários solicitados que não vieram nos resultados: adicionar um master com dias em branco se FillAllDaysInPeriod
            foreach (var requestedId in options.RequestedEmployeeIds)
            {
                // Requested employees already found in the results are left as they came from the
                // query.
                if (existingIds.Contains(requestedId))
                {
                    continue;
                }

                // Without FillAllDaysInPeriod, a requested employee who is missing from the
                // results is never added to the report.
                if (!options.FillAllDaysInPeriod)
                {
                    continue;
                }

                var master = new AdvancedDailySummaryEmployeeReportViewModel();
                // If no aggregate matches, the master carries only the id, with number, name and
                // department left at their defaults.
                var employeeInfo = aggregatesById.TryGetValue(requestedId, out var aggregate)
                    ? MapEmployeeFromAggregate(aggregate)
                    : new AdvancedDailySummaryEmployeeInfoViewModel { IdEmployee = requestedId };
                master.Employee = employeeInfo;
                // One blank row is created per calendar day, with both ends included; for example,
                // 1 to 3 March gives three rows.
                master.WorkResumes = CreateBlankDaysForRange(
                    options.StartDate,
                    options.EndDate,
                    master.Employee.IdEmployee,
                    options);

                masters.Add(master);
                // Registering the id here keeps a repeated entry in RequestedEmployeeIds from
                // adding a second blank master.
                existingIds.Add(requestedId);
            }

            if (options.Logic != null)
            {
                // Photos are loaded for every master, including the blank ones just added, and
                // only when a logic context is available.
                PopulateEmployeePhotos(masters, options.Logic);
            }

            // 4) Para cada master: normalizar linhas de resumo (IdWorkResume) depois, se FillAllDaysInPeriod, garantir todos os dias do período (dias em falta: Exists=false, IsDayOff="S", com IdWorkResume gerado)
            foreach (var master in masters)
            {
                // Keys are made unique before the gaps are filled; the blank rows that
                // EnsureAllDaysInRange adds already carry fresh Guids.
                NormalizeWorkResumeRowKeys(master.WorkResumes);

                if (options.FillAllDaysInPeriod)
                {
                    EnsureAllDaysInRange(master, options.StartDate, options.EndDate, options);
                }
            }

            // 4b) Se !options.FillAllDaysInPeriod: remover da lista os masters que ficaram sem nenhum dia
            if (!options.FillAllDaysInPeriod)
            {
                // Drops every master left with zero rows, which includes selected employees who
                // had no day rows in the result table.
                masters = masters.Where(master => master.WorkResumes.Count > 0).ToList();
            }

            // Colours and dates are set after all rows exist, so blank and real rows go through
            // the same colour rules before totals are computed from them.
            NormalizeWorkResumeDisplayAndDates(masters, options.ShowAbsencesColor, options);
            ComputeEmployeeTotals(masters);
            return masters;
        }

        private static (DataTable Result, DataTable SelectedEmployees) ResolveSectionTables(
            PortalReportsQueries.GeneralDayResumeConsultResult consultResult,
            AdvancedDailySummarySection section)
        {
            // Any section value not listed here, Main included, falls back to the main tables.
            return section switch
            {
                AdvancedDailySummarySection.ExtraHours => (consultResult.ResultResumeExtraHours, consultResult.SelectedEmployeesResumeExtraHours),
                AdvancedDailySummarySection.Delays => (consultResult.ResultResumeDelays, consultResult.SelectedEmployeesResumeDelays),
                AdvancedDailySummarySection.Faults => (consultResult.ResultResumeFaults, consultResult.SelectedEmployeesResumeFaults),
                _ => (consultResult.ResultMain, consultResult.SelectedEmployeesMain)
            };
        }

        private static void ComputeEmployeeTotals(IEnumerable<AdvancedDailySummaryEmployeeReportViewModel> masters)
        {
            foreach (var master in masters)
            {
                master.Totals = AdvancedDailySummaryTotalsCalculator.Compute(master);
            }
        }

        private static void NormalizeWorkResumeDisplayAndDates(
            IEnumerable<AdvancedDailySummaryEmployeeReportViewModel> masters,
            bool showAbsencesColor,
            AdvancedDailySummaryMapOptions? options)
        {
            foreach (var master in masters)
            {
                NormalizeWorkResumeDisplayAndDates(master, showAbsencesColor, options);
            }
        }

        /// <summary>
        /// Rewrites DateStr for every dated row as dd-MM-yyyy, replacing the query's dateStr, and
        /// fills WeekDayName only when the query left it blank.
        /// </summary>
        private static void NormalizeWorkResumeDisplayAndDates(
            AdvancedDailySummaryEmployeeReportViewModel master,
            bool showAbsencesColor,
            AdvancedDailySummaryMapOptions? options)
        {
            foreach (var workResume in master.WorkResumes)
            {
                if (workResume.Date.HasValue)
                {
                    workResume.DateStr = workResume.Date.Value.ToString("dd-MM-yyyy");

                    if (string.IsNullOrWhiteSpace(workResume.WeekDayName))
                    {
                        workResume.WeekDayName = Helpers.BusinessCalendarHelper.GetWeekDayName(workResume.Date.Value, 0);
                    }
                }

                // When absence colours are off, the colours from the query are replaced by black
                // on white for every row.
                if (!showAbsencesColor)
                {
                    workResume.Display.TextColor = "Black";
                    workResume.Display.BackColor = "White";
                    continue;
                }

                // Synthetic colours need both a date and a logic context; a row that lacks either
                // gets black on white, even if the query supplied colours.
                var hasSyntheticLogic = workResume.Date.HasValue
                    && options?.Logic != null;

                if (hasSyntheticLogic)
                {
                    ApplySyntheticDayDisplayColors(
                        options!.Logic!,
                        master.Employee.IdEmployee,
                        workResume.Date!.Value,
                        workResume.Display);
                }
                else
                {
                    workResume.Display.TextColor = "Black";
                    workResume.Display.BackColor = "White";
                }

                // A safety net in case ApplySyntheticDayDisplayColors left a colour blank, for
                // example when it returned early on a null logic.
                if (string.IsNullOrWhiteSpace(workResume.Display.TextColor))
                {
                    workResume.Display.TextColor = "Black";
                }

                if (string.IsNullOrWhiteSpace(workResume.Display.BackColor))
                {
                    workResume.Display.BackColor = "White";
                }
            }
        }

        private static void NormalizeWorkResumeRowKeys(IEnumerable<AdvancedDailySummaryEmployeeReportViewModel> masters)
        {
            foreach (var master in masters)
            {
                NormalizeWorkResumeRowKeys(master.WorkResumes);
            }
        }

        /// <summary>
        /// Makes IdWorkResume unique and non-empty within one employee's list; the first occurrence
        /// keeps its id. For example, ids [A, A, Empty] become [A, new1, new2]. Uniqueness is not
        /// enforced across employees.
        /// </summary>
        private static void NormalizeWorkResumeRowKeys(List<AdvancedDailySummaryWorkResumeRowViewModel> workResumes)
        {
            var seenIds = new HashSet<Guid>();

            foreach (var workResume in workResumes)
            {
                if (workResume.IdWorkResume == Guid.Empty || !seenIds.Add(workResume.IdWorkResume))
                {
                    workResume.IdWorkResume = Guid.NewGuid();
                    // The new id is recorded so that a later row holding the same value is also
                    // given a new id.
                    seenIds.Add(workResume.IdWorkResume);
                }
            }
        }

        /// <summary>
        /// Copies number, name, department and HR number from the first day row, but only into
        /// fields that are still blank; an EmployeeNumber of 0 counts as blank.
        /// </summary>
        private static void EnrichEmployeeFromDayRows(
            AdvancedDailySummaryEmployeeReportViewModel master,
            IReadOnlyList<DataRow> dayRows)
        {
            if (dayRows.Count == 0)
            {
                return;
            }

            var firstDay = dayRows[0];

            if (master.Employee.EmployeeNumber == 0)
            {
                master.Employee.EmployeeNumber = AdvancedReportDataTableReader.GetInt32(firstDay, "number");
            }

            if (string.IsNullOrEmpty(master.Employee.EmployeeName))
            {
                master.Employee.EmployeeName = AdvancedReportDataTableReader.GetString(firstDay, "name");
            }

            if (string.IsNullOrEmpty(master.Employee.DepartmentName))
            {
                master.Employee.DepartmentName = AdvancedReportDataTableReader.GetString(firstDay, "depName");
            }

            if (string.IsNullOrEmpty(master.Employee.RhEmployeeNumber))
            {
                master.Employee.RhEmployeeNumber = AdvancedReportDataTableReader.GetString(firstDay, "rhEmployeeNumber");
            }
        }

        private static void EnsureAllDaysInRange(
            AdvancedDailySummaryEmployeeReportViewModel master,
            DateTime startDate,
            DateTime endDate,
            AdvancedDailySummaryMapOptions options)
        {
            // Dates are compared by their date part, so a row dated 2 March 14:00 still covers 2
            // March.
            var existingDates = new HashSet<DateTime>(
                master.WorkResumes.Where(workResume => workResume.Date.HasValue).Select(workResume => workResume.Date!.Value.Date));

            var workResumesList = master.WorkResumes.ToList();

            // Adds a blank row for each day of the inclusive range that has no row; if the start
            // date is after the end date, nothing is added.
            for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
            {
                if (!existingDates.Contains(day))
                {
                    workResumesList.Add(CreateBlankWorkResumeRow(day, master.Employee.IdEmployee, options));
                }
            }

            // Sorts the rows by date, with undated rows placed last through MaxValue; rows outside
            // the range are kept. For example, a range of 1 to 3 with an existing row on the 2nd
            // gives rows 1, 2, 3, and the stable OrderBy keeps same-date rows in their existing
            // order.
            master.WorkResumes = workResumesList
                .OrderBy(workResume => workResume.Date ?? DateTime.MaxValue)
                .ToList();
        }

        /// <summary>
        /// Returns one blank row per day from startDate to endDate, both included, and an empty
        /// list when the start is after the end.
        /// </summary>
        private static List<AdvancedDailySummaryWorkResumeRowViewModel> CreateBlankDaysForRange(
            DateTime startDate,
            DateTime endDate,
            Guid employeeId,
            AdvancedDailySummaryMapOptions options)
        {
            var rows = new List<AdvancedDailySummaryWorkResumeRowViewModel>();

            for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
            {
                rows.Add(CreateBlankWorkResumeRow(day, employeeId, options));
            }

            return rows;
        }

        /// <summary>
        /// Blank days are marked Exists=false and IsDayOff="S" with empty hour, movement, package
        /// and extra-hour models, and get a new Guid so row keys stay unique.
        /// </summary>
        private static AdvancedDailySummaryWorkResumeRowViewModel CreateBlankWorkResumeRow(
            DateTime date,
            Guid employeeId,
            AdvancedDailySummaryMapOptions options)
        {
            var row = new AdvancedDailySummaryWorkResumeRowViewModel
            {
                IdWorkResume = Guid.NewGuid(),
                Date = date,
                DateStr = date.ToString("dd-MM-yyyy"),
                WeekDayName = Helpers.BusinessCalendarHelper.GetWeekDayName(date, 0),
                WeekCalc = Helpers.BusinessCalendarHelper.GetWeekCalc(date),
                Hours = new AdvancedDailySummaryHoursViewModel(),
                Movements = new AdvancedDailySummaryMovementViewModel(),
                PackageHours = new AdvancedDailySummaryPackageHoursViewModel(),
                ExtraHours = new AdvancedDailySummaryExtraHoursViewModel(),
                Display = new AdvancedDailySummaryDisplayViewModel
                {
                    Exists = false,
                    IsDayOff = "S"
                }
            };

            // The logic context is passed unchecked; if it is null, ApplySyntheticDayDisplayColors
            // returns early and the colours stay blank until the later normalization fills them.
            if (options?.ShowAbsencesColor == true)
            {
                ApplySyntheticDayDisplayColors(options.Logic!, employeeId, date, row.Display);
            }

            return row;
        }

        /// <summary>
        /// Chooses day colours in order of precedence: an absence first, then vacation, then
        /// holiday, then weekend; if none applies, the colours already on the display are kept
        /// after normalization.
        /// </summary>
        private static void ApplySyntheticDayDisplayColors(
            track.application.Interfaces.ILogicContext logic,
            Guid employeeId,
            DateTime date,
            AdvancedDailySummaryDisplayViewModel display)
        {
            if (logic == null)
            {
                return;
            }

            // The incoming colours are captured first so they can be restored when no rule gives a
            // back colour or when a lookup throws.
            var defaultBackColor = display.BackColor;
            var defaultTextColor = display.TextColor;

            try
            {
                var dayStart = date.Date;
                // Covers the day from 00:00:00 to 23:59:59, so the absence query sees only that
                // calendar day.
                var dayEnd = dayStart.AddDays(1).AddSeconds(-1);
                var absencesInDay = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                    new List<Guid> { employeeId },
                    dayStart,
                    dayEnd);

                var hasAbsence = absencesInDay != null && absencesInDay.Count > 0;
                var isOnVacation = logic.Core.IsEmployeeOnVacations(employeeId.ToString(), date, out _);
                var textColor = string.Empty;
                var backColor = string.Empty;

                if (hasAbsence)
                {
                    // Only the first returned absence decides the colours when several fall on the
                    // same day.
                    var firstAbsence = absencesInDay![0];
                    backColor = firstAbsence.Reason?.BackColor ?? string.Empty;
                    textColor = firstAbsence.Reason?.TextColor ?? string.Empty;
                }
                else if (isOnVacation)
                {
                    backColor = logic.Parameters!.ParametersDto.VacationsBackColor;
                    textColor = logic.Parameters.ParametersDto.VacationsTextColor;
                }
                else if (logic.Core.VerifyHolidays(date, employeeId))
                {
                    backColor = logic.Parameters!.ParametersDto.HolidaysBackColor;
                    textColor = logic.Parameters.ParametersDto.HolidaysTextColor;
                }
                else if (Helpers.BusinessCalendarHelper.IsWeekend(date))
                {
                    backColor = logic.Parameters!.ParametersDto.WeekendsBackColor;
                    textColor = logic.Parameters.ParametersDto.WeekendsTextColor;
                }

                // The back colour decides whether the chosen rule wins; an absence whose reason
                // has no back colour falls back to the defaults, without checking vacation or
                // holiday, and a blank text colour becomes Black.
                if (!string.IsNullOrWhiteSpace(backColor))
                {
                    display.BackColor = NormalizeReportColor(backColor, "White");
                    display.TextColor = NormalizeReportColor(textColor, "Black");
                }
                else
                {
                    display.BackColor = NormalizeReportColor(defaultBackColor, "White");
                    display.TextColor = NormalizeReportColor(defaultTextColor, "Black");
                }
            }
            catch
            {
                display.BackColor = NormalizeReportColor(defaultBackColor, "White");
                display.TextColor = NormalizeReportColor(defaultTextColor, "Black");
            }
        }

        /// <summary>
        /// Returns the fallback for null or whitespace; otherwise the trimmed name is passed to
        /// NormalizeDrawingColorName.
        /// </summary>
        private static string NormalizeReportColor(string? color, string fallback)
        {
            if (string.IsNullOrWhiteSpace(color))
            {
                return fallback;
            }

            return Helpers.StringHelper.NormalizeDrawingColorName(color.Trim());
        }

        /// <summary>
        /// Runs one picture query per employee with a non-empty id and uses the first result; an
        /// absent or zero-length image leaves PhotoBytes unchanged.
        /// </summary>
        private static void PopulateEmployeePhotos(
            IEnumerable<AdvancedDailySummaryEmployeeReportViewModel> masters,
            track.application.Interfaces.ILogicContext logic)
        {
            foreach (var master in masters)
            {
                var employeeId = master.Employee.IdEmployee;
                if (employeeId == Guid.Empty)
                {
                    continue;
                }

                var employeePictures = logic.CrudService.GetByColumn<EmployeePictureDto>(employeeId, "idEmployee");
                var employeePicture = employeePictures.FirstOrDefault();
                if (employeePicture?.ImageBytes is { Length: > 0 })
                {
                    master.Employee.PhotoBytes = employeePicture.ImageBytes;
                }
            }
        }

        /// <summary>
        /// Used only for requested employees who have no results; department and HR number become
        /// empty strings when null, and Function and TeleworkInfo are not set.
        /// </summary>
        private static AdvancedDailySummaryEmployeeInfoViewModel MapEmployeeFromAggregate(EmployeeAggregateDto aggregate)
        {
            return new AdvancedDailySummaryEmployeeInfoViewModel
            {
                IdEmployee = aggregate.IdEmployees,
                EmployeeNumber = aggregate.Employee.Number,
                EmployeeName = aggregate.Employee.Name,
                DepartmentName = aggregate.Department?.Name ?? string.Empty,
                RhEmployeeNumber = aggregate.Employee.RhEmployeeNumber ?? string.Empty,
            };
        }

        /// <summary>
        /// Reads the employee header fields from a selected-employee row; these column names must
        /// match the ones the query returns.
        /// </summary>
        private static AdvancedDailySummaryEmployeeInfoViewModel MapEmployee(DataRow row)
        {
            return new AdvancedDailySummaryEmployeeInfoViewModel
            {
                IdEmployee = AdvancedReportDataTableReader.GetGuid(row, "idEmployee"),
                EmployeeNumber = AdvancedReportDataTableReader.GetInt32(row, "number"),
                EmployeeName = AdvancedReportDataTableReader.GetString(row, "name"),
                DepartmentName = AdvancedReportDataTableReader.GetString(row, "depName"),
                RhEmployeeNumber = AdvancedReportDataTableReader.GetString(row, "rhEmployeeNumber"),
                Function = AdvancedReportDataTableReader.GetString(row, "function"),
                TeleworkInfo = AdvancedReportDataTableReader.GetString(row, "teleworkInfo"),
            };
        }

        /// <summary>
        /// The column names are lookup keys kept as spelled in the data, such as efectiveHours and
        /// extraHoursAproved, and renaming one here would read a different column. EffectiveHours
        /// prefers efectiveHoursOriginal and uses efectiveHours only when the original is empty,
        /// while EffectiveHoursOriginal keeps the raw original value.
        /// </summary>
        private static AdvancedDailySummaryWorkResumeRowViewModel MapWorkResumeRow(DataRow row)
        {
            var effectiveHours = AdvancedReportDataTableReader.GetString(row, "efectiveHoursOriginal");
            if (string.IsNullOrEmpty(effectiveHours))
            {
                effectiveHours = AdvancedReportDataTableReader.GetString(row, "efectiveHours");
            }

            return new AdvancedDailySummaryWorkResumeRowViewModel
            {
                IdWorkResume = AdvancedReportDataTableReader.GetGuid(row, "idWorkResume"),
                Date = AdvancedReportDataTableReader.GetDateTime(row, "date"),
                DateStr = AdvancedReportDataTableReader.GetString(row, "dateStr"),
                WeekDayName = AdvancedReportDataTableReader.GetString(row, "weekDayName"),
                WeekCalc = AdvancedReportDataTableReader.GetInt32(row, "weekCalc"),
                ExtraInfo = AdvancedReportDataTableReader.GetString(row, "extraInfo"),
                AbsenceInfo = AdvancedReportDataTableReader.GetString(row, "absenceInfo"),
                ScheduleInfo = AdvancedReportDataTableReader.GetString(row, "scheduleInfo"),
                Zones = AdvancedReportDataTableReader.GetString(row, "zones"),
                Observations = AdvancedReportDataTableReader.GetString(row, "observations"),
                Hours = new AdvancedDailySummaryHoursViewModel
                {
                    ExpectedHours = AdvancedReportDataTableReader.GetString(row, "expectedHours"),
                    EffectiveHoursOriginal = AdvancedReportDataTableReader.GetString(row, "efectiveHoursOriginal"),
                    EffectiveHours = effectiveHours,
                    FullEffectiveWorkHours = AdvancedReportDataTableReader.GetString(row, "fullEfectiveWorkHours"),
                    Late = AdvancedReportDataTableReader.GetString(row, "late"),
                    HoursExpectedWork = AdvancedReportDataTableReader.GetSingle(row, "HoursExpectedWork"),
                    HoursEffectiveWork = AdvancedReportDataTableReader.GetSingle(row, "HoursEfectiveWork"),
                    HoursLateTime = AdvancedReportDataTableReader.GetSingle(row, "HoursLateTime"),
                    HoursExtra = AdvancedReportDataTableReader.GetSingle(row, "HoursExtra"),
                    EffectiveWorkHoursManual = AdvancedReportDataTableReader.GetBoolean(row, "efectiveWorkHoursManual"),
                    EffectiveWorkHoursManualValue = AdvancedReportDataTableReader.GetString(row, "efectiveWorkHoursManualValue"),
                    NightWork = AdvancedReportDataTableReader.GetString(row, "nightWork"),
                    DiurnalWork = AdvancedReportDataTableReader.GetString(row, "diurnalWork"),
                },
                Movements = new AdvancedDailySummaryMovementViewModel
                {
                    MovEntry1 = AdvancedReportDataTableReader.GetString(row, "movEntry1"),
                    MovExit1 = AdvancedReportDataTableReader.GetString(row, "movExit1"),
                    MovEntry2 = AdvancedReportDataTableReader.GetString(row, "movEntry2"),
                    MovExit2 = AdvancedReportDataTableReader.GetString(row, "movExit2"),
                    MovEntry3 = AdvancedReportDataTableReader.GetString(row, "movEntry3"),
                    MovExit3 = AdvancedReportDataTableReader.GetString(row, "movExit3"),
                    MovEntry4 = AdvancedReportDataTableReader.GetString(row, "movEntry4"),
                    MovExit4 = AdvancedReportDataTableReader.GetString(row, "movExit4"),
                    MovEntry5 = AdvancedReportDataTableReader.GetString(row, "movEntry5"),
                    MovExit5 = AdvancedReportDataTableReader.GetString(row, "movExit5"),
                    M1 = AdvancedReportDataTableReader.GetDateTime(row, "m1"),
                    M2 = AdvancedReportDataTableReader.GetDateTime(row, "m2"),
                    M3 = AdvancedReportDataTableReader.GetDateTime(row, "m3"),
                    M4 = AdvancedReportDataTableReader.GetDateTime(row, "m4"),
                    M5 = AdvancedReportDataTableReader.GetDateTime(row, "m5"),
                    M6 = AdvancedReportDataTableReader.GetDateTime(row, "m6"),
                    M7 = AdvancedReportDataTableReader.GetDateTime(row, "m7"),
                    M8 = AdvancedReportDataTableReader.GetDateTime(row, "m8"),
                    M9 = AdvancedReportDataTableReader.GetDateTime(row, "m9"),
                    M10 = AdvancedReportDataTableReader.GetDateTime(row, "m10"),
                    StartOfDay = AdvancedReportDataTableReader.GetDateTime(row, "startOfDay"),
                    EndOfDay = AdvancedReportDataTableReader.GetDateTime(row, "endOfDay"),
                    MovementsDetails = AdvancedReportDataTableReader.GetString(row, "movementsDetails"),
                },
                PackageHours = new AdvancedDailySummaryPackageHoursViewModel
                {
                    PackageHoursMonthBefore = AdvancedReportDataTableReader.GetString(row, "packageHoursMonthBefore"),
                    PackageHoursBalanceDay = AdvancedReportDataTableReader.GetString(row, "packageHoursBalanceDay"),
                    PackageHoursBalanceMonth = AdvancedReportDataTableReader.GetString(row, "packageHoursBalanceMonth"),
                    PackageHoursBalanceMonthAccumulated = AdvancedReportDataTableReader.GetString(row, "packageHoursBalanceMonthAccumulated"),
                    PackageHoursBalanceDayManual = AdvancedReportDataTableReader.GetString(row, "packageHoursBalanceDayManual"),
                    PackageHoursBalanceDayOriginal = AdvancedReportDataTableReader.GetString(row, "packageHoursBalanceDayOriginal"),
                    IdHoursPackageResume = AdvancedReportDataTableReader.GetString(row, "idHoursPackageResume"),
                    HourPackageApproved = AdvancedReportDataTableReader.GetBoolean(row, "hourPackageApproved"),
                },
                ExtraHours = new AdvancedDailySummaryExtraHoursViewModel
                {
                    ExtraHours = AdvancedReportDataTableReader.GetString(row, "extraHours"),
                    ExtraHoursOriginalValue = AdvancedReportDataTableReader.GetString(row, "extraHoursOriginalValue"),
                    ExtraHoursManualValue = AdvancedReportDataTableReader.GetString(row, "extraHoursManualValue"),
                    ExtraHoursToDisplay = AdvancedReportDataTableReader.GetString(row, "extraHoursToDisplay"),
                    ExtraHoursApproved = AdvancedReportDataTableReader.GetBoolean(row, "extraHoursAproved"),
                    ExtraHoursDefault = AdvancedReportDataTableReader.GetString(row, "extraHoursDefault"),
                    ExtraHoursFirstExtraHour = AdvancedReportDataTableReader.GetString(row, "extraHoursFirstExtraHour"),
                    ExtraHoursSecondExtraHour = AdvancedReportDataTableReader.GetString(row, "extraHoursSecondExtraHour"),
                    ExtraHoursThirdExtraHour = AdvancedReportDataTableReader.GetString(row, "extraHoursThirdExtraHour"),
                    ExtraHoursSaturdays = AdvancedReportDataTableReader.GetString(row, "extraHoursSaturdays"),
                    ExtraHoursSundays = AdvancedReportDataTableReader.GetString(row, "extraHoursSundays"),
                    ExtraHoursHolidays = AdvancedReportDataTableReader.GetString(row, "extraHoursHolidays"),
                    ExtraHoursDay = AdvancedReportDataTableReader.GetString(row, "extraHoursDay"),
                    ExtraHoursNight = AdvancedReportDataTableReader.GetString(row, "extraHoursNight"),
                    ExtraHoursNocturnal = AdvancedReportDataTableReader.GetString(row, "extraHoursNocturnal"),
                    ExtraHoursUntilLimit = AdvancedReportDataTableReader.GetString(row, "extraHoursUntilLimit"),
                    ExtraHoursAfterLimit = AdvancedReportDataTableReader.GetString(row, "extraHoursAfterLimit"),
                    ExtraHoursOnDayOff = AdvancedReportDataTableReader.GetString(row, "extraHoursOnDayOff"),
                    ExtraHoursWorkOnHolidays = AdvancedReportDataTableReader.GetString(row, "extraHoursWorkOnHolidays"),
                    ExtraHoursWorkOnSundays = AdvancedReportDataTableReader.GetString(row, "extraHoursWorkOnSundays"),
                    ExtraHoursWorkOnSaturdays = AdvancedReportDataTableReader.GetString(row, "extraHoursWorkOnSaturdays"),
                    ExtraHoursFirstExtraHourNight = AdvancedReportDataTableReader.GetString(row, "extraHoursFirstExtraHourNight"),
                    ExtraHoursSecondExtraHourNight = AdvancedReportDataTableReader.GetString(row, "extraHoursSecondExtraHourNight"),
                    ExtraHoursOnDayOffNight = AdvancedReportDataTableReader.GetString(row, "extraHoursOnDayOffNight"),
                },
                Display = new AdvancedDailySummaryDisplayViewModel
                {
                    TextColor = AdvancedReportDataTableReader.GetString(row, "textColor"),
                    BackColor = AdvancedReportDataTableReader.GetString(row, "backColor"),
                    HasErrors = AdvancedReportDataTableReader.GetString(row, "hasErrors"),
                    Exists = AdvancedReportDataTableReader.GetBoolean(row, "exists"),
                    Faults = AdvancedReportDataTableReader.GetBoolean(row, "faults"),
                    Closed = AdvancedReportDataTableReader.GetBoolean(row, "closed"),
                    ClosedToEmployees = AdvancedReportDataTableReader.GetBoolean(row, "closedToEmployees"),
                    JustificationByEmployee = AdvancedReportDataTableReader.GetBoolean(row, "justificationByEmployee"),
                    SystemAbsencesDeleted = AdvancedReportDataTableReader.GetBoolean(row, "systemAbsencesDeleted"),
                    HasVacations = AdvancedReportDataTableReader.GetString(row, "hasVacations"),
                    HasAbsences = AdvancedReportDataTableReader.GetString(row, "hasAbsences"),
                    IsDayOff = AdvancedReportDataTableReader.GetString(row, "isDayOff"),
                },
            };
        }
    }
}
