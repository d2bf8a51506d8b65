/*
 * Flat row giving one vehicle licence plate of an employee as text.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha matrículas")]
public sealed class LicensePlatesRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Matrícula")]
    public string Plate { get; set; } = string.Empty;
}
