/*
 * Flat row for one leadership entry of an employee, with the leader level and the approval type,
 * all held as text.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha liderança")]
public sealed class LeadersRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Liderança")]
    public string LeaderName { get; set; } = string.Empty;

    [DisplayName("Nível líder")]
    public string Level { get; set; } = string.Empty;

    [DisplayName("Tipo de aprovação")]
    public string TypeOfApproval { get; set; } = string.Empty;
}
