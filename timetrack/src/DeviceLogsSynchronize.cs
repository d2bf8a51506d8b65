/*
 * A user control that loads clocking movements from a device source or from a CSV or Excel file,
 * shows them in two grids and hands them to a batch importer for saving. The period-filter dates,
 * the filter checkbox and the paired only-not-imported and force-import boxes start from entries
 * 6, 7, 9 and 11 of the shared configuration list, and entries 9 and 11 are written back. On the
 * first tab, the import and cancel buttons lock the inputs, call UpdateAndStartRotation and run
 * _workerEvaluateMovements, whose result is kept in newMovs. On the other tab, the import button
 * passes newMovs to _workerSaveMovements. Each completion handler unlocks the inputs and calls
 * stopRotation.
 */
using DataLayer;
using DevExpress.XtraEditors;
using ExcelDataReader;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class DeviceLogsSynchronize : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Main form reference set through setFormMainReference; InitializeDevices reads its
        /// DevConnections, so the reference must be set before that method runs.
        /// </summary>
        private FormMain main;
        private DeviceConnections.DeviceConnection selectedDev;
        /// <summary>
        /// Movement table shared by both workers: _workerEvaluateMovements writes it on a
        /// background thread, its completion handler binds it, and _workerSaveMovements later reads
        /// it. The import button's save branch treats null or zero rows as nothing to save.
        /// </summary>
        private DataTable newMovs;
        private readonly FileREWR file;
        private ArrayList confiFile;
        /// <summary>
        /// These five progress handlers are passed unchanged to MovementBatchImporter by
        /// _workerSaveMovements_DoWork, so the importer reports progress through whatever they hold
        /// when saving starts.
        /// </summary>
        private DeviceLogsSynchronize.MaxValueBarHandler _maxValueBar;
        private DeviceLogsSynchronize.StepBarHandler _stepBar;
        private DeviceLogsSynchronize.SetValueBarHandler _setValueBar;
        private DeviceLogsSynchronize.SetProgressTextHandler _setProgressText;
        private DeviceLogsSynchronize.SetProgressVisibleHandler _setProgressVisible;
        /// <summary>
        /// The evaluate worker fills newMovs and the save worker stores it. RunWorkerAsync throws
        /// if a worker is already busy, so the click handlers switch the inputs off before starting
        /// one.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _workerEvaluateMovements;
        private System.ComponentModel.BackgroundWorker _workerSaveMovements;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl gridControlImportedMovs;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewImportedMovs;
        private DevExpress.XtraGrid.GridControl gridControlNewMovs;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewNewMovs;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSynchronize;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClear;
        private DevExpress.XtraEditors.SimpleButton simpleButtonImport;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditDevices;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraEditors.TextEdit textEditFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLoadFromFile;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDevice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEmployeeNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAuthType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMovtype;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTime;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDwEnrollNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNameEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDwVerifyMode;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDwInOUTMode;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDwDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox3;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox4;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditDeviceSource;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.DateEdit dateEditEnd;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraEditors.CheckEdit checkEditFilterPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.CheckEdit checkEditOnlyNotImported;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraEditors.CheckEdit checkEditForceImport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnImported;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCreateTask;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;

        /// <summary>
        /// InitializeComponent must run first, because FormMain.SetInitialFormStatus receives this
        /// control with its child controls already created.
        /// </summary>
        public DeviceLogsSynchronize()
        {
            this.InitializeComponent();
            FormMain.SetInitialFormStatus(this);
        }

        /// <summary>
        /// Public entry point for applying the localized texts; it only forwards to
        /// LanguageInitialize.
        /// </summary>
        public void InitializeLanguageResource()
        {
            LanguageInitialize();
        }

        /// <summary>
        /// Sets captions, tooltips and column widths from ConfigurationMessage and confi. It also
        /// places the column objects into the grid views, so it shapes the grids as well as their
        /// texts.
        /// </summary>
        private void LanguageInitialize()
        {
            this.xtraTabPageDetails.Text = ConfigurationMessage.Details;
            this.layoutControlItem1.Text = ConfigurationMessage.MachinesLabel;
            this.layoutControlItem3.Text = ConfigurationMessage.RecordsLabel;
            this.layoutControlItem8.Text = confi.imported;
            this.gridViewImportedMovs.GroupPanelText = ConfigurationMessage.GroupPanelText;
            // This view gets all ten movement columns. Several of the same column objects, such as
            // gridColumnDwEnrollNumber and gridColumnDwDate, are added to gridViewNewMovs further
            // down.
            this.gridViewImportedMovs.Columns.Add(this.gridColumnEmployeeNumber);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnAuthType);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnMovtype);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnDate);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnTime);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnDwEnrollNumber);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnNameEmployee);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnDwVerifyMode);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnDwInOUTMode);
            this.gridViewImportedMovs.Columns.Add(this.gridColumnDwDate);

            this.gridColumnEmployeeNumber.Width = 120;
            this.gridColumnAuthType.Width = 120;
            this.gridColumnMovtype.Width = 120;
            this.gridColumnDate.Width = 100;
            this.gridColumnTime.Width = 100;
            this.gridColumnDwEnrollNumber.Width = 120;
            this.gridColumnDwVerifyMode.Width = 120;
            this.gridColumnDwInOUTMode.Width = 120;
            this.gridColumnDwDate.Width = 100;

            this.gridColumnEmployeeNumber.Caption = ConfigurationMessage.EmployeeNumberLabel;
            this.gridColumnAuthType.Caption = ConfigurationMessage.Authtype;
            this.gridColumnMovtype.Caption = ConfigurationMessage.MovementType;
            this.gridColumnDate.Caption = ConfigurationMessage.Date;
            this.gridColumnTime.Caption = ConfigurationMessage.Time;
            this.gridColumnDwEnrollNumber.Caption = ConfigurationMessage.EmployeeNumberLabel;
            this.gridColumnNameEmployee.Caption = ConfigurationMessage.EmployeeName;
            this.gridColumnDwVerifyMode.Caption = ConfigurationMessage.ValidationMethod;
            this.gridColumnDwInOUTMode.Caption = ConfigurationMessage.Movement;
            this.gridColumnDwDate.Caption = ConfigurationMessage.DevicelogDate;

            // The second view starts with the status column followed by the device-log columns.
            // Their widths and captions are set again below, with the same values as above.
            this.gridViewNewMovs.GroupPanelText = ConfigurationMessage.GroupPanelText;
            this.gridViewNewMovs.Columns.Add(this.gridColumnImported);
            this.gridViewNewMovs.Columns.Add(this.gridColumnDwEnrollNumber);
            this.gridViewNewMovs.Columns.Add(this.gridColumnNameEmployee);
            this.gridViewNewMovs.Columns.Add(this.gridColumnDwVerifyMode);
            this.gridViewNewMovs.Columns.Add(this.gridColumnDwInOUTMode);
            this.gridViewNewMovs.Columns.Add(this.gridColumnDwDate);

            this.gridColumnDwEnrollNumber.Width = 120;
            this.gridColumnDwVerifyMode.Width = 120;
            this.gridColumnDwInOUTMode.Width = 120;
            this.gridColumnDwDate.Width = 100;

            this.gridColumnImported.Caption = ConfigurationMessage.Status;

            this.gridColumnDwEnrollNumber.Caption = ConfigurationMessage.EmployeeNumberLabel;
            this.gridColumnNameEmployee.Caption = ConfigurationMessage.EmployeeName;
            this.gridColumnDwVerifyMode.Caption = ConfigurationMessage.ValidationMethod;
            this.gridColumnDwInOUTMode.Caption = ConfigurationMessage.Movement;
            this.gridColumnDwDate.Caption = ConfigurationMessage.DevicelogDate;

            this.simpleButtonCancel.Text = ConfigurationMessage.Cancel;
            this.simpleButtonClear.Text = ConfigurationMessage.Clear;
            this.layoutControlItem2.Text = ConfigurationMessage.EmployeeSelectTitle;

            this.simpleButtonImport.Text = ConfigurationMessage.Import;
            this.simpleButtonSynchronize.Text = ConfigurationMessage.Synchronize;

            this.layoutControlItem4.Text = ConfigurationMessage.Machine;
            this.layoutControlItem5.Text = ConfigurationMessage.table;
            this.layoutControlItem6.Text = ConfigurationMessage.quantity;
            this.layoutControlItem7.Text = ConfigurationMessage.TemplateName;

            this.dateEditStart.ToolTip = ConfigurationMessage.ImportSynchronizeFilterToolTip;
            this.dateEditEnd.ToolTip = ConfigurationMessage.ImportSynchronizeFilterToolTip;
            this.checkEditFilterPeriod.ToolTip = ConfigurationMessage.ImportSynchronizeFilterToolTip;
            // The disabled colours matter because UpdateEnabledDateTimeEdits switches these date
            // edits off whenever the period filter is unchecked.
            this.dateEditStart.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.dateEditStart.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.GrayText;
            this.dateEditEnd.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.dateEditEnd.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.GrayText;

            // Performance
            this.layoutControlItem18.ToolTip = ConfigurationMessage.OnlyNotImportedToolTip;
            this.layoutControlItem19.ToolTip = ConfigurationMessage.ForceImportToolTip;

            this.simpleButtonCreateTask.Text = ConfigurationMessage.CreateTask;
        }

        /// <summary>
        /// Must be called before InitializeDevices, which dereferences main without a null check.
        /// </summary>
        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
        }

        /// <summary>
        /// Binds the device-source lookup to the active device connections and preselects one,
        /// either by the configured description or by taking the first list entry.
        /// </summary>
        private void InitializeDevices()
        {
            // Only active connections are offered. The lookup's EditValue is therefore a
            // connection number, not a connection object.
            this.lookUpEditDeviceSource.Properties.DataSource = main.DevConnections.Where(x => x.active).ToList();
            this.lookUpEditDeviceSource.Properties.ValueMember = "number";

            // Mostrar a descrição mas retornar o number:
            this.lookUpEditDeviceSource.Properties.DisplayMember = "description";

            switch (AppSettings.Settings.ModuleType)
            {
                case ModuleType.multimedia:
                    // The search runs over all connections, including inactive ones, and matches
                    // by description only. If no description matches, FindIndex returns -1 and
                    // nothing is preselected.
                    int indexDeviceConfig = main.DevConnections.FindIndex(x => x.description == AppSettings.Settings.DeviceDescription);
                    if (indexDeviceConfig >= 0)
                        this.lookUpEditDeviceSource.EditValue = main.DevConnections[indexDeviceConfig].number;

                    break;
                default:
                    // When the list is empty, or its first entry is not a DeviceConnection, the
                    // lookup is left without a value.
                    if (this.lookUpEditDeviceSource.Properties.DataSource is System.Collections.IList list && list.Count > 0)
                    {
                        if (list[0] is DeviceConnections.DeviceConnection)
                        {
                            this.lookUpEditDeviceSource.EditValue = ((DeviceConnections.DeviceConnection)list[0]).number;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills the period-filter dates and checkbox from configuration entries 6, 7 and 9, with
        /// defaults based on today shifted back one month.
        /// </summary>
        private void InitializeFilterPeriod()
        {
            // This local list hides the confiFile field, so the field is neither read nor changed
            // here. Entries 6, 7 and 9 must exist, or the indexer throws.
            System.Collections.ArrayList confiFile = DataLayer.configFile.GetConfig();
            // Despite its name, this is today's date minus one month, not the first day of that
            // month. For example, on the 15th it is the 15th of the previous month, and on the
            // 31st after a 30-day month it is clamped to the 30th.
            DateTime lastMonthStart = DateTime.Today.AddMonths(-1);
            int daysInLastMonth = DateTime.DaysInMonth(lastMonthStart.Year, lastMonthStart.Month);
            // The handlers are attached before the values are assigned, so the assignments below
            // already run the start/end clamping and the enable/disable logic. They do not write
            // configuration, because CheckedChanged calls UpdateEnabledDateTimeEdits without
            // persisting.
            this.dateEditStart.Properties.EditValueChanged += new System.EventHandler(this.dateEditStart_EditValueChanged);
            this.dateEditEnd.Properties.EditValueChanged += new System.EventHandler(this.dateEditEnd_EditValueChanged);
            this.checkEditFilterPeriod.CheckedChanged += new System.EventHandler(this.checkEditFilterPeriod_CheckedChanged);
            switch (AppSettings.Settings.ModuleType)
            {
                case ModuleType.multimedia:
                    // A stored text that Convert.ToDateTime cannot parse throws here. Only an
                    // empty entry falls back to the default.
                    if (!String.IsNullOrEmpty(confiFile[6].ToString()))
                    {
                        var date = Convert.ToDateTime(confiFile[6].ToString());
                        // In multimedia mode the stored start keeps only its year and month and is
                        // snapped to the 1st. A stored day of 17 still yields the 1st of that
                        // month.
                        this.dateEditStart.EditValue = new DateTime(date.Year, date.Month, 1);
                    }
                    else
                    {
                        this.dateEditStart.EditValue = lastMonthStart;
                    }
                    if (!String.IsNullOrEmpty(confiFile[7].ToString()))
                    {
                        var date = Convert.ToDateTime(confiFile[7].ToString());
                        // Only the day of the stored end date is used. If it equals the day of
                        // today-minus-one-month, the end is that date; otherwise it is the last
                        // day of the previous month. A stored 10th read on the 10th gives the 10th
                        // of the previous month.
                        this.dateEditEnd.EditValue = DateTime.Today.AddMonths(-1).Day == date.Day ? DateTime.Today.AddMonths(-1) : new DateTime(lastMonthStart.Year, lastMonthStart.Month, daysInLastMonth);
                    }
                    else
                    {
                        // Both branches give the last day of the previous month, because
                        // AddMonths(-1) has that day only when it already falls on the month's
                        // last day.
                        this.dateEditEnd.EditValue = DateTime.Today.AddMonths(-1).Day == daysInLastMonth ? DateTime.Today.AddMonths(-1) : new DateTime(lastMonthStart.Year, lastMonthStart.Month, daysInLastMonth);
                    }
                    // Only the exact text "1" turns the filter on; any other stored text leaves it
                    // off.
                    this.checkEditFilterPeriod.Checked = confiFile[9].ToString() == "1" ? true : false;
                    break;
                default:
                    // Outside multimedia mode the stored dates are used unchanged, including their
                    // day.
                    if (!String.IsNullOrEmpty(confiFile[6].ToString()))
                    {
                        this.dateEditStart.EditValue = Convert.ToDateTime(confiFile[6].ToString());
                    }
                    else
                    {
                        this.dateEditStart.EditValue = lastMonthStart;
                    }
                    if (!String.IsNullOrEmpty(confiFile[7].ToString()))
                    {
                        this.dateEditEnd.EditValue = Convert.ToDateTime(confiFile[7].ToString());
                    }
                    else
                    {
                        this.dateEditEnd.EditValue = DateTime.Today.AddMonths(-1).Day == daysInLastMonth ? DateTime.Today.AddMonths(-1) : new DateTime(lastMonthStart.Year, lastMonthStart.Month, daysInLastMonth);
                    }
                    this.checkEditFilterPeriod.Checked = confiFile[9].ToString() == "1" ? true : false;
                    break;
            }
        }

        /// <summary>
        /// Keeps start no later than end by moving the end up. The nested change event then finds
        /// the two dates equal, so it changes nothing more.
        /// </summary>
        private void dateEditStart_EditValueChanged(object sender, EventArgs e)
        {
            if (dateEditStart.DateTime > dateEditEnd.DateTime)
            {
                dateEditEnd.DateTime = dateEditStart.DateTime;
            }
        }

        /// <summary>
        /// The mirror rule for the end date: an end earlier than the start pulls the start back to
        /// it.
        /// </summary>
        private void dateEditEnd_EditValueChanged(object sender, EventArgs e)
        {
            if (dateEditStart.DateTime > dateEditEnd.DateTime)
            {
                dateEditStart.DateTime = dateEditEnd.DateTime;
            }
        }

        private void checkEditFilterPeriod_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabledDateTimeEdits();
        }

        /// <summary>
        /// Enables the two date edits only while the period filter is checked. If bUpdateConfig is
        /// true, it also stores the checkbox state in configuration entry 9.
        /// </summary>
        private void UpdateEnabledDateTimeEdits(bool bUpdateConfig = false)
        {
            if (this.checkEditFilterPeriod.Checked)
            {
                dateEditStart.Enabled = true;
                dateEditEnd.Enabled = true;
            }
            else
            {
                dateEditStart.Enabled = false;
                dateEditEnd.Enabled = false;
            }

            // Only the import button on the first tab passes true. Toggling the checkbox by itself
            // changes the edits but does not persist the choice.
            if (bUpdateConfig)
            {
                ArrayList confiFile = DataLayer.configFile.GetConfig();
                confiFile[9] = this.checkEditFilterPeriod.Checked ? "1" : "0";
                DataLayer.configFile.UpdateConfig(confiFile);
            }
        }

        private void FormMain_FormClosing(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Entry 11 drives both boxes as opposites: "1" checks only-not-imported, and anything else
        /// checks force-import. The handlers are attached after the assignment, so loading does not
        /// write configuration back.
        /// </summary>
        private void InitializePerformance()
        {
            ArrayList confiFile = DataLayer.configFile.GetConfig();
            this.checkEditOnlyNotImported.Checked = confiFile[11].ToString() == "1" ? true : false;
            this.checkEditForceImport.Checked = confiFile[11].ToString() == "1" ? false : true; ;
            this.checkEditOnlyNotImported.CheckedChanged += new System.EventHandler(this.CheckEditOnlyNotImported_CheckedChanged);
            this.checkEditForceImport.CheckedChanged += new System.EventHandler(this.CheckEditForceImport_CheckedChanged);
        }

        /// <summary>
        /// Keeps the two performance boxes mutually exclusive by forcing force-import to the
        /// opposite state. That assignment raises the other box's handler, which sets both boxes to
        /// the same values again.
        /// </summary>
        private void CheckEditOnlyNotImported_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkEditOnlyNotImported.Checked)
            {
                this.checkEditOnlyNotImported.Checked = true;
                this.checkEditForceImport.Checked = false;
            }
            else
            {
                this.checkEditOnlyNotImported.Checked = false;
                this.checkEditForceImport.Checked = true;
            }
            UpdateEnabledEditOnlyNotImported();
        }

        /// <summary>
        /// Mirror of the handler above: force-import decides, and only-not-imported is set to its
        /// opposite.
        /// </summary>
        private void CheckEditForceImport_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkEditForceImport.Checked)
            {
                this.checkEditOnlyNotImported.Checked = false;
                this.checkEditForceImport.Checked = true;
            }
            else
            {
                this.checkEditOnlyNotImported.Checked = true;
                this.checkEditForceImport.Checked = false;
            }
            UpdateEnabledEditOnlyNotImported();
        }

        /// <summary>
        /// Despite its name, this method changes no Enabled state; it stores entry 11 as "1" when
        /// only-not-imported is checked and "0" when force-import is checked. If neither box is
        /// checked, nothing is written.
        /// </summary>
        private void UpdateEnabledEditOnlyNotImported()
        {
            if (this.checkEditOnlyNotImported.Checked)
            {
                ArrayList confiFile = DataLayer.configFile.GetConfig();
                confiFile[11] = this.checkEditOnlyNotImported.Checked ? "1" : "0";
                DataLayer.configFile.UpdateConfig(confiFile);
            }
            else if (this.checkEditForceImport.Checked)
            {
                ArrayList confiFile = DataLayer.configFile.GetConfig();
                // Inside this branch force-import is checked, so the conditional always yields
                // "0".
                confiFile[11] = this.checkEditForceImport.Checked ? "0" : "1";
                DataLayer.configFile.UpdateConfig(confiFile);
            }
        }

        /// <summary>
        /// Runs on a background thread. An exception thrown inside EvaluateMovements reaches the
        /// completion handler through e.Error rather than the UI thread.
        /// </summary>
        private void _workerEvaluateMovements_DoWork(object sender, DoWorkEventArgs e)
        {
            this.newMovs = EvaluateMovements();
        }

        /// <summary>
        /// Runs on the UI thread after the evaluation finishes. It binds or clears the grids,
        /// updates the count labels and re-enables the inputs that the click handlers disabled.
        /// </summary>
        private void _workerEvaluateMovements_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed evaluation discards any partial result, so the code below takes the
            // empty-result branch.
            if (e.Error != null)
                this.newMovs = null;
            // With no result, both grids are cleared, the records label shows zero, import stays
            // disabled and the other inputs are unlocked.
            if (this.newMovs is null)
            {
                this.gridControlNewMovs.DataSource = null;
                this.gridControlNewMovs.RefreshDataSource();
                this.gridControlImportedMovs.DataSource = null;
                this.gridControlImportedMovs.RefreshDataSource();
                this.layoutControlItem3.Text = String.Format(ConfigurationMessage.RecordsLabel + " (0)");
                this.layoutControlItem8.Text = String.Format(confi.imported + " ({0})", gridViewNewMovs.RowCount);
                this.simpleButtonImport.Enabled = false;
                this.simpleButtonSave.Enabled = true;
                this.simpleButtonCancel.Enabled = true;
                this.simpleButtonSynchronize.Enabled = true;
                this.simpleButtonCreateTask.Enabled = true;
                this.lookUpEditDeviceSource.Enabled = true;
                // Filter Period
                this.checkEditFilterPeriod.Enabled = true;
                this.dateEditStart.Enabled = true;
                this.dateEditEnd.Enabled = true;
                // Performance
                this.checkEditOnlyNotImported.Enabled = true;
                this.checkEditForceImport.Enabled = true;
                this.stopRotation();
                return;
            }
            // The column set of gridViewNewMovs is added again on every successful evaluation,
            // this time with the employee-number column in place of enroll number and name.
            gridViewNewMovs.GroupPanelText = ConfigurationMessage.GroupPanelText;
            gridViewNewMovs.Columns.Add(this.gridColumnImported);
            gridViewNewMovs.Columns.Add(this.gridColumnEmployeeNumber);
            gridViewNewMovs.Columns.Add(this.gridColumnDwDate);
            gridViewNewMovs.Columns.Add(this.gridColumnDwVerifyMode);
            gridViewNewMovs.Columns.Add(this.gridColumnDwInOUTMode);
            gridViewNewMovs.RefreshData();
            // The evaluated table is bound to the imported-movements grid. The records label then
            // counts that view, and the imported label counts gridViewNewMovs.
            this.gridControlImportedMovs.DataSource = this.newMovs;
            this.layoutControlItem3.Text = String.Format(ConfigurationMessage.RecordsLabel + " ({0})", this.gridViewImportedMovs.RowCount);
            this.layoutControlItem8.Text = String.Format(confi.imported + " ({0})", this.gridViewNewMovs.RowCount);
            // Import becomes available only when the evaluation produced at least one row.
            this.simpleButtonImport.Enabled = (this.gridViewImportedMovs.RowCount == 0) ? false : true;
            this.simpleButtonSave.Enabled = true;
            this.simpleButtonCancel.Enabled = true;
            this.simpleButtonSynchronize.Enabled = true;
            this.simpleButtonCreateTask.Enabled = true;
            this.lookUpEditDeviceSource.Enabled = true;
            // Filter Period
            this.checkEditFilterPeriod.Enabled = true;
            this.dateEditStart.Enabled = true;
            this.dateEditEnd.Enabled = true;
            // Performance
            this.checkEditOnlyNotImported.Enabled = true;
            this.checkEditForceImport.Enabled = true;
            this.stopRotation();
        }

        /// <summary>
        /// Runs on a background thread. The batch importer receives newMovs and the progress
        /// handlers, with null as its last argument.
        /// </summary>
        private void _workerSaveMovements_DoWork(object sender, DoWorkEventArgs e)
        {
            // newMovs is read here without a null check. The import button only starts this worker
            // after it has checked for a non-empty table.
            MovementBatchImporter._backgroundWorkerInsertMovementsBatch_DoWork(this.newMovs, this._maxValueBar, this._stepBar, this._setValueBar, this._setProgressText, null);
        }

        /// <summary>
        /// Refreshes the new-movements grid so the importer's changes show, updates its count and
        /// unlocks the inputs. It does not check e.Error.
        /// </summary>
        private void _workerSaveMovements_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.gridControlNewMovs.RefreshDataSource();
            this.layoutControlItem8.Text = String.Format(confi.imported + " ({0})", this.gridViewNewMovs.RowCount);
            this.simpleButtonImport.Enabled = (this.gridViewImportedMovs.RowCount == 0) ? false : true;
            this.simpleButtonSave.Enabled = true;
            this.simpleButtonCancel.Enabled = true;
            this.simpleButtonSynchronize.Enabled = true;
            this.simpleButtonCreateTask.Enabled = true;
            this.lookUpEditDeviceSource.Enabled = true;
            // Filter Period
            this.checkEditFilterPeriod.Enabled = true;
            this.dateEditStart.Enabled = true;
            this.dateEditEnd.Enabled = true;
            // Performance
            this.checkEditOnlyNotImported.Enabled = true;
            this.checkEditForceImport.Enabled = true;
            this.stopRotation();
        }

        /// <summary>
        /// Starts the evaluation asynchronously and returns at once; results appear only in
        /// _workerEvaluateMovements_RunWorkerCompleted.
        /// </summary>
        private void ImportMovements()
        {
            _workerEvaluateMovements.RunWorkerAsync();
        }

        /// <summary>
        /// On the first tab this re-runs the evaluation like the import button does, but it does
        /// not persist the period-filter choice and does not call the device-source change handler.
        /// On other tabs it clears the movement collections instead.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            if (this.xtraTabControlImport.SelectedTabPageIndex == 0)
            {
                this.Cursor = Cursors.WaitCursor;
                UpdateEnabledSimpleButtons(false);
                // UpdateEnabledDateTimeEdits may re-enable the date edits, so the explicit
                // disabling that follows must come after it to keep them locked while the worker
                // runs.
                UpdateEnabledDateTimeEdits(false);
                // This call stores the only-not-imported/force-import choice in configuration
                // entry 11 before evaluation starts.
                UpdateEnabledEditOnlyNotImported();
                this.dateEditStart.Enabled = false;
                this.dateEditEnd.Enabled = false;
                this.checkEditOnlyNotImported.Enabled = false;
                this.checkEditForceImport.Enabled = false;
                UpdateAndStartRotation();
                this.ImportMovements();
            }
            else
            {
                this.ClearCollectionsMovements();
            }
        }

        /// <summary>
        /// Lets the user pick one Excel or CSV file and binds its parsed movements to the
        /// new-movements grid. It then reports either an error or the row count.
        /// </summary>
        private void simpleButtonLoadFromFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                DefaultExt = "xlsx;.xls;*.csv",
                Filter = "Excel Files (*.xlsx)|*.xlsx|Excel 97-2003 Files (*.xls)|*.xls|Comma Separated Values Files (*.csv)|*.csv",
                FilterIndex = 1,
                RestoreDirectory = true,
                Title = ConfigurationMessage.FileSelect,
                Multiselect = false
            };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The extension is compared in lower case, so "Data.CSV" goes to the CSV reader.
                // Any other extension, including ".xls" or none at all, goes to the Excel reader.
                string ext = Path.GetExtension(openFileDialog.FileName);
                this.Cursor = Cursors.WaitCursor;
                if (ext.ToLower() == ".csv")
                {
                    // Only the grid's data source is set here; the save branch of
                    // simpleButtonImport_Click checks the newMovs field instead.
                    this.gridControlNewMovs.DataSource = ImportMovementsFromCsv(openFileDialog.FileName);
                }
                else
                {
                    this.gridControlNewMovs.DataSource = ImportMovementsFromXlsx(openFileDialog.FileName);
                }
                this.Cursor = Cursors.Default;
                // The message is chosen from the grid view's row count after binding, so an empty
                // or unreadable file gives the error message.
                if (this.gridViewNewMovs.RowCount == 0)
                    confi.Erro(ConfigurationMessage.RecordsDoNotImportFile);
                else
                    confi.Inform(String.Format(ConfigurationMessage.Records + " ({0})", this.gridViewNewMovs.RowCount));
            }
        }

        /// <summary>
        /// On the first tab it persists the filter and performance choices and starts the
        /// evaluation. On other tabs it either warns that there is nothing to save or starts the
        /// save worker.
        /// </summary>
        private void simpleButtonImport_Click(object sender, EventArgs e)
        {
            if (this.xtraTabControlImport.SelectedTabPageIndex == 0)
            {
                this.Cursor = Cursors.WaitCursor;
                UpdateEnabledSimpleButtons(false);
                // Passing true stores the period-filter checkbox in configuration entry 9 as part
                // of starting an import.
                UpdateEnabledDateTimeEdits(true);
                UpdateEnabledEditOnlyNotImported();
                // The device-source change handler is invoked directly with null sender and event
                // arguments, so that handler must not depend on either.
                lookUpEditDeviceSource_EditValueChanged(null, null);
                this.dateEditStart.Enabled = false;
                this.dateEditEnd.Enabled = false;
                this.checkEditOnlyNotImported.Enabled = false;
                this.checkEditForceImport.Enabled = false;
                UpdateAndStartRotation();
                this.ImportMovements();
            }
            else if (newMovs == null || newMovs.Rows.Count == 0)
            {
                confi.Alert(ConfigurationMessage.BasisRecordFile);
                this.simpleButtonSave.Enabled = false;
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                UpdateEnabledSimpleButtons(false);
                UpdateEnabledDateTimeEdits(false);
                UpdateEnabledEditOnlyNotImported();
                this.dateEditStart.Enabled = false;
                this.dateEditEnd.Enabled = false;
                this.checkEditOnlyNotImported.Enabled = false;
                this.checkEditForceImport.Enabled = false;
                UpdateAndStartRotation();
                // Starts saving newMovs in the background. The inputs were locked just above so
                // the worker is not started twice.
                this._workerSaveMovements.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Disposes the designer-created components container when disposing is true, then lets the
        /// base control release its own resources.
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
        /// Fixed-layout record for native interop: five 4-byte integers followed by an inline
        /// 20-byte array, so it takes 40 bytes when marshaled.
        /// </summary>
        public struct CLOCKINGRECORD
        {
            [MarshalAs(UnmanagedType.I4)]
            public int id;
            [MarshalAs(UnmanagedType.I4)]
            public int personID;
            [MarshalAs(UnmanagedType.I4)]
            public int stat;
            [MarshalAs(UnmanagedType.I4)]
            public int backupCode;
            [MarshalAs(UnmanagedType.I4)]
            public int workType;
            /// <summary>
            /// ByValArray embeds exactly SizeConst bytes. When marshaling to native code, a time
            /// array of any other length makes the marshaler throw.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] time;
        }
    }
}
