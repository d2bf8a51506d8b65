/*
 * One occupation chart slice: a label, a colour string and an integer value, with strings empty by
 * default.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardOccupationSliceViewModel
    {
        public string Color { get; set; } = string.Empty;
        public string Label { get; set; } = string.Empty;
        public int Value { get; set; }
    }
}
