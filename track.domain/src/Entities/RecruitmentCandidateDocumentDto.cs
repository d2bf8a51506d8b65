/*
 * Record with a TableName attribute for RecruitmentCandidateDocument, holding only its key and the
 * candidate it belongs to.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RecruitmentCandidateDocument")]
    public class RecruitmentCandidateDocumentDto
    {
        [Key]
        public Guid IdRecruitmentCandidateDocument { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
    }
}
