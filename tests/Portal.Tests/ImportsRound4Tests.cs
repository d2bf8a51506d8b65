using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// Round 4 of the import/export pages over HTTP through stubs/PortalHost, signed in as the administrator behind the
    /// licence and behind the export module (the tests' helper pages): the imports that start from an uploaded file.
    /// </summary>
    public class ImportsRound4Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public ImportsRound4Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Tasks txt: a consult with no file uploaded is refused; "code|name|observations|hh:mm:ss" lines uploaded and
        /// imported become tasks (a line whose code is not a number is skipped), listed back by the tasks list.</summary>
        [Fact]
        public void TasksTxt_RefusesAConsultWithoutAFile_AndImportsEachNumberedLineAsATask()
        {
            var browser = Licensed("UsersLimit=50&ModuleExportation=true&ModuleTaskManagement=true");
            var page = browser.Get("/ImportExport/ImportTasksTxt.aspx");
            Assert.Contains("Error loading employees file incoherent.", EmployeesTimeTests.Alerts(browser.Submit(page, "ASPxButtonConsult", new Dictionary<string, string>())));
            Assert.Contains("No users to import please", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonImport", new Dictionary<string, string>())));

            var consulted = Upload(browser, page, "ASPxButtonConsult", "UploadControl", "tasks.txt",
                "4711|Painting Txt|From the txt|02:30:00\r\nX1|Not A Task|skipped|01:00:00\r\n4712|Sanding Txt|Second|10:15:00\r\n");
            Assert.Contains("Painting Txt", consulted.Html);
            Assert.Contains("Process import completed", EmployeesTimeTests.Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>())));

            var list = browser.Get("/TaskManagement/TaskManagementList.aspx");
            Assert.Contains(">Painting Txt<", list.Html);
            Assert.Contains(">Sanding Txt<", list.Html);
            Assert.DoesNotContain("Not A Task", list.Html);
        }

        /// <summary>InfosMulti: an empty table refused; a line per movement of the chosen employees ("@", the device number's
        /// first digit as a letter, "0", B1 for an entry or B2 otherwise, "1", yyMMddHHmm, "0000000", the company as two
        /// digits, the employee's number in five).</summary>
        [Fact]
        public void InfosMulti_RefusesAnEmptyTable_AndWritesALinePerMovementOfTheChosenEmployees()
        {
            var browser = Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = AddEmployees(browser, "Ana Multi", "Bruno Multi", "Carla Fora");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(1);
            AddMovement(browser, ids[0], day, "08:30");
            AddMovement(browser, ids[1], day, "17:45", ExitWork);
            AddMovement(browser, ids[2], day, "09:00");

            var page = browser.Get("/ImportExport/InfosMulti.aspx");
            Assert.Contains("The table has no data.", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var consulted = browser.Submit(page, "ButtonImport", new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") } },
                Tree + "$sel", new[] { ids[0], ids[1] });
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string> { { "ASPxTextBox1", "7" } });
            Assert.Contains("File created successfully.", EmployeesTimeTests.Alerts(created));
            var lines = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var date = day.ToString("yyMMdd");
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, l => Regex.IsMatch(l, "^@[@A-I]0B11" + date + "0830000000007\\d{5,}$"));
            Assert.Contains(lines, l => Regex.IsMatch(l, "^@[@A-I]0B21" + date + "1745000000007\\d{5,}$"));
        }

        private const string Tree = "SelectionTree$ddNodes$TreeDeps";

        /// <summary>The attendance exit movement type (AppIdentifiers.idMovimentsTypeExitWork).</summary>
        private const string ExitWork = "4fb5776e-43bc-57a8-9f38-e3aaaa084826";

        /// <summary>A movement of the employee added through the movements page's panel (an entry unless a type is given).</summary>
        private static void AddMovement(Browser browser, string id, DateTime day, string time, string type = null)
        {
            browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
            var values = new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } };
            if (type != null)
                values["ASPxComboBoxType"] = type;
            Assert.Contains("Successfully added movement", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", values)));
        }

        private static string[] AddEmployees(Browser browser, params string[] names)
        {
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
            return added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Posts the page's form as multipart/form-data, as a click on <paramref name="button"/>, with a file in the
        /// upload control whose ID is <paramref name="upload"/> (the name the markup renders for its file input).</summary>
        private static Page Upload(Browser browser, Page page, string button, string upload, string fileName, object content, IDictionary<string, string> values = null)
        {
            var fields = page.Fields();
            foreach (var value in values ?? new Dictionary<string, string>())
                fields[page.NameOf(value.Key)] = value.Value;
            fields[page.NameOf(button)] = "x";
            var name = page.NameOf(upload);
            fields.Remove(name);
            var form = new MultipartFormDataContent();
            foreach (var field in fields)
                form.Add(new StringContent(field.Value ?? ""), "\"" + field.Key + "\"");
            var bytes = content as byte[] ?? System.Text.Encoding.UTF8.GetBytes((string)content);
            form.Add(new ByteArrayContent(bytes), "\"" + name + "\"", "\"" + fileName + "\"");
            var action = Regex.Match(page.Html, "<form\\b[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromMinutes(3) })
            {
                var uri = new Uri(page.Url, WebUtility.HtmlDecode(action));
                var response = client.PostAsync(uri, form).Result;
                Assert.False((int)response.StatusCode >= 300 && (int)response.StatusCode < 400, "redirected to " + response.Headers.Location);
                return new Page { Url = uri, Status = response.StatusCode, Html = response.Content.ReadAsStringAsync().Result };
            }
        }

        /// <summary>Signed in as admin, with the session's licence granting what a licensed install gets (tests' helper page).</summary>
        private Browser Licensed(string grants)
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?" + grants).Html.Trim());
            return browser;
        }
    }
}
