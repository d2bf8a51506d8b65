/*
 * Builds the Monday-to-Sunday weeks overlapping one month, each with a running id from 1, exact
 * start and end times and a dd-MM-yyyy label.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    /// <summary>
    /// The weeks (Monday to Sunday) that touch a month, for the week pickers of the pages.
    /// </summary>
    public class WeekDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public static List<WeekDto> GetData(int year, int month)
        {
            var list = new List<WeekDto>();
            var first = new DateTime(year, month, 1);
            var last = first.AddMonths(1).AddDays(-1);
            // Steps back to the Monday on or before the first: Sunday gives (0 + 6) % 7 = 6 days
            // back, Monday 0, Wednesday 2.
            var start = first.AddDays(-(((int)first.DayOfWeek + 6) % 7));
            for (var id = 1; start <= last; id++, start = start.AddDays(7))
            {
                // One second before the next Monday, so each week ends on Sunday at 23:59:59.
                var end = start.AddDays(7).AddSeconds(-1);
                list.Add(new WeekDto { Id = id, StartDate = start, EndDate = end, Name = start.ToString("dd-MM-yyyy") + " - " + end.ToString("dd-MM-yyyy") });
            }

            return list;
        }
    }
}
