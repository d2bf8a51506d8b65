using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The portal's people-and-time pages (employees, attendance, absences and vacations, schedules) over HTTP
    /// through stubs/PortalHost, signed in as the administrator behind the licence (the tests' helper pages).
    /// </summary>
    public class EmployeesTimeTests : IClassFixture<PortalSite>
    {
        private const string Root = "623e6c22-5f51-469d-851e-818b95d5bf33"; // the company's root department (first run)
        private readonly PortalSite _site;

        public EmployeesTimeTests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void EmployeeDetails_WithoutUsersInTheLicence_RefusesANewEmployee()
        {
            var browser = _site.SignIn("admin", "admin");

            var page = browser.Get("/Employees/EmployeeDetails.aspx");
            Assert.Contains("only supports 0 employees", string.Join(" ", Alerts(page)));
            Assert.NotNull(Page.Attribute(page.Tag("ButtonSave"), "disabled"));

            // A click posted past the disabled button saves nothing.
            browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "7001" }, { "ASPxTextBoxName", "Refused" } });
            Assert.DoesNotContain("Refused", ListInactive(browser).Html);
        }

        [Fact]
        public void EmployeeDetails_RefusesAnEmptyNumber_SavesTheEmployee_AndTheListShowsIt()
        {
            var browser = Licensed("UsersLimit=50");
            var page = browser.Get("/Employees/EmployeeDetails.aspx");
            Assert.Equal("/Employees/EmployeeDetails.aspx", page.Url.AbsolutePath);

            var refused = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "" }, { "ASPxTextBoxName", "Nobody" } });
            Assert.Contains("You have to fill in the number field.", Alerts(refused));

            foreach (var (number, name) in new[] { ("7101", "Rui Costa"), ("7102", "Eva Lopes") })
            {
                page = browser.Get("/Employees/EmployeeDetails.aspx");
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { "SelectionTree$ddNodes$TreeDeps$focus", Root }
                });
                Assert.Contains("Successfully updated employee", Alerts(saved));
            }
            // The page gives a new employee no Enable flag: it is listed with the inactive users.
            var list = ListInactive(browser);
            Assert.Contains("Rui Costa", list.Html);
            Assert.Contains("Eva Lopes", list.Html);
            Assert.DoesNotContain("Nobody", list.Html);

            // The same number again is refused.
            page = browser.Get("/Employees/EmployeeDetails.aspx");
            var again = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "7101" }, { "ASPxTextBoxName", "Twin" }, { "SelectionTree$ddNodes$TreeDeps$focus", Root } });
            Assert.Contains("Employee number already exists", Alerts(again));
        }

        [Fact]
        public void EmployeeMovements_AddsMovementsThroughThePanel_AndListsThemInTheMonth()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = AddEmployees(browser, "Mov One")[0];
            var day1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");

            var page = browser.Get("/Attendance/EmployeeMovements.aspx");
            var refused = browser.Submit(page, "ASPxButtonNew", new Dictionary<string, string>());
            Assert.Contains("You must select the employee you want to look.", Alerts(refused));

            // New with the employee focused in the tree opens the add panel (a popup page) on him.
            var opened = browser.Submit(page, "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            Assert.Contains("showPanelAddMovements();", opened.Html);
            Assert.Contains("PanelAddMoviments.aspx", opened.Html);
            foreach (var time in new[] { "08:30", "12:45" })
            {
                var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                Assert.Contains("Mov One", panel.Html);
                var saved = browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day1 }, { "ASPxTimeEdit", time } });
                Assert.Contains("Successfully added movement", Alerts(saved));
            }
            var twice = browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day1 }, { "ASPxTimeEdit", "08:30" } });
            Assert.Contains("Already have a movement within the grace period", string.Join("|", Alerts(twice)));

            var month = browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            var firstDay = Regex.Match(month.Html, "<tr[^>]*>\\s*<td[^>]*>0</td><td[^>]*>1</td>(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("08:30", firstDay);
            Assert.Contains("12:45", firstDay);
        }

        /// <summary>Enabled employees in the root department, through the tests' helper page; their ids.</summary>
        private static string[] AddEmployees(Browser browser, params string[] names)
        {
            return browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names))).Html
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static Page ListInactive(Browser browser)
        {
            var list = browser.Get("/Employees/EmployeeList.aspx");
            return browser.Submit(list, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxCheckBoxDisable", "on" } });
        }

        /// <summary>Signed in as admin, with the session's licence granting what a licensed install gets (tests' helper page).</summary>
        private Browser Licensed(string grants)
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?" + grants).Html.Trim());
            return browser;
        }

        /// <summary>The titles of the page's alert toasts (ShowAlertBox).</summary>
        internal static List<string> Alerts(Page page)
        {
            return Regex.Matches(page.Html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => Regex.Unescape(m.Groups[1].Value)).ToList();
        }
    }
}
