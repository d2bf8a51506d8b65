/*
 * Each test signs in as admin through the shared PortalSite fixture and drives real pages with a
 * Browser. It builds state with grid post-backs carrying commands such as NEW, UPDATE, EDIT|n and
 * DELETE|n, and with form submits. It then checks the outcome on a page or report loaded
 * afterwards, so each assertion reads what was stored rather than the reply to the change.
 * Employees, movements and rows are added through helpers of the other test classes, and each test
 * uses its own names.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;

namespace Portal.Tests
{
    /// <summary>
    /// Daily access schedules, the change-history and data-change reports, an employee's salaries and the report of days
    /// without schedule, over HTTP through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class AccessHistorySalaryRound7Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// The department tree's post name; a "$sel" suffix on it carries the ids of the employees
        /// picked for a report or recalculation.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        /// <summary>
        /// This is the salary grid's id. It is the post-back target, and it prefixes the editor
        /// fields ("$E1", "$E5", "$E6") and, with "_E5", the client id of the type list.
        /// </summary>
        private const string Salary = "ASPxGridViewEmployeeSalary";
        private readonly PortalSite _site;

        public AccessHistorySalaryRound7Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Two daily schedules added; one renamed (its hours kept), the other deleted; a time zone's day offers the renamed one only.</summary>
        [Fact]
        public void AccessSchedules_OneRenamedAnotherDeleted_TheTimeZoneOffersWhatIsLeft()
        {
            var browser = _site.SignIn("admin", "admin");
            const string url = "/AccessControl/AccessSchedulesList.aspx";
            // Both rows get the same 08:00-12:00 hours, and their codes are the first two letters
            // of the names, "Mo" and "Ni".
            foreach (var name in new[] { "Morning slot", "Night slot" })
            {
                var page = browser.PostBack(browser.Get(url), "ASPxGridView1", "NEW", new Dictionary<string, string>());
                browser.PostBack(page, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(page,
                    ("Name", name), ("Code", name.Substring(0, 2)), ("Active", "on"), ("Start", "2026-01-01 08:00"), ("Stop", "2026-01-01 12:00")));
            }
            // Only Name is posted on this edit; the later match on 08:00 and 12:00 shows the other
            // fields were kept.
            var edit = browser.PostBack(browser.Get(url), "ASPxGridView1", "EDIT|0", new Dictionary<string, string>());
            browser.PostBack(edit, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(edit, ("Name", "Early slot")));
            // The asserts below pin the effect of these indexes: row 0 ends up as "Early slot" and
            // row 1, "Night slot", is the one deleted.
            var left = Rows(browser.PostBack(browser.Get(url), "ASPxGridView1", "DELETE|1", new Dictionary<string, string>()));
            Assert.Matches("(?s)>Early slot<.*08:00.*12:00", left);
            Assert.DoesNotContain("Night slot", left);

            var zone = browser.Get("/AccessControl/TimeZoneScheduleDetails.aspx");
            // The value offered for "Early slot" in Monday's list must appear in the schedule
            // rows, tying the time zone's choice to the surviving schedule.
            Assert.Contains(Option(zone, "listBoxMonday", "Early slot"), left);
            Assert.DoesNotContain("Night slot", zone.Html);
        }

        /// <summary>A superior set on the leaders panel is in today's change history; an approved address change is dated today.</summary>
        [Fact]
        public void HistoryReports_ListTheNewSuperior_AndDateTheApprovedChangeToday()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Hist Ana", "Hist Boss");
            Assign(browser, 4, new[] { ids[0] });
            // ids[1], Hist Boss, is saved as leader with the spin set to 1 and level type "0"; the
            // change-history report below, limited to ids[0], must then name Hist Boss.
            Assert.Contains("Leader saved successfully.", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Employees/PanelLeaders.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxComboBoxEditLeader", ids[1] }, { "ASPxSpinEditLeaders", "1" } }, "ASPxListBoxTypeOfLevel", new[] { "0" })));
            // The date boxes take yyyy-MM-dd, while the approved-change report below prints
            // dd/MM/yyyy.
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Contains("Hist Boss", SettingsDevicesReportsRound3Tests.ReportText(browser.Submit(browser.Get("/Employees/ReportEmployeeChangeHistory.aspx"), "ASPxButtonReport",
                new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } }, Tree + "$sel", new[] { ids[0] })));

            // The helper page records a pending Address change from "Rua A" to "Rua B" for Hist
            // Ana; %20 is the encoded space.
            browser.Get("/Tests/AddDataChange.aspx?employee=" + ids[0] + "&name=Address&old=Rua%20A&value=Rua%20B");
            var approve = browser.Get("/Employees/ApproveEmployeesDataChanged.aspx");
            browser.Submit(approve, EmployeesTimeRound2Tests.RowOf(approve, "Address", "ButtonAprovar"), new Dictionary<string, string>());
            // "Rua B" must come before today's date in the same text, showing that the approval
            // stamped the change with today.
            Assert.Matches("Rua B.*" + DateTime.Today.ToString("dd/MM/yyyy"), Rows(browser.Get("/Employees/ReportEmployeesDataChangedHistoric.aspx")));
        }

        /// <summary>A salary of 1200 of a salary type added in the employee editor is listed with its type, and deleted.</summary>
        [Fact]
        public void EmployeeSalary_AddedWithItsType_ListedAndDeleted()
        {
            var admin = _site.SignIn("admin", "admin");
            admin.Get("/Tests/SalaryType.aspx?name=Base%20pay");
            var url = "/Employees/EmployeeDetails.aspx?idEmployee=" + EmployeesTimeTests.AddEmployees(admin, "Sal Ana")[0];
            // A second session opens the editor, so the salary grid starts from the page as first
            // served.
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get(url), Salary, "NEW", new Dictionary<string, string>());
            // E1 is the start date, E5 the value of the "Base pay" item read from the new row's
            // list, and E6 the amount.
            browser.PostBack(page, Salary, "UPDATE", new Dictionary<string, string>
                { { Salary + "$E1", DateTime.Today.ToString("yyyy-MM-dd") }, { Salary + "$E5", Option(page, Salary + "_E5", "Base pay") }, { Salary + "$E6", "1200" } });
            var listed = browser.Get(url);
            Assert.Matches("Base pay.*1200", Rows(listed, Salary));
            // DELETE|0 removes the new employee's only salary row; the reply must already drop
            // 1200, and the fresh Get below checks the deletion was stored.
            Assert.DoesNotContain("1200", Rows(browser.PostBack(listed, Salary, "DELETE|0", new Dictionary<string, string>()), Salary));
            Assert.DoesNotContain("1200", Rows(browser.Get(url), Salary));
        }

        /// <summary>An extra-hour row of the employee's own added in the employee editor is listed for that employee when the
        /// editor is opened again in another session.</summary>
        [Fact]
        public void EmployeeTypeExtraHour_Added_IsListedForTheEmployeeWhenOpenedAgain()
        {
            const string grid = "ASPxGridViewEmployeeTypeExtraHour";
            var url = "/Employees/EmployeeDetails.aspx?idEmployee=" + EmployeesTimeTests.AddEmployees(_site.SignIn("admin", "admin"), "Extra Ana")[0];
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get(url), grid, "NEW", new Dictionary<string, string>());
            // E2 is the code, E3 the description and E5 the value "2"; HN7 and the description are
            // what the fresh session must see.
            browser.PostBack(page, grid, "UPDATE", new Dictionary<string, string> { { grid + "$E2", "HN7" }, { grid + "$E3", "Night shift extra" }, { grid + "$E5", "2" } });
            Assert.Matches("HN7.*Night shift extra", Rows(_site.SignIn("admin", "admin").Get(url), grid));
        }

        /// <summary>An employee without a plan clocked 10:00-15:00: the report of days without schedule shows the day's 05:00.</summary>
        [Fact]
        public void DayResumeWithoutSchedule_ShowsTheDaysFiveHours()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeesTimeTests.AddEmployees(browser, "Vera Free")[0];
            // Yesterday, so the two punches fall on a complete past day.
            var day = DateTime.Today.AddDays(-1);
            ExportsRound3Tests.AddMovement(browser, id, day, "10:00");
            ExportsRound3Tests.AddMovement(browser, id, day, "15:00", ExportsRound3Tests.ExitWork);
            // The recalculation for that day and employee has to run before the report, which
            // reads its results.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", ExportsRound3Tests.Range(day, day), Tree + "$sel", new[] { id });
            var report = SettingsDevicesReportsRound3Tests.ReportText(browser.Submit(browser.Get("/Reports/ReportEmployeeDayResumeWithoutSchedule.aspx"), "ASPxButtonReport",
                ExportsRound3Tests.Range(day, day), Tree + "$sel", new[] { id }));
            // 05:00 is the span from 10:00 to 15:00.
            Assert.Contains("10:00 15:00 00:00 05:00", report);
        }
    }
}
