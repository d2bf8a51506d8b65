/*
 * Builds a landscape master-detail report with one master row per task entry, each followed by its
 * own detail rows. The caller constructs it with the logic context and a title, then calls
 * AddData. AddData fills the header and footer labels, keeps every detail row in memory and binds
 * the master list. As each master row becomes current, the handler filters the kept rows into the
 * detail band.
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
    public partial class EmplOutServiceTasksXtraReport : XtraReport
    {
        private readonly ILogicContext _logic;
        /// <summary>
        /// Holds the detail rows for the whole report. The handler filters this list per master
        /// row, and it stays empty until AddData runs.
        /// </summary>
        private List<TaskManagementReportRowsViewModel> rows = new List<TaskManagementReportRowsViewModel>();

        public EmplOutServiceTasksXtraReport(ILogicContext logic, string title)
        {
            InitializeComponent();

            _logic = logic;
            // This call sets the title label to a fixed resource text, so the caller's title has
            // to be assigned after it or it would be overwritten.
            InitializeLanguageResource();
            
            xrLabelReportTitle.Text = title;
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Tasks;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellEmployeeCaption1.Text = Resx.Task + ":";
            xrTableCellEmployeeCaption2.Text = Resx.Total + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader3.Text = Resx.Name;
            xrTableCellHeader4.Text = Resx.EffectiveHours;
            xrTableCellHeader5.Text = Resx.Observations;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(TaskManagementReportViewModel data, DateTime start, DateTime stop, string companyName, bool brandConfig)
        {
            // The designer's default logo is replaced when brandConfig is true or the company logo
            // bytes are non-empty.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            rows = data.Rows;
            DataSource = data.TaskManagement;
        }

        private void EmplOutServiceTasksXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Each master row gets its own detail rows.
            TaskManagementReportTaskViewModel current = GetCurrentRow() as TaskManagementReportTaskViewModel;
            // If IdTaskManagement is 7, the detail band receives only the rows whose
            // IdTaskManagement is 7. A non-task row leaves the previous detail source in place.
            if (current != null)
                DetailReport.DataSource = rows.Where(r => r.IdTaskManagement == current.IdTaskManagement).ToList();
        }
    }
}
