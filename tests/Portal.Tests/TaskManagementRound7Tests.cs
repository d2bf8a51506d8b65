/*
 * Tests of the task management pages: sector and movement dashboards, the machines pages, the task
 * reports and the validation edit page. Most tests first call SetUp, which seeds one shared data
 * set per site fixture under a static lock. It adds sectors, a unit, two tasks, two employees and
 * three movements on one day, recorded in static fields so later tests reuse it. The report tests
 * check minutes derived from those movement times. The machines tests build their own machines
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// Task management over HTTP through stubs/PortalHost, signed in as the administrator behind the licence and the
    /// task management module: the task trees, the machines list, the sectors' pages and the task reports, on sectors Line A and
    /// Line B, tasks T41 (both sectors) and T42 (Line B) and three sector movements stored through the movements panel.
    /// </summary>
    public class TaskManagementRound7Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Form-field prefix of the selection tree; with "$sel" it posts the ticked task or
        /// employee keys.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        /// <summary>
        /// Makes SetUp's check-then-seed step one call at a time, so two tests cannot both find the
        /// site unseeded and add the data twice.
        /// </summary>
        private static readonly object SetUpLock = new object();
        /// <summary>
        /// The fixture the shared data was added to, compared by reference; a different PortalSite
        /// instance is seeded again.
        /// </summary>
        private static PortalSite _setUpFor;
        /// <summary>
        /// The movements' day as yyyy-MM-dd, set by SetUp and read by the report tests only after
        /// their own SetUp call.
        /// </summary>
        private static string _day;
        private readonly PortalSite _site;

        public TaskManagementRound7Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>TaskManagementSectors' tree lists the tasks: T41 ticked, its two sectors are listed.</summary>
        [Fact]
        public void TaskManagementSectors_TheTreeListsTasks_AndATicksTasksSectorsAreListed()
        {
            var browser = SetUp();
            var page = browser.Get("/TaskManagement/TaskManagementSectors.aspx");
            // Only T41's tree node is ticked, so the consult lists T41's sectors and nothing of
            // T42.
            var rows = Rows(browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string>(), Tree + "$sel", new[] { ExportsRound3Tests.TreeNode(page, "T41") }));
            Assert.Matches(">T41</td><td[^>]*>Line A</td>", rows);
            Assert.Matches(">T41</td><td[^>]*>Line B</td>", rows);
            // T42 is not ticked, so it must not appear even though it shares Line B.
            Assert.DoesNotContain("T42", rows);
        }

        /// <summary>Two machines saved active are listed with their name, code and "Sim"; one disabled shows "Não".</summary>
        [Fact]
        public void MachinesList_ListsActiveMachines_AndDisablesOne()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // Each machine is saved from a freshly fetched details page so that no state from the
            // previous save is carried over.
            foreach (var (name, code) in new[] { ("Press", "M1"), ("Lathe", "M2") })
                Assert.Contains("Machine added successfully", string.Join("|", Alerts(browser.Submit(browser.Get("/TaskManagement/MachinesDetails.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", code }, { "ASPxSpinEditPrice", "12" }, { "ASPxCheckBoxActive", "on" } }))));
            var list = browser.Get("/TaskManagement/MachinesList.aspx");
            Assert.Matches("<td[^>]*>M1</td><td[^>]*>Press</td><td[^>]*>[^<]*</td><td[^>]*>Sim</td>", Rows(list));
            Assert.Matches("<td[^>]*>M2</td><td[^>]*>Lathe</td><td[^>]*>[^<]*</td><td[^>]*>Sim</td>", Rows(list));
            // Lazy, single-line match from M2's code cell to the next disable image button name,
            // that is, the button in M2's own row.
            var disable = Regex.Match(Rows(list), "M2</td>.*?name=\"([^\"]*ImageButtonDisable)\"", RegexOptions.Singleline).Groups[1].Value;
            // Image buttons post as name.x and name.y click coordinates, so these are added to all
            // of the list's current fields and the whole form is posted.
            var disabled = PostForm(browser, list, list.Fields().Concat(new Dictionary<string, string> { { disable + ".x", "1" }, { disable + ".y", "1" } }));
            // Decoded first so "Não" matches whether the ã is written raw or as an HTML entity.
            Assert.Matches("<td[^>]*>M2</td><td[^>]*>Lathe</td><td[^>]*>[^<]*</td><td[^>]*>Não</td>", System.Net.WebUtility.HtmlDecode(Rows(disabled)));
        }

        /// <summary>A machine saved at a price of 12.5 shows 12.5 when opened again, and keeps it when saved again.</summary>
        [Fact]
        public void MachinesDetails_AFractionalPrice_IsShownAndKeptOnTheNextSave()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            Assert.Contains("Machine added successfully", string.Join("|", Alerts(browser.Submit(browser.Get("/TaskManagement/MachinesDetails.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Saw" }, { "ASPxTextBoxCode", "M9" }, { "ASPxSpinEditPrice", "12.5" }, { "ASPxCheckBoxActive", "on" } }))));
            var list = browser.Get("/TaskManagement/MachinesList.aspx");
            // The key of the row showing "Saw", found through its row index in selshown.
            var url = "/TaskManagement/MachinesDetails.aspx?idMachines=" + StoredFlagsRound5Tests.ShownKeys(list)[StoredFlagsRound5Tests.RowIndex(list, "ASPxGridView1", "Saw")];
            var details = browser.Get(url);
            Assert.Equal("12.5", Page.Attribute(details.Tag("ASPxSpinEditPrice"), "value"));
            // Saved with no field changed, so the price posted is the one the page itself shows;
            // reading it back checks that 12.5 survives the round trip unchanged.
            browser.Submit(details, "ButtonSave", new Dictionary<string, string>());
            Assert.Equal("12.5", Page.Attribute(browser.Get(url).Tag("ASPxSpinEditPrice"), "value"));
        }

        /// <summary>The sector movements dashboard lists the tasks' sectors; the entry button of T42's Line B row adds the
        /// signed-in user's movement there, listed back.</summary>
        [Fact]
        public void SectorsMovementsDashboard_TheEntryButtonAddsASectorMovement()
        {
            var browser = SetUp();
            var page = browser.Get("/TaskManagement/TaskManagementSectorsMovementsSimple.aspx");
            // (?:(?!</tr>).)* stops the match from crossing a row end, so it picks the single row
            // where T42 is followed by Line B.
            var row = Regex.Match(Rows(page), "<tr[^>]*>(?:(?!</tr>).)*>T42</td><td[^>]*>Line B</td>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            var entry = Regex.Match(row, "name=\"([^\"]*ImageButtonEntryMovement)\"").Groups[1].Value;
            // Same image-button posting as the machine disable: all the page's fields plus entry.x
            // and entry.y.
            var added = PostForm(browser, page, page.Fields().Concat(new Dictionary<string, string> { { entry + ".x", "1" }, { entry + ".y", "1" } }));
            Assert.Contains("Movimento adicionado com sucesso!", Alerts(added));
            // The movement belongs to the signed-in user, shown as Administrator, and is dated
            // today.
            Assert.Matches(">T42</td><td[^>]*>Line B</td><td[^>]*>Administrator</td><td[^>]*>" + DateTime.Today.ToString("yyyy-MM-dd"), Rows(browser.Get("/TaskManagement/TaskManagementSectorsMovementsSimple.aspx")));
        }

        /// <summary>The hours per sector list each task's minutes per sector; the day sheet the movements' normal hours.</summary>
        [Fact]
        public void TaskReports_HoursPerSectorAndTheDaySheetGiveTheMovementsHours()
        {
            var browser = SetUp();
            var sectors = browser.Get("/TaskManagement/ReportTaskManagementHoursPerSectors.aspx");
            var grid = Rows(browser.Submit(sectors, "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", _day }, { "ASPxDateEdit2", _day } },
                "listBox", new[] { Option(sectors, "listBox", "Line A"), Option(sectors, "listBox", "Line B") }));
            // Minutes from the seeded movements: Rita 09:00-12:00 gives 180, Tiago 10:00-14:00
            // gives 240 and Rita on T42 13:00-14:30 gives 90.
            Assert.Matches(">T41</td><td[^>]*>Line A</td><td[^>]*>180</td>", grid);
            Assert.Matches(">T41</td><td[^>]*>Line B</td><td[^>]*>240</td>", grid);
            Assert.Matches(">T42</td><td[^>]*>Line B</td><td[^>]*>90</td>", grid);
            // The day after: the movements of the day before are not counted.
            var next = DateTime.Parse(_day).AddDays(1).ToString("yyyy-MM-dd");
            var nextGrid = Rows(browser.Submit(browser.Get("/TaskManagement/ReportTaskManagementHoursPerSectors.aspx"), "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", next }, { "ASPxDateEdit2", next } },
                "listBox", new[] { Option(sectors, "listBox", "Line A"), Option(sectors, "listBox", "Line B") }));
            Assert.Matches(">T41</td><td[^>]*>Line A</td><td[^>]*>0</td>", nextGrid);
            Assert.Matches(">T42</td><td[^>]*>Line B</td><td[^>]*>0</td>", nextGrid);

            var sheet = browser.Get("/TaskManagement/ReportTaskManagementDaySheet.aspx");
            var report = ReportText(browser.Submit(sheet, "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEditStartDate", _day }, { "SelectionTree$ddNodes", "T41, T42" } },
                Tree + "$sel", new[] { ExportsRound3Tests.TreeNode(sheet, "T41"), ExportsRound3Tests.TreeNode(sheet, "T42") }));
            // The same three spans as hours and minutes: 180 as 03:00, 240 as 04:00 and 90 as
            // 01:30.
            Assert.Matches("T41[^|]*\\|[^|]*\\|*Line A\\|[^|]*\\|03:00", report);
            Assert.Matches("T41[^|]*\\|[^|]*\\|*Line B\\|[^|]*\\|04:00", report);
            Assert.Matches("T42[^|]*\\|[^|]*\\|*Line B\\|[^|]*\\|01:30", report);
        }

        /// <summary>The hours per task per sector list T41's and T42's minutes per sector and employee under their captions, and
        /// the page still answers the next postback (its export, say).</summary>
        [Fact]
        public void HoursPerTaskPerSectors_ListsEachTasksSectorsAndEmployees_AndAnswersTheNextPostBack()
        {
            var browser = SetUp();
            var page = browser.Get("/TaskManagement/ReportTaskManagementHoursPerTaskPerSectors.aspx");
            var values = new Dictionary<string, string> { { "ASPxDateEdit1", _day }, { "ASPxDateEdit2", _day }, { "SelectionTree$ddNodes", "T41, T42" } };
            var nodes = new[] { ExportsRound3Tests.TreeNode(page, "T41"), ExportsRound3Tests.TreeNode(page, "T42") };
            // The report is submitted twice, the second time from the page the first returned, so
            // the page must still answer a postback after showing the report.
            var again = browser.Submit(browser.Submit(page, "ASPxButtonReport", values, Tree + "$sel", nodes), "ASPxButtonReport", values, Tree + "$sel", nodes);
            var grid = Rows(again);
            Assert.Contains(">Task</th><th>Sector</th><th>Number</th><th>Employee</th>", grid);
            Assert.Matches(">Line B</td><td[^>]*>0</td><td[^>]*></td><td[^>]*></td><td[^>]*>240</td>", grid);
            // Tiago's row shows his 240 minutes, the 10:00-14:00 span on T41 and Line B.
            Assert.Matches(">2</td><td[^>]*>Tiago Tarefa</td><td[^>]*></td><td[^>]*>240</td>", grid);
        }

        /// <summary>The validation edit page saves an observation on a movement that had none.</summary>
        [Fact]
        public void SectorsValidationEdit_SavesAnObservation()
        {
            var browser = SetUp();
            // The show-all checkbox is posted so that the list includes all movements, and its
            // selshown field then carries their keys.
            var list = browser.PostBack(browser.Get("/TaskManagement/TaskManagementSectorsValidation.aspx"), "ASPxCheckBoxShowAll", "", new Dictionary<string, string> { { "ASPxCheckBoxShowAll", "on" } });
            // Only the first key is taken, matched right after value=" with either hex case.
            var id = Regex.Match(list.Html, "selshown\" value=\"([0-9a-fA-F-]{36})").Groups[1].Value;
            var edit = browser.PostBack(browser.Get("/TaskManagement/TaskManagementSectorsValidationEdit.aspx?id=" + id), "ASPxCheckBoxShowAll", "",
                new Dictionary<string, string> { { "ASPxCheckBoxShowAll", "on" }, { "ASPxCheckBoxShowApproved", "on" } });
            edit = browser.PostBack(edit, "gridExceptionList", "EDIT|0", new Dictionary<string, string>());
            // Row 0 of the exception grid is put into edit mode on the line above, then saved with
            // the observation.
            edit = browser.PostBack(edit, "gridExceptionList", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(edit, ("observations", "checked by lead")));
            // The observation is expected four cells after a 09:00 cell, in the row the update
            // left shown.
            Assert.Matches(">09:00</td>(<td[^>]*>[^<]*</td>){4}<td[^>]*>checked by lead</td>", edit.Html);
        }

        /// <summary>Once per site: sectors Line A and Line B, tasks T41 (both) and T42 (Line B), employees Rita and Tiago, and
        /// their movements of a day through the movements panel (Rita T41/A 09:00-12:00, Tiago T41/B 10:00-14:00, Rita T42/B
        /// 13:00-14:30).</summary>
        private Browser SetUp()
        {
            // Tests of this class share the static fields below, so the check and the seeding are
            // done inside the lock.
            lock (SetUpLock)
            {
                // Already seeded for this site: each caller still gets its own licensed session.
                if (_setUpFor == _site)
                    return _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
                var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
                // A test helper page must answer "ok" before seeding goes on; the assert stops
                // SetUp otherwise.
                Assert.Equal("ok", browser.Get("/Tests/AllSectors.aspx").Html.Trim());
                foreach (var (name, number) in new[] { ("Line A", "1"), ("Line B", "2") })
                    browser.Submit(browser.Get("/TaskManagement/SectorsDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxSpinEditNumber", number }, { "ASPxCheckBoxActive", "on" } });
                // The "Hour" unit is created here because each task's unit combo is filled from
                // it.
                var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
                browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Hour" } });
                foreach (var (name, sectors) in new[] { ("T41", new[] { "Line A", "Line B" }), ("T42", new[] { "Line B" }) })
                {
                    var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
                    // Code equals name, which is why the movements panel's task text at the later
                    // lookup reads "T41 - T41".
                    browser.Submit(task, "ButtonSave", new Dictionary<string, string>
                    {
                        { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", name }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                        { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Hour") },
                        { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                        { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
                    }, "ASPxCheckBoxListSectors", sectors.Select(s => Regex.Match(task.Html, "value=\"([0-9a-f-]{36})\"[^>]*/>\\s*(?:<label[^>]*>)?" + s + "<").Groups[1].Value));
                }
                AddEmployees(browser, "Rita Tarefa", "Tiago Tarefa");
                browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
                // The fifth day of the current month: the first plus four days. It stays inside
                // the month whatever the month's length.
                _day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(4).ToString("yyyy-MM-dd");
                foreach (var (task, sector, who, start, end) in new[] { ("T41", "Line A", "Rita Tarefa", "09:00", "12:00"), ("T41", "Line B", "Tiago Tarefa", "10:00", "14:00"), ("T42", "Line B", "Rita Tarefa", "13:00", "14:30") })
                {
                    var panel = browser.Get("/TaskManagement/PanelAddTaskManagementEmployeesOrMachinesMovements.aspx");
                    // Task first and then sector, each by its own postback, because the sector's
                    // option value is read from the page the task postback returns.
                    panel = browser.PostBack(panel, "ASPxComboBoxTasks", "", new Dictionary<string, string> { { "ASPxComboBoxTasks", Option(panel, "ASPxComboBoxTasks", task + " - " + task) } });
                    panel = browser.PostBack(panel, "ASPxComboBoxSector", "", new Dictionary<string, string> { { "ASPxComboBoxSector", Option(panel, "ASPxComboBoxSector", sector) } });
                    Assert.Contains("Movement added successfully", string.Join("|", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                    {
                        { "ASPxComboBoxEmployees", Option(panel, "ASPxComboBoxEmployees", who) }, { "ASPxDateEditEntry", _day + " " + start }, { "ASPxDateEditExit", _day + " " + end }
                    }))));
                }
                // Set only after every step has passed, so a failing assert leaves the site
                // unmarked and the next SetUp seeds it again.
                _setUpFor = _site;
                return browser;
            }
        }
    }
}
