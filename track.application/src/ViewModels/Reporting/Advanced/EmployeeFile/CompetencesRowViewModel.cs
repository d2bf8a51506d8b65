/*
 * Flat row for one competence of an employee and its end date, both held as preformatted text.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha competências")]
public sealed class CompetencesRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Competência")]
    public string CompetenceName { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}
