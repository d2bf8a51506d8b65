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

        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
