using track.domain.Entities;

namespace track.application.Models;

/// <summary>
/// Alterações ao estado dos questionários de avaliação dos colaboradores.
/// </summary>
public sealed class PerformanceSurveyAssignmentSyncResult
{
    /// <summary>
    /// Número total de alterações.
    /// </summary>
    public int TotalChanges { get; set; }

    /// <summary>
    /// Questionários novos inseridos.
    /// </summary>
    public List<PerformanceSurveyAssignmentDto> InsertedAssignments { get; set; } = new();

    /// <summary>
    /// Avaliações que passaram a abertas.
    /// </summary>
    public List<PerformanceSurveyAssignmentDto> PeriodOpenedAssignments { get; set; } = new();

    /// <summary>
    /// Avaliações que passaram a expiradas.
    /// </summary>
    public List<PerformanceSurveyAssignmentDto> ExpiredAssignments { get; set; } = new();
}
