using track.domain.Entities;

namespace track.application.Models;

/// <summary>
/// Resultado das transições de estado de atribuições de avaliação no período.
/// </summary>
public sealed class PerformanceSurveyAssignmentTransitionResult
{
    /// <summary>
    /// Atribuições que passaram a aberto.
    /// </summary>
    public List<PerformanceSurveyAssignmentDto> OpenedAssignments { get; set; } = new();

    /// <summary>
    /// Atribuições que passaram a expirado.
    /// </summary>
    public List<PerformanceSurveyAssignmentDto> ExpiredAssignments { get; set; } = new();
}
