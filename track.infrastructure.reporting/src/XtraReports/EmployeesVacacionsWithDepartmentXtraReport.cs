/*
 * Builds a localized yearly vacation report on DevExpress XtraReport, with number, name and
 * department header cells and twelve month columns. The constructor sets up the controls, keeps
 * the logic context, writes the localized labels, and may rebind the number cell. Callers then
 * call AddData to supply the logo, title, year, user and the rows to print.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesVacacionsWithDepartmentXtraReport : XtraReport
    {
        /// <summary>
        /// Shared parameters read in both the constructor and AddData.
        /// </summary>
        private readonly ILogicContext _logic;

        public EmployeesVacacionsWithDepartmentXtraReport(ILogicContext logic)
        {
            // Runs first because the localization and the number-cell switch below both write to
            // the report's controls.
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Only sets static labels from Resx. The title written here is a default that AddData can
        /// override.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Vacations;
            xrLabelP.Text = Resx.Year + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeaderMonth1.Text = Resx.January;
            xrTableCellHeaderMonth2.Text = Resx.February;
            xrTableCellHeaderMonth3.Text = Resx.March;
            xrTableCellHeaderMonth4.Text = Resx.April;
            xrTableCellHeaderMonth5.Text = Resx.May;
            xrTableCellHeaderMonth6.Text = Resx.June;
            xrTableCellHeaderMonth7.Text = Resx.July;
            xrTableCellHeaderMonth8.Text = Resx.August;
            xrTableCellHeaderMonth9.Text = Resx.September;
            xrTableCellHeaderMonth10.Text = Resx.October;
            xrTableCellHeaderMonth11.Text = Resx.November;
            xrTableCellHeaderMonth12.Text = Resx.December;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            // A format string that the page-info control fills with the current page and the page
            // count.
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(List<VacationReportViewModel> data, int year, string username, string title, bool brandConfig)
        {
            // The logo is replaced when brandConfig is true, or when the parameters hold a
            // non-empty byte array. Otherwise xrPictureBox1 keeps its current image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A null or empty title keeps the localized Resx.Vacations text.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            xrLabelTimePeriod.Text = year.ToString();
            xrLabelUsername.Text = username;
            // Set last. Each VacationReportViewModel in the list is one record the report iterates
            // when it is rendered.
            DataSource = data;
        }
    }
}
