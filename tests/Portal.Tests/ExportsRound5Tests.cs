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
    /// licence and behind the export module (the tests' helper pages): a period and two employees chosen, the file
    /// downloaded with the rows the code computes for them; one test per distinct file writer, grouped by the data they export.
    /// </summary>
    public class ExportsRound5Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public ExportsRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>The absence exports over one absence day of each chosen employee, one writer each: AIRC (number padded
        /// to 6, the code to 3, the day twice as yyyyMMdd), 2Soft (F, the number right-aligned in 10, ddMMyyyy, the code, the
        /// hours right-aligned in 6, 1, the meal flag, 000), SAGE Pastel ("number,code,,,hours,,,N"), SAGE RH (fixed width:
        /// number, dd.MM.yyyy, code, hours, 1.00), Artsoft2 (tab-separated: dates, abbreviation, code, scheduled hours, one
        /// day), WinGSL (company, number, yyyyMM, F, code, hours per reason) and TOConline (the uploaded template's first
        /// sheet with a row per absence); an empty table, no employee or no template refused as each page refuses it.</summary>
        [Fact]
        public void AbsenceExports_RefuseAnEmptyTable_AndWriteEachAbsenceOfTheChosenEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Strike Day" }, { "ASPxTextBoxabbreviation", "STR" }, { "ASPxTextBoxCode", "STR" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Telma Greve"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Ulisses Greve") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var day = first.AddDays(8);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Strike Day") }
            }, Tree + "$sel", ids)));
            var month = Range(first, first.AddMonths(1).AddDays(-1));
            month["ASPxRadioButtonList1"] = "2"; // absences

            var airc = browser.Get("/ImportExport/AIRC.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(airc, "ButtonCreate", new Dictionary<string, string>())));
            var aircLines = CreatedFile(browser, browser.Submit(browser.Submit(airc, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, aircLines.Length);
            Assert.All(aircLines, l => Assert.Matches("^00\\d{4}STR" + day.ToString("yyyyMMdd") + day.ToString("yyyyMMdd") + "$", l));

            var soft = browser.Get("/ImportExport/Integration2Soft.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(soft, "ButtonCreate", new Dictionary<string, string>())));
            var softLines = CreatedFile(browser, browser.Submit(browser.Submit(soft, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, softLines.Length);
            Assert.All(softLines, l => Assert.Matches("^F {6,9}\\d{1,4}" + day.ToString("ddMMyyyy") + "STR  8\\.0011000$", l)); // 8 h: the meal flag 1
            // SAGE Pastel and SAGE RH: no employee refused first.
            foreach (var name in new[] { "SAGEPastel", "SAGERH" })
            {
                var sage = browser.Get("/ImportExport/" + name + ".aspx");
                Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(sage, "ButtonImport", month)));
                Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sage, "ButtonCreate", new Dictionary<string, string>())));
                var sageLines = CreatedFile(browser, browser.Submit(browser.Submit(sage, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
                Assert.Equal(2, sageLines.Length);
                Assert.All(sageLines, l => Assert.Matches(name == "SAGEPastel" ? "^\\d+,STR,,,8\\.00,,,N$"
                    : "^ {6,9}\\d{1,4}" + day.ToString("dd.MM.yyyy") + " {7}STR {10}8\\.00 {10}1\\.00$", l));
            }

            var artsoft = browser.Get("/ImportExport/Artsoft2.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(artsoft, "ButtonCreate", new Dictionary<string, string>())));
            var artLines = CreatedFile(browser, browser.Submit(browser.Submit(artsoft, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, artLines.Length);
            var ymd = day.ToString("yyyyMMdd");
            Assert.All(artLines, l => Assert.Matches("^\\d+\t" + ymd + "\t" + ymd + "\tSTR\tSTR\t09:00\t18:00\t1\t100\t100\t1\tFaltas\tStrike Day\t1\\.00 dias$", l)); // the whole scheduled day

            var wingsl = browser.Get("/ImportExport/WinGSL.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(wingsl, "ButtonCreate", new Dictionary<string, string>())));
            var gslLines = CreatedFile(browser, browser.Submit(browser.Submit(wingsl, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, gslLines.Length); // no day recalculated here, so no extra hours line
            Assert.All(gslLines, l => Assert.Matches("^ {4}\\d{4}" + day.ToString("yyyyMM") + "FSTR008\\.0000000000$", l)); // no company name: 4 blanks

            // TOConline: the payroll's template workbook uploaded (its items, employees, years and months sheets list what
            // the first sheet's rows may name); the import makes a reason of each item in hours or days it lacks; the
            // export fills the first sheet from row 5 with a row per absence of the chosen employees.
            var numbers = aircLines.Select(l => int.Parse(l.Substring(0, 6)).ToString()).ToArray();
            var months = new[] { "janeiro", "fevereiro", "março", "abril", "maio", "junho", "julho", "agosto", "setembro", "outubro", "novembro", "dezembro" };
            var template = ImportsRound4Tests.Workbook(
                ("Importar", new[] { new object[] { "TOConline" }, new object[] { "" }, new object[] { "" }, new object[] { "Colaborador", "Item", "Valor", "Unidade", "Ano", "Mês", "Ano ref.", "Mês ref." } }),
                ("items", new[] { new object[] { "STR - Strike Day", "h" }, new object[] { "PAY - Payroll Leave", "d" } }),
                ("employees", numbers.Select(n => new object[] { n + " - Colaborador " + n }).ToArray()),
                ("years", new[] { new object[] { (DateTime.Now.Year - 1).ToString() }, new object[] { DateTime.Now.Year.ToString() } }),
                ("months", months.Select(m => new object[] { m }).ToArray()));
            var toc = browser.Get("/ImportExport/IntegrationTOConlineExport.aspx");
            Assert.Contains("Please select the destination file.", EmployeesTimeTests.Alerts(browser.Submit(toc, "ASPxButtonExport", new Dictionary<string, string>())));
            toc = ImportsRound4Tests.Upload(browser, toc, "ASPxButtonHideConsult", "UploadControl", "toconline.xlsx", template);
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(toc, "ButtonImport", new Dictionary<string, string>())));
            Assert.NotEqual("", Option(browser.Get("/AbsencesVacations/FormNewAbsences.aspx"), "ASPxComboBoxMotivo", "Payroll Leave"));
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(toc, "ASPxButtonConsult", month)));
            var exported = browser.Submit(browser.Submit(toc, "ASPxButtonConsult", month, Tree + "$sel", ids), "ASPxButtonExport", new Dictionary<string, string>());
            var sheet = XlsxRows(browser, exported);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, sheet.Keys.OrderBy(r => r)); // the template's rows kept, then a row per absence
            var now = DateTime.Now.Year + "|" + months[DateTime.Now.Month - 1];
            Assert.Equal(numbers.Select(n => n + " - Colaborador " + n + "|STR - Strike Day|8|h|" + now + "|" + day.Year + "|" + months[day.Month - 1]).OrderBy(r => r),
                new[] { 5, 6 }.Select(r => string.Join("|", sheet[r])).OrderBy(r => r));
        }

        /// <summary>The day exports over recalculated days: two employees on a 09:00-18:00 plan clock 08:00-19:30 and
        /// 07:30-18:45. Gerhup presences writes an xlsx row for each stretch outside the schedule; WinGSL a line of each
        /// employee's approved extra hours; SAP's extra hours export writes nothing while the day is open and a line per
        /// extra hours record (date, type code, quantity) once the month is validated; an empty table refused.</summary>
        [Fact]
        public void DayExports_RefuseAnEmptyTable_AndWriteTheChosenEmployeesTimeOutsideTheSchedule()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Vasco Fora"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Xana Fora") };
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(1);
            foreach (var (id, entry, exit) in new[] { (ids[0], "08:00", "19:30"), (ids[1], "07:30", "18:45") })
            {
                AddMovement(browser, id, day, entry);
                AddMovement(browser, id, day, exit, ExitWork);
            }
            var period = Range(day, day);
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, Tree + "$sel", ids);

            var gerhup = browser.Get("/ImportExport/GerhupPresences.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(gerhup, "ButtonCreate", new Dictionary<string, string>())));
            var created = browser.Submit(browser.Submit(gerhup, "ButtonImport", period, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string> { { "ASPxCheckBoxDiscount", "on" } });
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var rows = XlsxRows(browser, created);
            Assert.Equal(new[] { "Sit.Prof", "Início", "Real", "GeRHuP", "Hora de ausência", "Inicio", "Fim", "Tipo compensação", "Fundamento", "Nome", "Justificação" }, rows[1]);
            var date = day.ToString("dd.MM.yyyy");
            Assert.Equal(new[] { ("08:00", "09:00", "Vasco Fora"), ("18:00", "19:30", "Vasco Fora"), ("07:30", "09:00", "Xana Fora"), ("18:00", "18:45", "Xana Fora") },
                rows.Where(r => r.Key > 1).OrderBy(r => r.Key).Select(r => { Assert.Equal(new[] { "", date, date, "0000", "" }, r.Value.Take(5)); return (r.Value[5], r.Value[6], r.Value[9]); }));

            // WinGSL: a line per employee with the month's approved extra hours summed (H, "HE ").
            var wingsl = browser.Get("/ImportExport/WinGSL.aspx");
            var gslLines = CreatedFile(browser, browser.Submit(browser.Submit(wingsl, "ButtonImport", period, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            var yyyyMM = day.ToString("yyyyMM");
            Assert.All(gslLines, l => Assert.Matches("^ {4}\\d{4}" + yyyyMM + "HHE 00\\d\\.\\d\\d00000000$", l)); // no company name: 4 blanks
            Assert.Equal(new[] { "003.25", "003.50" }, gslLines.Select(l => l.Substring(18, 6)).OrderBy(h => h)); // 11:30 and 11:15 present on an 8 h day

            // SAP extra hours: only a closed day's extra hours of a type with a code go out. The default type gets a code
            // and a factor (the extra hours types page), the month is validated (the movements page closes its days).
            var types = browser.Get("/Configurations/TypeExtraHourDetails.aspx");
            var index = Regex.Match(types.Html, "EDIT\\|(\\d+)&#39;\\); return false;\">Edit</a>(?:(?!</tr>).)*?<td>Default</td>").Groups[1].Value;
            var editing = browser.PostBack(types, "ASPxGridView1", "EDIT|" + index, new Dictionary<string, string>());
            var updated = browser.PostBack(editing, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound2Tests.EditRow(editing, ("Code", "HE1"), ("Factor", "1.5")));
            Assert.Contains("Data saved successfully", EmployeesTimeTests.Alerts(browser.Submit(updated, "ASPxButtonSave", new Dictionary<string, string>())));
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true"); // the types are loaded at sign-in
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, Tree + "$sel", ids);
            var sap = browser.Get("/ImportExport/SAPExportExtraHours.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sap, "ButtonCreate", new Dictionary<string, string>())));
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(browser.Submit(sap, "ButtonImport", period, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>())));
            foreach (var id in ids)
                Assert.Contains("validated", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ButtonValidar", new Dictionary<string, string> { { Tree + "$focus", id } }))));
            var consulted = browser.Submit(sap, "ButtonImport", period, Tree + "$sel", ids);
            var sapLines = CreatedFile(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            var ymd = day.ToString("yyyyMMdd"); // no HR number given; the quantity padded to 10
            Assert.Equal(new[] { ymd + "HE10000003.50", ymd + "HE10000003.25" }, sapLines.OrderByDescending(l => l));
        }

        /// <summary>WBS time log: the project's WBS workbook uploaded (a "WBS Number" header with a "Time log" column);
        /// a consult before any upload refused, an export with no task chosen refused; the chosen tasks' minutes (from their
        /// start and stop movements in the period, matched by code) written into the time log of their WBS rows, 0 where no
        /// chosen task has that code.</summary>
        [Fact]
        public void WbsTimeLog_RefusesNoFileOrNoTask_AndWritesTheChosenTasksMinutesIntoTheirWbsRows()
        {
            const string grants = "UsersLimit=50&ModuleExportation=true&ModuleTaskManagement=true";
            var browser = _site.Licensed(grants);
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Hour" } });
            foreach (var (name, code) in new[] { ("Cabling", "81"), ("Testing", "82"), ("Painting", "83") })
            {
                var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
                browser.Submit(task, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", code }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                    { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Hour") },
                    { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                    { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
                });
            }
            var ids = AddEmployees(browser, "Yara Wbs", "Zeca Wbs");
            browser = _site.Licensed(grants); // the panel's work codes and the task tree are loaded at sign-in
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(3);
            foreach (var (id, task, start, stop) in new[] { (ids[0], "Cabling", "08:00", "10:30"), (ids[1], "Testing", "14:00", "14:45"), (ids[1], "Painting", "15:00", "16:00") })
                foreach (var (time, type) in new[] { (start, "Task start"), (stop, "Task stop") })
                {
                    browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                    var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                    {
                        { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(panel, "ASPxComboBoxType", type) },
                        { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", task) }
                    })));
                }

            // The report counts a task's time over the days recalculated for its employees.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData",
                new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } }, Tree + "$sel", ids);

            var page = browser.Get("/ImportExport/WbsTimeLogExport.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", day.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", day.ToString("yyyy-MM-dd") } };
            var tasks = new[] { TreeNode(page, "Cabling"), TreeNode(page, "Testing") };
            Assert.Contains("Upload the WBS file before exporting.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonConsult", period, Tree + "$sel", tasks)));
            var wbs = ImportsRound4Tests.Workbook(
                new object[] { "Project" },
                new object[] { "WBS Number", "Task name / Title", "Time log (min)" },
                new object[] { "81", "Cabling", 0 },
                new object[] { "82", "Testing", 0 },
                new object[] { "83", "Painting", 0 });
            var consulted = ImportsRound4Tests.Upload(browser, page, "ASPxButtonConsult", "UploadControl", "wbs.xlsx", wbs, period);
            Assert.Contains("The file preview is ready.", EmployeesTimeTests.Alerts(consulted));
            Assert.Contains("Select at least one task.", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonExport", period)));
            var chosen = browser.Submit(consulted, "ASPxButtonConsult", period, Tree + "$sel", tasks);
            Assert.Matches("<td>81</td><td>Cabling</td><td>150</td>\\s*</tr><tr>\\s*<td>82</td><td>Testing</td><td>45</td>\\s*</tr><tr>\\s*<td>83</td><td>Painting</td><td>0</td>", chosen.Html);
            var rows = XlsxRows(browser, browser.Submit(chosen, "ButtonExport", period, Tree + "$sel", tasks));
            Assert.Equal(new[] { "Project", "WBS Number|Task name / Title|Time log (min)", "81|Cabling|150", "82|Testing|45", "83|Painting|0" },
                rows.OrderBy(r => r.Key).Select(r => string.Join("|", r.Value))); // 08:00-10:30 and 14:00-14:45; Painting not chosen
        }
    }
}
