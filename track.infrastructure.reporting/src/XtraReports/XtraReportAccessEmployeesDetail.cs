/*
 * Builds a landscape A4 employee listing whose detail cells bind to employee.number,
 * employee.name, department.name, profileName and user.username on each EmployeeAggregateDto. The
 * constructor creates the layout and then localizes most captions; the profile header and the
 * title keep their layout text. addData then sets the logo, stamps the print time and binds the
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using track.application.Dtos.Aggregates;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportAccessEmployeesDetail : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportAccessEmployeesDetail(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            // The header slot next to the time label shows a date here, and addData fills it with
            // the current time.
            xrLabelP.Text = Resx.Date + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader5.Text = Resx.User;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        /// <summary>
        /// options and columns are passed empty by the page; the report prints its own columns.
        /// </summary>
        public void addData(List<EmployeeAggregateDto> data, Dictionary<string, bool> options, ArrayList columns, bool brandConfig)
        {
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // Local time as day-month-year hour:minute, without the seconds that the footer clock
            // shows.
            xrLabelTimePeriod.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
