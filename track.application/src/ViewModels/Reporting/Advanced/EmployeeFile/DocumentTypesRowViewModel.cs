/*
 * Flat row naming one document type linked to an employee, beside the inherited employee columns.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha tipos de documentos")]
public sealed class DocumentTypesRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Tipo de documento")]
    public string DocumentTypeName { get; set; } = string.Empty;
}
