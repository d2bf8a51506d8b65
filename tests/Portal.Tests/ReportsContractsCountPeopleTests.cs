using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;
using static Portal.Tests.ExportsRound3Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The late-arrivals report, all movements' period, the contracts table and people counting's manual values, over HTTP
    /// through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class ReportsContractsCountPeopleTests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps$sel";
        private readonly PortalSite _site;

        public ReportsContractsCountPeopleTests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>A day clocked 14:00-23:30 on a 09:00-18:00 plan, recalculated: the late-arrivals report lists it with 05:00.</summary>
        [Fact]
        public void EmployeeDayResumeLate_ListsTheLateDayWithItsDelay()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeeOnAPlan(browser, "Vera Late");
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 2);
            AddMovement(browser, id, day, "14:00");
            AddMovement(browser, id, day, "23:30", ExitWork);
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", Range(day, day), Tree, new[] { id });
            var text = Text(browser.Submit(browser.Get("/Reports/EmployeeDayResumeLate.aspx"), "ASPxButtonReport", Range(day, day), Tree, new[] { id }));
            Assert.Matches("Vera Late .* " + day.ToString("dd-MM-yyyy") + " \\w+ 14:00 23:30 (\\d\\d:\\d\\d )*05:00", text);
        }

        /// <summary>All movements over one day lists that day's punch.</summary>
        [Fact]
        public void AllMovements_ListsThePunchesOfThePeriodsLastDay()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeesTimeTests.AddEmployees(browser, "All Last")[0];
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            AddMovement(browser, id, day, "10:15");
            var listed = browser.Submit(browser.Get("/Attendance/AllMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "ASPxDateEditStartDate", day.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", day.ToString("yyyy-MM-dd") }
            }, Tree, new[] { id });
            Assert.Contains(day.ToString("dd/MM/yyyy") + " 10:15:00", Rows(listed));
        }

        /// <summary>A contract added, renamed and deleted through the grid.</summary>
        [Fact]
        public void Contracts_AreRenamedAndDeleted()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/AuxiliaryTables/Contracts.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            page = browser.PostBack(page, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(page, ("Name", "Fixed term")));
            page = browser.PostBack(page, "ASPxGridView1", "EDIT|0", new Dictionary<string, string>());
            page = browser.PostBack(page, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(page, ("Name", "Open ended")));
            Assert.Contains(">Open ended</td>", Rows(page));
            Assert.DoesNotContain(">Open ended</td>", Rows(browser.PostBack(page, "ASPxGridView1", "DELETE|0", new Dictionary<string, string>())));
        }

        /// <summary>A device's manual value (30 in, 5 out) is stored and the dashboard shows it as the device's count.</summary>
        [Fact]
        public void DashboardCountPeople_StoresAManualValue_AndShowsItAsTheDevicesCount()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/CountPeople.aspx?zone=Manual hall&capacity=50&devices=" + Uri.EscapeDataString("Manual door:6/2")).Html.Trim());
            var page = (browser = _site.SignIn("admin", "admin")).Get("/CountPeople/DashboardCountPeople.aspx"); // the device lists load at sign-in
            var zone = Option(page, "listBox", "Manual hall");
            Assert.Contains("Successfully added", Alerts(browser.Submit(page, "ASPxButtonManualValues", new Dictionary<string, string>
            {
                { "ASPxComboBoxDevice", Option(page, "ASPxComboBoxDevice", "Manual door") }, { "ASPxSpinEditnumberEntries", "30" }, { "ASPxSpinEditnumberExits", "5" }
            }, "ASPxDropDownEdit1$listBox", new[] { zone })));
            System.Threading.Thread.Sleep(1000); // the dashboard reads up to now, to the second
            var shown = browser.Submit(page, "ButtonImport", new Dictionary<string, string>(), "ASPxDropDownEdit1$listBox", new[] { zone });
            Assert.Matches("ASPxLabelEntriesValue\">30<", shown.Html);
            Assert.Matches("ASPxLabelExitsValue\">5<", shown.Html);
        }

        /// <summary>The report viewer's text, tags dropped, spaces collapsed.</summary>
        private static string Text(Page page) => Regex.Replace(Regex.Replace(page.Html.Substring(Math.Max(0, page.Html.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal))), "<[^>]+>", " "), "\\s+", " ");

        private static string Rows(Page page) => string.Join("\n", Regex.Matches(page.Html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value));
    }
}
