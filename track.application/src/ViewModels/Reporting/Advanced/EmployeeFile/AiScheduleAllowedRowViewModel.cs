/*
 * Flat row listing one schedule allowed for an employee's automatic rosters, with its dates and
 * base-schedule indicator, on top of the inherited employee columns.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha horários escalas automáticas")]
public sealed class AiScheduleAllowedRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Horário")]
    public string ScheduleName { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// IsBaseSchedule is text rather than bool, so how yes and no are written is up to the
    /// producer.
    /// </summary>
    [DisplayName("Horário base")]
    public string IsBaseSchedule { get; set; } = string.Empty;
}
