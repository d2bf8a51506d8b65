/*
 * Builds a month summary report of worked time, minimum time, extra hours, lateness, absences and
 * vacations for a list of employees over a date range. GetMonthResumeWithExtraHoursReport fetches
 * rows for all employees in one set of repository calls and then filters them per employee in
 * memory. For each employee it sums TimeSpan values and formats them as "Xh Ymin" strings. It also
 * adds each employee's whole hours and leftover minutes into report-wide counters, which are
 * normalised after the loop so minutes stay below 60. An absenteeism percentage is then derived
 * from total minimum time versus total worked time. GetStringDay and BuildTotalAbsenceTime are
 * formatting helpers used inside the loop.
 */
using track.application.Dtos.Aggregates;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.domain.Entities;
using track.resources.Resources.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace track.application.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        /// <summary>
        /// Returns a view model holding the normalised range. With a null or empty employee list,
        /// or when the work resume query returns no rows, Employees stays empty and no total
        /// strings are set. Otherwise one entry is added per input employee, in input order, even
        /// when that employee has no rows at all.
        /// </summary>
        public MonthResumeReportViewModel GetMonthResumeWithExtraHoursReport(List<Dtos.Aggregates.EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // Start is truncated to midnight and end goes through AppConstants.GetEndDay; these
            // normalised values are used by every query and every range check below.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);
            MonthResumeReportViewModel monthResumeReportViewModel = new MonthResumeReportViewModel { StartDate = startDate, EndDate = endDate, Employees = new List<MonthResumeWithExtraHoursEmployeeViewModel>() };

            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return monthResumeReportViewModel;
            }

            // Ids are collected once so each repository query below covers all employees in a
            // single call; the rows are split per employee inside the loop.
            List<Guid> employeeIds = [.. employeeReportList.Select(x => x.IdEmployees)];
            // Report-wide accumulators keep hours and minutes separately for each metric; minutes
            // are carried into hours only after the employee loop.
            double vacations = 0;
            int minWorkHours = 0;
            int minWorkMinutes = 0;
            int totalWorkHours = 0;
            int totalWorkMinutes = 0;
            int totalExtraHours = 0;
            int totalExtraMinutes = 0;
            int totalUnjustifiedAbsencesHours = 0;
            int totalUnjustifiedAbsencesMinutes = 0;
            int totalJustifiedAbsencesHours = 0;
            int totalJustifiedAbsencesMinutes = 0;
            int totalLateHours = 0;
            int totalLateMinutes = 0;

            List<WorkResumeAggregateDto> workResumeList = pLogic.WorkResumeRepository.GetWorkResumeAggregate(employeeIds, startDate, endDate);
            // Vacations and absences are both restricted to approved status; the absence call
            // passes null and 0 for its other filters.
            List<VacationDto> vacationList = pLogic.VacationRepository.GetVacationListDto(employeeIds, startDate, endDate, (int)VacationDto.VacationStatuses.Approved);
            List<AbsenceWithReasonDto> absenceList = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIds, startDate, endDate, null, 0, (int)AbsenceStatus.Approved);

            //Para fazer adendes com semana anterior e semana posterior caso o mês não comece à segunda ou acabe ao domingo
            DateTime startMonthWeekWorkResume = new DateTime(startDate.Year, startDate.Month, 1);
            // Starts from day 1 of the start month even when startDate is later in that month. If
            // day 1 is a Thursday, it steps three days back to the preceding Monday.
            while (startMonthWeekWorkResume.DayOfWeek != DayOfWeek.Monday)
            {
                startMonthWeekWorkResume = startMonthWeekWorkResume.AddDays(-1);
            }

            // Takes the last day of the end date's month, for example day 31 of a 31-day month,
            // and then steps forward to the following Sunday.
            DateTime endMonthWeekWorkResume = new DateTime(endDate.Year, endDate.Month, 1).AddMonths(1).AddDays(-1);
            while (endMonthWeekWorkResume.DayOfWeek != DayOfWeek.Sunday)
            {
                endMonthWeekWorkResume = endMonthWeekWorkResume.AddDays(1);
            }

            // This second query covers the widened range. It feeds only the work-regime summary.
            // The totals above use workResumeList.
            List<WorkResumeAggregateDto> completeMonthWorkResumeList = pLogic.WorkResumeRepository.GetWorkResumeAggregate(employeeIds, startMonthWeekWorkResume, endMonthWeekWorkResume);

            // Sorting by StartDate here means each per-employee list filtered later keeps that
            // order; this query filters by employee only, and inactive regimes are dropped per
            // employee.
            List<EmployeeWorkRegimeDto> workRegimes = [.. pLogic.CrudService.GetByFilter<EmployeeWorkRegimeDto>(CrudFilter.In(nameof(EmployeeWorkRegimeDto.IdEmployee), employeeIds)).OrderBy(x => x.StartDate)];

            // This check runs after all queries. With employees present but no work resume rows,
            // the report comes back with an empty Employees list and unset totals.
            if (workResumeList == null || workResumeList.Count == 0)
            {
                return monthResumeReportViewModel;
            }

            foreach (Dtos.Aggregates.EmployeeReportDto employee in employeeReportList)
            {
                MonthResumeWithExtraHoursEmployeeViewModel monthResumeWithExtraHoursEmployeeViewModel = new MonthResumeWithExtraHoursEmployeeViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty
                };

                TimeSpan employeeMinWorkHours = new TimeSpan();
                TimeSpan employeeTotalWorkHours = new TimeSpan();
                TimeSpan employeeExtraHours = new TimeSpan();
                TimeSpan employeeLate = new TimeSpan();
                int employeeDayWorks = 0;
                string employeeJustifyString = "";
                int employeeObservation = 0;
                List<string> absenceReasons = new();
                List<int> numberOfOccurrencesReason = new();
                monthResumeWithExtraHoursEmployeeViewModel.InjustifiedAbsences = "0h 0min";
                monthResumeWithExtraHoursEmployeeViewModel.JustifiedAbsences = "0h 0min";
                monthResumeWithExtraHoursEmployeeViewModel.Holidays = "0 dias";
                monthResumeWithExtraHoursEmployeeViewModel.DaysWork = "0 dia(s)";

                List<VacationDto> employeeVacationList = [.. vacationList.Where(x => x.IdEmployees == employee.IdEmployees)];
                double employeeVacations = 0;

                foreach (VacationDto vacation in employeeVacationList)
                {
                    // Only vacations whose StartDate falls inside the range are counted, and each
                    // one adds its full NumberDays even if it runs past endDate.
                    if (vacation.StartDate >= startDate && vacation.StartDate <= endDate)
                    {
                        employeeVacations += vacation.NumberDays;
                    }
                }

                // The double is formatted with the current culture, so a half day shows as e.g.
                // "2.5" or "2,5" followed by the localised day word.
                monthResumeWithExtraHoursEmployeeViewModel.Holidays = employeeVacations + GetStringDay(employeeVacations);

                vacations += employeeVacations;

                List<WorkResumeAggregateDto> workResumeListForEmployee = [.. workResumeList.Where(x => x.Employee.IdEmployees == employee.IdEmployees)];

                if (workResumeListForEmployee != null && workResumeListForEmployee.Count > 0)
                {
                    employeeDayWorks = 0;
                    foreach (WorkResumeAggregateDto reportResumeList in workResumeListForEmployee)
                    {
                        WorkResumeDto workResume = reportResumeList.WorkResume;
                        // Aggregate rows without a work resume are skipped entirely, so they add
                        // no time and do not count as worked days.
                        if (workResume == null)
                        {
                            continue;
                        }

                        // Counts days flagged with untreated exceptions; the count becomes the
                        // inconsistencies text in Observations.
                        if (workResume.NotTratedExceptions)
                        {
                            employeeObservation++;
                        }

                        DateTime currentDate = workResume.Date.Date;
                        TimeSpan minWorkHoursTimeSpan = workResume.MinWorkHoursTimeSpan;
                        // Effective hours depend on the FullEffectiveHours parameter, and extra
                        // hours are derived from the resume, its extra-hours records and the full
                        // parameter set.
                        TimeSpan effectiveWorkHoursTimeSpan = Helpers.WorkResumeDisplayHoursHelper.GetEffectiveWorkHours(
                            workResume,
                            pLogic.Parameters.ParametersDto.FullEffectiveHours);
                        TimeSpan lateTimeSpan = workResume.LateTimeTimeSpan;
                        TimeSpan extraHoursTimeSpan = Helpers.WorkResumeDisplayHoursHelper.GetExtraHoursToDisplay(
                            workResume,
                            reportResumeList.WorkResumeExtraHours,
                            pLogic.Parameters.ParametersDto);

                        ScheduleDto schedule = reportResumeList.Schedule;

                        // For week schedules, the day's own minimum is replaced by an equal share
                        // of the weekly minimum across the employee's rows in that week.
                        if (schedule != null && schedule.WeekSchedule)
                        {
                            DateTime filterStartDate = currentDate;
                            DateTime filterEndDate = currentDate;

                            // Computes the Monday 00:00 to Sunday 23:59:59 window that contains
                            // currentDate. For a Wednesday, the start is two days back and the end
                            // is five days ahead minus one second.
                            switch (currentDate.DayOfWeek)
                            {
                                case DayOfWeek.Monday:
                                    filterStartDate = currentDate;
                                    filterEndDate = currentDate.AddDays(7).AddSeconds(-1);
                                    break;
                                case DayOfWeek.Tuesday:
                                    filterStartDate = currentDate.AddDays(-1);
                                    filterEndDate = currentDate.AddDays(6).AddSeconds(-1);
                                    break;
                                case DayOfWeek.Wednesday:
                                    filterStartDate = currentDate.AddDays(-2);
                                    filterEndDate = currentDate.AddDays(5).AddSeconds(-1);
                                    break;
                                case DayOfWeek.Thursday:
                                    filterStartDate = currentDate.AddDays(-3);
                                    filterEndDate = currentDate.AddDays(4).AddSeconds(-1);
                                    break;
                                case DayOfWeek.Friday:
                                    filterStartDate = currentDate.AddDays(-4);
                                    filterEndDate = currentDate.AddDays(3).AddSeconds(-1);
                                    break;
                                case DayOfWeek.Saturday:
                                    filterStartDate = currentDate.AddDays(-5);
                                    filterEndDate = currentDate.AddDays(2).AddSeconds(-1);
                                    break;
                                case DayOfWeek.Sunday:
                                    filterStartDate = currentDate.AddDays(-6);
                                    filterEndDate = currentDate.AddDays(1).AddSeconds(-1);
                                    break;
                                default:
                                    break;
                            }

                            // Only rows inside the report range are counted, because
                            // workResumeListForEmployee holds nothing else. A week cut by
                            // startDate or endDate therefore yields a smaller count and a larger
                            // per-day share.
                            int daysInWeek = workResumeListForEmployee.Where(x => x.WorkResume != null && x.WorkResume.Date >= filterStartDate && x.WorkResume.Date <= filterEndDate).Count();
                            DateTime minHours = schedule.MinWeekWorkHours;
                            int minutes = 0;


                            // Each day of the month above 1 adds 1440 minutes, and then the hour
                            // and minute are added. For example, day 2 at 16:00 gives 1440 + 960 =
                            // 2400 minutes.
                            while (minHours.Day > 1)
                            {
                                minutes += 1440; //1 dia = 1440 minutos
                                minHours = minHours.AddDays(-1);
                            }

                            minutes += (minHours.Hour * 60);
                            minutes += minHours.Minute;

                            // Integer division truncates. 2400 minutes over 5 rows gives 480
                            // minutes (8h) per day, while over 7 rows it gives 342 minutes and
                            // loses 6 for the week.
                            minWorkHoursTimeSpan = TimeSpan.FromMinutes(daysInWeek > 0 ? minutes / daysInWeek : 0);

                        }

                        // The adjusted minimum is what gets summed, so for week schedules the
                        // month minimum is built from these per-day shares.
                        employeeMinWorkHours = employeeMinWorkHours.Add(minWorkHoursTimeSpan);
                        employeeTotalWorkHours = employeeTotalWorkHours.Add(effectiveWorkHoursTimeSpan);
                        employeeExtraHours = employeeExtraHours.Add(extraHoursTimeSpan);
                        employeeLate = employeeLate.Add(lateTimeSpan);

                        // A day counts as worked when its minimum, after any weekly adjustment, is
                        // positive, whatever time was actually worked.
                        if (minWorkHoursTimeSpan.TotalMinutes > 0)
                        {
                            employeeDayWorks++;
                        }
                    }
                }

                // TimeSpan.Hours is only the 0–23 component, so whole days are folded back in: 1
                // day 3h 20min becomes 27h with 20min kept separately.
                int workHours = employeeMinWorkHours.Hours + (employeeMinWorkHours.Days * 24);
                int workedHours = employeeTotalWorkHours.Hours + (employeeTotalWorkHours.Days * 24);
                int extraWithoutProcessing = employeeExtraHours.Hours + (employeeExtraHours.Days * 24);
                int lateHoursValue = employeeLate.Hours + (employeeLate.Days * 24);

                monthResumeWithExtraHoursEmployeeViewModel.DaysWork = employeeDayWorks + " dia(s)";
                monthResumeWithExtraHoursEmployeeViewModel.MinWorkHours = workHours + "h " + employeeMinWorkHours.Minutes + "min";
                monthResumeWithExtraHoursEmployeeViewModel.TotalWorkHours = workedHours + "h " + employeeTotalWorkHours.Minutes + "min";
                monthResumeWithExtraHoursEmployeeViewModel.TotalExtraHours = extraWithoutProcessing + "h " + employeeExtraHours.Minutes + "min";
                monthResumeWithExtraHoursEmployeeViewModel.TotalLate = lateHoursValue + "h " + employeeLate.Minutes + "min";

                TimeSpan employeeJustifiedAbsencesHours = new();
                TimeSpan employeeInjustifiedAbsencesHours = new();

                // Absences are matched by employee and by StartDate inside the range; the full
                // recorded duration counts even if the absence runs past endDate.
                List<AbsenceWithReasonDto> employeeAbsenceList = absenceList.Where(x => x.Absence.IdEmployees == employee.IdEmployees && x.Absence.StartDate >= startDate && x.Absence.StartDate <= endDate).ToList();

                if (employeeAbsenceList != null && employeeAbsenceList.Count > 0)
                {
                    foreach (AbsenceWithReasonDto employeeAbsence in employeeAbsenceList)
                    {
                        int absenceHours = employeeAbsence.Absence.Hours;
                        int absenceMinutes = employeeAbsence.Absence.Minutes;

                        // Absences whose reason id IsSystemFault recognises count as unjustified;
                        // every other reason counts as justified.
                        if (Helpers.DomainLogicHelper.IsSystemFault(employeeAbsence.Reason.IdReasons))
                        {
                            // The TimeSpan constructor normalises overflow, so 0h 90min is added
                            // as 1h 30min.
                            employeeInjustifiedAbsencesHours = employeeInjustifiedAbsencesHours.Add(new TimeSpan(absenceHours, absenceMinutes, 0));
                        }
                        else
                        {
                            employeeJustifiedAbsencesHours = employeeJustifiedAbsencesHours.Add(new TimeSpan(absenceHours, absenceMinutes, 0));
                        }

                        string absenceDescription = employeeAbsence.Reason.Code + " - " + employeeAbsence.Reason.Name;
                        // absenceReasons and numberOfOccurrencesReason are parallel lists sharing
                        // an index. They keep the reasons in order of first appearance, with a
                        // count for each.
                        if (absenceReasons.Contains(absenceDescription))
                        {
                            int position = absenceReasons.IndexOf(absenceDescription);
                            numberOfOccurrencesReason[position] += 1;
                        }
                        else
                        {
                            absenceReasons.Add(absenceDescription);
                            numberOfOccurrencesReason.Add(1);
                        }
                    }
                }

                // Display formatting keeps total hours for the resume report.
                monthResumeWithExtraHoursEmployeeViewModel.JustifiedAbsences = BuildTotalAbsenceTime(employeeJustifiedAbsencesHours.Days, employeeJustifiedAbsencesHours.Hours, employeeJustifiedAbsencesHours.Minutes);
                monthResumeWithExtraHoursEmployeeViewModel.InjustifiedAbsences = BuildTotalAbsenceTime(employeeInjustifiedAbsencesHours.Days, employeeInjustifiedAbsencesHours.Hours, employeeInjustifiedAbsencesHours.Minutes);


                StringBuilder sb = new();
                // Produces text such as "A1 - Name (2); B3 - Other (1);" with a space between
                // entries, and an empty string when there are no absences.
                for (int i = 0; i < absenceReasons.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(" ");
                    }

                    sb.Append(absenceReasons[i]);
                    sb.Append(" (");
                    sb.Append(numberOfOccurrencesReason[i]);
                    sb.Append(");");

                }

                employeeJustifyString = sb.ToString();

                // Per-employee whole hours and leftover minutes are added separately, so the
                // minute counters can exceed 59 until they are carried after the loop.
                minWorkHours += workHours;
                minWorkMinutes += employeeMinWorkHours.Minutes;
                totalWorkHours += workedHours;
                totalWorkMinutes += employeeTotalWorkHours.Minutes;
                totalExtraHours += extraWithoutProcessing;
                totalExtraMinutes += employeeExtraHours.Minutes;
                totalJustifiedAbsencesHours += (employeeJustifiedAbsencesHours.Days * 24) + employeeJustifiedAbsencesHours.Hours;
                totalJustifiedAbsencesMinutes += employeeJustifiedAbsencesHours.Minutes;
                totalUnjustifiedAbsencesHours += (employeeInjustifiedAbsencesHours.Days * 24) + employeeInjustifiedAbsencesHours.Hours;
                totalUnjustifiedAbsencesMinutes += employeeInjustifiedAbsencesHours.Minutes;
                totalLateHours += lateHoursValue;
                totalLateMinutes += employeeLate.Minutes;
                monthResumeWithExtraHoursEmployeeViewModel.JustifyString = employeeJustifyString;
                monthResumeWithExtraHoursEmployeeViewModel.Observations = "";
                if (employeeObservation > 0)
                {
                    monthResumeWithExtraHoursEmployeeViewModel.Observations = employeeObservation + " " + Resx.Inconsistencies;
                }

                // Only this employee's active regimes reach the summary builder, together with
                // rows from the widened week-aligned range and both the report range and the
                // widened range.
                List<EmployeeWorkRegimeDto> employeeWorkRegimes = [.. workRegimes.Where(x => x.IdEmployee == employee.IdEmployees && x.IsActive)];
                string workRegimeSummary = Helpers.EmployeeWorkRegimePresenceHelper.BuildWorkRegimePresenceSummary(
                    [.. completeMonthWorkResumeList.Where(x => x.Employee.IdEmployees == employee.IdEmployees)],
                    employeeWorkRegimes,
                    startDate,
                    endDate,
                    startMonthWeekWorkResume,
                    endMonthWeekWorkResume);

                if (!string.IsNullOrWhiteSpace(workRegimeSummary))
                {
                    // A regime summary becomes the whole Observations text when there are no
                    // inconsistencies; otherwise it is appended on a new line.
                    monthResumeWithExtraHoursEmployeeViewModel.Observations = string.IsNullOrWhiteSpace(monthResumeWithExtraHoursEmployeeViewModel.Observations)
                        ? workRegimeSummary
                        : monthResumeWithExtraHoursEmployeeViewModel.Observations + Environment.NewLine + workRegimeSummary;
                }

                monthResumeReportViewModel.Employees.Add(monthResumeWithExtraHoursEmployeeViewModel);
                // Count is set after Add, so it holds the 1-based position of this employee in the
                // report.
                monthResumeWithExtraHoursEmployeeViewModel.Count = monthResumeReportViewModel.Employees.Count.ToString();
            }

            // Carries minutes into hours; for example, 50 + 40 = 90 accumulated minutes become 1
            // extra hour and 30 minutes.
            while (minWorkMinutes >= 60)
            {
                minWorkMinutes -= 60;
                minWorkHours++;
            }

            monthResumeReportViewModel.TotalMinWorkHours = minWorkHours + "h " + minWorkMinutes + "min";

            while (totalWorkMinutes >= 60)
            {
                totalWorkMinutes -= 60;
                totalWorkHours++;
            }

            monthResumeReportViewModel.TotalWorkHours = totalWorkHours + "h " + totalWorkMinutes + "min";

            while (totalUnjustifiedAbsencesMinutes >= 60)
            {
                totalUnjustifiedAbsencesMinutes -= 60;
                totalUnjustifiedAbsencesHours++;
            }

            monthResumeReportViewModel.TotalUnjustifiedAbsences = totalUnjustifiedAbsencesHours + "h " + totalUnjustifiedAbsencesMinutes + "min";

            while (totalJustifiedAbsencesMinutes >= 60)
            {
                totalJustifiedAbsencesMinutes -= 60;
                totalJustifiedAbsencesHours++;
            }

            monthResumeReportViewModel.TotalJustifiedAbsences = totalJustifiedAbsencesHours + "h " + totalJustifiedAbsencesMinutes + "min";

            while (totalExtraMinutes >= 60)
            {
                totalExtraMinutes -= 60;
                totalExtraHours++;
            }

            monthResumeReportViewModel.TotalExtraHours = totalExtraHours + "h " + totalExtraMinutes + "min";

            while (totalLateMinutes >= 60)
            {
                totalLateMinutes -= 60;
                totalLateHours++;
            }

            monthResumeReportViewModel.TotalLate = totalLateHours + "h " + totalLateMinutes + "min";

            // Vacation total stays a plain number of days summed across employees and is not
            // formatted.
            monthResumeReportViewModel.TotalVacations = vacations;

            // Built from the normalised hours and minutes, so these spans match the displayed
            // totals.
            TimeSpan minWorkTotalTimeSpan = new(minWorkHours, minWorkMinutes, 0);
            TimeSpan totalWorkTotalTimeSpan = new(totalWorkHours, totalWorkMinutes, 0);
            if (minWorkTotalTimeSpan.TotalMinutes > 0)
            {
                // The worked/minimum ratio is truncated before subtracting. For example, 160h
                // minimum and 150h worked give 93.75, truncated to 93, so absenteeism is 7. Worked
                // time above the minimum makes the result negative.
                monthResumeReportViewModel.Absenteeism = 100 - (int)((totalWorkTotalTimeSpan.TotalMinutes / minWorkTotalTimeSpan.TotalMinutes) * 100);
            }
            else
            {
                // A zero minimum yields 0 instead of dividing by zero.
                monthResumeReportViewModel.Absenteeism = 0;
            }

            return monthResumeReportViewModel;
        }

        /// <summary>
        /// Only an exact value of 1 picks the singular resource; 0, fractions such as 0.5 and
        /// anything above 1 use the plural. The leading space separates the word from the number.
        /// </summary>
        private string GetStringDay(double nrDays)
        {
            if (nrDays == 1)
            {
                return " " + Resx.Day.ToLower();
            }
            return " " + Resx.Days.ToLower();
        }

        /// <summary>
        /// Folds days into hours so the output shows total hours; for example, 1 day 2h 15min gives
        /// "26h 15min". Minutes are passed through unchanged.
        /// </summary>
        private string BuildTotalAbsenceTime(int days, int hours, int minutes)
        {
            StringBuilder sb = new();
            if (days > 0)
            {
                hours += (days * 24);
            }

            sb.Append(hours);
            sb.Append("h ");
            sb.Append(minutes);
            sb.Append("min");

            return sb.ToString();
        }
    }
}
