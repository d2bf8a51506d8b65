/*
 * Display states of an onboarding case, with values 0 to 3 in declaration order.
 */
namespace track.application.ViewModels
{
    public enum OnboardingCaseDisplayStatus
    {
        NotStarted,
        Pending,
        Delayed,
        Completed
    }
}
