using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    /// <summary>
    /// Counts are plain integers that default to zero; the decimal rates and averages stay null
    /// when there is nothing to compute from.
    /// </summary>
    public class PerformanceSurveyDashboardKpiViewModel
    {
        public int AssignedCount { get; set; }
        public int SubmittedCount { get; set; }
        public int PendingCount { get; set; }
        public int ExpiredCount { get; set; }
        public decimal? CompletionRatePercent { get; set; }
        public decimal? GlobalAverageScore { get; set; }
        /// <summary>Maximum possible score for GlobalAverageScore.</summary>
        public decimal? GlobalAverageScoreMax { get; set; }
        /// <summary>Difference vs previous equal-length date range; null when no previous period baseline or no comparison period is selected.</summary>
        public decimal? CompletionRateTrendDelta { get; set; }
        /// <summary>
        /// Trend deltas follow the same rule as CompletionRateTrendDelta: null when there is no
        /// previous-period baseline.
        /// </summary>
        public decimal? GlobalAverageTrendDelta { get; set; }
        public int? AssignedTrendDelta { get; set; }
        public int? SubmittedTrendDelta { get; set; }
        public int? PendingTrendDelta { get; set; }
        public int? ExpiredTrendDelta { get; set; }
    }

    /// <summary>
    /// One chart point per date with the count for that day.
    /// </summary>
    public class PerformanceSurveyDashboardTimelinePointViewModel
    {
        public DateTime Date { get; set; }
        public int Count { get; set; }
    }

    /// <summary>Alert count for pending or expiring survey assignments. AlertType is "Pending" or "Expiring".</summary>
    public class PerformanceSurveyDashboardAlertViewModel
    {
        /// <summary>
        /// These constants are the only values AlertType is expected to hold; compare against them
        /// rather than against literals.
        /// </summary>
        public const string AlertTypePending = "Pending";
        public const string AlertTypeExpiring = "Expiring";

        public string AlertType { get; set; } = string.Empty;
        public int Count { get; set; }
        public string SurveyName { get; set; } = string.Empty;
        /// <summary>
        /// Used only for "Expiring" alerts, as the look-ahead window in days.
        /// </summary>
        public int ExpiringWithinDays { get; set; }
        public string IconCss { get; set; } = string.Empty;
    }

    /// <summary>
    /// One chart series worth of score values. Null values represent
    /// "no data" and should render as gaps rather than zero.
    /// </summary>
    public class PerformanceSurveyDashboardComparisonSeriesViewModel
    {
        public string Name { get; set; } = string.Empty;
        /// <summary>Null entries mean no data.</summary>
        public List<decimal?> Values { get; set; } = new List<decimal?>();
    }

    /// <summary>
    /// Grid-based comparison data for the dashboard. Columns are evaluation cycle types, with
    /// `IsGlobalColumn=true` denoting the overall column. Rows are evaluation types, with the total row
    /// marked `IsTotalRow=true`.
    /// </summary>
    public class PerformanceSurveyDashboardComparisonGridViewModel
    {
        /// <summary>
        /// Each row's Scores list is indexed by position in Columns, so both must keep the same
        /// order and length.
        /// </summary>
        public List<PerformanceSurveyDashboardComparisonGridColumnViewModel> Columns { get; set; } = new List<PerformanceSurveyDashboardComparisonGridColumnViewModel>();
        public List<PerformanceSurveyDashboardComparisonGridRowViewModel> Rows { get; set; } = new List<PerformanceSurveyDashboardComparisonGridRowViewModel>();
    }

    public class PerformanceSurveyDashboardComparisonGridColumnViewModel
    {
        public string Label { get; set; } = string.Empty;
        /// <summary>Null for the overall column.</summary>
        public int? EvaluationCycleType { get; set; }
        /// <summary>
        /// Set for the overall column, whose EvaluationCycleType is null; the two are expected to
        /// agree.
        /// </summary>
        public bool IsGlobalColumn { get; set; }
    }

    public class PerformanceSurveyDashboardComparisonGridRowViewModel
    {
        public string Label { get; set; } = string.Empty;
        /// <summary>Null for the Total row.</summary>
        public Guid? IdPerformanceSurveyEvaluationType { get; set; }
        /// <summary>
        /// The total row's IdPerformanceSurveyEvaluationType is null, so IsTotalRow and a null id
        /// should be set together.
        /// </summary>
        public bool IsTotalRow { get; set; }
        /// <summary>Aligned to the parent grid's Columns collection. Null entries mean "no data".</summary>
        public List<decimal?> Scores { get; set; } = new List<decimal?>();
    }

    /// <summary>
    /// Column header source: one entry per evaluation type, keyed by its id.
    /// </summary>
    public class PerformanceSurveyEvaluationTypeColumnViewModel
    {
        public Guid IdPerformanceSurveyEvaluationType { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
