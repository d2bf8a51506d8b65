/*
 * Sets up a DevExpress report of employee access times and fills it with data. The constructor
 * builds the layout, then swaps the fixed labels for localized text. addReportData then sets the
 * logo, the period text and the current username, and binds the row list as the data source.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Reports;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportAccessEmployeesTime : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportAccessEmployeesTime(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Must follow InitializeComponent, since the labels it writes to are created there.
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader4.Text = Resx.Device;
            xrTableCellHeader5.Text = Resx.Entry;
            xrTableCellHeader6.Text = Resx.Exit;
            xrTableCellHeader7.Text = Resx.Total;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addReportData(List<ReportAccessEmployeesTimeDto> data, string timePeriod, bool brandConfig)
        {
            // The logo is replaced when brandConfig is true or the logo bytes are non-empty;
            // otherwise the designer's image stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = timePeriod;
            // Shows an empty username when EmployeeDetails or its User is null.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
