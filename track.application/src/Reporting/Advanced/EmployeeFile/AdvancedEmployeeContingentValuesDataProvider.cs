/*
 * Serves the contingent balance report. The provider resolves employee ids from the filters and
 * passes them to the mapper. The mapper loads display data, photos and contingent value records
 * for those ids. It makes one row per record, holding the employee identity, the contingent name
 * from the auxiliary contingents table, formatted start and end dates, and the balance and used
 * figures in days and in hours as text. The rows are sorted by employee number, then by name, and
 * returned boxed in a completed task.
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
    /// Provider do relatório de cálculo de contingentes do funcionário.
    /// </summary>
    public sealed class AdvancedEmployeeContingentValuesDataProvider : IAdvancedReportDataProvider
    {
        /// <summary>
        /// Chave do relatório.
        /// </summary>
        public string ReportKindKey {
            get { return "employee-contingent-values"; }
        }

        /// <summary>
        /// Nome exibido.
        /// </summary>
        public string DisplayName {
            get { return "Ficha — Cálculo contingentes"; }
        }

        /// <summary>
        /// Tipo da ViewModel.
        /// </summary>
        public Type ViewModelType {
            // Matches the element type of the list returned by
            // AdvancedEmployeeContingentValuesReportMapper.Map, which is the object in the task.
            get { return typeof(ContingentValuesRowViewModel); }
        }

        /// <summary>
        /// Busca os dados.
        /// </summary>
        /// <param name="filters">Filtros.</param>
        /// <param name="logic">Logic.</param>
        /// <returns>Dados.</returns>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Not an async method: resolving and mapping finish on the caller's thread, and their
            // exceptions throw from this call rather than faulting the task.
            List<Guid> employeeIds =
                AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);

            // Boxed as object; callers must cast it to List<ContingentValuesRowViewModel>.
            Task<object> result = Task.FromResult<object>(
                AdvancedEmployeeContingentValuesReportMapper.Map(logic, employeeIds));

            return result;
        }
    }

    /// <summary>
    /// Mapper de cálculo de contingentes do funcionário.
    /// </summary>
    public static class AdvancedEmployeeContingentValuesReportMapper
    {
        /// <summary>
        /// Mapeia os saldos dos contingentes.
        /// </summary>
        /// <param name="logic">Logic.</param>
        /// <param name="employeeIds">Ids.</param>
        /// <returns>Linhas.</returns>
        public static List<ContingentValuesRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<ContingentValuesRowViewModel> result = new List<ContingentValuesRowViewModel>();

            // An empty id list skips every load and returns the empty result.
            if (employeeIds.Count == 0) {
                return result;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);

            Dictionary<Guid, byte[]> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

            // These records point to their employee through IdEmployees, and that value is what
            // CreateRow receives below.
            List<EmployeeContingentValueDto> contingentValues =
                AdvancedEmployeeFileReportDataLoader.LoadContingentValues(logic, employeeIds);

            List<ContingentDto> auxiliarContingents = logic.AuxiliarTables.Contingents;

            foreach (EmployeeContingentValueDto item in contingentValues) {
                ContingentValuesRowViewModel row = CreateRow(
                    item.IdEmployees,
                    employeeDisplayMap,
                    photoByEmployeeId);

                // Name is matched on IdContingent in the auxiliary contingents table; a null Name
                // becomes an empty string.
                row.ContingentName = AdvancedEmployeeReportMapperHelper.LookupName(
                    auxiliarContingents,
                    entity => entity.IdContingent,
                    entity => entity.Name ?? string.Empty,
                    item.IdContingent);

                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.StartDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.EndDate);

                // The four balance and usage figures become text through plain ToString() with no
                // format string, unlike the dates, which go through FormatDate.
                row.BalanceDays = item.BalanceDays.ToString();
                row.BalanceHours = item.BalanceHours.ToString();
                row.UsedDays = item.UsedDays.ToString();
                row.UsedHours = item.UsedHours.ToString();

                result.Add(row);
            }

            // Ties on number and name keep load order, because OrderBy is stable, so one
            // employee's several contingents stay in the loader's sequence.
            return result
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Receives the maps as read-only views and only fills the identity part of the row.
        /// </summary>
        private static ContingentValuesRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            ContingentValuesRowViewModel row = new ContingentValuesRowViewModel();

            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(
                row,
                employeeId,
                employeeDisplayMap,
                photoByEmployeeId);

            return row;
        }
    }
}
