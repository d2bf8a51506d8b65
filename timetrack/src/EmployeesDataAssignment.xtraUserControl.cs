/*
 * Lets the user move a company's employees between two grids: the left one lists the employees
 * still available and the right one those picked. loadData reads the company's employees and
 * entries through the shared company service. It builds the department tree under an all-companies
 * root and a company node, then rebuilds both DataTables, so every reload empties the right grid.
 * The add and remove buttons copy rows between allFrom and selectedFrom and refresh both grids.
 * setFormMainReference must run before loading and before any button that reaches main, because
 * main stays null until then.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DeviceConnections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using track.infrastructure.integration;
using track.application.Services;
using track.domain.Entities;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraSplashScreen;
using track.application;
using SupremaServer;
using DataLayer;
using Data;
using DevExpress.XtraEditors.Controls;
using time.track.Properties;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignment : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Host form, null until setFormMainReference supplies it. loadData, the exit button and
        /// the delete button all dereference it.
        /// </summary>
        FormMain main;
        /// <summary>
        /// Departments picked in the tree. When it holds any, loadData expands the tree and reloads
        /// its nodes instead of focusing the root; the two check-box handlers empty it before they
        /// reload.
        /// </summary>
        private ArrayList selectedDepartments = null;
        /// <summary>
        /// Employees still available, bound to the left grid. loadData replaces it with a sorted
        /// copy, so a reference taken before a reload points at a table the grid no longer shows.
        /// </summary>
        DataTable allFrom = null;
        /// <summary>
        /// Employees picked, bound to the right grid. Every loadData recreates it empty, which
        /// discards earlier picks.
        /// </summary>
        DataTable selectedFrom = null;
        /// <summary>
        /// Created empty in loadData; its employees are kept out of allFrom. The right grid shows selectedFrom.
        /// </summary>
        DataTable allTo = null;
        int id = -1;

        /// <summary>
        /// selectOption is an index into the type lookup. It is applied last, after fillLookUp has
        /// filled the list it indexes. main starts null, so the button images and the data wait for
        /// setFormMainReference.
        /// </summary>
        public EmployeesDataAssignment(int selectOption)
        {
            this.id = id;
            InitializeComponent();
            InitializeLanguageResource();
            main = null;
            selectedDepartments = new ArrayList();
            fillLookUp();
            // The size is set before setFormMainReference loads images into this collection.
            imageCollection1.ImageSize = new Size(32, 32);
            lookUpEditType.ItemIndex = selectOption;
        }

        /// <summary>
        /// Only re-applies the translated captions; the grids and the tree keep their data.
        /// </summary>
        public override void Refresh()
        {
            InitializeLanguageResource();
        }

        /// <summary>
        /// Both add-all buttons, the filter one and the plain one, get the same caption. The type
        /// lookup is relabelled last.
        /// </summary>
        public void InitializeLanguageResource()
        {
            groupControlMain.Text = LanguageResource.EmployeesDataAssignment;
            simpleButtonOk.Text = LanguageResource.OK; ;
            simpleButtonExit.Text = LanguageResource.Exit;
            layoutControlItem1.Text = LanguageResource.Department;
            layoutControlItem5.Text = LanguageResource.Type;
            simpleButtonAddAllFilter.Text = LanguageResource.AddAllEmployeesToSelectedList;
            simpleButtonAddAll.Text = LanguageResource.AddAllEmployeesToSelectedList;
            layoutControlGroupFrom.Text = LanguageResource.AllEmployees;
            layoutControlGroupTo.Text = LanguageResource.SelectedEmployees;
            TranslateLookUpEditTypes();
        }

        /// <summary>
        /// Stores the host even when it is null. Only a non-null host fills imageCollection1 and
        /// assigns each button its image by key, so a null argument clears main but leaves the
        /// current images in place.
        /// </summary>
        public void setFormMainReference(FormMain mainForm)
        {
            main = mainForm;
            if (main != null)
            {
                // Cleared first so that loading from main does not add to images left from an
                // earlier call.
                imageCollection1.Images.Clear();
                main.LoadImagesToImageCollection(imageCollection1);
                checkEditIncluedInactives.Image = imageCollection1.Images["employee_24x24"];
                checkEditSelChangeBackground.Image = imageCollection1.Images["img_24x24"];
                simpleButtonExportTnAs.Image = imageCollection1.Images["folder_plus_24x24"];
                simpleButtonImport.Image = imageCollection1.Images["upload_24x24"];
                layoutControlItemSync.Text = FormMain.BTN_SYNC_TEXT;
                layoutControlItemSync.Image = imageCollection1.Images["sync_24x24"];
                simpleButtonOk.Image = imageCollection1.Images["ok_24x24"];
                simpleButtonAdd.Image = imageCollection1.Images["forward_24x24"];
                simpleButtonAddAll.Image = imageCollection1.Images["fast_forward_24x24"];
                simpleButtonRemove.Image = imageCollection1.Images["step_back_24x24"];
                simpleButtonRemoveAll.Image = imageCollection1.Images["fast_backward_24x24"];
                simpleButtonAddFilter.Image = imageCollection1.Images["forward_24x24"];
                simpleButtonAddAllFilter.Image = imageCollection1.Images["fast_forward_24x24"];
                simpleButtonRemoveFilter.Image = imageCollection1.Images["step_back_24x24"];
                simpleButtonRemoveAllFilter.Image = imageCollection1.Images["fast_backward_24x24"];
                simpleButtonExit.Image = imageCollection1.Images["exit_24x24"];
                // With EMP_xBase set, the delete-employee button and its layout item are both
                // hidden.
                simpleButtonDelEmployee.Visible = !Settings.Default.EMP_xBase;
                layoutControlItemDelUserDevice.Visible = !Settings.Default.EMP_xBase;
            }
        }

        #region Events

        private void EmployeesDataAssignment_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Every node gets state image 3 while the focused node is a department (its column 0 holds
        /// the department Guid), and no image otherwise. The choice depends only on the focused node,
        /// so all nodes share one image at a time.
        /// </summary>
        private void treeListDepartment_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (treeListDepartment.FocusedNode != null &&
                treeListDepartment.FocusedNode.GetValue(0) is Guid)
            {
                e.NodeImageIndex = 3;
            }
            else
            {
                e.NodeImageIndex = -1;
            }
        }

        /// <summary>
        /// Enter is treated as a click on the focused node, so the keyboard takes the same path as
        /// the mouse.
        /// </summary>
        private void treeListDepartment_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                treeListDepartment_NodeClick(treeListDepartment.FocusedNode);
            }
        }

        private void treeListDepartment_MouseClick(object sender, MouseEventArgs e)
        {
            PopupComboBoxClickHandler(treeListDepartment);
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {

            // Row handles of the left grid's selection. An empty selection shows a warning and
            // nothing moves.
            int[] arr = gridViewFrom.GetSelectedRows();
            if (arr.Length == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.YouMustSelectItem, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }



            // The rows are read before any leaves allFrom, as a removal shifts the later row handles.
            foreach (DataRow drSelectedFrom in arr.Select(i => gridViewFrom.GetDataRow(i)).ToList())
            {
                // testar se já existe ou não em selectedFrom
                bool exist = false;
                // Duplicate test: a row already in selectedFrom is not imported again, but it
                // still leaves allFrom. The match compares IdEmployee as text. The IdDepartment
                // arm is evaluated only when selectedFrom has that column, and the tables built in
                // loadData lack it.
                foreach (DataRow dr in selectedFrom.Rows)
                {
                    if ((selectedFrom.Columns.Contains("IdEmployee") && dr["IdEmployee"].ToString() == drSelectedFrom["IdEmployee"].ToString()) ||
                        (selectedFrom.Columns.Contains("IdDepartment") && dr["IdDepartment"].ToString() == drSelectedFrom["IdDepartment"].ToString()))
                    {
                        exist = true;
                        break;
                    }
                }
                // ImportRow copies the row, with its values and state, into selectedFrom. The
                // source row stays in allFrom until the removal below.
                if (exist == false)
                    selectedFrom.ImportRow(drSelectedFrom);
                // The allFrom row that GetDataRow returns for this row is removed. A null result
                // removes nothing.
                DataRow drAllFrom = GetDataRow(allFrom, drSelectedFrom);
                if (drAllFrom != null)
                    allFrom.Rows.Remove(drAllFrom);
            }
            // Both grids are refreshed because rows moved between the two bound tables.
            gridControlFrom.RefreshDataSource();
            gridViewFrom.RefreshData();
            gridControlTo.RefreshDataSource();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// Moves every row of allFrom into selectedFrom without a duplicate test, then empties
        /// allFrom. Clearing waits until the loop ends, because changing a DataRowCollection while
        /// enumerating it throws.
        /// </summary>
        private void simpleButtonAddAll_Click(object sender, EventArgs e)
        {
            foreach (DataRow dr in allFrom.Rows)
            {
                selectedFrom.ImportRow(dr);
            }
            allFrom.Clear();
            gridControlFrom.RefreshDataSource();
            gridViewFrom.RefreshData();
            gridControlTo.RefreshDataSource();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// Mirror of the add handler. Each picked row is copied back to allFrom unless a row with
        /// the same id is already there, and then it leaves selectedFrom.
        /// </summary>
        private void simpleButtonRemove_Click(object sender, EventArgs e)
        {
            int[] arr = gridViewTo.GetSelectedRows();
            if (arr.Length == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.MustSelectItem, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The rows are read before any leaves selectedFrom, as a removal shifts the later row handles.
            foreach (DataRow drSelectedTo in arr.Select(i => gridViewTo.GetDataRow(i)).ToList())
            {
                bool exist = false;
                // Duplicate test against allFrom. It uses the same IdEmployee-or-IdDepartment
                // match as the add handler, with column presence taken from selectedFrom.
                foreach (DataRow dr in allFrom.Rows)
                {
                    if ((selectedFrom.Columns.Contains("IdEmployee") && dr["IdEmployee"].ToString() == drSelectedTo["IdEmployee"].ToString()) ||
                        (selectedFrom.Columns.Contains("IdDepartment") && dr["IdDepartment"].ToString() == drSelectedTo["IdDepartment"].ToString()))
                    {
                        exist = true;
                        break;
                    }
                }
                if (exist == false)
                    allFrom.ImportRow(drSelectedTo);
                DataRow drSelectedFrom = GetDataRow(selectedFrom, drSelectedTo);
                if (drSelectedFrom != null)
                    selectedFrom.Rows.Remove(drSelectedFrom);
            }
            gridControlFrom.RefreshDataSource();
            gridViewFrom.RefreshData();
            gridControlTo.RefreshDataSource();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// At least one row must be selected in the right grid. Once that holds, every row of
        /// selectedFrom moves back, not only the selected ones.
        /// </summary>
        private void simpleButtonRemoveAll_Click(object sender, EventArgs e)
        {
            int[] arr = gridViewTo.GetSelectedRows();
            if (arr.Length == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.YouMustSelectItem, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            foreach (DataRow dr in selectedFrom.Rows)
            {
                allFrom.ImportRow(dr);
            }
            // Cleared after the loop for the same reason as in the add-all handler.
            selectedFrom.Clear();
            gridControlFrom.RefreshDataSource();
            gridViewFrom.RefreshData();
            gridControlTo.RefreshDataSource();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// Closes the panel through main, so setFormMainReference must have run first.
        /// </summary>
        private void simpleButtonExit_Click(object sender, EventArgs e)
        {
            main.closeInterfaceControlPanel();
        }
        #endregion

        /// <summary>
        /// Same steps as simpleButtonAddAll_Click: every available row moves to the right grid and
        /// allFrom is emptied.
        /// </summary>
        private void simpleButtonAddAllFilter_Click(object sender, EventArgs e)
        {
            foreach (DataRow dr in allFrom.Rows)
            {
                selectedFrom.ImportRow(dr);

            }
            allFrom.Clear();
            gridControlFrom.RefreshDataSource();
            gridViewFrom.RefreshData();
            gridControlTo.RefreshDataSource();
            gridViewTo.RefreshData();
        }

        #region Dal Methods

        /// <summary>
        /// Rebuilds the department tree and both employee tables for main's current company. It
        /// returns silently when the company has no employees, which leaves the tree and grids as
        /// they were. Any exception is caught and shown through main, so main must be set.
        /// </summary>
        private void loadData()
        {
            try
            {
                // Starts empty and is filled only from the company's entries below.
                List<DepartmentDto> listCompanyDepartments = new List<DepartmentDto>();

                var listCompanyEmployees = global::track.DataAccessShared.Services.CompaniesService.GetCompanyEmployees(main.currentCompanyTrack.Key);
                if (listCompanyEmployees == null || listCompanyEmployees.Count == 0)
                    return;

                // Departments are derived from the entries. Entries without IdDepartment are
                // dropped and one entry is kept per department. Example: entries for departments
                // D1, D1, D2 and none give two departments, built from the first D1 entry and the
                // D2 entry.
                var allEntries = global::track.DataAccessShared.Services.CompaniesService.GetEntriesFromCompany(main.currentCompanyTrack.Key);
                if (allEntries != null && allEntries.Count > 0)
                {
                    var groupedEntries = allEntries.Where(x => x.IdDepartment != null).GroupBy(e => e.IdDepartment).Select(g => g.First()).ToList();
                    // listCompanyDepartments is still empty at this point, so this filter keeps
                    // every grouped entry.
                    var onlyEntries = groupedEntries.Where(x => !listCompanyDepartments.Any(c => c.IdDepartment.Equals(x.IdDepartment))).ToList();

                    foreach (var item in onlyEntries)
                    {
                        // Each department built here gets Status 0 and the current time as
                        // UpdateDate. Status is the value the tree loop later compares with
                        // WorkGroup.
                        DepartmentDto itemc = new DepartmentDto
                        {
                            IdCompany = item.IdCompany,
                            IdCostCenter = item.IdCompany,
                            IdDepartment = (Guid)item.IdDepartment,
                            UpdateDate = DateTime.Now,
                            Name = item.DepartmentName,
                            Status = 0
                        };
                        listCompanyDepartments.Add(itemc);
                    }
                }

                // Every column can be sorted except treeListColumnNumber.
                foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in treeListDepartment.Columns)
                    col.OptionsColumn.AllowSort = !col.Name.Equals("treeListColumnNumber");

                // The tree is rebuilt from nothing. BeginUnboundLoad and EndUnboundLoad bracket
                // the appends so the tree updates once, at the end.
                treeListDepartment.ClearNodes();
                treeListDepartment.BeginUnboundLoad();

                // Column 0 holds an id: -1 for the all-companies root, -2 for the company node,
                // and a department Guid for each department. The state-image handler tests for
                // that Guid.
                var companyAllNode = treeListDepartment.AppendNode(new object[] { -1, "", LanguageResource.CompanyAll }, null);
                companyAllNode.StateImageIndex = 0;
                var companyNode = treeListDepartment.AppendNode(new object[] { -2, "", main.currentCompanyTrack.Name }, companyAllNode);
                companyNode.StateImageIndex = 0;

                if (listCompanyDepartments != null)
                {
                    foreach (var departments in listCompanyDepartments)
                    {
                        // parentLevel stays 0 when the department has WorkGroup status or no
                        // parent Guid, which places it under the company node. Otherwise
                        // GetParentLevel decides whether GetParentNode looks up the parent under
                        // the company node.
                        int parentLevel = 0;
                        if (!departments.Equals(null) && departments.Status != (int)departmentTypes.WorkGroup)
                        {
                            if (departments.ParentId != null && departments.ParentId != Guid.Empty)
                            {
                                parentLevel = GetParentLevel((Guid)departments.ParentId, listCompanyDepartments);
                            }
                        }

                        TreeListNode parent = null;

                        if (parentLevel > 0)
                        {
                            parent = GetParentNode(companyNode, (Guid)departments.ParentId);
                        }
                        else
                        {
                            parent = companyNode;
                        }

                        treeListDepartment.AppendNode(
                         new object[] { departments.IdDepartment, "", departments.Name },
                         parent);
                    }
                }

                treeListDepartment.EndUnboundLoad();


                // Focus starts on the all-companies root.
                treeListDepartment.FocusedNode = treeListDepartment.Nodes[0];


                List<EmployeeDto> listEmployees = new List<EmployeeDto>();


                listEmployees.AddRange(listCompanyEmployees);

                // All three tables share the columns IdEmployee (Guid), Number and Name (strings).
                // The grids and the row-matching code read these columns by name.
                selectedFrom = new DataTable();
                selectedFrom.Columns.Add("IdEmployee", Type.GetType("System.Guid"));
                selectedFrom.Columns.Add("Number", Type.GetType("System.String"));
                selectedFrom.Columns.Add("Name", Type.GetType("System.String"));
                allFrom = new DataTable();
                allFrom.Columns.Add("IdEmployee", Type.GetType("System.Guid"));
                allFrom.Columns.Add("Number", Type.GetType("System.String"));
                allFrom.Columns.Add("Name", Type.GetType("System.String"));
                foreach (EmployeeDto employee in listEmployees)
                {
                    // The Number column is filled from ExternalId.
                    allFrom.Rows.Add(employee.IdEmployee, employee.ExternalId, employee.Name);
                }


                allTo = new DataTable();
                allTo.Columns.Add("IdEmployee", Type.GetType("System.Guid"));
                allTo.Columns.Add("Number", Type.GetType("System.String"));
                allTo.Columns.Add("Name", Type.GetType("System.String"));

                // Rows are gathered first and removed after the loops, because removing from
                // allFrom.Rows while enumerating it throws.
                ArrayList toDelete = new ArrayList();
                foreach (DataRow dr in allFrom.Rows)
                {
                    foreach (DataRow drTo in allTo.Rows)
                    {
                        if (dr["IdEmployee"].ToString() == drTo["IdEmployee"].ToString())
                        {
                            toDelete.Add(dr);
                        }
                    }
                }
                foreach (DataRow drToDelete in toDelete)
                {
                    allFrom.Rows.Remove(drToDelete);
                }
                // ordena allfrom por Number
                DataView dv = allFrom.DefaultView;
                // The sort is by text, because Number is a string column. Values 10, 9 and 100
                // come out as 10, 100, 9.
                dv.Sort = "Number";
                // passa o sorted dataview para allfrom fresquinho
                allFrom = dv.ToTable();
                // The grid is rebound because ToTable produced a new table; the earlier allFrom is
                // no longer shown.
                gridControlFrom.DataSource = allFrom;
                gridViewFrom.RefreshData();
                gridControlTo.DataSource = selectedFrom;
                gridViewTo.RefreshData();
                // With departments picked, the first root is expanded and expandCollapseAllNodes
                // and loadNodes run over each root. With none picked, the root node is focused and
                // selected.
                if (selectedDepartments != null && selectedDepartments.Count > 0)
                {
                    treeListDepartment.Nodes.FirstNode.Expanded = true;
                    foreach (TreeListNode root in treeListDepartment.Nodes)
                        expandCollapseAllNodes(root, false);
                    foreach (TreeListNode root in treeListDepartment.Nodes)
                        loadNodes(root);
                }
                else
                {
                    treeListDepartment.SetFocusedNode(treeListDepartment.Nodes[0]);
                    treeListDepartment.FocusedNode.Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Book.ErrorMessage + main.getCurrentErrorMessageDetails(ex), LanguageResource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Either check box clears the department picks and the node selection before reloading, so
        /// loadData takes its no-department branch and focuses the root. The right grid is emptied
        /// as well, because loadData recreates selectedFrom.
        /// </summary>
        private void checkEditSelChangeBackground_CheckedChanged(object sender, EventArgs e)
        {
            selectedDepartments.Clear();
            if (treeListDepartment.Selection.Count != 0)
            {
                foreach (TreeListNode item in treeListDepartment.Selection)
                    item.Selected = false;
            }
            loadData();
        }

        /// <summary>
        /// Same reset and reload as the background check box.
        /// </summary>
        private void checkEditIncluedInactives_CheckedChanged(object sender, EventArgs e)
        {
            selectedDepartments.Clear();
            if (treeListDepartment.Selection.Count != 0)
            {
                foreach (TreeListNode item in treeListDepartment.Selection)
                    item.Selected = false;
            }
            loadData();
        }

        /// <summary>
        /// Each picked row of the right grid is looked up as an employee of the current company. A
        /// found employee is removed through EmployeesService. An old movement and an integration
        /// entry are then written for it with the current time, direction 0, the configured reader
        /// source type and -1 for the four trailing arguments.
        /// </summary>
        private void simpleButtonDelEmployee_Click(object sender, EventArgs e)
        {
            int[] arr = gridViewTo.GetSelectedRows();
            if (arr.Length == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.MustSelectItem, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var trueEmployees = new List<EmployeeDto>();
            var falseEmployees = new List<EmployeeDto>();

            foreach (int i in arr)
            {
                DataRow dr = gridViewTo.GetDataRow(i);
                DataRow drEntry = dr;

                EmployeeDto employee = null;
                // The lookup is skipped, leaving employee null, when there is no current company,
                // its key is empty, or the row is null.
                if (main.currentCompanyTrack != null && main.currentCompanyTrack.Key != Guid.Empty && dr != null)
                    global::track.DataAccessShared.Services.EmployeesService.GetEmployeeById(main.currentCompanyTrack.Key, Guid.Parse(drEntry["IdEmployee"].ToString()), out employee);
                if (employee != null)
                {
                    trueEmployees.Add(employee);

                    var device = main.IntegrationCompanyTrackConfig.ReaderSourceType;
                    var employeeId = employee.IdEmployee;
                    // The external id passed on is the employee's own Guid.
                    var employeeExternalId = employeeId;
                    // The time is formatted to whole seconds and parsed back below, which drops
                    // the fraction of a second.
                    var strMovementDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    var directionPassToUserIntegration = 0;

                    EmployeeDto emp = new EmployeeDto();

                    emp.IdCompany = main.currentCompanyTrack.Key;
                    global::track.DataAccessShared.Services.EmployeesService.RemoveEmployeeAsync(employee.IdEmployee);
                    global::track.DataAccessShared.Services.CompaniesService.AddOldMovement(employee.IdEmployee, employeeExternalId, emp.IdCompany);
                    global::track.DataAccessShared.Services.IntegrationService.InsertIntegrationEntryForOldMovement(employee.IdEmployee, employeeExternalId, Convert.ToDateTime(strMovementDateTime), directionPassToUserIntegration, device, -1, -1, -1, -1);
                }
                else
                    falseEmployees.Add(employee);
            }

            // If any picked employee was not found, only the permissions warning is shown. The
            // employees that were found have already been processed, and the grids are not
            // refreshed.
            if (falseEmployees != null && falseEmployees.Count > 0)
            {
                XtraMessageBox.Show(LanguageResource.NoWritePermissions, LanguageResource.Warning);
                return;
            }
            else if (trueEmployees != null && trueEmployees.Count > 0)
            {
                // Under the new sync system, a DELETE_ONE_EMPLOYEE task for the clock devices is
                // queued with the found employees and 20000, 0 and null as its other arguments.
                // Otherwise only a message is shown.
                if (global::track.DataAccessShared.Services.CronJobServices.IsNewSyncSystem(main.currentCompanyTrack.Key))
                {
                    global::track.application.Services.CronJobServices.AddSupervisorMessageTaskForClockDevices(main.currentCompanyTrack.Key, SupportedDeviceConfigOptions.DELETE_ONE_EMPLOYEE, 20000, 0, null, trueEmployees);
                    XtraMessageBox.Show(LanguageResource.MarksWillBeEliminatedMessage, LanguageResource.Information);
                }
                else
                    XtraMessageBox.Show(LanguageResource.AssiduousWillBeEliminatedMessage, LanguageResource.Information);
            }
            gridViewFrom.RefreshData();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// A click on the left grid runs loadNodes from the first root node and refreshes both
        /// views.
        /// </summary>
        private void gridControlFrom_Click(object sender, EventArgs e)
        {
            loadNodes(treeListDepartment.Nodes[0]);
            gridViewFrom.RefreshData();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// Disposes the component container before handing over to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlMain;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridControlFrom;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFrom;
        private DevExpress.XtraGrid.GridControl gridControlTo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupFrom;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupTo;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExit;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSync;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemoveAll;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFromIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFromNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFromName;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEditDepartment;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlDepartments;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraTreeList.TreeList treeListDepartment;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFromId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
    }
}
