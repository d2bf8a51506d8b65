using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// Round 3 of the import/export pages over HTTP through stubs/PortalHost, signed in as the administrator behind the
    /// licence and behind the export module (the tests' helper pages): one test per distinct file writer.
    /// </summary>
    public class ExportsRound3Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public ExportsRound3Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Renvelin: a fixed-width line per movement of the chosen employees (number padded to 8, yyyyMMdd, HHmmss).</summary>
        [Fact]
        public void Renvelin_RefusesAnEmptyTable_AndWritesALinePerMovementOfTheChosenEmployees()
        {
            var browser = Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = AddEmployees(browser, "Rita Renvelin", "Sara Renvelin", "Tiago Fora");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            foreach (var (id, time) in new[] { (ids[0], "08:30"), (ids[1], "13:15"), (ids[2], "10:00") })
                AddMovement(browser, id, day, time);

            var page = browser.Get("/ImportExport/Renvelin.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var consulted = browser.Submit(page, "ButtonImport", Range(day, day), Tree + "$sel", new[] { ids[0], ids[1] });
            var lines = CreatedFile(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            var date = day.ToString("yyyyMMdd");
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, l => Regex.IsMatch(l, "^0000\\d{4}" + date + "083000$"));
            Assert.Contains(lines, l => Regex.IsMatch(l, "^0000\\d{4}" + date + "131500$"));
        }

        /// <summary>Meta4: a tab-separated line per vacation period of the chosen employees (days in a row joined into one
        /// period), record type 44, FA for this year's days; an empty table refused.</summary>
        [Fact]
        public void Meta4_RefusesAnEmptyTable_AndWritesALinePerVacationPeriodOfTheChosenEmployees()
        {
            var browser = Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Marta Quatro"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Nuno Quatro") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            Assign(browser, 5, ids);
            Assert.Contains("Vacations saved successfully.", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelVacations.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxSpinEditNumberDaysActual", "25" }, { "ASPxSpinEditOlder", "0" }, { "ASPxTextBoxCode", "V1" } })));
            Assign(browser, 21, ids);
            Assert.Contains("were added", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelVacationsCreate.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", first.AddDays(3).ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddDays(5).ToString("yyyy-MM-dd") } }))));

            var page = browser.Get("/ImportExport/Meta4.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var consulted = browser.Submit(page, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids);
            var lines = CreatedFile(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(3, lines.Length); // the header, then a line per period
            foreach (var name in new[] { "Marta Quatro", "Nuno Quatro" })
                Assert.Contains(lines, l => Regex.IsMatch(l, "^44\\t\\d+\\t" + name + "\\t[^\\t]*" + first.AddDays(3).Day + "[^\\t]*\\t\\t[^\\t]*" + first.AddDays(5).Day + "[^\\t]*\\t\\tFA$"));
        }

        /// <summary>The absence exports over the absences of the chosen employees, one test per writer: Dynamics NAV
        /// ("number;code;ddMMyyyy;hours;H"), Sage for Accountants ("number;ddMMyyyy;code;hours") and MEDIDATA
        /// ("number|date|code|hours|F"); an empty table refused.</summary>
        [Fact]
        public void AbsenceExports_RefuseAnEmptyTable_AndWriteEachAbsenceOfTheChosenEmployeesInTheirFormat()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Medical Leave" }, { "ASPxTextBoxabbreviation", "MED" }, { "ASPxTextBoxCode", "MED" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            browser = Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Olga Ausente"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Paulo Ausente") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var day = first.AddDays(2);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Medical Leave") }
            }, Tree + "$sel", ids)));
            var month = Range(first, first.AddMonths(1).AddDays(-1));
            month["ASPxRadioButtonList1"] = "2"; // absences

            var nav = browser.Get("/ImportExport/DynamicsNav.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(nav, "ButtonCreate", new Dictionary<string, string>())));
            var navLines = CreatedFile(browser, browser.Submit(browser.Submit(nav, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, navLines.Length);
            Assert.All(navLines, l => Assert.Matches("^\\d{5};MED;" + day.ToString("ddMMyyyy") + ";8;H$", l));

            var sage = browser.Get("/ImportExport/SageForAccountants.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(sage, "ButtonCreate", new Dictionary<string, string>())));
            var sageLines = CreatedFile(browser, browser.Submit(browser.Submit(sage, "ButtonImport", month, Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, sageLines.Length);
            Assert.All(sageLines, l => Assert.Matches("^\\d{5};" + day.ToString("ddMMyyyy") + ";MED;0008\\.0$", l));

            var medidata = browser.Get("/ImportExport/MEDIDATA.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(medidata, "ButtonCreate", new Dictionary<string, string>())));
            var medLines = CreatedFile(browser, browser.Submit(browser.Submit(medidata, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids), "ButtonCreate", new Dictionary<string, string>()));
            Assert.Equal(2, medLines.Length);
            Assert.All(medLines, l => Assert.Matches("^\\d+\\|[^|]+\\|MED\\|8\\.0\\|F$", l));
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        private static string Option(Page page, string id, string text)
        {
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }

        /// <summary>The data assignment page with these employees ticked in its grid and the action numbered
        /// <paramref name="action"/> applied (the page then opens that action's panel).</summary>
        private static Page Assign(Browser browser, int action, IEnumerable<string> ids)
        {
            var chosen = ids.ToList();
            var page = browser.Get("/Employees/EmployeesDataAssignment.aspx");
            for (var p = 1; !chosen.All(id => page.Html.Contains("ASPxGridView1$sel\" value=\"" + id)) && p < 30; p++)
                page = browser.PostBack(page, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
            return browser.Submit(page, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", action.ToString() } }, "ASPxGridView1$sel", chosen);
        }

        private static void AddMovement(Browser browser, string id, DateTime day, string time)
        {
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
            Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } })));
        }

        private static Dictionary<string, string> Range(DateTime from, DateTime to)
        {
            return new Dictionary<string, string> { { "ASPxDateEdit1", from.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", to.ToString("yyyy-MM-dd") } };
        }

        /// <summary>The lines of the file a create button wrote (the page opens it in a new window), after its success alert.</summary>
        private static string[] CreatedFile(Browser browser, Page created)
        {
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            return file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimStart('\uFEFF')).ToArray();
        }

        /// <summary>Signed in as admin, with the session's licence granting what a licensed install gets (tests' helper page).</summary>
        private Browser Licensed(string grants)
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?" + grants).Html.Trim());
            return browser;
        }

        private static string[] AddEmployees(Browser browser, params string[] names)
        {
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
            return added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
