/*
 * Drives the work-plan screens end to end inside DesktopSession. Each test creates its own
 * schedules and employees, tagged with a random six-character suffix so that names stay apart
 * between runs. It sets the DevExpress editors and presses buttons by reaching the screens'
 * private fields through reflection. It then checks both the ScheduleChangeDto rows that were
 * stored and what the month plan's scheduler shows. FormMain comes from DesktopSession.OpenMain,
 * all screen work runs inside DesktopSession.Run, and any message box a click raises is answered
 * beforehand with AnswerNextDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using time.track;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The work-plan screens behind the licence (DesktopSession): the change of the plan applied to two
    /// employees, and one day of the plan changed from the month plan; the month plan shows the results.
    /// </summary>
    public class WorkPlanScreensTests
    {
        /// <summary>
        /// Looks up an instance field by name, whether private or public, so tests can reach
        /// designer-created controls. If the name is wrong, GetField returns null and the call
        /// fails with a NullReferenceException rather than a clear message.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// PerformClick raises the button's Click as a user press would, so the handler's own
        /// checks and message boxes run too.
        /// </summary>
        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        /// <summary>
        /// Shortcut to the logic layer held by Parametro.appLogic. The tests use its CrudService to
        /// seed and read rows directly, without going through a screen.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>
        /// The entry and exit times are hours added to the constant minimum date, so only the time
        /// of day carries meaning. An exit below the entry is allowed, as the night schedule's 22
        /// to 6 shows.
        /// </summary>
        private static ScheduleDto AddSchedule(string name, int entry, int exit)
        {
            var schedule = new ScheduleDto
            {
                Name = name,
                EntryHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(entry),
                ExitHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(exit)
            };
            serviceFactory.ScheduleService.SaveSchedule(schedule);
            // Callers take Id and Name from the returned object.
            return schedule;
        }

        private static EmployeeDto[] AddEmployees(string tag)
        {
            // Creates two enabled employees, numbered 2100 and 2101 with codes C2100 and C2101.
            // These numbers repeat on every run, so only the tagged names and the new Guids tell
            // runs apart.
            var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
            {
                IdEmployees = Guid.NewGuid(), Number = 2100 + i, Code = "C" + (2100 + i), Name = name + " " + tag, Enable = true, CreatedAt = DateTime.Now
            }).ToArray();
            foreach (EmployeeDto employee in employees)
            {
                // Stored one at a time through the generic CRUD service.
                Logic.CrudService.Add(employee);
            }
            return employees;
        }

        /// <summary>The month plan of the employee for this month: the schedule's name of each day shown.</summary>
        private static Dictionary<DateTime, string> MonthPlan(FormMain main, EmployeeDto employee)
        {
            // Selects the employee by the string form of its Id and refreshes the screen. The
            // scheduler's appointments are then read as one subject per calendar day.
            ShowMonthWorkPlane screen = main.OpenShowMonthWorkPlane();
            Field<GridLookUpEdit>(screen, "gridLookUpEditEmployees").EditValue = employee.Id.ToString();
            Click(screen, "simpleButtonRefresh");
            var scheduler = Field<SchedulerControl>(screen, "schedulerControl1");
            // ToDictionary throws if two appointments start on the same date. A day with no
            // appointment is missing from the map, so indexing it throws KeyNotFoundException.
            return ((IEnumerable<Appointment>)scheduler.Appointments.DataSource).ToDictionary(a => a.Start.Date, a => a.Subject);
        }

        /// <summary>
        /// Covers ChangeWorkPlane: an apply refused after the schedule is reset to -1, applies for
        /// two employees, the second employee's month plan, and the absence lookup.
        /// </summary>
        [Fact]
        public void Change_of_the_plan_gives_two_employees_the_new_schedule_for_the_period_and_needs_a_new_plan()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // Six hex characters of a new Guid keep the names unique between runs that share
                // one database.
                string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
                ScheduleDto late = AddSchedule("Late " + tag, 14, 22);
                EmployeeDto[] employees = AddEmployees(tag);

                ChangeWorkPlane screen = main.OpenChangeWorkPlane();
                var employeeLookUp = Field<GridLookUpEdit>(screen, "gridLookUpEditEmployees");
                var newPlan = Field<LookUpEdit>(screen, "lookUpEditNewSchedule");
                // The period ends tomorrow, and the rows checked below are one for today and one
                // for tomorrow.
                Field<DateEdit>(screen, "dateEdit1").EditValue = DateTime.Today.AddDays(1);
                // Reads an employee's change rows, leaving out any whose DeletedAt is set.
                Func<EmployeeDto, List<ScheduleChangeDto>> changes = e => Logic.CrudService.GetByColumn<ScheduleChangeDto>(e.Id, nameof(ScheduleChangeDto.IdEmployee)).Where(c => c.DeletedAt == null).ToList();

                // A plan chosen and taken back: the apply is refused with a message, nothing stored.
                employeeLookUp.EditValue = employees[0].Id.ToString();
                newPlan.EditValue = late.Id.ToString();
                newPlan.EditValue = "-1";
                // The button stays enabled with -1 chosen, so the refusal has to come from the
                // click handler's own check.
                Assert.True(Field<SimpleButton>(screen, "simpleButtonSaveChanges").Enabled);
                // Armed before the click that raises the message box.
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonSaveChanges");
                Assert.Empty(changes(employees[0]));

                // The same screen is reused: the schedule stays selected while the employee lookup
                // is switched, so the second apply gives the second employee the same period and
                // schedule.
                newPlan.EditValue = late.Id.ToString();
                Click(screen, "simpleButtonSaveChanges");
                employeeLookUp.EditValue = employees[1].Id.ToString();
                Click(screen, "simpleButtonSaveChanges");

                foreach (EmployeeDto employee in employees)
                {
                    List<ScheduleChangeDto> stored = changes(employee);
                    // The dates are sorted before comparing, so the stored order does not matter;
                    // each employee must have exactly today and tomorrow.
                    Assert.Equal(new[] { DateTime.Today, DateTime.Today.AddDays(1) }, stored.Select(c => c.Date.Date).OrderBy(d => d));
                    // Every row must point to the late schedule and carry status 1.
                    Assert.All(stored, c => Assert.True(c.IdScheduleAfter == late.Id && c.Status == 1));
                }

                // Checks that the two screens agree: the month plan of the second employee names
                // the late schedule on today.
                Dictionary<DateTime, string> plan = MonthPlan(main, employees[1]);
                Assert.Equal(late.Name, plan[DateTime.Today]);

                // An absence over several days is reported with its own start and end.
                var absence = new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employees[0].Id, StartDate = DateTime.Today, EndDate = DateTime.Today.AddDays(3) };
                Logic.CrudService.Add(absence);
                // Asked about a day inside the absence, the lookup returns true and hands back, in
                // its fourth and fifth out values, the absence's own start and end rather than the
                // day that was asked about.
                Assert.True(ChangeWorkPlane.GetEmployeeAbcence(employees[0].Id.ToString(), DateTime.Today.AddDays(1), out _, out _, out _, out DateTime start, out DateTime end, out _));
                Assert.Equal(new[] { absence.StartDate, absence.EndDate }, new[] { start, end });
            });
        }

        /// <summary>
        /// Covers WorkPlanByEmployeeDialog: it shows the day's current schedule, refuses a save
        /// with none chosen and stores a new one. The month plan and its printout then show the
        /// change.
        /// </summary>
        [Fact]
        public void A_day_of_the_month_plan_takes_another_schedule_and_needs_one_chosen()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
                ScheduleDto early = AddSchedule("Early " + tag, 6, 14);
                ScheduleDto night = AddSchedule("Night " + tag, 22, 6);
                EmployeeDto employee = AddEmployees(tag)[0];
                // The first of the current month, so the day always falls in the month the month
                // plan shows.
                DateTime day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                // Seeded through the service so the dialog opens with an existing schedule.
                serviceFactory.WorkPlanService.ChangeDay(employee.Id, day, early.Id, "");

                var dialog = new WorkPlanByEmployeeDialog(day.Month, day.Day, day.Year, employee.Id.ToString(), employee.Name) { main = main };
                dialog.Show();
                var schedule = Field<LookUpEdit>(dialog, "lookUpEditSchedule");
                // The lookup starts on the seeded schedule's Id.
                Assert.Equal(early.Id, schedule.EditValue);

                // With the lookup cleared, the save is refused after a message box, and the month
                // plan still shows the early schedule for that day.
                schedule.EditValue = null;
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(dialog, "simpleButtonSave");
                Assert.Equal(early.Name, MonthPlan(main, employee)[day]);

                schedule.EditValue = night.Id;
                Click(dialog, "simpleButtonSave");
                // A successful save sets DialogResult to OK; the test then closes the dialog
                // itself.
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                dialog.Close();

                // Single requires that exactly one change for the employee is still not deleted,
                // and it must now point to the night schedule.
                ScheduleChangeDto stored = Logic.CrudService.GetByColumn<ScheduleChangeDto>(employee.Id, nameof(ScheduleChangeDto.IdEmployee)).Single(c => c.DeletedAt == null);
                Assert.Equal(night.Id, stored.IdScheduleAfter);
                Dictionary<DateTime, string> plan = MonthPlan(main, employee);
                Assert.Equal(night.Name, plan[day]);

                // The month plan printed: the employee's code and name, and the month.
                ShowMonthWorkPlane monthPlan = (ShowMonthWorkPlane)main.xtraTabPageWorkPlanManag.Controls[0].Controls[0];
                Click(monthPlan, "simpleButtonExport");
                // The export opens a ReportPreview form; the last one open is taken as the new
                // preview.
                ReportPreview preview = Application.OpenForms.OfType<ReportPreview>().Last();
                // The HTML export must show the employee as code, space, dash, space, name, and
                // the first day of the month in year-month-day form.
                Assert.Contains(employee.Code + " - " + employee.Name, preview.Report.ExportToHtmlString());
                Assert.Contains(day.ToString("yyyy-MM-dd"), preview.Report.ExportToHtmlString());
                preview.Close();
            });
        }
    }
}
