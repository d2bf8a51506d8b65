namespace track.domain.Enums
{
    public enum OnboardingCaseType
    {
        Onboarding,
        Offboarding
    }
}
