using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("OnboardingWelcomePage")]
    public class OnboardingWelcomePageDto
    {
        [Key]
        public Guid IdOnboardingWelcomePage { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
