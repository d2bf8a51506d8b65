using System.Drawing;
using DevExpress.XtraReports.UI;
using track.infrastructure.logging;
using System;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesExtraHoursXtraReport : XtraReport
    {
        /// <summary>
        /// Header and detail tables share column order and weights, so change both together.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeesExtraHoursXtraReport));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellNumber = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayValue31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellTotalJustAbsences = new DevExpress.XtraReports.UI.XRTableCell();

            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrTableFixed = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell205 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell72 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDay31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell199 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell74 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell75 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDayWeek31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell76 = new DevExpress.XtraReports.UI.XRTableCell();

            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabelMonth = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelYear = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabel_report = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLabelUsername = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel_DateHour = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableFixed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable1 });
            this.Detail.HeightF = 67.375F;
            this.Detail.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            this.xrTable1.BackColor = System.Drawing.Color.Transparent;
            this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable1.Font = new Font("Arial", 9.75f);
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow2 });
            this.xrTable1.SizeF = new System.Drawing.SizeF(1137F, 67.375F);
            this.xrTable1.StylePriority.UseFont = false;
            this.xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableRow2
            //
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { 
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
            this.xrTableCellTotalJustAbsences
            });
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableRow2.Weight = 1;

            // 
            // xrTableCellNumber
            //
            this.xrTableCellNumber.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellNumber.Font = new Font("Arial", 8F);
            this.xrTableCellNumber.Name = "xrTableCellNumber";
            this.xrTableCellNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellNumber.StylePriority.UseFont = false;
            this.xrTableCellNumber.Text = "[number]";
            this.xrTableCellNumber.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellNumber.Weight = 0.039577849697882972D;
            // 
            // xrTableCellName
            //
            this.xrTableCellName.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellName.Font = new Font("Arial", 8F);
            this.xrTableCellName.Name = "xrTableCellName";
            this.xrTableCellName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.xrTableCellName.StylePriority.UseFont = false;
            this.xrTableCellName.StylePriority.UsePadding = false;
            this.xrTableCellName.StylePriority.UseTextAlignment = false;
            this.xrTableCellName.Text = "[name]";
            this.xrTableCellName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCellName.Weight = 0.10554092175820269D;
            // 
            // xrTableCellDayValue1
            //
            this.xrTableCellDayValue1.Angle = 90F;
            this.xrTableCellDayValue1.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue1.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue1.Name = "xrTableCellDayValue1";
            this.xrTableCellDayValue1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue1.StylePriority.UseBorders = false;
            this.xrTableCellDayValue1.StylePriority.UseFont = false;
            this.xrTableCellDayValue1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue1.Weight = 0.024626214848270586D;
            this.xrTableCellDayValue1.WordWrap = false;
            // 
            // xrTableCellDayValue2
            //
            this.xrTableCellDayValue2.Angle = 90F;
            this.xrTableCellDayValue2.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue2.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue2.Name = "xrTableCellDayValue2";
            this.xrTableCellDayValue2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue2.StylePriority.UseBorders = false;
            this.xrTableCellDayValue2.StylePriority.UseFont = false;
            this.xrTableCellDayValue2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue2.Weight = 0.024626188007826712D;
            this.xrTableCellDayValue2.WordWrap = false;
            // 
            // xrTableCellDayValue3
            //
            this.xrTableCellDayValue3.Angle = 90F;
            this.xrTableCellDayValue3.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue3.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue3.Name = "xrTableCellDayValue3";
            this.xrTableCellDayValue3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue3.StylePriority.UseBorders = false;
            this.xrTableCellDayValue3.StylePriority.UseFont = false;
            this.xrTableCellDayValue3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue3.Weight = 0.024626226590964764D;
            this.xrTableCellDayValue3.WordWrap = false;
            // 
            // xrTableCellDayValue4
            //
            this.xrTableCellDayValue4.Angle = 90F;
            this.xrTableCellDayValue4.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue4.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue4.Name = "xrTableCellDayValue4";
            this.xrTableCellDayValue4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue4.StylePriority.UseBorders = false;
            this.xrTableCellDayValue4.StylePriority.UseFont = false;
            this.xrTableCellDayValue4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue4.Weight = 0.024626228268492513D;
            this.xrTableCellDayValue4.WordWrap = false;
            // 
            // xrTableCellDayValue5
            //
            this.xrTableCellDayValue5.Angle = 90F;
            this.xrTableCellDayValue5.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue5.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue5.Name = "xrTableCellDayValue5";
            this.xrTableCellDayValue5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue5.StylePriority.UseBorders = false;
            this.xrTableCellDayValue5.StylePriority.UseFont = false;
            this.xrTableCellDayValue5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue5.Weight = 0.024626214848270565D;
            this.xrTableCellDayValue5.WordWrap = false;
            // 
            // xrTableCellDayValue6
            //
            this.xrTableCellDayValue6.Angle = 90F;
            this.xrTableCellDayValue6.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue6.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue6.Name = "xrTableCellDayValue6";
            this.xrTableCellDayValue6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue6.StylePriority.UseBorders = false;
            this.xrTableCellDayValue6.StylePriority.UseFont = false;
            this.xrTableCellDayValue6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue6.Weight = 0.024626241688714447D;
            this.xrTableCellDayValue6.WordWrap = false;
            // 
            // xrTableCellDayValue7
            //
            this.xrTableCellDayValue7.Angle = 90F;
            this.xrTableCellDayValue7.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue7.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue7.Name = "xrTableCellDayValue7";
            this.xrTableCellDayValue7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue7.StylePriority.UseBorders = false;
            this.xrTableCellDayValue7.StylePriority.UseFont = false;
            this.xrTableCellDayValue7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue7.Weight = 0.02462618800782671D;
            this.xrTableCellDayValue7.WordWrap = false;
            // 
            // xrTableCellDayValue8
            //
            this.xrTableCellDayValue8.Angle = 90F;
            this.xrTableCellDayValue8.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue8.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue8.Name = "xrTableCellDayValue8";
            this.xrTableCellDayValue8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue8.StylePriority.UseBorders = false;
            this.xrTableCellDayValue8.StylePriority.UseFont = false;
            this.xrTableCellDayValue8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue8.Weight = 0.024626213170742834D;
            this.xrTableCellDayValue8.WordWrap = false;
            // 
            // xrTableCellDayValue9
            //
            this.xrTableCellDayValue9.Angle = 90F;
            this.xrTableCellDayValue9.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue9.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue9.Name = "xrTableCellDayValue9";
            this.xrTableCellDayValue9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue9.StylePriority.UseBorders = false;
            this.xrTableCellDayValue9.StylePriority.UseFont = false;
            this.xrTableCellDayValue9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue9.Weight = 0.024626213170742837D;
            this.xrTableCellDayValue9.WordWrap = false;
            // 
            // xrTableCellDayValue10
            //
            this.xrTableCellDayValue10.Angle = 90F;
            this.xrTableCellDayValue10.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue10.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue10.Name = "xrTableCellDayValue10";
            this.xrTableCellDayValue10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue10.StylePriority.UseBorders = false;
            this.xrTableCellDayValue10.StylePriority.UseFont = false;
            this.xrTableCellDayValue10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue10.Weight = 0.02462621317074284D;
            this.xrTableCellDayValue10.WordWrap = false;
            // 
            // xrTableCellDayValue11
            //
            this.xrTableCellDayValue11.Angle = 90F;
            this.xrTableCellDayValue11.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue11.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue11.Name = "xrTableCellDayValue11";
            this.xrTableCellDayValue11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue11.StylePriority.UseBorders = false;
            this.xrTableCellDayValue11.StylePriority.UseFont = false;
            this.xrTableCellDayValue11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue11.Weight = 0.02462618633029897D;
            this.xrTableCellDayValue11.WordWrap = false;
            // 
            // xrTableCellDayValue12
            //
            this.xrTableCellDayValue12.Angle = 90F;
            this.xrTableCellDayValue12.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue12.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue12.Name = "xrTableCellDayValue12";
            this.xrTableCellDayValue12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue12.StylePriority.UseBorders = false;
            this.xrTableCellDayValue12.StylePriority.UseFont = false;
            this.xrTableCellDayValue12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue12.Weight = 0.024626213170742837D;
            this.xrTableCellDayValue12.WordWrap = false;
            // 
            // xrTableCellDayValue13
            //
            this.xrTableCellDayValue13.Angle = 90F;
            this.xrTableCellDayValue13.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue13.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue13.Name = "xrTableCellDayValue13";
            this.xrTableCellDayValue13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue13.StylePriority.UseBorders = false;
            this.xrTableCellDayValue13.StylePriority.UseFont = false;
            this.xrTableCellDayValue13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue13.Weight = 0.0246262400111867D;
            this.xrTableCellDayValue13.WordWrap = false;
            // 
            // xrTableCellDayValue14
            //
            this.xrTableCellDayValue14.Angle = 90F;
            this.xrTableCellDayValue14.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue14.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue14.Name = "xrTableCellDayValue14";
            this.xrTableCellDayValue14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue14.StylePriority.UseBorders = false;
            this.xrTableCellDayValue14.StylePriority.UseFont = false;
            this.xrTableCellDayValue14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue14.Weight = 0.024626268529158314D;
            this.xrTableCellDayValue14.WordWrap = false;
            // 
            // xrTableCellDayValue15
            //
            this.xrTableCellDayValue15.Angle = 90F;
            this.xrTableCellDayValue15.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue15.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue15.Name = "xrTableCellDayValue15";
            this.xrTableCellDayValue15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue15.StylePriority.UseBorders = false;
            this.xrTableCellDayValue15.StylePriority.UseFont = false;
            this.xrTableCellDayValue15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue15.Weight = 0.024626214848270576D;
            this.xrTableCellDayValue15.WordWrap = false;
            // 
            // xrTableCellDayValue16
            //
            this.xrTableCellDayValue16.Angle = 90F;
            this.xrTableCellDayValue16.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue16.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue16.Name = "xrTableCellDayValue16";
            this.xrTableCellDayValue16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue16.StylePriority.UseBorders = false;
            this.xrTableCellDayValue16.StylePriority.UseFont = false;
            this.xrTableCellDayValue16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue16.Weight = 0.02462616116738284D;
            this.xrTableCellDayValue16.WordWrap = false;
            // 
            // xrTableCellDayValue17
            //
            this.xrTableCellDayValue17.Angle = 90F;
            this.xrTableCellDayValue17.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue17.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue17.Name = "xrTableCellDayValue17";
            this.xrTableCellDayValue17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue17.StylePriority.UseBorders = false;
            this.xrTableCellDayValue17.StylePriority.UseFont = false;
            this.xrTableCellDayValue17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue17.Weight = 0.024626214848270576D;
            this.xrTableCellDayValue17.WordWrap = false;
            // 
            // xrTableCellDayValue18
            //
            this.xrTableCellDayValue18.Angle = 90F;
            this.xrTableCellDayValue18.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue18.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue18.Name = "xrTableCellDayValue18";
            this.xrTableCellDayValue18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue18.StylePriority.UseBorders = false;
            this.xrTableCellDayValue18.StylePriority.UseFont = false;
            this.xrTableCellDayValue18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue18.Weight = 0.024626214848270576D;
            this.xrTableCellDayValue18.WordWrap = false;
            // 
            // xrTableCellDayValue19
            //
            this.xrTableCellDayValue19.Angle = 90F;
            this.xrTableCellDayValue19.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue19.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue19.Name = "xrTableCellDayValue19";
            this.xrTableCellDayValue19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue19.StylePriority.UseBorders = false;
            this.xrTableCellDayValue19.StylePriority.UseFont = false;
            this.xrTableCellDayValue19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue19.Weight = 0.024626214848270576D;
            this.xrTableCellDayValue19.WordWrap = false;
            // 
            // xrTableCellDayValue20
            //
            this.xrTableCellDayValue20.Angle = 90F;
            this.xrTableCellDayValue20.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue20.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue20.Name = "xrTableCellDayValue20";
            this.xrTableCellDayValue20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue20.StylePriority.UseBorders = false;
            this.xrTableCellDayValue20.StylePriority.UseFont = false;
            this.xrTableCellDayValue20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue20.Weight = 0.024626229946020244D;
            this.xrTableCellDayValue20.WordWrap = false;
            // 
            // xrTableCellDayValue21
            //
            this.xrTableCellDayValue21.Angle = 90F;
            this.xrTableCellDayValue21.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue21.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue21.Name = "xrTableCellDayValue21";
            this.xrTableCellDayValue21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue21.StylePriority.UseBorders = false;
            this.xrTableCellDayValue21.StylePriority.UseFont = false;
            this.xrTableCellDayValue21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue21.Weight = 0.0246261594898551D;
            this.xrTableCellDayValue21.WordWrap = false;
            // 
            // xrTableCellDayValue22
            //
            this.xrTableCellDayValue22.Angle = 90F;
            this.xrTableCellDayValue22.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue22.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue22.Name = "xrTableCellDayValue22";
            this.xrTableCellDayValue22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue22.StylePriority.UseBorders = false;
            this.xrTableCellDayValue22.StylePriority.UseFont = false;
            this.xrTableCellDayValue22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue22.Weight = 0.024626213170742834D;
            this.xrTableCellDayValue22.WordWrap = false;
            // 
            // xrTableCellDayValue23
            //
            this.xrTableCellDayValue23.Angle = 90F;
            this.xrTableCellDayValue23.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue23.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue23.Name = "xrTableCellDayValue23";
            this.xrTableCellDayValue23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue23.StylePriority.UseBorders = false;
            this.xrTableCellDayValue23.StylePriority.UseFont = false;
            this.xrTableCellDayValue23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue23.Weight = 0.024626159489855096D;
            this.xrTableCellDayValue23.WordWrap = false;
            // 
            // xrTableCellDayValue24
            //
            this.xrTableCellDayValue24.Angle = 90F;
            this.xrTableCellDayValue24.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue24.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue24.Name = "xrTableCellDayValue24";
            this.xrTableCellDayValue24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue24.StylePriority.UseBorders = false;
            this.xrTableCellDayValue24.StylePriority.UseFont = false;
            this.xrTableCellDayValue24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue24.Weight = 0.02462621652579832D;
            this.xrTableCellDayValue24.WordWrap = false;
            // 
            // xrTableCellDayValue25
            //
            this.xrTableCellDayValue25.Angle = 90F;
            this.xrTableCellDayValue25.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue25.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue25.Name = "xrTableCellDayValue25";
            this.xrTableCellDayValue25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue25.StylePriority.UseBorders = false;
            this.xrTableCellDayValue25.StylePriority.UseFont = false;
            this.xrTableCellDayValue25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue25.Weight = 0.024626109164022844D;
            this.xrTableCellDayValue25.WordWrap = false;
            // 
            // xrTableCellDayValue26
            //
            this.xrTableCellDayValue26.Angle = 90F;
            this.xrTableCellDayValue26.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue26.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue26.Name = "xrTableCellDayValue26";
            this.xrTableCellDayValue26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue26.StylePriority.UseBorders = false;
            this.xrTableCellDayValue26.StylePriority.UseFont = false;
            this.xrTableCellDayValue26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue26.Weight = 0.024626323887573777D;
            this.xrTableCellDayValue26.WordWrap = false;
            // 
            // xrTableCellDayValue27
            //
            this.xrTableCellDayValue27.Angle = 90F;
            this.xrTableCellDayValue27.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue27.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue27.Name = "xrTableCellDayValue27";
            this.xrTableCellDayValue27.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue27.StylePriority.UseBorders = false;
            this.xrTableCellDayValue27.StylePriority.UseFont = false;
            this.xrTableCellDayValue27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue27.Weight = 0.02462610916402285D;
            this.xrTableCellDayValue27.WordWrap = false;
            // 
            // xrTableCellDayValue28
            //
            this.xrTableCellDayValue28.Angle = 90F;
            this.xrTableCellDayValue28.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue28.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue28.Name = "xrTableCellDayValue28";
            this.xrTableCellDayValue28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue28.StylePriority.UseBorders = false;
            this.xrTableCellDayValue28.StylePriority.UseFont = false;
            this.xrTableCellDayValue28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue28.Weight = 0.02462621652579832D;
            this.xrTableCellDayValue28.WordWrap = false;
            // 
            // xrTableCellDayValue29
            //
            this.xrTableCellDayValue29.Angle = 90F;
            this.xrTableCellDayValue29.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue29.CanShrink = true;
            this.xrTableCellDayValue29.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue29.Name = "xrTableCellDayValue29";
            this.xrTableCellDayValue29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue29.StylePriority.UseBorders = false;
            this.xrTableCellDayValue29.StylePriority.UseFont = false;
            this.xrTableCellDayValue29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue29.Weight = 0.024626162844910572D;
            this.xrTableCellDayValue29.WordWrap = false;
            // 
            // xrTableCellDayValue30
            //
            this.xrTableCellDayValue30.Angle = 90F;
            this.xrTableCellDayValue30.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue30.CanShrink = true;
            this.xrTableCellDayValue30.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue30.Name = "xrTableCellDayValue30";
            this.xrTableCellDayValue30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue30.StylePriority.UseBorders = false;
            this.xrTableCellDayValue30.StylePriority.UseFont = false;
            this.xrTableCellDayValue30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue30.Weight = 0.024626216525798335D;
            this.xrTableCellDayValue30.WordWrap = false;
            // 
            // xrTableCellDayValue31
            //
            this.xrTableCellDayValue31.Angle = 90F;
            this.xrTableCellDayValue31.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDayValue31.CanShrink = true;
            this.xrTableCellDayValue31.Font = new Font("Arial", 8F);
            this.xrTableCellDayValue31.Name = "xrTableCellDayValue31";
            this.xrTableCellDayValue31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue31.StylePriority.UseBorders = false;
            this.xrTableCellDayValue31.StylePriority.UseFont = false;
            this.xrTableCellDayValue31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue31.Weight = 0.024626214848270572D;
            this.xrTableCellDayValue31.WordWrap = false;
            // 
            // xrTableCellTotalJustAbsences
            //
            this.xrTableCellTotalJustAbsences.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellTotalJustAbsences.Font = new Font("Arial", 8F);
            this.xrTableCellTotalJustAbsences.Name = "xrTableCellTotalJustAbsences";
            this.xrTableCellTotalJustAbsences.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellTotalJustAbsences.StylePriority.UseBorders = false;
            this.xrTableCellTotalJustAbsences.StylePriority.UseFont = false;
            this.xrTableCellTotalJustAbsences.Text = "[totalExtraHours]";
            this.xrTableCellTotalJustAbsences.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellTotalJustAbsences.Weight = 0.091468826586798697D;

            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTableFixed });
            this.PageHeader.HeightF = 62F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableFixed
            //
            this.xrTableFixed.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableFixed.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableFixed.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableFixed.Font = new Font("Arial", 9.75F);
            this.xrTableFixed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableFixed.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTableFixed.Name = "xrTableFixed";
            this.xrTableFixed.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableFixed.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow6, this.xrTableRow7 });
            this.xrTableFixed.SizeF = new System.Drawing.SizeF(1137F, 62F);
            this.xrTableFixed.StylePriority.UseBackColor = false;
            this.xrTableFixed.StylePriority.UseBorderColor = false;
            this.xrTableFixed.StylePriority.UseFont = false;
            this.xrTableFixed.StylePriority.UseForeColor = false;
            this.xrTableFixed.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableRow6
            //
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell205,
            this.xrTableCell72,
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
            this.xrTableRow6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableRow6.Weight = 0.46774193548387094D;
            // 
            // xrTableCell205
            //
            this.xrTableCell205.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell205.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCell205.Name = "xrTableCell205";
            this.xrTableCell205.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell205.StylePriority.UseBorderColor = false;
            this.xrTableCell205.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableCell205.Weight = 0.039577846342827495D;
            // 
            // xrTableCell72
            //
            this.xrTableCell72.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell72.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell72.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCell72.Name = "xrTableCell72";
            this.xrTableCell72.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell72.StylePriority.UseBackColor = false;
            this.xrTableCell72.StylePriority.UseBorderColor = false;
            this.xrTableCell72.StylePriority.UseBorders = false;
            this.xrTableCell72.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableCell72.Weight = 0.10554092511325817D;
            // 
            // xrTableCellDay1
            //
            this.xrTableCellDay1.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay1.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay1.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay1.Name = "xrTableCellDay1";
            this.xrTableCellDay1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay1.StylePriority.UseBorderColor = false;
            this.xrTableCellDay1.StylePriority.UseBorders = false;
            this.xrTableCellDay1.StylePriority.UseFont = false;
            this.xrTableCellDay1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay1.Weight = 0.024626214151116193D;
            this.xrTableCellDay1.WordWrap = false;
            // 
            // xrTableCellDay2
            //
            this.xrTableCellDay2.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay2.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay2.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay2.Name = "xrTableCellDay2";
            this.xrTableCellDay2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay2.StylePriority.UseBorderColor = false;
            this.xrTableCellDay2.StylePriority.UseFont = false;
            this.xrTableCellDay2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay2.Weight = 0.024626214151116183D;
            this.xrTableCellDay2.WordWrap = false;
            // 
            // xrTableCellDay3
            //
            this.xrTableCellDay3.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay3.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay3.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay3.Name = "xrTableCellDay3";
            this.xrTableCellDay3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay3.StylePriority.UseBorderColor = false;
            this.xrTableCellDay3.StylePriority.UseBorders = false;
            this.xrTableCellDay3.StylePriority.UseFont = false;
            this.xrTableCellDay3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay3.Weight = 0.02462621415111619D;
            this.xrTableCellDay3.WordWrap = false;
            // 
            // xrTableCellDay4
            //
            this.xrTableCellDay4.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay4.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay4.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay4.Name = "xrTableCellDay4";
            this.xrTableCellDay4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay4.StylePriority.UseBorderColor = false;
            this.xrTableCellDay4.StylePriority.UseFont = false;
            this.xrTableCellDay4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay4.Weight = 0.024626214989880067D;
            this.xrTableCellDay4.WordWrap = false;
            // 
            // xrTableCellDay5
            //
            this.xrTableCellDay5.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay5.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay5.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay5.Name = "xrTableCellDay5";
            this.xrTableCellDay5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay5.StylePriority.UseBorderColor = false;
            this.xrTableCellDay5.StylePriority.UseBorders = false;
            this.xrTableCellDay5.StylePriority.UseFont = false;
            this.xrTableCellDay5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay5.Weight = 0.024626214989880067D;
            this.xrTableCellDay5.WordWrap = false;
            // 
            // xrTableCellDay6
            //
            this.xrTableCellDay6.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay6.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay6.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay6.Name = "xrTableCellDay6";
            this.xrTableCellDay6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay6.StylePriority.UseBorderColor = false;
            this.xrTableCellDay6.StylePriority.UseFont = false;
            this.xrTableCellDay6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay6.Weight = 0.02462621415111619D;
            this.xrTableCellDay6.WordWrap = false;
            // 
            // xrTableCellDay7
            //
            this.xrTableCellDay7.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay7.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay7.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay7.Name = "xrTableCellDay7";
            this.xrTableCellDay7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay7.StylePriority.UseBorderColor = false;
            this.xrTableCellDay7.StylePriority.UseBorders = false;
            this.xrTableCellDay7.StylePriority.UseFont = false;
            this.xrTableCellDay7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay7.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay8
            //
            this.xrTableCellDay8.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay8.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay8.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay8.Name = "xrTableCellDay8";
            this.xrTableCellDay8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay8.StylePriority.UseBorderColor = false;
            this.xrTableCellDay8.StylePriority.UseFont = false;
            this.xrTableCellDay8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay8.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay9
            //
            this.xrTableCellDay9.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay9.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay9.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay9.Name = "xrTableCellDay9";
            this.xrTableCellDay9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay9.StylePriority.UseBorderColor = false;
            this.xrTableCellDay9.StylePriority.UseBorders = false;
            this.xrTableCellDay9.StylePriority.UseFont = false;
            this.xrTableCellDay9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay9.Weight = 0.02462621457049812D;
            // 
            // xrTableCellDay10
            //
            this.xrTableCellDay10.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay10.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay10.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay10.Name = "xrTableCellDay10";
            this.xrTableCellDay10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay10.StylePriority.UseBorderColor = false;
            this.xrTableCellDay10.StylePriority.UseFont = false;
            this.xrTableCellDay10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay10.Weight = 0.024626214570498135D;
            // 
            // xrTableCellDay11
            //
            this.xrTableCellDay11.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay11.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay11.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay11.Name = "xrTableCellDay11";
            this.xrTableCellDay11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay11.StylePriority.UseBorderColor = false;
            this.xrTableCellDay11.StylePriority.UseBorders = false;
            this.xrTableCellDay11.StylePriority.UseFont = false;
            this.xrTableCellDay11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay11.Weight = 0.024626214989880067D;
            // 
            // xrTableCellDay12
            //
            this.xrTableCellDay12.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay12.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay12.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay12.Name = "xrTableCellDay12";
            this.xrTableCellDay12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay12.StylePriority.UseBorderColor = false;
            this.xrTableCellDay12.StylePriority.UseFont = false;
            this.xrTableCellDay12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay12.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay13
            //
            this.xrTableCellDay13.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay13.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay13.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay13.Name = "xrTableCellDay13";
            this.xrTableCellDay13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay13.StylePriority.UseBorderColor = false;
            this.xrTableCellDay13.StylePriority.UseBorders = false;
            this.xrTableCellDay13.StylePriority.UseFont = false;
            this.xrTableCellDay13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay13.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay14
            //
            this.xrTableCellDay14.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay14.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay14.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay14.Name = "xrTableCellDay14";
            this.xrTableCellDay14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay14.StylePriority.UseBorderColor = false;
            this.xrTableCellDay14.StylePriority.UseFont = false;
            this.xrTableCellDay14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay14.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay15
            //
            this.xrTableCellDay15.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay15.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay15.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay15.Name = "xrTableCellDay15";
            this.xrTableCellDay15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay15.StylePriority.UseBorderColor = false;
            this.xrTableCellDay15.StylePriority.UseBorders = false;
            this.xrTableCellDay15.StylePriority.UseFont = false;
            this.xrTableCellDay15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay15.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay16
            //
            this.xrTableCellDay16.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay16.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay16.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay16.Name = "xrTableCellDay16";
            this.xrTableCellDay16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay16.StylePriority.UseBorderColor = false;
            this.xrTableCellDay16.StylePriority.UseFont = false;
            this.xrTableCellDay16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay16.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay17
            //
            this.xrTableCellDay17.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay17.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay17.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay17.Name = "xrTableCellDay17";
            this.xrTableCellDay17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay17.StylePriority.UseBorderColor = false;
            this.xrTableCellDay17.StylePriority.UseBorders = false;
            this.xrTableCellDay17.StylePriority.UseFont = false;
            this.xrTableCellDay17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay17.Weight = 0.024626214151116203D;
            // 
            // xrTableCellDay18
            //
            this.xrTableCellDay18.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay18.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay18.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay18.Name = "xrTableCellDay18";
            this.xrTableCellDay18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay18.StylePriority.UseBorderColor = false;
            this.xrTableCellDay18.StylePriority.UseFont = false;
            this.xrTableCellDay18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay18.Weight = 0.024626214151116176D;
            // 
            // xrTableCellDay19
            //
            this.xrTableCellDay19.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay19.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay19.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay19.Name = "xrTableCellDay19";
            this.xrTableCellDay19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay19.StylePriority.UseBorderColor = false;
            this.xrTableCellDay19.StylePriority.UseBorders = false;
            this.xrTableCellDay19.StylePriority.UseFont = false;
            this.xrTableCellDay19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay19.Weight = 0.02462621582864393D;
            // 
            // xrTableCellDay20
            //
            this.xrTableCellDay20.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay20.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay20.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay20.Name = "xrTableCellDay20";
            this.xrTableCellDay20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay20.StylePriority.UseBorderColor = false;
            this.xrTableCellDay20.StylePriority.UseFont = false;
            this.xrTableCellDay20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay20.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay21
            //
            this.xrTableCellDay21.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay21.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay21.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay21.Name = "xrTableCellDay21";
            this.xrTableCellDay21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay21.StylePriority.UseBorderColor = false;
            this.xrTableCellDay21.StylePriority.UseBorders = false;
            this.xrTableCellDay21.StylePriority.UseFont = false;
            this.xrTableCellDay21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay21.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay22
            //
            this.xrTableCellDay22.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay22.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay22.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay22.Name = "xrTableCellDay22";
            this.xrTableCellDay22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay22.StylePriority.UseBorderColor = false;
            this.xrTableCellDay22.StylePriority.UseFont = false;
            this.xrTableCellDay22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay22.Weight = 0.024626214989880053D;
            // 
            // xrTableCellDay23
            //
            this.xrTableCellDay23.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay23.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay23.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay23.Name = "xrTableCellDay23";
            this.xrTableCellDay23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay23.StylePriority.UseBorderColor = false;
            this.xrTableCellDay23.StylePriority.UseBorders = false;
            this.xrTableCellDay23.StylePriority.UseFont = false;
            this.xrTableCellDay23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay23.Weight = 0.024626214989880053D;
            // 
            // xrTableCellDay24
            //
            this.xrTableCellDay24.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay24.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay24.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay24.Name = "xrTableCellDay24";
            this.xrTableCellDay24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay24.StylePriority.UseBorderColor = false;
            this.xrTableCellDay24.StylePriority.UseFont = false;
            this.xrTableCellDay24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay24.Weight = 0.024626214989880067D;
            // 
            // xrTableCellDay25
            //
            this.xrTableCellDay25.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay25.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay25.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay25.Name = "xrTableCellDay25";
            this.xrTableCellDay25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay25.StylePriority.UseBorderColor = false;
            this.xrTableCellDay25.StylePriority.UseBorders = false;
            this.xrTableCellDay25.StylePriority.UseFont = false;
            this.xrTableCellDay25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay25.Weight = 0.024626214989880053D;
            // 
            // xrTableCellDay26
            //
            this.xrTableCellDay26.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay26.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay26.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay26.Name = "xrTableCellDay26";
            this.xrTableCellDay26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay26.StylePriority.UseBorderColor = false;
            this.xrTableCellDay26.StylePriority.UseFont = false;
            this.xrTableCellDay26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay26.Weight = 0.02462621582864393D;
            // 
            // xrTableCellDay27
            //
            this.xrTableCellDay27.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay27.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay27.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay27.Name = "xrTableCellDay27";
            this.xrTableCellDay27.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay27.StylePriority.UseBorderColor = false;
            this.xrTableCellDay27.StylePriority.UseBorders = false;
            this.xrTableCellDay27.StylePriority.UseFont = false;
            this.xrTableCellDay27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay27.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDay28
            //
            this.xrTableCellDay28.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay28.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay28.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay28.Name = "xrTableCellDay28";
            this.xrTableCellDay28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay28.StylePriority.UseBorderColor = false;
            this.xrTableCellDay28.StylePriority.UseFont = false;
            this.xrTableCellDay28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay28.Weight = 0.024626214989880046D;
            // 
            // xrTableCellDay29
            //
            this.xrTableCellDay29.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay29.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay29.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay29.Name = "xrTableCellDay29";
            this.xrTableCellDay29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay29.StylePriority.UseBorderColor = false;
            this.xrTableCellDay29.StylePriority.UseBorders = false;
            this.xrTableCellDay29.StylePriority.UseFont = false;
            this.xrTableCellDay29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay29.Weight = 0.024626214989880064D;
            // 
            // xrTableCellDay30
            //
            this.xrTableCellDay30.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay30.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay30.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay30.Name = "xrTableCellDay30";
            this.xrTableCellDay30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay30.StylePriority.UseBorderColor = false;
            this.xrTableCellDay30.StylePriority.UseFont = false;
            this.xrTableCellDay30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay30.Weight = 0.024626214151116186D;
            // 
            // xrTableCellDay31
            //
            this.xrTableCellDay31.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay31.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCellDay31.Font = new Font("Arial", 7.85F, System.Drawing.FontStyle.Bold);
            this.xrTableCellDay31.Name = "xrTableCellDay31";
            this.xrTableCellDay31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay31.StylePriority.UseBorderColor = false;
            this.xrTableCellDay31.StylePriority.UseBorders = false;
            this.xrTableCellDay31.StylePriority.UseFont = false;
            this.xrTableCellDay31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay31.Weight = 0.02462621415111618D;
            // 
            // xrTableCell199
            //
            this.xrTableCell199.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell199.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell199.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTableCell199.Font = new Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrTableCell199.Name = "xrTableCell199";
            this.xrTableCell199.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell199.StylePriority.UseBackColor = false;
            this.xrTableCell199.StylePriority.UseBorderColor = false;
            this.xrTableCell199.StylePriority.UseBorders = false;
            this.xrTableCell199.StylePriority.UseFont = false;
            this.xrTableCell199.Text = "Total de horas";
            this.xrTableCell199.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell199.Weight = 0.091468578116618269D;

            // 
            // xrTableRow7
            //
            this.xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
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
            this.xrTableCell76});
            this.xrTableRow7.Name = "xrTableRow7";
            this.xrTableRow7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableRow7.Weight = 0.532258064516129D;
            // 
            // xrTableCell74
            //
            this.xrTableCell74.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell74.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell74.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell74.Font = new Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrTableCell74.Name = "xrTableCell74";
            this.xrTableCell74.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell74.StylePriority.UseBackColor = false;
            this.xrTableCell74.StylePriority.UseBorderColor = false;
            this.xrTableCell74.StylePriority.UseFont = false;
            this.xrTableCell74.Text = "Nº";
            this.xrTableCell74.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell74.Weight = 0.039577846342827495D;
            // 
            // xrTableCell75
            //
            this.xrTableCell75.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell75.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell75.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell75.Font = new Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrTableCell75.Name = "xrTableCell75";
            this.xrTableCell75.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell75.StylePriority.UseBackColor = false;
            this.xrTableCell75.StylePriority.UseBorderColor = false;
            this.xrTableCell75.StylePriority.UseBorders = false;
            this.xrTableCell75.StylePriority.UseFont = false;
            this.xrTableCell75.Text = "Nome";
            this.xrTableCell75.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell75.Weight = 0.10554092511325816D;
            // 
            // xrTableCellDayWeek1
            //
            this.xrTableCellDayWeek1.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek1.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek1.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek1.Name = "xrTableCellDayWeek1";
            this.xrTableCellDayWeek1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek1.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek1.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek1.StylePriority.UseFont = false;
            this.xrTableCellDayWeek1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek1.Weight = 0.02462621415111619D;
            this.xrTableCellDayWeek1.WordWrap = false;
            // 
            // xrTableCellDayWeek2
            //
            this.xrTableCellDayWeek2.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek2.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek2.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek2.Name = "xrTableCellDayWeek2";
            this.xrTableCellDayWeek2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek2.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek2.StylePriority.UseFont = false;
            this.xrTableCellDayWeek2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek2.Weight = 0.02462621415111619D;
            this.xrTableCellDayWeek2.WordWrap = false;
            // 
            // xrTableCellDayWeek3
            //
            this.xrTableCellDayWeek3.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek3.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek3.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek3.Name = "xrTableCellDayWeek3";
            this.xrTableCellDayWeek3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek3.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek3.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek3.StylePriority.UseFont = false;
            this.xrTableCellDayWeek3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek3.Weight = 0.02462621415111619D;
            this.xrTableCellDayWeek3.WordWrap = false;
            // 
            // xrTableCellDayWeek4
            //
            this.xrTableCellDayWeek4.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek4.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek4.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek4.Name = "xrTableCellDayWeek4";
            this.xrTableCellDayWeek4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek4.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek4.StylePriority.UseFont = false;
            this.xrTableCellDayWeek4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek4.Weight = 0.024626214989880067D;
            this.xrTableCellDayWeek4.WordWrap = false;
            // 
            // xrTableCellDayWeek5
            //
            this.xrTableCellDayWeek5.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek5.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek5.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek5.Name = "xrTableCellDayWeek5";
            this.xrTableCellDayWeek5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek5.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek5.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek5.StylePriority.UseFont = false;
            this.xrTableCellDayWeek5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek5.Weight = 0.024626214989880067D;
            this.xrTableCellDayWeek5.WordWrap = false;
            // 
            // xrTableCellDayWeek6
            //
            this.xrTableCellDayWeek6.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek6.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek6.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek6.Name = "xrTableCellDayWeek6";
            this.xrTableCellDayWeek6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek6.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek6.StylePriority.UseFont = false;
            this.xrTableCellDayWeek6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek6.Weight = 0.02462621415111619D;
            this.xrTableCellDayWeek6.WordWrap = false;
            // 
            // xrTableCellDayWeek7
            //
            this.xrTableCellDayWeek7.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek7.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek7.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek7.Name = "xrTableCellDayWeek7";
            this.xrTableCellDayWeek7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek7.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek7.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek7.StylePriority.UseFont = false;
            this.xrTableCellDayWeek7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek7.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDayWeek8
            //
            this.xrTableCellDayWeek8.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek8.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek8.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek8.Name = "xrTableCellDayWeek8";
            this.xrTableCellDayWeek8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek8.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek8.StylePriority.UseFont = false;
            this.xrTableCellDayWeek8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek8.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDayWeek9
            //
            this.xrTableCellDayWeek9.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek9.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek9.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek9.Name = "xrTableCellDayWeek9";
            this.xrTableCellDayWeek9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek9.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek9.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek9.StylePriority.UseFont = false;
            this.xrTableCellDayWeek9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek9.Weight = 0.024626214989880053D;
            // 
            // xrTableCellDayWeek10
            //
            this.xrTableCellDayWeek10.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek10.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek10.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek10.Name = "xrTableCellDayWeek10";
            this.xrTableCellDayWeek10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek10.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek10.StylePriority.UseFont = false;
            this.xrTableCellDayWeek10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek10.Weight = 0.024626214989880067D;
            // 
            // xrTableCellDayWeek11
            //
            this.xrTableCellDayWeek11.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek11.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek11.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek11.Name = "xrTableCellDayWeek11";
            this.xrTableCellDayWeek11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek11.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek11.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek11.StylePriority.UseFont = false;
            this.xrTableCellDayWeek11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek11.Weight = 0.024626214989880067D;
            // 
            // xrTableCellDayWeek12
            //
            this.xrTableCellDayWeek12.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek12.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek12.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek12.Name = "xrTableCellDayWeek12";
            this.xrTableCellDayWeek12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek12.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek12.StylePriority.UseFont = false;
            this.xrTableCellDayWeek12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek12.Weight = 0.024626214989880067D;
            // 
            // xrTableCellDayWeek13
            //
            this.xrTableCellDayWeek13.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek13.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek13.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek13.Name = "xrTableCellDayWeek13";
            this.xrTableCellDayWeek13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek13.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek13.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek13.StylePriority.UseFont = false;
            this.xrTableCellDayWeek13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek13.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDayWeek14
            //
            this.xrTableCellDayWeek14.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek14.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek14.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek14.Name = "xrTableCellDayWeek14";
            this.xrTableCellDayWeek14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek14.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek14.StylePriority.UseFont = false;
            this.xrTableCellDayWeek14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek14.Weight = 0.024626214989880067D;
            // 
            // xrTableCellDayWeek15
            //
            this.xrTableCellDayWeek15.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek15.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek15.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek15.Name = "xrTableCellDayWeek15";
            this.xrTableCellDayWeek15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek15.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek15.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek15.StylePriority.UseFont = false;
            this.xrTableCellDayWeek15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek15.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDayWeek16
            //
            this.xrTableCellDayWeek16.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek16.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek16.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek16.Name = "xrTableCellDayWeek16";
            this.xrTableCellDayWeek16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek16.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek16.StylePriority.UseFont = false;
            this.xrTableCellDayWeek16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek16.Weight = 0.024626214989880067D;
            // 
            // xrTableCellDayWeek17
            //
            this.xrTableCellDayWeek17.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek17.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek17.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek17.Name = "xrTableCellDayWeek17";
            this.xrTableCellDayWeek17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek17.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek17.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek17.StylePriority.UseFont = false;
            this.xrTableCellDayWeek17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek17.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDayWeek18
            //
            this.xrTableCellDayWeek18.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek18.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek18.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek18.Name = "xrTableCellDayWeek18";
            this.xrTableCellDayWeek18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek18.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek18.StylePriority.UseFont = false;
            this.xrTableCellDayWeek18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek18.Weight = 0.02462621415111619D;
            // 
            // xrTableCellDayWeek19
            //
            this.xrTableCellDayWeek19.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek19.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek19.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek19.Name = "xrTableCellDayWeek19";
            this.xrTableCellDayWeek19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek19.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek19.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek19.StylePriority.UseFont = false;
            this.xrTableCellDayWeek19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek19.Weight = 0.024626215828643952D;
            // 
            // xrTableCellDayWeek20
            //
            this.xrTableCellDayWeek20.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek20.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek20.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek20.Name = "xrTableCellDayWeek20";
            this.xrTableCellDayWeek20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek20.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek20.StylePriority.UseFont = false;
            this.xrTableCellDayWeek20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek20.Weight = 0.024626214151116183D;
            // 
            // xrTableCellDayWeek21
            //
            this.xrTableCellDayWeek21.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek21.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek21.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek21.Name = "xrTableCellDayWeek21";
            this.xrTableCellDayWeek21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek21.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek21.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek21.StylePriority.UseFont = false;
            this.xrTableCellDayWeek21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek21.Weight = 0.024626214151116183D;
            // 
            // xrTableCellDayWeek22
            //
            this.xrTableCellDayWeek22.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek22.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek22.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek22.Name = "xrTableCellDayWeek22";
            this.xrTableCellDayWeek22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek22.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek22.StylePriority.UseFont = false;
            this.xrTableCellDayWeek22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek22.Weight = 0.02462621498988004D;
            // 
            // xrTableCellDayWeek23
            //
            this.xrTableCellDayWeek23.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek23.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek23.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek23.Name = "xrTableCellDayWeek23";
            this.xrTableCellDayWeek23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek23.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek23.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek23.StylePriority.UseFont = false;
            this.xrTableCellDayWeek23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek23.Weight = 0.024626214989880053D;
            // 
            // xrTableCellDayWeek24
            //
            this.xrTableCellDayWeek24.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek24.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek24.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek24.Name = "xrTableCellDayWeek24";
            this.xrTableCellDayWeek24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek24.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek24.StylePriority.UseFont = false;
            this.xrTableCellDayWeek24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek24.Weight = 0.02462621498988008D;
            // 
            // xrTableCellDayWeek25
            //
            this.xrTableCellDayWeek25.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek25.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek25.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek25.Name = "xrTableCellDayWeek25";
            this.xrTableCellDayWeek25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek25.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek25.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek25.StylePriority.UseFont = false;
            this.xrTableCellDayWeek25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek25.Weight = 0.024626214989880053D;
            // 
            // xrTableCellDayWeek26
            //
            this.xrTableCellDayWeek26.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek26.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek26.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek26.Name = "xrTableCellDayWeek26";
            this.xrTableCellDayWeek26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek26.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek26.StylePriority.UseFont = false;
            this.xrTableCellDayWeek26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek26.Weight = 0.024626215828643938D;
            // 
            // xrTableCellDayWeek27
            //
            this.xrTableCellDayWeek27.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek27.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek27.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek27.Name = "xrTableCellDayWeek27";
            this.xrTableCellDayWeek27.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek27.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek27.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek27.StylePriority.UseFont = false;
            this.xrTableCellDayWeek27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek27.Weight = 0.024626214151116176D;
            // 
            // xrTableCellDayWeek28
            //
            this.xrTableCellDayWeek28.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek28.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek28.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek28.Name = "xrTableCellDayWeek28";
            this.xrTableCellDayWeek28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek28.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek28.StylePriority.UseFont = false;
            this.xrTableCellDayWeek28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek28.Weight = 0.024626214989880053D;
            // 
            // xrTableCellDayWeek29
            //
            this.xrTableCellDayWeek29.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek29.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek29.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek29.Name = "xrTableCellDayWeek29";
            this.xrTableCellDayWeek29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek29.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek29.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek29.StylePriority.UseFont = false;
            this.xrTableCellDayWeek29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek29.Weight = 0.024626213312352326D;
            // 
            // xrTableCellDayWeek30
            //
            this.xrTableCellDayWeek30.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek30.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek30.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek30.Name = "xrTableCellDayWeek30";
            this.xrTableCellDayWeek30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek30.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek30.StylePriority.UseFont = false;
            this.xrTableCellDayWeek30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek30.Weight = 0.024626214151116186D;
            // 
            // xrTableCellDayWeek31
            //
            this.xrTableCellDayWeek31.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDayWeek31.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayWeek31.Font = new Font("Arial", 7.5F);
            this.xrTableCellDayWeek31.Name = "xrTableCellDayWeek31";
            this.xrTableCellDayWeek31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayWeek31.StylePriority.UseBorderColor = false;
            this.xrTableCellDayWeek31.StylePriority.UseBorders = false;
            this.xrTableCellDayWeek31.StylePriority.UseFont = false;
            this.xrTableCellDayWeek31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayWeek31.Weight = 0.02462621415111619D;
            // 
            // xrTableCell76
            //
            this.xrTableCell76.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell76.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell76.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell76.Font = new Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrTableCell76.Name = "xrTableCell76";
            this.xrTableCell76.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell76.StylePriority.UseBackColor = false;
            this.xrTableCell76.StylePriority.UseBorderColor = false;
            this.xrTableCell76.StylePriority.UseFont = false;
            this.xrTableCell76.Text = "Extra";
            this.xrTableCell76.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell76.Weight = 0.09146857643909054D;

            // 
            // TopMargin
            //
            this.TopMargin.HeightF = 10F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // 
            // BottomMargin
            //
            this.BottomMargin.HeightF = 10F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabelMonth, this.xrLabel12, this.xrLabelYear, this.xrPictureBox1, this.xrLabel_report, this.xrLabelReportTitle, this.xrPictureBox3 });
            this.ReportHeader.HeightF = 114.375F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.ReportHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // 
            // xrLabelMonth
            //
            this.xrLabelMonth.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelMonth.Font = new Font("Arial", 9.75F);
            this.xrLabelMonth.LocationFloat = new DevExpress.Utils.PointFloat(2.000205F, 97.33334F);
            this.xrLabelMonth.Name = "xrLabelMonth";
            this.xrLabelMonth.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelMonth.SizeF = new System.Drawing.SizeF(100F, 17F);
            this.xrLabelMonth.StylePriority.UseBackColor = false;
            this.xrLabelMonth.StylePriority.UseFont = false;
            this.xrLabelMonth.StylePriority.UseTextAlignment = false;
            this.xrLabelMonth.Text = "xrLabelMonth";
            this.xrLabelMonth.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // 
            // xrLabel12
            //
            this.xrLabel12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabel12.Font = new Font("Arial", 9.75F);
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(102.0002F, 97.37502F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(23.95854F, 17F);
            this.xrLabel12.StylePriority.UseBackColor = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.Text = "-";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // 
            // xrLabelYear
            //
            this.xrLabelYear.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrLabelYear.Font = new Font("Arial", 9.75F);
            this.xrLabelYear.LocationFloat = new DevExpress.Utils.PointFloat(125.9588F, 97.33334F);
            this.xrLabelYear.Name = "xrLabelYear";
            this.xrLabelYear.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelYear.SizeF = new System.Drawing.SizeF(1011.041F, 17.04167F);
            this.xrLabelYear.StylePriority.UseBackColor = false;
            this.xrLabelYear.StylePriority.UseFont = false;
            this.xrLabelYear.Text = "xrLabelYear";
            this.xrLabelYear.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // 
            // xrPictureBox1
            //
            this.xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(global::track.infrastructure.reporting.Properties.ReportResources.report_logo, true);
            this.xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00001F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;

            // 
            // xrLabel_report
            //
            this.xrLabel_report.Font = new Font("Arial", 14.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(658.3593F, 10.00007F);
            this.xrLabel_report.Name = "xrLabel_report";
            this.xrLabel_report.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
            this.xrLabel_report.StylePriority.UseFont = false;
            this.xrLabel_report.StylePriority.UseTextAlignment = false;
            this.xrLabel_report.Text = "Relatório";
            this.xrLabel_report.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            // 
            // xrLabelReportTitle
            //
            this.xrLabelReportTitle.Font = new Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(658.3592F, 37.08334F);
            this.xrLabelReportTitle.Name = "xrLabelReportTitle";
            this.xrLabelReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            this.xrLabelReportTitle.StylePriority.UseFont = false;
            this.xrLabelReportTitle.StylePriority.UsePadding = false;
            this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelReportTitle.Text = "Horas extra";
            this.xrLabelReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            // 
            // xrPictureBox3
            //
            this.xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("xrPictureBox3.ImageSource"));
            this.xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1079.083F, 10.00001F);
            this.xrPictureBox3.Name = "xrPictureBox3";
            this.xrPictureBox3.SizeF = new System.Drawing.SizeF(47.91663F, 54.2084F);
            this.xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;

            // 
            // PageFooter
            //
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrPageInfo, this.xrLine3, this.xrLabel1, this.xrLine1, this.xrPageInfo1, this.xrLabelUsername, this.xrLabel_DateHour });
            this.PageFooter.HeightF = 32.99997F;
            this.PageFooter.Name = "PageFooter";

            // 
            // xrPageInfo
            //
            this.xrPageInfo.Font = new Font("Arial", 9.75F);
            this.xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(1014.083F, 7.999992F);
            this.xrPageInfo.Name = "xrPageInfo";
            this.xrPageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
            this.xrPageInfo.StylePriority.UseFont = false;
            this.xrPageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo.TextFormatString = "Página {0 } de {1}";

            // 
            // xrLine3
            //
            this.xrLine3.BorderColor = System.Drawing.Color.Black;
            this.xrLine3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(60)))), ((int)(((byte)(49)))));
            this.xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine3.SizeF = new System.Drawing.SizeF(1137F, 8F);
            this.xrLine3.StylePriority.UseBorderColor = false;
            this.xrLine3.StylePriority.UseForeColor = false;

            // 
            // xrLabel1
            //
            this.xrLabel1.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(614.0829F, 7.999992F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Utilizador:";

            // 
            // xrLine1
            //
            this.xrLine1.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(580.7496F, 7.999992F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(33.33331F, 23F);

            // 
            // xrPageInfo1
            //
            this.xrPageInfo1.Font = new Font("Arial", 9.75F);
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(90.54209F, 7.999992F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 21.45835F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";

            // 
            // xrLabelUsername
            //
            this.xrLabelUsername.Font = new Font("Arial", 9.75F);
            this.xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(702.6248F, 7.999992F);
            this.xrLabelUsername.Name = "xrLabelUsername";
            this.xrLabelUsername.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            this.xrLabelUsername.StylePriority.UseFont = false;
            this.xrLabelUsername.Text = "xrLabelUsername";

            // 
            // xrLabel_DateHour
            //
            this.xrLabel_DateHour.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(2.000173F, 7.999992F);
            this.xrLabel_DateHour.Name = "xrLabel_DateHour";
            this.xrLabel_DateHour.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            this.xrLabel_DateHour.StylePriority.UseFont = false;
            this.xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            this.xrLabel_DateHour.Text = "Data / Hora:";
            this.xrLabel_DateHour.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // 
            // EmployeesExtraHoursXtraReport
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.PageFooter});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(17, 15, 10, 10);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableFixed)).EndInit();
            this.DataSourceRowChanged += new DevExpress.XtraReports.UI.DataSourceRowEventHandler(this.EmployeesExtraHoursXtraReport_DataSourceRowChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

    }
}
