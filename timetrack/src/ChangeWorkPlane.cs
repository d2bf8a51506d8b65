/*
 * Lets the user apply a new work plan to one employee, or to all of them, from the parent form's
 * start date to a chosen end date, and previews schedule breaks in two scheduler storages.
 * setFormMainReference must run first: almost every method reaches resources, employees, shared
 * date editors and the command dispatcher through that FormMain. Date edits rerun the interval
 * handler, and new-schedule edits go to FillSchedule2, which clears both storages and, day by day,
 * asks GetScheduleAssignment for that date's plan and loads its breaks with LoadSchedulBreaks.
 * Saving builds a changeEmployee parameter for FormMain.scheduleEmployeesPeriod, while cancel and
 * add hide the hosting tab page and return to the work plan management page.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraTab;
using DevUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using track.composition;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// User control to change the work plan
    /// </summary>
    [ToolboxItem(false)]
    public partial class ChangeWorkPlane : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Parent form set by setFormMainReference; it must be set before LoadInitialData or any
        /// handler runs, since they read resources, dates, employees and the dispatcher through it.
        /// </summary>
        private FormMain main = null;
        /// <summary>
        /// Employee whose per-day schedule assignments UpdateCalendar and FillSchedule2 request.
        /// </summary>
        private string idEmployee;
        /// <summary>
        /// Date whose culture-dependent week UpdateCalendar shows.
        /// </summary>
        private DateTime selectedDate;
        /// <summary>
        /// Last value picked in the old-schedule lookup.
        /// </summary>
        private string idPrimarySchedule = null;
        /// <summary>
        /// Compared with the new-schedule lookup to decide whether to flag an edit; LoadInitialData
        /// resets it to null, so any non-null pick afterwards counts as a change.
        /// </summary>
        private string idSchedulesChange = null;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraScheduler.SchedulerControl schedulerControl2;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage1;
        private DevExpress.XtraScheduler.SchedulerControl schedulerControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditNewSchedule;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditOldSchedule;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSchedulesControlsInterval;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSaveChanges;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddSchedule;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.GridLookUpEdit gridLookUpEditEmployees;
        private DevExpress.XtraGrid.Views.Grid.GridView gridLookUpEdit1View;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

        public ChangeWorkPlane()
        {
            // Handlers are attached after InitializeComponent so the designer-created controls
            // already exist.
            InitializeComponent();

            simpleButtonSaveChanges.Click += new EventHandler(simpleButtonSaveChanges_Click);
            comboBoxEditSchedulesControlsInterval.SelectedValueChanged += new EventHandler(comboBoxEditSchedulesControlsInterval_SelectedValueChanged);
            dateEdit1.EditValueChanged += new EventHandler(dateEdit1_EditValueChanged);
            lookUpEditOldSchedule.EditValueChanged += new EventHandler(lookUpEditOldSchedule_EditValueChanged);
            lookUpEditNewSchedule.EditValueChanged += new EventHandler(lookUpEditNewSchedule_EditValueChanged);
            simpleButtonCancel.Click += new EventHandler(simpleButtonCancel_Click);
            simpleButtonAddSchedule.Click += new EventHandler(simpleButtonAddSchedule_Click);
            simpleButtonPeriod.Click += new EventHandler(simpleButtonPeriod_Click);
        }

        /// <summary>
        /// Language Resource
        /// </summary>
        public void InitializeLanguageResource()
        {
            // Each caption is looked up in the parent form's resources; a missing key or unset
            // parent stops the block at that point, leaving the remaining captions unchanged,
            // without raising.
            try
            {
                simpleButtonPeriod.Text = main.res.GetString("PreviewPeriod");
                simpleButtonSaveChanges.Text = main.res.GetString("ApplyWorkPlane");
                simpleButtonCancel.Text = main.res.GetString("Cancel");
                simpleButtonAddSchedule.Text = main.res.GetString("AddWorkPlan");
                layoutControlItem1.Text = main.res.GetString("Employee") + ":";
                layoutControlItem2.Text = main.res.GetString("WorkPlan") + ":";
                layoutControlItem3.Text = main.res.GetString("OccourreceDay") + ":";
                layoutControlItem4.Text = main.res.GetString("ChangeWorkPlan") + ":";
                layoutControlItem10.Text = main.res.GetString("ApplyPeriod") + ":";
            }
            catch { }

            // Kept in its own try so the release still runs after a failed lookup.
            try { main.res.ReleaseAllResources(); }
            catch { }
        }


        private void FillSchedulesControlsInterval()
        {
            try
            {
                // Failures are ignored and the combo keeps what it held.
                SchedulerHelper.GetAllSchedulesControlsIntervalToComboBox(comboBoxEditSchedulesControlsInterval);
            }
            catch { }
        }
        
       


        /// <summary>
        /// Sets the parent form reference
        /// </summary>
        /// <param name="fm">parent form</param>
        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
        }

        /// <summary>
        /// Load the data
        /// </summary>
        public void LoadInitialData()
        {
            // Resets the parent form's shared start date to today at midnight before reloading.
            main.date.EditValue = DateTime.Now.Date;
            onEdit(false);
            idSchedulesChange = null;

            //quando carrega pela segunda vez, nao chama o eventt!!
            comboBoxEditSchedulesControlsInterval_SelectedValueChanged(null, null);
        }

        /// <summary>
        /// Save all changes
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs that contains the event data</param>
        void simpleButtonSaveChanges_Click(object sender, EventArgs e)
        {
           
            try
            {

                // "-1" is the no-plan entry and stops the save with a notice. A null EditValue is
                // not "-1" and reaches Guid.Parse below, which throws into the catch.
                if ((string)lookUpEditNewSchedule.EditValue == "-1")
                {
                    XtraMessageBox.Show(main.res.GetString("NoPlanHasSelected"), main.res.GetString("Attention"),
                                         MessageBoxButtons.OK);
                    return;
                }

                IList<Guid> employees = new List<Guid>();

                // Unboxing throws when the date editor is empty; the catch reports it.
                DateTime dateEnd = (DateTime)dateEdit1.EditValue;

                //Employee (sem seleção no combo retorna o o ID todos!
                if ((string)gridLookUpEditEmployees.EditValue == "-1")
                {
                    // The "-1" employee entry expands to every employee the parent form holds; an
                    // empty list gives an empty employee set.
                    foreach (EmployeeDto o in main.Employees)
                        employees.Add(o.Id);

                }
                else
                {
                    employees.Add(Guid.Parse((string)gridLookUpEditEmployees.EditValue));
                }

                

                // The start date comes from the parent form's shared date editor, and the end date
                // comes from this control's date editor.
                changeEmployee param = new changeEmployee();
                param.Employees = employees;
                param.newSchedule = Guid.Parse((string)lookUpEditNewSchedule.EditValue);
                param.dateEnd = dateEnd;
                param.dateStart = main.date.EditValue;

                // The parent form applies the period under a wait cursor, which is restored once
                // scheduleEmployeesPeriod returns.
                main.Cursor = Cursors.WaitCursor;
                main.scheduleEmployeesPeriod(param);


                main.Cursor = Cursors.Default;

               
            }
            catch (Exception ex)
            {
                // Any failure above, parse and cast errors included, is shown through
                // ExceptionHelper and not rethrown.
                new ExceptionHelper(this.main).Show(ex);
          
                return;
            }
        }

        /// <summary>
        /// Update the calendar component
        /// </summary>
        private void UpdateCalendar()
        {

            try
            {
                // Week bounds follow the current culture's first day of week, so one date can fall
                // in different weeks under different cultures.
                DayOfWeek start = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

                //Update the calendar
                DateTime firstDayInWeek, lastDayInWeek;
                YearWeek week2 = new YearWeek(selectedDate, start);

                firstDayInWeek = week2.FirstDay;
                lastDayInWeek = week2.LastDay;

                // Shows the whole day: midnight up to 23.9 hours, that is 23:54.
                schedulerControl1.DayView.VisibleTime = new TimeOfDayInterval(TimeSpan.Zero, TimeSpan.FromHours(23.9));


                //Fill Calendar with the time in
                DateTime d = firstDayInWeek;
                Guid idtoadd;
                // One lookup per day, both ends included. A seven-day week makes seven
                // GetScheduleAssignment dispatches, each loading only that day's breaks into the
                // first storage. The cast needs the dispatch to return a Guid.
                while (d <= lastDayInWeek)
                {
                    idtoadd = (Guid)main.CommandDispatcher.Dispatch(main.CatalogResources.Schedules.GetScheduleAssignment, new object[] { this.idEmployee, d.Date });
                    main.LoadSchedulBreaks(schedulerStorage1.Appointments.Items, (Guid)idtoadd, d, d);
                    d = d.AddDays(1);
                }

            }
            catch (Exception ex)
            {
                new ExceptionHelper(this.main).Show(ex);
               

            }
        }

        private DateTime MaxDate(DateTime first, DateTime second)
        {
            // Returns the later date, or the second argument on a tie.
            return (first.CompareTo(second) > 0) ? first : second;
        }


        
        void dateEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // A date change reuses the interval handler's refresh.
            comboBoxEditSchedulesControlsInterval_SelectedValueChanged(null, null);
        }

        void lookUpEditOldSchedule_EditValueChanged(object sender, EventArgs e)
        {
            idPrimarySchedule = (string)lookUpEditOldSchedule.EditValue;
            onEdit(true);
        }

        void lookUpEditNewSchedule_EditValueChanged(object sender, EventArgs e)
        {
            FillSchedule2(true, false);
        }

        void FillSchedule2(bool idx, bool all)
        {
            // The range starts at the parent's shared date. It ends at this control's date when
            // the employee grid has selected rows, otherwise at the parent's second date.
            DateTime date1 = main.date.EditValue.Date;

           DateTime date2;

            if (gridLookUpEditEmployees.Properties.View.SelectedRowsCount != 0)
            {
                date2 = ((DateTime)dateEdit1.EditValue).Date;
            }
            else
            {
                date2 = main.date2.EditValue.Date;
           
            }
            

            // Both storages are emptied whichever branch runs, so after a call at most one of them
            // holds appointments.
            schedulerStorage1.Appointments.Items.Clear();
            schedulerStorage2.Appointments.Items.Clear();

            DateTime d = date1;

            // idx picks the target: true fills the first storage over the range above; false fills
            // the second from now to the parent's final date. The all argument is not read.
            if (idx)
            {
                //planno da empresa
                d = date1;
                Guid idtoadd;
                while (d <= date2)
                {
                    idtoadd = (Guid)main.CommandDispatcher.Dispatch(main.CatalogResources.Schedules.GetScheduleAssignment, new object[] { this.idEmployee, d.Date });
                    main.LoadSchedulBreaks(schedulerStorage1.Appointments.Items, (Guid)idtoadd, d, d);
                    d = d.AddDays(1);
                }
            }
            else
            {
                // Starts at the current time, not midnight, so the final day is included only when
                // main.dateFinal's time of day is not earlier than now's.
                d = DateTime.Now;

                while (d <= main.dateFinal)
                {
                    Guid idtoadd = (Guid)main.CommandDispatcher.Dispatch(main.CatalogResources.Schedules.GetScheduleAssignment, new object[] { this.idEmployee, d.Date });
                    main.LoadSchedulBreaks(schedulerStorage2.Appointments.Items, (Guid)idtoadd, d, d);
                    d = d.AddDays(1);
                }
            }


            // string.Equals treats two nulls as equal, so no id and no selection raise no edit.
            if (!string.Equals(this.idSchedulesChange, (string)lookUpEditNewSchedule.EditValue))
            {
                onEdit(true);
            }
        }



        /// <summary>
        /// Looks up the first absence of an employee on a date, returning true with its fields, or
        /// false with default values when there is none.
        /// </summary>
        public static bool GetEmployeeAbcence(string idEmployee, DateTime date, out string idReason, out string comm, out string idAbsence,
                                    out DateTime startDate, out DateTime endDate, out bool approved)
        {
            // Takes the first open FormMain; with none open, main is null and the dispatch below
            // throws.
            FormMain main = Application.OpenForms.OfType<FormMain>().FirstOrDefault();

            object[] parameters2 = { date.Date, idEmployee, true, false, false, false, null, 0 };
            IList<object> alljustifications =
                main.CommandDispatcher.Dispatch(global::track.application.DataAccess.Resources.Absences.GetAllAbsenceReasons, parameters2) as
                IList<object>;
            // A null result, or one that is not an IList<object>, gives the defaults and false.
            if (alljustifications == null)
            {
                idReason = "";
                comm = "";
                idAbsence = "-1";
                // Convert.ToDateTime on a time-only string yields midnight of the current day.
                startDate = Convert.ToDateTime("00:00:00");
                endDate = Convert.ToDateTime("00:00:00");
                approved = true;
                return false;
            }

            AbcenceEmployeeStruct aux = null;
            // Only the first entry is used; the loop returns on its first pass.
            foreach (object o in alljustifications)
            {
                aux = (AbcenceEmployeeStruct)o;
                idReason = aux.IdJustificationMotive.ToString();
                // An empty justification id is reported as "-1" and not as the empty Guid's text.
                if (aux.IdJustificationMotive == Guid.Empty)
                    idReason = "-1";
                comm = aux.Comment;
                idAbsence = aux.IdAbsence.ToString();
                startDate = aux.StartDateJustificationMotive;
                endDate = aux.EndDateJustificationMotive;
                approved = aux.Approved;
                return true;
            }

            // Reached only for an empty list; same defaults as the null case.
            idReason = "";
            comm = "";
            idAbsence = "-1";
            startDate = Convert.ToDateTime("00:00:00");
            endDate = Convert.ToDateTime("00:00:00");
            approved = true;


            return false;
        }

        void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // The control must sit two levels inside an XtraTabPage; otherwise x is null and the
            // next line throws.
            XtraTabPage x = this.Parent.Parent as XtraTabPage;
            x.PageVisible = false;
            main.xtraTabControl1.SelectedTabPage = main.xtraTabPageWorkPlanManag;
        }

        void simpleButtonAddSchedule_Click(object sender, EventArgs e)
        {
            try
            {
                // The page is closed only when the create-schedule plugin reports success.
                if (main.ShowPluginCreateSchedule())
                {
                    XtraTabPage x = this.Parent.Parent as XtraTabPage;
                    x.PageVisible = false;
                    main.xtraTabControl1.SelectedTabPage = main.xtraTabPageWorkPlanManag;

                }
            }
            catch (Exception ex)
            {
                new ExceptionHelper(this.main).Show(ex);
             

            }
        }

        /// <summary>
        /// Clean resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose; the base control is
            // disposed either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
