/*
 * Builds a localized, landscape report with one line per device row. The constructor lays out the
 * bands and sets the captions from the localization resources. addReportData then sets the logo,
 * the period text and the username, sets the captions again and binds the rows. It relies on the
 * parameters and employee details from the logic context.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using track.application.Dtos.Reports;
using track.application.Interfaces;
using track.resources.Resources.Localization;
using Localization = track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class DeviceTicketsIncidentsReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Source of the company logo bytes and the current username, read only in addReportData.
        /// </summary>
        private readonly ILogicContext _logic;

        public DeviceTicketsIncidentsReport(ILogicContext logic)
        {
            InitializeComponent();
            _logic = logic;
            // Runs after InitializeComponent so the localized captions overwrite the designer's
            // fixed texts.
            setLanguage();

        }

        public void addReportData(IReadOnlyList<DeviceKeyActivationReportRowDto> rows,string timePeriod, bool brandConfig)
        {
            // The logo is replaced when brandConfig is true or the parameters hold a non-empty
            // byte array; otherwise the designer's default logo stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0)) 
                this.xrPictureBox1.Image =DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            this.xrLabelTimePeriod.Text = timePeriod;
            this.xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            setLanguage();
            // Each row fills one detail line, and its cells read Date, Description and DeviceName
            // through the bracketed expressions set in the designer.
            this.DataSource = rows;
            
        }


    
        private System.Drawing.Bitmap Bytes2Bitmap(byte[] bytes)
        {
            return new System.Drawing.Bitmap(new System.IO.MemoryStream(bytes));
        }

        private void setLanguage()
        {
            //header
            xrLabel2.Text = Localization.Resx.User + ":";
            xrLabel_report.Text = Localization.Resx.Report;
            xrLabelReportTitle.Text = Localization.Resx.KeyActivation;
            xrTableCell4.Text = Localization.Resx.Date;
            xrTableCell10.Text = Localization.Resx.Description;
            xrTableCell2.Text = Localization.Resx.Device;
            xrLabelStartDate.Text = Localization.Resx.FilterDateRangePicker + ":";
            xrLabel_DateHour.Text = Localization.Resx.DateHour + ":";
            // The localized format replaces the designer's one, in which {0} is the page number
            // and {1} the page count.
            xrPageInfo.TextFormatString = Localization.Resx.Page0Of1;


        }

    }
}
