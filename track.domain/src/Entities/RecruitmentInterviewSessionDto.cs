/*
 * Record with a TableName attribute for RecruitmentInterviewSession: an interview of a candidate
 * by an employee under a scorecard template, with schedule and completion times, notes and a
 * RecruitmentInterviewSessionStatus.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("RecruitmentInterviewSession")]
    public class RecruitmentInterviewSessionDto
    {
        [Key]
        public Guid IdRecruitmentInterviewSession { get; set; }
        /// <summary>
        /// Non-nullable, so until it is set it holds AppConstants.GetMinimunDate(), as ScheduledAt
        /// does, while CreatedAt and UpdatedAt stay null.
        /// </summary>
        public DateTime CompletedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdInterviewerEmployee { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
        public Guid IdRecruitmentScorecardTemplate { get; set; }
        public DateTime ScheduledAt { get; set; } = AppConstants.GetMinimunDate();
        public string SessionNotes { get; set; }
        public RecruitmentInterviewSessionStatus Status { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
