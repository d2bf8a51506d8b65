/*
 * Lists alerts in a grid sorted by name, with buttons to create alerts and export alert emails.
 * The first request loads every alert through CrudService into AlertDtoList and hides the New
 * button without create permission. Later postbacks and callbacks rebind from that stored list.
 * Row deletion goes through CrudService and reports its result to the client through grid JS
 * properties, reloading the list only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web.Data;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AlertList : BasePageExtended
{
    /// <summary>
    /// The getter and setter share one key: LoadInitData writes it and BindGridView reads it, so a
    /// reload after a successful delete changes what later requests show.
    /// </summary>
    public List<AlertDto> AlertDtoList
    {
        get { return GetSessionValue<List<AlertDto>>("AlertDtoList"); }
        set { SetSessionValue("AlertDtoList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsRead)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Alerts");

                LoadInitData();
                
                if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsCreate))
                    ButtonNew.Visible = false;
            }
            else
            {
                BindGridView();
            }

            // This is set on every request, callbacks included, so the client always receives the
            // edit URL base that ends at the idAlerts parameter.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "AlertDetails.aspx?idAlerts=";
        }
        catch (Exception exception)
        {
            AppLog.Log.Error("",exception);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AlertDtoList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.Alerts);
        SetActiveMenuItems("ParentSettings", "Alerts");

        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsUpdate,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsDelete);

        PageHeaderLabel.Text = Resources.Localization.Resx.Alerts;
        ButtonNew.Text = Resources.Localization.Resx.New;
    }

    private void LoadInitData()
    {
        // OrderBy on Name gives the grid its alphabetical order, and the full list is fetched
        // again each time this runs.
        AlertDtoList = Logic.CrudService.GetAll<AlertDto>().OrderBy(x => x.Name).ToList();
        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Alerts/AlertDetails.aspx");
    }

    protected void ButtonExportAlertsEmails_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Alerts/AlertExportEmails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling first keeps the grid from deleting through its own data source, so only
        // CrudService removes the alert.
        e.Cancel = true;
        // A key that does not parse as a Guid falls through with no delete and no client message.
        if (Guid.TryParse(e.Keys["IdAlerts"].ToString(), out var id))
        {
            if (Logic.CrudService.Delete<AlertDto>(id))
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s"; //"s" = success
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.AlertDeletedSuccessfully;
                // Reloading rebuilds AlertDtoList from the store, so the deleted alert drops out
                // of the grid. On failure the old list stays bound.
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e"; //"e" = error
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeletingAlert;
            }
        }
    }
}
