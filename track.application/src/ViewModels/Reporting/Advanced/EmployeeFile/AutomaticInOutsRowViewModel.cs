/*
 * Flat row describing one automatic movement rule of an employee. It holds whether the rule is
 * active, its date range, tolerance, which movement kinds it covers, weekdays, movement type and
 * time. Every column is text, including the yes/no ones, so their wording is set by whoever fills
 * the row.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha marcações automáticas")]
public sealed class AutomaticInOutsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Ativo")]
    public string Active { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;

    [DisplayName("Tolerância")]
    public string Tolerance { get; set; } = string.Empty;

    [DisplayName("Seg. horário")]
    public string AccordingToSchedule { get; set; } = string.Empty;

    [DisplayName("Mov. entrada/saída")]
    public string EntryExitMovements { get; set; } = string.Empty;

    [DisplayName("Mov. pausa")]
    public string BreakMovements { get; set; } = string.Empty;

    [DisplayName("Requer mov. terminal")]
    public string DeviceMovementsRequired { get; set; } = string.Empty;

    [DisplayName("Dias da semana")]
    public string DaysOfTheWeek { get; set; } = string.Empty;

    [DisplayName("Tipo movimento")]
    public string MovementTypeName { get; set; } = string.Empty;

    /// <summary>
    /// Time is text with no date part, so it must be parsed before it can be compared with the
    /// DateTime marks of the daily summary.
    /// </summary>
    [DisplayName("Hora")]
    public string Time { get; set; } = string.Empty;
}
