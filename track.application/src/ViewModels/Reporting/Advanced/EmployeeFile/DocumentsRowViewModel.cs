/*
 * Flat row for one employee document: its type, expiry date and file name, all as text. The row
 * has no property for the file contents.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha documentos")]
public sealed class DocumentsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Tipo")]
    public string DocumentTypeName { get; set; } = string.Empty;

    [DisplayName("Data validade")]
    public string ExpirationDate { get; set; } = string.Empty;

    [DisplayName("Ficheiro")]
    public string FileName { get; set; } = string.Empty;
}
