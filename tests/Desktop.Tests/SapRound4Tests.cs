/*
 * Drives the two Pelbevo export screens of the SAP integration window end to end. Each test points
 * the integration_sap parameters at the HR service named by HR_STANDIN_URL. It then seeds its own
 * rows, tagged with a random five-digit seed, and works the screen through its private controls
 * and buttons reached by reflection. What the screen sent is read back from the service's
 * sap/_received log and filtered to the test's own employees. Results are compared as sorted,
 * pipe-joined strings. Every body runs inside DesktopSession.Run after DesktopSession.OpenMain and
 * ends by closing the main page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Newtonsoft.Json.Linq;
using time.track;
using track.application.ViewModels.SapViewModel;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The older client SAP screens (Pelbevo extra hours and cost centres), behind
    /// the licence (DesktopSession), each through its own handlers, against the HR stand-in's SAP service.
    /// </summary>
    public class SapRound4Tests
    {
        /// <summary>
        /// Reads an instance field, public or not, of the object's runtime type by exact name, so
        /// designer-generated private controls can be reached. An unknown name makes GetField
        /// return null and the call throw a NullReferenceException, and a wrong T throws an
        /// InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// PerformClick raises the button's Click handlers on the calling thread, as a user click
        /// would; whatever they do without handing off is finished when it returns.
        /// </summary>
        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        /// <summary>
        /// Read afresh on each use from Parametro.appLogic, the logic the open desktop session
        /// works with.
        /// </summary>
        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        /// <summary>
        /// Base address of the HR service. It must end with a slash, as the fallback does, because
        /// paths such as sap/ and sap/_received are appended by plain concatenation.
        /// </summary>
        private static string HrStandIn => Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/";

        /// <summary>
        /// Fetches, as one JSON array, every item the service's SAP endpoint has received so far;
        /// tests either filter it by their own employee numbers or skip the items counted before an
        /// export.
        /// </summary>
        private static JArray Received() => JArray.Parse(new System.Net.WebClient().DownloadString(HrStandIn + "sap/_received"));

        /// <summary>
        /// Inserts the parameter row when no row has this name, otherwise overwrites its value, so
        /// a test can repoint the integration settings whatever an earlier run left; both paths
        /// assert that the save succeeded.
        /// </summary>
        private static void SetParameter(string name, string value)
        {
            // The lookup is by the name column, and only the first match is changed if several
            // rows share the name.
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
        public void Pelbevo_extra_hours_of_two_employees_are_listed_and_sent_once_each_and_no_selection_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                SetParameter("integration_sap.url", HrStandIn + "sap/");
                SetParameter("integration_sap.username", "pelbevo");
                SetParameter("integration_sap.password", "secret");
                // The seed tags this run's rows: with seed 12345 the type code is X12345, employee
                // numbers are 123450 and 123451, and RH numbers are R123450 and R123451.
                int seed = new Random().Next(10000, 99999);
                var type = new TypeExtraHourDto { IdTypeExtraHours = Guid.NewGuid(), Code = "X" + seed, Description = "Extra " + seed };
                Assert.True(Logic.CrudService.Add(type));
                // The new type, like each employee below, is added to Logic.AuxiliarTables as well
                // as to the database, keeping both in step.
                Logic.AuxiliarTables.TypeExtraHours.Add(type);
                var day = DateTime.Today;
                var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
                {
                    IdEmployees = Guid.NewGuid(), Number = seed * 10 + i, Name = name + " XH", RhEmployeeNumber = "R" + seed + i,
                    Enable = true, CreatedAt = DateTime.Now
                }).ToArray();
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(employee));
                    Logic.AuxiliarTables.Employees.Add(employee);
                    // Two extra hours the same day: the screen lists both, the export sends one per employee.
                    foreach (var (hour, quantity) in new[] { (18, 2m), (20, 1m) })
                    {
                        Assert.True(Logic.CrudService.Add(new ExtraHourDto { IdExtraHours = Guid.NewGuid(), IdEmployees = employee.IdEmployees, IdTypeExtraHours = type.IdTypeExtraHours,
                            Date = day.AddHours(hour), DateOfProccess = day, Quantity = quantity }));
                    }
                }

                Integration_SAP host = main.OpenIntegrationSAP();
                SAPPelbevoExportExtraHours screen = host.PelbevoExtraHours;
                // The screen's parent is its TabPage; selecting it brings the screen to the front
                // as a user would before working in it.
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                var grid = Field<GridControl>(screen, "gridControl1");
                var popup = Field<PopupContainerEdit>(screen, "popupContainerEdit1");

                // Nothing chosen: refused with the alert, nothing listed.
                popup.EditValue = string.Empty;
                // Queues the OK answer for the alert the refused Refresh shows, so the modal box
                // does not block the click.
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonRefresh");
                Assert.Null(grid.DataSource);

                // With a selection value set, Refresh fills the grid with a
                // List<SapExtraHourPelbevo>, reduced here to this run's RH numbers so other rows
                // in the database do not matter.
                popup.EditValue = "1";
                Click(screen, "simpleButtonRefresh");
                var mine = ((List<SapExtraHourPelbevo>)grid.DataSource).Where(r => employees.Any(e => e.RhEmployeeNumber == r.RhEmployeeNumber))
                    .Select(r => r.RhEmployeeNumber + "|" + r.Code + "|" + r.StartTime + "|" + r.Quantity).OrderBy(l => l);
                // Both entries of each employee are listed, with times as hh:mm:ss and quantities
                // with four decimals; for example, R123450|X12345|18:00:00|2.0000.
                Assert.Equal(employees.SelectMany(e => new[] { e.RhEmployeeNumber + "|X" + seed + "|18:00:00|2.0000", e.RhEmployeeNumber + "|X" + seed + "|20:00:00|1.0000" }).OrderBy(l => l), mine);

                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                List<string> sent = null;
                // The click does not wait for the sent items, so this polls the received log every
                // 100 ms for up to 20 seconds, pumping messages meanwhile, until both employees'
                // items have arrived.
                for (var until = DateTime.Now.AddSeconds(20); DateTime.Now < until; System.Threading.Thread.Sleep(100))
                {
                    Application.DoEvents();
                    sent = Received().Where(item => employees.Any(e => e.RhEmployeeNumber == (string)item["Pernr"]))
                        .Select(item => string.Join("|", new[] { "function", "Pernr", "Subty", "Beguz", "Anzhl", "Begda" }.Select(f => (string)item[f]))).OrderBy(l => l).ToList();
                    if (sent.Count == 2)
                    {
                        break;
                    }
                }
                // Exactly one item per employee is expected, the 18:00 entry with quantity 2,
                // dated yyyy-MM-dd. With seed 12345, the first line is
                // ZhrWsHorasextra|R123450|X12345|18:00:00|2.0000| followed by today's date.
                Assert.Equal(employees.Select(e => "ZhrWsHorasextra|" + e.RhEmployeeNumber + "|X" + seed + "|18:00:00|2.0000|" + day.ToString("yyyy-MM-dd")), sent);
                // Pumps messages for one more second so that work the export left on the UI thread
                // runs before the URL is changed below.
                for (var until = DateTime.Now.AddSeconds(1); DateTime.Now < until; System.Threading.Thread.Sleep(50))
                {
                    Application.DoEvents();
                }

                // The web service out of reach: the export tells the user it failed, not that it succeeded.
                SetParameter("integration_sap.url", "http://127.0.0.1:1/sap/");
                string shown = null;
                // The failure message is modal and would block the click, so a Windows Forms timer
                // ticking inside that modal loop finds the modal form, copies its private
                // msgbox_text and closes it with OK. Disposing the timer first keeps it from
                // answering any later dialog.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    timer.Dispose();
                    shown = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    dialog.DialogResult = DialogResult.OK;
                };
                timer.Start();
                Click(screen, "simpleButtonExport");
                // Waits up to 20 seconds, pumping messages, for the timer to capture the text; if
                // no dialog appeared, shown stays null and StartsWith fails.
                for (var until = DateTime.Now.AddSeconds(20); shown == null && DateTime.Now < until; System.Threading.Thread.Sleep(100))
                {
                    Application.DoEvents();
                }
                Assert.StartsWith(global::track.resources.Language.msgErro, shown);

                // Made through its string constructor (no main window), the screen still closes.
                var bare = new SAPPelbevoExportExtraHours("SAP");
                // OpenForm places the bare screen in the main window, and its Close button must
                // leave no current screen there.
                main.OpenForm(bare, null, false);
                Click(bare, "simpleButtonClose");
                Assert.Null(main.CurrentScreen);
                main.closePaginaPrincipal();
            });
        }

        [Fact]
        public void Pelbevo_cost_centres_of_two_ticked_employees_are_listed_and_sent_and_no_folder_is_refused()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                SetParameter("integration_sap.url", HrStandIn + "sap/");
                SetParameter("integration_sap.username", "pelbevo");
                int seed = new Random().Next(10000, 99999);
                Guid own = Guid.NewGuid(), moved = Guid.NewGuid();
                // Two cost centres are inserted by SQL: H plus the seed is the employees' own, and
                // A plus the seed is the one the second employee is allocated to.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO CostCenter (idCostCenter, code, description, createdAt) VALUES (@Own, @OwnCode, 'Home', @Now), (@Moved, @MovedCode, 'Away', @Now)",
                    new { Own = own, OwnCode = "H" + seed, Moved = moved, MovedCode = "A" + seed, Now = DateTime.Now });
                string department = "CC" + seed;
                var dep = main.CatalogResources.Departments.Save(new DepartmentDto { Name = department, Description = department, Code = department });
                // The join date, not the chosen period, is what the listed Date and the sent Begda
                // and Endda carry in the assertions below.
                var joined = new DateTime(2020, 1, 6);
                // Names are given as first name then surname; the listing splits them, so Ana
                // Silva appears with Surname Silva and Name Ana.
                var employees = new[] { "Ana Silva", "Rui Costa" }.Select((name, i) => new EmployeeDto
                {
                    IdEmployees = Guid.NewGuid(), Number = seed * 10 + i, Name = name, IdDepartment = dep.Id, Enable = true, CreatedAt = DateTime.Now,
                    IdCostCenter = own, JoinDateDecrypt = joined
                }).ToArray();
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(employee));
                }
                // The second employee is allocated to another cost centre in the period.
                Assert.True(Logic.CrudService.Add(new EmployeeCostCenterAllocationDto { IdEmployeesCostCenterAllocation = Guid.NewGuid(), IdEmployees = employees[1].IdEmployees,
                    IdCostCenter = moved, StartDate = new DateTime(2024, 6, 1), EndDate = new DateTime(2024, 6, 30), Percentage = 100, Approved = true }));

                Integration_SAP host = main.OpenIntegrationSAP();
                SAPPelbevoExportCostCenterAllocation screen = host.PelbevoCostCenters;
                host.tabs.SelectedTab = (TabPage)screen.Parent;
                // The period from 3 to 7 June 2024 falls inside the allocation of 1 to 30 June, so
                // the second employee is listed under both cost centres.
                Field<DateEdit>(screen, "dateEditStart").DateTime = new DateTime(2024, 6, 3);
                Field<DateEdit>(screen, "dateEditStop").DateTime = new DateTime(2024, 6, 7);
                var tree = Field<DevExpress.XtraTreeList.TreeList>(screen, "treeList1");
                // OnLoad is invoked through reflection to fill the tree before its nodes are
                // looked up by name.
                screen.GetType().GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { EventArgs.Empty });
                tree.FocusedNode = tree.GetNodeList().First(n => (string)n.GetValue("Name") == department);
                // Space on the focused department node ticks it through the key handler, and the
                // popup's QueryResultValue handler then takes up the ticked employees for the grid
                // below.
                screen.GetType().GetMethod("treeList1_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { tree, new KeyEventArgs(Keys.Space) });
                screen.GetType().GetMethod("popupContainerEdit1_QueryResultValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null, null });

                // Each DataRow is joined as Code|Surname|Name|Date|Company|Cost Center|Percentage;
                // with seed 12345 the first expected row is
                // 123450|Silva|Ana|2020-01-06|1|H12345|100.
                var rows = ((System.Data.DataTable)Field<GridControl>(screen, "gridControl1").DataSource).Rows.Cast<System.Data.DataRow>()
                    .Select(r => string.Join("|", r["Code"], r["Surname"], r["Name"], Convert.ToDateTime(r["Date"]).ToString("yyyy-MM-dd"), r["Company"], r["Cost Center"], r["Percentage"]));
                Assert.Equal(new[]
                {
                    employees[0].Number + "|Silva|Ana|2020-01-06|1|H" + seed + "|100",
                    employees[1].Number + "|Costa|Rui|2020-01-06|1|A" + seed + "|100",
                    employees[1].Number + "|Costa|Rui|2020-01-06|1|H" + seed + "|100"
                }, rows);

                // The count taken before any export lets later checks look only at what this test
                // sent.
                int before = Received().Count;
                // No folder: refused with a message, nothing sent.
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                Assert.Equal(before, Received().Count);

                // The system temp folder is given as the path so the export gets past the folder
                // check.
                Field<TextEdit>(screen, "textEditFilePath").Text = System.IO.Path.GetTempPath();
                // No login: the web service refuses it, an error is shown and the rows stay to be sent again.
                string login = Field<TextEdit>(screen, "textEditLogin").Text;
                Field<TextEdit>(screen, "textEditLogin").Text = "";
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                // Rows in the Deleted state are not counted, so all three rows must remain live
                // after the refused send.
                Assert.Equal(3, ((System.Data.DataTable)Field<GridControl>(screen, "gridControl1").DataSource).Rows.Cast<System.Data.DataRow>().Count(r => r.RowState != System.Data.DataRowState.Deleted));
                Field<TextEdit>(screen, "textEditLogin").Text = login;
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonExport");
                // Only items received after the earlier count are compared, joined as function,
                // Pernr, Begda, Endda, Kbu01, Kst01 and Kpr01. Here Pernr is the employee Number,
                // not an RH number.
                var sent = Received().Skip(before)
                    .Select(item => string.Join("|", new[] { "function", "Pernr", "Begda", "Endda", "Kbu01", "Kst01", "Kpr01" }.Select(f => (string)item[f]))).OrderBy(l => l);
                Assert.Equal(new[]
                {
                    employees[0].Number + "|2020-01-06|2020-01-06|1|H" + seed + "|100",
                    employees[1].Number + "|2020-01-06|2020-01-06|1|A" + seed + "|100",
                    employees[1].Number + "|2020-01-06|2020-01-06|1|H" + seed + "|100"
                }.Select(l => "ZhrWsAfetacaocustos|" + l).OrderBy(l => l), sent);
                main.closePaginaPrincipal();
            });
        }
    }
}
