/*
 * Flat row with an employee's hour-bank figures for one year and month. Balance and BalanceHours
 * are two separate text columns, while the adjustments row has only BalanceHours.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha bolsa de horas")]
public sealed class HourPackageRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Ano")]
    public string Year { get; set; } = string.Empty;

    [DisplayName("Mês")]
    public string MonthName { get; set; } = string.Empty;

    [DisplayName("Saldo")]
    public string Balance { get; set; } = string.Empty;

    [DisplayName("Saldo horas")]
    public string BalanceHours { get; set; } = string.Empty;
}
