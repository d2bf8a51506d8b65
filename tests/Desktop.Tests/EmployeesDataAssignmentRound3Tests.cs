/*
 * Drives the employee data assignment screen through its automatic ins/outs and contingent popups
 * and checks what the save writes to the database. Each test adds two employees, opens the screen
 * on a kind, moves both employees to the chosen list and clicks OK. Assign arms a timer before
 * that click, because the click blocks on the modal popup; the timer's tick fills the popup from
 * inside the modal loop. Two of the tests first save the popup incomplete, expect it to stay open
 * with nothing stored, and then save it filled, expecting one row per employee. Every row a test
 * adds is marked deleted at its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using time.track;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The automatic ins/outs and contingents popups of the employee data assignment screen behind the
    /// licence (DesktopSession): two employees chosen, the popup filled and saved, the rows the screen's
    /// OK writes read back from the database for both.
    /// </summary>
    public class EmployeesDataAssignmentRound3Tests
    {
        /// <summary>
        /// Reads a field of the runtime type by reflection, whether public or not; a name that is
        /// not found gives a null FieldInfo, so GetValue throws instead of returning a default.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// PerformClick raises the button's Click handler in the same call, so whatever the handler
        /// shows modally blocks here until it closes.
        /// </summary>
        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        /// <summary>
        /// Every add, update and read in these tests goes through this one application logic
        /// instance, the same one the screen uses.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>Marks the rows a test added deleted, so the other tests of the session do not list them.</summary>
        private static void Retire<T>(params T[] rows) where T : class
        {
            foreach (T row in rows)
            {
                // DeletedAt is looked up on the static type T, so every row passed must be typed
                // as a class that has a settable DeletedAt property.
                typeof(T).GetProperty("DeletedAt").SetValue(row, DateTime.Now);
                Logic.CrudService.Update(row);
            }
        }

        private static EmployeeDto[] AddEmployees(string tag)
        {
            // Two employees numbered 800 and 801, named with the tag so each test's rows stay
            // apart from those of the other tests in the session.
            var employees = new[] { "Eva", "Luis" }.Select((name, i) => new EmployeeDto
            {
                IdEmployees = Guid.NewGuid(), Number = 800 + i, Name = name + " " + tag, Enable = true, CreatedAt = DateTime.Now
            }).ToArray();
            foreach (EmployeeDto employee in employees)
            {
                Logic.CrudService.Add(employee);
            }
            return employees;
        }

        /// <summary>Opens the screen on the kind with the employees moved to the chosen list.</summary>
        private static EmployeesDataAssignment Open(int kind, EmployeeDto[] employees)
        {
            EmployeesDataAssignment screen = DesktopSession.Main.OpenEmployeesDataAssignment(kind);
            // The "from" grid lists the employees that can be chosen; each one is located by its
            // id and made the current row before Add moves it.
            var grid = Field<GridControl>(screen, "gridControlFrom");
            foreach (EmployeeDto employee in employees)
            {
                int row = Field<GridView>(screen, "gridViewFrom").LocateByValue("IdEmployee", employee.IdEmployees);
                // The current cell is set to the row's first visible cell, because setting a
                // hidden cell as current is not allowed.
                grid.CurrentCell = grid.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                Click(screen, "simpleButtonAdd");
            }
            return screen;
        }

        /// <summary>Clicks OK on the screen and, once its popup shows, fills it.</summary>
        private static void Assign(EmployeesDataAssignment screen, Action<Control> fill)
        {
            // A Windows Forms timer ticks on the UI thread, and the popup's modal loop keeps
            // pumping messages, so the tick runs while the OK click below is still blocked.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The first open modal FormDefault is taken to be the popup; until it appears, the
                // tick does nothing and waits for the next one.
                var dialog = Application.OpenForms.OfType<FormDefault>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    // The timer is stopped and disposed before fill runs, so a dialog that fill
                    // opens cannot start a second fill.
                    timer.Stop();
                    timer.Dispose();
                    fill(dialog.mf_currentDisplayedForm);
                }
            };
            timer.Start();
            // Returns only once the popup has closed, so fill must close it by a save that
            // succeeds or by cancel, or the test hangs.
            Click(screen, "simpleButtonOk");
        }

        /// <summary>Saves the popup answering what it shows (a refusal, or the confirmation); true when it stayed open, which is then cancelled.</summary>
        private static bool SaveStaysOpen(Control popup)
        {
            // The answer is set before the click, since the save shows its refusal or confirmation
            // before the click returns.
            DesktopSession.AnswerNextDialog(DialogResult.OK);
            Click(popup, "simpleButtonSave");
            // The popup counts as still open only when its form exists, has no DialogResult and is
            // still visible; a save that succeeds sets a result and closes it.
            bool open = popup.FindForm()?.DialogResult == DialogResult.None && popup.FindForm().Visible;
            if (open)
            {
                // Cancel closes a refused popup so the blocked OK click in Assign can return.
                Click(popup, "simpleButtonCancel");
            }
            return open;
        }

        [Fact]
        public void Automatic_ins_and_outs_are_set_for_two_employees_and_refused_with_one_day_only()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("automatic");
                // Reads the stored rows again each time it is called, kept to this test's two
                // employees so rows left by other tests do not count.
                Func<List<EmployeeAutomaticInOutDto>> stored = () => Logic.CrudService.GetAll<EmployeeAutomaticInOutDto>().Where(a => employees.Any(e => e.IdEmployees == a.IdEmployee)).ToList();
                EmployeesDataAssignment screen = Open(9, employees);
                bool refused = false;

                Assign(screen, popup =>
                {
                    // Only days are checked and no dates or time are set, so the save is expected
                    // to refuse and store nothing.
                    Field<CheckedComboBoxEdit>(popup, "checkedComboBoxEdit").EditValue = "2";
                    refused = SaveStaysOpen(popup);
                });
                Assert.True(refused);
                Assert.Empty(stored());

                bool closed = false;
                Assign(screen, popup =>
                {
                    Field<DateEdit>(popup, "dateEdit1").EditValue = new DateTime(2026, 3, 2);
                    Field<DateEdit>(popup, "dateEdit2").EditValue = new DateTime(2026, 3, 31);
                    Field<TimeEdit>(popup, "timeEdit1").EditValue = new TimeSpan(8, 30, 0);
                    // Checking days "2, 3" is expected to be stored as "0,2,3", with "0" ahead of
                    // the checked days.
                    Field<CheckedComboBoxEdit>(popup, "checkedComboBoxEdit").EditValue = "2, 3";
                    closed = !SaveStaysOpen(popup);
                });
                Assert.True(closed);
                List<EmployeeAutomaticInOutDto> rows = stored();
                Assert.Equal(2, rows.Count);
                // The movement type, the time written as "08:30:00" from the 8:30 TimeSpan, the
                // days and the begin date must match exactly; the end date is compared by its date
                // only, so any time of day on it is ignored.
                Assert.All(rows, a => Assert.Equal((global::track.domain.AppIdentifiers.idMovimentsTypeEntryWork, "08:30:00", "0,2,3", new DateTime(2026, 3, 2), new DateTime(2026, 3, 31)),
                    (a.MovimentType, a.Time, a.DaysToRepeat, a.BeginDate, a.EndDate.Date)));
                Retire(employees);
            });
        }

        [Fact]
        public void Automatic_ins_and_outs_are_set_with_the_journey_movement_type_checked()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("journey");
                EmployeesDataAssignment screen = Open(9, employees);
                bool closed = false;
                Assign(screen, popup =>
                {
                    Field<DateEdit>(popup, "dateEdit1").EditValue = new DateTime(2026, 4, 1);
                    Field<DateEdit>(popup, "dateEdit2").EditValue = new DateTime(2026, 4, 30);
                    Field<TimeEdit>(popup, "timeEdit1").EditValue = new TimeSpan(9, 0, 0);
                    // The journey entry is checked beside days 1 and 5, yet the expected stored
                    // days are "0,1,5": the journey entry does not appear in that list.
                    Field<CheckedComboBoxEdit>(popup, "checkedComboBoxEdit").EditValue = "1, 5, movTypeJorney";
                    closed = !SaveStaysOpen(popup);
                });
                Assert.True(closed);
                List<EmployeeAutomaticInOutDto> rows = Logic.CrudService.GetAll<EmployeeAutomaticInOutDto>().Where(a => employees.Any(e => e.IdEmployees == a.IdEmployee)).ToList();
                // Both employees get a row, each with the same days string.
                Assert.Equal(new[] { "0,1,5", "0,1,5" }, rows.Select(a => a.DaysToRepeat));
                Retire(employees);
            });
        }

        [Fact]
        public void Contingent_is_assigned_to_two_employees_with_the_portal_numbers_and_refused_without_a_contingent()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("contingent");
                // The contingent is added first so the popup's lookup can offer it; its own
                // settings differ from those chosen in the popup below.
                var contingent = new ContingentDto { IdContingent = Guid.NewGuid(), Name = "Hour bank 21f", CalcValues = 1, Period = 6, DaysOrHours = 0 };
                Logic.CrudService.Add(contingent);
                Func<List<EmployeeContingentDto>> stored = () => Logic.CrudService.GetAll<EmployeeContingentDto>().Where(c => employees.Any(e => e.IdEmployees == c.IdEmployees)).ToList();
                EmployeesDataAssignment screen = Open(10, employees);
                // Shared by both attempts, so the first differs from the second only in having no
                // contingent chosen.
                Action<Control> dates = popup =>
                {
                    Field<DateEdit>(popup, "dateEditContingentStartDate").EditValue = new DateTime(2026, 1, 1);
                    Field<DateEdit>(popup, "dateEditContingentEndDate").EditValue = new DateTime(2026, 12, 31);
                };
                bool refused = false;

                Assign(screen, popup =>
                {
                    dates(popup);
                    refused = SaveStaysOpen(popup);
                });
                // Without a contingent the save must leave the popup open and write no row.
                Assert.True(refused);
                Assert.Empty(stored());

                Assign(screen, popup =>
                {
                    dates(popup);
                    Field<LookUpEdit>(popup, "lookUpEditContingent").EditValue = contingent.IdContingent;
                    Field<LookUpEdit>(popup, "lookUpEditContingentCalc").EditValue = 1;
                    Field<SpinEdit>(popup, "spinEditContingentFixedValue").Value = 22;
                    Field<LookUpEdit>(popup, "lookUpEditContingentPeriod").EditValue = 6;
                    Field<LookUpEdit>(popup, "lookUpEditContingentDaysOrHours").EditValue = 1;
                    // Clicked directly, with no dialog answer set, as this save is expected to
                    // close the popup without asking.
                    Click(popup, "simpleButtonSave");
                });
                List<EmployeeContingentDto> rows = stored();
                Assert.Equal(2, rows.Count);
                // The values come from the popup, not from the contingent row: fixed value 22 and
                // days-or-hours 1, and the end date stretched to 23:59:59 on the chosen last day.
                Assert.All(rows, c => Assert.Equal((contingent.IdContingent, 1, 22f, 6, 1, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31, 23, 59, 59)),
                    (c.IdContingent, c.CalcValues, c.FixedValue, c.Period, c.DaysOrHours, c.StartDate, c.EndDate)));
                Retire(employees);
                // The contingent is retired on its own because Retire takes one row type per call.
                Retire(contingent);
            });
        }
    }
}
