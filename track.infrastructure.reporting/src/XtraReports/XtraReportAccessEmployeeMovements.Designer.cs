using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class XtraReportAccessEmployeeMovements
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraReportAccessEmployeeMovements));
            this.Detail = new DetailBand();
            this.xrTable3 = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCell12 = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCellScheduleHours = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrTableCellBreaksTime = new XRTableCell();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.PageHeader = new PageHeaderBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrPictureBox3 = new XRPictureBox();
            this.xrLabel_report = new XRLabel();
            this.xrLabelReportTitle = new XRLabel();
            this.xrLabelP = new XRLabel();
            this.xrLabelTimePeriod = new XRLabel();
            this.PageFooter = new PageFooterBand();
            this.xrLabelUsername = new XRLabel();
            this.xrPageInfo = new XRPageInfo();
            this.xrLabel2 = new XRLabel();
            this.xrLine2 = new XRLine();
            this.xrLine3 = new XRLine();
            this.xrLabel_DateHour = new XRLabel();
            this.xrPageInfo1 = new XRPageInfo();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Borders = BorderSide.Left | BorderSide.Right;
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTable3});
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.StylePriority.UseBorders = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable3
            // 
            this.xrTable3.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.SizeF = new System.Drawing.SizeF(1099F, 25F);
            this.xrTable3.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell12,
            this.xrTableCell9,
            this.xrTableCell11,
            this.xrTableCellScheduleHours,
            this.xrTableCell6,
            this.xrTableCell7,
            this.xrTableCell14,
            this.xrTableCellBreaksTime});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow3.TextAlignment = TextAlignment.TopLeft;
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell12.Font = new DXFont("Arial", 8F);
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell12.StylePriority.UseBorders = false;
            this.xrTableCell12.StylePriority.UseFont = false;
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Text = "[number]";
            this.xrTableCell12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell12.Weight = 0.062499991522894954D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell9.Font = new DXFont("Arial", 8F);
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell9.StylePriority.UseBorders = false;
            this.xrTableCell9.StylePriority.UseFont = false;
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.Text = "[name]";
            this.xrTableCell9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell9.Weight = 0.18750000847710505D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell11.Font = new DXFont("Arial", 8F);
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell11.StylePriority.UseBorders = false;
            this.xrTableCell11.StylePriority.UseFont = false;
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Text = "[departmentName]";
            this.xrTableCell11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell11.Weight = 0.13657406277126735D;
            // 
            // xrTableCellScheduleHours
            // 
            this.xrTableCellScheduleHours.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellScheduleHours.Font = new DXFont("Arial", 8F);
            this.xrTableCellScheduleHours.Name = "xrTableCellScheduleHours";
            this.xrTableCellScheduleHours.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellScheduleHours.StylePriority.UseBorders = false;
            this.xrTableCellScheduleHours.StylePriority.UseFont = false;
            this.xrTableCellScheduleHours.Text = "[MovimentsType]";
            this.xrTableCellScheduleHours.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellScheduleHours.Weight = 0.13967593722873267D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell6.Font = new DXFont("Arial", 8F);
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell6.StylePriority.UseBorders = false;
            this.xrTableCell6.StylePriority.UseFont = false;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Text = "[date]";
            this.xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell6.Weight = 0.13462965223524304D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell7.Font = new DXFont("Arial", 8F);
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell7.StylePriority.UseBorders = false;
            this.xrTableCell7.StylePriority.UseFont = false;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Text = "[deviceName]";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell7.Weight = 0.098379635281033D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell14.Font = new DXFont("Arial", 8F);
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.StylePriority.UseBorders = false;
            this.xrTableCell14.StylePriority.UseFont = false;
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Text = "[movimentDirection]";
            this.xrTableCell14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell14.Weight = 0.14120374891493054D;
            // 
            // xrTableCellBreaksTime
            // 
            this.xrTableCellBreaksTime.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellBreaksTime.Font = new DXFont("Arial", 8F);
            this.xrTableCellBreaksTime.Name = "xrTableCellBreaksTime";
            this.xrTableCellBreaksTime.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellBreaksTime.StylePriority.UseBorders = false;
            this.xrTableCellBreaksTime.StylePriority.UseFont = false;
            this.xrTableCellBreaksTime.Text = "[Location]";
            this.xrTableCellBreaksTime.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellBreaksTime.Weight = 0.0995369635687934D;
            // 
            // xrTable2
            // 
            this.xrTable2.Borders = BorderSide.All;
            this.xrTable2.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new System.Drawing.SizeF(1099F, 42F);
            this.xrTable2.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell4,
            this.xrTableCell8,
            this.xrTableCell5,
            this.xrTableCell10,
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell13,
            this.xrTableCell3});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow2.TextAlignment = TextAlignment.TopLeft;
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell4.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell4.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell4.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell4.StylePriority.UseBackColor = false;
            this.xrTableCell4.StylePriority.UseBorderColor = false;
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.StylePriority.UseForeColor = false;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Text = "Número";
            this.xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell4.Weight = 0.06249999152289497D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell8.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell8.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell8.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell8.StylePriority.UseBackColor = false;
            this.xrTableCell8.StylePriority.UseBorderColor = false;
            this.xrTableCell8.StylePriority.UseFont = false;
            this.xrTableCell8.StylePriority.UseForeColor = false;
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.Text = "Funcionário";
            this.xrTableCell8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell8.Weight = 0.18750000847710507D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell5.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell5.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell5.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell5.StylePriority.UseBackColor = false;
            this.xrTableCell5.StylePriority.UseBorderColor = false;
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.StylePriority.UseForeColor = false;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "Departamento";
            this.xrTableCell5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell5.Weight = 0.13657409667968748D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell10.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell10.Borders = BorderSide.All;
            this.xrTableCell10.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell10.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell10.StylePriority.UseBackColor = false;
            this.xrTableCell10.StylePriority.UseBorderColor = false;
            this.xrTableCell10.StylePriority.UseBorders = false;
            this.xrTableCell10.StylePriority.UseFont = false;
            this.xrTableCell10.StylePriority.UseForeColor = false;
            this.xrTableCell10.Text = "Acesso";
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell10.Weight = 0.13967590332031254D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell1.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell1.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell1.StylePriority.UseBackColor = false;
            this.xrTableCell1.StylePriority.UseBorderColor = false;
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.StylePriority.UseForeColor = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Text = "Data";
            this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell1.Weight = 0.134629652235243D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell2.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell2.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell2.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell2.StylePriority.UseBackColor = false;
            this.xrTableCell2.StylePriority.UseBorderColor = false;
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.StylePriority.UseForeColor = false;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "Terminal";
            this.xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell2.Weight = 0.09837958441840279D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell13.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell13.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell13.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell13.StylePriority.UseBackColor = false;
            this.xrTableCell13.StylePriority.UseBorderColor = false;
            this.xrTableCell13.StylePriority.UseFont = false;
            this.xrTableCell13.StylePriority.UseForeColor = false;
            this.xrTableCell13.StylePriority.UsePadding = false;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Text = "Direção Movimento";
            this.xrTableCell13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell13.Weight = 0.14120374891493057D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell3.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell3.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell3.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell3.StylePriority.UseBackColor = false;
            this.xrTableCell3.StylePriority.UseBorderColor = false;
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.StylePriority.UseForeColor = false;
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Text = "Localização";
            this.xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell3.Weight = 0.0995370144314236D;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
            this.xrTable2});
            this.PageHeader.HeightF = 42F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.PageHeader.TextAlignment = TextAlignment.TopLeft;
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
            this.BottomMargin.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.BottomMargin.StylePriority.UsePadding = false;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrPictureBox1,
            this.xrPictureBox3,
            this.xrLabel_report,
            this.xrLabelReportTitle,
            this.xrLabelP,
            this.xrLabelTimePeriod});
            this.ReportHeader.HeightF = 97.54172F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.ImageSource = new ImageSource("img", resources.GetString("xrPictureBox1.ImageSource"));
            this.xrPictureBox1.LocationFloat = new PointFloat(0F, 0F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = ImageSizeMode.StretchImage;
            // 
            // xrPictureBox3
            // 
            this.xrPictureBox3.ImageSource = new ImageSource(track.infrastructure.reporting.Properties.ReportResources.r_acessos_funcionarios_xl, true);
            this.xrPictureBox3.LocationFloat = new PointFloat(1051.083F, 0F);
            this.xrPictureBox3.Name = "xrPictureBox3";
            this.xrPictureBox3.SizeF = new System.Drawing.SizeF(47.91663F, 54.2084F);
            this.xrPictureBox3.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrLabel_report
            // 
            this.xrLabel_report.Font = new DXFont("Arial", 14.25F, DXFontStyle.Italic, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] {
            new DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel_report.LocationFloat = new PointFloat(653.1666F, 0F);
            this.xrLabel_report.Name = "xrLabel_report";
            this.xrLabel_report.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
            this.xrLabel_report.StylePriority.UseFont = false;
            this.xrLabel_report.StylePriority.UseTextAlignment = false;
            this.xrLabel_report.Text = "Relatório";
            this.xrLabel_report.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabelReportTitle
            // 
            this.xrLabelReportTitle.Font = new DXFont("Arial", 14.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] {
            new DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabelReportTitle.LocationFloat = new PointFloat(653.1666F, 27.08333F);
            this.xrLabelReportTitle.Name = "xrLabelReportTitle";
            this.xrLabelReportTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            this.xrLabelReportTitle.StylePriority.UseFont = false;
            this.xrLabelReportTitle.StylePriority.UsePadding = false;
            this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelReportTitle.Text = "Acesso do utilizador";
            this.xrLabelReportTitle.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabelP
            // 
            this.xrLabelP.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelP.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabelP.LocationFloat = new PointFloat(0F, 75.02084F);
            this.xrLabelP.Name = "xrLabelP";
            this.xrLabelP.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelP.SizeF = new System.Drawing.SizeF(65.95834F, 17.04166F);
            this.xrLabelP.StylePriority.UseBackColor = false;
            this.xrLabelP.StylePriority.UseFont = false;
            this.xrLabelP.StylePriority.UseTextAlignment = false;
            this.xrLabelP.Text = "Período:";
            this.xrLabelP.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabelTimePeriod
            // 
            this.xrLabelTimePeriod.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelTimePeriod.Font = new DXFont("Arial", 9.75F);
            this.xrLabelTimePeriod.LocationFloat = new PointFloat(65.9584F, 75.02085F);
            this.xrLabelTimePeriod.Name = "xrLabelTimePeriod";
            this.xrLabelTimePeriod.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTimePeriod.SizeF = new System.Drawing.SizeF(1033.041F, 17.04167F);
            this.xrLabelTimePeriod.StylePriority.UseBackColor = false;
            this.xrLabelTimePeriod.StylePriority.UseFont = false;
            this.xrLabelTimePeriod.Text = "xrLabelTimePeriod";
            this.xrLabelTimePeriod.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new XRControl[] {
            this.xrLabelUsername,
            this.xrPageInfo,
            this.xrLabel2,
            this.xrLine2,
            this.xrLine3,
            this.xrLabel_DateHour,
            this.xrPageInfo1});
            this.PageFooter.HeightF = 31F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrLabelUsername
            // 
            this.xrLabelUsername.Font = new DXFont("Arial", 9.75F);
            this.xrLabelUsername.LocationFloat = new PointFloat(664.6251F, 7.999992F);
            this.xrLabelUsername.Name = "xrLabelUsername";
            this.xrLabelUsername.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            this.xrLabelUsername.StylePriority.UseFont = false;
            this.xrLabelUsername.Text = "xrLabelUsername";
            // 
            // xrPageInfo
            // 
            this.xrPageInfo.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo.LocationFloat = new PointFloat(976.0831F, 7.999992F);
            this.xrPageInfo.Name = "xrPageInfo";
            this.xrPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
            this.xrPageInfo.StylePriority.UseFont = false;
            this.xrPageInfo.TextAlignment = TextAlignment.TopRight;
            this.xrPageInfo.TextFormatString = "Página {0 } de {1}";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(576.0831F, 7.999992F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Utilizador:";
            // 
            // xrLine2
            // 
            this.xrLine2.LineDirection = LineDirection.BackSlant;
            this.xrLine2.LocationFloat = new PointFloat(542.7498F, 7.999992F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(33.33331F, 23F);
            // 
            // xrLine3
            // 
            this.xrLine3.BorderColor = System.Drawing.Color.Black;
            this.xrLine3.ForeColor = System.Drawing.Color.FromArgb(120, 30, 76);
            this.xrLine3.LineStyle = DXDashStyle.Dash;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new PointFloat(1.499939F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine3.SizeF = new System.Drawing.SizeF(1097.5F, 8F);
            this.xrLine3.StylePriority.UseBorderColor = false;
            this.xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrLabel_DateHour
            // 
            this.xrLabel_DateHour.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel_DateHour.LocationFloat = new PointFloat(1.5F, 8F);
            this.xrLabel_DateHour.Name = "xrLabel_DateHour";
            this.xrLabel_DateHour.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            this.xrLabel_DateHour.StylePriority.UseFont = false;
            this.xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            this.xrLabel_DateHour.Text = "Data / Hora:";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo1.LocationFloat = new PointFloat(90.04186F, 7.999992F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 23.00001F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            // 
            // XtraReportAccessEmployeeMovements
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.PageHeader,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.PageFooter});
            this.Landscape = true;
            this.Margins = new DXMargins(40F, 30F, 20F, 0F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DXPaperKind.A4;
            this.Version = "24.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCellScheduleHours;
        private XRTableCell xrTableCellBreaksTime;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell10;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell13;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelP;
        private XRLabel xrLabelTimePeriod;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
    }
}
