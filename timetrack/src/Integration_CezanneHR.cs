/*
 * Shows HR activity records in a grid, filtered by a date range and by employees picked in a
 * checkable department tree inside a dropdown. The constructor only builds the layout.
 * SetFormReference fills the tree. Clicking a node's state image or pressing Space sends the
 * toggle through CheckNode, which recomputes every department's check state and the dropdown's
 * summary text. Closing the dropdown stores the checked employee ids in _selectedEmployees. The
 * Refresh button then runs LoadGrid, which passes those ids and the two dates to
 * ImportExportManager and binds a projection of the rows to the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using track.resources;
using track.application.ReportViewModel;

namespace time.track
{
    /// <summary>
    /// Panel listing the activity records for the HR service. Unlike the two Gest panels, it does
    /// not limit results to the session's employees and it writes no file here.
    /// </summary>
    [ToolboxItem(false)]
    public class Integration_CezanneHR : DevExpress.XtraEditors.XtraUserControl
    {
        ArrayList _selectedDepartments;
        /// <summary>
        /// This is assigned only when the employee popup closes and is read by LoadGrid. It stays
        /// null until the popup first closes. Nothing here clears it after a query, so every later
        /// refresh reuses the same selection.
        /// </summary>
        ArrayList _selectedEmployees;
        /// <summary>
        /// Declared readonly and never assigned in this class, so it stays null.
        /// </summary>
        readonly System.Data.DataTable _finalresult;
        bool _isAction = false;
        /// <summary>
        /// This holds comma-separated id text that popupContainerEdit2_Closed rebuilds. It starts
        /// empty and keeps its last value when a close finds no checked department.
        /// </summary>
        string listEmployees = "";

        readonly FormMain main;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlMain;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit2;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.DateEdit dateEditStop;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditDuration;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFirstName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLastName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNameType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnActivity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTimeCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeginHour;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndHour;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnComments;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAction;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Only the layout is set up here. The tree and the grid are not filled at construction.
        /// </summary>
        public Integration_CezanneHR(FormMain main)
        {
            this.main = main;
            InitializeComponent();
            InitializeLanguageResource();
            // The layout control is added and docked only after the designer code and captions are
            // set up.
            this.Controls.Add(this.layoutControlMain);
            this.layoutControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            // InitializeComponent suspends layoutControlMain but does not resume it, so this call
            // is what lets the layout arrange its items.
            this.layoutControlMain.ResumeLayout(false);
        }

        /// <summary>
        /// This call fills the department tree. The constructor leaves the tree empty, so the
        /// employee dropdown has nothing to pick until this has run.
        /// </summary>
        public void SetFormReference(ImportExport frm)
        {
            LoadEmployees();
        }

        // INITIALIZE LANGUAGE RESOURCES
        public void InitializeLanguageResource()
        {
            this.gridColumnNumber.Caption = LanguageResource.Number;
            this.gridColumnFirstName.Caption = LanguageResource.FirstName;
            this.gridColumnLastName.Caption = LanguageResource.LastName;
            this.gridColumnNameType.Caption = LanguageResource.Type;
            this.gridColumnDate.Caption = LanguageResource.Date;
            this.gridColumnCode.Caption = LanguageResource.Code;
            this.gridColumnActivity.Caption = LanguageResource.Activity;
            this.gridColumnTimeCode.Caption = LanguageResource.Timecode;
            this.gridColumnBeginHour.Caption = LanguageResource.StartingHour;
            this.gridColumnEndHour.Caption = LanguageResource.EndingHour;
            this.gridColumnComments.Caption = LanguageResource.Comments;
            this.gridColumnAction.Caption = LanguageResource.Action;

            //GroupControl
            groupControlMain.Text = LanguageResource.Filters;
            // Items 2 and 9 label the start and end date editors, and item 7 labels the employee
            // dropdown.
            layoutControlItem2.Text = LanguageResource.InitialDate;
            layoutControlItem9.Text = LanguageResource.EndDate;
            layoutControlItem7.Text = LanguageResource.Employees;
            treeListColumnName.Caption = LanguageResource.Entity;

            //Buttons
            simpleButton1.Text = LanguageResource.Refresh;
            simpleButtonExport.Text = LanguageResource.Export;
        }

        #region LoadEmployees
        // LOAD EMPLOYEES, GROUP BY THEIR DEPARTMENT
        private void LoadEmployees()
        {
            // ClearNodes drops every node and its check state, so calling LoadEmployees again
            // starts the selection from scratch.
            treeList1.ClearNodes();
            // When the session has users, departments are limited to idsDepartments and employees
            // to idsEmployees; otherwise everything is listed. A department is added even when
            // none of its employees remain.
            var department = UserSession.idsUsers.Count > 0 ? new DepartmentAggregateManager().GetDepartmentsAndEmployeesOvtMap().Where(x => UserSession.idsDepartments.Contains(x.Id)).ToList() : new DepartmentAggregateManager().GetDepartmentsAndEmployeesOvtMap();

            foreach (var d in department)
            {
                // The object array feeds the check column, the shown text and the number. The
                // NodeData record carries the Id and the Type string that the other handlers test.
                var departmentNode = treeList1.AppendNode(
                    new object[] { false, d.Name, d.Number },
                    null,
                    new NodeData
                    {
                        Id = d.Id,
                        Name = d.Name,
                        Number = d.Number,
                        Type = "department"
                    });


                // The same idsUsers test decides whether employees are filtered. For example, a
                // department of 5 employees where 2 are session ids gets 2 child nodes when users
                // exist, and all 5 when none do.
                var employeeOnDepartment = UserSession.idsUsers.Count > 0 ? d.Employees.Where(x => UserSession.idsEmployees.Contains(x.Id)).ToList() : d.Employees;

                foreach (var em in employeeOnDepartment)
                {
                    // Employee nodes show the name and working id joined by " - ", and the
                    // NodeData keeps the working id as text in Number.
                    treeList1.AppendNode(
                        new object[] { false, em.Name + " - " + em.WorkingId, em.WorkingId },
                        departmentNode,
                        new NodeData
                        {
                            Id = em.Id,
                            Name = em.Name,
                            Number = em.WorkingId.ToString(),
                            Type = "employee"
                        });
                }
            }
        }

        private void treeList1_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            var data = e.Node.Tag as NodeData;
            // A node without a NodeData tag keeps its default state image.
            if (data == null) return;
            // Index 0 of imageCollection1 is the department icon and 1 is the employee icon.
            e.NodeImageIndex = data.Type == "department" ? 0 : 1;
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // Space goes through the same CheckNode as a mouse click, so both follow the same
            // department update rules.
            if (e.KeyCode == Keys.Space)
            {
                CheckNode(treeList1.FocusedNode);
            }
        }

        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            // Right and middle clicks never toggle a node.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Hit testing at the mouse point gives both the node under the cursor and which part
            // of it was pressed.
            var info = treeList1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (info.Node == null) return;

            // Only a left click on the state image toggles the check. The node is focused first so
            // that Space then acts on the same node.
            if (info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.StateImage)
            {
                treeList1.FocusedNode = info.Node;
                CheckNode(info.Node);
            }
        }

        /// <summary>
        /// Toggles the node, then rebuilds the summary text and the check state of every
        /// department. hasDepartment looks only at root nodes and hasEmployees only at child nodes.
        /// </summary>
        private void CheckNode(TreeListNode node)
        {
            // A null node, as when nothing is focused, or a node without NodeData leaves the tree
            // and the summary text untouched.
            if (node == null) return;

            var data = node.Tag as NodeData;
            if (data == null) return;

            bool isChecked = !node.Checked;
            node.Checked = isChecked;

            bool hasDepartment = treeList1.Nodes.Any(x => x.Checked);
            // GetNodeList walks the whole tree, so employees under collapsed departments also
            // count.
            bool hasEmployees = treeList1.GetNodeList().Any(x => x.Checked && x.ParentNode != null);

            // The dropdown text summarizes which kinds of node are checked. It shows Person for
            // employees only, Department for departments only, both joined by ", " when mixed, and
            // nothing when no node is checked.
            if (hasDepartment == false && hasEmployees == false)
            {
                popupContainerEdit2.Text = "";
            }
            else
            {
                if (!hasDepartment)
                    popupContainerEdit2.Text = LanguageResource.Person;
                else if (!hasEmployees)
                    popupContainerEdit2.Text = LanguageResource.Department;
                else
                    popupContainerEdit2.Text = LanguageResource.Person + ", " + LanguageResource.Department;
            }




            // Only root nodes are departments, because LoadEmployees appends employees exactly one
            // level down.
            var departments = treeList1.GetNodeList().Where(x => x.ParentNode == null);
            foreach (var dep in departments)
            {
                // With nothing checked at all, department states are left as they are.
                if (hasDepartment == false && hasEmployees == false)
                {
                    continue;
                }
                if (!hasDepartment)
                {
                    // Employees selected only
                    var empIds = GetAllCheckedEmployeeIds(dep);
                    if (empIds.Count == 0)
                    {
                        // A department with no children is shown indeterminate rather than
                        // unchecked. One with children but none checked is cleared.
                        if (dep.HasChildren == false)
                        {
                            dep.CheckState = CheckState.Indeterminate;
                        }
                        else
                            dep.CheckState = CheckState.Unchecked;
                    }
                    else
                    {
                        // Every checked child is counted here, so for example 3 of 5 checked gives
                        // Indeterminate and 5 of 5 gives Checked.
                        int maxempscount = dep.Nodes.Count;
                        int empscount = empIds.Count;
                        if (empscount == maxempscount)
                        {
                            // ALL SELECTED
                            dep.CheckState = CheckState.Checked;

                        }
                        else
                        {
                            // SOME OF THE EMPLOYEES SELECTED
                            dep.CheckState = CheckState.Indeterminate;
                        }
                    }
                }
                else if (!hasEmployees)
                {
                    // SELECTED DEPARTMENT
                    if (dep == node) dep.Checked = isChecked;
                }
                else
                {
                    // SELECTED EMPLOYEES AND DEPARTMENTS
                    var empIds = GetAllCheckedEmployeeIds(dep);
                    // Checking a department while employees are checked selects every node in the
                    // tree and expands that department.
                    if (node.Checked == true && node.ParentNode == null)
                    {
                        // The test depends on node, not dep, so this branch runs for every
                        // department in the loop. CheckAll therefore repeats for each one, and
                        // every department ends up expanded.
                        treeList1.CheckAll();
                        dep.ExpandAll();
                    }
                    else
                    {
                        // A department is cleared only when it has no checked employee children.
                        // Partial states are left as they are.
                        if (empIds.Count == 0)
                        {
                            dep.CheckState = CheckState.Unchecked;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the ids of the checked employee children of parentNode. The caller must pass a
        /// non-null node. Unlike the Gest panels, this leaves _selectedEmployees untouched.
        /// </summary>
        private List<Guid> GetAllCheckedEmployeeIds(TreeListNode parentNode)
        {
            var ids = new List<Guid>();
            // Only direct children are scanned, which matches the two-level tree built by
            // LoadEmployees.
            var listEmployees = parentNode.Nodes.Where(x => x.Checked == true).ToList();

            foreach (var node in listEmployees)
            {
                var data = node.Tag as NodeData;
                // The Type test keeps any non-employee node out of the result. Every child that
                // LoadEmployees creates is tagged "employee".
                if (data.Type != null && data.Type == "employee")
                {
                    ids.Add(data.Id);
                }
            }
            // An empty list tells CheckNode that the department has no checked employee.
            return ids;
        }
        #endregion LoadEmployees

        #region Export
        /// <summary>
        /// LoadGrid queries the records for the current dates and _selectedEmployees and binds them
        /// to the grid. A reversed range shows a message and leaves the grid unchanged.
        /// </summary>
        private void LoadGrid()
        {
            // Either branch of the test returns DateTime, so the value does not depend on whether
            // the editor text is empty.
            DateTime startDate = dateEditStart.Text == "" ? dateEditStart.DateTime : dateEditStart.DateTime;
            DateTime endDate = dateEditStop.Text == "" ? dateEditStop.DateTime : dateEditStop.DateTime;

            // Equal dates pass this test, so a single day is a valid range.
            if (startDate > endDate)
            {
                XtraMessageBox.Show(LanguageResource.date_verification, LanguageResource.Message_Confirmation, MessageBoxButtons.OK);
                return;
            }

            // The anonymous field names must match the grid columns' FieldName values, or those
            // columns stay empty.
            var result = new ImportExportManager().ReportDynamicExport(_selectedEmployees, startDate, endDate, "");

            // The projection is lazy, so its rows are built when the grid reads the data source.
            // Date stays a DateTime here, while the Gest panels format it as a short date string.
            gridControl1.DataSource = result.Select(x => new
            {
                x.EmployeeNumber,
                x.EmployeeName,
                x.TypeFrequency,
                x.Date,
                x.BeginHour,
                x.EndHour,
                x.JustificationName,
                x.CodeAccess,
                x.TimeCode,
                x.Comments,
                x.Action
            });
        }
        #endregion Export
        #region Form Events
        /// <summary>
        /// Selects the checked employees of every department, partly checked ones included. Builds
        /// listEmployees from the first checked department's id, followed by every checked
        /// employee id in the tree, comma-separated. A department D with employees A and B checked
        /// gives "D,A,B". With no checked department the previous listEmployees is kept.
        /// </summary>
        private void popupContainerEdit2_Closed(object sender, ClosedEventArgs e)
        {
            // The list is rebuilt on every close. Unchecking all employees and then closing the
            // popup therefore leaves an empty list, not the previous selection.
            _selectedEmployees = new ArrayList(treeList1.Nodes.SelectMany(x => GetAllCheckedEmployeeIds(x)).ToList());
            // Any looks only at root nodes. If only employees are checked, listEmployees is not
            // rebuilt and keeps its old text.
            if (treeList1.Nodes.Any(x => x.Checked == true))
            {
                // This is never null, because the Any check above found a checked root node.
                var root = treeList1.GetNodeList().FirstOrDefault(x => x.Checked == true && x.ParentNode == null);
                var data = root.Tag as NodeData;
                // LoadEmployees tags every root node "department", so this test passes for any
                // checked root.
                if (data.Type == "department")
                {
                    listEmployees = data.Id.ToString();

                    // Checked employees are gathered from every department, not just the first.
                    // For example, with D1 and D2 checked and employees A, B under D1 and C under
                    // D2, the text becomes "D1,A,B,C".
                    var nodes = treeList1.GetNodeList()
                        .Where(x => x.Checked == true && x.ParentNode != null)
                        .ToList();

                    foreach (var node in nodes)
                    {
                        var dataEmployee = node.Tag as NodeData;
                        listEmployees += (",") + dataEmployee.Id.ToString();
                    }
                }
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Refresh is the only place LoadGrid is called. Neither construction nor closing the
            // popup fills the grid.
            LoadGrid();
        }
        #endregion Form Events

        protected override void Dispose(bool disposing)
        {
            // imageCollection1 was created inside components, so disposing components also
            // releases the tree's state images.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method wires the popup tree into the dropdown and hooks the tree's check, key and
        /// mouse handlers, the popup Closed event and the Refresh click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControlMain = new DevExpress.XtraEditors.GroupControl();
            this.layoutControlMain = new DevExpress.XtraLayout.LayoutControl();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFirstName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLastName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNameType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnActivity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTimeCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBeginHour = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndHour = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAction = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditDuration = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.popupContainerEdit2 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStop = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.layoutControlMain.SuspendLayout();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControlMain
            // 
            this.groupControlMain.Name = "groupControlMain";
            // 
            // layoutControlMain
            // 
            this.layoutControlMain.Controls.Add(this.groupControlMain);
            this.layoutControlMain.Controls.Add(this.popupContainerControl1);
            this.layoutControlMain.Controls.Add(this.simpleButton1);
            this.layoutControlMain.Controls.Add(this.simpleButtonExport);
            this.layoutControlMain.Controls.Add(this.gridControl1);
            this.layoutControlMain.Controls.Add(this.popupContainerEdit2);
            this.layoutControlMain.Controls.Add(this.dateEditStart);
            this.layoutControlMain.Controls.Add(this.dateEditStop);
            this.layoutControlMain.Name = "layoutControlMain";
            this.layoutControlMain.Root = this.layoutControlGroup1;
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerControl1.Name = "popupContainerControl1";
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnType,
            this.treeListColumnName,
            this.treeListColumnNumber,
            this.treeListColumnId});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsView.ShowCheckBoxes = true;
            this.treeList1.StateImageList = this.imageCollection1;
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
            // 
            // treeListColumnId
            // 
            this.treeListColumnId.FieldName = "Id";
            this.treeListColumnId.Name = "treeListColumnId";
            // 
            // treeListColumnType
            // 
            this.treeListColumnType.FieldName = "Type";
            this.treeListColumnType.Name = "treeListColumnType";
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // treeListColumnNumber
            // 
            this.treeListColumnNumber.FieldName = "Number";
            this.treeListColumnNumber.Name = "treeListColumnNumber";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // simpleButtonExport
            // 
            this.simpleButtonExport.Name = "simpleButtonExport";
            // 
            // gridControl1
            // 
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEditDuration,
            this.repositoryItemTextEdit1});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNumber,
            this.gridColumnFirstName,
            this.gridColumnLastName,
            this.gridColumnNameType,
            this.gridColumnDate,
            this.gridColumnCode,
            this.gridColumnActivity,
            this.gridColumnTimeCode,
            this.gridColumnBeginHour,
            this.gridColumnEndHour,
            this.gridColumnComments,
            this.gridColumnAction});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridColumnNumber
            // 
            this.gridColumnNumber.FieldName = "EmployeeNumber";
            this.gridColumnNumber.Name = "gridColumnNumber";
            this.gridColumnNumber.Visible = true;
            this.gridColumnNumber.VisibleIndex = 0;
            // 
            // gridColumnFirstName
            // 
            this.gridColumnFirstName.FieldName = "EmployeeName";
            this.gridColumnFirstName.Name = "gridColumnFirstName";
            this.gridColumnFirstName.Visible = true;
            this.gridColumnFirstName.VisibleIndex = 1;
            // 
            // gridColumnLastName
            // 
            this.gridColumnLastName.FieldName = "LastName";
            this.gridColumnLastName.Name = "gridColumnLastName";
            this.gridColumnLastName.Visible = true;
            this.gridColumnLastName.VisibleIndex = 2;
            // 
            // gridColumnNameType
            // 
            this.gridColumnNameType.FieldName = "TypeFrequency";
            this.gridColumnNameType.Name = "gridColumnNameType";
            this.gridColumnNameType.Visible = true;
            this.gridColumnNameType.VisibleIndex = 3;
            // 
            // gridColumnDate
            // 
            this.gridColumnDate.FieldName = "Date";
            this.gridColumnDate.Name = "gridColumnDate";
            this.gridColumnDate.Visible = true;
            this.gridColumnDate.VisibleIndex = 4;
            // 
            // gridColumnCode
            // 
            this.gridColumnCode.FieldName = "CodeAccess";
            this.gridColumnCode.Name = "gridColumnCode";
            this.gridColumnCode.Visible = true;
            this.gridColumnCode.VisibleIndex = 5;
            // 
            // gridColumnActivity
            // 
            this.gridColumnActivity.FieldName = "JustificationName";
            this.gridColumnActivity.Name = "gridColumnActivity";
            this.gridColumnActivity.Visible = true;
            this.gridColumnActivity.VisibleIndex = 6;
            // 
            // gridColumnTimeCode
            // 
            this.gridColumnTimeCode.FieldName = "TimeCode";
            this.gridColumnTimeCode.Name = "gridColumnTimeCode";
            this.gridColumnTimeCode.Visible = true;
            this.gridColumnTimeCode.VisibleIndex = 7;
            // 
            // gridColumnBeginHour
            // 
            this.gridColumnBeginHour.FieldName = "BeginHour";
            this.gridColumnBeginHour.Name = "gridColumnBeginHour";
            this.gridColumnBeginHour.Visible = true;
            this.gridColumnBeginHour.VisibleIndex = 8;
            // 
            // gridColumnEndHour
            // 
            this.gridColumnEndHour.FieldName = "EndHour";
            this.gridColumnEndHour.Name = "gridColumnEndHour";
            this.gridColumnEndHour.Visible = true;
            this.gridColumnEndHour.VisibleIndex = 9;
            // 
            // gridColumnComments
            // 
            this.gridColumnComments.FieldName = "Comments";
            this.gridColumnComments.Name = "gridColumnComments";
            this.gridColumnComments.Visible = true;
            this.gridColumnComments.VisibleIndex = 10;
            // 
            // gridColumnAction
            // 
            this.gridColumnAction.FieldName = "Action";
            this.gridColumnAction.Name = "gridColumnAction";
            this.gridColumnAction.Visible = true;
            this.gridColumnAction.VisibleIndex = 11;
            // 
            // repositoryItemSpinEditDuration
            // 
            this.repositoryItemSpinEditDuration.Name = "repositoryItemSpinEditDuration";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // popupContainerEdit2
            // 
            this.popupContainerEdit2.Name = "popupContainerEdit2";
            this.popupContainerEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit2.Properties.PopupControl = this.popupContainerControl1;
            this.popupContainerEdit2.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.popupContainerEdit2_Closed);
            // 
            // dateEditStart
            // 
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // dateEditStop
            // 
            this.dateEditStop.Name = "dateEditStop";
            this.dateEditStop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // layout items
            // 
            this.layoutControlItem1.Control = this.groupControlMain;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem2.Control = this.dateEditStart;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem4.Control = this.simpleButton1;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            this.layoutControlItem7.Control = this.popupContainerEdit2;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem8.Control = this.gridControl1;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            this.layoutControlItem9.Control = this.dateEditStop;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem10.Control = this.simpleButtonExport;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.AddItem(this.layoutControlItem1);
            this.layoutControlGroup1.AddItem(this.layoutControlGroup2);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.TextVisible = false;
            this.layoutControlGroup2.AddItem(this.layoutControlItem2);
            this.layoutControlGroup2.AddItem(this.layoutControlItem9, this.layoutControlItem2, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup2.AddItem(this.layoutControlItem7, this.layoutControlItem9, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup2.AddItem(this.emptySpaceItem2, this.layoutControlItem7, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup2.AddItem(this.layoutControlItem4, this.emptySpaceItem2, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup1.AddItem(this.layoutControlItem8);
            this.layoutControlGroup1.AddItem(this.emptySpaceItem1);
            this.layoutControlGroup1.AddItem(this.layoutControlItem10, this.emptySpaceItem1, DevExpress.XtraLayout.Utils.InsertType.Right);
            // 
            // Integration_CezanneHR
            // 
            this.Name = "Integration_CezanneHR";
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
