/*
 * Reclassifies and checks clocking movements for one employee, and supplies the movement, schedule
 * and hour-package lookups around them. UpdateMovement finds the stored movement for an employee
 * and instant and sets its type. It then settles the movement's approval against the schedule
 * window and breaks, records an absence for the gap between the schedule and the punch, and
 * decides whether the movement stays a time movement or becomes access-only.
 * CheckMovementsParameters runs after an approved movement to add an automatic start-of-attendance
 * movement and to close open tasks. GetMovimentsFromDate returns a day's non-task movements in
 * date order, and GetTotalPackageHours totals the hour package for the date's month. Each
 * CrudService update re-reads its record by id just before writing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Returns the id of the matched movement as text, or "-1" when the employee has no
        /// movement at that instant. The steps run in a fixed order: type, approval, absences, then
        /// time/access reclassification. Every later decision reads the snapshot taken right after
        /// the lookup, not the record as changed by earlier steps.
        /// </summary>
        public string UpdateMovement(DateTime movementDate, string idEmployees, Guid movementType, ScheduleDto schedule, ReasonDto reasonDto = null)
        {
            //Get MovementBy Employee And Date
            var movement = _logic.MovementRepository.GetByEmployeeAndDate(Guid.Parse(idEmployees), movementDate);
            if (movement == null)
            {
                // The sentinel is returned before anything is written, so a missing movement
                // leaves the data untouched.
                return "-1";
            }

            // These values are captured before any update. Because of that, the type change below
            // does not alter the approval level, flags or work code that later branches test. A
            // null work code becomes "", which the work-code test in the reclassification section
            // treats as one of its excluded values.
            string lastInsertMovementIdMoviments = movement.IdMoviments.ToString();
            string lastInsertMovementAproveLevel = movement.AprovmentLevel.ToString();
            string lastInsertMovementWorkCode = movement.WorkCode ?? "";
            bool lastInsertMovementManualLocked = movement.ManualyClassified;
            bool lastInsertMovementIsTimeMovement = movement.IsTimeMoviment;
            bool lastInsertMovementIsAccessMovement = movement.IsAccessMoviment;
            string lastInsertMovementInsertType = movement.InsertType.ToString();

            //Update
            MovementDto movementUpdate = _logic.CrudService.Get<MovementDto>(movement.IdMoviments);
            // Only the type is changed here. The approval and flag changes further down fetch the
            // record again by id, so they build on this write.
            if (movementUpdate != null)
            {
                movementUpdate.MovimentType = Guid.Parse(movementType.ToString());
                _logic.CrudService.Update(movementUpdate);
            }

            //Check Aprove Level
            if (lastInsertMovementAproveLevel == "0" && schedule.EmployeeHasSchedule == true)
            {
                //validar movId desta operacao
                bool movAproved = true; //aceitar

                // Starts from the global parameter. It is replaced by the employee-level value
                // when the employee is found in the cached AuxiliarTables.Employees list;
                // otherwise the global value stands.
                bool RequiredApprovalMovementsOutsideSchedule = _logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
                var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployees));
                if (employee != null)
                {
                    RequiredApprovalMovementsOutsideSchedule = GetEmployeeParametersDto(employee).RequiredApprovalMovementsOutsideSchedule;
                }

                // When approval is not required, or the schedule is marked Isento, Approved is not
                // written at all and keeps whatever value it already had.
                if (RequiredApprovalMovementsOutsideSchedule && !schedule.Isento)
                {
                    // Both bounds are inclusive. With a window of 08:00 to 18:00, a punch at 07:59
                    // or 18:01 is rejected, while one at exactly 08:00 or 18:00 passes on to the
                    // break check.
                    if (movementDate < schedule.StartEntryHourDate || movementDate > schedule.StopExitHourDate)
                    {
                        movAproved = false;
                    }
                    else if (movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || movementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        // A break punch is accepted if it falls inside any one break that is not
                        // ProccessTimeAndMovs. For breaks 10:00–10:15 and 13:00–14:00 and a punch
                        // at 13:30, the first break clears movAproved, the second sets breakValid,
                        // and the result is approved. With no qualifying breaks, movAproved stays
                        // true.
                        bool breakValid = false;
                        // Breaks are loaded only when the list is empty. They are stored back on
                        // the schedule object, so the caller's ScheduleDto keeps them.
                        if (schedule.BreaksList.Count == 0)
                            schedule.BreaksList = GetScheduleBreaks(schedule);
                        foreach (var _break in schedule.BreaksList)
                        {
                            // Breaks flagged ProccessTimeAndMovs take no part in the check,
                            // neither rejecting nor validating the punch.
                            if (!_break.ProccessTimeAndMovs)
                            {
                                if (movementDate < _break.StartEntryHourDate || movementDate > _break.StopExitHourDate)
                                {
                                    movAproved = false;
                                    continue;
                                }
                                breakValid = true;
                            }
                        }

                        if (breakValid && !movAproved)
                        {
                            movAproved = true;
                        }
                    }

                    // The record is fetched again so that the type written above is kept. Approved
                    // is written both when the result is true and when it is false.
                    movementUpdate = _logic.CrudService.Get<MovementDto>(Guid.Parse(lastInsertMovementIdMoviments));
                    if (movementUpdate != null)
                    {
                        movementUpdate.Approved = movAproved;
                        _logic.CrudService.Update(movementUpdate);
                    }
                }
            }

            //Check Absences
            if (DomainLogicHelper.IsWorkCodeMovement(lastInsertMovementWorkCode) && reasonDto != null && schedule.EmployeeHasSchedule)
            {
                // This part runs only when the snapshot work code passes IsWorkCodeMovement, a
                // reason was supplied, and the employee has a schedule. Entry punches fill the gap
                // before them and exit punches fill the gap after them.
                Guid idReasons = reasonDto.IdReasons;

                //Se o movimento for de entrada
                if (DomainLogicHelper.IsEntryMovement(movementType, false))
                {
                    //Adiciona Absencia desde de inicio do horario à hora de entrada
                    //verificar se já exite movimento de saída
                    var movements = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, schedule.StartOfDay, movementDate.AddSeconds(-1), false, false, 1, false);
                    // Looks only for non-task movements between the start of the day and one
                    // second before the punch. With a scheduled entry at 09:00, a first punch at
                    // 09:20 and nothing earlier, the window 09:00–09:20 becomes an absence with
                    // the given reason.
                    if (movements.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList().Count == 0 && movementDate > schedule.EntryHourDate)
                    {
                        //verificar se já existe ausência
                        var absenceListDto = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { Guid.Parse(idEmployees) },
                            schedule.EntryHourDate, movementDate, null, 0, 1, false);
                        // If the repository returns any absence for that range, nothing is added.
                        // This keeps a second absence from being created when the same punch is
                        // processed again.
                        if (absenceListDto == null || absenceListDto.Count == 0)
                        {
                            //Verificar contigentes
                            string resultAbsence = CheckReasonsContingent(idEmployees, "", idReasons.ToString(), schedule.EntryHourDate, movementDate, false, true, false, String.Empty);
                            // An empty result from the contingent check means the reason is
                            // allowed for this period. Any returned text stops the absence from
                            // being written.
                            if (resultAbsence == "")
                            {
                                ProcessAbsencesToDB(Guid.Parse(idEmployees), schedule.EntryHourDate,
                                    movementDate, idReasons, "", true, true, Guid.Empty, false, "", true, true,
                                    out _, "", "");
                            }
                        }
                    }
                }
                //Se o movimento é de saída
                else if (DomainLogicHelper.IsExitMovement(movementType, false))
                {
                    //Verificar se exixte movimento de entrada após a saída
                    var movements = _logic.MovementRepository.GetList(
                        new List<Guid> { Guid.Parse(idEmployees) }, movementDate.AddSeconds(1), schedule.EndOfDay, false, false, 1,
                        false);

                    //Caso não exista movimento de entrada adiciona ausencia até ao fim de horário
                    if (movements.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList().Count == 0 && movementDate < schedule.ExitHourDate)
                    {
                        //verificar se já tem ausência após o movimento de saída
                        var absenceListDto = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { Guid.Parse(idEmployees) },
                            movementDate, schedule.ExitHourDate, null, 0, 1, false);
                        // This mirrors the entry case after the punch. An exit at 16:30 with a
                        // scheduled exit at 18:00 and no later non-task movement up to the end of
                        // the day yields an absence from 16:30 to 18:00, unless one already exists
                        // or the contingent check fails.
                        if (absenceListDto == null || absenceListDto.Count == 0)
                        {
                            //Verificar contigentes
                            string resultAbsence = CheckReasonsContingent(idEmployees, "", idReasons.ToString(), movementDate,
                                schedule.ExitHourDate, false, true, false, String.Empty);

                            if (resultAbsence == "")
                            {
                                ProcessAbsencesToDB(Guid.Parse(idEmployees), movementDate,
                                    schedule.ExitHourDate, idReasons, "",
                                    true, true, Guid.Empty, false, "", true, true, out _, "",
                                    "");
                            }
                        }
                    }
                }
            }

            // Failures in the reclassification below are logged and swallowed. The method still
            // returns the movement id.
            try
            {
                // This stays 0 unless the third branch decides the punch is the first or last time
                // movement of the day.
                int newInsertType = 0;

                // The three branches are tried in order and only one runs. Each needs a movement
                // that is not manually classified and is flagged as both time and access. While
                // AccessTimeMovimentWithWorkCode is on, the later branches are never reached, even
                // when the work code is one of the excluded values.
                if ((lastInsertMovementManualLocked == false) && (lastInsertMovementIsTimeMovement == true) && (lastInsertMovementIsAccessMovement == true) && _logic.Parameters.ParametersDto.AccessTimeMovimentWithWorkCode)
                {
                    // Any work code other than "0", "1", "" or "-1" turns the movement into an
                    // access-only record: InsertType 0, not a time movement, type AccessAllowed.
                    if ((lastInsertMovementWorkCode != "0") && (lastInsertMovementWorkCode != "1") && (lastInsertMovementWorkCode != "") && (lastInsertMovementWorkCode != "-1"))
                    {
                        Guid idMovementForUpdate = Guid.Parse(lastInsertMovementIdMoviments);
                        MovementDto lastMovementUpdate = _logic.CrudService.Get<MovementDto>(idMovementForUpdate);
                        if (lastMovementUpdate != null)
                        {
                            lastMovementUpdate.InsertType = 0;
                            lastMovementUpdate.IsTimeMoviment = false;
                            lastMovementUpdate.IsAccessMoviment = true;
                            lastMovementUpdate.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                            _logic.CrudService.Update(lastMovementUpdate);
                        }
                    }
                }
                else if ((lastInsertMovementManualLocked == false) && (lastInsertMovementIsTimeMovement == true) && (lastInsertMovementIsAccessMovement == true) && (_logic.Parameters.ParametersDto.TimeBetweenAccessMovs > 0))
                {
                    // This applies only on exit punches when TimeBetweenAccessMovs is set in
                    // minutes. Any movement within that many minutes after the punch counts, on
                    // the same day or the next. With 5 minutes, an exit at 23:58 and a movement at
                    // 00:01 the next day, both become access-only, as does a movement at 23:59 the
                    // same day.
                    if (DomainLogicHelper.IsExitMovement(movementType, false))
                    {
                        //verificar se última entrada está dentro do intervalo configurado
                        var lastMovements = _logic.MovementRepository.GetList(
                            new List<Guid> { Guid.Parse(idEmployees) }, movementDate.AddSeconds(1), movementDate.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenAccessMovs), false, false, 1, false).ToList();

                        // The window starts one second after the punch, so the exit itself is not
                        // among these results.
                        if (lastMovements.Count > 0)
                        {
                            bool fixLastMove = false;
                            foreach (var last in lastMovements)
                            {
                                // Manually classified movements in the window are skipped. Only
                                // the first other one, in the order GetList returned them, is
                                // converted, and then the loop stops.
                                if (!last.ManualyClassified)
                                {
                                    fixLastMove = true;
                                    MovementDto lastMovementUpdate = _logic.CrudService.Get<MovementDto>(last.IdMoviments);
                                    if (lastMovementUpdate != null)
                                    {
                                        lastMovementUpdate.InsertType = 0;
                                        lastMovementUpdate.IsTimeMoviment = false;
                                        lastMovementUpdate.IsAccessMoviment = true;
                                        lastMovementUpdate.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                        _logic.CrudService.Update(lastMovementUpdate);
                                    }
                                    break;
                                }
                            }

                            // The exit itself is converted only when a follower was converted. If
                            // every movement in the window is manually classified, neither is
                            // changed.
                            if (fixLastMove)
                            {
                                Guid idMovementForUpdate = Guid.Parse(lastInsertMovementIdMoviments);
                                MovementDto lastMovementUpdate = _logic.CrudService.Get<MovementDto>(idMovementForUpdate);
                                if (lastMovementUpdate != null)
                                {
                                    lastMovementUpdate.InsertType = 0;
                                    lastMovementUpdate.IsTimeMoviment = false;
                                    lastMovementUpdate.IsAccessMoviment = true;
                                    lastMovementUpdate.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                    _logic.CrudService.Update(lastMovementUpdate);
                                }
                            }
                        }
                    }
                }
                else if (((lastInsertMovementInsertType == "1") || (lastInsertMovementAproveLevel == "0")) && (lastInsertMovementManualLocked == false) && (lastInsertMovementIsTimeMovement == true) && (lastInsertMovementIsAccessMovement == true))
                {
                    // This branch is reached when the snapshot InsertType is "1" or the approval
                    // level is "0". Its own errors are logged here, so they do not reach the outer
                    // handler.
                    try
                    {
                        if ((lastInsertMovementIsTimeMovement == true) && (lastInsertMovementIsAccessMovement == true))
                        {
                            // The default is access-only. The punch is promoted back to a time
                            // movement only if it is at or before the day's first non-task
                            // movement, at or after the last one, or the day has none.
                            lastInsertMovementIsTimeMovement = false;
                            var movs = _logic.MovementRepository.GetList(
                            new List<Guid> { Guid.Parse(idEmployees) }, schedule.StartOfDay, schedule.EndOfDay, false, false, 1, false);

                            // The range covers the whole scheduled day, so the stored punch itself
                            // can be among these movements. Task movements are left out before
                            // sorting by date.
                            var movsOrdered = movs.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).OrderBy(m => m.Date).ToList();
                            if (movsOrdered.Count > 0)
                            {
                                DateTime start = movsOrdered[0].Date;
                                DateTime end = movsOrdered[movsOrdered.Count - 1].Date;

                                // For movements at 08:00 (this punch), 12:00 and 17:00, the start
                                // is 08:00, equal to movementDate. The punch stays a time movement
                                // with InsertType 1, and the demotion below is skipped because
                                // movementDate equals start.
                                if (movementDate <= start)
                                {
                                    lastInsertMovementIsTimeMovement = true;
                                    newInsertType = 1;

                                    // When the earliest listed movement is at a different instant
                                    // than the punch, carries InsertType 1, and the day has more
                                    // than one instant, that movement is turned access-only. The
                                    // punch then replaces it as the day's opening time movement.
                                    if (movsOrdered[0].InsertType == 1 && start != end && movementDate != start)
                                    {
                                        Guid idMovementForUpdate = movsOrdered[0].IdMoviments;
                                        MovementDto lastMovementUpdateForced0 = _logic.CrudService.Get<MovementDto>(idMovementForUpdate);
                                        if (lastMovementUpdateForced0 != null)
                                        {
                                            lastMovementUpdateForced0.InsertType = 0;
                                            lastMovementUpdateForced0.IsTimeMoviment = false;
                                            lastMovementUpdateForced0.IsAccessMoviment = true;
                                            lastMovementUpdateForced0.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                            _logic.CrudService.Update(lastMovementUpdateForced0);
                                        }
                                    }
                                }
                                else if (movementDate >= end)
                                {
                                    // This mirrors the opening case for the day's closing
                                    // movement. When the day has a single instant equal to the
                                    // punch, the first branch has already matched and this one is
                                    // not reached.
                                    lastInsertMovementIsTimeMovement = true;
                                    newInsertType = 1;

                                    if (movsOrdered[movsOrdered.Count - 1].InsertType == 1 && start != end && movementDate != end)
                                    {
                                        Guid idMovementForUpdate = movsOrdered[movsOrdered.Count - 1].IdMoviments;
                                        MovementDto lastMovementUpdateForced0 =
                                            _logic.CrudService.Get<MovementDto>(idMovementForUpdate);
                                        if (lastMovementUpdateForced0 != null)
                                        {
                                            lastMovementUpdateForced0.InsertType = 0;
                                            lastMovementUpdateForced0.IsTimeMoviment = false;
                                            lastMovementUpdateForced0.IsAccessMoviment = true;
                                            lastMovementUpdateForced0.MovimentType =
                                                AppIdentifiers.idMovimentsTypeAccessAllowed;
                                            _logic.CrudService.Update(lastMovementUpdateForced0);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no non-task movements found for the day, the punch is kept
                                // as a time movement with InsertType 1.
                                lastInsertMovementIsTimeMovement = true;
                                newInsertType = 1;
                            }

                            // A punch strictly between the day's first and last movements ends
                            // here as access-only. Its type is replaced by AccessAllowed and
                            // InsertType stays 0.
                            if (lastInsertMovementIsTimeMovement == false)
                            {
                                movementType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                            }

                            Guid idMovementForUpdate2 = Guid.Parse(lastInsertMovementIdMoviments);
                            MovementDto lastMovementUpdateForced = _logic.CrudService.Get<MovementDto>(idMovementForUpdate2);
                            if (lastMovementUpdateForced != null)
                            {
                                // IsAccessMoviment is written from the snapshot, which is always
                                // true in this branch. The other three values come from the
                                // decision above.
                                lastMovementUpdateForced.InsertType = newInsertType;
                                lastMovementUpdateForced.IsTimeMoviment = lastInsertMovementIsTimeMovement;
                                lastMovementUpdateForced.IsAccessMoviment = lastInsertMovementIsAccessMovement;
                                lastMovementUpdateForced.MovimentType = movementType;
                                _logic.CrudService.Update(lastMovementUpdateForced);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        AppLog.Log.Error("", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
            // The id is returned even when the approval, absence or reclassification steps logged
            // an error.
            return lastInsertMovementIdMoviments;
        }
        /// <summary>
        /// Retorna todos os movimentos de um funcionário desde a data atual e até ao final do horário indicado
        /// </summary>
        public List<MovementDto> GetMovimentsFromDate(DateTime date, string idEmployees, bool needCheckSchedule, DateTime hourToChangeDaySchedule, DateTime start, DateTime stop, bool startPreviousDay, ref DataTable dtSchedule)
        {
            // The start and stop arguments are only a fallback range. They are replaced when a
            // schedule exists for the date. If anything throws, the list stays null and an empty
            // list is returned instead.
            List<MovementDto> movements = null;
            try
            {
                //Get Schedule
                var schedule = GetSchedulesDictionary(Guid.Parse(idEmployees), date.AddDays(-2), AppConstants.GetEndDay(date.AddDays(2)));
                if (schedule.ContainsKey(date.Date))
                {
                    // The schedule's day bounds override the passed range. Movements are then read
                    // from the start to the end of the scheduled day.
                    start = schedule[date.Date].StartOfDay;
                    stop = schedule[date.Date].EndOfDay;
                    // The day's schedule row (its columns' names), which the callers that check
                    // the schedule read back through dtSchedule.
                    var day = schedule[date.Date];
                    // The ref table is replaced only when the caller asks for a schedule check and
                    // the day has a schedule. Otherwise the caller's table is left as it was
                    // passed in.
                    if (needCheckSchedule && day.EmployeeHasSchedule)
                    {
                        dtSchedule = new DataTable();
                        foreach (var column in new[] { "entryHour", "exitHour", "startEntryHour", "stopExitHour" })
                            dtSchedule.Columns.Add(column, typeof(DateTime));
                        // The table holds one row with four DateTime values, in the same order as
                        // the columns added above.
                        dtSchedule.Rows.Add(day.EntryHour, day.ExitHour, day.StartEntryHour, day.StopExitHour);
                    }
                }

                var movementsList = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) },
                    start, stop, false, false, 1, false);
                // Task movements are dropped and the rest are sorted ascending by Date, so the
                // first and last items are the day's boundary movements.
                movements = movementsList.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).OrderBy(m => m.Date)
                    .ToList();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
            // Callers always get a list and never null, including when loading failed.
            return movements ?? new List<MovementDto>();
        }

        /// <summary>
        /// Does nothing for unapproved movements. Otherwise it runs two independent automations,
        /// each behind its own parameter. Errors are logged with the client id and are not
        /// rethrown.
        /// </summary>
        public void CheckMovementsParameters(string idEmployees, string workCode, DateTime date, string idDevices, string latitude, string longitude, ScheduleDto schedule, bool approved)
        {
            try
            {
                if (!approved)
                {
                    return;
                }

                //-----------------------------------
                //Start automatic asssiduity
                //-----------------------------------

                if (schedule == null)
                {
                    // A missing schedule is resolved from the movement date, so the day bounds
                    // used below always come from a schedule.
                    schedule = GetScheduleFromMovementDate(Guid.Parse(idEmployees), date);
                }
                //Buscar movimentos do funcionario

                List<MovementDto> movs = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) },
                    schedule.StartOfDay, schedule.EndOfDay, true, false, 1, false);


                //Verificar se existe automaticAssiduityStart
                if (_logic.Parameters.ParametersDto.AutomaticStartAssiduity && DomainLogicHelper.IsWorkCodeMovement(workCode))
                {
                    //Obter movimentos de trabalho
                    var movList = movs.Where(x => int.TryParse(x.WorkCode, out int intWorkCode) && intWorkCode >= -1 && intWorkCode <= 10 && x.Date >= schedule.StartOfDay && x.Date < date).ToList();
                    // Work movements here are those with an integer work code from -1 to 10 dated
                    // before this punch on the same scheduled day. If there are none and no
                    // attendance movements either, attendance starts automatically. For example, a
                    // first punch at 09:00 with work code 5 and nothing earlier adds an attendance
                    // start at 08:59:59.
                    if (movList != null && movList.Count == 0)
                    {
                        //Obter movimentos de assiduidade
                        var movListAssiduity = movs.Where(x => (!int.TryParse(x.WorkCode, out int intWorkCode) || intWorkCode > 10) && x.Date >= schedule.StartOfDay && x.Date < date).ToList();

                        //Se não existir movimentos de assiduidade então começar assiduidade
                        if (movListAssiduity != null && movListAssiduity.Count == 0)
                        {
                            // One second earlier places the generated movement just before the
                            // movement that triggered it.
                            DateTime dateMovement = date.AddSeconds(-1);

                            // The duplicate check keeps repeated processing of the same punch from
                            // inserting a second attendance start at that instant.
                            if (!IsDuplicatedMoviment(dateMovement, idEmployees, false))
                            {
                                //Iniciar assiduidade
                                AddMovementDto(dateMovement, Guid.Parse(idEmployees), MovementSource.WebLogin, null, null, "", false, true, "Inicio de assiduidade automático",
                                    null, "0",
                                    1, null, "", 0, Conversions.GetDouble(latitude, 0), Conversions.GetDouble(longitude, 0), 0,
                                    true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null);
                            }
                        }
                    }
                    else
                    {
                        // The list is not empty here, so the last work movement, in the order
                        // GetList returned them, exists. Attendance restarts only when that
                        // movement is an exit and no attendance movement lies between it and this
                        // punch.
                        MovementDto lastTrabMov = movList.LastOrDefault();

                        if (DomainLogicHelper.IsExitMovement(lastTrabMov.MovimentType, false))
                        {
                            DateTime lastMovimentDate = lastTrabMov.Date;

                            //Obter movimentos de assiduidade
                            var movListAssiduity = movs.Where(x => (!int.TryParse(x.WorkCode, out int intWorkCode) || intWorkCode > 10) && x.Date > lastMovimentDate && x.Date < date).ToList();

                            //Se não existir movimentos de assiduidade então começar assiduidade
                            if (movListAssiduity != null && movListAssiduity.Count == 0)
                            {
                                DateTime dateMovement = date.AddSeconds(-1);

                                if (!IsDuplicatedMoviment(dateMovement, idEmployees, false))
                                {
                                    //Iniciar assiduidade
                                    AddMovementDto(dateMovement, Guid.Parse(idEmployees), MovementSource.WebLogin, null, null, "", false, true, "Inicio de assiduidade automático",
                                        null, "0",
                                        1, null, "", 0, Conversions.GetDouble(latitude, 0), Conversions.GetDouble(longitude, 0), 0,
                                        true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null);
                                }
                            }
                        }
                    }
                }

                //---------------------------------------------------
                //Pausar tarefa automaticamente ao iniciar assiduidade
                //---------------------------------------------------

                if (_logic.Parameters.ParametersDto.AutomaticCloseTask)
                {
                    // Tasks are closed only for a non-work-code movement made on a device flagged
                    // as a time device.
                    if (!DomainLogicHelper.IsWorkCodeMovement(workCode))
                    {
                        var device = _logic.CrudService.Get<DeviceDto>(Guid.Parse(idDevices));
                        if (device != null && device.IsTimeDevice)
                        {
                            // This is the last movement before the punch in the returned order. A
                            // task start or exit to exterior work there gets a matching task stop
                            // with the same work code, one second before the punch.
                            MovementDto lastMov = movs.LastOrDefault(m => m.Date < date);
                            if (lastMov != null && DomainLogicHelper.IsWorkCodeMovement(lastMov.WorkCode))
                            {
                                if (lastMov.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart ||
                                    lastMov.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                                {
                                    //Terminar tarefas ativas
                                    //Inserir movimento de fim de tarefa
                                    AddMovementDto(date.AddSeconds(-1), Guid.Parse(idEmployees), MovementSource.WebLogin, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, "Fecho de tarefa automático com movimento de assiduidade",
                                        null, lastMov.WorkCode,
                                        1, null, "", 0, Conversions.GetDouble(latitude, 0), Conversions.GetDouble(longitude, 0), 0,
                                        true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null);
                                }
                            }

                            //Buscar movimentos de tarefa
                            List<TaskManagementEmployeeOrMachineMovementDto> onlyEmployeeTasks = _logic.CrudService.GetByFilters<TaskManagementEmployeeOrMachineMovementDto>(
                                new[] { CrudFilter.Equal("IdEmployeesThatStarted", Guid.Parse(idEmployees)), CrudFilter.Equal("Done", false) }).ToList();

                            // Open tasks are gathered twice, once as started by the employee and
                            // once as assigned to them. The Union and Distinct below mean a task
                            // found both ways is closed only once.
                            List<TaskManagementEmployeeOrMachineMovementDto> multipleEmployeeTasks = _logic.CrudService.GetByFilters<TaskManagementEmployeeOrMachineMovementDto>(
                                new[] { CrudFilter.Equal("IdEmployees", Guid.Parse(idEmployees)), CrudFilter.Equal("Done", false) }).ToList();

                            foreach (Guid idTaskManagementMovement in onlyEmployeeTasks.Select(x => x.IdTaskManagementEmployeesOrMachinesMovements).Union(
                                     multipleEmployeeTasks.Select(x => x.IdTaskManagementEmployeesOrMachinesMovements)).Distinct().ToList())
                            {
                                var taskMovement = _logic.CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(idTaskManagementMovement);
                                if (taskMovement != null)
                                {
                                    // Each open task ends one second before the punch, marked
                                    // done, not on break, and finished by this employee.
                                    taskMovement.EndDate = date.AddSeconds(-1);
                                    taskMovement.UpdatedAt = DateTime.Now;
                                    taskMovement.Done = true;
                                    taskMovement.IdEmployeesThatFinished = Guid.Parse(idEmployees);
                                    taskMovement.OnBreak = false;
                                    _logic.CrudService.Update(taskMovement);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Error
                string currentMethodName = MethodBase.GetCurrentMethod().Name;
                // The client id prefixes the message only when it is non-empty, followed by the
                // method name, the exception message and the stack trace.
                string message = (_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Error on " + currentMethodName + ": " + ex.Message + " | StackTrace: " + ex.StackTrace;
                AppLog.Log.Error(message, ex);
            }
        }

        /// <summary>
        /// The month runs from day 1 at 00:00:00 to one second before the next month. For a date in
        /// a 30-day month, that is day 1 00:00:00 to day 30 23:59:59. The employee's hour-package
        /// summaries for that range, together with the employee-level limits, feed
        /// GetTotalHourPackage, whose result is returned unchanged.
        /// </summary>
        public int GetTotalPackageHours(Guid idEmployee, DateTime date)
        {
            var employee = _logic.CrudService.Get<EmployeeDto>(idEmployee);
            var employeeParameters = GetEmployeeParametersDto(employee);

            DateTime start = new DateTime(date.Year, date.Month, 1);
            DateTime end = start.AddMonths(1).AddSeconds(-1);
            List<HourPackageResumeDto> hourPackageResumeList = _logic.HourPackageRepository.GetHourPackageResumeListDto(new List<Guid> { employee.IdEmployees }, start, end, false);

            int total = GetTotalHourPackage(employee, date, hourPackageResumeList, employeeParameters.HourPackageMaxMonthMinutes, employeeParameters.HourPackageMaxMonthPass, employeeParameters.HourPackageMaxQuarterPass, employeeParameters.HourPackageMaxMonthMinutesNegative,
                employeeParameters.HourPackageMaxYearMinutes, employeeParameters.HourPackageYearTransitionMinutes, employeeParameters.HourPackageMaxYearMinutesNegative);

            return total;
        }
    }
}
