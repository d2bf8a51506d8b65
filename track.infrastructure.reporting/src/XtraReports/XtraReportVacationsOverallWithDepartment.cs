/*
 * Builds a monthly vacation report in which the outer report steps through the selected months and
 * a nested detail report lists the result's rows for the current month, each with one cell per day
 * from 1 to 31. AddData must be called before printing: it stores the result, sets the logo and
 * user name, and makes the months the outer data source. Each time the outer report moves to a
 * month, its row-changed handler points the nested report at that month and year and writes the
 * per-day approved and not-approved totals. It also blanks the totals for days past the month's
 * end. Day cells fill themselves in BeforePrint from the current row's day list, and every
 * recolouring code path first records the cell's designer colours in a shared dictionary so later
 * months can restore them.
 */
using track.resources;
using Log = track.infrastructure.logging.AppLog;
using Localization = track.resources.Resources.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using track.application.Interfaces;
using track.resources.Resources.Localization;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using track.application.ReportViewModel;

using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using System.Drawing.Printing;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportVacationsOverallWithDepartment : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the report parameters (logo bytes, blank colour, number display option) and the
        /// current user's name; assigned in the constructor and read by every later step.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Whole result kept from AddData; the month row-changed handler filters its Rows and
        /// Totals per month, and returns early while this is still null.
        /// </summary>
        private VacationByGroupReportResult vacationByGroupResult;
        /// <summary>
        /// Remembers each cell's original BackColor and ForeColor, in that order, the first time
        /// DesignerColors sees the cell. It is keyed by the cell object and never cleared, so the
        /// captured colours last for the report's lifetime.
        /// </summary>
        private readonly Dictionary<XRTableCell, Color[]> cellDesignerColors = new Dictionary<XRTableCell, Color[]>();
        /// <summary>
        /// Container released by Dispose when it is non-null.
        /// </summary>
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
        /// <summary>
        /// Number cell of each nested row; the constructor may replace its text with a bracketed
        /// field name.
        /// </summary>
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
        /// ApplyTotalsToCells finds totals cells by name plus a day suffix from 1 to 31, so this
        /// cell with no suffix is never written by that lookup.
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
        /// <summary>
        /// As with the approved row, only the suffixed cells 1 to 31 of this row receive per-day
        /// values; this unsuffixed cell is not matched by name.
        /// </summary>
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
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell6;

        /// <summary>
        /// The order matters: InitializeComponent creates the labels that
        /// InitializeLanguageResource writes, and _logic must be set before its parameters are read
        /// below.
        /// </summary>
        public XtraReportVacationsOverallWithDepartment(ILogicContext logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;
            // When the option is on, the number cell's text becomes the bracketed field name
            // rhEmployeeNumber, so each nested row shows that field in place of the cell's
            // designed content.
            if(_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumberValue.Text = "[rhEmployeeNumber]";
            }            
        }

        /// <summary>
        /// Sets the fixed captions from the localization resources; it is public, so it can be
        /// called again to rewrite them.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Localization.Resx.VacationByGroup;
            xrLabel_report.Text = Localization.Resx.Report;
            xrLabel_DateHour.Text = Localization.Resx.DateHour;            
            xrLabel2.Text = Localization.Resx.User + ":";
            // The page info shows the text of this resource used as its format string, so the
            // resource controls how the page number and page count appear.
            xrPageInfo.Format = Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Loads one result into the report. Both the logo and user name are set here, and
        /// vacationByGroupResult is assigned before DataSource so the month row-changed handler
        /// finds data as soon as the report starts walking the months.
        /// </summary>
        public void AddData(VacationByGroupReportResult data, bool brandConfig)
        {
            // The logo is loaded when brandConfig is true, or when logo bytes exist and are
            // non-empty; otherwise the picture box keeps its designed image.
            if (brandConfig || ((_logic.Parameters.ParametersDto.CompanyLogoBytes != null) && (_logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0)))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);                
            }
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;            
            vacationByGroupResult = data;
            // One outer pass per selected month; the nested report is repeated inside each pass
            // with that month's rows.
            DataSource = data.SelectedMonths;
            // With no rows, the nested report's data source is left as it was; otherwise it starts
            // with the rows that share the first row's month.
            if (data.Rows.Count > 0)
            {
                int firstMonth = data.Rows.First().Month;
                // This first filter compares Month only. The row-changed handler later replaces it
                // with a filter on both month and year.
                List<VacationByGroupReportViewModel> secondBand = data.Rows.Where(x => x.Month == firstMonth).ToList();
                DetailReport.DataSource = secondBand;
            }
        }

        /// <summary>
        /// Runs each time the outer report moves to another selected month. It rebinds the nested
        /// report and refreshes the totals row, so the totals always follow the month being
        /// printed.
        /// </summary>
        private void XtraReportVacationsOverallWithDepartment_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            try
            {
                // The outer current row is a SelectedMonthViewModel; any other or missing row ends
                // the handler without changes.
                var currentMonth = GetCurrentRow() as SelectedMonthViewModel;
                if (currentMonth == null || vacationByGroupResult == null)
                {
                    return;
                }

                // Filtering on both month and year keeps, for example, March of one year apart
                // from March of the next when both are selected.
                List<VacationByGroupReportViewModel> secondBand = vacationByGroupResult.Rows.Where(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year).ToList();
                DetailReport.DataSource = secondBand;

                // Only the first matching totals row is used. When none matches, the totals cells
                // keep whatever was last written to them.
                var totals = vacationByGroupResult.Totals.FirstOrDefault(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year);
                if (totals != null)
                {
                    // For example, February 2024 gives 29, so the approved and not-approved cells
                    // for days 1 to 29 get values and those for days 30 and 31 are blanked;
                    // February 2023 gives 28 and blanks days 29 to 31.
                    int numberDays = DateTime.DaysInMonth(currentMonth.Year, currentMonth.Month);
                    ApplyTotalsToCells(totals, numberDays);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a month outside 1 to 12 in DaysInMonth or a too-short
                // day array, is logged with its message and swallowed, so printing continues with
                // whatever data source and totals were already set.
                Log.Log.Error("XtraReportVacationsOverallWithDepartment_DataSourceRowChanged (Portal): " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes the totals row for one month. Days 1 to numberDays take values from ApprovedByDay
        /// and NotApprovedByDay at index day minus one, so both arrays need at least numberDays
        /// entries. Days from numberDays plus one to 31 are cleared.
        /// </summary>
        private void ApplyTotalsToCells(VacationByGroupTotalsRowViewModel totals, int numberDays)
        {
            for (int i = 1; i <= numberDays; i++)
            {
                // FindControl with true searches nested controls by name; a name with no matching
                // cell gives null and that day is skipped.
                var xrTableCell = this.FindControl("xrTableCellTotalApproved" + i.ToString(), true) as XRTableCell;
                var xrTableCell2 = this.FindControl("xrTableCellTotalNotApproved" + i.ToString(), true) as XRTableCell;
                if (xrTableCell != null)
                {
                    // Restores the designer background, which a shorter earlier month may have
                    // replaced with the blank colour.
                    xrTableCell.BackColor = DesignerColors(xrTableCell)[0];
                    // The format keeps at most one decimal and always one integer digit, so 3
                    // prints as "3", 2.5 as "2.5" and 0 as "0".
                    xrTableCell.Text = totals.ApprovedByDay[i - 1].ToString("#0.#");
                }
                if (xrTableCell2 != null)
                {
                    xrTableCell2.BackColor = DesignerColors(xrTableCell2)[0];
                    xrTableCell2.Text = totals.NotApprovedByDay[i - 1].ToString("#0.#");
                }
            }
            // Days past the month's end get the blank colour and empty text; the loop above gives
            // real days their designer colour back when a later, longer month is printed.
            for (int i = numberDays + 1; i <= 31; i++)
            {
                var xrTableCell = this.FindControl("xrTableCellTotalApproved" + i.ToString(), true) as XRTableCell;
                var xrTableCell2 = this.FindControl("xrTableCellTotalNotApproved" + i.ToString(), true) as XRTableCell;
                if (xrTableCell != null)
                {
                    // The returned colours are not used here; the call only records the designer
                    // colours before the blank colour overwrites BackColor. Without it, a short
                    // first month would store the blank colour as the cell's designer colour.
                    DesignerColors(xrTableCell);
                    xrTableCell.BackColor = this._logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableCell.Text = string.Empty;
                }
                if (xrTableCell2 != null)
                {
                    DesignerColors(xrTableCell2);
                    xrTableCell2.BackColor = this._logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableCell2.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the cell's remembered colours, with index 0 as background and index 1 as text.
        /// On the first call for a cell it captures the cell's current colours, so that first call
        /// must come before any recolouring, which every caller in this class ensures.
        /// </summary>
        private Color[] DesignerColors(XRTableCell cell)
        {
            Color[] colors;
            if (!cellDesignerColors.TryGetValue(cell, out colors))
            {
                colors = new[] { cell.BackColor, cell.ForeColor };
                cellDesignerColors[cell] = colors;
            }
            return colors;
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
        }

        /// <summary>
        /// Fills one day cell of the current employee row from that row's Days list. Both number
        /// and the cell's prior content are ignored: the colour and text come only from the
        /// VacationByGroupDayViewModel whose Day equals day. When the row has no entry for that day
        /// the cell gets its designer colours back and empty text.
        /// </summary>
        private void PaintCell(XRTableCell xRTableCell, string number, int day)
        {
            // Inside the nested band, the outer current row is a month, so the cast gives null and
            // the row comes from DetailReport instead.
            var currentRow = GetCurrentRow() as VacationByGroupReportViewModel;
            if ((currentRow == null) && (DetailReport.GetCurrentRow() != null))
            {
                currentRow = DetailReport.GetCurrentRow() as VacationByGroupReportViewModel;
            }
            // A current row must exist at this point; the first day model whose Day equals day is
            // used if the list holds duplicates.
            VacationByGroupDayViewModel dayModel = currentRow.Days.FirstOrDefault(x => x.Day == day);
            // Captured before any change to the cell, so the first value recorded is the cell's
            // designed look.
            Color[] designerColors = DesignerColors(xRTableCell);
            if (dayModel == null)
            {
                xRTableCell.BackColor = designerColors[0];
                xRTableCell.ForeColor = designerColors[1];
                xRTableCell.Text = string.Empty;
                return;
            }
            // Both colours are HTML colour strings, such as "#FF0000" or a named colour, parsed by
            // ColorTranslator.FromHtml.
            xRTableCell.BackColor = ColorTranslator.FromHtml(dayModel.BackColor);
            xRTableCell.ForeColor = ColorTranslator.FromHtml(dayModel.TextColor);
            xRTableCell.Text = dayModel.Value;
        }

        /// <summary>
        /// Each day cell's BeforePrint passes its own day number, 1..31. Cells for days a month
        /// lacks receive no day model and are cleared.
        /// </summary>
        private void xrTableCellDayValue1_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue1, this.xrTableCellNumberValue.Text, 1);
        }
        private void xrTableCellDayValue2_BeforePrint(object sender, CancelEventArgs e)
        {
            // Like every handler below, this one differs only in the cell and the day number it
            // passes; the cell must match its day or the values shift columns.
            PaintCell(this.xrTableCellDayValue2, this.xrTableCellNumberValue.Text, 2);
        }
        private void xrTableCellDayValue3_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue3, this.xrTableCellNumberValue.Text, 3);
        }
        private void xrTableCellDayValue4_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue4, this.xrTableCellNumberValue.Text, 4);
        }
        private void xrTableCellDayValue5_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue5, this.xrTableCellNumberValue.Text, 5);
        }
        private void xrTableCellDayValue6_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue6, this.xrTableCellNumberValue.Text, 6);
        }
        private void xrTableCellDayValue7_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue7, this.xrTableCellNumberValue.Text, 7);
        }
        private void xrTableCellDayValue8_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue8, this.xrTableCellNumberValue.Text, 8);
        }
        private void xrTableCellDayValue9_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue9, this.xrTableCellNumberValue.Text, 9);
        }
        private void xrTableCellDayValue10_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue10, this.xrTableCellNumberValue.Text, 10);
        }
        private void xrTableCellDayValue11_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue11, this.xrTableCellNumberValue.Text, 11);
        }
        private void xrTableCellDayValue12_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue12, this.xrTableCellNumberValue.Text, 12);
        }
        private void xrTableCellDayValue13_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue13, this.xrTableCellNumberValue.Text, 13);
        }
        private void xrTableCellDayValue14_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue14, this.xrTableCellNumberValue.Text, 14);
        }
        private void xrTableCellDayValue15_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue15, this.xrTableCellNumberValue.Text, 15);
        }
        private void xrTableCellDayValue16_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue16, this.xrTableCellNumberValue.Text, 16);
        }
        private void xrTableCellDayValue17_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue17, this.xrTableCellNumberValue.Text, 17);
        }
        private void xrTableCellDayValue18_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue18, this.xrTableCellNumberValue.Text, 18);
        }
        private void xrTableCellDayValue19_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue19, this.xrTableCellNumberValue.Text, 19);
        }
        private void xrTableCellDayValue20_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue20, this.xrTableCellNumberValue.Text, 20);
        }
        private void xrTableCellDayValue21_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue21, this.xrTableCellNumberValue.Text, 21);
        }
        private void xrTableCellDayValue22_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue22, this.xrTableCellNumberValue.Text, 22);
        }
        private void xrTableCellDayValue23_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue23, this.xrTableCellNumberValue.Text, 23);
        }
        private void xrTableCellDayValue24_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue24, this.xrTableCellNumberValue.Text, 24);
        }
        private void xrTableCellDayValue25_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue25, this.xrTableCellNumberValue.Text, 25);
        }
        private void xrTableCellDayValue26_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue26, this.xrTableCellNumberValue.Text, 26);
        }
        private void xrTableCellDayValue27_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue27, this.xrTableCellNumberValue.Text, 27);
        }
        private void xrTableCellDayValue28_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue28, this.xrTableCellNumberValue.Text, 28);
        }
        private void xrTableCellDayValue29_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue29, this.xrTableCellNumberValue.Text, 29);
        }
        private void xrTableCellDayValue30_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(this.xrTableCellDayValue30, this.xrTableCellNumberValue.Text, 30);
        }
        private void xrTableCellDayValue31_BeforePrint(object sender, CancelEventArgs e)
        {
            // The highest day handled; only the 31 suffixed day-value cells are painted this way.
            PaintCell(this.xrTableCellDayValue31, this.xrTableCellNumberValue.Text, 31);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, while base.Dispose runs in both
            // cases so the report releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
