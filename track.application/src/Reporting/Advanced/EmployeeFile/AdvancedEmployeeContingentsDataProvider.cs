/*
 * Serves the contingent settings report. The provider resolves employee ids from the filters and
 * passes them to the mapper. The mapper loads display data, photos and contingent records for
 * those ids and makes one row per record. Each row holds the employee identity, the contingent
 * name from the auxiliary table and formatted start and end dates. It also holds the fixed value
 * as text and the calculation kind, period and days-or-hours fields turned into names by the data
 * loader's resolvers. Rows are sorted by employee number, then by name, and returned boxed in a
 * completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Provider do relatório de contingentes do funcionário.
    /// </summary>
    public sealed class AdvancedEmployeeContingentsDataProvider : IAdvancedReportDataProvider
    {
        /// <summary>
        /// Chave do relatório.
        /// </summary>
        public string ReportKindKey {
            get { return "employee-contingents"; }
        }

        /// <summary>
        /// Nome exibido.
        /// </summary>
        public string DisplayName {
            get { return "Ficha — Contingentes"; }
        }

        /// <summary>
        /// Tipo da ViewModel.
        /// </summary>
        public Type ViewModelType {
            // Matches the element type of the list that
            // AdvancedEmployeeContingentsReportMapper.Map returns.
            get { return typeof(ContingentsRowViewModel); }
        }

        /// <summary>
        /// Busca os dados.
        /// </summary>
        /// <param name="filters">Filtros.</param>
        /// <param name="logic">Logic.</param>
        /// <returns>Dados.</returns>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Runs synchronously before the task exists, so an exception here or in Map throws
            // from GetDataAsync itself.
            List<Guid> employeeIds =
                AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);

            // Boxed as object; callers cast it back to List<ContingentsRowViewModel>.
            Task<object> result = Task.FromResult<object>(
                AdvancedEmployeeContingentsReportMapper.Map(logic, employeeIds));

            return result;
        }
    }

    /// <summary>
    /// Mapper de contingentes do funcionário.
    /// </summary>
    public static class AdvancedEmployeeContingentsReportMapper
    {
        /// <summary>
        /// Mapeia os contingentes.
        /// </summary>
        /// <param name="logic">Logic.</param>
        /// <param name="employeeIds">Ids.</param>
        /// <returns>Linhas.</returns>
        public static List<ContingentsRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<ContingentsRowViewModel> result = new List<ContingentsRowViewModel>();

            // No ids means no loads at all and an empty list.
            if (employeeIds.Count == 0) {
                return result;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);

            Dictionary<Guid, byte[]> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

            List<EmployeeContingentDto> contingents =
                AdvancedEmployeeFileReportDataLoader.LoadContingents(logic, employeeIds);

            // The same AuxiliarTables.Contingents list that the contingent-values report reads,
            // matched on IdContingent here as well.
            List<ContingentDto> auxiliarContingents = logic.AuxiliarTables.Contingents;

            foreach (EmployeeContingentDto item in contingents) {
                ContingentsRowViewModel row = CreateRow(
                    item.IdEmployees,
                    employeeDisplayMap,
                    photoByEmployeeId);

                row.ContingentName = AdvancedEmployeeReportMapperHelper.LookupName(
                    auxiliarContingents,
                    entity => entity.IdContingent,
                    entity => entity.Name ?? string.Empty,
                    item.IdContingent);

                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.StartDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.EndDate);

                // CalcValues, Period and DaysOrHours are each turned into display text by a
                // resolver on the data loader, not by the mapper helper used for names and dates.
                row.CalculationKind = AdvancedEmployeeFileReportDataLoader.ResolveContingentCalcValueName(item.CalcValues);

                // FixedValue is shown through plain ToString(), with no format string.
                row.FixedValue = item.FixedValue.ToString();

                row.Period = AdvancedEmployeeFileReportDataLoader.ResolveContingentPeriodName(item.Period);
                row.DaysOrHours = AdvancedEmployeeFileReportDataLoader.ResolveContingentDaysOrHoursName(item.DaysOrHours);

                result.Add(row);
            }

            // OrderBy is stable, so equal number and name keep the loader's record order.
            return result
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Fills only the identity part of the row from the read-only maps built once per Map call.
        /// </summary>
        private static ContingentsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            ContingentsRowViewModel row = new ContingentsRowViewModel();

            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(
                row,
                employeeId,
                employeeDisplayMap,
                photoByEmployeeId);

            return row;
        }
    }
}
