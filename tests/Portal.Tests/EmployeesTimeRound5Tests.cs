/*
 * Tests drive the portal's pages over HTTP with one signed-in Browser per test. Each test creates
 * its own named employees, posts movements, swap requests or schedules, runs the work summary
 * recalculation where results depend on it, then reads the grid rows back with regular
 * expressions. An image-button click is imitated by posting the page's fields plus the button's
 * ".x" and ".y" coordinates. In that post the department tree field is removed and re-added once
 * per employee id, so that every selected employee is sent. Because one PortalSite is shared by
 * the class, distinct employee names keep each test's rows apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;
using static Portal.Tests.EmployeesTimeRound4Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The exceptions' edit panel, the schedule swap requests' status filter, the month and day work summaries and the
    /// automatic schedules, over HTTP through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class EmployeesTimeRound5Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// xUnit creates one PortalSite for the whole class and hands the same instance to every
        /// test's constructor, so data added by one test stays visible to the others.
        /// </summary>
        private readonly PortalSite _site;

        public EmployeesTimeRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Both employees' first day misses its exit; the edit button of the second one's exception opens the
        /// movements panel on that employee and day, and saving it marks that exception treated (no longer listed).</summary>
        [Fact]
        public void ShowExceptions_EditOpensTheRowsEmployeeAndDay_AndSavingThePanelTreatsThatException()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Edx One"), EmployeeOnAPlan(browser, "Edx Two") };
            // This is the first day of the current month in ISO form, which exists in every month.
            // Used as both start and end, it limits the period to that single day.
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } };
            // Only an entry is posted, with no exit, so that day has a missing exit to report once
            // the recalculation below has run over the same period and employees.
            foreach (var id in ids)
                AddMovements(browser, id, day, ("09:00", "Entry work"));
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            var listed = browser.Submit(browser.Get("/Attendance/ShowExceptions.aspx"), "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            var rows = Rows(listed, "gridExceptionList");
            Assert.Contains(">Edx One<", rows);
            // Singleline lets ".*?" cross line breaks, and the lazy match stops at the first edit
            // button after "Edx Two", which is that employee's row. If nothing matches, the group
            // is an empty string.
            var edit = Regex.Match(rows, ">Edx Two<.*?name=\"([^\"]*\\$ImageButtonEditPanel)\"", RegexOptions.Singleline).Groups[1].Value;
            var fields = listed.Fields();
            // Fields() holds one value per name, so the multi-valued tree field is dropped here
            // and appended again once for each id by the Concat below.
            var tree = listed.NameOf("SelectionTree$ddNodes$TreeDeps$sel");
            fields.Remove(tree);
            fields[edit + ".x"] = "1";
            fields[edit + ".y"] = "1";
            var opened = PostForm(browser, listed, fields.Concat(ids.Select(id => new KeyValuePair<string, string>(tree, id))));
            // The post-back answers with a script call that opens the panel; the panel's own page
            // is then fetched separately and must show the clicked row's employee only.
            Assert.Contains("showPanel();", opened.Html);

            var panel = browser.Get("/Attendance/PanelEditMoviments.aspx");
            Assert.Contains("Edx Two", panel.Html);
            Assert.DoesNotContain("Edx One", panel.Html);
            // Saving posts no changed field; the assertions below show the exception is then gone
            // for Edx Two only.
            Assert.Contains("Moves saved successfully", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>())));

            // The same one-day period and employees are consulted again, so any difference from
            // the first listing comes from the save.
            var again = Rows(browser.Submit(browser.Get("/Attendance/ShowExceptions.aspx"), "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids), "gridExceptionList");
            Assert.Contains(">Edx One<", again);
            Assert.DoesNotContain("Edx Two", again);
        }

        /// <summary>Two swap requests; the first approved from the pending list; the status filter lists the other as pending
        /// and the first as approved.</summary>
        [Fact]
        public void SchedulesChangesRequests_StatusFilterListsPendingAndApprovedRequestsApart()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Flt One"), EmployeeOnAPlan(browser, "Flt Two") };
            // Days 5 and 6 exist in every month, so the dates are valid whenever the test runs.
            var days = new[] { 5, 6 }.Select(d => new DateTime(DateTime.Now.Year, DateTime.Now.Month, d)).ToArray();
            foreach (var day in days)
            {
                // The two focus fields put one employee on each side of the swap. The same values
                // go to the consult and to the change, so the change acts on the day that was
                // shown.
                var values = new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "SelectionTree1$ddNodes$TreeDeps$focus", ids[0] }, { "SelectionTree2$ddNodes$TreeDeps$focus", ids[1] } };
                var shown = browser.Submit(browser.Get("/Schedules/SchedulesChangesBetweenEmployees.aspx"), "ASPxButtonConsult", values);
                Assert.Contains("Change was successful", Alerts(browser.Submit(shown, "ButtonChange", values)));
            }

            // The period runs from four days before day 5 to day 6, which is day 1 through day 6
            // and covers both requests.
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", days[0].AddDays(-4).ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", days[1].ToString("yyyy-MM-dd") } };
            var page = browser.Get("/Schedules/SchedulesChangesRequestsList.aspx");
            var pending = browser.Submit(page, "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // With no status chosen the list holds both requests, so Flt One's name appears twice.
            Assert.Equal(2, Regex.Matches(Rows(pending), ">Flt One</td>").Count);
            // "R0" picks the approve button of the grid's first row; the assertions below show
            // that row is the day-5 request.
            var approve = Regex.Match(Rows(pending), "name=\"([^\"]*\\$R0C\\d+\\$ButtonAprovar)\"").Groups[1].Value;
            var fields = pending.Fields();
            var tree = pending.NameOf("SelectionTree$ddNodes$TreeDeps$sel");
            fields.Remove(tree);
            fields[approve + ".x"] = "1";
            fields[approve + ".y"] = "1";
            var left = Rows(PostForm(browser, pending, fields.Concat(ids.Select(id => new KeyValuePair<string, string>(tree, id)))));
            // The list shows dates as dd/MM/yyyy, so the days are formatted the same way before
            // searching the rows.
            Assert.DoesNotContain(days[0].ToString("dd/MM/yyyy"), left);
            Assert.Contains(days[1].ToString("dd/MM/yyyy"), left);

            // The radio list value "1" switches the same page's consult to the other status, which
            // here lists the approved request only.
            period["ASPxRadioButtonList"] = "1";
            var approved = Rows(browser.Submit(page, "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids));
            Assert.Contains(days[0].ToString("dd/MM/yyyy"), approved);
            Assert.DoesNotContain(days[1].ToString("dd/MM/yyyy"), approved);
        }

        /// <summary>Two 8 h days: one employee works 09:00-18:00 and 09:00-13:00, the other 09:00-18:00 on the first only;
        /// the month summary refuses no employee and sums each one's days; the day list closes the second one's day only.</summary>
        [Fact]
        public void WorkSummaries_MonthSumsEachEmployeesDays_AndTheDayListClosesOneDay()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Sum One"), EmployeeOnAPlan(browser, "Sum Two") };
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } };
            // DateTime.Parse reads the ISO string back; adding one day gives the second day of the
            // month.
            var second = DateTime.Parse(day).AddDays(1).ToString("yyyy-MM-dd");
            AddMovements(browser, ids[0], day, ("09:00", "Entry work"), ("18:00", "Exit work"));
            AddMovements(browser, ids[0], second, ("09:00", "Entry work"), ("13:00", "Exit work"));
            AddMovements(browser, ids[1], day, ("09:00", "Entry work"), ("18:00", "Exit work"));
            // The recalculation spans both days so that the month summary sees all three worked
            // days.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", second } }, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            var month = browser.Get("/Attendance/EmployeeWorkResume.aspx");
            // The consult without any tree selection must be refused with an alert.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(month, "ASPxButtonConsult", new Dictionary<string, string>())));
            var summary = Rows(browser.Submit(month, "ASPxButtonConsult", new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel", ids));
            // After the name, two cells are skipped, then come the expected, worked, one skipped
            // and balance cells. Sum One's 09:00-18:00 day counts as 08:00 in these values, so
            // worked is 08:00 + 04:00 = 12:00 and the balance is 12:00 - 16:00 = -04:00.
            Assert.Matches(">Sum One</td>(?:<td[^>]*>[^<]*</td>){2}<td[^>]*>16:00</td><td[^>]*>12:00</td><td[^>]*>[^<]*</td><td[^>]*>-04:00</td>", summary);
            // Sum Two worked only the first day: 08:00 worked against 16:00 expected gives -08:00.
            Assert.Matches(">Sum Two</td>(?:<td[^>]*>[^<]*</td>){2}<td[^>]*>16:00</td><td[^>]*>08:00</td><td[^>]*>[^<]*</td><td[^>]*>-08:00</td>", summary);

            var list = browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // The close button of Sum Two's row is found the same way as the exceptions' edit
            // button above.
            var close = Regex.Match(Rows(list), ">Sum Two<.*?name=\"([^\"]*\\$ImageButtonApp)\"", RegexOptions.Singleline).Groups[1].Value;
            var fields = list.Fields();
            var tree = list.NameOf("SelectionTree$ddNodes$TreeDeps$sel");
            fields.Remove(tree);
            fields[close + ".x"] = "1";
            fields[close + ".y"] = "1";
            var closed = Rows(PostForm(browser, list, fields.Concat(ids.Select(id => new KeyValuePair<string, string>(tree, id)))));
            // The fifteenth cell after the name holds the row's validated flag. An employee with
            // no matching row yields an empty string, which would fail both assertions.
            string Validated(string name) => Regex.Match(closed, ">" + name + "</td>(?:<td[^>]*>[^<]*</td>){14}<td[^>]*>([^<]*)</td>").Groups[1].Value;
            Assert.Equal("False", Validated("Sum One"));
            Assert.Equal("True", Validated("Sum Two"));
        }

        /// <summary>Automatic scales for both employees (their first three days, one allowed schedule); the recalculation
        /// chooses it on the day the first one worked and a rest day elsewhere; the list shows each employee's days.</summary>
        [Fact]
        public void AiSchedules_TheRecalculationChoosesEachDaysSchedule_AndTheListShowsThemPerEmployee()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Ai One"), EmployeeOnAPlan(browser, "Ai Two") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            AddMovements(browser, ids[0], first.ToString("yyyy-MM-dd"), ("09:00", "Entry work"), ("18:00", "Exit work"));

            browser = _site.SignIn("admin", "admin"); // the session's schedules and employees are read at sign-in
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleAutomaticScales=true").Html.Trim());
            Assert.Contains("showPanelAiSchedule();", Assign(browser, 23, ids).Html);
            var panel = browser.Get("/Employees/PanelAiSchedule.aspx");
            // Option returns the form value of the list item labelled "Day Ai One", which is then
            // posted as the chosen schedule.
            var schedule = Option(panel, "ASPxListBoxSchedule", "Day Ai One");
            Assert.Contains("Added successfully", string.Join("|", Alerts(browser.Submit(panel, "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") } },
                new Dictionary<string, IEnumerable<string>>
                {
                    { "ASPxListBoxDaysOfWeek", Enumerable.Range(1, 8).Select(d => d.ToString()) },
                    { "ASPxListBoxSchedule", new[] { schedule } }
                }))));
            // Three days, from the first of the month to the third, which matches the three
            // entries Days must return per employee.
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddDays(2).ToString("yyyy-MM-dd") } };
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            var list = browser.Get("/Schedules/AiScheduleList.aspx");
            var listed = browser.Submit(list, "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddDays(2).ToString("yyyy-MM-dd") }
            }, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // Only Ai One has movements, all on the first day, so only that day gets the schedule
            // and every other day is left without one.
            Assert.Equal(new[] { "Day Ai One", "No schedule", "No schedule" }, Days(listed, "Ai One"));
            Assert.Equal(new[] { "No schedule", "No schedule", "No schedule" }, Days(listed, "Ai Two"));

            // A day's schedule chosen by hand in the list is kept, marked manual.
            var row = Regex.Matches(Rows(listed), "EDIT\\|(\\d+)&#39;\\).*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">Ai Two<")).Groups[1].Value;
            var editing = browser.PostBack(listed, "ASPxGridView1", "EDIT|" + row, new Dictionary<string, string>());
            // The E2 editor field receives the schedule's value; UPDATE stores the edited row.
            var updated = browser.PostBack(editing, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", schedule } });
            Assert.Equal(new[] { "Day Ai One", "No schedule", "No schedule" }, Days(updated, "Ai Two"));
            // The ☑ cell after the schedule marks the day as chosen by hand, and the numeric cell
            // between it and the name is matched but not checked.
            Assert.Matches(">Day Ai One</td><td[^>]*>[^<]*</td><td[^>]*>☑</td><td[^>]*>\\d+</td><td[^>]*>Ai Two<", Rows(updated));
        }

        /// <summary>The schedule names of the employee's rows in the automatic schedules list, in date order.</summary>
        private static string[] Days(Page page, string name)
        {
            // "(?:(?!</tr>).)*" keeps each match inside a single row. Every row's cell texts are
            // collected, sorted by the second cell's text, and the first cell, the schedule name,
            // is kept. A matching row with fewer than two cells makes c[1] throw
            // ArgumentOutOfRangeException.
            return Regex.Matches(Rows(page), "<tr>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Cast<Match>().Where(m => m.Value.Contains(">" + name + "<"))
                .Select(m => Regex.Matches(m.Value, "<td[^>]*>([^<]*)</td>").Cast<Match>().Select(c => c.Groups[1].Value).ToList())
                .OrderBy(c => c[1]).Select(c => c[0]).ToArray();
        }

        /// <summary>Movements of one day added for the employee through EmployeeMovements' new button and PanelAddMoviments.</summary>
        internal static void AddMovements(Browser browser, string id, string day, params (string Time, string Type)[] movements)
        {
            // The New button is posted with the employee focused in the tree; the add panel
            // fetched afterwards then records movements for that employee.
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            foreach (var (time, type) in movements)
            {
                // The panel is fetched again for each movement, so each save posts a freshly
                // loaded form.
                var add = browser.Get("/Attendance/PanelAddMoviments.aspx");
                // Option turns the movement type label into the combo box's value, which is what
                // the form posts.
                Assert.Contains("Successfully added movement", Alerts(browser.Submit(add, "ButtonSave",
                    new Dictionary<string, string> { { "ASPxDateEdit", day }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(add, "ASPxComboBoxType", type) } })));
            }
        }

        /// <summary>The employee's first manual adjustment (the editor's grid still empty) is stored from its hours text and
        /// counts in the hour bank balance.</summary>
        [Fact]
        public void HourBank_AManualAdjustmentFromTheEmployeeEditorGrowsTheBalance()
        {
            var browser = _site.SignIn("admin", "admin");
            // The hour package module is enabled through the test licence page before the editor
            // is used.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModulePackageHours=true").Html.Trim());
            var id = AddEmployees(browser, "Adjust One")[0];
            var now = DateTime.Now;
            // The NEW callback opens an empty edit row in the manual adjustment grid of the
            // employee's details page.
            var editor = browser.PostBack(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ASPxGridViewHourPackageManualAdjustment", "NEW", new Dictionary<string, string>());
            var stored = browser.PostBack(editor, "ASPxGridViewHourPackageManualAdjustment", "UPDATE", new Dictionary<string, string>
            {
                { "ASPxGridViewHourPackageManualAdjustment$E3", "01:30" }, { "ASPxGridViewHourPackageManualAdjustment$E4", now.Month.ToString() }, { "ASPxGridViewHourPackageManualAdjustment$E5", now.Year.ToString() }
            });
            // The stored row shows 90 before the 01:30 text, since 1 × 60 + 30 = 90.
            Assert.Matches(">90</td><td[^>]*>01:30</td>", Rows(stored, "ASPxGridViewHourPackageManualAdjustment"));

            var day = now.ToString("yyyy-MM-dd");
            var report = browser.Submit(browser.Get("/Attendance/ReportPackageHoursDetailsPeriod.aspx"), "ASPxButtonReport",
                new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } }, "SelectionTree$ddNodes$TreeDeps$sel", new[] { id });
            // Only the markup from the report viewer onwards is searched. If
            // "ASPxWebDocumentViewer1" is absent, IndexOf returns -1, Math.Max turns it into 0 and
            // the whole page is searched.
            Assert.Contains("01:30", report.Html.Substring(Math.Max(0, report.Html.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal))));
        }

        /// <summary>Two employees open in the editor at once (two tabs of one session); saving the first one's page renames
        /// the first employee and leaves the second as it was.</summary>
        [Fact]
        public void EmployeeDetails_TwoEmployeesOpenAtOnce_SavingTheFirstPageChangesTheFirstEmployee()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = AddEmployees(browser, "Tab Ana", "Tab Bia");
            var first = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + ids[0]);
            // Loading the second employee after the first puts both pages in one session, with the
            // second loaded last.
            browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + ids[1]);
            // The save is posted from the first page's form even though the second was loaded
            // later, and it must rename the first employee.
            Assert.Contains("Successfully updated employee", Alerts(browser.Submit(first, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Tab Ana Renamed" } })));
            Assert.Contains("value=\"Tab Ana Renamed\"", browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + ids[0]).Tag("ASPxTextBoxName"));
            // Reloading each employee's page confirms that the rename stayed on the first employee
            // and the second kept its name.
            Assert.Contains("value=\"Tab Bia\"", browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + ids[1]).Tag("ASPxTextBoxName"));
        }
    }
}
