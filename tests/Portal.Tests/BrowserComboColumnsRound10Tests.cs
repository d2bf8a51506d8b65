using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The grid columns that the page code fills with a list, over HTTP through stubs/PortalHost, signed in as the
    /// administrator behind the licence.
    /// </summary>
    public class BrowserComboColumnsRound10Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserComboColumnsRound10Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>An employee's contracts: a new row offers the contracts by name; the one chosen is stored and listed by name.</summary>
        [Fact]
        public void EmployeeContract_ANewRowOffersTheContracts_AndStoresTheOneChosen()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var contracts = browser.PostBack(browser.Get("/AuxiliaryTables/Contracts.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(contracts, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Fixed term" } });
            var url = "/Employees/EmployeeDetails.aspx?idEmployee=" + AddEmployees(browser, "Cid Contract")[0];
            var row = browser.PostBack(browser.Get(url), "ASPxGridViewContract", "NEW", new Dictionary<string, string>());
            var contract = Option(row, "ASPxGridViewContract_E3", "Fixed term");
            Assert.NotEqual("", contract);
            browser.PostBack(row, "ASPxGridViewContract", "UPDATE", new Dictionary<string, string>
                { { "ASPxGridViewContract$E3", contract }, { "ASPxGridViewContract$E4", DateTime.Today.ToString("yyyy-MM-dd") } });
            Assert.Contains(">Fixed term</td>", Rows(browser.Get(url), "ASPxGridViewContract"));
        }

        /// <summary>A visitor's access zone: the Type editor calls the IdType editor's callback, which fills the type's items; the
        /// item chosen is kept on Update, though the callback's editor is rebuilt empty, and the row is stored.</summary>
        [Fact]
        public void VisitorAccessZone_TheTypeFillsItsItems_AndTheItemChosenIsStored()
        {
            const string G = "ASPxGridViewVisitorSportAccessZone";
            var browser = _site.Licensed("ModuleVisitors=true");
            browser.Submit(browser.Get("/AccessControl/AccessZoneDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Swim hall" }, { "ASPxCheckBoxEnable", "on" } });
            var created = browser.Submit(browser.Get("/Visitors/VisitorDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditNumber", "611" }, { "ASPxTextBoxName", "Ines Zone" } });
            var url = "/Visitors/" + Regex.Match(created.Html, "window.location = '(VisitorDetails.aspx\\?idVisitor=[0-9a-f-]{36})'").Groups[1].Value;
            var row = browser.PostBack(browser.Get(url), G, "NEW", new Dictionary<string, string>());
            Assert.Contains("cmbIdType.PerformCallback(s.value)", row.Html);
            var values = new Dictionary<string, string> { { G + "$E4", Option(row, G + "_E4", "Swim hall") }, { G + "$E9", "4" } };
            var filled = browser.PostBack(row, G + "$E5", "4", values);
            values[G + "$E5"] = Option(filled, G + "_E5", "Entradas");
            browser.PostBack(filled, G, "UPDATE", values);
            Assert.Contains(">Swim hall</td>", Rows(browser.Get(url), G));
        }
    }
}
