/*
 * Builds the hour-bank report for the selected employees, with one row per stored hour-package
 * record. Employee ids come from the filters. The mapper loads display info, photos and packages
 * for those ids. It copies the year, month name, raw balance and hour-formatted balance into each
 * row, and returns the rows sorted by employee number, then by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeHourPackageDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-hour-package";

        public string DisplayName => "Ficha — Bolsa de horas";

        public System.Type ViewModelType => typeof(HourPackageRowViewModel);

        /// <summary>
        /// Runs synchronously, and the completed task carries the row list as object for the caller
        /// to read through ViewModelType.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeHourPackageReportMapper.Map(logic, employeeIds));
        }
    }

    public static class AdvancedEmployeeHourPackageReportMapper
    {
        public static List<HourPackageRowViewModel> Map(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
        {
            var rows = new List<HourPackageRowViewModel>();
            // With no employee ids, no data is loaded and the result is empty.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var packages = AdvancedEmployeeFileReportDataLoader.LoadHourPackages(logic, employeeIds);

            foreach (var entity in packages)
            {
                var row = CreateRow(entity.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                row.Year = entity.Year.ToString();
                row.MonthName = AdvancedEmployeeFileReportDataLoader.ResolveMonthName(entity.Month);
                // Balance gets the default ToString text of its value, while BalanceHours takes
                // the preformatted hours string, so each row carries both forms.
                row.Balance = entity.Balance.ToString();
                row.BalanceHours = entity.BalanceHoursFormat ?? string.Empty;
                rows.Add(row);
            }

            // Name ties are ignored for case under the current culture, and rows still tied keep
            // the loader's order.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, System.StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Creates a row and fills only its employee identity from the two maps shared by all rows.
        /// </summary>
        private static HourPackageRowViewModel CreateRow(
            System.Guid employeeId,
            IReadOnlyDictionary<System.Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<System.Guid, byte[]> photoByEmployeeId)
        {
            var row = new HourPackageRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
