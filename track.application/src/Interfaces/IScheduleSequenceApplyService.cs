using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;

namespace track.application.Interfaces
{
    /// <summary>Applies a schedule sequence to a date range (replaces profile schedule lines) using shared infrastructure.</summary>
    public interface IScheduleSequenceApplyService
    {
        /// <summary>
        /// Replaces the profile's schedule lines over the range, using the given crud service and
        /// holiday check.
        /// </summary>
        ScheduleSequenceApplyResult Apply(
            ICrudService crud,
            Func<int, int, int, bool> isHoliday,
            bool ignoreHolidays,
            DateTime startDate,
            DateTime endDate,
            Guid idProfile,
            IReadOnlyList<int> selectedWeekdayIds,
            IReadOnlyList<SsElementWithScheduleDto> sequenceLines,
            int startSequenceNumber,
            bool cyclic);
    }
}
