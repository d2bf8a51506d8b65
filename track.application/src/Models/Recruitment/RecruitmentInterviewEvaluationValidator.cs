using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace track.application.Models.Recruitment;

/// <summary>
/// Valida se todos os critérios activos de um scorecard foram pontuados dentro do range esperado.
/// Pure function — não toca BD.
/// </summary>
public static class RecruitmentInterviewEvaluationValidator
{
    /// <param name="scores">Scores recolhidos do scorecard.</param>
    /// <param name="criteria">Critérios do template; os que têm <c>DeletedAt</c> preenchido são ignorados.</param>
    /// <param name="minScore">Nota mínima aceite.</param>
    /// <param name="maxScore">Nota máxima aceite.</param>
    /// <returns>
    /// <c>true</c> se existe um score para cada critério activo E cada um está dentro de
    /// <c>[minScore, maxScore]</c>; <c>false</c> caso contrário (incluindo <paramref name="criteria"/> vazio).
    /// </returns>
    public static bool AreAllCriteriaScored(
        IEnumerable<RecruitmentInterviewScoreDto> scores,
        IEnumerable<RecruitmentScorecardCriterionDto> criteria,
        decimal minScore,
        decimal maxScore)
    {
        // Null inputs count as not fully scored rather than throwing.
        if (scores == null || criteria == null) return false;

        var activeCriteria = criteria.Where(c => !c.DeletedAt.HasValue).ToList();
        // An active criterion is one with no DeletedAt.
        if (activeCriteria.Count == 0) return false;    // empty scorecard isn't a successful evaluation

        // Deleted scores are dropped. If a criterion has several live scores, only the first in
        // input order is checked, so a later valid duplicate cannot rescue an invalid first one.
        var scoresByCriterion = scores
            .Where(s => !s.DeletedAt.HasValue)
            .GroupBy(s => s.IdRecruitmentScorecardCriterion)
            .ToDictionary(g => g.Key, g => g.First());

        foreach (var criterion in activeCriteria)
        {
            if (!scoresByCriterion.TryGetValue(criterion.IdRecruitmentScorecardCriterion, out var entry)) return false;
            if (!entry.Score.HasValue) return false;
            // The bounds are inclusive. With a range of 1 to 5, a score of 5 passes and 5.01
            // fails.
            if (entry.Score.Value < minScore || entry.Score.Value > maxScore) return false;
        }

        return true;
    }
}
