/*
 * Builds the employee-file report that lists the document types linked to each selected employee.
 * The provider turns the filters into employee ids and passes them to the mapper. The mapper loads
 * display info, photos and the employee–document-type links for those ids, then builds one row per
 * link. Each row holds the employee's identity fields and a type name looked up in the auxiliary
 * document-type table, and the rows come back sorted by employee number and then by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Callers find this provider by ReportKindKey and use ViewModelType to read the untyped object
    /// that GetDataAsync returns.
    /// </summary>
    public sealed class AdvancedEmployeeDocumentTypesDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-document-types";

        public string DisplayName => "Ficha — Tipos de documentos";

        public System.Type ViewModelType => typeof(DocumentTypesRowViewModel);

        /// <summary>
        /// All work runs synchronously, and Task.FromResult only wraps the finished list in a
        /// completed task.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeDocumentTypesReportMapper.Map(logic, employeeIds));
        }
    }

    public static class AdvancedEmployeeDocumentTypesReportMapper
    {
        public static List<DocumentTypesRowViewModel> Map(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
        {
            var rows = new List<DocumentTypesRowViewModel>();
            // When the filters resolve to no employees, nothing is loaded and an empty list is
            // returned.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var documentTypesByEmployee = AdvancedEmployeeFileReportDataLoader.LoadDocumentTypes(logic, employeeIds);
            var documentTypes = logic.AuxiliarTables.DocumentTypes;

            // Each loaded link gives one row, so an employee with three linked types gets three
            // rows and an employee with none gets no row.
            foreach (var entity in documentTypesByEmployee)
            {
                var row = CreateRow(entity.IdEmployees, employeeDisplayMap, photoByEmployeeId);
                row.DocumentTypeName = AdvancedEmployeeReportMapperHelper.LookupName(
                    documentTypes,
                    documentType => documentType.Id,
                    documentType => documentType.Name ?? string.Empty,
                    entity.IdDocumentsType);
                rows.Add(row);
            }

            // OrderBy and ThenBy are stable, so rows with the same number and name stay in the
            // order the loader returned them.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, System.StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        private static DocumentTypesRowViewModel CreateRow(
            System.Guid employeeId,
            IReadOnlyDictionary<System.Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<System.Guid, byte[]> photoByEmployeeId)
        {
            var row = new DocumentTypesRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
