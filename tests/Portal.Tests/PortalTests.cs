/*
 * Drives the portal's entry pages over HTTP with a `Browser` that keeps cookies and can post
 * forms, page postbacks and JSON page methods. All tests share one `PortalSite` fixture and so one
 * database, which makes any test that changes shared state (the admin password) undo it before it
 * ends. `SignIn` returns a browser whose `Last` page carries the sign-in's HTTP status, which
 * `Status` reads. The notices test reads read flags and ids out of the dashboard's JSON with
 * regular expressions in `Notices`, not through a JSON parser.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The portal's entry pages over HTTP through stubs/PortalHost: the first run, the login page's licence
    /// refusal, and, behind the licence (the tests' sign-in helper page), the dashboard, the password change
    /// and the logout. One site and database for the class; the first run is done once, by whichever test needs it first.
    /// </summary>
    public class PortalTests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// xUnit builds one `PortalSite` per test class and hands the same instance to every test's
        /// constructor.
        /// </summary>
        private readonly PortalSite _site;

        public PortalTests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void FirstRun_RootLeadsToFormDatabase_WhichCreatesTheDatabaseAndWritesEncodedSettings()
        {
            // The run record holds the redirect chains and pages of the root request and of the
            // database form's submit.
            var run = _site.EnsureFirstRun();

            Assert.False(run.SettingsExistedBefore);
            // The root request passes through the login page on its way to the database form.
            Assert.Contains(run.RootRedirects, u => u.AbsolutePath == "/Common/FormLogin.aspx");
            Assert.Equal("/Common/FormDatabase.aspx", run.FormPage.Url.AbsolutePath);
            Assert.Equal(HttpStatusCode.OK, run.FormPage.Status);

            // Written in its own format, encoded with the key file: no plain connection string in it.
            var settings = File.ReadAllText(Path.Combine(_site.Root, "AppDatabase.txt"));
            // The settings text may hold neither the database name nor any '|' character.
            Assert.DoesNotContain(_site.DatabaseName, settings);
            Assert.DoesNotContain("|", settings);
            // The database was created (MigrationRunner): the portal now goes on to the login page.
            Assert.Contains(run.SubmitRedirects, u => u.AbsolutePath == "/Common/FormLogin.aspx");
            Assert.Equal("/Common/FormLogin.aspx", run.AfterSubmit.Url.AbsolutePath);
        }

        [Fact]
        public void Login_WithoutLicence_RefusesThePortalAndSignsNoOneIn()
        {
            // Called so the database exists whatever order the tests run in.
            _site.EnsureFirstRun();
            // A new browser starts with no cookies, so no earlier sign-in carries over.
            var browser = new Browser(_site.BaseUri);

            var login = browser.Get("/Common/FormLogin.aspx");
            Assert.Equal("/Common/FormLogin.aspx", login.Url.AbsolutePath);
            Assert.Contains("Não tem permissões para utilizar o Portal", login.Html);
            // A non-null attribute means the tag carries `disabled` at all, whatever its value.
            Assert.NotNull(Page.Attribute(login.Tag("ButtonOk"), "disabled"));
            Assert.NotNull(Page.Attribute(login.Tag("txtBoxLogin1"), "disabled"));

            // Even a post of the right credentials past the disabled form signs no one in.
            browser.Submit(login, "ButtonOk", new Dictionary<string, string> { { "txtBoxLogin1", "admin" }, { "txtBoxPassword1", "admin" } });
            // A cookie whose name ends in AUTH may still exist if its value is empty; only a
            // non-empty one would mean a sign-in.
            Assert.DoesNotContain(browser.Cookies.GetCookies(_site.BaseUri).Cast<Cookie>(), c => c.Name.EndsWith("AUTH") && c.Value != "");
            // Being sent back to the login page shows there is no session.
            var home = browser.Get("/Common/DashboardStack.aspx");
            Assert.Equal("/Common/FormLogin.aspx", home.Url.AbsolutePath);
        }

        [Fact]
        public void Admin_BehindTheLicence_ReachesTheDashboardWithTheMenu()
        {
            var browser = _site.SignIn("admin", "admin");

            var home = browser.Get("/Common/DashboardStack.aspx");
            Assert.Equal(HttpStatusCode.OK, home.Status);
            Assert.Equal("/Common/DashboardStack.aspx", home.Url.AbsolutePath);
            Assert.Contains("id=\"menu\"", home.Html);
            Assert.Contains("href=\"../Common/EditAcount.aspx\"", home.Html);
            Assert.Contains("id=\"menu_Home\" class=\"active\"", home.Html);
        }

        [Fact]
        public void EditAcount_RefusesAnEmptyPassword_AndChangesIt()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Common/EditAcount.aspx");
            Assert.Equal("/Common/EditAcount.aspx", page.Url.AbsolutePath);

            var refused = browser.Submit(page, "ASPxButtonSave", new Dictionary<string, string> { { "txtOldPass", "admin" }, { "txtNewPassword1", "" }, { "txtNewPassword2", "" } });
            Assert.Contains("You have to fill in the new password field.", refused.Html);
            // A fresh admin/admin sign-in still answering 200 shows the refused post left the
            // password as it was.
            Assert.Equal(HttpStatusCode.OK, Status(_site.SignIn("admin", "admin")));

            // The post is made from the refused page, so it carries that page's current form
            // state.
            var changed = browser.Submit(refused, "ASPxButtonSave", new Dictionary<string, string> { { "txtOldPass", "admin" }, { "txtNewPassword1", "n3w-Pass" }, { "txtNewPassword2", "n3w-Pass" } });
            try
            {
                Assert.Contains("Password changed successfully", changed.Html);
                // The old password now gets 403 and the new one 200.
                Assert.Equal(HttpStatusCode.Forbidden, Status(_site.SignIn("admin", "admin")));
                Assert.Equal(HttpStatusCode.OK, Status(_site.SignIn("admin", "n3w-Pass")));
            }
            finally
            {
                // The other tests sign in as admin/admin.
                var again = _site.SignIn("admin", "n3w-Pass");
                var form = again.Get("/Common/EditAcount.aspx");
                // Only when the new password reached the edit page is it reset; a redirect to the
                // login page means there is nothing to undo.
                if (form.Url.AbsolutePath == "/Common/EditAcount.aspx")
                    again.Submit(form, "ASPxButtonSave", new Dictionary<string, string> { { "txtOldPass", "n3w-Pass" }, { "txtNewPassword1", "admin" }, { "txtNewPassword2", "admin" } });
            }
        }

        [Fact]
        public void LogOut_EndsTheSessionAndReturnsToTheLoginPage()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("/Common/DashboardStack.aspx", browser.Get("/Common/DashboardStack.aspx").Url.AbsolutePath);

            var after = browser.Get("/Common/LogOut.aspx");
            Assert.Equal("/Common/FormLogin.aspx", after.Url.AbsolutePath);
            Assert.Equal("/Common/FormLogin.aspx", browser.Get("/Common/DashboardStack.aspx").Url.AbsolutePath);
        }

        /// <summary>Two notices published to two employees, one with a document: through the dashboards' page methods an employee
        /// marks read her own notice and document, and the other employee's ids mark nothing of his.</summary>
        [Fact]
        public void DashboardNotices_AnEmployeeMarksReadHerOwnNoticeAndDocument_NotAnotherEmployees()
        {
            // Signs in under a licence carrying UsersLimit=50, then adds two employees to attach
            // logins to.
            var admin = _site.Licensed("UsersLimit=50");
            var ids = EmployeesTimeTests.AddEmployees(admin, "Notice Rita", "Notice Tiago");
            var logins = new[] { "nrita", "ntiago" };
            // Each pass adds an Employee-role user whose login is linked, through the tree's focus
            // field, to the employee of the same index.
            for (var i = 0; i < 2; i++)
            {
                var user = admin.Get("/Users/UserDetails.aspx");
                Assert.Contains("User added successfully", EmployeesTimeTests.Alerts(admin.Submit(user, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxComboBoxRoles", ExportsRound3Tests.Option(user, "ASPxComboBoxRoles", "Employee") }, { "ASPxTextBox", logins[i] }, { "ASPxTextBoxP", "Pass-w0rd!X" },
                    { "ASPxTextBoxRP", "Pass-w0rd!X" }, { "SelectionTree$ddNodes$TreeDeps$focus", ids[i] }
                })));
            }
            // Today is the publish date, and the success alert echoes it in the same yyyy-MM-dd
            // form.
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var page = admin.Get("/Warnings/WarningDetails.aspx");
            // Both employee ids are posted as the tree's selection, so each employee gets the
            // notice.
            Assert.Contains("Notice will come into force on the day " + today + "!", EmployeesTimeTests.Alerts(admin.Submit(page, "ButtonAddNewWarning",
                new Dictionary<string, string> { { "ASPxTextBoxTitle", "Gate notice" }, { "ASPxMemo1", "Gate closed" }, { "ASPxDateEditDatePublish", today } }, "SelectionTree$ddNodes$TreeDeps$sel", ids)));
            // The uploaded file is added to the documents grid by the NEW and UPDATE postbacks, so
            // the second notice carries a document.
            page = ImportsRound4Tests.Upload(admin, admin.Get("/Warnings/WarningDetails.aspx"), "ButtonSave", "ASPxUploadDocument", "gate.txt", "the east gate");
            page = admin.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
            page = admin.PostBack(page, "ASPxGridView1", "UPDATE", new Dictionary<string, string>());
            Assert.Contains("Notice will come into force on the day " + today + "!", EmployeesTimeTests.Alerts(admin.Submit(page, "ButtonAddNewWarning",
                new Dictionary<string, string> { { "ASPxTextBoxTitle", "Gate document" }, { "ASPxMemo1", "Gate rules" }, { "ASPxDateEditDatePublish", today } }, "SelectionTree$ddNodes$TreeDeps$sel", ids)));

            var rita = _site.SignIn(logins[0], "Pass-w0rd!X");
            var tiago = _site.SignIn(logins[1], "Pass-w0rd!X");
            // Tiago's values before anything is marked, in `Notices` order; both read flags start
            // false.
            var his = Notices(tiago);
            Assert.Equal("false|false", his[0] + "|" + his[2]);
            // Each page method echoes the posted id as {"d":id} even though the id is not Rita's,
            // so whether anything was marked is only checked later.
            foreach (var url in new[] { "/Common/DashboardStack.aspx/WarningReadedClicked", "/Common/DashboardAccess.aspx/WarningReadedClicked" })
                Assert.Equal("{\"d\":\"" + his[1] + "\"}", rita.PostJson(url, "{\"id\":\"" + his[1] + "\"}"));
            foreach (var url in new[] { "/Common/DashboardStack.aspx/DocReadedClicked", "/Common/DashboardAccess.aspx/DocReadedClicked", "/Employees/ProofOfLifeDashboard.aspx/DocReadedClicked" })
                Assert.Equal("{\"d\":\"" + his[3] + "\"}", rita.PostJson(url, "{\"id\":\"" + his[3] + "\"}"));
            // Rita then marks her own notice and document through one dashboard.
            var hers = Notices(rita);
            rita.PostJson("/Common/DashboardStack.aspx/WarningReadedClicked", "{\"id\":\"" + hers[1] + "\"}");
            rita.PostJson("/Common/DashboardStack.aspx/DocReadedClicked", "{\"id\":\"" + hers[3] + "\"}");

            // Tiago's flags stay false and his ids are unchanged, while both of Rita's flags are
            // now true.
            Assert.Equal(new[] { "false", his[1], "false", his[3] }, Notices(tiago));
            Assert.Equal(new[] { "true", hers[1], "true", hers[3] }, Notices(rita));
        }

        /// <summary>The signed-in employee's dashboard notices (DashboardStack's GetDashboardData, the alerts widget shown):
        /// the notice's read flag and read id, its document's read flag and link id.</summary>
        private string[] Notices(Browser browser)
        {
            // The test parameters page turns the alerts widget on, so that `GetDashboardData`
            // returns notices; it answers "ok".
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?PortalShowWidgetAlerts=true").Html.Trim());
            // Only the month selection is given, as today; the other selections are empty strings.
            var data = browser.PostJson("/Common/DashboardStack.aspx/GetDashboardData", "{\"selectedDateResumeMonth\":\"" + DateTime.Today.ToString("yyyy-MM-dd") +
                "\",\"selectedYearVacation\":\"\",\"selectedWeekWeeklyReport\":\"\",\"selectedYearWeeklyReport\":\"\",\"selectedDatePerformanceIndicators\":\"\",\"selectedYearPerformanceChart\":\"\"}");
            // `[^{}]*` keeps the match inside one JSON object: for "IsRead":false,…"Title":"Gate
            // notice","WarningReadConfirmId":"abc" the groups are false and abc.
            var notice = Regex.Match(data, "\"IsRead\":(true|false),[^{}]*\"Title\":\"Gate notice\",\"WarningReadConfirmId\":\"([^\"]+)\"");
            // Picks the document entry that closes a list ("}]") ahead of the "Gate document"
            // title; group 1 is its id and group 2 its flag.
            var document = Regex.Match(data, "\"DocumentEmployeeId\":\"([^\"]+)\"[^{}]*\"IsRead\":(true|false)[^{}]*}\\],[^\\[]*\"Title\":\"Gate document\"");
            // On failure the raw JSON is the assert message.
            Assert.True(notice.Success && document.Success, data);
            // Groups are reordered to notice flag, notice id, document flag, document id.
            return new[] { notice.Groups[1].Value, notice.Groups[2].Value, document.Groups[2].Value, document.Groups[1].Value };
        }

        private static HttpStatusCode Status(Browser signedIn)
        {
            // The status of the last page of the sign-in, which the password test expects to be
            // 200 on success and 403 on a wrong password.
            return signedIn.Last.Status;
        }
    }
}
