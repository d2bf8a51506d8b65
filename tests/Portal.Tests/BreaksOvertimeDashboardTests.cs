using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// A schedule's breaks, the overtime summary, the own-movement punch and Dashboard BI on a new database, and the
    /// employee and user lists, over HTTP through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class BreaksOvertimeDashboardTests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BreaksOvertimeDashboardTests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>A 13:00-14:00 break added to a 09:00-18:00 schedule stays on its day with its hour as duration; a day
        /// clocked 09:00-18:30 on it, by an employee whose lunch is removed, has the hour deducted (00:30 extra over 8 hours).</summary>
        [Fact]
        public void ScheduleBreak_KeepsItsDayAndLength_AndTheDayDeductsIt()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50").Html.Trim());
            var id = EmployeeOnAPlan(browser, "Brk One");
            Assert.Contains("Successfully updated employee", Alerts(browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ButtonSave",
                new Dictionary<string, string> { { "ASPxCheckBoxRemoveLunchHour", "on" } })));
            var schedule = Option(browser.Get("/Schedules/Default.aspx"), "ASPxComboBoxEditScheduleMain", "Day Brk One");
            var details = browser.PostBack(browser.Get("/Schedules/ScheduleDetails.aspx?idSchedule=" + schedule), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            details = browser.PostBack(details, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E7", "13:00" }, { "ASPxGridView1$E9", "14:00" } });
            Assert.Contains("Daily plan changed successfully", Alerts(browser.Submit(details, "ButtonSave", new Dictionary<string, string>())));
            // Reopened: duration 01:00, start 13:00 and end 14:00 of the same day (columns Duration, EndOfBreak, EndOfBreakNextDay, EntryHour, EntryHourDate, ExitHour).
            Assert.Matches("<td>01/01/1900 01:00:00</td>(?:<td>[^<]*</td>){2}<td>01/01/1900 13:00:00</td><td>[^<]*</td><td>01/01/1900 14:00:00</td>",
                Rows(browser.Get("/Schedules/ScheduleDetails.aspx?idSchedule=" + schedule)));

            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            var summary = Overtime(browser, id, day, "18:30", "/Attendance/EmployeeOvertimeSummaryConsult.aspx");
            Assert.Matches(">Brk One</td><td[^>]*>[^<]*</td><td[^>]*>" + day + "</td>(?:<td[^>]*>[^<]*</td>){9}<td[^>]*>00:30</td>", summary);
        }

        /// <summary>A day clocked 09:00-18:10 on a 09:00-18:00 schedule of 8 hours: the overtime summary lists its 01:10 (approved
        /// by the recalculation); the row edited (approval cleared, then given, with a compensation) and saved is stored each time.</summary>
        [Fact]
        public void OvertimeSummaryDetails_ListsTheExtraHours_AndStoresTheEditedRow()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = EmployeeOnAPlan(browser, "Ot One");
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            const string row = ">Ot One</td><td>Company</td><td>{0} 17:00:00</td><td>{0} 18:10:00</td><td>01:10</td><td>{1}</td><td>{2}</td>";
            var date = DateTime.Parse(day).ToString("dd/MM/yyyy");
            Assert.Matches(string.Format(row, date, "True", ""), Overtime(browser, id, day, "18:10", "/Attendance/EmployeeOvertimeSummaryDetails.aspx"));
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } };
            foreach (var approved in new[] { "False", "True" })
            {
                var editing = browser.PostBack(browser.Last, "ASPxGridViewSequentialScales", "EDIT|0", new Dictionary<string, string>());
                var edited = browser.PostBack(editing, "ASPxGridViewSequentialScales", "UPDATE",
                    new Dictionary<string, string> { { "ASPxGridViewSequentialScales$E10", approved }, { "ASPxGridViewSequentialScales$E11", "Time off" } });
                Assert.Contains("Data saved successfully", Alerts(browser.Submit(edited, "ASPxButtonSave", new Dictionary<string, string>())));
                var again = browser.Submit(browser.Get("/Attendance/EmployeeOvertimeSummaryDetails.aspx"), "ButtonRefreshData", period, "SelectionTree$ddNodes$TreeDeps$sel", new[] { id });
                Assert.Matches(string.Format(row, date, approved, "Time off"), Rows(again, "ASPxGridViewSequentialScales"));
            }
        }

        /// <summary>On a new database (the country script's time zone, no Configuration saved), the signed-in employee's own
        /// movement (PanelMakeMovement's page method) is stored, and Configuration shows that zone chosen.</summary>
        [Fact]
        public void OwnMovement_OnANewDatabase_IsStamped_AndConfigurationShowsTheSeededZone()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("/Attendance/PanelMakeMovement.aspx", browser.Get("/Attendance/PanelMakeMovement.aspx").Url.AbsolutePath);
            const string position = "{\"latitude\":\"38.7\",\"longitude\":\"-9.1\",\"checkedValue\":\"true\",\"workCodeIndex\":\"0\",\"justification\":\"\",\"isTelework\":\"false\"}";
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies }))
                Assert.Equal("{\"d\":\"SuccessAddMoviment\"}", client.PostAsync(new Uri(_site.BaseUri, "/Attendance/PanelMakeMovement.aspx/EntryWork"),
                    new StringContent(position, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
            var zones = Regex.Match(browser.Get("/Configurations/Configuration.aspx").Html, "<select[^>]*ASPxComboBoxGmtTime[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Matches("<option value=\"Europe/Lisbon\" selected=\"selected\">", zones);
        }

        /// <summary>Dashboard BI opened on a new web root: each of its seven views answers (no database error), and those over
        /// movements list an app punch made in a zone.</summary>
        [Fact]
        public void DashboardBI_OpensOnANewWebRoot_AndItsViewsListTheirRows()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = AddEmployees(browser, "Dash Ana")[0];
            Assert.Contains("Zones added successfully.", Alerts(browser.Submit(browser.Get("/Zones/ZoneDetails.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Dock A" }, { "ASPxCheckBoxActive", "on" } })));
            var zone = Option(browser.Get("/Reports/ReportAccumulatedPerZone.aspx"), "listBox", "Dock A");
            Assert.Equal("ok", browser.Get("/Tests/AppMovements.aspx?employee=" + id + "&date=" + DateTime.Today.ToString("yyyy-MM-dd") + "T08:00&type=entry&zone=" + zone).Html.Trim());

            var page = browser.Get("/DashboardBI/DashboardBI.aspx");
            Assert.Equal(HttpStatusCode.OK, page.Status);
            var sources = Regex.Matches(page.Html, "<h3>\\s*(.*?)\\s*</h3>\\s*(<table>.*?</table>)?", RegexOptions.Singleline).Cast<Match>()
                .ToDictionary(m => WebUtility.HtmlDecode(m.Groups[1].Value), m => m.Groups[2].Value);
            foreach (var name in new[] { "Movimentos", "Zona dos movimentos", "Estatísticas", "Avisos", "Comunicações", "Ocupação Terminais", "Ocupação Zonas" })
                Assert.StartsWith("<table>", sources[name]);
            Assert.Contains("<td>Dash Ana</td>", sources["Movimentos"]);
            Assert.Matches("<td>Dock A</td><td>\\d+</td><td>Dash Ana</td>", sources["Zona dos movimentos"]);
            Assert.Contains("<td>Software</td>", sources["Ocupação Terminais"]);
            Assert.Contains("<td>Dock A</td>", sources["Ocupação Zonas"]);
        }

        /// <summary>The employee list's City column shows the city's name, the user list's role column the role's name.</summary>
        [Fact]
        public void EmployeeAndUserLists_ShowTheCityAndTheRoleByName()
        {
            var browser = _site.SignIn("admin", "admin");
            AddEmployees(browser, "List Ana");
            var page = browser.Get("/Users/UserDetails.aspx");
            var role = Option(page, "ASPxComboBoxRoles", "Employee");
            Assert.Contains("User added successfully", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxRoles", role }, { "ASPxTextBox", "lana" }, { "ASPxTextBoxP", "Pass-w0rd!X" }, { "ASPxTextBoxRP", "Pass-w0rd!X" },
                { "SelectionTree$ddNodes$TreeDeps$focus", Regex.Match(page.Html, "TreeDeps\\$(?:focus|sel)\" value=\"([^\"]*)\"[^>]*/>List Ana<").Groups[1].Value }
            })));

            var employees = Rows(browser.Get("/Employees/EmployeeList.aspx"));
            Assert.DoesNotContain("CityDto", employees);
            Assert.Matches("<th>City</th>", employees);
            Assert.Matches("<td>[^<]*</td><td>[^<]*</td><td>Lisboa</td>(?:(?!</tr>).)*<td>List Ana</td>", employees);
            var users = Rows(browser.Get("/Users/UserList.aspx"));
            Assert.DoesNotContain(role, users);
            Assert.Matches("<td>Employee</td>(?:(?!</tr>).)*<td>lana</td>", users);
        }

        /// <summary>The employee's day clocked 09:00 to <paramref name="exit"/> and recalculated; the rows of the overtime page at
        /// <paramref name="url"/> refreshed for that day and employee.</summary>
        internal static string Overtime(Browser browser, string id, string day, string exit, string url)
        {
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
            foreach (var (time, type) in new[] { ("09:00", "Entry work"), (exit, "Exit work") })
            {
                var add = browser.Get("/Attendance/PanelAddMoviments.aspx");
                Assert.Contains("Successfully added movement", Alerts(browser.Submit(add, "ButtonSave",
                    new Dictionary<string, string> { { "ASPxDateEdit", day }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(add, "ASPxComboBoxType", type) } })));
            }
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } };
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", period, "SelectionTree$ddNodes$TreeDeps$sel", new[] { id });
            return Rows(browser.Submit(browser.Get(url), "ButtonRefreshData", period, "SelectionTree$ddNodes$TreeDeps$sel", new[] { id }), "ASPxGridViewSequentialScales");
        }
    }
}
