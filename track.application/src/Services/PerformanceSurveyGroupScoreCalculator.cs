/*
 * Combines several submission-level weighted averages into one group score by summing each average
 * times its Percentage divided by 100; inputs without an average are dropped, and null means none
 * had one.
 */
using System.Collections.Generic;
using System.Linq;
using track.application.Models;

namespace track.application.Services
{
    public static class PerformanceSurveyGroupScoreCalculator
    {
        public static decimal? CalculateGroupWeightedAverage(IEnumerable<PerformanceSurveyGroupScoreInput> surveyInputs)
        {
            List<PerformanceSurveyGroupScoreInput> validInputs = (surveyInputs ?? Enumerable.Empty<PerformanceSurveyGroupScoreInput>())
                .Where(row => row.SubmissionWeightedAverage.HasValue)
                .ToList();

            if (validInputs.Count == 0)
            {
                return null;
            }

            // Weights are not renormalized: 80 at 50% plus 60 at 50% gives 70, while 80 at 50%
            // alone gives 40.
            return validInputs.Sum(row => row.SubmissionWeightedAverage!.Value * (decimal)row.Percentage / 100m);
        }
    }
}
