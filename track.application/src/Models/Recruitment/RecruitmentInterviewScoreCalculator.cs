using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace track.application.Models.Recruitment;

/// <summary>
/// Calcula a nota weighted de um scorecard de entrevista a partir dos scores e critérios activos.
/// Pure function — não toca em BD.
/// </summary>
public static class RecruitmentInterviewScoreCalculator
{
    /// <summary>
    /// Weighted average: Σ(score_i * weight_i) / Σ(weight_i) entre scores preenchidos.
    /// Scores null são ignorados — não afetam nem o numerador nem o denominador.
    /// </summary>
    /// <param name="scores">Scores recolhidos do scorecard durante a entrevista.</param>
    /// <param name="criteria">Critérios do template; os que têm <c>DeletedAt</c> preenchido são ignorados.</param>
    /// <returns><c>null</c> se nenhum score weighted tiver um score preenchido ou se peso total &lt;= 0; valor arredondado a 2 casas caso contrário.</returns>
    public static decimal? CalculateWeightedScore(
        IEnumerable<RecruitmentInterviewScoreDto> scores,
        IEnumerable<RecruitmentScorecardCriterionDto> criteria)
    {
        // Null inputs give null, the same as "nothing to score".
        if (scores == null || criteria == null) return null;

        // ToDictionary throws if two active criteria share an id.
        var criteriaById = criteria
            .Where(c => !c.DeletedAt.HasValue)
            .ToDictionary(c => c.IdRecruitmentScorecardCriterion);

        decimal numerator = 0;
        decimal denominator = 0;

        foreach (var score in scores.Where(s => !s.DeletedAt.HasValue && s.Score.HasValue))
        {
            // Scores for deleted or unknown criteria are skipped.
            if (!criteriaById.TryGetValue(score.IdRecruitmentScorecardCriterion, out var criterion)) continue;
            // Criteria with zero or negative weight take no part. If every weight is like this,
            // the result is null.
            if (criterion.Weight <= 0) continue;
            numerator += score.Score!.Value * criterion.Weight;
            denominator += criterion.Weight;
        }

        if (denominator <= 0) return null;

        // Example: scores 4 (weight 2) and 3 (weight 1) give 11/3 = 3.67. A midpoint such as 3.675
        // rounds up.
        return Math.Round(numerator / denominator, 2, MidpointRounding.AwayFromZero);
    }
}
