namespace track.application.Models;

/// <summary>
/// Resultado do preview de uma transferência com o estado de cada tipo de informação.
/// </summary>
public class EmployeeDataTransferPreview
{
    /// <summary>
    /// Starts empty, never null. Holds one entry for each kind of information.
    /// </summary>
    public List<EmployeeDataTransferPreviewItem> Items { get; set; } = new();
}

/// <summary>
/// Preview state for one kind of information. The index list only applies to fingerprints.
/// </summary>
public class EmployeeDataTransferPreviewItem
{
    public EmployeeDataTransferKind Kind { get; set; }

    /// <summary>
    /// Quantidade de registos do funcionário de origem para este tipo de informação.
    /// </summary>
    public int SourceCount { get; set; }

    /// <summary>
    /// Indica se o funcionário de destino já possui informação deste tipo.
    /// </summary>
    public bool HasConflict { get; set; }

    /// <summary>
    /// Índices de impressão digital em conflito.
    /// </summary>
    public List<int> ConflictingFingerPrintIndexes { get; set; } = new();
}
