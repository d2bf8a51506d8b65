/*
 * Reads and writes the design side of performance surveys: the questions linked to a survey, its
 * page and HTML layout, evaluation-type weights, evaluation-group links, employee assignments and
 * submissions, plus deep copies of questions. Every read and write goes through the injected
 * GenericRepository, mostly as column lookups keyed by a survey or group id. The Replace methods
 * share one pattern: delete every row for the owner, then insert the incoming rows with fresh ids
 * and timestamps, returning false at the first failed insert. DeleteQuestionWithChildren refuses
 * any question that GetLockedQuestionIds reports as linked to a published or finished survey, and
 * the duplication methods call that delete to undo partial copies.
 */
using track.domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Models;

namespace track.infrastructure.data.Repositories
{
    public partial class PerformanceSurveyRepository : track.application.Interfaces.IPerformanceSurveyRepository
    {
        private const int QuestionTypeScale = 2;

        /// <summary>
        /// Data access used for every query, insert, update and delete here; typed lookups name
        /// their filter column by a string such as "IdPerformanceSurvey".
        /// </summary>
        private readonly GenericRepository _repository;
        private readonly track.application.Interfaces.IEmployeeRepository _employeeRepository;

        public PerformanceSurveyRepository(GenericRepository repository, track.application.Interfaces.IEmployeeRepository employeeRepository)
        {
            _repository = repository;
            _employeeRepository = employeeRepository;
        }

        /// <summary>
        /// Returns a survey's question links in display order across pages. It loads the whole
        /// layout (pages, links and HTML blocks, three queries) and sorts links first by the
        /// DisplayOrder of their page, then by their own DisplayOrder. An empty id returns an empty
        /// list without querying.
        /// </summary>
        public System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyQuestionSurveyDto> GetSurveyQuestions(System.Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return new System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyQuestionSurveyDto>();
            }

            var layout = GetSurveyLayout(idPerformanceSurvey);
            // Page id to page position; ToDictionary throws if two pages come back with the same
            // id.
            var pageOrderById = layout.Pages.ToDictionary(page => page.IdPerformanceSurveyPage, page => page.DisplayOrder);

            // Links with no page, or with a page id not among the survey's pages, sort with
            // int.MaxValue and so come last. Example: page A has order 1 and page B order 0; a
            // link on B with order 5 comes before a link on A with order 1, and an unpaged link
            // with order 0 comes after both.
            return layout.QuestionLinks
                .OrderBy(link => link.IdPerformanceSurveyPage.HasValue && pageOrderById.TryGetValue(link.IdPerformanceSurveyPage.Value, out var pageOrder) ? pageOrder : int.MaxValue)
                .ThenBy(link => link.DisplayOrder)
                .ToList();
        }

        /// <summary>
        /// Loads the evaluation-type rows attached to a survey, oldest first by CreatedAt; an empty
        /// id yields an empty list with no query.
        /// </summary>
        public System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyEvaluationTypeSurveyDto> GetSurveyEvaluationTypes(System.Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return new System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyEvaluationTypeSurveyDto>();
            }

