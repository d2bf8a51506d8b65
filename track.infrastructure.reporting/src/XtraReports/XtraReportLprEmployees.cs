/*
 * Builds a landscape A4 report whose detail rows show number, name, department, access, date,
 * plate, device, movement direction and location for each access row. The constructor lays out the
 * bands and writes localized headings. addReportData then sets the logo, the period text and the
 * footer username, and assigns the rows as the data source, so it must run before the report is
 * created or exported. The logic context is the shared state that supplies both the logo bytes and
 * the current user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.Drawing;
using track.domain.Entities;
using track.application.Interfaces;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using System.Drawing;
using track.application.Dtos.Reports;

namespace track.infrastructure.reporting.XtraReports
{
    /// <summary>
    /// Landscape A4 report of plate-recognition access rows; header cells in the page header line
    /// up with the detail cells by matching weights, so a column change needs both tables edited
    /// together.
    /// </summary>
    public class XtraReportLprEmployees : XtraReport
    {
        /// <summary>
        /// Kept from the constructor but first read in addReportData, which dereferences
        /// Parameters.ParametersDto and EmployeeDetails.User without null checks.
        /// </summary>
        private readonly ILogicContext _logic;

        private System.ComponentModel.IContainer components = null;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        /// <summary>
        /// Despite its name, this is the fourth detail column and prints [AccessLabel] under the
        /// access heading.
        /// </summary>
        private XRTableCell xrTableCellScheduleHours;
        /// <summary>
        /// Despite its name, this is the last detail column and prints [Location].
        /// </summary>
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
        /// <summary>
        /// Public, like the title label below, so callers can reach it, but any text set before
        /// addReportData is replaced when setLanguage runs again.
        /// </summary>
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
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell15;

        public XtraReportLprEmployees(ILogicContext logic)
        {
            // Must come before setLanguage, which writes into controls created here and would
            // otherwise hit null fields.
            InitializeComponent();
            _logic = logic;
            setLanguage();
        }

        public void addReportData(IReadOnlyList<ReportLprEmployeeAccessRowDto> rows, string timePeriod, bool brandConfig)
        {
            // When brandConfig is true the logo bytes are read even if they are null or empty, so
            // the conversion must cope with that case; otherwise the built-in logo resource stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                // Replaces the built-in logo that InitializeComponent puts in this picture box.
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // Printed exactly as passed; no date formatting happens here.
            xrLabelTimePeriod.Text = timePeriod;
            // Requires EmployeeDetails and its User to be set on the logic context before the
            // report is filled.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // Headings are set again here as well as in the constructor, so each fill writes the
            // current resource strings over the designer defaults.
            setLanguage();
            // Detail cells bind by bracketed field names such as [Plate] and [MovimentDirection],
            // which must match the row DTO property names exactly or the cells print blank.
            DataSource = rows;
        }

        /// <summary>
        /// The stream is left open because a Bitmap built from a stream needs that stream for the
        /// image's lifetime.
        /// </summary>
        private Bitmap Bytes2Bitmap(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            return new Bitmap(ms);
        }

        /// <summary>
        /// Heading cells sit in the same order as the detail cells, so xrTableCell4 heads [Number],
        /// xrTableCell15 heads [Plate], xrTableCell13 heads [MovimentDirection] and xrTableCell3
        /// heads [Location].
        /// </summary>
        private void setLanguage()
        {
            // The colon is appended here, so it appears whatever the resource text is.
            xrLabel2.Text = resources.Resources.Localization.Resx.User + ":";
            xrTableCell4.Text = resources.Resources.Localization.Resx.Number;
            xrTableCell8.Text = resources.Resources.Localization.Resx.Employee;
            xrTableCell5.Text = resources.Resources.Localization.Resx.Department;
            xrTableCell10.Text = resources.Resources.Localization.Resx.Access;
            xrTableCell1.Text = resources.Resources.Localization.Resx.Date;
            xrTableCell15.Text = resources.Resources.Localization.Resx.Registration;
            xrTableCell13.Text = resources.Resources.Localization.Resx.MovementDirection;
            xrTableCell2.Text = resources.Resources.Localization.Resx.Device;
            xrTableCell3.Text = resources.Resources.Localization.Resx.Localization;
            xrLabelReportTitle.Text = resources.Resources.Localization.Resx.UsersAccesses;
            xrLabelP.Text = resources.Resources.Localization.Resx.FilterDateRangePicker + ":";
            xrLabel_report.Text = resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = resources.Resources.Localization.Resx.DateHour + ":";
            // Must keep the {0} and {1} placeholders for current page and total pages.
            xrPageInfo.TextFormatString = resources.Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Only the designer container is disposed here; the base class handles the bands and
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both tables are 1099 units wide, which is the 1169 page width minus the 40 and 30 side
        /// margins. The nine detail weights add up to about 1, so each column gets roughly its
        /// weight times 1099: the number column gets 0.0625 × 1099 ≈ 69 units and the name column
        /// 0.1875 × 1099 ≈ 206. Header weights match the detail weights to within about 0.0002,
        /// which keeps the column borders aligned.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.xrTable3 = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCell12 = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCellScheduleHours = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrTableCell16 = new XRTableCell();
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
            this.xrTableCell15 = new XRTableCell();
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
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.SizeF = new SizeF(1099F, 25F);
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
            this.xrTableCell16,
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
            this.xrTableCell12.Text = "[Number]";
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
            this.xrTableCell9.Text = "[Name]";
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
            this.xrTableCell11.Text = "[DepartmentName]";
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
            this.xrTableCellScheduleHours.Text = "[AccessLabel]";
            this.xrTableCellScheduleHours.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCellScheduleHours.Weight = 0.10728387448703566D;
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
            this.xrTableCell6.Text = "[Date]";
            this.xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell6.Weight = 0.11089648932396322D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell16.Font = new DXFont("Arial", 8F);
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.StylePriority.UseBorders = false;
            this.xrTableCell16.StylePriority.UseFont = false;
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.Text = "[Plate]";
            this.xrTableCell16.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell16.Weight = 0.09593410119768364D;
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
            this.xrTableCell7.Text = "[DeviceName]";
            this.xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell7.Weight = 0.11638838024715989D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell14.Font = new DXFont("Arial", 8F);
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.StylePriority.UseBorders = false;
            this.xrTableCell14.StylePriority.UseFont = false;
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Text = "[MovimentDirection]";
            this.xrTableCell14.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell14.Weight = 0.11276880805960751D;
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
            this.xrTableCellBreaksTime.Weight = 0.0701542839132827D;
            // 
            // xrTable2
            // 
            this.xrTable2.Borders = BorderSide.All;
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new SizeF(1099F, 42F);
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
            this.xrTableCell15,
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
            this.xrTableCell4.BackColor = Color.WhiteSmoke;
            this.xrTableCell4.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell4.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell4.ForeColor = Color.FromArgb(64, 64, 64);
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
            this.xrTableCell8.BackColor = Color.WhiteSmoke;
            this.xrTableCell8.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell8.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell8.ForeColor = Color.FromArgb(64, 64, 64);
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
            this.xrTableCell5.BackColor = Color.WhiteSmoke;
            this.xrTableCell5.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell5.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell5.ForeColor = Color.FromArgb(64, 64, 64);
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
            this.xrTableCell10.BackColor = Color.WhiteSmoke;
            this.xrTableCell10.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell10.Borders = BorderSide.All;
            this.xrTableCell10.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell10.ForeColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell10.StylePriority.UseBackColor = false;
            this.xrTableCell10.StylePriority.UseBorderColor = false;
            this.xrTableCell10.StylePriority.UseBorders = false;
            this.xrTableCell10.StylePriority.UseFont = false;
            this.xrTableCell10.StylePriority.UseForeColor = false;
            this.xrTableCell10.Text = "Acesso";
            this.xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell10.Weight = 0.10744961850528183D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.BackColor = Color.WhiteSmoke;
            this.xrTableCell1.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell1.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell1.ForeColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell1.StylePriority.UseBackColor = false;
            this.xrTableCell1.StylePriority.UseBorderColor = false;
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.StylePriority.UseForeColor = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Text = "Data";
            this.xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell1.Weight = 0.11073076693429078D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.BackColor = Color.WhiteSmoke;
            this.xrTableCell15.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell15.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell15.ForeColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.StylePriority.UseBackColor = false;
            this.xrTableCell15.StylePriority.UseBorderColor = false;
            this.xrTableCell15.StylePriority.UseFont = false;
            this.xrTableCell15.StylePriority.UseForeColor = false;
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.Text = "Matrícula";
            this.xrTableCell15.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell15.Weight = 0.09593410119768363D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.BackColor = Color.WhiteSmoke;
            this.xrTableCell2.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell2.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell2.ForeColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell2.StylePriority.UseBackColor = false;
            this.xrTableCell2.StylePriority.UseBorderColor = false;
            this.xrTableCell2.StylePriority.UseFont = false;
            this.xrTableCell2.StylePriority.UseForeColor = false;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "Terminal";
            this.xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell2.Weight = 0.11638838492152351D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.BackColor = Color.WhiteSmoke;
            this.xrTableCell13.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell13.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell13.ForeColor = Color.FromArgb(64, 64, 64);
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
            this.xrTableCell13.Weight = 0.11276880805960754D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.BackColor = Color.WhiteSmoke;
            this.xrTableCell3.BorderColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell3.Font = new DXFont("Arial", 9F, DXFontStyle.Bold);
            this.xrTableCell3.ForeColor = Color.FromArgb(64, 64, 64);
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableCell3.StylePriority.UseBackColor = false;
            this.xrTableCell3.StylePriority.UseBorderColor = false;
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.StylePriority.UseForeColor = false;
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Text = "Localização";
            this.xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            this.xrTableCell3.Weight = 0.07015422370192519D;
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
            this.xrPictureBox1.ImageSource = new ImageSource(Properties.ReportResources.report_logo, true);
            this.xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new SizeF(225F, 75F);
            this.xrPictureBox1.Sizing = ImageSizeMode.StretchImage;
            // 
            // xrPictureBox3
            // 
            this.xrPictureBox3.ImageSource = new ImageSource(Properties.ReportResources.r_acessos_utilizadores_parques_xl, true);
            this.xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1035F, 0F);
            this.xrPictureBox3.Name = "xrPictureBox3";
            this.xrPictureBox3.SizeF = new SizeF(64F, 64F);
            this.xrPictureBox3.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrLabel_report
            // 
            this.xrLabel_report.Font = new DXFont("Arial", 14.25F, DXFontStyle.Italic, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] {
            new DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(637.0834F, 0F);
            this.xrLabel_report.Name = "xrLabel_report";
            this.xrLabel_report.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_report.SizeF = new SizeF(397.9167F, 27.08333F);
            this.xrLabel_report.StylePriority.UseFont = false;
            this.xrLabel_report.StylePriority.UseTextAlignment = false;
            this.xrLabel_report.Text = "Relatório";
            this.xrLabel_report.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabelReportTitle
            // 
            this.xrLabelReportTitle.Font = new DXFont("Arial", 14.25F, DXFontStyle.Bold, DXGraphicsUnit.Point, new DXFontAdditionalProperty[] {
            new DXFontAdditionalProperty("GdiCharSet", ((byte)(0)))});
            this.xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(637.0834F, 27.08333F);
            this.xrLabelReportTitle.Name = "xrLabelReportTitle";
            this.xrLabelReportTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelReportTitle.SizeF = new SizeF(397.9166F, 37.49997F);
            this.xrLabelReportTitle.StylePriority.UseFont = false;
            this.xrLabelReportTitle.StylePriority.UsePadding = false;
            this.xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelReportTitle.Text = "Acesso do utilizador";
            this.xrLabelReportTitle.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabelP
            // 
            this.xrLabelP.BackColor = Color.WhiteSmoke;
            this.xrLabelP.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabelP.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75.02084F);
            this.xrLabelP.Name = "xrLabelP";
            this.xrLabelP.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelP.SizeF = new SizeF(65.95834F, 17.04166F);
            this.xrLabelP.StylePriority.UseBackColor = false;
            this.xrLabelP.StylePriority.UseFont = false;
            this.xrLabelP.StylePriority.UseTextAlignment = false;
            this.xrLabelP.Text = "Período:";
            this.xrLabelP.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabelTimePeriod
            // 
            this.xrLabelTimePeriod.BackColor = Color.WhiteSmoke;
            this.xrLabelTimePeriod.Font = new DXFont("Arial", 9.75F);
            this.xrLabelTimePeriod.LocationFloat = new DevExpress.Utils.PointFloat(65.9584F, 75.02085F);
            this.xrLabelTimePeriod.Name = "xrLabelTimePeriod";
            this.xrLabelTimePeriod.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTimePeriod.SizeF = new SizeF(1033.041F, 17.04167F);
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
            this.xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(664.6251F, 7.999992F);
            this.xrLabelUsername.Name = "xrLabelUsername";
            this.xrLabelUsername.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelUsername.SizeF = new SizeF(311.4582F, 23F);
            this.xrLabelUsername.StylePriority.UseFont = false;
            this.xrLabelUsername.Text = "xrLabelUsername";
            // 
            // xrPageInfo
            // 
            this.xrPageInfo.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(976.0831F, 7.999992F);
            this.xrPageInfo.Name = "xrPageInfo";
            this.xrPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo.SizeF = new SizeF(122.9168F, 23F);
            this.xrPageInfo.StylePriority.UseFont = false;
            this.xrPageInfo.TextAlignment = TextAlignment.TopRight;
            this.xrPageInfo.TextFormatString = "Página {0 } de {1}";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(576.0831F, 7.999992F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new SizeF(88.54187F, 23F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Utilizador:";
            // 
            // xrLine2
            // 
            this.xrLine2.LineDirection = LineDirection.BackSlant;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(542.7498F, 7.999992F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new SizeF(33.33331F, 23F);
            // 
            // xrLine3
            // 
            this.xrLine3.BorderColor = Color.Black;
            this.xrLine3.ForeColor = Color.FromArgb(120, 30, 76);
            this.xrLine3.LineStyle = DXDashStyle.Dash;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(1.499939F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine3.SizeF = new SizeF(1097.5F, 8F);
            this.xrLine3.StylePriority.UseBorderColor = false;
            this.xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrLabel_DateHour
            // 
            this.xrLabel_DateHour.Font = new DXFont("Arial", 9.75F, DXFontStyle.Bold);
            this.xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(1.5F, 8F);
            this.xrLabel_DateHour.Name = "xrLabel_DateHour";
            this.xrLabel_DateHour.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel_DateHour.SizeF = new SizeF(88.54187F, 23F);
            this.xrLabel_DateHour.StylePriority.UseFont = false;
            this.xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            this.xrLabel_DateHour.Text = "Data / Hora:";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DXFont("Arial", 9.75F);
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(90.04186F, 7.999992F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new SizeF(275.3106F, 23.00001F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            // 
            // XtraReportLprEmployees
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
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
