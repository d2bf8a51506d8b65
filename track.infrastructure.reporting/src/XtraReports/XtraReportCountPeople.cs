/*
 * Builds a people-count report. The constructor lays out the controls, applies localized captions
 * and sets the place column's caption. addReportData then sets the logo, period text, user name
 * and place caption, and binds the rows as DataSource.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Helpers;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.resources.Resources.Localization;

namespace track.infrastructure.reporting.XtraReports
{
    public partial class XtraReportCountPeople : XtraReport
    {
        private readonly ILogicContext _logic;

        public XtraReportCountPeople(ILogicContext logic, string placeCaption)
        {
            // This runs first because it creates every control that the later lines write to.
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();
            
            // The place column holds devices or zones; its caption is the one the page names.
            xrTableCellHeader2.Text = placeCaption;
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader27.Text = Resx.Total;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addReportData(List<ReportCountPeopleDto> data, string timePeriod, string placeCaption, bool brandConfig)
        {
            // The stored logo replaces the designer image when brandConfig is true or the logo
            // bytes are non-empty.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = timePeriod;
            // If the employee or user is missing, the label gets null instead of throwing.
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            // This overwrites the caption set in the constructor, so the later value is shown.
            xrTableCellHeader2.Text = placeCaption;
            DataSource = data;
        }
    }
}
