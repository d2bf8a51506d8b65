/*
 * Builds a DevExpress report that lays out one column per day over a date range of up to 31 days
 * and fills each data row with per-day values and colours. The constructor creates the designer
 * controls, applies localized captions and collects the 31 day-number, weekday and value cells
 * into ordered lists. AddData must then be called: it writes day numbers and weekday names into
 * the two header rows, colours every day column as in-range, weekend or unused, and sets the list
 * of row models as the data source. As the report moves through that list, the row handler copies
 * each model's day values and colours into the value cells. Colours, the logo, the user name and
 * the choice of number column all come from the logic context passed to the constructor.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesWorkHoursXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies report settings, logo bytes and the current user. The constructor reads it as
        /// soon as it is assigned, and AddData reads it again, so it must not be null.
        /// </summary>
        private readonly ILogicContext _logic;

        /// <summary>
        /// Three ordered cell lists filled by LoadInitialData, 31 entries each, where index i holds
        /// the cell for day i + 1. The row handler reads daysOfWeeks by that same index to borrow a
        /// column's colour.
        /// </summary>
        private readonly ArrayList daysNumbers = new ArrayList();
        private readonly ArrayList daysOfWeeks = new ArrayList();
        private readonly ArrayList daysValues = new ArrayList();

        /// <summary>
        /// Designer-created container, bands and controls. The Day, DayWeek and DayValue cells are
        /// numbered 1 to 31, and the lists above and the name lookup in the row handler both rely
        /// on that numbering.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDay6;
        private XRTableCell xrTableCellDay7;
        private XRTableCell xrTableCellDay8;
        private XRTableCell xrTableCellDay16;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
        private XRTableCell xrTableCellDay9;
        private XRTableCell xrTableCellDay10;
        private XRTableCell xrTableCellDay11;
        private XRTableCell xrTableCellDay12;
        private XRTableCell xrTableCellDay13;
        private XRTableCell xrTableCellDay14;
        private XRTableCell xrTableCellDay15;
        private XRTableCell xrTableCellDay17;
        private XRTableCell xrTableCellDay18;
        private XRTableCell xrTableCellDay19;
        private XRTableCell xrTableCellDay20;
        private XRTableCell xrTableCellDay21;
        private XRTableCell xrTableCellDay22;
        private XRTableCell xrTableCellDay23;
        private XRTableCell xrTableCellDay24;
        private XRTableCell xrTableCellDay25;
        private XRTableCell xrTableCellDay26;
        private XRTableCell xrTableCellDay27;
        private XRTableCell xrTableCellDay31;
        private XRTableCell xrTableCell199;
        private XRTableCell xrTableCellDayWeek9;
        private XRTableCell xrTableCellDayWeek10;
        private XRTableCell xrTableCellDayWeek11;
        private XRTableCell xrTableCellDayWeek12;
        private XRTableCell xrTableCellDayWeek13;
        private XRTableCell xrTableCellDayWeek14;
        private XRTableCell xrTableCellDayWeek15;
        private XRTableCell xrTableCellDayWeek17;
        private XRTableCell xrTableCellDayWeek18;
        private XRTableCell xrTableCellDayWeek19;
        private XRTableCell xrTableCellDayWeek20;
        private XRTableCell xrTableCellDayWeek21;
        private XRTableCell xrTableCellDayWeek22;
        private XRTableCell xrTableCellDayWeek23;
        private XRTableCell xrTableCellDayWeek24;
        private XRTableCell xrTableCellDayWeek25;
        private XRTableCell xrTableCellDayWeek26;
        private XRTableCell xrTableCellDayWeek27;
        private XRTableCell xrTableCellDayWeek28;
        private XRTableCell xrTableCellDayWeek29;
        private XRTableCell xrTableCellDayWeek30;
        private XRTableCell xrTableCellDayWeek31;
        private XRTableCell xrTableCell201;
        private XRTableCell xrTableCell203;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue9;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue13;
        private XRTableCell xrTableCellDayValue14;
        private XRTableCell xrTableCellDayValue15;
        private XRTableCell xrTableCellDayValue16;
        private XRTableCell xrTableCellDayValue17;
        private XRTableCell xrTableCellDayValue18;
        private XRTableCell xrTableCellDayValue19;
        private XRTableCell xrTableCellDayValue20;
        private XRTableCell xrTableCellDayValue21;
        private XRTableCell xrTableCellDayValue22;
        private XRTableCell xrTableCellDayValue23;
        private XRTableCell xrTableCellDayValue24;
        private XRTableCell xrTableCellDayValue25;
        private XRTableCell xrTableCellDayValue26;
        private XRTableCell xrTableCellDayValue27;
        private XRTableCell xrTableCellDayValue28;
        private XRTableCell xrTableCellDayValue29;
        private XRTableCell xrTableCellDayValue30;
        private XRTableCell xrTableCellDayValue31;
        private XRTableCell xrTableCellTotalVacancies;
        private XRTableCell xrTableCellTotalInjustAbsences;
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel7;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel8;
        private XRLabel xrLabel6;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel5;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabelYear;
        private XRLabel xrLabel12;
        private XRLabel xrLabelMonth;

        /// <summary>
        /// The order of the first three calls matters: InitializeComponent creates the cells, and
        /// until it runs the cell fields are still null. Without it first, captions would fail and
        /// the lists would hold nulls.
        /// </summary>
        public EmployeesWorkHoursXtraReport(ILogicContext logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            LoadInitialData();
            _logic = logic;

            // With this setting on, the number cell holds the bracketed rhEmployeeNumber field
            // reference, so each data row shows that value in place of the cell's designed
            // content.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Assigns localized text to labels and header cells. It only sets Text and Format values,
        /// so calling it again overwrites the same captions with whatever the resources return at
        /// that moment.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report; // XRLabel
            xrLabel_DateHour.Text = Resx.DateHour; // XRLabel
            xrLabel5.Text = Resx.User + ":"; // XRLabel
            // The resource is used as the page-info format string rather than as plain text.
            xrPageInfo.Format = Resx.Page0Of1; // XRPageInfo
            xrLabelReportTitle.Text = Resx.ReportWorkingDays; // XRLabel
            xrTableCell75.Text = Resx.Name + ":"; // XRTableCell
            xrTableCell199.Text = Resx.TotalHours; // XRTableCell
            xrTableCell201.Text = Resx.Expected; // XRTableCell
            xrTableCell203.Text = Resx.Effective; // XRTableCell
            xrLabel2.Text = Resx.Subtitle + ":"; // XRLabel
            xrLabel7.Text = "- " + Resx.WorkingDays; // XRLabel
            xrLabel8.Text = "- " + Resx.DaysExtra; // XRLabel
        }
        /// <summary>
        /// Puts the Day, DayWeek and DayValue cells into their lists in day order 1 to 31, whatever
        /// their order in the designer fields. A cell added out of order would make the row handler
        /// copy a colour from the wrong column.
        /// </summary>
        private void LoadInitialData()
        {
            daysNumbers.Add(xrTableCellDay1);
            daysNumbers.Add(xrTableCellDay2);
            daysNumbers.Add(xrTableCellDay3);
            daysNumbers.Add(xrTableCellDay4);
            daysNumbers.Add(xrTableCellDay5);
            daysNumbers.Add(xrTableCellDay6);
            daysNumbers.Add(xrTableCellDay7);
            daysNumbers.Add(xrTableCellDay8);
            daysNumbers.Add(xrTableCellDay9);
            daysNumbers.Add(xrTableCellDay10);
            daysNumbers.Add(xrTableCellDay11);
            daysNumbers.Add(xrTableCellDay12);
            daysNumbers.Add(xrTableCellDay13);
            daysNumbers.Add(xrTableCellDay14);
            daysNumbers.Add(xrTableCellDay15);
            daysNumbers.Add(xrTableCellDay16);
            daysNumbers.Add(xrTableCellDay17);
            daysNumbers.Add(xrTableCellDay18);
            daysNumbers.Add(xrTableCellDay19);
            daysNumbers.Add(xrTableCellDay20);
            daysNumbers.Add(xrTableCellDay21);
            daysNumbers.Add(xrTableCellDay22);
            daysNumbers.Add(xrTableCellDay23);
            daysNumbers.Add(xrTableCellDay24);
            daysNumbers.Add(xrTableCellDay25);
            daysNumbers.Add(xrTableCellDay26);
            daysNumbers.Add(xrTableCellDay27);
            daysNumbers.Add(xrTableCellDay28);
            daysNumbers.Add(xrTableCellDay29);
            daysNumbers.Add(xrTableCellDay30);
            daysNumbers.Add(xrTableCellDay31);

            daysOfWeeks.Add(xrTableCellDayWeek1);
            daysOfWeeks.Add(xrTableCellDayWeek2);
            daysOfWeeks.Add(xrTableCellDayWeek3);
            daysOfWeeks.Add(xrTableCellDayWeek4);
            daysOfWeeks.Add(xrTableCellDayWeek5);
            daysOfWeeks.Add(xrTableCellDayWeek6);
            daysOfWeeks.Add(xrTableCellDayWeek7);
            daysOfWeeks.Add(xrTableCellDayWeek8);
            daysOfWeeks.Add(xrTableCellDayWeek9);
            daysOfWeeks.Add(xrTableCellDayWeek10);
            daysOfWeeks.Add(xrTableCellDayWeek11);
            daysOfWeeks.Add(xrTableCellDayWeek12);
            daysOfWeeks.Add(xrTableCellDayWeek13);
            daysOfWeeks.Add(xrTableCellDayWeek14);
            daysOfWeeks.Add(xrTableCellDayWeek15);
            daysOfWeeks.Add(xrTableCellDayWeek16);
            daysOfWeeks.Add(xrTableCellDayWeek17);
            daysOfWeeks.Add(xrTableCellDayWeek18);
            daysOfWeeks.Add(xrTableCellDayWeek19);
            daysOfWeeks.Add(xrTableCellDayWeek20);
            daysOfWeeks.Add(xrTableCellDayWeek21);
            daysOfWeeks.Add(xrTableCellDayWeek22);
            daysOfWeeks.Add(xrTableCellDayWeek23);
            daysOfWeeks.Add(xrTableCellDayWeek24);
            daysOfWeeks.Add(xrTableCellDayWeek25);
            daysOfWeeks.Add(xrTableCellDayWeek26);
            daysOfWeeks.Add(xrTableCellDayWeek27);
            daysOfWeeks.Add(xrTableCellDayWeek28);
            daysOfWeeks.Add(xrTableCellDayWeek29);
            daysOfWeeks.Add(xrTableCellDayWeek30);
            daysOfWeeks.Add(xrTableCellDayWeek31);

            daysValues.Add(xrTableCellDayValue1);
            daysValues.Add(xrTableCellDayValue2);
            daysValues.Add(xrTableCellDayValue3);
            daysValues.Add(xrTableCellDayValue4);
            daysValues.Add(xrTableCellDayValue5);
            daysValues.Add(xrTableCellDayValue6);
            daysValues.Add(xrTableCellDayValue7);
            daysValues.Add(xrTableCellDayValue8);
            daysValues.Add(xrTableCellDayValue9);
            daysValues.Add(xrTableCellDayValue10);
            daysValues.Add(xrTableCellDayValue11);
            daysValues.Add(xrTableCellDayValue12);
            daysValues.Add(xrTableCellDayValue13);
            daysValues.Add(xrTableCellDayValue14);
            daysValues.Add(xrTableCellDayValue15);
            daysValues.Add(xrTableCellDayValue16);
            daysValues.Add(xrTableCellDayValue17);
            daysValues.Add(xrTableCellDayValue18);
            daysValues.Add(xrTableCellDayValue19);
            daysValues.Add(xrTableCellDayValue20);
            daysValues.Add(xrTableCellDayValue21);
            daysValues.Add(xrTableCellDayValue22);
            daysValues.Add(xrTableCellDayValue23);
            daysValues.Add(xrTableCellDayValue24);
            daysValues.Add(xrTableCellDayValue25);
            daysValues.Add(xrTableCellDayValue26);
            daysValues.Add(xrTableCellDayValue27);
            daysValues.Add(xrTableCellDayValue28);
            daysValues.Add(xrTableCellDayValue29);
            daysValues.Add(xrTableCellDayValue30);
            daysValues.Add(xrTableCellDayValue31);
        }

        /// <summary>
        /// Sets up the header for the inclusive range startDate to stopDate, then binds data. It
        /// depends on the constructor having assigned _logic and on the header and value rows
        /// sharing one column layout, because all three rows are indexed with the cell count of
        /// xrTableRow6.
        /// </summary>
        public void AddData(List<track.application.ReportViewModel.DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // The logo is loaded when brandConfig is true or when non-empty logo bytes are
            // present. Otherwise the picture box keeps its designed image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // EmployeeDetails and its User must be non-null, because Username is read directly.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Both labels show a full dd-MM-yyyy date: xrLabelMonth shows the start and
            // xrLabelYear shows the stop.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // First every day column, from index 2 up to but not including the last cell, gets the
            // blank colour in both header rows and the value row. The date loop below then
            // recolours only the columns it fills, so columns beyond the range stay blank.
            for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            // day counts the columns written so far. currentIndex ends as the last column written,
            // and the clearing loop below starts right after it.
            int day = 0;
            int currentIndex = 0;
            // The range includes both ends and is capped at 31 days. For example, a 10-day range
            // fills columns 2 to 11 and leaves currentIndex at 11. A 45-day range stops after 31
            // days, at column 32. When stopDate is before startDate, nothing is written.
            for (DateTime d = startDate; d <= stopDate && day < 31; d = d.AddDays(1))
            {
                int currentCellIndex = day + 2;
                // Stops early if the header row has fewer cells than the range needs, so indexing
                // never goes past the row.
                if (currentCellIndex >= xrTableRow6.Cells.Count)
                    break;

                xrTableRow6.Cells[currentCellIndex].Text = d.Day.ToString();
                // WhiteSmoke marks a column as inside the range. The weekend cases below overwrite
                // it with the weekend colour.
                xrTableRow6.Cells[currentCellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[currentCellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[currentCellIndex].BackColor = Color.WhiteSmoke;

                // All seven weekdays are handled, so every in-range column gets a weekday label.
                // Only Saturday and Sunday also change colour.
                switch (d.DayOfWeek)
                {
                    case DayOfWeek.Monday: xrTableRow7.Cells[currentCellIndex].Text = Resx.Monday3; break;
                    case DayOfWeek.Tuesday: xrTableRow7.Cells[currentCellIndex].Text = Resx.Tuesday3; break;
                    case DayOfWeek.Wednesday: xrTableRow7.Cells[currentCellIndex].Text = Resx.Wednesday3; break;
                    case DayOfWeek.Thursday: xrTableRow7.Cells[currentCellIndex].Text = Resx.Thursday3; break;
                    case DayOfWeek.Friday: xrTableRow7.Cells[currentCellIndex].Text = Resx.Friday3; break;
                    case DayOfWeek.Saturday:
                        // WeekendsBackColor is an HTML-style colour string, parsed again for each
                        // weekend cell in each of the three rows.
                        xrTableRow6.Cells[currentCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[currentCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[currentCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[currentCellIndex].Text = Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[currentCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[currentCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[currentCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[currentCellIndex].Text = Resx.Sunday3;
                        break;
                }
                day++;
                currentIndex = currentCellIndex;
            }

            // Clears the day-number and weekday text of columns after the last one written, again
            // stopping before the final cell. With the 10-day example this clears from column 12
            // onward. The value row is left alone because the row handler sets its text.
            for (int i = currentIndex + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }

            // Assigned last so the header is complete before any rows are bound. Each element of
            // data becomes one report row passed to the row handler.
            DataSource = data;
        }

        /// <summary>
        /// Runs per data-source row. It writes that row's day values into the shared value cells
        /// before the row is rendered.
        /// </summary>
        private void EmployeesWorkHoursXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // GetCurrentRow returns the row the report is positioned on. Because of the as cast, a
            // row of any other type becomes null and is skipped without changes.
            var model = GetCurrentRow() as track.application.ReportViewModel.DaysHoursReportViewModel;
            if (model == null) return;

            // Writes at most 31 days. Days beyond the model's count are not visited for this row.
            for (int i = 0; i < model.Days.Count && i < 31; i++)
            {
                var day = model.Days[i];
                // Looks the cell up by name, searching nested controls, so day index i maps to
                // xrTableCellDayValue{i + 1}. If no cell matches the name, that day is skipped.
                if (FindControl($"xrTableCellDayValue{i + 1}", true) is XRTableCell c)
                {
                    // The same cell objects serve every row, so text and both colours are set on
                    // each pass. Otherwise a previous employee's values would carry over.
                    c.Text = day.Value;
                    // Colours are parsed only for non-blank values, so blank days need no valid
                    // colour strings. Those cells take the column colour of the weekday row.
                    if (!string.IsNullOrWhiteSpace(day.Value))
                    {
                        c.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                        c.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                    }
                    else
                    {
                        // Copies the background of the weekday header cell at the same index, so
                        // the in-range, weekend or blank shading set by AddData shows through.
                        // Resetting ForeColor to the row's colour stops an earlier row's day
                        // colour from staying on the cell.
                        c.BackColor = ((XRTableCell)daysOfWeeks[i]).BackColor;
                        c.ForeColor = xrTableRow2.ForeColor;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base report
        /// release its own resources.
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
