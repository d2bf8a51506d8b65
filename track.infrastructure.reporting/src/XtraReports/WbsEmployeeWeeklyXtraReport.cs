/*
 * Builds a printable weekly timesheet from task rows: one section per employee, listing each
 * task's hours for Monday through Sunday, a row total, and per-day totals beneath. The constructor
 * lays out the bands through InitializeComponent, fills the captions from localized resources, and
 * chooses which employee number field the group header binds to. AddData must then be called
 * before printing, to set the logo, the user, the week dates and the ISO week number, and to bind
 * a copy of the rows. The cell expressions pull fields by name from each row at print time, so
 * those names must match the row view model's properties.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using track.application.Interfaces;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;

namespace track.infrastructure.reporting.XtraReports
{
    /// <summary>
    /// One A4 landscape page per employee group. Rows are grouped and sorted by idEmployee, and the
    /// group footer totals each day column with group-scoped sums that reset for each employee.
    /// </summary>
    public class WbsEmployeeWeeklyXtraReport : XtraReport
    {
        /// <summary>
        /// Kept from construction because AddData reads the logo bytes and the current user from it
        /// after the constructor has returned.
        /// </summary>
        private readonly ILogicContext _logic;
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private PageHeaderBand PageHeader;
        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabelReportTitle;
        private XRLabel xrLabel_report;
        private XRLabel xrLabel1;
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel14;
        private XRLabel xrLabelStopDate;
        private XRLabel xrLabelIsoWeekTitle;
        private XRLabel xrLabelIsoWeekValue;
        private PageFooterBand PageFooter;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        /// <summary>
        /// Prints the current date and time in a long day-and-month pattern, next to the DateHour
        /// caption on the left of the page footer.
        /// </summary>
        private XRPageInfo xrPageInfo1;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabel2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabelEmpNumberTitle;
        /// <summary>
        /// Its Text is a bracketed field expression evaluated against the current group's rows, so
        /// putting plain text here would print that text literally for every employee.
        /// </summary>
        private XRLabel xrLabelEmpNumberValue;
        private XRLabel xrLabelEmpNameTitle;
        private XRLabel xrLabelEmpNameValue;
        private XRLabel xrLabelVerifiedTitle;
        private XRLine xrLineVerifiedSignature;
        /// <summary>
        /// Sits in the group header, which repeats on every page, so the column titles print again
        /// when one employee's rows run onto a new page.
        /// </summary>
        private XRTable xrTableHeader;
        private XRTableRow xrTableRowHeader;
        private XRTableCell hdrCellCode;
        private XRTableCell hdrCellTaskName;
        private XRTableCell hdrCellProjectWbs;
        private XRTableCell hdrCellMon;
        private XRTableCell hdrCellTue;
        private XRTableCell hdrCellWed;
        private XRTableCell hdrCellThu;
        private XRTableCell hdrCellFri;
        private XRTableCell hdrCellSat;
        private XRTableCell hdrCellSun;
        private XRTableCell hdrCellTotal;
        private DetailBand Detail;
        private XRTable xrTableDetail;
        private XRTableRow xrTableRowDetail;
        private XRTableCell cellTaskCode;
        private XRTableCell cellTaskName;
        private XRTableCell cellProjectWbs;
        private XRTableCell cellMon;
        private XRTableCell cellTue;
        private XRTableCell cellWed;
        private XRTableCell cellThu;
        private XRTableCell cellFri;
        private XRTableCell cellSat;
        private XRTableCell cellSun;
        private XRTableCell cellRowTotal;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabelRemarksTitle;
        /// <summary>
        /// Its text is a single space, which keeps an empty area 55 units high below the remarks
        /// title.
        /// </summary>
        private XRLabel xrLabelRemarksSpace;
        private XRLabel xrLabelAdministrativeTitle;
        private XRLabel xrLabelSupervisorCaption;
        private XRLine xrLineSupervisor;
        private XRLabel xrLabelAdministrationCaption;
        private XRLine xrLineAdministration;
        /// <summary>
        /// Its cell weights match the header and detail tables (0.08, 0.2, 0.16, seven cells of
        /// 0.065, then 0.08), so each day total sits under its day column; changing one table's
        /// weights alone misaligns the columns.
        /// </summary>
        private XRTable xrTableFooter;
        private XRTableRow xrTableRowFooter;
        private XRTableCell ftrCellEmpty1;
        private XRTableCell ftrCellLabel;
        private XRTableCell ftrCellEmpty2;
        private XRTableCell ftrCellMon;
        private XRTableCell ftrCellTue;
        private XRTableCell ftrCellWed;
        private XRTableCell ftrCellThu;
        private XRTableCell ftrCellFri;
        private XRTableCell ftrCellSat;
        private XRTableCell ftrCellSun;
        private XRTableCell ftrCellTotal;
        /// <summary>
        /// Applied to odd detail rows through OddStyleName, which gives alternating Gainsboro
        /// shading.
        /// </summary>
        private XRControlStyle xrControlStyle1;

        /// <summary>
        /// The logic context must not be null: its parameters and employee details are read here
        /// and in AddData.
        /// </summary>
        public WbsEmployeeWeeklyXtraReport(ILogicContext logic)
        {
            _logic = logic;
            InitializeComponent();
            // This must run after InitializeComponent, which creates every label and cell it
            // writes to.
            InitializeLanguageResource();

            // This swaps the bound field from [number] to [rhEmployeeNumber]. It has to follow
            // InitializeComponent, or the designer value would overwrite it.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrLabelEmpNumberValue.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Sets only static captions, while bound cells, dates and the week number are left to
        /// their bindings and to AddData.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = resources.Resources.Localization.Resx.DateHour;
            xrLabel2.Text = resources.Resources.Localization.Resx.User + ":";
            xrLabelReportTitle.Text = resources.Resources.Localization.Resx.WbsProjectImportGridWbs;
            xrLabelEmpNumberTitle.Text = resources.Resources.Localization.Resx.Number + ":";
            xrLabelEmpNameTitle.Text = resources.Resources.Localization.Resx.Name + ":";
            xrLabelVerifiedTitle.Text = resources.Resources.Localization.Resx.WbsWeeklyReportVerified + ":";
            // Lowercased because these two words sit between the date values on one line, so the
            // line reads as of, start date, to, stop date.
            xrLabel1.Text = resources.Resources.Localization.Resx.Of.ToLower();
            xrLabel14.Text = resources.Resources.Localization.Resx.To.ToLower();
            // The resource text becomes the page-number format string, so its placeholders decide
            // how the page and page count print.
            xrPageInfo.Format = resources.Resources.Localization.Resx.Page0Of1;
            xrLabelIsoWeekTitle.Text = resources.Resources.Localization.Resx.WbsWeeklyReportIsoWeekNo + ":";
            xrLabelRemarksTitle.Text = resources.Resources.Localization.Resx.WbsWeeklyReportRemarks;
            xrLabelAdministrativeTitle.Text = resources.Resources.Localization.Resx.WbsWeeklyReportAdministrative;
            xrLabelSupervisorCaption.Text = resources.Resources.Localization.Resx.WbsWeeklyReportSupervisor + ":";
            xrLabelAdministrationCaption.Text = resources.Resources.Localization.Resx.Administration + ":";

            hdrCellCode.Text = resources.Resources.Localization.Resx.Code;
            hdrCellTaskName.Text = resources.Resources.Localization.Resx.Task;
            hdrCellProjectWbs.Text = resources.Resources.Localization.Resx.WbsWeeklyWorksheetReportColumnProject;

            // Day names come from the UI culture, but the columns are always Monday first. This
            // matches the hoursMon..hoursSun bindings, whatever the culture's first day of the
            // week is.
            var cultureInfo = CultureInfo.CurrentUICulture.DateTimeFormat;
            hdrCellMon.Text = cultureInfo.GetAbbreviatedDayName(DayOfWeek.Monday);
            hdrCellTue.Text = cultureInfo.GetAbbreviatedDayName(DayOfWeek.Tuesday);
            hdrCellWed.Text = cultureInfo.GetAbbreviatedDayName(DayOfWeek.Wednesday);
            hdrCellThu.Text = cultureInfo.GetAbbreviatedDayName(DayOfWeek.Thursday);
            hdrCellFri.Text = cultureInfo.GetAbbreviatedDayName(DayOfWeek.Friday);
            hdrCellSat.Text = cultureInfo.GetAbbreviatedDayName(DayOfWeek.Saturday);
            hdrCellSun.Text = cultureInfo.GetAbbreviatedDayName(DayOfWeek.Sunday);
            hdrCellTotal.Text = resources.Resources.Localization.Resx.Total;

            // The caption goes in the footer's second cell so it lines up under the task name
            // column; the first and third cells stay blank and carry the code and project weights.
            ftrCellLabel.Text = resources.Resources.Localization.Resx.Total + ":";
        }

        /// <summary>
        /// Fills the header and footer for one week and binds the rows. Call it after construction
        /// and before the report is created, because the data source and label texts are read at
        /// print time.
        /// </summary>
        public void AddData(IReadOnlyList<WbsEmployeeWeeklyTaskRowViewModel> rows, DateTime weekStart, DateTime weekEnd, bool brandConfig)
        {
            // The designer's default logo stays unless branding is requested or stored logo bytes
            // exist.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                // The converted bytes replace the picture; when this branch is skipped, the
                // ImageSource set in InitializeComponent remains the logo.
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // Shown in the page footer after the User caption, so every page names the account
            // that produced it.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // The date pattern is fixed, so the culture only affects the digits used.
            xrLabelStartDate.Text = weekStart.ToString("dd-MM-yyyy", CultureInfo.CurrentCulture);
            // Both ends are printed as given; nothing here checks that weekEnd follows weekStart
            // or that they are six days apart.
            xrLabelStopDate.Text = weekEnd.ToString("dd-MM-yyyy", CultureInfo.CurrentCulture);

            var cal = CultureInfo.InvariantCulture.Calendar;
            var rule = CalendarWeekRule.FirstFourDayWeek;
            var dayOfWeek = DayOfWeek.Monday;
            // The invariant calendar is used so the week number does not depend on the user's
            // culture.
            var day = cal.GetDayOfWeek(weekStart);
            // A Monday-to-Wednesday start is moved forward three days, so a Monday start becomes
            // Thursday. GetWeekOfYear with FirstFourDayWeek and Monday does not follow ISO in late
            // December. A Monday at year end can come out as week 53 while ISO puts it in week 1
            // of the next year. The week's Thursday always falls in the ISO year that owns the
            // week, so numbering from it gives the ISO week.
            var isoDate = day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday ? weekStart.AddDays(3) : weekStart;
            // Example: for a Monday start, the Thursday three days later is numbered. If that
            // Thursday is the first Thursday of a year, the result is 1, even though the Monday
            // itself lies in the previous December.
            int isoWeek = cal.GetWeekOfYear(isoDate, rule, dayOfWeek);

            // GetWeekOfYear with FirstFourDayWeek returns 1 to 53, and the number is formatted
            // with the current culture like the dates.
            xrLabelIsoWeekValue.Text = isoWeek.ToString(CultureInfo.CurrentCulture);

            // The rows are copied into a new list, so later changes to the caller's list do not
            // reach the report. A null input binds an empty list, which prints no employee groups.
            var list = rows != null ? new List<WbsEmployeeWeeklyTaskRowViewModel>(rows) : new List<WbsEmployeeWeeklyTaskRowViewModel>();
            // The report reads DataSource at print time. Sorting by idEmployee and then taskName,
            // and grouping by idEmployee, are done by the bands, so the caller's list need not be
            // presorted.
            DataSource = list;
        }

        /// <summary>
        /// Only the designer container is disposed here, and the base report releases its bands.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false on the finalizer path, where managed members must not be touched.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Places every control at absolute positions on a landscape A4 page 1169 units wide with
        /// left and right margins of 16 and 17, which leaves the 1136 units used as the width of
        /// each table and of the dashed footer line. The group header breaks to a new page before
        /// every employee except the first, and it repeats on continuation pages. Each footer day
        /// cell uses its own group-running summary over the same hour field that its detail cell
        /// binds to.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary7 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary8 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRWatermark xrWatermark1 = new DevExpress.XtraReports.UI.XRWatermark();

            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrLabelReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel_report = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelStartDate = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelStopDate = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelIsoWeekTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelIsoWeekValue = new DevExpress.XtraReports.UI.XRLabel();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrLabelUsername = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel_DateHour = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabelEmpNumberTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelEmpNumberValue = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelEmpNameTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelEmpNameValue = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelVerifiedTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLineVerifiedSignature = new DevExpress.XtraReports.UI.XRLine();
            xrTableHeader = new DevExpress.XtraReports.UI.XRTable();
            xrTableRowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            hdrCellCode = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellTaskName = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellProjectWbs = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellMon = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellTue = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellWed = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellThu = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellFri = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellSat = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellSun = new DevExpress.XtraReports.UI.XRTableCell();
            hdrCellTotal = new DevExpress.XtraReports.UI.XRTableCell();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTableDetail = new DevExpress.XtraReports.UI.XRTable();
            xrTableRowDetail = new DevExpress.XtraReports.UI.XRTableRow();
            cellTaskCode = new DevExpress.XtraReports.UI.XRTableCell();
            cellTaskName = new DevExpress.XtraReports.UI.XRTableCell();
            cellProjectWbs = new DevExpress.XtraReports.UI.XRTableCell();
            cellMon = new DevExpress.XtraReports.UI.XRTableCell();
            cellTue = new DevExpress.XtraReports.UI.XRTableCell();
            cellWed = new DevExpress.XtraReports.UI.XRTableCell();
            cellThu = new DevExpress.XtraReports.UI.XRTableCell();
            cellFri = new DevExpress.XtraReports.UI.XRTableCell();
            cellSat = new DevExpress.XtraReports.UI.XRTableCell();
            cellSun = new DevExpress.XtraReports.UI.XRTableCell();
            cellRowTotal = new DevExpress.XtraReports.UI.XRTableCell();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrTableFooter = new DevExpress.XtraReports.UI.XRTable();
            xrTableRowFooter = new DevExpress.XtraReports.UI.XRTableRow();
            ftrCellEmpty1 = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellLabel = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellEmpty2 = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellMon = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellTue = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellWed = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellThu = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellFri = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellSat = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellSun = new DevExpress.XtraReports.UI.XRTableCell();
            ftrCellTotal = new DevExpress.XtraReports.UI.XRTableCell();
            xrLabelRemarksTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelRemarksSpace = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelAdministrativeTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelSupervisorCaption = new DevExpress.XtraReports.UI.XRLabel();
            xrLineSupervisor = new DevExpress.XtraReports.UI.XRLine();
            xrLabelAdministrationCaption = new DevExpress.XtraReports.UI.XRLabel();
            xrLineAdministration = new DevExpress.XtraReports.UI.XRLine();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(xrTableHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTableDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTableFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // TopMargin
            //
            TopMargin.HeightF = 10F;
            TopMargin.Name = "TopMargin";
            //
            // BottomMargin
            //
            BottomMargin.HeightF = 11F;
            BottomMargin.Name = "BottomMargin";
            //
            // PageHeader
            //
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrPictureBox1,
            xrLabelReportTitle,
            xrLabel_report,
            xrLabel1,
            xrLabelStartDate,
            xrLabel14,
            xrLabelStopDate,
            xrLabelIsoWeekTitle,
            xrLabelIsoWeekValue
            });
            PageHeader.HeightF = 106.7917F;
            PageHeader.Name = "PageHeader";
            //
            // xrLabelReportTitle
            //
            xrLabelReportTitle.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(657.4165F, 37.08332F);
            xrLabelReportTitle.Name = "xrLabelReportTitle";
            xrLabelReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelReportTitle.SizeF = new System.Drawing.SizeF(478.5834F, 37.49997F);
            xrLabelReportTitle.StylePriority.UseFont = false;
            xrLabelReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            //
            // xrLabel_report
            //
            xrLabel_report.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Italic);
            xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(657.4167F, 10.00001F);
            xrLabel_report.Name = "xrLabel_report";
            xrLabel_report.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_report.SizeF = new System.Drawing.SizeF(478.5833F, 27.08333F);
            xrLabel_report.StylePriority.UseFont = false;
            xrLabel_report.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            //
            // xrLabel1
            //
            xrLabel1.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabel1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 86.70829F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new System.Drawing.SizeF(35.41667F, 17F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrLabelStartDate
            //
            xrLabelStartDate.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelStartDate.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelStartDate.LocationFloat = new DevExpress.Utils.PointFloat(35.41667F, 86.70829F);
            xrLabelStartDate.Name = "xrLabelStartDate";
            xrLabelStartDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelStartDate.SizeF = new System.Drawing.SizeF(122.9166F, 17F);
            xrLabelStartDate.StylePriority.UseBackColor = false;
            xrLabelStartDate.StylePriority.UseFont = false;
            xrLabelStartDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabel14
            //
            xrLabel14.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabel14.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(158.3333F, 86.74997F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel14.SizeF = new System.Drawing.SizeF(18.74997F, 17F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrLabelStopDate
            //
            xrLabelStopDate.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelStopDate.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelStopDate.LocationFloat = new DevExpress.Utils.PointFloat(177.0832F, 86.70829F);
            xrLabelStopDate.Name = "xrLabelStopDate";
            xrLabelStopDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelStopDate.SizeF = new System.Drawing.SizeF(411.3065F, 17.04167F);
            xrLabelStopDate.StylePriority.UseBackColor = false;
            xrLabelStopDate.StylePriority.UseFont = false;
            xrLabelStopDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabelIsoWeekTitle
            //
            xrLabelIsoWeekTitle.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelIsoWeekTitle.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelIsoWeekTitle.LocationFloat = new DevExpress.Utils.PointFloat(588.3897F, 86.74997F);
            xrLabelIsoWeekTitle.Name = "xrLabelIsoWeekTitle";
            xrLabelIsoWeekTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelIsoWeekTitle.SizeF = new System.Drawing.SizeF(502.2349F, 17F);
            xrLabelIsoWeekTitle.StylePriority.UseBackColor = false;
            xrLabelIsoWeekTitle.StylePriority.UseFont = false;
            xrLabelIsoWeekTitle.StylePriority.UseTextAlignment = false;
            xrLabelIsoWeekTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            //
            // xrLabelIsoWeekValue
            //
            xrLabelIsoWeekValue.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelIsoWeekValue.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelIsoWeekValue.LocationFloat = new DevExpress.Utils.PointFloat(1090.625F, 86.74997F);
            xrLabelIsoWeekValue.Name = "xrLabelIsoWeekValue";
            xrLabelIsoWeekValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelIsoWeekValue.SizeF = new System.Drawing.SizeF(45.37512F, 17F);
            xrLabelIsoWeekValue.StylePriority.UseBackColor = false;
            xrLabelIsoWeekValue.StylePriority.UseFont = false;
            xrLabelIsoWeekValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // PageFooter
            //
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabelUsername,
            xrPageInfo,
            xrPageInfo1,
            xrLine2,
            xrLine3,
            xrLabel_DateHour,
            xrLabel2
            });
            PageFooter.HeightF = 32.99997F;
            PageFooter.Name = "PageFooter";
            //
            // xrLabelUsername
            //
            xrLabelUsername.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(701.6246F, 9.999974F);
            xrLabelUsername.Name = "xrLabelUsername";
            xrLabelUsername.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            xrLabelUsername.StylePriority.UseFont = false;
            //
            // xrPageInfo
            //
            xrPageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(1013.083F, 9.999974F);
            xrPageInfo.Name = "xrPageInfo";
            xrPageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
            xrPageInfo.StylePriority.UseFont = false;
            xrPageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            //
            // xrPageInfo1
            //
            xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(88.54192F, 7.999992F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 21.45835F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            //
            // xrLine2
            //
            xrLine2.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(579.7493F, 9.999974F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new System.Drawing.SizeF(33.33328F, 23F);
            //
            // xrLine3
            //
            xrLine3.ForeColor = System.Drawing.Color.FromArgb(231, 60, 49);
            xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            xrLine3.LineWidth = 2F;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new System.Drawing.SizeF(1136F, 7.999999F);
            xrLine3.StylePriority.UseForeColor = false;
            //
            // xrLabel_DateHour
            //
            xrLabel_DateHour.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(0F, 7.999992F);
            xrLabel_DateHour.Name = "xrLabel_DateHour";
            xrLabel_DateHour.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel_DateHour.StylePriority.UseFont = false;
            xrLabel_DateHour.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrLabel2
            //
            xrLabel2.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(613.0827F, 9.999974F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabelEmpNumberTitle,
            xrLabelEmpNumberValue,
            xrLabelEmpNameTitle,
            xrLabelEmpNameValue,
            xrLabelVerifiedTitle,
            xrLineVerifiedSignature,
            xrTableHeader
            });
            GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("idEmployee", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)
            });
            GroupHeader1.HeightF = 52F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
            GroupHeader1.RepeatEveryPage = true;
            //
            // xrLabelEmpNumberTitle
            //
            xrLabelEmpNumberTitle.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelEmpNumberTitle.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrLabelEmpNumberTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabelEmpNumberTitle.Name = "xrLabelEmpNumberTitle";
            xrLabelEmpNumberTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelEmpNumberTitle.SizeF = new System.Drawing.SizeF(83F, 25F);
            xrLabelEmpNumberTitle.StylePriority.UseFont = false;
            xrLabelEmpNumberTitle.StylePriority.UseForeColor = false;
            xrLabelEmpNumberTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabelEmpNumberValue
            //
            xrLabelEmpNumberValue.Font = new DevExpress.Drawing.DXFont("Arial", 9.5F);
            xrLabelEmpNumberValue.LocationFloat = new DevExpress.Utils.PointFloat(82.99993F, 0F);
            xrLabelEmpNumberValue.Name = "xrLabelEmpNumberValue";
            xrLabelEmpNumberValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelEmpNumberValue.SizeF = new System.Drawing.SizeF(62.60668F, 25F);
            xrLabelEmpNumberValue.StylePriority.UseFont = false;
            xrLabelEmpNumberValue.Text = "[number]";
            xrLabelEmpNumberValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabelEmpNameTitle
            //
            xrLabelEmpNameTitle.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelEmpNameTitle.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrLabelEmpNameTitle.LocationFloat = new DevExpress.Utils.PointFloat(145.6067F, 0F);
            xrLabelEmpNameTitle.Name = "xrLabelEmpNameTitle";
            xrLabelEmpNameTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelEmpNameTitle.SizeF = new System.Drawing.SizeF(67F, 25F);
            xrLabelEmpNameTitle.StylePriority.UseFont = false;
            xrLabelEmpNameTitle.StylePriority.UseForeColor = false;
            xrLabelEmpNameTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabelEmpNameValue
            //
            xrLabelEmpNameValue.Font = new DevExpress.Drawing.DXFont("Arial", 9.5F);
            xrLabelEmpNameValue.LocationFloat = new DevExpress.Utils.PointFloat(212.6067F, 0F);
            xrLabelEmpNameValue.Name = "xrLabelEmpNameValue";
            xrLabelEmpNameValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelEmpNameValue.SizeF = new System.Drawing.SizeF(419.9956F, 25F);
            xrLabelEmpNameValue.StylePriority.UseFont = false;
            xrLabelEmpNameValue.Text = "[name]";
            xrLabelEmpNameValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabelVerifiedTitle
            //
            xrLabelVerifiedTitle.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelVerifiedTitle.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrLabelVerifiedTitle.LocationFloat = new DevExpress.Utils.PointFloat(632.6024F, 0F);
            xrLabelVerifiedTitle.Name = "xrLabelVerifiedTitle";
            xrLabelVerifiedTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelVerifiedTitle.SizeF = new System.Drawing.SizeF(100F, 25F);
            xrLabelVerifiedTitle.StylePriority.UseFont = false;
            xrLabelVerifiedTitle.StylePriority.UseForeColor = false;
            xrLabelVerifiedTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLineVerifiedSignature
            //
            xrLineVerifiedSignature.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrLineVerifiedSignature.LocationFloat = new DevExpress.Utils.PointFloat(732.6024F, 18F);
            xrLineVerifiedSignature.Name = "xrLineVerifiedSignature";
            xrLineVerifiedSignature.SizeF = new System.Drawing.SizeF(403.3976F, 2F);
            xrLineVerifiedSignature.StylePriority.UseForeColor = false;
            //
            // xrTableHeader
            //
            xrTableHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableHeader.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableHeader.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableHeader.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 27F);
            xrTableHeader.Name = "xrTableHeader";
            xrTableHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRowHeader });
            xrTableHeader.SizeF = new System.Drawing.SizeF(1136F, 25F);
            xrTableHeader.StylePriority.UseBackColor = false;
            xrTableHeader.StylePriority.UseBorderColor = false;
            xrTableHeader.StylePriority.UseBorders = false;
            xrTableHeader.StylePriority.UseFont = false;
            xrTableHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrTableRowHeader
            //
            xrTableRowHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            hdrCellCode,
            hdrCellTaskName,
            hdrCellProjectWbs,
            hdrCellMon,
            hdrCellTue,
            hdrCellWed,
            hdrCellThu,
            hdrCellFri,
            hdrCellSat,
            hdrCellSun,
            hdrCellTotal
            });
            xrTableRowHeader.Name = "xrTableRowHeader";
            xrTableRowHeader.Weight = 1D;
            //
            // hdrCellCode
            //
            hdrCellCode.Name = "hdrCellCode";
            hdrCellCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellCode.Weight = 0.08D;
            //
            // hdrCellTaskName
            //
            hdrCellTaskName.Name = "hdrCellTaskName";
            hdrCellTaskName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellTaskName.Weight = 0.2D;
            //
            // hdrCellProjectWbs
            //
            hdrCellProjectWbs.Name = "hdrCellProjectWbs";
            hdrCellProjectWbs.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellProjectWbs.Weight = 0.16D;
            //
            // hdrCellMon..hdrCellSun
            //
            hdrCellMon.Name = "hdrCellMon";
            hdrCellMon.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellMon.Weight = 0.065D;
            hdrCellTue.Name = "hdrCellTue";
            hdrCellTue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellTue.Weight = 0.065D;
            hdrCellWed.Name = "hdrCellWed";
            hdrCellWed.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellWed.Weight = 0.065D;
            hdrCellThu.Name = "hdrCellThu";
            hdrCellThu.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellThu.Weight = 0.065D;
            hdrCellFri.Name = "hdrCellFri";
            hdrCellFri.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellFri.Weight = 0.065D;
            hdrCellSat.Name = "hdrCellSat";
            hdrCellSat.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellSat.Weight = 0.065D;
            hdrCellSun.Name = "hdrCellSun";
            hdrCellSun.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellSun.Weight = 0.065D;
            //
            // hdrCellTotal
            //
            hdrCellTotal.Name = "hdrCellTotal";
            hdrCellTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            hdrCellTotal.Weight = 0.08D;
            //
            // Detail
            //
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTableDetail
            });
            Detail.HeightF = 22F;
            Detail.Name = "Detail";
            Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("idEmployee", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("taskName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)
            });
            //
            // xrTableDetail
            //
            xrTableDetail.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableDetail.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableDetail.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTableDetail.Name = "xrTableDetail";
            xrTableDetail.OddStyleName = "xrControlStyle1";
            xrTableDetail.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRowDetail });
            xrTableDetail.SizeF = new System.Drawing.SizeF(1136F, 22F);
            xrTableDetail.StylePriority.UseBorders = false;
            xrTableDetail.StylePriority.UseFont = false;
            xrTableDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrTableRowDetail
            //
            xrTableRowDetail.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            cellTaskCode,
            cellTaskName,
            cellProjectWbs,
            cellMon,
            cellTue,
            cellWed,
            cellThu,
            cellFri,
            cellSat,
            cellSun,
            cellRowTotal
            });
            xrTableRowDetail.Name = "xrTableRowDetail";
            xrTableRowDetail.Weight = 1D;
            //
            // cellTaskCode
            //
            cellTaskCode.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[taskCode]")
            });
            cellTaskCode.Name = "cellTaskCode";
            cellTaskCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellTaskCode.StylePriority.UseTextAlignment = false;
            cellTaskCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            cellTaskCode.Weight = 0.08D;
            //
            // cellTaskName
            //
            cellTaskName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[taskName]")
            });
            cellTaskName.Name = "cellTaskName";
            cellTaskName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellTaskName.StylePriority.UseTextAlignment = false;
            cellTaskName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            cellTaskName.Weight = 0.2D;
            //
            // cellProjectWbs
            //
            cellProjectWbs.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[projectWbs]")
            });
            cellProjectWbs.Name = "cellProjectWbs";
            cellProjectWbs.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellProjectWbs.StylePriority.UseTextAlignment = false;
            cellProjectWbs.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            cellProjectWbs.Weight = 0.16D;
            //
            // cellMon..cellSun
            //
            cellMon.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[hoursMon]")
            });
            cellMon.Name = "cellMon";
            cellMon.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellMon.TextFormatString = "{0:N2}";
            cellMon.Weight = 0.065D;
            cellTue.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[hoursTue]")
            });
            cellTue.Name = "cellTue";
            cellTue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellTue.TextFormatString = "{0:N2}";
            cellTue.Weight = 0.065D;
            cellWed.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[hoursWed]")
            });
            cellWed.Name = "cellWed";
            cellWed.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellWed.TextFormatString = "{0:N2}";
            cellWed.Weight = 0.065D;
            cellThu.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[hoursThu]")
            });
            cellThu.Name = "cellThu";
            cellThu.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellThu.TextFormatString = "{0:N2}";
            cellThu.Weight = 0.065D;
            cellFri.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[hoursFri]")
            });
            cellFri.Name = "cellFri";
            cellFri.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellFri.TextFormatString = "{0:N2}";
            cellFri.Weight = 0.065D;
            cellSat.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[hoursSat]")
            });
            cellSat.Name = "cellSat";
            cellSat.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellSat.TextFormatString = "{0:N2}";
            cellSat.Weight = 0.065D;
            cellSun.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[hoursSun]")
            });
            cellSun.Name = "cellSun";
            cellSun.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellSun.TextFormatString = "{0:N2}";
            cellSun.Weight = 0.065D;
            //
            // cellRowTotal
            //
            cellRowTotal.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[rowTotal]")
            });
            cellRowTotal.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            cellRowTotal.Name = "cellRowTotal";
            cellRowTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            cellRowTotal.StylePriority.UseFont = false;
            cellRowTotal.TextFormatString = "{0:N2}";
            cellRowTotal.Weight = 0.08D;
            //
            // GroupFooter1
            //
            GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTableFooter,
            xrLabelRemarksTitle,
            xrLabelRemarksSpace,
            xrLabelAdministrativeTitle,
            xrLabelSupervisorCaption,
            xrLineSupervisor,
            xrLabelAdministrationCaption,
            xrLineAdministration
            });
            GroupFooter1.HeightF = 105F;
            GroupFooter1.Name = "GroupFooter1";
            //
            // xrTableFooter
            //
            xrTableFooter.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableFooter.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableFooter.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTableFooter.Name = "xrTableFooter";
            xrTableFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRowFooter });
            xrTableFooter.SizeF = new System.Drawing.SizeF(1136F, 23F);
            xrTableFooter.StylePriority.UseBackColor = false;
            xrTableFooter.StylePriority.UseBorders = false;
            xrTableFooter.StylePriority.UseFont = false;
            xrTableFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrTableRowFooter
            //
            xrTableRowFooter.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            ftrCellEmpty1,
            ftrCellLabel,
            ftrCellEmpty2,
            ftrCellMon,
            ftrCellTue,
            ftrCellWed,
            ftrCellThu,
            ftrCellFri,
            ftrCellSat,
            ftrCellSun,
            ftrCellTotal
            });
            xrTableRowFooter.Name = "xrTableRowFooter";
            xrTableRowFooter.Weight = 1D;
            //
            // ftrCellEmpty1
            //
            ftrCellEmpty1.Name = "ftrCellEmpty1";
            ftrCellEmpty1.Weight = 0.08D;
            //
            // ftrCellLabel
            //
            ftrCellLabel.Name = "ftrCellLabel";
            ftrCellLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            ftrCellLabel.StylePriority.UseTextAlignment = false;
            ftrCellLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            ftrCellLabel.Weight = 0.2D;
            //
            // ftrCellEmpty2
            //
            ftrCellEmpty2.Name = "ftrCellEmpty2";
            ftrCellEmpty2.Weight = 0.16D;
            //
            // ftrCellMon..ftrCellSun
            //
            ftrCellMon.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([hoursMon])")
            });
            ftrCellMon.Name = "ftrCellMon";
            ftrCellMon.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellMon.Summary = xrSummary1;
            ftrCellMon.TextFormatString = "{0:N2}";
            ftrCellMon.Weight = 0.065D;
            ftrCellTue.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([hoursTue])")
            });
            ftrCellTue.Name = "ftrCellTue";
            ftrCellTue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellTue.Summary = xrSummary2;
            ftrCellTue.TextFormatString = "{0:N2}";
            ftrCellTue.Weight = 0.065D;
            ftrCellWed.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([hoursWed])")
            });
            ftrCellWed.Name = "ftrCellWed";
            ftrCellWed.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellWed.Summary = xrSummary3;
            ftrCellWed.TextFormatString = "{0:N2}";
            ftrCellWed.Weight = 0.065D;
            ftrCellThu.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([hoursThu])")
            });
            ftrCellThu.Name = "ftrCellThu";
            ftrCellThu.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellThu.Summary = xrSummary4;
            ftrCellThu.TextFormatString = "{0:N2}";
            ftrCellThu.Weight = 0.065D;
            ftrCellFri.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([hoursFri])")
            });
            ftrCellFri.Name = "ftrCellFri";
            ftrCellFri.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary5.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellFri.Summary = xrSummary5;
            ftrCellFri.TextFormatString = "{0:N2}";
            ftrCellFri.Weight = 0.065D;
            ftrCellSat.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([hoursSat])")
            });
            ftrCellSat.Name = "ftrCellSat";
            ftrCellSat.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary6.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellSat.Summary = xrSummary6;
            ftrCellSat.TextFormatString = "{0:N2}";
            ftrCellSat.Weight = 0.065D;
            ftrCellSun.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([hoursSun])")
            });
            ftrCellSun.Name = "ftrCellSun";
            ftrCellSun.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary7.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellSun.Summary = xrSummary7;
            ftrCellSun.TextFormatString = "{0:N2}";
            ftrCellSun.Weight = 0.065D;
            //
            // ftrCellTotal
            //
            ftrCellTotal.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumSum([rowTotal])")
            });
            ftrCellTotal.Name = "ftrCellTotal";
            ftrCellTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrSummary8.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            ftrCellTotal.Summary = xrSummary8;
            ftrCellTotal.TextFormatString = "{0:N2}";
            ftrCellTotal.Weight = 0.08D;
            //
            // xrLabelRemarksTitle
            //
            xrLabelRemarksTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabelRemarksTitle.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelRemarksTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 28F);
            xrLabelRemarksTitle.Name = "xrLabelRemarksTitle";
            xrLabelRemarksTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelRemarksTitle.SizeF = new System.Drawing.SizeF(200F, 18F);
            xrLabelRemarksTitle.StylePriority.UseBorders = false;
            xrLabelRemarksTitle.StylePriority.UseFont = false;
            xrLabelRemarksTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrLabelRemarksSpace
            //
            xrLabelRemarksSpace.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabelRemarksSpace.Font = new DevExpress.Drawing.DXFont("Arial", 9F);
            xrLabelRemarksSpace.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46F);
            xrLabelRemarksSpace.Name = "xrLabelRemarksSpace";
            xrLabelRemarksSpace.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelRemarksSpace.SizeF = new System.Drawing.SizeF(520F, 55F);
            xrLabelRemarksSpace.StylePriority.UseBorders = false;
            xrLabelRemarksSpace.StylePriority.UseFont = false;
            xrLabelRemarksSpace.Text = " ";
            xrLabelRemarksSpace.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrLabelAdministrativeTitle
            //
            xrLabelAdministrativeTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabelAdministrativeTitle.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabelAdministrativeTitle.LocationFloat = new DevExpress.Utils.PointFloat(540F, 28F);
            xrLabelAdministrativeTitle.Name = "xrLabelAdministrativeTitle";
            xrLabelAdministrativeTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelAdministrativeTitle.SizeF = new System.Drawing.SizeF(596F, 18F);
            xrLabelAdministrativeTitle.StylePriority.UseBorders = false;
            xrLabelAdministrativeTitle.StylePriority.UseFont = false;
            xrLabelAdministrativeTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrLabelSupervisorCaption
            //
            xrLabelSupervisorCaption.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabelSupervisorCaption.Font = new DevExpress.Drawing.DXFont("Arial", 8.5F);
            xrLabelSupervisorCaption.LocationFloat = new DevExpress.Utils.PointFloat(540F, 56.41667F);
            xrLabelSupervisorCaption.Name = "xrLabelSupervisorCaption";
            xrLabelSupervisorCaption.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelSupervisorCaption.SizeF = new System.Drawing.SizeF(110F, 16F);
            xrLabelSupervisorCaption.StylePriority.UseBorders = false;
            xrLabelSupervisorCaption.StylePriority.UseFont = false;
            xrLabelSupervisorCaption.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLineSupervisor
            //
            xrLineSupervisor.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrLineSupervisor.LineStyle = DevExpress.Drawing.DXDashStyle.Dot;
            xrLineSupervisor.LocationFloat = new DevExpress.Utils.PointFloat(649.9999F, 66.41668F);
            xrLineSupervisor.Name = "xrLineSupervisor";
            xrLineSupervisor.SizeF = new System.Drawing.SizeF(486F, 2F);
            xrLineSupervisor.StylePriority.UseForeColor = false;
            //
            // xrLabelAdministrationCaption
            //
            xrLabelAdministrationCaption.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabelAdministrationCaption.Font = new DevExpress.Drawing.DXFont("Arial", 8.5F);
            xrLabelAdministrationCaption.LocationFloat = new DevExpress.Utils.PointFloat(540F, 85F);
            xrLabelAdministrationCaption.Name = "xrLabelAdministrationCaption";
            xrLabelAdministrationCaption.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelAdministrationCaption.SizeF = new System.Drawing.SizeF(110F, 16F);
            xrLabelAdministrationCaption.StylePriority.UseBorders = false;
            xrLabelAdministrationCaption.StylePriority.UseFont = false;
            xrLabelAdministrationCaption.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLineAdministration
            //
            xrLineAdministration.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrLineAdministration.LineStyle = DevExpress.Drawing.DXDashStyle.Dot;
            xrLineAdministration.LocationFloat = new DevExpress.Utils.PointFloat(650F, 95F);
            xrLineAdministration.Name = "xrLineAdministration";
            xrLineAdministration.SizeF = new System.Drawing.SizeF(486F, 2F);
            xrLineAdministration.StylePriority.UseForeColor = false;
            //
            // xrControlStyle1
            //
            xrControlStyle1.BackColor = System.Drawing.Color.Gainsboro;
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            //
            // xrPictureBox1
            //
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(Properties.ReportResources.report_logo, true);
            xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPictureBox1.Name = "xrPictureBox1";
            xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            //
            // WbsEmployeeWeeklyXtraReport
            //
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            TopMargin,
            BottomMargin,
            PageHeader,
            PageFooter,
            GroupHeader1,
            Detail,
            GroupFooter1
            });
            Landscape = true;
            Margins = new DevExpress.Drawing.DXMargins(16F, 17F, 10F, 11F);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            xrControlStyle1
            });
            Version = "24.2";
            xrWatermark1.Id = "Watermark1";
            Watermarks.AddRange(new DevExpress.XtraPrinting.Drawing.Watermark[] { xrWatermark1 });

            ((System.ComponentModel.ISupportInitialize)(xrTableHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTableDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTableFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
