using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class XtraReportEmployeesNightWork
    {
        /// <summary>
        /// The report's bands and controls (its designer code was lost), with its row and print
        /// handlers hooked.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            this.xrTable1 = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.BottomMargin = new BottomMarginBand();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCellNumber = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrLabel6 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrTableCell6 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell16 = new XRTableCell();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCell15 = new XRTableCell();
            this.xrTableCell18 = new XRTableCell();
            this.xrTableCell17 = new XRTableCell();
            this.xrTableCell21 = new XRTableCell();
            this.xrTableCell22 = new XRTableCell();
            this.xrTableCell28 = new XRTableCell();
            this.xrTableCell26 = new XRTableCell();
            this.xrTableCell32 = new XRTableCell();
            this.xrTableCell27 = new XRTableCell();
            this.xrTableCell31 = new XRTableCell();
            this.xrTableCell23 = new XRTableCell();
            this.xrTableCell30 = new XRTableCell();
            this.xrTableCell25 = new XRTableCell();
            this.xrTableCell29 = new XRTableCell();
            this.xrTableCell24 = new XRTableCell();
            this.xrLabel7 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.xrTable3 = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCell44 = new XRTableCell();
            this.xrTableCellTotalBreak = new XRTableCell();
            this.xrTableCellTotalEffective = new XRTableCell();
            this.xrTableCellTotalMeal = new XRTableCell();
            this.xrTableCellTotalExtra = new XRTableCell();
            this.PageFooter = new PageFooterBand();
            this.xrLabel5 = new XRLabel();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrPictureBox3 = new XRPictureBox();
            this.xrLabel_report = new XRLabel();
            this.xrLabelReportTitle = new XRLabel();
            this.xrLabelStartDate = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabelStopDate = new XRLabel();
            this.xrLabelUsername = new XRLabel();
            this.xrPageInfo = new XRPageInfo();
            this.xrLabel2 = new XRLabel();
            this.xrLine2 = new XRLine();
            this.xrLine3 = new XRLine();
            this.xrLabel_DateHour = new XRLabel();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrTableCellTotalExtraStart = new XRTableCell();
            this.xrTableCellTotalExtraEnd = new XRTableCell();
            this.xrTableCell34 = new XRTableCell();
            this.xrTableCell33 = new XRTableCell();
            this.xrTableCellTotalExtraNight = new XRTableCell();
            this.xrTableCellTotalExtraNightStart = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableRow4 = new XRTableRow();
            this.xrTableCell35 = new XRTableCell();
            this.xrTableCell41 = new XRTableCell();
            this.xrTableCell42 = new XRTableCell();
            this.xrTableCell43 = new XRTableCell();
            this.xrTableCell45 = new XRTableCell();
            this.xrTableCell48 = new XRTableCell();
            this.xrTableCell51 = new XRTableCell();
            this.xrTableCell53 = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCellTotalExtraNightEnd = new XRTableCell();
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h = new XRTableCell();
            this.xrTableCellTotalCompensatoryBreak = new XRTableCell();
            this.xrTableCell37 = new XRTableCell();
            this.xrTableCell38 = new XRTableCell();
            this.xrTableCell40 = new XRTableCell();
            this.xrTableCell39 = new XRTableCell();
            this.xrTableCell46 = new XRTableCell();
            this.xrTableCell19 = new XRTableCell();
            this.xrTableCell20 = new XRTableCell();
            this.xrTableCell47 = new XRTableCell();
            this.xrTableCell36 = new XRTableCell();
            this.xrTableCell50 = new XRTableCell();
            this.xrTableCell49 = new XRTableCell();
            this.xrTableCell54 = new XRTableCell();
            this.xrTableCell56 = new XRTableCell();
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h = new XRTableCell();
            this.xrTableCellTotalHolidayUntil8h = new XRTableCell();
            this.xrTableCellTotalHolidayAfter8h = new XRTableCell();
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h = new XRTableCell();
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h = new XRTableCell();
            this.xrLabel28 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabelCompensatoryBreakFinal = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabelTotalPackageHoursMonth = new XRLabel();
            this.xrLabelTotalPackageHoursBefore = new XRLabel();
            this.xrLabelTotalPackageHoursNegative = new XRLabel();
            this.xrLabelTotalPackageHours = new XRLabel();
            this.xrLabelCompensatoryBreakManual = new XRLabel();
            this.xrLabelCompensatoryBreakAvailable = new XRLabel();
            this.xrLabelCompensatoryBreakMonth = new XRLabel();
            this.xrLabelCompensatoryBreakBefore = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrTableCell52 = new XRTableCell();
            this.xrTableCell60 = new XRTableCell();
            this.xrTableCell59 = new XRTableCell();
            this.xrTableCell55 = new XRTableCell();
            this.xrTableCell57 = new XRTableCell();
            this.xrTableCell58 = new XRTableCell();
            this.xrTableCellTotalPackageHoursPositive = new XRTableCell();
            this.xrTableCellTotalPackageHoursNegative = new XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrControlStyle1.Font = new DXFont("Arial", 8F);
            // 
            // xrLabelStartDate
            // 
            this.xrLabelStartDate.Font = new DXFont("Arial", 9.75F);
            this.xrLabelStartDate.StylePriority.UseFont = false;
            this.xrLabelStartDate.LocationFloat = new PointFloat(0F, 77F);
            this.xrLabelStartDate.Name = "xrLabelStartDate";
            this.xrLabelStartDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelStartDate.SizeF = new System.Drawing.SizeF(90F, 17F);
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
            // xrLabelStopDate
            // 
            this.xrLabelStopDate.Font = new DXFont("Arial", 9.75F);
            this.xrLabelStopDate.StylePriority.UseFont = false;
            this.xrLabelStopDate.LocationFloat = new PointFloat(120F, 77F);
            this.xrLabelStopDate.Name = "xrLabelStopDate";
            this.xrLabelStopDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelStopDate.SizeF = new System.Drawing.SizeF(90F, 17F);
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
            this.xrLabelStartDate,
            this.xrLabel12,
            this.xrLabelStopDate});
            this.ReportHeader.HeightF = 100F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel3
            // 
            this.xrLabel3.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.LocationFloat = new PointFloat(0F, 2F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(70F, 20F);
            // 
            // xrLabel8
            // 
            this.xrLabel8.Font = new DXFont("Arial", 9.75F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.LocationFloat = new PointFloat(70F, 2F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(80F, 20F);
            this.xrLabel8.Text = "[number]";
            // 
            // xrLabel6
            // 
            this.xrLabel6.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.LocationFloat = new PointFloat(160F, 2F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(70F, 20F);
            // 
            // xrLabel9
            // 
            this.xrLabel9.Font = new DXFont("Arial", 9.75F);
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.LocationFloat = new PointFloat(230F, 2F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(400F, 20F);
            this.xrLabel9.Text = "[name]";
            // 
            // xrLabel7
            // 
            this.xrLabel7.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.LocationFloat = new PointFloat(640F, 2F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(110F, 20F);
            // 
            // xrLabel10
            // 
            this.xrLabel10.Font = new DXFont("Arial", 9.75F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.LocationFloat = new PointFloat(750F, 2F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(349F, 20F);
            this.xrLabel10.Text = "[depName]";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel3,
            this.xrLabel8,
            this.xrLabel6,
            this.xrLabel9,
            this.xrLabel7,
            this.xrLabel10});
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            // 
            // xrTable1
            // 
            this.xrTable1.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(1105F, 25F);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9,
            this.xrTableCell10,
            this.xrTableCell11,
            this.xrTableCell12,
            this.xrTableCell13,
            this.xrTableCell14,
            this.xrTableCell15,
            this.xrTableCell16,
            this.xrTableCell17,
            this.xrTableCell18,
            this.xrTableCell19});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell1.StylePriority.UseBackColor = false;
            this.xrTableCell1.Borders = BorderSide.All;
            this.xrTableCell1.StylePriority.UseBorders = false;
            this.xrTableCell1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Text = "Data";
            this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Weight = 0.07149321266968325D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell2.StylePriority.UseBackColor = false;
            this.xrTableCell2.Borders = BorderSide.All;
            this.xrTableCell2.StylePriority.UseBorders = false;
            this.xrTableCell2.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Weight = 0.051583710407239816D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell3.StylePriority.UseBackColor = false;
            this.xrTableCell3.Borders = BorderSide.All;
            this.xrTableCell3.StylePriority.UseBorders = false;
            this.xrTableCell3.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Weight = 0.051583710407239816D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell4.StylePriority.UseBackColor = false;
            this.xrTableCell4.Borders = BorderSide.All;
            this.xrTableCell4.StylePriority.UseBorders = false;
            this.xrTableCell4.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Weight = 0.051583710407239816D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell5.StylePriority.UseBackColor = false;
            this.xrTableCell5.Borders = BorderSide.All;
            this.xrTableCell5.StylePriority.UseBorders = false;
            this.xrTableCell5.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Weight = 0.051583710407239816D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell6.StylePriority.UseBackColor = false;
            this.xrTableCell6.Borders = BorderSide.All;
            this.xrTableCell6.StylePriority.UseBorders = false;
            this.xrTableCell6.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell6.StylePriority.UseFont = false;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Weight = 0.051583710407239816D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell7.StylePriority.UseBackColor = false;
            this.xrTableCell7.Borders = BorderSide.All;
            this.xrTableCell7.StylePriority.UseBorders = false;
            this.xrTableCell7.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell7.StylePriority.UseFont = false;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Weight = 0.051583710407239816D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell8.StylePriority.UseBackColor = false;
            this.xrTableCell8.Borders = BorderSide.All;
            this.xrTableCell8.StylePriority.UseBorders = false;
            this.xrTableCell8.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell8.StylePriority.UseFont = false;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.Weight = 0.051583710407239816D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell9.StylePriority.UseBackColor = false;
            this.xrTableCell9.Borders = BorderSide.All;
            this.xrTableCell9.StylePriority.UseBorders = false;
            this.xrTableCell9.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell9.StylePriority.UseFont = false;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.Weight = 0.051583710407239816D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell10.StylePriority.UseBackColor = false;
            this.xrTableCell10.Borders = BorderSide.All;
            this.xrTableCell10.StylePriority.UseBorders = false;
            this.xrTableCell10.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell10.StylePriority.UseFont = false;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.Weight = 0.051583710407239816D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell11.StylePriority.UseBackColor = false;
            this.xrTableCell11.Borders = BorderSide.All;
            this.xrTableCell11.StylePriority.UseBorders = false;
            this.xrTableCell11.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell11.StylePriority.UseFont = false;
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Weight = 0.051583710407239816D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell12.StylePriority.UseBackColor = false;
            this.xrTableCell12.Borders = BorderSide.All;
            this.xrTableCell12.StylePriority.UseBorders = false;
            this.xrTableCell12.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell12.StylePriority.UseFont = false;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Weight = 0.051583710407239816D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell13.StylePriority.UseBackColor = false;
            this.xrTableCell13.Borders = BorderSide.All;
            this.xrTableCell13.StylePriority.UseBorders = false;
            this.xrTableCell13.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell13.StylePriority.UseFont = false;
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Weight = 0.051583710407239816D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell14.StylePriority.UseBackColor = false;
            this.xrTableCell14.Borders = BorderSide.All;
            this.xrTableCell14.StylePriority.UseBorders = false;
            this.xrTableCell14.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell14.StylePriority.UseFont = false;
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Weight = 0.051583710407239816D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell15.StylePriority.UseBackColor = false;
            this.xrTableCell15.Borders = BorderSide.All;
            this.xrTableCell15.StylePriority.UseBorders = false;
            this.xrTableCell15.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell15.StylePriority.UseFont = false;
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.Weight = 0.051583710407239816D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell16.StylePriority.UseBackColor = false;
            this.xrTableCell16.Borders = BorderSide.All;
            this.xrTableCell16.StylePriority.UseBorders = false;
            this.xrTableCell16.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell16.StylePriority.UseFont = false;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.Weight = 0.051583710407239816D;
            // 
            // xrTableCell17
            // 
            this.xrTableCell17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell17.StylePriority.UseBackColor = false;
            this.xrTableCell17.Borders = BorderSide.All;
            this.xrTableCell17.StylePriority.UseBorders = false;
            this.xrTableCell17.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell17.StylePriority.UseFont = false;
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell17.StylePriority.UseTextAlignment = false;
            this.xrTableCell17.Weight = 0.051583710407239816D;
            // 
            // xrTableCell18
            // 
            this.xrTableCell18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell18.StylePriority.UseBackColor = false;
            this.xrTableCell18.Borders = BorderSide.All;
            this.xrTableCell18.StylePriority.UseBorders = false;
            this.xrTableCell18.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell18.StylePriority.UseFont = false;
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell18.StylePriority.UseTextAlignment = false;
            this.xrTableCell18.Weight = 0.051583710407239816D;
            // 
            // xrTableCell19
            // 
            this.xrTableCell19.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell19.StylePriority.UseBackColor = false;
            this.xrTableCell19.Borders = BorderSide.All;
            this.xrTableCell19.StylePriority.UseBorders = false;
            this.xrTableCell19.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell19.StylePriority.UseFont = false;
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell19.StylePriority.UseTextAlignment = false;
            this.xrTableCell19.Weight = 0.051583710407239816D;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrTable1});
            this.GroupHeader1.HeightF = 25F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrTable2
            // 
            this.xrTable2.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new System.Drawing.SizeF(1105F, 20F);
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellNumber,
            this.xrTableCell20,
            this.xrTableCell21,
            this.xrTableCell22,
            this.xrTableCell23,
            this.xrTableCell24,
            this.xrTableCell25,
            this.xrTableCell26,
            this.xrTableCell27,
            this.xrTableCell28,
            this.xrTableCell29,
            this.xrTableCell30,
            this.xrTableCell31,
            this.xrTableCell32,
            this.xrTableCell33,
            this.xrTableCell34,
            this.xrTableCell35,
            this.xrTableCell36,
            this.xrTableCell37});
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
            this.xrTableCellNumber.Text = "[date]";
            this.xrTableCellNumber.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellNumber.StylePriority.UseTextAlignment = false;
            this.xrTableCellNumber.Weight = 0.07149321266968325D;
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Borders = BorderSide.All;
            this.xrTableCell20.StylePriority.UseBorders = false;
            this.xrTableCell20.Font = new DXFont("Arial", 8F);
            this.xrTableCell20.StylePriority.UseFont = false;
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.Text = "[break]";
            this.xrTableCell20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell20.StylePriority.UseTextAlignment = false;
            this.xrTableCell20.Weight = 0.051583710407239816D;
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.Borders = BorderSide.All;
            this.xrTableCell21.StylePriority.UseBorders = false;
            this.xrTableCell21.Font = new DXFont("Arial", 8F);
            this.xrTableCell21.StylePriority.UseFont = false;
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.Text = "[effective]";
            this.xrTableCell21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell21.StylePriority.UseTextAlignment = false;
            this.xrTableCell21.Weight = 0.051583710407239816D;
            // 
            // xrTableCell22
            // 
            this.xrTableCell22.Borders = BorderSide.All;
            this.xrTableCell22.StylePriority.UseBorders = false;
            this.xrTableCell22.Font = new DXFont("Arial", 8F);
            this.xrTableCell22.StylePriority.UseFont = false;
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.Text = "[meal]";
            this.xrTableCell22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell22.StylePriority.UseTextAlignment = false;
            this.xrTableCell22.Weight = 0.051583710407239816D;
            // 
            // xrTableCell23
            // 
            this.xrTableCell23.Borders = BorderSide.All;
            this.xrTableCell23.StylePriority.UseBorders = false;
            this.xrTableCell23.Font = new DXFont("Arial", 8F);
            this.xrTableCell23.StylePriority.UseFont = false;
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.Text = "[extra]";
            this.xrTableCell23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell23.StylePriority.UseTextAlignment = false;
            this.xrTableCell23.Weight = 0.051583710407239816D;
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.Borders = BorderSide.All;
            this.xrTableCell24.StylePriority.UseBorders = false;
            this.xrTableCell24.Font = new DXFont("Arial", 8F);
            this.xrTableCell24.StylePriority.UseFont = false;
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.Text = "[extraStart]";
            this.xrTableCell24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell24.StylePriority.UseTextAlignment = false;
            this.xrTableCell24.Weight = 0.051583710407239816D;
            // 
            // xrTableCell25
            // 
            this.xrTableCell25.Borders = BorderSide.All;
            this.xrTableCell25.StylePriority.UseBorders = false;
            this.xrTableCell25.Font = new DXFont("Arial", 8F);
            this.xrTableCell25.StylePriority.UseFont = false;
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.Text = "[extraEnd]";
            this.xrTableCell25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell25.StylePriority.UseTextAlignment = false;
            this.xrTableCell25.Weight = 0.051583710407239816D;
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.Borders = BorderSide.All;
            this.xrTableCell26.StylePriority.UseBorders = false;
            this.xrTableCell26.Font = new DXFont("Arial", 8F);
            this.xrTableCell26.StylePriority.UseFont = false;
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.Text = "[extraNight]";
            this.xrTableCell26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            this.xrTableCell26.Weight = 0.051583710407239816D;
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.Borders = BorderSide.All;
            this.xrTableCell27.StylePriority.UseBorders = false;
            this.xrTableCell27.Font = new DXFont("Arial", 8F);
            this.xrTableCell27.StylePriority.UseFont = false;
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.Text = "[extraNightStart]";
            this.xrTableCell27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell27.StylePriority.UseTextAlignment = false;
            this.xrTableCell27.Weight = 0.051583710407239816D;
            // 
            // xrTableCell28
            // 
            this.xrTableCell28.Borders = BorderSide.All;
            this.xrTableCell28.StylePriority.UseBorders = false;
            this.xrTableCell28.Font = new DXFont("Arial", 8F);
            this.xrTableCell28.StylePriority.UseFont = false;
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.Text = "[extraNightEnd]";
            this.xrTableCell28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell28.StylePriority.UseTextAlignment = false;
            this.xrTableCell28.Weight = 0.051583710407239816D;
            // 
            // xrTableCell29
            // 
            this.xrTableCell29.Borders = BorderSide.All;
            this.xrTableCell29.StylePriority.UseBorders = false;
            this.xrTableCell29.Font = new DXFont("Arial", 8F);
            this.xrTableCell29.StylePriority.UseFont = false;
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.Text = "[weeklyComplementaryBreakUntil8h]";
            this.xrTableCell29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell29.StylePriority.UseTextAlignment = false;
            this.xrTableCell29.Weight = 0.051583710407239816D;
            // 
            // xrTableCell30
            // 
            this.xrTableCell30.Borders = BorderSide.All;
            this.xrTableCell30.StylePriority.UseBorders = false;
            this.xrTableCell30.Font = new DXFont("Arial", 8F);
            this.xrTableCell30.StylePriority.UseFont = false;
            this.xrTableCell30.Name = "xrTableCell30";
            this.xrTableCell30.Text = "[weeklyComplementaryBreakAfter8h]";
            this.xrTableCell30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell30.StylePriority.UseTextAlignment = false;
            this.xrTableCell30.Weight = 0.051583710407239816D;
            // 
            // xrTableCell31
            // 
            this.xrTableCell31.Borders = BorderSide.All;
            this.xrTableCell31.StylePriority.UseBorders = false;
            this.xrTableCell31.Font = new DXFont("Arial", 8F);
            this.xrTableCell31.StylePriority.UseFont = false;
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell31.Text = "[holidayUntil8h]";
            this.xrTableCell31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell31.StylePriority.UseTextAlignment = false;
            this.xrTableCell31.Weight = 0.051583710407239816D;
            // 
            // xrTableCell32
            // 
            this.xrTableCell32.Borders = BorderSide.All;
            this.xrTableCell32.StylePriority.UseBorders = false;
            this.xrTableCell32.Font = new DXFont("Arial", 8F);
            this.xrTableCell32.StylePriority.UseFont = false;
            this.xrTableCell32.Name = "xrTableCell32";
            this.xrTableCell32.Text = "[holidayAfter8h]";
            this.xrTableCell32.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell32.StylePriority.UseTextAlignment = false;
            this.xrTableCell32.Weight = 0.051583710407239816D;
            // 
            // xrTableCell33
            // 
            this.xrTableCell33.Borders = BorderSide.All;
            this.xrTableCell33.StylePriority.UseBorders = false;
            this.xrTableCell33.Font = new DXFont("Arial", 8F);
            this.xrTableCell33.StylePriority.UseFont = false;
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.Text = "[compensatoryBreak]";
            this.xrTableCell33.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell33.StylePriority.UseTextAlignment = false;
            this.xrTableCell33.Weight = 0.051583710407239816D;
            // 
            // xrTableCell34
            // 
            this.xrTableCell34.Borders = BorderSide.All;
            this.xrTableCell34.StylePriority.UseBorders = false;
            this.xrTableCell34.Font = new DXFont("Arial", 8F);
            this.xrTableCell34.StylePriority.UseFont = false;
            this.xrTableCell34.Name = "xrTableCell34";
            this.xrTableCell34.Text = "[weeklyRequiredBreakUntil8h]";
            this.xrTableCell34.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell34.StylePriority.UseTextAlignment = false;
            this.xrTableCell34.Weight = 0.051583710407239816D;
            // 
            // xrTableCell35
            // 
            this.xrTableCell35.Borders = BorderSide.All;
            this.xrTableCell35.StylePriority.UseBorders = false;
            this.xrTableCell35.Font = new DXFont("Arial", 8F);
            this.xrTableCell35.StylePriority.UseFont = false;
            this.xrTableCell35.Name = "xrTableCell35";
            this.xrTableCell35.Text = "[weeklyRequiredBreakAfter8h]";
            this.xrTableCell35.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell35.StylePriority.UseTextAlignment = false;
            this.xrTableCell35.Weight = 0.051583710407239816D;
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.Borders = BorderSide.All;
            this.xrTableCell36.StylePriority.UseBorders = false;
            this.xrTableCell36.Font = new DXFont("Arial", 8F);
            this.xrTableCell36.StylePriority.UseFont = false;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.Text = "[packageHoursPositive]";
            this.xrTableCell36.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell36.StylePriority.UseTextAlignment = false;
            this.xrTableCell36.Weight = 0.051583710407239816D;
            // 
            // xrTableCell37
            // 
            this.xrTableCell37.Borders = BorderSide.All;
            this.xrTableCell37.StylePriority.UseBorders = false;
            this.xrTableCell37.Font = new DXFont("Arial", 8F);
            this.xrTableCell37.StylePriority.UseFont = false;
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.Text = "[packageHoursNegative]";
            this.xrTableCell37.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell37.StylePriority.UseTextAlignment = false;
            this.xrTableCell37.Weight = 0.051583710407239816D;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrTable2});
            this.Detail1.HeightF = 20F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel23
            // 
            this.xrLabel23.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.LocationFloat = new PointFloat(0F, 50F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelTotalPackageHoursBefore
            // 
            this.xrLabelTotalPackageHoursBefore.Font = new DXFont("Arial", 9.75F);
            this.xrLabelTotalPackageHoursBefore.StylePriority.UseFont = false;
            this.xrLabelTotalPackageHoursBefore.LocationFloat = new PointFloat(260F, 50F);
            this.xrLabelTotalPackageHoursBefore.Name = "xrLabelTotalPackageHoursBefore";
            this.xrLabelTotalPackageHoursBefore.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTotalPackageHoursBefore.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel24
            // 
            this.xrLabel24.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.LocationFloat = new PointFloat(366F, 50F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelTotalPackageHoursMonth
            // 
            this.xrLabelTotalPackageHoursMonth.Font = new DXFont("Arial", 9.75F);
            this.xrLabelTotalPackageHoursMonth.StylePriority.UseFont = false;
            this.xrLabelTotalPackageHoursMonth.LocationFloat = new PointFloat(626F, 50F);
            this.xrLabelTotalPackageHoursMonth.Name = "xrLabelTotalPackageHoursMonth";
            this.xrLabelTotalPackageHoursMonth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTotalPackageHoursMonth.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel25
            // 
            this.xrLabel25.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.LocationFloat = new PointFloat(732F, 50F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelTotalPackageHoursNegative
            // 
            this.xrLabelTotalPackageHoursNegative.Font = new DXFont("Arial", 9.75F);
            this.xrLabelTotalPackageHoursNegative.StylePriority.UseFont = false;
            this.xrLabelTotalPackageHoursNegative.LocationFloat = new PointFloat(992F, 50F);
            this.xrLabelTotalPackageHoursNegative.Name = "xrLabelTotalPackageHoursNegative";
            this.xrLabelTotalPackageHoursNegative.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTotalPackageHoursNegative.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel26
            // 
            this.xrLabel26.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.LocationFloat = new PointFloat(0F, 70F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelTotalPackageHours
            // 
            this.xrLabelTotalPackageHours.Font = new DXFont("Arial", 9.75F);
            this.xrLabelTotalPackageHours.StylePriority.UseFont = false;
            this.xrLabelTotalPackageHours.LocationFloat = new PointFloat(260F, 70F);
            this.xrLabelTotalPackageHours.Name = "xrLabelTotalPackageHours";
            this.xrLabelTotalPackageHours.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTotalPackageHours.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel27
            // 
            this.xrLabel27.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.LocationFloat = new PointFloat(366F, 70F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel27.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelCompensatoryBreakBefore
            // 
            this.xrLabelCompensatoryBreakBefore.Font = new DXFont("Arial", 9.75F);
            this.xrLabelCompensatoryBreakBefore.StylePriority.UseFont = false;
            this.xrLabelCompensatoryBreakBefore.LocationFloat = new PointFloat(626F, 70F);
            this.xrLabelCompensatoryBreakBefore.Name = "xrLabelCompensatoryBreakBefore";
            this.xrLabelCompensatoryBreakBefore.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelCompensatoryBreakBefore.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel28
            // 
            this.xrLabel28.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.LocationFloat = new PointFloat(732F, 70F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelCompensatoryBreakMonth
            // 
            this.xrLabelCompensatoryBreakMonth.Font = new DXFont("Arial", 9.75F);
            this.xrLabelCompensatoryBreakMonth.StylePriority.UseFont = false;
            this.xrLabelCompensatoryBreakMonth.LocationFloat = new PointFloat(992F, 70F);
            this.xrLabelCompensatoryBreakMonth.Name = "xrLabelCompensatoryBreakMonth";
            this.xrLabelCompensatoryBreakMonth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelCompensatoryBreakMonth.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.LocationFloat = new PointFloat(0F, 90F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelCompensatoryBreakManual
            // 
            this.xrLabelCompensatoryBreakManual.Font = new DXFont("Arial", 9.75F);
            this.xrLabelCompensatoryBreakManual.StylePriority.UseFont = false;
            this.xrLabelCompensatoryBreakManual.LocationFloat = new PointFloat(260F, 90F);
            this.xrLabelCompensatoryBreakManual.Name = "xrLabelCompensatoryBreakManual";
            this.xrLabelCompensatoryBreakManual.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelCompensatoryBreakManual.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel4
            // 
            this.xrLabel4.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.LocationFloat = new PointFloat(366F, 90F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelCompensatoryBreakAvailable
            // 
            this.xrLabelCompensatoryBreakAvailable.Font = new DXFont("Arial", 9.75F);
            this.xrLabelCompensatoryBreakAvailable.StylePriority.UseFont = false;
            this.xrLabelCompensatoryBreakAvailable.LocationFloat = new PointFloat(626F, 90F);
            this.xrLabelCompensatoryBreakAvailable.Name = "xrLabelCompensatoryBreakAvailable";
            this.xrLabelCompensatoryBreakAvailable.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelCompensatoryBreakAvailable.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrLabel11
            // 
            this.xrLabel11.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.LocationFloat = new PointFloat(732F, 90F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(260F, 20F);
            // 
            // xrLabelCompensatoryBreakFinal
            // 
            this.xrLabelCompensatoryBreakFinal.Font = new DXFont("Arial", 9.75F);
            this.xrLabelCompensatoryBreakFinal.StylePriority.UseFont = false;
            this.xrLabelCompensatoryBreakFinal.LocationFloat = new PointFloat(992F, 90F);
            this.xrLabelCompensatoryBreakFinal.Name = "xrLabelCompensatoryBreakFinal";
            this.xrLabelCompensatoryBreakFinal.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelCompensatoryBreakFinal.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // xrTable3
            // 
            this.xrTable3.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow3,
            this.xrTableRow4});
            this.xrTable3.SizeF = new System.Drawing.SizeF(1105F, 45F);
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell44,
            this.xrTableCellTotalBreak,
            this.xrTableCellTotalEffective,
            this.xrTableCellTotalMeal,
            this.xrTableCellTotalExtra,
            this.xrTableCellTotalExtraStart,
            this.xrTableCellTotalExtraEnd,
            this.xrTableCellTotalExtraNight,
            this.xrTableCellTotalExtraNightStart,
            this.xrTableCellTotalExtraNightEnd,
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h,
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h,
            this.xrTableCellTotalHolidayUntil8h,
            this.xrTableCellTotalHolidayAfter8h,
            this.xrTableCellTotalCompensatoryBreak,
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h,
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h,
            this.xrTableCellTotalPackageHoursPositive,
            this.xrTableCellTotalPackageHoursNegative});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell44
            // 
            this.xrTableCell44.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell44.StylePriority.UseBackColor = false;
            this.xrTableCell44.Borders = BorderSide.All;
            this.xrTableCell44.StylePriority.UseBorders = false;
            this.xrTableCell44.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell44.StylePriority.UseFont = false;
            this.xrTableCell44.Name = "xrTableCell44";
            this.xrTableCell44.Text = "Total";
            this.xrTableCell44.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell44.StylePriority.UseTextAlignment = false;
            this.xrTableCell44.Weight = 0.07149321266968325D;
            // 
            // xrTableCellTotalBreak
            // 
            this.xrTableCellTotalBreak.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalBreak.StylePriority.UseBackColor = false;
            this.xrTableCellTotalBreak.Borders = BorderSide.All;
            this.xrTableCellTotalBreak.StylePriority.UseBorders = false;
            this.xrTableCellTotalBreak.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalBreak.StylePriority.UseFont = false;
            this.xrTableCellTotalBreak.Name = "xrTableCellTotalBreak";
            this.xrTableCellTotalBreak.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalBreak.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalBreak.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalEffective
            // 
            this.xrTableCellTotalEffective.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalEffective.StylePriority.UseBackColor = false;
            this.xrTableCellTotalEffective.Borders = BorderSide.All;
            this.xrTableCellTotalEffective.StylePriority.UseBorders = false;
            this.xrTableCellTotalEffective.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalEffective.StylePriority.UseFont = false;
            this.xrTableCellTotalEffective.Name = "xrTableCellTotalEffective";
            this.xrTableCellTotalEffective.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalEffective.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalEffective.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalMeal
            // 
            this.xrTableCellTotalMeal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalMeal.StylePriority.UseBackColor = false;
            this.xrTableCellTotalMeal.Borders = BorderSide.All;
            this.xrTableCellTotalMeal.StylePriority.UseBorders = false;
            this.xrTableCellTotalMeal.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalMeal.StylePriority.UseFont = false;
            this.xrTableCellTotalMeal.Name = "xrTableCellTotalMeal";
            this.xrTableCellTotalMeal.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalMeal.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalMeal.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalExtra
            // 
            this.xrTableCellTotalExtra.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalExtra.StylePriority.UseBackColor = false;
            this.xrTableCellTotalExtra.Borders = BorderSide.All;
            this.xrTableCellTotalExtra.StylePriority.UseBorders = false;
            this.xrTableCellTotalExtra.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalExtra.StylePriority.UseFont = false;
            this.xrTableCellTotalExtra.Name = "xrTableCellTotalExtra";
            this.xrTableCellTotalExtra.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalExtra.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalExtra.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalExtraStart
            // 
            this.xrTableCellTotalExtraStart.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalExtraStart.StylePriority.UseBackColor = false;
            this.xrTableCellTotalExtraStart.Borders = BorderSide.All;
            this.xrTableCellTotalExtraStart.StylePriority.UseBorders = false;
            this.xrTableCellTotalExtraStart.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalExtraStart.StylePriority.UseFont = false;
            this.xrTableCellTotalExtraStart.Name = "xrTableCellTotalExtraStart";
            this.xrTableCellTotalExtraStart.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalExtraStart.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalExtraStart.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalExtraEnd
            // 
            this.xrTableCellTotalExtraEnd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalExtraEnd.StylePriority.UseBackColor = false;
            this.xrTableCellTotalExtraEnd.Borders = BorderSide.All;
            this.xrTableCellTotalExtraEnd.StylePriority.UseBorders = false;
            this.xrTableCellTotalExtraEnd.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalExtraEnd.StylePriority.UseFont = false;
            this.xrTableCellTotalExtraEnd.Name = "xrTableCellTotalExtraEnd";
            this.xrTableCellTotalExtraEnd.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalExtraEnd.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalExtraEnd.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalExtraNight
            // 
            this.xrTableCellTotalExtraNight.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalExtraNight.StylePriority.UseBackColor = false;
            this.xrTableCellTotalExtraNight.Borders = BorderSide.All;
            this.xrTableCellTotalExtraNight.StylePriority.UseBorders = false;
            this.xrTableCellTotalExtraNight.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalExtraNight.StylePriority.UseFont = false;
            this.xrTableCellTotalExtraNight.Name = "xrTableCellTotalExtraNight";
            this.xrTableCellTotalExtraNight.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalExtraNight.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalExtraNight.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalExtraNightStart
            // 
            this.xrTableCellTotalExtraNightStart.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalExtraNightStart.StylePriority.UseBackColor = false;
            this.xrTableCellTotalExtraNightStart.Borders = BorderSide.All;
            this.xrTableCellTotalExtraNightStart.StylePriority.UseBorders = false;
            this.xrTableCellTotalExtraNightStart.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalExtraNightStart.StylePriority.UseFont = false;
            this.xrTableCellTotalExtraNightStart.Name = "xrTableCellTotalExtraNightStart";
            this.xrTableCellTotalExtraNightStart.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalExtraNightStart.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalExtraNightStart.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalExtraNightEnd
            // 
            this.xrTableCellTotalExtraNightEnd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalExtraNightEnd.StylePriority.UseBackColor = false;
            this.xrTableCellTotalExtraNightEnd.Borders = BorderSide.All;
            this.xrTableCellTotalExtraNightEnd.StylePriority.UseBorders = false;
            this.xrTableCellTotalExtraNightEnd.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalExtraNightEnd.StylePriority.UseFont = false;
            this.xrTableCellTotalExtraNightEnd.Name = "xrTableCellTotalExtraNightEnd";
            this.xrTableCellTotalExtraNightEnd.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalExtraNightEnd.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalExtraNightEnd.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalWeeklyComplementaryBreakUntil8h
            // 
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.StylePriority.UseBackColor = false;
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.Borders = BorderSide.All;
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.StylePriority.UseBorders = false;
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.StylePriority.UseFont = false;
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.Name = "xrTableCellTotalWeeklyComplementaryBreakUntil8h";
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalWeeklyComplementaryBreakUntil8h.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalWeeklyComplementaryBreakAfter8h
            // 
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.StylePriority.UseBackColor = false;
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.Borders = BorderSide.All;
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.StylePriority.UseBorders = false;
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.StylePriority.UseFont = false;
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.Name = "xrTableCellTotalWeeklyComplementaryBreakAfter8h";
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalWeeklyComplementaryBreakAfter8h.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalHolidayUntil8h
            // 
            this.xrTableCellTotalHolidayUntil8h.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalHolidayUntil8h.StylePriority.UseBackColor = false;
            this.xrTableCellTotalHolidayUntil8h.Borders = BorderSide.All;
            this.xrTableCellTotalHolidayUntil8h.StylePriority.UseBorders = false;
            this.xrTableCellTotalHolidayUntil8h.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalHolidayUntil8h.StylePriority.UseFont = false;
            this.xrTableCellTotalHolidayUntil8h.Name = "xrTableCellTotalHolidayUntil8h";
            this.xrTableCellTotalHolidayUntil8h.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalHolidayUntil8h.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalHolidayUntil8h.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalHolidayAfter8h
            // 
            this.xrTableCellTotalHolidayAfter8h.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalHolidayAfter8h.StylePriority.UseBackColor = false;
            this.xrTableCellTotalHolidayAfter8h.Borders = BorderSide.All;
            this.xrTableCellTotalHolidayAfter8h.StylePriority.UseBorders = false;
            this.xrTableCellTotalHolidayAfter8h.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalHolidayAfter8h.StylePriority.UseFont = false;
            this.xrTableCellTotalHolidayAfter8h.Name = "xrTableCellTotalHolidayAfter8h";
            this.xrTableCellTotalHolidayAfter8h.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalHolidayAfter8h.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalHolidayAfter8h.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalCompensatoryBreak
            // 
            this.xrTableCellTotalCompensatoryBreak.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalCompensatoryBreak.StylePriority.UseBackColor = false;
            this.xrTableCellTotalCompensatoryBreak.Borders = BorderSide.All;
            this.xrTableCellTotalCompensatoryBreak.StylePriority.UseBorders = false;
            this.xrTableCellTotalCompensatoryBreak.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalCompensatoryBreak.StylePriority.UseFont = false;
            this.xrTableCellTotalCompensatoryBreak.Name = "xrTableCellTotalCompensatoryBreak";
            this.xrTableCellTotalCompensatoryBreak.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalCompensatoryBreak.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalCompensatoryBreak.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalWeeklyRequiredBreakUntil8h
            // 
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.StylePriority.UseBackColor = false;
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.Borders = BorderSide.All;
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.StylePriority.UseBorders = false;
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.StylePriority.UseFont = false;
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.Name = "xrTableCellTotalWeeklyRequiredBreakUntil8h";
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalWeeklyRequiredBreakUntil8h.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalWeeklyRequiredBreakAfter8h
            // 
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.StylePriority.UseBackColor = false;
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.Borders = BorderSide.All;
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.StylePriority.UseBorders = false;
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.StylePriority.UseFont = false;
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.Name = "xrTableCellTotalWeeklyRequiredBreakAfter8h";
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalWeeklyRequiredBreakAfter8h.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalPackageHoursPositive
            // 
            this.xrTableCellTotalPackageHoursPositive.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalPackageHoursPositive.StylePriority.UseBackColor = false;
            this.xrTableCellTotalPackageHoursPositive.Borders = BorderSide.All;
            this.xrTableCellTotalPackageHoursPositive.StylePriority.UseBorders = false;
            this.xrTableCellTotalPackageHoursPositive.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalPackageHoursPositive.StylePriority.UseFont = false;
            this.xrTableCellTotalPackageHoursPositive.Name = "xrTableCellTotalPackageHoursPositive";
            this.xrTableCellTotalPackageHoursPositive.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalPackageHoursPositive.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalPackageHoursPositive.Weight = 0.051583710407239816D;
            // 
            // xrTableCellTotalPackageHoursNegative
            // 
            this.xrTableCellTotalPackageHoursNegative.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalPackageHoursNegative.StylePriority.UseBackColor = false;
            this.xrTableCellTotalPackageHoursNegative.Borders = BorderSide.All;
            this.xrTableCellTotalPackageHoursNegative.StylePriority.UseBorders = false;
            this.xrTableCellTotalPackageHoursNegative.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalPackageHoursNegative.StylePriority.UseFont = false;
            this.xrTableCellTotalPackageHoursNegative.Name = "xrTableCellTotalPackageHoursNegative";
            this.xrTableCellTotalPackageHoursNegative.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalPackageHoursNegative.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalPackageHoursNegative.Weight = 0.051583710407239816D;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell38,
            this.xrTableCell39,
            this.xrTableCell40,
            this.xrTableCell41,
            this.xrTableCell42,
            this.xrTableCell43,
            this.xrTableCell45,
            this.xrTableCell46,
            this.xrTableCell47,
            this.xrTableCell48,
            this.xrTableCell49,
            this.xrTableCell50,
            this.xrTableCell51,
            this.xrTableCell52,
            this.xrTableCell53,
            this.xrTableCell54,
            this.xrTableCell55,
            this.xrTableCell56,
            this.xrTableCell57,
            this.xrTableCell58,
            this.xrTableCell59,
            this.xrTableCell60});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrTableCell38
            // 
            this.xrTableCell38.Borders = BorderSide.All;
            this.xrTableCell38.StylePriority.UseBorders = false;
            this.xrTableCell38.Font = new DXFont("Arial", 8F);
            this.xrTableCell38.StylePriority.UseFont = false;
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell38.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell38.StylePriority.UseTextAlignment = false;
            this.xrTableCell38.Weight = 0.045454545454545456D;
            // 
            // xrTableCell39
            // 
            this.xrTableCell39.Borders = BorderSide.All;
            this.xrTableCell39.StylePriority.UseBorders = false;
            this.xrTableCell39.Font = new DXFont("Arial", 8F);
            this.xrTableCell39.StylePriority.UseFont = false;
            this.xrTableCell39.Name = "xrTableCell39";
            this.xrTableCell39.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell39.StylePriority.UseTextAlignment = false;
            this.xrTableCell39.Weight = 0.045454545454545456D;
            // 
            // xrTableCell40
            // 
            this.xrTableCell40.Borders = BorderSide.All;
            this.xrTableCell40.StylePriority.UseBorders = false;
            this.xrTableCell40.Font = new DXFont("Arial", 8F);
            this.xrTableCell40.StylePriority.UseFont = false;
            this.xrTableCell40.Name = "xrTableCell40";
            this.xrTableCell40.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell40.StylePriority.UseTextAlignment = false;
            this.xrTableCell40.Weight = 0.045454545454545456D;
            // 
            // xrTableCell41
            // 
            this.xrTableCell41.Borders = BorderSide.All;
            this.xrTableCell41.StylePriority.UseBorders = false;
            this.xrTableCell41.Font = new DXFont("Arial", 8F);
            this.xrTableCell41.StylePriority.UseFont = false;
            this.xrTableCell41.Name = "xrTableCell41";
            this.xrTableCell41.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell41.StylePriority.UseTextAlignment = false;
            this.xrTableCell41.Weight = 0.045454545454545456D;
            // 
            // xrTableCell42
            // 
            this.xrTableCell42.Borders = BorderSide.All;
            this.xrTableCell42.StylePriority.UseBorders = false;
            this.xrTableCell42.Font = new DXFont("Arial", 8F);
            this.xrTableCell42.StylePriority.UseFont = false;
            this.xrTableCell42.Name = "xrTableCell42";
            this.xrTableCell42.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell42.StylePriority.UseTextAlignment = false;
            this.xrTableCell42.Weight = 0.045454545454545456D;
            // 
            // xrTableCell43
            // 
            this.xrTableCell43.Borders = BorderSide.All;
            this.xrTableCell43.StylePriority.UseBorders = false;
            this.xrTableCell43.Font = new DXFont("Arial", 8F);
            this.xrTableCell43.StylePriority.UseFont = false;
            this.xrTableCell43.Name = "xrTableCell43";
            this.xrTableCell43.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell43.StylePriority.UseTextAlignment = false;
            this.xrTableCell43.Weight = 0.045454545454545456D;
            // 
            // xrTableCell45
            // 
            this.xrTableCell45.Borders = BorderSide.All;
            this.xrTableCell45.StylePriority.UseBorders = false;
            this.xrTableCell45.Font = new DXFont("Arial", 8F);
            this.xrTableCell45.StylePriority.UseFont = false;
            this.xrTableCell45.Name = "xrTableCell45";
            this.xrTableCell45.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell45.StylePriority.UseTextAlignment = false;
            this.xrTableCell45.Weight = 0.045454545454545456D;
            // 
            // xrTableCell46
            // 
            this.xrTableCell46.Borders = BorderSide.All;
            this.xrTableCell46.StylePriority.UseBorders = false;
            this.xrTableCell46.Font = new DXFont("Arial", 8F);
            this.xrTableCell46.StylePriority.UseFont = false;
            this.xrTableCell46.Name = "xrTableCell46";
            this.xrTableCell46.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell46.StylePriority.UseTextAlignment = false;
            this.xrTableCell46.Weight = 0.045454545454545456D;
            // 
            // xrTableCell47
            // 
            this.xrTableCell47.Borders = BorderSide.All;
            this.xrTableCell47.StylePriority.UseBorders = false;
            this.xrTableCell47.Font = new DXFont("Arial", 8F);
            this.xrTableCell47.StylePriority.UseFont = false;
            this.xrTableCell47.Name = "xrTableCell47";
            this.xrTableCell47.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell47.StylePriority.UseTextAlignment = false;
            this.xrTableCell47.Weight = 0.045454545454545456D;
            // 
            // xrTableCell48
            // 
            this.xrTableCell48.Borders = BorderSide.All;
            this.xrTableCell48.StylePriority.UseBorders = false;
            this.xrTableCell48.Font = new DXFont("Arial", 8F);
            this.xrTableCell48.StylePriority.UseFont = false;
            this.xrTableCell48.Name = "xrTableCell48";
            this.xrTableCell48.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell48.StylePriority.UseTextAlignment = false;
            this.xrTableCell48.Weight = 0.045454545454545456D;
            // 
            // xrTableCell49
            // 
            this.xrTableCell49.Borders = BorderSide.All;
            this.xrTableCell49.StylePriority.UseBorders = false;
            this.xrTableCell49.Font = new DXFont("Arial", 8F);
            this.xrTableCell49.StylePriority.UseFont = false;
            this.xrTableCell49.Name = "xrTableCell49";
            this.xrTableCell49.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell49.StylePriority.UseTextAlignment = false;
            this.xrTableCell49.Weight = 0.045454545454545456D;
            // 
            // xrTableCell50
            // 
            this.xrTableCell50.Borders = BorderSide.All;
            this.xrTableCell50.StylePriority.UseBorders = false;
            this.xrTableCell50.Font = new DXFont("Arial", 8F);
            this.xrTableCell50.StylePriority.UseFont = false;
            this.xrTableCell50.Name = "xrTableCell50";
            this.xrTableCell50.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell50.StylePriority.UseTextAlignment = false;
            this.xrTableCell50.Weight = 0.045454545454545456D;
            // 
            // xrTableCell51
            // 
            this.xrTableCell51.Borders = BorderSide.All;
            this.xrTableCell51.StylePriority.UseBorders = false;
            this.xrTableCell51.Font = new DXFont("Arial", 8F);
            this.xrTableCell51.StylePriority.UseFont = false;
            this.xrTableCell51.Name = "xrTableCell51";
            this.xrTableCell51.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell51.StylePriority.UseTextAlignment = false;
            this.xrTableCell51.Weight = 0.045454545454545456D;
            // 
            // xrTableCell52
            // 
            this.xrTableCell52.Borders = BorderSide.All;
            this.xrTableCell52.StylePriority.UseBorders = false;
            this.xrTableCell52.Font = new DXFont("Arial", 8F);
            this.xrTableCell52.StylePriority.UseFont = false;
            this.xrTableCell52.Name = "xrTableCell52";
            this.xrTableCell52.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell52.StylePriority.UseTextAlignment = false;
            this.xrTableCell52.Weight = 0.045454545454545456D;
            // 
            // xrTableCell53
            // 
            this.xrTableCell53.Borders = BorderSide.All;
            this.xrTableCell53.StylePriority.UseBorders = false;
            this.xrTableCell53.Font = new DXFont("Arial", 8F);
            this.xrTableCell53.StylePriority.UseFont = false;
            this.xrTableCell53.Name = "xrTableCell53";
            this.xrTableCell53.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell53.StylePriority.UseTextAlignment = false;
            this.xrTableCell53.Weight = 0.045454545454545456D;
            // 
            // xrTableCell54
            // 
            this.xrTableCell54.Borders = BorderSide.All;
            this.xrTableCell54.StylePriority.UseBorders = false;
            this.xrTableCell54.Font = new DXFont("Arial", 8F);
            this.xrTableCell54.StylePriority.UseFont = false;
            this.xrTableCell54.Name = "xrTableCell54";
            this.xrTableCell54.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell54.StylePriority.UseTextAlignment = false;
            this.xrTableCell54.Weight = 0.045454545454545456D;
            // 
            // xrTableCell55
            // 
            this.xrTableCell55.Borders = BorderSide.All;
            this.xrTableCell55.StylePriority.UseBorders = false;
            this.xrTableCell55.Font = new DXFont("Arial", 8F);
            this.xrTableCell55.StylePriority.UseFont = false;
            this.xrTableCell55.Name = "xrTableCell55";
            this.xrTableCell55.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell55.StylePriority.UseTextAlignment = false;
            this.xrTableCell55.Weight = 0.045454545454545456D;
            // 
            // xrTableCell56
            // 
            this.xrTableCell56.Borders = BorderSide.All;
            this.xrTableCell56.StylePriority.UseBorders = false;
            this.xrTableCell56.Font = new DXFont("Arial", 8F);
            this.xrTableCell56.StylePriority.UseFont = false;
            this.xrTableCell56.Name = "xrTableCell56";
            this.xrTableCell56.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell56.StylePriority.UseTextAlignment = false;
            this.xrTableCell56.Weight = 0.045454545454545456D;
            // 
            // xrTableCell57
            // 
            this.xrTableCell57.Borders = BorderSide.All;
            this.xrTableCell57.StylePriority.UseBorders = false;
            this.xrTableCell57.Font = new DXFont("Arial", 8F);
            this.xrTableCell57.StylePriority.UseFont = false;
            this.xrTableCell57.Name = "xrTableCell57";
            this.xrTableCell57.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell57.StylePriority.UseTextAlignment = false;
            this.xrTableCell57.Weight = 0.045454545454545456D;
            // 
            // xrTableCell58
            // 
            this.xrTableCell58.Borders = BorderSide.All;
            this.xrTableCell58.StylePriority.UseBorders = false;
            this.xrTableCell58.Font = new DXFont("Arial", 8F);
            this.xrTableCell58.StylePriority.UseFont = false;
            this.xrTableCell58.Name = "xrTableCell58";
            this.xrTableCell58.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell58.StylePriority.UseTextAlignment = false;
            this.xrTableCell58.Weight = 0.045454545454545456D;
            // 
            // xrTableCell59
            // 
            this.xrTableCell59.Borders = BorderSide.All;
            this.xrTableCell59.StylePriority.UseBorders = false;
            this.xrTableCell59.Font = new DXFont("Arial", 8F);
            this.xrTableCell59.StylePriority.UseFont = false;
            this.xrTableCell59.Name = "xrTableCell59";
            this.xrTableCell59.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell59.StylePriority.UseTextAlignment = false;
            this.xrTableCell59.Weight = 0.045454545454545456D;
            // 
            // xrTableCell60
            // 
            this.xrTableCell60.Borders = BorderSide.All;
            this.xrTableCell60.StylePriority.UseBorders = false;
            this.xrTableCell60.Font = new DXFont("Arial", 8F);
            this.xrTableCell60.StylePriority.UseFont = false;
            this.xrTableCell60.Name = "xrTableCell60";
            this.xrTableCell60.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell60.StylePriority.UseTextAlignment = false;
            this.xrTableCell60.Weight = 0.045454545454545456D;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Font = new DXFont("Arial", 9.75F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.LocationFloat = new PointFloat(0F, 95F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(1099F, 18F);
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrTable3,
            this.xrLabel23,
            this.xrLabelTotalPackageHoursBefore,
            this.xrLabel24,
            this.xrLabelTotalPackageHoursMonth,
            this.xrLabel25,
            this.xrLabelTotalPackageHoursNegative,
            this.xrLabel26,
            this.xrLabelTotalPackageHours,
            this.xrLabel27,
            this.xrLabelCompensatoryBreakBefore,
            this.xrLabel28,
            this.xrLabelCompensatoryBreakMonth,
            this.xrLabel1,
            this.xrLabelCompensatoryBreakManual,
            this.xrLabel4,
            this.xrLabelCompensatoryBreakAvailable,
            this.xrLabel11,
            this.xrLabelCompensatoryBreakFinal,
            this.xrLabel13});
            this.GroupFooter1.HeightF = 115F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.GroupHeader1,
            this.Detail1,
            this.GroupFooter1});
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.DataSourceRowChanged += new DataSourceRowEventHandler(this.DetailReport_DataSourceRowChanged);
            // 
            // xrLine2
            // 
            this.xrLine2.LocationFloat = new PointFloat(543F, 8F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(33F, 23F);
            // 
            // xrLabel5
            // 
            this.xrLabel5.Font = new DXFont("Arial", 9.75F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.LocationFloat = new PointFloat(1040F, 31F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(59F, 1F);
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
            // xrLabel2
            // 
            this.xrLabel2.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.LocationFloat = new PointFloat(576F, 8F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(89F, 23F);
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
            this.xrLabel2,
            this.xrLabelUsername,
            this.xrPageInfo,
            this.xrLine2,
            this.xrLabel5});
            this.PageFooter.HeightF = 31F;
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
            // XtraReportEmployeesNightWork
            // 
            this.Bands.AddRange(new Band[] {
            this.TopMargin,
            this.ReportHeader,
            this.Detail,
            this.DetailReport,
            this.PageFooter,
            this.BottomMargin});
            this.Landscape = true;
            this.Margins = new DXMargins(40F, 30F, 20F, 0F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DXPaperKind.A4;
            this.Version = "24.2";
            this.DataSourceRowChanged += new DataSourceRowEventHandler(this.XtraReportEmployeesNightWork_DataSourceRowChanged);
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.xrControlStyle1});
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
