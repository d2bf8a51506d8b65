/*
 * Builds a master-detail report of movements grouped by zone. The constructor localizes the
 * captions and may rebind the number cell. addData then sets the header and footer values, keeps
 * the full detail table, and makes the zones table the master data source. As the report walks
 * each master zone row, the row-changed handler filters the kept table down to that zone and hands
 * the result to the detail band.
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
    public partial class XtraReportMovementsByZone : XtraReport
    {
        private readonly ILogicContext _logic;
        /// <summary>
        /// Full detail table for all zones. It starts empty and is replaced by addData, and the
        /// row-changed handler filters it on every master row.
        /// </summary>
        private DataTable result = new DataTable();

        public XtraReportMovementsByZone(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.ReportMovementsByZone;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellEmployeeCaption1.Text = Resx.Zone + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = Resx.Number;
            xrTableCellHeader3.Text = Resx.Name;
            xrTableCellHeader4.Text = Resx.Department;
            xrTableCellHeader5.Text = Resx.Type;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addData(DataTable zones, DataTable data, DateTime start, DateTime stop, bool brandConfig)
        {
            // The logo is replaced when brandConfig is set or the company logo bytes are
            // non-empty; otherwise the picture box keeps its existing image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // The detail table is stored before the master source is set, so row changes during
            // rendering filter the current data.
            result = data;
            DataSource = zones;
        }

        private void XtraReportMovementsByZone_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Each master row gets its own rows of the detail table, those with the same idZones.
            DataRowView currentRow = GetCurrentRow() as DataRowView;
            if (currentRow != null)
                DetailReport.DataSource = DataTableHelper.FilterTable(result, string.Format("idZones = '{0}'", currentRow["idZones"]));
        }
    }
}
