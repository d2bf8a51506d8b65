/*
 * Drives the portal's task, expense, material request, canteen, import and export pages over HTTP
 * through a browser signed in on the shared PortalSite, with a licence string enabling each module
 * under test. Most tests first save records through the pages, check that a bad submission raises
 * its alert, then read the records back from a list or a downloaded file. The HR import tests
 * first PUT a JSON staff list to the HR server's _staff path, then consult and import it through
 * the portal. Post sends a form with several values under the tree's checked-node name over an
 * HttpClient sharing the browser's cookies, while Select, Option, TreeNode and Alerts read values
 * and messages from the returned HTML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The portal's task management, expense, material request, canteen, import/export and dashboard pages over HTTP
    /// through stubs/PortalHost, signed in as the administrator behind the licence and behind the module each page
    /// is gated on (the tests' helper pages).
    /// </summary>
    public class TasksExpensesExportsTests : IClassFixture<PortalSite>
    {
        /// <summary>
        /// Prefix of the selection tree's control names: "$focus" carries one focused node and
        /// "$sel" the checked nodes.
        /// </summary>
        private const string Tree = "SelectionTree$ddNodes$TreeDeps";
        /// <summary>
        /// The same fixture instance is handed by xUnit to every test in this class.
        /// </summary>
        private readonly PortalSite _site;

        public TasksExpensesExportsTests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void TaskManagement_WithoutTheModule_ShowsTheCodesRefusal()
        {
            // Signed in without a licence, the task details page raises the module alert.
            var page = _site.SignIn("admin", "admin").Get("/TaskManagement/TaskManagementDetails.aspx");
            Assert.Contains("Module not purchased", Alerts(page));
            // The profile combo then offers no option with a non-empty value.
            Assert.DoesNotMatch("value=\"[^\"]+\"", Select(page, "ASPxComboBoxProfile"));
        }

        [Fact]
        public void TaskDetails_RefusesAnEmptyName_SavesTwoTasks_AndTheListDisablesOne()
        {
            // The licence enables only the task module here.
            var browser = _site.Licensed("ModuleTaskManagement=true");
            // A unit first (the task's required unit), through the units grid.
            var units = browser.PostBack(browser.Get("/TaskManagement/TaskManagementUnitsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
            // NEW opens an edit row in the units grid and UPDATE saves it with E3 as the unit's
            // name; the response lists the new unit.
            units = browser.PostBack(units, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E3", "Piece" } });
            Assert.Contains("Piece", units.Html);

            var page = browser.Get("/TaskManagement/TaskManagementDetails.aspx");
            // One field set is reused: first with an empty name to be refused, then with code and
            // name replaced for each save.
            var fields = new Dictionary<string, string>
            {
                { "ASPxTextBoxName", "" }, { "ASPxTextBoxCode", "31" }, { "ASPxCheckBoxActive", "on" }, { "ASPxComboBoxIndexType", "0" },
                { "ASPxComboBoxUnit", Option(page, "ASPxComboBoxUnit", "Piece") },
                { "ASPxComboBoxProfile", Option(page, "ASPxComboBoxProfile", "Task") },
                { "ASPxComboBoxCostCenter", Option(page, "ASPxComboBoxCostCenter", "Default") }
            };
            Assert.Contains("Required fields:</br> - Name", Alerts(browser.Submit(page, "ButtonSave", fields)));

            // Each save is posted from a freshly loaded details page, and two tasks result, coded
            // 31 and 32.
            foreach (var (code, name) in new[] { ("31", "Cutting"), ("32", "Welding") })
            {
                fields["ASPxTextBoxCode"] = code;
                fields["ASPxTextBoxName"] = name;
                var saved = browser.Submit(browser.Get("/TaskManagement/TaskManagementDetails.aspx"), "ButtonSave", fields);
                Assert.Equal(HttpStatusCode.OK, saved.Status);
            }
            // A code below 11 is kept for attendance.
            fields["ASPxTextBoxCode"] = "7";
            // Code 7 is refused with the reserved-code alert.
            Assert.Contains("You cannot choose a task code below 10; they are reserved for attendance.", Alerts(browser.Submit(browser.Get("/TaskManagement/TaskManagementDetails.aspx"), "ButtonSave", fields)));

            var list = browser.Get("/TaskManagement/TaskManagementList.aspx");
            Assert.Contains(">Cutting<", list.Html);
            Assert.Contains(">Welding<", list.Html);

            // Disabling the first row (the list orders by code) leaves it out of the active list, and only there.
            var disabled = browser.PostBack(list, "R0C9$ImageButtonDisable", "", new Dictionary<string, string>());
            Assert.DoesNotContain(">Cutting<", disabled.Html);
            Assert.Contains(">Welding<", disabled.Html);
            // Ticking the disabled check box posts back and brings disabled tasks into the list
            // again.
            var all = browser.PostBack(browser.Get("/TaskManagement/TaskManagementList.aspx"), "ASPxCheckBoxDisable", "", new Dictionary<string, string> { { "ASPxCheckBoxDisable", "on" } });
            Assert.Contains(">Cutting<", all.Html);
        }

        [Fact]
        public void ExpenseDetails_RefusesAMissingType_SavesTwoEmployeesExpenses_AndTheListShowsThem()
        {
            var browser = _site.Licensed("UsersLimit=50");
            // ids[0] and ids[1] are the two new employees in name order.
            var ids = AddEmployees(browser, "Ana Reis", "Bruno Dias");
            foreach (var type in new[] { "Fuel", "Meals" })
            {
                // Expense types grid, with the type name in editor E2; one NEW and UPDATE pair per
                // type.
                var types = browser.PostBack(browser.Get("/Employees/ExpenseTypes.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
                browser.PostBack(types, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", type } });
            }

            var page = browser.Get("/Employees/ExpenseDetails.aspx");
            // An amount and an employee but no type is refused.
            var refused = browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxSpinEditRequestedValue", "12.5" }, { Tree + "$focus", ids[0] } });
            Assert.Contains("Tem de escolher um tipo!", Alerts(refused));

            // Each employee gets an expense of a different type, amount and description.
            foreach (var (employee, type, value, description) in new[] { (ids[0], "Fuel", "12.5", "Trip to Porto"), (ids[1], "Meals", "30", "Team lunch") })
            {
                page = browser.Get("/Employees/ExpenseDetails.aspx");
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxSpinEditRequestedValue", value }, { "ASPxComboBoxExpenseTypes", Option(page, "ASPxComboBoxExpenseTypes", type) },
                    { "ASPxMemoDescription", description }, { Tree + "$focus", employee }
                });
                Assert.Contains("Despesa gravada com sucesso!", Alerts(saved));
            }

            var list = browser.Get("/Employees/ExpenseList.aspx");
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            // Post sends both ids under the tree's checked-node name, with today as both ends of
            // the range.
            var consulted = Post(browser, list, "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxDateEditStartDate", today }, { "ASPxDateEditEndDate", today } }, Tree + "$sel", ids);
            Assert.Contains("Trip to Porto", consulted);
            Assert.Contains("Team lunch", consulted);
            Assert.Contains("Ana Reis", consulted);
        }

        [Fact]
        public void MaterialRequestDetails_RefusesNoEmployee_SavesTwoRequests_AndTheListShowsThem()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var ids = AddEmployees(browser, "Carla Sousa", "Diogo Pires");
            foreach (var option in new[] { "Gloves", "Boots" })
            {
                var options = browser.PostBack(browser.Get("/AuxiliaryTables/MaterialRequestOptionsList.aspx"), "ASPxGridView1", "NEW", new Dictionary<string, string>());
                // In the options grid E2 is posted "on" as a check box value and E3 carries the
                // option's text.
                browser.PostBack(options, "ASPxGridView1", "UPDATE", new Dictionary<string, string> { { "ASPxGridView1$E2", "on" }, { "ASPxGridView1$E3", option } });
            }

            var page = browser.Get("/MaterialRequest/MaterialRequestDetails.aspx");
            // A quantity alone, with no employee focused, is refused.
            Assert.Contains("You must select the employee you want to look.", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxQuantity", "2" } })));

            foreach (var (employee, option, description) in new[] { (ids[0], "Gloves", "Winter gloves"), (ids[1], "Boots", "Safety boots") })
            {
                page = browser.Get("/MaterialRequest/MaterialRequestDetails.aspx");
                var saved = browser.Submit(page, "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxQuantity", "2" }, { "ASPxComboBoxMaterialRequestOptions", Option(page, "ASPxComboBoxMaterialRequestOptions", option) },
                    { "ASPxMemoDescription", description }, { Tree + "$focus", employee }
                });
                Assert.Contains("Order created successfully", Alerts(saved));
            }

            var today = DateTime.Today.ToString("yyyy-MM-dd");
            // The request list consulted for today and both employees.
            var list = Post(browser, browser.Get("/MaterialRequest/MaterialRequestList.aspx"), "ASPxButtonConsult", new Dictionary<string, string> { { "ASPxDateEdit1", today }, { "ASPxDateEdit2", today } }, Tree + "$sel", ids);
            Assert.Contains("Winter gloves", list);
            Assert.Contains("Safety boots", list);
        }

        [Fact]
        public void CanteenPlatesAndMenus_RefuseAnEmptyName_AreSaved_AndListed()
        {
            var browser = _site.Licensed("ModuleCanteen=true");
            var page = browser.Get("/Canteen/CanteenPlatesTypeCreateEdit.aspx");
            // An empty plate type name is refused.
            Assert.Contains("Please fill out the field of assignment name.", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "" } })));
            foreach (var type in new[] { "Soup", "Main dish" })
                Assert.Contains("Tipo de prato adicionado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenPlatesTypeCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", type } })));
            var types = browser.Get("/Canteen/CanteenPlatesTypeList.aspx");
            Assert.Contains("Main dish", types.Html);

            page = browser.Get("/Canteen/CanteenPlatesCreateEdit.aspx");
            // Node values of the two plate types, read from the plate page's tree.
            var soup = TreeNode(page, "Soup");
            var main = TreeNode(page, "Main dish");
            // Each plate is saved with its type as the focused node.
            foreach (var (plate, type) in new[] { ("Vegetable soup", soup), ("Roast cod", main) })
                Assert.Contains("Prato adicionado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenPlatesCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", plate }, { Tree + "$focus", type } })));

            // The plates list filters by checked type nodes: the soup type alone lists only the
            // soup plate, and both types list both.
            var soups = Post(browser, browser.Get("/Canteen/CanteenPlatesList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>(), Tree + "$sel", new[] { soup });
            Assert.Contains("Vegetable soup", soups);
            Assert.DoesNotContain("Roast cod", soups);
            var both = Post(browser, browser.Get("/Canteen/CanteenPlatesList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>(), Tree + "$sel", new[] { soup, main });
            Assert.Contains("Roast cod", both);

            // A plate opened from the list and saved with its name changed keeps its type.
            var plates = browser.Get("/Canteen/CanteenPlatesList.aspx");
            // Takes the table row text up to the plate's cell, then the visibleIndex passed to
            // that row's edit button script; &quot; is how the page writes quotes inside the
            // attribute.
            var index = Regex.Match(Regex.Match(plates.Html, "<tr>(?:(?!</tr>).)*>Roast cod<", RegexOptions.Singleline).Value, "buttonID: &quot;editButton&quot;, visibleIndex: (\\d+)");
            // The grid script's keys array is indexed by that visible index: with index 1, the
            // second quoted key is the plate's id, passed as ?id= to the edit page.
            var key = Regex.Matches(Regex.Match(plates.Html, "var keys = \\[([^\\]]*)\\]").Groups[1].Value, "\"([^\"]*)\"")[int.Parse(index.Groups[1].Value)].Groups[1].Value;
            // Only the new name is posted; the plate must still appear under its type's filter
            // below.
            Assert.Contains("Prato editado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenPlatesCreateEdit.aspx?id=" + key), "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Roast cod with potatoes" } })));
            var mains = Post(browser, browser.Get("/Canteen/CanteenPlatesList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>(), Tree + "$sel", new[] { main });
            Assert.Contains("Roast cod with potatoes", mains);

            // Menus: the week-before rule needs its weekday; two menus saved are listed.
            page = browser.Get("/Canteen/CanteenMenuCreateEdit.aspx");
            // Ticking the week-before rule without choosing a weekday is refused.
            Assert.Contains("Tem de escolher um dia da semana!", Alerts(browser.Submit(page, "ButtonSave", new Dictionary<string, string> { { "ASPxTextBoxName", "Lunch" }, { "ASPxCheckBoxReservationsNeedToBeInWeekBefore", "on" } })));
            foreach (var (menu, start) in new[] { ("Lunch", "12:00"), ("Dinner", "19:30") })
                Assert.Contains("Menu adicionado com sucesso!", Alerts(browser.Submit(browser.Get("/Canteen/CanteenMenuCreateEdit.aspx"), "ButtonSave", new Dictionary<string, string>
                {
                    { "ASPxTextBoxName", menu }, { "ASPxTimeEditStartTime", start }, { "ASPxTimeEditEndTime", "23:00" },
                    { "ASPxSpinEditMinNumberDaysToMakeReservation", "1" }, { "ASPxSpinEditMinNumberOfDaysToCancel", "1" }
                })));
            var menus = browser.Get("/Canteen/CanteenMenuList.aspx").Html;
            Assert.Contains(">Lunch<", menus);
            Assert.Contains(">Dinner<", menus);
        }

        [Fact]
        public void ExportMovementsCsv_BehindTheExportModule_WritesTheFileOfTheChosenEmployeesMovements()
        {
            // Without the export module the page raises the module alert.
            var refused = _site.SignIn("admin", "admin").Get("/ImportExport/ExportMovementsCsv.aspx");
            Assert.Contains("Module not purchased", Alerts(refused));

            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Three employees, each given one movement; only the first two are chosen for the
            // export.
            var ids = AddEmployees(browser, "Eva Mota", "Filipe Reis", "Gustavo Lima");
            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            foreach (var (id, time) in new[] { (ids[0], "08:30"), (ids[1], "09:15"), (ids[2], "10:00") })
            {
                // New with the employee focused prepares the add-movement panel, which is then
                // loaded and saved with a date and time.
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                var saved = browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } });
                Assert.Contains("Successfully added movement", Alerts(saved));
            }

            var page = browser.Get("/ImportExport/ExportMovementsCsv.aspx");
            // Post returns only HTML, so it is wrapped in a Page with the same URL, letting Submit
            // read the consulted form and post Create from it.
            var consulted = new Page { Url = page.Url, Status = HttpStatusCode.OK, Html = Post(browser, page, "ButtonImport", new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd") } }, Tree + "$sel", new[] { ids[0], ids[1] }) };
            var created = browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", Alerts(created));
            var file = browser.Get(new Uri(Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value).PathAndQuery).Html;
            // Split on '\n' only; the result is the header line and then one line per chosen
            // movement.
            var lines = file.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("ID_User,DataMov", lines[0]);
            Assert.Equal(3, lines.Length); // the two chosen employees' movements, not the third's
            // Movement times are written with seconds and milliseconds.
            Assert.Contains(day.ToString("yyyy-MM-dd") + " 08:30:00.000", file);
            Assert.Contains(day.ToString("yyyy-MM-dd") + " 09:15:00.000", file);
            Assert.DoesNotContain("10:00:00", file);
        }

        [Fact]
        public void UManImport_RefusesAnEmptyLogin_ConsultsTheServersStaff_AndImportsThem()
        {
            // HR base address from the environment variable or the local default; trailing slashes
            // are trimmed so one slash separates it from the path.
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/uman/";
            using (var client = new HttpClient())
            {
                // A JSON list of two staff records in one company and department.
                var staff = "[{\"companyToken\":\"0009\",\"employeeId\":\"9101\",\"name\":\"Gil Antunes\",\"admissionDate\":\"2020-01-06T00:00:00\",\"departmentId\":\"D9\",\"departmentDescription\":\"Assembly\"},"
                    + "{\"companyToken\":\"0009\",\"employeeId\":\"9102\",\"name\":\"Helena Matos\",\"admissionDate\":\"2021-03-01T00:00:00\",\"departmentId\":\"D9\",\"departmentDescription\":\"Assembly\"}]";
                // PUT to the _staff path loads that list into the HR server, which the import page
                // then reads; the test stops here if the server refuses it.
                Assert.True(client.PutAsync(hr + "_staff", new StringContent(staff)).Result.IsSuccessStatusCode);
            }
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var page = browser.Get("/ImportExport/uManWSImportEmployees.aspx");
            // An empty login is refused with the all-fields alert.
            var refused = browser.Submit(page, "ButtonImport", new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "" }, { "ASPxTextBoxPassword", "secret" } });
            Assert.Contains("You must fill all fields with valid values.", Alerts(refused));

            // With every field filled, the consult lists the server's staff.
            var consulted = browser.Submit(page, "ButtonImport", new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" } });
            Assert.Contains("Gil Antunes", consulted.Html);
            Assert.Contains("Helena Matos", consulted.Html);
            // Create imports the consulted rows.
            Assert.Contains("Process import completed", Alerts(browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>())));

            // Both are active employees now, listed with the others.
            var list = browser.Submit(browser.Get("/Employees/EmployeeList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>());
            Assert.Contains("Gil Antunes", list.Html);
            Assert.Contains("Helena Matos", list.Html);
        }

        [Fact]
        public void TalentiaImport_ConsultsTheServersPersons_AndSynchronizesThemAsEmployees()
        {
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/talentia/";
            using (var client = new HttpClient())
            {
                // Two person records, each with one company relationship entry.
                var staff = "[{\"PERSON_ID\":1,\"NumeroDeFuncionario\":\"9201\",\"NomeDeColaborador\":\"Ines Faria\",\"Genero\":\"F\",\"DataDeNascimento\":\"1990-05-01T00:00:00\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2019-02-01T00:00:00\",\"DataDeInativacao\":\"2100-12-31T00:00:00\"}]},"
                    + "{\"PERSON_ID\":2,\"NumeroDeFuncionario\":\"9202\",\"NomeDeColaborador\":\"Joao Lopes\",\"Genero\":\"M\",\"DataDeNascimento\":\"1985-07-09T00:00:00\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2018-09-01T00:00:00\",\"DataDeInativacao\":\"2100-12-31T00:00:00\"}]}]";
                Assert.True(client.PutAsync(hr + "_staff", new StringContent(staff)).Result.IsSuccessStatusCode);
            }
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var consulted = browser.Submit(browser.Get("/ImportExport/TalentiaApiImportEmployees.aspx"), "ButtonImport", new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" } });
            Assert.Contains("Ines Faria", consulted.Html);
            Assert.Contains("Joao Lopes", consulted.Html);
            // Create reports both persons synchronized.
            Assert.Contains("Synchronized 2 Employees!", Alerts(browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>())));

            var list = browser.Submit(browser.Get("/Employees/EmployeeList.aspx"), "ASPxButtonConsult", new Dictionary<string, string>());
            Assert.Contains("Ines Faria", list.Html);
            Assert.Contains("Joao Lopes", list.Html);
        }

        [Fact]
        public void UnikpeopleImport_RefusesAMissingEntity_ConsultsTheEntitysStaff_AndAddsThemWithTheirHrNumbers()
        {
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/unikpeople/";
            using (var client = new HttpClient())
            {
                // The third record has another entity code and must be left out by the entity
                // field.
                var staff = "[{\"codigo_entidade\":\"E1\",\"num_funcionario\":\"9301\",\"nome\":\"Katia Vaz\",\"sexo\":\"F\",\"ativo\":true,\"data_admissao\":\"2020-01-01T00:00:00\"},"
                    + "{\"codigo_entidade\":\"E1\",\"num_funcionario\":\"9302\",\"nome\":\"Luis Braga\",\"sexo\":\"M\",\"ativo\":true,\"data_admissao\":\"2020-01-01T00:00:00\"},"
                    + "{\"codigo_entidade\":\"E2\",\"num_funcionario\":\"9303\",\"nome\":\"Other Entity\",\"ativo\":true}]";
                Assert.True(client.PutAsync(hr + "_staff", new StringContent(staff)).Result.IsSuccessStatusCode);
            }
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            var page = browser.Get("/ImportExport/UnikpeopleImportEmployees.aspx");
            // Every field is filled except the entity code, which the first consult leaves empty
            // so it is refused.
            var fields = new Dictionary<string, string>
            {
                { "ASPxTextBoxBaseUrl", hr }, { "ASPxTextBoxAuthCode", "cG0qhBVtIpNoD1YjyJ==" }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" }, { "ASPxTextBoxEntityCode", "" }
            };
            Assert.Contains("You must fill all fields with valid values.", Alerts(browser.Submit(page, "ButtonConsult", fields)));

            fields["ASPxTextBoxEntityCode"] = "E1";
            var consulted = browser.Submit(page, "ButtonConsult", fields);
            Assert.Contains("Katia Vaz", consulted.Html);
            Assert.DoesNotContain("Other Entity", consulted.Html);
            // The import reports two, not three, so the other entity's record was not
            // synchronized.
            Assert.Contains("Synchronized 2 Employees!", Alerts(browser.Submit(consulted, "ButtonImport", new Dictionary<string, string>())));
            // The session's employee tree (refreshed by the import) now holds them.
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            // A name missing from the tree would give an empty node value.
            Assert.NotEqual("", TreeNode(tree, "Katia Vaz"));
            Assert.NotEqual("", TreeNode(tree, "Luis Braga"));
            // Their gender as the employee's page lists it: 0 male, 1 female.
            foreach (var (name, gender) in new[] { ("Luis Braga", "0"), ("Katia Vaz", "1") })
            {
                // The tree node value doubles as idEmployee on the employee details page.
                var details = browser.Get("/Employees/EmployeeDetails.aspx?idEmployee=" + TreeNode(tree, name));
                // Fields() holds the page's form values, and NameOf gives the gender radio list's
                // full control name.
                Assert.Equal(gender, details.Fields()[details.NameOf("ASPxRadioButtonListGender")]);
            }
        }

        [Fact]
        public void SapExportMovements_WritesARecordPerMovementOfTheChosenEmployees_UnderTheirHrNumbers()
        {
            // Employees with HR numbers, as an HR import gives them (Talentia's person ids).
            var hr = (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/talentia/";
            using (var client = new HttpClient())
            {
                // Person ids 41 and 42 become the records' leading numbers in the export.
                var staff = "[{\"PERSON_ID\":41,\"NumeroDeFuncionario\":\"9401\",\"NomeDeColaborador\":\"Rita Sap\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2019-02-01T00:00:00\",\"DataDeInativacao\":\"2100-12-31T00:00:00\"}]},"
                    + "{\"PERSON_ID\":42,\"NumeroDeFuncionario\":\"9402\",\"NomeDeColaborador\":\"Rui Sap\",\"_COMPANYRELATIONSHIP\":[{\"DataDeAdimissao\":\"2019-02-01T00:00:00\",\"DataDeInativacao\":\"2100-12-31T00:00:00\"}]}]";
                Assert.True(client.PutAsync(hr + "_staff", new StringContent(staff)).Result.IsSuccessStatusCode);
            }
            var browser = _site.Licensed("UsersLimit=50&ModuleExportation=true");
            // Importing through the HR page gives the employees those HR numbers.
            var consulted = browser.Submit(browser.Get("/ImportExport/TalentiaApiImportEmployees.aspx"), "ButtonImport", new Dictionary<string, string> { { "ASPxTextBoxWS", hr }, { "ASPxTextBoxLogin", "portal" }, { "ASPxTextBoxPassword", "secret" } });
            browser.Submit(consulted, "ButtonCreate", new Dictionary<string, string>());
            var tree = browser.Get("/Employees/ExpenseDetails.aspx");
            // Employee ids taken from the tree, which the import refreshed.
            var ids = new[] { TreeNode(tree, "Rita Sap"), TreeNode(tree, "Rui Sap") };

            var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // One movement each, on the first of the month.
            foreach (var (id, time) in new[] { (ids[0], "08:05"), (ids[1], "17:40") })
            {
                browser.Submit(browser.Get("/Attendance/EmployeeMovements.aspx"), "ASPxButtonNew", new Dictionary<string, string> { { Tree + "$focus", id } });
                browser.Submit(browser.Get("/Attendance/PanelAddMoviments.aspx"), "ButtonSave", new Dictionary<string, string> { { "ASPxDateEdit", day.ToString("yyyy-MM-dd") }, { "ASPxTimeEdit", time } });
            }

            var page = browser.Get("/ImportExport/SAPExportMoviments.aspx");
            // As in the CSV test, the consulted HTML is wrapped in a Page so Create can be
            // submitted from it.
            var listed = new Page { Url = page.Url, Status = HttpStatusCode.OK, Html = Post(browser, page, "ButtonImport", new Dictionary<string, string> { { "ASPxDateEdit1", day.ToString("yyyy-MM-dd") }, { "ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd") } }, Tree + "$sel", ids) };
            var created = browser.Submit(listed, "ButtonCreate", new Dictionary<string, string>());
            Assert.Contains("File created successfully.", Alerts(created));
            var url = Regex.Match(created.Html, "window.open\\('([^']*)'").Groups[1].Value;
            Assert.EndsWith("/Downloads/8_marcacoes.txt", url);
            var lines = browser.Get(new Uri(url).PathAndQuery).Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Each record is the person id, the day as yyyyMMdd, the time as HHmm and a fixed
            // tail: 41 at 08:05 gives "41", the day, "0805", then the tail. Sorting makes the
            // file's line order irrelevant.
            Assert.Equal(new[] { "41" + day.ToString("yyyyMMdd") + "0805P100000", "42" + day.ToString("yyyyMMdd") + "1740P100000" }, lines.OrderBy(l => l));
        }

        /// <summary>
        /// The helper page answers with one line per added employee, which callers take in name
        /// order.
        /// </summary>
        private static string[] AddEmployees(Browser browser, params string[] names)
        {
            var added = browser.Get("/Tests/AddEmployees.aspx?names=" + Uri.EscapeDataString(string.Join(",", names)));
            Assert.Equal(HttpStatusCode.OK, added.Status);
            return added.Html.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Posts the form as a click on <paramref name="button"/> with several values under one name (a tree's checked nodes).</summary>
        private static string Post(Browser browser, Page page, string button, IDictionary<string, string> values, string multiName, IEnumerable<string> multiValues)
        {
            // Starts from the page's current fields and overwrites each given value under the
            // control's full name from NameOf.
            var fields = page.Fields();
            foreach (var value in values)
                fields[page.NameOf(value.Key)] = value.Value;
            var multi = page.NameOf(multiName);
            // The tree's own entry is removed, then one pair per value is added so the node set
            // posts as repeated keys; no values means nothing is checked.
            fields.Remove(multi);
            var pairs = fields.ToList();
            pairs.AddRange(multiValues.Select(v => new KeyValuePair<string, string>(multi, v)));
            // The button is posted with "x" as its value, marking which button was clicked.
            pairs.Add(new KeyValuePair<string, string>(page.NameOf(button), "x"));
            // The client shares the browser's cookies, so the post stays in the signed-in session;
            // the raw HTML is returned.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = browser.Cookies }))
                return client.PostAsync(page.Url, new FormUrlEncodedContent(pairs)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The value of the SelectionTree's node (radio or check box) whose text is <paramref name="text"/>.</summary>
        private static string TreeNode(Page page, string text)
        {
            // Matches the tree input under "$focus" or "$sel" followed directly by the text; with
            // no match the result is an empty string.
            return Regex.Match(page.Html, "name=\"[^\"]*\\$" + Regex.Escape(Tree) + "\\$(?:focus|sel)\" value=\"([^\"]*)\" />" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        private static string Select(Page page, string id)
        {
            // Inner HTML of the select whose name ends in "$" plus the id, matched non-greedily;
            // empty when there is none.
            return Regex.Match(page.Html, "<select name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        }

        private static string Option(Page page, string id, string text)
        {
            // The option text is trimmed by the pattern and HTML-decoded before comparing; First
            // throws when no option matches.
            return Regex.Matches(Select(page, id), "<option[^>]*value=\"([^\"]*)\"[^>]*>\\s*([^<]*?)\\s*</option>").Cast<Match>()
                .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value;
        }

        private static List<string> Alerts(Page page)
        {
            // Overload for callers holding a Page rather than its HTML.
            return Alerts(page.Html);
        }

        private static List<string> Alerts(string html)
        {
            // Each alert title is a single-quoted script string with backslash escapes; only \' is
            // turned back into a quote.
            return Regex.Matches(html, "title: '((?:[^'\\\\]|\\\\.)*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\\'", "'")).ToList();
        }
    }
}
