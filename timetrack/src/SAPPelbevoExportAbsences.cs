/*
 * Lets the user tick departments and employees in a popup tree, load their absences for a date
 * range as a list of SapAbsencePelbevo records, and pass that list to SAP.ExportAbsencePelbevo.
 * The export also receives a folder, a code cut from the end of that folder path, and the login
 * and password typed on the screen. Tree clicks and the Space key toggle ids in two shared
 * selection lists, and closing the popup writes a summary of those ids and runs the search at
 * once. The search replaces the shared result list, and a successful export trims that list down
 * to the entries marked failed. SetPatternFormReference has to come before
 * InitializeLanguageResource, which writes into the parent control.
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
using track.application.ViewModels.SapViewModel;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class SAPPelbevoExportAbsences : XtraUserControl
    {
        /// <summary>
        /// Parent control set by SetPatternFormReference. It stays null until then, and
        /// InitializeLanguageResource dereferences it.
        /// </summary>
        private Integration_SAP patternForm;

        //Reference to parent class, so child class can call methods from parent class

        private ArrayList selectedDepartments = new ArrayList();
        /// <summary>
        /// Ids toggled by BuildSelectedList and passed as they are to LoadAbsencesPelbevo.
        /// </summary>
        private ArrayList selectedEmployees = new ArrayList();

        /// <summary>
        /// Holds the latest search output. The export passes this same list and then removes every
        /// entry not marked failed, so until the next search the list holds only those entries.
        /// </summary>
        System.Collections.Generic.List<SapAbsencePelbevo> result = new System.Collections.Generic.List<SapAbsencePelbevo>();


        /// <summary>
        /// Created in the constructor and disposed in Dispose. It supplies the stored login and
        /// password, and the export reads its ErrorMessage after a failure.
        /// </summary>
        private readonly SAP sap;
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
        private GridColumn gridColumnReasonName;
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
        private GridColumn gridColumnHours;
        private GridColumn gridColumnstartTime;
        private GridColumn gridColumnendTime;

        /// <summary>
        /// The SAP helper must exist before the login and password fields are filled from it. The
        /// reader id is loaded only when the setting is non-empty, and a value that is not an
        /// integer makes Convert.ToInt32 throw, so construction fails.
        /// </summary>
        public SAPPelbevoExportAbsences(FormMain main)
        {
            this.main = main;
            InitializeComponent();

            sap = new SAP();

            textEditPassword.Text = sap.GetPassword();
            textEditLogin.Text = sap.GetUsername();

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
        /// Requires patternForm to be set first. Besides the absence captions, this also writes the
        /// parent's movements page title.
        /// </summary>
        public void InitializeLanguageResource()
        {
            patternForm.xtraTabAbsences.Text = Resources.ABSENCE;

            //Grid Columns
            gridColumnNumber.Caption = Resources.EMPLOYEE_ID;
            gridColumnName.Caption = Resources.Name;
            gridColumnStartDate.Caption = Resources.START_DATE;
            gridColumnEndDate.Caption = Resources.END_DATE;
            gridColumnReasonName.Caption = Resources.REASON;
            gridColumnHours.Caption = Resources.HOURS;
            gridColumnstartTime.Caption = Resources.START_TIME;
            gridColumnendTime.Caption = Resources.END_TIME;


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
        /// Makes Number, Name, AbsenceID and Date read-only. Columns[...] returns null for a name
        /// the grid lacks, so any missing column throws at the next property access.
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

            // Detaching first means repeated calls still leave exactly one Click subscription, so
            // one Refresh press runs one search.
            simpleButtonRefresh.Click -= new System.EventHandler(simpleButtonSearch_Click);
            simpleButtonRefresh.Click += new System.EventHandler(simpleButtonSearch_Click);
        }

        #region Treelist

        /// <summary>
        /// Reloads the tree and clears the popup text. Because the tree is emptied before the load
        /// and errors are swallowed, a failing LoadEmployeesTreeView leaves an empty tree with no
        /// message. The selection lists are not reset.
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
                treeListColumnName.FieldName = "Name";
                treeListColumnNumber.FieldName = "Number";
                treeListColumnId.FieldName = "Id";
                treeListColumnType.FieldName = "Type";

                treeListColumnNumber.Visible = false;

                // PopulateColumns rebuilds the grid columns from its current source. If no
                // Department column results, the Visible access throws and the catch below
                // swallows it.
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
            // KeyData carries modifiers, so only Space pressed alone toggles the focused node.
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
            // A node whose check box is clicked is passed on, whether it is being ticked or
            // unticked.
            if (check.Node != null && check.HitInfoType == HitInfoType.Check)
            {
                BuildSelectedList(check.Node);
            }
        }

        //Method to build a list of SELECTED employees and departments
        private void BuildSelectedList(TreeListNode node)
        {
            // Flips the node's id in the department list when Type is "department" and in the
            // employee list otherwise, then recurses into each child. Children are toggled rather
            // than set. Example: with employees {7}, ticking department 2 that holds employees 7
            // and 9 ends with departments {2} and employees {9}.
            String type = null;

            if (node != null)
            {
                type = node.GetValue("Type").ToString();
                // Convert.ToInt32 turns a null Id into 0 and throws on text that is not a number.
                // Because Contains compares boxed ints by value, an id is never listed twice.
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
            // Lists the raw ids after the prefix: departments {2} and employees {9} give the
            // departments caption and ": 2", a newline, then the employees caption and ": 9".
            // Empty lists leave just the prefix.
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
            // On popup close the summary is written first and the search is called directly; its
            // null arguments are never read.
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
                // Called before each load with a fixed argument of its own; the other two export
                // screens pass 2 and 5.
                sap.ClearLogTable(7);

                result = new System.Collections.Generic.List<SapAbsencePelbevo>();

                // Keeps the loader from ever receiving null; when nothing is ticked it gets empty
                // lists.
                if (null == selectedEmployees)
                    selectedEmployees = new ArrayList();

                if (null == selectedDepartments)
                    selectedDepartments = new ArrayList();

                //Get result rows from sap
                result = sap.LoadAbsencesPelbevo(selectedDepartments, selectedEmployees, dateEditStart.DateTime, dateEditStop.DateTime);
                // The grid binds straight to the returned list. The formats below are re-read from
                // the timereport settings on each search: the dates use dateformat, the two time
                // columns use entrancetimeformat, and Hours uses timeformat.
                gridControl1.DataSource = result;

                gridColumnStartDate.DisplayFormat.FormatType = FormatType.DateTime;
                gridColumnStartDate.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "dateformat");

                gridColumnEndDate.DisplayFormat.FormatType = FormatType.DateTime;
                gridColumnEndDate.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "dateformat");

                gridColumnstartTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gridColumnstartTime.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "entrancetimeformat");

                gridColumnendTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gridColumnendTime.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "entrancetimeformat");

                gridColumnHours.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gridColumnHours.DisplayFormat.FormatString = main.Settings.GetValue("timereport", "timeformat");

                // A non-empty result enables export. A null or empty result does not disable the
                // button, so it keeps whatever state it had before.
                if (null != result && result.Count > 0)
                {
                    simpleButtonExport.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                // If the loader throws, result is still the empty list created above, so an export
                // after a failed search sends no entries.
                XtraMessageBox.Show(exception.Message);
            }
        }

        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textEditFilePath.Text))
            {
                string folderPath = textEditFilePath.Text.Trim();
                // percodedoc is the last seven characters of the trimmed folder, or the whole path
                // when it is shorter. For "C:\out\AB12345" it is "AB12345"; for "D:\x",
                // Math.Max(0, 4 - 7) = 0 gives "D:\x". The login is trimmed, but the password is
                // sent exactly as typed.
                string percodedoc = folderPath.Substring(Math.Max(0, folderPath.Length - 7));

                string username = textEditLogin.Text.Trim();
                string password = textEditPassword.Text;

                if (sap.ExportAbsencePelbevo(result, folderPath, percodedoc, username, password))
                {
                    // After success, entries whose error_txt differs from the localized FAILED
                    // text are removed. ToList snapshots them first, because removing from a
                    // List<T> while enumerating it throws. Of three entries with one marked
                    // FAILED, only that one remains.
                    XtraMessageBox.Show(Resources.EXPORT_SUCCESSFUL, Resources.Information);
                }
                else
                {
                    XtraMessageBox.Show(sap.ErrorMessage, Resources.Error);
                    // A failed export returns here, so result keeps every entry for another
                    // attempt.
                    return;
                }

                //those that were exported
                result.Where(r => r.error_txt != Resources.FAILED).ToList().ForEach(r =>
                    result.Remove(r));
            }
            else
                XtraMessageBox.Show(Resources.NO_FILEPATH);
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            // The host's Absences button is unchecked, then the host closes this panel.
            main.btnAbsences.Checked = false;
            main.closeDefaultPanel(this);
        }

        private void simpleButtonChooseLocation_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = folderBrowserDialog1.ShowDialog();
            // Cancelling the dialog leaves the current path unchanged.
            if (dialogResult == DialogResult.OK)
            {
                string path = folderBrowserDialog1.SelectedPath;
                textEditFilePath.Text = path;
            }
        }

        #endregion

        private void textEditFilePath_TextChanged(object sender, EventArgs e)
        {
            // Only the folder is checked here; a non-empty folder enables export whatever the last
            // search found.
            if (textEditFilePath.Text != "")
                simpleButtonExport.Enabled = true;
            else
                simpleButtonExport.Enabled = false;
        }

        #region Dispose

        /// <summary>
        /// Disposes the SAP helper and the grid view, then lets the base class dispose the designer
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
