/*
 * Produces a birthdays report for the month of the chosen date and shows it in a DevExpress web
 * document viewer. The report data comes from the employee reports manager and is kept in session.
 * It is then loaded into an XtraReport together with the company name and brand configuration.
 * When there is no data, the viewer is hidden and an info alert is shown instead.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.infrastructure.reporting;
using track.infrastructure.reporting.XtraReports;

public partial class ReportBirthdays : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
            return;
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Birthdays");
            // The date picker starts at today, so the first report covers the current month.
            ASPxDateEdit1.Date = DateTime.Now;
        }
    }

    public List<BirthdaysReportViewModel> ReportBirthdaysList
    {
        get => GetSessionValue<List<BirthdaysReportViewModel>>("ReportBirthdaysList");
        set => SetSessionValue("ReportBirthdaysList", value);
    }

    private void loadLanguageResources()
    {

        UpdateBreadcrumbText(Resx.Employees, Resx.Birthdays);
        SetActiveMenuItems("ParentEmployees", "Birthdays");
        PageHeaderLabel.Text = Resx.Birthdays;
        ASPxLabel3.Text = Resx.Month + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The list is fetched and stored in session before the empty check, so an empty result
        // also replaces the previous one.
        ReportBirthdaysList = ReportsManager.Employee.GetBirthdaysReport(ASPxDateEdit1.Date);

        if (ReportBirthdaysList == null || ReportBirthdaysList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        var report = new XtraReportBirthdays(TimeTrackLogic.Logic);
        report.AddData(ReportBirthdaysList, ASPxDateEdit1.Date.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName,"",TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;

        // The report is wrapped in a cached web report source before it is opened in the viewer.
        var ss = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(ss);

        
    }
}
