/*
 * Builds a DevExpress report with one detail row per employee and up to 31 day columns of
 * extra-hours values. The constructor sets localized captions, gathers the day cells into three
 * lists and may switch the number cell to another field. AddData must be called before the report
 * is produced: it sets the logo, user and period labels, fills the two header rows with day
 * numbers and weekday abbreviations from startDate onward, shades weekends, blanks the unused
 * columns and assigns the data source. The DataSourceRowChanged handler then writes each day's
 * value and colours into the value cell at the same column position, taken from the current row's
 * Days list.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.resources;
using Resources = track.resources.Resources;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Drawing;
using track.infrastructure.logging;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesExtraHoursXtraReport : DevExpress.XtraReports.UI.XtraReport
    {

        /// <summary>
        /// Supplies the parameters (logo bytes, colours, employee-number flag) and the current
        /// user's name; it is assigned in the constructor and read in AddData.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Filled by LoadInitialData with the day-number header cells, so index 0 holds the cell
        /// for day column 1.
        /// </summary>
        private readonly ArrayList daysNumbers;
        /// <summary>
        /// Filled by LoadInitialData with the weekday header cells, in the same column order as
        /// daysNumbers.
        /// </summary>
        private readonly ArrayList daysOfWeeks;
        /// <summary>
        /// Filled by LoadInitialData with the detail-row value cells, in the same column order as
        /// the header lists.
        /// </summary>
        private readonly ArrayList daysValues;
        /// <summary>
        /// Released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// Header row of day numbers; AddData treats cells 0 and 1 as leading columns, cells from 2
        /// on as day columns and the last cell as the total column.
        /// </summary>
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        /// <summary>
        /// Header row of weekday abbreviations; its cells are indexed like xrTableRow6, and the row
        /// handler copies their background into blank value cells.
        /// </summary>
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
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        /// <summary>
        /// Detail row whose cells AddData recolours with the same indexes as the header rows, so
        /// the three rows must keep matching column positions.
        /// </summary>
        private XRTableRow xrTableRow2;
        /// <summary>
        /// Its Text holds a bracketed field reference that the constructor can replace with another
        /// field.
        /// </summary>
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
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel1;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;

        /// <summary>
        /// InitializeComponent has to run first, because both InitializeLanguageResource and
        /// LoadInitialData read the designer-created controls. _logic is assigned only after those
        /// calls, so neither of them may use it.
        /// </summary>
        public EmployeesExtraHoursXtraReport(ILogicContext logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();

            _logic = logic;
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // The bracketed name is a field reference in the cell text, so the detail row
                // shows the rhEmployeeNumber field instead of the default number.
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Sets every static caption from the localized resources. It overwrites whatever text
        /// those labels and cells already hold.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = track.resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = track.resources.Resources.Localization.Resx.DateHour;
            xrLabel1.Text = track.resources.Resources.Localization.Resx.User + ":";
            xrLabelReportTitle.Text = Resources.Localization.Resx.ExtraHoursPlural;
            xrTableCell75.Text = Resources.Localization.Resx.Name + ":";
            xrTableCell199.Text = Resources.Localization.Resx.TotalHours;
            xrTableCell76.Text = Resources.Localization.Resx.Extra;
            // The resource string is used as the page-info control's format string.
            xrPageInfo.Format = Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// The order of the Add calls fixes each list's index-to-column mapping: index n
        /// corresponds to column n + 1.
        /// </summary>
        private void LoadInitialData()
        {
            //Add Cell Number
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

            //Add Cell Day Of Week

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

            //Add Cell Value Day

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
        /// The caller gives the first and last day to show plus the employee rows. The caller must
        /// call this before producing the report, because the data source is assigned here.
        /// </summary>
        public void AddData(List<ExtraHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // Because && binds tighter than ||, the logo is loaded whenever brandConfig is true.
            // Otherwise it is loaded only when the logo bytes are non-null and non-empty.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0)
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Despite the label names, xrLabelMonth shows the start date and xrLabelYear shows the
            // stop date, both formatted day-month-year.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            //First shows header with the default blank background
            for (int j = 2; j < xrTableRow6.Cells.Count - 1; j++)
            {
                xrTableRow6.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            //Then set to the correct values to the correct background color
            int i = 0;

            //Add limit of 31 days
            int lastWrittenIndex = 0;
            // The loop stops at stopDate, after 31 columns, or when row 6 has no more cells,
            // whichever comes first. For example, a range from the 28th of a 30-day month to the
            // 3rd of the next month writes 28, 29, 30, 1, 2, 3 into cells 2 through 7.
            for (var day = startDate; day <= stopDate && i < 31; day = day.AddDays(1))
            {
                // Day column i sits at cell i + 2 because the first two cells are the leading
                // columns.
                int tableCellIndex = i + 2;
                if (tableCellIndex >= xrTableRow6.Cells.Count)
                    break; // no free columns anymore

                xrTableRow6.Cells[tableCellIndex].Text = day.Day.ToString(); ;
                // Weekdays keep this shade, and the Saturday and Sunday cases below replace it in
                // all three rows.
                xrTableRow6.Cells[tableCellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[tableCellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[tableCellIndex].BackColor = Color.WhiteSmoke;

                // Only the weekday text differs between Monday and Friday. Saturday and Sunday
                // also take the configured weekend colour, which is parsed from an HTML colour
                // string.
                switch (day.DayOfWeek)
                {
                    case System.DayOfWeek.Monday:
                        xrTableRow7.Cells[tableCellIndex].Text = Resources.Localization.Resx.Monday3;
                        break;
                    case System.DayOfWeek.Tuesday:
                        xrTableRow7.Cells[tableCellIndex].Text = Resources.Localization.Resx.Tuesday3;
                        break;
                    case System.DayOfWeek.Wednesday:
                        xrTableRow7.Cells[tableCellIndex].Text = Resources.Localization.Resx.Wednesday3;
                        break;
                    case System.DayOfWeek.Thursday:
                        xrTableRow7.Cells[tableCellIndex].Text = Resources.Localization.Resx.Thursday3;
                        break;
                    case System.DayOfWeek.Friday:
                        xrTableRow7.Cells[tableCellIndex].Text = Resources.Localization.Resx.Friday3;
                        break;
                    case System.DayOfWeek.Saturday:
                        xrTableRow6.Cells[tableCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[tableCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[tableCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[tableCellIndex].Text = Resources.Localization.Resx.Saturday3;
                        break;
                    case System.DayOfWeek.Sunday:
                        xrTableRow6.Cells[tableCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[tableCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[tableCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[tableCellIndex].Text = Resources.Localization.Resx.Sunday3;
                        break;
                }
                i++;
                // If startDate is after stopDate, no column is written, this stays 0, and the
                // clearing loop below starts at cell 1.
                lastWrittenIndex = tableCellIndex;
            }

            // Empty remaining cells to the right only up to the last Total column
            for (int k = lastWrittenIndex + 1; k < xrTableRow6.Cells.Count - 1; k++)
            {
                xrTableRow6.Cells[k].Text = "";
                xrTableRow7.Cells[k].Text = "";
            }

            // The data source is assigned last, so the header layout is complete before any row is
            // bound. The row handler reads its rows from this list.
            DataSource = data;
        }

        /// <summary>
        /// Days[j] is written to value cell j + 1, which sits under header column j + 2. So the
        /// Days list must follow the same day order that AddData used from startDate. Rows that are
        /// not ExtraHoursReportViewModel are skipped.
        /// </summary>
        private void EmployeesExtraHoursXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            ExtraHoursReportViewModel employee = GetCurrentRow() as ExtraHoursReportViewModel;
            if (employee == null)
            {
                return;
            }
            // Days beyond 31 are ignored. If Days is shorter than the number of columns, the cells
            // past its end keep the text and colours they already have.
            for (int j = 0; j < employee.Days.Count && j < 31; j++)
            {
                ExtraHoursReportViewModelDaysViewModel currentDay = employee.Days[j];
                // The cell is looked up by name rather than through daysValues. If no control has
                // that name, the day is skipped.
                XRTableCell dayCell = FindControl($"xrTableCellDayValue{j + 1}", true) as XRTableCell;
                if (dayCell != null)
                {
                    // The text is set before the blank check, and the else branch below overwrites
                    // it with an empty string.
                    dayCell.Text = currentDay.Value;
                    // A blank or whitespace value clears the text and takes the column's header
                    // background and the inherited foreground colour.
                    if (!String.IsNullOrWhiteSpace(currentDay.Value))
                        try
                        {
                            // If either colour string fails to parse, the exception is swallowed.
                            // A failure on the background string also leaves the foreground
                            // untouched, so the cell keeps the colours it already had.
                            dayCell.BackColor = ColorTranslator.FromHtml(currentDay.BackgroundColor);
                            dayCell.ForeColor = ColorTranslator.FromHtml(currentDay.ForegroundColor);
                        }
                        catch { }
                    else
                    {
                        dayCell.Text = "";
                        // Header cell j + 2 is the same column as value cell j + 1. A blank value
                        // therefore shows that day's weekday or weekend shade.
                        dayCell.BackColor = xrTableRow7.Cells[j + 2].BackColor;
                        dayCell.ForeColor = Color.Empty;
                    }
                }
            }

        }

        /// <summary>
        /// Disposes the designer container only when disposing is true, then lets the base report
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
