/*
 * Fills a DevExpress report that shows each employee's work hours per day across up to 31 day
 * columns. The constructor localizes the labels, collects the day cells and, depending on a
 * parameter, binds the number cell to the employee's RH number. AddData must run before the report
 * renders: it fills the header (logo, user, date range), writes day numbers and three-letter
 * weekday names into the header rows, colours weekdays and weekends, blanks unused columns and
 * then sets the data source. For each data row, the row-change handler writes the day values and
 * takes the colour for blank days from the header cells that AddData coloured.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.application.ReportViewModel;
using Resources = track.resources.Resources;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class
        EmployeesWorkHoursXtraReportVh : XtraReport
    {
        /// <summary>
        /// Report context that supplies parameters (colours, logo, number display) and the current
        /// user. It is assigned in the constructor and read by AddData.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// The three lists hold the 31 day-number, weekday and day-value cells, indexed from day 1
        /// to day 31, as filled by LoadInitialData.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;
        private IContainer components;
        
        /// <summary>
        /// InitializeComponent must run first, because InitializeLanguageResource and
        /// LoadInitialData both read the designer-created controls. The ArrayLists must exist
        /// before LoadInitialData adds cells to them.
        /// </summary>
        public EmployeesWorkHoursXtraReportVh(ILogicContext logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();
            _logic = logic;

            // When the parameter is set, the cell text becomes the expression
            // "[rhEmployeeNumber]", so each row prints that field instead of the default number
            // binding.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Replaces designer text with localized strings. The name label gets a trailing colon, and
        /// xrPageInfo receives a format pattern for its page numbering rather than plain text.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = Resources.Localization.Resx.DateHour;
            xrLabel4.Text = Resources.Localization.Resx.User + ":";
      
            xrLabelReportTitle.Text = Resources.Localization.Resx.WorkHours;
            xrTableCell75.Text = Resources.Localization.Resx.Name + ":";
            xrTableCell199.Text = Resources.Localization.Resx.TotalHours;
            xrTableCell201.Text = Resources.Localization.Resx.Expected;
            xrTableCell203.Text = Resources.Localization.Resx.Effective;
            xrPageInfo.Format = Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Adds the cells in ascending day order, so list position 0 is day 1 and position 30 is
        /// day 31.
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
        /// The header is built for the dates from startDate to stopDate inclusive. Column k
        /// (counting from 0) shows startDate plus k days and sits at cell index k + 2 in each
        /// header row.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate,DateTime stopDate,bool brandConfig)
        {
            
            // A logo is loaded when brandConfig is true or when the parameters carry a non-empty
            // byte array.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes is { Length: > 0 }))
            {                
                    xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoBytes.ToGacImageFromBytes();
            }
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Both ends of the range are printed as dd-MM-yyyy, so a range from 1 to 28 February
            // 2024 shows as 01-02-2024 and 28-02-2024.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // Resets the day cells of all three rows to the blank colour. The first two cells and
            // the last cell of each row are not touched, so they keep their designer appearance.
            for (var i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            var count = 0;            
            var positions = 0;
            // The loop stops after 31 dates, or earlier at stopDate. For 1 to 28 February it runs
            // 28 times, uses indexes 2 to 29 and leaves positions at 29. A 40-day range shows only
            // its first 31 days.
            for (var date = startDate; date <= stopDate && count < 31; date = date.AddDays(1))
            {
                int indexInTable = count + 2; 
                if (indexInTable >= xrTableRow6.Cells.Count)
                    break;

                xrTableRow6.Cells[indexInTable].Text = date.Day.ToString();
                // A date inside the range turns WhiteSmoke in all three rows. This replaces the
                // blank colour from the reset loop, so the reset colour remains only on columns
                // beyond the range.
                xrTableRow6.Cells[indexInTable].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[indexInTable].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[indexInTable].BackColor = Color.WhiteSmoke;

                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[indexInTable].Text = Resources.Localization.Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[indexInTable].Text = Resources.Localization.Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[indexInTable].Text = Resources.Localization.Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[indexInTable].Text = Resources.Localization.Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[indexInTable].Text = Resources.Localization.Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                    {
                        // Weekend columns replace WhiteSmoke with the HTML colour string from the
                        // parameters in all three rows. The row handler later copies this row-6
                        // colour into blank value cells.
                        xrTableRow6.Cells[indexInTable].BackColor =
                            ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[indexInTable].BackColor =
                            ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[indexInTable].BackColor =
                            ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);

                        xrTableRow7.Cells[indexInTable].Text = Resources.Localization.Resx.Saturday3;
                        break;
                    }
                    case DayOfWeek.Sunday:
                    {
                        xrTableRow6.Cells[indexInTable].BackColor =
                            ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[indexInTable].BackColor =
                            ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[indexInTable].BackColor =
                            ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);

                        xrTableRow7.Cells[indexInTable].Text = Resources.Localization.Resx.Sunday3;
                        break;
                    }
                }

                count++;
                // Records the last header index that was written, so the next loop knows where the
                // unused columns begin.
                positions = indexInTable;
            }

            // Clears the day number and weekday text after the last used column, up to but not
            // including the last cell. Row 2 is not cleared, so those cells keep the blank colour
            // from the reset loop.
            for (var i = positions + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }

            // The data source is assigned last, after the header rows are prepared. Each
            // DaysHoursReportViewModel in the list becomes one detail row.
            DataSource = data;
        }

        /// <summary>
        /// Runs for each bound row. Non-DaysHoursReportViewModel rows, and positions with no
        /// current row, are skipped.
        /// </summary>
        private void EmployeesWorkHoursXtraReportVh_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            var reportData = GetCurrentRow() as DaysHoursReportViewModel;
            if(reportData is null)
                return;
            // Days[i] fills the value cell of day column i + 1, under header index i + 2. The Days
            // list therefore has to follow the same date order that AddData used, and only its
            // first 31 entries are shown.
            for (var i = 0; i < reportData.Days.Count && i < 31; i++)
            {
                var item = reportData.Days[i];
                // The cell is looked up by its name in the whole report, including nested
                // controls. If no cell has that name, the entry is skipped.
                if (FindControl($"xrTableCellDayValue{i + 1}", true) is XRTableCell xrTableCell)
                {
                    xrTableCell.Text = item.Value;
                    // The colours are applied only when there is a value. A blank entry takes
                    // the column colour from the header row and the inherited text colour,
                    // because cells are reused across rows.
                    if (!string.IsNullOrWhiteSpace(item.Value))
                    {
                        xrTableCell.BackColor = ColorTranslator.FromHtml(item.BackgroundColor);
                        xrTableCell.ForeColor = ColorTranslator.FromHtml(item.ForegroundColor);
                    }
                    else
                    {
                        // For a blank entry with i = 0, the background comes from
                        // xrTableRow6.Cells[2], the header of the first date. It is WhiteSmoke on
                        // a weekday and the weekend colour on a Saturday or Sunday.
                        xrTableCell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                        xrTableCell.ForeColor = Color.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base report
        /// releases its own resources.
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
