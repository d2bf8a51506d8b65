/*
 * One status chart slice: a label, a colour string and an integer count.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardStatusSliceViewModel
    {
        public string Color { get; set; } = string.Empty;
        public int Count { get; set; }
        public string Label { get; set; } = string.Empty;
    }
}
