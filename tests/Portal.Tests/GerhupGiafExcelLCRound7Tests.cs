/*
 * Three tests drive the portal's pages over HTTP with the browser from the shared PortalSite
 * fixture, and use the statically imported helpers to read alerts, pick options, upload files and
 * parse grids or xlsx sheets. Each test first builds its data through ordinary page submissions.
 * It then checks either a downloaded sheet or the markup of an import preview. Where a licensed
 * session is opened after setup, it replaces the browser, and the remaining steps run as that
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeTests;
using static Portal.Tests.ExportsRound3Tests;
using static Portal.Tests.ImportsRound4Tests;

namespace Portal.Tests
{
    /// <summary>
    /// Gerhup's absences file, the Minimal import's grid and the Excel (LC) import's update, over HTTP through
    /// stubs/PortalHost, signed in as the administrator behind the licence and the export module.
    /// </summary>
    public class GerhupGiafExcelLCRound7Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public GerhupGiafExcelLCRound7Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Gerhup absences: the Sit.Prof cell of an absence holds the professional situation number the employee editor saved.</summary>
        [Fact]
        public void GerhupAbsences_WritesTheProfessionalSituationNumberAsSaved()
        {
            // The reason is created under the plain administrator sign-in, and the AllReasons
            // helper page must answer "ok" before the licensed session takes over the browser.
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Doctor Visit" }, { "ASPxTextBoxabbreviation", "DR" }, { "ASPxTextBoxCode", "DR" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim());
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var id = EmployeeOnAPlan(browser, "Rita Gerhup");
            // Only the professional situation number is posted to the employee editor. The final
            // assertion expects this exact text, 5701, back in the exported sheet.
            Assert.Contains("Successfully updated employee", Alerts(browser.Submit(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ButtonSave",
                new Dictionary<string, string> { { "ASPxTextBoxNumberProfessionalSituation", "5701" } })));
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            Assert.Contains("The employees absence has been added.", Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", first.AddDays(2).ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", first.AddDays(2).ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Doctor Visit") }
            }, Tree + "$sel", new[] { id })));

            // The consult spans the whole current month, from its first day to its last, so it
            // includes the absence on the month's third day; only this one employee is selected in
            // the tree.
            var consulted = browser.Submit(browser.Get("/ImportExport/GerhupAbsences.aspx"), "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", new[] { id });
            var rows = XlsxRows(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            // XlsxRows keys rows by number, with row 1 as the header. rows[2] is therefore the
            // absence's row, and index 0 is its first cell.
            Assert.Equal("5701", rows[2][0]);
        }

        /// <summary>Minimal: the grid shows the consulted file's values.</summary>
        [Fact]
        public void Minimal_GridShowsTheConsultedFilesValues()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // The uploaded CSV has two lines ahead of its single data row, and only that row's
            // five values are checked in the grid.
            var consulted = Upload(browser, browser.Get("/ImportExport/Minimal.aspx"), "ASPxButtonConsult", "UploadControl", "minimal.csv",
                "Efectv;rhEmployee;Nome;Data;TipoHor\r\n;Number;;Admissao;\r\n8991;R8991;Joana Grelha;2024-01-15;T1\r\n");
            // (?s) lets .* cross line breaks, so the five values only need to appear in this order
            // somewhere in the grid rows.
            Assert.Matches("(?s)>8991<.*>R8991<.*>Joana Grelha<.*>2024-01-15<.*>T1<", EmployeesTimeRound4Tests.Rows(consulted));
        }

        /// <summary>Excel (LC): a second file of the same number, imported with "update employees", renames the employee.</summary>
        [Fact]
        public void ExcelLc_UpdateRenamesTheEmployee()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Both passes import number 8981, first under one name and then under another. With
            // "update employees" on, the second pass must change the same employee rather than add
            // a new one.
            foreach (var name in new[] { "Mario Lc", "Mario Lcnovo" })
            {
                var consulted = Upload(browser, browser.Get("/ImportExport/IntegrationExcelLC.aspx"), "ASPxButtonConsult", "UploadControl", "lc.xlsx", Workbook(
                    new object[] { "Empresa", "Numero", "Nome", "Sexo", "Estado", "Departamento" }, new object[] { "LC", 8981, name, "M", "S", "" }));
                // This collects every selection key the preview grid rendered, so the import
                // submits all previewed rows as chosen.
                var keys = Regex.Matches(consulted.Html, "name=\"[^\"]*ASPxGridView1\\$sel\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.Contains("Process import completed", Alerts(browser.Submit(consulted, "ButtonImport",
                    new Dictionary<string, string> { { "ASPxCheckBoxAddEmployee", "on" }, { "ASPxCheckBoxUpdateEmployees", "on" } }, "ASPxGridView1$sel", keys)));
            }
            // A fresh licensed session reads the employee tree. The angle brackets in the
            // assertions keep ">Mario Lc<" from matching inside ">Mario Lcnovo<".
            var tree = _site.Licensed("UsersLimit=50&ModuleExportation=true").Get("/Employees/ExpenseDetails.aspx").Html;
            Assert.Contains(">Mario Lcnovo<", tree);
            Assert.DoesNotContain(">Mario Lc<", tree);
        }
    }
}
