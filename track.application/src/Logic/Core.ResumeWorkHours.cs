/*
 * Recalculates and saves one employee's daily work resume for a single date from the employee's
 * schedule, clock movements, absences, vacations and holidays. ResumeWorkHours reuses or creates
 * the day's resume, resets its computed fields, and copies up to ten filtered movements into M1 to
 * M10. It then takes effective, extra, break and absence time from the schedule and settles fault
 * and lateness flags. Helpers on the same partial Core class do the break, fault, late and
 * vacation steps, and SaveWorkResume persists the result. Closed resumes are never recalculated,
 * and any exception is logged and reported as false.
 */
using System;
using System.Data;
using System.Linq;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Returns false when the date has no schedule or any exception is thrown, true for a
        /// closed resume, and otherwise whatever SaveWorkResume returns.
        /// </summary>
        public bool ResumeWorkHours(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date)
        {
            try
            {
                // Matching uses full DateTime equality, so a stored resume only counts when its
                // Date equals the passed date exactly, time of day included.
                var resumo =
                    employeesWorkResumeInformation.WorkResumesList.Where(x => x.Date == date).ToList();
                WorkResumeDto resume;

                if (resumo.Count > 0)
                {
                    // When several resumes exist for the same date, the first is kept and
                    // recalculated and every other one is deleted. The deletion happens before the
                    // closed check, so duplicates are removed even when the kept resume is closed
                    // and not recalculated.
                    resume = resumo.FirstOrDefault();
                    if (resumo.Count > 1)
                    {
                        foreach (var item in resumo.Skip(1))
                        {
                            _logic.CrudService.Delete<WorkResumeDto>(item.IdWorkResume);
                        }
                    }
                }
                else
                {
                    // A new resume is marked IsNew. Its extra hours start approved only when the
                    // parameters don't require extra-hours approval.
                    resume = new WorkResumeDto
                    {
                        IdEmployee = employeesWorkResumeInformation.Employee.IdEmployees,
                        Date = date,
                        Day = date.Day,
                        Month = date.Month,
                        Year = date.Year,
                        IsNew = true,
                        ExtraHoursAproved = !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    };
                }

                // A closed resume is left untouched and never saved. The call still returns true
                // and sets IgnoredRecalc so the caller can tell the day was skipped rather than
                // failed.
                if (resume.Closed)
                {
                    IgnoredRecalc = true;
                    return true;
                }

                // In cloud mode every log line in this method is prefixed with the client id so
                // entries from different clients can be told apart.
                AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") +
                    $"CALCULATE WORK HOURS - employee ({employeesWorkResumeInformation.Employee.IdEmployees}, {employeesWorkResumeInformation.Employee.Number}, {employeesWorkResumeInformation.Employee.Name}) on date {DateTimeHelper.DateTimeToStringOnlyDate(date)}");
                // The cast to object forces a reference null check that ignores any == overload on
                // the schedule type. A day with no schedule entry returns false with nothing
                // saved, although duplicate resumes may already have been deleted.
                if (!employeesWorkResumeInformation.SchedulesDictionary.TryGetValue(date.Date, out var schedule) ||
                    (object)schedule == null)
                {
                    return false;
                }

                AddMonthAbsence(employeesWorkResumeInformation.Employee.IdEmployees, date);

                // Keeps movements whose WorkCode is blank or parses to an integer from -1 to 10,
                // because && binds tighter than ||. Each kept movement must also fall inside the
                // schedule's StartOfDay to EndOfDay window. The list keeps the source order, which
                // the first-movement and last-movement checks further down depend on.
                var movements =
                    employeesWorkResumeInformation.MovementsList.Where(x =>
                        (string.IsNullOrWhiteSpace(x.WorkCode) || int.TryParse(x.WorkCode, out var workCode) && workCode >= -1 && workCode <= 10)  &&
                        x.Date >= schedule.StartOfDay && x.Date <= schedule.EndOfDay).ToList();

                GetExpectedBreakTimeFromSchedule(schedule, resume);
                // Every computed field is reset before recalculation so values from an earlier run
                // of an existing resume can't leak into this one. The minimum date stands for an
                // empty time in these DateTime fields.
                resume.IsOnAbsences = false;
                resume.IsOnVacancies = false;
                resume.Fault = false;
                resume.Late = false;
                resume.LateTime = AppConstants.GetMinimunDate();
                resume.IdWorkInformation = AppIdentifiers.idWorkInformationDefault;
                resume.EfectiveWorkHours = AppConstants.GetMinimunDate();
                resume.FullEfectiveWorkHours = AppConstants.GetMinimunDate();
                resume.ExtraHours = AppConstants.GetMinimunDate();
                #region Formatar Ordem dos Movimentos M1 a M10
                {
                    var employeeId = employeesWorkResumeInformation.Employee.IdEmployees;
                    // HasExceptions mirrors the untreated-exceptions flag as 1 or 0.
                    resume.NotTratedExceptions = CheckExceptions(employeeId.ToString(), date, movements);
                    resume.HasExceptions = resume.NotTratedExceptions ? 1 : 0;
                    resume.IdWorkInformation = AppIdentifiers.idWorkInformationDefault;
                    resume.Comments = string.Empty;
                    resume.AbsenceHours = 0;
                    resume.AbsenceMinutes = 0;
                    resume.RemoveBreakHour = false;
                    // With an odd movement count on a scheduled, non-exempt day, and when the
                    // parameter asks for blank spaces, FillWorkResumeDtoWithMovements places the
                    // movements. Otherwise they fill M1 upward in order.
                    if (_logic.Parameters.ParametersDto.ShowBlankSpacesInOddMovements &&
                        movements.Count % 2 != 0 &&
                        schedule.EmployeeHasSchedule &&
                        !schedule.Isento)
                    {
                        FillWorkResumeDtoWithMovements(schedule, movements, resume);
                    }
                    else
                    {
                        // Sets M1 to M10 by reflection: slot z+1 gets movement z when it exists,
                        // else the minimum date. With three movements, M1 to M3 get their times
                        // and M4 to M10 are cleared. Movements past the tenth get no slot, and a
                        // missing M property is skipped by the null-conditional call.
                        for (var z = 0; z < 10; z++)
                        {
                            resume.GetType()
                                .GetProperty($@"M{z + 1}")
                                ?.SetValue(resume, z < movements.Count ? movements[z].Date : AppConstants.GetMinimunDate());
                        }
                    }

                    #endregion
                    #region Zerar Todos Os Campos
                    resume.ExtraDiurnal = AppConstants.GetMinimunDate();
                    resume.ExtraStart = AppConstants.GetMinimunDate();
                    resume.ExtraEnd = AppConstants.GetMinimunDate();
                    resume.ExtraNight = AppConstants.GetMinimunDate();
                    resume.ExtraNightStart = AppConstants.GetMinimunDate();
                    resume.ExtraNightEnd = AppConstants.GetMinimunDate();
                    resume.WeeklyComplementaryBreakUntil8h = AppConstants.GetMinimunDate();
                    resume.WeeklyComplementaryBreakAfter8h = AppConstants.GetMinimunDate();
                    resume.HolidayUntil8h = AppConstants.GetMinimunDate();
                    resume.HolidayAfter8h = AppConstants.GetMinimunDate();
                    resume.CompensatoryBreak = AppConstants.GetMinimunDate();
                    resume.WeeklyRequiredBreakUntil8h = AppConstants.GetMinimunDate();
                    resume.WeeklyRequiredBreakAfter8h = AppConstants.GetMinimunDate();
                    resume.Meal = 0;
                    resume.CompensatoryBreakSeconds = 0;
                    resume.ExtraHoursToDisplay = "00:00";
                    resume.TextColor = string.Empty;
                    resume.BackColor = string.Empty;
                    resume.AbsenceDescription = string.Empty;
                    resume.AbsenceDescriptionDetails = string.Empty;
                    resume.AbsenceDescriptionCode = string.Empty;
                    resume.AbsenceDescriptionOnlyName = string.Empty;
                    resume.NightWork = AppConstants.GetMinimunDate();
                    resume.ExtraHoursOriginalValue = AppConstants.GetMinimunDate();
                    resume.HasMovementsToApprove = false;
                    resume.HasAbsencesToApprove = false;
                    resume.HasVacationsToApprove = false;
                    resume.HasHoursPackageToApprove = false;
                    #endregion
                    // MinWorkHoursTimeSpan starts at the schedule's expected hours. Absences,
                    // vacations and holidays further down may lower it, and most extra-hours and
                    // incomplete decisions compare against it.
                    resume.MinWorkHoursTimeSpan = schedule.TsExpectedWorkHours;
                    resume.Isento = schedule.Isento;
                    resume.IdSchedule = schedule.IdSchedules;
                    resume.ChangedSchedule = schedule.ChangedSchedule;
                    resume.StartOfDay = schedule.StartOfDay;
                    resume.EndOfDay = schedule.EndOfDay;
                    // The no-schedule description is written only into an empty Observations
                    // field. On a scheduled day it is removed only when Observations still equals
                    // that description exactly, so text a user typed is kept either way.
                    if (!schedule.EmployeeHasSchedule && string.IsNullOrWhiteSpace(resume.Observations))
                    {
                        resume.Observations = _logic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                    }
                    else if (schedule.EmployeeHasSchedule &&
                        resume.Observations == _logic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule)
                    {
                        resume.Observations = string.Empty;
                    }

                    resume.IsTeleworkDay = movements.Any(x => x.IsTelework);

                    var absenceHoursTotal = TimeSpan.Zero;
                    #region Verificar se o funcionario e preso pelo relogio
                    // Both lunch-removal options are stored on the employee as integers and count
                    // as enabled only when equal to 1.
                    var removeLunchHour = employeesWorkResumeInformation.Employee.RemoveLunchHour == 1;
                    var removeLunchHourWithoutMoviments = employeesWorkResumeInformation.Employee.RemoveLunchHourWithoutMoviments == 1;
                    #endregion
                    #region Abono
                    var totalTimeOfAllAbsences = TimeSpan.Zero;
                    #endregion
                    #region Calculos de minutos de trabalho e de minutos feitos nas ausencias
                    var movementsCountMoreThanZero = movements.Count > 0;
                    // The holiday lookup also reports whether the holiday is a half day, which
                    // halves the expected hours in the vacation and holiday branch.
                    var holidayVerify = VerifyHolidaysWithHalfDay(date, employeesWorkResumeInformation.Employee.IdEmployees);
                    var isHoliday = holidayVerify.IsHoliday;
                    var holidayIsHalfDay = holidayVerify.IsHalfDay;
                    resume.IsHoliday = isHoliday;
                    // This writes PackageHourDay onto the shared EmployeeParameters object of the
                    // input, so the value is visible to anything that uses the same object after
                    // this call. It is true when the day-of-week code for this date, which depends
                    // on the holiday flag, is in HourPackageDayToUse.
                    employeesWorkResumeInformation.EmployeeParameters.PackageHourDay =
                        employeesWorkResumeInformation.EmployeeParameters.HourPackageDayToUse.Contains(
                            DomainLogicHelper.GetDayOhWeek(resume.IsHoliday, date));
                    resume.IsPackageHoursDay = employeesWorkResumeInformation.EmployeeParameters.PackageHourDay ? 1 : 0;

                    // Only absences that start and end inside the schedule's day window are
                    // counted. An absence that crosses either boundary is ignored for this day.
                    var absences = employeesWorkResumeInformation.AbsencesList
                        .Where(x => x.Absence.StartDate >= schedule.StartOfDay
                                && x.Absence.StartDate <= schedule.EndOfDay
                                && x.Absence.EndDate >= schedule.StartOfDay
                                && x.Absence.EndDate <= schedule.EndOfDay)
                        .ToList();

                    resume.IsOnAbsences = absences.Count > 0;
                    // totalAbsenceHours is filled by reference in ProccessTimeAndMovsFromBreaks
                    // and hasFault by the absence loop below. Both are passed to SaveWorkResume.
                    TimeSpan totalAbsenceHours = new TimeSpan();
                    bool hasFault = false;
                    if (resume.IsOnAbsences)
                    {
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                            "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees +
                            " is on absences on date:" + DateTimeHelper.DateTimeToString(date));
                        foreach (var item in absences)
                        {
                            // Each absence counts for its stored Hours and Minutes, not for its
                            // start-to-end span. Absences that IsSystemFault flags only set
                            // hasFault. The others add to absenceHoursTotal, and they also lower
                            // the expected hours when their reason has DiscountFromExpectedHours
                            // equal to 1.
                            var absenceHours = new TimeSpan(item.Absence.Hours, item.Absence.Minutes, 0);
                            if (!DomainLogicHelper.IsSystemFault(item.Absence.Reason, true))
                            {
                                if (item.Reason.DiscountFromExpectedHours == 1)
                                {
                                    resume.MinWorkHoursTimeSpan = resume.MinWorkHoursTimeSpan.Subtract(absenceHours);
                                }

                                absenceHoursTotal = absenceHoursTotal.Add(absenceHours);
                            }
                            else
                            {
                                hasFault = true;
                            }
                        }

                        // Expected hours are clamped at zero. For example, 8h expected with 9h of
                        // discounting absences gives 0 rather than minus 1h.
                        if (resume.MinWorkHoursTimeSpan.TotalMinutes < 0)
                        {
                            resume.MinWorkHoursTimeSpan = new TimeSpan(0);
                        }
                    }
                    else
                    {
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                        "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees +
                        " isnt on absences on date:" + DateTimeHelper.DateTimeToString(date));
                    }

                    // IsOnVacancies is still false here because it was reset above and is only set
                    // by the vacation lookup further down. Break-driven processing therefore
                    // depends only on the holiday test and the schedule.
                    if (!resume.IsOnVacancies)
                    {
                        if (!resume.IsHoliday || resume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule)
                        {
                            if (schedule.EmployeeHasSchedule && !schedule.Isento)
                            {
                                // Break processing runs only on scheduled, non-exempt days that
                                // are not holidays, or on holidays treated as normal days. It runs
                                // before CalculateBreakHours and receives the already filtered
                                // movements and absences.
                                ProccessTimeAndMovsFromBreaks(employeesWorkResumeInformation.Employee.IdEmployees, schedule, movements, absences, ref totalAbsenceHours, resume);
                            }
                        }
                    }

                    #endregion
                    // Break time is zero when there are no movements, when the schedule ignores
                    // breaks, or when the employee records one movement a day. In the last case
                    // the movement times don't describe any break.
                    if (!movementsCountMoreThanZero || schedule.IgnoreBreakHours ||
                        employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                    {
                        resume.BreakHoursTimeSpan = TimeSpan.Zero;
                    }
                    else
                    {
                        CalculateBreakHours(resume, movements);
                    }

                    #region Verificar ferias
                    // A vacation applies when it starts between date and date.Date.GetEndDay(), or
                    // when its DateOfProccess equals date exactly. Only the first match is used.
                    var vacationsDaRef =
                        employeesWorkResumeInformation.VacationsList.FirstOrDefault(
                            x => x.StartDate >= date && x.StartDate <= date.Date.GetEndDay()
                                || x.DateOfProccess == date);

                    resume.IsOnVacancies = vacationsDaRef != null;
                    if (resume.IsOnVacancies)
                    {
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                            "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees +
                            " is on vacations on date:" + DateTimeHelper.DateTimeToString(date));
                        DiscountVacationsDayIfWork(employeesWorkResumeInformation.Employee.IdEmployees, resume,
                            movementsCountMoreThanZero, date, vacationsDaRef);
                    }
                    else
                    {
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                        "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees +
                        " isnt on vacations on date:" + DateTimeHelper.DateTimeToString(date));
                    }
                    #endregion
                    // This normal path covers days that are neither vacation nor holiday, plus
                    // holidays treated as normal days when the employee has a schedule. Every
                    // other day goes to the vacation and holiday branch at the end.
                    if (!resume.IsOnVacancies &&
                        (!resume.IsHoliday || resume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule))
                    {
                        if (!schedule.EmployeeHasSchedule)
                        {
                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                                "CALCULATE WORK HOURS - Employee dont have any schedule selected");
                            if (movementsCountMoreThanZero)
                            {
                                // Without a schedule there are no expected hours, so all
                                // calculated work time is extra. An extra-hours classification is
                                // set only when that time is positive.
                                resume.ExtraHoursTimeSpan = CalculateWorkHoursDto(movements, schedule, resume.DriveHour);
                                resume.FullEfectiveWorkHoursTimeSpan = resume.ExtraHoursTimeSpan;
                                if (resume.ExtraHoursTimeSpan.TotalMinutes > 0)
                                {
                                    resume.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;
                                }

                                resume.Comments += "|| employee work and dont have expected schedule";

                                // An optional fixed deduction applies only when the worked minutes
                                // exceed the configured minimum. With 30 minutes to remove and a
                                // 360-minute minimum, 7h worked becomes 6h30 of full and extra
                                // time, while 5h worked stays 5h.
                                if (_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule > 0)
                                {
                                    if (resume.FullEfectiveWorkHoursTimeSpan.TotalMinutes >
                                        _logic.Parameters.ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime)
                                    {
                                        resume.FullEfectiveWorkHoursTimeSpan =
                                            resume.FullEfectiveWorkHoursTimeSpan.Add(
                                                -TimeSpan.FromMinutes(_logic.Parameters.ParametersDto
                                                    .TimeToRemoveOnDayWithoutSchedule));
                                        resume.ExtraHoursTimeSpan = resume.FullEfectiveWorkHoursTimeSpan;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Counts movements that take part in break time. The lunch rule below
                            // needs exactly two of them.
                            var movsWithoutIgnoresInBreak = movements != null ? movements.Count(x => !x.IgnoreToBreakTime) : 0;

                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                                "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees +
                                " success selecting schedule details from scheduleID:" + schedule.IdSchedules);
                            if (movementsCountMoreThanZero)
                            {
                                #region calcula as horas trabalhadas pelos movimentos
                                if (employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                                {
                                    // When the employee records one movement a day, any movement
                                    // credits exactly the current expected hours, whatever the
                                    // clock times are.
                                    resume.FullEfectiveWorkHoursTimeSpan = resume.EfectiveWorkHoursTimeSpan = resume.MinWorkHoursTimeSpan;
                                }
                                else
                                {
                                    resume.FullEfectiveWorkHoursTimeSpan = resume.EfectiveWorkHoursTimeSpan =
                                        CalculateWorkHoursDto(movements, schedule, resume.DriveHour);
                                }
                                #endregion
                                #region Remover hora de almoco

                                // These flags mark whether the first movement comes before the
                                // entry of a break not handled by ProccessTimeAndMovs, and whether
                                // the last comes after its exit. The two flags may be set by
                                // different breaks.
                                var hasOnBreakBetweenDay = false;
                                var hasOnBreakBetweenDayAfter = false;
                                var firstMov = movements[0].Date;
                                var lastMov = movements[movements.Count - 1].Date;

                                if (!schedule.Isento && schedule.BreaksList.Count > 0)
                                {
                                    foreach (var breakItem in schedule.BreaksList)
                                    {
                                        if (!breakItem.ProccessTimeAndMovs)
                                        {
                                            if (firstMov < breakItem.EntryHourDate)
                                            {
                                                hasOnBreakBetweenDay = true;
                                            }

                                            if (lastMov > breakItem.ExitHourDate)
                                            {
                                                hasOnBreakBetweenDayAfter = true;
                                            }
                                        }
                                    }
                                }

                                if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                                {
                                    // Because && binds tighter than ||, removeLunchHour alone
                                    // enables the deduction. The option for days without break
                                    // movements also needs zero break time and exactly two counted
                                    // movements, on an exempt schedule or one whose breaks the
                                    // movements surround.
                                    if (removeLunchHour || removeLunchHourWithoutMoviments &&
                                        resume.BreakHoursTimeSpan.TotalMinutes == 0 && movsWithoutIgnoresInBreak == 2 &&
                                        (schedule.Isento || hasOnBreakBetweenDayAfter && hasOnBreakBetweenDay))
                                    {
                                        var removeBreakHourValid = true;
                                        // With a positive threshold and exactly two movements, a
                                        // short day keeps its break. With a 300-minute threshold,
                                        // 240 worked minutes skip the deduction.
                                        if (schedule.NotDiscountBreakIfWorkLessThanMinutes > 0 && movsWithoutIgnoresInBreak == 2 && resume.EfectiveWorkHoursTimeSpan.TotalMinutes < schedule.NotDiscountBreakIfWorkLessThanMinutes)
                                        {
                                            removeBreakHourValid = false;
                                        }
                                        if (removeBreakHourValid)
                                        {
                                            // On a non-exempt schedule with breaks, the amount to
                                            // remove is rebuilt as the sum of the
                                            // CountToRemoveLunchHour breaks that lie between the
                                            // first and last movement. Exempt schedules keep the
                                            // value already on the resume.
                                            var breakHoursToRemove = resume.BreakHoursToRemoveTimeSpan;
                                            if (!schedule.Isento && schedule.BreaksList != null && schedule.BreaksList.Count > 0)
                                            {
                                                breakHoursToRemove = TimeSpan.Zero;
                                                foreach (var breakItem in schedule.BreaksList)
                                                {
                                                    if (breakItem.CountToRemoveLunchHour)
                                                    {
                                                        var entryValid = firstMov < breakItem.EntryHourDate;
                                                        var exitValid = lastMov > breakItem.ExitHourDate;
                                                        if (entryValid && exitValid)
                                                        {
                                                            breakHoursToRemove += breakItem.TsDuration;
                                                        }
                                                    }
                                                }
                                            }

                                            // Only the part of the required break that was not
                                            // taken is removed. With a 1h break and 20 minutes
                                            // recorded, 40 minutes come off effective time, and an
                                            // effective time of 30 minutes becomes zero instead of
                                            // negative.
                                            if (breakHoursToRemove > TimeSpan.Zero && resume.BreakHoursTimeSpan < breakHoursToRemove)
                                            {
                                                resume.RemoveBreakHour = true;

                                                var remainingTime = breakHoursToRemove - resume.BreakHoursTimeSpan;
                                                if ((resume.EfectiveWorkHoursTimeSpan - remainingTime) <= TimeSpan.Zero)
                                                {
                                                    resume.EfectiveWorkHoursTimeSpan = TimeSpan.Zero;
                                                }
                                                else
                                                {
                                                    resume.EfectiveWorkHoursTimeSpan -= remainingTime;
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                                // Full effective time keeps the post-lunch total before any of it
                                // is split into extra hours below.
                                resume.FullEfectiveWorkHoursTimeSpan = resume.EfectiveWorkHoursTimeSpan;

                                // This test reads the schedule's expected hours, not the adjusted
                                // MinWorkHoursTimeSpan. A schedule with zero expected hours is
                                // classed as normal, with no extra or incomplete split.
                                if (schedule.TsExpectedWorkHours == TimeSpan.Zero)
                                {
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                                            "CALCULATE WORK HOURS - employee:" +
                                            employeesWorkResumeInformation.Employee.IdEmployees +
                                            " doesnt have min work hours");
                                    resume.Comments += " || doesnt have min work hours";
                                    resume.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                                    "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " have min work hours");
                                    resume.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;
                                    // GetAbsencesTotalTimeForDay returns the non-fault absence
                                    // time, gives the fault absence time through an out parameter,
                                    // and also fills totalTimeOfAllAbsences for saving. The target
                                    // becomes expected hours plus fault time, and non-fault time
                                    // is credited only up to that target.
                                    if (resume.EfectiveWorkHoursTimeSpan < resume.MinWorkHoursTimeSpan)
                                    {
                                        var absencesHoursWithoutFaults = GetAbsencesTotalTimeForDay(absences, out var absencesHoursWithFaults, out totalTimeOfAllAbsences);

                                        var expectedTime = resume.MinWorkHoursTimeSpan;
                                        expectedTime = expectedTime.Add(absencesHoursWithFaults);

                                        if (absencesHoursWithoutFaults > expectedTime)
                                        {
                                            absencesHoursWithoutFaults = expectedTime;
                                        }

                                        // For example, 8h expected, 6h worked, 3h of non-fault
                                        // absence and no fault time make 9h, which is at least 8h.
                                        // That gives 1h extra, and effective drops from 6h to 5h.
                                        // The subtraction happens only while effective exceeds
                                        // extra, so effective never drops to zero here.
                                        if (resume.EfectiveWorkHoursTimeSpan.Add(absencesHoursWithoutFaults) >= expectedTime)
                                        {
                                            resume.ExtraHoursTimeSpan = resume.EfectiveWorkHoursTimeSpan.Add(absencesHoursWithoutFaults).Subtract(expectedTime);
                                            if(resume.EfectiveWorkHoursTimeSpan > resume.ExtraHoursTimeSpan)
                                                resume.EfectiveWorkHoursTimeSpan -= resume.ExtraHoursTimeSpan;
                                            resume.Comments += "|| Work Extra Hours";
                                            resume.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;
                                        }
                                        else
                                        {
                                            // If worked plus credited absence time stays below the
                                            // target, the day is marked incomplete and extra hours
                                            // stay at their reset value.
                                            resume.Comments += "|| not Work Expected Hours";
                                            resume.IdWorkInformation = AppIdentifiers.idWorkInformationIncomplet;
                                        }
                                    }
                                    else if (resume.EfectiveWorkHoursTimeSpan > resume.MinWorkHoursTimeSpan)
                                    {
                                        // Above expected hours with non-fault absences present,
                                        // extra hours are measured against expected plus fault
                                        // time, and the absences count as worked.
                                        var absencesHoursWithoutFaults =
                                            GetAbsencesTotalTimeForDay(absences, out var absencesHoursWithFaults,
                                                out totalTimeOfAllAbsences);
                                        var expectedTime = resume.MinWorkHoursTimeSpan;
                                        expectedTime = expectedTime.Add(absencesHoursWithFaults);
                                        if (absencesHoursWithoutFaults.TotalMinutes > 0)
                                        {
                                            if (resume.EfectiveWorkHoursTimeSpan.Add(absencesHoursWithoutFaults) >=
                                                expectedTime)
                                            {
                                                resume.ExtraHoursTimeSpan = resume.EfectiveWorkHoursTimeSpan
                                                    .Add(absencesHoursWithoutFaults)
                                                    .Subtract(expectedTime);
                                                if(resume.EfectiveWorkHoursTimeSpan>resume.ExtraHoursTimeSpan)
                                                    resume.EfectiveWorkHoursTimeSpan -= resume.ExtraHoursTimeSpan;
                                                resume.Comments += "|| Work Extra Hours";
                                                resume.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;
                                            }
                                            else
                                            {
                                                // When the absences leave the total below the
                                                // target, extra falls back to the plain excess over
                                                // expected hours. Effective is then capped at
                                                // expected and the day is still classed as normal.
                                                resume.Comments += "|| Work Extra Hours";
                                                resume.ExtraHoursTimeSpan =
                                                    resume.EfectiveWorkHoursTimeSpan - resume.MinWorkHoursTimeSpan;
                                                resume.EfectiveWorkHoursTimeSpan -= resume.ExtraHoursTimeSpan;
                                                resume.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;
                                            }
                                        }
                                        else
                                        {
                                            // With no non-fault absences, the excess is extra and
                                            // effective is capped at expected. For example, 9h
                                            // worked against 8h gives 1h extra and 8h effective.
                                            resume.Comments += "|| Work Extra Hours";
                                            resume.ExtraHoursTimeSpan =
                                                resume.EfectiveWorkHoursTimeSpan - resume.MinWorkHoursTimeSpan;
                                            resume.EfectiveWorkHoursTimeSpan -= resume.ExtraHoursTimeSpan;
                                            resume.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;
                                        }
                                    }
                                    else
                                    {
                                        resume.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;
                                    }
                                }

                                // Fault and lateness checks need real clock times, so they are
                                // skipped for one-movement-a-day employees.
                                if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                                {
                                    VerifyFault(schedule, movements, resume);
                                    VerifyLate(absences, movements, schedule, resume);
                                }

                                // Late is derived from whatever late time is present after
                                // VerifyLate, and this test runs for one-movement-a-day employees
                                // as well.
                                if (TimeSpan.Zero != resume.LateTimeTimeSpan)
                                {
                                    resume.Late = true;
                                }
                            }
                            else
                            {
                                // A scheduled day with no movements is a fault unless the schedule
                                // is weekly or exempt for the month, or non-fault absences were
                                // recorded. Fault-type absences don't add to absenceHoursTotal, so
                                // on their own they don't prevent this flag.
                                if (!schedule.WeekSchedule && !schedule.MonthIsento && absenceHoursTotal.TotalMinutes == 0)
                                {
                                    resume.Fault = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        var halfDayVacation = false;
                        #region Ferias
                        if (vacationsDaRef != null)
                        {
                            // A vacation of less than one day lowers expected hours instead of
                            // clearing them. A zero-length span, or one whose hours component is
                            // 23, takes off half the schedule's expected hours, for example 4h out
                            // of 8h. Other spans are measured by GetHalfDayVacationEffectiveTime,
                            // and the result is clamped at zero.
                            if (vacationsDaRef.NumberDays < 1f) // verifica se e meio dia de ferias
                            {
                                halfDayVacation = true;
                                var dt1 = vacationsDaRef.StartDate; //inicio
                                var dt2 = vacationsDaRef.EndDate; //fim
                                var difference = dt2 - dt1;
                                TimeSpan difTotal;
                                if (difference.TotalMinutes == 0 || difference.Hours == 23)
                                {
                                    difTotal = new TimeSpan(schedule.TsExpectedWorkHours.Ticks / 2);
                                }
                                else
                                {
                                    difTotal = GetHalfDayVacationEffectiveTime(dt1, dt2, schedule);
                                }

                                resume.MinWorkHoursTimeSpan =
                                    resume.MinWorkHoursTimeSpan.Add(-difTotal);

                                if (resume.MinWorkHoursTimeSpan < TimeSpan.Zero)
                                {
                                    resume.MinWorkHoursTimeSpan = TimeSpan.Zero;
                                }
                            }
                            else // dia inteiro
                            {
                                // A full vacation day leaves no expected hours.
                                resume.MinWorkHoursTimeSpan = TimeSpan.Zero;
                            }
                        }
                        #endregion
                        #region Feriados
                        if (isHoliday)
                        {
                            // Holiday handling works on the hours left after the vacation step. A
                            // half-day vacation (8h to 4h) on a half-day holiday leaves 2h, and a
                            // full holiday always leaves zero.
                            if (holidayIsHalfDay)
                            {
                                resume.MinWorkHoursTimeSpan =
                                    new TimeSpan(resume.MinWorkHoursTimeSpan.Ticks / 2);
                            }
                            else
                            {
                                resume.MinWorkHoursTimeSpan = TimeSpan.Zero;
                            }
                        }
                        #endregion
                        #region Verificar se tem pacote de horas em vez de horas extraordinarias
                        if (movementsCountMoreThanZero)
                        {
                            resume.FullEfectiveWorkHoursTimeSpan = CalculateWorkHoursDto(movements, schedule, resume.DriveHour);

                            // On half days, work up to the remaining expected hours counts as
                            // effective time and only the excess is extra.
                            if (halfDayVacation || holidayIsHalfDay)
                            {
                                resume.EfectiveWorkHoursTimeSpan = resume.FullEfectiveWorkHoursTimeSpan;
                                if (resume.EfectiveWorkHoursTimeSpan > resume.MinWorkHoursTimeSpan)
                                {
                                    resume.ExtraHoursTimeSpan = resume.EfectiveWorkHoursTimeSpan - resume.MinWorkHoursTimeSpan;
                                    resume.EfectiveWorkHoursTimeSpan -= resume.ExtraHoursTimeSpan;
                                }
                            }
                            else
                            {
                                // On full vacation or holiday days every calculated hour is extra.
                                // The same optional deduction as on days without a schedule
                                // applies first, and effective time keeps its reset value.
                                if (_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule > 0)
                                {
                                    if (resume.FullEfectiveWorkHoursTimeSpan.TotalMinutes >
                                        _logic.Parameters.ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime)
                                    {
                                        resume.FullEfectiveWorkHoursTimeSpan = resume.FullEfectiveWorkHoursTimeSpan.Add(-TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule));
                                    }
                                }
                                resume.ExtraHoursTimeSpan = resume.FullEfectiveWorkHoursTimeSpan;
                            }

                            // On a half day where work doesn't exceed the remaining expected
                            // hours, extra hours keep their reset value and the classification set
                            // earlier is kept.
                            if (resume.ExtraHoursTimeSpan > TimeSpan.Zero)
                            {
                                resume.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;
                            }

                            resume.Comments += "|| employee work and is on vacations or in absences";
                        }
                        #endregion
                    }
                    #region Aplicar Arredondamentos
                    // Rounding is applied last and only to full and effective time. Extra hours
                    // are saved as calculated.
                    resume.FullEfectiveWorkHoursTimeSpan = TimeRoundingHelper.RoundEffectiveHours(_logic, resume.FullEfectiveWorkHoursTimeSpan);
                    resume.EfectiveWorkHoursTimeSpan = TimeRoundingHelper.RoundEffectiveHours(_logic, resume.EfectiveWorkHoursTimeSpan);
                    #endregion

                    // Persisting and any further derived values are left to SaveWorkResume, which
                    // receives the filtered lists, absence totals and fault flag worked out above.
                    // Its result is returned as is.
                    return SaveWorkResume(employeesWorkResumeInformation,
                        absences, resume,
                        date, movements,
                        totalTimeOfAllAbsences,
                        holidayIsHalfDay, schedule,
                        totalAbsenceHours, hasFault);
                }
            }
            catch (Exception e)
            {
                // Any exception is logged without a message and reported as false. Duplicate
                // resumes deleted before the failure stay deleted.
                AppLog.Log.Error("", e);
                return false;
            }
        }
    }
}
