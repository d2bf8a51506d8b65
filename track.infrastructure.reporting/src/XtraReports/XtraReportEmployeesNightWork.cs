/*
 * Builds a DevExpress report of employees' overtime and night work for a date range. The
 * constructor creates the layout, sets localized captions and can switch the number label to a
 * data field. Then addData fills the header values and binds the employees table as the main data
 * source. It also filters the data table down to one employee and binds that subset to the nested
 * detail report. The instance keeps the ILogicContext, which supplies the parameter flags, the
 * company logo bytes and the current username.
 */
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;
using track.application.Interfaces;
using track.application.Helpers;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportEmployeesNightWork : DevExpress.XtraReports.UI.XtraReport
    {
        #region Private Fields

        /// <summary>
        /// Supplies the parameters (logo bytes, number display flag) and the current user's details
        /// that the constructor and addData read.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// Holds the time data rows; it starts as an empty table and is replaced by the data
        /// argument in addData.
        /// </summary>
        private DataTable result;
        /// <summary>
        /// Holds the employee rows; it starts as an empty table, and addData replaces it and makes
        /// it the report's main data source.
        /// </summary>
        private DataTable employeeDetails;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell3;
        private BottomMarginBand BottomMargin;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell7;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell14;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel10;
        private XRLabel xrLabel8;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell24;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCellTotalBreak;
        private XRTableCell xrTableCellTotalEffective;
        private XRTableCell xrTableCellTotalMeal;
        private XRTableCell xrTableCellTotalExtra;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel5;
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        /// <summary>
        /// Public, unlike most other controls here, so code outside the class can change its text
        /// after localization has run.
        /// </summary>
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStopDate;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRTableCell xrTableCellTotalExtraStart;
        private XRTableCell xrTableCellTotalExtraEnd;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCellTotalExtraNight;
        private XRTableCell xrTableCellTotalExtraNightStart;
        private XRTableCell xrTableCell8;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCellTotalExtraNightEnd;
        private XRTableCell xrTableCellTotalWeeklyComplementaryBreakUntil8h;
        private XRTableCell xrTableCellTotalCompensatoryBreak;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCellTotalWeeklyComplementaryBreakAfter8h;
        private XRTableCell xrTableCellTotalHolidayUntil8h;
        private XRTableCell xrTableCellTotalHolidayAfter8h;
        private XRTableCell xrTableCellTotalWeeklyRequiredBreakUntil8h;
        private XRTableCell xrTableCellTotalWeeklyRequiredBreakAfter8h;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabelCompensatoryBreakFinal;
        private XRLabel xrLabel23;
        private XRLabel xrLabelTotalPackageHoursMonth;
        private XRLabel xrLabelTotalPackageHoursBefore;
        private XRLabel xrLabelTotalPackageHoursNegative;
        private XRLabel xrLabelTotalPackageHours;
        private XRLabel xrLabelCompensatoryBreakManual;
        private XRLabel xrLabelCompensatoryBreakAvailable;
        private XRLabel xrLabelCompensatoryBreakMonth;
        private XRLabel xrLabelCompensatoryBreakBefore;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCellTotalPackageHoursPositive;
        private XRTableCell xrTableCellTotalPackageHoursNegative;
        #endregion

        #region Public Constructors

        /// <summary>
        /// Builds the report ready for addData; it does not touch the data tables beyond creating
        /// them empty.
        /// </summary>
        public XtraReportEmployeesNightWork(ILogicContext logic)
        {
            // Must run before InitializeLanguageResource, because that method writes to the
            // designer controls these fields refer to; in the other order the fields would still
            // be null.
            InitializeComponent();
            InitializeLanguageResource();
            result = new DataTable();
            employeeDetails = new DataTable();
            _logic = logic;
            // This check reads _logic, so it has to come after the assignment above.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // The brackets make the label an embedded field expression, so each printed
                // employee row shows its rhEmployeeNumber value instead of the label's default
                // content.
                xrLabel8.Text = "[rhEmployeeNumber]";
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Method used to initialize a report based on the selected language.
        /// </summary>
        public void InitializeLanguageResource()
        {
            // Replaces the designer captions with text from the localization resources, so labels
            // follow the current UI culture; addData can later override the title.
            xrLabel_report.Text = Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = Resources.Localization.Resx.DateHour;
            xrLabel2.Text = Resources.Localization.Resx.User + ":";
            xrLabelReportTitle.Text = Resources.Localization.Resx.OvertimeDaytimeNight;
            xrLabel3.Text = Resources.Localization.Resx.Number + ":";
            xrLabel6.Text = Resources.Localization.Resx.Name + ":";
            xrLabel7.Text = Resources.Localization.Resx.Department + ":";
            // The lowercase word forms the connecting text of the page footer, for example "page 2
            // of 5".
            xrLabel5.Text = Resources.Localization.Resx.Of.ToLower();
            // The resource string is a composite format; XRPageInfo fills {0} with the current
            // page number and {1} with the total page count.
            xrPageInfo.Format = Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Sets the header values, then binds data. It expects data to contain at least one row
        /// with an idEmployee column, because the detail filter reads its first row.
        /// </summary>
        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string companyName, string title, bool brandConfig)
        {
            // The logo is loaded when brandConfig is true or when the parameters hold a non-empty
            // byte array.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            }

            // An empty title keeps the localized default that InitializeLanguageResource set.
            if (title != "") { xrLabelReportTitle.Text = title; }
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Both dates use a fixed day-month-year pattern with dashes and do not depend on the
            // current culture.
            xrLabelStartDate.Text = start.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stop.ToString("dd-MM-yyyy");

            result = data;
            employeeDetails = employees;
            // The band for each employee repeats once per row of the employees table.
            this.DataSource = employeeDetails;

            // Builds a DataTable filter expression with the id in quotes. For example, if the
            // first row's idEmployee is 17, the filter becomes idEmployee = '17', and only rows
            // with that id remain.
            string filter = string.Format("idEmployee = '{0}'", result.Rows[0]["idEmployee"].ToString());
            DataTable table = DataTableHelper.FilterTable(result, filter);
            // The nested band gets the filtered subset. This is set once here, so it does not
            // change per employee row while the report prints.
            this.DetailReport.DataSource = table;
        }

        #endregion
    }
}
