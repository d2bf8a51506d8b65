/*
 * Builds per-day schedules for employees and recalculates their work data over a date range. The
 * RecalcData overloads settle the employee list and dates, delete generated records in the range,
 * then call BuildEmployeesDataToWorkResume, which loads each data set once for all employees and
 * filters it per employee before RecalcEmployeeData runs for each one. BuildScheduleForDay turns a
 * cached schedule into concrete date-times for one day, using GetSchedule and GetScheduleBreaks.
 * ApplyConsecutiveDaysRules and ApplyOverlapRulesToAiSchedules rewrite a date-keyed dictionary of
 * day schedules in place, walking days in list order so later days see earlier changes, and the
 * consecutive-days pass records each change as an AiScheduleDto entry through
 * SaveConsecutiveDaysChange.
 */
using System;
using track.domain;
using System.Linq;
using System.Data;
using track.domain.Entities;
using System.Collections;
using track.infrastructure.logging;
using track.domain.Constants;
using track.domain.Helpers;
using System.Collections.Generic;
using track.application.Models;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.infrastructure.licensing;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
namespace track.application.Logic
{
    public partial class Core
    {
        #region "Methods"


        /// <summary>
        /// Resolves a schedule for one employee and day and fills in its date-time fields from the
        /// schedule's time-of-day settings. An empty scheduleId means the default id
        /// AppIdentifiers.idSchedules, which marks a day without a work schedule.
        /// </summary>
        private ScheduleDto BuildScheduleForDay(Guid idEmployee, DateTime day, Guid scheduleId)
        {
            var generatedSchedule = GetSchedule(scheduleId == Guid.Empty ? AppIdentifiers.idSchedules : scheduleId);  
            
            generatedSchedule.IdEmployees = idEmployee;
            generatedSchedule.Date = day;
            // Only a schedule whose id differs from the default id counts as a work schedule, and
            // IsEmpty is always its opposite.
            generatedSchedule.EmployeeHasSchedule = (generatedSchedule.IdSchedules != AppIdentifiers.idSchedules);
            generatedSchedule.IsEmpty = !generatedSchedule.EmployeeHasSchedule;
            generatedSchedule.TsExpectedWorkHours = generatedSchedule.MinWorkHours.TimeOfDay;
            generatedSchedule.TsIsentoBreakTime = generatedSchedule.IsentoBreakTime.TimeOfDay;
            // Converts the time-of-day into whole minutes, for example 01:30 gives 1 * 60 + 30 =
            // 90; seconds are dropped.
            generatedSchedule.NotDiscountBreakIfWorkLessThanMinutes = (generatedSchedule.NotDiscountBreakIfWorkLessThan.Hour * 60) + generatedSchedule.NotDiscountBreakIfWorkLessThan.Minute; 
            generatedSchedule.ChangedSchedule = false;
            generatedSchedule.SchoolSchedule = false;
            // The day window starts at HourToChangeDay on the given day, moved back one day when
            // StartPreviousDay is set. With HourToChangeDay 06:00 the window runs from 06:00 to
            // 05:59:59 next day, or from 06:00 the day before when StartPreviousDay is true.
            generatedSchedule.StartOfDay = (generatedSchedule.Date.Add(generatedSchedule.HourToChangeDay.TimeOfDay)).AddDays(generatedSchedule.StartPreviousDay ? -1 : 0);
            generatedSchedule.EndOfDay = generatedSchedule.StartOfDay.Add(new TimeSpan(23, 59, 59));

            // For a schedule flagged Isento, every entry and exit boundary collapses onto the
            // window edges, so entry is the window start and exit is the window end. The fixed
            // start and stop dates are not set in this branch.
            if (generatedSchedule.Isento)
            {
                generatedSchedule.EntryHourDate =  generatedSchedule.StartOfDay;
                generatedSchedule.StartEntryHourDate = generatedSchedule.StartOfDay;
                generatedSchedule.StopEntryHourDate = generatedSchedule.StartOfDay;

                generatedSchedule.ExitHourDate = generatedSchedule.EndOfDay;
                generatedSchedule.StartExitHourDate = generatedSchedule.EndOfDay;
                generatedSchedule.StopExitHourDate = generatedSchedule.EndOfDay;
            }

            else
            {
                // Entry and exit hours are placed inside the window by
                // DomainLogicHelper.CorrectDate, and this must happen before the tolerance bounds
                // below, which are derived from them.
                generatedSchedule.EntryHourDate = DomainLogicHelper.CorrectDate(generatedSchedule.EntryHour, generatedSchedule.StartOfDay, generatedSchedule.EndOfDay);
                // The tolerance times are subtracted before and added after the placed hour. Entry
                // 09:00 with StartEntryHour 00:30 and StopEntryHour 01:00 gives an accepted entry
                // range of 08:30 to 10:00.
                generatedSchedule.StartEntryHourDate = generatedSchedule.EntryHourDate.Add(-generatedSchedule.StartEntryHour.TimeOfDay);
                generatedSchedule.StopEntryHourDate = generatedSchedule.EntryHourDate.Add(generatedSchedule.StopEntryHour.TimeOfDay);
                generatedSchedule.ExitHourDate = DomainLogicHelper.CorrectDate(generatedSchedule.ExitHour, generatedSchedule.StartOfDay, generatedSchedule.EndOfDay);
                generatedSchedule.StartExitHourDate = generatedSchedule.ExitHourDate.Add(-generatedSchedule.StartExitHour.TimeOfDay);
                generatedSchedule.StopExitHourDate = generatedSchedule.ExitHourDate.Add(generatedSchedule.StopExitHour.TimeOfDay);
                generatedSchedule.FixedStart1Date = DomainLogicHelper.CorrectDate(generatedSchedule.FixedStart1, generatedSchedule.StartOfDay, generatedSchedule.EndOfDay);
                generatedSchedule.FixedStop1Date = DomainLogicHelper.CorrectDate(generatedSchedule.FixedStop1, generatedSchedule.StartOfDay, generatedSchedule.EndOfDay);
                generatedSchedule.FixedStart2Date = DomainLogicHelper.CorrectDate(generatedSchedule.FixedStart2, generatedSchedule.StartOfDay, generatedSchedule.EndOfDay);
                generatedSchedule.FixedStop2Date = DomainLogicHelper.CorrectDate(generatedSchedule.FixedStop2, generatedSchedule.StartOfDay, generatedSchedule.EndOfDay);
            }

            // Breaks are built last because GetScheduleBreaks reads EmployeeHasSchedule,
            // StartOfDay and EndOfDay set above.
            generatedSchedule.BreaksList = GetScheduleBreaks(generatedSchedule);
          
            return Conversions.DeepClone(generatedSchedule);
        }

