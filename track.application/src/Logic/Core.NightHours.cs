using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Marca as horas extras dos resumos desse dia como não aprovadas
        /// </summary>
        public void DisapproveExtraHoursForEmployeeDate(Guid idEmployee, DateTime date)
        {
            // Nothing is touched unless the hour-package setting asks for auto-disapproval, so
            // this method does nothing when the setting is off.
            if (!_logic.Parameters.ParametersDto.HourPackageAutoDisapproveExtraHoursOnApprove)
                return;

            var dateBegin = date.Date;
            // The window runs from midnight to one second before the next midnight. Records
            // stamped in the last second, 23:59:59.x, fall outside the Between filter.
            var dateEnd = date.Date.AddDays(1).AddSeconds(-1); //teoricamente seria 23:59:59 se a data vier sem hora

            //busca os resumos do dia
            var resumes = _logic.CrudService.GetByFilters<WorkResumeDto>(new List<CrudFilter>() { CrudFilter.In("IdEmployee", new List<Guid>()
            {
            idEmployee}), CrudFilter.Between("Date", dateBegin, dateEnd)}, CrudOrderBy.Ascending("Date"));

            //se alguém tiver azelado as horas dele, já as marca como não aprovada
            if (resumes != null)
                foreach (var res in resumes)
                {
                    // The resume flag and its extra-hour details are both reset, so the day reads
                    // as not approved at either level. Only the resume goes through
                    // CrudService.Update; the details are changed by the repository call.
                    res.ExtraHoursAproved = false;
                    _logic.CrudService.Update<WorkResumeDto>(res);
                    _logic.WorkResumeRepository.DisapproveAllExtraHourDetailsForWorkResume(res.IdWorkResume);
                }
        }

        /// <summary>
        /// Calcula os períodos de trabalho noturno de um funcionário para um determinado dia, considerando os ajustes necessários para a jornada de trabalho.
        /// </summary>
        /// <param name="date">Data base para calcular os períodos.</param>
        /// <param name="employeeParameters">Parâmetros do funcionário, incluindo horários de início e fim do trabalho noturno.</param>
        /// <param name="schedule">Horários da jornada de trabalho que podem afetar os períodos de trabalho noturno.</param>
        /// <returns>Um array de DateTime contendo os dois períodos de trabalho noturno: [início do primeiro período, fim do primeiro período, início do segundo período, fim do segundo período].</returns>
        public DateTime[] CalculateNightWorkPeriods(DateTime date, EmployeeParameterSettings employeeParameters, ScheduleDto schedule)
        {
            // Função local para ajustar um horário, garantindo que ele esteja dentro dos limites do dia
            DateTime AdjustToDayBounds(DateTime time, DateTime startOfDay, DateTime endOfDay)
            {
                if (time < startOfDay)
                    return startOfDay;
                if (time > endOfDay)
                    return endOfDay;
                return time;
            }

            // Período 1: Da noite do dia anterior até o fim da jornada noturna do dia atual.
            DateTime nightStart1 = new DateTime(date.Year, date.Month, date.Day).Add(employeeParameters.ExtraHourNightShift.TimeOfDay).AddDays(-1);
            // The windows are always clamped to the schedule's StartOfDay..EndOfDay, so the night
            // time outside the schedule's day is never counted. A window lying wholly outside
            // collapses to a single bound, giving zero length.
            nightStart1 = AdjustToDayBounds(nightStart1, schedule.StartOfDay, schedule.EndOfDay);

            // Example, with a night shift of 22:00-05:00 on date D: period 1 is D-1 22:00 to D
            // 05:00 and period 2 is D 22:00 to D+1 05:00, both before clamping.
            DateTime nightEnd1 = new DateTime(date.Year, date.Month, date.Day).Add(employeeParameters.ExtraHourNightShiftEnd.TimeOfDay);
            nightEnd1 = AdjustToDayBounds(nightEnd1, schedule.StartOfDay, schedule.EndOfDay);

            // Período 2: Do início da jornada noturna do dia atual até o final da jornada noturna do dia seguinte.
            DateTime nightStart2 = new DateTime(date.Year, date.Month, date.Day).Add(employeeParameters.ExtraHourNightShift.TimeOfDay);
            // When the night shift starts before it ends, for example 00:00-05:00, start2 would
            // fall before end1 on the same day. Pushing it one day keeps period 2 after period 1.
            if (nightStart2 < nightEnd1)
                nightStart2 = nightStart2.AddDays(1);
            nightStart2 = AdjustToDayBounds(nightStart2, schedule.StartOfDay, schedule.EndOfDay);

            DateTime nightEnd2 = new DateTime(date.Year, date.Month, date.Day).Add(employeeParameters.ExtraHourNightShiftEnd.TimeOfDay).AddDays(1);
            nightEnd2 = AdjustToDayBounds(nightEnd2, schedule.StartOfDay, schedule.EndOfDay);

            // The layout is fixed as [start1, end1, start2, end2]. IsWithinNightPeriods and
            // CalculateNightHours index positions 0-3 directly.
            return new DateTime[] { nightStart1, nightEnd1, nightStart2, nightEnd2 };
        }

        /// <summary>
        /// Verifica se uma determinada data/hora está dentro de ao menos um dos períodos de trabalho noturno.
        /// </summary>
        /// <param name="dateTimeToCheck">Data/hora a ser verificada.</param>
        /// <param name="nightPeriods">Array contendo os dois períodos de trabalho noturno.</param>
        /// <returns>True se a data/hora estiver dentro de um dos períodos noturnos, caso contrário False.</returns>
        public bool IsWithinNightPeriods(DateTime dateTimeToCheck, DateTime[] nightPeriods)
        {
            // Verifica se está dentro do Período 1
            if (dateTimeToCheck >= nightPeriods[0] && dateTimeToCheck <= nightPeriods[1])
                return true;

            // Verifica se está dentro do Período 2
            if (dateTimeToCheck >= nightPeriods[2] && dateTimeToCheck <= nightPeriods[3])
                return true;

            // Both bounds are inclusive, so a time equal to a window's edge counts as night.
            return false;
        }

        /// <summary>
        /// Calcula o tempo trabalhado pelo funcionário dentro dos períodos noturnos.
        /// </summary>
        /// <param name="todayTimeMovementsList">A lista de movimentos.</param>
        /// <param name="nightPeriods">O array de períodos noturnos [start1, end1, start2, end2].</param>
        /// <returns>O tempo total durante o período noturno.</returns>
        public TimeSpan CalculateNightHours(List<MovementDto> todayTimeMovementsList, DateTime[] nightPeriods)
        {
            var nightTime = TimeSpan.Zero;

            // Only an entry followed directly by a non-entry forms a pair. An entry followed by
            // another entry, or a trailing entry with no exit, adds nothing.
            for (var i = 0; i < todayTimeMovementsList.Count; i++)
            {
                var mov = todayTimeMovementsList[i];
                var start = mov.Date;

                // Verifica se o movimento é uma entrada
                if (DomainLogicHelper.IsEntryMovement(mov.MovimentType) && i + 1 < todayTimeMovementsList.Count)
                {
                    var mov2 = todayTimeMovementsList[i + 1];
                    var end = mov2.Date;

                    // Verifica se o próximo movimento é uma saída
                    if (!DomainLogicHelper.IsEntryMovement(mov2.MovimentType))
                    {
                        // Verifica se o movimento ocorre dentro do primeiro período noturno
                        if (start <= nightPeriods[1] && end >= nightPeriods[0])
                        {
                            // The pair is intersected with each window separately. Example: a pair
                            // 21:00-23:00 against 22:00-05:00 adds 1h.
                            var overlapStart = start < nightPeriods[0] ? nightPeriods[0] : start;
                            var overlapEnd = end > nightPeriods[1] ? nightPeriods[1] : end;
                            // Clamped windows can have zero length. The strict check keeps such
                            // windows, and pairs that only touch a window, from adding time.
                            if (overlapEnd > overlapStart)
                                nightTime += overlapEnd - overlapStart;
                        }

                        // Verifica se o movimento ocorre dentro do segundo período noturno
                        if (start <= nightPeriods[3] && end >= nightPeriods[2])
                        {
                            var overlapStart = start < nightPeriods[2] ? nightPeriods[2] : start;
                            var overlapEnd = end > nightPeriods[3] ? nightPeriods[3] : end;
                            if (overlapEnd > overlapStart)
                                nightTime += overlapEnd - overlapStart;
                        }
                    }
                }
            }
            return nightTime;
        }

        /// <summary>
        /// Obtém as horas extras diurnas e noturnas de um funcionário em um determinado dia.
        /// </summary>
        /// <param name="extraHours">Horas extras a serem processadas.</param>
        /// <param name="todayTimeMovementsList">Lista de movimentos de tempo do funcionário no dia.</param>
        /// <param name="schedule">Grade de horário do funcionário para o dia.</param>
        /// <param name="employeeParameters">Parâmetros do funcionário relacionados a horas extras.</param>
        /// <returns>Tupla contendo as horas extras diurnas e noturnas.</returns>
        public (decimal, decimal) GetExtraHoursDayAndNight(decimal extraHours, List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, EmployeeParameterSettings employeeParameters)
        {
            // Verificar se a lista não é nula e não está vazia
            if (todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
                return (extraHours, 0); // Tudo será extra diurna

            // From here on, extraHours holds what is still day extra and extraHoursNight what has
            // moved to night. Their sum stays equal to the input extraHours.
            decimal extraHoursNight = 0;

            // Calcula os períodos noturnos do dia
            var nightPeriods = CalculateNightWorkPeriods(schedule.Date, employeeParameters, schedule);

            // Se o colaborador não tiver uma escala definida, considera todos os movimentos do dia no cálculo noturno
            if (!schedule.EmployeeHasSchedule)
            {
                // Calcula o tempo noturno dentro dos períodos
                extraHoursNight = (decimal)Math.Round(Convert.ToDecimal(CalculateNightHours(todayTimeMovementsList, nightPeriods).TotalHours), 2);

                // Ajuste para garantir que as horas noturnas não ultrapassem as horas extras
                if (extraHoursNight >= extraHours)
                {
                    extraHoursNight = extraHours;
                    extraHours = 0;
                }
                else
                {
                    extraHours -= extraHoursNight;
                }

                return (extraHours, extraHoursNight);
            }

            // Calcula o tempo noturno e diurno para cada movimento
            for (int i = 0; i < todayTimeMovementsList.Count; i++)
            {
                var mov = todayTimeMovementsList[i];

                // Ignored movements are skipped as the current item. They can still be picked up
                // as the neighbour (i+1 or i-1) of another movement.
                if (mov.IgnoreMove)
                    continue;

                // Every time compared with the schedule goes through the same seconds-ignoring
                // correction, so comparisons stay consistent with the rest of the day's
                // calculation.
                var movDateCorrected = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);

                if (DomainLogicHelper.IsEntryMovement(mov.MovimentType))
                {
                    // Verifica se o movimento atual não condiz com a grade de horario e o próximo movimento inicia uma grade normal para o dia
                    if (i + 1 < todayTimeMovementsList.Count &&
                             (movDateCorrected < schedule.StartEntryHourDate ||
                             (movDateCorrected < schedule.EntryHourDate &&
                             !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)))
                    {
                        var nextMov = todayTimeMovementsList[i + 1];
                        var nextMovDateCorrected = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMov);
                        var todayTimeMovementsListAux = new List<MovementDto>();

                        // When the next punch is past the schedule's entry, only the stretch from
                        // the early entry to EntryHourDate counts as extra. Otherwise the whole
                        // pair is used and the next exit is consumed through i++.
                        if (nextMovDateCorrected > schedule.EntryHourDate)
                        {
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = movDateCorrected, MovimentType = AppIdentifiers.idMovimentsTypeEntryWork });
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = schedule.EntryHourDate, MovimentType = AppIdentifiers.idMovimentsTypeExitWork });
                        }
                        else if (DomainLogicHelper.IsExitMovement(nextMov.MovimentType))
                        {
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = movDateCorrected, MovimentType = AppIdentifiers.idMovimentsTypeEntryWork });
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = nextMovDateCorrected, MovimentType = AppIdentifiers.idMovimentsTypeExitWork });
                            i++;
                        }

                        if (todayTimeMovementsListAux != null && todayTimeMovementsListAux.Count > 0)
                        {
                            // Calcula o tempo noturno dentro dos períodos
                            var extraHourNight = CalculateNightHours(todayTimeMovementsListAux, nightPeriods);
                            var leftExtraHournNight = (decimal)Math.Round(Convert.ToDecimal(extraHourNight.TotalHours), 2);

                            // Once this slice's night time reaches what is left of the day extra,
                            // everything left becomes night and the method stops. Example: 0.50
                            // left with 0.75 night found returns (0, 0.50 plus the night already
                            // summed).
                            if (leftExtraHournNight >= extraHours)
                                return (0, extraHours + extraHoursNight);

                            if (leftExtraHournNight > 0)
                            {
                                extraHoursNight += leftExtraHournNight;
                                extraHours -= leftExtraHournNight;
                            }
                        }
                    }
                }
                else if (i > 0)
                {
                    // Verifica se o movimento atual não condiz com a grade de horario e o movimento anterior termina uma grade normal para o dia
                    if (movDateCorrected > schedule.StopExitHourDate ||
                             (movDateCorrected > schedule.ExitHourDate &&
                             !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod))
                    {
                        var prevMov = todayTimeMovementsList[i - 1];
                        var prevMovDateCorrected = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, prevMov);
                        var todayTimeMovementsListAux = new List<MovementDto>();

                        // When the previous punch is inside the schedule, only ExitHourDate to
                        // this exit is extra. When it is already past the exit hour, the whole
                        // previous entry to this exit is used.
                        if (prevMovDateCorrected < schedule.ExitHourDate)
                        {
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = schedule.ExitHourDate, MovimentType = AppIdentifiers.idMovimentsTypeEntryWork });
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = movDateCorrected, MovimentType = AppIdentifiers.idMovimentsTypeExitWork });
                        }
                        else if (DomainLogicHelper.IsEntryMovement(prevMov.MovimentType))
                        {
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = prevMovDateCorrected, MovimentType = AppIdentifiers.idMovimentsTypeEntryWork });
                            todayTimeMovementsListAux.Add(new MovementDto() { Date = movDateCorrected, MovimentType = AppIdentifiers.idMovimentsTypeExitWork });
                        }

                        if (todayTimeMovementsListAux != null && todayTimeMovementsListAux.Count > 0)
                        {
                            // Calcula o tempo noturno dentro dos períodos
                            var extraHourNight = CalculateNightHours(todayTimeMovementsListAux, nightPeriods);
                            var leftExtraHournNight = (decimal)Math.Round(Convert.ToDecimal(extraHourNight.TotalHours), 2);

                            if (leftExtraHournNight >= extraHours)
                                return (0, extraHours + extraHoursNight);

                            if (leftExtraHournNight > 0)
                            {
                                extraHoursNight += leftExtraHournNight;
                                extraHours -= leftExtraHournNight;
                            }
                        }
                    }
                    // Se a quantidade de horas adicionais trabalhadas forem menor que o intervalo a ser descontado
                    else if (i + 1 < todayTimeMovementsList.Count)
                    {
                        // Busca a pausa de acordo com a data da batida
                        var descontoTolerancia = GetCorrectBreak(schedule, movDateCorrected);

                        // Se for encontrada a pausa, verifica se a próxima batida entra na jornada e o tempo decorrido da batida ao próximo movimento for menor que a pausa
                        if (descontoTolerancia != null)
                        {
                            var nextMov = todayTimeMovementsList[i + 1];
                            var nextMovDateCorrected = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMov);

                            if (DomainLogicHelper.IsEntryMovement(nextMov.MovimentType))
                            {
                                var tsDif = nextMovDateCorrected - movDateCorrected;

                                // Caso for menor que a pausa, cria-se uma entrada e saída fictícias, abrangendo aquele intervalo de pausa
                                if (tsDif < descontoTolerancia.TsDuration)
                                {
                                    // A virtual span is built after the return, lasting the
                                    // missing break time. Example: with a 60 min break and 40 min
                                    // taken, the span is the next entry plus 20 min. Night time
                                    // inside this span is moved from day to night extra.
                                    var todayTimeMovementsListAux = new List<MovementDto>()
                                    {
                                        new MovementDto()
                                        {
                                            Date = nextMovDateCorrected,
                                            MovimentType = AppIdentifiers.idMovimentsTypeEntryWork
                                        },
                                        new MovementDto()
                                        {
                                            Date = nextMovDateCorrected.AddMinutes((descontoTolerancia.TsDuration - tsDif).TotalMinutes),
                                            MovimentType = AppIdentifiers.idMovimentsTypeExitWork
                                        }
                                    };

                                    // Calcula o tempo noturno dentro dos períodos
                                    var extraHourNight = CalculateNightHours(todayTimeMovementsListAux, nightPeriods);
                                    var leftExtraHournNight = (decimal)Math.Round(Convert.ToDecimal(extraHourNight.TotalHours), 2);

                                    // Acumula o tempo noturno
                                    if (leftExtraHournNight >= extraHours)
                                        return (0, extraHours + extraHoursNight);

                                    if (leftExtraHournNight > 0)
                                    {
                                        extraHoursNight += leftExtraHournNight;
                                        extraHours -= leftExtraHournNight;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Rounding each slice to 2 decimals happens before subtraction, so the split can
            // differ by a few hundredths from rounding the total.
            return (extraHours, extraHoursNight);
        }

        /// <summary>
        /// Returns true when the employee has any manual extra hour on the day, matched either by
        /// process date or by the extra-hour date.
        /// </summary>
        public bool HasManualCharacterizedExtraHours(Guid idEmployees, DateTime date)
        {
            var dateBegin = date.Date;
            // The end of the day comes from AppConstants.GetEndDay here, rather than the
            // AddSeconds(-1) used when disapproving.
            var dateEnd = AppConstants.GetEndDay(date);

            var arrFilters = new List<CrudFilter>()
            {
                CrudFilter.Equal("IdEmployees", idEmployees),
                CrudFilter.Equal("IsManual", true),
                CrudFilter.Between("DateOfProccess", dateBegin, dateEnd)
            };

            var arrManual = _logic.CrudService.GetByFilters<ExtraHourDto>(arrFilters);

            // The lookup by process date comes first. The second query runs only when the first
            // finds nothing.
            if (arrManual != null && arrManual.Count > 0)
                return true;

            var arrFilters2 = new List<CrudFilter>()
            {
                CrudFilter.Equal("IdEmployees", idEmployees),
                CrudFilter.Equal("IsManual", true),
                CrudFilter.Between("Date", dateBegin, dateEnd)
            };

            arrManual = _logic.CrudService.GetByFilters<ExtraHourDto>(arrFilters2);

            return arrManual != null && arrManual.Count > 0;
        }
    }
}
