/*
 * Three tests exercise pages through the shared PortalSite browser: an import preview for SAP
 * departments, a task-hours report by sector together with its Excel export, and CentralGest's
 * absence file. Each test sets up its data through page submissions and then checks text either in
 * the grid markup (via EmployeesTimeRound4Tests.Rows) or in a downloaded sheet. XlsxRows returns
 * rows keyed by number, with row 1 as the header, and each row is joined with "|" before matching.
 * The sector test depends on a specific order: sector, unit, task and employee first, then a new
 * session, then the movement, the report and the export.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.ExportsRound3Tests;

namespace Portal.Tests
{
    /// <summary>
    /// The grids and exports over HTTP through stubs/PortalHost, signed in as the administrator behind the licence
    /// and its modules (the tests' helper pages): grids whose markup defines no columns, and CentralGest's file.
    /// </summary>
    public class GridsExportsRound7Tests : IClassFixture<PortalSite>
    {
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public GridsExportsRound7Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>SAP departments: the preview after Load lists the file's rows (code, parent, name) before Import.</summary>
        [Fact]
        public void SapImportDepartments_PreviewListsTheFilesRows()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Each line is fixed width: an 8-character code, an 8-character parent code, then the
            // name. The first line's parent is all zeros, and the second line names SAP971 as its
            // parent.
            var loaded = ImportsRound4Tests.Upload(browser, browser.Get("/ImportExport/SAPImportDepartments.aspx"), "ButtonUploadDocument", "FileUploadDocument", "departments.txt",
                "SAP971  00000000Sap Preview One     \r\nSAP972  SAP971  Sap Preview Two     \r\n");
            var rows = EmployeesTimeRound4Tests.Rows(loaded);
            // The td patterns allow any attributes, so only the text and order of the code, parent
            // and name cells are checked.
            Assert.Matches(">SAP971</td><td[^>]*>00000000</td><td[^>]*>Sap Preview One</td>", rows);
            Assert.Matches(">SAP972</td><td[^>]*>SAP971</td><td[^>]*>Sap Preview Two</td>", rows);
        }

        /// <summary>Hours of employees by sectors: a consult lists the chosen employee's sector movement (task, sector, employee,
        /// minutes); the Excel export writes it under the captions the page gives the columns.</summary>
        [Fact]
        public void HoursOfEmployeesBySectors_ListsTheRows_AndExportsThemUnderTheirCaptions()
        {
            var browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true");
            // The AllSectors helper page must answer "ok" before the Assembly sector is created.
            Assert.Equal("ok", browser.Get("/Tests/AllSectors.aspx").Html.Trim());
            browser.Get("/TaskManagement/Sectors.aspx");
            browser.Submit(browser.Get("/TaskManagement/SectorsDetails.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Assembly" } });
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Piece" } });
            var task = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            // This takes the 36-character GUID of the checkbox labelled Assembly. The same value
            // links the task to the sector and later selects the sector on the movements page.
            var sector = Regex.Match(task.Html, "value=\"([0-9a-f-]{36})\"[^>]*/>\\s*(?:<label[^>]*>)?Assembly<").Groups[1].Value;
            browser.Submit(task, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Riveting" }, { "ASPxTextBoxCode", "91" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(task, "ASPxComboBoxUnit", "Piece") }, { "ASPxComboBoxProfile", Option(task, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(task, "ASPxComboBoxCostCenter", "Default") }
            }, "ASPxCheckBoxListSectors", new[] { sector });
            var id = AddEmployees(browser, "Rita Rebite")[0];
            // The task and employee were created in the earlier session, so the movements page is
            // opened from a new one.
            browser = _site.Licensed("UsersLimit=50&ModuleTaskManagement=true"); // the session's task list
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(4);
            // The first submit carries only the sector, which returns a page whose task combo
            // offers that sector's tasks. The second submit picks Riveting from that returned
            // page.
            var chosen = browser.Submit(browser.Get("/TaskManagement/SectorsAddMovements.aspx"), "ASPxButtonSave", new Dictionary<string, string> { { "ASPxComboBoxSector", sector } });
            Assert.Contains("Movimentos adicionados com sucesso!", EmployeesTimeTests.Alerts(browser.Submit(chosen, "ASPxButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxSector", sector }, { "ASPxComboBoxTasks", Option(chosen, "ASPxComboBoxTasks", "Riveting") },
                { "ASPxDateEditStartDate", day.ToString("yyyy-MM-dd") + " 08:00" }, { "ASPxDateEditEndDate", day.ToString("yyyy-MM-dd") + " 11:00" },
                { "ASPxTimeEditExtraHours", "00:00" }, { "ASPxTimeEditBreakHours", "00:00" }, { "ASPxTimeEditDriveHours", "00:00" }
            }, Tree + "$sel", new[] { id })));

            var period = Range(day, day);
            // The tree dropdown's text is posted as the employee's name alongside the selection of
            // the same id.
            period["SelectionTree$ddNodes"] = "Rita Rebite";
            var consulted = browser.Submit(browser.Get("/TaskManagement/ReportTaskManagementHoursOfEmployeesBySectors.aspx"), "ASPxButtonReport", period, Tree + "$sel", new[] { id });
            // Two cells of any text sit between Assembly and the employee's name, and three more
            // come before the 180 minutes.
            Assert.Matches(">Riveting</td><td[^>]*>Assembly</td>(?:<td[^>]*>[^<]*</td>){2}<td[^>]*>Rita Rebite</td>(?:<td[^>]*>[^<]*</td>){3}<td[^>]*>180</td>", EmployeesTimeRound4Tests.Rows(consulted));
            var fields = consulted.Fields();
            // An image button posts its click as name.x and name.y coordinates. Adding both makes
            // this raw form post count as a click of the XLS button.
            fields[consulted.NameOf("ImageButtonXLS") + ".x"] = "1";
            fields[consulted.NameOf("ImageButtonXLS") + ".y"] = "1";
            var sheet = XlsxRows(browser, EmployeesTimeRound4Tests.PostForm(browser, consulted, fields));
            // The header row must carry the captions in the same column order, and with the same
            // gaps, as the consulted grid.
            Assert.Matches("\\|Task\\|Sector\\|[^|]*\\|Number\\|Employee\\|(?:[^|]*\\|){3}Total minutes\\|", string.Join("|", sheet[1]));
            Assert.Matches("\\|Riveting\\|Assembly\\|[^|]*\\|[^|]*\\|Rita Rebite\\|(?:[^|]*\\|){3}180\\|", string.Join("|", sheet[2]));
        }

        /// <summary>CentralGest: with its export types (all by default), a consult of the chosen employee's absence writes the
        /// file's row (the reason's code, the day, 8 hours).</summary>
        [Fact]
        public void CentralGest_WritesTheChosenEmployeesAbsence()
        {
            // The reason is created under the plain sign-in and confirmed by the AllReasons helper
            // page before the licensed session replaces the browser.
            var browser = _site.SignIn("admin", "admin");
            Assert.Contains("Reason created successfully", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2", new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "Training" }, { "ASPxTextBoxabbreviation", "TRN" }, { "ASPxTextBoxCode", "TRN" }, { "ASPxCheckBoxAbsenceExportIntegration", "on" }
            })));
            Assert.Equal("ok", browser.Get("/Tests/AllReasons.aspx").Html.Trim());
            browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var ids = new[] { EmployeesTimeTests.EmployeeOnAPlan(browser, "Ciro Central") };
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var day = first.AddDays(2);
            var form = browser.Get("/AbsencesVacations/FormNewAbsences.aspx");
            Assert.Contains("The employees absence has been added.", EmployeesTimeTests.Alerts(browser.Submit(form, "ButtonNew", new Dictionary<string, string>
            {
                { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", day.ToString("yyyy-MM-dd") }, { "ASPxComboBoxMotivo", Option(form, "ASPxComboBoxMotivo", "Training") }
            }, Tree + "$sel", ids)));

            var page = browser.Get("/ImportExport/CentralGest.aspx");
            // The consult covers the whole current month, so the absence on its third day is
            // included.
            var consulted = browser.Submit(page, "ButtonImport", Range(first, first.AddMonths(1).AddDays(-1)), Tree + "$sel", ids);
            var sheet = XlsxRows(browser, browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>()));
            // Two rows are expected: the header and the single absence.
            Assert.Equal(2, sheet.Count);
            // The joined row starts with "|", so its first cell is empty. The day is compared as
            // its OLE Automation date number; for example, 1 January 2024 becomes 45292. The row
            // then ends with 8 hours and 1.
            Assert.Matches("^\\|0\\|TRN\\|[^|]*\\|" + day.ToOADate() + "\\|8\\|1\\|", string.Join("|", sheet[2]));
        }
    }
}
