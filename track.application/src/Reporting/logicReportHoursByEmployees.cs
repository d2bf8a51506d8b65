/*
 * Builds the hours-by-employee report. For each selected employee and each work-resume day in the
 * range, it loads that day's punches and keeps only those with a task work code. It then writes
 * one row per task code with up to ten punch times and the time spent. One repository query
 * fetches all work resumes at once and they are split per employee in memory, while punches are
 * fetched per day and task names per code and day. Time is summed over entry/exit pairs, may be
 * reduced by a missing lunch break and is then rounded, and a second table lists the employees who
 * had at least one work resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using track.domain;
using track.domain.Entities;
using track.application.Helpers;
using track.application.Models;
using track.application.Dtos.Aggregates;
using track.infrastructure.logging;
using System.Linq;
using track.application.Interfaces;

namespace track.application.Reporting
{
    /// <summary>
    /// Report "Horas por colaborador": tempo por colaborador, dia e código de tarefa,
    /// calculado a partir das marcações com código de tarefa.
    /// </summary>
    public class logicReportHoursByEmployees
    {
        /// <summary>
        /// Popula o DataTable de resultado (por colaborador/data/tarefa) e a lista de colaboradores.
        /// </summary>
        public static DataTable ConsultData(
            ILogicContext pLogic,
            ArrayList selectedIdEmployees,
            DateTime searchStart,
            DateTime searchStop,
            ref DataTable result,
            ref DataTable selectedEmployees)
        {
            // Each selected item is converted with ToString and Guid.Parse. This runs before the
            // try block, so a null item or a non-GUID value throws to the caller instead of being
            // logged.
            var employeeIds = selectedIdEmployees.Cast<object>()
                .Select(x => Guid.Parse(x.ToString())).ToList();

            // Whatever tables the caller passed are replaced. The new result table is also the
            // return value, so the ref argument and the returned table are the same object. The
            // order of its columns fixes the order of the positional values in the Rows.Add call
            // below.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));

            // Holds one row per employee with work resumes in the range: id, number, name,
            // department and RH number.
            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(int));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));
            selectedEmployees.Columns.Add("rhEmployeeNumber", typeof(string));

            try
            {
                // A single query covers every selected employee and the whole date range. The
                // seven false flags are passed as they stand, and the result is split per employee
                // below.
                var aggregates = pLogic.WorkResumeRepository.GetWorkResumeAggregate(
                    employeeIds, searchStart, searchStop,
                    false, false, false, false, false, false, false);

                // Employees are processed in selection order; an id selected twice is processed
                // twice, duplicating its rows in both tables.
                foreach (var idEmployee in employeeIds)
                {
                    var number = 0;
                    var name = string.Empty;
                    var departmentName = string.Empty;
                    var rhNumber = string.Empty;

                    var employeeWorkResumes = aggregates.Where(x => x.WorkResume.IdEmployee == idEmployee).ToList();
                    if (employeeWorkResumes == null)
                    {
                        continue;
                    }

                    // number, name, department and RH number are overwritten on every work resume,
                    // so the selectedEmployees row carries the values of the employee's last work
                    // resume.
                    foreach (var wr in employeeWorkResumes)
                    {
                        number = wr.Employee.Number;
                        name = wr.Employee.Name;
                        departmentName = wr.Department.Name;
                        rhNumber = wr.Employee.RhEmployeeNumber ?? string.Empty;

                        DateTime date = wr.WorkResume.Date;
                        var weekDayName = BusinessCalendarHelper.GetWeekDayName(date, 0);

                        string movEntry1 = string.Empty;
                        string movExit1 = string.Empty;
                        string movEntry2 = string.Empty;
                        string movExit2 = string.Empty;
                        string movEntry3 = string.Empty;
                        string movExit3 = string.Empty;
                        string movEntry4 = string.Empty;
                        string movExit4 = string.Empty;
                        string movEntry5 = string.Empty;
                        string movExit5 = string.Empty;
                        string efectiveHours = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(new DateTime(1999, 1, 1, 0, 0, 0), false);
                        string taskName = "";

                        // Marcações da jornada do dia.
                        var movements = pLogic.MovementRepository.GetAggregateList(new MovementAggregateFilter
                        {
                            EmployeeIds = new List<Guid> { wr.WorkResume.IdEmployee },
                            StartDate = wr.WorkResume.StartOfDay,
                            EndDate = wr.WorkResume.EndOfDay,
                            OnlyTimeMovements = true
                        });

                        // Counts task punches across all codes for the day; the lunch deduction
                        // below requires this total as well as the punches of the row's code.
                        int taskMovementCount = 0;
                        // Maps each task code to its punch times in the order the repository
                        // returned them. The pairing below takes entries and exits strictly by
                        // that order.
                        var movementsByWorkCode = new Dictionary<string, List<DateTime>>();
                        // With no punches the dictionary stays empty and the day produces no rows,
                        // though the work resume still counts for selectedEmployees.
                        if (movements != null)
                        {
                            // Códigos de trabalho padrão não são tarefas.
                            var standardWorkCodes = new HashSet<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
                            // Null movements are skipped and a null WorkCode is read as "0".
                            // Untagged punches therefore count as standard and never reach a task
                            // row.
                            var taskMovements = movements
                                .Where(m => m.Movement != null && !standardWorkCodes.Contains(m.Movement.WorkCode ?? "0"))
                                .ToList();
                            taskMovementCount = taskMovements.Count;

                            foreach (var movement in taskMovements)
                            {
                                var movementDate = movement.Movement.Date;
                                // When this parameter is set, each punch is truncated to the whole
                                // minute before grouping. 09:00:45 becomes 09:00:00, so every
                                // duration is a whole number of minutes.
                                if (pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements)
                                {
                                    movementDate = new DateTime(movementDate.Year, movementDate.Month, movementDate.Day, movementDate.Hour, movementDate.Minute, 0);
                                }

                                string workCode = movement.Movement.WorkCode ?? "0";
                                if (!movementsByWorkCode.ContainsKey(workCode))
                                {
                                    movementsByWorkCode.Add(workCode, new List<DateTime>());
                                }
                                movementsByWorkCode[workCode].Add(movementDate);
                            }
                        }

                        // Each distinct task code produces one report row. The punch strings are
                        // reset here so that a code with fewer punches shows no times left over
                        // from the previous code.
                        foreach (string workCode in movementsByWorkCode.Keys)
                        {
                            var taskTime = new TimeSpan(0, 0, 0);
                            bool insideTask = false;
                            movEntry1 = string.Empty;
                            movExit1 = string.Empty;
                            movEntry2 = string.Empty;
                            movExit2 = string.Empty;
                            movEntry3 = string.Empty;
                            movExit3 = string.Empty;
                            movEntry4 = string.Empty;
                            movExit4 = string.Empty;
                            movEntry5 = string.Empty;
                            movExit5 = string.Empty;

                            var dates = movementsByWorkCode[workCode];
                            // Even indexes act as entries and odd ones as exits, and each odd
                            // index adds the gap to the previous punch. For 09:00, 10:30, 14:00,
                            // 15:00 the sum is 1:30 plus 1:00, giving 2:30. A trailing unpaired
                            // entry adds nothing.
                            for (int i = 0; i < dates.Count; i++)
                            {
                                // Soma o tempo entre cada entrada e a saída seguinte.
                                if (insideTask)
                                {
                                    taskTime = taskTime.Add(dates[i] - dates[i - 1]);
                                }
                                insideTask = !insideTask;

                                // Only the first ten punches get a display column; an eleventh or
                                // later punch still counts toward taskTime through the pairing
                                // above.
                                switch (i)
                                {
                                    case 0:
                                        movEntry1 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 1:
                                        movExit1 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 2:
                                        movEntry2 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 3:
                                        movExit2 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 4:
                                        movEntry3 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 5:
                                        movExit3 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 6:
                                        movEntry4 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 7:
                                        movExit4 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 8:
                                        movEntry5 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                    case 9:
                                        movExit5 = DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(dates[i], false);
                                        break;
                                }
                            }

                            // The deduction requires both the day-wide count and this code's count
                            // to be 2. A day that also has another task's punches therefore gets
                            // no deduction, even if this code has a single pair.
                            try
                            {
                                // Desconta a pausa de almoço em falta quando só há uma entrada e uma saída.
                                if (taskMovementCount == 2 && dates.Count == 2)
                                {
                                    // Each employee flag counts as set only when its value is
                                    // exactly 1, and a null flag reads as 0. The deduction is also
                                    // skipped when the work resume's schedule is
                                    // AppIdentifiers.idSchedules.
                                    bool removeLunchHour = wr.Employee.RemoveLunchHour.GetValueOrDefault() == 1;
                                    bool removeLunchHourWithoutMovements = wr.Employee.RemoveLunchHourWithoutMoviments.GetValueOrDefault() == 1;
                                    if ((removeLunchHour || removeLunchHourWithoutMovements) && wr.WorkResume.IdSchedule != AppIdentifiers.idSchedules)
                                    {
                                        DateTime expectedBreakHours = wr.WorkResume.ExpectedBreakHours;
                                        DateTime breakHours = wr.WorkResume.BreakHours;
                                        // Only a shortfall is deducted. With an expected break of
                                        // 01:00 and a recorded break of 00:20, 40 minutes come off
                                        // taskTime; a recorded break at or above the expected one
                                        // leaves it unchanged.
                                        if (expectedBreakHours > breakHours)
                                        {
                                            taskTime = taskTime.Subtract(expectedBreakHours - breakHours);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure here is logged, and the row is still written with the
                                // time before deduction.
                                AppLog.Log.Error("", ex);
                            }

                            // Rounding comes after the lunch deduction, with pLogic passed to the
                            // helper. The result is shown as hours and minutes, so 2 hours 30
                            // minutes becomes "02:30".
                            taskTime = TimeRoundingHelper.RoundTaskTime(pLogic, taskTime);
                            efectiveHours = taskTime.ToString("hh\\:mm");

                            taskName = workCode;
                            // The task is looked up by its Code column once per code and day. The
                            // code itself stays as the label when no task matches or the task's
                            // name is null.
                            var task = pLogic.CrudService.GetByColumn<TaskManagementDto>(workCode, "Code").FirstOrDefault();
                            if (task != null)
                            {
                                taskName = task.Name ?? taskName;
                            }

                            // Values are positional and must follow the column order defined where
                            // result is built; the task label goes into the extraInfo column.
                            result.Rows.Add(
                                wr.WorkResume.IdEmployee.ToString(),
                                number,
                                name,
                                departmentName,
                                DateTimeHelper.DateTimeToStringToShowToUser(date),
                                weekDayName,
                                movEntry1, movExit1,
                                movEntry2, movExit2,
                                movEntry3, movExit3,
                                movEntry4, movExit4,
                                movEntry5, movExit5,
                                efectiveHours,
                                taskName);
                        }
                    }

                    // Lista mestra de funcionários selecionados.
                    if (employeeWorkResumes.Count > 0)
                    {
                        // Added only for employees with at least one work resume in the range,
                        // even when none of their days produced a task row.
                        selectedEmployees.Rows.Add(
                            idEmployee.ToString(),
                            number,
                            name,
                            departmentName,
                            rhNumber);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops processing of the remaining employees and is only logged; the
                // caller then gets whatever rows were already added.
                AppLog.Log.Error("", e);
            }

            return result;
        }
    }
}
