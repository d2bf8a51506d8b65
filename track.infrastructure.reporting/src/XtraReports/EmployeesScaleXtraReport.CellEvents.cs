/*
 * Colors the cells of an employee scale report while it prints. Each day cell's text picks the
 * path: text matching a schedule abbreviation takes that schedule's colors; text starting with "H-
 * ", "F- " or "A- " gets a text color from the core logic; text with a "|" marker gets a red,
 * green or gray background. Empty day cells are colored by date: a date is built from the
 * start-date label and the day-number header, then checked for the current row's employee holidays
 * and for weekends. Name and number cells turn gray on rows whose first column is "0".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using track.resources;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesScaleXtraReport : XtraReport
    {
        #region events

        #region private

        private void PaintCells(XRTableCell cell)
        {
            var textCell = cell.Text;
            if (textCell != "")
            {
                var scheduleDisplayListFiltered = scheduleDisplayList?.Where(s => s.AbbreviationSchedule == textCell).ToList() ?? new List<ScheduleDisplayItem>();

                if (scheduleDisplayListFiltered.Count > 0)
                {
                    // Each matching entry overwrites the colors, so the last match in the list
                    // wins.
                    foreach (var scheduleDisplay in scheduleDisplayListFiltered)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(scheduleDisplay.Color ?? string.Empty);
                        cell.ForeColor = ColorTranslator.FromHtml(scheduleDisplay.TextColor ?? string.Empty);
                    }
                    // Returning here keeps the schedule colors from being replaced by the later
                    // checks.
                    return;
                }
                if (textCell.StartsWith("H- ") || textCell.StartsWith("F- ") || textCell.StartsWith("A- "))
                {
                    cell.ForeColor = _logic.Core.GetColorForCell(textCell, false);
                    return;
                }
                if (textCell.Contains("|"))
                {
                    // For example "8|RED" prints "8" on red. Any second part other than RED or
                    // GREEN, including an empty one, gives light gray.
                    var parts = textCell.Split('|');
                    // The marker is removed from the text, so a second paint of the same cell no
                    // longer takes this branch and keeps the color already set.
                    cell.Text = parts[0];
                    if (parts[1] == "RED")
                        cell.BackColor = Color.Red;
                    else if (parts[1] == "GREEN")
                        cell.BackColor = Color.Green;
                    else cell.BackColor = Color.LightGray;
                    return;
                }
                // Other non-empty text keeps whatever colors the cell already has.
                return;
            }
            // Colors are reset first because the same cell object is painted for every row, and
            // earlier colors would otherwise carry over.
            cell.BackColor = Color.Empty;
            cell.ForeColor = Color.Empty;
            // The day index comes from the cell name, e.g. "xrTableCellDayValue5" gives 5 and
            // reads header entry 4.
            var day = Convert.ToInt32(cell.Name.Replace("xrTableCellDayValue", ""));
            //ArrayList is not generic but we don't care. Cast Appropriately
            var daysValues = (XRTableCell)daysNumbers[day - 1];
            var date = DateTime.ParseExact(xrLabelStartDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
            var dateCell = new DateTime(date.Year, date.Month, Convert.ToInt32(daysValues.Text));
            
            // A day number earlier than the start date falls in the next month: start 20-01-yyyy
            // with header day 3 gives 03-01, which is moved to 03-02.
            if (dateCell < date)
                dateCell = dateCell.AddMonths(1);
            
            // Past the last data row, the weekday header text is used instead of the employee
            // data.
            if (dtResult.Rows.Count > CurrentRowIndex)
            {
                var numberEmployee = dtResult.Rows[CurrentRowIndex]["idEmployee"].ToString();

                // Rows with id "0" skip the holiday check but can still get the weekend color.
                if (numberEmployee != "0")
                {
                    var isHoliday = _logic.Core.VerifyHolidays(dateCell, numberEmployee);
                    if (isHoliday)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
                        return;
                    }
                }
                // Reached only when there is no holiday, so holidays take precedence over
                // weekends.
                if (dateCell.DayOfWeek == DayOfWeek.Saturday || dateCell.DayOfWeek == DayOfWeek.Sunday)
                {
                    cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                    return;
                }
            }
            else
            {
                var value = (XRTableCell)daysOfWeeks[day - 1];
                if (value.Text == Resources.Localization.Resx.Saturday3 || value.Text == Resources.Localization.Resx.Sunday3)
                {
                    cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                    cell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                }
            }
        }

        #endregion

        private void xrTableCellDayValue_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            PaintCells((XRTableCell)sender);
        }

        private void xrTableCellNumber_BeforePrint(object sender, CancelEventArgs e)
        {
            var decripcionCell = (DataRowView)GetCurrentRow();
            
        }

        private void xrTableCellDayValue_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCells((XRTableCell)sender);
        }

        private void xrTableCellName_BeforePrint(object sender, CancelEventArgs e)
        {
            var decripcionCell = (DataRowView)GetCurrentRow();
            // The number and name cells are shared across rows, so the else branch must clear the
            // gray or it would remain on later rows.
            if (decripcionCell.Row[0].ToString() == "0")
            {
                xrTableCellNumber.BackColor = Color.LightGray;
                xrTableCellNumber.ForeColor = Color.Black;
                xrTableCellName.BackColor = Color.LightGray;
                xrTableCellName.ForeColor = Color.Black;
            }
            else
            {
                xrTableCellNumber.BackColor = Color.Empty;
                xrTableCellNumber.ForeColor = Color.Empty;
                xrTableCellName.BackColor = Color.Empty;
                xrTableCellName.ForeColor = Color.Empty;
            }
        }
        #endregion  

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
