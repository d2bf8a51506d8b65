using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// Holidays in the recalculation, the tracking of approvals made in the approvals panel, the overtime consult's extra hours
    /// and the proof of life's statuses, over HTTP through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class HolidaysTrackingProofOfLifeRound7Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps$sel";
        private readonly PortalSite _site;

        public HolidaysTrackingProofOfLifeRound7Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>A fixed holiday on this month's 9th (HolidayList, stored with the year 2000): the day recalculated for an employee on
        /// a 09:00-18:00 plan has no expected hours and is marked a holiday (EmployeeMovements' month).</summary>
        [Fact]
        public void Holiday_ARecalculatedFixedHolidayHasNoExpectedHours_AndIsAHoliday()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeeOnAPlan(browser, "Hol Rita");
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 9);
            var list = browser.PostBack(browser.Get("/Configurations/HolidayList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(list, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(list, ("Name", "Hol"), ("Day", "9"),
                ("Month", day.Month.ToString()), ("Year", "2000"), ("Fixed", "True"), ("HolidayCity", "34e64f4f-07a3-4723-a660-27a1eef32f0d")));
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } };
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, Tree, new[] { id });

            var month = browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            // Columns: day, schedule name, expected hours, ..., isHoliday.
            Assert.Matches("<td[^>]*>9</td>(?:<td[^>]*>[^<]*</td>){10}<td[^>]*>Holiday</td><td[^>]*>00:00</td>(?:<td[^>]*>[^<]*</td>){5}<td[^>]*>True</td>", month.Html);
        }

        /// <summary>Two absences waiting for an approval (FormNewAbsences), one approved and one refused in the approvals panel opened
        /// from EmployeesTreatment: ConsultTrackingRequests shows the first approved and not deleted, the second deleted.</summary>
        [Fact]
        public void ApprovalsPanel_AnApprovalIsTrackedApproved_AndARefusalDeleted()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim());
            browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?ApprovalAbsencesRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=1").Html.Trim());
            var id = EmployeeOnAPlan(browser, "Trk Rita");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            foreach (var (day, button) in new[] { (first.AddDays(1), "ASPxButtonApproveSelectedAbsences"), (first.AddDays(2), "ASPxButtonDeleteSelectedAbsences") })
            {
                var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { Tree, id } };
                Assert.Contains("The employees absence has been added.", Alerts(browser.Submit(browser.Get("/AbsencesVacations/FormNewAbsences.aspx"), "ButtonNew", period)));
                var days = browser.Submit(browser.Get("/Attendance/EmployeesTreatment.aspx"), "ASPxButtonRecalc", period);
                Assert.Contains("showPanelApprovals();", browser.PostBack(days, "LinkButtonApprovalsPanel", "", new Dictionary<string, string>()).Html);
                var panel = browser.Get("/AbsencesVacations/PanelApprovalList.aspx");
                browser.Submit(panel, button, new Dictionary<string, string>(), "ASPxGridViewAbsences$sel", new[] { Regex.Match(Rows(panel, "ASPxGridViewAbsences"), "\\$sel\" value=\"([^\"]+)\"").Groups[1].Value });
            }

            var today = new Dictionary<string, string> { { "ASPxDateEdit1", DateTime.Today.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd") } };
            var rows = Rows(browser.Submit(browser.Get("/Attendance/ConsultTrackingRequests.aspx"), "ASPxButton2", today, Tree, new[] { id }));
            // Columns: type, its text, request date, approved, approver, date, deleted.
            const string row = ">absences</td>(?:<td[^>]*>[^<]*</td>){{2}}<td[^>]*>{0}</td>(?:<td[^>]*>[^<]*</td>){{2}}<td[^>]*>{1}</td>";
            Assert.Matches(new Regex(string.Format(row, "true", "(false)?"), RegexOptions.IgnoreCase), rows);
            Assert.Matches(new Regex(string.Format(row, "[^<]*", "true"), RegexOptions.IgnoreCase), rows);

            // Approval by levels, a supervisor without the admin-approval right (a user of the Admin role, the box unticked) first of
            // two leaders over the employee: his approval of her absence in the panel still waits for the second level's.
            var ids = new[] { EmployeeOnAPlan(browser, "Lvl Rita") }.Concat(AddEmployees(browser, "Lvl Sup", "Lvl Boss")).ToArray();
            foreach (var (leader, level) in new[] { (ids[1], "1"), (ids[2], "2") })
            {
                Assert.Contains("showPanelLeaders();", Assign(browser, 4, new[] { ids[0] }).Html);
                Assert.Contains("Leader saved successfully.", Alerts(browser.Submit(browser.Get("/Employees/PanelLeaders.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxComboBoxEditLeader", leader }, { "ASPxSpinEditLeaders", level } }, "ASPxListBoxTypeOfLevel", new[] { "0" })));
            }
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50").Html.Trim());
            EmployeesTimeTests.AddUser(browser, "Admin", "lvlsup", ids[1]);
            var third = new Dictionary<string, string> { { "ASPxDateEdit1", first.AddDays(3).ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddDays(3).ToString("yyyy-MM-dd") }, { Tree, ids[0] } };
            Assert.Contains("The employees absence has been added.", Alerts(browser.Submit(browser.Get("/AbsencesVacations/FormNewAbsences.aspx"), "ButtonNew", third)));
            var supervisor = _site.SignIn("lvlsup", "Pass-w0rd!X");
            Assert.Equal("ok", supervisor.Get("/Tests/Parameters.aspx?ApprovalAbsencesRequired=true&ApprovalByLevels=true&ApprovalByLevelsAbsences=true").Html.Trim());
            Assert.Contains("showPanelApprovals();", supervisor.PostBack(supervisor.Submit(supervisor.Get("/Attendance/EmployeesTreatment.aspx"), "ASPxButtonRecalc", third),
                "LinkButtonApprovalsPanel", "", new Dictionary<string, string>()).Html);
            var pending = supervisor.Get("/AbsencesVacations/PanelApprovalList.aspx");
            Assert.Contains("require another approval", string.Join("|", Alerts(supervisor.Submit(pending, "ASPxButtonApproveSelectedAbsences", new Dictionary<string, string>(),
                "ASPxGridViewAbsences$sel", new[] { Regex.Match(Rows(pending, "ASPxGridViewAbsences"), "\\$sel\" value=\"([^\"]+)\"").Groups[1].Value }))));
        }

        /// <summary>A day clocked 09:00-21:00 on a 09:00-18:00 plan of 8 hours: the overtime consult's "Extra hours" column shows 04:00.</summary>
        [Fact]
        public void OvertimeConsult_ShowsTheDaysExtraHours()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeeOnAPlan(browser, "Ot Rita");
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            var rows = BreaksOvertimeDashboardTests.Overtime(browser, id, day, "21:00", "/Attendance/EmployeeOvertimeSummaryConsult.aspx");
            Assert.Matches(">Ot Rita</td><td[^>]*>[^<]*</td><td[^>]*>" + day + "</td>(?:<td[^>]*>[^<]*</td>){2}<td[^>]*>04:00</td>", rows);
        }

        /// <summary>Two pensioners' proofs of life registered today (EmployeesDataAssignment's panel), the next one due in 30 days and
        /// yesterday: the per-status report, the dashboard's source (options 1 Suspended, 2 Regular) and the statistics count the
        /// first regular and the second suspended.</summary>
        [Fact]
        public void ProofOfLife_ADueProofIsRegular_AndAnOverdueOneSuspended()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50").Html.Trim());
            var ids = AddEmployees(browser, "Pol Rita", "Pol Rui");
            foreach (var (id, next) in new[] { (ids[0], DateTime.Today.AddDays(30)), (ids[1], DateTime.Today.AddDays(-1)) })
            {
                Assert.Contains("Successfully updated employee", Alerts(browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxCheckBoxisPensioner", "on" } })));
                Assert.Contains("showPanelProofOfLife();", Assign(browser, 17, new[] { id }).Html);
                Assert.Contains("Successfully saved", Alerts(browser.Submit(browser.Get("/Employees/PanelProofOfLife.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxDateEditDateNextProofOfLife", next.ToString("yyyy-MM-dd") } })));
            }
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } };
            var byStatus = browser.Get("/Employees/ProofOfLifeReportEmployees.aspx");
            foreach (var (status, option, shown, hidden) in new[] { ("0", "1", "Pol Rui", "Pol Rita"), ("1", "2", "Pol Rita", "Pol Rui") })
            {
                var report = SettingsDevicesReportsRound3Tests.ReportText(browser.Submit(byStatus, "ASPxButtonReport", new Dictionary<string, string>(period) { { "ASPxRadioButtonList", status } }));
                Assert.Contains(shown, report);
                Assert.DoesNotContain(hidden, report);
                var source = browser.Get("/Employees/ProofOfLifeDashboardSource.aspx?startDate=" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "&endDate="
                    + DateTime.Today.AddDays(30).ToString("yyyy-MM-dd") + "&optionSelected=" + option).Html;
                Assert.Contains("\"Name\": \"" + shown + "\"", source);
                Assert.DoesNotContain("\"Name\": \"" + hidden + "\"", source);
            }
            Assert.Matches("Department Total Suspensas Regulares (Company )?2 1 1",
                SettingsDevicesReportsRound3Tests.ReportText(browser.Submit(browser.Get("/Employees/ProofOfLifeReportStatistics.aspx"), "ASPxButtonReport", period)));
        }
    }
}
