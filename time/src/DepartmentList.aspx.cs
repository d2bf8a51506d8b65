/*
 * Edits the department tree in a working copy held in session and writes the differences to the
 * database only when Save is pressed. The first GET copies the cached department list into session
 * and shows the root department with the company name; every request rebinds the tree to that
 * copy. Node edits, deletions and drags change only the working copy and cancel the tree list's
 * own data operation. Save compares the copy with the cached lists: departments missing from it
 * are deleted together with their user links after SetDefaultDepartmentToEmployees runs for them,
 * and changed ones are updated. The cached employee and department data are then refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources;
using track.resources.Resources.Localization;

public partial class DepartmentList : BasePageExtended
{
    public string delete;
    public string yes;
    public string no;
    public string edit;
    public string deleteQ;
    public string deleteSuccess;
    public string deleteError;
    public string deleteError2;

    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxButton ButtonSave;
    protected ASPxTreeList ASPxTreeList1;

    /// <summary>
    /// Stored in session under DepartmentsList so that edits survive postbacks and callbacks. It is
    /// filled only on the first GET.
    /// </summary>
    public List<DepartmentDto> DepartmentsList
    {
        get { return GetSessionValue<List<DepartmentDto>>("DepartmentsList"); }
        set { SetSessionValue("DepartmentsList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            // Without read access nothing is loaded or bound.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDepartmentsRead)) 
            {
                return;
            }

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Departments");

                // Captions are set only on the first GET.
                loadLanguageResources();

                if(!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDepartmentsCreate))
                {
                    ButtonNew.Visible = false;
                }   

                // ToList builds a new list for the session copy, so removing nodes from it does
                // not touch EmployeeDetails.DepartmentList. Save relies on that cached list still
                // holding every stored department in order to detect deletions.
                DepartmentsList = TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.ToList();
                // The root department is shown with the company name as its label.
                DepartmentsList.FirstOrDefault(x => x.IdDepartment == AppIdentifiers.idDepartment).Name = TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName;
            }

            // Rebinding on each request keeps the tree list filled from the session copy for
            // callbacks.
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>Captions of the page, as on the department editor.</summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Settings, track.resources.Resources.Localization.Resx.Departments);

        SetActiveMenuItems("ParentSettings", "Departments");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Departments;
        ButtonNew.Text = track.resources.Resources.Localization.Resx.New;
        ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
    }

    /// <summary>
    /// Method to bind the grid view
    /// </summary>
    private void BindGridView()
    {
        // ExpandAll runs after DataBind so that every bound node is shown open.
        ASPxTreeList1.DataSource = DepartmentsList;
        ASPxTreeList1.DataBind();
        ASPxTreeList1.ExpandAll();
    }

    /// <summary>
    /// Method to process the drag node event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxTreeList1_ProcessDragNode(object sender, DevExpress.Web.ASPxTreeList.TreeListNodeDragEventArgs e)
    {
        var nodeId = e.Node["IdDepartment"].ToString();
        var rootNodeId = AppIdentifiers.idDepartment;

        // The root department cannot be moved. Marking the event handled without any change leaves
        // it in place.
        if (nodeId == rootNodeId.ToString())
        {
            e.Handled = true;
            return;
        }

        // Dropping onto a node makes that node the new parent. A drop with no parent key, such as
        // at the top level, reattaches the node under the root department.
        if (e.NewParentNode["IdDepartment"] != null)
        {
            e.Node["IdFather"] = e.NewParentNode["IdDepartment"];
        }
        else
        {
            e.Node["IdFather"] = AppIdentifiers.idDepartment;
        }

        // Handled = true stops the tree list from performing its own move; the only change made is
        // to IdFather on the node's data.
        e.Handled = true;
    }

    /// <summary>
    /// Method to update the node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxTreeList_NodeUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The key is read as text and parsed, so any key whose string form is a Guid works.
        var DepartmentDto = DepartmentsList.FirstOrDefault(x => x.IdDepartment == Guid.Parse(e.Keys["IdDepartment"].ToString()));

        if (DepartmentDto != null)
        {
            // Null fields become empty strings. The parent is not edited here, so only drags
            // change IdFather.
            DepartmentDto.Name = e.NewValues["Name"] == null ? String.Empty : e.NewValues["Name"].ToString();
            DepartmentDto.Description = e.NewValues["Description"] == null ? String.Empty : e.NewValues["Description"].ToString();
            DepartmentDto.Code = e.NewValues["Code"] == null ? String.Empty : e.NewValues["Code"].ToString();
            DepartmentDto.Css = e.NewValues["Css"] == null ? String.Empty : e.NewValues["Css"].ToString();
        }

        // Changes stay in the session copy, and nothing is stored until Save.
        e.Cancel = true;
        ASPxTreeList1.CancelEdit();
    }

    /// <summary>
    /// Method to delete the node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxTreeList_NodeDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Only entries with exactly this id are removed from the working copy. The database change
        // happens in Save.
        DepartmentsList.RemoveAll(x => x.IdDepartment == Guid.Parse(e.Keys["IdDepartment"].ToString()));
        e.Cancel = true;
    }

    /// <summary>
    /// Adds the parent node key to each data row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void tlData_HtmlRowPrepared(object sender, TreeListHtmlRowEventArgs e)
    {
        var tl = sender as ASPxTreeList;
        if (e.RowKind == TreeListRowKind.Data)
        {
            // Exposes the parent key as a nodeParent attribute on each data row for client script.
            // Top-level rows get an empty string.
            var parentNode = tl.FindNodeByKeyValue(e.NodeKey).ParentNode;
            e.Row.Attributes.Add("nodeParent", parentNode == null ? string.Empty : parentNode.Key);
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/Configurations/DepartmentDetails.aspx");
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Save stores both the deleted and the edited departments, so it needs the update right.
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDepartmentsUpdate))
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning");
            return;
        }

        // Indexes the working copy by id. ToDictionary throws if the copy holds the same id twice.
        var editedDictionary = DepartmentsList.ToDictionary(x => x.IdDepartment);

        // A department counts as deleted when it is in the cached list but not in the working
        // copy, and the root is always excluded. For a cache of root, A and B and a copy of root
        // and A, only B is deleted.
        var DepartmentDeleted = TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Where(o => o.IdDepartment != AppIdentifiers.idDepartment && !editedDictionary.ContainsKey(o.IdDepartment)).ToList();

        // Candidates come from AuxiliarTables.Departments. A department counts as changed when
        // Conversions.AreObjectsEqual finds it different from its working-copy entry, and the
        // working-copy version is the one selected.
        var departmentUpdated = TimeTrackLogic.Logic.AuxiliarTables.Departments.Where(o => editedDictionary.ContainsKey(o.IdDepartment) && !Conversions.AreObjectsEqual(o, editedDictionary[o.IdDepartment])).Select(o => editedDictionary[o.IdDepartment]).ToList();

        foreach (var deleted in DepartmentDeleted)
        {
            // Employees are reassigned before the user-department rows and the department row are
            // deleted, and both cached lists are trimmed last. The results of the delete calls are
            // not checked.
            TimeTrackLogic.Logic.SettingsRepository.SetDefaultDepartmentToEmployees(deleted.IdDepartment);
            TimeTrackLogic.Logic.CrudService.DeleteByColumn<UserDepartmentDto>(deleted.IdDepartment, "idDepartment");
            TimeTrackLogic.Logic.CrudService.Delete<DepartmentDto>(deleted.IdDepartment);
            TimeTrackLogic.Logic.AuxiliarTables.Departments.RemoveAll(x => x.IdDepartment == deleted.IdDepartment);
            TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.RemoveAll(x => x.IdDepartment == deleted.IdDepartment);
        }

        foreach (var updated in departmentUpdated)
        {
            var departmentDto = TimeTrackLogic.Logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == updated.IdDepartment);

            if (departmentDto != null)
            {
                // Values are copied onto the cached DTO, including any IdFather set by a drag, so
                // the cache matches what is sent to Update.
                departmentDto.Name = updated.Name;
                departmentDto.Description = updated.Description;
                departmentDto.Code = updated.Code;
                departmentDto.Css = updated.Css;
                departmentDto.IdFather = updated.IdFather;

                TimeTrackLogic.Logic.CrudService.Update(departmentDto);
            }
        }

        // Refreshes the cached employee and department data before the tree is rebound.
        this.RefreshEmployeesDepartmentsData(false, true);
        BindGridView();

        ShowAlertBox("Departamentos atualizados com sucesso", "success");
    }
}
