/*
 * Builds weekly, monthly and yearly schedule grids for a list of employees, one row per employee
 * (the yearly grid has one row per employee and month). Each report method first loads all the
 * data for every employee and the whole period in bulk: profile schedules, approved schedule
 * changes, change requests, scales, absences with reasons, vacations and AI schedules. It then
 * resolves each employee's per-day schedule through pLogic.Core.GetSchedulesDictionary and walks
 * the period one day at a time. For each day the cell text and colours come from the schedule,
 * then are overlaid by vacation, absence or holiday, in that order of priority. The monthly report
 * also totals hours and can read and write a per-employee month balance record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Reporting
{
    public class ScheduleReport : ReportBase
    {
        #region Constructors

        /// <summary>
        /// Only passes the logic context to ReportBase; the pLogic member that every method below
        /// reads from (repositories, CrudService, Core, Parameters) comes from that base.
        /// </summary>
        public ScheduleReport(ILogicContext logic) : base(logic)
        { }

        #endregion

        #region GetScheduleByWeekReport

        /// <summary>
        /// Returns an empty header and empty data list when there are no employees; otherwise one
        /// ScheduleByWeekDataViewModel per input employee, in input order, with one text/colour
        /// triple per weekday column.
        /// </summary>
        public ScheduleByWeekViewModel GetScheduleByWeekReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // Dropping the time part makes currentDate land on midnight, so the loops below and
            // the schedulesDictionary lookups by currentDate.Date line up with calendar days.
            startDate = startDate.Date;
            // Whatever GetEndDay returns becomes the inclusive upper bound of both day loops and
            // the upper bound of every Between filter below.
            endDate = AppConstants.GetEndDay(endDate);

            var ret = new ScheduleByWeekViewModel
            {
                ScheduleByWeekHeader = new ScheduleByWeekHeaderViewModel(),
                ScheduleByWeekData = new List<ScheduleByWeekDataViewModel>()
            };

            // The early return still yields a non-null header, but every weekday label on it is
            // left unset.
            if (employeeReportList == null || employeeReportList.Count == 0)
                return ret;

            // Fills one header label per weekday in the range; if the range is longer than seven
            // days, the last date of each weekday overwrites the earlier ones, and weekdays
            // outside the range keep no label.
            for (var currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
            {
                switch (currentDate.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        // Each label is the localized short day name, the day of month and the
                        // month text, separated by spaces, for example the Monday name, then 7,
                        // then the text for month 3.
                        ret.ScheduleByWeekHeader.MondayValue = string.Format("{0} {1} {2}", Resx.Monday3, currentDate.Day, BusinessCalendarHelper.GetMonthText(currentDate.Month));
                        break;

                    case DayOfWeek.Tuesday:
                        ret.ScheduleByWeekHeader.TuesdayValue = string.Format("{0} {1} {2}", Resx.Tuesday3, currentDate.Day, BusinessCalendarHelper.GetMonthText(currentDate.Month));
                        break;

                    case DayOfWeek.Wednesday:
                        ret.ScheduleByWeekHeader.WednesdayValue = string.Format("{0} {1} {2}", Resx.Wednesday3, currentDate.Day, BusinessCalendarHelper.GetMonthText(currentDate.Month));
                        break;

                    case DayOfWeek.Thursday:
                        ret.ScheduleByWeekHeader.ThursdayValue = string.Format("{0} {1} {2}", Resx.Thursday3, currentDate.Day, BusinessCalendarHelper.GetMonthText(currentDate.Month));
                        break;

                    case DayOfWeek.Friday:
                        ret.ScheduleByWeekHeader.FridayValue = string.Format("{0} {1} {2}", Resx.Friday3, currentDate.Day, BusinessCalendarHelper.GetMonthText(currentDate.Month));
                        break;

                    case DayOfWeek.Saturday:
                        ret.ScheduleByWeekHeader.SaturdayValue = string.Format("{0} {1} {2}", Resx.Saturday3, currentDate.Day, BusinessCalendarHelper.GetMonthText(currentDate.Month));
                        break;

                    case DayOfWeek.Sunday:
                        ret.ScheduleByWeekHeader.SundayValue = string.Format("{0} {1} {2}", Resx.Sunday3, currentDate.Day, BusinessCalendarHelper.GetMonthText(currentDate.Month));
                        break;

                    default:
                        break;
                }
            }

            // The same id list drives every bulk query, so each source is read once for all
            // employees rather than once per employee.
            var employeeIdList = employeeReportList.Select(x => x.IdEmployees).ToList();

            // The profile, change, change request, scale and AI schedule lists are passed whole to
            // GetSchedulesDictionary for each employee; only absences and vacations are narrowed
            // per employee beforehand.
            var employeeScheduleList = pLogic.ProfileRepository.GetEmployeeProfileSchedulesListDto(employeeIdList, startDate, endDate);

            // Only approved schedule changes within the range are loaded, sorted by employee and
            // then by date.
            var employeeScheduleChangeList = pLogic.CrudService.GetByFilters<ScheduleChangeDto>(new CrudFilter[]
            {
                CrudFilter.In(nameof(ScheduleChangeDto.IdEmployee), employeeIdList),
                CrudFilter.Between(nameof(ScheduleChangeDto.Date), startDate, endDate),
                CrudFilter.Equal(nameof(ScheduleChangeDto.Status), (int)ScheduleChangeDto.Statuses.Approved)
            },
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(ScheduleChangeDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(ScheduleChangeDto.Date))
            });

            var employeeScheduleChangeRequestList = pLogic.ScheduleChangeRepository.GetScheduleChangeRequestListDto(employeeIdList, startDate, endDate);

            // The scale query filters and sorts on the employee id and date property names.
            var employeeScaleList = pLogic.CrudService.GetByFilters<ScaleDto>(new CrudFilter[]
            {
                CrudFilter.In(nameof(ScheduleDto.IdEmployees), employeeIdList),
                CrudFilter.Between(nameof(ScheduleDto.Date), startDate, endDate)
            },
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(ScaleDto.IdEmployees)),
                CrudOrderBy.Ascending(nameof(ScaleDto.Date))
            });

            var absenceList = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIdList, startDate, endDate);

            // The weekly report always restricts vacations to the Approved status, unlike the
            // monthly report, which takes the status as a parameter.
            var vacationList = pLogic.VacationRepository.GetVacationListDto(employeeIdList, startDate, endDate, (int)VacationDto.VacationStatuses.Approved);

            // AI schedules are filtered by employee only, with no date bound, so every stored AI
            // schedule of these employees is loaded.
            var aiScheduleList = pLogic.CrudService.GetByFilter<AiScheduleDto>(CrudFilter.In(nameof(AiScheduleDto.IdEmployee), employeeIdList),
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(AiScheduleDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(AiScheduleDto.Date))
            });

            // Output rows follow the order of employeeReportList.
            foreach (var employee in employeeReportList)
            {
                // Absences whose reason DomainLogicHelper.IsSystemFault flags are dropped here. As
                // a result they neither shape the schedule dictionary nor show in the grid.
                var employeeAbsenceList = absenceList.Where(x => x.Absence.IdEmployees == employee.IdEmployees && !DomainLogicHelper.IsSystemFault(x.Reason.IdReasons, false)).ToList();

                var employeeVacationList = vacationList.Where(x => x.IdEmployees == employee.IdEmployees).ToList();

                // The dictionary is keyed by calendar date; dates it leaves out are treated below
                // as having no schedule.
                var schedulesDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false, employeeScheduleList,
                    null, null, employeeScheduleChangeList, employeeScaleList, employeeAbsenceList, employeeVacationList, employeeScheduleChangeRequestList, null, null, aiScheduleList);

                // Observations is filled with the department name, the same value as Department.
                var report = new ScheduleByWeekDataViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    Observations = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                // Each day starts as the localized no-schedule text in the named colours Black on
                // White, and is then overwritten by the schedule and at most one overlay.
                for (var currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    var light = "Black";

                    var dark = "White";

                    var description = Resx.WithoutSchedule;

                    // A day missing from the dictionary and a day whose entry has
                    // EmployeeHasSchedule false are handled the same way: the no-schedule text and
                    // default colours stay.
                    var scheduleForDay = schedulesDictionary.ContainsKey(currentDate.Date) ? schedulesDictionary[currentDate.Date] : null;

                    if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                    {
                        // The text becomes abbreviation, entry time and exit time in 24-hour form,
                        // for example an abbreviation M with 08:00 and 17:00 gives the
                        // abbreviation, then 08:00, then 17:00, joined by " - ".
                        description = string.Format("{0} - {1:HH:mm} - {2:HH:mm}", scheduleForDay.Abbreviation, scheduleForDay.EntryHourDate, scheduleForDay.ExitHourDate);

                        light = scheduleForDay.TextColor;

                        dark = scheduleForDay.Color;
                    }

                    // A vacation matches the day when either its process date or its start date
                    // falls on it; other days inside a longer vacation are not matched here.
                    var dayVacations = employeeVacationList.Where(x => x.DateOfProccess.Date == currentDate.Date || x.StartDate.Date == currentDate.Date).ToList();

                    var dayAbsences = employeeAbsenceList.Where(x => x.Absence.DateOfProccess.Date == currentDate.Date).ToList();

                    // Only one overlay applies, in this priority: vacation, then absence, then
                    // holiday. Each adds a prefix to the schedule text and replaces both colours,
                    // so on a vacation day that is also a holiday only the vacation shows.
                    if (dayVacations.Count > 0)
                    {
                        description = "F - " + description;

                        light = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        dark = pLogic.Parameters.ParametersDto.VacationsBackColor;
                    }

                    else if (dayAbsences.Count > 0)
                    {
                        // When several absences fall on the same day, only the first in list order
                        // supplies the prefix and colours.
                        var firstAbsence = dayAbsences[0];

                        description = firstAbsence.Reason.Abbreviation + " - " + description;

                        light = firstAbsence.Reason.TextColor;
                        dark = firstAbsence.Reason.BackColor;
                    }

                    else if (pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees))
                    {
                        description = "H - " + description;

                        light = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                        dark = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                    }

                    // Writes the day into its weekday column; as with the header, a later date of
                    // the same weekday in a longer range overwrites an earlier one.
                    switch (currentDate.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            report.GridColumnEmployeeWeekSeg = description;
                            report.GridColumnEmployeeWeekSegTextColor = light;
                            report.GridColumnEmployeeWeekSegBackColor = dark;
                            break;

                        case DayOfWeek.Tuesday:
                            report.GridColumnEmployeeWeekTer = description;
                            report.GridColumnEmployeeWeekTerTextColor = light;
                            report.GridColumnEmployeeWeekTerBackColor = dark;
                            break;

                        case DayOfWeek.Wednesday:
                            report.GridColumnEmployeeWeekQua = description;
                            report.GridColumnEmployeeWeekQuaTextColor = light;
                            report.GridColumnEmployeeWeekQuaBackColor = dark;
                            break;

                        case DayOfWeek.Thursday:
                            report.GridColumnEmployeeWeekQui = description;
                            report.GridColumnEmployeeWeekQuiTextColor = light;
                            report.GridColumnEmployeeWeekQuiBackColor = dark;
                            break;

                        case DayOfWeek.Friday:
                            report.GridColumnEmployeeWeekSex = description;
                            report.GridColumnEmployeeWeekSexTextColor = light;
                            report.GridColumnEmployeeWeekSexBackColor = dark;
                            break;

                        case DayOfWeek.Saturday:
                            report.GridColumnEmployeeWeekSab = description;
                            report.GridColumnEmployeeWeekSabTextColor = light;
                            report.GridColumnEmployeeWeekSabBackColor = dark;
                            break;

                        case DayOfWeek.Sunday:
                            report.GridColumnEmployeeWeekDom = description;
                            report.GridColumnEmployeeWeekDomTextColor = light;
                            report.GridColumnEmployeeWeekDomBackColor = dark;
                            break;

                        default:
                            break;
                    }
                }

                // The row is added after all days are processed, so it always carries every
                // weekday seen in the range.
                ret.ScheduleByWeekData.Add(report);
            }

            return ret;
        }

        #endregion

        #region GetScheduleByMonthReport

        /// <summary>
        /// Builds one row per employee for the given month, plus legend lists of the distinct
        /// schedules and absence reasons met while rendering. Optionally it reads the previous
        /// month's stored balance and stores the new one; checkMonthBalance true therefore makes
        /// the call write to the database.
        /// </summary>
        public ScheduleByMonthReportViewModel GetScheduleByMonthReport(List<EmployeeReportDto> employeeReportList, int year, int month, bool showScheduleOnVacationsDays, bool checkMonthBalance = false, int vacationApprovedFilter = (int)VacationDto.VacationStatuses.Approved, bool useVacationCalendarColors = false)
        {
            // Constructing the date throws ArgumentOutOfRangeException for a month outside 1 to 12
            // or an invalid year.
            var startDate = new DateTime(year, month, 1);
            // The end is the last second of the month, for example month 4 runs from the first at
            // midnight to the thirtieth at 23:59:59; the day loop stepping from midnight visits
            // exactly the days of the month.
            var endDate = startDate.AddMonths(1).AddSeconds(-1);

            // Month and Year are read back from startDate, and the empty lists let callers iterate
            // even when the early return below is taken.
            var ret = new ScheduleByMonthReportViewModel
            {
                Month = startDate.Month,
                Year = startDate.Year,
                Employees = new List<ScheduleByMonthReportEmployeeViewModel>(),
                Reasons = new List<SchedulesReportReasonViewModel>(),
                Schedules = new List<SchedulesReportScheduleViewModel>()
            };

            if (employeeReportList == null || employeeReportList.Count == 0)
                return ret;

            var employeeIdList = employeeReportList.Select(x => x.IdEmployees).ToList();

            var employeeScheduleList = pLogic.ProfileRepository.GetEmployeeProfileSchedulesListDto(employeeIdList, startDate, endDate);

            var employeeScheduleChangeList = pLogic.CrudService.GetByFilters<ScheduleChangeDto>(new CrudFilter[]
            {
                CrudFilter.In(nameof(ScheduleChangeDto.IdEmployee), employeeIdList),
                CrudFilter.Between(nameof(ScheduleChangeDto.Date), startDate, endDate),
                CrudFilter.Equal(nameof(ScheduleChangeDto.Status), (int)ScheduleChangeDto.Statuses.Approved)
            },
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(ScheduleChangeDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(ScheduleChangeDto.Date))
            });

            var employeeScheduleChangeRequestList = pLogic.ScheduleChangeRepository.GetScheduleChangeRequestListDto(employeeIdList, startDate, endDate);

            var employeeScaleList = pLogic.CrudService.GetByFilters<ScaleDto>(new CrudFilter[]
            {
                CrudFilter.In(nameof(ScheduleDto.IdEmployees), employeeIdList),
                CrudFilter.Between(nameof(ScheduleDto.Date), startDate, endDate)
            },
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(ScaleDto.IdEmployees)),
                CrudOrderBy.Ascending(nameof(ScaleDto.Date))
            });

            var absenceList = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIdList, startDate, endDate);

            // The vacation status filter is the vacationApprovedFilter argument, which defaults to
            // Approved.
            var vacationList = pLogic.VacationRepository.GetVacationListDto(employeeIdList, startDate, endDate,
                vacationApprovedFilter);

            var aiScheduleList = pLogic.CrudService.GetByFilter<AiScheduleDto>(CrudFilter.In(nameof(AiScheduleDto.IdEmployee), employeeIdList),
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(AiScheduleDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(AiScheduleDto.Date))
            });

            // Balance rows are loaded for all listed employees across every year and month, sorted
            // by year then month, but only when checkMonthBalance is set; otherwise an empty list
            // keeps the lookups below harmless.
            var employeeMonthBalances = checkMonthBalance
                ? pLogic.CrudService.GetByFilter<EmployeeMonthBalanceDto>(CrudFilter.In("idEmployees", employeeIdList),
                    new CrudOrderBy[]
                    {
                        CrudOrderBy.Ascending(nameof(EmployeeMonthBalanceDto.Year)),
                        CrudOrderBy.Ascending(nameof(EmployeeMonthBalanceDto.Month)),
                    })
                : new List<EmployeeMonthBalanceDto>();

            foreach (var employee in employeeReportList)
            {
                // As in the weekly report, absences whose reason IsSystemFault flags are excluded
                // before the schedule dictionary and the day cells use them.
                var employeeAbsenceList = absenceList.Where(x => x.Absence.IdEmployees == employee.IdEmployees && !DomainLogicHelper.IsSystemFault(x.Reason.IdReasons, false)).ToList();

                var employeeVacationList = vacationList.Where(x => x.IdEmployees == employee.IdEmployees).ToList();

                var schedulesDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false, employeeScheduleList,
                    null, null, employeeScheduleChangeList, employeeScaleList, employeeAbsenceList, employeeVacationList, employeeScheduleChangeRequestList, null, null, aiScheduleList);

                // Every total starts as the string "0" and is replaced after the day loop. Dep is
                // the first character of the department name, or empty when the name is null or
                // whitespace.
                var report = new ScheduleByMonthReportEmployeeViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    Dep = string.IsNullOrWhiteSpace(employee.DepartmentName) ? string.Empty : employee.DepartmentName.Substring(0, 1),
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                    Days = new List<ScheduleByMonthReportDaysViewModel>(),
                    DayOff = "0",
                    Vacations = "0",
                    Balance = "0",
                    NumberHoursVacations = "0",
                    BalanceMonthBefore = "0",
                    NumberHoursExpected = "0",
                    NumberHoursSchedule = "0",
                    NumberSchedules = "0",
                };

                #region Days

                // These counters accumulate over the month's days and are turned into the summary
                // strings after the loop.
                var numberDayOffs = 0;

                var numberDaysVacation = 0f;

                // numberHoursExpected counts days, one per weekday that is not a holiday; it is
                // only converted to hours by multiplying with hoursByDay in the balance formula.
                var numberHoursExpected = 0;

                var schedules = 0;

                var numberHoursVacations = 0;

                var minuteHoursSchedule = 0;

                // Fixed eight hours per day are used both for expected hours and for each vacation
                // day, independent of any schedule's length.
                var hoursByDay = 8;

                var balanceMonthBefore = 0;

                // The previous month is taken from startDate.AddMonths(-1), so for month 1 it
                // looks up month 12 of the prior year.
                if (checkMonthBalance)
                {
                    var dateMonthBefore = startDate.AddMonths(-1);

                    // When no previous-month row exists, balanceMonthBefore stays 0.
                    var employeeBalanceMonthBefore = employeeMonthBalances.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.Month == dateMonthBefore.Month && x.Year == dateMonthBefore.Year);

                    if (employeeBalanceMonthBefore != null)
                    {
                        balanceMonthBefore = employeeBalanceMonthBefore.Balance;
                    }
                }

                for (var currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    // Each day starts as empty text, black on white, given as hex strings unlike
                    // the weekly report's colour names.
                    var day = new ScheduleByMonthReportDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // Holidays are checked per employee and per day through Core.VerifyHolidays,
                    // so they can differ between employees.
                    var isCurrentDateHoliday = pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees);

                    // Only the first matching vacation is kept; it matches on process date or
                    // start date just as in the weekly report.
                    var dayVacations = employeeVacationList.Where(x => x.DateOfProccess.Date == currentDate.Date || x.StartDate.Date == currentDate.Date).ToList().FirstOrDefault();

                    var dayAbsences = employeeAbsenceList.Where(x => x.Absence.DateOfProccess.Date == currentDate.Date).ToList().FirstOrDefault();

                    // Saturdays, Sundays and holidays do not add to the expected count, whether or
                    // not the employee has a schedule that day.
                    if (currentDate.DayOfWeek != DayOfWeek.Saturday && currentDate.DayOfWeek != DayOfWeek.Sunday && !isCurrentDateHoliday)
                    {
                        numberHoursExpected++;
                    }

                    var scheduleForDay = schedulesDictionary.ContainsKey(currentDate.Date) ? schedulesDictionary[currentDate.Date] : null;

                    // With a schedule, the cell shows only its abbreviation, an empty string when
                    // that is null, without entry and exit times, which go to the legend instead.
                    if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                    {
                        day.Value = scheduleForDay.Abbreviation ?? "";
                        day.ForegroundColor = scheduleForDay.TextColor;
                        day.BackgroundColor = scheduleForDay.Color;

                        // The legend is shared by all employees and deduplicated by schedule id
                        // with a linear search, so the first occurrence fixes its name, colours
                        // and times.
                        var schedule = ret.Schedules.FirstOrDefault(x => x.IdSchedule == scheduleForDay.IdSchedules);

                        if (schedule == null)
                        {
                            ret.Schedules.Add(new SchedulesReportScheduleViewModel
                            {
                                IdSchedule = scheduleForDay.IdSchedules,
                                Name = scheduleForDay.Name,
                                Abbreviation = scheduleForDay.Abbreviation,
                                ForegroundColor = scheduleForDay.TextColor,
                                BackgroundColor = scheduleForDay.Color,
                                EntryExitDescription = string.Format("{0:HH:mm} - {1:HH:mm}", scheduleForDay.EntryHourDate, scheduleForDay.ExitHourDate),
                            });
                        }

                        // Scheduled work counts towards the totals only on days that are neither
                        // holidays nor matched vacation days; absence days still count.
                        if (!isCurrentDateHoliday && dayVacations == null)
                        {
                            schedules++;

                            // Minutes are taken from the hour and minute of MinWorkHours, for
                            // example 07:30 adds 450.
                            minuteHoursSchedule += scheduleForDay.MinWorkHours.Hour * 60 + scheduleForDay.MinWorkHours.Minute;

                        }

                    }

                    else
                    {
                        // Every day without an effective schedule, weekends included, counts as a
                        // day off.
                        numberDayOffs++;
                    }

                    // As in the weekly report, vacation outranks absence, which outranks holiday,
                    // and only the first applicable branch changes the cell.
                    if (dayVacations != null)
                    {
                        // A NumberDays of exactly 1 gives "F"; any other value, such as 0.5, gives
                        // "F1/2".
                        var vacationType = dayVacations.NumberDays == 1f ? "F" : "F1/2";

                        // The flag decides whether the schedule abbreviation already in the cell
                        // is kept after the vacation marker or replaced by it.
                        if (showScheduleOnVacationsDays)
                        {
                            day.Value = vacationType + "-" + day.Value;
                        }
                        else
                        {
                            day.Value = vacationType;
                        }

                        // Colours come either from VacationCalendarColors, which receives the day
                        // and the vacation, or from the vacation colours in the global parameters.
                        if (useVacationCalendarColors)
                        {
                            VacationCalendarColors.ApplyInteractiveCalendarVacationDayColors(day, dayVacations);
                        }
                        else
                        {
                            day.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;

                            day.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                        }

                        // Vacation days add the vacation's NumberDays, so a half day adds 0.5,
                        // while vacation hours add the full hoursByDay for each matched day
                        // regardless of NumberDays.
                        numberDaysVacation += dayVacations.NumberDays;

                        numberHoursVacations += hoursByDay;
                    }

                    else if (dayAbsences != null)
                    {
                        // An absence reason without an abbreviation is shown with the generic "A"
                        // prefix.
                        if (string.IsNullOrWhiteSpace(dayAbsences.Reason.Abbreviation))
                        {
                            day.Value = "A-" + day.Value;
                        }
                        else
                        {
                            day.Value = dayAbsences.Reason.Abbreviation + "-" + day.Value;
                        }

                        day.ForegroundColor = dayAbsences.Reason.TextColor;
                        day.BackgroundColor = dayAbsences.Reason.BackColor;

                        // A reason marked CountAsDayOff adds a day off only on scheduled days,
                        // since unscheduled days were already counted in the else branch above;
                        // this avoids counting one day twice.
                        if (dayAbsences.Reason.CountAsDayOff && scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                        {
                            numberDayOffs++;
                        }

                        // The reason legend is shared across employees and deduplicated by reason
                        // id, keeping the first occurrence's name and colours.
                        var reportReason = ret.Reasons.FirstOrDefault(x => x.IdReason == dayAbsences.IdReasons);

                        if (reportReason == null)
                        {
                            ret.Reasons.Add(new SchedulesReportReasonViewModel
                            {
                                IdReason = dayAbsences.IdReasons,
                                Name = dayAbsences.ReasonName,
                                Abbreviation = dayAbsences.Reason.Abbreviation,
                                ForegroundColor = dayAbsences.Reason.TextColor,
                                BackgroundColor = dayAbsences.Reason.BackColor
                            });
                        }
                    }

                    else if (isCurrentDateHoliday)
                    {
                        day.Value = "H-" + day.Value;
                        day.ForegroundColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                        day.BackgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                    }
                    else
                    {
                        // Weekend colours apply only to unscheduled Saturdays and Sundays with no
                        // vacation, absence or holiday; a scheduled weekend day keeps the schedule
                        // colours.
                        if (scheduleForDay == null || !scheduleForDay.EmployeeHasSchedule)
                        {
                            if (currentDate.Date.DayOfWeek == DayOfWeek.Sunday || currentDate.Date.DayOfWeek == DayOfWeek.Saturday)
                            {
                                day.ForegroundColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                                day.BackgroundColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                            }
                        }
                    }
                    // Days are added in date order, so index 0 is the first of the month; the
                    // DayNN copy below relies on this.
                    report.Days.Add(day);

                }

                // Expected hours are reduced by the carried-over balance and the vacation hours,
                // for example 22 working days give 176, minus a previous balance of 5 and one
                // vacation day of 8, which leaves 163.
                var balance = numberHoursExpected * hoursByDay - balanceMonthBefore - numberHoursVacations;
                // Integer division truncates to whole hours, for example 9630 minutes become 160,
                // dropping the remaining 30.
                minuteHoursSchedule /= 60;

                // The month balance is scheduled hours minus expected hours, for example 160 minus
                // 163 gives -3; this value is both displayed and, with checkMonthBalance, stored.
                var monthBalance = minuteHoursSchedule - balance;

                // The float day count is turned into text with the current culture, so a half day
                // may print with a point or a comma.
                report.Vacations = numberDaysVacation.ToString();
                report.DayOff = numberDayOffs.ToString();
                report.Balance = monthBalance.ToString();
                report.NumberHoursVacations = numberHoursVacations.ToString();
                report.BalanceMonthBefore = balanceMonthBefore.ToString();
                // NumberHoursExpected shows the adjusted figure after the previous balance and
                // vacation hours are subtracted, not the raw weekday hours.
                report.NumberHoursExpected = balance.ToString();
                report.NumberHoursSchedule = minuteHoursSchedule.ToString();
                report.NumberSchedules = schedules.ToString();

                // The stored balance for the report month is overwritten or created per employee,
                // each with its own Update or Add call inside the employee loop.
                if (checkMonthBalance)
                {
                    var employeeMonthBalance = employeeMonthBalances.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.Month == startDate.Month && x.Year == startDate.Year);

                    if (employeeMonthBalance != null)
                    {
                        // Updating the row loaded earlier replaces any balance stored for this
                        // month with the newly computed one.
                        employeeMonthBalance.Balance = monthBalance;
                        pLogic.CrudService.Update(employeeMonthBalance);
                    }
                    else
                    {
                        pLogic.CrudService.Add(new EmployeeMonthBalanceDto
                        {
                            IdEmployees = employee.IdEmployees,
                            Month = startDate.Month,
                            Year = startDate.Year,
                            Balance = monthBalance,
                        });
                    }
                }

                #endregion

                // Copies each day's text into properties named Day01, Day02 and so on by
                // reflection. A day index without a matching property makes GetProperty return
                // null, and the SetValue call then throws a NullReferenceException.
                for (var i = 0; i < report.Days.Count; ++i)
                {
                    string day = string.Format("Day{0:00}", i + 1);
                    // Only the text is copied; the colours stay available only through the Days
                    // list.
                    typeof(ScheduleByMonthReportEmployeeViewModel).GetProperty(day).SetValue(report, report.Days[i].Value);
                }

                // The employee row is added after its totals and DayNN properties are set.
                ret.Employees.Add(report);
            }

            return ret;
        }
        #endregion

        #region GetScheduleByYearReport

        /// <summary>
        /// Returns twelve rows per employee, one for each month in order, each with that month's
        /// day cells; it shares the legend lists across all rows but computes no totals or
        /// balances.
        /// </summary>
        public ScheduleByYearReportViewModel GetScheduleByYearReport(List<EmployeeReportDto> employeeReportList, int year, bool showScheduleOnVacationsDays)
        {
            var startDate = new DateTime(year, 1, 1);
            // The end is the last second of the year, so every bulk query and the schedule
            // dictionary cover the whole year in one pass.
            var endDate = startDate.AddYears(1).AddSeconds(-1);

            var ret = new ScheduleByYearReportViewModel
            {
                Year = startDate.Year,
                Employees = new List<ScheduleByYearReportEmployeeViewModel>(),
                Reasons = new List<SchedulesReportReasonViewModel>(),
                Schedules = new List<SchedulesReportScheduleViewModel>()
            };

            if (employeeReportList == null || employeeReportList.Count == 0)
                return ret;

            var employeeIdList = employeeReportList.Select(x => x.IdEmployees).ToList();

            var employeeScheduleList = pLogic.ProfileRepository.GetEmployeeProfileSchedulesListDto(employeeIdList, startDate, endDate);

            var employeeScheduleChangeList = pLogic.CrudService.GetByFilters<ScheduleChangeDto>(new CrudFilter[]
            {
                CrudFilter.In(nameof(ScheduleChangeDto.IdEmployee), employeeIdList),
                CrudFilter.Between(nameof(ScheduleChangeDto.Date), startDate, endDate),
                CrudFilter.Equal(nameof(ScheduleChangeDto.Status), (int)ScheduleChangeDto.Statuses.Approved)
            },
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(ScheduleChangeDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(ScheduleChangeDto.Date))
            });

            var employeeScheduleChangeRequestList = pLogic.ScheduleChangeRepository.GetScheduleChangeRequestListDto(employeeIdList, startDate, endDate);

            var employeeScaleList = pLogic.CrudService.GetByFilters<ScaleDto>(new CrudFilter[]
            {
                CrudFilter.In(nameof(ScheduleDto.IdEmployees), employeeIdList),
                CrudFilter.Between(nameof(ScheduleDto.Date), startDate, endDate)
            },
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(ScaleDto.IdEmployees)),
                CrudOrderBy.Ascending(nameof(ScaleDto.Date))
            });

            var absenceList = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIdList, startDate, endDate);

            // Vacations are always limited to the Approved status here, as in the weekly report.
            var vacationList = pLogic.VacationRepository.GetVacationListDto(employeeIdList, startDate, endDate, (int)VacationDto.VacationStatuses.Approved);

            var aiScheduleList = pLogic.CrudService.GetByFilter<AiScheduleDto>(CrudFilter.In(nameof(AiScheduleDto.IdEmployee), employeeIdList),
            new CrudOrderBy[]
            {
                CrudOrderBy.Ascending(nameof(AiScheduleDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(AiScheduleDto.Date))
            });

            // Rows come out grouped by employee in input order, with months 1 to 12 for each.
            foreach (var employee in employeeReportList)
            {
                var employeeAbsenceList = absenceList.Where(x => x.Absence.IdEmployees == employee.IdEmployees && !DomainLogicHelper.IsSystemFault(x.Reason.IdReasons, false)).ToList();

                var employeeVacationList = vacationList.Where(x => x.IdEmployees == employee.IdEmployees).ToList();

                // The dictionary is built once per employee for the whole year and reused for all
                // twelve months.
                var schedulesDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false, employeeScheduleList,
                    null, null, employeeScheduleChangeList, employeeScaleList, employeeAbsenceList, employeeVacationList, employeeScheduleChangeRequestList, null, null, aiScheduleList);

                // Each month gets a new row object carrying the same employee fields plus its
                // Month number.
                for (var currentMonth = 1; currentMonth <= 12; currentMonth++)
                {
                    var newEmployee = new ScheduleByYearReportEmployeeViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name,
                        Department = employee.DepartmentName,
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        Days = new List<ScheduleByYearReportDaysViewModel>(),
                        Month = currentMonth
                    };

                    // The month's last second bounds the inner loop, which visits each calendar
                    // day of the month.
                    var currentMonthDate = new DateTime(startDate.Year, currentMonth, 1);

                    var lastDayOfMonth = currentMonthDate.AddMonths(1).AddSeconds(-1);

                    // The per-day logic matches the monthly report's cell rendering, but it has no
                    // counters and no use of VacationCalendarColors.
                    for (var currentDate = currentMonthDate; currentDate <= lastDayOfMonth; currentDate = currentDate.AddDays(1))
                    {
                        var day = new ScheduleByYearReportDaysViewModel
                        {
                            Day = currentDate.Day,
                            DayOfWeek = currentDate.DayOfWeek,
                            Value = string.Empty,
                            BackgroundColor = "#FFFFFF",
                            ForegroundColor = "#000000"
                        };

                        var isCurrentDateHoliday = pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees);

                        var dayVacations = employeeVacationList.Where(x => x.DateOfProccess.Date == currentDate.Date || x.StartDate.Date == currentDate.Date).ToList().FirstOrDefault();

                        var dayAbsences = employeeAbsenceList.Where(x => x.Absence.DateOfProccess.Date == currentDate.Date).ToList().FirstOrDefault();

                        var scheduleForDay = schedulesDictionary.ContainsKey(currentDate.Date) ? schedulesDictionary[currentDate.Date] : null;

                        // A scheduled day adds its schedule to the shared legend on first sight,
                        // deduplicated by schedule id.
                        if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                        {
                            day.Value = scheduleForDay.Abbreviation ?? "";

                            day.ForegroundColor = scheduleForDay.TextColor;

                            day.BackgroundColor = scheduleForDay.Color;

                            var schedule = ret.Schedules.FirstOrDefault(x => x.IdSchedule == scheduleForDay.IdSchedules);

                            if (schedule == null)
                            {
                                ret.Schedules.Add(new SchedulesReportScheduleViewModel
                                {
                                    IdSchedule = scheduleForDay.IdSchedules,
                                    Name = scheduleForDay.Name,
                                    Abbreviation = scheduleForDay.Abbreviation,
                                    ForegroundColor = scheduleForDay.TextColor,
                                    BackgroundColor = scheduleForDay.Color,
                                    EntryExitDescription = string.Format("{0:HH:mm} - {1:HH:mm}", scheduleForDay.EntryHourDate, scheduleForDay.ExitHourDate),
                                });
                            }
                        }

                        // Vacation outranks absence and holiday; only the first applicable overlay
                        // changes the cell.
                        if (dayVacations != null)
                        {
                            var vacationType = dayVacations.NumberDays == 1f ? "F" : "F1/2";

                            if (showScheduleOnVacationsDays)
                            {
                                day.Value = vacationType + "-" + day.Value;
                            }
                            else
                            {
                                day.Value = vacationType;
                            }

                            // Vacation days always take the global vacation colours from the
                            // parameters.
                            day.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;

                            day.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                        }

                        else if (dayAbsences != null)
                        {
                            if (string.IsNullOrWhiteSpace(dayAbsences.Reason.Abbreviation))
                            {
                                day.Value = "A-" + day.Value;
                            }
                            else
                            {
                                day.Value = dayAbsences.Reason.Abbreviation + "-" + day.Value;
                            }

                            day.ForegroundColor = dayAbsences.Reason.TextColor;
                            day.BackgroundColor = dayAbsences.Reason.BackColor;

                            var reportReason = ret.Reasons.FirstOrDefault(x => x.IdReason == dayAbsences.IdReasons);

                            if (reportReason == null)
                            {
                                ret.Reasons.Add(new SchedulesReportReasonViewModel
                                {
                                    IdReason = dayAbsences.IdReasons,
                                    Name = dayAbsences.ReasonName,
                                    Abbreviation = dayAbsences.Reason.Abbreviation,
                                    ForegroundColor = dayAbsences.Reason.TextColor,
                                    BackgroundColor = dayAbsences.Reason.BackColor
                                });
                            }
                        }

                        else if (isCurrentDateHoliday)
                        {
                            day.Value = "H-" + day.Value;
                            day.ForegroundColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                            day.BackgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                        }

                        else
                        {
                            // Weekend colours apply only when no overlay matched and the employee
                            // has no effective schedule that day.
                            if (scheduleForDay == null || !scheduleForDay.EmployeeHasSchedule)
                            {
                                if (currentDate.Date.DayOfWeek == DayOfWeek.Sunday || currentDate.Date.DayOfWeek == DayOfWeek.Saturday)
                                {
                                    day.ForegroundColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                                    day.BackgroundColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                }
                            }
                        }
                        newEmployee.Days.Add(day);

                    }
                    // The month row is appended once all its days are added, so each row holds
                    // exactly the days of its month.
                    ret.Employees.Add(newEmployee);
                }
            }

            // With no employees, the early return gives the year and empty lists; otherwise the
            // result holds twelve rows per employee.
            return ret;
        }

        #endregion
    }
}
