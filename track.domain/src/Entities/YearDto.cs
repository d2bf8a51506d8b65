/*
 * Builds a run of consecutive years, each with its number as its display text.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    /// <summary>
    /// A range of years for combo boxes.
    /// </summary>
    public class YearDto
    {
        public int Year { get; set; }
        public string Name { get; set; }

        public static List<YearDto> GetData(int firstYear, int lastYear)
        {
            var list = new List<YearDto>();
            // Both bounds are inclusive, so GetData(2020, 2022) gives 2020, 2021 and 2022, while a
            // firstYear above lastYear gives an empty list.
            for (var year = firstYear; year <= lastYear; year++)
            {
                list.Add(new YearDto { Year = year, Name = year.ToString() });
            }

            return list;
        }
    }
}
