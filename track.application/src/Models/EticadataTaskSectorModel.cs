namespace track.application.Models;

/// <summary>Vínculo de setor a uma tarefa (exportação Eticadata).</summary>
public sealed class EticadataTaskSectorModel
{
    public Guid IdTaskManagement { get; set; }
    public Guid IdSectors { get; set; }
    /// <summary>
    /// Position of the sector in the task's sequence. LastSector marks the end of that sequence.
    /// </summary>
    public int OrderSectors { get; set; }
    public bool Done { get; set; }
    public bool LastSector { get; set; }
    public string CodeEticadata { get; set; } = string.Empty;
}
