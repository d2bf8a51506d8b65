using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class XtraReportAccessDeviceHour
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
            this.xrTableCellHeader5 = new XRTableCell();
            this.xrTableCellHeader6 = new XRTableCell();
            this.xrTableCellHeader7 = new XRTableCell();
            this.xrTableCellHeader8 = new XRTableCell();
            this.xrTableCellHeader9 = new XRTableCell();
            this.xrTableCellHeader10 = new XRTableCell();
            this.xrTableCellHeader11 = new XRTableCell();
            this.xrTableCellHeader12 = new XRTableCell();
            this.xrTableCellHeader13 = new XRTableCell();
            this.xrTableCellHeader14 = new XRTableCell();
            this.xrTableCellHeader15 = new XRTableCell();
            this.xrTableCellHeader16 = new XRTableCell();
            this.xrTableCellHeader17 = new XRTableCell();
            this.xrTableCellHeader18 = new XRTableCell();
            this.xrTableCellHeader19 = new XRTableCell();
            this.xrTableCellHeader20 = new XRTableCell();
            this.xrTableCellHeader21 = new XRTableCell();
            this.xrTableCellHeader22 = new XRTableCell();
            this.xrTableCellHeader23 = new XRTableCell();
            this.xrTableCellHeader24 = new XRTableCell();
            this.xrTableCellHeader25 = new XRTableCell();
            this.xrTableCellHeader26 = new XRTableCell();
            this.xrTableCellHeader27 = new XRTableCell();
            this.xrTableDetail = new XRTable();
            this.xrTableRowDetail = new XRTableRow();
            this.xrTableCellDeviceName = new XRTableCell();
            this.xrTableCellDay = new XRTableCell();
            this.xrTableCellHour00 = new XRTableCell();
            this.xrTableCellHour01 = new XRTableCell();
            this.xrTableCellHour02 = new XRTableCell();
            this.xrTableCellHour03 = new XRTableCell();
            this.xrTableCellHour04 = new XRTableCell();
            this.xrTableCellHour05 = new XRTableCell();
            this.xrTableCellHour06 = new XRTableCell();
            this.xrTableCellHour07 = new XRTableCell();
            this.xrTableCellHour08 = new XRTableCell();
            this.xrTableCellHour09 = new XRTableCell();
            this.xrTableCellHour10 = new XRTableCell();
            this.xrTableCellHour11 = new XRTableCell();
            this.xrTableCellHour12 = new XRTableCell();
            this.xrTableCellHour13 = new XRTableCell();
            this.xrTableCellHour14 = new XRTableCell();
            this.xrTableCellHour15 = new XRTableCell();
            this.xrTableCellHour16 = new XRTableCell();
            this.xrTableCellHour17 = new XRTableCell();
            this.xrTableCellHour18 = new XRTableCell();
            this.xrTableCellHour19 = new XRTableCell();
            this.xrTableCellHour20 = new XRTableCell();
            this.xrTableCellHour21 = new XRTableCell();
            this.xrTableCellHour22 = new XRTableCell();
            this.xrTableCellHour23 = new XRTableCell();
            this.xrTableCellTotalDay = new XRTableCell();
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
            this.xrTableCellHeader4,
            this.xrTableCellHeader5,
            this.xrTableCellHeader6,
            this.xrTableCellHeader7,
            this.xrTableCellHeader8,
            this.xrTableCellHeader9,
            this.xrTableCellHeader10,
            this.xrTableCellHeader11,
            this.xrTableCellHeader12,
            this.xrTableCellHeader13,
            this.xrTableCellHeader14,
            this.xrTableCellHeader15,
            this.xrTableCellHeader16,
            this.xrTableCellHeader17,
            this.xrTableCellHeader18,
            this.xrTableCellHeader19,
            this.xrTableCellHeader20,
            this.xrTableCellHeader21,
            this.xrTableCellHeader22,
            this.xrTableCellHeader23,
            this.xrTableCellHeader24,
            this.xrTableCellHeader25,
            this.xrTableCellHeader26,
            this.xrTableCellHeader27});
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
            this.xrTableCellHeader1.Weight = 0.126582D;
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
            this.xrTableCellHeader2.Weight = 0.075949D;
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
            this.xrTableCellHeader3.Text = "00";
            this.xrTableCellHeader3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader3.Weight = 0.031646D;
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
            this.xrTableCellHeader4.Text = "01";
            this.xrTableCellHeader4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader4.Weight = 0.031646D;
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
            this.xrTableCellHeader5.Text = "02";
            this.xrTableCellHeader5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader5.Weight = 0.031646D;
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
            this.xrTableCellHeader6.Text = "03";
            this.xrTableCellHeader6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader6.Weight = 0.031646D;
            // 
            // xrTableCellHeader7
            // 
            this.xrTableCellHeader7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader7.Borders = BorderSide.All;
            this.xrTableCellHeader7.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader7.Name = "xrTableCellHeader7";
            this.xrTableCellHeader7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader7.StylePriority.UseBackColor = false;
            this.xrTableCellHeader7.StylePriority.UseBorders = false;
            this.xrTableCellHeader7.StylePriority.UseFont = false;
            this.xrTableCellHeader7.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader7.Text = "04";
            this.xrTableCellHeader7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader7.Weight = 0.031646D;
            // 
            // xrTableCellHeader8
            // 
            this.xrTableCellHeader8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader8.Borders = BorderSide.All;
            this.xrTableCellHeader8.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader8.Name = "xrTableCellHeader8";
            this.xrTableCellHeader8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader8.StylePriority.UseBackColor = false;
            this.xrTableCellHeader8.StylePriority.UseBorders = false;
            this.xrTableCellHeader8.StylePriority.UseFont = false;
            this.xrTableCellHeader8.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader8.Text = "05";
            this.xrTableCellHeader8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader8.Weight = 0.031646D;
            // 
            // xrTableCellHeader9
            // 
            this.xrTableCellHeader9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader9.Borders = BorderSide.All;
            this.xrTableCellHeader9.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader9.Name = "xrTableCellHeader9";
            this.xrTableCellHeader9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader9.StylePriority.UseBackColor = false;
            this.xrTableCellHeader9.StylePriority.UseBorders = false;
            this.xrTableCellHeader9.StylePriority.UseFont = false;
            this.xrTableCellHeader9.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader9.Text = "06";
            this.xrTableCellHeader9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader9.Weight = 0.031646D;
            // 
            // xrTableCellHeader10
            // 
            this.xrTableCellHeader10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader10.Borders = BorderSide.All;
            this.xrTableCellHeader10.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader10.Name = "xrTableCellHeader10";
            this.xrTableCellHeader10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader10.StylePriority.UseBackColor = false;
            this.xrTableCellHeader10.StylePriority.UseBorders = false;
            this.xrTableCellHeader10.StylePriority.UseFont = false;
            this.xrTableCellHeader10.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader10.Text = "07";
            this.xrTableCellHeader10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader10.Weight = 0.031646D;
            // 
            // xrTableCellHeader11
            // 
            this.xrTableCellHeader11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader11.Borders = BorderSide.All;
            this.xrTableCellHeader11.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader11.Name = "xrTableCellHeader11";
            this.xrTableCellHeader11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader11.StylePriority.UseBackColor = false;
            this.xrTableCellHeader11.StylePriority.UseBorders = false;
            this.xrTableCellHeader11.StylePriority.UseFont = false;
            this.xrTableCellHeader11.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader11.Text = "08";
            this.xrTableCellHeader11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader11.Weight = 0.031646D;
            // 
            // xrTableCellHeader12
            // 
            this.xrTableCellHeader12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader12.Borders = BorderSide.All;
            this.xrTableCellHeader12.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader12.Name = "xrTableCellHeader12";
            this.xrTableCellHeader12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader12.StylePriority.UseBackColor = false;
            this.xrTableCellHeader12.StylePriority.UseBorders = false;
            this.xrTableCellHeader12.StylePriority.UseFont = false;
            this.xrTableCellHeader12.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader12.Text = "09";
            this.xrTableCellHeader12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader12.Weight = 0.031646D;
            // 
            // xrTableCellHeader13
            // 
            this.xrTableCellHeader13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader13.Borders = BorderSide.All;
            this.xrTableCellHeader13.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader13.Name = "xrTableCellHeader13";
            this.xrTableCellHeader13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader13.StylePriority.UseBackColor = false;
            this.xrTableCellHeader13.StylePriority.UseBorders = false;
            this.xrTableCellHeader13.StylePriority.UseFont = false;
            this.xrTableCellHeader13.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader13.Text = "10";
            this.xrTableCellHeader13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader13.Weight = 0.031646D;
            // 
            // xrTableCellHeader14
            // 
            this.xrTableCellHeader14.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader14.Borders = BorderSide.All;
            this.xrTableCellHeader14.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader14.Name = "xrTableCellHeader14";
            this.xrTableCellHeader14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader14.StylePriority.UseBackColor = false;
            this.xrTableCellHeader14.StylePriority.UseBorders = false;
            this.xrTableCellHeader14.StylePriority.UseFont = false;
            this.xrTableCellHeader14.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader14.Text = "11";
            this.xrTableCellHeader14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader14.Weight = 0.031646D;
            // 
            // xrTableCellHeader15
            // 
            this.xrTableCellHeader15.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader15.Borders = BorderSide.All;
            this.xrTableCellHeader15.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader15.Name = "xrTableCellHeader15";
            this.xrTableCellHeader15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader15.StylePriority.UseBackColor = false;
            this.xrTableCellHeader15.StylePriority.UseBorders = false;
            this.xrTableCellHeader15.StylePriority.UseFont = false;
            this.xrTableCellHeader15.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader15.Text = "12";
            this.xrTableCellHeader15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader15.Weight = 0.031646D;
            // 
            // xrTableCellHeader16
            // 
            this.xrTableCellHeader16.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader16.Borders = BorderSide.All;
            this.xrTableCellHeader16.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader16.Name = "xrTableCellHeader16";
            this.xrTableCellHeader16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader16.StylePriority.UseBackColor = false;
            this.xrTableCellHeader16.StylePriority.UseBorders = false;
            this.xrTableCellHeader16.StylePriority.UseFont = false;
            this.xrTableCellHeader16.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader16.Text = "13";
            this.xrTableCellHeader16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader16.Weight = 0.031646D;
            // 
            // xrTableCellHeader17
            // 
            this.xrTableCellHeader17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader17.Borders = BorderSide.All;
            this.xrTableCellHeader17.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader17.Name = "xrTableCellHeader17";
            this.xrTableCellHeader17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader17.StylePriority.UseBackColor = false;
            this.xrTableCellHeader17.StylePriority.UseBorders = false;
            this.xrTableCellHeader17.StylePriority.UseFont = false;
            this.xrTableCellHeader17.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader17.Text = "14";
            this.xrTableCellHeader17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader17.Weight = 0.031646D;
            // 
            // xrTableCellHeader18
            // 
            this.xrTableCellHeader18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader18.Borders = BorderSide.All;
            this.xrTableCellHeader18.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader18.Name = "xrTableCellHeader18";
            this.xrTableCellHeader18.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader18.StylePriority.UseBackColor = false;
            this.xrTableCellHeader18.StylePriority.UseBorders = false;
            this.xrTableCellHeader18.StylePriority.UseFont = false;
            this.xrTableCellHeader18.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader18.Text = "15";
            this.xrTableCellHeader18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader18.Weight = 0.031646D;
            // 
            // xrTableCellHeader19
            // 
            this.xrTableCellHeader19.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader19.Borders = BorderSide.All;
            this.xrTableCellHeader19.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader19.Name = "xrTableCellHeader19";
            this.xrTableCellHeader19.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader19.StylePriority.UseBackColor = false;
            this.xrTableCellHeader19.StylePriority.UseBorders = false;
            this.xrTableCellHeader19.StylePriority.UseFont = false;
            this.xrTableCellHeader19.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader19.Text = "16";
            this.xrTableCellHeader19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader19.Weight = 0.031646D;
            // 
            // xrTableCellHeader20
            // 
            this.xrTableCellHeader20.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader20.Borders = BorderSide.All;
            this.xrTableCellHeader20.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader20.Name = "xrTableCellHeader20";
            this.xrTableCellHeader20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader20.StylePriority.UseBackColor = false;
            this.xrTableCellHeader20.StylePriority.UseBorders = false;
            this.xrTableCellHeader20.StylePriority.UseFont = false;
            this.xrTableCellHeader20.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader20.Text = "17";
            this.xrTableCellHeader20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader20.Weight = 0.031646D;
            // 
            // xrTableCellHeader21
            // 
            this.xrTableCellHeader21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader21.Borders = BorderSide.All;
            this.xrTableCellHeader21.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader21.Name = "xrTableCellHeader21";
            this.xrTableCellHeader21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader21.StylePriority.UseBackColor = false;
            this.xrTableCellHeader21.StylePriority.UseBorders = false;
            this.xrTableCellHeader21.StylePriority.UseFont = false;
            this.xrTableCellHeader21.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader21.Text = "18";
            this.xrTableCellHeader21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader21.Weight = 0.031646D;
            // 
            // xrTableCellHeader22
            // 
            this.xrTableCellHeader22.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader22.Borders = BorderSide.All;
            this.xrTableCellHeader22.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader22.Name = "xrTableCellHeader22";
            this.xrTableCellHeader22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader22.StylePriority.UseBackColor = false;
            this.xrTableCellHeader22.StylePriority.UseBorders = false;
            this.xrTableCellHeader22.StylePriority.UseFont = false;
            this.xrTableCellHeader22.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader22.Text = "19";
            this.xrTableCellHeader22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader22.Weight = 0.031646D;
            // 
            // xrTableCellHeader23
            // 
            this.xrTableCellHeader23.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader23.Borders = BorderSide.All;
            this.xrTableCellHeader23.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader23.Name = "xrTableCellHeader23";
            this.xrTableCellHeader23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader23.StylePriority.UseBackColor = false;
            this.xrTableCellHeader23.StylePriority.UseBorders = false;
            this.xrTableCellHeader23.StylePriority.UseFont = false;
            this.xrTableCellHeader23.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader23.Text = "20";
            this.xrTableCellHeader23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader23.Weight = 0.031646D;
            // 
            // xrTableCellHeader24
            // 
            this.xrTableCellHeader24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader24.Borders = BorderSide.All;
            this.xrTableCellHeader24.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader24.Name = "xrTableCellHeader24";
            this.xrTableCellHeader24.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader24.StylePriority.UseBackColor = false;
            this.xrTableCellHeader24.StylePriority.UseBorders = false;
            this.xrTableCellHeader24.StylePriority.UseFont = false;
            this.xrTableCellHeader24.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader24.Text = "21";
            this.xrTableCellHeader24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader24.Weight = 0.031646D;
            // 
            // xrTableCellHeader25
            // 
            this.xrTableCellHeader25.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader25.Borders = BorderSide.All;
            this.xrTableCellHeader25.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader25.Name = "xrTableCellHeader25";
            this.xrTableCellHeader25.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader25.StylePriority.UseBackColor = false;
            this.xrTableCellHeader25.StylePriority.UseBorders = false;
            this.xrTableCellHeader25.StylePriority.UseFont = false;
            this.xrTableCellHeader25.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader25.Text = "22";
            this.xrTableCellHeader25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader25.Weight = 0.031646D;
            // 
            // xrTableCellHeader26
            // 
            this.xrTableCellHeader26.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader26.Borders = BorderSide.All;
            this.xrTableCellHeader26.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader26.Name = "xrTableCellHeader26";
            this.xrTableCellHeader26.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader26.StylePriority.UseBackColor = false;
            this.xrTableCellHeader26.StylePriority.UseBorders = false;
            this.xrTableCellHeader26.StylePriority.UseFont = false;
            this.xrTableCellHeader26.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader26.Text = "23";
            this.xrTableCellHeader26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader26.Weight = 0.031646D;
            // 
            // xrTableCellHeader27
            // 
            this.xrTableCellHeader27.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellHeader27.Borders = BorderSide.All;
            this.xrTableCellHeader27.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellHeader27.Name = "xrTableCellHeader27";
            this.xrTableCellHeader27.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHeader27.StylePriority.UseBackColor = false;
            this.xrTableCellHeader27.StylePriority.UseBorders = false;
            this.xrTableCellHeader27.StylePriority.UseFont = false;
            this.xrTableCellHeader27.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeader27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader27.Weight = 0.037975D;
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
            this.xrTableCellDeviceName,
            this.xrTableCellDay,
            this.xrTableCellHour00,
            this.xrTableCellHour01,
            this.xrTableCellHour02,
            this.xrTableCellHour03,
            this.xrTableCellHour04,
            this.xrTableCellHour05,
            this.xrTableCellHour06,
            this.xrTableCellHour07,
            this.xrTableCellHour08,
            this.xrTableCellHour09,
            this.xrTableCellHour10,
            this.xrTableCellHour11,
            this.xrTableCellHour12,
            this.xrTableCellHour13,
            this.xrTableCellHour14,
            this.xrTableCellHour15,
            this.xrTableCellHour16,
            this.xrTableCellHour17,
            this.xrTableCellHour18,
            this.xrTableCellHour19,
            this.xrTableCellHour20,
            this.xrTableCellHour21,
            this.xrTableCellHour22,
            this.xrTableCellHour23,
            this.xrTableCellTotalDay});
            this.xrTableRowDetail.Name = "xrTableRowDetail";
            this.xrTableRowDetail.Weight = 1D;
            // 
            // xrTableCellDeviceName
            // 
            this.xrTableCellDeviceName.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellDeviceName.Font = new DXFont("Arial", 8F);
            this.xrTableCellDeviceName.Name = "xrTableCellDeviceName";
            this.xrTableCellDeviceName.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDeviceName.StylePriority.UseBorders = false;
            this.xrTableCellDeviceName.StylePriority.UseFont = false;
            this.xrTableCellDeviceName.StylePriority.UseTextAlignment = false;
            this.xrTableCellDeviceName.Text = "[deviceName]";
            this.xrTableCellDeviceName.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDeviceName.Weight = 0.126582D;
            // 
            // xrTableCellDay
            // 
            this.xrTableCellDay.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellDay.Font = new DXFont("Arial", 8F);
            this.xrTableCellDay.Name = "xrTableCellDay";
            this.xrTableCellDay.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay.StylePriority.UseBorders = false;
            this.xrTableCellDay.StylePriority.UseFont = false;
            this.xrTableCellDay.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay.Text = "[day]";
            this.xrTableCellDay.TextFormatString = "{0:dd-MM-yyyy}";
            this.xrTableCellDay.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay.Weight = 0.075949D;
            // 
            // xrTableCellHour00
            // 
            this.xrTableCellHour00.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour00.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour00.Name = "xrTableCellHour00";
            this.xrTableCellHour00.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour00.StylePriority.UseBorders = false;
            this.xrTableCellHour00.StylePriority.UseFont = false;
            this.xrTableCellHour00.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour00.Text = "[hour00]";
            this.xrTableCellHour00.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour00.Weight = 0.031646D;
            // 
            // xrTableCellHour01
            // 
            this.xrTableCellHour01.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour01.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour01.Name = "xrTableCellHour01";
            this.xrTableCellHour01.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour01.StylePriority.UseBorders = false;
            this.xrTableCellHour01.StylePriority.UseFont = false;
            this.xrTableCellHour01.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour01.Text = "[hour01]";
            this.xrTableCellHour01.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour01.Weight = 0.031646D;
            // 
            // xrTableCellHour02
            // 
            this.xrTableCellHour02.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour02.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour02.Name = "xrTableCellHour02";
            this.xrTableCellHour02.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour02.StylePriority.UseBorders = false;
            this.xrTableCellHour02.StylePriority.UseFont = false;
            this.xrTableCellHour02.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour02.Text = "[hour02]";
            this.xrTableCellHour02.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour02.Weight = 0.031646D;
            // 
            // xrTableCellHour03
            // 
            this.xrTableCellHour03.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour03.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour03.Name = "xrTableCellHour03";
            this.xrTableCellHour03.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour03.StylePriority.UseBorders = false;
            this.xrTableCellHour03.StylePriority.UseFont = false;
            this.xrTableCellHour03.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour03.Text = "[hour03]";
            this.xrTableCellHour03.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour03.Weight = 0.031646D;
            // 
            // xrTableCellHour04
            // 
            this.xrTableCellHour04.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour04.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour04.Name = "xrTableCellHour04";
            this.xrTableCellHour04.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour04.StylePriority.UseBorders = false;
            this.xrTableCellHour04.StylePriority.UseFont = false;
            this.xrTableCellHour04.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour04.Text = "[hour04]";
            this.xrTableCellHour04.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour04.Weight = 0.031646D;
            // 
            // xrTableCellHour05
            // 
            this.xrTableCellHour05.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour05.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour05.Name = "xrTableCellHour05";
            this.xrTableCellHour05.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour05.StylePriority.UseBorders = false;
            this.xrTableCellHour05.StylePriority.UseFont = false;
            this.xrTableCellHour05.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour05.Text = "[hour05]";
            this.xrTableCellHour05.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour05.Weight = 0.031646D;
            // 
            // xrTableCellHour06
            // 
            this.xrTableCellHour06.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour06.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour06.Name = "xrTableCellHour06";
            this.xrTableCellHour06.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour06.StylePriority.UseBorders = false;
            this.xrTableCellHour06.StylePriority.UseFont = false;
            this.xrTableCellHour06.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour06.Text = "[hour06]";
            this.xrTableCellHour06.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour06.Weight = 0.031646D;
            // 
            // xrTableCellHour07
            // 
            this.xrTableCellHour07.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour07.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour07.Name = "xrTableCellHour07";
            this.xrTableCellHour07.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour07.StylePriority.UseBorders = false;
            this.xrTableCellHour07.StylePriority.UseFont = false;
            this.xrTableCellHour07.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour07.Text = "[hour07]";
            this.xrTableCellHour07.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour07.Weight = 0.031646D;
            // 
            // xrTableCellHour08
            // 
            this.xrTableCellHour08.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour08.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour08.Name = "xrTableCellHour08";
            this.xrTableCellHour08.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour08.StylePriority.UseBorders = false;
            this.xrTableCellHour08.StylePriority.UseFont = false;
            this.xrTableCellHour08.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour08.Text = "[hour08]";
            this.xrTableCellHour08.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour08.Weight = 0.031646D;
            // 
            // xrTableCellHour09
            // 
            this.xrTableCellHour09.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour09.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour09.Name = "xrTableCellHour09";
            this.xrTableCellHour09.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour09.StylePriority.UseBorders = false;
            this.xrTableCellHour09.StylePriority.UseFont = false;
            this.xrTableCellHour09.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour09.Text = "[hour09]";
            this.xrTableCellHour09.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour09.Weight = 0.031646D;
            // 
            // xrTableCellHour10
            // 
            this.xrTableCellHour10.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour10.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour10.Name = "xrTableCellHour10";
            this.xrTableCellHour10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour10.StylePriority.UseBorders = false;
            this.xrTableCellHour10.StylePriority.UseFont = false;
            this.xrTableCellHour10.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour10.Text = "[hour10]";
            this.xrTableCellHour10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour10.Weight = 0.031646D;
            // 
            // xrTableCellHour11
            // 
            this.xrTableCellHour11.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour11.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour11.Name = "xrTableCellHour11";
            this.xrTableCellHour11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour11.StylePriority.UseBorders = false;
            this.xrTableCellHour11.StylePriority.UseFont = false;
            this.xrTableCellHour11.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour11.Text = "[hour11]";
            this.xrTableCellHour11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour11.Weight = 0.031646D;
            // 
            // xrTableCellHour12
            // 
            this.xrTableCellHour12.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour12.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour12.Name = "xrTableCellHour12";
            this.xrTableCellHour12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour12.StylePriority.UseBorders = false;
            this.xrTableCellHour12.StylePriority.UseFont = false;
            this.xrTableCellHour12.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour12.Text = "[hour12]";
            this.xrTableCellHour12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour12.Weight = 0.031646D;
            // 
            // xrTableCellHour13
            // 
            this.xrTableCellHour13.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour13.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour13.Name = "xrTableCellHour13";
            this.xrTableCellHour13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour13.StylePriority.UseBorders = false;
            this.xrTableCellHour13.StylePriority.UseFont = false;
            this.xrTableCellHour13.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour13.Text = "[hour13]";
            this.xrTableCellHour13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour13.Weight = 0.031646D;
            // 
            // xrTableCellHour14
            // 
            this.xrTableCellHour14.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour14.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour14.Name = "xrTableCellHour14";
            this.xrTableCellHour14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour14.StylePriority.UseBorders = false;
            this.xrTableCellHour14.StylePriority.UseFont = false;
            this.xrTableCellHour14.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour14.Text = "[hour14]";
            this.xrTableCellHour14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour14.Weight = 0.031646D;
            // 
            // xrTableCellHour15
            // 
            this.xrTableCellHour15.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour15.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour15.Name = "xrTableCellHour15";
            this.xrTableCellHour15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour15.StylePriority.UseBorders = false;
            this.xrTableCellHour15.StylePriority.UseFont = false;
            this.xrTableCellHour15.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour15.Text = "[hour15]";
            this.xrTableCellHour15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour15.Weight = 0.031646D;
            // 
            // xrTableCellHour16
            // 
            this.xrTableCellHour16.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour16.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour16.Name = "xrTableCellHour16";
            this.xrTableCellHour16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour16.StylePriority.UseBorders = false;
            this.xrTableCellHour16.StylePriority.UseFont = false;
            this.xrTableCellHour16.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour16.Text = "[hour16]";
            this.xrTableCellHour16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour16.Weight = 0.031646D;
            // 
            // xrTableCellHour17
            // 
            this.xrTableCellHour17.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour17.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour17.Name = "xrTableCellHour17";
            this.xrTableCellHour17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour17.StylePriority.UseBorders = false;
            this.xrTableCellHour17.StylePriority.UseFont = false;
            this.xrTableCellHour17.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour17.Text = "[hour17]";
            this.xrTableCellHour17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour17.Weight = 0.031646D;
            // 
            // xrTableCellHour18
            // 
            this.xrTableCellHour18.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour18.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour18.Name = "xrTableCellHour18";
            this.xrTableCellHour18.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour18.StylePriority.UseBorders = false;
            this.xrTableCellHour18.StylePriority.UseFont = false;
            this.xrTableCellHour18.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour18.Text = "[hour18]";
            this.xrTableCellHour18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour18.Weight = 0.031646D;
            // 
            // xrTableCellHour19
            // 
            this.xrTableCellHour19.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour19.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour19.Name = "xrTableCellHour19";
            this.xrTableCellHour19.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour19.StylePriority.UseBorders = false;
            this.xrTableCellHour19.StylePriority.UseFont = false;
            this.xrTableCellHour19.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour19.Text = "[hour19]";
            this.xrTableCellHour19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour19.Weight = 0.031646D;
            // 
            // xrTableCellHour20
            // 
            this.xrTableCellHour20.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour20.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour20.Name = "xrTableCellHour20";
            this.xrTableCellHour20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour20.StylePriority.UseBorders = false;
            this.xrTableCellHour20.StylePriority.UseFont = false;
            this.xrTableCellHour20.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour20.Text = "[hour20]";
            this.xrTableCellHour20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour20.Weight = 0.031646D;
            // 
            // xrTableCellHour21
            // 
            this.xrTableCellHour21.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour21.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour21.Name = "xrTableCellHour21";
            this.xrTableCellHour21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour21.StylePriority.UseBorders = false;
            this.xrTableCellHour21.StylePriority.UseFont = false;
            this.xrTableCellHour21.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour21.Text = "[hour21]";
            this.xrTableCellHour21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour21.Weight = 0.031646D;
            // 
            // xrTableCellHour22
            // 
            this.xrTableCellHour22.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour22.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour22.Name = "xrTableCellHour22";
            this.xrTableCellHour22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour22.StylePriority.UseBorders = false;
            this.xrTableCellHour22.StylePriority.UseFont = false;
            this.xrTableCellHour22.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour22.Text = "[hour22]";
            this.xrTableCellHour22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour22.Weight = 0.031646D;
            // 
            // xrTableCellHour23
            // 
            this.xrTableCellHour23.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellHour23.Font = new DXFont("Arial", 8F);
            this.xrTableCellHour23.Name = "xrTableCellHour23";
            this.xrTableCellHour23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellHour23.StylePriority.UseBorders = false;
            this.xrTableCellHour23.StylePriority.UseFont = false;
            this.xrTableCellHour23.StylePriority.UseTextAlignment = false;
            this.xrTableCellHour23.Text = "[hour23]";
            this.xrTableCellHour23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHour23.Weight = 0.031646D;
            // 
            // xrTableCellTotalDay
            // 
            this.xrTableCellTotalDay.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellTotalDay.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalDay.Name = "xrTableCellTotalDay";
            this.xrTableCellTotalDay.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellTotalDay.StylePriority.UseBorders = false;
            this.xrTableCellTotalDay.StylePriority.UseFont = false;
            this.xrTableCellTotalDay.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalDay.Text = "[totalDay]";
            this.xrTableCellTotalDay.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalDay.Weight = 0.037975D;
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
            this.xrLabelReportTitle.Text = "Acessos por hora";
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
            // XtraReportAccessDeviceHour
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
        private XRTableCell xrTableCellHeader5;
        private XRTableCell xrTableCellHeader6;
        private XRTableCell xrTableCellHeader7;
        private XRTableCell xrTableCellHeader8;
        private XRTableCell xrTableCellHeader9;
        private XRTableCell xrTableCellHeader10;
        private XRTableCell xrTableCellHeader11;
        private XRTableCell xrTableCellHeader12;
        private XRTableCell xrTableCellHeader13;
        private XRTableCell xrTableCellHeader14;
        private XRTableCell xrTableCellHeader15;
        private XRTableCell xrTableCellHeader16;
        private XRTableCell xrTableCellHeader17;
        private XRTableCell xrTableCellHeader18;
        private XRTableCell xrTableCellHeader19;
        private XRTableCell xrTableCellHeader20;
        private XRTableCell xrTableCellHeader21;
        private XRTableCell xrTableCellHeader22;
        private XRTableCell xrTableCellHeader23;
        private XRTableCell xrTableCellHeader24;
        private XRTableCell xrTableCellHeader25;
        private XRTableCell xrTableCellHeader26;
        private XRTableCell xrTableCellHeader27;
        private XRTable xrTableDetail;
        private XRTableRow xrTableRowDetail;
        private XRTableCell xrTableCellDeviceName;
        private XRTableCell xrTableCellDay;
        private XRTableCell xrTableCellHour00;
        private XRTableCell xrTableCellHour01;
        private XRTableCell xrTableCellHour02;
        private XRTableCell xrTableCellHour03;
        private XRTableCell xrTableCellHour04;
        private XRTableCell xrTableCellHour05;
        private XRTableCell xrTableCellHour06;
        private XRTableCell xrTableCellHour07;
        private XRTableCell xrTableCellHour08;
        private XRTableCell xrTableCellHour09;
        private XRTableCell xrTableCellHour10;
        private XRTableCell xrTableCellHour11;
        private XRTableCell xrTableCellHour12;
        private XRTableCell xrTableCellHour13;
        private XRTableCell xrTableCellHour14;
        private XRTableCell xrTableCellHour15;
        private XRTableCell xrTableCellHour16;
        private XRTableCell xrTableCellHour17;
        private XRTableCell xrTableCellHour18;
        private XRTableCell xrTableCellHour19;
        private XRTableCell xrTableCellHour20;
        private XRTableCell xrTableCellHour21;
        private XRTableCell xrTableCellHour22;
        private XRTableCell xrTableCellHour23;
        private XRTableCell xrTableCellTotalDay;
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
