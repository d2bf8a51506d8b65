using System;
using System.Collections.Generic;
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
        /// in the page's second tree.</summary>
        [Fact]
        public void SchedulesChangesBetweenEmployees_AnOwnDataEmployeeAsksASwapWithAColleague()
        {
            var admin = _site.SignIn("admin", "admin");
            var ids = new[] { EmployeeOnAPlan(admin, "Swap Ana"), EmployeeOnAPlan(admin, "Swap Rui") };
            var ana = SignInOwnDataUser(_site, admin, ids[0], "sana", "212bdc93-21d7-5e2e-8d73-ac786b26ba63"); // the swaps page's function
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 5).ToString("yyyy-MM-dd");
            Assert.Contains("Change was successful", Alerts(ana.Submit(ana.Get("/Schedules/SchedulesChangesBetweenEmployees.aspx"), "ButtonChange",
                new Dictionary<string, string> { { "ASPxDateEdit", day }, { "SelectionTree2$ddNodes$TreeDeps$focus", ids[1] } })));
        }
    }
}
