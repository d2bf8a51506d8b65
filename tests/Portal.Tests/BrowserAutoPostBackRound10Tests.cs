using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;

namespace Portal.Tests
{
    /// <summary>
    /// A control with a server change handler posts back when a browser changes it, over HTTP through
    /// stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class BrowserAutoPostBackRound10Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserAutoPostBackRound10Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>DeviceDetails' brand renders the browser's __doPostBack on change; its change posted so lists Zk's models.</summary>
        [Fact]
        public void DeviceDetailsBrand_PostsBackOnChange_AndItsHandlerListsTheBrandsModels()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var page = browser.Get("/Devices/DeviceDetails.aspx");
            var target = Regex.Match(page.Tag("ASPxComboBoxBrand"), "onchange=\"[^\"]*__doPostBack\\(\\\\&#39;([^\\\\]*)\\\\&#39;").Groups[1].Value;
            Assert.Equal(page.NameOf("ASPxComboBoxBrand"), target);

            page = browser.PostBack(page, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(page, "ASPxComboBoxBrand", "Zk") } });
            Assert.NotEqual("", Option(page, "ASPxComboBoxModel", "Grfa1"));
        }
    }
}
