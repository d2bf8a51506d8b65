using track.domain.Entities;

namespace track.application.Models;

/// <summary>Funcionário atribuído e movimento associado (exportação Eticadata).</summary>
public sealed class EticadataTaskMovementExportModel
{
    /// <summary>
    /// Both members default to empty objects, never null.
    /// </summary>
    public EmployeeDto Employee { get; set; } = new EmployeeDto();
    public MovementDto Movement { get; set; } = new MovementDto();
}
