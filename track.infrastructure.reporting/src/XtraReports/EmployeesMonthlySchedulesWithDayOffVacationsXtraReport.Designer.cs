using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    partial class EmployeesMonthlySchedulesWithDayOffVacationsXtraReport
    {
        /// <summary>
        /// The report's bands and controls (its designer code was lost), with its row and print
        /// handlers hooked.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.PageHeader = new PageHeaderBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.PageFooter = new PageFooterBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrPictureBox3 = new XRPictureBox();
            this.xrLabel_report = new XRLabel();
            this.xrLabelReportTitle = new XRLabel();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrTable3 = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCell3 = new XRTableCell();
            this.xrTableCell4 = new XRTableCell();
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
            this.xrLabelYear = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabelMonth = new XRLabel();
            this.xrTable2 = new XRTable();
            this.xrTableRow6 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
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
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel_DateHour = new XRLabel();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrLine2 = new XRLine();
            this.xrLabel5 = new XRLabel();
            this.xrLine3 = new XRLine();
            this.xrLabelUsername = new XRLabel();
            this.xrPageInfo = new XRPageInfo();
            this.xrRichTextCustomText = new XRRichText();
            this.xrTableCell20 = new XRTableCell();
            this.xrTableCell21 = new XRTableCell();
            this.xrTableCell18 = new XRTableCell();
            this.xrTableCell19 = new XRTableCell();
            this.xrTableCell22 = new XRTableCell();
            this.xrTableCell23 = new XRTableCell();
            this.xrTableLegend = new XRTable();
            this.xrTableRowLegend = new XRTableRow();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCellLegendText1 = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCellLegendText2 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCellLegendText3 = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.xrTableCellLegendText4 = new XRTableCell();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCellLegendText5 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrTableCellLegendText6 = new XRTableCell();
            this.xrTableCell15 = new XRTableCell();
            this.xrTableCellLegendText7 = new XRTableCell();
            this.xrTableCell16 = new XRTableCell();
            this.xrTableCellLegendText8 = new XRTableCell();
            this.xrTableCell17 = new XRTableCell();
            this.xrTableCellLegendText9 = new XRTableCell();
            this.xrTableRowHoursLegend = new XRTableRow();
            this.xrTableCell48 = new XRTableCell();
            this.xrTableCellLegendHours1 = new XRTableCell();
            this.xrTableCell50 = new XRTableCell();
            this.xrTableCellLegendHours2 = new XRTableCell();
            this.xrTableCell52 = new XRTableCell();
            this.xrTableCellLegendHours3 = new XRTableCell();
            this.xrTableCell54 = new XRTableCell();
            this.xrTableCellLegendHours4 = new XRTableCell();
            this.xrTableCell56 = new XRTableCell();
            this.xrTableCellLegendHours5 = new XRTableCell();
            this.xrTableCell58 = new XRTableCell();
            this.xrTableCellLegendHours6 = new XRTableCell();
            this.xrTableCell60 = new XRTableCell();
            this.xrTableCellLegendHours7 = new XRTableCell();
            this.xrTableCell62 = new XRTableCell();
            this.xrTableCellLegendHours8 = new XRTableCell();
            this.xrTableCell64 = new XRTableCell();
            this.xrTableCellLegendHours9 = new XRTableCell();
            this.xrTableRowReasons1 = new XRTableRow();
            this.xrTableCell24 = new XRTableCell();
            this.xrTableCell25 = new XRTableCell();
            this.xrTableCell26 = new XRTableCell();
            this.xrTableCell27 = new XRTableCell();
            this.xrTableCell28 = new XRTableCell();
            this.xrTableCell29 = new XRTableCell();
            this.xrTableCell30 = new XRTableCell();
            this.xrTableCell31 = new XRTableCell();
            this.xrTableCell32 = new XRTableCell();
            this.xrTableCell33 = new XRTableCell();
            this.xrTableCell34 = new XRTableCell();
            this.xrTableCell35 = new XRTableCell();
            this.xrTableCell36 = new XRTableCell();
            this.xrTableCell37 = new XRTableCell();
            this.xrTableCell38 = new XRTableCell();
            this.xrTableCell39 = new XRTableCell();
            this.xrTableCell40 = new XRTableCell();
            this.xrTableCell41 = new XRTableCell();
            this.xrTableRowReasons2 = new XRTableRow();
            this.xrTableCell42 = new XRTableCell();
            this.xrTableCell43 = new XRTableCell();
            this.xrTableCell44 = new XRTableCell();
            this.xrTableCell45 = new XRTableCell();
            this.xrTableCell46 = new XRTableCell();
            this.xrTableCell47 = new XRTableCell();
            this.xrTableCell49 = new XRTableCell();
            this.xrTableCell51 = new XRTableCell();
            this.xrTableCell53 = new XRTableCell();
            this.xrTableCell55 = new XRTableCell();
            this.xrTableCell57 = new XRTableCell();
            this.xrTableCell59 = new XRTableCell();
            this.xrTableCell61 = new XRTableCell();
            this.xrTableCell63 = new XRTableCell();
            this.xrTableCell65 = new XRTableCell();
            this.xrTableCell69 = new XRTableCell();
            this.xrTableCell70 = new XRTableCell();
            this.xrTableCell71 = new XRTableCell();
            this.xrTableLegendFHA = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrTableCell66 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.xrTableCell67 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell68 = new XRTableCell();
            this.xrTableCell72 = new XRTableCell();
            this.xrTableCell73 = new XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableLegendFHA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrControlStyle1.Font = new DXFont("Arial", 8F);
            // 
            // xrTable2
            // 
            this.xrTable2.LocationFloat = new PointFloat(0F, 100F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow6});
            this.xrTable2.SizeF = new System.Drawing.SizeF(1085F, 25F);
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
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
            this.xrTableCell61,
            this.xrTableCell65,
            this.xrTableCell69});
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Weight = 1D;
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
            this.xrTableCell1.Text = "Nº";
            this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Weight = 0.03686635944700461D;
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
            this.xrTableCell2.Weight = 0.1382488479262673D;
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
            this.xrTableCellDay1.Text = "1";
            this.xrTableCellDay1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay1.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay1.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay2.Text = "2";
            this.xrTableCellDay2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay2.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay2.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay3.Text = "3";
            this.xrTableCellDay3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay3.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay3.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay4.Text = "4";
            this.xrTableCellDay4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay4.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay4.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay5.Text = "5";
            this.xrTableCellDay5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay5.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay5.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay6.Text = "6";
            this.xrTableCellDay6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay6.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay6.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay7.Text = "7";
            this.xrTableCellDay7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay7.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay7.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay8.Text = "8";
            this.xrTableCellDay8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay8.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay8.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay9.Text = "9";
            this.xrTableCellDay9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay9.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay9.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay10.Text = "10";
            this.xrTableCellDay10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay10.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay10.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay11.Text = "11";
            this.xrTableCellDay11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay11.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay11.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay12.Text = "12";
            this.xrTableCellDay12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay12.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay12.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay13.Text = "13";
            this.xrTableCellDay13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay13.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay13.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay14.Text = "14";
            this.xrTableCellDay14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay14.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay14.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay15.Text = "15";
            this.xrTableCellDay15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay15.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay15.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay16.Text = "16";
            this.xrTableCellDay16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay16.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay16.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay17.Text = "17";
            this.xrTableCellDay17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay17.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay17.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay18.Text = "18";
            this.xrTableCellDay18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay18.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay18.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay19.Text = "19";
            this.xrTableCellDay19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay19.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay19.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay20.Text = "20";
            this.xrTableCellDay20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay20.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay20.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay21.Text = "21";
            this.xrTableCellDay21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay21.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay21.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay22.Text = "22";
            this.xrTableCellDay22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay22.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay22.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay23.Text = "23";
            this.xrTableCellDay23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay23.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay23.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay24.Text = "24";
            this.xrTableCellDay24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay24.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay24.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay25.Text = "25";
            this.xrTableCellDay25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay25.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay25.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay26.Text = "26";
            this.xrTableCellDay26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay26.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay26.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay27.Text = "27";
            this.xrTableCellDay27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay27.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay27.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay28.Text = "28";
            this.xrTableCellDay28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay28.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay28.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay29.Text = "29";
            this.xrTableCellDay29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay29.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay29.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay30.Text = "30";
            this.xrTableCellDay30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay30.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay30.Weight = 0.02304147465437788D;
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
            this.xrTableCellDay31.Text = "31";
            this.xrTableCellDay31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellDay31.StylePriority.UseTextAlignment = false;
            this.xrTableCellDay31.Weight = 0.02304147465437788D;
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
            this.xrTableCell61.Text = "Férias";
            this.xrTableCell61.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell61.StylePriority.UseTextAlignment = false;
            this.xrTableCell61.Weight = 0.03686635944700461D;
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
            this.xrTableCell65.Text = "Folgas";
            this.xrTableCell65.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell65.StylePriority.UseTextAlignment = false;
            this.xrTableCell65.Weight = 0.03686635944700461D;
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
            this.xrTableCell69.Text = "Horas";
            this.xrTableCell69.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell69.StylePriority.UseTextAlignment = false;
            this.xrTableCell69.Weight = 0.03686635944700461D;
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.LocationFloat = new PointFloat(0F, 0F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrPictureBox3
            // 
            this.xrPictureBox3.LocationFloat = new PointFloat(1051F, 0F);
            this.xrPictureBox3.Name = "xrPictureBox3";
            this.xrPictureBox3.SizeF = new System.Drawing.SizeF(48F, 54F);
            this.xrPictureBox3.Sizing = ImageSizeMode.ZoomImage;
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
            // xrLabel3
            // 
            this.xrLabel3.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.LocationFloat = new PointFloat(0F, 77F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(50F, 17F);
            // 
            // xrLabelYear
            // 
            this.xrLabelYear.Font = new DXFont("Arial", 9.75F);
            this.xrLabelYear.StylePriority.UseFont = false;
            this.xrLabelYear.LocationFloat = new PointFloat(50F, 77F);
            this.xrLabelYear.Name = "xrLabelYear";
            this.xrLabelYear.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelYear.SizeF = new System.Drawing.SizeF(60F, 17F);
            // 
            // xrLabel6
            // 
            this.xrLabel6.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.LocationFloat = new PointFloat(120F, 77F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(60F, 17F);
            // 
            // xrLabelMonth
            // 
            this.xrLabelMonth.Font = new DXFont("Arial", 9.75F);
            this.xrLabelMonth.StylePriority.UseFont = false;
            this.xrLabelMonth.LocationFloat = new PointFloat(180F, 77F);
            this.xrLabelMonth.Name = "xrLabelMonth";
            this.xrLabelMonth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelMonth.SizeF = new System.Drawing.SizeF(120F, 17F);
            // 
            // xrRichTextCustomText
            // 
            this.xrRichTextCustomText.LocationFloat = new PointFloat(310F, 64F);
            this.xrRichTextCustomText.Name = "xrRichTextCustomText";
            this.xrRichTextCustomText.SizeF = new System.Drawing.SizeF(740F, 34F);
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
            this.xrPictureBox1,
            this.xrPictureBox3,
            this.xrLabel_report,
            this.xrLabelReportTitle,
            this.xrLabel3,
            this.xrLabelYear,
            this.xrLabel6,
            this.xrLabelMonth,
            this.xrRichTextCustomText,
            this.xrTable2});
            this.PageHeader.HeightF = 127F;
            this.PageHeader.Name = "PageHeader";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.HeightF = 0F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrTable3
            // 
            this.xrTable3.LocationFloat = new PointFloat(0F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.SizeF = new System.Drawing.SizeF(1085F, 20F);
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell3,
            this.xrTableCell4,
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
            this.xrTableCell63,
            this.xrTableCell70,
            this.xrTableCell71});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Borders = BorderSide.All;
            this.xrTableCell3.StylePriority.UseBorders = false;
            this.xrTableCell3.Font = new DXFont("Arial", 8F);
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Text = "[number]";
            this.xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Weight = 0.03686635944700461D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Borders = BorderSide.All;
            this.xrTableCell4.StylePriority.UseBorders = false;
            this.xrTableCell4.Font = new DXFont("Arial", 8F);
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Text = "[name]";
            this.xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Weight = 0.1382488479262673D;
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
            this.xrTableCellDayValue1.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue2.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue3.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue4.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue5.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue6.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue7.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue8.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue9.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue10.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue11.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue12.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue13.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue14.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue15.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue16.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue17.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue18.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue19.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue20.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue21.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue22.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue23.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue24.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue25.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue26.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue27.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue28.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue29.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue30.Weight = 0.02304147465437788D;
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
            this.xrTableCellDayValue31.Weight = 0.02304147465437788D;
            // 
            // xrTableCell63
            // 
            this.xrTableCell63.Borders = BorderSide.All;
            this.xrTableCell63.StylePriority.UseBorders = false;
            this.xrTableCell63.Font = new DXFont("Arial", 8F);
            this.xrTableCell63.StylePriority.UseFont = false;
            this.xrTableCell63.Name = "xrTableCell63";
            this.xrTableCell63.Text = "[vacations]";
            this.xrTableCell63.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell63.StylePriority.UseTextAlignment = false;
            this.xrTableCell63.Weight = 0.03686635944700461D;
            // 
            // xrTableCell70
            // 
            this.xrTableCell70.Borders = BorderSide.All;
            this.xrTableCell70.StylePriority.UseBorders = false;
            this.xrTableCell70.Font = new DXFont("Arial", 8F);
            this.xrTableCell70.StylePriority.UseFont = false;
            this.xrTableCell70.Name = "xrTableCell70";
            this.xrTableCell70.Text = "[dayOff]";
            this.xrTableCell70.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell70.StylePriority.UseTextAlignment = false;
            this.xrTableCell70.Weight = 0.03686635944700461D;
            // 
            // xrTableCell71
            // 
            this.xrTableCell71.Borders = BorderSide.All;
            this.xrTableCell71.StylePriority.UseBorders = false;
            this.xrTableCell71.Font = new DXFont("Arial", 8F);
            this.xrTableCell71.StylePriority.UseFont = false;
            this.xrTableCell71.Name = "xrTableCell71";
            this.xrTableCell71.Text = "[numberHoursSchedule]";
            this.xrTableCell71.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell71.StylePriority.UseTextAlignment = false;
            this.xrTableCell71.Weight = 0.03686635944700461D;
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTable3});
            this.Detail.HeightF = 20F;
            this.Detail.Name = "Detail";
            // 
            // xrTableLegend
            // 
            this.xrTableLegend.LocationFloat = new PointFloat(0F, 30F);
            this.xrTableLegend.Name = "xrTableLegend";
            this.xrTableLegend.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableLegend.Rows.AddRange(new XRTableRow[] {
            this.xrTableRowLegend,
            this.xrTableRowHoursLegend,
            this.xrTableRowReasons1,
            this.xrTableRowReasons2});
            this.xrTableLegend.SizeF = new System.Drawing.SizeF(1098F, 72F);
            // 
            // xrTableRowLegend
            // 
            this.xrTableRowLegend.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell9,
            this.xrTableCellLegendText1,
            this.xrTableCell10,
            this.xrTableCellLegendText2,
            this.xrTableCell11,
            this.xrTableCellLegendText3,
            this.xrTableCell12,
            this.xrTableCellLegendText4,
            this.xrTableCell13,
            this.xrTableCellLegendText5,
            this.xrTableCell14,
            this.xrTableCellLegendText6,
            this.xrTableCell15,
            this.xrTableCellLegendText7,
            this.xrTableCell16,
            this.xrTableCellLegendText8,
            this.xrTableCell17,
            this.xrTableCellLegendText9});
            this.xrTableRowLegend.Name = "xrTableRowLegend";
            this.xrTableRowLegend.Weight = 1D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Borders = BorderSide.All;
            this.xrTableCell9.StylePriority.UseBorders = false;
            this.xrTableCell9.Font = new DXFont("Arial", 8F);
            this.xrTableCell9.StylePriority.UseFont = false;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText1
            // 
            this.xrTableCellLegendText1.Borders = BorderSide.All;
            this.xrTableCellLegendText1.StylePriority.UseBorders = false;
            this.xrTableCellLegendText1.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText1.StylePriority.UseFont = false;
            this.xrTableCellLegendText1.Name = "xrTableCellLegendText1";
            this.xrTableCellLegendText1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText1.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText1.Weight = 0.08378870673952642D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.Borders = BorderSide.All;
            this.xrTableCell10.StylePriority.UseBorders = false;
            this.xrTableCell10.Font = new DXFont("Arial", 8F);
            this.xrTableCell10.StylePriority.UseFont = false;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText2
            // 
            this.xrTableCellLegendText2.Borders = BorderSide.All;
            this.xrTableCellLegendText2.StylePriority.UseBorders = false;
            this.xrTableCellLegendText2.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText2.StylePriority.UseFont = false;
            this.xrTableCellLegendText2.Name = "xrTableCellLegendText2";
            this.xrTableCellLegendText2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText2.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText2.Weight = 0.08378870673952642D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Borders = BorderSide.All;
            this.xrTableCell11.StylePriority.UseBorders = false;
            this.xrTableCell11.Font = new DXFont("Arial", 8F);
            this.xrTableCell11.StylePriority.UseFont = false;
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText3
            // 
            this.xrTableCellLegendText3.Borders = BorderSide.All;
            this.xrTableCellLegendText3.StylePriority.UseBorders = false;
            this.xrTableCellLegendText3.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText3.StylePriority.UseFont = false;
            this.xrTableCellLegendText3.Name = "xrTableCellLegendText3";
            this.xrTableCellLegendText3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText3.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText3.Weight = 0.08378870673952642D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Borders = BorderSide.All;
            this.xrTableCell12.StylePriority.UseBorders = false;
            this.xrTableCell12.Font = new DXFont("Arial", 8F);
            this.xrTableCell12.StylePriority.UseFont = false;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText4
            // 
            this.xrTableCellLegendText4.Borders = BorderSide.All;
            this.xrTableCellLegendText4.StylePriority.UseBorders = false;
            this.xrTableCellLegendText4.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText4.StylePriority.UseFont = false;
            this.xrTableCellLegendText4.Name = "xrTableCellLegendText4";
            this.xrTableCellLegendText4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText4.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText4.Weight = 0.08378870673952642D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Borders = BorderSide.All;
            this.xrTableCell13.StylePriority.UseBorders = false;
            this.xrTableCell13.Font = new DXFont("Arial", 8F);
            this.xrTableCell13.StylePriority.UseFont = false;
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText5
            // 
            this.xrTableCellLegendText5.Borders = BorderSide.All;
            this.xrTableCellLegendText5.StylePriority.UseBorders = false;
            this.xrTableCellLegendText5.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText5.StylePriority.UseFont = false;
            this.xrTableCellLegendText5.Name = "xrTableCellLegendText5";
            this.xrTableCellLegendText5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText5.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText5.Weight = 0.08378870673952642D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Borders = BorderSide.All;
            this.xrTableCell14.StylePriority.UseBorders = false;
            this.xrTableCell14.Font = new DXFont("Arial", 8F);
            this.xrTableCell14.StylePriority.UseFont = false;
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText6
            // 
            this.xrTableCellLegendText6.Borders = BorderSide.All;
            this.xrTableCellLegendText6.StylePriority.UseBorders = false;
            this.xrTableCellLegendText6.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText6.StylePriority.UseFont = false;
            this.xrTableCellLegendText6.Name = "xrTableCellLegendText6";
            this.xrTableCellLegendText6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText6.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText6.Weight = 0.08378870673952642D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.Borders = BorderSide.All;
            this.xrTableCell15.StylePriority.UseBorders = false;
            this.xrTableCell15.Font = new DXFont("Arial", 8F);
            this.xrTableCell15.StylePriority.UseFont = false;
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText7
            // 
            this.xrTableCellLegendText7.Borders = BorderSide.All;
            this.xrTableCellLegendText7.StylePriority.UseBorders = false;
            this.xrTableCellLegendText7.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText7.StylePriority.UseFont = false;
            this.xrTableCellLegendText7.Name = "xrTableCellLegendText7";
            this.xrTableCellLegendText7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText7.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText7.Weight = 0.08378870673952642D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Borders = BorderSide.All;
            this.xrTableCell16.StylePriority.UseBorders = false;
            this.xrTableCell16.Font = new DXFont("Arial", 8F);
            this.xrTableCell16.StylePriority.UseFont = false;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText8
            // 
            this.xrTableCellLegendText8.Borders = BorderSide.All;
            this.xrTableCellLegendText8.StylePriority.UseBorders = false;
            this.xrTableCellLegendText8.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText8.StylePriority.UseFont = false;
            this.xrTableCellLegendText8.Name = "xrTableCellLegendText8";
            this.xrTableCellLegendText8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText8.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText8.Weight = 0.08378870673952642D;
            // 
            // xrTableCell17
            // 
            this.xrTableCell17.Borders = BorderSide.All;
            this.xrTableCell17.StylePriority.UseBorders = false;
            this.xrTableCell17.Font = new DXFont("Arial", 8F);
            this.xrTableCell17.StylePriority.UseFont = false;
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell17.StylePriority.UseTextAlignment = false;
            this.xrTableCell17.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendText9
            // 
            this.xrTableCellLegendText9.Borders = BorderSide.All;
            this.xrTableCellLegendText9.StylePriority.UseBorders = false;
            this.xrTableCellLegendText9.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendText9.StylePriority.UseFont = false;
            this.xrTableCellLegendText9.Name = "xrTableCellLegendText9";
            this.xrTableCellLegendText9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendText9.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendText9.Weight = 0.08378870673952642D;
            // 
            // xrTableRowHoursLegend
            // 
            this.xrTableRowHoursLegend.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell48,
            this.xrTableCellLegendHours1,
            this.xrTableCell50,
            this.xrTableCellLegendHours2,
            this.xrTableCell52,
            this.xrTableCellLegendHours3,
            this.xrTableCell54,
            this.xrTableCellLegendHours4,
            this.xrTableCell56,
            this.xrTableCellLegendHours5,
            this.xrTableCell58,
            this.xrTableCellLegendHours6,
            this.xrTableCell60,
            this.xrTableCellLegendHours7,
            this.xrTableCell62,
            this.xrTableCellLegendHours8,
            this.xrTableCell64,
            this.xrTableCellLegendHours9});
            this.xrTableRowHoursLegend.Name = "xrTableRowHoursLegend";
            this.xrTableRowHoursLegend.Weight = 1D;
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
            this.xrTableCell48.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours1
            // 
            this.xrTableCellLegendHours1.Borders = BorderSide.All;
            this.xrTableCellLegendHours1.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours1.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours1.StylePriority.UseFont = false;
            this.xrTableCellLegendHours1.Name = "xrTableCellLegendHours1";
            this.xrTableCellLegendHours1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours1.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours1.Weight = 0.08378870673952642D;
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
            this.xrTableCell50.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours2
            // 
            this.xrTableCellLegendHours2.Borders = BorderSide.All;
            this.xrTableCellLegendHours2.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours2.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours2.StylePriority.UseFont = false;
            this.xrTableCellLegendHours2.Name = "xrTableCellLegendHours2";
            this.xrTableCellLegendHours2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours2.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours2.Weight = 0.08378870673952642D;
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
            this.xrTableCell52.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours3
            // 
            this.xrTableCellLegendHours3.Borders = BorderSide.All;
            this.xrTableCellLegendHours3.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours3.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours3.StylePriority.UseFont = false;
            this.xrTableCellLegendHours3.Name = "xrTableCellLegendHours3";
            this.xrTableCellLegendHours3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours3.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours3.Weight = 0.08378870673952642D;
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
            this.xrTableCell54.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours4
            // 
            this.xrTableCellLegendHours4.Borders = BorderSide.All;
            this.xrTableCellLegendHours4.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours4.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours4.StylePriority.UseFont = false;
            this.xrTableCellLegendHours4.Name = "xrTableCellLegendHours4";
            this.xrTableCellLegendHours4.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours4.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours4.Weight = 0.08378870673952642D;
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
            this.xrTableCell56.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours5
            // 
            this.xrTableCellLegendHours5.Borders = BorderSide.All;
            this.xrTableCellLegendHours5.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours5.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours5.StylePriority.UseFont = false;
            this.xrTableCellLegendHours5.Name = "xrTableCellLegendHours5";
            this.xrTableCellLegendHours5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours5.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours5.Weight = 0.08378870673952642D;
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
            this.xrTableCell58.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours6
            // 
            this.xrTableCellLegendHours6.Borders = BorderSide.All;
            this.xrTableCellLegendHours6.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours6.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours6.StylePriority.UseFont = false;
            this.xrTableCellLegendHours6.Name = "xrTableCellLegendHours6";
            this.xrTableCellLegendHours6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours6.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours6.Weight = 0.08378870673952642D;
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
            this.xrTableCell60.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours7
            // 
            this.xrTableCellLegendHours7.Borders = BorderSide.All;
            this.xrTableCellLegendHours7.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours7.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours7.StylePriority.UseFont = false;
            this.xrTableCellLegendHours7.Name = "xrTableCellLegendHours7";
            this.xrTableCellLegendHours7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours7.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours7.Weight = 0.08378870673952642D;
            // 
            // xrTableCell62
            // 
            this.xrTableCell62.Borders = BorderSide.All;
            this.xrTableCell62.StylePriority.UseBorders = false;
            this.xrTableCell62.Font = new DXFont("Arial", 8F);
            this.xrTableCell62.StylePriority.UseFont = false;
            this.xrTableCell62.Name = "xrTableCell62";
            this.xrTableCell62.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell62.StylePriority.UseTextAlignment = false;
            this.xrTableCell62.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours8
            // 
            this.xrTableCellLegendHours8.Borders = BorderSide.All;
            this.xrTableCellLegendHours8.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours8.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours8.StylePriority.UseFont = false;
            this.xrTableCellLegendHours8.Name = "xrTableCellLegendHours8";
            this.xrTableCellLegendHours8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours8.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours8.Weight = 0.08378870673952642D;
            // 
            // xrTableCell64
            // 
            this.xrTableCell64.Borders = BorderSide.All;
            this.xrTableCell64.StylePriority.UseBorders = false;
            this.xrTableCell64.Font = new DXFont("Arial", 8F);
            this.xrTableCell64.StylePriority.UseFont = false;
            this.xrTableCell64.Name = "xrTableCell64";
            this.xrTableCell64.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell64.StylePriority.UseTextAlignment = false;
            this.xrTableCell64.Weight = 0.0273224043715847D;
            // 
            // xrTableCellLegendHours9
            // 
            this.xrTableCellLegendHours9.Borders = BorderSide.All;
            this.xrTableCellLegendHours9.StylePriority.UseBorders = false;
            this.xrTableCellLegendHours9.Font = new DXFont("Arial", 8F);
            this.xrTableCellLegendHours9.StylePriority.UseFont = false;
            this.xrTableCellLegendHours9.Name = "xrTableCellLegendHours9";
            this.xrTableCellLegendHours9.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellLegendHours9.StylePriority.UseTextAlignment = false;
            this.xrTableCellLegendHours9.Weight = 0.08378870673952642D;
            // 
            // xrTableRowReasons1
            // 
            this.xrTableRowReasons1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell18,
            this.xrTableCell19,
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
            this.xrTableCell35});
            this.xrTableRowReasons1.Name = "xrTableRowReasons1";
            this.xrTableRowReasons1.Weight = 1D;
            // 
            // xrTableCell18
            // 
            this.xrTableCell18.Borders = BorderSide.All;
            this.xrTableCell18.StylePriority.UseBorders = false;
            this.xrTableCell18.Font = new DXFont("Arial", 8F);
            this.xrTableCell18.StylePriority.UseFont = false;
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell18.StylePriority.UseTextAlignment = false;
            this.xrTableCell18.Weight = 0.0273224043715847D;
            // 
            // xrTableCell19
            // 
            this.xrTableCell19.Borders = BorderSide.All;
            this.xrTableCell19.StylePriority.UseBorders = false;
            this.xrTableCell19.Font = new DXFont("Arial", 8F);
            this.xrTableCell19.StylePriority.UseFont = false;
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell19.StylePriority.UseTextAlignment = false;
            this.xrTableCell19.Weight = 0.08378870673952642D;
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Borders = BorderSide.All;
            this.xrTableCell20.StylePriority.UseBorders = false;
            this.xrTableCell20.Font = new DXFont("Arial", 8F);
            this.xrTableCell20.StylePriority.UseFont = false;
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell20.StylePriority.UseTextAlignment = false;
            this.xrTableCell20.Weight = 0.0273224043715847D;
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.Borders = BorderSide.All;
            this.xrTableCell21.StylePriority.UseBorders = false;
            this.xrTableCell21.Font = new DXFont("Arial", 8F);
            this.xrTableCell21.StylePriority.UseFont = false;
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell21.StylePriority.UseTextAlignment = false;
            this.xrTableCell21.Weight = 0.08378870673952642D;
            // 
            // xrTableCell22
            // 
            this.xrTableCell22.Borders = BorderSide.All;
            this.xrTableCell22.StylePriority.UseBorders = false;
            this.xrTableCell22.Font = new DXFont("Arial", 8F);
            this.xrTableCell22.StylePriority.UseFont = false;
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell22.StylePriority.UseTextAlignment = false;
            this.xrTableCell22.Weight = 0.0273224043715847D;
            // 
            // xrTableCell23
            // 
            this.xrTableCell23.Borders = BorderSide.All;
            this.xrTableCell23.StylePriority.UseBorders = false;
            this.xrTableCell23.Font = new DXFont("Arial", 8F);
            this.xrTableCell23.StylePriority.UseFont = false;
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell23.StylePriority.UseTextAlignment = false;
            this.xrTableCell23.Weight = 0.08378870673952642D;
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.Borders = BorderSide.All;
            this.xrTableCell24.StylePriority.UseBorders = false;
            this.xrTableCell24.Font = new DXFont("Arial", 8F);
            this.xrTableCell24.StylePriority.UseFont = false;
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell24.StylePriority.UseTextAlignment = false;
            this.xrTableCell24.Weight = 0.0273224043715847D;
            // 
            // xrTableCell25
            // 
            this.xrTableCell25.Borders = BorderSide.All;
            this.xrTableCell25.StylePriority.UseBorders = false;
            this.xrTableCell25.Font = new DXFont("Arial", 8F);
            this.xrTableCell25.StylePriority.UseFont = false;
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell25.StylePriority.UseTextAlignment = false;
            this.xrTableCell25.Weight = 0.08378870673952642D;
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.Borders = BorderSide.All;
            this.xrTableCell26.StylePriority.UseBorders = false;
            this.xrTableCell26.Font = new DXFont("Arial", 8F);
            this.xrTableCell26.StylePriority.UseFont = false;
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            this.xrTableCell26.Weight = 0.0273224043715847D;
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.Borders = BorderSide.All;
            this.xrTableCell27.StylePriority.UseBorders = false;
            this.xrTableCell27.Font = new DXFont("Arial", 8F);
            this.xrTableCell27.StylePriority.UseFont = false;
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell27.StylePriority.UseTextAlignment = false;
            this.xrTableCell27.Weight = 0.08378870673952642D;
            // 
            // xrTableCell28
            // 
            this.xrTableCell28.Borders = BorderSide.All;
            this.xrTableCell28.StylePriority.UseBorders = false;
            this.xrTableCell28.Font = new DXFont("Arial", 8F);
            this.xrTableCell28.StylePriority.UseFont = false;
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell28.StylePriority.UseTextAlignment = false;
            this.xrTableCell28.Weight = 0.0273224043715847D;
            // 
            // xrTableCell29
            // 
            this.xrTableCell29.Borders = BorderSide.All;
            this.xrTableCell29.StylePriority.UseBorders = false;
            this.xrTableCell29.Font = new DXFont("Arial", 8F);
            this.xrTableCell29.StylePriority.UseFont = false;
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell29.StylePriority.UseTextAlignment = false;
            this.xrTableCell29.Weight = 0.08378870673952642D;
            // 
            // xrTableCell30
            // 
            this.xrTableCell30.Borders = BorderSide.All;
            this.xrTableCell30.StylePriority.UseBorders = false;
            this.xrTableCell30.Font = new DXFont("Arial", 8F);
            this.xrTableCell30.StylePriority.UseFont = false;
            this.xrTableCell30.Name = "xrTableCell30";
            this.xrTableCell30.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell30.StylePriority.UseTextAlignment = false;
            this.xrTableCell30.Weight = 0.0273224043715847D;
            // 
            // xrTableCell31
            // 
            this.xrTableCell31.Borders = BorderSide.All;
            this.xrTableCell31.StylePriority.UseBorders = false;
            this.xrTableCell31.Font = new DXFont("Arial", 8F);
            this.xrTableCell31.StylePriority.UseFont = false;
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell31.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell31.StylePriority.UseTextAlignment = false;
            this.xrTableCell31.Weight = 0.08378870673952642D;
            // 
            // xrTableCell32
            // 
            this.xrTableCell32.Borders = BorderSide.All;
            this.xrTableCell32.StylePriority.UseBorders = false;
            this.xrTableCell32.Font = new DXFont("Arial", 8F);
            this.xrTableCell32.StylePriority.UseFont = false;
            this.xrTableCell32.Name = "xrTableCell32";
            this.xrTableCell32.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell32.StylePriority.UseTextAlignment = false;
            this.xrTableCell32.Weight = 0.0273224043715847D;
            // 
            // xrTableCell33
            // 
            this.xrTableCell33.Borders = BorderSide.All;
            this.xrTableCell33.StylePriority.UseBorders = false;
            this.xrTableCell33.Font = new DXFont("Arial", 8F);
            this.xrTableCell33.StylePriority.UseFont = false;
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell33.StylePriority.UseTextAlignment = false;
            this.xrTableCell33.Weight = 0.08378870673952642D;
            // 
            // xrTableCell34
            // 
            this.xrTableCell34.Borders = BorderSide.All;
            this.xrTableCell34.StylePriority.UseBorders = false;
            this.xrTableCell34.Font = new DXFont("Arial", 8F);
            this.xrTableCell34.StylePriority.UseFont = false;
            this.xrTableCell34.Name = "xrTableCell34";
            this.xrTableCell34.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell34.StylePriority.UseTextAlignment = false;
            this.xrTableCell34.Weight = 0.0273224043715847D;
            // 
            // xrTableCell35
            // 
            this.xrTableCell35.Borders = BorderSide.All;
            this.xrTableCell35.StylePriority.UseBorders = false;
            this.xrTableCell35.Font = new DXFont("Arial", 8F);
            this.xrTableCell35.StylePriority.UseFont = false;
            this.xrTableCell35.Name = "xrTableCell35";
            this.xrTableCell35.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell35.StylePriority.UseTextAlignment = false;
            this.xrTableCell35.Weight = 0.08378870673952642D;
            // 
            // xrTableRowReasons2
            // 
            this.xrTableRowReasons2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell36,
            this.xrTableCell37,
            this.xrTableCell38,
            this.xrTableCell39,
            this.xrTableCell40,
            this.xrTableCell41,
            this.xrTableCell42,
            this.xrTableCell43,
            this.xrTableCell44,
            this.xrTableCell45,
            this.xrTableCell46,
            this.xrTableCell47,
            this.xrTableCell49,
            this.xrTableCell51,
            this.xrTableCell53,
            this.xrTableCell55,
            this.xrTableCell57,
            this.xrTableCell59});
            this.xrTableRowReasons2.Name = "xrTableRowReasons2";
            this.xrTableRowReasons2.Weight = 1D;
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.Borders = BorderSide.All;
            this.xrTableCell36.StylePriority.UseBorders = false;
            this.xrTableCell36.Font = new DXFont("Arial", 8F);
            this.xrTableCell36.StylePriority.UseFont = false;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell36.StylePriority.UseTextAlignment = false;
            this.xrTableCell36.Weight = 0.0273224043715847D;
            // 
            // xrTableCell37
            // 
            this.xrTableCell37.Borders = BorderSide.All;
            this.xrTableCell37.StylePriority.UseBorders = false;
            this.xrTableCell37.Font = new DXFont("Arial", 8F);
            this.xrTableCell37.StylePriority.UseFont = false;
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell37.StylePriority.UseTextAlignment = false;
            this.xrTableCell37.Weight = 0.08378870673952642D;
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
            this.xrTableCell38.Weight = 0.0273224043715847D;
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
            this.xrTableCell39.Weight = 0.08378870673952642D;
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
            this.xrTableCell40.Weight = 0.0273224043715847D;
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
            this.xrTableCell41.Weight = 0.08378870673952642D;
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
            this.xrTableCell42.Weight = 0.0273224043715847D;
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
            this.xrTableCell43.Weight = 0.08378870673952642D;
            // 
            // xrTableCell44
            // 
            this.xrTableCell44.Borders = BorderSide.All;
            this.xrTableCell44.StylePriority.UseBorders = false;
            this.xrTableCell44.Font = new DXFont("Arial", 8F);
            this.xrTableCell44.StylePriority.UseFont = false;
            this.xrTableCell44.Name = "xrTableCell44";
            this.xrTableCell44.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell44.StylePriority.UseTextAlignment = false;
            this.xrTableCell44.Weight = 0.0273224043715847D;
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
            this.xrTableCell45.Weight = 0.08378870673952642D;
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
            this.xrTableCell46.Weight = 0.0273224043715847D;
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
            this.xrTableCell47.Weight = 0.08378870673952642D;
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
            this.xrTableCell49.Weight = 0.0273224043715847D;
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
            this.xrTableCell51.Weight = 0.08378870673952642D;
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
            this.xrTableCell53.Weight = 0.0273224043715847D;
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
            this.xrTableCell55.Weight = 0.08378870673952642D;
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
            this.xrTableCell57.Weight = 0.0273224043715847D;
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
            this.xrTableCell59.Weight = 0.08378870673952642D;
            // 
            // xrTableLegendFHA
            // 
            this.xrTableLegendFHA.LocationFloat = new PointFloat(0F, 5F);
            this.xrTableLegendFHA.Name = "xrTableLegendFHA";
            this.xrTableLegendFHA.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableLegendFHA.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.xrTableLegendFHA.SizeF = new System.Drawing.SizeF(650F, 20F);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell66,
            this.xrTableCell7,
            this.xrTableCell67,
            this.xrTableCell8,
            this.xrTableCell73,
            this.xrTableCell72,
            this.xrTableCell68});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Borders = BorderSide.All;
            this.xrTableCell5.StylePriority.UseBorders = false;
            this.xrTableCell5.Font = new DXFont("Arial", 8F);
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Weight = 0.13846153846153847D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Borders = BorderSide.All;
            this.xrTableCell6.StylePriority.UseBorders = false;
            this.xrTableCell6.Font = new DXFont("Arial", 8F);
            this.xrTableCell6.StylePriority.UseFont = false;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Weight = 0.03076923076923077D;
            // 
            // xrTableCell66
            // 
            this.xrTableCell66.Borders = BorderSide.All;
            this.xrTableCell66.StylePriority.UseBorders = false;
            this.xrTableCell66.Font = new DXFont("Arial", 8F);
            this.xrTableCell66.StylePriority.UseFont = false;
            this.xrTableCell66.Name = "xrTableCell66";
            this.xrTableCell66.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell66.StylePriority.UseTextAlignment = false;
            this.xrTableCell66.Weight = 0.18461538461538463D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Borders = BorderSide.All;
            this.xrTableCell7.StylePriority.UseBorders = false;
            this.xrTableCell7.Font = new DXFont("Arial", 8F);
            this.xrTableCell7.StylePriority.UseFont = false;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Weight = 0.03076923076923077D;
            // 
            // xrTableCell67
            // 
            this.xrTableCell67.Borders = BorderSide.All;
            this.xrTableCell67.StylePriority.UseBorders = false;
            this.xrTableCell67.Font = new DXFont("Arial", 8F);
            this.xrTableCell67.StylePriority.UseFont = false;
            this.xrTableCell67.Name = "xrTableCell67";
            this.xrTableCell67.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell67.StylePriority.UseTextAlignment = false;
            this.xrTableCell67.Weight = 0.18461538461538463D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Borders = BorderSide.All;
            this.xrTableCell8.StylePriority.UseBorders = false;
            this.xrTableCell8.Font = new DXFont("Arial", 8F);
            this.xrTableCell8.StylePriority.UseFont = false;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.Weight = 0.03076923076923077D;
            // 
            // xrTableCell73
            // 
            this.xrTableCell73.Borders = BorderSide.All;
            this.xrTableCell73.StylePriority.UseBorders = false;
            this.xrTableCell73.Font = new DXFont("Arial", 8F);
            this.xrTableCell73.StylePriority.UseFont = false;
            this.xrTableCell73.Name = "xrTableCell73";
            this.xrTableCell73.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell73.StylePriority.UseTextAlignment = false;
            this.xrTableCell73.Weight = 0.18461538461538463D;
            // 
            // xrTableCell72
            // 
            this.xrTableCell72.Borders = BorderSide.All;
            this.xrTableCell72.StylePriority.UseBorders = false;
            this.xrTableCell72.Font = new DXFont("Arial", 8F);
            this.xrTableCell72.StylePriority.UseFont = false;
            this.xrTableCell72.Name = "xrTableCell72";
            this.xrTableCell72.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell72.StylePriority.UseTextAlignment = false;
            this.xrTableCell72.Weight = 0.03076923076923077D;
            // 
            // xrTableCell68
            // 
            this.xrTableCell68.Borders = BorderSide.All;
            this.xrTableCell68.StylePriority.UseBorders = false;
            this.xrTableCell68.Font = new DXFont("Arial", 8F);
            this.xrTableCell68.StylePriority.UseFont = false;
            this.xrTableCell68.Name = "xrTableCell68";
            this.xrTableCell68.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell68.StylePriority.UseTextAlignment = false;
            this.xrTableCell68.Weight = 0.18461538461538463D;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrTableLegendFHA,
            this.xrTableLegend});
            this.GroupFooter1.HeightF = 105F;
            this.GroupFooter1.Name = "GroupFooter1";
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
            // xrLine2
            // 
            this.xrLine2.LocationFloat = new PointFloat(543F, 8F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(33F, 23F);
            // 
            // xrLabel5
            // 
            this.xrLabel5.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.LocationFloat = new PointFloat(576F, 8F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(89F, 23F);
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
            this.xrLine2,
            this.xrLabel5,
            this.xrLabelUsername,
            this.xrPageInfo});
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
            // EmployeesMonthlySchedulesWithDayOffVacationsXtraReport
            // 
            this.Bands.AddRange(new Band[] {
            this.TopMargin,
            this.PageHeader,
            this.GroupHeader1,
            this.Detail,
            this.GroupFooter1,
            this.PageFooter,
            this.BottomMargin});
            this.Landscape = true;
            this.Margins = new DXMargins(40F, 30F, 20F, 0F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DXPaperKind.A4;
            this.Version = "24.2";
            this.DataSourceRowChanged += new DataSourceRowEventHandler(this.EmployeesMonthlySchedulesWithDayOffVacationsXtraReport_DataSourceRowChanged);
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.xrControlStyle1});
            this.xrTableCell20.PrintOnPage += new PrintOnPageEventHandler(this.xrTableCell20_PrintOnPage);
            this.xrTableCell21.PrintOnPage += new PrintOnPageEventHandler(this.xrTableCell21_PrintOnPage);
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableLegendFHA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
