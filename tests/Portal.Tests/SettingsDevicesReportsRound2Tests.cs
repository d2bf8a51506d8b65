/*
 * Drives the break-type, overtime-type, device-command, employee-report, mailbox and alert e-mail
 * pages over HTTP with a browser signed in from the shared PortalSite fixture, and asserts on the
 * HTML each request returns. Each test fetches a page, then posts back grid commands or submits
 * buttons with form fields, and checks the alert titles or the listed rows. Several tests end on a
 * fresh sign-in, so their assertions read what was stored rather than what one session still
 * holds. The private helpers scrape the HTML with regular expressions: Option and TreeNode turn
 * visible texts into the values a form posts, EditRow builds a grid edit row's fields, and Alerts
 * collects the page's alert titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The settings, devices, communication and report pages over HTTP through stubs/PortalHost,
    /// signed in as the administrator behind the licence (the tests' helper pages).
    /// </summary>
    public class SettingsDevicesReportsRound2Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// One PortalSite is handed in by xUnit's class fixture and shared by every test of the
        /// class, so rows one test stores can be seen by the next; tests therefore look rows up by
        /// their own names rather than by counts.
        /// </summary>
        private readonly PortalSite _site;

        /// <summary>
        /// xUnit builds the fixture once per class and passes the same instance to each test's
        /// constructor.
        /// </summary>
        public SettingsDevicesReportsRound2Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void BreakTypeList_RefusesAnUnnamedRow_InsertsTwo_AndListsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            // NEW opens an empty editing row in the grid; EditRow needs that row in the returned
            // page to find the editor field names.
            var page = browser.PostBack(browser.Get("/Configurations/BreakTypeList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // A refused UPDATE returns the grid still in edit mode, so the editing row's CSS class
            // in the HTML is the sign that nothing was inserted.
            var refused = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", ""), ("Duration", "00:30")));
            Assert.Contains("dxgvEditingRow", refused.Html);

            // CANCEL closes the refused edit row first, because the loop below opens its own NEW
            // row for each insert.
            page = browser.PostBack(refused, "ASPxGridView1", "CANCEL", new Dictionary<string, string>());
            foreach (var name in new[] { "Coffee break", "Lunch break" })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                // EditRow reads the field names from the page returned by the NEW postback just
                // before it, so each insert uses that row's current editors.
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Name", name), ("Duration", "00:30")));
                // An accepted UPDATE leaves edit mode, so the editing-row class disappears.
                Assert.DoesNotContain("dxgvEditingRow", page.Html);
            }
            // A second sign-in gives a new session, so both names must come from what was stored,
            // not from the first session's grid.
            var list = _site.SignIn("admin", "admin").Get("/Configurations/BreakTypeList.aspx");
            Assert.Contains("Coffee break", list.Html);
            Assert.Contains("Lunch break", list.Html);
        }

        [Fact]
        public void TypeExtraHourDetails_RefusesAnUndescribedRow_InsertsTwo_AndListsThem()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.PostBack(browser.Get("/Configurations/TypeExtraHourDetails.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            var refused = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Description", ""), ("Factor", "1.5")));
            Assert.Contains("dxgvEditingRow", refused.Html);

            page = browser.PostBack(refused, "ASPxGridView1", "CANCEL", new Dictionary<string, string>());
            foreach (var (code, description) in new[] { ("N50", "Night overtime"), ("W75", "Weekend overtime") })
            {
                page = browser.PostBack(page, "ASPxGridView1", "NEW", new Dictionary<string, string>());
                // Unlike the break types, this grid also takes a Code column; the Factor value is
                // the same for both rows.
                page = browser.PostBack(page, "ASPxGridView1", "UPDATE", EditRow(page, ("Code", code), ("Description", description), ("Factor", "1.5")));
                Assert.DoesNotContain("dxgvEditingRow", page.Html);
            }
            // Listed from the database on a new session, over the grid's pages (ten rows a page).
            var signedIn = _site.SignIn("admin", "admin");
            var list = signedIn.Get("/Configurations/TypeExtraHourDetails.aspx");
            // Every PAGE postback starts from the freshly loaded list rather than from the
            // previous page's result, so each page request is independent; the first page's HTML
            // plus pages 1 to 3 are joined into one string before searching.
            var html = list.Html + string.Concat(Enumerable.Range(1, 3).Select(p => signedIn.PostBack(list, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>()).Html));
            Assert.Contains("Night overtime", html);
            Assert.Contains("Weekend overtime", html);
        }

        /// <summary>Another country's types, saved from the general ones, one deleted there: the general type is still listed for
        /// the default country on a new session.</summary>
        [Fact]
        public void TypeExtraHourDetails_ATypeDeletedForAnotherCountry_StaysForTheDefaultCountry()
        {
            var browser = _site.SignIn("admin", "admin");
            // A new country is inserted through the countries grid so that the overtime page's
            // country combo box has an entry other than the default.
            var countries = browser.PostBack(browser.Get("/AuxiliaryTables/Countries.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            browser.PostBack(countries, "ASPxGridView1", "UPDATE", EditRow(countries, ("Name", "Spain")));
            var page = browser.Get("/Configurations/TypeExtraHourDetails.aspx");
            // The country combo box posts back with the option value that Option found for the
            // visible name, and the returned page is the one whose types the save acts on.
            page = browser.PostBack(page, "ASPxComboBoxCountry", "", new Dictionary<string, string> { { "ASPxComboBoxCountry", Option(page, "ASPxComboBoxCountry", "Spain") } });
            var saved = browser.Submit(page, "ASPxButtonSave", new Dictionary<string, string>());
            Assert.Contains("Data saved successfully", Alerts(saved));
            // The row index helper from StoredFlagsRound5Tests locates the row showing Day on the
            // saved page, and that index becomes the DELETE argument.
            browser.PostBack(saved, "ASPxGridView1", "DELETE|" + StoredFlagsRound5Tests.RowIndex(saved, "ASPxGridView1", "Day"), new Dictionary<string, string>());

            var signedIn = _site.SignIn("admin", "admin");
            var list = signedIn.Get("/Configurations/TypeExtraHourDetails.aspx");
            var html = list.Html + string.Concat(Enumerable.Range(1, 3).Select(p => signedIn.PostBack(list, "ASPxGridView1", "PAGE|" + p, new Dictionary<string, string>()).Html));
            // The delimiters around the name make the match hit a whole cell text rather than any
            // longer word that contains it.
            Assert.Contains(">Day<", html);
        }

        /// <summary>A restart asked for a terminal on DeviceList is queued as its command; EmployeesDeviceComms lists it back for that terminal.</summary>
        [Fact]
        public void EmployeesDeviceComms_RefusesNoDevice_AndListsTheCommandQueuedForATerminal()
        {
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Devices/DeviceDetails.aspx");
            // The brand is chosen by postback first, and the model option below is read from the
            // page that postback returns.
            page = browser.PostBack(page, "ASPxComboBoxBrand", "", new Dictionary<string, string> { { "ASPxComboBoxBrand", Option(page, "ASPxComboBoxBrand", "Zk") } });
            var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
            {
                { "ASPxComboBoxModel", Option(page, "ASPxComboBoxModel", "Grfa1") }, { "ASPxTextBoxName", "Comms Gate" }, { "ASPxTextBoxIP", "127.0.0.1" },
                { "ASPxTextBoxPort", "4370" }, { "ASPxTextBoxNumber", "71" }, { "ASPxTextBoxSerialNumber", "SN-71" }, { "ASPxCheckBoxEnable", "on" }
            });
            Assert.Contains("Device successfully added", Alerts(saved));

            var list = browser.Get("/Devices/DeviceList.aspx");
            // Only rows written as a bare tr tag are matched, lazily one row at a time; First
            // throws if no row shows the device name.
            var row = Regex.Matches(list.Html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">Comms Gate<")).Value;
            // The capture is the full control name ending in ImageRestartDevice within that row,
            // and it is submitted as the button that was pressed.
            var restart = Regex.Match(row, "name=\"([^\"]*\\$ImageRestartDevice)\"").Groups[1].Value;
            Assert.Contains("Information saved database", Alerts(browser.Submit(list, restart, new Dictionary<string, string>())));

            // A new session opens the command list, so the queued restart has to come from stored
            // data.
            browser = _site.SignIn("admin", "admin");
            var comms = browser.Get("/Devices/EmployeesDeviceComms.aspx");
            // Submitting with no listBox field means no device is picked, which the page refuses
            // with an alert.
            var refused = browser.Submit(comms, "ButtonImport", new Dictionary<string, string>());
            Assert.Contains("You must select a device.", Alerts(refused));

            var listed = browser.Submit(comms, "ButtonImport", new Dictionary<string, string> { { "listBox", Option(comms, "listBox", "Comms Gate") } });
            // Each row's tags become spaces before the search; Single throws unless exactly one
            // row names the terminal, so the test also fails if more than one command was listed
            // for it.
            var commandRow = Regex.Matches(listed.Html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => Regex.Replace(m.Value, "<[^>]+>", " ")).Single(r => r.Contains("Comms Gate"));
            Assert.Contains("Restart", commandRow);
        }

        /// <summary>The HR reports in Employees/ share one path (ticked employees, their rows read, a 005 report in the viewer); ReportEmployees stands for them.</summary>
        [Fact]
        public void ReportEmployees_ShowsTheTickedEmployeesRows_AndNotTheOthers()
        {
            // Three employees are added but only two are ticked below, so the third is the one the
            // report must leave out.
            AddEmployees("Hugo Registo", "Lara Registo", "Nuno Fora");
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Employees/ReportEmployees.aspx");
            // The extra arguments post the tree's selection field with one value per ticked
            // employee node.
            var report = browser.Submit(page, "ASPxButtonReport", new Dictionary<string, string>(), "SelectionTree$ddNodes$TreeDeps$sel",
                new[] { TreeNode(page, "SelectionTree", "Hugo Registo"), TreeNode(page, "SelectionTree", "Lara Registo") });
            // Only the HTML from the report viewer's div to the end of the page is searched, with
            // tags turned into spaces, so names elsewhere on the page, such as in the selection
            // tree, cannot satisfy the assertions.
            var rows = Regex.Replace(Regex.Match(report.Html, "<div class=\"xr-report\".*", RegexOptions.Singleline).Value, "<[^>]+>", " ");
            Assert.Contains("Hugo Registo", rows);
            Assert.Contains("Lara Registo", rows);
            Assert.DoesNotContain("Nuno Fora", rows);
        }

        /// <summary>Two approval notices in the user's mailbox are listed; one marked read drops out of the unread list, and the read list shows both.</summary>
        [Fact]
        public void MailBox_ListsTheUsersNotices_AndAReadOneLeavesTheUnreadList()
        {
            var browser = _site.SignIn("admin", "admin");
            // The test helper page stores one approval notice for each listed date in the
            // signed-in user's mailbox and answers with the text ok.
            Assert.Equal("ok", browser.Get("/Tests/MailBoxNotices.aspx?dates=2026-11-02,2026-11-03").Html.Trim());

            var page = browser.Get("/Common/MailBox.aspx");
            // The notice text is counted on the page, one match per notice listed.
            Assert.Equal(2, Regex.Matches(page.Html, "foi aprovado no dia").Count);

            // Only the first read button is taken, so exactly one notice is marked read; the
            // leading ctl00$ lies outside the group and is left out of the name passed to
            // PostBack.
            var read = Regex.Match(page.Html, "name=\"ctl00\\$([^\"]*\\$ButtonReaded)\"").Groups[1].Value;
            page = browser.PostBack(page, read, "", new Dictionary<string, string>());
            Assert.Equal(1, Regex.Matches(page.Html, "foi aprovado no dia").Count);

            // Ticking the show-read check box posts back and lists read notices as well, so the
            // count returns to two.
            page = browser.PostBack(page, "ASPxCheckBoxShowReaded", "", new Dictionary<string, string> { { "ASPxCheckBoxShowReaded", "on" } });
            Assert.Equal(2, Regex.Matches(page.Html, "foi aprovado no dia").Count);
        }

        /// <summary>An alert for two employees whose e-mails the service sent: AlertExportEmails lists a sent e-mail per employee.</summary>
        [Fact]
        public void AlertExportEmails_ListsTheAlertEmailsSentForTheTickedEmployees()
        {
            AddEmployees("Gil Envio", "Rui Envio");
            var browser = _site.SignIn("admin", "admin");
            var page = browser.Get("/Alerts/AlertDetails.aspx");
            var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxName", "Mail both" }, { "ASPxComboBoxType", Option(page, "ASPxComboBoxType", "Birthday") }, { "ASPxSpinProperties", "3" }
                }, "SelectionTree$ddNodes$TreeDeps$sel", new[] { TreeNode(page, "SelectionTree", "Gil Envio"), TreeNode(page, "SelectionTree", "Rui Envio") });
            Assert.Contains("Alert added successfully", Alerts(saved));
            // The helper page records sent alert e-mails for the comma-separated names and answers
            // with ok.
            Assert.Equal("ok", browser.Get("/Tests/SentAlertEmails.aspx?names=Gil%20Envio,Rui%20Envio").Html.Trim());

            page = browser.Get("/Alerts/AlertExportEmails.aspx");
            // Start and end are both today, formatted as year-month-day, because the e-mails were
            // recorded today.
            var today = new Dictionary<string, string> { { "ASPxDateEditStartDate", DateTime.Today.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", DateTime.Today.ToString("yyyy-MM-dd") } };
            var listed = browser.Submit(page, "ASPxButtonConsult", today, "SelectionTree$ddNodes$TreeDeps$sel",
                new[] { TreeNode(page, "SelectionTree", "Gil Envio"), TreeNode(page, "SelectionTree", "Rui Envio") });
            var rows = Regex.Matches(listed.Html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => Regex.Replace(m.Value, "<[^>]+>", " ")).ToList();
            // Each row must carry both the employee's name and the alert text built from that
            // name, so a row for one employee cannot satisfy the other's check.
            Assert.Contains(rows, r => r.Contains("Gil Envio") && r.Contains("Alert for Gil Envio"));
            Assert.Contains(rows, r => r.Contains("Rui Envio") && r.Contains("Alert for Rui Envio"));
        }

        /// <summary>
        /// Finds the select whose name ends with $ followed by the id (the name attribute has to
        /// come first in the tag), then returns the value of the first option whose HTML-decoded,
        /// trimmed text equals the given text. First throws when no option matches.
        /// </summary>
        private static string Option(Page page, string id, string text)
        {
            var select = Regex.Match(page.Html, "<select name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Matches(select, "<option value=\"([^\"]*)\"[^>]*>\\s*([^<]*?)\\s*</option>").Cast<Match>()
                .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value;
        }

        /// <summary>The grid's edit row fields by column caption (the header cell above each editor), set to the given values.</summary>
        internal static Dictionary<string, string> EditRow(Page page, params (string Column, string Value)[] values)
        {
            // Captions come from the first row whose first cell is a th; any link inside a
            // caption, such as a sort link, is removed before trimming, so headers[i] is the
            // caption of column i.
            var headers = Regex.Matches(Regex.Match(page.Html, "<tr>\\s*<th>.*?</tr>", RegexOptions.Singleline).Value, "<th>(.*?)</th>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(m.Groups[1].Value, "<a\\b.*?</a>", "").Trim()).ToList();
            // cells[i] is the name of the first input inside column i of the editing row; a cell
            // without one gives an empty name.
            var cells = Regex.Matches(Regex.Match(page.Html, "<tr class=\"dxgvEditingRow\">(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Match(m.Groups[1].Value, "name=\"([^\"]*)\"").Groups[1].Value).ToList();
            // The result starts from every page field that belongs to the editing row, so editors
            // the test does not set keep the values the page already holds.
            var row = page.Fields().Where(f => cells.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value);
            foreach (var v in values)
                row[cells[headers.IndexOf(v.Column)]] = v.Value;
            return row;
        }

        private void AddEmployees(params string[] names)
        {
            // The names are joined with commas and escaped into one query value, so a name that
            // contains a comma would arrive as two.
            var added = _site.SignIn("admin", "admin").Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
        }

        /// <summary>The messages the page shows with ShowAlertBox (its Swal.fire toasts).</summary>
        private static List<string> Alerts(Page page)
        {
            // The capture allows backslash escapes inside the single-quoted title; only an escaped
            // quote is turned back into a plain quote, and any other escape is left as it is.
            return Regex.Matches(page.Html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\\'", "'")).ToList();
        }

        /// <summary>The value of a SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string tree, string text)
        {
            // The node's value attribute has to follow its name directly, and the node text has to
            // come right after the self-closing input; with no match the result is an empty string
            // rather than an exception.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(tree) + "\\$ddNodes\\$TreeDeps\\$(?:focus|sel)\" value=\"([^\"]*)\"[^>]*/>" + Regex.Escape(text) + "<").Groups[1].Value;
        }
    }
}
