using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class Report_AllEmployeesMoreDetails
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
            this.xrTableDetail = new XRTable();
            this.xrTableRowDetail = new XRTableRow();
            this.xrTableCellNumber = new XRTableCell();
            this.xrTableCellName = new XRTableCell();
            this.xrTableCellDepartment = new XRTableCell();
            this.xrTableCellDateBirth = new XRTableCell();
            this.xrTableCellIdentityTicket = new XRTableCell();
            this.xrTableCellFiscalNumber = new XRTableCell();
            this.xrTableCellSocialSecurity = new XRTableCell();
            this.xrTableCellPersonalHousePhone = new XRTableCell();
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
            this.xrTableCellHeader8});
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
            this.xrTableCellHeader4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader4.Weight = 0.10989D;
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
            this.xrTableCellHeader5.Text = "Doc. identificação";
            this.xrTableCellHeader5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader5.Weight = 0.10989D;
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
            this.xrTableCellHeader6.Text = "NIF";
            this.xrTableCellHeader6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader6.Weight = 0.10989D;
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
            this.xrTableCellHeader7.Text = "Seg. social";
            this.xrTableCellHeader7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader7.Weight = 0.10989D;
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
            this.xrTableCellHeader8.Text = "Telefone";
            this.xrTableCellHeader8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellHeader8.Weight = 0.10989D;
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
            this.xrTableCellDateBirth,
            this.xrTableCellIdentityTicket,
            this.xrTableCellFiscalNumber,
            this.xrTableCellSocialSecurity,
            this.xrTableCellPersonalHousePhone});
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
            // xrTableCellDateBirth
            // 
            this.xrTableCellDateBirth.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellDateBirth.Font = new DXFont("Arial", 8F);
            this.xrTableCellDateBirth.Name = "xrTableCellDateBirth";
            this.xrTableCellDateBirth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDateBirth.StylePriority.UseBorders = false;
            this.xrTableCellDateBirth.StylePriority.UseFont = false;
            this.xrTableCellDateBirth.StylePriority.UseTextAlignment = false;
            this.xrTableCellDateBirth.Text = "[dateBirth]";
            this.xrTableCellDateBirth.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDateBirth.Weight = 0.10989D;
            // 
            // xrTableCellIdentityTicket
            // 
            this.xrTableCellIdentityTicket.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellIdentityTicket.Font = new DXFont("Arial", 8F);
            this.xrTableCellIdentityTicket.Name = "xrTableCellIdentityTicket";
            this.xrTableCellIdentityTicket.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellIdentityTicket.StylePriority.UseBorders = false;
            this.xrTableCellIdentityTicket.StylePriority.UseFont = false;
            this.xrTableCellIdentityTicket.StylePriority.UseTextAlignment = false;
            this.xrTableCellIdentityTicket.Text = "[identityTicket]";
            this.xrTableCellIdentityTicket.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellIdentityTicket.Weight = 0.10989D;
            // 
            // xrTableCellFiscalNumber
            // 
            this.xrTableCellFiscalNumber.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellFiscalNumber.Font = new DXFont("Arial", 8F);
            this.xrTableCellFiscalNumber.Name = "xrTableCellFiscalNumber";
            this.xrTableCellFiscalNumber.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellFiscalNumber.StylePriority.UseBorders = false;
            this.xrTableCellFiscalNumber.StylePriority.UseFont = false;
            this.xrTableCellFiscalNumber.StylePriority.UseTextAlignment = false;
            this.xrTableCellFiscalNumber.Text = "[fiscalNumber]";
            this.xrTableCellFiscalNumber.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellFiscalNumber.Weight = 0.10989D;
            // 
            // xrTableCellSocialSecurity
            // 
            this.xrTableCellSocialSecurity.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellSocialSecurity.Font = new DXFont("Arial", 8F);
            this.xrTableCellSocialSecurity.Name = "xrTableCellSocialSecurity";
            this.xrTableCellSocialSecurity.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellSocialSecurity.StylePriority.UseBorders = false;
            this.xrTableCellSocialSecurity.StylePriority.UseFont = false;
            this.xrTableCellSocialSecurity.StylePriority.UseTextAlignment = false;
            this.xrTableCellSocialSecurity.Text = "[socialSecurity]";
            this.xrTableCellSocialSecurity.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellSocialSecurity.Weight = 0.10989D;
            // 
            // xrTableCellPersonalHousePhone
            // 
            this.xrTableCellPersonalHousePhone.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellPersonalHousePhone.Font = new DXFont("Arial", 8F);
            this.xrTableCellPersonalHousePhone.Name = "xrTableCellPersonalHousePhone";
            this.xrTableCellPersonalHousePhone.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellPersonalHousePhone.StylePriority.UseBorders = false;
            this.xrTableCellPersonalHousePhone.StylePriority.UseFont = false;
            this.xrTableCellPersonalHousePhone.StylePriority.UseTextAlignment = false;
            this.xrTableCellPersonalHousePhone.Text = "[personalHousePhone]";
            this.xrTableCellPersonalHousePhone.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellPersonalHousePhone.Weight = 0.10989D;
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
            // Report_AllEmployeesMoreDetails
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
        private XRTable xrTableDetail;
        private XRTableRow xrTableRowDetail;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDepartment;
        private XRTableCell xrTableCellDateBirth;
        private XRTableCell xrTableCellIdentityTicket;
        private XRTableCell xrTableCellFiscalNumber;
        private XRTableCell xrTableCellSocialSecurity;
        private XRTableCell xrTableCellPersonalHousePhone;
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
