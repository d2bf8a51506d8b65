/*
 * Holds the start and end of the period a recruitment onboarding dashboard covers.
 */
using System;

namespace track.application.Models
{
    public class RecruitmentOnboardingDashboardFilter
    {
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }
}
