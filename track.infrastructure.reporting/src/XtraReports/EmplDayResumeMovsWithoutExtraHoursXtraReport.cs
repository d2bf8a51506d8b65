/*
 * Builds a landscape per-employee daily summary report: each employee row in the master data
 * source is followed by a detail band that lists that employee's days. The constructor sets the
 * localized captions, and the caller must then call addData. addData stores the day table in
 * result and binds the employee table, and the row-changed handler filters result for the current
 * employee.
 */
using System;
using System.Collections.Generic;
using System.Data;
using track.application.Helpers;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmplDayResumeMovsWithoutExtraHoursXtraReport : XtraReport
    {
        private readonly ILogicContext _logic;
        /// <summary>
        /// Holds the full day table given to addData and starts empty. It is never bound directly;
        /// only filtered copies reach DetailReport.
        /// </summary>
        private DataTable result = new DataTable();

        public EmplDayResumeMovsWithoutExtraHoursXtraReport(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Runs after _logic is assigned and before the number-cell switch, so later text set
            // by addData overrides these defaults.
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellEmployeeNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Twelve header captions are set, with three Entry/Exit pairs. Header13 gets no text here.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.DailySummaryByEmployee;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellEmployeeCaption1.Text = Resx.Number + ":";
            xrTableCellEmployeeCaption2.Text = Resx.Name + ":";
            xrTableCellEmployeeCaption3.Text = Resx.Department + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = Resx.Day;
            xrTableCellHeader3.Text = Resx.Entry;
            xrTableCellHeader4.Text = Resx.Exit;
            xrTableCellHeader5.Text = Resx.Entry;
            xrTableCellHeader6.Text = Resx.Exit;
            xrTableCellHeader7.Text = Resx.Entry;
            xrTableCellHeader8.Text = Resx.Exit;
            xrTableCellHeader9.Text = Resx.ExpectedHours;
            xrTableCellHeader10.Text = Resx.EffectiveHours;
            xrTableCellHeader11.Text = Resx.Delay;
            xrTableCellHeader12.Text = Resx.Observations;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        /// <summary>
        /// Must run before the report is rendered, because the row handler reads result.
        /// </summary>
        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string companyName, string title, bool brandConfig)
        {
            // When brandConfig is true, the logo is loaded from the bytes even if they are empty.
            // Otherwise the picture box keeps its existing image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A null or empty title keeps the localized default caption.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            // Shows an empty label when there are no employee details or no user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            result = data;
            DataSource = employees;
        }

        private void EmplDayResumeMovsWithoutExtraHoursXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Each master row gets its own rows of the detail table, those with the same number.
            DataRowView currentRow = GetCurrentRow() as DataRowView;
            // The value is quoted as text, so number 42 gives the filter "number = '42'".
            if (currentRow != null)
                DetailReport.DataSource = DataTableHelper.FilterTable(result, string.Format("number = '{0}'", currentRow["number"]));
        }
    }
}
