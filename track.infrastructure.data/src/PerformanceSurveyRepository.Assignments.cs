/*
 * Works out which survey assignments should exist, reconciles them with the stored rows, and moves
 * stored assignments through date-driven status changes. BuildDesiredSurveyAssignmentsWithPeriods
 * builds evaluator/subject/kind templates for the cycle type and repeats each one for every period
 * that PerformanceSurveyPeriodCalculator returns. MergeSurveyAssignments matches that desired set
 * against the stored rows by a composite key, removes stale rows that are still removable and
 * inserts the missing ones. ApplyAssignmentStatusTransitions first selects the rows due for a
 * change, then updates them with set-based statements, then copies the new status onto the
 * returned objects. The file also reads the latest submission's weighted average and declares the
 * row classes that query results are mapped into by column alias.
 */
using Dapper;
using track.application.Interfaces;
using track.application.Models;
using track.application.Services;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.data;
using track.infrastructure.logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace track.infrastructure.data.Repositories
{
    public partial class PerformanceSurveyRepository : IPerformanceSurveyRepository
    {
        /// <summary>
        /// Returns the weighted average of the most recently submitted non-deleted submission for
        /// this survey and subject. It returns null both when no row matches and when the stored
        /// average is null, so a caller cannot tell those two cases apart.
        /// </summary>
        private decimal? GetLatestSubmissionWeightedAverage(Guid idPerformanceSurvey, Guid idEmployeesSubject)
        {
            // The inner join skips any submission that has no live score row, so the value can
            // come from an older submission than the latest one submitted. The deletedAt test on
            // the score sits in the ON clause, which for an inner join filters the same way a
            // WHERE test would.
            const string sql = @"
                SELECT TOP 1 ss.[weightedAverage] AS WeightedAverage
                FROM dbo.PerformanceSurveySubmission sub
                INNER JOIN dbo.PerformanceSurveySubmissionScore ss
                    ON ss.[idPerformanceSurveySubmission] = sub.[idPerformanceSurveySubmission]
                    AND ss.[deletedAt] IS NULL
                WHERE sub.[deletedAt] IS NULL
                    AND sub.[idPerformanceSurvey] = @IdPerformanceSurvey
                    AND sub.[idEmployeesSubject] = @IdEmployeesSubject
                ORDER BY sub.[submittedAt] DESC";

            var rows = _repository
                .QueryCustom<SubmissionWeightedAverageRow>(sql, new { IdPerformanceSurvey = idPerformanceSurvey, IdEmployeesSubject = idEmployeesSubject })
                .ToList();

            // TOP 1 yields zero or one row, so only the empty case needs handling before indexing.
            if (rows.Count <= 0)
                return null;

            return rows[0].WeightedAverage;
        }

        #region Helpers Assignment

        /// <summary>
        /// Builds the identity key of an assignment (evaluator, subject, kind and period start).
        /// </summary>
        /// <param name="assignment">Assignment row.</param>
        /// <returns>Assignment key.</returns>
        private static string BuildAssignmentKey(PerformanceSurveyAssignmentDto assignment)
        {
            // The key holds evaluator and subject as 32 hex digits without hyphens, the kind as
            // its integer value and the period start as a calendar day. Time of day is dropped, so
            // two periods starting on the same day at different hours collide. PeriodEnd and the
            // survey id are not part of the key, so a key is only unique within a single survey.
            // For example, kind 1 and a start on the 5th of March at 14:00 give
            // "evaluator|subject|1|yyyy0305".
            return string.Format(
                "{0:N}|{1:N}|{2}|{3:yyyyMMdd}",
                assignment.IdEmployeesEvaluator,
                assignment.IdEmployeesSubject,
                assignment.AssignmentKind,
                assignment.PeriodStart);
        }

        /// <summary>
        /// Creates/updates/removes survey assignments based on the desired assignment set for a survey.
        /// </summary>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="desiredAssignments">Desired assignment rows.</param>
        /// <param name="removeStaleAssignments">Whether current assignments not present in desired list must be soft-deleted.</param>
        /// <returns>List of newly created assignments.</returns>
        private List<PerformanceSurveyAssignmentDto> MergeSurveyAssignments(
            Guid idPerformanceSurvey,
            List<PerformanceSurveyAssignmentDto> desiredAssignments,
            bool removeStaleAssignments)
        {
            // Stored assignments are the baseline that the desired set is compared against.
            List<PerformanceSurveyAssignmentDto> currentAssignments = GetSurveyAssignments(idPerformanceSurvey);
            // ToDictionary throws ArgumentException if two stored rows share a key, so stored
            // assignments must already be unique per evaluator, subject, kind and start day.
            Dictionary<string, PerformanceSurveyAssignmentDto> currentByKey = currentAssignments.ToDictionary(
                assignment => BuildAssignmentKey(assignment),
                assignment => assignment);

            if (removeStaleAssignments)
            {
                // Duplicate desired rows collapse to one key here, so they count only once when
                // stale rows are detected.
                HashSet<string> desiredKeys = new HashSet<string>(
                    desiredAssignments.Select(BuildAssignmentKey));

                foreach (PerformanceSurveyAssignmentDto currentAssignment in currentAssignments)
                {
                    string key = BuildAssignmentKey(currentAssignment);
                    if (desiredKeys.Contains(key))
                        continue;

                    // A stored row that is no longer desired is still kept when it has a linked
                    // submission or a status outside the early states. It stays in currentByKey,
                    // so it also blocks the insert of a desired row with the same key.
                    if (!IsRemovableAssignment(currentAssignment))
                        continue;

                    // Removal goes by the assignment id through the shared repository.
                    _repository.Delete<PerformanceSurveyAssignmentDto>(currentAssignment.IdPerformanceSurveyAssignment);
                    // The dictionary is kept in step with the deletions so that the insert loop
                    // below sees the current state of the table.
                    currentByKey.Remove(key);
                }
            }

            List<PerformanceSurveyAssignmentDto> created = new List<PerformanceSurveyAssignmentDto>();
            foreach (PerformanceSurveyAssignmentDto desired in desiredAssignments)
            {
                string key = BuildAssignmentKey(desired);
                // A desired row that matches a stored row leaves that stored row untouched. Its
                // period end and status are not updated by this method.
                if (currentByKey.ContainsKey(key))
                    continue;

                // The desired object itself is given a new id and timestamps and then inserted.
                // The caller's list items are mutated in place, and the returned list holds those
                // same objects.
                desired.IdPerformanceSurveyAssignment = Guid.NewGuid();
                // DateTime.Now is read separately for CreatedAt and UpdatedAt, so the two values
                // can differ by a few ticks.
                desired.CreatedAt = DateTime.Now;
                desired.UpdatedAt = DateTime.Now;

                // Only inserts that report success are returned or recorded. A failed insert
                // leaves the key absent, so a later duplicate of that row in the same list is
                // attempted again.
                if (_repository.Insert(desired))
                {
                    created.Add(desired);
                    // Recording the new key stops a second desired row with the same key from
                    // being inserted in this call.
                    currentByKey[key] = desired;
                }
            }

            return created;
        }

        /// <summary>
        /// Indicates whether an assignment can be soft-deleted during a desired-set reconciliation.
        /// </summary>
        /// <param name="assignment">Existing assignment row.</param>
        /// <returns><c>true</c> when no submission is linked and status is not yet final.</returns>
        private static bool IsRemovableAssignment(PerformanceSurveyAssignmentDto assignment)
        {
            // A submission id that is set and not Guid.Empty means an answer exists, so the row is
            // kept whatever its status.
            if (assignment.IdPerformanceSurveySubmission.HasValue && assignment.IdPerformanceSurveySubmission != Guid.Empty)
                return false;

            // Only NotYetOpen, Pending and InProgress count as removable. Any other status, such
            // as NotAnswered, is treated as final and kept.
            return assignment.Status == (int)PerformanceSurveyAssignmentStatus.NotYetOpen
                || assignment.Status == (int)PerformanceSurveyAssignmentStatus.Pending
                || assignment.Status == (int)PerformanceSurveyAssignmentStatus.InProgress;
        }

        /// <summary>
        /// Applies automatic assignment status transitions based on the calendar date and assignment period.
        /// </summary>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="asOfDate">Reference date for transitions.</param>
        /// <returns>Transition result containing updated rows.</returns>
        private PerformanceSurveyAssignmentTransitionResult ApplyAssignmentStatusTransitions(Guid idPerformanceSurvey, DateTime asOfDate)
        {
            // Truncating to the day matches the CAST(... AS date) comparisons in the SQL, so
            // transitions happen per calendar day.
            DateTime dateOnly = asOfDate.Date;
            // One timestamp is shared by both updates and by the in-memory objects, so the rows
            // changed in one call all get the same updatedAt.
            DateTime now = DateTime.Now;
            PerformanceSurveyAssignmentTransitionResult result = new PerformanceSurveyAssignmentTransitionResult();

            // The rows are selected before the update so the result can report exactly which
            // assignments opened. The SQL update alone would not return them.
            result.OpenedAssignments = QueryAssignmentsForStatusTransition(
                idPerformanceSurvey,
                (int)PerformanceSurveyAssignmentStatus.NotYetOpen,
                dateOnly,
                true);

            if (result.OpenedAssignments.Count > 0)
            {
                // The WHERE clause repeats the selection criteria of
                // QueryAssignmentsForStatusTransition with openPeriod true, so it targets the same
                // set of rows that was just read.
                _repository.ExecuteCustom(@"
                    UPDATE dbo.PerformanceSurveyAssignment
                    SET [status] = @PendingStatus,
                        [updatedAt] = @UpdatedAt
                    WHERE [deletedAt] IS NULL
                        AND [idPerformanceSurvey] = @IdPerformanceSurvey
                        AND [status] = @NotYetOpenStatus
                        AND CAST([periodStart] AS date) <= @AsOfDate",
                    new
                    {
                        PendingStatus = (int)PerformanceSurveyAssignmentStatus.Pending,
                        NotYetOpenStatus = (int)PerformanceSurveyAssignmentStatus.NotYetOpen,
                        IdPerformanceSurvey = idPerformanceSurvey,
                        AsOfDate = dateOnly,
                        UpdatedAt = now
                    });

                // The objects were read before the update, so their status and timestamp are set
                // here to match what the database now holds.
                foreach (PerformanceSurveyAssignmentDto assignment in result.OpenedAssignments)
                {
                    assignment.Status = (int)PerformanceSurveyAssignmentStatus.Pending;
                    assignment.UpdatedAt = now;
                }
            }

            // The expiry checks run after the opening step. Take a NotYetOpen row whose period
            // runs from the 1st to the 5th, processed on the 10th: it is opened to Pending, then
            // read again here as Pending and moved to NotAnswered. It then appears in both lists
            // as two separate objects. The one in OpenedAssignments still shows Pending.
            result.ExpiredAssignments = QueryAssignmentsForStatusTransition(
                idPerformanceSurvey,
                (int)PerformanceSurveyAssignmentStatus.Pending,
                dateOnly,
                false);

            // InProgress rows expire under the same end-date rule as Pending rows, and their
            // objects are merged into the one expired list.
            List<PerformanceSurveyAssignmentDto> inProgressExpired = QueryAssignmentsForStatusTransition(
                idPerformanceSurvey,
                (int)PerformanceSurveyAssignmentStatus.InProgress,
                dateOnly,
                false);
            result.ExpiredAssignments.AddRange(inProgressExpired);

            if (result.ExpiredAssignments.Count > 0)
            {
                // One statement covers both Pending and InProgress, matching the two queries
                // above. A period that ends on the 10th is still open on the 10th and becomes
                // NotAnswered on the 11th.
                _repository.ExecuteCustom(@"
                    UPDATE dbo.PerformanceSurveyAssignment
                    SET [status] = @NotAnsweredStatus,
                        [updatedAt] = @UpdatedAt
                    WHERE [deletedAt] IS NULL
                        AND [idPerformanceSurvey] = @IdPerformanceSurvey
                        AND [status] IN (@PendingStatus, @InProgressStatus)
                        AND CAST([periodEnd] AS date) < @AsOfDate",
                    new
                    {
                        NotAnsweredStatus = (int)PerformanceSurveyAssignmentStatus.NotAnswered,
                        PendingStatus = (int)PerformanceSurveyAssignmentStatus.Pending,
                        InProgressStatus = (int)PerformanceSurveyAssignmentStatus.InProgress,
                        IdPerformanceSurvey = idPerformanceSurvey,
                        AsOfDate = dateOnly,
                        UpdatedAt = now
                    });

                // The expired objects get the NotAnswered status in memory to match the database.
                foreach (PerformanceSurveyAssignmentDto assignment in result.ExpiredAssignments)
                {
                    assignment.Status = (int)PerformanceSurveyAssignmentStatus.NotAnswered;
                    assignment.UpdatedAt = now;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads assignments that qualify for an automatic status transition.
        /// </summary>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="currentStatus">Current status filter.</param>
        /// <param name="asOfDate">Reference date.</param>
        /// <param name="openPeriod"><c>true</c> for NotYetOpen→Pending; <c>false</c> for Pending/InProgress→NotAnswered.</param>
        private List<PerformanceSurveyAssignmentDto> QueryAssignmentsForStatusTransition(
            Guid idPerformanceSurvey,
            int currentStatus,
            DateTime asOfDate,
            bool openPeriod)
        {
            // Opening uses "start day <= as-of day" and expiry uses "end day < as-of day", so an
            // assignment is open from its start day through its whole end day. Only one of these
            // two fixed fragments is ever appended to the SQL. All values go in as parameters.
            string dateCondition = openPeriod
                ? "AND CAST(a.[periodStart] AS date) <= @AsOfDate"
                : "AND CAST(a.[periodEnd] AS date) < @AsOfDate";

            // Each column is aliased to its PerformanceSurveyAssignmentDto property name so the
            // rows map straight onto the DTO. Because asOfDate.Date is applied here as well,
            // callers may pass a value that includes a time of day.
            return _repository.QueryCustom<PerformanceSurveyAssignmentDto>(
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
                WHERE a.[deletedAt] IS NULL
                    AND a.[idPerformanceSurvey] = @IdPerformanceSurvey
                    AND a.[status] = @CurrentStatus
                    " + dateCondition,
                new
                {
                    IdPerformanceSurvey = idPerformanceSurvey,
                    CurrentStatus = currentStatus,
                    AsOfDate = asOfDate.Date
                }).ToList();
        }

        /// <summary>
        /// Builds desired assignments expanded across each materializable period.
        /// </summary>
        /// <param name="survey">Survey row.</param>
        /// <param name="evaluationCycleType">Scope mode.</param>
        /// <param name="poolEmployeeIds">Employee pool for the survey.</param>
        /// <param name="asOfDate">Reference date for initial status.</param>
        private List<PerformanceSurveyAssignmentDto> BuildDesiredSurveyAssignmentsWithPeriods(
            PerformanceSurveyDto survey,
            int evaluationCycleType,
            List<Guid> poolEmployeeIds,
            DateTime asOfDate)
        {
            // Templates carry evaluator, subject and kind. Their placeholder period and status
            // from CreateAssignment are discarded below.
            List<PerformanceSurveyAssignmentDto> templates = BuildDesiredSurveyAssignments(
                survey.IdPerformanceSurvey,
                evaluationCycleType,
                poolEmployeeIds);

            IReadOnlyList<PerformanceSurveyPeriodWindow> periods = PerformanceSurveyPeriodCalculator.GetMaterializablePeriods(
                survey,
                asOfDate);

            // When either list is empty the desired set is empty. If that result goes into
            // MergeSurveyAssignments with stale removal on, every stored row that is still
            // removable would be removed.
            if (periods.Count == 0 || templates.Count == 0)
                return new List<PerformanceSurveyAssignmentDto>();

            List<PerformanceSurveyAssignmentDto> assignments = new List<PerformanceSurveyAssignmentDto>();
            // The result is the cross product of templates and periods. For example, 3 templates
            // and 4 periods give 12 rows, one per template per period, grouped by template.
            foreach (PerformanceSurveyAssignmentDto template in templates)
            {
                foreach (PerformanceSurveyPeriodWindow period in periods)
                {
                    // Each copy gets the window of its period and a status that the calculator
                    // resolves from that window and the reference date, so a past, current or
                    // future period can start in a different state.
                    assignments.Add(new PerformanceSurveyAssignmentDto
                    {
                        IdPerformanceSurvey = template.IdPerformanceSurvey,
                        IdEmployeesEvaluator = template.IdEmployeesEvaluator,
                        IdEmployeesSubject = template.IdEmployeesSubject,
                        AssignmentKind = template.AssignmentKind,
                        PeriodStart = period.PeriodStart,
                        PeriodEnd = period.PeriodEnd,
                        Status = PerformanceSurveyPeriodCalculator.ResolveInitialAssignmentStatus(
                            period.PeriodStart,
                            period.PeriodEnd,
                            asOfDate)
                    });
                }
            }

            return assignments;
        }

        /// <summary>
        /// Builds desired survey assignments for the selected cycle type.
        /// </summary>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="evaluationCycleType">Survey scope mode.</param>
        /// <param name="poolEmployeeIds">Pool of employees selected for the survey.</param>
        /// <returns>Desired assignment rows.</returns>
        private List<PerformanceSurveyAssignmentDto> BuildDesiredSurveyAssignments(
            Guid idPerformanceSurvey,
            int evaluationCycleType,
            List<Guid> poolEmployeeIds)
        {
            List<PerformanceSurveyAssignmentDto> assignments = new List<PerformanceSurveyAssignmentDto>();

            // The integer is cast to the enum without validation. Any value not listed falls to
            // the default branch and produces self assignments.
            switch ((PerformanceSurveyEvaluationCycleType)evaluationCycleType)
            {
                case PerformanceSurveyEvaluationCycleType.SelfEvaluation:
                    AppendSelfAssignments(assignments, idPerformanceSurvey, poolEmployeeIds);
                    break;
                case PerformanceSurveyEvaluationCycleType.ManagerOnly:
                    AppendManagerSubordinateAssignments(assignments, idPerformanceSurvey, poolEmployeeIds);
                    break;
                // Manager/subordinate pairs come first. Self rows are added only for pool
                // employees who have an active superior, so top-level employees in the pool do not
                // evaluate themselves.
                case PerformanceSurveyEvaluationCycleType.ManagerAndSelf:
                    AppendManagerSubordinateAssignments(assignments, idPerformanceSurvey, poolEmployeeIds);
                    AppendSelfAssignmentsForEmployeesWithSuperior(assignments, idPerformanceSurvey, poolEmployeeIds);
                    break;
                // CompanyWideSelf, Develop360 and any unknown value all produce the same result as
                // SelfEvaluation: one self row per pool employee.
                case PerformanceSurveyEvaluationCycleType.CompanyWideSelf:
                case PerformanceSurveyEvaluationCycleType.Develop360:
                default:
                    AppendSelfAssignments(assignments, idPerformanceSurvey, poolEmployeeIds);
                    break;
            }

            return assignments;
        }

        /// <summary>
        /// Appends self-assignment rows for every pool employee.
        /// </summary>
        /// <param name="assignments">Target list.</param>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="poolEmployeeIds">Employee pool.</param>
        private static void AppendSelfAssignments(
            List<PerformanceSurveyAssignmentDto> assignments,
            Guid idPerformanceSurvey,
            IEnumerable<Guid> poolEmployeeIds)
        {
            // A duplicate id in the pool yields duplicate rows. MergeSurveyAssignments later
            // inserts only one of them, because the key dictionary rejects the repeat.
            foreach (Guid employeeId in poolEmployeeIds)
            {
                assignments.Add(CreateAssignment(
                    idPerformanceSurvey,
                    employeeId,
                    employeeId,
                    PerformanceSurveyAssignmentKind.Self));
            }
        }

        /// <summary>
        /// Appends self-assignment rows only for pool employees that currently have an active superior.
        /// </summary>
        /// <param name="assignments">Target list.</param>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="poolEmployeeIds">Employee pool for the survey.</param>
        private void AppendSelfAssignmentsForEmployeesWithSuperior(
            List<PerformanceSurveyAssignmentDto> assignments,
            Guid idPerformanceSurvey,
            List<Guid> poolEmployeeIds)
        {
            // The set of active employees with a superior is loaded once for the whole company,
            // not per pool employee, and then gives constant-time lookups in the filter below.
            HashSet<Guid> employeesWithSuperior = new HashSet<Guid>(
                _employeeRepository.GetActiveEmployeeIdsWithSuperior());

            // Filtering the pool rather than the set keeps the rows in pool order and limits them
            // to pool members.
            foreach (Guid employeeId in poolEmployeeIds.Where(employeesWithSuperior.Contains))
            {
                assignments.Add(CreateAssignment(
                    idPerformanceSurvey,
                    employeeId,
                    employeeId,
                    PerformanceSurveyAssignmentKind.Self));
            }
        }

        /// <summary>
        /// Appends manager-subordinate assignments from direct organizational relations.
        /// </summary>
        /// <remarks>
        /// Only direct relations of the pool employees as superiors are converted into evaluator/employee pairs.
        /// </remarks>
        /// <param name="assignments">Target list.</param>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="poolEmployeeIds">Employee pool.</param>
        private void AppendManagerSubordinateAssignments(
            List<PerformanceSurveyAssignmentDto> assignments,
            Guid idPerformanceSurvey,
            List<Guid> poolEmployeeIds)
        {
            // Pool employees are passed in as superiors, so each returned relation makes the
            // superior the evaluator and the direct subordinate the subject.
            foreach (EmployeeSuperiorDto relation in _employeeRepository.GetDirectSubordinateRelationsBySuperiors(poolEmployeeIds))
            {
                // Relations with an empty id on either side are skipped rather than turned into an
                // assignment with an empty evaluator or subject.
                if (relation.IdEmployeesSuperior == Guid.Empty || relation.IdEmployees == Guid.Empty)
                    continue;

                assignments.Add(CreateAssignment(
                    idPerformanceSurvey,
                    relation.IdEmployeesSuperior,
                    relation.IdEmployees,
                    PerformanceSurveyAssignmentKind.Superior));
            }
        }

        /// <summary>
        /// Creates one assignment row with default period and status.
        /// </summary>
        /// <param name="idPerformanceSurvey">Survey identifier.</param>
        /// <param name="idEmployeesEvaluator">Evaluator employee.</param>
        /// <param name="idEmployeesSubject">Subject employee (same as evaluator for self).</param>
        /// <param name="assignmentKind">Assignment kind.</param>
        private static PerformanceSurveyAssignmentDto CreateAssignment(
            Guid idPerformanceSurvey,
            Guid idEmployeesEvaluator,
            Guid idEmployeesSubject,
            PerformanceSurveyAssignmentKind assignmentKind)
        {
            // DateTime.Today is the local date at midnight. It serves as the period for both start
            // and end, and together with the Pending status it is a default that
            // BuildDesiredSurveyAssignmentsWithPeriods replaces with real period values.
            DateTime today = DateTime.Today;
            return new PerformanceSurveyAssignmentDto
            {
                IdPerformanceSurvey = idPerformanceSurvey,
                IdEmployeesEvaluator = idEmployeesEvaluator,
                IdEmployeesSubject = idEmployeesSubject,
                AssignmentKind = (int)assignmentKind,
                PeriodStart = today,
                PeriodEnd = today,
                Status = (int)PerformanceSurveyAssignmentStatus.Pending
            };
        }

        #endregion

        /// <summary>
        /// One average score for each pair of submission and evaluation type. It is nullable, so a
        /// missing aggregate can be told apart from zero.
        /// </summary>
        private sealed class SubmissionEvaluationTypeScoreRow
        {
            public Guid IdPerformanceSurveySubmission { get; set; }
            public Guid IdPerformanceSurveyEvaluationType { get; set; }
            public decimal? AverageScore { get; set; }
        }

        /// <summary>
        /// Target of the single aliased column read by GetLatestSubmissionWeightedAverage.
        /// </summary>
        private sealed class SubmissionWeightedAverageRow
        {
            public decimal? WeightedAverage { get; set; }
        }

        private sealed class LockedQuestionIdRow
        {
            public Guid IdPerformanceSurveyQuestion { get; set; }
        }

        private sealed class EvaluationGroupIdRow
        {
            public Guid IdPerformanceSurveyEvaluationGroup { get; set; }
        }

        private sealed class SubjectEmployeeIdRow
        {
            public Guid IdEmployeesSubject { get; set; }
        }

        private sealed class AverageScoreRow
        {
            public decimal? AverageScore { get; set; }
        }

        /// <summary>
        /// Bundles a period filter window, the integer value of each assignment status, two
        /// assignment kind values and an alert day count into one parameter object. Its property
        /// names are the parameter names that a query can reference.
        /// </summary>
        private sealed class DashboardScopeParameters
        {
            public DateTime PeriodFilterStart { get; set; }
            public DateTime PeriodFilterEnd { get; set; }
            public int PendingStatus { get; set; }
            public int InProgressStatus { get; set; }
            public int CompletedStatus { get; set; }
            public int CancelledStatus { get; set; }
            public int NotAnsweredStatus { get; set; }
            public int NotYetOpenStatus { get; set; }
            public int ManagerAssignmentKind { get; set; }
            public int SelfAssignmentKind { get; set; }
            public int AlertExpiringWithinDays { get; set; }
        }

        /// <summary>
        /// One row of headline counts: assigned, submitted, pending and expired. The average score
        /// is nullable, so it can be absent when no scores exist.
        /// </summary>
        private sealed class DashboardKpiRow
        {
            public int AssignedCount { get; set; }
            public int SubmittedCount { get; set; }
            public int PendingCount { get; set; }
            public int ExpiredCount { get; set; }
            public decimal? GlobalAverageScore { get; set; }
        }

        private sealed class DashboardSubmittedCountRow
        {
            public int SubmittedCount { get; set; }
        }

        private sealed class DashboardSurveyIdRow
        {
            public Guid IdPerformanceSurvey { get; set; }
        }

        /// <summary>
        /// One count for each integer status value, as a status/count pair.
        /// </summary>
        private sealed class DashboardStatusCountRow
        {
            public int Status { get; set; }
            public int Count { get; set; }
        }

        /// <summary>
        /// The submission count for one date.
        /// </summary>
        private sealed class DashboardTimelineRow
        {
            public DateTime SubmissionDate { get; set; }
            public int SubmissionCount { get; set; }
        }

        /// <summary>
        /// The number of alerts for a survey, together with its name. The name defaults to an empty
        /// string rather than null.
        /// </summary>
        private sealed class DashboardAlertSurveyRow
        {
            public int AlertCount { get; set; }
            public string SurveyName { get; set; } = string.Empty;
        }

        /// <summary>
        /// An average score for each cycle type and evaluation type, together with the evaluation
        /// type's name.
        /// </summary>
        private sealed class DashboardComparisonScoreRow
        {
            public int EvaluationCycleType { get; set; }
            public Guid IdPerformanceSurveyEvaluationType { get; set; }
            public decimal? AverageScore { get; set; }
            public string EvaluationTypeName { get; set; } = string.Empty;
        }

        /// <summary>
        /// The overall average score for each cycle type, without any breakdown by evaluation type.
        /// </summary>
        private sealed class DashboardComparisonGlobalRow
        {
            public int EvaluationCycleType { get; set; }
            public decimal? AverageScore { get; set; }
        }
    }
}
