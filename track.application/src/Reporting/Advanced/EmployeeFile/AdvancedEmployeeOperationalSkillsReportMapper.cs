/*
 * Turns each loaded operational-skill record of the selected employees into one report row. Each
 * row carries the employee's identity and photo, the skill name looked up in the operational
 * requirements table, and the formatted end date. Identity data and photos are loaded once per
 * call as dictionaries keyed by employee id, and every row reuses them. The finished rows are
 * sorted by employee number and then by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Mapeia EmployeeOperationalSkillDto para a view model de habilidades operacionais.
    /// </summary>
    public static class AdvancedEmployeeOperationalSkillsReportMapper
    {
        public static List<OperationalSkillsRowViewModel> Map(ILogicContext logic, IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<OperationalSkillsRowViewModel>();
            // An empty id list returns the empty list at once, so no display map, photos or skill
            // records are loaded, and callers get an empty list rather than null.
            if (employeeIds.Count == 0)
                return rows;

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var items = AdvancedEmployeeFileReportDataLoader.LoadOperationalSkills(logic, employeeIds);
            var operationalRequirements = logic.AuxiliarTables.OperationalRequirements;

            foreach (var item in items)
            {
                // Each record gets a new row, and the employee columns are filled from the shared
                // maps using that record's own employee id.
                var row = CreateRow(item.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                row.OperationalSkillName = AdvancedEmployeeReportMapperHelper.LookupName(
                    operationalRequirements,
                    r => r.IdOperationalRequirements,
                    r => r.Name ?? string.Empty,
                    item.IdOperationalRequirements);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.DateEnd);
                rows.Add(row);
            }

            // OrderBy is stable, so one employee's records keep the order the loader returned them
            // in. Ties on number are broken by name, compared case-insensitively in the current
            // culture, so "ana" sorts before "Bruno".
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Only builds the row and fills the employee columns. Map sets the skill columns
        /// afterwards.
        /// </summary>
        private static OperationalSkillsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new OperationalSkillsRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
