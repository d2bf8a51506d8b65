/*
 * Builds the hour-bank manual adjustments report for the selected employees. The provider turns
 * the filters into employee ids. The mapper loads display info, photos and the manual adjustment
 * records for those ids, and writes one row per record with the year, the month name and the
 * formatted balance. Rows come back ordered by employee number and then by name,
 * case-insensitively under the current culture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeHourPackageAdjustmentsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-hour-package-adjustments";

        public string DisplayName => "Ficha — Bolsa de horas — Ajustes manuais";

        public System.Type ViewModelType => typeof(HourPackageAdjustmentsRowViewModel);

        /// <summary>
        /// Runs synchronously and returns a completed task that holds a list of
        /// HourPackageAdjustmentsRowViewModel typed as object.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeHourPackageAdjustmentsReportMapper.Map(logic, employeeIds));
        }
    }

    public static class AdvancedEmployeeHourPackageAdjustmentsReportMapper
    {
        public static List<HourPackageAdjustmentsRowViewModel> Map(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
        {
            var rows = new List<HourPackageAdjustmentsRowViewModel>();
            // An empty id list returns at once, so no loader is called.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

            var manualAdjustments = AdvancedEmployeeFileReportDataLoader.LoadHourPackageAdjustments(logic, employeeIds);

            foreach (var entity in manualAdjustments)
            {
                var row = CreateRow(entity.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                // The year becomes display text, and the month number is turned into a name by
                // ResolveMonthName.
                row.Year = entity.Year.ToString();
                row.MonthName = AdvancedEmployeeFileReportDataLoader.ResolveMonthName(entity.Month);
                // Only the preformatted hours string is shown, and a null value becomes empty
                // text.
                row.BalanceHours = entity.BalanceHoursFormat ?? string.Empty;
                rows.Add(row);
            }

            // Rows are sorted only after all of them exist, so the loader's order matters only for
            // ties in number and name.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, System.StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        private static HourPackageAdjustmentsRowViewModel CreateRow(
            System.Guid employeeId,
            IReadOnlyDictionary<System.Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<System.Guid, byte[]> photoByEmployeeId)
        {
            var row = new HourPackageAdjustmentsRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
