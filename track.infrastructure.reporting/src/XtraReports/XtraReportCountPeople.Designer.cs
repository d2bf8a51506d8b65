using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class XtraReportCountPeople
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
            this.xrTableCellDate = new XRTableCell();
            this.xrTableCellDeviceName = new XRTableCell();
            this.xrTableCellH0 = new XRTableCell();
            this.xrTableCellH1 = new XRTableCell();
            this.xrTableCellH2 = new XRTableCell();
            this.xrTableCellH3 = new XRTableCell();
            this.xrTableCellH4 = new XRTableCell();
            this.xrTableCellH5 = new XRTableCell();
            this.xrTableCellH6 = new XRTableCell();
            this.xrTableCellH7 = new XRTableCell();
            this.xrTableCellH8 = new XRTableCell();
            this.xrTableCellH9 = new XRTableCell();
            this.xrTableCellH10 = new XRTableCell();
            this.xrTableCellH11 = new XRTableCell();
            this.xrTableCellH12 = new XRTableCell();
            this.xrTableCellH13 = new XRTableCell();
            this.xrTableCellH14 = new XRTableCell();
            this.xrTableCellH15 = new XRTableCell();
            this.xrTableCellH16 = new XRTableCell();
            this.xrTableCellH17 = new XRTableCell();
            this.xrTableCellH18 = new XRTableCell();
            this.xrTableCellH19 = new XRTableCell();
            this.xrTableCellH20 = new XRTableCell();
            this.xrTableCellH21 = new XRTableCell();
            this.xrTableCellH22 = new XRTableCell();
            this.xrTableCellH23 = new XRTableCell();
            this.xrTableCellTotal = new XRTableCell();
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
            this.xrTableCellHeader1.Weight = 0.064103D;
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
            this.xrTableCellHeader2.Text = "Local";
            this.xrTableCellHeader2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader2.Weight = 0.128205D;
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
            this.xrTableCellHeader3.Weight = 0.032051D;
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
            this.xrTableCellHeader4.Weight = 0.032051D;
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
            this.xrTableCellHeader5.Weight = 0.032051D;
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
            this.xrTableCellHeader6.Weight = 0.032051D;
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
            this.xrTableCellHeader7.Weight = 0.032051D;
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
            this.xrTableCellHeader8.Weight = 0.032051D;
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
            this.xrTableCellHeader9.Weight = 0.032051D;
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
            this.xrTableCellHeader10.Weight = 0.032051D;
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
            this.xrTableCellHeader11.Weight = 0.032051D;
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
            this.xrTableCellHeader12.Weight = 0.032051D;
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
            this.xrTableCellHeader13.Weight = 0.032051D;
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
            this.xrTableCellHeader14.Weight = 0.032051D;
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
            this.xrTableCellHeader15.Weight = 0.032051D;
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
            this.xrTableCellHeader16.Weight = 0.032051D;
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
            this.xrTableCellHeader17.Weight = 0.032051D;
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
            this.xrTableCellHeader18.Weight = 0.032051D;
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
            this.xrTableCellHeader19.Weight = 0.032051D;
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
            this.xrTableCellHeader20.Weight = 0.032051D;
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
            this.xrTableCellHeader21.Weight = 0.032051D;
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
            this.xrTableCellHeader22.Weight = 0.032051D;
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
            this.xrTableCellHeader23.Weight = 0.032051D;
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
            this.xrTableCellHeader24.Weight = 0.032051D;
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
            this.xrTableCellHeader25.Weight = 0.032051D;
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
            this.xrTableCellHeader26.Weight = 0.032051D;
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
            this.xrTableCellHeader27.Weight = 0.038462D;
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
            this.xrTableCellDate,
            this.xrTableCellDeviceName,
            this.xrTableCellH0,
            this.xrTableCellH1,
            this.xrTableCellH2,
            this.xrTableCellH3,
            this.xrTableCellH4,
            this.xrTableCellH5,
            this.xrTableCellH6,
            this.xrTableCellH7,
            this.xrTableCellH8,
            this.xrTableCellH9,
            this.xrTableCellH10,
            this.xrTableCellH11,
            this.xrTableCellH12,
            this.xrTableCellH13,
            this.xrTableCellH14,
            this.xrTableCellH15,
            this.xrTableCellH16,
            this.xrTableCellH17,
            this.xrTableCellH18,
            this.xrTableCellH19,
            this.xrTableCellH20,
            this.xrTableCellH21,
            this.xrTableCellH22,
            this.xrTableCellH23,
            this.xrTableCellTotal});
            this.xrTableRowDetail.Name = "xrTableRowDetail";
            this.xrTableRowDetail.Weight = 1D;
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
            this.xrTableCellDate.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDate.Weight = 0.064103D;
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
            this.xrTableCellDeviceName.Weight = 0.128205D;
            // 
            // xrTableCellH0
            // 
            this.xrTableCellH0.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH0.Font = new DXFont("Arial", 8F);
            this.xrTableCellH0.Name = "xrTableCellH0";
            this.xrTableCellH0.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH0.StylePriority.UseBorders = false;
            this.xrTableCellH0.StylePriority.UseFont = false;
            this.xrTableCellH0.StylePriority.UseTextAlignment = false;
            this.xrTableCellH0.Text = "[h0]";
            this.xrTableCellH0.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH0.Weight = 0.032051D;
            // 
            // xrTableCellH1
            // 
            this.xrTableCellH1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH1.Font = new DXFont("Arial", 8F);
            this.xrTableCellH1.Name = "xrTableCellH1";
            this.xrTableCellH1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH1.StylePriority.UseBorders = false;
            this.xrTableCellH1.StylePriority.UseFont = false;
            this.xrTableCellH1.StylePriority.UseTextAlignment = false;
            this.xrTableCellH1.Text = "[h1]";
            this.xrTableCellH1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH1.Weight = 0.032051D;
            // 
            // xrTableCellH2
            // 
            this.xrTableCellH2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH2.Font = new DXFont("Arial", 8F);
            this.xrTableCellH2.Name = "xrTableCellH2";
            this.xrTableCellH2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH2.StylePriority.UseBorders = false;
            this.xrTableCellH2.StylePriority.UseFont = false;
            this.xrTableCellH2.StylePriority.UseTextAlignment = false;
            this.xrTableCellH2.Text = "[h2]";
            this.xrTableCellH2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH2.Weight = 0.032051D;
            // 
            // xrTableCellH3
            // 
            this.xrTableCellH3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH3.Font = new DXFont("Arial", 8F);
            this.xrTableCellH3.Name = "xrTableCellH3";
            this.xrTableCellH3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH3.StylePriority.UseBorders = false;
            this.xrTableCellH3.StylePriority.UseFont = false;
            this.xrTableCellH3.StylePriority.UseTextAlignment = false;
            this.xrTableCellH3.Text = "[h3]";
            this.xrTableCellH3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH3.Weight = 0.032051D;
            // 
            // xrTableCellH4
            // 
            this.xrTableCellH4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH4.Font = new DXFont("Arial", 8F);
            this.xrTableCellH4.Name = "xrTableCellH4";
            this.xrTableCellH4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH4.StylePriority.UseBorders = false;
            this.xrTableCellH4.StylePriority.UseFont = false;
            this.xrTableCellH4.StylePriority.UseTextAlignment = false;
            this.xrTableCellH4.Text = "[h4]";
            this.xrTableCellH4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH4.Weight = 0.032051D;
            // 
            // xrTableCellH5
            // 
            this.xrTableCellH5.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH5.Font = new DXFont("Arial", 8F);
            this.xrTableCellH5.Name = "xrTableCellH5";
            this.xrTableCellH5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH5.StylePriority.UseBorders = false;
            this.xrTableCellH5.StylePriority.UseFont = false;
            this.xrTableCellH5.StylePriority.UseTextAlignment = false;
            this.xrTableCellH5.Text = "[h5]";
            this.xrTableCellH5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH5.Weight = 0.032051D;
            // 
            // xrTableCellH6
            // 
            this.xrTableCellH6.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH6.Font = new DXFont("Arial", 8F);
            this.xrTableCellH6.Name = "xrTableCellH6";
            this.xrTableCellH6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH6.StylePriority.UseBorders = false;
            this.xrTableCellH6.StylePriority.UseFont = false;
            this.xrTableCellH6.StylePriority.UseTextAlignment = false;
            this.xrTableCellH6.Text = "[h6]";
            this.xrTableCellH6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH6.Weight = 0.032051D;
            // 
            // xrTableCellH7
            // 
            this.xrTableCellH7.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH7.Font = new DXFont("Arial", 8F);
            this.xrTableCellH7.Name = "xrTableCellH7";
            this.xrTableCellH7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH7.StylePriority.UseBorders = false;
            this.xrTableCellH7.StylePriority.UseFont = false;
            this.xrTableCellH7.StylePriority.UseTextAlignment = false;
            this.xrTableCellH7.Text = "[h7]";
            this.xrTableCellH7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH7.Weight = 0.032051D;
            // 
            // xrTableCellH8
            // 
            this.xrTableCellH8.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH8.Font = new DXFont("Arial", 8F);
            this.xrTableCellH8.Name = "xrTableCellH8";
            this.xrTableCellH8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH8.StylePriority.UseBorders = false;
            this.xrTableCellH8.StylePriority.UseFont = false;
            this.xrTableCellH8.StylePriority.UseTextAlignment = false;
            this.xrTableCellH8.Text = "[h8]";
            this.xrTableCellH8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH8.Weight = 0.032051D;
            // 
            // xrTableCellH9
            // 
            this.xrTableCellH9.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH9.Font = new DXFont("Arial", 8F);
            this.xrTableCellH9.Name = "xrTableCellH9";
            this.xrTableCellH9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH9.StylePriority.UseBorders = false;
            this.xrTableCellH9.StylePriority.UseFont = false;
            this.xrTableCellH9.StylePriority.UseTextAlignment = false;
            this.xrTableCellH9.Text = "[h9]";
            this.xrTableCellH9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH9.Weight = 0.032051D;
            // 
            // xrTableCellH10
            // 
            this.xrTableCellH10.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH10.Font = new DXFont("Arial", 8F);
            this.xrTableCellH10.Name = "xrTableCellH10";
            this.xrTableCellH10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH10.StylePriority.UseBorders = false;
            this.xrTableCellH10.StylePriority.UseFont = false;
            this.xrTableCellH10.StylePriority.UseTextAlignment = false;
            this.xrTableCellH10.Text = "[h10]";
            this.xrTableCellH10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH10.Weight = 0.032051D;
            // 
            // xrTableCellH11
            // 
            this.xrTableCellH11.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH11.Font = new DXFont("Arial", 8F);
            this.xrTableCellH11.Name = "xrTableCellH11";
            this.xrTableCellH11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH11.StylePriority.UseBorders = false;
            this.xrTableCellH11.StylePriority.UseFont = false;
            this.xrTableCellH11.StylePriority.UseTextAlignment = false;
            this.xrTableCellH11.Text = "[h11]";
            this.xrTableCellH11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH11.Weight = 0.032051D;
            // 
            // xrTableCellH12
            // 
            this.xrTableCellH12.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH12.Font = new DXFont("Arial", 8F);
            this.xrTableCellH12.Name = "xrTableCellH12";
            this.xrTableCellH12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH12.StylePriority.UseBorders = false;
            this.xrTableCellH12.StylePriority.UseFont = false;
            this.xrTableCellH12.StylePriority.UseTextAlignment = false;
            this.xrTableCellH12.Text = "[h12]";
            this.xrTableCellH12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH12.Weight = 0.032051D;
            // 
            // xrTableCellH13
            // 
            this.xrTableCellH13.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH13.Font = new DXFont("Arial", 8F);
            this.xrTableCellH13.Name = "xrTableCellH13";
            this.xrTableCellH13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH13.StylePriority.UseBorders = false;
            this.xrTableCellH13.StylePriority.UseFont = false;
            this.xrTableCellH13.StylePriority.UseTextAlignment = false;
            this.xrTableCellH13.Text = "[h13]";
            this.xrTableCellH13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH13.Weight = 0.032051D;
            // 
            // xrTableCellH14
            // 
            this.xrTableCellH14.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH14.Font = new DXFont("Arial", 8F);
            this.xrTableCellH14.Name = "xrTableCellH14";
            this.xrTableCellH14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH14.StylePriority.UseBorders = false;
            this.xrTableCellH14.StylePriority.UseFont = false;
            this.xrTableCellH14.StylePriority.UseTextAlignment = false;
            this.xrTableCellH14.Text = "[h14]";
            this.xrTableCellH14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH14.Weight = 0.032051D;
            // 
            // xrTableCellH15
            // 
            this.xrTableCellH15.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH15.Font = new DXFont("Arial", 8F);
            this.xrTableCellH15.Name = "xrTableCellH15";
            this.xrTableCellH15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH15.StylePriority.UseBorders = false;
            this.xrTableCellH15.StylePriority.UseFont = false;
            this.xrTableCellH15.StylePriority.UseTextAlignment = false;
            this.xrTableCellH15.Text = "[h15]";
            this.xrTableCellH15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH15.Weight = 0.032051D;
            // 
            // xrTableCellH16
            // 
            this.xrTableCellH16.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH16.Font = new DXFont("Arial", 8F);
            this.xrTableCellH16.Name = "xrTableCellH16";
            this.xrTableCellH16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH16.StylePriority.UseBorders = false;
            this.xrTableCellH16.StylePriority.UseFont = false;
            this.xrTableCellH16.StylePriority.UseTextAlignment = false;
            this.xrTableCellH16.Text = "[h16]";
            this.xrTableCellH16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH16.Weight = 0.032051D;
            // 
            // xrTableCellH17
            // 
            this.xrTableCellH17.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH17.Font = new DXFont("Arial", 8F);
            this.xrTableCellH17.Name = "xrTableCellH17";
            this.xrTableCellH17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH17.StylePriority.UseBorders = false;
            this.xrTableCellH17.StylePriority.UseFont = false;
            this.xrTableCellH17.StylePriority.UseTextAlignment = false;
            this.xrTableCellH17.Text = "[h17]";
            this.xrTableCellH17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH17.Weight = 0.032051D;
            // 
            // xrTableCellH18
            // 
            this.xrTableCellH18.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH18.Font = new DXFont("Arial", 8F);
            this.xrTableCellH18.Name = "xrTableCellH18";
            this.xrTableCellH18.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH18.StylePriority.UseBorders = false;
            this.xrTableCellH18.StylePriority.UseFont = false;
            this.xrTableCellH18.StylePriority.UseTextAlignment = false;
            this.xrTableCellH18.Text = "[h18]";
            this.xrTableCellH18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH18.Weight = 0.032051D;
            // 
            // xrTableCellH19
            // 
            this.xrTableCellH19.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH19.Font = new DXFont("Arial", 8F);
            this.xrTableCellH19.Name = "xrTableCellH19";
            this.xrTableCellH19.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH19.StylePriority.UseBorders = false;
            this.xrTableCellH19.StylePriority.UseFont = false;
            this.xrTableCellH19.StylePriority.UseTextAlignment = false;
            this.xrTableCellH19.Text = "[h19]";
            this.xrTableCellH19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH19.Weight = 0.032051D;
            // 
            // xrTableCellH20
            // 
            this.xrTableCellH20.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH20.Font = new DXFont("Arial", 8F);
            this.xrTableCellH20.Name = "xrTableCellH20";
            this.xrTableCellH20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH20.StylePriority.UseBorders = false;
            this.xrTableCellH20.StylePriority.UseFont = false;
            this.xrTableCellH20.StylePriority.UseTextAlignment = false;
            this.xrTableCellH20.Text = "[h20]";
            this.xrTableCellH20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH20.Weight = 0.032051D;
            // 
            // xrTableCellH21
            // 
            this.xrTableCellH21.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH21.Font = new DXFont("Arial", 8F);
            this.xrTableCellH21.Name = "xrTableCellH21";
            this.xrTableCellH21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH21.StylePriority.UseBorders = false;
            this.xrTableCellH21.StylePriority.UseFont = false;
            this.xrTableCellH21.StylePriority.UseTextAlignment = false;
            this.xrTableCellH21.Text = "[h21]";
            this.xrTableCellH21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH21.Weight = 0.032051D;
            // 
            // xrTableCellH22
            // 
            this.xrTableCellH22.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH22.Font = new DXFont("Arial", 8F);
            this.xrTableCellH22.Name = "xrTableCellH22";
            this.xrTableCellH22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH22.StylePriority.UseBorders = false;
            this.xrTableCellH22.StylePriority.UseFont = false;
            this.xrTableCellH22.StylePriority.UseTextAlignment = false;
            this.xrTableCellH22.Text = "[h22]";
            this.xrTableCellH22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH22.Weight = 0.032051D;
            // 
            // xrTableCellH23
            // 
            this.xrTableCellH23.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellH23.Font = new DXFont("Arial", 8F);
            this.xrTableCellH23.Name = "xrTableCellH23";
            this.xrTableCellH23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellH23.StylePriority.UseBorders = false;
            this.xrTableCellH23.StylePriority.UseFont = false;
            this.xrTableCellH23.StylePriority.UseTextAlignment = false;
            this.xrTableCellH23.Text = "[h23]";
            this.xrTableCellH23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellH23.Weight = 0.032051D;
            // 
            // xrTableCellTotal
            // 
            this.xrTableCellTotal.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellTotal.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotal.Name = "xrTableCellTotal";
            this.xrTableCellTotal.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellTotal.StylePriority.UseBorders = false;
            this.xrTableCellTotal.StylePriority.UseFont = false;
            this.xrTableCellTotal.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotal.Text = "[total]";
            this.xrTableCellTotal.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotal.Weight = 0.038462D;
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
            this.xrLabelReportTitle.Text = "Contagem de pessoas";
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
            // XtraReportCountPeople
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
        private XRTableCell xrTableCellDate;
        private XRTableCell xrTableCellDeviceName;
        private XRTableCell xrTableCellH0;
        private XRTableCell xrTableCellH1;
        private XRTableCell xrTableCellH2;
        private XRTableCell xrTableCellH3;
        private XRTableCell xrTableCellH4;
        private XRTableCell xrTableCellH5;
        private XRTableCell xrTableCellH6;
        private XRTableCell xrTableCellH7;
        private XRTableCell xrTableCellH8;
        private XRTableCell xrTableCellH9;
        private XRTableCell xrTableCellH10;
        private XRTableCell xrTableCellH11;
        private XRTableCell xrTableCellH12;
        private XRTableCell xrTableCellH13;
        private XRTableCell xrTableCellH14;
        private XRTableCell xrTableCellH15;
        private XRTableCell xrTableCellH16;
        private XRTableCell xrTableCellH17;
        private XRTableCell xrTableCellH18;
        private XRTableCell xrTableCellH19;
        private XRTableCell xrTableCellH20;
        private XRTableCell xrTableCellH21;
        private XRTableCell xrTableCellH22;
        private XRTableCell xrTableCellH23;
        private XRTableCell xrTableCellTotal;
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
