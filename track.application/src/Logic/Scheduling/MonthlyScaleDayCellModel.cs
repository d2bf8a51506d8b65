/*
 * One calendar grid cell: a day number, or null for padding, and its schedule id.
 */
using System;

namespace track.application.Logic.Scheduling
{
    public sealed class MonthlyScaleDayCellModel
    {
        public int? Day { get; set; }
        public bool IsActive { get; set; }
        public Guid ScheduleId { get; set; }
    }
}
