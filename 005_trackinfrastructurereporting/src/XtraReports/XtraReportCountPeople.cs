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
            InitializeComponent();

            _logic = logic;
            InitializeLanguageResource();
            
            // The place column holds devices or zones; its caption is the one the page names.
            xrTableCellHeader2.Text = placeCaption;
        }

        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabelReportTitle.Text = "Contagem de pessoas";
            xrLabelP.Text = Resx.Period1 + ":";
            xrTableCellHeader1.Text = Resx.Date;
            xrTableCellHeader2.Text = "Local";
            xrTableCellHeader3.Text = "00";
            xrTableCellHeader4.Text = "01";
            xrTableCellHeader5.Text = "02";
            xrTableCellHeader6.Text = "03";
            xrTableCellHeader7.Text = "04";
            xrTableCellHeader8.Text = "05";
            xrTableCellHeader9.Text = "06";
            xrTableCellHeader10.Text = "07";
            xrTableCellHeader11.Text = "08";
            xrTableCellHeader12.Text = "09";
            xrTableCellHeader13.Text = "10";
            xrTableCellHeader14.Text = "11";
            xrTableCellHeader15.Text = "12";
            xrTableCellHeader16.Text = "13";
            xrTableCellHeader17.Text = "14";
            xrTableCellHeader18.Text = "15";
            xrTableCellHeader19.Text = "16";
            xrTableCellHeader20.Text = "17";
            xrTableCellHeader21.Text = "18";
            xrTableCellHeader22.Text = "19";
            xrTableCellHeader23.Text = "20";
            xrTableCellHeader24.Text = "21";
            xrTableCellHeader25.Text = "22";
            xrTableCellHeader26.Text = "23";
            xrTableCellHeader27.Text = Resx.Total;
            xrLabel_DateHour.Text = Resx.DateHour + ":";
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.TextFormatString = Resx.Page0Of1;
        }

        public void addReportData(List<ReportCountPeopleDto> data, string timePeriod, string placeCaption, bool brandConfig)
        {
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelTimePeriod.Text = timePeriod;
            xrLabelUsername.Text = _logic.EmployeeDetails?.User?.Username;
            xrTableCellHeader2.Text = placeCaption;
            DataSource = data;
        }
    }
}
