/*
 * Drives the cost-centre, sport, department, canteen, visitor, access-control, device, chat,
 * report and configuration pages over HTTP with browsers signed in from the shared PortalSite
 * fixture. Each test builds its data through the portal's own pages or the Tests helper pages
 * (which answer ok), then checks alert titles, listed rows or the report viewer's text, often on a
 * new session so stored data is what gets read. The internal helpers (Alerts, Option, Rows,
 * ReportText, EditRow, GridRowKey, Picked) scrape HTML with regular expressions and are reused by
 * other test classes. Several tests pair a refused request (empty name, no device, no employees)
 * with an accepted one on the same page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The settings, devices, access, sport and report pages over HTTP through stubs/PortalHost,
    /// signed in as the administrator behind the licence (the tests' helper pages).
    /// </summary>
    public class SettingsDevicesReportsRound3Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Shared by every test of the class through the class fixture, so stored rows pile up
        /// across tests and each test uses names of its own.
        /// </summary>
        private readonly PortalSite _site;

        /// <summary>
        /// xUnit passes the single fixture instance to each test's constructor.
        /// </summary>
        public SettingsDevicesReportsRound3Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void CostCenterDetails_RefusesAnEmptyName_SavesTwo_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // The name field is posted empty on a fresh details page, and the refusal is read from
            // the alert titles.
            var refused = browser.Submit(browser.Get("/AuxiliaryTables/CostCenterDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var (name, code) in new[] { ("Porto plant", "PP"), ("Lisbon office", "LO") })
            {
                // Each save starts from a fresh details page so that the second cost centre is a
                // new record rather than an edit of the first.
                var saved = browser.Submit(browser.Get("/AuxiliaryTables/CostCenterDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", code } });
                Assert.Contains("Data saved successfully", Alerts(saved));
            }
            var list = _site.SignIn("admin", "admin").Get("/AuxiliaryTables/CostCenterList.aspx");
            Assert.Contains("Porto plant", list.Html);
            Assert.Contains("Lisbon office", list.Html);

            // Renaming Lisbon office to Porto plant is refused, and the session's cost centre keeps its name.
            var keys = Regex.Matches(Regex.Match(list.Html, "var keys = \\[([^\\]]*)\\]").Groups[1].Value, "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value);
            // Single opens each key's details page and keeps the one whose name box holds Lisbon
            // office; it throws unless exactly one does.
            var lisbon = keys.Single(id => browser.Get("/AuxiliaryTables/CostCenterDetails.aspx?idCostCenter=" + id).Html.Contains("value=\"Lisbon office\""));
            refused = browser.Submit(browser.Get("/AuxiliaryTables/CostCenterDetails.aspx?idCostCenter=" + lisbon), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Porto plant" } });
            Assert.Contains("The name for this cost center already exists.", Alerts(refused));
            // Reloading the details page after the refusal shows the stored name unchanged.
            Assert.Contains("value=\"Lisbon office\"", browser.Get("/AuxiliaryTables/CostCenterDetails.aspx?idCostCenter=" + lisbon).Html);

            // Lisbon office's page open while another tab of the session deletes it from the list: its save is refused.
            var open = browser.Get("/AuxiliaryTables/CostCenterDetails.aspx?idCostCenter=" + lisbon);
            var shown = browser.Get("/AuxiliaryTables/CostCenterList.aspx");
            // The position of the key in the list's script array is taken as the grid row index
            // for DELETE; a key that is missing gives -1.
            var index = Regex.Matches(Regex.Match(shown.Html, "var keys = \\[([^\\]]*)\\]").Groups[1].Value, "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList().IndexOf(lisbon);
            browser.PostBack(shown, "ASPxGridView1", "DELETE|" + index, new Dictionary<string, string>());
            // The stale page is submitted after its record was deleted, and the save is refused
            // with the ID alert.
            Assert.Contains("The ID is not valid.", Alerts(browser.Submit(open, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Lisbon office" } })));
        }

        /// <summary>Sport classes behind the sport module: a class needs a name and an enabled access zone; two classes on
        /// Monday and Wednesday are listed with their days, capacity and times.</summary>
        [Fact]
        public void SportClassesAndTeamClasses_BehindTheSportModule_RefuseAnEmptyName_SaveTwo_AndListThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // Before the licence change the class page only shows the module alert.
            Assert.Contains("Module not purchased", Alerts(browser.Get("/Sport/SportClassDetails.aspx")));
            // The licence helper switches the sport module on; the classes below also need an
            // enabled access zone to pick.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleSport=true").Html.Trim());
            var zone = browser.Submit(browser.Get("/AccessControl/AccessZoneDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Gym hall" }, { "ASPxCheckBoxEnable", "on" } });
            Assert.Contains("Successfully added", Alerts(zone));

            var refused = browser.Submit(browser.Get("/Sport/SportClassDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("The name is not filled.", Alerts(refused));
            foreach (var name in new[] { "Yoga", "Pilates" })
            {
                var page = browser.Get("/Sport/SportClassDetails.aspx");
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxName", name }, { "ASPxCheckBoxActive", "on" }, { "ASPxTimeEditStart", "18:00" }, { "ASPxTimeEditStop", "19:00" },
                    { "ASPxSpinEditMaxClients", "12" }, { "ASPxComboBoxAccessZones", Option(page, "ASPxComboBoxAccessZones", "Gym hall") }
                }, "ASPxDropDownEdit1$listBox", new[] { Option(page, "listBox", "Monday"), Option(page, "listBox", "Wednesday") });
                Assert.Contains("Successfully added", Alerts(saved));
            }
            var rows = Rows(browser.Get("/Sport/SportClassList.aspx"));
            // A class's row must show its days, capacity, name and both times in that order, as
            // the pattern writes them; times come back with seconds.
            Assert.Contains(rows, r => Regex.IsMatch(r, "2;4 .* 12 Yoga .*18:00:00 .*19:00:00"));
            Assert.Contains(rows, r => Regex.IsMatch(r, "2;4 .* 12 Pilates .*18:00:00 .*19:00:00"));

            // A team class's week: the classes picked per day, stored a row per i-th pick, read back on its details.
            refused = browser.Submit(browser.Get("/Sport/SportTeamClassDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("The name is not filled.", Alerts(refused));
            foreach (var name in new[] { "Juniors", "Seniors" })
            {
                var page = browser.Get("/Sport/SportTeamClassDetails.aspx");
                // Each team gets one pick on Friday and two on Monday; the Monday picks are posted
                // in the order Yoga, Pilates.
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxCheckBoxActive", "on" }, { "listBoxFriday", Option(page, "listBoxFriday", "Yoga") } },
                    "listBoxMonday", new[] { Option(page, "listBoxMonday", "Yoga"), Option(page, "listBoxMonday", "Pilates") });
                Assert.Contains("Successfully added", Alerts(saved));
            }
            var teams = Rows(browser.Get("/Sport/SportTeamClassList.aspx"));
            Assert.Contains(teams, r => r.Contains(" Seniors"));
            // The first GUID-shaped text in the row (8 hex digits, then 27 hex digits or dashes,
            // 36 in all) is the team's id for its details URL.
            var juniors = Regex.Match(teams.First(r => r.Contains(" Juniors")), "[0-9a-f]{8}-[0-9a-f-]{27}").Value;
            var details = browser.Get("/Sport/SportTeamClassDetails.aspx?id=" + juniors);
            // Picked reads the selected options in the select's own order, so the expected array
            // follows the page's option order, not the order the values were posted.
            Assert.Equal(new[] { "Pilates", "Yoga" }, Picked(details, "listBoxMonday"));
            Assert.Equal(new[] { "Yoga" }, Picked(details, "listBoxFriday"));
            // A day with no pick reads back as an empty list.
            Assert.Empty(Picked(details, "listBoxTuesday"));
        }

        /// <summary>The department tree: one node renamed and another deleted in the tree are stored by Save (a new session lists them so).</summary>
        [Fact]
        public void DepartmentList_RenamesOneNodeAndDeletesAnother_AndSaveStoresBoth()
        {
            var browser = _site.SignIn("admin", "admin");
            foreach (var name in new[] { "Dye shop", "Saw room" })
                Assert.Contains("Data saved successfully", Alerts(browser.Submit(browser.Get("/Configurations/DepartmentDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", name.Substring(0, 2) } })));

            var page = browser.Get("/Configurations/DepartmentList.aspx");
            // NodeKey is read again from each returned page, since every postback gives a new tree
            // render to search.
            page = browser.PostBack(page, "ASPxTreeList1", "EDIT|" + NodeKey(page, "Dye shop"), new Dictionary<string, string>());
            // UPDATE posts only the name editor of the node opened by EDIT.
            page = browser.PostBack(page, "ASPxTreeList1", "UPDATE", new Dictionary<string, string> { { "ASPxTreeList1$E$Name", "Dye line" } });
            page = browser.PostBack(page, "ASPxTreeList1", "DELETE|" + NodeKey(page, "Saw room"), new Dictionary<string, string>());
            // The edits in the tree are held until Save; the new session below checks that Save
            // stored both.
            Assert.Contains("Departamentos atualizados com sucesso", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>())));

            var list = _site.SignIn("admin", "admin").Get("/Configurations/DepartmentList.aspx");
            Assert.Contains(">Dye line<", list.Html);
            // The delimiters keep the old name from matching inside other cell texts.
            Assert.DoesNotContain(">Dye shop<", list.Html);
            Assert.DoesNotContain(">Saw room<", list.Html);
        }

        /// <summary>The department tree saved by a user whose role may read departments but not change them: the Save is refused
        /// and a department deleted in the tree stays (a new administrator session lists it).</summary>
        [Fact]
        public void DepartmentList_AUserWithoutTheUpdateRight_CannotDeleteADepartment()
        {
            var admin = _site.SignIn("admin", "admin");
            Assert.Contains("Data saved successfully", Alerts(admin.Submit(admin.Get("/Configurations/DepartmentDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Kiln room" }, { "ASPxTextBoxCode", "Ki" } })));
            // The helper page answers with the new employee's id, trimmed for use as the user's
            // employee.
            var employee = admin.Get("/Tests/AddEmployees.aspx?names=Lia%20Forno").Html.Trim();
            // A role with the departments' read function only, and a user of it given every department.
            Assert.Contains("Permissions added successfully.", Alerts(admin.Submit(admin.Get("/Users/ProfileDetails.aspx"), "ButtonAdd",
                new Dictionary<string, string> { { "TextBoxName", "Departments reader" } }, "ASPxTreeView1", new[] { "c4d7229e-396d-5693-a536-6fdbe1eb354b" })));
            // The user is created through the helper in EmployeesTimeTests, tied to the employee
            // added above.
            EmployeesTimeTests.AddUser(admin, "Departments reader", "dreader", employee);

            var reader = _site.SignIn("dreader", "Pass-w0rd!X");
            var list = reader.Get("/Configurations/DepartmentList.aspx");
            // The delete in the tree goes through; only the Save that follows is checked against
            // the role's rights.
            list = reader.PostBack(list, "ASPxTreeList1", "DELETE|" + NodeKey(list, "Kiln room"), new Dictionary<string, string>());
            Assert.Contains("You are not allowed to access this page.", Alerts(reader.Submit(list, "ButtonSave", new Dictionary<string, string>())));
            // A fresh administrator session still lists the department, so the refused Save stored
            // nothing.
            Assert.Contains(">Kiln room<", _site.SignIn("admin", "admin").Get("/Configurations/DepartmentList.aspx").Html);
        }

        /// <summary>The canteen's plate types behind the canteen module: a node renamed in the tree is stored by Save, the other kept.</summary>
        [Fact]
        public void CanteenPlatesTypeList_RenamesANode_AndSaveStoresIt()
        {
            var browser = _site.SignIn("admin", "admin");
            // The licence raises the users limit and switches the canteen module on before any
            // plate type is created.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50&ModuleCanteen=true").Html.Trim());
            foreach (var name in new[] { "Soup", "Fish" })
                Assert.Contains("Tipo de prato adicionado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenPlatesTypeCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name } })));

            var page = browser.Get("/Canteen/CanteenPlatesTypeList.aspx");
            page = browser.PostBack(page, "ASPxTreeList1", "EDIT|" + NodeKey(page, "Soup"), new Dictionary<string, string>());
            page = browser.PostBack(page, "ASPxTreeList1", "UPDATE", new Dictionary<string, string> { { "ASPxTreeList1$E$name", "Soups" } });
            Assert.Contains("Tipos de pratos atualizados com sucesso!", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>())));

            browser = _site.SignIn("admin", "admin");
            // The licence helper is called again on the new session before the list is read; its
            // answer is not checked here.
            browser.Get("/Tests/Licence.aspx?UsersLimit=50&ModuleCanteen=true");
            var list = browser.Get("/Canteen/CanteenPlatesTypeList.aspx");
            Assert.Contains(">Soups<", list.Html);
            // With the delimiters, the old name Soup does not match inside the new name Soups.
            Assert.DoesNotContain(">Soup<", list.Html);
            Assert.Contains(">Fish<", list.Html);
        }

        /// <summary>Two visitors given a card each on VisitorDetails: ReturnCard finds a card's visitor, returns the card (the visitor
        /// disabled), and the card then has no visitor while the other card keeps its own.</summary>
        [Fact]
        public void ReturnCard_RefusesAnEmptyNumber_FindsTheCardsVisitor_AndReturnsTheCard()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleVisitors=true").Html.Trim());
            foreach (var (name, number, card) in new[] { ("Vera Cartao", "921", "C-7001"), ("Hugo Cartao", "922", "C-7002") })
            {
                var saved = browser.Submit(browser.Get("/Visitors/VisitorDetails.aspx"), "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { "ASPxCheckBoxEnable", "on" }, { "ASPxCheckBoxCardEnable", "on" },
                    { "ASPxTextBoxCardNumber", card }, { "ASPxDateEditCardExpirationDate", DateTime.Today.AddMonths(6).ToString("yyyy-MM-dd") }
                });
                Assert.Contains("Data changed successfully.", Alerts(saved));
            }

            var page = browser.Get("/Visitors/ReturnCard.aspx");
            Assert.Contains("You have to fill in the number.", Alerts(browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxTextBoxCardNumber", "" } })));
            var found = browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxTextBoxCardNumber", "C-7001" } });
            // A row whose whole trimmed text is the visitor number is the found visitor's number
            // cell; the other visitor's number must not appear.
            Assert.Contains(Rows(found), r => r.Trim() == "921");
            Assert.DoesNotContain(Rows(found), r => r.Trim() == "922");

            // The return is submitted with the disable-visitor box ticked.
            var returned = browser.Submit(found, "ASPxButtonReturn", new Dictionary<string, string> { { "ASPxCheckBoxDisableVisitor", "on" } });
            Assert.Contains("Return completed successfully", Alerts(returned));
            var again = browser.Submit(browser.Get("/Visitors/ReturnCard.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxTextBoxCardNumber", "C-7001" } });
            // A second lookup of the returned card gives the alert that the card has no visitor.
            Assert.Contains(Alerts(again), a => a.Contains("associado a nenhum visitante"));
            // The other card still finds its own visitor, so the return touched one card only.
            var other = browser.Submit(browser.Get("/Visitors/ReturnCard.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxTextBoxCardNumber", "C-7002" } });
            Assert.Contains(Rows(other), r => r.Trim() == "922");
        }

        /// <summary>Access groups: two groups inserted on GroupList (a nameless one refused); two employees put in one; a weekly
        /// schedule given on a terminal to the two employees and to the two groups; the schedule consult lists each of them on it.</summary>
        [Fact]
        public void AccessGroupsAndSchedules_AreAssignedToEmployeesAndGroups_AndTheConsultListsThem()
        {
            AddEmployees("Ana Acesso", "Rui Acesso");
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/Visitors/GroupList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // The row is posted with an empty name, and the grid staying in edit mode shows the
            // refusal.
            var refused = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", ""), ("Code", "X")));
            Assert.Contains("dxgvEditingRow", refused.Html);
            page = browser.PostBack(refused, "ASPxGridView1", "CANCEL", new Dictionary<string, string>());
            foreach (var (name, code) in new[] { ("Early shift", "ES"), ("Late shift", "LS") })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", name), ("Code", code), ("Active", "on")));
                Assert.DoesNotContain("dxgvEditingRow", page.Html);
            }

            // The ALL postback puts every row on one page, so GridRowKey can find both employees
            // whatever their position.
            var assign = browser.PostBack(browser.Get("/Visitors/AssignGroupToEmployeesVisitors.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>()); // every row on one page
            var employees = new[] { GridRowKey(assign, "Ana Acesso"), GridRowKey(assign, "Rui Acesso") };
            // Both employees are ticked but no group is chosen, and the page refuses the save.
            Assert.Contains("You must select the group.", Alerts(browser.Submit(assign, "ButtonSave", new Dictionary<string, string>(), "ASPxGridView1$sel", employees)));
            var grouped = browser.Submit(assign, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxGroup", Option(assign, "ASPxComboBoxGroup", "Late shift") } }, "ASPxGridView1$sel", employees);
            Assert.Contains("Group successfully added", Alerts(grouped));

            // A terminal and an active weekly schedule to give.
            var device = browser.Get("/Devices/DeviceDetails.aspx");
            device = browser.PostBack(device, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(device, "ASPxComboBoxBrand", "Zk") } });
            Assert.Contains("Device successfully added", Alerts(browser.Submit(device, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxModel", Option(device, "ASPxComboBoxModel", "Grfa1") }, { "ASPxTextBoxName", "Turnstile" }, { "ASPxTextBoxIP", "127.0.0.1" },
                { "ASPxTextBoxPort", "4370" }, { "ASPxTextBoxNumber", "41" }, { "ASPxTextBoxSerialNumber", "SN-41" }, { "ASPxCheckBoxEnable", "on" }
            })));
            // The device and an active weekly schedule are created first, because the assignment
            // page below picks both by name.
            Assert.Contains("Successfully added", Alerts(browser.Submit(browser.Get("/AccessControl/TimeZoneScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Gate hours" }, { "ASPxCheckBoxActive", "on" } })));

            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var schedule = browser.PostBack(browser.Get("/Visitors/AssignScheduleToEmployeesGroupsVisitors.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>());
            var values = new Dictionary<string, string> { { "ASPxComboBoxSchedule", Option(schedule, "ASPxComboBoxSchedule", "Gate hours") }, { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } };
            employees = new[] { GridRowKey(schedule, "Ana Acesso"), GridRowKey(schedule, "Rui Acesso") };
            // Schedule, dates and employees are given without a device, and the page refuses; the
            // same values dictionary is then given the device and reused for the group assignment.
            Assert.Contains("You must select a device.", Alerts(browser.Submit(schedule, "ButtonSave", values, "ASPxGridView1$sel", employees)));
            values["listBox"] = Option(schedule, "listBox", "Turnstile");
            Assert.Contains("Process finished", Alerts(browser.Submit(schedule, "ButtonSave", values, "ASPxGridView1$sel", employees)));

            // The radio list posts back and the returned grid is searched for the two group names,
            // whose row keys are then ticked.
            var groups = browser.PostBack(browser.Get("/Visitors/AssignScheduleToEmployeesGroupsVisitors.aspx"), "ASPxRadioButtonList", "", new Dictionary<string, string> { { "ASPxRadioButtonList", "1" } });
            Assert.Contains("Process finished", Alerts(browser.Submit(groups, "ButtonSave", values, "ASPxGridView1$sel", new[] { GridRowKey(groups, "Early shift"), GridRowKey(groups, "Late shift") })));

            var consult = Rows(browser.PostBack(browser.Get("/Visitors/AccessScheduleConsult.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>()));
            // The consult shows dates as day/month/year, so today's date is built in that format
            // for the patterns.
            var until = DateTime.Today.ToString("dd/MM/yyyy");
            Assert.Contains(consult, r => Regex.IsMatch(r, "Turnstile " + until + " .*Ana Acesso Gate hours " + until));
            Assert.Contains(consult, r => Regex.IsMatch(r, "Turnstile " + until + " .*Rui Acesso Gate hours " + until));
            // The consult is posted back with another radio value, and its rows are checked for
            // the two group names.
            var groupRows = Rows(browser.PostBack(browser.Get("/Visitors/AccessScheduleConsult.aspx"), "ASPxRadioButtonList", "", new Dictionary<string, string> { { "ASPxRadioButtonList", "4" } }));
            Assert.Contains(groupRows, r => Regex.IsMatch(r, "Turnstile .*Early shift Gate hours"));
            Assert.Contains(groupRows, r => Regex.IsMatch(r, "Turnstile .*Late shift Gate hours"));
        }

        /// <summary>A time zone's days: with a daily access schedule stored, the time zone page offers it by name; Monday's pick is read back.</summary>
        [Fact]
        public void TimeZoneScheduleDetails_OffersTheAccessSchedules_AndKeepsADaysPick()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/AccessControl/AccessSchedulesList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // The access schedule is inserted through the grid with start and stop given as date
            // and time text.
            browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", "Lunch slot"), ("Code", "LS"), ("Active", "on"), ("Start", "2026-01-01 12:00"), ("Stop", "2026-01-01 14:00")));
            page = browser.Get("/AccessControl/TimeZoneScheduleDetails.aspx");
            Assert.Contains("Successfully added", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                { { "ASPxTextBoxName", "Lunch zone" }, { "ASPxCheckBoxActive", "on" }, { "listBoxMonday", Option(page, "listBoxMonday", "Lunch slot") } })));
            // The new time zone's id is read as the value of its option in the access zone page's
            // schedule combo box.
            var id = Option(browser.Get("/AccessControl/AccessZoneDetails.aspx"), "ASPxComboBoxSchedule", "Lunch zone");
            // The details page opened by that id must show the Monday pick as selected.
            Assert.Equal(new[] { "Lunch slot" }, Picked(browser.Get("/AccessControl/TimeZoneScheduleDetails.aspx?id=" + id), "listBoxMonday"));
        }

        /// <summary>Each time zone stored gets a number of its own (the terminals' grants name it by that number); the list shows them.</summary>
        [Fact]
        public void TimeZones_StoredOnTheirPage_GetNumbersOfTheirOwn()
        {
            var browser = _site.SignIn("admin", "admin");
            foreach (var name in new[] { "Zone day", "Zone night" })
                Assert.Contains("Successfully added", Alerts(browser.Submit(browser.Get("/AccessControl/TimeZoneScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name } })));
            var rows = Rows(browser.Get("/AccessControl/TimeZoneScheduleList.aspx"));
            // The number is the digits that follow the zone's name in the first row that names it;
            // an empty capture would make both numbers equal and fail the test.
            var numbers = new[] { "Zone day", "Zone night" }.Select(n => Regex.Match(rows.First(r => r.Contains(n)), n + " (\\d+)").Groups[1].Value).ToList();
            Assert.NotEqual(numbers[0], numbers[1]);
        }

        /// <summary>Sending to a terminal queues a command per person for it (the push server hands them to the terminal):
        /// two employees sent, one deleted, two visitors sent; the terminal's command list shows each.</summary>
        [Fact]
        public void EmployeesAndVisitorsDeviceSync_RefuseNoDeviceOrNobody_AndQueueACommandPerPersonForTheTerminal()
        {
            AddEmployees("Sync One", "Sync Two");
            var browser = _site.SignIn("admin", "admin");
            // The visitors module is switched on so that the visitor pages below can be used.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleVisitors=true").Html.Trim());
            var device = browser.Get("/Devices/DeviceDetails.aspx");
            device = browser.PostBack(device, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(device, "ASPxComboBoxBrand", "Zk") } });
            Assert.Contains("Device successfully added", Alerts(browser.Submit(device, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxModel", Option(device, "ASPxComboBoxModel", "Grfa1") }, { "ASPxTextBoxName", "Sync Gate" }, { "ASPxTextBoxIP", "127.0.0.1" },
                { "ASPxTextBoxPort", "4370" }, { "ASPxTextBoxNumber", "52" }, { "ASPxTextBoxSerialNumber", "SN-52" }, { "ASPxCheckBoxEnable", "on" }
            })));
            foreach (var (name, number) in new[] { ("Vis Sync A", "961"), ("Vis Sync B", "962") })
                Assert.Contains("Data changed successfully.", Alerts(browser.Submit(browser.Get("/Visitors/VisitorDetails.aspx"), "ButtonSave",
                    new Dictionary<string, string> { { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { "ASPxCheckBoxEnable", "on" } })));

            // The ALL postback shows every employee row on one page before the row keys are looked
            // up.
            var sync = browser.PostBack(browser.Get("/Devices/EmployeesDeviceSync.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>());
            var gate = new Dictionary<string, string> { { "listBox", Option(sync, "listBox", "Sync Gate") } };
            var employees = new[] { SyncRowKey(sync, "Sync One"), SyncRowKey(sync, "Sync Two") };
            // Employees ticked but no device picked: refused.
            Assert.Contains("You must select a device.", Alerts(browser.Submit(sync, "Button1", new Dictionary<string, string>(), "ASPxGridView1$sel", employees)));
            // A device picked but an empty selection array, so no employee is ticked: refused.
            Assert.Contains("You must select at least one employee.", Alerts(browser.Submit(sync, "Button1", gate, "ASPxGridView1$sel", new string[0])));
            Assert.Contains("Process finished", Alerts(browser.Submit(sync, "Button1", gate, "ASPxGridView1$sel", employees)));
            // Each employee's number is read from the adjacent number and name cells of the sync
            // grid, for matching the queued commands later.
            var numbers = new[] { "Sync One", "Sync Two" }.Select(n => Regex.Match(sync.Html, "<td>(\\d+)</td><td>" + n + "</td>").Groups[1].Value).ToList();
            // A copy of the device field plus the delete box, sent for the second employee only,
            // so one delete command is queued.
            var deleted = new Dictionary<string, string>(gate) { { "ASPxCheckBoxDelete", "on" } };
            Assert.Contains("Process finished", Alerts(browser.Submit(sync, "Button1", deleted, "ASPxGridView1$sel", new[] { employees[1] })));

            var visitors = browser.PostBack(browser.Get("/Visitors/VisitorsDeviceSync.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>());
            Assert.Contains("You must select a device.", Alerts(browser.Submit(visitors, "Button1", new Dictionary<string, string>(), "ASPxGridView1$sel", new[] { SyncRowKey(visitors, "Vis Sync A") })));
            Assert.Contains("Information saved database", Alerts(browser.Submit(visitors, "Button1", new Dictionary<string, string> { { "listBox", Option(visitors, "listBox", "Sync Gate") } },
                "ASPxGridView1$sel", new[] { SyncRowKey(visitors, "Vis Sync A"), SyncRowKey(visitors, "Vis Sync B") })));

            var comms = browser.Get("/Devices/EmployeesDeviceComms.aspx");
            // Only rows that name the terminal count as its commands.
            var commands = Rows(browser.Submit(comms, "ButtonImport", new Dictionary<string, string> { { "listBox", Option(comms, "listBox", "Sync Gate") } })).Where(r => r.Contains("Sync Gate")).ToList();
            foreach (var number in numbers.Concat(new[] { "961", "962" }))
                Assert.Contains(commands, r => r.Contains("Send user Enviar utilizador número " + number + " para o terminal"));
            Assert.Contains(commands, r => r.Contains("Eliminar utilizador número " + numbers[1] + " do terminal"));
            // Four sends plus one delete give five rows for the terminal.
            Assert.Equal(5, commands.Count);
        }

        /// <summary>The key (selection check box value) of the grid row with a cell showing <paramref name="text"/>.</summary>
        private static string SyncRowKey(Page page, string text)
        {
            // The tempered pattern (any character that does not start a closing tr tag) keeps the
            // match inside one row, so a key cannot be paired with a name from a later row.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$ASPxGridView1\\$sel\" value=\"([^\"]*)\" />(?:(?!</tr>).)*?<td>" + Regex.Escape(text) + "</td>", RegexOptions.Singleline).Groups[1].Value;
        }

        /// <summary>The portal's chat (Chat/ChatService's page methods, as the chat script calls them): no conversation refuses a message;
        /// a private conversation with an employee is opened once, two messages sent in it are read back in order and summed up in the list.</summary>
        [Fact]
        public void ChatService_RefusesAMessageWithoutConversation_AndKeepsTwoMessagesOfAPrivateConversation()
        {
            var browser = _site.SignIn("admin", "admin");
            var partner = browser.Get("/Tests/AddEmployees.aspx?names=Chat%20Partner").Html.Trim();
            // An empty conversation id is refused; the page method's answer comes wrapped in an
            // object under the d key.
            Assert.Equal("{\"d\":false}", browser.PostJson("/Chat/ChatService.aspx/SendMessage", "{\"conversationId\":\"\",\"messageText\":\"lost\",\"attachmentIds\":null}"));

            var opened = browser.PostJson("/Chat/ChatService.aspx/FindOrCreatePrivateConversation", "{\"employeeId\":\"" + partner + "\"}");
            // A successful open answers with the conversation's GUID, 36 characters, under d.
            var conversation = Regex.Match(opened, "\\{\"d\":\"([0-9a-f-]{36})\"\\}").Groups[1].Value;
            Assert.NotEmpty(conversation);
            foreach (var text in new[] { "Hello there", "See you at 9" })
                Assert.Equal("{\"d\":true}", browser.PostJson("/Chat/ChatService.aspx/SendMessage", "{\"conversationId\":\"" + conversation + "\",\"messageText\":\"" + text + "\",\"attachmentIds\":[]}"));

            var messages = browser.PostJson("/Chat/ChatService.aspx/GetConversationMessages", "{\"conversationId\":\"" + conversation + "\",\"offset\":0,\"pageSize\":50}");
            // Both messages must appear with the administrator as sender, and in the order they
            // were sent.
            Assert.Matches("\"SenderName\":\"Administrator\",\"Content\":\"Hello there\".*\"SenderName\":\"Administrator\",\"Content\":\"See you at 9\"", messages);
            // Asking again for the same employee gives back the identical answer, so no second
            // conversation was made.
            Assert.Equal(opened, browser.PostJson("/Chat/ChatService.aspx/FindOrCreatePrivateConversation", "{\"employeeId\":\"" + partner + "\"}"));
            // The conversation list sums each conversation up with its partner's name and the last
            // message sent.
            Assert.Contains("\"Name\":\"Chat Partner\",\"Content\":\"See you at 9\"", browser.PostJson("/Chat/ChatService.aspx/GetUserConversations", "{}"));
        }


        /// <summary>The value of the selection check box of the grid row showing <paramref name="text"/> (the row's key).</summary>
        internal static string GridRowKey(Page page, string text)
        {
            // Between the check box cell and the name cell only cells holding plain text are
            // allowed, lazily; SyncRowKey instead allows any markup up to the row's end.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$ASPxGridView1\\$sel\" value=\"([^\"]*)\" /></td>(?:<td>[^<]*</td>)*?<td>" + Regex.Escape(text) + "</td>").Groups[1].Value;
        }

        /// <summary>The grid's edit row fields by column caption (the header cell above each editor), set to the given values.</summary>
        internal static Dictionary<string, string> EditRow(Page page, params (string Column, string Value)[] values)
        {
            // Captions come from the first header row, with any link inside a caption removed;
            // headers[i] names column i.
            var headers = Regex.Matches(Regex.Match(page.Html, "<tr>\\s*<th>.*?</tr>", RegexOptions.Singleline).Value, "<th>(.*?)</th>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(m.Groups[1].Value, "<a\\b.*?</a>", "").Trim()).ToList();
            // cells[i] is the name of the first input inside column i of the editing row.
            var cells = Regex.Matches(Regex.Match(page.Html, "<tr class=\"dxgvEditingRow\">(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Match(m.Groups[1].Value, "name=\"([^\"]*)\"").Groups[1].Value).ToList();
            // Unlike the other class's EditRow, only the given columns are returned, with no other
            // fields of the row; the same column given twice makes ToDictionary throw, and an
            // unknown caption gives index -1, which throws.
            return values.ToDictionary(v => cells[headers.IndexOf(v.Column)], v => v.Value);
        }

        /// <summary>The key of the tree-list node whose row shows <paramref name="text"/> (from its Edit link).</summary>
        private static string NodeKey(Page page, string text)
        {
            // The first row of any kind whose cells show the exact text; First throws if no row
            // does.
            var row = Regex.Matches(page.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">" + text + "<")).Value;
            // The key is the GUID after EDIT| in that row's edit link; without one the result is
            // empty.
            return Regex.Match(row, "EDIT\\|([0-9a-f-]{36})").Groups[1].Value;
        }

        /// <summary>The texts of a list box's selected options.</summary>
        internal static List<string> Picked(Page page, string id)
        {
            var select = Regex.Match(page.Html, "<select name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // Only options written with selected="selected" straight after their value attribute
            // count; texts are trimmed and HTML-decoded.
            return Regex.Matches(select, "<option value=\"[^\"]*\" selected=\"selected\">\\s*([^<]*?)\\s*</option>").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
        }

        /// <summary>Each page seen is audited; the audit report over today lists the pages seen, and refuses a period that ends before it starts.</summary>
        [Fact]
        public void ReportSystemAudit_RefusesAnInvertedPeriod_AndListsThePagesSeen()
        {
            var browser = _site.SignIn("admin", "admin");
            // The two pages are visited first so that the audit has entries for the report to
            // list.
            browser.Get("/AuxiliaryTables/CostCenterList.aspx");
            browser.Get("/Configurations/HolidayList.aspx");

            var page = browser.Get("/Reports/ReportSystemAudit.aspx");
            var today = DateTime.Today;
            // The end date is one day before the start, and the report refuses the period.
            var refused = browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", today.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", today.AddDays(-1).ToString("yyyy-MM-dd") } });
            Assert.Contains("The start date may not exceed the end date.", Alerts(refused));

            var report = ReportText(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", today.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", today.ToString("yyyy-MM-dd") } }));
            // Each entry line shows the page's title, today's date, a time, the user and the
            // portal, in that order.
            Assert.Matches("Viewed page Cost centers " + today.ToString("yyyy-MM-dd") + " [0-9:]+ Administrator Portal", report);
            Assert.Matches("Viewed page Holidays " + today.ToString("yyyy-MM-dd") + " [0-9:]+ Administrator Portal", report);
        }

        /// <summary>The audit report for a user whose role may see it and whose own employee is disabled (no enabled employee): it lists no one's entries.</summary>
        [Fact]
        public void ReportSystemAudit_AUserWithNoEnabledEmployee_SeesNoEntries()
        {
            var admin = _site.SignIn("admin", "admin");
            // The helper answers with the new employee's id, used below as the user's employee
            // node.
            var employee = admin.Get("/Tests/AddEmployees.aspx?names=Rui%20Auditor").Html.Trim();
            Assert.Contains("Permissions added successfully.", Alerts(admin.Submit(admin.Get("/Users/ProfileDetails.aspx"), "ButtonAdd",
                new Dictionary<string, string> { { "TextBoxName", "Audit reader" } }, "ASPxTreeView1", new[] { "2942469e-20b3-5c54-b2fa-587804dbc55a" })));
            var page = admin.Get("/Users/UserDetails.aspx");
            Assert.Contains("User added successfully", Alerts(admin.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxRoles", Option(page, "ASPxComboBoxRoles", "Audit reader") }, { "ASPxTextBox", "areader" }, { "ASPxTextBoxP", "Pass-w0rd!X" },
                { "ASPxTextBoxRP", "Pass-w0rd!X" }, { "SelectionTree$ddNodes$TreeDeps$focus", employee }
            })));
            var list = admin.Get("/Employees/EmployeeList.aspx");
            // The tempered pattern keeps the match inside the one row that shows the employee's
            // name.
            var row = Regex.Match(list.Html, "<tr>(?:(?!</tr>).)*>Rui Auditor<(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            // The custom disable button is posted with the row's visible index, read from that
            // row's markup.
            Assert.Contains("Employee disable successfully", Alerts(admin.PostBack(list, "ASPxGridView1", "CUSTOM|processOnServerCustomButtonDisable|" + Regex.Match(row, "visibleIndex: (\\d+)").Groups[1].Value, new Dictionary<string, string>())));

            var reader = _site.SignIn("areader", "Pass-w0rd!X");
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var report = reader.Submit(reader.Get("/Reports/ReportSystemAudit.aspx"), "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", today }, { "ASPxDateEdit2", today } });
            // The user's own employee is disabled, so the report finds no data; none of the
            // administrator's entries are shown either.
            Assert.Contains("There are not data to generate the report.", Alerts(report));
            Assert.DoesNotContain("Administrator", ReportText(report));
        }

        /// <summary>The attendance reports over one week of two employees on a 09:00-18:00 (8 h) plan who worked 09:00-19:00 on its
        /// first day, the days recalculated: each report refuses no employee and gives each employee's computed line.</summary>
        [Fact]
        public void AttendanceReports_RefuseNoEmployee_AndGiveEachEmployeesComputedWeek()
        {
            var browser = _site.SignIn("admin", "admin");
            // Each employee is put on a plan through the helper in EmployeesTimeTests, which
            // returns the employee's id.
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Week One"), EmployeesTimeTests.EmployeeOnAPlan(browser, "Week Two") };
            // The week runs from the month's first day through six days later, seven days in all;
            // only the first day has punches.
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var (start, end) = (first.ToString("yyyy-MM-dd"), first.AddDays(6).ToString("yyyy-MM-dd"));
            foreach (var id in ids)
            {
                // ASPxButtonNew with the employee focused prepares the add-movement panel for that
                // employee.
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { "SelectionTree$ddNodes$TreeDeps$focus", id } });
                foreach (var (time, type) in new[] { ("09:00", "Entry work"), ("19:00", "Exit work") })
                {
                    var add = browser.Get("/Attendance/PanelAddMoviments.aspx");
                    // An entry at 09:00 and an exit at 19:00, ten hours on the first day.
                    Assert.Contains("Successfully added movement", Alerts(browser.Submit(add, "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", start }, { "ASPxTimeEdit", time }, { "ASPxComboBoxType", Option(add, "ASPxComboBoxType", type) } })));
                }
            }
            // The days are recalculated for both employees over the week before any report is
            // read.
            browser.Submit(browser.Get("/Attendance/EmployeeWorkResumeNew.aspx"), "ASPxButtonRecalcData",
                new Dictionary<string, string> { { "ASPxDateEdit1", start }, { "ASPxDateEdit2", end } }, "SelectionTree$ddNodes$TreeDeps$sel", ids);

            // The day is shown with an English weekday abbreviation, taken from the invariant
            // culture so the test does not depend on the machine's culture.
            var day = first.ToString("dd-MM-yyyy") + " " + first.ToString("ddd", System.Globalization.CultureInfo.InvariantCulture);
            // Worked numbers: 09:00 to 19:00 on an 8-hour plan gives 08:00 normal and 02:00 extra;
            // seven plan days of 8 hours give 56 hours.
            var reports = new[]
            {
                // page, its period fields, the line each employee gets ({0} his name)
                ("/Reports/EfectiveWork.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "Name: {0} (?:(?!Name:).)*?" + day + " 09:00 19:00 08:00 Normal"),
                ("/Reports/ReportTimeSheet.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "Name: {0} (?:(?!Name:).)*?" + day + " 09:00 19:00 08:00 08:00 02:00"),
                ("/Reports/ReportBalance.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "Name: {0} (?:(?!Name:).)*?" + first.ToString("dd-MM-yyyy") + " 08:00 02:00 00:00 00:00 00:00 Normal"),
                ("/Reports/ReportAccumulatedPerWeek.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "Name: {0} (?:(?!Name:).)*?\\d+ " + first.ToString("dd-MM-yyyy") + " 08:00 08:00 02:00 00:00"),
                ("/Reports/EmployeesMonthWorkResume.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", "{0} Company 7 dia\\(s\\) 56h 0min 8h 0min"),
                ("/Reports/ReportWorkingHours.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", "{0} 08:00( 00:00){{6}} 56:00 08:00 02:00"),
                ("/Employees/ReportMealAllowance.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", "{0} Company 6 1 ")
            };
            foreach (var (url, from, to, line) in reports)
            {
                var page = browser.Get(url);
                var period = new Dictionary<string, string> { { from, start }, { to, end } };
                // An empty selection is posted; the reports differ in how they refuse it, so
                // either alert is accepted.
                var none = Alerts(browser.Submit(page, "ASPxButtonReport", period, "SelectionTree$ddNodes$TreeDeps$sel", new string[0]));
                // The failure message carries the alerts joined by bars, for diagnosis.
                Assert.True(none.Contains("You must select at least one employee.") || none.Contains("There are not data to generate the report."), url + ": " + string.Join("|", none));
                var text = ReportText(browser.Submit(page, "ASPxButtonReport", period, "SelectionTree$ddNodes$TreeDeps$sel", ids));
                foreach (var name in new[] { "Week One", "Week Two" })
                    Assert.True(Regex.IsMatch(text, string.Format(line, name)), url + " has no line for " + name + ": " + text);
            }
        }

        /// <summary>A 2:30 training given to two employees (EmployeesDataAssignment's training panel): the year's training report
        /// totals it per employee; with nobody ticked there is nothing to report.</summary>
        [Fact]
        public void ReportTraining_RefusesNobody_AndTotalsTheTrainingOfEachEmployee()
        {
            var browser = _site.SignIn("admin", "admin");
            // The helper in EmployeesTimeTests returns the new employees' ids.
            var ids = EmployeesTimeTests.AddEmployees(browser, "Train Ana", "Train Rui");
            var assign = browser.Get("/Employees/EmployeesDataAssignment.aspx");
            // Pages forward one postback at a time, each from the previous result, until both ids'
            // check boxes are on the current page, at most 19 postbacks.
            for (var p = 1; !ids.All(id => assign.Html.Contains("ASPxGridView1$sel\" value=\"" + id)) && p < 20; p++)
                assign = browser.PostBack(assign, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>());
            // The apply response must contain the script call that opens the training panel before
            // the panel page is used.
            Assert.Contains("showPanelTraining();", browser.Submit(assign, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", "10" } }, "ASPxGridView1$sel", ids).Html);
            var panel = browser.Get("/Employees/PanelTraining.aspx");
            // An empty training name is refused.
            Assert.Contains("Add name", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } })));
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Contains("Training saved successfully.", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "First aid" }, { "ASPxTextBoxNumberOfHours", "2:30" }, { "ASPxDateEditTrainingDate", today }
            })));

            var page = browser.Get("/Employees/ReportTraining.aspx");
            var year = new Dictionary<string, string> { { "ASPxDateEdit1", today } };
            // Nobody ticked: the report has no data.
            Assert.Contains("There are not data to generate the report.", Alerts(browser.Submit(page, "ASPxButtonReport", year, "SelectionTree$ddNodes$TreeDeps$sel", new string[0])));
            var text = ReportText(browser.Submit(page, "ASPxButtonReport", year, "SelectionTree$ddNodes$TreeDeps$sel", ids));
            // Both employees show two and a half hours, in the order Ana then Rui.
            Assert.Matches("\\d+ Train Ana (Company )?02:30 \\d+ Train Rui (Company )?02:30", text);
        }

        /// <summary>Two employees born in December (EmployeeDetails, then activated on the list): the birthdays report of a December
        /// date lists both in day order; a month without birthdays has nothing to report.</summary>
        [Fact]
        public void ReportBirthdays_ListsTheMonthsBirthdaysInDayOrder_AndRefusesAMonthWithout()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50").Html.Trim());
            // The employee with the later birthday is saved first with the higher number, so the
            // report's day order can differ from the order of saving.
            foreach (var (number, name, born) in new[] { ("8102", "Bday Rui", "1985-12-20"), ("8101", "Bday Ana", "1990-12-05") })
            {
                var saved = browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx"), "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { "SelectionTree$ddNodes$TreeDeps$focus", "623e6c22-5f51-469d-851e-818b95d5bf33" }, { "ASPxDateEditDateBirth", born }
                });
                Assert.Contains("Successfully updated employee", Alerts(saved));
                // A saved employee has to be activated: the list filtered to disabled employees is
                // searched for the name.
                var inactive = browser.Submit(browser.Get("/Employees/EmployeeList.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxCheckBoxDisable", "on" } });
                var row = Regex.Match(inactive.Html, "<tr[^>]*>(?:(?!</tr>).)*" + name + ".*?</tr>", RegexOptions.Singleline).Value;
                // The custom enable button's argument, with its row index, is taken from that row.
                var enable = Regex.Match(row, "CUSTOM\\|processOnServerCustomButtonEnable\\|\\d+").Value;
                Assert.Contains("Employee successfully activated", Alerts(browser.PostBack(inactive, "ASPxGridView1", enable, new Dictionary<string, string>())));
            }

            browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Employees/ReportBirthdays.aspx");
            // A date in a month with no birthdays gives the no-data alert.
            Assert.Contains("There are not data to generate the report.", Alerts(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", "2026-02-10" } })));
            var text = ReportText(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", "2026-12-10" } }));
            // The employee born earlier in the month is listed first although saved second.
            Assert.Matches("8101 Bday Ana (Company )?05-12-1990 8102 Bday Rui (Company )?20-12-1985", text);
        }

        /// <summary>Two pensioners (EmployeeDetails, activated) have no proof of life: the period's report has nothing. Their proof of life
        /// registered today with the next one due (EmployeesDataAssignment's panel): the report, the per-status report (regular, none
        /// suspended) and the statistics show them.</summary>
        [Fact]
        public void ProofOfLifeReports_RefuseAPeriodWithout_AndShowTheTwoPensionersProofs()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50").Html.Trim());
            foreach (var (number, name) in new[] { ("8211", "Pens Eva"), ("8212", "Pens Ivo") })
            {
                Assert.Contains("Successfully updated employee", Alerts(browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx"), "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { "SelectionTree$ddNodes$TreeDeps$focus", "623e6c22-5f51-469d-851e-818b95d5bf33" }, { "ASPxCheckBoxisPensioner", "on" }
                })));
                var inactive = browser.Submit(browser.Get("/Employees/EmployeeList.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxCheckBoxDisable", "on" } });
                var row = Regex.Match(inactive.Html, "<tr[^>]*>(?:(?!</tr>).)*" + name + ".*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("Employee successfully activated", Alerts(browser.PostBack(inactive, "ASPxGridView1", Regex.Match(row, "CUSTOM\\|processOnServerCustomButtonEnable\\|\\d+").Value, new Dictionary<string, string>())));
            }
            browser = _site.SignIn("admin", "admin");
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var period = new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } };
            // Before any proof of life is registered, the period has no data.
            Assert.Contains("There are not data to generate the report.", Alerts(browser.Submit(browser.Get("/Employees/ProofOfLifeReport.aspx"), "ASPxButtonReport", period)));

            // The pensioners' ids are read as their node values in the training report's selection
            // tree.
            var ids = new[] { "Pens Eva", "Pens Ivo" }.Select(n => TreeNode(browser.Get("/Employees/ReportTraining.aspx"), "SelectionTree", n)).ToArray();
            var assign = browser.PostBack(browser.Get("/Employees/EmployeesDataAssignment.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>());
            // The apply response must contain the script call that opens the proof-of-life panel.
            Assert.Contains("showPanelProofOfLife();", browser.Submit(assign, "ButtonApply", new Dictionary<string, string> { { "ASPxComboBoxAction", "17" } }, "ASPxGridView1$sel", ids).Html);
            // Only the next due date is posted; the proof itself is recorded for today.
            Assert.Contains("Successfully saved", Alerts(browser.Submit(browser.Get("/Employees/PanelProofOfLife.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEditDateNextProofOfLife", "2027-06-01" } })));

            // Reports show the proof date as day-month-year.
            var done = DateTime.Today.ToString("dd-MM-yyyy");
            Assert.Matches("8211 Pens Eva (Company )?" + done + " 01-06-2027 8212 Pens Ivo (Company )?" + done + " 01-06-2027", ReportText(browser.Submit(browser.Get("/Employees/ProofOfLifeReport.aspx"), "ASPxButtonReport", period)));
            var byStatus = browser.Get("/Employees/ProofOfLifeReportEmployees.aspx");
            // The per-status report ends each line with an extra value after the due date.
            Assert.Matches("8211 Pens Eva (Company )?" + done + " 01-06-2027 1 8212 Pens Ivo (Company )?" + done + " 01-06-2027 1",
                ReportText(browser.Submit(byStatus, "ASPxButtonReport", new Dictionary<string, string>(period) { { "ASPxRadioButtonList", "1" } })));
            // The other status choice gives no data.
            Assert.Contains("There are not data to generate the report.", Alerts(browser.Submit(byStatus, "ASPxButtonReport", new Dictionary<string, string>(period) { { "ASPxRadioButtonList", "0" } })));
            // The statistics line for the department shows a total of two, split as the labels
            // read.
            Assert.Matches("Department Total Suspensas Regulares (Company )?2 0 2", ReportText(browser.Submit(browser.Get("/Employees/ProofOfLifeReportStatistics.aspx"), "ASPxButtonReport", period)));
        }

        /// <summary>Configuration's e-mail tab: the SMTP settings saved (the SMTP stand-in), a test without an address refused, the test
        /// e-mail sent with the saved settings reaches the server.</summary>
        [Fact]
        public void ConfigurationEmailTab_RefusesATestWithoutAddress_AndSendsTheTestThroughTheSavedServer()
        {
            // The SMTP endpoint comes from the environment as host:port, with a local default;
            // Split gives the host in [0] and the port in [1].
            var smtp = (Environment.GetEnvironmentVariable("SMTP_STANDIN") ?? "127.0.0.1:2525").Split(':');
            // The folder where the receiving server writes its .eml files, from the environment or
            // under the temp path.
            var folder = Environment.GetEnvironmentVariable("SMTP_MAILDIR") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "smtp-standin");
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Data saved successfully", Alerts(browser.Submit(browser.Get("/Configurations/Configuration.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxCompanyName", "Oficina Sul Lda" }, { "ASPxComboBoxRoundMinutes", "15" }, { "ASPxSpinEditMinTimeForExtraHours", "15" },
                { "ASPxTextBoxSendServerEmails", smtp[0] }, { "ASPxSpinEditPortSend", smtp[1] }, { "ASPxTextBoxEmailSend", "portal@example.test" }, { "ASPxTextBoxNameSend", "Portal" }
            })));

            var page = browser.Get("/Configurations/Configuration.aspx");
            // A test send without an address is refused.
            Assert.Contains("You must complete all the data.", Alerts(browser.Submit(page, "ASPxButtonTestSendEmail", new Dictionary<string, string> { { "ASPxTextBoxEmailTest", "" } })));
            // A fresh eight-character suffix from a new GUID makes the address unique to this run,
            // so only this mail can match below.
            var address = "smtp-test-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.test";
            Assert.Contains("Email successfully sent", Alerts(browser.Submit(page, "ASPxButtonTestSendEmail", new Dictionary<string, string> { { "ASPxTextBoxEmailTest", address } })));
            // Single throws unless exactly one stored mail is addressed to that address.
            var mail = System.IO.Directory.GetFiles(folder, "*.eml").Select(System.IO.File.ReadAllText).Single(m => m.Contains("To: \"" + address + "\""));
            Assert.Contains("From: \"Portal\" <portal@example.test>", mail);
            Assert.Contains("Subject: Sending test", mail);
        }

        /// <summary>Configuration's hour bank tab: the minutes a reason's absence takes from the hour bank, a row per reason (grid insert);
        /// a row without a reason refused; two rows saved and listed on a new session with their reasons' names.</summary>
        [Fact]
        public void ConfigurationHourBankReasons_RefuseARowWithoutReason_AndSaveTwoReasonsMinutes()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the first run's administrator has no absence reasons
            foreach (var name in new[] { "Dentist", "Court" })
                Assert.Contains("Reason created successfully", Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxabbreviation", name.Substring(0, 1) } })));

            browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/Configurations/Configuration.aspx"), "ASPxGridViewReasons", "NEW", new Dictionary<string, string>());
            // The row is posted with an empty reason; EditRowOf limits the search to this grid
            // because the page holds others.
            var refused = browser.PostBack(page, "ASPxGridViewReasons", "UPDATE", EditRowOf(page, "ASPxGridViewReasons", ("IdReasons", ""), ("NumberMinutes", "30")));
            Assert.Contains("dxgvEditingRow", refused.Html);
            page = browser.PostBack(refused, "ASPxGridViewReasons", "CANCEL", new Dictionary<string, string>());
            foreach (var (reason, minutes) in new[] { ("Dentist", "30"), ("Court", "90") })
            {
                page = browser.PostBack(page, "ASPxGridViewReasons", "NEW", new Dictionary<string, string>());
                // The reason's id is the value of its option in the edit row of this grid.
                var reasonId = Regex.Match(GridHtml(page, "ASPxGridViewReasons"), "<option value=\"([^\"]*)\">\\s*" + reason + "\\s*</option>").Groups[1].Value;
                page = browser.PostBack(page, "ASPxGridViewReasons", "UPDATE", EditRowOf(page, "ASPxGridViewReasons", ("IdReasons", reasonId), ("NumberMinutes", minutes)));
                Assert.DoesNotContain("dxgvEditingRow", page.Html);
            }
            var rows = Regex.Matches(GridHtml(_site.SignIn("admin", "admin").Get("/Configurations/Configuration.aspx"), "ASPxGridViewReasons"), "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(Regex.Replace(m.Value, "<[^>]+>", " "), "\\s+", " ")).ToList();
            // Tags become spaces and whitespace collapses, so a row's text ends with the reason's
            // name and minutes followed by a space.
            Assert.Contains(rows, r => r.EndsWith(" Dentist 30 "));
            Assert.Contains(rows, r => r.EndsWith(" Court 90 "));
        }

        /// <summary>The html of one grid of the page, up to its table's end.</summary>
        private static string GridHtml(Page page, string grid)
        {
            // The grid is found by its rendered id with the master page's prefix; a missing id
            // gives -1, and the calls that follow then throw.
            var start = page.Html.IndexOf("id=\"ctl00_MainContent_" + grid + "\"", StringComparison.Ordinal);
            // The slice runs from the id to the first closing table tag after it.
            return page.Html.Substring(start, page.Html.IndexOf("</table>", start, StringComparison.Ordinal) - start);
        }

        /// <summary>As <see cref="EditRow"/>, in one grid of a page that has several.</summary>
        private static Dictionary<string, string> EditRowOf(Page page, string grid, params (string Column, string Value)[] values)
        {
            // A page holding only that grid's HTML, with the same URL, so EditRow sees this grid's
            // header and editing rows.
            return EditRow(new Page { Html = GridHtml(page, grid), Url = page.Url }, values);
        }

        /// <summary>Behind the telework module: two employees' telework punches (as the mobile app stores them) are listed for the
        /// ticked employees, newest first; nobody ticked is refused.</summary>
        [Fact]
        public void ListMovementsTelework_RefusesNobody_AndListsTheTickedEmployeesTeleworkPunches()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Home Ana", "Home Rui");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            foreach (var id in ids)
                foreach (var (time, type) in new[] { ("09:00", "entry"), ("17:00", "exit") })
                    Assert.Equal("ok", browser.Get("/Tests/AppMovements.aspx?employee=" + id + "&date=" + first.ToString("yyyy-MM-dd") + "T" + time + "&type=" + type + "&telework=true").Html.Trim());

            // The punches already exist, but the page still refuses until the telework module is
            // licensed.
            Assert.Contains("Module not purchased", Alerts(browser.Get("/Telework/ListMovementsTelework.aspx")));
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleTelework=true").Html.Trim());
            var page = browser.Get("/Telework/ListMovementsTelework.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.ToString("yyyy-MM-dd") } };
            // Consulting with nobody ticked is refused.
            Assert.Contains("You must select the employee you want to look.", Alerts(browser.Submit(page, "ASPxButtonConsult", period)));
            // Only rows that show a Home name and the word work are kept, leaving the punch rows.
            var rows = Rows(browser.Submit(page, "ASPxButtonConsult", period, "SelectionTree$ddNodes$TreeDeps$sel", ids)).Where(r => r.Contains(" Home ") && r.Contains(" work ")).ToList();
            var day = first.ToString("dd/MM/yyyy");
            Assert.Equal(4, rows.Count);
            // Newest first: the top row is a 17:00 exit of either employee, and the pattern
            // anchors the whole row.
            Assert.Matches("^ \\d+ Home (Ana|Rui) (Company )?" + day + " 17:00:00 Exit work 0 $", rows[0]);
            Assert.Contains(rows, r => Regex.IsMatch(r, "Home Ana (Company )?" + day + " 09:00:00 Entry work 0"));
            Assert.Contains(rows, r => Regex.IsMatch(r, "Home Rui (Company )?" + day + " 09:00:00 Entry work 0"));
        }

        /// <summary>The device and access reports over the punches two employees made on a new terminal (08:55 and 17:05 time punches,
        /// a 12:00 access punch, stored as the terminals' imports store them): each refuses a query without its device or employees and
        /// gives both employees' lines.</summary>
        [Fact]
        public void DeviceAndAccessReports_RefuseNoDeviceOrNobody_AndGiveEachEmployeesPunchesOnTheTerminal()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Term Ana", "Term Rui");
            var device = browser.Get("/Devices/DeviceDetails.aspx");
            device = browser.PostBack(device, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(device, "ASPxComboBoxBrand", "Zk") } });
            Assert.Contains("Device successfully added", Alerts(browser.Submit(device, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxModel", Option(device, "ASPxComboBoxModel", "Grfa1") }, { "ASPxTextBoxName", "Hall Clock" }, { "ASPxTextBoxIP", "127.0.0.1" },
                { "ASPxTextBoxPort", "4370" }, { "ASPxTextBoxNumber", "61" }, { "ASPxTextBoxSerialNumber", "SN-61" }, { "ASPxCheckBoxEnable", "on" }
            })));
            browser = _site.SignIn("admin", "admin");
            // The terminal's option value in a report's list box is passed to the movements helper
            // as its device.
            var clock = Option(browser.Get("/Devices/ReportAccumulatedPerDevice.aspx"), "listBox", "Hall Clock");
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            foreach (var id in ids)
                foreach (var (time, type, access) in new[] { ("08:55", "entry", false), ("17:05", "exit", false), ("12:00", "entry", true) })
                    Assert.Equal("ok", browser.Get("/Tests/TerminalMovements.aspx?employee=" + id + "&device=" + clock + "&date=" + first.ToString("yyyy-MM-dd") + "T" + time + "&type=" + type + "&access=" + (access ? "true" : "false")).Html.Trim());

            // The reports show the date in three formats, so all three are built once.
            var (iso, dmy, slash) = (first.ToString("yyyy-MM-dd"), first.ToString("dd-MM-yyyy"), first.ToString("dd/MM/yyyy"));
            var reports = new[]
            {
                // page, its period fields, whether it takes the terminal and the employees, the line each employee gets ({0} his name)
                ("/Devices/ReportAccumulatedPerDevice.aspx", "ASPxDateEdit1", "ASPxDateEdit2", true, false, iso + " \\w+ \\d+ {0} 08:55 00:00 .*" + iso + " \\w+ \\d+ {0} 17:05 00:00"),
                ("/Devices/ReportEmployeesByDevice.aspx", "ASPxDateEdit1", "ASPxDateEdit2", true, true, "Name: {0} (?:(?!Name:).)*?" + iso + " \\w+ 08:55 12:00 17:05 03:05"),
                ("/Devices/ReportAccessMoviments.aspx", "ASPxDateEdit1", "ASPxDateEdit2", false, true, "{0} (Company )?" + dmy + " 12:00:00 Entry work Hall Clock"),
                ("/Reports/ReportAccessMovements.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", false, true, "{0} (Company )?" + dmy + " 12:00:00 Hall Clock Entry exit"),
                ("/Reports/ReportAccessDeviceMovements.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", true, false, "{0} (Company )?Entry work " + dmy + " 12:00:00 Hall Clock Entry exit"),
                ("/Reports/ReportAccessEmployeeMovements.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", false, true, "{0} (Company )?Entry work " + slash + " 12:00:00 Hall Clock Entry exit")
            };
            foreach (var (url, from, to, takesDevice, takesEmployees, line) in reports)
            {
                var page = browser.Get(url);
                var period = new Dictionary<string, string> { { from, iso }, { to, iso } };
                // A first query with only the period is refused by each report with one of the
                // three alerts.
                var none = Alerts(browser.Submit(page, "ASPxButtonReport", period));
                Assert.True(none.Contains("You must select a device.") || none.Contains("You must select at least one employee.") || none.Contains("There are not data to generate the report."), url + ": " + string.Join("|", none));
                // The device field is added only for reports that take a terminal.
                if (takesDevice)
                    period["listBox"] = clock;
                // Reports that take employees also get the selection tree's field with both ids.
                var text = ReportText(takesEmployees ? browser.Submit(page, "ASPxButtonReport", period, "SelectionTree$ddNodes$TreeDeps$sel", ids) : browser.Submit(page, "ASPxButtonReport", period));
                foreach (var name in new[] { "Term Ana", "Term Rui" })
                    Assert.True(Regex.IsMatch(text, string.Format(line, name)), url + " has no line for " + name + ": " + text);
            }
        }

        /// <summary>Two active zones (ZoneDetails) and two employees' app punches made inside them: the per-zone report refuses no zone,
        /// gives each employee's punches in his zone, and only the chosen zone's punches when one is chosen.</summary>
        [Fact]
        public void ReportAccumulatedPerZone_RefusesNoZone_AndGivesThePunchesMadeInTheChosenZones()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Zone Ana", "Zone Rui");
            foreach (var zone in new[] { "Dock A", "Dock B" })
                Assert.Contains("Zones added successfully.", Alerts(browser.Submit(browser.Get("/Zones/ZoneDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", zone }, { "ASPxCheckBoxActive", "on" } })));
            var page = browser.Get("/Reports/ReportAccumulatedPerZone.aspx");
            var zones = new[] { Option(page, "listBox", "Dock A"), Option(page, "listBox", "Dock B") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // Employee i punches in zone i, so each zone holds one employee's punches.
            for (var i = 0; i < 2; i++)
                foreach (var (time, type) in new[] { ("08:00", "entry"), ("16:00", "exit") })
                    Assert.Equal("ok", browser.Get("/Tests/AppMovements.aspx?employee=" + ids[i] + "&date=" + first.ToString("yyyy-MM-dd") + "T" + time + "&type=" + type + "&zone=" + zones[i]).Html.Trim());

            var period = new Dictionary<string, string> { { "ASPxDateEdit1", first.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.ToString("yyyy-MM-dd") } };
            // With no zone picked the report refuses with the device alert.
            Assert.Contains("You must select a device.", Alerts(browser.Submit(page, "ASPxButtonReport", period)));
            var day = first.ToString("yyyy-MM-dd");
            var both = ReportText(browser.Submit(page, "ASPxButtonReport", period, "listBox", zones));
            Assert.Matches("Name: Zone Ana Department: (Company )?Date Zone Type " + day + " 08:00:00 Dock A Entry work " + day + " 16:00:00 Dock A Exit work", both);
            Assert.Matches("Name: Zone Rui Department: (Company )?Date Zone Type " + day + " 08:00:00 Dock B Entry work " + day + " 16:00:00 Dock B Exit work", both);
            // With only the first zone picked, only the first employee's punches are listed.
            var one = ReportText(browser.Submit(page, "ASPxButtonReport", period, "listBox", new[] { zones[0] }));
            Assert.Contains("Zone Ana", one);
            Assert.DoesNotContain("Zone Rui", one);
        }

        /// <summary>A notice published to two employees: its reading report refuses no notice and lists it for each (unread yet).</summary>
        [Fact]
        public void ReportWarningsDocumentsEmployees_RefusesNoNotice_AndListsTheNoticeForEachEmployee()
        {
            AddEmployees("Warn Eva", "Warn Ivo");
            var browser = _site.SignIn("admin", "admin");
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var page = browser.Get("/Warnings/WarningDetails.aspx");
            var employees = new[] { TreeNode(page, "SelectionTree", "Warn Eva"), TreeNode(page, "SelectionTree", "Warn Ivo") };
            // The alert names the publish date, which is today.
            Assert.Contains("Notice will come into force on the day " + today + "!", Alerts(browser.Submit(page, "ButtonAddNewWarning", new Dictionary<string, string>
            {
                { "ASPxTextBoxTitle", "Fire rules" }, { "ASPxMemo1", "Read the fire rules" }, { "ASPxDateEditDatePublish", today }
            }, "SelectionTree$ddNodes$TreeDeps$sel", employees)));

            var report = browser.Get("/News/ReportWarningsDocumentsEmployees.aspx");
            var period = new Dictionary<string, string> { { "ASPxDateEdit1", today }, { "ASPxDateEdit2", today } };
            // The employees are ticked but no notice is chosen, and the report refuses.
            Assert.Contains("Escolha um aviso!", Alerts(browser.Submit(report, "ASPxButtonReport", period, "SelectionTree$ddNodes$TreeDeps$sel", employees)));
            period["listBox"] = Option(report, "listBox", "Read the fire rules");
            var rows = Rows(browser.Submit(report, "ASPxButtonReport", period, "SelectionTree$ddNodes$TreeDeps$sel", employees));
            Assert.Contains(rows, r => Regex.IsMatch(r, "\\d+ Warn Eva (Company )?Fire rules"));
            Assert.Contains(rows, r => Regex.IsMatch(r, "\\d+ Warn Ivo (Company )?Fire rules"));

            // Eva, who sees her own data only (no tree), gets her own row and not Ivo's.
            var eva = RolesAutomaticInOutRound6Tests.SignInOwnDataUser(_site, browser, employees[0], "wreva", "d2dd8554-9b82-59f9-91a4-a3b946b1bdf3"); // the report's function
            var own = eva.Get("/News/ReportWarningsDocumentsEmployees.aspx");
            // This user's page has no tree, so no selection field is posted.
            rows = Rows(eva.Submit(own, "ASPxButtonReport", new Dictionary<string, string> { { "ASPxDateEdit1", today }, { "ASPxDateEdit2", today }, { "listBox", Option(own, "listBox", "Read the fire rules") } }));
            Assert.Contains(rows, r => Regex.IsMatch(r, "\\d+ Warn Eva (Company )?Fire rules"));
            Assert.DoesNotContain(rows, r => r.Contains("Warn Ivo"));
        }

        /// <summary>The text of the document viewer's report, tags dropped, spaces collapsed.</summary>
        internal static string ReportText(Page page)
        {
            // The viewer's HTML from its div to the page's end: tags become spaces, entities are
            // decoded, whitespace collapses to single spaces.
            return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(Regex.Match(page.Html, "<div class=\"xr-report\".*", RegexOptions.Singleline).Value, "<[^>]+>", " ")), "\\s+", " ");
        }

        /// <summary>The page's table rows as text, tags dropped, spaces collapsed.</summary>
        internal static List<string> Rows(Page page)
        {
            // Only rows written as a bare tr tag are taken, each turned to text the same way as
            // ReportText.
            return Regex.Matches(page.Html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(m.Value, "<[^>]+>", " ")), "\\s+", " ")).ToList();
        }

        private void AddEmployees(params string[] names)
        {
            // The names are joined with commas into one escaped query value.
            var added = _site.SignIn("admin", "admin").Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
        }

        /// <summary>The messages the page shows with ShowAlertBox (its Swal.fire toasts).</summary>
        internal static List<string> Alerts(Page page)
        {
            // Escaped characters inside the quoted title are kept; only escaped single quotes are
            // turned back into plain quotes.
            return Regex.Matches(page.Html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\\'", "'")).ToList();
        }

        internal static string Option(Page page, string id, string text)
        {
            // The name attribute may follow other attributes in the select tag; the first option
            // whose decoded, trimmed text equals the given text wins, and First throws when none
            // does.
            var select = Regex.Match(page.Html, "<select [^>]*?name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Matches(select, "<option value=\"([^\"]*)\"[^>]*>\\s*([^<]*?)\\s*</option>").Cast<Match>()
                .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value;
        }

        /// <summary>The value of a SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string tree, string text)
        {
            // The value must follow the name attribute directly, and the node text must come right
            // after the input; no match gives an empty string.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(tree) + "\\$ddNodes\\$TreeDeps\\$(?:focus|sel)\" value=\"([^\"]*)\"[^>]*/>" + Regex.Escape(text) + "<").Groups[1].Value;
        }
    }
}
