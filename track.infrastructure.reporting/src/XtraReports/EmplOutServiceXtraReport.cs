/*
 * Builds a master-detail report: the constructor sets localized captions and may rebind the
 * employee number cell, then AddData must run before rendering to fill the header, logo and footer
 * user, store the detail rows and set the master data source. While the report renders, each
 * master row change narrows the detail band to the stored rows whose IdEmployee matches that
 * master row, so the rows field is shared between AddData and the row-changed handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmplOutServiceXtraReport : XtraReport
    {
        private readonly ILogicContext _logic;
        /// <summary>
        /// Starts as an empty list, so a row change before AddData gives the detail band no rows.
        /// </summary>
        private List<EmployeeTaskManagementReportRowsViewModel> rows = new List<EmployeeTaskManagementReportRowsViewModel>();

        public EmplOutServiceXtraReport(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Runs after InitializeComponent because it writes to controls that call creates.
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellEmployeeNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellEmployeeCaption1.Text = Resx.Number + ":";
            xrTableCellEmployeeCaption2.Text = Resx.Name + ":";
            xrTableCellEmployeeCaption3.Text = Resx.Department + ":";
            xrTableCellEmployeeCaption4.Text = Resx.Total + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = Resx.Day;
            xrTableCellHeader3.Text = Resx.Entry;
            xrTableCellHeader4.Text = Resx.Exit;
            xrTableCellHeader5.Text = Resx.Entry;
            xrTableCellHeader6.Text = Resx.Exit;
            xrTableCellHeader7.Text = Resx.Entry;
            xrTableCellHeader8.Text = Resx.Exit;
            xrTableCellHeader9.Text = Resx.EffectiveHours;
            xrTableCellHeader10.Text = Resx.Observations;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(EmployeeTaskManagementReportViewModel data, DateTime start, DateTime stop, bool brandConfig)
        {
            // When brandConfig is false, the designer's default logo stays unless the company logo
            // bytes are non-empty.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            // Null-conditionals leave the label text null when there are no employee details or no
            // user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // Stored before DataSource is assigned, since the row-changed handler reads this list
            // while the master rows render.
            rows = data.Rows;
            DataSource = data.TaskManagement;
        }

        private void EmplOutServiceXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Each master row gets its own detail rows.
            EmployeeTaskManagementReportTaskViewModel current = GetCurrentRow() as EmployeeTaskManagementReportTaskViewModel;
            // A master row that is not the task view model leaves the detail data source as it was
            // for the previous row.
            if (current != null)
                DetailReport.DataSource = rows.Where(r => r.IdEmployee == current.IdEmployee).ToList();
        }
    }
}
