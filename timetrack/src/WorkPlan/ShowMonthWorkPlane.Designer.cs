using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using track.domain.Entities;

namespace time.track
{
    public partial class ShowMonthWorkPlane
    {
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Escala = new DevExpress.XtraLayout.LayoutControlGroup();
            this.schedulerStorage1 = new DevExpress.XtraScheduler.SchedulerStorage(this.components);
            this.schedulerControl1 = new DevExpress.XtraScheduler.SchedulerControl();
            this.gridLookUpEditEmployees = new DevExpress.XtraEditors.GridLookUpEdit();
            this.gridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.comboBoxEditMonth = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditYear = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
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
            this.layoutControl1.Controls.Add(this.comboBoxEditMonth);
            this.layoutControl1.Controls.Add(this.comboBoxEditYear);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.schedulerControl1);
            this.layoutControl1.Controls.Add(this.simpleButton1);
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.Escala,
            this.layoutControlGroup2});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // Escala: the employee, the month and the year
            // 
            this.Escala.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem1,
            this.layoutControlItem5,
            this.layoutControlItem2,
            this.emptySpaceItem1});
            this.Escala.Name = "Escala";
            // 
            // layoutControlGroup2: the month's plan and its buttons
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem6,
            this.emptySpaceItem2,
            this.layoutControlItem4});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            // 
            // gridLookUpEditEmployees
            // 
            this.gridLookUpEditEmployees.Name = "gridLookUpEditEmployees";
            this.gridLookUpEditEmployees.Properties.DisplayMember = "Name";
            this.gridLookUpEditEmployees.Properties.ValueMember = "Id";
            this.gridLookUpEdit1View.Name = "gridLookUpEdit1View";
            this.layoutControlItem7.Control = this.gridLookUpEditEmployees;
            this.layoutControlItem7.Name = "layoutControlItem7";
            // 
            // comboBoxEditMonth
            // 
            this.comboBoxEditMonth.Name = "comboBoxEditMonth";
            this.comboBoxEditMonth.Properties.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" });
            this.comboBoxEditMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditMonth_SelectedIndexChanged);
            this.layoutControlItem1.Control = this.comboBoxEditMonth;
            this.layoutControlItem1.Name = "layoutControlItem1";
            // 
            // comboBoxEditYear
            // 
            this.comboBoxEditYear.Name = "comboBoxEditYear";
            this.comboBoxEditYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditYear_SelectedIndexChanged);
            this.layoutControlItem5.Control = this.comboBoxEditYear;
            this.layoutControlItem5.Name = "layoutControlItem5";
            // 
            // simpleButtonRefresh
            // 
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            this.simpleButtonRefresh.Click += new System.EventHandler(this.simpleButtonRefresh_Click);
            this.layoutControlItem2.Control = this.simpleButtonRefresh;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // schedulerControl1: the month's plan
            // 
            this.schedulerControl1.Name = "schedulerControl1";
            this.schedulerControl1.Storage = this.schedulerStorage1;
            this.schedulerControl1.ActiveViewType = DevExpress.XtraScheduler.SchedulerViewType.Month;
            this.schedulerControl1.Click += new System.EventHandler(this.schedulerControl1_Click);
            this.schedulerControl1.SelectedIndexChanged += new System.EventHandler(this.schedulerControl1_Click);
            this.schedulerControl1.CustomDrawAppointment += new DevExpress.XtraScheduler.CustomDrawObjectEventHandler(this.schedulerControl1_CustomDrawObject);
            this.layoutControlItem3.Control = this.schedulerControl1;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            // 
            // simpleButton1: the selected day's plan
            // 
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Enabled = false;
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            this.layoutControlItem6.Control = this.simpleButton1;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.TextVisible = false;
            // 
            // simpleButtonExport: the plan printed
            // 
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExport.Click += new System.EventHandler(this.simpleButtonExport_Click);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            this.layoutControlItem4.Control = this.simpleButtonCancel;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            // 
            // ShowMonthWorkPlane
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "ShowMonthWorkPlane";
            this.Size = new System.Drawing.Size(900, 600);
            this.layoutControl1.ResumeLayout(false);
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>The employees the plan can be shown for (by their ids as text), and the years around this one.</summary>
        public void FillEmployees(List<EmployeeDto> employees)
        {
            gridLookUpEditEmployees.Properties.DataSource = employees.Select(e => new { Id = e.Id.ToString(), Name = e.Number + " - " + e.Name }).ToList();
            comboBoxEditYear.Properties.Items.Clear();
            for (int y = DateTime.Today.Year - 5; y <= DateTime.Today.Year + 5; y++)
            {
                comboBoxEditYear.Properties.Items.Add(y.ToString());
            }
            comboBoxEditYear.EditValue = DateTime.Today.Year.ToString();
            comboBoxEditMonth.EditValue = DateTime.Today.Month.ToString();
        }
    }

    /// <summary>
    /// One day of an employee's work plan (from the month plan): the day's schedule, and another one to
    /// work that day instead. Saving stores the change of the day (an approved schedule change); a new
    /// schedule must be chosen.
    /// </summary>
    public class WorkPlanByEmployeeDialog : XtraForm
    {
        public FormMain main;
        private readonly DateTime day;
        private readonly Guid idEmployee;
        private readonly LabelControl labelControlDay = new LabelControl { Name = "labelControlDay", AutoSize = true };
        private readonly LookUpEdit lookUpEditSchedule = new LookUpEdit { Name = "lookUpEditSchedule", Width = 250 };
        private readonly SimpleButton simpleButtonSave = new SimpleButton { Name = "simpleButtonSave" };
        private readonly SimpleButton simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", DialogResult = DialogResult.Cancel };

        public WorkPlanByEmployeeDialog(int month, int day, int year, string idEmployee, string employeeName)
        {
            this.day = new DateTime(year, month, day);
            this.idEmployee = Guid.Parse(idEmployee);
            Text = employeeName;
            labelControlDay.Text = employeeName + " " + this.day.ToString("yyyy-MM-dd");
            lookUpEditSchedule.Properties.DisplayMember = "Name";
            lookUpEditSchedule.Properties.ValueMember = "Id";
            lookUpEditSchedule.Properties.DataSource = serviceFactory.WorkPlanService.GetSchedules();
            Guid current = serviceFactory.WorkPlanService.GetScheduleAssignment(this.idEmployee, this.day);
            lookUpEditSchedule.EditValue = current == Guid.Empty ? null : (object)current;
            simpleButtonSave.Text = Properties.Resources.btn_save;
            simpleButtonCancel.Text = Resources.ResourceManager.GetString("Cancel") ?? "Cancel";
            simpleButtonSave.Click += simpleButtonSave_Click;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { labelControlDay, lookUpEditSchedule, simpleButtonSave, simpleButtonCancel });
            Controls.Add(panel);
            CancelButton = simpleButtonCancel;
            Size = new System.Drawing.Size(320, 200);
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            if (!(lookUpEditSchedule.EditValue is Guid idSchedule))
            {
                XtraMessageBox.Show(Resources.ResourceManager.GetString("NoPlanHasSelected") ?? "NoPlanHasSelected", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            serviceFactory.WorkPlanService.ChangeDay(idEmployee, day, idSchedule, string.Empty);
            DialogResult = DialogResult.OK;
        }
    }
}
