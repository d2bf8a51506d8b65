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
    /// The import/export pages over HTTP through stubs/PortalHost, signed in as the administrator behind the
    /// licence and behind the export module (the tests' helper pages): the imports that start from an uploaded file.
    /// </summary>
    public class ImportsRound4Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public ImportsRound4Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Tasks txt: a consult with no file uploaded is refused; "code|name|observations|hh:mm:ss" lines uploaded and
        /// imported become tasks (a line whose code is not a number is skipped), listed back by the tasks list.</summary>
        [Fact]
        public void TasksTxt_RefusesAConsultWithoutAFile_AndImportsEachNumberedLineAsATask()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true&ModuleTaskManagement=true");
            var page = browser.Get("/ImportExport/ImportTasksTxt.aspx");
            Assert.Contains("Error loading employees file incoherent.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string>())));
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));

            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "tasks.txt",
                "4711|Painting Txt|From the txt|02:30:00\r\nX1|Not A Task|skipped|01:00:00\r\n4712|Sanding Txt|Second|10:15:00\r\n");
            Assert.Contains("Painting Txt", consulted.Html);
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>())));

            var list = browser.Get("/TaskManagement/TaskManagementList.aspx");
            Assert.Contains(">Painting Txt<", list.Html);
            Assert.Contains(">Sanding Txt<", list.Html);
            Assert.DoesNotContain("Not A Task", list.Html);
        }

        /// <summary>Employees from Excel: an import before any file is refused; a workbook of the template's columns (a header
        /// row, then two employees with number and name) uploaded, consulted, its rows ticked and imported with "add
        /// employees" becomes two employees in the tree; "export current" then makes a file, and a file giving the first
        /// one's gender, imported with "update employees", sets it (female, then male).</summary>
        [Fact]
        public void EmployeesExcel_RefusesAnImportWithoutAFile_AndAddsTheTickedRowsAsEmployees()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var page = browser.Get("/ImportExport/IntegrationExcel.aspx");
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));

            var header = Enumerable.Range(0, 47).Select(i => (object)("Col" + i)).ToArray();
            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "employees.xlsx",
                Workbook(header, new object[] { 8801, "Helena Excel" }, new object[] { 8802, "Igor Excel" }));
            var keys = Regex.Matches(consulted.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(3, keys.Count); // the header row too, skipped by the import (no number)
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport",
                new Dictionary<string, string> { { "ASPxCheckBoxAddEmployee", "on" } }, "ASPxGridView1$sel", keys)));

            var tree = browser.Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains("Helena Excel", tree);
            Assert.Contains("Igor Excel", tree);

            // "export current" makes a file of them; a file giving Helena gender 1, then 0, imported with "update
            // employees" sets each in turn
            Assert.Matches("window.open\\('[^']*\\.xlsx'", browser.Submit(browser.Get("/ImportExport/IntegrationExcel.aspx"), "ASPxButtonExportCurrentExcel", new Dictionary<string, string>()).Html);
            var helena = Regex.Match(tree, "\"id\":\"([^\"]*)\",\"fatherid\":\"[^\"]*\",\"name\":\"Helena Excel\"").Groups[1].Value;
            foreach (var gender in new[] { 1, 0 })
            {
                var update = Upload(browser, browser.Get("/ImportExport/IntegrationExcel.aspx"), "ASPxButtonConsult", "UploadControl", "employees-gender" + gender + ".xlsx",
                    Workbook(header, new object[] { 8801, "Helena Excel", "", "", gender }));
                var rows = Regex.Matches(update.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(update, "ButtonImport",
                    new Dictionary<string, string> { { "ASPxCheckBoxUpdateEmployees", "on" } }, "ASPxGridView1$sel", rows)));
                var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + helena);
                Assert.Equal(gender.ToString(), details.Fields()[details.NameOf("ASPxRadioButtonListGender")]);
            }
        }

        /// <summary>TOConline: an import before any file is refused; its sheet (a header row, then number and name) uploaded,
        /// consulted, its rows ticked and imported with "add employees" becomes two employees in the tree; the page's template,
        /// a row filled under its headers and imported, stores each value as its header names it, and the same row giving
        /// male (0), imported with "update employees", changes the employee to male.</summary>
        [Fact]
        public void TOConlineImport_RefusesAnImportWithoutAFile_AndAddsTheTickedRowsAsEmployees()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var page = browser.Get("/ImportExport/IntegrationTOConlineImport.aspx");
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));

            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "toconline.xlsx",
                Workbook(new object[] { "Numero", "Nome" }, new object[] { 8831, "Olivia Toc" }, new object[] { 8832, "Pedro Toc" }));
            var keys = Regex.Matches(consulted.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(3, keys.Count);
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport",
                new Dictionary<string, string> { { "ASPxCheckBoxAddEmployee", "on" } }, "ASPxGridView1$sel", keys)));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Olivia Toc<", tree);
            Assert.Contains(">Pedro Toc<", tree);

            var headers = ExportsRound3Tests.XlsxRows(browser, browser.Submit(browser.Get("/ImportExport/IntegrationTOConlineImport.aspx"), "ASPxButtonExportTemplate", new Dictionary<string, string>()))[1];
            var values = new Dictionary<string, object> { { "Number", 8833 }, { "Name", "Rita Toc" }, { "Date birth", "1990-05-12" }, { "Social security", "SS8833" }, { "Fiscal number", "FN8833" } };
            foreach (var (gender, check) in new[] { (1, "ASPxCheckBoxAddEmployee"), (0, "ASPxCheckBoxUpdateEmployees") })
            {
                values["Gender"] = gender;
                var filled = Upload(browser, browser.Get("/ImportExport/IntegrationTOConlineImport.aspx"), "ASPxButtonConsult", "UploadControl", "template" + gender + ".xlsx",
                    Workbook(headers, headers.Select(h => values.TryGetValue(h, out var v) ? v : "").ToArray()));
                var rows = Regex.Matches(filled.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(filled, "ButtonImport", new Dictionary<string, string> { { check, "on" } }, "ASPxGridView1$sel", rows)));
                var rita = Regex.Match(browser.Get("/Employees/ExpenseDetails.aspx").Html, "\"id\":\"([^\"]*)\",\"fatherid\":\"[^\"]*\",\"name\":\"Rita Toc\"").Groups[1].Value;
                var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + rita);
                var fields = details.Fields();
                Assert.Equal(new[] { "SS8833", "FN8833", gender.ToString() }, new[] { "ASPxTextBoxSocialSecurity", "ASPxTextBoxFiscalNumber", "ASPxRadioButtonListGender" }.Select(f => fields[details.NameOf(f)]));
                Assert.StartsWith("1990-05-12", fields[details.NameOf("ASPxDateEditDateBirth")]);
            }
        }

        /// <summary>Vacations from Excel: an import before any file is refused; a workbook of "number, day, 1" rows for two
        /// employees (on a plan, with vacation days) uploaded, consulted and imported books each one's day, listed back by
        /// the vacations CSV export.</summary>
        [Fact]
        public void VacationsExcel_RefusesAnImportWithoutAFile_AndBooksEachRowsDay()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var names = new[] { "Vera Ferias", "Xavier Ferias" };
            var ids = names.Select(n => EmployeesTimeTests.EmployeeOnAPlan(browser, n)).ToArray();
            var numbers = ids.Select(id => { var p = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id); return p.Fields()[p.NameOf("ASPxSpinEditNumber")]; }).ToArray();
            foreach (var id in ids) // the vacation days of each (the assignment grid's page holding it, action 5, its panel)
            {
                var assigned = browser.Get("/Employees/EmployeesDataAssignment.aspx");
                for (var p = 1; !assigned.Html.Contains("ASPxGridView1$sel\" value=\"" + id) && p < 30; p++)
                    assigned = browser.PostBack(assigned, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
                browser.Submit(assigned, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", "5" } }, "ASPxGridView1$sel", new[] { id });
                Assert.Contains("Vacations saved successfully.", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelVacations.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxSpinEditNumberDaysActual", "25" }, { "ASPxSpinEditOlder", "0" }, { "ASPxTextBoxCode", "V1" } })));
            }

            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var page = browser.Get("/ImportExport/IntegrationVacationsExcel.aspx");
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));
            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "vacations.xlsx", Workbook(
                new object[] { "Nº Funcionário", "Data", "Quantidade (1 ou 0,5)" },
                new object[] { int.Parse(numbers[0]), first.AddDays(3).ToString("yyyy-MM-dd"), 1 },
                new object[] { int.Parse(numbers[1]), first.AddDays(4).ToString("yyyy-MM-dd"), 1 }));
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>())));

            var csv = browser.Get("/ImportExport/VacationsCsvExport.aspx");
            var month = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            var created = browser.Submit(browser.Submit(csv, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var lines = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, lines.Length); // the header, then a line per vacation day
            Assert.Contains(lines, l => l.StartsWith(first.AddDays(3).ToString("dd/MM/yyyy") + ";Dia;" + first.Year + ";Vera Ferias;" + numbers[0] + ";"));
            Assert.Contains(lines, l => l.StartsWith(first.AddDays(4).ToString("dd/MM/yyyy") + ";Dia;" + first.Year + ";Xavier Ferias;" + numbers[1] + ";"));
        }

        /// <summary>SAP departments: a file of no lines refused; fixed-width lines (code 8, parent 8, name 20) uploaded and
        /// imported become departments, the second under the first, shown in the departments tree.</summary>
        [Fact]
        public void SapDepartments_RefusesAFileWithoutLines_AndImportsEachLineAsADepartment()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var page = browser.Get("/ImportExport/SAPImportDepartments.aspx");
            var empty = Upload(browser, page, "ButtonUploadDocument", "FileUploadDocument", "departments.txt", "\r\n");
            Assert.Contains("There are no sync departments use the update button.", EmployeesTimeTests.Alerts(browser.Submit(empty, "ButtonImport", new Dictionary<string, string>())));

            var loaded = Upload(browser, browser.Get("/ImportExport/SAPImportDepartments.aspx"), "ButtonUploadDocument", "FileUploadDocument", "departments.txt",
                "SAP1    00000000Sap Sales           \r\nSAP2    SAP1    Sap Sales North     \r\n");
            Assert.Contains("Synchronized 2!", EmployeesTimeTests.Alerts(browser.Submit(loaded, "ButtonImport", new Dictionary<string, string>())));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Sap Sales<", tree);
            Assert.Contains(">Sap Sales North<", tree);
        }

        /// <summary>Minimal CSV: an import before any file is refused; a ";" file (two header lines joined into the column
        /// names, then an employee a line) uploaded, consulted and imported adds both employees, shown in the tree.</summary>
        [Fact]
        public void MinimalCsv_RefusesAnImportWithoutAFile_AndAddsAnEmployeePerLine()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var page = browser.Get("/ImportExport/Minimal.aspx");
            Assert.Contains("No staff to import please view the first", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButton1", new Dictionary<string, string>())));

            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "minimal.csv",
                "Efectv;rhEmployee;Nome;Data;TipoHor\r\n;Number;;Admissao;\r\n8901;R8901;Joana Minimal;2024-01-15;T1\r\n8902;R8902;Luis Minimal;2024-02-01;T2\r\n");
            Assert.Contains("Date added 2 Employees saved successfully.", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ASPxButton1", new Dictionary<string, string>())));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Joana Minimal<", tree);
            Assert.Contains(">Luis Minimal<", tree);
        }

        /// <summary>GIAF employees: a consult with no file uploaded is refused; a ";" file (a header line naming the columns,
        /// then an employee a line; a line with no name skipped) uploaded, consulted and imported adds two employees, shown in the tree.</summary>
        [Fact]
        public void GiafEmployees_RefuseAConsultWithoutAFile_AndAddAnEmployeePerNamedLine()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var page = browser.Get("/ImportExport/GiafImportEmployees.aspx");
            Assert.Contains("Error loading employees file incoherent.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string>())));

            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "giaf.csv",
                "Efectv;rhEmployeeNumber;Nome;DataAdmissao;TipoHor\r\n8941;G8941;Quiteria Giaf;2024-01-15;40\r\n8942;G8942;;2024-01-15;40\r\n8943;G8943;Rafael Giaf;2024-03-01;35\r\n");
            Assert.Contains("Synchronized 2 ", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>()))));
            var tree = _site.Licensed("UsersLimit=50").Get("/Employees/ExpenseDetails.aspx").Html; // the page keeps the session's employee list: a new sign-in
            Assert.Contains(">Quiteria Giaf<", tree);
            Assert.Contains(">Rafael Giaf<", tree);
        }

        /// <summary>SAP employees and vacations, each refusing a file of no lines: fixed-width employee lines (number 8, name 80,
        /// 260 characters in all) become employees in the tree; vacation lines (HR number 8, begin and end yyyyMMdd) of those employees,
        /// given vacation days, book a vacation on each day of each range, listed back by the vacations CSV.</summary>
        [Fact]
        public void SapEmployeesAndVacations_RefuseAFileWithoutLines_AndImportEachLine()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var none = Upload(browser, browser.Get("/ImportExport/SAPImportEmployees.aspx"), "ButtonUploadDocument", "FileUploadDocument", "employees.txt", "\r\n");
            Assert.Contains("There are not employees to synchronize use the refresh button.", EmployeesTimeTests.Alerts(browser.Submit(none, "ButtonImport", new Dictionary<string, string>())));
            Func<string, string, string> line = (number, name) => number + name.PadRight(80) + new string(' ', 172);
            var loaded = Upload(browser, browser.Get("/ImportExport/SAPImportEmployees.aspx"), "ButtonUploadDocument", "FileUploadDocument", "employees.txt",
                line("00009301", "Rui Sapferias") + "\r\n" + line("00009302", "Sofia Sapferias") + "\r\n");
            Assert.Contains("Synchronized 2 ", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(loaded, "ButtonImport", new Dictionary<string, string>()))));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            var ids = new[] { "Rui Sapferias", "Sofia Sapferias" }.Select(n => Regex.Match(tree.Html, "name=\"[^\"]*\\$" + Regex.Escape(Tree) + "\\$(?:focus|sel)\" value=\"([^\"]*)\" />" + n + "<").Groups[1].Value).ToArray();
            Assert.All(ids, id => Assert.NotEqual("", id)); // both in the tree
            foreach (var id in ids)
            {
                var assigned = browser.Get("/Employees/EmployeesDataAssignment.aspx");
                for (var p = 1; !assigned.Html.Contains("ASPxGridView1$sel\" value=\"" + id) && p < 30; p++)
                    assigned = browser.PostBack(assigned, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
                browser.Submit(assigned, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", "5" } }, "ASPxGridView1$sel", new[] { id });
                Assert.Contains("Vacations saved successfully.", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelVacations.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxSpinEditNumberDaysActual", "25" }, { "ASPxSpinEditOlder", "0" }, { "ASPxTextBoxCode", "V1" } })));
            }

            var empty = Upload(browser, browser.Get("/ImportExport/SAPImportVacations.aspx"), "ButtonUploadDocument", "FileUploadDocument", "vacations.txt", "\r\n");
            Assert.Contains("There are no vacations to synchronize use the refresh button.", EmployeesTimeTests.Alerts(browser.Submit(empty, "ButtonImport", new Dictionary<string, string>())));
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var vacations = Upload(browser, browser.Get("/ImportExport/SAPImportVacations.aspx"), "ButtonUploadDocument", "FileUploadDocument", "vacations.txt",
                "00009301" + first.AddDays(3).ToString("yyyyMMdd") + first.AddDays(4).ToString("yyyyMMdd") + "\r\n00009302" + first.AddDays(5).ToString("yyyyMMdd") + first.AddDays(5).ToString("yyyyMMdd") + "\r\n");
            Assert.Contains("Synchronized 3!", EmployeesTimeTests.Alerts(browser.Submit(vacations, "ButtonImport", new Dictionary<string, string>())));

            var csv = browser.Get("/ImportExport/VacationsCsvExport.aspx");
            var month = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            var created = browser.Submit(browser.Submit(csv, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>());
            var lines = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(4, lines.Length); // the header, then a line per vacation day
            foreach (var (d, name) in new[] { (3, "Rui Sapferias"), (4, "Rui Sapferias"), (5, "Sofia Sapferias") })
                Assert.Contains(lines, l => l.StartsWith(first.AddDays(d).ToString("dd/MM/yyyy") + ";Dia;" + first.Year + ";" + name + ";"));
        }

        /// <summary>A one-sheet xlsx workbook of these rows (numbers as numbers, the rest as inline strings).</summary>
        internal static byte[] Workbook(params object[][] rows) => Workbook(("Sheet1", rows));

        /// <summary>An xlsx workbook of these named sheets, in this order.</summary>
        internal static byte[] Workbook(params (string Name, object[][] Rows)[] sheets)
        {
            var parts = new Dictionary<string, string>();
            for (var i = 0; i < sheets.Length; i++)
                parts["xl/worksheets/sheet" + (i + 1) + ".xml"] = Sheet(sheets[i].Rows);
            var numbers = Enumerable.Range(1, sheets.Length);
            parts["[Content_Types].xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                + string.Concat(numbers.Select(n => "<Override PartName=\"/xl/worksheets/sheet" + n + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>")) + "</Types>";
            parts["_rels/.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>";
            parts["xl/workbook.xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>"
                + string.Concat(numbers.Select(n => "<sheet name=\"" + WebUtility.HtmlEncode(sheets[n - 1].Name) + "\" sheetId=\"" + n + "\" r:id=\"rId" + n + "\"/>")) + "</sheets></workbook>";
            parts["xl/_rels/workbook.xml.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + string.Concat(numbers.Select(n => "<Relationship Id=\"rId" + n + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet" + n + ".xml\"/>")) + "</Relationships>";
            using (var stream = new System.IO.MemoryStream())
            {
                using (var zip = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Create, true))
                    foreach (var part in parts)
                        using (var writer = new System.IO.StreamWriter(zip.CreateEntry(part.Key).Open()))
                            writer.Write(part.Value);
                return stream.ToArray();
            }
        }

        private static string Sheet(object[][] rows)
        {
            Func<int, string> column = i => i < 26 ? ((char)('A' + i)).ToString() : ((char)('A' + i / 26 - 1)).ToString() + (char)('A' + i % 26);
            var sheet = new System.Text.StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (var r = 0; r < rows.Length; r++)
            {
                sheet.Append("<row r=\"" + (r + 1) + "\">");
                for (var c = 0; c < rows[r].Length; c++)
                    sheet.Append(rows[r][c] is string text
                        ? "<c r=\"" + column(c) + (r + 1) + "\" t=\"inlineStr\"><is><t>" + WebUtility.HtmlEncode(text) + "</t></is></c>"
                        : "<c r=\"" + column(c) + (r + 1) + "\"><v>" + rows[r][c] + "</v></c>");
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData></worksheet>");
            return sheet.ToString();
        }

        /// <summary>InfosMulti: an empty table refused; a line per movement of the chosen employees ("@", the device number's
        /// first digit as a letter, "0", B1 for an entry or B2 otherwise, "1", yyMMddHHmm, "0000000", the company as two
        /// digits, the employee's number in five).</summary>
        [Fact]
        public void InfosMulti_RefusesAnEmptyTable_AndWritesALinePerMovementOfTheChosenEmployees()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = AddEmployees(browser, "Ana Multi", "Bruno Multi", "Carla Fora");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(1);
            AddMovement(browser, ids[0], day, "08:30");
            AddMovement(browser, ids[1], day, "17:45", ExitWork);
            AddMovement(browser, ids[2], day, "09:00");

            var page = browser.Get("/ImportExport/InfosMulti.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var consulted = browser.Submit(page, "ButtonImport", new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } },
                Tree + "$sel", new[] { ids[0], ids[1] });
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string> { { "ASPxTextBox1", "7" } });
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var lines = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var date = day.ToString("yyMMdd");
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, l => Regex.IsMatch(l, "^@[@A-I]0B11" + date + "0830000000007\\d{5,}$"));
            Assert.Contains(lines, l => Regex.IsMatch(l, "^@[@A-I]0B21" + date + "1745000000007\\d{5,}$"));
        }

        private const string Tree = "SelectionTree$ddNodes$TreeDeps";

        /// <summary>The attendance exit movement type (AppIdentifiers.idMovimentsTypeExitWork).</summary>
        private const string ExitWork = "4fb5776e-43bc-57a8-9f38-e3aaaa084826";

        /// <summary>A movement of the employee added through the movements page's panel (an entry unless a type is given).</summary>
        private static void AddMovement(Browser browser, string id, DateTime day, string time, string type = null)
        {
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
            var values = new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } };
            if (type != null)
                values["ASPxComboBoxType"] = type;
            Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", values)));
        }

        private static string[] AddEmployees(Browser browser, params string[] names)
        {
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
            return added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Posts the page's form as multipart/form-data, as a click on <paramref name="button"/>, with a file in the
        /// upload control whose ID is <paramref name="upload"/> (the name the markup renders for its file input).</summary>
        internal static Page Upload(Browser browser, Page page, string button, string upload, string fileName, object content, IDictionary<string, string> values = null)
        {
            var fields = page.Fields();
            foreach (var value in values ?? new Dictionary<string, string>())
                fields[page.NameOf(value.Key)] = value.Value;
            fields[page.NameOf(button)] = "x";
            var name = page.NameOf(upload);
            fields.Remove(name);
            var form = new MultipartFormDataContent();
            foreach (var field in fields)
                form.Add(new StringContent(field.Value ?? ""), "\"" + field.Key + "\"");
            var bytes = content as byte[] ?? System.Text.Encoding.UTF8.GetBytes((string)content);
            form.Add(new ByteArrayContent(bytes), "\"" + name + "\"", "\"" + fileName + "\"");
            var action = Regex.Match(page.Html, "<form\\b[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromMinutes(3) })
            {
                var uri = new Uri(page.Url, WebUtility.HtmlDecode(action));
                var response = client.PostAsync(uri, form).Result;
                Assert.False((int)response.StatusCode >= 300 && (int)response.StatusCode < 400, "redirected to " + response.Headers.Location);
                return new Page { Url = uri, Status = response.StatusCode, Html = response.Content.ReadAsStringAsync().Result };
            }
        }
    }
}
