/*
 * Each test signs in as the administrator through the shared PortalSite fixture, drives pages with
 * Browser.Get and Submit, and reads results from EmployeesTimeTests.Alerts. The first test shows
 * the module alert on the SAGE page, then grants the licence with the Tests/Licence.aspx helper
 * and opens each page. The day-resume test saves movements for two employees and then recalculates
 * and reads the report viewer's text. The SAGE test creates a justified and an unjustified reason
 * and adds absences before granting the licence, then fetches the file the export creates and
 * checks its lines. Option, OnAPlan and ReportText are shared helpers.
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
    /// The report and export pages that call the shared code's other forms (ConsultData's thirteen- and ten-table
    /// forms, the absence repository's status and justification filters, the export engine's options, the data
    /// layer's named task form) over HTTP through stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class LeftOutPagesTests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Prefix of the selection tree's posted field names: "$focus" picks one employee for the
        /// movements page, and "$sel" carries the ticked employee ids on the report and export
        /// pages.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public LeftOutPagesTests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void ThePages_OpenForTheAdministrator_TheExportsBehindTheirModule()
        {
            var browser = _site.SignIn("admin", "admin");
            // The first request comes before any licence call, so the page still shows the module
            // alert; the licence call after it grants the module for this session.
            Assert.Contains("Module not purchased", EmployeesTimeTests.Alerts(browser.Get("/ImportExport/SAGE.aspx")));
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50&ModuleExportation=true").Html.Trim());
            foreach (var url in new[]
            {
                "/Reports/EfectiveWork.aspx", "/Reports/EmployeeDayResume.aspx", "/Reports/EmployeeDayResumeMovements.aspx",
                "/Reports/EmployeeDayResumeWithZones.aspx", "/Reports/ReportMonthlyTimeSheet.aspx", "/ImportExport/Artsoft.aspx",
                "/ImportExport/Primavera.aspx", "/ImportExport/SAGE.aspx", "/ImportExport/Macwin.aspx", "/ImportExport/WbsProjectImport.aspx"
            })
            {
                var page = browser.Get(url);
                Assert.True(page.Status == HttpStatusCode.OK, url + ": " + page.Status);
                                // "MainContent$" in the HTML is taken as a sign that the page
                                // rendered its form controls rather than an error or a redirect.
                                Assert.True(page.Html.Contains("MainContent$"), url);
                Assert.DoesNotContain("Module not purchased", EmployeesTimeTests.Alerts(page));
            }
        }

        /// <summary>The day-resume pages share ConsultData's other forms; EmployeeDayResume stands for them.</summary>
        [Fact]
        public void EmployeeDayResume_RefusesNoEmployee_AndReportsTheTwoEmployeesMovements()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = new[] { OnAPlan(browser, "Dora Resumo"), OnAPlan(browser, "Elias Resumo") };
            // The first day of the current month; both employees' movements are saved on it, and
            // the report period starts and ends on it.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            foreach (var (id, times) in new[] { (ids[0], new[] { "08:30", "17:00" }), (ids[1], new[] { "09:10", "18:20" }) })
            {
                // For each employee, the New button is submitted with the tree focused on that
                // employee, and only then are the employee's two times saved on the panel page.
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                foreach (var time in times)
                    browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } });
            }

            var page = browser.Get("/Reports/EmployeeDayResume.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } };
            // The same period without any "$sel" ids is refused; the next submit adds both ids.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonRecalc", period)));

            // The recalculate button recalculates the days, then reports them: a line a day with its movements.
            var report = ReportText(browser.Submit(page, "ASPxButtonRecalc", period, Tree + "$sel", ids));
            Assert.Contains("Dora Resumo", report);
            Assert.Contains("Elias Resumo", report);
            foreach (var time in new[] { "08:30", "17:00", "09:10", "18:20" })
                Assert.Contains(time, report);
        }

        /// <summary>The absence exports share the repository's status and justification filters; SAGE stands for them:
        /// the absences of the two chosen employees whose reason is a justified absence, a fixed-width record each.</summary>
        [Fact]
        public void SageExport_RefusesNoEmployee_WritesARecordPerJustifiedAbsenceOfTheChosenEmployees()
        {
            var browser = _site.SignIn("admin", "admin");
            foreach (var (name, code, justified) in new[] { ("Medical Sage", "MED", true), ("Errand Sage", "ERR", false) })
            {
                var fields = new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxabbreviation", code }, { "ASPxTextBoxCode", code } };
                if (justified)
                    fields["ASPxCheckBoxPHCjustify"] = "on";
                Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", fields)));
            }
            // After the Tests/AllReasons.aspx helper answers "ok", the test signs in again, so the
            // absence form is read in a new session.
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim());
            browser = _site.SignIn("admin", "admin");
            var ids = new[] { OnAPlan(browser, "Sara Sage"), OnAPlan(browser, "Tomas Sage") };
            // The second day of the month gets the medical absences, and the third day gets the
            // second employee's errand.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(1);
            foreach (var (id, reason, date) in new[] { (ids[0], "Medical Sage", day), (ids[1], "Medical Sage", day), (ids[1], "Errand Sage", day.AddDays(1)) })
            {
                var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
                var added = browser.Submit(form, "ButtonNew", new Dictionary<string, string>
                {
                    { "ASPxDateEdit1", date.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", date.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", reason) }, { Tree + "$sel", id }
                });
                Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(added));
            }

            // The export licence is granted only after the absences are added, on the same session
            // that opens the SAGE page.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50&ModuleExportation=true").Html.Trim());
            var page = browser.Get("/ImportExport/SAGE.aspx");
            // A window from five days before to five days after the second of the month, so it
            // covers both absence days.
            var range = new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.AddDays(-5).ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.AddDays(5).ToString("yyyy-MM-dd") }, { "ASPxRadioButtonList1", "2" }
            };
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", range)));
            var consulted = browser.Submit(page, "ButtonImport", range, Tree + "$sel", ids);
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            // The created page opens the file through a window.open script; its URL is cut to path
            // and query so the same browser session fetches it.
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            var lines = file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length); // the justified absence of each, not the errand
            // Each line is checked for leading spaces and digits, then the absence day as
            // dd.MM.yyyy, seven spaces, the MED code, four spaces, "1.00", and a final number with
            // two decimals.
            Assert.All(lines, l => Assert.Matches("^ *\\d+" + Regex.Escape(day.ToString("dd.MM.yyyy")) + " {7}MED {4}1\\.00 *\\d+\\.\\d\\d$", l));
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        private static string Option(Page page, string id, string text)
        {
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }

        /// <summary>An employee on a 09:00-18:00 plan this month (EmployeesTimeTests' helper: the day's recalculation needs a plan).</summary>
        private static string OnAPlan(Browser browser, string name)
        {
            // EmployeeOnAPlan is non-public and static on EmployeesTimeTests, so it is looked up
            // by reflection and invoked with a null target.
            var helper = typeof(EmployeesTimeTests).GetMethod("EmployeeOnAPlan", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            return (string)helper.Invoke(null, new object[] { browser, name });
        }

        private static string ReportText(Page page)
        {
            // Keeps the HTML from the viewer's id onward; if the id is missing, IndexOf gives -1,
            // Max makes it 0, and the whole page is kept.
            var viewer = page.Html.Substring(Math.Max(0, page.Html.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal)));
            // Every tag becomes "|" and whitespace runs collapse to one space before entities are
            // decoded, so "<td>08:30</td>" reads as "|08:30|" and Contains can find the names and
            // times.
            return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(viewer, "<[^>]+>", "|"), "\\s+", " "));
        }
    }
}
