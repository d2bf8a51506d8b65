/*
 * Holds one scale change for the SAP export: the employee's HR number, a scale code and name, and
 * start and end dates, all as text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels.SapViewModel
{
    public class SapChangeScale
    {
        public string Code { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string StartDate { get; set; } = string.Empty;
    }
}
