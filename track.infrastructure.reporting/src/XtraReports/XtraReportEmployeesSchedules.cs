/*
 * Builds the employee schedules report. The constructor creates the designed controls, fills their
 * captions from localized resources and may rebind the number cell to the HR number. AddData then
 * sets logo, title, period, username and rows.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportEmployeesSchedules : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportEmployeesSchedules(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Must run after InitializeComponent, which creates the controls whose captions this
            // sets.
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Schedules;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader4.Text = Resx.Schedule;
            xrTableCellHeader5.Text = Resx.Hours;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(List<EmployeesSchedulesReportViewModel> data, string range, string title, bool brandConfig)
        {
            // The logo is taken from the company parameters when brandConfig is set or the stored
            // logo has bytes.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A null or empty title keeps the localized caption set in InitializeLanguageResource.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            xrLabelTimePeriod.Text = range;
            // Null when employee details or their user are absent.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // Each list item supplies one detail row, read by the bracketed field bindings.
            DataSource = data;
        }
    }
}
