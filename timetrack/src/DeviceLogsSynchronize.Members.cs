/*
 * Reads clockings from the selected terminal, a CSV file or an Excel sheet into a general-log
 * table, and then stores the new ones as movements. File lines and Excel rows go through AddLogRow
 * into a fresh table. Terminal records come from the device, and Evaluate copies the log, adding
 * the employee, display and Imported columns that the grids bind to. Loaded keeps file results in
 * newMovs. selectedDev, set by the device lookup, is what EvaluateMovements reads.
 * MovementBatchImporter expects a table that has passed through Evaluate, since it reads the
 * Imported and IdEmployee columns that Evaluate adds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelDataReader;
using track.domain.Entities;
using track.domain.Enums;

namespace time.track
{
    /// <summary>
    /// The members of the terminal-log screen that its other half calls: its controls, the reading of
    /// the clockings (from the selected terminal, an Excel or a CSV file), their evaluation against the
    /// employees and the movements already stored, and the wait state while the workers run.
    /// </summary>
    public partial class DeviceLogsSynchronize
    {
        private DevExpress.XtraTab.XtraTabControl xtraTabControlImport;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDetails;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageFile;

        /// <summary>
        /// Callbacks the batch importer is given to size, step and label a progress bar; each one
        /// may be null.
        /// </summary>
        public delegate void MaxValueBarHandler(int maximum);
        public delegate void StepBarHandler();
        public delegate void SetValueBarHandler(int value);
        public delegate void SetProgressTextHandler(string text);
        public delegate void SetProgressVisibleHandler(bool visible);

        /// <summary>
        /// The grid columns' FieldName strings must match the column names created in Evaluate and
        /// the log table, or the cells stay empty. The two workers are wired here to their DoWork
        /// and completion handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlImportedMovs = new DevExpress.XtraGrid.GridControl();
            this.gridViewImportedMovs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlNewMovs = new DevExpress.XtraGrid.GridControl();
            this.gridViewNewMovs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonSynchronize = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonClear = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonImport = new DevExpress.XtraEditors.SimpleButton();
            this.lookUpEditDevices = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.textEditFile = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonLoadFromFile = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroupFile = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupDevice = new DevExpress.XtraLayout.LayoutControlGroup();
            this.gridColumnEmployeeNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAuthType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMovtype = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gridColumnTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnDwEnrollNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNameEmployee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDwVerifyMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridColumnDwInOUTMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridColumnDwDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBox4 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.lookUpEditDeviceSource = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditFilterPeriod = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditOnlyNotImported = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditForceImport = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridColumnImported = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonCreateTask = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtraTabControlImport = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageDetails = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageFile = new DevExpress.XtraTab.XtraTabPage();
            this._workerEvaluateMovements = new System.ComponentModel.BackgroundWorker();
            this._workerSaveMovements = new System.ComponentModel.BackgroundWorker();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            this.groupControl1.Name = "groupControl1";
            this.layoutControl1.Name = "layoutControl1";
            this.gridControlImportedMovs.Name = "gridControlImportedMovs";
            this.gridViewImportedMovs.Name = "gridViewImportedMovs";
            this.gridControlNewMovs.Name = "gridControlNewMovs";
            this.gridViewNewMovs.Name = "gridViewNewMovs";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.simpleButtonSynchronize.Name = "simpleButtonSynchronize";
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.simpleButtonClear.Name = "simpleButtonClear";
            this.simpleButtonImport.Name = "simpleButtonImport";
            this.lookUpEditDevices.Name = "lookUpEditDevices";
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.textEditFile.Name = "textEditFile";
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.simpleButtonLoadFromFile.Name = "simpleButtonLoadFromFile";
            this.layoutControlGroupFile.Name = "layoutControlGroupFile";
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlGroupDevice.Name = "layoutControlGroupDevice";
            this.gridColumnEmployeeNumber.Name = "gridColumnEmployeeNumber";
            this.gridColumnAuthType.Name = "gridColumnAuthType";
            this.gridColumnMovtype.Name = "gridColumnMovtype";
            this.gridColumnDate.Name = "gridColumnDate";
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.gridColumnTime.Name = "gridColumnTime";
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            this.gridColumnDwEnrollNumber.Name = "gridColumnDwEnrollNumber";
            this.gridColumnNameEmployee.Name = "gridColumnNameEmployee";
            this.gridColumnDwVerifyMode.Name = "gridColumnDwVerifyMode";
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            this.gridColumnDwInOUTMode.Name = "gridColumnDwInOUTMode";
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.gridColumnDwDate.Name = "gridColumnDwDate";
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repositoryItemImageComboBox3.Name = "repositoryItemImageComboBox3";
            this.repositoryItemImageComboBox4.Name = "repositoryItemImageComboBox4";
            this.lookUpEditDeviceSource.Name = "lookUpEditDeviceSource";
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.dateEditEnd.Name = "dateEditEnd";
            this.dateEditStart.Name = "dateEditStart";
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.checkEditFilterPeriod.Name = "checkEditFilterPeriod";
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.checkEditOnlyNotImported.Name = "checkEditOnlyNotImported";
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.checkEditForceImport.Name = "checkEditForceImport";
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.gridColumnImported.Name = "gridColumnImported";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.simpleButtonCreateTask.Name = "simpleButtonCreateTask";
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.gridColumnEmployeeNumber.FieldName = "EmployeeNumber";
            this.gridColumnEmployeeNumber.Visible = true;
            this.gridColumnAuthType.FieldName = "AuthType";
            this.gridColumnAuthType.Visible = true;
            this.gridColumnMovtype.FieldName = "MovType";
            this.gridColumnMovtype.Visible = true;
            this.gridColumnDate.FieldName = "Date";
            this.gridColumnDate.Visible = true;
            this.gridColumnTime.FieldName = "Time";
            this.gridColumnTime.Visible = true;
            this.gridColumnDwEnrollNumber.FieldName = "dwEnrollNumber";
            this.gridColumnDwEnrollNumber.Visible = true;
            this.gridColumnNameEmployee.FieldName = "NameEmployee";
            this.gridColumnNameEmployee.Visible = true;
            this.gridColumnDwVerifyMode.FieldName = "dwVerifyMode";
            this.gridColumnDwVerifyMode.Visible = true;
            this.gridColumnDwInOUTMode.FieldName = "dwInOUTMode";
            this.gridColumnDwInOUTMode.Visible = true;
            this.gridColumnDwDate.FieldName = "dwDate";
            this.gridColumnDwDate.Visible = true;
            this.gridColumnImported.FieldName = "Imported";
            this.gridColumnImported.Visible = true;
            this.gridColumnDate.ColumnEdit = this.repositoryItemDateEdit1;
            this.gridColumnTime.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnImported.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridControlImportedMovs.MainView = this.gridViewImportedMovs;
            this.gridControlImportedMovs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewImportedMovs.OptionsBehavior.Editable = false;
            this.gridControlNewMovs.MainView = this.gridViewNewMovs;
            this.gridControlNewMovs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewNewMovs.OptionsBehavior.Editable = false;
            this.gridControlNewMovs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemCheckEdit1, this.repositoryItemDateEdit1, this.repositoryItemTimeEdit1 });
            this.checkEditFilterPeriod.Text = "";
            // The device page: the device, the period filter, what is read, and the records read.
            var devicePanel = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Top, AutoSize = true, Name = "flowLayoutPanelDevice" };
            devicePanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.lookUpEditDeviceSource, this.checkEditFilterPeriod, this.dateEditStart, this.dateEditEnd, this.checkEditOnlyNotImported, this.checkEditForceImport });
            this.xtraTabPageDetails.Name = "xtraTabPageDetails";
            this.xtraTabPageDetails.Controls.Add(this.gridControlImportedMovs);
            this.xtraTabPageDetails.Controls.Add(devicePanel);
            // The file page: the file and the records loaded from it.
            var filePanel = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Top, AutoSize = true, Name = "flowLayoutPanelFile" };
            filePanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.textEditFile, this.simpleButtonLoadFromFile });
            this.xtraTabPageFile.Name = "xtraTabPageFile";
            this.xtraTabPageFile.Controls.Add(this.gridControlNewMovs);
            this.xtraTabPageFile.Controls.Add(filePanel);
            this.xtraTabControlImport.Name = "xtraTabControlImport";
            this.xtraTabControlImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlImport.TabPages.Add(this.xtraTabPageDetails);
            this.xtraTabControlImport.TabPages.Add(this.xtraTabPageFile);
            var buttons = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Bottom, AutoSize = true, Name = "flowLayoutPanelButtons" };
            buttons.Controls.AddRange(new System.Windows.Forms.Control[] { this.simpleButtonImport, this.simpleButtonSave, this.simpleButtonCancel, this.simpleButtonSynchronize, this.simpleButtonClear, this.simpleButtonCreateTask });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Controls.Add(this.xtraTabControlImport);
            this.layoutControl1.Controls.Add(buttons);
            this.layoutControlItem1.Control = this.lookUpEditDeviceSource;
            this.layoutControlItem3.Control = this.gridControlImportedMovs;
            this.layoutControlItem8.Control = this.gridControlNewMovs;
            this.layoutControlItem18.Control = this.checkEditOnlyNotImported;
            this.layoutControlItem19.Control = this.checkEditForceImport;
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            this.simpleButtonLoadFromFile.Click += new System.EventHandler(this.simpleButtonLoadFromFile_Click);
            this.simpleButtonImport.Click += new System.EventHandler(this.simpleButtonImport_Click);
            this.lookUpEditDeviceSource.EditValueChanged += new System.EventHandler(this.lookUpEditDeviceSource_EditValueChanged);
            this._workerEvaluateMovements.DoWork += new System.ComponentModel.DoWorkEventHandler(this._workerEvaluateMovements_DoWork);
            this._workerEvaluateMovements.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._workerEvaluateMovements_RunWorkerCompleted);
            this._workerSaveMovements.DoWork += new System.ComponentModel.DoWorkEventHandler(this._workerSaveMovements_DoWork);
            this._workerSaveMovements.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._workerSaveMovements_RunWorkerCompleted);
            this.Load += new System.EventHandler(this.DeviceLogsSynchronize_Load);
            this.Controls.Add(this.groupControl1);
            this.Name = "DeviceLogsSynchronize";
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void DeviceLogsSynchronize_Load(object sender, EventArgs e)
        {
            this.InitializeDevices();
            // The filter period is set up before UpdateEnabledDateTimeEdits runs, which comes
            // last.
            this.InitializeFilterPeriod();
            this.InitializePerformance();
            this.UpdateEnabledDateTimeEdits();
        }

        private void lookUpEditDeviceSource_EditValueChanged(object sender, EventArgs e)
        {
            // EditValue may be the connection itself or only its number; the number is matched
            // against main's connections. selectedDev becomes null when main is null or nothing
            // matches, and EvaluateMovements then returns null.
            this.selectedDev = this.lookUpEditDeviceSource.EditValue as DeviceConnections.DeviceConnection
                ?? this.main?.DevConnections.FirstOrDefault(d => Equals(d.number, this.lookUpEditDeviceSource.EditValue));
        }

        private void UpdateEnabledSimpleButtons(bool enabled)
        {
            // Locks or unlocks every action button, the device choice and the period check
            // together.
            this.simpleButtonImport.Enabled = enabled;
            this.simpleButtonSave.Enabled = enabled;
            this.simpleButtonCancel.Enabled = enabled;
            this.simpleButtonSynchronize.Enabled = enabled;
            this.simpleButtonCreateTask.Enabled = enabled;
            this.lookUpEditDeviceSource.Enabled = enabled;
            this.checkEditFilterPeriod.Enabled = enabled;
        }

        /// <summary>Shows that the screen works (wait cursor) until stopRotation.</summary>
        private void UpdateAndStartRotation()
        {
            this.Cursor = Cursors.WaitCursor;
            this.UseWaitCursor = true;
        }

        private void stopRotation()
        {
            // Undoes UpdateAndStartRotation by resetting both the wait flag and the cursor.
            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
        }

        /// <summary>Empties the records read and loaded.</summary>
        private void ClearCollectionsMovements()
        {
            // Clearing newMovs as well as both grid sources leaves no loaded file records behind.
            this.newMovs = null;
            this.gridControlNewMovs.DataSource = null;
            this.gridControlImportedMovs.DataSource = null;
            this.textEditFile.Text = string.Empty;
        }

        /// <summary>
        /// The clockings of the selected terminal: only those not read before (entry 11 of the
        /// settings), else its whole log, in the filter period when it is checked; evaluated. Null
        /// when no terminal is selected or it does not answer.
        /// </summary>
        private DataTable EvaluateMovements()
        {
            DeviceConnections.DeviceConnection device = this.selectedDev;
            // Connects only when not already connected; a failed connection gives null, just like
            // having no terminal selected.
            if (device == null || (!device.Connected && !device.ConnectEthernet()))
            {
                return null;
            }
            // The period end becomes the last second of the chosen day, so the end day counts in
            // full: an end date at noon yields 23:59:59 of that day. The start date drops its time
            // part.
            DataTable log = this.checkEditOnlyNotImported.Checked
                ? device.GetNewRecords()
                : device.GetGeneralLogData(this.checkEditFilterPeriod.Checked, this.dateEditStart.DateTime.Date, this.dateEditEnd.DateTime.Date.AddDays(1).AddSeconds(-1));
            return log == null ? null : Evaluate(log);
        }

        /// <summary>Clockings of a CSV file: a line each, enrol number then date and time (separated by ';' or ','), then optionally verify mode and in/out mode; a first line of titles is skipped.</summary>
        private DataTable ImportMovementsFromCsv(string fileName)
        {
            DataTable log = AccessUtils.AccessUtils.GenerateGeneralLogTable();
            // Blank lines are skipped here. A title line is dropped later, because its first field
            // is not an integer.
            foreach (string line in File.ReadAllLines(fileName).Where(l => !string.IsNullOrWhiteSpace(l)))
            {
                // The separator is picked per line: ';' if the line contains one, else ','. For
                // example, ` "15" ; 2 ` gives the fields "15" and "2".
                string[] fields = line.Split(line.Contains(";") ? ';' : ',').Select(f => f.Trim().Trim('"')).ToArray();
                AddLogRow(log, fields.Cast<object>().ToArray());
            }
            return this.Loaded(fileName, log);
        }

        /// <summary>Clockings of the first sheet of an Excel file, in the columns of the CSV file.</summary>
        private DataTable ImportMovementsFromXlsx(string fileName)
        {
            DataTable log = AccessUtils.AccessUtils.GenerateGeneralLogTable();
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // Every row is read, a title row included; AddLogRow rejects rows that do not
                // start with an enrol number.
                while (reader.Read())
                {
                    // At most four cells are taken per row. A row with fewer than two cells is
                    // later dropped.
                    var fields = new object[Math.Min(reader.FieldCount, 4)];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        fields[i] = reader.GetValue(i);
                    }
                    AddLogRow(log, fields);
                }
            }
            return this.Loaded(fileName, log);
        }

        private DataTable Loaded(string fileName, DataTable log)
        {
            // Shows the file name and keeps the evaluated table in newMovs.
            this.textEditFile.Text = fileName;
            this.newMovs = Evaluate(log);
            return this.newMovs;
        }

        private static void AddLogRow(DataTable log, object[] fields)
        {
            // Rows whose first field is missing or not an integer are silently skipped. An Excel
            // number such as 15.5 becomes "15.5" and fails this check.
            if (fields.Length < 2 || fields[0] == null || !int.TryParse(Convert.ToString(fields[0], CultureInfo.InvariantCulture), out _))
            {
                return;
            }
            DateTime date;
            // Excel cells may already hold a DateTime. Text is tried with the invariant culture
            // first, then with the current culture; if both fail, the row is dropped.
            if (fields[1] is DateTime value)
            {
                date = value;
            }
            else if (!DateTime.TryParse(Convert.ToString(fields[1]), CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                && !DateTime.TryParse(Convert.ToString(fields[1]), out date))
            {
                return;
            }
            // Missing or non-numeric modes default to verify mode 1 and in/out mode 0. Work code
            // is always 0 for file records.
            int verify = fields.Length > 2 && int.TryParse(Convert.ToString(fields[2]), out int v) ? v : 1;
            int inOut = fields.Length > 3 && int.TryParse(Convert.ToString(fields[3]), out int io) ? io : 0;
            DataRow row = log.NewRow();
            row["dwEnrollNumber"] = Convert.ToString(fields[0], CultureInfo.InvariantCulture);
            row["dwVerifyMode"] = verify;
            row["dwInOUTMode"] = inOut;
            row["dwWorkCode"] = 0;
            row["dwDate"] = date;
            log.Rows.Add(row);
        }

        /// <summary>
        /// Each clocking with its employee (by number: id, number, name) and whether it is stored
        /// already as a movement (Imported); clockings of no known employee stay, without employee.
        /// </summary>
        private static DataTable Evaluate(DataTable log)
        {
            global::track.composition.Logic logic = Parametro.appLogic.Logic;
            // Only employees that are not deleted are matched. If two share a number, the first
            // one returned is kept.
            Dictionary<int, EmployeeDto> employees = logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null)
                .GroupBy(e => e.Number).ToDictionary(g => g.Key, g => g.First());
            // The input log is copied, so it keeps only its own columns.
            DataTable table = log.Copy();
            table.Columns.Add("Imported", typeof(bool));
            table.Columns.Add("IdEmployee", typeof(Guid));
            table.Columns.Add("EmployeeNumber", typeof(string));
            table.Columns.Add("NameEmployee", typeof(string));
            table.Columns.Add("AuthType", typeof(string));
            table.Columns.Add("MovType", typeof(string));
            table.Columns.Add("Date", typeof(DateTime));
            table.Columns.Add("Time", typeof(DateTime));
            foreach (DataRow row in table.Rows)
            {
                // The cast needs dwDate to be a DateTime; AddLogRow guarantees this for file rows.
                var date = (DateTime)row["dwDate"];
                row["Date"] = date.Date;
                row["Time"] = date;
                row["AuthType"] = Convert.ToString(row["dwVerifyMode"]);
                row["MovType"] = Convert.ToString(row["dwInOUTMode"]);
                // Rows of unknown employees stay Imported false with IdEmployee null, and the
                // importer skips them.
                row["Imported"] = false;
                if (int.TryParse(Convert.ToString(row["dwEnrollNumber"]), out int number) && employees.TryGetValue(number, out EmployeeDto employee))
                {
                    row["IdEmployee"] = employee.Id;
                    row["EmployeeNumber"] = employee.Number.ToString();
                    row["NameEmployee"] = employee.Name;
                    // Marked as imported when the repository returns a movement for this employee
                    // and the clocking's date and time.
                    row["Imported"] = logic.MovementRepository.GetByEmployeeAndDate(employee.Id, date) != null;
                }
            }
            return table;
        }
    }

    /// <summary>
    /// Stores the evaluated clockings not stored yet as movements (004 Core.AddMovementDto, source
    /// timeclock), marking each stored one Imported, and reports the progress through the handlers given.
    /// </summary>
    public static class MovementBatchImporter
    {
        public static void _backgroundWorkerInsertMovementsBatch_DoWork(DataTable movements, DeviceLogsSynchronize.MaxValueBarHandler maxValueBar, DeviceLogsSynchronize.StepBarHandler stepBar,
            DeviceLogsSynchronize.SetValueBarHandler setValueBar, DeviceLogsSynchronize.SetProgressTextHandler setProgressText, DeviceLogsSynchronize.SetProgressVisibleHandler setProgressVisible)
        {
            // With no table, nothing is stored and the progress bar is left untouched.
            if (movements == null)
            {
                return;
            }
            global::track.composition.Logic logic = Parametro.appLogic.Logic;
            setProgressVisible?.Invoke(true);
            // The bar's maximum is the number of rows, and every row steps it, skipped ones
            // included, so the bar ends full.
            maxValueBar?.Invoke(movements.Rows.Count);
            setValueBar?.Invoke(0);
            int stored = 0;
            foreach (DataRow row in movements.Rows)
            {
                // `is true` treats a null Imported as not imported, and `is Guid` skips rows
                // without an employee.
                if (!(row["Imported"] is true) && row["IdEmployee"] is Guid idEmployee)
                {
                    // Reads dwWorkCode, so the table must carry that column. A failed add leaves
                    // the row unmarked, so a later run tries it again.
                    ResultDto<MovementDto> result = logic.Core.AddMovementDto((DateTime)row["dwDate"], idEmployee, MovementSource.Timeclock, workCode: Convert.ToString(row["dwWorkCode"]));
                    if (result.Success)
                    {
                        row["Imported"] = true;
                        stored++;
                    }
                }
                stepBar?.Invoke();
                // The text shows how many movements have been stored so far, not the number of
                // rows processed.
                setProgressText?.Invoke(stored.ToString());
            }
            setProgressVisible?.Invoke(false);
        }
    }
}
