/*
 * Holds the vacations-by-group report that AbsenceReport.GetVacationByGroupReport builds. For each
 * chosen month there is one SelectedMonthViewModel and one totals row. Each employee gets one
 * VacationByGroupReportViewModel per month, with one VacationByGroupDayViewModel for each day of
 * that month. Rows are added month by month, so all the employees of one month come before the
 * next month.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// The vacations-by-group report: the months chosen, one row per employee and month, and one
    /// totals row per month.
    /// </summary>
    public class VacationByGroupReportResult
    {
        public List<SelectedMonthViewModel> SelectedMonths { get; set; } = new List<SelectedMonthViewModel>();
        public List<VacationByGroupReportViewModel> Rows { get; set; } = new List<VacationByGroupReportViewModel>();
        public List<VacationByGroupTotalsRowViewModel> Totals { get; set; } = new List<VacationByGroupTotalsRowViewModel>();
    }

    public class SelectedMonthViewModel
    {
        public int Month { get; set; }
        public int Year { get; set; }
    }

    public class VacationByGroupReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public int Month { get; set; }
        public int Year { get; set; }
        public List<VacationByGroupDayViewModel> Days { get; set; } = new List<VacationByGroupDayViewModel>();
    }

    public class VacationByGroupDayViewModel
    {
        /// <summary>
        /// Day runs from 1 to the length of the month. Value is "F" for a full day, "F1/2" for less
        /// and empty with no vacation. The report sets the colours to White and Black unless the
        /// day has a vacation.
        /// </summary>
        public int Day { get; set; }
        public string Value { get; set; } = string.Empty;
        public string BackColor { get; set; } = string.Empty;
        public string TextColor { get; set; } = string.Empty;
    }

    /// <summary>
    /// Per-day totals of one month; both arrays are indexed by day - 1.
    /// </summary>
    public class VacationByGroupTotalsRowViewModel
    {
        public int Month { get; set; }
        public int Year { get; set; }
        /// <summary>
        /// The arrays have 31 slots so any month fits, and a 30-day month leaves slot 30 at zero;
        /// e.g. a vacation weighing 0.5 approved on day 5 adds 0.5 to ApprovedByDay[4].
        /// </summary>
        public double[] ApprovedByDay { get; set; } = new double[31];
        public double[] NotApprovedByDay { get; set; } = new double[31];
    }
}
