/*
 * Builds the visitors-time report. The constructor lays out the designer controls and fills the
 * fixed captions from Resx, and addReportData supplies each run's values: logo, period text,
 * current username and the rows. The logic context passed to the constructor is kept for
 * addReportData, so callers construct the report and then call addReportData before rendering.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Reports;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportVisitorsTime : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportVisitorsTime(ILogicContext logic)
        {
            // InitializeComponent must run before the captions are set, because it creates the
            // labels and cells that InitializeLanguageResource writes to.
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Visitors;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Device;
            xrTableCellHeader4.Text = Resx.Entry;
            xrTableCellHeader5.Text = Resx.Exit;
            xrTableCellHeader6.Text = Resx.Total;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addReportData(List<ReportAccessVisitorsTimeDto> data, string timePeriod, bool brandConfig)
        {
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = timePeriod;
            // Null-conditional access leaves the username label null when there are no employee
            // details or no user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
