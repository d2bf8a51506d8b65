/*
 * Flat row for one adjustment of an employee's hour bank in a given year and month, with the
 * adjusted balance as text. Year and MonthName are also strings.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha ajustes bolsa de horas")]
public sealed class HourPackageAdjustmentsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Ano")]
    public string Year { get; set; } = string.Empty;

    [DisplayName("Mês")]
    public string MonthName { get; set; } = string.Empty;

    [DisplayName("Saldo horas")]
    public string BalanceHours { get; set; } = string.Empty;
}
