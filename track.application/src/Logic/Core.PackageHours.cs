/*
 * Works out one employee's hour-package minutes for a single day and stores them as that day's
 * resume row. After the feature and enrollment checks, the month and year-to-date rows are loaded
 * once, and the day's row is taken from the month list, with duplicates deleted, or created; a
 * locked row ends the run. Month-exempt and weekly schedules are passed to ResumePackageHoursMonth
 * or ResumePackageHoursWeek. Otherwise a signed minute value is built from the day's extra time,
 * absence discounts and shortfalls, holiday and reason additions and percentage rates, then
 * limited by the negative limits or by the minimum, rounding and day, month and year caps. Along
 * the way the work resume's extra hours and the taken absences may be rewritten and saved, and the
 * run ends by adding or updating the day's row and calling UpdateHoursPackageTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.application.Helpers;
using track.application.Dtos.Helpers;
using track.application.Dtos.Aggregates;
using track.infrastructure.logging;

namespace track.application.Logic;

public partial class Core
{
    /// <summary>
    /// Calculates and stores the day's hour-package balance for one employee. Month-exempt and
    /// weekly schedules are handed to their own calculations. This method's own paths always return
    /// true, including when the feature is off or the employee is not enrolled.
    /// </summary>
    public bool ResumePackageHours(DateTime date, EmployeeDto employee, ScheduleDto schedule,
        WorkResumeDto workResume, EmployeeParameterSettings employeeParameters, List<AbsenceWithReasonDto> listAbsencesOfDay)
    {
        // The global switch is checked first. When it is off, nothing is read or written and
        // control falls straight to the final return.
        if (_logic.Parameters.ParametersDto.UseHourPackage)
        {
            // The employee, schedule and work resume must all be present and the employee must be
            // enrolled in the package. Otherwise the day is skipped without touching any row, and
            // the method still reports success.
            if (employeeParameters.HoursPackage && employee != null && schedule != null && workResume != null && employeeParameters != null)
            {
                try
                {
                    // The time part is stripped so the day's row, its stored Date and the x.Date
                    // != date filters all compare at midnight.
                    date = date.Date;
                    // monthDate is the first of the month at midnight. For 17 March it is 1 March
                    // 00:00, and dateFinal then becomes 31 March 23:59:59.
                    DateTime monthDate = new DateTime(date.Year, date.Month, 1);
                    // Last second of the month, so the month query covers the whole final day.
                    DateTime dateFinal = monthDate.AddMonths(1).AddSeconds(-1);
                    // The year query starts on January 1 and ends with the month range, giving
                    // year-to-date through this month.
                    DateTime dateFinalYear = new DateTime(date.Year, 1, 1);
                    // The year query reuses the month's end, so both lists stop at the same
                    // instant.
                    DateTime dateFinalGeneric = dateFinal;
                    // Both lists are read once and shared by everything below. The month list
                    // supplies the day's row and the month total and is passed to
                    // GetTotalHourPackage, while the year list supplies the year total. Neither is
                    // read again after rows are added, updated or deleted in this call.
                    var hourPackageResumeListMonth = _logic.HourPackageRepository.GetHourPackageResumeListDto(new List<Guid>() { employee.IdEmployees }, monthDate, dateFinal, true);
                    var hourPackageResumeListYear = _logic.HourPackageRepository.GetHourPackageResumeListDto(new List<Guid>() { employee.IdEmployees }, dateFinalYear, dateFinalGeneric, false);
                    // The day's rows are picked out of the month list in memory rather than
                    // queried again. Anything dated from midnight of date up to what
                    // AppConstants.GetEndDay returns for it counts as the same day.
                    var hourPackageResumeForDate = hourPackageResumeListMonth.Where(x => date <= x.Date && x.Date <= AppConstants.GetEndDay(date)).ToList();

                    HourPackageResumeDto hourPackageResumeForThisDay;

                    if (hourPackageResumeForDate.Count > 0)
                    {
                        // Only the first row for the day is kept, and any extras are deleted so
                        // later lookups find a single row.
                        hourPackageResumeForThisDay = hourPackageResumeForDate.FirstOrDefault();
                        if (hourPackageResumeForDate.Count > 1)
                        {
                            foreach (var itemExtra in hourPackageResumeForDate.Skip(1))
                            {
                                _logic.CrudService.Delete<HourPackageResumeDto>(itemExtra.IdHoursPackageResume);
                            }
                        }
                    }
                    else
                    {
                        // Only IsNew is set on this placeholder. Employee, date, total and flags
                        // are filled just before it is added at the end.
                        hourPackageResumeForThisDay = new HourPackageResumeDto() { IsNew = true };
                    }
                    if (hourPackageResumeForThisDay != null)
                    {

                        // A locked row is never recalculated, and its extra duplicates have
                        // already been deleted above.
                        if (hourPackageResumeForThisDay.Locked)
                        {
                            // The run stops before any limit, work-resume or absence change, and
                            // UpdateHoursPackageTable is not called for a locked day.
                            return true;
                        }


                        // Captured before absence handling. Absences whose reason adds to
                        // effective hours raise tsEffectiveWork later, while the expected time
                        // stays fixed.
                        TimeSpan tsEffectiveWork = workResume.FullEfectiveWorkHoursTimeSpan;
                        TimeSpan tsExpectedWork = workResume.MinWorkHoursTimeSpan;

                        // isHoliday feeds the day code, the full-day-holiday option, the holiday
                        // fixed value, the reason-configuration additions and the holiday
                        // percentage, so the option below switches all of them together.
                        bool isHoliday = false;
                        // With this option, a holiday on which the employee has a schedule is
                        // treated as a normal day.
                        if (!((_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule) ))
                        {
                            // The holiday flag is read from the work resume passed in.
                            isHoliday = (workResume != null) ? workResume.IsHoliday : VerifyHolidays(date, employee.IdEmployees.ToString());
                        }

                        // Local copies are taken so the sign change below leaves the parameter
                        // object alone. The day copy is used by the daily negative clamp near the
                        // end, while the month and year copies go only to GetTotalHourPackage; the
                        // month and year clamps read the parameters directly.
                        int minutesHourPackageMaxDayMinutesNegative = employeeParameters.HourPackageMaxDayMinutesNegative;
                        int minutesHourPackageMaxMonthMinutesNegative = employeeParameters.HourPackageMaxMonthMinutesNegative;
                        int minutesHourPackageMaxYearMinutesNegative = employeeParameters.HourPackageMaxYearMinutesNegative;

                        // Negative limits may be configured with either sign and are turned
                        // negative here. A zero stays zero, and the day check at 564 then treats
                        // it as no limit.
                        if(minutesHourPackageMaxDayMinutesNegative > 0)
                        {
                            // A configured 120 becomes -120, and a configured -120 is left as it
                            // is.
                            minutesHourPackageMaxDayMinutesNegative *= -1;
                        }
                        if (minutesHourPackageMaxMonthMinutesNegative > 0)
                        {
                            minutesHourPackageMaxMonthMinutesNegative *= -1;
                        }
                        if (minutesHourPackageMaxYearMinutesNegative > 0)
                        {
                            minutesHourPackageMaxYearMinutesNegative *= -1;
                        }

                        // Scheduled employees on month-exempt or weekly schedules are delegated;
                        // all others continue with the daily rules below.
                        if (schedule.EmployeeHasSchedule)
                        {
                            // The delegated calculations receive only the employee, date, schedule
                            // and parameters, so the work resume, the absences list and the rows
                            // loaded above play no part in them. The duplicate cleanup and the
                            // lock check have already run by then.
                            if (schedule.MonthIsento)
                            {
                                return ResumePackageHoursMonth(employee, date, schedule, employeeParameters);
                            }
                            else if (schedule.WeekSchedule)
                            {
                                return ResumePackageHoursWeek(employee, date, schedule, employeeParameters);
                            }
                        }
                        else
                        {
                            // A weekend day without a schedule of its own is delegated only when
                            // the looked-up schedules mark this date as month-exempt or weekly.
                            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                            {
                                // For a Saturday this is the day before, and for a Sunday two days
                                // before, so the looked-up range always starts on the Friday of
                                // that week and runs to the end of the weekend day.
                                DateTime dateMonday = (date.DayOfWeek == DayOfWeek.Saturday) ? date.AddDays(-1) : date.AddDays(-2);
                                //lets get hours week
                                var dictionarySchedulesWeek = GetSchedulesDictionary(employee.IdEmployees, dateMonday.Date, AppConstants.GetEndDay(date));
                                // The dictionary is keyed by date. When the weekend day has no
                                // entry, its entry has no schedule, or it is neither month-exempt
                                // nor weekly, the daily rules run with the original schedule. That
                                // schedule's EmployeeHasSchedule is false, so the absence
                                // discounts further down are not applied.
                                if (dictionarySchedulesWeek.ContainsKey(date.Date) && dictionarySchedulesWeek[date.Date].EmployeeHasSchedule)
                                {
                                    if (dictionarySchedulesWeek[date.Date].MonthIsento || dictionarySchedulesWeek[date.Date].WeekSchedule)
                                    {
                                        if (dictionarySchedulesWeek[date.Date].MonthIsento)
                                        {
                                            // The original schedule object is passed on, not the
                                            // one found in the dictionary.
                                            return ResumePackageHoursMonth(employee, date, schedule, employeeParameters);
                                        }
                                        else if (dictionarySchedulesWeek[date.Date].WeekSchedule)
                                        {
                                            return ResumePackageHoursWeek(employee, date, schedule, employeeParameters);
                                        }

                                    }
                                }
                            }
                        }


                        // The client id prefix appears only in cloud mode, and every debug message
                        // in this method builds the same prefix.
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Calc package hours for employee: " + employee.Name + ", date: " + date.ToString("yyyy-MM-dd") + ", ID: " + employee.IdEmployees.ToString());
                        // This accumulates positive package time, then absence discounts and
                        // adjustments. When the day is enabled for neither side it stays 0, and an
                        // existing row is reset to 0.
                        int minutesToPersist = 0;
                        // "1" is handled as Sunday and "7" as Saturday further down. The day sets
                        // are matched with string Contains.
                        string dayOfWeek = DomainLogicHelper.GetDayOhWeek(isHoliday, date);
                        bool dayToConsider = employeeParameters.HourPackageDayToUse.Contains(dayOfWeek);
                        // The positive and negative sides have separate day sets, so a day can
                        // earn package time, lose it, do both or do neither.
                        bool dayToConsiderNagative = employeeParameters.HourPackageDayToUseNegative.Contains(dayOfWeek);
                        // All later adjustments, including the holiday fixed value, the
                        // reason-configuration minutes, the multipliers and the limits, sit inside
                        // this block. They too therefore depend on the day being in one of the two
                        // sets.
                        if (dayToConsider || dayToConsiderNagative)
                        {
                            // Both values are read before any branch below rewrites the work
                            // resume's extra hours, so the split rules always start from the day's
                            // original extra time.
                            TimeSpan tsExtra = workResume.ExtraHoursTimeSpan;
                            TimeSpan tsExtraNight = workResume.ExtraNightTimeSpan;
                            // Night extra time is taken out of the extra time, floored at zero.
                            // With 180 extra and 60 night minutes, 120 remain.
                            if (employeeParameters.HourPackageNotCountNightWork)
                            {
                                // Equal values also give zero, so 60 extra and 60 night minutes
                                // leave nothing.
                                if (tsExtraNight >= tsExtra)
                                {
                                    tsExtra = TimeSpan.Zero;
                                }
                                else
                                {
                                    tsExtra = tsExtra.Subtract(tsExtraNight);
                                }
                            }
                            if (dayToConsider)
                            {
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee work on this day. Total extra hours to process: " + tsExtra.ToString("hh\\:mm\\:ss"));

                                // On a holiday with this option, all effective work counts, not
                                // only the extra time, and the split rules below are bypassed.
                                if (employeeParameters.HourPackageFullDayHoliday && isHoliday)
                                {
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "It's holiday, and option hourPackageFullDayHoliday is active!");
                                    // Casting TotalMinutes to int drops the seconds, so 7 h 30 min
                                    // 45 s gives 450.
                                    minutesToPersist = (int)(workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes);
                                }
                                else if (tsExtra.TotalMinutes > 0)
                                {
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employees made extra hours! Going to Package hours!");


                                    // If none of the three Sunday options is set, the day adds
                                    // nothing on the positive side.
                                    if (dayOfWeek.Equals("1") && _logic.Parameters.ParametersDto.HourPackageDifferentValueSunday)
                                    {
                                        // The Sunday options are global parameters, not
                                        // per-employee settings, and are tried in the order full,
                                        // half, fixed; the first one that is set decides.
                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Day of week sunday and have different value to Sunday!");
                                        if (_logic.Parameters.ParametersDto.HourPackageFullDaySunday)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Add full day of work!");
                                            // The full day is the expected work time from the work
                                            // resume, not the time actually worked. With 480
                                            // expected and 200 extra, 480 is stored.
                                            minutesToPersist = (int)workResume.MinWorkHoursTimeSpan.TotalMinutes;
                                        }
                                        else if (_logic.Parameters.ParametersDto.HourPackageHalfDaySunday)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Add half day of work!");
                                            // Half of the expected time, not the worked time, with
                                            // integer halving: 481 minutes gives 240.
                                            minutesToPersist = ((int)workResume.MinWorkHoursTimeSpan.TotalMinutes) / 2;
                                        }
                                        else if (_logic.Parameters.ParametersDto.HourPackageFixedValueSunday)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Add fixed value of work!");
                                            // The fixed minutes come from the global parameters
                                            // and do not depend on how much extra time there was.
                                            minutesToPersist = _logic.Parameters.ParametersDto.HourPackageFixedValueSundayMinutes;
                                        }
                                    }
                                    else
                                    {

                                        // Seconds are dropped, so 90 min 40 s gives 90. The
                                        // options below are tried in order, and only the first one
                                        // that is set applies to this day.
                                        int minutesExtra = (int)tsExtra.TotalMinutes;
                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Normal package hours, value to process: " + minutesExtra.ToString());

                                        // The first N minutes stay as extra hours and only the
                                        // rest goes to the package. With 90 extra and N=30, 60 are
                                        // stored and the extra hours become 30. When nothing
                                        // remains, the work resume is left untouched.
                                        if (employeeParameters.HourPackageFirstToExtraHours > 0)
                                        {
                                            minutesExtra -= employeeParameters.HourPackageFirstToExtraHours;
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "First " + employeeParameters.HourPackageFirstToExtraHours.ToString() + " minutes are for extra hours, remaining: " + minutesExtra.ToString());
                                            if (minutesExtra > 0)
                                            {
                                                minutesToPersist = minutesExtra;
                                                TimeSpan tsToUpdate = TimeSpan.FromMinutes(employeeParameters.HourPackageFirstToExtraHours);
                                                workResume.ExtraHoursTimeSpan = tsToUpdate;
                                                workResume.ExtraHoursToDisplay = tsToUpdate.ToString("hh\\:mm");
                                                // The work resume is saved at once, before the
                                                // package row itself is written. A later failure in
                                                // this method therefore leaves the reduced extra
                                                // hours in place.
                                                _logic.CrudService.Update<WorkResumeDto>(workResume);
                                            }
                                            else
                                            {
                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Does not remaining any value to package hours!");
                                                minutesToPersist = 0;
                                            }
                                        }
                                        else if (employeeParameters.HourPackageFirstToPackageHours > 0)
                                        {
                                            // This is the reverse split: the first N minutes go to
                                            // the package and the rest stays as extra hours. With
                                            // 90 extra and N=30, 30 are stored and the extra hours
                                            // become 60.
                                            minutesExtra -= employeeParameters.HourPackageFirstToPackageHours;
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "First " + employeeParameters.HourPackageFirstToPackageHours.ToString() + " minutes are for package hours, remaining: " + minutesExtra.ToString());
                                            if (minutesExtra > 0)
                                            {
                                                minutesToPersist = employeeParameters.HourPackageFirstToPackageHours;
                                                TimeSpan tsToUpdate = TimeSpan.FromMinutes(minutesExtra);
                                                workResume.ExtraHoursTimeSpan = tsToUpdate;
                                                workResume.ExtraHoursToDisplay = tsToUpdate.ToString("hh\\:mm");
                                                _logic.CrudService.Update<WorkResumeDto>(workResume);
                                            }
                                            else
                                            {
                                                // minutesExtra is zero or negative here, so adding N
                                                // back restores the original extra time. With 20
                                                // extra and N=30 this gives -10+30=20, all 20 go to
                                                // the package, and the extra hours are cleared.
                                                minutesToPersist = minutesExtra + employeeParameters.HourPackageFirstToPackageHours;
                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Does not remaining any value to extra hours!");
                                                workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
                                                workResume.ExtraHoursToDisplay = "00:00";
                                                _logic.CrudService.Update<WorkResumeDto>(workResume);
                                            }
                                        }
                                        else if (employeeParameters.HoursPackagePercent > 0)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "First " + employeeParameters.HoursPackagePercent + " percent are for package hours!");
                                            // Truncated toward zero: 25 percent of 90 gives 22,
                                            // leaving 68 as extra hours.
                                            minutesToPersist = (int)(((double)employeeParameters.HoursPackagePercent / 100) * minutesExtra);
                                            minutesExtra -= minutesToPersist;
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Value of packageHours: " + employeeParameters.HoursPackagePercent + ", value of extra hours: " + minutesExtra.ToString());
                                            TimeSpan tsToUpdate = TimeSpan.FromMinutes(minutesExtra);
                                            workResume.ExtraHoursTimeSpan = tsToUpdate;
                                            workResume.ExtraHoursToDisplay = tsToUpdate.ToString("hh\\:mm");
                                            _logic.CrudService.Update<WorkResumeDto>(workResume);
                                        }
                                        else if (employeeParameters.HourPackageNumberOfMinutesToAccumulateForEachExtraHours > 0 && employeeParameters.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains(dayOfWeek))
                                        {
                                            // This option also needs the day code to be in its own
                                            // day set; on other days the chain moves on to the
                                            // next option. It works from tsExtra, so night time
                                            // that was removed above stays out.
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Only count " + employeeParameters.HourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToString() + " of each extra hours for package hours!");
                                            // Only whole hours count: 150 extra minutes at 10
                                            // minutes per hour gives 20.
                                            minutesToPersist = employeeParameters.HourPackageNumberOfMinutesToAccumulateForEachExtraHours * tsExtra.Hours;
                                        }
                                        else if (employeeParameters.HourPackageExtraHoursForOnePackageHour > 0)
                                        {
                                            // The branch requires this value to be positive, so
                                            // the division below has a non-zero divisor.
                                            int minutesParametrized = employeeParameters.HourPackageExtraHoursForOnePackageHour;
                                            // Each full block of the configured extra minutes
                                            // earns 60 package minutes, and the leftover stays as
                                            // extra hours. With 90 per block and 200 extra, 2
                                            // blocks give 120, and 20 remain.
                                            int blocks = minutesExtra / minutesParametrized;
                                            minutesToPersist = blocks * 60;
                                            // remain is what is left after whole blocks. With
                                            // fewer extra minutes than one block, blocks is 0,
                                            // nothing is stored, and all the extra time stays in
                                            // the work resume.
                                            int remain = minutesExtra - (blocks * minutesParametrized);

                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Extra hours for one package hour: required " + minutesParametrized.ToString() + " min per 60 min package, blocks " + blocks.ToString() + ", package minutes " + minutesToPersist.ToString() + ", remaining extra " + remain.ToString());

                                            TimeSpan tsToUpdate = TimeSpan.FromMinutes(remain);
                                            workResume.ExtraHoursTimeSpan = tsToUpdate;
                                            workResume.ExtraHoursToDisplay = tsToUpdate.ToString("hh\\:mm");
                                            _logic.CrudService.Update<WorkResumeDto>(workResume);
                                        }
                                        else if (employeeParameters.HourPackageOnlyUnroundedTimeOfExtraHoursCounts)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Only remain unrounded extra hours counts for package hours!");
                                            // The extra time is laid onto the date returned by
                                            // AppConstants.GetMinimunDate, so its Minute and
                                            // Second properties expose the parts of tsExtra that
                                            // the loop trims.
                                            DateTime dateComparator = AppConstants.GetMinimunDate();
                                            DateTime dateComparatorToUse = dateComparator.Add(tsExtra);
                                            if (_logic.Parameters.ParametersDto.RoundExtraHours)
                                            {
                                                // A MinTimeForExtraHours of zero makes the division
                                                // below throw, and the catch block at the end then
                                                // logs the error.
                                                int minTimeForExtraHours = Convert.ToInt32(_logic.Parameters.ParametersDto.MinTimeForExtraHours);
                                                // Only the minute part of tsExtra is trimmed down to
                                                // a multiple of MinTimeForExtraHours. With 15 there
                                                // are 4 slots, and 1:37 becomes 1:30, so 7 minutes
                                                // go to the package.
                                                int timesMinTimeForExtraHours = 60 / minTimeForExtraHours;
                                                // Each pass i covers the minutes strictly between
                                                // i*min and (i+1)*min and moves them back to the
                                                // slot start. A minute exactly on a slot boundary
                                                // matches no test, so 1:30:20 keeps its 20 seconds.
                                                // When 60 is not a multiple of the setting, minutes
                                                // past the last full slot are untouched: with 25
                                                // there are 2 slots reaching 49, so a minute value
                                                // of 55 stays 55.
                                                for (int i = 0; i < timesMinTimeForExtraHours; i++)
                                                {
                                                    if (i == 0)
                                                    {
                                                        if (dateComparatorToUse.Minute > 0 && dateComparatorToUse.Minute < minTimeForExtraHours)
                                                        {
                                                            // Minutes below the first slot are cut to zero
                                                            // together with the seconds. With 15, 1:07:30 is
                                                            // trimmed to 1:00:00, a difference of 7.5 minutes
                                                            // that the int cast stores as 7.
                                                            dateComparatorToUse = dateComparatorToUse.AddMinutes(-dateComparatorToUse.Minute);
                                                            dateComparatorToUse = dateComparatorToUse.AddSeconds(-dateComparatorToUse.Second);
                                                        }
                                                    }
                                                    else if (dateComparatorToUse.Minute > minTimeForExtraHours * i && dateComparatorToUse.Minute < minTimeForExtraHours * (i + 1))
                                                    {
                                                        int minuteToUse = dateComparatorToUse.Minute;
                                                        dateComparatorToUse = dateComparatorToUse.AddMinutes(minTimeForExtraHours * i - minuteToUse);
                                                        dateComparatorToUse = dateComparatorToUse.AddSeconds(-dateComparatorToUse.Second);
                                                    }
                                                }
                                            }
                                            TimeSpan tsToAdd = tsExtra.Subtract(dateComparatorToUse.TimeOfDay);
                                            minutesToPersist = (int)tsToAdd.TotalMinutes;
                                            // A negative remainder is clamped so this option never
                                            // takes minutes away.
                                            if (minutesToPersist < 0)
                                            {
                                                minutesToPersist = 0;
                                            }
                                        }
                                        else
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "All value to package hours!");
                                            // Every extra minute, after any night-time removal,
                                            // moves to the package, and on this path the work
                                            // resume's extra hours are left unchanged.
                                            minutesToPersist = (int)tsExtra.TotalMinutes;
                                        }
                                    }
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee does not have extra hours on this day");
                                }
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee does not have option to add positive value on this day");
                            }

                            // Discounts are applied only for employees with a schedule on this
                            // day.
                            if (dayToConsiderNagative)
                            {
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Check absences");
                                // The balance comes from the month list loaded at the start,
                                // together with the month and year caps and the sign-normalized
                                // negative limits.
                                if (schedule.EmployeeHasSchedule)
                                {
                                    // The balance that absences are checked against.
                                    int totalHourPackage = GetTotalHourPackage(employee, date, hourPackageResumeListMonth, employeeParameters.HourPackageMaxMonthMinutes, employeeParameters.HourPackageMaxMonthPass, employeeParameters.HourPackageMaxQuarterPass, minutesHourPackageMaxMonthMinutesNegative, employeeParameters.HourPackageMaxYearMinutes, employeeParameters.HourPackageYearTransitionMinutes, minutesHourPackageMaxYearMinutesNegative);
                                    // Once any absence on the day is discounted from the package,
                                    // the expected-versus-effective shortfall check below is
                                    // skipped, so the same missing time is not charged twice.
                                    bool toSkipValidateExpectedOrEffectiveCountPackagesHours = false;
                                    // A null or empty list skips the loop, so only the shortfall
                                    // check below can then produce a discount.
                                    if (listAbsencesOfDay != null && listAbsencesOfDay.Count > 0)
                                    {
                                        foreach (AbsenceWithReasonDto absence in listAbsencesOfDay)
                                        {
                                            // Absences without a loaded reason are ignored
                                            // entirely: they neither discount nor raise the
                                            // effective time.
                                            if (absence.Reason != null)
                                            {
                                                // Each absence starts unmarked; the flag is set only
                                                // when it is to be charged to the package and
                                                // re-tagged further down.
                                                bool toWorkWithThisOne = false;
                                                // Built from the Hours and Minutes components of the
                                                // absence time.
                                                int minutesAbsence = (absence.Absence.Hours * 60) + absence.Absence.Minutes;
                                                // For a fault or an early exit that covers the whole
                                                // expected day, the balance is not checked. It is
                                                // taken only when full-day discounts are permitted.
                                                // A partial one larger than the balance is taken
                                                // only when negative balances are allowed.
                                                if (absence.Reason.IdReasons == AppIdentifiers.idReasonsFault || absence.Reason.IdReasons == AppIdentifiers.idReasonsEarlyExit)
                                                {
                                                    if (employeeParameters.HourPackageUseAutomaticallyAbsences)
                                                    {
                                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Discount hours for the absence");
                                                        var tsExpectedHours = workResume.MinWorkHoursTimeSpan;
                                                        // With 480 expected, a 480-minute fault is a full
                                                        // day and a 300-minute one is partial. A zero
                                                        // expected time makes any such absence count as a
                                                        // full day.
                                                        if ((int)tsExpectedHours.TotalMinutes <= minutesAbsence)
                                                        {
                                                            // When full-day discounts are not permitted, the
                                                            // absence stays as it is, and the shortfall check
                                                            // may still run.
                                                            if (employeeParameters.HourPackagePermitDiscountFullDayOfAbsence)
                                                            {
                                                                toWorkWithThisOne = true;
                                                                toSkipValidateExpectedOrEffectiveCountPackagesHours = true;
                                                            }
                                                        }
                                                        else if (minutesAbsence > totalHourPackage)
                                                        {
                                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Not enough package hours to discount! minutesAbsence: " + minutesAbsence.ToString() + ", totalHoursPackage: " + totalHourPackage.ToString());
                                                            if (employeeParameters.HoursPackageNegativeValues)
                                                            {
                                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Is permited to have negative values, continue processing");
                                                                toWorkWithThisOne = true;
                                                                toSkipValidateExpectedOrEffectiveCountPackagesHours = true;
                                                            }
                                                            else
                                                            {
                                                                // The absence then keeps its reason and nothing is
                                                                // discounted for it here; the shortfall check can
                                                                // still charge the missing time.
                                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Is not permited to have negative values, ignore justification");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            toWorkWithThisOne = true;
                                                            toSkipValidateExpectedOrEffectiveCountPackagesHours = true;
                                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee has value to discount on absence");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With automatic use off, faults and early exits are
                                                        // left alone here, and the missing time can still be
                                                        // picked up by the shortfall check.
                                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Not allow to automatic discount on absences");
                                                    }
                                                }
                                                else if (absence.Reason.IdReasons == AppIdentifiers.idReasonsLate)
                                                {
                                                    // Lates have no full-day case; they need only enough
                                                    // balance, or permission for negative balances.
                                                    if (employeeParameters.HourPackageUseAutomaticallyDelays)
                                                    {
                                                        if (minutesAbsence > totalHourPackage)
                                                        {
                                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Not enough package hours to discount! minutesAbsence: " + minutesAbsence.ToString() + ", totalHoursPackage: " + totalHourPackage.ToString());
                                                            if (employeeParameters.HoursPackageNegativeValues)
                                                            {
                                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Is permited to have negative values, continue processing");
                                                                toWorkWithThisOne = true;
                                                                toSkipValidateExpectedOrEffectiveCountPackagesHours = true;
                                                            }
                                                            else
                                                            {
                                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Is not permited to have negative values, ignore justification");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            toWorkWithThisOne = true;
                                                            toSkipValidateExpectedOrEffectiveCountPackagesHours = true;
                                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee has value to discount on lates");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Not allow to automatic discount on lates");
                                                    }
                                                }
                                                else if (absence.Reason.DiscountFromPackageHours == 1)
                                                {
                                                    // Reasons flagged to discount are charged in full
                                                    // with no balance check and without re-tagging, and
                                                    // because the skip flag stays unset, the shortfall
                                                    // check below still runs for the day.
                                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employees have package hours absence that discount");
                                                    minutesToPersist -= (absence.Absence.Hours * 60) + absence.Absence.Minutes;
                                                    if (absence.Reason.AddToEffectiveHours == 1)
                                                    {
                                                        // Raising the effective time means the shortfall
                                                        // check sees less missing time. Expected 480,
                                                        // effective 420 and a 60-minute absence of this kind
                                                        // give 480 effective, so no shortfall is found.
                                                        tsEffectiveWork = tsEffectiveWork.Add(new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0));
                                                    }
                                                }
                                                else
                                                {
                                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employees have justified absence that does not discount");
                                                    if (absence.Reason.AddToEffectiveHours == 1)
                                                    {
                                                        // An absence that does not discount can still cover
                                                        // the shortfall in the same way when its reason adds
                                                        // to effective hours.
                                                        tsEffectiveWork = tsEffectiveWork.Add(new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0));
                                                    }
                                                }
                                                // A taken absence is re-tagged with the
                                                // hours-balance reason and saved before its minutes
                                                // are subtracted. UpdateAbsencesInfo then refreshes
                                                // the day's absence figures on workResume.
                                                if (toWorkWithThisOne)
                                                {
                                                    absence.Absence.Reason = AppIdentifiers.idReasonsHoursBalance;
                                                    absence.Reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == AppIdentifiers.idReasonsHoursBalance);
                                                    // The absence row is saved with its new reason
                                                    // before this day's package row is written.
                                                    _logic.CrudService.Update<AbsenceDto>(absence.Absence);
                                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Discount hours : " + minutesAbsence.ToString());
                                                    minutesToPersist -= absence.Absence.Hours * 60 + absence.Absence.Minutes;
                                                    // The balance falls with each taken absence, so
                                                    // later absences on the same day are checked against
                                                    // what remains. With a balance of 120 and two
                                                    // 90-minute lates, the first is taken, and the
                                                    // second, facing 30, is taken only if negative
                                                    // balances are allowed.
                                                    totalHourPackage -= minutesAbsence;
                                                    // This runs once for each taken absence, each time
                                                    // with the whole list and after the current absence
                                                    // has been re-tagged.
                                                    UpdateAbsencesInfo(workResume, date, listAbsencesOfDay);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employees does not have absences");
                                    }

                                    if (employeeParameters.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork)
                                    {
                                        if (!toSkipValidateExpectedOrEffectiveCountPackagesHours)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Check if employee work less than expected");
                                            var tsExpected = tsExpectedWork;
                                            var tsEffective = tsEffectiveWork;
                                            AppLog.Log.Debug(string.Format("tsExpected: {0}, tsEffective: {1}", tsExpected.ToString("hh\\:mm"), tsEffective.ToString("hh\\:mm")));
                                            // A shortfall is discounted in full once it reaches
                                            // the tolerance: expected 480 and effective 420 give
                                            // 60. With a tolerance of 90 minutes, that 60 is
                                            // ignored, while a shortfall exactly equal to the
                                            // tolerance is still taken.
                                            if (tsExpected > tsEffective)
                                            {
                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee work less than expected, discount from package hours");
                                                TimeSpan tsDiference = tsExpected - tsEffective;
                                                bool accept = true;
                                                if (_logic.Parameters.ParametersDto.MaxAbsencesWorkDays > 0)
                                                {
                                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee has tolerance, check if greater");
                                                    // MaxAbsencesWorkDays is a global parameter read as
                                                    // minutes; zero or less turns the tolerance off.
                                                    var day = TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.MaxAbsencesWorkDays);
                                                    if (tsDiference < day)
                                                    {
                                                        accept = false;
                                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Tolerance is greater, do not discount");
                                                    }
                                                }
                                                if (accept)
                                                {
                                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Value to discount: " + ((int)tsDiference.TotalMinutes).ToString());
                                                    // Truncated to whole minutes. Neither the balance
                                                    // nor the negative-values permission is checked
                                                    // here; only the limits near the end can shrink this
                                                    // discount.
                                                    minutesToPersist -= ((int)tsDiference.TotalMinutes);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Employee does not have option to add negative value on this day");
                            }

                            //fixed com value!
                            if (isHoliday && employeeParameters.HourPackageHolidayFixedValue > 0)
                            {
                                var time = tsEffectiveWork;

                                // This only raises the value to the fixed amount and never lowers
                                // it. The effective time here includes absence time added above.
                                if (time.TotalMinutes >= employeeParameters.HourPackageHolidayMinTimeToUseFixedValue && minutesToPersist < employeeParameters.HourPackageHolidayFixedValue)
                                {
                                    minutesToPersist = employeeParameters.HourPackageHolidayFixedValue;
                                }
                            }




                            //Ocorrencia que possui somente justificativa total deve somar valor também nos cálculos do banco de horas.

                            if (isHoliday)
                            {
                                // Reason configurations are global auxiliary data. With none
                                // loaded, holidays get no extra minutes from absences or vacation.
                                if (_logic.AuxiliarTables.HourPackageReasonConfigurations != null && _logic.AuxiliarTables.HourPackageReasonConfigurations.Count > 0)
                                {
                                    if (listAbsencesOfDay != null && listAbsencesOfDay.Count > 0)
                                    {
                                        // Only the first absence with a configured reason adds
                                        // minutes, because of the break.
                                        foreach (AbsenceWithReasonDto absence in listAbsencesOfDay)
                                        {
                                            if (absence.Reason != null)
                                            {
                                                // The match uses the absence's current reason, which
                                                // may already be the hours-balance reason if the
                                                // absence was re-tagged above.
                                                HourPackageReasonConfigurationDto conf = _logic.AuxiliarTables.HourPackageReasonConfigurations.FirstOrDefault(x => x.IdReasons == absence.Reason.IdReasons);
                                                if (conf != null)
                                                {
                                                    minutesToPersist += conf.NumberMinutes;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The configuration with an empty reason id applies to
                                    // vacation days.
                                    HourPackageReasonConfigurationDto confToVacancies = _logic.AuxiliarTables.HourPackageReasonConfigurations.FirstOrDefault(x => x.IdReasons == Guid.Empty);
                                    // The vacation amount is added independently of the absence
                                    // loop, so a holiday with both a matching absence and vacation
                                    // can receive both amounts.
                                    if (confToVacancies != null && workResume.IsOnVacancies)
                                    {
                                        minutesToPersist += confToVacancies.NumberMinutes;
                                    }
                                }
                            }
                            //Ocorrencia que possui somente justificativa total deve somar valor também nos cálculos do banco de horas.

                            if (minutesToPersist > 0)
                            {
                                // Only one multiplier applies, tried in the order holiday, Sunday,
                                // Saturday, then the hour tiers, so a holiday with a holiday
                                // percentage never also gets the Sunday rate. Zero and negative
                                // values are never multiplied.
                                if (isHoliday && employeeParameters.HourPackageHolidayPercentage > 0)
                                {
                                    // Integer math truncates: 90 minutes at 150 percent gives 135.
                                    minutesToPersist = minutesToPersist * employeeParameters.HourPackageHolidayPercentage / 100;
                                }
                                else if (dayOfWeek == "1" && employeeParameters.HourPackageDayToUse.Contains(dayOfWeek) && employeeParameters.HourPackageSundayPercentage > 0)
                                {
                                    // The Sunday and Saturday rates also need the day in the
                                    // positive day set. 90 minutes at 200 percent gives 180.
                                    minutesToPersist = minutesToPersist * employeeParameters.HourPackageSundayPercentage / 100;
                                }
                                else if (dayOfWeek == "7" && employeeParameters.HourPackageDayToUse.Contains(dayOfWeek) && employeeParameters.HourPackageSaturdayPercentage > 0)
                                {
                                    minutesToPersist = minutesToPersist * employeeParameters.HourPackageSaturdayPercentage / 100;
                                }
                                else if (employeeParameters.HourPackageFirstHourPercentage > 0 || employeeParameters.HourPackageSecondHourPercentage > 0 || employeeParameters.HourPackageThirdHourPercentage > 0)
                                {
                                    int first = 0;
                                    int second = 0;
                                    int third = 0;
                                    // The tiers are peeled from the top down: minutes above 120 go
                                    // to the third rate, 60 to 120 to the second, and the first
                                    // hour to the first rate. With 150 minutes at 100/150/200
                                    // percent, the tiers are 30*200/100=60, 60*150/100=90 and 60,
                                    // for 210 in total.
                                    if (minutesToPersist > 120 && employeeParameters.HourPackageThirdHourPercentage > 0)
                                    {
                                        third = minutesToPersist - 120;
                                        minutesToPersist = 120;
                                        third = third * employeeParameters.HourPackageThirdHourPercentage / 100;
                                    }
                                    // When a tier's percentage is zero, its minutes fall into the
                                    // tier below. When the first-hour percentage is zero, the
                                    // first hour yields nothing, because first stays 0.
                                    if (minutesToPersist > 60 && employeeParameters.HourPackageSecondHourPercentage > 0)
                                    {
                                        second = minutesToPersist - 60;
                                        minutesToPersist = 60;
                                        second = second * employeeParameters.HourPackageSecondHourPercentage / 100;
                                    }
                                    if (minutesToPersist > 0 && employeeParameters.HourPackageFirstHourPercentage > 0)
                                    {
                                        first = minutesToPersist;
                                        first = first * employeeParameters.HourPackageFirstHourPercentage / 100;
                                    }
                                    // The sum can fall below the input when lower tiers have no
                                    // rate. For example, 150 minutes with only a third-hour rate
                                    // of 200 gives 60, and the first 120 yield nothing.
                                    minutesToPersist = first + second + third;
                                }
                            }


                            // Only approved rows of the package-hours type that the employee has
                            // justified count, and a manual row contributes TotalManual instead of
                            // Total. Today's row is left out so that today's new value is not
                            // counted twice.
                            int totalHoursPackagesMonth = hourPackageResumeListMonth.Where(x => x.Approved && x.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealPackageHours && x.JustificationByEmployee && x.Date != date).Sum(x => (int)(x.Manual ? x.TotalManual : x.Total));
                            // The year list runs from January 1 to the end of the current month,
                            // so later days of this month also count toward the year total.
                            int totalHoursPackagesYear = hourPackageResumeListYear.Where(x => x.Approved && x.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealPackageHours && x.JustificationByEmployee && x.Date != date).Sum(x => (int)(x.Manual ? x.TotalManual : x.Total));

                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "value To Update before conditions: " + minutesToPersist.ToString());
                            if (minutesToPersist < 0)
                            {
                                // Negative results skip the minimum, the rounding and the positive
                                // caps. Only the day, month and year negative limits below can
                                // move them toward zero.
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Negative value, has to discount");
                                /*
                                .)
                                Inicialmente a mecânica de limite de saldo negativo diário ou mensal deverá funcionar exatamente como funciona o limite de saldo matemático negativo. 
                                Ou seja, quando o sistema estiver fazendo um abono ou abate e notar que o limite diário negativo irá ser rompido o sistema deverá abater somente o valor até o limite diário negativo. 
                                Da mesma forma deverá ser feita a regra para o caso de limite mensal ou anual negativo.
                                */
                                if (minutesToPersist < minutesHourPackageMaxDayMinutesNegative)
                                {
                                    // A configured day limit of 120 is -120 here, so -200 becomes
                                    // -120.
                                    if (minutesHourPackageMaxDayMinutesNegative < 0)
                                    {
                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Minutes to discount greater than the defined for the day!:   " + minutesToPersist.ToString() + "  <  " + minutesHourPackageMaxDayMinutesNegative.ToString());
                                        minutesToPersist = minutesHourPackageMaxDayMinutesNegative;
                                    }
                                }
                                // The month and year negative limits are read straight from the
                                // parameters, so they apply only when configured below zero. With
                                // a month limit of -600, -500 already on other days and -200
                                // today, today's value becomes -100.
                                if (minutesToPersist + totalHoursPackagesMonth < employeeParameters.HourPackageMaxMonthMinutesNegative)
                                {
                                    if (employeeParameters.HourPackageMaxMonthMinutesNegative < 0)
                                    {
                                        // Math.Min keeps the result at or below zero. When other
                                        // days already total -700 against a -600 limit and today
                                        // is -200, -600 minus -700 is 100, so today becomes 0.
                                        minutesToPersist = Math.Min(0, employeeParameters.HourPackageMaxMonthMinutesNegative - totalHoursPackagesMonth);
                                    }
                                }
                                if (minutesToPersist + totalHoursPackagesYear < employeeParameters.HourPackageMaxYearMinutesNegative)
                                {
                                    if (employeeParameters.HourPackageMaxYearMinutesNegative < 0)
                                    {
                                        // The year check runs on the value the month check may
                                        // have raised. Each clamp only moves the value toward
                                        // zero, so whichever limit allows the smaller discount
                                        // decides.
                                        minutesToPersist = Math.Min(0, employeeParameters.HourPackageMaxYearMinutesNegative - totalHoursPackagesYear);
                                    }
                                }

                            }
                            else
                            {
                                // A positive value below the daily minimum is dropped entirely.
                                // Rounding comes before the day, month and year caps, so the caps
                                // always win.
                                if (minutesToPersist >= employeeParameters.HourPackageMinDayMinutes)
                                {
                                    //rounds
                                    if (this._logic.Parameters.ParametersDto.HourPackageRoundValues)
                                    {
                                        // The block size is a global parameter. A block of zero
                                        // makes the modulo below throw, which ends in the catch
                                        // block.
                                        var block = this._logic.Parameters.ParametersDto.HourPackageRoundValuesBlock;
                                        // With a block of 15 and 37 minutes, check is 7:
                                        // round-lower gives 30 and round-higher gives 45.
                                        var check = minutesToPersist % block;
                                        // Only the first rounding mode that is set applies; with
                                        // none set, the value keeps its exact minutes.
                                        if (this._logic.Parameters.ParametersDto.HourPackageRoundLower)
                                        {
                                            minutesToPersist = minutesToPersist - check;
                                        }
                                        else if (this._logic.Parameters.ParametersDto.HourPackageRoundHigher)
                                        {
                                            minutesToPersist = minutesToPersist + (check > 0 ? block - check : 0);
                                        }
                                        else if (this._logic.Parameters.ParametersDto.HourPackageRoundUp)
                                        {
                                            //round of values
                                            if (check >= (block / 2))
                                            {
                                                // block / 2 uses integer division, so with a block
                                                // of 15 the midpoint is 7. 37, with remainder 7,
                                                // goes up to 45, while 36, with remainder 6, goes
                                                // down to 30.
                                                minutesToPersist = minutesToPersist + (block - check);
                                            }
                                            else
                                            {
                                                minutesToPersist = minutesToPersist - check;
                                            }
                                        }
                                    }

                                    //only if  HourPackageMaxDayMinutes > 0
                                    if (employeeParameters.HourPackageMaxDayMinutes > 0)
                                    {
                                        // Rounding up can push the value above the daily cap,
                                        // which then brings it back. With a cap of 40, 37 rounded
                                        // up to 45 is stored as 40.
                                        if (minutesToPersist > employeeParameters.HourPackageMaxDayMinutes)
                                        {
                                            minutesToPersist = employeeParameters.HourPackageMaxDayMinutes;
                                        }
                                    }
                                    if (employeeParameters.HourPackageMaxMonthMinutes > 0)
                                    {
                                        if (minutesToPersist + totalHoursPackagesMonth > employeeParameters.HourPackageMaxMonthMinutes)
                                        {
                                            // The month cap takes only the room left after other
                                            // days; with a cap of 600 and 450 already stored, 150
                                            // is the most that can be stored.
                                            minutesToPersist = Math.Max(0, employeeParameters.HourPackageMaxMonthMinutes - totalHoursPackagesMonth);
                                        }
                                    }
                                    if (employeeParameters.HourPackageMaxYearMinutes > 0)
                                    {
                                        if (minutesToPersist + totalHoursPackagesYear > employeeParameters.HourPackageMaxYearMinutes)
                                        {
                                            // As with the month cap, the room left is measured
                                            // against approved, justified rows from January
                                            // through the end of this month, excluding today.
                                            minutesToPersist = Math.Max(0, employeeParameters.HourPackageMaxYearMinutes - totalHoursPackagesYear);
                                        }
                                    }
                                }
                                else
                                {
                                    // With a minimum of 30, 25 minutes stores 0. A minimum of zero
                                    // or less lets every non-negative value through.
                                    minutesToPersist = 0;
                                }
                            }
                        }
                        // A new row is written only for a non-zero result. An existing row is
                        // updated even down to zero and is never deleted here.
                        if (hourPackageResumeForThisDay.IsNew)
                        {
                            if (minutesToPersist != 0)
                            {
                                hourPackageResumeForThisDay.IdEmployee = employee.IdEmployees;
                                hourPackageResumeForThisDay.Total = minutesToPersist;
                                hourPackageResumeForThisDay.Date = date;
                                hourPackageResumeForThisDay.Day = date.Day;
                                hourPackageResumeForThisDay.Month = date.Month;
                                hourPackageResumeForThisDay.Year = date.Year;
                                // Approval and the justification flag are set only when the row is
                                // created, and an existing row keeps its flags. A row lacking
                                // either flag is left out of the month and year totals of later
                                // runs.
                                hourPackageResumeForThisDay.Approved = employeeParameters.HoursPackageAutomaticallyApproved;
                                hourPackageResumeForThisDay.IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours;
                                hourPackageResumeForThisDay.JustificationByEmployee = !employeeParameters.HourPackageNeedEmployeeJustification;
                                _logic.CrudService.Add<HourPackageResumeDto>(hourPackageResumeForThisDay);
                            }
                        }
                        else
                        {
                            // Only Total is compared and written. A manual row's TotalManual,
                            // which the totals use for manual rows, is not touched.
                            if (hourPackageResumeForThisDay.Total != minutesToPersist)
                            {
                                hourPackageResumeForThisDay.Total = minutesToPersist;
                                _logic.CrudService.Update<HourPackageResumeDto>(hourPackageResumeForThisDay);
                            }
                        }
                        // Runs after every calculation, including when the day's row was not
                        // changed.
                        UpdateHoursPackageTable(employee, date, employeeParameters);
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed, and the method still returns true; rows
                    // already written before the failure stay written.
                    AppLog.Log.Error("", e);
                }
            }
        }
        return true;
    }
}
