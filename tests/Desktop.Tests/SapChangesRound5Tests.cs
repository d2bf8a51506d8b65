/*
 * Exercises three text exports on tabs of an integration window and one text export on a tab of
 * the import/export window, each through its own buttons on a main window opened by
 * DesktopSession. Each test stores two employees and the rows its export reads. It first checks
 * that a refresh with no employee checked leaves the grid disabled. It then checks both employees,
 * refreshes, exports into a new folder, and compares the file's sorted lines with lines built from
 * each employee's HR number. Field, Click, TwoEmployees, CheckEmployees and NewFolder come in
 * through the static import.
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
using static Desktop.Tests.ScreensJobs11to23Tests;

namespace Desktop.Tests
{
    /// <summary>
    /// The SAP change-scale, change-schedule and extra-hours text exports (tabs of Integration_SAP) and
    /// the CentralGest text export (a tab of ImportExport), behind the licence (DesktopSession), each
    /// through its own handlers: two employees listed and written to the file, no employee refused.
    /// </summary>
    public class SapChangesRound5Tests
    {
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>No employee checked: the selection's label is empty, so Refresh lists nothing and the grid stays disabled.</summary>
        private static void RefusedWithoutEmployees(Control screen)
        {
            ((TabControl)screen.Parent.Parent).SelectedTab = (TabPage)screen.Parent;
            // The screen's tab page is its parent and the tab control its grandparent; that page
            // is selected before the refresh runs.
            Click(screen, "simpleButtonRefresh");
            Assert.False(Field<GridControl>(screen, "gridControl1").Enabled);
        }

        /// <summary>Checks the employees, lists them (Refresh) and writes the file into a new folder (Export); the file's lines.</summary>
        private static string[] ListAndExport(Control screen, EmployeeDto[] employees, string file)
        {
            // The popup's text is expected to report two selected employees, so callers must pass
            // exactly two.
            CheckEmployees(screen, employees);
            Assert.Equal("2 colaboradores selecionados", Field<PopupContainerEdit>(screen, "popupContainerEdit1").Text);
            Click(screen, "simpleButtonRefresh");
            var grid = Field<GridControl>(screen, "gridControl1");
            Assert.True(grid.Enabled);
            Assert.Equal(2, grid.Rows.Count);
            // A new folder for each export means the file read back cannot be one left by an
            // earlier export.
            string folder = NewFolder();
            Field<TextEdit>(screen, "textEditFilePath").Text = folder;
            // The queued OK answers the dialog that Export raises. The file name differs for each
            // export, and the lines are returned sorted so callers compare them with their own
            // sorted expectation.
            DesktopSession.AnswerNextDialog(DialogResult.OK);
            Click(screen, "simpleButtonExport");
            return File.ReadAllLines(Path.Combine(folder, file)).OrderBy(l => l).ToArray();
        }

        [Fact]
        public void SAP_change_scale_writes_each_employees_profile_period_and_code_and_no_employee_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "SAPCS", 920);
                Guid profile = Guid.NewGuid();
                // The profile row goes in through raw SQL with code TR1, the code each exported
                // line ends with.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Profile (idProfile, name, code, createdAt) VALUES (@Id, 'Rotating', 'TR1', @Now)", new { Id = profile, Now = DateTime.Now });
                var start = new DateTime(2026, 3, 16);
                var end = new DateTime(2026, 9, 30);
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(new EmployeeProfileDto { IdEmployeeProfile = Guid.NewGuid(), IdEmployee = employee.IdEmployees, IdProfile = profile, DataInit = start, DataEnd = end }));
                }

                SAPChangeScale screen = main.OpenIntegrationSAP().ChangeScale;
                RefusedWithoutEmployees(screen);
                // Each line is the HR number, then the profile's start and end dates as yyyyMMdd,
                // then the code TR1.
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber + "2026031620260930TR1").OrderBy(l => l), ListAndExport(screen, employees, "2_AltHorario.txt"));
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void SAP_change_schedule_writes_the_changes_of_the_period_with_the_new_schedule_and_no_employee_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "SAPCH", 940);
                Guid before = Guid.NewGuid(), after = Guid.NewGuid();
                foreach (var (id, code) in new[] { (before, "H08"), (after, "H14") })
                {
                    // Name and code take the same text, so H08 and H14 are the codes the export
                    // can write.
                    Logic.GenericRepository.ExecuteCustom("INSERT INTO Schedules (idSchedules, name, code) VALUES (@Id, @Code, @Code)", new { Id = id, Code = code });
                }
                var day = DateTime.Today.AddDays(-2);
                foreach (var employee in employees)
                {
                    // One change in the period and one before it, which the export leaves out.
                    foreach (var date in new[] { day, day.AddDays(-40) })
                    {
                        // Both changes go from H08 to H14 with Status 1. Day, month and year are
                        // stored separately as well as in Date.
                        Assert.True(Logic.CrudService.Add(new ScheduleChangeDto { IdSchedulesChanges = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = date,
                            Day = date.Day, Month = date.Month, Year = date.Year, IdScheduleBefore = before, IdScheduleAfter = after, Status = 1 }));
                    }
                }

                SAPChangeSchedule screen = main.OpenIntegrationSAP().ChangeSchedule;
                // The window runs from seven days before day up to day itself. It holds the change
                // on day and leaves out the one 40 days earlier.
                Field<DateEdit>(screen, "dateEditStart").DateTime = day.AddDays(-7);
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                RefusedWithoutEmployees(screen);
                string date8 = day.ToString("yyyyMMdd");
                // The change's date appears twice as yyyyMMdd, followed by the code of the
                // schedule after the change, H14, never the earlier H08.
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber + date8 + date8 + "H14").OrderBy(l => l), ListAndExport(screen, employees, "2_Subst.txt"));

                // Made through its string constructor (no main window), the screen opens and Close closes it.
                var bare = new SAPChangeSchedule("SAP");
                main.OpenForm(bare, null, false);
                Click(bare, "simpleButtonClose");
                Assert.Null(main.CurrentScreen);
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void SAP_extra_hours_writes_those_of_closed_days_with_type_code_and_quantity_and_no_employee_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "SAPXH", 960);
                var type = new TypeExtraHourDto { IdTypeExtraHours = Guid.NewGuid(), Code = "XS5", Description = "Extra round5", Factor = 1.5m };
                Assert.True(Logic.CrudService.Add(type));
                // The type is also added to Logic.AuxiliarTables.TypeExtraHours, beside the row
                // stored through CrudService.
                Logic.AuxiliarTables.TypeExtraHours.Add(type);
                var closed = DateTime.Today.AddDays(-3);
                foreach (var employee in employees)
                {
                    // Extra hours on a closed day are exported; those of the next, open day are not.
                    foreach (var (day, isClosed) in new[] { (closed, 1), (closed.AddDays(1), 0) })
                    {
                        // WorkResume marks the first day closed (1) and the next day open (0).
                        // NEWID() lets the database supply the row id.
                        Logic.GenericRepository.ExecuteCustom("INSERT INTO WorkResume (idWorkResume, idEmployee, date, closed) VALUES (NEWID(), @Employee, @Date, @Closed)",
                            new { Employee = employee.IdEmployees, Date = day, Closed = isClosed });
                        Assert.True(Logic.CrudService.Add(new ExtraHourDto { IdExtraHours = Guid.NewGuid(), IdEmployees = employee.IdEmployees, IdTypeExtraHours = type.IdTypeExtraHours,
                            Date = day.AddHours(18), DateOfProccess = day, Quantity = 1.5m }));
                    }
                }

                SAPExtraHours screen = main.OpenIntegrationSAP().ExtraHours;
                Field<DateEdit>(screen, "dateEditStart").DateTime = closed;
                Field<DateEdit>(screen, "dateEditStop").DateTime = closed.AddDays(1);
                RefusedWithoutEmployees(screen);
                // There is one line per employee, for the closed day only: the HR number, the day
                // as yyyyMMdd, the type code XS5, and the quantity 1.5 written as 0000001.50.
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber + closed.ToString("yyyyMMdd") + "XS50000001.50").OrderBy(l => l),
                    ListAndExport(screen, employees, "6_TrabalhoSuplementar.txt"));

                // The screen made through its string constructor has no main window: it opens with an empty tree, and Close closes it.
                using (var bare = new SAPExtraHours("SAP"))
                {
                    Assert.Empty(Field<TreeList>(bare, "treeList1").Nodes);
                    main.OpenForm(bare, null, false);
                    Click(bare, "simpleButtonClose");
                    Assert.Null(main.CurrentScreen);
                }
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void CentralGest_txt_writes_the_absences_of_the_checked_department_one_per_line_and_no_employee_lists_nothing()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                var employees = TwoEmployees(main, "CGTX", 980);
                // The second call, under tag CGTX2, supplies the other tree node, named CGTX2,
                // whose employees get no absences.
                TwoEmployees(main, "CGTX2", 985);
                Guid reason = Guid.NewGuid();
                // The reason is inserted with isExported set and code T07, the code each exported
                // line carries.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name, code, isExported) VALUES (@Id, 'Family', 'T07', 1)", new { Id = reason });
                var day = DateTime.Today.AddDays(-6);
                foreach (var employee in employees)
                {
                    // Each absence runs from 14:00 to 17:00 with Hours = 3 and is approved at both
                    // levels; the exported line shows it as 03:00:00.
                    Assert.True(Logic.CrudService.Add(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason, Hours = 3,
                        Approved = true, ApprovedBySuperior = true, StartDate = day.AddHours(14), EndDate = day.AddHours(17), DateOfProccess = day }));
                }

                ImportExport host = main.OpenImportExport();
                var screen = host.CentralGestTxt;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day;
                var gridView = Field<DevExpress.XtraGrid.Views.Grid.GridView>(screen, "gridView1");

                // Nothing checked: nothing is listed and Export stays disabled.
                Click(screen, "simpleButtonRefresh");
                Assert.Equal(0, gridView.RowCount);
                Assert.False(Field<SimpleButton>(screen, "simpleButtonExport").Enabled);

                var tree = Field<TreeList>(screen, "treeList1");
                // Top-level tree nodes carry NodeData in their Tag, and the department nodes are
                // found by its Name.
                var department = tree.Nodes.First(n => ((NodeData)n.Tag).Name == "CGTX");
                // Checking a department checks only that one; unchecking one leaves the other checked.
                var other = tree.Nodes.First(n => ((NodeData)n.Tag).Name == "CGTX2");
                // CheckNode is private, so it is invoked through reflection with the node as its
                // only argument.
                var check = screen.GetType().GetMethod("CheckNode", BindingFlags.Instance | BindingFlags.NonPublic);
                check.Invoke(screen, new object[] { other });
                Assert.Equal(new[] { other }, tree.Nodes.Where(n => n.Checked));
                check.Invoke(screen, new object[] { department });
                check.Invoke(screen, new object[] { other });
                Assert.Equal(new[] { department }, tree.Nodes.Where(n => n.Checked));
                // After the CheckNode calls, the department and each of its child nodes are ticked
                // directly. The popup's private Closed handler is then invoked with null sender
                // and arguments before Refresh reads the selection.
                department.Checked = true;
                foreach (var node in department.Nodes)
                {
                    node.Checked = true;
                }
                screen.GetType().GetMethod("popupContainerEdit1_Closed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });
                Click(screen, "simpleButtonRefresh");
                // Two rows means one absence for each employee of CGTX and none from CGTX2.
                Assert.Equal(2, gridView.RowCount);
                Assert.True(Field<SimpleButton>(screen, "simpleButtonExport").Enabled);

                // Choosing the folder writes the file: no header, one record a line.
                string folder = NewFolder();
                Field<FolderBrowserDialog>(screen, "folderBrowserDialog1").SelectedPath = folder;
                // Two OK answers are queued ahead of the choose-location handler, which is invoked
                // directly with null arguments. The folder browser's SelectedPath is set
                // beforehand to the new folder.
                DesktopSession.AnswerNextDialogs(DialogResult.OK, DialogResult.OK);
                screen.GetType().GetMethod("simpleButtonChooseLocation_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });
                // The file name joins the year and the month without padding, so month 3 gives _3
                // and not _03.
                string[] lines = File.ReadAllLines(Path.Combine(folder, "Absences_" + day.Year + "_" + day.Month + ".txt"));
                // Each line is the HR number, T07, the day in its default text form, a fixed text,
                // and the three hours as 03:00:00, joined by bars. Both sides are sorted before
                // comparing.
                Assert.Equal(employees.Select(e => e.RhEmployeeNumber + "|T07|" + day + "|Outro|03:00:00").OrderBy(l => l), lines.OrderBy(l => l));
                main.closePaginaPrincipal();
            });
        }
    }
}
