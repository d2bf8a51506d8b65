/*
 * Shows authentication paths in a DevExpress grid, and the New button and the edit URL lead to a
 * separate details page. The list is loaded once on the first request, sorted by name and kept in
 * session. Postbacks and callbacks rebind that session copy. Row deletion goes through the CRUD
 * service instead of the grid's own editing. After a successful delete the list is reloaded from
 * the service, and the outcome is sent to client script through grid JS properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;using System.Threading;
using System.Text.RegularExpressions;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.application.ViewModels;
using track.domain.Entities;
using track.infrastructure.logging;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.resources.Resources.Localization;
using track.application.Helpers;
using track.domain;
using time.track.framework;
using track.time.track_portal;
using track.infrastructure.reporting.XtraReports;
using track.infrastructure.export;
using System.Data.SqlClient;

public partial class AuthenticationPathList : BasePageExtended
{

    #region properties

    /// <summary>   Gets or sets the authentication path list dto. </summary>
    public List<AuthenticationPathDto> AuthenticationPathListDto { get => GetSessionValue<List<AuthenticationPathDto>>(nameof(AuthenticationPathListDto)); set => SetSessionValue(nameof(AuthenticationPathListDto), value); }
    #endregion


    #region loads

    /// <summary>   Page load. </summary>
    /// <param name="sender">   Source of the event. </param>
    /// <param name="e">        Event information. </param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any exception from the access check, loading or binding is logged, and the request then
        // continues.
        try
        {
            #region permission

            if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessAuthenticationPath)) return;

            #endregion

            #region if isnotpostback and isnotcallback
            // Localized texts, the audit entry and the data load happen only on the first request.
            // Later round trips only rebind the session list.
            if (!IsCallback && !IsPostBack)
            {


                AddViewPageAudit("AuthenticationProcess", "");
                //load language resources for this page
                loadLanguageResources();


                LoadData();


            }
            else
            {
                BindGridView();
            }
            // Set on every request, including callbacks, so client script always receives the base
            // of the edit URL, to which a row id is appended.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "AuthenticationPathDetails.aspx?id=";


            #endregion
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);

        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Devices, Resx.AuthenticationProcess);
        SetActiveMenuItems("ParentDevices", "AuthenticationPath");


        PageHeaderLabel.Text = Resx.AuthenticationProcess;
        ButtonNew.Text = Resx.New;

        ConfigureGridResources(ASPxGridView1);
    }


    #endregion

    #region Events

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuthenticationPathListDto;
        ASPxGridView1.DataBind();
    }

    /// <summary>   Load data. </summary>
    private void LoadData()
    {
        // Replaces the session copy with a fresh, name-sorted list from the service, and the grid
        // is then rebound from it.
        AuthenticationPathListDto = TimeTrackLogic.Logic.CrudService.GetAll<AuthenticationPathDto>().OrderBy(x => x.Name).ToList();


        BindGridView();
    }


    /// <summary>   Button new click. </summary>
    /// <param name="sender">   Source of the event. </param>
    /// <param name="e">        Event information. </param>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Devices/AuthenticationPathDetails.aspx");
    }



    /// <summary>   asp x grid view 1 row deleting. </summary>
    /// <param name="sender">   Source of the event. </param>
    /// <param name="e">        Data deleting event information. </param>
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The grid's built-in delete is cancelled, because the row is removed through the CRUD
        // service and the session list is then reloaded.
        e.Cancel = true;
        Guid id = Guid.Parse(e.Keys["IdAuthenticationPath"].ToString());
        try
        {
            // On success the session list is reloaded, so the deleted row disappears from the
            // rebound grid.
            if (TimeTrackLogic.Logic.CrudService.Delete<AuthenticationPathDto>(id))
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.DeviceDeletedSuccessfully;

                LoadData();

                return;
            }

            // A false result from Delete and a thrown exception both put the same error icon and
            // message on the grid for client script.
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;



        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete device: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
        }
    }
    #endregion
}
