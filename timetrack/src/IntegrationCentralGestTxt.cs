/*
 * Lists justification records for the employees in UserSession.idsEmployees over a date range and
 * writes them as pipe-delimited lines to a .txt file under a chosen folder. A checkbox tree in a
 * popup holds departments as roots and their employees as children. Closing the popup gathers the
 * checked employee ids into selectedEmployees, and LoadGrid passes them with the two dates to the
 * report query. LoadGrid filters the rows to the session set, shows them and keeps them in result.
 * ExportTxtFile writes result, so an export reflects the last refresh. Each quantity comes from a
 * justification duration or from the employee's shift.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using track.application.ReportViewModel;
using track.resources;
using System.IO;

namespace time.track
{
    /// <summary>
    /// Hidden from the designer toolbox; instances are built in code with the FormMain host passed
    /// to the constructor.
    /// </summary>
    [ToolboxItem(false)]
    public class IntegrationCentralGestTxt : DevExpress.XtraEditors.XtraUserControl
    {
        ArrayList selectedDepartments;
        /// <summary>
        /// Employee ids handed to the report query. It is null until the tree first fills it, is
        /// rebuilt on each GetAllCheckedEmployeeIds call and each popup close, and is emptied after
        /// every LoadGrid.
        /// </summary>
        ArrayList selectedEmployees;
        /// <summary>
        /// Filtered rows from the last completed LoadGrid; ExportTxtFile writes these and returns
        /// silently while none exist.
        /// </summary>
        List<DynamicExportReportViewModel> result = null;
        readonly FormMain main;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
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
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDepartment;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnQuantity;
        private DevExpress.XtraEditors.TextEdit textEditFilePath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.SimpleButton simpleButtonChooseLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.Utils.ImageCollection imageCollection1;

        /// <summary>
        /// Builds the controls, applies captions, then fills the tree before the grid. The first
        /// grid load therefore runs with selectedEmployees still null.
        /// </summary>
        public IntegrationCentralGestTxt(FormMain main)
        {
            this.main = main;
            InitializeComponent();
            InitializeLanguageResource();
            // InitializeComponent leaves layoutControl1 suspended and outside this control, so it
            // is attached, docked and resumed here.
            this.Controls.Add(this.layoutControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.ResumeLayout(false);
            // The tree's container is hidden so that it shows only as popupContainerEdit1's
            // drop-down.
            this.popupContainerControl1.Hide();
            // Export remains off until a load binds at least one row.
            this.simpleButtonExport.Enabled = false;

            LoadEmployees();
            LoadGrid();
        }

        // INITIALIZE LANGUAGE RESOURCES
        public void InitializeLanguageResource()
        {
            // Only captions are set here; grid binding relies on the FieldName values in
            // InitializeComponent.
            this.gridColumnNumber.Caption = LanguageResource.Number;
            this.gridColumnDepartment.Caption = LanguageResource.Department;
            this.gridColumnName.Caption = LanguageResource.Person;
            this.gridColumnDate.Caption = LanguageResource.Date;
            this.gridColumnCode.Caption = LanguageResource.Code;
            this.gridColumnQuantity.Caption = LanguageResource.Quantity;
            this.gridColumnType.Caption = LanguageResource.Type;

            //GroupControl
            layoutControlGroup1.Text = LanguageResource.Filters;
            layoutControlItem2.Text = LanguageResource.InitialDate;
            layoutControlItem6.Text = LanguageResource.EndDate;
            layoutControlItem7.Text = LanguageResource.Employees;
            treeListColumnName.Caption = LanguageResource.Entity;

            //Buttons
            simpleButtonRefresh.Text = LanguageResource.Refresh;
            simpleButtonExport.Text = LanguageResource.Export;
            layoutControlItem9.Text = LanguageResource.Export;
            layoutControlItem10.Text = LanguageResource.Path + ":";
        }

        # region LoadEmployees
        // LOAD EMPLOYEES, GROUP BY THEIR DEPARTMENT
        private void LoadEmployees()
        {
            // Clearing first means a repeat call rebuilds the tree rather than appending to it.
            treeList1.ClearNodes();
            var department = new DepartmentAggregateManager().GetDepartmentsAndEmployeesNoDisabled();

            foreach (var d in department)
            {
                // Keeps only employees found in UserSession.idsEmployees. Departments left with
                // none are skipped entirely, so every root has at least one child.
                var temp = new HashSet<Guid>(d.Employees.Select(x => x.Id));
                temp.IntersectWith(UserSession.idsEmployees);
                if (temp.Count == 0)
                    continue;

                // The values fill columns in collection order (Type, Name, Number, Id), putting
                // the name in the visible Name column. The "department" type in the tag drives the
                // state image and the id collection.
                var departmentNode = treeList1.AppendNode(
                    new object[] { false, d.Name, d.Number },
                    null,
                    new NodeData()
                    {
                        Id = d.Id,
                        Name = d.Name,
                        Number = d.Number,
                        Type = "department"
                    });

                var employeeOnDepartment = d.Employees.Where(x => temp.Contains(x.Id));

                foreach (var em in employeeOnDepartment)
                {
                    // Children display "name - working id", e.g. "Name - 42", while the tag stores
                    // the id as text under type "employee".
                    treeList1.AppendNode(
                        new object[] { false, em.Name + " - " + em.WorkingId, em.WorkingId },
                        departmentNode,
                        new NodeData()
                        {
                            Id = em.Id,
                            Name = em.Name,
                            Number = em.WorkingId.ToString(),
                            Type = "employee"
                        });
                }
            }
        }

        /// <summary>
        /// Image 0 for departments, 1 for employees; untagged nodes are left alone.
        /// </summary>
        private void treeList1_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            var data = e.Node.Tag as NodeData;
            if (data == null) return;
            e.NodeImageIndex = data.Type == "department" ? 0 : 1;
        }

        /// <summary>
        /// Space goes through the same toggle as clicking the state image.
        /// </summary>
        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                CheckNode(treeList1.FocusedNode);
            }
        }

        /// <summary>
        /// Only a left click on the state image toggles. Focusing the node first keeps a following
        /// Space on the same node.
        /// </summary>
        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            var info = treeList1.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (info.Node == null) return;

            if (info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.StateImage)
            {
                treeList1.FocusedNode = info.Node;
                CheckNode(info.Node);
            }
        }

        /// <summary>
        /// Flips one node's check, then derives the popup text and every root's state from the
        /// whole tree. hasDepartment reads roots only and hasEmployees reads children only.
        /// Children alone make roots mirror their children, roots alone leave the roots as set, and
        /// a mix checks the whole tree when the toggled node is a root that just became checked.
        /// </summary>
        private void CheckNode(TreeListNode node)
        {
            if (node == null) return;

            var data = node.Tag as NodeData;
            if (data == null) return;

            // Inverts the current state; a null node or one lacking NodeData is ignored.
            bool isChecked = !node.Checked;
            node.Checked = isChecked;

            bool hasDepartment = treeList1.Nodes.Any(x => x.Checked);
            bool hasEmployees = treeList1.GetNodeList().Any(x => x.Checked && x.ParentNode != null);

            // Popup text: empty, Person, Department, or "Person, Department", depending on which
            // levels have checks.
            if (hasDepartment == false && hasEmployees == false)
            {
                popupContainerEdit1.Text = "";
            }
            else
            {
                if (!hasDepartment)
                    popupContainerEdit1.Text = LanguageResource.Person;
                else if (!hasEmployees)
                    popupContainerEdit1.Text = LanguageResource.Department;
                else
                    popupContainerEdit1.Text = LanguageResource.Person + ", " + LanguageResource.Department;
            }

            // Department roots, each adjusted according to the mode found above.
            var departments = treeList1.GetNodeList().Where(x => x.ParentNode == null);

            foreach (var dep in departments)
            {
                if (hasDepartment == false && hasEmployees == false)
                {
                    continue;
                }
                if (!hasDepartment)
                {
                    // Employees selected only
                    var empIds = GetAllCheckedEmployeeIds(dep);
                    // With no checked session child, a root with children is unchecked and a
                    // childless root shows indeterminate.
                    if (empIds.Count == 0)
                    {
                        if (dep.HasChildren == false)
                        {
                            dep.CheckState = CheckState.Indeterminate;
                        }
                        else
                            dep.CheckState = CheckState.Unchecked;
                    }
                    else
                    {
                        // Checked children versus all children: 1 of 4 gives indeterminate and 4
                        // of 4 gives checked.
                        int maxempscount = dep.Nodes.Count;
                        int empscount = empIds.Count;
                        if (empscount == maxempscount)
                        {
                            // TODOS SELECCIONADOS
                            dep.CheckState = CheckState.Checked;

                        }
                        else
                            // ALGUNS SELECCIONADOS
                            dep.CheckState = CheckState.Indeterminate;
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
                    // A freshly checked root triggers CheckAll over the whole tree and expands
                    // this root. Otherwise a root whose children are all unchecked is cleared.
                    if (node.Checked == true && node.ParentNode == null)
                    {
                        //Departamento Seccionado, por isso selecciona tudo
                        treeList1.CheckAll();
                        dep.ExpandAll();
                    }
                    else
                    {
                        var empIdsSet = new HashSet<Guid>(empIds);
                        empIdsSet.IntersectWith(UserSession.idsEmployees);
                        if (empIdsSet.Count == 0)
                        {
                            dep.CheckState = CheckState.Unchecked;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects, in child order, the ids of checked employee children of one root that are
        /// still in UserSession.idsEmployees. It also overwrites selectedEmployees with only these
        /// ids, so the field reflects the last root processed until the popup closes. A null root
        /// gives an empty list and empty field.
        /// </summary>
        private List<Guid> GetAllCheckedEmployeeIds(TreeListNode parentNode)
        {
            var idsEmployeesSet = new HashSet<Guid>(UserSession.idsEmployees);
            selectedEmployees = new ArrayList();
            var ids = new List<Guid>();
            if (parentNode == null)
                return ids;
            // Reads direct children only; the root's own check does not matter.
            var listEmployees = parentNode.Nodes.Where(x => x.Checked == true).ToList();

            foreach (var node in listEmployees)
            {
                var data = node.Tag as NodeData;
                if (data?.Type == "employee")
                {
                    if (idsEmployeesSet.Contains(data.Id))
                    {
                        ids.Add(data.Id);
                        selectedEmployees.Add(data.Id);
                    }
                }
            }

            return ids;
        }
        #endregion LoadEmployees

        #region Filters
        /// <summary>
        /// Reloads with the current dates and the current contents of selectedEmployees.
        /// </summary>
        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            LoadGrid();
        }

        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            ExportTxtFile();
        }
        #endregion Filters

        #region Export
        /// <summary>
        /// Runs the report for selectedEmployees and the date range and removes rows for employees
        /// outside the session set. It binds a display projection to the grid and stores the rows
        /// in result.
        /// </summary>
        private void LoadGrid()
        {
            // Both bounds are the editors' DateTime values; a start equal to the end is accepted.
            DateTime startDate = dateEditStart.SelectedText == "" ? dateEditStart.DateTime : dateEditStart.DateTime;
            DateTime endDate = dateEditStop.SelectedText == "" ? dateEditStop.DateTime : dateEditStop.DateTime;

            if (startDate > endDate)
            {
                XtraMessageBox.Show(LanguageResource.date_verification, LanguageResource.Message_Confirmation, MessageBoxButtons.OK);
                return;
            }

            var csharresult = new ImportExportManager().ReportDynamicExport(selectedEmployees, startDate, endDate, "");

            var idsEmployeesSet = new HashSet<System.Guid>(UserSession.idsEmployees);
            // Filtering in place keeps the grid and the export on the same rows.
            csharresult.RemoveAll(x => idsEmployeesSet.Contains(x.EmployeeId) == false);

            // Once cleared, the next Refresh sends an empty selection unless a popup close or a
            // tree toggle refills it.
            this.selectedEmployees?.Clear();

            // The projection is deferred, so labels and quantities are computed per row only when
            // enumerated. Property names must equal the grid FieldName values. Code is code and
            // name joined by a pipe, e.g. "7|Other".
            var query = csharresult.Select(x => new
            {
                x.EmployeeNumber,
                x.EmployeeName,
                Department = x.DepartmentName,
                Type = TypeToString((JustificationMotiveType)x.JustificationMotive),
                Date = x.Date.ToShortDateString(),
                Code = x.JustificationCode.ToString() + "|" + x.JustificationName.ToString(),
                Quantity = CalculateQuantity(x)
            });

            gridControl1.DataSource = query;
            result = csharresult;

            // Rows enable export; nothing in this method disables it again, so it stays enabled
            // after a later empty load.
            if (gridView1.RowCount > 0)
                this.simpleButtonExport.Enabled = true;
        }

        /// <summary>
        /// Localized labels for the four handled motive types; anything else becomes an empty
        /// string.
        /// </summary>
        private static string TypeToString(JustificationMotiveType type)
        {
            switch (type)
            {
                case JustificationMotiveType.Ferias:
                    return LanguageResource.Holidays;
                case JustificationMotiveType.EventoFamiliar:
                    return LanguageResource.Family;
                case JustificationMotiveType.Doenca:
                    return LanguageResource.Sick;
                case JustificationMotiveType.Outro:
                    return LanguageResource.Other;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Uses the justification duration if present. Otherwise it subtracts the worked duration
        /// from the shift's expected duration: 07:30 expected and 07:00 worked give 00:30. With no
        /// shift the expected value is zero, so the result is the negated worked duration. Each
        /// call looks the shift up again.
        /// </summary>
        private TimeSpan CalculateQuantity(DynamicExportReportViewModel x)
        {
            if (x.JustificationDuration != null)
            {
                return (TimeSpan)x.JustificationDuration;
            }

            TimeSpan expectedWorkDuration = new TimeSpan();
            var shi = GetShift(x, out ShiftHourInterval shiftHourInterval);
            if (shi != null)
                expectedWorkDuration = shi.ExpectedWorkDuration;

            return expectedWorkDuration - x.WorkDuration;
        }

        /// <summary>
        /// Finds the employee's shift on the record's date. It also outputs that day's hour
        /// interval, or null when there is no shift or no interval with that date.
        /// </summary>
        private Shift GetShift(DynamicExportReportViewModel x, out ShiftHourInterval shiftHourInterval)
        {
            DateInterval daterange = new DateInterval(x.Date, x.Date);
            var shift = new ShiftManager().ShiftTeamByEmployee(x.EmployeeId, x.Date, out _, out _);
            shiftHourInterval = null;

            if (shift == null)
                return null;

            var weeklyHours = shift.GetShiftHourIntervals(daterange);
            shiftHourInterval = weeklyHours.FirstOrDefault(r => r.Date == x.Date);

            return shift;
        }
        #endregion Export

        #region Form Events
        // CHOOSE OUTPUT FILE LOCATION
        private void simpleButtonChooseLocation_Click(object sender, EventArgs e)
        {
            // The dialog result is ignored. The resulting SelectedPath is shown, and if it is
            // non-empty it becomes the session download folder and an export starts immediately.
            this.folderBrowserDialog1.ShowDialog();
            this.textEditFilePath.Text = this.folderBrowserDialog1.SelectedPath;
            if (!string.IsNullOrEmpty(folderBrowserDialog1.SelectedPath))
            {
                UserSession.downloadsFolderPath = folderBrowserDialog1.SelectedPath;
                ExportTxtFile();
            }
        }

        private void popupContainerEdit1_Closed(object sender, ClosedEventArgs e)
        {
            // Checked employees are collected from every root department. With no checked
            // employee the selection becomes empty.
            selectedDepartments = new ArrayList();

            // ToList finishes all per-root calls before the ArrayList is created, so their resets
            // of the field do not truncate the combined list.
            selectedEmployees = new ArrayList(treeList1.Nodes.SelectMany(x => GetAllCheckedEmployeeIds(x)).ToList());
        }
        #endregion Form Events

        #region Import
        // EXPORT TO TXT FILE
        private void ExportTxtFile(string _txtHeadquarter = "")
        {
            // Failures anywhere in path building, folder creation or writing end in a message
            // carrying the exception text.
            try
            {
                DateTime startDate = dateEditStart.SelectedText == "" ? dateEditStart.DateTime : dateEditStart.DateTime;
                DateTime endDate = dateEditStop.SelectedText == "" ? dateEditStop.DateTime : dateEditStop.DateTime;

                if (endDate < startDate)
                {
                    XtraMessageBox.Show(LanguageResource.date_verification, LanguageResource.Message_Confirmation, MessageBoxButtons.OK);
                    return;
                }

                // With no completed load there are no rows, and the method returns without a
                // message.
                if (result == null)
                    return;

                // SelectedPath is set only through the dialog; editing the path box does not
                // change it.
                if (folderBrowserDialog1.SelectedPath.Equals("") == true)
                {
                    XtraMessageBox.Show(LanguageResource.Select_a_path, LanguageResource.Message_Confirmation, MessageBoxButtons.OK);
                    return;
                }


                string folderFinalPath = "";
                var sqlSetter = new global::track.infrastructure.DataSource.Setter();
                // Export setting 7 gives the flag, the sub-path and the suffix. With the flag on,
                // output goes to a new timestamped folder rather than replacing a file.
                var savefiles = sqlSetter.GetExportSettings(7);
                DialogResult dr = DialogResult.Yes;
                string yearValue = "";

                if (savefiles) { yearValue = startDate.Year.ToString(); }

                // This folder, the chosen path plus the sub-path plus the start year in
                // timestamped mode, is where the existence check looks.
                folderFinalPath = System.IO.Path.Combine(folderBrowserDialog1.SelectedPath, sqlSetter.GetExportPath(7) + yearValue);
                string filePath = "";
                // The configured suffix sits between the month and the extension, e.g. header +
                // "Y_3" + suffix + ".txt". A span crossing years uses "start_end" years instead of
                // Y.
                string fileSulfix = sqlSetter.GetExportSulfix(7);
                string fileName = LanguageResource.File_Header_1 + (endDate.Year != startDate.Year ? (startDate.Year + "_" + endDate.Year).ToString() : startDate.Year.ToString()) + "_" + startDate.Month + $"{fileSulfix}.txt";

                string finalFile = folderFinalPath + "\\" + fileName;
                filePath = finalFile;
                if (savefiles)
                {
                    // The timestamped folder is named from the headquarter text, the year and the
                    // current time, e.g. "_Y_ddMMyyyy_HHmmss" with the default empty headquarter.
                    folderFinalPath = System.IO.Path.Combine(folderBrowserDialog1.SelectedPath, sqlSetter.GetExportPath(7) + "\\" + _txtHeadquarter + "_" + yearValue + DateTime.Now.ToString("_ddMMyyyy_HHmmss"));
                }

                // If the file does not exist, timestamped mode creates the new folder and writes
                // there. Otherwise the file goes to finalFile, and the session folder becomes the
                // chosen path.
                if (!File.Exists(finalFile))
                {
                    dr = DialogResult.Yes;
                    if (savefiles)
                    {

                        if (!Directory.Exists(folderFinalPath)) { Directory.CreateDirectory(folderFinalPath); }
                        UserSession.downloadsFolderPath = folderFinalPath;
                        filePath = UserSession.downloadsFolderPath + "\\" + fileName;
                    }
                    else
                    {
                        UserSession.downloadsFolderPath = folderBrowserDialog1.SelectedPath;
                    }

                }
                else
                {
                    // If the file exists, timestamped mode makes a folder with the time placed
                    // before the year and writes there. Otherwise the user is asked whether to
                    // overwrite.
                    if (savefiles)
                    {
                        folderFinalPath = System.IO.Path.Combine(folderBrowserDialog1.SelectedPath, sqlSetter.GetExportPath(7) + "\\" + _txtHeadquarter + DateTime.Now.ToString("_ddMMyyyy_HHmmss") + "_" + yearValue);
                        if (!Directory.Exists(folderFinalPath)) { Directory.CreateDirectory(folderFinalPath); }
                        UserSession.downloadsFolderPath = folderFinalPath;
                        filePath = folderFinalPath + "\\" + fileName;
                    }
                    else
                    {
                        dr = XtraMessageBox.Show(LanguageResource.Files_Already_Exists, LanguageResource.Message_Confirmation, MessageBoxButtons.YesNo);
                    }
                }

                if (dr == DialogResult.Yes)
                {
                    // Writes one line per record, CRLF-separated, with no header and no trailing
                    // newline: number|code|date|motive|quantity. Date and quantity use default
                    // ToString, and the motive is the enum name.
                    string data = string.Join("\r\n", result.Select(x => x.EmployeeNumber.ToString() + "|" + x.JustificationCode.ToString() + "|" + x.Date + "|" + (JustificationMotiveType)x.JustificationMotive + "|" + CalculateQuantity(x)));

                    // A StreamWriter on a path creates the file or overwrites an existing one, so
                    // the prompt above is what decides replacement.
                    StreamWriter sw = new StreamWriter(filePath);

                    sw.Write(data);
                    sw.Dispose();
                    sw.Close();

                    // Reports the path actually written, which is the timestamped location when
                    // that mode is on.
                    XtraMessageBox.Show(LanguageResource.File_Saved_In + filePath, LanguageResource.Message_Confirmation, MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(LanguageResource.ErrorWhileExportingReport + ": " + ex);
            }
        }
        #endregion Import

        /// <summary>
        /// Disposing components also releases imageCollection1, which was registered with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the tree, grid, editors, event handlers and layout: filters and refresh on top,
        /// the grid in the middle, and path, browse and export at the bottom. Grid FieldName values
        /// must match LoadGrid's projected names, and the tree column order determines where
        /// AppendNode's values land. No Load handler is attached, so the constructor's loads are
        /// the only initial ones.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDepartment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.dateEditStop = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.textEditFilePath = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonChooseLocation = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.layoutControl1.SuspendLayout();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.popupContainerControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.dateEditStop);
            this.layoutControl1.Controls.Add(this.dateEditStart);
            this.layoutControl1.Controls.Add(this.popupContainerEdit1);
            this.layoutControl1.Controls.Add(this.textEditFilePath);
            this.layoutControl1.Controls.Add(this.simpleButtonChooseLocation);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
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
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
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
            // simpleButtonExport
            // 
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExport.Click += new System.EventHandler(this.simpleButtonExport_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNumber,
            this.gridColumnName,
            this.gridColumnDepartment,
            this.gridColumnType,
            this.gridColumnDate,
            this.gridColumnCode,
            this.gridColumnQuantity});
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
            // gridColumnName
            // 
            this.gridColumnName.FieldName = "EmployeeName";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            // 
            // gridColumnDepartment
            // 
            this.gridColumnDepartment.FieldName = "Department";
            this.gridColumnDepartment.Name = "gridColumnDepartment";
            this.gridColumnDepartment.Visible = true;
            this.gridColumnDepartment.VisibleIndex = 2;
            // 
            // gridColumnType
            // 
            this.gridColumnType.FieldName = "Type";
            this.gridColumnType.Name = "gridColumnType";
            this.gridColumnType.Visible = true;
            this.gridColumnType.VisibleIndex = 3;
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
            this.gridColumnCode.FieldName = "Code";
            this.gridColumnCode.Name = "gridColumnCode";
            this.gridColumnCode.Visible = true;
            this.gridColumnCode.VisibleIndex = 5;
            // 
            // gridColumnQuantity
            // 
            this.gridColumnQuantity.FieldName = "Quantity";
            this.gridColumnQuantity.Name = "gridColumnQuantity";
            this.gridColumnQuantity.Visible = true;
            this.gridColumnQuantity.VisibleIndex = 6;
            // 
            // simpleButtonRefresh
            // 
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            this.simpleButtonRefresh.Click += new System.EventHandler(this.simpleButtonRefresh_Click);
            // 
            // dateEditStop
            // 
            this.dateEditStop.Name = "dateEditStop";
            this.dateEditStop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // dateEditStart
            // 
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.popupContainerEdit1.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.popupContainerEdit1_Closed);
            // 
            // textEditFilePath
            // 
            this.textEditFilePath.Name = "textEditFilePath";
            // 
            // simpleButtonChooseLocation
            // 
            this.simpleButtonChooseLocation.Name = "simpleButtonChooseLocation";
            this.simpleButtonChooseLocation.Text = "...";
            this.simpleButtonChooseLocation.Click += new System.EventHandler(this.simpleButtonChooseLocation_Click);
            // 
            // layout items
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem2.Control = this.dateEditStart;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem5.Control = this.simpleButtonRefresh;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.TextVisible = false;
            this.layoutControlItem6.Control = this.dateEditStop;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem7.Control = this.popupContainerEdit1;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem8.Control = this.simpleButtonExport;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            this.layoutControlItem9.Control = this.textEditFilePath;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem10.Control = this.simpleButtonChooseLocation;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.AddItem(this.layoutControlItem2);
            this.layoutControlGroup1.AddItem(this.layoutControlItem6, this.layoutControlItem2, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup1.AddItem(this.layoutControlItem7, this.layoutControlItem6, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup1.AddItem(this.layoutControlItem5, this.layoutControlItem7, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup1.AddItem(this.layoutControlItem1);
            this.layoutControlGroup1.AddItem(this.layoutControlItem9);
            this.layoutControlGroup1.AddItem(this.layoutControlItem10, this.layoutControlItem9, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup1.AddItem(this.emptySpaceItem1, this.layoutControlItem10, DevExpress.XtraLayout.Utils.InsertType.Right);
            this.layoutControlGroup1.AddItem(this.layoutControlItem8, this.emptySpaceItem1, DevExpress.XtraLayout.Utils.InsertType.Right);
            // 
            // IntegrationCentralGestTxt
            // 
            this.Name = "IntegrationCentralGestTxt";
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
