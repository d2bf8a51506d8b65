/*
 * Each time the report's main data source moves to a new row, the handler clears every total
 * control, filters two tables by the row's second column, and writes the matching totals. The
 * first table becomes the detail band's source. The first matching row of the second table
 * supplies the totals. Minute-based totals become hours:minutes text left-padded to five
 * characters, and second-based compensatory totals become hours:minutes:seconds with a rebuilt
 * sign for small negatives. Package-hour labels take their leading minus from the value itself.
 * Clearing runs before any total is written, and errors are logged per row instead of stopping the
 * report.
 */
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using track.application.Helpers;
using static track.infrastructure.logging.AppLog;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportEmployeesNightWork : XtraReport
    {
        /// <summary>
        /// Has no body, so detail-band row changes run nothing; the detail band's source is
        /// assigned by the main row handler below.
        /// </summary>
        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        { 
        }

        /// <summary>
        /// Runs once per main-report row and rebuilds both the detail lines and the totals for that
        /// row. Both tables are matched on their number column against the text of column index 1
        /// of the current row, so that column's text must equal the stored values exactly.
        /// </summary>
        private void XtraReportEmployeesNightWork_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            try
            {
                // Runs first so that a missing totals row, or a conversion that throws partway,
                // leaves blanks rather than the previous row's figures.
                ClearTotals();
                // The cast expects the data source to yield DataRowView items; any other type
                // throws and is logged by the catch below.
                DataRowView currentRow = (DataRowView)GetCurrentRow();
                // Example: a row whose second column holds 1042 gives the expression number =
                // '1042', compared as text.
                string filter = string.Format("number = '{0}'", currentRow[1].ToString());
                DataTable dv = DataTableHelper.FilterTable(result, filter);
                // Assigning the detail source here, per row, is what limits the detail band to the
                // current row's records from result.
                DetailReport.DataSource = dv;
                // Uses the same filter on the totals table; only the first matching row is read
                // below, so any further matches are ignored.
                DataTable dv2 = DataTableHelper.FilterTable(employeeDetails, filter);
                // If no totals row matches, every total cell and label stays empty.
                if (dv2 != null && dv2.Rows.Count > 0)
                {
                    // Stored values are whole minutes. Example: 125 gives TotalHours 2.083, cast
                    // to 2, and mm gives 05, so the text is 2:05. Hours do not wrap at 24, so 1500
                    // minutes gives 25:00.
                    TimeSpan ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalBreak"]));
                    xrTableCellTotalBreak.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    // Left-pads to five characters so that a single-digit hour gains a leading
                    // zero: 2:05 becomes 02:05, while 10:05 or 100:00 stay as they are.
                    while (xrTableCellTotalBreak.Text.Length < 5)
                    {
                        xrTableCellTotalBreak.Text = "0" + xrTableCellTotalBreak.Text;
                    }

                    // The same minutes-to-hours pattern, with the same padding, repeats for each
                    // minute-based total that follows.
                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalEffective"]));
                    xrTableCellTotalEffective.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalEffective.Text.Length < 5)
                    {
                        xrTableCellTotalEffective.Text = "0" + xrTableCellTotalEffective.Text;
                    }

                    // The meal total is shown as the stored value's own text, with no time
                    // conversion or padding.
                    xrTableCellTotalMeal.Text = dv2.Rows[0]["totalMeal"].ToString();

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalExtra"]));
                    xrTableCellTotalExtra.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalExtra.Text.Length < 5)
                    {
                        xrTableCellTotalExtra.Text = "0" + xrTableCellTotalExtra.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalExtraNight"]));
                    xrTableCellTotalExtraNight.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalExtraNight.Text.Length < 5)
                    {
                        xrTableCellTotalExtraNight.Text = "0" + xrTableCellTotalExtraNight.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalWeeklyComplementaryBreakUntil8h"]));
                    xrTableCellTotalWeeklyComplementaryBreakUntil8h.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalWeeklyComplementaryBreakUntil8h.Text.Length < 5)
                    {
                        xrTableCellTotalWeeklyComplementaryBreakUntil8h.Text = "0" + xrTableCellTotalWeeklyComplementaryBreakUntil8h.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalWeeklyComplementaryBreakAfter8h"]));
                    xrTableCellTotalWeeklyComplementaryBreakAfter8h.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalWeeklyComplementaryBreakAfter8h.Text.Length < 5)
                    {
                        xrTableCellTotalWeeklyComplementaryBreakAfter8h.Text = "0" + xrTableCellTotalWeeklyComplementaryBreakAfter8h.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalHolidayUntil8h"]));
                    xrTableCellTotalHolidayUntil8h.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalHolidayUntil8h.Text.Length < 5)
                    {
                        xrTableCellTotalHolidayUntil8h.Text = "0" + xrTableCellTotalHolidayUntil8h.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalHolidayAfter8h"]));
                    xrTableCellTotalHolidayAfter8h.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalHolidayAfter8h.Text.Length < 5)
                    {
                        xrTableCellTotalHolidayAfter8h.Text = "0" + xrTableCellTotalHolidayAfter8h.Text;
                    }

                    // Compensatory totals are stored in seconds rather than minutes and shown as
                    // hours:minutes:seconds. Example: 3930 seconds gives 1:05:30.
                    ts = TimeSpan.FromSeconds(Convert.ToInt32(dv2.Rows[0]["totalCompensatoryBreak"]));
                    xrTableCellTotalCompensatoryBreak.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours, ts);
                    // Custom TimeSpan formats print no sign, so the sign comes only from the cast
                    // hours. Negatives above minus ten hours are rebuilt with positive hours and a
                    // -0 prefix. Example: -7530 seconds first gives -2:05:30, then 2:05:30, and
                    // finally -02:05:30. For -1800 seconds the cast hours are 0, so the first
                    // text, 0:30:00, has no sign, and this branch restores it as -00:30:00. At
                    // minus ten hours or beyond, the first text is kept.
                    if (ts.TotalHours < 0 && ts.TotalHours > -10)
                    {
                        xrTableCellTotalCompensatoryBreak.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours*-1, ts);
                        xrTableCellTotalCompensatoryBreak.Text = "-0" + xrTableCellTotalCompensatoryBreak.Text;
                    }
                    while (xrTableCellTotalCompensatoryBreak.Text.Length < 5)
                    {
                        xrTableCellTotalCompensatoryBreak.Text = "0" + xrTableCellTotalCompensatoryBreak.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalWeeklyRequiredBreakUntil8h"]));
                    xrTableCellTotalWeeklyRequiredBreakUntil8h.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalWeeklyRequiredBreakUntil8h.Text.Length < 5)
                    {
                        xrTableCellTotalWeeklyRequiredBreakUntil8h.Text = "0" + xrTableCellTotalWeeklyRequiredBreakUntil8h.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalWeeklyRequiredBreakAfter8h"]));
                    xrTableCellTotalWeeklyRequiredBreakAfter8h.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalWeeklyRequiredBreakAfter8h.Text.Length < 5)
                    {
                        xrTableCellTotalWeeklyRequiredBreakAfter8h.Text = "0" + xrTableCellTotalWeeklyRequiredBreakAfter8h.Text;
                    }

                    // This positive package value feeds both the table cell and the month label
                    // below.
                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalPackageHoursPositive"]));
                    xrTableCellTotalPackageHoursPositive.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts);
                    while (xrTableCellTotalPackageHoursPositive.Text.Length < 5)
                    {
                        xrTableCellTotalPackageHoursPositive.Text = "0" + xrTableCellTotalPackageHoursPositive.Text;
                    }
                    // Reuses the same value with a fixed :00 seconds part. Example: 125 minutes
                    // gives 2:05:00.
                    xrLabelTotalPackageHoursMonth.Text = string.Format("{0}:{1:mm}:00", (int)ts.TotalHours, ts);
                    while (xrLabelTotalPackageHoursMonth.Text.Length < 5)
                    {
                        xrLabelTotalPackageHoursMonth.Text = "0" + xrLabelTotalPackageHoursMonth.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalPackageHoursNegative"]));
                    // The minus sign is stripped, so this cell shows only the magnitude: -125
                    // minutes gives -2:05, then 2:05, which is padded to 02:05.
                    xrTableCellTotalPackageHoursNegative.Text = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts).Replace("-","");
                    while (xrTableCellTotalPackageHoursNegative.Text.Length < 5)
                    {
                        xrTableCellTotalPackageHoursNegative.Text = "0" + xrTableCellTotalPackageHoursNegative.Text;
                    }
                    // The label instead puts the sign first and uses absolute hours. Example: -125
                    // minutes gives -2:05:00, and -30 minutes gives -0:30:00. Testing ts itself
                    // keeps the sign that the cast to whole hours would lose.
                    xrLabelTotalPackageHoursNegative.Text = (ts < TimeSpan.Zero ? "-" : "") + string.Format("{0}:{1:mm}:00", Math.Abs((int)ts.TotalHours), ts);
                    while (xrLabelTotalPackageHoursNegative.Text.Length < 5)
                    {
                        xrLabelTotalPackageHoursNegative.Text = "0" + xrLabelTotalPackageHoursNegative.Text;
                    }

                    // The earlier and overall package labels use the same signed pattern as the
                    // negative label, each from its own column.
                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalPackageHoursBefore"]));
                    xrLabelTotalPackageHoursBefore.Text = (ts < TimeSpan.Zero ? "-" : "") + string.Format("{0}:{1:mm}:00", Math.Abs((int)ts.TotalHours), ts);
                    while (xrLabelTotalPackageHoursBefore.Text.Length < 5)
                    {
                        xrLabelTotalPackageHoursBefore.Text = "0" + xrLabelTotalPackageHoursBefore.Text;
                    }

                    ts = TimeSpan.FromMinutes(Convert.ToInt32(dv2.Rows[0]["totalPackageHours"]));
                    xrLabelTotalPackageHours.Text = (ts < TimeSpan.Zero ? "-" : "") + string.Format("{0}:{1:mm}:00", Math.Abs((int)ts.TotalHours), ts);
                    while (xrLabelTotalPackageHours.Text.Length < 5)
                    {
                        xrLabelTotalPackageHours.Text = "0" + xrLabelTotalPackageHours.Text;
                    }

                    // Each compensatory label from here on repeats the seconds-based format and
                    // the small-negative handling shown for the table cell, each reading its own
                    // column.
                    ts = TimeSpan.FromSeconds(Convert.ToInt32(dv2.Rows[0]["totalCompensatoryBreakBefore"]));
                    xrLabelCompensatoryBreakBefore.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours, ts);
                    if (ts.TotalHours < 0 && ts.TotalHours > -10)
                    {
                        xrLabelCompensatoryBreakBefore.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours * -1, ts);
                        xrLabelCompensatoryBreakBefore.Text = "-0" + xrLabelCompensatoryBreakBefore.Text;
                    }
                    while (xrLabelCompensatoryBreakBefore.Text.Length < 5)
                    {
                        xrLabelCompensatoryBreakBefore.Text = "0" + xrLabelCompensatoryBreakBefore.Text;
                    }

                    // Reads the same column as the compensatory table cell and shows it again in
                    // the month label.
                    ts = TimeSpan.FromSeconds(Convert.ToInt32(dv2.Rows[0]["totalCompensatoryBreak"]));
                    xrLabelCompensatoryBreakMonth.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours, ts);
                    if (ts.TotalHours < 0 && ts.TotalHours > -10)
                    {
                        xrLabelCompensatoryBreakMonth.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours * -1, ts);
                        xrLabelCompensatoryBreakMonth.Text = "-0" + xrLabelCompensatoryBreakMonth.Text;
                    }
                    while (xrLabelCompensatoryBreakMonth.Text.Length < 5)
                    {
                        xrLabelCompensatoryBreakMonth.Text = "0" + xrLabelCompensatoryBreakMonth.Text;
                    }

                    ts = TimeSpan.FromSeconds(Convert.ToInt32(dv2.Rows[0]["totalCompensatoryBreakAvailable"]));
                    xrLabelCompensatoryBreakAvailable.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours, ts);
                    if (ts.TotalHours < 0 && ts.TotalHours > -10)
                    {
                        xrLabelCompensatoryBreakAvailable.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours * -1, ts);
                        xrLabelCompensatoryBreakAvailable.Text = "-0" + xrLabelCompensatoryBreakAvailable.Text;
                    }
                    while (xrLabelCompensatoryBreakAvailable.Text.Length < 5)
                    {
                        xrLabelCompensatoryBreakAvailable.Text = "0" + xrLabelCompensatoryBreakAvailable.Text;
                    }

                    ts = TimeSpan.FromSeconds(Convert.ToInt32(dv2.Rows[0]["totalcompensatoryBreakManual"]));
                    xrLabelCompensatoryBreakManual.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours, ts);
                    if (ts.TotalHours < 0 && ts.TotalHours > -10)
                    {
                        xrLabelCompensatoryBreakManual.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours * -1, ts);
                        xrLabelCompensatoryBreakManual.Text = "-0" + xrLabelCompensatoryBreakManual.Text;
                    }
                    while (xrLabelCompensatoryBreakManual.Text.Length < 5)
                    {
                        xrLabelCompensatoryBreakManual.Text = "0" + xrLabelCompensatoryBreakManual.Text;
                    }

                    ts = TimeSpan.FromSeconds(Convert.ToInt32(dv2.Rows[0]["totalCompensatoryBreakFinal"]));
                    xrLabelCompensatoryBreakFinal.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours, ts);
                    if (ts.TotalHours < 0 && ts.TotalHours > -10)
                    {
                        xrLabelCompensatoryBreakFinal.Text = string.Format("{0}:{1:mm}:{1:ss}", (int)ts.TotalHours * -1, ts);
                        xrLabelCompensatoryBreakFinal.Text = "-0" + xrLabelCompensatoryBreakFinal.Text;
                    }
                    while (xrLabelCompensatoryBreakFinal.Text.Length < 5)
                    {
                        xrLabelCompensatoryBreakFinal.Text = "0" + xrLabelCompensatoryBreakFinal.Text;
                    }
                }
            }
            catch (Exception err)
            {
                // A null or DBNull value makes Convert.ToInt32 throw, so later cells in the row
                // stay empty. The error is logged and the report goes on to the next row.
                Log.Error(LogCategory.RESX00016, err);
            }
        }

        /// <summary>
        /// Empties every cell and label that the row handler writes, so each row starts blank, and
        /// the totals stay blank when no totals row matches.
        /// </summary>
        private void ClearTotals()
        {
            xrTableCellTotalBreak.Text = string.Empty;
            xrTableCellTotalEffective.Text = string.Empty;
            xrTableCellTotalMeal.Text = string.Empty;
            xrTableCellTotalExtra.Text = string.Empty;
            xrTableCellTotalExtraNight.Text = string.Empty;
            xrTableCellTotalWeeklyComplementaryBreakUntil8h.Text = string.Empty;
            xrTableCellTotalWeeklyComplementaryBreakAfter8h.Text = string.Empty;
            xrTableCellTotalHolidayUntil8h.Text = string.Empty;
            xrTableCellTotalHolidayAfter8h.Text = string.Empty;
            xrTableCellTotalCompensatoryBreak.Text = string.Empty;
            xrTableCellTotalWeeklyRequiredBreakUntil8h.Text = string.Empty;
            xrTableCellTotalWeeklyRequiredBreakAfter8h.Text = string.Empty;
            xrTableCellTotalPackageHoursPositive.Text = string.Empty;
            xrLabelTotalPackageHoursMonth.Text = string.Empty;
            xrTableCellTotalPackageHoursNegative.Text = string.Empty;
            xrLabelTotalPackageHoursNegative.Text = string.Empty;
            xrLabelTotalPackageHoursBefore.Text = string.Empty;
            xrLabelTotalPackageHours.Text = string.Empty;
            xrLabelCompensatoryBreakBefore.Text = string.Empty;
            xrLabelCompensatoryBreakMonth.Text = string.Empty;
            xrLabelCompensatoryBreakAvailable.Text = string.Empty;
            xrLabelCompensatoryBreakManual.Text = string.Empty;
            xrLabelCompensatoryBreakFinal.Text = string.Empty;
        }

        /// <summary>
        /// Releases the components container only on an explicit dispose, not from a finalizer, and
        /// then lets the base report free its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
