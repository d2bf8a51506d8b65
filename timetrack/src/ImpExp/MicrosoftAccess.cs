/*
 * Imports employee rows from a Microsoft Access database into a checkable tree held in a drop-down
 * popup. The user enters a provider, a file path and a password. The open-file button turns these
 * into an OLE DB connection string, runs one fixed query through SQLRun and copies the rows into a
 * DataTable. Each row is then matched to a tree node by number or NIF. A matched node gets the
 * row's first seven values and is checked, and an unmatched row is appended as a line to a text
 * file in the application folder. The refresh button rebuilds the tree from the RequestData
 * collections through AppUtils, and a read can only match nodes that a refresh has already built.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using time.track.Others;
using track.application.Dtos.Aggregates;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using track.application.Logic.Objects;
using TreeListNode = DevExpress.XtraTreeList.Nodes.TreeListNode;
using track.application.Logic;

namespace time.track.ImpExp
{

    /// <summary>
    /// Hosted by FormMain through SetFormReference. InitializeComponent lays out the controls and
    /// wires the events, and the language step then replaces captions with localized text. The
    /// tree's column field names are switched at run time by the file read.
    /// </summary>
    public class MicrosoftAccess : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Stays null until SetFormReference is called, and a later call replaces it.
        /// </summary>
        FormMain main = null;

        /// <summary>
        /// InitializeComponent must run first, because the language step sets captions on the
        /// controls it creates.
        /// </summary>
        public MicrosoftAccess()
        {
            InitializeComponent();

            InitializeLanguageResource();
        }

        /// <summary>
        /// Initialize Language References
        /// </summary>
        public void InitializeLanguageResource()
        {
            /// Page (MicrosoftAccess)
            layoutControlItemPass.Text = Messages.MessageResources.Password;
            simpleButtonRefresh.Text = Messages.MessageResources.Refresh;
            // Column captions are trimmed of surrounding whitespace, while the layout item and
            // button texts are used as stored.
            treeListColumnName.Caption = Messages.MessageResources.Name.Trim();
            treeListColumnNumber.Caption = Messages.MessageResources.Number.Trim();
            treeListColumnType.Caption = Messages.MessageResources.Type.Trim();
            treeListColumnId.Caption = Messages.MessageResources.Type.Trim();
            layoutControlItem2.Text = Messages.MessageResources.path;
            simpleButtonOpenFile.Text = Messages.MessageResources.open;
            gridColumnName.Caption = Messages.MessageResources.Name.Trim();
            gridColumnNumber.Caption = Messages.MessageResources.Number.Trim();
            gridColumnIdEmployee.Caption = Messages.MessageResources.Employee;


        }

        /// <summary>
        /// Only keeps the reference. Nothing else on this control changes when it is set.
        /// </summary>
        public void SetFormReference(FormMain fm)
        {
            main = fm;
        }

        /// <summary>
        /// Event Click sub menu clicked
        /// </summary>
        /// <param name="selection"></param>
        internal void subMenusToolBar_AutomationTools(ImportExport selection)
        {

        }

        /// <summary>
        /// Populate the combo box with the months
        /// </summary>
        private void FillComboBoxMonths()
        {

        }

        /// <summary>
        /// Method responsible for fill combos Year and month from (
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        private void FillComboBoxMonths(int year, int month)
        {

        }

        /// <summary>
        /// Button Reload (Refresh)
        /// </summary>
        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            // The fill clears every node, so a refresh also drops the checks and the
            // Column1..Column7 values written by an earlier file read. The tree is rebuilt from
            // whatever the RequestData collections hold at that moment.
            FillTreeList();
        }

        /// <summary>
        /// fill tree list
        /// </summary>
        private void FillTreeList()
        {
            treeList1.Appearance.ImageIndent = 5;

            // Each Fill call clears the tree's nodes before adding its own, so after the three
            // calls only the services tree remains.
            AppUtils.FillDepartmentsTree(treeList1, "", RequestData.Departments, RequestData.Employees, "", new System.Collections.ArrayList(), new System.Collections.ArrayList(), true);
            AppUtils.FillCostCenterTree(treeList1, "", RequestData.CostCenters, RequestData.TaskManagement, "", new System.Collections.ArrayList(), new System.Collections.ArrayList(), true);

            // The empty company name gives an unlabeled root, and the empty text skips the name
            // filter. The fresh ArrayLists carry no earlier selection, and true takes the
            // fillEmployees branch, so employees are appended under each service.
            AppUtils.FillServicesTree(treeList1, "", RequestData.Services, RequestData.ScaleEmployees, "", new System.Collections.ArrayList(), new System.Collections.ArrayList(), true);
        }


        private void treeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            TreeList tl = sender as TreeList;
            if (tl == null || e.Node == null) return;

            var o = e.Node.ParentNode;
            if (o == null || o.Id == 0) return;
        }

        /// <summary>
        /// Handles KeyDown despite its name. Any key other than Enter is ignored.
        /// </summary>
        private void comboBoxEditMonth_KeyPress(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Both the year and the month combos are wired to this handler, so Enter in either one
            // triggers it.
            if (e.KeyCode == Keys.Enter)
            {
                FillComboBoxMonths();
            }
        }

        /// <summary>
        /// Wired to MouseClick, not Click, so it runs when the button is clicked with the mouse.
        /// Activating the button from the keyboard raises Click and does not reach this handler.
        /// </summary>
        private void simpleButtonOpenFile_Click(object sender, MouseEventArgs e)
        {

            // Only rows whose QRCode NIF value is zero or more are read. The alias adds the
            // employee name a second time under the name NomeFuncionario.
            var query = "SELECT  * , nomfuncionario AS NomeFuncionario from v_hor_qrcodes WHERE [QRCode NIF] >= 0";

            try
            {
                // Every node is unchecked first, so after the run the only checked nodes are those
                // matched from this read.
                treeList1.UncheckAll();

                // GetConnectionString reads the provider, path and password boxes at this moment.
                // If the file cannot be opened or the query fails, SQLRun throws, and the outer
                // catch shows the message.
                DataTable t = SQLRun(query, GetConnectionString());

                if (t != null)
                {
                    // With an empty tree or no rows, nothing is matched or written, and the DONE
                    // message is still shown.
                    if (treeList1.Nodes.Count > 0 && t.Rows.Count > 0)
                    {
                        var row = t.Rows[0];
                        String typeStr = "";

                        // Showing the number column at the start of every read undoes the hiding
                        // done by an earlier read that took the last NIF branch.
                        treeListColumnNumber.Visible = true;

                        // The first row's columns decide which field is matched. typeStr is used
                        // both as the tree field to search and as the row column to read. If none
                        // of the three columns exists, typeStr stays empty.
                        if (row.Table.Columns.Contains("Número Func."))
                        {
                            typeStr = "Number";
                            treeList1.OptionsBehavior.PopulateServiceColumns = true;
                            // These FieldName changes persist after the read. Later reads and
                            // refreshes keep searching and displaying the rebound field until
                            // another branch sets it again.
                            treeListColumnNumber.FieldName = "Number";
                        }
                        else if (t.Columns.Contains("NIF Func."))
                        {
                            typeStr = "NIF";
                            treeList1.OptionsBehavior.PopulateServiceColumns = true;
                            treeListColumnNumber.FieldName = "NIF";
                        }
                        else if (t.Columns.Contains("NIF"))
                        {
                            typeStr = "NIF";
                            // In this branch the Id column is rebound and the number column is
                            // hidden. The search still uses the field named NIF through typeStr.
                            treeListColumnId.FieldName = "[QRCode NIF]";
                            treeList1.OptionsBehavior.PopulateServiceColumns = true;
                            treeListColumnNumber.Visible = false;
                        }

                        // Keeps only the most recent row failure, so earlier ones are overwritten.
                        // It is rethrown once every row has been tried and the tree expanded,
                        // which sends it to the outer catch.
                        Exception rowError = null;

                        foreach (DataRow r in t.Rows)
                        {
                            try
                            {
                                // This looks up the node whose typeStr field equals the same-named
                                // column of the row. An exception here only skips this row,
                                // because of the per-row catch.
                                TreeListNode node = treeList1.FindNodeByFieldValue(typeStr, r[typeStr + ""]);
                                // A row whose value matches no node goes to the else branch, and
                                // no node is changed for it.
                                if (node != null)
                                {
                                    // The first seven columns of the row are copied by position
                                    // into Column1..Column7, so the query must return at least
                                    // seven columns.
                                    node.SetValue("Column1", r[0]);
                                    node.SetValue("Column2", r[1]);
                                    node.SetValue("Column3", r[2]);
                                    node.SetValue("Column4", r[3]);

                                    node.SetValue("Column5", r[4]);
                                    node.SetValue("Column6", r[5]);
                                    node.SetValue("Column7", r[6]);
                                    node.Checked = true;

                                    // Each match expands the tree to level 2. The whole tree is
                                    // expanded after the loop anyway.
                                    treeList1.ExpandToLevel(2);

                                }
                                else
                                {
                                    // A row with no matching node becomes one appended line in
                                    // jobimport1.txt in the application folder. For Number 42 the
                                    // line is "Employee 42;42;1;<today
                                    // dd-MM-yyyy>;09:00;18:30;Default Assiduity;<new Guid>;;;;".
                                    // Every row gets a fresh Guid.
                                    try
                                    {
                                        Guid idEmployee = Guid.NewGuid();
                                        string path = System.AppDomain.CurrentDomain.BaseDirectory + "\\jobimport1.txt";
                                        // The append flag keeps lines written by earlier runs.
                                        System.IO.StreamWriter sw = new System.IO.StreamWriter(path, true);
                                        // The line reads the Number column of the row. If the row
                                        // has no such column, the indexer throws, no line is
                                        // written, and the exception is kept as the row error. For
                                        // example, in a NIF branch a table without Number fails
                                        // here for every unmatched row.
                                        string newEmployee = "Employee " + r["Number"] + ";" + r["Number"] + ";" + "1;" + DateTime.Now.ToString("dd-MM-yyyy") + ";" +
                                                             "09:00;" + "18:30" + ";Default Assiduity;" + idEmployee + ";;;;";

                                        sw.WriteLine(newEmployee);
                                        sw.Close();
                                    }
                                    catch (Exception e3)
                                    {
                                        throw;
                                    }
                                }
                            }
                            catch (Exception e4)
                            {
                                rowError = e4;
                            }
                        }

                        // Expansion runs even when some rows failed, so the nodes matched before a
                        // failure are visible behind the error message.
                        treeList1.ExpandAll();

                        if (rowError != null)
                            throw rowError;
                    }
                }
            }
            catch (Exception e1)
            {
                // If opening the file, running the query or handling any row fails, the error text
                // is shown and the DONE message is skipped.
                DevExpress.XtraEditors.XtraMessageBox.Show(e1.Message);
                return;
            }

            DevExpress.XtraEditors.XtraMessageBox.Show(Messages.MessageResources.DONE,
                Messages.MessageResources.info,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Event Click: simpleButtonGenerateReport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonGenerateReport_Click(object sender, EventArgs e)
        {

        }

        private Hashtable GetSavedModules()
        {
            return new Hashtable();
        }

        /// <summary>
        /// Build the connection string of the database file
        /// </summary>
        private string GetConnectionString()
        {
            // OleDbConnectionStringBuilder quotes values that contain separators such as a
            // semicolon. A path or password with one therefore stays inside its own key.
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
            // An empty provider box falls back to the ACE 12.0 OLE DB provider.
            builder.Provider = string.IsNullOrEmpty(textEditProvider.Text) ? "Microsoft.ACE.OLEDB.12.0" : textEditProvider.Text;
            // An empty path still yields a connection string. The failure then comes from Open in
            // SQLRun and reaches the user through the message box.
            builder.DataSource = textEditPath.Text;
            // The password is passed as the Jet database password property of the connection
            // string.
            builder["Jet OLEDB:Database Password"] = textEditPassword.Text;

            return builder.ConnectionString;
        }

        /// <summary>
        /// Open Database and run the query
        /// </summary>
        public DataTable SQLRun(string sql, string connection)
        {
            //Create Connection to Access Database File 
            using (OleDbConnection myAccessConn = new OleDbConnection(connection))
            {
                // The connection and reader are disposed when the method returns. The rows are
                // copied into a DataTable first, so the result can be used after the connection
                // closes.
                myAccessConn.Open();

                // The SQL text is executed exactly as given, with no parameters.
                using (OleDbCommand myAccessCommand = new OleDbCommand(sql, myAccessConn))
                using (OleDbDataReader myAccessReader = myAccessCommand.ExecuteReader())
                {
                    return GetDataReader(myAccessReader);
                }
            }
        }

        /// <summary>
        /// GetDataReader
        /// </summary>
        /// <param name="myAccessReader"></param>
        /// <returns></returns>
        private DataTable GetDataReader(OleDbDataReader myAccessReader)
        {
            // This copies the reader into a DataTable, keeping each column's name and field type
            // and the order of the rows.
            DataTable dt = new DataTable();
            DataRow dr;
            int i;
            // create Table Columns
            int count = myAccessReader.FieldCount;
            // One DataColumn is made per reader field, in field order. A repeated column name in
            // the result makes Columns.Add throw, because a DataTable needs unique column names.
            for (i = 0; i < count; i++)
            {
                string colname = myAccessReader.GetName(i);
                // GetFieldType returns the provider's .NET type for the field. The column is typed
                // with it, so each stored value keeps that type.
                var coltype = myAccessReader.GetFieldType(i);

                DataColumn col = new DataColumn();
                col.ColumnName = colname;
                col.DataType = coltype;
                dt.Columns.Add(col);
            }

            // With no rows, the table is still returned with all its columns and a row count of 0.
            while (myAccessReader.Read())
            {
                dr = dt.NewRow();
                for (i = 0; i < count; i++)
                {
                    // A DBNull from the reader is stored as it is, because any typed column
                    // accepts DBNull.
                    dr[i] = myAccessReader.GetValue(i);

                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        private void treeList1_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (treeList1 != null)
            {
                // The GetStateImage handler is detached before the components are disposed.
                treeList1.GetStateImage -= new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList_GetStateImage);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The group box fills the control and hosts one layout control. Its outer group holds the
        /// provider, path, password and open-file items, the grid, and the report button. An inner
        /// group holds the year and month combos, the popup edit and the refresh button. The tree
        /// starts with four columns whose field names are Name, Type, Number and IDEmployee, with
        /// Name and Number visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.textEditProvider = new DevExpress.XtraEditors.TextEdit();
            this.textEditPath = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonOpenFile = new DevExpress.XtraEditors.SimpleButton();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.comboBoxEditYear = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditMonth = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnIdEmployee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.simpleButtonGenerateReport = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPass = new DevExpress.XtraLayout.LayoutControlItem();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.textEditProvider);
            this.layoutControl1.Controls.Add(this.textEditPath);
            this.layoutControl1.Controls.Add(this.simpleButtonOpenFile);
            this.layoutControl1.Controls.Add(this.textEditPassword);
            this.layoutControl1.Controls.Add(this.popupContainerEdit1);
            this.layoutControl1.Controls.Add(this.comboBoxEditYear);
            this.layoutControl1.Controls.Add(this.comboBoxEditMonth);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonGenerateReport);
            this.layoutControl1.Controls.Add(this.popupContainerControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // textEditProvider
            // 
            this.textEditProvider.Name = "textEditProvider";
            // 
            // textEditPath
            // 
            this.textEditPath.Name = "textEditPath";
            // 
            // simpleButtonOpenFile
            // 
            this.simpleButtonOpenFile.Name = "simpleButtonOpenFile";
            this.simpleButtonOpenFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.simpleButtonOpenFile_Click);
            // 
            // textEditPassword
            // 
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.UseSystemPasswordChar = true;
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
                this.treeListColumnName,
                this.treeListColumnType,
                this.treeListColumnNumber,
                this.treeListColumnId});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsView.ShowCheckBoxes = true;
            this.treeList1.StateImageList = this.imageCollection1;
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList_GetStateImage);
            this.treeList1.Click += new System.EventHandler(this.treeList1_Click);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // treeListColumnType
            // 
            this.treeListColumnType.FieldName = "Type";
            this.treeListColumnType.Name = "treeListColumnType";
            // 
            // treeListColumnNumber
            // 
            this.treeListColumnNumber.FieldName = "Number";
            this.treeListColumnNumber.Name = "treeListColumnNumber";
            this.treeListColumnNumber.Visible = true;
            this.treeListColumnNumber.VisibleIndex = 1;
            // 
            // treeListColumnId
            // 
            this.treeListColumnId.FieldName = "IDEmployee";
            this.treeListColumnId.Name = "treeListColumnId";
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerControl1.Name = "popupContainerControl1";
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            // 
            // comboBoxEditYear
            // 
            this.comboBoxEditYear.Name = "comboBoxEditYear";
            this.comboBoxEditYear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEditMonth_KeyPress);
            // 
            // comboBoxEditMonth
            // 
            this.comboBoxEditMonth.Name = "comboBoxEditMonth";
            this.comboBoxEditMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEditMonth_KeyPress);
            // 
            // simpleButtonRefresh
            // 
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            this.simpleButtonRefresh.Click += new System.EventHandler(this.simpleButtonRefresh_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.Add(this.repositoryItemTimeEdit1);
            this.gridControl1.ViewCollection.Add(this.gridView1);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumnIdEmployee,
                this.gridColumnNumber,
                this.gridColumnName});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridColumnIdEmployee
            // 
            this.gridColumnIdEmployee.FieldName = "IdEmployee";
            this.gridColumnIdEmployee.Name = "gridColumnIdEmployee";
            this.gridColumnIdEmployee.Visible = true;
            this.gridColumnIdEmployee.VisibleIndex = 0;
            // 
            // gridColumnNumber
            // 
            this.gridColumnNumber.FieldName = "Number";
            this.gridColumnNumber.Name = "gridColumnNumber";
            this.gridColumnNumber.Visible = true;
            this.gridColumnNumber.VisibleIndex = 1;
            // 
            // gridColumnName
            // 
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 2;
            // 
            // repositoryItemTimeEdit1
            // 
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // simpleButtonGenerateReport
            // 
            this.simpleButtonGenerateReport.Name = "simpleButtonGenerateReport";
            this.simpleButtonGenerateReport.Click += new System.EventHandler(this.simpleButtonGenerateReport_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutControlItem9,
                this.layoutControlItem2,
                this.layoutControlItem8,
                this.layoutControlItemPass,
                this.layoutControlGroup2,
                this.layoutControlItem3,
                this.emptySpaceItem1,
                this.layoutControlItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutControlItem6,
                this.layoutControlItem5,
                this.layoutControlItem4,
                this.layoutControlItem7});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.simpleButtonGenerateReport;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.textEditPath;
            this.layoutControlItem2.Name = "layoutControlItem2";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gridControl1;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.popupContainerEdit1;
            this.layoutControlItem4.Name = "layoutControlItem4";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.comboBoxEditMonth;
            this.layoutControlItem5.Name = "layoutControlItem5";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.comboBoxEditYear;
            this.layoutControlItem6.Name = "layoutControlItem6";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.simpleButtonRefresh;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.simpleButtonOpenFile;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.textEditProvider;
            this.layoutControlItem9.Name = "layoutControlItem9";
            // 
            // layoutControlItemPass
            // 
            this.layoutControlItemPass.Control = this.textEditPassword;
            this.layoutControlItemPass.Name = "layoutControlItemPass";
            // 
            // MicrosoftAccess
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "MicrosoftAccess";
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonGenerateReport;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditYear;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditMonth;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        /// <summary>
        /// Lives inside popupContainerControl1, so it is shown in the drop-down of
        /// popupContainerEdit1 and not directly in the layout. Check boxes are on, and the state
        /// images come from imageCollection1.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        /// <summary>
        /// The password box is masked with the system password character.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPass;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOpenFile;
        private DevExpress.XtraEditors.TextEdit textEditPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.TextEdit textEditProvider;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
