/*
 * Shapes evaluation-group results for display: a block names one group and owns its lines, each
 * with a label, an optional score and percentage, and a flag marking the total row.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PerformanceSurveyGroupResultsBlockViewModel
    {
        public Guid IdPerformanceSurveyEvaluationGroup { get; set; }
        public string GroupName { get; set; } = string.Empty;
        /// <summary>
        /// Starts empty, never null.
        /// </summary>
        public List<PerformanceSurveyGroupResultsLineViewModel> Rows { get; set; } = new List<PerformanceSurveyGroupResultsLineViewModel>();
    }

    public class PerformanceSurveyGroupResultsLineViewModel
    {
        public string Label { get; set; } = string.Empty;
        public bool IsTotalRow { get; set; }
        public decimal? Score { get; set; }
        public int? Percentage { get; set; }
        public Guid? IdPerformanceSurvey { get; set; }
    }
}
