/*
 * Carries one cell of an absence report grid: the text shown and two colour strings, all empty by
 * default.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class AbsenceReportDaysViewModel
    {
        public string BackgroundColor { get; set; } = string.Empty;
        public string ForegroundColor { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }
}
