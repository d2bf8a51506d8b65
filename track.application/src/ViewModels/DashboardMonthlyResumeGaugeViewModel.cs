/*
 * One gauge of the monthly resume on the dashboard, holding both an integer Value and Hours as
 * text, plus Type and Title strings.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardMonthlyResumeGaugeViewModel
    {
        public string Color { get; set; } = string.Empty;
        public string Hours { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Type { get; set; } = string.Empty;
        public int Value { get; set; }
    }
}
