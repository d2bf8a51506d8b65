/*
 * Represents one interview of a candidate, tied to a scorecard template and an interviewer
 * employee. It carries the schedule, completion time, status, notes, weighted score and score
 * range, plus template and interviewer names filled from joins.
 */
using System;
using System.ComponentModel.DataAnnotations;
using track.domain.Enums;

namespace track.application.Models.Recruitment;

public class InterviewSessionViewModel
{
    /// <summary>
    /// [Key] marks the session id as the key for data-annotation consumers.
    /// </summary>
    [Key] public Guid IdRecruitmentInterviewSession { get; set; }

    public Guid IdRecruitmentCandidate { get; set; }

    public Guid IdRecruitmentScorecardTemplate { get; set; }

    public Guid IdInterviewerEmployee { get; set; }

    public DateTime ScheduledAt { get; set; }

    public DateTime? CompletedAt { get; set; }

    public RecruitmentInterviewSessionStatus Status { get; set; }

    public string? SessionNotes { get; set; }

    public decimal? WeightedScore { get; set; }

    public decimal MinScore { get; set; }

    public decimal MaxScore { get; set; }

    // populated from joins
    public string ScorecardTemplateName { get; set; } = string.Empty;

    public string InterviewerName { get; set; } = string.Empty;
}
