/*
 * Records an evaluator's answers to an assigned performance survey, scores each submission and
 * keeps per-subject group scores up to date. Completing an assignment runs in a fixed order: check
 * that the assignment and survey are open, reuse or create the submission, write its answers, link
 * the assignment, then score it and refresh group scores. Drafts and old rows are never removed;
 * answers, options, evidences and score rows are soft-deleted by stamping DeletedAt and then
 * replaced. Every database call goes through the shared _repository. RecalculateSurveyScores and
 * RefreshEvaluationGroupScoresForGroups rerun scoring later from stored rows instead of caller
 * input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using track.application.Interfaces;
using track.application.Models;
using track.application.Services;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public partial class PerformanceSurveyRepository : IPerformanceSurveyRepository
    {
        /// <summary>
        /// Returns false at the first step that fails, with no rollback, so rows written by earlier
        /// steps stay in place. The submission and the answer rows are persisted before the
        /// assignment is updated and scores are saved, because both need the final submission id.
        /// Scoring uses the answers and options passed in by the caller, not rows read back from
        /// the database.
        /// </summary>
        public bool CompleteAssignment(Guid idPerformanceSurveyAssignment, Guid idEmployeesEvaluator, PerformanceSurveySubmissionDto submission, IEnumerable<PerformanceSurveyAnswerDto> answers, IEnumerable<PerformanceSurveyAnswerOptionDto> answerOptions, IEnumerable<PerformanceSurveyAnswerEvidenceDto> answerEvidences, IEnumerable<PerformanceSurveyResponseQuestionModel> questionsForScoring)
        {
            if (!TryGetOpenAssignmentForResponse(idPerformanceSurveyAssignment, idEmployeesEvaluator, out var assignment, out var survey))
                return false;

            // A draft is reused only if the assignment already points at a live InProgress
            // submission; its id is copied so the update below hits the same row.
            var existingDraft = TryGetExistingDraftSubmission(assignment);
            var hadDraft = existingDraft != null;

            if (existingDraft != null)
                submission.IdPerformanceSurveySubmission = existingDraft.IdPerformanceSurveySubmission;

            submission.IdPerformanceSurvey = assignment.IdPerformanceSurvey;
            submission.IdEmployeesEvaluator = assignment.IdEmployeesEvaluator;
            submission.IdEmployeesSubject = assignment.IdEmployeesSubject;
            // Status 1 here and assignment status 2 below are set as literal values rather than
            // through the enums used elsewhere in this class.
            submission.SubmittedAt = DateTime.Now;
            submission.Status = 1;
            submission.UpdatedAt = DateTime.Now;

            if (hadDraft)
            {
                // Keeps the draft's original creation time; only the new-submission branch stamps
                // CreatedAt with the current time.
                submission.CreatedAt = existingDraft!.CreatedAt;

                if (!_repository.Update(submission))
                    return false;

                // The draft's earlier answers are soft-deleted and the submitted set is inserted
                // in their place.
                if (!ReplaceSubmissionAnswers(submission.IdPerformanceSurveySubmission, answers, answerOptions, answerEvidences))
                    return false;
            }
            else
            {
                submission.CreatedAt = DateTime.Now;

                if (!SaveSubmission(submission, answers, answerOptions, answerEvidences))
                    return false;
            }

            // The assignment is linked to the submission only after the submission save succeeded,
            // so it never points at an id that failed to save.
            assignment.Status = 2;
            assignment.IdPerformanceSurveySubmission = submission.IdPerformanceSurveySubmission;
            assignment.UpdatedAt = DateTime.Now;

            if (!_repository.Update(assignment))
                return false;

            // Evaluation types are read from the survey so the calculator can produce one score
            // row per type.
            var evaluationTypes = GetSurveyEvaluationTypes(assignment.IdPerformanceSurvey);

            var scoreResult = PerformanceSurveyScoreCalculator.Calculate(
                submission.IdPerformanceSurveySubmission,
                questionsForScoring,
                answers,
                answerOptions,
                evaluationTypes);

            if (!SaveSubmissionScores(submission.IdPerformanceSurveySubmission, scoreResult))
                return false;

            // Runs after the scores are saved, so the group totals for this subject include the
            // new submission.
            RecalculateEvaluationGroupScoresForSurvey(assignment.IdPerformanceSurvey, assignment.IdEmployeesSubject);

            return true;
        }

        /// <summary>
        /// On false, assignment is null. The caller's evaluator id must match the assignment's
        /// evaluator, which keeps one employee from answering another's assignment.
        /// </summary>
        private bool TryGetOpenAssignmentForResponse(Guid idPerformanceSurveyAssignment, Guid idEmployeesEvaluator, out PerformanceSurveyAssignmentDto? assignment, out PerformanceSurveyDto? survey)
        {
            assignment = _repository.Get<PerformanceSurveyAssignmentDto>(idPerformanceSurveyAssignment);
            survey = null;

            // Rejects missing or soft-deleted assignments and those already Completed, Skipped,
            // Cancelled or Expired before the survey is loaded.
            if (assignment == null ||
                assignment.DeletedAt.HasValue ||
                assignment.IdEmployeesEvaluator != idEmployeesEvaluator ||
                assignment.Status == (short)track.domain.Enums.PerformanceSurveyAssignmentStatus.Completed ||
                assignment.Status == (short)track.domain.Enums.PerformanceSurveyAssignmentStatus.Skipped ||
                assignment.Status == (short)track.domain.Enums.PerformanceSurveyAssignmentStatus.Cancelled ||
                assignment.Status == (short)track.domain.Enums.PerformanceSurveyAssignmentStatus.Expired)
            {
                assignment = null;
                return false;
            }

            // The survey must exist, must not be soft-deleted and must be flagged active.
            survey = _repository.Get<PerformanceSurveyDto>(assignment.IdPerformanceSurvey);

            if (survey == null ||
                survey.DeletedAt.HasValue ||
                !survey.IsActive)
            {
                assignment = null;
                return false;
            }

            // The date check uses today's date, so the same assignment can pass on one day and
            // fail on the next.
            if (!IsAssignmentOpenForResponse(assignment, survey, DateTime.Today))
            {
                assignment = null;
                survey = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the assignment has no submission id, the id is Guid.Empty, or the
        /// stored submission is deleted or no longer InProgress. A completed submission is
        /// therefore never treated as a draft.
        /// </summary>
        private PerformanceSurveySubmissionDto? TryGetExistingDraftSubmission(PerformanceSurveyAssignmentDto assignment)
        {
            if (!assignment.IdPerformanceSurveySubmission.HasValue ||
                assignment.IdPerformanceSurveySubmission.Value == Guid.Empty)
                return null;

            var existing = _repository.Get<PerformanceSurveySubmissionDto>(
                assignment.IdPerformanceSurveySubmission.Value);

            if (existing == null ||
                existing.DeletedAt.HasValue ||
                existing.Status != (short)track.domain.Enums.PerformanceSurveySubmissionStatus.InProgress)
                return null;

            return existing;
        }


        /// <summary>
        /// Returns false only when submission is null. Otherwise it returns the stored draft with a
        /// fresh UpdatedAt, or prepares the passed object as a new InProgress draft.
        /// isNewSubmission tells the caller to insert rather than update. Nothing is written to the
        /// database here.
        /// </summary>
        private bool TryResolveDraftSubmission(PerformanceSurveyAssignmentDto assignment, PerformanceSurveySubmissionDto? submission, out PerformanceSurveySubmissionDto? draftSubmission, out bool isNewSubmission)
        {
            draftSubmission = null;
            isNewSubmission = false;

            if (submission == null)
                return false;

            var existingDraft = TryGetExistingDraftSubmission(assignment);

            if (existingDraft != null)
            {
                draftSubmission = existingDraft;
                draftSubmission.UpdatedAt = DateTime.Now;
                isNewSubmission = false;
                return true;
            }

            // A non-empty id supplied by the caller is kept; only an empty id gets a new Guid.
            if (submission.IdPerformanceSurveySubmission == Guid.Empty)
                submission.IdPerformanceSurveySubmission = Guid.NewGuid();

            submission.IdPerformanceSurvey = assignment.IdPerformanceSurvey;
            submission.IdEmployeesEvaluator = assignment.IdEmployeesEvaluator;
            submission.IdEmployeesSubject = assignment.IdEmployeesSubject;
            submission.Status = (short)track.domain.Enums.PerformanceSurveySubmissionStatus.InProgress;
            submission.SubmittedAt = null;
            submission.CreatedAt = DateTime.Now;
            submission.UpdatedAt = DateTime.Now;

            draftSubmission = submission;
            isNewSubmission = true;

            return true;
        }

        /// <summary>
        /// An empty submission id returns false before anything is soft-deleted.
        /// </summary>
        private bool ReplaceSubmissionAnswers(Guid idPerformanceSurveySubmission, IEnumerable<PerformanceSurveyAnswerDto>? answers, IEnumerable<PerformanceSurveyAnswerOptionDto>? answerOptions, IEnumerable<PerformanceSurveyAnswerEvidenceDto>? answerEvidences)
        {
            if (idPerformanceSurveySubmission == Guid.Empty)
                return false;

            // The return values of the soft-delete updates are not checked; the result of this
            // method depends only on the inserts.
            SoftDeleteSubmissionAnswers(idPerformanceSurveySubmission);

            return InsertSubmissionAnswers(
                idPerformanceSurveySubmission,
                answers,
                answerOptions,
                answerEvidences);
        }

        /// <summary>
        /// Stops and returns false at the first failed insert, leaving the rows before it inserted.
        /// Answers are tied to the submission here. Options and evidences keep whatever answer id
        /// the caller set, so they must already reference ids from the answers list. An empty
        /// answer id gets a new Guid, which the caller's linked rows would not know.
        /// </summary>
        private bool InsertSubmissionAnswers(Guid idPerformanceSurveySubmission, IEnumerable<PerformanceSurveyAnswerDto>? answers, IEnumerable<PerformanceSurveyAnswerOptionDto>? answerOptions, IEnumerable<PerformanceSurveyAnswerEvidenceDto>? answerEvidences)
        {
            foreach (var answer in answers ?? Enumerable.Empty<PerformanceSurveyAnswerDto>())
            {
                if (answer.IdPerformanceSurveyAnswer == Guid.Empty)
                    answer.IdPerformanceSurveyAnswer = Guid.NewGuid();

                answer.IdPerformanceSurveySubmission = idPerformanceSurveySubmission;
                answer.UpdatedAt = DateTime.Now;
                // An existing CreatedAt is kept, so answers carried over from a draft keep their
                // first creation time.
                answer.CreatedAt = answer.CreatedAt ?? DateTime.Now;

                if (!_repository.Insert(answer))
                    return false;
            }

            foreach (var option in answerOptions ?? Enumerable.Empty<PerformanceSurveyAnswerOptionDto>())
            {
                if (option.IdPerformanceSurveyAnswerOption == Guid.Empty)
                    option.IdPerformanceSurveyAnswerOption = Guid.NewGuid();

                option.UpdatedAt = DateTime.Now;
                option.CreatedAt = option.CreatedAt ?? DateTime.Now;

                if (!_repository.Insert(option))
                    return false;
            }

            foreach (var evidence in answerEvidences ?? Enumerable.Empty<PerformanceSurveyAnswerEvidenceDto>())
            {
                if (evidence.IdPerformanceSurveyAnswerEvidence == Guid.Empty)
                    evidence.IdPerformanceSurveyAnswerEvidence = Guid.NewGuid();

                evidence.UpdatedAt = DateTime.Now;
                evidence.CreatedAt = evidence.CreatedAt ?? DateTime.Now;

                if (!_repository.Insert(evidence))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Soft-deletes every live answer of the submission, and for each one its live options and
        /// evidences. Rows that are already deleted are skipped, and failed updates are ignored.
        /// </summary>
        private void SoftDeleteSubmissionAnswers(Guid idPerformanceSurveySubmission)
        {
            if (idPerformanceSurveySubmission == Guid.Empty)
                return;

            var existingAnswers = _repository
                .GetByColumn<PerformanceSurveyAnswerDto>(
                    idPerformanceSurveySubmission,
                    nameof(PerformanceSurveyAnswerDto.IdPerformanceSurveySubmission))
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();

            foreach (var answer in existingAnswers)
            {
                // Options and evidences are found through each answer's id, because they do not
                // store the submission id.
                var existingOptions = _repository
                    .GetByColumn<PerformanceSurveyAnswerOptionDto>(
                        answer.IdPerformanceSurveyAnswer,
                        nameof(PerformanceSurveyAnswerOptionDto.IdPerformanceSurveyAnswer))
                    .Where(row => !row.DeletedAt.HasValue)
                    .ToList();

                foreach (var option in existingOptions)
                {
                    option.DeletedAt = DateTime.Now;
                    option.UpdatedAt = DateTime.Now;
                    _repository.Update(option);
                }

                var existingEvidences = _repository
                    .GetByColumn<PerformanceSurveyAnswerEvidenceDto>(
                        answer.IdPerformanceSurveyAnswer,
                        nameof(PerformanceSurveyAnswerEvidenceDto.IdPerformanceSurveyAnswer))
                    .Where(row => !row.DeletedAt.HasValue)
                    .ToList();

                foreach (var evidence in existingEvidences)
                {
                    evidence.DeletedAt = DateTime.Now;
                    evidence.UpdatedAt = DateTime.Now;
                    _repository.Update(evidence);
                }

                answer.DeletedAt = DateTime.Now;
                answer.UpdatedAt = DateTime.Now;
                _repository.Update(answer);
            }
        }

        /// <summary>
        /// Requires the survey to be flagged active and to have Active status. Today must fall
        /// inside both the survey's optional start and end dates and the assignment's period, and
        /// the assignment must be Pending or InProgress.
        /// </summary>
        private static bool IsAssignmentOpenForResponse(PerformanceSurveyAssignmentDto assignment, PerformanceSurveyDto survey, DateTime asOfDate)
        {
            if (!survey.IsActive)
                return false;

            if (survey.Status != (short)track.domain.Enums.PerformanceSurveyStatus.Active)
                return false;

            var candidateDate = asOfDate.Date;

            // Only the date parts are compared, so a survey ending later on the same day still
            // counts as open for that whole day.
            if (survey.StartDate.HasValue && survey.StartDate.Value.Date > candidateDate)
                return false;

            if (survey.EndDate.HasValue && survey.EndDate.Value.Date < candidateDate)
                return false;

            // Both period bounds are inclusive. For example, with a period from day 5 to day 20,
            // day 20 passes and day 21 fails.
            if (candidateDate < assignment.PeriodStart.Date || candidateDate > assignment.PeriodEnd.Date)
                return false;

            return assignment.Status == (short)track.domain.Enums.PerformanceSurveyAssignmentStatus.Pending ||
                   assignment.Status == (short)track.domain.Enums.PerformanceSurveyAssignmentStatus.InProgress;
        }

        /// <summary>
        /// Returns an empty string for an empty id, for an employee that is not found, or for one
        /// whose Name is null.
        /// </summary>
        private string ResolveEmployeeName(Guid idEmployees)
        {
            if (idEmployees == Guid.Empty)
                return string.Empty;

            var employee = _repository.Get<EmployeeDto>(idEmployees);

            return employee?.Name ?? string.Empty;
        }

        /// <summary>
        /// Attaches each question's live answer, options and evidences to the form package.
        /// Questions without an answer are left unchanged.
        /// </summary>
        private void LoadExistingAnswers(PerformanceSurveyResponseFormPackage package, Guid idSubmission)
        {
            // ToDictionary throws if two live answers of the submission share a question id.
            var existingAnswers = _repository
                .GetByColumn<PerformanceSurveyAnswerDto>(
                    idSubmission,
                    nameof(PerformanceSurveyAnswerDto.IdPerformanceSurveySubmission))
                .Where(answer => !answer.DeletedAt.HasValue)
                .ToDictionary(answer => answer.IdPerformanceSurveyQuestionSurvey, answer => answer);

            foreach (var question in package.Questions)
            {
                if (!existingAnswers.TryGetValue(
                        question.QuestionSurvey.IdPerformanceSurveyQuestionSurvey,
                        out var answer))
                    continue;

                question.ExistingAnswer = answer;

                question.ExistingAnswerOptions = _repository
                    .GetByColumn<PerformanceSurveyAnswerOptionDto>(
                        answer.IdPerformanceSurveyAnswer,
                        nameof(PerformanceSurveyAnswerOptionDto.IdPerformanceSurveyAnswer))
                    .Where(option => !option.DeletedAt.HasValue)
                    .ToList();

                question.ExistingEvidences = _repository
                    .GetByColumn<PerformanceSurveyAnswerEvidenceDto>(
                        answer.IdPerformanceSurveyAnswer,
                        nameof(PerformanceSurveyAnswerEvidenceDto.IdPerformanceSurveyAnswer))
                    .Where(evidence => !evidence.DeletedAt.HasValue)
                    .ToList();
            }
        }

        /// <summary>
        /// Returns false for an empty id or a null result. The header score row is inserted before
        /// the per-type rows, and a failure partway leaves the earlier rows inserted. Old score
        /// rows are not removed here; callers that rescore must soft-delete them first.
        /// </summary>
        private bool SaveSubmissionScores(Guid idPerformanceSurveySubmission, PerformanceSurveyScoreCalculationResult scoreResult)
        {
            if (idPerformanceSurveySubmission == Guid.Empty || scoreResult == null)
                return false;

            // FinalCategory is stored empty; only the weighted average comes from the calculator.
            var submissionScore = new PerformanceSurveySubmissionScoreDto
            {
                IdPerformanceSurveySubmissionScore = Guid.NewGuid(),
                IdPerformanceSurveySubmission = idPerformanceSurveySubmission,
                WeightedAverage = scoreResult.WeightedAverage,
                FinalCategory = string.Empty,
                CalculatedAt = DateTime.Now,
                CreatedAt = DateTime.Now,
                UpdatedAt = DateTime.Now
            };

            if (!_repository.Insert(submissionScore))
                return false;

            // Each per-type row keeps its own id from the calculator and is only stamped with the
            // submission id and timestamps.
            foreach (var evaluationTypeScore in scoreResult.EvaluationTypeScores ?? Enumerable.Empty<PerformanceSurveySubmissionEvaluationTypeScoreDto>())
            {
                evaluationTypeScore.IdPerformanceSurveySubmission = idPerformanceSurveySubmission;
                evaluationTypeScore.CreatedAt = DateTime.Now;
                evaluationTypeScore.UpdatedAt = DateTime.Now;

                if (!_repository.Insert(evaluationTypeScore))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Null or empty input does nothing. Duplicate and empty group ids are skipped, so each
        /// group is processed once.
        /// </summary>
        public void RefreshEvaluationGroupScoresForGroups(IReadOnlyList<Guid> groupIds)
        {
            if (groupIds == null || groupIds.Count == 0)
                return;

            foreach (var groupId in groupIds.Distinct())
            {
                if (groupId == Guid.Empty)
                    continue;

                // Finds each subject that has a live submission in any survey linked to the group
                // through a live link. Submission status is not filtered. The group id is passed
                // as a Dapper parameter.
                var pairs = _repository.QueryCustom<SubjectEmployeeIdRow>(@"
                    SELECT DISTINCT sub.[idEmployeesSubject] AS IdEmployeesSubject
                    FROM dbo.PerformanceSurveySubmission sub
                    INNER JOIN dbo.PerformanceSurveyEvaluationGroupSurvey gs
                        ON gs.[idPerformanceSurvey] = sub.[idPerformanceSurvey]
                        AND gs.[deletedAt] IS NULL
                    WHERE sub.[deletedAt] IS NULL
                        AND gs.[idPerformanceSurveyEvaluationGroup] = @GroupId",
                    new { GroupId = groupId });

                foreach (var pair in pairs)
                {
                    if (pair.IdEmployeesSubject == Guid.Empty)
                        continue;

                    RecalculateEvaluationGroupEmployeeScore(groupId, pair.IdEmployeesSubject);
                }
            }
        }

        /// <summary>
        /// Rescores every live submission of a live survey from its stored answers and options. It
        /// then refreshes group scores once per subject whose scores saved. The count returned
        /// covers only successful saves; an empty id or a missing or deleted survey returns 0.
        /// </summary>
        public int RecalculateSurveyScores(Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == Guid.Empty)
                return 0;

            var survey = _repository.Get<PerformanceSurveyDto>(idPerformanceSurvey);

            if (survey == null || survey.DeletedAt.HasValue)
                return 0;

            var evaluationTypes = GetSurveyEvaluationTypes(idPerformanceSurvey);
            // The question list is built once and shared by all submissions of the survey.
            var questionsForScoring = BuildQuestionsForScoring(idPerformanceSurvey);

            var submissions = GetSurveySubmissions(idPerformanceSurvey)
                .Where(submission => !submission.DeletedAt.HasValue)
                .ToList();

            var recalculated = 0;
            var subjectIds = new HashSet<Guid>();

            foreach (var submission in submissions)
            {
                var answers = _repository
                    .GetByColumn<PerformanceSurveyAnswerDto>(
                        submission.IdPerformanceSurveySubmission,
                        nameof(PerformanceSurveyAnswerDto.IdPerformanceSurveySubmission))
                    .Where(answer => !answer.DeletedAt.HasValue)
                    .ToList();

                // Submissions without live answers are skipped, and their existing score rows stay
                // as they are.
                if (answers.Count == 0)
                    continue;

                var answerOptions = new List<PerformanceSurveyAnswerOptionDto>();

                foreach (var answer in answers)
                {
                    answerOptions.AddRange(
                        _repository.GetByColumn<PerformanceSurveyAnswerOptionDto>(
                            answer.IdPerformanceSurveyAnswer,
                            nameof(PerformanceSurveyAnswerOptionDto.IdPerformanceSurveyAnswer))
                            .Where(option => !option.DeletedAt.HasValue));
                }

                var scoreResult = PerformanceSurveyScoreCalculator.Calculate(
                    submission.IdPerformanceSurveySubmission,
                    questionsForScoring,
                    answers,
                    answerOptions,
                    evaluationTypes);

                // Old score rows are soft-deleted before the new ones are inserted, so at most one
                // live set is left when the save succeeds.
                SoftDeleteSubmissionScores(submission.IdPerformanceSurveySubmission);

                if (SaveSubmissionScores(submission.IdPerformanceSurveySubmission, scoreResult))
                {
                    recalculated++;

                    if (submission.IdEmployeesSubject != Guid.Empty)
                        subjectIds.Add(submission.IdEmployeesSubject);
                }
            }

            // The HashSet makes a subject with several submissions trigger only one group
            // recalculation.
            foreach (var subjectId in subjectIds)
                RecalculateEvaluationGroupScoresForSurvey(idPerformanceSurvey, subjectId);

            return recalculated;
        }

        /// <summary>
        /// Follows the survey layout's order and drops links whose question is not among the active
        /// questions loaded for those links.
        /// </summary>
        private List<PerformanceSurveyResponseQuestionModel> BuildQuestionsForScoring(Guid idPerformanceSurvey)
        {
            var layout = GetSurveyLayout(idPerformanceSurvey);
            var questionsById = LoadActiveQuestionsById(layout.QuestionLinks);

            var questions = new List<PerformanceSurveyResponseQuestionModel>();

            foreach (var questionLink in layout.QuestionLinks)
            {
                if (!questionsById.TryGetValue(questionLink.IdPerformanceSurveyQuestion, out var question))
                    continue;

                questions.Add(BuildQuestionResponseModel(questionLink, question));
            }

            return questions;
        }

        /// <summary>
        /// Soft-deletes both the header score rows and the per-type score rows of the submission.
        /// Update failures are ignored.
        /// </summary>
        private void SoftDeleteSubmissionScores(Guid idPerformanceSurveySubmission)
        {
            if (idPerformanceSurveySubmission == Guid.Empty)
                return;

            var submissionScores = _repository
                .GetByColumn<PerformanceSurveySubmissionScoreDto>(
                    idPerformanceSurveySubmission,
                    nameof(PerformanceSurveySubmissionScoreDto.IdPerformanceSurveySubmission))
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();

            foreach (var score in submissionScores)
            {
                score.DeletedAt = DateTime.Now;
                score.UpdatedAt = DateTime.Now;
                _repository.Update(score);
            }

            var evaluationTypeScores = _repository
                .GetByColumn<PerformanceSurveySubmissionEvaluationTypeScoreDto>(
                    idPerformanceSurveySubmission,
                    nameof(PerformanceSurveySubmissionEvaluationTypeScoreDto.IdPerformanceSurveySubmission))
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();

            foreach (var score in evaluationTypeScores)
            {
                score.DeletedAt = DateTime.Now;
                score.UpdatedAt = DateTime.Now;
                _repository.Update(score);
            }
        }
    }
}
