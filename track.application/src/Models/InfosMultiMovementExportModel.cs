namespace track.application.Models;

/// <summary>
/// Representa a linha de um movimento multi-funcionário no ficheiro de exportação Infos.
/// </summary>
public sealed class InfosMultiMovementExportModel
{
    /// <summary>Número do funcionário.</summary>
    public int Number { get; set; }

    /// <summary>Número do equipamento.</summary>
    public string DeviceNumber { get; set; } = string.Empty;

    /// <summary>Data do movimento.</summary>
    public DateTime Date { get; set; }

    /// <summary>Tipo de movimento.</summary>
    public Guid MovimentType { get; set; }
}