        /// <summary>
        /// Walks the days in list order and replaces baseline entries that break the employee's
        /// consecutive-day rules, saving each replacement through SaveConsecutiveDaysChange. The
        /// checks run in a fixed order, and the first one that applies ends the work for that day:
        /// missing baseline, no active parameters, manual entry, vacation, VerifyHolidays, maximum
        /// work days, then maximum off days. Changes are written into baseline at once, so the
        /// backward counts for later days see them.
        /// </summary>
        private void ApplyConsecutiveDaysRules(
          Dictionary<DateTime, ScheduleDto> baseline,
          List<DateTime> days,
          List<AiEmployeeParameterDto> aiParamsAll,
          Guid idEmployee,
          Dictionary<DateTime, AiScheduleDto> aiByDate,
          List<AiEmployeeAllowedScheduleDto> aiAllowedAll,
          List<VacationDto> employeeVacations)
        {
            for (int i = 0; i < days.Count; i++)
            {
                DateTime day = days[i];
                if (!baseline.TryGetValue(day, out ScheduleDto schedule))
                {
                    continue;
                }

                AiEmployeeParameterDto activeParams = GetActiveParameters(aiParamsAll, day);
                if (activeParams == null)
                {
                    continue;
                }

                // A day whose AiScheduleDto entry is marked IsManual is never changed by these
                // rules.
                bool isManual = aiByDate.TryGetValue(day, out AiScheduleDto existingEntry) && existingEntry.IsManual;
                if (isManual)
                {
                    continue;
                }

                // On a vacation day the schedule from GetAiBaseScheduleId replaces the baseline,
                // and it is rebuilt and saved only when the id differs, so a repeated run makes no
                // further writes.
                if (IsAiVacationDay(employeeVacations, day))
                {
                    Guid vacationScheduleId = GetAiBaseScheduleId(aiAllowedAll, day);
                    if (schedule.IdSchedules != vacationScheduleId)
                    {
                        baseline[day] = BuildScheduleForDay(idEmployee, day, vacationScheduleId);
                        SaveConsecutiveDaysChange(aiByDate, day, vacationScheduleId, idEmployee);
                    }
                    continue;
                }

                // When VerifyHolidays reports the day and IsDayAllowed with true rejects it, a
                // work day becomes a day off; a day already off is left alone.
                if (VerifyHolidays(day, idEmployee) && !IsDayAllowed(activeParams.AllowedDays, day, true))
                {
                    if (schedule.EmployeeHasSchedule)
                    {
                        var offSchedule = BuildScheduleForDay(idEmployee, day, AppIdentifiers.idSchedules);
                        baseline[day] = offSchedule;
                        SaveConsecutiveDaysChange(aiByDate, day, AppIdentifiers.idSchedules, idEmployee);
                    }
                    continue;
                }


                // Max consecutive work days rule
                if (schedule.EmployeeHasSchedule && activeParams.MaxConsecutiveWorkDays > 0)
                {
                    // The count includes the current day and stops at the parameters' StartDate.
                    // With MaxConsecutiveWorkDays 5 and six work days in a row, the sixth counts
                    // 6, which is greater than 5, so it becomes a day off; the seventh day then
                    // counts from zero, because the sixth is now off.
                    int consecutiveWork = CountConsecutiveWorkDays(
                      baseline, day, countWorkDays: true,
                      minDate: activeParams.StartDate.Date,
                      employeeVacations: employeeVacations);

                    if (consecutiveWork > activeParams.MaxConsecutiveWorkDays)
                    {
                        var offSchedule = BuildScheduleForDay(idEmployee, day, AppIdentifiers.idSchedules);
                        baseline[day] = offSchedule;
                        SaveConsecutiveDaysChange(aiByDate, day, AppIdentifiers.idSchedules, idEmployee);
                        continue;
                    }
                }

                // Min rest days (max consecutive off days) rule
                if (!schedule.EmployeeHasSchedule && activeParams.MaxConsecutiveOffDays > 0 && IsDayAllowed(activeParams.AllowedDays, day, false))
                {
                    int consecutiveOff = CountConsecutiveWorkDays(
                      baseline, day, countWorkDays: false,
                      minDate: activeParams.StartDate.Date,
                      employeeVacations: employeeVacations);

                    if (consecutiveOff > activeParams.MaxConsecutiveOffDays)
                    {
                        // Find the last scheduled work day and reuse its schedule
                        var lastWorkSchedule = FindLastWorkSchedule(baseline, day, aiAllowedAll, employeeVacations);
                        // The replacement day reuses the id returned by FindLastWorkSchedule,
                        // which may be the fallback or the default id, so the rebuilt day can
                        // still be a day off.
                        var workSchedule = BuildScheduleForDay(idEmployee, day, lastWorkSchedule);
                        baseline[day] = workSchedule;
                        SaveConsecutiveDaysChange(aiByDate, day, lastWorkSchedule, idEmployee);
                    }
                }
            }
        }


