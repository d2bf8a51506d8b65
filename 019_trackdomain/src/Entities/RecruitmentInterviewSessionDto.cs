using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentInterviewSession")]
    public class RecruitmentInterviewSessionDto
    {
        [Key]
        public Guid IdRecruitmentInterviewSession { get; set; }
        public DateTime CompletedAt { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid IdInterviewerEmployee { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
        public Guid IdRecruitmentScorecardTemplate { get; set; }
        public DateTime ScheduledAt { get; set; }
        public string SessionNotes { get; set; }
        public int Status { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
