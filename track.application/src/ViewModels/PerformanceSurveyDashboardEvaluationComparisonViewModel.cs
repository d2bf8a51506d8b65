/*
 * Data for a comparison chart of evaluations: category labels and a list of series, both starting
 * as empty lists rather than null.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PerformanceSurveyDashboardEvaluationComparisonViewModel
    {
        public List<string> CategoryLabels { get; set; } = new List<string>();
        public List<PerformanceSurveyDashboardComparisonSeriesViewModel> Series { get; set; } = new List<PerformanceSurveyDashboardComparisonSeriesViewModel>();
    }
}
