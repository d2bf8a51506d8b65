/*
 * Drives the desktop's roles, exceptions, terminal-record, vacation-settings and schedules screens
 * the way a user would, and checks the database afterwards. Each UI test opens the main window
 * through DesktopSession and does its work inside DesktopSession.Run. Private controls are reached
 * by their field names through the Field helper and clicked with PerformClick. Message boxes are
 * pre-answered with AnswerNextDialog before the click that raises them. Stored rows are read back
 * through the shared Logic.CrudService. Rows are marked with random numbers, Guid tags or random
 * years, so earlier data in the shared database does not collide with the assertions.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using time.track;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The desktop's roles, exceptions, terminal records, vacation settings and schedules screens behind its
    /// licence (DesktopSession): each screen opened from the main
    /// window, driven through its own handlers, the results read back from the database.
    /// </summary>
    public class ScreensJobs4to10Tests
    {
        /// <summary>
        /// Reads an instance field, public or not, by its exact name on the runtime type. A
        /// misspelt name makes GetField return null and GetValue throw, and a wrong T fails the
        /// cast. Private fields declared on a base class are not found this way.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Re-read on every use, so a test sees whatever logic object Parametro currently holds.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        [Fact]
        public void Roles_saves_two_new_roles_and_refuses_an_empty_name()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                RolesAdministration screen = main.OpenRolesAdministration();
                var name = Field<TextEdit>(screen, "textEditName");
                var clean = Field<SimpleButton>(screen, "simpleButtonClean");
                var save = Field<SimpleButton>(screen, "simpleButtonSave");
                // Counts only roles without DeletedAt, so soft-deleted roles from earlier runs do
                // not affect the before/after comparison.
                int before = Logic.CrudService.GetAll<RoleDto>().Count(r => r.DeletedAt == null);

                foreach (string role in new[] { "Supervisors", "Night shift" })
                {
                    // Clearing before each entry makes the second save create a new role rather
                    // than update the first, which is what the +2 count below depends on.
                    clean.PerformClick();
                    name.Text = role;
                    Field<MemoEdit>(screen, "memoEditDesc").Text = role + " role";
                    save.PerformClick();
                }

                var stored = Logic.CrudService.GetAll<RoleDto>().Where(r => r.DeletedAt == null).ToList();
                Assert.Equal(before + 2, stored.Count);
                Assert.Equal("Night shift role", stored.Single(r => r.Name == "Night shift").Description);

                // A whitespace-only name is expected to be refused with a message. The OK answer
                // lets the click return, and the count must stay at before + 2.
                clean.PerformClick();
                name.Text = "  ";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                save.PerformClick();
                Assert.Equal(before + 2, Logic.CrudService.GetAll<RoleDto>().Count(r => r.DeletedAt == null));
            });
        }

        [Fact]
        public void Roles_a_new_role_keeps_its_own_row_when_saved_again_and_a_ticked_function_is_stored()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The random suffix keeps the function's name unique, so the grid row for it can
                // be found with Single.
                var function = new FunctionDto { IdFunctions = Guid.NewGuid(), Name = "Approve " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                Assert.True(Logic.CrudService.Add(function));
                RolesAdministration screen = main.OpenRolesAdministration();
                var roles = Field<DevExpress.XtraGrid.Views.Grid.GridView>(screen, "gridView1");
                var memo = Field<MemoEdit>(screen, "memoEditDesc");
                var save = Field<SimpleButton>(screen, "simpleButtonSave");
                // Snapshot of every other live role as "name|description" keyed by id. It is
                // compared after the second save to prove that save touched only the new role.
                var others = Logic.CrudService.GetAll<RoleDto>().Where(r => r.DeletedAt == null).ToDictionary(r => r.IdRoles, r => r.Name + "|" + r.Description);
                Assert.NotNull(roles.GetFocusedRow());

                // A new role, not an access role, with one function ticked in the grid.
                Field<SimpleButton>(screen, "simpleButtonClean").PerformClick();
                Field<TextEdit>(screen, "textEditName").Text = "Auditors";
                memo.Text = "first";
                var functions = Field<DevExpress.XtraGrid.GridControl>(screen, "gridControl2");
                // The functions grid is read as DataGridViewRow items bound to FunctionDto.
                // Setting CurrentCell before the value puts the edit on the ticked row.
                var row = functions.Rows.Cast<DataGridViewRow>().Single(r => ((FunctionDto)r.DataBoundItem).Id == function.Id);
                functions.CurrentCell = row.Cells[0];
                row.Cells[0].Value = true;
                save.PerformClick();

                // Single also proves the first save created exactly one live "Auditors" role.
                RoleDto stored = Logic.CrudService.GetAll<RoleDto>().Single(r => r.DeletedAt == null && r.Name == "Auditors");
                Assert.Contains(Logic.CrudService.GetAll<FunctionRoleDto>(), l => l.DeletedAt == null && l.IdRoles == stored.IdRoles && l.IdFunctions == function.Id);
                // The saved role is the one shown, and saving it again changes it and no other role.
                Assert.Equal(stored.IdRoles, ((RoleDto)roles.GetFocusedRow()).Id);
                // Saving again with the role still focused must update the same row. The Single at
                // the next assertion would throw if a second "Auditors" were added.
                memo.Text = "second";
                save.PerformClick();
                var now = Logic.CrudService.GetAll<RoleDto>().Where(r => r.DeletedAt == null).ToList();
                Assert.Equal("second", now.Single(r => r.Name == "Auditors").Description);
                // Each snapshotted role must still exist exactly once with unchanged text.
                Assert.All(others, o => Assert.Equal(o.Value, now.Where(r => r.IdRoles == o.Key).Select(r => r.Name + "|" + r.Description).Single()));

                // A copy of the role, cleaned without saving, leaves the listed role with its own id.
                Field<SimpleButton>(screen, "simpleButtonCopy").PerformClick();
                Field<SimpleButton>(screen, "simpleButtonClean").PerformClick();
                // After Copy and then Clean, the focused grid row must still carry the stored
                // role's id.
                Assert.Equal(stored.IdRoles, ((RoleDto)roles.GetFocusedRow()).Id);
            });
        }

        [Fact]
        public void Exceptions_lists_the_untreated_ignores_two_selected_and_does_nothing_without_a_selection()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // Three untreated exceptions for today, each with its id in the comment text, so
                // the printed report can be searched for them.
                var ids = new[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
                foreach (Guid id in ids)
                {
                    Logic.CrudService.Add(new ExceptionDto { IdExceptions = id, Date = DateTime.Today, Comments = "late " + id });
                }
                // A treated exception is added as well. The grid is expected to leave it out,
                // hence three rows below.
                Logic.CrudService.Add(new ExceptionDto { IdExceptions = Guid.NewGuid(), Date = DateTime.Today, Trated = true });

                ShowExceptions screen = main.OpenShowExceptions();
                var grid = Field<DevExpress.XtraGrid.GridControl>(screen, "gridControl1");
                var ignore = Field<SimpleButton>(screen, "simpleButtonIgnoreExceptions");
                Assert.Equal(3, grid.Rows.Count);

                // With no selection and no current cell, ignoring must change nothing. Zero
                // ignored rows in the whole table are expected.
                grid.ClearSelection();
                grid.CurrentCell = null;
                ignore.PerformClick();
                Assert.Equal(0, Logic.CrudService.GetAll<ExceptionDto>().Count(x => x.Ignored));

                // The middle row's id is read from the bound DataRowView column as a string. Only
                // rows 0 and 2 get selected, so this one must stay unignored.
                Guid kept = new Guid((string)((System.Data.DataRowView)grid.Rows[1].DataBoundItem)["ID_Excepcao"]);
                grid.MultiSelect = true;
                grid.Rows[0].Selected = true;
                grid.Rows[2].Selected = true;
                // Ignoring a selection is expected to show a message, answered with OK.
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                ignore.PerformClick();

                var ignored = Logic.CrudService.GetAll<ExceptionDto>().Where(x => x.Ignored).Select(x => x.IdExceptions).ToList();
                Assert.Equal(2, ignored.Count);
                Assert.DoesNotContain(kept, ignored);
                // The two ignored rows disappear from the grid, leaving only the kept one.
                Assert.Equal(1, grid.Rows.Count);

                // Printing with nothing selected asks first, then previews every untreated exception.
                grid.ClearSelection();
                grid.CurrentCell = null;
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Field<SimpleButton>(screen, "simpleButtonGenerateReport").PerformClick();
                // The newest ReportPreview is taken, since earlier tests may have left other
                // previews open.
                ReportPreview preview = Application.OpenForms.OfType<ReportPreview>().Last();
                string printed = preview.Report.ExportToHtmlString();
                Assert.Contains("late " + kept, printed);
                // Ignored exceptions must not appear in the report, only the untreated one that is
                // left.
                Assert.All(ignored, id => Assert.DoesNotContain("late " + id, printed));
                preview.Close();
            });
        }

        [Fact]
        public void Exceptions_treat_resolves_the_focused_exception_with_the_employee_password_and_refuses_a_wrong_one()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The employee number 9651 is what the grid row is located by, and "4321" is the
                // password that must resolve the exception.
                var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 9651, Name = "Rita", Password = "4321" };
                Logic.CrudService.Add(employee);
                Logic.CrudService.Add(new ExceptionDto { IdExceptions = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = DateTime.Today });
                ShowExceptions screen = main.OpenShowExceptions();
                var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(screen, "gridView1");
                // LocateByValue gives a negative handle when no row holds the number. The asserts
                // below use this to tell whether the exception is still listed.
                Func<int> row = () => view.LocateByValue("FuncNumber", 9651);
                Action<string> treat = password =>
                {
                    // The password prompt gets the password, the message after it (if any) is answered.
                    var timer = new Timer { Interval = 50 };
                    // Forms already open are recorded first, so only dialogs opened by this click
                    // are answered.
                    var seen = Application.OpenForms.Cast<Form>().ToList();
                    timer.Tick += (s, e) =>
                    {
                        // Each new modal form is handled once. The password prompt gets the text,
                        // and any later message just gets OK, which closes it.
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !seen.Contains(f));
                        if (dialog == null) return;
                        seen.Add(dialog);
                        Control box = dialog.Controls.Find("textEditPassword", true).FirstOrDefault();
                        if (box != null) box.Text = password;
                        dialog.DialogResult = DialogResult.OK;
                    };
                    timer.Start();
                    view.FocusedRowHandle = row();
                    Field<SimpleButton>(screen, "simpleButtonExceptionTreatment").PerformClick();
                    // Disposing stops the ticks, so the timer cannot answer dialogs from the next
                    // call.
                    timer.Dispose();
                };

                // A wrong password must leave the exception listed.
                treat("wrong");
                Assert.True(row() >= 0);
                treat("4321");
                Assert.True(row() < 0);
                Assert.True(Logic.CrudService.GetAll<ExceptionDto>().Single(x => x.IdEmployee == employee.IdEmployees).Trated);
                // A freshly opened screen must also leave the row out, showing the Trated flag is
                // read from storage.
                screen = main.OpenShowExceptions();
                view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(screen, "gridView1");
                Assert.True(row() < 0);
            });
        }

        [Fact]
        public void Terminal_records_of_a_csv_file_are_stored_as_movements_once_and_an_import_without_a_file_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            // Numbers 9501 and 9502 match the file's first two records. 9999 has no employee, so
            // only two movements can be stored.
            var employees = new[] { new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 9501, Name = "Ana" }, new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 9502, Name = "Rui" } };
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "d21_clockings_" + Guid.NewGuid().ToString("N") + ".csv");
            // Semicolon-separated with a header line; the three records fill the DataTable rows
            // counted below.
            System.IO.File.WriteAllLines(file, new[] { "Number;Date", "9501;2026-11-02 08:00:00", "9502;2026-11-02 08:05:00", "9999;2026-11-02 08:06:00" });
            DeviceLogsSynchronize screen = null;
            // Counts only movements of these two employees, so other data in the database does not
            // change the result.
            Func<int> stored = () => Logic.CrudService.GetAll<MovementDto>().Count(m => employees.Any(e => e.IdEmployees == m.IdEmployee));
            DesktopSession.Run(() =>
            {
                foreach (EmployeeDto employee in employees)
                {
                    Logic.CrudService.Add(employee);
                }
                screen = main.OpenDeviceLogsSynchronize();
                // Tab 1 is the file import. Importing with no loaded file is expected to show a
                // message and store nothing.
                Field<DevExpress.XtraTab.XtraTabControl>(screen, "xtraTabControlImport").SelectedTabPageIndex = 1;
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Field<SimpleButton>(screen, "simpleButtonImport").PerformClick();
                Assert.Equal(0, stored());

                // The private reader is called by reflection with the file path, and its table is
                // put in the grid the import button reads from.
                var load = screen.GetType().GetMethod("ImportMovementsFromCsv", BindingFlags.Instance | BindingFlags.NonPublic);
                var records = (System.Data.DataTable)load.Invoke(screen, new object[] { file });
                Field<DevExpress.XtraGrid.GridControl>(screen, "gridControlNewMovs").DataSource = records;
                Assert.Equal(3, records.Rows.Count);
                Field<SimpleButton>(screen, "simpleButtonImport").PerformClick();
            });
            // Polls up to 100 times at 100 ms, about ten seconds, and is run outside
            // DesktopSession.Run. The movements are expected to arrive after the click returns.
            for (int i = 0; i < 100 && stored() < 2; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal(2, stored());
            var movement = Logic.CrudService.GetAll<MovementDto>().Single(m => m.IdEmployee == employees[1].IdEmployees);
            // The second record's text "2026-11-02 08:05:00" becomes the stored date for the
            // second employee.
            Assert.Equal(new DateTime(2026, 11, 2, 8, 5, 0), movement.Date);

            DesktopSession.Run(() =>
            {
                var load = screen.GetType().GetMethod("ImportMovementsFromCsv", BindingFlags.Instance | BindingFlags.NonPublic);
                var records = (System.Data.DataTable)load.Invoke(screen, new object[] { file });
                // Reading the same file again marks the two stored records as imported and the
                // unknown number 9999 as not imported.
                Assert.Equal(new object[] { true, true, false }, records.Rows.Cast<System.Data.DataRow>().Select(r => r["Imported"]).ToArray());
            });
            System.IO.File.Delete(file);
        }

        [Fact]
        public void Terminal_records_are_read_from_the_selected_terminal_with_their_employees()
        {
            FormMain main = DesktopSession.OpenMain();
            // A unique temporary folder, with a subfolder named after the terminal's address
            // holding its records file.
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "d21_terminals_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, "10.21.0.7"));
            // The second record carries two extra fields; its in/out mode is expected to read back
            // as 1.
            System.IO.File.WriteAllLines(System.IO.Path.Combine(root, "10.21.0.7", "punches.txt"), new[] { "9601|2026-11-03 08:00:00", "9602|2026-11-03 08:10:00|1|1" });
            Environment.SetEnvironmentVariable("DEVICES_STANDIN_DIR", root);
            DeviceLogsSynchronize screen = null;
            var grid = (DevExpress.XtraGrid.GridControl)null;
            try
            {
                DesktopSession.Run(() =>
                {
                    Logic.CrudService.Add(new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 9601, Name = "Eva" });
                    Logic.CrudService.Add(new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 9602, Name = "Luis" });
                    // The terminals as Parametro.LoadDevices gives them to the program (Logic.Parameters.AllDevices).
                    var terminal = DeviceConnections.SuportedDevices.ZkBioDevice(Guid.NewGuid().ToString(), "Entrance", "Hall", 0, "10.21.0.7", 4370, true, 1, true, false, false, null, "SN21",
                        true, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
                    // Replacing AllDevices makes this single enabled terminal the only one the
                    // screen can read from.
                    terminal.Enable = true;
                    Logic.Parameters.AllDevices = new System.Collections.ArrayList { terminal };

                    screen = main.OpenDeviceLogsSynchronize();
                    grid = Field<DevExpress.XtraGrid.GridControl>(screen, "gridControlImportedMovs");
                    // Tab 0 reads from the terminals. The result lands in gridControlImportedMovs,
                    // which is then polled for a DataTable.
                    Field<DevExpress.XtraTab.XtraTabControl>(screen, "xtraTabControlImport").SelectedTabPageIndex = 0;
                    Field<SimpleButton>(screen, "simpleButtonImport").PerformClick();
                });
                System.Data.DataTable read = null;
                for (int i = 0; i < 100 && read == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    // The grid is read inside Run, since its DataSource belongs to the UI thread.
                    DesktopSession.Run(() => read = grid.DataSource as System.Data.DataTable);
                }
                Assert.NotNull(read);
                // Employee names come from matching each record's number to the employees added
                // above.
                Assert.Equal(new[] { "Eva", "Luis" }, read.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["NameEmployee"]).ToArray());
                Assert.Equal(1, read.Rows[1]["dwInOUTMode"]);
            }
            finally
            {
                // Restored in finally, so a failure does not leave the terminal list, the variable
                // or the folder behind for other tests.
                Logic.Parameters.AllDevices = null;
                Environment.SetEnvironmentVariable("DEVICES_STANDIN_DIR", null);
                System.IO.Directory.Delete(root, true);
            }
        }

        [Fact]
        public void Terminal_clocking_record_marshals_to_native_memory_as_five_integers_and_the_time_block()
        {
            // Needs no window. The record is filled with distinct values so each one can be found
            // at its native offset.
            var record = new DeviceLogsSynchronize.CLOCKINGRECORD { personID = 9501, stat = 1, workType = 2, time = new byte[20] };
            record.time[0] = 26;
            // Five 4-byte integers take 20 bytes, then a 20-byte time block, giving 40.
            Assert.Equal(40, Marshal.SizeOf(typeof(DeviceLogsSynchronize.CLOCKINGRECORD)));
            IntPtr native = Marshal.AllocHGlobal(40);
            try
            {
                // fDeleteOld is false because the freshly allocated memory holds nothing to
                // release.
                Marshal.StructureToPtr(record, native, false);
                // personID sits at offset 4, the second integer, and workType at 16, the fifth.
                // The time bytes start at 20, right after the integers.
                Assert.Equal(9501, Marshal.ReadInt32(native, 4));
                Assert.Equal(2, Marshal.ReadInt32(native, 16));
                Assert.Equal(26, Marshal.ReadByte(native, 20));
                // Reading the memory back must give the same personID, so the layout works in both
                // directions.
                var back = (DeviceLogsSynchronize.CLOCKINGRECORD)Marshal.PtrToStructure(native, typeof(DeviceLogsSynchronize.CLOCKINGRECORD));
                Assert.Equal(9501, back.personID);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        [Fact]
        public void Vacation_settings_store_two_year_ranges_with_their_allowance_and_refuse_an_empty_days_field()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                VacationsConfiguration screen = main.OpenVacationsConfiguration();
                var add = Field<SimpleButton>(screen, "simpleButtonAddVacationsConfiguration");
                // A random first year between 3000 and 7999 keeps these ranges apart from existing
                // ones. The stored lookup uses SingleOrDefault and would throw on a duplicate live
                // range.
                int first = 3000 + new Random().Next(5000);
                Func<int, global::track.domain.Entities.VacationConfigurationDto> stored = year =>
                    Logic.CrudService.GetAll<global::track.domain.Entities.VacationConfigurationDto>().SingleOrDefault(c => c.DeletedAt == null && c.FirstYear == year);

                // A fixed number of days for the first range; one day a month of work for the second.
                foreach (int year in new[] { first, first + 2 })
                {
                    Field<SpinEdit>(screen, "spinEditStartYear").Value = year;
                    Field<SpinEdit>(screen, "spinEditEndYear").Value = year + 1;
                    Field<SpinEdit>(screen, "spinEditDaysToAdd").Value = 3;
                    // The first range, first..first+1, gets a fixed 3 days. The second,
                    // first+2..first+3, ticks one day per month of work.
                    Field<CheckEdit>(screen, "checkEditOneDaysForEachMonthOfWork").Checked = year != first;
                    Field<TextEdit>(screen, "textEditVacationsDays").Text = "22";
                    Field<TextEdit>(screen, "textEditVacationsCode").Text = "V" + year;
                    DesktopSession.AnswerNextDialog(DialogResult.OK);
                    add.PerformClick();
                }

                Assert.Equal(3, stored(first).NumberDaysToAdd);
                Assert.False(stored(first).OneDay);
                // With one day per month ticked, the stored NumberDaysToAdd is 0 although the spin
                // still showed 3.
                Assert.Equal(0, stored(first + 2).NumberDaysToAdd);
                Assert.True(stored(first + 2).OneDay);
                Assert.Equal(22, stored(first + 2).Days);
                var grid = Field<DevExpress.XtraGrid.GridControl>(screen, "gridControl2");
                // The grid is bound to time.track.VacationConfigurationDto, a different type from
                // the domain entity read through CrudService.
                Assert.Equal(2, ((System.Collections.IEnumerable)grid.DataSource).Cast<time.track.VacationConfigurationDto>().Count(c => c.FirstYear == first || c.FirstYear == first + 2));

                Field<SpinEdit>(screen, "spinEditStartYear").Value = first + 4;
                // An empty days field must be refused with a message, so nothing is stored for
                // first+4.
                Field<TextEdit>(screen, "textEditVacationsDays").Text = "";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                add.PerformClick();
                Assert.Null(stored(first + 4));
            });
        }

        [Fact]
        public void Schedules_lists_two_with_the_breaks_of_the_focused_one_deletes_one_and_a_new_one_needs_a_name()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The six-character tag makes the schedule names unique, so each row lookup and
                // the name count below see only this test's rows.
                string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
                var morning = new ScheduleDto { Id = Guid.NewGuid(), Name = "Morning " + tag, Enabled = true };
                var night = new ScheduleDto { Id = Guid.NewGuid(), Name = "Night " + tag, Enabled = true };
                var breakType = new BreakTypeDto { IdBreakType = Guid.NewGuid(), Description = "Lunch " + tag };
                Logic.CrudService.Add(morning);
                Logic.CrudService.Add(night);
                Logic.CrudService.Add(breakType);
                Logic.CrudService.Add(new BreakDto { IdBreaks = Guid.NewGuid(), IdSchedules = morning.Id, BreakType = breakType.IdBreakType });

                ShowSchedules screen = main.OpenShowSchedules();
                var grid = Field<DevExpress.XtraGrid.GridControl>(screen, "gridControl1");
                var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(screen, "gridView1");
                // Returns the grid index of the schedule with that name, or -1. Two rows with the
                // same name would make Single throw.
                Func<string, int> row = name => grid.Rows.Cast<DataGridViewRow>().Where(r => (r.DataBoundItem as ScheduleDto)?.Name == name).Select(r => r.Index).DefaultIfEmpty(-1).Single();
                Assert.True(row(morning.Name) >= 0 && row(night.Name) >= 0);

                // Focusing the morning schedule must show its breaks: exactly the one break added
                // above.
                view.FocusedRowHandle = row(morning.Name);
                var breaks = Field<DevExpress.XtraGrid.GridControl>(screen, "gridControlBreaks").DataSource as System.Collections.IEnumerable;
                Assert.NotNull(breaks);
                Assert.Single(breaks.Cast<BreakDto>());

                view.FocusedRowHandle = row(night.Name);
                // The delete asks for confirmation, answered with Yes.
                DesktopSession.AnswerNextDialog(DialogResult.Yes);
                Field<SimpleButton>(screen, "simpleButtonDelete").PerformClick();
                Assert.DoesNotContain(Logic.CrudService.GetAll<ScheduleDto>(), s => s.Id == night.Id);
                Assert.NotNull(Logic.CrudService.Get<ScheduleDto>(morning.Id));
                // The deleted schedule must also leave the grid.
                Assert.Equal(-1, row(night.Name));

                // The new schedule's dialog refuses an empty name, then stores the named one.
                var dialog = new AddNewSchedule(screen, serviceFactory.ScheduleService.getAllBreakTypes());
                // Show rather than ShowDialog keeps the test in control, so the dialog is driven
                // directly and closed at the end.
                dialog.Show();
                var save = Field<SimpleButton>(dialog, "simpleButtonSave");
                // Counts live schedules ending with the tag. After the delete only the morning one
                // is left, so it starts at 1.
                Func<int> count = () => Logic.CrudService.GetAll<ScheduleDto>().Count(s => s.DeletedAt == null && s.Name != null && s.Name.EndsWith(tag));
                // Saving without a name is expected to show a message and store nothing, so the
                // count stays 1.
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                save.PerformClick();
                Assert.Equal(1, count());
                Field<TextEdit>(dialog, "textEditName").Text = "Evening " + tag;
                // Once a name is given, the same button stores the schedule and the count becomes
                // 2.
                save.PerformClick();
                Assert.Equal(2, count());
                dialog.Close();
            });
        }
    }
}
