/*
 * Flat row describing how one contingent of an employee is set up: validity dates, calculation
 * kind, fixed value, period, and whether it counts days or hours. It holds this setup as text,
 * while ContingentValuesRowViewModel holds the resulting balances.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha contingentes")]
public sealed class ContingentsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Contingente")]
    public string ContingentName { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;

    [DisplayName("Tipo cálculo")]
    public string CalculationKind { get; set; } = string.Empty;

    [DisplayName("Valor fixo")]
    public string FixedValue { get; set; } = string.Empty;

    [DisplayName("Período")]
    public string Period { get; set; } = string.Empty;

    [DisplayName("Dias ou horas")]
    public string DaysOrHours { get; set; } = string.Empty;
}
