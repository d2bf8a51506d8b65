/*
 * Scores one survey submission: scale-type answers are averaged per evaluation type, and those
 * averages are combined using the survey's evaluation-type percentages. Answers and selected
 * options are first indexed by question and by answer. Each question then contributes at most one
 * number to its evaluation type's list, and finally each weight row turns a list into an average
 * score row and a weighted term.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Services
{
    public static class PerformanceSurveyScoreCalculator
    {
        private const int QuestionTypeScale = 2;

        public static PerformanceSurveyScoreCalculationResult Calculate(
            Guid idPerformanceSurveySubmission,
            IEnumerable<PerformanceSurveyResponseQuestionModel> questions,
            IEnumerable<PerformanceSurveyAnswerDto> answers,
            IEnumerable<PerformanceSurveyAnswerOptionDto> answerOptions,
            IEnumerable<PerformanceSurveyEvaluationTypeSurveyDto> evaluationTypeWeights)
        {
            PerformanceSurveyScoreCalculationResult result = new PerformanceSurveyScoreCalculationResult();

            // An empty submission id returns an empty result without looking at any input.
            if (idPerformanceSurveySubmission == Guid.Empty)
            {
                return result;
            }

            // If a question has several answers, only the first one seen is used.
            Dictionary<Guid, PerformanceSurveyAnswerDto> answerByQuestionSurveyId = (answers ?? Enumerable.Empty<PerformanceSurveyAnswerDto>())
                .GroupBy(answer => answer.IdPerformanceSurveyQuestionSurvey)
                .ToDictionary(group => group.Key, group => group.First());

            Dictionary<Guid, List<PerformanceSurveyAnswerOptionDto>> optionsByAnswerId = (answerOptions ?? Enumerable.Empty<PerformanceSurveyAnswerOptionDto>())
                .GroupBy(option => option.IdPerformanceSurveyAnswer)
                .ToDictionary(group => group.Key, group => group.ToList());

            List<PerformanceSurveyResponseQuestionModel> responseQuestions = (questions ?? Enumerable.Empty<PerformanceSurveyResponseQuestionModel>()).ToList();
            Dictionary<Guid, List<decimal>> scaleScoresByEvaluationType = new Dictionary<Guid, List<decimal>>();

            foreach (PerformanceSurveyResponseQuestionModel question in responseQuestions)
            {
                // Only scale questions tied to a non-empty evaluation type can contribute a score.
                if (question.Question.QuestionType != QuestionTypeScale)
                {
                    continue;
                }

                if (!question.Question.IdPerformanceSurveyEvaluationType.HasValue ||
                    question.Question.IdPerformanceSurveyEvaluationType.Value == Guid.Empty)
                {
                    continue;
                }

                if (!answerByQuestionSurveyId.TryGetValue(question.QuestionSurvey.IdPerformanceSurveyQuestionSurvey, out PerformanceSurveyAnswerDto? answer))
                {
                    continue;
                }

                // A typed numeric value takes precedence; otherwise the first selected option's
                // numeric value is used, and an answer with neither is ignored.
                decimal? score = answer.NumericValue;

                if (!score.HasValue && optionsByAnswerId.TryGetValue(answer.IdPerformanceSurveyAnswer, out List<PerformanceSurveyAnswerOptionDto>? selectedOptions) &&
                    selectedOptions.Count > 0)
                {
                    score = selectedOptions[0].NumericValue;
                }

                if (!score.HasValue)
                {
                    continue;
                }

                Guid evaluationTypeId = question.Question.IdPerformanceSurveyEvaluationType.Value;
                // Lists are created on first use, so only evaluation types with at least one score
                // get an entry.
                if (!scaleScoresByEvaluationType.TryGetValue(evaluationTypeId, out List<decimal>? scoreList))
                {
                    scoreList = new List<decimal>();
                    scaleScoresByEvaluationType[evaluationTypeId] = scoreList;
                }

                scoreList.Add(score.Value);
            }

            List<PerformanceSurveyEvaluationTypeSurveyDto> weights = (evaluationTypeWeights ?? Enumerable.Empty<PerformanceSurveyEvaluationTypeSurveyDto>()).ToList();
            decimal weightedSum = 0;
            bool hasWeighted = false;

            // Result rows follow the order of the weight rows; evaluation types that have scores
            // but no weight row produce no row and add nothing to the weighted sum.
            foreach (PerformanceSurveyEvaluationTypeSurveyDto weightRow in weights)
            {
                if (!scaleScoresByEvaluationType.TryGetValue(weightRow.IdPerformanceSurveyEvaluationType, out List<decimal>? scores) ||
                    scores.Count == 0)
                {
                    continue;
                }

                // Plain arithmetic mean of the collected scores, e.g. answers 3, 4 and 5 give 4.
                decimal average = scores.Average();

                result.EvaluationTypeScores.Add(new PerformanceSurveySubmissionEvaluationTypeScoreDto
                {
                    IdPerformanceSurveySubmissionEvaluationTypeScore = Guid.NewGuid(),
                    IdPerformanceSurveySubmission = idPerformanceSurveySubmission,
                    IdPerformanceSurveyEvaluationType = weightRow.IdPerformanceSurveyEvaluationType,
                    AverageScore = average,
                    CreatedAt = DateTime.Now,
                    UpdatedAt = DateTime.Now
                });

                // Percentages are not renormalized over the types actually present: averages 4 at
                // 60% and 3 at 40% give 2.4 + 1.2 = 3.6, but if the second type had no scores the
                // result is only 2.4.
                weightedSum += average * (decimal)weightRow.Percentage / 100m;
                hasWeighted = true;
            }

            // When no weight row matched any scores, WeightedAverage is left as the result object
            // set it.
            if (hasWeighted)
            {
                result.WeightedAverage = weightedSum;
            }

            return result;
        }
    }
}
