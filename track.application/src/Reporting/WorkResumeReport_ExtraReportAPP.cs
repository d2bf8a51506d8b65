/*
 * Builds three per-employee report models over a date range from stored daily work-resume records:
 * a day-by-day grid of worked hours with minimum, worked and approved extra totals; a day-by-day
 * grid of extra hours; and a summary with one column per weekday under a header row. Each method
 * normalises the range and returns an empty model when no employees are given. Otherwise it loads
 * the records for all employees in one query, filters them per employee in memory, and walks every
 * calendar day from start to end, using at most one record per day. Days without a record keep
 * white/black default colours and an empty or zero value.
 */
#region [ Usings ]
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Entities;
using track.resources.Resources.Localization;
using track.domain.Constants;
#endregion [ Usings ]


namespace track.application.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        #region [ Public Methods ]
        /// <summary>
        /// Returns one row per employee with a cell for each day, plus minimum, worked and
        /// approved-extra totals formatted by DateTimeHelper.TimeSpanToHourFormat; when the demo
        /// parameter is on, it returns fixed sample rows instead.
        /// </summary>
        public List<DaysHoursReportViewModel> GetWorkingHoursReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            #region [ Portal Use Demo ]
            // In demo mode the employee list and the caller's dates are ignored, and two sample
            // employees are returned whose totals are fixed strings, not sums of their day cells.
            if (pLogic.Parameters.ParametersDto.PortalUseDemo)
            {
                var reportList = new List<DaysHoursReportViewModel>();
                // The caller's range is replaced by a fixed 31-day month, so the sample grid
                // always has the same day columns.
                startDate = new DateTime(2025, 01, 01);
                endDate = new DateTime(2025, 01, 31);
                var employee1 = new DaysHoursReportViewModel
                {
                    IdEmployee = new Guid("83af10a4-e22f-4436-bd5a-aa1357952787"),
                    Number = 1000,
                    Name = "Funcionário Exemplo A",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1000",
                    MinWorkHours = "176:00",
                    TotalWorkHours = "120:00",
                    TotalExtraHours = "18:00",
                };
                for (DateTime dtTemp = startDate; dtTemp <= endDate; dtTemp = dtTemp.AddDays(1))
                {
                    var day = new DaysHoursReportViewModelDaysViewModel
                    {
                        Day = dtTemp.Day,
                        DayOfWeek = dtTemp.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // The day of the month picks the sample value; any day not listed in a case
                    // keeps the empty value from the initializer.
                    switch (dtTemp.Day)
                    {
                        case 2:
                        case 3:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 13:
                        case 14:
                        case 15:
                        case 17:
                        case 21:
                        case 23:
                        case 27:
                        case 28:
                            day.Value = "08:00";
                            break;
                        case 4:
                        case 19:
                            day.Value = "08:00";
                            break;
                        case 31:
                            day.Value = "02:00";
                            break;

                    }

                    employee1.Days.Add(day);
                }

                var employee2 = new DaysHoursReportViewModel
                {
                    IdEmployee = new Guid("4df8fc8c-585c-44bd-a972-e556c728e050"),
                    Number = 1001,
                    Name = "Funcionário Exemplo B",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1001",
                    MinWorkHours = "176:00",
                    TotalWorkHours = "80:00",
                    TotalExtraHours = "00:00",
                };
                // The second sample employee is built the same way, but different days of the
                // month carry hours.
                for (DateTime dtTemp = startDate; dtTemp <= endDate; dtTemp = dtTemp.AddDays(1))
                {
                    var day = new DaysHoursReportViewModelDaysViewModel
                    {
                        Day = dtTemp.Day,
                        DayOfWeek = dtTemp.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    switch (dtTemp.Day)
                    {
                        case 8:
                        case 9:
                        case 10:
                        case 16:
                        case 17:
                        case 22:
                        case 23:
                        case 27:
                        case 28:
                        case 30:
                            day.Value = "08:00";
                            break;

                    }

                    employee2.Days.Add(day);
                }

                reportList.Add(employee1);
                reportList.Add(employee2);

                return reportList;
            }
            #endregion [ Portal Use Demo ]

            // Start is cut to midnight so the day loop steps through whole calendar days; endDate
            // is passed through GetEndDay before the loop compares against it.
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            var reportModelList = new List<DaysHoursReportViewModel>();
            // Returns before any query, so a null or empty employee list yields an empty report
            // instead of a database call.
            if (employeeReportList == null || employeeReportList.Count == 0) return reportModelList;

            var employeeIdsCollection = employeeReportList.Select(x => x.IdEmployees).ToList();
            // A single query loads the records of every requested employee in the range, ordered
            // by employee and then date; each employee's rows are filtered out of this list in
            // memory below.
            var workResumeList = CrudService.GetByFilters<WorkResumeDto>(
                                            new[] { CrudFilter.In("IdEmployee", employeeIdsCollection),
                                                    CrudFilter.Between("Date", startDate, endDate) },
                                            new[] { CrudOrderBy.Ascending("IdEmployee"),
                                                    CrudOrderBy.Ascending("Date") });

            // Declared outside the loop but set back to null for each employee, so one employee's
            // schedules are never reused for the next.
            Dictionary<DateTime, ScheduleDto> schedulesDictionary = null;
            foreach (var employee in employeeReportList)
            {
                schedulesDictionary = null;
                System.TimeSpan totalMinWorkHours = new System.TimeSpan();
                System.TimeSpan totalWorkHours = new System.TimeSpan();
                System.TimeSpan totalExtraHours = new System.TimeSpan();
                var employeeWorkResumeList = workResumeList.Where(x => x.IdEmployee == employee.IdEmployees).ToList();

                var reportModel = new DaysHoursReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    var day = new DaysHoursReportViewModelDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // Only the first record whose calendar date matches is used; any other record
                    // for the same day is ignored.
                    var dayWorkResume = employeeWorkResumeList.FirstOrDefault(x => x.Date.Date == currentDate.Date);
                    if (dayWorkResume != null)
                    {
                        #region [Add MinWorkHours to WorkHours]

                        // For an exempt record on a weekday that is not a holiday or vacation and
                        // has a positive minimum, the minimum comes from the employee's schedule
                        // and not from the record. If that date has no schedule, or the schedule
                        // is not week-based, nothing is added to the minimum for the day.
                        if (dayWorkResume.Isento &&
                            dayWorkResume.MinWorkHoursTimeSpan.TotalMinutes > 0 &&
                            !dayWorkResume.IsHoliday &&
                            currentDate.DayOfWeek != DayOfWeek.Saturday && currentDate.DayOfWeek != DayOfWeek.Sunday &&
                            !dayWorkResume.IsOnVacancies)
                        {
                            // Schedules are fetched lazily, only when the first qualifying day is
                            // met, and the dictionary is then reused for the rest of this employee's days.
                            if (schedulesDictionary == null)
                            {
                                // Schedules are loaded once, on the first qualifying day, for the
                                // whole range widened by one day on each side; later qualifying
                                // days for the same employee reuse the dictionary.
                                schedulesDictionary = Core.GetSchedulesDictionary(
                                         idEmployees: employee.IdEmployees,
                                         startDate: startDate.AddDays(-1),
                                         endDate: endDate.AddDays(1).GetEndDay()
                                    );
                            }

                            // Both the key check and EmployeeHasSchedule must hold before the
                            // schedule entry is read.
                            if (schedulesDictionary.ContainsKey(currentDate.Date) && schedulesDictionary[currentDate.Date].EmployeeHasSchedule)
                            {
                                var employeeSchedule = schedulesDictionary[currentDate.Date];
                                if (employeeSchedule.WeekSchedule)
                                {
                                    // The schedule's weekly minimum is added once for each
                                    // qualifying day whose schedule is week-based.
                                    totalMinWorkHours = totalMinWorkHours.Add(employeeSchedule.MinWeekWorkHoursTimeSpan);
                                }
                            }
                        }
                        #endregion [Add MinWorkHours to WorkHours]
                        else
                        {
                            // This else belongs to the exemption condition, so every other record,
                            // including weekends, holidays, vacation days and zero-minimum days,
                            // adds its own daily minimum.
                            totalMinWorkHours = totalMinWorkHours.Add(dayWorkResume.MinWorkHoursTimeSpan);
                        }

                        #region [Add EfectiveWorkHours to WorkHours]
                        // The parameter picks which effective-hours figure is used, and the same
                        // figure feeds both the day cell and the running total, so the cells
                        // always add up to the total.
                        if (pLogic.Parameters.ParametersDto.FullEffectiveHours)
                        {
                            totalWorkHours = totalWorkHours.Add(dayWorkResume.FullEfectiveWorkHoursTimeSpan);
                            day.Value = DateTimeHelper.TimeSpanToHourFormat(dayWorkResume.FullEfectiveWorkHoursTimeSpan);
                        }
                        else
                        {
                            var efectiveWorkHours = dayWorkResume.EfectiveWorkHoursTimeSpan;
                            totalWorkHours = totalWorkHours.Add(efectiveWorkHours);
                            day.Value = DateTimeHelper.TimeSpanToHourFormat(efectiveWorkHours);
                        }
                        #endregion [Add EfectiveWorkHours to WorkHours]

                        #region [Add ExtraHours to ExtraHours]
                        // Only days with approved extra hours and a positive display value count
                        // toward the extra total; extra hours never change the day cell itself.
                        if (dayWorkResume.ExtraHoursAproved)
                        {
                            if (dayWorkResume.ExtraHoursToDisplayTimeSpan.TotalMinutes > 0)
                            {
                                totalExtraHours = totalExtraHours.Add(dayWorkResume.ExtraHoursToDisplayTimeSpan);
                            }
                        }
                        #endregion [Add ExtraHours to ExtraHours]

                        // The record's colours replace the hex defaults; an empty colour falls
                        // back to the named colour White or Black.
                        day.BackgroundColor = string.IsNullOrEmpty(dayWorkResume.BackColor) ? "White" : dayWorkResume.BackColor;
                        day.ForegroundColor = string.IsNullOrEmpty(dayWorkResume.TextColor) ? "Black" : dayWorkResume.TextColor;
                    }
                    reportModel.Days.Add(day);
                }

                // Totals are formatted only after every day has been walked, so each one covers
                // the whole range.
                reportModel.MinWorkHours = DateTimeHelper.TimeSpanToHourFormat(totalMinWorkHours);
                reportModel.TotalWorkHours = DateTimeHelper.TimeSpanToHourFormat(totalWorkHours);
                reportModel.TotalExtraHours = DateTimeHelper.TimeSpanToHourFormat(totalExtraHours);

                reportModelList.Add(reportModel);
            }
            return reportModelList;
        }

        /// <summary>
        /// Returns one row per employee with a formatted extra-hours cell per day and a total in
        /// the "NhMMmin" form. The data comes from work-resume aggregates that carry the day record
        /// together with its individual extra-hour entries.
        /// </summary>
        public List<ExtraHoursReportViewModel> GetExtraHoursReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            var reportModelList = new List<ExtraHoursReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0) return reportModelList;

            var employeeIdsCollection = employeeReportList.Select(x => x.IdEmployees).ToList();
            // One aggregate query covers all employees in the range; only the final flag is set.
            var workResumeAggregateList = WorkResumeRepository.GetWorkResumeAggregate(
                                                               employeeIdsCollection
                                                             , startDate
                                                             , endDate
                                                             , false
                                                             , false
                                                             , false
                                                             , false
                                                             , false
                                                             , false
                                                             , true);
            foreach (var employee in employeeReportList)
            {
                var totalExtraHours = new System.TimeSpan();
                // Rows are matched on the aggregate's Employee, so each aggregate is expected to
                // carry a non-null Employee.
                var employeeWorkResumeList = workResumeAggregateList.Where(x => x.Employee.IdEmployees == employee.IdEmployees).ToList();

                var reportModel = new ExtraHoursReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    var day = new ExtraHoursReportViewModelDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // Aggregates without a WorkResume are skipped, and the record's date is
                    // compared by calendar day only.
                    var dayWorkResume = employeeWorkResumeList.FirstOrDefault(x => x.WorkResume != null && x.WorkResume.Date.Date == currentDate.Date);
                    if (dayWorkResume != null && dayWorkResume.WorkResume != null)
                    {
                        var workResume = dayWorkResume.WorkResume;
                        System.TimeSpan totalDayExtraHours = TimeSpan.Zero;
                        // When the day is approved as a whole, its stored display value is used
                        // unchanged.
                        string extraHoursToDisplay = workResume.ExtraHoursToDisplay;

                        #region [ {02} Approved Extra Hours ]
                        // When the day is not approved as a whole, the value is rebuilt from the
                        // individually approved entries; it stays "00:00" when no entries are
                        // linked to this record.
                        if (!workResume.ExtraHoursAproved)
                        {
                            extraHoursToDisplay = "00:00";
                            // Entries are kept only when they point to this record's IdWorkResume.
                            var workResumeExtraHoursList = dayWorkResume.WorkResumeExtraHours.Where(x => x.IdWorkResume == workResume.IdWorkResume).ToList();
                            if (workResumeExtraHoursList != null && workResumeExtraHoursList.Count > 0)
                            {
                                // The sum starts at today's midnight and adds the hour, minute and
                                // second of each approved entry's ExtraHours. For example, 01:30
                                // plus 00:45 gives a time of 02:15, and that time is formatted as
                                // "02:15". Seconds are added but never shown.
                                DateTime dtEH = DateTime.Now.Date;
                                foreach (WorkResumeExtraHourDto extraHourReg in workResumeExtraHoursList)
                                {
                                    if (extraHourReg.ExtraHoursApproved)
                                    {
                                        dtEH = dtEH.AddHours(extraHourReg.ExtraHours.Hour);
                                        dtEH = dtEH.AddMinutes(extraHourReg.ExtraHours.Minute);
                                        dtEH = dtEH.AddSeconds(extraHourReg.ExtraHours.Second);
                                    }
                                }
                                // Hour and minute are padded to two digits, so 2 hours and 5
                                // minutes gives "02:05".
                                string extraHour = dtEH.Hour < 10 ? "0" + dtEH.Hour.ToString() : dtEH.Hour.ToString();
                                string extraMinute = dtEH.Minute < 10 ? "0" + dtEH.Minute.ToString() : dtEH.Minute.ToString();
                                extraHoursToDisplay = extraHour + ":" + extraMinute;
                            }
                        }

                        if (!string.IsNullOrEmpty(extraHoursToDisplay))
                        {
                            // A value such as "02:15" parses as 2 hours 15 minutes. An empty value
                            // or a failed parse leaves the day at zero, so the day shows nothing
                            // and adds nothing.
                            if (System.TimeSpan.TryParse(extraHoursToDisplay, out System.TimeSpan aux))
                            {
                                totalDayExtraHours = aux;
                            }
                        }
                        #endregion [ {02} Approved Extra Hours ]

                        #region [ Day Extra Hours ]
                        // A record with Fault set gets no cell value and adds nothing to the
                        // total, but its colours are still applied below.
                        bool dayExtraForward = workResume.Fault;
                        bool totalDayExtraHoursSum = false;

                        if (!dayExtraForward && totalDayExtraHours > TimeSpan.Zero)
                        {
                            // Whole days are folded into hours so that values of 24 hours or more
                            // still read correctly. For example, 1.02:05 becomes 26 hours and is
                            // shown as "26h05min".
                            int h = totalDayExtraHours.Hours;
                            h += totalDayExtraHours.Days * 24;
                            string m = totalDayExtraHours.Minutes.ToString();
                            if (m.Length < 2) m = "0" + m;
                            day.Value = $"{h}h{m}min";
                            totalDayExtraHoursSum = true;
                        }
                        #endregion [ Day Extra Hours ]

                        // Only days that actually displayed a value are added to the total, so the
                        // total matches the visible cells.
                        if (totalDayExtraHoursSum)
                        {
                            totalExtraHours += totalDayExtraHours;
                        }

                        // An empty colour falls back to the named White or Black, as in the
                        // worked-hours report.
                        day.BackgroundColor = string.IsNullOrEmpty(workResume.BackColor) ? "White" : workResume.BackColor;
                        day.ForegroundColor = string.IsNullOrEmpty(workResume.TextColor) ? "Black" : workResume.TextColor;
                    }
                    reportModel.Days.Add(day);
                }

                // The total uses the same hour-folding format as the day cells; an employee with
                // no counted days gets "0h00min".
                int eh = totalExtraHours.Hours;
                eh += totalExtraHours.Days * 24;
                string em = totalExtraHours.Minutes.ToString();
                if (em.Length < 2) em = "0" + em;
                reportModel.TotalExtraHours = $"{eh}h{em}min";

                reportModelList.Add(reportModel);
            }
            return reportModelList;
        }


        /// <summary>
        /// Returns a header with a dated label for each weekday and one row per employee with
        /// worked hours per weekday column, the total worked, the total minimum and their
        /// difference.
        /// </summary>
        public WorkResumeByWeekViewModel GetWorkResumeWeekReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            var reportViewModel = new WorkResumeByWeekViewModel
            {
                WorkResumeByWeekHeader = new WorkResumeByWeekHeaderViewModel(),
                WorkResumeByWeekData = new List<WorkResumeByWeekDataViewModel>()
            };
            // A null or empty employee list returns the model with an empty header and no rows,
            // without querying.
            if (employeeReportList == null || employeeReportList.Count == 0) return reportViewModel;

            //Get Days
            var employeeIdsCollection = employeeReportList.Select(x => x.IdEmployees).ToList();
            // The same single query and ordering as in the worked-hours report loads every
            // employee's records for the range.
            var workResumeList = CrudService.GetByFilters<WorkResumeDto>(
                                            new[] { CrudFilter.In("IdEmployee", employeeIdsCollection),
                                                    CrudFilter.Between("Date", startDate, endDate) },
                                            new[] { CrudOrderBy.Ascending("IdEmployee"),
                                                    CrudOrderBy.Ascending("Date") });
            // Each weekday label combines the abbreviated day-name resource, the day number and
            // the month text. A range longer than a week overwrites earlier dates, so each label
            // shows the last occurrence of that weekday; weekdays the range never reaches keep
            // their default.
            for (DateTime dtTemp = startDate; dtTemp <= endDate; dtTemp = dtTemp.AddDays(1))
            {
                switch (dtTemp.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        reportViewModel.WorkResumeByWeekHeader.MondayValue = $"{Resx.Monday3} {dtTemp.Day} {BusinessCalendarHelper.GetMonthText(dtTemp.Month)}";
                        break;
                    case DayOfWeek.Tuesday:
                        reportViewModel.WorkResumeByWeekHeader.TuesdayValue = $"{Resx.Tuesday3} {dtTemp.Day} {BusinessCalendarHelper.GetMonthText(dtTemp.Month)}";
                        break;
                    case DayOfWeek.Wednesday:
                        reportViewModel.WorkResumeByWeekHeader.WednesdayValue = $"{Resx.Wednesday3} {dtTemp.Day} {BusinessCalendarHelper.GetMonthText(dtTemp.Month)}";
                        break;
                    case DayOfWeek.Thursday:
                        reportViewModel.WorkResumeByWeekHeader.ThursdayValue = $"{Resx.Thursday3} {dtTemp.Day} {BusinessCalendarHelper.GetMonthText(dtTemp.Month)}";
                        break;
                    case DayOfWeek.Friday:
                        reportViewModel.WorkResumeByWeekHeader.FridayValue = $"{Resx.Friday3} {dtTemp.Day} {BusinessCalendarHelper.GetMonthText(dtTemp.Month)}";
                        break;
                    case DayOfWeek.Saturday:
                        reportViewModel.WorkResumeByWeekHeader.SaturdayValue = $"{Resx.Saturday3} {dtTemp.Day} {BusinessCalendarHelper.GetMonthText(dtTemp.Month)}";
                        break;
                    case DayOfWeek.Sunday:
                        reportViewModel.WorkResumeByWeekHeader.SundayValue = $"{Resx.Sunday3} {dtTemp.Day} {BusinessCalendarHelper.GetMonthText(dtTemp.Month)}";
                        break;
                }
            }

            //Get Employees Work Resume
            foreach (var employee in employeeReportList)
            {
                // Both totals are reset for each employee and cover every day of the range, not
                // only the last week.
                System.TimeSpan totalWorkHours = new System.TimeSpan();
                System.TimeSpan totalMinWorkHours = new System.TimeSpan();
                var employeeWorkResumeList = workResumeList.Where(x => x.IdEmployee == employee.IdEmployees).ToList();

                var reportModel = new WorkResumeByWeekDataViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                };

                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    // The colours are fixed here; unlike the other two reports, the record's own
                    // colours are not used.
                    string textColor = "Black";
                    string backColor = "White";
                    // A day without a record keeps a zero span, so its column shows the formatted
                    // zero and the totals are unchanged.
                    System.TimeSpan hours = new System.TimeSpan();
                    var dayWorkResume = employeeWorkResumeList.FirstOrDefault(x => x.Date.Date == currentDate.Date);
                    if (dayWorkResume != null)
                    {
                        // This report always uses EfectiveWorkHours and does not check the
                        // FullEffectiveHours parameter.
                        hours = dayWorkResume.EfectiveWorkHoursTimeSpan;
                        totalMinWorkHours = totalMinWorkHours.Add(dayWorkResume.MinWorkHoursTimeSpan);
                        totalWorkHours = totalWorkHours.Add(dayWorkResume.EfectiveWorkHoursTimeSpan);
                    }

                    // As with the header, a later date on the same weekday overwrites the column,
                    // so each column holds the last matching day in the range.
                    switch (currentDate.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            reportModel.GridColumnEmployeeWeekSeg = DateTimeHelper.TimeSpanToHourFormat(hours);
                            reportModel.GridColumnEmployeeWeekSegTextColor = textColor;
                            reportModel.GridColumnEmployeeWeekSegBackColor = backColor;
                            break;
                        case DayOfWeek.Tuesday:
                            reportModel.GridColumnEmployeeWeekTer = DateTimeHelper.TimeSpanToHourFormat(hours);
                            reportModel.GridColumnEmployeeWeekTerTextColor = textColor;
                            reportModel.GridColumnEmployeeWeekTerBackColor = backColor;
                            break;
                        case DayOfWeek.Wednesday:
                            reportModel.GridColumnEmployeeWeekQua = DateTimeHelper.TimeSpanToHourFormat(hours);
                            reportModel.GridColumnEmployeeWeekQuaTextColor = textColor;
                            reportModel.GridColumnEmployeeWeekQuaBackColor = backColor;
                            break;
                        case DayOfWeek.Thursday:
                            reportModel.GridColumnEmployeeWeekQui = DateTimeHelper.TimeSpanToHourFormat(hours);
                            reportModel.GridColumnEmployeeWeekQuiTextColor = textColor;
                            reportModel.GridColumnEmployeeWeekQuiBackColor = backColor;
                            break;
                        case DayOfWeek.Friday:
                            reportModel.GridColumnEmployeeWeekSex = DateTimeHelper.TimeSpanToHourFormat(hours);
                            reportModel.GridColumnEmployeeWeekSexTextColor = textColor;
                            reportModel.GridColumnEmployeeWeekSexBackColor = backColor;
                            break;
                        case DayOfWeek.Saturday:
                            reportModel.GridColumnEmployeeWeekSab = DateTimeHelper.TimeSpanToHourFormat(hours);
                            reportModel.GridColumnEmployeeWeekSabTextColor = textColor;
                            reportModel.GridColumnEmployeeWeekSabBackColor = backColor;
                            break;
                        case DayOfWeek.Sunday:
                            reportModel.GridColumnEmployeeWeekDom = DateTimeHelper.TimeSpanToHourFormat(hours);
                            reportModel.GridColumnEmployeeWeekDomTextColor = textColor;
                            reportModel.GridColumnEmployeeWeekDomBackColor = backColor;
                            break;
                    }
                }

                // The difference is worked minus minimum and is negative when the employee worked
                // less than the minimum; for example, 38:00 worked against 40:00 gives minus two
                // hours.
                var totalWorkHoursDiff = totalWorkHours.Subtract(totalMinWorkHours);
                reportModel.Difference = DateTimeHelper.TimeSpanToHourFormat(totalWorkHoursDiff);
                // The Observations field receives the total worked hours, and WeekWork receives
                // the total minimum.
                reportModel.Observations = DateTimeHelper.TimeSpanToHourFormat(totalWorkHours);
                reportModel.WeekWork = DateTimeHelper.TimeSpanToHourFormat(totalMinWorkHours);
                reportViewModel.WorkResumeByWeekData.Add(reportModel);
            }

            return reportViewModel;
        }
        #endregion [ Public Methods ]
    }
}
