using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// Round 2 of the task management / canteen / export pages over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence and behind each page's module (the tests' helper pages).
    /// </summary>
    public class TasksCanteenExportsRound2Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public TasksCanteenExportsRound2Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void TaskMovements_RefuseNoEmployee_AddTwoEmployeesTaskStarts_AndListThemPerEmployee()
        {
            var browser = Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // A task (with its required unit) whose code the movement's work code names.
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Hour" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Painting" }, { "ASPxTextBoxCode", "41" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Hour") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            });
            var ids = AddEmployees(browser, "Nuno Tarefa", "Olga Tarefa");
            // The panel's work codes are the session's task table, loaded at sign-in (the details page saves through SQL).
            browser = Licensed("UsersLimit=50&ModuleTaskManagement=true");

            var refused = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string>());
            Assert.Contains("You must select the employee you want to look.", Alerts(refused.Html));

            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            foreach (var (id, time) in new[] { (ids[0], "08:30"), (ids[1], "09:45") })
            {
                var opened = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                Assert.Contains("showPanelNew();", opened.Html);
                var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                // In task mode the panel offers only the task start and stop types.
                Assert.DoesNotContain("Entry", Select(panel, "ASPxComboBoxType"));
                var saved = browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", "Painting") }
                });
                Assert.Contains("Successfully added movement", Alerts(saved.Html));
            }

            var month = day.ToString("MMMM", CultureInfo.InvariantCulture);
            var first = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { Tree + "$focus", ids[0] }, { "ASPxComboBoxMonth", month } });
            Assert.Contains("08:30 - Painting", first.Html);
            Assert.DoesNotContain("09:45 - Painting", first.Html);
            var second = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { Tree + "$focus", ids[1] }, { "ASPxComboBoxMonth", month } });
            Assert.Contains("09:45 - Painting", second.Html);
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

        private static string Select(Page page, string id)
        {
            return Regex.Match(page.Html, "<select name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        }

        private static string Option(Page page, string id, string text)
        {
            return Regex.Matches(Select(page, id), "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*([^<]*?)\\s*</option>").Cast<Match>()
                .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value;
        }

        private static List<string> Alerts(string html)
        {
            return Regex.Matches(html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\\'", "'")).ToList();
        }
    }
}
