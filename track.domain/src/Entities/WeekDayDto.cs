using System;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace track.domain.Entities
{
    /// <summary>
    /// The days of the week as the pages store them (1 Sunday ... 7 Saturday, 8 holiday), e.g. in DaysToRepeat joined with ";".
    /// </summary>
    public class WeekDayDto
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public static List<WeekDayDto> GetData()
        {
            return new List<WeekDayDto>
            {
                new WeekDayDto { Id = 1, Name = Resx.Sunday },
                new WeekDayDto { Id = 2, Name = Resx.Monday },
                new WeekDayDto { Id = 3, Name = Resx.Tuesday },
                new WeekDayDto { Id = 4, Name = Resx.Wednesday },
                new WeekDayDto { Id = 5, Name = Resx.Thursday },
                new WeekDayDto { Id = 6, Name = Resx.Friday },
                new WeekDayDto { Id = 7, Name = Resx.Saturday }
            };
        }

        public static List<WeekDayDto> GetDataWithHoliday()
        {
            var list = GetData();
            list.Add(new WeekDayDto { Id = 8, Name = Resx.Holiday });
            return list;
        }

        /// <summary>The text of a drop-down with every day and the holiday selected.</summary>
        public static string GetDataStringWithHoliday()
        {
            var text = string.Empty;
            foreach (var day in GetDataWithHoliday())
            {
                text += day.Name + ";";
            }

            return text;
        }
    }
}
