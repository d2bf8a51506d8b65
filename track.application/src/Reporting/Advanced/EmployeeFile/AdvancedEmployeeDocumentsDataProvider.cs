/*
 * Builds the employee-file document report, with one row for each stored document of the selected
 * employees. Employee ids come from the filters. The mapper loads display info, photos and
 * documents for those ids. It fills each row with identity fields, the document type name, a
 * formatted expiration date and the file name. The rows come back sorted by employee number, then
 * by name, ignoring case under the current culture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public sealed class AdvancedEmployeeDocumentsDataProvider : IAdvancedReportDataProvider
    {
        public string ReportKindKey => "employee-documents";

        public string DisplayName => "Ficha — Documentos";

        public System.Type ViewModelType => typeof(DocumentsRowViewModel);

        /// <summary>
        /// The list is returned boxed as object, and callers read it through ViewModelType.
        /// </summary>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            var employeeIds = AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);
            return Task.FromResult<object>(AdvancedEmployeeDocumentsReportMapper.Map(logic, employeeIds));
        }
    }

    public static class AdvancedEmployeeDocumentsReportMapper
    {
        public static List<DocumentsRowViewModel> Map(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
        {
            var rows = new List<DocumentsRowViewModel>();
            // Every lookup is skipped when the filters resolved to no employees.
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            // The display and photo maps are built once for all ids and then shared by every row,
            // so no per-document load is needed.
            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var documents = AdvancedEmployeeFileReportDataLoader.LoadDocuments(logic, employeeIds);
            // The auxiliary document-type table is read once, and LookupName matches each
            // document's IdDocumentsType against its Id.
            var documentTypes = logic.AuxiliarTables.DocumentTypes;

            foreach (var entity in documents)
            {
                var row = CreateRow(entity.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                row.DocumentTypeName = AdvancedEmployeeReportMapperHelper.LookupName(
                    documentTypes,
                    documentType => documentType.Id,
                    documentType => documentType.Name ?? string.Empty,
                    entity.IdDocumentsType);
                row.ExpirationDate = AdvancedEmployeeReportMapperHelper.FormatDate(entity.ExpirationDate);
                // A document with a null name gets an empty file name instead.
                row.FileName = entity.Name ?? string.Empty;
                rows.Add(row);
            }

            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, System.StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Fills only the identity fields from the shared maps, and the caller then sets the
        /// document fields.
        /// </summary>
        private static DocumentsRowViewModel CreateRow(
            System.Guid employeeId,
            IReadOnlyDictionary<System.Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<System.Guid, byte[]> photoByEmployeeId)
        {
            var row = new DocumentsRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
