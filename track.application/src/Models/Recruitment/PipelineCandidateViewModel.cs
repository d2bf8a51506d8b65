using System;

namespace track.application.Models.Recruitment;

/// <summary>Projeção dos dados necessários no dashboard Kanban do Recruitment Pipeline.</summary>
public sealed class PipelineCandidateViewModel
{
    /// <summary>
    /// One card on the pipeline board.
    /// </summary>
    public Guid IdRecruitmentCandidate { get; set; }

    public Guid IdRecruitmentVacancy { get; set; }

    public string VacancyTitle { get; set; } = string.Empty;

    /// <summary>Stage atual na pipeline; nullable quando o candidato ainda não tem stage.</summary>
    public Guid? IdRecruitmentPipelineStage { get; set; }

    public string CandidateName { get; set; }

    public string Email { get; set; }

    /// <summary>
    /// Free text; no allowed values are enforced here.
    /// </summary>
    public string Source { get; set; }

    /// <summary>Score agregado da última evaluation.</summary>
    public decimal? OverallScore { get; set; }

    /// <summary>Score weighted da última sessão de entrevista.</summary>
    public decimal? InterviewScore { get; set; }

    /// <summary>Verdadeiro se existe uma sessão de entrevista agendada na vaga actual.</summary>
    public bool HasScheduledInterview { get; set; }

    /// <summary>Última recomendação da evaluation no stage actual.</summary>
    public string Recommendation { get; set; }

    /// <summary>
    /// Set independently of the pipeline stage.
    /// </summary>
    public bool IsDisqualified { get; set; }
}
