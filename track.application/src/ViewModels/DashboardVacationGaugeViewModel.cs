/*
 * One vacation gauge: StartValue is an int while EndValue and Value are floats, with a label and a
 * colour string.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardVacationGaugeViewModel
    {
        public string Color { get; set; } = string.Empty;
        public float EndValue { get; set; }
        public string Label { get; set; } = string.Empty;
        public int StartValue { get; set; }
        public float Value { get; set; }
    }
}
