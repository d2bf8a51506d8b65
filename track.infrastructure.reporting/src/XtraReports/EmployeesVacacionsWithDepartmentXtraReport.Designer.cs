using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class EmployeesVacacionsWithDepartmentXtraReport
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
            this.PageHeader = new PageHeaderBand();
            this.Detail = new DetailBand();
            this.xrTableHeader = new XRTable();
            this.xrTableRowHeader = new XRTableRow();
            this.xrTableCellHeader1 = new XRTableCell();
            this.xrTableCellHeader2 = new XRTableCell();
            this.xrTableCellHeader3 = new XRTableCell();
            this.xrTableCellHeader4 = new XRTableCell();
            this.xrTableCellHeaderMonth1 = new XRTableCell();
            this.xrTableCellHeaderMonth2 = new XRTableCell();
            this.xrTableCellHeaderMonth3 = new XRTableCell();
            this.xrTableCellHeaderMonth4 = new XRTableCell();
            this.xrTableCellHeaderMonth5 = new XRTableCell();
            this.xrTableCellHeaderMonth6 = new XRTableCell();
            this.xrTableCellHeaderMonth7 = new XRTableCell();
            this.xrTableCellHeaderMonth8 = new XRTableCell();
            this.xrTableCellHeaderMonth9 = new XRTableCell();
            this.xrTableCellHeaderMonth10 = new XRTableCell();
            this.xrTableCellHeaderMonth11 = new XRTableCell();
            this.xrTableCellHeaderMonth12 = new XRTableCell();
            this.xrTableDetail = new XRTable();
            this.xrTableRowDetail = new XRTableRow();
            this.xrTableCellNumber = new XRTableCell();
            this.xrTableCellName = new XRTableCell();
            this.xrTableCellDepartment = new XRTableCell();
            this.xrTableCellDays = new XRTableCell();
            this.xrTableCellMonth1 = new XRTableCell();
            this.xrTableCellMonth2 = new XRTableCell();
            this.xrTableCellMonth3 = new XRTableCell();
            this.xrTableCellMonth4 = new XRTableCell();
            this.xrTableCellMonth5 = new XRTableCell();
            this.xrTableCellMonth6 = new XRTableCell();
            this.xrTableCellMonth7 = new XRTableCell();
            this.xrTableCellMonth8 = new XRTableCell();
            this.xrTableCellMonth9 = new XRTableCell();
            this.xrTableCellMonth10 = new XRTableCell();
            this.xrTableCellMonth11 = new XRTableCell();
            this.xrTableCellMonth12 = new XRTableCell();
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
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
            this.xrTableHeader});
            this.PageHeader.HeightF = 25F;
            this.PageHeader.Name = "PageHeader";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTableDetail});
            this.Detail.HeightF = 20F;
            this.Detail.Name = "Detail";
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
            this.xrTableCellHeaderMonth1,
            this.xrTableCellHeaderMonth2,
            this.xrTableCellHeaderMonth3,
            this.xrTableCellHeaderMonth4,
            this.xrTableCellHeaderMonth5,
            this.xrTableCellHeaderMonth6,
            this.xrTableCellHeaderMonth7,
            this.xrTableCellHeaderMonth8,
            this.xrTableCellHeaderMonth9,
            this.xrTableCellHeaderMonth10,
            this.xrTableCellHeaderMonth11,
            this.xrTableCellHeaderMonth12,
            this.xrTableCellHeader4});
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
            this.xrTableCellHeader1.Weight = 0.065934D;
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
            this.xrTableCellHeader2.Weight = 0.21978D;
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
            this.xrTableCellHeader3.Weight = 0.164835D;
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
            this.xrTableCellHeader4.Text = "Dias";
            this.xrTableCellHeader4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader4.Weight = 0.10989D;
            // 
            // xrTableCellHeaderMonth1
            // 
            this.xrTableCellHeaderMonth1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth1.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth1.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth1.Name = "xrTableCellHeaderMonth1";
            this.xrTableCellHeaderMonth1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth1.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth1.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth1.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth1.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth1.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth2
            // 
            this.xrTableCellHeaderMonth2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth2.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth2.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth2.Name = "xrTableCellHeaderMonth2";
            this.xrTableCellHeaderMonth2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth2.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth2.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth2.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth2.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth2.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth3
            // 
            this.xrTableCellHeaderMonth3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth3.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth3.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth3.Name = "xrTableCellHeaderMonth3";
            this.xrTableCellHeaderMonth3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth3.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth3.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth3.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth3.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth3.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth4
            // 
            this.xrTableCellHeaderMonth4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth4.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth4.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth4.Name = "xrTableCellHeaderMonth4";
            this.xrTableCellHeaderMonth4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth4.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth4.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth4.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth4.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth4.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth5
            // 
            this.xrTableCellHeaderMonth5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth5.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth5.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth5.Name = "xrTableCellHeaderMonth5";
            this.xrTableCellHeaderMonth5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth5.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth5.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth5.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth5.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth5.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth6
            // 
            this.xrTableCellHeaderMonth6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth6.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth6.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth6.Name = "xrTableCellHeaderMonth6";
            this.xrTableCellHeaderMonth6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth6.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth6.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth6.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth6.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth6.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth7
            // 
            this.xrTableCellHeaderMonth7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth7.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth7.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth7.Name = "xrTableCellHeaderMonth7";
            this.xrTableCellHeaderMonth7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth7.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth7.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth7.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth7.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth7.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth8
            // 
            this.xrTableCellHeaderMonth8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth8.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth8.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth8.Name = "xrTableCellHeaderMonth8";
            this.xrTableCellHeaderMonth8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth8.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth8.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth8.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth8.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth8.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth9
            // 
            this.xrTableCellHeaderMonth9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth9.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth9.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth9.Name = "xrTableCellHeaderMonth9";
            this.xrTableCellHeaderMonth9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth9.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth9.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth9.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth9.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth9.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth10
            // 
            this.xrTableCellHeaderMonth10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth10.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth10.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth10.Name = "xrTableCellHeaderMonth10";
            this.xrTableCellHeaderMonth10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth10.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth10.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth10.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth10.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth10.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth11
            // 
            this.xrTableCellHeaderMonth11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth11.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth11.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth11.Name = "xrTableCellHeaderMonth11";
            this.xrTableCellHeaderMonth11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth11.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth11.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth11.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth11.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth11.Weight = 0.03663D;
            // 
            // xrTableCellHeaderMonth12
            // 
            this.xrTableCellHeaderMonth12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeaderMonth12.Borders = BorderSide.All;
            this.xrTableCellHeaderMonth12.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeaderMonth12.Name = "xrTableCellHeaderMonth12";
            this.xrTableCellHeaderMonth12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeaderMonth12.StylePriority.UseBackColor = false;
            this.xrTableCellHeaderMonth12.StylePriority.UseBorders = false;
            this.xrTableCellHeaderMonth12.StylePriority.UseFont = false;
            this.xrTableCellHeaderMonth12.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderMonth12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeaderMonth12.Weight = 0.03663D;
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
            this.xrTableCellNumber,
            this.xrTableCellName,
            this.xrTableCellDepartment,
            this.xrTableCellMonth1,
            this.xrTableCellMonth2,
            this.xrTableCellMonth3,
            this.xrTableCellMonth4,
            this.xrTableCellMonth5,
            this.xrTableCellMonth6,
            this.xrTableCellMonth7,
            this.xrTableCellMonth8,
            this.xrTableCellMonth9,
            this.xrTableCellMonth10,
            this.xrTableCellMonth11,
            this.xrTableCellMonth12,
            this.xrTableCellDays});
            this.xrTableRowDetail.Name = "xrTableRowDetail";
            this.xrTableRowDetail.Weight = 1D;
            // 
            // xrTableCellNumber
            // 
            this.xrTableCellNumber.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellNumber.Font = new DXFont("Arial", 8F);
            this.xrTableCellNumber.Name = "xrTableCellNumber";
            this.xrTableCellNumber.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellNumber.StylePriority.UseBorders = false;
            this.xrTableCellNumber.StylePriority.UseFont = false;
            this.xrTableCellNumber.StylePriority.UseTextAlignment = false;
            this.xrTableCellNumber.Text = "[number]";
            this.xrTableCellNumber.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellNumber.Weight = 0.065934D;
            // 
            // xrTableCellName
            // 
            this.xrTableCellName.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellName.Font = new DXFont("Arial", 8F);
            this.xrTableCellName.Name = "xrTableCellName";
            this.xrTableCellName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellName.StylePriority.UseBorders = false;
            this.xrTableCellName.StylePriority.UseFont = false;
            this.xrTableCellName.StylePriority.UseTextAlignment = false;
            this.xrTableCellName.Text = "[name]";
            this.xrTableCellName.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellName.Weight = 0.21978D;
            // 
            // xrTableCellDepartment
            // 
            this.xrTableCellDepartment.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellDepartment.Font = new DXFont("Arial", 8F);
            this.xrTableCellDepartment.Name = "xrTableCellDepartment";
            this.xrTableCellDepartment.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDepartment.StylePriority.UseBorders = false;
            this.xrTableCellDepartment.StylePriority.UseFont = false;
            this.xrTableCellDepartment.StylePriority.UseTextAlignment = false;
            this.xrTableCellDepartment.Text = "[department]";
            this.xrTableCellDepartment.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDepartment.Weight = 0.164835D;
            // 
            // xrTableCellDays
            // 
            this.xrTableCellDays.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellDays.Font = new DXFont("Arial", 8F);
            this.xrTableCellDays.Name = "xrTableCellDays";
            this.xrTableCellDays.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDays.StylePriority.UseBorders = false;
            this.xrTableCellDays.StylePriority.UseFont = false;
            this.xrTableCellDays.StylePriority.UseTextAlignment = false;
            this.xrTableCellDays.Text = "[total]";
            this.xrTableCellDays.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDays.Weight = 0.10989D;
            // 
            // xrTableCellMonth1
            // 
            this.xrTableCellMonth1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth1.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth1.Name = "xrTableCellMonth1";
            this.xrTableCellMonth1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth1.StylePriority.UseBorders = false;
            this.xrTableCellMonth1.StylePriority.UseFont = false;
            this.xrTableCellMonth1.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth1.Text = "[month1]";
            this.xrTableCellMonth1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth1.Weight = 0.03663D;
            // 
            // xrTableCellMonth2
            // 
            this.xrTableCellMonth2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth2.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth2.Name = "xrTableCellMonth2";
            this.xrTableCellMonth2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth2.StylePriority.UseBorders = false;
            this.xrTableCellMonth2.StylePriority.UseFont = false;
            this.xrTableCellMonth2.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth2.Text = "[month2]";
            this.xrTableCellMonth2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth2.Weight = 0.03663D;
            // 
            // xrTableCellMonth3
            // 
            this.xrTableCellMonth3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth3.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth3.Name = "xrTableCellMonth3";
            this.xrTableCellMonth3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth3.StylePriority.UseBorders = false;
            this.xrTableCellMonth3.StylePriority.UseFont = false;
            this.xrTableCellMonth3.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth3.Text = "[month3]";
            this.xrTableCellMonth3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth3.Weight = 0.03663D;
            // 
            // xrTableCellMonth4
            // 
            this.xrTableCellMonth4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth4.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth4.Name = "xrTableCellMonth4";
            this.xrTableCellMonth4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth4.StylePriority.UseBorders = false;
            this.xrTableCellMonth4.StylePriority.UseFont = false;
            this.xrTableCellMonth4.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth4.Text = "[month4]";
            this.xrTableCellMonth4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth4.Weight = 0.03663D;
            // 
            // xrTableCellMonth5
            // 
            this.xrTableCellMonth5.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth5.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth5.Name = "xrTableCellMonth5";
            this.xrTableCellMonth5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth5.StylePriority.UseBorders = false;
            this.xrTableCellMonth5.StylePriority.UseFont = false;
            this.xrTableCellMonth5.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth5.Text = "[month5]";
            this.xrTableCellMonth5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth5.Weight = 0.03663D;
            // 
            // xrTableCellMonth6
            // 
            this.xrTableCellMonth6.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth6.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth6.Name = "xrTableCellMonth6";
            this.xrTableCellMonth6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth6.StylePriority.UseBorders = false;
            this.xrTableCellMonth6.StylePriority.UseFont = false;
            this.xrTableCellMonth6.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth6.Text = "[month6]";
            this.xrTableCellMonth6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth6.Weight = 0.03663D;
            // 
            // xrTableCellMonth7
            // 
            this.xrTableCellMonth7.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth7.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth7.Name = "xrTableCellMonth7";
            this.xrTableCellMonth7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth7.StylePriority.UseBorders = false;
            this.xrTableCellMonth7.StylePriority.UseFont = false;
            this.xrTableCellMonth7.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth7.Text = "[month7]";
            this.xrTableCellMonth7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth7.Weight = 0.03663D;
            // 
            // xrTableCellMonth8
            // 
            this.xrTableCellMonth8.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth8.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth8.Name = "xrTableCellMonth8";
            this.xrTableCellMonth8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth8.StylePriority.UseBorders = false;
            this.xrTableCellMonth8.StylePriority.UseFont = false;
            this.xrTableCellMonth8.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth8.Text = "[month8]";
            this.xrTableCellMonth8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth8.Weight = 0.03663D;
            // 
            // xrTableCellMonth9
            // 
            this.xrTableCellMonth9.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth9.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth9.Name = "xrTableCellMonth9";
            this.xrTableCellMonth9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth9.StylePriority.UseBorders = false;
            this.xrTableCellMonth9.StylePriority.UseFont = false;
            this.xrTableCellMonth9.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth9.Text = "[month9]";
            this.xrTableCellMonth9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth9.Weight = 0.03663D;
            // 
            // xrTableCellMonth10
            // 
            this.xrTableCellMonth10.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth10.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth10.Name = "xrTableCellMonth10";
            this.xrTableCellMonth10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth10.StylePriority.UseBorders = false;
            this.xrTableCellMonth10.StylePriority.UseFont = false;
            this.xrTableCellMonth10.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth10.Text = "[month10]";
            this.xrTableCellMonth10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth10.Weight = 0.03663D;
            // 
            // xrTableCellMonth11
            // 
            this.xrTableCellMonth11.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth11.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth11.Name = "xrTableCellMonth11";
            this.xrTableCellMonth11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth11.StylePriority.UseBorders = false;
            this.xrTableCellMonth11.StylePriority.UseFont = false;
            this.xrTableCellMonth11.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth11.Text = "[month11]";
            this.xrTableCellMonth11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth11.Weight = 0.03663D;
            // 
            // xrTableCellMonth12
            // 
            this.xrTableCellMonth12.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellMonth12.Font = new DXFont("Arial", 8F);
            this.xrTableCellMonth12.Name = "xrTableCellMonth12";
            this.xrTableCellMonth12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellMonth12.StylePriority.UseBorders = false;
            this.xrTableCellMonth12.StylePriority.UseFont = false;
            this.xrTableCellMonth12.StylePriority.UseTextAlignment = false;
            this.xrTableCellMonth12.Text = "[month12]";
            this.xrTableCellMonth12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellMonth12.Weight = 0.03663D;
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
            // EmployeesVacacionsWithDepartmentXtraReport
            // 
            this.Bands.AddRange(new Band[] {
            this.TopMargin,
            this.ReportHeader,
            this.PageHeader,
            this.Detail,
            this.PageFooter,
            this.BottomMargin});
            this.Landscape = true;
            this.Margins = new DXMargins(40F, 30F, 20F, 0F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DXPaperKind.A4;
            this.Version = "24.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTableHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabel_report;
        private XRLabel xrLabelReportTitle;
        private XRLabel xrLabelP;
        private XRLabel xrLabelTimePeriod;
        private PageHeaderBand PageHeader;
        private DetailBand Detail;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRowHeader;
        private XRTableCell xrTableCellHeader1;
        private XRTableCell xrTableCellHeader2;
        private XRTableCell xrTableCellHeader3;
        private XRTableCell xrTableCellHeader4;
        private XRTableCell xrTableCellHeaderMonth1;
        private XRTableCell xrTableCellHeaderMonth2;
        private XRTableCell xrTableCellHeaderMonth3;
        private XRTableCell xrTableCellHeaderMonth4;
        private XRTableCell xrTableCellHeaderMonth5;
        private XRTableCell xrTableCellHeaderMonth6;
        private XRTableCell xrTableCellHeaderMonth7;
        private XRTableCell xrTableCellHeaderMonth8;
        private XRTableCell xrTableCellHeaderMonth9;
        private XRTableCell xrTableCellHeaderMonth10;
        private XRTableCell xrTableCellHeaderMonth11;
        private XRTableCell xrTableCellHeaderMonth12;
        private XRTable xrTableDetail;
        private XRTableRow xrTableRowDetail;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellDays;
        private XRTableCell xrTableCellMonth1;
        private XRTableCell xrTableCellMonth2;
        private XRTableCell xrTableCellMonth3;
        private XRTableCell xrTableCellMonth4;
        private XRTableCell xrTableCellMonth5;
        private XRTableCell xrTableCellMonth6;
        private XRTableCell xrTableCellMonth7;
        private XRTableCell xrTableCellMonth8;
        private XRTableCell xrTableCellMonth9;
        private XRTableCell xrTableCellMonth10;
        private XRTableCell xrTableCellMonth11;
        private XRTableCell xrTableCellMonth12;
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
