/*
 * Flat row for one aptitude exam of an employee, with its name, exam date, expiry date and
 * description. Dates are preformatted strings, so ordering by ExpirationDate compares text, not
 * dates.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha exames de aptidão")]
public sealed class AptitudeExamsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Exame")]
    public string ExamName { get; set; } = string.Empty;

    [DisplayName("Data exame")]
    public string ExamDate { get; set; } = string.Empty;

    [DisplayName("Data validade")]
    public string ExpirationDate { get; set; } = string.Empty;

    [DisplayName("Descrição")]
    public string Description { get; set; } = string.Empty;
}
