using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.infrastructure.reporting;
using track.resources;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public class DeviceList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonImportMobileMovements;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton editButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesRead)) 
            {
                return;
            }

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Devices");

                loadLanguageResources();

                if(!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesCreate))
                {
                    ButtonNew.Visible = false;
                }
            }

            BindGridView();
            this.ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "DeviceDetails.aspx?idDevice=";
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Method to load language resources
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resources.Localization.Resx.Devices,
            Resources.Localization.Resx.Devices);
        SetActiveMenuItems("ParentDevices", "Devices");

        PageHeaderLabel.Text = Resources.Localization.Resx.Devices;
        ButtonNew.Text = Resources.Localization.Resx.New;

        ConfigureGridResources(
            ASPxGridView1,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesUpdate);
    }

    /// <summary>
    /// Method to bind the grid view
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList.Where(x => x.IdDevices != AppIdentifiers.idDevices).ToList();
        ASPxGridView1.DataBind();
    }

    #region Events

    /// <summary>
    /// Handles the Click event of the ButtonNew control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Devices/DeviceDetails.aspx");
    }

    /// <summary>
    /// Handles the Command event of the ImageRestartDevice control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CommandEventArgs"/> instance containing the event data.</param>
    protected void ImageRestartDevice_Command(object sender, CommandEventArgs e)
    {
        TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(Guid.Parse(e.CommandArgument.ToString()), AppIdentifiers.idCommandsRestart, Resources.Localization.Resx.Restart, "");
        this.ShowAlertBox(Resources.Localization.Resx.InformationSavedDatabase, "Info");
    }

    /// <summary>
    /// Handles the Click event of the ASPxButtonImportMobileMovements control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected void ASPxButtonImportMobileMovements_Click(object sender, EventArgs e)
    {
        foreach (var user in AuxiliarTables.Users)
        {
            if (user.Active)
            {
                TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(AppIdentifiers.idDevices, AppIdentifiers.idCommandsImportMobileMovements, "Importar movimentos mobile do utilizador: " + user.Name, user.IdUsers.ToString());
            }
        }
        this.ShowAlertBox(Resources.Localization.Resx.InformationSavedDatabase, "Info");
    }

    /// <summary>
    /// Handles the Command event of the ImageImportMovements control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CommandEventArgs"/> instance containing the event data.</param>
    protected void ImageImportMovements_Command(object sender, CommandEventArgs e)
    {
        TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(Guid.Parse(e.CommandArgument.ToString()), AppIdentifiers.idCommandsGetMovements, "Importar movimentos do terminal", "false");
        this.ShowAlertBox(Resources.Localization.Resx.InformationSavedDatabase, "Info");
    }

    /// <summary>
    /// Handles the Command event of the ImageImportEmployees control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CommandEventArgs"/> instance containing the event data.</param>
    protected void ImageImportEmployees_Command(object sender, CommandEventArgs e)
    {
        TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(Guid.Parse(e.CommandArgument.ToString()), AppIdentifiers.idCommandsGetUsers, "Importar utilizadores do terminal", "15|true|true");
        this.ShowAlertBox(Resources.Localization.Resx.InformationSavedDatabase, "Info");
    }
    #endregion Events

    #region Grid Events

    /// <summary>
    /// Handles the RowDeleting event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="ASPxDataDeletingEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        e.Cancel = true;
        Guid id = Guid.Parse(e.Keys["IdDevices"].ToString());

        try
        {
            if (TimeTrackLogic.Logic.CrudService.Delete<DeviceDto>(id))
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.DeviceDeletedSuccessfully;
                BindGridView();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete device: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeleting;
        }
    }

    #endregion Grid Events
}
