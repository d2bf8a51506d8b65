/*
 * Builds a DevExpress monthly schedule report that lays out one row per employee with a cell for
 * each day of the month. The constructor runs the designer setup, then localizes the fixed labels
 * and applies the holiday and vacation colours from the shared parameters. AddData must be called
 * before the report is rendered: it fills the header, the schedule legend and the reason legend,
 * blanks the day columns past the month's end, adds grouping by Department and binds the employee
 * list. As each employee row becomes current, the row-change handler fills that row's day value
 * cells with the employee's entries and colours.
 */
using System;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesMonthlySchedulesXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies both the display parameters (colours, logo, header text, numbering option) and
        /// the current user's name; it is read in every method, so it must be set before anything
        /// else in the constructor.
        /// </summary>
        private readonly ILogicContext _logic;

        /// <summary>
        /// The order matters: InitializeComponent has to run first, because
        /// InitializeLanguageResource and the number-column switch set properties on the controls
        /// it creates. Colour parsing here is outside any try block, so a parameter colour string
        /// that ColorTranslator.FromHtml rejects makes the constructor throw.
        /// </summary>
        public EmployeesMonthlySchedulesXtraReport(ILogicContext logic)
        {
            _logic = logic;
            InitializeComponent();
            InitializeLanguageResource();
            // A bracketed name in a DevExpress cell's Text is a field reference, so this rebinds
            // the employee number column to the data field rhEmployeeNumber instead of the
            // designer's default binding.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCell3.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Only assigns static texts and colours, so it can be called again to refresh them. Each
        /// colour string goes through ColorTranslator.FromHtml, which accepts forms such as
        /// "#FF0000" or a known colour name.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Resx.MonthlyScale;
            xrLabel3.Text = Resx.Year + ":";
            xrLabel6.Text = Resx.Month + ":";
            xrLabel2.Text = Resx.Department + ":";
            xrTableCell5.Text = Resx.Subtitle + ":";
            xrTableCell66.Text = Resx.Holiday;
            xrTableCell67.Text = Resx.OnVacation;
            xrTableCell68.Text = Resx.InAbsence;
            xrLabel5.Text = Resx.User + ":";
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrTableCell2.Text = Resx.Name;
            xrPageInfo.Format = Resx.Page0Of1;

            // The holiday swatch takes its colours from the holiday parameters; the two swatches
            // that follow both take the vacation parameters.
            xrTableCell6.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
            xrTableCell6.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);
            xrTableCell7.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell7.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            xrTableCell61.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell61.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
        }

        /// <summary>
        /// Fills all per-run content and binds the data; any exception inside the try block is
        /// logged and swallowed, which can leave the report partly filled and without a data
        /// source. The logo test parses as brandConfig || (bytes != null &amp;&amp; bytes.Length !=
        /// 0) because &amp;&amp; binds tighter than ||. So when brandConfig is true, the bytes are
        /// passed to DrawingBridge even if they are null or empty. When brandConfig is false, a
        /// null or empty logo leaves the picture box as the designer set it.
        /// </summary>
        public void AddData(ScheduleByMonthReportViewModel result, bool brandConfig)
        {
            ////Logo
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0)
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // Converts the plain-text header markup into HTML for the rich text control. For
            // example, "Line1\n%b%Bold%b2%" becomes "Line1<br><b>Bold</b>". No token in the list
            // contains another, so the order of the Replace calls does not change the result. This
            // line is outside the try block, so a null header text throws out of AddData.
            xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText.Replace("\n", "<br>").Replace("%br%", "<br>").Replace("%b%", "<b>").Replace("%b2%", "</b>").Replace("%i%", "<i>").Replace("%i2%", "</i>").Replace("%u%", "<u>").Replace("%u2%", "</u>");
            // Keeps the designer's font face and style but forces 10 points, because the HTML does
            // not carry a size.
            xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont(xrRichTextCustomText.Font.Name, 10f, xrRichTextCustomText.Font.Style);
            try
            {
                // The username is read through EmployeeDetails.User, so a missing user ends up in
                // the catch below and skips the rest of the filling, including the data binding.
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                xrLabelYear.Text = result.Year.ToString();
                xrLabelMonth.Text = BusinessCalendarHelper.GetMonthText(result.Month);

                //Legend
                int index = 0;
                // Each schedule takes two adjacent legend cells: the coloured abbreviation at
                // index and the name at index + 1. The hours row puts the entry/exit text at the
                // same index + 1. For example, the third schedule (i = 2) uses cells 4 and 5. At
                // most 9 schedules are shown. The guard checks index alone, so index + 1 must also
                // exist in both rows.
                for (int i = 0; i < result.Schedules.Count && i < 9; i++)
                    if (index < xrTableRowLegend.Cells.Count)
                    {
                        SchedulesReportScheduleViewModel schedule = result.Schedules[i];
                        xrTableRowLegend.Cells[index].Text = schedule.Abbreviation;
                        xrTableRowLegend.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(schedule.BackgroundColor);
                        xrTableRowLegend.Cells[index].ForeColor = System.Drawing.ColorTranslator.FromHtml(schedule.ForegroundColor);
                        xrTableRowLegend.Cells[index + 1].Text = schedule.Name;
                        xrTableRowHoursLegend.Cells[index + 1].Text = schedule.EntryExitDescription;
                        index += 2;
                    }

                // Restarts the cell cursor for the reason legend, which uses its own two rows and
                // is independent of the schedule legend.
                index = 0;
                // Up to 18 reasons, two cells each, fill the first row until its cells are used up
                // and then continue in the second row.
                for (int i = 0; i < result.Reasons.Count && i < 18; i++)
                {
                    SchedulesReportReasonViewModel reason = result.Reasons[i];
                    // When the first row has 18 cells, reasons 0–8 land there at indices 0–17.
                    // Reason 9 reaches index 18, fails this test and moves to the second row.
                    if (index < xrTableRowReasons1.Cells.Count)
                    {
                        xrTableRowReasons1.Cells[index].Text = reason.Abbreviation;
                        xrTableRowReasons1.Cells[index].BackColor = System.Drawing.ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons1.Cells[index].ForeColor = System.Drawing.ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons1.Cells[index + 1].Text = reason.Name;
                        index += 2;
                    }
                    else if (index - 18 < xrTableRowReasons2.Cells.Count)
                    {
                        // Subtracting 18 maps index 18 to the first cell of the second row. For
                        // example, reason 12 has index 24 and writes cells 6 and 7 there. If
                        // neither row has room, the reason is skipped and index does not advance.
                        xrTableRowReasons2.Cells[index - 18].Text = reason.Abbreviation;
                        xrTableRowReasons2.Cells[index - 18].BackColor = System.Drawing.ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons2.Cells[index - 18].ForeColor = System.Drawing.ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons2.Cells[index - 18 + 1].Text = reason.Name;
                        index += 2;
                    }
                }

                //Disable Last day columns
                int daysInMonth = DateTime.DaysInMonth(result.Year, result.Month);
                // Blanks the day columns that do not exist in this month. For February 2023,
                // DaysInMonth gives 28, so days 29, 30 and 31 are cleared. A month outside 1–12
                // makes DaysInMonth throw inside the try block.
                for (int i = daysInMonth + 1; i <= 31; i++)
                    DisableDayCell(i);

                // Each call adds another Department group field to GroupHeader1, so calling
                // AddData twice on one instance stacks two identical groupings. Department must be
                // a property of the employee rows.
                DevExpress.XtraReports.UI.GroupField groupField = new DevExpress.XtraReports.UI.GroupField { FieldName = "Department" };
                GroupHeader1.GroupFields.Add(groupField);

                // Binding comes last so that the header, legends and blanked columns are ready
                // before rows are processed. Each element is expected to be a
                // ScheduleByMonthReportEmployeeViewModel, which the row handler casts to.
                DataSource = result.Employees;
            }
            catch (Exception ex) { AppLog.Log.Error("", ex); }
        }


        /// <summary>
        /// Clears both the header cell and the value cell for one day. The cells are found by the
        /// name patterns xrTableCellDay{day} and xrTableCellDayValue{day}, so renaming those
        /// designer controls silently disables this step. The direct cast throws if a control with
        /// that name is not a table cell; a name that is not found yields null and is skipped.
        /// DefaultBlankColor is already a Color, so it is not parsed.
        /// </summary>
        private void DisableDayCell(int day)
        {
            var cell = (DevExpress.XtraReports.UI.XRTableCell)FindControl($"xrTableCellDay{day}", true);
            var cell2 = (DevExpress.XtraReports.UI.XRTableCell)FindControl($"xrTableCellDayValue{day}", true);
            if (cell != null)
            {
                cell.Text = string.Empty;
                cell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }
            if (cell2 != null)
            {
                cell2.Text = string.Empty;
                cell2.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }
        }

        /// <summary>
        /// Runs for each data row and repaints the shared day value cells from the current
        /// employee. Day i (zero-based) goes to cell i + 1. For example, Days[0] fills
        /// xrTableCellDayValue1. The cells are shared by all rows. Cells beyond Days.Count are not
        /// touched, so they keep what an earlier row or DisableDayCell left. Entries past the
        /// month's length overwrite the cells that AddData blanked.
        /// </summary>
        private void EmployeesMonthlySchedulesXtraReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            // Rows of any other type are ignored, so a wrong data source leaves the day cells
            // unchanged instead of throwing.
            ScheduleByMonthReportEmployeeViewModel employeeWeekReport = GetCurrentRow() as ScheduleByMonthReportEmployeeViewModel;
            if (employeeWeekReport == null)
                return;
            for (int i = 0; i < employeeWeekReport.Days.Count && i < 31; i++)
            {
                ScheduleByMonthReportDaysViewModel schedule = employeeWeekReport.Days[i];
                // Unlike DisableDayCell, this lookup uses as, so a same-named control of another
                // type is skipped instead of throwing.
                var cell2 = FindControl($"xrTableCellDayValue{i + 1}", true) as DevExpress.XtraReports.UI.XRTableCell;
                if (cell2 != null)
                {
                    // Each day's colours come from HTML colour strings on the day entry, and an
                    // unparsable string throws from the handler.
                    cell2.Text = schedule.Value;
                    cell2.BackColor = System.Drawing.ColorTranslator.FromHtml(schedule.BackgroundColor);
                    cell2.ForeColor = System.Drawing.ColorTranslator.FromHtml(schedule.ForegroundColor);
                }
            }
        }

        /// <summary>
        /// Container for the designer-created components; it is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// The band that AddData gives its Department group field; it starts a new group whenever
        /// the department value changes between rows.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        /// <summary>
        /// Employee number column; the constructor rebinds it to rhEmployeeNumber when the
        /// parameter asks for it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        /// <summary>
        /// The 31 per-day value cells of the detail row. They are addressed by name from
        /// DisableDayCell and the row handler, so the numeric suffixes must stay 1–31.
        /// </summary>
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
        private DevExpress.XtraReports.UI.XRLabel xrLabelYear;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabelMonth;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        /// <summary>
        /// The 31 day header cells, found by name in DisableDayCell; only those past the month's
        /// last day are blanked there.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay31;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRTable xrTableLegend;
        /// <summary>
        /// Schedule legend row: abbreviation and name cells alternate, two per schedule, as written
        /// by AddData.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowLegend;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText9;
        /// <summary>
        /// Row under the schedule legend; only the odd positions (index + 1) receive each
        /// schedule's entry/exit description.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowHoursLegend;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell56;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell58;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell62;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell64;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours9;
        private DevExpress.XtraReports.UI.XRTable xrTableLegendFHA;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        /// <summary>
        /// Holiday colour swatch, coloured from the holiday parameters in
        /// InitializeLanguageResource.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell66;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell67;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell68;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRLabel xrLabelDepartment;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        /// <summary>
        /// Receives the HTML built from CustomReportHeaderText in AddData.
        /// </summary>
        private DevExpress.XtraReports.UI.XRRichText xrRichTextCustomText;
        /// <summary>
        /// First reason row, filled first; AddData moves to the second row only once this row's
        /// cell count is reached.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowReasons1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        /// <summary>
        /// Second reason row, addressed at index - 18 in AddData.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowReasons2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell53;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell59;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell61;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell63;

        /// <summary>
        /// Standard dispose pattern: designer components are released only on an explicit dispose,
        /// before the base report cleans up its own resources.
        /// </summary>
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
