/*
 * Holds one chart point: a value and its month label.
 */
namespace track.application.ViewModels
{
    public sealed class DashboardPerformanceChartPointViewModel
    {
        public double Value { get; set; }
        public string Month { get; set; } = string.Empty;
    }
}
