/*
 * Sets a report's fixed captions from localized resources when it is built, then addData adds a
 * company logo, the current user's name and the DataTable rows to print.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportCanteenMenuReservationCheckIn : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportCanteenMenuReservationCheckIn(ILogicContext logic)
        {
            // Must run before InitializeLanguageResource, because it creates the labels and cells
            // that method writes to.
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelP.Text = Resx.Date + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Date;
            xrTableCellHeader4.Text = Resx.Day;
            xrTableCellHeader5.Text = Resx.Plate;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addData(DataTable data, bool brandConfig)
        {
            // The image is replaced when brandConfig is true or the stored logo bytes are
            // non-empty; otherwise the picture box keeps what InitializeComponent set.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // If EmployeeDetails or its User is null, the label gets null instead of throwing.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
