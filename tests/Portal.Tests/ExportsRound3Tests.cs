/*
 * Drives the portal's export pages over HTTP as xUnit tests. Each test seeds employees, movements,
 * vacations or absences through the portal's forms and test pages, then consults a date range for
 * some of those employees. It then presses the page's create or export button and checks the
 * written file's lines, the xlsx sheet's cells or the records the HR server received. The shared
 * helpers at the bottom seed data (AddEmployees, AddMovement), fill the consult (Range, the tree's
 * selection field), fetch the file named by the response's window.open call (CreatedFile,
 * XlsxRows) and read values out of rendered HTML (Option, TreeNode, Assign). Most tests first
 * press create on a freshly loaded page and expect an empty-table alert, and they seed one
 * employee who is never ticked, to prove that unticked employees are left out.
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
    /// The import/export pages over HTTP through stubs/PortalHost, signed in as the administrator behind the
    /// licence and behind the export module (the tests' helper pages): one test per distinct file writer.
    /// </summary>
    public class ExportsRound3Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Prefix of the selection tree's form fields: the tests append $sel to tick employees for
        /// a consult and $focus to point a panel at one employee, and TreeNode matches node inputs
        /// by it.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        /// <summary>
        /// One PortalSite instance, which xUnit's class fixture shares with every test in this
        /// class; each test opens its own browser from it.
        /// </summary>
        private readonly PortalSite _site;

        public ExportsRound3Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Renvelin: a fixed-width line per movement of the chosen employees (number padded to 8, yyyyMMdd, HHmmss).</summary>
        [Fact]
        public void Renvelin_RefusesAnEmptyTable_AndWritesALinePerMovementOfTheChosenEmployees()
        {
            // Signs in under a licence whose query string sets the user limit and turns the export
            // module on.
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Three employees, the third never ticked below, so its 10:00 movement must not reach
            // the file; the returned ids are used in the order of the names.
            var ids = AddEmployees(browser, "Rita Renvelin", "Sara Renvelin", "Tiago Fora");
            // Movements go on the first of the current month, so the one-day consult below always
            // falls on a real date.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            foreach (var (id, time) in new[] { (ids[0], "08:30"), (ids[1], "13:15"), (ids[2], "10:00") })
                AddMovement(browser, id, day, time);

            var page = browser.Get("/ImportExport/Renvelin.aspx");
            // Create pressed before any consult finds the grid empty and must only alert, without
            // writing a file.
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            // The consult ticks only the first two employees; its response carries the filled grid
            // that create then writes out.
            var consulted = browser.Submit(page, "ButtonImport", Range(day, day), Tree + "$sel", new[] { ids[0], ids[1] });
            var lines = CreatedFile(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            var date = day.ToString("yyyyMMdd");
            Assert.Equal(2, lines.Length);
            // Each line is the 8-digit number, the date and HHmmss, so 08:30 becomes 083000 and
            // 13:15 becomes 131500; the anchors stop a line from matching with extra text.
            Assert.Contains(lines, l => Regex.IsMatch(l, "^\\d{8}" + date + "083000$"));
            Assert.Contains(lines, l => Regex.IsMatch(l, "^\\d{8}" + date + "131500$"));
        }

        /// <summary>SAP night work: a line per day with night hours (HR number, yyyyMMdd, code, hours padded to 10); a stretch begun
        /// before the morning end of the night counts up to its exit when that comes first; a total just short of an hour rounds up to it.</summary>
        [Fact]
        public void SapNightWork_CountsAnEarlyMorningStretchUpToItsExit_AndRoundsATotalJustShortOfAnHourUpToIt()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Sets the night window from 22:00 to 07:00 through the test parameters page, which
            // must answer ok before the export depends on it.
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?ExtraHourNightShift=2000-01-01 22:00:00&ExtraHourNightShiftEnd=2000-01-01 07:00:00").Html.Trim());
            var id = AddEmployees(browser, "Vera Noite")[0];
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Day one has an entry at 05:00 and an exit at 06:00, before the 07:00 end, so the
            // exit comes first and 1 hour counts; day two runs 22:00 to 23:57, 117 minutes or 1.95
            // hours.
            AddMovement(browser, id, day, "05:00");
            // ExitWork sets the movement's type; without it the panel's default type is posted.
            AddMovement(browser, id, day, "06:00", ExitWork);
            AddMovement(browser, id, day.AddDays(1), "22:00");
            AddMovement(browser, id, day.AddDays(1), "23:57", ExitWork);

            var consulted = browser.Submit(browser.Get("/ImportExport/SAPExportNightWork.aspx"), "ButtonImport", Range(day, day.AddDays(1)), Tree + "$sel", new[] { id });
            var lines = CreatedFile(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            // 05:00-06:00 lies inside the night that ends at 07:00; 1h57 the next night rounds up to 2 hours.
            Assert.Equal(2, lines.Length);
            // The HR number may be empty, since \d* accepts none. The hours are padded to ten
            // characters with two decimals, so 1 hour reads 0000001 followed by a comma or dot and
            // 00, and either separator is accepted.
            Assert.Matches("^\\d*" + day.ToString("yyyyMMdd") + "\\w*0000001[.,]00$", lines[0]);
            Assert.Matches("^\\d*" + day.AddDays(1).ToString("yyyyMMdd") + "\\w*0000002[.,]00$", lines[1]);
        }

        /// <summary>The vacation exports over the chosen employees' booked vacation days, one test per writer: Meta4 (a
        /// tab-separated line per period, days in a row joined, record type 44, FA for this year's days; an empty table
        /// refused), SAP's contingents (a line per vacation year), SiRHus (a line per day) and the vacations CSV (a line per day; no employee refused).</summary>
        [Fact]
        public void VacationExports_RefuseAnEmptyTableOrNoEmployee_AndWriteTheChosenEmployeesVacationsInTheirFormat()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Ids of two employees made by the shared EmployeeOnAPlan helper of the time tests.
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Marta Quatro"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Nuno Quatro") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Action 5 on the assignment grid opens the vacations panel for the ticked employees;
            // saving 25 current days, 0 older days and code V1 gives each of them the 25 days that
            // the contingents line shows below.
            Assign(browser, 5, ids);
            Assert.Contains("Vacations saved successfully.", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelVacations.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxSpinEditNumberDaysActual", "25" }, { "ASPxSpinEditOlder", "0" }, { "ASPxTextBoxCode", "V1" } })));
            // Action 21 opens the vacation creation panel. Booking first plus 3 to first plus 5,
            // the 4th to the 6th, gives each employee three consecutive days, which lie inside any
            // month.
            Assign(browser, 21, ids);
            Assert.Contains("were added", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelVacationsCreate.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", first.AddDays(3).ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddDays(5).ToString("yyyy-MM-dd") } }))));

            var page = browser.Get("/ImportExport/Meta4.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            // The consult covers the whole current month, from the first to the day before next
            // month's first.
            var consulted = browser.Submit(page, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids);
            var lines = CreatedFile(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(3, lines.Length); // the header, then a line per period
            // Each employee's three consecutive days form one tab-separated period: record type
            // 44, a number, the name, a start field containing day 4, an empty field, an end field
            // containing day 6, another empty field and FA.
            foreach (var name in new[] { "Marta Quatro", "Nuno Quatro" })
                Assert.Contains(lines, l => Regex.IsMatch(l, "^44\\t\\d+\\t" + name + "\\t[^\\t]*" + first.AddDays(3).Day + "[^\\t]*\\t\\t[^\\t]*" + first.AddDays(5).Day + "[^\\t]*\\t\\tFA$"));

            // SAP contingents: a line per employee's vacation year (HR number, none here; the year; 50, or 49 in the year
            // of joining; the year's days).
            var sap = browser.Get("/ImportExport/SAPExportContingentes.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sap, "ButtonCreate", new Dictionary<string, string>())));
            var sapLines = CreatedFile(browser, browser.Submit(browser.Submit(sap, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            // With no HR number the line starts at the year: for a year Y each of the two
            // employees gives Y, then 50, then 25.
            Assert.Equal(new[] { first.Year + "5025", first.Year + "5025" }, sapLines);

            // SiRHus: an "F;000;number;day;days" line per vacation day (no meal allowance, absences or extra hours here).
            var sirhus = browser.Get("/ImportExport/SiRHus.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sirhus, "ButtonCreate", new Dictionary<string, string>())));
            var sirhusLines = CreatedFile(browser, browser.Submit(browser.Submit(sirhus, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            // Two employees times three days gives six lines, each ending in 1 for a single day.
            Assert.Equal(6, sirhusLines.Length);
            Assert.All(sirhusLines, l => Assert.Matches("^F;000;\\d+;[^;]+;1$", l));
            Assert.Contains(sirhusLines, l => l.Contains(";" + first.AddDays(3).ToString("yyyyMMdd") + ";")); // the grid's formatted day

            // Vacations CSV: a header, then a line per vacation day (date, whole-day period, year, name, number, superior).
            var csv = browser.Get("/ImportExport/VacationsCsvExport.aspx");
            var month = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            // This page checks the selection when consulting, so a consult with nothing ticked is
            // refused before any file exists.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(csv, "ButtonImport", month)));
            var csvLines = CreatedFile(browser, browser.Submit(browser.Submit(csv, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal("DATA_FERIAS;PERIODO;AnoProcessado;NOME_COLABORADOR;NumeroMecanografico;CHEFIA", csvLines[0]);
            // The header plus two employees times three days: 1 + 6 = 7 lines.
            Assert.Equal(7, csvLines.Length);
            // Each day line holds dd/MM/yyyy, Dia for a whole day, the year, the name, a number
            // and an empty superior field at the end.
            foreach (var name in new[] { "Marta Quatro", "Nuno Quatro" })
                foreach (var d in new[] { 3, 4, 5 })
                    Assert.Contains(csvLines, l => Regex.IsMatch(l, "^" + first.AddDays(d).ToString("dd/MM/yyyy") + ";Dia;" + first.Year + ";" + name + ";\\d+;$"));
        }

        /// <summary>The absence exports over the absences of the chosen employees, one test per writer: Dynamics NAV
        /// ("number;code;ddMMyyyy;hours;H"), Sage for Accountants and Eticadata ("number;ddMMyyyy;code;hours", each its rounding), MEDIDATA
        /// ("number|date|code|hours|F"), FreSoft ("F;number;yyyyMM;MM;code;0hhmm"), SAP (HR number, start, end, code), CentralGest txt and TSR (fixed width), CASO ("number|d/M/yyyy|code|hours"), the Excel absences sheet and Gerhup (xlsx); an empty table refused.</summary>
        [Fact]
        public void AbsenceExports_RefuseAnEmptyTable_AndWriteEachAbsenceOfTheChosenEmployeesInTheirFormat()
        {
            // The reason is created by the administrator account with its export integration box
            // ticked, before switching sessions; its code MED then appears in each file.
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Medical Leave" }, { "ASPxTextBoxabbreviation", "MED" }, { "ASPxTextBoxCode", "MED" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            // A fresh licensed session replaces the administrator's for the rest of the test.
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Olga Ausente"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Paulo Ausente") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The absence starts and ends on the 3rd of the month for both employees; the files
            // below show it as 8 hours.
            var day = first.AddDays(2);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            // Option turns the reason's visible name into the combo box value that the post needs.
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Medical Leave") }
            }, Tree + "$sel", ids)));
            // The consult range for the pages that also take the radio choice; the other pages get
            // a plain Range.
            var month = Range(first, first.AddMonths(1).AddDays(-1));
            month["ASPxRadioButtonList1"] = "2"; // absences

            var nav = browser.Get("/ImportExport/DynamicsNav.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(nav, "ButtonCreate", new Dictionary<string, string>())));
            var navLines = CreatedFile(browser, browser.Submit(browser.Submit(nav, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, navLines.Length);
            // Each line holds a 5-digit number, MED, ddMMyyyy, 8 and H, one line per employee.
            Assert.All(navLines, l => Assert.Matches("^\\d{5};MED;" + day.ToString("ddMMyyyy") + ";8;H$", l));

            var sage = browser.Get("/ImportExport/SageForAccountants.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sage, "ButtonCreate", new Dictionary<string, string>())));
            var sageLines = CreatedFile(browser, browser.Submit(browser.Submit(sage, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, sageLines.Length);
            // The same fields reordered, with the hours as 0008.0: four integer digits and one
            // decimal.
            Assert.All(sageLines, l => Assert.Matches("^\\d{5};" + day.ToString("ddMMyyyy") + ";MED;0008\\.0$", l));

            var eticadata = browser.Get("/ImportExport/Eticadata.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(eticadata, "ButtonCreate", new Dictionary<string, string>())));
            var etiLines = CreatedFile(browser, browser.Submit(browser.Submit(eticadata, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, etiLines.Length);
            // Here the hours are 008.00: three integer digits and two decimals.
            Assert.All(etiLines, l => Assert.Matches("^\\d{5};" + day.ToString("ddMMyyyy") + ";MED;008\\.00$", l));

            var medidata = browser.Get("/ImportExport/MEDIDATA.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(medidata, "ButtonCreate", new Dictionary<string, string>())));
            var medLines = CreatedFile(browser, browser.Submit(browser.Submit(medidata, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, medLines.Length);
            // The date field is only checked as non-empty here; the single-employee test further
            // down checks its exact form.
            Assert.All(medLines, l => Assert.Matches("^\\d+\\|[^|]+\\|MED\\|8\\.0\\|F$", l));

            // FreSoft: "F;number padded to 15;yyyyMM;MM;code;0hhmm" a line per absence.
            var fresoft = browser.Get("/ImportExport/FreSoft.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(fresoft, "ButtonCreate", new Dictionary<string, string>())));
            var freLines = CreatedFile(browser, browser.Submit(browser.Submit(fresoft, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, freLines.Length);
            // A 15-digit number, the month twice in two forms, and 8 hours in 0hhmm form: 0, 08,
            // 00 gives 00800.
            Assert.All(freLines, l => Assert.Matches("^F;\\d{15};" + day.ToString("yyyyMM") + ";" + day.ToString("MM") + ";MED;00800$", l));

            // The Excel absences export: the period above a header, then a row per employee and reason (hours summed);
            // with no rows it writes nothing.
            var excel = browser.Get("/ImportExport/MicrosoftExcelAbsencesExtraHours.aspx");
            // Before any consult the create button must not open a window, since an empty result
            // writes no file.
            Assert.DoesNotContain("window.open(", browser.Submit(excel, "ASPxButtonCreateExcel", new Dictionary<string, string>()).Html);
            // XlsxRows downloads the sheet that the create response opens and returns its rows by
            // number.
            var sheet = XlsxRows(browser, browser.Submit(browser.Submit(excel, "ButtonImport", month, Tree + "$sel", ids), "ASPxButtonCreateExcel", new Dictionary<string, string>()));
            Assert.Equal("Periodo", sheet[1][0]);
            Assert.Equal(new[] { "Número", "Nome funcionario", "Codigo", "Descrição", "Quantidade (H)" }, sheet[3]);
            // Row 1 holds the period, row 2 is absent, row 3 is the header, and rows 4 and 5 hold
            // one row per employee and reason.
            Assert.Equal(new[] { 1, 3, 4, 5 }, sheet.Keys.OrderBy(r => r));
            // Each employee row holds the number, name, code, description and a quantity cell
            // whose written value begins with 0.3333.
            foreach (var name in new[] { "Olga Ausente", "Paulo Ausente" })
                Assert.Contains(sheet.Values, r => Regex.IsMatch(string.Join("|", r), "^\\d+\\|" + name + "\\|MED\\|Medical Leave\\|0\\.3333"));

            // SAP absences: the HR number (none given here), start and end as yyyyMMddHHmm, the reason's code.
            var sap = browser.Get("/ImportExport/SAPExportAbsences.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sap, "ButtonCreate", new Dictionary<string, string>())));
            var sapLines = CreatedFile(browser, browser.Submit(browser.Submit(sap, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, sapLines.Length);
            // With no HR number the line starts at the start date; start and end are each the day
            // plus four digits of time, followed by MED.
            Assert.All(sapLines, l => Assert.Matches("^" + day.ToString("yyyyMMdd") + "\\d{4}" + day.ToString("yyyyMMdd") + "\\d{4}MED$", l));

            // CentralGest txt: fixed width, F, the number right-aligned in 10, ddMMyyyy, the code in 4, hhh.mm, 10000.
            var central = browser.Get("/ImportExport/CentralGestTxt.aspx");
            // This page uses its own start and end date fields instead of Range's, and checks the
            // employee selection when consulting.
            var range = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(central, "ButtonImport", range)));
            var centralLines = CreatedFile(browser, browser.Submit(browser.Submit(central, "ButtonImport", range, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, centralLines.Length);
            // After F, spaces and digits together fill the next 10 characters, right-aligning the
            // number; then come ddMMyyyy, MED padded to four with a space, 8 hours as 008.00 and a
            // constant 10000.
            Assert.All(centralLines, l => Assert.Matches("^F {1,9}\\d{1,9}" + day.ToString("ddMMyyyy") + "MED 008\\.0010000$", l));

            // TSR: fixed width, yyyyMMdd, the number padded to 5, the code to 3, H, the hours without separator padded to 9.
            var tsr = browser.Get("/ImportExport/TSR.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(tsr, "ButtonCreate", new Dictionary<string, string>())));
            var tsrLines = CreatedFile(browser, browser.Submit(browser.Submit(tsr, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, tsrLines.Length);
            // 8 hours without a separator is 80, padded to nine characters as 000000080 after the
            // H.
            Assert.All(tsrLines, l => Assert.Matches("^" + day.ToString("yyyyMMdd") + "\\d{5}MEDH000000080$", l));

            // CASO: "number|d/M/yyyy|code|hours".
            var caso = browser.Get("/ImportExport/CASO.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(caso, "ButtonCreate", new Dictionary<string, string>())));
            var casoLines = CreatedFile(browser, browser.Submit(browser.Submit(caso, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, casoLines.Length);
            // The date has no leading zeros, since it is built from Day, Month and Year, so the
            // 3rd of March reads 3/3 and the year; the hours carry four decimals.
            Assert.All(casoLines, l => Assert.Matches("^\\d+\\|" + day.Day + "/" + day.Month + "/" + day.Year + "\\|MED\\|8\\.0000$", l));

            // Gerhup: an xlsx row per absence under a header (professional situation, from, to, code padded to 4, ...; with
            // the discount box, the name and the comments).
            var gerhup = browser.Get("/ImportExport/GerhupAbsences.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(gerhup, "ButtonCreate", new Dictionary<string, string>())));
            var consulted = browser.Submit(gerhup, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids);
            // Create is posted with the discount box ticked, which brings the name into the row
            // checked below.
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string> { { "ASPxCheckBoxDiscount", "on" } });
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var rows = XlsxRows(browser, created);
            // Row 1 is the header; only its first four cells are checked.
            Assert.Equal(new[] { "Sit.Prof", "Início", "Real", "GeRHuP" }, rows[1].Take(4));
            // The header plus one row per employee, since each has a single absence.
            Assert.Equal(3, rows.Count);
            var dotted = day.ToString("dd.MM.yyyy");
            // A data row has an empty first cell, the day twice as dd.MM.yyyy, 0MED (MED
            // zero-padded to four), an empty cell, two cells of digits and colons, two empty cells
            // and then the name.
            foreach (var name in new[] { "Olga Ausente", "Paulo Ausente" })
                Assert.Contains(rows.Values, r => Regex.IsMatch(string.Join("|", r), "^\\|" + Regex.Escape(dotted) + "\\|" + Regex.Escape(dotted) + "\\|0MED\\|\\|[0-9:]*\\|[0-9:]*\\|\\|\\|" + name + "\\|"));
        }

        /// <summary>Unikpeople export: the chosen employees' absences (taken from the server's staff by the Unikpeople import)
        /// posted to the server (stubs/HrServers) as attendance records under the entity and their HR numbers; an empty
        /// connection field refused.</summary>
        [Fact]
        public void UnikpeopleExport_RefusesAnEmptyEntity_AndPostsTheChosenEmployeesAbsencesToTheServer()
        {
            // Base URL of the HR server, from an environment variable or a local default, trimmed
            // of a trailing slash so the path joins with exactly one slash.
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/unikpeople/";
            using (var client = new HttpClient())
            {
                var staff = "[{\"codigo_entidade\":\"E7\",\"num_funcionario\":\"9711\",\"nome\":\"Ines Unik\",\"ativo\":true,\"data_admissao\":\"2020-01-01T00:00:00\"},"
                    + "{\"codigo_entidade\":\"E7\",\"num_funcionario\":\"9712\",\"nome\":\"Joao Unik\",\"ativo\":true,\"data_admissao\":\"2020-01-01T00:00:00\"},"
                    + "{\"codigo_entidade\":\"E7\",\"num_funcionario\":\"9713\",\"nome\":\"Lara Unik\",\"ativo\":true,\"data_admissao\":\"2020-01-01T00:00:00\"}]";
                // The PUT to _staff loads the list that the import below reads: three people in
                // entity E7 numbered 9711 to 9713.
                Assert.True(client.PutAsync(hr + "_staff", new StringContent(staff)).Result.IsSuccessStatusCode);
            }
            var browser = _site.SignIn("admin", "admin");
            // The UNL reason is created by the administrator with export integration ticked, as in
            // the absence test.
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Union Leave" }, { "ASPxTextBoxabbreviation", "UNL" }, { "ASPxTextBoxCode", "UNL" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim());
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Connection fields shared by the import and the export; the refusal check below
            // blanks the entity in a copy.
            var server = new Dictionary<string, string>
            {
                { "ASPxTextBoxBaseUrl", hr }, { "ASPxTextBoxAuthCode", "cG0qhBVtIpNoD1YjyJ==" }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" }, { "ASPxTextBoxEntityCode", "E7" }
            };
            // Consult lists the server's staff for entity E7, and import then synchronizes all
            // three.
            var import = browser.Submit(browser.Get("/ImportExport/UnikpeopleImportEmployees.aspx"), "ButtonConsult", server);
            Assert.Contains("Synchronized 3 Employees!", EmployeesTimeTests.Alerts(browser.Submit(import, "ButtonImport", new Dictionary<string, string>())));
            // Any page showing the selection tree serves to read the imported employees' node
            // values by name.
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            var ids = new[] { TreeNode(tree, "Ines Unik"), TreeNode(tree, "Joao Unik"), TreeNode(tree, "Lara Unik") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var day = first.AddDays(4);
            // An absence is counted over the employee's schedule: the imported employees get a monthly plan.
            EmployeesTimeTests.EmployeeOnAPlan(browser, "Unik Plano");
            // Action 2 opens the schedules panel for the three imported employees, and the helper
            // employee's plan is assigned to them for the whole month.
            Assign(browser, 2, ids);
            var schedules = browser.Get("/Employees/PanelSchedules.aspx");
            Assert.Contains("Schedules saved successfully", EmployeesTimeTests.Alerts(browser.Submit(schedules, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxSchedule", Option(schedules, "ASPxComboBoxSchedule", "Plan Unik Plano") }, { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }
            })));
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Union Leave") }
            }, Tree + "$sel", ids)));

            var page = browser.Get("/ImportExport/UnikpeopleExport.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", day.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", day.ToString("yyyy-MM-dd") } };
            // With no employee ticked the consult is refused.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonConsult", period)));
            // Only 9711 and 9712 are ticked, so 9713's absence must not be sent.
            var consulted = browser.Submit(page, "ButtonConsult", period, Tree + "$sel", new[] { ids[0], ids[1] });
            // A copy of the connection fields with the entity blanked, leaving the original intact
            // for the real export.
            var refused = new Dictionary<string, string>(server) { ["ASPxTextBoxEntityCode"] = "" };
            Assert.Contains("You must fill all fields with valid values.", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonExport", refused)));
            string before, received;
            using (var client = new HttpClient())
            {
                // The received log is read before and after the export, so only records added by
                // this export are searched.
                before = client.GetStringAsync(hr + "_received").Result;
                Assert.Contains("Export: 2 Records OK", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonExport", server))));
                // Keeps the log from one character before its old length onward, dropping earlier
                // tests' records; the old log must hold at least one character, or the start index
                // is -1 and Substring throws.
                received = client.GetStringAsync(hr + "_received").Result.Substring(before.Length - 1);
            }
            var date = day.ToString("yyyy-MM-dd");
            // Each record must hold, in this order within one JSON object, entity E7, the number,
            // the absence day as start and end, code UNL and record type assiduidade.
            foreach (var number in new[] { "9711", "9712" })
                Assert.Matches("\\{[^}]*\"codigo_entidade\":\\s*\"E7\",\\s*\"num_funcionario\":\\s*\"" + number + "\",\\s*\"data_inicio\":\\s*\"" + date + "\",\\s*\"data_fim\":\\s*\"" + date + "\"[^}]*\"codigo\":\\s*\"UNL\"[^}]*\"tipo_registo\":\\s*\"assiduidade\"", received);
            Assert.DoesNotContain("9713", received);
        }

        /// <summary>Calvafen: a "|"-separated line per task (a task start followed by its stop) of the chosen employees:
        /// task code padded to 6, ddMMyyyy, HHmmss, the hours, the number padded to 8, the task's name.</summary>
        [Fact]
        public void Calvafen_RefusesAnEmptyTable_AndWritesALinePerTaskOfTheChosenEmployees()
        {
            // The licence also turns on task management, which the units, the task and the task
            // movements below need.
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true&ModuleTaskManagement=true");
            // NEW opens a row in the units grid and UPDATE saves it with its E3 editor set to
            // Hour, which the task form then lists as a unit.
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Hour" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            // Saves task Grinding with code 71, picking its unit, profile and cost centre by
            // visible text through Option.
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Grinding" }, { "ASPxTextBoxCode", "71" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Hour") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            });
            var ids = AddEmployees(browser, "Vera Calva", "Xavier Calva", "Zita Fora");
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true&ModuleTaskManagement=true"); // the panel's work codes are loaded at sign-in
            // The 2nd of the current month.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(1);
            // Each employee gets a task start and its stop on that day; the third employee is
            // never ticked.
            foreach (var (id, start, stop) in new[] { (ids[0], "08:00", "10:30"), (ids[1], "14:00", "14:45"), (ids[2], "09:00", "11:00") })
                foreach (var (time, type) in new[] { (start, "Task start"), (stop, "Task stop") })
                {
                    // Pressing new on the task movements page focuses the employee for the panel
                    // fetched next.
                    browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                    var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    // The type and the work code are chosen by text, so Grinding must already be
                    // among the work codes loaded at sign-in.
                    Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                    {
                        { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(panel, "ASPxComboBoxType", type) },
                        { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", "Grinding") }
                    })));
                }

            var page = browser.Get("/ImportExport/Calvafen.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var lines = CreatedFile(browser, browser.Submit(browser.Submit(page, "ButtonImport", Range(day, day), Tree + "$sel", new[] { ids[0], ids[1] }), "ButtonCreate", new Dictionary<string, string>()));
            var date = day.ToString("ddMMyyyy");
            Assert.Equal(2, lines.Length);
            // 08:00 to 10:30 is 2.5 hours, written 02,50 with a comma and two digits on each side;
            // code 71 padded to six is 000071.
            Assert.Contains(lines, l => Regex.IsMatch(l, "^000071\\|" + date + "\\|080000\\|02,50\\|\\d{8}\\|Grinding$"));
            // 14:00 to 14:45 is 0.75 hours, written 00,75.
            Assert.Contains(lines, l => Regex.IsMatch(l, "^000071\\|" + date + "\\|140000\\|00,75\\|\\d{8}\\|Grinding$"));
        }

        /// <summary>CezanneHR: an xlsx row per day's entry and exit pair of each chosen employee (from row 4: number, name,
        /// "Marcações Dordebex", the day, NX, "Frequência", HT, entry, exit).</summary>
        [Fact]
        public void CezanneHR_RefusesAnEmptyTable_AndWritesARowPerEntryAndExitOfTheChosenEmployees()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = AddEmployees(browser, "Alice Cezanne", "Bruno Cezanne", "Celia Fora");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(2);
            // Each employee gets two untyped punches on the 3rd; the third employee stays
            // unticked.
            foreach (var (id, times) in new[] { (ids[0], new[] { "08:30", "17:00" }), (ids[1], new[] { "09:15", "18:45" }), (ids[2], new[] { "07:00", "15:00" }) })
                foreach (var time in times)
                    AddMovement(browser, id, day, time);

            var page = browser.Get("/ImportExport/CezanneHR.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var created = browser.Submit(browser.Submit(page, "ButtonImport", Range(day, day), Tree + "$sel", new[] { ids[0], ids[1] }), "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var rows = XlsxRows(browser, created);
            // Data starts at row 4 with one row per ticked employee's pair, so only rows 4 and 5
            // exist.
            Assert.Equal(new[] { 4, 5 }, rows.Keys.OrderBy(r => r));
            // The day cell is written as its OLE Automation date. A midnight day is a whole number
            // of days, for example 45000, with no decimals, and it is formatted invariantly to
            // match.
            var serial = day.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The columns are the number, the name, an empty cell, a fixed label, the day serial,
            // NX, a fixed label, HT, then entry and exit with seconds.
            Assert.Contains(rows.Values, r => Regex.IsMatch(string.Join("|", r), "^\\d+\\|Alice Cezanne\\|\\|Marcações Dordebex\\|" + serial + "\\|NX\\|Frequência\\|HT\\|08:30:00\\|17:00:00"));
            Assert.Contains(rows.Values, r => Regex.IsMatch(string.Join("|", r), "^\\d+\\|Bruno Cezanne\\|\\|Marcações Dordebex\\|" + serial + "\\|NX\\|Frequência\\|HT\\|09:15:00\\|18:45:00"));
        }

        /// <summary>MEDIDATA: the file's date is the absence's day as yyyy/MM/dd, as the grid shows it, with no time.</summary>
        [Fact]
        public void Medidata_WritesTheAbsenceDayAsYearMonthDay()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Clinic Visit" }, { "ASPxTextBoxabbreviation", "CLV" }, { "ASPxTextBoxCode", "CLV" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim());
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Rita Clinica") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var day = first.AddDays(5);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Clinic Visit") }
            }, Tree + "$sel", ids)));

            var medidata = browser.Get("/ImportExport/MEDIDATA.aspx");
            var lines = CreatedFile(browser, browser.Submit(browser.Submit(medidata, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            // The leading number varies, so each line is cut at its first '|'; the rest must be
            // the 6th as yyyy/MM/dd with invariant slashes, CLV, 8.0 and F.
            Assert.Equal(new[] { "|" + day.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture) + "|CLV|8.0|F" }, lines.Select(l => l.Substring(l.IndexOf('|'))));
        }

        /// <summary>CezanneHR: a day's punch left without its pair at the end of the consult (entry, exit, entry) is
        /// written once, with no exit, after the day's pair.</summary>
        [Fact]
        public void CezanneHR_WritesTheLastUnpairedPunchOnce()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = AddEmployees(browser, "Dora Cezanne");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(3);
            // Three untyped punches: 08:00 and 12:00 pair up, and 13:00 is left alone.
            foreach (var time in new[] { "08:00", "12:00", "13:00" })
                AddMovement(browser, ids[0], day, time);

            var page = browser.Get("/ImportExport/CezanneHR.aspx");
            var rows = XlsxRows(browser, browser.Submit(browser.Submit(page, "ButtonImport", Range(day, day), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(new[] { 4, 5 }, rows.Keys.OrderBy(r => r));
            // Column I (index 8) holds the entry and column J (index 9) the exit; row 5 has no J
            // cell, so XlsxRows gives it only nine cells and the exit reads as empty.
            Assert.Equal(new[] { "08:00:00|12:00:00", "13:00:00|" }, new[] { 4, 5 }.Select(r => rows[r][8] + "|" + (rows[r].Length > 9 ? rows[r][9] : "")));
        }

        /// <summary>The cells of the first sheet of the xlsx file a create button wrote (shared strings resolved, numbers as
        /// written), by row number; a row's cells from column A, empty where none.</summary>
        internal static Dictionary<int, string[]> XlsxRows(Browser browser, Page created)
        {
            // The response opens the file with window.open('...'), and the quoted URL is taken as
            // written.
            var url = Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value;
            byte[] bytes;
            // The browser's cookie container carries the signed-in session to the download.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies }))
                bytes = client.GetByteArrayAsync(url).Result;
            using (var zip = new System.IO.Compression.ZipArchive(new System.IO.MemoryStream(bytes)))
            {
                System.Xml.Linq.XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                // Opens a zip entry and loads it as XML; the entry's stream is closed once the
                // load is done.
                System.Xml.Linq.XDocument Part(string name) { using (var s = zip.GetEntry(name).Open()) return System.Xml.Linq.XDocument.Load(s); }
                // A workbook without a shared strings part gets an empty list. Each shared item
                // joins all of its t runs, so a rich-text item reads as one string.
                var shared = zip.GetEntry("xl/sharedStrings.xml") == null ? new List<string>()
                    : Part("xl/sharedStrings.xml").Root.Elements(ns + "si").Select(si => string.Concat(si.Descendants(ns + "t").Select(t => t.Value))).ToList();
                var rows = new Dictionary<int, string[]>();
                foreach (var row in Part("xl/worksheets/sheet1.xml").Descendants(ns + "row"))
                {
                    var cells = new List<string>();
                    foreach (var c in row.Elements(ns + "c"))
                    {
                        // The reference's column letters become a 1-based number in base 26, so AB
                        // gives 1*26 + 2 = 28; the loop below then pads with 27 empty strings so
                        // the cell lands at index 27.
                        var column = Regex.Match((string)c.Attribute("r"), "^[A-Z]+").Value.Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
                        while (cells.Count < column - 1) cells.Add("");
                        // The cell's v value is used if present, otherwise its inline string's
                        // text; a cell with neither reads as empty.
                        var v = (string)c.Element(ns + "v") ?? string.Concat(c.Descendants(ns + "t").Select(t => t.Value));
                        // Type s marks an index into the shared strings; any other cell keeps its
                        // written text, so numbers and date serials stay as written.
                        cells.Add((string)c.Attribute("t") == "s" ? shared[int.Parse(v)] : v);
                    }
                    // Rows are keyed by their 1-based r attribute, so a row missing from the sheet
                    // is an absent key rather than an empty array.
                    rows[int.Parse((string)row.Attribute("r"))] = cells.ToArray();
                }
                return rows;
            }
        }

        /// <summary>The value of the SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        internal static string TreeNode(Page page, string text)
        {
            // Matches the input named ...$focus or ...$sel whose tag ends right before the node's
            // text and returns its value; with no match the group value is an empty string.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(Tree) + "\\$(?:focus|sel)\" value=\"([^\"]*)\" />" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        internal static string Option(Page page, string id, string text)
        {
            // Takes the inner HTML of the first select whose id contains the given id, across
            // lines, then the value of the option whose whitespace-trimmed text equals the given
            // text; a miss at either step yields an empty string.
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }

        /// <summary>The data assignment page with these employees ticked in its grid and the action numbered
        /// <paramref name="action"/> applied (the page then opens that action's panel).</summary>
        internal static Page Assign(Browser browser, int action, IEnumerable<string> ids)
        {
            // The ids are listed once, since the loop checks them against every page.
            var chosen = ids.ToList();
            var page = browser.Get("/Employees/EmployeesDataAssignment.aspx");
            // Pages through the grid until every chosen id appears on the current page, trying
            // pages 1 to 29 at most; the ids are ticked on whichever page the loop stops at.
            for (var p = 1; !chosen.All(id => page.Html.Contains("ASPxGridView1$sel\" value=\"" + id)) && p < 30; p++)
                page = browser.PostBack(page, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
            // Applies the numbered action with the ids ticked in the grid's selection field; the
            // response is that action's panel.
            return browser.Submit(page, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", action.ToString() } }, "ASPxGridView1$sel", chosen);
        }

        /// <summary>Talentia export: each entry and exit pair of the chosen employees (imported from the Talentia server's
        /// people, their numbers the server's) sent to the server (stubs/HrServers) as a movement with its start and end; an
        /// empty login refused.</summary>
        [Fact]
        public void TalentiaExport_RefusesAnEmptyLogin_AndSendsEachEntryAndExitOfTheChosenEmployees()
        {
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/talentia/";
            using (var client = new HttpClient())
            {
                // Three people numbered 9871 to 9873, each with one company relationship that
                // spans an admission and an inactivation date.
                var staff = "[{\"PERSON_ID\":71,\"NumeroDeFuncionario\":\"9871\",\"NomeDeColaborador\":\"Dora Talentia\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2019-02-01T00:00:00\",\"DataDeInativacao\":\"2100-12-31T00:00:00\"}]},"
                    + "{\"PERSON_ID\":72,\"NumeroDeFuncionario\":\"9872\",\"NomeDeColaborador\":\"Edgar Talentia\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2019-02-01T00:00:00\",\"DataDeInativacao\":\"2100-12-31T00:00:00\"}]},"
                    + "{\"PERSON_ID\":73,\"NumeroDeFuncionario\":\"9873\",\"NomeDeColaborador\":\"Fausto Talentia\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2019-02-01T00:00:00\",\"DataDeInativacao\":\"2100-12-31T00:00:00\"}]}]";
                Assert.True(client.PutAsync(hr + "_staff", new StringContent(staff)).Result.IsSuccessStatusCode);
            }
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var server = new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" } };
            // On this page ButtonImport consults the server, and ButtonCreate then synchronizes
            // the employees.
            var import = browser.Submit(browser.Get("/ImportExport/TalentiaApiImportEmployees.aspx"), "ButtonImport", server);
            Assert.Contains("Synchronized 3 Employees!", EmployeesTimeTests.Alerts(browser.Submit(import, "ButtonCreate", new Dictionary<string, string>())));
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            var ids = new[] { TreeNode(tree, "Dora Talentia"), TreeNode(tree, "Edgar Talentia"), TreeNode(tree, "Fausto Talentia") };
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(3);
            // Each employee gets an entry and a typed exit on the 4th; the third stays unticked.
            foreach (var (id, entry, exit) in new[] { (ids[0], "08:10", "16:40"), (ids[1], "10:00", "19:30"), (ids[2], "07:00", "15:00") })
            {
                AddMovement(browser, id, day, entry);
                AddMovement(browser, id, day, exit, ExitWork);
            }

            var page = browser.Get("/ImportExport/TalentiaApiExportMovements.aspx");
            var period = Range(day, day);
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", period)));
            var consulted = browser.Submit(page, "ButtonImport", period, Tree + "$sel", new[] { ids[0], ids[1] });
            // A copy of the connection fields with the login blanked is refused.
            Assert.Contains("You must fill all fields with valid values.", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>(server) { ["ASPxTextBoxLogin"] = "" })));
            string before, received;
            using (var client = new HttpClient())
            {
                before = client.GetStringAsync(hr + "_received").Result;
                Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonCreate", server)));
                // As in the other server test, keeps only what was logged after the earlier read,
                // from one character before its old end.
                received = client.GetStringAsync(hr + "_received").Result.Substring(before.Length - 1);
            }
            var date = day.ToString("yyyy-MM-dd");
            // The server's number identifies the user, and start and end are the day with the
            // entry and exit times, seconds included.
            Assert.Matches("\"UserIdentifier\":\\s*\"9871\",\\s*\"Startdate\":\\s*\"" + date + " 08:10:00\",\\s*\"Enddate\":\\s*\"" + date + " 16:40:00\"", received);
            Assert.Matches("\"UserIdentifier\":\\s*\"9872\",\\s*\"Startdate\":\\s*\"" + date + " 10:00:00\",\\s*\"Enddate\":\\s*\"" + date + " 19:30:00\"", received);
            Assert.DoesNotContain("9873", received);
        }

        /// <summary>The attendance exit movement type (AppIdentifiers.idMovimentsTypeExitWork).</summary>
        internal const string ExitWork = "4fb5776e-43bc-57a8-9f38-e3aaaa084826";

        /// <summary>A movement of the employee added through the movements page's panel (an entry unless a type is given).</summary>
        internal static void AddMovement(Browser browser, string id, DateTime day, string time, string type = null)
        {
            // Pressing new on the movements page with the employee focused in the tree prepares
            // the panel fetched next for that employee.
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
            var values = new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } };
            // Without a type the combo box is not posted and the panel's own default applies.
            if (type != null)
                values["ASPxComboBoxType"] = type;
            Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", values)));
        }

        /// <summary>
        /// The consult range that most export pages take: both days as yyyy-MM-dd in the first and
        /// second date editors, which may be the same day.
        /// </summary>
        internal static Dictionary<string, string> Range(DateTime from, DateTime to)
        {
            return new Dictionary<string, string> { { "ASPxDateEdit1", from.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", to.ToString("yyyy-MM-dd") } };
        }

        /// <summary>The lines of the file a create button wrote (the page opens it in a new window), after its success alert.</summary>
        internal static string[] CreatedFile(Browser browser, Page created)
        {
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            // Only the path and query of the window.open URL are kept, so the file is fetched
            // through the browser's own session and host.
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            // Splitting on both CR and LF with empty entries removed drops blank lines, so counts
            // are of data lines only; a leading byte order mark is trimmed from each line.
            return file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimStart('\uFEFF')).ToArray();
        }

        /// <summary>
        /// Adds all the named employees in one request to the test page, with the names joined by
        /// commas and URL-escaped.
        /// </summary>
        internal static string[] AddEmployees(Browser browser, params string[] names)
        {
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
            // The response body is split into its non-empty lines, one id per line, and the tests
            // index them in the order of the names.
            return added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
