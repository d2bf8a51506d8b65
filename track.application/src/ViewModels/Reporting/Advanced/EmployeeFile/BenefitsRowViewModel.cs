/*
 * Flat row naming one benefit of an employee, beside the inherited employee columns.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha benefícios")]
public sealed class BenefitsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Benefício")]
    public string BenefitName { get; set; } = string.Empty;
}
