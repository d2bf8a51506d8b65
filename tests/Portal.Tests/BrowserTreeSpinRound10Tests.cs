using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// What a browser posts, over HTTP through stubs/PortalHost, signed in as the administrator behind the licence
    /// (the tests' helper pages): the selection tree's recursive selection and the spin edit's number box.
    /// </summary>
    public class BrowserTreeSpinRound10Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public BrowserTreeSpinRound10Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Day resume: the department "All" ticked (its selection kept for the next page, as the box's text changed)
        /// comes back ticked with its employees, so the form posts them as selected.</summary>
        [Fact]
        public void DayResume_ARecursiveTree_PostsATickedDepartmentsEmployeesAsSelected()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var ids = AddEmployees(browser, "Rui Ramo", "Sara Ramo");
            var page = browser.Get("/Reports/EmployeeDayResume.aspx");
            browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string> { { "ddNodes", "All" } }, Tree + "$sel", new[] { ExportsRound3Tests.TreeNode(page, "All") });
            var ticked = Regex.Matches(browser.Get("/Reports/EmployeeDayResume.aspx").Html, "\\$sel\" value=\"([^\"]*)\" checked").Cast<Match>().Select(m => m.Groups[1].Value);
            Assert.Subset(new HashSet<string>(ticked), new HashSet<string>(ids));
        }

        /// <summary>Expense details: the requested value's number box takes any decimal (a browser blocks the form when the
        /// value is off the box's step), and 42.7 posted is saved and shown again as 42.7.</summary>
        [Fact]
        public void ExpenseDetails_TheNumberBoxTakesADecimal_And42_7IsReadAs42_7()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var ids = AddEmployees(browser, "Tiago Decimal");
            var types = browser.PostBack(browser.Get("/Employees/ExpenseTypes.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(types, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", "Tolls" } });
            var page = browser.Get("/Employees/ExpenseDetails.aspx");
            Assert.Equal("any", Page.Attribute(page.Tag("ASPxSpinEditRequestedValue"), "step"));
            Assert.Contains("Despesa gravada com sucesso!", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxSpinEditRequestedValue", "42.7" }, { "ASPxComboBoxExpenseTypes", ExportsRound3Tests.Option(page, "ASPxComboBoxExpenseTypes", "Tolls") }, { Tree + "$focus", ids[0] }
            })));

            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var list = browser.Submit(browser.Get("/Employees/ExpenseList.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } }, Tree + "$sel", ids);
            var details = browser.PostBack(list, Regex.Match(list.Html, "name=\"[^\"]*\\$(R0C\\d+\\$ImageButtonEdit)\"").Groups[1].Value, "", new Dictionary<string, string>());
            Assert.Equal(42.7m, decimal.Parse(Page.Attribute(details.Tag("ASPxSpinEditRequestedValue"), "value"), CultureInfo.InvariantCulture));
        }
    }
}
