/*
 * Maps a score onto a 0–100 index that puts the average at 50, scaling linearly from the minimum
 * up to the average and from the average up to the maximum, and rounds the index to a whole
 * number.
 */
using System;

namespace track.application.Services
{
    public static class PerformanceSurveyScoreIndexCalculator
    {
        public static decimal? Calculate(decimal score, decimal minScore, decimal maxScore, decimal averageScore)
        {
            // A near-zero spread of scores gives the midpoint 50 for any score.
            if (Math.Abs(maxScore - minScore) < 0.0001m)
            {
                return 50m;
            }

            if (score <= averageScore)
            {
                if (Math.Abs(averageScore - minScore) < 0.0001m)
                {
                    return score >= averageScore ? 50m : 0m;
                }

                // With min 0, average 60 and max 100, score 30 gives 30 / 60 × 50 = 25, and score
                // 80 gives 20 / 40 × 50 + 50 = 75.
                decimal lowerIndex = ((score - minScore) / (averageScore - minScore)) * 50m;
                return Math.Round(Clamp(lowerIndex, 0m, 50m), 0);
            }

            if (Math.Abs(maxScore - averageScore) < 0.0001m)
            {
                return score <= averageScore ? 50m : 100m;
            }

            decimal upperIndex = ((score - averageScore) / (maxScore - averageScore)) * 50m;
            upperIndex += 50m;

            return Math.Round(Clamp(upperIndex, 50m, 100m), 0);
        }

        private static decimal Clamp(decimal value, decimal min, decimal max)
        {
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max;
            }

            return value;
        }
    }
}
