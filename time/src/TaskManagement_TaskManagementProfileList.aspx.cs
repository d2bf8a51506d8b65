/*
 * Shows the task management profiles in a DevExpress grid and lets the user add, rename and delete
 * them. Page_Load checks access and licence, writes the page audit and localizes the page only on
 * the first request, then binds the grid on every request. Each grid edit event saves through
 * CrudService and makes the same change in the AuxiliarTables.TaskManagementProfiles collection.
 * It then cancels the grid's own data operation and rebinds from that collection, so the grid
 * shows the cached list rather than a fresh query. The delete button removes every selected
 * profile it finds in that list.
 */
using DevExpress.Data;
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources;
using Resources = track.resources.Resources;

public partial class TaskManagement_TaskManagementProfileList : BasePageExtended
{

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When ValidateUserAccess returns false the method returns before binding, so the grid
            // gets no data for that request.
            if (!this.ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalTaskManagementProfile, this.TimeTrackLogic?.fLicence?.ModuleTaskManagement)) return;

            // Load resources only on first load
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Profile", "");
                loadLanguageResources();
            }

            // Binding runs on postbacks and callbacks too, so the grid has its data source when
            // its row and button events run later in the same request.
            BindGridView();
        }
        catch (Exception ex)
        {
            // Exceptions are only logged and the page goes on rendering.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Metodo que Carrega o idioma nos recursos e nos campos que estão na pagina
    /// </summary>
    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Profile);
        this.SetActiveMenuItems("ParentTaskManagement", "TaskManagementProfileList");
        PageHeaderLabel.Text = Resources.Localization.Resx.Profile;

        // Config Grids
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        // The grid reads the cached collection, so the add, update and remove steps below must
        // keep that collection in step with the store.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles;
        ASPxGridView1.DataBind();
    }

    #region [Grids]

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // RowValidating requires Name, so a value is expected here; a null entry would make
        // ToString throw.
        TaskManagementProfileDto profile = new TaskManagementProfileDto
        {
            Name = e.NewValues["Name"].ToString()
        };

        TimeTrackLogic.Logic.CrudService.Add(profile);
        // The same object that was saved is appended, so the new row appears on the rebind without
        // reloading the collection.
        TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles.Add(profile);

        // Cancelling stops the grid from applying the insert to its data source itself; CancelEdit
        // closes the edit form before the rebind.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The cast needs the key field to hold a Guid and throws otherwise.
        Guid id = (Guid)e.Keys["IdTaskManagementProfile"];
        TaskManagementProfileDto profile = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles.FirstOrDefault(x => x.IdTaskManagementProfile == id);
        if (profile != null)
        {
            // The cached entry is removed only when Delete returns true; on false the row stays in
            // the grid. An id not found in the list is never sent to Delete.
            if (TimeTrackLogic.Logic.CrudService.Delete<TaskManagementProfileDto>(id))
                TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles.Remove(profile);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdTaskManagementProfile"];
        TaskManagementProfileDto profile = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles.FirstOrDefault(x => x.IdTaskManagementProfile == id);
        if (profile != null)
        {
            // The cached object is changed in place before Update, so the rebind shows the new
            // name.
            profile.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(profile);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Name is the only field checked; the string is the message shown for a missing value.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // One value is returned for each selected row, taken from the key field.
            var selectedValues = ASPxGridView1.GetSelectedFieldValues("IdTaskManagementProfile");
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Only a Delete that returns false clears this flag; ids not in the cached list leave
            // it set. When it is cleared, no message is shown, only the rebind.
            var allDeleted = true;

            foreach (var selectedValue in selectedValues)
            {
                // The value is parsed from its string form, so any type whose text is a Guid works
                // here.
                Guid idToDelete = Guid.Parse(selectedValue.ToString());
                TaskManagementProfileDto profile = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles.FirstOrDefault(x => x.IdTaskManagementProfile == idToDelete);
                if (profile != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<TaskManagementProfileDto>(idToDelete))
                        TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles.Remove(profile);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.Profile), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    #endregion [Grids]
}
