/*
 * Pairs the weekly grid rows with a single header.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ScheduleByWeekViewModel
    {
        public List<ScheduleByWeekDataViewModel> ScheduleByWeekData { get; set; } = new List<ScheduleByWeekDataViewModel>();
        /// <summary>
        /// Unlike the row list, the header starts null until it is set.
        /// </summary>
        public ScheduleByWeekHeaderViewModel ScheduleByWeekHeader { get; set; }
    }
}
