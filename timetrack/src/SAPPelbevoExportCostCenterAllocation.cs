/*
 * Builds cost-centre allocation rows for the employees chosen in a department/employee tree over a
 * date range, shows them in a grid and sends the same table to the SAP export with the typed login
 * and password. Ticking tree check boxes, or pressing Space, toggles ids in two ArrayLists through
 * BuildSelectedList, and closing the popup writes a summary of the selection and runs the search.
 * The search does not load ready rows from sap; it builds the table itself from EmployeeProvider
 * and the main form's report provider. SetPatternFormReference must run before
 * InitializeLanguageResource, and the SAP instance created in the constructor is released in
 * Dispose.
 */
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
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using time.track.Properties;
using track.application.Logic.ImportExport;
using track.domain.Entities;
using track.domain.Providers;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class SAPPelbevoExportCostCenterAllocation : XtraUserControl
    {
        /// <summary>
        /// Host control for the cost-centre tab caption. It must be set before
        /// InitializeLanguageResource.
        /// </summary>
        private Integration_SAP patternForm;

        //Reference to parent class, so child class can call methods from parent class

        private ArrayList selectedDepartments = new ArrayList();
        /// <summary>
        /// Boxed int ids of the ticked employees. In the search, a non-empty list also turns off
        /// the fallback test that accepts employees by department alone.
        /// </summary>
        private ArrayList selectedEmployees = new ArrayList();

        /// <summary>
        /// Rows built by the last search. The export sends this same table.
        /// </summary>
        DataTable result = new DataTable();

        /// <summary>
        /// Supplies the prefilled credentials, the SessionPath for EmployeeProvider, ClearLocations
        /// and the export call.
        /// </summary>
        private readonly SAP sap;
        /// <summary>
        /// Supplies Settings, ReportProvider, btnCostCenter and closeDefaultPanel.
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
        private GridColumn gridColumnStartDate;
        private GridColumn gridColumnEndDate;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private TextEdit textEditFilePath;
        private LayoutControlItem layoutControlItem9;
        private SimpleButton simpleButtonChooseLocation;
        private LayoutControlItem layoutControlItem10;
        private FolderBrowserDialog folderBrowserDialog1;
        private TextEdit textEditPassword;
        private TextEdit textEditLogin;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem11;
        private GridColumn gridColumnCompany;
        private GridColumn gridColumnCostCenter;
        private GridColumn gridColumnpercentage;


        /// <summary>
        /// Login and password are prefilled from the SAP instance, and the reader comes from
        /// settings when present.
        /// </summary>
        public SAPPelbevoExportCostCenterAllocation(FormMain main)
        {
            this.main = main;
            InitializeComponent();

            // The SAP instance must exist before the credential boxes are filled, since both
            // values are read from it.
            sap = new SAP();

            textEditPassword.Text = sap.GetPassword();
            textEditLogin.Text = sap.GetUsername();

            gridView1.PopulateColumns();

            // load reader from settings
            var readerId = main.Settings.GetValue("integration_sap", "reader");
            // The reader is loaded only when the setting is present. A non-numeric value makes
            // Convert.ToInt32 throw a FormatException, and the control is not created.
            if (!string.IsNullOrEmpty(readerId))
            {
                sap.LoadReader(Convert.ToInt32(readerId));
            }
        }

        public SAPPelbevoExportCostCenterAllocation(string SAP)
        {
           
        }

        /// <summary>
        /// Only stores the reference; the two caption writes in InitializeLanguageResource are its
        /// only readers here.
        /// </summary>
        public void SetPatternFormReference(Integration_SAP control)
        {
            patternForm = control;
        }

        /// <summary>
        /// Call only after SetPatternFormReference.
        /// </summary>
        public void InitializeLanguageResource()
        {
            // This first line dereferences patternForm, so if it was never set, no caption at all
            // is written before the exception.
            patternForm.tabCenterCost.Text = Resources.COST_CENTER;

            //Grid Columns
            gridColumnNumber.Caption = Resources.EMPLOYEE_ID;
            gridColumnName.Caption = Resources.Name;
            gridColumnStartDate.Caption = Resources.START_DATE;
            gridColumnEndDate.Caption = Resources.END_DATE;
            gridColumnCompany.Caption = Resources.Company;
            gridColumnCostCenter.Caption = Resources.NEW_COST_CENTER;
            gridColumnpercentage.Caption = Resources.PERCENTAGE;

            //Controls
            layoutControlItem3.Text = Resources.EMPLOYEE;
            layoutControlItem5.Text = Resources.START_DATE + ":";
            layoutControlItem6.Text = Resources.END_DATE + ":";

            layoutControlItem9.Text = Resources.APP_FOLDER;

            //Buttons
            simpleButtonChooseLocation.Text = Resources.CHOOSE_LOCATION;
            // The page caption is written on the host as well, so the host's page text changes
            // whenever this method runs.
            patternForm.pageCostCenter.Text = Resources.INTEGRATION_SAP_MOVEMENTS;
        }

        /// <summary>
        /// Makes Number, Name, AbsenceID and Date read-only, then detaches and reattaches the
        /// Refresh click handler so a repeated call leaves exactly one. Each name must be a column
        /// of the bound data, because Columns[name] returns null for an unknown field and the
        /// property access then throws.
        /// </summary>
        private void InitializeGridView()
        {
            gridView1.Columns["Number"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Number"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Name"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Name"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["AbsenceID"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["AbsenceID"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Date"].OptionsColumn.AllowEdit = false;
            gridView1.Columns["Date"].OptionsColumn.ReadOnly = true;

            simpleButtonRefresh.Click -= new System.EventHandler(simpleButtonSearch_Click);
            simpleButtonRefresh.Click += new System.EventHandler(simpleButtonSearch_Click);
        }

        #region Treelist

        /// <summary>
        /// Rebinds the tree to sap's department and employee list, maps the four tree columns to
        /// their fields and regenerates the grid columns. A failure anywhere, including a grid
        /// without a Department column, is swallowed: no message is shown and the later steps, such
        /// as clearing the popup text, are skipped.
        /// </summary>
        private void LoadData()
        {
            try
            {
                // Unbinding first lets the old nodes be cleared before the new list is bound.
                treeList1.DataSource = null;
                treeList1.Nodes.Clear();
                //Get data array of departments and employees
                var data = sap.LoadEmployeesTreeView();

                treeList1.DataSource = data;
                treeListColumnName.FieldName = "Name";
                treeListColumnNumber.FieldName = "Number";
                treeListColumnId.FieldName = "Id";
                treeListColumnType.FieldName = "Type";

                // The hidden Number field stays in the data and can still be read through
                // GetValue.
                treeListColumnNumber.Visible = false;

                gridView1.PopulateColumns();
                gridView1.Columns["Department"].Visible = false;

                //Clear popup list
                popupContainerEdit1.EditValue = string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// State image index 2 is shown as image 3; every other index is left as it is.
        /// </summary>
        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (e.NodeImageIndex == 0)
                e.NodeImageIndex = 0;
            if (e.NodeImageIndex == 2)
                e.NodeImageIndex = 3;
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the focused node and its whole subtree, the same as a click on its
            // check box.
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
            // The hit test uses the click point. Only a click on a node's check box is passed on,
            // whether it ticks or unticks the node.
            TreeListHitInfo check = this.treeList1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (check.Node != null && check.HitInfoType == HitInfoType.Check)
            {
                BuildSelectedList(check.Node);
            }
        }

        //Method to build a list of SELECTED employees and departments
        private void BuildSelectedList(TreeListNode node)
        {
            // Toggles the node's id, then each descendant's id on its own. Example: department 9
            // with employees 20 and 21, none chosen yet, gives departments [9] and employees [20,
            // 21]; the same call again empties both. If 20 was already chosen, the first call
            // gives [9] and [21].
            String type = null;

            if (node != null)
            {
                // A null Type throws a NullReferenceException, while a null Id converts to 0.
                type = node.GetValue("Type").ToString();
                int id = Convert.ToInt32(node.GetValue("Id"));

                // The comparison is exact and case-sensitive; any other Type, including
                // "Department", counts as an employee.
                if (type == "department")
                {
                    // Contains and Remove compare boxed ints by value, so an id appears at most
                    // once in each list.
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

        /// <summary>
        /// The argument is a prefix. With departments [9] and employees [20, 21], the text becomes
        /// prefix + Departments + ": 9\n" + EMPLOYEES + ": 20; 21". If only departments are chosen,
        /// the text ends with the newline, and with both lists empty only the prefix is shown.
        /// </summary>
        private void BuildSelectedText(string text)
        {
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
            // Closing the popup rebuilds the summary, runs the search at once with null sender and
            // arguments, and then enables Refresh.
            BuildSelectedText("");
            simpleButtonSearch_Click(null, null);
            simpleButtonRefresh.Enabled = true;
        }

        #endregion

        #region Search/Export Methods

        private void simpleButtonSearch_Click(object sender, EventArgs e)
        {
            // If the employee loop throws, result already points to the new, partly filled table,
            // while the grid still shows the table from the previous search.
            try
            {
                // Calls ClearLocations(3) before building the rows.
                sap.ClearLocations(3);

                // Columns.Add with only a name creates string columns. AdmissionDate is therefore
                // stored as its text in the current culture, and Company "1" and Percentage "100"
                // are text too.
                result = new DataTable();
                // The column order must match the argument order of Rows.Add below: number, last
                // name, first name, admission date, company, cost centre, percentage.
                result.Columns.Add("Code");
                result.Columns.Add("Surname");
                result.Columns.Add("Name");
                result.Columns.Add("Date");
                result.Columns.Add("Company");
                result.Columns.Add("Cost Center");
                result.Columns.Add("Percentage");

                // These guards keep the Count and Contains calls in the filter from throwing.
                if (null == selectedEmployees)
                    selectedEmployees = new ArrayList();

                if (null == selectedDepartments)
                    selectedDepartments = new ArrayList();

                // One pass per employee returned for the date range. A row is added when the
                // report's unit table for the current selection and range lists the employee's
                // number, or when no employees are selected and either no departments are selected
                // or the employee's department at the stop date is among the selected departments.
                foreach (Employee employee in new EmployeeProvider(sap.SessionPath).GetAllByRangeOfDate(dateEditStart.DateTime, dateEditStop.DateTime))
                {
                    // The first row carries CostCenter2 if set, otherwise CostCenter1, otherwise
                    // an empty string, always with company "1" and 100 percent.
                    if(main.ReportProvider().ProcessUnitDataTable(selectedDepartments, selectedEmployees, dateEditStart.DateTime, dateEditStop.DateTime).Select("number = '" + employee.Number + "'").Length > 0||
                        ((selectedDepartments.Count == 0 || selectedDepartments.Contains(employee.CurrentSituation(dateEditStop.DateTime).DepartmentId)) && selectedEmployees.Count == 0))
                        result.Rows.Add(employee.Number, employee.LastName, employee.FirstName, employee.AdmissionDate, "1", employee.CostCenter2 ?? employee.CostCenter1 ?? "", "100");
                    // When CostCenter2 is set, a second row with CostCenter1 follows under the
                    // same test. CostCenter1 "A" with CostCenter2 "B" gives rows "B" then "A",
                    // each at 100. Only "A" gives one row "A". Neither gives one row with "".
                    if(employee.CostCenter2 != null)
                    {
                        // This repeats the first test, calling ProcessUnitDataTable again, so the
                        // second row appears exactly when the first did. Each employee therefore
                        // costs one or two full report-table builds.
                        if(main.ReportProvider().ProcessUnitDataTable(selectedDepartments, selectedEmployees, dateEditStart.DateTime, dateEditStop.DateTime).Select("number = '" + employee.Number + "'").Length > 0 ||
                        ((selectedDepartments.Count == 0 || selectedDepartments.Contains(employee.CurrentSituation(dateEditStop.DateTime).DepartmentId)) && selectedEmployees.Count == 0))
                            result.Rows.Add(employee.Number, employee.LastName, employee.FirstName, employee.AdmissionDate, "1", employee.CostCenter1 ?? "", "100");
                    }      
                }
                // The grid is bound to the same table that the export sends.
                gridControl1.DataSource = result;

                // The pattern applies only when a cell holds a DateTime, not text.
                gridColumnStartDate.DisplayFormat.FormatType = FormatType.DateTime;
                gridColumnStartDate.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "dateformat");

                gridColumnEndDate.DisplayFormat.FormatType = FormatType.DateTime;
                gridColumnEndDate.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "dateformat");

                // The search only enables Export. An empty result leaves the button unchanged.
                if (null != result && result.Rows.Count > 0)
                {
                    simpleButtonExport.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                // Only the exception text is shown, with no caption, and Export keeps the state it
                // had.
                XtraMessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// A path of only spaces passes the emptiness check, but the trim below turns it into an
        /// empty folder string.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textEditFilePath.Text))
            {
                string folderPath = textEditFilePath.Text.Trim();

                // The login is trimmed, but the password is passed exactly as typed.
                string username = textEditLogin.Text.Trim();
                string password = textEditPassword.Text;

                // The export gets the trimmed folder, the trimmed login and the password exactly
                // as typed; on failure sap.ErrorMessage is shown and nothing is removed.
                if (sap.ExportCostCenterAllocationsPelbevo(result, folderPath, username, password))
                {
                    XtraMessageBox.Show(Resources.EXPORT_SUCCESSFUL, Resources.Information);
                }
                else
                {
                    // On failure the grid keeps its rows, so the export can be repeated.
                    XtraMessageBox.Show(sap.ErrorMessage, Resources.Error);
                    return;
                }

                //those that are not exporting
                result.AsEnumerable().Where(r => r.Field<String>("error_txt") == Resources.FAILED).ToList().ForEach(r =>
                    r.Delete());

                // Each view row's Date is looked up with LocateByValue, which finds the first grid
                // row holding an equal value, and that row is deleted.
                foreach (DataRowView row in gridView1.DataSource as DataView)
                {
                    gridView1.DeleteRow(gridView1.GetRowHandle(gridView1.LocateByValue("Date", row["Date"])));
                }
            }
            else
                XtraMessageBox.Show(Resources.NO_FILEPATH);
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            // Unchecks the cost-centre button in main, then removes this panel.
            main.btnCostCenter.Checked = false;
            main.closeDefaultPanel(this);
        }

        private void simpleButtonChooseLocation_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog keeps the current path.
            DialogResult dialogResult = folderBrowserDialog1.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                string path = folderBrowserDialog1.SelectedPath;
                textEditFilePath.Text = path;
            }
        }

        #endregion

        /// <summary>
        /// Here Export depends only on a non-empty path.
        /// </summary>
        private void textEditFilePath_TextChanged(object sender, EventArgs e)
        {
            // Text made only of spaces counts as a path, and this can enable Export even when the
            // last search found no rows.
            if (textEditFilePath.Text != "")
                simpleButtonExport.Enabled = true;
            else
                simpleButtonExport.Enabled = false;
        }

        #region Dispose

        /// <summary>
        /// The control owns sap and releases it together with the grid view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // sap and the grid view are released whatever the value of disposing, and the
            // null-conditional calls let this run even if either field was never set.
            sap?.Dispose();
            gridView1?.Dispose();

            Refresh();
            base.Dispose(disposing);
        }

        #endregion
    }
}
