using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The rows' custom buttons over HTTP through stubs/PortalHost, signed in as the administrator behind the licence
    /// (the tests' helper pages): a row's delete button runs the list's CustomButtonClick, which deletes the row through the
    /// grid's client object as the grid's own Delete does.
    /// </summary>
    public class BrowserCustomButtonsRound9Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserCustomButtonsRound9Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Cost centres: a row's delete button calls the grid's DeleteRow for its row, which posts the grid's delete
        /// (DELETE|visibleIndex); that post deletes the cost centre.</summary>
        [Fact]
        public void CostCenterList_DeleteButton_DeletesTheCostCentre()
        {
            var browser = _site.Licensed("UsersLimit=50");
            Assert.Contains("Data saved successfully", Alerts(browser.Submit(browser.Get("/AuxiliaryTables/CostCenterDetails.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Gone centre" }, { "ASPxTextBoxCode", "GNC" } })));
            var list = browser.Get("/AuxiliaryTables/CostCenterList.aspx");
            var row = Regex.Match(list.Html, "<tr>(?:(?!</tr>).)*>Gone centre<", RegexOptions.Singleline).Value;
            var index = Regex.Match(row, "buttonID: &quot;deleteButton&quot;, visibleIndex: (\\d+), processOnServer: false \\}; \\(OnCustomButtonClick\\)\\(window\\[&quot;(\\w+)&quot;\\], e\\)");
            Assert.True(index.Success, row);
            Assert.Contains("if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);", list.Html);
            Assert.Matches("s\\.DeleteRow = function\\(i\\)\\{ [^<]*s\\.PerformCallback\\('DELETE\\|' \\+ i\\); \\};[^<]*\\}\\)\\(window\\[\"" + index.Groups[2].Value + "\"\\]\\);", list.Html);
            var deleted = browser.PostBack(list, "ASPxGridView1", "DELETE|" + index.Groups[1].Value, new Dictionary<string, string>());
            Assert.Contains("\"cpAlertMessage\":\"Cost centers successfully changed\"", deleted.Html);
            Assert.DoesNotContain(">Gone centre<", browser.Get("/AuxiliaryTables/CostCenterList.aspx").Html);
        }

        /// <summary>Daily plans: the delete button's post (DELETE|visibleIndex) deletes a plan that has no breaks, which nothing uses.</summary>
        [Fact]
        public void ScheduleList_DeleteButton_DeletesADailyPlanWithoutBreaks()
        {
            var browser = _site.Licensed("UsersLimit=50");
            Assert.Contains("Daily plan successfully added", Alerts(browser.Submit(browser.Get("/Schedules/ScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Gone plan" }, { "ASPxTimeEditEntryHour", "09:00" }, { "ASPxTimeEditExitHour", "18:00" }, { "ASPxTimeEditWorkHours", "08:00" }, { "ASPxCheckBoxAtive", "on" }
            })));
            var list = browser.Get("/Schedules/ScheduleList.aspx");
            var row = Regex.Match(list.Html, "<tr>(?:(?!</tr>).)*>Gone plan<", RegexOptions.Singleline).Value;
            var index = Regex.Match(row, "buttonID: &quot;deleteButton&quot;, visibleIndex: (\\d+)");
            Assert.True(index.Success, row);
            var deleted = browser.PostBack(list, "ASPxGridView1", "DELETE|" + index.Groups[1].Value, new Dictionary<string, string>());
            Assert.DoesNotContain("\"cpAlertMessage\":", deleted.Html);
            Assert.DoesNotContain(">Gone plan<", browser.Get("/Schedules/ScheduleList.aspx").Html);
        }
    }
}
