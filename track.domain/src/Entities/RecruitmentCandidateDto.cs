/*
 * Record with a TableName attribute for RecruitmentCandidate: one candidate's contact details,
 * source, notes and disqualified flag, tied to a vacancy and optionally to a pipeline stage.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentCandidate")]
    public class RecruitmentCandidateDto
    {
        [Key]
        public Guid IdRecruitmentCandidate { get; set; }
        public string CandidateName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, so a candidate can exist with no pipeline stage, while the vacancy link is a
        /// non-nullable Guid.
        /// </summary>
        public Guid? IdRecruitmentPipelineStage { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
        public bool IsDisqualified { get; set; }
        public string Notes { get; set; }
        public string Phone { get; set; }
        public string Source { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
