using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// What a browser needs of the pages: SweetAlert2 for the code's messages, HolidayList's edit, the Vacations
    /// calendar's client functions; over HTTP through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class BrowserMessagesVacationsRound8Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserMessagesVacationsRound8Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>A page loads SweetAlert2 (its Swal.fire shows the code's messages), and the scripts (with the client's ShowAlertBox)
        /// are served to a visitor not signed in (FormLogin's licence refusal is such a message).</summary>
        [Fact]
        public void SweetAlert2_IsLoadedByAPage_AndServedToAVisitor()
        {
            Assert.Contains("<script src=\"../Scripts/sweetalert2.all.min.js\"></script>", _site.SignIn("admin", "admin").Get("/Configurations/ReasonDetails.aspx").Html);
            var script = new Browser(_site.BaseUri).Get("/Scripts/sweetalert2.all.min.js");
            Assert.Equal(HttpStatusCode.OK, script.Status);
            Assert.Contains("Sweetalert2", script.Html);
            // The server's ShowAlertBox on the client, for the pages' scripts.
            Assert.Matches("function ShowAlertBox\\(message, type\\) \\{[^}]*\\};\\s*Swal\\.fire\\(\\{ toast: true, ", new Browser(_site.BaseUri).Get("/Scripts/alerts.js").Html);
        }

        /// <summary>Edit on a holiday's row opens its editing row (its Date shown as text), and the name edited is listed.</summary>
        [Fact]
        public void HolidayList_EditsAHoliday_AndListsItsNewName()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/Configurations/HolidayList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            page = browser.PostBack(page, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(page, ("Name", "Harvest Day"), ("Day", "3"), ("Month", "9"), ("Fixed", "on")));
            var edit = browser.PostBack(page, "ASPxGridView1", "EDIT|" + StoredFlagsRound5Tests.RowIndex(page, "ASPxGridView1", "Harvest Day"), new Dictionary<string, string>());
            Assert.Equal(HttpStatusCode.OK, edit.Status);
            browser.PostBack(edit, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(edit, ("Name", "Reaping Day")));
            var list = _site.SignIn("admin", "admin").Get("/Configurations/HolidayList.aspx").Html;
            Assert.Contains("Reaping Day", list);
            Assert.DoesNotContain("Harvest Day", list);
        }

        /// <summary>Vacations defines the functions its day cells call; two working days posted in the month's box as a click marks
        /// them ("3", a request) are saved, and stay requested when the page is saved again.</summary>
        [Fact]
        public void Vacations_DefinesTheCellsFunctions_AndKeepsTwoMarkedDaysSaved()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeeOnAPlan(browser, "Cal Worker");
            var field = "ASPxTextBoxMonth" + DateTime.Now.Month + "Vacations";
            var consult = new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } };
            var shown = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", consult);
            Assert.Contains("function setBKColorByName(row, column, action)", shown.Html);
            Assert.Contains("<script src=\"../Scripts/alerts.js\"></script>", shown.Html);

            var days = shown.Fields()[shown.NameOf(field)].Split(',');
            var marked = Enumerable.Range(0, days.Length).Where(d => days[d] == "1").Take(2).ToList();
            marked.ForEach(d => days[d] = "3");
            Assert.Contains("Successfully saved vacations", Alerts(browser.Submit(shown, "ButtonSave", new Dictionary<string, string> { { field, string.Join(",", days) } })));
            // Saved again as shown (a later save of other days posts them too), the requests stay.
            var again = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", consult);
            Assert.Contains("Successfully saved vacations", Alerts(browser.Submit(again, "ButtonSave", consult)));
            again = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", consult);
            Assert.Equal(marked, again.Fields()[again.NameOf(field)].Split(',').Select((s, d) => s == "3" ? d : -1).Where(d => d >= 0));
        }
    }
}
