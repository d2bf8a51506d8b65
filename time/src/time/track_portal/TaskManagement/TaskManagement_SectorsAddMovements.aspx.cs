/*
 * Records task movements for a chosen sector, task, set of employees and set of machines. The
 * first load seeds the date and time editors and fills the sector list from the sectors the user
 * may see. Changing the sector rebinds the task and machine lists and rebuilds the employee tree.
 * The tree's list is stored on the employee details, which lets every postback rebind it before
 * selections are read. Saving checks the sector, task and tree selection in turn, then inserts one
 * movement per selected machine and one per selected employee, all sharing the same dates, hours
 * and observations.
 */
using track.domain.Entities;
namespace time.track_portal.TaskManagement
{
    using DataLayer;
    using DevExpress.Web;
    using DevExpress.Web.ASPxTreeList;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web.UI;
    using time.track_portal;
    using global::track.application.Dtos.Helpers;
    using global::track.application.Logic;
    using global::track.domain;
    using global::track.domain.Enums;
    using global::track.resources.Resources.Localization;

    public partial class TaskManagement_SectorsAddMovements : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Nothing below runs when access or the task-management licence is refused, so no
            // control is initialised or rebound for that request.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalTaskManagementSectorsAddMovements, TimeTrackLogic.fLicence.ModuleTaskManagement))
            {
                return;
            }

            this.loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                this.AddViewPageAudit("Adicionar movimentos Setores", "");
                // The extra, drive and break time editors start at midnight, which is read later
                // as zero hours.
                ASPxDateEditStartDate.Date = DateTime.Now.Date;
                ASPxDateEditEndDate.Date = DateTime.Now.Date;
                ASPxTimeEditExtraHours.DateTime = DateTime.Now.Date;
                ASPxTimeEditDriveHours.DateTime = DateTime.Now.Date;
                ASPxTimeEditBreakHours.DateTime = DateTime.Now.Date;

                // The table must expose "name" and "idSectors" columns, whichever of the two
                // queries fills it.
                DataTable dtSectors;
                // Users allowed all sectors see every sector; other users see only the sectors
                // assigned to them.
                if (TimeTrackLogic.Logic.EmployeeDetails.User.AllSectorsAvailable || TimeTrackLogic.Logic.EmployeeDetails.User.ShowAllSectorOnSectorsAddMovements)
                {
                    dtSectors = TimeTrackLogic.DbMethods.GetSectors("", -1);
                }
                else
                {
                    dtSectors = TimeTrackLogic.DbMethods.GetUsersSectors(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
                }

                // The combo's Value is the sector id, which the other handlers turn into a string
                // for their queries.
                ASPxComboBoxSector.TextField = "name";
                ASPxComboBoxSector.ValueField = "idSectors";
                ASPxComboBoxSector.DataSource = dtSectors;
                ASPxComboBoxSector.DataBind();
            }
            else
            {
                // The employee tree is rebound from the list kept on the employee details on every
                // postback, so that node selection still resolves.
                this.SelectionTree.TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList;
                // Without this rebind, GetSelectedNodes in the save handler would have no data
                // items to resolve after a postback.
                this.SelectionTree.TreeDeps.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.TaskManagement, "Adicionar movimentos Setores");
            SetActiveMenuItems("ParentTaskManagement", "SectorsAddMovements");

