/*
 * Shows a date editor, a lookup, an employee grid with Number, Name and Department columns, a
 * scheduler and a close button. setFormMainReference must be called before
 * InitializeLanguageResource, which fills the lookup through the host form's addComboBox.
 * LoadEmployeesSchedules fetches the working schedule for selectedIdSchedule, fills the host's
 * employeeSchedule table and queries employee schedules for selectedDate. Errors go to the host's
 * errorMessage instead of being thrown.
 */
using DataLayer.AppDataSetTableAdapters;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace time.track
{
    [ToolboxItem(false)]
    public class ShowSchedulesEmployees : DevExpress.XtraEditors.XtraUserControl
    {
        private FormMain main;
        Guid selectedIdSchedule;
        /// <summary>
        /// Midnight of the chosen day; set by InitializeSelectedDate and passed to
        /// GetDataEmployeeSchedule.
        /// </summary>
        DateTime selectedDate;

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
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDepartment;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

        public ShowSchedulesEmployees()
        {
            InitializeComponent();
        }

        public void setFormMainReference(FormMain fm)
        {
                main = fm;
        }

        public void InitializeLanguageResource()
        {
            main.addComboBox(ref lookUpEdit1, ResourceLoader.GetString("comboBoxSequential"), 0);
            
        }

        private void InitializeSelectedDate()
        {
            // Built from the year, month and day of Now, so the time part is midnight.
            selectedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            dateEdit1.DateTime = selectedDate;
        }

        private void LoadEmployeesSchedules()
        {
            try
            {
                // The footer takes the row appearance as its base but keeps its own back colour,
                // fore colour, horizontal alignment and font, which are copied onto the clone
                // before it is assigned back.
                var temp2 = gridView1.Appearance.Row.Clone() as AppearanceObject;
                temp2.BackColor = gridView1.Appearance.FooterPanel.BackColor;
                temp2.ForeColor = gridView1.Appearance.FooterPanel.ForeColor;
                temp2.TextOptions.HAlignment = gridView1.Appearance.FooterPanel.TextOptions.HAlignment;
                temp2.Font = gridView1.Appearance.FooterPanel.Font;
                gridView1.Appearance.FooterPanel.Assign(temp2);

                var schedule = main.getWorkingSchedule(selectedIdSchedule);

                employeeScheduleDataAdapter esda = new employeeScheduleDataAdapter();
                esda.Fill(main.FormMainData.employeeSchedule);

                

                DataTable employeesWS = new DataTable();

                // A failed query is reported under code 30 and replaced by an empty table;
                // failures earlier in the method, such as in getWorkingSchedule or Fill, reach the
                // outer catch under code 31.
                try
                {
                    employeesWS = esda.GetDataEmployeeSchedule(selectedDate);

                    // A null or empty result is replaced by a new table, so employeesWS is never
                    // null after this block.
                    if (employeesWS == null || employeesWS.Rows.Count == 0)
                    {
                        employeesWS = new DataTable();//just in case, it has been filling wit nulls
                    }
                    

                }
                catch (Exception e1)
                {
                    employeesWS = new DataTable();
                    main.errorMessage("ShowSchedulesEmployees_30:" + ResourceLoader.GetString2("Error_employeesShowSchedulesEmployees") + "\n" + e1.Message);
                }

                
            }
            catch (Exception e)
            {
                main.errorMessage("ShowSchedulesEmployees_31:" + ResourceLoader.GetString2("ErrorScheduleASMess1") + "\n" + e.Message);
            }



        }
        /// <summary>
        /// Ignores previousDate and returns newDate unchanged.
        /// </summary>
        private System.DateTime ResolveSelectedDate(DateTime previousDate, DateTime newDate)
        {
            return newDate;
        }

        /// <summary>
        /// Hides the control, then grows and shrinks the host's panelControlMain by 22 pixels; the
        /// panel ends at its original height, but its size changes twice.
        /// </summary>
        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            this.Hide();
            main.panelControlMain.Height = main.panelControlMain.Height + 22;
            main.panelControlMain.Height = main.panelControlMain.Height - 22;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid columns bind to Number, Name and Department, and the scheduler
        /// uses schedulerStorage1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.schedulerControl1 = new DevExpress.XtraScheduler.SchedulerControl();
            this.schedulerStorage1 = new DevExpress.XtraScheduler.SchedulerStorage(this.components);
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnDepartment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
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
            this.layoutControl1.Controls.Add(this.dateEdit1);
            this.layoutControl1.Controls.Add(this.lookUpEdit1);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.schedulerControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.layoutControlItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // dateEdit1
            // 
            this.dateEdit1.Name = "dateEdit1";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.dateEdit1;
            this.layoutControlItem4.Name = "layoutControlItem4";
            // 
            // lookUpEdit1
            // 
            this.lookUpEdit1.Name = "lookUpEdit1";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.lookUpEdit1;
            this.layoutControlItem5.Name = "layoutControlItem5";
            // 
            // gridControl1
            // 
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeEdit1,
            this.repositoryItemCheckEdit1});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNumber,
            this.gridColumnName,
            this.gridColumnDepartment});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridColumnNumber
            // 
            this.gridColumnNumber.FieldName = "Number";
            this.gridColumnNumber.Name = "gridColumnNumber";
            this.gridColumnNumber.Visible = true;
            // 
            // gridColumnName
            // 
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            // 
            // gridColumnDepartment
            // 
            this.gridColumnDepartment.FieldName = "Department";
            this.gridColumnDepartment.Name = "gridColumnDepartment";
            this.gridColumnDepartment.Visible = true;
            // 
            // repositoryItemTimeEdit1
            // 
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            // 
            // schedulerControl1
            // 
            this.schedulerControl1.Name = "schedulerControl1";
            this.schedulerControl1.Storage = this.schedulerStorage1;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.schedulerControl1;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Click += new System.EventHandler(this.simpleButtonClose_Click);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.simpleButtonClose;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            // 
            // ShowSchedulesEmployees
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "ShowSchedulesEmployees";
            this.Size = new System.Drawing.Size(900, 600);
            this.layoutControl1.ResumeLayout(false);
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
