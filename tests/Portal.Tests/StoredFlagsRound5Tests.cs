/*
 * Tests that save a record on a details page, open it again and save it a second time, so the
 * second save must change the stored row rather than add one. Each test signs in, builds its own
 * data (employees, options, expense types, devices), saves a visitor, material request, expense,
 * authentication path or notice, then finds the new key from the page's redirect script or from
 * the list grid's hidden selshown field. It opens that key, edits the record or deletes a child
 * row, saves, and reads the page back to check that only the new state is shown. ShownKeys and
 * RowIndex pair each key with its row and are also used by TaskManagementRound7Tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// Details pages whose session rows carry an IsNew flag (add when set, else update or delete): a row saved once and opened
    /// again is saved a second time as the page's edit, over HTTP through stubs/PortalHost, signed in as the administrator
    /// behind the licence (the tests' helper pages).
    /// </summary>
    public class StoredFlagsRound5Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Name prefix of the employee selection tree's form fields: with "$focus" it posts one
        /// employee key as the record's owner, and with "$sel" it posts the list of ticked keys
        /// that a consult or a notice is limited to.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        private readonly PortalSite _site;

        public StoredFlagsRound5Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Behind the visitors module: a visitor saved, opened again from the page's own redirect and saved with a new
        /// name is updated (listed under the new name only).</summary>
        [Fact]
        public void VisitorDetails_AVisitorOpenedAgain_IsUpdated()
        {
            // A licence with the visitors module turned on, since the visitor pages are only
            // reached behind it.
            var browser = _site.Licensed("ModuleVisitors=true");
            var fields = new Dictionary<string, string> { { "ASPxSpinEditNumber", "871" }, { "ASPxTextBoxName", "Rui Entrada" }, { "ASPxCheckBoxEnable", "on" } };
            var created = browser.Submit(browser.Get("/Visitors/VisitorDetails.aspx"), "ButtonSave", fields);
            Assert.Contains("Data changed successfully.", EmployeesTimeTests.Alerts(created));
            // Takes the details URL with its 36-character key from the script the first save
            // writes. If the page does not redirect, Groups[1] is empty, which the next assert
            // catches before the empty path is requested.
            var again = Regex.Match(created.Html, "window.location = '(VisitorDetails.aspx\\?idVisitor=[0-9a-f-]{36})'").Groups[1].Value;
            Assert.NotEqual("", again);

            fields["ASPxTextBoxName"] = "Rui Saida";
            var saved = browser.Submit(browser.Get("/Visitors/" + again), "ButtonSave", fields);
            // Comparing against a one-element array fails if the second save shows any other alert
            // next to the success message.
            Assert.Equal(new[] { "Data changed successfully." }, EmployeesTimeTests.Alerts(saved));
            var list = browser.Get("/Visitors/VisitorList.aspx").Html;
            Assert.Contains("Rui Saida", list);
            // The old name being gone shows the visitor row was updated; a second add would list
            // both names.
            Assert.DoesNotContain("Rui Entrada", list);
        }

        /// <summary>A material request saved, opened again (the list's edit key) and saved with another description is updated.</summary>
        [Fact]
        public void MaterialRequestDetails_ARequestOpenedAgain_IsUpdated()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Olga Pedido");
            // Adds the "Helmet" option through the grid's NEW then UPDATE. The UPDATE posts a
            // checkbox and a text editor under their edit-row names, and the combo on the request
            // page is then filled from that option.
            var options = browser.PostBack(browser.Get("/AuxiliaryTables/MaterialRequestOptionsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(options, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", "on" }, { "ASPxGridView1$E3", "Helmet" } });
            var page = browser.Get("/MaterialRequest/MaterialRequestDetails.aspx");
            var fields = new Dictionary<string, string>
            {
                { "ASPxTextBoxQuantity", "1" }, { "ASPxComboBoxMaterialRequestOptions", EmployeesTimeRound4Tests.Option(page, "ASPxComboBoxMaterialRequestOptions", "Helmet") },
                { "ASPxMemoDescription", "White helmet" }, { Tree + "$focus", ids[0] }
            };
            Assert.Contains("Order created successfully", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonSave", fields)));

            // Today is used as both ends of the consult so that the request created a moment ago
            // is inside the range.
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var consult = new Dictionary<string, string> { { "ASPxDateEdit1", today }, { "ASPxDateEdit2", today } };
            // Single() fails if the consult for this employee and day lists no request or more
            // than one, so the key is that of the request just created.
            var id = ShownKeys(browser.Submit(browser.Get("/MaterialRequest/MaterialRequestList.aspx"), "ASPxButtonConsult", consult, Tree + "$sel", ids)).Single();
            fields["ASPxMemoDescription"] = "Yellow helmet";
            var saved = browser.Submit(browser.Get("/MaterialRequest/MaterialRequestDetails.aspx?idMaterialRequest=" + id), "ButtonSave", fields);
            // The exact "Request updated successfully" alert, rather than the "Order created
            // successfully" of the first save, shows the update path was taken.
            Assert.Equal(new[] { "Request updated successfully" }, EmployeesTimeTests.Alerts(saved));
            var list = EmployeesTimeRound4Tests.Rows(browser.Submit(browser.Get("/MaterialRequest/MaterialRequestList.aspx"), "ASPxButtonConsult", consult, Tree + "$sel", ids));
            Assert.Contains("Yellow helmet", list);
            Assert.DoesNotContain("White helmet", list);
        }

        /// <summary>A new material request given a message and a file before its first save shows both when opened again.</summary>
        [Fact]
        public void MaterialRequestDetails_AMessageAndAFileOfANewRequest_AreShownWhenItIsOpenedAgain()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Rosa Pedido");
            var options = browser.PostBack(browser.Get("/AuxiliaryTables/MaterialRequestOptionsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(options, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", "on" }, { "ASPxGridView1$E3", "Jacket" } });
            var page = browser.Get("/MaterialRequest/MaterialRequestDetails.aspx");
            // The message is added by a postback before the request has ever been saved, so it
            // only lives on the page until the first save.
            page = browser.Submit(page, "ASPxButtonAddMessage", new Dictionary<string, string> { { "ASPxTexTBoxMessage", "Size L please" } });
            Assert.Contains(">Size L please<", EmployeesTimeRound4Tests.Rows(page, "ASPxGridViewMaterialRequestMessages"));
            // The file goes in with the first save itself, together with the request fields. The
            // message box is posted empty so that the only message kept is the one already in the
            // grid.
            var saved = ImportsRound4Tests.Upload(browser, page, "ButtonSave", "UploadControl", "size-chart.txt", "L: 52", new Dictionary<string, string>
            {
                { "ASPxTextBoxQuantity", "1" }, { "ASPxComboBoxMaterialRequestOptions", EmployeesTimeRound4Tests.Option(page, "ASPxComboBoxMaterialRequestOptions", "Jacket") },
                { "ASPxMemoDescription", "Rain jacket" }, { "ASPxTexTBoxMessage", "" }, { Tree + "$focus", ids[0] }
            });
            Assert.Contains("Order created successfully", EmployeesTimeTests.Alerts(saved));

            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var id = ShownKeys(browser.Submit(browser.Get("/MaterialRequest/MaterialRequestList.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxDateEdit1", today }, { "ASPxDateEdit2", today } }, Tree + "$sel", ids)).Single();
            var opened = browser.Get("/MaterialRequest/MaterialRequestDetails.aspx?idMaterialRequest=" + id);
            Assert.Contains(">Size L please<", EmployeesTimeRound4Tests.Rows(opened, "ASPxGridViewMaterialRequestMessages"));
            // The message and the file are both read from the reopened request, so both must have
            // been stored by the first save.
            Assert.Contains(">size-chart.txt<", EmployeesTimeRound4Tests.Rows(opened, "ASPxGridViewMaterialRequestFiles"));
        }

        /// <summary>An expense saved with an attachment, opened again from the list, its attachment deleted and the expense
        /// saved: opened once more, the attachment is gone.</summary>
        [Fact]
        public void ExpenseDetails_AnAttachmentDeletedOnASavedExpense_IsGone()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Paulo Recibo");
            var types = browser.PostBack(browser.Get("/Employees/ExpenseTypes.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(types, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", "Parking" } });
            var page = browser.Get("/Employees/ExpenseDetails.aspx");
            var saved = ImportsRound4Tests.Upload(browser, page, "ButtonSave", "UploadControl", "ticket.txt", "parking ticket", new Dictionary<string, string>
            {
                { "ASPxSpinEditRequestedValue", "4.5" }, { "ASPxComboBoxExpenseTypes", EmployeesTimeRound4Tests.Option(page, "ASPxComboBoxExpenseTypes", "Parking") },
                { "ASPxMemoDescription", "Airport parking" }, { Tree + "$focus", ids[0] }
            });
            Assert.Contains("Despesa gravada com sucesso!", EmployeesTimeTests.Alerts(saved));

            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var list = browser.Submit(browser.Get("/Employees/ExpenseList.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } }, Tree + "$sel", ids);
            // Picks the first row's edit image button (R0C… in the grid's naming) and posts back
            // with it as the event target. The next line checks that this moved to the details
            // page with an id in the URL.
            var details = browser.PostBack(list, Regex.Match(list.Html, "name=\"[^\"]*\\$(R0C\\d+\\$ImageButtonEdit)\"").Groups[1].Value, "", new Dictionary<string, string>());
            Assert.Contains("ExpenseDetails.aspx?id=", details.Url.ToString());
            Assert.Contains(">ticket.txt<", EmployeesTimeRound4Tests.Rows(details, "ASPxGridViewExpenseAttachments"));
            // Deletes the first attachment row in the same way; the next assert checks that the
            // grid no longer shows it before the expense is saved.
            var deleted = browser.PostBack(details, Regex.Match(details.Html, "name=\"[^\"]*\\$(R0C\\d+\\$ImageButtonDelete)\"").Groups[1].Value, "", new Dictionary<string, string>());
            Assert.DoesNotContain(">ticket.txt<", EmployeesTimeRound4Tests.Rows(deleted, "ASPxGridViewExpenseAttachments"));
            // The employee key is posted again in the tree's focus field, alongside the save.
            Assert.Contains("Despesa gravada com sucesso!", EmployeesTimeTests.Alerts(browser.Submit(deleted, "ButtonSave", new Dictionary<string, string> { { Tree + "$focus", ids[0] } })));

            // A new GET of the same path and query reloads the expense from storage rather than
            // from the page state the delete left behind.
            Assert.DoesNotContain(">ticket.txt<", EmployeesTimeRound4Tests.Rows(browser.Get(details.Url.PathAndQuery), "ASPxGridViewExpenseAttachments"));
        }

        /// <summary>An authentication path saved with two device rows, opened again from the list, one row deleted and the path
        /// saved: opened once more, only the other row is left.</summary>
        [Fact]
        public void AuthenticationPathDetails_ADeviceRowDeletedOnASavedPath_IsGone()
        {
            var browser = _site.SignIn("admin", "admin");
            var devices = new[] { "Gate East", "Gate West" };
            // Each device gets a two-character code built from "8" and its index ("80", "81");
            // AddDevice hands back the new device's key.
            var ids = devices.Select((name, i) => SettingsDevicesReportsRound4Tests.AddDevice(_site, browser, name, "8" + i).Device).ToList();
            // A new session is signed in before the path page is opened.
            browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Devices/AuthenticationPathDetails.aspx");
            foreach (var device in ids)
            {
                // Each device becomes one grid row. The same key fills the device, granted and
                // denied columns, with device type 1, and the grid's NEW then UPDATE postbacks are
                // chained on the returned page.
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", SettingsDevicesReportsRound3Tests.EditRow(page,
                    ("IdDevices", device), ("DeviceType", "1"), ("IdDevicesGranted", device), ("IdDevicesDenied", device)));
            }
            var fields = new Dictionary<string, string> { { "ASPxTextBoxName", "Gate path" }, { "ASPxComboBoxMovementsRules", EmployeesTimeRound4Tests.Option(page, "ASPxComboBoxMovementsRules", "Sequencial") } };
            // ButtonAdd on a path without an id is the add path, hence "Device successfully
            // added"; the same button on a saved path answers "Successfully modified device".
            Assert.Contains("Device successfully added", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonAdd", fields)));

            var list = browser.Get("/Devices/AuthenticationPathList.aspx");
            // RowIndex counts rows before the one showing "Gate path", and that index picks the
            // matching key from selshown. This relies on selshown holding keys in the same order
            // as the shown rows.
            var id = ShownKeys(list)[RowIndex(list, "ASPxGridView1", "Gate path")];
            var details = browser.Get("/Devices/AuthenticationPathDetails.aspx?id=" + id);
            // The alternation "Gate East|Gate West" matches whichever device name comes first in
            // the grid, and that is the row DELETE|0 removes on the next line.
            var first = Regex.Match(EmployeesTimeRound4Tests.Rows(details), devices[0] + "|" + devices[1]).Value;
            var deleted = browser.PostBack(details, "ASPxGridView1", "DELETE|0", new Dictionary<string, string>());
            Assert.Contains("Successfully modified device", EmployeesTimeTests.Alerts(browser.Submit(deleted, "ButtonAdd", fields)));

            var rows = EmployeesTimeRound4Tests.Rows(browser.Get("/Devices/AuthenticationPathDetails.aspx?id=" + id));
            Assert.DoesNotContain(first, rows);
            // Single() picks the device not deleted; the second save must keep it while dropping
            // the other.
            Assert.Contains(devices.Single(d => d != first), rows);
        }

        /// <summary>A notice published to two employees with a document, opened again from the list (another notice opened in another
        /// tab meanwhile), its document deleted and the notice saved: opened once more, the document is gone.</summary>
        [Fact]
        public void WarningDetails_ADocumentDeletedOnASavedNotice_IsGone()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var ids = EmployeesTimeTests.AddEmployees(browser, "Vasco Aviso", "Nuno Aviso");
            var page = browser.Get("/Warnings/WarningDetails.aspx");
            // The document is uploaded with the page's save button name; the returned page keeps
            // the uploaded file.
            page = ImportsRound4Tests.Upload(browser, page, "ButtonSave", "ASPxUploadDocument", "evacuation.txt", "exit by the north door");
            page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // A NEW then UPDATE with no fields puts the uploaded document into the grid, which the
            // next assert checks.
            page = browser.PostBack(page, "ASPxGridView1", "UPDATE", new Dictionary<string, string>());
            Assert.Contains(">evacuation.txt<", EmployeesTimeRound4Tests.Rows(page));
            var fields = new Dictionary<string, string> { { "ASPxTextBoxTitle", "Evacuation drill" }, { "ASPxMemo1", "Friday" }, { "ASPxDateEditDatePublish", DateTime.Today.ToString("yyyy-MM-dd") } };
            // The alert repeats the publish date, so the expected text is built from the same
            // yyyy-MM-dd date that was posted.
            Assert.Contains("Notice will come into force on the day " + DateTime.Today.ToString("yyyy-MM-dd") + "!", EmployeesTimeTests.Alerts(browser.Submit(page, "ButtonAddNewWarning", fields, Tree + "$sel", ids)));

            // A copy of the fields with only the title changed gives a second notice for the same
            // employees and day.
            var other = new Dictionary<string, string>(fields) { ["ASPxTextBoxTitle"] = "Lunch break" };
            Assert.Contains("Notice will come into force on the day " + DateTime.Today.ToString("yyyy-MM-dd") + "!", EmployeesTimeTests.Alerts(browser.Submit(browser.Get("/Warnings/WarningDetails.aspx"), "ButtonAddNewWarning", other, Tree + "$sel", ids)));

            var list = browser.Get("/Warnings/WarningList.aspx");
            // Both lists and keys are read from the warnings grid, not the default ASPxGridView1,
            // which on this page holds the documents.
            var id = ShownKeys(list, "ASPxGridViewWarnings")[RowIndex(list, "ASPxGridViewWarnings", "Evacuation drill")];
            var details = browser.Get("/Warnings/WarningDetails.aspx?idWarning=" + id);
            Assert.Contains(">evacuation.txt<", EmployeesTimeRound4Tests.Rows(details));
            // The other notice opened in another tab of the session meanwhile: this page keeps its own document list.
            browser.Get("/Warnings/WarningDetails.aspx?idWarning=" + ShownKeys(list, "ASPxGridViewWarnings")[RowIndex(list, "ASPxGridViewWarnings", "Lunch break")]);
            // The delete is posted from the state of the first details page, after the other
            // notice was opened in the same session.
            var deleted = browser.PostBack(details, "ASPxGridView1", "DELETE|0", new Dictionary<string, string>());
            Assert.Contains("Data updated successfully", EmployeesTimeTests.Alerts(browser.Submit(deleted, "ButtonAddNewWarning", fields, Tree + "$sel", ids)));

            // A fresh GET by the first notice's key shows what was stored by the save.
            Assert.DoesNotContain(">evacuation.txt<", EmployeesTimeRound4Tests.Rows(browser.Get("/Warnings/WarningDetails.aspx?idWarning=" + id)));
        }

        /// <summary>The page's grid's shown row keys (the hidden selshown field), in row order.</summary>
        internal static List<string> ShownKeys(Page page, string grid = "ASPxGridView1")
        {
            // The inner match takes the value of the hidden input whose name ends in the grid's id
            // plus "$selshown". The outer match pulls each lowercase GUID out of it in order. A
            // page without that field gives an empty string and so an empty list.
            return Regex.Matches(Regex.Match(page.Html, "name=\"[^\"]*" + grid + "\\$selshown\" value=\"([^\"]*)\"").Groups[1].Value, "[0-9a-f]{8}(?:-[0-9a-f]{4}){3}-[0-9a-f]{12}")
                .Cast<Match>().Select(m => m.Value).ToList();
        }

        /// <summary>The index of the grid's row that shows <paramref name="text"/> (rows before it, less the header row).</summary>
        internal static int RowIndex(Page page, string grid, string text)
        {
            // Rows gives the grid's markup, expected to open with one header row ahead of the data
            // rows.
            var rows = EmployeesTimeRound4Tests.Rows(page, grid);
            // Counts the <tr tags before the first cell whose whole text is the given string; the
            // count includes the row's own tag. Example: header row then target as first data row
            // gives 2, minus 2 is index 0. If the text is not shown, IndexOf returns -1 and
            // Substring throws.
            return Regex.Matches(rows.Substring(0, rows.IndexOf(">" + text + "<", StringComparison.Ordinal)), "<tr\\b").Count - 2;
        }
    }
}
