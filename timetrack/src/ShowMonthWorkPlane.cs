/*
 * Shows one employee's monthly work plan in a scheduler month view, chosen with an employee lookup
 * and month and year combos. remarkDays asks the work-plan service for the appointments and the
 * month-view settings for the current combo values, then records the employee shown in idEmployee.
 * The day-edit dialog, getSelectedIdEmployee and the export handler use that recorded id, which is
 * the last refreshed employee rather than the current lookup value. A custom-draw handler
 * recolours appointment borders in month view. A day edited and confirmed with OK triggers a fresh
 * remarkDays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using track.resources;
using track.composition;
using track.application.services;
using track.domain.Entities;
using DevExpress.XtraGrid.Views.Grid;
using track.application;
using track.infrastructure.reporting.templates;
using track.infrastructure.reporting;
using track.domain.interfaces.services;
using track.infrastructure.reporting.view.preview;
using System.ComponentModel.Design;

namespace time.track {
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ShowMonthWorkPlane : XtraUserControl
    {

        public FormMain main;
        /// <summary>
        /// Set only at the end of remarkDays, so it is null until the first successful refresh.
        /// </summary>
        private string idEmployee;
        /// <summary>
        /// month and year are set only by the combo change handlers. The day-edit dialog takes the
        /// date of the selected appointment. remarkDays reads the combos directly.
        /// </summary>
        private int month;
        private int year;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraScheduler.SchedulerControl schedulerControl1;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup Escala;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditMonth;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditYear;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.GridLookUpEdit gridLookUpEditEmployees;
        private DevExpress.XtraGrid.Views.Grid.GridView gridLookUpEdit1View;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public ShowMonthWorkPlane()
        {
            InitializeComponent();
        }

        public void setFormMainReference(FormMain fm) {
            this.main = fm;
        }

        public void InitializeLanguageResource() {
            ResourceLoader.LoadControlResources(this);
        }

        /// <summary>
        /// Returns the main form to its departments and employees views, which needs main to be
        /// set.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e) {
            main.showDepartments();
            main.showEmployees();
        }

        public string getSelectedIdEmployee()
        {
            return idEmployee;
        }

        /// <summary>
        /// Builds the first day of the month chosen in the combos. For example, month item 3 gives
        /// day 1 of March of the chosen year. It throws if either combo has no selection or a
        /// non-numeric item.
        /// </summary>
        public DateTime getSelectedDate()
        {
            return new DateTime(Int32.Parse(comboBoxEditYear.SelectedItem.ToString()), Int32.Parse(comboBoxEditMonth.SelectedItem.ToString()), 1);
        }

        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            remarkDays();
        }

        /// <summary>
        /// Reads the employee lookup and both combos directly. EditValue.ToString throws when no
        /// employee is chosen.
        /// </summary>
        private void remarkDays()
        {
            // Clears the source before binding, so the previous month's appointments are dropped
            // before the new list is assigned.
            schedulerControl1.Appointments.DataSource = null;
            schedulerControl1.Appointments.DataSource = serviceFactory.WorkPlanService.ConvertWorkPlanToAppointment(this.gridLookUpEditEmployees.EditValue.ToString(), Int32.Parse(comboBoxEditMonth.SelectedItem.ToString()), Int32.Parse(comboBoxEditYear.SelectedItem.ToString()));

            // Switches to Day and then back to Month so the scheduler rebuilds its month view with
            // the new data. Month has to come last because the custom-draw handler only recolours
            // in month view.
            schedulerControl1.ActiveViewType = SchedulerViewType.Day;
            schedulerControl1.ActiveViewType = SchedulerViewType.Month;

            schedulerControl1.OptionsNavigation.RippleAnimationEnabled = false;
            // The service receives the view options and the month view itself and configures them
            // for this employee and month.
            serviceFactory.WorkPlanService.PopulateMonthView(this.gridLookUpEditEmployees.EditValue.ToString(), Int32.Parse(comboBoxEditMonth.SelectedItem.ToString()), this.schedulerControl1.OptionsView, this.schedulerControl1.Views.MonthView, Int32.Parse(comboBoxEditYear.SelectedItem.ToString()));
            // Recorded only after both service calls return, so an exception in either leaves the
            // previous id in place.
            idEmployee = this.gridLookUpEditEmployees.EditValue.ToString();
        }

        /// <summary>
        /// Opens the day-edit dialog for the first selected appointment's day, month and year. It
        /// returns at once when nothing is selected. The id passed is the one from the last
        /// refresh, while the name is the lookup's current text.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            Appointment selectedAppointment = schedulerControl1.SelectedAppointments.FirstOrDefault();
            if (selectedAppointment == null) return;
            int day = selectedAppointment.Start.Day;
            WorkPlanByEmployeeDialog workPlanByEmployeeDialog = new WorkPlanByEmployeeDialog(selectedAppointment.Start.Month, day, selectedAppointment.Start.Year, idEmployee, this.gridLookUpEditEmployees.Text);
            DialogResult result;

            workPlanByEmployeeDialog.main = main;
            result = workPlanByEmployeeDialog.ShowDialog();
            // Only OK reloads the month. Any other result leaves the view as it was.
            if (result == DialogResult.OK) remarkDays();

        }

        private void comboBoxEditYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            year = Int32.Parse(comboBoxEditYear.SelectedItem.ToString());
        }

        private void comboBoxEditMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            month = Int32.Parse(comboBoxEditMonth.SelectedItem.ToString());
        }

		
        /// <summary>
        /// Enables the day-edit button only while the click leaves at least one appointment
        /// selected.
        /// </summary>
        private void schedulerControl1_Click(object sender, EventArgs e) {
            this.simpleButton1.Enabled = schedulerControl1.SelectedAppointments.Count != 0;
        }

	    /// <summary>
	    /// Acts only on appointments in month view. It replaces the border colour, matched by name,
	    /// and then draws them the default way.
	    /// </summary>
	    private void schedulerControl1_CustomDrawObject(object sender, CustomDrawObjectEventArgs e) {
            AppointmentViewInfo viewInfo = e.ObjectInfo as AppointmentViewInfo;
            if (viewInfo == null || this.schedulerControl1.ActiveViewType != SchedulerViewType.Month)
                return;

            System.Drawing.Color color;

            // Color.Name gives the known-colour name, or a hex string for an unnamed colour, which
            // falls to the default case. A Tomato border, for example, is drawn Red, and any
            // unlisted colour is drawn DarkViolet.
            switch(viewInfo.Appearance.BorderColor.Name) {
                case "Transparent":
                    color = System.Drawing.Color.WhiteSmoke; break;
                case "Tomato":
                    color = System.Drawing.Color.Red; break;
                case "LightGreen":
                    color = System.Drawing.Color.LightGreen; break;
                default:
                    color = System.Drawing.Color.DarkViolet; break;
            }

            viewInfo.Appearance.BorderColor = color;
            e.DrawDefault();

            // Marks the drawing as done so the scheduler does not paint the appointment again over
            // the default drawing just made.
            e.Handled = true;
	    }

	    /// <summary>
	    /// Fetches data for the employee recorded by the last refresh and shows the returned error
	    /// text when the result is null or has no rows. Only the first row's Código and Nome are
	    /// used for the report title.
	    /// </summary>
	    private void simpleButtonExport_Click(object sender, EventArgs e) {
            DataTable dtEmployees = serviceFactory.FingerprintReaderService.ReadData(new List<EmployeeDto> { serviceFactory.EmployeeService.GetEmployeeById(new EmployeeDto { Code = idEmployee })}, 82, out string error_SFPR);
            if (dtEmployees == null || dtEmployees.Rows.Count == 0) {
                XtraMessageBox.Show(error_SFPR);
                return;
            }
            var employee = dtEmployees.AsEnumerable().Select(row => new {
                Code = row.Field<string>("Código") ?? string.Empty,
                Name = row.Field<string>("Nome") ?? string.Empty,
                ID = row.Field<int>("ID"),
            });

            // The title has the form "code - name". The report date is the first day of the month
            // from getSelectedDate, and no breaks are passed.
            ScheduledEmployeeBreakReport scheduledWorkPlanReport = new ScheduledEmployeeBreakReport(main, "\r\n", "\r\n", employee.FirstOrDefault().Code + " - " + employee.FirstOrDefault().Name, null, this.getSelectedDate(), false);
            ReportPreview reportPreview1 = new ReportPreview(scheduledWorkPlanReport);

            reportPreview1.Show();
        }

        protected override void Dispose(bool disposing) {

            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
