/*
 * Reclassifies an employee's punches for one day and splits worked hours across calendar days.
 * RecalcMovements first, for employees limited to one, two or four moves a day, rewrites the
 * time/access flags of the stored punches in one SQL batch and removes the demoted punches from
 * the in-memory list. It then walks the remaining punches in order, assigning each an entry, exit,
 * break or task type and saving changes through CrudService.
 * ResolveAutomaticAnalyseMovimentTypeForNewMovement applies the same entry/exit alternation to one
 * new punch, using the stored punches since the schedule's start. TrySplitWorkedHoursByCalendarDay
 * pairs entries with exits, splits each interval by calendar day, groups the pieces per day and
 * scales them with ScaleCalendarDaySlices so they add up to the effective hours of the work
 * summary.
 */
using ClosedXML.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Services;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;

namespace track.application.Logic
{
    public partial class Core
    {

        /// <summary>
        /// Adds hours (and, when it has positive length, the start–end interval) to the allocation
        /// for the date part of day, creating it if needed. Repeated calls for the same date
        /// accumulate into one entry instead of adding duplicates. Nothing is removed or reordered,
        /// so entries stay in the order their dates were first seen.
        /// </summary>
        private static void AddCalendarDayAllocation(List<CalendarDayExtraAllocation> allocations, DateTime day, decimal hours, DateTime start, DateTime end)
        {
            // The date part of day is compared, so two calls at 09:00 and 23:00 on the same date
            // hit the same allocation; this is a linear search over the list.
            var allocation = allocations.FirstOrDefault(item => item.Day == day.Date);

            if (allocation == null)
            {
                allocation = new CalendarDayExtraAllocation
                {
                    Day = day.Date
                };

                allocations.Add(allocation);
            }

            // The total is rounded after every addition, not once at the end. For example, adding
            // 0.333 twice gives 0.33 after the first call and round(0.33 + 0.333) = 0.66 after the
            // second, not 0.67.
            allocation.Hours = Math.Round(allocation.Hours + hours, 2);

            // A zero or negative interval still adds its hours but records no interval, so
            // Intervals only ever holds ranges where end is after start.
            if (end > start)
            {
                allocation.Intervals.Add((start, end));
            }
        }

        /// <summary>
        /// Builds per-day slices of the worked hours when a day's work crosses midnight. It returns
        /// null, meaning no split, when the option is off, there are no movements, the work summary
        /// is missing, no entry/exit pair is closed, or every slice falls on processDate. Otherwise
        /// the result is ordered by day and its hours are scaled to the summary's effective total.
        /// </summary>
        private IReadOnlyList<CalendarDaySlice> TrySplitWorkedHoursByCalendarDay
        (
            List<MovementDto> movements,
            ScheduleDto schedule,
            WorkResumeDto workResume,
            DateTime processDate)
        {
            // All of these are plain "no split" cases; a null list is the signal for that,
            // distinct from the empty list ScaleCalendarDaySlices can return.
            if (!_logic.Parameters.ParametersDto.ClassifyExtraHoursByCalendarDay
                || movements == null
                || movements.Count == 0
                || workResume == null)
            {
                return null;
            }

            var slices = new List<CalendarDaySlice>();
            // Pairing state: insideInterval is true while an entry waits for its exit, and
            // firstEntryDate holds the date of that entry.
            DateTime? firstEntryDate = null;
            bool insideInterval = false;

            foreach (var item in movements)
            {
                // Ignored punches neither open nor close an interval.
                if (item.IgnoreMove)
                {
                    continue;
                }

                // The date used for pairing is the one returned after the seconds option and the
                // schedule checks are applied, not item.Date taken directly.
                var movementDate = CheckMovementParameters
                (
                    DomainLogicHelper.GetCorrectMovementDate
                    (
                        _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                        item
                    ),
                    schedule
                );

                // An entry always restarts the interval, so two entries in a row keep only the
                // later one: entry 08:00, entry 09:00, exit 12:00 yields a single 09:00–12:00
                // interval.
                if (DomainLogicHelper.IsEntryMovement(item.MovimentType, false))
                {
                    insideInterval = true;
                    firstEntryDate = movementDate;
                    continue;
                }

                // An exit without an open entry is skipped, and a final entry that never gets an
                // exit adds nothing.
                if (DomainLogicHelper.IsExitMovement(item.MovimentType, false) && insideInterval)
                {
                    insideInterval = false;
                    // firstEntryDate.Value cannot be empty here because insideInterval only
                    // becomes true on the same step that assigns it.
                    slices.AddRange(CalendarDayIntervalSplitter.Split(firstEntryDate.Value, movementDate));
                }
            }

            if (slices.Count == 0)
            {
                return null;
            }

            // Slices from several intervals on the same day are merged into one per day and
            // rounded to two decimals. Ordering by day matters because ScaleCalendarDaySlices
            // gives its rounding remainder to the last slice, which is then the latest day.
            var groupedSlices = slices
                .GroupBy(slice => slice.Day)
                .Select(group => new CalendarDaySlice(group.Key, Math.Round(group.Sum(slice => slice.Hours), 2)))
                .OrderBy(slice => slice.Day)
                .ToList();

            // If nothing falls outside processDate's date, the day was not crossed and no split is
            // needed. An interval 22:00–02:00 that starts on processDate gives two days and
            // continues below.
            if (groupedSlices.TrueForAll(slice => slice.Day == processDate.Date))
            {
                return null;
            }

            // The target total comes from the work summary's effective hours, not from the raw
            // pair sum, so the raw slices only provide each day's share of that total.
            var totalWorkedHours = Math.Round(Convert.ToDecimal(workResume.FullEfectiveWorkHoursTimeSpan.TotalHours), 2);

            return ScaleCalendarDaySlices(groupedSlices, totalWorkedHours);
        }

