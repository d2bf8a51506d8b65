/*
 * Tests the two weighted scores. A survey score averages the numeric answers of each evaluation
 * type and weights each average by that type's percentage. An interview score averages the
 * criterion scores by weight and leaves deleted criteria out.
 */
using System;
using System.Collections.Generic;
using track.application.Models;
using track.application.Models.Recruitment;
using track.application.Services;
using track.domain.Entities;
using Xunit;

namespace Application.Tests
{
    public class ScoreTests
    {
        [Fact]
        public void Survey_score_weights_each_evaluation_type_average()
        {
            Guid typeA = Guid.NewGuid(), typeB = Guid.NewGuid();
            var questions = new List<PerformanceSurveyResponseQuestionModel>();
            var answers = new List<PerformanceSurveyAnswerDto>();
            // An answer reaches its question only through the question-survey id, so each call
            // makes a fresh id and puts it on both sides.
            void Answer(Guid type, decimal value)
            {
                var questionSurvey = Guid.NewGuid();
                questions.Add(new PerformanceSurveyResponseQuestionModel
                {
                    QuestionSurvey = new PerformanceSurveyQuestionSurveyDto { IdPerformanceSurveyQuestionSurvey = questionSurvey },
                    Question = new PerformanceSurveyQuestionDto { QuestionType = 2, IdPerformanceSurveyEvaluationType = type }
                });
                // The answer options list passed in is empty, so only NumericValue carries the
                // score.
                answers.Add(new PerformanceSurveyAnswerDto { IdPerformanceSurveyAnswer = Guid.NewGuid(), IdPerformanceSurveyQuestionSurvey = questionSurvey, NumericValue = value });
            }

            Answer(typeA, 3);
            Answer(typeA, 5);
            Answer(typeB, 2);
            var weights = new[]
            {
                new PerformanceSurveyEvaluationTypeSurveyDto { IdPerformanceSurveyEvaluationType = typeA, Percentage = 60 },
                new PerformanceSurveyEvaluationTypeSurveyDto { IdPerformanceSurveyEvaluationType = typeB, Percentage = 40 }
            };

            // Type A answers 3 and 5 average 4; type B has the single answer 2.
            var result = PerformanceSurveyScoreCalculator.Calculate(Guid.NewGuid(), questions, answers, new List<PerformanceSurveyAnswerOptionDto>(), weights);

            // Type A averages 4 at 60% (2.4) and type B 2 at 40% (0.8).
            Assert.Equal(3.2m, result.WeightedAverage);
            // One score per evaluation type that has answers: A and B.
            Assert.Equal(2, result.EvaluationTypeScores.Count);
        }

        [Fact]
        public void Interview_score_is_the_weighted_average_of_the_scored_active_criteria()
        {
            Guid c1 = Guid.NewGuid(), c2 = Guid.NewGuid(), deleted = Guid.NewGuid();
            // The deleted criterion has the highest weight. Counting it would give (8 + 3 + 5) / 8
            // = 2.00, so the expected 3.67 shows it is dropped.
            var criteria = new[]
            {
                new RecruitmentScorecardCriterionDto { IdRecruitmentScorecardCriterion = c1, Weight = 2 },
                new RecruitmentScorecardCriterionDto { IdRecruitmentScorecardCriterion = c2, Weight = 1 },
                new RecruitmentScorecardCriterionDto { IdRecruitmentScorecardCriterion = deleted, Weight = 5, DeletedAt = new DateTime(2024, 1, 1) }
            };
            // Scores match criteria by IdRecruitmentScorecardCriterion, including the score of 1
            // given to the deleted one.
            var scores = new[]
            {
                new RecruitmentInterviewScoreDto { IdRecruitmentScorecardCriterion = c1, Score = 4 },
                new RecruitmentInterviewScoreDto { IdRecruitmentScorecardCriterion = c2, Score = 3 },
                new RecruitmentInterviewScoreDto { IdRecruitmentScorecardCriterion = deleted, Score = 1 }
            };

            // (4 x 2 + 3 x 1) / 3 = 3.666..., rounded to 3.67.
            Assert.Equal(3.67m, RecruitmentInterviewScoreCalculator.CalculateWeightedScore(scores, criteria));
        }
    }
}
