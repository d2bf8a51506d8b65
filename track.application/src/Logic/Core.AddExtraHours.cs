/*
 * Splits one employee's extra hours for a day among extra-hour types and records each portion
 * through AddExtraHoursDto, passing a shrinking total through a fixed cascade of rules. The total
 * comes from GetExtraHours, and the day/night split from GetExtraHoursDayAndNight; the types are
 * looked up by fixed identifiers in the list passed in, and a rule whose type is absent is
 * skipped. Several early rules can end the call: manual characterization, calendar-day
 * classification, day-off and holiday-adjacent time, whole holidays, Saturdays and Sundays, and
 * by-period clock windows matched against movement pairs. After them come the monthly until-limit
 * and after-limit quotas read back from stored records, then the night tiers, the second and third
 * tiers, the day/night boundary, and finally the first-hour or default type; anything still left
 * is only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Models;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Adiciona horas extras 
        /// </summary>
        public void AddExtraHours(Guid idEmployees, DateTime date, TimeSpan extraHours, List<MovementDto> todayTimeMovementsList, EmployeeParameterSettings employeeParameters, ScheduleDto schedule, List<TypeExtraHourDto> typeExtraHoursList, bool isHoliday)
        {
            // Nothing is recorded for a day that HasManualCharacterizedExtraHours reports as
            // already set by hand, so automatic classification never adds to those hours.
            if (HasManualCharacterizedExtraHours(idEmployees, date))
                return;
            // The total is in decimal hours. Each rule below subtracts what it records, and zero
            // or a negative value ends the call before any type lookup.
            decimal totalExtraHours = GetExtraHours(extraHours);
            if (totalExtraHours <= decimal.Zero)
                return;
            // The day and night portions are kept apart from totalExtraHours. Earlier rules
            // consume the total, while the night rules work from this split.
            var (dayHours, nightHours) = GetExtraHoursDayAndNight(totalExtraHours, todayTimeMovementsList, schedule, employeeParameters);
            decimal dayExtraHours = dayHours;
            decimal nightExtraHours = nightHours;
            // Each type is looked up by a fixed identifier and is null when it is missing from
            // typeExtraHoursList; the rules below check their type for null and are skipped. With
            // duplicate identifiers, only the first match is used.
            TypeExtraHourDto dayExtraHourType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault);
            TypeExtraHourDto firstExtraHourType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour);
            TypeExtraHourDto secondExtraHourType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour);
            TypeExtraHourDto thirdExtraHourType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour);
            TypeExtraHourDto saturdayExtraHourType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSaturdays);
            TypeExtraHourDto sundayExtraHourType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays);
            TypeExtraHourDto holidayExtraHourType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays);
            TypeExtraHourDto dayExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDay);
            TypeExtraHourDto nightExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNight);
            TypeExtraHourDto untilLimitExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit);
            TypeExtraHourDto afterLimitExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit);
            TypeExtraHourDto onDayOffExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOff);
            TypeExtraHourDto firstExtraHourNightType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHourNight);
            TypeExtraHourDto secondExtraHourNightType = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHourNight);
            TypeExtraHourDto dayOffNightExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOffNight);

            // By-period types carry their own clock window (StartTime to EndTime) and are matched
            // later against movement pairs; their order here does not matter because they are
            // sorted by StartTime before use.
            List<TypeExtraHourDto> byTimeExtraHours = typeExtraHoursList.Where(x => x.IsByPeriod).ToList();

            // When calendar-day classification is on and TryClassifyExtraHoursByCalendarDay
            // reports that it handled the day, none of the rules below run.
            if (_logic.Parameters.ParametersDto.ClassifyExtraHoursByCalendarDay && TryClassifyExtraHoursByCalendarDay(idEmployees, date, totalExtraHours, todayTimeMovementsList, employeeParameters, schedule, typeExtraHoursList, isHoliday))
                return;

            // Time before or after the schedule counts as day-off time only in this branch, which
            // needs the day-off type, a schedule for the day, the parameter switched on and at
            // least one movement, since the first and last movements are read by index.
            if (onDayOffExtraHour != null && schedule.EmployeeHasSchedule && _logic.Parameters.ParametersDto.TimeBeforeOrAfterScheduleAsDayOff && todayTimeMovementsList.Count > 0)
            {
                // The list is taken as ordered by time: index 0 is the first movement and the last
                // index is the last.
                DateTime todayFirstMovDate = todayTimeMovementsList[0].Date;
                DateTime todayLastMovDate = todayTimeMovementsList[todayTimeMovementsList.Count - 1].Date;
                // Early time is classified as day off only when the first movement falls on the
                // previous calendar day, before the schedule's earliest entry, and that previous
                // day has no schedule.
                if (todayFirstMovDate < date.Date && todayFirstMovDate < schedule.StartEntryHourDate && !GetScheduleFromDate(idEmployees, date.AddDays(-1)).EmployeeHasSchedule)
                    for (int i = 0; i < todayTimeMovementsList.Count; i++)
                    {
                        MovementDto todayMovement = todayTimeMovementsList[i];
                        DateTime todayMovDate = todayMovement.Date;
                        // Each entry before the earliest allowed entry is paired with the movement
                        // after it; the i + 1 check stops a final entry with no following movement
                        // from reading past the end.
                        if (todayMovDate < schedule.StartEntryHourDate && DomainLogicHelper.IsEntryMovement(todayMovement.MovimentType) && i + 1 < todayTimeMovementsList.Count)
                        {
                            DateTime nextMovDate = Convert.ToDateTime(todayTimeMovementsList[i + 1].Date);
                            // The end of the pair is capped at date, so a pair that runs past it
                            // counts only up to date. Example: entry 22:00 on the day before, next
                            // movement 01:00 and date at midnight give 2 hours.
                            if (nextMovDate > date) nextMovDate = date;
                            TimeSpan movedTime = nextMovDate - todayMovDate;
                            // The span is rounded to two decimal places of hours before it is
                            // compared and recorded.
                            decimal extraH = Math.Round(Convert.ToDecimal(movedTime.TotalHours), 2);
                            if (extraH > decimal.Zero)
                            {
                                // Clamping to the remaining total keeps the recorded day-off hours
                                // within the extra hours computed for the day; once the total
                                // reaches zero after subtraction, the call ends.
                                if (extraH > totalExtraHours)
                                    extraH = totalExtraHours;
                                // Early day-off hours are recorded with schedule.Date as the first
                                // date argument and date as the second.
                                AddExtraHoursDto(idEmployees, schedule.Date, date, extraH, onDayOffExtraHour.IdTypeExtraHours, onDayOffExtraHour.IdTypeExtraHoursByCountry);
                                totalExtraHours = totalExtraHours - extraH;
                                if (totalExtraHours <= decimal.Zero)
                                    return;
                            }
                        }
                    }
                // This is the mirror case for the end of the day: the last movement falls after
                // the end of this calendar day (23:59:59) and after the schedule's latest exit.
                if (todayLastMovDate > date.Date.AddDays(1).AddSeconds(-1) && todayLastMovDate > schedule.StopExitHourDate)
                {
                    DateTime nextDate = date.AddDays(1);
                    // If the next day has a schedule, the late time is left to the rules below.
                    if (!GetScheduleFromDate(idEmployees, nextDate).EmployeeHasSchedule)
                        for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                        {
                            MovementDto todayMovement = todayTimeMovementsList[i];
                            DateTime todayMovDate = todayMovement.Date;
                            // Walking backwards, each exit after the latest allowed exit is paired
                            // with the movement before it; the i - 1 >= 0 check stops an exit in
                            // first position from reading index -1.
                            if (todayMovDate > schedule.StopExitHourDate && DomainLogicHelper.IsExitMovement(todayMovement.MovimentType) && i - 1 >= 0)
                            {
                                DateTime prevMovDate = todayTimeMovementsList[i - 1].Date;
                                // The start of the pair is raised to date plus one day, so only
                                // the part on the next day counts. Example: with date at midnight,
                                // entry 23:00 and exit 02:00 give 2 hours, and the hour before
                                // midnight is left to later rules.
                                if (prevMovDate < nextDate) prevMovDate = nextDate;
                                TimeSpan movedTime = todayMovDate - prevMovDate;
                                decimal extraH = Math.Round(Convert.ToDecimal(movedTime.TotalHours), 2);
                                if (extraH > decimal.Zero)
                                {
                                    if (extraH > totalExtraHours)
                                        extraH = totalExtraHours;
                                    // Late day-off hours are recorded with nextDate as the first
                                    // date argument, whereas the early case uses schedule.Date.
                                    AddExtraHoursDto(idEmployees, nextDate, date, extraH, onDayOffExtraHour.IdTypeExtraHours, onDayOffExtraHour.IdTypeExtraHoursByCountry);
                                    totalExtraHours = totalExtraHours - extraH;
                                    if (totalExtraHours <= decimal.Zero)
                                        return;
                                }
                            }
                        }
                }
            }

            else if ((onDayOffExtraHour != null || dayOffNightExtraHour != null))
            {
                // This branch is reached only when the day-off-by-time branch above did not apply.
                // It acts only on a day with no schedule, where all worked extra time is day-off
                // time.
                if (!schedule.EmployeeHasSchedule)
                {
                    // Night hours go to the day-off night type first when that type exists.
                    if (dayOffNightExtraHour != null && nightExtraHours > decimal.Zero)
                    {
                        AddExtraHoursDto(idEmployees, date, date, nightExtraHours, dayOffNightExtraHour.IdTypeExtraHours, dayOffNightExtraHour.IdTypeExtraHoursByCountry);
                        nightHours = nightExtraHours = 0;
                    }

                    // The total is rebuilt from the day and night split. Night hours already
                    // recorded were set to zero just above (nightHours too, for the night
                    // rules below), so they are not counted twice.
                    totalExtraHours = dayExtraHours + nightExtraHours;
                    if (onDayOffExtraHour != null && totalExtraHours > decimal.Zero)
                    {
                        AddExtraHoursDto(idEmployees, date, date, totalExtraHours, onDayOffExtraHour.IdTypeExtraHours, onDayOffExtraHour.IdTypeExtraHoursByCountry);
                    }

                    // Without the plain day-off type, the hours left go on to the rules below as
                    // on an ordinary day.
                    if (onDayOffExtraHour != null || totalExtraHours <= decimal.Zero)
                        return;
                }
            }

            // This branch has the same shape as the day-off branch, but the neighbouring day must
            // be a holiday, and the hours go to the holiday type and are recorded on date itself.
            // It works on whatever total the day-off rules left.
            if (holidayExtraHourType != null && schedule.EmployeeHasSchedule && _logic.Parameters.ParametersDto.TimeBeforeOrAfterScheduleAsDayOff && todayTimeMovementsList.Count > 0)
            {
                // VerifyHolidays takes the employee id as a string; both neighbouring days are
                // looked up even when only one of them is needed.
                bool dayBeforeIsHoliday = VerifyHolidays(date.AddDays(-1), idEmployees.ToString());
                bool dayAfterIsHoliday = VerifyHolidays(date.AddDays(1), idEmployees.ToString());

                MovementDto firstMov = todayTimeMovementsList[0];
                MovementDto lastMov = todayTimeMovementsList[todayTimeMovementsList.Count - 1];
                DateTime firstMovDate = firstMov.Date;
                DateTime lastMovDate = lastMov.Date;

                // Early time counts as holiday time only when the day before is a holiday, the
                // first movement falls on that day before the earliest entry, and that day has no
                // schedule.
                if (dayBeforeIsHoliday && firstMovDate < date.Date && firstMovDate < schedule.StartEntryHourDate)
                {
                    DateTime dayBeforeDate = date.AddDays(-1);
                    if (!GetScheduleFromDate(idEmployees, dayBeforeDate).EmployeeHasSchedule)
                        for (int i = 0; i < todayTimeMovementsList.Count; i++)
                        {
                            MovementDto todayMovement = todayTimeMovementsList[i];
                            DateTime todayMovDate = todayMovement.Date;
                            if (todayMovDate < schedule.StartEntryHourDate && DomainLogicHelper.IsEntryMovement(todayMovement.MovimentType) && i + 1 < todayTimeMovementsList.Count)
                            {
                                DateTime nextMovDate = todayTimeMovementsList[i + 1].Date;
                                // The end is capped at date as in the day-off case, and the
                                // clamping and subtraction below follow the same rule.
                                if (nextMovDate > date) nextMovDate = date;
                                TimeSpan movedTime = nextMovDate - todayMovDate;
                                decimal extraH = Math.Round(Convert.ToDecimal(movedTime.TotalHours), 2);
                                if (extraH > decimal.Zero)
                                {
                                    if (extraH > totalExtraHours)
                                        extraH = totalExtraHours;
                                    // Early holiday time is recorded with date as both date
                                    // arguments, unlike the day-off case.
                                    AddExtraHoursDto(idEmployees, date, date, extraH, holidayExtraHourType.IdTypeExtraHours, holidayExtraHourType.IdTypeExtraHoursByCountry);
                                    totalExtraHours = totalExtraHours - extraH;
                                    if (totalExtraHours <= decimal.Zero)
                                        return;
                                }
                            }
                        }
                }

                // Late time counts as holiday time only when the next day is a holiday with no
                // schedule and the last movement runs past the end of this calendar day and past
                // the latest exit.
                if (dayAfterIsHoliday)
                {
                    if (lastMovDate > date.Date.AddDays(1).AddSeconds(-1) && lastMovDate > schedule.StopExitHourDate)
                    {
                        DateTime nextDate = date.AddDays(1);
                        if (!GetScheduleFromDate(idEmployees, nextDate).EmployeeHasSchedule)
                            for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                            {
                                MovementDto todayMovement = todayTimeMovementsList[i];
                                DateTime todayMovDate = todayMovement.Date;
                                if (todayMovDate > schedule.StopExitHourDate && DomainLogicHelper.IsExitMovement(todayMovement.MovimentType) && i - 1 >= 0)
                                {
                                    DateTime prevMovDate = todayTimeMovementsList[i - 1].Date;
                                    // Only the part from date plus one day onward is counted, as
                                    // in the day-off mirror case.
                                    if (prevMovDate < nextDate) prevMovDate = nextDate;
                                    TimeSpan movedTime = todayMovDate - prevMovDate;
                                    decimal extraH = Math.Round(Convert.ToDecimal(movedTime.TotalHours), 2);
                                    if (extraH > decimal.Zero)
                                    {
                                        if (extraH > totalExtraHours)
                                            extraH = totalExtraHours;
                                        AddExtraHoursDto(idEmployees, date, date, extraH, holidayExtraHourType.IdTypeExtraHours, holidayExtraHourType.IdTypeExtraHoursByCountry);
                                        totalExtraHours = totalExtraHours - extraH;
                                        if (totalExtraHours <= decimal.Zero)
                                            return;
                                    }
                                }
                            }
                    }
                }
            }

            // Holiday, Saturday and Sunday form an if/else-if chain, so a holiday never reaches
            // the weekend rules, even when it falls through because its hours go normal.
            if (isHoliday)
            {
                // The condition reduces to this: the holiday type exists, and either holiday hours
                // do not go normal or the employee has no schedule. In that case the whole
                // remainder becomes holiday hours and the call ends, even at zero; otherwise the
                // holiday continues through the rules below like a normal day.
                if ((holidayExtraHourType != null) && (!_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal && !schedule.EmployeeHasSchedule)))
                {
                    if (totalExtraHours > decimal.Zero)
                    {
                        AddExtraHoursDto(idEmployees, date, date, totalExtraHours, holidayExtraHourType.IdTypeExtraHours, holidayExtraHourType.IdTypeExtraHoursByCountry);
                    }

                    return;
                }
            }

            else if (date.DayOfWeek == DayOfWeek.Saturday && saturdayExtraHourType != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSaturdayGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnSaturdayGoesNormal && !schedule.EmployeeHasSchedule)))
            {
                // Saturday follows the holiday rule: the Saturday type takes the whole remainder
                // unless Saturday hours go normal and a schedule exists.
                if (totalExtraHours > decimal.Zero)
                {
                    AddExtraHoursDto(idEmployees, date, date, totalExtraHours, saturdayExtraHourType.IdTypeExtraHours, saturdayExtraHourType.IdTypeExtraHoursByCountry);
                }

                return;
            }

            else if (date.DayOfWeek == DayOfWeek.Sunday && sundayExtraHourType != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSundayGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnSundayGoesNormal && !schedule.EmployeeHasSchedule)))
            {
                // Sunday follows the Saturday rule, with its own type and its own parameter.
                if (totalExtraHours > decimal.Zero)
                {
                    AddExtraHoursDto(idEmployees, date, date, totalExtraHours, sundayExtraHourType.IdTypeExtraHours, sundayExtraHourType.IdTypeExtraHoursByCountry);
                }

                return;
            }

            // By-period classification needs a schedule, movements, remaining hours and at least
            // one type flagged IsByPeriod. It splits the time outside the schedule by the clock
            // windows of those types.
            if (byTimeExtraHours != null && byTimeExtraHours.Count > 0 && (totalExtraHours > decimal.Zero) && todayTimeMovementsList != null && todayTimeMovementsList.Count > 0 && schedule.EmployeeHasSchedule)
            {
                // Ignored movements are dropped before pairing, so pairs are formed from
                // neighbours in the filtered list.
                var movements = todayTimeMovementsList.Where(x => !x.IgnoreMove).ToList();
                // Sorting by StartTime sets the order in which windows receive hours when one span
                // overlaps several of them.
                var definedTypeExtraHours = byTimeExtraHours.OrderBy(x => x.StartTime).ToList();
                DateTime entryDate = schedule.EntryHourDate;
                DateTime exitDate = schedule.ExitHourDate;

                if (exitDate == DateTime.MinValue || exitDate < date.Date)
                    exitDate = schedule.ExitHourDate;

                // With this parameter on, and unless the schedule is Isento, the limits move to
                // StartEntryHourDate and StopExitHourDate, so time inside that margin is not
                // counted by the passes below.
                if (_logic.Parameters.ParametersDto.RemoveToleranceTimeFromExtraHours && !schedule.Isento)
                {
                    entryDate = schedule.StartEntryHourDate;
                    exitDate = schedule.StopExitHourDate;
                }

                // The forward pass handles time before the entry limit. It stops at Count - 1
                // because each entry needs a following movement, and it stops early once the total
                // is used up.
                for (int i = 0; i < movements.Count - 1; i++)
                {
                    if (totalExtraHours <= decimal.Zero)
                        break;

                    var movement = movements[i];

                    if (movement.IgnoreMove)
                        continue;

                    // Both members of a pair are normalised in the same way, first by the seconds
                    // setting and then by CheckMovementParameters against the schedule, so their
                    // times compare like with like.
                    var movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement);
                    movementDate = CheckMovementParameters(movementDate, schedule);

                    // Aplica desconto da tolerância se as horas extras forem descontar o período de tolerância
                    if (_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod && !schedule.Isento && movementDate > schedule.StartEntryHourDate && movementDate < schedule.EntryHourDate)
                        movementDate = schedule.EntryHourDate;

                    // Only an entry before the entry limit starts a span, and the span counts only
                    // when the next movement is an exit; an entry followed by another entry adds
                    // nothing.
                    if (movementDate < entryDate && DomainLogicHelper.IsEntryMovement(movement.MovimentType) && i + 1 < movements.Count)
                    {
                        var nextMovement = movements[i + 1];                        
                        var nextMovementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMovement);
                        nextMovementDate = CheckMovementParameters(nextMovementDate, schedule);

                        if (DomainLogicHelper.IsExitMovement(nextMovement.MovimentType))
                        {
                            // The exit is capped at the entry limit, so only the part before the
                            // schedule counts. Example: entry 06:30, exit 09:00 and limit 08:00
                            // give a span of 06:30 to 08:00.
                            if (nextMovementDate > entryDate)
                                nextMovementDate = entryDate;

                            decimal movementExtraHours = GetExtraHoursForPeriod(nextMovementDate - movementDate);

                            if (movementExtraHours > decimal.Zero)
                            {
                                // The hours of the span are capped by what is left of the day's
                                // total.
                                decimal remainingExtraHours = movementExtraHours < totalExtraHours ? movementExtraHours : totalExtraHours;

                                foreach (var typeExtraHour in definedTypeExtraHours)
                                {
                                    if (remainingExtraHours <= decimal.Zero)
                                        break;

                                    // Each window is built on date's calendar day from the type's
                                    // times of day. An end at or before the start moves to the
                                    // next day, so 22:00 to 06:00 runs from 22:00 on date to 06:00
                                    // on the day after.
                                    DateTime typeEntryTime = date.Date.Add(typeExtraHour.StartTime.TimeOfDay);
                                    DateTime typeExitTime = date.Date.Add(typeExtraHour.EndTime.TimeOfDay);

                                    if (typeExitTime <= typeEntryTime)
                                        typeExitTime = typeExitTime.AddDays(1);

                                    // The overlap runs from the later of the two starts to the
                                    // earlier of the two ends; if there is no overlap, the window
                                    // gets nothing. Example: a span of 05:30 to 07:30 with windows
                                    // 05:00 to 06:00 and 06:00 to 08:00 gives 05:30 to 06:00, then
                                    // 06:00 to 07:30.
                                    DateTime overlapStart = (movementDate > typeEntryTime) ? movementDate : typeEntryTime;
                                    DateTime overlapEnd = (nextMovementDate < typeExitTime) ? nextMovementDate : typeExitTime;

                                    if (overlapStart < overlapEnd)
                                    {
                                        decimal overlapHours = GetExtraHoursForPeriod(overlapEnd - overlapStart);

                                        if (overlapHours > decimal.Zero)
                                        {
                                            // Each window gets at most its overlap and at most
                                            // what remains of the span. Any part of the span
                                            // outside every window stays in the total for later
                                            // rules.
                                            decimal allocate = overlapHours < remainingExtraHours ? overlapHours : remainingExtraHours;

                                            if (allocate > decimal.Zero)
                                            {
                                                AddExtraHoursDto(idEmployees, date, date, allocate, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);

                                                remainingExtraHours -= allocate;
                                                totalExtraHours -= allocate;

                                                // Reaching zero ends the whole call, not just this
                                                // span.
                                                if (totalExtraHours <= decimal.Zero)
                                                {
                                                    totalExtraHours = 0;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Processa último movimento (saída) indo para trás
                for (int i = movements.Count - 1; i >= 0; i--)
                {
                    if (totalExtraHours <= decimal.Zero)
                        break;

                    var movement = movements[i];

                    if (movement.IgnoreMove)
                        continue;

                    var movementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement);
                    movementDate = CheckMovementParameters(movementDate, schedule);

                    // Aplica desconto da tolerância se as horas extras forem descontar o período de tolerância
                    if (_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod && !schedule.Isento && movementDate > schedule.ExitHourDate && movementDate < schedule.StopExitHourDate)
                        movementDate = schedule.ExitHourDate;

                    // This mirrors the forward pass: an exit after the exit limit whose previous
                    // movement is an entry forms a span, and the i - 1 >= 0 check keeps the first
                    // movement from reading index -1.
                    if (movementDate > exitDate && DomainLogicHelper.IsExitMovement(movement.MovimentType) && i - 1 >= 0)
                    {
                        var prevMovement = movements[i - 1];
                        var prevMovementDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, prevMovement);
                        prevMovementDate = CheckMovementParameters(prevMovementDate, schedule);

                        if (DomainLogicHelper.IsEntryMovement(prevMovement.MovimentType))
                        {
                            // The entry is raised to the exit limit, so only time after the
                            // schedule counts. Example: entry 16:00, exit 19:30 and limit 18:00
                            // give a span of 18:00 to 19:30.
                            if (prevMovementDate < exitDate)
                                prevMovementDate = exitDate;

                            decimal movementExtraHours = GetExtraHoursForPeriod(movementDate - prevMovementDate);

                            if (movementExtraHours > decimal.Zero)
                            {
                                decimal remainingExtraHours = movementExtraHours < totalExtraHours ? movementExtraHours : totalExtraHours;

                                foreach (var typeExtraHour in definedTypeExtraHours)
                                {
                                    if (remainingExtraHours <= decimal.Zero)
                                        break;

                                    // Windows are built and overlapped exactly as in the forward
                                    // pass, with the span running from the entry to the exit.
                                    DateTime typeEntryTime = date.Date.Add(typeExtraHour.StartTime.TimeOfDay);
                                    DateTime typeExitTime = date.Date.Add(typeExtraHour.EndTime.TimeOfDay);

                                    if (typeExitTime <= typeEntryTime)
                                        typeExitTime = typeExitTime.AddDays(1);

                                    DateTime overlapStart = (prevMovementDate > typeEntryTime) ? prevMovementDate : typeEntryTime;
                                    DateTime overlapEnd = (movementDate < typeExitTime) ? movementDate : typeExitTime;

                                    if (overlapStart < overlapEnd)
                                    {
                                        decimal overlapHours = GetExtraHoursForPeriod(overlapEnd - overlapStart);

                                        if (overlapHours > decimal.Zero)
                                        {
                                            decimal allocate = overlapHours < remainingExtraHours ? overlapHours : remainingExtraHours;

                                            if (allocate > decimal.Zero)
                                            {
                                                AddExtraHoursDto(idEmployees, date, date, allocate, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);

                                                remainingExtraHours -= allocate;
                                                totalExtraHours -= allocate;

                                                if (totalExtraHours <= decimal.Zero)
                                                {
                                                    totalExtraHours = 0;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // If the by-period types used up the whole total, the call ends; otherwise the
                // rest goes on to the limit rules.
                if (totalExtraHours <= decimal.Zero)
                    return;
            }

            if (untilLimitExtraHour != null)
            {
                // NumberHours is the quota for the period; zero or less switches this rule off.
                int untilLimitExtraHourTime = untilLimitExtraHour.NumberHours;

                if (untilLimitExtraHourTime > 0)
                {
                    decimal dailyUntilLimitTotal = decimal.Zero;
                    // The period starts on the configured day of date's month, and on the previous
                    // month's day when that day is later than date. Example: start day 21 and a
                    // date on the 10th give the 21st of the previous month.
                    DateTime initialPeriodDate = new DateTime(date.Year, date.Month, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);

                    //Garante que a data inicial do periodo será calculada a partir do mês anterior 
                    //quando o dia de inicio de contabilização do periodo for maior que o dia atual
                    if (initialPeriodDate > date)
                    {
                        initialPeriodDate = initialPeriodDate.AddMonths(-1);
                    }

                    // Sums the effective quantity of the until-limit records already stored for
                    // this employee from the period start to date, rounded to two decimals below.
                    List<ExtraHourDto> untilLimitExtraHourList = _logic.CrudService.GetByFilters<ExtraHourDto>
                    (
                        new CrudFilter[]
                        {
                            CrudFilter.In(nameof(ExtraHourDto.IdEmployees), new List<Guid>() { idEmployees })
                            , CrudFilter.Between(nameof(ExtraHourDto.Date), initialPeriodDate, date)
                            , CrudFilter.Equal(nameof(ExtraHourDto.IdTypeExtraHours), AppIdentifiers.idTypeExtraHoursUntilLimit)
                        }
                        , new CrudOrderBy[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) }
                    );

                    if (untilLimitExtraHourList != null && untilLimitExtraHourList.Count > 0)
                    {
                        foreach (ExtraHourDto extraHour in untilLimitExtraHourList)
                        {
                            dailyUntilLimitTotal += extraHour.EffectiveQuantity;
                        }

                        dailyUntilLimitTotal = Math.Round(dailyUntilLimitTotal, 2);
                    }

                    // This rule acts only while the quota is not yet reached. If today's total
                    // fits under it, the whole total goes to until-limit and the call ends;
                    // otherwise only the gap is recorded and the rest continues. Example: quota
                    // 10, stored 8.5 and total 3 record 1.5 and pass 1.5 on.
                    if (dailyUntilLimitTotal < untilLimitExtraHourTime)
                    {
                        if (dailyUntilLimitTotal + totalExtraHours > untilLimitExtraHourTime)
                        {
                            decimal extraH = untilLimitExtraHourTime - dailyUntilLimitTotal;

                            if (extraH > decimal.Zero)
                                AddExtraHoursDto(idEmployees, date, date, extraH, untilLimitExtraHour.IdTypeExtraHours, untilLimitExtraHour.IdTypeExtraHoursByCountry);

                            totalExtraHours -= extraH;
                        }

                        else
                        {
                            if (totalExtraHours > decimal.Zero)
                            {
                                AddExtraHoursDto(idEmployees, date, date, totalExtraHours, untilLimitExtraHour.IdTypeExtraHours, untilLimitExtraHour.IdTypeExtraHoursByCountry);
                            }

                            return;
                        }
                    }
                }
            }

            if (afterLimitExtraHour != null)
            {
                // The after-limit rule uses the same period and the same query, which filters on
                // the until-limit identifier, so the sum it compares is the stored until-limit
                // hours.
                int afterLimitExtraHourTime = afterLimitExtraHour.NumberHours;
                if (afterLimitExtraHourTime > 0)
                {
                    decimal dailyAfterLimitTotal = decimal.Zero;
                    DateTime initialPeriodDate = new DateTime(date.Year, date.Month, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);

                    //Garante que a data inicial do periodo será calculada a partir do mês anterior 
                    //quando o dia de inicio de contabilização do periodo for maior que o dia atual
                    if (initialPeriodDate > date)
                    {
                        initialPeriodDate = initialPeriodDate.AddMonths(-1);
                    }

                    List<ExtraHourDto> afterLimitExtraHourList = _logic.CrudService.GetByFilters<ExtraHourDto>
                    (
                        new CrudFilter[]
                        {
                            CrudFilter.In(nameof(ExtraHourDto.IdEmployees), new List<Guid>() { idEmployees })
                            , CrudFilter.Between(nameof(ExtraHourDto.Date), initialPeriodDate, date)
                            , CrudFilter.Equal(nameof(ExtraHourDto.IdTypeExtraHours), AppIdentifiers.idTypeExtraHoursUntilLimit)
                        }
                        , new CrudOrderBy[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) }
                    );

                    if (afterLimitExtraHourList != null && afterLimitExtraHourList.Count > 0)
                    {
                        foreach (ExtraHourDto extraHour in afterLimitExtraHourList)
                        {
                            dailyAfterLimitTotal += extraHour.EffectiveQuantity;
                        }

                        dailyAfterLimitTotal = Math.Round(dailyAfterLimitTotal, 2);
                    }

                    // Once those stored hours reach the after-limit quota, the whole remainder
                    // goes to the after-limit type and the call ends. Example: quota 10 with 10
                    // stored sends all of today's remainder there, while 9.5 stored leaves it to
                    // the rules below.
                    if (dailyAfterLimitTotal >= afterLimitExtraHourTime)
                    {
                        if (totalExtraHours > decimal.Zero)
                        {
                            AddExtraHoursDto(idEmployees, date, date, totalExtraHours, afterLimitExtraHour.IdTypeExtraHours, afterLimitExtraHour.IdTypeExtraHoursByCountry);
                        }

                        return;
                    }
                }
            }

            // The first extra hour of the day is shared between day and night, and day hours count
            // toward it before night hours do.
            if (nightExtraHours > decimal.Zero)
            {
                if (nightExtraHour != null || firstExtraHourNightType != null || secondExtraHourNightType != null)
                {
                    // With no day hours, the first night hour goes to first-night and the rest to
                    // second-night. Example: 2.5 night hours record 1.5 as second-night and 1 as
                    // first-night.
                    if (dayExtraHours == decimal.Zero)
                    {
                        if (nightExtraHours > decimal.One && secondExtraHourNightType != null)
                        {
                            decimal extraHour = nightExtraHours - decimal.One;

                            if (extraHour > decimal.Zero)
                                AddExtraHoursDto(idEmployees, date, date, extraHour, secondExtraHourNightType.IdTypeExtraHours, secondExtraHourNightType.IdTypeExtraHoursByCountry);

                            nightExtraHours = nightExtraHours - extraHour;
                        }

                        // Without a second-night type, all night hours are recorded here as
                        // first-night.
                        if (nightExtraHours > decimal.Zero && firstExtraHourNightType != null)
                        {
                            AddExtraHoursDto(idEmployees, date, date, nightExtraHours, firstExtraHourNightType.IdTypeExtraHours, firstExtraHourNightType.IdTypeExtraHoursByCountry);
                            nightExtraHours = 0;
                        }
                    }

                    else
                    {
                        // With day hours, the first hour is counted across day and night together,
                        // and everything past it is recorded as second-night. Example: 0.5 day and
                        // 2 night record 1.5 as second-night and leave 0.5 night. With one or more
                        // day hours this amount exceeds the night hours and nightExtraHours drops
                        // below zero; the later subtraction still removes exactly what was
                        // recorded.
                        if (nightExtraHours + dayExtraHours > decimal.One && secondExtraHourNightType != null)
                        {
                            decimal extraHour = nightExtraHours + dayExtraHours - decimal.One;

                            if (extraHour > decimal.Zero)
                                AddExtraHoursDto(idEmployees, date, date, extraHour, secondExtraHourNightType.IdTypeExtraHours, secondExtraHourNightType.IdTypeExtraHoursByCountry);

                            nightExtraHours = nightExtraHours - extraHour;
                        }

                        // First-night gets only the part of the first hour that day hours have not
                        // already filled. Continuing the example, min(1 - 0.5, 0.5) gives 0.5.
                        if (nightExtraHours > decimal.Zero && firstExtraHourNightType != null && dayExtraHours < decimal.One)
                        {
                            decimal extraHour = Math.Min(decimal.One - dayExtraHours, nightExtraHours);
                            AddExtraHoursDto(idEmployees, date, date, extraHour, firstExtraHourNightType.IdTypeExtraHours, firstExtraHourNightType.IdTypeExtraHoursByCountry);

                            nightExtraHours = nightExtraHours - extraHour;
                        }
                    }

                    // Night hours that no tier took go to the plain night type.
                    if (nightExtraHours > decimal.Zero && nightExtraHour != null)
                    {
                        AddExtraHoursDto(idEmployees, date, date, nightExtraHours, nightExtraHour.IdTypeExtraHours, nightExtraHour.IdTypeExtraHoursByCountry);
                        nightExtraHours = 0;
                    }
                }
            }

            // From here on, the total is the remaining total minus the night hours recorded
            // above.
            totalExtraHours -= nightHours - nightExtraHours;

            // Beyond two hours, the excess goes to the third tier and two hours remain. Example: a
            // remainder of 3.75 records 1.75 as third tier, then 1 as second tier below, leaving
            // 1.
            if (totalExtraHours > 2 && thirdExtraHourType != null)
            {
                decimal extraHour = totalExtraHours - 2;
                if (extraHour > decimal.Zero)
                    AddExtraHoursDto(idEmployees, date, date, extraHour, thirdExtraHourType.IdTypeExtraHours, thirdExtraHourType.IdTypeExtraHoursByCountry);

                totalExtraHours -= extraHour;
            }

            // Beyond one hour, the excess goes to the second tier, which leaves at most one hour
            // for the day, first-hour and default rules.
            if (totalExtraHours > Decimal.One && secondExtraHourType != null)
            {
                decimal extraHour = totalExtraHours - Decimal.One;
                if (extraHour > decimal.Zero)
                    AddExtraHoursDto(idEmployees, date, date, extraHour, secondExtraHourType.IdTypeExtraHours, secondExtraHourType.IdTypeExtraHoursByCountry);

                totalExtraHours -= extraHour;
            }

            // The day type takes only the part of the remainder that lies before the night-shift
            // start; the rest goes on to the first-hour or default type.
            if (dayExtraHour != null)
            {
                try
                {
                    // With no movements, the remainder is not recorded at all and the call ends.
                    if (todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
                        return;

                    MovementDto lastMovement = todayTimeMovementsList[todayTimeMovementsList.Count - 1];
                    DateTime lastMovDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, lastMovement);
                    // The night limit is date's calendar day at the time of day of
                    // ExtraHourNightShift.
                    DateTime nightStartLimit = new DateTime(date.Year, date.Month, date.Day).Add(employeeParameters.ExtraHourNightShift.TimeOfDay);
                    if (lastMovDate <= nightStartLimit)
                    {
                        if (totalExtraHours > decimal.Zero)
                        {
                            AddExtraHoursDto(idEmployees, date, date, totalExtraHours, dayExtraHour.IdTypeExtraHours, dayExtraHour.IdTypeExtraHoursByCountry);
                        }
                        return;
                    }

                    // Time past the night limit is taken off the remainder, and what is left
                    // counts as day hours. Example: remainder 1, night limit 22:00 and last
                    // movement 22:30 give 0.5 day hours and leave 0.5. When the overrun is at
                    // least the remainder, nothing is recorded here.
                    TimeSpan diffTime = lastMovDate - nightStartLimit;
                    decimal diffInHours = totalExtraHours - Math.Round(Convert.ToDecimal(diffTime.TotalHours), 2);
                    if (diffInHours > decimal.Zero)
                    {
                        AddExtraHoursDto(idEmployees, date, date, diffInHours, dayExtraHour.IdTypeExtraHours, dayExtraHour.IdTypeExtraHoursByCountry);
                        totalExtraHours -= diffInHours;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in this block is logged, and the remaining hours still go on
                    // to the first-hour or default type.
                    infrastructure.logging.AppLog.Log.Error("", ex);
                }
            }
            // The first-hour type takes precedence over the default type. Either one takes the
            // whole remainder and ends the call, even at zero.
            if (firstExtraHourType != null)
            {
                if (totalExtraHours > decimal.Zero)
                {
                    AddExtraHoursDto(idEmployees, date, date, totalExtraHours, firstExtraHourType.IdTypeExtraHours, firstExtraHourType.IdTypeExtraHoursByCountry);
                }
                return;
            }

            else if (dayExtraHourType != null)
            {
                if (totalExtraHours > decimal.Zero)
                {
                    AddExtraHoursDto(idEmployees, date, date, totalExtraHours, dayExtraHourType.IdTypeExtraHours, dayExtraHourType.IdTypeExtraHoursByCountry);
                }

                return;
            }

            // This is reached only when neither the first-hour nor the default type exists. The
            // remainder is logged at debug level, prefixed with the client id in cloud mode, and
            // nothing is recorded.
            infrastructure.logging.AppLog.Log.Debug((_logic.UseCloud ? $"{_logic.ClientId} " : "") + "There are " + totalExtraHours + " extraHours that not be contabelized for employee " + idEmployees.ToString() + " on day " + date.ToString("yyyy-MM-dd"));
        }
    }
}
