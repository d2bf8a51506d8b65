/*
 * Builds the license-plate report for the selected employees. Employee ids come from the filters.
 * The mapper loads display info, photos and plate records for those ids, creates one row per plate
 * with the employee's identity and the plate text, and returns the rows ordered by employee number
 * and then by name, case-insensitively under the current culture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeLicensePlatesDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-license-plates";

        public string DisplayName => "Ficha — Matrículas";

        public System.Type ViewModelType => typeof(LicensePlatesRowViewModel);

        /// <summary>
        /// Runs synchronously and wraps the finished list in a completed task.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeLicensePlatesReportMapper.Map(logic, employeeIds));
        }
    }

    public static class AdvancedEmployeeLicensePlatesReportMapper
    {
        public static List<LicensePlatesRowViewModel> Map(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
        {
            var rows = new List<LicensePlatesRowViewModel>();
            // When no employees match the filters, an empty list is returned without calling any
            // loader.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var plates = AdvancedEmployeeFileReportDataLoader.LoadPlates(logic, employeeIds);

            foreach (var entity in plates)
            {
                // An employee with two plates gets two rows, and an employee with none gets no
                // row.
                var row = CreateRow(entity.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                // A null plate becomes empty text.
                row.Plate = entity.Plate ?? string.Empty;
                rows.Add(row);
            }

            // The stable sort keeps one employee's plates in the loader's order.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, System.StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        private static LicensePlatesRowViewModel CreateRow(
            System.Guid employeeId,
            IReadOnlyDictionary<System.Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<System.Guid, byte[]> photoByEmployeeId)
        {
            var row = new LicensePlatesRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
