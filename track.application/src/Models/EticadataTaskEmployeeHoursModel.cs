/*
 * Carries one aggregated task and employee row, with the total time in minutes as a decimal; text
 * fields start empty and ids at Guid.Empty.
 */
namespace track.application.Models;

/// <summary>Linha agregada por tarefa e funcionário (exportação Eticadata).</summary>
public sealed class EticadataTaskEmployeeHoursModel
{
    public Guid IdTaskManagement { get; set; }
    public int Number { get; set; }
    public string Code { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public Guid IdEmployees { get; set; }
    public string EmployeeName { get; set; } = string.Empty;
    public string RhEmployeeNumber { get; set; } = string.Empty;
    public decimal Minutes { get; set; }
}
