using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// A schedule change with the schedule it replaced and the one it set.
    /// </summary>
    public class ScheduleChangeViewModel
    {
        public ScheduleChangeDto ScheduleChange { get; set; }
        public ScheduleDto ScheduleBefore { get; set; }
        public ScheduleDto ScheduleAfter { get; set; }
    }
}
