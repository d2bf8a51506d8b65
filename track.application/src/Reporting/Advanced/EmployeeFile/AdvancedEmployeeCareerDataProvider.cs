/*
 * Serves the career-function report. The provider resolves employee ids from the filters and hands
 * them to the mapper. The mapper loads display data, photos and career-function records for those
 * ids and turns each record into one row. Each row gets the employee identity, the function name
 * from the auxiliary career functions table, a formatted promotion flag, and formatted start and
 * end dates. All the work runs synchronously, and its result is wrapped in an already completed
 * task.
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
    /// Provider do relatório de categoria profissional do funcionário.
    /// </summary>
    public sealed class AdvancedEmployeeCareerDataProvider : IAdvancedReportDataProvider
    {
        /// <summary>
        /// Chave do relatório.
        /// </summary>
        public string ReportKindKey {
            get { return "employee-career"; }
        }

        /// <summary>
        /// Nome exibido.
        /// </summary>
        public string DisplayName {
            get { return "Ficha — Categoria profissional"; }
        }

        /// <summary>
        /// Tipo da ViewModel.
        /// </summary>
        public Type ViewModelType {
            // Names the element type of the list that GetDataAsync returns, so code that reads the
            // boxed result by this type gets CareerRowViewModel rows.
            get { return typeof(CareerRowViewModel); }
        }

        /// <summary>
        /// Busca os dados.
        /// </summary>
        /// <param name="filters">Filtros.</param>
        /// <param name="logic">Logic.</param>
        /// <returns>Dados.</returns>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // The method is not async, so ResolveEmployeeIds and Map run on the calling thread
            // before any task exists; an exception from either leaves GetDataAsync directly rather
            // than faulting the returned task.
            List<Guid> employeeIds =
                AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);

            // The list is boxed as object; a consumer must cast it back to
            // List<CareerRowViewModel> to read the rows.
            Task<object> result = Task.FromResult<object>(
                AdvancedEmployeeCareerReportMapper.Map(logic, employeeIds));

            return result;
        }
    }

    /// <summary>
    /// Mapper da categoria profissional do funcionário.
    /// </summary>
    public static class AdvancedEmployeeCareerReportMapper
    {
        /// <summary>
        /// Mapeia as categorias profissionais.
        /// </summary>
        /// <param name="logic">Logic.</param>
        /// <param name="employeeIds">Ids.</param>
        /// <returns>Linhas.</returns>
        public static List<CareerRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<CareerRowViewModel> result = new List<CareerRowViewModel>();

            // Stops before any loading when the filters resolved to no employees, returning an
            // empty list.
            if (employeeIds.Count == 0) {
                return result;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);

            Dictionary<Guid, byte[]> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

            List<EmployeeCareerFunctionDto> careerFunctions =
                AdvancedEmployeeFileReportDataLoader.LoadCareerFunctions(logic, employeeIds);

            List<CareerFunctionDto> auxiliarCareerFunctions = logic.AuxiliarTables.CareerFunctions;

            foreach (EmployeeCareerFunctionDto item in careerFunctions) {
                CareerRowViewModel row = CreateRow(
                    item.IdEmployee,
                    employeeDisplayMap,
                    photoByEmployeeId);

                // Name is matched on IdCareerFunction in the auxiliary table; a null Name becomes
                // an empty string.
                row.CareerFunctionName = AdvancedEmployeeReportMapperHelper.LookupName(
                    auxiliarCareerFunctions,
                    entity => entity.IdCareerFunction,
                    entity => entity.Name ?? string.Empty,
                    item.IdCareerFunction);

                // The promotion flag is passed through the helper rather than copied, in the same
                // way the dates below are.
                row.IsPromotion = AdvancedEmployeeReportMapperHelper.FormatNullableBool(
                    item.IsPromotion);

                row.StartDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.StartDate);
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.EndDate);

                result.Add(row);
            }

            // Ties on number and name keep the loader's record order, since OrderBy is stable; for
            // example, two functions of one employee stay in load order.
            return result
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The maps arrive as read-only views, so this step can only read the identity data shared
        /// by all rows, not change it.
        /// </summary>
        private static CareerRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            CareerRowViewModel row = new CareerRowViewModel();

            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(
                row,
                employeeId,
                employeeDisplayMap,
                photoByEmployeeId);

            return row;
        }
    }
}
