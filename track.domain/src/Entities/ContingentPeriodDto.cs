/*
 * Supplies the fixed choice list of contingent periods, pairing each period number with a
 * localized label taken from the Resx resources.
 */
using System;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace track.domain.Entities
{
    /// <summary>
    /// Contingent periods as the contingent calculation reads them: 1, 2, 3, 6 and 12 months, 6 the calendar year, 7 the whole validity.
    /// </summary>
    public class ContingentPeriodDto
    {
        public int Period { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Builds a new list on every call, in ascending Period order from 1 to 7. Callers may
        /// therefore change it freely, and the labels follow the resource culture current at the
        /// time of the call.
        /// </summary>
        public static List<ContingentPeriodDto> GetData()
        {
            // Periods 2 and 5 have no label of their own. Each is built from a count and the
            // localized word for month, giving text such as "2 " followed by that word.
            return new List<ContingentPeriodDto>
            {
                new ContingentPeriodDto { Period = 1, Name = Resx.Monthly },
                new ContingentPeriodDto { Period = 2, Name = "2 " + Resx.Month },
                new ContingentPeriodDto { Period = 3, Name = Resx.Quarterly },
                new ContingentPeriodDto { Period = 4, Name = Resx.Semester },
                new ContingentPeriodDto { Period = 5, Name = "12 " + Resx.Month },
                new ContingentPeriodDto { Period = 6, Name = Resx.Annual },
                new ContingentPeriodDto { Period = 7, Name = Resx.Period }
            };
        }
    }
}
