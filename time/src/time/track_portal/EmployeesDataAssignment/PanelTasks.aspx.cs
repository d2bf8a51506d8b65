/*
 * Lets the user give the selected employees either every task or a chosen set of tasks. Page_Load
 * binds the task list inside the dropdown editor on first load only. ButtonSave_Click sets each
 * found employee's AllowAllTasks flag and, when the all-tasks box is clear, adds task links the
 * employee lacks. It loads all existing links in one query before the loop.
 * ASPxCheckBoxAllTasks_CheckedChanged turns the dropdown off while the all-tasks box is checked.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelTasks : BasePageExtended
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Tasks");

                // The list box sits in the dropdown's template, so it is looked up by ID and may
                // be null.
                ASPxListBox listBox = GetListBox();
                if (listBox != null)
                {
                    listBox.DataSource = AuxiliarTables.TaskManagements;
                    listBox.DataBind();
                }
            }
        }

        #endregion Events

        #region Aux methods

        private void loadLanguageResources()
        {
            ASPxLabelTasks.Text = Resx.Tasks + ":";
            ASPxCheckBoxAllTasks.Text = Resx.AllowMovementsAllTasks;

            ButtonSave.Text = Resx.Confirm;
        }

        private ASPxListBox GetListBox()
        {
            // Returns null when the template holds no control named "listBoxTasks"; every caller
            // checks for that.
            ASPxListBox listBoxTask = (ASPxListBox)ASPxDropDownEditTasks.FindControl("listBoxTasks");
            return listBoxTask;
        }

        #endregion Aux methods

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            ASPxListBox listBoxTask = GetListBox();
            // The empty-selection check runs only when the list box was found; if it is null,
            // saving still updates the AllowAllTasks flags.
            if (!ASPxCheckBoxAllTasks.Checked && (listBoxTask != null && listBoxTask.SelectedItems.Count == 0))
            {
                this.ShowAlertBox(Resx.SelectTask, "Error");
                return;
            }
            // One query fetches the existing links of all selected employees, and the loop below
            // filters them per employee.
            List<global::track.domain.Entities.EmployeeTaskManagementDto> empTaskManDto = TimeTrackLogic.Logic.TaskManagementRepository.GetEmployeeTaskManagementListDto(EmployeesDataAssignmentIdsSelected);
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                global::track.domain.Entities.EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                // Selected IDs with no match in AuxiliarTables.Employees are skipped without a
                // message.
                if (employee != null)
                {
                    // The flag is stored as an int: 1 when checked, 0 when not.
                    employee.AllowAllTasks = ASPxCheckBoxAllTasks.Checked ? 1 : 0;
                    CrudService.Update(employee);
                    // Links are only added here, never removed: checking all tasks leaves old
                    // links in place, and tasks left unselected stay linked.
                    if (listBoxTask != null && !ASPxCheckBoxAllTasks.Checked)
                    {
                        List<global::track.domain.Entities.EmployeeTaskManagementDto> empTaskManDtoOfEmployee = empTaskManDto.Where(x => x.IdEmployees == idEmployee).ToList();
                        foreach (ListEditItem item in listBoxTask.SelectedItems)
                        {
                            Guid idTaskManagement = Conversions.GetGuid(item.Value);
                            // Skips tasks the employee already has: with task A already linked and
                            // A and B selected, only B is added.
                            if (empTaskManDtoOfEmployee.FirstOrDefault(x => x.IdTaskManagement == idTaskManagement) == null)
                            {
                                CrudService.Add(new global::track.domain.Entities.EmployeeTaskManagementDto() { IdEmployees = idEmployee, IdTaskManagement = idTaskManagement });
                            }
                        }
                    }
                }
            }
            // The success message depends on whether the all-tasks box was checked.
            if (!ASPxCheckBoxAllTasks.Checked)
                this.ShowAlertBox(Resx.TasksSuccess, "Success");
            else
                this.ShowAlertBox(Resx.TasksSuccess2, "Success");
        }

        protected void ASPxCheckBoxAllTasks_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the dropdown off keeps tasks from being picked while all tasks are allowed.
            if (ASPxCheckBoxAllTasks.Checked)
            {
                ASPxDropDownEditTasks.Enabled = false;
            }
            else
            {
                ASPxDropDownEditTasks.Enabled = true;
            }
        }
    }
}
