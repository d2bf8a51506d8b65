namespace track.application.Models;

/// <summary>
/// Dados para atualização do estado das tarefas na exportação Eticadata.
/// </summary>
public sealed class EticadataTaskMovementStateModel
{
    /// <summary>
    /// Date of the movement whose task state is being updated.
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// Eticadata code linked to that date.
    /// </summary>
    public string CodeEticadata { get; set; } = string.Empty;
}
