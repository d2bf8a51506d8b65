/*
 * Manages the lifecycle and queries of performance survey assignments through a generic
 * `_repository` that offers Get, Update, Insert and QueryCustom. PublishSurvey moves a Draft
 * survey to Published by replacing its employees, then its assignments, then saving the new
 * status. FinalizeSurvey moves a Published survey to Finalized, but only after it has cancelled
 * the unfinished assignments. SyncPerformanceSurveyAssignments is the periodic pass over active
 * published surveys: it applies period transitions and adds missing assignments without removing
 * any. The remaining methods read assignment rows for an evaluator or for a results consult, score
 * bounds and evaluation-type columns, and build the response form package, which requires either
 * evaluator ownership or Completed status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public partial class PerformanceSurveyRepository : IPerformanceSurveyRepository
    {
        /// <summary>
        /// Syncs survey assignments to the desired pool: builds the desired assignments for the
        /// pool employees and merges them, soft-deleting assignments that are no longer needed.
        /// Finalized surveys are left unchanged.
        /// Per-period status transitions are handled by <see cref="SyncPerformanceSurveyAssignments"/>.
        /// </summary>
        public List<track.domain.Entities.PerformanceSurveyAssignmentDto> ReplaceSurveyAssignments(
            Guid idPerformanceSurvey,
            int evaluationCycleType,
            IEnumerable<Guid> poolEmployeeIds)
        {
            // An empty id cannot match a survey, so the method returns without touching the
            // repository; every early exit here returns a new empty list rather than null, so
            // callers can iterate the result directly.
            if (idPerformanceSurvey == Guid.Empty)
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            var survey = _repository.Get<track.domain.Entities.PerformanceSurveyDto>(idPerformanceSurvey);
            if (survey == null || survey.DeletedAt.HasValue)
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            // Finalized surveys keep their assignments as they are: nothing is built or merged,
            // and the caller gets an empty list, the same result as for a missing or soft-deleted
            // survey.
            if (survey.Status == (int)track.domain.Enums.PerformanceSurveyStatus.Finalized)
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            // A null pool is treated as empty, and empty ids and duplicates are dropped so each
            // employee is considered once; for example, the pool {A, A, Guid.Empty, B} becomes [A,
            // B].
            var idsToAssign = (poolEmployeeIds ?? System.Linq.Enumerable.Empty<Guid>())
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList();

            // Assignment periods are computed against the local calendar date, with the time of
            // day removed by DateTime.Today.
            var assignments = BuildDesiredSurveyAssignmentsWithPeriods(
                survey,
                evaluationCycleType,
                idsToAssign,
                DateTime.Today);

            // Passing removeStaleAssignments: true is what makes this a replace, because existing
            // assignments outside the desired set are treated as stale; the sync pass passes false
            // and only adds. The returned list is whatever MergeSurveyAssignments returns.
            return MergeSurveyAssignments(idPerformanceSurvey, assignments, removeStaleAssignments: true);
        }

        /// <summary>
        /// Publishes a Draft survey in three ordered steps: replace its employee pool, rebuild its
        /// assignments from that pool, then set Status to Published and save. The assignments are
        /// built while the survey is still Draft, which passes the non-Finalized check in
        /// ReplaceSurveyAssignments. A missing, deleted or non-Draft survey, or any failed step,
        /// yields an empty list; steps written before a failed status update stay in place.
        /// </summary>
        public List<track.domain.Entities.PerformanceSurveyAssignmentDto> PublishSurvey(
            Guid idPerformanceSurvey,
            int evaluationCycleType,
            IEnumerable<Guid> poolEmployeeIds)
        {
            if (idPerformanceSurvey == Guid.Empty)
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            var survey = _repository.Get<track.domain.Entities.PerformanceSurveyDto>(idPerformanceSurvey);
            if (survey == null
                || survey.DeletedAt.HasValue
                || survey.Status != (int)track.domain.Enums.PerformanceSurveyStatus.Draft)
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            // ReplaceSurveyEmployees receives the raw pool as given, while
            // ReplaceSurveyAssignments removes empty and duplicate ids on its own.
            if (!ReplaceSurveyEmployees(idPerformanceSurvey, poolEmployeeIds))
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            var assignments = ReplaceSurveyAssignments(
                idPerformanceSurvey,
                evaluationCycleType,
                poolEmployeeIds);

            survey.Status = (int)track.domain.Enums.PerformanceSurveyStatus.Published;
            // UpdatedAt uses local time through DateTime.Now, like the other timestamps set in
            // this class.
            survey.UpdatedAt = DateTime.Now;
            if (!_repository.Update(survey))
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            return assignments;
        }

        /// <summary>
        /// Moves a Published survey to Finalized, returning false for an empty id or for a survey
        /// that is missing, deleted or in any other status.
        /// </summary>
        public bool FinalizeSurvey(Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == Guid.Empty)
            {
                return false;
            }

            var survey = _repository.Get<track.domain.Entities.PerformanceSurveyDto>(idPerformanceSurvey);
            if (survey == null
                || survey.DeletedAt.HasValue
                || survey.Status != (int)track.domain.Enums.PerformanceSurveyStatus.Published)
            {
                return false;
            }

            // Only assignments in these three statuses are cancelled; Completed, NotAnswered and
            // any other status are left untouched.
            var notFinalizedStatuses = new HashSet<int>
            {
                (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Pending,
                (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.InProgress,
                (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.NotYetOpen
            };

            var assignments = GetSurveyAssignments(idPerformanceSurvey);
            foreach (var assignment in assignments)
            {
                if (!notFinalizedStatuses.Contains(assignment.Status))
                {
                    continue;
                }

                assignment.Status = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Cancelled;
                assignment.UpdatedAt = DateTime.Now;
                // The first failed update ends the method with false; assignments cancelled before
                // it stay Cancelled, and the survey remains Published because its own update below
                // is never reached.
                if (!_repository.Update(assignment))
                {
                    return false;
                }
            }

            // The survey is marked Finalized only after every unfinished assignment has been
            // cancelled, and the method returns the result of this last update.
            survey.Status = (int)track.domain.Enums.PerformanceSurveyStatus.Finalized;
            survey.UpdatedAt = DateTime.Now;
            return _repository.Update(survey);
        }

        /// <summary>
        /// Resolves pending or in-progress assignments of an evaluator on active surveys
        /// whose period ends on the given date.
        /// </summary>
        public List<track.domain.Entities.PerformanceSurveyAssignmentDto> GetAssignmentsWithPeriodEndOn(
            Guid idEmployeesEvaluator,
            DateTime periodEndDate)
        {
            if (idEmployeesEvaluator == Guid.Empty)
            {
                return new List<track.domain.Entities.PerformanceSurveyAssignmentDto>();
            }

            // Both sides of the comparison are reduced to a date, so a periodEnd at 18:30 on the
            // requested day still matches; only Pending and InProgress assignments whose survey is
            // not deleted and is active are returned.
            return _repository.QueryCustom<track.domain.Entities.PerformanceSurveyAssignmentDto>(
                @"
                SELECT
                    a.[idPerformanceSurveyAssignment] AS IdPerformanceSurveyAssignment,
                    a.[idPerformanceSurvey] AS IdPerformanceSurvey,
                    a.[idEmployeesEvaluator] AS IdEmployeesEvaluator,
                    a.[idEmployeesSubject] AS IdEmployeesSubject,
                    a.[assignmentKind] AS AssignmentKind,
                    a.[status] AS Status,
                    a.[periodStart] AS PeriodStart,
                    a.[periodEnd] AS PeriodEnd,
                    a.[idPerformanceSurveySubmission] AS IdPerformanceSurveySubmission,
                    a.[createdAt] AS CreatedAt,
                    a.[updatedAt] AS UpdatedAt,
                    a.[deletedAt] AS DeletedAt
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                    AND s.[isActive] = 1
                WHERE a.[deletedAt] IS NULL
                    AND a.[idEmployeesEvaluator] = @IdEmployeesEvaluator
                    AND a.[status] IN (@PendingStatus, @InProgressStatus)
                    AND CAST(a.[periodEnd] AS date) = @PeriodEndDate",
                new
                {
                    IdEmployeesEvaluator = idEmployeesEvaluator,
                    PendingStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Pending,
                    InProgressStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.InProgress,
                    PeriodEndDate = periodEndDate.Date
                }).ToList();
        }

        /// <summary>
        /// Runs the period status transitions and adds missing assignments for all active
        /// published PerformanceSurvey rows as of the given date.
        /// </summary>
        public track.application.Models.PerformanceSurveyAssignmentSyncResult SyncPerformanceSurveyAssignments(
            DateTime asOfDate)
        {
            // Dropping the time of day means every survey in this pass is judged against the same
            // calendar date.
            var effectiveDate = asOfDate.Date;
            var result = new track.application.Models.PerformanceSurveyAssignmentSyncResult();

            // The SQL already keeps only non-deleted, active, Published surveys that have both
            // startDate and endDate set; ToList fetches the whole list before the loop body starts
            // changing assignments.
            foreach (var survey in _repository.QueryCustom<track.domain.Entities.PerformanceSurveyDto>(
                @"
                SELECT
                    [idPerformanceSurvey] AS IdPerformanceSurvey,
                    [name] AS Name,
                    [description] AS Description,
                    [recurrenceType] AS RecurrenceType,
                    [evaluationCycleType] AS EvaluationCycleType,
                    [startDate] AS StartDate,
                    [endDate] AS EndDate,
                    [dueDate] AS DueDate,
                    [dueDayOfWeek] AS DueDayOfWeek,
                    [dueDayOfMonth] AS DueDayOfMonth,
                    [dueMonth] AS DueMonth,
                    [dueDay] AS DueDay,
                    [isActive] AS IsActive,
                    [status] AS Status,
                    [createdAt] AS CreatedAt,
                    [updatedAt] AS UpdatedAt,
                    [deletedAt] AS DeletedAt
                FROM dbo.PerformanceSurvey
                WHERE [deletedAt] IS NULL
                    AND [isActive] = 1
                    AND [status] = @PublishedStatus
                    AND [startDate] IS NOT NULL
                    AND [endDate] IS NOT NULL",
                new { PublishedStatus = (int)track.domain.Enums.PerformanceSurveyStatus.Published })
                .Where(survey => !survey.DeletedAt.HasValue)
                .ToList())
            {
                // Status transitions run for every selected survey, including one whose employee
                // pool is empty, and they run before any missing assignment is added.
                var transitions = ApplyAssignmentStatusTransitions(
                    survey.IdPerformanceSurvey,
                    effectiveDate);

                result.PeriodOpenedAssignments.AddRange(transitions.OpenedAssignments);
                result.ExpiredAssignments.AddRange(transitions.ExpiredAssignments);
                // TotalChanges counts every opened, expired and inserted assignment; for example,
                // 2 opened, 1 expired and 3 inserted for one survey add 6.
                result.TotalChanges += transitions.OpenedAssignments.Count + transitions.ExpiredAssignments.Count;

                // The desired set is rebuilt from the survey's stored employees, with empty and
                // duplicate ids removed, rather than from a pool passed in by a caller.
                var idsToAssign = GetSurveyEmployees(survey.IdPerformanceSurvey)
                    .Select(employee => employee.IdEmployees)
                    .Where(id => id != Guid.Empty)
                    .Distinct()
                    .ToList();

                // With no employees there is nothing to insert, so the merge is skipped for this
                // survey; its transitions have already been counted.
                if (idsToAssign.Count == 0)
                {
                    continue;
                }

                var desiredAssignments = BuildDesiredSurveyAssignmentsWithPeriods(
                    survey,
                    survey.EvaluationCycleType,
                    idsToAssign,
                    effectiveDate);

                // removeStaleAssignments: false means this pass only adds missing assignments and
                // never removes existing ones, unlike ReplaceSurveyAssignments.
                var mergeResult = MergeSurveyAssignments(
                    survey.IdPerformanceSurvey,
                    desiredAssignments,
                    removeStaleAssignments: false);

                result.InsertedAssignments.AddRange(mergeResult);
                result.TotalChanges += mergeResult.Count;
            }

            return result;
        }

        /// <summary>
        /// Saves a submission and its answers, returning false when the submission is null or when
        /// its survey, evaluator or subject id is empty.
        /// </summary>
        public bool SaveSubmission(
            PerformanceSurveySubmissionDto submission,
            IEnumerable<PerformanceSurveyAnswerDto> answers,
            IEnumerable<PerformanceSurveyAnswerOptionDto> answerOptions,
            IEnumerable<PerformanceSurveyAnswerEvidenceDto> answerEvidences)
        {
            if (submission == null
                || submission.IdPerformanceSurvey == Guid.Empty
                || submission.IdEmployeesEvaluator == Guid.Empty
                || submission.IdEmployeesSubject == Guid.Empty)
            {
                return false;
            }

            // An id is generated when none is set, so the submission row and the answers inserted
            // after it share the same key.
            if (submission.IdPerformanceSurveySubmission == Guid.Empty)
            {
                submission.IdPerformanceSurveySubmission = Guid.NewGuid();
            }

            submission.UpdatedAt = DateTime.Now;
            // The submission is inserted before any answer, so a failed insert writes no answers
            // and returns false; otherwise the method returns the result of
            // InsertSubmissionAnswers.
            if (!_repository.Insert(submission))
            {
                return false;
            }

            return InsertSubmissionAnswers(
                submission.IdPerformanceSurveySubmission,
                answers,
                answerOptions,
                answerEvidences);
        }

        /// <summary>
        /// One row per assignment for the evaluator, filtered by tab,
        /// with submission date and read-only flag.
        /// </summary>
        public List<track.application.ViewModels.MySurveyAssignmentRowViewModel> GetAssignmentsForEvaluator(
            Guid idEmployeesEvaluator,
            track.domain.Enums.MySurveyAssignmentFilter filter)
        {
            if (idEmployeesEvaluator == Guid.Empty)
            {
                return new List<track.application.ViewModels.MySurveyAssignmentRowViewModel>();
            }

            string statusFilterSql;
            switch (filter)
            {
                case track.domain.Enums.MySurveyAssignmentFilter.Completed:
                    statusFilterSql = " AND a.[status] = @CompletedStatus ";
                    break;
                case track.domain.Enums.MySurveyAssignmentFilter.NotAnswered:
                    statusFilterSql = " AND a.[status] = @NotAnsweredStatus ";
                    break;
                case track.domain.Enums.MySurveyAssignmentFilter.ToDo:
                    statusFilterSql = @" AND a.[status] = @PendingStatus
                       AND CAST(a.[periodStart] AS date) <= CAST(GETDATE() AS date)
                       AND CAST(a.[periodEnd] AS date) >= CAST(GETDATE() AS date) ";
                    break;
                case track.domain.Enums.MySurveyAssignmentFilter.InProgress:
                    statusFilterSql = @" AND a.[status] = @InProgressStatus
                       AND CAST(a.[periodStart] AS date) <= CAST(GETDATE() AS date)
                       AND CAST(a.[periodEnd] AS date) >= CAST(GETDATE() AS date) ";
                    break;
                default:
                    // No tab match: all assignments that have already reached their period start.
                    statusFilterSql = " AND CAST(a.[periodStart] AS date) <= CAST(GETDATE() AS date) ";
                    break;
            }

            // IsReadOnly is 0 only for a Pending or InProgress assignment whose period contains
            // today, so a Pending assignment that ended yesterday is read-only and one ending
            // today is not. Today comes from GETDATE on the database server. DueDate repeats
            // periodEnd, and SubmittedAt is null when there is no submission. Rows whose survey or
            // subject employee is soft-deleted drop out through the inner joins.
            var sql = @"
                SELECT
                    a.[idPerformanceSurveyAssignment] AS IdPerformanceSurveyAssignment,
                    a.[idPerformanceSurvey] AS IdPerformanceSurvey,
                    s.[name] AS SurveyName,
                    subj.[name] AS SubjectEmployeeName,
                    a.[assignmentKind] AS AssignmentKind,
                    a.[status] AS Status,
                    a.[periodStart] AS StartDate,
                    a.[periodEnd] AS EndDate,
                    a.[periodEnd] AS DueDate,
                    sub.[submittedAt] AS SubmittedAt,
                    CAST(CASE WHEN s.[isActive] = 1 THEN 1 ELSE 0 END AS bit) AS SurveyIsActive,
                    CAST(CASE
                        WHEN a.[status] = @CompletedStatus THEN 1
                        WHEN a.[status] = @NotAnsweredStatus THEN 1
                        WHEN a.[status] = @NotYetOpenStatus THEN 1
                        WHEN a.[status] = @CancelledStatus THEN 1
                        WHEN CAST(a.[periodStart] AS date) > CAST(GETDATE() AS date) THEN 1
                        WHEN CAST(a.[periodEnd] AS date) < CAST(GETDATE() AS date) THEN 1
                        WHEN a.[status] NOT IN (@PendingStatus, @InProgressStatus) THEN 1
                        ELSE 0
                    END AS bit) AS IsReadOnly
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                INNER JOIN dbo.Employees subj
                    ON subj.[idEmployees] = a.[idEmployeesSubject]
                    AND subj.[deletedAt] IS NULL
                LEFT JOIN dbo.PerformanceSurveySubmission sub
                    ON sub.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sub.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[idEmployeesEvaluator] = @IdEmployeesEvaluator
                    " + statusFilterSql + @"
                ORDER BY a.[periodStart] ASC, s.[name], subj.[name]";

            // All six status values are passed whatever the tab, because the IsReadOnly expression
            // refers to them even when the WHERE clause does not.
            return _repository.QueryCustom<track.application.ViewModels.MySurveyAssignmentRowViewModel>(
                sql,
                new
                {
                    IdEmployeesEvaluator = idEmployeesEvaluator,
                    PendingStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Pending,
                    InProgressStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.InProgress,
                    CompletedStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Completed,
                    NotAnsweredStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.NotAnswered,
                    CancelledStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Cancelled,
                    NotYetOpenStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.NotYetOpen
                }).ToList();
        }

        /// <summary>
        /// Read-only assignment rows for the results consult (by employee and period).
        /// Not limited to the logged-in user.
        /// </summary>
        public List<track.application.ViewModels.PerformanceSurveyConsultRowViewModel> GetAssignmentsForResultsConsult(
            track.application.Models.PerformanceSurveyConsultFilter filter)
        {
            // A null filter or an empty id list leaves no employee to match, so an empty list is
            // returned before any SQL is built.
            if (filter == null || filter.SubjectEmployeeIds.Count == 0)
            {
                return new List<track.application.ViewModels.PerformanceSurveyConsultRowViewModel>();
            }

            var statusFilterSql = BuildAssignmentStatusFilterSql(filter.StatusFilter);
            // ListGuidToStringSql places the ids directly into the SQL text as an IN list instead
            // of passing them as parameters, and the same list is matched against both subject and
            // evaluator.
            var subjectIdsSql = track.application.Helpers.DomainLogicHelper
                .ListGuidToStringSql(filter.SubjectEmployeeIds.ToList());

            // Subject or evaluator is in the selected employee list.
            var employeeMatchSql = $" AND (a.[idEmployeesSubject] IN ({subjectIdsSql}) OR a.[idEmployeesEvaluator] IN ({subjectIdsSql})) ";

            // An assignment matches when its start or its end falls inside the filter range, or
            // when its period starts before the range and ends after it. Example:
            // period Jan 1 to Mar 31 with filter Feb 1 to Feb 28 is included.
            var periodMatchSql = @"
                AND (
                    (CAST(a.[periodStart] AS date) >= @PeriodFilterStart AND CAST(a.[periodStart] AS date) <= @PeriodFilterEnd)
                    OR
                    (CAST(a.[periodEnd] AS date) >= @PeriodFilterStart AND CAST(a.[periodEnd] AS date) <= @PeriodFilterEnd)
                    OR
                    (CAST(a.[periodStart] AS date) < @PeriodFilterStart AND CAST(a.[periodEnd] AS date) > @PeriodFilterEnd)
                ) ";

            // The three period conditions together take in any assignment whose period overlaps
            // the filter range, so one that ends the day before the filter start is excluded.
            // Survey active state is not checked here, but subject and evaluator must both be
            // non-deleted employees because of the inner joins. WeightedAverage is null when a
            // submission has no score row.
            var sql = $@"
                SELECT
                    a.[idPerformanceSurveyAssignment] AS IdPerformanceSurveyAssignment,
                    a.[idPerformanceSurvey] AS IdPerformanceSurvey,
                    s.[name] AS SurveyName,
                    a.[idEmployeesSubject] AS IdEmployeesSubject,
                    subj.[name] AS SubjectEmployeeName,
                    a.[idEmployeesEvaluator] AS IdEmployeesEvaluator,
                    eval.[name] AS EvaluatorEmployeeName,
                    a.[assignmentKind] AS AssignmentKind,
                    a.[status] AS Status,
                    a.[periodStart] AS StartDate,
                    a.[periodEnd] AS EndDate,
                    a.[periodEnd] AS DueDate,
                    sub.[submittedAt] AS SubmittedAt,
                    a.[idPerformanceSurveySubmission] AS IdPerformanceSurveySubmission,
                    sc.[weightedAverage] AS WeightedAverage
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                INNER JOIN dbo.Employees subj
                    ON subj.[idEmployees] = a.[idEmployeesSubject]
                    AND subj.[deletedAt] IS NULL
                INNER JOIN dbo.Employees eval
                    ON eval.[idEmployees] = a.[idEmployeesEvaluator]
                    AND eval.[deletedAt] IS NULL
                LEFT JOIN dbo.PerformanceSurveySubmission sub
                    ON sub.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sub.[deletedAt] IS NULL
                LEFT JOIN dbo.PerformanceSurveySubmissionScore sc
                    ON sc.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sc.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    {employeeMatchSql}
                    {periodMatchSql}
                    {statusFilterSql}
                ORDER BY a.[periodStart] ASC, s.[name], subj.[name]";

            // Pending, InProgress, Completed and NotAnswered are always supplied, because
            // BuildAssignmentStatusFilterSql may refer to any of them depending on the filter.
            var rows = _repository.QueryCustom<track.application.ViewModels.PerformanceSurveyConsultRowViewModel>(
                sql,
                new
                {
                    PeriodFilterStart = filter.PeriodFilterStart.Date,
                    PeriodFilterEnd = filter.PeriodFilterEnd.Date,
                    PendingStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Pending,
                    InProgressStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.InProgress,
                    CompletedStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Completed,
                    NotAnsweredStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.NotAnswered,
                    CancelledStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Cancelled,
                    NotYetOpenStatus = (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.NotYetOpen
                }).ToList();

            // Per-evaluation-type scores are filled in afterwards with a single extra query
            // covering all rows.
            PopulateConsultRowEvaluationTypeScores(rows);

            return rows;
        }

        /// <summary>Min/max possible weighted totals per survey.</summary>
        public Dictionary<Guid, track.application.Models.PerformanceSurveySurveyScoreBounds> GetSurveyWeightedScoreBounds(
            IReadOnlyList<Guid> surveyIds)
        {
            // Null or empty input returns an empty dictionary. A survey with an empty id, or with
            // no bounds from TryGetSurveyWeightedScoreBounds, gets no entry, so callers should
            // look up with TryGetValue.
            var result = new Dictionary<Guid, track.application.Models.PerformanceSurveySurveyScoreBounds>();
            if (surveyIds == null || surveyIds.Count == 0)
            {
                return result;
            }

            // One dictionary is created per call and passed to every
            // TryGetSurveyWeightedScoreBounds call in the loop, so whatever it stores for one
            // survey is visible while later surveys are processed.
            var evalTypeRangesBySurvey = new Dictionary<Guid, (decimal Min, decimal Max)>();

            foreach (var surveyId in surveyIds.Where(id => id != Guid.Empty).Distinct())
            {
                var bounds = TryGetSurveyWeightedScoreBounds(surveyId, evalTypeRangesBySurvey);
                if (bounds != null)
                {
                    result[surveyId] = bounds;
                }
            }

            return result;
        }

        /// <summary>Distinct evaluation types that have scores on the given submissions, ordered by name.</summary>
        public List<track.application.ViewModels.PerformanceSurveyEvaluationTypeColumnViewModel> GetEvaluationTypeColumnsForSubmissions(
            IEnumerable<Guid> submissionIds)
        {
            // The null-conditional together with ?? turns a null sequence into an empty list, and
            // empty and duplicate ids are removed before the IN list is built.
            var idList = submissionIds?
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList()
                ?? new List<Guid>();

            if (idList.Count == 0)
            {
                return new List<track.application.ViewModels.PerformanceSurveyEvaluationTypeColumnViewModel>();
            }

            // DISTINCT collapses the score rows of many submissions into one column per evaluation
            // type; soft-deleted types are left out even when a score still refers to them.
            var sql = $@"
                SELECT DISTINCT
                    et.[idPerformanceSurveyEvaluationType] AS IdPerformanceSurveyEvaluationType,
                    et.[name] AS Name
                FROM dbo.PerformanceSurveySubmissionEvaluationTypeScore ets
                INNER JOIN dbo.PerformanceSurveyEvaluationType et
                    ON et.[idPerformanceSurveyEvaluationType] = ets.[idPerformanceSurveyEvaluationType]
                    AND et.[deletedAt] IS NULL
                WHERE ets.[deletedAt] IS NULL
                    AND ets.[idPerformanceSurveySubmission] IN ({track.application.Helpers.DomainLogicHelper.ListGuidToStringSql(idList)})
                ORDER BY et.[name]";

            return _repository.QueryCustom<track.application.ViewModels.PerformanceSurveyEvaluationTypeColumnViewModel>(sql, null).ToList();
        }

        /// <summary>
        /// Fills each row's ScoresByEvaluationTypeId with average scores keyed by evaluation type
        /// id, taken from the submission's evaluation-type score rows.
        /// </summary>
        private void PopulateConsultRowEvaluationTypeScores(
            List<track.application.ViewModels.PerformanceSurveyConsultRowViewModel> rows)
        {
            if (rows.Count == 0)
            {
                return;
            }

            // Rows with no submission, or with an empty one, are not queried, and several rows
            // that share a submission contribute a single id.
            var submissionIds = rows
                .Where(row => row.IdPerformanceSurveySubmission.HasValue
                              && row.IdPerformanceSurveySubmission.Value != Guid.Empty)
                .Select(row => row.IdPerformanceSurveySubmission.Value)
                .Distinct()
                .ToList();

            if (submissionIds.Count == 0)
            {
                return;
            }

            // A single query fetches the non-deleted type scores of all these submissions at once.
            var scoreRows = _repository.QueryCustom<SubmissionEvaluationTypeScoreRow>(
                $@"
                SELECT
                    ets.[idPerformanceSurveySubmission] AS IdPerformanceSurveySubmission,
                    ets.[idPerformanceSurveyEvaluationType] AS IdPerformanceSurveyEvaluationType,
                    ets.[averageScore] AS AverageScore
                FROM dbo.PerformanceSurveySubmissionEvaluationTypeScore ets
                WHERE ets.[deletedAt] IS NULL
                    AND ets.[idPerformanceSurveySubmission] IN ({track.application.Helpers.DomainLogicHelper.ListGuidToStringSql(submissionIds)})",
                null).ToList();

            // Grouping by submission gives a lookup from submission id to its type scores; for
            // example, submission S with scores for types T1 and T2 maps to a two-item list.
            var scoresBySubmission = scoreRows
                .GroupBy(row => row.IdPerformanceSurveySubmission)
                .ToDictionary(
                    group => group.Key,
                    group => group.ToList());

            foreach (var row in rows)
            {
                if (!row.IdPerformanceSurveySubmission.HasValue)
                {
                    continue;
                }

                // A row whose submission has no score rows keeps its dictionary as it was.
                if (!scoresBySubmission.TryGetValue(row.IdPerformanceSurveySubmission.Value, out var typeScores))
                {
                    continue;
                }

                foreach (var typeScore in typeScores)
                {
                    // The indexer overwrites, so if two score rows for one submission share a
                    // type, the one processed last is what remains.
                    row.ScoresByEvaluationTypeId[typeScore.IdPerformanceSurveyEvaluationType] = typeScore.AverageScore;
                }
            }
        }

        /// <summary>
        /// Loads survey header, subject/evaluator names and sections for the response form.
        /// Existing answers are loaded when the form is read-only or the assignment is in progress.
        /// </summary>
        public track.application.Models.PerformanceSurveyResponseFormPackage GetResponseFormPackage(
            Guid idPerformanceSurveyAssignment,
            Guid idEmployeesEvaluator)
        {
            // Returns null when either id is empty, when the assignment is missing or deleted, or
            // when it belongs to another evaluator, so only the assigned evaluator receives the
            // form.
            if (idPerformanceSurveyAssignment == Guid.Empty || idEmployeesEvaluator == Guid.Empty)
            {
                return null;
            }

            var assignment = _repository.Get<track.domain.Entities.PerformanceSurveyAssignmentDto>(
                idPerformanceSurveyAssignment);
            if (assignment == null
                || assignment.DeletedAt.HasValue
                || assignment.IdEmployeesEvaluator != idEmployeesEvaluator)
            {
                return null;
            }

            return BuildResponseFormPackage(assignment, forceReadOnlyView: false);
        }

        /// <summary>Completed-only response package for view-only mode (no evaluator ownership gate).</summary>
        public track.application.Models.PerformanceSurveyResponseFormPackage GetResponseFormPackageForView(
            Guid idPerformanceSurveyAssignment)
        {
            if (idPerformanceSurveyAssignment == Guid.Empty)
            {
                return null;
            }

            var assignment = _repository.Get<track.domain.Entities.PerformanceSurveyAssignmentDto>(
                idPerformanceSurveyAssignment);
            // Only Completed assignments are served here, and the package is always forced
            // read-only; this method makes no evaluator check.
            if (assignment == null
                || assignment.DeletedAt.HasValue
                || assignment.Status != (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.Completed)
            {
                return null;
            }

            return BuildResponseFormPackage(assignment, forceReadOnlyView: true);
        }

        private static string BuildAssignmentStatusFilterSql(track.domain.Enums.MySurveyAssignmentFilter filter)
        {
            string statusFilterSql;
            switch (filter)
            {
                case track.domain.Enums.MySurveyAssignmentFilter.ToDo:
                    statusFilterSql = @" AND a.[status] = @PendingStatus
                       AND CAST(a.[periodStart] AS date) <= CAST(GETDATE() AS date)
                       AND CAST(a.[periodEnd] AS date) >= CAST(GETDATE() AS date) ";
                    break;
                case track.domain.Enums.MySurveyAssignmentFilter.InProgress:
                    statusFilterSql = @" AND a.[status] = @InProgressStatus
                       AND CAST(a.[periodStart] AS date) <= CAST(GETDATE() AS date)
                       AND CAST(a.[periodEnd] AS date) >= CAST(GETDATE() AS date) ";
                    break;
                case track.domain.Enums.MySurveyAssignmentFilter.Completed:
                    statusFilterSql = " AND a.[status] = @CompletedStatus ";
                    break;
                case track.domain.Enums.MySurveyAssignmentFilter.NotAnswered:
                    statusFilterSql = " AND a.[status] = @NotAnsweredStatus ";
                    break;
                default:
                    statusFilterSql = " AND CAST(a.[periodStart] AS date) <= CAST(GETDATE() AS date) ";
                    break;
            }

            return statusFilterSql;
        }

        private track.application.Models.PerformanceSurveyResponseFormPackage BuildResponseFormPackage(
            track.domain.Entities.PerformanceSurveyAssignmentDto assignment,
            bool forceReadOnlyView)
        {
            // A missing or deleted survey makes the whole package null, which callers receive the
            // same way as a missing assignment.
            var survey = _repository.Get<track.domain.Entities.PerformanceSurveyDto>(
                assignment.IdPerformanceSurvey);
            if (survey == null || survey.DeletedAt.HasValue)
            {
                return null;
            }

            // The open-for-response check uses the application's local date, while the SQL lists
            // in this class compare against GETDATE on the database server.
            var today = DateTime.Today;
            var package = new track.application.Models.PerformanceSurveyResponseFormPackage
            {
                Assignment = assignment,
                Survey = survey,
                // View-only mode renders read-only even when the assignment
                // would otherwise be open for response.
                IsReadOnly = forceReadOnlyView
                             || !IsAssignmentOpenForResponse(assignment, survey, today),
                IdPerformanceSurveySubmission = assignment.IdPerformanceSurveySubmission,
                EvaluationTypeWeights = GetSurveyEvaluationTypes(assignment.IdPerformanceSurvey)
            };

            package.SubjectEmployeeName = ResolveEmployeeName(assignment.IdEmployeesSubject);
            package.EvaluatorEmployeeName = ResolveEmployeeName(assignment.IdEmployeesEvaluator);

            // Sections are filled in before any existing answers are loaded onto the package.
            PopulateResponseFormPackageContent(package, assignment.IdPerformanceSurvey);

            // Saved answers are loaded only when a submission exists and the form is either
            // read-only or InProgress; for example, a Pending assignment that is open for response
            // gets an empty form even if it already has a submission id.
            if (assignment.IdPerformanceSurveySubmission.HasValue
                && (package.IsReadOnly || assignment.Status == (int)track.domain.Enums.PerformanceSurveyAssignmentStatus.InProgress))
            {
                LoadExistingAnswers(package, assignment.IdPerformanceSurveySubmission.Value);
            }

            return package;
        }
    }
}
