/*
 * Builds the reporting data for performance surveys: result blocks per evaluation group and per
 * survey, a count of completed submissions in a date window, and the dashboard's KPIs, status
 * breakdown and daily submission timeline. The two consult methods load each requested record,
 * skip ones that are missing or soft-deleted, add one row per linked child, close each block with
 * one total row and sort the blocks by name. The dashboard path turns the filter into one SQL
 * fragment and one parameter object, then passes both to every Build step so that each query
 * counts the same set of assignments. The fragment starts with AND and uses the aliases a
 * (assignment) and s (survey), so it can only be appended to a WHERE clause of a query that joins
 * those two tables under those aliases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.domain.Entities;
using track.domain.Enums;

namespace track.infrastructure.data.Repositories
{
    public partial class PerformanceSurveyRepository : track.application.Interfaces.IPerformanceSurveyRepository
    {
        /// <summary>
        /// Null or empty input returns an empty list without any lookups. Otherwise there is one
        /// block per distinct, non-empty id that resolves to a group not soft-deleted, with survey
        /// rows in the order GetEvaluationGroupSurveys returns them, followed by exactly one total
        /// row.
        /// </summary>
        public List<track.application.ViewModels.PerformanceSurveyGroupResultsBlockViewModel> GetEvaluationGroupResultsConsult(IReadOnlyList<Guid> groupIds)
        {
            if (groupIds == null || groupIds.Count == 0)
            {
                return new List<track.application.ViewModels.PerformanceSurveyGroupResultsBlockViewModel>();
            }

            var blocks = new List<track.application.ViewModels.PerformanceSurveyGroupResultsBlockViewModel>();
            // Duplicates collapse before lookup and Guid.Empty is dropped without a query; for
            // example [A, A, Empty, B] produces lookups for A and B only.
            foreach (var groupId in groupIds.Distinct().Where(id => id != Guid.Empty))
            {
                var group = _repository.Get<PerformanceSurveyEvaluationGroupDto>(groupId);
                if (group == null || group.DeletedAt != null)
                {
                    continue;
                }

                // The links supply the per-survey Percentage; the survey itself only supplies the
                // name and the deleted check.
                var linkedSurveys = GetEvaluationGroupSurveys(groupId);
                var block = new track.application.ViewModels.PerformanceSurveyGroupResultsBlockViewModel
                {
                    IdPerformanceSurveyEvaluationGroup = groupId,
                    GroupName = group.Name ?? string.Empty
                };

                foreach (var linkedSurvey in linkedSurveys)
                {
                    var survey = _repository.Get<PerformanceSurveyDto>(linkedSurvey.IdPerformanceSurvey);
                    // A linked survey that no longer exists or is soft-deleted loses its row, but
                    // the total row below is still added, so a block can hold only the total row.
                    if (survey == null || survey.DeletedAt != null)
                    {
                        continue;
                    }

                    block.Rows.Add(new track.application.ViewModels.PerformanceSurveyGroupResultsLineViewModel
                    {
                        IsTotalRow = false,
                        Label = survey.Name ?? string.Empty,
                        Percentage = linkedSurvey.Percentage,
                        Score = GetAverageSurveySubmissionWeightedAverage(linkedSurvey.IdPerformanceSurvey),
                        IdPerformanceSurvey = linkedSurvey.IdPerformanceSurvey
                    });
                }

                // The total row is marked by IsTotalRow, an empty label and null Percentage and
                // survey id. Its Score comes from a separate group-level call and is not summed
                // from the rows above.
                block.Rows.Add(new track.application.ViewModels.PerformanceSurveyGroupResultsLineViewModel
                {
                    IsTotalRow = true,
                    Label = string.Empty,
                    Percentage = null,
                    Score = GetAverageGroupEmployeeWeightedAverage(groupId),
                    IdPerformanceSurvey = null
                });

                blocks.Add(block);
            }

            // Blocks are sorted only after all are built, case-insensitively under the current
            // culture, so input order is not kept. OrderBy is stable, so groups with equal names
            // stay in input order.
            return blocks
                .OrderBy(block => block.GroupName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Same shape as the group consult one level down: survey, then its linked evaluation
        /// types, then a total row. Null or empty input returns an empty list.
        /// </summary>
        public List<track.application.ViewModels.PerformanceSurveySurveyResultsBlockViewModel> GetSurveyResultsConsult(IReadOnlyList<Guid> surveyIds)
        {
            if (surveyIds == null || surveyIds.Count == 0)
            {
                return new List<track.application.ViewModels.PerformanceSurveySurveyResultsBlockViewModel>();
            }

            var blocks = new List<track.application.ViewModels.PerformanceSurveySurveyResultsBlockViewModel>();
            foreach (var surveyId in surveyIds.Distinct().Where(id => id != Guid.Empty))
            {
                var survey = _repository.Get<PerformanceSurveyDto>(surveyId);
                if (survey == null || survey.DeletedAt != null)
                {
                    continue;
                }

                var linkedEvaluationTypes = GetSurveyEvaluationTypes(surveyId);
                var block = new track.application.ViewModels.PerformanceSurveySurveyResultsBlockViewModel
                {
                    IdPerformanceSurvey = surveyId,
                    SurveyName = survey.Name ?? string.Empty
                };

                foreach (var linkedEvaluationType in linkedEvaluationTypes)
                {
                    // A link with an empty evaluation type id is skipped before any lookup is
                    // made.
                    if (linkedEvaluationType.IdPerformanceSurveyEvaluationType == Guid.Empty)
                    {
                        continue;
                    }

                    var evaluationType = _repository.Get<PerformanceSurveyEvaluationTypeDto>(
                        linkedEvaluationType.IdPerformanceSurveyEvaluationType);
                    if (evaluationType == null || evaluationType.DeletedAt != null)
                    {
                        continue;
                    }

                    block.Rows.Add(new track.application.ViewModels.PerformanceSurveySurveyResultsLineViewModel
                    {
                        IsTotalRow = false,
                        Label = evaluationType.Name ?? string.Empty,
                        Percentage = linkedEvaluationType.Percentage,
                        Score = GetAverageEvaluationTypeScoreForSurvey(
                            surveyId,
                            linkedEvaluationType.IdPerformanceSurveyEvaluationType),
                        IdPerformanceSurveyEvaluationType = linkedEvaluationType.IdPerformanceSurveyEvaluationType
                    });
                }

                // The total row's score is the survey-wide weighted average and is computed
                // independently of the evaluation type rows.
                block.Rows.Add(new track.application.ViewModels.PerformanceSurveySurveyResultsLineViewModel
                {
                    IsTotalRow = true,
                    Label = string.Empty,
                    Percentage = null,
                    Score = GetAverageSurveySubmissionWeightedAverage(surveyId),
                    IdPerformanceSurveyEvaluationType = null
                });

                blocks.Add(block);
            }

            return blocks
                .OrderBy(block => block.SurveyName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// A null filter or one with no subject employees returns a new view model with its default
        /// values and runs no query.
        /// </summary>
        public track.application.ViewModels.PerformanceSurveyDashboardViewModel GetPerformanceSurveyDashboardData(
            track.application.Models.PerformanceSurveyDashboardFilter filter)
        {
            var viewModel = new track.application.ViewModels.PerformanceSurveyDashboardViewModel();
            if (filter == null || filter.SubjectEmployeeIds.Count == 0)
            {
                return viewModel;
            }

            // Both values must come from the same filter, because the fragment refers to parameter
            // names such as @PeriodFilterStart that only the parameter object fills.
            var scopeSql = BuildDashboardScopeSql(filter);
            var parameters = BuildDashboardScopeParameters(filter);

            viewModel.Kpis = BuildDashboardKpis(scopeSql, parameters, filter);
            viewModel.StatusDistribution = BuildDashboardStatusDistribution(scopeSql, parameters);
            viewModel.SubmissionsTimeline = BuildDashboardSubmissionsTimeline(scopeSql, parameters, filter);
            viewModel.Alerts = BuildDashboardAlerts(scopeSql, parameters, filter);
            // This step receives the view model itself instead of returning a part of it.
            BuildDashboardComparison(viewModel, scopeSql, parameters);

            return viewModel;
        }

        /// <summary>
        /// Counts completed assignments with a non-deleted submission whose submission day falls
        /// between the two dates, both ends inclusive, where any given employee is the subject or
        /// the evaluator. Time parts are ignored on both sides, so a submission late on the end day
        /// still counts.
        /// </summary>
        public int CountSubmittedResponsesInPeriod(
            DateTime periodStart,
            DateTime periodEnd,
            IReadOnlyList<Guid> employeeIds)
        {
            if (employeeIds == null || employeeIds.Count == 0)
            {
                return 0;
            }

            // Empty ids are removed and duplicates dropped; if nothing is left the method returns
            // 0 without querying.
            var validEmployeeIds = employeeIds
                .Where(employeeId => employeeId != Guid.Empty)
                .Distinct()
                .ToList();
            if (validEmployeeIds.Count == 0)
            {
                return 0;
            }

            var inIds = DomainLogicHelper.ListGuidToStringSql(validEmployeeIds);
            // The same id list is matched against subject and evaluator with OR, so an assignment
            // in which an employee holds both roles is not counted twice.
            var sql = $@"
                SELECT COUNT(*) AS SubmittedCount
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                INNER JOIN dbo.PerformanceSurveySubmission sub
                    ON sub.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sub.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] = @CompletedStatus
                    AND sub.[submittedAt] IS NOT NULL
                    AND CAST(sub.[submittedAt] AS date) >= @PeriodFilterStart
                    AND CAST(sub.[submittedAt] AS date) <= @PeriodFilterEnd
                    AND (a.[idEmployeesSubject] IN ({inIds})
                        OR a.[idEmployeesEvaluator] IN ({inIds}))";

            var parameters = new
            {
                CompletedStatus = (int)PerformanceSurveyAssignmentStatus.Completed,
                PeriodFilterStart = periodStart.Date,
                PeriodFilterEnd = periodEnd.Date
            };

            // An empty result set gives 0.
            return _repository.QueryCustom<DashboardSubmittedCountRow>(sql, parameters)
                .FirstOrDefault()?.SubmittedCount ?? 0;
        }

        /// <summary>
        /// Enum values are passed as ints so the SQL can compare them with the integer status and
        /// kind columns. A non-positive AlertExpiringWithinDays falls back to 3, so -1 or 0 becomes
        /// 3 while 5 stays 5. The one object serves every dashboard query, and each query reads
        /// only the parameters it names.
        /// </summary>
        private static DashboardScopeParameters BuildDashboardScopeParameters(
            track.application.Models.PerformanceSurveyDashboardFilter filter)
        {
            return new DashboardScopeParameters
            {
                PeriodFilterStart = filter.PeriodFilterStart.Date,
                PeriodFilterEnd = filter.PeriodFilterEnd.Date,
                PendingStatus = (int)PerformanceSurveyAssignmentStatus.Pending,
                InProgressStatus = (int)PerformanceSurveyAssignmentStatus.InProgress,
                CompletedStatus = (int)PerformanceSurveyAssignmentStatus.Completed,
                CancelledStatus = (int)PerformanceSurveyAssignmentStatus.Cancelled,
                NotAnsweredStatus = (int)PerformanceSurveyAssignmentStatus.NotAnswered,
                NotYetOpenStatus = (int)PerformanceSurveyAssignmentStatus.NotYetOpen,
                ManagerAssignmentKind = (int)PerformanceSurveyAssignmentKind.Manager,
                SelfAssignmentKind = (int)PerformanceSurveyAssignmentKind.Self,
                AlertExpiringWithinDays = filter.AlertExpiringWithinDays > 0 ? filter.AlertExpiringWithinDays : 3
            };
        }

        private string BuildDashboardScopeSql(track.application.Models.PerformanceSurveyDashboardFilter filter)
        {
            // Each subject id is matched on both the subject and the evaluator column, so
            // assignments where the employee evaluates others are in scope too.
            var inIds = DomainLogicHelper.ListGuidToStringSql(filter.SubjectEmployeeIds.ToList());
            var sql = $@" AND (a.[idEmployeesSubject] IN ({inIds}) OR a.[idEmployeesEvaluator] IN ({inIds})) ";
            // An assignment is in scope when its start date or its end date falls inside the
            // window, both ends inclusive, or when it starts before the window and ends after it.
            sql += @"
                AND (
                    (CAST(a.[periodStart] AS date) >= @PeriodFilterStart AND CAST(a.[periodStart] AS date) <= @PeriodFilterEnd)
                    OR
                    (CAST(a.[periodEnd] AS date) >= @PeriodFilterStart AND CAST(a.[periodEnd] AS date) <= @PeriodFilterEnd)
                    OR
                    (CAST(a.[periodStart] AS date) < @PeriodFilterStart AND CAST(a.[periodEnd] AS date) > @PeriodFilterEnd)
                ) ";

            // The status filter fragment is appended as returned, after the period condition.
            var statusSql = BuildAssignmentStatusFilterSql(filter.StatusFilter);
            sql += statusSql;

            // Survey restriction is added only when the filter lists surveys; ids are deduplicated
            // and empty ones removed before they are formatted into the IN list.
            if (filter.SurveyIds != null && filter.SurveyIds.Count > 0)
            {
                var surveyInIds = DomainLogicHelper.ListGuidToStringSql(
                    filter.SurveyIds.Distinct().Where(id => id != Guid.Empty).ToList());
                sql += $" AND s.[idPerformanceSurvey] IN ({surveyInIds}) ";
            }

            return sql;
        }

        /// <summary>
        /// Queries the current window's counts, then reruns the same query for the window of equal
        /// length that ends the day before the current one starts, and stores current minus
        /// previous as the trend deltas.
        /// </summary>
        private track.application.ViewModels.PerformanceSurveyDashboardKpiViewModel BuildDashboardKpis(
            string scopeSql,
            DashboardScopeParameters parameters,
            track.application.Models.PerformanceSurveyDashboardFilter filter)
        {
            var kpis = QueryDashboardKpiCounts(scopeSql, parameters);
            // The length is inclusive: a window running from day 10 to day 16 is 7 days, so the
            // previous window is day 3 to day 9. If the end is before the start the length is not
            // positive and all trend deltas stay unset.
            var periodLengthDays = (int)(filter.PeriodFilterEnd.Date - filter.PeriodFilterStart.Date).TotalDays + 1;
            if (periodLengthDays > 0)
            {
                // AlertExpiringWithinDays is not copied, so the previous parameters get the
                // default of 3; the KPI query does not reference that parameter.
                var previousFilter = new track.application.Models.PerformanceSurveyDashboardFilter
                {
                    SurveyIds = filter.SurveyIds,
                    SubjectEmployeeIds = filter.SubjectEmployeeIds,
                    PeriodFilterStart = filter.PeriodFilterStart.Date.AddDays(-periodLengthDays),
                    PeriodFilterEnd = filter.PeriodFilterStart.Date.AddDays(-1),
                    RecurrenceType = filter.RecurrenceType,
                    StatusFilter = filter.StatusFilter
                };

                var previousScopeSql = BuildDashboardScopeSql(previousFilter);
                var previousParameters = BuildDashboardScopeParameters(previousFilter);
                var previousKpis = QueryDashboardKpiCounts(previousScopeSql, previousParameters);

                kpis.AssignedTrendDelta = kpis.AssignedCount - previousKpis.AssignedCount;
                kpis.SubmittedTrendDelta = kpis.SubmittedCount - previousKpis.SubmittedCount;
                kpis.PendingTrendDelta = kpis.PendingCount - previousKpis.PendingCount;
                kpis.ExpiredTrendDelta = kpis.ExpiredCount - previousKpis.ExpiredCount;

                // A missing side counts as 0, so a current rate of 80.0 with no previous rate
                // gives a delta of 80.0; when both sides are missing the delta stays unset. Rates
                // round to 1 decimal and scores to 2, the same precision the counts query uses.
                if (kpis.CompletionRatePercent.HasValue || previousKpis.CompletionRatePercent.HasValue)
                {
                    kpis.CompletionRateTrendDelta = Math.Round(
                        (kpis.CompletionRatePercent ?? 0) - (previousKpis.CompletionRatePercent ?? 0),
                        1);
                }

                if (kpis.GlobalAverageScore.HasValue || previousKpis.GlobalAverageScore.HasValue)
                {
                    kpis.GlobalAverageTrendDelta = Math.Round(
                        (kpis.GlobalAverageScore ?? 0) - (previousKpis.GlobalAverageScore ?? 0),
                        2);
                }
            }

            // The scale maximum is taken from the current window only, not the previous one.
            kpis.GlobalAverageScoreMax = ResolveDashboardGlobalAverageScoreMax(filter, scopeSql, parameters);

            return kpis;
        }

        /// <summary>
        /// Returns the highest peak rating across the relevant surveys, or null when there are no
        /// surveys or none yields a value. For example, surveys whose peaks are 5 and 10 give 10.
        /// </summary>
        private decimal? ResolveDashboardGlobalAverageScoreMax(
            track.application.Models.PerformanceSurveyDashboardFilter filter,
            string scopeSql,
            DashboardScopeParameters parameters)
        {
            var surveyIds = filter.SurveyIds?
                .Where(surveyId => surveyId != Guid.Empty)
                .Distinct()
                .ToList() ?? new List<Guid>();

            // The fallback query runs only when the filter lists no usable survey ids; when it
            // does list them the scope fragment already limits the query to those surveys.
            if (surveyIds.Count == 0)
            {
                surveyIds = QueryDashboardSurveyIdsInScope(scopeSql, parameters);
            }

            if (surveyIds.Count == 0)
            {
                return null;
            }

            // The cache is created per call and handed to every lookup, so it lives only for this
            // one resolution.
            var scaleBoundsCache = new Dictionary<Guid, (decimal MinRating, decimal MaxRating)>();
            var peakMaxValues = surveyIds
                .Select(surveyId => TryGetSurveyRatingScalePeakMax(surveyId, scaleBoundsCache))
                .Where(peakMax => peakMax.HasValue)
                .Select(peakMax => peakMax!.Value)
                .ToList();

            return peakMaxValues.Count == 0 ? null : peakMaxValues.Max();
        }

        private List<Guid> QueryDashboardSurveyIdsInScope(
            string scopeSql,
            DashboardScopeParameters parameters)
        {
            // Cancelled assignments are excluded here as in the KPI query, so the surveys
            // considered match those the KPIs count.
            var sql = $@"
                SELECT DISTINCT s.[idPerformanceSurvey] AS IdPerformanceSurvey
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] <> @CancelledStatus
                    {scopeSql}";

            return _repository.QueryCustom<DashboardSurveyIdRow>(sql, parameters)
                .Select(row => row.IdPerformanceSurvey)
                .Where(surveyId => surveyId != Guid.Empty)
                .Distinct()
                .ToList();
        }

        private track.application.ViewModels.PerformanceSurveyDashboardKpiViewModel QueryDashboardKpiCounts(
            string scopeSql,
            DashboardScopeParameters parameters)
        {
            // One aggregate row for the whole scope. Cancelled assignments are excluded from every
            // figure, so AssignedCount is the total without them. Pending combines Pending and
            // InProgress, Expired means NotAnswered, and NotYetOpen adds to AssignedCount only.
            // AVG skips NULLs, so the average covers completed assignments that have a score row;
            // the LEFT JOIN keeps unscored assignments in the counts.
            var sql = $@"
                SELECT
                    COUNT(*) AS AssignedCount,
                    SUM(CASE WHEN a.[status] = @CompletedStatus THEN 1 ELSE 0 END) AS SubmittedCount,
                    SUM(CASE WHEN a.[status] IN (@PendingStatus, @InProgressStatus) THEN 1 ELSE 0 END) AS PendingCount,
                    SUM(CASE WHEN a.[status] = @NotAnsweredStatus THEN 1 ELSE 0 END) AS ExpiredCount,
                    AVG(CASE WHEN a.[status] = @CompletedStatus THEN sc.[weightedAverage] ELSE NULL END) AS GlobalAverageScore
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                LEFT JOIN dbo.PerformanceSurveySubmissionScore sc
                    ON sc.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sc.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] <> @CancelledStatus
                    {scopeSql}";

            // An empty result falls back to a default row instead of null.
            var row = _repository.QueryCustom<DashboardKpiRow>(sql, parameters).FirstOrDefault()
                ?? new DashboardKpiRow();

            var assignedCount = row.AssignedCount;
            var submittedCount = row.SubmittedCount;

            return new track.application.ViewModels.PerformanceSurveyDashboardKpiViewModel
            {
                AssignedCount = assignedCount,
                SubmittedCount = submittedCount,
                PendingCount = row.PendingCount,
                ExpiredCount = row.ExpiredCount,
                CompletionRatePercent = assignedCount > 0
                    ? Math.Round((decimal)submittedCount * 100 / assignedCount, 1)
                    : null,
                GlobalAverageScore = row.GlobalAverageScore.HasValue
                    ? Math.Round(row.GlobalAverageScore.Value, 2)
                    : null
            };
        }

        /// <summary>
        /// One slice per status present in scope, sorted by the status's integer value; cancelled
        /// assignments never appear because the query excludes them.
        /// </summary>
        private List<track.application.ViewModels.PerformanceSurveyDashboardStatusSliceViewModel> BuildDashboardStatusDistribution(
            string scopeSql,
            DashboardScopeParameters parameters)
        {
            var sql = $@"
                SELECT a.[status] AS Status, COUNT(*) AS Count
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] <> @CancelledStatus
                    {scopeSql}
                GROUP BY a.[status]";

            return _repository.QueryCustom<DashboardStatusCountRow>(sql, parameters)
                .Where(row => row.Count > 0)
                .Select(row => new track.application.ViewModels.PerformanceSurveyDashboardStatusSliceViewModel
                {
                    Status = row.Status,
                    Count = row.Count,
                    Color = GetDashboardStatusColor(row.Status)
                })
                .OrderBy(row => row.Status)
                .ToList();
        }

        /// <summary>
        /// Maps a status to its chart color; NotYetOpen and any unlisted status value share the
        /// same fallback color.
        /// </summary>
        private static string GetDashboardStatusColor(int status)
        {
            return status switch
            {
                (int)PerformanceSurveyAssignmentStatus.Completed => "#7ac943",
                (int)PerformanceSurveyAssignmentStatus.Pending => "#f5a623",
                (int)PerformanceSurveyAssignmentStatus.InProgress => "#5b9bd5",
                (int)PerformanceSurveyAssignmentStatus.NotAnswered => "#e74c3c",
                (int)PerformanceSurveyAssignmentStatus.NotYetOpen => "#bdbdbd",
                _ => "#bdbdbd"
            };
        }

        /// <summary>
        /// Returns one point per calendar day of the window, both ends inclusive, with zero for
        /// days without submissions. Besides the scope fragment, which only requires the
        /// assignment's period to overlap the window, the query also requires the submission day
        /// itself to fall inside the window.
        /// </summary>
        private List<track.application.ViewModels.PerformanceSurveyDashboardTimelinePointViewModel> BuildDashboardSubmissionsTimeline(
            string scopeSql,
            DashboardScopeParameters parameters,
            track.application.Models.PerformanceSurveyDashboardFilter filter)
        {
            var sql = $@"
                SELECT CAST(sub.[submittedAt] AS date) AS SubmissionDate, COUNT(*) AS SubmissionCount
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                INNER JOIN dbo.PerformanceSurveySubmission sub
                    ON sub.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sub.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] = @CompletedStatus
                    AND sub.[submittedAt] IS NOT NULL
                    AND CAST(sub.[submittedAt] AS date) >= @PeriodFilterStart
                    AND CAST(sub.[submittedAt] AS date) <= @PeriodFilterEnd
                    {scopeSql}
                GROUP BY CAST(sub.[submittedAt] AS date)
                ORDER BY CAST(sub.[submittedAt] AS date)";

            // GROUP BY on the date yields one row per day, so the dictionary keys do not collide;
            // .Date matches them to the midnight values the loop below produces.
            var countsByDate = _repository.QueryCustom<DashboardTimelineRow>(sql, parameters)
                .ToList()
                .ToDictionary(
                    row => row.SubmissionDate.Date,
                    row => row.SubmissionCount);

            var timeline = new List<track.application.ViewModels.PerformanceSurveyDashboardTimelinePointViewModel>();
            var periodStart = filter.PeriodFilterStart.Date;
            var periodEnd = filter.PeriodFilterEnd.Date;
            // A three-day window yields three points; if the end is before the start the loop
            // never runs and the timeline is empty.
            for (var day = periodStart; day <= periodEnd; day = day.AddDays(1))
            {
                timeline.Add(new track.application.ViewModels.PerformanceSurveyDashboardTimelinePointViewModel
                {
                    Date = day,
                    Count = countsByDate.TryGetValue(day, out var count) ? count : 0
                });
            }

            return timeline;
        }
    }
}
