using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// Faults found by opening every page of 009 as the administrator behind the licence (issues 17-19), over HTTP through
    /// stubs/PortalHost.
    /// </summary>
    public class PagesSweepRound5Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;
        private const string AdminEmployee = "2f890c23-f934-4b95-ad6d-8a7cbda52b22"; // the administrator's employee (AppIdentifiers.idEmployee)

        public PagesSweepRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>ListMovementsTelework's first list: the signed-in employee's telework punches of the session's period
        /// (its first day), listed as the page opens, before any Consult.</summary>
        [Fact]
        public void ListMovementsTelework_OpensWithTheSignedInEmployeesTeleworkPunchesOfThePeriod()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?ModuleTelework=true").Html.Trim());
            var start = Regex.Match(browser.Get("/Telework/ListMovementsTelework.aspx").Html, "ASPxDateEdit1\"[^>]*value=\"([0-9-]+)\"").Groups[1].Value;
            foreach (var (time, type) in new[] { ("09:00", "entry"), ("17:00", "exit") })
                Assert.Equal("ok", browser.Get("/Tests/AppMovements.aspx?employee=" + AdminEmployee + "&date=" + start + "T" + time + "&type=" + type + "&telework=true").Html.Trim());

            var day = DateTime.ParseExact(start, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd/MM/yyyy");
            var rows = SettingsDevicesReportsRound3Tests.Rows(browser.Get("/Telework/ListMovementsTelework.aspx")).Where(r => r.Contains(day)).ToList();
            Assert.Equal(2, rows.Count);
            Assert.Contains(rows, r => r.Contains(day + " 09:00:00 Entry work"));
            Assert.Contains(rows, r => r.Contains(day + " 17:00:00 Exit work"));
        }
    }
}
