/*
 * Builds the leadership report, with one row for each superior link of the selected employees. The
 * provider resolves employee ids from the filters. The mapper loads display info, photos and the
 * superior links for those ids, along with the aggregated employee list used to name each leader.
 * Each row holds the employee's identity, the leader's name, the level and the approval type text,
 * and rows are sorted by employee number, then by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeLeadersDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-leaders";

        public string DisplayName => "Ficha — Liderança";

        public System.Type ViewModelType => typeof(LeadersRowViewModel);

        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeLeadersReportMapper.Map(logic, employeeIds));
        }
    }

    public static class AdvancedEmployeeLeadersReportMapper
    {
        public static List<LeadersRowViewModel> Map(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
        {
            var rows = new List<LeadersRowViewModel>();
            // An empty id list returns before any loading.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var superiors = AdvancedEmployeeFileReportDataLoader.LoadSuperiors(logic, employeeIds);
            // If the employee list is null, an empty sequence is used instead, and every leader
            // name then falls back to empty text.
            var details = logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<EmployeeAggregateDto>();

            foreach (var entity in superiors)
            {
                var row = CreateRow(entity.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                // Finds the leader by matching IdEmployeesSuperior against IdEmployees, scanning
                // the list once per row. The first match wins, and with no match the name becomes
                // empty.
                row.LeaderName = details.FirstOrDefault(x => x.IdEmployees == entity.IdEmployeesSuperior)?.Name ?? string.Empty;
                // The level is shown as the text of its value, and the approval type uses the
                // entity's own string form, with null shown as empty.
                row.Level = entity.Level.ToString();
                row.TypeOfApproval = entity.TypeOfLevelString ?? string.Empty;
                rows.Add(row);
            }

            // Sorting groups all superior rows of one employee together.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, System.StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        private static LeadersRowViewModel CreateRow(
            System.Guid employeeId,
            IReadOnlyDictionary<System.Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<System.Guid, byte[]> photoByEmployeeId)
        {
            var row = new LeadersRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
