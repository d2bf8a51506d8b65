/*
 * Holds the performance widget's data: gauges for a labelled month and a titled chart of points
 * for ChartYear.
 */
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public sealed class DashboardPerformanceViewModel
    {
        public int ChartYear { get; set; }
        public string MonthLabel { get; set; } = string.Empty;
        public List<DashboardPerformanceGaugeViewModel> Gauges { get; set; } = new List<DashboardPerformanceGaugeViewModel>();
        public string ChartTitle { get; set; } = string.Empty;
        public List<DashboardPerformanceChartPointViewModel> ChartData { get; set; } = new List<DashboardPerformanceChartPointViewModel>();
    }
}
