using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.SettingsDevicesReportsRound3Tests;

namespace Portal.Tests
{
    /// <summary>
    /// Over HTTP through stubs/PortalHost, signed in as the administrator behind the licence (the
    /// tests' helper pages): the people-counting reports, an employee's access group in the employee editor, and the
    /// CezanneHR and Eticadata employee imports from their servers' stand-ins (stubs/HrServers).
    /// </summary>
    public class OccupancyRound5Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public OccupancyRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Two people counted yesterday at 09:xx by two counters of one zone (the counters' per-period counts, as they
        /// store them; Door B also counted one leaving) and the zone's capacity log: the per-device report refuses no device and
        /// gives each door's hour and a total row, exits only when so chosen; the per-zone report refuses no zone and gives the
        /// zone's one row for the day; the capacity report gives the zone's log.</summary>
        [Fact]
        public void CountPeopleReports_RefuseNoDeviceOrZone_AndCountThePeoplePerDoorPerZoneAndTheCapacityLog()
        {
            var browser = _site.SignIn("admin", "admin");
            var day = DateTime.Today.AddDays(-1);
            Assert.Equal("ok", browser.Get("/Tests/CountPeople.aspx?type=1&zone=Count Hall&capacity=2&date=" + day.ToString("yyyy-MM-dd") + "T09:30&log=1/2:0,2/2:1&devices="
                + Uri.EscapeDataString("Count Door A:1/0,Count Door B:1/1")).Html.Trim());
            browser = _site.SignIn("admin", "admin");
            var period = new Dictionary<string, string> { { "ASPxDateEditStart", day.ToString("yyyy-MM-dd") }, { "ASPxDateEditEnd", day.ToString("yyyy-MM-dd") } };
            var zeros = string.Concat(Enumerable.Repeat("0 ", 9));
            var after = string.Concat(Enumerable.Repeat("0 ", 14));

            var page = browser.Get("/CountPeople/ReportCountPeople.aspx");
            Assert.Contains("You must select a device.", Alerts(browser.Submit(page, "ASPxButtonReport", period)));
            var doors = new[] { Option(page, "listBox", "Count Door A"), Option(page, "listBox", "Count Door B") };
            var text = ReportText(browser.Submit(page, "ASPxButtonReport", period, "listBox", doors));
            Assert.Contains("Count Door A " + zeros + "1 " + after + "1 ", text);
            Assert.Contains("Count Door B " + zeros + "1 " + after + "1 ", text);
            Assert.Contains("Total " + zeros + "2 " + after + "2", text);
            text = ReportText(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>(period) { { "ASPxRadioButtonList", "2" } }, "listBox", doors));
            Assert.Contains("Count Door A " + zeros + "0 " + after + "0 ", text);
            Assert.Contains("Total " + zeros + "1 " + after + "1", text);

            page = browser.Get("/CountPeople/ReportCountPeopleByAccessZone.aspx");
            Assert.Contains("Tem de escolher uma zona", Alerts(browser.Submit(page, "ASPxButtonReport", period)));
            text = ReportText(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>(period) { { "ASPxComboBoxAccessZones", Option(page, "ASPxComboBoxAccessZones", "Count Hall") } }));
            Assert.Contains("Count Hall " + zeros + "2 " + after + "2 ", text);
            Assert.Contains("Total " + zeros + "2 " + after + "2", text);