        /// <summary>
        /// Records a rule-driven schedule change for one day in the AiScheduleDto entries and in
        /// the aiByDate lookup. The id is normalized first so the comparison and the stored value
        /// use the same form.
        /// </summary>
        private void SaveConsecutiveDaysChange(
          Dictionary<DateTime, AiScheduleDto> aiByDate,
          DateTime day, Guid newScheduleId, Guid idEmployee)
        {
            newScheduleId = NormalizeAiScheduleId(newScheduleId);

            if (aiByDate.TryGetValue(day, out AiScheduleDto existing))
            {
                // Existing manual entries are never overwritten, and an unchanged id causes no
                // update.
                if (!existing.IsManual && existing.IdSchedule != newScheduleId)
                {
                    existing.IdSchedule = newScheduleId;
                    existing.UpdatedAt = DateTime.Now;
                    _logic.CrudService.Update(existing);
                }
            }
            else
            {
                var newEntry = new AiScheduleDto
                {
                    IdEmployee = idEmployee,
                    Date = day,
                    IdSchedule = newScheduleId,
                    IsManual = false,
                    CreatedAt = DateTime.Now
                };
                // The new entry is also put in aiByDate, so a later call for the same day updates
                // it instead of adding a second one.
                _logic.CrudService.Add(newEntry);
                aiByDate[day] = newEntry;
            }
        }


