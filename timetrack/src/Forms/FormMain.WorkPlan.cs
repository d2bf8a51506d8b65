using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraTab;
using track.domain.Entities;

namespace time.track
{
    /// <summary>A date of the main window's period (its start, its end): EditValue is the date.</summary>
    public class PeriodDate
    {
        public DateTime EditValue { get; set; } = DateTime.Today;
    }

    /// <summary>
    /// What the work-plan screens call on the main window, and their openers: the month plan and the
    /// change of the work plan are two pages of one tab control (xtraTabControl1); the change page goes
    /// back to the work-plan page (xtraTabPageWorkPlanManag) when it closes.
    /// </summary>
    public partial class FormMain
    {
        /// <summary>The period the work-plan screens apply to: from date to date2 (dateFinal the last day shown).</summary>
        public PeriodDate date { get; } = new PeriodDate();
        public PeriodDate date2 { get; } = new PeriodDate { EditValue = DateTime.Today.AddMonths(1) };
        public DateTime dateFinal => date2.EditValue.Date;

        public XtraTabControl xtraTabControl1;
        public XtraTabPage xtraTabPageWorkPlanManag;
        private XtraTabPage xtraTabPageChangeWorkPlane;

        /// <summary>The employees (not deleted), by number.</summary>
        public List<EmployeeDto> Employees => logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null).OrderBy(e => e.Number).ToList();

        private void AddWorkPlanScreensMenu()
        {
            global::track.application.DataAccess.Resources.Absences.GetAllAbsenceReasons = AbcenceEmployeeStruct.GetAllAbsenceReasons;
            AddMenu("ShowMonthWorkPlane", () => OpenShowMonthWorkPlane());
            AddMenu("ChangeWorkPlane", () => OpenChangeWorkPlane());
            AddMenu("SequencialWorkPlaneApply", () => OpenSequencialWorkPlaneApply());
            AddMenu("ShowSchedulesEmployees", () => OpenShowSchedulesEmployees());
        }

        /// <summary>The work-plan pages: the month plan, and the change of the plan beside it.</summary>
        private void OpenWorkPlanPages()
        {
            closePaginaPrincipal();
            xtraTabControl1 = new XtraTabControl { Name = "xtraTabControl1", Dock = DockStyle.Fill };
            xtraTabPageWorkPlanManag = new XtraTabPage { Name = "xtraTabPageWorkPlanManag", Text = Resources.ResourceManager.GetString("ShowMonthWorkPlane") ?? "ShowMonthWorkPlane" };
            xtraTabPageChangeWorkPlane = new XtraTabPage { Name = "xtraTabPageChangeWorkPlane", Text = Resources.ResourceManager.GetString("ChangeWorkPlane") ?? "ChangeWorkPlane" };
            xtraTabControl1.TabPages.Add(xtraTabPageWorkPlanManag);
            xtraTabControl1.TabPages.Add(xtraTabPageChangeWorkPlane);
            OpenForm(xtraTabControl1, null, false);
        }

        /// <summary>Puts a screen in a tab page through a panel (the page is its Parent.Parent, as the screens expect).</summary>
        private static void ShowInPage(XtraTabPage page, Control screen)
        {
            foreach (Control old in page.Controls.Cast<Control>().ToList())
            {
                old.Dispose();
            }
            var panel = new PanelControl { Dock = DockStyle.Fill };
            screen.Dock = DockStyle.Fill;
            panel.Controls.Add(screen);
            page.Controls.Add(panel);
        }

        public ShowMonthWorkPlane OpenShowMonthWorkPlane()
        {
            OpenWorkPlanPages();
            var screen = new ShowMonthWorkPlane();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            screen.FillEmployees(Employees);
            ShowInPage(xtraTabPageWorkPlanManag, screen);
            xtraTabPageChangeWorkPlane.PageVisible = false;
            xtraTabControl1.SelectedTabPage = xtraTabPageWorkPlanManag;
            return screen;
        }

        public ChangeWorkPlane OpenChangeWorkPlane()
        {
            if (xtraTabControl1 == null || CurrentScreen != xtraTabControl1)
            {
                OpenShowMonthWorkPlane();
            }
            var screen = new ChangeWorkPlane();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            screen.FillLookUps(Employees, serviceFactory.WorkPlanService.GetSchedules());
            ShowInPage(xtraTabPageChangeWorkPlane, screen);
            xtraTabPageChangeWorkPlane.PageVisible = true;
            xtraTabControl1.SelectedTabPage = xtraTabPageChangeWorkPlane;
            screen.LoadInitialData();
            return screen;
        }

