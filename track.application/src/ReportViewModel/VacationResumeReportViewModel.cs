/*
 * Holds one employee's yearly vacation account as text, filled by
 * AbsenceReport.GetVacationResumeReport. Expected, Older, Total, Approved, Enjoyed, AbsencesYear,
 * AbsencesNextYear and Balance are day counts written with up to two decimals in the current
 * culture.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class VacationResumeReportViewModel
    {
        public string AbsencesNextYear { get; set; } = string.Empty;
        public string AbsencesYear { get; set; } = string.Empty;
        public string Approved { get; set; } = string.Empty;
        public string Balance { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string Enjoyed { get; set; } = string.Empty;
        public string Expected { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Older { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Total { get; set; } = string.Empty;
    }
}