        /// <summary>
        /// Counts how many days in a row, going back from fromDay and including it, are work days
        /// (countWorkDays true) or off days (false). The walk stops at minDate, at the first day
        /// missing from baseline, at a vacation day, or at a day of the other kind; if fromDay
        /// itself is of the other kind the result is 0. Work, work, off, work, work ending on
        /// fromDay gives 2 for work days.
        /// </summary>
        internal int CountConsecutiveWorkDays(
          Dictionary<DateTime, ScheduleDto> baseline,
          DateTime fromDay, bool countWorkDays, DateTime minDate, List<VacationDto> employeeVacations = null)
        {
            int count = 0;
            DateTime currentDay = fromDay;
            while (currentDay >= minDate)
            {
                if (!baseline.TryGetValue(currentDay, out ScheduleDto schedule))
                {
                    break;
                }

                if (IsAiVacationDay(employeeVacations, currentDay))
                {
                    break;
                }

                bool hasSchedule = schedule.EmployeeHasSchedule;
                if (countWorkDays && hasSchedule || !countWorkDays && !hasSchedule)
                {
                    count++;
                    currentDay = currentDay.AddDays(-1);
                }

                else
                {
                    break;
                }
            }
            return count;
        }


        /// <summary>
        /// Returns the schedule id of the nearest earlier work day in baseline, skipping vacation
        /// days and days missing from baseline. If there is none, it returns the normalized id of
        /// the first aiAllowedAll entry, or the default id when that list is null or empty.
        /// </summary>
        private Guid FindLastWorkSchedule(
          Dictionary<DateTime, ScheduleDto> baseline,
          DateTime fromDay, List<AiEmployeeAllowedScheduleDto> aiAllowedAll, List<VacationDto> employeeVacations)
        {
            // Look backwards from fromDay for a work day
            DateTime checkDay = fromDay.AddDays(-1);
            // Keys.Min throws on an empty dictionary; when called from ApplyConsecutiveDaysRules,
            // baseline holds at least fromDay.
            DateTime minDate = baseline.Keys.Min();

            while (checkDay >= minDate)
            {
                if (IsAiVacationDay(employeeVacations, checkDay))
                {
                    checkDay = checkDay.AddDays(-1);
                    continue;
                }

                if (baseline.TryGetValue(checkDay, out ScheduleDto schedule) && schedule.EmployeeHasSchedule)
                {
                    return schedule.IdSchedules;
                }
                checkDay = checkDay.AddDays(-1);
            }
            // Fall back to AI allowed schedule
            if (aiAllowedAll != null && aiAllowedAll.Count > 0)
            {
                return NormalizeAiScheduleId(aiAllowedAll.First().IdSchedule);
            }

            return AppIdentifiers.idSchedules;
        }

 
        /// <summary>
        /// Adjusts each day's window against its neighbours, going through the days in list order
        /// and carrying the already adjusted previous schedule forward. A work day keeps its start
        /// when the day before is off; in every other overlap the later day starts one second after
        /// the previous end.
        /// </summary>
        private void ApplyOverlapRulesToAiSchedules(Dictionary<DateTime, ScheduleDto> baseline, List<DateTime> days)
        {
            ScheduleDto previousSchedule = null;
            for (int i = 0; i < days.Count; i++)
            {
                DateTime currentDay = days[i];
                if (!baseline.TryGetValue(currentDay, out ScheduleDto schedule))
                {
                    continue;
                }

                if (previousSchedule != null && schedule.StartOfDay < previousSchedule.EndOfDay)
                {
                    // When the previous day is off and this one is a work day, the overlap is kept
                    // and the work day's start is not moved.
                    if (previousSchedule.EmployeeHasSchedule || !schedule.EmployeeHasSchedule)
                    {
                        schedule.StartOfDay = previousSchedule.EndOfDay.AddSeconds(1);
                    }
                }

                // A start pushed past the end would give a negative window, so the end is raised
                // to the start, leaving a zero-length window.
                if (schedule.EndOfDay < schedule.StartOfDay)
                {
                    schedule.EndOfDay = schedule.StartOfDay;
                }

                // If day off, extend EndOfDay to overlap into next day
                if (!schedule.EmployeeHasSchedule && i < days.Count - 1)
                {
                    DateTime nextDay = days[i + 1];
                    if (baseline.TryGetValue(nextDay, out ScheduleDto nextSchedule) && nextSchedule.EmployeeHasSchedule)
                    {
                        // The off day is stretched to end one second before the next work day's
                        // window start, computed from that schedule's HourToChangeDay and
                        // StartPreviousDay the same way as in BuildScheduleForDay, not from its
                        // StartOfDay field.
                        schedule.EndOfDay = nextDay.Add(nextSchedule.HourToChangeDay.TimeOfDay).AddDays(nextSchedule.StartPreviousDay ? -1 : 0).AddSeconds(-1);

                        // Cap: if previous day is also off, trim to 24h (standard day off)
                        if (previousSchedule == null || !previousSchedule.EmployeeHasSchedule)
                        {
                            // Only an off day with no work day before it is trimmed. If the
                            // stretched window lasts 24 hours or more, its start is moved to
                            // 23:59:59 before the end, which is the length BuildScheduleForDay
                            // gives.
                            if ((schedule.EndOfDay - schedule.StartOfDay).TotalHours >= 24)
                            {
                                schedule.StartOfDay = schedule.EndOfDay.Add(-new TimeSpan(23, 59, 59));
                            }
                        }
                    }
                }

                previousSchedule = schedule;
            }
        }


