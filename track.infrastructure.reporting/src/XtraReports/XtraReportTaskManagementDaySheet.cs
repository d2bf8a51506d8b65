/*
 * Builds a localized task report whose rows come from a caller-supplied DataTable. The constructor
 * builds the controls, then fills their captions from the localization resources. addData must be
 * called before the report is rendered: it optionally replaces the logo, shows the current user
 * and binds the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportTaskManagementDaySheet : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportTaskManagementDaySheet(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Runs after InitializeComponent because it writes into the controls created there.
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Tasks;
            xrLabelP.Text = Resx.Date + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = Resx.Task;
            xrTableCellHeader4.Text = Resx.Name;
            xrTableCellHeader8.Text = Resx.ExtraHours;
            xrTableCellHeader10.Text = Resx.Observations;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            // The page footer's text comes from a localized format string, not a fixed caption.
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        /// <summary>
        /// movements are the task movements the rows were summed from; the rows already hold their totals.
        /// </summary>
        public void addData(DataTable data, DataTable movements, bool brandConfig)
        {
            // The logo is replaced when brandConfig is true or when the company logo has at least
            // one byte; otherwise the designer image stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // Null-conditional access leaves the label empty when there are no employee details or
            // no user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // Each row of data becomes one line of the report.
            DataSource = data;
        }
    }
}
