using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// A schedule change with the schedule it replaced and the one it set, and the employee's
    /// display fields merged in by the pages that list it.
    /// </summary>
    public class ScheduleChangeViewModel : IHasEmployeeDisplayInfo
    {
        public ScheduleChangeDto ScheduleChange { get; set; }
        public ScheduleDto ScheduleBefore { get; set; }
        public ScheduleDto ScheduleAfter { get; set; }

        public Guid IdEmployee
        {
            get => ScheduleChange?.IdEmployee ?? Guid.Empty;
            set { if (ScheduleChange != null) ScheduleChange.IdEmployee = value; }
        }

        /// <summary>The change's id and state (0 pending, 1 approved, 2 refused), as the list's grid keys and reads them.</summary>
        public Guid IdSchedulesChange => ScheduleChange?.IdSchedulesChange ?? Guid.Empty;
        public int Status => ScheduleChange?.Status ?? 0;
        public DateTime Date => ScheduleChange?.Date ?? DateTime.MinValue;

        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
