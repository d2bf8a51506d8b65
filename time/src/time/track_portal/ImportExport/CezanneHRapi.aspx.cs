/*
 * Fetches employee records from an HR web API with an OAuth client-credentials token, shows them
 * in a grid, and then inserts or updates the matching local employees. On first load the page
 * builds an empty result table and restores the two URLs, client id and secret from a
 * pipe-delimited text file. The consult button saves those four values back to the file, gets a
 * bearer token when none is held, reads the employee list into the table and binds the grid. The
 * import button then walks that same table, so it depends on a consult having filled it first.
 * Both buttons write a system audit entry in four languages.
 */
using System;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using track.domain;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using track.application.Logic;
using track.infrastructure.logging;

using ExcelDataReader;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using DataLayer;
using RestSharp;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public class CezanneHRapi : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonImport;
        protected ASPxLabel ASPxLabel2;
        protected ASPxTextBox ASPxTextBox1;
        protected ASPxLabel ASPxLabel1;
        protected ASPxTextBox ASPxTextBox2;
        protected ASPxLabel ASPxLabel3;
        protected ASPxTextBox ASPxTextBox3;
        protected ASPxLabel ASPxLabel4;
        protected ASPxTextBox ASPxTextBox4;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        /// <summary>
        /// Access passes when the logic object reports cloud; otherwise it follows the licence's
        /// exportation flag, and a null logic object or licence counts as no access. On postback or
        /// callback the grid is bound again from the result table when one exists, so the consulted
        /// rows stay on screen.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //verify page access
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) ? true : (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("CezanneHRapi", "");
                LoadInitialData();
            }
            else
            {
                if(_finalresult23 != null)
                {
                    ASPxGridView1.DataSource = _finalresult23;
                    ASPxGridView1.DataBind();
                }
            }
            
       }

        /// <summary>
        /// The labels map the text boxes this way: box 1 is the token URL, box 2 the employees URL,
        /// box 3 the client id and box 4 the client secret.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.CezanneHRapi);
            SetActiveMenuItems("ParentImportExport", "CezanneHRapi");

            ConfigureGridResources(this.ASPxGridView1);

            PageHeaderLabel.Text = Resx.CezanneHRapi;
            ButtonImport.Text = Resx.Consult;  //PESQUISAR
            ButtonCreate.Text = Resx.Import; //VALIDAR

            ASPxLabel3.Text = Resx.ClientID + ":";
            ASPxLabel1.Text = Resx.EmployeesURL + ":";
            ASPxLabel4.Text = Resx.ClientSecret + ":";
        }


        /// <summary>
        /// Resets the result table before restoring settings, so the grid starts with the five
        /// column headers and no rows.
        /// </summary>
        private void LoadInitialData()
        {
            BuildFinalTable();

            //Import configurations from file
            try
            {
                // The path is relative, so it resolves against the process's current directory.
                // Each line is split on '|', and lines with fewer than four parts are skipped. A
                // later valid line overwrites an earlier one, and parts after the fourth are
                // ignored. For example, "u1|u2|id|sec" fills boxes 1 to 4 with u1, u2, id and sec.
                if (System.IO.File.Exists("CezanneHR.txt"))
                {
                    String[] lines = System.IO.File.ReadAllLines("CezanneHR.txt");
                    foreach (string l in lines)
                    {
                        string[] separeLines = l.Split('|');
                        if (separeLines.Length >= 4)
                        {
                            ASPxTextBox1.Text = separeLines[0];
                            ASPxTextBox2.Text = separeLines[1];
                            ASPxTextBox3.Text = separeLines[2];
                            ASPxTextBox4.Text = separeLines[3];
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // A read failure is only logged, and the page still loads with the boxes left as
                // they were.
                AppLog.Log.Error("", ex);
            }
           
        }


        /// <summary>
        /// Creates a fresh table, so the two Clear calls after it find nothing to remove. The
        /// column order matters because the rows are added as positional arrays in the consult
        /// handler.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult23 = new System.Data.DataTable();
            _finalresult23.Rows.Clear();
            _finalresult23.Columns.Clear();

            _finalresult23.Columns.Add("PersonCode", typeof(string));
            _finalresult23.Columns.Add("FullName", typeof(string));
            _finalresult23.Columns.Add("ActiveEmployee", typeof(string));
            _finalresult23.Columns.Add("Gender", typeof(string));
            _finalresult23.Columns.Add("DateOfBirth", typeof(string));
        }


        /// <summary>
        /// Saves the settings, gets a token if needed, loads the employees into the table, binds
        /// the grid and audits the consult.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
           
            try
            {
                // Starts a new table so that repeated consults replace the rows instead of adding
                // to them.
                BuildFinalTable();
                //Export configutations to file
                if (System.IO.File.Exists("CezanneHR.txt"))
                {
                    // Writes a single line without a trailing newline, while the create branch
                    // adds one. LoadInitialData reads both forms the same way.
                    System.IO.File.WriteAllText("CezanneHR.txt", string.Format("{0}|{1}|{2}|{3}", ASPxTextBox1.Text, ASPxTextBox2.Text, ASPxTextBox3.Text, ASPxTextBox4.Text));
                }
                else
                {
                    using (StreamWriter sw = System.IO.File.CreateText("CezanneHR.txt"))
                    {
                        sw.WriteLine(string.Format("{0}|{1}|{2}|{3}", ASPxTextBox1.Text, ASPxTextBox2.Text, ASPxTextBox3.Text, ASPxTextBox4.Text));
                    }
                }

                // The token endpoint is called only while the token is empty or null. Once a token
                // is held, later consults reuse it.
                if (token == "" || token == null)
                {
                    string client_id = ASPxTextBox3.Text;
                    string client_secret = ASPxTextBox4.Text;
                    var client = new RestClient(new RestClientOptions(ASPxTextBox1.Text) { FollowRedirects = false });
                    var request = new RestRequest { Method = Method.Post };
                    request.AddHeader("cache-control", "no-cache");
                    request.AddHeader("content-type", "application/x-www-form-urlencoded");
                    // The id and secret are percent-encoded, so characters such as '&' or '='
                    // cannot split the form body. For example, a secret of "a&b" is sent as
                    // "a%26b".
                    request.AddParameter("application/x-www-form-urlencoded", "grant_type=client_credentials&client_id=" + Uri.EscapeDataString(client_id) + "&client_secret=" + Uri.EscapeDataString(client_secret), ParameterType.RequestBody);
                    var response_2 = client.Execute(request);
                    // A body that is not JSON makes the parse throw, which sends control to the
                    // catch. A JSON body without access_token leaves the token null, which leads
                    // to the error branch below.
                    dynamic tokenRet = JObject.Parse(response_2.Content);
                    token = tokenRet.access_token;
                }
              

                if (token != "" && token != null)
                {
                    var client_1 = new RestClient(new RestClientOptions(ASPxTextBox2.Text) { FollowRedirects = false });
                    var request_1 = new RestRequest { Method = Method.Get };
                    request_1.AddHeader("authorization", "Bearer " + token);
                    request_1.AddHeader("cache-control", "no-cache");
                    var response_1 = client_1.Execute(request_1);
                    // The response must be a JSON object with a "value" array. If an element lacks
                    // one of the five properties, calling ToString on null throws. That stops the
                    // loop and skips the binding and the audit, although rows added before it stay
                    // in the table.
                    dynamic Employees = JObject.Parse(response_1.Content);
                    int counts = 0;
                    while (counts < Employees.value.Count)
                    {
                        string Employee = Employees.value[counts].PersonCode.ToString();
                        string FullName = Employees.value[counts].FullName.ToString();
                        string ActiveEmployee = Employees.value[counts].ActiveEmployee.ToString();
                        string Gender = Employees.value[counts].Gender.ToString();
                        string DateOfBirth = Employees.value[counts].DateOfBirth.ToString();

                        // Values are placed by position and must follow the column order set in
                        // BuildFinalTable.
                        _finalresult23.Rows.Add(new object[] { Employee, FullName , ActiveEmployee, Gender, DateOfBirth });

                        counts++;
                    }
                }
                else
                {
                    //erro
                    ShowAlertBox("Não foi possível obter um token válido!", "Error", "");
                }

                //Display the table in the hrefgrid
                ASPxGridView1.DataSource = _finalresult23;
                // The grid is bound even after a token failure, and in that case it shows the
                // empty table.
                ASPxGridView1.DataBind();
                
                {

                    //Create Audit
                    string actionPT = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultCezanne", "PT"), Shared.Rm_GetString("CezanneHRapi", "PT"), ASPxTextBox1.Text, ASPxTextBox2.Text, ASPxTextBox3.Text);
                    // The audit text contains the page title, both URLs and the client id. The
                    // secret in box 4 is not part of it.
                    string actionEN = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultCezanne", "EN"), Shared.Rm_GetString("CezanneHRapi", "EN"), ASPxTextBox1.Text, ASPxTextBox2.Text, ASPxTextBox3.Text);
                    string actionFR = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultCezanne", "FR"), Shared.Rm_GetString("CezanneHRapi", "FR"), ASPxTextBox1.Text, ASPxTextBox2.Text, ASPxTextBox3.Text);
                    string actionES = String.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultCezanne", "ES"), Shared.Rm_GetString("CezanneHRapi", "ES"), ASPxTextBox1.Text, ASPxTextBox2.Text, ASPxTextBox3.Text);

                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, actionPT, actionEN, actionFR, actionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
            }
            catch(Exception ex)
            {
                // Any failure here, whether from the file write, the HTTP call, parsing or the
                // audit, is logged and reported with the same token message.
                AppLog.Log.Error("", ex);
                ShowAlertBox("Não foi possível obter um token válido!", "Error", "");
            }

        }


        /// <summary>
        /// Reads the table filled by the last consult and writes each row to the employee store,
        /// matching employees by their person code.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if(_finalresult23.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error", "");
                return;
            }
            // Collects every processed code for the audit. For example, codes 12 and 15 give "12 ;
            // 15 ; ".
            string EmployeesNumber = "";
            try
            {
                for (int i = 0; i < _finalresult23.Rows.Count; i++)
                {

                    EmployeesNumber += _finalresult23.Rows[i]["PersonCode"].ToString() + " ; ";

                    string MechanicNumber = _finalresult23.Rows[i]["PersonCode"].ToString();
                    string Name = _finalresult23.Rows[i]["FullName"].ToString();
                    string Active = _finalresult23.Rows[i]["ActiveEmployee"].ToString();
                    string Genero = _finalresult23.Rows[i]["Gender"].ToString();
                    string dateBITh = _finalresult23.Rows[i]["DateOfBirth"].ToString();

                    bool activeEmployee = true;
                    // Only the exact text "1" marks an employee as active, and any other value,
                    // including an empty one, marks it inactive.
                    if(Active != "1")
                    {
                        activeEmployee = false;
                    }

                    int Gender = 0;
                    // Gender becomes 1 only for "Female" or "Feminino", and every other value,
                    // including an empty one, becomes 0.
                    if (Genero == "Female" || Genero == "Feminino")
                    {
                        Gender = 1;
                    }

                    // Parsing uses the current culture. An empty or unparseable date throws, which
                    // aborts the remaining rows while earlier rows stay saved.
                    DateTime dateBorn = Convert.ToDateTime(dateBITh);

                    // Looks up an existing employee by the person code. The true flag is passed as
                    // the lookup's second argument.
                    DataTable resultEmployee = TimeTrackLogic.DbMethods.GetEmployeeFromRHNumber(MechanicNumber, true);

                    // Updates the first match found. Convert.ToInt32 throws when the person code
                    // is not numeric, and that ends the whole import at this row.
                    if (resultEmployee != null && resultEmployee.Rows.Count > 0)
                    {
                        //Ja existe, faz update
                        TimeTrackLogic.DbMethods.UpdateEmployee(resultEmployee.Rows[0]["idEmployees"].ToString(), System.Convert.ToInt32(MechanicNumber), Name, dateBorn, activeEmployee, MechanicNumber, Gender);
                    }
                    else
                    {
                        // The short name is the first ten characters of the name. For example,
                        // "ABCDEFGHIJKLM" becomes "ABCDEFGHIJ", and names of ten or fewer
                        // characters are kept as they are.
                        string ShortName = Name;
                        if(ShortName.Length > 10)
                        {
                            ShortName = ShortName.Substring(0, 10);
                        }
                        AppLog.Log.Debug("Number does not exists, insert employee");

                        // A new employee gets the person code as both a number and text, the
                        // parsed name, gender, birth date and active flag, and the short name.
                        // Department, city, country, nationality, profile, academic degree and
                        // cost center come from the AppIdentifiers values. The holiday and
                        // extra-hours flags come from the parameters, and the remaining arguments
                        // are fixed values, including the 1900 and 2100 dates.
                        TimeTrackLogic.DbMethods.AddOrUpdateEmployee(System.Convert.ToInt32(MechanicNumber), Name, Gender, 0, dateBorn, AppIdentifiers.idDepartment.ToString(), ""
                       , "", DateTime.Now, AppIdentifiers.idCity.ToString(), "", AppIdentifiers.idCountry.ToString(), DateTime.Now, AppIdentifiers.idNationality.ToString(), "", ""
                       , "", AppIdentifiers.idCity.ToString(), AppIdentifiers.idCountry.ToString(), "", "", "", "", "", "", "", ""
                       , "", "", "", "", activeEmployee, "", "-1", true, AppIdentifiers.idProfile.ToString()
                       , "", AppIdentifiers.idAcademicDegree.ToString(), "", ShortName, 0, "", MechanicNumber, ""
                       , 0, 0, "", "", 0, 0, 0, "", 0, "0"
                       , 0, "", "", "", AppIdentifiers.idCity.ToString(), TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, DateTime.Now, "", "", TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours,
                       false, 0, 0, 0, false, false, "", true, true, "", AppIdentifiers.idCostCenter.ToString(), "", "", "", "", "",
                        new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "", "", "", "","","","","",
                        "","","","","","","","",false,false,true, "", true, true, "");


                    }
                }


               
            }
            catch (Exception ex)
            {
                // A failure leaves the rows processed before it saved, and no create audit is
                // written for them.
                AppLog.Log.Error("", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error", "");
                return;
            }



            // Runs only after every row has succeeded. The list of codes and the page title fill
            // the audit template.
            string actionPT = String.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesEticadataBD", "PT"), EmployeesNumber, Shared.Rm_GetString("CezanneHRapi", "PT"));
            string actionEN = String.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesEticadataBD", "EN"), EmployeesNumber, Shared.Rm_GetString("CezanneHRapi", "EN"));
            string actionFR = String.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesEticadataBD", "FR"), EmployeesNumber, Shared.Rm_GetString("CezanneHRapi", "FR"));
            string actionES = String.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesEticadataBD", "ES"), EmployeesNumber, Shared.Rm_GetString("CezanneHRapi", "ES"));

            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeCreate, actionPT, actionEN, actionFR, actionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            // The success message is shown only after the audit entry has been written.
            ShowAlertBox(Resx.ProcessImportCompleted, "Success", "");
        }


         


    }
}
