/*
 * Drives the portal's settings, users, devices, alerts, news, visitors, notices, zones, services,
 * reports and auxiliary-table pages over HTTP with a scripted browser, the same way for each page.
 * A test submits an empty required field and expects the page's refusal message, saves two
 * records, then finds their names in the matching list page. Helper methods turn page HTML into
 * what a real browser would post: option values picked by their visible text, tree node values
 * picked by label, grid editor names picked by column caption, and the alert titles the page would
 * show. Employees a test needs are created first through a test-only page. Every test uses names
 * of its own because the site and its data are shared across the class.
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
    /// The portal's settings, devices, communication, visitors and report pages over HTTP through stubs/PortalHost,
    /// signed in as the administrator behind the licence (the tests' helper pages).
    /// </summary>
    public class SettingsDevicesReportsTests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// One site instance for the whole class, given by xUnit's class fixture, so rows one test
        /// adds stay in place for the tests that run after it; assertions only look for each test's
        /// own names.
        /// </summary>
        private readonly PortalSite _site;

        /// <summary>
        /// xUnit builds the shared fixture before the first test and hands the same instance to
        /// every test's constructor.
        /// </summary>
        public SettingsDevicesReportsTests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>
        /// The save button must refuse an empty name; the code saved with each department is the
        /// first two letters of its name ("Sales Dept" gives "Sa").
        /// </summary>
        [Fact]
        public void DepartmentDetails_RefusesAnEmptyName_SavesTwo_AndTheTreeListsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Configurations/DepartmentDetails.aspx");
            Assert.Equal("/Configurations/DepartmentDetails.aspx", page.Url.AbsolutePath);

            // Posting only the emptied name box is enough to trigger the required-field check; the
            // refusal is read from the alert titles in the returned HTML.
            var refused = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var name in new[] { "Sales Dept", "Stock Dept" })
            {
                // Each save starts from a freshly loaded page so the second department is a new
                // record rather than an edit of the first one.
                var saved = browser.Submit(browser.Get("/Configurations/DepartmentDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxCode", name.Substring(0, 2) } });
                Assert.Contains("Data saved successfully", Alerts(saved));
            }
            var list = browser.Get("/Configurations/DepartmentList.aspx");
            Assert.Contains("Sales Dept", list.Html);
            Assert.Contains("Stock Dept", list.Html);
        }

        [Fact]
        public void ReasonDetails_RefusesAnEmptyName_SavesTwo_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // On this page the save button is called Button2.
            var refused = browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var name in new[] { "Medical leave", "Training day" })
            {
                // The abbreviation is the first letter of the reason's name, so "Medical leave"
                // gives "M".
                var saved = browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxabbreviation", name.Substring(0, 1) } });
                Assert.Contains("Reason created successfully", Alerts(saved));
            }
            var list = browser.Get("/Configurations/ReasonList.aspx");
            Assert.Contains("Medical leave", list.Html);
            Assert.Contains("Training day", list.Html);
        }

        [Fact]
        public void UserDetails_RefusesAnEmptyUsername_GivesTwoEmployeesAUser_WhoCanThenSignIn()
        {
            // The employees have to exist before the page loads, because their nodes are read from
            // the selection tree in that page's HTML.
            AddEmployees("Ines Prata", "Joao Pardal");
            var browser = _site.SignIn("admin", "admin");

            var page = browser.Get("/Users/UserDetails.aspx");
            // The role is picked by its visible text and posted as its option value, so the
            // refusal comes only from the empty username and not from a missing role.
            var refused = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxRoles", Option(page, "ASPxComboBoxRoles", "Employee") }, { "ASPxTextBox", "" } });
            Assert.Contains("The username field is required.", Alerts(refused));

            foreach (var (employee, login) in new[] { ("Ines Prata", "iprata"), ("Joao Pardal", "jpardal") })
            {
                page = browser.Get("/Users/UserDetails.aspx");
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxComboBoxRoles", Option(page, "ASPxComboBoxRoles", "Employee") }, { "ASPxTextBox", login },
                    { "ASPxTextBoxP", "Pass-w0rd!X" }, { "ASPxTextBoxRP", "Pass-w0rd!X" },
                    { "SelectionTree$ddNodes$TreeDeps$focus", TreeNode(page, "SelectionTree", employee) }
                });
                Assert.Contains("User added successfully", Alerts(saved));
            }
            var list = browser.Get("/Users/UserList.aspx");
            Assert.Contains("iprata", list.Html);
            Assert.Contains("jpardal", list.Html);
            // A fresh sign-in with the new login and the password set above must end on a 200
            // response, which shows the account was really stored with that password.
            Assert.Equal(HttpStatusCode.OK, _site.SignIn("jpardal", "Pass-w0rd!X").Last.Status);
        }

        [Fact]
        public void ProfileDetails_RefusesAnEmptyName_SavesTwo_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get("/Users/ProfileDetails.aspx"), "ButtonAdd", new Dictionary<string, string> { { "TextBoxName", "" } });
            // This page lists missing fields after a "Required fields:" heading with an HTML line
            // break, so the expected text includes the markup.
            Assert.Contains("Required fields:</br> - Name", Alerts(refused));

            foreach (var name in new[] { "Shift leader", "Night guard" })
            {
                var saved = browser.Submit(browser.Get("/Users/ProfileDetails.aspx"), "ButtonAdd", new Dictionary<string, string> { { "TextBoxName", name } });
                Assert.Contains("Permissions added successfully.", Alerts(saved));
            }
            var list = browser.Get("/Users/ProfileList.aspx");
            Assert.Contains("Shift leader", list.Html);
            Assert.Contains("Night guard", list.Html);
        }

        [Fact]
        public void HolidayList_RefusesAnUnnamedRow_InsertsTwo_AndListsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // The grid's NEW callback opens an empty edit row; its editors are then addressed by
            // column caption through EditRow.
            var page = browser.PostBack(browser.Get("/Configurations/HolidayList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            var refused = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", ""), ("Day", "1"), ("Month", "5"), ("Fixed", "on")));
            // A refused insert leaves the edit row on the page, so finding its CSS class is the
            // sign that the row was not accepted.
            Assert.Contains("dxgvEditingRow", refused.Html);

            // CANCEL closes the refused edit row, because each insert below opens its own row with
            // NEW.
            page = browser.PostBack(refused, "ASPxGridView1", "CANCEL", new Dictionary<string, string>());
            foreach (var (name, day, month) in new[] { ("Founders Day", "10", "6"), ("Winter Day", "21", "12") })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", name), ("Day", day), ("Month", month), ("Fixed", "on")));
                // After an accepted UPDATE the edit row is closed, so the class must no longer
                // appear.
                Assert.DoesNotContain("dxgvEditingRow", page.Html);
            }
            // Loading the list in a new session shows the rows came from storage and not from the
            // grid's state in the old session.
            var list = _site.SignIn("admin", "admin").Get("/Configurations/HolidayList.aspx");
            Assert.Contains("Founders Day", list.Html);
            Assert.Contains("Winter Day", list.Html);
        }

        [Fact]
        public void Configuration_RefusesAnEmptyRequiredField_AndSavesTheParameters()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Configurations/Configuration.aspx");
            Assert.Equal("/Configurations/Configuration.aspx", page.Url.AbsolutePath);

            // Only the package field is emptied, and the page must name exactly that field as
            // missing.
            var refused = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditHourPackageMaxQuarterPass", "" }, { "ASPxTextBoxCompanyName", "Refused Lda" } });
            Assert.Contains("Required fields:</br> - Hour package max quarter pass", Alerts(refused));

            var saved = browser.Submit(browser.Get("/Configurations/Configuration.aspx"), "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxCompanyName", "Oficina Norte Lda" }, { "ASPxComboBoxRoundMinutes", "15" }, { "ASPxSpinEditMinTimeForExtraHours", "15" }
            });
            Assert.Contains("Data saved successfully", Alerts(saved));
            var again = _site.SignIn("admin", "admin").Get("/Configurations/Configuration.aspx");
            // The fresh session's value in the company name box must be the saved one, so the save
            // reached storage.
            Assert.Equal("Oficina Norte Lda", again.Fields()[again.NameOf("ASPxTextBoxCompanyName")]);
        }

        [Fact]
        public void DeviceDetails_RefusesAnEmptyName_AddsTwoTerminalsOfABrandsModel_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get("/Devices/DeviceDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var (name, number) in new[] { ("Main Gate", "1"), ("Warehouse", "2") })
            {
                var page = browser.Get("/Devices/DeviceDetails.aspx");
                // Choosing the brand posts back and offers its models.
                page = browser.PostBack(page, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(page, "ASPxComboBoxBrand", "Zk") } });
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxComboBoxModel", Option(page, "ASPxComboBoxModel", "Grfa1") }, { "ASPxTextBoxName", name }, { "ASPxTextBoxIP", "127.0.0.1" },
                    { "ASPxTextBoxPort", "4370" }, { "ASPxTextBoxNumber", number }, { "ASPxTextBoxSerialNumber", "SN-" + number }
                });
                Assert.Contains("Device successfully added", Alerts(saved));
            }
            var list = _site.SignIn("admin", "admin").Get("/Devices/DeviceList.aspx");
            Assert.Contains("Main Gate", list.Html);
            Assert.Contains("Warehouse", list.Html);
        }

        [Fact]
        public void AlertDetails_RefusesAnEmptyName_AddsTwoTimedAlertsForAnEmployee_AndTheListShowsThem()
        {
            // The employee must exist before the alert page loads so its node can be found in the
            // tree.
            AddEmployees("Eva Alerta");
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get("/Alerts/AlertDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var (name, type) in new[] { ("Birthdays to HR", "Birthday"), ("Three faults in a row", "Consecutive faults") })
            {
                var page = browser.Get("/Alerts/AlertDetails.aspx");
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxName", name }, { "ASPxComboBoxType", Option(page, "ASPxComboBoxType", type) }, { "ASPxSpinProperties", "3" },
                    { "SelectionTree$ddNodes$TreeDeps$sel", TreeNode(page, "SelectionTree", "Eva Alerta") }
                });
                Assert.Contains("Alert added successfully", Alerts(saved));
            }
            var list = browser.Get("/Alerts/AlertList.aspx");
            Assert.Contains("Birthdays to HR", list.Html);
            Assert.Contains("Three faults in a row", list.Html);
        }

        /// <summary>A month-late alert keeps its number of lates: saved with 4, it is listed and opened again with 4.</summary>
        [Fact]
        public void AlertDetails_AMonthLateAlertKeepsItsNumberOfLates()
        {
            AddEmployees("Rita Atraso");
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Alerts/AlertDetails.aspx");
            Assert.Contains("Alert added successfully", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Four lates a month" }, { "ASPxComboBoxType", Option(page, "ASPxComboBoxType", "Month late") }, { "ASPxSpinProperties", "4" },
                { "SelectionTree$ddNodes$TreeDeps$sel", TreeNode(page, "SelectionTree", "Rita Atraso") }
            })));
            // The list's row keys are in its client script's keys array, in row order; the row's Edit link gives its index.
            var list = browser.Get("/Alerts/AlertList.aspx").Html;
            // Each row is matched non-greedily over line breaks and the first row with a cell
            // exactly matching the alert's name is kept.
            var row = Regex.Matches(list, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains("<td>Four lates a month</td>")).Value;
            // The quoted strings inside the script's keys array are collected in order; for
            // example, keys = ["7","9"] gives the list 7, 9.
            var keys = Regex.Matches(Regex.Match(list, "keys = \\[(.*?)\\]").Groups[1].Value, "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // The number after "EDIT|" in the row's Edit link is its index into the keys list, so
            // index 1 with keys 7, 9 opens idAlerts=9.
            var opened = browser.Get("/Alerts/AlertDetails.aspx?idAlerts=" + keys[int.Parse(Regex.Match(row, "EDIT\\|(\\d+)").Groups[1].Value)]);
            // The reopened page's spin editor must carry 4, which shows the number was stored and
            // read back rather than reset.
            Assert.Contains("value=\"4\"", opened.Tag("ASPxSpinProperties"));
        }

        [Fact]
        public void NewDetails_RefusesAnEmptyName_PublishesTwoNews_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get("/News/NewDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var name in new[] { "Canteen closed on Friday", "New parking rules" })
            {
                var page = browser.Get("/News/NewDetails.aspx");
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxName", name }, { "ASPxComboBoxType", Option(page, "ASPxComboBoxType", "General") },
                    { "ASPxDateEditStart", DateTime.Today.ToString("yyyy-MM-dd") }, { "ASPxDateEditStop", DateTime.Today.AddDays(5).ToString("yyyy-MM-dd") }
                });
                Assert.Contains("News added successfully", Alerts(saved));
            }
            var list = browser.Get("/News/NewList.aspx");
            Assert.Contains("Canteen closed on Friday", list.Html);
            Assert.Contains("New parking rules", list.Html);
        }

        [Fact]
        public void VisitorDetails_WithoutTheModule_IsRefused_BehindIt_RefusesAnEmptyNumber_AndSavesTwoVisitors()
        {
            var browser = _site.SignIn("admin", "admin");
            // Before the module is licensed, simply opening the details page is answered with the
            // refusal alert.
            Assert.Contains("Module not purchased", Alerts(browser.Get("/Visitors/VisitorDetails.aspx")));

            // Behind the visitors module (the tests' licence helper), as a licensed install.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleVisitors=true").Html.Trim());
            // The number is emptied while a name is given, so the refusal can only come from the
            // number field.
            var refused = browser.Submit(browser.Get("/Visitors/VisitorDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "" }, { "ASPxTextBoxName", "Nobody" } });
            Assert.Contains("You have to fill in the number field.", Alerts(refused));

            foreach (var (name, number) in new[] { ("Ana Visitante", "801"), ("Bruno Visitante", "802") })
            {
                var saved = browser.Submit(browser.Get("/Visitors/VisitorDetails.aspx"), "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditNumber", number }, { "ASPxTextBoxName", name }, { "ASPxCheckBoxEnable", "on" }
                });
                Assert.Contains("Data changed successfully.", Alerts(saved));
            }
            var list = browser.Get("/Visitors/VisitorList.aspx");
            Assert.Contains("Ana Visitante", list.Html);
            Assert.Contains("Bruno Visitante", list.Html);
        }

        [Fact]
        public void WarningDetails_RefusesAnEmptyTitle_PublishesTwoNoticesToTwoEmployees_AndTheListShowsThem()
        {
            AddEmployees("Sara Aviso", "Luis Aviso");
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get("/Warnings/WarningDetails.aspx"), "ButtonAddNewWarning", new Dictionary<string, string> { { "ASPxTextBoxTitle", "" } });
            Assert.Contains("Please enter a title in the notice.", Alerts(refused));

            foreach (var title in new[] { "Fire drill", "Holiday schedule" })
            {
                var page = browser.Get("/Warnings/WarningDetails.aspx");
                var saved = browser.Submit(page, "ButtonAddNewWarning", new Dictionary<string, string>
                {
                    { "ASPxTextBoxTitle", title }, { "ASPxMemo1", "About the " + title }, { "ASPxDateEditDatePublish", DateTime.Today.ToString("yyyy-MM-dd") }
                }, "SelectionTree$ddNodes$TreeDeps$sel", new[] { TreeNode(page, "SelectionTree", "Sara Aviso"), TreeNode(page, "SelectionTree", "Luis Aviso") });
                // The success alert names the publish date, so the expected text is built from the
                // same date that was posted.
                Assert.Contains("Notice will come into force on the day " + DateTime.Today.ToString("yyyy-MM-dd") + "!", Alerts(saved));
            }
            var list = browser.Get("/Warnings/WarningList.aspx");
            Assert.Contains("Fire drill", list.Html);
            Assert.Contains("Holiday schedule", list.Html);
        }

        [Fact]
        public void ZoneDetails_RefusesAnEmptyName_SavesTwoZones_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get("/Zones/ZoneDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            // Each new zone gets a circle drawn on its map (the page method its script calls) before it is saved.
            foreach (var (name, lat) in new[] { ("North yard", "41.15"), ("South yard", "37.02") })
            {
                var page = browser.Get("/Zones/ZoneDetails.aspx");
                // The page method stores a circle of radius 100 centred on the given latitude and
                // a fixed longitude; posting it with the loaded page keeps it tied to that page
                // until the save below.
                browser.PostJson("/Zones/ZoneDetails.aspx/AddPolygons", "{\"coords\":null,\"latLong\":{\"lat\":" + lat + ",\"lng\":-8.6},\"radius\":100}", page);
                // The save after the circle has been drawn must report that the zone was added.
                Assert.Contains("Zones added successfully.", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", name } })));
            }
            var list = browser.Get("/Zones/ZoneList.aspx");
            Assert.Contains("North yard", list.Html);
            Assert.Contains("South yard", list.Html);

            // North's page open, South's opened in another tab, then North saved: North keeps its own circle.
            using (var db = new System.Data.SqlClient.SqlConnection(_site.ConnectionString))
            {
                // Coordinates are checked straight in the database, since the list page does not
                // show them.
                db.Open();
                // Runs one SQL command with the single parameter @v and returns the first column
                // of every row as text, in the order the reader returns them.
                List<string> Read(string sql, string value)
                {
                    var command = new System.Data.SqlClient.SqlCommand(sql, db);
                    command.Parameters.AddWithValue("@v", value);
                    using (var reader = command.ExecuteReader())
                    {
                        var values = new List<string>();
                        while (reader.Read())
                            values.Add(reader[0].ToString());
                        return values;
                    }
                }
                // Single requires exactly one zone with that name, so a duplicate or missing zone
                // fails the test at this point.
                var north = Read("SELECT idZones FROM Zones WHERE Name = @v", "North yard").Single();
                var south = Read("SELECT idZones FROM Zones WHERE Name = @v", "South yard").Single();
                // Exactly one geofence that is not deleted must be stored, written as "latitude,
                // longitude".
                Assert.Equal(new[] { "41.15, -8.6" }, Read("SELECT Coordinates FROM ZonesGeofences WHERE deletedAt IS NULL AND idZones = @v", north));
                var northPage = browser.Get("/Zones/ZoneDetails.aspx?idZones=" + north);
                // South's page is loaded after North's, in the same browser, before North is
                // saved.
                browser.Get("/Zones/ZoneDetails.aspx?idZones=" + south);
                // North is saved from the page loaded before South's, with no fields changed.
                Assert.Contains("Zones updated successfully.", Alerts(browser.Submit(northPage, "ButtonSave", new Dictionary<string, string>())));
                // Both zones must still hold only their own circles, so opening South's page did
                // not make North's save use South's circle.
                Assert.Equal(new[] { "41.15, -8.6" }, Read("SELECT Coordinates FROM ZonesGeofences WHERE deletedAt IS NULL AND idZones = @v", north));
                Assert.Equal(new[] { "37.02, -8.6" }, Read("SELECT Coordinates FROM ZonesGeofences WHERE deletedAt IS NULL AND idZones = @v", south));
                // Editing a zone in its tab, with the other zone's page opened since: North's circle replaced.
                northPage = browser.Get("/Zones/ZoneDetails.aspx?idZones=" + north);
                browser.Get("/Zones/ZoneDetails.aspx?idZones=" + south);
                // On North's page a new circle is added and its old one removed, both sent with
                // North's page, while South's page has been loaded since.
                browser.PostJson("/Zones/ZoneDetails.aspx/AddPolygons", "{\"coords\":null,\"latLong\":{\"lat\":40.5,\"lng\":-8.6},\"radius\":100}", northPage);
                // The delete names the old circle by its centre and radius, matching the values it
                // was stored with.
                browser.PostJson("/Zones/ZoneDetails.aspx/DeletePolygons", "{\"coords\":{\"lat\":41.15,\"lng\":-8.6},\"radius\":100}", northPage);
                Assert.Contains("Zones updated successfully.", Alerts(browser.Submit(northPage, "ButtonSave", new Dictionary<string, string>())));
                // Only the new circle is left active for North, while South is unchanged.
                Assert.Equal(new[] { "40.5, -8.6" }, Read("SELECT Coordinates FROM ZonesGeofences WHERE deletedAt IS NULL AND idZones = @v", north));
                Assert.Equal(new[] { "37.02, -8.6" }, Read("SELECT Coordinates FROM ZonesGeofences WHERE deletedAt IS NULL AND idZones = @v", south));
            }
        }

        /// <summary>The details pages whose one required field is the name: empty refused with the page's message, two saved, both listed.</summary>
        [Theory]
        [InlineData("/Configurations/AlarmDetails.aspx", "/Configurations/AlarmList.aspx", "ButtonSave", "Please fill out the field of assignment name.", "Buzzer added successfully")]
        [InlineData("/AccessControl/AccessZoneDetails.aspx", "/AccessControl/AccessZoneList.aspx", "ButtonSave", "The name is not filled.", "Successfully added")]
        [InlineData("/AccessControl/TimeZoneScheduleDetails.aspx", "/AccessControl/TimeZoneScheduleList.aspx", "ButtonSave", "The name is not filled.", "Successfully added")]
        [InlineData("/Devices/AuthenticationPathDetails.aspx", "/Devices/AuthenticationPathList.aspx", "ButtonAdd", "Please fill out the field of assignment name.", "Device successfully added")]
        public void NamedDetails_RefuseAnEmptyName_SaveTwo_AndTheirListShowsThem(string details, string list, string button, string refusal, string success)
        {
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get(details), button, new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains(refusal, Alerts(refused));

            // The first six characters of the page's file name become the record-name prefix, so
            // "/Configurations/AlarmDetails.aspx" gives "AlarmD" and the records "AlarmD one" and
            // "AlarmD two". Each path in the data has a file name of at least six characters.
            var prefix = details.Substring(details.LastIndexOf('/') + 1, 6);
            foreach (var name in new[] { prefix + " one", prefix + " two" })
            {
                var page = browser.Get(details);
                var values = new Dictionary<string, string> { { "ASPxTextBoxName", name } };
                // Only pages that render the movement rules combo get a value for it, picked by
                // its visible text; the other pages are saved with the name alone.
                if (page.Html.Contains("ASPxComboBoxMovementsRules"))
                    values["ASPxComboBoxMovementsRules"] = Option(page, "ASPxComboBoxMovementsRules", "Sequencial");
                Assert.Contains(success, Alerts(browser.Submit(page, button, values)));
            }
            var listed = browser.Get(list);
            Assert.Contains(prefix + " one", listed.Html);
            Assert.Contains(prefix + " two", listed.Html);
        }

        [Fact]
        public void ServiceDetails_BehindTheServiceModule_RefusesAnEmptyName_SchedulesTwoServices_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // Without the module, loading the page alone gives the refusal alert.
            Assert.Contains("Module not purchased", Alerts(browser.Get("/Configurations/ServiceDetails.aspx")));
            // After this call the service page can be used in the rest of the test.
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleService=true").Html.Trim());

            // The name box on this page is ASPxTextBox1, not ASPxTextBoxName.
            var refused = browser.Submit(browser.Get("/Configurations/ServiceDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBox1", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));
            foreach (var (name, type) in new[] { ("Nightly alerts", "Alerts"), ("Weekly backup", "Backup database") })
            {
                var page = browser.Get("/Configurations/ServiceDetails.aspx");
                // The service type is picked by its visible text, and each service gets a
                // different type.
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBox1", name }, { "ASPxComboBoxType", Option(page, "ASPxComboBoxType", type) } });
                Assert.Contains("Service added successfully", Alerts(saved));
            }
            var list = browser.Get("/Configurations/ServiceList.aspx");
            Assert.Contains("Nightly alerts", list.Html);
            Assert.Contains("Weekly backup", list.Html);
        }

        /// <summary>The report pages share one path: the employees ticked in the tree and a date range give the 005 report's rows
        /// in the document viewer, which downloads it; ReportWorkingDays stands for them.</summary>
        [Fact]
        public void ReportWorkingDays_RefusesNoEmployee_ShowsARowPerEmployee_AndDownloadsTheSpreadsheet()
        {
            AddEmployees("Rita Relatorio", "Tiago Relatorio");
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Reports/ReportWorkingDays.aspx");
            // The range covers the seven days up to today, written in year-month-day form.
            var range = new Dictionary<string, string> { { "ASPxDateEditStartDate", DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", DateTime.Today.ToString("yyyy-MM-dd") } };

            // An empty array posts no ticked node, and the report button must then refuse.
            var refused = browser.Submit(page, "ASPxButtonReport", range, "SelectionTree$ddNodes$TreeDeps$sel", new string[0]);
            Assert.Contains("You must select at least one employee.", Alerts(refused));

            var report = browser.Submit(page, "ASPxButtonReport", range, "SelectionTree$ddNodes$TreeDeps$sel",
                new[] { TreeNode(page, "SelectionTree", "Rita Relatorio"), TreeNode(page, "SelectionTree", "Tiago Relatorio") });
            // Everything from the report viewer's container onward is taken and each tag is
            // replaced by a space, so a row's cells become plain words separated by whitespace.
            var rows = Regex.Replace(Regex.Match(report.Html, "<div class=\"xr-report\".*", RegexOptions.Singleline).Value, "<[^>]+>", " ");
            // A row per employee (number, name, then the days it worked: none, with no schedule or movements).
            Assert.Matches("\\d+\\s+Rita Relatorio\\s+0 days", rows);
            Assert.Matches("\\d+\\s+Tiago Relatorio\\s+0 days", rows);

            // The viewer's XLSX callback returns the exported file, which is read here as the
            // response body.
            var xlsx = browser.PostBack(report, "ASPxWebDocumentViewer1", "XLSX", new Dictionary<string, string>());
            // The body must start with the signature bytes of a zip archive, which is the package
            // format of every xlsx file.
            Assert.StartsWith("PK\u0003\u0004", xlsx.Html);
        }

        /// <summary>The auxiliary tables share one grid path (insert, validate, list); Cities has a nullable key, which the insert must fill.</summary>
        [Fact]
        public void AuxiliaryTables_RefuseAnUnnamedRow_InsertTwo_AndListThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // The grid path matches the holidays test: NEW opens an edit row, UPDATE posts it,
            // CANCEL closes a refused row.
            var page = browser.PostBack(browser.Get("/AuxiliaryTables/Cities.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            var refused = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", "")));
            // Here the refusal is the grid's validation text inside the page HTML, not an alert.
            Assert.Contains("The field Name is required.", refused.Html);

            page = browser.PostBack(refused, "ASPxGridView1", "CANCEL", new Dictionary<string, string>());
            foreach (var name in new[] { "Braga", "Faro" })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", name)));
                // A 200 response only shows that the callback did not fail; the listing below
                // shows the rows were saved.
                Assert.Equal(HttpStatusCode.OK, page.Status);
            }
            // Listed from the database on a new session, so both rows were saved.
            var list = _site.SignIn("admin", "admin").Get("/AuxiliaryTables/Cities.aspx");
            Assert.Contains("Braga", list.Html);
            Assert.Contains("Faro", list.Html);
        }

        /// <summary>The grid's edit row fields by column caption (the header cell above each editor), set to the given values.</summary>
        private static Dictionary<string, string> EditRow(Page page, params (string Column, string Value)[] values)
        {
            // Header captions come from the first row that starts with a header cell; any link
            // inside a caption, such as a sort or command link, is removed before trimming, so the
            // captions match plain column names.
            var headers = Regex.Matches(Regex.Match(page.Html, "<tr>\\s*<th>.*?</tr>", RegexOptions.Singleline).Value, "<th>(.*?)</th>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(m.Groups[1].Value, "<a\\b.*?</a>", "").Trim()).ToList();
            // For each cell of the edit row, the name attribute of its first named element is
            // taken, in column order, so cell i lines up with header i.
            var cells = Regex.Matches(Regex.Match(page.Html, "<tr class=\"dxgvEditingRow\">(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Match(m.Groups[1].Value, "name=\"([^\"]*)\"").Groups[1].Value).ToList();
            // Each caption is mapped to the editor in the same position; for example, headers
            // Name, Day with editors A, B make ("Day", "1") give B=1. A caption missing from the
            // headers gives index -1, and the list lookup then throws. A repeated caption makes
            // ToDictionary throw for the duplicate key.
            return values.ToDictionary(v => cells[headers.IndexOf(v.Column)], v => v.Value);
        }

        /// <summary>
        /// Creates all the named employees in one call to a test page, signed in with a separate
        /// session of its own.
        /// </summary>
        private void AddEmployees(params string[] names)
        {
            // The names are joined with commas and URL-encoded, so the names themselves must not
            // contain commas.
            var added = _site.SignIn("admin", "admin").Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
        }

        /// <summary>The messages the page shows with ShowAlertBox (its Swal.fire toasts).</summary>
        private static List<string> Alerts(Page page)
        {
            // Collects every single-quoted title in the page script, allowing escaped characters
            // inside it, and turns \' back into a quote; other escapes stay as they are. A page
            // with no alerts gives an empty list.
            return Regex.Matches(page.Html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\\'", "'")).ToList();
        }

        /// <summary>
        /// Returns the value of the option whose visible text matches exactly, so the test can post
        /// what a user's choice would post.
        /// </summary>
        private static string Option(Page page, string id, string text)
        {
            // The select is found by a name that ends in "$" and the id, so any naming-container
            // prefix in front of the id is accepted.
            var select = Regex.Match(page.Html, "<select name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // Option text is trimmed by the pattern and HTML-decoded before an exact comparison;
            // First throws when no option matches, which fails the test at the lookup.
            return Regex.Matches(select, "<option value=\"([^\"]*)\"[^>]*>\\s*([^<]*?)\\s*</option>").Cast<Match>()
                .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value;
        }

        /// <summary>The value of a SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string tree, string text)
        {
            // The input must be self-closing and be followed directly by the label text and a "<";
            // if nothing matches, the result is an empty string rather than an exception.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(tree) + "\\$ddNodes\\$TreeDeps\\$(?:focus|sel)\" value=\"([^\"]*)\"[^>]*/>" + Regex.Escape(text) + "<").Groups[1].Value;
        }
    }
}