        /// <summary>
        /// Loads all data needed to recalculate the given employees and builds one
        /// EmployeesWorkResumeInformation per employee, ordered by employee Number. Every list is
        /// read once for all employees and filtered per employee in memory.
        /// </summary>
        public List<EmployeesWorkResumeInformation> BuildEmployeesDataToWorkResume(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool recalcMovements)
        {
            List<EmployeesWorkResumeInformation> employeesInformationList = new List<EmployeesWorkResumeInformation>();
            try
            {
                // Data is read from 10 days before startDate up to the end-day value for the day
                // after endDate, so the schedules and records near the range edges are available
                // too.
                DateTime dateTag = startDate.Date.AddDays(-10);
                DateTime ReferenceEndDay = AppConstants.GetEndDay(endDate.AddDays(1));

                var employeeProfiles = _logic.ProfileRepository.GetEmployeeProfileSchedulesListDto(idEmployeesList, dateTag, ReferenceEndDay);
                var scheduleChangeList = _logic.CrudService.GetByFilters<ScheduleChangeDto>(new CrudFilter[] {
                    CrudFilter.In<Guid>("IdEmployee", idEmployeesList),
                    CrudFilter.Between("Date", dateTag, ReferenceEndDay),
                    CrudFilter.Equal("Status", 1)
                }, CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date"));
                var scheduleChangeRequestList = _logic.ScheduleChangeRepository.GetScheduleChangeRequestListDto(idEmployeesList, dateTag, ReferenceEndDay);
                var scaleList = _logic.CrudService.GetByFilters<ScaleDto>(new CrudFilter[] {
                    CrudFilter.In<Guid>("IdEmployees", idEmployeesList),
                    CrudFilter.Between("Date", dateTag, ReferenceEndDay)
                }, CrudOrderBy.Ascending("IdEmployees"), CrudOrderBy.Ascending("Date"));
                var employeesList = _logic.CrudService.GetByFilter<EmployeeDto>(CrudFilter.In<Guid>("idEmployees", idEmployeesList), CrudOrderBy.Ascending("Number"));
                var absenceList = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployeesList, dateTag, ReferenceEndDay, null, 0, Convert.ToInt32(_logic.Parameters.ParametersDto.AbsenceInNotApprove));
                var vacationList = _logic.VacationRepository.GetVacationListDto(idEmployeesList, dateTag, ReferenceEndDay, 1);
                var movementsList = _logic.MovementRepository.GetList(idEmployeesList, dateTag, ReferenceEndDay, true, false, 1);
                var workResumeList = _logic.CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[] {
                    CrudFilter.In<Guid>("IdEmployee", idEmployeesList),
                    CrudFilter.Between("Date", dateTag, ReferenceEndDay)
                }, CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date"));
                var employeeContingentList = _logic.EmployeeRepository.GetEmployeeContingentListDto(idEmployeesList);
                var aiAllowedAll = _logic.CrudService.GetByFilter<AiEmployeeAllowedScheduleDto>(CrudFilter.In<Guid>("IdEmployee", idEmployeesList), CrudOrderBy.Ascending("StartDate"));
                var aiParamsAll = _logic.CrudService.GetByFilter<AiEmployeeParameterDto>(CrudFilter.In<Guid>("IdEmployee", idEmployeesList), CrudOrderBy.Ascending("StartDate"));
                var aiScheduleAll = _logic.CrudService.GetByFilter<AiScheduleDto>(CrudFilter.In<Guid>("IdEmployee", idEmployeesList), CrudOrderBy.Ascending("IdEmployee"), CrudOrderBy.Ascending("Date"));


                foreach (var employee in employeesList)
                {
                    var employeeAbsencesList = absenceList.Where(x => x.Absence.IdEmployees == employee.IdEmployees).ToList();
                    var employeeVacationList = vacationList.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
                    var employeeParameters = GetEmployeeParametersDto(employee);
                    // The schedules dictionary is built from the shared lists and the employee's
                    // own absences and vacations, with recalcMovements and the requested range
                    // passed on.
                    var schedulesDictionary = GetSchedulesDictionary(employee.IdEmployees, dateTag, ReferenceEndDay, recalcMovements, employeeProfiles, employeeParameters, movementsList, scheduleChangeList, scaleList, employeeAbsencesList, employeeVacationList, scheduleChangeRequestList, aiAllowedAll, aiParamsAll, aiScheduleAll, true, startDate, endDate);

                    // If the same employee comes up again, only the schedules dictionary of the
                    // first entry is replaced and no second entry is added.
                    var previousInformation = employeesInformationList.FirstOrDefault(x => x.Employee.IdEmployees == employee.IdEmployees);
                    if (previousInformation != null)
                    {
                        previousInformation.SchedulesDictionary = schedulesDictionary;
                    }

                    else
                    {
                        employeesInformationList.Add(new EmployeesWorkResumeInformation()
                        {
                            Employee = employee,
                            SchedulesDictionary = schedulesDictionary,
                            EmployeeParameters = employeeParameters,
                            AbsencesList = employeeAbsencesList,
                            VacationsList = employeeVacationList,
                            MovementsList = movementsList.Where(x => x.IdEmployee == employee.IdEmployees).ToList(),
                            WorkResumesList = workResumeList.Where(x => x.IdEmployee == employee.IdEmployees).ToList(),
                            EmployeeContingentList = employeeContingentList.Where(x => x.IdEmployees == employee.IdEmployees).ToList(),
                        });
                    }
                }

                if (recalcMovements)
                {
                    // Movements are read again after every dictionary has been built, so each
                    // entry holds the movements as stored after GetSchedulesDictionary ran with
                    // recalcMovements, not the list loaded before the loop.
                    movementsList = _logic.MovementRepository.GetList(idEmployeesList, dateTag, ReferenceEndDay, true, false, 1);
                    foreach (var employeesWorkResumeInformation in employeesInformationList)
                    {
                        employeesWorkResumeInformation.MovementsList = movementsList.Where(x => x.IdEmployee == employeesWorkResumeInformation.Employee.IdEmployees).ToList();
                    }
                }
            }

            catch (Exception ex)
            {
                // The error is logged, and throw without an argument passes the same exception on
                // with its stack trace.
                AppLog.Log.Error("", ex);
                throw;
            }


            return employeesInformationList;
        }


