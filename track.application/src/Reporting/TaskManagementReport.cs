/*
 * Builds task time reports from movements whose work code passes
 * DomainLogicHelper.IsWorkCodeMovement. Each report first normalises the period, then fetches
 * movements and related records once through pLogic, then filters and pairs those in-memory lists
 * by task, employee, day or schedule interval. Time comes from pairing sorted movement times: most
 * methods pair by position in the list, while the report without schedule pairs by movement type.
 * The three list reports pass each per-task amount through TimeRoundingHelper.RoundTaskTime before
 * adding it to a total. The weekly map builds seven day cells per employee and may subtract the
 * scheduled break through AdjustHoursForBreaks.
 */
using track.application.Dtos.Aggregates;
using track.application.Dtos.TaskManagement;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Reporting
{
    /// <summary>
    /// Relatório de horas por tarefa (gestão por projetos). Relatório de tarefas (WorkCode do tipo Task).
    /// Foco em comparar tempos reais de movimentação com tarefas definidas em WorkCode (perfil de projeto).
    /// </summary>
    public class TaskManagementReport : ReportBase
    {
        public TaskManagementReport(ILogicContext logic)
            : base(logic)
        {
        }

        /// <summary>
        /// Relatório de tarefas (WorkCode do tipo Task).
        /// Analisa movimentações (Movements) por tarefa e colaborador, identifica início/fim de tarefa e soma tempos.
        /// Horas apurardas dos movimentos que são regras de códigos de trabalho
        /// </summary>
        public TaskManagementReportViewModel GetTaskManagementReport(List<Guid> idTaskManagementList, DateTime startDate, DateTime endDate, bool includeEmployeeDetails = false)
        {
            // The start is cut to midnight and the end goes through AppConstants.GetEndDay. The
            // movement query, the work resume query, the day loop and the interval filters all use
            // these adjusted values as inclusive bounds.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            // Both lists are created up front, so every early return hands the caller empty
            // collections, never null ones.
            var result = new TaskManagementReportViewModel
            {
                TaskManagement = new List<TaskManagementReportTaskViewModel>(),
                Rows = new List<TaskManagementReportRowsViewModel>()
            };

            // A null or empty selection returns the empty report without calling any data service.
            if (idTaskManagementList == null || idTaskManagementList.Count == 0)
            {
                return result;
            }

            // Obter tarefas definidas pelo utilizador.
            var taskManagementList = pLogic.CrudService.GetByFilter<TaskManagementDto>(
                CrudFilter.In("IdTaskManagement", idTaskManagementList),
                CrudOrderBy.Ascending("Name"));

            // Only direct children of the selected tasks are fetched, by IdParent. Children of
            // those children are not queried, so their codes never reach taskCodes or
            // codesForTask.
            var childTaskManagementList = pLogic.CrudService.GetByFilter<TaskManagementDto>(
                CrudFilter.In("IdParent", idTaskManagementList),
                CrudOrderBy.Ascending("Name"));

            /*
             * Como TaskManagement é sub-conjunto de WorkCode e sincronizado via SQL Watcher,
             * usar o Code da tarefa como fonte de WorkCode(s), incluindo as subtarefas.
             */
            var taskCodes = taskManagementList
                .Select(x => x.Code)
                .Concat(childTaskManagementList.Select(x => x.Code))
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // taskCodes holds the parent and child codes, trimmed, without blanks and without
            // duplicates that differ only in case. When nothing is left, no movement query is made
            // and an empty report is returned.
            if (taskCodes.Count == 0)
            {
                return new TaskManagementReportViewModel { TaskManagement = new List<TaskManagementReportTaskViewModel>(), Rows = new List<TaskManagementReportRowsViewModel>() };
            }

            /*
             * Obter movimentos no período com WorkCode em taskCodes.
             */
            var movements = pLogic.MovementRepository.GetListByWorkCodes(taskCodes, startDate, endDate);

            /*
             * Obter WorkResumes (expected schedules) no período para todos os colaboradores dos movimentos.
             * Atenção: Obtemos workResumes de todos os colaboradores que fizeram movimentos, e filtramos depois.
             */
            var employeeIds = movements.Select(x => x.IdEmployee).Distinct().ToList();
            // Work resumes are loaded for every employee with a task movement in the period,
            // sorted by employee and date. The day loop takes its employees from these records, so
            // an employee with movements but no work resume on a given day adds nothing for that
            // day.
            var workResumes = pLogic.CrudService.GetByFilters<WorkResumeDto>(
                new List<CrudFilter>
                {
                    CrudFilter.In("IdEmployee", employeeIds),
                    CrudFilter.Between("Date", startDate, endDate)
                },
                CrudOrderBy.Ascending("IdEmployee"),
                CrudOrderBy.Ascending("Date"));

            // Analisar cada tarefa selecionada.
            foreach (var task in taskManagementList)
            {
                /*
                 * Consolidar WorkCode(s):
                 * - A tarefa de pai passa a consolidar movimentos do código duplicado das suas subtarefas.
                 */
                var childTaskCodes = childTaskManagementList
                    .Where(c => c.IdParent.HasValue && c.IdParent.Value == task.IdTaskManagement)
                    .Select(c => c.Code)
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Select(x => x.Trim());

                // Case-insensitive set of the parent code plus its direct children's codes, so
                // movements on a subtask count towards the parent. Example: parent A with children
                // A1 and a2 gives {A, A1, a2}, and a movement coded A2 matches a2.
                var codesForTask = new HashSet<string>(
                    new[] { task.Code }
                        .Concat(childTaskCodes)
                        .Where(x => !string.IsNullOrWhiteSpace(x)),
                    StringComparer.OrdinalIgnoreCase);

                // Used only as an early emptiness check. The interval filter below goes back to
                // the full movement list and applies the same code test again, plus the employee
                // and time bounds.
                var taskMovements = movements
                    .Where(m => codesForTask.Contains(m.WorkCode) && DomainLogicHelper.IsWorkCodeMovement(m.WorkCode))
                    .ToList();

                // A selected task without any matching movement in the period gets neither rows
                // nor a summary entry.
                if (taskMovements.Count == 0)
                {
                    continue;
                }

                // Period total for this task. Only days whose summed, rounded time is above zero
                // are added to it, so it always equals the sum of the task's day rows.
                TimeSpan totalEfectiveTime = TimeSpan.Zero;
                // Set as soon as any employee contributes positive time on some day. It is checked
                // together with the total before the summary entry is written.
                bool hasDataInPeriod = false;

                // Percorrer dia a dia do período.
                for (DateTime currentDate = startDate.Date; currentDate <= endDate.Date; currentDate = currentDate.AddDays(1))
                {
                    // The employees for each day come from work resumes dated that day, not from
                    // the movements. A day with no work resume for anyone is skipped at once.
                    var employeesForDate = workResumes
                        .Where(w => w.Date.Date == currentDate.Date)
                        .Select(w => w.IdEmployee)
                        .Distinct()
                        .ToList();

                    if (employeesForDate.Count == 0)
                    {
                        continue;
                    }

                    // The day total and the employee detail rows are collected separately. This
                    // lets the detail rows be written after the task row, and only when the day
                    // total turns out positive.
                    TimeSpan totalEfectiveTimeForDate = TimeSpan.Zero;
                    var dayRows = new List<TaskManagementReportRowsViewModel>();

                    // Percorrer cada colaborador do dia.
                    foreach (var employeeId in employeesForDate)
                    {
                        // Obter WorkResumes do colaborador no dia atual.
                        var employeeWorkResumes = workResumes
                            .Where(w => w.IdEmployee == employeeId && w.Date.Date == currentDate.Date)
                            .OrderBy(w => w.StartOfDay)
                            .ToList();

                        if (employeeWorkResumes.Count == 0)
                        {
                            continue;
                        }

                        // Summed across all of this employee's work resumes for the day, then
                        // rounded once below.
                        TimeSpan totalEfectiveTimeForEmployee = TimeSpan.Zero;

                        // Para cada WorkResume, calcular tempo efetivo.
                        foreach (var workResume in employeeWorkResumes)
                        {
                            // Each work resume's StartOfDay to EndOfDay window limits which
                            // movements are paired together, so a pair never spans two work
                            // resumes. Movements outside every window are never counted.
                            DateTime intervalStart = workResume.StartOfDay;
                            DateTime intervalEnd = workResume.EndOfDay;

                            // Filter movements for this employee AND this specific interval.
                            var intervalMovements = movements
                                .Where(m => m.IdEmployee == employeeId && codesForTask.Contains(m.WorkCode) && DomainLogicHelper.IsWorkCodeMovement(m.WorkCode) &&
                                            m.Date >= intervalStart && m.Date <= intervalEnd)
                                .Select(m => Conversions.GetDateTime(m.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements))
                                .OrderBy(d => d)
                                .ToList();

                            // Times are converted with IgnoreSecondsOfMovements and sorted before
                            // pairing. Pairing is by position: an even index opens a block, and
                            // the next odd index closes it and adds the difference. Example:
                            // 08:00, 12:00, 13:00 adds 4h, and the trailing 13:00 stays open and
                            // adds nothing.
                            if (intervalMovements.Count != 0)
                            {
                                // Calcular tempo dentro deste intervalo.
                                bool isOpen = false; // false = Entrada/Início, true = Saída/Fim.

                                for (int i = 0; i < intervalMovements.Count; i++)
                                {
                                    if (isOpen)
                                    {
                                        // Saída/Fim.
                                        totalEfectiveTimeForEmployee = totalEfectiveTimeForEmployee.Add(intervalMovements[i] - intervalMovements[i - 1]);
                                    }
                                    isOpen = !isOpen;
                                }
                            }
                        }

                        // An employee whose total is not positive produces no detail row and does
                        // not set hasDataInPeriod.
                        if (totalEfectiveTimeForEmployee.TotalMinutes > 0)
                        {
                            // Arredondar tempo da tarefa conforme definição de arredondamento configurada.
                            totalEfectiveTimeForEmployee = TimeRoundingHelper.RoundTaskTime(pLogic, totalEfectiveTimeForEmployee);

                            // Rounding is applied per employee and day. The day total is therefore
                            // a sum of rounded amounts, not a rounded sum.
                            totalEfectiveTimeForDate = totalEfectiveTimeForDate.Add(totalEfectiveTimeForEmployee);
                            hasDataInPeriod = true;

                            // Se detalhes de colaborador estão ativados, guardar para adicionar depois (apenas se o dia tiver tempo)
                            if (includeEmployeeDetails)
                            {
                                // Looked up in AuxiliarTables.Employees. When the employee is
                                // missing, the row is still written with empty Code and Name.
                                var empDto = pLogic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employeeId);

                                // Detail row for one employee: Code holds the employee number and
                                // Name the employee name. EfectiveMinutes formats TotalMinutes
                                // with "00", so it holds the whole duration in minutes. Example:
                                // 1h30 gives 90, and 5 minutes gives 05.
                                dayRows.Add(new TaskManagementReportRowsViewModel
                                {
                                    IdTaskManagement = task.IdTaskManagement,
                                    Code = empDto?.Number.ToString() ?? string.Empty,
                                    Name = empDto?.Name ?? string.Empty,
                                    Date = currentDate,
                                    EfectiveHours = DateTimeHelper.TimeSpanToHourFormat(totalEfectiveTimeForEmployee),
                                    EfectiveMinutes = totalEfectiveTimeForEmployee.TotalMinutes.ToString("00"),
                                    ExtraInfo = string.Empty
                                });
                            }
                        }
                    }

                    // Adicionar ao relatório APENAS se o dia tiver trabalho acima de zero
                    if (totalEfectiveTimeForDate.TotalMinutes > 0)
                    {
                        // Task row for the day, with the task's own Code and Name. The detail rows
                        // written right after it share its IdTaskManagement and Date.
                        result.Rows.Add(new TaskManagementReportRowsViewModel
                        {
                            IdTaskManagement = task.IdTaskManagement,
                            Code = task.Code,
                            Name = task.Name,
                            Date = currentDate,
                            EfectiveHours = DateTimeHelper.TimeSpanToHourFormat(totalEfectiveTimeForDate),
                            EfectiveMinutes = totalEfectiveTimeForDate.TotalMinutes.ToString("00"),
                            ExtraInfo = string.Empty
                        });

                        // Adicionar linhas de colaboradores logo a seguir (só se o dia for válido)
                        if (includeEmployeeDetails && dayRows.Count > 0)
                        {
                            foreach (var row in dayRows)
                            {
                                result.Rows.Add(row);
                            }
                        }

                        // Only days that produced a task row feed the period total.
                        totalEfectiveTime = totalEfectiveTime.Add(totalEfectiveTimeForDate);
                    }
                }

                // Adicionar tarefa ao relatório apenas se foi encontrado algum período de trabalho.
                if (hasDataInPeriod && totalEfectiveTime.TotalMinutes > 0)
                {
                    // The summary keeps TotalEfectiveHours as a TimeSpan, while the rows carry
                    // formatted strings.
                    result.TaskManagement.Add(new TaskManagementReportTaskViewModel
                    {
                        IdTaskManagement = task.IdTaskManagement,
                        Name = task.Name,
                        TotalEfectiveHours = totalEfectiveTime
                    });
                }
            }

            // Summary entries follow taskManagementList, ordered by Name. Rows are grouped per
            // task, then per day in date order, with each task row followed by its employee rows.
            return result;
        }

        /// <summary>
        /// Relatório por tarefa (WorkCode tipo Task) agrupado por colaborador e dia.
        /// Mostra as entradas e saídas de trabalho, Data/Hora Início e Data/Hora Fim.
        /// </summary>
        public EmployeeTaskManagementReportViewModel GetEmployeeTaskManagementReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // Same period normalisation as the task report: midnight start and an end passed
            // through AppConstants.GetEndDay.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            var result = new EmployeeTaskManagementReportViewModel
            {
                TaskManagement = new List<EmployeeTaskManagementReportTaskViewModel>(),
                Rows = new List<EmployeeTaskManagementReportRowsViewModel>()
            };

            // No selected employees returns the empty report without querying movements.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return result;
            }

            // Obter movimentos no período.
            var movements = pLogic.MovementRepository.GetList(
                idEmployeeList,
                startDate,
                endDate,
                true,
                false,
                1,
                false);

            // Obter WorkResumes no período, ordenados por colaborador e data.
            var workResumes = pLogic.CrudService.GetByFilters<WorkResumeDto>(
                new List<CrudFilter>
                {
                    CrudFilter.In("IdEmployee", idEmployeeList),
                    CrudFilter.Between("Date", startDate, endDate)
                })
                .OrderBy(x => x.IdEmployee)
                .ThenBy(x => x.Date)
                .ToList();

            // Obter tarefas (TaskManagementDto) para pegar o nome de cada tarefa.
            /*
             * Só usar códigos que são tarefas (TaskManagementDto)
             * porque só as tarefas tem TaskManagementDto associada
             * e é para ela que vamos buscar o nome.
             */
            var taskCodesInMovements = movements
                .Where(x => !string.IsNullOrWhiteSpace(x.WorkCode) && DomainLogicHelper.IsWorkCodeMovement(x.WorkCode))
                .Select(x => x.WorkCode.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Task records are fetched by the distinct trimmed codes found in the movements, and
            // only to supply names. A code without a task record still yields rows, with an empty
            // ExtraInfo.
            var allTaskManagementsForMovements = pLogic.CrudService.GetByFilter<TaskManagementDto>(
                CrudFilter.In("Code", taskCodesInMovements),
                CrudOrderBy.Ascending("Name"));

            // Percorrer todos os colaboradores selecionados.
            foreach (var idEmployee in idEmployeeList)
            {
                // Obter nome do colaborador.
                var employeeDetails = pLogic.EmployeeDetails.EmployeeList.FirstOrDefault(e => e.IdEmployees == idEmployee);
                // Employees missing from EmployeeDetails.EmployeeList are skipped entirely, even
                // when they have movements.
                if (employeeDetails == null)
                {
                    continue;
                }

                // Sum of every rounded work-code group across all of the employee's work resumes
                // in the period.
                TimeSpan totalEfectiveTimeForEmployee = TimeSpan.Zero;

                // Processar WorkResumes do colaborador.
                var employeeWorkResumes = workResumes
                    .Where(w => w.IdEmployee == idEmployee)
                    .OrderBy(w => w.Date)
                    .ToList();

                // Each work resume is one reporting unit. Its StartOfDay to EndOfDay window
                // selects the movements, and its Date becomes the row date.
                foreach (var workResume in employeeWorkResumes)
                {
                    DateTime intervalStart = workResume.StartOfDay;
                    DateTime intervalEnd = workResume.EndOfDay;
                    DateTime currentDate = workResume.Date;

                    // Filter movements for this employee AND this specific interval.
                    var intervalMovements = movements
                        .Where(m => m.IdEmployee == idEmployee && DomainLogicHelper.IsWorkCodeMovement(m.WorkCode) &&
                                    m.Date >= intervalStart && m.Date <= intervalEnd)
                        .OrderBy(m => m.Date)
                        .ToList();

                    // A work resume without task movements produces no row. Days without activity
                    // therefore never appear in this report.
                    if (intervalMovements.Count == 0)
                    {
                        continue;
                    }

                    // Processar movimentos agrupados por WorkCode dentro do intervalo.
                    foreach (var taskGroup in intervalMovements.GroupBy(m => m.WorkCode))
                    {
                        // The key is the movement's WorkCode as stored, so codes that differ in
                        // case or spacing form separate groups and separate rows. The name lookup
                        // itself ignores case.
                        string workCode = taskGroup.Key;

                        string taskManagementName = allTaskManagementsForMovements
                            .FirstOrDefault(t => string.Equals(t.Code, workCode, StringComparison.OrdinalIgnoreCase))?.Name ?? string.Empty;

                        var uniqueSortedMoves = taskGroup
                            .Select(m => Conversions.GetDateTime(m.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements))
                            .OrderBy(d => d)
                            .ToList();

                        if (uniqueSortedMoves.Count == 0)
                        {
                            continue;
                        }

                        /*
                         * Emparelhar pela posição na lista ordenada:
                         * posição par = Entrada/Início, posição ímpar = Saída/Fim.
                         * Soma-se a diferença em cada Saída; só os 5 primeiros pares são mostrados.
                         */
                        bool openStateInterval = false;
                        // Every pair is summed into taskTime, but only the first five entry and
                        // exit times are shown. Example: seven times give three summed pairs, with
                        // entries 1 to 4 and exits 1 to 3 shown. The seventh time appears as entry
                        // 4 with no exit and adds no time.
                        TimeSpan taskTime = TimeSpan.Zero;
                        var entryTimes = new string[5];
                        var exitTimes = new string[5];
                        int pairCount = 0;

                        for (int i = 0; i < uniqueSortedMoves.Count; i++)
                        {
                            if (openStateInterval)
                            {
                                taskTime = taskTime.Add(uniqueSortedMoves[i] - uniqueSortedMoves[i - 1]);
                                if (pairCount < 5)
                                {
                                    exitTimes[pairCount] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                }
                                pairCount++;
                            }
                            else if (pairCount < 5)
                            {
                                entryTimes[pairCount] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                            }
                            openStateInterval = !openStateInterval;
                        }

                        // Aplicar arredondamento ao tempo total da tarefa antes de adicionar ao relatório.
                        taskTime = TimeRoundingHelper.RoundTaskTime(pLogic, taskTime);

                        // One row is written per work resume and work code, even when the pairing
                        // found no closed pair, for example a group with a single movement. Only
                        // the employee summary requires a positive total.
                        result.Rows.Add(new EmployeeTaskManagementReportRowsViewModel
                        {
                            IdEmployee = idEmployee,
                            Date = currentDate,
                            WeekDayName = BusinessCalendarHelper.GetWeekDayName(currentDate, 0),
                            MovEntry1 = entryTimes[0] ?? string.Empty,
                            MovExit1 = exitTimes[0] ?? string.Empty,
                            MovEntry2 = entryTimes[1] ?? string.Empty,
                            MovExit2 = exitTimes[1] ?? string.Empty,
                            MovEntry3 = entryTimes[2] ?? string.Empty,
                            MovExit3 = exitTimes[2] ?? string.Empty,
                            MovEntry4 = entryTimes[3] ?? string.Empty,
                            MovExit4 = exitTimes[3] ?? string.Empty,
                            MovEntry5 = entryTimes[4] ?? string.Empty,
                            MovExit5 = exitTimes[4] ?? string.Empty,
                            EfectiveHours = DateTimeHelper.TimeSpanToHourFormat(taskTime),
                            ExtraInfo = taskManagementName
                        });

                        // The rounded group time is added, so the employee total is a sum of
                        // rounded amounts.
                        totalEfectiveTimeForEmployee = totalEfectiveTimeForEmployee.Add(taskTime);
                    }
                }

                // Adicionar tarefa ao relatório apenas se foi encontrado tempo para o colaborador.
                if (totalEfectiveTimeForEmployee.TotalMinutes > 0)
                {
                    // Summary per employee with number, name, department and HR number from
                    // EmployeeDetails. An employee whose total is not positive can still have rows
                    // but gets no summary.
                    result.TaskManagement.Add(new EmployeeTaskManagementReportTaskViewModel
                    {
                        IdEmployee = idEmployee,
                        Number = employeeDetails.Number,
                        Name = employeeDetails.Name,
                        DepName = employeeDetails.DepartmentName,
                        RhEmployeeNumber = employeeDetails.RhEmployeeNumber,
                        TotalEfectiveHours = totalEfectiveTimeForEmployee
                    });
                }
            }

            // Rows follow idEmployeeList order, then work resume date, then the order in which
            // each work code first appears among the interval's movements.
            return result;
        }

        /// <summary>
        /// Relatório por tarefa (WorkCode tipo Task) agrupado por colaborador e dia.
        /// Mostra as entradas e saídas de trabalho, Data/Hora Início e Data/Hora Fim.
        /// </summary>
        public EmployeeTaskManagementReportViewModel GetEmployeeTaskManagementWithoutScheduleReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // Same period normalisation as the other reports. The day loop below starts at the
            // midnight start and steps one day at a time while currentDate is not past endDate.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            var result = new EmployeeTaskManagementReportViewModel
            {
                TaskManagement = new List<EmployeeTaskManagementReportTaskViewModel>(),
                Rows = new List<EmployeeTaskManagementReportRowsViewModel>()
            };

            // No selected employees returns the empty report without querying movements.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return result;
            }

            // Obter movimentos no período.
            var movements = pLogic.MovementRepository.GetList(
                idEmployeeList,
                startDate,
                endDate,
                true,
                false,
                1,
                false);

            // Distinct trimmed codes, compared case-insensitively, used only to fetch task names
            // for ExtraInfo.
            var taskCodesInMovements = movements
                .Where(x => !string.IsNullOrWhiteSpace(x.WorkCode) && DomainLogicHelper.IsWorkCodeMovement(x.WorkCode))
                .Select(x => x.WorkCode!.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            var allTaskManagementsForMovements = pLogic.CrudService.GetByFilter<TaskManagementDto>(
                CrudFilter.In("Code", taskCodesInMovements),
                CrudOrderBy.Ascending("Name"));

            // Iterar sobre os colaboradores selecionados.
            foreach (var idEmployee in idEmployeeList)
            {
                // Employees missing from EmployeeDetails.EmployeeList are skipped and get neither
                // rows nor summary.
                var employeeDetails = pLogic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employeeDetails == null)
                {
                    continue;
                }

                // Sum of the rounded time of every work-code group on every day of the period.
                TimeSpan totalEfectiveTimeForEmployee = TimeSpan.Zero;

                // Iterar dempre os dias incluindo os que não têm movimentos e deixando vazio.
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    // Without work resumes, each calendar day from midnight to
                    // AppConstants.GetEndDay is the interval. A block that crosses midnight is
                    // split between days unless the lookup below closes it.
                    DateTime intervalStart = currentDate.Date;
                    DateTime intervalEnd = AppConstants.GetEndDay(currentDate);

                    // Movements do colaborador para esse dia
                    var intervalMovements = movements
                        .Where(x => x.IdEmployee == idEmployee && DomainLogicHelper.IsWorkCodeMovement(x.WorkCode) &&
                                    x.Date >= intervalStart && x.Date <= intervalEnd)
                        .OrderBy(x => x.Date)
                        .ToList();

                    // A day with task movements produces one row per work code, then skips the
                    // empty-day branch through the continue below.
                    if (intervalMovements.Count > 0)
                    {
                        foreach (var taskGroup in intervalMovements.GroupBy(x => x.WorkCode))
                        {
                            string workCode = taskGroup.Key;

                            string taskManagementName = allTaskManagementsForMovements
                                .FirstOrDefault(t => string.Equals(t.Code, workCode, StringComparison.OrdinalIgnoreCase))?.Name ?? string.Empty;

                            // Times are converted with IgnoreSecondsOfMovements and sorted. They
                            // feed both the displayed times and the pairs.
                            var uniqueSortedMoves = taskGroup
                                .Select(m => Conversions.GetDateTime(m.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements))
                                .OrderBy(d => d)
                                .ToList();

                            // Vagas para Entrada1 - Saída1 + ... + Entrada5 - Saída5.
                            var entryTimes = new string[5];
                            var exitTimes = new string[5];

                            // pairCount is a state counter over ten slots. An even value means
                            // waiting for a start and an odd value means a block is open. It only
                            // grows, so each slot is written at most once per group.
                            int pairCount = 0;

                            // 5 entradas/saídas (10 movimentos).
                            var pairs = new DateTime[10];
                            for (int i = 0; i < 10; i++)
                            {
                                pairs[i] = new DateTime(2000, 1, 1);
                            }

                            // Example of the states: Stop 08:00, Start 09:00, Stop 11:00 moves
                            // pairCount 0 to 2 to 3 to 4. Exit 1 shows 08:00 with no entry 1, and
                            // entry 2 and exit 2 show 09:00 and 11:00.
                            for (int i = 0; i < uniqueSortedMoves.Count; i++)
                            {
                                // The movement type is read from the group at the same index as
                                // the sorted time. This relies on the group keeping the Date order
                                // of intervalMovements.
                                var movType = taskGroup.ElementAt(i).MovimentType;

                                // A start opens the next block. At state 0 it fills block 0, and
                                // at 1 or 2 it fills block 1, so a start while block 0 is still
                                // open leaves block 0 without an end. At state 9 or 10 a start is
                                // ignored.
                                if (movType == AppIdentifiers.idMovimentsTypeTaskStart
                                    || movType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                                {
                                    switch (pairCount)
                                    {
                                        case 0:
                                            pairs[0] = uniqueSortedMoves[i];
                                            entryTimes[0] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 1;
                                            break;
                                        case 1:
                                        case 2:
                                            pairs[2] = uniqueSortedMoves[i];
                                            entryTimes[1] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 3;
                                            break;
                                        case 3:
                                        case 4:
                                            pairs[4] = uniqueSortedMoves[i];
                                            entryTimes[2] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 5;
                                            break;
                                        case 5:
                                        case 6:
                                            pairs[6] = uniqueSortedMoves[i];
                                            entryTimes[3] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 7;
                                            break;
                                        case 7:
                                        case 8:
                                            pairs[8] = uniqueSortedMoves[i];
                                            entryTimes[4] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 9;
                                            break;
                                    }
                                }
                                else if (movType == AppIdentifiers.idMovimentsTypeTaskStop
                                    || movType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                                {
                                    // A stop closes the open block. At state 0 it fills exit 1
                                    // with no start. After another stop, at an even state, it
                                    // fills the next block's end without a start. At state 10 a
                                    // stop is ignored, so anything past the fifth pair is dropped.
                                    switch (pairCount)
                                    {
                                        case 0:
                                        case 1:
                                            pairs[1] = uniqueSortedMoves[i];
                                            exitTimes[0] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 2;
                                            break;
                                        case 2:
                                        case 3:
                                            pairs[3] = uniqueSortedMoves[i];
                                            exitTimes[1] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 4;
                                            break;
                                        case 4:
                                        case 5:
                                            pairs[5] = uniqueSortedMoves[i];
                                            exitTimes[2] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 6;
                                            break;
                                        case 6:
                                        case 7:
                                            pairs[7] = uniqueSortedMoves[i];
                                            exitTimes[3] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 8;
                                            break;
                                        case 8:
                                        case 9:
                                            pairs[9] = uniqueSortedMoves[i];
                                            exitTimes[4] = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(uniqueSortedMoves[i], false);
                                            pairCount = 10;
                                            break;
                                    }
                                }
                            }

                            // Se o último movimento for de Entrada, procura o primeiro Movement de fim até ao dia seguinte para fechar o bloco.
                            if (pairCount is 1 or 3 or 5 or 7 or 9)
                            {
                                // The closing stop is searched only among the loaded movements,
                                // which end at the period end, so a block left open on the last
                                // day stays open. The match must be the same employee and code,
                                // ignoring case, up to one day after this day's end. When the next
                                // day is in the period, the same stop is also processed again
                                // there as one of that day's movements.
                                var movStop = movements
                                    .Where(x => x.IdEmployee == idEmployee
                                             && DomainLogicHelper.IsWorkCodeMovement(x.WorkCode)
                                             && x.WorkCode.Equals(workCode, StringComparison.OrdinalIgnoreCase)
                                             && x.Date > intervalEnd
                                             && x.Date <= intervalEnd.AddDays(1) //(opcional) incluir movimentos seguintes à meia-noite do dia anterior para fechar o "aberto" imediatamente após o EndOfDay
                                                                                 //Evita incluir dias muito posteriores caso a tarefa fique "aberta" por muito tempo
                                             && (x.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop || x.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork))
                                    .OrderBy(x => x.Date)
                                    .FirstOrDefault();

                                if (movStop is not null)
                                {
                                    var stopDateTime = Conversions.GetDateTime(movStop.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                    // The appended asterisk marks an exit taken from after the
                                    // current day.
                                    var stopTimeStr = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(stopDateTime, false) + "*";

                                    // The stop closes the block left open. Example: Start 09:00,
                                    // Stop 12:00, Start 22:00 and a stop at 02:00 the next day
                                    // give 3h plus 4h, with exit 2 carrying the asterisk.
                                    switch (pairCount)
                                    {
                                        case 0:
                                        case 1:
                                            pairs[1] = stopDateTime;
                                            exitTimes[0] = stopTimeStr;
                                            pairCount = 2;
                                            break;
                                        case 2:
                                        case 3:
                                            pairs[3] = stopDateTime;
                                            exitTimes[1] = stopTimeStr;
                                            pairCount = 4;
                                            break;
                                        case 4:
                                        case 5:
                                            pairs[5] = stopDateTime;
                                            exitTimes[2] = stopTimeStr;
                                            pairCount = 6;
                                            break;
                                        case 6:
                                        case 7:
                                            pairs[7] = stopDateTime;
                                            exitTimes[3] = stopTimeStr;
                                            pairCount = 8;
                                            break;
                                        case 8:
                                        case 9:
                                            pairs[9] = stopDateTime;
                                            exitTimes[4] = stopTimeStr;
                                            pairCount = 10;
                                            break;
                                    }
                                }
                            }

                            TimeSpan taskTime = TimeSpan.Zero;

                            // Block k counts only when pairCount has reached 2k+2 and neither end
                            // still has the year 2000 value. Half-filled blocks therefore add
                            // nothing: in the Stop 08:00, Start 09:00, Stop 11:00 example, block 0
                            // is skipped and block 1 adds 2h.
                            if (pairCount >= 2 && pairs[0].Year != 2000 && pairs[1].Year != 2000)
                            {
                                taskTime += pairs[1] - pairs[0];
                            }

                            if (pairCount >= 4 && pairs[2].Year != 2000 && pairs[3].Year != 2000)
                            {
                                taskTime += pairs[3] - pairs[2];
                            }

                            if (pairCount >= 6 && pairs[4].Year != 2000 && pairs[5].Year != 2000)
                            {
                                taskTime += pairs[5] - pairs[4];
                            }

                            if (pairCount >= 8 && pairs[6].Year != 2000 && pairs[7].Year != 2000)
                            {
                                taskTime += pairs[7] - pairs[6];
                            }

                            if (pairCount >= 10 && pairs[8].Year != 2000 && pairs[9].Year != 2000)
                            {
                                taskTime += pairs[9] - pairs[8];
                            }

                            // Rounded per work code and day, before being added to the employee
                            // total.
                            taskTime = TimeRoundingHelper.RoundTaskTime(pLogic, taskTime);

                            // A row is written for every work-code group with movements, even when
                            // no block was closed and the time is zero.
                            result.Rows.Add(new EmployeeTaskManagementReportRowsViewModel
                            {
                                IdEmployee = idEmployee,
                                Date = currentDate,
                                WeekDayName = BusinessCalendarHelper.GetWeekDayName(currentDate, 0),
                                MovEntry1 = entryTimes[0] ?? string.Empty,
                                MovExit1 = exitTimes[0] ?? string.Empty,
                                MovEntry2 = entryTimes[1] ?? string.Empty,
                                MovExit2 = exitTimes[1] ?? string.Empty,
                                MovEntry3 = entryTimes[2] ?? string.Empty,
                                MovExit3 = exitTimes[2] ?? string.Empty,
                                MovEntry4 = entryTimes[3] ?? string.Empty,
                                MovExit4 = exitTimes[3] ?? string.Empty,
                                MovEntry5 = entryTimes[4] ?? string.Empty,
                                MovExit5 = exitTimes[4] ?? string.Empty,
                                EfectiveHours = DateTimeHelper.TimeSpanToHourFormat(taskTime),
                                ExtraInfo = taskManagementName
                            });

                            totalEfectiveTimeForEmployee = totalEfectiveTimeForEmployee.Add(taskTime);
                        }

                        // Leaves the day here, so a day with movements never also gets the
                        // empty-day row.
                        continue;
                    }

                    // CONSULTAR parâmetro AllDaysInReports (true/false): define se no relatório são mostrados dias sem registo e horas a 0 (preenchidos).
                    if (pLogic.Parameters.ParametersDto.AllDaysInReports)//Adiciona dia vazio em dias vazios
                    {
                        var entryTimes = new string[5];
                        var exitTimes = new string[5];

                        //estamos num dia vazio
                        entryTimes[0] = string.Empty;
                        exitTimes[0] = string.Empty;
                        entryTimes[1] = string.Empty;
                        exitTimes[1] = string.Empty;
                        entryTimes[2] = string.Empty;
                        exitTimes[2] = string.Empty;
                        entryTimes[3] = string.Empty;
                        exitTimes[3] = string.Empty;
                        entryTimes[4] = string.Empty;
                        exitTimes[4] = string.Empty;

                        result.Rows.Add(new EmployeeTaskManagementReportRowsViewModel
                        {
                            IdEmployee = idEmployee,
                            Date = currentDate,
                            WeekDayName = BusinessCalendarHelper.GetWeekDayName(currentDate, 0),
                            MovEntry1 = entryTimes[0] ?? string.Empty,
                            MovExit1 = exitTimes[0] ?? string.Empty,
                            MovEntry2 = entryTimes[1] ?? string.Empty,
                            MovExit2 = exitTimes[1] ?? string.Empty,
                            MovEntry3 = entryTimes[2] ?? string.Empty,
                            MovExit3 = exitTimes[2] ?? string.Empty,
                            MovEntry4 = entryTimes[3] ?? string.Empty,
                            MovExit4 = exitTimes[3] ?? string.Empty,
                            MovEntry5 = entryTimes[4] ?? string.Empty,
                            MovExit5 = exitTimes[4] ?? string.Empty,
                            EfectiveHours = "00:00",
                            ExtraInfo = string.Empty
                        });
                    }
                }

                // Empty-day rows add no time, so an employee with only empty days gets rows but no
                // summary.
                if (totalEfectiveTimeForEmployee.TotalMinutes > 0)
                {
                    result.TaskManagement.Add(new EmployeeTaskManagementReportTaskViewModel
                    {
                        IdEmployee = idEmployee,
                        Number = employeeDetails.Number,
                        Name = employeeDetails.Name,
                        DepName = employeeDetails.DepartmentName,
                        RhEmployeeNumber = employeeDetails.RhEmployeeNumber,
                        TotalEfectiveHours = totalEfectiveTimeForEmployee
                    });
                }
            }

            // Rows follow idEmployeeList order, then day order, then the order in which each work
            // code first appears in the day.
            return result;
        }

        /// <summary>
        /// Dados para o ecrã tarefas (mapa semanal).
        /// Monta, por colaborador, 7 <see cref="TaskManagementWeekViewDayCellDto"/> de segunda a domingo, com horas
        /// apuradas em movimentos de tarefas.
        /// </summary>
        public IReadOnlyList<TaskManagementWeekViewRowDto> GetMovementsWeekViewRows(List<Guid> employeeIds, DateTime weekReferenceDate)
        {
            // An empty list is returned for a null or empty selection, without any query.
            var rows = new List<TaskManagementWeekViewRowDto>();

            if (employeeIds == null || employeeIds.Count == 0)
            {
                return rows;
            }

            // Segunda-feira da semana que contém a data de referência
            var mondayDate = GetWeekStartMonday(weekReferenceDate.Date);
            // Monday at midnight plus seven days, minus one second, gives Sunday 23:59:59. This is
            // the inclusive end for the single movement query of the week.
            var sundayEnd = mondayDate.AddDays(7).AddSeconds(-1);

            // Movements for all employees and the whole week are fetched once.
            // BuildWeekViewDayCell then filters them per employee and day.
            var movements = pLogic.TaskManagementRepository.GetTaskManagementMovements(employeeIds, mondayDate, sundayEnd);

            foreach (var idEmployee in employeeIds)
            {
                var employeeAggregate = pLogic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                // Skipped when the employee is missing from EmployeeDetails or its Employee is not
                // an EmployeeDto, since the break adjustment needs that EmployeeDto.
                if (employeeAggregate?.Employee is not EmployeeDto employee)
                {
                    continue;
                }

                var employeeRow = new TaskManagementWeekViewRowDto
                {
                    IdEmployees = idEmployee,
                    Number = employeeAggregate.Number,
                    Name = employeeAggregate.Name
                };

                // Cell i belongs to Monday plus i days, so ApplyDayCell receives 0 for Monday
                // through 6 for Sunday.
                var currentDate = mondayDate;

                //Construir as 7 células de dia.
                for (int i = 0; i < 7; i++)
                {
                    var cell = BuildWeekViewDayCell(movements, idEmployee, currentDate, employee);
                    employeeRow.ApplyDayCell(i, cell);
                    currentDate = currentDate.AddDays(1);
                }

                // Every listed employee that has an EmployeeDto gets a row, even when all seven
                // cells are empty.
                rows.Add(employeeRow);
            }

            return rows;
        }

        /// <summary>
        /// Segunda-feira da semana que contém a data dada (ISO: semana começa na Segunda).
        /// </summary>
        private static DateTime GetWeekStartMonday(DateTime selectedDate) => selectedDate.DayOfWeek switch
        {
            DayOfWeek.Monday => selectedDate.Date,
            DayOfWeek.Tuesday => selectedDate.Date.AddDays(-1),
            DayOfWeek.Wednesday => selectedDate.Date.AddDays(-2),
            DayOfWeek.Thursday => selectedDate.Date.AddDays(-3),
            DayOfWeek.Friday => selectedDate.Date.AddDays(-4),
            DayOfWeek.Saturday => selectedDate.Date.AddDays(-5),
            DayOfWeek.Sunday => selectedDate.Date.AddDays(-6),
            _ => selectedDate.Date
        };

        /// <summary>
        /// Builds one day cell. It filters the week's movements to this employee and the day from
        /// 00:00 to 23:59:59, then in one pass joins the times, display names and task names into
        /// strings and sums positional pairs. AdjustHoursForBreaks then receives the movement count
        /// and may subtract the scheduled break before the cell is filled.
        /// </summary>
        private TaskManagementWeekViewDayCellDto BuildWeekViewDayCell(
            List<TaskManagementMovementRawDto> movements,
            Guid idEmployee,
            DateTime date,
            EmployeeDto employee)
        {
            var dayStart = date.Date;
            var dayEnd = dayStart.AddDays(1).AddSeconds(-1);

            /*
             * Filtrar movimentos do colaborador dentro do dia.
             * Ordenar cronologicamente — essencial para a lógica de pares entrada/saída.
             */
            var dayMovements = movements
                .Where(m => m.IdEmployees == idEmployee && m.Date >= dayStart && m.Date <= dayEnd)
                .OrderBy(m => m.Date)
                .ToList();

            string movDateTime = string.Empty;
            TimeSpan totalHours = TimeSpan.Zero;
            string tasksInDay = string.Empty;
            string employees = string.Empty;

            //Calcular horas e construir listas auxiliares
            for (int i = 0; i < dayMovements.Count; i++)
            {
                var mov = dayMovements[i];
                // Approved movements are followed by "; " and others by " (P); ", which flags
                // pending ones in the Movements text. Example: an approved 08:00 and a pending
                // 12:00 give "08:00; 12:00 (P); ".
                string separator = mov.Approved ? "; " : " (P); ";

                // Each movement adds its display name plus "; ". Movements without a name add just
                // "; ", so the list keeps one entry per movement, repeats included.
                employees += GetMovementUserDisplayName(mov) + "; ";

                var time = mov.Date;
                // Formatted straight from the stored Date with HH:mm. The IgnoreSecondsOfMovements
                // conversion used by the reports is not applied here.
                movDateTime += time.ToString("HH:mm") + separator;

                // A task name is appended only when its text does not already occur anywhere in
                // the joined string. A null task becomes empty text, which any string contains, so
                // it is never appended.
                if (!tasksInDay.Contains(mov.Task ?? string.Empty))
                {
                    var taskName = mov.Task ?? string.Empty;
                    tasksInDay += string.IsNullOrEmpty(tasksInDay) ? taskName : " | " + taskName;
                }

                /*
                 * Parear par entrada/saída pela posição na lista ordenada.
                 * Pares: (0,1), (2,3), (4,5)... — nunca usa alternância por tipo.
                 */
                if (i % 2 == 1)
                {
                    // Each odd index closes the pair opened by the previous movement, whatever
                    // their types. Example: 08:00, 12:00, 13:00, 17:30 gives 4h plus 4h30, which
                    // is 8h30. A fifth movement would stay unpaired.
                    totalHours += time - dayMovements[i - 1].Date;
                }
            }

            // Receives the count of all day movements, including an unpaired last one. Hours is
            // then formatted with hh:mm from the adjusted total.
            AdjustHoursForBreaks(employee, dayMovements.Count, date, ref totalHours);

            //Construir o resultado do dia.
            var cell = new TaskManagementWeekViewDayCellDto
            {
                Date = dayStart.ToString("yyyy-MM-dd"),
                Movements = movDateTime,
                Hours = totalHours.ToString(@"hh\:mm"),
                Tasks = tasksInDay,
                Employees = employees
            };

            return cell;
        }
        /// <summary>
        /// Para movimentos manuais ("Inserido por"): utilizador administrador principal ou cofre LP → "(Administrador)";
        /// restantes utilizadores → primeiro e último elemento do nome do utilizador encontrado em <see cref="track.domain.Entities.UserDto"/>.
        /// Movimentos com leitor: sem indicação (string vazia).
        /// </summary>
        private string GetMovementUserDisplayName(TaskManagementMovementRawDto mov)
        {
            // Only movements whose Device equals AppIdentifiers.idDevices get a name. Any other
            // device yields an empty string.
            if (mov.Device != AppIdentifiers.idDevices)
            {
                return string.Empty;
            }

            // A movement without a user id, null or empty, gets no name.
            if (mov.IdUser == null || mov.IdUser == Guid.Empty)
            {
                return string.Empty;
            }

            var idUser = mov.IdUser.Value;

            // The two administrator identifiers return the fixed " (Administrador) " label without
            // a user lookup.
            if (idUser == AppIdentifiers.idUsers || idUser == AppIdentifiers.idUsersLP)
            {
                return " (Administrador) ";
            }

            // A user missing from AuxiliarTables.Users, or a null Users list, yields an empty
            // string.
            var userDto = pLogic.AuxiliarTables.Users?.FirstOrDefault(x => x.IdUsers == idUser);
            if (userDto == null)
            {
                return string.Empty;
            }

            var nameToSplit = userDto.Name ?? string.Empty;

            // A blank user name falls back to the linked employee's name in
            // AuxiliarTables.Employees. When no employee is found, the name stays empty.
            if (string.IsNullOrWhiteSpace(nameToSplit))
            {
                var emp = pLogic.AuxiliarTables.Employees?.FirstOrDefault(x => x.IdEmployees == userDto.IdEmployees);
                if (emp != null)
                {
                    nameToSplit = emp.Name ?? string.Empty;
                }
            }

            // Names of three or more words are shortened to the first and last word, and shorter
            // names are returned whole. Example: "A B C D" gives " (A D) " and "A B" gives " (A B)
            // ", while an empty name gives " () ".
            var parts = nameToSplit.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 2)
            {
                return " (" + parts[0] + " " + parts[parts.Length - 1] + ") ";
            }

            return " (" + nameToSplit + ") ";
        }

        /// <summary>
        /// Subtracts the expected break of the day's schedule from totalHours in place, when the
        /// employee's settings ask for it. The checks run in order: a schedule that day; then
        /// RemoveLunchHour equal to 1, or RemoveLunchHourWithoutMoviments equal to 1 with exactly
        /// two movements; then a positive break; then the minimum-work exemption. Any failing check
        /// leaves totalHours unchanged.
        /// </summary>
        private void AdjustHoursForBreaks(EmployeeDto employee, int movementsCount, DateTime date, ref TimeSpan totalHours)
        {
            /*
             * Condição para remover intervalo da folha de ponto:
             * RemoveLunchHour == 1 (sempre) OU
             * RemoveLunchHourWithoutMoviments == 1 E apenas 2 movimentos no dia (entrada e saída).
             */
            bool removeLunchHourCondition = employee.RemoveLunchHour.GetValueOrDefault() == 1;
            // GetValueOrDefault turns a null setting into 0, which never enables removal.
            bool removeLunchHourWithoutMovimentsCondition = employee.RemoveLunchHourWithoutMoviments.GetValueOrDefault() == 1;

            // The schedule is read on every call, before the employee settings are tested. An
            // employee without a schedule that day keeps the full total.
            var scheduleOfDay = pLogic.Core.GetScheduleFromDate(employee.IdEmployees, date);
            if (!scheduleOfDay.EmployeeHasSchedule)
            {
                return;
            }

            // Example: RemoveLunchHour 0 and RemoveLunchHourWithoutMoviments 1 with four movements
            // returns here. With two movements, the break removal goes on.
            if (!removeLunchHourCondition && (!removeLunchHourWithoutMovimentsCondition || movementsCount != 2))
            {
                return;
            }

            // A new WorkResumeDto is handed to GetExpectedBreakTimeFromSchedule, and its
            // BreakHoursToRemoveTimeSpan is read afterwards. A value of zero or below means there
            // is nothing to subtract.
            var expectedBreakHours = new WorkResumeDto();
            pLogic.Core.GetExpectedBreakTimeFromSchedule(scheduleOfDay, expectedBreakHours);
            if (expectedBreakHours.BreakHoursToRemoveTimeSpan.TotalMinutes <= 0)
            {
                return;
            }

            /*
             * NotDiscountBreakIfWorkLessThanMinutes, número em minutos
             * (Ex: Se está a 0, sempre retira).
             * (Ex: Se está a 180, não retira intervalo ao horário de 2h30 mas retira a quem trabalha 3h30).
             */
            if (scheduleOfDay.NotDiscountBreakIfWorkLessThanMinutes > 0 &&
                movementsCount == 2 &&
                totalHours.TotalMinutes < scheduleOfDay.NotDiscountBreakIfWorkLessThanMinutes)
            {
                // The exemption applies only with exactly two movements. With RemoveLunchHour set
                // and four movements, the break is subtracted however short the day is.
                return;
            }

            // The result never goes below zero. Example: with a 1h break, 8h30 becomes 7h30 and 45
            // minutes becomes 0.
            if (totalHours <= expectedBreakHours.BreakHoursToRemoveTimeSpan)
            {
                totalHours = TimeSpan.Zero;
            }
            else
            {
                totalHours -= expectedBreakHours.BreakHoursToRemoveTimeSpan;
            }
        }

        /// <summary>
        /// Delegates entirely to TaskManagementHoursByDepartmentReportBuilder.Build, passing the
        /// logic context and the filters unchanged. No period normalisation is done here, unlike
        /// the other reports.
        /// </summary>
        public TaskManagementHoursByDepartmentReportViewModel GetHoursByDepartmentReport(
            IReadOnlyList<Guid> taskIds,
            IReadOnlyList<Guid> employeeIds,
            IReadOnlyList<Guid> departmentIds,
            DateTime startDate,
            DateTime endDate)
        {
            return TaskManagementHoursByDepartmentReportBuilder.Build(pLogic, taskIds, employeeIds,
                departmentIds, startDate, endDate);
        }
    }
}
