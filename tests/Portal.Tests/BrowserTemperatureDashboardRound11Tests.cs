using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The temperature dashboard's list and filter, over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence.
    /// </summary>
    public class BrowserTemperatureDashboardRound11Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserTemperatureDashboardRound11Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>The page defines LoadDataUpdateCharts, which lists the source's readings; the filter posts back, its handler
        /// registers that call, and the source then gives the elevated reading only.</summary>
        [Fact]
        public void DashTemperatureFilter_PostsBack_AndTheListItReloadsHoldsTheChosenReadings()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleTemperature=true");
            var ids = AddEmployees(browser, "Tiago Quente", "Vera Fria");
            Assert.Equal("ok", browser.Get("/Tests/DeviceRecords.aspx?id=" + ids[0] + "&value=38.4").Html.Trim());
            Assert.Equal("ok", browser.Get("/Tests/DeviceRecords.aspx?id=" + ids[1] + "&value=36.5").Html.Trim());
            var page = browser.Get("/Telework/DashTemperature.aspx");
            Assert.Contains("function LoadDataUpdateCharts()", page.Html);
            Assert.Matches("type=\"radio\"[^>]*value=\"1\"[^>]*onclick=\"__doPostBack", page.Html);

            page = browser.PostBack(page, "ASPxRadioButtonList", "", new Dictionary<string, string> { { "ASPxRadioButtonList", "1" } });
            Assert.Equal(2, Regex.Matches(page.Html, "LoadDataUpdateCharts\\(\\);").Count); // the page's own call and the handler's
            var source = browser.Get("/Telework/DashTemperatureSource.aspx").Html;
            Assert.Matches("\"Temperature\": \"38[.,]4\"", source);
            Assert.DoesNotMatch("\"Temperature\": \"36[.,]5\"", source);
        }
    }
}
