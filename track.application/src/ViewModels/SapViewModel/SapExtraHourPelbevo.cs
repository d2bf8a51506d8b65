/*
 * Holds one extra-hour entry in the Pelbevo layout. It matches SapExtraHour except that it has
 * start and end times instead of a single Date.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels.SapViewModel
{
    public class SapExtraHourPelbevo
    {
        public string Code { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public string EndTime { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Quantity { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string StartDate { get; set; } = string.Empty;
        public string StartTime { get; set; } = string.Empty;
        /// <summary>
        /// employeeNumber is the only integer field, kept beside the text RhEmployeeNumber, and it
        /// is 0 until it is set.
        /// </summary>
        public int employeeNumber { get; set; }
    }
}