            page = browser.Get("/CountPeople/ReportAccessZonesCapacity.aspx");
            Assert.Contains("Tem de escolher uma zona", Alerts(browser.Submit(page, "ASPxButtonReport", period)));
            text = ReportText(browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>(period) { { "ASPxComboBoxAccessZones", Option(page, "ASPxComboBoxAccessZones", "Count Hall") } }));
            Assert.Contains("Lotação livre", text);
            Assert.Contains("Lotação máxima atingida", text);
        }
        /// <summary>Two employees (added without an A1 date or deficiency, as the imports add them) put in one access group, then
        /// one of them moved to another (AssignGroupToEmployeesVisitors): each one's employee editor fills in to the end and shows
        /// only his own group.</summary>
        [Fact]
        public void EmployeeDetails_ShowsTheEmployeesAccessGroup_AfterAMoveBetweenGroups()
        {
            var browser = _site.SignIn("admin", "admin");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Shift Lara", "Shift Tome");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleVisitors=true").Html.Trim());
            var page = browser.Get("/Visitors/GroupList.aspx");
            foreach (var (name, code) in new[] { ("Early shift", "ES"), ("Late shift", "LS") })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", name), ("Code", code), ("Active", "on")));
            }

            browser = _site.SignIn("admin", "admin");
            browser.Get("/Tests/Licence.aspx?ModuleVisitors=true");
            var assign = browser.PostBack(browser.Get("/Visitors/AssignGroupToEmployeesVisitors.aspx"), "ASPxGridView1", "ALL", new Dictionary<string, string>());
            Assert.Contains("Group successfully added", Alerts(browser.Submit(assign, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxGroup", Option(assign, "ASPxComboBoxGroup", "Early shift") } }, "ASPxGridView1$sel", ids)));
            Assert.Contains("Group successfully added", Alerts(browser.Submit(assign, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxGroup", Option(assign, "ASPxComboBoxGroup", "Late shift") } }, "ASPxGridView1$sel", new[] { ids[0] })));

            Assert.Equal(new[] { "Late shift" }, Picked(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + ids[0]), "ASPxListBoxAccessGroup"));
            Assert.Equal(new[] { "Early shift" }, Picked(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + ids[1]), "ASPxListBoxAccessGroup"));
        }
        /// <summary>The HR servers' stand-in (stubs/HrServers) folder of <paramref name="server"/>, given that staff.</summary>
        private static string HrServer(string server, string staff)
        {
            var url = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/" + server + "/";
            using (var client = new System.Net.Http.HttpClient())
                Assert.True(client.PutAsync(url + "_staff", new System.Net.Http.StringContent(staff)).Result.IsSuccessStatusCode);
            return url;
        }

        /// <summary>Cezanne HR: an import with nothing consulted is refused, a consult with a wrong client secret gets no token;
        /// the two employees the server lists (token from the client's credentials, then the employees call) are consulted
        /// into the grid and imported, shown in the employees tree.</summary>
        [Fact]
        public void CezanneHRapi_RefusesAnEmptyTable_AndImportsTheServersEmployees()
        {
            var hr = HrServer("cezanne", "[{\"PersonCode\":\"8811\",\"FullName\":\"Rita Cezanne\",\"ActiveEmployee\":\"1\",\"Gender\":\"Female\",\"DateOfBirth\":\"1990-05-04\"},"
                + "{\"PersonCode\":\"8812\",\"FullName\":\"Vasco Cezanne\",\"ActiveEmployee\":\"1\",\"Gender\":\"Male\",\"DateOfBirth\":\"1985-11-20\"}]");
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50&ModuleExportation=true").Html.Trim());
            var page = browser.Get("/ImportExport/CezanneHRapi.aspx");
            Assert.Contains("The table has no data.", Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var server = new Dictionary<string, string> { { "ASPxTextBox1", hr + "token" }, { "ASPxTextBox2", hr + "Employees" }, { "ASPxTextBox3", "portal" }, { "ASPxTextBox4", "" } };
            Assert.Contains("Não foi possível obter um token válido!", Alerts(browser.Submit(page, "ButtonImport", server)));

            server["ASPxTextBox4"] = "secret";
            var consulted = browser.Submit(page, "ButtonImport", server);
            Assert.Contains("Rita Cezanne", consulted.Html);
            Assert.Contains("Process import completed", Alerts(browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>())));
            var tree = _site.SignIn("admin", "admin").Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Rita Cezanne<", tree);
            Assert.Contains(">Vasco Cezanne<", tree);
        }

        /// <summary>Eticadata API: an import with nothing consulted is refused, a consult with an empty password gets no session;
        /// the two employees the server lists (login session cookie, exercise opened, then the employees call) are consulted into
        /// the grid and imported (the inactive one disabled), shown in the employees tree.</summary>
        [Fact]
        public void EticadataApiImportEmployees_RefusesAnEmptyTable_AndImportsTheServersEmployees()
        {
            var hr = HrServer("eticadata", "[{\"intCodigo\":8821,\"strNome\":\"Sara Eticadata\",\"strMorada1\":\"Rua 1\",\"strCodPostal\":\"1000-001\",\"strCidade\":\"Lisboa\",\"strTelefone\":\"210000001\",\"strTelemovel\":\"910000001\",\"strEmail\":\"sara@example.com\",\"bitInativo\":false},"
                + "{\"intCodigo\":8822,\"strNome\":\"Tiago Eticadata\",\"strMorada1\":\"Rua 2\",\"strCodPostal\":\"4000-002\",\"strCidade\":\"Porto\",\"strTelefone\":\"220000002\",\"strTelemovel\":\"920000002\",\"strEmail\":\"tiago@example.com\",\"bitInativo\":false}]");
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?UsersLimit=50&ModuleExportation=true").Html.Trim());
            var page = browser.Get("/ImportExport/EticadataApiImportEmployees.aspx");
            Assert.Contains("The table has no data.", Alerts(browser.Submit(page, "ButtonCreate", new Dictionary<string, string>())));
            var server = new Dictionary<string, string>
            {
                { "ASPxTextBoxURLLogin", hr + "login" }, { "ASPxTextBoxURLOpen", hr + "exercicio" }, { "ASPxTextBoxURLEmployees", hr + "funcionarios" },
                { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "" }, { "ASPxTextBoxServer", "SRV" }, { "ASPxTextBoxSystem", "GESTAO" }
            };
            Assert.Contains("Não foi possível obter um token válido!", Alerts(browser.Submit(page, "ButtonImport", server)));

            server["ASPxTextBoxPassword"] = "secret";
            var consulted = browser.Submit(page, "ButtonImport", server);
            Assert.Contains("Sara Eticadata", consulted.Html);
            Assert.Contains("Process import completed", Alerts(browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>())));
            var tree = _site.SignIn("admin", "admin").Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Sara Eticadata<", tree);
            Assert.Contains(">Tiago Eticadata<", tree);
        }
    }
}
