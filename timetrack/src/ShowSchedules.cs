/*
 * Lists work schedules in a grid and shows the breaks of the chosen schedule in gridControlBreaks,
 * with buttons to add, edit, consult, delete and export. The focus and selection handlers decide
 * which buttons are visible and load the breaks, storing the schedule Id in selectedIdSchedule;
 * delete and export rely on that Id. The add, edit and consult dialogs receive this control, and
 * the public getters expose the selected row's Id and name. After a dialog closes or a delete
 * finishes, the control repaints, makes the grid re-read its source and reruns the focus handler
 * so the buttons and breaks match the reloaded rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using track.application;
using track.application.services;
using track.composition;
using track.domain.Entities;
using track.domain.interfaces.services;
using track.infrastructure.reporting;
using track.infrastructure.reporting.templates;
using track.infrastructure.reporting.view.preview;
using track.resources;

namespace time.track {
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ShowSchedules : XtraUserControl {
        FormMain main;
        /// <summary>
        /// Holds Guid.Empty until the focus handler or GetSelectedScheduleID stores the Id of the
        /// first selected row. Delete and export use whatever value was stored last.
        /// </summary>
        Guid selectedIdSchedule;
        readonly DateTime selectedDate;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraScheduler.SchedulerControl schedulerControl1;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMinWorkHours;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEntryHour;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExitHour;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIsento;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNew;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDelete;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConsult;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAbbreviation;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;

        public ShowSchedules() {
            InitializeComponent();
            this.selectedDate = DateTime.Now;

        }

        public void setFormMainReference(FormMain fm) {
            this.main = fm;

        }

        public void InitializeLanguageResource() {
            ResourceLoader.LoadControlResources(this);
        }

        private void simpleButtonNew_Click(object sender, EventArgs e) {
            // The dialog is given every break type up front, and this control as its owner.
            AddNewSchedule newsched = new AddNewSchedule(this, serviceFactory.ScheduleService.getAllBreakTypes());
            newsched.ShowDialog();

            Refresh();
            gridControl1.RefreshDataSource();
            // The focus handler ignores both of its arguments and reads only the grid, so passing
            // nulls is accepted.
            gridView1_FocusedRowChanged(null, null);

            return;
        }

        /// <summary>
        /// As a side effect, stores the first selected row's Id in selectedIdSchedule. First throws
        /// when no row is selected. The returned names come from the schedules looked up by
        /// ScheduleType.Default, not from the selected row.
        /// </summary>
        public List<string> GetSelectedScheduleID() {
            int[] selectedRows = gridView1.GetSelectedRows();

            selectedIdSchedule = (Guid)gridView1.GetRowCellValue(selectedRows.First(), "Id");

            var selected = serviceFactory.ScheduleService.GetSchedulesByName(ScheduleType.Default);
            return selected.Select(s => s.Name).ToList();
        }

        /// <summary>
        /// Returns the Name cell of the first selected row, or null when that value is not a
        /// string. It throws when nothing is selected.
        /// </summary>
        public string GetSelectedScheduleName() => 
            gridView1.GetRowCellValue(this.gridView1.GetSelectedRows().First(), "Name") as string;

        /// <summary>
        /// With no selection, it clears the breaks grid and hides delete, edit and consult.
        /// Otherwise it hides those buttons when more than one employee uses the schedule: a count
        /// of 1 shows them and a count of 2 hides them. It then loads the schedule's breaks.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            int[] selectedRows = gridView1.GetSelectedRows();

            if(selectedRows.Count() == 0) {
                gridControlBreaks.DataSource = null;
                this.simpleButtonDelete.Visible = false;
                this.simpleButtonEdit.Visible = false;
                this.simpleButtonConsult.Visible = false;
                return;
            }

            // Uses the first selected row, which is not necessarily the focused one.
            if(serviceFactory.EmployeeService.countEmployeeUsingSchedule((Guid)gridView1.GetRowCellValue(selectedRows.First(), "Id")) > 1) {
                this.simpleButtonDelete.Visible = false;
                this.simpleButtonEdit.Visible = false;
                this.simpleButtonConsult.Visible = false;
            } else {
                this.simpleButtonDelete.Visible = true;
                this.simpleButtonEdit.Visible = true;
                this.simpleButtonConsult.Visible = true;
            }

            selectedIdSchedule = (Guid)gridView1.GetRowCellValue(selectedRows.First(), "Id");

            this.gridControlBreaks.DataSource = serviceFactory.ScheduleService.getAllScheduleBreaks(selectedIdSchedule);

        }

        /// <summary>
        /// Runs the focus handler once on load, so the first focused row's buttons and breaks are
        /// set before any user action.
        /// </summary>
        private void FormSchedules_Load(object sender, System.EventArgs e) {
            this.gridView1_FocusedRowChanged(sender, new FocusedRowChangedEventArgs(this.gridView1.FocusedRowHandle, this.gridView1.FocusedRowHandle));
        }

        private DateTime getTime(DateTime defaultTime, DateTime userPrompt1) {
            return new DateTime(defaultTime.Year, defaultTime.Month, defaultTime.Day, userPrompt1.Hour, userPrompt1.Minute, userPrompt1.Second);
        }

        private void simpleButtonClose_Click(object sender, EventArgs e) {
            main.showDepartments();
            main.showEmployees();
            return;
        }

        private void simpleButtonEdit_Click(object sender, EventArgs e) {
            EditSchedule editSchedule = new EditSchedule(this);
            editSchedule.ShowDialog();

            Refresh();
            gridControl1.RefreshDataSource();
            gridView1_FocusedRowChanged(null, null);
        }

        /// <summary>
        /// When ControllerRow is -1, all three buttons are hidden. Otherwise consult is always
        /// shown, while a default schedule keeps delete and edit hidden and returns early.
        /// </summary>
        private void gridView1_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if(e.ControllerRow == -1) {
                this.simpleButtonConsult.Visible = false;
                this.simpleButtonDelete.Visible = false;
                this.simpleButtonEdit.Visible = false;
                return;
            }

            this.simpleButtonConsult.Visible = true;

            if (serviceFactory.ScheduleService.IsDefault(this.GetSelectedScheduleName())) {
                this.simpleButtonDelete.Visible = false;
                this.simpleButtonEdit.Visible = false;
                return;
            }

            this.simpleButtonDelete.Visible = true;
            this.simpleButtonEdit.Visible = true;
            // Runs after delete and edit are shown, so its employee-count check can hide them
            // again; the later call decides what stays visible.
            this.gridView1_FocusedRowChanged(null, null);
        }

        private void simpleButtonConsult_Click(object sender, EventArgs e) {
            ConsultSchedule consultSchedule = new ConsultSchedule(this);
            consultSchedule.ShowDialog();
        }

        /// <summary>
        /// After a Yes/No confirmation, deletes the schedule whose Id is in selectedIdSchedule and
        /// reports success or failure through the main form before reloading.
        /// </summary>
        private void simpleButtonDelete_Click(object sender, EventArgs e) {
            var dialog = global::track.application.FlexibleMessageBox.Show(Environment.NewLine + ResourceLoader.MESSAGEBOX_REMOVE_SCHEDULE, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
            if (dialog == DialogResult.No)
                return;


            bool deleted = serviceFactory.ScheduleService.DeleteSchedule(new ScheduleDto { Id = selectedIdSchedule });

            if(deleted)
                main.setSuccessMessage(ResourceLoader.Register_Deleted, global::track.domain.custom.TrackProduct.Time);
            else
                main.setErrorMessage(ResourceLoader.Register_DeleteError, global::track.domain.custom.TrackProduct.Time);

            Refresh();
            gridControl1.RefreshDataSource();
            gridView1_FocusedRowChanged(null, null);
        }

        protected override void Dispose(bool disposing) {

            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Looks up schedules by the selected name and keeps only the one whose Id matches
        /// selectedIdSchedule. It does nothing when the two no longer agree.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e) {

            ScheduleDto schedule = serviceFactory.ScheduleService.GetSchedulesByName(this.GetSelectedScheduleName()).FirstOrDefault(s => s.Id == this.selectedIdSchedule); 

            if (schedule == null)
                return;

            DateTime date = DateTime.Now;
            // The report is stamped with the current time and receives the schedule's breaks.
            ScheduledEmployeeBreakReport scheduledEmployeeBreakReport = new ScheduledEmployeeBreakReport(main, "\r\n", "\r\n", schedule.Name, schedule.Breaks, date, true);
            ReportPreview reportPreview1 = new ReportPreview(scheduledEmployeeBreakReport);

            reportPreview1.Show();
        }

        /// <summary>
        /// Rejects only a schedule whose name is exactly "Default", compared case-sensitively.
        /// Every other schedule passes.
        /// </summary>
        bool filter(ScheduleDto a) {
            if (a.Name.Equals("Default"))
                return false;

            return true;
        }

        /// <summary>
        /// Loads the schedules for ScheduleType.Default, drops the one named "Default", sorts the
        /// rest by name and binds the resulting list to the grid.
        /// </summary>
        void refreshForm() {
            var schedules = serviceFactory.ScheduleService.GetSchedulesByName(ScheduleType.Default).Where(filter).OrderBy(a => a.Name).ToList();
            gridControl1.DataSource = schedules;
        }
    }
}
