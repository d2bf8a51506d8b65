/*
 * Builds the twelve months as pairs of a month number and a localized name.
 */
using System;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace track.domain.Entities
{
    /// <summary>
    /// The months of the year for lists and combo boxes.
    /// </summary>
    public class MonthDto
    {
        public int Month { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Each call builds a new list of twelve entries from the Resx month names.
        /// </summary>
        public static List<MonthDto> GetData()
        {
            // Names are in calendar order, so index i becomes month i + 1. For example, index 0
            // gives January as 1 and index 11 gives December as 12.
            var names = new[] { Resx.January, Resx.February, Resx.March, Resx.April, Resx.May, Resx.June, Resx.July, Resx.August, Resx.September, Resx.October, Resx.November, Resx.December };
            var list = new List<MonthDto>();
            for (var i = 0; i < names.Length; i++)
            {
                list.Add(new MonthDto { Month = i + 1, Name = names[i] });
            }

            return list;
        }
    }
}
