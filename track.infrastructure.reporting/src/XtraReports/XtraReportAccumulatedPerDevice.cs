/*
 * Prints a per-device master-detail report. The constructor builds the layout and then fills
 * localized captions, which only works once the controls exist. addData sets the header and footer
 * text, keeps the detail table in a field and binds the devices table as the master source. As
 * each master row comes up, the row-changed handler narrows the stored table to that device and
 * binds it to the detail band.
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
    public partial class XtraReportAccumulatedPerDevice : XtraReport
    {
        private readonly ILogicContext _logic;
        /// <summary>
        /// Holds the detail rows for all devices; the row-changed handler filters it for each
        /// master row.
        /// </summary>
        private DataTable result = new DataTable();

        public XtraReportAccumulatedPerDevice(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.ReportAccumulatedPerDevice;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellEmployeeCaption1.Text = Resx.Device + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = Resx.Day;
            xrTableCellHeader3.Text = Resx.Number;
            xrTableCellHeader4.Text = Resx.Name;
            xrTableCellHeader5.Text = Resx.Entry;
            xrTableCellHeader6.Text = Resx.Exit;
            xrTableCellHeader7.Text = Resx.EffectiveHours;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addData(DataTable devices, DataTable data, DateTime start, DateTime stop, string title, bool brandConfig)
        {
            // The logo is replaced when brandConfig is set or the parameters hold a non-empty byte
            // array.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A non-empty title overrides the localized title set in InitializeLanguageResource.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            xrLabelTimePeriod.Text = start.ToString("dd-MM-yyyy") + " - " + stop.ToString("dd-MM-yyyy");
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // Stored before the master source is bound, because the row-changed handler reads this
            // field.
            result = data;
            DataSource = devices;
        }

        private void XtraReportAccumulatedPerDevice_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Each master row gets its own rows of the detail table, those with the same idDevices.
            DataRowView currentRow = GetCurrentRow() as DataRowView;
            // If the current row is not a DataRowView, the detail band keeps whatever source it
            // had before.
            if (currentRow != null)
                DetailReport.DataSource = DataTableHelper.FilterTable(result, string.Format("idDevices = '{0}'", currentRow["idDevices"]));
        }
    }
}
