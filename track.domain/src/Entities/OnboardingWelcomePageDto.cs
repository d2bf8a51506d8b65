/*
 * Holds one OnboardingWelcomePage row with an active flag. CreatedAt starts at
 * AppConstants.GetMinimunDate() rather than the DateTime default, and UpdatedAt stays null until
 * set.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("OnboardingWelcomePage")]
    public class OnboardingWelcomePageDto
    {
        [Key]
        public Guid IdOnboardingWelcomePage { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public bool IsActive { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
