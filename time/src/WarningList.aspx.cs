/*
 * Lists warnings in a grid with edit, delete and inline update, plus a button for creating new
 * ones. LoadWarnings picks either the current employee's warnings or all of them, stores them in
 * session and binds them; later requests rebind from that list. Edit goes through a custom button
 * callback that returns either a redirect URL or an alert to client script through JSProperties.
 * Delete and inline update run on the server and cancel the grid's own data operation. A parameter
 * restricts non-admins to the warnings they created, and all three paths check it.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.framework;
using track.application.ViewModels;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class WarningList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonNew;
    protected DevExpress.Web.ASPxGridView ASPxGridViewWarnings;
    protected DevExpress.Web.GridViewCommandColumnCustomButton processOnServerButtonEdit;
    protected DevExpress.Web.GridViewCommandColumnCustomButton gridEditButton;
    protected DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    /// <summary>
    /// Session-backed list of the warnings on screen. Delete and update look rows up here by id, so
    /// a warning missing from it cannot be changed from this page.
    /// </summary>
    public List<WarningDto> WarningDtoList
    {
        get { return GetSessionValue<List<WarningDto>>("WarningDtoList"); }
        set { SetSessionValue("WarningDtoList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalWarningsRead))
        {
            return;
        }

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("QuickAnnouncements", "");
            LoadWarnings();

            // The New button is hidden unless the user holds the create function.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalWarningsCreate))
            {
                ButtonNew.Visible = false;
            }
        }
        else
        {
            BindGridView();
        }

        // Set on every request so client script always has the base URL for edit redirects.
        ASPxGridViewWarnings.JSProperties["cpEditRedirectUrl"] = "WarningDetails.aspx?idWarning=";
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Messages, Resources.Localization.Resx.QuickAnnouncements);
        SetActiveMenuItems("ParentMessages", "QuickAnnouncements");
        PageHeaderLabel.Text = Resources.Localization.Resx.QuickAnnouncements;

        ButtonNew.Text = Resources.Localization.Resx.New;

        ConfigureGridResources(ASPxGridViewWarnings, AppIdentifiers.idFunctionstimetrackPortalWarningsUpdate,
            AppIdentifiers.idFunctionstimetrackPortalWarningsDelete);
    }

    private void BindGridView()
    {
        ASPxGridViewWarnings.DataSource = WarningDtoList;
        ASPxGridViewWarnings.DataBind();
    }

    private void LoadWarnings()
    {
        // The employee-only list applies only when the parameter is on and the user is not an
        // admin.
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyAppearWarningsCreatedAndSentToEmployee
            && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        {
            WarningDtoList = TimeTrackLogic.Logic.AlertRepository.GetWarningListDtoByEmployee(EmployeeDetails.Employee.IdEmployees);
        }
        else
        {
            WarningDtoList = CrudService.GetAll<WarningDto>().ToList();
        }

        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Warnings/WarningDetails.aspx");
    }

    protected void ASPxGridViewWarnings_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        // A callback without a valid session, or one that names no data row, is ignored.
        if (!EnsureSessionForGridCallback() || e.VisibleIndex < 0)
        {
            return;
        }

        // Only the server-processed edit button is handled; any other custom button has no effect
        // here.
        if (e.ButtonID == "processOnServerButtonEdit")
        {
            Guid idWarning = ASPxGridViewWarnings.GetRowValues(e.VisibleIndex, "IdWarnings").GetGuid();
            Guid idEmployee = ASPxGridViewWarnings.GetRowValues(e.VisibleIndex, "IdEmployees").GetGuid();

            // With the parameter on, a non-admin who has an employee record may open only warnings
            // with a matching creator id. The message and type go to client script instead of a
            // redirect. When Employee is null the check is passed over.
            if (ParametersDto != null && ParametersDto.EmployeesOnlyEditWarningsCreatedByThem 
                && !EmployeeDetails.Role.IsAdmin 
                && EmployeeDetails.Employee != null 
                && idEmployee != EmployeeDetails.Employee.IdEmployees)
            {
                ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = "Não pode editar avisos que não foram criados por si!";
                ASPxGridViewWarnings.JSProperties["cpAlertType"] = "Warning";
                return;
            }

            ASPxGridViewWarnings.JSProperties["cpRedirectUrl"] = "WarningDetails.aspx?idWarning=" + idWarning.ToString();
        }
    }

    protected void ASPxGridViewWarnings_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling keeps the grid from deleting from its data source itself. The delete goes
        // through CrudService, and the outcome is reported through the alert icon code and message
        // properties.
        e.Cancel = true;

        // A key that is not a Guid, or a warning missing from the session list, ends the handler
        // with no message.
        if (!Guid.TryParse(e.Keys["IdWarnings"].ToString(), out Guid idWarning))
        {
            return;
        }

        var warning = WarningDtoList.FirstOrDefault(x => x.IdWarnings == idWarning);
        if (warning == null)
        {
            return;
        }

        if (TimeTrackLogic.Logic.Parameters.ParametersDto.EmployeesOnlyEditWarningsCreatedByThem
            && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin
            && warning.IdEmployees != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees)
        {
            ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "w";
            ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = "Não pode eliminar avisos que não foram criados por si!";
            return;
        }

        // The list is reloaded from storage only on success. On failure the session list and grid
        // stay as they were.
        if (TimeTrackLogic.Logic.CrudService.Delete<WarningDto>(idWarning))
        {
            ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "s";
            ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.WarningDeletedSuccessfully;
            LoadWarnings();
        }
        else
        {
            ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "w";
            ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeletingWarning;
        }
    }

    protected void ASPxGridViewWarnings_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // Cancelling and closing the edit form mean the grid does no update of its own and no
        // editor stays open, even when a check below returns early.
        e.Cancel = true;
        ASPxGridViewWarnings.CancelEdit();

        if (!Guid.TryParse(e.Keys["IdWarnings"].ToString(), out Guid idWarning))
        {
            return;
        }

        var warning = WarningDtoList.FirstOrDefault(x => x.IdWarnings == idWarning);
        if (warning == null)
        {
            return;
        }

        if (TimeTrackLogic.Logic.Parameters.ParametersDto.EmployeesOnlyEditWarningsCreatedByThem
            && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin
            && warning.IdEmployees != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees)
        {
            ASPxGridViewWarnings.JSProperties["cpAlertIcon"] = "w";
            ASPxGridViewWarnings.JSProperties["cpAlertMessage"] = "Não pode editar avisos que não foram criados por si!";
            return;
        }

        // Only Title and PublishDate are copied from the edited values; RowValidating has already
        // required both. PublishDate is converted with GetDateTime, with DateTime.Now passed in.
        warning.Title = e.NewValues["Title"].ToString();
        warning.PublishDate = e.NewValues["PublishDate"].GetDateTime(DateTime.Now, false);

        // The session copy was changed in place, so the rebind shows the new values without a
        // reload.
        TimeTrackLogic.Logic.CrudService.Update(warning);
        BindGridView();
    }

    protected void ASPxGridViewWarnings_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Flags an empty Title or PublishDate on the edited row with one fixed message.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Title", "PublishDate" },
            "Campo obrigatório");
    }
}
