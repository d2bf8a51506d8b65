/*
 * Builds a per-day schedule map for one employee over a date range. Any input list the caller
 * leaves null is loaded through the logic context. Base schedules come first, and AI schedule
 * records then overwrite them day by day. In recalculation mode the AI choice is rebuilt from
 * parameters, allowed schedules, vacations and past movements, and otherwise saved AI choices are
 * replayed. Overlap rules then run on the AI-affected days, and the day's movements may optionally
 * be recalculated and auto-closed against the final schedule.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Attributes;
using track.domain.Entities;
using track.infrastructure.licensing.Models;
using System.Diagnostics.Contracts;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Single source for data access (CRUD service, repositories) and application parameters;
        /// every load in this class goes through it.
        /// </summary>
        private readonly ILogicContext _logic;
        private int idCoreSchedulesCount;
        public Core(ILogicContext logic)
        {
            _logic = logic;
        }

        public bool IgnoredRecalc { get; set; }

        /// <summary>
        /// Callers can pass preloaded lists shared across many employees, because each list is
        /// filtered by idEmployees before use. A null list is fetched for this employee only. The
        /// returned map is keyed by date with time of day stripped, and the AI steps overwrite
        /// entries from the base map.
        /// </summary>
        public Dictionary<DateTime, ScheduleDto> GetSchedulesDictionary(Guid idEmployees,
            DateTime startDate, DateTime endDate, bool recalcMovements = false, 
            List<EmployeeProfileSchedulesDto>? employeesProfilesSchedules = null, 
            EmployeeParameterSettings? employeeParameters = null, List<MovementDto>? movements = null,
            List<ScheduleChangeDto>? scheduleChanges = null, List<ScaleDto>? scales = null, 
            List<AbsenceWithReasonDto>? employeeAbsences = null, List<VacationDto>? employeeVacations = null, 
            List<ScheduleChangeRequestDto>? scheduleChangeRequests = null, List<AiEmployeeAllowedScheduleDto>? aiEmployeeAllowedSchedule = null, 
            List<AiEmployeeParameterDto>? aiEmployeeParameter = null, List<AiScheduleDto>? aiScheduleDto = null, bool recalcAi = false, DateTime? realStartDate = null, DateTime? realEndDate = null)
        {
            // The repository and CRUD filters take id collections, so the single employee is
            // wrapped in a one-element list.
            var employeeIds = new List<Guid> { idEmployees };
            // AI schedule records are loaded with no date filter, so aiByDay may hold dates
            // outside the range; later steps either iterate only the range days or check the
            // bounds explicitly.
            if (aiScheduleDto == null)
                aiScheduleDto = _logic.CrudService.GetByFilter<AiScheduleDto>(
                    CrudFilter.In(nameof(AiScheduleDto.IdEmployee), employeeIds),
                    CrudOrderBy.Ascending(nameof(AiScheduleDto.IdEmployee)),
                    CrudOrderBy.Ascending(nameof(AiScheduleDto.Date)));

            // 1. Base schedules (profile + scale + AI)
            if (employeesProfilesSchedules == null)
                employeesProfilesSchedules = _logic.ProfileRepository.GetEmployeeProfileSchedulesListDto(employeeIds, startDate, endDate);
            // Only schedule changes with Status 1 are loaded; other statuses never reach the base
            // map.
            if (scheduleChanges == null)
                scheduleChanges = _logic.CrudService.GetByFilters<ScheduleChangeDto>(
                    new[]
                    {
                        CrudFilter.In(nameof(ScheduleChangeDto.IdEmployee), employeeIds),
                        CrudFilter.Between(nameof(ScheduleChangeDto.Date), startDate, endDate),
                        CrudFilter.Equal(nameof(ScheduleChangeDto.Status), 1)
                    },
                    CrudOrderBy.Ascending(nameof(ScheduleChangeDto.IdEmployee)),
                    CrudOrderBy.Ascending(nameof(ScheduleChangeDto.Date)));
            if (scheduleChangeRequests == null)
                scheduleChangeRequests = _logic.ScheduleChangeRepository.GetScheduleChangeRequestListDto(employeeIds,
                    startDate, endDate);
            if (scales == null)
                scales = _logic.CrudService.GetByFilters<ScaleDto>(
                    new[]
                    {
                        CrudFilter.In(nameof(ScaleDto.IdEmployees), employeeIds),
                        CrudFilter.Between(nameof(ScaleDto.Date), startDate, endDate)
                    },
                    CrudOrderBy.Ascending(nameof(ScaleDto.IdEmployees)),
                    CrudOrderBy.Ascending(nameof(ScaleDto.Date)));

            // The base map is complete before any AI step, so a day the AI logic skips keeps its
            // base schedule.
            var dict = BuildNormalSchedulesDictionary(idEmployees, startDate, endDate,
                employeesProfilesSchedules, scheduleChanges, scheduleChangeRequests, scales, movements);

            // Override with AI schedules (per-day per-employee)
            var days = Enumerable.Range(0, (endDate.Date - startDate.Date).Days + 1)
                .Select(d => startDate.Date.AddDays(d));

            // Duplicate AI records for the same date collapse to the first one in list order, so
            // only one saved choice per day is seen.
            var aiByDay = aiScheduleDto
                .Where(a => a.IdEmployee == idEmployees)
                .GroupBy(a => a.Date.Date)
                .ToDictionary(g => g.Key, g => g.First());

            // Recalculation mode rebuilds the AI choice for every range day; the plain branch only
            // replays saved choices.
            if (recalcAi)
            {
                if (movements == null)
                    movements = _logic.MovementRepository.GetList(employeeIds, startDate, endDate, true, false,
                        1);
                if (aiEmployeeAllowedSchedule == null)
                    aiEmployeeAllowedSchedule = _logic.CrudService.GetByFilter<AiEmployeeAllowedScheduleDto>(
                        CrudFilter.In(nameof(AiEmployeeAllowedScheduleDto.IdEmployee), employeeIds),
                        CrudOrderBy.Ascending(nameof(AiEmployeeAllowedScheduleDto.StartDate)));
                if (aiEmployeeParameter == null)
                    aiEmployeeParameter = _logic.CrudService.GetByFilter<AiEmployeeParameterDto>(
                        CrudFilter.In(nameof(AiEmployeeParameterDto.IdEmployee), employeeIds),
                        CrudOrderBy.Ascending(nameof(AiEmployeeParameterDto.StartDate)));
                if (employeeVacations == null)
                    employeeVacations = _logic.VacationRepository.GetVacationListDto(employeeIds, startDate, endDate, 1);

                // Sorted by StartDate so GetActiveParameters and ApplyConsecutiveDaysRules see
                // periods in date order.
                var orderedParams = aiEmployeeParameter.Where(p => p.IdEmployee == idEmployees).OrderBy(p => p.StartDate).ToList();
                var allowed = aiEmployeeAllowedSchedule.Where(a => a.IdEmployee == idEmployees).ToList();
                // Only this employee's vacation entries (license type 7, IdMovementReason 2)
                var vacations = employeeVacations?.Where(v => v.IdEmployees == idEmployees && v.IdLicenseTypes == 7 && v.IdMovementReason == 2).ToList() ?? new List<VacationDto>();

                // With no parameter periods the recalculation does nothing and the base schedules
                // remain, though overlap rules still run if AI records exist.
                if (orderedParams.Count > 0)
                {
                    // Runs before the loop so the manual-day check below reads the repaired
                    // schedule ids.
                    HealEmptyAiScheduleIds(aiByDay);
                    // A new list of new objects, so the per-day removals below never shrink the
                    // caller's movements list.
                    var historicalMovements = movements?
                        .Select(m => new MovementDto(m))
                        .ToList();

                    // Checks per day run in a fixed order: manual choice, registered vacation,
                    // active parameters, allowed schedules, allowed weekday, then the scored
                    // choice.
                    foreach (var day in days)
                    {
                        // Se il giorno è marcato come manuale, usa lo schedule manuale
                        if (aiByDay.TryGetValue(day, out var existingAi) && existingAi.IsManual)
                        {
                            // A manual day keeps its saved schedule and does not call
                            // SaveConsecutiveDaysChange or prune movement history, unlike every
                            // other assigned day.
                            dict[day] = BuildScheduleForDay(idEmployees, day, existingAi.IdSchedule);
                            continue;
                        }
                        // Ferie già registrate nel sistema → usa quello schedule
                        if (IsAiVacationDay(vacations, day))
                        {
                            // A vacation day gets the base schedule taken from the allowed list
                            // rather than a scored choice.
                            var baseScheduleId = GetAiBaseScheduleId(allowed, day);
                            var vacationSchedule = BuildScheduleForDay(idEmployees, day, baseScheduleId);
                            dict[day] = vacationSchedule;
                            SaveConsecutiveDaysChange(aiByDay, day, NormalizeAiScheduleId(baseScheduleId), idEmployees);

                            // Se oggi è vacanza, rimuovi eventuali NFC di oggi dallo storico
                            if (historicalMovements != null)
                            {
                                // ToList takes a snapshot first, because removing from a list
                                // while enumerating it throws.
                                foreach (var m in historicalMovements.Where(m => m.Time.Date == day.Date).ToList())
                                    historicalMovements.Remove(m);
                            }
                            continue;
                        }

                        // Days outside every parameter period keep the base schedule and leave
                        // aiByDay untouched.
                        var p = GetActiveParameters(orderedParams, day);
                        if (p == null) continue;

                        var allowedIds = GetAllowedScheduleIdsForDate(allowed, day);
                        // Likewise, no allowed schedule on this date means no AI assignment for
                        // the day.
                        if (allowedIds.Count == 0) continue;

                        if (!IsDayAllowed(p.AllowedDays, day, VerifyHolidays(day, idEmployees)))
                        {
                            // A disallowed day is built with an empty schedule id, meaning rest,
                            // while aiByDay records AppIdentifiers.idSchedules for it.
                            var restSchedule = BuildScheduleForDay(idEmployees, day, Guid.Empty);
                            dict[day] = restSchedule;
                            SaveConsecutiveDaysChange(aiByDay, day, AppIdentifiers.idSchedules, idEmployees);

                            // Se oggi è riposo, rimuovi eventuali NFC di oggi dallo storico
                            if (historicalMovements != null)
                            {
                                foreach (var m in historicalMovements.Where(m => m.Time.Date == day.Date).ToList())
                                    historicalMovements.Remove(m);
                            }
                            continue;
                        }

                        // When this runs, the history no longer holds movements of earlier range
                        // days that were assigned by vacation, rest or a scored choice.
                        Guid chosenId = ChooseBestScheduleId(allowedIds, day, idEmployees, historicalMovements);
                        
                        // OVERRIDE: if still in a streak below min, prefer continuing with same schedule
                        if (chosenId == Guid.Empty)
                        {
                            // Example: MinConsecutiveWorkDays 3, streak so far 2, and yesterday's
                            // schedule allowed today; that schedule is reused instead of leaving
                            // the day empty.
                            var streakSoFar = GetStreakSoFar(dict, day, p.StartDate.Date, vacations);
                            if (streakSoFar > 0 && streakSoFar < p.MinConsecutiveWorkDays)
                            {
                                if (dict.TryGetValue(day.AddDays(-1), out var prevSched) && prevSched != null 
                                    && prevSched.EmployeeHasSchedule && allowedIds.Contains(prevSched.IdSchedules))
                                {
                                    chosenId = prevSched.IdSchedules;
                                }
                            }
                        }
                        
                        // The chosen id may still be empty here if no override applied.
                        var aiSchedule = BuildScheduleForDay(idEmployees, day, chosenId);
                        dict[day] = aiSchedule;

                        if (historicalMovements != null)
                        {
                            foreach (var m in historicalMovements.Where(m => m.Time.Date == day.Date).ToList())
                                historicalMovements.Remove(m);
                        }

                        // Ids are normalized before saving so the stored value matches the form
                        // used for allowed-id comparisons.
                        SaveConsecutiveDaysChange(aiByDay, day, NormalizeAiScheduleId(chosenId), idEmployees);
                    }

                    // Apply consecutive-day rules: min forces streak, max enforces rest
                    ApplyConsecutiveDaysRules(dict, days.ToList(), orderedParams, idEmployees, aiByDay, allowed, vacations);
                }
            }
            else if (aiByDay.Count > 0)
            {
                // Plain mode: no gating, just apply saved IdSchedule per day
                if (aiEmployeeParameter == null)
                    aiEmployeeParameter = _logic.CrudService.GetByFilter<AiEmployeeParameterDto>(
                        CrudFilter.In(nameof(AiEmployeeParameterDto.IdEmployee), employeeIds),
                        CrudOrderBy.Ascending(nameof(AiEmployeeParameterDto.StartDate)));
                
                // Replay mode needs parameters only to check that a saved day falls inside an
                // active period.
                var orderedParams = aiEmployeeParameter
                    .Where(p => p.IdEmployee == idEmployees)
                    .OrderBy(p => p.StartDate)
                    .ToList();
                
                foreach (var kvp in aiByDay)
                {
                    var p = GetActiveParameters(orderedParams, kvp.Key);
                    // The range check is needed because aiByDay holds saved records from any date;
                    // records outside the range or any parameter period are ignored.
                    if (p != null && kvp.Key >= startDate.Date && kvp.Key <= endDate.Date)
                    {
                        dict[kvp.Key] = BuildScheduleForDay(idEmployees, kvp.Key, kvp.Value.IdSchedule);
                    }
                }
            }

            // Apply overlap detection on AI schedules (post-processing)
            if (aiByDay.Count > 0)
                ApplyOverlapRulesToAiSchedules(dict, days.ToList());

            // Inserire chiusure giorno simmetriche per i movimenti AI
            if (recalcMovements && employeeParameters != null)
            {
                if (movements == null)
                    movements = _logic.MovementRepository.GetList(employeeIds, startDate, endDate, true, false,
                        1);
                // Without explicit real bounds, recalculation covers the same range as the
                // schedule query.
                if (realStartDate is null)
                {
                    realStartDate = startDate;
                    realEndDate = endDate;
                }
                foreach (var dt in Enumerable.Range(0, (realEndDate.Value.Date - realStartDate.Value.Date).Days + 1)
                        .Select(d => realStartDate.Value.Date.AddDays(d)))
                {
                    // Dates missing from the map, such as real-range days outside the query range,
                    // are skipped.
                    if (!dict.TryGetValue(dt, out var aiSchedule))
                        continue;
                    var thisDayMovements = movements
                        .Where(m => m.IdEmployee == idEmployees && m.Time.Date == dt.Date)
                        .OrderBy(m => m.Time)
                        .ToList();

                    if (thisDayMovements.Count > 0)
                    {
                        RecalcMovements(thisDayMovements, aiSchedule, dt, employeeParameters, employeeAbsences, employeeVacations);
                    }

                    // An odd count means an unpaired entry; the day is closed automatically only
                    // when the application parameter enables it.
                    if (_logic.Parameters.ParametersDto.AutomaticOutOnDayEnd && thisDayMovements.Count % 2 != 0)
                        AutomaticCloseDaysDto(idEmployees, thisDayMovements, aiSchedule, false);
                }
            }

            return dict;
        }

        /// <summary>
        /// Among periods covering the day (no EndDate means open-ended), the latest StartDate wins.
        /// Example: a period from 1 Jan with no end and one for 1–31 Mar; 10 Mar picks the March
        /// one, 2 Apr the January one.
        /// </summary>
        private AiEmployeeParameterDto? GetActiveParameters(List<AiEmployeeParameterDto> orderedParams, DateTime day)
            => orderedParams.Where(x => x.StartDate.Date <= day.Date && (!x.EndDate.HasValue || x.EndDate.Value.Date >= day.Date))
                .OrderByDescending(x => x.StartDate).FirstOrDefault();

        /// <summary>
        /// Ids are normalized and deduplicated across overlapping allowed periods; an empty result
        /// makes the caller skip the day.
        /// </summary>
        private List<Guid> GetAllowedScheduleIdsForDate(List<AiEmployeeAllowedScheduleDto> allowed, DateTime day)
            => allowed.Where(x => x.StartDate.Date <= day.Date && (!x.EndDate.HasValue || x.EndDate.Value.Date >= day.Date))
                .Select(x => NormalizeAiScheduleId(x.IdSchedule)).Distinct().ToList();
    }
}
