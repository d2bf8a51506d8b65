using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class XtraReportAccumulatedPerWeek
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TopMargin = new TopMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrLabel_report = new XRLabel();
            this.xrLabelReportTitle = new XRLabel();
            this.xrLabelP = new XRLabel();
            this.xrLabelTimePeriod = new XRLabel();
            this.Detail = new DetailBand();
            this.xrTableEmployee = new XRTable();
            this.xrTableRowEmployee = new XRTableRow();
            this.xrTableCellEmployeeCaption1 = new XRTableCell();
            this.xrTableCellEmployeeNumber = new XRTableCell();
            this.xrTableCellEmployeeCaption2 = new XRTableCell();
            this.xrTableCellEmployeeName = new XRTableCell();
            this.xrTableCellEmployeeCaption3 = new XRTableCell();
            this.xrTableCellEmployeeDepName = new XRTableCell();
            this.DetailReport = new DetailReportBand();
            this.ReportHeaderDetail = new ReportHeaderBand();
            this.DetailDetail = new DetailBand();
            this.xrTableHeader = new XRTable();
            this.xrTableRowHeader = new XRTableRow();
            this.xrTableCellHeader1 = new XRTableCell();
            this.xrTableCellHeader2 = new XRTableCell();
            this.xrTableCellHeader3 = new XRTableCell();
            this.xrTableCellHeader4 = new XRTableCell();
            this.xrTableCellHeader5 = new XRTableCell();
            this.xrTableCellHeader6 = new XRTableCell();
            this.xrTableDetail = new XRTable();
            this.xrTableRowDetail = new XRTableRow();
            this.xrTableCellWeekCalc = new XRTableCell();
            this.xrTableCellDate = new XRTableCell();
            this.xrTableCellExpectedHours = new XRTableCell();
            this.xrTableCellEfectiveHours = new XRTableCell();
            this.xrTableCellExtraHours = new XRTableCell();
            this.xrTableCellLate = new XRTableCell();
            this.PageFooter = new PageFooterBand();
            this.xrLine3 = new XRLine();
            this.xrLabel_DateHour = new XRLabel();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrLabel2 = new XRLabel();
            this.xrLabelUsername = new XRLabel();
            this.xrPageInfo = new XRPageInfo();
            this.BottomMargin = new BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableEmployee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTableEmployee});
            this.Detail.HeightF = 30F;
            this.Detail.Name = "Detail";
            // 
            // xrTableEmployee
            // 
            this.xrTableEmployee.LocationFloat = new PointFloat(0F, 5F);
            this.xrTableEmployee.Name = "xrTableEmployee";
            this.xrTableEmployee.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableEmployee.Rows.AddRange(new XRTableRow[] {
            this.xrTableRowEmployee});
            this.xrTableEmployee.SizeF = new System.Drawing.SizeF(1099F, 20F);
            // 
            // xrTableRowEmployee
            // 
            this.xrTableRowEmployee.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellEmployeeCaption1,
            this.xrTableCellEmployeeNumber,
            this.xrTableCellEmployeeCaption2,
            this.xrTableCellEmployeeName,
            this.xrTableCellEmployeeCaption3,
            this.xrTableCellEmployeeDepName});
            this.xrTableRowEmployee.Name = "xrTableRowEmployee";
            this.xrTableRowEmployee.Weight = 1D;
            // 
            // xrTableCellEmployeeCaption1
            // 
            this.xrTableCellEmployeeCaption1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellEmployeeCaption1.Borders = BorderSide.All;
            this.xrTableCellEmployeeCaption1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellEmployeeCaption1.Name = "xrTableCellEmployeeCaption1";
            this.xrTableCellEmployeeCaption1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellEmployeeCaption1.StylePriority.UseBackColor = false;
            this.xrTableCellEmployeeCaption1.StylePriority.UseBorders = false;
            this.xrTableCellEmployeeCaption1.StylePriority.UseFont = false;
            this.xrTableCellEmployeeCaption1.StylePriority.UseTextAlignment = false;
            this.xrTableCellEmployeeCaption1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellEmployeeCaption1.Weight = 0.083333D;
            // 
            // xrTableCellEmployeeNumber
            // 
            this.xrTableCellEmployeeNumber.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellEmployeeNumber.Font = new DXFont("Arial", 8F);
            this.xrTableCellEmployeeNumber.Name = "xrTableCellEmployeeNumber";
            this.xrTableCellEmployeeNumber.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellEmployeeNumber.StylePriority.UseBorders = false;
            this.xrTableCellEmployeeNumber.StylePriority.UseFont = false;
            this.xrTableCellEmployeeNumber.StylePriority.UseTextAlignment = false;
            this.xrTableCellEmployeeNumber.Text = "[number]";
            this.xrTableCellEmployeeNumber.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellEmployeeNumber.Weight = 0.083333D;
            // 
            // xrTableCellEmployeeCaption2
            // 
            this.xrTableCellEmployeeCaption2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellEmployeeCaption2.Borders = BorderSide.All;
            this.xrTableCellEmployeeCaption2.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellEmployeeCaption2.Name = "xrTableCellEmployeeCaption2";
            this.xrTableCellEmployeeCaption2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellEmployeeCaption2.StylePriority.UseBackColor = false;
            this.xrTableCellEmployeeCaption2.StylePriority.UseBorders = false;
            this.xrTableCellEmployeeCaption2.StylePriority.UseFont = false;
            this.xrTableCellEmployeeCaption2.StylePriority.UseTextAlignment = false;
            this.xrTableCellEmployeeCaption2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellEmployeeCaption2.Weight = 0.25D;
            // 
            // xrTableCellEmployeeName
            // 
            this.xrTableCellEmployeeName.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellEmployeeName.Font = new DXFont("Arial", 8F);
            this.xrTableCellEmployeeName.Name = "xrTableCellEmployeeName";
            this.xrTableCellEmployeeName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellEmployeeName.StylePriority.UseBorders = false;
            this.xrTableCellEmployeeName.StylePriority.UseFont = false;
            this.xrTableCellEmployeeName.StylePriority.UseTextAlignment = false;
            this.xrTableCellEmployeeName.Text = "[name]";
            this.xrTableCellEmployeeName.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellEmployeeName.Weight = 0.25D;
            // 
            // xrTableCellEmployeeCaption3
            // 
            this.xrTableCellEmployeeCaption3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellEmployeeCaption3.Borders = BorderSide.All;
            this.xrTableCellEmployeeCaption3.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellEmployeeCaption3.Name = "xrTableCellEmployeeCaption3";
            this.xrTableCellEmployeeCaption3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellEmployeeCaption3.StylePriority.UseBackColor = false;
            this.xrTableCellEmployeeCaption3.StylePriority.UseBorders = false;
            this.xrTableCellEmployeeCaption3.StylePriority.UseFont = false;
            this.xrTableCellEmployeeCaption3.StylePriority.UseTextAlignment = false;
            this.xrTableCellEmployeeCaption3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellEmployeeCaption3.Weight = 0.166667D;
            // 
            // xrTableCellEmployeeDepName
            // 
            this.xrTableCellEmployeeDepName.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellEmployeeDepName.Font = new DXFont("Arial", 8F);
            this.xrTableCellEmployeeDepName.Name = "xrTableCellEmployeeDepName";
            this.xrTableCellEmployeeDepName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellEmployeeDepName.StylePriority.UseBorders = false;
            this.xrTableCellEmployeeDepName.StylePriority.UseFont = false;
            this.xrTableCellEmployeeDepName.StylePriority.UseTextAlignment = false;
            this.xrTableCellEmployeeDepName.Text = "[depName]";
            this.xrTableCellEmployeeDepName.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellEmployeeDepName.Weight = 0.166667D;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.ReportHeaderDetail,
            this.DetailDetail});
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // ReportHeaderDetail
            // 
            this.ReportHeaderDetail.Controls.AddRange(new XRControl[] {
            this.xrTableHeader});
            this.ReportHeaderDetail.HeightF = 25F;
            this.ReportHeaderDetail.Name = "ReportHeaderDetail";
            // 
            // DetailDetail
            // 
            this.DetailDetail.Controls.AddRange(new XRControl[] {
            this.xrTableDetail});
            this.DetailDetail.HeightF = 20F;
            this.DetailDetail.Name = "DetailDetail";
            // 
            // xrTableHeader
            // 
            this.xrTableHeader.LocationFloat = new PointFloat(0F, 0F);
            this.xrTableHeader.Name = "xrTableHeader";
            this.xrTableHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableHeader.Rows.AddRange(new XRTableRow[] {
            this.xrTableRowHeader});
            this.xrTableHeader.SizeF = new System.Drawing.SizeF(1099F, 25F);
            // 
            // xrTableRowHeader
            // 
            this.xrTableRowHeader.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellHeader1,
            this.xrTableCellHeader2,
            this.xrTableCellHeader3,
            this.xrTableCellHeader4,
            this.xrTableCellHeader5,
            this.xrTableCellHeader6});
            this.xrTableRowHeader.Name = "xrTableRowHeader";
            this.xrTableRowHeader.Weight = 1D;
            // 
            // xrTableCellHeader1
            // 
            this.xrTableCellHeader1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader1.Borders = BorderSide.All;
            this.xrTableCellHeader1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader1.Name = "xrTableCellHeader1";
            this.xrTableCellHeader1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader1.StylePriority.UseBackColor = false;
            this.xrTableCellHeader1.StylePriority.UseBorders = false;
            this.xrTableCellHeader1.StylePriority.UseFont = false;
            this.xrTableCellHeader1.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader1.Weight = 0.113636D;
            // 
            // xrTableCellHeader2
            // 
            this.xrTableCellHeader2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader2.Borders = BorderSide.All;
            this.xrTableCellHeader2.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader2.Name = "xrTableCellHeader2";
            this.xrTableCellHeader2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader2.StylePriority.UseBackColor = false;
            this.xrTableCellHeader2.StylePriority.UseBorders = false;
            this.xrTableCellHeader2.StylePriority.UseFont = false;
            this.xrTableCellHeader2.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader2.Weight = 0.181818D;
            // 
            // xrTableCellHeader3
            // 
            this.xrTableCellHeader3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader3.Borders = BorderSide.All;
            this.xrTableCellHeader3.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader3.Name = "xrTableCellHeader3";
            this.xrTableCellHeader3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader3.StylePriority.UseBackColor = false;
            this.xrTableCellHeader3.StylePriority.UseBorders = false;
            this.xrTableCellHeader3.StylePriority.UseFont = false;
            this.xrTableCellHeader3.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader3.Weight = 0.181818D;
            // 
            // xrTableCellHeader4
            // 
            this.xrTableCellHeader4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader4.Borders = BorderSide.All;
            this.xrTableCellHeader4.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader4.Name = "xrTableCellHeader4";
            this.xrTableCellHeader4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader4.StylePriority.UseBackColor = false;
            this.xrTableCellHeader4.StylePriority.UseBorders = false;
            this.xrTableCellHeader4.StylePriority.UseFont = false;
            this.xrTableCellHeader4.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader4.Weight = 0.181818D;
            // 
            // xrTableCellHeader5
            // 
            this.xrTableCellHeader5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader5.Borders = BorderSide.All;
            this.xrTableCellHeader5.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader5.Name = "xrTableCellHeader5";
            this.xrTableCellHeader5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader5.StylePriority.UseBackColor = false;
            this.xrTableCellHeader5.StylePriority.UseBorders = false;
            this.xrTableCellHeader5.StylePriority.UseFont = false;
            this.xrTableCellHeader5.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader5.Weight = 0.181818D;
            // 
            // xrTableCellHeader6
            // 
            this.xrTableCellHeader6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader6.Borders = BorderSide.All;
            this.xrTableCellHeader6.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader6.Name = "xrTableCellHeader6";
            this.xrTableCellHeader6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader6.StylePriority.UseBackColor = false;
            this.xrTableCellHeader6.StylePriority.UseBorders = false;
            this.xrTableCellHeader6.StylePriority.UseFont = false;
            this.xrTableCellHeader6.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader6.Weight = 0.159091D;
            // 
            // xrTableDetail
            // 
            this.xrTableDetail.LocationFloat = new PointFloat(0F, 0F);
            this.xrTableDetail.Name = "xrTableDetail";
            this.xrTableDetail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableDetail.Rows.AddRange(new XRTableRow[] {
            this.xrTableRowDetail});
            this.xrTableDetail.SizeF = new System.Drawing.SizeF(1099F, 20F);
            // 
            // xrTableRowDetail
            // 
            this.xrTableRowDetail.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellWeekCalc,
            this.xrTableCellDate,
            this.xrTableCellExpectedHours,
            this.xrTableCellEfectiveHours,
            this.xrTableCellExtraHours,
            this.xrTableCellLate});
            this.xrTableRowDetail.Name = "xrTableRowDetail";
            this.xrTableRowDetail.Weight = 1D;
            // 
            // xrTableCellWeekCalc
            // 
            this.xrTableCellWeekCalc.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellWeekCalc.Font = new DXFont("Arial", 8F);
            this.xrTableCellWeekCalc.Name = "xrTableCellWeekCalc";
            this.xrTableCellWeekCalc.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellWeekCalc.StylePriority.UseBorders = false;
            this.xrTableCellWeekCalc.StylePriority.UseFont = false;
            this.xrTableCellWeekCalc.StylePriority.UseTextAlignment = false;
            this.xrTableCellWeekCalc.Text = "[weekCalc]";
            this.xrTableCellWeekCalc.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellWeekCalc.Weight = 0.113636D;
            // 
            // xrTableCellDate
            // 
            this.xrTableCellDate.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellDate.Font = new DXFont("Arial", 8F);
            this.xrTableCellDate.Name = "xrTableCellDate";
            this.xrTableCellDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDate.StylePriority.UseBorders = false;
            this.xrTableCellDate.StylePriority.UseFont = false;
            this.xrTableCellDate.StylePriority.UseTextAlignment = false;
            this.xrTableCellDate.Text = "[date]";
            this.xrTableCellDate.TextFormatString = "{0:dd-MM-yyyy}";
            this.xrTableCellDate.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDate.Weight = 0.181818D;
            // 
            // xrTableCellExpectedHours
            // 
            this.xrTableCellExpectedHours.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellExpectedHours.Font = new DXFont("Arial", 8F);
            this.xrTableCellExpectedHours.Name = "xrTableCellExpectedHours";
            this.xrTableCellExpectedHours.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellExpectedHours.StylePriority.UseBorders = false;
            this.xrTableCellExpectedHours.StylePriority.UseFont = false;
            this.xrTableCellExpectedHours.StylePriority.UseTextAlignment = false;
            this.xrTableCellExpectedHours.Text = "[expectedHours]";
            this.xrTableCellExpectedHours.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellExpectedHours.Weight = 0.181818D;
            // 
            // xrTableCellEfectiveHours
            // 
            this.xrTableCellEfectiveHours.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellEfectiveHours.Font = new DXFont("Arial", 8F);
            this.xrTableCellEfectiveHours.Name = "xrTableCellEfectiveHours";
            this.xrTableCellEfectiveHours.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellEfectiveHours.StylePriority.UseBorders = false;
            this.xrTableCellEfectiveHours.StylePriority.UseFont = false;
            this.xrTableCellEfectiveHours.StylePriority.UseTextAlignment = false;
            this.xrTableCellEfectiveHours.Text = "[efectiveHours]";
            this.xrTableCellEfectiveHours.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellEfectiveHours.Weight = 0.181818D;
            // 
            // xrTableCellExtraHours
            // 
            this.xrTableCellExtraHours.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellExtraHours.Font = new DXFont("Arial", 8F);
            this.xrTableCellExtraHours.Name = "xrTableCellExtraHours";
            this.xrTableCellExtraHours.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellExtraHours.StylePriority.UseBorders = false;
            this.xrTableCellExtraHours.StylePriority.UseFont = false;
            this.xrTableCellExtraHours.StylePriority.UseTextAlignment = false;
            this.xrTableCellExtraHours.Text = "[extraHours]";
            this.xrTableCellExtraHours.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellExtraHours.Weight = 0.181818D;
            // 
            // xrTableCellLate
            // 
            this.xrTableCellLate.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellLate.Font = new DXFont("Arial", 8F);
            this.xrTableCellLate.Name = "xrTableCellLate";
            this.xrTableCellLate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellLate.StylePriority.UseBorders = false;
            this.xrTableCellLate.StylePriority.UseFont = false;
            this.xrTableCellLate.StylePriority.UseTextAlignment = false;
            this.xrTableCellLate.Text = "[late]";
            this.xrTableCellLate.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLate.Weight = 0.159091D;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 20F;
            this.TopMargin.Name = "TopMargin";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrPictureBox1,
            this.xrLabel_report,
            this.xrLabelReportTitle,
            this.xrLabelP,
            this.xrLabelTimePeriod});
            this.ReportHeader.HeightF = 100F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.ImageSource = new ImageSource(track.infrastructure.reporting.Properties.ReportResources.report_logo, true);
            this.xrPictureBox1.LocationFloat = new PointFloat(0F, 0F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrLabel_report
            // 
            this.xrLabel_report.Font = new DXFont("Arial", 14.25F, DXFontStyle.Italic);
            this.xrLabel_report.LocationFloat = new PointFloat(653F, 0F);
            this.xrLabel_report.Name = "xrLabel_report";
            this.xrLabel_report.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_report.SizeF = new System.Drawing.SizeF(446F, 27F);
            this.xrLabel_report.StylePriority.UseFont = false;
            this.xrLabel_report.StylePriority.UseTextAlignment = false;
            this.xrLabel_report.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabelReportTitle
            // 
            this.xrLabelReportTitle.Font = new DXFont("Arial", 14.25F, DXFontStyle.Bold);
            this.xrLabelReportTitle.LocationFloat = new PointFloat(653F, 27F);
            this.xrLabelReportTitle.Name = "xrLabelReportTitle";
            this.xrLabelReportTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReportTitle.SizeF = new System.Drawing.SizeF(446F, 37F);
            this.xrLabelReportTitle.StylePriority.UseFont = false;
            this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelReportTitle.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabelP
            // 
            this.xrLabelP.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelP.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabelP.LocationFloat = new PointFloat(0F, 77F);
            this.xrLabelP.Name = "xrLabelP";
            this.xrLabelP.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelP.SizeF = new System.Drawing.SizeF(90F, 17F);
            this.xrLabelP.StylePriority.UseBackColor = false;
            this.xrLabelP.StylePriority.UseFont = false;
            this.xrLabelP.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabelTimePeriod
            // 
            this.xrLabelTimePeriod.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelTimePeriod.Font = new DXFont("Arial", 9.75F);
            this.xrLabelTimePeriod.LocationFloat = new PointFloat(90F, 77F);
            this.xrLabelTimePeriod.Name = "xrLabelTimePeriod";
            this.xrLabelTimePeriod.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTimePeriod.SizeF = new System.Drawing.SizeF(1009F, 17F);
            this.xrLabelTimePeriod.StylePriority.UseBackColor = false;
            this.xrLabelTimePeriod.StylePriority.UseFont = false;
            this.xrLabelTimePeriod.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new XRControl[] {
            this.xrLine3,
            this.xrLabel_DateHour,
            this.xrPageInfo1,
            this.xrLabel2,
            this.xrLabelUsername,
            this.xrPageInfo});
            this.PageFooter.HeightF = 31F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrLine3
            // 
            this.xrLine3.ForeColor = System.Drawing.Color.FromArgb(120, 30, 76);
            this.xrLine3.LineStyle = DXDashStyle.Dash;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new PointFloat(0F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new System.Drawing.SizeF(1099F, 8F);
            this.xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrLabel_DateHour
            // 
            this.xrLabel_DateHour.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel_DateHour.LocationFloat = new PointFloat(0F, 8F);
            this.xrLabel_DateHour.Name = "xrLabel_DateHour";
            this.xrLabel_DateHour.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_DateHour.SizeF = new System.Drawing.SizeF(90F, 23F);
            this.xrLabel_DateHour.StylePriority.UseFont = false;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo1.LocationFloat = new PointFloat(90F, 8F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(275F, 23F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.TextFormatString = "{0:dd-MM-yyyy HH:mm:ss}";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(576F, 8F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(89F, 23F);
            this.xrLabel2.StylePriority.UseFont = false;
            // 
            // xrLabelUsername
            // 
            this.xrLabelUsername.Font = new DXFont("Arial", 9.75F);
            this.xrLabelUsername.LocationFloat = new PointFloat(665F, 8F);
            this.xrLabelUsername.Name = "xrLabelUsername";
            this.xrLabelUsername.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelUsername.SizeF = new System.Drawing.SizeF(311F, 23F);
            this.xrLabelUsername.StylePriority.UseFont = false;
            // 
            // xrPageInfo
            // 
            this.xrPageInfo.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo.LocationFloat = new PointFloat(976F, 8F);
            this.xrPageInfo.Name = "xrPageInfo";
            this.xrPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo.SizeF = new System.Drawing.SizeF(123F, 23F);
            this.xrPageInfo.StylePriority.UseFont = false;
            this.xrPageInfo.StylePriority.UseTextAlignment = false;
            this.xrPageInfo.TextAlignment = TextAlignment.TopRight;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // XtraReportAccumulatedPerWeek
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
            this.DataSourceRowChanged += new DataSourceRowEventHandler(this.XtraReportAccumulatedPerWeek_DataSourceRowChanged);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableEmployee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabel_report;
        private XRLabel xrLabelReportTitle;
        private XRLabel xrLabelP;
        private XRLabel xrLabelTimePeriod;
        private DetailBand Detail;
        private XRTable xrTableEmployee;
        private XRTableRow xrTableRowEmployee;
        private XRTableCell xrTableCellEmployeeCaption1;
        private XRTableCell xrTableCellEmployeeNumber;
        private XRTableCell xrTableCellEmployeeCaption2;
        private XRTableCell xrTableCellEmployeeName;
        private XRTableCell xrTableCellEmployeeCaption3;
        private XRTableCell xrTableCellEmployeeDepName;
        private DetailReportBand DetailReport;
        private ReportHeaderBand ReportHeaderDetail;
        private DetailBand DetailDetail;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRowHeader;
        private XRTableCell xrTableCellHeader1;
        private XRTableCell xrTableCellHeader2;
        private XRTableCell xrTableCellHeader3;
        private XRTableCell xrTableCellHeader4;
        private XRTableCell xrTableCellHeader5;
        private XRTableCell xrTableCellHeader6;
        private XRTable xrTableDetail;
        private XRTableRow xrTableRowDetail;
        private XRTableCell xrTableCellWeekCalc;
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellExpectedHours;
        private XRTableCell xrTableCellEfectiveHours;
        private XRTableCell xrTableCellExtraHours;
        private XRTableCell xrTableCellLate;
        private PageFooterBand PageFooter;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel2;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private BottomMarginBand BottomMargin;
    }
}