        /// <summary>
        /// Looks up a schedule in the cached AuxiliarTables.Schedules list, falling back to the
        /// default id when scheduleId is empty or not found, and returns it through
        /// Conversions.DeepClone, because BuildScheduleForDay sets many fields on the result.
        /// </summary>
        private ScheduleDto GetSchedule(Guid scheduleId)
        {
            var schedule = scheduleId != Guid.Empty ?
            _logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == scheduleId) :
            _logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == AppIdentifiers.idSchedules);

            if (schedule == null)
            {
                schedule = _logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == AppIdentifiers.idSchedules);
            }

            return Conversions.DeepClone(schedule);
        }


        /// <summary>
        /// Builds the break list for a work schedule, placing each break inside the schedule's day
        /// window; a day without a schedule gets an empty list.
        /// </summary>
        private List<BreakDto> GetScheduleBreaks(ScheduleDto schedule)
        {
            List<BreakDto> scheduleBreaks = new List<BreakDto>();
            if (schedule.EmployeeHasSchedule)
            {
                scheduleBreaks = _logic.AuxiliarTables.Breaks.Where(x => x.IdSchedules == schedule.IdSchedules).ToList() ?? new List<BreakDto>();
                // The items are the BreakDto objects held in AuxiliarTables.Breaks, so their date
                // fields are overwritten on every call for the same schedule. BuildScheduleForDay
                // passes the schedule, with this list, through Conversions.DeepClone right after.
                foreach (var itemBreak in scheduleBreaks)
                {
                    itemBreak.EntryHourDate = DomainLogicHelper.CorrectDate(itemBreak.EntryHour, schedule.StartOfDay, schedule.EndOfDay);
                    itemBreak.ExitHourDate = DomainLogicHelper.CorrectDate(itemBreak.ExitHour, schedule.StartOfDay, schedule.EndOfDay);
                    itemBreak.StartEntryHourDate = itemBreak.EntryHourDate.Add(-itemBreak.StartEntryHour.TimeOfDay);
                    itemBreak.StopEntryHourDate = itemBreak.EntryHourDate.Add(itemBreak.StopEntryHour.TimeOfDay);
                    itemBreak.StartExitHourDate = itemBreak.ExitHourDate.Add(-itemBreak.StartExitHour.TimeOfDay);
                    itemBreak.StopExitHourDate = itemBreak.ExitHourDate.Add(itemBreak.StopExitHour.TimeOfDay);
                    // TsInterval is the span from break entry to break exit, while TsDuration
                    // comes from the break's own Duration setting.
                    itemBreak.TsInterval = (itemBreak.ExitHourDate - itemBreak.EntryHourDate);
                    itemBreak.TsDuration = itemBreak.Duration.TimeOfDay;

                }
            }

            return scheduleBreaks;
        }


        /// <summary>
        /// Builds a new EmployeeParameters wrapper on each call and returns the settings it reads
        /// for the employee.
        /// </summary>
        public EmployeeParameterSettings GetEmployeeParametersDto(EmployeeDto employee)
        {
            var employeeParameters = new EmployeeParameters(_logic);
            employeeParameters.GetEmployeeParameters(employee);
            return employeeParameters.EmployeeParametersDto;
        }


        /// <summary>
        /// The settings must be loaded into the wrapper before SaveEmployeeParameters writes them
        /// for the employee.
        /// </summary>
        public void SaveEmployeeParametersDto(EmployeeParameterSettings employeeParametersDto, EmployeeDto employee)
        {
            var employeeParameters = new EmployeeParameters(_logic);
            employeeParameters.LoadParameters(employeeParametersDto);
            employeeParameters.SaveEmployeeParameters(employee);
        }


        /// <summary>
        /// Settles the employee list and calls the list overload. An idEmployeesList passed in
        /// wins; otherwise the sources are tried in turn: the idEmployees column of dtEmployees,
        /// then the single id string, then selectedIdEmployees. Guid.Parse throws FormatException
        /// on a string that is not a Guid.
        /// </summary>
        public void RecalcData(DataTable dtEmployees, string idEmployees, DateTime startDate, DateTime endDate, bool recalcMovements, ArrayList selectedIdEmployees = null, List<Guid> idEmployeesList = null)
        {
            if (idEmployeesList == null)
            {
                idEmployeesList = new List<Guid>();
                if (dtEmployees != null)
                {
                    idEmployeesList = dtEmployees.AsEnumerable().Select(x => x.Field<Guid>("idEmployees")).ToList();
                }

                else if (!string.IsNullOrEmpty(idEmployees))
                {
                    idEmployeesList.Add(Guid.Parse(idEmployees));
                }

                else if (selectedIdEmployees.Count > 0)
                {
                    idEmployeesList = selectedIdEmployees.Cast<string>().Select(Guid.Parse).ToList();
                }
            }

            RecalcData(idEmployeesList, startDate, endDate, recalcMovements);
        }


        /// <summary>
        /// A single date is passed as both start and end; the list overload extends the end to the
        /// end of that day.
        /// </summary>
        public void RecalcData(Guid idEmployee, DateTime date, bool recalcMovements = false)
        {
            RecalcData(new List<Guid>() { idEmployee }, date, date, recalcMovements);
        }


        public void RecalcData(Guid idEmployee, DateTime startDate, DateTime endDate, bool recalcMovements)
        {
            RecalcData(new List<Guid>() { idEmployee }, startDate, endDate, recalcMovements);
        }


        public void RecalcData(List<Guid> idEmployeesList, DateTime date, bool recalcMovements = false)
        {
            RecalcData(idEmployeesList, date, date, recalcMovements);
        }


        /// <summary>
        /// Recalculates the employees' data over the range. An empty or null list returns before
        /// anything is deleted or loaded.
        /// </summary>
        public void RecalcData(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool recalcMovements)
        {
            try
            {
                if (idEmployeesList == null || idEmployeesList.Count == 0)
                {
                    return;
                }

                // Start is cut to midnight and end is moved to the end-day value from
                // AppConstants.GetEndDay, so a single date covers its whole day.
                startDate = startDate.Date;
                endDate = AppConstants.GetEndDay(endDate);

                // The work-city cache in AuxiliarTables is reloaded on every call before the data
                // is built.
                _logic.AuxiliarTables.EmployeeWorkCities = _logic.CrudService.GetAll<EmployeeWorkCityDto>(CrudOrderBy.Ascending("StartDate")).ToList();

                // Existing faults, extra hours and exceptions in the range are deleted before the
                // recalculation creates them again. If recalculating fails afterwards, they stay
                // deleted, and the error is logged and passed on to the caller.
                _logic.EmployeeRepository.DeleteSystemFaults(idEmployeesList, startDate, AppConstants.GetEndDay(endDate));
                _logic.EmployeeRepository.DeleteExtraHours(idEmployeesList, startDate, endDate);
                _logic.EmployeeRepository.DeleteExceptions(idEmployeesList, startDate, endDate);


                // Employees are recalculated one after another; if one fails, the ones after it
                // are not reached, and the exception is logged and thrown again.
                var employeesInformationList = BuildEmployeesDataToWorkResume(idEmployeesList, startDate, endDate, recalcMovements);

                foreach (var employeeInformation in employeesInformationList)
                {
                    RecalcEmployeeData(employeeInformation, startDate, endDate);
                }
            }

            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
                throw;
            }
        }

        #endregion
    }
}
