/*
 * Computes hour-package figures for one employee and keeps the stored rows in step with them. The
 * weekly and monthly resume methods both lower a required minimum for absences, vacation days,
 * holidays and days on another schedule. They compare it with the effective minutes from the work
 * resumes and store the surplus or deficit on an HourPackageResumeDto dated at the last second of
 * the period. Each then calls UpdateHoursPackageTable, which rolls the previous month's balance
 * forward under configured caps and writes one HourPackageDto per month. GetTotalHourPackage reads
 * that monthly balance, or builds it when it is absent, and UpdateAbsencesInfo refreshes the fault
 * flag of a day's work resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Refreshes one day's work resume from its absences and persists it. Descriptions and
        /// colours are applied first, so whatever they set on workResume goes out with the single
        /// Update call. DetermineColors gets the date and an empty movement list.
        /// </summary>
        public void UpdateAbsencesInfo(WorkResumeDto workResume, DateTime date,
            List<AbsenceWithReasonDto> listAbsencesOfDay)
        {
            ApplyAbsenceDescriptions(workResume, listAbsencesOfDay, false);
            DetermineColors(listAbsencesOfDay, workResume, date, new List<MovementDto>());
            // Fault becomes true when at least one absence of the day has a reason the helper
            // classes as a system fault. The helper is called with false here, whereas the
            // hour-package code passes true. An empty list leaves Fault false.
            var absFault = listAbsencesOfDay
                .Where(x => DomainLogicHelper.IsSystemFault(x.Reason.IdReasons, false))
                .ToList();
            workResume.Fault = absFault.Count() > 0;
            _logic.CrudService.Update<WorkResumeDto>(workResume);
        }

        /// <summary>
        /// The helper gets a holiday flag that is true only when the treat-holidays-as-normal-days
        /// parameter is off and VerifyHolidays finds a holiday. When the parameter is on, the
        /// short-circuit &amp;&amp; means VerifyHolidays is not called. The returned label is what
        /// HourPackageDayToUse is matched against.
        /// </summary>
        public string GetDayOfWeek(Guid idEmployees, DateTime date)
        {
            return DomainLogicHelper.GetDayOhWeek(
                !_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule &&
                VerifyHolidays(date, idEmployees),
                date);
        }

        /// <summary>
        /// Recomputes the hour-package surplus or deficit for the Monday-to-Sunday week that
        /// contains date, and stores it on the resume row dated at the week's end. Returns false
        /// without writing anything when no schedule dictionary is found; otherwise it returns true
        /// after also refreshing the month table.
        /// </summary>
        public bool ResumePackageHoursWeek(EmployeeDto employee, DateTime date, ScheduleDto schedule,
            EmployeeParameterSettings employeeParameters)
        {
            DateTime startDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            DateTime endDate = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
            var dw = date.DayOfWeek;
            // Widens the day to its Monday-to-Sunday week. A Wednesday at any time gives a start
            // of Monday 00:00:00 and an end of Sunday 23:59:59; a Sunday gives a start six days
            // back and an end on the same day.
            switch (dw)
            {
                case DayOfWeek.Monday:
                    startDate = startDate.AddDays(0);
                    endDate = endDate.AddDays(6);
                    break;
                case DayOfWeek.Tuesday:
                    startDate = startDate.AddDays(-1);
                    endDate = endDate.AddDays(5);
                    break;
                case DayOfWeek.Wednesday:
                    startDate = startDate.AddDays(-2);
                    endDate = endDate.AddDays(4);
                    break;
                case DayOfWeek.Thursday:
                    startDate = startDate.AddDays(-3);
                    endDate = endDate.AddDays(3);
                    break;
                case DayOfWeek.Friday:
                    startDate = startDate.AddDays(-4);
                    endDate = endDate.AddDays(2);
                    break;
                case DayOfWeek.Saturday:
                    startDate = startDate.AddDays(-5);
                    endDate = endDate.AddDays(1);
                    break;
                case DayOfWeek.Sunday:
                    startDate = startDate.AddDays(-6);
                    endDate = endDate.AddDays(0);
                    break;
            }

            // The weekly minimum comes from the schedule's minutes. ToleranceWeekIsento is a
            // DateTime and only its time of day is used, so a value at 00:30 means 30 minutes of
            // tolerance.
            var minWeekWorkHours = TimeSpan.FromMinutes(schedule.MinutesMinWeekWorkHours);
            var minTolerance = schedule.ToleranceWeekIsento.TimeOfDay;

            var employeeIdList = new List<Guid>
            {
                employee.IdEmployees
            };
            // All three queries use the full week range computed above, before the loops below
            // move startDate forward.
            var hourPackageResumeList =
                _logic.HourPackageRepository.GetHourPackageResumeListDto(employeeIdList, startDate, endDate, false);
            var absenceWithReasonList =
                _logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIdList, startDate, endDate);
            var workResumeList = _logic.CrudService
                .GetByFilters<WorkResumeDto>(CrudFilter.In<Guid>("IdEmployee", employeeIdList),
                    CrudFilter.Between("Date", startDate, endDate))
                .OrderBy(x => x.IdEmployee)
                .ThenBy(x => x.Date).ToList();


            // Hours per weekday, applied through TimeSpan.FromHours: a 2400-minute weekly minimum
            // gives 8 hours removed for each excluded weekday.
            var dayHoursInMinutes = minWeekWorkHours.TotalHours / 5;
            var schedulesEmploy =
                GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false);


            if (schedulesEmploy == null)
                return false;

            // When the week began in the previous month, the loop skips leading days before date
            // that have no schedule entry or whose entry has no schedule. Each skipped
            // Monday-to-Friday day takes one weekday share off the minimum. Because startDate
            // itself advances, the main loop does not revisit those days.
            if (startDate.Month != date.Month)
            {
                while ((!schedulesEmploy.ContainsKey(startDate) || schedulesEmploy[startDate].EmployeeHasSchedule ==
                        false)
                       && startDate < date)
                {
                    if (startDate.DayOfWeek == DayOfWeek.Monday || startDate.DayOfWeek == DayOfWeek.Tuesday ||
                        startDate.DayOfWeek == DayOfWeek.Wednesday || startDate.DayOfWeek == DayOfWeek.Thursday ||
                        startDate.DayOfWeek == DayOfWeek.Friday)
                        minWeekWorkHours = minWeekWorkHours.Subtract(TimeSpan.FromHours(dayHoursInMinutes));
                    startDate = startDate.AddDays(1);
                }
            }


            // Walks each day at midnight up to the Sunday 23:59:59 end, so Sunday is included.
            // Days with no entry in the schedule dictionary change nothing.
            while (startDate < endDate)
            {
                if (schedulesEmploy.ContainsKey(startDate.Date))
                {
                    var sc = schedulesEmploy[startDate.Date];
                    // A day on a different schedule removes one weekday share and skips the
                    // remaining checks, including the absence and holiday deductions. Schedule ids
                    // are compared as strings.
                    if (sc.EmployeeHasSchedule && sc.IdSchedules.ToString() != schedule.IdSchedules.ToString())
                    {
                        minWeekWorkHours = minWeekWorkHours.Subtract(TimeSpan.FromHours(dayHoursInMinutes));
                        startDate = startDate.AddDays(1);
                        continue;
                    }

                    // Any non-zero resume row dated exactly at this day's midnight is reset to 0.
                    // The weekly figure therefore lives only on the row dated at the 23:59:59 end,
                    // which this match never hits.
                    var hourPackageResume = hourPackageResumeList.FirstOrDefault(x => x.Date == startDate);
                    if (hourPackageResume != null && hourPackageResume.Total != 0)
                    {
                        hourPackageResume.Total = 0;
                        _logic.CrudService.Update<HourPackageResumeDto>(hourPackageResume);
                    }

                    var day = GetDayOfWeek(employee.IdEmployees, startDate);
                    // Absences processed within this day, from midnight to 23:59:59, lower the
                    // minimum by their hours and minutes when they are not system faults. This
                    // applies only when the day's label is in HourPackageDayToUse. Example: a 2h30
                    // absence turns 2400 minutes into 2250.
                    foreach (var item in absenceWithReasonList.Where(x =>
                        startDate <= x.Absence.DateOfProccess &&
                        x.Absence.DateOfProccess <= startDate.AddDays(1).AddSeconds(-1)))
                    {
                        if (!DomainLogicHelper.IsSystemFault(item.Reason.IdReasons, true) &&
                            employeeParameters.HourPackageDayToUse.Contains(day))
                        {
                            minWeekWorkHours = minWeekWorkHours.Subtract(TimeSpan.FromHours(item.Absence.Hours));
                            minWeekWorkHours = minWeekWorkHours.Subtract(TimeSpan.FromMinutes(item.Absence.Minutes));
                        }
                    }


                    // A vacation day in the work resume removes one weekday share, again only for
                    // days whose label is in HourPackageDayToUse.
                    var wk = workResumeList.FirstOrDefault(x => x.Date == startDate);
                    if (wk != null && wk.IsOnVacancies && employeeParameters.HourPackageDayToUse.Contains(day))
                        minWeekWorkHours = minWeekWorkHours.Subtract(TimeSpan.FromHours(dayHoursInMinutes));

                    // A weekday holiday removes one share whatever HourPackageDayToUse holds; a
                    // weekend holiday changes nothing.
                    if (startDate.DayOfWeek != DayOfWeek.Sunday && startDate.DayOfWeek != DayOfWeek.Saturday &&
                        VerifyHolidays(startDate, employee.IdEmployees))
                        minWeekWorkHours = minWeekWorkHours.Subtract(TimeSpan.FromHours(dayHoursInMinutes));
                }

                startDate = startDate.AddDays(1);
            }

            // Effective minutes are summed only over work resumes whose day label is in
            // HourPackageDayToUse, and each one is truncated to whole minutes before it is added.
            var totalEfectiveInt = 0;
            foreach (var work in workResumeList)
            {
                if (!employeeParameters.HourPackageDayToUse.Contains(GetDayOfWeek(employee.IdEmployees, work.Date)))
                    continue;
                totalEfectiveInt = totalEfectiveInt + (int)work.FullEfectiveWorkHoursTimeSpan.TotalMinutes;
            }

            // Tolerance is taken only from a positive surplus and cannot make it negative. For
            // example, 2500 effective minutes against 2400 required gives 100, and a 30-minute
            // tolerance leaves 70; 2410 gives 10, which clamps to 0. A deficit such as -60 is
            // stored unchanged.
            var finalTotal = (int)(totalEfectiveInt - minWeekWorkHours.TotalMinutes);
            if (finalTotal > 0 && minTolerance.TotalMinutes > 0)
            {
                finalTotal = (int)(finalTotal - minTolerance.TotalMinutes);
                if (finalTotal < 0)
                    finalTotal = 0;
            }

            // The weekly row is keyed by the exact end timestamp. A new row is added only when the
            // total is non-zero, and an existing row is updated only when its total differs, so a
            // zero result does overwrite an existing non-zero row.
            var hourPackage = hourPackageResumeList.FirstOrDefault(x => x.Date == endDate);

            if (hourPackage == null)
            {
                if (finalTotal != 0)
                {
                    hourPackage = new HourPackageResumeDto
                    {
                        IdEmployee = employee.IdEmployees,
                        Total = finalTotal,
                        Date = endDate,
                        Day = endDate.Day,
                        Month = endDate.Month,
                        Year = endDate.Year,
                        Approved = employeeParameters.HoursPackageAutomaticallyApproved,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = !employeeParameters.HourPackageNeedEmployeeJustification
                    };
                    // Approval and justification flags come from the employee parameters.
                    // UpdateHoursPackageTable counts only rows that are both approved and
                    // justified.
                    _logic.CrudService.Add(hourPackage);
                }
            }
            else if (hourPackage.Total != finalTotal)
            {
                hourPackage.Total = finalTotal;
                _logic.CrudService.Update(hourPackage);
            }

            // Runs after the weekly row is saved, so the month balance, which sums the month's
            // resume rows, includes it.
            UpdateHoursPackageTable(employee, date, employeeParameters);
            return true;
        }

        /// <summary>
        /// Follows the same procedure as the weekly method over the calendar month of date. It has
        /// no HourPackageDayToUse filters and no previous-month prelude, and it returns false when
        /// no schedule dictionary is found.
        /// </summary>
        public bool ResumePackageHoursMonth(EmployeeDto employee, DateTime date, ScheduleDto schedule,
            EmployeeParameterSettings employeeParameters)
        {
            var startDate = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
            // The end is the month's last second: the first midnight plus one month, minus one
            // second.
            var endDate = startDate.AddMonths(1).AddSeconds(-1);

            var minMonthWorkHours = schedule.MinMonthWorkHours;
            // The monthly minimum is held as a DateTime. The required duration is its distance
            // from a base date chosen by the year stored in it, so only that offset matters.
            var minDateMonth = schedule.MinMonthWorkHours.Year == 2000
                ? AppConstants.GetMinimunDate()
                : new DateTime(2001, 1, 1);
            var minMonthWorkHoursTimeSpan = minMonthWorkHours - minDateMonth;
            var tolerance = schedule.ToleranceMonthIsento.TimeOfDay;

            // Business days are counted with an empty holiday array, so the share divides by every
            // weekday of the month: 160 hours over 20 business days gives 8 hours per excluded
            // day.
            var holidays = new DateTime[0];
            var numberOfDaysInMonth =
                BusinessCalendarHelper.BusinessDaysUntil(startDate, endDate,
                    holidays);
            var dayHoursInMinutes = minMonthWorkHoursTimeSpan.TotalHours / numberOfDaysInMonth;

            var schedulesEmploy = GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false);

            if (schedulesEmploy == null)
                return false;

            var employeeIdList = new List<Guid>
            {
                employee.IdEmployees
            };
            var hourPackageResumeList =
                _logic.HourPackageRepository.GetHourPackageResumeListDto(employeeIdList, startDate, endDate, false);
            var absenceWithReasonList =
                _logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIdList, startDate, endDate);
            var workResumeList = _logic.CrudService
                .GetByFilters<WorkResumeDto>(CrudFilter.In<Guid>("IdEmployee", employeeIdList),
                    CrudFilter.Between("Date", startDate, endDate))
                .OrderBy(x => x.IdEmployee)
                .ThenBy(x => x.Date).ToList();

            // Walks each midnight up to the month's last second. The per-day rules match the
            // weekly loop, except that absences and vacation days count on any day label.
            var auxDate = startDate;
            while (auxDate < endDate)
            {
                if (schedulesEmploy.ContainsKey(auxDate.Date))
                {
                    var sc = schedulesEmploy[auxDate.Date];
                    if (sc.EmployeeHasSchedule && sc.IdSchedules.ToString() != schedule.IdSchedules.ToString())
                    {
                        minMonthWorkHoursTimeSpan =
                            minMonthWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(dayHoursInMinutes));
                        auxDate = auxDate.AddDays(1);
                        continue;
                    }

                    var hourPackageResume = hourPackageResumeList.FirstOrDefault(x => x.Date == auxDate);
                    if (hourPackageResume != null && hourPackageResume.Total != 0)
                    {
                        hourPackageResume.Total = 0;
                        _logic.CrudService.Update<HourPackageResumeDto>(hourPackageResume);
                    }

                    foreach (var item in absenceWithReasonList.Where(x =>
                        auxDate <= x.Absence.DateOfProccess && x.Absence.DateOfProccess <= auxDate.AddDays(1)
                            .AddSeconds(-1)))
                    {
                        if (!DomainLogicHelper.IsSystemFault(item.Reason.IdReasons, true))
                        {
                            minMonthWorkHoursTimeSpan =
                                minMonthWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(item.Absence.Hours));
                            minMonthWorkHoursTimeSpan =
                                minMonthWorkHoursTimeSpan.Subtract(TimeSpan.FromMinutes(item.Absence.Minutes));
                        }
                    }


                    var wk = workResumeList.FirstOrDefault(x => x.Date == auxDate);
                    if (wk != null && wk.IsOnVacancies)
                    {
                        minMonthWorkHoursTimeSpan =
                            minMonthWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(dayHoursInMinutes));
                    }

                    if (auxDate.DayOfWeek != DayOfWeek.Sunday && auxDate.DayOfWeek != DayOfWeek.Saturday)
                    {
                        // This loop uses the string overload of VerifyHolidays, while the weekly
                        // method passes the Guid.
                        if (VerifyHolidays(auxDate, employee.IdEmployees.ToString()))
                        {
                            minMonthWorkHoursTimeSpan =
                                minMonthWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(dayHoursInMinutes));
                        }
                    }
                }

                auxDate = auxDate.AddDays(1);
            }

            // Every work resume in the month is summed, with no day-label filter.
            var totalEfectiveInt = 0;
            foreach (var work in workResumeList)
                totalEfectiveInt = totalEfectiveInt + (int)work.FullEfectiveWorkHoursTimeSpan.TotalMinutes;

            // The tolerance handling and the row upsert mirror the weekly method, with the row
            // dated at the month's last second.
            var finalTotal = (int)(totalEfectiveInt - minMonthWorkHoursTimeSpan.TotalMinutes);
            if (finalTotal > 0 && tolerance.TotalMinutes > 0)
            {
                finalTotal = (int)(finalTotal - tolerance.TotalMinutes);
                if (finalTotal < 0)
                    finalTotal = 0;
            }

            var hourPackage = hourPackageResumeList.FirstOrDefault(x => x.Date == endDate);
            if (hourPackage == null)
            {
                if (finalTotal != 0)
                {
                    hourPackage = new HourPackageResumeDto
                    {
                        IdEmployee = employee.IdEmployees,
                        Total = finalTotal,
                        Date = endDate,
                        Day = endDate.Day,
                        Month = endDate.Month,
                        Year = endDate.Year,
                        Approved = employeeParameters.HoursPackageAutomaticallyApproved,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = !employeeParameters.HourPackageNeedEmployeeJustification
                    };
                    _logic.CrudService.Add(hourPackage);
                }
            }
            else if (hourPackage.Total != finalTotal)
            {
                hourPackage.Total = finalTotal;
                _logic.CrudService.Update(hourPackage);
            }

            // Called last so the monthly balance sees the row just written.
            UpdateHoursPackageTable(employee, date, employeeParameters);
            return true;
        }

        /// <summary>
        /// Rebuilds the HourPackageDto balance for the month of date. The previous month's balance
        /// is carried in under the pass caps, then this month's eligible resume totals are added
        /// and capped, then manual adjustments are added. The result is stored on a row dated at
        /// the month's first day.
        /// </summary>
        public void UpdateHoursPackageTable(EmployeeDto employee, DateTime date,
            EmployeeParameterSettings employeeParameters)
        {
            var totalInt = 0;
            var firstDay = new DateTime(date.Year, date.Month, 1);
            var lastDay = firstDay.AddMonths(1).AddSeconds(-1);
            var employeeIdList = new List<Guid>
            {
                employee.IdEmployees
            };
            // Loads all of the employee's monthly rows, newest first, so each FirstOrDefault below
            // returns the latest row in the wanted range.
            var hourPackageList =
                _logic.CrudService.GetByFilter<HourPackageDto>(CrudFilter.In<Guid>("IdEmployee", employeeIdList))
                    .OrderBy(x => x.IdEmployee).ThenByDescending(x => x.Date).ToList();
            var hourPackageManualAdjustmentList =
                _logic.HourPackageRepository.GetHourPackageManualAdjustmentListDto(employeeIdList, firstDay, lastDay);

            var passMinutes = 0;
            // Holds date moved back one month, not a first day. The next two lines derive the
            // previous month's first midnight and its last second from it.
            var firstDayOfCurrentMonth = date.AddMonths(-1);
            var firstDayLastMonth = new DateTime(firstDayOfCurrentMonth.Year, firstDayOfCurrentMonth.Month, 1);
            var lastDayLastMonth = firstDayLastMonth.AddMonths(1).AddSeconds(-1);

            var hourPackageLastMonth = hourPackageList.FirstOrDefault(x =>
                firstDayLastMonth <= x.Date && x.Date <= lastDayLastMonth);
            if (hourPackageLastMonth != null)
            {
                // Caps apply in this order: the quarter pass in January, May and September, then
                // the month pass, then the year transition in January. Example: a 900-minute
                // balance with a 600 month pass becomes 600, and in January with a 300 year
                // transition it becomes 300. Caps of zero or less are ignored, and a negative
                // balance passes through untouched.
                passMinutes = (int)hourPackageLastMonth.Balance;

                if (employeeParameters.HourPackageMaxQuarterPass > 0)
                    if (date.Month == 1 || date.Month == 5 || date.Month == 9)
                        if (passMinutes > employeeParameters.HourPackageMaxQuarterPass &&
                            employeeParameters.HourPackageMaxQuarterPass > 0)
                            passMinutes = employeeParameters.HourPackageMaxQuarterPass;

                if (passMinutes > employeeParameters.HourPackageMaxMonthPass &&
                    employeeParameters.HourPackageMaxMonthPass > 0)
                    passMinutes = employeeParameters.HourPackageMaxMonthPass; // Transitar um máximo de X horas

                if (date.Month == 1 && passMinutes > employeeParameters.HourPackageYearTransitionMinutes &&
                    employeeParameters.HourPackageYearTransitionMinutes > 0)
                    passMinutes = employeeParameters.HourPackageYearTransitionMinutes;
            }

            // Counts only rows that are approved, of the package-hours type and justified. A
            // manual row contributes TotalManual instead of Total.
            var hourPackageResumeMonthList =
                _logic.HourPackageRepository.GetHourPackageResumeListDto(employeeIdList, firstDay, lastDay, false);
            if (hourPackageResumeMonthList != null && hourPackageResumeMonthList.Count > 0)
                totalInt = hourPackageResumeMonthList
                    .Where(x => x.Approved && x.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealPackageHours && x.JustificationByEmployee)
                    .Sum(x => (int)(x.Manual ? x.TotalManual : x.Total));
            totalInt = totalInt + passMinutes;

            // Only upper limits are enforced here. The month and year maximums are applied one
            // after the other to the same monthly figure.
            if (totalInt > employeeParameters.HourPackageMaxMonthMinutes &&
                employeeParameters.HourPackageMaxMonthMinutes > 0)
                totalInt = employeeParameters
                    .HourPackageMaxMonthMinutes; // Ficar no Mês com um Pacote de Horas positivo no máximo de X minutos

            if (totalInt > employeeParameters.HourPackageMaxYearMinutes && employeeParameters.HourPackageMaxYearMinutes > 0)
                totalInt = employeeParameters
                    .HourPackageMaxYearMinutes; // Ficar no Ano com um Pacote de Horas positivo no máximo de X  minutos

            // Manual adjustments are added after the caps, so they can push the balance beyond
            // them.
            if (hourPackageManualAdjustmentList != null && hourPackageManualAdjustmentList.Count > 0)
                foreach (var hourPackageManualAdjustment in hourPackageManualAdjustmentList)
                    totalInt = totalInt + hourPackageManualAdjustment.Balance;

            var hourPackageMonthAtual =
                hourPackageList.FirstOrDefault(x => firstDay <= x.Date && x.Date <= lastDay);

            if (hourPackageMonthAtual == null)
            {
                hourPackageMonthAtual = new HourPackageDto
                {
                    IdEmployee = employee.IdEmployees,
                    Date = firstDay,
                    Month = date.Month,
                    Year = date.Year,
                    Balance = totalInt
                };
                _logic.CrudService.Add(hourPackageMonthAtual);
            }
            else
            {
                // An existing row is rewritten only when the balance changed; its date fields are
                // then normalised to the month's first day.
                if (hourPackageMonthAtual.Balance != totalInt)
                {
                    hourPackageMonthAtual.Balance = totalInt;
                    hourPackageMonthAtual.Date = firstDay;
                    hourPackageMonthAtual.Month = firstDay.Month;
                    hourPackageMonthAtual.Year = firstDay.Year;

                    _logic.CrudService.Update(hourPackageMonthAtual);
                }
            }
        }

        /// <summary>
        /// Returns the stored balance for the month of date when a row exists. Otherwise it
        /// computes the balance like UpdateHoursPackageTable from the supplied resume list and
        /// limits, also applies the negative month and year floors, and adds a new row. Any
        /// exception is logged, and totalInt is returned as it stood, which is 0 if nothing was
        /// assigned yet.
        /// </summary>
        private int GetTotalHourPackage(EmployeeDto employee, DateTime date,
            List<HourPackageResumeDto> hourPackageResumeMonthList, int hourPackageMaxMonthMinutes,
            int hourPackageMaxMonthPass, int hourPackageMaxQuarterPass, int hourPackageMaxMonthMinutesNegative,
            int hourPackageMaxYearMinutes, int hourPackageYearTransitionMinutes,
            int hourPackageMaxYearMinutesNegative)
        {
            var totalInt = 0;
            try
            {
                var employeeIdList = new List<Guid>
                {
                    employee.IdEmployees
                };
                var hourPackageList =
                    _logic.CrudService.GetByFilter<HourPackageDto>(CrudFilter.In<Guid>("IdEmployee", employeeIdList))
                        .OrderBy(x => x.IdEmployee).ThenByDescending(x => x.Date).ToList();

                var firstDay = new DateTime(date.Year, date.Month, 1);
                var lastDay = firstDay.AddMonths(1).AddSeconds(-1);
                var hourPackageMonthAtual =
                    hourPackageList.FirstOrDefault(x => firstDay <= x.Date && x.Date <= lastDay);
                if (hourPackageMonthAtual != null)
                {
                    totalInt = (int)hourPackageMonthAtual.Balance;
                }
                else
                {
                    var passMinutes = 0;
                    var firstDayOfCurrentMonth = date.AddMonths(-1);
                    var firstDayLastMonth = new DateTime(firstDayOfCurrentMonth.Year, firstDayOfCurrentMonth.Month, 1);
                    var lastDayLastMonth = firstDay.AddMonths(1).AddSeconds(-1);
                    var hourPackageLastMonth = hourPackageList.FirstOrDefault(x =>
                        firstDayLastMonth <= x.Date && x.Date <= lastDayLastMonth);
                    if (hourPackageLastMonth != null)
                    {
                        passMinutes = (int)hourPackageLastMonth.Balance;

                        if (hourPackageMaxQuarterPass > 0)
                            if (date.Month == 1 || date.Month == 5 || date.Month == 9)
                                if (passMinutes > hourPackageMaxQuarterPass && hourPackageMaxQuarterPass > 0)
                                    passMinutes = hourPackageMaxQuarterPass;

                        if (passMinutes > hourPackageMaxMonthPass && hourPackageMaxMonthPass > 0)
                            passMinutes = hourPackageMaxMonthPass; // Transitar um máximo de X horas

                        if (date.Month == 1 && passMinutes > hourPackageYearTransitionMinutes &&
                            hourPackageYearTransitionMinutes > 0)
                            passMinutes =
                                hourPackageYearTransitionMinutes;
                    }

                    // Unlike UpdateHoursPackageTable, this uses the supplied list directly and
                    // adds no manual adjustments.
                    totalInt = hourPackageResumeMonthList
                        .Where(x => x.Approved && x.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealPackageHours && x.JustificationByEmployee)
                        .Sum(x => (int)(x.Manual ? x.TotalManual : x.Total));
                    totalInt = totalInt + passMinutes;


                    if (totalInt > hourPackageMaxMonthMinutes && hourPackageMaxMonthMinutes > 0)
                        totalInt = hourPackageMaxMonthMinutes; // Ficar no Mês com um Pacote de Horas positivo no máximo de X minutos

                    // Negative floors apply only when configured below zero: with a floor of -600,
                    // a total of -900 becomes -600.
                    if (totalInt < hourPackageMaxMonthMinutesNegative && hourPackageMaxMonthMinutesNegative < 0)
                        totalInt = hourPackageMaxMonthMinutesNegative; // Ficar no Mês com um Pacote de Horas de negativo no máximo de X minutos

                    if (totalInt > hourPackageMaxYearMinutes && hourPackageMaxYearMinutes > 0)
                        totalInt = hourPackageMaxYearMinutes; // Ficar no Ano com um Pacote de Horas positivo no máximo de X  minutos

                    if (totalInt < hourPackageMaxYearMinutesNegative && hourPackageMaxYearMinutesNegative < 0)
                        totalInt = hourPackageMaxYearMinutesNegative; // Ficar no Ano com um Pacote de Horas negativo no máximo de X minutos
                    hourPackageMonthAtual = new HourPackageDto
                    {
                        IdEmployee = employee.IdEmployees,
                        Date = firstDay,
                        Month = date.Month,
                        Year = date.Year,
                        Balance = totalInt
                    };
                    // Persists the computed month so later calls take the stored-balance branch.
                    _logic.CrudService.Add(hourPackageMonthAtual);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

            return totalInt;
        }

        /// <summary>
        /// String-id entry point. It parses the id with Guid.Parse, finds the employee in the
        /// cached auxiliary table and loads its parameters before delegating.
        /// </summary>
        public void updateHoursPackageTable(string idEmployee, DateTime date)
        {
            var employee =
                _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
            UpdateHoursPackageTable(employee, date, GetEmployeeParametersDto(employee));
        }

        /// <summary>
        /// Untyped ArrayList auto-properties with no logic of their own; readers must cast elements
        /// to whatever type the writer stored.
        /// </summary>
        public ArrayList Operations
        {
            get; 
            set;
        }

        public DateTime DateToday
        { 
            get;
            set;
        }

        public ArrayList EmployeesIN
        { 
            get;
            set;
        }

        public ArrayList EmployeesLATE
        { 
            get;
            set;
        }


        public ArrayList EmployeesLATEOUT
        { 
            get;
            set;
        }

        public ArrayList EmployeesFAULTS
        { 
            get;
            set;
        }
    }
}
