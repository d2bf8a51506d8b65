/*
 * Carries one preview row of the Prirerel export: the employee, department, section, date and
 * code, and the hours quantity as a decimal, so fractional quantities stay exact.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class PrirerelExportPreviewRowViewModel
    {
        public string Code { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string DepartmentName { get; set; } = string.Empty;
        public decimal HoursQuantity { get; set; }
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Section { get; set; } = string.Empty;
    }
}
