using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class ScheduleChangeViewModel
    {
        public string ScheduleAfter { get; set; } = string.Empty;
        public string ScheduleBefore { get; set; } = string.Empty;
        public ScheduleChangeDto ScheduleChange { get; set; }
    }
}
