using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;
using static Portal.Tests.EmployeesTimeRound4Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The rows' action buttons over HTTP through stubs/PortalHost, signed in as the administrator behind the licence
    /// (the tests' helper pages): a row's Approve runs the grid's CustomButtonClick, which sends the page's callback for the row.
    /// </summary>
    public class BrowserRowActionsRound10Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps$sel";
        private readonly PortalSite _site;

        public BrowserRowActionsRound10Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>An hour bank employee's 4 extra hours wait on the approval page; the row's Approve calls the grid's
        /// PerformCallback('approve:' + the row's key), and that callback approves the hours, which leave the pending list.</summary>
        [Fact]
        public void PackageHoursApprove_RowApproveButton_PostsTheApproveCallback_WhichApprovesTheHours()
        {
            var browser = _site.Licensed("ModulePackageHours=true");
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?UseHourPackage=true").Html.Trim());
            var ids = new[] { EmployeeOnAPlan(browser, "Row Approve") };
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            Assign(browser, 6, ids);
            browser.Submit(browser.Get("/Employees/PanelParameters.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxCheckBoxusePackageHours", "on" } });
            Assign(browser, 7, ids);
            browser.Submit(browser.Get("/Employees/PanelPackageHours.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxCheckBoxDifferentPackageHoursConfigurations", "on" } });
            EmployeesTimeRound5Tests.AddMovements(browser, ids[0], day, ("08:00", "Entry work"), ("20:00", "Exit work"));
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData", new Dictionary<string, string> { { "ASPxDateEdit1", day }, { "ASPxDateEdit2", day } }, Tree, ids);

            var page = browser.Get("/Attendance/PackageHoursApprove.aspx");
            var list = browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string>(), Tree, ids);
            var index = Regex.Match(Rows(list), "<tr>(?:(?!</tr>).)*buttonID: &quot;approveButton&quot;, visibleIndex: (\\d+), processOnServer: false \\}; \\(OnCustomButtonClick\\)(?:(?!</tr>).)*>Row Approve<", RegexOptions.Singleline);
            Assert.True(index.Success, Rows(list));
            Assert.Contains("if (e.buttonID == 'approveButton') s.PerformCallback('approve:' + s.GetRowKey(e.visibleIndex));", list.Html);
            var key = Regex.Match(list.Html, "var keys = \\[([^\\]]*)\\]").Groups[1].Value.Split(',')[int.Parse(index.Groups[1].Value)].Trim('"');
            Assert.DoesNotContain("Row Approve", Rows(browser.PostBack(list, "ASPxGridView1", "approve:" + key, new Dictionary<string, string>())));
            Assert.DoesNotContain("Row Approve", Rows(browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string>(), Tree, ids)));
        }
    }
}
