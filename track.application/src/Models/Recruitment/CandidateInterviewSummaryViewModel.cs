/*
 * Holds a candidate's latest interview score, session status and scheduled time, plus whether an
 * interview is scheduled.
 */
using System;

namespace track.application.Models.Recruitment
{
    public sealed class CandidateInterviewSummaryViewModel
    {
        public decimal? LatestInterviewScore { get; set; }

        public string LatestInterviewSessionStatus { get; set; }

        public DateTime? LatestScheduledAt { get; set; }

        public bool HasScheduledInterview { get; set; }
    }
}
