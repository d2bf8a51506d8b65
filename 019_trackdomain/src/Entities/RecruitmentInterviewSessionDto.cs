using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("RecruitmentInterviewSession")]
    public class RecruitmentInterviewSessionDto
    {
        [Key]
        public Guid IdRecruitmentInterviewSession { get; set; }
        public DateTime CompletedAt { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdInterviewerEmployee { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
        public Guid IdRecruitmentScorecardTemplate { get; set; }
        public DateTime ScheduledAt { get; set; }
        public string SessionNotes { get; set; }
        public RecruitmentInterviewSessionStatus Status { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
