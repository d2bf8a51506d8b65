/*
 * Reads the people list from the Talentia HR service and creates or updates matching local
 * employees. The Consult button runs GetDataFromUManAsync synchronously, which replaces a
 * session-held DataTable with one row per person who has company relationships, and then binds the
 * grid. The Import button walks that table. A row whose number matches an existing employee's RH
 * number updates that employee, and any other row creates a new one. Employee and department data
 * are then refreshed and a count of successful rows is shown. Page_Load rebinds the grid from the
 * session table on every postback or callback.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using track.domain;
using track.infrastructure.integration;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class TalentiaApiImportEmployees : BasePageExtended
    {
        /// <summary>
        /// Session-held so the consulted people survive postbacks until the import click reads
        /// them. It stays null until a consult builds a table.
        /// </summary>
        public DataTable TalentiaApiImportEmployeesList
        {
            get { return GetSessionValue<DataTable>(nameof(TalentiaApiImportEmployeesList)); }
            set { SetSessionValue(nameof(TalentiaApiImportEmployeesList), value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //Access control of pages without master page
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            //Load language resources
            loadLanguageResources();

            #region Check if page is not in async or initial load!
            // On the first GET the view is only audited. No table exists yet, so nothing is bound.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Talentia", "");
                return;
            }
            #endregion

            #region Load Grid
            // The grid is rebound from the session table on each later request, because the data
            // source is set again on every request.
            if (TalentiaApiImportEmployeesList != null)
            {
                ASPxGridView1.DataSource = TalentiaApiImportEmployeesList;
                ASPxGridView1.DataBind();
            }
            #endregion
        }

        /// <summary>
        /// Load language resources from resx
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "Talentia");
            SetActiveMenuItems("ParentImportExport", "Talentia");

            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.Import;

            ConfigureGridResources(ASPxGridView1);
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Blocks the request until the HR call finishes. If a field is empty, the alert is
            // shown and the session table is left as it was, so the grid shows the previous
            // consult, or nothing.
            Task.Run(() => GetDataFromUManAsync()).Wait();

            ASPxGridView1.DataSource = TalentiaApiImportEmployeesList;
            ASPxGridView1.DataBind();

        }

        /// <summary>
        /// Fills the session table with people from the HR service. Persons with no company
        /// relationships are skipped. Each consult starts a new table with columns id, number, name,
        /// gender, birthdate, admissionDate and lastDate, in the order used by Rows.Add.
        /// </summary>
        private async Task GetDataFromUManAsync()
        {
            // All three connection fields are required before any network call is made.
            if (string.IsNullOrEmpty(ASPxTextBoxWS.Text) || string.IsNullOrEmpty(ASPxTextBoxLogin.Text) || string.IsNullOrEmpty(ASPxTextBoxPassword.Text))
            {
                ShowAlertBox(Resx.YouMustFillAllFieldsWithValidValues, "Error");
                return;
            }
            // ServicePointManager settings apply to the whole process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            TalentiaApi talent = new TalentiaApi(TimeTrackLogic.Logic, ASPxTextBoxWS.Text, ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text);
            talent.Token = "";

            // The three date columns are typed as DateTime, so the grid sorts them as dates and
            // ButtonCreate_Click can convert them back. The other columns hold strings.
            var table = new DataTable();
            foreach (var column in new[] { "id", "number", "name", "gender" })
                table.Columns.Add(column);
            foreach (var column in new[] { "birthdate", "admissionDate", "lastDate" })
                table.Columns.Add(column, typeof(DateTime));
            // The new table goes into session before the HR call. If GetEmployees or the JSON
            // parse throws, the session is left holding an empty table and the previous results
            // are gone.
            TalentiaApiImportEmployeesList = table;

            // GetEmployees returns raw JSON text, which is parsed into TalentiaApi.Root just
            // below.
            var aux = await talent.GetEmployees();

            foreach (var pes in JsonConvert.DeserializeObject<TalentiaApi.Root>(aux).data.PERSON)
            {
                // 2000-01-01 is the floor for both dates. A relationship date only replaces it if
                // it is later, so a person whose relationships never pass the floor keeps
                // 2000-01-01.
                DateTime Inativacao = new DateTime(2000,01,01);
                DateTime admissao = new DateTime(2000, 01, 01);
                if (pes._COMPANYRELATIONSHIP != null)
                {
                    // Takes the latest inactivation and the latest admission across all
                    // relationships. These may come from different relationships. Example:
                    // admissions 2010-03-01 and 2015-06-01 with inactivations 2014-12-31 and
                    // 2019-05-31 give admission 2015-06-01 and last date 2019-05-31.
                    foreach(var emp in pes._COMPANYRELATIONSHIP)
                    {
                        if (emp.DataDeInativacao > Inativacao)
                            Inativacao = emp.DataDeInativacao;
                        if(emp.DataDeAdimissao > admissao)
                            admissao = emp.DataDeAdimissao;
                    }
                    // A non-null but empty relationship list still adds a row, with both dates at
                    // the 2000-01-01 floor.
                    TalentiaApiImportEmployeesList.Rows.Add(pes.PERSON_ID, pes.NumeroDeFuncionario, pes.NomeDeColaborador, pes.Genero, pes.DataDeNascimento, admissao, Inativacao);
                }
            }
        }

        /// <summary>
        /// Creates or updates one local employee per table row and counts the rows the database
        /// calls report as successful.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (TalentiaApiImportEmployeesList == null || TalentiaApiImportEmployeesList.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            // One try covers the whole loop. An exception on any row stops the rows after it, and
            // only the log entry records it.
            try
            {
                int counter = 0;
                for (int i = 0; i < TalentiaApiImportEmployeesList.Rows.Count; i++)
                {
                    DataRow dr = TalentiaApiImportEmployeesList.Rows[i];

                    // Convert.ToInt32 throws on a non-numeric number, which ends the loop. Leading
                    // zeros are lost, so "0042" is later matched as "42".
                    int number = Convert.ToInt32(dr["number"]);
                    string name = dr["name"].ToString().Trim();
                    string id = dr["id"].ToString().Trim();
                    string imgName = "Imagem_default.svg";
                    int gender = 0;
                    // Any gender text containing "F" maps to 1 with the female image. Everything
                    // else, including empty text, maps to 0 with the default image.
                    if (dr["gender"].ToString().Contains("F"))
                    {
                        gender = 1;
                        imgName = "defaultWomen.gif";
                    }

                    DateTime dataNascimento = new DateTime();
                    // Convert.ToDateTime on a DBNull cell throws InvalidCastException. The empty
                    // catch leaves default(DateTime), so a missing date becomes 0001-01-01.
                    try { dataNascimento = Convert.ToDateTime(dr["birthdate"]); } catch (Exception) { }

                    DateTime ultimoDiaTrabalho = new DateTime();
                    // A missing last date therefore ends up as 0001-01-01, which the active test
                    // below treats as inactive.
                    try { ultimoDiaTrabalho = Convert.ToDateTime(dr["lastDate"]); } catch (Exception) { }

                    DateTime dataAdmissao = new DateTime();
                    try { dataAdmissao = Convert.ToDateTime(dr["admissionDate"]); } catch (Exception) { }

                    // An employee is active while the last working date is in the future. A
                    // relationship with no inactivation keeps the 2000-01-01 floor, so that
                    // employee is also imported as active.
                    bool activo = ultimoDiaTrabalho > DateTime.Now || ultimoDiaTrabalho == new DateTime(2000, 01, 01) ? true : false;

                    string existEmp = "0";

                    // Matching uses only the RH employee number against the cached employee list,
                    // not the HR person id.
                    var emp = AuxiliarTables.Employees.FirstOrDefault(x => x.RhEmployeeNumber == number.ToString());
                    if (emp != null)
                    {
                        existEmp = emp.IdEmployees.ToString();
                    }

                    // "0" marks no match. A matched employee gets only number, name, birth date,
                    // active flag, HR id and gender updated, and any result of zero or more counts
                    // as a success.
                    if (existEmp != "0")
                    {
                        if (TimeTrackLogic.DbMethods.UpdateEmployee(existEmp, number, name, dataNascimento, activo, id, gender) >= 0)
                        {
                            counter++;
                        }
                    }
                    else
                    {

                        // Creation passes existEmp, still "0" here, together with fixed
                        // AppIdentifiers values for department, city, country, nationality,
                        // profile, academic degree and cost center. It also passes the parameter
                        // settings for hour package, holidays and extra hours. The same name is
                        // passed twice, and the admission date comes from the consulted row.
                        string @result = TimeTrackLogic.DbMethods.AddOrUpdateEmployee(number,
                                                                name,
                                                                gender,
                                                                0,
                                                                dataNascimento,
                                                                AppIdentifiers.idDepartment.ToString(),
                                                                "",
                                                                "",
                                                                DateTime.Now,
                                                                AppIdentifiers.idCity.ToString(),
                                                                "0",
                                                                AppIdentifiers.idCountry.ToString(),
                                                                dataAdmissao,
                                                                AppIdentifiers.idNationality.ToString(),
                                                                "",
                                                                "",
                                                                string.Empty,
                                                                AppIdentifiers.idCity.ToString(),
                                                                AppIdentifiers.idCountry.ToString(),
                                                                "",
                                                                "",
                                                                "",
                                                                string.Empty,
                                                                string.Empty,
                                                                "0",
                                                                imgName,
                                                                string.Empty,
                                                                string.Empty,
                                                                string.Empty,
                                                                string.Empty,
                                                                string.Empty,
                                                                activo,
                                                                string.Empty,
                                                                existEmp,
                                                                true,
                                                                AppIdentifiers.idProfile.ToString(),
                                                                "",
                                                                AppIdentifiers.idAcademicDegree.ToString(),
                                                                "Full-Time",
                                                                name,
                                                                1,
                                                                string.Empty,
                                                                id,
                                                                string.Empty,
                                                                Convert.ToInt32(TimeTrackLogic.Logic.Parameters.ParametersDto.UseHourPackage),
                                                                0,
                                                                "0",
                                                                "",
                                                                0,
                                                                4,
                                                                0,
                                                                string.Empty,
                                                                0,
                                                                "1",
                                                                0,
                                                                "",
                                                                "",
                                                                "",
                                                                AppIdentifiers.idCity.ToString(),
                                                                TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays,
                                                                new DateTime(1900, 01, 01),
                                                                "",
                                                                "",
                                                                TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours,
                                                                false,
                                                                0,
                                                                0,
                                                                0,
                                                                false,
                                                                false,
                                                                "",
                                                                true,
                                                                true,
                                                                "",
                                                                AppIdentifiers.idCostCenter.ToString(),
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                new DateTime(1900, 01, 01),
                                                                new DateTime(1900, 01, 01),
                                                                new DateTime(2100, 12, 31),
                                                                new DateTime(2100, 12, 31),
                                                                false,
                                                                false,
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                false,
                                                                false,
                                                                true,
                                                                "",
                                                                true,
                                                                true,
                                                                "");

                        // Only the results "-1" through "-7" are treated as failures. Any other
                        // returned string counts as a created employee.
                        if (result != "-1" &&
                            result != "-2" &&
                            result != "-3" &&
                            result != "-4" &&
                            result != "-5" &&
                            result != "-6" &&
                            result != "-7")
                        {
                            counter++;
                        }
                    }
                }
                //Refresh data
                RefreshEmployeesDepartmentsData(true, true);

                ShowAlertBox(Resx.Synchronized + " " + counter.ToString() + " " + Resx.Employees + "!", "Success");
            }
            catch (Exception ex)
            {
                // Exceptions are only logged here. No error alert is shown to the user.
                AppLog.Log.Error("", ex);
            }

            //Refresh data
            RefreshEmployeesDepartmentsData(true, true);

            ShowAlertBox(Resx.ProcessImportCompleted, "Success");
        }
    }
}
