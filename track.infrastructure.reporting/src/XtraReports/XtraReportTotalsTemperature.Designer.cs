namespace track.infrastructure.reporting.XtraReports
{
    partial class XtraReportTotalsTemperature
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

        #region Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraReportTotalsTemperature));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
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
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrPictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabel_report = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrLabel_DateHour = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabelUsername = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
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
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable3});
            this.Detail.HeightF = 33.41667F;
            this.Detail.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable3
            // 
            this.xrTable3.BackColor = System.Drawing.Color.Transparent;
            this.xrTable3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable3.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.OddStyleName = "xrControlStyle1";
            this.xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.SizeF = new System.Drawing.SizeF(1144F, 33.41667F);
            this.xrTable3.StylePriority.UseFont = false;
            this.xrTable3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell3,
            this.xrTableCell7,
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
            this.xrTableCell5});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow3.StylePriority.UseBorders = false;
            this.xrTableRow3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell3.CanGrow = false;
            this.xrTableCell3.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrTableCell3.ForeColor = System.Drawing.Color.Black;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell3.StylePriority.UseBackColor = false;
            this.xrTableCell3.StylePriority.UseBorders = false;
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.StylePriority.UseForeColor = false;
            this.xrTableCell3.Text = "[date!dd-MM-yyyy]";
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell3.Weight = 0.05522488642468348D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.xrTableCell7.StylePriority.UseFont = false;
            this.xrTableCell7.StylePriority.UsePadding = false;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Text = "[type]";
            this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell7.Weight = 0.05223975878915875D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell4.CanGrow = false;
            this.xrTableCell4.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell4.ForeColor = System.Drawing.Color.Black;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell4.StylePriority.UseBackColor = false;
            this.xrTableCell4.StylePriority.UseBorders = false;
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.StylePriority.UseForeColor = false;
            this.xrTableCell4.Text = "[0]";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell4.Weight = 0.02985129028716762D;
            // 
            // xrTableCellDayValue1
            // 
            this.xrTableCellDayValue1.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue1.CanGrow = false;
            this.xrTableCellDayValue1.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue1.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue1.Name = "xrTableCellDayValue1";
            this.xrTableCellDayValue1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue1.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue1.StylePriority.UseBorders = false;
            this.xrTableCellDayValue1.StylePriority.UseFont = false;
            this.xrTableCellDayValue1.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue1.Text = "[1]";
            this.xrTableCellDayValue1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue1.Weight = 0.02985129026059382D;
            // 
            // xrTableCellDayValue2
            // 
            this.xrTableCellDayValue2.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue2.CanGrow = false;
            this.xrTableCellDayValue2.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue2.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue2.Name = "xrTableCellDayValue2";
            this.xrTableCellDayValue2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue2.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue2.StylePriority.UseBorders = false;
            this.xrTableCellDayValue2.StylePriority.UseFont = false;
            this.xrTableCellDayValue2.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue2.Text = "[2]";
            this.xrTableCellDayValue2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue2.Weight = 0.029851289896165693D;
            // 
            // xrTableCellDayValue3
            // 
            this.xrTableCellDayValue3.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue3.CanGrow = false;
            this.xrTableCellDayValue3.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue3.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue3.Name = "xrTableCellDayValue3";
            this.xrTableCellDayValue3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue3.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue3.StylePriority.UseBorders = false;
            this.xrTableCellDayValue3.StylePriority.UseFont = false;
            this.xrTableCellDayValue3.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue3.Text = "[3]";
            this.xrTableCellDayValue3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue3.Weight = 0.029851290619975344D;
            // 
            // xrTableCellDayValue4
            // 
            this.xrTableCellDayValue4.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue4.CanGrow = false;
            this.xrTableCellDayValue4.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue4.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue4.Name = "xrTableCellDayValue4";
            this.xrTableCellDayValue4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue4.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue4.StylePriority.UseBorders = false;
            this.xrTableCellDayValue4.StylePriority.UseFont = false;
            this.xrTableCellDayValue4.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue4.Text = "[4]";
            this.xrTableCellDayValue4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue4.Weight = 0.029851290260595773D;
            // 
            // xrTableCellDayValue5
            // 
            this.xrTableCellDayValue5.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue5.CanGrow = false;
            this.xrTableCellDayValue5.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue5.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue5.Name = "xrTableCellDayValue5";
            this.xrTableCellDayValue5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue5.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue5.StylePriority.UseBorders = false;
            this.xrTableCellDayValue5.StylePriority.UseFont = false;
            this.xrTableCellDayValue5.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue5.Text = "[5]";
            this.xrTableCellDayValue5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue5.Weight = 0.029851289889556255D;
            // 
            // xrTableCellDayValue6
            // 
            this.xrTableCellDayValue6.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue6.CanGrow = false;
            this.xrTableCellDayValue6.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue6.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue6.Name = "xrTableCellDayValue6";
            this.xrTableCellDayValue6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue6.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue6.StylePriority.UseBorders = false;
            this.xrTableCellDayValue6.StylePriority.UseFont = false;
            this.xrTableCellDayValue6.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue6.Text = "[6]";
            this.xrTableCellDayValue6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue6.Weight = 0.02985129060082008D;
            // 
            // xrTableCellDayValue7
            // 
            this.xrTableCellDayValue7.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue7.CanGrow = false;
            this.xrTableCellDayValue7.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue7.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue7.Name = "xrTableCellDayValue7";
            this.xrTableCellDayValue7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue7.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue7.StylePriority.UseBorders = false;
            this.xrTableCellDayValue7.StylePriority.UseFont = false;
            this.xrTableCellDayValue7.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue7.Text = "[7]";
            this.xrTableCellDayValue7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue7.Weight = 0.029851289196554883D;
            // 
            // xrTableCellDayValue8
            // 
            this.xrTableCellDayValue8.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue8.CanGrow = false;
            this.xrTableCellDayValue8.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue8.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue8.Name = "xrTableCellDayValue8";
            this.xrTableCellDayValue8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue8.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue8.StylePriority.UseBorders = false;
            this.xrTableCellDayValue8.StylePriority.UseFont = false;
            this.xrTableCellDayValue8.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue8.Text = "[8]";
            this.xrTableCellDayValue8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue8.Weight = 0.02985129135285807D;
            // 
            // xrTableCellDayValue9
            // 
            this.xrTableCellDayValue9.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue9.CanGrow = false;
            this.xrTableCellDayValue9.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue9.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue9.Name = "xrTableCellDayValue9";
            this.xrTableCellDayValue9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue9.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue9.StylePriority.UseBorders = false;
            this.xrTableCellDayValue9.StylePriority.UseFont = false;
            this.xrTableCellDayValue9.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue9.Text = "[9]";
            this.xrTableCellDayValue9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue9.Weight = 0.02985128988710056D;
            // 
            // xrTableCellDayValue10
            // 
            this.xrTableCellDayValue10.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue10.CanGrow = false;
            this.xrTableCellDayValue10.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue10.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue10.Name = "xrTableCellDayValue10";
            this.xrTableCellDayValue10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue10.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue10.StylePriority.UseBorders = false;
            this.xrTableCellDayValue10.StylePriority.UseFont = false;
            this.xrTableCellDayValue10.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue10.Text = "[10]";
            this.xrTableCellDayValue10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue10.Weight = 0.02985129114493498D;
            // 
            // xrTableCellDayValue11
            // 
            this.xrTableCellDayValue11.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue11.CanGrow = false;
            this.xrTableCellDayValue11.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue11.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue11.Name = "xrTableCellDayValue11";
            this.xrTableCellDayValue11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue11.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue11.StylePriority.UseBorders = false;
            this.xrTableCellDayValue11.StylePriority.UseFont = false;
            this.xrTableCellDayValue11.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue11.Text = "[11]";
            this.xrTableCellDayValue11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue11.Weight = 0.029851289969316994D;
            // 
            // xrTableCellDayValue12
            // 
            this.xrTableCellDayValue12.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue12.CanGrow = false;
            this.xrTableCellDayValue12.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue12.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue12.Name = "xrTableCellDayValue12";
            this.xrTableCellDayValue12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue12.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue12.StylePriority.UseBorders = false;
            this.xrTableCellDayValue12.StylePriority.UseFont = false;
            this.xrTableCellDayValue12.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue12.Text = "[12]";
            this.xrTableCellDayValue12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue12.Weight = 0.029851290526102917D;
            // 
            // xrTableCellDayValue13
            // 
            this.xrTableCellDayValue13.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue13.CanGrow = false;
            this.xrTableCellDayValue13.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue13.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue13.Name = "xrTableCellDayValue13";
            this.xrTableCellDayValue13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue13.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue13.StylePriority.UseBorders = false;
            this.xrTableCellDayValue13.StylePriority.UseFont = false;
            this.xrTableCellDayValue13.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue13.Text = "[13]";
            this.xrTableCellDayValue13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue13.Weight = 0.029851290619979313D;
            // 
            // xrTableCellDayValue14
            // 
            this.xrTableCellDayValue14.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue14.CanGrow = false;
            this.xrTableCellDayValue14.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue14.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue14.Name = "xrTableCellDayValue14";
            this.xrTableCellDayValue14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue14.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue14.StylePriority.UseBorders = false;
            this.xrTableCellDayValue14.StylePriority.UseFont = false;
            this.xrTableCellDayValue14.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue14.Text = "[14]";
            this.xrTableCellDayValue14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue14.Weight = 0.02985128993099854D;
            // 
            // xrTableCellDayValue15
            // 
            this.xrTableCellDayValue15.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue15.CanGrow = false;
            this.xrTableCellDayValue15.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue15.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue15.Name = "xrTableCellDayValue15";
            this.xrTableCellDayValue15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue15.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue15.StylePriority.UseBorders = false;
            this.xrTableCellDayValue15.StylePriority.UseFont = false;
            this.xrTableCellDayValue15.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue15.Text = "[15]";
            this.xrTableCellDayValue15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue15.Weight = 0.02985128988553765D;
            // 
            // xrTableCellDayValue16
            // 
            this.xrTableCellDayValue16.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue16.CanGrow = false;
            this.xrTableCellDayValue16.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue16.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue16.Name = "xrTableCellDayValue16";
            this.xrTableCellDayValue16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue16.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue16.StylePriority.UseBorders = false;
            this.xrTableCellDayValue16.StylePriority.UseFont = false;
            this.xrTableCellDayValue16.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue16.Text = "[16]";
            this.xrTableCellDayValue16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue16.Weight = 0.029851290661415647D;
            // 
            // xrTableCellDayValue17
            // 
            this.xrTableCellDayValue17.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue17.CanGrow = false;
            this.xrTableCellDayValue17.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue17.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue17.Name = "xrTableCellDayValue17";
            this.xrTableCellDayValue17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue17.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue17.StylePriority.UseBorders = false;
            this.xrTableCellDayValue17.StylePriority.UseFont = false;
            this.xrTableCellDayValue17.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue17.Text = "[17]";
            this.xrTableCellDayValue17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue17.Weight = 0.0298512905684539D;
            // 
            // xrTableCellDayValue18
            // 
            this.xrTableCellDayValue18.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue18.CanGrow = false;
            this.xrTableCellDayValue18.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue18.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue18.Name = "xrTableCellDayValue18";
            this.xrTableCellDayValue18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue18.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue18.StylePriority.UseBorders = false;
            this.xrTableCellDayValue18.StylePriority.UseFont = false;
            this.xrTableCellDayValue18.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue18.Text = "[18]";
            this.xrTableCellDayValue18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue18.Weight = 0.029851290568441935D;
            // 
            // xrTableCellDayValue19
            // 
            this.xrTableCellDayValue19.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue19.CanGrow = false;
            this.xrTableCellDayValue19.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue19.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue19.Name = "xrTableCellDayValue19";
            this.xrTableCellDayValue19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue19.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue19.StylePriority.UseBorders = false;
            this.xrTableCellDayValue19.StylePriority.UseFont = false;
            this.xrTableCellDayValue19.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue19.Text = "[19]";
            this.xrTableCellDayValue19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue19.Weight = 0.029851290605867636D;
            // 
            // xrTableCellDayValue20
            // 
            this.xrTableCellDayValue20.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue20.CanGrow = false;
            this.xrTableCellDayValue20.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue20.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue20.Name = "xrTableCellDayValue20";
            this.xrTableCellDayValue20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue20.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue20.StylePriority.UseBorders = false;
            this.xrTableCellDayValue20.StylePriority.UseFont = false;
            this.xrTableCellDayValue20.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue20.Text = "[20]";
            this.xrTableCellDayValue20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue20.Weight = 0.02985129066141764D;
            // 
            // xrTableCellDayValue21
            // 
            this.xrTableCellDayValue21.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue21.CanGrow = false;
            this.xrTableCellDayValue21.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue21.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue21.Name = "xrTableCellDayValue21";
            this.xrTableCellDayValue21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue21.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue21.StylePriority.UseBorders = false;
            this.xrTableCellDayValue21.StylePriority.UseFont = false;
            this.xrTableCellDayValue21.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue21.Text = "[21]";
            this.xrTableCellDayValue21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue21.Weight = 0.029851291963639025D;
            // 
            // xrTableCellDayValue22
            // 
            this.xrTableCellDayValue22.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue22.CanGrow = false;
            this.xrTableCellDayValue22.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue22.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue22.Name = "xrTableCellDayValue22";
            this.xrTableCellDayValue22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue22.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue22.StylePriority.UseBorders = false;
            this.xrTableCellDayValue22.StylePriority.UseFont = false;
            this.xrTableCellDayValue22.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue22.Text = "[22]";
            this.xrTableCellDayValue22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue22.Weight = 0.02985129066231837D;
            // 
            // xrTableCellDayValue23
            // 
            this.xrTableCellDayValue23.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCellDayValue23.CanGrow = false;
            this.xrTableCellDayValue23.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCellDayValue23.ForeColor = System.Drawing.Color.Black;
            this.xrTableCellDayValue23.Name = "xrTableCellDayValue23";
            this.xrTableCellDayValue23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDayValue23.StylePriority.UseBackColor = false;
            this.xrTableCellDayValue23.StylePriority.UseBorders = false;
            this.xrTableCellDayValue23.StylePriority.UseFont = false;
            this.xrTableCellDayValue23.StylePriority.UseForeColor = false;
            this.xrTableCellDayValue23.Text = "[23]";
            this.xrTableCellDayValue23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDayValue23.Weight = 0.029851289246725234D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell5.StylePriority.UseBorders = false;
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.StylePriority.UsePadding = false;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "[total]";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell5.Weight = 0.029851205279031914D;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPictureBox3,
            this.xrLabel_report,
            this.xrLabelReportTitle,
            this.xrPictureBox1});
            this.PageHeader.HeightF = 76.87497F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPictureBox3
            // 
            this.xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("xrPictureBox3.ImageSource"));
            this.xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1086.083F, 0F);
            this.xrPictureBox3.Name = "xrPictureBox3";
            this.xrPictureBox3.SizeF = new System.Drawing.SizeF(47.91663F, 54.2084F);
            this.xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrLabel_report
            // 
            this.xrLabel_report.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Italic, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(678.7664F, 0F);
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
            this.xrLabelReportTitle.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(678.7664F, 27.08332F);
            this.xrLabelReportTitle.Name = "xrLabelReportTitle";
            this.xrLabelReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            this.xrLabelReportTitle.StylePriority.UseFont = false;
            this.xrLabelReportTitle.StylePriority.UsePadding = false;
            this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelReportTitle.Text = "Temperatura";
            this.xrLabelReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(global::track.infrastructure.reporting.Properties.ReportResources.report_logo, true);
            this.xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0.0001192093F, 0F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 12F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 11F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.BackColor = System.Drawing.Color.Gainsboro;
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel_DateHour,
            this.xrPageInfo1,
            this.xrLine2,
            this.xrLabel5,
            this.xrLine3,
            this.xrLabelUsername,
            this.xrPageInfo});
            this.PageFooter.HeightF = 31.91668F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrLabel_DateHour
            // 
            this.xrLabel_DateHour.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(0F, 8.458344F);
            this.xrLabel_DateHour.Name = "xrLabel_DateHour";
            this.xrLabel_DateHour.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            this.xrLabel_DateHour.StylePriority.UseFont = false;
            this.xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            this.xrLabel_DateHour.Text = "Data / Hora:";
            this.xrLabel_DateHour.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(98.68088F, 7.999992F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(149.3193F, 21.45835F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrPageInfo1.TextFormatString = "{0:dd/MM/yyyy HH:mm}";
            // 
            // xrLine2
            // 
            this.xrLine2.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(587.7498F, 8.458328F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(33.33331F, 22.99998F);
            // 
            // xrLabel5
            // 
            this.xrLabel5.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(622.1246F, 7.999992F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(87.50015F, 23F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Utilizador:";
            // 
            // xrLine3
            // 
            this.xrLine3.BorderColor = System.Drawing.Color.Black;
            this.xrLine3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(60)))), ((int)(((byte)(49)))));
            this.xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine3.SizeF = new System.Drawing.SizeF(1144F, 8.000001F);
            this.xrLine3.StylePriority.UseBorderColor = false;
            this.xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrLabelUsername
            // 
            this.xrLabelUsername.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(710.6665F, 7.999992F);
            this.xrLabelUsername.Name = "xrLabelUsername";
            this.xrLabelUsername.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelUsername.SizeF = new System.Drawing.SizeF(310.4165F, 23F);
            this.xrLabelUsername.StylePriority.UseFont = false;
            this.xrLabelUsername.Text = "xrLabelUsername";
            // 
            // xrPageInfo
            // 
            this.xrPageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(1021.083F, 7.999992F);
            this.xrPageInfo.Name = "xrPageInfo";
            this.xrPageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
            this.xrPageInfo.StylePriority.UseFont = false;
            this.xrPageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo.TextFormatString = "Página {0 } de {1}";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable2});
            this.GroupHeader1.HeightF = 43.04171F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            // 
            // xrTable2
            // 
            this.xrTable2.BackColor = System.Drawing.Color.Empty;
            this.xrTable2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable2.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow6});
            this.xrTable2.SizeF = new System.Drawing.SizeF(1144F, 43.04171F);
            this.xrTable2.StylePriority.UseBackColor = false;
            this.xrTable2.StylePriority.UseBorderColor = false;
            this.xrTable2.StylePriority.UseFont = false;
            this.xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell6,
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
            this.xrTableCellDay24});
            this.xrTableRow6.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow6.StylePriority.UseBackColor = false;
            this.xrTableRow6.StylePriority.UseFont = false;
            this.xrTableRow6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableRow6.Weight = 0.46774193548387094D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell1.CanGrow = false;
            this.xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell1.StylePriority.UseBorderColor = false;
            this.xrTableCell1.StylePriority.UseBorders = false;
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.StylePriority.UseForeColor = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Text = "Data";
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell1.Weight = 0.054602605345909425D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseBorderColor = false;
            this.xrTableCell6.StylePriority.UseBorders = false;
            this.xrTableCell6.StylePriority.UseForeColor = false;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Text = "Tipo";
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell6.Weight = 0.051651096318054826D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCell2.BorderColor = System.Drawing.Color.Black;
            this.xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell2.CanGrow = false;
            this.xrTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCell2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell2.StylePriority.UseBackColor = false;
            this.xrTableCell2.StylePriority.UseBorderColor = false;
            this.xrTableCell2.StylePriority.UseBorders = false;
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.StylePriority.UseForeColor = false;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "0h";
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell2.Weight = 0.029514944161814514D;
            // 
            // xrTableCellDay1
            // 
            this.xrTableCellDay1.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay1.CanGrow = false;
            this.xrTableCellDay1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay1.Name = "xrTableCellDay1";
            this.xrTableCellDay1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay1.StylePriority.UseBorderColor = false;
            this.xrTableCellDay1.StylePriority.UseBorders = false;
            this.xrTableCellDay1.StylePriority.UseFont = false;
            this.xrTableCellDay1.StylePriority.UseForeColor = false;
            this.xrTableCellDay1.Text = "1h";
            this.xrTableCellDay1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay1.Weight = 0.02951490146066741D;
            // 
            // xrTableCellDay2
            // 
            this.xrTableCellDay2.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay2.CanGrow = false;
            this.xrTableCellDay2.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay2.Name = "xrTableCellDay2";
            this.xrTableCellDay2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay2.StylePriority.UseBorderColor = false;
            this.xrTableCellDay2.StylePriority.UseBorders = false;
            this.xrTableCellDay2.StylePriority.UseFont = false;
            this.xrTableCellDay2.StylePriority.UseForeColor = false;
            this.xrTableCellDay2.Text = "2h";
            this.xrTableCellDay2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay2.Weight = 0.02951493523781438D;
            // 
            // xrTableCellDay3
            // 
            this.xrTableCellDay3.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay3.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay3.CanGrow = false;
            this.xrTableCellDay3.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay3.Name = "xrTableCellDay3";
            this.xrTableCellDay3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay3.StylePriority.UseBorderColor = false;
            this.xrTableCellDay3.StylePriority.UseBorders = false;
            this.xrTableCellDay3.StylePriority.UseFont = false;
            this.xrTableCellDay3.StylePriority.UseForeColor = false;
            this.xrTableCellDay3.Text = "3h";
            this.xrTableCellDay3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay3.Weight = 0.029514923978765407D;
            // 
            // xrTableCellDay4
            // 
            this.xrTableCellDay4.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay4.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay4.CanGrow = false;
            this.xrTableCellDay4.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay4.Name = "xrTableCellDay4";
            this.xrTableCellDay4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay4.StylePriority.UseBorderColor = false;
            this.xrTableCellDay4.StylePriority.UseBorders = false;
            this.xrTableCellDay4.StylePriority.UseFont = false;
            this.xrTableCellDay4.StylePriority.UseForeColor = false;
            this.xrTableCellDay4.Text = "4h";
            this.xrTableCellDay4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay4.Weight = 0.029514923978765394D;
            // 
            // xrTableCellDay5
            // 
            this.xrTableCellDay5.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay5.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay5.CanGrow = false;
            this.xrTableCellDay5.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay5.Name = "xrTableCellDay5";
            this.xrTableCellDay5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay5.StylePriority.UseBorderColor = false;
            this.xrTableCellDay5.StylePriority.UseBorders = false;
            this.xrTableCellDay5.StylePriority.UseFont = false;
            this.xrTableCellDay5.StylePriority.UseForeColor = false;
            this.xrTableCellDay5.Text = "5h";
            this.xrTableCellDay5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay5.Weight = 0.029514901460667403D;
            // 
            // xrTableCellDay6
            // 
            this.xrTableCellDay6.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay6.CanGrow = false;
            this.xrTableCellDay6.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay6.Name = "xrTableCellDay6";
            this.xrTableCellDay6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay6.StylePriority.UseBorderColor = false;
            this.xrTableCellDay6.StylePriority.UseBorders = false;
            this.xrTableCellDay6.StylePriority.UseFont = false;
            this.xrTableCellDay6.StylePriority.UseForeColor = false;
            this.xrTableCellDay6.Text = "6h";
            this.xrTableCellDay6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay6.Weight = 0.029514946496863384D;
            // 
            // xrTableCellDay7
            // 
            this.xrTableCellDay7.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay7.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay7.CanGrow = false;
            this.xrTableCellDay7.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay7.Name = "xrTableCellDay7";
            this.xrTableCellDay7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay7.StylePriority.UseBorderColor = false;
            this.xrTableCellDay7.StylePriority.UseBorders = false;
            this.xrTableCellDay7.StylePriority.UseFont = false;
            this.xrTableCellDay7.StylePriority.UseForeColor = false;
            this.xrTableCellDay7.Text = "7h";
            this.xrTableCellDay7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay7.Weight = 0.02951490146066739D;
            // 
            // xrTableCellDay8
            // 
            this.xrTableCellDay8.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay8.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay8.CanGrow = false;
            this.xrTableCellDay8.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay8.Name = "xrTableCellDay8";
            this.xrTableCellDay8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay8.StylePriority.UseBorderColor = false;
            this.xrTableCellDay8.StylePriority.UseBorders = false;
            this.xrTableCellDay8.StylePriority.UseFont = false;
            this.xrTableCellDay8.StylePriority.UseForeColor = false;
            this.xrTableCellDay8.Text = "8h";
            this.xrTableCellDay8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay8.Weight = 0.029514923978765404D;
            // 
            // xrTableCellDay9
            // 
            this.xrTableCellDay9.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay9.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay9.CanGrow = false;
            this.xrTableCellDay9.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay9.Name = "xrTableCellDay9";
            this.xrTableCellDay9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay9.StylePriority.UseBorderColor = false;
            this.xrTableCellDay9.StylePriority.UseBorders = false;
            this.xrTableCellDay9.StylePriority.UseFont = false;
            this.xrTableCellDay9.StylePriority.UseForeColor = false;
            this.xrTableCellDay9.Text = "9h";
            this.xrTableCellDay9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay9.Weight = 0.029514943593267638D;
            // 
            // xrTableCellDay10
            // 
            this.xrTableCellDay10.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay10.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay10.CanGrow = false;
            this.xrTableCellDay10.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay10.Name = "xrTableCellDay10";
            this.xrTableCellDay10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay10.StylePriority.UseBorderColor = false;
            this.xrTableCellDay10.StylePriority.UseBorders = false;
            this.xrTableCellDay10.StylePriority.UseFont = false;
            this.xrTableCellDay10.StylePriority.UseForeColor = false;
            this.xrTableCellDay10.Text = "10h";
            this.xrTableCellDay10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay10.Weight = 0.02951487603897369D;
            // 
            // xrTableCellDay11
            // 
            this.xrTableCellDay11.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay11.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay11.CanGrow = false;
            this.xrTableCellDay11.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay11.Name = "xrTableCellDay11";
            this.xrTableCellDay11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay11.StylePriority.UseBorderColor = false;
            this.xrTableCellDay11.StylePriority.UseBorders = false;
            this.xrTableCellDay11.StylePriority.UseFont = false;
            this.xrTableCellDay11.StylePriority.UseForeColor = false;
            this.xrTableCellDay11.Text = "11h";
            this.xrTableCellDay11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay11.Weight = 0.0295149675631635D;
            // 
            // xrTableCellDay12
            // 
            this.xrTableCellDay12.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay12.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay12.CanGrow = false;
            this.xrTableCellDay12.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay12.Name = "xrTableCellDay12";
            this.xrTableCellDay12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay12.StylePriority.UseBorderColor = false;
            this.xrTableCellDay12.StylePriority.UseBorders = false;
            this.xrTableCellDay12.StylePriority.UseFont = false;
            this.xrTableCellDay12.StylePriority.UseForeColor = false;
            this.xrTableCellDay12.Text = "12h";
            this.xrTableCellDay12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay12.Weight = 0.029514919623371792D;
            // 
            // xrTableCellDay13
            // 
            this.xrTableCellDay13.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay13.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay13.CanGrow = false;
            this.xrTableCellDay13.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay13.Name = "xrTableCellDay13";
            this.xrTableCellDay13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay13.StylePriority.UseBorderColor = false;
            this.xrTableCellDay13.StylePriority.UseBorders = false;
            this.xrTableCellDay13.StylePriority.UseFont = false;
            this.xrTableCellDay13.StylePriority.UseForeColor = false;
            this.xrTableCellDay13.Text = "13h";
            this.xrTableCellDay13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay13.Weight = 0.029514969014961374D;
            // 
            // xrTableCellDay14
            // 
            this.xrTableCellDay14.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay14.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay14.CanGrow = false;
            this.xrTableCellDay14.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay14.Name = "xrTableCellDay14";
            this.xrTableCellDay14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay14.StylePriority.UseBorderColor = false;
            this.xrTableCellDay14.StylePriority.UseBorders = false;
            this.xrTableCellDay14.StylePriority.UseFont = false;
            this.xrTableCellDay14.StylePriority.UseForeColor = false;
            this.xrTableCellDay14.Text = "14h";
            this.xrTableCellDay14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay14.Weight = 0.029514921164003134D;
            // 
            // xrTableCellDay15
            // 
            this.xrTableCellDay15.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay15.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay15.CanGrow = false;
            this.xrTableCellDay15.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay15.Name = "xrTableCellDay15";
            this.xrTableCellDay15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay15.StylePriority.UseBorderColor = false;
            this.xrTableCellDay15.StylePriority.UseBorders = false;
            this.xrTableCellDay15.StylePriority.UseFont = false;
            this.xrTableCellDay15.StylePriority.UseForeColor = false;
            this.xrTableCellDay15.Text = "15h";
            this.xrTableCellDay15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay15.Weight = 0.029514876127807163D;
            // 
            // xrTableCellDay16
            // 
            this.xrTableCellDay16.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay16.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay16.CanGrow = false;
            this.xrTableCellDay16.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay16.Name = "xrTableCellDay16";
            this.xrTableCellDay16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay16.StylePriority.UseBorderColor = false;
            this.xrTableCellDay16.StylePriority.UseBorders = false;
            this.xrTableCellDay16.StylePriority.UseFont = false;
            this.xrTableCellDay16.StylePriority.UseForeColor = false;
            this.xrTableCellDay16.Text = "16h";
            this.xrTableCellDay16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay16.Weight = 0.029514966200199118D;
            // 
            // xrTableCellDay17
            // 
            this.xrTableCellDay17.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay17.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay17.CanGrow = false;
            this.xrTableCellDay17.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay17.Name = "xrTableCellDay17";
            this.xrTableCellDay17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay17.StylePriority.UseBorderColor = false;
            this.xrTableCellDay17.StylePriority.UseBorders = false;
            this.xrTableCellDay17.StylePriority.UseFont = false;
            this.xrTableCellDay17.StylePriority.UseForeColor = false;
            this.xrTableCellDay17.Text = "17h";
            this.xrTableCellDay17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay17.Weight = 0.029514921164003158D;
            // 
            // xrTableCellDay18
            // 
            this.xrTableCellDay18.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay18.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay18.CanGrow = false;
            this.xrTableCellDay18.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay18.Name = "xrTableCellDay18";
            this.xrTableCellDay18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay18.StylePriority.UseBorderColor = false;
            this.xrTableCellDay18.StylePriority.UseBorders = false;
            this.xrTableCellDay18.StylePriority.UseFont = false;
            this.xrTableCellDay18.StylePriority.UseForeColor = false;
            this.xrTableCellDay18.Text = "18h";
            this.xrTableCellDay18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay18.Weight = 0.029514921164003144D;
            // 
            // xrTableCellDay19
            // 
            this.xrTableCellDay19.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay19.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay19.CanGrow = false;
            this.xrTableCellDay19.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay19.Name = "xrTableCellDay19";
            this.xrTableCellDay19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay19.StylePriority.UseBorderColor = false;
            this.xrTableCellDay19.StylePriority.UseBorders = false;
            this.xrTableCellDay19.StylePriority.UseFont = false;
            this.xrTableCellDay19.StylePriority.UseForeColor = false;
            this.xrTableCellDay19.Text = "19h";
            this.xrTableCellDay19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay19.Weight = 0.029514966200199125D;
            // 
            // xrTableCellDay20
            // 
            this.xrTableCellDay20.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay20.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay20.CanGrow = false;
            this.xrTableCellDay20.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay20.Name = "xrTableCellDay20";
            this.xrTableCellDay20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay20.StylePriority.UseBorderColor = false;
            this.xrTableCellDay20.StylePriority.UseBorders = false;
            this.xrTableCellDay20.StylePriority.UseFont = false;
            this.xrTableCellDay20.StylePriority.UseForeColor = false;
            this.xrTableCellDay20.Text = "20h";
            this.xrTableCellDay20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay20.Weight = 0.029514921075169682D;
            // 
            // xrTableCellDay21
            // 
            this.xrTableCellDay21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.xrTableCellDay21.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay21.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay21.CanGrow = false;
            this.xrTableCellDay21.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay21.Name = "xrTableCellDay21";
            this.xrTableCellDay21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay21.StylePriority.UseBackColor = false;
            this.xrTableCellDay21.StylePriority.UseBorderColor = false;
            this.xrTableCellDay21.StylePriority.UseBorders = false;
            this.xrTableCellDay21.StylePriority.UseFont = false;
            this.xrTableCellDay21.StylePriority.UseForeColor = false;
            this.xrTableCellDay21.Text = "21h";
            this.xrTableCellDay21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay21.Weight = 0.029514921075169672D;
            // 
            // xrTableCellDay22
            // 
            this.xrTableCellDay22.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay22.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay22.CanGrow = false;
            this.xrTableCellDay22.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay22.Name = "xrTableCellDay22";
            this.xrTableCellDay22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay22.StylePriority.UseBorderColor = false;
            this.xrTableCellDay22.StylePriority.UseBorders = false;
            this.xrTableCellDay22.StylePriority.UseFont = false;
            this.xrTableCellDay22.StylePriority.UseForeColor = false;
            this.xrTableCellDay22.Text = "22h";
            this.xrTableCellDay22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay22.Weight = 0.029515012599359482D;
            // 
            // xrTableCellDay23
            // 
            this.xrTableCellDay23.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay23.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay23.CanGrow = false;
            this.xrTableCellDay23.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay23.Name = "xrTableCellDay23";
            this.xrTableCellDay23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay23.StylePriority.UseBorderColor = false;
            this.xrTableCellDay23.StylePriority.UseBorders = false;
            this.xrTableCellDay23.StylePriority.UseFont = false;
            this.xrTableCellDay23.StylePriority.UseForeColor = false;
            this.xrTableCellDay23.Text = "23h";
            this.xrTableCellDay23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay23.Weight = 0.029514922526967517D;
            // 
            // xrTableCellDay24
            // 
            this.xrTableCellDay24.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellDay24.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellDay24.CanGrow = false;
            this.xrTableCellDay24.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellDay24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.xrTableCellDay24.Name = "xrTableCellDay24";
            this.xrTableCellDay24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCellDay24.StylePriority.UseBorderColor = false;
            this.xrTableCellDay24.StylePriority.UseBorders = false;
            this.xrTableCellDay24.StylePriority.UseFont = false;
            this.xrTableCellDay24.StylePriority.UseForeColor = false;
            this.xrTableCellDay24.Text = "Total";
            this.xrTableCellDay24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCellDay24.Weight = 0.02951463275262919D;
            // 
            // XtraReportTotalsTemperature
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.TopMargin,
            this.BottomMargin,
            this.PageFooter,
            this.GroupHeader1});
            this.Landscape = true;
            this.Margins = new DevExpress.Drawing.DXMargins(10F, 15F, 12F, 11F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "24.2";
            this.DataSourceRowChanged += new DevExpress.XtraReports.UI.DataSourceRowEventHandler(this.XtraReportTotalsTemperature_DataSourceRowChanged);
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue23;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
    }
}
