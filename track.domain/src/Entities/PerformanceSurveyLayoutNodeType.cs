/*
 * Declares the enum PerformanceSurveyLayoutNodeType with no named values.
 */
namespace track.domain.Entities
{
    public enum PerformanceSurveyLayoutNodeType
    {
    }
}
