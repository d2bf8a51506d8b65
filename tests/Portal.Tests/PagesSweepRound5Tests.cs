using System;
using System.Collections.Generic;
using System.Net;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// Faults found by opening every page of 009 as the administrator behind the licence, over HTTP through
    /// stubs/PortalHost.
    /// </summary>
    public class PagesSweepRound5Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;
        private const string AdminUser = "4a4ba34f-3395-4544-843c-db227dd9c1fb"; // the first run's administrator
        private const string AdminEmployee = "2f890c23-f934-4b95-ad6d-8a7cbda52b22"; // the administrator's employee (AppIdentifiers.idEmployee)

        public PagesSweepRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>ListMovementsTelework's first list: the signed-in employee's telework punches of the session's period
        /// (its first day), newest first, listed as the page opens, before any Consult.</summary>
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
            Assert.Contains("Administrator " + day + " 17:00:00", rows[0]); // newest first
            Assert.Contains("Administrator " + day + " 09:00:00", rows[1]);
        }

        /// <summary>UserDetails reopens an existing user (the administrator): restricted to two of the reasons, saved, the user
        /// still signs in with the same password (the password boxes do not send the stored hash back), and the two are listed ticked.</summary>
        [Fact]
        public void UserDetails_ReopensAUser_RestrictsHimToTwoReasons_KeepsHisPassword_AndListsThemTicked()
        {
            var browser = _site.SignIn("admin", "admin");
            foreach (var name in new[] { "Dentist", "Court" })
                Assert.Contains("Reason created successfully", SettingsDevicesReportsRound3Tests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2",
                    new Dictionary<string, string> { { "ASPxTextBoxName", name }, { "ASPxTextBoxabbreviation", name.Substring(0, 1) } })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim()); // the list offers the signed-in user's reasons
            browser = _site.SignIn("admin", "admin");

            var page = browser.Get("/Users/UserDetails.aspx?id=" + AdminUser);
            Assert.Equal(HttpStatusCode.OK, page.Status);
            var reasons = new[] { SettingsDevicesReportsRound3Tests.Option(page, "ASPxListBoxUserReason", "Dentist"), SettingsDevicesReportsRound3Tests.Option(page, "ASPxListBoxUserReason", "Court") };
            var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxCheckBoxAllReasonsAvailable", "" } }, "ASPxListBoxUserReason", reasons);
            Assert.Contains("User updated successfully", SettingsDevicesReportsRound3Tests.Alerts(saved));

            browser = _site.SignIn("admin", "admin");
            Assert.DoesNotContain("FormLogin", browser.Last.Url.AbsolutePath);
            var reopened = browser.Get("/Users/UserDetails.aspx?id=" + AdminUser).Html;
            foreach (var id in reasons)
                Assert.Matches("<option value=\"" + id + "\" selected=\"selected\">", reopened);
        }
    }
}
