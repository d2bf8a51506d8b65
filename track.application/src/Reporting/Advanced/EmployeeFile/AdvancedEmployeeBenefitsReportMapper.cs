/*
 * Builds one benefits-report row per employee benefit record for the given employees. It first
 * loads per-employee display data and photos, both keyed by employee id. It then loads the benefit
 * records and turns each one into a row. Each row carries that employee's identity and the benefit
 * name taken from the auxiliary benefits table. The rows come back ordered by employee number,
 * then by employee name, ignoring case under the current culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Mapper dos benefícios do funcionário.
    /// </summary>
    public static class AdvancedEmployeeBenefitsReportMapper
    {
        /// <summary>
        /// Mapeia os benefícios dos funcionários.
        /// </summary>
        /// <param name="logic">Logic.</param>
        /// <param name="employeeIds">Ids.</param>
        /// <returns>Linhas.</returns>
        public static List<BenefitsRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            // Returned unchanged when no ids are given, so no loader is called; a null id list
            // throws at the Count check instead.
            List<BenefitsRowViewModel> result = new List<BenefitsRowViewModel>();

            if (employeeIds.Count == 0) {
                return result;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);

            Dictionary<Guid, byte[]> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

            List<EmployeeBenefitDto> benefits =
                AdvancedEmployeeFileReportDataLoader.LoadBenefits(logic, employeeIds);

            // Source for benefit names; the name selector below turns a null Name into an empty
            // string rather than leaving it null.
            List<BenefitDto> auxiliarBenefits = logic.AuxiliarTables.Benefits;

            // One row per benefit record, so an employee with three benefits yields three rows and
            // one with none yields no row at all.
            foreach (EmployeeBenefitDto item in benefits) {
                BenefitsRowViewModel row = CreateRow(
                    item.IdEmployee,
                    employeeDisplayMap,
                    photoByEmployeeId);

                row.BenefitName = AdvancedEmployeeReportMapperHelper.LookupName(
                    auxiliarBenefits,
                    entity => entity.IdBenefit,
                    entity => entity.Name ?? string.Empty,
                    item.IdBenefit);

                result.Add(row);
            }

            // Sorting runs after every row exists; because OrderBy is stable, one employee's
            // several benefits keep the order the loader returned them in.
            return result
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Fills only the identity part of a row, reading the two maps that Map builds once, so
        /// they are not rebuilt for each record.
        /// </summary>
        private static BenefitsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            BenefitsRowViewModel row = new BenefitsRowViewModel();

            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(
                row,
                employeeId,
                employeeDisplayMap,
                photoByEmployeeId);

            return row;
        }
    }
}
