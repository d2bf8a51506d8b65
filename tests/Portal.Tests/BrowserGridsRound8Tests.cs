using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// Round 8, the grids' client side over HTTP through stubs/PortalHost, signed in as the administrator behind the licence
    /// (the tests' helper pages): what the page hands its grid's client script (the message after a row action, the row's
    /// key for its edit button).
    /// </summary>
    public class BrowserGridsRound8Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserGridsRound8Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Reasons: a reason deleted from the list answers with the grid's message, which its EndCallback shows as
        /// ShowAlertBox shows one.</summary>
        [Fact]
        public void ReasonList_DeletedReason_ShowsTheGridsMessage()
        {
            var browser = _site.Licensed("UsersLimit=50");
            Assert.Contains("Reason created successfully", Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Gone reason" }, { "ASPxTextBoxabbreviation", "G" } })));
            var list = browser.Get("/Configurations/ReasonList.aspx");
            var row = Regex.Matches(list.Html, "DELETE\\|(\\d+)&#39;\\).*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">Gone reason<")).Groups[1].Value;
            var deleted = browser.PostBack(list, "ASPxGridView1", "DELETE|" + row, new Dictionary<string, string>());
            Assert.Contains("\"cpAlertMessage\":\"Successfully deleted\"", deleted.Html);
            Assert.Contains("(OnEndCallback)(", deleted.Html);
            Assert.Matches("function OnEndCallback\\(s, e\\) \\{[^<]*Swal\\.fire\\(\\{ toast: true, [^<]*title: s\\.cpAlertMessage", deleted.Html);
        }

        /// <summary>Employees: a row's edit button runs the list's CustomButtonClick on the grid's client object, which holds the
        /// details' prefix (cpEditRedirectUrl) and the row's key; that address opens the employee's details.</summary>
        [Fact]
        public void EmployeeList_EditButton_OpensTheEmployeesDetails()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var id = AddEmployees(browser, "Edna Lista")[0];
            var list = browser.Get("/Employees/EmployeeList.aspx");
            var row = Regex.Match(list.Html, "<tr>(?:(?!</tr>).)*>Edna Lista<", RegexOptions.Singleline).Value;
            var index = Regex.Match(row, "buttonID: &quot;editButton&quot;, visibleIndex: (\\d+), processOnServer: false \\}; \\(OnCustomButtonClick\\)\\(window\\[&quot;(\\w+)&quot;\\], e\\)");
            Assert.True(index.Success, row);
            var client = Regex.Match(list.Html, "\\(function\\(s\\)\\{ var keys = \\[([^\\]]*)\\]; s\\.GetRowKey = [^<]*\"cpEditRedirectUrl\":\"([^\"]*)\"[^<]*\\}\\)\\(window\\[\"" + index.Groups[2].Value + "\"\\]\\);");
            Assert.Equal(id, Regex.Matches(client.Groups[1].Value, "\"([^\"]*)\"")[int.Parse(index.Groups[1].Value)].Groups[1].Value);
            Assert.Contains("if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);", list.Html);
            var details = browser.Get("/Employees/" + client.Groups[2].Value + id);
            Assert.Equal(System.Net.HttpStatusCode.OK, details.Status);
            Assert.Contains("value=\"Edna Lista\"", details.Html);
        }
    }
}
