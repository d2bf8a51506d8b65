/*
 * Holds one employee's totals for a work summary as texts: the Expected, Efective and Extra time,
 * the extra hours split into 1, 2, holiday and Sunday, and the late, unjustified and nocturnal
 * totals. The employee's number, name, department and function sit beside them.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class WorkResumeTotalViewModel
    {
        public string Department { get; set; } = string.Empty;
        public string Efective { get; set; } = string.Empty;
        public string Expected { get; set; } = string.Empty;
        public string Extra { get; set; } = string.Empty;
        public string Function { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string TotalExtraHours1 { get; set; } = string.Empty;
        public string TotalExtraHours2 { get; set; } = string.Empty;
        public string TotalExtraHoursHoliday { get; set; } = string.Empty;
        public string TotalExtraHoursSunday { get; set; } = string.Empty;
        public string TotalInjustified { get; set; } = string.Empty;
        public string TotalLate { get; set; } = string.Empty;
        public string TotalNocturnal { get; set; } = string.Empty;
    }
}
