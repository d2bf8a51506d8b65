/*
 * Drives the portal's export, task management, canteen, proof-of-life, telework, temperature and
 * people-counting pages over HTTP as xUnit facts. Each fact builds its own data through the
 * portal's pages and the /Tests helper pages, then posts a page's form and reads back alerts, grid
 * HTML, report text, JSON or the written file. Browsers come from the shared PortalSite fixture,
 * and several facts sign in again after creating tasks or employees, before they use them. Private
 * helpers cut the grid or report viewer out of a page, find tree node and option values by their
 * shown text, click image buttons and follow a create button's window.open link to the file. Dates
 * come from the current month, so one run's data stays inside one period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The task management / export / dashboard pages over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence and behind each page's module (the tests' helper pages).
    /// </summary>
    public class TasksExportsRound3Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Control path of the employee selection tree. With "$focus" appended it posts one focused
        /// employee, and with "$sel" it posts the checked employees; TreeNode accepts either suffix
        /// when it reads a node's value.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        /// <summary>
        /// Shared by every fact of the class through xUnit's IClassFixture, so what one fact stores
        /// stays on the site for later facts. For that reason each fact uses employee, task and
        /// group names found nowhere else and matches rows by those names.
        /// </summary>
        private readonly PortalSite _site;

        public TasksExportsRound3Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>The export model group's movement model (txt) gives a line a movement pair of each chosen employee,
        /// its fields in the model's order.</summary>
        [Fact]
        public void DynamicExport_RefusesNoEmployee_AndWritesTheModelsFieldsPerMovementPairOfTheChosenEmployees()
        {
            // The licence query grants 50 users and the export module, and the dynamic export
            // pages sit behind that module.
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // The callers treat line i of the helper's answer as the id of name i. The third
            // employee also gets movements but is never checked, so its absence from the grid
            // shows that the export keeps only the selection.
            var ids = AddEmployees(browser, "Alda Dinamica", "Bruno Dinamico", "Carla Fora");
            // The first day of the current month. Movements, period and file lines all use this
            // one day.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Two punches per employee make one in/out pair. For example, 08:30 to 17:00 is 8 h 30
            // min, and the quantity column writes it as 8.50.
            foreach (var (id, times) in new[] { (ids[0], new[] { "08:30", "17:00" }), (ids[1], new[] { "09:10", "18:25" }), (ids[2], new[] { "07:00", "15:00" }) })
            {
                // The add-movement panel is fetched without any employee in its address, so
                // pressing New with the employee focused here decides whose movement the panel
                // saves next.
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                foreach (var time in times)
                    Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave",
                        new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } })));
            }
            // The helper creates a txt movements model in group Payroll and answers with the new
            // model's 36-character id. The fields list fixes the columns of each written line and
            // their order, and {yyyyMMdd} in the pattern becomes the creation date in the file
            // name.
            Assert.Matches("^[0-9a-f-]{36}$", browser.Get("/Tests/ExportModel.aspx?group=Payroll&type=movements&format=txt&pattern=payroll_{yyyyMMdd}.txt"
                + "&fields=employee_name,date,movement_entry_datetime,movement_exit_datetime,quantity").Html.Trim());

            // The group was created as Payroll and is asked for here as payroll, so the page is
            // expected to find it either way.
            var page = browser.Get("/ImportExport/DynamicExport.aspx?exportModelGroupName=payroll");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", day.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", day.ToString("yyyy-MM-dd") } };
            // A consult with a period but no checked employee must raise the alert and write no
            // rows.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", period)));

            // The trailing name and array post the tree's checked values, here only the first two
            // employees.
            var consulted = browser.Submit(page, "ButtonImport", period, Tree + "$sel", new[] { ids[0], ids[1] });
            var grid = Grid(consulted);
            Assert.Contains(">Alda Dinamica<", grid);
            Assert.Contains(">Bruno Dinamico<", grid);
            Assert.DoesNotContain("Carla Fora", grid);
            // Create is posted from the consulted page, so the rows of that consult are what get
            // written, and no further fields are needed.
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            // The page opens the file through a window.open call in its HTML. Group 1 is the
            // quoted URL, and it is empty if no such call is present.
            var url = Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value;
            // DateTime.Now yields the same yyyyMMdd that the model's pattern expanded to when the
            // file was written on the same day.
            Assert.EndsWith("payroll_" + DateTime.Now.ToString("yyyyMMdd") + ".txt", url);
            // Only the path and query are kept, so the request goes to the browser's own host with
            // its session. Splitting on both CR and LF with empty entries removed drops the blank
            // pieces between CRLF pairs.
            var lines = browser.Get(new Uri(url).PathAndQuery).Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var date = day.ToString("yyyy-MM-dd");
            // Sorting the lines and trimming a leading byte order mark compares the content alone,
            // whatever the file's line order or encoding preamble. Example for the second line:
            // 09:10 to 18:25 is 9 h 15 min, written as 9.25.
            Assert.Equal(new[]
            {
                "Alda Dinamica;" + date + ";" + date + " 08:30:00;" + date + " 17:00:00;8.50",
                "Bruno Dinamico;" + date + ";" + date + " 09:10:00;" + date + " 18:25:00;9.25"
            }, lines.Select(l => l.TrimStart('\uFEFF')).OrderBy(l => l));
        }

        /// <summary>The uMan export sends each movement of the chosen employees to the uMan server (stubs/HrServers) as a
        /// 28-digit stream: terminal, released punch "30", the time, the company and the HR number.</summary>
        [Fact]
        public void UManExport_RefusesAnEmptyLogin_AndSendsAStreamPerMovementOfTheChosenEmployees()
        {
            // The HR server's base address comes from an environment variable, else a local
            // default. The trailing slash is trimmed so that exactly one slash precedes "uman/".
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/uman/";
            using (var client = new HttpClient())
            {
                // Two employees of one company token, with employee ids 9501 and 9502. The PUT to
                // _staff seeds the list that the uMan import below reads.
                var staff = "[{\"companyToken\":\"0009\",\"employeeId\":\"9501\",\"name\":\"Mara Envio\",\"admissionDate\":\"2020-01-06T00:00:00\"},"
                    + "{\"companyToken\":\"0009\",\"employeeId\":\"9502\",\"name\":\"Nelson Envio\",\"admissionDate\":\"2021-03-01T00:00:00\"}]";
                // A failed PUT stops the fact here, before the import would find nothing.
                Assert.True(client.PutAsync(hr + "_staff", new StringContent(staff)).Result.IsSuccessStatusCode);
            }
            // The employees with their HR numbers, as the uMan import gives them.
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Server address and credentials as the uMan pages post them. The same dictionary
            // later drives the successful export.
            var server = new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" } };
            // The import page is first consulted with the server fields, then Create stores the
            // consulted employees. Their employeeId values reappear as HR numbers in the export's
            // grid and stream.
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(browser.Submit(browser.Get("/ImportExport/uManWSImportEmployees.aspx"), "ButtonImport", server), "ButtonCreate", new Dictionary<string, string>())));
            // This page's selection tree lists the employees, so the imported employees' node
            // values are read from it by name.
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            var ids = new[] { TreeNode(tree, "Mara Envio"), TreeNode(tree, "Nelson Envio") };
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // One punch per employee on the first of the month gives exactly one movement each to
            // send.
            foreach (var (id, time) in new[] { (ids[0], "07:45"), (ids[1], "13:20") })
            {
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } })));
            }

            var page = browser.Get("/ImportExport/uManWSExportMovements.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } };
            // The consult uses the tree's checked values with both imported employees, and the
            // grid then shows the first one's HR number.
            var consulted = browser.Submit(page, "ButtonImport", period, Tree + "$sel", ids);
            Assert.Contains(">9501<", Grid(consulted));
            // Create with an empty login and otherwise valid fields must be refused with the
            // validation alert, before anything is sent.
            var refused = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "" }, { "ASPxTextBoxPassword", "secret" } });
            Assert.Contains("You must fill all fields with valid values.", EmployeesTimeTests.Alerts(refused));
            string before, received;
            using (var client = new HttpClient())
            {
                // Snapshot of what the server already holds, taken so that only the text received
                // after this export is checked.
                before = client.GetStringAsync(hr + "_received").Result;
                // Create posted again from the consulted page, now with the full credentials.
                Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonCreate", server)));
                // What the server took from this export (the stand-in keeps all it was sent, in order).
                received = client.GetStringAsync(hr + "_received").Result.Substring(before.Length - 1);
            }
            // Each stream is 28 digits: 4 for the terminal, "30", 8 for the yyyyMMdd date, 6 for
            // the HHmmss time, 4 for the company and 4 for the HR number. For example, 07:45 on
            // the first becomes 074500 after the date.
            var date = day.ToString("yyyyMMdd");
            Assert.Matches("\\d{4}30" + date + "074500\\d{4}9501", received);
            Assert.Matches("\\d{4}30" + date + "132000\\d{4}9502", received);
        }

        /// <summary>The absence exports over the absences whose reason is marked for the export integration, one test per
        /// writer: CentralGest CSV (the export engine's rows, "number;date;D;code;hhmm;"), GIAF (SAP's rows), Sendys, Artsoft and Eticadata.</summary>
        [Fact]
        public void AbsenceExports_RefuseNoEmployee_AndWriteEachAbsenceOfTheChosenEmployeesInTheirFormat()
        {
            // The absence reason is created while signed in with the administrator's own
            // credentials.
            var browser = _site.SignIn("admin", "admin");
            // The engine exports the absences whose reason is marked for the export integration.
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Training Central" }, { "ASPxTextBoxabbreviation", "TRC" }, { "ASPxTextBoxCode", "TRC" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            // The rest of the fact runs as the licensed administrator with the export module.
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Both employees come from the EmployeesTimeTests helper. The exports below expect
            // each of them to have an 8-hour working day on the absence day.
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Olivia Central"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Pedro Central") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The third day of the month, inside every whole-month range posted below.
            var day = first.AddDays(2);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            // One submit adds the same one-day absence for both checked employees. The reason is
            // chosen by the option value whose shown text is the new reason's name.
            var added = browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Training Central") }
            }, Tree + "$sel", ids);
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(added));

            var page = browser.Get("/ImportExport/CentralGestCsv.aspx");
            // The whole month. For example, a first of March gives an end of 1 April minus one
            // day, which is 31 March; the same holds for months of any length.
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", period)));
            var consulted = browser.Submit(page, "ButtonImport", period, Tree + "$sel", ids);
            Assert.Contains(">Olivia Central<", Grid(consulted));
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            var lines = file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Two employees with one absence day each give exactly 2 lines.
            Assert.Equal(2, lines.Length);
            // Four-digit number, yyyyMMdd date, "D", code TRC, hours as hhmm (0800 for 8 h) and a
            // trailing semicolon with nothing after it.
            Assert.All(lines, l => Assert.Matches("^\\d{4};" + day.ToString("yyyyMMdd") + ";D;TRC;0800;$", l.TrimStart('\uFEFF')));

            // GIAF: the SAP absence rows of each (HR number or number; name; code; reason; day; hours), ";" between.
            var giaf = browser.Get("/ImportExport/GiafExportAbsences.aspx");
            // The GIAF page takes its period through ASPxDateEdit1/2, which Range supplies, unlike
            // the CentralGest field names above.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(giaf, "ButtonImport", Range(first))));
            // Consult with both employees checked, then Create from the consulted page;
            // CreatedFile checks the success alert and returns the file's lines.
            var giafLines = CreatedFile(browser, browser.Submit(browser.Submit(giaf, "ButtonImport", Range(first), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, giafLines.Length);
            // "8[,.]00" accepts either decimal separator for the 8 hours. The two lines are
            // expected in the same order as the employees were created.
            Assert.Matches("^\\d+;Olivia Central;TRC;Training Central;" + day.ToString("yyyyMMdd") + ";8[,.]00$", giafLines[0]);
            Assert.Matches("^\\d+;Pedro Central;TRC;Training Central;" + day.ToString("yyyyMMdd") + ";8[,.]00$", giafLines[1]);

            // Sendys: a line per absence with the number, the code and the hours taken off.
            var sendys = browser.Get("/ImportExport/SendysExport.aspx");
            // Create posted straight from a fresh page, with nothing consulted, must alert that
            // the table has no data.
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sendys, "ButtonCreate", new Dictionary<string, string>())));
            var sendysLines = CreatedFile(browser, browser.Submit(browser.Submit(sendys, "ButtonImport", Range(first), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, sendysLines.Length);
            // Two leading empty fields, the number, TRC, fixed zero amounts, -8.00 for the 8 hours
            // taken off, then empty fields around the yyyyMMdd day. The exact run of commas also
            // pins the column count.
            Assert.All(sendysLines, l => Assert.Matches("^,,\\d+,TRC,0\\.00,0\\.0000,-8\\.00,0\\.0,0\\.00,,,,,,,,,,," + day.ToString("yyyyMMdd") + ",,,,,,$", l));

            // Artsoft (absences): number, day twice, code, start, a whole working day as one day's unit.
            var artsoft = browser.Get("/ImportExport/Artsoft.aspx");
            // A copy of the month range plus the radio choice posted as "2", the absence variant
            // named in the comment above.
            var absences = new Dictionary<string, string>(Range(first)) { { "ASPxRadioButtonList1", "2" } };
            // A consult without checked employees leaves the table empty, so the following Create
            // is refused.
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(browser.Submit(artsoft, "ButtonImport", absences), "ButtonCreate", new Dictionary<string, string>())));
            var artsoftLines = CreatedFile(browser, browser.Submit(browser.Submit(artsoft, "ButtonImport", absences, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            var date = day.ToString("yyyyMMdd");
            Assert.Equal(2, artsoftLines.Length);
            // Number, the day as start and as end, code, the quoted start hour 09:00, then
            // 1,0,1,0, where a whole working day counts as one day's unit.
            Assert.All(artsoftLines, l => Assert.Matches("^\\d+," + date + "," + date + ",TRC,\"09:00\",1,0,1,0$", l));

            // Eticadata (absences): "number;ddMMyyyy;code;duration", the 5-digit number first.
            var eticadata = browser.Get("/ImportExport/Eticadata.aspx");
            // Eticadata uses the same month range and the same absence choice.
            var etiAbsences = new Dictionary<string, string>(Range(first)) { { "ASPxRadioButtonList1", "2" } };
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(eticadata, "ButtonCreate", new Dictionary<string, string>())));
            var etiLines = CreatedFile(browser, browser.Submit(browser.Submit(eticadata, "ButtonImport", etiAbsences, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, etiLines.Length);
            // A five-digit number, the day as ddMMyyyy, the code, then a duration of at least six
            // digits or dots.
            Assert.All(etiLines, l => Assert.Matches("^\\d{5};" + day.ToString("ddMMyyyy") + ";TRC;[0-9.]{6,}$", l));
        }

        /// <summary>The task reports share the task movements; ReportTaskManagementMovements stands for them: the task starts
        /// of the two chosen employees, under each employee, with the task's name.</summary>
        [Fact]
        public void TaskMovementsReport_GivesNothingWithoutEmployees_AndTheChosenEmployeesTaskMovements()
        {
            // The task management module licence opens the units, task, movement and report pages.
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // NEW on the units grid opens its edit row, and UPDATE posts editor E3 with the unit's
            // name. The task page's unit list then offers it by that name.
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Piece" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            // Options are picked by their shown text, so the Task profile and the Default cost
            // centre must already exist on the site.
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Welding" }, { "ASPxTextBoxCode", "57" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Piece") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            });
            // The third employee receives a task movement but is never checked, so the report
            // shows that it keeps only the chosen employees.
            var ids = AddEmployees(browser, "Quirino Tarefa", "Raquel Tarefa", "Simao Fora");
            // The panel's work codes are the session's task table, loaded at sign-in.
            browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // One task start per employee, each at a distinct time that the report lines are
            // matched by.
            foreach (var (id, time) in new[] { (ids[0], "10:05"), (ids[1], "11:40"), (ids[2], "12:15") })
            {
                // New with the employee focused sets whose movement the panel saves. The panel's
                // work code list offers the task because of the fresh sign-in above.
                browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", "Welding") }
                })));
            }

            var page = browser.Get("/TaskManagement/ReportTaskManagementMovements.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", day.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", day.ToString("yyyy-MM-dd") } };
            // Without checked employees the report button must alert that there is no data.
            Assert.Contains("There are not data to generate the report.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonReport", period)));
            // The report is built for the first two employees only, and its viewer HTML is turned
            // into flat text.
            var report = ReportText(browser.Submit(page, "ASPxButtonReport", period, Tree + "$sel", new[] { ids[0], ids[1] }));
            // In ReportText's output each cell boundary becomes one or more "|", so "\\|+" spans
            // the empty cells between the name, company, date-time, movement type and task.
            Assert.Matches("Quirino Tarefa\\|+Company\\|+[0-9-]+ 10:05:00\\|+Task start\\|+Welding", report);
            Assert.Matches("Raquel Tarefa\\|+Company\\|+[0-9-]+ 11:40:00\\|+Task start\\|+Welding", report);
            Assert.DoesNotContain("Simao Fora", report);
        }

        /// <summary>The report viewer's text (tags as "|", spaces folded).</summary>
        private static string ReportText(Page page)
        {
            // Everything from the viewer's id onwards. If the id is absent, IndexOf gives -1,
            // Math.Max turns it into 0 and the whole page is used.
            var viewer = page.Html.Substring(Math.Max(0, page.Html.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal)));
            // Tags are replaced first, then whitespace runs are folded, then entities are decoded.
            // For example, "<td>A</td>\n<td>B</td>" becomes "|A|| |B|".
            return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(viewer, "<[^>]+>", "|"), "\\s+", " "));
        }

        /// <summary>The dynamic exports' dashboard: a link to DynamicExport per active group with a category and an active
        /// model, in the format it prefers (txt before xlsx); a group without a category is left out.</summary>
        [Fact]
        public void DashboardImportExportDynamic_LinksEachCategorisedGroupToItsExport()
        {
            // One licensed browser seeds four models through the helper page; only its answers'
            // side effects matter here.
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // The group gets its category from this xlsx absences model. The next call adds a txt
            // model without a category to the same group.
            browser.Get("/Tests/ExportModel.aspx?group=Dash Payroll&category=Payroll&type=absences&format=xlsx&pattern=a.xlsx&fields=code");
            // With both txt and xlsx models, the dashboard is expected to show txt for this group.
            browser.Get("/Tests/ExportModel.aspx?group=Dash Payroll&type=movements&format=txt&pattern=m.txt&fields=date");
            browser.Get("/Tests/ExportModel.aspx?group=Dash Sheets&category=Excel&type=vacations&format=xlsx&pattern=v.xlsx&fields=date");
            // This group never receives a category, so the dashboard must leave it out.
            browser.Get("/Tests/ExportModel.aspx?group=Dash Loose&type=movements&format=txt&pattern=l.txt&fields=date");

            var page = browser.Get("/ImportExport/DashboardImportExportDynamic.aspx");
            // The page hands its data to JSON.parse as a quoted string. The greedy capture runs up
            // to the last "');", and escaped quotes are turned back into plain ones so that the
            // patterns below can use ordinary quotes.
            var json = Regex.Match(page.Html, "JSON.parse\\('(.*)'\\);").Groups[1].Value.Replace("\\\"", "\"");
            // The group id is read from the object whose Id comes just before Name "Dash Payroll".
            var group = Regex.Match(json, "\"Id\":\"([0-9a-f-]{36})\",\"Name\":\"Dash Payroll\"").Groups[1].Value;
            // Within one object, the category, the preferred format txt and a link to
            // DynamicExport.aspx carrying that same group id must follow in this order.
            Assert.Matches("\\{[^}]*\"Name\":\"Dash Payroll\"[^}]*\"Category\":\"Payroll\",\"OutputFormat\":\"txt\",\"Url\":\"DynamicExport.aspx\\?idExportModelGroup=" + group + "\"\\}", json);
            Assert.Matches("\\{[^}]*\"Name\":\"Dash Sheets\"[^}]*\"Category\":\"Excel\",\"OutputFormat\":\"xlsx\"", json);
            Assert.DoesNotContain("Dash Loose", json);
        }

        /// <summary>The sector list's new/edit page (SectorsDetails, named by the list's code): an empty name refused, two
        /// sectors saved with the numbers after the list's last one, listed back; one edited.</summary>
        [Fact]
        public void Sectors_RefuseAnEmptyName_AddTwoNumberedInTurn_AndListThem()
        {
            // Visiting the list page before the details page matters here, as the comment in the
            // loop notes.
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            browser.Get("/TaskManagement/Sectors.aspx");
            var details = browser.Get("/TaskManagement/SectorsDetails.aspx");
            // All alerts are joined with "|" so that Contains sees the message whichever alert
            // carries it.
            Assert.Contains("Please fill out the field of assignment name", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(details, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } }))));
            // The codes are typed, but the numbers are not. The list assigns each new sector the
            // number after its last one.
            foreach (var (name, code) in new[] { ("Cutting", "S-CUT"), ("Painting line", "S-PNT") })
            {
                browser.Get("/TaskManagement/Sectors.aspx"); // the list keeps its last number for the new sector
                var page = browser.Get("/TaskManagement/SectorsDetails.aspx");
                Assert.Contains("Successfully added", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", code } }))));
            }

            // Grid keeps only the grid's HTML, so the tree and scripts cannot produce false
            // matches.
            var list = Grid(browser.Get("/TaskManagement/Sectors.aspx"));
            // Captures the number cell that sits just before the Cutting name cell.
            var cutting = Regex.Match(list, ">(\\d+)</td><td[^>]*>Cutting<").Groups[1].Value;
            // The second sector must carry Cutting's number plus one. "Sim" is the active column's
            // value that a new sector gets.
            Assert.Matches(">" + (int.Parse(cutting) + 1) + "</td><td[^>]*>Painting line</td><td[^>]*>Sim<", list);
            // The edit button's page is the list's cpEditRedirectUrl and the row's key (the grid's shown keys, in row order).
            var keys = Regex.Match(list, "selshown\" value=\"([^\"]*)\"").Groups[1].Value;
            // Counting "<tr>" up to the target name includes the header row and the target's own
            // row. For example, a count of 4 means two earlier data rows, so index 4 - 2 = 2 picks
            // the third key.
            var id = Regex.Matches(keys, "[0-9a-f]{8}(?:-[0-9a-f]{4}){3}-[0-9a-f]{12}")[Regex.Matches(list.Substring(0, list.IndexOf(">Painting line<")), "<tr>").Count - 2].Value; // less the header row
            // The details page opened with idSectors shows the existing sector, so its code field
            // must hold S-PNT.
            var edit = (browser.Get("/TaskManagement/SectorsDetails.aspx?idSectors=" + id));
            Assert.Contains("value=\"S-PNT\"", edit.Html);
            // Renames the sector and posts the active box empty, which saves it as inactive. The
            // code is not posted again.
            browser.Submit(edit, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Painting booth" }, { "ASPxCheckBoxActive", "" } });
            // The list must then show the new name with "Não" in the active column. HtmlDecode
            // lets the pattern match the accented text even if the page writes it as an entity.
            Assert.Matches(">Painting booth</td><td[^>]*>Não<", WebUtility.HtmlDecode(Grid(browser.Get("/TaskManagement/Sectors.aspx"))));
        }

        /// <summary>Task movement validation: a row per recalculated day of each chosen employee with its task movements,
        /// tasks and hours (in/out pairs), not yet validated for export.</summary>
        [Fact]
        public void TaskMovementsValidationAndWeekView_RefuseNoEmployee_AndShowEachDaysTaskMovementsOfTheChosenEmployees()
        {
            // Same setup as the task report fact, with its own unit, task and employee names.
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Metre" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Sanding" }, { "ASPxTextBoxCode", "63" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Metre") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            });
            // Both employees come from the EmployeesTimeTests helper, whose days the recalculation
            // below can work out.
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Tania Valida"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Ulisses Valida") };
            // Signing in again lets the panel's work code list include the newly saved task.
            browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // The second day of the month, away from the days that earlier facts use.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(1);
            // Each employee gets an in and an out task movement, which the grid shows as one pair
            // with its hours.
            foreach (var (id, times) in new[] { (ids[0], new[] { "09:30", "12:00" }), (ids[1], new[] { "10:00", "11:15" }) })
                foreach (var time in times)
                {
                    browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                    var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                    {
                        { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", "Sanding") }
                    })));
                }
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } };
            // The validation grid lists recalculated days, so the day resume is recalculated for
            // both employees first.
            browser.Submit(browser.Get("/Reports/EmployeeDayResume.aspx"), "ASPxButtonRecalc", period, Tree + "$sel", ids); // the day's work resume

            var page = browser.Get("/TaskManagement/TaskManagementMovementsValidation.aspx");
            // ASPxButton2 with only the period posted must ask for at least one employee.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButton2", period)));
            var consulted = browser.Submit(page, "ASPxButton2", period, Tree + "$sel", ids);
            var grid = Grid(consulted);
            // The day's task movements in time order (with the attendance start the code adds before a first task start).
            Assert.Matches(">Tania Valida</td><td[^>]*>[^<]*</td><td[^>]*>" + day.ToString("yyyy-MM-dd") + "</td>(?:<td[^>]*>[^<]*</td>)*<td[^>]*>12:00</td>(?:<td[^>]*>[^<]*</td>)*<td[^>]*>Sanding</td><td[^>]*>\\d\\d:\\d\\d</td><td[^>]*>False<", grid);
            Assert.Matches(">Ulisses Valida</td><td[^>]*>[^<]*</td><td[^>]*>" + day.ToString("yyyy-MM-dd") + "</td>(?:<td[^>]*>[^<]*</td>)*<td[^>]*>11:15</td>(?:<td[^>]*>[^<]*</td>)*<td[^>]*>Sanding</td><td[^>]*>\\d\\d:\\d\\d</td><td[^>]*>False<", grid);
            // The in time appears somewhere in the grid, as its cell position is not pinned.
            Assert.Contains(">09:30<", grid);

            // The week view: a row per employee, the day's movements under the day of its week.
            var week = browser.Get("/TaskManagement/TaskManagementMovementsWeekView.aspx");
            // The week view needs only a date in the week, and without checked employees it must
            // refuse.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(week, "ASPxButton2", new Dictionary<string, string> { { "ASPxDateEditWeek", day.ToString("yyyy-MM-dd") } })));
            var weekGrid = Grid(browser.Submit(week, "ASPxButton2", new Dictionary<string, string> { { "ASPxDateEditWeek", day.ToString("yyyy-MM-dd") } }, Tree + "$sel", ids));
            // "(?:(?!</tr>).)*" never crosses a row end, so the date cell found must be in this
            // employee's row. The cell after it lists each movement time followed by "; ".
            Assert.Matches(">Tania Valida</td>(?:(?!</tr>).)*<td[^>]*>" + day.ToString("yyyy-MM-dd") + "</td><td[^>]*>[^<]*09:30; [^<]*12:00; </td>", weekGrid);
            Assert.Matches(">Ulisses Valida</td>(?:(?!</tr>).)*<td[^>]*>" + day.ToString("yyyy-MM-dd") + "</td><td[^>]*>[^<]*10:00; [^<]*11:15; </td>", weekGrid);
        }

        /// <summary>The canteen check-in reports share the check-ins; ReportCanteenMenuReservationCheckIn stands for them: the
        /// menu's reservations checked in (as a canteen terminal does), not the one still open.</summary>
        [Fact]
        public void CanteenCheckInReport_RefusesNoMenu_AndListsTheCheckedInReservations()
        {
            // The canteen module licence opens the plate, menu, reservation and report pages.
            var browser = _site.Licensed("UsersLimit=50&ModuleCanteen=true");
            // A plate type, then a plate filed under it through the tree node read back by the
            // type's name.
            browser.Submit(browser.Get("/Canteen/CanteenPlatesTypeCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Soup" } });
            var type = TreeNode(browser.Get("/Canteen/CanteenPlatesCreateEdit.aspx"), "Soup");
            browser.Submit(browser.Get("/Canteen/CanteenPlatesCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Pumpkin soup" }, { Tree + "$focus", type } });
            // The menu's hours and its one-day reservation and cancellation notices.
            Assert.Contains("Menu adicionado com sucesso!", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Canteen/CanteenMenuCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Dinner" }, { "ASPxTimeEditStartTime", "12:00" }, { "ASPxTimeEditEndTime", "23:00" },
                { "ASPxSpinEditMinNumberDaysToMakeReservation", "1" }, { "ASPxSpinEditMinNumberOfDaysToCancel", "1" }
            })));
            // The menu's plate on the Sunday of the month's last week (after the one-day reservation notice).
            var build = browser.Get("/Canteen/CanteenMenuBuild.aspx");
            // Option value of the new menu in the build page's menu list.
            var menu = Option(build, "ASPxComboBoxMenu", "Dinner");
            // The week is the value of the last option in the week list.
            var week = Regex.Matches(Regex.Match(build.Html, "<select[^>]*id=\"[^\"]*ASPxComboBoxWeek\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value, "<option[^>]*value=\"([^\"]+)\"").Cast<Match>().Last().Groups[1].Value;
            // Puts the plate into the chosen week and day as submenu 1. The plate is checked in
            // the tree by its node value.
            browser.Submit(browser.Get("/Canteen/CanteenMenuBuild.aspx"), "ASPxButtonAddMenu", new Dictionary<string, string>
            {
                { "ASPxComboBoxMenu", menu }, { "ASPxComboBoxWeek", week }, { "ASPxComboBoxDate", "6" }, { "ASPxSpinEditSubmenuNumber", "1" }, { Tree + "$sel", TreeNode(build, "Pumpkin soup") }
            });
            // Three employees each reserve, and only two are checked in afterwards.
            var ids = AddEmployees(browser, "Vasco Cantina", "Xana Cantina", "Zeca Cantina");
            foreach (var id in ids)
            {
                // Consulting the menu's week with the employee focused fills the reservation grid
                // for that employee.
                var consulted = browser.Submit(browser.Get("/Canteen/CanteenMenuReservation.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxComboBoxMenu", menu }, { "ASPxComboBoxWeek", week }, { Tree + "$focus", id } });
                // Clicks the make-reservation image button in row R0 of the consulted grid.
                // ClickImage returns raw HTML, so it is wrapped in a Page for Alerts to read.
                Assert.Contains("Reserva feita com sucesso!", EmployeesTimeTests.Alerts(new Page { Html = ClickImage(browser, consulted, Regex.Match(consulted.Html, "name=\"([^\"]*R0C\\d+\\$ImageMakereservation)\"").Groups[1].Value) }));
            }
            // The helper checks in the listed reservations and answers with how many it checked
            // in, so "2" confirms both.
            Assert.Equal("2", browser.Get("/Tests/CanteenCheckIn.aspx?ids=" + ids[0] + "," + ids[1]).Html.Trim());

            var page = browser.Get("/Canteen/ReportCanteenMenuReservationCheckIn.aspx");
            // A wide window around today, so that the reserved day falls inside it wherever today
            // lies in the month.
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", DateTime.Today.AddDays(-40).ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", DateTime.Today.AddDays(60).ToString("yyyy-MM-dd") } };
            // Without a menu the report must be refused.
            Assert.Contains("Tem de escolher um menu!", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonConsult", period)));
            // The same period dictionary is reused with the menu added, so the second consult
            // differs only by the menu.
            period["ASPxComboBoxMenu"] = menu;
            var report = ReportText(browser.Submit(page, "ASPxButtonConsult", period));
            Assert.Contains("Vasco Cantina", report);
            Assert.Contains("Xana Cantina", report);
            // The third employee reserved but was never checked in, so the report leaves that
            // employee out.
            Assert.DoesNotContain("Zeca Cantina", report);
        }

        /// <summary>Posts the form as a click on the image button named <paramref name="name"/> (its .x/.y coordinates).</summary>
        private static string ClickImage(Browser browser, Page page, string name)
        {
            // Every field of the page's form, including its hidden state fields, so the post
            // continues the same page.
            var fields = page.Fields().ToList();
            // An image button is submitted as the pair name.x and name.y, as HTML forms do, which
            // Submit's button argument cannot post.
            fields.Add(new KeyValuePair<string, string>(name + ".x", "1"));
            fields.Add(new KeyValuePair<string, string>(name + ".y", "1"));
            // Keys and values are form-encoded, and a null value is sent as an empty one.
            var body = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value ?? "")));
            // Sharing the browser's cookie container keeps the signed-in session. The response
            // body is returned as it comes, without following the page's own redirects or alerts.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies }))
                return client.PostAsync(page.Url, new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The proof-of-life dashboard's data source: the latest proof of life of each pensioner whose next one falls
        /// in the period, in the status asked for (a proof whose next one is still ahead counts as regular), and the status pie.</summary>
        [Fact]
        public void ProofOfLifeDashboardSource_GivesEachPensionersLatestProofInTheStatusAskedFor()
        {
            // The proof-of-life module licence, and the dashboard page itself must answer 200.
            var browser = _site.Licensed("UsersLimit=50&ModuleProofOfLife=true");
            Assert.Equal(HttpStatusCode.OK, browser.Get("/Employees/ProofOfLifeDashboard.aspx").Status);
            foreach (var (number, name) in new[] { ("8311", "Pens Alba"), ("8312", "Pens Bento") })
            {
                // Saves each employee with a number, name and pensioner flag, under a fixed tree
                // node value posted as the focus.
                Assert.Contains("Successfully updated employee", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx"), "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { Tree + "$focus", "623e6c22-5f51-469d-851e-818b95d5bf33" }, { "ASPxCheckBoxisPensioner", "on" }
                })));
                // The employee list consulted with the disabled filter on, where the new employees
                // must be found, since activation has to succeed below.
                var inactive = browser.Submit(browser.Get("/Employees/EmployeeList.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxCheckBoxDisable", "on" } });
                // The row HTML holding the employee's name. The tempered part keeps the match
                // starting at a "<tr" of that same row.
                var row = Regex.Match(inactive.Html, "<tr[^>]*>(?:(?!</tr>).)*" + name + ".*?</tr>", RegexOptions.Singleline).Value;
                // The row's custom enable command carries its row index, and posting it back to
                // the grid activates the employee.
                Assert.Contains("Employee successfully activated", EmployeesTimeTests.Alerts(browser.PostBack(inactive, "ASPxGridView1", Regex.Match(row, "CUSTOM\\|processOnServerCustomButtonEnable\\|\\d+").Value, new Dictionary<string, string>())));
            }
            // A fresh sign-in, so the tree read below includes the activated employees.
            browser = _site.Licensed("UsersLimit=50&ModuleProofOfLife=true");
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            var ids = new[] { TreeNode(tree, "Pens Alba"), TreeNode(tree, "Pens Bento") };
            // "ALL" posted back to the grid, then the apply button with the action value and both
            // employees checked, which opens the proof-of-life panel for them.
            var assign = browser.PostBack(browser.Get("/Employees/EmployeesDataAssignment.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>());
            browser.Submit(assign, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", "17" } }, "ASPxGridView1$sel", ids);
            // The panel is fetched without ids and saves the next proof date, which the source
            // below reports for both employees.
            Assert.Contains("Successfully saved", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelProofOfLife.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEditDateNextProofOfLife", "2027-06-01" } })));

            // From today through the end of the month that holds the next proof, so both
            // employees' next proofs fall inside the period.
            var period = "startDate=" + DateTime.Today.ToString("yyyy-MM-dd") + "&endDate=2027-06-30";
            // Option 0 must list both employees with today's proof and the saved next proof.
            var all = browser.Get("/Employees/ProofOfLifeDashboardSource.aspx?" + period + "&optionSelected=0").Html;
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Matches("\\{\"Number\": \"[^\"]*\",\"Name\": \"Pens Alba\",\"Department\": \"[^\"]*\",\"DateProofOfLife\": \"" + today + "\",\"DateNextProofOfLife\": \"2027-06-01\"", all);
            Assert.Matches("\\{\"Number\": \"[^\"]*\",\"Name\": \"Pens Bento\",\"Department\": \"[^\"]*\",\"DateProofOfLife\": \"" + today + "\",\"DateNextProofOfLife\": \"2027-06-01\"", all);
            // In the status pie, the entry with that colour must be at 0, and the entry after it
            // at 2.
            Assert.Matches("\"percent\": 0, \"color\": \"#E74E34\" },\\s*\\{ \"language\": \"[^\"]*\", \"percent\": 2,", all);
            // Option 1 must not list the employees, whose next proof is still ahead.
            Assert.DoesNotContain("Pens Alba", browser.Get("/Employees/ProofOfLifeDashboardSource.aspx?" + period + "&optionSelected=1").Html);
            // A period after their next proof must leave them out, even with option 0.
            Assert.DoesNotContain("Pens Alba", browser.Get("/Employees/ProofOfLifeDashboardSource.aspx?startDate=2027-07-01&endDate=2027-07-31&optionSelected=0").Html);
        }

        /// <summary>
        /// Month range in the ASPxDateEdit1/2 fields that the GIAF, Sendys, Artsoft and Eticadata
        /// pages read. For example, a first of February gives 1 March minus one day, which is the
        /// month's last day in leap and common years alike.
        /// </summary>
        private static Dictionary<string, string> Range(DateTime first)
        {
            return new Dictionary<string, string> { { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
        }

        /// <summary>The lines of the file a create button wrote (the page opens it in a new window), after its success alert.</summary>
        private static string[] CreatedFile(Browser browser, Page created)
        {
            // Checking the success alert first makes a failed create fail here rather than as a
            // missing URL.
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            // Follows the window.open URL through the browser's own host and session, as the
            // dynamic export fact does.
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            // Drops blank pieces from CRLF line ends and strips a leading byte order mark from
            // each line, so the patterns can anchor at "^".
            return file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimStart('\uFEFF')).ToArray();
        }

        /// <summary>The telework and temperature dashboards' data sources: the telework entries and the temperature readings
        /// (as the app and the devices store them) of two employees, each in the source's JSON, elevated ones marked red.</summary>
        [Fact]
        public void TeleworkAndTemperatureDashboardSources_GiveTheRecordsOfEachEmployee()
        {
            // Both modules are licensed, and both dashboard pages must answer 200 before their
            // sources are read.
            var browser = _site.Licensed("UsersLimit=50&ModuleTelework=true&ModuleTemperature=true");
            Assert.Equal(HttpStatusCode.OK, browser.Get("/Telework/DashTelework.aspx").Status);
            Assert.Equal(HttpStatusCode.OK, browser.Get("/Telework/DashTemperature.aspx").Status);
            var ids = AddEmployees(browser, "Teodora Casa Lopes", "Ulrico Febre");
            // Thirty minutes ago, unless that falls on the previous day, in which case midnight
            // today is used. For example, at 00:10 it is 00:00, so the asserted date is always
            // today's.
            var when = DateTime.Now.AddMinutes(-30).Date == DateTime.Today ? DateTime.Now.AddMinutes(-30) : DateTime.Today;
            // Each employee gets a telework entry, posted with minute precision by the helper,
            // which answers "ok".
            foreach (var id in ids) // a telework entry from the app (the tests' AppMovements helper)
                Assert.Equal("ok", browser.Get("/Tests/AppMovements.aspx?employee=" + id + "&date=" + when.ToString("yyyy-MM-ddTHH:mm") + "&type=entry&telework=true").Html.Trim());
            // One normal reading and one elevated reading, stored as devices store them.
            Assert.Equal("ok", browser.Get("/Tests/DeviceRecords.aspx?id=" + ids[0] + "&value=36.4").Html.Trim());
            Assert.Equal("ok", browser.Get("/Tests/DeviceRecords.aspx?id=" + ids[1] + "&value=38.1").Html.Trim());

            // Telework: the name shortened to first and last, the work entry (green), its date, hour and place (none given).
            var telework = browser.Get("/Telework/DashTeleworkSource.aspx").Html;
            // Name shortened from three parts to first and last, an entry marked green, the
            // entry's date and hour, and coordinates "0, 0" because no place was given.
            Assert.Matches("\"EmployeeClass\": \"green\", \"Name\": \"Teodora Lopes\", \"Schedule\": \"[^\"]*\", \"MovimentType\": \"[^\"]+\", \"ImageMovimentType\": \"[^\"]*\", \"MovimentDate\": \"" + when.ToString("yyyy-MM-dd") + "\", \"MovimentHour\": \"" + when.ToString("HH:mm") + "\", \"Device\": \"[^\"]*\", \"Coordinates\": \"0, 0\"", telework);
            Assert.Contains("\"Name\": \"Ulrico Febre\"", telework);

            // Temperature: each reading, 38.1 elevated (red), 36.4 not.
            var temperature = browser.Get("/Telework/DashTemperatureSource.aspx").Html;
            // The elevated reading must be red. "[.,]" accepts either decimal separator.
            Assert.Matches("\"EmployeeClass\": \"red\", \"Temperature\": \"38[.,]1\"", temperature);
            // The normal reading is green, with today's date and some hh:mm hour.
            Assert.Matches("\"EmployeeClass\": \"green\", \"Temperature\": \"36[.,]4\", \"ImageMovimentType\": \"[^\"]*\", \"MovimentDate\": \"" + when.ToString("yyyy-MM-dd") + "\", \"MovimentHour\": \"\\d\\d:\\d\\d\"", temperature);
        }

        /// <summary>The people-counting dashboard: for the chosen zones, each device's latest counts added up (entries, exits,
        /// people inside against the zone's capacity) and each report's change since the device's previous one.</summary>
        [Fact]
        public void DashboardCountPeople_RefusesNoZone_AndAddsUpTheLatestCountsOfTheZonesDevices()
        {
            // The people-counting page needs only the base licence.
            var browser = _site.Licensed("UsersLimit=50");
            // Seeds one zone with capacity 20. Each device lists its reports in order as
            // entries/exits separated by ":", so Door A reports 6/2 and then 10/4, and Door B
            // reports 5/1.
            Assert.Equal("ok", browser.Get("/Tests/CountPeople.aspx?zone=Main hall&capacity=20&devices=" + Uri.EscapeDataString("Door A:6/2:10/4,Door B:5/1")).Html.Trim());
            var page = browser.Get("/CountPeople/DashboardCountPeople.aspx");
            // Every zone value in the dropdown's list box, so the consult below covers all zones
            // on the site.
            var zones = Regex.Matches(Regex.Match(page.Html, "<select[^>]*ASPxDropDownEdit1\\$listBox\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value, "value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            // The list box posted with no values must be refused.
            Assert.Contains("Tem de escolher uma zona", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>(), "ASPxDropDownEdit1$listBox", new string[0])));

            var shown = browser.Submit(page, "ButtonImport", new Dictionary<string, string>(), "ASPxDropDownEdit1$listBox", zones);
            // The zone's capacity is shown as given.
            Assert.Matches("ASPxLabelLotationValue\">20<", shown.Html);
            // Only each device's latest report counts, so entries are 10 + 5 = 15 and exits are 4
            // + 1 = 5.
            Assert.Matches("ASPxLabelEntriesValue\">15<", shown.Html);
            Assert.Matches("ASPxLabelExitsValue\">5<", shown.Html);
            // People inside is 15 - 5 = 10, padded to six digits.
            Assert.Matches("ASPxLabelTotal\">000010<", shown.Html);
            // Door A's latest report: 4 more entries than its previous one (10 - 6), its previous one 6, Door B's 5.
            var grid = Grid(shown);
            // Rows read entries, exits, a zero column and the change. A device's first report has
            // no previous one, so its change equals its own entries: 6 for Door A and 5 for Door
            // B.
            Assert.Matches("<td[^>]*>10</td><td[^>]*>4</td><td[^>]*>0</td><td[^>]*>4</td>", grid);
            Assert.Matches("<td[^>]*>6</td><td[^>]*>2</td><td[^>]*>0</td><td[^>]*>6</td>", grid);
            Assert.Matches("<td[^>]*>5</td><td[^>]*>1</td><td[^>]*>0</td><td[^>]*>5</td>", grid);
        }

        /// <summary>Sector movements: the employees chosen for a task of a sector get the task's movement in that sector, listed
        /// back by the sector movements page; no sector refused.</summary>
        [Fact]
        public void SectorMovements_RefuseNoSector_AddTheChosenEmployeesToASectorsTask_AndListThem()
        {
            // The task management module licence opens the sector and sector movement pages.
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // The sectors helper must answer "ok" before the fact adds its own sector.
            Assert.Equal("ok", browser.Get("/Tests/AllSectors.aspx").Html.Trim());
            browser.Get("/TaskManagement/Sectors.aspx");
            // A sector saved with only a name. Its id is then read from the task page's sector
            // list.
            browser.Submit(browser.Get("/TaskManagement/SectorsDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Assembly" } });
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Set" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            // The sector's id is the value of the check box whose label is the sector's name.
            var sector = Regex.Match(task.Html, "value=\"([0-9a-f-]{36})\"[^>]*/>\\s*(?:<label[^>]*>)?Assembly<").Groups[1].Value;
            // The task is saved with that sector checked, which links the task to the sector.
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Gluing" }, { "ASPxTextBoxCode", "71" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Set") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            }, "ASPxCheckBoxListSectors", new[] { sector });
            var ids = AddEmployees(browser, "Xavier Setor", "Yara Setor");
            // A fresh sign-in, so the pages below load the new sector, task and employees.
            browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");

            var add = browser.Get("/TaskManagement/SectorsAddMovements.aspx");
            // Save with nothing chosen must ask for a sector.
            Assert.Contains("Tem de escolher um sector!", EmployeesTimeTests.Alerts(browser.Submit(add, "ASPxButtonSave", new Dictionary<string, string>())));
            // Choosing the sector loads its tasks and the employees the user may add.
            var chosen = browser.Submit(add, "ASPxButtonSave", new Dictionary<string, string> { { "ASPxComboBoxSector", sector } });
            // With the sector chosen but no task, the page asks for a task and comes back with the
            // sector's task list filled.
            Assert.Contains("Tem de escolher uma tarefa!", EmployeesTimeTests.Alerts(chosen));
            // Posted from that reloaded page, so the task option value is read from its list. Both
            // employees are checked.
            var saved = browser.Submit(chosen, "ASPxButtonSave", new Dictionary<string, string> { { "ASPxComboBoxSector", sector }, { "ASPxComboBoxTasks", Option(chosen, "ASPxComboBoxTasks", "Gluing") } }, Tree + "$sel", ids);
            Assert.Contains("Movimentos adicionados com sucesso!", EmployeesTimeTests.Alerts(saved));

            var list = browser.Get("/TaskManagement/TaskManagementSectorsMovements.aspx");
            // A consult with no sector in the list box must ask for one.
            Assert.Contains("Please select a sector", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(list, "ASPxButtonConsult", new Dictionary<string, string>(), "ASPxDropDownEdit1$listBox", new string[0]))));
            var grid = Grid(browser.Submit(list, "ASPxButtonConsult", new Dictionary<string, string>(), "ASPxDropDownEdit1$listBox", new[] { sector }));
            // Each employee's row reads task, sector, an empty cell and then the employee's name.
            Assert.Matches(">Gluing</td><td[^>]*>Assembly</td><td[^>]*></td><td[^>]*>Xavier Setor</td>", grid);
            Assert.Matches(">Gluing</td><td[^>]*>Assembly</td><td[^>]*></td><td[^>]*>Yara Setor</td>", grid);
        }

        /// <summary>The page's HTML from its grid to the scripts after it (the employee tree above it and the tree's client
        /// values in the scripts name every employee).</summary>
        private static string Grid(Page page)
        {
            // Starts at the grid's id. If the grid is absent, IndexOf gives -1 and Math.Max keeps
            // the whole page.
            var grid = page.Html.Substring(Math.Max(0, page.Html.IndexOf("ASPxGridView1\" class", StringComparison.Ordinal)));
            // Ends before the first "<script" after the grid, or at the end of the text if there
            // is none.
            return grid.Substring(0, grid.IndexOf("<script", StringComparison.Ordinal) is var end && end >= 0 ? end : grid.Length);
        }

        /// <summary>The value of the SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string text)
        {
            // Matches a radio or check box of the tree, with any prefix before the tree path,
            // whose label text follows its input. If no node has that text, the empty value comes
            // back.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(Tree) + "\\$(?:focus|sel)\" value=\"([^\"]*)\" />" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        private static string Option(Page page, string id, string text)
        {
            // The id is matched as the end of a select's id, so the page's prefixes before it do
            // not matter. Singleline lets the option list span several lines.
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // Whitespace around the shown text is ignored. An absent option gives an empty value.
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }

        /// <summary>
        /// Adds all names in one request, as a comma-joined, escaped list.
        /// </summary>
        private static string[] AddEmployees(Browser browser, params string[] names)
        {
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
            // The answer's non-empty lines; the callers index them in the same order as the names
            // passed.
            return added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
