/*
 * Drives the portal end to end over HTTP as the administrator and covers schedule sequences, the
 * work-city, zone and service-scale panels of data assignment, schedule swaps, and the exceptions
 * and overtime summaries. Each test fills forms through Browser's Get, Submit and PostBack, then
 * checks the alert text and regex matches on the returned grid markup. Four helpers at the end are
 * shared. Assign pages the assignment grid until every employee is visible and then applies an
 * action, Option turns a select's visible text into its value, Rows cuts one grid's markup out of
 * a page, and PostForm sends a raw form post. The fixture's data persists between tests, so every
 * test creates employees, plans and items under its own names and finds its rows by those names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// Schedule sequences, the data assignment panels with their own path, service scales and the exceptions and
    /// overtime summaries, over HTTP through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class EmployeesTimeRound4Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Shared by every test in the class through IClassFixture, so the site, its database rows
        /// and anything one test creates remain visible to the others; nothing here removes data.
        /// </summary>
        private readonly PortalSite _site;

        /// <summary>
        /// xUnit passes in the single PortalSite instance it built for this class.
        /// </summary>
        public EmployeesTimeRound4Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void ScheduleSequence_RefusesNoCode_StoresItsDays_AndTheApplyGivesThePlanTheEditedDaysInTurn()
        {
            var browser = _site.SignIn("admin", "admin");
            // The licence test page must answer exactly "ok" after turning the scales module on;
            // otherwise the sequence pages below are not available.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleScales=true").Html.Trim());
            var id = EmployeeOnAPlan(browser, "Sq One"); // "Plan Sq One": "Day Sq One" on every day of the month
            // A night schedule that crosses midnight (22:00 to 06:00, eight work hours) becomes
            // the schedule later placed on the sequence's first day.
            Assert.Contains("Daily plan successfully added", Alerts(browser.Submit(browser.Get("/Schedules/ScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Night Sq" }, { "ASPxTimeEditEntryHour", "22:00" }, { "ASPxTimeEditExitHour", "06:00" }, { "ASPxTimeEditWorkHours", "08:00" },
                { "ASPxCheckBoxAtive", "on" }, { "ASPxCheckBoxAvailableToAll", "on" }
            })));

            // A new sequence of two days, saved in the post that gives its number of days: both days are stored.
            var details = browser.Get("/SequentialScales/ScheduleSequenceDetails.aspx");
            // The code is left empty on purpose to draw the validation alert; the same dictionary
            // is then posted again with the code filled in.
            var values = new Dictionary<string, string> { { "ASPxTextBoxCode", "" }, { "ASPxTextBoxName", "Seq Two" }, { "ASPxSpinEditNumberDays", "2" }, { "ASPxCheckBoxEnable", "on" } };
            Assert.Contains("You have to fill the code field.", Alerts(browser.Submit(details, "ButtonNew", values)));
            values["ASPxTextBoxCode"] = "SQ2";
            Assert.Contains("Scale sequential added successfully", Alerts(browser.Submit(details, "ButtonNew", values)));

            // Its first day edited to the night schedule (the list's edit opens the details on the row's key).
            var list = browser.Get("/SequentialScales/ScheduleSequenceList.aspx");
            // The grid's hidden selshown field holds the visible rows' keys, HTML-encoded and
            // joined by a control separator, so keys[n] is the key of visible row n.
            var keys = WebUtility.HtmlDecode(Regex.Match(list.Html, "ASPxGridView1\\$selshown\" value=\"([^\"]*)\"").Groups[1].Value).Split('\u001f');
            // Finds the Edit link in the row that contains "Seq Two"; the tempered pattern stops
            // at the row's closing tag, so the captured EDIT index always belongs to that row. For
            // example, "EDIT|3" gives row 3, and keys[3] is then the sequence's id.
            var row = int.Parse(Regex.Match(list.Html, "EDIT\\|(\\d+)&#39;\\); return false;\">Edit</a>(?:(?!</tr>).)*>Seq Two<", RegexOptions.Singleline).Groups[1].Value);
            details = browser.Get("/SequentialScales/ScheduleSequenceDetails.aspx?idScheduleSequence=" + keys[row]);
            // The option value of "Night Sq" is read from the schedules page's combo box and
            // posted as the grid editor's value.
            var night = Option(browser.Get("/Schedules/Default.aspx"), "ASPxComboBoxEditScheduleMain", "Night Sq");
            // Opens the sequence's first day (row 0) for editing. UPDATE then sets editor E2 to
            // the night schedule, and ButtonNew saves the whole sequence. The second day is never
            // edited, so it keeps no schedule.
            var editing = browser.PostBack(details, "ASPxGridViewSequentialScales", "EDIT|0", new Dictionary<string, string>());
            var edited = browser.PostBack(editing, "ASPxGridViewSequentialScales", "UPDATE", new Dictionary<string, string> { { "ASPxGridViewSequentialScales$E2", night } });
            Assert.Contains("Calendar sequential changed successfully", Alerts(browser.Submit(edited, "ButtonNew", new Dictionary<string, string>())));

            // Applied (cyclic, from its first day) to the month's first three days: night, no schedule, night.
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var apply = browser.Get("/Schedules/ScheduleSequenceApply.aspx");
            // Three days are applied, from the first to first+2, with all eight repeat boxes
            // (values 1 to 8) sent. The two-day sequence cycles from its first day: day 1 is
            // night, day 2 is empty, and day 3 wraps back to night.
            Assert.Contains("Were updated 3 Monthly days scale set", Alerts(browser.Submit(apply, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxScheduleSequence", Option(apply, "ASPxComboBoxScheduleSequence", "Seq Two") }, { "ASPxComboBoxScale", Option(apply, "ASPxComboBoxScale", "Plan Sq One") },
                { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddDays(2).ToString("yyyy-MM-dd") }
            }, "listBoxDaysToRepeat", Enumerable.Range(1, 8).Select(d => d.ToString()))));

            // The monthly report is limited to the one employee by posting that employee's id in
            // the selection tree.
            var report = Rows(browser.Submit(browser.Get("/Schedules/ReportSchedulesMonthWithTotals.aspx"), "ASPxButtonReport", new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel", new[] { id }));
            // Takes the text of each cell in the "Sq One" row; cells that hold nested markup do
            // not match and are left out.
            var cells = Regex.Matches(Regex.Match(report, "<tr[^>]*>(?:(?!</tr>).)*>Sq One<.*?</tr>", RegexOptions.Singleline).Value, "<td[^>]*>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // The last DaysInMonth cells are taken as the day columns. For a 30-day month in a
            // 35-cell row, the first 5 cells are skipped and the day columns begin at the sixth.
            var days = cells.Skip(cells.Count - DateTime.DaysInMonth(first.Year, first.Month)).ToList();
            Assert.Equal(new[] { "N", "", "N" }, days.Take(3));
            // Every day after the third keeps the plan's day schedule, shown as D and possibly
            // prefixed by "H-".
            Assert.All(days.Skip(3), d => Assert.Matches("^(H-)?D$", d));
        }

        [Fact]
        public void WorkCityPanel_RefusesNoCity_AndANewPeriodCutsTheOverlappingOneOfBothEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            // Each city is added through the grid's NEW and UPDATE callbacks, with the name in
            // editor E2; no alert is checked here.
            foreach (var city in new[] { "Porto", "Braga" })
            {
                var cities = browser.PostBack(browser.Get("/AuxiliaryTables/Cities.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
                browser.PostBack(cities, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", city } });
            }
            browser = _site.SignIn("admin", "admin"); // the session's city list is read at sign-in
            var ids = AddEmployees(browser, "City One", "City Two");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Day(d) is day d of the current month in ISO form, so Day(1) is the first and Day(20)
            // is the twentieth.
            string Day(int d) => first.AddDays(d - 1).ToString("yyyy-MM-dd");

            // Applying action 16 to both employees makes the assignment page emit the script that
            // opens the work-city panel.
            Assert.Contains("showPanelWorkCity();", Assign(browser, 16, ids).Html);
            var panel = browser.Get("/Employees/PanelWorkCity.aspx");
            // With the dates given but no city chosen, the panel refuses to save.
            Assert.Contains("The field City of work is required.", Alerts(browser.Submit(panel, "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", Day(1) }, { "ASPxDateEditEndDate", Day(20) } })));
            Assert.Contains("Changed successfully.", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxWorkCity", Option(panel, "ASPxComboBoxWorkCity", "Porto") }, { "ASPxDateEditStartDate", Day(1) }, { "ASPxDateEditEndDate", Day(20) }
            })));
            // The action is applied to both employees again before the second save, and the panel
            // page fetched earlier is reused for that post.
            Assign(browser, 16, ids);
            // Braga runs from day 10 to day 25 and overlaps Porto's period from day 1 to day 20.
            Assert.Contains("Changed successfully.", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxWorkCity", Option(panel, "ASPxComboBoxWorkCity", "Braga") }, { "ASPxDateEditStartDate", Day(10) }, { "ASPxDateEditEndDate", Day(25) }
            })));

            // Porto now ends the day before Braga starts (end, city, start).
            string Shown(int d) => first.AddDays(d - 1).ToString("dd/MM/yyyy") + " 00:00:00";
            // The grid cells read end date, city, start date. Porto must now end on day 9 (one day
            // before Braga's start) and still start on day 1, while Braga keeps 10 to 25. The
            // count of two shows that no third period was created.
            foreach (var id in ids)
            {
                var periods = Rows(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ASPxGridViewEmployeeWorkCity");
                Assert.Matches(Shown(9) + "</td><td[^>]*>Porto</td><td[^>]*>" + Shown(1) + "<", periods);
                Assert.Matches(Shown(25) + "</td><td[^>]*>Braga</td><td[^>]*>" + Shown(10) + "<", periods);
                Assert.Equal(2, Regex.Matches(periods, ">(Porto|Braga)</td>").Count);
            }
        }

        /// <summary>Zones, tasks and document types share one path: the employee's "all" flag, then a link row for each
        /// chosen item the employee lacks.</summary>
        [Fact]
        public void ZonesPanel_RefusesNoZone_AndLinksEachChosenZoneOnceToBothEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            // Both zones are created active through the zone details page before the new sign-in.
            foreach (var zone in new[] { "Zone A", "Zone B" })
                Assert.Contains("Zones added successfully.", Alerts(browser.Submit(browser.Get("/Zones/ZoneDetails.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxTextBoxName", zone }, { "ASPxCheckBoxActive", "on" } })));
            browser = _site.SignIn("admin", "admin"); // the session's zone list is read at sign-in
            var ids = AddEmployees(browser, "Zone One", "Zone Two");

            // Action 13 opens the zones panel for both employees.
            Assert.Contains("showPanelZones();", Assign(browser, 13, ids).Html);
            var panel = browser.Get("/Employees/PanelZones.aspx");
            var a = Option(panel, "listBoxZones", "Zone A");
            var b = Option(panel, "listBoxZones", "Zone B");
            // Posting with no zone ticked in the list box gives the "Select zone" alert.
            Assert.Contains("Select zone", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>())));
            // The first save links Zone A. The second save sends A and B, and the checks below
            // require A to appear exactly once per employee, so a zone an employee already has is
            // not linked again.
            Assert.Contains("Zones saved successfully.", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>(), "listBoxZones", new[] { a })));
            Assign(browser, 13, ids);
            Assert.Contains("Zones saved successfully.", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>(), "listBoxZones", new[] { a, b })));

            foreach (var id in ids)
            {
                var zones = Rows(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ASPxGridViewEmployeeZone");
                Assert.Equal(1, Regex.Matches(zones, ">Zone A</td>").Count);
                Assert.Equal(1, Regex.Matches(zones, ">Zone B</td>").Count);
            }
        }

        [Fact]
        public void ScheduleSwap_RefusesNoSecondEmployee_RequestsTheSwapOfBothDays_AndTheRequestIsApproved()
        {
            var browser = _site.SignIn("admin", "admin");
            // Each employee gets a separate plan, so each one's day-5 schedule has a distinct name
            // to compare.
            var ids = new[] { EmployeeOnAPlan(browser, "Swap One"), EmployeeOnAPlan(browser, "Swap Two") };
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 5);

            var page = browser.Get("/Schedules/SchedulesChangesBetweenEmployees.aspx");
            // Only the first tree has a focused employee, which triggers the "select the employee"
            // alert.
            var values = new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "SelectionTree1$ddNodes$TreeDeps$focus", ids[0] } };
            Assert.Contains("You must select the employee you want to look.", Alerts(browser.Submit(page, "ButtonChange", values)));
            values["SelectionTree2$ddNodes$TreeDeps$focus"] = ids[1];
            // Consulting with both employees filled in shows each one's schedule for day 5 in the
            // read-only text boxes.
            var shown = browser.Submit(page, "ASPxButtonConsult", values);
            Assert.Equal("Day Swap One", Page.Attribute(shown.Tag("ASPxTextBoxEmployee1Schedule"), "value"));
            Assert.Equal("Day Swap Two", Page.Attribute(shown.Tag("ASPxTextBoxEmployee2Schedule"), "value"));
            Assert.Contains("Change was successful", Alerts(browser.Submit(shown, "ButtonChange", values)));

            // The pending requests list it (date, requester, each employee with the schedule of the day); approving takes it off.
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.AddDays(-4).ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.AddMonths(1).AddDays(-5).ToString("yyyy-MM-dd") } };
            // The period runs from day 1 (day 5 minus 4) to the month's last day. For example, 5
            // March plus one month is 5 April, and minus five days is 31 March.
            var list = browser.Submit(browser.Get("/Schedules/SchedulesChangesRequestsList.aspx"), "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // The request row shows the date, the requester (Administrator), then each employee
            // followed by that employee's schedule for the day.
            Assert.Matches(day.ToString("dd/MM/yyyy") + " 00:00:00</td><td[^>]*>Administrator</td><td[^>]*>Swap One</td><td[^>]*>Day Swap One</td><td[^>]*>Swap Two</td><td[^>]*>Day Swap Two</td>", Rows(list));
            // Takes the name of the approve image button on the first grid row (R0) of the list.
            var approve = Regex.Match(Rows(list), "name=\"([^\"]*\\$R0C\\d+\\$ButtonAprovar)\"").Groups[1].Value;
            var fields = list.Fields();
            var tree = list.NameOf("SelectionTree$ddNodes$TreeDeps$sel");
            // The selection tree field is taken out of the dictionary and added back once per id
            // in the concatenation below, because a dictionary can hold only one value per key.
            fields.Remove(tree);
            // The .x and .y pair is what a browser posts for an image-button click, and it is the
            // only way the page sees the approval.
            fields[approve + ".x"] = "1";
            fields[approve + ".y"] = "1";
            var approved = PostForm(browser, list, fields.Concat(ids.Select(id => new KeyValuePair<string, string>(tree, id))));
            // After the approval the request is no longer pending, so the same query returns the
            // no-data alert.
            Assert.Contains("Do not exist data for selected employees and interval.", Alerts(approved));
        }

        [Fact]
        public void ScaleServicePlanning_RefusesNoSchedule_ListsTheServiceEmployees_AndSetsADayOfEach()
        {
            var browser = _site.SignIn("admin", "admin");
            // The service scale pages need both the scales module and its services option turned
            // on.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleScales=true&ModuleScalesServices=true").Html.Trim());
            // The second employee has no plan of their own; the service scale is what assigns them
            // a schedule below.
            var ids = new[] { EmployeeOnAPlan(browser, "Svc One"), AddEmployees(browser, "Svc Two")[0] };
            // Uses the first employee's day schedule as the service's only schedule.
            var schedule = Option(browser.Get("/Schedules/Default.aspx"), "ASPxComboBoxEditScheduleMain", "Day Svc One");

            // A service whose one schedule may be used on every day (the week's and the holidays' boxes ticked).
            var service = browser.PostBack(browser.Get("/ServiceScales/ScaleServiceDetails.aspx"), "ASPxGridViewSchedules", "NEW", new Dictionary<string, string>());
            // E4 is the schedule's editor and E5 is posted as "1"; the loop ticks eight more
            // editors by number.
            var row = new Dictionary<string, string> { { "ASPxGridViewSchedules$E4", schedule }, { "ASPxGridViewSchedules$E5", "1" } };
            foreach (var day in new[] { 1, 2, 7, 8, 9, 10, 11, 12 })
                row["ASPxGridViewSchedules$E" + day] = "on";
            service = browser.PostBack(service, "ASPxGridViewSchedules", "UPDATE", row);
            Assert.Contains("Added successfully", Alerts(browser.Submit(service, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Svc Plan" }, { "ASPxTextBoxDescr", "plan" } })));

            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Action 19 opens the service-scale panel for both employees.
            Assert.Contains("showPanelScalesServices();", Assign(browser, 19, ids).Html);
            var panel = browser.Get("/Employees/PanelScalesServices.aspx");
            // The period is the whole current month, from the first day to the day before the next
            // month's first.
            var month = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            // Without a chosen scale, the panel answers with the schedule alert.
            Assert.Contains("Please select a schedule.", Alerts(browser.Submit(panel, "ButtonSave", month)));
            month["ASPxComboBoxScale"] = Option(panel, "ASPxComboBoxScale", "Svc Plan");
            Assert.Contains("Schedules saved successfully", Alerts(browser.Submit(panel, "ButtonSave", month)));

            // The planning of the month's first week lists both; a cell's callback gives the third day the service's schedule.
            var planning = browser.Get("/Schedules/ScaleServicePlanning.aspx");
            var week = new Dictionary<string, string>
            {
                { "ASPxComboBoxScalesServices", Option(planning, "ASPxComboBoxScalesServices", "Svc Plan") },
                { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddDays(6).ToString("yyyy-MM-dd") }
            };
            var listed = browser.Submit(planning, "ASPxButtonConsult", week);
            // Days returns the markup of one employee's row in the scales grid, kept within that
            // single row by the tempered pattern.
            string Days(Page page, string name) => Regex.Match(Rows(page, "ASPxGridViewScales"), "<tr[^>]*>(?:(?!</tr>).)*>" + name + "<.*?</tr>", RegexOptions.Singleline).Value;
            // Before any cell callback, neither employee has a D cell in the first week.
            Assert.DoesNotMatch("<td[^>]*>D</td>", Days(listed, "Svc One") + Days(listed, "Svc Two"));
            // Each callback's argument is a JSON object with the schedule, the employee and the
            // third day of the month, which sets that one cell.
            foreach (var id in ids)
                listed = browser.PostBack(listed, "ASPxGridViewScales", "{\"idSchedule\":\"" + schedule + "\",\"idEmployee\":\"" + id + "\",\"date\":\"" + first.AddDays(2).ToString("yyyy-MM-dd") + "\"}", new Dictionary<string, string>());
            // The week is consulted again so the grid reflects the callbacks; each employee then
            // shows exactly one D.
            listed = browser.Submit(listed, "ASPxButtonConsult", week);
            foreach (var name in new[] { "Svc One", "Svc Two" })
                Assert.Single(Regex.Matches(Days(listed, name), "<td[^>]*>D</td>"));
        }

        /// <summary>A day recalculated before its clockings and again after them: the second result replaces the first
        /// (a stored row read back is updated, not added again); one employee's day misses its exit, the other's has 3 extra hours.</summary>
        [Fact]
        public void ExceptionsAndOvertime_RefuseNoEmployee_ListTheMissingExitOfOne_AndTheExtraHoursOfTheOther()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Exc One"), EmployeeOnAPlan(browser, "Exc Two") };
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } };
            // This first recalculation runs before any clocking exists, so it stores a result for
            // the day that the second run has to replace.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // Exc One clocks only an entry at 09:00, and Exc Two clocks 09:00 to 20:00.
            foreach (var (id, times) in new[] { (ids[0], new[] { ("09:00", "Entry work") }), (ids[1], new[] { ("09:00", "Entry work"), ("20:00", "Exit work") }) })
            {
                // ASPxButtonNew with the employee focused in the tree sets who the add-movement
                // panel below works on.
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
                foreach (var (time, type) in times)
                {
                    var add = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    Assert.Contains("Successfully added movement", Alerts(browser.Submit(add, "ButtonSave",
                        new Dictionary<string, string> { { "ASPxDateEdit", day }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(add, "ASPxComboBoxType", type) } })));
                }
            }
            // The second recalculation sees the new clockings.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            var exceptions = browser.Get("/Attendance/ShowExceptions.aspx");
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(exceptions, "ASPxButtonConsult", period)));
            var listed = Rows(browser.Submit(exceptions, "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids), "gridExceptionList");
            // The exception row is: date, a number, the name, one cell of free text, an empty
            // cell, and the odd-movements message. Exc Two has both entry and exit, so it is not
            // listed.
            Assert.Matches(DateTime.Parse(day).ToString("dd/MM/yyyy") + " 00:00:00</td><td[^>]*>\\d+</td><td[^>]*>Exc One</td><td[^>]*>[^<]*</td><td[^>]*></td><td[^>]*>Employee has odd movements!</td>", listed);
            Assert.DoesNotContain("Exc Two", listed);

            var overtime = browser.Get("/Attendance/EmployeeOvertimeSummaryConsult.aspx");
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(overtime, "ButtonRefreshData", period)));
            var summary = Rows(browser.Submit(overtime, "ButtonRefreshData", period, "SelectionTree$ddNodes$TreeDeps$sel", ids), "ASPxGridViewSequentialScales");
            // Past the name, any cell and the date, nine more cells are skipped, and the next cell
            // must read 03:00 for Exc Two.
            Assert.Matches(">Exc Two</td><td[^>]*>[^<]*</td><td[^>]*>" + day + "</td>(?:<td[^>]*>[^<]*</td>){9}<td[^>]*>03:00</td>", summary);
            Assert.DoesNotContain("Exc One", summary);
        }

        /// <summary>The page's form posted with these fields (an image button's click posts its .x/.y, which Browser.Submit does not); the answer.</summary>
        internal static Page PostForm(Browser browser, Page page, IEnumerable<KeyValuePair<string, string>> fields)
        {
            // The post goes to the form's action, HTML-decoded and resolved against the page's own
            // URL.
            var action = WebUtility.HtmlDecode(Regex.Match(page.Html, "<form\\b[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value);
            // Keys and values are URL-encoded, and a null value is sent as an empty string.
            var body = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value ?? "")));
            // Using the browser's cookie container carries the signed-in session, so the post is
            // made as the same user.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies }))
            {
                // Blocks on the result. RequestUri is that of the final request after any redirect
                // HttpClient followed, and the returned page's Url is set from it.
                var response = client.PostAsync(new Uri(page.Url, action), new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
                return new Page { Url = response.RequestMessage.RequestUri, Status = response.StatusCode, Html = response.Content.ReadAsStringAsync().Result };
            }
        }

        /// <summary>The data assignment page with these employees ticked in its grid and the action numbered
        /// <paramref name="action"/> applied (the page then opens that action's panel).</summary>
        internal static Page Assign(Browser browser, int action, IEnumerable<string> ids)
        {
            // The ids are read once into a list because they are checked on every page and posted
            // at the end.
            var chosen = ids.ToList();
            var page = browser.Get("/Employees/EmployeesDataAssignment.aspx");
            // Posts PAGE callbacks until every id's selection checkbox appears in the markup,
            // stopping after page 29. If an id never appears, the form is still submitted.
            for (var p = 1; !chosen.All(id => page.Html.Contains("ASPxGridView1$sel\" value=\"" + id)) && p < 30; p++)
                page = browser.PostBack(page, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
            // The action number is posted as the combo box value and each id as a ticked row of
            // the grid.
            return browser.Submit(page, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", action.ToString() } }, "ASPxGridView1$sel", chosen);
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        internal static string Option(Page page, string id, string text)
        {
            // Matches the first select whose id ends with the given ID, and takes its body up to
            // the nearest closing tag.
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // The text is regex-escaped and may be padded by whitespace. When no option matches,
            // the result is an empty string.
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }

        /// <summary>The rows of the page's grid (ASPxGridView1 unless named).</summary>
        internal static string Rows(Page page, string grid = "ASPxGridView1")
        {
            // The grid is found by its name followed by the class attribute. When it is absent,
            // the result is an empty string, and otherwise the markup runs up to the next closing
            // table tag.
            var start = page.Html.IndexOf(grid + "\" class", StringComparison.Ordinal);
            return start < 0 ? "" : page.Html.Substring(start, page.Html.IndexOf("</table>", start, StringComparison.Ordinal) - start);
        }
    }
}
