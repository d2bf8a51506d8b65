namespace track.domain.Enums
{
    public enum PerformanceSurveyEvaluationCycleType
    {
        SelfEvaluation,
        ManagerOnly,
        ManagerAndSelf,
        Develop360,
        CompanyWideSelf
    }
}
