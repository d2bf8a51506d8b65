using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// A role's functions and "see your data only" (Users/ProfileDetails), automatic ins and outs (the data assignment panel and
    /// the employee editor's grid) and the parameters panel's night window, over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence.
    /// </summary>
    public class RolesAutomaticInOutRound6Tests : IClassFixture<PortalSite>
    {
        private const string AutoGrid = "ASPxGridViewEmployeeAutomaticInOut";
        private readonly PortalSite _site;

        public RolesAutomaticInOutRound6Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>A new role saved with a function ticked in the functions tree is opened again with that function ticked.</summary>
        [Fact]
        public void ProfileDetails_ARoleKeepsItsTickedFunction()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Users/ProfileDetails.aspx");
            var function = Regex.Match(page.Html, "ASPxTreeView1\" value=\"([0-9a-f-]{36})\"").Groups[1].Value;
            Assert.Contains("Permissions added successfully.", Alerts(browser.Submit(page, "ButtonAdd",
                new Dictionary<string, string> { { "TextBoxName", "Boss" } }, "ASPxTreeView1", new[] { function })));
            var role = Option(browser.Get("/Users/UserDetails.aspx"), "ASPxComboBoxRoles", "Boss");
            Assert.Contains("value=\"" + function + "\" checked=\"checked\"", browser.Get("/Users/ProfileDetails.aspx?idRoles=" + role).Html);
        }

        /// <summary>A user of a role saved with "see your data only", given the department of two employees, sees only her own.</summary>
        [Fact]
        public void ProfileDetails_SeeYourDataOnly_LimitsTheUserToHerOwnEmployee()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = AddEmployees(browser, "Own Ana", "Own Rui");
            var tree = SignInOwnDataUser(_site, browser, ids[0], "oana").Get("/Attendance/AllMovements.aspx").Html;
            Assert.Contains(">Own Ana<", tree);
            Assert.DoesNotContain(">Own Rui<", tree);
        }

        /// <summary>A new role "Own login" with "see your data only" and these functions ticked, a user of it (this login) for the
        /// employee, given the first department; that user signed in.</summary>
        internal static Browser SignInOwnDataUser(PortalSite site, Browser admin, string employee, string login, params string[] functions)
        {
            Assert.Contains("Permissions added successfully.", Alerts(admin.Submit(admin.Get("/Users/ProfileDetails.aspx"), "ButtonAdd",
                new Dictionary<string, string> { { "TextBoxName", "Own " + login }, { "ASPxCheckBoxOnlyIsData", "on" } }, "ASPxTreeView1", functions)));
            var page = admin.Get("/Users/UserDetails.aspx");
            Assert.Contains("User added successfully", Alerts(admin.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxRoles", Option(page, "ASPxComboBoxRoles", "Own " + login) }, { "ASPxTextBox", login }, { "ASPxTextBoxP", "Pass-w0rd!X" },
                { "ASPxTextBoxRP", "Pass-w0rd!X" }, { "SelectionTree$ddNodes$TreeDeps$focus", employee },
                { "SelectionTree1$ddNodes$TreeDeps$sel", Regex.Match(page.Html, "SelectionTree1\\$ddNodes\\$TreeDeps\\$sel\" value=\"([^\"]*)\"").Groups[1].Value }
            })));
            return site.SignIn(login, "Pass-w0rd!X");
        }

        /// <summary>A rule assigned through the data assignment panel is stored active; in the employee editor's grid a rule is
        /// added (day and hour chosen) and edited.</summary>
        [Fact]
        public void AutomaticInOut_APanelRuleIsActive_AndTheEditorAddsAndEditsRules()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = AddEmployees(browser, "Auto Ana")[0];
            Assign(browser, 3, new[] { id });
            Assert.Contains("Automatic in out saved successfully.", Alerts(browser.Submit(browser.Get("/Employees/PanelAutomaticInOut.aspx"), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTimeEditHours", "08:30" } })));
            var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id);
            // Columns: AccordingToSchedule, Active, ..., Time (the 12th).
            Assert.Matches("<td>0</td><td>1</td>(?:<td>[^<]*</td>){9}<td>08:30:00</td>", Rows(details, AutoGrid));

            var added = browser.PostBack(browser.PostBack(details, AutoGrid, "NEW", new Dictionary<string, string>()), AutoGrid, "UPDATE",
                new Dictionary<string, string> { { AutoGrid + "$E13", "17:00" }, { "ASPxListBoxDaysToRepeat", "2" } });
            Assert.Matches("<td>1</td><td>1</td>(?:<td>[^<]*</td>){3}<td>2</td>(?:<td>[^<]*</td>){5}<td>17:00:00</td>", Rows(added, AutoGrid));
            var edited = browser.PostBack(browser.PostBack(added, AutoGrid, "EDIT|1", new Dictionary<string, string>()), AutoGrid, "UPDATE",
                new Dictionary<string, string> { { AutoGrid + "$E13", "18:15" }, { "ASPxListBoxDaysToRepeat", "3" } });
            Assert.Matches("<td>1</td><td>1</td>(?:<td>[^<]*</td>){3}<td>3</td>(?:<td>[^<]*</td>){5}<td>18:15:00</td>", Rows(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), AutoGrid));
        }

        /// <summary>An employee's 22:00-07:00 night window survives a save of the data assignment's parameters panel.</summary>
        [Fact]
        public void PanelParameters_KeepsTheEmployeesNightWindow()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = AddEmployees(browser, "Night Ana")[0];
            Assert.Contains("Successfully updated employee", Alerts(browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ButtonSave",
                new Dictionary<string, string> { { "ASPxCheckBoxDifferParameters", "on" }, { "ASPxTimeEditInitHourNoc", "22:00" }, { "ASPxTimeEditEndHourNoc", "07:00" } })));
            Assign(browser, 6, new[] { id });
            Assert.Contains("Parameters updated", Alerts(browser.Submit(browser.Get("/Employees/PanelParameters.aspx"), "ButtonSave", new Dictionary<string, string>())));
            var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id);
            Assert.Contains("value=\"22:00\"", details.Tag("ASPxTimeEditInitHourNoc"));
            Assert.Contains("value=\"07:00\"", details.Tag("ASPxTimeEditEndHourNoc"));
        }

        /// <summary>A 21:00-06:00 night window typed in the data assignment's parameters panel is stored for the employee.</summary>
        [Fact]
        public void PanelParameters_StoresATypedNightWindow()
        {
            var browser = _site.SignIn("admin", "admin");
            var id = AddEmployees(browser, "Night Rui")[0];
            Assign(browser, 6, new[] { id });
            Assert.Contains("Parameters updated", Alerts(browser.Submit(browser.Get("/Employees/PanelParameters.aspx"), "ButtonSave", new Dictionary<string, string>
                { { "ASPxCheckBoxDifferentConfigs", "on" }, { "ASPxTimeEditStartNightWork", "21:00" }, { "ASPxTimeEditEndNightWork", "06:00" } })));
            var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id);
            Assert.Contains("value=\"21:00\"", details.Tag("ASPxTimeEditInitHourNoc"));
            Assert.Contains("value=\"06:00\"", details.Tag("ASPxTimeEditEndHourNoc"));
        }
    }
}
