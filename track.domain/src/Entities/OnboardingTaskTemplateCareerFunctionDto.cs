/*
 * Links one onboarding task template to one career function as an
 * OnboardingTaskTemplateCareerFunction row. The creation date defaults from
 * AppConstants.GetMinimunDate(), and the update and deletion times are nullable.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("OnboardingTaskTemplateCareerFunction")]
    public class OnboardingTaskTemplateCareerFunctionDto
    {
        [Key]
        public Guid IdOnboardingTaskTemplateCareerFunction { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdCareerFunction { get; set; }
        public Guid IdOnboardingTaskTemplate { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
