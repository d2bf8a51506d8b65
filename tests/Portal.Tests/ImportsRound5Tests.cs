using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.ImportsRound4Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The import/export pages over HTTP through stubs/PortalHost, signed in as the administrator behind the
    /// licence and behind the export module (the tests' helper pages): the remaining imports that start from an uploaded file.
    /// </summary>
    public class ImportsRound5Tests : IClassFixture<PortalSite>
    {
        private const string Grants = "UsersLimit=50&ModuleExportation=true";
        private readonly PortalSite _site;

        public ImportsRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Talentia: a person whose company relationship has no inactivation date is still employed: imported active.</summary>
        [Fact]
        public void TalentiaImport_APersonWithoutAnInactivationDate_IsImportedActive()
        {
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/talentia/";
            using (var client = new HttpClient())
                Assert.True(client.PutAsync(hr + "_staff", new StringContent("[{\"PERSON_ID\":81,\"NumeroDeFuncionario\":\"9881\",\"NomeDeColaborador\":\"Vera Aberta\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2019-02-01T00:00:00\"}]}]")).Result.IsSuccessStatusCode);
            var browser = _site.Licensed(Grants);
            var consulted = browser.Submit(browser.Get("/ImportExport/TalentiaApiImportEmployees.aspx"), "ButtonImport", new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" } });
            Assert.Contains("Synchronized 1 Employees!", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>())));
            Assert.Contains("Vera Aberta", browser.Submit(browser.Get("/Employees/EmployeeList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>()).Html);
        }

        /// <summary>uMan: a consult the server fails is told in an alert; an employee id that is no number is passed over and
        /// the others are imported.</summary>
        [Fact]
        public void UManImport_TellsAFailedConsult_AndPassesOverAnIdThatIsNoNumber()
        {
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/uman/";
            using (var client = new HttpClient())
                Assert.True(client.PutAsync(hr + "_staff", new StringContent("[{\"companyToken\":\"0009\",\"employeeId\":\"X-1\",\"name\":\"Xavier Letra\",\"admissionDate\":\"2020-01-06T00:00:00\"},"
                    + "{\"companyToken\":\"0009\",\"employeeId\":\"9111\",\"name\":\"Rosa Numero\",\"admissionDate\":\"2020-01-06T00:00:00\"}]")).Result.IsSuccessStatusCode);
            var browser = _site.Licensed(Grants);
            var page = browser.Get("/ImportExport/uManWSImportEmployees.aspx");
            var login = new Dictionary<string, string> { { "ASPxTextBoxWS", hr + "missing/" }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" } };
            Assert.Contains("An error occurred communicating with the server please check your connection and try again.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", login)));
            login["ASPxTextBoxWS"] = hr;
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(browser.Submit(page, "ButtonImport", login), "ButtonCreate", new Dictionary<string, string>())));
            Assert.Contains("Rosa Numero", browser.Submit(browser.Get("/Employees/EmployeeList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>()).Html);
        }

        /// <summary>Scales from Excel: an import before any file is refused; a sheet whose first row marks day 1, then an
        /// employee number and a schedule abbreviation a day, gives each employee a plan of his own ("number - name") holding
        /// this month's schedules, shown by the monthly plans page.</summary>
        [Fact]
        public void ScalesExcel_RefusesAnImportWithoutAFile_AndGivesEachEmployeeAPlanOfHisDays()
        {
            var browser = _site.Licensed(Grants);
            AddSchedule(browser, "Excel Early", "XA", "07:00", "15:00");
            AddSchedule(browser, "Excel Late", "XB", "15:00", "23:00");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Ana Escala", "Bia Escala");
            var numbers = ids.Select(id => Number(browser, id)).ToArray();

            var page = browser.Get("/ImportExport/IntegrationScalesExcel.aspx");
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));

            var days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
            var marker = new object[] { "Numero" }.Concat(Enumerable.Range(1, 31).Cast<object>()).ToArray();
            var first = new object[] { int.Parse(numbers[0]) }.Concat(Enumerable.Range(1, 31).Select(d => (object)(d % 2 == 1 ? "XA" : "XB"))).ToArray();
            var second = new object[] { int.Parse(numbers[1]) }.Concat(Enumerable.Range(1, 31).Select(d => (object)"XB")).ToArray();
            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "scales.xlsx", Workbook(marker, first, second));
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>())));

            var plan = PlanDays(numbers[0] + " - Ana Escala");
            Assert.Equal(Enumerable.Range(1, days).Select(d => d % 2 == 1 ? "Excel Early" : "Excel Late"), plan);
            Assert.Equal(Enumerable.Repeat("Excel Late", days), PlanDays(numbers[1] + " - Bia Escala"));
        }

        /// <summary>TSR: each import before its consult is refused; the daily plans' XML becomes schedules (one with a break,
        /// one across midnight), listed by the schedules page; the work plans' XML puts those schedules on the days it names
        /// in each employee's monthly plan, the other days taking the default schedule; an employee with no plan gets a plan
        /// of his own, named by his number.</summary>
        [Fact]
        public void Tsr_RefusesImportsBeforeAConsult_AndImportsDailyAndWorkPlans()
        {
            var browser = _site.Licensed(Grants);
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Tsr One"), EmployeesTimeTests.AddEmployees(browser, "Tsr Two")[0] };
            var numbers = ids.Select(id => Number(browser, id)).ToArray();

            var page = browser.Get("/ImportExport/TSRImport.aspx");
            Assert.Contains("There are no plans to import diaries please view the first.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButton1", new Dictionary<string, string>())));
            Assert.Contains("There are no plans to import work please view the first.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButton2", new Dictionary<string, string>())));

            Func<string, string> time = t => "1899-12-30T" + t + ":00";
            Func<string, string, string, string, string, string> daily = (name, h1, h2, h3, h4) =>
                "<Chorários>\n<CódigoSectTurno>" + name + "</CódigoSectTurno>\n<Expr1>" + time(h1) + "</Expr1>\n<Expr2>" + time(h2) +
                "</Expr2>\n<Expr3>" + time(h3) + "</Expr3>\n<Expr4>" + time(h4) + "</Expr4>\n</Chorários>\n";
            var dailyXml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<dataroot>\n" + daily("Tsr Manha", "09:00", "13:00", "14:00", "18:00") +
                daily("Tsr Noite", "22:00", "06:00", "00:00", "00:00") + "</dataroot>\n";
            var consulted = Upload(browser, page, "ASPxButtonConsult1", "ASPxUploadControl1", "horarios.xml", dailyXml);
            Assert.Contains("Data added successfully", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ASPxButton1", new Dictionary<string, string>())));
            var manha = ScheduleDetails("Tsr Manha");
            Assert.Equal(new[] { "09:00", "18:00", "08:00" }, Hours(manha));
            Assert.Contains(">30/12/1899 13:00:00</td>", Breaks(manha)); // the break from the second time to the third
            Assert.Contains(">30/12/1899 14:00:00</td>", Breaks(manha));
            var noite = ScheduleDetails("Tsr Noite");
            Assert.Equal(new[] { "22:00", "06:00", "08:00" }, Hours(noite));
            Assert.Contains(">No data</td>", Breaks(noite));

            var now = DateTime.Now;
            Func<int, string, string, string> work = (day, number, schedule) =>
                "<Consulta2>\n<Ano>" + now.Year + "</Ano>\n<Mês>" + now.Month + "</Mês>\n<Dia>" + day + "</Dia>\n<DiaSemana>1</DiaSemana>\n<CódigoFunc>" + number +
                "</CódigoFunc>\n<CódigoSectTurno>" + schedule + "</CódigoSectTurno>\n<Expr1>" + time("09:00") + "</Expr1>\n<Expr2>" + time("18:00") +
                "</Expr2>\n<Expr3>" + time("00:00") + "</Expr3>\n<Expr4>" + time("00:00") + "</Expr4>\n</Consulta2>\n";
            var workXml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<dataroot>\n" + work(1, numbers[0], "Tsr Manha") + work(2, numbers[0], "Tsr Noite") +
                work(1, numbers[1], "Tsr Noite") + "</dataroot>\n";
            consulted = Upload(browser, browser.Get("/ImportExport/TSRImport.aspx"), "ASPxButtonConsult", "UploadControl", "planos.xml", workXml);
            Assert.Contains("Data added successfully", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ASPxButton2", new Dictionary<string, string>())));

            var one = PlanDays("Plan Tsr One");
            Assert.Equal(new[] { "Tsr Manha", "Tsr Noite" }, one.Take(2));
            Assert.All(one.Skip(2), d => Assert.Equal(one[2], d));
            Assert.NotEqual("Day Tsr One", one[2]);
            var two = PlanDays(numbers[1]);
            Assert.Equal("Tsr Noite", two[0]);
            Assert.Equal(one[2], two[1]);
        }

        /// <summary>Sendys: an import with nothing consulted is refused; fixed-width lines (company 4, year 4, number 9, name 60,
        /// department 8, sub-department 8, admission, dismissal, ...) become employees, each in a sub-department of its own
        /// department, shown in the tree.</summary>
        [Fact]
        public void SendysImport_RefusesAnEmptyImport_AndAddsAnEmployeePerLine()
        {
            var browser = _site.Licensed(Grants);
            var page = browser.Get("/ImportExport/SendysImport.aspx");
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));

            Func<int, string, string, string> line = (number, name, sub) => "0001" + "2024" + number.ToString().PadRight(9) + name.PadRight(60) + "71".PadRight(8) + sub.PadRight(8) +
                "2024-01-15" + new string(' ', 10) + "01" + "2024-01-15 10:00:00" + "admin";
            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "sendys.txt", line(8961, "Carlos Sendys", "3") + "\r\n" + line(8962, "Diana Sendys", "4") + "\r\n");
            Assert.Contains("Date added 2 Employees saved successfully.", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>())));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Carlos Sendys<", tree);
            Assert.Contains(">Diana Sendys<", tree);
            Assert.Contains(">Departamento 71; Sub-departamento 3<", tree);
            Assert.Contains(">Departamento 71; Sub-departamento 4<", tree);
        }

        /// <summary>Employees from Excel (LC): an import before any file is refused; a sheet of number and name in its second
        /// and third columns (a header row, then two employees) uploaded, consulted, its rows ticked and imported with "add
        /// employees" becomes two employees in the tree.</summary>
        [Fact]
        public void ExcelLc_RefusesAnImportWithoutAFile_AndAddsTheTickedRowsAsEmployees()
        {
            var browser = _site.Licensed(Grants);
            var page = browser.Get("/ImportExport/IntegrationExcelLC.aspx");
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));

            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "lc.xlsx", Workbook(
                new object[] { "Empresa", "Numero", "Nome", "Sexo", "Estado", "Departamento" },
                new object[] { "LC", 8971, "Elisa Lc", "F", "S", "" },
                new object[] { "LC", 8972, "Fabio Lc", "M", "C", "" }));
            var keys = Regex.Matches(consulted.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(3, keys.Count); // the header row too, skipped by the import (no number)
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport",
                new Dictionary<string, string> { { "ASPxCheckBoxAddEmployee", "on" } }, "ASPxGridView1$sel", keys)));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Elisa Lc<", tree);
            Assert.Contains(">Fabio Lc<", tree);
        }

        /// <summary>Employees from Excel (LC): a sheet of five columns (no department column) keeps the imported employee
        /// in the default department, so he is in the tree; the row's key the page adds after the sheet's columns is no
        /// department.</summary>
        [Fact]
        public void ExcelLc_SheetWithoutADepartmentColumn_KeepsTheDefaultDepartment()
        {
            var browser = _site.Licensed(Grants);
            var consulted = Upload(browser, browser.Get("/ImportExport/IntegrationExcelLC.aspx"), "ASPxButtonConsult", "UploadControl", "lc5.xlsx", Workbook(
                new object[] { "Empresa", "Numero", "Nome", "Sexo", "Estado" }, new object[] { "LC", 8975, "Gil Lc", "M", "S" }));
            var keys = Regex.Matches(consulted.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport",
                new Dictionary<string, string> { { "ASPxCheckBoxAddEmployee", "on" } }, "ASPxGridView1$sel", keys)));
            Assert.Contains(">Gil Lc<", browser.Get("/Employees/ExpenseDetails.aspx").Html);
        }

        /// <summary>SAP plans, each import refusing a file of no lines: schedule lines (code, name, hours, lunch break) become
        /// schedules; scale lines (a plan's code and a schedule code per weekday) become monthly plans with those schedules on
        /// each weekday, shown by the plans page; employee-scale lines (HR number, begin, end, plan code) give the SAP
        /// employees their plan for this month, and employee-department lines (HR number, department code) their department,
        /// both shown by the employee's page.</summary>
        [Fact]
        public void SapPlans_RefuseFilesWithoutLines_AndImportSchedulesScalesAndEmployees()
        {
            var browser = _site.Licensed(Grants);
            Assert.Contains("There are no sync schedules use the update button.", LoadEmpty(browser, "SAPImportSchedules"));
            Func<string, string, string, string, string> schedule = (code, name, entry, exit) =>
                code + name.PadRight(15) + "20240101" + "20991231" + "8.00".PadRight(10) + entry + exit + "L001" + "130000" + "140000" + "1.00".PadRight(10);
            Assert.Contains("Synchronized 2!", Load(browser, "SAPImportSchedules", schedule("S951", "Sap Morning", "090000", "180000") + "\r\n" + schedule("S952", "Sap Weekend", "100000", "160000") + "\r\n"));

            Assert.Contains("There are no sync schedules use the update button.", LoadEmpty(browser, "SAPImportScales"));
            Func<string, string, string, string> scale = (code, weekday, name) => code + "001" + string.Concat(Enumerable.Repeat(weekday, 5)) + "S952S952" + name.PadRight(20);
            var months = (10 + 1) * 12; // this year and the next ten, a month record each
            Assert.Contains("Synchronized " + 2 * months + "!", Load(browser, "SAPImportScales", scale("P9510001", "S951", "Sap Plan One") + "\r\n" + scale("P9510002", "S952", "Sap Plan Two") + "\r\n"));
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var expected = Enumerable.Range(0, DateTime.DaysInMonth(first.Year, first.Month)).Select(d => first.AddDays(d).DayOfWeek)
                .Select(d => d == DayOfWeek.Saturday || d == DayOfWeek.Sunday ? "Sap Weekend" : "Sap Morning").ToList();
            Assert.Equal(expected, PlanDays("Sap Plan One"));
            Assert.Equal(Enumerable.Repeat("Sap Weekend", expected.Count), PlanDays("Sap Plan Two"));
            var morning = ScheduleDetails("Sap Morning");
            Assert.Equal(new[] { "09:00", "18:00", "08:00" }, Hours(morning));
            Assert.Contains(">01/01/2001 13:00:00</td>", Breaks(morning)); // the lunch break, an hour long
            Assert.Contains(">01/01/2001 14:00:00</td>", Breaks(morning));
            Assert.Contains(">01/01/2001 01:00:00</td>", Breaks(morning));

            // Two SAP employees and two SAP departments (the pages ImportsRound4Tests drives).
            Func<string, string, string> employee = (number, name) => number + name.PadRight(80) + new string(' ', 172);
            var loaded = Upload(browser, browser.Get("/ImportExport/SAPImportEmployees.aspx"), "ButtonUploadDocument", "FileUploadDocument", "employees.txt",
                employee("00009501", "Gil Sapplan") + "\r\n" + employee("00009502", "Hugo Sapplan") + "\r\n");
            Assert.Contains("Synchronized 2 ", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(loaded, "ButtonImport", new Dictionary<string, string>()))));
            Assert.Contains("Synchronized 2!", Load(browser, "SAPImportDepartments", "SAP951  00000000Sap Plant One       \r\nSAP952  00000000Sap Plant Two       \r\n"));

            Assert.Contains("There are no employee scales to synchronize use the refresh button.", LoadEmpty(browser, "SAPImportEmployeesScales"));
            var last = first.AddMonths(1).AddDays(-1);
            Assert.Contains("Synchronized 2!", Load(browser, "SAPImportEmployeesScales",
                "00009501" + first.ToString("yyyyMMdd") + last.ToString("yyyyMMdd") + "P9510001\r\n00009502" + first.ToString("yyyyMMdd") + last.ToString("yyyyMMdd") + "P9510002\r\n"));
            Assert.Contains("There are no sync departments use the update button.", LoadEmpty(browser, "SAPImportEmployeesDepartments"));
            Assert.Contains("Synchronized 2!", Load(browser, "SAPImportEmployeesDepartments", "00009501SAP951  \r\n00009502SAP952  \r\n"));

            browser = _site.Licensed(Grants); // the session keeps its plan, department and employee lists
            var plans = browser.Get("/Schedules/Default.aspx");
            var tree = browser.Get("/Employees/ExpenseDetails.aspx").Html;
            foreach (var (name, plan, department) in new[] { ("Gil Sapplan", "Sap Plan One", "Sap Plant One"), ("Hugo Sapplan", "Sap Plan Two", "Sap Plant Two") })
            {
                var id = Regex.Match(tree, "value=\"([^\"]*)\" />" + name + "<").Groups[1].Value;
                Assert.NotEqual("", id);
                var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id).Html;
                var profiles = Regex.Match(details, "id=\"[^\"]*ASPxGridViewEmployeeProfile\".*?</table>", RegexOptions.Singleline).Value;
                var planId = Option(plans, "ASPxComboBoxEditProfile", plan);
                Assert.NotEqual("", planId);
                Assert.Matches(first.ToString("dd/MM/yyyy") + "[^<]*</td>.*>" + plan + "<", Regex.Replace(profiles, "\\s+", " ")); // from the first of the month, that plan
                Assert.Contains("value=\"" + department + "\" name=\"ctl00$MainContent$SelectionTree$ddNodes\"", details); // the employee's department
            }
        }

        /// <summary>WBS project: an import before any file is refused, and so is a workbook without the "WBS Number" header;
        /// a workbook of a project (1) and its two items (1.1, 1.2) becomes a cost centre and two tasks in it, listed by the
        /// tasks list.</summary>
        [Fact]
        public void WbsProject_RefusesAnImportWithoutAFile_AndImportsTheProjectsItemsAsTasks()
        {
            var browser = _site.Licensed(Grants + "&ModuleTaskManagement=true");
            var page = browser.Get("/ImportExport/WbsProjectImport.aspx");
            Assert.Contains("Selecione primeiro um ficheiro Excel (.xlsx).", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));
            var none = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "none.xlsx", Workbook(new object[] { "Number", "Title" }, new object[] { "1", "Nothing" }));
            Assert.Contains("Não foram encontradas linhas WBS válidas (cabeçalho «WBS Number» em falta ou ficheiro vazio).", EmployeesTimeTests.Alerts(none));

            var consulted = Upload(browser, browser.Get("/ImportExport/WbsProjectImport.aspx"), "ASPxButtonConsult", "UploadControl", "wbs.xlsx", Workbook(
                new object[] { "WBS Number", "Task name / Title" },
                new object[] { "1", "Project Wbs" },
                new object[] { "1.1", "Design Wbs" },
                new object[] { "1.2", "Build Wbs" }));
            Assert.Contains("Design Wbs", consulted.Html);
            Assert.Contains("Importação concluída. CC criados: 1, CC atualizados: 0, Tarefas criadas: 2, Tarefas atualizadas: 0.",
                EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>())));
            var list = browser.Get("/TaskManagement/TaskManagementList.aspx").Html;
            Assert.Contains(">1.1 - Design Wbs<", list);
            Assert.Contains(">1.2 - Build Wbs<", list);
        }

        /// <summary>An SAP page's Load with this file, then Import: the alerts.</summary>
        private static string Load(Browser browser, string page, string content)
        {
            var loaded = Upload(browser, browser.Get("/ImportExport/" + page + ".aspx"), "ButtonUploadDocument", "FileUploadDocument", page + ".txt", content);
            return string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(loaded, "ButtonImport", new Dictionary<string, string>())));
        }

        private static string LoadEmpty(Browser browser, string page) => Load(browser, page, "\r\n");

        /// <summary>A schedule with this abbreviation saved through the schedule page.</summary>
        private static void AddSchedule(Browser browser, string name, string abbreviation, string entry, string exit)
        {
            Assert.Contains("Daily plan successfully added", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Schedules/ScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", name }, { "ASPxTextBoxAbrev", abbreviation }, { "ASPxTimeEditEntryHour", entry }, { "ASPxTimeEditExitHour", exit },
                { "ASPxTimeEditWorkHours", "08:00" }, { "ASPxCheckBoxAtive", "on" }, { "ASPxCheckBoxAvailableToAll", "on" }
            })));
        }

        /// <summary>The schedule page of the schedule of this name (its id from the plans page's list of schedules), on a new
        /// sign-in (the session keeps the schedule list it read).</summary>
        private Page ScheduleDetails(string name)
        {
            var browser = _site.Licensed(Grants);
            var id = Option(browser.Get("/Schedules/Default.aspx"), "ASPxComboBoxEditScheduleMain", name);
            Assert.NotEqual("", id);
            return browser.Get("/Schedules/ScheduleDetails.aspx?idSchedule=" + id);
        }

        /// <summary>The entry, exit and work hours a schedule page shows.</summary>
        private static string[] Hours(Page page) =>
            new[] { "ASPxTimeEditEntryHour", "ASPxTimeEditExitHour", "ASPxTimeEditWorkHours" }.Select(id => page.Fields()[page.NameOf(id)]).ToArray();

        /// <summary>The rows of a schedule page's breaks grid.</summary>
        private static string Breaks(Page page) =>
            Regex.Match(page.Html, "id=\"[^\"]*ASPxGridView1\".*?</table>", RegexOptions.Singleline).Value;

        /// <summary>The employee's number, as his page shows it.</summary>
        private static string Number(Browser browser, string id)
        {
            var page = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id);
            return page.Fields()[page.NameOf("ASPxSpinEditNumber")];
        }

        /// <summary>The schedule of each day of this month in the monthly plan of this name, as the plans page shows it
        /// (a new sign-in: the session keeps the plan and schedule lists it read).</summary>
        private List<string> PlanDays(string planName)
        {
            var browser = _site.Licensed(Grants);
            var plan = Option(browser.Get("/Schedules/Default.aspx"), "ASPxComboBoxEditProfile", planName);
            Assert.NotEqual("", plan);
            var month = browser.Get("/Schedules/Default.aspx?idMonthScale=" + plan).Html;
            return Regex.Matches(month, "<select([^>]*id=\"[^\"]*ASPxComboBox(?:Monday|Tuesday|Wednesday|Thursday|Friday|Saturday|Sunday)\\d\"[^>]*)>(.*?)</select>", RegexOptions.Singleline)
                .Cast<Match>().Where(m => !m.Groups[1].Value.Contains("disabled"))
                .Select(m => WebUtility.HtmlDecode(Regex.Match(m.Groups[2].Value, "<option[^>]*selected=\"selected\"[^>]*>([^<]*)</option>").Groups[1].Value.Trim())).ToList();
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        private static string Option(Page page, string id, string text)
        {
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }
    }
}
