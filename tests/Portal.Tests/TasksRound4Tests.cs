/*
 * Drives the task management pages as a signed-in browser, posting the same form fields a user
 * would send and reading results back out of the returned HTML with regular expressions. Each test
 * first builds its data through the pages themselves (a unit, tasks, sectors, employees and
 * movements), then opens the page under test and checks its alerts, grid cells or report text. The
 * helpers at the end parse that HTML: they find a select's option value by its text, a tree node's
 * value by its label, and a grid row by an employee's name, along with that row's validated cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The task management pages over HTTP through stubs/PortalHost, signed in as the administrator behind
    /// the licence and the task management module (the tests' helper pages).
    /// </summary>
    public class TasksRound4Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// The prefix of the selection tree's form field names; the tests append "$focus" to post a
        /// single node and "$sel" to post a set of ticked nodes.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public TasksRound4Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Task movement validation's approve: with no row selected refused; the two chosen employees' recalculated
        /// days selected and approved are stored validated for export (listed back), and a row's own button takes one back.</summary>
        [Fact]
        public void TaskMovementsValidation_RefusesNoSelectedRow_ApprovesTheSelectedDays_AndARowsButtonUnapprovesOne()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Metre" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Polishing" }, { "ASPxTextBoxCode", "64" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Metre") },
                { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            });
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Vera Aprova"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Xavier Aprova") };
            browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // The third day of the current month (the 1st plus two days), used as both ends of the
            // period below.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(2);
            // Each employee gets two movements on that day: 08:00 and 12:30 for the first, and
            // 14:00 and 16:45 for the second.
            foreach (var (id, times) in new[] { (ids[0], new[] { "08:00", "12:30" }), (ids[1], new[] { "14:00", "16:45" }) })
                foreach (var time in times)
                {
                    // The panel form below carries no employee id, so this submit, which focuses
                    // the employee's tree node, must come before each panel save.
                    browser.Submit(browser.Get("/TaskManagement/TaskManagementMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                    var panel = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                    {
                        { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time }, { "ASPxComboBoxWorkCode", Option(panel, "ASPxComboBoxWorkCode", "Polishing") }
                    })));
                }
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } };
            browser.Submit(browser.Get("/Reports/EmployeeDayResume.aspx"), "ASPxButtonRecalc", period, Tree + "$sel", ids); // the day's work resume

            // Consulting the one-day period for both employees lists one grid row each, neither
            // yet validated.
            var consulted = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovementsValidation.aspx"), "ASPxButton2", period, Tree + "$sel", ids);
            Assert.Equal("False", Validated(consulted, "Vera Aprova"));
            Assert.Equal("False", Validated(consulted, "Xavier Aprova"));
            // Submitting the approval without any grid row selected only raises the alert, so both
            // rows stay unvalidated.
            Assert.Contains("You must select at least one employee.", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ASPxButtonApproveSelected", new Dictionary<string, string>())));

            // The grid is not bound again on this post back: the selection is read back from the rows it showed.
            var keys = Regex.Matches(consulted.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // There is one selection key per listed employee row.
            Assert.Equal(2, keys.Count);
            // Both the tree selection and the grid row keys are posted as multi-valued fields, so
            // both rows are approved in one submit.
            var approved = browser.Submit(consulted, "ASPxButtonApproveSelected", new Dictionary<string, string>(),
                new Dictionary<string, IEnumerable<string>> { { Tree + "$sel", ids }, { "ASPxGridView1$sel", keys } });
            Assert.Empty(EmployeesTimeTests.Alerts(approved));
            Assert.Equal("True", Validated(approved, "Vera Aprova"));
            Assert.Equal("True", Validated(approved, "Xavier Aprova"));

            // Vera's row button (unapprove, shown once her day is validated).
            var button = Regex.Match(Row(approved, "Vera Aprova"), "name=\"[^\"]*\\$(R\\d+C\\d+\\$ButtonRecusar)\"").Groups[1].Value;
            // An empty capture would mean the row shows no unapprove button.
            Assert.NotEqual("", button);
            // The captured name is posted back as the event target with an empty argument, which
            // works like clicking the button.
            browser.PostBack(approved, button, "", new Dictionary<string, string>());
            // A fresh page is consulted so the check reads stored state, not the grid returned by
            // the postback.
            var again = browser.Submit(browser.Get("/TaskManagement/TaskManagementMovementsValidation.aspx"), "ASPxButton2", period, Tree + "$sel", ids);
            Assert.Equal("False", Validated(again, "Vera Aprova"));
            Assert.Equal("True", Validated(again, "Xavier Aprova"));
        }

        /// <summary>The task sheet: no task refused; the chosen task's sector movements of a day summed into one row of the day,
        /// task and sector (normal hours from each span less its extra and break hours), a task not chosen left out.</summary>
        [Fact]
        public void TaskSheetReport_RefusesNoTask_AndSumsTheChosenTasksSectorMovementsPerDayAndSector()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // This helper page answers "ok" once it has done its work, and the test stops here if
            // it does not.
            Assert.Equal("ok", browser.Get("/Tests/AllSectors.aspx").Html.Trim());
            browser.Get("/TaskManagement/Sectors.aspx");
            browser.Submit(browser.Get("/TaskManagement/SectorsDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Finishing" } });
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Piece" } });
            string sector = null;
            // Both tasks are tied to the Finishing sector, but only Varnishing is later picked for
            // the report.
            foreach (var (name, code) in new[] { ("Varnishing", "81"), ("Packing", "82") })
            {
                var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
                // Takes the 36-character value of the input just before the "Finishing" label. The
                // loop sets it twice, and the last value is the one used for the movements below.
                sector = Regex.Match(task.Html, "value=\"([0-9a-f-]{36})\"[^>]*/>\\s*(?:<label[^>]*>)?Finishing<").Groups[1].Value;
                browser.Submit(task, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", code }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                    { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Piece") },
                    { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                    { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
                }, "ASPxCheckBoxListSectors", new[] { sector });
            }
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString("Zita Folha,Bento Folha"));
            // The page is expected to return one id per line in the order the names were given;
            // empty lines are dropped, and ids[0] and ids[1] are used below.
            var ids = added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");

            // The fourth day of the current month.
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(3).ToString("yyyy-MM-dd");
            foreach (var (task, who, start, end, extra, pause) in new[] { ("Varnishing", ids[0], "08:00", "17:00", "01:00", "01:00"), ("Varnishing", ids[1], "09:00", "12:30", "00:30", "00:00"), ("Packing", ids[1], "13:00", "15:00", "00:00", "00:00") })
            {
                // The first submit posts only the sector, and the task list is then read from the
                // page it returns. The second submit sends the movement itself for the one
                // employee ticked in the tree.
                var chosen = browser.Submit(browser.Get("/TaskManagement/SectorsAddMovements.aspx"), "ASPxButtonSave", new Dictionary<string, string> { { "ASPxComboBoxSector", sector } });
                Assert.Contains("Movimentos adicionados com sucesso!", EmployeesTimeTests.Alerts(browser.Submit(chosen, "ASPxButtonSave", new Dictionary<string, string>
                {
                    { "ASPxComboBoxSector", sector }, { "ASPxComboBoxTasks", Option(chosen, "ASPxComboBoxTasks", task) },
                    { "ASPxDateEditStartDate", day + " " + start }, { "ASPxDateEditEndDate", day + " " + end },
                    { "ASPxTimeEditExtraHours", extra }, { "ASPxTimeEditBreakHours", pause }, { "ASPxTimeEditDriveHours", "00:15" }, { "ASPxMemoobservations", "lot " + start }
                }, Tree + "$sel", new[] { who })));
            }

            var page = browser.Get("/TaskManagement/ReportTaskManagementTaskSheet.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", day }, { "ASPxDateEditEndDate", day } };
            // All alerts are joined so the message is found whichever alert holds it.
            Assert.Contains("You have to choose a task", string.Join("|", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonReport", period))));
            // The tree's text box shows the ticked nodes' names (the page's client script fills it in).
            var viewer = browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>(period) { { "SelectionTree$ddNodes", "Varnishing" } }, Tree + "$sel", new[] { TreeNode(page, "Varnishing") }).Html;
            // Cuts the page from the viewer's id onward, replaces every tag with "|", collapses
            // whitespace and decodes entities. Each cell then becomes text between runs of "|".
            var report = System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(viewer.Substring(Math.Max(0, viewer.IndexOf("ASPxWebDocumentViewer1", StringComparison.Ordinal))), "<[^>]+>", "|"), "\\s+", " "));
            // 08:00-17:00 less 1 h extra and 1 h break (07:00), plus 09:00-12:30 less 30 min extra (03:00).
            var date = DateTime.ParseExact(day, "yyyy-MM-dd", null).ToString("dd-MM-yyyy");
            // After the 10:00 normal hours, 01:30 is the 01:00 plus 00:30 extra hours, 00:30 is
            // the two 00:15 drive hours, and both observations are joined. The Packing movement
            // falls on the same day and sector but is left out.
            Assert.Matches(date + "\\|+81\\|+[^|]*\\|*Varnishing\\|+Finishing\\|+[^|]+\\|+10:00\\|+01:30\\|+00:30\\|+lot 08:00 lot 09:00", report);
            Assert.DoesNotContain("Packing", report);
        }

        /// <summary>The value of the SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string text)
        {
            // Matches the hidden input whose name ends with the tree prefix and "$focus" or
            // "$sel", where the input is followed directly by the node's text.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(Tree) + "\\$(?:focus|sel)\" value=\"([^\"]*)\" />" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        private static string Row(Page page, string name)
        {
            // The search starts at the grid's markup. If that is not found, IndexOf returns -1 and
            // Math.Max makes the search cover the whole page.
            var grid = page.Html.Substring(Math.Max(0, page.Html.IndexOf("ASPxGridView1\" class", StringComparison.Ordinal)));
            // The tempered pattern, which never passes "</tr>", keeps the match inside a single
            // row that has a cell whose full text is the name.
            return Regex.Match(grid, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(name) + "</td>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
        }

        /// <summary>The employee's row's validatedForExport cell (the one before the row's buttons).</summary>
        private static string Validated(Page page, string name)
        {
            // Captures the plain text of the cell just before the first cell that holds an approve
            // or unapprove button. It yields "" when the row is not found.
            return Regex.Match(Row(page, name), "<td[^>]*>([^<]*)</td><td[^>]*>(?:(?!</td>).)*Button(?:Aprovar|Recusar)", RegexOptions.Singleline).Groups[1].Value;
        }

        /// <summary>The value of the option whose text is <paramref name="text"/> in the select with this ID.</summary>
        private static string Option(Page page, string id, string text)
        {
            // The lazy group stops at the first closing select tag, so only that select's options
            // are searched. The id is matched as a suffix of the element id.
            var select = Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // Whitespace around the option text is allowed. An unknown text yields "", which would
            // then be posted as the field's value.
            return Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
        }
    }
}
