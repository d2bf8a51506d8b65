/*
 * Groups the sections of the performance survey dashboard: KPIs, status distribution, submissions
 * timeline, alerts, evaluation comparison and comparison grid. Every member starts as an empty
 * object or list, so a new dashboard can be filled or rendered without null checks unless a member
 * is later set to null.
 */
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PerformanceSurveyDashboardViewModel
    {
        public PerformanceSurveyDashboardKpiViewModel Kpis { get; set; } = new PerformanceSurveyDashboardKpiViewModel();

        public List<PerformanceSurveyDashboardStatusSliceViewModel> StatusDistribution { get; set; } = new List<PerformanceSurveyDashboardStatusSliceViewModel>();

        public List<PerformanceSurveyDashboardTimelinePointViewModel> SubmissionsTimeline { get; set; } = new List<PerformanceSurveyDashboardTimelinePointViewModel>();

        public List<PerformanceSurveyDashboardAlertViewModel> Alerts { get; set; } = new List<PerformanceSurveyDashboardAlertViewModel>();

        public PerformanceSurveyDashboardEvaluationComparisonViewModel EvaluationComparison { get; set; } = new PerformanceSurveyDashboardEvaluationComparisonViewModel();

        public PerformanceSurveyDashboardComparisonGridViewModel ComparisonGrid { get; set; } = new PerformanceSurveyDashboardComparisonGridViewModel();
    }
}
