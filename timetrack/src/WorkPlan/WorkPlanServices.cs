using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.XtraScheduler;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// The work plans of the employees as the work-plan screens reach them (serviceFactory.WorkPlanService,
    /// FormMain.CatalogResources.Schedules, FormMain.scheduleEmployeesPeriod): an employee's schedule of a
    /// day is what 004's Core computes (profile month plan, scale, approved schedule changes); a change of
    /// the plan is stored as an approved schedule change (table SchedulesChanges), as the portal stores it.
    /// </summary>
    public class WorkPlanService
    {
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>The employee's schedule on each day from start to end (both included).</summary>
        public Dictionary<DateTime, ScheduleDto> GetWorkPlan(Guid idEmployee, DateTime start, DateTime end)
        {
            return Logic.Core.GetSchedulesDictionary(idEmployee, start.Date, end.Date.AddDays(1).AddTicks(-1))
                .Where(d => d.Key >= start.Date && d.Key <= end.Date)
                .ToDictionary(d => d.Key.Date, d => d.Value);
        }

        /// <summary>The schedule the employee works on the date (the empty id when none).</summary>
        public Guid GetScheduleAssignment(Guid idEmployee, DateTime date)
        {
            return GetWorkPlan(idEmployee, date, date).TryGetValue(date.Date, out ScheduleDto schedule) && schedule.EmployeeHasSchedule ? schedule.IdSchedules : Guid.Empty;
        }

        /// <summary>One appointment a day of the month that the employee works: the schedule's name from its entry to its exit hour.</summary>
        public List<Appointment> ConvertWorkPlanToAppointment(string idEmployee, int month, int year)
        {
            var first = new DateTime(year, month, 1);
            return GetWorkPlan(Guid.Parse(idEmployee), first, first.AddMonths(1).AddDays(-1))
                .Where(d => d.Value.EmployeeHasSchedule)
                .OrderBy(d => d.Key)
                .Select(d => ToAppointment(d.Key, d.Value))
                .ToList();
        }

        /// <summary>The schedule as an appointment on the day: entry to exit hour (an exit before the entry ends the next day).</summary>
        public static Appointment ToAppointment(DateTime day, ScheduleDto schedule)
        {
            DateTime start = day.Date + schedule.EntryHour.TimeOfDay;
            DateTime end = day.Date + schedule.ExitHour.TimeOfDay;
            return new Appointment { Start = start, End = end <= start ? end.AddDays(1) : end, Subject = schedule.Name, Description = schedule.Abbreviation ?? "" };
        }

        /// <summary>Sets the month view to the weeks of the month, weeks beginning on the culture's first day.</summary>
        public void PopulateMonthView(string idEmployee, int month, SchedulerOptionsView optionsView, MonthView monthView, int year)
        {
            var first = new DateTime(year, month, 1);
            optionsView.FirstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            int lead = (7 + (first.DayOfWeek - optionsView.FirstDayOfWeek)) % 7;
            monthView.WeekCount = (lead + DateTime.DaysInMonth(year, month) + 6) / 7;
        }

        /// <summary>
        /// The employee works the schedule on the date instead of the day's own: an approved schedule change from the
        /// day's schedule to this one (the day's earlier change is replaced). False when the day already has it.
        /// </summary>
        public bool ChangeDay(Guid idEmployee, DateTime date, Guid idSchedule, string comments)
        {
            date = date.Date;
            if (Logic.Core.GetScheduleFromDate(idEmployee, date).IdSchedules == idSchedule)
            {
                return false;
            }
            foreach (ScheduleChangeDto earlier in DayChanges(idEmployee, date))
            {
                Logic.CrudService.Delete<ScheduleChangeDto>(earlier.IdSchedulesChanges);
            }
            return Logic.CrudService.Add(new ScheduleChangeDto
            {
                IdSchedulesChanges = Guid.NewGuid(),
                Date = date,
                Day = date.Day,
                Month = date.Month,
                Year = date.Year,
                IdEmployee = idEmployee,
                IdScheduleBefore = Logic.Core.GetScheduleFromDate(idEmployee, date).IdSchedules,
                IdScheduleAfter = idSchedule,
                Comments = comments ?? string.Empty,
                Status = (int)ScheduleChangeDto.Statuses.Approved,
                UpdatedAt = DateTime.Now
            });
        }

        private static IEnumerable<ScheduleChangeDto> DayChanges(Guid idEmployee, DateTime date)
        {
            return Logic.CrudService.GetByColumn<ScheduleChangeDto>(idEmployee, nameof(ScheduleChangeDto.IdEmployee)).Where(c => c.DeletedAt == null && c.Date.Date == date).ToList();
        }

        /// <summary>The schedules an employee may be given (not deleted, not school timetables).</summary>
        public List<ScheduleDto> GetSchedules()
        {
            return Logic.CrudService.GetAll<ScheduleDto>().Where(s => s.DeletedAt == null && !s.SchoolSchedule).OrderBy(s => s.Name).ToList();
        }
    }

    /// <summary>The schedules of the catalog (FormMain.CatalogResources.Schedules), as the dispatcher runs them.</summary>
    public class ScheduleCatalog
    {
        /// <summary>{ idEmployee (its id as text), date }: the schedule the employee works that day (a Guid).</summary>
        public object GetScheduleAssignment(object[] args)
        {
            return Guid.TryParse(args[0] as string, out Guid idEmployee) ? serviceFactory.WorkPlanService.GetScheduleAssignment(idEmployee, (DateTime)args[1]) : Guid.Empty;
        }
    }

    public partial class CatalogResources
    {
        public ScheduleCatalog Schedules { get; } = new ScheduleCatalog();
    }

    public static partial class serviceFactory
    {
        public static WorkPlanService WorkPlanService { get; } = new WorkPlanService();
        public static FingerprintReaderService FingerprintReaderService { get; } = new FingerprintReaderService();
    }

    public partial class EmployeeAuthenticationService
    {
        /// <summary>The stored employee whose id the given one carries (in Code, as the month plan passes it).</summary>
        public EmployeeDto GetEmployeeById(EmployeeDto employee)
        {
            return Guid.TryParse(employee.Code, out Guid id) ? Parametro.appLogic.Logic.CrudService.Get<EmployeeDto>(id) : null;
        }
    }

    /// <summary>
    /// The employees' data as the fingerprint readers take it (ReadData): one row an employee with its
    /// code ("Código"), name ("Nome") and number ("ID"). The kind of data asked (82: the employee table)
    /// is the only one the program reads.
    /// </summary>
    public class FingerprintReaderService
    {
        public DataTable ReadData(List<EmployeeDto> employees, int kind, out string error)
        {
            error = null;
            var table = new DataTable("Employees");
            table.Columns.Add("Código", typeof(string));
            table.Columns.Add("Nome", typeof(string));
            table.Columns.Add("ID", typeof(int));
            foreach (EmployeeDto employee in employees.Where(e => e != null))
            {
                table.Rows.Add(employee.Code, employee.Name, employee.Number);
            }
            if (table.Rows.Count == 0)
            {
                error = "no employee";
            }
            return table;
        }
    }

    /// <summary>What ChangeWorkPlane asks FormMain.scheduleEmployeesPeriod to apply: the employees get the new schedule from dateStart to dateEnd.</summary>
    public class changeEmployee
    {
        public IList<Guid> Employees { get; set; }
        public Guid newSchedule { get; set; }
        public DateTime dateStart { get; set; }
        public DateTime dateEnd { get; set; }
    }

    /// <summary>The week of a date, beginning on the given day.</summary>
    public class YearWeek
    {
        public YearWeek(DateTime date, DayOfWeek start)
        {
            FirstDay = date.Date.AddDays(-((7 + (date.DayOfWeek - start)) % 7));
            LastDay = FirstDay.AddDays(6);
        }

        public DateTime FirstDay { get; }
        public DateTime LastDay { get; }
    }

    /// <summary>The intervals (minutes) the week calendar of the work plan may show its time in.</summary>
    public static class SchedulerHelper
    {
        public static void GetAllSchedulesControlsIntervalToComboBox(DevExpress.XtraEditors.ComboBoxEdit comboBox)
        {
            comboBox.Properties.Items.Clear();
            comboBox.Properties.Items.AddRange(new object[] { "5", "10", "15", "20", "30", "60" });
            comboBox.EditValue = "60";
        }
    }

    /// <summary>An absence of an employee on a date, as the absences command gives them.</summary>
    public class AbcenceEmployeeStruct
    {
        public Guid IdAbsence { get; set; }
        public Guid IdJustificationMotive { get; set; }
        public string Comment { get; set; }
        public DateTime StartDateJustificationMotive { get; set; }
        public DateTime EndDateJustificationMotive { get; set; }
        public bool Approved { get; set; }

        /// <summary>{ date, idEmployee, ... }: the employee's absences (not deleted) covering the date.</summary>
        public static object GetAllAbsenceReasons(object[] args)
        {
            DateTime date = (DateTime)args[0];
            if (!Guid.TryParse(args[1] as string, out Guid idEmployee))
            {
                return null;
            }
            return Parametro.appLogic.Logic.CrudService.GetByColumn<AbsenceDto>(idEmployee, "IdEmployees")
                .Where(a => a.DeletedAt == null && a.StartDate.Date <= date.Date && a.EndDate.Date >= date.Date)
                .Select(a => (object)new AbcenceEmployeeStruct { IdAbsence = a.IdAbsences, IdJustificationMotive = a.Reason, Comment = a.Comments, StartDateJustificationMotive = a.StartDate, EndDateJustificationMotive = a.EndDate, Approved = a.Approved })
                .ToList();
        }
    }
}