            return _repository.GetByColumn<track.domain.Entities.PerformanceSurveyEvaluationTypeSurveyDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey",
                track.application.Models.CrudOrderBy.Ascending("CreatedAt"));
        }

        /// <summary>
        /// Loads the survey links of one evaluation group, oldest first; an empty group id yields
        /// an empty list.
        /// </summary>
        public System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyEvaluationGroupSurveyDto> GetEvaluationGroupSurveys(System.Guid idPerformanceSurveyEvaluationGroup)
        {
            if (idPerformanceSurveyEvaluationGroup == System.Guid.Empty)
            {
                return new System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyEvaluationGroupSurveyDto>();
            }

            return _repository.GetByColumn<track.domain.Entities.PerformanceSurveyEvaluationGroupSurveyDto>(
                idPerformanceSurveyEvaluationGroup,
                "IdPerformanceSurveyEvaluationGroup",
                track.application.Models.CrudOrderBy.Ascending("CreatedAt"));
        }

        /// <summary>
        /// Loads the employee links of a survey with no ordering requested, so callers should not
        /// rely on any order.
        /// </summary>
        public System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyEmployeeDto> GetSurveyEmployees(System.Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return new System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyEmployeeDto>();
            }

            return _repository.GetByColumn<track.domain.Entities.PerformanceSurveyEmployeeDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey");
        }

        /// <summary>
        /// Assignments for a survey, oldest first by CreatedAt.
        /// </summary>
        public System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyAssignmentDto> GetSurveyAssignments(System.Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return new System.Collections.Generic.List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            return _repository.GetByColumn<track.domain.Entities.PerformanceSurveyAssignmentDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey",
                track.application.Models.CrudOrderBy.Ascending("CreatedAt"));
        }

        /// <summary>
        /// Submissions for a survey, newest first by SubmittedAt.
        /// </summary>
        public System.Collections.Generic.List<track.domain.Entities.PerformanceSurveySubmissionDto> GetSurveySubmissions(System.Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return new System.Collections.Generic.List<track.domain.Entities.PerformanceSurveySubmissionDto>();
            }

            return _repository.GetByColumn<track.domain.Entities.PerformanceSurveySubmissionDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey",
                track.application.Models.CrudOrderBy.Desc("SubmittedAt"));
        }

        /// <summary>
        /// Inserts or updates one question link depending on whether its own link id is empty.
        /// Returns false without touching storage when the object is null or either the survey id
        /// or the question id is empty.
        /// </summary>
        public bool SaveSurveyQuestion(track.domain.Entities.PerformanceSurveyQuestionSurveyDto surveyQuestion)
        {
            if (surveyQuestion == null ||
                surveyQuestion.IdPerformanceSurvey == System.Guid.Empty ||
                surveyQuestion.IdPerformanceSurveyQuestion == System.Guid.Empty)
            {
                return false;
            }

            // UpdatedAt is stamped on both paths; CreatedAt and a new link id are set only on
            // insert.
            surveyQuestion.UpdatedAt = System.DateTime.Now;

            if (surveyQuestion.IdPerformanceSurveyQuestionSurvey == System.Guid.Empty)
            {
                surveyQuestion.IdPerformanceSurveyQuestionSurvey = System.Guid.NewGuid();
                surveyQuestion.CreatedAt = System.DateTime.Now;
                return _repository.Insert(surveyQuestion);
            }

            return _repository.Update(surveyQuestion);
        }

        /// <summary>
        /// Replaces every question link of a survey with the given ones. Unlike ReplaceSurveyLayout
        /// it checks neither that the survey exists nor its status, and it keeps the caller's page
        /// ids and display orders as given.
        /// </summary>
        public bool ReplaceSurveyQuestions(
            System.Guid idPerformanceSurvey,
            System.Collections.Generic.IEnumerable<track.domain.Entities.PerformanceSurveyQuestionSurveyDto> surveyQuestions)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return false;
            }

            // Existing links are removed first, so a null or empty sequence leaves the survey with
            // no questions and still returns true.
            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyQuestionSurveyDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey");

            // The incoming objects are changed in place: each gets a new link id, the target
            // survey id and current timestamps. A link with an empty question id is skipped; the
            // first failed insert returns false, with the old links already deleted and the
            // earlier new ones kept.
            foreach (var questionLink in surveyQuestions ?? System.Linq.Enumerable.Empty<track.domain.Entities.PerformanceSurveyQuestionSurveyDto>())
            {
                if (questionLink.IdPerformanceSurveyQuestion == System.Guid.Empty)
                {
                    continue;
                }

                questionLink.IdPerformanceSurveyQuestionSurvey = System.Guid.NewGuid();
                questionLink.IdPerformanceSurvey = idPerformanceSurvey;
                questionLink.CreatedAt = System.DateTime.Now;
                questionLink.UpdatedAt = System.DateTime.Now;

                if (!_repository.Insert(questionLink))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Deep-copies a question (options, translations) with a new question id.</summary>
        public System.Guid? DuplicateQuestion(System.Guid sourceQuestionId, string duplicateNameSuffix)
        {
            // An empty id, or a missing or soft-deleted source question, returns null before
            // anything is written.
            if (sourceQuestionId == System.Guid.Empty)
            {
                return null;
            }

            var sourceQuestion = _repository.Get<track.domain.Entities.PerformanceSurveyQuestionDto>(sourceQuestionId);
            if (sourceQuestion == null || sourceQuestion.DeletedAt.HasValue)
            {
                return null;
            }

            // A null suffix is treated as empty, so the copy then keeps the source text with
            // trailing whitespace trimmed.
            var suffix = duplicateNameSuffix ?? string.Empty;
            // The copy keeps the source Code, type, rating scale, evaluation type and IsActive;
            // only the id, question text and timestamps differ.
            var duplicatedQuestion = new track.domain.Entities.PerformanceSurveyQuestionDto
            {
                IdPerformanceSurveyQuestion = System.Guid.NewGuid(),
                Code = sourceQuestion.Code,
                QuestionText = AppendDuplicateNameSuffix(sourceQuestion.QuestionText, suffix),
                Description = sourceQuestion.Description,
                ShowDescription = sourceQuestion.ShowDescription,
                QuestionType = sourceQuestion.QuestionType,
                IdPerformanceSurveyRatingScale = sourceQuestion.IdPerformanceSurveyRatingScale,
                IdPerformanceSurveyEvaluationType = sourceQuestion.IdPerformanceSurveyEvaluationType,
                IsActive = sourceQuestion.IsActive,
                CreatedAt = System.DateTime.Now,
                UpdatedAt = System.DateTime.Now
            };

            if (!_repository.Insert(duplicatedQuestion))
            {
                return null;
            }

            // Options are copied in DisplayOrder with new ids pointing at the copied question,
            // keeping value, text, description, numeric value, order and IsActive.
            foreach (var option in _repository.GetByColumn<track.domain.Entities.PerformanceSurveyQuestionOptionDto>(
                sourceQuestionId,
                "IdPerformanceSurveyQuestion",
                track.application.Models.CrudOrderBy.Ascending("DisplayOrder")))
            {
                var duplicatedOption = new track.domain.Entities.PerformanceSurveyQuestionOptionDto
                {
                    IdPerformanceSurveyQuestionOption = System.Guid.NewGuid(),
                    IdPerformanceSurveyQuestion = duplicatedQuestion.IdPerformanceSurveyQuestion,
                    OptionValue = option.OptionValue,
                    Text = option.Text,
                    Description = option.Description,
                    NumericValue = option.NumericValue,
                    DisplayOrder = option.DisplayOrder,
                    IsActive = option.IsActive,
                    CreatedAt = System.DateTime.Now,
                    UpdatedAt = System.DateTime.Now
                };

                if (!_repository.Insert(duplicatedOption))
                {
                    // On a failed option insert the copied question and whatever options were
                    // already copied are removed by question id, and null is returned.
                    DeleteQuestionWithChildren(duplicatedQuestion.IdPerformanceSurveyQuestion);
                    return null;
                }
            }

            // Translations are copied in Culture order, and each translated text gets the same
            // suffix as the main question text.
            foreach (var translation in _repository.GetByColumn<track.domain.Entities.PerformanceSurveyQuestionTranslationDto>(
                sourceQuestionId,
                "IdPerformanceSurveyQuestion",
                track.application.Models.CrudOrderBy.Ascending("Culture")))
            {
                var duplicatedTranslation = new track.domain.Entities.PerformanceSurveyQuestionTranslationDto
                {
                    IdPerformanceSurveyQuestionTranslation = System.Guid.NewGuid(),
                    IdPerformanceSurveyQuestion = duplicatedQuestion.IdPerformanceSurveyQuestion,
                    Culture = translation.Culture,
                    QuestionText = AppendDuplicateNameSuffix(translation.QuestionText, suffix),
                    CreatedAt = System.DateTime.Now,
                    UpdatedAt = System.DateTime.Now
                };

                if (!_repository.Insert(duplicatedTranslation))
                {
                    // Same rollback as for options: copied options and translations are deleted
                    // along with the copied question.
                    DeleteQuestionWithChildren(duplicatedQuestion.IdPerformanceSurveyQuestion);
                    return null;
                }
            }

            // Only reached when the question, every option and every translation were inserted.
            return duplicatedQuestion.IdPerformanceSurveyQuestion;
        }

        /// <summary>
        /// Duplicates several questions and returns a map from each source id to its copy id. Empty
        /// ids are dropped and repeated ids collapsed; a null sequence returns an empty map.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Guid, System.Guid> DuplicateQuestions(
            System.Collections.Generic.IEnumerable<System.Guid> sourceQuestionIds,
            string duplicateNameSuffix)
        {
            var duplicatedQuestionIds = new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
            if (sourceQuestionIds == null)
            {
                return duplicatedQuestionIds;
            }

            foreach (var sourceQuestionId in sourceQuestionIds.Where(questionId => questionId != System.Guid.Empty).Distinct())
            {
                if (duplicatedQuestionIds.ContainsKey(sourceQuestionId))
                {
                    continue;
                }

                var duplicatedQuestionId = DuplicateQuestion(sourceQuestionId, duplicateNameSuffix);
                // If any single copy fails, every copy made earlier in this call is deleted with
                // its children and an empty map is returned, so callers see either a full map or
                // an empty one. Example: ids A, B, C where B fails: A's copy is deleted, C is
                // never attempted, and the result is empty.
                if (!duplicatedQuestionId.HasValue || duplicatedQuestionId.Value == System.Guid.Empty)
                {
                    foreach (var createdQuestionId in duplicatedQuestionIds.Values)
                    {
                        DeleteQuestionWithChildren(createdQuestionId);
                    }

                    return new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
                }

                duplicatedQuestionIds[sourceQuestionId] = duplicatedQuestionId.Value;
            }

            return duplicatedQuestionIds;
        }

        /// <summary>
        /// An empty id is answered false directly; otherwise the question is locked when it is
        /// linked to at least one non-deleted survey whose status is Published or Finished.
        /// </summary>
        public bool IsQuestionLockedByPublishedSurvey(System.Guid questionId)
        {
            if (questionId == System.Guid.Empty)
            {
                return false;
            }

            return GetLockedQuestionIds(new[] { questionId }).Count > 0;
        }

        /// <summary>
        /// Returns the question ids linked to non-deleted Published or Finished surveys. A null
        /// argument means no filter, so every such question id is returned; a non-null argument is
        /// first stripped of empty ids and repeats.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Guid> GetLockedQuestionIds(
            System.Collections.Generic.IEnumerable<System.Guid> questionIds = null)
        {
            var publishedStatus = (int)track.domain.Entities.PerformanceSurveyDto.SurveyStatus.Published;
            var finishedStatus = (int)track.domain.Entities.PerformanceSurveyDto.SurveyStatus.Finished;
            var questionIdList = questionIds == null
                ? null
                : questionIds.Where(questionId => questionId != System.Guid.Empty).Distinct().ToList();

            // A list that became empty after filtering returns an empty set without querying,
            // rather than falling through to the unfiltered query that would return every locked
            // id.
            if (questionIdList != null && questionIdList.Count == 0)
            {
                return new System.Collections.Generic.HashSet<System.Guid>();
            }

            // The IN clause and the QuestionIds parameter are added together, only when there are
            // ids to filter by; the two status values come from the SurveyStatus enum and are
            // passed as parameters.
            var questionIdFilter = questionIdList != null && questionIdList.Count > 0
                ? " AND qs.[idPerformanceSurveyQuestion] IN @QuestionIds"
                : string.Empty;
            object parameters = questionIdList != null && questionIdList.Count > 0
                ? new { PublishedStatus = publishedStatus, FinishedStatus = finishedStatus, QuestionIds = questionIdList }
                : (object)new { PublishedStatus = publishedStatus, FinishedStatus = finishedStatus };

            var rows = _repository.QueryCustom<LockedQuestionIdRow>(
                @"
                SELECT DISTINCT qs.[idPerformanceSurveyQuestion] AS IdPerformanceSurveyQuestion
                FROM dbo.PerformanceSurveyQuestionSurvey qs
                INNER JOIN dbo.PerformanceSurvey s ON s.[idPerformanceSurvey] = qs.[idPerformanceSurvey]
                WHERE s.[deletedAt] IS NULL
                  AND s.[status] IN (@PublishedStatus, @FinishedStatus)" + questionIdFilter,
                parameters);

            // DISTINCT in the SQL and the HashSet each leave every question id once.
            return new System.Collections.Generic.HashSet<System.Guid>(
                rows.Select(row => row.IdPerformanceSurveyQuestion));
        }
        /// <summary>
        /// Sets, or with null clears, a question's evaluation type. Empty ids, missing questions
        /// and soft-deleted questions return false; otherwise the whole loaded row is written back
        /// with a new UpdatedAt.
        /// </summary>
        public bool UpdateQuestionEvaluationType(System.Guid questionId, System.Guid? evaluationTypeId)
        {
            if (questionId == System.Guid.Empty)
            {
                return false;
            }

            var question = _repository.Get<track.domain.Entities.PerformanceSurveyQuestionDto>(questionId);
            if (question == null || question.DeletedAt.HasValue)
            {
                return false;
            }

            question.IdPerformanceSurveyEvaluationType = evaluationTypeId;
            question.UpdatedAt = System.DateTime.Now;
            return _repository.Update(question);
        }

        /// <summary>
        /// Deletes a question with its options and translations. Returns false for an empty id or
        /// for a question used by a published or finished survey, without deleting anything.
        /// </summary>
        public bool DeleteQuestionWithChildren(System.Guid questionId)
        {
            if (questionId == System.Guid.Empty)
            {
                return false;
            }

            if (IsQuestionLockedByPublishedSurvey(questionId))
            {
                return false;
            }

            // Children are deleted before the question row; the result reports only the question
            // delete, not the two child deletes.
            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyQuestionOptionDto>(questionId, "IdPerformanceSurveyQuestion");
            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyQuestionTranslationDto>(questionId, "IdPerformanceSurveyQuestion");
            return _repository.Delete<track.domain.Entities.PerformanceSurveyQuestionDto>(questionId);
        }

        /// <summary>
        /// Trims trailing whitespace from the name, treating null as empty, then appends the
        /// suffix. Example: "Goal  " with " (copy)" gives "Goal (copy)"; null with " (copy)" gives
        /// " (copy)".
        /// </summary>
        private static string AppendDuplicateNameSuffix(string name, string duplicateNameSuffix)
        {
            return (name ?? string.Empty).TrimEnd() + duplicateNameSuffix;
        }

        /// <summary>
        /// Loads a survey's pages, question links and HTML blocks, each ordered by its own
        /// DisplayOrder. An empty id returns a new model without querying.
        /// </summary>
        public track.application.Models.PerformanceSurveyLayoutModel GetSurveyLayout(System.Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return new track.application.Models.PerformanceSurveyLayoutModel();
            }

            var layout = new track.application.Models.PerformanceSurveyLayoutModel();

            layout.Pages = _repository.GetByColumn<track.domain.Entities.PerformanceSurveyPageDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey",
                track.application.Models.CrudOrderBy.Ascending("DisplayOrder"));

            layout.QuestionLinks = _repository.GetByColumn<track.domain.Entities.PerformanceSurveyQuestionSurveyDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey",
                track.application.Models.CrudOrderBy.Ascending("DisplayOrder"));

            layout.HtmlBlocks = _repository.GetByColumn<track.domain.Entities.PerformanceSurveySurveyHtmlDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey",
                track.application.Models.CrudOrderBy.Ascending("DisplayOrder"));

            return layout;
        }

        /// <summary>
        /// Rewrites a survey's whole layout, allowed only for an existing, non-deleted survey in
        /// Draft status; otherwise it returns false with nothing changed. Links, HTML blocks and
        /// pages are deleted, then pages, HTML blocks and links are inserted again with new ids,
        /// pages first so later rows can be pointed at the new page ids.
        /// </summary>
        public bool ReplaceSurveyLayout(System.Guid idPerformanceSurvey, track.application.Models.PerformanceSurveyLayoutModel layout)
        {
            if (idPerformanceSurvey == System.Guid.Empty || layout == null)
            {
                return false;
            }

            var survey = _repository.Get<track.domain.Entities.PerformanceSurveyDto>(idPerformanceSurvey);
            if (survey == null || survey.DeletedAt.HasValue || survey.Status != (int)track.domain.Entities.PerformanceSurveyDto.SurveyStatus.Draft)
            {
                return false;
            }

            // Question links and HTML blocks, both of which can reference a page, are removed
            // before the pages.
            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyQuestionSurveyDto>(idPerformanceSurvey, "IdPerformanceSurvey");
            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveySurveyHtmlDto>(idPerformanceSurvey, "IdPerformanceSurvey");
            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyPageDto>(idPerformanceSurvey, "IdPerformanceSurvey");

            // Maps each incoming page id to the new id given to that page, so blocks and links
            // sent with the old page ids can be pointed at the new rows.
            var pageIdMap = new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
            foreach (var page in layout.Pages.OrderBy(row => row.DisplayOrder))
            {
                var sourcePageId = page.IdPerformanceSurveyPage;
                // A page sent without an id gets a random key that no block or link can reference,
                // so nothing is remapped to it.
                if (sourcePageId == System.Guid.Empty)
                {
                    sourcePageId = System.Guid.NewGuid();
                }

                // The incoming page object is changed in place. Example: a page sent as P1 is
                // stored as N1, and pageIdMap[P1] becomes N1.
                page.IdPerformanceSurveyPage = System.Guid.NewGuid();
                page.IdPerformanceSurvey = idPerformanceSurvey;
                page.CreatedAt = System.DateTime.Now;
                page.UpdatedAt = System.DateTime.Now;

                if (!_repository.Insert(page))
                {
                    return false;
                }

                pageIdMap[sourcePageId] = page.IdPerformanceSurveyPage;
            }

            // HTML blocks are inserted by Section, then DisplayOrder; blocks whose content is
            // null, empty or whitespace are dropped.
            foreach (var htmlBlock in layout.HtmlBlocks.OrderBy(row => row.Section).ThenBy(row => row.DisplayOrder))
            {
                if (string.IsNullOrWhiteSpace(htmlBlock.HtmlContent))
                {
                    continue;
                }

                htmlBlock.IdPerformanceSurveySurveyHtml = System.Guid.NewGuid();
                htmlBlock.IdPerformanceSurvey = idPerformanceSurvey;
                htmlBlock.CreatedAt = System.DateTime.Now;
                htmlBlock.UpdatedAt = System.DateTime.Now;

                // A block whose page id is in the map is moved to the new page id; a page id not
                // in the map is stored unchanged, and a null page id stays null.
                if (htmlBlock.IdPerformanceSurveyPage.HasValue &&
                    pageIdMap.TryGetValue(htmlBlock.IdPerformanceSurveyPage.Value, out var mappedPageId))
                {
                    htmlBlock.IdPerformanceSurveyPage = mappedPageId;
                }

                if (!_repository.Insert(htmlBlock))
                {
                    return false;
                }
            }

            // Links with an empty question id are skipped; the rest get new ids and the same page
            // remapping as HTML blocks. Example: a link sent with page P1 is stored with page N1.
            foreach (var questionLink in layout.QuestionLinks.OrderBy(row => row.DisplayOrder))
            {
                if (questionLink.IdPerformanceSurveyQuestion == System.Guid.Empty)
                {
                    continue;
                }

                questionLink.IdPerformanceSurveyQuestionSurvey = System.Guid.NewGuid();
                questionLink.IdPerformanceSurvey = idPerformanceSurvey;
                questionLink.CreatedAt = System.DateTime.Now;
                questionLink.UpdatedAt = System.DateTime.Now;

                if (questionLink.IdPerformanceSurveyPage.HasValue &&
                    pageIdMap.TryGetValue(questionLink.IdPerformanceSurveyPage.Value, out var mappedPageId))
                {
                    questionLink.IdPerformanceSurveyPage = mappedPageId;
                }

                // A failed insert returns false at once; rows deleted above and rows already
                // inserted are left as they are.
                if (!_repository.Insert(questionLink))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a form package for previewing a survey: marked as preview and editable, with a
        /// placeholder assignment carrying only the survey id, plus the survey's evaluation-type
        /// weights. Returns null for an empty id or a missing or soft-deleted survey; the survey's
        /// status is not checked.
        /// </summary>
        public track.application.Models.PerformanceSurveyResponseFormPackage GetPreviewFormPackage(System.Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return null;
            }

            var survey = _repository.Get<track.domain.Entities.PerformanceSurveyDto>(idPerformanceSurvey);
            if (survey == null || survey.DeletedAt.HasValue)
            {
                return null;
            }

            var formPackage = new track.application.Models.PerformanceSurveyResponseFormPackage
            {
                Survey = survey,
                IsPreview = true,
                IsReadOnly = false,
                Assignment = new track.domain.Entities.PerformanceSurveyAssignmentDto
                {
                    IdPerformanceSurvey = idPerformanceSurvey
                },
                EvaluationTypeWeights = GetSurveyEvaluationTypes(idPerformanceSurvey)
            };

            // The rest of the package content is filled by PopulateResponseFormPackageContent,
            // which receives the package and the survey id.
            PopulateResponseFormPackageContent(formPackage, idPerformanceSurvey);
            return formPackage;
        }

        /// <summary>
        /// Replaces a survey's evaluation-type rows. Unlike layout replacement this is allowed for
        /// Draft and Published surveys and refused only for Finished, missing or soft-deleted ones.
        /// </summary>
        public bool ReplaceSurveyEvaluationTypes(
            System.Guid idPerformanceSurvey,
            System.Collections.Generic.IEnumerable<track.domain.Entities.PerformanceSurveyEvaluationTypeSurveyDto> surveyEvaluationTypes)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return false;
            }

            var survey = _repository.Get<track.domain.Entities.PerformanceSurveyDto>(idPerformanceSurvey);
            if (survey == null ||
                survey.DeletedAt.HasValue ||
                survey.Status == (int)track.domain.Entities.PerformanceSurveyDto.SurveyStatus.Finished)
            {
                return false;
            }

            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyEvaluationTypeSurveyDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey");

            // Entries without an evaluation type are skipped; the others are changed in place with
            // new ids, the survey id and timestamps. A null sequence leaves the survey with no
            // evaluation types and returns true.
            foreach (var evaluationType in surveyEvaluationTypes ?? System.Linq.Enumerable.Empty<track.domain.Entities.PerformanceSurveyEvaluationTypeSurveyDto>())
            {
                if (evaluationType.IdPerformanceSurveyEvaluationType == System.Guid.Empty)
                {
                    continue;
                }

                evaluationType.IdPerformanceSurveyEvaluationTypeSurvey = System.Guid.NewGuid();
                evaluationType.IdPerformanceSurvey = idPerformanceSurvey;
                evaluationType.CreatedAt = System.DateTime.Now;
                evaluationType.UpdatedAt = System.DateTime.Now;

                if (!_repository.Insert(evaluationType))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces the survey links of an evaluation group; no survey or group status is checked.
        /// Entries with an empty survey id are skipped, and a null sequence clears the group and
        /// returns true.
        /// </summary>
        public bool ReplaceEvaluationGroupSurveys(
            System.Guid idPerformanceSurveyEvaluationGroup,
            System.Collections.Generic.IEnumerable<track.domain.Entities.PerformanceSurveyEvaluationGroupSurveyDto> evaluationGroupSurveys)
        {
            if (idPerformanceSurveyEvaluationGroup == System.Guid.Empty)
            {
                return false;
            }

            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyEvaluationGroupSurveyDto>(
                idPerformanceSurveyEvaluationGroup,
                "IdPerformanceSurveyEvaluationGroup");

            foreach (var evaluationGroupSurvey in evaluationGroupSurveys ?? System.Linq.Enumerable.Empty<track.domain.Entities.PerformanceSurveyEvaluationGroupSurveyDto>())
            {
                if (evaluationGroupSurvey.IdPerformanceSurvey == System.Guid.Empty)
                {
                    continue;
                }

                evaluationGroupSurvey.IdPerformanceSurveyEvaluationGroupSurvey = System.Guid.NewGuid();
                evaluationGroupSurvey.IdPerformanceSurveyEvaluationGroup = idPerformanceSurveyEvaluationGroup;
                evaluationGroupSurvey.CreatedAt = System.DateTime.Now;
                evaluationGroupSurvey.UpdatedAt = System.DateTime.Now;

                if (!_repository.Insert(evaluationGroupSurvey))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Links an employee to a survey once: if a link for the pair already exists it returns
        /// true without inserting, so repeated calls add no extra link. Empty ids return false.
        /// </summary>
        public bool AssignEmployee(System.Guid idPerformanceSurvey, System.Guid idEmployees)
        {
            if (idPerformanceSurvey == System.Guid.Empty || idEmployees == System.Guid.Empty)
            {
                return false;
            }

            var existing = _repository.GetByColumns<track.domain.Entities.PerformanceSurveyEmployeeDto>(
                new System.Collections.Generic.Dictionary<string, object>
                {
                    { "IdPerformanceSurvey", idPerformanceSurvey },
                    { "IdEmployees", idEmployees }
                });

            if (System.Linq.Enumerable.Any(existing))
            {
                return true;
            }

            // New links get CreatedAt only; no UpdatedAt is set here.
            var link = new track.domain.Entities.PerformanceSurveyEmployeeDto
            {
                IdPerformanceSurveyEmployee = System.Guid.NewGuid(),
                IdPerformanceSurvey = idPerformanceSurvey,
                IdEmployees = idEmployees,
                CreatedAt = System.DateTime.Now
            };

            return _repository.Insert(link);
        }

        /// <summary>
        /// Clears all employee links of a survey, then adds one per distinct non-empty employee id
        /// through AssignEmployee. A null sequence clears the survey's employees and returns true.
        /// </summary>
        public bool ReplaceSurveyEmployees(
            System.Guid idPerformanceSurvey,
            System.Collections.Generic.IEnumerable<System.Guid> idEmployees)
        {
            if (idPerformanceSurvey == System.Guid.Empty)
            {
                return false;
            }

            _repository.DeleteByColumn<track.domain.Entities.PerformanceSurveyEmployeeDto>(
                idPerformanceSurvey,
                "IdPerformanceSurvey");

            foreach (var idEmployee in (idEmployees ?? System.Linq.Enumerable.Empty<System.Guid>()).Where(id => id != System.Guid.Empty).Distinct())
            {
                // AssignEmployee looks up an existing link before each insert, so this costs one
                // lookup per employee; the first failure returns false with earlier links kept.
                if (!AssignEmployee(idPerformanceSurvey, idEmployee))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
