/*
 * Flat row for one contract of an employee with its start and end dates, held as preformatted
 * strings rather than DateTime.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha contratos")]
public sealed class ContractsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Contrato")]
    public string ContractName { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}
