using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeRound5Tests;
using static Portal.Tests.EmployeesTimeTests;
using static Portal.Tests.RolesAutomaticInOutRound6Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The hour-bank day resume report and a schedule swap asked by an employee who sees her own data only, over HTTP
    /// through stubs/PortalHost, signed in behind the licence.
    /// </summary>
    public class DayResumeTeleworkSwapRound7Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public DayResumeTeleworkSwapRound7Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Two employees on the hour bank, the first one 4 h extra on the month's first day (08:00-20:00), the second 1 h: in
        /// the day resume of both, each one's day holds her own request only.</summary>
        [Fact]
        public void DayResumeWithPackageHours_EachEmployeesDayHoldsHerOwnRequests()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModulePackageHours=true").Html.Trim());
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?UseHourPackage=true").Html.Trim());
            var ids = new[] { EmployeeOnAPlan(browser, "Res One"), EmployeeOnAPlan(browser, "Res Two") };
            Assign(browser, 6, ids);
            browser.Submit(browser.Get("/Employees/PanelParameters.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxCheckBoxusePackageHours", "on" } });
            Assign(browser, 7, ids);
            browser.Submit(browser.Get("/Employees/PanelPackageHours.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxCheckBoxDifferentPackageHoursConfigurations", "on" } });
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            AddMovements(browser, ids[0], day, ("08:00", "Entry work"), ("20:00", "Exit work"));
            AddMovements(browser, ids[1], day, ("09:00", "Entry work"), ("18:00", "Exit work"));
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } };
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            var report = ReportText(browser.Submit(browser.Get("/Attendance/ReportEmployeesDayResumeWithPackageHours.aspx"), "ASPxButtonReport", period, "SelectionTree$ddNodes$TreeDeps$sel", ids));
            // Day and month columns: Res One's 4 h request, Res Two's own 1 h (09:00-18:00 on an 8 h day).
            Assert.Matches(@"\|Res One\|.*\|00:00\|04:00\|Number:\|\d+\|Name:\|Res Two\|.*\|00:00\|01:00\|Date hour:", report);
        }

        /// <summary>An employee who sees her own data only asks to swap a day's schedule with a colleague of her department, chosen
        /// in the page's second tree; in the requests list she cannot approve it at the superior's level (no button, a post of
        /// the command left pending).</summary>
        [Fact]
        public void SchedulesChangesBetweenEmployees_AnOwnDataEmployeeAsksASwapWithAColleague()
        {
            var admin = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(admin, "Swap Ana"), EmployeeOnAPlan(admin, "Swap Rui") };
            var ana = SignInOwnDataUser(_site, admin, ids[0], "sana", "212bdc93-21d7-5e2e-8d73-ac786b26ba63", // the swaps page's function
                "224a6139-3836-57c8-a400-6945b1e2adac"); // the requests list's
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 5).ToString("yyyy-MM-dd");
            Assert.Contains("Change was successful", Alerts(ana.Submit(ana.Get("/Schedules/SchedulesChangesBetweenEmployees.aspx"), "ButtonChange",
                new Dictionary<string, string> { { "ASPxDateEdit", day }, { "SelectionTree2$ddNodes$TreeDeps$focus", ids[1] } })));

            // The superior's approval posted by her (the button's name as the administrator's list gives it) leaves it pending there.
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } };
            var listed = admin.Submit(admin.Get("/Schedules/SchedulesChangesRequestsList.aspx"), "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids);
            var approve = Regex.Match(Rows(listed), "name=\"([^\"]*\\$R0C\\d+\\$ButtonAprovarSuperior)\"").Groups[1].Value;
            Assert.NotEqual("", approve);
            Assert.Contains("ImagePendingSuperior", Rows(listed));
            var own = ana.Submit(ana.Get("/Schedules/SchedulesChangesRequestsList.aspx"), "ASPxButtonConsult", period);
            Assert.Contains(">Swap Ana</td>", Rows(own));
            var fields = own.Fields();
            fields[approve + ".x"] = "1";
            fields[approve + ".y"] = "1";
            var posted = PostForm(ana, own, fields);
            var again = Rows(admin.Submit(admin.Get("/Schedules/SchedulesChangesRequestsList.aspx"), "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids));
            Assert.Contains("ImagePendingSuperior", again);
            Assert.DoesNotContain("ImageApprovedSuperior", again);
            Assert.DoesNotContain("ButtonAprovarSuperior", Rows(posted));
        }
    }
}