        /// <summary>
        /// Scales slices proportionally so their hours add up to total, with the last slice taking
        /// whatever rounding leaves over. A non-positive total yields an empty list. If the slices
        /// already sum to total, or their sum is not positive, the input list itself is returned
        /// unchanged.
        /// </summary>
        private static IReadOnlyList<CalendarDaySlice> ScaleCalendarDaySlices(List<CalendarDaySlice> slices, decimal total)
        {
            if (total <= 0)
            {
                return new List<CalendarDaySlice>();
            }

            decimal calendarTotal = slices.Sum(slice => slice.Hours);

            if (calendarTotal <= 0 || calendarTotal == total)
            {
                return slices;
            }

            var scaledSlices = new List<CalendarDaySlice>();
            decimal allocatedHours = 0;

            // Worked example: slices 2.00 and 6.00 (calendarTotal 8.00) with total 7.00 give
            // round(2 × 7 / 8) = 1.75 for the first slice. The last slice gets 7.00 − 1.75 = 5.25,
            // so the sum is exactly 7.00.
            for (int index = 0; index < slices.Count; index++)
            {
                decimal scaledHours;

                if (index == slices.Count - 1)
                {
                    // The last slice is computed as a remainder so rounding never makes the sum
                    // drift. For example, three slices of 1.00 scaled to 2.00 give 0.67, 0.67 and
                    // then 2.00 − 1.34 = 0.66.
                    scaledHours = Math.Round(total - allocatedHours, 2);
                }
                else
                {
                    scaledHours = Math.Round(slices[index].Hours * total / calendarTotal, 2);
                    allocatedHours += scaledHours;
                }

                // Slices that scale to zero or less are dropped, so the result can hold fewer days
                // than the input.
                if (scaledHours > 0)
                {
                    scaledSlices.Add(new CalendarDaySlice(slices[index].Day, scaledHours));
                }
            }

            return scaledSlices;
        }

        /// <summary>
        /// Adds up the hours of the slices whose Day satisfies matchesDay and rounds once at the
        /// end. An empty list, or no match, returns 0.
        /// </summary>
        private static decimal SumCalendarDaySlices(IReadOnlyList<CalendarDaySlice> slices, Func<DateTime, bool> matchesDay)
        {
            decimal total = 0;

            foreach (var slice in slices)
            {
                if (matchesDay(slice.Day))
                {
                    total += slice.Hours;
                }
            }

            return Math.Round(total, 2);
        }

