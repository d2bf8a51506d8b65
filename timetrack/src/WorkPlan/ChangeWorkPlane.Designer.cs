using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace time.track
{
    public partial class ChangeWorkPlane
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.schedulerStorage1 = new DevExpress.XtraScheduler.SchedulerStorage(this.components);
            this.schedulerStorage2 = new DevExpress.XtraScheduler.SchedulerStorage(this.components);
            this.schedulerControl1 = new DevExpress.XtraScheduler.SchedulerControl();
            this.schedulerControl2 = new DevExpress.XtraScheduler.SchedulerControl();
            this.gridLookUpEditEmployees = new DevExpress.XtraEditors.GridLookUpEdit();
            this.gridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lookUpEditOldSchedule = new DevExpress.XtraEditors.LookUpEdit();
            this.lookUpEditNewSchedule = new DevExpress.XtraEditors.LookUpEdit();
            this.comboBoxEditSchedulesControlsInterval = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.simpleButtonPeriod = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSaveChanges = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddSchedule = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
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
            this.layoutControl1.Controls.Add(this.gridLookUpEditEmployees);
            this.layoutControl1.Controls.Add(this.lookUpEditOldSchedule);
            this.layoutControl1.Controls.Add(this.comboBoxEditSchedulesControlsInterval);
            this.layoutControl1.Controls.Add(this.lookUpEditNewSchedule);
            this.layoutControl1.Controls.Add(this.dateEdit1);
            this.layoutControl1.Controls.Add(this.simpleButtonPeriod);
            this.layoutControl1.Controls.Add(this.simpleButtonSaveChanges);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.simpleButtonAddSchedule);
            this.layoutControl1.Controls.Add(this.schedulerControl1);
            this.layoutControl1.Controls.Add(this.schedulerControl2);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // layoutControlGroup2: the employee, the plan and the new plan with its period
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem10,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem8,
            this.emptySpaceItem2,
            this.layoutControlItem7});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            // 
            // layoutControlGroup3: the week of the plan and the preview of the period
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem11,
            this.emptySpaceItem3});
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            // 
            // gridLookUpEditEmployees
            // 
            this.gridLookUpEditEmployees.Name = "gridLookUpEditEmployees";
            this.gridLookUpEditEmployees.Properties.DisplayMember = "Name";
            this.gridLookUpEditEmployees.Properties.ValueMember = "Id";
            this.gridLookUpEditEmployees.EditValueChanged += new System.EventHandler(this.gridLookUpEditEmployees_EditValueChanged);
            this.gridLookUpEdit1View.Name = "gridLookUpEdit1View";
            this.layoutControlItem1.Control = this.gridLookUpEditEmployees;
            this.layoutControlItem1.Name = "layoutControlItem1";
            // 
            // lookUpEditOldSchedule
            // 
            this.lookUpEditOldSchedule.Name = "lookUpEditOldSchedule";
            this.lookUpEditOldSchedule.Properties.DisplayMember = "Name";
            this.lookUpEditOldSchedule.Properties.ValueMember = "Id";
            this.layoutControlItem2.Control = this.lookUpEditOldSchedule;
            this.layoutControlItem2.Name = "layoutControlItem2";
            // 
            // comboBoxEditSchedulesControlsInterval
            // 
            this.comboBoxEditSchedulesControlsInterval.Name = "comboBoxEditSchedulesControlsInterval";
            this.layoutControlItem3.Control = this.comboBoxEditSchedulesControlsInterval;
            this.layoutControlItem3.Name = "layoutControlItem3";
            // 
            // lookUpEditNewSchedule
            // 
            this.lookUpEditNewSchedule.Name = "lookUpEditNewSchedule";
            this.lookUpEditNewSchedule.Properties.DisplayMember = "Name";
            this.lookUpEditNewSchedule.Properties.ValueMember = "Id";
            this.layoutControlItem4.Control = this.lookUpEditNewSchedule;
            this.layoutControlItem4.Name = "layoutControlItem4";
            // 
            // dateEdit1: the last day of the period the new plan applies to
            // 
            this.dateEdit1.Name = "dateEdit1";
            this.layoutControlItem10.Control = this.dateEdit1;
            this.layoutControlItem10.Name = "layoutControlItem10";
            // 
            // buttons
            // 
            this.simpleButtonPeriod.Name = "simpleButtonPeriod";
            this.layoutControlItem5.Control = this.simpleButtonPeriod;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.TextVisible = false;
            this.simpleButtonSaveChanges.Name = "simpleButtonSaveChanges";
            this.layoutControlItem6.Control = this.simpleButtonSaveChanges;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.TextVisible = false;
            this.simpleButtonAddSchedule.Name = "simpleButtonAddSchedule";
            this.layoutControlItem8.Control = this.simpleButtonAddSchedule;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.layoutControlItem7.Control = this.simpleButtonCancel;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.TextVisible = false;
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            // 
            // schedulerControl1: the week of the employee's plan
            // 
            this.schedulerControl1.Name = "schedulerControl1";
            this.schedulerControl1.Storage = this.schedulerStorage1;
            this.layoutControlItem9.Control = this.schedulerControl1;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            // 
            // schedulerControl2: the period previewed
            // 
            this.schedulerControl2.Name = "schedulerControl2";
            this.schedulerControl2.Storage = this.schedulerStorage2;
            this.layoutControlItem11.Control = this.schedulerControl2;
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.TextVisible = false;
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            // 
            // ChangeWorkPlane
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "ChangeWorkPlane";
            this.Size = new System.Drawing.Size(900, 600);
            this.layoutControl1.ResumeLayout(false);
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>The employees ("-1": all of them) and the schedules ("-1": none chosen) the look-ups offer, by their ids as text.</summary>
        public void FillLookUps(List<EmployeeDto> employees, List<ScheduleDto> schedules)
        {
            var all = new[] { new { Id = "-1", Name = main.res.GetString("All") ?? "All" } };
            gridLookUpEditEmployees.Properties.DataSource = all.Concat(employees.Select(e => new { Id = e.Id.ToString(), Name = e.Number + " - " + e.Name })).ToList();
            var none = new[] { new { Id = "-1", Name = "" } };
            var items = none.Concat(schedules.Select(s => new { Id = s.Id.ToString(), s.Name })).ToList();
            lookUpEditOldSchedule.Properties.DataSource = items;
            lookUpEditNewSchedule.Properties.DataSource = items.ToList();
            lookUpEditNewSchedule.EditValue = "-1";
            gridLookUpEditEmployees.EditValue = "-1";
            dateEdit1.EditValue = main.dateFinal;
            FillSchedulesControlsInterval();
        }

        /// <summary>The chosen employee's plan: the week of the period's start, and the schedule of that day.</summary>
        private void gridLookUpEditEmployees_EditValueChanged(object sender, EventArgs e)
        {
            idEmployee = gridLookUpEditEmployees.EditValue as string;
            selectedDate = main.date.EditValue.Date;
            Guid idSchedule = (Guid)main.CommandDispatcher.Dispatch(main.CatalogResources.Schedules.GetScheduleAssignment, new object[] { this.idEmployee, selectedDate });
            lookUpEditOldSchedule.EditValue = idSchedule == Guid.Empty ? "-1" : idSchedule.ToString();
            comboBoxEditSchedulesControlsInterval_SelectedValueChanged(null, null);
        }

        /// <summary>The week calendar again, in the chosen interval.</summary>
        private void comboBoxEditSchedulesControlsInterval_SelectedValueChanged(object sender, EventArgs e)
        {
            if (main == null)
            {
                return;
            }
            selectedDate = main.date.EditValue.Date;
            schedulerStorage1.Appointments.Items.Clear();
            UpdateCalendar();
        }

        /// <summary>The plan of the period from today, in the preview calendar.</summary>
        private void simpleButtonPeriod_Click(object sender, EventArgs e)
        {
            FillSchedule2(false, true);
        }

        /// <summary>Saving is possible only after a change of the plan.</summary>
        private void onEdit(bool edit)
        {
            simpleButtonSaveChanges.Enabled = edit;
        }
    }
}
