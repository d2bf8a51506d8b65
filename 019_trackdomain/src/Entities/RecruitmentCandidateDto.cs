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
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid? IdRecruitmentPipelineStage { get; set; }
        public Guid IdRecruitmentVacancy { get; set; }
        public bool IsDisqualified { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
