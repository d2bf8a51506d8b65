/*
 * Builds an evacuation listing from the designer layout, swaps its captions for localized resource
 * strings, and binds a list of rows as the data source. Callers construct it with a logic context,
 * then call addReportData before rendering; detail cells read each row's Number, Name and
 * DeviceName.
 */
using track.application.Interfaces;
using track.application.Dtos.Reports;
using track.resources.Resources.Localization;

using System.IO;
using System.Collections.Generic;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportEvacuationSimple : DevExpress.XtraReports.UI.XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportEvacuationSimple(ILogicContext logic)
        {
            // Must come before setLanguage, which writes to controls created here.
            InitializeComponent();
            _logic = logic;
            setLanguage();
        }

        public void addReportData(IReadOnlyList<ReportAccessEvacuationDto> rows, string timePeriod, bool brandConfig)
        {
            // The bundled logo is replaced when brandConfig is set or the stored logo bytes are
            // non-empty.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            setLanguage();

            DataSource = rows;
        }

        private System.Drawing.Bitmap Bytes2Bitmap(byte[] bytes)
        {
            return new System.Drawing.Bitmap(new MemoryStream(bytes));
        }

        private void setLanguage()
        {
            xrTableCell10.Text = Resx.Name;
            xrTableCell3.Text = Resx.Device;
            xrTableCell1.Text = Resx.Number;

            xrLabelReportTitle.Text = Resx.Evacuation;
            xrLabel_report.Text = Resx.Report;
            xrLabel2.Text = Resx.User + ":";
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            // In the footer format, {0} is the current page and {1} the page total.
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }
    }
}
