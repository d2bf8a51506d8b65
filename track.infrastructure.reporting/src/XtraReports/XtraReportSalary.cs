/*
 * Fills a DevExpress salary report. The constructor builds the layout, applies localized captions
 * and may rebind the number cell to the HR number. AddData then sets the logo, title, date, user
 * and the row list as the data source, so it must be called before rendering.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportSalary : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportSalary(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Must follow InitializeComponent, which creates the labels and cells this writes to.
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Salary;
            xrLabelP.Text = Resx.Date + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader4.Text = Resx.Date;
            xrTableCellHeader5.Text = Resx.Total;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(List<EmployeeSalaryReportViewModel> data, DateTime date, string title, bool brandConfig)
        {
            // brandConfig forces the logo conversion; otherwise it only runs when logo bytes
            // exist.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A null or empty title keeps the localized Salary caption.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            // Prints day-month-year joined by dashes, ignoring the time of day.
            xrLabelTimePeriod.Text = date.ToString("dd-MM-yyyy");
            // The label stays empty when there is no employee or user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
