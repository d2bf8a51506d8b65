/*
 * Plain grid row for one employee's daily work summary, keyed by IdWorkResume. It carries status
 * flags for that day, employee display fields, and every duration as a preformatted string.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    public sealed class DailyWorkResumeGridRowViewModel : IHasEmployeeDisplayInfo
    {
        public Guid IdEmployee { get; set; }
        [System.ComponentModel.DataAnnotations.Key]
        public Guid IdWorkResume { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Each flag is independent, so several can be true for the same day.
        /// </summary>
        public bool IsOnVacancies { get; set; }
        public bool IsOnAbsences { get; set; }
        public bool ChangedSchedule { get; set; }
        public bool Isento { get; set; }
        public bool Late { get; set; }
        public bool Fault { get; set; }
        public bool NotTratedExceptions { get; set; }
        public bool Closed { get; set; }
        public bool ClosedToEmployees { get; set; }

        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// These durations are strings, not time spans, and start empty. Sorting or arithmetic on
        /// them compares text, not time.
        /// </summary>
        public string MinWorkHours { get; set; } = string.Empty;
        public string EfectiveWorkHours { get; set; } = string.Empty;
        public string ExtraHours { get; set; } = string.Empty;
        public string LateTime { get; set; } = string.Empty;
        public string ExpectedBreakHours { get; set; } = string.Empty;
        public string BreakHours { get; set; } = string.Empty;
    }
}
