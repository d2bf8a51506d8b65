/*
 * Lets a user with cloud or export-module access look up employees from a remote API and then
 * write them into the local employee store. ButtonImport_Click makes three HTTP calls in order: a
 * login POST whose response cookies are reused, a second POST sent with those cookies, and a GET
 * that returns the employee list. Each returned item becomes a row in _finalresult23, which is
 * bound to the grid, and Page_Load rebinds that table on later postbacks. ButtonCreate_Click then
 * walks the same table, updating employees matched by number and name and creating the rest.
 */
using DevExpress.Web;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Web.UI;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Newtonsoft.Json;

namespace time.track_portal.ImportExport
{
    public partial class EticadataApiImportEmployees : BasePageExtended
    {
        #region Page_Load

        /// <summary>
        /// Access is granted when the logic reports cloud or the licence has the export module; a
        /// null TimeTrackLogic or licence falls back to false through the ?? operators.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //check authentication
            bool? canUseModule = (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false);
            // When ValidateUserAccess returns false the method stops before any resources or data
            // are loaded.
            if (!ValidateUserAccess(null, canUseModule))
                return;

            //load current language resources
            loadLanguageResources();

            //only when is not a postback
            if (!IsCallback && !IsPostBack)
            {
                // On the first request only the empty grid schema is created; no remote data is
                // fetched until the Consult button is pressed.
                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is rebound to the current table so it keeps
                // showing the rows last loaded; when the table is null the grid is left unbound.
                if (_finalresult23 != null)
                {
                    ASPxGridView1.DataSource = _finalresult23;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>Set active menu item and define page breadcrumb. Load language resource.</summary>
        /// <returns>Void.</returns>
        void loadLanguageResources()
        {

            //update breadcrumb data
            UpdateBreadcrumbText(Resx.ImportExport, "Eticadata API - " + Resx.Employees);

            //set active menu item
            SetActiveMenuItems("ParentImportExport", "EticadataApiImportEmployees");

            //set gridView configuration
            ConfigureGridResources(ASPxGridView1);
            
            #region set labels
            
            //page header
            PageHeaderLabel.Text = "Eticadata API - " + Resx.Employees;

            //buttons
            ButtonImport.Text = Resx.Consult;
            // ButtonImport carries the Consult caption and ButtonCreate the Import caption, so
            // each handler name differs from the label the user sees.
            ButtonCreate.Text = Resx.Import;

            #endregion set labels
        }

        #endregion Page_Load

        #region Load Initial Data

        /// <summary>Load Initial Data.</summary>
        /// <returns>Void.</returns>
        void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Each call replaces _finalresult23 with a new empty table and drops earlier rows. The
        /// column order here must match the object array in ButtonImport_Click, because Rows.Add
        /// fills columns by position.
        /// </summary>
        void BuildFinalTable()
        {

            _finalresult23 = new DataTable();
            //Create DataTable columns
            _finalresult23.Columns.Add("number", typeof(int));
            _finalresult23.Columns.Add("name", typeof(string));
            _finalresult23.Columns.Add("address", typeof(string));
            _finalresult23.Columns.Add("postalCode", typeof(string));
            _finalresult23.Columns.Add("city", typeof(string));
            _finalresult23.Columns.Add("phone", typeof(string));
            _finalresult23.Columns.Add("cellphone", typeof(string));
            _finalresult23.Columns.Add("email", typeof(string));
            _finalresult23.Columns.Add("enable", typeof(bool));
        }

        #endregion Load Initial Data

        #region Events

        protected void ButtonImport_Click(object sender, EventArgs e)
        {


            try
            {
                // Each consult starts from an empty table, so earlier rows are gone even if the
                // calls below then fail.
                BuildFinalTable();

                // With redirects off, the cookies read below come from the login response itself
                // and not from a redirect target.
                var clientAuth = new RestClient(new RestClientOptions(ASPxTextBoxURLLogin.Text) { FollowRedirects = false });
                var requestAuth = new RestRequest { Method = Method.Post };
                requestAuth.AddHeader("content-type", "application/json; charset=UTF-8");
                requestAuth.AddJsonBody(new
                {
                    strUtilizador = ASPxTextBoxLogin.Text,
                    strSenha = ASPxTextBoxPassword.Text,
                    strIdioma = "pt-pt",
                    strServidor = ASPxTextBoxServer.Text,
                    strGestao = ASPxTextBoxSystem.Text
                }); ;

                var response = clientAuth.Execute(requestAuth);

                // The parsed login body is not read afterwards. Parsing still throws when the
                // content is not a JSON object, which sends control to the catch block.
                dynamic obj = JObject.Parse(response.Content);

                // The login cookies are the only credential passed to the next two calls.
                List<Cookie> cookies = response.Cookies.Cast<Cookie>().ToList();


                var clientOpenExercicio = new RestClient(new RestClientOptions(ASPxTextBoxURLOpen.Text) { FollowRedirects = false });
                var requestOpenExercicio = new RestRequest { Method = Method.Post };
                requestOpenExercicio.AddHeader("content-type", "application/json; charset=UTF-8");
                foreach (Cookie cServer in cookies)
                {
                    // Each cookie is re-added with path "/" and its original domain.
                    requestOpenExercicio.AddCookie(cServer.Name, cServer.Value, "/", cServer.Domain);
                }
                
                requestOpenExercicio.AddJsonBody(new
                {
                    boolMemoria = "true",
                    boolReset = "false",
                    strMoeda = "EURO",
                    strExercicio = "EX 2021",
                    strEmpresa = "1"
                });


                var responseOpenExercicio = clientOpenExercicio.Execute(requestOpenExercicio);

                // As with the login response, this result is not used beyond checking that it
                // parses as a JSON object.
                obj = JObject.Parse(responseOpenExercicio.Content);

                // This client keeps the default redirect behaviour, unlike the two POST clients
                // above.
                var clientGetEmployees = new RestClient(ASPxTextBoxURLEmployees.Text);
                var requestGetEmployees = new RestRequest { Method = Method.Get };
                requestGetEmployees.AddHeader("content-type", "application/json; charset=UTF-8");


                foreach (Cookie cServer in cookies)
                {
                    requestGetEmployees.AddCookie(cServer.Name, cServer.Value, "/", cServer.Domain);
                }


                var jsonReques = clientGetEmployees.Execute(requestGetEmployees).Content;

                // The array is deserialized into generic objects, and each one is re-parsed below
                // from its string form so its members can be read dynamically.
                List<Object> employeeItems = JsonConvert.DeserializeObject<List<Object>>(jsonReques);

                for (int i = 0; i < employeeItems.Count; i++)
                {
                    obj = JObject.Parse(employeeItems[i].ToString());

                    int numeberEmp = Convert.ToInt32(obj.intCodigo);
                    string a_Name = obj.strNome;
                    string a_Address = obj.strMorada1;
                    string a_PostalCode = obj.strCodPostal;
                    string a_City = obj.strCidade;
                    string a_Phone = obj.strTelefone;
                    string a_CellPhone = obj.strTelemovel;
                    string a_Email = obj.strEmail;
                    // The source's inactive flag is stored as-is in the "enable" column, and
                    // ButtonCreate_Click negates it later.
                    bool a_IsInactiveEmployee = Convert.ToBoolean(obj.bitInativo);

                    _finalresult23.Rows.Add(new object[] { numeberEmp, a_Name, a_Address, a_PostalCode, a_City, a_Phone, a_CellPhone, a_Email, a_IsInactiveEmployee });
                }

                ASPxGridView1.DataSource = _finalresult23;
                ASPxGridView1.DataBind();
            }
            catch (Exception ex)
            {
                // Any failure in the three calls or the parsing is logged and reported with the
                // same alert whatever the cause, and the grid is not rebound here.
                AppLog.Log.Error("", ex);
                ShowAlertBox("Não foi possível obter um token válido!", "Error", "");
            }

        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Stops the import when no consult has produced rows.
            if (_finalresult23.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error", "");
                return;
            }

            int iCounter = 0;
            // The rows are the consult's (_finalresult23), not the session's other "result" table.
            DataTable result = _finalresult23;

            // htEmployees maps rhEmployeeNumber to idEmployees for the current user's employees.
            // When several employees share a number, the first id seen is kept and later ones are
            // skipped.
            Hashtable htEmployees = new Hashtable();
            DataTable dtEmployees = TimeTrackLogic.DbMethods.getAllEmployeesDetails(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true, false);
            if (dtEmployees != null && dtEmployees.Rows.Count > 0)
            {
                for (int i = 0; i < dtEmployees.Rows.Count; i++)
                {
                    string empId = dtEmployees.Rows[i]["idEmployees"].ToString();
                    string empNumber = dtEmployees.Rows[i]["rhEmployeeNumber"].ToString();
                    // adiciona dados a hashtable.
                    if (!htEmployees.Contains(empNumber))
                    {
                        htEmployees.Add(empNumber, empId);
                    }
                }
            }

            // For each consulted row, idEmployee stays "0" unless an existing employee with the
            // same number and exactly the same name is found. The value "0" selects the create
            // path below.
            for (int i = 0; i < result.Rows.Count; i++)
            {
                string idEmployee = "0";
                int a_Numeber = Convert.ToInt32(result.Rows[i]["number"]);
                string a_rhEmployeeNumber = a_Numeber.ToString();
                string a_Name = result.Rows[i]["name"].ToString();
                string a_Address = result.Rows[i]["address"].ToString();
                string a_PostalCode = result.Rows[i]["postalCode"].ToString();

                // The city defaults to AppIdentifiers.idCity. It is replaced only when a city
                // whose Name equals the row's city text exists, and the first match is used.
                string a_IDCity = AppIdentifiers.idCity.ToString();
                CityDto? city = TimeTrackLogic.Logic.CrudService.GetByColumn<CityDto>(result.Rows[i]["city"].ToString(), "Name").FirstOrDefault();
                if (city is not null)
                    a_IDCity = city.IdCity.ToString();

                string a_Phone = result.Rows[i]["phone"].ToString();
                string a_CellPhone = result.Rows[i]["cellphone"].ToString();
                string a_Email = result.Rows[i]["email"].ToString();
                // The column holds the inactive flag, so it is negated to get the active state;
                // for example, bitInativo true gives Enable false.
                bool a_IsAtiveEmployee = !Convert.ToBoolean(result.Rows[i]["enable"]);

                string a_Device = "";

                // The device name keeps only the first and last words, so "First Middle Last"
                // becomes "First Last", and a single word is used unchanged.
                string[] names = a_Name.Split(' ');
                if (names.Length > 1)
                {
                    var firstName = names[0];
                    var lastName = names[names.Length - 1];
                    a_Device = firstName + " " + lastName;
                }
                else
                {
                    a_Device = a_Name;
                }

                // The hashtable is only a pre-filter; the number lookup must also match the name
                // character for character. A source employee whose name differs from the stored
                // one is therefore not matched and goes to the create path.
                if (htEmployees.ContainsKey(a_rhEmployeeNumber))
                {
                    DataTable dtEmployeesFromNumber = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(a_Numeber, false, true);

                    //checking if any employee has this num
                    if (dtEmployeesFromNumber != null && dtEmployeesFromNumber.Rows.Count > 0)
                    {
                        for (int a = 0; a < dtEmployeesFromNumber.Rows.Count; a++)
                        {
                            if (dtEmployeesFromNumber.Rows[a]["name"].ToString() == a_Name)
                            {
                                idEmployee = dtEmployeesFromNumber.Rows[a]["idEmployees"].ToString();
                                break;
                            }
                        }
                    }
                }

                if (idEmployee != "0")
                {
                    //VALIDATE EMPLOYEE
                    EmployeeDto Employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));

                    if (Employee != null)
                    {
                        //edit employee
                        try
                        {
                            Employee.Number = a_Numeber;
                            Employee.Name = a_Name;
                            Employee.AddressDecrypt = a_Address;
                            Employee.PostalCodeDecrypt = a_PostalCode;
                            Employee.City = Conversions.GetGuid(a_IDCity, AppIdentifiers.idCity);
                            Employee.PersonalHousePhoneDecrypt = a_Phone;
                            Employee.PersonalMobilePhoneDecrypt = a_CellPhone;
                            Employee.PersonalEmailDecrypt = a_Email;
                            Employee.Enable = a_IsAtiveEmployee;
                            Employee.DeviceName = a_Device;
                            Employee.RhEmployeeNumber = a_rhEmployeeNumber;

                            // Only a successful update increases the counter. An exception during
                            // assignment or update is logged, and the loop moves on to the next
                            // row.
                            if (CrudService.Update<EmployeeDto>(Employee))
                                iCounter++;
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("Eticadata Employees, import button click ", ex);
                        }
                    }
                }
                else
                {
                    // Here idEmployee is "0", and fields the source does not supply are filled
                    // from AppIdentifiers, parameters and literals. The result is treated as the
                    // new employee's Guid unless it is "-1".
                    var addOrUpdateResult = TimeTrackLogic.DbMethods.AddOrUpdateEmployee(a_Numeber, a_Name, 0, 0, new DateTime(2000, 01, 01), AppIdentifiers.idDepartment.ToString(), "", "", DateTime.Now,
                    AppIdentifiers.idCity.ToString(), "0", AppIdentifiers.idCountry.ToString(), DateTime.Now, AppIdentifiers.idNationality.ToString(), a_Address, a_PostalCode, string.Empty, a_IDCity, AppIdentifiers.idCountry.ToString(), a_Phone, a_CellPhone, a_Email, string.Empty, string.Empty,
                    "0", "Imagem_default.svg", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, a_IsAtiveEmployee, string.Empty, idEmployee, true, AppIdentifiers.idProfile.ToString(), "", AppIdentifiers.idAcademicDegree.ToString(), "Full-Time", a_Device, 1, string.Empty,
                    a_rhEmployeeNumber, string.Empty, Convert.ToInt32(TimeTrackLogic.Logic.Parameters.ParametersDto.UseHourPackage)
                    , 0, "0", "", 0, 4, 0, string.Empty, 0, "1", 0, "", "", "", AppIdentifiers.idCity.ToString(), TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, new DateTime(1900, 01, 01), "", "", TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours
                    , false, 0, 0, 0, false, false, "", true, true, "", AppIdentifiers.idCostCenter.ToString(), "", "", "", "", "", new DateTime(1900, 01, 01), new DateTime(1900, 01, 01), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");

                    if (addOrUpdateResult != "-1")
                    {
                        // A vacation summary for the current year is computed only when none
                        // exists, and its Total is then set to the configured VacationsDays. An
                        // existing summary is left untouched.
                        List<VacationResumeDto> EmployeeVacations = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", Guid.Parse(addOrUpdateResult)), CrudFilter.Equal("Year", DateTime.Now.Year) });

                        if (EmployeeVacations.Count == 0)
                        {
                            TimeTrackLogic.Logic.Core.CalcVacationsResume(addOrUpdateResult, DateTime.Now.Year);

                            EmployeeVacations = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", Guid.Parse(addOrUpdateResult)), CrudFilter.Equal("Year", DateTime.Now.Year) });

                            if (EmployeeVacations.Count > 0) 
                            {
                                VacationResumeDto EmployeeVacation = EmployeeVacations[0];
                                EmployeeVacation.Total = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsDays;
                                TimeTrackLogic.Logic.CrudService.Update(EmployeeVacation);
                            }
                        }

                        // The created employee is counted whether or not a vacation summary was
                        // produced.
                        iCounter++;
                    }
                }
            }

            // The refresh runs once after all rows have been processed, not once per row.
            RefreshEmployeesDepartmentsData(true, false);

            ShowAlertBox(Resx.ProcessImportCompleted, "Success", "");
        }

        #endregion Events
    }
}
