/*
 * Turns a survey's stored layout into a response form, derives numeric score bounds from its
 * rating questions, and saves an evaluator's draft answers. The form and bounds code both start
 * from GetSurveyLayout and LoadActiveQuestionsById, so questions that are missing or soft-deleted
 * drop out of every result in the same way. Rating scales are resolved through a caller-owned
 * cache dictionary, and only successful bound lookups are stored in it. Saving a draft runs a
 * fixed sequence: validate the open assignment, insert or update the submission, replace its
 * answers, then update the assignment, returning false at the first step that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.data.BaseDatos;

namespace track.infrastructure.data.Repositories
{
    public partial class PerformanceSurveyRepository : IPerformanceSurveyRepository
    {
        /// <summary>
        /// Only appends to package.Pages and package.Questions, so both must already be
        /// instantiated, and calling this twice on one package duplicates its content. Header and
        /// footer blocks go straight onto the package, page blocks are grouped per page, and
        /// questions are collected both per page and in one flat list in rendering order.
        /// </summary>
        private void PopulateResponseFormPackageContent(PerformanceSurveyResponseFormPackage package, Guid idPerformanceSurvey)
        {
            PerformanceSurveyLayoutModel layout = GetSurveyLayout(idPerformanceSurvey);
            // Any link whose question is absent from this dictionary is skipped everywhere below,
            // so deleted questions vanish from pages and from package.Questions alike.
            Dictionary<Guid, PerformanceSurveyQuestionDto> activeQuestionsById = LoadActiveQuestionsById(layout.QuestionLinks);

            package.HeaderHtmlBlocks = layout.HtmlBlocks
                .Where(block => block.Section == (int)SurveyHtmlSection.Header)
                .OrderBy(block => block.DisplayOrder)
                .ToList();
            package.FooterHtmlBlocks = layout.HtmlBlocks
                .Where(block => block.Section == (int)SurveyHtmlSection.Footer)
                .OrderBy(block => block.DisplayOrder)
                .ToList();

            // Page-section blocks without a page id are silently dropped; GroupBy keys are unique,
            // so ToDictionary cannot throw on duplicates.
            Dictionary<Guid, List<PerformanceSurveySurveyHtmlDto>> pageHtmlBlocksByPageId = layout.HtmlBlocks
                .Where(block => block.Section == (int)SurveyHtmlSection.Page && block.IdPerformanceSurveyPage.HasValue)
                .GroupBy(block => block.IdPerformanceSurveyPage.Value)
                .ToDictionary(
                    group => group.Key,
                    group => group.OrderBy(block => block.DisplayOrder).ToList()
                );

            // Links with a null page id are excluded here and handled by the orphan pass below.
            // Links whose page id is Guid.Empty are grouped here but are only matched if a real
            // page carries that id; they also appear in the orphan list.
            Dictionary<Guid, List<PerformanceSurveyQuestionSurveyDto>> questionLinksByPageId = layout.QuestionLinks
                .Where(link => link.IdPerformanceSurveyPage.HasValue)
                .GroupBy(link => link.IdPerformanceSurveyPage.Value)
                .ToDictionary(
                    group => group.Key,
                    group => group.OrderBy(link => link.DisplayOrder).ToList()
                );

            // Pages are emitted in DisplayOrder, and package.Questions therefore follows page
            // order and then the order within each page.
            foreach (PerformanceSurveyPageDto page in layout.Pages.OrderBy(row => row.DisplayOrder))
            {
                PerformanceSurveyResponsePageModel pageModel = new PerformanceSurveyResponsePageModel
                {
                    Page = page
                };

                List<PerformanceSurveyResponsePageContentItem> contentItems = new List<PerformanceSurveyResponsePageContentItem>();

                if (pageHtmlBlocksByPageId.TryGetValue(page.IdPerformanceSurveyPage, out List<PerformanceSurveySurveyHtmlDto> pageHtmlBlocks))
                {
                    foreach (PerformanceSurveySurveyHtmlDto htmlBlock in pageHtmlBlocks)
                    {
                        contentItems.Add(new PerformanceSurveyResponsePageContentItem
                        {
                            DisplayOrder = htmlBlock.DisplayOrder,
                            IsHtml = true,
                            HtmlBlock = htmlBlock
                        });
                    }
                }

                if (questionLinksByPageId.TryGetValue(page.IdPerformanceSurveyPage, out List<PerformanceSurveyQuestionSurveyDto> pageQuestions))
                {
                    foreach (PerformanceSurveyQuestionSurveyDto questionSurvey in pageQuestions)
                    {
                        // A link to a missing or deleted question adds nothing, not even a
                        // placeholder item.
                        if (!activeQuestionsById.TryGetValue(questionSurvey.IdPerformanceSurveyQuestion, out PerformanceSurveyQuestionDto question))
                        {
                            continue;
                        }
                        // The same model instance goes both into the page content and into
                        // package.Questions, so later changes to one are visible through the
                        // other.
                        PerformanceSurveyResponseQuestionModel questionModel = BuildQuestionResponseModel(questionSurvey, question);
                        contentItems.Add(new PerformanceSurveyResponsePageContentItem
                        {
                            DisplayOrder = questionSurvey.DisplayOrder,
                            IsHtml = false,
                            Question = questionModel
                        });
                        package.Questions.Add(questionModel);
                    }
                }

                // HTML blocks and questions share a single DisplayOrder sequence. ThenBy(IsHtml)
                // sorts false before true, so on a tie the question comes first. For example, a
                // block with order 2 and a question with order 2 render as the question, then the
                // block. OrderBy is stable, so ties of the same kind keep their per-page order.
                pageModel.ContentItems = contentItems
                    .OrderBy(item => item.DisplayOrder)
                    .ThenBy(item => item.IsHtml)
                    .ToList();
                package.Pages.Add(pageModel);
            }

            // Questions with no page, or with Guid.Empty as their page, end up on one synthetic
            // page appended after all real pages.
            List<PerformanceSurveyQuestionSurveyDto> orphanQuestions = layout.QuestionLinks
                .Where(link => !link.IdPerformanceSurveyPage.HasValue || link.IdPerformanceSurveyPage == Guid.Empty)
                .OrderBy(link => link.DisplayOrder)
                .ToList();
            if (orphanQuestions.Count > 0)
            {
                // The synthetic page uses Guid.Empty as its id and int.MaxValue as its order, so
                // anything that re-sorts pages still places it last. Its items are added already
                // sorted by link DisplayOrder and carry no HTML blocks.
                PerformanceSurveyResponsePageModel virtualPageModel = new PerformanceSurveyResponsePageModel
                {
                    Page = new PerformanceSurveyPageDto
                    {
                        IdPerformanceSurveyPage = Guid.Empty,
                        IdPerformanceSurvey = idPerformanceSurvey,
                        Name = string.Empty,
                        DisplayOrder = int.MaxValue
                    }
                };

                foreach (PerformanceSurveyQuestionSurveyDto questionSurvey in orphanQuestions)
                {
                    if (!activeQuestionsById.TryGetValue(questionSurvey.IdPerformanceSurveyQuestion, out PerformanceSurveyQuestionDto question))
                    {
                        continue;
                    }
                    PerformanceSurveyResponseQuestionModel questionModel = BuildQuestionResponseModel(questionSurvey, question);
                    virtualPageModel.ContentItems.Add(new PerformanceSurveyResponsePageContentItem
                    {
                        DisplayOrder = questionSurvey.DisplayOrder,
                        IsHtml = false,
                        Question = questionModel
                    });
                    package.Questions.Add(questionModel);
                }

                package.Pages.Add(virtualPageModel);
            }
        }

        /// <summary>
        /// Makes one _repository.Get call per distinct question id, so a question linked several
        /// times is loaded once. Null results and rows with DeletedAt set are left out. The
        /// dictionary is keyed by the loaded row's own id.
        /// </summary>
        private Dictionary<Guid, PerformanceSurveyQuestionDto> LoadActiveQuestionsById(IEnumerable<PerformanceSurveyQuestionSurveyDto> questionLinks)
        {
            Dictionary<Guid, PerformanceSurveyQuestionDto> questions = new Dictionary<Guid, PerformanceSurveyQuestionDto>();
            foreach (Guid idPerformanceSurveyQuestion in questionLinks.Select(link => link.IdPerformanceSurveyQuestion).Distinct())
            {
                PerformanceSurveyQuestionDto question = _repository.Get<PerformanceSurveyQuestionDto>(idPerformanceSurveyQuestion);
                if (question == null || question.DeletedAt.HasValue)
                {
                    continue;
                }
                questions[question.IdPerformanceSurveyQuestion] = question;
            }

            return questions;
        }

        /// <summary>
        /// Returns null when the survey has no active evaluation-type links, when none of those
        /// types has a resolvable rating question, or when the weighted max falls below the min.
        /// Each type's bounds are the averages of its questions' scale minima and maxima, weighted
        /// by Percentage / 100 and summed. Example: type A with scales 1–5 and 1–3 gives (1, 4),
        /// and at 60% contributes (0.6, 2.4); type B with a 0–10 scale at 40% contributes (0, 4),
        /// for a total of 0.6–6.4.
        /// </summary>
        private PerformanceSurveySurveyScoreBounds TryGetSurveyWeightedScoreBounds(Guid idPerformanceSurvey, Dictionary<Guid, (decimal MinScore, decimal MaxScore)> scaleBoundsCache)
        {
            List<PerformanceSurveyEvaluationTypeSurveyDto> evaluationTypeLinks = GetSurveyEvaluationTypes(idPerformanceSurvey)
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();
            if (evaluationTypeLinks.Count == 0)
            {
                return null;
            }

            PerformanceSurveyLayoutModel layout = GetSurveyLayout(idPerformanceSurvey);
            Dictionary<Guid, PerformanceSurveyQuestionDto> activeQuestionsById = LoadActiveQuestionsById(layout.QuestionLinks);
            Dictionary<Guid, List<(decimal MinScore, decimal MaxScore)>> scaleBoundsByEvaluationType = new Dictionary<Guid, List<(decimal MinScore, decimal MaxScore)>>();
            foreach (PerformanceSurveyQuestionSurveyDto questionSurvey in layout.QuestionLinks)
            {
                // Only rating questions with a non-empty evaluation type on the question itself
                // count. The evaluation type on the link is not consulted.
                if (!activeQuestionsById.TryGetValue(questionSurvey.IdPerformanceSurveyQuestion, out PerformanceSurveyQuestionDto question)
                    || question.QuestionType != (byte)PerformanceSurveyQuestionType.Rating
                    || !question.IdPerformanceSurveyEvaluationType.HasValue
                    || question.IdPerformanceSurveyEvaluationType == Guid.Empty)
                {
                    continue;
                }

                // A scale set on the question overrides the scale set on the survey link.
                Guid? idEffectiveScale = question.IdPerformanceSurveyRatingScale ?? questionSurvey.IdPerformanceSurveyRatingScale;
                if (!idEffectiveScale.HasValue
                    || idEffectiveScale.Value == Guid.Empty
                    || !TryGetRatingScaleNumericBounds(idEffectiveScale.Value, scaleBoundsCache, out decimal scaleMinScore, out decimal scaleMaxScore))
                {
                    continue;
                }

                Guid idPerformanceSurveyEvaluationType = question.IdPerformanceSurveyEvaluationType.Value;
                if (!scaleBoundsByEvaluationType.TryGetValue(idPerformanceSurveyEvaluationType, out List<(decimal MinScore, decimal MaxScore)> scaleBounds))
                {
                    scaleBounds = new List<(decimal MinScore, decimal MaxScore)>();
                    scaleBoundsByEvaluationType[idPerformanceSurveyEvaluationType] = scaleBounds;
                }
                // Bounds are added per link rather than per question, so a question linked twice
                // carries twice the weight in its type's average.
                scaleBounds.Add((scaleMinScore, scaleMaxScore));
            }

            Dictionary<Guid, (decimal MinScore, decimal MaxScore)> evaluationTypeBounds = scaleBoundsByEvaluationType.ToDictionary(
                entry => entry.Key,
                entry => (entry.Value.Average(bounds => bounds.MinScore), entry.Value.Average(bounds => bounds.MaxScore)));

            decimal minScore = 0;
            decimal maxScore = 0;
            bool anyWeight = false;
            foreach (PerformanceSurveyEvaluationTypeSurveyDto link in evaluationTypeLinks)
            {
                // A linked type that has no contributing question is skipped, and the remaining
                // percentages are not renormalized. If the used percentages sum to 50, the bounds
                // cover half the scale range.
                if (!evaluationTypeBounds.TryGetValue(link.IdPerformanceSurveyEvaluationType, out (decimal MinScore, decimal MaxScore) bounds))
                {
                    continue;
                }
                decimal weight = link.Percentage / 100m;
                minScore += bounds.MinScore * weight;
                maxScore += bounds.MaxScore * weight;
                anyWeight = true;
            }

            // A non-empty link list whose types all lack scored questions still yields null
            // through anyWeight.
            if (!anyWeight || maxScore < minScore)
            {
                return null;
            }

            return new PerformanceSurveySurveyScoreBounds
            {
                MinScore = minScore,
                MaxScore = maxScore
            };
        }

        /// <summary>
        /// Returns the largest scale maximum over all resolvable rating questions, whatever their
        /// evaluation type, or null when none resolves. Scale minima are ignored.
        /// </summary>
        private decimal? TryGetSurveyRatingScalePeakMax(Guid idPerformanceSurvey, Dictionary<Guid, (decimal MinScore, decimal MaxScore)> scaleBoundsCache)
        {
            PerformanceSurveyLayoutModel layout = GetSurveyLayout(idPerformanceSurvey);
            Dictionary<Guid, PerformanceSurveyQuestionDto> activeQuestionsById = LoadActiveQuestionsById(layout.QuestionLinks);
            decimal? peakMax = null;
            foreach (PerformanceSurveyQuestionSurveyDto questionSurvey in layout.QuestionLinks)
            {
                if (!activeQuestionsById.TryGetValue(questionSurvey.IdPerformanceSurveyQuestion, out PerformanceSurveyQuestionDto question)
                    || question.QuestionType != (byte)PerformanceSurveyQuestionType.Rating)
                {
                    continue;
                }

                Guid? idEffectiveScale = question.IdPerformanceSurveyRatingScale ?? questionSurvey.IdPerformanceSurveyRatingScale;
                if (!idEffectiveScale.HasValue
                    || idEffectiveScale.Value == Guid.Empty
                    || !TryGetRatingScaleNumericBounds(idEffectiveScale.Value, scaleBoundsCache, out _, out decimal scaleMaxScore))
                {
                    continue;
                }

                peakMax = peakMax.HasValue ? Math.Max(peakMax.Value, scaleMaxScore) : scaleMaxScore;
            }

            return peakMax;
        }

        /// <summary>
        /// Explicit MinValue and MaxValue win only when both are set and ordered. Otherwise the
        /// bounds come from the options' NumericValue, so a scale with MinValue 5 and MaxValue 1
        /// falls back to its options. With no options it reports false with zero bounds. A
        /// non-empty option list always gives min &lt;= max, so that path returns true.
        /// </summary>
        private static bool TryGetRatingScaleNumericBounds(
            PerformanceSurveyRatingScaleDto scale,
            IReadOnlyList<PerformanceSurveyRatingScaleOptionDto> options,
            out decimal minScore,
            out decimal maxScore)
        {
            if (scale.MinValue.HasValue && scale.MaxValue.HasValue && scale.MinValue.Value <= scale.MaxValue.Value)
            {
                minScore = scale.MinValue.Value;
                maxScore = scale.MaxValue.Value;
                return true;
            }

            if (options.Count == 0)
            {
                minScore = 0;
                maxScore = 0;
                return false;
            }

            minScore = options.Min(option => option.NumericValue);
            maxScore = options.Max(option => option.NumericValue);
            return minScore <= maxScore;
        }

        /// <summary>
        /// A cache hit answers without touching the repository. Only successful results are cached,
        /// so a missing, deleted or boundless scale is queried again on every call that uses the
        /// same cache.
        /// </summary>
        private bool TryGetRatingScaleNumericBounds(
            Guid idPerformanceSurveyRatingScale,
            Dictionary<Guid, (decimal MinScore, decimal MaxScore)> scaleBoundsCache,
            out decimal minScore,
            out decimal maxScore)
        {
            if (scaleBoundsCache.TryGetValue(idPerformanceSurveyRatingScale, out var cached))
            {
                minScore = cached.MinScore;
                maxScore = cached.MaxScore;
                return true;
            }

            PerformanceSurveyRatingScaleDto scale = _repository.Get<PerformanceSurveyRatingScaleDto>(idPerformanceSurveyRatingScale);
            if (scale == null || scale.DeletedAt.HasValue)
            {
                minScore = 0;
                maxScore = 0;
                return false;
            }

            // Soft-deleted options are excluded before the bounds are computed. The DisplayOrder
            // sort has no effect on the min and max.
            List<PerformanceSurveyRatingScaleOptionDto> options = _repository.GetByColumn<PerformanceSurveyRatingScaleOptionDto>(
                    idPerformanceSurveyRatingScale,
                    nameof(PerformanceSurveyRatingScaleOptionDto.IdPerformanceSurveyRatingScale),
                    CrudOrderBy.Ascending(nameof(PerformanceSurveyRatingScaleOptionDto.DisplayOrder)))
                .Where(option => !option.DeletedAt.HasValue)
                .ToList();

            if (!TryGetRatingScaleNumericBounds(scale, options, out minScore, out maxScore))
            {
                return false;
            }

            scaleBoundsCache[idPerformanceSurveyRatingScale] = (minScore, maxScore);
            return true;
        }

        /// <summary>
        /// Choice options are loaded only for single-choice, multiple-choice and dropdown
        /// questions, and inactive or deleted options are filtered out. The effective scale and its
        /// non-deleted options are loaded for any question type that has one. The scale row is
        /// assigned as returned, with no DeletedAt filter applied to it here.
        /// </summary>
        private PerformanceSurveyResponseQuestionModel BuildQuestionResponseModel(PerformanceSurveyQuestionSurveyDto surveyQuestion, PerformanceSurveyQuestionDto question)
        {
            PerformanceSurveyResponseQuestionModel model = new PerformanceSurveyResponseQuestionModel
            {
                QuestionSurvey = surveyQuestion,
                Question = question
            };

            if (question.QuestionType == (byte)PerformanceSurveyQuestionType.SingleChoice
                || question.QuestionType == (byte)PerformanceSurveyQuestionType.MultipleChoice
                || question.QuestionType == (byte)PerformanceSurveyQuestionType.Dropdown)
            {
                model.QuestionOptions = _repository.GetByColumn<PerformanceSurveyQuestionOptionDto>(
                        question.IdPerformanceSurveyQuestion,
                        nameof(PerformanceSurveyQuestionOptionDto.IdPerformanceSurveyQuestion),
                        CrudOrderBy.Ascending(nameof(PerformanceSurveyQuestionOptionDto.DisplayOrder)))
                    .Where(option => option.IsActive && !option.DeletedAt.HasValue)
                    .ToList();
            }

            Guid? idEffectiveScale = question.IdPerformanceSurveyRatingScale ?? surveyQuestion.IdPerformanceSurveyRatingScale;
            if (idEffectiveScale.HasValue && idEffectiveScale.Value != Guid.Empty)
            {
                model.RatingScale = _repository.Get<PerformanceSurveyRatingScaleDto>(idEffectiveScale.Value);
                model.ScaleOptions = _repository.GetByColumn<PerformanceSurveyRatingScaleOptionDto>(
                        idEffectiveScale.Value,
                        nameof(PerformanceSurveyRatingScaleOptionDto.IdPerformanceSurveyRatingScale),
                        CrudOrderBy.Ascending(nameof(PerformanceSurveyRatingScaleOptionDto.DisplayOrder)))
                    .Where(option => !option.DeletedAt.HasValue)
                    .ToList();
            }

            return model;
        }

        /// <summary>
        /// Returns false at the first step that fails. Writes from earlier successful steps are not
        /// reverted in this method.
        /// </summary>
        public bool SaveAssignmentDraft(
            Guid idPerformanceSurveyAssignment,
            Guid idEmployeesEvaluator,
            PerformanceSurveySubmissionDto submission,
            IEnumerable<PerformanceSurveyAnswerDto> answers,
            IEnumerable<PerformanceSurveyAnswerOptionDto> answerOptions,
            IEnumerable<PerformanceSurveyAnswerEvidenceDto> answerEvidences)
        {
            PerformanceSurveyAssignmentDto assignment;
            PerformanceSurveyDto survey;
            // The survey returned through the out parameter is not used further in this method.
            if (!TryGetOpenAssignmentForResponse(idPerformanceSurveyAssignment, idEmployeesEvaluator, out assignment, out survey))
            {
                return false;
            }

            PerformanceSurveySubmissionDto resolvedSubmission;
            bool isNewSubmission;
            // Decides between inserting a new submission and updating the existing one, and also
            // supplies the instance to persist.
            if (!TryResolveDraftSubmission(assignment, submission, out resolvedSubmission, out isNewSubmission))
            {
                return false;
            }

            if (isNewSubmission)
            {
                if (!_repository.Insert(resolvedSubmission))
                {
                    return false;
                }
            }
            else
            {
                // UpdatedAt is set from local DateTime.Now only on the update path. A new
                // submission is inserted exactly as the resolver built it.
                resolvedSubmission.UpdatedAt = DateTime.Now;
                if (!_repository.Update(resolvedSubmission))
                {
                    return false;
                }
            }

            // Runs after the submission is persisted, so the submission id the answers reference
            // already exists.
            if (!ReplaceSubmissionAnswers(resolvedSubmission.IdPerformanceSurveySubmission, answers, answerOptions, answerEvidences))
            {
                return false;
            }

            // Every successful draft save leaves the assignment InProgress and linked to the
            // submission, and the assignment update is the last write.
            assignment.Status = (byte)PerformanceSurveyAssignmentStatus.InProgress;
            assignment.IdPerformanceSurveySubmission = resolvedSubmission.IdPerformanceSurveySubmission;
            assignment.UpdatedAt = DateTime.Now;
            return _repository.Update(assignment);
        }
    }
}
