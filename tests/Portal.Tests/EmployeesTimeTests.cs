/*
 * Drives the portal's employee, attendance, absence and vacation, schedule and scale pages end to
 * end over HTTP. Each test takes a signed-in or licensed session from the shared class fixture,
 * posts form fields keyed by control name and checks the alert titles, grid markup or report text
 * it gets back. The helpers build state in a fixed order: MonthlyPlan makes a 09:00-18:00 schedule
 * and a monthly plan filled on every day, and EmployeeOnAPlan adds an employee and assigns that
 * plan for the current month. Alerts, Grid, Option and ReportText read raw HTML with regular
 * expressions, so they depend on the exact markup. Dates are anchored on the current month from
 * DateTime.Now.
 */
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
        /// <summary>
        /// Posted as the selection tree's focused node wherever a test saves an employee on
        /// EmployeeDetails.
        /// </summary>
        private const string Root = "623e6c22-5f51-469d-851e-818b95d5bf33"; // the company's root department (first run)
        /// <summary>
        /// xUnit gives every test in this class the same fixture instance, so employees, users and
        /// schedules made by one test stay for the others; that is why each test uses its own names
        /// and numbers.
        /// </summary>
        private readonly PortalSite _site;

        public EmployeesTimeTests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void EmployeeDetails_WithoutUsersInTheLicence_RefusesANewEmployee()
        {
            // This session's licence allows no users.
            var browser = _site.SignIn("admin", "admin");

            var page = browser.Get("/Employees/EmployeeDetails.aspx");
            // The refusal alert is checked as a substring of all titles joined, so the exact full
            // wording is not needed.
            Assert.Contains("only supports 0 employees", string.Join(" ", Alerts(page)));
            // Page.Attribute returns the disabled attribute of the Save button's tag; non-null
            // means the button is rendered disabled.
            Assert.NotNull(Page.Attribute(page.Tag("ButtonSave"), "disabled"));

            // A click posted past the disabled button saves nothing.
            browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "7001" }, { "ASPxTextBoxName", "Refused" } });
            // A saved but not enabled employee would appear among the inactive ones, so absence
            // from that list shows nothing was stored.
            Assert.DoesNotContain("Refused", ListInactive(browser).Html);
        }

        [Fact]
        public void EmployeeDetails_RefusesAnEmptyNumber_SavesTheEmployee_AndTheListShowsIt()
        {
            // A licence with a user limit of 50 lets the details page open and save.
            var browser = _site.Licensed("UsersLimit=50");
            var page = browser.Get("/Employees/EmployeeDetails.aspx");
            // Being left on the details page rather than sent elsewhere shows the licence was
            // accepted.
            Assert.Equal("/Employees/EmployeeDetails.aspx", page.Url.AbsolutePath);

            // Assert.Contains on the list needs an exact alert title, unlike the substring check
            // on joined titles.
            var refused = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "" }, { "ASPxTextBoxName", "Nobody" } });
            Assert.Contains("You have to fill in the number field.", Alerts(refused));

            // Each employee is saved from a freshly fetched form, with the root department focused
            // in the tree.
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

            // The list's enable button activates him: he moves to the active list.
            var row = Regex.Match(list.Html, "<tr[^>]*>(?:(?!</tr>).)*Rui Costa.*?</tr>", RegexOptions.Singleline).Value;
            // The enable button's callback argument is CUSTOM|processOnServerCustomButtonEnable|
            // followed by a number taken from this row, and it is replayed as is.
            var enable = Regex.Match(row, "CUSTOM\\|processOnServerCustomButtonEnable\\|\\d+").Value;
            // PostBack sends that argument to the grid control with no other fields.
            Assert.Contains("Employee successfully activated", Alerts(browser.PostBack(list, "ASPxGridView1", enable, new Dictionary<string, string>())));
            // Without the disable checkbox the list shows the active employees.
            var active = Grid(browser.Get("/Employees/EmployeeList.aspx"));
            // His row reads Yes in the Enable column.
            Assert.Contains("<td>Yes</td>", Regex.Match(active, "<tr[^>]*>(?:(?!</tr>).)*Rui Costa.*?</tr>", RegexOptions.Singleline).Value);
            // Grid keeps only the grid markup, so the name showing elsewhere on the page cannot
            // make this check fail.
            Assert.DoesNotContain("Rui Costa", Grid(ListInactive(browser)));

            // The same number again is refused.
            page = browser.Get("/Employees/EmployeeDetails.aspx");
            // 7101 is Rui Costa's number from the loop above.
            var again = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "7101" }, { "ASPxTextBoxName", "Twin" }, { "SelectionTree$ddNodes$TreeDeps$focus", Root } });
            Assert.Contains("Employee number already exists", Alerts(again));

            // A user of the Admin role without the admin-approval right, deactivations needing an approval: activating her is no
            // deactivation waiting for one, she is activated and nothing awaits approval.
            var own = AddEmployees(browser, "Act Sup")[0];
            AddUser(browser, "Admin", "actsup", own);
            // The new user signs in with the password AddUser gives every user.
            var supervisor = _site.SignIn("actsup", "Pass-w0rd!X");
            // The helper page answers "ok" after setting the query's approval parameters for the
            // site.
            Assert.Equal("ok", supervisor.Get("/Tests/Parameters.aspx?ApprovalDeleteEmployeesRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=1").Html.Trim());
            // Eva Lopes is still inactive, so the supervisor's inactive list has her row.
            list = ListInactive(supervisor);
            row = Regex.Match(list.Html, "<tr[^>]*>(?:(?!</tr>).)*Eva Lopes.*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("Employee successfully activated", Alerts(supervisor.PostBack(list, "ASPxGridView1", Regex.Match(row, "CUSTOM\\|processOnServerCustomButtonEnable\\|\\d+").Value, new Dictionary<string, string>())));
            // The approvals page must not list her, so no approval request was made for the
            // activation.
            Assert.DoesNotContain("Eva Lopes", supervisor.Get("/Employees/ApproveEmployees.aspx").Html);
        }

        [Fact]
        public void EmployeeMovements_AddsMovementsThroughThePanel_AndListsThemInTheMonth()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = AddEmployees(browser, "Mov One")[0];
            // Formatted as yyyy-MM-dd, the form the date editors are posted in throughout this
            // file.
            var day1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");

            var page = browser.Get("/Attendance/EmployeeMovements.aspx");
            // New with no employee focused is refused with an alert.
            var refused = browser.Submit(page, "ASPxButtonNew", new Dictionary<string, string>());
            Assert.Contains("You must select the employee you want to look.", Alerts(refused));

            // New with the employee focused in the tree opens the add panel (a popup page) on him.
            var opened = browser.Submit(page, "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            Assert.Contains("showPanelAddMovements();", opened.Html);
            Assert.Contains("PanelAddMoviments.aspx", opened.Html);
            // Two movements on the first of the month; the times come back in the month grid and
            // in the all-movements list below.
            foreach (var time in new[] { "08:30", "12:45" })
            {
                // The panel shows the employee's name, confirming it is bound to the one focused
                // on the movements page.
                var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                Assert.Contains("Mov One", panel.Html);
                var saved = browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day1 }, { "ASPxTimeEdit", time } });
                Assert.Contains("Successfully added movement", Alerts(saved));
            }
            // A third 08:30 on the same day duplicates the first movement and is refused; the
            // titles are joined because the check is a substring of the message.
            var twice = browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day1 }, { "ASPxTimeEdit", "08:30" } });
            Assert.Contains("Already have a movement within the grace period", string.Join("|", Alerts(twice)));

            // Consult with the employee focused lists his movements for the month.
            var month = browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            // Picks the month grid row whose first two cells read 0 and 1, the first day's row;
            // group 1 is the rest of that row, where the times appear.
            var firstDay = Regex.Match(month.Html, "<tr[^>]*>\\s*<td[^>]*>0</td><td[^>]*>1</td>(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("08:30", firstDay);
            Assert.Contains("12:45", firstDay);

            // The day's edit button opens the edit panel on it; the first movement becomes an exit.
            var edit = browser.PostBack(month, "R0C25$ImageButtonEditPanel", "", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            Assert.Contains("showPanelEditMovements();", edit.Html);
            var panelEdit = browser.Get("/Attendance/PanelEditMoviments.aspx");
            // Option maps the visible text to the combo box's option value, which is what the form
            // expects.
            var exitWork = Option(panelEdit, "ASPxComboBoxType1", "Exit work");
            // Only the first movement's type is posted; the rest of the panel stays as fetched.
            var edited = browser.Submit(panelEdit, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxType1", exitWork } });
            Assert.Contains("Moves saved successfully", Alerts(edited));

            // The list of all movements shows them too, for the employee and the month.
            var all = browser.Submit(browser.Get("/Attendance/AllMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "ASPxDateEditStartDate", day1 }, { "ASPxDateEditEndDate", DateTime.Parse(day1).AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }, { "SelectionTree$ddNodes$TreeDeps$sel", id }
            });
            // The all-movements grid prints dates as dd/MM/yyyy, unlike the yyyy-MM-dd the forms
            // take.
            var when = DateTime.Parse(day1).ToString("dd/MM/yyyy");
            Assert.Contains(when + " 08:30:00", all.Html);
            Assert.Contains(when + " 12:45:00", all.Html);
            // Grid limits the check to the grid, where the edited movement's type now reads Exit
            // work.
            Assert.Contains("Exit work", Grid(all));
        }

        [Fact]
        public void ScheduleAndMonthlyPlan_RefuseAnEmptyName_AreSaved_AndTheScheduleIsListed()
        {
            var browser = _site.SignIn("admin", "admin");
            // Schedule name left empty is refused before anything is stored.
            var refused = browser.Submit(browser.Get("/Schedules/ScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please enter the name of the plan time.", Alerts(refused));
            // The monthly plan panel has its own empty-name check on its name box.
            refused = browser.Submit(browser.Get("/Schedules/PanelAddMonthScale.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBox1", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            // Only the schedule's id is kept; the plan's is discarded.
            var (schedule, _) = MonthlyPlan(browser, "Day A", "Plan A");
            Assert.Contains("Day A", browser.Get("/Schedules/ScheduleList.aspx").Html);
            // The plan's month shows the schedule in its day boxes.
            var month = browser.Get("/Schedules/Default.aspx");
            // The schedule id is placed in the pattern as it stands and must appear as a selected
            // option on the month page.
            Assert.Matches("<option value=\"" + schedule + "\" selected=\"selected\">", month.Html);
        }

        [Fact]
        public void Absence_ForAnEmployeeOnThePlan_RefusesNoEmployee_IsAdded_AndConsulted()
        {
            var browser = _site.SignIn("admin", "admin");
            // The helper page answers "ok"; the first-run administrator has no absence reasons
            // before it.
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            // A fresh sign-in follows the helper page's change, before the employee and plan are
            // made.
            browser = _site.SignIn("admin", "admin");
            // The employee works 09:00-18:00 on every day of this month.
            var id = EmployeeOnAPlan(browser, "Abs Worker");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            var day = first.AddDays(1).ToString("yyyy-MM-dd");
            // Both dates are the second of the month; with no employee selected in the tree the
            // form is refused.
            var refused = browser.Submit(form, "ButtonNew", new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } });
            Assert.Contains("You must select at least one employee.", Alerts(refused));
            // The employee is passed as a checked tree node (sel), not as the focused one.
            var added = browser.Submit(form, "ButtonNew", new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day }, { "SelectionTree$ddNodes$TreeDeps$sel", id } });
            Assert.Contains("The employees absence has been added.", Alerts(added));

            // A whole day takes the schedule's hours.
            var consult = browser.Submit(browser.Get("/AbsencesVacations/FormConsultAbsences.aspx"), "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }, { "SelectionTree$ddNodes$TreeDeps$sel", id }
            });
            // The search starts at the grid so the name in the selection tree before it is not
            // matched; the end of the page is kept.
            var grid = consult.Html.Substring(consult.Html.IndexOf("ASPxGridView1\" class", StringComparison.Ordinal));
            var row = Regex.Match(grid, "<tr[^>]*>(?:(?!</tr>).)*Abs Worker.*?</tr>", RegexOptions.Singleline).Value;
            // The absence's start and end come from the schedule MonthlyPlan made: entry 09:00 and
            // exit 18:00 on that day.
            Assert.Contains(first.AddDays(1).ToString("dd/MM/yyyy") + " 09:00:00", row);
            Assert.Contains(first.AddDays(1).ToString("dd/MM/yyyy") + " 18:00:00", row);

            // The absences report marks it (A) on the employee's line.
            var report = ReportText(browser.Submit(browser.Get("/AbsencesVacations/ReportEmployeesAbsences.aspx"), "ASPxButtonReport", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }, { "SelectionTree$ddNodes$TreeDeps$sel", id }
            }));
            // ReportText turns report cells into pipe-separated text, so each value is framed as
            // |value|.
            Assert.Contains("|Abs Worker|", report);
            Assert.Contains("|A|", report);
        }

        [Fact]
        public void Vacations_RefuseASaveBeforeTheConsult_SaveTheMarkedDays_AndShowThemAgain()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeeOnAPlan(browser, "Vac Worker");
            // {0} is filled with the month number, so for March the field is
            // ASPxTextBoxMonth3Vacations.
            const string month = "ASPxTextBoxMonth" + "{0}Vacations";
            var field = string.Format(month, DateTime.Now.Month);

            var page = browser.Get("/AbsencesVacations/Vacations.aspx");
            // Saving before a consult is refused with an alert.
            Assert.Contains("Deverá clicar em consultar primeiro!", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>())));

            var shown = browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            // The month's field holds one comma-separated code per day; NameOf maps the short id
            // to the name the form posts it under.
            var days = shown.Fields()[shown.NameOf(field)].Split(',');
            // Indexes are days from 0; the first two days coded 1 are taken.
            var marked = Enumerable.Range(0, days.Length).Where(d => days[d] == "1").Take(2).ToList(); // two working days
            foreach (var d in marked)
                days[d] = "2";
            // Only the month field is posted, with the two chosen days recoded as 2.
            var saved = browser.Submit(shown, "ButtonSave", new Dictionary<string, string> { { field, string.Join(",", days) } });
            Assert.Contains("Successfully saved vacations", Alerts(saved));

            var again = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            var after = again.Fields()[again.NameOf(field)].Split(',');
            // Every chosen day reads 2 after a new consult, and no other day does.
            Assert.All(marked, d => Assert.Equal("2", after[d]));
            Assert.Equal(2, after.Count(x => x == "2"));

            // The year's vacation report counts them; with no employee there is nothing to report.
            var form = browser.Get("/AbsencesVacations/ReportVacacions.aspx");
            // With no employee selected the report has no rows and an alert says so.
            Assert.Contains("There are not data to generate the report.", Alerts(browser.Submit(form, "ASPxButtonReport", new Dictionary<string, string>())));
            // The same form is submitted again, this time with the employee checked in the tree.
            var report = ReportText(browser.Submit(form, "ASPxButtonReport", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$sel", id } }));
            // The employee's line has one non-empty cell after the name and then the count 2, the
            // two saved days.
            Assert.Matches("\\|Vac Worker\\|[^|]+\\|2\\|", report);
        }

        /// <summary>Two requested vacation days, one of them later covered by a period where vacations are not allowed: the year
        /// saved again as shown keeps both requests (the refused day is not marked again, nor deleted).</summary>
        [Fact]
        public void Vacations_SavedAgain_KeepARequestOnADayLaterNotAllowed()
        {
            // A separate employee keeps the two requested days apart from the previous test's.
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeeOnAPlan(browser, "Kept Vac");
            var field = "ASPxTextBoxMonth" + DateTime.Now.Month + "Vacations";
            var consult = new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } };
            var shown = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", consult);
            var days = shown.Fields()[shown.NameOf(field)].Split(',');
            // As above, the first two days coded 1, then recoded as 3 and saved.
            var marked = Enumerable.Range(0, days.Length).Where(d => days[d] == "1").Take(2).ToList();
            marked.ForEach(d => days[d] = "3");
            Assert.Contains("Successfully saved vacations", Alerts(browser.Submit(shown, "ButtonSave", new Dictionary<string, string> { { field, string.Join(",", days) } })));

            // Index 0 is the first of the month, so day number is index plus one; the not-allowed
            // period covers only the first requested day.
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, marked[0] + 1).ToString("yyyy-MM-dd");
            // EmployeesTimeRound4Tests.Assign is called with action 22 and this employee before
            // the not-allowed panel is saved.
            EmployeesTimeRound4Tests.Assign(browser, 22, new[] { id });
            Assert.Contains("Successfully added", Alerts(browser.Submit(browser.Get("/Employees/PanelVacationsNotAllowed.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", day }, { "ASPxDateEditEndDate", day } })));

            System.Threading.Thread.Sleep(1000); // a save deletes the year's vacations it did not touch, stored over a second before it
            var again = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", consult);
            // Posting only the consult fields saves the month as shown; the save is refused
            // because a shown request falls on a not-allowed day.
            Assert.Contains("Vacations days not allowed", Alerts(browser.Submit(again, "ButtonSave", consult)));
            again = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", consult);
            // Select with the index turns the codes into the positions holding 3; they must be
            // exactly the originally marked days, in the same ascending order.
            Assert.Equal(marked, again.Fields()[again.NameOf(field)].Split(',').Select((s, d) => s == "3" ? d : -1).Where(d => d >= 0));
        }

        [Fact]
        public void WorkResume_RefusesNoEmployee_RecalculatesTheDays_AndListsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // The employee's schedule expects 8 working hours a day.
            var id = EmployeeOnAPlan(browser, "Wr Worker");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The response is not checked; New only binds the add panel to the focused employee.
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            foreach (var time in new[] { "09:00", "18:30" })
                browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", first.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } });

            var page = browser.Get("/Attendance/EmployeeWorkResumeNew.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.ToString("yyyy-MM-dd") } };
            // A consult for the one-day period with no employee is refused.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButtonConsult", period)));

            // The same dictionary now carries the employee, so the recalculation and the consult
            // that follow both use him.
            period["SelectionTree$ddNodes$TreeDeps$sel"] = id;
            // The day's totals are recalculated first; the consult is posted from the page that
            // recalculation returned.
            var recalculated = browser.Submit(page, "ASPxButtonRecalcData", period);
            var listed = browser.Submit(recalculated, "ASPxButtonConsult", period);
            // Starting at the grid keeps the name in the tree from matching; the row regex then
            // takes his first grid row.
            var grid = listed.Html.Substring(listed.Html.IndexOf("ASPxGridView1\" class", StringComparison.Ordinal));
            var row = Regex.Match(grid, "<tr[^>]*>(?:(?!</tr>).)*Wr Worker.*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains(first.ToString("yyyy-MM-dd"), row);
            Assert.Contains("08:00", row); // the schedule's expected hours
        }

        [Fact]
        public void ModulePages_WithoutTheModule_ShowTheRefusal_AndOpenBehindIt()
        {
            // Four pages, each behind its own licence module flag set below.
            var pages = new[] { "/Attendance/PackageHoursResume.aspx", "/SequentialScales/ScheduleSequenceList.aspx", "/ServiceScales/ScaleServiceList.aspx", "/Attendance/TruckStationConsult.aspx" };
            var browser = _site.SignIn("admin", "admin");
            // Without the modules every page shows the refusal alert.
            foreach (var url in pages)
                Assert.Contains("Module not purchased", Alerts(browser.Get(url)));

            // A session licensed with all four modules.
            browser = _site.Licensed("ModulePackageHours=true&ModuleScales=true&ModuleScalesServices=true&ModuleTruckStation=true");
            foreach (var url in pages)
            {
                var page = browser.Get(url);
                // The path is unchanged, so the page opened and did not redirect.
                Assert.Equal(url, page.Url.AbsolutePath);
                Assert.DoesNotContain("Module not purchased", Alerts(page));
            }
        }

        [Fact]
        public void ServiceAndSequentialScales_BehindTheirModules_RefuseAnEmptyName_AreSavedAndListed()
        {
            // The scales and scale services modules are both on.
            var browser = _site.Licensed("ModuleScales=true&ModuleScalesServices=true");

            var service = browser.Get("/ServiceScales/ScaleServiceDetails.aspx");
            Assert.Contains("Introduce name", Alerts(browser.Submit(service, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } })));
            // The second save is posted from the same fetched form as the refused one.
            Assert.Contains("Added successfully", Alerts(browser.Submit(service, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Night service" }, { "ASPxTextBoxDescr", "nights" } })));
            Assert.Contains("Night service", Grid(browser.Get("/ServiceScales/ScaleServiceList.aspx")));

            var sequence = browser.Get("/SequentialScales/ScheduleSequenceDetails.aspx");
            var values = new Dictionary<string, string> { { "ASPxTextBoxCode", "S1" }, { "ASPxTextBoxName", "" }, { "ASPxSpinEditNumberDays", "7" } };
            // The sequence form saves with ButtonNew, not ButtonSave, and checks the name even
            // with a code and day count filled in.
            Assert.Contains("You have to fill in the name field.", Alerts(browser.Submit(sequence, "ButtonNew", values)));
            values["ASPxTextBoxName"] = "Week sequence";
            Assert.Contains("Scale sequential added successfully", Alerts(browser.Submit(sequence, "ButtonNew", values)));
            Assert.Contains("Week sequence", Grid(browser.Get("/SequentialScales/ScheduleSequenceList.aspx")));
        }

        /// <summary>A service renamed on its details page is listed once, under its new name.</summary>
        [Fact]
        public void ScaleServiceDetails_ARenamedService_IsListedOnceUnderItsNewName()
        {
            var browser = _site.Licensed("ModuleScales=true&ModuleScalesServices=true");
            // The name is unique to this test so the list lookup below finds one row.
            Assert.Contains("Added successfully", Alerts(browser.Submit(browser.Get("/ServiceScales/ScaleServiceDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Early service" } })));
            var list = browser.Get("/ServiceScales/ScaleServiceList.aspx");
            // StoredFlagsRound5Tests reads the grid's row keys and the index of the row showing
            // the name; that key opens the service's details page.
            var details = browser.Get("/ServiceScales/ScaleServiceDetails.aspx?idService=" + StoredFlagsRound5Tests.ShownKeys(list)[StoredFlagsRound5Tests.RowIndex(list, "ASPxGridView1", "Early service")]);
            // An update shows the same alert text as an add.
            Assert.Contains("Added successfully", Alerts(browser.Submit(details, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Late service" } })));

            var grid = Grid(browser.Get("/ServiceScales/ScaleServiceList.aspx"));
            // Matching between > and < counts only whole cell texts, so exactly one cell has the
            // new name and none keeps the old one.
            Assert.Equal(1, Regex.Matches(grid, ">Late service<").Count);
            Assert.DoesNotContain(">Early service<", grid);
        }

        /// <summary>A new enabled employee given, through the data assignment page and its schedules popup, a new
        /// monthly plan with a 09:00-18:00 schedule on every day of this month; the employee's id.</summary>
        internal static string EmployeeOnAPlan(Browser browser, string name)
        {
            // The names are built from the employee's name, so each employee gets its own schedule
            // and plan.
            var (_, plan) = MonthlyPlan(browser, "Day " + name, "Plan " + name);
            var id = AddEmployees(browser, name)[0];
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            var assign = browser.Get("/Employees/EmployeesDataAssignment.aspx");
            // Pages through the assignment grid, at most to page 19, until the employee's
            // selection checkbox appears; if it never does the last page fetched is used.
            for (var page = 1; !assign.Html.Contains("ASPxGridView1$sel\" value=\"" + id) && page < 20; page++)
                assign = browser.PostBack(assign, "ASPxGridView1", "PAGE|" + page, new Dictionary<string, string>());
            // Action 2 with the employee checked answers with script that opens the schedules
            // panel.
            var chosen = browser.Submit(assign, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", "2" }, { "ASPxGridView1$sel", id } });
            Assert.Contains("showPanelSchedule();", chosen.Html);
            // The panel is fetched on its own and saved with the plan over the whole current
            // month.
            var saved = browser.Submit(browser.Get("/Employees/PanelSchedules.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxSchedule", plan }, { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }
            });
            Assert.Contains("Schedules saved successfully", Alerts(saved));

            return id;
        }

        /// <summary>A 09:00-18:00 schedule (ScheduleDetails) on every day of this month of a new monthly plan
        /// (PanelAddMonthScale, then Schedules/Default); the schedule's and the plan's ids.</summary>
        internal static (string Schedule, string Plan) MonthlyPlan(Browser browser, string scheduleName, string planName)
        {
            // Entry 09:00, exit 18:00 and 08:00 working hours; "on" is how a ticked checkbox is
            // posted.
            var saved = browser.Submit(browser.Get("/Schedules/ScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", scheduleName }, { "ASPxTimeEditEntryHour", "09:00" }, { "ASPxTimeEditExitHour", "18:00" }, { "ASPxTimeEditWorkHours", "08:00" },
                { "ASPxCheckBoxAtive", "on" }, { "ASPxCheckBoxAvailableToAll", "on" }
            });
            Assert.Contains("Daily plan successfully added", Alerts(saved));
            // The plan is made active and available.
            saved = browser.Submit(browser.Get("/Schedules/PanelAddMonthScale.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBox1", planName }, { "ASPxCheckBoxAtive", "on" }, { "ASPxCheckBoxAvailable", "on" } });
            Assert.Contains("Monthly plan successfully added", Alerts(saved));

            var month = browser.Get("/Schedules/Default.aspx");
            // Option looks up values by visible text and returns the first match, so schedule and
            // plan names must be unique on the page.
            var plan = Option(month, "ASPxComboBoxEditProfile", planName);
            var schedule = Option(month, "ASPxComboBoxEditScheduleMain", scheduleName);
            // Reopening with idMonthScale loads the new plan for editing.
            month = browser.Get("/Schedules/Default.aspx?idMonthScale=" + plan);
            // Every day applies the chosen schedule to all the plan's days in the month view.
            var applied = browser.Submit(month, "ASPxButtonApply", new Dictionary<string, string>
            {
                { "ASPxComboBoxEditProfile", plan }, { "ASPxComboBoxTipoOperacao", "Every day" }, { "ASPxComboBoxEditScheduleMain", schedule }
            });
            // Saving from the applied page posts the filled days as that page holds them.
            saved = browser.Submit(applied, "ButtonSave", new Dictionary<string, string>());
            Assert.Contains("Monthly scale added", Alerts(saved));
            return (schedule, plan);
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        private static string Option(Page page, string id, string text)
        {
            // Finds the first select whose id ends with the given id; the lazy group stops at its
            // own </select>.
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // The text is escaped and surrounding whitespace is allowed; with no such option the
            // failed match yields an empty value.
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }

        /// <summary>A user of the role with the login (password Pass-w0rd!X), for the employee, given every department.</summary>
        internal static void AddUser(Browser admin, string role, string login, string employee)
        {
            var page = admin.Get("/Users/UserDetails.aspx");
            // The extra key and values post every department checkbox value scraped from the
            // second tree on the form, so all of them are checked.
            Assert.Contains("User added successfully", Alerts(admin.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxRoles", Option(page, "ASPxComboBoxRoles", role) }, { "ASPxTextBox", login }, { "ASPxTextBoxP", "Pass-w0rd!X" },
                { "ASPxTextBoxRP", "Pass-w0rd!X" }, { "SelectionTree$ddNodes$TreeDeps$focus", employee }
            }, "SelectionTree1$ddNodes$TreeDeps$sel", Regex.Matches(page.Html, "SelectionTree1\\$ddNodes\\$TreeDeps\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value))));
        }

        /// <summary>Enabled employees in the root department, through the tests' helper page; their ids.</summary>
        internal static string[] AddEmployees(Browser browser, params string[] names)
        {
            // Names are joined with commas, so a name must contain none; the helper answers one id
            // per line and blank lines are dropped.
            return browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names))).Html
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The employee list consulted with the disable checkbox on, which lists the inactive
        /// employees.
        /// </summary>
        private static Page ListInactive(Browser browser)
        {
            var list = browser.Get("/Employees/EmployeeList.aspx");
            return browser.Submit(list, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxCheckBoxDisable", "on" } });
        }

        /// <summary>The page's grid (ASPxGridView1) alone, without the trees and boxes around it.</summary>
        private static string Grid(Page page)
        {
            // Starts at the grid's id attribute; a page with no grid makes Substring throw and
            // fails the test.
            var start = page.Html.IndexOf("ASPxGridView1\" class", StringComparison.Ordinal);
            // Ends at the first </table> after the start, so a table nested in the grid would cut
            // it short.
            return page.Html.Substring(start, page.Html.IndexOf("</table>", start, StringComparison.Ordinal) - start);
        }

        /// <summary>The report viewer's text cells, joined by '|'.</summary>
        internal static string ReportText(Page page)
        {
            // Math.Max keeps the whole page when the viewer is missing, since IndexOf then returns
            // -1.
            var viewer = page.Html.Substring(Math.Max(0, page.Html.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal)));
            // Every tag becomes a pipe, whitespace runs collapse to one space and entities are
            // decoded.
            var text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(viewer, "<[^>]+>", "|"), "\\s+", " "));
            // Runs of pipes and spaces between two pipes become one pipe, so "| |Abs Worker| |
            // |A|" reads "|Abs Worker|A|".
            return Regex.Replace(text, "\\|[| ]*\\|", "|");
        }

        /// <summary>The titles of the page's alert toasts (ShowAlertBox).</summary>
        internal static List<string> Alerts(Page page)
        {
            // Takes each quoted title: '...' string, allowing backslash-escaped characters inside,
            // and undoes those escapes with Regex.Unescape.
            return Regex.Matches(page.Html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => Regex.Unescape(m.Groups[1].Value)).ToList();
        }
    }
}
