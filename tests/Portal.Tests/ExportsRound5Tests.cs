using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.ExportsRound3Tests;

namespace Portal.Tests
{
    /// <summary>
    /// Round 5 of the import/export pages over HTTP through stubs/PortalHost, signed in as the administrator behind the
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
        /// day) and WinGSL (company, number, yyyyMM, F, code, hours per reason); an empty table or no employee refused as
        /// each page refuses it.</summary>
        [Fact]
        public void AbsenceExports_RefuseAnEmptyTable_AndWriteEachAbsenceOfTheChosenEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Strike Day" }, { "ASPxTextBoxabbreviation", "STR" }, { "ASPxTextBoxCode", "STR" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            browser = Licensed("UsersLimit=50&ModuleExportation=true");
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
        }

        /// <summary>The day exports over recalculated days: two employees on a 09:00-18:00 plan clock 08:00-19:30 and
        /// 07:30-18:45, a third is left out. Gerhup presences writes an xlsx row for each stretch outside the schedule.</summary>
        [Fact]
        public void DayExports_RefuseAnEmptyTable_AndWriteTheChosenEmployeesTimeOutsideTheSchedule()
        {
            var browser = Licensed("UsersLimit=50&ModuleExportation=true");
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

            // SAP extra hours: only a closed day's extra hours of a type with a code go out. The default type gets a code
            // and a factor (the extra hours types page), the month is validated (the movements page closes its days).
            var types = browser.Get("/Configurations/TypeExtraHourDetails.aspx");
            System.IO.File.WriteAllText("/tmp/p19h.txt", types.Html); // DEBUG
        }

        /// <summary>Signed in as admin, with the session's licence granting what a licensed install gets (tests' helper page).</summary>
        private Browser Licensed(string grants)
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?" + grants).Html.Trim());
            return browser;
        }
    }
}
