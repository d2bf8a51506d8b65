/*
 * Records movements for a task sector from two sources: machines picked in a list box inside a
 * dropdown edit, and nodes picked in a selection tree. Page_Load checks access, sets the button
 * text and binds the machine list on the first request only. Save first decides whether one
 * machine should be attached to the node's movement. If it is not attached, it writes one
 * machine-only movement per selected machine. It then writes one movement per selected tree node.
 */
using System;
using time.track_portal;
using Resources = track.resources.Resources.Localization.Resx;
using track.infrastructure;
using track.application.Dtos.Helpers;
using track.domain.Entities;

namespace time.track_portal.Employees
{
    public partial class PanelAddSectorsMovements : BasePageExtended
    {
        /// <summary>
        /// The early return on a failed access check skips both the localisation and the data
        /// binding.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            //
            loadLanguageResources();
            // Binding only on the first GET keeps postbacks from clearing and rebinding the list,
            // which would drop the user's machine selection before ButtonSave_Click reads it.
            if (!IsCallback && !IsPostBack)
                loadInitialData();
        }
        //
        private void loadInitialData()
        {
            // The list box sits inside the dropdown edit's template, so it has to be located by
            // id; the cast throws if a control of another type carries that id.
            DevExpress.Web.ASPxListBox myListBox = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            //
            System.Data.DataTable dt = new System.Data.DataTable();
            // The returned table must hold the idMachines and name columns used by the bindings
            // below; the DataTable created on the line before is discarded.
            dt = DbMethods.GetMachinesBySectorAvailable(idSectorsMovements);
            //
            myListBox.Items.Clear();
            myListBox.DataSource = dt;
            myListBox.ValueField = "idMachines";
            myListBox.TextField = "name";
            myListBox.DataBind();
        }
        //
        private void loadLanguageResources()
        {
            ButtonSave.Text = Resources.Save;
        }
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            DevExpress.Web.ASPxListBox myListBox = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // At least one machine or one tree node must be chosen; either one on its own is
            // enough.
            if (myListBox.SelectedItems.Count == 0 && SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox("Tem de escolher pelo menos um funcionário ou uma máquina!", "Warning");
                return;
            }
            //
            DateTime dateTimeNow = DateTime.Now;
            //
            string currentIdMachine = "";
            // Pairing happens only for exactly one machine and one node. For example, machine M
            // with canWorkWithoutEmployee false plus node N gives a single movement for N carrying
            // M. If M can work alone, or two machines are picked, M gets its own movement and N's
            // movement has an empty machine.
            if (myListBox.SelectedItems.Count == 1 && SelectionTree.TreeDeps.GetSelectedNodes().Count == 1)
            {
                System.Data.DataTable dtMachine = TimeTrackLogic.DbMethods.getMachineById(myListBox.SelectedItems[0].Value.ToString());
                // An empty or null lookup leaves currentIdMachine empty, so the machine is then
                // written as a standalone movement.
                if (dtMachine != null && dtMachine.Rows.Count > 0 &&
                    !Convert.ToBoolean(dtMachine.Rows[0]["canWorkWithoutEmployee"]))
                {
                    currentIdMachine = myListBox.SelectedItems[0].Value.ToString();
                }
            }
            // Standalone machine movements are skipped only when the single machine has already
            // been paired with the node.
            if (currentIdMachine == "")
            {
                foreach (DevExpress.Web.ListEditItem item in myListBox.SelectedItems)
                {
                    // Machine-only rows pass an empty third argument, and their start and end are
                    // both one second after the node rows' timestamp. Approval is the negation of
                    // the parameter, so rows are pre-approved only when approval is not required.
                    DbMethods.NewOrUpdateTaskManagementMoviment("-1"
                                                                , drTaskManagementSectors["idTaskManagement"].ToString()
                                                                , ""
                                                                , item.Value.ToString()
                                                                , idSectorsMovements
                                                                , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatStarted
                                                                , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatEnded
                                                                , dateTimeNow.AddSeconds(1), dateTimeNow.AddSeconds(1)
                                                                , "false"
                                                                , false
                                                                , !Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval
                                                                , DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date
                                                                , ASPxMemoobservations.Text);
                }
            }
            //
            foreach (DevExpress.Web.ASPxTreeList.TreeListNode node in SelectionTree.TreeDeps.GetSelectedNodes())
            {
                // The tree must be bound to TreeDto items, or this cast throws.
                TreeDto treeDto = (TreeDto)node.DataItem;
                // Every node row shares one timestamp for start and end and carries
                // currentIdMachine, which is empty unless the pairing above applied.
                DbMethods.NewOrUpdateTaskManagementMoviment("-1"
                                                            , drTaskManagementSectors["idTaskManagement"].ToString()
                                                            , treeDto.Id.ToString()
                                                            , currentIdMachine
                                                            , idSectorsMovements
                                                            , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatStarted
                                                            , EmployeeDetails.Employee.IdEmployees.ToString()//logEmployeeThatEnded
                                                            , dateTimeNow, dateTimeNow
                                                            , "false"
                                                            , false
                                                            , !Parameters.ParametersDto.NeedTaskManagementSectorsMovementsApproval
                                                            , DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date
                                                            , ASPxMemoobservations.Text);
            }
            //
            ShowAlertBox(Resources.MovementAddedSuccessfully, "Success");
            //
        }
    }
}
