/*
 * Lists employees with pending creation, edit, deactivation or deletion requests and lets the
 * current user approve or refuse each one. Page_Load checks access, then either audits the view
 * and loads the pending list or rebinds it from session on postbacks and callbacks. GetTable
 * fetches the pending records, wraps them as view models, merges display info, stores them in
 * session and binds the grid. The approve handler records this user's approval and applies the
 * pending change only when no further approvals are needed; the refuse handler undoes the pending
 * change directly. Both report to the tracking-request logic; refuse reloads the table, and
 * approve reloads it once the change is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ViewModels;
using track.domain;
using track.infrastructure.logging;
using DevExpress.Web;
using _loc = track.resources.Resources.Localization.Resx;

public partial class ApproveEmployees : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    /// <summary>
    /// Session copy of the pending rows; both command handlers resolve the clicked id against it,
    /// so an id missing from it does nothing.
    /// </summary>
    public List<ApproveEmployeesViewModel> ApproveEmployeesList
    {
        get { return GetSessionValue<List<ApproveEmployeesViewModel>>("ApproveEmployeesList"); }
        set { SetSessionValue("ApproveEmployeesList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalApprovePersonalInfo)) return;
        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            this.AddViewPageAudit("ApproveEmployeeChanges", "");
            GetTable();
        }
        else
        {
            // Postbacks and callbacks bind the session copy instead of requerying, so the grid
            // shows what GetTable last loaded.
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(_loc.Employees, _loc.ApproveEmployee);
        SetActiveMenuItems("ParentEmployees", "ApproveEmployee");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = _loc.ApproveEmployee;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ApproveEmployeesList;
        ASPxGridView1.DataBind();
    }


    public void GetTable()
    {
        // Requeries the pending records on every call instead of editing the session list in
        // place.
        var employeeViewModels = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeToApproveListDto());

        ApproveEmployeesList = employeeViewModels;
        track.application.ViewModels.EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveEmployeesList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        BindGridView();
    }

    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // Guid.Parse throws on a malformed argument; the catch below logs it and nothing
            // changes.
            Guid idEmployee = Guid.Parse(e.CommandArgument.ToString());
            var employee = ApproveEmployeesList.FirstOrDefault(x => x.IdEmployee == idEmployee);

            if (employee != null)
            {
                // The approval table name follows the type: 1 or any unknown type uses
                // newEmployee, 2 uses editEmployee, and 3 and 4 share deleteEmployee.
                string tableName = "newEmployee";
                if (employee.TypeOfApproval == 2)
                {
                    tableName = "editEmployee";
                }
                else if (employee.TypeOfApproval == 3 || employee.TypeOfApproval == 4)
                {
                    tableName = "deleteEmployee";
                }

                // The employee id is passed both as the record id and as the owner; a false result
                // means the registry still needs other approvals, as the message below tells the
                // user.
                bool approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot(tableName, idEmployee, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval);
                // A result of -2 means this user already approved the record; the handler returns
                // at once and skips even the tracking-request check.
                if (TimeTrackLogic.Logic.Core.AddOrUpdateApprovals(tableName, idEmployee, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved, true) == -2)
                {
                    ShowAlertBox(_loc.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals, "Warning");
                    return;
                }

                if (!approved)
                {
                    ShowAlertBox(_loc.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info");
                }
                else
                {
                    // Activates the pending employee and resets its type to 0, which
                    // GetApprovalTypeText shows with no label.
                    if (employee.TypeOfApproval == 1) // Novo funcionário
                    {
                        employee.TypeOfApproval = 0;
                        employee.Employee.Enable = true;
                        TimeTrackLogic.Logic.CrudService.Update(employee.Employee);
                    }
                    else if (employee.TypeOfApproval == 2) // Editar funcionário
                    {
                        // An edit is held as a separate temporary employee with the same Number;
                        // the original's id is copied onto it so the update overwrites the
                        // original, then the temporary record is deleted. If no original has that
                        // number, nothing is updated and the temporary record is still deleted.
                        var empOriginal = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.Number == employee.Number);
                        if (empOriginal != null)
                        {
                            employee.Employee.IdEmployees = empOriginal.IdEmployees; // Forca a idEmployees a ser a idEmployees do employee original
                            TimeTrackLogic.Logic.CrudService.Update(employee.Employee);
                        }
                        TimeTrackLogic.Logic.CrudService.Delete<track.domain.Entities.EmployeeDto>(idEmployee);
                    }
                    else if (employee.TypeOfApproval == 3) // Desativar funcionário
                    {
                        employee.TypeOfApproval = 0;
                        employee.Employee.Enable = false;
                        TimeTrackLogic.Logic.CrudService.Update(employee.Employee);
                    }
                    else if (employee.TypeOfApproval == 4) // Eliminar funcionário
                    {
                        TimeTrackLogic.Logic.CrudService.Delete<track.domain.Entities.EmployeeDto>(idEmployee);
                    }

                    // Refreshes the cached employee and department data before reloading, so the
                    // applied change is visible in the list.
                    RefreshEmployeesDepartmentsData(true, false);
                    GetTable();
                }

                // Runs for partial approvals too, passing the approved flag and the acting
                // employee.
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idEmployee, tableName, idEmployee, approved, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error aprove", ex);
        }
    }

    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        try
        {
            Guid idEmployee = Guid.Parse(e.CommandArgument.ToString());
            var employee = ApproveEmployeesList.FirstOrDefault(x => x.IdEmployee == idEmployee);

            if (employee != null)
            {
                string tableName = "newEmployee";
                if (employee.TypeOfApproval == 2)
                {
                    tableName = "editEmployee";
                }
                else if (employee.TypeOfApproval == 3 || employee.TypeOfApproval == 4)
                {
                    tableName = "deleteEmployee";
                }

                if (employee.TypeOfApproval == 1) // Novo funcionário
                {
                    // Eliminar o funcionario temporario
                    TimeTrackLogic.Logic.CrudService.Delete<track.domain.Entities.EmployeeDto>(idEmployee);
                }
                else if (employee.TypeOfApproval == 2) // Editar funcionário
                {
                    // Eliminar o funcionario temporario
                    TimeTrackLogic.Logic.CrudService.Delete<track.domain.Entities.EmployeeDto>(idEmployee);
                }
                else if (employee.TypeOfApproval == 3) // Desativar funcionário
                {
                    // Refusing a deactivation or a deletion leaves the employee enabled and clears
                    // its pending type.
                    employee.TypeOfApproval = 0;
                    employee.Employee.Enable = true;
                    TimeTrackLogic.Logic.CrudService.Update(employee.Employee);
                }
                else if (employee.TypeOfApproval == 4) // Eliminar funcionário
                {
                    employee.TypeOfApproval = 0;
                    employee.Employee.Enable = true;
                    TimeTrackLogic.Logic.CrudService.Update(employee.Employee);
                }

                // Unlike the approve path, no approval record is written before the refusal is
                // reported.
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idEmployee, tableName, idEmployee, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);

                // Reloads after any refusal so the settled request leaves the grid.
                GetTable();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error refuse", ex);
        }
    }


    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    /// <summary>
    /// Maps the grid's approval type to a label; null, non-numeric or unknown values, including 0,
    /// give an empty string, and types 3 and 4 share the delete label.
    /// </summary>
    protected string GetApprovalTypeText(object value)
    {
        if (value == null) return string.Empty;
        if (!int.TryParse(value.ToString(), out int typeOfApproval)) return string.Empty;

        switch (typeOfApproval)
        {
            case 1:
                return _loc.NewEmployee;
            case 2:
                return _loc.EditEmployee;
            case 3:
                return _loc.DeleteEmployee;
            case 4:
                return _loc.DeleteEmployee;
            default:
                return string.Empty;
        }
    }
}
