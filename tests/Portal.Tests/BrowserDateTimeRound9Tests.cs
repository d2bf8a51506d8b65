/*
 * These tests build a task movement through the task management pages and then check the
 * date-and-time boxes of its edit panel. Each test first creates a sector, an "Hour" unit, a task
 * tied to that sector and an employee, then adds a 09:00-12:00 movement for today. It finds the
 * movement's edit button in the sector consult and clicks it, then loads the edit panel. The
 * panel's URL carries no id, so the movement it shows follows from that click. One test checks the
 * shown start and a saved new start; the other deletes the end first and checks that a later save
 * of the start leaves the end empty.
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
    /// The task movements' date boxes over HTTP through stubs/PortalHost, signed in as the administrator behind the
    /// licence and the task management module.
    /// </summary>
    public class BrowserDateTimeRound9Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// The licence grants passed to Licensed: a 50-user limit and the task management module,
        /// whose pages these tests use.
        /// </summary>
        private const string Grants = "UsersLimit=50&ModuleTaskManagement=true";
        private readonly PortalSite _site;

        public BrowserDateTimeRound9Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>A task movement added 09:00-12:00 opens in the edit panel in a date-and-time box at 09:00; 10:00 saved
        /// there is stored and shown back.</summary>
        [Fact]
        public void TaskMovementEditPanel_ShowsTheMovementsHours_AndKeepsAPostedTime()
        {
            var browser = _site.Licensed(Grants);
            // The helper page must answer "ok" before the sector is created.
            Assert.Equal("ok", browser.Get("/Tests/AllSectors.aspx").Html.Trim());
            // The sector's name and number differ in each test, so the sector lookup below finds
            // only this test's sector.
            browser.Submit(browser.Get("/TaskManagement/SectorsDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Paint" }, { "ASPxSpinEditNumber", "57" }, { "ASPxCheckBoxActive", "on" } });
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Hour" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            // The sector's id is the 36-character GUID value of the check box labelled Paint in
            // the task form's sector list.
            var sector = Regex.Match(task.Html, "value=\"([0-9a-f-]{36})\"[^>]*/>\\s*(?:<label[^>]*>)?Paint<").Groups[1].Value;
            // The task is saved with the options labelled Hour, Task and Default, and with the
            // sector checked; the add panel below then lists it as "T57 - T57", code and name.
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "T57" }, { "ASPxTextBoxCode", "T57" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Hour") }, { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            }, "ASPxCheckBoxListSectors", new[] { sector });
            AddEmployees(browser, "Hora Tarefa");
            // A new licensed session, so the add panel starts without state left by the earlier
            // pages.
            browser = _site.Licensed(Grants);
            var day = DateTime.Today.ToString("yyyy-MM-dd");
            var add = browser.Get("/TaskManagement/PanelAddTaskManagementEmployeesOrMachinesMovements.aspx");
            // Each combo change is posted back the way a browser's auto post-back sends it. The
            // employee option is read from the page returned by the last post-back.
            add = browser.PostBack(add, "ASPxComboBoxTasks", "", new Dictionary<string, string> { { "ASPxComboBoxTasks", Option(add, "ASPxComboBoxTasks", "T57 - T57") } });
            add = browser.PostBack(add, "ASPxComboBoxSector", "", new Dictionary<string, string> { { "ASPxComboBoxSector", sector } });
            // Entry and exit are sent in datetime-local form, date then "T" then hours, such as
            // "2026-03-05T09:00" for 09:00 today.
            browser.Submit(add, "ButtonSave", new Dictionary<string, string>
                { { "ASPxComboBoxEmployees", Option(add, "ASPxComboBoxEmployees", "Hora Tarefa") }, { "ASPxDateEditEntry", day + "T09:00" }, { "ASPxDateEditExit", day + "T12:00" } });

            // The consult is filtered by the sector picked in the drop-down list box.
            var list = browser.Submit(browser.Get("/TaskManagement/TaskManagementSectorsMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string>(), "ASPxDropDownEdit1$listBox", new[] { sector });
            // Only the name of the row's edit image button is taken from the rows.
            var edit = Regex.Match(Rows(list), "name=\"([^\"]*ImageButtonEditPanel)\"").Groups[1].Value;
            // An image button posts its name with ".x" and ".y" click coordinates; every other
            // field of the list page goes with it.
            PostForm(browser, list, list.Fields().Concat(new Dictionary<string, string> { { edit + ".x", "1" }, { edit + ".y", "1" } }));
            var panel = browser.Get("/TaskManagement/PanelEditTaskManagementEmployeesOrMachinesMovements.aspx");
            // The start must render as a datetime-local input holding today at 09:00, the hour it
            // was added with.
            Assert.Matches("type=\"datetime-local\"[^>]*value=\"" + day + "T09:00\"", panel.Tag("ASPxDateEditEntry"));
            browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxDateEditEntry", day + "T10:00" } });
            // Loading the panel again shows 10:00, so the posted time was stored and not just
            // echoed.
            Assert.Contains("value=\"" + day + "T10:00\"", browser.Get("/TaskManagement/PanelEditTaskManagementEmployeesOrMachinesMovements.aspx").Tag("ASPxDateEditEntry"));
        }

        /// <summary>A task movement whose end is deleted in the edit panel: a later save of its start there leaves it without an end.</summary>
        [Fact]
        public void TaskMovementEditPanel_AfterTheEndIsDeleted_ASaveKeepsItWithoutEnd()
        {
            var browser = _site.Licensed(Grants);
            Assert.Equal("ok", browser.Get("/Tests/AllSectors.aspx").Html.Trim());
            // Glaze and 58 keep this test's sector, task and employee apart from the other test's
            // Paint, 57 and T57.
            browser.Submit(browser.Get("/TaskManagement/SectorsDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Glaze" }, { "ASPxSpinEditNumber", "58" }, { "ASPxCheckBoxActive", "on" } });
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Hour" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            var sector = Regex.Match(task.Html, "value=\"([0-9a-f-]{36})\"[^>]*/>\\s*(?:<label[^>]*>)?Glaze<").Groups[1].Value;
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "T58" }, { "ASPxTextBoxCode", "T58" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Hour") }, { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            }, "ASPxCheckBoxListSectors", new[] { sector });
            AddEmployees(browser, "Fim Tarefa");
            browser = _site.Licensed(Grants);
            var day = DateTime.Today.ToString("yyyy-MM-dd");
            var add = browser.Get("/TaskManagement/PanelAddTaskManagementEmployeesOrMachinesMovements.aspx");
            add = browser.PostBack(add, "ASPxComboBoxTasks", "", new Dictionary<string, string> { { "ASPxComboBoxTasks", Option(add, "ASPxComboBoxTasks", "T58 - T58") } });
            add = browser.PostBack(add, "ASPxComboBoxSector", "", new Dictionary<string, string> { { "ASPxComboBoxSector", sector } });
            browser.Submit(add, "ButtonSave", new Dictionary<string, string>
                { { "ASPxComboBoxEmployees", Option(add, "ASPxComboBoxEmployees", "Fim Tarefa") }, { "ASPxDateEditEntry", day + "T09:00" }, { "ASPxDateEditExit", day + "T12:00" } });

            var list = browser.Submit(browser.Get("/TaskManagement/TaskManagementSectorsMovements.aspx"), "ASPxButtonConsult", new Dictionary<string, string>(), "ASPxDropDownEdit1$listBox", new[] { sector });
            var edit = Regex.Match(Rows(list), "name=\"([^\"]*ImageButtonEditPanel)\"").Groups[1].Value;
            PostForm(browser, list, list.Fields().Concat(new Dictionary<string, string> { { edit + ".x", "1" }, { edit + ".y", "1" } }));
            // The end is deleted before the save below, which posts the start only.
            var panel = browser.Submit(browser.Get("/TaskManagement/PanelEditTaskManagementEmployeesOrMachinesMovements.aspx"), "ASPxButtonDelete2", new Dictionary<string, string>());
            browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxDateEditEntry", day + "T10:00" } });
            var saved = browser.Get("/TaskManagement/PanelEditTaskManagementEmployeesOrMachinesMovements.aspx");
            Assert.Contains("value=\"" + day + "T10:00\"", saved.Tag("ASPxDateEditEntry"));
            // The exit box must not show 12:00 again once the start is saved, so the deleted end
            // stays deleted.
            Assert.DoesNotContain("T12:00", saved.Tag("ASPxDateEditExit"));
        }
    }
}
