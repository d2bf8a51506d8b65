/*
 * Checks the panel pages that attendance, schedule and task-management pages open in a new window.
 * A handler's startup script calls showPanel or showPanelNew, and the page itself must define that
 * function as a window.open on the panel address. The tests follow that address over HTTP. For
 * edit and New buttons, they check that the panel then shows what the preceding postback set for
 * it: the focused employee, the day, or a new movement instead of an existing one. The last test
 * reuses MonthlyPlan to check the page reopened on a stored plan and its Back button.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The panel functions the code-behind's startup scripts call, and Monthly scales' captioned buttons, over HTTP through
    /// stubs/PortalHost, signed in as the administrator behind the licence.
    /// </summary>
    public class BrowserPanelsRound8Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Licence grants used by every test except the monthly-scales one, which signs in as admin
        /// instead.
        /// </summary>
        private const string Grants = "UsersLimit=50&ModuleTaskManagement=true";
        private readonly PortalSite _site;

        public BrowserPanelsRound8Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>The page defines the function its handler's startup script calls, opening the panel page that reads the
        /// session values the handler sets; that page answers.</summary>
        [Theory]
        [InlineData("/Attendance/ApproveMoviments.aspx", "showPanelNew", "/Attendance/PanelAddMoviments.aspx")]
        [InlineData("/Attendance/ApproveMoviments.aspx", "showPanelAddMovements", "/Attendance/PanelAddMoviments.aspx")]
        [InlineData("/Attendance/ApproveMovimentsAdmin.aspx", "showPanelNew", "/Attendance/PanelAddMoviments.aspx")]
        [InlineData("/Attendance/ApproveMovimentsAdmin.aspx", "showPanelAddMovements", "/Attendance/PanelAddMoviments.aspx")]
        [InlineData("/Attendance/PanelEditMoviments.aspx", "showPanelNew", "/Attendance/PanelAddMoviments.aspx")]
        [InlineData("/Schedules/Default.aspx", "showPanel", "/Schedules/PanelAddMonthScale.aspx")]
        [InlineData("/TaskManagement/TaskManagementMovements.aspx", "showPanel", "/Attendance/PanelEditMoviments.aspx")]
        [InlineData("/TaskManagement/TaskManagementMovements.aspx", "showPanelNew", "/Attendance/PanelAddMoviments.aspx")]
        [InlineData("/TaskManagement/TaskManagementSectors.aspx", "showPanel", "/TaskManagement/PanelEditTaskManagementEmployeesOrMachinesMovements.aspx")]
        [InlineData("/TaskManagement/TaskManagementSectorsMovements.aspx", "showPanel", "/TaskManagement/PanelEditTaskManagementEmployeesOrMachinesMovements.aspx")]
        [InlineData("/TaskManagement/TaskManagementSectorsMovements.aspx", "showPanelNew", "/TaskManagement/PanelAddTaskManagementEmployeesOrMachinesMovements.aspx")]
        [InlineData("/TaskManagement/PanelEditTaskManagementEmployeesOrMachinesMovements.aspx", "showPanelNew", "/TaskManagement/PanelAddTaskManagementEmployeesOrMachinesMovements.aspx")]
        [InlineData("/TaskManagement/TaskManagementSectorsMovementsSimple.aspx", "showPanel", "/TaskManagement/PanelAddSectorsMovementsSimple.aspx")]
        public void PanelPages_DefineThePanelFunctionTheirHandlersCall(string url, string function, string panel)
        {
            var browser = _site.Licensed(Grants);
            var page = browser.Get(url);
            // The function's body must begin with window.open, and group 1 captures the address up
            // to its closing quote.
            var open = Regex.Match(page.Html, "function " + function + "\\(\\) \\{ window\\.open\\('([^']*)'");
            Assert.True(open.Success, function + " is not defined on " + url);
            // The address is resolved against the page's own URL, as the browser would resolve a
            // relative path.
            var opened = browser.Get(new Uri(page.Url, open.Groups[1].Value).PathAndQuery);
            Assert.Equal(HttpStatusCode.OK, opened.Status);
            // Compares the path the response reports, so an answer served from any other page
            // fails even with status OK.
            Assert.Equal(panel, opened.Url.AbsolutePath);
        }

        /// <summary>A day's edit on the task movements month opens the movements panel on that day of the focused employee.</summary>
        [Fact]
        public void TaskManagementMovements_ADaysEditOpensTheMovementsPanelOnThatDay()
        {
            var browser = _site.Licensed(Grants);
            var id = AddEmployees(browser, "Dia Tarefa")[0];
            // The remaining steps run on a newly licensed browser, not the one that added the
            // employee.
            browser = _site.Licensed(Grants);
            var focus = new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } };
            var month = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonConsult", focus);
            // Takes the name of the first edit image button in a cell of row R4. The postback
            // target keeps only the part from R4C on, so "...$R4C3$ImageButtonEditPanel" becomes
            // "R4C3$ImageButtonEditPanel".
            var edit = Regex.Match(month.Html, "name=\"([^\"]*R4C\\d+\\$ImageButtonEditPanel)\"").Groups[1].Value;
            // The postback's answer must carry the startup script that calls showPanel.
            Assert.Contains("showPanel();", browser.PostBack(month, edit.Substring(edit.LastIndexOf("R4C", StringComparison.Ordinal)), "", focus).Html);
            var panel = browser.Get("/Attendance/PanelEditMoviments.aspx");
            Assert.Contains("Dia Tarefa", panel.Html);
            // The panel's date editor must show day 5 of the current month for that row's edit.
            Assert.Contains("value=\"" + new DateTime(DateTime.Today.Year, DateTime.Today.Month, 5).ToString("yyyy-MM-dd") + "\"", panel.Tag("ASPxDateEdit"));
        }

        /// <summary>After an approval row's edit (a movement on the add panel), each page's New opens the add panel on a new
        /// movement, not on that one.</summary>
        [Fact]
        public void NewAfterAnApprovalRowsEdit_OpensTheAddPanelOnANewMovement()
        {
            var browser = _site.Licensed(Grants);
            var id = AddEmployees(browser, "Nova Aprov")[0];
            browser = _site.Licensed(Grants);
            // The test helper page sets the approval parameters and answers "ok".
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?ApprovalMovimentsRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=1").Html.Trim());
            var focus = new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } };
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", focus);
            // Creates one movement on 2020-01-15 at 07:05, which is then listed on the approval
            // page's pending list.
            browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", "2020-01-15" }, { "ASPxTimeEdit", "07:05" } });
            // The same check runs on three pages. TaskManagementMovements needs the focused
            // employee posted with New; the two approval pages post nothing.
            foreach (var (url, values) in new[] { ("/Attendance/ApproveMoviments.aspx", new Dictionary<string, string>()), ("/Attendance/ApproveMovimentsAdmin.aspx", new Dictionary<string, string>()),
                ("/TaskManagement/TaskManagementMovements.aspx", focus) })
            {
                // Each pass first reopens the pending movement's edit through row R0's button, so
                // the add panel shows 2020-01-15 before New is pressed.
                var pending = browser.Submit(browser.Get("/Attendance/ApproveMoviments.aspx"), "ASPxButton2", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$sel", id } });
                var edit = Regex.Match(pending.Html, "ASPxGridView1\\$(R0C\\d+\\$ImageButtonEditPanel)\"").Groups[1].Value;
                browser.PostBack(pending, edit, "", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$sel", id } });
                Assert.Contains("2020-01-15", browser.Get("/Attendance/PanelAddMoviments.aspx").Tag("ASPxDateEdit"));
                browser.Submit(browser.Get(url), "ASPxButtonNew", values);
                // New on the page under test must leave the add panel on today's date rather than
                // on the edited movement.
                Assert.Contains(DateTime.Today.ToString("yyyy-MM-dd"), browser.Get("/Attendance/PanelAddMoviments.aspx").Tag("ASPxDateEdit"));
            }
        }

        /// <summary>Monthly scales' captioned Apply and Save store the plan's month (EmployeesTimeTests.MonthlyPlan, which
        /// asserts the save); the page opened on the plan shows the stored schedule; Back returns to the dashboard.</summary>
        [Fact]
        public void MonthlyScales_TheCaptionedApplyAndSaveStoreTheMonth_AndBackReturns()
        {
            var browser = _site.SignIn("admin", "admin");
            // MonthlyPlan stores the month and returns the schedule's and the plan's values.
            var (schedule, plan) = MonthlyPlan(browser, "Day Captioned", "Plan Captioned");
            var month = browser.Get("/Schedules/Default.aspx?idMonthScale=" + plan);
            // The lazy match stops at the first </select>, so only the Monday2 combo is checked
            // for the selected schedule.
            Assert.Contains("value=\"" + schedule + "\" selected=\"selected\"", Regex.Match(month.Html, "<select[^>]*ASPxComboBoxMonday2\".*?</select>", RegexOptions.Singleline).Value);
            browser.Submit(month, "ButtonBack", new Dictionary<string, string>());
            // After Back, the browser's Visited[0] address must be the dashboard page.
            Assert.EndsWith("/Common/DashboardStack.aspx", browser.Visited[0].AbsolutePath);
        }
    }
}
