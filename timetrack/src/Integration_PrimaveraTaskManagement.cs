/*
 * Lets the user pick departments and employees in a popup tree, load their Primavera map schedules
 * for a date range into a grid, and then either export that grid to Excel or write it to a file in
 * a chosen folder. Closing the popup, or pressing the search button, first collects the checked
 * department IDs into _selectedDepartments. It then builds _selectedEmployees from the checked
 * employee nodes plus every employee the connector returns for those departments.
 * GetPrimaveraMapSchedulesList rebuilds that employee list, queries the connector with it and the
 * two dates, and binds the returned array as the grid's data source. CreateFile and
 * ExportToExcelFile both read that array back from the grid, so a search must run before either of
 * them has rows to write.
 */
using DevExpress.XtraEditors;
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using track.resources;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.LookAndFeel;
using System.Linq;

using Newtonsoft.Json;
using track.domain.Entities;
using System.Xml.Linq;
using track.domain.Enums;
using track.infrastructure.integration;


namespace time.track
{
    [ToolboxItem(false)]
    public partial class Integration_PrimaveraTaskManagement : XtraUserControl
    {
        #region Private Fields

        /// <summary>
        /// Department IDs, as strings, of the checked department nodes. GetCheckedValues appends to
        /// whatever list this field holds, so callers assign a new list before each collection.
        /// </summary>
        private ArrayList _selectedDepartments;
        /// <summary>
        /// Employee IDs as strings. LoadEmployees appends to this list directly, and callers then
        /// replace it with the de-duplicated list that LoadCheckedEmployees returns, which also
        /// holds department members.
        /// </summary>
        private ArrayList _selectedEmployees;
        private readonly DataTable _dtResult;
        /// <summary>
        /// Set while a schedule query runs, so a second call made in the meantime does nothing. The
        /// finally block in GetPrimaveraMapSchedulesList clears it even when the query throws.
        /// </summary>
        private bool _isAction = false;
        /// <summary>
        /// Owner form. Its iniFile supplies the saved integration path and receives the folder path
        /// once GetFolderPath has checked it.
        /// </summary>
        private readonly FormMain main = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl groupControlMain;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.TextEdit textEditFilePath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton simpleButtonGetFileMonthSchedules;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCreateFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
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
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMovType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTaskManagementCode;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        #endregion Private Fields

        #region Public Constructors

        public Integration_PrimaveraTaskManagement(FormMain main)
        {
            this.main = main;
            InitializeComponent();
            InitializeLanguageResource();

            // Puts the initial keyboard focus on the department and employee picker.
            popupContainerEdit2.Focus();
        }

        #endregion Public Constructors

        #region Public Methods

        public void SetFormReference(ImportExport frm)
        {
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Assigns the group title, layout labels, export button text and grid column captions from
        /// the Language resources, so running it again applies whatever strings Language returns at
        /// that moment.
        /// </summary>
        public void InitializeLanguageResource()
        {

            groupControlMain.Text = global::track.resources.Language.mnuPrimaveraTaskManagmnet;
            layoutControlItem1.Text = Language.cmnDepartmentAD;
            layoutControlItem2.Text = Language.cmnStartDate;
            layoutControlItem9.Text = Language.cmnStopDate;
            layoutControlItem4.Text = Language.cmnSearchNow;
            simpleButton1.Text = Language.cmnExportToExcel;
            layoutControlItem3.Text = Language.cmnIntegration;
            gridColumnNumber.Caption = Language.cmnNumber;
            gridColumnDate.Caption = Language.cmnDate;
            gridColumnMovType.Caption = Language.mnuShifts;
            gridColumnTaskManagementCode.Caption = Language.cmnTaskManagement;
        }

        /// <summary>
        /// Writes the grid's schedules to a file in a folder. The folder comes from the text box
        /// when it names an existing directory, and from the folder dialog otherwise. Cancelling
        /// the dialog, or choosing nothing, ends the method without writing.
        /// </summary>
        private void CreateFile()
        {
            var folderPath = GetFolderPath();

            // An empty grid stops here with a message, before any folder prompt, so the dialog is
            // never shown when there is nothing to write. The focused row handle is set to 0
            // before the message.
            if (gridView1.RowCount <= 0)
            {
                gridView1.FocusedRowHandle = 0;
                XtraMessageBox.Show(global::track.presentation.SmartLocalizer.GetString(Language.msgYouNeedToSelectOneEmployeeAtLeast, Language.cmnCaption), global::track.resources.Language.cmnCaption);
                return;
            }

            if (string.IsNullOrEmpty(folderPath))
            {
                // A folder picked in the dialog is used for this call only. Unlike a typed path,
                // it is not written to the ini settings here.
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Get the selected folder path
                    folderPath = folderBrowserDialog1.SelectedPath;
                }

                if (string.IsNullOrEmpty(folderPath))
                {
                    return;
                }
            }

            ExportExcelFactory factory = new ExportExcelFactory();
            // DataSource is set only by GetPrimaveraMapSchedulesList, which assigns a
            // PrimaveraMapSchedulesDto array, so the cast matches what the grid holds once the row
            // check above has passed.
            factory.CreatePrimaveraMapSchedulesList((PrimaveraMapSchedulesDto[])gridControl1.DataSource, folderPath);
        }

