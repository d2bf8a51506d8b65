/*
 * Fills a one-year vacation summary report. The constructor builds the designer layout, keeps the
 * logic context and sets the localized captions. It may also rebind the number cell to the HR
 * employee number. AddData must be called afterwards with the rows and header values: it sets the
 * logo, title, year and user name, and assigns the data source last.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesVacacionsResumeXtraReport : XtraReport
    {
        private readonly ILogicContext _logic;

        public EmployeesVacacionsResumeXtraReport(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // This must run after InitializeComponent, because it writes into controls that the
            // designer code creates.
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.ReportVacationsResume;
            xrLabelP.Text = Resx.Year + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader4.Text = Resx.Expected;
            xrTableCellHeader5.Text = Resx.Total;
            xrTableCellHeader6.Text = Resx.Approved;
            xrTableCellHeader8.Text = Resx.Balance;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(List<VacationResumeReportViewModel> data, int year, string username, string title, bool brandConfig)
        {
            // The logo is replaced when brandConfig is true or the stored logo bytes are
            // non-empty; otherwise the designer image stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A null or empty title keeps the localized title set in the constructor.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            xrLabelTimePeriod.Text = year.ToString();
            xrLabelUsername.Text = username;
            DataSource = data;
        }
    }
}
