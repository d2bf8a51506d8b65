/*
 * Serves the contracts report. The provider resolves employee ids from the filters and passes them
 * to the mapper. The mapper loads display data, photos and contract records for those ids. It
 * makes one row per contract record, holding the employee identity, the contract name from the
 * auxiliary contracts table, and the start and end dates as formatted text. The rows are sorted by
 * employee number, then by name, ignoring case, and returned boxed in a completed task.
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
    /// Provider do relatório de contratos do funcionário.
    /// </summary>
    public sealed class AdvancedEmployeeContractsDataProvider : IAdvancedReportDataProvider
    {
        /// <summary>
        /// Chave do relatório.
        /// </summary>
        public string ReportKindKey {
            get { return "employee-contracts"; }
        }

        /// <summary>
        /// Nome exibido.
        /// </summary>
        public string DisplayName {
            get { return "Ficha — Contratos"; }
        }

        /// <summary>
        /// Tipo da ViewModel.
        /// </summary>
        public Type ViewModelType {
            // Matches the element type of the list AdvancedEmployeeContractsReportMapper.Map
            // returns, which is the object the task carries.
            get { return typeof(ContractsRowViewModel); }
        }

        /// <summary>
        /// Busca os dados.
        /// </summary>
        /// <param name="filters">Filtros.</param>
        /// <param name="logic">Logic.</param>
        /// <returns>Dados.</returns>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Not async: resolving ids and mapping finish before the task is built, and their
            // exceptions throw out of this call.
            List<Guid> employeeIds =
                AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);

            // Boxed as object; a consumer must cast it back to List<ContractsRowViewModel>.
            Task<object> result = Task.FromResult<object>(
                AdvancedEmployeeContractsReportMapper.Map(logic, employeeIds));

            return result;
        }
    }

    /// <summary>
    /// Mapper de contratos do funcionário.
    /// </summary>
    public static class AdvancedEmployeeContractsReportMapper
    {
        /// <summary>
        /// Mapeia os contratos.
        /// </summary>
        /// <param name="logic">Logic.</param>
        /// <param name="employeeIds">Ids.</param>
        /// <returns>Linhas.</returns>
        public static List<ContractsRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<ContractsRowViewModel> result = new List<ContractsRowViewModel>();

            // With no ids, no contract, photo or display data is loaded and the empty list is
            // returned.
            if (employeeIds.Count == 0) {
                return result;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);

            Dictionary<Guid, byte[]> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

            List<EmployeeContractDto> contracts =
                AdvancedEmployeeFileReportDataLoader.LoadContracts(logic, employeeIds);

            // Contract names come from this list, matched on IdContract; a null Name becomes an
            // empty string.
            List<ContractDto> auxiliarContracts = logic.AuxiliarTables.Contracts;

            // One row per contract record, so an employee with several contracts appears once for
            // each of them.
            foreach (EmployeeContractDto item in contracts) {
                ContractsRowViewModel row = CreateRow(
                    item.IdEmployee,
                    employeeDisplayMap,
                    photoByEmployeeId);

                row.ContractName = AdvancedEmployeeReportMapperHelper.LookupName(
                    auxiliarContracts,
                    entity => entity.IdContract,
                    entity => entity.Name ?? string.Empty,
                    item.IdContract);

                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.StartDate);
                // The end date goes through FormatDateNullable while the start date goes through
                // FormatDate, so the two dates use different helpers.
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDateNullable(item.EndDate);

                result.Add(row);
            }

            // Stable ordering keeps one employee's several contracts in the loader's order when
            // number and name are equal.
            return result
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Reads the read-only maps built once in Map and fills only the identity part of the row.
        /// </summary>
        private static ContractsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            ContractsRowViewModel row = new ContractsRowViewModel();

            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(
                row,
                employeeId,
                employeeDisplayMap,
                photoByEmployeeId);

            return row;
        }
    }
}
