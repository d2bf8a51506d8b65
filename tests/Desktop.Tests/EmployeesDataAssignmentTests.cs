/*
 * Drives the employee data assignment screen through its other kinds and checks the rows each one
 * writes for two employees. Each test adds its own employees and the row the popup should look up,
 * then moves the employees to the chosen list, fills the popup inside Assign and saves it. The
 * rows are read back filtered to the test's own ids, and everything added is marked deleted at the
 * end. Besides the popups, the tests cover moving several rows at once between the two lists,
 * deleting a chosen employee with its terminal command, and filtering the lists from the
 * department tree.
 */
using System;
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
    /// The employee data assignment screen behind the licence (DesktopSession): two employees chosen
    /// in its lists, the popup of the chosen kind filled and saved, the rows read back from the
    /// database for both employees.
    /// </summary>
    public class EmployeesDataAssignmentTests
    {
        /// <summary>
        /// Reads a field of the runtime type by reflection, public or not; a wrong name gives a
        /// null FieldInfo and so throws on GetValue.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// PerformClick runs the button's Click handler before returning, so a modal window it
        /// opens blocks this call.
        /// </summary>
        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        /// <summary>
        /// The same logic instance the screen uses, so rows added here are the ones its lookups and
        /// lists read.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>Marks the rows a test added deleted, so the other tests of the session do not list them.</summary>
        private static void Retire<T>(params T[] rows) where T : class
        {
            foreach (T row in rows)
            {
                // DeletedAt is read from the static type T; a class without that property would
                // fail here.
                typeof(T).GetProperty("DeletedAt").SetValue(row, DateTime.Now);
                Logic.CrudService.Update(row);
            }
        }

        private static EmployeeDto[] AddEmployees(string tag)
        {
            // Numbered 700 and 701; the delete test relies on the first of them being 700.
            var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
            {
                IdEmployees = Guid.NewGuid(), Number = 700 + i, Name = name + " " + tag, Enable = true, CreatedAt = DateTime.Now
            }).ToArray();
            foreach (EmployeeDto employee in employees)
            {
                Logic.CrudService.Add(employee);
            }
            return employees;
        }

        /// <summary>Opens the screen on the kind and moves the employees, one by one, to the chosen list.</summary>
        private static EmployeesDataAssignment Open(int kind, params EmployeeDto[] employees)
        {
            // The kind passed here picks which popup the OK button opens.
            EmployeesDataAssignment screen = DesktopSession.Main.OpenEmployeesDataAssignment(kind);
            var grid = Field<GridControl>(screen, "gridControlFrom");
            var view = Field<GridView>(screen, "gridViewFrom");
            foreach (EmployeeDto employee in employees)
            {
                // LocateByValue finds the employee's row by its IdEmployee column so the row can
                // be made current.
                int row = view.LocateByValue("IdEmployee", employee.IdEmployees);
                // Only a visible cell can become current; Add then moves the current row to the
                // chosen list.
                grid.CurrentCell = grid.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                Click(screen, "simpleButtonAdd");
            }
            return screen;
        }

        /// <summary>Clicks OK on the screen and, once its popup shows, fills it (fill gets the popup control).</summary>
        private static void Assign(EmployeesDataAssignment screen, Action<Control> fill)
        {
            // The timer runs on the UI thread and still ticks inside the popup's modal loop, which
            // is how fill reaches the popup while the OK click below has not returned.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Polls every 50 ms until a modal FormDefault is open and takes the first one
                // found as the popup.
                var dialog = Application.OpenForms.OfType<FormDefault>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    // Stopping before fill keeps a dialog opened by fill from starting a second
                    // fill.
                    timer.Stop();
                    timer.Dispose();
                    fill(dialog.mf_currentDisplayedForm);
                }
            };
            timer.Start();
            // Blocks until the popup closes, so every fill must end in a save that succeeds or in
            // cancel.
            Click(screen, "simpleButtonOk");
        }

        /// <summary>Saves the popup, answering the message it shows.</summary>
        private static void Save(Control popup)
        {
            // Set before the click because the save shows its message before the click returns.
            DesktopSession.AnswerNextDialog(DialogResult.OK);
            Click(popup, "simpleButtonSave");
        }

        [Fact]
        public void Skill_is_given_to_two_employees_and_refused_without_a_skill_or_without_employees()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("skills");
                var skill = new SkillDto { IdSkill = Guid.NewGuid(), Name = "Forklift" };
                Logic.CrudService.Add(skill);
                // Counts only rows for this test's skill that are not marked deleted.
                Func<int> stored = () => Logic.CrudService.GetAll<EmployeeSkillDto>().Count(s => s.DeletedAt == null && s.IdSkill == skill.IdSkill);

                // The screen is opened with nobody chosen, and OK is clicked with a dialog answer
                // set first, since that click raises its message itself.
                EmployeesDataAssignment none = DesktopSession.Main.OpenEmployeesDataAssignment(3);
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(none, "simpleButtonOk");

                // No employees are passed, so none are moved here; moveBoth moves them with a
                // multiple selection instead.
                EmployeesDataAssignment screen = Open(3);
                // Both rows selected at once move together, to the chosen list and back.
                Action<string, string> moveBoth = (grid, button) =>
                {
                    var control = Field<GridControl>(screen, grid);
                    // Multiple selection is turned on so both rows are selected together and moved
                    // by one click.
                    control.MultiSelect = true;
                    control.ClearSelection();
                    foreach (EmployeeDto employee in employees)
                    {
                        // The row index comes from the grid's main view by employee id, since the
                        // rows do not keep a fixed order.
                        control.Rows[((GridView)control.MainView).LocateByValue("IdEmployee", employee.IdEmployees)].Selected = true;
                    }
                    Click(screen, button);
                };
                // Reads the ids straight from the screen's backing table, so it checks what the
                // screen holds and not only what the grid shows.
                Func<string, Guid[]> listed = table => Field<System.Data.DataTable>(screen, table).Rows.Cast<System.Data.DataRow>().Select(r => (Guid)r["IdEmployee"]).ToArray();
                moveBoth("gridControlFrom", "simpleButtonAdd");
                // Both ids are sorted before comparing, as the chosen list's order is not fixed.
                Assert.Equal(employees.Select(e => e.IdEmployees).OrderBy(id => id), listed("selectedFrom").OrderBy(id => id));
                // Moving both back must empty the chosen list and return each employee to the full
                // list.
                moveBoth("gridControlTo", "simpleButtonRemove");
                Assert.Empty(listed("selectedFrom"));
                Assert.All(employees, e => Assert.Contains(e.IdEmployees, listed("allFrom")));
                moveBoth("gridControlFrom", "simpleButtonAdd");
                bool stayedOpen = false;
                // A begin date without a skill: the save is expected to refuse, leaving the form
                // without a DialogResult.
                Assign(screen, popup =>
                {
                    Field<DateEdit>(popup, "dateEditBeginDate").EditValue = DateTime.Today;
                    Save(popup);
                    stayedOpen = popup.FindForm().DialogResult == DialogResult.None;
                    // Cancel closes the refused popup so the blocked OK click can return.
                    Click(popup, "simpleButtonCancel");
                });
                Assert.True(stayedOpen);
                Assert.Equal(0, stored());

                Assign(screen, popup =>
                {
                    Field<LookUpEdit>(popup, "lookUpEditSkill").EditValue = skill.IdSkill;
                    Field<DateEdit>(popup, "dateEditBeginDate").EditValue = DateTime.Today;
                    Save(popup);
                });
                // Every row for this skill is read, deleted or not, and it must belong to exactly
                // the two employees.
                Assert.Equal(employees.Select(e => e.IdEmployees).OrderBy(id => id),
                    Logic.CrudService.GetAll<EmployeeSkillDto>().Where(s => s.IdSkill == skill.IdSkill).Select(s => s.IdEmployee).OrderBy(id => id));
                Retire(skill);
                Retire(employees);
            });
        }

        [Fact]
        public void Chosen_employee_is_deleted_and_removed_from_the_terminals_and_one_needs_choosing_first()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("leaving");
                var terminal = new DeviceDto { IdDevices = Guid.NewGuid(), Name = "Gate 21c", IpAddress = "10.21.63.1", Port = 4370, Enable = true, IsTimeDevice = true, Type = global::track.domain.AppIdentifiers.idDevicesTypeZKBio };
                Logic.CrudService.Add(terminal);
                // Only the first employee is moved to the chosen list; the second stays as a
                // control that must survive.
                EmployeesDataAssignment screen = Open(3, employees[0]);
                var chosen = Field<GridControl>(screen, "gridControlTo");
                // Counts the delete-users commands queued for this test's terminal only.
                Func<int> queued = () => Logic.CrudService.GetAll<CommandsDeviceDto>().Count(c => c.IdDevices == terminal.IdDevices && c.IdCommandsDevicesType == global::track.domain.AppIdentifiers.idCommandsDeleteUsers);

                // With no selection and no current cell, the delete has no chosen employee and
                // only shows its message.
                chosen.ClearSelection();
                chosen.CurrentCell = null;
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonDelEmployee");
                // After that refusal both employees still exist and no command is queued.
                Assert.All(employees, e => Assert.NotNull(Logic.CrudService.Get<EmployeeDto>(e.IdEmployees)));
                Assert.Equal(0, queued());

                // Making the first chosen row current is enough for the delete to act on it.
                chosen.CurrentCell = chosen.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonDelEmployee");
                // Get returns null for the deleted employee while the other one is untouched.
                Assert.Null(Logic.CrudService.Get<EmployeeDto>(employees[0].IdEmployees));
                Assert.NotNull(Logic.CrudService.Get<EmployeeDto>(employees[1].IdEmployees));
                // Exactly one command is queued for the terminal, and its text is the deleted
                // employee's number, 700 from AddEmployees.
                Assert.Equal(new[] { "700" }, Logic.CrudService.GetAll<CommandsDeviceDto>().Where(c => c.IdDevices == terminal.IdDevices).Select(c => c.Command));
                Retire(terminal);
                Retire(employees[1]);
            });
        }

        [Fact]
        public void Schedule_is_given_to_two_employees_for_the_whole_month_and_an_overlapping_one_is_refused()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("schedules");
                var day = new ProfileDto { IdProfile = Guid.NewGuid(), Name = "Day shift", Enabled = true };
                var night = new ProfileDto { IdProfile = Guid.NewGuid(), Name = "Night shift", Enabled = true };
                Logic.CrudService.Add(day);
                Logic.CrudService.Add(night);
                EmployeesDataAssignment screen = Open(0, employees);
                // A begin date on the last day of a month; the stored schedule is expected to
                // cover that whole month.
                var begin = new DateTime(2026, 4, 30);

                foreach (ProfileDto profile in new[] { day, night })
                {
                    // The night profile is tried second with the same begin date, so its save is
                    // expected to be refused as overlapping.
                    Assign(screen, popup =>
                    {
                        Field<LookUpEdit>(popup, "lookUpEditSchedule").EditValue = profile.IdProfile;
                        Field<DateEdit>(popup, "dateEditBeginDate").EditValue = begin;
                        Save(popup);
                        // A refused save leaves the form with no DialogResult; cancel closes it so
                        // the loop can go on.
                        if (popup.FindForm().DialogResult == DialogResult.None)
                        {
                            Click(popup, "simpleButtonCancel");
                        }
                    });
                }

                var rows = Logic.CrudService.GetAll<EmployeeProfileDto>().Where(p => employees.Any(e => e.IdEmployees == p.IdEmployee)).ToList();
                Assert.Equal(2, rows.Count);
                // Only the day profile rows exist, so the overlapping night schedule wrote
                // nothing.
                Assert.All(rows, p => Assert.Equal(day.IdProfile, p.IdProfile));
                // The begin date on the 30th becomes the 1st of that month, and the end date its
                // last day, compared by date only.
                Assert.All(rows, p => Assert.Equal(new DateTime(2026, 4, 1), p.DataInit));
                Assert.All(rows, p => Assert.Equal(new DateTime(2026, 4, 30), p.DataEnd.Date));
                Retire(day, night);
                Retire(employees);
            });
        }

        [Fact]
        public void Professional_category_and_user_scale_service_are_given_to_two_employees_for_the_month()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("category");
                var function = new CareerFunctionDto { IdCareerFunction = Guid.NewGuid(), Name = "Welder", Code = "W1" };
                var scale = new ScaleServiceDto { IdScalesServices = Guid.NewGuid(), Name = "Weekend scale", UserScales = true };
                Logic.CrudService.Add(function);
                Logic.CrudService.Add(scale);
                Func<Guid, bool> ours = id => employees.Any(e => e.IdEmployees == id);

                // The screen opened on this kind shows the professional category popup, filled
                // with a date mid-month.
                Assign(Open(2, employees), popup =>
                {
                    Field<LookUpEdit>(popup, "lookUpEditCargo").EditValue = function.IdCareerFunction;
                    Field<DateEdit>(popup, "dateEditBeginDate").EditValue = new DateTime(2026, 2, 10);
                    Save(popup);
                });
                var categories = Logic.CrudService.GetAll<EmployeeCareerFunctionDto>().Where(c => ours(c.IdEmployee)).ToList();
                Assert.Equal(2, categories.Count);
                // A begin date on the 10th gives rows from the 1st to the last day of that month,
                // the 28th here.
                Assert.All(categories, c => Assert.Equal((function.IdCareerFunction, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28)), (c.IdCareerFunction, c.StartDate, c.EndDate.Date)));

                // A fresh screen on another kind, reusing the same employees, shows the schedule
                // popup; the scale service is chosen in its schedule lookup.
                Assign(Open(1, employees), popup =>
                {
                    Field<LookUpEdit>(popup, "lookUpEditSchedule").EditValue = scale.IdScalesServices;
                    Field<DateEdit>(popup, "dateEditBeginDate").EditValue = new DateTime(2026, 2, 10);
                    Save(popup);
                });
                // Counts rows for these employees with this scale service; the dates are not
                // checked.
                Assert.Equal(2, Logic.CrudService.GetAll<EmployeeScaleServiceDto>().Count(s => ours(s.IdEmployees) && s.Id_ScalesServices == scale.IdScalesServices));
                Retire(function);
                Retire(scale);
                Retire(employees);
            });
        }

        [Fact]
        public void Superior_is_given_to_two_employees_at_its_level()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("superior");
                var boss = new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 790, Name = "Boss superior", Enable = true, CreatedAt = DateTime.Now };
                Logic.CrudService.Add(boss);
                EmployeesDataAssignment screen = Open(4, employees);

                Assign(screen, popup =>
                {
                    Field<LookUpEdit>(popup, "lookUpEditSuperior").EditValue = boss.IdEmployees;
                    Field<SpinEdit>(popup, "spinEditSuperiorLevel").EditValue = 2;
                    // The checked item "Type of Level 3" is expected to be stored as "3".
                    Field<CheckedComboBoxEdit>(popup, "checkedComboBoxEditTypeOfLevel").EditValue = "Type of Level 3";
                    Save(popup);
                });

                var rows = Logic.CrudService.GetAll<EmployeeSuperiorDto>().Where(s => s.IdEmployeesSuperior == boss.IdEmployees).ToList();
                Assert.Equal(employees.Select(e => e.IdEmployees).OrderBy(id => id), rows.Select(s => s.IdEmployees).OrderBy(id => id));
                Assert.All(rows, s => Assert.Equal(2, s.Level));
                Assert.All(rows, s => Assert.Equal("3", s.TypeOfLevel));
                // The superior is retired in the same call as the two employees.
                Retire(employees.Concat(new[] { boss }).ToArray());
            });
        }

        [Fact]
        public void Work_city_proof_of_life_and_vacations_are_given_to_two_employees()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                EmployeeDto[] employees = AddEmployees("records");
                var city = new CityDto { IdCity = Guid.NewGuid(), Name = "Porto" };
                Logic.CrudService.Add(city);
                Func<Guid, bool> ours = id => employees.Any(e => e.IdEmployees == id);

                Assign(Open(7, employees), popup =>
                {
                    // IdCity is nullable, so its Value is set, as the lookup and the stored row
                    // compare plain Guids.
                    Field<LookUpEdit>(popup, "lookUpEditWorkCity").EditValue = city.IdCity.Value;
                    Save(popup);
                });
                // No start date is set in the popup, so each stored row is expected to start
                // today.
                Assert.Equal(2, Logic.CrudService.GetAll<EmployeeWorkCityDto>().Count(w => ours(w.IdEmployees) && w.IdCity == city.IdCity.Value && w.StartDate == DateTime.Today));

                var next = new DateTime(2027, 1, 15);
                Assign(Open(8, employees), popup =>
                {
                    Field<DateEdit>(popup, "dateEditdateNextProofOfLife").EditValue = next;
                    Save(popup);
                });
                // Both employees must hold the chosen next proof-of-life date.
                Assert.Equal(2, Logic.CrudService.GetAll<EmployeeProofOfLifeDto>().Count(p => ours(p.IdEmployees) && p.DateNextProofOfLife == next));

                Assign(Open(6, employees), popup =>
                {
                    // Totals are typed as text; the stored values are floats, 22 and 3.
                    Field<TextEdit>(popup, "textEditVacationsTotal").Text = "22";
                    Field<TextEdit>(popup, "textEditVacationsOlder").Text = "3";
                    Click(popup, "simpleButtonSave");
                });
                var resumes = Logic.CrudService.GetAll<VacationResumeDto>().Where(v => ours(v.IdEmployee)).ToList();
                Assert.Equal(2, resumes.Count);
                // Each resume is stored for the current year with the typed totals.
                Assert.All(resumes, v => Assert.Equal((DateTime.Today.Year, 22f, 3f), (v.Year, v.Total, v.Older)));
                Retire(city);
                Retire(employees);
            });
        }

        [Fact]
        public void Department_focused_in_the_tree_is_redrawn_and_Enter_lists_only_its_employees()
        {
            DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The helper's employees carry an IdDepartment, which locates their node in the
                // tree.
                EmployeeDto[] employees = ScreensJobs11to23Tests.TwoEmployees(DesktopSession.Main, "EDA department", 990);
                EmployeesDataAssignment screen = DesktopSession.Main.OpenEmployeesDataAssignment(3);
                var tree = Field<DevExpress.XtraTreeList.TreeList>(screen, "treeListDepartment");
                // The node whose first column holds the department id; Single throws if there is
                // none or more than one.
                var department = tree.GetNodeList().Single(n => employees[0].IdDepartment.Equals(n.GetValue(0)));

                tree.FocusedNode = department;
                // Redrawing the node asks its state image with the department focused.
                tree.RefreshNode(department);
                // The key handler is private, so it is called by reflection with Return, just as
                // pressing Enter in the tree would.
                screen.GetType().GetMethod("treeListDepartment_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { tree, new KeyEventArgs(Keys.Return) });
                var listed = Field<System.Data.DataTable>(screen, "allFrom").Rows.Cast<System.Data.DataRow>().Select(r => (Guid)r["IdEmployee"]);
                // After Enter, the full list holds exactly the two employees of that department
                // and no one else.
                Assert.Equal(employees.Select(e => e.IdEmployees).OrderBy(id => id), listed.OrderBy(id => id));
                Retire(employees);
            });
        }
    }
}
