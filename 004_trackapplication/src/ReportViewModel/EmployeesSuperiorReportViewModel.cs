using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class EmployeesSuperiorReportViewModel
    {
        public string NameSup { get; set; } = string.Empty;
        public int NumberSup { get; set; }
    }
}