        /// <summary>
        /// Chooses the type for a punch that is not yet stored. It looks at the latest stored
        /// non-task punch between the schedule's start of day and one second before movementDate.
        /// On a scheduled working day without a holiday or vacation, a regular schedule returns
        /// EntryWork for the first punch, ExitWork after an entry and EntryAfterBreak otherwise.
        /// Every other case simply alternates EntryWork and ExitWork.
        /// </summary>
        public Guid ResolveAutomaticAnalyseMovimentTypeForNewMovement
        (
            Guid idEmployees,
            DateTime movementDate,
            ScheduleDto schedule)
        {
            if (schedule == null)
            {
                // When no schedule is passed, it is resolved from the punch date, because
                // StartOfDay is needed for the query window below.
                schedule = GetScheduleFromMovementDate(idEmployees, movementDate);
            }

            var vacationsAndHolidays = VerifyHolidays(movementDate.Date, idEmployees.ToString());
            // Only the vacation flag is used; the day count from the out parameter is discarded.
            var isOnVacations = IsEmployeeOnVacations(idEmployees.ToString(), movementDate.Date, out int _);

            // The window ends one second before the new punch, so a stored punch at exactly
            // movementDate or later does not count as the previous one.
            var employeeMovementsAfterTheStartOfTheSchedule = _logic.MovementRepository.GetList
            (
                new List<Guid>() { idEmployees },
                schedule.StartOfDay,
                movementDate.AddSeconds(-1),
                true,
                false,
                0,
                false
            );

            // Task punches are left out so that starting or stopping a task does not break the
            // entry/exit alternation; after sorting by Date, the last item is the latest punch.
            var lastMovement = employeeMovementsAfterTheStartOfTheSchedule
                .Where(movement => !DomainLogicHelper.IsTaskMovement(movement.MovimentType))
                .OrderBy(movement => movement.Date)
                .ToList()
                .LastOrDefault();

            // No earlier non-task punch in the window means this is the first punch of the work
            // day.
            var isFirstEntryOnWorkDay = lastMovement == null;

            if (schedule.EmployeeHasSchedule && !vacationsAndHolidays && !isOnVacations)
            {
                if (isFirstEntryOnWorkDay)
                {
                    return AppIdentifiers.idMovimentsTypeEntryWork;
                }
                else if (schedule.Isento)
                {
                    // Under Isento only entry and exit alternate: after a non-entry comes
                    // EntryWork, after an entry comes ExitWork, and break types are never
                    // returned.
                    if (!DomainLogicHelper.IsEntryMovement(lastMovement.MovimentType, false))
                    {
                        return AppIdentifiers.idMovimentsTypeEntryWork;
                    }
                    else
                    {
                        return AppIdentifiers.idMovimentsTypeExitWork;
                    }
                }
                else
                {
                    // For a regular schedule, a punch after an entry is returned as ExitWork, not
                    // ExitForBreak, because it is not yet known whether more punches will follow.
                    // A punch after an exit is treated as a return from a break.
                    if (DomainLogicHelper.IsEntryMovement(lastMovement.MovimentType, false))
                    {
                        return AppIdentifiers.idMovimentsTypeExitWork;
                    }
                    else
                    {
                        return AppIdentifiers.idMovimentsTypeEntryAfterBreak;
                    }
                }
            }
            else
            {
                // Without a schedule, or on a holiday or vacation, the same plain entry/exit
                // alternation as Isento is used.
                if (isFirstEntryOnWorkDay)
                {
                    return AppIdentifiers.idMovimentsTypeEntryWork;
                }
                else
                {
                    if (!DomainLogicHelper.IsEntryMovement(lastMovement.MovimentType, false))
                    {
                        return AppIdentifiers.idMovimentsTypeEntryWork;
                    }
                    else
                    {
                        return AppIdentifiers.idMovimentsTypeExitWork;
                    }
                }
            }
        }

