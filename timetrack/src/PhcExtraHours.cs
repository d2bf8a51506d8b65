/*
 * Shows the PHC extra-hours records for the employees or departments checked in a popup tree over
 * a date range, and lets the user delete selected records or export the list to Excel. Closing the
 * popup, or pressing refresh, rebuilds selectedEmployees from the checked employee nodes, and
 * checked departments are collected only when that list is empty. InitData passes both lists and
 * the two dates to the connector and binds the returned array to the grid. The delete and export
 * handlers then read that array back. The owning Integration_PHC control must be set through
 * SetPatternFormReference before Close is used.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraScheduler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using track.domain.Entities;
using track.infrastructure.integration;
using track.resources;
using Control = System.Windows.Forms.Control;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class PhcExtraHours : XtraUserControl
    {
        /// <summary>
        /// Owning control. The Close button hands focus back to it.
        /// </summary>
        Integration_PHC patternForm;
        // Declare object ArrayLists to store the IDs of the checked employees or departments. 
        private ArrayList selectedDepartments;
        /// <summary>
        /// Rebuilt from scratch by every GetEmployees call, so it is never null once a selection
        /// pass has run.
        /// </summary>
        private ArrayList selectedEmployees;
        private DataTable result = null;
        private readonly FormMain main = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraEditors.DateEdit dateEditStop;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDepartment;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnQuantity;

        // Constructor
        public PhcExtraHours(FormMain main)
        {
            InitializeComponent();
            this.main = main;
            InitializeLanguageResource();
            // Both ends of the range start at the same current date and time until the user
            // changes them.
            dateEditStart.DateTime = DateTime.Now;
            dateEditStop.DateTime = DateTime.Now;
        }

        public void SetPatternFormReference(Integration_PHC control)
        {
            // Stores the owner that simpleButtonClose_Click selects.
            patternForm = control;
        }

        /// <summary>
        /// Assigns the group title, layout labels and grid column captions from the Language
        /// resources.
        /// </summary>
        public void InitializeLanguageResource()
        {
            layoutControlGroup1.Text = Language.cmnExtraHours;
            layoutControlItem1.Text = Language.cmnDepartmentAD;
            layoutControlItem2.Text = Language.cmnStartDate;
            layoutControlItem3.Text = Language.cmnStopDate;
            layoutControlItem4.Text = Language.cmnSearchNow;
            layoutControlItem5.Text = Language.cmnExportToExcel;

            gridColumnNumber.Caption = Language.cmnNumber;
            gridColumnName.Caption = Language.cmnName;
            gridColumnDepartment.Caption = Language.cmnDepartmentAD;
            gridColumnCode.Caption = Language.cmnCode;
            gridColumnDescription.Caption = Language.cmnDescription;
            gridColumnQuantity.Caption = Language.mnuExtraHours;
        }

        private void popupContainerEdit1_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // When no employee is checked, departments are gathered instead. When some are,
            // selectedDepartments keeps whatever value it already had, which is null before any
            // department pass.
            GetEmployees();

            if (selectedEmployees.Count <= 0)
            {
                GetDepartments();
            }
        }

        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            // Runs the same selection step as closing the popup, then the query, so refresh always
            // reads the tree's current state.
            GetEmployees();

            if (selectedEmployees.Count <= 0)
            {
                GetDepartments();
            }

            InitData();
        }

        /// <summary>
        /// Builds selectedEmployees from the tree and writes the checked names into the editor
        /// text. The text is cleared first, then rebuilt.
        /// </summary>
        private void GetEmployees()
        {
            selectedEmployees = new ArrayList();
            popupContainerEdit1.Text = string.Empty;
            // Retrieve the nodes collection of the TreeList.
            TreeListNodes nodes = treeList1.Nodes;
            //Load TreeView node collection and Employees information. 
            LoadEmployees(nodes);

            // The total count is added once at the front. With employees A and B checked,
            // LoadEmployees leaves "A, B, " and this turns it into "( 2 )  A, B, ".
            if (selectedEmployees.Count > 0)
                popupContainerEdit1.Text = "( " + selectedEmployees.Count + " )" + "  " + popupContainerEdit1.Text;
        }

        /// <summary>
        /// Replaces selectedDepartments with the checked department IDs. GetCheckedValues also
        /// appends their names to the editor text, which GetEmployees has just cleared, and no
        /// count prefix is added for departments.
        /// </summary>
        private void GetDepartments()
        {
            // Declare a TreeListNodes object variable and assign it the nodes collection of the TreeList. 
            TreeListNodes nodes = treeList1.Nodes;
            // Declare object ArrayList to store the IDs of the checked Departments. 
            selectedDepartments = new ArrayList();
            // capture the IDs of the checked String 
            selectedDepartments = GetCheckedValues(nodes);
        }

        /// <summary>
        /// Loading Employee Information
        /// </summary>
        /// <param name="node"></param>
        private void LoadEmployees(TreeListNodes node)
        {
            // Works depth first, children before their parent. Each checked Employee node adds its
            // ID to selectedEmployees and its name, followed by a comma and a space, to the editor
            // text. Department nodes are ignored here.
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
                        selectedEmployees.Add(n.GetValue("ID").ToString());
                        popupContainerEdit1.Text += n.GetValue("Name").ToString() + ", ";
                    }
                }
            }
        }

        /// <summary>
        /// // Grab the Department with check state "Checked" values from the treeList node to the arrayList.
        /// VALUE = Department ID
        /// TEXT = Name
        /// </summary>
        /// <param name="node"></param>
        private ArrayList GetCheckedValues(TreeListNodes node)
        {
            // Visits children before the node and shares selectedDepartments across the recursion,
            // so the caller must assign a list first and the inner calls' return values are not
            // used. ReDrawNode runs on every visited node, so each pass also updates the state
            // image indexes that treeList1_GetStateImage reads.
            foreach (TreeListNode n in node)
            {
                // Check whether node has child node.
                if (n.HasChildren)
                {
                    GetCheckedValues(n.Nodes);
                }
                // Remove parent node that state color.
                ReDrawNode(n);

                switch (n.CheckState)
                {
                    case CheckState.Checked:
                        {
                            if (n.GetValue("Type").Equals("Department"))
                            {
                                selectedDepartments.Add(n.GetValue("ID").ToString());
                                // Only departments added at this point contribute a name to the
                                // editor text. Child IDs added by the loop below add no name.
                                popupContainerEdit1.Text += n.GetValue("Name").ToString() + ", ";
                            }

                            // For a checked node, each direct child department's ID is also
                            // added as a string, unless it is already in the list.
                            if (n.Nodes != null)
                            {
                                // Example: department 4 is checked and has child departments 8 and
                                // 9, where 8 is itself checked. The recursion adds 8 first, then 4
                                // is added above, and only 9 is added here, giving 8, 4, 9.
                                foreach (TreeListNode chnode in n.Nodes)
                                {
                                    string chId = Convert.ToString(chnode.GetValue("ID"));
                                    if ("Department".Equals(chnode.GetValue("Type")) && !selectedDepartments.Contains(chId))
                                        selectedDepartments.Add(chId);
                                }
                            }
                            break;
                        }
                    default: break;
                }
            }
            // Declare object ArrayList variable to return the treeList1 values
            return selectedDepartments;
        }

        private void ReDrawNode(TreeListNode n)
        {
            // Sets the state image index of a parent that is not fully checked: 0 when it is
            // unchecked, 1 for any other state. Checked parents and leaf nodes keep theirs.
            if (n.HasChildren && n.CheckState != CheckState.Checked)
                n.StateImageIndex = n.CheckState == CheckState.Unchecked ? 0 : 1;
        }

        /// <summary>
        /// Get Function
        /// </summary>
        private void InitData()
        {
            try
            {
                // Sends both lists as they stand, together with the two dates. selectedDepartments
                // is null here if no department pass has run yet.
                ExtraHoursDto[] items = EmployeesConnector.Queries.GetPhcExtraHours(selectedDepartments, selectedEmployees, dateEditStart.DateTime, dateEditStop.DateTime);
                // Clearing the data source first makes the grid rebind to the new array.
                gridControl1.DataSource = null;
                gridControl1.DataSource = items;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(Language.msgErro + "\n\n" + ex.Message, Language.cmnCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            // Leaf nodes always get node image 6. A parent gets image 2 only when ReDrawNode has
            // set its state image index to 1.
            if (!e.Node.HasChildren) e.NodeImageIndex = 6;
            else { if (e.Node.StateImageIndex == 1) e.NodeImageIndex = 2; }
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the popup and is marked handled, so the key is not processed further.
            if (e.KeyCode == Keys.Escape)
            {
                popupContainerEdit1.ClosePopup();
                e.Handled = true;
            }
        }

        private void treeList1_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on a state image closes the popup, which raises Closed and runs GetEmployees
            // again.
            TreeListHitInfo hInfo = treeList1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (hInfo.HitInfoType == HitInfoType.StateImage)
                popupContainerEdit1.ClosePopup();
        }

        /// <summary>
        /// Moves focus back to the owning control, which must have been set through
        /// SetPatternFormReference.
        /// </summary>
        private void simpleButtonClose_Click(object sender, EventArgs e) => patternForm.Select();

        /// <summary>
        /// Handles the delete button. After a Yes confirmation, each selected row is sent on its
        /// own to ImportPhcExtraHours with 1 as the second argument. Refresh then reloads the grid
        /// and focus moves up one row. Any exception is shown in full, including its stack trace.
        /// </summary>
        private void simpleButtonDel_Click(object sender, EventArgs e)
        {
            try
            {
                // A negative focused handle means no data row is focused, so nothing is confirmed
                // or sent.
                if (gridView1.FocusedRowHandle < 0) return;
                if (DialogResult.Yes != XtraMessageBox.Show(Language.msgConfirmBeforeDelete, Language.cmnCaption,
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                    return;
                // Every row is read and sent before the refresh, because PerformClick rebinds the
                // grid and the row handles would then point at the new data.
                foreach (int i in gridView1.GetSelectedRows())
                    EmployeesConnector.Queries.ImportPhcExtraHours(new ExtraHoursDto[] { (ExtraHoursDto)gridView1.GetRow(i) }, 1);
                simpleButtonRefresh.PerformClick();
                // Steps focus up by one from whatever row the reloaded grid has focused.
                gridView1.FocusedRowHandle--;
            }
            catch (Exception ex) { XtraMessageBox.Show(ex.ToString(), global::track.resources.Language.cmnCaption); }
        }

        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(Language.cmnNumber, typeof(int));
            dataTable.Columns.Add(Language.cmnName, typeof(string));
            dataTable.Columns.Add(Language.cmnDepartment, typeof(string));
            dataTable.Columns.Add(Language.cmnCode, typeof(string));
            dataTable.Columns.Add(Language.cmnDescription, typeof(string));
            dataTable.Columns.Add(Language.cmnQuantity, typeof(decimal));
            // DataSource is null until a search succeeds, and nothing is exported then. Values go
            // in by position, so the array order must match the columns added above. The
            // quantity column receives QtdMinutes as is.
            if (gridControl1.DataSource == null) return;
            foreach (ExtraHoursDto extraHoursDto in (ExtraHoursDto[])gridControl1.DataSource)
                dataTable.Rows.Add(new object[6]
                {
          extraHoursDto.Number,
          extraHoursDto.EmployeeName,
          extraHoursDto.DepartmentDescription,
          extraHoursDto.ExtraHoursCode,
          extraHoursDto.ExtraHoursDescription,
          extraHoursDto.QtdMinutes
                });
            var exportFactory = new ExportExcelFactory();
            // The extra-hours menu text becomes the export title, and saveFilename is passed as
            // false.
            exportFactory.Create(Language.mnuExtraHours, dataTable, saveFilename: false);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container, then the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
