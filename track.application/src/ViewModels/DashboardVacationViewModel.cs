/*
 * Holds the vacation widget's main figure and labels, period text and gauges. MainValue defaults
 * to "0".
 */
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public sealed class DashboardVacationViewModel
    {
        public string MainValue { get; set; } = "0";
        public string MainLabel { get; set; } = string.Empty;
        public string SubLabel { get; set; } = string.Empty;
        public string Period { get; set; } = string.Empty;
        public List<DashboardVacationGaugeViewModel> Gauges { get; set; } = new List<DashboardVacationGaugeViewModel>();
    }
}
