/*
 * Exercises the portal's task movements, canteen menu building and reservations, expense report
 * and absence export pages over HTTP, each test signing in through the shared PortalSite with a
 * licence string that enables the module it needs. Tests create their own data first, through grid
 * postbacks, form saves and the AddEmployees helper page, then check the alerts, listings or
 * exported file that follow. Drop-down and tree values are never hard-coded: Select isolates a
 * combo's HTML, Option and TreeNode turn visible text into the value to post, and Alerts gathers
 * the messages the page script raises. ClickImage posts an image-button click itself, sharing the
 * browser's cookies.
 */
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
    /// The task management / canteen / export pages over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence and behind each page's module (the tests' helper pages).
    /// </summary>
    public class TasksCanteenExportsRound2Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Control-name prefix of the selection tree; with "$focus" appended it posts a single
        /// focused node, with "$sel" the checked nodes, and TreeNode reads node values under
        /// either.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        /// <summary>
        /// xUnit builds the fixture once for the class and passes the same instance to each test's
        /// constructor.
        /// </summary>
        private readonly PortalSite _site;

        public TasksCanteenExportsRound2Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void TaskMovements_RefuseNoEmployee_AddTwoEmployeesTaskStarts_AndListThemPerEmployee()
        {
            // The licence string sets a user limit and enables the task module for this browser's
            // session.
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // A task (with its required unit) whose code the movement's work code names.
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // The grid's NEW postback opens an edit row and UPDATE saves it with the unit's name
            // in editor E3; the unit must exist before the task, whose unit combo offers it.
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Hour" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            // Option turns each combo's visible text into its posted value, so the task is saved
            // under the unit just made and with code 41.
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Painting" }, { "ASPxTextBoxCode", "41" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Hour") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            });
            // AddEmployees returns one id per name, and the test takes ids[i] as the id of the
            // i-th name.
            var ids = AddEmployees(browser, "Nuno Tarefa", "Olga Tarefa");
            // The panel's work codes are the session's task table, loaded at sign-in (the details page saves through SQL).
            browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");

            // With no tree node focused, New is refused with an alert instead of opening the
            // panel.
            var refused = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string>());
            Assert.Contains("You must select the employee you want to look.", Alerts(refused.Html));

            // Movements are dated the first of the current month, so the month consult below finds
            // them whatever today's date is.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            foreach (var (id, time) in new[] { (ids[0], "08:30"), (ids[1], "09:45") })
            {
                // Focusing one employee makes New emit the script that opens the add-movement
                // panel, which is then loaded as its own page; each employee gets one movement at
                // a distinct time.
                var opened = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                Assert.Contains("showPanelNew();", opened.Html);
                var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                // In task mode the panel offers only the task start and stop types.
                Assert.DoesNotContain("Entry", Select(panel, "ASPxComboBoxType"));
                // The work code is posted as the option value of the task's name, tying the
                // movement to that task.
                var saved = browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", "Painting") }
                });
                Assert.Contains("Successfully added movement", Alerts(saved.Html));
            }

            // The month is named in the invariant culture, matching the consult combo's option
            // text.
            var month = day.ToString("MMMM", CultureInfo.InvariantCulture);
            // Each employee is consulted separately: the first must list only 08:30 and the second
            // 09:45, so the listing is per employee.
            var first = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { Tree + "$focus", ids[0] }, { "ASPxComboBoxMonth", month } });
            Assert.Contains("08:30 - Painting", first.Html);
            Assert.DoesNotContain("09:45 - Painting", first.Html);
            var second = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { Tree + "$focus", ids[1] }, { "ASPxComboBoxMonth", month } });
            Assert.Contains("09:45 - Painting", second.Html);
        }

        [Fact]
        public void CanteenReservations_AMenuBuiltForADay_IsReservedByTwoEmployees_AndListedWithTheirNames()
        {
            // Plate type, plate and menu are made in that order because each page picks from what
            // the previous one saved.
            var browser = _site.Licensed("UsersLimit=50&ModuleCanteen=true");
            Assert.Contains("Tipo de prato adicionado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenPlatesTypeCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Dessert" } }).Html));
            // The plate page's tree lists the plate types; the new type's node value is posted as
            // the plate's focused node.
            var type = TreeNode(browser.Get("/Canteen/CanteenPlatesCreateEdit.aspx"), "Dessert");
            Assert.Contains("Prato adicionado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenPlatesCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Fruit salad" }, { Tree + "$focus", type } }).Html));
            // The menu runs 12:00 to 23:00 and needs one day's notice both to reserve and to
            // cancel.
            Assert.Contains("Menu adicionado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenMenuCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Supper" }, { "ASPxTimeEditStartTime", "12:00" }, { "ASPxTimeEditEndTime", "23:00" },
                { "ASPxSpinEditMinNumberDaysToMakeReservation", "1" }, { "ASPxSpinEditMinNumberOfDaysToCancel", "1" }
            }).Html));

            // The menu's plate on the Sunday of the month's last week (after the one-day reservation notice).
            var build = browser.Get("/Canteen/CanteenMenuBuild.aspx");
            // The menu's combo value, reused on the build, reservation and list pages.
            var menu = Option(build, "ASPxComboBoxMenu", "Supper");
            // Every option value in the week combo is captured and the last one kept, so a combo
            // of five or six weeks yields its final week.
            var week = Regex.Matches(Select(build, "ASPxComboBoxWeek"), "<option[^>]*value=\"([^\"]+)\"").Cast<Match>().Last().Groups[1].Value;
            var fields = new Dictionary<string, string> { { "ASPxComboBoxMenu", menu }, { "ASPxComboBoxWeek", week }, { "ASPxComboBoxDate", "6" }, { "ASPxSpinEditSubmenuNumber", "1" } };
            // Without a plate checked the build is refused; the same fields dictionary is reused
            // afterwards with the plate added.
            Assert.Contains("Tem de escolher pelo menos um prato!", Alerts(browser.Submit(build, "ASPxButtonAddMenu", fields).Html));
            fields[Tree + "$sel"] = TreeNode(build, "Fruit salad");
            // The second add is posted from a freshly loaded page, and the response shows the
            // plate as a cell text.
            var built = browser.Submit(browser.Get("/Canteen/CanteenMenuBuild.aspx"), "ASPxButtonAddMenu", fields);
            Assert.Contains(">Fruit salad<", built.Html);

            var ids = AddEmployees(browser, "Paula Cantina", "Quim Cantina");
            // An employee focused but no menu chosen is refused on consult.
            Assert.Contains("Tem de escolher um menu!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenMenuReservation.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { Tree + "$focus", ids[0] } }).Html));
            foreach (var id in ids)
            {
                var page = browser.Get("/Canteen/CanteenMenuReservation.aspx");
                // Each employee consults the same menu and week from a fresh page.
                var consulted = browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxComboBoxMenu", menu }, { "ASPxComboBoxWeek", week }, { Tree + "$focus", id } });
                Assert.Contains("Fruit salad", consulted.Html);
                // The reserve image button's full name is read from the consult's first row, R0,
                // whatever its column number.
                var reserve = Regex.Match(consulted.Html, "name=\"([^\"]*R0C\\d+\\$ImageMakereservation)\"").Groups[1].Value;
                // ClickImage posts the consulted page's fields with the button's coordinates and
                // returns the raw response HTML.
                var reserved = ClickImage(browser, consulted, reserve);
                Assert.Contains("Reserva feita com sucesso!", Alerts(reserved));
                // Reserved now: the row offers the cancel button instead.
                Assert.DoesNotContain("ImageMakereservation", reserved);
                Assert.Contains("ImageCancelReservation", reserved);
            }

            // The reservation list for the menu and week, across all employees.
            var list = browser.Submit(browser.Get("/Canteen/ListCanteenMenuReservation.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxComboBoxMenu", menu }, { "ASPxComboBoxWeek", week } });
            Assert.Contains(">Paula Cantina<", list.Html);
            Assert.Contains(">Quim Cantina<", list.Html);
            // Exactly two plate cells, one per reservation, so neither employee was listed twice
            // or missed.
            Assert.Equal(2, Regex.Matches(list.Html, ">Fruit salad<").Count);
        }

        /// <summary>The menu builder's weeks for a month of this year that reaches a sixth Monday-to-Sunday week: all six are
        /// offered, the last one ending in the next month.</summary>
        [Fact]
        public void CanteenMenuBuild_AMonthOfSixWeeksListsAllItsWeeks()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleCanteen=true");
            var year = DateTime.Today.Year;
            // Picks the first month whose Monday-based offset of day 1 plus its day count passes
            // 35, spilling into a sixth week: a 31-day month starting on Saturday gives 5 + 31 =
            // 36; First throws if no month qualifies.
            var month = Enumerable.Range(1, 12).First(m => ((int)new DateTime(year, m, 1).DayOfWeek + 6) % 7 + DateTime.DaysInMonth(year, m) > 35);
            var page = browser.Get("/Canteen/CanteenMenuBuild.aspx");
            // Changing the month combo posts back with the option value of the month's invariant
            // name, and the response carries the refreshed week combo.
            var chosen = browser.PostBack(page, "ASPxComboBoxMonth", "", new Dictionary<string, string>
            {
                { "ASPxComboBoxMonth", Option(page, "ASPxComboBoxMonth", new DateTime(year, month, 1).ToString("MMMM", CultureInfo.InvariantCulture)) }
            });
            var last = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            // Steps back from the month's last day to its Monday: a last day on Wednesday has
            // DayOfWeek 3, and (3 + 6) % 7 = 2 gives two days back.
            var lastMonday = last.AddDays(-(((int)last.DayOfWeek + 6) % 7));
            var weeks = Select(chosen, "ASPxComboBoxWeek");
            Assert.Equal(6, Regex.Matches(weeks, "<option").Count);
            // The last option reads that Monday and the Sunday six days later as dd-MM-yyyy, the
            // Sunday falling in the next month.
            Assert.Matches(">\\s*" + lastMonday.ToString("dd-MM-yyyy") + " - " + lastMonday.AddDays(6).ToString("dd-MM-yyyy") + "\\s*<", weeks);
        }

        [Fact]
        public void ReportExpensesByEmployees_RefusesNoEmployee_AndGivesEachChosenEmployeesExpenses()
        {
            var browser = _site.Licensed("UsersLimit=50");
            // Three employees, of whom only the first two are chosen for the report, so the
            // third's expense must stay out.
            var ids = AddEmployees(browser, "Rosa Custo", "Sara Custo", "Tiago Custo");
            var types = browser.PostBack(browser.Get("/Employees/ExpenseTypes.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // In the expense types grid the type name goes in editor E2.
            browser.PostBack(types, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", "Tolls" } });
            foreach (var (employee, value, description) in new[] { (ids[0], "7.5", "Motorway A1"), (ids[1], "3", "Bridge"), (ids[2], "9", "Not chosen") })
            {
                var page = browser.Get("/Employees/ExpenseDetails.aspx");
                Assert.Contains("Despesa gravada com sucesso!", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditRequestedValue", value }, { "ASPxComboBoxExpenseTypes", Option(page, "ASPxComboBoxExpenseTypes", "Tolls") },
                    { "ASPxMemoDescription", description }, { Tree + "$focus", employee }
                }).Html));
            }

            var form = browser.Get("/Employees/ReportExpensesByEmployees.aspx");
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var range = new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } };
            // This Submit overload posts the tree's checked-node name once per array value; an
            // empty array leaves no node checked, and the report is refused.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(form, "ASPxButtonReport", range, Tree + "$sel", new string[0]).Html));

            // Both range ends are today, the day the expenses were saved.
            var report = browser.Submit(form, "ASPxButtonReport", range, Tree + "$sel", new[] { ids[0], ids[1] });
            // Keeps the HTML from the report div onwards and turns each tag into "|", so cells
            // read as text between runs of pipes, for example "Tolls||Bridge||3,0".
            var rows = Regex.Replace(Regex.Match(report.Html, "<div class=\"xr-report\".*", RegexOptions.Singleline).Value, "<[^>]+>", "|");
            // The amount may print with a comma or a point as decimal separator.
            Assert.Matches("Rosa Custo.*Tolls\\|+Motorway A1\\|+7[,.]5", rows);
            Assert.Matches("Sara Custo.*Tolls\\|+Bridge\\|+3[,.]0", rows);
            Assert.DoesNotContain("Not chosen", rows);
        }

        [Fact]
        public void PhcExport_RefusesAnEmptyTable_AndWritesALinePerAbsenceOfTheChosenEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            // Signed in as admin without a licence, the helper page must answer "ok" before the
            // export licence is applied.
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Two employees from the EmployeesTimeTests helper, whose returned values are posted
            // as the tree's checked nodes.
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Ugo Phc"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Vera Phc") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The absence falls on the second day of the current month, inside the export range
            // below.
            var day = first.AddDays(1).ToString("yyyy-MM-dd");
            // One absence form post covers both employees through the tree's checked nodes.
            var added = browser.Submit(browser.Get("/AbsencesVacations/FormNewAbsences.aspx"), "ButtonNew", new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } }, Tree + "$sel", ids);
            Assert.Contains("The employees absence has been added.", Alerts(added.Html));

            var page = browser.Get("/ImportExport/Phc.aspx");
            // Create before any consult has no rows to write.
            Assert.Contains("The table has no data.", Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>()).Html));
            // The range spans the whole current month: its first day to the day before the next
            // month's first.
            var range = new Dictionary<string, string> { { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }, { "ASPxRadioButtonList1", "2" } };
            // The consult fills the table from the range and employees; its response is the page
            // Create is then submitted from.
            var consulted = browser.Submit(page, "ButtonImport", range, Tree + "$sel", ids);
            Assert.Contains("Ugo Phc", consulted.Html);
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", Alerts(created.Html));
            // The download link is read from the window.open call and fetched by path and query
            // within the same browser session.
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            // Splitting on both '\r' and '\n' with empty entries removed leaves no blank lines
            // from CRLF endings, so two absences give two lines.
            var lines = file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            // company, 11-digit number, 20-wide name, the day, type 01 (absence), the schedule's 8 work hours ("8,00"), factor 0.
            Assert.Matches("(?m)^\\S{3} \\d{11} Ugo Phc {13} " + day + " 01 0000000800 0000000000 ", file);
            Assert.Matches("(?m)^\\S{3} \\d{11} Vera Phc {12} " + day + " 01 0000000800 0000000000 ", file);
        }

        /// <summary>Choosing a month of this year with one week more than its days 1, 8, 15, ... fall in (a five-week
        /// February, a six-week month) lists all its weeks in the week box, the last one too.</summary>
        [Fact]
        public void ListCanteenMenuReservation_AMonthWithOneWeekMore_ListsAllItsWeeks()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleCanteen=true");
            var year = DateTime.Now.Year;
            // Counts the Monday-based week rows a month touches, rounding up: a 28-day February
            // starting on Tuesday gives (1 + 28 + 6) / 7 = 5.
            Func<int, int> weeks = m => ((((int)new DateTime(year, m, 1).DayOfWeek + 6) % 7) + DateTime.DaysInMonth(year, m) + 6) / 7;
            // Chooses the first month whose last week starts after day 1 + 7 × (weeks − 1), so
            // stepping through days 1, 8, 15, ... misses it: for that February, 29 > 28.
            var month = Enumerable.Range(1, 12).First(m => (weeks(m) - 1) * 7 + 1 > DateTime.DaysInMonth(year, m));
            var last = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            var page = browser.Get("/Canteen/ListCanteenMenuReservation.aspx");
            // The month is posted by its invariant name directly rather than through Option.
            var chosen = browser.PostBack(page, "ASPxComboBoxMonth", "", new Dictionary<string, string> { { "ASPxComboBoxMonth", CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month) } });
            Assert.Equal(HttpStatusCode.OK, chosen.Status);
            // The last week's Monday, found as in the test above, must begin one of the week
            // options.
            Assert.Matches(">\\s*" + last.AddDays(-(((int)last.DayOfWeek + 6) % 7)).ToString("dd-MM-yyyy") + " - ", Select(chosen, "ASPxComboBoxWeek"));
        }

        /// <summary>
        /// The helper page adds the named employees and answers with one line per employee.
        /// </summary>
        private static string[] AddEmployees(Browser browser, params string[] names)
        {
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
            return added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Posts the form as a click on the image button named <paramref name="name"/> (its .x/.y coordinates).</summary>
        private static string ClickImage(Browser browser, Page page, string name)
        {
            // All current form fields are posted, so view state and the chosen menu and week go
            // with the click.
            var fields = page.Fields().ToList();
            fields.Add(new KeyValuePair<string, string>(name + ".x", "1"));
            fields.Add(new KeyValuePair<string, string>(name + ".y", "1"));
            // Each key and value is URL-encoded, and a null value is sent empty.
            var body = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value ?? "")));
            // The client shares the browser's cookie container, so the post runs in the signed-in
            // session; the body comes back as a string, not a Page.
            using (var client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { CookieContainer = browser.Cookies }))
                return client.PostAsync(page.Url, new System.Net.Http.StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The value of the SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string text)
        {
            // Matches the radio or check box input under the tree's name followed directly by the
            // text; with no match the result is an empty string.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(Tree) + "\\$(?:focus|sel)\" value=\"([^\"]*)\" />" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        private static string Select(Page page, string id)
        {
            // Returns the inner HTML of the select whose name ends in "$" plus the id, matched
            // non-greedily so only that select's options are taken; empty when there is none.
            return Regex.Match(page.Html, "<select name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        }

        private static string Option(Page page, string id, string text)
        {
            // The option text is trimmed by the pattern and HTML-decoded before comparing, so
            // entities such as &amp; still match; First throws when no option's text matches.
            return Regex.Matches(Select(page, id), "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*([^<]*?)\\s*</option>").Cast<Match>()
                .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value;
        }

        private static List<string> Alerts(string html)
        {
            // Collects each alert title from the page script, a single-quoted string with
            // backslash escapes; only \' is turned back into a quote.
            return Regex.Matches(html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\\'", "'")).ToList();
        }
    }
}
