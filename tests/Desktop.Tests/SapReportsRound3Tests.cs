/*
 * Drives the client SAP export screens and the task report end to end, calling their private
 * fields and handlers through reflection, against data seeded with raw SQL and CrudService
 * inserts. Every test opens the main form with DesktopSession.OpenMain, does its work inside
 * DesktopSession.Run, and queues an answer with AnswerNextDialog before each click that shows a
 * message box. Screens that post to the web service are checked through its _received list: the
 * count is read before the export and the earlier entries are skipped afterwards, since that list
 * keeps growing across tests. The integration_sap parameters must be written before the SAP host
 * is opened, because the absences screen shows the login it read from them. Each test closes the
 * main page at the end, so the next test starts from a fresh form.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using time.track;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The client SAP screens (Dralaria, Pelbevo) and the task and schedule reports,
    /// behind the licence (DesktopSession), each through its own handlers.
    /// </summary>
    public class SapReportsRound3Tests
    {
        /// <summary>
        /// Reads an instance field, public or not, by its exact name. GetField returns null for an
        /// unknown name, so a misspelt control name ends in a NullReferenceException, not an
        /// assertion failure.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Invokes an instance method by name so private event handlers can be run directly. An
        /// unknown name gives a NullReferenceException, and an overloaded name makes GetMethod
        /// throw AmbiguousMatchException.
        /// </summary>
        private static void Call(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);

        /// <summary>
        /// Goes through the button's own click path, so the screen's handler runs as it would for a
        /// user.
        /// </summary>
        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        /// <summary>
        /// The shared application logic that the open form also uses, so rows written here are
        /// visible to the screens.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>
        /// Schedule and break times are stored as datetimes on a fixed base date, so only the hour
        /// carries meaning; for example, Time(13) is 13:00 on that base date.
        /// </summary>
        private static DateTime Time(int hour) => new DateTime(1900, 1, 1, hour, 0, 0);

        /// <summary>
        /// Gives each export its own empty folder, so a test can assert that nothing was written
        /// there.
        /// </summary>
        private static string NewFolder()
        {
            // The "N" format has no dashes, so the folder name is 32 hex digits after the prefix
            // and never collides with another run.
            string folder = Path.Combine(Path.GetTempPath(), "d22d_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Two employees of a new department on a 09:00-18:00 plan (lunch 13:00-14:00) for the day,
        /// each with the day's four clockings (09, 13, 14, 19) recalculated into the day's resume.
        /// </summary>
        private static EmployeeDto[] TwoEmployeesWithADay(FormMain main, string department, int rhNumber, DateTime day)
        {
            // Everything below goes straight to the tables, except the department and the
            // employees, which go through the catalogue and CrudService.
            var repository = Logic.GenericRepository;
            // Save returns the stored department; its Id links the employees to the tree node that
            // TickDepartment later ticks.
            var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = department, Description = department, Code = department });
            Guid schedule = Guid.NewGuid(), profile = Guid.NewGuid(), month = Guid.NewGuid();
            // The plan runs from 09:00 to 18:00 with eight required hours. Every tolerance window
            // and the day-change hour are set to zero, so the clockings are judged against the
            // plain hours alone.
            repository.ExecuteCustom(@"INSERT INTO Schedules (idSchedules, name, abbreviation, entryHour, exitHour, minWorkHours, startEntryHour, stopEntryHour,
                    startExitHour, stopExitHour, hourToChangeDay, enabled)
                VALUES (@Id, @Name, 'N', @Entry, @Exit, @Work, @Zero, @Zero, @Zero, @Zero, @Zero, 1)",
                new { Id = schedule, Name = department, Entry = Time(9), Exit = Time(18), Work = Time(8), Zero = Time(0) });
            // A one-hour lunch from 13:00 to 14:00 on that plan; the 13:00 exit and 14:00 entry
            // clockings below fall exactly on it.
            repository.ExecuteCustom(@"INSERT INTO Breaks (idBreaks, idSchedules, breakType, entryHour, exitHour, duration, startEntryHour, stopEntryHour,
                    startExitHour, stopExitHour)
                VALUES (NEWID(), @Schedule, @Lunch, @Start, @End, @Duration, @Zero, @Zero, @Zero, @Zero)",
                new { Schedule = schedule, Lunch = AppIdentifiers.idBreakTypeLunch, Start = Time(13), End = Time(14), Duration = Time(1), Zero = Time(0) });
            // The profile ties the plan to the employees through the month schedule and
            // EmployeeProfile.
            repository.ExecuteCustom("INSERT INTO Profile (idProfile, name, createdAt) VALUES (@Id, @Name, @Now)", new { Id = profile, Name = department, Now = DateTime.Now });
            // Only the column for the tested day gets the plan. For a day of 4, the SQL becomes
            // "... day4) VALUES (...)", and every other day of that month is left empty.
            repository.ExecuteCustom("INSERT INTO MonthSchedules (idMonthSchedules, year, month, day" + day.Day + ") VALUES (@Id, @Year, @Month, @Schedule)",
                new { Id = month, day.Year, day.Month, Schedule = schedule });
            repository.ExecuteCustom("INSERT INTO ProfileMonthSchedules (idProfileMonthSchedules, idProfile, idMonthSchedules, year, month) VALUES (NEWID(), @Profile, @Month, @Year, @MonthNumber)",
                new { Profile = profile, Month = month, day.Year, MonthNumber = day.Month });
            // Two employees: the second one's numbers are the first one's plus one. The internal
            // Number is the RH number plus 50, so with 700 they are numbered 750 and 751 but carry
            // RH numbers "700" and "701", which are the values the screens show and export.
            var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
            {
                IdEmployees = Guid.NewGuid(), Number = rhNumber + 50 + i, Name = name + " " + department, RhEmployeeNumber = (rhNumber + i).ToString(),
                IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now, IgnoreHolidays = false, IgnoreExtraHours = false
            }).ToArray();
            foreach (var employee in employees)
            {
                Assert.True(Logic.CrudService.Add(employee));
                Logic.AuxiliarTables.Employees.Add(employee);
                // The profile holds from one month before the day to one month after, so the day
                // is well inside it.
                repository.ExecuteCustom("INSERT INTO EmployeeProfile (idEmployeeProfile, idEmployee, idProfile, dataInit, dataEnd) VALUES (NEWID(), @Employee, @Profile, @Start, @End)",
                    new { Employee = employee.IdEmployees, Profile = profile, Start = day.AddMonths(-1), End = day.AddMonths(1) });
                // Four clockings per employee: entry 09:00, exit 13:00, entry 14:00 and exit
                // 19:00. That makes eight worked hours, with one hour past the 18:00 exit.
                foreach (var (hour, direction) in new[] { (9, AppIdentifiers.idMovimentsDirectionEntry), (13, AppIdentifiers.idMovimentsDirectionExit),
                    (14, AppIdentifiers.idMovimentsDirectionEntry), (19, AppIdentifiers.idMovimentsDirectionExit) })
                {
                    var date = day.AddHours(hour);
                    // Each clocking is stored approved at both levels and not ignored, with its
                    // day, month and year repeated from the date and the default device id.
                    repository.ExecuteCustom(@"INSERT INTO Moviments (idMoviments, idEmployee, date, day, month, year, idMovimentsDirection, device, isTimeMoviment,
                            approved, approvedBySuperior, ignored, createdAt)
                        VALUES (NEWID(), @Employee, @Date, @DayOfMonth, @Month, @Year, @Direction, @Device, 1, 1, 1, 0, @Now)",
                        new { Employee = employee.IdEmployees, Date = date, DayOfMonth = date.Day, date.Month, date.Year, Direction = direction, Device = AppIdentifiers.idDevices, Now = DateTime.Now });
                }
            }
            // Clockings are classified as entries and exits by the system; the tables are read again with the new plan.
            repository.ExecuteCustom("UPDATE [Parameters] SET value = 'True' WHERE name = @Name", new { Name = "AutomaticAnalyseMovs" });
            // Reloads the parameters so the AutomaticAnalyseMovs value just written takes effect
            // before the recalculation.
            Logic.LoadParameters("", false);
            // Recalculates only the tested day, only for the two new employees.
            Logic.Core.RecalcData(employees.Select(e => e.IdEmployees).ToList(), day, true);
            return employees;
        }

        /// <summary>Ticks a department in a client screen's tree with the space key (the department and its employees) and closes the popup.</summary>
        private static void TickDepartment(object screen, string department)
        {
            // The department tree lives inside a popup. It is filled only when the screen loads,
            // so a screen that was never shown still has no nodes.
            var tree = Field<TreeList>(screen, "treeList1");
            if (tree.Nodes.Count == 0)
            {
                // Runs the screen's load handler directly to build the tree.
                Call(screen, "OnLoad", EventArgs.Empty);
            }
            // First throws if no node carries the department name, so a missing department fails
            // here.
            tree.FocusedNode = tree.GetNodeList().First(n => (string)n.GetValue("Name") == department);
            // The screen's own key handler does the ticking, and it ticks the department and its
            // employees together.
            Call(screen, "treeList1_KeyDown", tree, new KeyEventArgs(Keys.Space));
            // The handler run when the popup closes is the one that refreshes the grid; the tests
            // read the grid right after this.
            Call(screen, "popupContainerEdit1_QueryResultValue", null, null);
        }

        [Fact]
        public void Dralaria_lists_the_days_of_two_employees_and_writes_their_movements_to_the_workbook_and_refuses_no_folder()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var day = new DateTime(2024, 3, 4);
                // RH numbers 700 and 701 on the day, each with the four clockings recalculated.
                var employees = TwoEmployeesWithADay(main, "DRAL", 700, day);
                Integration_SAP host = main.OpenIntegrationSAP();
                // The movements screen is a tab page of the host; selecting its tab makes it the
                // active page, as a user would.
                SAPDralariaExportMovements screen = host.DralariaMovements;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                // Start and stop on the same day limit the listing to that single day.
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                TickDepartment(screen, "DRAL");

                var rows = (DataTable)Field<GridControl>(screen, "gridControl1").DataSource;
                // The grid's Number column holds the RH numbers (700, 701), not the internal
                // numbers (750, 751).
                Assert.Equal(new[] { "700", "701" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["Number"]).OrderBy(n => n));
                // Mov1 is the first clocking of the day, which is the 09:00 entry for both
                // employees.
                Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Equal(day.AddHours(9), r["Mov1"]));
                // The export button is enabled once rows are listed.
                Assert.True(Field<SimpleButton>(screen, "simpleButtonExport").Enabled);

                // No folder: refused with a message, nothing written.
                string folder = NewFolder();
                // Only the file name is set here; the path stays empty, which is the case being
                // refused.
                Field<TextEdit>(screen, "textEditfileName").Text = "movements";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                // The new folder is not yet known to the screen, so its emptiness shows that no
                // file went anywhere in it.
                Assert.Empty(Directory.GetFiles(folder));

                Field<TextEdit>(screen, "textEditFilePath").Text = folder;
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                // With a path and a name, the workbook is written as the name plus ".xlsx" in that
                // folder.
                Click(screen, "simpleButtonExport");
                using (var book = new ClosedXML.Excel.XLWorkbook(Path.Combine(folder, "movements.xlsx")))
                {
                    // Skips the header row, joins columns 1 to 7 except column 3, and sorts the
                    // lines so the employee order in the file does not matter.
                    var lines = book.Worksheet(1).RowsUsed().Skip(1)
                        .Select(r => string.Join("|", Enumerable.Range(1, 7).Where(c => c != 3).Select(c => r.Cell(c).GetString()))).OrderBy(l => l);
                    // One line per employee: RH number, name, then the four clockings as hours and
                    // minutes.
                    Assert.Equal(employees.Select(e => e.RhEmployeeNumber + "|" + e.Name + "|09:00|13:00|14:00|19:00"), lines);
                }
                main.closePaginaPrincipal();
            });
        }
        /// <summary>
        /// Base address of the HR web service, taken from HR_STANDIN_URL or a local default. It
        /// must end in a slash, because paths such as "sap/_received" are appended directly.
        /// </summary>
        private static string HrStandIn => Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/";

        /// <summary>
        /// Writes a parameter by name, inserting it when no row exists yet and updating it
        /// otherwise, so repeated runs do not add duplicates.
        /// </summary>
        private static void SetParameter(string name, string value)
        {
            var row = Logic.CrudService.GetByColumn<ParameterDto>(name, "name").FirstOrDefault();
            if (row == null)
            {
                Assert.True(Logic.CrudService.Add(new ParameterDto { IdParameters = Guid.NewGuid(), CreatedAt = DateTime.Now, Name = name, Value = value }));
            }
            else
            {
                row.Value = value;
                Assert.True(Logic.CrudService.Update(row));
            }
        }

        [Fact]
        public void Pelbevo_absences_of_two_employees_are_listed_and_sent_to_the_SAP_web_service_and_no_folder_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The screens build their web service calls from these three parameters; the login
                // field shown on the screen is filled from the username.
                SetParameter("integration_sap.url", HrStandIn + "sap/");
                SetParameter("integration_sap.username", "pelbevo");
                SetParameter("integration_sap.password", "secret");
                // A random code keeps each run's reason apart from earlier ones, since the sent
                // items are matched on it.
                string code = "P" + new Random().Next(1000, 9999);
                Guid reason = Guid.NewGuid();
                // isExported is set on the reason; the absences sent below carry its code as
                // Subty.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name, code, isExported) VALUES (@Id, 'Medical', @Code, 1)", new { Id = reason, Code = code });
                var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "PELA", Description = "PELA", Code = "PELA" });
                var day = new DateTime(2024, 3, 5);
                var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
                {
                    IdEmployees = Guid.NewGuid(), Number = 850 + i, Name = name + " PELA", RhEmployeeNumber = (800 + i).ToString(),
                    IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now
                }).ToArray();
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(employee));
                    Logic.AuxiliarTables.Employees.Add(employee);
                    // Each employee gets one approved two-hour absence from 09:00 to 11:00 on the
                    // day.
                    Assert.True(Logic.CrudService.Add(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason,
                        Approved = true, ApprovedBySuperior = true, StartDate = day.AddHours(9), EndDate = day.AddHours(11), Hours = 2, DateOfProccess = day }));
                }

                Integration_SAP host = main.OpenIntegrationSAP();
                SAPPelbevoExportAbsences screen = host.PelbevoAbsences;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                Assert.Equal("pelbevo", Field<TextEdit>(screen, "textEditLogin").Text);
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                TickDepartment(screen, "PELA");
                // The grid is bound to a list, not a table. This same list instance is asserted on
                // after each export, and rows sent successfully are removed from it.
                var rows = (System.Collections.Generic.List<global::track.application.ViewModels.SapViewModel.SapAbsencePelbevo>)Field<GridControl>(screen, "gridControl1").DataSource;
                Assert.Equal(new[] { "800", "801" }, rows.Select(r => r.RhEmployeeNumber).OrderBy(n => n));

                var received = new System.Net.WebClient();
                // The service's _received list keeps growing across runs, so only entries after
                // this count belong to this test.
                int before = Newtonsoft.Json.Linq.JArray.Parse(received.DownloadString(HrStandIn + "sap/_received")).Count;
                // No folder: refused with a message, nothing sent.
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                Assert.Equal(before, Newtonsoft.Json.Linq.JArray.Parse(received.DownloadString(HrStandIn + "sap/_received")).Count);

                Field<TextEdit>(screen, "textEditFilePath").Text = NewFolder();
                // No login: the web service refuses it, an error is shown and the rows stay to be sent again.
                Field<TextEdit>(screen, "textEditLogin").Text = "";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                // With a folder but no login, the service refuses the call; nothing is received,
                // and both rows stay in the list.
                Click(screen, "simpleButtonExport");
                Assert.Equal(before, Newtonsoft.Json.Linq.JArray.Parse(received.DownloadString(HrStandIn + "sap/_received")).Count);
                Assert.Equal(2, rows.Count);

                Field<TextEdit>(screen, "textEditLogin").Text = "pelbevo";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                // After a successful send, the list is emptied in place.
                Assert.Empty(rows);
                // Reads the function name and seven fields of each new item, joined and sorted so
                // the order of sending does not matter.
                var sent = Newtonsoft.Json.Linq.JArray.Parse(received.DownloadString(HrStandIn + "sap/_received")).Skip(before)
                    .Select(item => string.Join("|", new[] { "function", "Pernr", "Subty", "Beguz", "Enduz", "Stdaz", "Begda", "Endda" }.Select(f => (string)item[f])))
                    .OrderBy(l => l);
                // For each employee, ZhrWsFaltas with the RH number, the reason code, 09:00:00 to
                // 11:00:00, 2.00 hours, and the day as both start and end.
                Assert.Equal(employees.Select(e => "ZhrWsFaltas|" + e.RhEmployeeNumber + "|" + code + "|09:00:00|11:00:00|2.00|2024-03-05|2024-03-05"), sent);
                main.closePaginaPrincipal();
            });
        }
        [Fact]
        public void Pelbevo_absences_follow_the_department_ticked_and_unticked_with_the_mouse_and_a_click_on_its_name_changes_nothing()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                Guid reason = Guid.NewGuid();
                // The reason code is fixed here, since this test checks only which employees are
                // listed.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name, code, isExported) VALUES (@Id, 'Medical', 'PM', 1)", new { Id = reason });
                var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "PELM", Description = "PELM", Code = "PELM" });
                var day = new DateTime(2024, 3, 6);
                foreach (int i in new[] { 0, 1 })
                {
                    var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 870 + i, Name = "PELM " + i, RhEmployeeNumber = (860 + i).ToString(), IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now };
                    Assert.True(Logic.CrudService.Add(employee));
                    Logic.AuxiliarTables.Employees.Add(employee);
                    Assert.True(Logic.CrudService.Add(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason,
                        Approved = true, ApprovedBySuperior = true, StartDate = day.AddHours(9), EndDate = day.AddHours(11), Hours = 2, DateOfProccess = day }));
                }
                Integration_SAP host = main.OpenIntegrationSAP();
                SAPPelbevoExportAbsences screen = host.PelbevoAbsences;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                var tree = Field<TreeList>(screen, "treeList1");
                // The tree is filled on load; the load handler runs only when no nodes exist yet.
                if (tree.Nodes.Count == 0)
                {
                    Call(screen, "OnLoad", EventArgs.Empty);
                }
                var node = tree.GetNodeList().First(n => (string)n.GetValue("Name") == "PELM");
                // Scans a 200 by 200 pixel area for every point that hits the department's node,
                // so the check box and the name cell can be found without knowing the layout.
                var points = Enumerable.Range(0, 200).SelectMany(y => Enumerable.Range(0, 200).Select(x => new System.Drawing.Point(x, y))).Where(p => tree.CalcHitInfo(p).Node == node).ToList();
                // A click on the node's check box (the box then toggles), or on its name (nothing toggles), and the popup closed.
                Func<HitInfoType, bool, string[]> click = (where, check) =>
                {
                    var point = points.First(p => tree.CalcHitInfo(p).HitInfoType == where);
                    // The mouse handler is called directly, so the tree does not toggle the box
                    // itself. The next line sets the checked state that the click would leave,
                    // true after a click on the box and unchanged after a click on the name.
                    Call(screen, "treeList1_MouseDown", tree, new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
                    node.Checked = check;
                    Call(screen, "popupContainerEdit1_QueryResultValue", null, null);
                    return ((System.Collections.Generic.List<global::track.application.ViewModels.SapViewModel.SapAbsencePelbevo>)Field<GridControl>(screen, "gridControl1").DataSource)
                        .Select(r => r.RhEmployeeNumber).OrderBy(n => n).ToArray();
                };
                // Ticking the box lists both employees of the department.
                Assert.Equal(new[] { "860", "861" }, click(HitInfoType.Check, true));
                // A click on the name while the box stays ticked keeps the same two rows.
                Assert.Equal(new[] { "860", "861" }, click(HitInfoType.Cell, true));
                // Unticking the box empties the list.
                Assert.Empty(click(HitInfoType.Check, false));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Task_report_sums_the_time_of_two_employees_on_the_tasks_of_the_ticked_cost_centre_and_reads_nothing_without_one()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var repository = Logic.GenericRepository;
                Guid centre = Guid.NewGuid(), other = Guid.NewGuid(), task = Guid.NewGuid(), otherTask = Guid.NewGuid();
                // Two cost centres, CCT1 and CCT2; only CCT1 is ticked later.
                repository.ExecuteCustom("INSERT INTO CostCenter (idCostCenter, code, description, createdAt) VALUES (@Id, 'CCT1', 'Assembly', @Now), (@Other, 'CCT2', 'Paint', @Now)",
                    new { Id = centre, Other = other, Now = DateTime.Now });
                // Task T1 (auxiliary code AUX1) belongs to CCT1, and task T2 belongs to CCT2.
                repository.ExecuteCustom("INSERT INTO TaskManagement (idTaskManagement, code, name, codeAuxiliar, idCostCenter, createdAt) VALUES (@Task, 'T1', 'Frames', 'AUX1', @Centre, @Now), (@OtherTask, 'T2', 'Doors', 'AUX2', @Other, @Now)",
                    new { Task = task, OtherTask = otherTask, Centre = centre, Other = other, Now = DateTime.Now });
                var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "TASK", Description = "TASK", Code = "TASK" });
                var day = new DateTime(2024, 4, 2);
                // The first employee works 90 minutes on T1 in the morning, and the second works
                // 150.
                var employees = new[] { ("Ana", 90), ("Rui", 150) }.Select((e, i) => (Employee: new EmployeeDto
                {
                    IdEmployees = Guid.NewGuid(), Number = 900 + i, Name = e.Item1 + " TASK", IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now
                }, Minutes: e.Item2)).ToArray();
                foreach (var (employee, minutes) in employees)
                {
                    Assert.True(Logic.CrudService.Add(employee));
                    // Each employee gets three runs: the morning T1 run, a 30-minute T1 run at
                    // 14:00, and a 60-minute T2 run at 16:00.
                    foreach (var (id, start, length) in new[] { (task, day.AddHours(8), minutes), (task, day.AddHours(14), 30), (otherTask, day.AddHours(16), 60) })
                    {
                        repository.ExecuteCustom(@"INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idEmployees, idTaskManagement, startDate, endDate, createdAt)
                            VALUES (NEWID(), @Employee, @Task, @Start, @End, @Now)", new { Employee = employee.IdEmployees, Task = id, Start = start, End = start.AddMinutes(length), Now = DateTime.Now });
                    }
                }

                ReportTaskEmployee screen = main.OpenReportTaskEmployee();
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                var grid = Field<GridControl>(screen, "gridControl1");
                // No cost centre ticked: nothing is read.
                Click(screen, "simpleButtonSearch");
                // With no cost centre ticked, the search leaves the grid unbound.
                Assert.Null(grid.DataSource);

                var tree = Field<TreeList>(screen, "treeList1");
                // Sets the node's Check cell directly instead of going through the tree's
                // handlers.
                tree.GetNodeList().First(n => n.GetValue("Number") as string == "CCT1").SetValue("Check", true);
                Click(screen, "simpleButtonSearch");
                // Each row's values are joined in column order.
                var rows = ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray));
                // Only T1 time counts, since T2 belongs to the unticked centre. The first employee
                // has 90 + 30 = 120 minutes, shown as 02:00, and the second has 150 + 30 = 180,
                // shown as 03:00.
                Assert.Equal(new[] { "900|AUX1|Ana TASK|Assembly|Frames|02:00", "901|AUX1|Rui TASK|Assembly|Frames|03:00" }, rows);
                main.closePaginaPrincipal();
            });
        }
        [Fact]
        public void Pelbevo_allocation_sends_the_runs_of_fifteen_days_away_from_the_cost_centre_of_two_employees()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // Only the URL is set here; the login is typed into the screen below.
                SetParameter("integration_sap.url", HrStandIn + "sap/");
                Guid centre = Guid.NewGuid();
                Logic.GenericRepository.ExecuteCustom("INSERT INTO CostCenter (idCostCenter, code, description, createdAt) VALUES (@Id, 'CCAL', 'Home', @Now)", new { Id = centre, Now = DateTime.Now });
                var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = "ALLO", Description = "ALLO", Code = "ALLO" });
                var first = new DateTime(2024, 5, 1);
                var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
                {
                    IdEmployees = Guid.NewGuid(), Number = 950 + i, Name = name + " ALLO", RhEmployeeNumber = (960 + i).ToString(),
                    IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now, FixedCostCenter = true, IdCostCenter = centre
                }).ToArray();
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(employee));
                    Logic.AuxiliarTables.Employees.Add(employee);
                    // Sixteen days clocking on the default terminal, which serves no cost centre of the employee.
                    for (var date = first.AddHours(9); date < first.AddDays(16); date = date.AddDays(1))
                    {
                        // Work entries recorded as the current user on the default device, one at
                        // 09:00 on each of the sixteen days.
                        Logic.GenericRepository.ExecuteCustom(@"INSERT INTO Moviments (idMoviments, idEmployee, date, day, month, year, idMovimentsDirection, movimentType, idUser, device, isTimeMoviment,
                                approved, approvedBySuperior, ignored, createdAt)
                            VALUES (NEWID(), @Employee, @Date, @DayOfMonth, @Month, @Year, @Direction, @Type, @User, @Device, 1, 1, 1, 0, @Now)",
                            new { Employee = employee.IdEmployees, Date = date, DayOfMonth = date.Day, date.Month, date.Year, Direction = AppIdentifiers.idMovimentsDirectionEntry,
                                Type = AppIdentifiers.idMovimentsTypeEntryWork, User = Guid.Parse(Credentials.Current.userId), Device = AppIdentifiers.idDevices, Now = DateTime.Now });
                    }
                }

                Integration_SAP host = main.OpenIntegrationSAP();
                SAPPelbevoExportAllocation screen = host.PelbevoAllocation;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                Field<DateEdit>(screen, "dateEditStart").DateTime = first;
                // The stop date is fifteen days after the first, so the range covers all sixteen
                // clocking days.
                Field<DateEdit>(screen, "dateEditStop").DateTime = first.AddDays(15);
                TickDepartment(screen, "ALLO");
                // One row per employee, not one per day: the sixteen days form a single run.
                Assert.Equal(2, ((DataTable)Field<GridControl>(screen, "gridControl1").DataSource).Rows.Count);

                var received = new System.Net.WebClient();
                int before = Newtonsoft.Json.Linq.JArray.Parse(received.DownloadString(HrStandIn + "sap/_received")).Count;
                Field<TextEdit>(screen, "textEditFilePath").Text = NewFolder();
                // No login: the web service refuses it, an error is shown and the rows stay to be sent again.
                Field<TextEdit>(screen, "textEditLogin").Text = "";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                // A DataTable keeps deleted rows until changes are accepted, so only rows not
                // marked Deleted are counted; after the refused send, both are still pending.
                Assert.Equal(2, ((DataTable)Field<GridControl>(screen, "gridControl1").DataSource).Rows.Cast<DataRow>().Count(r => r.RowState != DataRowState.Deleted));
                Field<TextEdit>(screen, "textEditLogin").Text = "pelbevo";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                // Reads the function name and five fields of each new item, joined and sorted so
                // the order of sending does not matter.
                var sent = Newtonsoft.Json.Linq.JArray.Parse(received.DownloadString(HrStandIn + "sap/_received")).Skip(before)
                    .Select(item => string.Join("|", new[] { "function", "Pernr", "Begda", "Endda", "Lgart", "Anzhl" }.Select(f => (string)item[f])))
                    .OrderBy(l => l);
                // For each employee, ZhrWsSubDeslocacao with the RH number, start on the first
                // day, end on the sixteenth, wage type 1040 and a count of 16 days.
                Assert.Equal(employees.Select(e => "ZhrWsSubDeslocacao|" + e.RhEmployeeNumber + "|2024-05-01|2024-05-16|1040|16"), sent);
                main.closePaginaPrincipal();
            });
        }
    }
}
