/*
 * Shows alert email records for the employees picked in a selection tree, within a date range. The
 * first request only fills the date editors from the employee's saved filters. The Consult click
 * saves the chosen dates back, queries the records, merges employee display data into them and
 * stores the list in AlertExportEmailsList. Every later postback or callback rebinds that stored
 * list to the grid.
 */
using System;
using System.Collections.Generic;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AlertExportEmails : BasePageExtended
{
    /// <summary>
    /// The getter and setter share one key, so the list written by the Consult click is what
    /// BindGridView reads on later requests.
    /// </summary>
    public List<AlertEmailViewModel> AlertExportEmailsList
    {
        get { return GetSessionValue<List<AlertEmailViewModel>>("AlertExportEmailsList"); }
        set { SetSessionValue("AlertExportEmailsList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When the read-permission check fails, loading stops here and nothing else on the
            // page is set up.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsRead)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Alerts");

                // When this role flag is set, the selection tree dropdown and its label are
                // hidden.
                if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    SelectionTree.DdNodes.Visible = false;
                    ASPxLabelDepartamento.Visible = false;
                }
                ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // The grid is rebound on each postback and callback so it has its data when it
                // handles paging, sorting or the consult. On the first request it stays unbound.
                BindGridView();
            }
        }
        catch (Exception exception)
        {
            AppLog.Log.Error("", exception);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.Alerts);
        SetActiveMenuItems("ParentSettings", "Alerts");


        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Localization.Resx.Alerts;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AlertExportEmailsList;
        ASPxGridView1.DataBind();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        // The start date is cut to midnight by .Date (14:30 on a day becomes 00:00 that day),
        // while the end date goes through GetEndDay.
        AlertExportEmailsList = Logic.AlertRepository.GetAlertEmailViewModelList(SelectionTree.GetSelectedEmployeesByRole(), ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.GetEndDay());

        // This reads the new list back through the getter and passes it, with
        // EmployeeDetails.EmployeeList, to MergeEmployeeDisplayInfo before binding.
        AlertExportEmailsList.MergeEmployeeDisplayInfo(Logic.EmployeeDetails.EmployeeList);
        
        BindGridView();
    }
}
