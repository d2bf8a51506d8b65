/*
 * Exercises integration, report, designer and workflow screens of the main window by setting their
 * controls and calling their buttons and private handlers through reflection. Rows are seeded
 * first, either with the CrudService or with raw SQL through GenericRepository.ExecuteCustom.
 * Shared helpers read private fields, click buttons, create an empty temporary folder, add two
 * employees of a new department and tick employees in a screen's tree. Each test follows the same
 * order: seed, open the screen, select, list, then export and read back the written file or grid.
 * Test rows carry fixed markers such as d22 or a department code, and results are filtered to
 * those before comparing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using time.track;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The integration, report, designer and workflow screens behind the licence
    /// (DesktopSession), each through its own handlers on the main window.
    /// </summary>
    public class ScreensJobs11to23Tests
    {
        /// <summary>
        /// Looks up an instance field of any visibility on the runtime type by exact name; an
        /// absent name makes GetField return null and the cast or later use throw.
        /// </summary>
        internal static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Runs the button's Click handlers on the calling thread, as a user click would.
        /// </summary>
        internal static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>
        /// Creates a folder under the temp path named d22_ followed by the 32 hex digits of a new
        /// GUID, so an export writes into an empty folder and any file found there is this run's.
        /// The folder is not removed afterwards.
        /// </summary>
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "d22_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Two employees of a new department, each with an RH number; both known to the Logic's tables.</summary>
        internal static EmployeeDto[] TwoEmployees(FormMain main, string department, int rhNumber)
        {
            // Saved through the catalog resources so the department gets its Id; tests later find
            // its tree node by this name.
            var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = department, Description = department, Code = department });
            // Numbers are 100 and 101 in every call, whatever the department, so only the RH
            // numbers tell the employees of different tests apart. For example, rhNumber 500 gives
            // RH numbers 500 and 501 and names Ana SAPA and Rui SAPA.
            var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
            {
                IdEmployees = Guid.NewGuid(), Number = 100 + i, Name = name + " " + department, RhEmployeeNumber = (rhNumber + i).ToString(),
                IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now
            }).ToArray();
            foreach (var employee in employees)
            {
                Assert.True(Logic.CrudService.Add(employee));
                // Each employee is also added to the in-memory AuxiliarTables.Employees list
                // beside its database row.
                Logic.AuxiliarTables.Employees.Add(employee);
            }
            return employees;
        }

        /// <summary>Checks the employees' rows of an export screen's tree, as the user does, and re-reads the selection.</summary>
        internal static void CheckEmployees(object screen, EmployeeDto[] employees)
        {
            var tree = Field<TreeList>(screen, "treeList1");
            foreach (var employee in employees)
            {
                // Nodes are found by an ID field holding the employee GUID as text; a node that is
                // not found comes back null and setting Checked throws.
                tree.FindNodeByFieldValue("ID", employee.IdEmployees.ToString()).Checked = true;
            }
            // The mouse handler is invoked directly with a null event argument, so this path must
            // not read the event data.
            screen.GetType().GetMethod("treeList1_MouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { tree, null });
        }

        [Fact]
        public void SAP_absences_of_two_employees_are_listed_and_written_to_the_text_file_and_no_employee_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "SAPA", 500);
                Guid reason = Guid.NewGuid();
                // The reason code M01 ends every exported line.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name, code) VALUES (@Id, 'Medical', 'M01')", new { Id = reason });
                // Three days before the first of the current month, so the absences fall in the
                // previous month; run on 15 June 2024, it gives 29 May 2024.
                var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-3);
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason,
                        Approved = true, ApprovedBySuperior = true, StartDate = day.AddHours(9), EndDate = day.AddHours(11), DateOfProccess = day }));
                }

                Integration_SAP host = main.OpenIntegrationSAP();
                SAPAbsences screen = host.Absences;
                var grid = Field<GridControl>(screen, "gridControl1");

                // No employee checked: the selection's label is empty and Refresh reads nothing.
                Click(screen, "simpleButtonRefresh");
                Assert.False(grid.Enabled);

                CheckEmployees(screen, employees);
                // Once the selection is re-read, the popup text shows how many employees are
                // checked.
                Assert.Equal("2 colaboradores selecionados", Field<PopupContainerEdit>(screen, "popupContainerEdit1").Text);
                Click(screen, "simpleButtonRefresh");
                Assert.True(grid.Enabled);
                Assert.Equal(2, grid.Rows.Count);

                string folder = NewFolder();
                Field<TextEdit>(screen, "textEditFilePath").Text = folder;
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                // The export writes 3_ausencias.txt in the chosen folder, one line per absence: RH
                // number, start date and hhmm, end date and hhmm, then the reason code. For
                // example, RH 500 on 29 May 2024 gives 500202405290900202405291100M01.
                string[] lines = File.ReadAllLines(Path.Combine(folder, "3_ausencias.txt"));
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber + day.ToString("yyyyMMdd") + "0900" + day.ToString("yyyyMMdd") + "1100M01").OrderBy(l => l),
                    lines.OrderBy(l => l));

                // Made through its string constructor (no main window), the screen opens and Close closes it.
                var bare = new SAPAbsences("SAP");
                main.OpenForm(bare, null, false);
                Click(bare, "simpleButtonClose");
                Assert.Null(main.CurrentScreen);
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void System_audit_lists_the_entries_of_the_period_and_previews_them_in_the_audit_report()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // Entries are written under the current user's id, whose listed name the test
                // expects to be admin.
                string admin = Credentials.Current.userId;
                foreach (string text in new[] { "d22 audit one", "d22 audit two" })
                {
                    // Each entry carries the same text in four language variants, and only the
                    // listed description is matched below.
                    Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, text, text + " EN", text + " FR", text + " ES", admin, "TimeTrack");
                }
                ReportSystemAudit screen = main.OpenReportSystemAudit();
                Field<DateEdit>(screen, "dateEditStart").DateTime = DateTime.Today;
                Field<DateEdit>(screen, "dateEditEnd").DateTime = DateTime.Today;

                Click(screen, "simpleButtonRefreshData");
                var table = (System.Data.DataTable)Field<GridControl>(screen, "gridControl1").DataSource;
                // Only this test's entries are kept, and they must come back in the order written,
                // one before two.
                var rows = table.Rows.Cast<System.Data.DataRow>().Where(r => ((string)r["description"]).Contains("d22 audit")).ToList();
                Assert.Equal(2, rows.Count);
                Assert.Contains("d22 audit one", (string)rows[0]["description"]);
                Assert.Contains("d22 audit two", (string)rows[1]["description"]);
                Assert.All(rows, r => Assert.Equal("admin", r["name"]));

                Click(screen, "simpleButtonGenerateReport");
                // The preview opened by Generate Report is taken as the last ReportPreview among
                // the open forms, and its memo holds the report text.
                var preview = Application.OpenForms.OfType<ReportPreview>().Last();
                Assert.Contains("d22 audit one", preview.memoReport.Text);
                Assert.Contains("d22 audit two", preview.memoReport.Text);
                preview.Close();
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void PHC_overtime_types_are_listed_by_description()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // B is added before A, yet the grid lists by description and d22 holiday sorts
                // before d22 night, so A comes first.
                foreach (var (code, description) in new[] { ("d22B", "d22 night"), ("d22A", "d22 holiday") })
                {
                    Assert.True(Logic.CrudService.Add(new TypeExtraHourDto { IdTypeExtraHours = Guid.NewGuid(), Code = code, Description = description, Factor = 1.5m }));
                }
                Integration_PHC host = main.OpenIntegrationPHC();
                var grid = Field<GridControl>(host.TypeExtraHours, "gridControl1");
                // The null-conditional StartsWith skips types without a code instead of throwing.
                var rows = ((System.Collections.Generic.List<TypeExtraHourDto>)grid.DataSource).Where(t => t.Code?.StartsWith("d22") == true).ToList();
                Assert.Equal(new[] { "d22A", "d22B" }, rows.Select(t => t.Code));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Report_designer_hides_the_file_commands_and_two_bars_and_the_workflow_view_sits_in_the_main_panel()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The designer is created, shown and disposed by using, apart from the main
                // window.
                using (var designer = new CustomDesignForm())
                {
                    designer.Show();
                    Assert.True(designer.BarManager.Bars[1].Visible);
                    // Items are keyed by caption: ToDictionary throws if two items share a
                    // caption, and the indexer throws if an expected caption is missing.
                    var items = designer.BarManager.Items.ToDictionary(i => i.Caption);
                    Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Never, items["Save"].Visibility);
                    Assert.False(items["Open"].Enabled);
                    Assert.True(items["Redo"].Enabled);
                    // BeginGroup on the Undo link of bar 1 makes it start a new group in that bar.
                    Assert.True(designer.BarManager.Bars[1].LinksPersistInfo.Single(l => l.Item.Caption == "Undo").BeginGroup);
                    Assert.False(designer.BarManager.Bars[2].Visible);
                    Assert.False(designer.BarManager.Bars[5].Visible);
                }

                WorkFlow workflow = main.OpenWorkFlow();
                // The workflow view must be hosted directly in the main panel.
                Assert.Same(main.panelControlMain, workflow.Parent);
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Primavera_lists_the_task_movements_of_two_employees_and_writes_the_task_file_and_refuses_no_selection()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "PRIM", 700);
                Guid device = Guid.NewGuid();
                // A device and a task with code T77 are inserted by SQL, and each movement refers
                // to the task by that code through workcode.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Devices (idDevices, name) VALUES (@Id, 'd22 clock')", new { Id = device });
                Logic.GenericRepository.ExecuteCustom("INSERT INTO TaskManagement (idTaskManagement, code, name) VALUES (@Id, 'T77', 'Assembly')", new { Id = Guid.NewGuid() });
                var day = DateTime.Today.AddDays(-1);
                foreach (var employee in employees)
                {
                    // One work-entry movement per employee at 9:00 yesterday, marked not ignored,
                    // counted as a time movement and approved at both levels.
                    Logic.GenericRepository.ExecuteCustom("INSERT INTO Moviments (idMoviments, idEmployee, date, movimentType, device, workcode, ignored, isTimeMoviment, approved, approvedBySuperior) " +
                        "VALUES (@Id, @Employee, @Date, @Type, @Device, 'T77', 0, 1, 1, 1)",
                        new { Id = Guid.NewGuid(), Employee = employee.IdEmployees, Date = day.AddHours(9), Type = global::track.domain.AppIdentifiers.idMovimentsTypeEntryWork, Device = device });
                }

                ImportExport host = main.OpenImportExport();
                var screen = host.Primavera;
                var grid = Field<GridControl>(screen, "gridControl1");
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;

                // Nothing checked: the search has no employee and shows nothing.
                Click(screen, "simpleButtonGetFileMonthSchedules");
                // With no node checked, the search still sets the grid's source, to an empty
                // array.
                Assert.Empty((PrimaveraMapSchedulesDto[])grid.DataSource);

                var tree = Field<TreeList>(screen, "treeList1");
                foreach (var employee in employees)
                {
                    // Here ticking the nodes is all that is done before the search, which then
                    // finds both employees.
                    tree.FindNodeByFieldValue("ID", employee.IdEmployees.ToString()).Checked = true;
                }
                Click(screen, "simpleButtonGetFileMonthSchedules");
                var rows = (PrimaveraMapSchedulesDto[])grid.DataSource;
                Assert.Equal(2, rows.Length);
                Assert.All(rows, r => Assert.Equal("T77", r.TaskManagementCode));

                string folder = NewFolder();
                Field<TextEdit>(screen, "textEditFilePath").Text = folder;
                Click(screen, "simpleButtonCreateFile");
                // ExportExcelFactory.LastFile names the file the export just wrote. It must sit in
                // the chosen folder and hold one semicolon-separated line per movement, starting
                // with the RH number and ending with the task code.
                string[] lines = File.ReadAllLines(ExportExcelFactory.LastFile);
                Assert.Equal(folder, Path.GetDirectoryName(ExportExcelFactory.LastFile));
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber).OrderBy(n => n), lines.Select(l => l.Split(';')[0]).OrderBy(n => n));
                Assert.All(lines, l => Assert.EndsWith(";T77", l));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Sector_time_sums_the_task_minutes_of_the_checked_sectors_in_the_period()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                Guid cutting = Guid.NewGuid(), painting = Guid.NewGuid(), task = Guid.NewGuid();
                var day = DateTime.Today.AddDays(-2);
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Sectors (idSectors, name, number) VALUES (@A, 'd22 cutting', 901), (@B, 'd22 painting', 902)", new { A = cutting, B = painting });
                Logic.GenericRepository.ExecuteCustom("INSERT INTO TaskManagement (idTaskManagement, code, name) VALUES (@Id, 'T88', 'Frame')", new { Id = task });
                // Each sector gets the task link and one movement starting at 8:00: 90 minutes for
                // cutting, 45 for painting.
                foreach (var (sector, minutes) in new[] { (cutting, 90), (painting, 45) })
                {
                    Logic.GenericRepository.ExecuteCustom("INSERT INTO TaskManagementSectors (idTaskManagementSectors, idTaskManagement, idSectors, done, isAvailable) VALUES (@Id, @Task, @Sector, 0, 1)",
                        new { Id = Guid.NewGuid(), Task = task, Sector = sector });
                    Logic.GenericRepository.ExecuteCustom("INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, startDate, endDate) VALUES (@Id, @Task, @Sector, @Start, @End)",
                        new { Id = Guid.NewGuid(), Task = task, Sector = sector, Start = day.AddHours(8), End = day.AddHours(8).AddMinutes(minutes) });
                }

                ReportSectorTime screen = main.OpenReportSectorTime();
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                // The checked combo takes the sector GUIDs as one value separated by a comma and a
                // space.
                Field<CheckedComboBoxEdit>(screen, "checkedComboBoxEditMachines").EditValue = cutting + ", " + painting;
                Click(screen, "simpleButtonSearch");

                var table = (System.Data.DataTable)Field<GridControl>(screen, "gridControl1").DataSource;
                // Totals are hh:mm of the summed minutes, listed cutting first: 90 becomes 01:30
                // and 45 becomes 00:45.
                Assert.Equal(new[] { "d22 cutting 01:30", "d22 painting 00:45" },
                    table.Rows.Cast<System.Data.DataRow>().Select(r => r["sector"] + " " + r["total"]));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Sector_time_export_writes_the_listed_rows_to_the_workbook_chosen_in_save_as()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                Guid sector = Guid.NewGuid(), task = Guid.NewGuid();
                var day = DateTime.Today.AddDays(-3);
                // One batch inserts the sector, the task, their link and a 75-minute movement,
                // with NEWID() giving the link and movement ids.
                Logic.GenericRepository.ExecuteCustom(@"INSERT INTO Sectors (idSectors, name, number) VALUES (@Sector, 'd37 sawing', 937);
                    INSERT INTO TaskManagement (idTaskManagement, code, name) VALUES (@Task, 'T37', 'Door');
                    INSERT INTO TaskManagementSectors (idTaskManagementSectors, idTaskManagement, idSectors, done, isAvailable) VALUES (NEWID(), @Task, @Sector, 0, 1);
                    INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idSectors, startDate, endDate) VALUES (NEWID(), @Task, @Sector, @Start, @End)",
                    new { Sector = sector, Task = task, Start = day.AddHours(8), End = day.AddHours(8).AddMinutes(75) });

                ReportSectorTime screen = main.OpenReportSectorTime();
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                Field<CheckedComboBoxEdit>(screen, "checkedComboBoxEditMachines").EditValue = sector.ToString();
                Click(screen, "simpleButtonSearch");

                // Save As answered with a file of a new folder, as the user types it.
                string file = Path.Combine(NewFolder(), "sectors.xlsx");
                // Save As is modal, so a Windows Forms timer ticking in its loop finds it, types
                // the path into the combo box whose text ends in .xlsx and presses the dialog's
                // accept button. The timer is disposed before acting so it fires only once.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    timer.Dispose();
                    dialog.Controls.OfType<ComboBox>().Single(c => c.Text.EndsWith(".xlsx")).Text = file;
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                Click(screen, "simpleButtonExport");
                // The click has returned by now, so the workbook on disk holds what the export
                // wrote.
                using (var book = new ClosedXML.Excel.XLWorkbook(file))
                {
                    var sheet = book.Worksheets.Single();
                    // Reads rows 1 and 2 across columns 4 to 6: first the headers task, sector and
                    // total, then Door, d37 sawing and the 75 minutes as 01:15. An empty row 3
                    // means only the one listed row was written.
                    Assert.Equal(new[] { "task", "sector", "total", "Door", "d37 sawing", "01:15" }, new[] { 1, 2 }.SelectMany(r => new[] { 4, 5, 6 }.Select(c => sheet.Cell(r, c).GetString())));
                    Assert.True(sheet.Row(3).IsEmpty());
                }
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void CentralGest_lists_the_absences_of_the_checked_department_and_writes_them_to_the_csv_file()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "CGST", 800);
                Guid reason = Guid.NewGuid();
                // The reason is inserted with isExported set to 1, and its code C01 is expected in
                // each line.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name, code, isExported) VALUES (@Id, 'Medical', 'C01', 1)", new { Id = reason });
                var day = DateTime.Today.AddDays(-4);
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason, Hours = 2,
                        Approved = true, ApprovedBySuperior = true, StartDate = day.AddHours(9), EndDate = day.AddHours(11), DateOfProccess = day }));
                }

                ImportExport host = main.OpenImportExport();
                var screen = host.CentralGestCsv;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                var tree = Field<TreeList>(screen, "treeList1");
                // The department node is found through the NodeData in its Tag, and the department
                // and each employee beneath it are ticked.
                var department = tree.Nodes.First(n => ((NodeData)n.Tag).Name == "CGST");
                department.Checked = true;
                foreach (var node in department.Nodes)
                {
                    node.Checked = true;
                }
                // The popup's Closed handler, called with null arguments, takes up the ticks
                // before Refresh lists.
                screen.GetType().GetMethod("popupContainerEdit1_Closed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });
                Click(screen, "simpleButtonRefresh");
                Assert.Equal(2, Field<DevExpress.XtraGrid.Views.Grid.GridView>(screen, "gridView1").RowCount);

                string folder = NewFolder();
                // The folder browser is preset with the new folder and the next two dialogs are
                // answered OK, so the location handler goes on to write the file.
                Field<FolderBrowserDialog>(screen, "folderBrowserDialog1").SelectedPath = folder;
                DesktopSession.AnswerNextDialogs(DialogResult.OK, DialogResult.OK);
                screen.GetType().GetMethod("simpleButtonChooseLocation_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });
                // The file name uses the day's year and month without padding; for example, 3 June
                // 2024 gives Absences_2024_6.csv.
                string[] lines = File.ReadAllLines(Path.Combine(folder, "Absences_" + day.Year + "_" + day.Month + ".csv"));
                Assert.Equal("NumeroColaborador|CodigoRazao|Data|TipoFerias|Quantidade", lines[0]);
                // Each line holds the RH number, C01, the day in DateTime's default text for the
                // current culture, Outro, and the two hours as 02:00:00.
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber + "|C01|" + day + "|Outro|02:00:00").OrderBy(l => l), lines.Skip(1).OrderBy(l => l));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void CentralGest_lists_the_absences_of_employees_checked_under_two_departments()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // The two departments give RH numbers 820 and 821, and 840 and 841; the test picks
                // 820 and 841.
                var first = TwoEmployees(main, "CGS2A", 820);
                var second = TwoEmployees(main, "CGS2B", 840);
                Guid reason = Guid.NewGuid();
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name, code, isExported) VALUES (@Id, 'Dentist', 'C02', 1)", new { Id = reason });
                var day = DateTime.Today.AddDays(-8);
                foreach (var employee in first.Concat(second))
                {
                    Assert.True(Logic.CrudService.Add(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason, Hours = 1,
                        Approved = true, ApprovedBySuperior = true, StartDate = day.AddHours(9), EndDate = day.AddHours(10), DateOfProccess = day }));
                }

                ImportExport host = main.OpenImportExport();
                var screen = host.CentralGestCsv;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                // One employee checked in each department, as clicking the rows does.
                var tree = Field<TreeList>(screen, "treeList1");
                // The private CheckNode handler is invoked for one employee node in each
                // department, matched by its NodeData Id, with as skipping nodes whose Tag is not
                // NodeData.
                var check = screen.GetType().GetMethod("CheckNode", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (var employee in new[] { first[0], second[1] })
                {
                    check.Invoke(screen, new object[] { tree.GetNodeList().First(n => (n.Tag as NodeData)?.Id == employee.IdEmployees) });
                }
                screen.GetType().GetMethod("popupContainerEdit1_Closed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });
                Click(screen, "simpleButtonRefresh");

                // Rows are read by their EmployeeNumber property through reflection, whatever
                // their type; sorted, they must be exactly 820 and 841.
                var numbers = ((System.Collections.IEnumerable)Field<GridControl>(screen, "gridControl1").DataSource).Cast<object>()
                    .Select(r => r.GetType().GetProperty("EmployeeNumber").GetValue(r).ToString());
                Assert.Equal(new[] { first[0].RhEmployeeNumber, second[1].RhEmployeeNumber }, numbers.OrderBy(n => n));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void CezanneHR_lists_the_absences_of_the_checked_employees_with_their_hours_and_codes()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "CZHR", 850);
                Guid reason = Guid.NewGuid();
                // The reason supplies code F02, abbreviation TR and name Training, expected below
                // as CodeAccess, TimeCode and JustificationName.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name, code, abbreviation, isExported) VALUES (@Id, 'Training', 'F02', 'TR', 1)", new { Id = reason });
                var day = DateTime.Today.AddDays(-5);
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason, Hours = 3,
                        Approved = true, ApprovedBySuperior = true, StartDate = day.AddHours(14), EndDate = day.AddHours(17), DateOfProccess = day }));
                }

                ImportExport host = main.OpenImportExport();
                var screen = host.CezanneHR;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                var tree = Field<TreeList>(screen, "treeList1");
                var department = tree.Nodes.First(n => ((NodeData)n.Tag).Name == "CZHR");
                department.Checked = true;
                foreach (var node in department.Nodes)
                {
                    node.Checked = true;
                }
                // popupContainerEdit2_Closed takes up the ticks, and simpleButton1 then lists the
                // absences.
                screen.GetType().GetMethod("popupContainerEdit2_Closed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });
                Click(screen, "simpleButton1");

                var rows = ((System.Collections.IEnumerable)Field<GridControl>(screen, "gridControl1").DataSource).Cast<object>()
                    .Select(r => string.Join("|", new[] { "EmployeeNumber", "BeginHour", "EndHour", "CodeAccess", "TimeCode", "JustificationName" }.Select(p => r.GetType().GetProperty(p).GetValue(r))));
                // Each row joins EmployeeNumber, BeginHour, EndHour, CodeAccess, TimeCode and
                // JustificationName; RH 850 gives 850|14:00|17:00|F02|TR|Training.
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber + "|14:00|17:00|F02|TR|Training").OrderBy(l => l), rows.OrderBy(l => l));

                // One employee checked alone (her department not): only her row.
                department.Checked = false;
                department.Nodes[1].Checked = false;
                screen.GetType().GetMethod("popupContainerEdit2_Closed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });
                Click(screen, "simpleButton1");
                var numbers = ((System.Collections.IEnumerable)Field<GridControl>(screen, "gridControl1").DataSource).Cast<object>()
                    .Select(r => r.GetType().GetProperty("EmployeeNumber").GetValue(r));
                // The employee left ticked is read from the first child's Tag rather than assumed,
                // since the test does not fix the order of the department's children.
                Guid alone = ((NodeData)department.Nodes[0].Tag).Id;
                Assert.Equal(new[] { employees.Single(x => x.IdEmployees == alone).RhEmployeeNumber }, numbers.Select(n => n.ToString()));
                main.closePaginaPrincipal();
            });
        }
    }
}
