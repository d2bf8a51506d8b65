using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.ExportsRound3Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The import/export pages over HTTP through stubs/PortalHost, signed in as the administrator behind the
    /// licence and behind the export module (the tests' helper pages): a period and two of three employees chosen, the
    /// file downloaded with the rows the code computes; one test per distinct file writer, grouped by the data they export.
    /// </summary>
    public class ExportsRound5bTests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public ExportsRound5bTests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>The absence exports over the absences of the chosen employees: PowerGest (fixed width: number padded to 6,
        /// yyyyMMdd, F, the code padded to 3, 14 zeros, hours in 4, minutes in 2), SAP's CSV of all data (a header, then
        /// "entry;number;code;;yyyyMMdd;hours;;"), Filosoft (an xlsx row per absence: number padded to 5, F, F, the code,
        /// the hours, H, from, to) and Wintouch (fixed width: F, the number in 10, ddMMyyyy, the code, the hours in 6, then its
        /// unit and allowance flags); an empty table or no employee refused as each page refuses it.</summary>
        [Fact]
        public void AbsenceExports_RefuseAnEmptyTableOrNoEmployee_AndWriteEachAbsenceOfTheChosenEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Jury Duty" }, { "ASPxTextBoxabbreviation", "JUR" }, { "ASPxTextBoxCode", "JUR" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim());
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Quim Jurado"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Rosa Jurada") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var day = first.AddDays(6);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Jury Duty") }
            }, Tree + "$sel", ids)));
            var month = Range(first, first.AddMonths(1).AddDays(-1));
            month["ASPxRadioButtonList1"] = "2"; // absences

            // PowerGest: its radio's 2 takes GetData's first flag, the absences.
            var powergest = browser.Get("/ImportExport/PowerGest.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(powergest, "ButtonCreate", new Dictionary<string, string>())));
            var pgLines = Created(browser, browser.Submit(browser.Submit(powergest, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            var pgLine = "      " + day.ToString("yyyyMMdd") + "FJUR" + new string('0', 14) + "0008" + "00"; // no HR number; 8 h 00
            Assert.Equal(new[] { pgLine, pgLine }, pgLines);

            var sap = browser.Get("/ImportExport/SAPExportCsvAll.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sap, "ButtonCreate", new Dictionary<string, string>())));
            var sapLines = CreatedFile(browser, browser.Submit(browser.Submit(sap, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(3, sapLines.Length);
            Assert.Equal("DocEntry;U_CodFunc;U_CodMod;U_DescrMod;U_DataRef;U_Qtd;U_Percent;U_Valor", sapLines[0]);
            Assert.Matches("^1;\\d+;JUR;;" + day.ToString("yyyyMMdd") + ";8[.,]00;;$", sapLines[1]);
            Assert.Matches("^2;\\d+;JUR;;" + day.ToString("yyyyMMdd") + ";8[.,]00;;$", sapLines[2]);

            var filosoft = browser.Get("/ImportExport/Filosoft.aspx");
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(filosoft, "ButtonImport", month)));
            var created = browser.Submit(browser.Submit(filosoft, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var rows = XlsxRows(browser, created);
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { "Numero do Funcionário", "Tipo do Funcionário", "Abono / Falta", "Cod. Abono / Falta", "Quantidade", "Unidade", "Data Inicio", "Data Fim" }, rows[1]);
            var dated = day.ToString("dd/MM/yyyy");
            Assert.All(rows.Where(r => r.Key > 1).Select(r => string.Join("|", r.Value)), r => Assert.Matches("^\\d{5}\\|F\\|F\\|JUR\\|8\\|H\\|" + Regex.Escape(dated) + "\\|" + Regex.Escape(dated) + "$", r));

            var wintouch = browser.Get("/ImportExport/Wintouch.aspx");
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(wintouch, "ButtonImport", month)));
            var wtLines = CreatedFile(browser, browser.Submit(browser.Submit(wintouch, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, wtLines.Length);
            // F, the number right-aligned in 10, ddMMyyyy, the code, the hours in 6, in hours (1), meal allowance (a whole
            // scheduled day), no shift allowance, statistics and processing flags 0.
            Assert.All(wtLines, l => Assert.Matches("^F {1,9}\\d{1,9}" + day.ToString("ddMMyyyy") + "JUR  8\\.0011000$", l));
        }

        /// <summary>The movement exports over the movements of the chosen employees: Drarilin (fixed width: device padded to
        /// 12, card to 12, 45 for an entry, yyMMdd, HHmmss; an empty table refused), Minimal (a .dat file per device, a line
        /// per movement "number;yyyy-MM-dd;HH:mm:ss;X;device;yyyy-MM-ddHH:mm:ss;PD;extraction day"; an empty table refused) and
        /// GesAutarquia (an xlsx row per movement under a header: number, date and time; no employee refused).</summary>
        [Fact]
        public void MovementExports_RefuseAnEmptyTableOrNoEmployee_AndWriteEachMovementOfTheChosenEmployees()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = AddEmployees(browser, "Tome Movido", "Ursula Movida", "Vasco Fora");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(7);
            foreach (var (id, time) in new[] { (ids[0], "07:45"), (ids[1], "09:20"), (ids[2], "11:00") })
                AddMovement(browser, id, day, time);
            var period = Range(day, day);

            var drarilin = browser.Get("/ImportExport/Drarilin.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(drarilin, "ButtonCreate", new Dictionary<string, string>())));
            var drLines = CreatedFile(browser, browser.Submit(browser.Submit(drarilin, "ButtonImport", period, Tree + "$sel", new[] { ids[0], ids[1] }), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(new[] { "000000000000000000000000" + "45" + day.ToString("yyMMdd") + "074500", "000000000000000000000000" + "45" + day.ToString("yyMMdd") + "092000" }, drLines.OrderBy(l => l));

            var minimal = browser.Get("/ImportExport/MinimalExportMovements.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(minimal, "ButtonCreate", new Dictionary<string, string>())));
            var minLines = CreatedFile(browser, browser.Submit(browser.Submit(minimal, "ButtonImport", period, Tree + "$sel", new[] { ids[0], ids[1] }), "ButtonCreate", new Dictionary<string, string>()));
            var date = day.ToString("yyyy-MM-dd");
            Assert.Equal(2, minLines.Length);
            Assert.Contains(minLines, l => Regex.IsMatch(l, "^\\d+;" + date + ";07:45:00;X;[^;]*;" + date + "07:45:00;PD;" + date + "$"));
            Assert.Contains(minLines, l => Regex.IsMatch(l, "^\\d+;" + date + ";09:20:00;X;[^;]*;" + date + "09:20:00;PD;" + date + "$"));
            // Movements on two terminals: a file per terminal, each opened in its own window.
            var next = day.AddDays(1);
            using (var db = new System.Data.SqlClient.SqlConnection(_site.ConnectionString))
            {
                db.Open();
                foreach (var (code, time) in new[] { ("MIN1", "08:10"), ("MIN2", "17:05") })
                {
                    var device = Guid.NewGuid().ToString();
                    var insert = new System.Data.SqlClient.SqlCommand("INSERT INTO Devices (idDevices, name, code, Enable, IsTimeDevice) VALUES (@id, @code, @code, 1, 1)", db);
                    insert.Parameters.AddWithValue("@id", device);
                    insert.Parameters.AddWithValue("@code", code);
                    insert.ExecuteNonQuery();
                    Assert.Equal("ok", browser.Get("/Tests/TerminalMovements.aspx?employee=" + ids[0] + "&device=" + device + "&date=" + next.ToString("yyyy-MM-dd") + "T" + time + "&type=entry").Html.Trim());
                }
            }
            var created = browser.Submit(browser.Submit(minimal, "ButtonImport", Range(next, next), Tree + "$sel", new[] { ids[0] }), "ButtonCreate", new Dictionary<string, string>());
            var files = Regex.Matches(created.Html, "window.open\\('([^']*)'").Cast<Match>().Select(m => browser.Get(new Uri(m.Groups[1].Value).PathAndQuery).Html).ToArray();
            Assert.Equal(2, files.Length);
            Assert.Contains(files, f => f.Contains(";08:10:00;X;MIN1;"));
            Assert.Contains(files, f => f.Contains(";17:05:00;X;MIN2;"));

            var ges = browser.Get("/ImportExport/GesAutarquia.aspx");
            var gesPeriod = new Dictionary<string, string> { { "ASPxDateEditStartDate", date }, { "ASPxDateEditEndDate", date } };
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(ges, "ButtonImport", gesPeriod)));
            var rows = XlsxRows(browser, browser.Submit(browser.Submit(ges, "ButtonImport", gesPeriod, Tree + "$sel", new[] { ids[0], ids[1] }), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(new[] { "Nº de Funcionário", "Data/Hora do registo" }, rows[1]);
            Assert.Equal(3, rows.Count);
            var dated = day.ToString("dd/MM/yyyy");
            Assert.Contains(rows.Values, r => Regex.IsMatch(string.Join("|", r), "^\\d+\\|" + Regex.Escape(dated) + " 07:45:00$"));
            Assert.Contains(rows.Values, r => Regex.IsMatch(string.Join("|", r), "^\\d+\\|" + Regex.Escape(dated) + " 09:20:00$"));
        }

        /// <summary>The task exports over the task movements of the chosen employees (SAP-imported, with HR numbers, on a
        /// monthly plan): Primavera's task movements ("HR number;yyyy-MM-dd HH:mm:ss;2 or 3 for a task stop;task code", only
        /// employees with an HR number; an empty table refused) and the WBS weekly worksheet (a row per employee and task
        /// of the chosen week: code, name, project, the hours on its weekday and the total; no employee refused).</summary>
        [Fact]
        public void TaskExports_RefuseAnEmptyTableOrNoEmployee_AndWriteEachTaskMovementOfTheChosenEmployees()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true&ModuleTaskManagement=true");
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Litre" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Welding" }, { "ASPxTextBoxCode", "73" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Litre") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            });
            Func<string, string, string> line = (number, name) => number + name.PadRight(80) + new string(' ', 172);
            var loaded = ImportsRound4Tests.Upload(browser, browser.Get("/ImportExport/SAPImportEmployees.aspx"), "ButtonUploadDocument", "FileUploadDocument", "employees.txt",
                line("00009511", "Abel Soldador") + "\r\n" + line("00009512", "Beatriz Soldadora") + "\r\n" + line("00009513", "Carlos Fora") + "\r\n");
            Assert.Contains("Synchronized 3 ", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(loaded, "ButtonImport", new Dictionary<string, string>()))));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            var ids = new[] { TreeNode(tree, "Abel Soldador"), TreeNode(tree, "Beatriz Soldadora"), TreeNode(tree, "Carlos Fora") };
            Assert.All(ids, id => Assert.NotEqual("", id));
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            EmployeesTimeTests.EmployeeOnAPlan(browser, "Solda Plano");
            Assign(browser, 2, ids);
            var schedules = browser.Get("/Employees/PanelSchedules.aspx");
            Assert.Contains("Schedules saved successfully", EmployeesTimeTests.Alerts(browser.Submit(schedules, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxSchedule", Option(schedules, "ASPxComboBoxSchedule", "Plan Solda Plano") }, { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }
            })));
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true&ModuleTaskManagement=true"); // the panel's work codes are loaded at sign-in
            var day = first.AddDays(9);
            foreach (var (id, start, stop) in new[] { (ids[0], "09:30", "12:00"), (ids[1], "13:00", "16:15"), (ids[2], "10:00", "11:00") })
                foreach (var (time, type) in new[] { (start, "Task start"), (stop, "Task stop") })
                {
                    browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                    var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                    {
                        { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(panel, "ASPxComboBoxType", type) },
                        { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", "Welding") }
                    })));
                }
            var chosen = new[] { ids[0], ids[1] };

            var primavera = browser.Get("/ImportExport/PrimaveraTaskManagement.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(primavera, "ButtonCreate", new Dictionary<string, string>())));
            var lines = CreatedFile(browser, browser.Submit(browser.Submit(primavera, "ButtonImport", Range(day, day), Tree + "$sel", chosen), "ButtonCreate", new Dictionary<string, string>()));
            var date = day.ToString("yyyy-MM-dd");
            Assert.Equal(new[] { "00009511;" + date + " 09:30:00;2;73", "00009511;" + date + " 12:00:00;3;73", "00009512;" + date + " 13:00:00;2;73", "00009512;" + date + " 16:15:00;3;73" }, lines.OrderBy(l => l));

            // The WBS weekly worksheet reads the days' work resumes.
            browser.Submit(browser.Get("/Reports/EmployeeDayResume.aspx"), "ASPxButtonRecalc", Range(day, day), Tree + "$sel", ids);
            var wbs = browser.Get("/ImportExport/WbsEmployeeWeeklyTemplateExport.aspx");
            var week = new Dictionary<string, string> { { "ASPxDateEditWeek", date } };
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(wbs, "ASPxButtonReport", week)));
            var viewer = browser.Submit(wbs, "ASPxButtonReport", week, Tree + "$sel", chosen).Html;
            var report = System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(viewer.Substring(Math.Max(0, viewer.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal))), "<[^>]+>", "|"), "\\s+", " "));
            // Under each employee's number and name: the task's code, name and cost centre, Monday to Sunday's hours (the
            // task's span on its weekday), the total.
            foreach (var (number, name, hours) in new[] { ("9511", "Abel Soldador", "2,50"), ("9512", "Beatriz Soldadora", "3,25") })
            {
                var days = Enumerable.Range(0, 7).Select(d => d == ((int)day.DayOfWeek + 6) % 7 ? hours : "0,00");
                Assert.Matches("Number:\\|+" + number + "\\|+Name:\\|+" + name + "\\|+Verified:\\|+Code\\|+Task\\|+Project\\|+[^0-9]+\\|+73\\|+Welding\\|+Default\\|+"
                    + string.Join("\\|+", days) + "\\|+" + hours + "\\|", report);
            }
            Assert.DoesNotContain("Carlos Fora", report);
        }

        /// <summary>Prirerel: a JSON entry per chosen employee (its number, the period) with the hours of each day's entry and
        /// exit pairs on a terminal, under the code of the terminal's cost centre; no employee refused.</summary>
        [Fact]
        public void Prirerel_RefusesNoEmployee_AndWritesTheChosenEmployeesCostCentreHoursPerDay()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            Assert.Contains("Data saved successfully", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/AuxiliaryTables/CostCenterDetails.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Assembly Line" }, { "ASPxTextBoxCode", "CC77" } }))));
            var device = browser.Get("/Devices/DeviceDetails.aspx");
            device = browser.PostBack(device, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(device, "ASPxComboBoxBrand", "Zk") } });
            Assert.Contains("Device successfully added", EmployeesTimeTests.Alerts(browser.Submit(device, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxModel", Option(device, "ASPxComboBoxModel", "Grfa1") }, { "ASPxTextBoxName", "Line Clock" }, { "ASPxTextBoxIP", "127.0.0.1" },
                { "ASPxTextBoxPort", "4370" }, { "ASPxTextBoxNumber", "77" }, { "ASPxTextBoxSerialNumber", "SN-77" }, { "ASPxCheckBoxEnable", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/DeviceCostCenter.aspx?device=Line+Clock&costCenter=CC77").Html.Trim());
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Dina Linha"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Eva Linha"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Fabio Fora") };
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var clock = Option(browser.Get("/Devices/ReportAccumulatedPerDevice.aspx"), "listBox", "Line Clock");
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(10);
            foreach (var (id, entry, exit) in new[] { (ids[0], "09:00", "13:30"), (ids[1], "10:00", "18:15"), (ids[2], "09:00", "17:00") })
                foreach (var (time, type) in new[] { (entry, "entry"), (exit, "exit") })
                    Assert.Equal("ok", browser.Get("/Tests/TerminalMovements.aspx?employee=" + id + "&device=" + clock + "&date=" + day.ToString("yyyy-MM-dd") + "T" + time + "&type=" + type).Html.Trim());
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", day.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", day.ToString("yyyy-MM-dd") } };
            browser.Submit(browser.Get("/Reports/EmployeeDayResume.aspx"), "ASPxButtonRecalc", Range(day, day), Tree + "$sel", ids); // the day's work resume

            var page = browser.Get("/ImportExport/Prirerel.aspx");
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", period)));
            var created = browser.Submit(browser.Submit(page, "ButtonImport", period, Tree + "$sel", new[] { ids[0], ids[1] }), "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var json = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            Assert.Equal(2, Regex.Matches(json, "\"employeeId\"").Count);
            var date = day.ToString("yyyy-MM-dd");
            foreach (var hours in new[] { "4.5", "8.25" })
                Assert.Matches("\\{\\s*\"employeeId\":\\s*\"\\d+\",\\s*\"periodStartDate\":\\s*\"" + date + "\",\\s*\"periodEndDate\":\\s*\"" + date + "\",\\s*\"costCenterHours\":\\s*\\[\\s*\\{\\s*\"hoursQuantity\":\\s*"
                    + Regex.Escape(hours) + ",\\s*\"date\":\\s*\"" + date + "\",\\s*\"costCenter\":\\s*\"CC77\"\\s*\\}\\s*\\]", json);
        }

        /// <summary>The lines of a file a create button wrote where the page shows no success alert (it only opens the file).</summary>
        private static string[] Created(Browser browser, Page created)
        {
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            return file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
