using track.domain.Entities;

namespace track.application.Models;

/// <summary>
/// Pares tarefa e código Eticadata para atualização.
/// </summary>
public sealed class EticadataTaskStateUpdateModel
{
    /// <summary>
    /// Defaults to an empty task object, never null.
    /// </summary>
    public TaskManagementDto Task { get; set; } = new TaskManagementDto();

    /// <summary>
    /// Code that will be written for this task.
    /// </summary>
    public string CodeEticadata { get; set; } = string.Empty;
}
