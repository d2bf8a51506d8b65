/*
 * Holds one OnboardingWelcomeAccess row, which ties an onboarding case (IdOnboardingCase) to a
 * stored TokenHash, with nullable creation, update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("OnboardingWelcomeAccess")]
    public class OnboardingWelcomeAccessDto
    {
        [Key]
        public Guid IdOnboardingWelcomeAccess { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdOnboardingCase { get; set; }
        public string TokenHash { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
