/*
 * Holds a month label and its gauges for the monthly summary widget.
 */
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public sealed class DashboardMonthlyResumeViewModel
    {
        public string MonthLabel { get; set; } = string.Empty;
        public List<DashboardMonthlyResumeGaugeViewModel> Gauges { get; set; } = new List<DashboardMonthlyResumeGaugeViewModel>();
    }
}
