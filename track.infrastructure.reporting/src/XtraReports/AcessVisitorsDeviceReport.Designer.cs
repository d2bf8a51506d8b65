using track.infrastructure.reporting.Properties;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using System.Collections.Generic;
using track.application.Dtos.Reports;
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;

namespace track.infrastructure.reporting.XtraReports {
    public class XtraReportAccessVisitorsMovements : DevExpress.XtraReports.UI.XtraReport {
        private readonly ILogicContext _logic;
        IContainer components;

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellScheduleHours;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellBreaksTime;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLabel xrLabelTimePeriod;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellInfoString;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellHeaderInfoString;

        public XtraReportAccessVisitorsMovements(ILogicContext logic) {
            InitializeComponent();
            _logic = logic;
            setLanguage();
        }

        public void addReportData(IReadOnlyList<ReportAccessVisitorsMovementsDto> rows, string timePeriod, bool brandConfig) {
            try {
                if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0)) {
                    xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
                }
            } catch {
                // Image unavailable — banner stays at the .Designer default.
            }

            xrLabelTimePeriod.Text = timePeriod;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            setLanguage();
            DataSource = rows;
        }

        static System.Drawing.Bitmap Bytes2Bitmap(byte[] bytes) {
            using (var ms = new System.IO.MemoryStream(bytes)) {
                return new System.Drawing.Bitmap(ms);
            }
        }

        void setLanguage() {
            xrTableCell4.Text = track.resources.Resources.Localization.Resx.Number;
            xrTableCell8.Text = track.resources.Resources.Localization.Resx.Visitor;
            xrTableCell5.Text = track.resources.Resources.Localization.Resx.Company;
            xrTableCell10.Text = track.resources.Resources.Localization.Resx.Access;
            xrTableCell1.Text = track.resources.Resources.Localization.Resx.Date;
            xrTableCell2.Text = track.resources.Resources.Localization.Resx.Device;
            xrTableCell3.Text = track.resources.Resources.Localization.Resx.Localization;
            xrLabel1.Text = track.resources.Resources.Localization.Resx.User + ":";
            xrLabel3.Text = track.resources.Resources.Localization.Resx.Period1 + ":";
            xrLabel_report.Text = track.resources.Resources.Localization.Resx.Report;
            xrLabelReportTitle.Text = track.resources.Resources.Localization.Resx.GuestAccess;
            xrLabel_DateHour.Text = track.resources.Resources.Localization.Resx.DateHour + ":";
            xrPageInfo.TextFormatString = track.resources.Resources.Localization.Resx.Page0Of1;
            xrTableCellHeaderInfoString.Text = track.resources.Resources.Localization.Resx.Description;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellScheduleHours = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellBreaksTime = new DevExpress.XtraReports.UI.XRTableCell();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelTimePeriod = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel_report = new DevExpress.XtraReports.UI.XRLabel();
            xrPictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
            xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLabel_DateHour = new DevExpress.XtraReports.UI.XRLabel();
            xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLabelUsername = new DevExpress.XtraReports.UI.XRLabel();
            xrTableCellHeaderInfoString = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellInfoString = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            Detail.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable3});
            Detail.HeightF = 25F;
            Detail.Name = "Detail";
            Detail.OddStyleName = "xrControlStyle1";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.StylePriority.UseBorders = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrTable3
            //
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable3.Name = "xrTable3";
            xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            xrTableRow3});
            xrTable3.SizeF = new System.Drawing.SizeF(1099F, 25F);
            xrTable3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrTableRow3
            //
            xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrTableCell12,
            xrTableCell9,
            xrTableCell11,
            xrTableCellScheduleHours,
            xrTableCellInfoString,
            xrTableCell6,
            xrTableCell7,
            xrTableCellBreaksTime});
            xrTableRow3.Name = "xrTableRow3";
            xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTableRow3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableRow3.Weight = 1D;
            //
            // xrTableCell12 — Number
            //
            xrTableCell12.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCell12.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell12.StylePriority.UseBorders = false;
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            xrTableCell12.Text = "[Number]";
            xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell12.Weight = 0.083333333333333329D;
            //
            // xrTableCell9 — Visitor
            //
            xrTableCell9.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCell9.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell9.StylePriority.UseBorders = false;
            xrTableCell9.StylePriority.UseFont = false;
            xrTableCell9.StylePriority.UseTextAlignment = false;
            xrTableCell9.Text = "[Name]";
            xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell9.Weight = 0.19444444444444445D;
            //
            // xrTableCell11 — Company
            //
            xrTableCell11.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCell11.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell11.StylePriority.UseBorders = false;
            xrTableCell11.StylePriority.UseFont = false;
            xrTableCell11.StylePriority.UseTextAlignment = false;
            xrTableCell11.Text = "[CompanyDecrypt]";
            xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell11.Weight = 0.1388888888888889D;
            //
            // xrTableCellScheduleHours — Access (MovimentsType mapping)
            //
            xrTableCellScheduleHours.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCellScheduleHours.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellScheduleHours.Name = "xrTableCellScheduleHours";
            xrTableCellScheduleHours.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellScheduleHours.StylePriority.UseBorders = false;
            xrTableCellScheduleHours.StylePriority.UseFont = false;
            xrTableCellScheduleHours.Text = "[MovimentsType]";
            xrTableCellScheduleHours.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellScheduleHours.Weight = 0.13D;
            //
            // xrTableCell6 — Date
            //
            xrTableCell6.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCell6.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.Text = "[Date]";
            xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell6.Weight = 0.15777777777777777D;
            //
            // xrTableCell7 — Device
            //
            xrTableCell7.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCell7.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell7.StylePriority.UseBorders = false;
            xrTableCell7.StylePriority.UseFont = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.Text = "[DeviceName]";
            xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell7.Weight = 0.13777777777777778D;
            //
            // xrTableCellBreaksTime — Location
            //
            xrTableCellBreaksTime.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCellBreaksTime.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellBreaksTime.Name = "xrTableCellBreaksTime";
            xrTableCellBreaksTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellBreaksTime.StylePriority.UseBorders = false;
            xrTableCellBreaksTime.StylePriority.UseFont = false;
            xrTableCellBreaksTime.Text = "[Location]";
            xrTableCellBreaksTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellBreaksTime.Weight = 0.15777777777777777D;
            //
            // xrTable2
            //
            xrTable2.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            xrTableRow2});
            xrTable2.SizeF = new System.Drawing.SizeF(1099F, 42F);
            xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrTableRow2
            //
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrTableCell4,
            xrTableCell8,
            xrTableCell5,
            xrTableCell10,
            xrTableCellHeaderInfoString,
            xrTableCell1,
            xrTableCell2,
            xrTableCell3});
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTableRow2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableRow2.Weight = 1D;
            //
            // xrTableCell4 — Number header (column 1)
            //
            xrTableCell4.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell4.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell4.StylePriority.UseBackColor = false;
            xrTableCell4.StylePriority.UseBorderColor = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UseForeColor = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.Text = "N\u009Dmero";
            xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell4.Weight = 0.083333333333333329D;
            //
            // xrTableCell8 — Visitor
            //
            xrTableCell8.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell8.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell8.StylePriority.UseBackColor = false;
            xrTableCell8.StylePriority.UseBorderColor = false;
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UseForeColor = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.Text = "Funcion\u009Drio";
            xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell8.Weight = 0.19444444444444445D;
            //
            // xrTableCell5 — Company
            //
            xrTableCell5.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell5.StylePriority.UseBackColor = false;
            xrTableCell5.StylePriority.UseBorderColor = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UseForeColor = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.Text = "Empresa";
            xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell5.Weight = 0.1388888888888889D;
            //
            // xrTableCell10 — Access
            //
            xrTableCell10.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell10.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell10.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCell10.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell10.StylePriority.UseBackColor = false;
            xrTableCell10.StylePriority.UseBorderColor = false;
            xrTableCell10.StylePriority.UseBorders = false;
            xrTableCell10.StylePriority.UseFont = false;
            xrTableCell10.StylePriority.UseForeColor = false;
            xrTableCell10.Text = "Acesso";
            xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell10.Weight = 0.13D;
            //
            // xrTableCell1 — Date
            //
            xrTableCell1.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell1.StylePriority.UseBackColor = false;
            xrTableCell1.StylePriority.UseBorderColor = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UseForeColor = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.Text = "Data";
            xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell1.Weight = 0.15666666666666668D;
            //
            // xrTableCell2 — Device
            //
            xrTableCell2.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell2.StylePriority.UseBackColor = false;
            xrTableCell2.StylePriority.UseBorderColor = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UseForeColor = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.Text = "Terminal";
            xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell2.Weight = 0.13777777777777778D;
            //
            // xrTableCell3 — Location
            //
            xrTableCell3.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell3.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell3.StylePriority.UseBackColor = false;
            xrTableCell3.StylePriority.UseBorderColor = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UseForeColor = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.Text = "Localiza\u009D\u009Do";
            xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell3.Weight = 0.15888888888888889D;
            //
            // PageHeader
            //
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable2});
            PageHeader.HeightF = 42F;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // TopMargin
            //
            TopMargin.HeightF = 20F;
            TopMargin.Name = "TopMargin";
            //
            // BottomMargin
            //
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            //
            // ReportHeader
            //
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel3,
            xrLabelTimePeriod,
            xrLabelReportTitle,
            xrLabel_report,
            xrPictureBox3,
            xrPictureBox1});
            ReportHeader.HeightF = 102.7917F;
            ReportHeader.Name = "ReportHeader";
            //
            // xrLabel3 — Period label
            //
            xrLabel3.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabel3.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 76.7917F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new System.Drawing.SizeF(64.58333F, 17.04166F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Per\u009Dodo:";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabelTimePeriod
            //
            xrLabelTimePeriod.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelTimePeriod.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelTimePeriod.LocationFloat = new DevExpress.Utils.PointFloat(64.58335F, 76.79172F);
            xrLabelTimePeriod.Name = "xrLabelTimePeriod";
            xrLabelTimePeriod.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelTimePeriod.SizeF = new System.Drawing.SizeF(1034.416F, 17.04167F);
            xrLabelTimePeriod.StylePriority.UseBackColor = false;
            xrLabelTimePeriod.StylePriority.UseFont = false;
            xrLabelTimePeriod.Text = "xrLabelTimePeriod";
            xrLabelTimePeriod.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabelReportTitle
            //
            xrLabelReportTitle.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
                new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(619.8333F, 27.08335F);
            xrLabelReportTitle.Name = "xrLabelReportTitle";
            xrLabelReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            xrLabelReportTitle.StylePriority.UseFont = false;
            xrLabelReportTitle.StylePriority.UsePadding = false;
            xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            xrLabelReportTitle.Text = "Acessos visitantes";
            xrLabelReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            //
            // xrLabel_report
            //
            xrLabel_report.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Italic, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
                new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(619.8333F, 0F);
            xrLabel_report.Name = "xrLabel_report";
            xrLabel_report.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
            xrLabel_report.StylePriority.UseFont = false;
            xrLabel_report.StylePriority.UseTextAlignment = false;
            xrLabel_report.Text = "Relat\u009Drio";
            xrLabel_report.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            //
            // xrPictureBox3
            //
            xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(track.infrastructure.reporting.Properties.ReportResources.r_acessos_visitantes_parques_xl, true);
            xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1035F, 0.5833308F);
            xrPictureBox3.Name = "xrPictureBox3";
            xrPictureBox3.SizeF = new System.Drawing.SizeF(64F, 64F);
            xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            //
            // xrPictureBox1 — company logo
            //
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(track.infrastructure.reporting.Properties.ReportResources.report_logo, true);
            xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPictureBox1.Name = "xrPictureBox1";
            xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            //
            // xrControlStyle1
            //
            xrControlStyle1.BackColor = System.Drawing.Color.Gainsboro;
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            //
            // PageFooter
            //
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrPageInfo1,
            xrLabel_DateHour,
            xrLine3,
            xrLine2,
            xrLabel1,
            xrPageInfo,
            xrLabelUsername});
            PageFooter.HeightF = 31F;
            PageFooter.Name = "PageFooter";
            //
            // xrPageInfo1
            //
            xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(90.04186F, 7.999992F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 23F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            //
            // xrLabel_DateHour
            //
            xrLabel_DateHour.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(1.5F, 8F);
            xrLabel_DateHour.Name = "xrLabel_DateHour";
            xrLabel_DateHour.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel_DateHour.StylePriority.UseFont = false;
            xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            xrLabel_DateHour.Text = "Data / Hora:";
            //
            // xrLine3
            //
            xrLine3.BorderColor = System.Drawing.Color.Black;
            xrLine3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(30)))), ((int)(((byte)(76)))));
            xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            xrLine3.LineWidth = 2F;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(1.499939F, 0F);
            xrLine3.Name = "xrLine3";
            xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine3.SizeF = new System.Drawing.SizeF(1097.5F, 8F);
            xrLine3.StylePriority.UseBorderColor = false;
            xrLine3.StylePriority.UseForeColor = false;
            //
            // xrLine2
            //
            xrLine2.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(538.6665F, 7.999992F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new System.Drawing.SizeF(33.33331F, 23F);
            //
            // xrLabel1 — 'Utilizador:' caption before xrLabelUsername
            //
            xrLabel1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(571.9999F, 7.999992F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Utilizador:";
            //
            // xrPageInfo
            //
            xrPageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(976.0831F, 7.999992F);
            xrPageInfo.Name = "xrPageInfo";
            xrPageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
            xrPageInfo.StylePriority.UseFont = false;
            xrPageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrPageInfo.TextFormatString = "P\u009Dgina {0 } de {1}";
            //
            // xrLabelUsername
            //
            xrLabelUsername.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(660.5418F, 7.999992F);
            xrLabelUsername.Name = "xrLabelUsername";
            xrLabelUsername.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            xrLabelUsername.StylePriority.UseFont = false;
            xrLabelUsername.Text = "xrLabelUsername";
            //
            // xrTableCellHeaderInfoString
            //
            xrTableCellHeaderInfoString.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCellHeaderInfoString.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCellHeaderInfoString.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCellHeaderInfoString.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellHeaderInfoString.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCellHeaderInfoString.Multiline = true;
            xrTableCellHeaderInfoString.Name = "xrTableCellHeaderInfoString";
            xrTableCellHeaderInfoString.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellHeaderInfoString.StylePriority.UseBackColor = false;
            xrTableCellHeaderInfoString.StylePriority.UseBorderColor = false;
            xrTableCellHeaderInfoString.StylePriority.UseBorders = false;
            xrTableCellHeaderInfoString.StylePriority.UseFont = false;
            xrTableCellHeaderInfoString.StylePriority.UseForeColor = false;
            xrTableCellHeaderInfoString.Text = "Descri\u009D\u009Do";
            xrTableCellHeaderInfoString.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellHeaderInfoString.Weight = 0.13D;
            //
            // xrTableCellInfoString
            //
            xrTableCellInfoString.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            xrTableCellInfoString.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellInfoString.Multiline = true;
            xrTableCellInfoString.Name = "xrTableCellInfoString";
            xrTableCellInfoString.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellInfoString.StylePriority.UseBorders = false;
            xrTableCellInfoString.StylePriority.UseFont = false;
            xrTableCellInfoString.Text = "[InfoString]";
            xrTableCellInfoString.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellInfoString.Weight = 0.13D;
            //
            // XtraReportAccessVisitorsMovements
            //
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail,
            PageHeader,
            TopMargin,
            BottomMargin,
            ReportHeader,
            PageFooter});
            Landscape = true;
            Margins = new DevExpress.Drawing.DXMargins(40F, 30F, 20F, 0F);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            xrControlStyle1});
            Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
