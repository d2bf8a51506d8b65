/*
 * Builds the production-management report of hours logged on tasks, split by cost center and week.
 * Build loads the selected tasks and their cost center names, then lays out one week band per cost
 * center and week number covering each day of the date range. It then fetches the selected
 * employees' movements on those tasks. Movements are optionally narrowed by department, matched to
 * their band, grouped per employee and paired into entry/exit intervals per weekday. The output is
 * a flat list of rows (a department header, one row per employee and a week total for each band
 * with data), plus matching band descriptors and a grand total in minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.TaskManagement;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Reporting
{
    /// <summary>
    /// Relatório de horas de movimentações por tarefa (gestão da produção).
    /// </summary>
    public static class TaskManagementHoursByDepartmentReportBuilder
    {
        /// <summary>
        /// Value-equality record, so two keys with the same cost center and week number find the
        /// same dictionary and hash set entry.
        /// </summary>
        private sealed record WeekBandKey
        {
            public Guid IdCostCenter { get; init; }
            public int WeekNumber { get; init; }
        }

        /// <summary>
        /// Calendar of one band. Each weekday property holds the first date in the report range
        /// that fell on that weekday in this week, and stays null when the range does not reach
        /// that day. For example, a range starting on a Wednesday leaves Monday and Tuesday of its
        /// first band null.
        /// </summary>
        private sealed class WeekBandState
        {
            public Guid IdCostCenter { get; init; }
            public string CostCenterName { get; init; } = string.Empty;
            public int WeekNumber { get; init; }
            public DateTime? Monday { get; set; }
            public DateTime? Tuesday { get; set; }
            public DateTime? Wednesday { get; set; }
            public DateTime? Thursday { get; set; }
            public DateTime? Friday { get; set; }
            public DateTime? Saturday { get; set; }
            public DateTime? Sunday { get; set; }
        }

        /// <summary>
        /// Working data for one employee in one band: raw movement times bucketed by weekday, then
        /// minute totals filled by RecalculateTotals. Each list must already be in chronological
        /// order when totals are computed.
        /// </summary>
        private sealed class EmployeeWeekAccumulator
        {
            public Guid IdEmployee { get; init; }
            public int Number { get; init; }
            public string Name { get; init; } = string.Empty;
            public string DepName { get; init; } = string.Empty;
            public string RhEmployeeNumber { get; init; } = string.Empty;
            public List<DateTime> MondayMovs { get; } = new();
            public List<DateTime> TuesdayMovs { get; } = new();
            public List<DateTime> WednesdayMovs { get; } = new();
            public List<DateTime> ThursdayMovs { get; } = new();
            public List<DateTime> FridayMovs { get; } = new();
            public List<DateTime> SaturdayMovs { get; } = new();
            public List<DateTime> SundayMovs { get; } = new();
            public int MondayTotal { get; set; }
            public int TuesdayTotal { get; set; }
            public int WednesdayTotal { get; set; }
            public int ThursdayTotal { get; set; }
            public int FridayTotal { get; set; }
            public int SaturdayTotal { get; set; }
            public int SundayTotal { get; set; }
            public int TotalWeek { get; set; }
        }

        /// <summary>
        /// Returns an empty view model, not null, when tasks or employees are null or empty, when
        /// no task id resolves, when the movement query throws, or when it returns nothing. A null
        /// or empty departmentIds means no department filter.
        /// </summary>
        public static TaskManagementHoursByDepartmentReportViewModel Build(
            ILogicContext logic,
            IReadOnlyList<Guid> taskIds,
            IReadOnlyList<Guid> employeeIds,
            IReadOnlyList<Guid> departmentIds,
            DateTime startDate,
            DateTime endDate)
        {
            var result = new TaskManagementHoursByDepartmentReportViewModel();
            if (taskIds == null || taskIds.Count == 0 || employeeIds == null || employeeIds.Count == 0)
            {
                return result;
            }

            // The start is truncated to midnight so the day-by-day walk in BuildWeekBands steps
            // along date boundaries; both bounds are also passed to the movement query.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            // Only tasks that exist are kept, ordered by name; if none of the requested ids
            // resolve, the report is empty.
            var tasks = logic.CrudService.GetByFilter<TaskManagementDto>(
                CrudFilter.In<Guid>("IdTaskManagement", taskIds.ToList()),
                CrudOrderBy.Ascending("Name"));

            if (tasks.Count == 0) return result;

            // Caches cost center names so each distinct cost center is fetched once. A missing
            // cost center maps to an empty name, and tasks without a cost center are skipped here
            // and get no week bands.
            var costCenterNames = new Dictionary<Guid, string>();
            foreach (var task in tasks)
            {
                if (task.IdCostCenter == Guid.Empty) continue;
                if (!costCenterNames.ContainsKey(task.IdCostCenter))
                {
                    var cc = logic.CrudService.Get<CostCenterDto>(task.IdCostCenter);
                    costCenterNames[task.IdCostCenter] = cc?.Name ?? string.Empty;
                }
            }

            // Distinct non-empty cost centers; each one gets its own set of week bands.
            var costCenterIds = tasks.Select(t => t.IdCostCenter).Where(id => id != Guid.Empty).Distinct().ToList();
            // Null lets every department pass; a set gives constant-time membership checks in both
            // movement passes below.
            var departmentFilter = departmentIds != null && departmentIds.Count > 0
                ? new HashSet<Guid>(departmentIds)
                : null;

            var weekBandStates = BuildWeekBands(costCenterIds, costCenterNames, startDate, endDate);

            List<TaskManagementMovementForHoursReportDto> movementsForHours;
            // A failure of the repository query is logged and yields the empty report instead of
            // propagating to the caller.
            try
            {
                var empList = employeeIds.ToList();
                // Task ids come from the loaded tasks rather than the request, so ids that did not
                // resolve are not queried.
                var taskList = tasks.Select(t => t.IdTaskManagement).Distinct().ToList();
                movementsForHours = logic.MovementRepository.GetTaskManagementMovementsForHoursReport(empList, taskList, startDate, endDate);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("TaskManagementHoursByDepartmentReportBuilder.Build movements", ex);
                return result;
            }

            if (movementsForHours.Count == 0) return result;

            var weekBands = weekBandStates;
            // First pass: collect only the bands that contain at least one qualifying movement, so
            // inactive bands produce neither rows nor a band descriptor.
            var weekBandsWithData = new HashSet<WeekBandKey>();
            foreach (var mov in movementsForHours)
            {
                if (departmentFilter != null && !departmentFilter.Contains(mov.IdDepartment)) continue;

                // The movement date is adjusted according to the IgnoreSecondsOfMovements
                // parameter. Every later step repeats this same adjustment, so week matching and
                // day bucketing stay consistent with this pass.
                var dateMov = DomainLogicHelper.GetCorrectMovementDate(
                    logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                    new MovementDto { Date = mov.Date });
                var weekNum = BusinessCalendarHelper.GetWeekCalc(dateMov);
                var key = new WeekBandKey { IdCostCenter = mov.IdCostCenter, WeekNumber = weekNum };
                // Movements whose cost center and week have no band are dropped. This covers cost
                // centers not among the loaded tasks and week numbers never reached by the range
                // walk.
                if (!weekBands.TryGetValue(key, out var state)) continue;

                var weekStart = GetWeekStart(state);
                var weekEnd = GetWeekEnd(state);
                // A year of 2000 is the sentinel GetWeekStart and GetWeekEnd return for a band
                // with no days. The date check also rejects a movement whose week number matches
                // but whose date lies outside the band's recorded days.
                if (weekStart.Year == 2000 || dateMov.Date < weekStart.Date || dateMov.Date > weekEnd.Date) continue;

                weekBandsWithData.Add(key);
            }

            var rowsList = new List<TaskManagementHoursByDepartmentRowViewModel>();
            var totalFinal = 0;

            // Rows are emitted in cost center name order, then by week number, the same order used
            // for WeekBands at the end.
            var orderedBands = weekBandsWithData
                .OrderBy(k => GetCostCenterSortName(costCenterNames, k.IdCostCenter))
                .ThenBy(k => k.WeekNumber)
                .ToList();

            foreach (var key in orderedBands)
            {
                var state = weekBands[key];
                // Second pass: all movements are re-scanned for each band with the same cost
                // center, week and department tests as the first pass. Both passes must be changed
                // together or a band could be listed with no rows, or rows could appear for an
                // unlisted band.
                var weekMovs = movementsForHours
                    .Where(m => m.IdCostCenter == key.IdCostCenter &&
                                BusinessCalendarHelper.GetWeekCalc(DomainLogicHelper.GetCorrectMovementDate(
                                    logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                                    new MovementDto { Date = m.Date })) == key.WeekNumber &&
                                (departmentFilter == null || departmentFilter.Contains(m.IdDepartment)))
                    .ToList();

                if (weekMovs.Count == 0) continue;

                var weekStart = GetWeekStart(state);
                var weekEnd = GetWeekEnd(state);
                if (weekStart.Year == 2000) continue;

                // Sorting by employee, then time, puts each employee's movements in chronological
                // order. CalcNumberMinutes relies on that order to pair entries with exits, and
                // GroupBy keeps element order within each group.
                weekMovs = weekMovs
                    .Where(m =>
                    {
                        var dm = DomainLogicHelper.GetCorrectMovementDate(
                            logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                            new MovementDto { Date = m.Date });
                        return dm.Date >= weekStart.Date && dm.Date <= weekEnd.Date;
                    })
                    .OrderBy(m => m.IdEmployee)
                    .ThenBy(m => m.Date)
                    .ToList();

                if (weekMovs.Count == 0) continue;

                // The header uses the department name of the first movement after sorting, that of
                // the lowest employee id. A band whose employees span several departments still
                // gets a single header.
                var depName = weekMovs[0].DepartmentName;
                rowsList.Add(CreateDepartmentHeaderRow(state, key.WeekNumber, depName));

                var employeeGroups = weekMovs.GroupBy(m => m.IdEmployee);
                var weekTotalMinutes = 0;

                foreach (var grp in employeeGroups)
                {
                    // Number, name, department and RH number come from the employee's first
                    // movement in the band; a null RH number becomes an empty string.
                    var acc = new EmployeeWeekAccumulator
                    {
                        IdEmployee = grp.Key,
                        Number = grp.First().EmployeeNumber,
                        Name = grp.First().EmployeeName,
                        DepName = grp.First().DepartmentName,
                        RhEmployeeNumber = grp.First().RhEmployeeNumber ?? string.Empty
                    };

                    foreach (var mov in grp)
                    {
                        var dateMov = DomainLogicHelper.GetCorrectMovementDate(
                            logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                            new MovementDto { Date = mov.Date });
                        // Each adjusted time goes into its weekday list; the band's date range
                        // check above already limits them to this week.
                        ApplyMovementToDay(acc, dateMov);
                    }

                    // The employee's week total adds into the band total, and each band total adds
                    // into the report's final total.
                    RecalculateTotals(acc);
                    weekTotalMinutes += acc.TotalWeek;
                    rowsList.Add(CreateEmployeeRow(state, key.WeekNumber, acc));
                }

                totalFinal += weekTotalMinutes;
                // Each band closes with its total row, after all of its employee rows.
                rowsList.Add(CreateWeekTotalRow(state, key.WeekNumber, depName, weekTotalMinutes));
            }

            result.TotalFinalMinutes = totalFinal;
            // Band descriptors cover exactly the bands that produced rows, in the same
            // name-then-week order.
            result.WeekBands = weekBandsWithData
                .Select(key => weekBands[key])
                .OrderBy(s => s.CostCenterName)
                .ThenBy(s => s.WeekNumber)
                .Select(ToWeekBandViewModel)
                .ToList();
            result.Rows = rowsList;
            return result;
        }

        /// <summary>
        /// For each cost center, walks every day from startDate to endDate. It creates a band the
        /// first time a week number appears and records the day under its weekday. For example, two
        /// cost centers and a range touching three week numbers give six bands.
        /// </summary>
        private static Dictionary<WeekBandKey, WeekBandState> BuildWeekBands(
            List<Guid> costCenterIds,
            Dictionary<Guid, string> costCenterNames,
            DateTime startDate,
            DateTime endDate)
        {
            var weekBands = new Dictionary<WeekBandKey, WeekBandState>();
            foreach (var ccId in costCenterIds)
            {
                // d starts at midnight and advances a day at a time, so the comparison with
                // endDate decides whether the last day is visited.
                for (var d = startDate; d <= endDate; d = d.AddDays(1))
                {
                    var weekNum = BusinessCalendarHelper.GetWeekCalc(d);
                    var key = new WeekBandKey { IdCostCenter = ccId, WeekNumber = weekNum };
                    if (!weekBands.TryGetValue(key, out var state))
                    {
                        state = new WeekBandState
                        {
                            IdCostCenter = ccId,
                            CostCenterName = GetCostCenterSortName(costCenterNames, ccId),
                            WeekNumber = weekNum,
                        };
                        weekBands[key] = state;
                    }

                    SetWeekDayDate(state, d);
                }
            }

            return weekBands;
        }

        /// <summary>
        /// The ??= keeps the first date seen for a weekday, so if one week number covers two dates
        /// on the same weekday, the earlier date wins.
        /// </summary>
        private static void SetWeekDayDate(WeekBandState state, DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday: state.Monday ??= date; break;
                case DayOfWeek.Tuesday: state.Tuesday ??= date; break;
                case DayOfWeek.Wednesday: state.Wednesday ??= date; break;
                case DayOfWeek.Thursday: state.Thursday ??= date; break;
                case DayOfWeek.Friday: state.Friday ??= date; break;
                case DayOfWeek.Saturday: state.Saturday ??= date; break;
                case DayOfWeek.Sunday: state.Sunday ??= date; break;
            }
        }

        /// <summary>
        /// Returns the first filled weekday scanning Monday to Sunday, for example Wednesday when
        /// the range starts midweek. When no day is set it returns 1 January 2000 as a sentinel,
        /// which Build detects by year.
        /// </summary>
        private static DateTime GetWeekStart(WeekBandState state)
        {
            if (state.Monday.HasValue) return state.Monday.Value;
            if (state.Tuesday.HasValue) return state.Tuesday.Value;
            if (state.Wednesday.HasValue) return state.Wednesday.Value;
            if (state.Thursday.HasValue) return state.Thursday.Value;
            if (state.Friday.HasValue) return state.Friday.Value;
            if (state.Saturday.HasValue) return state.Saturday.Value;
            if (state.Sunday.HasValue) return state.Sunday.Value;
            return new DateTime(2000, 1, 1);
        }

        /// <summary>
        /// Returns the first filled weekday scanning from Sunday back to Monday, with the same
        /// year-2000 sentinel when no day is set.
        /// </summary>
        private static DateTime GetWeekEnd(WeekBandState state)
        {
            if (state.Sunday.HasValue) return state.Sunday.Value;
            if (state.Saturday.HasValue) return state.Saturday.Value;
            if (state.Friday.HasValue) return state.Friday.Value;
            if (state.Thursday.HasValue) return state.Thursday.Value;
            if (state.Wednesday.HasValue) return state.Wednesday.Value;
            if (state.Tuesday.HasValue) return state.Tuesday.Value;
            if (state.Monday.HasValue) return state.Monday.Value;
            return new DateTime(2000, 1, 1);
        }

        /// <summary>
        /// Buckets by weekday only, so callers must ensure the time lies in this band's week.
        /// </summary>
        private static void ApplyMovementToDay(EmployeeWeekAccumulator acc, DateTime dateMov)
        {
            switch (dateMov.DayOfWeek)
            {
                case DayOfWeek.Sunday: acc.SundayMovs.Add(dateMov); break;
                case DayOfWeek.Monday: acc.MondayMovs.Add(dateMov); break;
                case DayOfWeek.Tuesday: acc.TuesdayMovs.Add(dateMov); break;
                case DayOfWeek.Wednesday: acc.WednesdayMovs.Add(dateMov); break;
                case DayOfWeek.Thursday: acc.ThursdayMovs.Add(dateMov); break;
                case DayOfWeek.Friday: acc.FridayMovs.Add(dateMov); break;
                case DayOfWeek.Saturday: acc.SaturdayMovs.Add(dateMov); break;
            }
        }

        /// <summary>
        /// Each weekday list is paired on its own, so an interval never spans from one day's list
        /// into the next.
        /// </summary>
        private static void RecalculateTotals(EmployeeWeekAccumulator acc)
        {
            acc.MondayTotal = CalcNumberMinutes(acc.MondayMovs);
            acc.TuesdayTotal = CalcNumberMinutes(acc.TuesdayMovs);
            acc.WednesdayTotal = CalcNumberMinutes(acc.WednesdayMovs);
            acc.ThursdayTotal = CalcNumberMinutes(acc.ThursdayMovs);
            acc.FridayTotal = CalcNumberMinutes(acc.FridayMovs);
            acc.SaturdayTotal = CalcNumberMinutes(acc.SaturdayMovs);
            acc.SundayTotal = CalcNumberMinutes(acc.SundayMovs);
            acc.TotalWeek = acc.MondayTotal + acc.TuesdayTotal + acc.WednesdayTotal + acc.ThursdayTotal
                + acc.FridayTotal + acc.SaturdayTotal + acc.SundayTotal;
        }

        /// <summary>
        /// Pairs movements in list order: the first of each pair is the entry and the second the
        /// exit, and their difference is added. For example, 08:00, 12:00, 13:00, 17:30 gives 240 +
        /// 270 = 510 minutes. With 08:00, 12:00, 13:00 the unpaired 13:00 adds nothing and the
        /// result is 240. An empty list gives 0.
        /// </summary>
        private static int CalcNumberMinutes(List<DateTime> list)
        {
            var timeOut = TimeSpan.Zero;
            // Year 2000 marks that no entry is pending; it is restored after each closed pair.
            var lastMov = new DateTime(2000, 1, 1);
            foreach (var movTime in list)
            {
                if (lastMov.Year != 2000)
                {
                    timeOut += (movTime - lastMov);
                    lastMov = new DateTime(2000, 1, 1);
                    continue;
                }

                lastMov = movTime;
            }

            // The cast truncates fractional minutes, so 90.5 minutes becomes 90.
            return (int)timeOut.TotalMinutes;
        }

        /// <summary>
        /// Joins times as HH:mm separated by " - ", for example "08:00 - 12:00 - 13:00*". It
        /// appends "*" when the count is odd, flagging the movement CalcNumberMinutes left
        /// unpaired. An empty list gives an empty string.
        /// </summary>
        private static string ListDateTimeToString(List<DateTime> list)
        {
            var str = string.Empty;
            foreach (var dateMov in list)
            {
                str += str == string.Empty ? dateMov.ToString("HH:mm") : " - " + dateMov.ToString("HH:mm");
            }

            if ((list.Count % 2) != 0)
            {
                str += "*";
            }

            return str;
        }

        /// <summary>
        /// Header rows carry only the band calendar and the department name; Guid.Empty as employee
        /// id distinguishes them from employee rows.
        /// </summary>
        private static TaskManagementHoursByDepartmentRowViewModel CreateDepartmentHeaderRow(
            WeekBandState band,
            int weekNumber,
            string depName)
        {
            var row = CreateBaseRow(band, weekNumber, HoursByDepartmentRowKind.DepartmentHeader);
            row.IdEmployees = Guid.Empty;
            row.Name = depName;
            row.DepName = depName;
            return row;
        }

        /// <summary>
        /// Overwrites the "00:00" day totals set by CreateBaseRow with computed values, beside the
        /// joined movement times for each day.
        /// </summary>
        private static TaskManagementHoursByDepartmentRowViewModel CreateEmployeeRow(
            WeekBandState band,
            int weekNumber,
            EmployeeWeekAccumulator acc)
        {
            var row = CreateBaseRow(band, weekNumber, HoursByDepartmentRowKind.Employee);
            row.IdEmployees = acc.IdEmployee;
            row.Number = acc.Number;
            row.Name = acc.Name;
            row.DepName = acc.DepName;
            row.RhEmployeeNumber = acc.RhEmployeeNumber;
            row.MondayMovsStr = ListDateTimeToString(acc.MondayMovs);
            row.MondayTotalStr = FormatMinutes(acc.MondayTotal);
            row.TuesdayMovsStr = ListDateTimeToString(acc.TuesdayMovs);
            row.TuesdayTotalStr = FormatMinutes(acc.TuesdayTotal);
            row.WednesdayMovsStr = ListDateTimeToString(acc.WednesdayMovs);
            row.WednesdayTotalStr = FormatMinutes(acc.WednesdayTotal);
            row.ThursdayMovsStr = ListDateTimeToString(acc.ThursdayMovs);
            row.ThursdayTotalStr = FormatMinutes(acc.ThursdayTotal);
            row.FridayMovsStr = ListDateTimeToString(acc.FridayMovs);
            row.FridayTotalStr = FormatMinutes(acc.FridayTotal);
            row.SaturdayMovsStr = ListDateTimeToString(acc.SaturdayMovs);
            row.SaturdayTotalStr = FormatMinutes(acc.SaturdayTotal);
            row.SundayMovsStr = ListDateTimeToString(acc.SundayMovs);
            row.SundayTotalStr = FormatMinutes(acc.SundayTotal);
            row.TotalMinutes = acc.TotalWeek;
            row.TotalStr = FormatMinutes(acc.TotalWeek);
            return row;
        }

        /// <summary>
        /// The total row carries only the band total; its day totals stay empty as set by
        /// CreateBaseRow.
        /// </summary>
        private static TaskManagementHoursByDepartmentRowViewModel CreateWeekTotalRow(
            WeekBandState band,
            int weekNumber,
            string depName,
            int totalMinutes)
        {
            var row = CreateBaseRow(band, weekNumber, HoursByDepartmentRowKind.WeekTotal);
            row.IdEmployees = AppIdentifiers.Default1;
            row.Name = "Total";
            row.DepName = depName;
            row.TotalMinutes = totalMinutes;
            row.TotalStr = FormatMinutes(totalMinutes);
            return row;
        }
       
        /// <summary>
        /// Fills the band fields shared by all row kinds. Each weekday date is formatted, or left
        /// empty where the band has no such day. Day totals start as "00:00" only for employee rows
        /// and stay empty for header and total rows.
        /// </summary>
        private static TaskManagementHoursByDepartmentRowViewModel CreateBaseRow(
            WeekBandState band,
            int weekNumber,
            HoursByDepartmentRowKind rowKind)
        {
            return new TaskManagementHoursByDepartmentRowViewModel
            {
                IdCostCenter = band.IdCostCenter,
                CostCenterName = band.CostCenterName,
                Week = weekNumber,
                RowKind = rowKind,
                MondayDate = FormatDate(band.Monday),
                TuesdayDate = FormatDate(band.Tuesday),
                WednesdayDate = FormatDate(band.Wednesday),
                ThursdayDate = FormatDate(band.Thursday),
                FridayDate = FormatDate(band.Friday),
                SaturdayDate = FormatDate(band.Saturday),
                SundayDate = FormatDate(band.Sunday),
                MondayTotalStr = rowKind == HoursByDepartmentRowKind.Employee
                    ? "00:00"
                    : string.Empty,
                TuesdayTotalStr = rowKind == HoursByDepartmentRowKind.Employee
                    ? "00:00"
                    : string.Empty,
                WednesdayTotalStr = rowKind == HoursByDepartmentRowKind.Employee
                    ? "00:00"
                    : string.Empty,
                ThursdayTotalStr = rowKind == HoursByDepartmentRowKind.Employee
                    ? "00:00"
                    : string.Empty,
                FridayTotalStr = rowKind == HoursByDepartmentRowKind.Employee
                    ? "00:00"
                    : string.Empty,
                SaturdayTotalStr = rowKind == HoursByDepartmentRowKind.Employee
                    ? "00:00"
                    : string.Empty,
                SundayTotalStr = rowKind == HoursByDepartmentRowKind.Employee
                    ? "00:00"
                    : string.Empty,
            };
        }

        /// <summary>
        /// A null day formats to an empty string; otherwise the date is written as yyyy-MM-dd.
        /// </summary>
        private static string FormatDate(DateTime? date)
        {
            if (!date.HasValue) return string.Empty;
            return date.Value.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Converts the minutes to a TimeSpan and formats it with
        /// DateTimeHelper.TimeSpanToHourFormat.
        /// </summary>
        private static string FormatMinutes(int minutes)
        {
            return DateTimeHelper.TimeSpanToHourFormat(TimeSpan.FromMinutes(minutes));
        }

        /// <summary>
        /// Returns the cached name, or an empty string when the id is not cached. It serves both as
        /// the sort key and as the band's display name.
        /// </summary>
        private static string GetCostCenterSortName(Dictionary<Guid, string> costCenterNames, Guid costCenterId)
        {
            return costCenterNames.TryGetValue(costCenterId, out var name) ? name : string.Empty;
        }

        /// <summary>Exposto para teste unitário da contagem de minutos.</summary>
        public static int CalcNumberMinutesForTests(List<DateTime> movementTimes) => CalcNumberMinutes(movementTimes);

        /// <summary>Exposto para teste unitário da formatação de movimentações.</summary>
        public static string FormatMovementTimesForTests(List<DateTime> movementTimes) => ListDateTimeToString(movementTimes);

        /// <summary>
        /// Maps a band to its view model with the same date formatting the rows use, so band
        /// headers and rows show identical dates.
        /// </summary>
        private static TaskManagementHoursByDepartmentWeekBandViewModel ToWeekBandViewModel(WeekBandState state)
        {
            return new TaskManagementHoursByDepartmentWeekBandViewModel
            {
                IdCostCenter = state.IdCostCenter,
                Name = state.CostCenterName,
                Number = state.WeekNumber,
                Monday = FormatDate(state.Monday),
                Tuesday = FormatDate(state.Tuesday),
                Wednesday = FormatDate(state.Wednesday),
                Thursday = FormatDate(state.Thursday),
                Friday = FormatDate(state.Friday),
                Saturday = FormatDate(state.Saturday),
                Sunday = FormatDate(state.Sunday),
            };
        }
    }
}
