using System;
using track.domain.Entities;

namespace track.application.Models.Recruitment;

/// <summary>
/// Projeção que a UI consome directamente: cobre os campos da sessão base + dados da vaga e do candidato
/// + flag <see cref="HasDraftScores"/>.
/// </summary>
public sealed class VacancyInterviewSessionViewModel : InterviewSessionViewModel
{
    // populated from joins
    public Guid IdRecruitmentVacancy { get; set; }

    /// <summary>
    /// Empty rather than null when no title is joined.
    /// </summary>
    public string VacancyTitle { get; set; } = string.Empty;

    public string CandidateName { get; set; } = string.Empty;

    /// <summary>
    /// May be null, unlike the other joined strings.
    /// </summary>
    public string CandidateEmail { get; set; }

    /// <summary>
    /// True if any <see cref="RecruitmentInterviewScoreDto"/> row exists for this session,
    /// regardless of whether the individual Score values are null.
    /// </summary>
    public bool HasDraftScores { get; set; }
}
