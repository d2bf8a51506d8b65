/*
 * Fills a DevExpress summary report of expected, effective and extra hours with delays per person.
 * The constructor builds the layout and applies localized captions. addData then sets the logo,
 * title, period and user label, and binds the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportEfectiveWorkOnlyResume : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportEfectiveWorkOnlyResume(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Runs after InitializeComponent because it writes to controls that
            // InitializeComponent creates.
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            // Default title; addData replaces it only when given a non-empty title.
            xrLabelReportTitle.Text = Resx.ActualWork;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader4.Text = Resx.ExpectedHours;
            xrTableCellHeader5.Text = Resx.EffectiveHours;
            xrTableCellHeader6.Text = Resx.ExtraHours;
            xrTableCellHeader7.Text = Resx.Delay;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addData(DataTable resume, DateTime start, DateTime stop, string title, bool brandConfig)
        {
            // When brandConfig is true, the stored logo bytes are used even if they are null or
            // empty. Otherwise they are used only when non-empty.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            // Both dates are formatted day-month-year, joined by " - ".
            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            // Null-conditional access leaves the label null when there are no employee details or
            // no user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = resume;
        }
    }
}