        /// <summary>The employees chosen in the main window, and the choice another screen left for it.</summary>
        public ArrayList selectedEmployees { get; private set; } = new ArrayList();
        public TransactionServices transactionServicesRef { get; } = new TransactionServices();
        public FormMainDataSet FormMainData { get; } = new FormMainDataSet();

        public void selectEmployees(ArrayList employees)
        {
            selectedEmployees = new ArrayList(employees ?? new ArrayList());
        }

        /// <summary>The schedule (table Schedules) with this id, or null.</summary>
        public ScheduleDto getWorkingSchedule(Guid idSchedule)
        {
            return logic.CrudService.Get<ScheduleDto>(idSchedule);
        }

        /// <summary>An error of a screen: shown and written to the log.</summary>
        public void errorMessage(string message)
        {
            writeToLogOperationStatus(message, true, true, false);
        }

        /// <summary>A look-up of the entries of a text (separated by ';'), the given one chosen.</summary>
        public void addComboBox(ref LookUpEdit lookUp, string entries, int selected)
        {
            List<string> items = (entries ?? string.Empty).Split(';').ToList();
            lookUp.Properties.DataSource = items;
            lookUp.EditValue = selected < items.Count ? items[selected] : null;
        }

        /// <summary>A combo box of the given entries.</summary>
        public void addComboBox(ref ComboBoxEdit comboBox, params string[] entries)
        {
            comboBox.Properties.Items.Clear();
            comboBox.Properties.Items.AddRange(entries);
        }

        /// <summary>A look-up of the work profiles by name (their ids as values), the given one chosen.</summary>
        public void addComboBox(ref LookUpEdit lookUp, List<global::track.domain.Services.Profile> profiles, int selected)
        {
            lookUp.Properties.DisplayMember = "Name";
            lookUp.Properties.ValueMember = "Id";
            lookUp.Properties.DataSource = profiles;
            lookUp.EditValue = selected < profiles.Count ? (object)profiles[selected].Id : null;
        }

        public SequencialWorkPlaneApply OpenSequencialWorkPlaneApply()
        {
            var screen = new SequencialWorkPlaneApply();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("SequencialWorkPlaneApply"), true);
            return screen;
        }

        public ShowSchedulesEmployees OpenShowSchedulesEmployees()
        {
            var screen = new ShowSchedulesEmployees();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("ShowSchedulesEmployees"), false);
            return screen;
        }

        /// <summary>
        /// The employees work the new schedule on every day of the period (the change of the work plan):
        /// one approved schedule change an employee a day, where the day's schedule is another one.
        /// </summary>
        public void scheduleEmployeesPeriod(changeEmployee param)
        {
            int changed = 0;
            foreach (Guid idEmployee in param.Employees)
            {
                for (DateTime day = param.dateStart.Date; day <= param.dateEnd.Date; day = day.AddDays(1))
                {
                    if (serviceFactory.WorkPlanService.ChangeDay(idEmployee, day, param.newSchedule, string.Empty))
                    {
                        changed++;
                    }
                }
            }
            setSuccessMessage(Resources.ResourceManager.GetString("ApplyWorkPlane") + ": " + changed, global::track.domain.custom.TrackProduct.Time);
        }

        /// <summary>The schedule's day (entry to exit) and its breaks, as appointments from start to end.</summary>
        public void LoadSchedulBreaks(AppointmentCollection items, Guid idSchedule, DateTime start, DateTime end)
        {
            ScheduleDto schedule = idSchedule == Guid.Empty ? null : logic.CrudService.Get<ScheduleDto>(idSchedule);
            if (schedule == null)
            {
                return;
            }
            List<BreakDto> breaks = logic.ScheduleRepository.GetBreakListDtoBySchedule(idSchedule);
            for (DateTime day = start.Date; day <= end.Date; day = day.AddDays(1))
            {
                items.Add(WorkPlanService.ToAppointment(day, schedule));
                foreach (BreakDto pause in breaks)
                {
                    items.Add(new Appointment { Start = day.Date + pause.ExitHour.TimeOfDay, End = day.Date + pause.EntryHour.TimeOfDay, Subject = schedule.Name });
                }
            }
        }

        /// <summary>The new schedule's dialog (as the schedules screen shows it): true when a schedule was stored.</summary>
        public bool ShowPluginCreateSchedule()
        {
            using (var dialog = new AddNewSchedule(null, serviceFactory.ScheduleService.getAllBreakTypes()))
            {
                return dialog.ShowDialog(this) == DialogResult.OK;
            }
        }
    }
}
