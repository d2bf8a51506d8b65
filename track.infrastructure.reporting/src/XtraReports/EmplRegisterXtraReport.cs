/*
 * Builds a localized employee register report. The constructor creates the controls, keeps the
 * logic context, applies resource strings and can rebind the number cell to the HR number field.
 * AddData must be called afterwards to set the logo, the print time, the username and the rows.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmplRegisterXtraReport : XtraReport
    {
        private readonly ILogicContext _logic;

        public EmplRegisterXtraReport(ILogicContext logic)
        {
            // Must run before any label or cell is touched, since it creates the controls.
            InitializeComponent();

            // Stored before the parameter check below, which reads it.
            _logic = logic;
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelP.Text = Resx.Date + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader4.Text = Resx.Password;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(List<RegisterEmployeesReportViewModel> data, bool brandConfig)
        {
            // With brandConfig true the logo bytes are used without the null or empty check;
            // otherwise only non-empty bytes replace the image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
            // The null-conditional chain leaves the label empty when there are no employee details
            // or no user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // Each list item becomes one detail row.
            DataSource = data;
        }
    }
}
