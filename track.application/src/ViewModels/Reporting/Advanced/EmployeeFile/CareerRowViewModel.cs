/*
 * Flat row for one professional category period of an employee, with its name, a promotion
 * indicator and start and end dates, all as text. IsPromotion is a string, not a bool.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha categoria profissional")]
public sealed class CareerRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Categoria profissional")]
    public string CareerFunctionName { get; set; } = string.Empty;

    [DisplayName("Promoção")]
    public string IsPromotion { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}
