/*
 * Builds the performance survey dashboard's alert list and its comparison grid and chart, and
 * reads or recalculates averaged survey scores. Each read runs raw SQL through
 * _repository.QueryCustom. The dashboard queries add a caller-supplied scopeSql fragment to their
 * WHERE clause and take their values from a shared DashboardScopeParameters object. Recalculation
 * starts from one survey and one subject employee, finds every evaluation group that contains the
 * survey, and for each group combines the subject's latest submission score on each group survey
 * into one group score. That score then updates the stored row or creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.application.Services;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain.Enums;

namespace track.infrastructure.data.Repositories
{
    public partial class PerformanceSurveyRepository : IPerformanceSurveyRepository
    {
        /// <summary>
        /// Runs two grouped count queries and returns one "Pending" alert per matching survey,
        /// followed by one "Expiring" alert per matching survey. scopeSql is pasted directly after
        /// the status and date conditions, so it must be empty or begin with AND. parameters must
        /// supply PendingStatus and InProgressStatus, and the expiring query also reads
        /// AlertExpiringWithinDays from it.
        /// </summary>
        private System.Collections.Generic.List<track.application.ViewModels.PerformanceSurveyDashboardAlertViewModel> BuildDashboardAlerts(
            string scopeSql,
            PerformanceSurveyRepository.DashboardScopeParameters parameters,
            track.application.Models.PerformanceSurveyDashboardFilter filter)
        {
            List<track.application.ViewModels.PerformanceSurveyDashboardAlertViewModel> alerts = new List<track.application.ViewModels.PerformanceSurveyDashboardAlertViewModel>();
            // A zero or negative filter value falls back to 3 days. This local value only fills
            // ExpiringWithinDays on the alerts; the SQL window uses the @AlertExpiringWithinDays
            // value from parameters.
            int alertExpiringWithinDays = filter.AlertExpiringWithinDays > 0 ? filter.AlertExpiringWithinDays : 3;
            // Counts live assignments per survey: status still pending or in progress, and today's
            // date between periodStart and periodEnd inclusive, comparing dates only. Grouping on
            // the survey id as well as the name keeps two surveys that share a name as separate
            // alerts.
            string pendingSql = @"
                SELECT s.[name] AS SurveyName, COUNT(*) AS AlertCount
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] IN (@PendingStatus, @InProgressStatus)
                    AND CAST(a.[periodStart] AS date) <= CAST(GETDATE() AS date)
                    AND CAST(a.[periodEnd] AS date) >= CAST(GETDATE() AS date)
                    " + scopeSql + @"
                GROUP BY s.[idPerformanceSurvey], s.[name]
                HAVING COUNT(*) > 0
                ORDER BY s.[name]";
            IEnumerable<PerformanceSurveyRepository.DashboardAlertSurveyRow> pendingRows = _repository.QueryCustom<PerformanceSurveyRepository.DashboardAlertSurveyRow>(pendingSql, parameters);
            // Alerts keep query order, so within each alert type they are sorted by survey name.
            foreach (PerformanceSurveyRepository.DashboardAlertSurveyRow row in pendingRows.ToList())
            {
                alerts.Add(new track.application.ViewModels.PerformanceSurveyDashboardAlertViewModel
                {
                    AlertType = "Pending",
                    SurveyName = row.SurveyName,
                    Count = row.AlertCount,
                    IconCss = "performance_survey_dashboard_alert_icon_pending"
                });
            }
            // The window runs from today to today plus N minus 1 days, both inclusive. For N = 3,
            // periodEnd must fall on today, tomorrow or the day after. This query does not check
            // periodStart, so an assignment can be counted in both alert types.
            string expiringSql = @"
                SELECT s.[name] AS SurveyName, COUNT(*) AS AlertCount
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] IN (@PendingStatus, @InProgressStatus)
                    AND CAST(a.[periodEnd] AS date) >= CAST(GETDATE() AS date)
                    AND CAST(a.[periodEnd] AS date) <= DATEADD(day, @AlertExpiringWithinDays - 1, CAST(GETDATE() AS date))
                    " + scopeSql + @"
                GROUP BY s.[idPerformanceSurvey], s.[name]
                HAVING COUNT(*) > 0
                ORDER BY s.[name]";
            foreach (PerformanceSurveyRepository.DashboardAlertSurveyRow row in _repository.QueryCustom<PerformanceSurveyRepository.DashboardAlertSurveyRow>(expiringSql, parameters).ToList())
            {
                alerts.Add(new track.application.ViewModels.PerformanceSurveyDashboardAlertViewModel
                {
                    AlertType = "Expiring",
                    SurveyName = row.SurveyName,
                    Count = row.AlertCount,
                    ExpiringWithinDays = alertExpiringWithinDays,
                    IconCss = "performance_survey_dashboard_alert_icon_expiring"
                });
            }
            return alerts;
        }

        /// <summary>
        /// Fills the comparison grid and the evaluation comparison chart from completed
        /// assignments. The grid has one row per evaluation type plus a final total row. Its
        /// columns are the four cycle types followed by a global column. Each row's Scores list is
        /// index-aligned with Columns.
        /// </summary>
        private void BuildDashboardComparison(track.application.ViewModels.PerformanceSurveyDashboardViewModel result, string scopeSql, PerformanceSurveyRepository.DashboardScopeParameters parameters)
        {
            // The cycle values 0 to 3 fix the column order, and they are cast to
            // PerformanceSurveyEvaluationCycleType for the chart labels. Cycle types outside this
            // range never get their own column.
            int[] cycleColumns = new[] { 0, 1, 2, 3 };
            result.ComparisonGrid.Columns = cycleColumns.Select(cycleType => new track.application.ViewModels.PerformanceSurveyDashboardComparisonGridColumnViewModel
            {
                EvaluationCycleType = cycleType,
                IsGlobalColumn = false
            }).Concat(new[]
            {
                new track.application.ViewModels.PerformanceSurveyDashboardComparisonGridColumnViewModel
                {
                    // A null cycle type plus IsGlobalColumn marks the trailing cross-cycle column
                    // that the loops below check for.
                    EvaluationCycleType = null,
                    IsGlobalColumn = true
                }
            }).ToList();
            // Gives one average of the per-type averageScore for each cycle type and evaluation
            // type, across completed assignments that have a live submission. SQL AVG skips NULL
            // scores and returns NULL if every score in a group is NULL.
            string evaluationSql = @"
                SELECT
                    s.[evaluationCycleType] AS EvaluationCycleType,
                    ets.[idPerformanceSurveyEvaluationType] AS IdPerformanceSurveyEvaluationType,
                    et.[name] AS EvaluationTypeName,
                    AVG(ets.[averageScore]) AS AverageScore
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                INNER JOIN dbo.PerformanceSurveySubmission sub
                    ON sub.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sub.[deletedAt] IS NULL
                INNER JOIN dbo.PerformanceSurveySubmissionEvaluationTypeScore ets
                    ON ets.[idPerformanceSurveySubmission] = sub.[idPerformanceSurveySubmission]
                    AND ets.[deletedAt] IS NULL
                INNER JOIN dbo.PerformanceSurveyEvaluationType et
                    ON et.[idPerformanceSurveyEvaluationType] = ets.[idPerformanceSurveyEvaluationType]
                    AND et.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] = @CompletedStatus
                    " + scopeSql + @"
                GROUP BY s.[evaluationCycleType], ets.[idPerformanceSurveyEvaluationType], et.[name]";
            List<PerformanceSurveyRepository.DashboardComparisonScoreRow> evaluationRows = _repository.QueryCustom<PerformanceSurveyRepository.DashboardComparisonScoreRow>(evaluationSql, parameters).ToList();
            // Gives one average of the submissions' weightedAverage per cycle type. This feeds
            // only the total row.
            string globalSql = @"
                SELECT
                    s.[evaluationCycleType] AS EvaluationCycleType,
                    AVG(sc.[weightedAverage]) AS AverageScore
                FROM dbo.PerformanceSurveyAssignment a
                INNER JOIN dbo.PerformanceSurvey s
                    ON s.[idPerformanceSurvey] = a.[idPerformanceSurvey]
                    AND s.[deletedAt] IS NULL
                INNER JOIN dbo.PerformanceSurveySubmissionScore sc
                    ON sc.[idPerformanceSurveySubmission] = a.[idPerformanceSurveySubmission]
                    AND sc.[deletedAt] IS NULL
                WHERE a.[deletedAt] IS NULL
                    AND a.[status] = @CompletedStatus
                    " + scopeSql + @"
                GROUP BY s.[evaluationCycleType]";
            List<PerformanceSurveyRepository.DashboardComparisonGlobalRow> globalRows = _repository.QueryCustom<PerformanceSurveyRepository.DashboardComparisonGlobalRow>(globalSql, parameters).ToList();
            // When neither query returned a real score, rows and series are left empty. Columns
            // and category labels are still set, so the view gets a grid header even with no data.
            bool hasAnyScore = evaluationRows.Any(row => row.AverageScore.HasValue) || globalRows.Any(row => row.AverageScore.HasValue);
            result.EvaluationComparison.CategoryLabels = cycleColumns.Select(cycle => ((PerformanceSurveyEvaluationCycleType)cycle).ToString()).ToList();
            if (!hasAnyScore)
            {
                result.ComparisonGrid.Rows = new List<track.application.ViewModels.PerformanceSurveyDashboardComparisonGridRowViewModel>();
                result.EvaluationComparison.Series = new List<track.application.ViewModels.PerformanceSurveyDashboardComparisonSeriesViewModel>();
                return;
            }
            // Evaluation types appear in the order the first query returned them, and that order
            // carries through to the chart series.
            List<Guid> evaluationTypeIds = evaluationRows.Select(row => row.IdPerformanceSurveyEvaluationType).Distinct().ToList();
            List<track.application.ViewModels.PerformanceSurveyDashboardComparisonGridRowViewModel> gridBodyRows = new List<track.application.ViewModels.PerformanceSurveyDashboardComparisonGridRowViewModel>();
            foreach (Guid evaluationTypeId in evaluationTypeIds)
            {
                // The label comes from the first row for the type. A null name becomes an empty
                // string so the later sort and the series names never see null.
                string rowLabel = evaluationRows.First(row => row.IdPerformanceSurveyEvaluationType == evaluationTypeId).EvaluationTypeName ?? string.Empty;
                List<decimal?> scores = new List<decimal?>();
                foreach (track.application.ViewModels.PerformanceSurveyDashboardComparisonGridColumnViewModel column in result.ComparisonGrid.Columns)
                {
                    if (column.IsGlobalColumn)
                    {
                        // The global cell is the plain mean of this type's per-cycle averages, not
                        // an average over all submissions. For example, cycle 0 at 4.0 and cycle 2
                        // at 3.0 give 3.5, whatever the submission counts are. Cycles with no
                        // score are left out rather than counted as zero.
                        List<decimal> columnScores = cycleColumns
                            .Select(cycleType => evaluationRows.FirstOrDefault(row => row.IdPerformanceSurveyEvaluationType == evaluationTypeId && row.EvaluationCycleType == cycleType)?.AverageScore)
                            .Where(score => score.HasValue)
                            .Select(score => score.Value)
                            .ToList();
                        // Math.Round with no mode rounds half to even, so 3.125 becomes 3.12. An
                        // empty list gives null instead of letting Average throw on no elements.
                        scores.Add(columnScores.Count > 0 ? Math.Round(columnScores.Average(), 2) : (decimal?)null);
                    }
                    else
                    {
                        // A cycle with no row for this type adds null, so the list keeps one entry
                        // per column.
                        PerformanceSurveyRepository.DashboardComparisonScoreRow scoreRow = evaluationRows.FirstOrDefault(row => row.IdPerformanceSurveyEvaluationType == evaluationTypeId && row.EvaluationCycleType == column.EvaluationCycleType);
                        scores.Add(scoreRow?.AverageScore.HasValue == true ? Math.Round(scoreRow.AverageScore.Value, 2) : (decimal?)null);
                    }
                }
                gridBodyRows.Add(new track.application.ViewModels.PerformanceSurveyDashboardComparisonGridRowViewModel
                {
                    IdPerformanceSurveyEvaluationType = evaluationTypeId,
                    Label = rowLabel,
                    IsTotalRow = false,
                    Scores = scores
                });
            }
            // The total row uses the second query's weighted averages. Its global cell averages
            // every non-null global row, so any cycle type that query returns counts here,
            // including types without a column.
            List<decimal?> totalScores = new List<decimal?>();
            foreach (track.application.ViewModels.PerformanceSurveyDashboardComparisonGridColumnViewModel column in result.ComparisonGrid.Columns)
            {
                if (column.IsGlobalColumn)
                {
                    List<decimal> columnScores = globalRows.Where(row => row.AverageScore.HasValue).Select(row => row.AverageScore.Value).ToList();
                    totalScores.Add(columnScores.Count > 0 ? Math.Round(columnScores.Average(), 2) : (decimal?)null);
                }
                else
                {
                    PerformanceSurveyRepository.DashboardComparisonGlobalRow dr = globalRows.FirstOrDefault(row => row.EvaluationCycleType == column.EvaluationCycleType);
                    totalScores.Add(dr?.AverageScore.HasValue == true ? Math.Round(dr.AverageScore.Value, 2) : (decimal?)null);
                }
            }
            // The total row has no evaluation type id and an empty label. It is marked by
            // IsTotalRow.
            gridBodyRows.Add(new track.application.ViewModels.PerformanceSurveyDashboardComparisonGridRowViewModel
            {
                Label = string.Empty,
                IsTotalRow = true,
                Scores = totalScores
            });
            // Sorting on false before true puts the total row last. The other rows are ordered by
            // label using current culture, ignoring case.
            result.ComparisonGrid.Rows = gridBodyRows.OrderBy(row => row.IsTotalRow).ThenBy(row => row.Label, StringComparer.CurrentCultureIgnoreCase).ToList();
            // Series are built from the unsorted list, so they follow query order, not the grid's
            // label order. Take(4) drops the trailing global value so each series has one value
            // per category label.
            result.EvaluationComparison.Series = gridBodyRows.Where(row => !row.IsTotalRow).Select(row => new track.application.ViewModels.PerformanceSurveyDashboardComparisonSeriesViewModel
            {
                Name = row.Label,
                Values = row.Scores.Take(cycleColumns.Length).ToList()
            }).ToList();
        }

        /// <summary>
        /// Averages one evaluation type's score over the latest scored submission of each subject
        /// employee in a survey. ROW_NUMBER numbers each subject's rows newest-first by
        /// submittedAt. Because the score join runs before the numbering, a newer submission
        /// without a score for this type is skipped in favour of an older one that has one. An
        /// empty id returns null without querying. SQL AVG over no rows still returns one NULL row,
        /// which comes back as null.
        /// </summary>
        private decimal? GetAverageEvaluationTypeScoreForSurvey(Guid idPerformanceSurvey, Guid idPerformanceSurveyEvaluationType)
        {
            if (idPerformanceSurvey == Guid.Empty || idPerformanceSurveyEvaluationType == Guid.Empty)
                return null;
            string sql = @"
                SELECT AVG(latest.[AverageScore]) AS AverageScore
                FROM (
                    SELECT ets.[averageScore] AS AverageScore,
                           ROW_NUMBER() OVER (
                               PARTITION BY sub.[idEmployeesSubject]
                               ORDER BY sub.[submittedAt] DESC) AS RowNumber
                    FROM dbo.PerformanceSurveySubmission sub
                    INNER JOIN dbo.PerformanceSurveySubmissionEvaluationTypeScore ets
                        ON ets.[idPerformanceSurveySubmission] = sub.[idPerformanceSurveySubmission]
                        AND ets.[deletedAt] IS NULL
                    WHERE sub.[deletedAt] IS NULL
                        AND sub.[idPerformanceSurvey] = @IdPerformanceSurvey
                        AND ets.[idPerformanceSurveyEvaluationType] = @IdPerformanceSurveyEvaluationType
                ) latest
                WHERE latest.RowNumber = 1";
            List<PerformanceSurveyRepository.AverageScoreRow> rows = _repository.QueryCustom<PerformanceSurveyRepository.AverageScoreRow>(sql, new
            {
                IdPerformanceSurvey = idPerformanceSurvey,
                IdPerformanceSurveyEvaluationType = idPerformanceSurveyEvaluationType
            }).ToList();
            // Guards the index below in case QueryCustom yields no row.
            if (rows.Count <= 0)
                return null;
            return rows[0].AverageScore;
        }

        /// <summary>
        /// Same latest-per-subject rule as the method above, applied to each submission's overall
        /// weightedAverage. A subject whose newest submission has no score row is represented by
        /// its newest scored submission instead.
        /// </summary>
        private decimal? GetAverageSurveySubmissionWeightedAverage(Guid idPerformanceSurvey)
        {
            if (idPerformanceSurvey == Guid.Empty)
                return null;
            string sql = @"
                SELECT AVG(latest.[WeightedAverage]) AS AverageScore
                FROM (
                    SELECT ss.[weightedAverage] AS WeightedAverage,
                           ROW_NUMBER() OVER (
                               PARTITION BY sub.[idEmployeesSubject]
                               ORDER BY sub.[submittedAt] DESC) AS RowNumber
                    FROM dbo.PerformanceSurveySubmission sub
                    INNER JOIN dbo.PerformanceSurveySubmissionScore ss
                        ON ss.[idPerformanceSurveySubmission] = sub.[idPerformanceSurveySubmission]
                        AND ss.[deletedAt] IS NULL
                    WHERE sub.[deletedAt] IS NULL
                        AND sub.[idPerformanceSurvey] = @IdPerformanceSurvey
                ) latest
                WHERE latest.RowNumber = 1";
            List<PerformanceSurveyRepository.AverageScoreRow> rows = _repository.QueryCustom<PerformanceSurveyRepository.AverageScoreRow>(sql, new
            {
                IdPerformanceSurvey = idPerformanceSurvey
            }).ToList();
            if (rows.Count <= 0)
                return null;
            return rows[0].AverageScore;
        }

        /// <summary>
        /// Averages every live stored employee score for the group. Unlike the survey averages,
        /// this does no latest-per-subject filtering, so it relies on the store holding one live
        /// row per employee and group.
        /// </summary>
        private decimal? GetAverageGroupEmployeeWeightedAverage(Guid idPerformanceSurveyEvaluationGroup)
        {
            if (idPerformanceSurveyEvaluationGroup == Guid.Empty)
                return null;
            string sql = @"
                SELECT AVG(es.[weightedAverage]) AS AverageScore
                FROM dbo.PerformanceSurveyEvaluationGroupEmployeeScore es
                WHERE es.[deletedAt] IS NULL
                    AND es.[idPerformanceSurveyEvaluationGroup] = @GroupId";
            List<PerformanceSurveyRepository.AverageScoreRow> rows = _repository.QueryCustom<PerformanceSurveyRepository.AverageScoreRow>(sql, new
            {
                GroupId = idPerformanceSurveyEvaluationGroup
            }).ToList();
            if (rows.Count <= 0)
                return null;
            return rows[0].AverageScore;
        }

        /// <summary>
        /// Recalculates the subject's score in every live evaluation group that links this survey
        /// through a live link row. Empty ids return without doing anything. DISTINCT keeps a group
        /// that is linked twice from being recalculated twice.
        /// </summary>
        private void RecalculateEvaluationGroupScoresForSurvey(Guid idPerformanceSurvey, Guid idEmployeesSubject)
        {
            if (idPerformanceSurvey == Guid.Empty || idEmployeesSubject == Guid.Empty)
                return;
            string groupIdSql = @"
                SELECT DISTINCT gs.[idPerformanceSurveyEvaluationGroup] AS IdPerformanceSurveyEvaluationGroup
                FROM dbo.PerformanceSurveyEvaluationGroupSurvey gs
                INNER JOIN dbo.PerformanceSurveyEvaluationGroup g
                    ON g.[idPerformanceSurveyEvaluationGroup] = gs.[idPerformanceSurveyEvaluationGroup]
                    AND g.[deletedAt] IS NULL
                WHERE gs.[deletedAt] IS NULL
                    AND gs.[idPerformanceSurvey] = @IdPerformanceSurvey";
            foreach (Guid idPerformanceSurveyEvaluationGroup in _repository.QueryCustom<PerformanceSurveyRepository.EvaluationGroupIdRow>(groupIdSql, new
            {
                IdPerformanceSurvey = idPerformanceSurvey
            })
                .Select(row => row.IdPerformanceSurveyEvaluationGroup)
                .ToList())
            {
                RecalculateEvaluationGroupEmployeeScore(idPerformanceSurveyEvaluationGroup, idEmployeesSubject);
            }
        }

        /// <summary>
        /// Pairs each survey in the group with its Percentage and the subject's latest weighted
        /// average on that survey, which may be null, and lets
        /// PerformanceSurveyGroupScoreCalculator combine them. When the calculator returns null,
        /// the method stops and any stored score is left unchanged rather than cleared. Otherwise
        /// the first live stored row for this group and subject is updated, or a new row is
        /// inserted.
        /// </summary>
        private void RecalculateEvaluationGroupEmployeeScore(Guid idPerformanceSurveyEvaluationGroup, Guid idEmployeesSubject)
        {
            List<PerformanceSurveyEvaluationGroupSurveyDto> groupSurveys = GetEvaluationGroupSurveys(idPerformanceSurveyEvaluationGroup);
            List<PerformanceSurveyGroupScoreInput> scoreInputs = new List<PerformanceSurveyGroupScoreInput>();
            foreach (PerformanceSurveyEvaluationGroupSurveyDto groupSurvey in groupSurveys)
            {
                decimal? submissionScore = GetLatestSubmissionWeightedAverage(groupSurvey.IdPerformanceSurvey, idEmployeesSubject);
                scoreInputs.Add(new PerformanceSurveyGroupScoreInput
                {
                    IdPerformanceSurvey = groupSurvey.IdPerformanceSurvey,
                    Percentage = groupSurvey.Percentage,
                    SubmissionWeightedAverage = submissionScore
                });
            }
            decimal? weightedAverage = PerformanceSurveyGroupScoreCalculator.CalculateGroupWeightedAverage(scoreInputs);
            if (weightedAverage == null)
                return;
            // GetByColumn loads the group's rows by group id. The subject and soft-delete filters
            // are then applied in memory.
            List<PerformanceSurveyEvaluationGroupEmployeeScoreDto> existing = _repository.GetByColumn<PerformanceSurveyEvaluationGroupEmployeeScoreDto>(idPerformanceSurveyEvaluationGroup, "IdPerformanceSurveyEvaluationGroup")
                .Where(row => row.IdEmployeesSubject == idEmployeesSubject && row.DeletedAt == null)
                .ToList();
            if (existing.Count > 0)
            {
                // If several live rows match, only the first one returned is updated.
                PerformanceSurveyEvaluationGroupEmployeeScoreDto score = existing[0];
                score.WeightedAverage = weightedAverage;
                // The timestamps use DateTime.Now, which is local server time, not UTC.
                score.CalculatedAt = DateTime.Now;
                score.UpdatedAt = DateTime.Now;
                _repository.Update(score);
            }
            else
            {
                _repository.Insert(new PerformanceSurveyEvaluationGroupEmployeeScoreDto
                {
                    IdPerformanceSurveyEvaluationGroupEmployeeScore = Guid.NewGuid(),
                    IdPerformanceSurveyEvaluationGroup = idPerformanceSurveyEvaluationGroup,
                    IdEmployeesSubject = idEmployeesSubject,
                    WeightedAverage = weightedAverage,
                    CalculatedAt = DateTime.Now,
                    CreatedAt = DateTime.Now,
                    UpdatedAt = DateTime.Now
                });
            }
        }
    }
}
