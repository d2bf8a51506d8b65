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
        private readonly PortalSite _site;

        public SettingsDevicesReportsTests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void DepartmentDetails_RefusesAnEmptyName_SavesTwo_AndTheTreeListsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Configurations/DepartmentDetails.aspx");
            Assert.Equal("/Configurations/DepartmentDetails.aspx", page.Url.AbsolutePath);

            var refused = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var name in new[] { "Sales Dept", "Stock Dept" })
            {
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
            var refused = browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string> { { "ASPxTextBoxName", "" } });
            Assert.Contains("Please fill out the field of assignment name.", Alerts(refused));

            foreach (var name in new[] { "Medical leave", "Training day" })
            {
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
            AddEmployees("Ines Prata", "Joao Pardal");
            var browser = _site.SignIn("admin", "admin");

            var page = browser.Get("/Users/UserDetails.aspx");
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
            var list = browser.Get("/Configurations/UserList.aspx");
            Assert.Contains("iprata", list.Html);
            Assert.Contains("jpardal", list.Html);
            Assert.Equal(HttpStatusCode.OK, _site.SignIn("jpardal", "Pass-w0rd!X").Last.Status);
        }

        [Fact]
        public void ProfileDetails_RefusesAnEmptyName_SavesTwo_AndTheListShowsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var refused = browser.Submit(browser.Get("/Users/ProfileDetails.aspx"), "ButtonAdd", new Dictionary<string, string> { { "TextBoxName", "" } });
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
            var page = browser.Get("/Configurations/HolidayList.aspx");

            // Editors are named by column: 1 Name, 4 Day, 5 Month, 7 Fixed.
            page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
            var refused = browser.PostBack(page, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E1", "" }, { "ASPxGridView1$E4", "1" }, { "ASPxGridView1$E5", "5" }, { "ASPxGridView1$E7", "on" } });
            Assert.Contains("dxgvEditingRow", refused.Html);

            page = browser.PostBack(refused, "ASPxGridView1", "CANCEL", new Dictionary<string, string>());
            foreach (var (name, day, month) in new[] { ("Founders Day", "10", "6"), ("Winter Day", "21", "12") })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E1", name }, { "ASPxGridView1$E4", day }, { "ASPxGridView1$E5", month }, { "ASPxGridView1$E7", "on" } });
                Assert.DoesNotContain("dxgvEditingRow", page.Html);
            }
            var list = browser.Get("/Configurations/HolidayList.aspx");
            Assert.Contains("Founders Day", list.Html);
            Assert.Contains("Winter Day", list.Html);
        }

        /// <summary>The auxiliary tables share one grid path (insert, validate, list); Cities has a nullable key, which the insert must fill.</summary>
        [Fact]
        public void AuxiliaryTables_RefuseAnUnnamedRow_InsertTwo_AndListThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/AuxiliaryTables/Cities.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            var refused = browser.PostBack(page, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", "" } });
            Assert.Contains("The field Name is required.", refused.Html);

            page = browser.PostBack(refused, "ASPxGridView1", "CANCEL", new Dictionary<string, string>());
            foreach (var name in new[] { "Braga", "Faro" })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", name } });
                Assert.Equal(HttpStatusCode.OK, page.Status);
            }
            // Listed from the database on a new session, so both rows were saved.
            var list = _site.SignIn("admin", "admin").Get("/AuxiliaryTables/Cities.aspx");
            Assert.Contains("Braga", list.Html);
            Assert.Contains("Faro", list.Html);
        }

        private void AddEmployees(params string[] names)
        {
            var added = _site.SignIn("admin", "admin").Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
        }

        /// <summary>The messages the page shows with ShowAlertBox (its Swal.fire toasts).</summary>
        private static List<string> Alerts(Page page)
        {
            return Regex.Matches(page.Html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\\'", "'")).ToList();
        }

        private static string Option(Page page, string id, string text)
        {
            var select = Regex.Match(page.Html, "<select name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Matches(select, "<option value=\"([^\"]*)\"[^>]*>\\s*([^<]*?)\\s*</option>").Cast<Match>()
                .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value;
        }

        /// <summary>The value of a SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string tree, string text)
        {
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(tree) + "\\$ddNodes\\$TreeDeps\\$(?:focus|sel)\" value=\"([^\"]*)\" />" + Regex.Escape(text) + "<").Groups[1].Value;
        }
    }
}
