using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.SettingsDevicesReportsRound3Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The settings pages on the rows a new database is seeded with (DataLayer/Database/data.sql), over HTTP through
    /// stubs/PortalHost, signed in as the administrator behind the licence (the tests' helper pages).
    /// </summary>
    public class SettingsSeedRound5Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public SettingsSeedRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>The first save of Configuration on a new database, the rounding block left as seeded: saved, and the company name
        /// and the block read back on a new session.</summary>
        [Fact]
        public void Configuration_FirstSaveOnANewDatabase_KeepsTheSeededRoundingBlock()
        {
            var browser = _site.SignIn("admin", "admin");
            var saved = browser.Submit(browser.Get("/Configurations/Configuration.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxCompanyName", "Oficina Leste Lda" } });
            Assert.Contains("Data saved successfully", Alerts(saved));

            var again = _site.SignIn("admin", "admin").Get("/Configurations/Configuration.aspx");
            Assert.Equal("Oficina Leste Lda", again.Fields()[again.NameOf("ASPxTextBoxCompanyName")]);
            Assert.Equal("15", again.Fields()[again.NameOf("ASPxComboBoxRoundMinutes")]);
        }

        /// <summary>A seeded overtime type edited (its factor) with the code it was seeded with, saved, and read back on a new session.</summary>
        [Fact]
        public void TypeExtraHourDetails_EditsASeededType_AndListsItsNewFactor()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Configurations/TypeExtraHourDetails.aspx");
            var edit = Regex.Matches(page.Html, "EDIT\\|(\\d+).*?</tr>", RegexOptions.Singleline).Cast<Match>().Single(m => m.Value.Contains("<td>Night</td>"));
            page = browser.PostBack(page, "ASPxGridView1", "EDIT|" + edit.Groups[1].Value, new Dictionary<string, string>());
            page = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Factor", "1.75")));
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.DoesNotContain("dxgvEditingRow", page.Html);
            Assert.Contains("Data saved successfully", Alerts(browser.Submit(page, "ASPxButtonSave", new Dictionary<string, string>())));

            var list = _site.SignIn("admin", "admin").Get("/Configurations/TypeExtraHourDetails.aspx");
            Assert.Matches(" 1[.,]75", Rows(list).Single(r => r.Contains(" Night Night ")));
        }
    }
}
