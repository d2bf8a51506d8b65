/*
 * Holds one OnboardingCaseDocument row tied to a case by IdOnboardingCase. Its extracted fields
 * are kept as one JSON string, and its creation time defaults from AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("OnboardingCaseDocument")]
    public class OnboardingCaseDocumentDto
    {
        [Key]
        public Guid IdOnboardingCaseDocument { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public string ExtractedFieldsJson { get; set; }
        public Guid IdOnboardingCase { get; set; }
    }
}
