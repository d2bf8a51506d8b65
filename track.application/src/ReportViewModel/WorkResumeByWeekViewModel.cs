/*
 * Pairs a weekly summary's header with its data rows. The rows list starts empty, but the header
 * starts null until it is set.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class WorkResumeByWeekViewModel
    {
        public List<WorkResumeByWeekDataViewModel> WorkResumeByWeekData { get; set; } = new List<WorkResumeByWeekDataViewModel>();
        public WorkResumeByWeekHeaderViewModel WorkResumeByWeekHeader { get; set; }
    }
}
