using System;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace track.domain.Entities
{
    /// <summary>
    /// How a contingent value is computed (the cases of the contingent calculation): 1 a fixed value, 2 Sunday hours, 3 extra hours on weekdays and holidays, 4 extra hours, 5 from the previous month, 6 from the cost centres.
    /// </summary>
    public class ContingentCalcValuesDto
    {
        public int CalcValues { get; set; }
        public string Name { get; set; }

        public static List<ContingentCalcValuesDto> GetData()
        {
            return new List<ContingentCalcValuesDto>
            {
                new ContingentCalcValuesDto { CalcValues = 1, Name = Resx.Fixed },
                new ContingentCalcValuesDto { CalcValues = 2, Name = Resx.Sunday + " - " + Resx.Hours },
                new ContingentCalcValuesDto { CalcValues = 3, Name = Resx.ExtraHoursWeekdays },
                new ContingentCalcValuesDto { CalcValues = 4, Name = Resx.ExtraHours },
                new ContingentCalcValuesDto { CalcValues = 5, Name = Resx.Month + " -1" },
                new ContingentCalcValuesDto { CalcValues = 6, Name = Resx.CostCenter }
            };
        }
    }
}
