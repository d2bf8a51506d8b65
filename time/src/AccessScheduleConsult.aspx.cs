/*
 * Shows a read-only grid of access schedules in one of three sections, chosen by the "option"
 * query string value ("1", "2", or anything else). Page_Load resolves the function id and licence
 * flag for that section, checks access, then sets the localized header, breadcrumb and active
 * menu. On the first request it audits the view, fills the radio list for options 1 and 2, queries
 * the repository with the selected radio value, and keeps the result in the session-backed list.
 * Postbacks and callbacks rebind that stored list, and only a radio change queries again.
 */
#region

using System;
using System.Collections.Generic;
using DevExpress.Web;
using track.application.Dtos.Helpers;
using track.composition;
using track.domain;
using track.infrastructure.logging;
using track.domain.Entities;
using Conversions = track.domain.Helpers.Conversions;

#endregion

public class AccessScheduleConsult : BasePageExtended
{
    /// <summary>
    /// Set on every request in Page_Load; a missing query value becomes "0", which falls into the
    /// default branch everywhere it is tested.
    /// </summary>
    private string option;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    /// <summary>
    /// Stored through the session helpers under the property name, so callbacks and postbacks can
    /// rebind the grid without running the query again.
    /// </summary>
    public List<AccessScheduleConsultDto> AccessScheduleConsultList
    {
        get => GetSessionValue<List<AccessScheduleConsultDto>>(nameof(AccessScheduleConsultList));
        set => SetSessionValue(nameof(AccessScheduleConsultList), value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"] : "0";
        var idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsSchedules
            : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportShowSchedules
            : AppIdentifiers.idFunctionsPortalAccessAccessControlSchedules;
        // The section is available only if its licence module flag is set; the null-conditional
        // chain gives false when TimeTrackLogic or fLicence is null. The default section is always
        // available.
        var moduleAvailable = option == "1"
            ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false
            : option == "2"
                ? TimeTrackLogic?.fLicence?.ModuleSport ?? false
                : true;
        // On denial the method stops here, so no resources, audit or binding happen.
        if (!ValidateUserAccess(idFunction, moduleAvailable))
            return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Schedules");
            LoadInitialData();
            RefreshGridView();
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Schedules;

        if (option == "1")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAccessScheduleConsult");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAccessScheduleConsult");
        }
        else
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AccessScheduleConsult");
        }

        ConfigureGridResources(ASPxGridView1);
    }


    private void LoadInitialData()
    {
        if (option == "1" || option == "2")
        {
            ASPxRadioButtonList.Items.Clear();
            // The item values 2 and 3 are the integers passed to the repository in
            // RefreshGridView; selecting index 0 makes the first item drive the initial query.
            ASPxRadioButtonList.Items.Add(option == "1" ? "Horários dos visitantes" : "Horários dos clientes", 2);
            ASPxRadioButtonList.Items.Add(option == "1" ? "Visitantes sem horário" : "Clientes sem horário", 3);
            ASPxRadioButtonList.SelectedIndex = 0;
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AccessScheduleConsultList;
        ASPxGridView1.DataBind();
    }

    private void RefreshGridView()
    {
        // The selected value is converted to int, with 0 passed as the fallback, and the result
        // replaces the stored list before binding.
        AccessScheduleConsultList =
            TimeTrackLogic.Logic.ReportRepository.GetAccessScheduleConsultListDto(
                Conversions.GetInt(ASPxRadioButtonList.SelectedItem.Value, 0));
        BindGridView();
    }

    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }
}
