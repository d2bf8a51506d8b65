/*
 * Each test creates its own employees, stores the data the consult page reads, and checks the page
 * twice. First it submits without the tree's selection and expects the "at least one employee"
 * refusal; then it submits with the selection field set to the employee ids and matches the grid's
 * rows with regular expressions. AddMovement stores a time punch through the movements page and
 * its panel. Button pulls a row's template button name out of a row's HTML so a later Submit can
 * click that button. Dates are taken from the current or the last month, so the queried period
 * always holds the stored data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;
using static Portal.Tests.EmployeesTimeRound4Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The consult pages of the people-and-time group that list what the code computes (driving time, tracking requests,
    /// movements, the day's statistics, truck stations), over HTTP through stubs/PortalHost, signed in as the administrator
    /// behind the licence.
    /// </summary>
    public class ConsultPagesRound5Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Post name of the selection tree's checked-node field. Submitting employee ids under it
        /// selects those employees, while leaving it out leaves the selection empty and triggers
        /// the refusal alert. AddMovement uses the sibling "$focus" field instead, which names a
        /// single employee.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps$sel";
        /// <summary>
        /// xUnit builds one PortalSite for the whole class and hands it to every test instance, so
        /// data stored by one test stays on the site for the others. Each test's patterns therefore
        /// key on its own employee names.
        /// </summary>
        private readonly PortalSite _site;

        /// <summary>
        /// Receives the shared class fixture; no per-test state is set up here.
        /// </summary>
        public ConsultPagesRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Approves and then refuses one employee's driving day on the approval grid. The unticked
        /// box shows as U+2610 and the ticked box as U+2611, so the grid's state is read from those
        /// glyphs in the rows.
        /// </summary>
        [Fact]
        public void ApproveDriveHour_RefusesNoEmployee_ListsTheRecalculatedDaysOfBoth_AndApprovesThenRefusesOne()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Drive One"), EmployeeOnAPlan(browser, "Drive Two") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Recalculates the first of the month for both employees, which produces the day rows
            // that ApproveDriveHour lists; the list is read only after this.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.ToString("yyyy-MM-dd") }
            }, Tree, ids);

            var page = browser.Get("/Attendance/ApproveDriveHour.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButtonConsult", period)));
            // The same period with both ids selected lists one unticked row per employee, as the
            // next line counts.
            var listed = browser.Submit(page, "ASPxButtonConsult", period, Tree, ids);
            Assert.Equal(2, Regex.Matches(Rows(listed, "ASPxGridViewDriveHour"), "<td[^>]*>\u2610</td><td[^>]*>Drive (One|Two)</td>").Count);

            // The day of "Drive One" approved as driving time: ticked, its button now refuses; refused again: unticked.
            string Day(Page p) => Regex.Match(Rows(p, "ASPxGridViewDriveHour"), "<tr>(?:(?!</tr>).)*" + first.ToString("dd/MM/yyyy") + " 00:00:00</td><td[^>]*>.</td><td[^>]*>Drive One<.*?</tr>", RegexOptions.Singleline).Value;
            // Button finds the approve button's name inside Drive One's row only. Resubmitting
            // with the same period and selection makes the reply list the grid again. Day's single
            // "." before the name matches either tick glyph, so it finds the row in both states.
            var approved = browser.Submit(listed, Button(Day(listed), "ASPxButtonAprovar"), period, Tree, ids);
            Assert.Contains(">\u2611</td>", Day(approved));
            Assert.Contains("ASPxButtonRecusar", Day(approved));
            // Approving one row leaves the other employee's day unticked.
            Assert.Matches(">\u2610</td><td[^>]*>Drive Two</td>", Rows(approved, "ASPxGridViewDriveHour"));
            var refused = browser.Submit(approved, Button(Day(approved), "ASPxButtonRecusar"), period, Tree, ids);
            // After the refusal, both rows show the unticked glyph again.
            Assert.Equal(2, Regex.Matches(Rows(refused, "ASPxGridViewDriveHour"), ">\u2610</td>").Count);
        }

        /// <summary>
        /// Movements added today are found by their request date even though their own date is the
        /// first of the month; the occurrence-date check box switches the filter to the movement's
        /// own day.
        /// </summary>
        [Fact]
        public void TrackingRequests_RefuseNoEmployee_AndListEachAddedMovementByRequestDate_OrByItsOwnDate()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = AddEmployees(browser, "Track One", "Track Two");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Different times per employee let each listed row be told apart by the time as well
            // as the name.
            AddMovement(browser, ids[0], first, "08:30", "Entry work");
            AddMovement(browser, ids[1], first, "09:15", "Entry work");

            var page = browser.Get("/Attendance/ConsultTrackingRequests.aspx");
            // Request-date period: today, the day AddMovement stores the movements.
            var today = new Dictionary<string, string> { { "ASPxDateEdit1", DateTime.Today.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButton2", today)));
            var listed = Rows(browser.Submit(page, "ASPxButton2", today, Tree, ids));
            // The tempered tokens (?:(?!</tr>).)* keep each match inside one row, so name, type
            // and the movement's date-time with ":00" seconds must share a row.
            foreach (var (name, time) in new[] { ("Track One", "08:30"), ("Track Two", "09:15") })
                Assert.Matches(">moviments</td><td[^>]*>Movements</td>(?:(?!</tr>).)*>" + name + "</td>(?:(?!</tr>).)*>" + first.ToString("dd/MM/yyyy") + " " + time + ":00</td>", listed);

            // By the movements' own date: their day lists both, the next day none.
            var byDate = new Dictionary<string, string> { { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.ToString("yyyy-MM-dd") }, { "ASPxCheckBoxSearchByOccurenceDate", "on" } };
            Assert.Equal(2, Regex.Matches(Rows(browser.Submit(page, "ASPxButton2", byDate, Tree, ids)), ">Track (One|Two)</td>").Count);
            // The day after the movements, with the occurrence-date filter still on, holds no
            // data, so the page answers with the "Do not exist data" alert instead of rows.
            byDate["ASPxDateEdit1"] = byDate["ASPxDateEdit2"] = first.AddDays(1).ToString("yyyy-MM-dd");
            Assert.Contains("Do not exist data for selected employees and interval.", Alerts(browser.Submit(page, "ASPxButton2", byDate, Tree, ids)));
        }

        /// <summary>Door swipes of two employees on a gate terminal (as the access imports store them) and a time punch: the access
        /// menu's movements page lists the swipes with their direction and terminal, not the time punch.</summary>
        [Fact]
        public void AccessMovements_RefusesNoEmployee_AndListsTheDoorSwipesWithTheirDirectionAndDevice()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = AddEmployees(browser, "Move One", "Move Two");
            var device = browser.Get("/Devices/DeviceDetails.aspx");
            // Posts back the brand first, because the model combo's options are read from the
            // reply to that post back; the save below looks up "Grfa1" in it.
            device = browser.PostBack(device, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(device, "ASPxComboBoxBrand", "Zk") } });
            Assert.Contains("Device successfully added", Alerts(browser.Submit(device, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxModel", Option(device, "ASPxComboBoxModel", "Grfa1") }, { "ASPxTextBoxName", "Move Gate" }, { "ASPxTextBoxIP", "127.0.0.1" }, { "ASPxTextBoxPort", "4370" },
                { "ASPxTextBoxNumber", "73" }, { "ASPxTextBoxSerialNumber", "SN-73" }, { "ASPxCheckBoxEnable", "on" }
            })));
            browser = _site.SignIn("admin", "admin");
            // The terminal's option value in the report's device list serves as its key for the
            // helper page that stores swipes.
            var gate = Option(browser.Get("/Reports/ReportAccessDeviceHour.aspx"), "listBox", "Move Gate");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // A time punch on the same day, which the access movements list must leave out.
            AddMovement(browser, ids[0], first, "08:30", "Entry work");
            // The helper page takes the date and time as "yyyy-MM-ddTHH:mm" and a direction word;
            // it answers "ok" when the swipe is stored.
            foreach (var (who, time, direction) in new[] { (0, "09:00", "entry"), (1, "17:40", "exit") })
                Assert.Equal("ok", browser.Get("/Tests/AccessMovements.aspx?employee=" + ids[who] + "&device=" + gate + "&date=" + first.ToString("yyyy-MM-dd") + "T" + time + "&direction=" + direction).Html.Trim());

            var page = browser.Get("/Employees/AccessMovements.aspx");
            var day = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButtonConsult", day)));
            var listed = Rows(browser.Submit(page, "ASPxButtonConsult", day, Tree, ids));
            foreach (var (name, time, direction) in new[] { ("Move One", "09:00", "Entry"), ("Move Two", "17:40", "Exit") })
                Assert.Matches(first.ToString("dd/MM/yyyy") + " " + time + ":00</td>(?:(?!</tr>).)*>" + direction + "</td>(?:(?!</tr>).)*>" + name + "</td>(?:(?!</tr>).)*>Move Gate</td>", listed);
            // The count of "<tr>" less one must be two, so only the two swipes are listed and the
            // 08:30 punch is not.
            Assert.Equal(2, Regex.Matches(listed, "<tr>").Count - 1);

            // A user who sees her own data only (no tree shown to her) gets her own swipes, not another's.
            var own = RolesAutomaticInOutRound6Tests.SignInOwnDataUser(_site, browser, ids[0], "omove");
            // This user posts no tree selection at all, yet gets rows; the page scopes the query
            // to her own employee.
            var mine = Rows(own.Submit(own.Get("/Employees/AccessMovements.aspx"), "ASPxButtonConsult", day));
            Assert.Contains(">Move One</td>", mine);
            Assert.DoesNotContain(">Move Two</td>", mine);
        }

        /// <summary>Today's absence of one employee for an own reason and of the other for a system reason ("Early exit"): the day's
        /// statistics put the first under absences and the second under absent from work, and the totals count them.</summary>
        [Fact]
        public void Statistics_ListTodaysAbsenceAndFaultOfTwoEmployees_TheTotalsCountThem_AndAnInvertedPeriodIsRefused()
        {
            var browser = _site.SignIn("admin", "admin");
            // A new reason, so one absence uses an own reason rather than the system's "Early
            // exit".
            Assert.Contains("Reason created successfully", Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Sick Stat" }, { "ASPxTextBoxabbreviation", "SST" }, { "ASPxTextBoxCode", "SST" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            // Signs in again after the reasons are granted; the remaining steps use this session.
            browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Stat One"), EmployeeOnAPlan(browser, "Stat Two") };
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            // One absence each for today, each posted with only that employee in the tree's
            // selection.
            foreach (var (id, reason) in new[] { (ids[0], "Sick Stat"), (ids[1], "Early exit") })
                Assert.Contains("The employees absence has been added.", Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
                {
                    { "ASPxDateEdit1", today }, { "ASPxDateEdit2", today }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", reason) }
                }, Tree, new[] { id })));

            var list = browser.Get("/Attendance/StatisticsList.aspx");
            // Recalc with no fields lists every category of the day, absences and absent to work
            // together.
            var all = Rows(browser.Submit(list, "ASPxButtonRecalc", new Dictionary<string, string>()));
            Assert.Matches(">Absences</td><td[^>]*>\\d+</td><td[^>]*>Stat One</td>", all);
            Assert.Matches(">Absent to work</td><td[^>]*>\\d+</td><td[^>]*>Stat Two</td>", all);
            // Radio value "6" narrows the list to absences, so Stat Two's absent-to-work row drops
            // out.
            var absences = Rows(browser.Submit(list, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxRadioButtonList", "6" } }));
            Assert.Contains(">Stat One</td>", absences);
            Assert.DoesNotContain(">Stat Two</td>", absences);
            // The list can hold absent-to-work rows beyond Stat Two, so the totals are checked
            // against the rows counted here rather than a fixed number.
            var faults = Regex.Matches(all, ">Absent to work</td>").Count;

            var totals = browser.Get("/Attendance/StatisticsTotals.aspx");
            // Start today and end yesterday: start after end is refused with an alert before any
            // totals are computed.
            Assert.Contains("The start date is greater than the end date.", Alerts(browser.Submit(totals, "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }
            })));
            var counted = Rows(browser.Submit(totals, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } }));
            // Only Stat One's absence is of the absences kind, so that total is exactly 1.
            Assert.Matches(">Absences</td><td[^>]*>1</td>", counted);
            Assert.Matches(">Absent to work</td><td[^>]*>" + faults + "</td>", counted);
        }

        /// <summary>Two employees with no plan clock 06:00-22:00 on a weekday and a Saturday of last month: 16 extra hours a day,
        /// approved (as the overtime summary approves them); one truck station takes 10 weekday and 8 Saturday hours.</summary>
        [Fact]
        public void TruckStation_RefusesNoEmployeeOrNoRow_ConvertsBothEmployeesExtraHours_ListsThem_AndUnconvertsOne()
        {
            var browser = _site.SignIn("admin", "admin");
            // Switches on the licence's truck-station module before the truck-station pages are
            // used.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleTruckStation=true").Html.Trim());
            var ids = AddEmployees(browser, "Truck One", "Truck Two");
            // First of last month; the clocked days and the month fields all fall in it.
            var month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
            // Days 8 to 14 of that month are seven in a row, so exactly one is a Saturday. The day
            // before it, at the earliest the 7th, stays in the month and is a Friday. Example: if
            // the 1st is a Monday, the Saturday is the 13th and the weekday the 12th.
            var saturday = Enumerable.Range(7, 7).Select(d => month.AddDays(d)).First(d => d.DayOfWeek == DayOfWeek.Saturday);
            var weekday = saturday.AddDays(-1);
            foreach (var id in ids)
            {
                foreach (var day in new[] { weekday, saturday })
                {
                    // 06:00 to 22:00 gives 16 hours on each of the two days.
                    AddMovement(browser, id, day, "06:00", "Entry work");
                    AddMovement(browser, id, day, "22:00", "Exit work");
                }
            }
            // Recalculating both days for both employees produces the extra hours the truck
            // station converts.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", weekday.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", saturday.ToString("yyyy-MM-dd") }
            }, Tree, ids);
            foreach (var id in ids)
                Assert.Equal("2", browser.Get("/Tests/ApprovedExtraHours.aspx?employee=" + id + "&from=" + weekday.ToString("yyyy-MM-dd") + "&to=" + saturday.ToString("yyyy-MM-dd")).Html.Trim());

            var page = browser.Get("/Attendance/TruckStationConvert.aspx");
            var values = new Dictionary<string, string> { { "ASPxDateEditMonth", month.ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButtonConsult", values)));
            var listed = browser.Submit(page, "ASPxButtonConsult", values, Tree, ids);
            foreach (var name in new[] { "Truck One", "Truck Two" })
                Assert.Matches(">" + name + "</td><td[^>]*>[^<]*</td><td[^>]*>16:00</td><td[^>]*>16:00</td><td[^>]*>16:00</td><td[^>]*>16:00</td><td[^>]*>1</td><td[^>]*>0</td>", Rows(listed, "ASPxGridViewTruckStation"));
            // Employees selected but no grid row ticked: the convert is refused with "Select at
            // least one record".
            Assert.Contains("Select at least one record", Alerts(browser.Submit(listed, "ASPxButtonConvert", values, Tree, ids)));
            // This overload posts several multi-valued fields, so the tree's selection and the
            // grid's row selection are sent together. After conversion the remaining hours drop
            // from 16:00 to 06:00 (16 − 10 on the weekday) and to 08:00 (16 − 8 on the Saturday),
            // and the two flag columns swap from 1/0 to 0/1.
            var converted = browser.Submit(listed, "ASPxButtonConvert", values, new Dictionary<string, IEnumerable<string>> { { Tree, ids }, { "ASPxGridViewTruckStation$sel", ids } });
            Assert.Contains("Data saved successfully", Alerts(converted));
            foreach (var name in new[] { "Truck One", "Truck Two" })
                Assert.Matches(">" + name + "</td><td[^>]*>[^<]*</td><td[^>]*>16:00</td><td[^>]*>16:00</td><td[^>]*>06:00</td><td[^>]*>08:00</td><td[^>]*>0</td><td[^>]*>1</td>", Rows(converted, "ASPxGridViewTruckStation"));

            var consult = browser.Get("/Attendance/TruckStationConsult.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEditMonthFrom", month.ToString("yyyy-MM-dd") }, { "ASPxDateEditMonthTo", month.ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(consult, "ASPxButtonConsult", period)));
            // The consult shows the month as its Portuguese (pt-PT) month name followed by the
            // year, so the expected text is formatted in that culture.
            var shown = month.ToString("MMMM yyyy", new CultureInfo("pt-PT"));
            Assert.Equal(2, Regex.Matches(Rows(browser.Submit(consult, "ASPxButtonConsult", period, Tree, ids), "ASPxGridViewTruckStation"), ">Truck (One|Two)</td><td[^>]*>[^<]*</td><td[^>]*>" + shown + "</td>").Count);

            // The row's unconvert (the client's callback "unconvert:<id>") gives the first employee's hours back.
            Assert.Contains("Data saved successfully", Alerts(browser.PostBack(converted, "ASPxGridViewTruckStation", "unconvert:" + ids[0], new Dictionary<string, string>())));
            // After the first employee's conversion is undone, only the second is listed for the
            // month.
            var left = Rows(browser.Submit(consult, "ASPxButtonConsult", period, Tree, ids), "ASPxGridViewTruckStation");
            Assert.DoesNotContain(">Truck One</td>", left);
            Assert.Contains(">Truck Two</td>", left);
        }

        /// <summary>A movement of the employee added through the movements page's panel (EmployeeMovements' New on him first).</summary>
        private static void AddMovement(Browser browser, string id, DateTime day, string time, string type)
        {
            // New on the movements page with the tree's focus set to the employee; the panel
            // requested next then adds the movement for that employee.
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            var add = browser.Get("/Attendance/PanelAddMoviments.aspx");
            Assert.Contains("Successfully added movement", Alerts(browser.Submit(add, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(add, "ASPxComboBoxType", type) }
            })));
        }

        /// <summary>The ID path (RnCm$id) of the template button with this ID in a grid row.</summary>
        private static string Button(string row, string id)
        {
            // The capture starts at the row and column segment (R<n>C<n>$id) after the grid's
            // prefix in the name attribute. With no such button the failed match yields an empty
            // string.
            return Regex.Match(row, "name=\"[^\"]*\\$(R\\d+C\\d+\\$" + id + ")\"").Groups[1].Value;
        }
    }
}
