using track.domain.Enums;

namespace track.application.Models;

/// <summary>
/// Filtros do relatório de questionários de avaliação do departamento (Consult).
/// </summary>
public class PerformanceSurveyConsultFilter
{
    /// <summary>
    /// Início do intervalo.
    /// </summary>
    public DateTime PeriodFilterStart { get; set; }

    /// <summary>
    /// Fim do intervalo.
    /// </summary>
    public DateTime PeriodFilterEnd { get; set; }

    /// <summary>
    /// Colaboradores avaliados.
    /// </summary>
    public IReadOnlyList<Guid> SubjectEmployeeIds { get; set; } = Array.Empty<Guid>();

    /// <summary>
    /// Estado da avaliação dos questionários (<see cref="MySurveyAssignmentFilter"/>).
    /// </summary>
    public MySurveyAssignmentFilter StatusFilter { get; set; } = MySurveyAssignmentFilter.All;
}
