/*
 * Flat row giving, for one employee and date range, the automatic-schedule limits on consecutive
 * work days and rest days, plus the allowed weekdays. Every value is a string, counts included, so
 * sorting or comparing compares text: "10" orders before "9".
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

[DisplayName("Ficha parâmetros escalas automáticas")]
public sealed class AiScheduleParametersRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;

    [DisplayName("Mín. dias trabalho")]
    public string MinConsecutiveWorkDays { get; set; } = string.Empty;

    [DisplayName("Máx. dias trabalho")]
    public string MaxConsecutiveWorkDays { get; set; } = string.Empty;

    [DisplayName("Máx. dias folga")]
    public string MaxConsecutiveOffDays { get; set; } = string.Empty;

    [DisplayName("Dias da semana")]
    public string AllowedDays { get; set; } = string.Empty;
}
