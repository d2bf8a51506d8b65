/*
 * Splits an employee's extra time for one day into extra-hour records by type, and works out how
 * much of an absence counts against a schedule. AddExtraHoursWeekSchedule drops seconds and can
 * round minutes down to a step. It then fills an "until limit" type while the period total is
 * under its limit, moves to an "after limit" type once that limit is reached, and otherwise uses
 * the third, second and first tiers or a default type, writing each part through AddExtraHoursDto.
 * CalculateAbsenceTime moves the absence onto the day, takes its overlap with the schedule from
 * GetAbsenceDurationWithSchedule, removes break time from GetTotalBreaksTimeOnAbsence and caps the
 * result at the required daily time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.infrastructure.licensing;
using track.infrastructure.logging;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Logic
{
    public partial class Core
    {
        public void AddExtraHoursWeekSchedule(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, TimeSpan extraHours)
        {
            // Records nothing for an employee and date that already have manually characterized
            // extra hours.
            if (HasManualCharacterizedExtraHours(employeesWorkResumeInformation.Employee.IdEmployees, date))
                return;

            // Only the seconds component is removed, so 1:37:45 becomes 1:37:00 and quantity is
            // always whole minutes.
            extraHours = extraHours.Subtract(TimeSpan.FromSeconds(extraHours.Seconds));

            decimal quantity;
            if (_logic.Parameters.ParametersDto.RoundParamExtraHours)
            {
                // The rounding step in minutes; a value of zero makes the division below throw
                // DivideByZeroException.
                var minutes = Convert.ToInt32(_logic.Parameters.ParametersDto.MinTimeForExtraHours);
                // Number of step ranges in an hour, e.g. a 15-minute step gives 4; a step above 60
                // gives 0 and no rounding happens.
                var roundRanges = 60 / minutes;
                for (var i = 0; i < roundRanges; i++)
                {
                    if (i == 0)
                    {
                        // Minutes strictly between 0 and one step are dropped, so with a 15-minute
                        // step 1:10 becomes 1:00.
                        if (extraHours.Minutes > 0 && extraHours.Minutes < minutes)
                        {
                            extraHours = extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
                        }
                    }
                    else
                    {
                        // Minutes strictly inside a later range are pulled down to its lower
                        // bound; with a 15-minute step, 1:37 falls in range i=2 and gets 30−37 =
                        // −7 minutes, giving 1:30. Exact multiples stay as they are, and when 60
                        // is not a multiple of the step, minutes past the last range are left
                        // unrounded.
                        if (extraHours.Minutes > (minutes * i) && extraHours.Minutes < (minutes * (i + 1)))
                        {
                            var diff = extraHours.Minutes;
                            extraHours = extraHours.Add(TimeSpan.FromMinutes(minutes * i - diff));
                        }
                    }
                }
                // Hours as a fraction, e.g. 1:30 gives 1.5.
                quantity = Convert.ToDecimal(extraHours.TotalHours);
            }
            else
            {
                quantity = Convert.ToDecimal(extraHours.TotalHours);
            }
            // Rounded to two decimals with the default midpoint-to-even rule, e.g. 1:20 gives
            // 1.33.
            quantity = Math.Round(quantity, 2);

            // Zero or negative time after rounding produces no records.
            if (quantity <= 0)
                return;

            var extraHoursTypesByCountry = GetEmployeeTypeExtraHour(employeesWorkResumeInformation.Employee.IdEmployees, employeesWorkResumeInformation.Employee.Country, employeesWorkResumeInformation.EmployeeParameters.DifferentTypeExtraHours);

            // The "until limit" bucket applies only if this type is configured and its NumberHours
            // is above zero.
            var typeExtraHourByCountry = extraHoursTypesByCountry.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit);
            if (typeExtraHourByCountry != null)
            {
                var limit = typeExtraHourByCountry.NumberHours;
                if (limit > 0)
                {
                    var currentQuantityInLimit = 0m;
                    // The processing period starts on the configured day of this month, or of the
                    // previous month when that day is later than date; with day 21 and a date of
                    // 10 March the period starts on 21 February. The DateTime constructor throws
                    // if the day does not exist in the month.
                    var startDayValidation = new DateTime(date.Year, date.Month, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);
                    if (startDayValidation > date)
                        startDayValidation = startDayValidation.AddMonths(-1);

                    var filters = new List<CrudFilter>() {   CrudFilter.In("IdEmployees", new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }),
                                                             CrudFilter.Between("Date", startDayValidation, AppConstants.GetEndDay(date))};
                    var orderBy = new List<CrudOrderBy>() { CrudOrderBy.Ascending("Date") };
                    // The query is filtered only by employee and date, so the total sums the
                    // EffectiveQuantity of every extra-hour record in the period, whatever its
                    // type.
                    var extraHoursFortnight = _logic.CrudService.GetByFilters<ExtraHourDto>(filters, orderBy);
                    if (extraHoursFortnight != null && extraHoursFortnight.Count > 0)
                    {
                        foreach (var item in extraHoursFortnight)
                        {
                            currentQuantityInLimit += item.EffectiveQuantity;
                        }
                        currentQuantityInLimit = Math.Round(currentQuantityInLimit, 2);
                    }

                    // When the total has already reached the limit, the whole quantity falls
                    // through to the after-limit check.
                    if (currentQuantityInLimit < limit)
                    {
                        // Overflow is split: with limit 10, total 8.5 and quantity 3, 1.5 goes to
                        // the until-limit type and the remaining 1.5 continues to the checks
                        // below. If the quantity fits, all of it is recorded here and the method
                        // ends.
                        if (currentQuantityInLimit + quantity > limit)
                        {
                            var quantityInLimit = limit - currentQuantityInLimit;
                            if (quantityInLimit > 0)
                            {
                                AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date, quantityInLimit, typeExtraHourByCountry.IdTypeExtraHours, typeExtraHourByCountry.IdTypeExtraHoursByCountry);
                            }
                            quantity -= quantityInLimit;
                        }
                        else
                        {
                            if (quantity > 0)
                            {
                                AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date, quantity, typeExtraHourByCountry.IdTypeExtraHours, typeExtraHourByCountry.IdTypeExtraHoursByCountry);
                            }
                            return;
                        }
                    }
                }
            }

            // The "after limit" bucket runs the same period query and sum, compared against its
            // own NumberHours.
            var typeExtraHourAfterLimitByCountry = extraHoursTypesByCountry.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit);
            if (typeExtraHourAfterLimitByCountry != null)
            {
                var limitAfterLimit = typeExtraHourAfterLimitByCountry.NumberHours;
                if (limitAfterLimit > 0)
                {
                    var currentQuantityInLimit = 0m;
                    var startDayValidation = new DateTime(date.Year, date.Month, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);
                    if (startDayValidation > date)
                        startDayValidation = startDayValidation.AddMonths(-1);

                    var filters = new List<CrudFilter>() {   CrudFilter.In("IdEmployees", new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }),
                                                             CrudFilter.Between("Date", startDayValidation, AppConstants.GetEndDay(date))};
                    var orderBy = new List<CrudOrderBy>() { CrudOrderBy.Ascending("Date") };
                    var extraHoursFortnight = _logic.CrudService.GetByFilters<ExtraHourDto>(filters, orderBy);
                    if (extraHoursFortnight != null && extraHoursFortnight.Count > 0)
                    {
                        foreach (var item in extraHoursFortnight)
                        {
                            currentQuantityInLimit += item.EffectiveQuantity;
                        }
                        currentQuantityInLimit = Math.Round(currentQuantityInLimit, 2);
                    }

                    // Once that total reaches the after-limit threshold, the whole remaining
                    // quantity goes to this type and the tiers below are skipped; below the
                    // threshold, control falls through to the tiers.
                    if (currentQuantityInLimit >= limitAfterLimit)
                    {
                        if (quantity > 0)
                        {
                            AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date, quantity, typeExtraHourAfterLimitByCountry.IdTypeExtraHours, typeExtraHourAfterLimitByCountry.IdTypeExtraHoursByCountry);
                        }
                        return;
                    }
                }
            }

            // Tiers take time from the top: 3.5 hours gives 1.5 to the third tier, then 1 to the
            // second and 1 to the first. If a tier's type is missing, quantity is not reduced and
            // all of it passes down to the next tier.
            if (quantity > 2)
            {
                var typeExtraHourBy = extraHoursTypesByCountry.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour);
                if (typeExtraHourBy != null)
                {
                    var quantityby = quantity - 2;
                    if (quantityby > 0)
                    {
                        AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date, quantityby, typeExtraHourBy.IdTypeExtraHours, typeExtraHourBy.IdTypeExtraHoursByCountry);
                    }
                    quantity -= quantityby;
                }
            }

            if (quantity > 1)
            {
                var typeExtraHour = extraHoursTypesByCountry.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour);
                if (typeExtraHour != null)
                {
                    var quantityAfter = quantity - 1;
                    if (quantityAfter > 0)
                    {
                        AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date, quantityAfter, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                    }
                    quantity -= quantityAfter;
                }
            }

            // When a first-extra-hour type exists, it takes whatever is left and the method ends,
            // even if nothing is left.
            var ExtraWorkHours = extraHoursTypesByCountry.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour);
            if (ExtraWorkHours != null)
            {
                if (quantity > 0)
                {
                    AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date, quantity, ExtraWorkHours.IdTypeExtraHours, ExtraWorkHours.IdTypeExtraHoursByCountry);
                }
                return;
            }

            // The default type is used only when no first-extra-hour type is configured.
            var typeExtraHourBase = extraHoursTypesByCountry.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault);
            if (typeExtraHourBase != null)
            {
                if (quantity > 0)
                {
                    AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date, quantity, typeExtraHourBase.IdTypeExtraHours, typeExtraHourBase.IdTypeExtraHoursByCountry);
                }
                return;
            }
            // Reached only when neither a first-extra-hour type nor a default type is configured.
            // The unassigned quantity is logged at debug level, with the client id in front in
            // cloud mode.
            AppLog.Log.Debug((_logic.UseCloud ? $"{_logic.ClientId} " : "") + "There are " + quantity.ToString() + " extraHours that not be contabelized for employee "
                + employeesWorkResumeInformation.Employee.IdEmployees.ToString() + " on day " + date.ToString("yyyy-MM-dd"));
        }
        /// <summary>
        /// Returns the part of an absence that falls within the schedule, less break time, capped
        /// at the required time for the day.
        /// </summary>
        public TimeSpan CalculateAbsenceTime(ScheduleDto schedule, DateTime day, DateTime absenceStart, DateTime absenceStop, TimeSpan durationOfBreak)
        {
            // A year before 2010 is taken as a time-only value and moved onto day, keeping its
            // hour, minute and second.
            if (absenceStart.Year < 2010)
            {
                absenceStart = new DateTime(day.Year, day.Month, day.Day, absenceStart.Hour, absenceStart.Minute, absenceStart.Second);
            }

            if (absenceStop.Year < 2010)
            {
                absenceStop = new DateTime(day.Year, day.Month, day.Day, absenceStop.Hour, absenceStop.Minute, absenceStop.Second);
            }

            // A stop earlier than the start is read as crossing midnight, so 22:00–06:00 ends on
            // the next day.
            if (absenceStop < absenceStart)
            {
                absenceStop = absenceStop.AddDays(1);
            }

            // A null schedule gives zero; the date adjustments above have no effect on the result
            // in that case.
            if (schedule == null)
                return new TimeSpan();

            var totalReq = schedule.MinWorkHours;
            // On weekdays, a week schedule with no daily minimum uses a fifth of the weekly
            // minutes, e.g. 2400 minutes gives 40 hours and a daily requirement of 8 hours.
            if (schedule.WeekSchedule && totalReq.Hour == 0 && totalReq.Minute == 0 && totalReq.Second == 0 && day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
            {
                var minsWeekly = TimeSpan.FromMinutes(schedule.MinutesMinWeekWorkHours);
                var average = minsWeekly.TotalHours / 5;
                totalReq = totalReq.AddHours(average);
            }

            var absenceDuration = GetAbsenceDurationWithSchedule(schedule.EntryHourDate, schedule.ExitHourDate, absenceStart, absenceStop, schedule.Isento);

            // Breaks are loaded once and stored on the passed schedule, so later calls with the
            // same object reuse them.
            if (schedule.BreaksList == null)
            {
                schedule.BreaksList = GetScheduleBreaks(schedule);
            }

            var totalTimeOfBreaks = GetTotalBreaksTimeOnAbsence(absenceStart, absenceStop, schedule.BreaksList, durationOfBreak);

            // Breaks are subtracted only when they are shorter than the absence; otherwise the
            // overlap is kept unchanged rather than set to zero.
            if (absenceDuration > totalTimeOfBreaks)
            {
                absenceDuration = absenceDuration.Subtract(totalTimeOfBreaks);
            }

            // Seconds of the requirement are dropped.
            var totalReqTimeSpan = new TimeSpan(totalReq.Hour, totalReq.Minute, 0);

            // An overlap of 9 hours against an 8-hour requirement returns 8 hours.
            return absenceDuration >= totalReqTimeSpan ? totalReqTimeSpan : absenceDuration;
        }

        /// <summary>
        /// Branch order matters: an exempt schedule returns the whole absence span, and otherwise
        /// the first matching overlap case decides the result, with full DateTime comparisons.
        /// </summary>
        public TimeSpan GetAbsenceDurationWithSchedule(DateTime startScheduleAux, DateTime endScheduleAux, DateTime absenceStartAux, DateTime absenceStopAux, bool isento)
        {
            TimeSpan absenceDuration = TimeSpan.Zero;

            if (isento)
            {
                return absenceStopAux.Subtract(absenceStartAux);
            }

            if (absenceStartAux <= startScheduleAux && absenceStopAux >= endScheduleAux)
            {
                var tspan = endScheduleAux.Subtract(startScheduleAux);
                // A fully covered schedule returns one day plus the schedule's hours and minutes,
                // e.g. 09:00–18:00 gives 1.09:00:00.
                return new TimeSpan(1, tspan.Hours, tspan.Minutes, 0);
            }
            else if (absenceStartAux < startScheduleAux && absenceStopAux > startScheduleAux)
            {
                // With a schedule of 09:00–18:00, an absence from 08:00 to 12:00 gives 3 hours,
                // counted from the schedule start.
                return absenceStopAux.Subtract(startScheduleAux);
            }
            else if (absenceStopAux > endScheduleAux && absenceStartAux < endScheduleAux)
            {
                // With a schedule of 09:00–18:00, an absence from 15:00 to 20:00 gives 3 hours,
                // counted up to the schedule end.
                return endScheduleAux.Subtract(absenceStartAux);
            }
            else if (startScheduleAux <= absenceStartAux && endScheduleAux >= absenceStopAux)
            {
                // An absence inside the schedule counts in full.
                return absenceStopAux.Subtract(absenceStartAux);
            }
            else if (absenceStopAux > endScheduleAux && absenceStartAux > startScheduleAux)
            {
                // Absences that do not overlap the schedule give zero here and below.
                return absenceDuration;
            }

            return absenceDuration;
        }

        private TimeSpan GetTotalBreaksTimeOnAbsence(DateTime absenceStart, DateTime absenceStop, List<BreakDto> breaksList, TimeSpan durationOfBreak)
        {
            // Only hour and minute are kept, on 1 January of year 1, so the comparisons below
            // assume break times carry that same date.
            var absenceStartWithoutDate = new DateTime(1, 1, 1, absenceStart.Hour, absenceStart.Minute, 0);
            var absenceStopWithoutDate = new DateTime(1, 1, 1, absenceStop.Hour, absenceStop.Minute, 0);
            var totalBreakTime = TimeSpan.Zero;

            foreach (var breaks in breaksList)
            {
                // Breaks flagged ProccessTimeAndMovs add no time.
                if (!breaks.ProccessTimeAndMovs)
                {
                    // A window longer than its duration is a flexible break, counted only when
                    // durationOfBreak is less than TsDuration.
                    if (breaks.TsInterval > breaks.TsDuration)
                    {
                        if (durationOfBreak < breaks.TsDuration)
                        {
                            // An absence covering the whole window counts the break's full
                            // duration.
                            if (absenceStartWithoutDate <= breaks.EntryHourDate && absenceStopWithoutDate >= breaks.ExitHourDate)
                            {
                                totalBreakTime = totalBreakTime.Add(breaks.TsDuration);
                            }
                            else
                            {
                                // For a window starting before the absence, the break is placed at
                                // the window start; with window 12:00–14:00, 60 minutes and an
                                // absence from 12:30, 30 minutes count, and continue skips the end
                                // check.
                                if (breaks.EntryHourDate < absenceStartWithoutDate)
                                {
                                    var entryBreakpart = breaks.EntryHourDate;
                                    if (entryBreakpart.AddMinutes(breaks.TsDuration.TotalMinutes) > absenceStartWithoutDate)
                                    {
                                        entryBreakpart = breaks.EntryHourDate;
                                        entryBreakpart = entryBreakpart.AddMinutes(breaks.TsDuration.TotalMinutes);
                                        var tspan = entryBreakpart.Subtract(absenceStartWithoutDate);

                                        totalBreakTime = totalBreakTime.Add(tspan);
                                        continue;
                                    }
                                }
                                // For a window ending after the absence, the break is placed at
                                // the window end; with window 12:00–14:00, 60 minutes and an
                                // absence until 13:30, 13:30 − 13:00 = 30 minutes count.
                                if (breaks.ExitHourDate > absenceStopWithoutDate)
                                {
                                    var exitBreakpart = breaks.ExitHourDate;
                                    if (exitBreakpart.AddMinutes(-breaks.TsDuration.TotalMinutes) < absenceStopWithoutDate)
                                    {
                                        exitBreakpart = breaks.ExitHourDate;
                                        var tspan1 = absenceStopWithoutDate.Subtract(exitBreakpart.AddMinutes(-breaks.TsDuration.TotalMinutes));

                                        totalBreakTime = totalBreakTime.Add(tspan1);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For a fixed break, a fully covered break counts its span, capped at
                        // TsDuration.
                        if (absenceStartWithoutDate <= breaks.EntryHourDate && absenceStopWithoutDate >= breaks.ExitHourDate)
                        {
                            var exitBreak = breaks.ExitHourDate;
                            var breakTime = exitBreak.Subtract(breaks.EntryHourDate);

                            if (breakTime > breaks.TsDuration)
                            {
                                breakTime = breaks.TsDuration;
                            }
                            totalBreakTime = totalBreakTime.Add(breakTime);
                        }
                        else if (breaks.EntryHourDate < absenceStartWithoutDate && breaks.ExitHourDate > absenceStartWithoutDate)
                        {
                            var exitBreak = breaks.ExitHourDate;
                            var breakTime = exitBreak.Subtract(absenceStartWithoutDate);
                            totalBreakTime = totalBreakTime.Add(breakTime);
                        }
                        else if (breaks.ExitHourDate > absenceStopWithoutDate && breaks.EntryHourDate < absenceStopWithoutDate)
                        {
                            // A break that ends after the absence counts from the break entry to
                            // the absence stop.
                            var breakTime = absenceStopWithoutDate.Subtract(breaks.EntryHourDate);
                            totalBreakTime = totalBreakTime.Add(breakTime);
                        }
                    }
                }
            }

            return totalBreakTime;
        }
    }
}
