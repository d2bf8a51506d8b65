/*
 * Fills a 37-column day grid of a year-schedule report. On each data row change it blanks the day
 * and value cells, then writes the row's days from the column returned by GetStartColumnForMonth.
 * A second path caches 37 cells of an upper table row and writes a month's day numbers into them,
 * tinting weekends with configured colors; EnsureDayNumbersRow must run before
 * FillDayNumbersForMonth, which otherwise does nothing. Helpers map weekday numbers to localized
 * short names and turn numeric month text into a name at print time.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System;
using System.Drawing;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesYearSchedulesXtraReport : XtraReport
    {
        /// <summary>
        /// A current row that is missing or not an employee schedule row returns early and leaves
        /// the cells as they were.
        /// </summary>
        private void EmployeesYearSchedulesXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            ScheduleByYearReportEmployeeViewModel currentRow = GetCurrentRow() as ScheduleByYearReportEmployeeViewModel;
            if(currentRow == null)
            {
                return;
            }

            int monthNumber = currentRow.Month;
            // Cells are named with suffixes 1 through 37, so a start column above 37 writes no
            // days at all.
            int startCol = GetStartColumnForMonth(year, monthNumber);
            int daysInMonth = DateTime.DaysInMonth(year, monthNumber);
            // 37 columns hold a 31-day month shifted right by up to six columns.
            int totalCells = 37;
            // For February 2023 (28 days) with 31 day entries, only 28 are written; a row with
            // fewer entries than the month's days stops early.
            int actualDays = Math.Min(daysInMonth, currentRow.Days.Count);

            // Blank out every value cell, then fill in the month's days.
            for(int c = 1; c <= totalCells; c++)
            {
                // FindControl searches nested controls by name; a cell that isn't found is skipped
                // by the null checks below.
                XRTableCell cellDay = FindControl(string.Format("xrTableCellDay{0}", c), true) as XRTableCell;
                XRTableCell cell = FindControl(string.Format("xrTableCellDayValue{0}", c), true) as XRTableCell;
                if(cellDay != null)
                {
                    cellDay.Text = string.Empty;
                    cellDay.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    cellDay.ForeColor = Color.Black;
                }

                if(cell != null)
                {
                    cell.Text = string.Empty;
                    cell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    cell.ForeColor = Color.Black;
                }
            }

            int col = startCol;
            // The loop ends when the days run out or column 37 is passed; for example, start
            // column 7 with 31 days fills columns 7 through 37 exactly.
            for(int i = 0; i < actualDays && col <= totalCells; i++, col++)
            {
                ScheduleByYearReportDaysViewModel day = currentRow.Days[i];
                XRTableCell cellDay = FindControl(string.Format("xrTableCellDay{0}", col), true) as XRTableCell;
                XRTableCell cell = FindControl(string.Format("xrTableCellDayValue{0}", col), true) as XRTableCell;
                if(cellDay != null)
                {
                    cellDay.Text = day.Value;
                    // FromHtml takes HTML color strings such as "#RRGGBB" or color names; this
                    // handler has no catch, so a string it cannot parse throws out of the row
                    // change.
                    cellDay.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                    cellDay.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                }

                if(cell != null)
                {
                    cell.Text = day.Day.ToString();
                    cell.BackColor = Color.FromArgb(242, 242, 242); // light gray day-number cell
                    cell.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Builds the cache once from the first 37 cells of xrTableRowValuesUp, centering their
        /// text; later calls return early, a row with fewer cells leaves the cache unset, and
        /// errors are logged rather than thrown.
        /// </summary>
        private void EnsureDayNumbersRow()
        {
            try
            {
                if(dayNumberCells != null && dayNumberCells.Length == 37)
                {
                    return;
                }

                if(xrTableRowValuesUp != null && xrTableRowValuesUp.Cells != null && xrTableRowValuesUp.Cells.Count >= 37)
                {
                    dayNumberCells = new XRTableCell[37];
                    for(int i = 0; i < 37; i++)
                    {
                        dayNumberCells[i] = xrTableRowValuesUp.Cells[i];
                        dayNumberCells[i].TextAlignment = TextAlignment.MiddleCenter;
                    }
                }
            }
            catch(Exception ex)
            {
                AppLog.Log.Error("EnsureDayNumbersRow: " + ex.Message, ex);
            }
        }

        private void FillDayNumbersForMonth(int monthNumber)
        {
            if(dayNumberCells == null || dayNumberCells.Length != 37)
            {
                return;
            }

            DateTime yearStart = new DateTime(year, 1, 1);
            DateTime monthStart = new DateTime(year, monthNumber, 1);
            int daysInMonth = DateTime.DaysInMonth(year, monthNumber);

            // The offset counts days from January 1, not the weekday of the month start: March in
            // a non-leap year has 59 days before it, 59 % 7 = 3, so March 1 lands in index 3.
            int daysBeforeMonthStart = (int)(monthStart - yearStart).TotalDays; // 0 for Jan 1
            int startOffset = daysBeforeMonthStart % 7;

            if(startOffset < 0)
            {
                startOffset += 7;
            }

            Color bg = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
            Color fg = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
            Color cellBack = Color.FromArgb(242, 242, 242);
            Color blank = _logic.Parameters.ParametersDto.DefaultBlankColor;

            // Every cell is cleared first so numbers and weekend colors from a longer earlier
            // month don't remain.
            for(int i = 0; i < 37; i++)
            {
                dayNumberCells[i].Text = string.Empty;
                dayNumberCells[i].BackColor = blank;
                dayNumberCells[i].ForeColor = Color.Black;
            }

            int col = startOffset;
            // The largest offset is 6, and 6 + 31 = 37, so the col < 37 guard only stops writes
            // outside the array.
            for(int d = 1; d <= daysInMonth && col < 37; d++, col++)
            {
                XRTableCell cell = dayNumberCells[col];
                cell.Text = d.ToString();
                DateTime thisDate = new DateTime(year, monthNumber, d);
                // Weekends are chosen from the real calendar date, independent of the column
                // offset used above.
                if(thisDate.DayOfWeek == DayOfWeek.Saturday || thisDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    cell.BackColor = bg;
                    cell.ForeColor = fg;
                }
                else
                {
                    cell.BackColor = cellBack;
                    cell.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Numbers 1 to 7 start at Sunday, one above the DayOfWeek enum where Sunday is 0; any
        /// other value returns an empty string.
        /// </summary>
        private string getTextOfWeekDay(int dayWeek)
        {
            string resul = "";
            switch(dayWeek)
            {
                case 1:
                    resul = Resx.Sunday3;
                    break;
                case 2:
                    resul = Resx.Monday3;
                    break;
                case 3:
                    resul = Resx.Tuesday3;
                    break;
                case 4:
                    resul = Resx.Wednesday3;
                    break;
                case 5:
                    resul = Resx.Thursday3;
                    break;
                case 6:
                    resul = Resx.Friday3;
                    break;
                case 7:
                    resul = Resx.Saturday3;
                    break;
            }

            return resul;
        }

        private void xrTableCellMonth_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            try
            {
                // Text holding 1 to 12 is replaced by the month name at index value minus one;
                // non-numeric or out-of-range text throws, the exception is swallowed, and the
                // text prints unchanged.
                xrTableCellMonth.Text = months[Convert.ToInt16(xrTableCellMonth.Text) - 1].ToString();
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is released only on an explicit Dispose, not from
            // a finalizer.
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
