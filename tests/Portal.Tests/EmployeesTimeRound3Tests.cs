/*
 * Drives the data assignment page and the panels its numbered actions open, plus attendance, hour
 * bank, treatment, schedule and monthly plan pages. Each test signs in its own Browser against the
 * shared PortalSite. Assign pages through the assignment grid until every wanted employee's
 * checkbox shows, ticks them and applies an action. The test then fetches that action's panel in
 * the same browser, and the panel's save applies to the ticked employees, so a later Assign
 * re-ticks them before the next panel. Option turns an option's shown text into its posted value,
 * FindRow pages a grid until a text appears, and Rows slices one grid's markup for the assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The data assignment page's panels (each assigns one thing to the employees chosen in its grid) over HTTP
    /// through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class EmployeesTimeRound3Tests : IClassFixture<PortalSite>
    {
        private const string Root = "623e6c22-5f51-469d-851e-818b95d5bf33"; // the company's root department (first run)
        private readonly PortalSite _site;

        public EmployeesTimeRound3Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void Departments_RefuseNoDepartment_MoveBothEmployees_AndTheAssignmentListsThemUnderIt()
        {
            var browser = _site.SignIn("admin", "admin");
            // The new department is saved under the root, focused in the tree, so that the panel
            // below offers it by name.
            Assert.Contains("Data saved successfully", Alerts(browser.Submit(browser.Get("/Configurations/DepartmentDetails.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Dept Two" }, { "ASPxTextBoxCode", "D2" }, { "SelectionTree$ddNodes$TreeDeps$focus", Root } })));
            var ids = AddEmployees(browser, "Dep One", "Dep Two");
            // Action 1's answer carries the script that opens the department panel.
            Assert.Contains("showPanelDepartment();", Assign(browser, 1, ids).Html);

            var panel = browser.Get("/Employees/PanelDepartments.aspx");
            // An empty save is refused before any department is chosen.
            Assert.Contains("Please select department", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>())));
            // The panel's tree markup gives the new department's id as the 36-character value just
            // before its label.
            var department = Regex.Match(panel.Html, "value=\"([0-9a-f-]{36})\" />Dept Two").Groups[1].Value;
            Assert.Contains("Employees department saved successfully.", Alerts(browser.Submit(panel, "ButtonSave",
                new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", department } })));

            // The consult is filtered to the new department only.
            var listed = browser.Submit(browser.Get("/Employees/EmployeesDataAssignment.aspx"), "ASPxButtonConsult",
                new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$sel", department } });
            Assert.Contains("Dep One", Rows(listed));
            Assert.Contains("Dep Two", Rows(listed));
            // Counting the selection checkboxes shows that the department holds exactly these two
            // employees.
            Assert.Equal(2, Regex.Matches(Rows(listed), "ASPxGridView1\\$sel\"").Count);
        }

        [Fact]
        public void Leaders_RefuseNoLeader_AndGiveBothEmployeesTheLeader()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = AddEmployees(browser, "Led One", "Led Two", "Led Boss");
            // Only the first two employees are ticked, and the third becomes their leader.
            Assert.Contains("showPanelLeaders();", Assign(browser, 4, ids.Take(2)).Html);

            var panel = browser.Get("/Employees/PanelLeaders.aspx");
            // Saving with no leader chosen is refused with the required-field alert.
            Assert.Contains("Required fields: Leadership", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>())));
            // The leader combo posts the third employee's id. The list box posts levels 0 and 2 as
            // two values of one field.
            var saved = browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxEditLeader", ids[2] }, { "ASPxSpinEditLeaders", "1" } },
                "ASPxListBoxTypeOfLevel", new[] { "0", "2" }); // absences and movements
            Assert.Contains("Leader saved successfully.", Alerts(saved));

            foreach (var id in ids.Take(2))
            {
                var superiors = Rows(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ASPxGridViewEmployeeSuperior");
                // Each ticked employee's superiors grid shows the boss, then the 1 from the spin
                // edit, then the two levels joined by a semicolon as 0;2.
                Assert.Matches(">Led Boss</td><td[^>]*>1</td><td[^>]*>0;2</td>", superiors); // the leader by name
            }
        }

        [Fact]
        public void VacationPanels_SetTheYear_RefuseADayNotAllowed_AndBookTheDaysOfBothEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Vac One"), EmployeeOnAPlan(browser, "Vac Two") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Adds d days to the first of the month, so Day(20) is the 21st, Day(10) the 11th and
            // Day(3) the 4th.
            string Day(int d) => first.AddDays(d).ToString("yyyy-MM-dd");

            Assign(browser, 5, ids);
            // Action 5's panel stores a year of 25 days, 3 carried over and code V1 for both
            // ticked employees.
            Assert.Contains("Vacations saved successfully.", Alerts(browser.Submit(browser.Get("/Employees/PanelVacations.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxSpinEditNumberDaysActual", "25" }, { "ASPxSpinEditOlder", "3" }, { "ASPxTextBoxCode", "V1" } })));

            Assign(browser, 22, ids);
            var notAllowed = browser.Get("/Employees/PanelVacationsNotAllowed.aspx");
            // The not-allowed range is refused when its start, the 21st, falls after its end, the
            // 11th. The 21st to the 23rd is then stored.
            Assert.Contains("Starting date must be prior to end date", Alerts(browser.Submit(notAllowed, "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", Day(20) }, { "ASPxDateEditEndDate", Day(10) } })));
            Assert.Contains("Successfully added", Alerts(browser.Submit(notAllowed, "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", Day(20) }, { "ASPxDateEditEndDate", Day(22) } })));

            // Action 21 re-ticks both employees for the booking panel.
            Assign(browser, 21, ids);
            var booking = browser.Get("/Employees/PanelVacationsCreate.aspx");
            // Alerts are joined with | so the message matches whichever alert carries it. Booking
            // the 22nd falls inside the stored range and is refused.
            Assert.Contains("Vacations days not allowed", string.Join("|", Alerts(browser.Submit(booking, "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", Day(21) }, { "ASPxDateEditEndDate", Day(21) } }))));
            // The 4th and 5th are outside that range and are booked, which makes 2 days used per
            // employee.
            Assert.Contains("were added", string.Join("|", Alerts(browser.Submit(booking, "ButtonSave",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", Day(3) }, { "ASPxDateEditEndDate", Day(4) } }))));

            // Each employee's year: 25 days, 3 left from the last year, 2 used.
            foreach (var id in ids)
            {
                var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id);
                // The vacation resume row reads V1, three cells, the 3 carried over, one cell, the
                // 25 days, the 2 used, then this year.
                Assert.Matches(">V1</td>(?:<td[^>]*>[^<]*</td>){3}<td[^>]*>3</td><td[^>]*>[^<]*</td><td[^>]*>25</td><td[^>]*>2</td><td[^>]*>" + first.Year + "</td>",
                    Rows(details, "ASPxGridViewVacationResume"));
                // The not-allowed grid shows the range's first day, the 21st, in dd/MM/yyyy.
                Assert.Contains(first.AddDays(20).ToString("dd/MM/yyyy"), Rows(details, "ASPxGridViewEmployeeNotAllowVacation"));
            }
        }

        [Fact]
        public void Movements_AreRefusedWithoutPortalPermission_TheParametersPanelGrantsIt_ThenOneIsAddedForBoth()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = AddEmployees(browser, "Mul One", "Mul Two");
            // Action 20's answer holds the multi-employee movement panel's URL with
            // dataassignment=true, the same URL fetched next.
            Assert.Contains("PanelAddMovimentsMultipleEmployees.aspx?dataassignment=true", Assign(browser, 20, ids).Html);
            var panel = browser.Get("/Attendance/PanelAddMovimentsMultipleEmployees.aspx?dataassignment=true");
            // With portal movements not yet allowed for the ticked employees, an empty save is
            // refused.
            Assert.Contains("Not allow portal movement", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>())));

            // Only the ticked box changes: the others, left grey, keep each employee's own value.
            Assign(browser, 6, ids);
            Assert.Contains("Parameters updated", Alerts(browser.Submit(browser.Get("/Employees/PanelParameters.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxCheckBoxAllowPortalMovement", "on" } })));

            // Action 20 ticks both employees again after the parameters action, so the panel
            // fetched next works on them.
            Assign(browser, 20, ids);
            panel = browser.Get("/Attendance/PanelAddMovimentsMultipleEmployees.aspx?dataassignment=true");
            // The movement is saved ticked as approved, so it counts as a stored movement of each
            // employee.
            Assert.Contains("Successfully added movement", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxCheckBoxApproved", "on" } })));

            // A portal movement is stamped with the time it is made (the code replaces the chosen day and hour); ticked approved, it is listed.
            var all = browser.Submit(browser.Get("/Attendance/AllMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "ASPxDateEditStartDate", DateTime.Today.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") }
            }, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // The search covers today and tomorrow, which holds the time the movement was stamped
            // with.
            Assert.Contains("Mul One", Rows(all));
            Assert.Contains("Mul Two", Rows(all));
            // Two Entry work rows, one for each employee.
            Assert.Equal(2, Regex.Matches(Rows(all), "Entry work").Count);
        }

        [Fact]
        public void MakeMovement_PageMethods_AddTheSignedInEmployeesEntry_AndRefuseTheNextWithinTheGracePeriod()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?GmtTime=UTC&TimeBetweenMovs=5").Html.Trim()); // as the Configuration page saves them
            // The page is served at its own path, not redirected elsewhere, before its page
            // methods are called.
            Assert.Equal("/Attendance/PanelMakeMovement.aspx", browser.Get("/Attendance/PanelMakeMovement.aspx").Url.AbsolutePath);

            // The JSON body sent to both page methods: a position, a ticked value, work code index
            // 0, an empty justification and not telework.
            const string position = "{\"latitude\":\"38.7\",\"longitude\":\"-9.1\",\"checkedValue\":\"true\",\"workCodeIndex\":\"0\",\"justification\":\"\",\"isTelework\":\"false\"}";
            // The second is refused because the first is stored (the check reads the employee's stored movements around now).
            Assert.Equal("{\"d\":\"SuccessAddMoviment\"}", browser.PostJson("/Attendance/PanelMakeMovement.aspx/EntryWork", position));
            // ASP.NET page methods wrap their result as {"d": value}, so the whole answer string
            // is compared.
            Assert.Equal("{\"d\":\"Already have a movement within the grace period.\"}", browser.PostJson("/Attendance/PanelMakeMovement.aspx/BreakExit", position));
        }

        [Fact]
        public void HourBank_ExtraHoursOfBothEmployeesGoToThePackage_AreListed_AndApprovedByRowAndBySelection()
        {
            var browser = _site.SignIn("admin", "admin");
            // The hour bank module is switched on in the licence before the session parameter that
            // uses it.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModulePackageHours=true").Html.Trim());
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?UseHourPackage=true").Html.Trim()); // the Configuration page's hour bank switch
            var ids = new[] { EmployeeOnAPlan(browser, "Bank One"), EmployeeOnAPlan(browser, "Bank Two") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var day1 = first.ToString("yyyy-MM-dd");

            // Both use the hour bank (parameters panel) on every day of the week (hour bank panel, all days chosen).
            Assign(browser, 6, ids);
            // Action 6's parameters panel ticks the hour bank for the ticked employees.
            browser.Submit(browser.Get("/Employees/PanelParameters.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxCheckBoxusePackageHours", "on" } });
            Assign(browser, 7, ids);
            // Action 7's panel saves with different configurations on, and the comment above
            // covers it.
            Assert.Contains("Package hours saved successfully.", Alerts(browser.Submit(browser.Get("/Employees/PanelPackageHours.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxCheckBoxDifferentPackageHoursConfigurations", "on" } })));

            // The three distribution modes are exclusive: the value just typed stays and the other modes go to 0.
            var panel = browser.Get("/Employees/PanelPackageHours.aspx");
            // Each PostBack sends one control's change and returns the redrawn panel, which the
            // next step starts from.
            panel = browser.PostBack(panel, "ASPxCheckBoxDifferentPackageHoursConfigurations", "", new Dictionary<string, string> { { "ASPxCheckBoxDifferentPackageHoursConfigurations", "on" } });
            panel = browser.PostBack(panel, "ASPxSpinEditHourPackageFirstToPackageHours", "", new Dictionary<string, string> { { "ASPxSpinEditHourPackageFirstToPackageHours", "30" } });
            panel = browser.PostBack(panel, "ASPxSpinEditHoursPackagePercent", "", new Dictionary<string, string> { { "ASPxSpinEditHoursPackagePercent", "50" } });
            // After 30 goes into the first-to-package mode and then 50 into the percent, the
            // percent keeps 50 and first-to-package reads 0.
            Assert.Equal(("50", "0"), (panel.Fields()[panel.NameOf("ASPxSpinEditHoursPackagePercent")], panel.Fields()[panel.NameOf("ASPxSpinEditHourPackageFirstToPackageHours")]));
            panel = browser.PostBack(panel, "ASPxSpinEditHourPackageFirstToPackageHours", "", new Dictionary<string, string> { { "ASPxSpinEditHourPackageFirstToPackageHours", "20" } });
            // Typing 20 back into first-to-package clears the percent, which gives 0 and 20.
            Assert.Equal(("0", "20"), (panel.Fields()[panel.NameOf("ASPxSpinEditHoursPackagePercent")], panel.Fields()[panel.NameOf("ASPxSpinEditHourPackageFirstToPackageHours")]));

            // 08:00 to 20:00 on a 09:00-18:00 (8 h) day: 4 extra hours each.
            foreach (var id in ids)
            {
                // New is pressed with each employee focused before that employee's movements are
                // added.
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
                foreach (var (time, type) in new[] { ("08:00", "Entry work"), ("20:00", "Exit work") })
                {
                    var add = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    // The add panel is fetched again for each movement, and Option maps the shown
                    // type name to the value the combo posts.
                    browser.Submit(add, "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day1 }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(add, "ASPxComboBoxType", type) } });
                }
            }
            // Recalculates the first day for both employees. The resume below then shows 04:00 for
            // each.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData",
                new Dictionary<string, string> { { "ASPxDateEdit1", day1 }, { "ASPxDateEdit2", day1 } }, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            var page = browser.Get("/Attendance/PackageHoursResume.aspx");
            // Runs from the first of the month to its last day: first.AddMonths(1).AddDays(-1)
            // gives the 30th in a 30-day month and the 28th in a 28-day February.
            var period = new Dictionary<string, string> { { "ASPxDateEditStart", day1 }, { "ASPxDateEditEnd", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            // Consulting without any employee in the tree is refused.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButtonConsult", period)));
            var listed = browser.Submit(page, "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            foreach (var name in new[] { "Bank One", "Bank Two" })
                Assert.Matches(name + "</td><td[^>]*>[^<]*</td><td[^>]*>" + first.ToString("dd/MM/yyyy") + " 00:00:00</td><td[^>]*>04:00</td>", Rows(listed));

            // The row's approve button (the client's callback "approve:<key>") takes it off the pending list.
            var key = Regex.Match(Rows(listed), "([0-9a-f-]{36})</td><td[^>]*>\\d+</td><td[^>]*>Bank One<").Groups[1].Value;
            // The key is the 36-character value two cells before Bank One's name, and the callback
            // argument is approve: followed by it.
            var approved = browser.PostBack(listed, "ASPxGridView1", "approve:" + key, new Dictionary<string, string>());
            Assert.DoesNotContain("Bank One", Rows(approved));
            Assert.Contains("Bank Two", Rows(approved));

            // The approval page lists the other one; approving the selection with none chosen is refused.
            var approve = browser.Get("/Attendance/PackageHoursApprove.aspx");
            // This consult posts only the tree selection.
            approve = browser.Submit(approve, "ASPxButtonConsult", new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel", ids);
            Assert.DoesNotContain("Bank One", Rows(approve));
            // Exactly one selection checkbox is left, the one for Bank Two.
            var selected = Regex.Matches(Rows(approve), "ASPxGridView1\\$sel\" value=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Single(selected);
            // Posting only the tree selection, with no grid row selected, is refused with the
            // employee alert.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(approve, "ASPxButtonApproveSelected", new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel", ids)));
            // Posting the selected row alone approves it, and Bank Two leaves the grid.
            var done = browser.Submit(approve, "ASPxButtonApproveSelected", new Dictionary<string, string>(), "ASPxGridView1$sel", selected);
            Assert.DoesNotContain("Bank Two", Rows(done));
        }

        [Fact]
        public void TreatmentDayPanels_RefuseNoReason_AddAnAbsenceAndAVacation_AndTheYearCountsTheVacation()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            // A fresh sign-in follows the reasons helper page, and the vacation days parameter is
            // set in this second session.
            browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?VacationsDays=22").Html.Trim()); // the Configuration page's days a year
            var id = EmployeeOnAPlan(browser, "Tre One");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            const string available = "id=\"[^\"]*ASPxLabelVacationsAvailable\"[^>]*>{0}<";
            var year = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            // With 22 days a year and nothing booked, the available label reads 22. The format
            // string puts the number between the label's tag and the next one.
            Assert.Matches(string.Format(available, 22), year.Html);

            // The treatment page's day: its absences link opens the absences panel, whose New opens the details on a new absence.
            var day = browser.Submit(browser.Get("/Attendance/EmployeesTreatment.aspx"), "ASPxButtonRecalc", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", first.AddDays(2).ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddDays(2).ToString("yyyy-MM-dd") }, { "SelectionTree$ddNodes$TreeDeps$sel", id }
            });
            // The single recalculated day is the 3rd of the month, and its absences link answers
            // with the script that opens the absences panel.
            Assert.Contains("showPanel();", browser.PostBack(day, "LinkButtonAbsencesPanel", "", new Dictionary<string, string>()).Html);
            Assert.Contains("showPanel();", browser.Submit(browser.Get("/AbsencesVacations/PanelAbsenceList.aspx"), "ButtonNew", new Dictionary<string, string>()).Html);
            var absence = browser.Get("/AbsencesVacations/PanelAbsenceDetails.aspx");
            // Adding with no reason chosen is refused.
            Assert.Contains("Please introduce the absences reason.", Alerts(browser.Submit(absence, "ButtonAdd", new Dictionary<string, string>())));
            // With "Early exit" chosen and ASPxCheckBoxDaysFollow on, the absence is added.
            Assert.Contains("were added", string.Join("|", Alerts(browser.Submit(absence, "ButtonAdd", new Dictionary<string, string>
            {
                { "ASPxComboBoxMotivo", Option(absence, "ASPxComboBoxMotivo", "Early exit") }, { "ASPxCheckBoxDaysFollow", "on" }
            }))));
            var absences = Rows(browser.Submit(browser.Get("/AbsencesVacations/PanelAbsenceList.aspx"), "ASPxButtonRefresh", new Dictionary<string, string>()));
            var date = first.AddDays(2).ToString("dd/MM/yyyy");
            // The refreshed list holds the absence from 09:00 to 18:00 on the 3rd, five cells and
            // then the reason. The date built here is reused for both ends.
            Assert.Matches(date + " 09:00:00</td><td[^>]*>" + date + " 18:00:00</td>(?:<td[^>]*>[^<]*</td>){5}<td[^>]*>Early exit</td>", absences); // the whole scheduled day

            // The next day's vacations link: a whole day's vacation.
            day = browser.Submit(browser.Get("/Attendance/EmployeesTreatment.aspx"), "ASPxButtonRecalc", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", first.AddDays(3).ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddDays(3).ToString("yyyy-MM-dd") }, { "SelectionTree$ddNodes$TreeDeps$sel", id }
            });
            // The 4th of the month is recalculated, and its vacations link opens the vacations
            // panel.
            Assert.Contains("showPanelVacations();", browser.PostBack(day, "LinkButtonVacationsPanel", "", new Dictionary<string, string>()).Html);
            browser.Submit(browser.Get("/AbsencesVacations/PanelVacationList.aspx"), "ButtonNew", new Dictionary<string, string>());
            var vacation = browser.Get("/AbsencesVacations/PanelVacationDetails.aspx");
            // Saving without a type chosen is refused with the reasons alert.
            Assert.Contains("Please introduce the absences reason.", Alerts(browser.Submit(vacation, "ButtonSave", new Dictionary<string, string>())));
            // Choosing the type "Day" adds a whole day's vacation.
            Assert.Contains("were added", string.Join("|", Alerts(browser.Submit(vacation, "ButtonSave",
                new Dictionary<string, string> { { "ASPxComboBoxType", Option(vacation, "ASPxComboBoxType", "Day") } }))));
            Assert.Contains(first.AddDays(3).ToString("dd/MM/yyyy"), Rows(browser.Get("/AbsencesVacations/PanelVacationList.aspx")));

            // The year, consulted again, is recalculated (not added twice) and counts the day.
            year = browser.Submit(browser.Get("/AbsencesVacations/Vacations.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            // The consult is repeated after the vacation day: 22 minus 1 booked gives 21.
            Assert.Matches(string.Format(available, 21), year.Html);
        }

        [Fact]
        public void ChangeWorkPlane_RefusesNoEmployee_ChangesTheDayOfBoth_AndTheChangesAreListed()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Chg One"), EmployeeOnAPlan(browser, "Chg Two") };
            // A night schedule from 22:00 to 06:00 with 8 work hours, active and available to all,
            // which makes it an option of the change page's combo.
            Assert.Contains("Daily plan successfully added", Alerts(browser.Submit(browser.Get("/Schedules/ScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Night Chg" }, { "ASPxTimeEditEntryHour", "22:00" }, { "ASPxTimeEditExitHour", "06:00" }, { "ASPxTimeEditWorkHours", "08:00" },
                { "ASPxCheckBoxAtive", "on" }, { "ASPxCheckBoxAvailableToAll", "on" }
            })));
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The day changed is the 5th of the month.
            var day = first.AddDays(4).ToString("yyyy-MM-dd");

            var page = browser.Get("/Schedules/ChangeWorkPlane.aspx");
            var night = Option(page, "ASPxComboBoxNewSchedule", "Night Chg");
            // Changing without an employee focused is refused, even with a day and a new schedule
            // posted.
            Assert.Contains("You must select the employee you want to look.", Alerts(browser.Submit(page, "ButtonChange",
                new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxComboBoxNewSchedule", night } })));
            foreach (var (id, name) in new[] { (ids[0], "Chg One"), (ids[1], "Chg Two") })
            {
                var values = new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id }, { "ASPxDateEdit1", day } };
                var shown = browser.Submit(page, "ASPxButtonConsult", values);
                // Before the change, the consult shows the employee's own schedule, "Day "
                // followed by the name.
                Assert.Equal("Day " + name, Page.Attribute(shown.Tag("ASPxTextBoxOldSchedule"), "value"));
                values["ASPxComboBoxNewSchedule"] = night;
                Assert.Contains("Change was successful", Alerts(browser.Submit(shown, "ButtonChange", values)));
                // The new schedule is removed, so the second consult posts only the employee and
                // the day.
                values.Remove("ASPxComboBoxNewSchedule");
                // After the change, the same day shows the night schedule.
                Assert.Equal("Night Chg", Page.Attribute(browser.Submit(shown, "ASPxButtonConsult", values).Tag("ASPxTextBoxOldSchedule"), "value"));
            }

            // Lists the month's changes for both employees.
            var list = browser.Submit(browser.Get("/Schedules/SchedulesChangesList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>
            {
                { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }
            }, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // Each change row reads the name, two cells, then the 5th of the month.
            foreach (var name in new[] { "Chg One", "Chg Two" })
                Assert.Matches(name + "</td>(?:<td[^>]*>[^<]*</td>){2}<td[^>]*>" + first.AddDays(4).ToString("dd/MM/yyyy"), Rows(list));

            // A user who sees her own data only (no tree shown to her) gets her own change and plan in the reports, not another's.
            var own = RolesAutomaticInOutRound6Tests.SignInOwnDataUser(_site, browser, ids[0], "ochg");
            // The own-data user is signed in for the first employee only. Both reports are posted
            // without a tree selection, and each must hold her values and nothing of Chg Two.
            foreach (var (url, value) in new[] { ("/Schedules/ReportEmployeesChanges.aspx", "|Day Chg One|Night Chg|"), ("/Schedules/ReportEmployeesScales.aspx", "|Plan Chg One|") })
            {
                // ReportText turns the report into |-separated text, which the expected values are
                // matched against.
                var report = ReportText(own.Submit(own.Get(url), "ASPxButtonReport", new Dictionary<string, string>
                {
                    { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") }
                }));
                Assert.Contains(value, report);
                Assert.DoesNotContain("Chg Two", report);
            }
        }

        [Fact]
        public void CostCenterAllocation_RefusesNoEmployee_ListsTheRecalculatedDaysOfBoth_AndDeletesOne()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Cost One"), EmployeeOnAPlan(browser, "Cost Two") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The recalculation gives each recalculated day an allocation to the cost centre of the day.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.ToString("yyyy-MM-dd") }
            }, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            // Lists the cost centre allocations that the recalculation of the first day created
            // for both employees.
            var page = browser.Get("/Employees/EmployeesCostCenterAllocation.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd") } };
            // Consulting without any employee in the tree is refused.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButtonConsult", period)));
            var listed = browser.Submit(page, "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            // Each row reads the name, two cells, Default, then the first of the month at
            // midnight.
            foreach (var name in new[] { "Cost One", "Cost Two" })
                Assert.Matches(name + "</td>(?:<td[^>]*>[^<]*</td>){2}<td[^>]*>Default</td><td[^>]*>" + first.ToString("dd/MM/yyyy") + " 00:00:00</td>", Rows(listed));

            // The first row's delete button removes its allocation.
            var delete = Regex.Match(Rows(listed), "name=\"[^\"]*\\$(R0C\\d+\\$ButtonRecusar)\"").Groups[1].Value;
            // Assumes Cost One's row is first. Pressing its ButtonRecusar with the tree selection
            // reposted leaves only Cost Two.
            var left = Rows(browser.Submit(listed, delete, new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel", ids));
            Assert.DoesNotContain("Cost One", left);
            Assert.Contains("Cost Two", left);
        }

        [Fact]
        public void ScheduleSequenceApply_RefusesNoMonthlyPlan_SetsTheChosenDaysOfThePlan_OnceOnly()
        {
            var browser = _site.SignIn("admin", "admin");
            // The scales module is switched on in the licence before the sequence is created.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleScales=true").Html.Trim());
            EmployeeOnAPlan(browser, "Seq One"); // the plan "Plan Seq One", its schedule on every day of the month
            // Creates an enabled three-day sequence, SQ1, named "Seq Three", that the apply page
            // offers by name.
            Assert.Contains("Scale sequential added successfully", Alerts(browser.Submit(browser.Get("/SequentialScales/ScheduleSequenceDetails.aspx"), "ButtonNew",
                new Dictionary<string, string> { { "ASPxTextBoxCode", "SQ1" }, { "ASPxTextBoxName", "Seq Three" }, { "ASPxSpinEditNumberDays", "3" }, { "ASPxCheckBoxEnable", "on" } })));
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            var page = browser.Get("/Schedules/ScheduleSequenceApply.aspx");
            var values = new Dictionary<string, string> { { "ASPxComboBoxScheduleSequence", Option(page, "ASPxComboBoxScheduleSequence", "Seq Three") } };
            // Saving with a sequence but no monthly scale is refused.
            Assert.Contains("You must select a monthly scale.", Alerts(browser.Submit(page, "ButtonSave", values)));

            // The first two days of the month, on any day of the week, take the sequence's schedules; a second run finds them set.
            values["ASPxComboBoxScale"] = Option(page, "ASPxComboBoxScale", "Plan Seq One");
            // The period covers only the first two days of the month.
            values["ASPxDateEditStartDate"] = first.ToString("yyyy-MM-dd");
            values["ASPxDateEditEndDate"] = first.AddDays(1).ToString("yyyy-MM-dd");
            // Ticks the values "1" to "8" in the days-to-repeat list.
            var days = Enumerable.Range(1, 8).Select(d => d.ToString()).ToList();
            // The first save sets both days of the period. The second finds them already set and
            // reports 0.
            Assert.Contains("Were updated 2 Monthly days scale set", Alerts(browser.Submit(page, "ButtonSave", values, "listBoxDaysToRepeat", days)));
            Assert.Contains("Were updated 0 Monthly days scale set", Alerts(browser.Submit(page, "ButtonSave", values, "listBoxDaysToRepeat", days)));
        }

        [Fact]
        public void MonthScheduleReport_RefusesNoEmployee_AndShowsEachDayOfBothPlans()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(browser, "Mon One"), EmployeeOnAPlan(browser, "Mon Two") };
            var page = browser.Get("/Schedules/ReportSchedulesMonthWithTotals.aspx");
            // Asking for the report with no employee is refused.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>())));

            // This month's plan gives every day the schedule "Day <name>", shown by its abbreviation (its first letter).
            var report = Rows(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel", ids));
            // The number of days in the current month, for example 31, is the number of cells each
            // employee's row must hold.
            var days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
            foreach (var name in new[] { "Mon One", "Mon Two" })
            {
                // Cuts out the row whose cell holds the name. The tempered token keeps the match
                // inside a single row.
                var row = Regex.Match(report, "<tr[^>]*>(?:(?!</tr>).)*>" + name + "<.*?</tr>", RegexOptions.Singleline).Value;
                // Counts the cells that read D or H-D.
                Assert.Equal(days, Regex.Matches(row, "<td[^>]*>(?:H-)?D</td>").Count);
            }
        }

        [Fact]
        public void MonthlyPlans_ListTheStoredPlans_TheRowsEditOpensTheirPopup_WhichRefusesAnEmptyName_AndRenames()
        {
            // The plan is stored through one session.
            EmployeeOnAPlan(_site.SignIn("admin", "admin"), "Ren One"); // stores "Plan Ren One"
            // A second session must read the plan back from storage.
            var browser = _site.SignIn("admin", "admin");              // a later session reads it back

            // Pages the plan grid until "Plan Ren One" shows.
            var list = FindRow(browser, browser.Get("/Schedules/PanelEditMonthPlane.aspx"), "Plan Ren One");
            var row = Regex.Match(Rows(list), "<tr[^>]*>(?:(?!</tr>).)*>Plan Ren One<.*?</tr>", RegexOptions.Singleline).Value;
            // The name of that row's edit image button.
            var edit = Regex.Match(row, "name=\"[^\"]*\\$(R\\d+C\\d+\\$ImageEditProfile)\"").Groups[1].Value;
            // Pressing it answers with the script that opens the popup.
            Assert.Contains("showPanel();", browser.Submit(list, edit, new Dictionary<string, string>()).Html);

            var panel = browser.Get("/Schedules/PanelAddMonthScale.aspx");
            // The popup opens filled with the plan's current name.
            Assert.Equal("Plan Ren One", Page.Attribute(panel.Tag("ASPxTextBox1"), "value"));
            // An empty name is refused before the rename to "Plan Ren Two" is saved.
            Assert.Contains("Please fill out the field of assignment name.", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBox1", "" } })));
            Assert.Contains("Monthly plan successfully changed", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBox1", "Plan Ren Two" } })));
            // The renamed plan is found again by paging the list.
            Assert.Contains("Plan Ren Two", Rows(FindRow(browser, browser.Get("/Schedules/PanelEditMonthPlane.aspx"), "Plan Ren Two")));
        }

        /// <summary>The grid page (paged by the grid's pager) that shows <paramref name="text"/>.</summary>
        private static Page FindRow(Browser browser, Page page, string text)
        {
            // Checks the page as given first, then posts PAGE|1, PAGE|2 and so on, for at most 29
            // postbacks. Matching >text< needs the text to fill a whole cell.
            for (var p = 1; !Rows(page).Contains(">" + text + "<") && p < 30; p++)
                page = browser.PostBack(page, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
            // If the text never shows, the last page fetched is returned anyway.
            return page;
        }

        /// <summary>The data assignment page with these employees ticked in its grid and the action numbered
        /// <paramref name="action"/> applied (the page then opens that action's panel).</summary>
        private static Page Assign(Browser browser, int action, IEnumerable<string> ids)
        {
            // The ids are materialised once, so the page check and the post both use the same
            // list.
            var chosen = ids.ToList();
            var page = browser.Get("/Employees/EmployeesDataAssignment.aspx");
            // Stops at the first grid page where every wanted id has a checkbox, so all the ids
            // must share one page. It pages at most 29 times.
            for (var p = 1; !chosen.All(id => page.Html.Contains("ASPxGridView1$sel\" value=\"" + id)) && p < 30; p++)
                page = browser.PostBack(page, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
            // If the ids are never found together, the action is still applied to the last page
            // reached. The response is whatever the action answers, for example a panel-opening
            // script.
            return browser.Submit(page, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", action.ToString() } }, "ASPxGridView1$sel", chosen);
        }


        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        private static string Option(Page page, string id, string text)
        {
            // The select is found by an id that ends with the given ID, because id is not escaped
            // and any prefix is allowed.
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // The option text is escaped and may have whitespace around it. No select or no such
            // option gives an empty string.
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }

        /// <summary>The rows of the page's grid (ASPxGridView1 unless named).</summary>
        private static string Rows(Page page, string grid = "ASPxGridView1")
        {
            var start = page.Html.IndexOf(grid + "\" class", StringComparison.Ordinal);
            // The slice starts at the grid's id followed by its class attribute and ends at the
            // first </table> after it. A page without that grid gives an empty string.
            return start < 0 ? "" : page.Html.Substring(start, page.Html.IndexOf("</table>", start, StringComparison.Ordinal) - start);
        }
    }
}
