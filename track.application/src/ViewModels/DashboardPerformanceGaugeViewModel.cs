/*
 * One performance gauge for the dashboard: a title, a colour string and a double value.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardPerformanceGaugeViewModel
    {
        public string Color { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public double Value { get; set; }
    }
}
