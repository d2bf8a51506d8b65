/*
 * Builds a DevExpress day-by-day grid report of employee values, grouped by department, for a date
 * range of up to 31 days. The constructor sets localized label texts and collects each row's 31
 * day cells into lists, ordered by column. AddData writes day numbers and weekday labels into the
 * two header rows for each date from startDate to stopDate, shades weekend columns, clears unused
 * columns, adds department grouping and binds the data list. As each data row becomes current, the
 * row-changed handler writes that employee's per-day values and colours into the shared value
 * cells. Empty days fall back to the colour of the header column. AddData has to run after
 * construction and before the report is produced, because the handler depends on the header
 * colours it sets.
 */
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace track.infrastructure.reporting.XtraReports
{
    /// <summary>
    /// Report for employees working hours with department grouping
    /// </summary>
    public partial class EmployeesWorkHoursWithDepartmentXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the parameters used for the logo, colours and the RH-number option, and the
        /// user whose name goes in the header; assigned once in the constructor and read by
        /// AddData.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Day-number header cells for columns 1 to 31, in column order. The row-changed handler
        /// reads index i as the colour source for the value cell of column i + 1.
        /// </summary>
        readonly ArrayList daysNumbers;
        /// <summary>
        /// Weekday-label cells for columns 1 to 31, index 0 being the first date column.
        /// </summary>
        readonly ArrayList daysOfWeeks;
        /// <summary>
        /// Per-employee value cells for columns 1 to 31, in the same index order as the two lists
        /// above.
        /// </summary>
        readonly ArrayList daysValues;

        /// <summary>
        /// InitializeComponent runs first because the language and list setup that follow read the
        /// label and cell fields. The lists are created before LoadInitialData fills them. _logic
        /// is assigned before the RH-number check that reads it.
        /// </summary>
        public EmployeesWorkHoursWithDepartmentXtraReport(ILogicContext logic)
        {
            InitializeComponent();
            InitializeLanguageResource();

            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();

            LoadInitialData();
            this._logic = logic;
            // The bracketed name is XtraReports mail-merge syntax, so the number column shows each
            // row's rhEmployeeNumber value in place of the value it otherwise shows.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Writes the Resx texts into the fixed labels and header cells. It only assigns Text and
        /// Format values, so calling it again re-applies the current resource strings.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel5.Text = Resx.User + ":";
            xrPageInfo.Format = Resx.Page0Of1;
            xrLabelReportTitle.Text = Resx.ReportWorkingDays;

            xrTableCell75.Text = Resx.Name + ":";

            xrTableCell199.Text = Resx.TotalHours;
            xrTableCell201.Text = Resx.Expected;
            xrTableCell203.Text = Resx.Effective;
            xrLabel2.Text = Resx.Subtitle + ":";
            xrLabel7.Text = "- " + Resx.WorkingDays;
            xrLabel8.Text = "- " + Resx.DaysExtra;
        }

        /// <summary>
        /// Fills each list in column order so that index i holds the cell of column i + 1. For
        /// example, index 0 is day 1 and index 30 is day 31. Each list ends with 31 entries,
        /// matching the 31-column cap used by AddData and the row-changed handler.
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
        /// Prepares the header rows for the given range, then binds data. brandConfig only affects
        /// whether the logo is loaded. The date texts, the colours and the grouping are all set
        /// here before DataSource, so rows printed afterwards see a finished header.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // The logo is loaded when brandConfig is true or when the parameters hold a non-empty
            // logo byte array; otherwise the picture box's Image is left unchanged.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // xrLabelMonth shows startDate and xrLabelYear shows stopDate, both formatted
            // day-month-year with dashes.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // Resets date columns from index 2 up to, but not including, the last cell to the
            // blank colour in all three rows, so columns that get no date stay blank-coloured.
            // Rows 7 and 2 are indexed with row 6's cell count, so they need at least as many
            // cells.
            for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            // j counts the dates written so far. lastCellWithValueIndex records the column index
            // of the most recent one, for the clearing loop below.
            int j = 0;
            int lastCellWithValueIndex = 0;

            // Walks one day at a time, including stopDate, writing at most 31 dates. For a range
            // from the 1st to the 15th, j runs 0 to 14, columns 2 to 16 get dates and
            // lastCellWithValueIndex ends at 16. A longer range stops after the 31st date, leaving
            // later dates off the grid.
            for (DateTime d = startDate; d <= stopDate && j < 31; d = d.AddDays(1))
            {
                // The offset of 2 skips the two leading cells before the first date column, so
                // date j lands in column j + 2.
                int targetCellIndex = j + 2;
                // Stops the walk when the row has fewer cells than the range needs, instead of
                // indexing past its end.
                if (targetCellIndex >= xrTableRow6.Cells.Count)
                    break;

                xrTableRow6.Cells[targetCellIndex].Text = d.Day.ToString();
                // Each dated column is first shaded WhiteSmoke in all three rows; the Saturday and
                // Sunday cases overwrite that with the weekend colour.
                xrTableRow6.Cells[targetCellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[targetCellIndex].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[targetCellIndex].BackColor = Color.WhiteSmoke;

                // Monday to Friday only set the weekday label from Resx. Saturday and Sunday also
                // recolour the column in all three rows.
                switch (d.DayOfWeek)
                {
                    case DayOfWeek.Monday: xrTableRow7.Cells[targetCellIndex].Text = Resx.Monday3; break;
                    case DayOfWeek.Tuesday: xrTableRow7.Cells[targetCellIndex].Text = Resx.Tuesday3; break;
                    case DayOfWeek.Wednesday: xrTableRow7.Cells[targetCellIndex].Text = Resx.Wednesday3; break;
                    case DayOfWeek.Thursday: xrTableRow7.Cells[targetCellIndex].Text = Resx.Thursday3; break;
                    case DayOfWeek.Friday: xrTableRow7.Cells[targetCellIndex].Text = Resx.Friday3; break;
                    case DayOfWeek.Saturday:
                        // WeekendsBackColor is an HTML colour string, parsed again on each use.
                        // ColorTranslator.FromHtml throws for a string it cannot parse, which
                        // would stop AddData part-way.
                        xrTableRow6.Cells[targetCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[targetCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[targetCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[targetCellIndex].Text = Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[targetCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[targetCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[targetCellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[targetCellIndex].Text = Resx.Sunday3;
                        break;
                }
                j++;
                lastCellWithValueIndex = targetCellIndex;
            }

            // Clears the day-number and weekday text of columns after the last dated one, up to
            // but not including the final cell. Their colour was already set to the blank colour
            // by the first loop. If stopDate is before startDate, no date is written,
            // lastCellWithValueIndex stays 0 and clearing starts at index 1.
            for (int i = lastCellWithValueIndex + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }

            // Set up grouping by department
            DevExpress.XtraReports.UI.GroupField groupField = new DevExpress.XtraReports.UI.GroupField
            {
                FieldName = "department"
            };
            // The group field is added on every call, so a second AddData on the same instance
            // adds a second department field to GroupHeader1.
            this.GroupHeader1.GroupFields.Add(groupField);

            // Bound last, once the header is ready. The items are the DaysHoursReportViewModel
            // rows that GetCurrentRow returns in the handler, and each needs a department member
            // for the grouping.
            this.DataSource = data;
        }

        /// <summary>
        /// Runs as each data row becomes current and rewrites the day-value cells for that
        /// employee, because one set of cells serves every detail row.
        /// </summary>
        private void EmployeesWorkHoursWithDepartmentXtraReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            // The as cast yields null for an item of another type; that row's cells are then left
            // as the previous row set them.
            DaysHoursReportViewModel currentRow = this.GetCurrentRow() as DaysHoursReportViewModel;
            if (currentRow == null)
                return;

            // Days[i] goes into column i + 1, capped at 31 entries. For a row with 20 days,
            // columns 1 to 20 are rewritten, and the other value cells are not touched for this
            // row. The pairing only lines up with the header if Days is ordered from startDate
            // like the dates AddData walked.
            for (int i = 0; i < currentRow.Days.Count && i < 31; i++)
            {
                DaysHoursReportViewModelDaysViewModel day = currentRow.Days[i];
                // Builds the cell name from the column number, for example i = 0 gives
                // xrTableCellDayValue1. A lookup that finds no cell of that type skips the day.
                var cell = this.FindControl(string.Format("xrTableCellDayValue{0}", i + 1), true) as DevExpress.XtraReports.UI.XRTableCell;
                if (cell != null)
                {
                    cell.Text = day.Value;
                    // Colours come from the day when it has a value. An empty day takes the column
                    // shading of the header day cell and the inherited text colour, since the
                    // cells are shared between rows. Both colour strings must be parseable HTML colours.
                    if (!string.IsNullOrWhiteSpace(day.Value))
                    {
                        cell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                        cell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                    }
                    else
                    {
                        // daysNumbers[i] is the header cell of the same column. AddData set its
                        // colour to WhiteSmoke, the weekend colour or the blank colour.
                        cell.BackColor = ((DevExpress.XtraReports.UI.XRTableCell)daysNumbers[i]).BackColor;
                        cell.ForeColor = Color.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the components container only when disposing from code. The base report's
        /// Dispose runs in both cases and releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Component

        /// <summary>
        /// Container released by Dispose; it stays null unless InitializeComponent assigns one.
        /// </summary>
        private IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRTable xrTableFixed;
        /// <summary>
        /// Day-number header row. AddData also uses its cell count to bound the loops over all
        /// three rows.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell72;
        /// <summary>
        /// Weekday-label header row under the day numbers. Its date columns are cleared past the
        /// last date together with row 6.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell74;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell75;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell76;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell199;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell201;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell203;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell205;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        /// <summary>
        /// Row shaded column by column together with the two header rows in AddData, including the
        /// weekend colour.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        /// <summary>
        /// Its text is replaced by the rhEmployeeNumber field binding in the constructor when the
        /// RH-number parameter is set.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNumber;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellName;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalVacancies;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalInjustAbsences;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalJustAbsences;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRLabel xrLabelYear;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabelMonth;
        /// <summary>
        /// Gets the department group field in AddData, so detail rows print under a header for each
        /// department value.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;

        #endregion
    }
}
