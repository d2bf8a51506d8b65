/*
 * Exercises the approval pages for movements, absences, vacations, new employees and employee data
 * changes, plus the treatment page's approvals panel and the contacts list. Each test signs in its
 * own Browser against the shared PortalSite, and the approval rules go in through the tests'
 * parameters page before any data is added. Rows cuts one grid's markup out of a page so that
 * assertions only see grid cells. RowOf and RowButton pull a template button's posted name out of
 * that markup so that Submit can press it, and RowOf is internal, so the rest of the test assembly
 * can call it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The portal's approval pages of the people-and-time group over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence; the approval rules are the session's parameters (tests' helper page).
    /// </summary>
    public class EmployeesTimeRound2Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Posted name of the selection tree's checked nodes. The employee filters post an employee
        /// id under it, while the contacts test posts a department id.
        /// </summary>
        private const string Employees = "SelectionTree$ddNodes$TreeDeps$sel";
        private readonly PortalSite _site;

        public EmployeesTimeRound2Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void Movements_NeedingAnApproval_AreListedPending_ApprovedByTheRow_AndByTheAdministrator()
        {
            var browser = Approvals("ApprovalMovimentsRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=1");
            var id = AddEmployees(browser, "Apr Mov")[0];
            var day1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // New is pressed with the employee focused before the add panel is fetched, and the
            // panel's two saves then land on that employee, as the month view at the end shows.
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            foreach (var time in new[] { "08:30", "12:45" })
                Assert.Contains("Successfully added movement", Alerts(browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxDateEdit", day1.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } })));
            // The grids print dates as dd/MM/yyyy followed by the time with seconds, so the first
            // of the month at 08:30 is matched as this string plus " 08:30:00".
            var when = day1.ToString("dd/MM/yyyy");

            var page = browser.Get("/Attendance/ApproveMoviments.aspx");
            // An empty form is posted first. With no employee in the tree, the page answers with
            // an alert instead of a grid.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButton2", new Dictionary<string, string>())));
            var pending = browser.Submit(page, "ASPxButton2", new Dictionary<string, string> { { Employees, id } });
            Assert.Contains(when + " 08:30:00", Rows(pending));
            Assert.Contains(when + " 12:45:00", Rows(pending));

            // The first row's approve button makes it final (one approval needed): it leaves the pending list.
            var approved = browser.Submit(pending, RowButton(pending, "ASPxButtonApprove"), new Dictionary<string, string> { { Employees, id } });
            Assert.DoesNotContain(when + " 08:30:00", Rows(approved));
            Assert.Contains(when + " 12:45:00", Rows(approved));

            // The administrator's page lists the other one; approve-selected with none selected is refused, then approves it.
            var admin = browser.Get("/Attendance/ApproveMovimentsAdmin.aspx");
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(admin, "ASPxButtonApproveSelected", new Dictionary<string, string>())));
            admin = browser.Submit(admin, "ASPxButtonConsult", new Dictionary<string, string> { { Employees, id } });
            // Takes the first selection checkbox's value from the grid markup, and only that row
            // is then posted as selected.
            var selected = Regex.Match(Rows(admin), "ASPxGridView1\\$sel\" value=\"([^\"]+)\"").Groups[1].Value;
            var done = browser.Submit(admin, "ASPxButtonApproveSelected", new Dictionary<string, string> { { Employees, id }, { "ASPxGridView1$sel", selected } });
            // Once the selected row is approved, nothing is left pending for this employee, so the
            // page answers with the no-data alert.
            Assert.Contains("No data for employees selected", Alerts(done));

            // Both count as the employee's movements again.
            var month = browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            // Finds the grid row whose first two cells read 0 and 1 and keeps the rest of it.
            // Singleline lets the lazy match run across line breaks and stop at that row's own
            // closing tag.
            var firstDay = Regex.Match(month.Html, "<tr[^>]*>\\s*<td[^>]*>0</td><td[^>]*>1</td>(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("08:30", firstDay);
            Assert.Contains("12:45", firstDay);
        }

        [Fact]
        public void AbsencesAndVacations_NeedingApprovals_AreListedPending_AndApprovedByTheAdministrator()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            // Signs in again through Approvals, this time with two approvals needed for both
            // absences and vacations.
            browser = Approvals("ApprovalAbsencesRequired=true&ApprovalVacationsRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=2");
            var id = EmployeeOnAPlan(browser, "Apr Abs");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            // Two one-day absences, on the 2nd and the 3rd of the month, each posted with the same
            // start and end date.
            foreach (var day in new[] { first.AddDays(1), first.AddDays(2) })
                Assert.Contains("The employees absence has been added.", Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
                {
                    { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { Employees, id }
                })));

            var page = browser.Get("/AbsencesVacations/ApproveAbsencesAdmin.aspx");
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButton2", new Dictionary<string, string>())));
            var pending = browser.Submit(page, "ASPxButton2", new Dictionary<string, string> { { Employees, id } });
            // The employee's name appears twice in the pending grid, once for each absence added.
            // After the first row's approve button it appears once.
            Assert.Equal(2, Regex.Matches(Rows(pending), "Apr Abs").Count);
            var approved = browser.Submit(pending, RowButton(pending, "ASPxButtonApprove"), new Dictionary<string, string> { { Employees, id } });
            Assert.Equal(1, Regex.Matches(Rows(approved), "Apr Abs").Count);
            var selected = Regex.Match(Rows(approved), "ASPxGridView1\\$sel\" value=\"([^\"]+)\"").Groups[1].Value;
            var done = browser.Submit(approved, "ASPxButtonApproveSelected", new Dictionary<string, string> { { Employees, id }, { "ASPxGridView1$sel", selected } });
            Assert.DoesNotContain("Apr Abs", Rows(done));
            Assert.Contains("No data", Rows(done));

            // Two vacation days saved with a second approval still needed wait for the administrator.
            const string month = "ASPxTextBoxMonth" + "{0}Vacations";
            // For month 3 this gives ASPxTextBoxMonth3Vacations, the field that holds that month's
            // days as a comma-separated list.
            var field = string.Format(month, DateTime.Now.Month);
            var shown = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            // Reads the field's current value under the posted name that NameOf gives for the
            // control ID.
            var days = shown.Fields()[shown.NameOf(field)].Split(',');
            // Only entries equal to "1" are counted: the sixth and seventh of them become "2". For
            // "0,1,1,1,1,1,1,1,…" the "1"s sit at indexes 1 to 7, Skip(5) leaves 6 and 7, and both
            // change. A month with fewer than seven "1"s changes fewer days.
            foreach (var d in Enumerable.Range(0, days.Length).Where(d => days[d] == "1").Skip(5).Take(2).ToList())
                days[d] = "2";
            Assert.Contains("Successfully saved vacations", Alerts(browser.Submit(shown, "ButtonSave", new Dictionary<string, string> { { field, string.Join(",", days) } })));

            // The two changed days are listed as two rows on the vacations approval page. Refusing
            // the first row leaves one.
            var vacations = browser.Submit(browser.Get("/AbsencesVacations/ApproveVacationsAdmin.aspx"), "ASPxButton2", new Dictionary<string, string> { { Employees, id } });
            Assert.Equal(2, Regex.Matches(Rows(vacations), "Apr Abs").Count);
            var one = browser.Submit(vacations, RowButton(vacations, "ASPxButtonRefuse"), new Dictionary<string, string> { { Employees, id } });
            Assert.Equal(1, Regex.Matches(Rows(one), "Apr Abs").Count);
        }

        [Fact]
        public void Treatment_RefusesNoEmployee_ListsTheDay_AndItsApprovalsPanelApprovesThePendingMovements()
        {
            var browser = Approvals("ApprovalMovimentsRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=1");
            var id = EmployeeOnAPlan(browser, "Apr Day");
            var day1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            foreach (var time in new[] { "09:00", "18:00" })
                browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day1 }, { "ASPxTimeEdit", time } });

            var page = browser.Get("/Attendance/EmployeesTreatment.aspx");
            // With nothing chosen, ButtonRefreshData is refused. The recalculation over the single
            // day that follows then shows the employee in the exception grid.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ButtonRefreshData", new Dictionary<string, string>())));
            var days = browser.Submit(page, "ASPxButtonRecalc", new Dictionary<string, string> { { "ASPxDateEdit1", day1 }, { "ASPxDateEdit2", day1 }, { Employees, id } });
            // The day is listed in gridExceptionList rather than ASPxGridView1, so that grid's
            // name is passed to Rows.
            Assert.Contains("Apr Day", Rows(days, "gridExceptionList"));

            // The day's approvals link opens the approvals panel on that day: both movements wait there.
            var opened = browser.PostBack(days, "LinkButtonApprovalsPanel", "", new Dictionary<string, string>());
            // The link's postback answers with the script that opens the approvals panel.
            Assert.Contains("showPanelApprovals();", opened.Html);
            // Fetched in the same browser after the link, the panel lists the two movements saved
            // above.
            var panel = browser.Get("/AbsencesVacations/PanelApprovalList.aspx");
            // Collects every row's selection value, one for each pending movement.
            var keys = Regex.Matches(Rows(panel), "ASPxGridView1\\$sel\" value=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, keys.Count);
            Assert.Contains("You have to choose the data to approve.", Alerts(browser.Submit(panel, "ASPxButtonApproveSelected", new Dictionary<string, string>())));
            // Both keys go under ASPxGridView1$sel, and the alert reports two movements approved.
            // The movement approval page then has nothing left for the employee.
            var approved = browser.Submit(panel, "ASPxButtonApproveSelected", new Dictionary<string, string>(), "ASPxGridView1$sel", keys);
            Assert.Contains("Approval completed approved 2 new movement(s).", Alerts(approved));

            var pending = browser.Submit(browser.Get("/Attendance/ApproveMoviments.aspx"), "ASPxButton2", new Dictionary<string, string> { { Employees, id } });
            Assert.Contains("No data for employees selected", Alerts(pending));
        }

        [Fact]
        public void ContactsList_ListsTheEnabledEmployees_AndThoseOfTheSelectedDepartment()
        {
            var browser = _site.SignIn("admin", "admin");
            AddEmployees(browser, "Con One", "Con Two");
            var page = browser.Get("/Employees/ContactsList.aspx");
            Assert.Contains("Con One", Rows(page));
            Assert.Contains("Con Two", Rows(page));
            // The tree selection here is a department id, the same value the data assignment tests
            // keep as the company's root department, and both new employees are listed under it.
            var root = browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string> { { Employees, "623e6c22-5f51-469d-851e-818b95d5bf33" } });
            Assert.Contains("Con One", Rows(root));
            Assert.Contains("Con Two", Rows(root));
        }

        [Fact]
        public void NewEmployees_NeedingAnApproval_WaitForIt_OneApprovalIsNotEnough_ARefusalDeletesTheOther()
        {
            var browser = Approvals("ApprovalNewEmployeesRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=1");
            // Sets the licence's user limit to 50 before two more employees are saved.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50").Html.Trim());
            // Each save posts a number, a name and the department focused in the tree. With
            // new-employee approval required, both then wait on ApproveEmployees.
            foreach (var (number, name) in new[] { ("9101", "New Pend"), ("9102", "New Other") })
                Assert.Contains("Successfully updated employee", Alerts(browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx"), "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { "SelectionTree$ddNodes$TreeDeps$focus", "623e6c22-5f51-469d-851e-818b95d5bf33" }
                })));

            var page = browser.Get("/Employees/ApproveEmployees.aspx");
            // \b keeps the 1 from matching the tail of a longer value in the cell before 9101.
            Assert.Matches("\\b1</td><td[^>]*>9101</td><td[^>]*>New Pend<", Rows(page));
            Assert.Contains("New Other", Rows(page));

            // The page counts the stored approvals only (none yet): the first one leaves it pending, the second is refused.
            var once = browser.Submit(page, RowOf(page, "New Pend", "ButtonAprovar"), new Dictionary<string, string>());
            Assert.Contains("Registration has been approved successfully however it still needs other approvals to stay definitive.", Alerts(once));
            // The same administrator pressing approve on that row again gets the already-approved
            // alert, and the row stays pending.
            var twice = browser.Submit(once, RowOf(once, "New Pend", "ButtonAprovar"), new Dictionary<string, string>());
            Assert.Contains("You have already approved this registry this is still pending because it needs other approvals.", Alerts(twice));

            // Refusing New Other removes it from this list, and it does not show on the
            // data-changes page either, while New Pend is still listed.
            var refused = browser.Submit(twice, RowOf(twice, "New Other", "ButtonRecusar"), new Dictionary<string, string>());
            Assert.Contains("New Pend", Rows(refused));
            Assert.DoesNotContain("New Other", Rows(refused));
            Assert.DoesNotContain("New Other", browser.Get("/Employees/ApproveEmployeesDataChanged.aspx").Html);
        }

        [Fact]
        public void EmployeesDataChanged_AreListed_AnApprovedOneAndARefusedOneLeaveTheList()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = AddEmployees(browser, "Dc One")[0];
            // The helper page stores a change of one field from an old value to a new one. %20 and
            // %40 are the URL-encoded space and @.
            Assert.Equal("ok", browser.Get("/Tests/AddDataChange.aspx?employee=" + id + "&name=Address&old=Rua%20A&value=Rua%20B").Html.Trim());
            Assert.Equal("ok", browser.Get("/Tests/AddDataChange.aspx?employee=" + id + "&name=PersonalEmail&old=a%40x.pt&value=b%40x.pt").Html.Trim());

            var page = browser.Get("/Employees/ApproveEmployeesDataChanged.aspx");
            Assert.Matches("Address</td><td[^>]*>Rua A</td><td[^>]*>Rua B</td>", Rows(page));
            Assert.Contains("PersonalEmail", Rows(page));
            // Approving the Address row takes it off the list. Refusing the PersonalEmail row
            // leaves the employee with no change, so her name leaves the grid.
            var approved = browser.Submit(page, RowOf(page, "Address", "ButtonAprovar"), new Dictionary<string, string>());
            Assert.DoesNotContain("Address", Rows(approved));
            var refused = browser.Submit(approved, RowOf(approved, "PersonalEmail", "ButtonRecusar"), new Dictionary<string, string>());
            Assert.DoesNotContain("Dc One", Rows(refused));
        }

        /// <summary>The name of the template button with this ID in the grid row that shows <paramref name="text"/>.</summary>
        internal static string RowOf(Page page, string text, string id)
        {
            // The tempered token (?:(?!</tr>).)* stops the match from crossing a row's end, so the
            // match starts at the row that actually contains the text. The text is escaped, so it
            // is matched literally.
            var row = Regex.Match(Rows(page), "<tr[^>]*>(?:(?!</tr>).)*" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline).Value;
            // Returns the R<row>C<col>$id tail of the button's name. If either the text or the
            // button is not in the grid, the failed match gives an empty string.
            return Regex.Match(row, "name=\"[^\"]*\\$(R\\d+C\\d+\\$" + id + ")\"").Groups[1].Value;
        }

        /// <summary>The name of the first row's template button with this ID.</summary>
        private static string RowButton(Page page, string id)
        {
            // Searches the whole page, not only the grid, and R0 picks the first row. A page
            // without such a button gives an empty string.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$(R0C\\d+\\$" + id + ")\"").Groups[1].Value;
        }

        /// <summary>Signed in as admin, with the session's approval parameters set (tests' helper page).</summary>
        private Browser Approvals(string parameters)
        {
            var browser = _site.SignIn("admin", "admin");
            // The parameters are a query string such as
            // ApprovalMovimentsRequired=true&NumberOfApprovals=1, and the helper page answers ok
            // once they are stored.
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?" + parameters).Html.Trim());
            return browser;
        }

        /// <summary>The rows of the page's grid (ASPxGridView1 unless named).</summary>
        private static string Rows(Page page, string grid = "ASPxGridView1")
        {
            // The slice starts at the grid's id followed by its class attribute and ends at the
            // first </table> after it, so a table nested inside the grid ends it early. A page
            // without that grid gives an empty string, which fails Contains checks and passes
            // DoesNotContain checks.
            var start = page.Html.IndexOf(grid + "\" class", StringComparison.Ordinal);
            return start < 0 ? "" : page.Html.Substring(start, page.Html.IndexOf("</table>", start, StringComparison.Ordinal) - start);
        }
    }
}
