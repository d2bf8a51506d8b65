/*
 * Lets the user tick departments and employees in a popup tree, load their access movements for a
 * date range into a grid, and write them to a folder through the SAP helper. Clicking a check box
 * or pressing Space on the focused node toggles ids in two shared selection lists. Closing the
 * popup turns those lists into summary text and runs the search at once. The search replaces the
 * shared result table, and the export button later hands that same table to SAP.ExportMovements
 * together with the chosen folder and file name. SetPatternFormReference has to be called before
 * InitializeLanguageResource, because the latter writes captions into the parent Integration_SAP
 * control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using time.track.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using track.application.Logic.ImportExport;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class SAPDralariaExportMovements : XtraUserControl
    {
        /// <summary>
        /// Parent control set by SetPatternFormReference. InitializeLanguageResource dereferences
        /// it, so that method throws NullReferenceException until the setter has run.
        /// </summary>
        private Integration_SAP patternForm;

        //Reference to parent class, so child class can call methods from parent class

        private ArrayList selectedDepartments = new ArrayList();
        /// <summary>
        /// Employee ids toggled by BuildSelectedList. It is passed as it is to LoadMovements
        /// together with selectedDepartments. Neither LoadData nor a search clears either list, so
        /// a selection carries over from one search to the next.
        /// </summary>
        private ArrayList selectedEmployees = new ArrayList();

        /// <summary>
        /// Holds the table from the latest search. The export sends this exact instance and then
        /// deletes its failed rows, so a second export without a new search works on the rows that
        /// remain.
        /// </summary>
        DataTable result = new DataTable();

        /// <summary>
        /// Created once in the constructor and disposed in Dispose. The export handler reads its
        /// ErrorMessage and Issues right after ExportMovements returns.
        /// </summary>
        private readonly SAP sap;
        /// <summary>
        /// Host form. It supplies Settings for the reader id and the display formats, and the
        /// Movements button and closeDefaultPanel used when the panel is closed.
        /// </summary>
        private readonly FormMain main;

        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleButton simpleButtonExport;
        private GridControl gridControl1;
        private GridView gridView1;
        private LayoutControlItem layoutControlItem1;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem2;
        private SimpleButton simpleButtonClose;
        private LayoutControlItem layoutControlItem4;
        private SimpleButton simpleButtonRefresh;
        private DateEdit dateEditStop;
        private DateEdit dateEditStart;
        private PopupContainerEdit popupContainerEdit1;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private PopupContainerControl popupContainerControl1;
        private TreeList treeList1;
        private TreeListColumn treeListColumnId;
        private TreeListColumn treeListColumnType;
        private TreeListColumn treeListColumnName;
        private TreeListColumn treeListColumnNumber;
        private ImageCollection imageCollection1;
        private GridColumn gridColumnNumber;
        private GridColumn gridColumnName;
        private GridColumn gridColumnDate;
        private GridColumn gridColumnMov1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private TextEdit textEditFilePath;
        private LayoutControlItem layoutControlItem9;
        private SimpleButton simpleButtonChooseLocation;
        private LayoutControlItem layoutControlItem10;
        private FolderBrowserDialog folderBrowserDialog1;
        private GridColumn gridColumnMov2;
        private GridColumn gridColumnMov3;
        private GridColumn gridColumnMov4;
        private TextEdit textEditfileName;
        private LayoutControlItem layoutControlItem3;
        private GridColumn gridColumnstate;
        private GridColumn gridColumnabsence;
        private GridColumn gridColumnaccessPlace;

        /// <summary>
        /// The SAP helper is created right after InitializeComponent because LoadReader needs it.
        /// The reader id stored under integration_sap/reader is loaded only when the setting is
        /// non-empty. A non-numeric value makes Convert.ToInt32 throw FormatException, and then the
        /// control is never constructed.
        /// </summary>
        public SAPDralariaExportMovements(FormMain main)
        {
            this.main = main;
            InitializeComponent();
            sap = new SAP();
            gridView1.PopulateColumns();

            // load reader from settings
            var readerId = main.Settings.GetValue("integration_sap", "reader");
            if (!string.IsNullOrEmpty(readerId))
            {
                sap.LoadReader(Convert.ToInt32(readerId));
            }
        }

        public void SetPatternFormReference(Integration_SAP control)
        {
            patternForm = control;
        }

        /// <summary>
        /// The first line writes to the parent's tab, so this only works after
        /// SetPatternFormReference. The Mov3 and Mov4 captions are composed from resources: each is
        /// the first-enter or last-exit caption, then a space, then the company caption.
        /// </summary>
        public void InitializeLanguageResource()
        {
            patternForm.xtraTabMovements.Text = Resources.Movement;

            //Grid Columns
            gridColumnNumber.Caption = Resources.EMPLOYEE_ID;
            gridColumnName.Caption = Resources.Name;
            gridColumnDate.Caption = Resources.Date;
            gridColumnMov1.Caption = Resources.FIRST_ENTER;
            gridColumnMov2.Caption = Resources.LAST_EXIT;
            gridColumnMov3.Caption = Resources.FIRST_ENTER + " " + Resources.Company;
            gridColumnMov4.Caption = Resources.LAST_EXIT + " " + Resources.Company;
            // The second check editor uses the localized INCOMPLETE text as its checked value and
            // also shows that text for null cells. A cell holding exactly that string is therefore
            // displayed as checked.
            repositoryItemCheckEdit2.NullText = Resources.INCOMPLETE;
            repositoryItemCheckEdit2.ValueChecked = Resources.INCOMPLETE;

            //Controls
            layoutControlItem3.Text = Resources.EMPLOYEE;
            layoutControlItem5.Text = Resources.START_DATE + ":";
            layoutControlItem6.Text = Resources.END_DATE + ":";

            layoutControlItem9.Text = Resources.APP_FOLDER;

            //Buttons
            simpleButtonChooseLocation.Text = Resources.CHOOSE_LOCATION;
            patternForm.pageMovements.Text = Resources.INTEGRATION_SAP_MOVEMENTS;
        }

        /// <summary>
        /// Makes the seven displayed columns read-only. Columns[...] returns null for a field the
        /// grid does not have, so these columns must already exist or the first missing one throws
        /// NullReferenceException.
        /// </summary>
        private void InitializeGridView()
        {
            gridView1.Columns["Number"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Number"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Name"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Name"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["AccessDate"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["AccessDate"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Mov1"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Mov1"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Mov2"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Mov2"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Mov3"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Mov3"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Mov4"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Mov4"].OptionsColumn.ReadOnly = true;

            // Removing the handler before adding it leaves exactly one Click subscription however
            // often this method runs, so one Refresh press triggers one search.
            simpleButtonRefresh.Click -= new System.EventHandler(simpleButtonSearch_Click);
            simpleButtonRefresh.Click += new System.EventHandler(simpleButtonSearch_Click);
        }

        #region Treelist

        /// <summary>
        /// Rebinds the tree from sap.LoadEmployeesTreeView and empties the popup text. The data
        /// source is set to null and the nodes are cleared before the load, and any exception is
        /// swallowed, so a failed load leaves the tree empty with no message. The selection lists
        /// are left as they were.
        /// </summary>
        private void LoadData()
        {
            try
            {
                treeList1.DataSource = null;
                treeList1.Nodes.Clear();
                //Get data array of departments and employees
                var data = sap.LoadEmployeesTreeView();

                treeList1.DataSource = data;
                // Field names are assigned after binding so that the four columns map to each
                // record's Name, Number, Id and Type. BuildSelectedList later reads Type and Id
                // through GetValue.
                treeListColumnName.FieldName = "Name";
                treeListColumnNumber.FieldName = "Number";
                treeListColumnId.FieldName = "Id";
                treeListColumnType.FieldName = "Type";

                treeListColumnNumber.Visible = false;

                // Rebuilds the grid columns from the grid's current data source and hides
                // Department. If that source has no Department column, the Visible access throws
                // and the catch below swallows it.
                gridView1.PopulateColumns();
                gridView1.Columns["Department"].Visible = false;

                //Clear popup list
                popupContainerEdit1.EditValue = string.Empty;
            }
            catch { }
        }

        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (e.NodeImageIndex == 0)
                e.NodeImageIndex = 0;
            if (e.NodeImageIndex == 2)
                e.NodeImageIndex = 3;
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a bare Space toggles the node; Shift+Space
            // and Ctrl+Space leave the selection unchanged.
            if (e.KeyData == Keys.Space)
            {
                if (treeList1.FocusedNode != null)
                {
                    BuildSelectedList(treeList1.FocusedNode);
                }
            }
        }

        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeListHitInfo check = this.treeList1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            // The hit test uses the click point, and a node whose check box is clicked is passed
            // on, whether it is being ticked or unticked.
            if (check.Node != null && check.HitInfoType == HitInfoType.Check)
            {
                BuildSelectedList(check.Node);
            }
        }

        //Method to build a list of SELECTED employees and departments
        private void BuildSelectedList(TreeListNode node)
        {
            // Flips the node's id in one list: Type "department" goes to departments and any other
            // type to employees. It then flips every child the same way, depth first. Children are
            // toggled, not set, so an already selected child is dropped when its parent is ticked.
            // Example: with employees {12}, ticking department 3 whose children are 12 and 15 ends
            // with departments {3} and employees {15}.
            String type = null;

            if (node != null)
            {
                // A node whose Type value is null throws NullReferenceException at ToString, and
                // the exception escapes to the calling event handler.
                type = node.GetValue("Type").ToString();
                // A null Id converts to 0 and a non-numeric Id throws. The Contains checks compare
                // boxed ints by value, so each id is held at most once.
                int id = Convert.ToInt32(node.GetValue("Id"));

                if (type == "department")
                {
                    if (!selectedDepartments.Contains(id))
                        selectedDepartments.Add(id);
                    else
                        selectedDepartments.Remove(id);
                }
                else
                {
                    if (!selectedEmployees.Contains(id))
                        selectedEmployees.Add(id);
                    else
                        selectedEmployees.Remove(id);
                }

                if (node.Nodes.Count > 0)
                {
                    foreach (TreeListNode n in node.Nodes)
                    {
                        BuildSelectedList(n);
                    }
                }
            }
        }

        //Method to build the text for the selected employees and departments
        private void BuildSelectedText(string text)
        {
            // Appends ids, not names, to the prefix. Departments {3} with employees {15, 20} give
            // the departments caption and ": 3", a newline, then the employees caption and ": 15;
            // 20". With both lists empty the text is just the prefix, which is empty when called
            // from the popup handler.
            if (selectedDepartments.Count > 0)
            {
                text += Resources.Departments + ": " + String.Join("; ", selectedDepartments.ToArray());
                text += "\n";
            }

            if (selectedEmployees.Count > 0)
            {
                text += Resources.EMPLOYEES + ": " + String.Join("; ", selectedEmployees.ToArray());
            }

            popupContainerEdit1.Text = text;
        }

        //presses ok
        private void popupContainerEdit1_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // Runs when the popup closes. The summary is rebuilt first, then the search runs
            // directly with null arguments, which it never reads. Refresh is enabled so the same
            // selection can be reloaded later.
            BuildSelectedText("");
            simpleButtonSearch_Click(null, null);
            simpleButtonRefresh.Enabled = true;
        }

        #endregion

        #region Search/Export Methods

        private void simpleButtonSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Called with a fixed argument before each load; the two Pelbevo screens pass 7
                // and 5.
                sap.ClearLogTable(2);

                bool export = false;

                result = new System.Data.DataTable();
                result.Columns.Add("Company id", typeof(string));
                result.Columns.Add("Organization unit id", typeof(String));  // SAP
                result.Columns.Add("Number", typeof(String));    // SAP
                result.Columns.Add("Department", typeof(string));
                result.Columns.Add("Name", typeof(String));
                result.Columns.Add("AccessDate", typeof(DateTime));      // SAP
                result.Columns.Add("Mov1", typeof(DateTime));        // SAP
                result.Columns.Add("Type", typeof(string));          // SAP
                result.Columns.Add("Mov2", typeof(DateTime));        // SAP
                result.Columns.Add("Type2", typeof(string));         // SAP
                result.Columns.Add("Mov3", typeof(DateTime));        // SAP
                result.Columns.Add("Type3", typeof(string));         // SAP
                result.Columns.Add("Mov4", typeof(DateTime));        // SAP
                result.Columns.Add("Type4", typeof(string));         // SAP
                result.Columns.Add("Work Schedule", typeof(string));         // SAP
                result.Columns.Add("error_txt", typeof(string));
                result.Columns.Add("workID", typeof(string));
                result.Columns.Add("Hours", typeof(string));
                result.Columns.Add("T1", typeof(string));
                result.Columns.Add("T2", typeof(string));
                result.Columns.Add("T3", typeof(string));
                result.Columns.Add("T4", typeof(string));


                // These guards ensure LoadMovements never gets a null list; when nothing is ticked
                // it receives empty lists.
                if (null == selectedEmployees)
                    selectedEmployees = new ArrayList();

                if (null == selectedDepartments)
                    selectedDepartments = new ArrayList();

                //Get result rows from sap--> sap.LoadMovements is called
                result = sap.LoadMovements(selectedDepartments, selectedEmployees, dateEditStart.DateTime, dateEditStop.DateTime);
                // Binding the returned table replaces the previous grid contents.
                gridControl1.DataSource = result;

                // The display formats are read from the timereport settings on every search, so a
                // changed setting takes effect at the next search.
                gridColumnMov1.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "entrancetimeformat") + " " + main.Settings.GetValue("timereport", "timeformat");
                gridColumnMov1.DisplayFormat.FormatType = FormatType.DateTime;

                gridColumnMov2.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "timeformat") + " " + main.Settings.GetValue("timereport", "entrancetimeformat");
                gridColumnMov2.DisplayFormat.FormatType = FormatType.DateTime;

                gridColumnDate.DisplayFormat.FormatType = FormatType.DateTime;
                gridColumnDate.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "dateformat");

                // Export is allowed only when at least one row has a value in any of Mov1 to Mov4,
                // and the loop stops at the first such row. An empty table, or one where all four
                // movement columns are DBNull in every row, disables the button.
                foreach (DataRow row in result.Rows)
                {
                    if (row["Mov1"] != DBNull.Value || row["Mov2"] != DBNull.Value ||
                        row["Mov3"] != DBNull.Value || row["Mov4"] != DBNull.Value)
                    {
                        export = true;
                        break;
                    }
                }

                if (export == false)
                    simpleButtonExport.Enabled = false;
                else
                    simpleButtonExport.Enabled = true;
            }
            catch (Exception exception)
            {
                // If LoadMovements throws, result still holds the empty table with the columns
                // built above. An export after a failed search therefore sends no rows.
                XtraMessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// A folder path is required; the file name is trimmed, but the folder is used exactly as
        /// typed. Both the success and the failure message append sap.Issues under a header, one
        /// bullet per entry.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textEditFilePath.Text))
            {
                string folderPath = textEditFilePath.Text;
                string filename = textEditfileName.Text.Trim();

                if (sap.ExportMovements(result, folderPath, filename))
                {
                    // After a successful export, rows whose error_txt equals the localized FAILED
                    // text are deleted. ToList takes a snapshot first, so deleting does not
                    // disturb the enumeration. Rows with a null error_txt are kept.
                    string message = Resources.EXPORT_SUCCESSFUL;
                    if (sap.Issues.Count > 0)
                        message += $"\n\n{Resources.THE_FOLLOWING_OCCURRENCES_WERE_EXPORT_DURING_THIS_PROCESS}\n• {string.Join("\n• ", sap.Issues)}";
                    XtraMessageBox.Show(message, Resources.Information);
                }
                else
                {
                    string message = sap.ErrorMessage;
                    if (sap.Issues.Count > 0)
                        message += $"\n\n{Resources.THE_FOLLOWING_OCCURRENCES_WERE_EXPORT_DURING_THIS_PROCESS}\n• {string.Join("\n• ", sap.Issues)}";
                    XtraMessageBox.Show(message, Resources.Error);
                    // Returning here leaves result and the grid unchanged, so the same rows can be
                    // exported again.
                    return;
                }

                //those that are not exporting
                result.AsEnumerable().Where(r => r.Field<String>("error_txt") == Resources.FAILED).ToList().ForEach(r =>
                    r.Delete());

                foreach (DataRowView row in gridView1.DataSource as DataView)
                {
                    gridView1.DeleteRow(gridView1.GetRowHandle(gridView1.LocateByValue("AccessDate", Convert.ToDateTime(row["AccessDate"]))));
                }
            }
            else
                XtraMessageBox.Show(Resources.NO_FILEPATH);
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            // The host's Movements button is unchecked before the host closes this panel.
            main.btnMovements.Checked = false;
            main.closeDefaultPanel(this);
        }

        private void simpleButtonChooseLocation_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = folderBrowserDialog1.ShowDialog();
            // Only an OK result changes the path; cancelling keeps the current text.
            if (dialogResult == DialogResult.OK)
            {
                string path = folderBrowserDialog1.SelectedPath;
                textEditFilePath.Text = path;
            }
        }

        #endregion

        private void textEditFilePath_TextChanged(object sender, EventArgs e)
        {
            // Enables export whenever both the folder and the file name are non-empty, whatever
            // state the last search left the button in. This check runs only when this handler
            // does.
            if (textEditFilePath.Text != "" && textEditfileName.Text != "")
                simpleButtonExport.Enabled = true;
            else
                simpleButtonExport.Enabled = false;
        }

        #region Dispose

        /// <summary>
        /// Disposes the SAP helper and the grid view before the base class disposes the designer
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            sap?.Dispose();
            gridView1?.Dispose();

            Refresh();
            base.Dispose(disposing);
        }

        #endregion
    }
}
