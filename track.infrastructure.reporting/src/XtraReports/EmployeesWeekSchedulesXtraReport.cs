/*
 * Fills a weekly schedule report from a view model. The constructor builds the layout, sets
 * localized captions and, when configured, binds the number column to the HR number field. AddData
 * must come after construction, because it overwrites the default title and weekday captions. It
 * also sets the logo, period and user, then binds the rows.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class EmployeesWeekSchedulesXtraReport : XtraReport
    {
        private readonly ILogicContext _logic;

        public EmployeesWeekSchedulesXtraReport(ILogicContext logic)
        {
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();

            // The number cell shows the HR number instead when the company chose so.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Localized defaults; AddData later replaces the title and weekday headers, so this must
        /// run before it.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = Resx.WeekReport;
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
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void AddData(WorkResumeByWeekViewModel data, string week, int year, string title, bool brandConfig)
        {
            // With brandConfig true the picture is assigned even when no logo bytes exist;
            // otherwise only a non-empty byte array sets it.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // A null or empty title keeps the localized WeekReport caption.
            if (!string.IsNullOrEmpty(title))
                xrLabelReportTitle.Text = title;
            // Shown as "week / year", for example week "12" becomes "12 / " followed by the year.
            xrLabelTimePeriod.Text = week + " / " + year;
            // The null-conditional chain leaves the label null when the employee details or user
            // are missing.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // The weekday captions carry the dates of the chosen week.
            if (data.WorkResumeByWeekHeader != null)
            {
                xrTableCellHeader3.Text = data.WorkResumeByWeekHeader.MondayValue;
                xrTableCellHeader4.Text = data.WorkResumeByWeekHeader.TuesdayValue;
                xrTableCellHeader5.Text = data.WorkResumeByWeekHeader.WednesdayValue;
                xrTableCellHeader6.Text = data.WorkResumeByWeekHeader.ThursdayValue;
                xrTableCellHeader7.Text = data.WorkResumeByWeekHeader.FridayValue;
                xrTableCellHeader8.Text = data.WorkResumeByWeekHeader.SaturdayValue;
                xrTableCellHeader9.Text = data.WorkResumeByWeekHeader.SundayValue;
            }
            // Bound last, so every caption is already in place when the rows are set.
            DataSource = data.WorkResumeByWeekData;
        }
    }
}
