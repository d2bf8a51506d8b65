/*
 * Shows which employees had absences for the chosen reasons within a date range, as one of two
 * DevExpress reports depending on whether days are listed. Page_Load checks access and localises
 * labels. On the first request it also loads the shared date filters, hides the employee tree for
 * roles limited to their own data, and binds the reason list box. The button handler validates the
 * dates and the reason selection, stores the dates back into the shared filters, and fetches rows
 * through ReportsManager.Absence into a session-backed list. It then opens one of the two reports,
 * or hides the viewer when there are no rows.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Logic;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting;
using track.infrastructure.reporting.XtraReports;
using track.resources;
using Resources = track.resources.Resources;

public class ReportEmployeesAbsencesTypes : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel4;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxCheckBox ASPxCheckBoxShowDays;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Backed by session state under the key ReportEmployeesAbsencesTypesList; each valid click
    /// overwrites it with the latest result.
    /// </summary>
    public List<AbsenceTypeReportViewModel> ReportEmployeesAbsencesTypesList
    {
        get { return GetSessionValue<List<AbsenceTypeReportViewModel>>("ReportEmployeesAbsencesTypesList"); }
        set { SetSessionValue("ReportEmployeesAbsencesTypesList", value); }
    }

    void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsAbsences))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AbsencesType");

            // Dates come from the filters kept in EmployeeDetails, which the click handler updates
            // after validation.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            InitData();
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.AbsencesType);
        SetActiveMenuItems("ParentAbsencesVacations", "AbsencesType");

        PageHeaderLabel.Text = Resources.Localization.Resx.AbsencesType;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";

        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxLabel4.Text = Resources.Localization.Resx.AbsenceReason + ":";

        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
    }
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
        // Reasons are bound with IdReasons as the item values; the click handler parses these
        // values back as GUIDs.
        ASPxListBox ldGroups = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        ldGroups.Items.Clear();
        ((ASPxListBox)ldGroups).DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
        ((ASPxListBox)ldGroups).ValueField = "IdReasons";
        ((ASPxListBox)ldGroups).TextField = "Name";
        ((ASPxListBox)ldGroups).DataBind();

    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Validation comes first, so a rejected range or an empty reason selection leaves the
        // shared date filters unchanged.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        ASPxListBox ldGroups = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        // At least one reason must be chosen; this alert uses a fixed literal rather than a
        // localised resource.
        if (ldGroups.SelectedItems.Count == 0)
        {
            ShowAlertBox("Tem de escolher pelo menos um motivo de ausência!", "Warning");
            return;
        }

        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // Each selected item's value is parsed with Guid.Parse, so three checked reasons give a
        // list of three GUIDs.
        var reasons = ldGroups.SelectedItems.Cast<ListEditItem>().Select(x => Guid.Parse(x.Value.ToString())).ToList();
        // Restricted roles pass EmployeeDetails.EmployeeReportList, and other roles pass the
        // tree's selected nodes. The radio list's value is converted to an int by
        // Conversions.GetInt, with 0 as its second argument.
        ReportEmployeesAbsencesTypesList = ReportsManager.Absence.GetAbsenceTypeReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(), ASPxDateEdit1.Date, ASPxDateEdit2.Date, reasons, Conversions.GetInt(ASPxRadioButtonList.Value, 0));
        // A null or empty list hides the viewer, so a report from an earlier click is not left on
        // screen.
        if (ReportEmployeesAbsencesTypesList == null || ReportEmployeesAbsencesTypesList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        // When checked, the days variant is built. Both variants receive the same list, dates,
        // localised AbsencesType title and brand configuration.
        if (ASPxCheckBoxShowDays.Checked)
        {
            var report = new EmployeesAbsencesTypesWithDaysXtraReport(TimeTrackLogic.Logic);
            report.AddData(ReportEmployeesAbsencesTypesList, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.AbsencesType, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb Source = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(Source);
            // Returning here keeps the plain report below from also being built.
            return;
        }

        {
            // Reached only when the show-days box is unchecked.
            var report = new EmployeesAbsencesTypesXtraReport(TimeTrackLogic.Logic);
            report.AddData(ReportEmployeesAbsencesTypesList, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.AbsencesType, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb Source = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(Source);
        }
    }
}
