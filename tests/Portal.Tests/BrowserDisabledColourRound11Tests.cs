using System.Collections.Generic;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// A combo its code disables renders disabled, over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence.
    /// </summary>
    public class BrowserDisabledColourRound11Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserDisabledColourRound11Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>ReportVacationsOverall opens on "monthly" with its quarter/semester combo disabled; the report runs without it posted.</summary>
        [Fact]
        public void ReportVacationsOverall_TheOptionComboIsDisabledWhileMonthly_AndTheReportRuns()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var id = EmployeesTimeTests.AddEmployees(browser, "Overall Ana")[0];
            var page = browser.Get("/AbsencesVacations/ReportVacationsOverall.aspx");
            Assert.NotNull(Page.Attribute(page.Tag("ASPxComboBoxPeriodOption"), "disabled"));
            var report = browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel", new[] { id });
            Assert.Contains("Overall Ana", SettingsDevicesReportsRound3Tests.ReportText(report));
        }
    }
}
