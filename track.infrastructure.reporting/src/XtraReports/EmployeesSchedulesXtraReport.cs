/*
 * Builds a weekly schedule report from the layout made by InitializeComponent. The constructor
 * stores the logic context, sets the localized captions and may rebind the number cell to another
 * field. AddData then fills the logo, period, username and dated weekday headers, and binds the
 * rows. Call AddData after construction, because it overwrites weekday captions set by
 * InitializeLanguageResource.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesSchedulesXtraReport : XtraReport
    {
        /// <summary>
        /// Read by both the constructor and AddData for the company parameters and the current
        /// user; a null context throws in the constructor.
        /// </summary>
        private readonly ILogicContext _logic;

        public EmployeesSchedulesXtraReport(ILogicContext logic)
        {
            // Must run first, since it creates every control the following lines assign to.
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// The weekday captions set here are only defaults, which AddData replaces whenever the
        /// data carries a header.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.Schedules;
            xrLabelP.Text = Resx.Week + ":";
            xrTableCellHeader1.Text = Resx.Number;
            xrTableCellHeader2.Text = Resx.Name;
            xrTableCellHeader3.Text = Resx.Monday;
            xrTableCellHeader4.Text = Resx.Tuesday;
            xrTableCellHeader5.Text = Resx.Wednesday;
            xrTableCellHeader6.Text = Resx.Thursday;
            xrTableCellHeader7.Text = Resx.Friday;
            xrTableCellHeader8.Text = Resx.Saturday;
            xrTableCellHeader9.Text = Resx.Sunday;
            xrTableCellHeader10.Text = Resx.Observations;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(ScheduleByWeekViewModel data, string week, int year, bool brandConfig)
        {
            // The logo is loaded when brandConfig is true or when logo bytes exist and are
            // non-empty; otherwise the designer image stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // For example, week "12" and year 2024 give "12 / 2024".
            xrLabelTimePeriod.Text = week + " / " + year;
            // The label stays empty when there is no employee or user.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // The weekday captions carry the dates of the chosen week.
            if (data.ScheduleByWeekHeader != null)
            {
                xrTableCellHeader3.Text = data.ScheduleByWeekHeader.MondayValue;
                xrTableCellHeader4.Text = data.ScheduleByWeekHeader.TuesdayValue;
                xrTableCellHeader5.Text = data.ScheduleByWeekHeader.WednesdayValue;
                xrTableCellHeader6.Text = data.ScheduleByWeekHeader.ThursdayValue;
                xrTableCellHeader7.Text = data.ScheduleByWeekHeader.FridayValue;
                xrTableCellHeader8.Text = data.ScheduleByWeekHeader.SaturdayValue;
                xrTableCellHeader9.Text = data.ScheduleByWeekHeader.SundayValue;
            }
            DataSource = data.ScheduleByWeekData;
        }
    }
}
