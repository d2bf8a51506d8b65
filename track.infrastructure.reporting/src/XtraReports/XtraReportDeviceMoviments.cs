/*
 * Builds a device-movements report and fills it in two steps. The constructor sets up the layout
 * and writes localized captions. The caller then passes rows, a date range and a branding flag to
 * addData, which sets the logo, period, username and data source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportDeviceMoviments : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportDeviceMoviments(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Runs after InitializeComponent because it writes to labels that the layout creates.
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Movements;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Device;
            xrTableCellHeader2.Text = Resx.Number;
            xrTableCellHeader3.Text = Resx.Date;
            xrTableCellHeader6.Text = Resx.Description;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addData(DataTable data, DateTime start, DateTime stop, bool brandConfig)
        {
            // Replaces the image when brandConfig is true or the stored logo bytes are non-empty;
            // otherwise the picture box keeps its current image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // Prints only the date part of each end, as day-month-year, so any time of day in
            // start or stop is dropped.
            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            // Leaves the label empty when there are no employee details or no user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
