/*
 * Supplies the fixed choices for how a contingent is counted, each an int code paired with a
 * localized name.
 */
using System;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace track.domain.Entities
{
    /// <summary>
    /// Whether a contingent counts days (1) or hours (0).
    /// </summary>
    public class ContingentDaysOrHoursDto
    {
        public int DaysOrHours { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Builds a new list on each call, with days first. The names are read from Resx when the
        /// call runs.
        /// </summary>
        public static List<ContingentDaysOrHoursDto> GetData()
        {
            return new List<ContingentDaysOrHoursDto>
            {
                new ContingentDaysOrHoursDto { DaysOrHours = 1, Name = Resx.Days },
                new ContingentDaysOrHoursDto { DaysOrHours = 0, Name = Resx.Hours }
            };
        }
    }
}
