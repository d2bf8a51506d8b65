/*
 * Imports employee records from an uploaded TOConline spreadsheet and exports employee data to
 * Excel. UploadControl_FileUploadComplete saves the uploaded workbook and keeps its path in
 * IntegrationTOConlineImportFileName. ASPxButtonConsult_Click then reads the first sheet into
 * dtTOConline and binds it to ASPxGridView1, adding a selection column and a random key column.
 * Page_Load binds dtTOConline again on each later postback or callback so the rows and the
 * selection carry across requests. ButtonImport_Click checks licence limits for the selected rows,
 * then updates or inserts each employee by number, as the two check boxes allow. The two export
 * buttons fill DataTables for DownloadExcelFile; one is an empty template whose column order
 * matches the indices the import reads.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.IO;
using DevExpress.Web;
using ExcelDataReader;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationTOConlineImport : BasePageExtended
    {
        /// <summary>
        /// Nome do ficheiro importação TOConline
        /// </summary>
        public string IntegrationTOConlineImportFileName
        {
            // The value is read and written through GetSessionValue/SetSessionValue under one key.
            // That lets the path saved by UploadControl_FileUploadComplete be read by
            // ASPxButtonConsult_Click in a later request.
            get => GetSessionValue<string>("IntegrationTOConlineImportFileName");
            set => SetSessionValue("IntegrationTOConlineImportFileName", value);
        }

        /// <summary>
        /// Carregamento da página
        /// </summary>
        /// <param name="sender">Utilizado nas funcionalidades da página</param>
        /// <param name="e">Utilizado nas funcionalidades da página</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access requires a cloud installation or a licence that includes ModuleExportation.
            // The null-conditional chain treats a missing TimeTrackLogic or licence as false
            // instead of throwing. When ValidateUserAccess returns false, the handler stops before
            // any control is touched.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;
            // Localised texts are set on every request, including postbacks and callbacks, before
            // the first-load branch below.
            loadLanguageResources();

            // The first GET records a page-view audit and prepares the temporary upload folder.
            // Any later postback or callback restores the grid from dtTOConline instead.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TOConline", "");
                // This runs on first load only. UploadControl_FileUploadComplete later builds the
                // saved file path from tempPath.
                UpdateTempPath();
            }
            else
            {
                // The table read by ASPxButtonConsult_Click is bound again here while it is still
                // set. Without this, ButtonImport_Click would find no rows and no selection in the
                // grid. KeyFieldName must name the random id column added during Consult, so that
                // selected rows are matched by that key.
                if (dtTOConline != null)
                {
                    ASPxGridView1.KeyFieldName = "id";
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtTOConline;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Carregar as resources da página de acordo com o idioma do utilizador
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "TOConline");
            SetActiveMenuItems("ParentImportExport", "TOConlineImport");

            // The header label uses the fixed integration name rather than a resource string,
            // while the import button text is localised.
            PageHeaderLabel.Text = "TOConline";
            ButtonImport.Text = Resources.Localization.Resx.Import;
        }

        /// <summary>
        /// Botão de importar dados do TOConline file
        /// </summary>
        /// <param name="sender">Utilizado nas funcionalidades da página</param>
        /// <param name="e">Utilizado nas funcionalidades da página</param>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // The import needs at least two rows in dtTOConline. AsDataSet is called without
            // header options, so a heading line in the sheet arrives as an ordinary data row. A
            // sheet holding only that line gives Rows.Count 1, and the import is refused with an
            // error alert.
            if (dtTOConline == null || dtTOConline.Rows.Count <= 1)
            {
                ShowAlertBox(Resources.Localization.Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                // The array is sized from the selection count and filled by scanning every visible
                // row index in order, storing the indices of selected rows. For example, with rows
                // 1, 4 and 7 selected, selectedRows becomes {1, 4, 7}. These visible indices are
                // passed to GetDataRow in both loops below.
                int[] selectedRows = new int[ASPxGridView1.Selection.Count];

                int selectedIndex = 0;
                for (int i = 0; i <= ASPxGridView1.VisibleRowCount - 1; i++)
                {
                    if (ASPxGridView1.Selection.IsRowSelected(i))
                    {
                        selectedRows[selectedIndex] = i;
                        selectedIndex++;
                    }
                }
                // Contar quantos utilizadores a importar não existem
                int newEmployees = 0;
                if (selectedRows.Length > 0)
                {
                    // All employee details are loaded once and searched in memory for each
                    // selected row, instead of one query per row.
                    DataTable employees = TimeTrackLogic.DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString());
                    AppLog.Log.Debug("Check employees limit");
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        DataRow row = ASPxGridView1.GetDataRow(selectedRows[i]);
                        int number = -1;
                        // A row counts only when column 0 parses as an integer and column 1 (the
                        // name) is not empty. The processing loop below uses the same rule, so a
                        // heading line with text in column 0 is neither counted nor imported.
                        if (int.TryParse(row[0].ToString(), out number) &&
                            row[1].ToString() != "")
                        {
                            // DataTable.Select with the filter number = 'N' looks up an existing
                            // employee by number, and a miss adds one to newEmployees. New numbers
                            // are counted whether or not ASPxCheckBoxAddEmployee is checked.
                            if (employees.Select(string.Format("number = '{0}'", number)).Length == 0) newEmployees++;
                        }
                    }
                }

                // Worked example: with 48 employees, 3 selected new numbers and UsersLimit 50, 48
                // + 3 = 51 > 50, so the import stops before any row is written. A total of exactly
                // 50 passes. IntegrationExcel.aspx is passed as the third ShowAlertBox argument.
                if (TimeTrackLogic.DbMethods.getEmployeesCount() + newEmployees > TimeTrackLogic.fLicence.UsersLimit)
                {
                    ShowAlertBox(string.Format(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier,
                        TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName,
                        TimeTrackLogic.fLicence.UsersLimit), "Warning", "IntegrationExcel.aspx");
                    return;
                }

                if (TimeTrackLogic.IsCloud())
                {
                    int usersCloud = TimeTrackLogic.DbMethods.GetNumberOfUsersCloud();
                    // The cloud check uses >= rather than >. With UsersLimitCloud 50, 47 existing
                    // users plus 3 new gives 50, which is refused here.
                    if (usersCloud + newEmployees >= TimeTrackLogic.fLicence.UsersLimitCloud)
                    {
                        AppLog.Log.Debug($"Current users in all database: {usersCloud}. Licence limit: {TimeTrackLogic.fLicence.UsersLimitCloud}");
                        ShowAlertBox(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, "Error", "IntegrationExcel.aspx");
                        return;
                    }
                }

                // Selection length is tested again because the licence checks above also run for
                // an empty selection. With no selected rows, only the warning in the else branch
                // is shown, and nothing is written or audited.
                if (selectedRows.Length > 0)
                {
                    AppLog.Log.Debug("Proccess TOConline file");
                    // Each selected row is read again from the grid and filtered by the same
                    // number-and-name rule. Rows that fail it are passed over without any message.
                    foreach (int index in selectedRows)
                    {
                        DataRow row = ASPxGridView1.GetDataRow(index);
                        int number = -1;
                        if (int.TryParse(row[0].ToString(), out number) && row[1].ToString() != "")
                        {
                            // todayDate is captured once per row so the defaults below can be
                            // compared exactly later on. If dateBirth still equals
                            // todayDate.AddYears(-1), or joinDate still equals todayDate, the file
                            // gave no usable value for it.
                            DateTime todayDate = DateTime.Now;
                            AppLog.Log.Debug("Process number: " + number.ToString());
                            // Recolher dados do Utilizador
                            string name = row[1].ToString();
                            // These are the defaults for fields the file may lack. Gender -1 means
                            // not supplied. The AppIdentifiers ids act as the default department
                            // and city, and deviceUserName starts as the employee's name.
                            DateTime dateBirth = todayDate.AddYears(-1);
                            DateTime joinDate = todayDate;
                            int gender = -1;
                            string idDepartment = AppIdentifiers.idDepartment.ToString();
                            string fiscalNumber = "";
                            string socialSecurity = "";
                            string identityNumber = "";
                            string address = "";
                            string postalCode = "";
                            string idCity = AppIdentifiers.idCity.ToString();
                            string personalHousePhone = "";
                            string personalMobilePhone = "";
                            string personalEmail = "";
                            bool enable = true;
                            string deviceUserName = name;
                            string insuranceCompany = "";
                            string insurancePolicy = "";

                            // Each optional column is read only when the sheet has it. dtTOConline
                            // carries the extra id column appended in Consult, so Columns.Count -
                            // 1 is the sheet's column count and Count - 1 > k means index k
                            // exists. A 10-column sheet (indices 0 to 9) gives Count 11, so row[9]
                            // is read but the gender test for index 10 fails. The indices follow
                            // the template built in ASPxButtonExportTemplate_Click.
                            socialSecurity = dtTOConline.Columns.Count - 1 > 2 ? row[2].ToString() : socialSecurity;
                            fiscalNumber = dtTOConline.Columns.Count - 1 > 3 ? row[3].ToString() : fiscalNumber;
                            if (dtTOConline.Columns.Count - 1 > 4 && row[4].ToString() != "")
                            {
                                // Convert.ToDateTime takes a DateTime cell value as it is, or
                                // parses text with the current culture. Any failure is swallowed
                                // and the default join date of today remains.
                                try { joinDate = Convert.ToDateTime(row[4]); } catch { }
                            }
                            if (dtTOConline.Columns.Count - 1 > 8 && row[8].ToString() != "")
                            {
                                // Date of birth in column 8 follows the same pattern; an
                                // unparsable value keeps the default of one year before todayDate.
                                try { dateBirth = Convert.ToDateTime(row[8]); } catch { }
                            }
                            if (dtTOConline.Columns.Count - 1 > 9 && row[9].ToString() != "")
                            {
                                identityNumber = (row[9].ToString());
                            }
                            if (dtTOConline.Columns.Count - 1 > 10 && row[10].ToString() != "")
                            {
                                int genderId = -1;
                                // A numeric gender keeps 0 and 1 and turns anything greater than 1
                                // into 0, so 2 becomes 0; a negative number stays as parsed. Text
                                // is matched case-insensitively: masculino, masc, masc., m and m.
                                // give 0, and feminino, fem, fem., f and f. give 1. Any other text
                                // leaves -1.
                                if (int.TryParse(row[10].ToString(), out genderId))
                                {
                                    gender = genderId;
                                    if (gender > 1) gender = 0;
                                }
                                else
                                {
                                    if (row[10].ToString().Equals("masculino", StringComparison.OrdinalIgnoreCase) ||
                                        row[10].ToString().Equals("m.", StringComparison.OrdinalIgnoreCase) ||
                                        row[10].ToString().Equals("masc.", StringComparison.OrdinalIgnoreCase) ||
                                        row[10].ToString().Equals("m", StringComparison.OrdinalIgnoreCase) ||
                                        row[10].ToString().Equals("masc", StringComparison.OrdinalIgnoreCase))
                                    {
                                        gender = 0;
                                    }
                                    else if (row[10].ToString().Equals("feminino", StringComparison.OrdinalIgnoreCase) ||
                                             row[10].ToString().Equals("f.", StringComparison.OrdinalIgnoreCase) ||
                                             row[10].ToString().Equals("fem.", StringComparison.OrdinalIgnoreCase) ||
                                             row[10].ToString().Equals("f", StringComparison.OrdinalIgnoreCase) ||
                                             row[10].ToString().Equals("fem", StringComparison.OrdinalIgnoreCase))
                                    {
                                        gender = 1;
                                    }
                                }
                            }

                            // Address and postal code are taken as they are, so an empty cell
                            // yields an empty string. The update branch later replaces an empty
                            // string with the stored value.
                            address = dtTOConline.Columns.Count - 1 > 16 ? row[16].ToString() : address;
                            postalCode = dtTOConline.Columns.Count - 1 > 17 ? row[17].ToString() : postalCode;
                            if (dtTOConline.Columns.Count - 1 > 18 && row[18].ToString() != "")
                            {
                                Guid cityId;
                                // Column 18 may hold the city as a Guid or as a city name. A name
                                // is looked up through CrudService.GetByColumn on the Name column,
                                // and the first match is used. With no match, the default
                                // AppIdentifiers.idCity stays.
                                if (Guid.TryParse(row[18].ToString(), out cityId))
                                {
                                    idCity = cityId.ToString();
                                }
                                else
                                {
                                    // Procurar pôr nome da cidade
                                    CityDto city = TimeTrackLogic.Logic.CrudService.GetByColumn<CityDto>(row[18].ToString(), "Name").FirstOrDefault();
                                    if (city != null)
                                    {
                                        idCity = city.IdCity.ToString();
                                    }
                                }
                            }
                            // Indices 20 to 22 are email, phone and mobile phone in the template.
                            // Empty values are kept here and are filled from the database only
                            // when updating.
                            personalEmail = dtTOConline.Columns.Count - 1 > 20 ? row[20].ToString() : personalEmail;
                            personalHousePhone = dtTOConline.Columns.Count - 1 > 21 ? row[21].ToString() : personalHousePhone;
                            personalMobilePhone = dtTOConline.Columns.Count - 1 > 22 ? row[22].ToString() : personalMobilePhone;

                            // Department in column 34 follows the same Guid-or-name rule as city,
                            // except that the name is trimmed before the lookup. With no match,
                            // the default AppIdentifiers.idDepartment stays.
                            if (dtTOConline.Columns.Count - 1 > 34 && row[34].ToString() != "")
                            {
                                Guid departmentId;
                                if (Guid.TryParse(row[34].ToString(), out departmentId))
                                {
                                    idDepartment = departmentId.ToString();
                                }
                                else
                                {
                                    DepartmentDto department = TimeTrackLogic.Logic.CrudService.GetByColumn<DepartmentDto>(row[34].ToString().Trim(), "Name").FirstOrDefault();
                                    if (department != null)
                                    {
                                        idDepartment = department.IdDepartment.ToString();
                                    }
                                }
                            }

                            // Insurance company and policy are set only from non-empty cells in
                            // columns 35 and 36 and otherwise stay empty. Both values go unchanged
                            // to AddOrUpdateEmployee in both branches.
                            if (dtTOConline.Columns.Count - 1 > 35 && row[35] != null && row[35].ToString() != "")
                            {
                                insuranceCompany = row[35].ToString();
                            }

                            if (dtTOConline.Columns.Count - 1 > 36 && row[36] != null && row[36].ToString() != "")
                            {
                                insurancePolicy = row[36].ToString();
                            }

                            // Procurar se o numero já existe

                            DataTable employeeInfo = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(number, true);
                            // A number that already exists leads to an update, but only when
                            // ASPxCheckBoxUpdateEmployees is checked; otherwise the row is
                            // skipped. A new number leads to an insert, but only when
                            // ASPxCheckBoxAddEmployee is checked. A skipped row produces only a
                            // debug log line.
                            if (employeeInfo != null && employeeInfo.Rows.Count > 0)
                            {
                                // Já existe
                                if (ASPxCheckBoxUpdateEmployees.Checked == false)
                                {
                                    // Não importar nem alterar
                                    AppLog.Log.Debug("Number exists, ignore update");
                                    continue;
                                }
                                else
                                {
                                    AppLog.Log.Debug("Number exists, Update employee");
                                    // Integers read from the stored record use a guarded
                                    // conversion, so an empty or invalid value falls back to 0
                                    // instead of ending the import.
                                    int dependenceNumber = 0;
                                    try
                                    {
                                        if (employeeInfo.Rows[0]["dependenceNumber"] != null && employeeInfo.Rows[0]["dependenceNumber"].ToString() != "")
                                        {
                                            dependenceNumber = Convert.ToInt32(employeeInfo.Rows[0]["dependenceNumber"]);
                                        }
                                    }
                                    catch { }

                                    // File values win, and a field left at its default takes the
                                    // stored value. Dates left at their defaults are detected by
                                    // an exact comparison with the values built from todayDate,
                                    // and gender -1 takes the stored gender.
                                    if (dateBirth == todayDate.AddYears(-1) && employeeInfo.Rows[0]["dateBirth"].ToString() != "") dateBirth = Convert.ToDateTime(employeeInfo.Rows[0]["dateBirth"]);
                                    if (joinDate == todayDate && employeeInfo.Rows[0]["joinDate"].ToString() != "") joinDate = Convert.ToDateTime(employeeInfo.Rows[0]["joinDate"]);
                                    if (gender == -1) gender = Convert.ToInt32(employeeInfo.Rows[0]["gender"]);
                                    int deficiency = 0;
                                    try
                                    {
                                        // Deficiency uses the same guarded conversion as
                                        // dependenceNumber and falls back to 0.
                                        if (employeeInfo.Rows[0]["deficiency"] != null && employeeInfo.Rows[0]["deficiency"].ToString() != "")
                                        {
                                            deficiency = Convert.ToInt32(employeeInfo.Rows[0]["deficiency"]);
                                        }
                                    }
                                    catch { }
                                    // An identity or fiscal number of -1 is treated like an empty
                                    // cell, so a file with -1 in these columns keeps the stored
                                    // values.
                                    if (identityNumber == "-1" || identityNumber == "") identityNumber = employeeInfo.Rows[0]["identityTicket"].ToString();
                                    if (fiscalNumber == "-1" || fiscalNumber == "") fiscalNumber = employeeInfo.Rows[0]["fiscalNumber"].ToString();
                                    if (socialSecurity == "") socialSecurity = employeeInfo.Rows[0]["socialSecurity"].ToString();
                                    if (address == "") address = employeeInfo.Rows[0]["address"].ToString();
                                    if (postalCode == "") postalCode = employeeInfo.Rows[0]["postalCode"].ToString();

                                    // If the file gave no city that could be resolved, idCity
                                    // still equals the default id, and the employee keeps the
                                    // stored city.
                                    if (idCity == AppIdentifiers.idCity.ToString()) idCity = employeeInfo.Rows[0]["city"].ToString();

                                    if (personalHousePhone == "") personalHousePhone = employeeInfo.Rows[0]["personalHousePhone"].ToString();
                                    if (personalMobilePhone == "") personalMobilePhone = employeeInfo.Rows[0]["personalMobilePhone"].ToString();
                                    if (personalEmail == "") personalEmail = employeeInfo.Rows[0]["personalEmail"].ToString();
                                    // deviceUserName is not changed after being set to name, so
                                    // this condition holds here and the stored device name is kept
                                    // when updating. The name from the file feeds the device name
                                    // only for new employees.
                                    if (deviceUserName == "" || deviceUserName == name) deviceUserName = employeeInfo.Rows[0]["deviceName"].ToString();

                                    // ignoreHolidays and ignoreExtraHours start from the global
                                    // parameters and take the stored per-employee flags when
                                    // present. A conversion error also falls back to the global
                                    // value.
                                    bool ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                    try
                                    {
                                        if (employeeInfo.Rows[0]["ignoreHolidays"] != null && employeeInfo.Rows[0]["ignoreHolidays"].ToString() != "")
                                        {
                                            ignoreHolidays = Convert.ToBoolean(employeeInfo.Rows[0]["ignoreHolidays"]);
                                        }
                                    }
                                    catch
                                    {
                                        ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                    }

                                    bool ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                    try
                                    {
                                        if (employeeInfo.Rows[0]["ignoreExtraHours"] != null && employeeInfo.Rows[0]["ignoreExtraHours"].ToString() != "")
                                        {
                                            ignoreExtraHours = Convert.ToBoolean(employeeInfo.Rows[0]["ignoreExtraHours"]);
                                        }
                                    }
                                    catch
                                    {
                                        ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                    }

                                    // The update passes the values resolved from the file for
                                    // name, gender, dates, department, identity, fiscal and social
                                    // security numbers, address, city, phones, email, device name
                                    // and insurance company and policy. Every other field comes
                                    // from employeeInfo. The Convert calls on stored dates,
                                    // integers and booleans throw on values they cannot convert.
                                    // The outer catch then ends the whole import and leaves rows
                                    // already written in place. Arguments are positional and must
                                    // match AddOrUpdateEmployee's parameter order.
                                    TimeTrackLogic.DbMethods.AddOrUpdateEmployee(number, name, gender, deficiency, dateBirth, idDepartment,
                                      fiscalNumber,
                                      identityNumber,
                                      Convert.ToDateTime(employeeInfo.Rows[0]["identityTicketDate"]),
                                      employeeInfo.Rows[0]["identityTicketCity"].ToString(),
                                      employeeInfo.Rows[0]["passportNumber"].ToString(),
                                      employeeInfo.Rows[0]["passportCountry"].ToString(),
                                      joinDate,
                                      employeeInfo.Rows[0]["nationality"].ToString(),
                                      address,
                                      postalCode,
                                      employeeInfo.Rows[0]["companyMobilePhone"].ToString(),
                                      idCity,
                                      employeeInfo.Rows[0]["country"].ToString(),
                                      personalHousePhone,
                                      personalMobilePhone,
                                      personalEmail,
                                      employeeInfo.Rows[0]["companyPhone"].ToString(),
                                      employeeInfo.Rows[0]["companyEmail"].ToString(),
                                      employeeInfo.Rows[0]["password"].ToString(),
                                      employeeInfo.Rows[0]["photo"].ToString(),
                                      employeeInfo.Rows[0]["emergencyName1"].ToString(),
                                      employeeInfo.Rows[0]["emergencyPhone1"].ToString(),
                                      employeeInfo.Rows[0]["emergencyName2"].ToString(),
                                      employeeInfo.Rows[0]["emergencyPhone2"].ToString(),
                                      employeeInfo.Rows[0]["bloodType"].ToString(),
                                      enable,
                                      employeeInfo.Rows[0]["notes"].ToString(),
                                      employeeInfo.Rows[0]["idEmployees"].ToString(),
                                      false,
                                      employeeInfo.Rows[0]["idProfile"].ToString(),
                                      socialSecurity,
                                      employeeInfo.Rows[0]["idAcademicDegree"].ToString(),
                                      employeeInfo.Rows[0]["workType"].ToString(),
                                      deviceUserName,
                                      Convert.ToInt32(employeeInfo.Rows[0]["devicePrivilege"]),
                                      employeeInfo.Rows[0]["minWeekHours"].ToString(),
                                      employeeInfo.Rows[0]["rhEmployeeNumber"].ToString(),
                                      employeeInfo.Rows[0]["activeDirName"].ToString(),
                                      Convert.ToInt32(employeeInfo.Rows[0]["hoursPackage"]),
                                      Convert.ToInt32(employeeInfo.Rows[0]["maritalStatus"]),
                                      employeeInfo.Rows[0]["vigilantNumber"].ToString(),
                                      employeeInfo.Rows[0]["nib"].ToString(),
                                      Convert.ToInt32(employeeInfo.Rows[0]["typeID1"]),
                                      Convert.ToInt32(employeeInfo.Rows[0]["typeID2"]),
                                      dependenceNumber,
                                      employeeInfo.Rows[0]["initials"].ToString(),
                                      Convert.ToInt32(employeeInfo.Rows[0]["removeLunchHour"]),
                                      employeeInfo.Rows[0]["price"].ToString(),
                                      Convert.ToInt32(employeeInfo.Rows[0]["removeLunchHourWithoutMoviments"]),
                                      employeeInfo.Rows[0]["nib2"].ToString(),
                                      employeeInfo.Rows[0]["nib3"].ToString(),
                                      employeeInfo.Rows[0]["nib4"].ToString(),
                                      employeeInfo.Rows[0]["workCity"].ToString(),
                                      ignoreHolidays,
                                      Convert.ToDateTime(employeeInfo.Rows[0]["publicFunctionJoinDate"]),
                                      employeeInfo.Rows[0]["professionalSituation"].ToString(),
                                      employeeInfo.Rows[0]["numberProfessionalSituation"].ToString(),
                                      ignoreExtraHours,
                                      false, 0, 0, 0, false, false, "",
                                      true, true,
                                      employeeInfo.Rows[0]["companyNumber"].ToString(),
                                      employeeInfo.Rows[0]["idCostCenter"].ToString(),
                                      employeeInfo.Rows[0]["pharmaceuticalAssociationRegistrationNumber"].ToString(),
                                      employeeInfo.Rows[0]["pharmaceuticalAssociationProfessionalCard"].ToString(),
                                      employeeInfo.Rows[0]["insuranceType"].ToString(),
                                      insuranceCompany,
                                      insurancePolicy,
                                      Convert.ToDateTime(employeeInfo.Rows[0]["insuranceStartDate"]),
                                      Convert.ToDateTime(employeeInfo.Rows[0]["insuranceEndDate"]),
                                      Convert.ToDateTime(employeeInfo.Rows[0]["exitDate"]),
                                      Convert.ToDateTime(employeeInfo.Rows[0]["a1"]),
                                      Convert.ToBoolean(employeeInfo.Rows[0]["differentTypeExtraHours"]),
                                      Convert.ToBoolean(employeeInfo.Rows[0]["dislocated"]),
                                      employeeInfo.Rows[0]["measure"].ToString(),
                                      employeeInfo.Rows[0]["measureDescription"].ToString(),
                                      employeeInfo.Rows[0]["humanResourcesArea"].ToString(),
                                      employeeInfo.Rows[0]["humanResourcesAreaDescription"].ToString(),
                                      employeeInfo.Rows[0]["humanResourcesSubarea"].ToString(),
                                      employeeInfo.Rows[0]["humanResourcesSubareaDescription"].ToString(),
                                      employeeInfo.Rows[0]["employeeGroup"].ToString(),
                                      employeeInfo.Rows[0]["employeeGroupDescription"].ToString(),
                                      employeeInfo.Rows[0]["employeeSubgroup"].ToString(),
                                      employeeInfo.Rows[0]["employeeSubgroupDescription"].ToString(),
                                      employeeInfo.Rows[0]["processingArea"].ToString(),
                                      employeeInfo.Rows[0]["processingAreaDescription"].ToString(),
                                      employeeInfo.Rows[0]["position"].ToString(),
                                      employeeInfo.Rows[0]["positionDescription"].ToString(),
                                      employeeInfo.Rows[0]["profession"].ToString(),
                                      employeeInfo.Rows[0]["professionDescription"].ToString(),
                                      Convert.ToBoolean(employeeInfo.Rows[0]["isPensioner"]),
                                      Convert.ToBoolean(employeeInfo.Rows[0]["isDeceased"]),
                                      true, "",
                                      true,
                                      true,
                                      "");
                                }

                            }
                            else
                            {
                                // Não existe Inserir novo utilizador
                                if (!ASPxCheckBoxAddEmployee.Checked)
                                {
                                    // A row with an unknown number is skipped unless
                                    // ASPxCheckBoxAddEmployee is checked. Such rows were still
                                    // counted against the licence limits above.
                                    AppLog.Log.Debug("Number does no exists, ignore insert");
                                    continue;
                                }
                                else
                                {
                                    // A new employee's device name is cut to its first 10
                                    // characters, so a 14-character name such as ABCDEFGHIJKLMN is
                                    // stored as ABCDEFGHIJ.
                                    if (deviceUserName.Length > 10)
                                    {
                                        deviceUserName = deviceUserName.Substring(0, 10);
                                    }

                                    AppLog.Log.Debug("Number does not exists, insert employee");
                                    // An insert uses file values where present and fixed defaults
                                    // elsewhere. Gender -1 becomes 0, and the AppIdentifiers ids
                                    // supply country, nationality, profile, academic degree and
                                    // cost centre. The identity document date, the public-service
                                    // entry date and the insurance start and end dates are set to
                                    // now. The exit date and the date argument after it are 31
                                    // December 2100, and ASPxButtonExportCurrentExcel_Click writes
                                    // an exit date of 31 December 2100 as an empty cell.
                                    TimeTrackLogic.DbMethods.AddOrUpdateEmployee(number, name, gender == -1 ? 0 : gender, 0, dateBirth, idDepartment,
                                      fiscalNumber,
                                      identityNumber,
                                      DateTime.Now,
                                      AppIdentifiers.idCity.ToString(),
                                      "",
                                      AppIdentifiers.idCountry.ToString(),
                                      joinDate,
                                      AppIdentifiers.idNationality.ToString(),
                                      address,
                                      postalCode,
                                      "",
                                      idCity,
                                      AppIdentifiers.idCountry.ToString(),
                                      personalHousePhone,
                                      personalMobilePhone,
                                      personalEmail,
                                      "",
                                      "",
                                      "",
                                      "",
                                      "",
                                      "",
                                      "",
                                      "",
                                      "",
                                      enable,
                                      "",
                                      "-1",
                                      true,
                                      AppIdentifiers.idProfile.ToString(),
                                      socialSecurity,
                                      AppIdentifiers.idAcademicDegree.ToString(),
                                      "",
                                      deviceUserName,
                                      0,
                                      "",
                                      "",
                                      "",
                                      0,
                                      0, "", "", 0, 0, 0, "", 0, "0", 0, "", "", "",
                                      AppIdentifiers.idCity.ToString(),
                                      TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays,
                                      DateTime.Now,
                                      "", "",
                                      TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours,
                                      false, 0, 0, 0, false, false, "", true, true, "",
                                      AppIdentifiers.idCostCenter.ToString(),
                                      "", "", "",
                                      insuranceCompany,
                                      insurancePolicy,
                                      DateTime.Now,
                                      DateTime.Now,
                                      new DateTime(2100, 12, 31),
                                      new DateTime(2100, 12, 31),
                                      false, false, "", "", "", "", "", "", "", "",
                                      "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");
                                }
                            }
                        }
                    }

                    // After the loop, employee and department data are refreshed, a system audit
                    // is written and success is shown. This happens for any non-empty selection,
                    // even when the check boxes caused every row to be skipped.
                    RefreshEmployeesDepartmentsData();

                    // Each language's audit text is the ImportEmployeesIntegration resource for
                    // PT, EN, FR and ES, formatted with the integration name. The audit is
                    // attributed to the current user with the source Portal.
                    string auditAction = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "PT"),
                        "TOConline");
                    string auditActionEn = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "EN"),
                        "TOConline");
                    string auditActionFr = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "FR"),
                        "TOConline");
                    string auditActionEs = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "ES"),
                        "TOConline");
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditAction, auditActionEn, auditActionFr, auditActionEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox(Resources.Localization.Resx.ProcessImportCompleted, "Success");
                }
                else
                {
                    ShowAlertBox(Resources.Localization.Resx.SelectAtLeastOneUserToImport, "Warning");
                }
            }
            catch (Exception ex)
            {
                // An exception from parsing, lookups or database calls stops processing at the
                // current row. Earlier rows stay written, the refresh and audit are skipped, and
                // the user sees a generic error.
                AppLog.Log.Error("Error import users from TOConline", ex);
                ShowAlertBox(Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        /// <summary>
        /// Botão de exportar o template para preenchimento
        /// </summary>
        /// <param name="sender">Utilizado nas funcionalidades da página</param>
        /// <param name="e">Utilizado nas funcionalidades da página</param>
        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // ButtonImport_Click reads this column order by index: 0 number, 1 name, 2 social
                // security, 3 fiscal number, 4 admission date, 8 birth date, 9 identity card, 10
                // gender, 16 address, 17 postal code, 18 city, 20 to 22 email and phones, 34
                // department, 35 insurance company, 36 policy. Inserting or moving a column here
                // shifts all the later indices.
                DataTable dt = new DataTable();
                // Criar as colunas de acordo com o ficheiro TOConline
                dt.Columns.Add(Resources.Localization.Resx.Number, typeof(int));
                dt.Columns.Add(Resources.Localization.Resx.Name, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.SocialSecurity, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.FiscalNumber, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.AdmissionDate, typeof(DateTime));
                // Login and Password at indices 5 and 6 keep the layout aligned, but the import
                // does not read them.
                dt.Columns.Add("Login", typeof(string));
                dt.Columns.Add("Password", typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.CompanyName, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.DateBirth, typeof(DateTime));
                dt.Columns.Add(Resources.Localization.Resx.IdentityCard, typeof(string));
                // Gender is an int column, which matches the numeric form the import accepts (0 or
                // 1); the import also accepts the text forms.
                dt.Columns.Add(Resources.Localization.Resx.Gender, typeof(int));
                dt.Columns.Add(Resources.Localization.Resx.MaritalStatus, typeof(int));
                dt.Columns.Add(Resources.Localization.Resx.ExpirationDate, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Passport, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.ErpCode, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.NIB, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Address, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.PostalCode, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.City, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Nationality, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Email, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Phone, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.MobilePhone, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.CompanyPhone, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.CompanyMobilePhone, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.CompanyEmail, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Enable, typeof(int));
                dt.Columns.Add(Resources.Localization.Resx.DeviceName, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.DatePublicServiceEntry, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.ProfessionalSituation, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.NumberProfessionalSituation, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Card, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.CityOfWork, typeof(string));
                dt.Columns.Add("QRCode", typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.Department, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.InsuranceCompany, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.PolicyNo, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.TypeOfInsurance, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.InsuranceStartDate, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.InsuranceEndDate, typeof(string));
                dt.Columns.Add("Ficha/Exame de aptidão", typeof(string));
                dt.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string));
                dt.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.ExitDate, typeof(string));

                // The table has columns but no rows, so the download is an empty workbook with
                // only headings. Errors are logged, and the user gets no message.
                DownloadExcelFile(Resources.Localization.Resx.ExcelFile, dt);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Botão que exporta os funcionários atuais para Excel
        /// </summary>
        /// <param name="sender">Utilizado nas funcionalidades da página</param>
        /// <param name="e">Utilizado nas funcionalidades da página</param>
        protected void ASPxButtonExportCurrentExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Employees are fetched for the current user. When the query returns null or no
                // rows, nothing is downloaded and no message is shown.
                DataTable employees = TimeTrackLogic.DbMethods.GetAllEmployeesToExport(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
                if (employees != null && employees.Rows.Count > 0)
                {
                    // This column order differs from the template's. For example, date of birth is
                    // at index 2 and admission date at index 3, the positions where the import
                    // reads social security and fiscal number.
                    DataTable dt = new DataTable();
                    // Criar as colunas de acordo com o ficheiro Excel
                    dt.Columns.Add(Resources.Localization.Resx.Number, typeof(int));
                    dt.Columns.Add(Resources.Localization.Resx.Name, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.DateBirth, typeof(DateTime));
                    dt.Columns.Add(Resources.Localization.Resx.AdmissionDate, typeof(DateTime));
                    dt.Columns.Add(Resources.Localization.Resx.Gender, typeof(int));
                    dt.Columns.Add(Resources.Localization.Resx.MaritalStatus, typeof(int));
                    dt.Columns.Add(Resources.Localization.Resx.Department, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.IdentityCard, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.ExpirationDate, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.FiscalNumber, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.SocialSecurity, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.Passport, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.ErpCode, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.NIB, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.Address, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.PostalCode, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.City, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.Nationality, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.Phone, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.MobilePhone, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.Email, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.CompanyPhone, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.CompanyMobilePhone, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.CompanyEmail, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.Enable, typeof(int));
                    dt.Columns.Add(Resources.Localization.Resx.DeviceName, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.DatePublicServiceEntry, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.ProfessionalSituation, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.NumberProfessionalSituation, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.Card, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.CityOfWork, typeof(string));
                    dt.Columns.Add("QRCode", typeof(string));
                    dt.Columns.Add("Login", typeof(string));
                    dt.Columns.Add("Password", typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.CompanyName, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.TypeOfInsurance, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.InsuranceCompany, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.PolicyNo, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.InsuranceStartDate, typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.InsuranceEndDate, typeof(string));
                    dt.Columns.Add("Ficha/Exame de aptidão", typeof(string));
                    dt.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string));
                    dt.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string));
                    dt.Columns.Add(Resources.Localization.Resx.ExitDate, typeof(string));

                    for (int i = 0; i < employees.Rows.Count; i++)
                    {
                        string identityTicketDate = "";
                        // The identity document date is kept only when its year is after 2000, so
                        // 2000-06-15 or any earlier date gives an empty cell. Convert.ToDateTime
                        // throws on a value it cannot convert, and the outer catch then logs the
                        // error without any download.
                        DateTime date = Convert.ToDateTime(employees.Rows[i]["identityTicketDate"]);
                        if (date.Year > 2000)
                        {
                            identityTicketDate = date.ToString("yyyy-MM-dd");
                        }

                        string card = employees.Rows[i]["card"].ToString();
                        // A card or QR code value of 0 is written as an empty cell.
                        if (card == "0") card = "";

                        string qrCode = employees.Rows[i]["qrcode"].ToString();
                        if (qrCode == "0") qrCode = "";


                        string publicFunctionJoinDate = employees.Rows[i]["publicFunctionJoinDate"].ToString();
                        // The public-service entry date is written as yyyy-MM-dd when it parses
                        // and its year is after 1900. Unparsable, empty or earlier dates become
                        // empty.
                        if (publicFunctionJoinDate != "" && DateTime.TryParse(publicFunctionJoinDate, out date))
                        {
                            if (date.Year > 1900)
                            {
                                publicFunctionJoinDate = date.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                publicFunctionJoinDate = "";
                            }
                        }
                        else publicFunctionJoinDate = "";

                        string insuranceStartDate = employees.Rows[i]["insuranceStartDate"].ToString();
                        if (insuranceStartDate != "" && DateTime.TryParse(insuranceStartDate, out date))
                        {
                            // Insurance start and end, exam and expiration dates treat exactly 1
                            // January 2000 as empty. So 2000-01-01 gives an empty cell, while
                            // 2000-01-02 is written as 2000-01-02.
                            if (date.Day != 1 || date.Month != 1 || date.Year != 2000)
                            {
                                insuranceStartDate = date.ToString("yyyy-MM-dd");
                            }
                            else insuranceStartDate = "";
                        }
                        else insuranceStartDate = "";

                        string insuranceEndDate = employees.Rows[i]["insuranceEndDate"].ToString();
                        if (insuranceEndDate != "" && DateTime.TryParse(insuranceEndDate, out date))
                        {
                            if (date.Day != 1 || date.Month != 1 || date.Year != 2000)
                            {
                                insuranceEndDate = date.ToString("yyyy-MM-dd");
                            }
                            else insuranceEndDate = "";
                        }
                        else insuranceEndDate = "";

                        string exameDate = employees.Rows[i]["exameDate"].ToString();
                        if (exameDate != "" && DateTime.TryParse(exameDate, out date))
                        {
                            if (date.Day != 1 || date.Month != 1 || date.Year != 2000)
                            {
                                exameDate = date.ToString("yyyy-MM-dd");
                            }
                            else exameDate = "";
                        }
                        else exameDate = "";

                        string expirationDate = employees.Rows[i]["expirationDate"].ToString();
                        if (expirationDate != "" && DateTime.TryParse(expirationDate, out date))
                        {
                            if (date.Day != 1 || date.Month != 1 || date.Year != 2000)
                            {
                                expirationDate = date.ToString("yyyy-MM-dd");
                            }
                            else expirationDate = "";
                        }
                        else expirationDate = "";

                        string exitDate = employees.Rows[i]["exitDate"].ToString();
                        if (exitDate != "" && DateTime.TryParse(exitDate, out date))
                        {
                            // The exit date treats exactly 31 December 2100 as empty, the same
                            // date the import gives new employees.
                            if (date.Day != 31 || date.Month != 12 || date.Year != 2100)
                            {
                                exitDate = date.ToString("yyyy-MM-dd");
                            }
                            else exitDate = "";
                        }
                        else exitDate = "";

                        // Values are positional and must follow the column order above. Number,
                        // gender, marital status and enable go through Convert.ToInt32, and birth
                        // and admission dates through Convert.ToDateTime. A stored value these
                        // cannot convert ends the export in the catch below.
                        dt.Rows.Add(Convert.ToInt32(employees.Rows[i]["number"]),
                            employees.Rows[i]["name"].ToString(),
                                Convert.ToDateTime(employees.Rows[i]["dateBirth"]).ToString("yyyy-MM-dd"),
                                Convert.ToDateTime(employees.Rows[i]["joinDate"]).ToString("yyyy-MM-dd"),
                                Convert.ToInt32(employees.Rows[i]["gender"]),
                                Convert.ToInt32(employees.Rows[i]["maritalStatus"]), // Estado civil
                                employees.Rows[i]["department"].ToString(), // departamento
                                employees.Rows[i]["identityTicket"].ToString(),
                                identityTicketDate,
                                employees.Rows[i]["fiscalNumber"].ToString(),
                                employees.Rows[i]["socialSecurity"].ToString(),
                                employees.Rows[i]["passportNumber"].ToString(),
                                employees.Rows[i]["rhEmployeeNumber"].ToString(),
                                employees.Rows[i]["nib"].ToString(),
                                employees.Rows[i]["address"].ToString(),
                                employees.Rows[i]["postalCode"].ToString(),
                                employees.Rows[i]["city"].ToString(), // cidade
                                employees.Rows[i]["nationality"].ToString(), // nacionalidade
                                employees.Rows[i]["personalHousePhone"].ToString(),
                                employees.Rows[i]["personalMobilePhone"].ToString(),
                                employees.Rows[i]["personalEmail"].ToString(),
                                employees.Rows[i]["companyPhone"].ToString(),
                                employees.Rows[i]["companyMobilePhone"].ToString(),
                                employees.Rows[i]["companyEmail"].ToString(),
                                Convert.ToInt32(employees.Rows[i]["enable"]),
                                employees.Rows[i]["deviceName"].ToString(),
                                publicFunctionJoinDate,
                                employees.Rows[i]["professionalSituation"].ToString(), // Tipo de Vinculo
                                employees.Rows[i]["numberProfessionalSituation"].ToString(),
                                card,
                                employees.Rows[i]["workCity"].ToString(),
                                qrCode,
                                employees.Rows[i]["username"].ToString(),
                                employees.Rows[i]["password"].ToString(),
                                employees.Rows[i]["companyName"].ToString(),
                                employees.Rows[i]["insuranceType"].ToString(),
                                employees.Rows[i]["insuranceCompany"].ToString(),
                                employees.Rows[i]["insurancePolicy"].ToString(),
                                insuranceStartDate,
                                insuranceEndDate,
                                employees.Rows[i]["aptitudeExam"].ToString(),
                                exameDate,
                                expirationDate,
                                exitDate
                            );
                    }

                    // DownloadExcelFile receives the finished table and the localised file name.
                    // It is reached only when at least one employee was found.
                    DownloadExcelFile(Resources.Localization.Resx.ExcelFile, dt);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Carregar o ficheiro TOConline para o servidor
        /// </summary>
        /// <param name="sender">Utilizado nas funcionalidades da página</param>
        /// <param name="e">Utilizado nas funcionalidades da página</param>
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName drops any directory part of the name sent by the client, so the
            // file is saved directly in tempPath. Two uploads with the same file name map to the
            // same path. The full path is stored for ASPxButtonConsult_Click.
            IntegrationTOConlineImportFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(IntegrationTOConlineImportFileName);
        }

        /// <summary>
        /// Botão que trata os dados do ficheiro TOConline
        /// </summary>
        /// <param name="sender">Utilizado nas funcionalidades da página</param>
        /// <param name="e">Utilizado nas funcionalidades da página</param>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // The file is read only on this click, not on upload, so the user must upload and then
            // press Consult before importing.
            try
            {
                // Ativar botão importar
                ButtonImport.Enabled = true;

                // The import button is enabled before the file is read, so it stays enabled even
                // when reading fails; ButtonImport_Click checks for a usable table itself. Only
                // paths containing .xls are read, which covers both .xls and .xlsx, and any other
                // file is ignored without a message. With no upload the path is null, and the
                // exception from Contains is caught and logged.
                AppLog.Log.Debug("Process file: " + IntegrationTOConlineImportFileName);

                // Processar ficheiro
                if (IntegrationTOConlineImportFileName.Contains(".xls"))
                {
                    // Criar gridview com dados
                    using (var stream = File.Open(IntegrationTOConlineImportFileName, FileMode.Open, FileAccess.ReadWrite))
                    {
                        // ExcelReaderFactory.CreateReader detects the workbook format from the
                        // stream. AsDataSet without configuration returns one table per sheet,
                        // with columns named Column0, Column1 and so on, and only the first sheet
                        // is used.
                        using (var reader = ExcelReaderFactory.CreateReader(stream))
                        {
                            var result = reader.AsDataSet();

                            if (result.Tables.Count > 0)
                            {
                                dtTOConline = result.Tables[0];
                                // Grid columns are rebuilt for each file, so a workbook with a
                                // different number of columns replaces the previous layout.
                                ASPxGridView1.Columns.Clear();

                                // Adicionar coluna para seleção
                                GridViewCommandColumn clmCom = new GridViewCommandColumn();
                                clmCom.Caption = Resources.Localization.Resx.Select;
                                clmCom.Visible = true;
                                clmCom.ShowSelectCheckbox = true;
                                clmCom.ShowClearFilterButton = true;
                                // In AllPages mode, select-all selects rows on every page, not
                                // only the current one. ButtonImport_Click then finds them by
                                // scanning every visible row index.
                                clmCom.SelectAllCheckboxMode = GridViewSelectAllCheckBoxMode.AllPages;
                                ASPxGridView1.Columns.Add(clmCom);

                                // Colunas sem cabeçalho
                                for (int i = 0; i < dtTOConline.Columns.Count; i++)
                                {
                                    // Each data column is bound by FieldName to the default
                                    // ExcelDataReader column name, with captions such as Coluna 0.
                                    // No headings are taken from the sheet.
                                    GridViewDataColumn clm = new GridViewDataColumn();
                                    clm.Caption = "Coluna " + i.ToString();
                                    clm.FieldName = "Column" + i.ToString();
                                    clm.Visible = true;
                                    ASPxGridView1.Columns.Add(clm);
                                }

                                // Adicionar coluna ID para campo chave
                                dtTOConline.Columns.Add("id", typeof(string));
                                // Every row gets a random 100-character string in the id column,
                                // which becomes the grid key. The key must be unique per row, or
                                // selections would be matched to the wrong rows. The id column
                                // comes after the sheet columns, which is why the import subtracts
                                // one from Columns.Count.
                                foreach (DataRow row in dtTOConline.Rows)
                                {
                                    row["id"] = StringHelper.RandomString(100);
                                    Thread.Sleep(1); // HACK: para garantir valores diferentes
                                }


                                // The key column is added to the grid but hidden, so KeyFieldName
                                // can use it without showing it.
                                GridViewDataColumn clmPerc = new GridViewDataColumn();
                                clmPerc.Caption = "id";
                                clmPerc.FieldName = "id";
                                clmPerc.Visible = false;
                                ASPxGridView1.Columns.Add(clmPerc);

                                ASPxGridView1.Visible = true;
                                ASPxGridView1.KeyFieldName = "id";
                                ASPxGridView1.DataSource = dtTOConline;
                                ASPxGridView1.DataBind();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors, such as a missing or locked file or an unsupported format, are only
                // logged, and no message is shown to the user.
                AppLog.Log.Error("Error open: " + ex.Message, ex);
            }
        }
    }
}