        /// <summary>
        /// Get the folderpath from the selected textedit
        /// </summary>
        /// <returns></returns>
        private string GetFolderPath()
        {
            // Blank or whitespace-only text, or text that is not an existing directory, yields
            // null. A valid path is also saved as FolderPathIntegration in the ini file as part of
            // the check, so every successful call stores it.
            var folderPath = textEditFilePath.Text;
            if (!string.IsNullOrWhiteSpace(folderPath))
            {
                if (Directory.Exists(folderPath))
                {
                    main.iniFile.FolderPathIntegration = folderPath;
                    return folderPath;
                }
            }

            return null;
        }

        /// <summary>
        /// Queries the schedules for the current selection and date range and binds them to the
        /// grid. Permission is checked on every call, and without it the user is told and no query
        /// runs. Nothing thrown inside leaves this method.
        /// </summary>
        private void GetPrimaveraMapSchedulesList()
        {
            try
            {
                // A call that arrives while _isAction is still set skips all the work and shows
                // nothing.
                if (!_isAction)
                {
                    if (Integration.CheckPermition() == false)
                    {
                        XtraMessageBox.Show(global::track.presentation.SmartLocalizer.GetString(Language.msgItDoesntHavePermissionToSyncData, Language.cmnCaption), global::track.resources.Language.cmnCaption);
                        _isAction = false;
                        return;
                    }

                    _isAction = true;

                    // Any exception from loading or querying is passed to the outer handler,
                    // which shows the error message.
                    try
                    {
                        // Rebuilt from checked employees plus the members of the departments
                        // that GetSelectedEmployees collected just before.
                        _selectedEmployees = new ArrayList();
                        TreeListNodes nodes = treeList1.Nodes;
                        _selectedEmployees = LoadCheckedEmployees(nodes);
                        var employeesIDs = _selectedEmployees.ToArray();
                        // Employee IDs are sent as an object array of strings, with the date range
                        // taken straight from the two DateEdit values. The returned array replaces
                        // any earlier result in a single assignment.
                        PrimaveraMapSchedulesDto[] items = EmployeesConnector.Queries.PrimaveraGetMapScheduleList(employeesIDs, dateEditStart.DateTime, dateEditStop.DateTime);
                        gridControl1.DataSource = items;
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        _isAction = false;
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(Language.msgErro + "\n\n" + ex.Message, Language.cmnCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Set the File Path to FileTextEdit
        /// </summary>
        private void GetSavedFilePath()
        {
            // Shows the saved path only when it names an existing file. Otherwise the text box
            // keeps its current text.
            var filepath = main.iniFile.FilePathIntegrationPrimaveraTaskManagement;
            if (!string.IsNullOrWhiteSpace(filepath) && File.Exists(filepath))
            {
                textEditFilePath.Text = filepath;
            }
        }

        /// <summary>
        /// Refreshes both selection lists from the tree. Departments must be collected first,
        /// because LoadCheckedEmployees reads _selectedDepartments to fetch their members.
        /// </summary>
        private void GetSelectedEmployees()
        {
            _selectedDepartments = new ArrayList();
            TreeListNodes nodes = treeList1.Nodes;
            _selectedDepartments = GetCheckedValues(nodes);

            _selectedEmployees = new ArrayList();
            _selectedEmployees = LoadCheckedEmployees(nodes);
        }

        /// <summary>
        /// Walks the tree depth first, visiting a node's children before the node itself, and
        /// appends the ID of each checked node whose Type is Department. The recursive calls share
        /// _selectedDepartments, so their return values are not needed, and the caller must set
        /// that field to a list first. Unchecked or indeterminate nodes add nothing themselves, but
        /// their checked descendants still do.
        /// </summary>
        private ArrayList GetCheckedValues(TreeListNodes node)
        {
            foreach (TreeListNode n in node)
            {
                if (n.HasChildren)
                {
                    GetCheckedValues(n.Nodes);
                }

                switch (n.CheckState)
                {
                    case CheckState.Checked:
                        {
                            if (n.GetValue("Type").Equals("Department"))
                            {
                                _selectedDepartments.Add(n.GetValue("ID").ToString());
                            }

                            break;
                        }
                    default:
                        break;
                }
            }
            return _selectedDepartments;
        }

        /// <summary>
        /// Uses the same children-first traversal as GetCheckedValues, but appends the IDs of
        /// checked nodes whose Type is Employee to _selectedEmployees. That list must already
        /// exist, and nothing is cleared here.
        /// </summary>
        private void LoadEmployees(TreeListNodes node)
        {
            foreach (TreeListNode n in node)
            {
                if (n.HasChildren)
                {
                    LoadEmployees(n.Nodes);
                }

                if (n.CheckState == CheckState.Checked)
                {
                    if (n.GetValue("Type").Equals("Employee"))
                    {
                        _selectedEmployees.Add(n.GetValue("ID").ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the checked employees plus all employees of the collected departments, each ID
        /// once and as a string. Example: checked employees 3 and 5 and a department whose members
        /// are 5 and 7 give 3, 5, 7. _selectedDepartments must be filled before the call, because
        /// its array is sent to the connector.
        /// </summary>
        private ArrayList LoadCheckedEmployees(TreeListNodes node)
        {
            var employeeList = new ArrayList();
            LoadEmployees(node);
            foreach (var employee in _selectedEmployees)
            {
                // Contains compares the string forms, so an ID is kept only once, in the position
                // where it first appeared.
                if (!employeeList.Contains(employee.ToString()))
                {
                    employeeList.Add(employee.ToString());
                }
            }

            var deptEmployees = EmployeesConnector.Queries.PayrollGetEmployeeIdsByDepartmentIds(_selectedDepartments.ToArray());

            //excluding dept with no employee with checkbox unchecked
            //or including all in the department to use in checking with dates
            foreach (var emp in deptEmployees)
            {
                if (!employeeList.Contains(emp.ToString()))
                {
                    employeeList.Add(emp.ToString());
                }
            }

            return employeeList;
        }

        /// <summary>
        /// Sets the state image index of a parent node that is not fully checked: 0 when it is
        /// unchecked, 1 for any other state. Checked parents and leaf nodes keep their index.
        /// </summary>
        private void ReDrawNode(TreeListNode n)
        {
            if (n.HasChildren && n.CheckState != CheckState.Checked)
                n.StateImageIndex = n.CheckState == CheckState.Unchecked ? 0 : 1;
        }
        #endregion Private Methods

        #region Event Handlers

        private void popupContainerEdit2_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // Keeps both selection lists in step with the tree each time the picker closes.
            GetSelectedEmployees();
        }

        private void simpleButton1_Click(object sender, EventArgs e) => ExportToExcelFile();

        private void simpleButtonCreateFile_Click(object sender, EventArgs e)
        {
            CreateFile();
        }

        private void simpleButtonGetFileMonthSchedules_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty tree ends the click without a message. Otherwise the selection is
                // collected before the query, because the query step rebuilds the employees from
                // _selectedDepartments.
                if (treeList1.AllNodesCount <= 0) return;
                GetSelectedEmployees();
                GetPrimaveraMapSchedulesList();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(Language.msgErro + "\n\n" + ex.Message, Language.cmnCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            // Leaf nodes always get node image 6. A parent gets image 2 only when its state image
            // index is 1, and other parents keep their default image.
            if (!e.Node.HasChildren) e.NodeImageIndex = 6;
            else { if (e.Node.StateImageIndex == 1) e.NodeImageIndex = 2; }
        }

        private void treeList1_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on a node's state image closes the popup, which raises Closed and collects
            // the selection again.
            TreeListHitInfo hInfo = treeList1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (hInfo.HitInfoType == HitInfoType.StateImage)
                popupContainerEdit2.ClosePopup();
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the popup and is marked handled, so the key is not processed further.
            if (e.KeyCode == Keys.Escape)
            {
                popupContainerEdit2.ClosePopup();
                e.Handled = true;
            }
        }

        private void Integration_Primavera_Load(object sender, System.EventArgs e)
        {
            // On load, the text box is filled in from the saved Primavera task-management path.
            GetSavedFilePath();
        }

        /// <summary>
        /// Exports the grid rows to Excel, passing Primavera as the first argument. Rows are filled
        /// by position, so the order of the four column Add calls must match the order of the
        /// values in each Rows.Add.
        /// </summary>
        private void ExportToExcelFile()
        {
            DataTable dataTable = new DataTable();

            // Only the number column is typed. The other three use the DataTable default column
            // type of string, so each value is stored in its string form.
            dataTable.Columns.Add(Language.cmnNumber, typeof(int));
              dataTable.Columns.Add(Language.cmnDate);
            dataTable.Columns.Add(Language.mnuShifts);
            dataTable.Columns.Add(Language.cmnTaskManagement);
            // DataSource is null until a search has filled the grid; no rows are added then.
            foreach (PrimaveraMapSchedulesDto dto in (PrimaveraMapSchedulesDto[])gridControl1.DataSource ?? new PrimaveraMapSchedulesDto[0])
            {
                dataTable.Rows.Add(dto.Number,dto.Date, dto.MovType,dto.TaskManagementCode);
            }

            ExportExcelFactory fac = new ExportExcelFactory();
            fac.Create("Primavera",dataTable, true);
        }

        /// <summary>
        /// Disposes the designer components container, then the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Event Handlers
    }
}
