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
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            foreach (var (id, times) in new[] { (ids[0], new[] { "08:30", "17:00" }), (ids[1], new[] { "09:10", "18:20" }) })
            {
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                foreach (var time in times)
                    browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } });
            }

            var page = browser.Get("/Reports/EmployeeDayResume.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } };
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonRecalc", period)));

            var wr = browser.Get("/Attendance/EmployeeWorkResumeNew.aspx");
            var wrp = new Dictionary<string, string>(period) { { "SelectionTree$ddNodes$TreeDeps$sel", ids[0] } };
            var wrl = browser.Submit(browser.Submit(wr, "ASPxButtonRecalcData", wrp), "ASPxButtonConsult", wrp);
            System.IO.File.WriteAllText("/tmp/leftout-wr.html", wrl.Html);
            var result = browser.Submit(page, "ASPxButtonRecalc", period, Tree + "$sel", ids);
            System.IO.File.WriteAllText("/tmp/leftout-alerts.txt", string.Join("\n", EmployeesTimeTests.Alerts(result)));
            foreach (var f in System.IO.Directory.GetFiles(System.IO.Path.Combine(_site.Root, "Logs"))) System.IO.File.Copy(f, "/tmp/leftout-log.txt", true);
            var report = ReportText(result);
            System.IO.File.WriteAllText("/tmp/leftout-report.txt", report);
            Assert.Contains("Dora Resumo", report);
            Assert.Contains("Elias Resumo", report);
            foreach (var time in new[] { "08:30", "17:00", "09:10", "18:20" })
                Assert.Contains(time, report);
        }

        /// <summary>An employee on a 09:00-18:00 plan this month (EmployeesTimeTests' helper: the day's recalculation needs a plan).</summary>
        private static string OnAPlan(Browser browser, string name)
        {
            var helper = typeof(EmployeesTimeTests).GetMethod("EmployeeOnAPlan", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            return (string)helper.Invoke(null, new object[] { browser, name });
        }

        private static string ReportText(Page page)
        {
            var viewer = page.Html.Substring(Math.Max(0, page.Html.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal)));
            return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(viewer, "<[^>]+>", "|"), "\\s+", " "));
        }
    }
}
