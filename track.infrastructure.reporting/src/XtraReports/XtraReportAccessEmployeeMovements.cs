/*
 * Fills an A4 landscape employee access-movements report whose layout is built by
 * InitializeComponent. The constructor builds that layout, keeps the logic context and replaces
 * the designer's fixed captions with localized strings. Call addReportData before the report is
 * generated: it may swap in the company logo, fills the period and user labels and binds the row
 * list. The detail cells read each row's fields through bracketed names such as [name] and [date].
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.domain.Entities;
using track.resources.Resources.Localization;
using track.application.Dtos.Reports;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportAccessEmployeeMovements : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportAccessEmployeeMovements(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;

            //Set language
            this.setLanguage();


        }

        public void addReportData(List<ReportAccessEmployeeMovementsDto> reportAccessEmployeeMovementsList, string timePeriod, bool brandConfig)
        {
            // The stored logo replaces the designer image when brandConfig is true or the stored
            // logo bytes are non-empty; otherwise the built-in image stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null &&
                _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            //Set data in report
            xrLabelTimePeriod.Text = timePeriod;
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Only captions and the page-number format change here, so the period and user text
            // set above are kept.
            this.setLanguage();

            //Set report datasource
            DataSource = reportAccessEmployeeMovementsList;

        }

        private Bitmap Bytes2Bitmap(byte[] bytes)
        {
            return new Bitmap(new System.IO.MemoryStream(bytes));
        }

        /// <summary>
        /// Replaces the designer text of the eight column headers and the fixed header and footer
        /// labels with the localized strings.
        /// </summary>
        private void setLanguage()
        {
            this.xrLabel2.Text = Resx.User + ":";
            this.xrTableCell4.Text = Resx.Number;
            this.xrTableCell8.Text = Resx.Employee;
            this.xrTableCell5.Text = Resx.Department;
            this.xrTableCell10.Text = Resx.Access;
            this.xrTableCell1.Text = Resx.Date;
            this.xrTableCell2.Text = Resx.Device;
            this.xrTableCell13.Text = Resx.MovementDirection;
            this.xrTableCell3.Text = Resx.Localization;
            this.xrLabelReportTitle.Text = Resx.UserAcesses;
            this.xrLabelP.Text = Resx.Period1 + ":";
            this.xrLabel_report.Text = Resx.Report;
            this.xrLabel_DateHour.Text = Resx.DateHour + ":";
            this.xrPageInfo.TextFormatString = Resx.Page0Of1;
        }
    }
}
