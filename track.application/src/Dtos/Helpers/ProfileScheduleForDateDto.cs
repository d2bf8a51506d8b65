using System;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ProfileScheduleForDateDto
    {
        public Guid IdProfile { get; set; }
        public Guid IdSchedule { get; set; }
    }
}
