using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class XtraReportVacationsOverallWithDepartment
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
            this.xrTableCellNumber = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.BottomMargin = new BottomMarginBand();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.xrTable2 = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCellNumberValue = new XRTableCell();
            this.xrTableCellDayValue11 = new XRTableCell();
            this.xrTableCellDayValue12 = new XRTableCell();
            this.xrTableCellDayValue13 = new XRTableCell();
            this.xrTableCellDayValue14 = new XRTableCell();
            this.xrLabelMonth = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrTableCellDayValue10 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell16 = new XRTableCell();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCell15 = new XRTableCell();
            this.xrTableCellName = new XRTableCell();
            this.xrTableCell18 = new XRTableCell();
            this.xrTableCell17 = new XRTableCell();
            this.xrTableCell21 = new XRTableCell();
            this.xrTableCell20 = new XRTableCell();
            this.xrTableCell22 = new XRTableCell();
            this.xrTableCellDayValue1 = new XRTableCell();
            this.xrTableCellDayValue2 = new XRTableCell();
            this.xrTableCellDayValue3 = new XRTableCell();
            this.xrTableCellDayValue4 = new XRTableCell();
            this.xrTableCellDayValue5 = new XRTableCell();
            this.xrTableCellDayValue6 = new XRTableCell();
            this.xrTableCellDayValue7 = new XRTableCell();
            this.xrTableCellDayValue8 = new XRTableCell();
            this.xrTableCellDayValue9 = new XRTableCell();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.xrTable3 = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCellTotalApproved = new XRTableCell();
            this.xrTableCellTotalApproved1 = new XRTableCell();
            this.xrTableCellTotalApproved3 = new XRTableCell();
            this.xrTableCellTotalApproved4 = new XRTableCell();
            this.xrTableCellTotalApproved5 = new XRTableCell();
            this.xrTableCell33 = new XRTableCell();
            this.xrTableCellDayValue15 = new XRTableCell();
            this.PageFooter = new PageFooterBand();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrPictureBox3 = new XRPictureBox();
            this.xrLabel_report = new XRLabel();
            this.xrLabelReportTitle = new XRLabel();
            this.xrLabelUsername = new XRLabel();
            this.xrPageInfo = new XRPageInfo();
            this.xrLabel2 = new XRLabel();
            this.xrLine2 = new XRLine();
            this.xrLine3 = new XRLine();
            this.xrLabel_DateHour = new XRLabel();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrTableCellTotalApproved31 = new XRTableCell();
            this.xrTableCellNameValue = new XRTableCell();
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
            this.xrTableCell63 = new XRTableCell();
            this.xrTableCell65 = new XRTableCell();
            this.xrTableCell59 = new XRTableCell();
            this.xrTableCell66 = new XRTableCell();
            this.xrTableCell64 = new XRTableCell();
            this.xrTableCell67 = new XRTableCell();
            this.xrTableCell60 = new XRTableCell();
            this.xrTableCell69 = new XRTableCell();
            this.xrTableCell70 = new XRTableCell();
            this.xrTableCell71 = new XRTableCell();
            this.xrTableCell68 = new XRTableCell();
            this.xrTableCell61 = new XRTableCell();
            this.xrTableCell62 = new XRTableCell();
            this.xrTableCell58 = new XRTableCell();
            this.xrTableCell57 = new XRTableCell();
            this.xrTableCell56 = new XRTableCell();
            this.xrLabel3 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrTableCellTotalApproved2 = new XRTableCell();
            this.xrTableCellTotalApproved6 = new XRTableCell();
            this.xrTableCellTotalApproved7 = new XRTableCell();
            this.xrTableCellTotalApproved8 = new XRTableCell();
            this.xrTableCellTotalApproved9 = new XRTableCell();
            this.xrTableCellTotalApproved10 = new XRTableCell();
            this.xrTableCellTotalApproved11 = new XRTableCell();
            this.xrTableCellTotalApproved12 = new XRTableCell();
            this.xrTableCellTotalApproved13 = new XRTableCell();
            this.xrTableCellTotalApproved14 = new XRTableCell();
            this.xrTableCellTotalApproved15 = new XRTableCell();
            this.xrTableCellTotalApproved16 = new XRTableCell();
            this.xrTableCellTotalApproved17 = new XRTableCell();
            this.xrTableCellTotalApproved18 = new XRTableCell();
            this.xrTableCellTotalApproved19 = new XRTableCell();
            this.xrTableCellTotalApproved20 = new XRTableCell();
            this.xrTableCellTotalApproved21 = new XRTableCell();
            this.xrTableCellTotalApproved22 = new XRTableCell();
            this.xrTableCellTotalApproved23 = new XRTableCell();
            this.xrTableCellTotalApproved24 = new XRTableCell();
            this.xrTableCellTotalApproved25 = new XRTableCell();
            this.xrTableCellTotalApproved26 = new XRTableCell();
            this.xrTableCellTotalApproved27 = new XRTableCell();
            this.xrTableCellTotalApproved28 = new XRTableCell();
            this.xrTableCellTotalApproved29 = new XRTableCell();
            this.xrTableCellTotalApproved30 = new XRTableCell();
            this.xrTableRow4 = new XRTableRow();
            this.xrTableCellTotalNotApproved = new XRTableCell();
            this.xrTableCellTotalNotApproved1 = new XRTableCell();
            this.xrTableCellTotalNotApproved2 = new XRTableCell();
            this.xrTableCellTotalNotApproved3 = new XRTableCell();
            this.xrTableCellTotalNotApproved4 = new XRTableCell();
            this.xrTableCellTotalNotApproved5 = new XRTableCell();
            this.xrTableCellTotalNotApproved6 = new XRTableCell();
            this.xrTableCellTotalNotApproved7 = new XRTableCell();
            this.xrTableCellTotalNotApproved8 = new XRTableCell();
            this.xrTableCellTotalNotApproved9 = new XRTableCell();
            this.xrTableCellTotalNotApproved10 = new XRTableCell();
            this.xrTableCellTotalNotApproved11 = new XRTableCell();
            this.xrTableCellTotalNotApproved12 = new XRTableCell();
            this.xrTableCellTotalNotApproved13 = new XRTableCell();
            this.xrTableCellTotalNotApproved14 = new XRTableCell();
            this.xrTableCellTotalNotApproved15 = new XRTableCell();
            this.xrTableCellTotalNotApproved16 = new XRTableCell();
            this.xrTableCellTotalNotApproved17 = new XRTableCell();
            this.xrTableCellTotalNotApproved18 = new XRTableCell();
            this.xrTableCellTotalNotApproved19 = new XRTableCell();
            this.xrTableCellTotalNotApproved20 = new XRTableCell();
            this.xrTableCellTotalNotApproved21 = new XRTableCell();
            this.xrTableCellTotalNotApproved22 = new XRTableCell();
            this.xrTableCellTotalNotApproved23 = new XRTableCell();
            this.xrTableCellTotalNotApproved24 = new XRTableCell();
            this.xrTableCellTotalNotApproved25 = new XRTableCell();
            this.xrTableCellTotalNotApproved26 = new XRTableCell();
            this.xrTableCellTotalNotApproved27 = new XRTableCell();
            this.xrTableCellTotalNotApproved28 = new XRTableCell();
            this.xrTableCellTotalNotApproved29 = new XRTableCell();
            this.xrTableCellTotalNotApproved30 = new XRTableCell();
            this.xrTableCellTotalNotApproved31 = new XRTableCell();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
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
            this.xrPictureBox3});
            this.ReportHeader.HeightF = 100F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel8
            // 
            this.xrLabel8.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.LocationFloat = new PointFloat(0F, 5F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(60F, 20F);
            this.xrLabel8.Text = "Mês:";
            // 
            // xrLabelMonth
            // 
            this.xrLabelMonth.Font = new DXFont("Arial", 9.75F);
            this.xrLabelMonth.StylePriority.UseFont = false;
            this.xrLabelMonth.LocationFloat = new PointFloat(60F, 5F);
            this.xrLabelMonth.Name = "xrLabelMonth";
            this.xrLabelMonth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelMonth.SizeF = new System.Drawing.SizeF(200F, 20F);
            this.xrLabelMonth.Text = "[month]/[year]";
            // 
            // xrLabel3
            // 
            this.xrLabel3.Font = new DXFont("Arial", 9.75F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.LocationFloat = new PointFloat(270F, 5F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(10F, 20F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.Font = new DXFont("Arial", 9.75F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.LocationFloat = new PointFloat(280F, 5F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(10F, 20F);
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel8,
            this.xrLabelMonth,
            this.xrLabel3,
            this.xrLabel1});
            this.Detail.HeightF = 28F;
            this.Detail.Name = "Detail";
            // 
            // xrTable1
            // 
            this.xrTable1.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(1158F, 25F);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellNumber,
            this.xrTableCellName,
            this.xrTableCell70,
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell13,
            this.xrTableCell15,
            this.xrTableCell16,
            this.xrTableCell17,
            this.xrTableCell18,
            this.xrTableCell20,
            this.xrTableCell21,
            this.xrTableCell22,
            this.xrTableCell33,
            this.xrTableCell56,
            this.xrTableCell57,
            this.xrTableCell58,
            this.xrTableCell59,
            this.xrTableCell60,
            this.xrTableCell61,
            this.xrTableCell62,
            this.xrTableCell63,
            this.xrTableCell64,
            this.xrTableCell65,
            this.xrTableCell66,
            this.xrTableCell67,
            this.xrTableCell68,
            this.xrTableCell69});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCellNumber
            // 
            this.xrTableCellNumber.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellNumber.StylePriority.UseBackColor = false;
            this.xrTableCellNumber.Borders = BorderSide.All;
            this.xrTableCellNumber.StylePriority.UseBorders = false;
            this.xrTableCellNumber.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellNumber.StylePriority.UseFont = false;
            this.xrTableCellNumber.Name = "xrTableCellNumber";
            this.xrTableCellNumber.Text = "Nº";
            this.xrTableCellNumber.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellNumber.StylePriority.UseTextAlignment = false;
            this.xrTableCellNumber.Weight = 0.038860103626943004D;
            // 
            // xrTableCellName
            // 
            this.xrTableCellName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellName.StylePriority.UseBackColor = false;
            this.xrTableCellName.Borders = BorderSide.All;
            this.xrTableCellName.StylePriority.UseBorders = false;
            this.xrTableCellName.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellName.StylePriority.UseFont = false;
            this.xrTableCellName.Name = "xrTableCellName";
            this.xrTableCellName.Text = "Nome";
            this.xrTableCellName.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellName.StylePriority.UseTextAlignment = false;
            this.xrTableCellName.Weight = 0.1079447322970639D;
            // 
            // xrTableCell70
            // 
            this.xrTableCell70.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell70.StylePriority.UseBackColor = false;
            this.xrTableCell70.Borders = BorderSide.All;
            this.xrTableCell70.StylePriority.UseBorders = false;
            this.xrTableCell70.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell70.StylePriority.UseFont = false;
            this.xrTableCell70.Name = "xrTableCell70";
            this.xrTableCell70.Text = "Departamento";
            this.xrTableCell70.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell70.StylePriority.UseTextAlignment = false;
            this.xrTableCell70.Weight = 0.10362694300518134D;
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
            this.xrTableCell1.Text = "1";
            this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Weight = 0.024179620034542316D;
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
            this.xrTableCell2.Text = "2";
            this.xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Weight = 0.024179620034542316D;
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
            this.xrTableCell3.Text = "3";
            this.xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Weight = 0.024179620034542316D;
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
            this.xrTableCell4.Text = "4";
            this.xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Weight = 0.024179620034542316D;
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
            this.xrTableCell5.Text = "5";
            this.xrTableCell5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Weight = 0.024179620034542316D;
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
            this.xrTableCell6.Text = "6";
            this.xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Weight = 0.024179620034542316D;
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
            this.xrTableCell7.Text = "7";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Weight = 0.024179620034542316D;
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
            this.xrTableCell8.Text = "8";
            this.xrTableCell8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.Weight = 0.024179620034542316D;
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
            this.xrTableCell13.Text = "9";
            this.xrTableCell13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Weight = 0.024179620034542316D;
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
            this.xrTableCell15.Text = "10";
            this.xrTableCell15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.Weight = 0.024179620034542316D;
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
            this.xrTableCell16.Text = "11";
            this.xrTableCell16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.Weight = 0.024179620034542316D;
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
            this.xrTableCell17.Text = "12";
            this.xrTableCell17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell17.StylePriority.UseTextAlignment = false;
            this.xrTableCell17.Weight = 0.024179620034542316D;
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
            this.xrTableCell18.Text = "13";
            this.xrTableCell18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell18.StylePriority.UseTextAlignment = false;
            this.xrTableCell18.Weight = 0.024179620034542316D;
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell20.StylePriority.UseBackColor = false;
            this.xrTableCell20.Borders = BorderSide.All;
            this.xrTableCell20.StylePriority.UseBorders = false;
            this.xrTableCell20.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell20.StylePriority.UseFont = false;
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.Text = "14";
            this.xrTableCell20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell20.StylePriority.UseTextAlignment = false;
            this.xrTableCell20.Weight = 0.024179620034542316D;
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell21.StylePriority.UseBackColor = false;
            this.xrTableCell21.Borders = BorderSide.All;
            this.xrTableCell21.StylePriority.UseBorders = false;
            this.xrTableCell21.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell21.StylePriority.UseFont = false;
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.Text = "15";
            this.xrTableCell21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell21.StylePriority.UseTextAlignment = false;
            this.xrTableCell21.Weight = 0.024179620034542316D;
            // 
            // xrTableCell22
            // 
            this.xrTableCell22.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell22.StylePriority.UseBackColor = false;
            this.xrTableCell22.Borders = BorderSide.All;
            this.xrTableCell22.StylePriority.UseBorders = false;
            this.xrTableCell22.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell22.StylePriority.UseFont = false;
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.Text = "16";
            this.xrTableCell22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell22.StylePriority.UseTextAlignment = false;
            this.xrTableCell22.Weight = 0.024179620034542316D;
            // 
            // xrTableCell33
            // 
            this.xrTableCell33.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell33.StylePriority.UseBackColor = false;
            this.xrTableCell33.Borders = BorderSide.All;
            this.xrTableCell33.StylePriority.UseBorders = false;
            this.xrTableCell33.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell33.StylePriority.UseFont = false;
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.Text = "17";
            this.xrTableCell33.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell33.StylePriority.UseTextAlignment = false;
            this.xrTableCell33.Weight = 0.024179620034542316D;
            // 
            // xrTableCell56
            // 
            this.xrTableCell56.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell56.StylePriority.UseBackColor = false;
            this.xrTableCell56.Borders = BorderSide.All;
            this.xrTableCell56.StylePriority.UseBorders = false;
            this.xrTableCell56.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell56.StylePriority.UseFont = false;
            this.xrTableCell56.Name = "xrTableCell56";
            this.xrTableCell56.Text = "18";
            this.xrTableCell56.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell56.StylePriority.UseTextAlignment = false;
            this.xrTableCell56.Weight = 0.024179620034542316D;
            // 
            // xrTableCell57
            // 
            this.xrTableCell57.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell57.StylePriority.UseBackColor = false;
            this.xrTableCell57.Borders = BorderSide.All;
            this.xrTableCell57.StylePriority.UseBorders = false;
            this.xrTableCell57.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell57.StylePriority.UseFont = false;
            this.xrTableCell57.Name = "xrTableCell57";
            this.xrTableCell57.Text = "19";
            this.xrTableCell57.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell57.StylePriority.UseTextAlignment = false;
            this.xrTableCell57.Weight = 0.024179620034542316D;
            // 
            // xrTableCell58
            // 
            this.xrTableCell58.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell58.StylePriority.UseBackColor = false;
            this.xrTableCell58.Borders = BorderSide.All;
            this.xrTableCell58.StylePriority.UseBorders = false;
            this.xrTableCell58.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell58.StylePriority.UseFont = false;
            this.xrTableCell58.Name = "xrTableCell58";
            this.xrTableCell58.Text = "20";
            this.xrTableCell58.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell58.StylePriority.UseTextAlignment = false;
            this.xrTableCell58.Weight = 0.024179620034542316D;
            // 
            // xrTableCell59
            // 
            this.xrTableCell59.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell59.StylePriority.UseBackColor = false;
            this.xrTableCell59.Borders = BorderSide.All;
            this.xrTableCell59.StylePriority.UseBorders = false;
            this.xrTableCell59.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell59.StylePriority.UseFont = false;
            this.xrTableCell59.Name = "xrTableCell59";
            this.xrTableCell59.Text = "21";
            this.xrTableCell59.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell59.StylePriority.UseTextAlignment = false;
            this.xrTableCell59.Weight = 0.024179620034542316D;
            // 
            // xrTableCell60
            // 
            this.xrTableCell60.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell60.StylePriority.UseBackColor = false;
            this.xrTableCell60.Borders = BorderSide.All;
            this.xrTableCell60.StylePriority.UseBorders = false;
            this.xrTableCell60.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell60.StylePriority.UseFont = false;
            this.xrTableCell60.Name = "xrTableCell60";
            this.xrTableCell60.Text = "22";
            this.xrTableCell60.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell60.StylePriority.UseTextAlignment = false;
            this.xrTableCell60.Weight = 0.024179620034542316D;
            // 
            // xrTableCell61
            // 
            this.xrTableCell61.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell61.StylePriority.UseBackColor = false;
            this.xrTableCell61.Borders = BorderSide.All;
            this.xrTableCell61.StylePriority.UseBorders = false;
            this.xrTableCell61.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell61.StylePriority.UseFont = false;
            this.xrTableCell61.Name = "xrTableCell61";
            this.xrTableCell61.Text = "23";
            this.xrTableCell61.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell61.StylePriority.UseTextAlignment = false;
            this.xrTableCell61.Weight = 0.024179620034542316D;
            // 
            // xrTableCell62
            // 
            this.xrTableCell62.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell62.StylePriority.UseBackColor = false;
            this.xrTableCell62.Borders = BorderSide.All;
            this.xrTableCell62.StylePriority.UseBorders = false;
            this.xrTableCell62.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell62.StylePriority.UseFont = false;
            this.xrTableCell62.Name = "xrTableCell62";
            this.xrTableCell62.Text = "24";
            this.xrTableCell62.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell62.StylePriority.UseTextAlignment = false;
            this.xrTableCell62.Weight = 0.024179620034542316D;
            // 
            // xrTableCell63
            // 
            this.xrTableCell63.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell63.StylePriority.UseBackColor = false;
            this.xrTableCell63.Borders = BorderSide.All;
            this.xrTableCell63.StylePriority.UseBorders = false;
            this.xrTableCell63.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell63.StylePriority.UseFont = false;
            this.xrTableCell63.Name = "xrTableCell63";
            this.xrTableCell63.Text = "25";
            this.xrTableCell63.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell63.StylePriority.UseTextAlignment = false;
            this.xrTableCell63.Weight = 0.024179620034542316D;
            // 
            // xrTableCell64
            // 
            this.xrTableCell64.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell64.StylePriority.UseBackColor = false;
            this.xrTableCell64.Borders = BorderSide.All;
            this.xrTableCell64.StylePriority.UseBorders = false;
            this.xrTableCell64.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell64.StylePriority.UseFont = false;
            this.xrTableCell64.Name = "xrTableCell64";
            this.xrTableCell64.Text = "26";
            this.xrTableCell64.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell64.StylePriority.UseTextAlignment = false;
            this.xrTableCell64.Weight = 0.024179620034542316D;
            // 
            // xrTableCell65
            // 
            this.xrTableCell65.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell65.StylePriority.UseBackColor = false;
            this.xrTableCell65.Borders = BorderSide.All;
            this.xrTableCell65.StylePriority.UseBorders = false;
            this.xrTableCell65.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell65.StylePriority.UseFont = false;
            this.xrTableCell65.Name = "xrTableCell65";
            this.xrTableCell65.Text = "27";
            this.xrTableCell65.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell65.StylePriority.UseTextAlignment = false;
            this.xrTableCell65.Weight = 0.024179620034542316D;
            // 
            // xrTableCell66
            // 
            this.xrTableCell66.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell66.StylePriority.UseBackColor = false;
            this.xrTableCell66.Borders = BorderSide.All;
            this.xrTableCell66.StylePriority.UseBorders = false;
            this.xrTableCell66.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell66.StylePriority.UseFont = false;
            this.xrTableCell66.Name = "xrTableCell66";
            this.xrTableCell66.Text = "28";
            this.xrTableCell66.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell66.StylePriority.UseTextAlignment = false;
            this.xrTableCell66.Weight = 0.024179620034542316D;
            // 
            // xrTableCell67
            // 
            this.xrTableCell67.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell67.StylePriority.UseBackColor = false;
            this.xrTableCell67.Borders = BorderSide.All;
            this.xrTableCell67.StylePriority.UseBorders = false;
            this.xrTableCell67.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell67.StylePriority.UseFont = false;
            this.xrTableCell67.Name = "xrTableCell67";
            this.xrTableCell67.Text = "29";
            this.xrTableCell67.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell67.StylePriority.UseTextAlignment = false;
            this.xrTableCell67.Weight = 0.024179620034542316D;
            // 
            // xrTableCell68
            // 
            this.xrTableCell68.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell68.StylePriority.UseBackColor = false;
            this.xrTableCell68.Borders = BorderSide.All;
            this.xrTableCell68.StylePriority.UseBorders = false;
            this.xrTableCell68.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell68.StylePriority.UseFont = false;
            this.xrTableCell68.Name = "xrTableCell68";
            this.xrTableCell68.Text = "30";
            this.xrTableCell68.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell68.StylePriority.UseTextAlignment = false;
            this.xrTableCell68.Weight = 0.024179620034542316D;
            // 
            // xrTableCell69
            // 
            this.xrTableCell69.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell69.StylePriority.UseBackColor = false;
            this.xrTableCell69.Borders = BorderSide.All;
            this.xrTableCell69.StylePriority.UseBorders = false;
            this.xrTableCell69.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCell69.StylePriority.UseFont = false;
            this.xrTableCell69.Name = "xrTableCell69";
            this.xrTableCell69.Text = "31";
            this.xrTableCell69.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell69.StylePriority.UseTextAlignment = false;
            this.xrTableCell69.Weight = 0.024179620034542316D;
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
            this.xrTable2.SizeF = new System.Drawing.SizeF(1158F, 20F);
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellNumberValue,
            this.xrTableCellNameValue,
            this.xrTableCell71,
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
            this.xrTableCellDayValue31});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCellNumberValue
            // 
            this.xrTableCellNumberValue.Borders = BorderSide.All;
            this.xrTableCellNumberValue.StylePriority.UseBorders = false;
            this.xrTableCellNumberValue.Font = new DXFont("Arial", 8F);
            this.xrTableCellNumberValue.StylePriority.UseFont = false;
            this.xrTableCellNumberValue.Name = "xrTableCellNumberValue";
            this.xrTableCellNumberValue.Text = "[number]";
            this.xrTableCellNumberValue.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellNumberValue.StylePriority.UseTextAlignment = false;
            this.xrTableCellNumberValue.Weight = 0.038860103626943004D;
            // 
            // xrTableCellNameValue
            // 
            this.xrTableCellNameValue.Borders = BorderSide.All;
            this.xrTableCellNameValue.StylePriority.UseBorders = false;
            this.xrTableCellNameValue.Font = new DXFont("Arial", 8F);
            this.xrTableCellNameValue.StylePriority.UseFont = false;
            this.xrTableCellNameValue.Name = "xrTableCellNameValue";
            this.xrTableCellNameValue.Text = "[name]";
            this.xrTableCellNameValue.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellNameValue.StylePriority.UseTextAlignment = false;
            this.xrTableCellNameValue.Weight = 0.1079447322970639D;
            // 
            // xrTableCell71
            // 
            this.xrTableCell71.Borders = BorderSide.All;
            this.xrTableCell71.StylePriority.UseBorders = false;
            this.xrTableCell71.Font = new DXFont("Arial", 8F);
            this.xrTableCell71.StylePriority.UseFont = false;
            this.xrTableCell71.Name = "xrTableCell71";
            this.xrTableCell71.Text = "[department]";
            this.xrTableCell71.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell71.StylePriority.UseTextAlignment = false;
            this.xrTableCell71.Weight = 0.10362694300518134D;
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
            this.xrTableCellDayValue1.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue2.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue3.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue4.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue5.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue6.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue7.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue8.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue9.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue10.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue11.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue12.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue13.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue14.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue15.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue16.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue17.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue18.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue19.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue20.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue21.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue22.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue23.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue24.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue25.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue26.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue27.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue28.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue29.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue30.Weight = 0.024179620034542316D;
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
            this.xrTableCellDayValue31.Weight = 0.024179620034542316D;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrTable2});
            this.Detail1.HeightF = 20F;
            this.Detail1.Name = "Detail1";
            // 
            // xrTable3
            // 
            this.xrTable3.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow3,
            this.xrTableRow4});
            this.xrTable3.SizeF = new System.Drawing.SizeF(1158F, 40F);
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellTotalApproved,
            this.xrTableCellTotalApproved1,
            this.xrTableCellTotalApproved2,
            this.xrTableCellTotalApproved3,
            this.xrTableCellTotalApproved4,
            this.xrTableCellTotalApproved5,
            this.xrTableCellTotalApproved6,
            this.xrTableCellTotalApproved7,
            this.xrTableCellTotalApproved8,
            this.xrTableCellTotalApproved9,
            this.xrTableCellTotalApproved10,
            this.xrTableCellTotalApproved11,
            this.xrTableCellTotalApproved12,
            this.xrTableCellTotalApproved13,
            this.xrTableCellTotalApproved14,
            this.xrTableCellTotalApproved15,
            this.xrTableCellTotalApproved16,
            this.xrTableCellTotalApproved17,
            this.xrTableCellTotalApproved18,
            this.xrTableCellTotalApproved19,
            this.xrTableCellTotalApproved20,
            this.xrTableCellTotalApproved21,
            this.xrTableCellTotalApproved22,
            this.xrTableCellTotalApproved23,
            this.xrTableCellTotalApproved24,
            this.xrTableCellTotalApproved25,
            this.xrTableCellTotalApproved26,
            this.xrTableCellTotalApproved27,
            this.xrTableCellTotalApproved28,
            this.xrTableCellTotalApproved29,
            this.xrTableCellTotalApproved30,
            this.xrTableCellTotalApproved31});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCellTotalApproved
            // 
            this.xrTableCellTotalApproved.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalApproved.StylePriority.UseBackColor = false;
            this.xrTableCellTotalApproved.Borders = BorderSide.All;
            this.xrTableCellTotalApproved.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalApproved.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved.Name = "xrTableCellTotalApproved";
            this.xrTableCellTotalApproved.Text = "Aprovadas";
            this.xrTableCellTotalApproved.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved.Weight = 0.2504317789291883D;
            // 
            // xrTableCellTotalApproved1
            // 
            this.xrTableCellTotalApproved1.Borders = BorderSide.All;
            this.xrTableCellTotalApproved1.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved1.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved1.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved1.Name = "xrTableCellTotalApproved1";
            this.xrTableCellTotalApproved1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved1.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved1.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved2
            // 
            this.xrTableCellTotalApproved2.Borders = BorderSide.All;
            this.xrTableCellTotalApproved2.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved2.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved2.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved2.Name = "xrTableCellTotalApproved2";
            this.xrTableCellTotalApproved2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved2.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved2.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved3
            // 
            this.xrTableCellTotalApproved3.Borders = BorderSide.All;
            this.xrTableCellTotalApproved3.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved3.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved3.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved3.Name = "xrTableCellTotalApproved3";
            this.xrTableCellTotalApproved3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved3.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved3.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved4
            // 
            this.xrTableCellTotalApproved4.Borders = BorderSide.All;
            this.xrTableCellTotalApproved4.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved4.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved4.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved4.Name = "xrTableCellTotalApproved4";
            this.xrTableCellTotalApproved4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved4.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved4.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved5
            // 
            this.xrTableCellTotalApproved5.Borders = BorderSide.All;
            this.xrTableCellTotalApproved5.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved5.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved5.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved5.Name = "xrTableCellTotalApproved5";
            this.xrTableCellTotalApproved5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved5.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved5.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved6
            // 
            this.xrTableCellTotalApproved6.Borders = BorderSide.All;
            this.xrTableCellTotalApproved6.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved6.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved6.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved6.Name = "xrTableCellTotalApproved6";
            this.xrTableCellTotalApproved6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved6.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved6.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved7
            // 
            this.xrTableCellTotalApproved7.Borders = BorderSide.All;
            this.xrTableCellTotalApproved7.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved7.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved7.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved7.Name = "xrTableCellTotalApproved7";
            this.xrTableCellTotalApproved7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved7.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved7.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved8
            // 
            this.xrTableCellTotalApproved8.Borders = BorderSide.All;
            this.xrTableCellTotalApproved8.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved8.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved8.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved8.Name = "xrTableCellTotalApproved8";
            this.xrTableCellTotalApproved8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved8.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved8.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved9
            // 
            this.xrTableCellTotalApproved9.Borders = BorderSide.All;
            this.xrTableCellTotalApproved9.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved9.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved9.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved9.Name = "xrTableCellTotalApproved9";
            this.xrTableCellTotalApproved9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved9.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved9.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved10
            // 
            this.xrTableCellTotalApproved10.Borders = BorderSide.All;
            this.xrTableCellTotalApproved10.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved10.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved10.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved10.Name = "xrTableCellTotalApproved10";
            this.xrTableCellTotalApproved10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved10.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved10.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved11
            // 
            this.xrTableCellTotalApproved11.Borders = BorderSide.All;
            this.xrTableCellTotalApproved11.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved11.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved11.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved11.Name = "xrTableCellTotalApproved11";
            this.xrTableCellTotalApproved11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved11.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved11.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved12
            // 
            this.xrTableCellTotalApproved12.Borders = BorderSide.All;
            this.xrTableCellTotalApproved12.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved12.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved12.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved12.Name = "xrTableCellTotalApproved12";
            this.xrTableCellTotalApproved12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved12.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved12.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved13
            // 
            this.xrTableCellTotalApproved13.Borders = BorderSide.All;
            this.xrTableCellTotalApproved13.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved13.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved13.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved13.Name = "xrTableCellTotalApproved13";
            this.xrTableCellTotalApproved13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved13.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved13.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved14
            // 
            this.xrTableCellTotalApproved14.Borders = BorderSide.All;
            this.xrTableCellTotalApproved14.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved14.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved14.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved14.Name = "xrTableCellTotalApproved14";
            this.xrTableCellTotalApproved14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved14.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved14.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved15
            // 
            this.xrTableCellTotalApproved15.Borders = BorderSide.All;
            this.xrTableCellTotalApproved15.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved15.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved15.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved15.Name = "xrTableCellTotalApproved15";
            this.xrTableCellTotalApproved15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved15.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved15.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved16
            // 
            this.xrTableCellTotalApproved16.Borders = BorderSide.All;
            this.xrTableCellTotalApproved16.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved16.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved16.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved16.Name = "xrTableCellTotalApproved16";
            this.xrTableCellTotalApproved16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved16.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved16.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved17
            // 
            this.xrTableCellTotalApproved17.Borders = BorderSide.All;
            this.xrTableCellTotalApproved17.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved17.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved17.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved17.Name = "xrTableCellTotalApproved17";
            this.xrTableCellTotalApproved17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved17.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved17.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved18
            // 
            this.xrTableCellTotalApproved18.Borders = BorderSide.All;
            this.xrTableCellTotalApproved18.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved18.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved18.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved18.Name = "xrTableCellTotalApproved18";
            this.xrTableCellTotalApproved18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved18.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved18.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved19
            // 
            this.xrTableCellTotalApproved19.Borders = BorderSide.All;
            this.xrTableCellTotalApproved19.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved19.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved19.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved19.Name = "xrTableCellTotalApproved19";
            this.xrTableCellTotalApproved19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved19.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved19.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved20
            // 
            this.xrTableCellTotalApproved20.Borders = BorderSide.All;
            this.xrTableCellTotalApproved20.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved20.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved20.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved20.Name = "xrTableCellTotalApproved20";
            this.xrTableCellTotalApproved20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved20.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved20.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved21
            // 
            this.xrTableCellTotalApproved21.Borders = BorderSide.All;
            this.xrTableCellTotalApproved21.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved21.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved21.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved21.Name = "xrTableCellTotalApproved21";
            this.xrTableCellTotalApproved21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved21.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved21.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved22
            // 
            this.xrTableCellTotalApproved22.Borders = BorderSide.All;
            this.xrTableCellTotalApproved22.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved22.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved22.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved22.Name = "xrTableCellTotalApproved22";
            this.xrTableCellTotalApproved22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved22.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved22.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved23
            // 
            this.xrTableCellTotalApproved23.Borders = BorderSide.All;
            this.xrTableCellTotalApproved23.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved23.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved23.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved23.Name = "xrTableCellTotalApproved23";
            this.xrTableCellTotalApproved23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved23.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved23.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved24
            // 
            this.xrTableCellTotalApproved24.Borders = BorderSide.All;
            this.xrTableCellTotalApproved24.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved24.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved24.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved24.Name = "xrTableCellTotalApproved24";
            this.xrTableCellTotalApproved24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved24.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved24.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved25
            // 
            this.xrTableCellTotalApproved25.Borders = BorderSide.All;
            this.xrTableCellTotalApproved25.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved25.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved25.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved25.Name = "xrTableCellTotalApproved25";
            this.xrTableCellTotalApproved25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved25.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved25.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved26
            // 
            this.xrTableCellTotalApproved26.Borders = BorderSide.All;
            this.xrTableCellTotalApproved26.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved26.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved26.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved26.Name = "xrTableCellTotalApproved26";
            this.xrTableCellTotalApproved26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved26.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved26.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved27
            // 
            this.xrTableCellTotalApproved27.Borders = BorderSide.All;
            this.xrTableCellTotalApproved27.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved27.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved27.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved27.Name = "xrTableCellTotalApproved27";
            this.xrTableCellTotalApproved27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved27.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved27.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved28
            // 
            this.xrTableCellTotalApproved28.Borders = BorderSide.All;
            this.xrTableCellTotalApproved28.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved28.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved28.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved28.Name = "xrTableCellTotalApproved28";
            this.xrTableCellTotalApproved28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved28.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved28.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved29
            // 
            this.xrTableCellTotalApproved29.Borders = BorderSide.All;
            this.xrTableCellTotalApproved29.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved29.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved29.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved29.Name = "xrTableCellTotalApproved29";
            this.xrTableCellTotalApproved29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved29.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved29.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved30
            // 
            this.xrTableCellTotalApproved30.Borders = BorderSide.All;
            this.xrTableCellTotalApproved30.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved30.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved30.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved30.Name = "xrTableCellTotalApproved30";
            this.xrTableCellTotalApproved30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved30.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved30.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalApproved31
            // 
            this.xrTableCellTotalApproved31.Borders = BorderSide.All;
            this.xrTableCellTotalApproved31.StylePriority.UseBorders = false;
            this.xrTableCellTotalApproved31.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalApproved31.StylePriority.UseFont = false;
            this.xrTableCellTotalApproved31.Name = "xrTableCellTotalApproved31";
            this.xrTableCellTotalApproved31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalApproved31.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalApproved31.Weight = 0.024179620034542316D;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new XRTableCell[] {
            this.xrTableCellTotalNotApproved,
            this.xrTableCellTotalNotApproved1,
            this.xrTableCellTotalNotApproved2,
            this.xrTableCellTotalNotApproved3,
            this.xrTableCellTotalNotApproved4,
            this.xrTableCellTotalNotApproved5,
            this.xrTableCellTotalNotApproved6,
            this.xrTableCellTotalNotApproved7,
            this.xrTableCellTotalNotApproved8,
            this.xrTableCellTotalNotApproved9,
            this.xrTableCellTotalNotApproved10,
            this.xrTableCellTotalNotApproved11,
            this.xrTableCellTotalNotApproved12,
            this.xrTableCellTotalNotApproved13,
            this.xrTableCellTotalNotApproved14,
            this.xrTableCellTotalNotApproved15,
            this.xrTableCellTotalNotApproved16,
            this.xrTableCellTotalNotApproved17,
            this.xrTableCellTotalNotApproved18,
            this.xrTableCellTotalNotApproved19,
            this.xrTableCellTotalNotApproved20,
            this.xrTableCellTotalNotApproved21,
            this.xrTableCellTotalNotApproved22,
            this.xrTableCellTotalNotApproved23,
            this.xrTableCellTotalNotApproved24,
            this.xrTableCellTotalNotApproved25,
            this.xrTableCellTotalNotApproved26,
            this.xrTableCellTotalNotApproved27,
            this.xrTableCellTotalNotApproved28,
            this.xrTableCellTotalNotApproved29,
            this.xrTableCellTotalNotApproved30,
            this.xrTableCellTotalNotApproved31});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrTableCellTotalNotApproved
            // 
            this.xrTableCellTotalNotApproved.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellTotalNotApproved.StylePriority.UseBackColor = false;
            this.xrTableCellTotalNotApproved.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            this.xrTableCellTotalNotApproved.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved.Name = "xrTableCellTotalNotApproved";
            this.xrTableCellTotalNotApproved.Text = "Por aprovar";
            this.xrTableCellTotalNotApproved.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved.Weight = 0.2504317789291883D;
            // 
            // xrTableCellTotalNotApproved1
            // 
            this.xrTableCellTotalNotApproved1.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved1.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved1.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved1.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved1.Name = "xrTableCellTotalNotApproved1";
            this.xrTableCellTotalNotApproved1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved1.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved1.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved2
            // 
            this.xrTableCellTotalNotApproved2.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved2.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved2.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved2.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved2.Name = "xrTableCellTotalNotApproved2";
            this.xrTableCellTotalNotApproved2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved2.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved2.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved3
            // 
            this.xrTableCellTotalNotApproved3.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved3.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved3.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved3.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved3.Name = "xrTableCellTotalNotApproved3";
            this.xrTableCellTotalNotApproved3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved3.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved3.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved4
            // 
            this.xrTableCellTotalNotApproved4.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved4.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved4.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved4.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved4.Name = "xrTableCellTotalNotApproved4";
            this.xrTableCellTotalNotApproved4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved4.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved4.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved5
            // 
            this.xrTableCellTotalNotApproved5.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved5.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved5.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved5.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved5.Name = "xrTableCellTotalNotApproved5";
            this.xrTableCellTotalNotApproved5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved5.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved5.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved6
            // 
            this.xrTableCellTotalNotApproved6.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved6.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved6.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved6.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved6.Name = "xrTableCellTotalNotApproved6";
            this.xrTableCellTotalNotApproved6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved6.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved6.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved7
            // 
            this.xrTableCellTotalNotApproved7.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved7.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved7.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved7.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved7.Name = "xrTableCellTotalNotApproved7";
            this.xrTableCellTotalNotApproved7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved7.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved7.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved8
            // 
            this.xrTableCellTotalNotApproved8.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved8.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved8.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved8.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved8.Name = "xrTableCellTotalNotApproved8";
            this.xrTableCellTotalNotApproved8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved8.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved8.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved9
            // 
            this.xrTableCellTotalNotApproved9.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved9.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved9.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved9.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved9.Name = "xrTableCellTotalNotApproved9";
            this.xrTableCellTotalNotApproved9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved9.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved9.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved10
            // 
            this.xrTableCellTotalNotApproved10.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved10.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved10.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved10.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved10.Name = "xrTableCellTotalNotApproved10";
            this.xrTableCellTotalNotApproved10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved10.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved10.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved11
            // 
            this.xrTableCellTotalNotApproved11.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved11.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved11.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved11.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved11.Name = "xrTableCellTotalNotApproved11";
            this.xrTableCellTotalNotApproved11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved11.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved11.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved12
            // 
            this.xrTableCellTotalNotApproved12.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved12.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved12.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved12.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved12.Name = "xrTableCellTotalNotApproved12";
            this.xrTableCellTotalNotApproved12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved12.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved12.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved13
            // 
            this.xrTableCellTotalNotApproved13.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved13.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved13.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved13.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved13.Name = "xrTableCellTotalNotApproved13";
            this.xrTableCellTotalNotApproved13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved13.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved13.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved14
            // 
            this.xrTableCellTotalNotApproved14.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved14.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved14.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved14.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved14.Name = "xrTableCellTotalNotApproved14";
            this.xrTableCellTotalNotApproved14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved14.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved14.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved15
            // 
            this.xrTableCellTotalNotApproved15.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved15.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved15.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved15.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved15.Name = "xrTableCellTotalNotApproved15";
            this.xrTableCellTotalNotApproved15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved15.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved15.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved16
            // 
            this.xrTableCellTotalNotApproved16.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved16.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved16.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved16.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved16.Name = "xrTableCellTotalNotApproved16";
            this.xrTableCellTotalNotApproved16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved16.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved16.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved17
            // 
            this.xrTableCellTotalNotApproved17.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved17.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved17.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved17.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved17.Name = "xrTableCellTotalNotApproved17";
            this.xrTableCellTotalNotApproved17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved17.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved17.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved18
            // 
            this.xrTableCellTotalNotApproved18.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved18.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved18.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved18.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved18.Name = "xrTableCellTotalNotApproved18";
            this.xrTableCellTotalNotApproved18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved18.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved18.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved19
            // 
            this.xrTableCellTotalNotApproved19.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved19.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved19.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved19.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved19.Name = "xrTableCellTotalNotApproved19";
            this.xrTableCellTotalNotApproved19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved19.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved19.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved20
            // 
            this.xrTableCellTotalNotApproved20.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved20.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved20.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved20.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved20.Name = "xrTableCellTotalNotApproved20";
            this.xrTableCellTotalNotApproved20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved20.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved20.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved21
            // 
            this.xrTableCellTotalNotApproved21.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved21.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved21.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved21.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved21.Name = "xrTableCellTotalNotApproved21";
            this.xrTableCellTotalNotApproved21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved21.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved21.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved22
            // 
            this.xrTableCellTotalNotApproved22.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved22.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved22.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved22.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved22.Name = "xrTableCellTotalNotApproved22";
            this.xrTableCellTotalNotApproved22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved22.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved22.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved23
            // 
            this.xrTableCellTotalNotApproved23.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved23.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved23.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved23.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved23.Name = "xrTableCellTotalNotApproved23";
            this.xrTableCellTotalNotApproved23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved23.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved23.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved24
            // 
            this.xrTableCellTotalNotApproved24.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved24.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved24.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved24.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved24.Name = "xrTableCellTotalNotApproved24";
            this.xrTableCellTotalNotApproved24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved24.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved24.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved25
            // 
            this.xrTableCellTotalNotApproved25.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved25.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved25.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved25.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved25.Name = "xrTableCellTotalNotApproved25";
            this.xrTableCellTotalNotApproved25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved25.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved25.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved26
            // 
            this.xrTableCellTotalNotApproved26.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved26.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved26.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved26.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved26.Name = "xrTableCellTotalNotApproved26";
            this.xrTableCellTotalNotApproved26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved26.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved26.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved27
            // 
            this.xrTableCellTotalNotApproved27.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved27.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved27.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved27.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved27.Name = "xrTableCellTotalNotApproved27";
            this.xrTableCellTotalNotApproved27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved27.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved27.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved28
            // 
            this.xrTableCellTotalNotApproved28.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved28.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved28.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved28.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved28.Name = "xrTableCellTotalNotApproved28";
            this.xrTableCellTotalNotApproved28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved28.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved28.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved29
            // 
            this.xrTableCellTotalNotApproved29.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved29.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved29.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved29.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved29.Name = "xrTableCellTotalNotApproved29";
            this.xrTableCellTotalNotApproved29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved29.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved29.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved30
            // 
            this.xrTableCellTotalNotApproved30.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved30.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved30.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved30.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved30.Name = "xrTableCellTotalNotApproved30";
            this.xrTableCellTotalNotApproved30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved30.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved30.Weight = 0.024179620034542316D;
            // 
            // xrTableCellTotalNotApproved31
            // 
            this.xrTableCellTotalNotApproved31.Borders = BorderSide.All;
            this.xrTableCellTotalNotApproved31.StylePriority.UseBorders = false;
            this.xrTableCellTotalNotApproved31.Font = new DXFont("Arial", 8F);
            this.xrTableCellTotalNotApproved31.StylePriority.UseFont = false;
            this.xrTableCellTotalNotApproved31.Name = "xrTableCellTotalNotApproved31";
            this.xrTableCellTotalNotApproved31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellTotalNotApproved31.StylePriority.UseTextAlignment = false;
            this.xrTableCellTotalNotApproved31.Weight = 0.024179620034542316D;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrTable3});
            this.GroupFooter1.HeightF = 45F;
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
            this.xrLine2});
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
            // XtraReportVacationsOverallWithDepartment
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
            this.DataSourceRowChanged += new DataSourceRowEventHandler(this.XtraReportVacationsOverallWithDepartment_DataSourceRowChanged);
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.xrControlStyle1});
            this.xrTableCellDayValue1.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue1_BeforePrint);
            this.xrTableCellDayValue2.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue2_BeforePrint);
            this.xrTableCellDayValue3.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue3_BeforePrint);
            this.xrTableCellDayValue4.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue4_BeforePrint);
            this.xrTableCellDayValue5.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue5_BeforePrint);
            this.xrTableCellDayValue6.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue6_BeforePrint);
            this.xrTableCellDayValue7.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue7_BeforePrint);
            this.xrTableCellDayValue8.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue8_BeforePrint);
            this.xrTableCellDayValue9.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue9_BeforePrint);
            this.xrTableCellDayValue10.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue10_BeforePrint);
            this.xrTableCellDayValue11.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue11_BeforePrint);
            this.xrTableCellDayValue12.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue12_BeforePrint);
            this.xrTableCellDayValue13.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue13_BeforePrint);
            this.xrTableCellDayValue14.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue14_BeforePrint);
            this.xrTableCellDayValue15.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue15_BeforePrint);
            this.xrTableCellDayValue16.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue16_BeforePrint);
            this.xrTableCellDayValue17.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue17_BeforePrint);
            this.xrTableCellDayValue18.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue18_BeforePrint);
            this.xrTableCellDayValue19.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue19_BeforePrint);
            this.xrTableCellDayValue20.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue20_BeforePrint);
            this.xrTableCellDayValue21.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue21_BeforePrint);
            this.xrTableCellDayValue22.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue22_BeforePrint);
            this.xrTableCellDayValue23.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue23_BeforePrint);
            this.xrTableCellDayValue24.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue24_BeforePrint);
            this.xrTableCellDayValue25.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue25_BeforePrint);
            this.xrTableCellDayValue26.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue26_BeforePrint);
            this.xrTableCellDayValue27.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue27_BeforePrint);
            this.xrTableCellDayValue28.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue28_BeforePrint);
            this.xrTableCellDayValue29.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue29_BeforePrint);
            this.xrTableCellDayValue30.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue30_BeforePrint);
            this.xrTableCellDayValue31.BeforePrint += new System.ComponentModel.CancelEventHandler(this.xrTableCellDayValue31_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
