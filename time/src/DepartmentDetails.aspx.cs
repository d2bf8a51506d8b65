/*
 * Backs a department edit page whose mode follows the idDepartment query value: without it the
 * page creates a department, and with it the page edits one found in
 * Logic.EmployeeDetails.DepartmentList. Page_Load checks the matching create or update right and
 * binds the department, including its parent, into SelectionTree. ButtonAdd_Click copies the form
 * into the DTO, refuses a department set as its own parent, saves through Logic.CrudService, and
 * then brings the in-memory department lists in line before calling
 * RefreshEmployeesDepartmentsData. In edit mode the DTO is the cached list entry itself, so a
 * snapshot is taken first to undo the changes when the save is refused or fails.
 */
using System;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Helpers;
using track.domain.Helpers;
using track.infrastructure.logging;

public partial class DepartmentDetails : BasePageExtended
{

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
                return;
            if (!IsCallback && !IsPostBack)
            {
                // A missing key means create mode. Create needs the Create function and edit needs
                // the Update function.
                bool add = Request.QueryString["idDepartment"] == null;
                if ((!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDepartmentsCreate) && add) ||
                    (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDepartmentsUpdate) && !add))
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
                    return;
                }
                loadLanguageResources();

                AddViewPageAudit("Departments", "");
                if (!add)
                {
                    var idDepartment = Request.QueryString["idDepartment"];
                    if (System.Guid.TryParse(idDepartment, out System.Guid id))
                    {
                        // The department comes from the cached list, not from CrudService. An
                        // unknown id gives null, which BindDetails ignores, so the form stays
                        // empty.
                        var tmp = Logic.EmployeeDetails.DepartmentList.FirstOrDefault(x => x.IdDepartment == id);
                        BindDetails(tmp);
                    }
                    else
                        ShowAlertBox(track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "DepartmentList.aspx");
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged with their message, and the page keeps rendering.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// When IdFather equals AppIdentifiers.idDepartment, or the parent is not in the cached list,
    /// the label passed to SelectionTree stays the AllM resource text; otherwise it is the parent's
    /// name.
    /// </summary>
    private void BindDetails(DepartmentDto departmentDto)
    {
        if (departmentDto != null)
        {
            string parentText = track.resources.Resources.Localization.Resx.AllM;

            ASPxTextBoxName.Text = departmentDto.Name;
            ASPxTextBoxDescription.Text = departmentDto.Description;
            ASPxTextBoxCode.Text = departmentDto.Code;
            ASPxTextBoxCss.Text = departmentDto.Css;
            if (departmentDto.IdFather != AppIdentifiers.idDepartment)
            {
                var item = Logic.EmployeeDetails.DepartmentList.FirstOrDefault(x => x.IdDepartment == departmentDto.IdFather);
                if (item != null)

                    parentText = item.Name;
            }

            SelectionTree.SetFocusedNode((Guid)departmentDto.IdFather, parentText);
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Settings, track.resources.Resources.Localization.Resx.Departments);

        SetActiveMenuItems("ParentSettings", "Departments");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Departments;
        ASPxLabelName.Text = "*" + track.resources.Resources.Localization.Resx.Name + ":";
        ASPxLabelDescription.Text = track.resources.Resources.Localization.Resx.Description + ":";
        ASPxLabelCode.Text = track.resources.Resources.Localization.Resx.Code + ":";
        ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        ASPxLabelDepartment.Text = track.resources.Resources.Localization.Resx.Department + ":";
        ButtonBack.Text = track.resources.Resources.Localization.Resx.Return;

    }
    /// <summary>
    /// Rights are checked again because this handler runs on postback, where Page_Load skips its
    /// checks.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }
        bool add = Request.QueryString["idDepartment"] == null;
        if ((!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDepartmentsCreate) && add) ||
            (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDepartmentsUpdate) && !add))
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // In edit mode this is the object held in DepartmentList, so every assignment below
        // changes the cached entry directly.
        var departmentDto = add ? new DepartmentDto() : Logic.EmployeeDetails.DepartmentList.FirstOrDefault(x => x.IdDepartment == System.Guid.Parse(Request.QueryString["idDepartment"].ToString()));

        TreeDto node = SelectionTree.GetFocusedNode();
        // Holds the values from before editing, and is used to undo the in-place changes on the
        // two failure paths.
        var original = new DepartmentDto();
        original.UpdateFrom(departmentDto);
        departmentDto.Name = ASPxTextBoxName.Text;
        departmentDto.Description = ASPxTextBoxDescription.Text;
        departmentDto.Code = ASPxTextBoxCode.Text;
        departmentDto.Css = ASPxTextBoxCss.Text;
        // With no focused tree node, the department gets AppIdentifiers.idDepartment as its
        // parent.
        departmentDto.IdFather = node != null ? node.Id : AppIdentifiers.idDepartment;

        // Catches a department chosen as its own parent, for example editing department A and
        // focusing A in the tree. The cached entry is reverted before the warning is shown.
        if (departmentDto.IdDepartment == departmentDto.IdFather)
        {
            departmentDto.UpdateFrom(original);
            ShowAlertBox("Não é possível um departamento ser pai de ele próprio!", "Warning");
            return;
        }

        if (add)
        {
            // A new department is added to both cached lists so later code sees it without a
            // reload. No target page is passed to the alert, and the form is cleared for the next
            // entry.
            if (Logic.CrudService.Add(departmentDto))
            {
                Logic.EmployeeDetails.DepartmentList.Add(departmentDto);
                Logic.AuxiliarTables.Departments.Add(departmentDto);
                RefreshEmployeesDepartmentsData(false, true);
                ShowAlertBox(track.resources.Resources.Localization.Resx.DataSavedSuccessfully, "Success");
                ASPxTextBoxName.Text = "";
                ASPxTextBoxDescription.Text = "";
                ASPxTextBoxCode.Text = "";
            }
            else
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorAddingDepartment, "Error");
            }
        }
        else
        {
            if (Logic.CrudService.Update(departmentDto))
            {
                // The edited entry in DepartmentList already holds the new values. The matching
                // AuxiliarTables entry gets them copied field by field, and the copy is skipped
                // when no match is found.
                var dep = Logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == departmentDto.IdDepartment);
                if (dep != null)
                {
                    dep.Name = departmentDto.Name;
                    dep.Description = departmentDto.Description;
                    dep.Code = departmentDto.Code;
                    dep.Css = departmentDto.Css;
                    dep.IdFather = departmentDto.IdFather;
                }
                RefreshEmployeesDepartmentsData(false, true);
                ShowAlertBox(track.resources.Resources.Localization.Resx.DepartmentsChangedSuccessfully, "Success", "DepartmentList.aspx");

            }
            else
            {
                // A failed update reverts the cached entry to the snapshot, so the list keeps its
                // pre-edit values.
                departmentDto.UpdateFrom(original);
                ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorChangingDepartment, "Error");

            }
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Configurations/DepartmentList.aspx");
    }
}
