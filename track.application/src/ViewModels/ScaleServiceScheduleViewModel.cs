using System;

namespace track.application.ViewModels
{
    /// <summary>
    /// A schedule offered on the service-scale planning page: the schedule's times and colours with
    /// the weekdays, staffing and compensation its link to the service scale gives.
    /// </summary>
    public class ScaleServiceScheduleViewModel
    {
        public Guid IdSchedules { get; set; }
        public string ScheduleName { get; set; }
        public string Abbreviation { get; set; }
        public string MinWorkHours { get; set; }
        public string EntryHour { get; set; }
        public string ExitHour { get; set; }
        public int NumberOfWorkingHours { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
        public bool Holiday { get; set; }
        public int NumberOfEmpl { get; set; }
        public int NumberOfHoursCompensation { get; set; }
        public string TextColor { get; set; }
        public string BackColor { get; set; }
    }
}
