/*
 * Fetches employees from the Unikpeople API into a list held in session, shows it in a grid, and
 * then creates or updates local employee records from it. Consult checks the five connection
 * fields, tests the connection and stores the fetched list. Every later postback or callback
 * rebinds the grid from session. Import walks the stored list, matches each entry by HR employee
 * number, maps gender and dates through ParseGender and ParseDate, and reports how many entries it
 * saved. Import reads only the session list, so Consult must run first.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using track.application;
using track.domain.Entities;
using track.infrastructure.integration;
using static track.infrastructure.integration.UnikpeopleApi;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class UnikpeopleImportEmployees : BasePageExtended
    {
        /// <summary>
        /// Kept in session so it outlives the request. It is null until a Consult stores a result,
        /// and Page_Load, Consult and Import all read it.
        /// </summary>
        public List<UnikpeopleEmployee> UnikpeopleEmployeeList
        {
            get => GetSessionValue<List<UnikpeopleEmployee>>("UnikpeopleEmployeeList");
            set => SetSessionValue("UnikpeopleEmployeeList", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud installs always get access. Otherwise the export module licence flag decides,
            // and a missing logic or licence object counts as no access.
            bool? pageAccess = TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation ?? false;
            if (!ValidateUserAccess(null, pageAccess))
                return;

            LoadLanguageResources();

            // Registered on every request, postbacks included, so the client load and save script
            // is present each time the page renders.
            UnikpeopleConnectionSettingsLegacy.Register(
                this,
                ASPxTextBoxBaseUrl,
                ASPxTextBoxAuthCode,
                ASPxTextBoxLogin,
                ASPxTextBoxPassword,
                ASPxTextBoxEntityCode);

            // A fresh visit only records the audit; the grid is bound on postbacks and callbacks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("UnikpeopleImport");
                return;
            }

            // Rebinding from session gives the grid its rows again on each postback or callback.
            if (UnikpeopleEmployeeList != null)
            {
                ASPxGridView1.DataSource = UnikpeopleEmployeeList;
                ASPxGridView1.DataBind();
            }
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "Unikpeople");
            SetActiveMenuItems("ParentImportExport", "UnikpeopleImport");
            ButtonConsult.Text = Resx.Consult;
            ButtonImport.Text = Resx.Import;
            ConfigureGridResources(ASPxGridView1);
        }

        protected void ButtonConsult_Click(object sender, EventArgs e)
        {
            // Runs the API call on a pool thread and blocks until it finishes, so its awaits do not
            // resume on the blocked request context; exceptions from it are not caught here.
            Task.Run(() => GetEmployeesFromApiAsync()).GetAwaiter().GetResult();

            // Bound even when validation or the connection test failed. In that case the session
            // list is unchanged and the grid shows the previous result or nothing.
            ASPxGridView1.DataSource = UnikpeopleEmployeeList;
            ASPxGridView1.DataBind();
        }

        private async Task GetEmployeesFromApiAsync()
        {
            // All five fields are required; whitespace-only text passes this check.
            if (string.IsNullOrEmpty(ASPxTextBoxBaseUrl.Text) || string.IsNullOrEmpty(ASPxTextBoxAuthCode.Text) ||
                string.IsNullOrEmpty(ASPxTextBoxLogin.Text) || string.IsNullOrEmpty(ASPxTextBoxPassword.Text) ||
                string.IsNullOrEmpty(ASPxTextBoxEntityCode.Text))
            {
                ShowAlertBox(Resx.YouMustFillAllFieldsWithValidValues, "Error");
                return;
            }

            // Set before the API object is built. This ServicePointManager setting applies to the
            // whole application domain, not just this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var api = new UnikpeopleApi(TimeTrackLogic.Logic, ASPxTextBoxBaseUrl.Text, ASPxTextBoxAuthCode.Text,
                ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text);

            // A failed test stops before fetching and leaves the previous list in session.
            if (!await api.TestConnectionAsync())
            {
                ShowAlertBox(Resx.AnErrorOccurredCommunicatingWithTheServerPleaseCheckYourConnectionAndTryAgain, "Error");
                return;
            }

            // An empty or null result is still stored, so a later Import reports that the table
            // has no data.
            UnikpeopleEmployeeList = await api.GetEmployeesAsync(ASPxTextBoxEntityCode.Text);

            if (UnikpeopleEmployeeList == null || UnikpeopleEmployeeList.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            }
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (UnikpeopleEmployeeList == null || UnikpeopleEmployeeList.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            try
            {
                int count = 0;
                foreach (var unikEmployee in UnikpeopleEmployeeList)
                {
                    // Entries without an HR number cannot be matched, so they are skipped and not
                    // counted.
                    if (string.IsNullOrEmpty(unikEmployee.num_funcionario))
                        continue;

                    // Mapeamento de dados
                    int gender = ParseGender(unikEmployee.sexo);
                    // Blank or unparsable dates come back as DateTime.MinValue.
                    DateTime dateBirth = ParseDate(unikEmployee.data_nascimento);
                    DateTime joinDate = ParseDate(unikEmployee.data_admissao);
                    DateTime exitDate = ParseDate(unikEmployee.data_demissao);
                    
                    // A missing or unparsable exit date becomes 31 Dec 2100.
                    if (exitDate == DateTime.MinValue)
                        exitDate = new DateTime(2100, 12, 31);

                    bool enable = unikEmployee.ativo;

                    // Horas da Semana (se disponível na API, senão usa padrão)
                    string weekHours = "0";
                    if (!string.IsNullOrEmpty(unikEmployee.horas_contrato))
                    {
                        weekHours = unikEmployee.horas_contrato;
                    }

                    // Busca se já existe
                    var existing = AuxiliarTables.Employees.FirstOrDefault(x => x.RhEmployeeNumber == unikEmployee.num_funcionario);

                    if (existing != null)
                    {
                        // Null fields from the API keep the current value, as does a blank or
                        // unparsable birth date, but gender, exit date and active flag are always
                        // overwritten.
                        existing.Name = unikEmployee.nome ?? existing.Name;
                        existing.CompanyEmailDecrypt = unikEmployee.email ?? existing.CompanyEmailDecrypt;
                        existing.FiscalNumberDecrypt = unikEmployee.nif ?? existing.FiscalNumberDecrypt;
                        existing.Gender = gender;
                        if (dateBirth != DateTime.MinValue) existing.DateBirthDecrypt = dateBirth;
                        existing.ExitDateDecrypt = exitDate;
                        existing.Enable = enable;
                        // "0" doubles as the no-value marker. When the API gives no hours, or
                        // gives exactly "0", the stored hours stay. The join date is never changed
                        // for an existing employee.
                        if (weekHours != "0") existing.MinWeekHours = weekHours;
                        
                        TimeTrackLogic.Logic.CrudService.Update<EmployeeDto>(existing);
                        count++;
                    }
                    else
                    {
                        // Novo colaborador
                        int newNumber = TimeTrackLogic.Logic.EmployeeRepository.GetMaxEmployeeNumber() + 1;

                        var newEmp = new EmployeeDto
                        {
                            Number = newNumber,
                            RhEmployeeNumber = unikEmployee.num_funcionario,
                            Name = unikEmployee.nome ?? string.Empty,
                            CompanyEmailDecrypt = unikEmployee.email ?? string.Empty,
                            FiscalNumberDecrypt = unikEmployee.nif ?? string.Empty,
                            Gender = gender,
                            DateBirthDecrypt = dateBirth,
                            JoinDateDecrypt = joinDate,
                            ExitDateDecrypt = exitDate,
                            Enable = enable,
                            MinWeekHours = weekHours
                        };

                        TimeTrackLogic.Logic.CrudService.Add<EmployeeDto>(newEmp);
                        TimeTrackLogic.Logic.AuxiliarTables.Employees.Add(newEmp);
                        count++;
                    }
                }

                // Refreshed once after the loop rather than once per employee.
                RefreshEmployeesDepartmentsData(true, true);
                ShowAlertBox(Resx.Synchronized + " " + count + " " + Resx.Employees + "!", "Success");
            }
            catch (Exception ex)
            {
                // Any exception ends the loop. Entries handled before it are not undone here, and
                // the count is not shown.
                AppLog.Log.Error("UnikpeopleImportEmployees.ButtonImport_Click", ex);
                ShowAlertBox(Resx.ProcessImportCompleted + " (com erros)", "Error");
            }
        }

        /// <summary>
        /// Returns 0 for male and 1 for female, as the employee's gender list stores them; empty or
        /// unknown gives 0. "m" and "f" must match exactly, the full words may appear anywhere in
        /// the text.
        /// </summary>
        private static int ParseGender(string sexo)
        {
            if (string.IsNullOrEmpty(sexo)) return 0;
            // Lowercasing lets "F" or "FEMININO" match, while "fem" matches neither rule and gives
            // 0.
            string s = sexo.ToLowerInvariant();
            if (s.Contains("masculino") || s == "m") return 0;
            if (s.Contains("feminino") || s == "f") return 1;
            return 0;
        }

        private static DateTime ParseDate(string dateString)
        {
            // Invariant-culture parsing is tried first, then the exact yyyy-MM-dd form. Text that
            // fits neither gives DateTime.MinValue, which callers read as no date.
            if (string.IsNullOrEmpty(dateString)) return DateTime.MinValue;
            if (DateTime.TryParse(dateString, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date))
                return date;
            if (DateTime.TryParseExact(dateString, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                return date;
            return DateTime.MinValue;
        }
    }
}
