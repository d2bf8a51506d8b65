/*
 * Fills a weekly employee schedule report with one column per weekday. The constructor builds the
 * layout, writes the localized captions and can rebind the number cell. AddData must come after
 * it: it sets the logo, week label and username, replaces the weekday captions with the header
 * values, and binds the rows. Calling InitializeLanguageResource after AddData would put the plain
 * day names back.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesSchedulesWithDepartmentXtraReport : XtraReport
    {
        private readonly ILogicContext _logic;

        public EmployeesSchedulesWithDepartmentXtraReport(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            // Needs the controls created by InitializeComponent. It runs before the parameter
            // check below, which reads _logic.
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Schedules;
            xrLabelP.Text = Resx.Week + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Department;
            xrTableCellHeader4.Text = Resx.Monday;
            xrTableCellHeader5.Text = Resx.Tuesday;
            xrTableCellHeader6.Text = Resx.Wednesday;
            xrTableCellHeader7.Text = Resx.Thursday;
            xrTableCellHeader8.Text = Resx.Friday;
            xrTableCellHeader9.Text = Resx.Saturday;
            xrTableCellHeader10.Text = Resx.Sunday;
            xrTableCellHeader11.Text = Resx.Observations;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(ScheduleByWeekViewModel data, string week, int year, bool brandConfig)
        {
            // The logo is replaced when brandConfig is true or the stored logo bytes are
            // non-empty. Otherwise the picture box keeps the image set in the layout.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // For example, week "12" and year 2024 give "12 / 2024".
            xrLabelTimePeriod.Text = week + " / " + year;
            // If EmployeeDetails or User is null, the chain yields null instead of throwing.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // The weekday captions carry the dates of the chosen week.
            if (data.ScheduleByWeekHeader != null)
            {
                // These replace the day names set in InitializeLanguageResource. When the header
                // is null, the plain names stay.
                xrTableCellHeader4.Text = data.ScheduleByWeekHeader.MondayValue;
                xrTableCellHeader5.Text = data.ScheduleByWeekHeader.TuesdayValue;
                xrTableCellHeader6.Text = data.ScheduleByWeekHeader.WednesdayValue;
                xrTableCellHeader7.Text = data.ScheduleByWeekHeader.ThursdayValue;
                xrTableCellHeader8.Text = data.ScheduleByWeekHeader.FridayValue;
                xrTableCellHeader9.Text = data.ScheduleByWeekHeader.SaturdayValue;
                xrTableCellHeader10.Text = data.ScheduleByWeekHeader.SundayValue;
            }
            // Each item in the list becomes one detail row. Its fields are read through the
            // bracketed names in the cell texts.
            DataSource = data.ScheduleByWeekData;
        }
    }
}
