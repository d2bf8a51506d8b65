/*
 * Drives four grid pages over HTTP with a licensed browser, creating each test's data through the
 * pages themselves: a reason, an employee, a schedule with a service scale, and a contingent. Each
 * test reads the rendered HTML with regular expressions to recover what the grid's client script
 * would use, such as row keys, visible indexes and callback arguments. It then posts those values
 * back as the script would. Each test checks both that the page emits the script wiring and that
 * the callback it describes gives the expected server answer. AddEmployees, Assign, Option and
 * Alerts are reached through the two static imports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Portal.Tests.EmployeesTimeRound4Tests;
using static Portal.Tests.EmployeesTimeTests;

namespace Portal.Tests
{
    /// <summary>
    /// The grids' client side over HTTP through stubs/PortalHost, signed in as the administrator behind the licence
    /// (the tests' helper pages): what the page hands its grid's client script (the message after a row action, the row's
    /// key for its edit button, the planning's and the contingents' callbacks).
    /// </summary>
    public class BrowserGridsRound8Tests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// One PortalSite instance is shared by every test in the class through IClassFixture, and
        /// each test looks its rows up by a name no other test here uses.
        /// </summary>
        private readonly PortalSite _site;

        public BrowserGridsRound8Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Reasons: a reason deleted from the list answers with the grid's message, which its EndCallback shows as
        /// ShowAlertBox shows one.</summary>
        [Fact]
        public void ReasonList_DeletedReason_ShowsTheGridsMessage()
        {
            // The browser is signed in under a licence carrying these grants, as for every test in
            // this class.
            var browser = _site.Licensed("UsersLimit=50");
            // The reason is created through its details page, and the alert text confirms the save
            // before the list is read.
            Assert.Contains("Reason created successfully", Alerts(browser.Submit(browser.Get("/Configurations/ReasonDetails.aspx"), "Button2",
                new Dictionary<string, string> { { "ASPxTextBoxName", "Gone reason" }, { "ASPxTextBoxabbreviation", "G" } })));
            var list = browser.Get("/Configurations/ReasonList.aspx");
            // Each match runs from a row's delete argument, with its quote HTML-encoded as &#39;,
            // lazily to that row's </tr>. Singleline lets the dot cross newlines. First keeps the
            // row whose cells include ">Gone reason<", and group 1 is its key:
            // "DELETE|17&#39;)...>Gone reason<...</tr>" gives "17". First throws if no row
            // matches.
            var row = Regex.Matches(list.Html, "DELETE\\|(\\d+)&#39;\\).*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">Gone reason<")).Groups[1].Value;
            // Posts the same grid callback argument the row's delete link would send.
            var deleted = browser.PostBack(list, "ASPxGridView1", "DELETE|" + row, new Dictionary<string, string>());
            // cpAlertMessage is a client property serialized into the callback response.
            Assert.Contains("\"cpAlertMessage\":\"Successfully deleted\"", deleted.Html);
            Assert.Contains("(OnEndCallback)(", deleted.Html);
            // [^<]* keeps the match inside one script block, so OnEndCallback itself must hand
            // cpAlertMessage and cpAlertIcon to ShowAlertBox. alerts.js, checked next, is where
            // the client's ShowAlertBox is served.
            Assert.Matches("function OnEndCallback\\(s, e\\) \\{[^<]*ShowAlertBox\\(s\\.cpAlertMessage, s\\.cpAlertIcon\\)", deleted.Html);
            Assert.Contains("<script src=\"../Scripts/alerts.js\"></script>", deleted.Html);
        }

        /// <summary>Employees: a row's edit button runs the list's CustomButtonClick on the grid's client object, which holds the
        /// details' prefix (cpEditRedirectUrl) and the row's key; that address opens the employee's details.</summary>
        [Fact]
        public void EmployeeList_EditButton_OpensTheEmployeesDetails()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var id = AddEmployees(browser, "Edna Lista")[0];
            var list = browser.Get("/Employees/EmployeeList.aspx");
            // The tempered token (?:(?!</tr>).)* never crosses a row end, so the match starts at
            // the <tr> of the row holding ">Edna Lista<" and covers only that row.
            var row = Regex.Match(list.Html, "<tr>(?:(?!</tr>).)*>Edna Lista<", RegexOptions.Singleline).Value;
            // From the row's encoded edit-button handler: group 1 is the row's visibleIndex and
            // group 2 is the name of the grid's client object in window.
            var index = Regex.Match(row, "buttonID: &quot;editButton&quot;, visibleIndex: (\\d+), processOnServer: false \\}; \\(OnCustomButtonClick\\)\\(window\\[&quot;(\\w+)&quot;\\], e\\)");
            Assert.True(index.Success, row);
            // Finds the initializer script for that same client object by its name. Group 1 is the
            // keys array, and group 2 is cpEditRedirectUrl, taken from within one script block.
            var client = Regex.Match(list.Html, "\\(function\\(s\\)\\{ var keys = \\[([^\\]]*)\\]; s\\.GetRowKey = [^<]*\"cpEditRedirectUrl\":\"([^\"]*)\"[^<]*\\}\\)\\(window\\[\"" + index.Groups[2].Value + "\"\\]\\);");
            // GetRowKey resolves a visible index through the keys array. With keys ["5","9"] and
            // visibleIndex 1, the row's key is "9", which must be the new employee's id.
            Assert.Equal(id, Regex.Matches(client.Groups[1].Value, "\"([^\"]*)\"")[int.Parse(index.Groups[1].Value)].Groups[1].Value);
            Assert.Contains("if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);", list.Html);
            // The redirect prefix is resolved from the list's /Employees/ folder, as
            // window.location would do it from that page.
            var details = browser.Get("/Employees/" + client.Groups[2].Value + id);
            Assert.Equal(System.Net.HttpStatusCode.OK, details.Status);
            Assert.Contains("value=\"Edna Lista\"", details.Html);
        }

        /// <summary>Service-scale planning: a schedule button chooses its shift (shifts) and a day cell posts the grid's callback
        /// with that shift, the employee and the day, which stores it (cpResult "1"; the planning shows it).</summary>
        [Fact]
        public void ScaleServicePlanning_AScheduleButtonThenADayCell_StoresTheShift()
        {
            // The licence also grants the two scale modules this planning needs.
            var browser = _site.Licensed("UsersLimit=50&ModuleScales=true&ModuleScalesServices=true");
            var id = AddEmployees(browser, "Plan Ada")[0];
            Assert.Contains("Daily plan successfully added", Alerts(browser.Submit(browser.Get("/Schedules/ScheduleDetails.aspx"), "ButtonSave", new Dictionary<string, string>
                { { "ASPxTextBoxName", "Day Ada" }, { "ASPxTimeEditEntryHour", "09:00" }, { "ASPxTimeEditExitHour", "17:00" }, { "ASPxTimeEditWorkHours", "08:00" }, { "ASPxCheckBoxAtive", "on" } })));
            // The schedule's value is read from the combo that lists it, and is used below as the
            // value its planning button and callback carry.
            var schedule = Option(browser.Get("/Schedules/Default.aspx"), "ASPxComboBoxEditScheduleMain", "Day Ada");
            // NEW then UPDATE on the schedules grid adds one row with this schedule, "1" in E5 and
            // the listed day boxes checked, before the service scale is saved as "Ada Plan".
            var service = browser.PostBack(browser.Get("/ServiceScales/ScaleServiceDetails.aspx"), "ASPxGridViewSchedules", "NEW", new Dictionary<string, string>());
            var row = new Dictionary<string, string> { { "ASPxGridViewSchedules$E4", schedule }, { "ASPxGridViewSchedules$E5", "1" } };
            foreach (var day in new[] { 1, 2, 7, 8, 9, 10, 11, 12 })
                row["ASPxGridViewSchedules$E" + day] = "on";
            service = browser.PostBack(service, "ASPxGridViewSchedules", "UPDATE", row);
            Assert.Contains("Added successfully", Alerts(browser.Submit(service, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Ada Plan" }, { "ASPxTextBoxDescr", "plan" } })));
            // The week runs from the month's first day through first+6, and the stored day below
            // is first+2, inside it.
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The employee is assigned before the panel's save applies "Ada Plan" over the same
            // seven days that the planning consults.
            Assign(browser, 19, new[] { id });
            var panel = browser.Get("/Employees/PanelScalesServices.aspx");
            Assert.Contains("Schedules saved successfully", Alerts(browser.Submit(panel, "ButtonSave", new Dictionary<string, string>
                { { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddDays(6).ToString("yyyy-MM-dd") }, { "ASPxComboBoxScale", Option(panel, "ASPxComboBoxScale", "Ada Plan") } })));

            var planning = browser.Get("/Schedules/ScaleServicePlanning.aspx");
            var week = new Dictionary<string, string> { { "ASPxComboBoxScalesServices", Option(planning, "ASPxComboBoxScalesServices", "Ada Plan") },
                { "ASPxDateEditStartDate", first.ToString("yyyy-MM-dd") }, { "ASPxDateEditEndDate", first.AddDays(6).ToString("yyyy-MM-dd") } };
            var listed = browser.Submit(planning, "ASPxButtonConsult", week);
            // &#39; is the HTML-encoded quote. A schedule button marks itself selected and sets
            // the shifts combo to this schedule's value.
            Assert.Contains("onclick=\"(function(s, e) { selectScheduleButton(s); shifts.SetValue(&#39;" + schedule + "&#39;); })(this, {htmlEvent: event}); return false;\"", listed.Html);
            Assert.Contains("window['shifts'] = ", listed.Html);
            Assert.Contains("window['gridEditScale'] = ", listed.Html);
            // assignSchedule sends JSON with the shift read from the shifts combo, the employee
            // and the day.
            Assert.Contains("gridEditScale.PerformCallback(JSON.stringify({ idSchedule: shifts.GetValue(), idEmployee: idEmployee, date: date }));", listed.Html);
            var cell = "assignSchedule(&#39;" + id + "&#39;, &#39;" + first.AddDays(2).ToString("yyyy-MM-dd") + "&#39;)";
            Assert.Contains(cell, listed.Html);
            // The argument is built in the key order JSON.stringify gives. The posted
            // ASPxComboBoxShifts field carries the same schedule the combo would hold.
            var saved = browser.PostBack(listed, "ASPxGridViewScales", "{\"idSchedule\":\"" + schedule + "\",\"idEmployee\":\"" + id + "\",\"date\":\"" + first.AddDays(2).ToString("yyyy-MM-dd") + "\"}",
                new Dictionary<string, string> { { "ASPxComboBoxShifts", schedule } });
            Assert.Contains("\"cpResult\":\"1\"", saved.Html);
            // After the week is consulted again, the same day cell renders D as its text.
            Assert.Matches("<td[^>]*onclick=\"" + Regex.Escape(cell) + "\"[^>]*>D</td>", browser.Submit(saved, "ASPxButtonConsult", week).Html);
        }

        /// <summary>An employee's contingents: the contingent chosen in a new row starts the grid's callback, whose answer
        /// (cpContingentData, for the grid's EndCallback) carries that contingent's values for the row.</summary>
        [Fact]
        public void EmployeeDetails_ChosenContingent_AnswersItsValuesForTheRow()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var added = browser.PostBack(browser.Get("/AuxiliaryTables/Contingents.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // The values 4, 1, 6 and 3 reappear in the callback answer checked on the last lines:
            // as CalcValues 4, DaysOrHours 1, FixedValue 6 and Period 3.
            browser.PostBack(added, "ASPxGridView1", "UPDATE", new Dictionary<string, string>
                { { "ASPxGridView1$E2", "4" }, { "ASPxGridView1$E4", "1" }, { "ASPxGridView1$E6", "6" }, { "ASPxGridView1$E8", "Night bonus" }, { "ASPxGridView1$E9", "3" } });
            var id = AddEmployees(browser, "Cora Conting")[0];
            // NEW opens an editing row on the employee's contingent grid, whose E6 editor lists
            // the contingents.
            var row = browser.PostBack(browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + id), "ASPxGridViewEmployeeContingent", "NEW", new Dictionary<string, string>());
            var contingent = Option(row, "ASPxGridViewEmployeeContingent_E6", "Night bonus");
            Assert.Matches("<select onchange=\"\\(OnContingentChanged\\)\\(this, \\{htmlEvent: event\\}\\);\" name=\"[^\"]*ASPxGridViewEmployeeContingent\\$E6\"", row.Html);
            // The callback's StartDate is read from editor 8 and its EndDate from editor 4.
            Assert.Contains("contingentGrid().PerformCallback(JSON.stringify({ ContingentId: s.value, StartDate: contingentEditor(8).value, EndDate: contingentEditor(4).value }));", row.Html);
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            // Posts the callback as JSON.stringify would send it, from today to 2100-12-31, with
            // E6 still holding the chosen contingent.
            var answered = browser.PostBack(row, "ASPxGridViewEmployeeContingent", "{\"ContingentId\":\"" + contingent + "\",\"StartDate\":\"" + today + "\",\"EndDate\":\"2100-12-31\"}",
                new Dictionary<string, string> { { "ASPxGridViewEmployeeContingent$E6", contingent } });
            // cpContingentData is a JSON string nested inside the JSON response, so its quotes
            // appear as \" in the HTML and as \\\" in these C# literals.
            Assert.Contains("\"cpContingentData\":\"{\\\"ContingentId\\\":\\\"" + contingent + "\\\",", answered.Html);
            Assert.Contains("\\\"CalcValues\\\":4,\\\"FixedValue\\\":6,\\\"Period\\\":3,\\\"DaysOrHours\\\":1}\"", answered.Html);
            Assert.Contains("(OnContingentEndCallback)(", answered.Html);
        }
    }
}
