/*
 * Lists employees in a DevExpress grid and lets users switch them between active and inactive. The
 * first load fetches the enabled or disabled list, depending on the "show inactive" checkbox, and
 * filters it by the departments picked in the selection tree. It then keeps the result in session
 * so later postbacks and grid callbacks can rebind without querying again. The same checkbox
 * decides which toggle button each row shows and which way a row callback flips the employee. A
 * deactivation goes through the deleteEmployee approval flow unless it is already approved.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;
using track.application.Dtos.Aggregates;

public partial class EmployeeList : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        // Access is checked before anything else runs, so a user without read rights never reaches
        // the binding code.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalEmployeesRead)) return;
        loadLanguageResources();

        // Only the first GET loads fresh data. Postbacks and callbacks rebind the session copy,
        // because the grid needs its data source on every request to serve paging, sorting and
        // button callbacks.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Employees");
            ConfigureButtonVisibility(ASPxButtonNew, AppIdentifiers.idFunctionstimetrackPortalEmployeesCreate);
            // With AccessBrand set, three grid columns are hidden; they are referenced by field
            // name and must exist in the markup.
            if (TimeTrackLogic.AccessBrand)
            {
                ASPxGridView1.Columns["rhEmployeeNumber"].Visible = false;
                ASPxGridView1.Columns["city"].Visible = false;
                ASPxGridView1.Columns["scale"].Visible = false;

            }

            RefreshGridView();
        }
        else
        {
            BindGridView();
        }

        
        // The value ends in an empty idEmployee query parameter, so client script receives only
        // the base edit address without a specific employee.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = $"EmployeeDetails.aspx?idEmployee=";
    }

    /// <summary>
    /// The session-backed list is shared across requests for this user. RefreshGridView replaces it
    /// and BindGridView reads it.
    /// </summary>
    public List<EmployeeAggregateDto> EmployeeListEmployees
    {
        get => GetSessionValue<List<EmployeeAggregateDto>>("EmployeeListEmployees");
        set => SetSessionValue("EmployeeListEmployees", value);

    }


    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.Employees);
        SetActiveMenuItems("ParentEmployees", "Employees");
        // The update function id is passed along with the grid, tying grid edit behaviour to the
        // same permission that guards the enable/disable callback.
        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalEmployeesUpdate);

        PageHeaderLabel.Text = Resx.Employees;
        ASPxLabelDepartment.Text = $"{Resx.Department}:";
        ASPxButtonNew.Text = Resx.New;
        ASPxCheckBoxDisable.Text = Resx.ShowInactiveUsers;
        ASPxButtonConsult.Text = Resx.Consult;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = EmployeeListEmployees;
        ASPxGridView1.DataBind();
    }

    
    /// <summary>
    /// Picks the disabled list when the checkbox is checked, otherwise the enabled list. It then
    /// narrows that list by department and rebinds the grid.
    /// </summary>
    private void RefreshGridView()
    {
        EmployeeListEmployees = ASPxCheckBoxDisable.Checked ? TimeTrackLogic.Logic.EmployeeDetails.EmployeeDisabledList : TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

        var idDepartmentList = GetSelectedItems(SelectionTree.TreeDeps, track.domain.Enums.TreeChildType.Department);
        
        // With no department selected, no filter is applied and every employee in the chosen list
        // is shown.
        if (idDepartmentList.Count > 0)
        {
            // For example, with departments A and B selected, an employee in C is dropped, and so
            // is one whose Department is null.
            var selectedDepartmentIds = idDepartmentList.Select(d => d.Id).ToHashSet();

            EmployeeListEmployees = EmployeeListEmployees
                .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))                
                .ToList();
        }


        BindGridView();


    }

    

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect($"EmployeeDetails.aspx");
    }
    /// <summary>
    /// Changing the checkbox reloads the list, so the grid and its toggle buttons always match the
    /// current mode.
    /// </summary>
    protected void ASPxCheckBoxDisable_CheckedChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    /// <summary>
    /// Shows or hides the template image buttons of each data row. Enable is visible only in
    /// inactive mode and Disable only in active mode. Users without the update function see both
    /// buttons as the template leaves them.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null)
                return;

            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesUpdate))
                return;
            
            if (e.RowType != DevExpress.Web.GridViewRowType.Data)
                return;

            var column = ASPxGridView1?.Columns["EnableDisable"] as GridViewDataColumn;
            if (column == null)
                return;

            bool isDisableMode = ASPxCheckBoxDisable?.Checked ?? false;

            var btnEnable = ASPxGridView1.FindRowCellTemplateControl(
                e.VisibleIndex, column, "ImageButtonEnable"
            ) as ImageButton;
            if (btnEnable != null)
                btnEnable.Visible = isDisableMode;

            var btnDisable = ASPxGridView1.FindRowCellTemplateControl(
                e.VisibleIndex, column, "ImageButtonDisable"
            ) as ImageButton;
            if (btnDisable != null)
                btnDisable.Visible = !isDisableMode;
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Applies the same inactive/active rule to the command-column custom buttons. Button ids other
    /// than the two listed keep their default visibility.
    /// </summary>
    protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
    {
        try
        {
            bool isDisableMode = ASPxCheckBoxDisable?.Checked ?? false;

            if (e.ButtonID == "processOnServerCustomButtonEnable")
            {
                e.Visible = isDisableMode ? DevExpress.Utils.DefaultBoolean.True
                                          : DevExpress.Utils.DefaultBoolean.False;
            }
            else if (e.ButtonID == "processOnServerCustomButtonDisable")
            {
                e.Visible = isDisableMode ? DevExpress.Utils.DefaultBoolean.False
                                          : DevExpress.Utils.DefaultBoolean.True;
            }
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error("Erro em CustomButtonInitialize", ex);
        }
    }

    /// <summary>
    /// Handles a row's enable/disable button. The checkbox state becomes the new Enable value:
    /// checked (inactive list) means activate, unchecked means deactivate.
    /// </summary>
    protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        if (!EnsureSessionForGridCallback())
            return;

        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesUpdate))
            return;

        // A negative visible index means no row was targeted, so nothing is changed.
        if (e.VisibleIndex < 0)
            return;

        var value = ASPxCheckBoxDisable.Checked;

        
        // The key is read from the row and cast to Guid. The employee is then looked up in
        // EmployeeDetails.EmployeeList; if it is not there, the callback does nothing.
        var idEmployees = (Guid)ASPxGridView1.GetRowValues(e.VisibleIndex, "IdEmployees");
        
        var items = EmployeeDetails?.EmployeeList;
        if (items == null)
            return;

        var dto = items.FirstOrDefault(x => x.IdEmployees == idEmployees);

        if (dto != null)
        {
            // Only a deactivation waits for the deleteEmployee approval; an activation is applied at once.
            if (value || CheckApproval(idEmployees))
            {
                dto.Employee.Enable = value;
                TimeTrackLogic.Logic.CrudService.Update(dto.Employee);

                ShowAlertBox(value ? Resx.EmployeeSuccessfullyActivated : Resx.EmployeeDisableSuccessfully, "Success");
                // Cached employee and department data is refreshed before RefreshGridView reads
                // the lists again.
                RefreshEmployeesDepartmentsData(loadEmployees: true);
                RefreshGridView();
            }
            else
            {
                dto.Employee.TypeOfApproval = 3;
                dto.Employee.Enable = true;
                TimeTrackLogic.Logic.CrudService.Update(dto.Employee);

                TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("deleteEmployee",
                                                               idEmployees,
                                                               TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
                                                               idEmployees, true);
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idEmployees, "deleteEmployee",
                                                                idEmployees, true, false,
                                                                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
            }
        }
    }

    /// <summary>
    /// Returns true when the current user has admin approval. Otherwise it asks the core whether
    /// the deleteEmployee request for this employee is already approved, passing the user's
    /// automatic-approval setting.
    /// </summary>
    private bool CheckApproval(Guid idEmployees)
    {
        return !TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool ?
                   TimeTrackLogic.Logic.Core.CheckApprovedOrNot("deleteEmployee",
                                                   idEmployees,
                                                   TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
                                                   idEmployees,
                                                   TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval) :
                                                   true;


    }
}
