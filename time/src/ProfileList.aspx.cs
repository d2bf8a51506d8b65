using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.ComponentModel;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;

public class ProfileList : BasePageExtended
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

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess()) return;

        if (!IsCallback && !IsPostBack)
        {
            loadLanguageResources();
            AddViewPageAudit("Profiles");
        }

        // Rebound on every request, callbacks included, because the grid's data source is not
        // persisted between requests.
        BindGridView();
        // Client script appends the row key to this prefix to open the edit page.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "ProfileDetails.aspx?idRoles=";
    }

    private void loadLanguageResources()
    {
        // Update breadcrumb text
        UpdateBreadcrumbText(Resx.Settings, Resx.Profiles);
        SetActiveMenuItems("ParentSettings", "Profiles");

        ButtonNew.Text = Resx.New;
        PageHeaderLabel.Text = Resx.Profiles;

        ConfigureGridResources(ASPxGridView1);
    }

    #region Events

    protected void ButtonNew_Click1(object sender, EventArgs e)
    {
        Response.Redirect("~/Users/ProfileDetails.aspx");
    }


    /// <summary>
    /// Binds the grid view.
    /// </summary>
    private void BindGridView()
    {
        // The administrator profile is filtered out so it can never be listed, edited or deleted
        // from this grid.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Roles
            .Where(x => x.IdRoles != AppIdentifiers.idRolesAdmin)
            .ToList();
        ASPxGridView1.KeyFieldName = "IdRoles";
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Handles the Command event of the ImageButtonCopy control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Web.UI.WebControls.CommandEventArgs"/> instance containing the event data.</param>
    protected void ImageButtonCopy_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        Response.Redirect("~/Users/ProfileDetails.aspx?idCopy=" + e.CommandArgument.ToString());
    }

    /// <summary>
    /// Handles the RowDeleting event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="DevExpress.Web.Data.ASPxDataDeletingEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelled first so the grid never deletes through its own data source; deletion goes
        // only through CrudService. Unparseable keys or unknown ids end silently with no alert.
        e.Cancel = true;
        Guid id;
        if (Guid.TryParse(e.Keys["IdRoles"].ToString(), out id))
        {
            var roleDelete = AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == id);
            if (roleDelete != null)
            {
                // Built-in profiles are refused with a warning instead of deleted.
                if (roleDelete.System)
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.YouCannotDeleteSystemProfiles;
                }
                else
                {
                    var success = TimeTrackLogic.Logic.CrudService.Delete<RoleDto>(id);
                    if (success)
                    {
                        ASPxGridView1.JSProperties["cpAlertIcon"] = "success";
                        ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleteService;
                        // Rebound only on success so the removed row disappears.
                        BindGridView();
                    }
                    else
                    {
                        ASPxGridView1.JSProperties["cpAlertIcon"] = "error";
                        ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleteService;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the RowUpdating event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="DevExpress.Web.Data.ASPxDataUpdatingEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Unlike the delete handler, this casts the key directly and throws if it is not a Guid.
        Guid id = (Guid)e.Keys["IdRoles"];
        var role = AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == id);
        if (role != null)
        {
            role.Name = e.NewValues["Name"].ToString();
            // A null description is stored as empty text.
            role.Description = e.NewValues["Description"] != null
                ? e.NewValues["Description"].ToString()
                : string.Empty;
            TimeTrackLogic.Logic.CrudService.Update(role);
        }
        // Cancelled because the change was already saved through CrudService; CancelEdit closes
        // the editor and the rebind shows saved values.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// Handles the RowValidating event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="DevExpress.Web.Data.ASPxDataValidationEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e,
            new[] { "Name" });
    }

    #endregion
}
