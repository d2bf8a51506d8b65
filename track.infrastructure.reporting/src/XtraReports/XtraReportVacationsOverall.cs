/*
 * Builds a printable vacation report with one section per selected month and, inside each section,
 * one line per employee with a cell for each of the 31 possible days, plus rows of approved and
 * not-approved totals per day. AddData stores the result, binds the month list to the main report
 * and gives the nested detail report a first set of rows. As each month row becomes current, the
 * DataSourceRowChanged handler rebinds the detail report to that month and year and fills the
 * totals rows. BeforePrint handlers on the day cells then paint each cell from the employee's day
 * entry. Both paths share _designerColors, so a cell recoloured for one row or month gets its
 * layout colours back for the next.
 */
#pragma warning disable SA1649
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportVacationsOverall : XtraReport
    {
        /// <summary>
        /// Source of the report parameters (logo bytes, blank colour, number display flag) and of
        /// the signed-in user. It is assigned in the constructor and read by AddData and the totals
        /// code.
        /// </summary>
        ILogicContext _logic;
        /// <summary>
        /// Full result passed to AddData, kept so the month-change handler can pick each month's
        /// rows and totals from it. It stays null until AddData runs, and until then that handler
        /// returns early.
        /// </summary>
        VacationByGroupReportResult vacationByGroupResult;
        /// <summary>
        /// Back and fore colours a cell had before this code first recoloured it. An entry is added
        /// once per cell and never replaced, so restoring always returns to the first captured
        /// pair, never to a later painted one.
        /// </summary>
        private readonly Dictionary<XRTableCell, (System.Drawing.Color Back, System.Drawing.Color Fore)> _designerColors = new Dictionary<XRTableCell, (System.Drawing.Color Back, System.Drawing.Color Fore)>();

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCell3;
        private BottomMarginBand BottomMargin;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell7;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue13;
        private XRTableCell xrTableCellDayValue14;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel8;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue9;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        /// <summary>
        /// ApplyTotalsToCells finds these totals cells by a name built from a prefix and the day
        /// number, so the controls' Name values must follow that pattern for days 1 to 31.
        /// </summary>
        private XRTableCell xrTableCellTotalApproved;
        private XRTableCell xrTableCellTotalApproved1;
        private XRTableCell xrTableCellTotalApproved3;
        private XRTableCell xrTableCellTotalApproved4;
        private XRTableCell xrTableCellTotalApproved5;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCellDayValue15;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRTableCell xrTableCellTotalApproved31;
        private XRTableCell xrTableCellNameValue;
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
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private XRTableCell xrTableCell68;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell56;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCellTotalApproved2;
        private XRTableCell xrTableCellTotalApproved6;
        private XRTableCell xrTableCellTotalApproved7;
        private XRTableCell xrTableCellTotalApproved8;
        private XRTableCell xrTableCellTotalApproved9;
        private XRTableCell xrTableCellTotalApproved10;
        private XRTableCell xrTableCellTotalApproved11;
        private XRTableCell xrTableCellTotalApproved12;
        private XRTableCell xrTableCellTotalApproved13;
        private XRTableCell xrTableCellTotalApproved14;
        private XRTableCell xrTableCellTotalApproved15;
        private XRTableCell xrTableCellTotalApproved16;
        private XRTableCell xrTableCellTotalApproved17;
        private XRTableCell xrTableCellTotalApproved18;
        private XRTableCell xrTableCellTotalApproved19;
        private XRTableCell xrTableCellTotalApproved20;
        private XRTableCell xrTableCellTotalApproved21;
        private XRTableCell xrTableCellTotalApproved22;
        private XRTableCell xrTableCellTotalApproved23;
        private XRTableCell xrTableCellTotalApproved24;
        private XRTableCell xrTableCellTotalApproved25;
        private XRTableCell xrTableCellTotalApproved26;
        private XRTableCell xrTableCellTotalApproved27;
        private XRTableCell xrTableCellTotalApproved28;
        private XRTableCell xrTableCellTotalApproved29;
        private XRTableCell xrTableCellTotalApproved30;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCellTotalNotApproved;
        private XRTableCell xrTableCellTotalNotApproved1;
        private XRTableCell xrTableCellTotalNotApproved2;
        private XRTableCell xrTableCellTotalNotApproved3;
        private XRTableCell xrTableCellTotalNotApproved4;
        private XRTableCell xrTableCellTotalNotApproved5;
        private XRTableCell xrTableCellTotalNotApproved6;
        private XRTableCell xrTableCellTotalNotApproved7;
        private XRTableCell xrTableCellTotalNotApproved8;
        private XRTableCell xrTableCellTotalNotApproved9;
        private XRTableCell xrTableCellTotalNotApproved10;
        private XRTableCell xrTableCellTotalNotApproved11;
        private XRTableCell xrTableCellTotalNotApproved12;
        private XRTableCell xrTableCellTotalNotApproved13;
        private XRTableCell xrTableCellTotalNotApproved14;
        private XRTableCell xrTableCellTotalNotApproved15;
        private XRTableCell xrTableCellTotalNotApproved16;
        private XRTableCell xrTableCellTotalNotApproved17;
        private XRTableCell xrTableCellTotalNotApproved18;
        private XRTableCell xrTableCellTotalNotApproved19;
        private XRTableCell xrTableCellTotalNotApproved20;
        private XRTableCell xrTableCellTotalNotApproved21;
        private XRTableCell xrTableCellTotalNotApproved22;
        private XRTableCell xrTableCellTotalNotApproved23;
        private XRTableCell xrTableCellTotalNotApproved24;
        private XRTableCell xrTableCellTotalNotApproved25;
        private XRTableCell xrTableCellTotalNotApproved26;
        private XRTableCell xrTableCellTotalNotApproved27;
        private XRTableCell xrTableCellTotalNotApproved28;
        private XRTableCell xrTableCellTotalNotApproved29;
        private XRTableCell xrTableCellTotalNotApproved30;
        private XRTableCell xrTableCellTotalNotApproved31;

        /// <summary>
        /// The language texts are set right after InitializeComponent creates the labels. They do
        /// not use _logic, so assigning it afterwards is fine. When the flag is on, the number
        /// cell's text becomes a bracketed field name, which the report engine resolves from the
        /// current row.
        /// </summary>
        public XtraReportVacationsOverall(ILogicContext logic)
        {
            this.InitializeComponent();
            this.InitializeLanguageResource();

            _logic = logic;
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                this.xrTableCellNumberValue.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Only the header and footer labels and the page-info format are localized here; the other
        /// cells keep the text they were given in layout.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Resx.VacationByGroup;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Must run before the report is rendered, because the month-change handler and the cell
        /// painters read the data stored here.
        /// </summary>
        public void AddData(VacationByGroupReportResult data, bool brandConfig)
        {
            // Because && binds tighter than ||, the logo is set whenever brandConfig is true, and
            // otherwise only when the logo bytes are present and non-empty.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoBytes is not null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0)
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            this.xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            this.vacationByGroupResult = data;

            // Each selected month becomes one pass of the main report, and each pass raises
            // DataSourceRowChanged for that month.
            this.DataSource = data.SelectedMonths;

            // With no rows, the detail report's data source is left as it was; the months still
            // print from SelectedMonths.
            if (data.Rows.Count > 0)
            {
                // This first binding filters on Month alone. The month-change handler later
                // rebinds with both Month and Year once a month row is current.
                int firstMonth = data.Rows.First().Month;

                var firstMonthRows = data.Rows
                    .Where(x => x.Month == firstMonth)
                    .ToList();

                this.DetailReport.DataSource = firstMonthRows;
            }
        }

        /// <summary>
        /// Runs as the main report moves to each SelectedMonthViewModel. It rebinds the nested
        /// detail report to that month's employee rows and writes that month's totals. A month with
        /// no totals entry leaves the totals cells as the previous month set them.
        /// </summary>
        private void XtraReportVacationsOverall_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            try
            {
                var currentMonth = GetCurrentRow() as SelectedMonthViewModel;
                if (currentMonth is null || this.vacationByGroupResult is null)
                    return;

                var monthRows = vacationByGroupResult.Rows
                    .Where(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year)
                    .ToList();

                // Replacing the data source for each month is what makes each section list only
                // the rows of its own month and year.
                this.DetailReport.DataSource = monthRows;

                var totals = vacationByGroupResult.Totals
                    .FirstOrDefault(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year);

                if (totals is not null)
                {
                    // For example, February 2024 gives 29, so ApplyTotalsToCells fills days 1 to
                    // 29 and blanks days 30 and 31.
                    int numberDays = DateTime.DaysInMonth(currentMonth.Year, currentMonth.Month);
                    ApplyTotalsToCells(totals, numberDays);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so printing goes on, with the detail binding
                // and totals left as they were when the failure happened.
                AppLog.Log.Error("XtraReportVacationsOverallWithDepartment_DataSourceRowChanged (Portal): " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes the per-day totals into the two totals rows. ApprovedByDay and NotApprovedByDay
        /// are read by the zero-based index day - 1, so each needs at least numberDays entries.
        /// Otherwise the indexer throws, and the caller's catch logs the error.
        /// </summary>
        private void ApplyTotalsToCells(VacationByGroupTotalsRowViewModel totals, int numberDays)
        {
            for (int day = 1; day <= numberDays; day++)
            {
                // The control name is built from the day number; for example, day 7 looks up
                // xrTableCellTotalApproved7. A missing control yields null, and that cell is then
                // skipped.
                var cellApproved = this.FindControl("xrTableCellTotalApproved" + day, true) as XRTableCell;
                var cellNotApproved = this.FindControl("xrTableCellTotalNotApproved" + day, true) as XRTableCell;

                // Restoring first undoes the blank colour that a shorter earlier month may have
                // applied, for example to day 31 after a 30-day month.
                RestoreDesignerColors(cellApproved);
                RestoreDesignerColors(cellNotApproved);

                if (cellApproved is not null)
                    cellApproved.Text = totals.ApprovedByDay[day - 1].ToString("#0.#");

                if (cellNotApproved is not null)
                    cellNotApproved.Text = totals.NotApprovedByDay[day - 1].ToString("#0.#");
            }

            // Days past month end, up to 31, get their text cleared and their back colour changed.
            for (int day = numberDays + 1; day <= 31; day++)
            {
                var cellApproved = this.FindControl("xrTableCellTotalApproved" + day, true) as XRTableCell;
                var cellNotApproved = this.FindControl("xrTableCellTotalNotApproved" + day, true) as XRTableCell;

                if (cellApproved is not null)
                {
                    // The colours are captured before the blank colour is written, so that a
                    // later, longer month can restore them.
                    KeepDesignerColors(cellApproved);
                    cellApproved.Text = string.Empty;
                    cellApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }

                if (cellNotApproved is not null)
                {
                    KeepDesignerColors(cellNotApproved);
                    cellNotApproved.Text = string.Empty;
                    cellNotApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }
            }
        }

        /// <summary>
        /// Captures a cell's current colours only the first time the cell is seen. Call it before
        /// changing a cell's colours, never after, or the changed colours become the ones restored.
        /// </summary>
        private void KeepDesignerColors(XRTableCell cell)
        {
            if (!_designerColors.ContainsKey(cell))
                _designerColors[cell] = (cell.BackColor, cell.ForeColor);
        }

        /// <summary>
        /// Does nothing for a null cell or for a cell that was never captured, since such a cell
        /// still has its layout colours.
        /// </summary>
        private void RestoreDesignerColors(XRTableCell cell)
        {
            if (cell is not null && _designerColors.TryGetValue(cell, out var colors))
            {
                cell.BackColor = colors.Back;
                cell.ForeColor = colors.Fore;
            }
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
        }

        /// <summary>
        /// Paints one day cell for the employee row being printed, matching the row's Days entries
        /// by day number.
        /// </summary>
        private void PaintCell(XRTableCell xRTableCell, string number, int day)
        {
            // The main report's current row is a month entry, so this cast normally gives null,
            // and the detail report's current employee row is used instead.
            VacationByGroupReportViewModel row = GetCurrentRow() as VacationByGroupReportViewModel;

            if (row is null && this.DetailReport.GetCurrentRow() is not null)
                row = this.DetailReport.GetCurrentRow() as VacationByGroupReportViewModel;

            // Days are matched by their Day number, not by list position. When an employee has no
            // entry for a day, the cell gets its original colours back and empty text.
            var dayViewModel = row.Days.FirstOrDefault(x => x.Day == day);
            if (dayViewModel is null)
            {
                RestoreDesignerColors(xRTableCell);
                xRTableCell.Text = string.Empty;
                return;
            }

            // The layout colours are captured before being overwritten, so that a later employee
            // with no entry for this day can get them back.
            KeepDesignerColors(xRTableCell);

            // BackColor and TextColor are HTML colour strings of the kind ColorTranslator.FromHtml
            // accepts, such as #RRGGBB or a named colour; a string it cannot parse throws.
            xRTableCell.BackColor = System.Drawing.ColorTranslator.FromHtml(dayViewModel.BackColor);
            xRTableCell.ForeColor = System.Drawing.ColorTranslator.FromHtml(dayViewModel.TextColor);
            xRTableCell.Text = dayViewModel.Value;
        }

        /// <summary>
        /// Each day cell's handler passes that cell's own day number, from 1 to 31, to PaintCell,
        /// along with the current text of the number cell.
        /// </summary>
        private void xrTableCellDayValue1_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue1, this.xrTableCellNumberValue.Text, 1);
        }

        private void xrTableCellDayValue2_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue2, this.xrTableCellNumberValue.Text, 2);
        }

        private void xrTableCellDayValue3_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue3, this.xrTableCellNumberValue.Text, 3);
        }

        private void xrTableCellDayValue4_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue4, this.xrTableCellNumberValue.Text, 4);
        }

        private void xrTableCellDayValue5_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue5, this.xrTableCellNumberValue.Text, 5);
        }

        private void xrTableCellDayValue6_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue6, this.xrTableCellNumberValue.Text, 6);
        }

        private void xrTableCellDayValue7_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue7, this.xrTableCellNumberValue.Text, 7);
        }

        private void xrTableCellDayValue8_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue8, this.xrTableCellNumberValue.Text, 8);
        }

        private void xrTableCellDayValue9_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue9, this.xrTableCellNumberValue.Text, 9);
        }

        private void xrTableCellDayValue10_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue10, this.xrTableCellNumberValue.Text, 10);
        }

        private void xrTableCellDayValue11_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue11, this.xrTableCellNumberValue.Text, 11);
        }

        private void xrTableCellDayValue12_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue12, this.xrTableCellNumberValue.Text, 12);
        }

        private void xrTableCellDayValue13_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue13, this.xrTableCellNumberValue.Text, 13);
        }

        private void xrTableCellDayValue14_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue14, this.xrTableCellNumberValue.Text, 14);
        }

        private void xrTableCellDayValue15_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue15, this.xrTableCellNumberValue.Text, 15);
        }

        private void xrTableCellDayValue16_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue16, this.xrTableCellNumberValue.Text, 16);
        }

        private void xrTableCellDayValue17_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue17, this.xrTableCellNumberValue.Text, 17);
        }

        private void xrTableCellDayValue18_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue18, this.xrTableCellNumberValue.Text, 18);
        }

        private void xrTableCellDayValue19_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue19, this.xrTableCellNumberValue.Text, 19);
        }

        private void xrTableCellDayValue20_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue20, this.xrTableCellNumberValue.Text, 20);
        }

        private void xrTableCellDayValue21_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue21, this.xrTableCellNumberValue.Text, 21);
        }

        private void xrTableCellDayValue22_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue22, this.xrTableCellNumberValue.Text, 22);
        }

        private void xrTableCellDayValue23_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue23, this.xrTableCellNumberValue.Text, 23);
        }

        private void xrTableCellDayValue24_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue24, this.xrTableCellNumberValue.Text, 24);
        }

        private void xrTableCellDayValue25_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue25, this.xrTableCellNumberValue.Text, 25);
        }

        private void xrTableCellDayValue26_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue26, this.xrTableCellNumberValue.Text, 26);
        }

        private void xrTableCellDayValue27_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue27, this.xrTableCellNumberValue.Text, 27);
        }

        private void xrTableCellDayValue28_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue28, this.xrTableCellNumberValue.Text, 28);
        }

        private void xrTableCellDayValue29_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue29, this.xrTableCellNumberValue.Text, 29);
        }

        private void xrTableCellDayValue30_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue30, this.xrTableCellNumberValue.Text, 30);
        }

        private void xrTableCellDayValue31_BeforePrint(object sender, CancelEventArgs e)
        {
            // Day 31 is painted for every month; in a shorter month the cell prints blank, with
            // its layout colours, unless the row's Days list holds a Day 31 entry.
            PaintCell(xrTableCellDayValue31, this.xrTableCellNumberValue.Text, 31);
        }

        /// <summary>
        /// Disposes the component container when disposing is true, then lets XtraReport release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components is not null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
