/*
 * Adds finished movements for a chosen task, sector, employee and/or machine over an explicit
 * entry and exit date. The selection cascades: tasks are bound on the first request, picking a
 * task binds and clears the sectors, and picking a sector binds and clears the machines and
 * employees. Save validates the choices in order. It then builds up to two DTOs and passes each to
 * CrudService.Add: one for a standalone machine and one for the employee, which may carry the
 * machine when that machine needs an employee.
 */
using System;
using System.Data;
using System.Web.UI;
using DevExpress.Web;
using time.track_portal;
using track.domain;
using Resources = track.resources.Resources.Localization.Resx;
using track.infrastructure;
using track.domain.Entities;

namespace time.track_portal.Employees
{
    public partial class PanelAddTaskManagementEmployeesOrMachinesMovements : BasePageExtended
    {
        /// <summary>
        /// The early return on a failed access check skips the localisation and the first-request
        /// binding.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            //
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
                loadInitialData();
        }
        //
        private void loadInitialData()
        {
            // The task combo needs the codeName and idTaskManagement columns from this call.
            DataTable dataTable = TimeTrackLogic.DbMethods.getAllTaskManagement("", false, AppIdentifiers.idUsers.ToString(), true, false, false);
            ASPxComboBoxTasks.TextField = "codeName";
            ASPxComboBoxTasks.ValueField = "idTaskManagement";
            ASPxComboBoxTasks.DataSource = dataTable;
            ASPxComboBoxTasks.DataBind();
            //
            ASPxDateEditEntry.Date = DateTime.Now;
            // Both editors start at the same instant, so the start/end check in Save passes if
            // neither editor is changed.
            ASPxDateEditExit.Date = DateTime.Now;
        }
        //
        private void loadLanguageResources()
        {
            ButtonSave.Text = Resources.Save;
        }
        //
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Verificações das datas e do select do setor
            if (ASPxComboBoxTasks.Value == null)
            {
                // Validation runs task, then sector, then dates, then employee/machine; each
                // failure warns and returns before anything is written.
                ShowAlertBox(Resources.SelectTask, "Warning");
                return;
            }
            //
            if (ASPxComboBoxSector.Value == null)
            {
                ShowAlertBox(Resources.PleaseSelectASector, "Warning");
                return;
            }
            //
            if (ASPxDateEditEntry.Date > ASPxDateEditExit.Date)
            {
                // Only a strictly later entry is rejected; equal entry and exit dates are
                // accepted.
                ShowAlertBox(Resources.TheStartDateIsGreaterThanTheEndDate, "Warning");
                return;
            }
            //
            // Agora verifica se existe algum funcionário ou máquina selecionado
            //
            if (ASPxComboBoxMachines.Value == null && ASPxComboBoxEmployees.Value == null)
            {
                // This warning uses a literal string, unlike the resource-based warnings above.
                ShowAlertBox("Please select an employee or a machine.", "Warning");
                return;
            }
            //
            string currentIdMachine = "";
            //
            if (ASPxComboBoxMachines.Value != null && ASPxComboBoxEmployees.Value != null)
            {
                // A machine is attached to the employee's movement only when both are chosen and
                // the machine has canWorkWithoutEmployee false.
                System.Data.DataTable dtMachine = TimeTrackLogic.DbMethods.getMachineById(ASPxComboBoxMachines.Value.ToString());
                if (dtMachine != null && dtMachine.Rows.Count > 0 &&
                    !Convert.ToBoolean(dtMachine.Rows[0]["canWorkWithoutEmployee"]))
                {
                    currentIdMachine = ASPxComboBoxMachines.Value.ToString();
                }
            }
            //
            if (ASPxComboBoxMachines.Value != null && currentIdMachine == "")
            {
                // Movimentos com a máquina que não necessita de ter o funcionário associado
                TaskManagementEmployeeOrMachineMovementDto taskManagementEmployeesOrMachinesMovements = new TaskManagementEmployeeOrMachineMovementDto() {
                    IdTaskManagement = Guid.Parse(ASPxComboBoxTasks.Value.ToString()),
                    IdEmployees = Guid.Empty,
                    IdMachines = Guid.Parse(ASPxComboBoxMachines.Value.ToString()),
                    IdSectors = Guid.Parse(ASPxComboBoxSector.Value.ToString()),
                    IdEmployeesThatStarted = EmployeeDetails.Employee.IdEmployees,
                    IdEmployeesThatFinished = EmployeeDetails.Employee.IdEmployees,
                    StartDate = ASPxDateEditEntry.Date,
                    EndDate = ASPxDateEditExit.Date,
                    Done = true,
                    OnBreak = false,
                    Approved = !Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval

                };
                // This machine-only record is written when a machine is chosen but not attached.
                // With an employee and a machine that can work alone, Save adds two records; with
                // a machine alone, only this record is added, whatever its flag says.
                CrudService.Add(taskManagementEmployeesOrMachinesMovements);
            }
            if (ASPxComboBoxEmployees.Value != null)
            {
                // Guid.Parse throws FormatException if a combo value is not GUID text.
                TaskManagementEmployeeOrMachineMovementDto taskManagementEmployeesOrMachinesMovements = new TaskManagementEmployeeOrMachineMovementDto() {
                    IdTaskManagement = Guid.Parse(ASPxComboBoxTasks.Value.ToString()),
                    IdEmployees = Guid.Parse(ASPxComboBoxEmployees.Value.ToString()),
                    IdMachines = (String.IsNullOrEmpty(currentIdMachine)) ? Guid.Empty : Guid.Parse(currentIdMachine),
                    IdSectors = Guid.Parse(ASPxComboBoxSector.Value.ToString()),
                    IdEmployeesThatStarted = EmployeeDetails.Employee.IdEmployees,
                    IdEmployeesThatFinished = EmployeeDetails.Employee.IdEmployees,
                    StartDate = ASPxDateEditEntry.Date,
                    EndDate = ASPxDateEditExit.Date,
                    Done = true,
                    OnBreak = false,
                    Approved = !Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval
                };
                // The employee record uses Guid.Empty for the machine unless one was attached
                // above. Both records are marked Done, not on break, with the same dates.
                CrudService.Add(taskManagementEmployeesOrMachinesMovements);
            }
            //
            ShowAlertBox(Resources.MovementAddedSuccessfully, "Success");
        }
        //
        protected void ASPxComboBoxTasks_ValueChanged(object sender, EventArgs e)
        {
            // Users with AllSectorsAvailable see every sector of the task; other users see only
            // the sectors linked to both them and the task.
            DataTable dtSectors;
            //
            if (EmployeeDetails.User.AllSectorsAvailable)
            {
                dtSectors = TimeTrackLogic.DbMethods.GetTaskManagementSectors(ASPxComboBoxTasks.Value.ToString());
            }
            else
            {
                dtSectors = TimeTrackLogic.DbMethods.GetSectorsByUserAndTask(EmployeeDetails.User.IdUsers.ToString(), ASPxComboBoxTasks.Value.ToString());
            }
            //
            ASPxComboBoxSector.TextField = "name";
            ASPxComboBoxSector.ValueField = "idSectors";
            ASPxComboBoxSector.DataSource = dtSectors;
            ASPxComboBoxSector.DataBind();
            // Clearing the value makes the user pick a sector again for the new task, which Save
            // requires.
            ASPxComboBoxSector.Value = null;
        }
        //
        protected void ASPxComboBoxSector_ValueChanged(object sender, EventArgs e)
        {
            // Machines come from the same availability query used by the other add panels, keyed
            // by the chosen sector.
            DataTable dtMachinesBySectors = TimeTrackLogic.DbMethods.GetMachinesBySectorAvailable(ASPxComboBoxSector.Value.ToString());
            ASPxComboBoxMachines.TextField = "name";
            ASPxComboBoxMachines.ValueField = "idMachines";
            ASPxComboBoxMachines.DataSource = dtMachinesBySectors;
            ASPxComboBoxMachines.DataBind();
            ASPxComboBoxMachines.Value = null;
            //
            DataTable dtEmployee = TimeTrackLogic.DbMethods.GetAllEmployeesByUserAndSector(EmployeeDetails.User.IdUsers.ToString(), ASPxComboBoxSector.Value.ToString(), false);
            ASPxComboBoxEmployees.TextField = "name";
            ASPxComboBoxEmployees.ValueField = "idEmployees";
            ASPxComboBoxEmployees.DataSource = dtEmployee;
            ASPxComboBoxEmployees.DataBind();
            // Resetting both combos means a stale employee or machine from the previous sector is
            // never carried into Save.
            ASPxComboBoxEmployees.Value = null;
        }
    }
}
