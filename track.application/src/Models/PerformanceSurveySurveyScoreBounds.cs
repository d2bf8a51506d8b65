/*
 * Holds one survey's minimum and maximum score, settable only during object initialization.
 */
using track.domain.Entities;

namespace track.application.Models
{
    public sealed class PerformanceSurveySurveyScoreBounds
    {
        public decimal MinScore { get; init; }
        public decimal MaxScore { get; init; }
    }
}
