using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PerformanceSurveyDashboardEvaluationComparisonViewModel
    {
        public string CategoryLabels { get; set; } = string.Empty;
        public List<PerformanceSurveyDashboardComparisonSeriesViewModel> Series { get; set; } = new List<PerformanceSurveyDashboardComparisonSeriesViewModel>();
    }
}
