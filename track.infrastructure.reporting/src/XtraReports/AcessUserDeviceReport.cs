/*
 * Builds a landscape A4 DevExpress report of access movements, with one table row per
 * ReportAccessEmployeeMovementsDto. The constructor lays out the bands with Portuguese placeholder
 * text, then replaces the captions with localized resource strings. A caller then passes the rows,
 * a period text and a branding flag to addReportData. That method swaps in the company logo from
 * the logic context parameters, fills the header and footer labels, re-applies localization and
 * binds the rows last.
 */
using track.application.Interfaces;
using track.application.Dtos.Reports;
using track.infrastructure.reporting.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace track.infrastructure.reporting.XtraReports {

    public class AcessUserDeviceReport : DevExpress.XtraReports.UI.XtraReport {
        #region Constructors

        /// <summary>
        /// _logic must be non-null, because addReportData reads the parameters and the current user
        /// through it.
        /// </summary>
        public AcessUserDeviceReport(ILogicContext logic) {
            InitializeComponent();
            _logic = logic;
            setLanguage();
        }

        #endregion Constructors

        #region Methods

        public void addReportData(IReadOnlyList<ReportAccessEmployeeMovementsDto> rows, string timePeriod, bool brandConfig) {
            try {
                // The logo is replaced when brandConfig is true, even without stored bytes, or
                // when the stored bytes are non-empty. Any exception in this block is swallowed,
                // so the picture box keeps the default resource logo set in InitializeComponent.
                if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0)) {
                    xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
                }
            } catch { }

            xrLabelTimePeriod.Text = timePeriod;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // Re-reads the resource strings so the captions follow the culture current at this
            // call, not only at construction. It also resets xrLabel_report and
            // xrLabelReportTitle, so any outside change to those public labels must come after
            // this call.
            setLanguage();
            // The detail cells resolve bracketed expressions such as [Number], [DeviceName] and
            // [movimentDirection] against these row objects. Renaming a DTO property therefore
            // requires the matching cell text to change too.
            this.DataSource = rows;
        }

        private static System.Drawing.Bitmap Bytes2Bitmap(byte[] bytes) {
            using (var ms = new System.IO.MemoryStream(bytes)) {
                return new System.Drawing.Bitmap(ms);
            }
        }

        /// <summary>
        /// Header cells are filled in the same left-to-right order as the detail cells that show
        /// the row fields.
        /// </summary>
        private void setLanguage() {
            xrLabel2.Text = track.resources.Resources.Localization.Resx.User + ":";


            xrTableCell4.Text = track.resources.Resources.Localization.Resx.Number;
            xrTableCell8.Text = track.resources.Resources.Localization.Resx.Employee;
            xrTableCell5.Text = track.resources.Resources.Localization.Resx.Department;
            xrTableCell10.Text = track.resources.Resources.Localization.Resx.Access;
            xrTableCell1.Text = track.resources.Resources.Localization.Resx.Date;
            xrTableCell2.Text = track.resources.Resources.Localization.Resx.Device;
            xrTableCell13.Text = track.resources.Resources.Localization.Resx.MovementDirection;
            xrTableCell3.Text = track.resources.Resources.Localization.Resx.Localization;

            xrLabelReportTitle.Text = track.resources.Resources.Localization.Resx.UserAcesses;
            xrLabelP.Text = track.resources.Resources.Localization.Resx.Period1 + ":";
            xrLabel_report.Text = track.resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = track.resources.Resources.Localization.Resx.DateHour + ":";

            // Page0Of1 becomes the format string, where {0} is the current page and {1} the total
            // page count.
            xrPageInfo.TextFormatString = track.resources.Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// components is never assigned in this class, so only the base disposal runs unless a
        /// container is set elsewhere.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The page is 1169 wide; minus the 40 left and 30 right margins this leaves 1099, the
        /// width of both the header table xrTable2 and the detail table xrTable3. Each table has
        /// eight cells whose weights pair up and sum to 1, so a weight of 0.0625 gives about 68.7
        /// units. Changing a weight in one table needs the same change in the other to keep the
        /// columns aligned.
        /// </summary>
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
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellBreaksTime = new DevExpress.XtraReports.UI.XRTableCell();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            xrPictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
            xrLabel_report = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelP = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelTimePeriod = new DevExpress.XtraReports.UI.XRLabel();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrLabelUsername = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel_DateHour = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable3 });
            Detail.HeightF = 25F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.StylePriority.UseBorders = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable3
            // 
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable3.Name = "xrTable3";
            xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow3 });
            xrTable3.SizeF = new System.Drawing.SizeF(1099F, 25F);
            xrTable3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell12, xrTableCell9, xrTableCell11, xrTableCellScheduleHours, xrTableCell6, xrTableCell7, xrTableCell14, xrTableCellBreaksTime });
            xrTableRow3.Name = "xrTableRow3";
            xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTableRow3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableRow3.Weight = 1D;
            // 
            // xrTableCell12
            // 
            xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell12.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell12.StylePriority.UseBorders = false;
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            xrTableCell12.Text = "[Number]";
            xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell12.Weight = 0.062499991522894954D;
            // 
            // xrTableCell9
            // 
            xrTableCell9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell9.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell9.StylePriority.UseBorders = false;
            xrTableCell9.StylePriority.UseFont = false;
            xrTableCell9.StylePriority.UseTextAlignment = false;
            xrTableCell9.Text = "[Name]";
            xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell9.Weight = 0.18750000847710505D;
            // 
            // xrTableCell11
            // 
            xrTableCell11.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell11.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell11.StylePriority.UseBorders = false;
            xrTableCell11.StylePriority.UseFont = false;
            xrTableCell11.StylePriority.UseTextAlignment = false;
            xrTableCell11.Text = "[DepartmentName]";
            xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell11.Weight = 0.13657406277126735D;
            // 
            // xrTableCellScheduleHours
            // 
            xrTableCellScheduleHours.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCellScheduleHours.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellScheduleHours.Name = "xrTableCellScheduleHours";
            xrTableCellScheduleHours.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellScheduleHours.StylePriority.UseBorders = false;
            xrTableCellScheduleHours.StylePriority.UseFont = false;
            xrTableCellScheduleHours.Text = "[MovimentsType]";
            xrTableCellScheduleHours.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellScheduleHours.Weight = 0.13967593722873267D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell6.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.Text = "[Date]";
            xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell6.Weight = 0.13462965223524304D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell7.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell7.StylePriority.UseBorders = false;
            xrTableCell7.StylePriority.UseFont = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.Text = "[DeviceName]";
            xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell7.Weight = 0.098379635281033D;
            // 
            // xrTableCell14
            // 
            xrTableCell14.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell14.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.StylePriority.UseBorders = false;
            xrTableCell14.StylePriority.UseFont = false;
            xrTableCell14.StylePriority.UseTextAlignment = false;
            xrTableCell14.Text = "[movimentDirection]";
            xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell14.Weight = 0.14120374891493054D;
            // 
            // xrTableCellBreaksTime
            // 
            xrTableCellBreaksTime.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCellBreaksTime.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellBreaksTime.Name = "xrTableCellBreaksTime";
            xrTableCellBreaksTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellBreaksTime.StylePriority.UseBorders = false;
            xrTableCellBreaksTime.StylePriority.UseFont = false;
            xrTableCellBreaksTime.Text = "[Location]";
            xrTableCellBreaksTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellBreaksTime.Weight = 0.0995369635687934D;
            // 
            // xrTable2
            // 
            xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable2.Name = "xrTable2";
            xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow2 });
            xrTable2.SizeF = new System.Drawing.SizeF(1099F, 42F);
            xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell4, xrTableCell8, xrTableCell5, xrTableCell10, xrTableCell1, xrTableCell2, xrTableCell13, xrTableCell3 });
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTableRow2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableRow2.Weight = 1D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell4.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell4.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell4.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell4.StylePriority.UseBackColor = false;
            xrTableCell4.StylePriority.UseBorderColor = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UseForeColor = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.Text = "Número";
            xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell4.Weight = 0.06249999152289497D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell8.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell8.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell8.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell8.StylePriority.UseBackColor = false;
            xrTableCell8.StylePriority.UseBorderColor = false;
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UseForeColor = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.Text = "Funcionário";
            xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell8.Weight = 0.18750000847710507D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell5.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell5.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell5.StylePriority.UseBackColor = false;
            xrTableCell5.StylePriority.UseBorderColor = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UseForeColor = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.Text = "Departamento";
            xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell5.Weight = 0.13657409667968748D;
            // 
            // xrTableCell10
            // 
            xrTableCell10.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell10.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell10.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell10.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell10.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell10.StylePriority.UseBackColor = false;
            xrTableCell10.StylePriority.UseBorderColor = false;
            xrTableCell10.StylePriority.UseBorders = false;
            xrTableCell10.StylePriority.UseFont = false;
            xrTableCell10.StylePriority.UseForeColor = false;
            xrTableCell10.Text = "Acesso";
            xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell10.Weight = 0.13967590332031254D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell1.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell1.StylePriority.UseBackColor = false;
            xrTableCell1.StylePriority.UseBorderColor = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UseForeColor = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.Text = "Data";
            xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell1.Weight = 0.134629652235243D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell2.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell2.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell2.StylePriority.UseBackColor = false;
            xrTableCell2.StylePriority.UseBorderColor = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UseForeColor = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.Text = "Terminal";
            xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell2.Weight = 0.09837958441840279D;
            // 
            // xrTableCell13
            // 
            xrTableCell13.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell13.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell13.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell13.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell13.StylePriority.UseBackColor = false;
            xrTableCell13.StylePriority.UseBorderColor = false;
            xrTableCell13.StylePriority.UseFont = false;
            xrTableCell13.StylePriority.UseForeColor = false;
            xrTableCell13.StylePriority.UsePadding = false;
            xrTableCell13.StylePriority.UseTextAlignment = false;
            xrTableCell13.Text = "Direção Movimento";
            xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell13.Weight = 0.14120374891493057D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell3.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell3.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell3.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell3.StylePriority.UseBackColor = false;
            xrTableCell3.StylePriority.UseBorderColor = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UseForeColor = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.Text = "Localização";
            xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell3.Weight = 0.0995370144314236D;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable2 });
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
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            BottomMargin.StylePriority.UsePadding = false;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPictureBox1, xrPictureBox3, xrLabel_report, xrLabelReportTitle, xrLabelP, xrLabelTimePeriod });
            ReportHeader.HeightF = 97.54172F;
            ReportHeader.Name = "ReportHeader";
            // 
            // xrPictureBox1
            // 
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(((System.Drawing.Image)(Properties.ReportResources.report_logo)), true);
            xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPictureBox1.Name = "xrPictureBox1";
            xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // xrPictureBox3
            // 
            xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(((System.Drawing.Image)(Properties.ReportResources.r_acessos_utilizadores_parques_xl)), true);
            xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1051.083F, 0F);
            xrPictureBox3.Name = "xrPictureBox3";
            xrPictureBox3.SizeF = new System.Drawing.SizeF(47.91663F, 54.2084F);
            xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrLabel_report
            // 
            xrLabel_report.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Italic, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(653.1666F, 0F);
            xrLabel_report.Name = "xrLabel_report";
            xrLabel_report.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
            xrLabel_report.StylePriority.UseFont = false;
            xrLabel_report.StylePriority.UseTextAlignment = false;
            xrLabel_report.Text = "Relatório";
            xrLabel_report.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabelReportTitle
            // 
            xrLabelReportTitle.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
            xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(653.1666F, 27.08333F);
            xrLabelReportTitle.Name = "xrLabelReportTitle";
            xrLabelReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            xrLabelReportTitle.StylePriority.UseFont = false;
            xrLabelReportTitle.StylePriority.UsePadding = false;
            xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            xrLabelReportTitle.Text = "Acesso do utilizador";
            xrLabelReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabelP
            // 
            xrLabelP.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelP.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelP.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75.02084F);
            xrLabelP.Name = "xrLabelP";
            xrLabelP.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelP.SizeF = new System.Drawing.SizeF(65.95834F, 17.04166F);
            xrLabelP.StylePriority.UseBackColor = false;
            xrLabelP.StylePriority.UseFont = false;
            xrLabelP.StylePriority.UseTextAlignment = false;
            xrLabelP.Text = "Período:";
            xrLabelP.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabelTimePeriod
            // 
            xrLabelTimePeriod.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelTimePeriod.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelTimePeriod.LocationFloat = new DevExpress.Utils.PointFloat(65.9584F, 75.02085F);
            xrLabelTimePeriod.Name = "xrLabelTimePeriod";
            xrLabelTimePeriod.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelTimePeriod.SizeF = new System.Drawing.SizeF(1033.041F, 17.04167F);
            xrLabelTimePeriod.StylePriority.UseBackColor = false;
            xrLabelTimePeriod.StylePriority.UseFont = false;
            xrLabelTimePeriod.Text = "xrLabelTimePeriod";
            xrLabelTimePeriod.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabelUsername, xrPageInfo, xrLabel2, xrLine2, xrLine3, xrLabel_DateHour, xrPageInfo1 });
            PageFooter.HeightF = 31F;
            PageFooter.Name = "PageFooter";
            // 
            // xrLabelUsername
            // 
            xrLabelUsername.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(664.6251F, 7.999992F);
            xrLabelUsername.Name = "xrLabelUsername";
            xrLabelUsername.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            xrLabelUsername.StylePriority.UseFont = false;
            xrLabelUsername.Text = "xrLabelUsername";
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
            xrPageInfo.TextFormatString = "Página {0 } de {1}";
            // 
            // xrLabel2
            // 
            xrLabel2.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(576.0831F, 7.999992F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Utilizador:";
            // 
            // xrLine2
            // 
            xrLine2.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(542.7498F, 7.999992F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new System.Drawing.SizeF(33.33331F, 23F);
            // 
            // xrLine3
            // 
            xrLine3.BorderColor = System.Drawing.Color.Black;
            xrLine3.ForeColor = System.Drawing.Color.FromArgb(120, 30, 76);
            xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            xrLine3.LineWidth = 2F;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(1.499939F, 0F);
            xrLine3.Name = "xrLine3";
            xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine3.SizeF = new System.Drawing.SizeF(1097.5F, 8F);
            xrLine3.StylePriority.UseBorderColor = false;
            xrLine3.StylePriority.UseForeColor = false;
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
            // xrPageInfo1
            // 
            xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(90.04186F, 7.999992F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 23.00001F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            // 
            // AcessUserDeviceReport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, PageHeader, TopMargin, BottomMargin, ReportHeader, PageFooter });
            Landscape = true;
            Margins = new DevExpress.Drawing.DXMargins(40F, 30F, 20F, 0F);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
           

        }

        #endregion Methods

        #region Fields

        private readonly ILogicContext _logic;
        private IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        /// <summary>
        /// This cell shows [MovimentsType] and sits under the Access header column.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellScheduleHours;
        /// <summary>
        /// This cell shows [Location] and sits under the last header column.
        /// </summary>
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
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        /// <summary>
        /// These two labels are public, but setLanguage overwrites their text on every call.
        /// </summary>
        public DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        public DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRLabel xrLabelP;
        private DevExpress.XtraReports.UI.XRLabel xrLabelTimePeriod;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;

        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        #endregion Fields
    }
};
