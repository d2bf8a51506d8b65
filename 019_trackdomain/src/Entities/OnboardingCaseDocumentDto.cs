using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("OnboardingCaseDocument")]
    public class OnboardingCaseDocumentDto
    {
        [Key]
        public Guid IdOnboardingCaseDocument { get; set; }
        public DateTime CreatedAt { get; set; }
        public string ExtractedFieldsJson { get; set; }
        public Guid IdOnboardingCase { get; set; }
    }
}
