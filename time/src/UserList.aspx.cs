/*
 * Lists portal users in a grid and handles inline edit and delete. Page_Load checks access and
 * localizes the page. On the first request it also hides the New button when the create function
 * is missing and loads the list; on later requests it rebinds the grid from the session-held list.
 * GetData rebuilds that list from the user service, drops the two system administrator ids and
 * users whose employee is not enabled, merges employee display info and sorts by number. The
 * delete and update handlers cancel the grid's own operation, write through CrudService and then
 * reload with GetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.application.ViewModels;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public class UserList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton seeButton;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    /// <summary>
    /// The session key is the property name, so renaming the property changes the key.
    /// </summary>
    public List<UserListViewModel> UserDtoList
    {
        get => GetSessionValue<List<UserListViewModel>>(nameof(UserDtoList));
        set => SetSessionValue(nameof(UserDtoList), value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationUsers))
            return;

        loadLanguageResources();
        // The first request fetches from the services. Postbacks and callbacks only rebind from
        // the session list, so the grid gets its data source on every request without a new query.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("UserList", "");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationUsersCreate))
                ButtonNew.Visible = false;
            GetData();
        }
        else BindGridView();

        // Sent to client script as cpEditRedirectUrl. The value ends in "id=" so a user id can be
        // appended to it.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "UserDetails.aspx?id=";
    }

    private void GetData()
    {
        // The removals work on the list just stored in session. The system administrators and
        // users without an enabled employee never reach the grid, merge or sort.
        UserDtoList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.UserService.GetUserWithRoleListDto());
        //Remove system admin
        UserDtoList.RemoveAll(x => x.IdUsers == AppIdentifiers.idUsers || x.IdUsers == AppIdentifiers.idUsersLP);
        //Remove inactive employees
        UserDtoList.RemoveAll(x => !TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList.Any(emp => emp.Employee.IdEmployees == x.IdEmployee));

        EmployeeInfoMerger.MergeEmployeeDisplayInfo(UserDtoList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
        UserDtoList.Sort((x, y) => x.Number.CompareTo(y.Number));

        BindGridView();
    }

    //The labels that need translation need the runat="server"
    //Example: <asp:Label runat="server" ID="LabelName"></asp:Label>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.Users);

        SetActiveMenuItems("ParentSettings", "UserList");
        PageHeaderLabel.Text = Resx.Users;

        ButtonNew.Text = Resx.New;
        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationUsersUpdate, AppIdentifiers.idFunctionstimetrackPortalConfigurationUsersDelete);
    }

    private void BindGridView()
    {
        // The role column is located by its field name. If it is absent, the grid still binds but
        // the column gets no role options.
        var roleColumn = ASPxGridView1.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdRoles");
        if (roleColumn != null)
            roleColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Roles;

        ASPxGridView1.DataSource = UserDtoList;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancel is set first, so the grid never removes the row itself; deletion happens only
        // through CrudService below.
        e.Cancel = true;
        try
        {
            // The key is parsed from its string form. A key that does not parse reports
            // ErrorDeleting and deletes nothing.
            if (Guid.TryParse(e.Keys["IdUsers"].ToString(), out var idUsers))
            {
                // Both system administrator ids are refused with the "w" icon. Elsewhere "s" marks
                // success and "e" an error for the client alert.
                if (idUsers == AppIdentifiers.idUsers || idUsers == AppIdentifiers.idUsersLP)
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = "Não é possível eliminar o administrador de sistema!";
                    return;
                }
                TimeTrackLogic.Logic.CrudService.Delete<UserDto>(idUsers);
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;
                // The list is reloaded after a successful delete, so the session list and grid no
                // longer hold the removed user.
                GetData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete: " + ex.Message, ex);

            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
        }
        return;
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Users/UserDetails.aspx");
        return;
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The key is cast straight to Guid here, whereas delete parses its string form.
        var idUsers = (Guid)e.Keys["IdUsers"];
        // Edits to the system administrators are dropped: the edit form closes and the list
        // reloads without any alert.
        if (idUsers == AppIdentifiers.idUsers || idUsers == AppIdentifiers.idUsersLP)
        {
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
            GetData();
            return;
        }
        var user = TimeTrackLogic.Logic.CrudService.Get<UserDto>(idUsers);
        if (user != null)
        {
            // Username is read without a null check because RowValidating requires it. Every other
            // field changes only when its new value is present, and each goes through
            // Conversions.GetBool with true as the second argument.
            user.Username = e.NewValues["Username"].ToString();
            if (e.NewValues["UsernameAD"] != null) user.UsernameAD = e.NewValues["UsernameAD"].ToString();
            if (e.NewValues["Active"] != null) user.Active = Conversions.GetBool(e.NewValues["Active"], true);
            if (e.NewValues["AutomaticApproval"] != null) user.AutomaticApproval = Conversions.GetBool(e.NewValues["AutomaticApproval"], true);
            // AdminApproval is an integer field, so the bool is stored as 1 or 0.
            if (e.NewValues["AdminApproval"] != null) user.AdminApproval = Conversions.GetBool(e.NewValues["AdminApproval"], true) ? 1 : 0;
            if (e.NewValues["ChangePasswordNextLogin"] != null) user.ChangePasswordNextLogin = Conversions.GetBool(e.NewValues["ChangePasswordNextLogin"], true);
            if (e.NewValues["Need2FA"] != null) user.Need2FA = Conversions.GetBool(e.NewValues["Need2FA"], true);
            if (e.NewValues["AllReasonsAvailable"] != null) user.AllReasonsAvailable = Conversions.GetBool(e.NewValues["AllReasonsAvailable"], true);
            if (e.NewValues["AllScalesAvailable"] != null) user.AllScalesAvailable = Conversions.GetBool(e.NewValues["AllScalesAvailable"], true);
            TimeTrackLogic.Logic.CrudService.Update<UserDto>(user);

            //Change the role if necessary
            if (e.NewValues["IdRoles"] != null && Guid.TryParse(e.NewValues["IdRoles"].ToString(), out var idRole))
            {
                // The role changes only when the new id is a known role, the user already has a
                // user-role row and the id differs. Only the first user-role row returned is
                // updated.
                var role = TimeTrackLogic.Logic.AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == idRole);
                var userRole = TimeTrackLogic.Logic.CrudService.GetByColumn<UserRoleDto>(user.IdUsers, "idUsers").FirstOrDefault();
                if (role != null && userRole != null && userRole.IdRoles != idRole)
                {
                    userRole.IdRoles = idRole;
                    TimeTrackLogic.Logic.CrudService.Update<UserRoleDto>(userRole);
                }
            }
        }

        // If the user no longer exists nothing is written, but the edit still closes and the grid
        // reloads from fresh data.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        GetData();
        return;
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Username and IdRoles must be filled, and the literal message is shown for any that is
        // empty.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Username", "IdRoles" }, "Campo obrigatório");
        return;
    }
}
