/*
 * Holds one presence entry for the SAP export: the employee's HR number, a code and name, a single
 * Date, a BeginDate and EndDate, and start and end times. Its start date is named BeginDate, not
 * StartDate as in the other SAP rows.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels.SapViewModel
{
    public class SapPresence
    {
        public string BeginDate { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public string EndTime { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string StartTime { get; set; } = string.Empty;
    }
}
