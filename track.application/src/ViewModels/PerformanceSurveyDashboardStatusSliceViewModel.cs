/*
 * Holds one slice of a status chart: an integer status code, how many items have it, and its
 * colour text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PerformanceSurveyDashboardStatusSliceViewModel
    {
        public string Color { get; set; } = string.Empty;
        public int Count { get; set; }
        public int Status { get; set; }
    }
}
