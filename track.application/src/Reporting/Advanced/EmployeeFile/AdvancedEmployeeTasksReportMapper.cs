/*
 * Turns the employee-to-task records of the given employees into report rows. Display data and
 * photos are loaded once and shared by every row. Each record's task is named through the
 * auxiliary task table, and the rows are sorted by employee number and then by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeTasksReportMapper
    {
        public static List<TasksRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<TasksRowViewModel> rows = new List<TasksRowViewModel>();
            // Returning early skips every load when no employee is selected, and the caller still
            // gets an empty, non-null list.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            Dictionary<Guid, byte[]?> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            List<track.domain.Entities.EmployeeTaskManagementDto> raw =
                AdvancedEmployeeFileReportDataLoader.LoadTasks(logic, employeeIds);
            // The shared task table is read once and matched on IdTaskManagement. CodeAndName is
            // shown, and a null becomes an empty string. An employee with three tasks yields three
            // rows.
            List<track.domain.Entities.TaskManagementDto> tasks = logic.AuxiliarTables.TaskManagements;

            foreach (track.domain.Entities.EmployeeTaskManagementDto item in raw)
            {
                TasksRowViewModel row = CreateRow(item.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                row.TaskName = AdvancedEmployeeReportMapperHelper.LookupName(
                    tasks,
                    t => t.IdTaskManagement,
                    t => t.CodeAndName ?? string.Empty,
                    item.IdTaskManagement);
                rows.Add(row);
            }

            // The sort is stable, so one employee's tasks stay in the loader's order. Names that
            // differ only in case count as equal here.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Keeps row creation and identity filling together, so every row gets its employee fields
        /// before the task name is set.
        /// </summary>
        private static TasksRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]?> photoByEmployeeId)
        {
            TasksRowViewModel row = new TasksRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
