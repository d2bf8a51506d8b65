/*
 * Builds the absence and vacation reports from employee lists passed in by the caller. Each public
 * method returns an empty result on a null or empty list. Otherwise it reads the vacations,
 * absences or work resumes of all the employees at once for the whole range, and then filters
 * those lists per employee in memory. GetVacationResumeReport also asks the core logic for one
 * resume per employee. Dates for absences come from GetAbsenceCalendarDate, and figures are
 * written as text through FormatDays, FormatTime and FormatPercent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Reporting
{
    /// <summary>
    /// Absence and vacation reports.
    /// </summary>
    public class AbsenceReport : ReportBase
    {
        public AbsenceReport(ILogicContext logic)
            : base(logic)
        {
        }

        /// <summary>
        /// One row per employee with the year's vacation account: the days of the year
        /// (Expected), the approved days carried over (Older), their sum (Total), the vacation days
        /// approved and those already taken, the approved absences that discount vacations this
        /// year and next year, and the balance (Total less the days marked and the absences that
        /// discount this year). Days are written with up to two decimals.
        /// </summary>
        public List<VacationResumeReportViewModel> GetVacationResumeReport(List<EmployeeReportDto> employeeReportList, int year)
        {
            var result = new List<VacationResumeReportViewModel>();
            // A null or empty list returns an empty result without calling any repository.
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            // Ids are made distinct so an employee listed twice is fetched once; the loop walks
            // the original list, though, so a duplicate still gives a duplicate row.
            var ids = employeeReportList.Select(e => e.IdEmployees).Distinct().ToList();
            var yearStart = new DateTime(year, 1, 1);
            // The year ends at 23:59:59 on 31 December so the range covers the whole last day.
            var yearEnd = new DateTime(year, 12, 31, 23, 59, 59);
            // A null from either repository becomes an empty list, so the per-employee filters
            // below never see null.
            var vacations = pLogic.VacationRepository.GetVacationListDto(ids, yearStart, yearEnd, 0) ?? new List<VacationDto>();
            var absences = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, yearStart, yearEnd) ?? new List<AbsenceWithReasonDto>();
            // Today is read once, so every employee's Enjoyed figure uses the same cutoff even if
            // the run passes midnight.
            var today = DateTime.Today;

            foreach (var employee in employeeReportList)
            {
                // The resume is fetched once per employee; a null becomes a new VacationResumeDto
                // so the reads below do not fail.
                var resume = pLogic.Core.CalcVacationsResume(employee.IdEmployees, year) ?? new VacationResumeDto();
                var employeeVacations = vacations.Where(v => v.IdEmployees == employee.IdEmployees).ToList();
                // Absences without a Reason are dropped here, since the sums below read Reason
                // fields.
                var employeeAbsences = absences.Where(a => a.IdEmployee == employee.IdEmployees && a.Reason != null).ToList();

                // Example: a resume Total of 22 and 3 older approved days give a total of 25,
                // shown as Expected 22, Older 3 and Total 25.
                double older = VacationHelper.GetApprovedOlderVacationDays(resume);
                double total = resume.Total + older;
                double approved = VacationHelper.SumApprovedVacationDays(employeeVacations);
                // Enjoyed applies the same sum as Approved, but only to the vacations dated today
                // or earlier, so one dated next week counts in Approved but not in Enjoyed.
                double enjoyed = VacationHelper.SumApprovedVacationDays(
                    employeeVacations.Where(v => VacationHelper.GetVacationCalendarDate(v) <= today).ToList());
                double absencesYear = VacationHelper.SumApprovedAbsencesDiscountingCurrentYear(employeeAbsences);
                // An absence counts toward next year only when its reason has
                // DiscountFromVacationsNextYear equal to 1 and both Approved and
                // ApprovedBySuperior are true; each such absence adds its
                // GetAbsenceVacationDayWeight.
                double absencesNextYear = employeeAbsences
                    .Where(a => a.Reason.DiscountFromVacationsNextYear == 1 && a.Absence.Approved && a.Absence.ApprovedBySuperior)
                    .Sum(a => VacationHelper.GetAbsenceVacationDayWeight(a));

                // Every figure goes through FormatDays; Balance comes from
                // CalculateVacationBalance, using the total and only this employee's vacations and
                // absences.
                result.Add(new VacationResumeReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name ?? string.Empty,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                    Expected = FormatDays(resume.Total),
                    Older = FormatDays(older),
                    Total = FormatDays(total),
                    Approved = FormatDays(approved),
                    Enjoyed = FormatDays(enjoyed),
                    AbsencesYear = FormatDays(absencesYear),
                    AbsencesNextYear = FormatDays(absencesNextYear),
                    Balance = FormatDays(VacationHelper.CalculateVacationBalance(total, employeeVacations, employeeAbsences))
                });
            }

            return result;
        }

        /// <summary>
        /// One row per employee with one Days entry per date of the range: the reason's
        /// abbreviation and colours on a day with an absence, "F" or "F1/2" in the vacation
        /// colours on a vacation day (a vacation wins over an absence), blank otherwise. The
        /// totals are the vacation days and the absence time, system faults counting as
        /// unjustified and every other reason as justified.
        /// </summary>
        public List<AbsenceReportViewModel> GetAbsenceReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            var result = new List<AbsenceReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            // Cutting the start to midnight keeps each loop date at midnight, so it compares equal
            // to the calendar dates below; e.g. a start of 3 March 10:00 walks 3 March 00:00, 4
            // March 00:00 and on while the date stays at or before the end from GetEndDay.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            var ids = employeeReportList.Select(e => e.IdEmployees).Distinct().ToList();
            var absences = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, startDate, endDate) ?? new List<AbsenceWithReasonDto>();
            // This call omits the extra argument that GetVacationResumeReport and
            // GetVacationByGroupReport pass to GetVacationListDto.
            var vacations = pLogic.VacationRepository.GetVacationListDto(ids, startDate, endDate) ?? new List<VacationDto>();

            foreach (var employee in employeeReportList)
            {
                var employeeAbsences = absences.Where(a => a.IdEmployee == employee.IdEmployees && a.Reason != null).ToList();
                var employeeVacations = vacations.Where(v => v.IdEmployees == employee.IdEmployees).ToList();

                var row = new AbsenceReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name ?? string.Empty,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty
                };

                // There is one Days entry per calendar date in the range, so every employee's row
                // has the same number of entries and the columns line up.
                for (var date = startDate; date <= endDate; date = date.AddDays(1))
                {
                    // A day with neither a vacation nor an absence keeps the values a new
                    // AbsenceReportDaysViewModel starts with.
                    var day = new AbsenceReportDaysViewModel();
                    // All the vacations on the date are gathered, since more than one part day can
                    // fall on a date; only the first absence on the date is shown.
                    var dayVacations = employeeVacations.Where(v => VacationHelper.IsSameVacationCalendarDate(v, date)).ToList();
                    var dayAbsence = employeeAbsences.FirstOrDefault(a => GetAbsenceCalendarDate(a) == date);

                    if (dayVacations.Count > 0)
                    {
                        // Example: two vacations weighing 0.5 each sum to 1 and show "F", while a
                        // single 0.5 shows "F1/2". Colours come from the vacation parameters, not
                        // from the vacation row.
                        day.Value = VacationHelper.SumVacationDaysByCalendarDate(dayVacations) >= 1 ? "F" : "F1/2";
                        day.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                        day.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                    }
                    else if (dayAbsence != null)
                    {
                        // A reason with a blank abbreviation shows "A"; the reason's own colours
                        // are used as they are.
                        day.Value = string.IsNullOrWhiteSpace(dayAbsence.Reason.Abbreviation) ? "A" : dayAbsence.Reason.Abbreviation;
                        day.BackgroundColor = dayAbsence.Reason.BackColor;
                        day.ForegroundColor = dayAbsence.Reason.TextColor;
                    }

                    row.Days.Add(day);
                }

                // The totals take in every absence of the employee in the range, not just the
                // first one per date shown in Days.
                var justified = TimeSpan.Zero;
                var unjustified = TimeSpan.Zero;
                foreach (var absence in employeeAbsences)
                {
                    // Each absence adds its Hours and Minutes whatever its NumberDays; e.g.
                    // justified absences of 2 h 30 and 1 h 45 give 04:15.
                    var time = new TimeSpan(absence.Hours, absence.Minutes, 0);
                    if (DomainLogicHelper.IsSystemFault(absence.Reason.IdReasons))
                        unjustified = unjustified.Add(time);
                    else
                        justified = justified.Add(time);
                }

                // Vacancies adds up the vacations with SumVacationDaysByCalendarDate and shows up
                // to two decimals with the current culture's separator.
                row.Vacancies = FormatDays(VacationHelper.SumVacationDaysByCalendarDate(employeeVacations));
                row.JustAbsences = FormatTime(justified);
                row.InjustAbsences = FormatTime(unjustified);
                result.Add(row);
            }

            return result;
        }

        /// <summary>
        /// One row per employee and reason among the reasons chosen: the whole-day absences
        /// (NumberDays set), the partial-day absences and their time, and the days of the month
        /// they fall on. countAbsenteeismOption filters the reasons as the absence repository
        /// does (0 all, 1 those that count as absenteeism, 2 those that do not).
        /// </summary>
        public List<AbsenceTypeReportViewModel> GetAbsenceTypeReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate, List<Guid> reasonList, int countAbsenteeismOption)
        {
            var result = new List<AbsenceTypeReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            var ids = employeeReportList.Select(e => e.IdEmployees).Distinct().ToList();
            // The reason list and countAbsenteeismOption go to the repository, which does the
            // filtering. The range is widened to whole days as in GetAbsenceReport.
            var absences = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, startDate.Date, AppConstants.GetEndDay(endDate), reasonList, countAbsenteeismOption)
                ?? new List<AbsenceWithReasonDto>();

            foreach (var employee in employeeReportList)
            {
                // Grouping by IdReasons gives one row per employee and reason with at least one
                // absence; a reason with no absence for an employee gives no row.
                var byReason = absences
                    .Where(a => a.IdEmployee == employee.IdEmployees && a.Reason != null)
                    .GroupBy(a => a.IdReasons);

                foreach (var reasonAbsences in byReason)
                {
                    // The first absence's Reason stands for the whole group, since every member
                    // shares IdReasons.
                    var reason = reasonAbsences.First().Reason;
                    // NumberDays of 1 or more makes a whole day, and below 1 a partial day. Only
                    // partial days add to AbsenceTime. Example: NumberDays 1, then 0 with 2 h,
                    // then 0 with 1 h 30 give EntireDays 1, AbsenceDays 2 and AbsenceTime 03:30.
                    var entireDays = reasonAbsences.Where(a => a.Absence.NumberDays >= 1).ToList();
                    var partialDays = reasonAbsences.Where(a => a.Absence.NumberDays < 1).ToList();
                    var time = partialDays.Aggregate(TimeSpan.Zero, (total, a) => total.Add(new TimeSpan(a.Hours, a.Minutes, 0)));

                    // Reason shows "Code - Name", or only Name when the code is blank. Days lists
                    // each distinct date once, in ascending order, as dd-MM-yyyy joined by "; ".
                    result.Add(new AbsenceTypeReportViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        EmployeeName = employee.Name ?? string.Empty,
                        Department = employee.DepartmentName ?? string.Empty,
                        RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                        Reason = string.IsNullOrWhiteSpace(reason.Code) ? reason.Name : reason.Code + " - " + reason.Name,
                        EntireDays = entireDays.Count.ToString(CultureInfo.CurrentCulture),
                        AbsenceDays = partialDays.Count.ToString(CultureInfo.CurrentCulture),
                        AbsenceTime = FormatTime(time),
                        Days = string.Join("; ", reasonAbsences.Select(GetAbsenceCalendarDate).Distinct().OrderBy(d => d).Select(d => d.ToString("dd-MM-yyyy")))
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Per employee: the days with expected work and their expected time (work resumes), the
        /// time of the absences whose reason counts as absenteeism, the time of the system faults,
        /// and both as a share of the expected time. A whole-day absence counts the day's expected
        /// time. The totals add the employees up.
        /// </summary>
        public AbsenteeismReportResult GetAbsenteeismReport(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            var result = new AbsenteeismReportResult();
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return result;

            // The range is widened to whole days as in the other reports.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            // Employees come from LoadEmployees here, not from a caller's DTO list, so the
            // department name is looked up from IdDepartment below.
            var employees = LoadEmployees(idEmployeesList);
            // The resumes supply the expected time per day. Ordering by employee and date makes
            // the FirstOrDefault below pick the earliest resume when one date has more than one.
            var resumes = CrudService.GetByFilters<WorkResumeDto>(new[]
                {
                    CrudFilter.In(nameof(WorkResumeDto.IdEmployee), idEmployeesList),
                    CrudFilter.Between(nameof(WorkResumeDto.Date), startDate, endDate)
                },
                CrudOrderBy.Ascending(nameof(WorkResumeDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(WorkResumeDto.Date)));
            var absences = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployeesList, startDate, endDate) ?? new List<AbsenceWithReasonDto>();

            foreach (var employee in employees)
            {
                var employeeResumes = resumes.Where(r => r.IdEmployee == employee.IdEmployees).ToList();
                // Expected time is the sum of MinWorkHoursTimeSpan over the employee's resumes;
                // e.g. 20 resumes of 8 h give 160:00.
                var minWorkHours = employeeResumes.Aggregate(TimeSpan.Zero, (total, r) => total.Add(r.MinWorkHoursTimeSpan));
                var absenceTime = TimeSpan.Zero;
                var faultTime = TimeSpan.Zero;

                foreach (var absence in absences.Where(a => a.IdEmployee == employee.IdEmployees && a.Reason != null))
                {
                    var time = new TimeSpan(absence.Hours, absence.Minutes, 0);
                    // A whole-day absence takes that day's expected time from the resumes in place
                    // of its own Hours and Minutes, and with no resume on that date it counts as
                    // zero.
                    if (absence.Absence.NumberDays >= 1)
                    {
                        var date = GetAbsenceCalendarDate(absence);
                        time = employeeResumes.FirstOrDefault(r => r.Date.Date == date)?.MinWorkHoursTimeSpan ?? TimeSpan.Zero;
                    }

                    // System faults are checked first and always go to fault time, so a fault
                    // reason with CountAbsenteeism 1 is not counted twice. Other reasons count
                    // only when CountAbsenteeism is 1, and the rest are left out.
                    if (DomainLogicHelper.IsSystemFault(absence.Reason.IdReasons))
                        faultTime = faultTime.Add(time);
                    else if (absence.Reason.CountAbsenteeism == 1)
                        absenceTime = absenceTime.Add(time);
                }

                // DaysWork counts only resumes whose expected time is above zero. Absenteeism is
                // absence plus fault time over expected time; e.g. 4 h plus 4 h over 160 h gives
                // 5%.
                result.Items.Add(new AbsenteeismReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name ?? string.Empty,
                    Department = GetDepartmentName(employee.IdDepartment),
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                    DaysWork = employeeResumes.Count(r => r.MinWorkHoursTimeSpan.TotalMinutes > 0).ToString(CultureInfo.CurrentCulture),
                    MinWorkHours = FormatTime(minWorkHours),
                    Absences = FormatTime(absenceTime),
                    TotalFaults = FormatTime(faultTime),
                    Absenteeism = FormatPercent(absenceTime + faultTime, minWorkHours)
                });

                // Totals keep raw TimeSpans, so the overall percentage comes from summed times
                // rather than from averaging each employee's percentage.
                result.Totals.TotalMinHours += minWorkHours;
                result.Totals.TotalAbsences += absenceTime;
                result.Totals.TotalFault += faultTime;
            }

            result.Totals.TotalAbsenteeism = FormatPercent(result.Totals.TotalAbsences + result.Totals.TotalFault, result.Totals.TotalMinHours);
            return result;
        }

        /// <summary>
        /// The vacations of the chosen months, approved and only marked: period 0 is the month
        /// given by option (1 to 12), 1 the quarter and 2 the semester given by option (from 0),
        /// 3 the whole year. One row per month and employee with one entry per day of the month,
        /// and one totals row per month with the days approved and not approved on each day.
        /// </summary>
        public VacationByGroupReportResult GetVacationByGroupReport(List<EmployeeReportDto> employeeReportList, int year, int period, int option)
        {
            var result = new VacationByGroupReportResult();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            IEnumerable<int> months;
            // Example: period 1 with option 2 gives months 7 to 9, and period 2 with option 1
            // gives months 7 to 12. Any period other than 0, 1 or 2 takes the whole year.
            switch (period)
            {
                case 0:
                    months = new[] { option };
                    break;
                case 1:
                    months = Enumerable.Range(option * 3 + 1, 3);
                    break;
                case 2:
                    months = Enumerable.Range(option * 6 + 1, 6);
                    break;
                default:
                    months = Enumerable.Range(1, 12);
                    break;
            }

            // Months outside 1 to 12 are dropped, so period 1 with option 4 (months 13 to 15) or
            // period 0 with option 13 leaves nothing and returns an empty result.
            var selectedMonths = months.Where(m => m >= 1 && m <= 12).ToList();
            if (selectedMonths.Count == 0)
                return result;

            var ids = employeeReportList.Select(e => e.IdEmployees).Distinct().ToList();
            // The selected months are always consecutive and ascending, so one fetch from the
            // first day of the first month to the end of the last covers them all.
            var periodStart = new DateTime(year, selectedMonths.First(), 1);
            var periodEnd = AppConstants.GetEndDay(new DateTime(year, selectedMonths.Last(), DateTime.DaysInMonth(year, selectedMonths.Last())));
            var vacations = pLogic.VacationRepository.GetVacationListDto(ids, periodStart, periodEnd, 0) ?? new List<VacationDto>();

            // Rows are built month by month with every employee inside each month, so Rows holds
            // every employee of one month before any row of the next.
            foreach (var month in selectedMonths)
            {
                var daysInMonth = DateTime.DaysInMonth(year, month);
                var totals = new VacationByGroupTotalsRowViewModel { Month = month, Year = year };
                result.SelectedMonths.Add(new SelectedMonthViewModel { Month = month, Year = year });

                foreach (var employee in employeeReportList)
                {
                    var row = new VacationByGroupReportViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                        Name = employee.Name ?? string.Empty,
                        Department = employee.DepartmentName ?? string.Empty,
                        Month = month,
                        Year = year
                    };

                    for (int dayNumber = 1; dayNumber <= daysInMonth; dayNumber++)
                    {
                        var date = new DateTime(year, month, dayNumber);
                        // Each day starts as White on Black with no value, and days without a
                        // vacation keep that.
                        var day = new VacationByGroupDayViewModel { Day = dayNumber, BackColor = "White", TextColor = "Black" };
                        var dayVacations = vacations.Where(v => v.IdEmployees == employee.IdEmployees && VacationHelper.IsSameVacationCalendarDate(v, date)).ToList();

                        if (dayVacations.Count > 0)
                        {
                            var weight = VacationHelper.SumVacationDaysByCalendarDate(dayVacations);
                            day.Value = weight >= 1 ? "F" : "F1/2";

                            // One fully approved vacation on the date is enough to colour the day
                            // as approved and add the whole day's weight to ApprovedByDay;
                            // otherwise the weight goes to NotApprovedByDay. Example: an approved
                            // and a marked vacation of 0.5 each on day 10 add 1 to
                            // ApprovedByDay[9].
                            if (dayVacations.Any(VacationHelper.IsFullyApprovedVacation))
                            {
                                day.BackColor = VacationCalendarColors.ApprovedBackColor;
                                day.TextColor = VacationCalendarColors.ApprovedTextColor;
                                totals.ApprovedByDay[dayNumber - 1] += weight;
                            }
                            else
                            {
                                day.BackColor = VacationCalendarColors.MarkedBackColor;
                                day.TextColor = VacationCalendarColors.MarkedTextColor;
                                totals.NotApprovedByDay[dayNumber - 1] += weight;
                            }
                        }

                        row.Days.Add(day);
                    }

                    result.Rows.Add(row);
                }

                result.Totals.Add(totals);
            }

            return result;
        }

        /// <summary>
        /// One row per employee with the approved vacation days of each month of the year,
        /// written by VacationHelper.BuildVacationsString (with the days of each period when
        /// showPeriodTotal, and periods split only by rest days joined when
        /// groupConsecutivePeriods), and the year's total days.
        /// </summary>
        public List<VacationReportViewModel> GetVacationReport(List<EmployeeReportDto> employeeReportList, int year, bool showPeriodTotal, bool groupConsecutivePeriods)
        {
            var result = new List<VacationReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            var ids = employeeReportList.Select(e => e.IdEmployees).Distinct().ToList();
            // The whole year is fetched once, and each month is then picked out of this list by
            // calendar date.
            var vacations = pLogic.VacationRepository.GetVacationListDto(ids, new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59))
                ?? new List<VacationDto>();

            foreach (var employee in employeeReportList)
            {
                var employeeVacations = vacations.Where(v => v.IdEmployees == employee.IdEmployees).ToList();
                var monthTexts = new string[12];

                for (int month = 1; month <= 12; month++)
                {
                    // Days are the distinct calendar days of the month that hold any vacation,
                    // sorted, so a date with two vacations appears once; e.g. vacations on 3, 3, 5
                    // and 4 May give [3, 4, 5].
                    var days = employeeVacations
                        .Select(VacationHelper.GetVacationCalendarDate)
                        .Where(d => d.Year == year && d.Month == month)
                        .Select(d => d.Day)
                        .Distinct()
                        .OrderBy(d => d)
                        .ToList();

                    // Each month's text is built from its day list and stored at index month - 1,
                    // which Month1 to Month12 read back in order.
                    monthTexts[month - 1] = VacationHelper.BuildVacationsString(pLogic, employee.IdEmployees, month, year, days, showPeriodTotal, groupConsecutivePeriods);
                }

                // Total runs SumVacationDaysByCalendarDate over every vacation of the year, not
                // over the per-month day lists.
                result.Add(new VacationReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name ?? string.Empty,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                    Month1 = monthTexts[0],
                    Month2 = monthTexts[1],
                    Month3 = monthTexts[2],
                    Month4 = monthTexts[3],
                    Month5 = monthTexts[4],
                    Month6 = monthTexts[5],
                    Month7 = monthTexts[6],
                    Month8 = monthTexts[7],
                    Month9 = monthTexts[8],
                    Month10 = monthTexts[9],
                    Month11 = monthTexts[10],
                    Month12 = monthTexts[11],
                    Total = FormatDays(VacationHelper.SumVacationDaysByCalendarDate(employeeVacations))
                });
            }

            return result;
        }

        /// <summary>
        /// The day an absence row stands for: its process date, or its start when that is unset.
        /// </summary>
        private static DateTime GetAbsenceCalendarDate(AbsenceWithReasonDto absence)
        {
            // Example: a process date of 7 May 14:00 gives 7 May. A process date that is default,
            // or falls on the day of GetMinimunDate, falls back to the start date's day. Times are
            // dropped so the result compares with midnight dates.
            return absence.Absence.DateOfProccess != default(DateTime) && absence.Absence.DateOfProccess.Date != AppConstants.GetMinimunDate().Date
                ? absence.Absence.DateOfProccess.Date
                : absence.StartDate.Date;
        }

        private static string FormatTime(TimeSpan time)
        {
            // Hours come from TotalHours, so times over a day do not wrap: 26 h 5 min gives
            // "26:05", and 5 h gives "05:00".
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", (int)time.TotalHours, time.Minutes);
        }

        private static string FormatPercent(TimeSpan part, TimeSpan whole)
        {
            // A zero or negative whole returns "0%" instead of dividing; otherwise e.g. 90 min of
            // 480 gives 18.75% with the current culture's separator.
            if (whole.TotalMinutes <= 0)
                return "0%";

            return (part.TotalMinutes / whole.TotalMinutes * 100).ToString("0.##", CultureInfo.CurrentCulture) + "%";
        }

        private static string FormatDays(double days)
        {
            // Shows up to two decimals and drops trailing zeros in the current culture: 2.5 gives
            // "2.5" or "2,5" by culture, and 3 gives "3".
            return days.ToString("0.##", CultureInfo.CurrentCulture);
        }
    }
}
