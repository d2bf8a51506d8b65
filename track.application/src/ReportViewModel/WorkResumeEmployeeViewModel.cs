/*
 * Identifies one employee in a work summary by identifier, number, RhEmployeeNumber, name,
 * department and function.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class WorkResumeEmployeeViewModel
    {
        public string Department { get; set; } = string.Empty;
        public string Function { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }
}
