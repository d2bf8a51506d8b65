/*
 * Records the logged-in employee's own movement on a task sector, optionally together with
 * machines chosen in a plain list box. Save stops if the employee already has a movement for this
 * task and sector. Otherwise it writes the employee's movement, attaching the single selected
 * machine when that machine cannot work without an employee. After the success alert, and only
 * when no machine was attached, it adds a movement for each selected machine. Machines that
 * already have a movement are skipped with a warning.
 */
using System;
using time.track_portal;
using Resources = track.resources.Resources.Localization.Resx;
using track.infrastructure;

namespace time.track_portal.Employees
{
    public partial class PanelAddSectorsMovementsSimple : BasePageExtended
    {
        /// <summary>
        /// Same order as the other panels: access check, localisation, then first-request binding
        /// so postbacks keep the list selection.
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
            System.Data.DataTable dt = new System.Data.DataTable();
            // The empty DataTable is replaced at once; the result needs idMachines and name for
            // the bindings below.
            dt = DbMethods.GetMachinesBySectorAvailable(idSectorsMovements);
            //
            listBox.Items.Clear();
            listBox.DataSource = dt;
            listBox.ValueField = "idMachines";
            listBox.TextField = "name";
            listBox.DataBind();
        }
        //
        private void loadLanguageResources()
        {
            ButtonSave.Text = Resources.Save;
        }
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            //
            string currentIdMachine = "";
            //
            System.Data.DataTable dt = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), "", idTaskManagementSectors, idSectorsMovements);
            // The duplicate check looks up the current employee with an empty machine argument.
            // Any existing row aborts the whole save, including the machine movements.
            if (dt != null && dt.Rows.Count > 0)
            {
                ShowAlertBox("Já tem um movimento para esta tarefa, neste setor!", "Warning");
                return;
            }
            //
            if (listBox.SelectedItems.Count == 1)
            {
                // Attaching happens only when exactly one machine is selected. If that machine has
                // canWorkWithoutEmployee false, its id goes into the employee's movement and the
                // loop below is skipped. If it can work alone, it gets its own movement later.
                System.Data.DataTable dtMachine = TimeTrackLogic.DbMethods.getMachineById(listBox.SelectedItems[0].Value.ToString());
                if (dtMachine != null && dtMachine.Rows.Count > 0 &&
                    !Convert.ToBoolean(dtMachine.Rows[0]["canWorkWithoutEmployee"]))
                {
                    currentIdMachine = listBox.SelectedItems[0].Value.ToString();
                }
            }
            //
            DbMethods.NewOrUpdateTaskManagementMoviment("-1"
                                                                , idTaskManagementSectors
                                                                , EmployeeDetails.Employee.IdEmployees.ToString()//idEmployees
                                                                , currentIdMachine
                                                                , idSectorsMovements
                                                                , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatStarted
                                                                , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatEnded
                                                                , DateTime.Now.AddSeconds(-1), DateTime.Now
                                                                , "false"
                                                                , false
                                                                , !Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval
                                                                , DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date
                                                                , ASPxMemoobservations.Text);
            // The employee movement written above spans one second, from one second before now
            // until now. This success alert is raised before any machine movements are written or
            // checked.
            ShowAlertBox(Resources.MovementAddedSuccessfully, "Success");
            //
            if (currentIdMachine == "")
            {
                // Com máquinas que não precisam de funcionário
                foreach (DevExpress.Web.ListEditItem item in listBox.SelectedItems)
                {
                    // dt is reused for a per-machine duplicate check with an empty employee
                    // argument.
                    dt = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements("", item.Value.ToString(), idTaskManagementSectors, idSectorsMovements);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // continue moves on to the next machine, so the other selected machines
                        // are still recorded.
                        ShowAlertBox("Já tem um movimento da máquina " + item.Text + " para esta tarefa, neste setor!", "Warning");
                        continue;
                    }
                    // Machine rows have an empty employee argument, and their start and end are
                    // both the current time.
                    DbMethods.NewOrUpdateTaskManagementMoviment("-1"
                                                                , idTaskManagementSectors
                                                                , ""
                                                                , item.Value.ToString()
                                                                , idSectorsMovements
                                                                , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatStarted
                                                                , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatEnded
                                                                , DateTime.Now, DateTime.Now
                                                                , "false"
                                                                , false
                                                                , !Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval
                                                                , DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date
                                                                , ASPxMemoobservations.Text);
                }
            }
        }
    }
}
