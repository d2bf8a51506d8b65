using System;
using System.Collections.Generic;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// Round 10, the grid columns that the page code fills with a list, over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence (issue 61).
    /// </summary>
    public class BrowserComboColumnsRound10Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserComboColumnsRound10Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>An employee's contracts: a new row offers the contracts by name; the one chosen is stored and listed by name.</summary>
        [Fact]
        public void EmployeeContract_ANewRowOffersTheContracts_AndStoresTheOneChosen()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var contracts = browser.PostBack(browser.Get("/AuxiliaryTables/Contracts.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(contracts, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Fixed term" } });
            var url = "/Employees/EmployeeDetails.aspx?idEmployee=" + AddEmployees(browser, "Cid Contract")[0];
            var row = browser.PostBack(browser.Get(url), "ASPxGridViewContract", "NEW", new Dictionary<string, string>());
            var contract = Option(row, "ASPxGridViewContract_E3", "Fixed term");
            Assert.NotEqual("", contract);
            browser.PostBack(row, "ASPxGridViewContract", "UPDATE", new Dictionary<string, string>
                { { "ASPxGridViewContract$E3", contract }, { "ASPxGridViewContract$E4", DateTime.Today.ToString("yyyy-MM-dd") } });
            Assert.Contains(">Fixed term</td>", Rows(browser.Get(url), "ASPxGridViewContract"));
        }
    }
}
