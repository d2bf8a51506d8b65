namespace track.application.Models;

/// <summary>
/// Resultado da execução da transferência entre funcionários.
/// </summary>
public class EmployeeDataTransferResult
{
    /// <summary>
    /// The count and list members start empty, so a result with nothing moved can still be read
    /// without null checks.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Para cada tipo de informação, quantidade de registos efectivamente movidos.
    /// </summary>
    public Dictionary<EmployeeDataTransferKind, int> MovedCounts { get; set; } = new();

    /// <summary>
    /// Tipos de informação que foram ignorados.
    /// </summary>
    public List<EmployeeDataTransferKind> SkippedKinds { get; set; } = new();

    /// <summary>
    /// Índices de impressão digital que foram ignorados.
    /// </summary>
    public List<int> SkippedFingerPrintIndexes { get; set; } = new();
}