            PageHeaderLabel.Text = "Adicionar movimentos Setores";
        }

        /// <summary>
        /// Writes a new list to the employee details on each call, replacing the previous tree, so
        /// the postback branch of Page_Load always rebinds what was last built here.
        /// </summary>
        private void BuildTree()
        {
            // Without a sector the tree is emptied. Otherwise it gets a root "all" node plus one
            // child per employee, skipping ids already added.
            if(ASPxComboBoxSector.SelectedItem != null)
            {
                TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList = new List<TreeDto>() {
                new TreeDto() {
                       // The root uses the department identifier; the save handler relies on this
                       // id to recognise it and skip it.
                       Id = AppIdentifiers.idDepartment,
                       FatherId = null,
                       Number = "",
                       Name = Resx.AllM,
                       Type = TreeChildType.department
                    }
                };

                // The query is keyed by the current user and the selected sector's value.
                foreach (DataRow t in TimeTrackLogic.DbMethods.GetAllEmployeesByUserAndSector(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), ASPxComboBoxSector.Value.ToString(), true).Rows)
                {
                    // Guid.Parse throws if an idEmployees value is not a valid Guid.
                    Guid id = Guid.Parse(t["idEmployees"].ToString());

                    // The Any check keeps one node per employee when the query returns the same
                    // employee more than once.
                    if (!TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList.Any(x => x.Id == id))
                    {
                        TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList.Add(new TreeDto()
                        {
                            Id = Guid.Parse(t["idEmployees"].ToString()),
                            FatherId = AppIdentifiers.idDepartment,
                            Number = t["number"].ToString(),
                            Name = t["name"].ToString(),
                            Type = TreeChildType.employee
                        });
                    }
                }
            }
            else
            {
                TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList = new List<TreeDto>();
            }

            // The tree is rebound and expanded whether the list was filled or emptied.
            this.SelectionTree.TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSectorsAddMovementsList;
            this.SelectionTree.TreeDeps.DataBind();

            this.SelectionTree.TreeDeps.ExpandAll();
        }

        protected void ASPxComboBoxSector_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads ASPxComboBoxSector.Value directly, so this handler assumes a sector is
            // selected when it fires.
            DataTable dtTasks = TimeTrackLogic.DbMethods.GetTasksInSector(ASPxComboBoxSector.Value.ToString());

            // Clearing the task before rebinding keeps a task from the previous sector from
            // staying selected.
            ASPxComboBoxTasks.SelectedItem = null;

            ASPxComboBoxTasks.TextField = "name";
            ASPxComboBoxTasks.ValueField = "idTaskManagement";
            ASPxComboBoxTasks.DataSource = dtTasks;
            ASPxComboBoxTasks.DataBind();

            // The list box inside the dropdown control holds the sector's machines, despite the
            // dropdown's name.
            ASPxListBox ASPxListBoxMachines = (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBox");
            DataTable dtMachines = TimeTrackLogic.DbMethods.GetMachinesBySectorAvailable(ASPxComboBoxSector.Value.ToString());
            // Items are cleared first so machines from the previous sector do not remain alongside
            // the new ones.
            ASPxListBoxMachines.Items.Clear();
            ASPxListBoxMachines.DataSource = dtMachines;
            ASPxListBoxMachines.ValueField = "idMachines";
            ASPxListBoxMachines.TextField = "name";
            ASPxListBoxMachines.DataBind();

            // Changing sector resets the task choice and rebuilds machines and employees for the
            // new sector.
            this.BuildTree();
        }

        protected void ASPxButtonSave_Click(object sender, EventArgs e)
        {

            // The checks run in this order and stop at the first missing input, so only one
            // warning is shown per click.
            if ((ASPxComboBoxSector.Value == null))
            {
                ShowAlertBox("Tem de escolher um sector!", "Warning", "");
                return;
            }

            if ((ASPxComboBoxTasks.Value == null))
            {
                ShowAlertBox("Tem de escolher uma tarefa!", "Warning", "");
                return;
            }

            // The root node counts as a selection here, so choosing only the root passes this
            // check even though it inserts no employee movement.
            if (this.SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox("Tem de escolher pelo menos um funcionário!", "Warning", "");
                return;
            }
            // The machine list is read at save time, so whatever is selected in it at that moment
            // is saved.
            ASPxListBox ASPxListBoxMachines = (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBox");
            // Each selected machine gets its own movement with an empty employee id, and each
            // selected employee gets one with an empty machine id below.
            foreach (ListEditItem item in ASPxListBoxMachines.SelectedItems)
            {
                // The arguments are task id, employee id, machine id, sector id and the current
                // employee's id twice. Then come the start and end dates, three fixed flags, and
                // the extra, break and drive editors in that order. The observations text is last.
                // Break comes before drive in this call.
                TimeTrackLogic.DbMethods.InsertTaskManagementEmployeesOrMachinesMovements(
                 ASPxComboBoxTasks.Value.ToString(),
                 "",
                 item.Value.ToString(),
                 ASPxComboBoxSector.Value.ToString(),
                 TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                 TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                 ASPxDateEditStartDate.Date,
                 ASPxDateEditEndDate.Date,
                 "true",
                 false,
                 false,
                 ASPxTimeEditExtraHours.DateTime,
                 ASPxTimeEditBreakHours.DateTime,
                 ASPxTimeEditDriveHours.DateTime,
                 ASPxMemoobservations.Text);
            }

            // Nodes are cast to TreeDto, which holds because the tree is always bound to a list of
            // TreeDto.
            foreach (TreeListNode node in this.SelectionTree.TreeDeps.GetSelectedNodes())
            {
                TreeDto item = (TreeDto)node.DataItem;

                // The root node only groups the employees and gets no movement of its own.
                if (item.Id != AppIdentifiers.idDepartment)
                {
                    // Mirrors the machine insert with the ids swapped: the employee id is filled
                    // and the machine id is empty.
                    TimeTrackLogic.DbMethods.InsertTaskManagementEmployeesOrMachinesMovements(
                       ASPxComboBoxTasks.Value.ToString(),
                       item.Id.ToString(),
                       "",
                       ASPxComboBoxSector.Value.ToString(),
                       TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                       TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                       ASPxDateEditStartDate.Date,
                       ASPxDateEditEndDate.Date,
                       "true",
                       false,
                       false,
                       ASPxTimeEditExtraHours.DateTime,
                       ASPxTimeEditBreakHours.DateTime,
                       ASPxTimeEditDriveHours.DateTime,
                       ASPxMemoobservations.Text);
                }
            }

            // No exception is caught in this handler, so a failing insert stops it before this
            // message. Movements already inserted in the loops stay recorded.
            ShowAlertBox("Movimentos adicionados com sucesso!", "Success", "");
            // Only the sector choice is cleared; the other inputs keep their values for the next
            // entry.
            ASPxComboBoxSector.SelectedItem = null;

        }

        /// <summary>
        /// Choosing a task does not change which employees appear, but it rebuilds the tree from
        /// the database for the selected sector.
        /// </summary>
        protected void ASPxComboBoxTasks_SelectedIndexChanged(object sender, EventArgs e)
        {

            this.BuildTree();
        }
    }
}
