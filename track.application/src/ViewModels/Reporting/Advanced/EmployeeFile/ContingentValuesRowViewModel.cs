/*
 * Flat row with the balance of one contingent for an employee over a date range, in days and
 * hours, plus the days and hours used. The class does no arithmetic, so any difference between
 * balance and usage is worked out by whoever fills it.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha cálculo contingentes")]
public sealed class ContingentValuesRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Contingente")]
    public string ContingentName { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;

    [DisplayName("Dias")]
    public string BalanceDays { get; set; } = string.Empty;

    [DisplayName("Horas")]
    public string BalanceHours { get; set; } = string.Empty;

    [DisplayName("Dias usados")]
    public string UsedDays { get; set; } = string.Empty;

    [DisplayName("Horas usadas")]
    public string UsedHours { get; set; } = string.Empty;
}
