using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The captioned Save of a details page and a row's own button of a panel, over HTTP through stubs/PortalHost, signed in
    /// as the administrator behind the licence.
    /// </summary>
    public class ButtonsDashboardsRound7Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public ButtonsDashboardsRound7Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>An authentication path with a terminal row (the terminal and its pair picked from the terminals) saved with
        /// the captioned Save: opened again from the list, its row names the pair terminal.</summary>
        [Fact]
        public void AuthenticationPathDetails_TheCaptionedSaveKeepsARowAndItsPairTerminal()
        {
            var (browser, gate) = SettingsDevicesReportsRound4Tests.AddDevice(_site, _site.SignIn("admin", "admin"), "Path Gate", "91");
            var (_, pair) = SettingsDevicesReportsRound4Tests.AddDevice(_site, browser, "Pair Gate", "92");
            browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/Devices/AuthenticationPathDetails.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            page = browser.PostBack(page, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(page,
                ("IdDevices", gate), ("DeviceType", "0"), ("IdDevicesGranted", gate), ("IdDevicesDenied", gate), ("DevicesPair", pair)));
            Assert.Contains("Device successfully added", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Paired path" }, { "ASPxComboBoxMovementsRules", Option(page, "ASPxComboBoxMovementsRules", "Sequencial") }
            })));
            var list = browser.Get("/Devices/AuthenticationPathList.aspx");
            var id = StoredFlagsRound5Tests.ShownKeys(list)[StoredFlagsRound5Tests.RowIndex(list, "ASPxGridView1", "Paired path")];
            Assert.Contains("<td>Pair Gate</td>", Rows(browser.Get("/Devices/AuthenticationPathDetails.aspx?id=" + id)));
        }

        /// <summary>A day's vacation added through the treatment day's vacations panel is deleted by its row's button.</summary>
        [Fact]
        public void PanelVacationList_ARowsDeleteButtonDeletesTheVacation()
        {
            var browser = _site.SignIn("admin", "admin");
            Assert.Equal("ok", browser.Get("/Tests/Parameters.aspx?VacationsDays=22").Html.Trim()); // the Configuration page's days a year
            var id = EmployeeOnAPlan(browser, "Vac Del");
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(3);
            var treatment = browser.Submit(browser.Get("/Attendance/EmployeesTreatment.aspx"), "ASPxButtonRecalc", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "SelectionTree$ddNodes$TreeDeps$sel", id }
            });
            browser.PostBack(treatment, "LinkButtonVacationsPanel", "", new Dictionary<string, string>());
            browser.Submit(browser.Get("/AbsencesVacations/PanelVacationList.aspx"), "ButtonNew", new Dictionary<string, string>());
            var vacation = browser.Get("/AbsencesVacations/PanelVacationDetails.aspx");
            Assert.Contains("were added", string.Join("|", Alerts(browser.Submit(vacation, "ButtonSave", new Dictionary<string, string> { { "ASPxComboBoxType", Option(vacation, "ASPxComboBoxType", "Day") } }))));
            var panel = browser.Get("/AbsencesVacations/PanelVacationList.aspx");
            Assert.Contains(day.ToString("dd/MM/yyyy"), Rows(panel));

            Assert.Contains("The vacation were successfully eliminated.", Alerts(browser.Submit(panel, "ImageDeletePlane", new Dictionary<string, string>())));
            Assert.DoesNotContain(day.ToString("dd/MM/yyyy"), Rows(browser.Get("/AbsencesVacations/PanelVacationList.aspx")));
        }
    }
}
