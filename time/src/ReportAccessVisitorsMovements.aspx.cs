/*
 * Runs a visitor movements report page. On load it reads the "option" query value, uses it to
 * choose the permission function and licence check, and then localizes the labels. On the first
 * non-callback request it also fills the date filters and a list box of active visitors sorted by
 * number. The report button turns the selected visitor ids and date range into a movements list
 * held in session, then builds a report from that list and opens it in the document viewer. An
 * empty selection or an empty result stops with an alert before the viewer is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;

using track.domain;
using track.domain.Constants;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;

using track.resources.Resources.Localization;
using track.application.Dtos.Reports;

public class ReportAccessVisitorsMovements : BasePageExtended
{
    /// <summary>
    /// Set from the query string on every Page_Load before loadLanguageResources reads it. A
    /// missing value becomes "1".
    /// </summary>
    string option;
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelVisitors;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Held in session under a fixed key, so the last generated list is kept across requests.
    /// </summary>
    public List<ReportAccessVisitorsMovementsDto> ReportAccessVisitorsMovementsList
    {
        get
        {
            return GetSessionValue<List<ReportAccessVisitorsMovementsDto>>("ReportAccessVisitorsMovementsList");
        }
        set
        {
            SetSessionValue("ReportAccessVisitorsMovementsList", value);
        }
    }

    //Events
    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";
        // Option "1" maps to the visitors reports function and "2" to the sport client access
        // function. Any other value maps to access control schedules.
        var idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsReportsAccess : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportReportClientAccess : AppIdentifiers.idFunctionsPortalAccessAccessControlSchedules;
        // The licence flag matches the option: the visitors module for "1", the sport module for
        // "2" and plain true otherwise. The null-conditional chain makes a missing licence count
        // as false, and returning early skips all page setup.
        if (!ValidateUserAccess(idFunction, option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors == true : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport == true : true))
            return;

        loadLanguageResources();
        // InitData clears and refills the list box, so running it only on the first request keeps
        // the user's selection and dates intact when the report button posts back.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
        return;
    }

    //The labels that need translation need the runat="server"
    //Example: <asp:Label runat="server" ID="LabelName"></asp:Label>
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.GuestAccess;
        // For options other than "1" or "2", no breadcrumb or active menu item is set.
        if (option == "1")
        {
            UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "ReportAccessVisitorsMovements");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "ReportAccessClientsMovements");
        }
        ASPxLabelVisitors.Text = Resx.Visitors + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        // The list box sits inside the dropdown edit, so it is looked up by the id "listBox"
        // instead of through a page field.
        var ASPxListBox1 = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        ASPxListBox1.Items.Clear();
        ASPxListBox1.DataSource = CrudService.GetAll<track.domain.Entities.VisitorDto>().Where(x=>x.Active).OrderBy(x => x.Number).ToList();
        ASPxListBox1.DataBind();
        return;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            var ASPxListBox1 = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (ASPxListBox1.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice);
                return;
            }
            // Each item value is parsed as a Guid. A value that does not parse throws and lands in
            // the catch below.
            var ids = ASPxListBox1.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();
            var startDate = ASPxDateEditStartDate.Date.Date;
            // The start is cut to midnight with .Date, while the end date goes through
            // AppConstants.GetEndDay before both reach the repository.
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);
            ReportAccessVisitorsMovementsList = TimeTrackLogic.Logic.ReportRepository.GetReportAccessVisitorsMovementsListDto(ids, startDate, endDate);
            if (ReportAccessVisitorsMovementsList.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
                return;
            }

            var report = new XtraReportAccessVisitorsMovements(TimeTrackLogic.Logic);
            // The period caption is the two dates in yyyy-MM-dd form joined by " - ".
            report.addReportData(ReportAccessVisitorsMovementsList, startDate.ToString("yyyy-MM-dd") + " - " + endDate.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            var ReportSource = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(ReportSource);
        }
        catch (Exception ex)
        {
            // Errors are only logged, with an empty message, and the user gets no alert.
            AppLog.Log.Error("", ex);
        }

    }
}
