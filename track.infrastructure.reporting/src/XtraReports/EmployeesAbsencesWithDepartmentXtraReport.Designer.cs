using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class EmployeesAbsencesWithDepartmentXtraReport
    {
        /// <summary>
        /// The report's bands and controls (its designer code was lost), with its row and print
        /// handlers hooked.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.xrTableFixed = new XRTable();
            this.xrTableRow6 = new XRTableRow();
            this.xrTableCell72 = new XRTableCell();
            this.xrTableRow7 = new XRTableRow();
            this.xrTableCell74 = new XRTableCell();
            this.xrTableCell75 = new XRTableCell();
            this.xrTableCell76 = new XRTableCell();
            this.xrTableCellDayWeek1 = new XRTableCell();
            this.xrTableCellDayWeek2 = new XRTableCell();
            this.xrTableCellDayWeek3 = new XRTableCell();
            this.xrTableCellDayWeek4 = new XRTableCell();
            this.xrTableCellDayWeek5 = new XRTableCell();
            this.xrTableCellDayWeek6 = new XRTableCell();
            this.xrTableCellDayWeek7 = new XRTableCell();
            this.xrTableCellDayWeek8 = new XRTableCell();
            this.xrTableCellDayWeek16 = new XRTableCell();
            this.xrTableCell199 = new XRTableCell();
            this.xrTableCellDayWeek9 = new XRTableCell();
            this.xrTableCellDayWeek10 = new XRTableCell();
            this.xrTableCellDayWeek11 = new XRTableCell();
            this.xrTableCellDayWeek12 = new XRTableCell();
            this.xrTableCellDayWeek13 = new XRTableCell();
            this.xrTableCellDayWeek14 = new XRTableCell();
            this.xrTableCellDayWeek15 = new XRTableCell();
            this.xrTableCellDayWeek17 = new XRTableCell();
            this.xrTableCellDayWeek18 = new XRTableCell();
            this.xrTableCellDayWeek19 = new XRTableCell();
            this.xrTableCellDayWeek20 = new XRTableCell();
            this.xrTableCellDayWeek21 = new XRTableCell();
            this.xrTableCellDayWeek22 = new XRTableCell();
            this.xrTableCellDayWeek23 = new XRTableCell();
            this.xrTableCellDayWeek24 = new XRTableCell();
            this.xrTableCellDayWeek25 = new XRTableCell();
            this.xrTableCellDayWeek26 = new XRTableCell();
            this.xrTableCellDayWeek27 = new XRTableCell();
            this.xrTableCellDayWeek28 = new XRTableCell();
            this.xrTableCellDayWeek29 = new XRTableCell();
            this.xrTableCellDayWeek30 = new XRTableCell();
            this.xrTableCellDayWeek31 = new XRTableCell();
            this.xrTableCell201 = new XRTableCell();
            this.xrTableCell203 = new XRTableCell();
            this.xrTableCell205 = new XRTableCell();
            this.xrTable1 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCellNumber = new XRTableCell();
            this.xrTableCellName = new XRTableCell();
            this.xrTableCellDayValue1 = new XRTableCell();
            this.xrTableCellDayValue2 = new XRTableCell();
            this.xrTableCellDayValue3 = new XRTableCell();
            this.xrTableCellDayValue4 = new XRTableCell();
            this.xrTableCellDayValue5 = new XRTableCell();
            this.xrTableCellDayValue6 = new XRTableCell();
            this.xrTableCellDayValue7 = new XRTableCell();
            this.xrTableCellDayValue8 = new XRTableCell();
            this.xrTableCellDayValue9 = new XRTableCell();
            this.xrTableCellDayValue10 = new XRTableCell();
            this.xrTableCellDayValue11 = new XRTableCell();
            this.xrTableCellDayValue12 = new XRTableCell();
            this.xrTableCellDayValue13 = new XRTableCell();
            this.xrTableCellDayValue14 = new XRTableCell();
            this.xrTableCellDayValue15 = new XRTableCell();
            this.xrTableCellDayValue16 = new XRTableCell();
            this.xrTableCellDayValue17 = new XRTableCell();
            this.xrTableCellDayValue18 = new XRTableCell();
            this.xrTableCellDayValue19 = new XRTableCell();
            this.xrTableCellDayValue20 = new XRTableCell();
            this.xrTableCellDayValue21 = new XRTableCell();
            this.xrTableCellDayValue22 = new XRTableCell();
            this.xrTableCellDayValue23 = new XRTableCell();
            this.xrTableCellDayValue24 = new XRTableCell();
            this.xrTableCellDayValue25 = new XRTableCell();
            this.xrTableCellDayValue26 = new XRTableCell();
            this.xrTableCellDayValue27 = new XRTableCell();
            this.xrTableCellDayValue28 = new XRTableCell();
            this.xrTableCellDayValue29 = new XRTableCell();
            this.xrTableCellDayValue30 = new XRTableCell();
            this.xrTableCellDayValue31 = new XRTableCell();
            this.xrTableCellTotalVacancies = new XRTableCell();
            this.xrTableCellTotalInjustAbsences = new XRTableCell();
            this.xrTableCellTotalJustAbsences = new XRTableCell();
            this.BottomMargin = new BottomMarginBand();
            this.PageFooter = new PageFooterBand();
            this.xrLabel10 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.ReportHeader = new ReportHeaderBand();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrLabel_report = new XRLabel();
            this.xrLabelReportTitle = new XRLabel();
            this.xrPictureBox3 = new XRPictureBox();
            this.xrPageInfo = new XRPageInfo();
            this.xrLabelUsername = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLine1 = new XRLine();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrLabel_DateHour = new XRLabel();
            this.xrLine3 = new XRLine();
            this.xrTableCellDay1 = new XRTableCell();
            this.xrTableCellDay2 = new XRTableCell();
            this.xrTableCellDay3 = new XRTableCell();
            this.xrTableCellDay4 = new XRTableCell();
            this.xrTableCellDay5 = new XRTableCell();
            this.xrTableCellDay6 = new XRTableCell();
            this.xrTableCellDay7 = new XRTableCell();
            this.xrTableCellDay8 = new XRTableCell();
            this.xrTableCellDay9 = new XRTableCell();
            this.xrTableCellDay10 = new XRTableCell();
            this.xrTableCellDay11 = new XRTableCell();
            this.xrTableCellDay12 = new XRTableCell();
            this.xrTableCellDay13 = new XRTableCell();
            this.xrTableCellDay14 = new XRTableCell();
            this.xrTableCellDay15 = new XRTableCell();
            this.xrTableCellDay16 = new XRTableCell();
            this.xrTableCellDay17 = new XRTableCell();
            this.xrTableCellDay18 = new XRTableCell();
            this.xrTableCellDay19 = new XRTableCell();
            this.xrTableCellDay20 = new XRTableCell();
            this.xrTableCellDay21 = new XRTableCell();
            this.xrTableCellDay22 = new XRTableCell();
            this.xrTableCellDay23 = new XRTableCell();
            this.xrTableCellDay24 = new XRTableCell();
            this.xrTableCellDay25 = new XRTableCell();
            this.xrTableCellDay26 = new XRTableCell();
            this.xrTableCellDay27 = new XRTableCell();
            this.xrTableCellDay28 = new XRTableCell();
            this.xrTableCellDay29 = new XRTableCell();
            this.xrTableCellDay30 = new XRTableCell();
            this.xrTableCellDay31 = new XRTableCell();
            this.xrLabelMonth = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabelYear = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel1 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableFixed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // xrLabelMonth
            // 
            this.xrLabelMonth.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelMonth.StylePriority.UseBackColor = false;
            this.xrLabelMonth.Font = new DXFont("Arial", 9.75F);
            this.xrLabelMonth.StylePriority.UseFont = false;
            this.xrLabelMonth.LocationFloat = new PointFloat(0F, 77F);
            this.xrLabelMonth.Name = "xrLabelMonth";
            this.xrLabelMonth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelMonth.SizeF = new System.Drawing.SizeF(90F, 17F);
            // 
            // xrLabel12
            // 
            this.xrLabel12.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.LocationFloat = new PointFloat(90F, 77F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(30F, 17F);
            this.xrLabel12.Text = "-";
            this.xrLabel12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelYear
            // 
            this.xrLabelYear.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelYear.StylePriority.UseBackColor = false;
            this.xrLabelYear.Font = new DXFont("Arial", 9.75F);
            this.xrLabelYear.StylePriority.UseFont = false;
            this.xrLabelYear.LocationFloat = new PointFloat(120F, 77F);
            this.xrLabelYear.Name = "xrLabelYear";
            this.xrLabelYear.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelYear.SizeF = new System.Drawing.SizeF(90F, 17F);
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.LocationFloat = new PointFloat(0F, 0F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrLabel_report
            // 
            this.xrLabel_report.Font = new DXFont("Arial", 14.25F, DXFontStyle.Italic);
            this.xrLabel_report.StylePriority.UseFont = false;
            this.xrLabel_report.LocationFloat = new PointFloat(653F, 0F);
            this.xrLabel_report.Name = "xrLabel_report";
            this.xrLabel_report.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_report.SizeF = new System.Drawing.SizeF(390F, 27F);
            this.xrLabel_report.TextAlignment = TextAlignment.TopRight;
            this.xrLabel_report.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelReportTitle
            // 
            this.xrLabelReportTitle.Font = new DXFont("Arial", 14.25F, DXFontStyle.Bold);
            this.xrLabelReportTitle.StylePriority.UseFont = false;
            this.xrLabelReportTitle.LocationFloat = new PointFloat(653F, 27F);
            this.xrLabelReportTitle.Name = "xrLabelReportTitle";
            this.xrLabelReportTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReportTitle.SizeF = new System.Drawing.SizeF(390F, 37F);
            this.xrLabelReportTitle.TextAlignment = TextAlignment.TopRight;
            this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            // 
            // xrPictureBox3
            // 
            this.xrPictureBox3.LocationFloat = new PointFloat(1051F, 0F);
            this.xrPictureBox3.Name = "xrPictureBox3";
            this.xrPictureBox3.SizeF = new System.Drawing.SizeF(48F, 54F);
            this.xrPictureBox3.Sizing = ImageSizeMode.ZoomImage;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrPictureBox1,
            this.xrLabel_report,
            this.xrLabelReportTitle,
            this.xrPictureBox3,
            this.xrLabelMonth,
            this.xrLabel12,
            this.xrLabelYear});
            this.ReportHeader.HeightF = 100F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrTableFixed
            // 
            this.xrTableFixed.LocationFloat = new PointFloat(0F, 0F);
            this.xrTableFixed.Name = "xrTableFixed";
            this.xrTableFixed.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableFixed.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow6,
            this.xrTableRow7});
            this.xrTableFixed.SizeF = new System.Drawing.SizeF(1097F, 40F);
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell72,
            this.xrTableCell205,
            this.xrTableCellDay1,
            this.xrTableCellDay2,
            this.xrTableCellDay3,
            this.xrTableCellDay4,
            this.xrTableCellDay5,
            this.xrTableCellDay6,
            this.xrTableCellDay7,
            this.xrTableCellDay8,
            this.xrTableCellDay9,
            this.xrTableCellDay10,
            this.xrTableCellDay11,
            this.xrTableCellDay12,
            this.xrTableCellDay13,
            this.xrTableCellDay14,
            this.xrTableCellDay15,
            this.xrTableCellDay16,
            this.xrTableCellDay17,
            this.xrTableCellDay18,
            this.xrTableCellDay19,
            this.xrTableCellDay20,
            this.xrTableCellDay21,
            this.xrTableCellDay22,
            this.xrTableCellDay23,
            this.xrTableCellDay24,
            this.xrTableCellDay25,
            this.xrTableCellDay26,
            this.xrTableCellDay27,
            this.xrTableCellDay28,
            this.xrTableCellDay29,
            this.xrTableCellDay30,
            this.xrTableCellDay31,
            this.xrTableCell199});
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Weight = 1D;
            // 
            // xrTableCell72
            // 
            this.xrTableCell72.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell72.StylePriority.UseBackColor = false;
            this.xrTableCell72.Borders = BorderSide.All;
            this.xrTableCell72.StylePriority.UseBorders = false;
            this.xrTableCell72.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell72.StylePriority.UseFont = false;
            this.xrTableCell72.Name = "xrTableCell72";
            this.xrTableCell72.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell72.StylePriority.UseTextAlignment = false;
            this.xrTableCell72.Weight = 0.03646308113035551D;
            // 
            // xrTableCell205
            // 
            this.xrTableCell205.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell205.StylePriority.UseBackColor = false;
            this.xrTableCell205.Borders = BorderSide.All;
            this.xrTableCell205.StylePriority.UseBorders = false;
            this.xrTableCell205.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell205.StylePriority.UseFont = false;
            this.xrTableCell205.Name = "xrTableCell205";
            this.xrTableCell205.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell205.StylePriority.UseTextAlignment = false;
            this.xrTableCell205.Weight = 0.13673655423883319D;
            // 
            // xrTableCellDay1
            // 
            this.xrTableCellDay1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay1.StylePriority.UseBackColor = false;
            this.xrTableCellDay1.Borders = BorderSide.All;
            this.xrTableCellDay1.StylePriority.UseBorders = false;
            this.xrTableCellDay1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay1.StylePriority.UseFont = false;
            this.xrTableCellDay1.Name = "xrTableCellDay1";
            this.xrTableCellDay1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay1.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay1.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay2
            // 
            this.xrTableCellDay2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay2.StylePriority.UseBackColor = false;
            this.xrTableCellDay2.Borders = BorderSide.All;
            this.xrTableCellDay2.StylePriority.UseBorders = false;
            this.xrTableCellDay2.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay2.StylePriority.UseFont = false;
            this.xrTableCellDay2.Name = "xrTableCellDay2";
            this.xrTableCellDay2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay2.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay2.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay3
            // 
            this.xrTableCellDay3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay3.StylePriority.UseBackColor = false;
            this.xrTableCellDay3.Borders = BorderSide.All;
            this.xrTableCellDay3.StylePriority.UseBorders = false;
            this.xrTableCellDay3.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay3.StylePriority.UseFont = false;
            this.xrTableCellDay3.Name = "xrTableCellDay3";
            this.xrTableCellDay3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay3.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay3.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay4
            // 
            this.xrTableCellDay4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay4.StylePriority.UseBackColor = false;
            this.xrTableCellDay4.Borders = BorderSide.All;
            this.xrTableCellDay4.StylePriority.UseBorders = false;
            this.xrTableCellDay4.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay4.StylePriority.UseFont = false;
            this.xrTableCellDay4.Name = "xrTableCellDay4";
            this.xrTableCellDay4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay4.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay4.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay5
            // 
            this.xrTableCellDay5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay5.StylePriority.UseBackColor = false;
            this.xrTableCellDay5.Borders = BorderSide.All;
            this.xrTableCellDay5.StylePriority.UseBorders = false;
            this.xrTableCellDay5.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay5.StylePriority.UseFont = false;
            this.xrTableCellDay5.Name = "xrTableCellDay5";
            this.xrTableCellDay5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay5.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay5.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay6
            // 
            this.xrTableCellDay6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay6.StylePriority.UseBackColor = false;
            this.xrTableCellDay6.Borders = BorderSide.All;
            this.xrTableCellDay6.StylePriority.UseBorders = false;
            this.xrTableCellDay6.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay6.StylePriority.UseFont = false;
            this.xrTableCellDay6.Name = "xrTableCellDay6";
            this.xrTableCellDay6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay6.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay6.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay7
            // 
            this.xrTableCellDay7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay7.StylePriority.UseBackColor = false;
            this.xrTableCellDay7.Borders = BorderSide.All;
            this.xrTableCellDay7.StylePriority.UseBorders = false;
            this.xrTableCellDay7.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay7.StylePriority.UseFont = false;
            this.xrTableCellDay7.Name = "xrTableCellDay7";
            this.xrTableCellDay7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay7.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay7.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay8
            // 
            this.xrTableCellDay8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay8.StylePriority.UseBackColor = false;
            this.xrTableCellDay8.Borders = BorderSide.All;
            this.xrTableCellDay8.StylePriority.UseBorders = false;
            this.xrTableCellDay8.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay8.StylePriority.UseFont = false;
            this.xrTableCellDay8.Name = "xrTableCellDay8";
            this.xrTableCellDay8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay8.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay8.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay9
            // 
            this.xrTableCellDay9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay9.StylePriority.UseBackColor = false;
            this.xrTableCellDay9.Borders = BorderSide.All;
            this.xrTableCellDay9.StylePriority.UseBorders = false;
            this.xrTableCellDay9.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay9.StylePriority.UseFont = false;
            this.xrTableCellDay9.Name = "xrTableCellDay9";
            this.xrTableCellDay9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay9.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay9.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay10
            // 
            this.xrTableCellDay10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay10.StylePriority.UseBackColor = false;
            this.xrTableCellDay10.Borders = BorderSide.All;
            this.xrTableCellDay10.StylePriority.UseBorders = false;
            this.xrTableCellDay10.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay10.StylePriority.UseFont = false;
            this.xrTableCellDay10.Name = "xrTableCellDay10";
            this.xrTableCellDay10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay10.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay10.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay11
            // 
            this.xrTableCellDay11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay11.StylePriority.UseBackColor = false;
            this.xrTableCellDay11.Borders = BorderSide.All;
            this.xrTableCellDay11.StylePriority.UseBorders = false;
            this.xrTableCellDay11.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay11.StylePriority.UseFont = false;
            this.xrTableCellDay11.Name = "xrTableCellDay11";
            this.xrTableCellDay11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay11.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay11.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay12
            // 
            this.xrTableCellDay12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay12.StylePriority.UseBackColor = false;
            this.xrTableCellDay12.Borders = BorderSide.All;
            this.xrTableCellDay12.StylePriority.UseBorders = false;
            this.xrTableCellDay12.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay12.StylePriority.UseFont = false;
            this.xrTableCellDay12.Name = "xrTableCellDay12";
            this.xrTableCellDay12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay12.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay12.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay13
            // 
            this.xrTableCellDay13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay13.StylePriority.UseBackColor = false;
            this.xrTableCellDay13.Borders = BorderSide.All;
            this.xrTableCellDay13.StylePriority.UseBorders = false;
            this.xrTableCellDay13.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay13.StylePriority.UseFont = false;
            this.xrTableCellDay13.Name = "xrTableCellDay13";
            this.xrTableCellDay13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay13.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay13.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay14
            // 
            this.xrTableCellDay14.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay14.StylePriority.UseBackColor = false;
            this.xrTableCellDay14.Borders = BorderSide.All;
            this.xrTableCellDay14.StylePriority.UseBorders = false;
            this.xrTableCellDay14.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay14.StylePriority.UseFont = false;
            this.xrTableCellDay14.Name = "xrTableCellDay14";
            this.xrTableCellDay14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay14.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay14.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay15
            // 
            this.xrTableCellDay15.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay15.StylePriority.UseBackColor = false;
            this.xrTableCellDay15.Borders = BorderSide.All;
            this.xrTableCellDay15.StylePriority.UseBorders = false;
            this.xrTableCellDay15.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay15.StylePriority.UseFont = false;
            this.xrTableCellDay15.Name = "xrTableCellDay15";
            this.xrTableCellDay15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay15.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay15.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay16
            // 
            this.xrTableCellDay16.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay16.StylePriority.UseBackColor = false;
            this.xrTableCellDay16.Borders = BorderSide.All;
            this.xrTableCellDay16.StylePriority.UseBorders = false;
            this.xrTableCellDay16.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay16.StylePriority.UseFont = false;
            this.xrTableCellDay16.Name = "xrTableCellDay16";
            this.xrTableCellDay16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay16.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay16.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay17
            // 
            this.xrTableCellDay17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay17.StylePriority.UseBackColor = false;
            this.xrTableCellDay17.Borders = BorderSide.All;
            this.xrTableCellDay17.StylePriority.UseBorders = false;
            this.xrTableCellDay17.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay17.StylePriority.UseFont = false;
            this.xrTableCellDay17.Name = "xrTableCellDay17";
            this.xrTableCellDay17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay17.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay17.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay18
            // 
            this.xrTableCellDay18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay18.StylePriority.UseBackColor = false;
            this.xrTableCellDay18.Borders = BorderSide.All;
            this.xrTableCellDay18.StylePriority.UseBorders = false;
            this.xrTableCellDay18.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay18.StylePriority.UseFont = false;
            this.xrTableCellDay18.Name = "xrTableCellDay18";
            this.xrTableCellDay18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay18.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay18.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay19
            // 
            this.xrTableCellDay19.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay19.StylePriority.UseBackColor = false;
            this.xrTableCellDay19.Borders = BorderSide.All;
            this.xrTableCellDay19.StylePriority.UseBorders = false;
            this.xrTableCellDay19.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay19.StylePriority.UseFont = false;
            this.xrTableCellDay19.Name = "xrTableCellDay19";
            this.xrTableCellDay19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay19.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay19.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay20
            // 
            this.xrTableCellDay20.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay20.StylePriority.UseBackColor = false;
            this.xrTableCellDay20.Borders = BorderSide.All;
            this.xrTableCellDay20.StylePriority.UseBorders = false;
            this.xrTableCellDay20.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay20.StylePriority.UseFont = false;
            this.xrTableCellDay20.Name = "xrTableCellDay20";
            this.xrTableCellDay20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay20.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay20.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay21
            // 
            this.xrTableCellDay21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay21.StylePriority.UseBackColor = false;
            this.xrTableCellDay21.Borders = BorderSide.All;
            this.xrTableCellDay21.StylePriority.UseBorders = false;
            this.xrTableCellDay21.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay21.StylePriority.UseFont = false;
            this.xrTableCellDay21.Name = "xrTableCellDay21";
            this.xrTableCellDay21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay21.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay21.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay22
            // 
            this.xrTableCellDay22.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay22.StylePriority.UseBackColor = false;
            this.xrTableCellDay22.Borders = BorderSide.All;
            this.xrTableCellDay22.StylePriority.UseBorders = false;
            this.xrTableCellDay22.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay22.StylePriority.UseFont = false;
            this.xrTableCellDay22.Name = "xrTableCellDay22";
            this.xrTableCellDay22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay22.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay22.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay23
            // 
            this.xrTableCellDay23.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay23.StylePriority.UseBackColor = false;
            this.xrTableCellDay23.Borders = BorderSide.All;
            this.xrTableCellDay23.StylePriority.UseBorders = false;
            this.xrTableCellDay23.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay23.StylePriority.UseFont = false;
            this.xrTableCellDay23.Name = "xrTableCellDay23";
            this.xrTableCellDay23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay23.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay23.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay24
            // 
            this.xrTableCellDay24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay24.StylePriority.UseBackColor = false;
            this.xrTableCellDay24.Borders = BorderSide.All;
            this.xrTableCellDay24.StylePriority.UseBorders = false;
            this.xrTableCellDay24.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay24.StylePriority.UseFont = false;
            this.xrTableCellDay24.Name = "xrTableCellDay24";
            this.xrTableCellDay24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay24.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay24.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay25
            // 
            this.xrTableCellDay25.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay25.StylePriority.UseBackColor = false;
            this.xrTableCellDay25.Borders = BorderSide.All;
            this.xrTableCellDay25.StylePriority.UseBorders = false;
            this.xrTableCellDay25.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay25.StylePriority.UseFont = false;
            this.xrTableCellDay25.Name = "xrTableCellDay25";
            this.xrTableCellDay25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay25.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay25.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay26
            // 
            this.xrTableCellDay26.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay26.StylePriority.UseBackColor = false;
            this.xrTableCellDay26.Borders = BorderSide.All;
            this.xrTableCellDay26.StylePriority.UseBorders = false;
            this.xrTableCellDay26.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay26.StylePriority.UseFont = false;
            this.xrTableCellDay26.Name = "xrTableCellDay26";
            this.xrTableCellDay26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay26.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay26.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay27
            // 
            this.xrTableCellDay27.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay27.StylePriority.UseBackColor = false;
            this.xrTableCellDay27.Borders = BorderSide.All;
            this.xrTableCellDay27.StylePriority.UseBorders = false;
            this.xrTableCellDay27.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay27.StylePriority.UseFont = false;
            this.xrTableCellDay27.Name = "xrTableCellDay27";
            this.xrTableCellDay27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay27.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay27.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay28
            // 
            this.xrTableCellDay28.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay28.StylePriority.UseBackColor = false;
            this.xrTableCellDay28.Borders = BorderSide.All;
            this.xrTableCellDay28.StylePriority.UseBorders = false;
            this.xrTableCellDay28.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay28.StylePriority.UseFont = false;
            this.xrTableCellDay28.Name = "xrTableCellDay28";
            this.xrTableCellDay28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay28.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay28.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay29
            // 
            this.xrTableCellDay29.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay29.StylePriority.UseBackColor = false;
            this.xrTableCellDay29.Borders = BorderSide.All;
            this.xrTableCellDay29.StylePriority.UseBorders = false;
            this.xrTableCellDay29.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay29.StylePriority.UseFont = false;
            this.xrTableCellDay29.Name = "xrTableCellDay29";
            this.xrTableCellDay29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay29.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay29.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay30
            // 
            this.xrTableCellDay30.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay30.StylePriority.UseBackColor = false;
            this.xrTableCellDay30.Borders = BorderSide.All;
            this.xrTableCellDay30.StylePriority.UseBorders = false;
            this.xrTableCellDay30.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay30.StylePriority.UseFont = false;
            this.xrTableCellDay30.Name = "xrTableCellDay30";
            this.xrTableCellDay30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay30.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay30.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDay31
            // 
            this.xrTableCellDay31.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay31.StylePriority.UseBackColor = false;
            this.xrTableCellDay31.Borders = BorderSide.All;
            this.xrTableCellDay31.StylePriority.UseBorders = false;
            this.xrTableCellDay31.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDay31.StylePriority.UseFont = false;
            this.xrTableCellDay31.Name = "xrTableCellDay31";
            this.xrTableCellDay31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay31.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay31.Weight = 0.022789425706472195D;
            // 
            // xrTableCell199
            // 
            this.xrTableCell199.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell199.StylePriority.UseBackColor = false;
            this.xrTableCell199.Borders = BorderSide.All;
            this.xrTableCell199.StylePriority.UseBorders = false;
            this.xrTableCell199.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell199.StylePriority.UseFont = false;
            this.xrTableCell199.Name = "xrTableCell199";
            this.xrTableCell199.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell199.StylePriority.UseTextAlignment = false;
            this.xrTableCell199.Weight = 0.1203281677301732D;
            // 
            // xrTableRow7
            // 
            this.xrTableRow7.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell74,
            this.xrTableCell75,
            this.xrTableCellDayWeek1,
            this.xrTableCellDayWeek2,
            this.xrTableCellDayWeek3,
            this.xrTableCellDayWeek4,
            this.xrTableCellDayWeek5,
            this.xrTableCellDayWeek6,
            this.xrTableCellDayWeek7,
            this.xrTableCellDayWeek8,
            this.xrTableCellDayWeek9,
            this.xrTableCellDayWeek10,
            this.xrTableCellDayWeek11,
            this.xrTableCellDayWeek12,
            this.xrTableCellDayWeek13,
            this.xrTableCellDayWeek14,
            this.xrTableCellDayWeek15,
            this.xrTableCellDayWeek16,
            this.xrTableCellDayWeek17,
            this.xrTableCellDayWeek18,
            this.xrTableCellDayWeek19,
            this.xrTableCellDayWeek20,
            this.xrTableCellDayWeek21,
            this.xrTableCellDayWeek22,
            this.xrTableCellDayWeek23,
            this.xrTableCellDayWeek24,
            this.xrTableCellDayWeek25,
            this.xrTableCellDayWeek26,
            this.xrTableCellDayWeek27,
            this.xrTableCellDayWeek28,
            this.xrTableCellDayWeek29,
            this.xrTableCellDayWeek30,
            this.xrTableCellDayWeek31,
            this.xrTableCell201,
            this.xrTableCell203,
            this.xrTableCell76});
            this.xrTableRow7.Name = "xrTableRow7";
            this.xrTableRow7.Weight = 1D;
            // 
            // xrTableCell74
            // 
            this.xrTableCell74.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell74.StylePriority.UseBackColor = false;
            this.xrTableCell74.Borders = BorderSide.All;
            this.xrTableCell74.StylePriority.UseBorders = false;
            this.xrTableCell74.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell74.StylePriority.UseFont = false;
            this.xrTableCell74.Name = "xrTableCell74";
            this.xrTableCell74.Text = "Nº";
            this.xrTableCell74.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell74.StylePriority.UseTextAlignment = false;
            this.xrTableCell74.Weight = 0.03646308113035551D;
            // 
            // xrTableCell75
            // 
            this.xrTableCell75.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell75.StylePriority.UseBackColor = false;
            this.xrTableCell75.Borders = BorderSide.All;
            this.xrTableCell75.StylePriority.UseBorders = false;
            this.xrTableCell75.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell75.StylePriority.UseFont = false;
            this.xrTableCell75.Name = "xrTableCell75";
            this.xrTableCell75.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell75.StylePriority.UseTextAlignment = false;
            this.xrTableCell75.Weight = 0.13673655423883319D;
            // 
            // xrTableCellDayWeek1
            // 
            this.xrTableCellDayWeek1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek1.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek1.Borders = BorderSide.All;
            this.xrTableCellDayWeek1.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek1.StylePriority.UseFont = false;
            this.xrTableCellDayWeek1.Name = "xrTableCellDayWeek1";
            this.xrTableCellDayWeek1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek1.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek1.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek2
            // 
            this.xrTableCellDayWeek2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek2.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek2.Borders = BorderSide.All;
            this.xrTableCellDayWeek2.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek2.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek2.StylePriority.UseFont = false;
            this.xrTableCellDayWeek2.Name = "xrTableCellDayWeek2";
            this.xrTableCellDayWeek2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek2.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek2.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek3
            // 
            this.xrTableCellDayWeek3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek3.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek3.Borders = BorderSide.All;
            this.xrTableCellDayWeek3.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek3.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek3.StylePriority.UseFont = false;
            this.xrTableCellDayWeek3.Name = "xrTableCellDayWeek3";
            this.xrTableCellDayWeek3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek3.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek3.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek4
            // 
            this.xrTableCellDayWeek4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek4.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek4.Borders = BorderSide.All;
            this.xrTableCellDayWeek4.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek4.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek4.StylePriority.UseFont = false;
            this.xrTableCellDayWeek4.Name = "xrTableCellDayWeek4";
            this.xrTableCellDayWeek4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek4.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek4.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek5
            // 
            this.xrTableCellDayWeek5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek5.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek5.Borders = BorderSide.All;
            this.xrTableCellDayWeek5.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek5.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek5.StylePriority.UseFont = false;
            this.xrTableCellDayWeek5.Name = "xrTableCellDayWeek5";
            this.xrTableCellDayWeek5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek5.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek5.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek6
            // 
            this.xrTableCellDayWeek6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek6.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek6.Borders = BorderSide.All;
            this.xrTableCellDayWeek6.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek6.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek6.StylePriority.UseFont = false;
            this.xrTableCellDayWeek6.Name = "xrTableCellDayWeek6";
            this.xrTableCellDayWeek6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek6.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek6.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek7
            // 
            this.xrTableCellDayWeek7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek7.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek7.Borders = BorderSide.All;
            this.xrTableCellDayWeek7.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek7.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek7.StylePriority.UseFont = false;
            this.xrTableCellDayWeek7.Name = "xrTableCellDayWeek7";
            this.xrTableCellDayWeek7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek7.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek7.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek8
            // 
            this.xrTableCellDayWeek8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek8.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek8.Borders = BorderSide.All;
            this.xrTableCellDayWeek8.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek8.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek8.StylePriority.UseFont = false;
            this.xrTableCellDayWeek8.Name = "xrTableCellDayWeek8";
            this.xrTableCellDayWeek8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek8.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek8.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek9
            // 
            this.xrTableCellDayWeek9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek9.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek9.Borders = BorderSide.All;
            this.xrTableCellDayWeek9.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek9.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek9.StylePriority.UseFont = false;
            this.xrTableCellDayWeek9.Name = "xrTableCellDayWeek9";
            this.xrTableCellDayWeek9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek9.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek9.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek10
            // 
            this.xrTableCellDayWeek10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek10.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek10.Borders = BorderSide.All;
            this.xrTableCellDayWeek10.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek10.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek10.StylePriority.UseFont = false;
            this.xrTableCellDayWeek10.Name = "xrTableCellDayWeek10";
            this.xrTableCellDayWeek10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek10.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek10.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek11
            // 
            this.xrTableCellDayWeek11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek11.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek11.Borders = BorderSide.All;
            this.xrTableCellDayWeek11.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek11.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek11.StylePriority.UseFont = false;
            this.xrTableCellDayWeek11.Name = "xrTableCellDayWeek11";
            this.xrTableCellDayWeek11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek11.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek11.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek12
            // 
            this.xrTableCellDayWeek12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek12.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek12.Borders = BorderSide.All;
            this.xrTableCellDayWeek12.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek12.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek12.StylePriority.UseFont = false;
            this.xrTableCellDayWeek12.Name = "xrTableCellDayWeek12";
            this.xrTableCellDayWeek12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek12.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek12.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek13
            // 
            this.xrTableCellDayWeek13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek13.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek13.Borders = BorderSide.All;
            this.xrTableCellDayWeek13.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek13.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek13.StylePriority.UseFont = false;
            this.xrTableCellDayWeek13.Name = "xrTableCellDayWeek13";
            this.xrTableCellDayWeek13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek13.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek13.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek14
            // 
            this.xrTableCellDayWeek14.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek14.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek14.Borders = BorderSide.All;
            this.xrTableCellDayWeek14.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek14.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek14.StylePriority.UseFont = false;
            this.xrTableCellDayWeek14.Name = "xrTableCellDayWeek14";
            this.xrTableCellDayWeek14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek14.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek14.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek15
            // 
            this.xrTableCellDayWeek15.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek15.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek15.Borders = BorderSide.All;
            this.xrTableCellDayWeek15.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek15.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek15.StylePriority.UseFont = false;
            this.xrTableCellDayWeek15.Name = "xrTableCellDayWeek15";
            this.xrTableCellDayWeek15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek15.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek15.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek16
            // 
            this.xrTableCellDayWeek16.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek16.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek16.Borders = BorderSide.All;
            this.xrTableCellDayWeek16.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek16.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek16.StylePriority.UseFont = false;
            this.xrTableCellDayWeek16.Name = "xrTableCellDayWeek16";
            this.xrTableCellDayWeek16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek16.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek16.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek17
            // 
            this.xrTableCellDayWeek17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek17.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek17.Borders = BorderSide.All;
            this.xrTableCellDayWeek17.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek17.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek17.StylePriority.UseFont = false;
            this.xrTableCellDayWeek17.Name = "xrTableCellDayWeek17";
            this.xrTableCellDayWeek17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek17.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek17.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek18
            // 
            this.xrTableCellDayWeek18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek18.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek18.Borders = BorderSide.All;
            this.xrTableCellDayWeek18.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek18.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek18.StylePriority.UseFont = false;
            this.xrTableCellDayWeek18.Name = "xrTableCellDayWeek18";
            this.xrTableCellDayWeek18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek18.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek18.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek19
            // 
            this.xrTableCellDayWeek19.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek19.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek19.Borders = BorderSide.All;
            this.xrTableCellDayWeek19.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek19.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek19.StylePriority.UseFont = false;
            this.xrTableCellDayWeek19.Name = "xrTableCellDayWeek19";
            this.xrTableCellDayWeek19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek19.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek19.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek20
            // 
            this.xrTableCellDayWeek20.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek20.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek20.Borders = BorderSide.All;
            this.xrTableCellDayWeek20.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek20.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek20.StylePriority.UseFont = false;
            this.xrTableCellDayWeek20.Name = "xrTableCellDayWeek20";
            this.xrTableCellDayWeek20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek20.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek20.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek21
            // 
            this.xrTableCellDayWeek21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek21.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek21.Borders = BorderSide.All;
            this.xrTableCellDayWeek21.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek21.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek21.StylePriority.UseFont = false;
            this.xrTableCellDayWeek21.Name = "xrTableCellDayWeek21";
            this.xrTableCellDayWeek21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek21.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek21.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek22
            // 
            this.xrTableCellDayWeek22.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek22.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek22.Borders = BorderSide.All;
            this.xrTableCellDayWeek22.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek22.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek22.StylePriority.UseFont = false;
            this.xrTableCellDayWeek22.Name = "xrTableCellDayWeek22";
            this.xrTableCellDayWeek22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek22.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek22.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek23
            // 
            this.xrTableCellDayWeek23.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek23.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek23.Borders = BorderSide.All;
            this.xrTableCellDayWeek23.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek23.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek23.StylePriority.UseFont = false;
            this.xrTableCellDayWeek23.Name = "xrTableCellDayWeek23";
            this.xrTableCellDayWeek23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek23.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek23.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek24
            // 
            this.xrTableCellDayWeek24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek24.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek24.Borders = BorderSide.All;
            this.xrTableCellDayWeek24.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek24.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek24.StylePriority.UseFont = false;
            this.xrTableCellDayWeek24.Name = "xrTableCellDayWeek24";
            this.xrTableCellDayWeek24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek24.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek24.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek25
            // 
            this.xrTableCellDayWeek25.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek25.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek25.Borders = BorderSide.All;
            this.xrTableCellDayWeek25.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek25.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek25.StylePriority.UseFont = false;
            this.xrTableCellDayWeek25.Name = "xrTableCellDayWeek25";
            this.xrTableCellDayWeek25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek25.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek25.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek26
            // 
            this.xrTableCellDayWeek26.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek26.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek26.Borders = BorderSide.All;
            this.xrTableCellDayWeek26.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek26.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek26.StylePriority.UseFont = false;
            this.xrTableCellDayWeek26.Name = "xrTableCellDayWeek26";
            this.xrTableCellDayWeek26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek26.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek26.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek27
            // 
            this.xrTableCellDayWeek27.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek27.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek27.Borders = BorderSide.All;
            this.xrTableCellDayWeek27.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek27.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek27.StylePriority.UseFont = false;
            this.xrTableCellDayWeek27.Name = "xrTableCellDayWeek27";
            this.xrTableCellDayWeek27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek27.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek27.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek28
            // 
            this.xrTableCellDayWeek28.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek28.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek28.Borders = BorderSide.All;
            this.xrTableCellDayWeek28.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek28.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek28.StylePriority.UseFont = false;
            this.xrTableCellDayWeek28.Name = "xrTableCellDayWeek28";
            this.xrTableCellDayWeek28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek28.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek28.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek29
            // 
            this.xrTableCellDayWeek29.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek29.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek29.Borders = BorderSide.All;
            this.xrTableCellDayWeek29.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek29.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek29.StylePriority.UseFont = false;
            this.xrTableCellDayWeek29.Name = "xrTableCellDayWeek29";
            this.xrTableCellDayWeek29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek29.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek29.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek30
            // 
            this.xrTableCellDayWeek30.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek30.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek30.Borders = BorderSide.All;
            this.xrTableCellDayWeek30.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek30.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek30.StylePriority.UseFont = false;
            this.xrTableCellDayWeek30.Name = "xrTableCellDayWeek30";
            this.xrTableCellDayWeek30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek30.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek30.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayWeek31
            // 
            this.xrTableCellDayWeek31.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDayWeek31.StylePriority.UseBackColor = false;
            this.xrTableCellDayWeek31.Borders = BorderSide.All;
            this.xrTableCellDayWeek31.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek31.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellDayWeek31.StylePriority.UseFont = false;
            this.xrTableCellDayWeek31.Name = "xrTableCellDayWeek31";
            this.xrTableCellDayWeek31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek31.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayWeek31.Weight = 0.022789425706472195D;
            // 
            // xrTableCell201
            // 
            this.xrTableCell201.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell201.StylePriority.UseBackColor = false;
            this.xrTableCell201.Borders = BorderSide.All;
            this.xrTableCell201.StylePriority.UseBorders = false;
            this.xrTableCell201.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell201.StylePriority.UseFont = false;
            this.xrTableCell201.Name = "xrTableCell201";
            this.xrTableCell201.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell201.StylePriority.UseTextAlignment = false;
            this.xrTableCell201.Weight = 0.040109389243391066D;
            // 
            // xrTableCell203
            // 
            this.xrTableCell203.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell203.StylePriority.UseBackColor = false;
            this.xrTableCell203.Borders = BorderSide.All;
            this.xrTableCell203.StylePriority.UseBorders = false;
            this.xrTableCell203.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell203.StylePriority.UseFont = false;
            this.xrTableCell203.Name = "xrTableCell203";
            this.xrTableCell203.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell203.StylePriority.UseTextAlignment = false;
            this.xrTableCell203.Weight = 0.040109389243391066D;
            // 
            // xrTableCell76
            // 
            this.xrTableCell76.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell76.StylePriority.UseBackColor = false;
            this.xrTableCell76.Borders = BorderSide.All;
            this.xrTableCell76.StylePriority.UseBorders = false;
            this.xrTableCell76.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell76.StylePriority.UseFont = false;
            this.xrTableCell76.Name = "xrTableCell76";
            this.xrTableCell76.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell76.StylePriority.UseTextAlignment = false;
            this.xrTableCell76.Weight = 0.040109389243391066D;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel5
            // 
            this.xrLabel5.Font = new DXFont("Arial", 9.75F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.LocationFloat = new PointFloat(100F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(500F, 20F);
            this.xrLabel5.Text = "[department]";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrTableFixed,
            this.xrLabel1,
            this.xrLabel5});
            this.GroupHeader1.HeightF = 45F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            this.xrTableFixed.LocationFloat = new PointFloat(0F, 22F);
            // 
            // xrTable1
            // 
            this.xrTable1.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable1.SizeF = new System.Drawing.SizeF(1097F, 20F);
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellNumber,
            this.xrTableCellName,
            this.xrTableCellDayValue1,
            this.xrTableCellDayValue2,
            this.xrTableCellDayValue3,
            this.xrTableCellDayValue4,
            this.xrTableCellDayValue5,
            this.xrTableCellDayValue6,
            this.xrTableCellDayValue7,
            this.xrTableCellDayValue8,
            this.xrTableCellDayValue9,
            this.xrTableCellDayValue10,
            this.xrTableCellDayValue11,
            this.xrTableCellDayValue12,
            this.xrTableCellDayValue13,
            this.xrTableCellDayValue14,
            this.xrTableCellDayValue15,
            this.xrTableCellDayValue16,
            this.xrTableCellDayValue17,
            this.xrTableCellDayValue18,
            this.xrTableCellDayValue19,
            this.xrTableCellDayValue20,
            this.xrTableCellDayValue21,
            this.xrTableCellDayValue22,
            this.xrTableCellDayValue23,
            this.xrTableCellDayValue24,
            this.xrTableCellDayValue25,
            this.xrTableCellDayValue26,
            this.xrTableCellDayValue27,
            this.xrTableCellDayValue28,
            this.xrTableCellDayValue29,
            this.xrTableCellDayValue30,
            this.xrTableCellDayValue31,
            this.xrTableCellTotalVacancies,
            this.xrTableCellTotalInjustAbsences,
            this.xrTableCellTotalJustAbsences});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCellNumber
            // 
            this.xrTableCellNumber.Borders = BorderSide.All;
            this.xrTableCellNumber.StylePriority.UseBorders = false;
            this.xrTableCellNumber.Font = new DXFont("Arial", 8F);
            this.xrTableCellNumber.StylePriority.UseFont = false;
            this.xrTableCellNumber.Name = "xrTableCellNumber";
            this.xrTableCellNumber.Text = "[number]";
            this.xrTableCellNumber.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellNumber.StylePriority.UseTextAlignment = false;
            this.xrTableCellNumber.Weight = 0.03646308113035551D;
            // 
            // xrTableCellName
            // 
            this.xrTableCellName.Borders = BorderSide.All;
            this.xrTableCellName.StylePriority.UseBorders = false;
            this.xrTableCellName.Font = new DXFont("Arial", 8F);
            this.xrTableCellName.StylePriority.UseFont = false;
            this.xrTableCellName.Name = "xrTableCellName";
            this.xrTableCellName.Text = "[name]";
            this.xrTableCellName.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellName.StylePriority.UseTextAlignment = false;
            this.xrTableCellName.Weight = 0.13673655423883319D;
            // 
            // xrTableCellDayValue1
            // 
            this.xrTableCellDayValue1.Borders = BorderSide.All;
            this.xrTableCellDayValue1.StylePriority.UseBorders = false;
            this.xrTableCellDayValue1.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue1.StylePriority.UseFont = false;
            this.xrTableCellDayValue1.Name = "xrTableCellDayValue1";
            this.xrTableCellDayValue1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue1.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue1.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue2
            // 
            this.xrTableCellDayValue2.Borders = BorderSide.All;
            this.xrTableCellDayValue2.StylePriority.UseBorders = false;
            this.xrTableCellDayValue2.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue2.StylePriority.UseFont = false;
            this.xrTableCellDayValue2.Name = "xrTableCellDayValue2";
            this.xrTableCellDayValue2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue2.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue2.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue3
            // 
            this.xrTableCellDayValue3.Borders = BorderSide.All;
            this.xrTableCellDayValue3.StylePriority.UseBorders = false;
            this.xrTableCellDayValue3.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue3.StylePriority.UseFont = false;
            this.xrTableCellDayValue3.Name = "xrTableCellDayValue3";
            this.xrTableCellDayValue3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue3.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue3.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue4
            // 
            this.xrTableCellDayValue4.Borders = BorderSide.All;
            this.xrTableCellDayValue4.StylePriority.UseBorders = false;
            this.xrTableCellDayValue4.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue4.StylePriority.UseFont = false;
            this.xrTableCellDayValue4.Name = "xrTableCellDayValue4";
            this.xrTableCellDayValue4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue4.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue4.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue5
            // 
            this.xrTableCellDayValue5.Borders = BorderSide.All;
            this.xrTableCellDayValue5.StylePriority.UseBorders = false;
            this.xrTableCellDayValue5.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue5.StylePriority.UseFont = false;
            this.xrTableCellDayValue5.Name = "xrTableCellDayValue5";
            this.xrTableCellDayValue5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue5.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue5.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue6
            // 
            this.xrTableCellDayValue6.Borders = BorderSide.All;
            this.xrTableCellDayValue6.StylePriority.UseBorders = false;
            this.xrTableCellDayValue6.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue6.StylePriority.UseFont = false;
            this.xrTableCellDayValue6.Name = "xrTableCellDayValue6";
            this.xrTableCellDayValue6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue6.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue6.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue7
            // 
            this.xrTableCellDayValue7.Borders = BorderSide.All;
            this.xrTableCellDayValue7.StylePriority.UseBorders = false;
            this.xrTableCellDayValue7.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue7.StylePriority.UseFont = false;
            this.xrTableCellDayValue7.Name = "xrTableCellDayValue7";
            this.xrTableCellDayValue7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue7.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue7.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue8
            // 
            this.xrTableCellDayValue8.Borders = BorderSide.All;
            this.xrTableCellDayValue8.StylePriority.UseBorders = false;
            this.xrTableCellDayValue8.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue8.StylePriority.UseFont = false;
            this.xrTableCellDayValue8.Name = "xrTableCellDayValue8";
            this.xrTableCellDayValue8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue8.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue8.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue9
            // 
            this.xrTableCellDayValue9.Borders = BorderSide.All;
            this.xrTableCellDayValue9.StylePriority.UseBorders = false;
            this.xrTableCellDayValue9.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue9.StylePriority.UseFont = false;
            this.xrTableCellDayValue9.Name = "xrTableCellDayValue9";
            this.xrTableCellDayValue9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue9.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue9.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue10
            // 
            this.xrTableCellDayValue10.Borders = BorderSide.All;
            this.xrTableCellDayValue10.StylePriority.UseBorders = false;
            this.xrTableCellDayValue10.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue10.StylePriority.UseFont = false;
            this.xrTableCellDayValue10.Name = "xrTableCellDayValue10";
            this.xrTableCellDayValue10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue10.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue10.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue11
            // 
            this.xrTableCellDayValue11.Borders = BorderSide.All;
            this.xrTableCellDayValue11.StylePriority.UseBorders = false;
            this.xrTableCellDayValue11.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue11.StylePriority.UseFont = false;
            this.xrTableCellDayValue11.Name = "xrTableCellDayValue11";
            this.xrTableCellDayValue11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue11.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue11.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue12
            // 
            this.xrTableCellDayValue12.Borders = BorderSide.All;
            this.xrTableCellDayValue12.StylePriority.UseBorders = false;
            this.xrTableCellDayValue12.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue12.StylePriority.UseFont = false;
            this.xrTableCellDayValue12.Name = "xrTableCellDayValue12";
            this.xrTableCellDayValue12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue12.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue12.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue13
            // 
            this.xrTableCellDayValue13.Borders = BorderSide.All;
            this.xrTableCellDayValue13.StylePriority.UseBorders = false;
            this.xrTableCellDayValue13.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue13.StylePriority.UseFont = false;
            this.xrTableCellDayValue13.Name = "xrTableCellDayValue13";
            this.xrTableCellDayValue13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue13.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue13.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue14
            // 
            this.xrTableCellDayValue14.Borders = BorderSide.All;
            this.xrTableCellDayValue14.StylePriority.UseBorders = false;
            this.xrTableCellDayValue14.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue14.StylePriority.UseFont = false;
            this.xrTableCellDayValue14.Name = "xrTableCellDayValue14";
            this.xrTableCellDayValue14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue14.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue14.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue15
            // 
            this.xrTableCellDayValue15.Borders = BorderSide.All;
            this.xrTableCellDayValue15.StylePriority.UseBorders = false;
            this.xrTableCellDayValue15.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue15.StylePriority.UseFont = false;
            this.xrTableCellDayValue15.Name = "xrTableCellDayValue15";
            this.xrTableCellDayValue15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue15.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue15.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue16
            // 
            this.xrTableCellDayValue16.Borders = BorderSide.All;
            this.xrTableCellDayValue16.StylePriority.UseBorders = false;
            this.xrTableCellDayValue16.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue16.StylePriority.UseFont = false;
            this.xrTableCellDayValue16.Name = "xrTableCellDayValue16";
            this.xrTableCellDayValue16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue16.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue16.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue17
            // 
            this.xrTableCellDayValue17.Borders = BorderSide.All;
            this.xrTableCellDayValue17.StylePriority.UseBorders = false;
            this.xrTableCellDayValue17.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue17.StylePriority.UseFont = false;
            this.xrTableCellDayValue17.Name = "xrTableCellDayValue17";
            this.xrTableCellDayValue17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue17.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue17.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue18
            // 
            this.xrTableCellDayValue18.Borders = BorderSide.All;
            this.xrTableCellDayValue18.StylePriority.UseBorders = false;
            this.xrTableCellDayValue18.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue18.StylePriority.UseFont = false;
            this.xrTableCellDayValue18.Name = "xrTableCellDayValue18";
            this.xrTableCellDayValue18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue18.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue18.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue19
            // 
            this.xrTableCellDayValue19.Borders = BorderSide.All;
            this.xrTableCellDayValue19.StylePriority.UseBorders = false;
            this.xrTableCellDayValue19.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue19.StylePriority.UseFont = false;
            this.xrTableCellDayValue19.Name = "xrTableCellDayValue19";
            this.xrTableCellDayValue19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue19.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue19.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue20
            // 
            this.xrTableCellDayValue20.Borders = BorderSide.All;
            this.xrTableCellDayValue20.StylePriority.UseBorders = false;
            this.xrTableCellDayValue20.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue20.StylePriority.UseFont = false;
            this.xrTableCellDayValue20.Name = "xrTableCellDayValue20";
            this.xrTableCellDayValue20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue20.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue20.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue21
            // 
            this.xrTableCellDayValue21.Borders = BorderSide.All;
            this.xrTableCellDayValue21.StylePriority.UseBorders = false;
            this.xrTableCellDayValue21.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue21.StylePriority.UseFont = false;
            this.xrTableCellDayValue21.Name = "xrTableCellDayValue21";
            this.xrTableCellDayValue21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue21.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue21.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue22
            // 
            this.xrTableCellDayValue22.Borders = BorderSide.All;
            this.xrTableCellDayValue22.StylePriority.UseBorders = false;
            this.xrTableCellDayValue22.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue22.StylePriority.UseFont = false;
            this.xrTableCellDayValue22.Name = "xrTableCellDayValue22";
            this.xrTableCellDayValue22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue22.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue22.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue23
            // 
            this.xrTableCellDayValue23.Borders = BorderSide.All;
            this.xrTableCellDayValue23.StylePriority.UseBorders = false;
            this.xrTableCellDayValue23.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue23.StylePriority.UseFont = false;
            this.xrTableCellDayValue23.Name = "xrTableCellDayValue23";
            this.xrTableCellDayValue23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue23.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue23.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue24
            // 
            this.xrTableCellDayValue24.Borders = BorderSide.All;
            this.xrTableCellDayValue24.StylePriority.UseBorders = false;
            this.xrTableCellDayValue24.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue24.StylePriority.UseFont = false;
            this.xrTableCellDayValue24.Name = "xrTableCellDayValue24";
            this.xrTableCellDayValue24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue24.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue24.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue25
            // 
            this.xrTableCellDayValue25.Borders = BorderSide.All;
            this.xrTableCellDayValue25.StylePriority.UseBorders = false;
            this.xrTableCellDayValue25.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue25.StylePriority.UseFont = false;
            this.xrTableCellDayValue25.Name = "xrTableCellDayValue25";
            this.xrTableCellDayValue25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue25.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue25.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue26
            // 
            this.xrTableCellDayValue26.Borders = BorderSide.All;
            this.xrTableCellDayValue26.StylePriority.UseBorders = false;
            this.xrTableCellDayValue26.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue26.StylePriority.UseFont = false;
            this.xrTableCellDayValue26.Name = "xrTableCellDayValue26";
            this.xrTableCellDayValue26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue26.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue26.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue27
            // 
            this.xrTableCellDayValue27.Borders = BorderSide.All;
            this.xrTableCellDayValue27.StylePriority.UseBorders = false;
            this.xrTableCellDayValue27.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue27.StylePriority.UseFont = false;
            this.xrTableCellDayValue27.Name = "xrTableCellDayValue27";
            this.xrTableCellDayValue27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue27.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue27.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue28
            // 
            this.xrTableCellDayValue28.Borders = BorderSide.All;
            this.xrTableCellDayValue28.StylePriority.UseBorders = false;
            this.xrTableCellDayValue28.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue28.StylePriority.UseFont = false;
            this.xrTableCellDayValue28.Name = "xrTableCellDayValue28";
            this.xrTableCellDayValue28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue28.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue28.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue29
            // 
            this.xrTableCellDayValue29.Borders = BorderSide.All;
            this.xrTableCellDayValue29.StylePriority.UseBorders = false;
            this.xrTableCellDayValue29.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue29.StylePriority.UseFont = false;
            this.xrTableCellDayValue29.Name = "xrTableCellDayValue29";
            this.xrTableCellDayValue29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue29.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue29.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue30
            // 
            this.xrTableCellDayValue30.Borders = BorderSide.All;
            this.xrTableCellDayValue30.StylePriority.UseBorders = false;
            this.xrTableCellDayValue30.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue30.StylePriority.UseFont = false;
            this.xrTableCellDayValue30.Name = "xrTableCellDayValue30";
            this.xrTableCellDayValue30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue30.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue30.Weight = 0.022789425706472195D;
            // 
            // xrTableCellDayValue31
            // 
            this.xrTableCellDayValue31.Borders = BorderSide.All;
            this.xrTableCellDayValue31.StylePriority.UseBorders = false;
            this.xrTableCellDayValue31.Font = new DXFont("Arial", 8F);
            this.xrTableCellDayValue31.StylePriority.UseFont = false;
            this.xrTableCellDayValue31.Name = "xrTableCellDayValue31";
            this.xrTableCellDayValue31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDayValue31.StylePriority.UseTextAlignment = false;
            this.xrTableCellDayValue31.Weight = 0.022789425706472195D;
            // 
            // xrTableCellTotalVacancies
            // 
            this.xrTableCellTotalVacancies.Borders = BorderSide.All;
            this.xrTableCellTotalVacancies.StylePriority.UseBorders = false;
            this.xrTableCellTotalVacancies.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalVacancies.StylePriority.UseFont = false;
            this.xrTableCellTotalVacancies.Name = "xrTableCellTotalVacancies";
            this.xrTableCellTotalVacancies.Text = "[vacancies]";
            this.xrTableCellTotalVacancies.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalVacancies.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalVacancies.Weight = 0.040109389243391066D;
            // 
            // xrTableCellTotalInjustAbsences
            // 
            this.xrTableCellTotalInjustAbsences.Borders = BorderSide.All;
            this.xrTableCellTotalInjustAbsences.StylePriority.UseBorders = false;
            this.xrTableCellTotalInjustAbsences.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalInjustAbsences.StylePriority.UseFont = false;
            this.xrTableCellTotalInjustAbsences.Name = "xrTableCellTotalInjustAbsences";
            this.xrTableCellTotalInjustAbsences.Text = "[injustAbsences]";
            this.xrTableCellTotalInjustAbsences.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalInjustAbsences.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalInjustAbsences.Weight = 0.040109389243391066D;
            // 
            // xrTableCellTotalJustAbsences
            // 
            this.xrTableCellTotalJustAbsences.Borders = BorderSide.All;
            this.xrTableCellTotalJustAbsences.StylePriority.UseBorders = false;
            this.xrTableCellTotalJustAbsences.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalJustAbsences.StylePriority.UseFont = false;
            this.xrTableCellTotalJustAbsences.Name = "xrTableCellTotalJustAbsences";
            this.xrTableCellTotalJustAbsences.Text = "[justAbsences]";
            this.xrTableCellTotalJustAbsences.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalJustAbsences.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalJustAbsences.Weight = 0.040109389243391066D;
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTable1});
            this.Detail.HeightF = 20F;
            this.Detail.Name = "Detail";
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new PointFloat(0F, 33F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(1099F, 4F);
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.LocationFloat = new PointFloat(0F, 40F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(90F, 18F);
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = BorderSide.All;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.Font = new DXFont("Arial", 9.75F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.LocationFloat = new PointFloat(100F, 42F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(14F, 14F);
            // 
            // xrLabel7
            // 
            this.xrLabel7.Font = new DXFont("Arial", 9F);
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.LocationFloat = new PointFloat(116F, 40F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(200F, 18F);
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.All;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.Font = new DXFont("Arial", 9.75F);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.LocationFloat = new PointFloat(330F, 42F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(14F, 14F);
            // 
            // xrLabel9
            // 
            this.xrLabel9.Font = new DXFont("Arial", 9F);
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.LocationFloat = new PointFloat(346F, 40F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(200F, 18F);
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.All;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.Font = new DXFont("Arial", 9.75F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.LocationFloat = new PointFloat(560F, 42F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(14F, 14F);
            // 
            // xrLabel10
            // 
            this.xrLabel10.Font = new DXFont("Arial", 9F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.LocationFloat = new PointFloat(576F, 40F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(200F, 18F);
            // 
            // xrLine3
            // 
            this.xrLine3.ForeColor = System.Drawing.Color.FromArgb(120, 30, 76);
            this.xrLine3.LineStyle = DXDashStyle.Dash;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new PointFloat(0F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new System.Drawing.SizeF(1099F, 8F);
            // 
            // xrLabel_DateHour
            // 
            this.xrLabel_DateHour.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel_DateHour.StylePriority.UseFont = false;
            this.xrLabel_DateHour.LocationFloat = new PointFloat(0F, 8F);
            this.xrLabel_DateHour.Name = "xrLabel_DateHour";
            this.xrLabel_DateHour.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_DateHour.SizeF = new System.Drawing.SizeF(90F, 23F);
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.LocationFloat = new PointFloat(90F, 8F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(275F, 23F);
            this.xrPageInfo1.TextFormatString = "{0:dd-MM-yyyy HH:mm:ss}";
            // 
            // xrLabel4
            // 
            this.xrLabel4.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.LocationFloat = new PointFloat(576F, 8F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(89F, 23F);
            // 
            // xrLabelUsername
            // 
            this.xrLabelUsername.Font = new DXFont("Arial", 9.75F);
            this.xrLabelUsername.StylePriority.UseFont = false;
            this.xrLabelUsername.LocationFloat = new PointFloat(665F, 8F);
            this.xrLabelUsername.Name = "xrLabelUsername";
            this.xrLabelUsername.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelUsername.SizeF = new System.Drawing.SizeF(311F, 23F);
            // 
            // xrPageInfo
            // 
            this.xrPageInfo.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo.StylePriority.UseFont = false;
            this.xrPageInfo.LocationFloat = new PointFloat(976F, 8F);
            this.xrPageInfo.Name = "xrPageInfo";
            this.xrPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo.PageInfo = PageInfo.NumberOfTotal;
            this.xrPageInfo.SizeF = new System.Drawing.SizeF(123F, 23F);
            this.xrPageInfo.TextAlignment = TextAlignment.TopRight;
            this.xrPageInfo.StylePriority.UseTextAlignment = false;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new XRControl[] {
            this.xrLine3,
            this.xrLabel_DateHour,
            this.xrPageInfo1,
            this.xrLabel4,
            this.xrLabelUsername,
            this.xrPageInfo,
            this.xrLine1,
            this.xrLabel2,
            this.xrLabel3,
            this.xrLabel7,
            this.xrLabel6,
            this.xrLabel9,
            this.xrLabel8,
            this.xrLabel10});
            this.PageFooter.HeightF = 60F;
            this.PageFooter.Name = "PageFooter";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 20F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // EmployeesAbsencesWithDepartmentXtraReport
            // 
            this.Bands.AddRange(new Band[] {
            this.TopMargin,
            this.ReportHeader,
            this.GroupHeader1,
            this.Detail,
            this.PageFooter,
            this.BottomMargin});
            this.Landscape = true;
            this.Margins = new DXMargins(40F, 30F, 20F, 0F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DXPaperKind.A4;
            this.Version = "24.2";
            this.DataSourceRowChanged += new DataSourceRowEventHandler(this.EmployeesAbsencesWithDepartmentXtraReport_DataSourceRowChanged);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableFixed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
