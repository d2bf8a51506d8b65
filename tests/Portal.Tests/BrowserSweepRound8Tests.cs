using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// A sweep of the web root in a browser, over HTTP through stubs/PortalHost, signed in as the administrator behind
    /// the licence (the tests' helper pages): the lists whose code sets cpEditRedirectUrl open their details from the row's
    /// button, and the pages define the client functions their code calls by name.
    /// </summary>
    public class BrowserSweepRound8Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserSweepRound8Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Cost centres: a row's see button runs the list's CustomButtonClick on the grid's client object, which holds the
        /// details' prefix (cpEditRedirectUrl) and the row's key; that address opens the cost centre.</summary>
        [Fact]
        public void CostCenterList_SeeButton_OpensTheCostCentresDetails()
        {
            var browser = _site.Licensed("UsersLimit=50");
            Assert.Contains("Data saved successfully", Alerts(browser.Submit(browser.Get("/AuxiliaryTables/CostCenterDetails.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Sweep centre" }, { "ASPxTextBoxCode", "SWC" } })));
            var list = browser.Get("/AuxiliaryTables/CostCenterList.aspx");
            var row = Regex.Match(list.Html, "<tr>(?:(?!</tr>).)*>Sweep centre<", RegexOptions.Singleline).Value;
            var index = Regex.Match(row, "buttonID: &quot;seeButton&quot;, visibleIndex: (\\d+), processOnServer: false \\}; \\(OnCustomButtonClick\\)\\(window\\[&quot;(\\w+)&quot;\\], e\\)");
            Assert.True(index.Success, row);
            var client = Regex.Match(list.Html, "\\(function\\(s\\)\\{ var keys = \\[([^\\]]*)\\]; s\\.GetRowKey = [^<]*\"cpEditRedirectUrl\":\"([^\"]*)\"[^<]*\\}\\)\\(window\\[\"" + index.Groups[2].Value + "\"\\]\\);");
            var id = Regex.Matches(client.Groups[1].Value, "\"([^\"]*)\"")[int.Parse(index.Groups[1].Value)].Groups[1].Value;
            Assert.Contains("if (e.buttonID == 'seeButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);", list.Html);
            var details = browser.Get("/AuxiliaryTables/" + client.Groups[2].Value + id);
            Assert.Equal(System.Net.HttpStatusCode.OK, details.Status);
            Assert.Contains("value=\"Sweep centre\"", details.Html);
        }

        /// <summary>Parameters: the page defines showPanelInfo, which its load calls ahead of the other start-up scripts in the
        /// same block (the save's message, the grids' client objects), so they run.</summary>
        [Fact]
        public void Configuration_DefinesTheShowPanelInfoItsLoadCalls()
        {
            var page = _site.Licensed("UsersLimit=50").Get("/Configurations/Configuration.aspx");
            Assert.Contains("showPanelInfo();", page.Html);
            Assert.Contains("function showPanelInfo() { }", page.Html);
        }
    }
}
