/*
 * Fills a printed report from a DataTable. The constructor builds the layout and sets the static
 * labels to localized text, then addData sets the logo and the footer username and binds the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportCanteenMenuReservationPlatesCheckIn : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportCanteenMenuReservationPlatesCheckIn(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Runs after InitializeComponent because it writes into the label and cell controls
            // that call creates.
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelP.Text = Resx.Date + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = Resx.Day;
            xrTableCellHeader3.Text = Resx.Plate;
            xrTableCellHeader4.Text = Resx.Total;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addData(DataTable data, bool brandConfig)
        {
            // The logo is replaced when brandConfig is set or the stored logo bytes are non-empty;
            // otherwise the picture box keeps the image the layout already gives it.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // With no employee or user loaded, the label's text is set to null.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
