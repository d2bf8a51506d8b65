/*
 * Shapes per-survey result matrices: a block carries the survey id, name and lines, and each line
 * has a label, an optional score and percentage, an optional evaluation type id and a total-row
 * flag.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    /// <summary>One matrix block per survey.</summary>
    public class PerformanceSurveySurveyResultsBlockViewModel
    {
        public Guid IdPerformanceSurvey { get; set; }
        public string SurveyName { get; set; } = string.Empty;
        public List<PerformanceSurveySurveyResultsLineViewModel> Rows { get; set; } = new List<PerformanceSurveySurveyResultsLineViewModel>();
    }

    public class PerformanceSurveySurveyResultsLineViewModel
    {
        public string Label { get; set; } = string.Empty;
        public bool IsTotalRow { get; set; }
        public decimal? Score { get; set; }
        public int? Percentage { get; set; }
        public Guid? IdPerformanceSurveyEvaluationType { get; set; }
    }
}
