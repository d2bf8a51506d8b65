/*
 * Fills an employee change history report. The constructor builds the layout and sets localized
 * captions. addReportData then sets the logo, title, period and username, and binds the given list
 * as the report's data source.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportEmployeeChangeHistory : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportEmployeeChangeHistory(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Runs after InitializeComponent because the labels it sets are created there.
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.EmployeeChangeHistory;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader4.Text = Resx.Type;
            xrTableCellHeader7.Text = Resx.StartDate;
            xrTableCellHeader8.Text = Resx.EndDate;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addReportData(List<EmployeeChangeHistory> data, string timePeriod, string title, bool brandConfig)
        {
            // The logo changes when brandConfig is true or the parameters hold non-empty logo
            // bytes. Otherwise the picture box keeps its existing image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A null or empty title keeps the localized title set at construction.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            xrLabelTimePeriod.Text = timePeriod;
            // If EmployeeDetails or User is null, the label text becomes null.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            DataSource = data;
        }
    }
}