        /// <summary>
        /// Reclassifies the day's punches in two phases and changes movementsOfDay in place: items
        /// are removed, inserted, marked ignored and retyped. Phase one runs only for employees
        /// with OneMoveADay, TwoMovesADay or FourMovesADay and rewrites the time/access flags of
        /// the stored punches. Phase two walks the remaining list in order and saves each new type.
        /// Any exception is logged and not rethrown, and changes already made before it are not
        /// undone here.
        /// </summary>
        public void RecalcMovements
        (
            List<MovementDto> movementsOfDay,
            ScheduleDto schedule,
            DateTime dateDay,
            EmployeeParameterSettings employeeParameters,
            List<AbsenceWithReasonDto> employeeAbsences,
            List<VacationDto> employeeVacations
        )
        {
            try
            {
                if (employeeParameters != null)
                {
                    // Phase one applies only when one of the move-limit flags is set; otherwise
                    // the list is classified as it was passed in.
                    if (employeeParameters.OneMoveADay || employeeParameters.TwoMovesADay || employeeParameters.FourMovesADay)
                    {
                        // The punches are reloaded from the repository for the schedule's
                        // StartOfDay–EndOfDay window and sorted by date. This list, not
                        // movementsOfDay, decides which punches keep the time flag. It also reads
                        // schedule.IdEmployees, so schedule must not be null here.
                        var movementsList = _logic.MovementRepository
                            .GetList
                            (
                                new List<Guid>() { schedule.IdEmployees },
                                schedule.StartOfDay,
                                schedule.EndOfDay,
                                true,
                                false,
                                1,
                                false
                            )
                            .OrderBy(movi => movi.Date)
                            .ToList();
                        
                        if (movementsList != null && movementsList.Count > 0)
                        {
                            // All flag changes are collected into one SQL script, starting with
                            // the date format setting, and sent once by ExecuteCustom after the
                            // branch below.
                            var arrayOfMoves = new StringBuilder();
                            arrayOfMoves.AppendLine("SET DATEFORMAT ymd;");

                            //Se funcionário só pode fazer uma marcação por dia,
                            // a primeira marcação do dia vai ser transformada em marcação de tempo e o dia inteiro será calculado
                            if (employeeParameters.OneMoveADay)
                            {
                                // With OneMoveADay, index 0 becomes the single time movement and
                                // every other punch becomes an access movement. For example, four
                                // punches leave only the first as a time movement.
                                for (int i = 0; i < movementsList.Count; i++)
                                {
                                    //Coloca a primeira entrada do dia como marcação, ignora as outra marcações
                                    arrayOfMoves.AppendLine
                                    (
                                        $"UPDATE Moviments " +
                                        $"SET isTimeMoviment = '{(i == 0 ? 1 : 0)}', " +
                                        $"    isAccessMoviment = '{(i != 0 ? 1 : 0)}' " +
                                        $"WHERE idMoviments = '{movementsList[i].IdMoviments}'"
                                    );

                                    // Demoted punches are removed by id from movementsOfDay
                                    // because that list holds different objects than the
                                    // repository list; this keeps phase two from classifying them.
                                    if (i != 0)
                                    {
                                        //Ignora as marcações recriadas aqui no sistema
                                        movementsOfDay.RemoveAll(item => item.IdMoviments == movementsList[i].IdMoviments);
                                    }
                                }
                            }
                            //Se funcionário pode fazer duas marcações por dia e mais que eles já fizeram,
                            // a primeira e a última vão ser transformadas em marcações de Tempo e o dia inteiro vai ser calculado
                            else if (employeeParameters.TwoMovesADay)
                            {                                
                                // With TwoMovesADay, the first and last punches stay time
                                // movements and everything between becomes access. With one or two
                                // punches nothing is demoted, because each index is either first
                                // or last.
                                for (int i = 0; i < movementsList.Count; i++)
                                {
                                    //Coloca a primeira entrada e a ultima saída do dia como marcação, ignora as outras marcações
                                    arrayOfMoves.AppendLine
                                    (
                                        $"UPDATE Moviments " +
                                        $"SET isTimeMoviment = '{ (i == 0 || i == movementsList.Count -1 ? 1 : 0) }', " +
                                        $"    isAccessMoviment = '{ (i == 0 || i == movementsList.Count -1 ? 0 : 1) }' " +
                                        $"WHERE idMoviments = '{ movementsList[i].IdMoviments }'"
                                    );

                                    //Ygnora as marcações do meio
                                    if (i != 0 && i != movementsList.Count -1)
                                    {
                                        // Only middle punches are removed from movementsOfDay, for
                                        // the same reason as in the one-move case.
                                        movementsOfDay.RemoveAll(item => item.IdMoviments == movementsList[i].IdMoviments);
                                    }
                                }
                            }
                            //Se funcionário pode fazer apenas quatro marcações por dia,
                            // a primeira, a última e duas marcações de Intervalos serão transformadas em marcações de Tempo e o dia inteiro será calculado
                            else if (employeeParameters.FourMovesADay && movementsList.Count > 4 && schedule.EmployeeHasSchedule && schedule.BreaksList.Count > 0)
                            {
                                // The four-move rule needs more than four punches, a schedule and
                                // at least one break; otherwise control falls to the final else.
                                // This list collects the ids that stay time movements.
                                var moviesToIgnore = new List<Guid>();

                                // The first and last punches of the day are always kept.
                                moviesToIgnore.Add(movementsList[0].IdMoviments);
                                moviesToIgnore.Add(movementsList[movementsList.Count - 1].IdMoviments);

                                //Coloca a primeira entrada e a ultima saída do dia como marcação, ignora as outras marcações
                                arrayOfMoves.AppendLine
                                (
                                    $"UPDATE Moviments " +
                                    $"SET isTimeMoviment = '1', " +
                                    $"    isAccessMoviment = '0' " +
                                    $"WHERE idMoviments = '{ movementsList[0].IdMoviments }'"
                                );

                                arrayOfMoves.AppendLine
                                (
                                    $"UPDATE Moviments " +
                                    $"SET isTimeMoviment = '1', " +
                                    $"    isAccessMoviment = '0' " +
                                    $"WHERE idMoviments = '{ movementsList[movementsList.Count - 1].IdMoviments }'"
                                );
                                // For each break whose ProccessTimeAndMovs is false, every punch
                                // inside its window (same-day or next-day bounds, both inclusive)
                                // is also kept. The number kept is therefore not fixed at four; it
                                // is the first, the last and however many punches fall in those
                                // windows. A punch that is both first and inside a break gets two
                                // identical UPDATEs.
                                foreach (var breaks in schedule.BreaksList)
                                {
                                    //Ignora as marcações do intervalos que devem ajustar o ponto
                                    if (!breaks.ProccessTimeAndMovs)
                                    {
                                        var breaksToIgnore = movementsList
                                            .Where(movement => 
                                                (movement.Date >= breaks.StartOfBreak && movement.Date <= breaks.EndOfBreak) ||
                                                (movement.Date >= breaks.StartOfBreakNextDay && movement.Date <= breaks.EndOfBreakNextDay ) 
                                            )
                                            .ToList();

                                        foreach (var movement in breaksToIgnore)
                                        {
                                            moviesToIgnore.Add(movement.IdMoviments);
                                            
                                            arrayOfMoves.AppendLine
                                            (
                                                $"UPDATE Moviments " +
                                                $"SET isTimeMoviment = '1', " +
                                                $"    isAccessMoviment = '0' " +
                                                $"WHERE idMoviments = '{ movement.IdMoviments }'"
                                            );
                                        }
                                    }
                                }

                                // Every punch not collected above becomes an access movement and
                                // is removed from movementsOfDay.
                                for (int i = 0; i < movementsList.Count; i++)
                                {
                                    if (!moviesToIgnore.Contains(movementsList[i].IdMoviments))
                                    {
                                        arrayOfMoves.AppendLine
                                        (
                                            $"UPDATE Moviments " +
                                            $"SET isTimeMoviment = '0', " +
                                            $"    isAccessMoviment = '1' " +
                                            $"WHERE idMoviments = '{ movementsList[i].IdMoviments }'"
                                        );

                                        movementsOfDay.RemoveAll(item => item.IdMoviments == movementsList[i].IdMoviments);
                                    }
                                }
                            }
                            else
                            {
                                // This branch is reached only when FourMovesADay is set but its
                                // extra conditions fail (four or fewer punches, no schedule, or no
                                // breaks). Every punch is marked as a time movement, and
                                // movementsOfDay is left as it was.
                                for (int i = 0; i < movementsList.Count; i++)
                                {
                                    arrayOfMoves.AppendLine
                                    (
                                        $"UPDATE Moviments " +
                                        $"SET isTimeMoviment = '1', " +
                                        $"    isAccessMoviment = '0' " +
                                        $"WHERE idMoviments = '{ movementsList[i].IdMoviments }'"
                                    );
                                }
                            }

                            // The whole batch runs in a single call, so the stored flags change
                            // only after every statement has been built.
                            _logic.ExecuteCustom(arrayOfMoves.ToString());
                        }
                    }
                }

                //Faz as verificações apenas se existem movimentos no dia
                if (movementsOfDay != null && movementsOfDay.Count > 0)
                {
                    // The loop is index-based because the body inserts and removes items; each
                    // insert or removal at or before i adjusts i so the next pass lands on the
                    // punch after the current one.
                    for (int i = 0; i < movementsOfDay.Count; i++)
                    {
                        // The list is read in order, so this finds the latest entry or exit before
                        // the current punch, as already reclassified.
                        var lastEntryOrExitMovement = movementsOfDay.Take(i).Where(o => DomainLogicHelper.IsEntryOrExitMovement(o.MovimentType)).LastOrDefault();

                        // Computed from the list's size at the start of this pass, before any
                        // insertion or removal in the body.
                        var isLastMovementOfDay = i == movementsOfDay.Count - 1;
                        var movement = movementsOfDay[i];

                        // The parameter checks run for every punch, including manually classified
                        // ones.
                        CheckMovementsParametersDto(movementsOfDay, movement, schedule);

                        // Manually classified punches keep their type but still count as the
                        // previous entry or exit for later punches.
                        if (!movement.ManualyClassified)
                        {
                            var vacationsAndHolidays = VerifyHolidays(dateDay, movement.IdEmployee.ToString());

                            // A vacation matches when dateDay lies between StartDay and EndDay
                            // inclusive; employeeVacations must not be null.
                            var vacation = employeeVacations.FirstOrDefault(vac => vac.StartDay <= dateDay && vac.EndDay >= dateDay);

                            if(_logic.Parameters.ParametersDto.TimeMovementsClassifiedWithWorkCode && !DomainLogicHelper.IsWorkCodeMovement(movement.WorkCode)) // Utilizar o código de trabalho para classificar todos os movimentos Ponto como sendo de entrada ou saída.
                            {
                                // Work codes "1", "3", "5", "7" and "9" make the punch an entry
                                // work movement; any other work code makes it an exit work
                                // movement.
                                if (movement.WorkCode == "1" || movement.WorkCode == "3" || movement.WorkCode == "5" || movement.WorkCode == "7" || movement.WorkCode == "9")
                                {
                                    if (movement.MovimentType != AppIdentifiers.idMovimentsTypeEntryWork)
                                    {
                                        // The change is saved only when the type actually differs.
                                        // Setting ManualyClassified as well makes later
                                        // recalculations skip this punch.
                                        movement.MovimentType = AppIdentifiers.idMovimentsTypeEntryWork;

                                        movement.ManualyClassified = true; //para em caso de 100 movimentos, ele não atualizar 100x.
                                        _logic.CrudService.Update(movement);
                                    }
                                }
                                else
                                {
                                    if (movement.MovimentType != AppIdentifiers.idMovimentsTypeExitWork)
                                    {
                                        movement.MovimentType = AppIdentifiers.idMovimentsTypeExitWork;

                                        movement.ManualyClassified = true;
                                        _logic.CrudService.Update(movement);
                                    }
                                }
                            }
                            else
                            {
                                //Get Reason from Movement
                                var reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(tsx => tsx.Id == movement.IdReason);


                                // Task handling applies only to punches that have no reason and
                                // carry a task work code.
                                if (reason == null && DomainLogicHelper.IsWorkCodeMovement(movement.WorkCode))
                                {
                                    // The search covers the whole day list, not only the punches
                                    // before i.
                                    var lastTaskMovement = movementsOfDay.Where(task => DomainLogicHelper.IsTaskMovement(task.MovimentType)).LastOrDefault();

                                    if (lastTaskMovement == null)
                                    {
                                        //Task Start
                                        UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeTaskStart, schedule, employeeParameters, reason, employeeAbsences);
                                    }
                                    else
                                    {
                                        // True when this punch carries the same work code as the
                                        // latest task punch.
                                        var isLastTaskMovementTheSameAndIsNotExit = lastTaskMovement.WorkCode == movement.WorkCode;

                                        // Avaliar se deve adicionar um movimento EXIT_TO_EXTERIOR_WORK ou TASK_START em outro ponto
                                        var isLastTaskMovementExit = lastTaskMovement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork
                                            || lastTaskMovement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart;

                                        // For the same task, the punch stops it if the last task
                                        // punch was a TaskStart or an exit to exterior work, and
                                        // otherwise starts it. For example, TaskStart with code A
                                        // followed by a punch with code A gives TaskStop.
                                        if (isLastTaskMovementTheSameAndIsNotExit)
                                        {
                                            UpdateMovementsDto(
                                                movementsOfDay,
                                                movement,
                                                isLastTaskMovementExit ? AppIdentifiers.idMovimentsTypeTaskStop : AppIdentifiers.idMovimentsTypeTaskStart,
                                                schedule,
                                                employeeParameters,
                                                reason,
                                                employeeAbsences
                                            );

                                            //Caso este movimento seja diferente do movimento de terminar a tarefa, 
                                            // remove as marcações do dia que sejam da mesma tarefa se tiver sido marcado na intenção
                                            if(_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
                                            {
                                                // When TimeIgnoreTaskMovs is positive, automatic
                                                // punches with the same work code and the same type
                                                // as the current punch (after the update above) are
                                                // collected. Only if more than one is found are all
                                                // of them ignored, saved and removed; this can
                                                // include the current punch.
                                                var automaticMoviments = movementsOfDay
                                                    .Where(movi => movi.AutomaticMoviment &&
                                                        movi.WorkCode == lastTaskMovement.WorkCode &&
                                                        movi.MovimentType == movement.MovimentType)
                                                    .ToList();

                                                if (automaticMoviments != null && automaticMoviments.Count > 1)
                                                {
                                                    foreach (var movi in automaticMoviments)
                                                    {
                                                        movi.Ignored = true;
                                                        _logic.CrudService.Update(movi);

                                                        var moviIndex = movementsOfDay.IndexOf(movi);
                                                        // Removing an item at or before the current index
                                                        // shifts the current punch left, so i is
                                                        // decremented. Example: with i = 5, removing index 3
                                                        // gives i = 4, and the loop then moves to 5, the
                                                        // former index 6.
                                                        if (moviIndex >= 0 && moviIndex <= i)
                                                        {
                                                            i--;
                                                        }

                                                        movementsOfDay.Remove(movi);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A different work code while the last task is still
                                            // open closes it first.
                                            if (isLastTaskMovementExit)
                                            {
                                                // The closing stop is dated one second before the
                                                // new punch so it sorts just ahead of it.
                                                var dateStopLastTask = movement.Date.AddSeconds(-1);
                                                if (!_logic.Parameters.ParametersDto.AllowMultipleTasksSimultaneously)
                                                {
                                                    // Creates the closing TaskStop with Computer as
                                                    // source and the previous task's work code. It is
                                                    // skipped when several tasks may run at once.
                                                    var addedMovement = AddMovementDto
                                                    (
                                                        dateStopLastTask,
                                                        movement.IdEmployee,
                                                        MovementSource.Computer,
                                                        AppIdentifiers.idMovimentsTypeTaskStop,
                                                        null,
                                                        "",
                                                        false,
                                                        false,
                                                        "",
                                                        null,
                                                        lastTaskMovement.WorkCode,
                                                        1,
                                                        null,
                                                        "",
                                                        0,
                                                        0,
                                                        0,
                                                        0,
                                                        true,
                                                        "",
                                                        null,
                                                        null,
                                                        -1,
                                                        true,
                                                        false,
                                                        true,
                                                        -1,
                                                        "",
                                                        "",
                                                        "",
                                                        "",
                                                        "",
                                                        false,
                                                        "",
                                                        false,
                                                        null,
                                                        false,
                                                        false,
                                                        null,
                                                        false
                                                    );

                                                    if (addedMovement.Success)
                                                    {
                                                        // Inserting at i places the stop just before the
                                                        // current punch. The i++ keeps i on the current
                                                        // punch: for example, the current punch at 3 moves
                                                        // to 4 and i becomes 4.
                                                        movementsOfDay.Insert(i, addedMovement.Data);
                                                        i++;
                                                    }
                                                }
                                        
                                                //Caso este movimento seja diferente do movimento de terminar a tarefa, remove as marcações do dia que sejam da mesma tarefa se tiver sido marcado na intenção
                                                if(_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
                                                {
                                                    // When TimeIgnoreTaskMovs is positive and more than
                                                    // one automatic task punch carries the previous
                                                    // task's code, all of them are ignored, saved and
                                                    // removed. The index is adjusted as in the same-task
                                                    // case.
                                                    var lastTaskMovements = movementsOfDay
                                                        .Where(movi => movi.AutomaticMoviment &&
                                                            movi.WorkCode == lastTaskMovement.WorkCode &&
                                                            DomainLogicHelper.IsTaskMovement(movi.MovimentType))
                                                        .ToList();

                                                    if (lastTaskMovements != null && lastTaskMovements.Count > 1)
                                                    {
                                                        foreach (var movi in lastTaskMovements)
                                                        {
                                                            movi.Ignored = true;
                                                            _logic.CrudService.Update(movi);

                                                            var moviIndex = movementsOfDay.IndexOf(movi);
                                                            if (moviIndex >= 0 && moviIndex <= i)
                                                            {
                                                                i--;
                                                            }

                                                            movementsOfDay.Remove(movi);
                                                        }
                                                    }
                                                }
                                            }

                                            // A punch with a new work code is always turned into
                                            // TaskStart directly, without UpdateMovementsDto, and
                                            // saved only when its type differs. This also runs
                                            // when the previous task was not open.
                                            if (movement.MovimentType != AppIdentifiers.idMovimentsTypeTaskStart)
                                            {
                                                movement.MovimentType = AppIdentifiers.idMovimentsTypeTaskStart;
                                                _logic.CrudService.Update(movement);
                                            }
                                        }
                                    }
                                }
                                else if(_logic.Parameters.ParametersDto.AutomaticAnalyseMovs)
                                {
                                    // This branch runs only when the punch has a reason or no task
                                    // code, and AutomaticAnalyseMovs is on; otherwise the punch
                                    // keeps its type. These are the scheduled working-day
                                    // conditions: a schedule, no covering vacation and no holiday.
                                    if (schedule.EmployeeHasSchedule && vacation == null && !vacationsAndHolidays)
                                    {
                                        // No earlier entry or exit in the list means this is the
                                        // day's first one.
                                        if (lastEntryOrExitMovement == null)
                                        {
                                            UpdateMovementsDto //Primeiro movimento do dia
                                            (
                                                movementsOfDay,
                                                movement,
                                                AppIdentifiers.idMovimentsTypeEntryWork,
                                                schedule,
                                                employeeParameters,
                                                reason,
                                                employeeAbsences
                                            );
                                        }
                                        else if (schedule.Isento)
                                        {
                                            // Under Isento the types only alternate between entry
                                            // and exit work, never break types.
                                            if (DomainLogicHelper.IsEntryMovement(lastEntryOrExitMovement.MovimentType, false))
                                            {
                                                UpdateMovementsDto //Entrada para isento
                                                (
                                                    movementsOfDay,
                                                    movement,
                                                    AppIdentifiers.idMovimentsTypeExitWork,
                                                    schedule,
                                                    employeeParameters,
                                                    reason,
                                                    employeeAbsences
                                                );
                                            }
                                            else
                                            {
                                                UpdateMovementsDto //Saída para Isento
                                                (
                                                    movementsOfDay,
                                                    movement,
                                                    AppIdentifiers.idMovimentsTypeEntryWork,
                                                    schedule,
                                                    employeeParameters,
                                                    reason,
                                                    employeeAbsences
                                                );
                                            }
                                        }
                                        else
                                        {
                                            // For a regular schedule, a punch after an entry is a
                                            // break exit unless it is the last one of the day. For
                                            // example, 08:00, 12:00, 13:00, 17:00 become
                                            // EntryWork, ExitForBreak, EntryAfterBreak, ExitWork.
                                            if (DomainLogicHelper.IsEntryMovement(lastEntryOrExitMovement.MovimentType, false))
                                            {
                                                UpdateMovementsDto //Saída para intervalo
                                                (
                                                    movementsOfDay,
                                                    movement,
                                                    isLastMovementOfDay ? 
                                                        AppIdentifiers.idMovimentsTypeExitWork : 
                                                        AppIdentifiers.idMovimentsTypeExitForBreak,
                                                    schedule,
                                                    employeeParameters,
                                                    reason,
                                                    employeeAbsences
                                                );
                                            }
                                            else
                                            {
                                                // A punch after an exit is classified as a return
                                                // from a break.
                                                UpdateMovementsDto //Entrada após intervalo
                                                (
                                                    movementsOfDay,
                                                    movement,
                                                    i == 0 ? AppIdentifiers.idMovimentsTypeEntryWork : AppIdentifiers.idMovimentsTypeEntryAfterBreak,
                                                    schedule,
                                                    employeeParameters,
                                                    reason,
                                                    employeeAbsences
                                                );
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a schedule, or on a vacation or holiday, punches
                                        // only alternate between entry and exit work, starting
                                        // with an entry.
                                        if (lastEntryOrExitMovement == null)
                                        {
                                            UpdateMovementsDto //Primeiro movimento do dia
                                            (
                                                movementsOfDay,
                                                movement,
                                                AppIdentifiers.idMovimentsTypeEntryWork,
                                                schedule,
                                                employeeParameters,
                                                reason,
                                                employeeAbsences
                                            );
                                        }
                                        else
                                        {
                                            if (DomainLogicHelper.IsEntryMovement(lastEntryOrExitMovement.MovimentType, false))
                                            {
                                                UpdateMovementsDto //Entrada para isento
                                                (
                                                    movementsOfDay,
                                                    movement,
                                                    AppIdentifiers.idMovimentsTypeExitWork,
                                                    schedule,
                                                    employeeParameters,
                                                    reason,
                                                    employeeAbsences
                                                );
                                            }
                                            else
                                            {
                                                UpdateMovementsDto //Saida para Isento
                                                (
                                                    movementsOfDay,
                                                    movement,
                                                    AppIdentifiers.idMovimentsTypeEntryWork,
                                                    schedule,
                                                    employeeParameters,
                                                    reason,
                                                    employeeAbsences
                                                );
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller gets no failure signal, and the list
                // may be left partly reclassified.
                AppLog.Log.Error("", ex);
            }
        }
    }
}
