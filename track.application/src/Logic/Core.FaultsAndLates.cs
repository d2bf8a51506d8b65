/*
 * Works out one employee's daily attendance figures on a WorkResumeDto from the day's movements,
 * the assigned ScheduleDto and the settings in _logic.Parameters.ParametersDto. It covers overtime
 * outside the schedule window, a one-hour evening deduction, tolerance trimming of effective
 * hours, overtime caps per day, week, month and year, weekly-minimum balancing for week schedules,
 * and fault and late flags. The Handle and Verify methods write their results into the workResume
 * they are given. HandleAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours resets
 * ExtraHoursTimeSpan before summing, so the evening deduction and the caps act on its result only
 * when they run after it. VerifyLate hands the arithmetic to GetLateTime, which uses
 * GetCurrentAbsence and GetLateAfterAbsence to leave out absence and break time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.application.Helpers;
using track.infrastructure.logging;
using static track.domain.Constants.AppConstants;
using track.domain.Constants;
using track.application.Interfaces;
using track.domain;
using track.application.Models;
using track.application.Dtos.Aggregates;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Rebuilds ExtraHoursTimeSpan as the time worked before the entry window opens and after
        /// the exit window closes. An entry earlier than StartEntryHourDate is credited up to
        /// EntryHourDate, or up to the next movement if that is an exit before EntryHourDate. An
        /// exit later than StopExitHourDate is credited back to ExitHourDate, or back to the
        /// previous movement if that is an entry after ExitHourDate. Example: entry hour 09:00,
        /// window opening 08:45, entry at 08:00 followed by another entry gives 60 minutes.
        /// </summary>
        public void HandleAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours(List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, WorkResumeDto workResume)
        {
            // All four conditions must hold: the parameter is on, the schedule is not Isento, the
            // employee has a schedule and there is at least one movement. When any of them fails,
            // ExtraHoursTimeSpan keeps whatever value it already had.
            if (_logic.Parameters.ParametersDto.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours == true && !schedule.Isento && schedule.EmployeeHasSchedule && todayTimeMovementsList.Count > 0)
            {
                // A holiday is treated like a working day only when
                // HolidayAsNormalDayIfEmployeeHasSchedule is set. Any other holiday falls through
                // without touching ExtraHoursTimeSpan.
                if (workResume.IsHoliday == false ||  //Se não e feriado
                        (workResume.IsHoliday == true && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule)) //Se e feriado, mas estamos com parametro que diz que horas feriado contam como normais E O COLAB POSSUI HORÁRIO ATRIBUÍDO
                {
                    // Ignored movements are removed first, so the neighbours read through i + 1
                    // and i - 1 are the nearest movements that still count.
                    List<MovementDto> todayTimeMovementsListByTolerance = todayTimeMovementsList.Where(x => !x.IgnoreMove).ToList();
                    if (schedule.EmployeeHasSchedule && todayTimeMovementsListByTolerance.Count > 0)
                    {
                        // The reset happens only here, once at least one counted movement exists,
                        // so the loop below always starts from zero.
                        workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
                        for (int i = 0; i < todayTimeMovementsListByTolerance.Count; i++)
                        {
                            MovementDto mov = todayTimeMovementsListByTolerance[i];
                            // Every date in this method goes through GetCorrectMovementDate with
                            // the same IgnoreSecondsOfMovements setting, so comparisons between
                            // neighbouring movements use consistently adjusted times.
                            DateTime movDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);

                            if (!mov.IgnoreMove)
                            {
                                if (DomainLogicHelper.IsEntryMovement(mov.MovimentType, false))
                                {
                                    if (movDate < schedule.StartEntryHourDate)
                                    {
                                        // EntryHourDate is the default end of the early segment,
                                        // so schedule time is never credited here: the end is
                                        // either EntryHourDate or an exit earlier than it.
                                        DateTime exitCompareDate = schedule.EntryHourDate;
                                        if (i + 1 < todayTimeMovementsListByTolerance.Count)
                                        {
                                            MovementDto nextMov = todayTimeMovementsListByTolerance[i + 1];
                                            DateTime nextMovDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMov);
                                            if (!nextMov.IgnoreMove)
                                            {
                                                // Example: entry 07:00 and exit 08:00 with the entry
                                                // hour at 09:00 credit 60 minutes, not 120. If the
                                                // exit comes at 09:30, it is not earlier than
                                                // EntryHourDate and the credit stops at 09:00.
                                                if (nextMovDate < schedule.EntryHourDate && DomainLogicHelper.IsExitMovement(nextMov.MovimentType, false))
                                                {
                                                    exitCompareDate = nextMovDate;
                                                }
                                            }
                                        }
                                        workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Add(exitCompareDate - movDate);
                                    }
                                }
                                else if (DomainLogicHelper.IsExitMovement(mov.MovimentType, false))
                                {
                                    // Only exits after the closing edge of the exit window count,
                                    // so an exit inside the exit tolerance adds nothing.
                                    if (movDate > schedule.StopExitHourDate)
                                    {
                                        DateTime entryCompareDate = schedule.ExitHourDate;
                                        if (i > 0)
                                        {
                                            MovementDto lastMov = todayTimeMovementsListByTolerance[i - 1];
                                            DateTime lastMovDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, lastMov);
                                            if (!lastMov.IgnoreMove)
                                            {
                                                // Example: exit hour 18:00, window closing 18:15, an
                                                // entry at 19:00 followed by an exit at 20:30
                                                // credits 90 minutes. If the previous entry were at
                                                // 13:00, the exit would be credited from 18:00,
                                                // giving 150 minutes.
                                                if (lastMovDate > schedule.ExitHourDate && DomainLogicHelper.IsEntryMovement(lastMov.MovimentType, false))
                                                {
                                                    entryCompareDate = lastMovDate;
                                                }
                                            }
                                        }
                                        workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Add(movDate - entryCompareDate);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When DiscountOneHourDinnerAfter20h is on and some overtime exists, removes one hour of
        /// overtime at most once per call. It applies if any movement falls at or after 20:00, or
        /// on a different day of the month than the first movement.
        /// </summary>
        public void HandleDiscountOneHourDinnerAfter20h(List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume)
        {
            if (_logic.Parameters.ParametersDto.DiscountOneHourDinnerAfter20h == true)
            {
                if (workResume.ExtraHoursTimeSpan.TotalSeconds > 0)
                {
                    try
                    {
                        // Placeholder only: at i == 0 it is overwritten before the first
                        // comparison, so the current time never reaches the check.
                        DateTime firstMovDate = DateTime.Now;
                        for (int i = 0; i < todayTimeMovementsList.Count; i++)
                        {
                            DateTime movDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, todayTimeMovementsList[i]);
                            if (i == 0)
                            {
                                firstMovDate = movDate;
                            }
                            // Only the Day number is compared, so a movement after midnight counts
                            // even if it is before 20:00. Example: first movement on the 5th at
                            // 14:00 and a later one on the 6th at 01:00 triggers the discount.
                            if (movDate.Hour >= 20 || movDate.Day != firstMovDate.Day)
                            {
                                // The result is floored at zero. Example: 1 h 30 of overtime
                                // becomes 30 minutes, while 40 minutes or exactly one hour becomes
                                // zero. The break stops any further deduction.
                                workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan > TimeSpan.FromHours(1) ? workResume.ExtraHoursTimeSpan.Subtract(TimeSpan.FromHours(1)) : TimeSpan.Zero;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and not rethrown, so the caller carries on with
                        // ExtraHoursTimeSpan as it stood.
                        AppLog.Log.Error("", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sets EfectiveWorkHoursTimeSpan to FullEfectiveWorkHoursTimeSpan minus the time spent
        /// inside the tolerance windows, capped at tsExpectedWorkHours. Unlike the overtime method,
        /// a half holiday also passes the gate here.
        /// </summary>
        public void HandleToleranceTimeDoesNotCountToEffectiveHours(WorkResumeDto workResume, ScheduleDto schedule, bool halfHoliday, List<MovementDto> todayTimeMovementsList, TimeSpan tsExpectedWorkHours)
        {
            if (_logic.Parameters.ParametersDto.ToleranceTimeDoesNotCountToEffectiveHours)
            {
                if (!schedule.Isento) //Colaborador não tem horário isento
                {
                    if (workResume.IsHoliday == false || //Se não e feriado
                           (workResume.IsHoliday == true && halfHoliday) || //Se e feriado, mas e meio periodo
                           (workResume.IsHoliday == true && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule)) //Se e feriado, mas estamos com parametro que diz que horas feriado contam como normais E O COLAB POSSUI HORÁRIO ATRIBUÍDO
                    {
                        if (schedule.EmployeeHasSchedule) //Se colab tem horário atribuido
                        {
                            try
                            {
                                // Starting from the full effective hours means any earlier value
                                // of EfectiveWorkHoursTimeSpan is replaced, not trimmed again.
                                TimeSpan newTime = workResume.FullEfectiveWorkHoursTimeSpan;
                                foreach (MovementDto item in todayTimeMovementsList)
                                {
                                    DateTime actualMoveDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, item);
                                    //Batida de entrada
                                    if ((actualMoveDate >= schedule.StartEntryHourDate) && (actualMoveDate <= schedule.StopEntryHourDate))
                                    {
                                        // The window tests do not look at MovimentType, so any
                                        // movement inside a window is trimmed. Example: entry hour
                                        // 09:00 with window 08:45–09:15 and a movement at 08:50
                                        // removes 10 minutes.
                                        double _totalMins4 = (schedule.EntryHourDate - actualMoveDate).TotalMinutes;
                                        // Only positive gaps count: a movement at or after
                                        // EntryHourDate inside the entry window removes nothing.
                                        if (_totalMins4 > 0)
                                        {
                                            newTime = newTime.Subtract(TimeSpan.FromMinutes(_totalMins4));
                                        }
                                    }
                                    //Batida de saída
                                    if ((actualMoveDate >= schedule.StartExitHourDate) && (actualMoveDate <= schedule.StopExitHourDate))
                                    {
                                        // Example: exit hour 18:00, window up to 18:15 and a
                                        // movement at 18:05 removes 5 minutes. Together with the
                                        // entry example, a full 8 h 10 becomes 7 h 55.
                                        double _totalMins4 = (actualMoveDate - schedule.ExitHourDate).TotalMinutes;
                                        if (_totalMins4 > 0)
                                        {
                                            newTime = newTime.Subtract(TimeSpan.FromMinutes(_totalMins4));
                                        }
                                    }
                                }
                                // The cap keeps effective hours from exceeding the expected day.
                                // Example: full 8 h 30 with expected 8 h and no tolerance
                                // movements is stored as 8 h.
                                if (newTime > tsExpectedWorkHours)
                                {
                                    newTime = tsExpectedWorkHours;
                                }
                                workResume.EfectiveWorkHoursTimeSpan = newTime;
                            }
                            catch (Exception ex)
                            {
                                // If anything throws before the final assignment,
                                // EfectiveWorkHoursTimeSpan is left unchanged.
                                AppLog.Log.Error("", ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies up to five overtime caps in order: per work day, per non-work day, per week, per
        /// month and per year. Each cap is set in whole hours, and zero disables it. Each cap sees
        /// the result of the ones before it, and the period caps add today's value to the stored
        /// ExtraHoursTimeSpan of earlier days in the period.
        /// </summary>
        public void HandleExtraHoursLimits(DateTime date, WorkResumeDto workResume, ScheduleDto schedule, Guid idEmployees)
        {
            if (_logic.Parameters.ParametersDto.MaxExtraHoursWorkDays > 0)
            {
                if (schedule.EmployeeHasSchedule) //Se tem horário atribuido
                {
                    // A holiday counted as a normal day passes this gate and also the non-work-day
                    // gate below, so the smaller of the two daily caps ends up applying.
                    if (workResume.IsHoliday == false || //Se não e feriado
                           (workResume.IsHoliday == true && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule)) //Se e feriado, mas estamos com parametro que diz que horas feriado contam como normais E O COLAB POSSUI HORÁRIO ATRIBUÍDO
                    {
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                        {
                            // Example: MaxExtraHoursWorkDays = 2 gives 120 minutes, so 2 h 30 of
                            // overtime becomes 2 h.
                            int maxMinutes = _logic.Parameters.ParametersDto.MaxExtraHoursWorkDays * 60;
                            if (workResume.ExtraHoursTimeSpan.TotalMinutes > maxMinutes)
                            {
                                workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(maxMinutes);
                            }
                        }
                    }
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursNotWorkDays > 0)
            {
                // This gate takes every holiday, whatever the holiday parameter says, as well as
                // days without an assigned schedule.
                if (!schedule.EmployeeHasSchedule || //Se não tem horário atribuido
                    workResume.IsHoliday) //ou e Feiriado total
                {
                    if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                    {
                        int maxMinutes = _logic.Parameters.ParametersDto.MaxExtraHoursNotWorkDays * 60;
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes > maxMinutes)
                        {
                            workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(maxMinutes);
                        }
                    }
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursWeek > 0)
            {
                if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                {
                    int maxMinutes = _logic.Parameters.ParametersDto.MaxExtraHoursWeek * 60;
                    // DayOfWeek counts Sunday as 0, so the week runs from Sunday. Example: for a
                    // Wednesday, startDate is the preceding Sunday at 00:00.
                    DateTime startDate = date.Date.AddDays(-(int)date.DayOfWeek);
                    DateTime endDate = startDate.AddDays(7).AddSeconds(-1);
                    // Clamping to one second before today keeps today's stored resume out of the
                    // sum, since today's value is the one being capped. When date is a Sunday,
                    // endDate falls one second before startDate.
                    if (endDate > date)
                    {
                        endDate = date.Date.AddSeconds(-1);
                    }
                    List<WorkResumeDto> resumeWeek = _logic.CrudService.GetByFilters<WorkResumeDto>(new[] { CrudFilter.In("IdEmployee", new List<Guid> { idEmployees }), CrudFilter.Between("Date", startDate, endDate) },
                        new[] { CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date") });
                    int totalMinutesWeek = 0;
                    foreach (WorkResumeDto _wr in resumeWeek)
                    {
                        // Each day's minutes are truncated to an int, so a stored 59.5 minutes
                        // counts as 59.
                        totalMinutesWeek += (int)_wr.ExtraHoursTimeSpan.TotalMinutes;
                    }
                    if ((totalMinutesWeek + workResume.ExtraHoursTimeSpan.TotalMinutes) > maxMinutes)
                    {
                        // Trims today's extra so the stored days plus today equal the cap, or to
                        // zero when the stored days alone reach it. For
                        // example, a cap of 10 h (600 min) with 480 already stored and 180 today
                        // leaves 120.
                        int result = maxMinutes - totalMinutesWeek;
                        workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(Math.Max(0, result));
                    }
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursMonth > 0)
            {
                if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                {
                    int maxMinutes = _logic.Parameters.ParametersDto.MaxExtraHoursMonth * 60;
                    // The month range runs from the 1st up to the end of the day before date. On
                    // the 1st of a month, endDate lands before startDate.
                    DateTime startDate = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
                    DateTime endDate = startDate.AddMonths(1).AddSeconds(-1);
                    if (endDate > date)
                    {
                        endDate = date.Date.AddSeconds(-1);
                    }
                    List<WorkResumeDto> resumeMonth = _logic.CrudService.GetByFilters<WorkResumeDto>(new[] { CrudFilter.In("IdEmployee", new List<Guid> { idEmployees }), CrudFilter.Between("Date", startDate, endDate) },
                        new[] { CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date") });
                    int totalMinutesMonth = 0;
                    foreach (WorkResumeDto _wr in resumeMonth)
                    {
                        totalMinutesMonth += (int)_wr.ExtraHoursTimeSpan.TotalMinutes;
                    }
                    if ((totalMinutesMonth + workResume.ExtraHoursTimeSpan.TotalMinutes) > maxMinutes)
                    {
                        // Same trim as the weekly cap. Example: a 20 h cap (1200 min) with 1150
                        // already stored and 90 today leaves 50 minutes.
                        int result = maxMinutes - totalMinutesMonth;
                        workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(Math.Max(0, result));
                    }
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursYear > 0)
            {
                if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                {
                    int maxMinutes = _logic.Parameters.ParametersDto.MaxExtraHoursYear * 60;
                    // The year range runs from 1 January up to the end of the day before date.
                    DateTime startDate = new DateTime(date.Year, 1, 1, 0, 0, 0);
                    DateTime endDate = startDate.AddYears(1).AddSeconds(-1);
                    if (endDate > date)
                    {
                        endDate = date.Date.AddSeconds(-1);
                    }
                    List<WorkResumeDto> resumeYear = _logic.CrudService.GetByFilters<WorkResumeDto>(new[] { CrudFilter.In("IdEmployee", new List<Guid> { idEmployees }), CrudFilter.Between("Date", startDate, endDate) },
                        new[] { CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date") });
                    int totalMinutesYear = 0;
                    foreach (WorkResumeDto _wr in resumeYear)
                    {
                        totalMinutesYear += (int)_wr.ExtraHoursTimeSpan.TotalMinutes;
                    }
                    if ((totalMinutesYear + workResume.ExtraHoursTimeSpan.TotalMinutes) > maxMinutes)
                    {
                        int result = maxMinutes - totalMinutesYear;
                        // Example: a 150 h cap (9000 min) that is already used up by earlier days
                        // gives Math.Max(0, 0), so today's overtime becomes zero.
                        workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(Math.Max(0, result));
                    }
                }
            }
        }

        /// <summary>
        /// For week schedules with AddAbsencesAndExtraHoursInExemptSchedules on, compares the
        /// week's worked time with MinutesMinWeekWorkHours. The requirement is reduced for other
        /// schedules, non-system absences, vacations and weekday holidays. The stored faults and
        /// extra hours for the week are then rebuilt: a surplus goes to the latest scheduled day,
        /// and a deficit is spread backwards as fault absences once the week is over.
        /// </summary>
        public void CheckAbsencesAndExtraHoursOnWeekSchedule(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, ScheduleDto scheduleDto, List<AbsenceWithReasonDto> listAbsencesOfDay, WorkResumeDto workResume)
        {
            if (scheduleDto.WeekSchedule && _logic.Parameters.ParametersDto.AddAbsencesAndExtraHoursInExemptSchedules)
            {
                DateTime startDay = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                DateTime endDay = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
                // Builds a Monday-to-Sunday week around date. Example: Thursday the 12th gives
                // startDay Monday the 9th 00:00 and endDay Sunday the 15th 23:59:59.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        startDay = startDay.AddDays(0);
                        endDay = endDay.AddDays(6);
                        break;
                    case DayOfWeek.Tuesday:
                        startDay = startDay.AddDays(-1);
                        endDay = endDay.AddDays(5);
                        break;
                    case DayOfWeek.Wednesday:
                        startDay = startDay.AddDays(-2);
                        endDay = endDay.AddDays(4);
                        break;
                    case DayOfWeek.Thursday:
                        startDay = startDay.AddDays(-3);
                        endDay = endDay.AddDays(3);
                        break;
                    case DayOfWeek.Friday:
                        startDay = startDay.AddDays(-4);
                        endDay = endDay.AddDays(2);
                        break;
                    case DayOfWeek.Saturday:
                        startDay = startDay.AddDays(-5);
                        endDay = endDay.AddDays(1);
                        break;
                    case DayOfWeek.Sunday:
                        startDay = startDay.AddDays(-6);
                        endDay = endDay.AddDays(0);
                        break;
                    default:
                        break;
                }
                TimeSpan remainingWorkTime = TimeSpan.FromMinutes(scheduleDto.MinutesMinWeekWorkHours);
                // The tolerance is stored as a DateTime, so only its time of day is used. Example:
                // 00:30 means gaps under 30 minutes are ignored.
                TimeSpan maxTolerance = scheduleDto.ToleranceWeekIsento.TimeOfDay; //Define tolerancia para adicionar horas extras e faltas em horarios isentos
                // The daily share is a fifth of the weekly minimum. Example: 2400 minutes gives 8
                // hours, which is taken off for each day not required.
                double dailyHourWork = (remainingWorkTime.TotalHours / 5); //Semana de 5 dias: subtraímos as horas diárias do colaborador de cada dia que ele não trabalhar

                // The dictionary covers the week widened by one day on each side.
                Dictionary<DateTime, ScheduleDto> weekSchedules = GetSchedulesDictionary(employeesWorkResumeInformation.Employee.IdEmployees, startDay.AddDays(-1), AppConstants.GetEndDay(endDay.AddDays(1)));
                // When the week began in the previous month, startDay moves past the leading days
                // that have no schedule and come before date. One daily share is taken off for
                // each such day that is Monday to Friday, so the balance covers only the days
                // left.
                if (startDay.Month < date.Month) //Cálcula a extra ou falta apenas dos dias do mês corrente
                {
                    foreach (KeyValuePair<DateTime, ScheduleDto> dateDTOPair in weekSchedules)
                    {
                        //Saímos do foreach ao chegar à data de cálculo ou ao encontrar uma data em que o colaborador possui horário
                        if ((dateDTOPair.Key >= date) || (dateDTOPair.Value.EmployeeHasSchedule))
                        {
                            break;
                        }
                        if (startDay.DayOfWeek == DayOfWeek.Monday ||
                            startDay.DayOfWeek == DayOfWeek.Tuesday ||
                            startDay.DayOfWeek == DayOfWeek.Wednesday ||
                            startDay.DayOfWeek == DayOfWeek.Thursday ||
                            startDay.DayOfWeek == DayOfWeek.Friday)
                        {
                            remainingWorkTime = remainingWorkTime.Subtract(TimeSpan.FromHours(dailyHourWork));
                        }
                        startDay = dateDTOPair.Key.AddDays(1);
                    }
                }
                //Apaga todas as faltas do sistema e falta de horário
                RemoveFaultToAbsences(employeesWorkResumeInformation, startDay, endDay, startDay, false);
                //Apaga todas as ExtraHour
                _logic.EmployeeRepository.DeleteExtraHours(new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }, startDay, endDay);
                // From here startDay may be later than Monday, and the deletions above and every
                // loop below use the adjusted range.
                DateTime end = endDay;
                for (DateTime day = startDay; day < end; day = day.AddDays(1))
                {
                    //Se colaborador tiver executando um sistema de revezamento então alguns dias dessa semana o colaborador não terá esse tipo de método de abono de horas
                    if ((weekSchedules.ContainsKey(day.Date)) && (weekSchedules[day.Date].IdSchedules != scheduleDto.IdSchedules))
                    {
                        remainingWorkTime = remainingWorkTime.Subtract(TimeSpan.FromHours(dailyHourWork));
                        continue;
                    }
                    foreach (var _absenceDto in _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }, day, day.AddDays(1).AddSeconds(-1)))
                    {
                        // System faults are left out, because they are what this method
                        // recomputes; every other absence lowers the requirement by its hours and
                        // minutes.
                        if (!DomainLogicHelper.IsSystemFault(_absenceDto.Reason.IdReasons, true))
                        {
                            int _totalHours = _absenceDto.Absence.Hours;
                            int _totalMinutes = _absenceDto.Absence.Minutes;
                            remainingWorkTime = remainingWorkTime.Subtract(TimeSpan.FromHours(_totalHours));
                            remainingWorkTime = remainingWorkTime.Subtract(TimeSpan.FromMinutes(_totalMinutes));
                        }
                    }

                    int _vacationLoopDays;
                    if (IsEmployeeOnVacations(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), day, out _vacationLoopDays))
                    {
                        remainingWorkTime = remainingWorkTime.Subtract(TimeSpan.FromHours(dailyHourWork));
                    }

                    //Verifica se esse dia em loop é feriado
                    if (day.DayOfWeek != DayOfWeek.Sunday && day.DayOfWeek != DayOfWeek.Saturday)
                    {
                        // Holidays lower the requirement only on weekdays, matching the five-day
                        // split of dailyHourWork.
                        if (VerifyHolidays(day, employeesWorkResumeInformation.Employee.IdEmployees.ToString()))
                        {
                            remainingWorkTime = remainingWorkTime.Subtract(TimeSpan.FromHours(dailyHourWork)); //Se e feriado então descontamos as horas faltantes para completar a quantidade de horas mínimas da spec
                        }
                    }
                }

                int totalWorkMinutes = 0;
                List<WorkResumeAggregateDto> worked = _logic.WorkResumeRepository.GetWorkResumeAggregate(new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }, startDay, endDay, false, false, false, false, false, false, false);
                foreach (WorkResumeAggregateDto _aggregateTime in worked)
                {
                    DateTime _efectiveWorkHours = _aggregateTime.WorkResume.EfectiveWorkHours;
                    DateTime _extraHours = _aggregateTime.WorkResume.ExtraHours;
                    // Setting the value to today's midnight makes its Hour and Minute zero, so
                    // only effective hours are counted when FullEffectiveHours is on.
                    if (_logic.Parameters.ParametersDto.FullEffectiveHours)
                    {
                        _extraHours = DateTime.Now.Date;
                    }
                    // The stored durations are DateTime values whose time of day holds the amount,
                    // so only hours and minutes are summed and seconds are dropped.
                    totalWorkMinutes += ((_efectiveWorkHours.Hour * 60) + _efectiveWorkHours.Minute) + ((_extraHours.Hour * 60) + _extraHours.Minute);
                }
                // Positive means surplus and negative means deficit. Example: a requirement of 32
                // h after one holiday and 30 h worked gives -120.
                int minutesToCalculedExtraLack = (int)(totalWorkMinutes - remainingWorkTime.TotalMinutes);
                if (maxTolerance.TotalMinutes > 0)
                {
                    // The test is strict, so a gap exactly equal to the tolerance is still booked.
                    if ((minutesToCalculedExtraLack < 0 ? minutesToCalculedExtraLack * -1 : minutesToCalculedExtraLack) < maxTolerance.TotalMinutes)
                    {
                        minutesToCalculedExtraLack = 0;
                    }
                }
                if (minutesToCalculedExtraLack < 0)
                { //ADICIONA FALTA
                    // Faults are written only after the whole week has passed; surplus hours do
                    // not wait for the end of the week.
                    if (endDay < DateTime.Now) //Não abona faltas de horário apenas horas extras
                    {
                        minutesToCalculedExtraLack *= -1;
                        int _dailyWorkMinutes = (int)(dailyHourWork * 60);
                        //loop de dias inverso
                        for (DateTime day = endDay.Date; day >= startDay && minutesToCalculedExtraLack > 0; day = day.AddDays(-1))
                        {
                            //verifica se deve tentar lançar falta no dia atual do loop
                            if (weekSchedules.ContainsKey(day.Date) && weekSchedules[day.Date].EmployeeHasSchedule)
                            {
                                ScheduleDto itemSchedule = weekSchedules[day.Date];

                                int minToCredit;
                                //Verificamos se o total de minutos de falta registrada ainda e maior que o total de minutos que uma dada semana horário para abono
                                if (minutesToCalculedExtraLack > _dailyWorkMinutes)
                                {
                                    minToCredit = _dailyWorkMinutes;
                                    minutesToCalculedExtraLack -= _dailyWorkMinutes; //removemos o tempo de falta já lançado
                                }
                                else
                                {
                                    minToCredit = minutesToCalculedExtraLack;
                                    minutesToCalculedExtraLack = 0;
                                }

                                List<Guid> listEmployeeId = new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees };
                                // For the calculation day, the caller's absence list and
                                // workResume are used instead of reloading them; other days are
                                // read through the repositories.
                                List<AbsenceWithReasonDto> _listAbsenceWithReasonDto = (day.Date == date.Date) ? listAbsencesOfDay : _logic.AbsenceRepository.GetAbsencesWithReasonListDto(listEmployeeId, itemSchedule.StartOfDay, itemSchedule.EndOfDay, null, 0, 1);

                                TimeSpan usedTime = TimeSpan.Zero;
                                WorkResumeDto _weekDayResume = (day.Date == date.Date) ? workResume : _logic.CrudService.GetByFilters<WorkResumeDto>(new[] { CrudFilter.In("IdEmployee", new List<Guid> { employeesWorkResumeInformation.Employee.IdEmployees }),
                                          CrudFilter.Between("Date", day, AppConstants.GetEndDay(day)) }).OrderBy(x => x.IdEmployee).ThenBy(x => x.Date).FirstOrDefault();
                                TimeSpan _timeAdded = TimeSpan.Zero;
                                if (_weekDayResume != null)
                                {
                                    // The candidate fault covers the last minToCredit minutes of
                                    // that day's schedule. Example: 120 minutes spans EndOfDay
                                    // minus 2 h to EndOfDay.
                                    _timeAdded = CheckIfCanAddAbsence(employeesWorkResumeInformation.Employee.IdEmployees, itemSchedule.EndOfDay.AddMinutes(-minToCredit), itemSchedule.EndOfDay,
                                        AppIdentifiers.idReasonsFault, false, false, itemSchedule, _listAbsenceWithReasonDto, ref usedTime, _weekDayResume);
                                }

                                // Only other days have their stored resume refreshed here; the
                                // resume for the calculation day is the caller's object.
                                if (_timeAdded.TotalMinutes > 0 && day.Date != date.Date && _weekDayResume != null)
                                {
                                    UpdateAbsencesInfo(_weekDayResume, day, _listAbsenceWithReasonDto);
                                }

                            }
                        }
                    }
                }
                else if (minutesToCalculedExtraLack > 0)
                {
                    //loop de dias início
                    for (DateTime day = endDay.Date; day >= startDay && minutesToCalculedExtraLack > 0; day = day.AddDays(-1))
                    {
                        //verifica se deve tentar lançar horas extras no dia atual do loop
                        if (weekSchedules.ContainsKey(day.Date) && weekSchedules[day.Date].EmployeeHasSchedule)
                        {
                            AddExtraHoursWeekSchedule(employeesWorkResumeInformation, day, TimeSpan.FromMinutes(minutesToCalculedExtraLack));
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets Fault. With no schedule there is never a fault. An Isento schedule is a fault only
        /// when there are no movements. Any other schedule is a fault when no movement falls within
        /// StartOfDay to EndOfDay, bounds included.
        /// </summary>
        public void VerifyFault(ScheduleDto schedule, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume)
        {
            if (!schedule.EmployeeHasSchedule) //Se colab não tem horário atribuido então nunca tem falta
            {
                workResume.Fault = false;
            }
            else if (schedule.Isento)
            { //Se colab tem horário atribuido, e e horário isento, então:
                if (todayTimeMovementsList != null && todayTimeMovementsList.Count > 0)
                {
                    workResume.Fault = false;
                }
                else
                {
                    workResume.Fault = true;
                }
            }
            else
            {
                if (todayTimeMovementsList == null || todayTimeMovementsList.Count == 0) //Se colab tem horário atribuido, não é isento e não tem batidas, logo e falta
                {
                    workResume.Fault = true;
                }
                else
                {
                    // Raw movement Date is used here, not GetCorrectMovementDate.
                    IEnumerable<MovementDto> validMarkingsForDaySchedule = todayTimeMovementsList.Where(row => (row.Date >= schedule.StartOfDay) && (row.Date <= schedule.EndOfDay));
                    workResume.Fault = (!validMarkingsForDaySchedule.Any());
                }
            }
        }

        /// <summary>
        /// Sets LateTimeTimeSpan only when the first movement of the day is an entry after
        /// StopEntryHourDate. An entry inside the window ends the scan at once. This is the only
        /// place that writes the field, and it never clears it, so a day with no late entry keeps
        /// its earlier value.
        /// </summary>
        public void VerifyLate(List<AbsenceWithReasonDto> listAbsencesOfDay, List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, WorkResumeDto workResume)
        {
            if (!schedule.EmployeeHasSchedule || schedule.Isento || todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
            {
                return;
            }

            foreach (MovementDto row in todayTimeMovementsList)
            {
                try
                {
                    if (DomainLogicHelper.IsEntryMovement(row.MovimentType, false))
                    {
                        //Colaborador adiantado !!!
                        //=============================
                        if (row.Date <= schedule.StopEntryHourDate)
                        {
                            return;
                        }
                        else if (row.Date > schedule.StopEntryHourDate && todayTimeMovementsList.IndexOf(row) == 0)
                        {
                            // With ToleranceCountToLateEntry the late time runs from
                            // EntryHourDate, otherwise from the end of the window. Example: entry
                            // hour 09:00, window to 09:10 and a first entry at 09:25 give 25 or 15
                            // minutes, before any break or absence adjustment.
                            workResume.LateTimeTimeSpan = GetLateTime(row.Date, (_logic.Parameters.ParametersDto.ToleranceCountToLateEntry ? schedule.EntryHourDate : schedule.StopEntryHourDate), listAbsencesOfDay, schedule.BreaksList?.FirstOrDefault());
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("", ex);
                }
            }
        }

        /// <summary>
        /// Returns how late movementDate is against dateToCompare. A straight difference, less
        /// break time, is used when absences are to be ignored, when there are none, or when the
        /// absence covering the movement has the late reason. Otherwise only the time before that
        /// absence and the time after it counts.
        /// </summary>
        public TimeSpan GetLateTime(DateTime movementDate, DateTime dateToCompare, List<AbsenceWithReasonDto> listAbsencesOfDay, BreakDto breakDto)
        {
            //Verifica se possuimos o parâmetro ligado para calcular o atraso como refência da variável dateToCompare
            bool shouldCalculeLateBasedOnDateToCompare = false;
            if (_logic.Parameters.ParametersDto.ShowLateEvenWithAbsences)
            {
                shouldCalculeLateBasedOnDateToCompare = true;
            }
            else if (listAbsencesOfDay == null || listAbsencesOfDay.Count == 0) //Se não tem atraso calculamos normalmente
            {
                shouldCalculeLateBasedOnDateToCompare = true;
            }

            //Pega ultima ausencia do colaborador no dia
            AbsenceWithReasonDto currentAbsence = null;
            if (!shouldCalculeLateBasedOnDateToCompare)
            {
                currentAbsence = GetCurrentAbsence(listAbsencesOfDay, movementDate);
                if (currentAbsence != null)
                {
                    if (currentAbsence.Reason.IdReasons == AppIdentifiers.idReasonsLate)
                    {
                        shouldCalculeLateBasedOnDateToCompare = true;
                    }
                }
            }

            if (shouldCalculeLateBasedOnDateToCompare)
            {
                // With BreakCountToLateTime off, break time is removed. Example: reference 09:00
                // and break 12:00–13:00: an entry at 13:30 gives 4 h 30 minus 1 h, which is 3 h
                // 30. An entry at 12:20 stops counting at 12:00, which is 3 h.
                if (_logic.Parameters.ParametersDto.BreakCountToLateTime == false && breakDto != null)
                {
                    if (movementDate > breakDto.EntryHourDate && movementDate < breakDto.ExitHourDate)
                    {
                        return movementDate - dateToCompare - (movementDate - breakDto.EntryHourDate);
                    }
                    else if (movementDate > breakDto.EntryHourDate && movementDate > breakDto.ExitHourDate)
                    {
                        return movementDate - dateToCompare - (breakDto.ExitHourDate - breakDto.EntryHourDate);
                    }
                    else
                    {
                        return movementDate - dateToCompare;
                    }
                }
                else
                {
                    return movementDate - dateToCompare;
                }
            }
            else
            {
                TimeSpan usedTime = TimeSpan.Zero;

                TimeSpan lateBeforeAbsence = TimeSpan.Zero;

                if (currentAbsence == null)
                {
                    currentAbsence = GetCurrentAbsence(listAbsencesOfDay, movementDate);
                }

                // No absence has started by the movement, so the plain difference is returned,
                // without the break deduction applied above.
                if (currentAbsence == null)
                {
                    return movementDate - dateToCompare;
                }

                // Only a positive gap is kept. Example: reference 09:00 and an absence starting at
                // 09:30 give 30 minutes.
                if (currentAbsence.Absence.StartDate > dateToCompare) //Calcula atraso antes de dar entrada na ausência
                {
                    lateBeforeAbsence = currentAbsence.Absence.StartDate.Subtract(dateToCompare);
                }
                // A movement inside the absence counts only the time before the absence. Example:
                // an entry at 10:00 during a 09:30–11:00 absence gives 30 minutes.
                if (movementDate >= currentAbsence.Absence.StartDate && movementDate <= currentAbsence.Absence.EndDate)
                {
                    usedTime = usedTime.Add(lateBeforeAbsence);
                }
                // A movement after the absence also counts the time after it. Example: with no
                // break, an entry at 11:15 after a 09:30–11:00 absence gives 30 + 15 = 45 minutes.
                if (movementDate > currentAbsence.Absence.EndDate)
                {
                    if (breakDto == null)
                    {
                        TimeSpan lateAfterAbsence = movementDate.Subtract(currentAbsence.Absence.EndDate);
                        if (lateBeforeAbsence >= TimeSpan.Zero)
                        {
                            usedTime = usedTime.Add(lateBeforeAbsence);
                        }

                        if (lateAfterAbsence >= TimeSpan.Zero)
                        {
                            usedTime = usedTime.Add(lateAfterAbsence);
                        }
                    }
                    else
                    {
                        TimeSpan lateAfterAbsence = GetLateAfterAbsence(breakDto, movementDate, currentAbsence.Absence.EndDate);

                        if (lateBeforeAbsence >= TimeSpan.Zero)
                        {
                            usedTime = usedTime.Add(lateBeforeAbsence);
                        }

                        if (lateAfterAbsence >= TimeSpan.Zero)
                        {
                            usedTime = usedTime.Add(lateAfterAbsence);
                        }

                    }
                }

                return usedTime;
            }
        }

        /// <summary>
        /// Returns the first absence, in list order, that starts at or before mov, or null when
        /// none does. The result therefore depends on how listAbsencesOfDay is ordered.
        /// </summary>
        public AbsenceWithReasonDto GetCurrentAbsence(List<AbsenceWithReasonDto> listAbsencesOfDay, DateTime mov)
        {
            foreach (AbsenceWithReasonDto absenceDto in listAbsencesOfDay)
            {
                if (mov >= absenceDto.Absence.StartDate)
                {
                    return absenceDto;
                }
            }

            return null;
        }

        /// <summary>
        /// Measures the late time between the end of an absence and the movement, leaving out the
        /// break. A movement inside the break counts only up to the break start, and one after the
        /// break adds both pieces. Example: absence ends 10:00 and break is 12:00–13:00: a movement
        /// at 11:00 gives 60 minutes, at 12:30 gives 120, and at 13:20 gives 20 + 120 = 140.
        /// </summary>
        public TimeSpan GetLateAfterAbsence(BreakDto brk, DateTime movDate, DateTime absenceStop)
        {
            if (movDate <= brk.EntryHourDate && movDate >= absenceStop)
            {
                return movDate.Subtract(absenceStop);
            }
            else if (movDate >= brk.EntryHourDate && movDate <= brk.ExitHourDate && brk.EntryHourDate >= absenceStop)
            {
                return brk.EntryHourDate.Subtract(absenceStop);
            }
            else if (movDate >= brk.ExitHourDate)
            {
                TimeSpan lateAfterExitBreak = TimeSpan.Zero; //Batida de saída do intervalo se restar minutos irá somar no TS total
                lateAfterExitBreak = lateAfterExitBreak.Add(movDate.Subtract(brk.ExitHourDate));
                // When the break started before the absence ended, only the time after the break
                // counts.
                if (brk.EntryHourDate >= absenceStop)
                { //Se a entrada do intervalo ainda assim for maior que a data da falta então subtraímos daqui para calcular o atraso
                    lateAfterExitBreak = lateAfterExitBreak.Add(brk.EntryHourDate.Subtract(absenceStop));
                }

                return lateAfterExitBreak;
            }

            // Any other case gives zero, for example a movement before the absence end that is not
            // after the break.
            return TimeSpan.Zero;
        }
    }
}
