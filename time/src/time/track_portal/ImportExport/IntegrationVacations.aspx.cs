/*
 * Imports employee records from an uploaded Excel workbook and exports employee data in the same
 * column layout. The upload handler saves the file to a temporary path kept in session. The
 * Consult button reads the first sheet into dtExcel, gives each row a random id and shows it in a
 * grid with selection checkboxes. Page_Load rebinds that table on every postback so the Import
 * button can read which rows are selected. Import checks licence limits, then inserts or updates
 * employees by the number in the first cell, along with cards, QR codes, logins and vacation
 * totals. Import reads cells by position, so both exports must keep the same column order.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Data;
using DevExpress.Web;
using ExcelDataReader;
using time.track.framework;
using track.resources;
using track.application.Logic;
using track.application.Models;
using track.infrastructure.logging;
using track.infrastructure.export.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    /// <summary>
    /// Page for the Excel integration screen. It uses dtExcel, tempPath, TimeTrackLogic,
    /// ShowAlertBox, DownloadExcelFile and the other helpers that come from BasePageExtended. The
    /// workflow takes three requests: upload the file, consult it into the grid, then import the
    /// selected rows. Between requests, state is kept only in IntegrationExcelFileName and dtExcel.
    /// </summary>
    public class IntegrationExcel : BasePageExtended
    {
        /// <summary>
        /// Controls declared in the page markup. ASP.NET assigns these fields by matching control
        /// IDs, so renaming a field without renaming the markup ID leaves it null.
        /// </summary>
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonConsult;
        protected ASPxButton ASPxButtonExportTemplate;
        protected ASPxButton ASPxButtonExportCurrentExcel;
        protected ASPxButton ButtonImport;
        protected ASPxUploadControl UploadControl;
        protected ASPxCheckBox ASPxCheckBoxAddEmployee;
        protected ASPxCheckBox ASPxCheckBoxUpdateEmployees;
        protected ASPxGridView ASPxGridView1;

        /// <summary>
        /// Full server path of the last uploaded workbook. It is kept in session because the upload
        /// and the Consult click arrive as separate requests. It is null until a file has been
        /// uploaded, and in that case Consult fails on its first string test and only logs.
        /// </summary>
        public string IntegrationExcelFileName
        {
            get { return GetSessionValue<string>("IntegrationExcelFileName"); }
            set { SetSessionValue("IntegrationExcelFileName", value); }
        }

        /// <summary>
        /// Access is checked before anything else on every request, postbacks and callbacks
        /// included. The grid is rebound on postbacks so that selection and key lookups work in the
        /// button handlers that run afterwards.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page opens on cloud installations, or when the licence enables the exportation
            // module. The null-conditional operators turn a missing TimeTrackLogic or licence into
            // false, which denies access rather than throwing.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return;
            loadLanguageResources();

            // The view audit and UpdateTempPath run only on the first GET. Postbacks from the
            // upload, consult and import controls do not repeat them.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Microsoft Excel", "");
                UpdateTempPath();
            }
            else
            {
                // On postbacks the grid has no data source unless one is set again.
                // GetSelectedFieldValues in ButtonImport_Click and the DataTable.Select lookup
                // both depend on the grid being bound to the same dtExcel, with "id" as its key.
                // On the very first consult, dtExcel is still null, so this binding is skipped and
                // ASPxButtonConsult_Click binds the grid itself.
                if (dtExcel != null)
                {
                    ASPxGridView1.KeyFieldName = "id";
                    ASPxGridView1.DataSource = dtExcel;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Runs on every request after the access check, so texts follow the current UI culture
        /// even on postbacks.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Excel");
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcel");
            PageHeaderLabel.Text = "Excel";
            ButtonImport.Text = Resources.Localization.Resx.Import;
        }

        /// <summary>
        /// Imports the rows the user ticked in the grid. Step one maps the selected ids back to
        /// dtExcel rows. Step two enforces the employee licence limits, but only when adding is
        /// allowed. Step three runs each row through parsing, then either an update of the employee
        /// found by number or an insert, plus card, QR, login and vacation changes. After the loop
        /// it refreshes cached data, writes a system audit and shows success. Any exception that
        /// escapes, including an index past the last column, stops processing at that row; earlier
        /// rows stay written.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // dtExcel always holds the sheet's first row as data, because the sheet is read
            // without a header row. A table with one row therefore holds only the header, and
            // there is nothing to import.
            if (dtExcel == null || dtExcel.Rows.Count <= 1)
            {
                ShowAlertBox(Resources.Localization.Resx.NoUsersToImportPlease, "Error", "");
                return;
            }

            try
            {
                // Grid keys are the random "id" values given in ASPxButtonConsult_Click, so they
                // only match rows of the table loaded by the latest consult. Null or blank keys,
                // and keys with no matching row, are skipped without error.
                System.Collections.Generic.List<DataRow> selectedRows = new System.Collections.Generic.List<DataRow>();
                foreach (object selectedKey in ASPxGridView1.GetSelectedFieldValues(new string[] { "id" }))
                {
                    if (selectedKey != null)
                    {
                        string keyValue = selectedKey.ToString();
                        if (!string.IsNullOrWhiteSpace(keyValue))
                        {
                            // Single quotes are doubled so the key stays inside the string literal
                            // of the DataTable filter expression. The keys are 32-character hex
                            // Guids, so in practice no quote appears. Only the first match is
                            // taken.
                            DataRow[] foundRows = dtExcel.Select("id = '" + keyValue.Replace("'", "''") + "'");
                            if (foundRows.Length > 0)
                            {
                                selectedRows.Add(foundRows[0]);
                            }
                        }
                    }
                }

                // activeEmployeesCount counts logins that already exist, and rises by one for each
                // login created in this run. maxLoginsReached makes the "maximum logins" alert
                // appear at most once, however many later rows are blocked.
                int activeEmployeesCount = 0;
                bool maxLoginsReached = false;

                if (TimeTrackLogic.IsCloud())
                {
                    // Only cloud installations count active users. On other installations the
                    // count stays 0, which does not matter, because the login cap checks below
                    // also require IsCloud.
                    activeEmployeesCount = TimeTrackLogic.Logic.CrudService.GetByColumn<UserDto>(true, "Active").Count();
                }

                // Licence limits are checked only when "add employees" is ticked. A run that only
                // updates can never create employees, so it skips these checks.
                if (ASPxCheckBoxAddEmployee.Checked)
                {
                    int toAdd = 0;
                    if (selectedRows.Count > 0)
                    {
                        DataTable dtEmployees = TimeTrackLogic.DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false);
                        AppLog.Log.Debug("Check employees limit");
                        foreach (DataRow row in selectedRows)
                        {
                            // A row counts as a new employee under the same test the insert path
                            // uses: a whole-number first cell, a non-empty name cell, and no
                            // existing employee with that number. The header row fails the number
                            // parse and is never counted. Two selected rows with the same new
                            // number are both counted, although the second is later handled as an
                            // update of the first.
                            int number = -1;
                            //check if number is valid
                            if (int.TryParse(row[0].ToString(), out number))
                            {
                                if (row[1].ToString() != "" && dtEmployees.Select(string.Format("number = '{0}'", number)).Length == 0)
                                {
                                    toAdd++;
                                }
                            }
                        }
                    }


                    // The strict greater-than lets the import fill the licence exactly. For
                    // example, with 95 employees, a limit of 100 and 6 new rows, 101 > 100 and the
                    // import stops before any row is written. With 5 new rows it goes on.
                    if (TimeTrackLogic.DbMethods.getEmployeesCount() + toAdd > TimeTrackLogic.fLicence.UsersLimit)
                    {
                        ShowAlertBox(string.Format(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName,
                        TimeTrackLogic.fLicence.UsersLimit), "Warning", "IntegrationExcel.aspx");
                        return;
                    }

                    // The cloud check is a second, separate limit with greater-or-equal. For
                    // example, with 98 users, 2 new rows and a limit of 100, 100 >= 100, so the
                    // import stops. Reaching the cloud limit exactly is therefore not allowed.
                    if (TimeTrackLogic.IsCloud())
                    {
                        int usersCounter = TimeTrackLogic.DbMethods.GetNumberOfUsersCloud();
                        if ((usersCounter + toAdd) >= TimeTrackLogic.fLicence.UsersLimitCloud)
                        {
                            AppLog.Log.Debug($"Current users in all database: {usersCounter}. Licence limit: {TimeTrackLogic.fLicence.UsersLimitCloud}");
                            ShowAlertBox(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, "Error", "IntegrationExcel.aspx");
                            return;
                        }
                    }
                }

                // Rows are handled one at a time, and each is committed before the next. Rows
                // whose first cell is not an integer, or whose name cell is empty, are skipped
                // silently.
                if (selectedRows.Count > 0)
                {
                    AppLog.Log.Debug("Proccess excel file");
                    //Process file
                    foreach (DataRow row in selectedRows)
                    {
                        int number = -1;

                        //check if number is valid
                        if (int.TryParse(row[0].ToString(), out number))
                        {
                            if (row[1].ToString() != "")
                            {
                                // now is read once per row on purpose. The update path compares
                                // dateBirth, entry and expirationDate against values derived from
                                // this same instant to tell "cell left empty" from "value given".
                                // A second DateTime.Now call would never match.
                                DateTime now = DateTime.Now;

                                AppLog.Log.Debug("Process number: " + number + "");
                                string name = row[1].ToString();
                                // Each default below doubles as a "not provided" marker. On
                                // update, a value still equal to its default is replaced by the
                                // stored one. The default ids (idDepartment, idCity,
                                // idNationality) and the fixed dates are compared the same way.
                                DateTime dateBirth = now.AddYears(-1);
                                DateTime entry = now;
                                // 2100-12-31 stands for "no exit date".
                                // ASPxButtonExportCurrentExcel_Click writes this exact date as an
                                // empty cell, so exported files import back without changing it.
                                DateTime exitDate = new DateTime(2100, 12, 31);
                                int gender = -1;
                                int maritalStatus = -1;
                                string department = AppIdentifiers.idDepartment.ToString();
                                string identityCard = "";
                                DateTime expirationDate = now.AddYears(5);
                                string fiscalNumber = "";
                                string socialSecurity = "";
                                string passport = "";
                                string rhNumber = "";
                                string nib = "";
                                string address = "";
                                string postalCode = "";
                                string city = AppIdentifiers.idCity.ToString();
                                string nationality = AppIdentifiers.idNationality.ToString();
                                string phone = "";
                                string mobilePhone = "";
                                string email = "";
                                string companyPhone = "";
                                string companyMobilePhone = "";
                                string companyEmail = "";
                                bool enable = true;
                                // The device name defaults to the employee name. On update, a
                                // device name equal to the name is treated as not given, and the
                                // stored device name is kept.
                                string deviceName = name;
                                // 1900-01-01 marks an empty public-service entry date. The export
                                // blanks any year up to 1900, so the round trip keeps the marker.
                                DateTime datePublicServiceEntry = new DateTime(1900, 1, 1);
                                string professionalSituation = "";
                                string numberProfessionalSituation = "";
                                string workCity = AppIdentifiers.idCity.ToString();
                                string QRCode = "";
                                DateTime insuranceStartDate = new DateTime(1900, 1, 1);
                                DateTime insuranceEndDate = new DateTime(1900, 1, 1);
                                string usernameAD="";

                                //Dates
                                if (row[2].ToString() != "")
                                {
                                    // Convert.ToDateTime accepts a DateTime cell value as is, and
                                    // parses text with the current culture. Any failure is
                                    // swallowed, so a bad date leaves the default marker in place.
                                    // On update, that means the stored date is kept.
                                    try
                                    {
                                        //Excel already sends in english format
                                        dateBirth = Convert.ToDateTime(row[2]);
                                    }
                                    catch { }
                                }
                                if (row[3].ToString() != "")
                                {
                                    try
                                    {
                                        //Excel already sends in english format
                                        entry = Convert.ToDateTime(row[3]);
                                    }
                                    catch { }
                                }

                                if (row[4].ToString() != "")
                                {
                                    // The gender cell takes a number or one of the listed
                                    // Portuguese words and abbreviations, compared in lower case.
                                    // Any other text leaves -1, which becomes the stored gender on
                                    // update and 0 on insert.
                                    int convertGender = -1;
                                    //try to convert to int - M or F or masc. or fem. or 0 or 1
                                    if (int.TryParse(row[4].ToString(), out convertGender))
                                    {
                                        gender = convertGender;
                                        // Numbers above 1 collapse to 0. For example, "2" gives 0
                                        // and "1" stays 1.
                                        if (gender > 1) gender = 0;
                                    }
                                    else
                                    {
                                        if (row[4].ToString().ToLower().Equals("masculino") || row[4].ToString().ToLower().Equals("m.") || row[4].ToString().ToLower().Equals("masc.") || row[4].ToString().ToLower().Equals("m") || row[4].ToString().ToLower().Equals("masc"))
                                            gender = 0;
                                        else if (row[4].ToString().ToLower().Equals("feminino") || row[4].ToString().ToLower().Equals("f.") || row[4].ToString().ToLower().Equals("fem.") || row[4].ToString().ToLower().Equals("f") || row[4].ToString().ToLower().Equals("fem"))
                                            gender = 1;
                                    }

                                }
                                if (row[5].ToString() != "")
                                {
                                    // The marital status cell takes a number or a listed
                                    // Portuguese word. Words map to 0 through 5 in the order of
                                    // the checks below, and unknown words leave -1.
                                    int convertStatus = -1;
                                    //try to convert to int - Solteiro .. 0,1,2 ..
                                    if (int.TryParse(row[5].ToString(), out convertStatus))
                                    {
                                        maritalStatus = convertStatus;
                                        // Numbers above 5 collapse to 0. For example, "7" gives 0
                                        // and "3" stays 3.
                                        if (maritalStatus > 5) maritalStatus = 0;
                                    }
                                    else
                                    {
                                        if (row[5].ToString().ToLower().Equals("solteiro") || row[5].ToString().ToLower().Equals("solteira") || row[5].ToString().ToLower().Equals("solt.") || row[5].ToString().ToLower().Equals("solt"))
                                            maritalStatus = 0;
                                        else if (row[5].ToString().ToLower().Equals("casado") || row[5].ToString().ToLower().Equals("casada") || row[5].ToString().ToLower().Equals("cas.") || row[5].ToString().ToLower().Equals("cas"))
                                            maritalStatus = 1;
                                        else if (row[5].ToString().ToLower().Equals("divorciado") || row[5].ToString().ToLower().Equals("divorciada") || row[5].ToString().ToLower().Equals("div.") || row[5].ToString().ToLower().Equals("div"))
                                            maritalStatus = 2;
                                        else if (row[5].ToString().ToLower().Equals("viuvo") || row[5].ToString().ToLower().Equals("viúvo"))
                                            maritalStatus = 3;
                                        else if (row[5].ToString().ToLower().Equals("união de facto") || row[5].ToString().ToLower().Equals("uniao de facto") || row[5].ToString().ToLower().Equals("união facto") || row[5].ToString().ToLower().Equals("uniao facto"))
                                            maritalStatus = 4;
                                        else if (row[5].ToString().ToLower().Equals("separado") || row[5].ToString().ToLower().Equals("separada"))
                                            maritalStatus = 5;
                                    }

                                }
                                // The department cell may hold a Guid, which is used as is without
                                // checking that it exists, or a department name.
                                if (row[6].ToString() != "")
                                {
                                    //in the case of department it is possible to use name instead of Guid
                                    Guid tempGuid;
                                    if (Guid.TryParse(row[6].ToString(), out tempGuid))
                                    {
                                        department = tempGuid.ToString();
                                    }
                                    else
                                    {
                                        // The name is trimmed before lookup and the first match
                                        // wins. An unknown name leaves the default idDepartment.
                                        // The update path does not compare department with its
                                        // default, so an empty or unknown department cell
                                        // overwrites the stored department with that default id.
                                        var item = TimeTrackLogic.Logic.CrudService.GetByColumn<DepartmentDto>(row[6].ToString().Trim(), "Name").FirstOrDefault();
                                        if (item != null)
                                        {
                                            department = item.IdDepartment.ToString();
                                        }
                                    }
                                }
                                // An empty cell, or the value "-1", means "keep the stored value"
                                // on update. The fiscal number at index 9 follows the same rule.
                                identityCard = row[7].ToString();
                                if (row[8].ToString() != "")
                                {
                                    try
                                    {
                                        //Excel already sends in english format
                                        expirationDate = Convert.ToDateTime(row[8]);
                                    }
                                    catch { }
                                }
                                // These cells are copied as they stand. On update, each empty one
                                // is replaced by the stored value, so an import cannot clear these
                                // fields.
                                fiscalNumber = row[9].ToString();
                                socialSecurity = row[10].ToString();
                                passport = row[11].ToString();
                                rhNumber = row[12].ToString();
                                nib = row[13].ToString();
                                address = row[14].ToString();
                                postalCode = row[15].ToString();
                                // A city name is looked up without trimming, unlike the department
                                // name, so surrounding spaces make the lookup miss and the default
                                // idCity is kept.
                                if (row[16].ToString() != "")
                                {
                                    //Cities can be id or name
                                    Guid tempGuid;
                                    if (Guid.TryParse(row[16].ToString(), out tempGuid))
                                    {
                                        city = tempGuid.ToString();
                                    }
                                    else
                                    {
                                        var item = TimeTrackLogic.Logic.CrudService.GetByColumn<CityDto>(row[16].ToString(), "Name").FirstOrDefault();
                                        if (item != null)
                                        {
                                            city = item.IdCity.ToString();
                                        }
                                    }
                                }
                                // Nationality works like city: a Guid is taken directly, and a
                                // name is looked up untrimmed, with the first match winning.
                                if (row[17].ToString() != "")
                                {
                                    //Nationality can be id of name
                                    Guid tempGuid;
                                    if (Guid.TryParse(row[17].ToString(), out tempGuid))
                                    {
                                        nationality = tempGuid.ToString();
                                    }
                                    else
                                    {
                                        var item = TimeTrackLogic.Logic.CrudService.GetByColumn<NationalityDto>(row[17].ToString(), "Name").FirstOrDefault();
                                        if (item != null)
                                        {
                                            nationality = item.IdNationality.ToString();
                                        }
                                    }
                                }
                                phone = row[18].ToString();
                                mobilePhone = row[19].ToString();
                                email = row[20].ToString();
                                companyPhone = row[21].ToString();
                                companyMobilePhone = row[22].ToString();
                                companyEmail = row[23].ToString();
                                // The active flag accepts Portuguese and Spanish forms of active
                                // and inactive, "1" or "0", or any text bool.TryParse accepts,
                                // such as "True". Any other value leaves the default true.
                                if (row[24].ToString() != "")
                                {
                                    if (row[24].ToString().ToLower() == "ativo" || row[24].ToString().ToLower() == "activo" || row[24].ToString().ToLower() == "ativa" || row[24].ToString().ToLower() == "activa")
                                    {
                                        enable = true;
                                    }
                                    else if (row[24].ToString().ToLower() == "inativo" || row[24].ToString().ToLower() == "inactivo" || row[24].ToString().ToLower() == "inativa" || row[24].ToString().ToLower() == "inactiva")
                                    {
                                        enable = false;
                                    }
                                    else if (row[24].ToString().ToLower() == "1")
                                    {
                                        enable = true;
                                    }
                                    else if (row[24].ToString().ToLower() == "0")
                                    {
                                        enable = false;
                                    }
                                    else
                                    {
                                        bool tempEnable;
                                        if (bool.TryParse(row[24].ToString(), out tempEnable))
                                        {
                                            enable = tempEnable;
                                        }
                                    }
                                }
                                // A non-empty device name cell overrides the default of the
                                // employee name. On insert, names over 20 characters are shortened
                                // further below.
                                if (row[25].ToString() != "")
                                {
                                    deviceName = row[25].ToString();
                                }
                                if (row[26].ToString() != "")
                                {
                                    try
                                    {
                                        //Excel already sends in english format
                                        datePublicServiceEntry = Convert.ToDateTime(row[26]);
                                    }
                                    catch { }
                                }

                                if (row[27].ToString() != "")
                                {
                                    professionalSituation = row[27].ToString();
                                }
                                if (row[28].ToString() != "")
                                {
                                    numberProfessionalSituation = row[28].ToString();
                                }
                                // Cells from index 29 onwards are optional. Columns.Count - 1
                                // leaves out the "id" column added by the consult, so it is the
                                // sheet's own column count. For example, a sheet with 30 columns
                                // gives 31 - 1 = 30 > 29, so index 29 is read, and a 29-column
                                // sheet skips it. Indexes 0 to 28 have no such guard and must
                                // exist.
                                string QRCode_card = "";
                                if (dtExcel.Columns.Count - 1 > 29 && row[29].ToString() != "")
                                {
                                    QRCode_card = row[29].ToString();
                                }
                                if (dtExcel.Columns.Count - 1 > 30 && row[30].ToString() != "")
                                {
                                    //Cities can be id or name
                                    Guid tempGuid;
                                    if (Guid.TryParse(row[30].ToString(), out tempGuid))
                                    {
                                        workCity = tempGuid.ToString();
                                    }
                                    else
                                    {
                                        var item = TimeTrackLogic.Logic.CrudService.GetByColumn<CityDto>(row[30].ToString(), "Name").FirstOrDefault();
                                        if (item != null)
                                        {
                                            workCity = item.IdCity.ToString();
                                        }
                                    }
                                }
                                // Empty cells come back from ExcelDataReader as DBNull, whose
                                // ToString is empty. The != "" test is what skips them.
                                if (dtExcel.Columns.Count - 1 > 31 && row[31] != null && row[31].ToString() != "")
                                {
                                    //QRCode
                                    QRCode = row[31].ToString();
                                }

                                // Username and password are used together later. A login is
                                // created only when both are present.
                                string username = "";
                                if (dtExcel.Columns.Count - 1 > 32 && row[32] != null && row[32].ToString() != "")
                                {
                                    username = row[32].ToString();
                                }

                                string password = "";
                                if (dtExcel.Columns.Count - 1 > 33 && row[33] != null && row[33].ToString() != "")
                                {
                                    password = row[33].ToString();
                                }

                                // Index 34, the company name column of the template, is not read.
                                // On update the stored companyNumber is kept, and on insert an
                                // empty value is passed.
                                string insuranceType = "";
                                if (dtExcel.Columns.Count - 1 > 35 && row[35] != null && row[35].ToString() != "")
                                {
                                    insuranceType = row[35].ToString();
                                }

                                string insuranceCompany = "";
                                if (dtExcel.Columns.Count - 1 > 36 && row[36] != null && row[36].ToString() != "")
                                {
                                    insuranceCompany = row[36].ToString();
                                }

                                string insurancePolicy = "";
                                if (dtExcel.Columns.Count - 1 > 37 && row[37] != null && row[37].ToString() != "")
                                {
                                    insurancePolicy = row[37].ToString();
                                }

                                if (dtExcel.Columns.Count - 1 > 38 && row[38] != null && row[38].ToString() != "")
                                {
                                    try
                                    {
                                        //Excel already sends in english format
                                        insuranceStartDate = Convert.ToDateTime(row[38]);
                                    }
                                    catch { }
                                }
                                if (dtExcel.Columns.Count - 1 > 39 && row[39] != null && row[39].ToString() != "")
                                {
                                    try
                                    {
                                        //Excel already sends in english format
                                        insuranceEndDate = Convert.ToDateTime(row[39]);
                                    }
                                    catch { }
                                }
                                // Indexes 40 to 42, the aptitude exam columns of the template, are
                                // not read. Index 43 is the exit date.
                                if (dtExcel.Columns.Count - 1 > 43 && row[43] != null && row[43].ToString() != "")
                                {
                                    try
                                    {
                                        //Excel already sends in english format
                                        exitDate = Convert.ToDateTime(row[43]);
                                    }
                                    catch { }
                                }
                                // -1 means "not provided". Only values of 0 or more are written to
                                // the vacation summary, and the previous-year value is written
                                // only together with a current-year value.
                                double daysOfVacations = -1;
                                double oldDaysOfVacations = -1;

                                if (dtExcel.Columns.Count - 1 > 44 && row[44].ToString() != "")
                                {
                                    try
                                    {
                                        daysOfVacations = Conversions.GetDouble(row[44], 0d);
                                    }
                                    catch { }
                                }
                                if (dtExcel.Columns.Count - 1 > 45 && row[45].ToString() != "")
                                {
                                    try
                                    {
                                        oldDaysOfVacations = Conversions.GetDouble(row[45], 0d);
                                    }
                                    catch { }
                                }
                                // The Active Directory login is read from index 46, the last
                                // template column.
                                if (dtExcel.Columns.Count - 1 > 46 && row[46] != null && row[46].ToString() != "")
                                {
                                    usernameAD = row[46].ToString();
                                }

                                // The number in the first cell is the only key for matching. Any
                                // existing employee with that number is updated, and otherwise a
                                // new one may be inserted.
                                DataTable dtEmp = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(number, true, true);

                                if (dtEmp != null && dtEmp.Rows.Count > 0)
                                {                                    
                                    // An existing employee is updated only when "update employees"
                                    // is ticked. Even then, an inactive employee whose row also
                                    // says inactive is left alone. A row saying active reactivates
                                    // an inactive employee.
                                    if (!ASPxCheckBoxUpdateEmployees.Checked)
                                    {
                                        //ignore
                                        AppLog.Log.Debug("Number exists, ignore update");
                                    }
                                    else if (!Convert.ToBoolean(dtEmp.Rows[0]["enable"]) && !enable)
                                    {
                                        AppLog.Log.Debug("Employee is not enable, ignore update");
                                    }
                                    else
                                    {
                                        // Kept as a string for the vacation summary lookup at the
                                        // end of the update.
                                        string idEmployees = dtEmp.Rows[0]["idEmployees"].ToString();
                                        //update
                                        AppLog.Log.Debug("Number exists, Update employee");
                                        // Despite the names, deficiency is filled from the stored
                                        // dependenceNumber column and userType from the stored
                                        // deficiency column. Both fall back to 0 when the value is
                                        // empty or not an integer.
                                        int deficiency = 0;
                                        try
                                        {
                                            if (dtEmp.Rows[0]["dependenceNumber"] != null && dtEmp.Rows[0]["dependenceNumber"].ToString() != "")
                                            {
                                                deficiency = Convert.ToInt32(dtEmp.Rows[0]["dependenceNumber"]);
                                            }
                                        }
                                        catch { }

                                        //to update dateBirth and entry, if they are empty keep the existing values
                                        if (dateBirth == now.AddYears(-1))
                                        {
                                            // A dateBirth still equal to now minus one year means
                                            // the cell was empty or unparsable. The stored birth
                                            // date replaces it when one exists; otherwise the
                                            // marker date is written.
                                            if (dtEmp.Rows[0]["dateBirth"].ToString() != "")
                                            {
                                                dateBirth = Convert.ToDateTime(dtEmp.Rows[0]["dateBirth"]);
                                            }
                                        }
                                        if (entry == now)
                                        {
                                            // An entry still equal to now means no admission date
                                            // was given. The stored join date is kept when
                                            // present.
                                            if (dtEmp.Rows[0]["joinDate"].ToString() != "")
                                            {
                                                entry = Convert.ToDateTime(dtEmp.Rows[0]["joinDate"]);
                                            }
                                        }
                                        if (gender == -1)
                                        {
                                            // The gender cell gave nothing usable, so the stored
                                            // value is reused. Convert.ToInt32 throws if that
                                            // column is DBNull, and the outer catch then ends the
                                            // import.
                                            gender = Convert.ToInt32(dtEmp.Rows[0]["gender"]);
                                        }

                                        int userType = 0;
                                        try
                                        {
                                            if (dtEmp.Rows[0]["deficiency"] != null && dtEmp.Rows[0]["deficiency"].ToString() != "")
                                            {
                                                userType = Convert.ToInt32(dtEmp.Rows[0]["deficiency"]);
                                            }
                                        }
                                        catch { }


                                        if (identityCard == "-1" || identityCard == "")
                                        {
                                            identityCard = dtEmp.Rows[0]["identityTicket"].ToString();
                                        }

                                        // AddYears is deterministic, so this exact comparison
                                        // finds the untouched default expiration date.
                                        if (expirationDate == now.AddYears(5))
                                        {
                                            if (dtEmp.Rows[0]["identityTicketDate"].ToString() != "")
                                            {
                                                expirationDate = Convert.ToDateTime(dtEmp.Rows[0]["identityTicketDate"]);
                                            }
                                        }

                                        if (fiscalNumber == "-1" || fiscalNumber == "")
                                        {
                                            fiscalNumber = dtEmp.Rows[0]["fiscalNumber"].ToString();
                                        }

                                        if (socialSecurity == "")
                                        {
                                            socialSecurity = dtEmp.Rows[0]["socialSecurity"].ToString();
                                        }

                                        if (passport == "")
                                        {
                                            passport = dtEmp.Rows[0]["passportNumber"].ToString();
                                        }

                                        if (rhNumber == "")
                                        {
                                            rhNumber = dtEmp.Rows[0]["rhEmployeeNumber"].ToString();
                                        }

                                        if (nib == "")
                                        {
                                            nib = dtEmp.Rows[0]["nib"].ToString();
                                        }

                                        if (address == "")
                                        {
                                            address = dtEmp.Rows[0]["address"].ToString();
                                        }

                                        if (postalCode == "")
                                        {
                                            postalCode = dtEmp.Rows[0]["postalCode"].ToString();
                                        }

                                        // A city still equal to the default id means the cell was
                                        // empty or its name was not found. The stored city wins in
                                        // that case.
                                        if (city == AppIdentifiers.idCity.ToString())
                                        {
                                            city = dtEmp.Rows[0]["idCity"].ToString();
                                        }

                                        if (nationality == AppIdentifiers.idNationality.ToString())
                                        {
                                            nationality = dtEmp.Rows[0]["nationality"].ToString();
                                        }

                                        if (phone == "")
                                        {
                                            phone = dtEmp.Rows[0]["personalHousePhone"].ToString(); ;
                                        }

                                        if (mobilePhone == "")
                                        {
                                            mobilePhone = dtEmp.Rows[0]["personalMobilePhone"].ToString(); ;
                                        }

                                        if (email == "")
                                        {
                                            email = dtEmp.Rows[0]["personalEmail"].ToString(); ;
                                        }

                                        if (companyPhone == "")
                                        {
                                            companyPhone = dtEmp.Rows[0]["companyPhone"].ToString(); ;
                                        }

                                        if (companyMobilePhone == "")
                                        {
                                            companyMobilePhone = dtEmp.Rows[0]["companyMobilePhone"].ToString(); ;
                                        }

                                        if (companyEmail == "")
                                        {
                                            companyEmail = dtEmp.Rows[0]["companyEmail"].ToString(); ;
                                        }

                                        // This also catches a device name cell that repeats the
                                        // employee name: the stored device name is kept rather
                                        // than the name.
                                        if (deviceName == "" || deviceName == name)
                                        {
                                            deviceName = dtEmp.Rows[0]["deviceName"].ToString();
                                        }

                                        // nib2, nib3 and nib4 are carried over unchanged into
                                        // vatNumber, dependents and birthplace. The file cannot
                                        // change them.
                                        string vatNumber = dtEmp.Rows[0]["nib2"].ToString();
                                        string dependents = dtEmp.Rows[0]["nib3"].ToString();

                                        // If the stored marital status is missing or not numeric,
                                        // 0 is used.
                                        if (maritalStatus == -1)
                                        {
                                            try
                                            {
                                                maritalStatus = Convert.ToInt32(dtEmp.Rows[0]["maritalStatus"]);
                                            }
                                            catch { maritalStatus = 0; }
                                        }



                                        string birthplace = dtEmp.Rows[0]["nib4"].ToString();


                                        // The installation-wide setting is the fallback when the
                                        // stored flag is empty or not a boolean. The same pattern
                                        // applies to ignoreExtraHours below.
                                        bool ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                        try
                                        {
                                            if (dtEmp.Rows[0]["ignoreHolidays"] != null && dtEmp.Rows[0]["ignoreHolidays"].ToString() != "")
                                            {
                                                ignoreHolidays = Convert.ToBoolean(dtEmp.Rows[0]["ignoreHolidays"]);
                                            }
                                        }
                                        catch
                                        {
                                            ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                        }

                                        // The work city follows the same default-id rule as the
                                        // home city.
                                        if (workCity == AppIdentifiers.idCity.ToString())
                                        {
                                            workCity = dtEmp.Rows[0]["workCity"].ToString();
                                        }
                                        // Exact comparison with the 1900-01-01 marker means the
                                        // cell was empty or unparsable.
                                        if (datePublicServiceEntry == new DateTime(1900, 1, 1))
                                        {
                                            if (dtEmp.Rows[0]["publicFunctionJoinDate"].ToString() != "")
                                            {
                                                datePublicServiceEntry = Convert.ToDateTime(dtEmp.Rows[0]["publicFunctionJoinDate"]);
                                            }
                                        }
                                        if (professionalSituation == "")
                                        {
                                            professionalSituation = dtEmp.Rows[0]["professionalSituation"].ToString();
                                        }
                                        if (numberProfessionalSituation == "")
                                        {
                                            numberProfessionalSituation = dtEmp.Rows[0]["numberProfessionalSituation"].ToString();
                                        }


                                        bool ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                        try
                                        {
                                            if (dtEmp.Rows[0]["ignoreExtraHours"] != null && dtEmp.Rows[0]["ignoreExtraHours"].ToString() != "")
                                            {
                                                ignoreExtraHours = Convert.ToBoolean(dtEmp.Rows[0]["ignoreExtraHours"]);
                                            }
                                        }
                                        catch
                                        {
                                            ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                        }

                                        // The 2100-12-31 default marks "no exit date given", so
                                        // the stored exit date is kept when present.
                                        if (exitDate == new DateTime(2100, 12, 31))
                                        {
                                            if (dtEmp.Rows[0]["exitDate"].ToString() != "")
                                            {
                                                exitDate = Convert.ToDateTime(dtEmp.Rows[0]["exitDate"]);
                                            }
                                        }

                                        // These values are passed as fixed constants on every
                                        // update. They are not read from the stored row.
                                        bool useHiddenContract = false;
                                        int socialTypeID1 = 0;
                                        int socialTypeID2 = 0;
                                        int familyCharges = 0;
                                        bool allPublic = false;
                                        bool istisView = false;
                                        string istisApp = "";
                                        bool disablePolicyCheck = true;
                                        bool disablePendingRequestsCheck = true;
                                        // The stored companyNumber goes in as the company name
                                        // argument.
                                        string companyName = dtEmp.Rows[0]["companyNumber"].ToString();


                                        // Fields the file does not carry come from the stored row,
                                        // so their values are passed back unchanged. The
                                        // idEmployees argument targets the existing record. The
                                        // Convert calls on devicePrivilege, hoursPackage,
                                        // typeID1/2, removeLunchHour fields, a1 and the boolean
                                        // flags throw on DBNull, and the outer catch then stops
                                        // the import.
                                        TimeTrackLogic.DbMethods.AddOrUpdateEmployee(number, name, gender, userType, dateBirth, department, fiscalNumber, identityCard, expirationDate, dtEmp.Rows[0]["identityTicketCity"].ToString(), passport, dtEmp.Rows[0]["passportCountry"].ToString(), entry, nationality, address, postalCode, companyMobilePhone,
                                        city, dtEmp.Rows[0]["country"].ToString(), phone, mobilePhone, email, companyPhone, companyEmail, dtEmp.Rows[0]["password"].ToString(), dtEmp.Rows[0]["photo"].ToString(),
                                         dtEmp.Rows[0]["emergencyName1"].ToString(), dtEmp.Rows[0]["emergencyPhone1"].ToString(), dtEmp.Rows[0]["emergencyName2"].ToString(), dtEmp.Rows[0]["emergencyPhone2"].ToString(),
                                         dtEmp.Rows[0]["bloodType"].ToString(), enable, dtEmp.Rows[0]["notes"].ToString(), dtEmp.Rows[0]["idEmployees"].ToString(), useHiddenContract, dtEmp.Rows[0]["idProfile"].ToString(),
                                         socialSecurity, dtEmp.Rows[0]["idAcademicDegree"].ToString(), dtEmp.Rows[0]["workType"].ToString(), deviceName, Convert.ToInt32(dtEmp.Rows[0]["devicePrivilege"]), dtEmp.Rows[0]["minWeekHours"].ToString(),
                                         rhNumber, dtEmp.Rows[0]["activeDirName"].ToString(), Convert.ToInt32(dtEmp.Rows[0]["hoursPackage"]), maritalStatus, dtEmp.Rows[0]["vigilantNumber"].ToString(), nib, Convert.ToInt32(dtEmp.Rows[0]["typeID1"]),
                                          Convert.ToInt32(dtEmp.Rows[0]["typeID2"]), deficiency, dtEmp.Rows[0]["initials"].ToString(), Convert.ToInt32(dtEmp.Rows[0]["removeLunchHour"]), dtEmp.Rows[0]["price"].ToString(),
                                          Convert.ToInt32(dtEmp.Rows[0]["removeLunchHourWithoutMoviments"]), vatNumber, dependents, birthplace, workCity, ignoreHolidays,
                                           datePublicServiceEntry, professionalSituation, numberProfessionalSituation, ignoreExtraHours, false, socialTypeID1, socialTypeID2, familyCharges, allPublic, istisView,
                                           istisApp, disablePolicyCheck, disablePendingRequestsCheck, companyName, AppIdentifiers.idCostCenter.ToString(), dtEmp.Rows[0]["pharmaceuticalAssociationRegistrationNumber"].ToString(),
                                           dtEmp.Rows[0]["pharmaceuticalAssociationProfessionalCard"].ToString(), insuranceType, insuranceCompany, insurancePolicy, insuranceStartDate,
                                           insuranceEndDate, exitDate, Convert.ToDateTime(dtEmp.Rows[0]["a1"]),
                                           Convert.ToBoolean(dtEmp.Rows[0]["differentTypeExtraHours"]), Convert.ToBoolean(dtEmp.Rows[0]["dislocated"]), dtEmp.Rows[0]["measure"].ToString(),
                                           dtEmp.Rows[0]["measureDescription"].ToString(), dtEmp.Rows[0]["humanResourcesArea"].ToString(), dtEmp.Rows[0]["humanResourcesAreaDescription"].ToString(), dtEmp.Rows[0]["humanResourcesSubarea"].ToString(), dtEmp.Rows[0]["humanResourcesSubareaDescription"].ToString(), dtEmp.Rows[0]["employeeGroup"].ToString(),
                                           dtEmp.Rows[0]["employeeGroupDescription"].ToString(), dtEmp.Rows[0]["employeeSubgroup"].ToString(), dtEmp.Rows[0]["employeeSubgroupDescription"].ToString(), dtEmp.Rows[0]["processingArea"].ToString(), dtEmp.Rows[0]["processingAreaDescription"].ToString(), dtEmp.Rows[0]["position"].ToString(),
                                           dtEmp.Rows[0]["positionDescription"].ToString(), dtEmp.Rows[0]["profession"].ToString(), dtEmp.Rows[0]["professionDescription"].ToString(), Convert.ToBoolean(dtEmp.Rows[0]["isPensioner"]),
                                           Convert.ToBoolean(dtEmp.Rows[0]["isDeceased"]), true, "", true, true, "");

                                        // The card cell (index 29) updates the employee's first
                                        // card when one exists. Otherwise it creates a card and
                                        // links it. Errors are logged and the row carries on.
                                        if (QRCode_card != "")
                                        {
                                            //card
                                            try
                                            {
                                                //check if the employee already has a card
                                                DataTable dtCard = TimeTrackLogic.DbMethods.GetEmployeeRfidCards(dtEmp.Rows[0]["idEmployees"].ToString(), false);

                                                // Only the first card returned is changed. Any other
                                                // cards the employee has are left as they are.
                                                if (dtCard != null && dtCard.Rows.Count > 0)
                                                {
                                                    //Update
                                                    var item = TimeTrackLogic.Logic.CrudService.Get<RfidCardDto>(Guid.Parse(dtCard.Rows[0]["idRfidCards"].ToString()));
                                                    // result stays -1 only when the card id from the
                                                    // list does not load as an RfidCardDto, and that
                                                    // case is only logged.
                                                    int result = -1;

                                                    if (item != null)
                                                    {                                                        
                                                        item.Number = QRCode_card;
                                                        item.Active = true;
                                                        item.CustomID = Convert.ToInt32("0");
                                                        TimeTrackLogic.Logic.CrudService.Update(item);
                                                        result = 0;
                                                    }

                                                    if (result == -1)
                                                    {
                                                        AppLog.Log.Error("Error updating card to employee");
                                                    }
                                                }
                                                else
                                                {
                                                    // The link record uses card.IdRfidCards as it stands
                                                    // after the Add call.
                                                    RfidCardDto card = new RfidCardDto();
                                                    card.Number = QRCode_card;
                                                    card.Active = true;
                                                    card.CustomID = 0;                                                    

                                                    TimeTrackLogic.Logic.CrudService.Add(card);

                                                    EmployeeRfidCardDto empCard = new EmployeeRfidCardDto();
                                                    empCard.IdEmployees = Guid.Parse(dtEmp.Rows[0]["idEmployees"].ToString());
                                                    empCard.IdRfidCards = card.IdRfidCards;
                                                    TimeTrackLogic.Logic.CrudService.Add(empCard);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                AppLog.Log.Error("Error processing card number", ex);
                                            }
                                        }
                                        // A new QR code record is added on every import that has a
                                        // QR cell. Existing records for the employee are not
                                        // looked up or replaced here.
                                        if (QRCode != "")
                                        {
                                            //QR Code
                                            var qrGenerator = new QRCoder.QRCodeGenerator();
                                            // The QR payload is the cell text with
                                            // error-correction level Q. GetGraphic(8) draws 8
                                            // pixels per module before the bitmap is turned into
                                            // bytes.
                                            var qrCodeData = qrGenerator.CreateQrCode(QRCode, QRCoder.QRCodeGenerator.ECCLevel.Q, false, false, QRCoder.QRCodeGenerator.EciMode.Default, -1);
                                            QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);

                                            EmployeeQRCodeDto newQRCode = new EmployeeQRCodeDto()
                                            {
                                                IdEmployees = Guid.Parse(dtEmp.Rows[0]["idEmployees"].ToString()),
                                                ImageName = QRCode,
                                                ImageBytes = ImageHelper.Bitmap2Bytes(qrCode.GetGraphic(8)),
                                                GenerationDate = DateTime.Now
                                            };
                                            TimeTrackLogic.Logic.CrudService.Add(newQRCode);
                                        }

                                        // Both username and password are needed to create or
                                        // update a login through this branch. On cloud, once
                                        // activeEmployeesCount reaches NumberLoginsCloud, no more
                                        // logins are created, and a single warning is shown for
                                        // the whole run. For example, with a limit of 10 and 9
                                        // active, the first new login is created and every later
                                        // one is skipped.
                                        if (username != "" && password != "")
                                        {
                                            if (TimeTrackLogic.IsCloud() && activeEmployeesCount >= TimeTrackLogic.fLicence.NumberLoginsCloud)
                                            {
                                                if (!maxLoginsReached)
                                                {
                                                    AppLog.Log.Debug($"Current logins in all database: {activeEmployeesCount}. Licence limit: {TimeTrackLogic.fLicence.NumberLoginsCloud}");
                                                    ShowAlertBox("Já atingiu o número máximo de logins permitidos!", "Warning", "");
                                                    maxLoginsReached = true;
                                                }
                                            }
                                            else
                                            {
                                                // The existing login is found by the employee id.
                                                // Only the first match is used.
                                                UserDto uDto = TimeTrackLogic.Logic.CrudService.GetByColumn<UserDto>(Guid.Parse(dtEmp.Rows[0]["idEmployees"].ToString()), "IdEmployees").FirstOrDefault();

                                                // A new login gets the password through
                                                // Conversions.GetMd5Hash, must change it at next
                                                // login, and is given the employee role and the
                                                // idFunctionsTotal function.
                                                if (uDto == null)
                                                {
                                                    UserDto newUser = new UserDto()
                                                    {
                                                        Name = name,
                                                        Email = email,
                                                        Username = username,
                                                        Password = Conversions.GetMd5Hash(password),
                                                        Active = true,
                                                        Phone = phone,
                                                        IdEmployees = Guid.Parse(dtEmp.Rows[0]["idEmployees"].ToString()),
                                                        UsernameAD = usernameAD,
                                                        AutomaticApproval = false,
                                                        ChangePasswordNextLogin = true,
                                                        AdminApproval = 0,
                                                        Need2FA = false,
                                                        AllReasonsAvailable = true,
                                                        AllSectorsAvailable = true,
                                                        AllowCloseTasks = true,
                                                        AllScalesAvailable = true,
                                                        ShowAllTasks = true,
                                                        ShowAllSectorOnSectorsAddMovements = false,
                                                        NotAppearOnSectorsAddMovements = false,
                                                    };
                                                    // The role and function records are added after the
                                                    // user and use newUser.IdUsers as it stands after
                                                    // Add.
                                                    TimeTrackLogic.Logic.CrudService.Add(newUser);

                                                    UserRoleDto urDto = new UserRoleDto()
                                                    {
                                                        IdUsers = newUser.IdUsers,
                                                        IdRoles = AppIdentifiers.idRolesEmployee
                                                    };
                                                    TimeTrackLogic.Logic.CrudService.Add(urDto);

                                                    UserFunctionDto ufDto = new UserFunctionDto()
                                                    {
                                                        IdUsers = newUser.IdUsers,
                                                        IdFunctions = AppIdentifiers.idFunctionsTotal
                                                    };

                                                    TimeTrackLogic.Logic.CrudService.Add(ufDto);

                                                    // Each created login counts towards the cloud cap
                                                    // for the rest of the run.
                                                    activeEmployeesCount++;
                                                }
                                                else
                                                {
                                                    // An existing login keeps its password; the password
                                                    // cell is ignored here. A blank AD login cell keeps
                                                    // the stored AD login, and the username is always
                                                    // overwritten.
                                                    if (string.IsNullOrEmpty(usernameAD))
                                                    {
                                                        usernameAD = uDto.UsernameAD;
                                                    }
                                                    uDto.Username = username;
                                                    uDto.UsernameAD = usernameAD;
                                                    uDto.UpdatedAt = DateTime.Now;
                                                    TimeTrackLogic.Logic.CrudService.Update(uDto);
                                                }
                                            }
                                        }
                                        else if (username != "" && usernameAD != "")
                                        {
                                            // Without a password, username and AD login only
                                            // update an existing login. No login is created in
                                            // this case.
                                            UserDto uDto = TimeTrackLogic.Logic.CrudService.GetByColumn<UserDto>(Guid.Parse(dtEmp.Rows[0]["idEmployees"].ToString()), "IdEmployees").FirstOrDefault();
                                            if (uDto != null)
                                            {
                                                uDto.Username = username;
                                                uDto.UsernameAD = usernameAD;
                                                uDto.UpdatedAt = DateTime.Now;
                                                TimeTrackLogic.Logic.CrudService.Update(uDto);
                                            }
                                        }

                                        // The summary for the current calendar year is created by
                                        // CalcVacationsResume when missing, then read again. Total
                                        // is replaced with the file value, and Older is replaced
                                        // only when that cell was given too.
                                        if (daysOfVacations >= 0)
                                        {                                            
                                            var vrList = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployees)), CrudFilter.Equal("Year", DateTime.Now.Year) });
                                            // An empty result triggers one calculation. If the
                                            // second read is still empty, nothing is written.
                                            if (vrList.Count == 0)
                                            {
                                                TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmployees, DateTime.Now.Year);
                                                vrList = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployees)), CrudFilter.Equal("Year", DateTime.Now.Year) });
                                            }

                                            if (vrList.Count > 0)
                                            {                                                
                                                var vrItem = vrList[0];
                                                vrItem.Total = (float)daysOfVacations;
                                                if (oldDaysOfVacations >= 0)
                                                {
                                                    vrItem.Older = (float)oldDaysOfVacations;
                                                }
                                                TimeTrackLogic.Logic.CrudService.Update(vrItem);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A number with no existing employee is inserted only when
                                    // "add employees" is ticked. This matches the rows counted in
                                    // the licence check.
                                    if (!ASPxCheckBoxAddEmployee.Checked)
                                    {
                                        //ignore
                                        AppLog.Log.Debug("Number does no exists, ignore insert");
                                    }
                                    else
                                    {
                                        // Names over 20 characters keep only their first and last
                                        // word. For example, "Alpha Beta Gamma Delta Epsilon" (30
                                        // characters) becomes "Alpha Epsilon". A single long word
                                        // is left unchanged.
                                        if (!string.IsNullOrWhiteSpace(deviceName) && deviceName.Length > 20)
                                        {
                                            string[] parts = deviceName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                            if (parts.Length >= 2)
                                            {
                                                deviceName = parts[0] + " " + parts[parts.Length - 1];
                                            }
                                        }
                                        //insert
                                        AppLog.Log.Debug("Number does not exists, insert employee");                                                                               

                                        // Everything the file does not carry is filled with
                                        // defaults: the configured ids, empty strings, zeros and
                                        // the installation-wide ignore flags. Gender and marital
                                        // status fall back to 0 when the cells gave nothing. The
                                        // "-1" passed as the employee id argument is what this
                                        // call receives for a new record.
                                        string newEmpId = TimeTrackLogic.DbMethods.AddOrUpdateEmployee(number, name, gender == -1 ? 0 : gender, 0, dateBirth, department, fiscalNumber, identityCard, expirationDate, AppIdentifiers.idCity.ToString(), passport, AppIdentifiers.idCountry.ToString(),
                                        entry, nationality, address, postalCode, companyMobilePhone, city, AppIdentifiers.idCountry.ToString(), phone, mobilePhone, email, companyPhone, companyEmail, "", "", "", "", "", "", "", enable, "", "-1", true,
                                        AppIdentifiers.idProfile.ToString(), socialSecurity, AppIdentifiers.idAcademicDegree.ToString(), "", deviceName, 0, "", rhNumber, "", 0, maritalStatus == -1 ? 0 : maritalStatus, "", nib, 0, 0, 0, "", 0, "0", 0, "", "", "",
                                        workCity, TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, datePublicServiceEntry, professionalSituation, numberProfessionalSituation, TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours,
                                        false, 0, 0, 0, false, false, "", true, true, "", AppIdentifiers.idCostCenter.ToString(), "", "", insuranceType, insuranceCompany, insurancePolicy, insuranceStartDate,
                                        insuranceEndDate, exitDate, new DateTime(2100, 12, 31), false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");

                                        // Only a result outside these listed values is treated as
                                        // the new employee's id. It is parsed as a Guid below. Any
                                        // listed value skips the card, QR, login and vacation
                                        // steps for this row.
                                        if (newEmpId != "-1" && newEmpId != "0" && newEmpId != "" && newEmpId != "-2" && newEmpId != "-3" && newEmpId != "-4")
                                        {
                                            // A new employee has no cards yet, so a card is always
                                            // created and linked here. Failures are logged and the
                                            // row carries on.
                                            if (QRCode_card != "")
                                            {
                                                //card

                                                try
                                                {
                                                    RfidCardDto card = new RfidCardDto();
                                                    card.Number = QRCode_card;
                                                    card.Active = true;
                                                    card.CustomID = 0;

                                                    TimeTrackLogic.Logic.CrudService.Add(card);

                                                    EmployeeRfidCardDto empCard = new EmployeeRfidCardDto();
                                                    empCard.IdEmployees = Guid.Parse(newEmpId);
                                                    empCard.IdRfidCards = card.IdRfidCards;
                                                    TimeTrackLogic.Logic.CrudService.Add(empCard);
                                                }
                                                catch (Exception ex)
                                                {
                                                    AppLog.Log.Error("Error processing card number", ex);
                                                }
                                            }
                                            // For new employees the QR image is stored through
                                            // DbMethods.AddEmployeesQRCode, not through
                                            // CrudService as in the update path.
                                            if (QRCode != "")
                                            {
                                                //QR Code
                                                var qrGenerator = new QRCoder.QRCodeGenerator();
                                                var qrCodeData = qrGenerator.CreateQrCode(QRCode, QRCoder.QRCodeGenerator.ECCLevel.Q, false, false, QRCoder.QRCodeGenerator.EciMode.Default, -1);
                                                QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
                                                TimeTrackLogic.DbMethods.AddEmployeesQRCode(QRCode, ImageHelper.Bitmap2Bytes(qrCode.GetGraphic(8)), newEmpId);
                                            }

                                            // Login creation here follows the same cloud cap and
                                            // one-time warning as the update path. A new employee
                                            // has no login yet, so there is no lookup.
                                            if (username != "" && password != "")
                                            {
                                                if (TimeTrackLogic.IsCloud() && activeEmployeesCount >= TimeTrackLogic.fLicence.NumberLoginsCloud)
                                                {
                                                    if (!maxLoginsReached)
                                                    {
                                                        AppLog.Log.Debug($"Current logins in all database: {activeEmployeesCount}. Licence limit: {TimeTrackLogic.fLicence.NumberLoginsCloud}");
                                                        ShowAlertBox("Já atingiu o número máximo de logins permitidos!", "Warning", "");
                                                        maxLoginsReached = true;
                                                    }
                                                }
                                                else
                                                {
                                                    UserDto newUser = new UserDto()
                                                    {
                                                        Name = name,
                                                        Email = email,
                                                        Username = username,
                                                        Password = Conversions.GetMd5Hash(password),
                                                        Active = true,
                                                        Phone = phone,
                                                        IdEmployees = Guid.Parse(newEmpId),
                                                        UsernameAD = usernameAD,
                                                        AutomaticApproval = false,
                                                        ChangePasswordNextLogin = true,
                                                        AdminApproval = 0,
                                                        Need2FA = false,
                                                        AllReasonsAvailable = true,
                                                        AllSectorsAvailable = true,
                                                        AllowCloseTasks = true,
                                                        AllScalesAvailable = true,
                                                        ShowAllTasks = true,
                                                        ShowAllSectorOnSectorsAddMovements = false,
                                                        NotAppearOnSectorsAddMovements = false,
                                                    };
                                                    TimeTrackLogic.Logic.CrudService.Add(newUser);
                                                    UserRoleDto urDto = new UserRoleDto()
                                                    {
                                                        IdUsers = newUser.IdUsers,
                                                        IdRoles = AppIdentifiers.idRolesEmployee
                                                    };
                                                    TimeTrackLogic.Logic.CrudService.Add(urDto);

                                                    UserFunctionDto ufDto = new UserFunctionDto()
                                                    {
                                                        IdUsers = newUser.IdUsers,
                                                        IdFunctions = AppIdentifiers.idFunctionsTotal
                                                    };

                                                    TimeTrackLogic.Logic.CrudService.Add(ufDto);

                                                    activeEmployeesCount++;
                                                }                                                
                                            }
                                            //update vacations resume (to be refreshed before inserting days of vacations)
                                            TimeTrackLogic.Logic.Core.CalcVacationsResume(newEmpId, DateTime.Now.Year);

                                            // The summary computed just above is then overwritten
                                            // with the file's vacation days. Older changes only
                                            // when the previous-year cell was also given.
                                            if (daysOfVacations >= 0)
                                            {
                                                var vrList = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", Guid.Parse(newEmpId)), CrudFilter.Equal("Year", DateTime.Now.Year) });
                                                if (vrList.Count > 0)
                                                {
                                                    var vrItem = vrList[0];
                                                    vrItem.Total = (float)daysOfVacations;
                                                    if (oldDaysOfVacations >= 0)
                                                    {
                                                        vrItem.Older = (float)oldDaysOfVacations;
                                                    }
                                                    TimeTrackLogic.Logic.CrudService.Update(vrItem);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // These steps run once after all selected rows. They are reached only when
                        // at least one row was selected, so an empty selection ends with no
                        // message.
                        RefreshEmployeesDepartmentsData(true, false);
                        // The audit text is built in the four languages the audit record takes,
                        // each from the same resource key.
                        string mLog = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "PT"), "Microsoft Excel");
                        string mLog_EN = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "EN"), "Microsoft Excel");
                        string mLog_FR = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "FR"), "Microsoft Excel");
                        string mLog_ES = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "ES"), "Microsoft Excel");
                        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, mLog, mLog_EN, mLog_FR, mLog_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                        ShowAlertBox(Resources.Localization.Resx.ProcessImportCompleted, "Success", "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception escaping the row loop ends up here. Rows processed before it stay
                // written, and the user sees only a generic error.
                AppLog.Log.Error("Error import users from excel", ex);
                ShowAlertBox(Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure, "Error", "");
            }
        }

        /// <summary>
        /// Builds an empty sheet whose column order is the layout ButtonImport_Click reads by
        /// index: 0 number, 1 name, up to 28 professional situation number, 29 card, 30 work city,
        /// 31 QR code, 32 login, 33 password, 35 to 39 insurance, 43 exit date, 44 and 45 vacation
        /// days, 46 AD login. Adding or moving a column here shifts every later index on import.
        /// </summary>
        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                // Header captions come from localized resources, and import ignores them. Only the
                // position of each column matters.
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
                // Index 31. Together with the login and password columns this is fixed text, not a
                // resource string.
                dt.Columns.Add("QRCode", typeof(string));

                dt.Columns.Add("Login", typeof(string));
                dt.Columns.Add("Password", typeof(string));
                // Index 34. It is written by the exports but not read by the import.
                dt.Columns.Add(Resources.Localization.Resx.CompanyName, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.TypeOfInsurance, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.InsuranceCompany, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.PolicyNo, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.InsuranceStartDate, typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.InsuranceEndDate, typeof(string));
                // Indexes 40 to 42 hold the aptitude exam data. They are exported, and the import
                // skips them.
                dt.Columns.Add("Ficha/Exame de aptidão", typeof(string));
                dt.Columns.Add("Data da realização Ficha/Exame de aptidão", typeof(string));
                dt.Columns.Add("Data de validade Ficha/Exame de aptidão", typeof(string));
                dt.Columns.Add(Resources.Localization.Resx.ExitDate, typeof(string));
                // Indexes 44 and 45 are typed double. The import writes them to the current-year
                // vacation summary.
                dt.Columns.Add("Dias de férias", typeof(double));
                dt.Columns.Add("Férias do ano anterior", typeof(double));
                dt.Columns.Add("LoginAD", typeof(string));
                // DownloadExcelFile sends the table as the response, using the localized file
                // name.
                DownloadExcelFile(Resources.Localization.Resx.ExcelFile, dt);
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the user gets no message.
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Exports current employees in exactly the template layout, so the file can be edited and
        /// imported back. Values that import treats as "not provided" are written as empty cells,
        /// so a round trip keeps them unchanged. An empty or null result only logs a debug line and
        /// downloads nothing.
        /// </summary>
        protected void ASPxButtonExportCurrentExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Which employees are returned is decided by GetAllEmployeesToExport for the
                // signed-in user's id.
                DataTable dtAllEmployees = TimeTrackLogic.DbMethods.GetAllEmployeesToExport(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true);
                if (dtAllEmployees != null && dtAllEmployees.Rows.Count > 0)
                {
                    DataTable dt = new DataTable();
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
                    dt.Columns.Add("Dias de férias", typeof(double));
                    dt.Columns.Add("Férias do ano anterior", typeof(double));
                    dt.Columns.Add("LoginAD", typeof(string));
                    for (int i = 0; i < dtAllEmployees.Rows.Count; i++)
                    {
                        string card_expirationDate = "";
                        // A missing identity document date falls back to the minimum date. Only
                        // years after 2000 are written, and anything earlier leaves the cell
                        // empty.
                        DateTime tempDate = Conversions.GetDateTime(dtAllEmployees.Rows[i]["identityTicketDate"], AppConstants.GetMinimunDate(), false);
                        if (tempDate.Year > 2000)
                        {
                            card_expirationDate = tempDate.ToString("yyyy-MM-dd");
                        }
                        string cardValue = dtAllEmployees.Rows[i]["card"].ToString();
                        // A card or QR value of "0" is written as empty. Re-importing it then
                        // skips card and QR handling instead of storing "0".
                        if (cardValue == "0")
                            cardValue = "";
                        string QRCode = dtAllEmployees.Rows[i]["qrcode"].ToString();
                        if (QRCode == "0")
                            QRCode = "";

                        // Years up to 1900, including the 1900-01-01 import default, and
                        // unparsable text become empty cells.
                        string datePublicServiceEntry = dtAllEmployees.Rows[i]["publicFunctionJoinDate"].ToString();
                        if (datePublicServiceEntry != "" && DateTime.TryParse(datePublicServiceEntry, out tempDate))
                        {
                            if (tempDate.Year > 1900)
                            {
                                datePublicServiceEntry = tempDate.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                datePublicServiceEntry = "";
                            }
                        }
                        else
                        {
                            datePublicServiceEntry = "";
                        }

                        string insuranceStartDate = dtAllEmployees.Rows[i]["insuranceStartDate"].ToString();
                        if (insuranceStartDate != "" && DateTime.TryParse(insuranceStartDate, out tempDate))
                        {
                            // Exactly 2000-01-01 is treated as "no date" and exported empty. The
                            // two aptitude exam dates below follow the same rule.
                            if (tempDate.Day != 1 || tempDate.Month != 1 || tempDate.Year != 2000)
                            {
                                insuranceStartDate = tempDate.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                insuranceStartDate = "";
                            }
                        }
                        else
                        {
                            insuranceStartDate = "";
                        }

                        string insuranceEndDate = dtAllEmployees.Rows[i]["insuranceEndDate"].ToString();
                        if (insuranceEndDate != "" && DateTime.TryParse(insuranceEndDate, out tempDate))
                        {
                            if (tempDate.Day != 1 || tempDate.Month != 1 || tempDate.Year != 2000)
                            {
                                insuranceEndDate = tempDate.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                insuranceEndDate = "";
                            }
                        }
                        else
                        {
                            insuranceEndDate = "";
                        }
                        string aptitudeExam = dtAllEmployees.Rows[i]["exameDate"].ToString();
                        if (aptitudeExam != "" && DateTime.TryParse(aptitudeExam, out tempDate))
                        {
                            if (tempDate.Day != 1 || tempDate.Month != 1 || tempDate.Year != 2000)
                            {
                                aptitudeExam = tempDate.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                aptitudeExam = "";
                            }
                        }
                        else
                        {
                            aptitudeExam = "";
                        }
                        string aptitudeExamValidate = dtAllEmployees.Rows[i]["expirationDate"].ToString();
                        if (aptitudeExamValidate != "" && DateTime.TryParse(aptitudeExamValidate, out tempDate))
                        {
                            if (tempDate.Day != 1 || tempDate.Month != 1 || tempDate.Year != 2000)
                            {
                                aptitudeExamValidate = tempDate.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                aptitudeExamValidate = "";
                            }
                        }
                        else
                        {
                            aptitudeExamValidate = "";
                        }

                        string exitDate = dtAllEmployees.Rows[i]["exitDate"].ToString();
                        if (exitDate != "" && DateTime.TryParse(exitDate, out tempDate))
                        {
                            // Exactly 2100-12-31, the "no exit date" default of import, is
                            // exported empty.
                            if (tempDate.Day != 31 || tempDate.Month != 12 || tempDate.Year != 2100)
                            {
                                exitDate = tempDate.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                exitDate = "";
                            }
                        }
                        else
                        {
                            exitDate = "";
                        }


                        double daysOfVacations = -1;
                        double oldDaysOfVacations = -1;

                        // Unparsable or missing vacation values are exported as -1. Import ignores
                        // negative values, so these rows leave vacations untouched when read back.
                        if (!double.TryParse(dtAllEmployees.Rows[i]["vacationsTotal"].ToString(), out daysOfVacations))
                        {
                            daysOfVacations = -1;
                        }
                        if (!double.TryParse(dtAllEmployees.Rows[i]["vacationsOlder"].ToString(), out oldDaysOfVacations))
                        {
                            oldDaysOfVacations = -1;
                        }

                        // Values are added by position and must follow the column order above. The
                        // birth and join dates go in as "yyyy-MM-dd" strings, which the DataTable
                        // converts to its DateTime columns. Convert.ToInt32 on number, gender,
                        // maritalStatus or enable throws on DBNull, and the outer catch then logs
                        // and no file is sent.
                        dt.Rows.Add(Convert.ToInt32(dtAllEmployees.Rows[i]["number"]), dtAllEmployees.Rows[i]["name"].ToString(), Conversions.GetDateTime(dtAllEmployees.Rows[i]["dateBirth"], AppConstants.GetMinimunDate(), false).ToString("yyyy-MM-dd"), Conversions.GetDateTime(dtAllEmployees.Rows[i]["joinDate"], AppConstants.GetMinimunDate(), false).ToString("yyyy-MM-dd"), Convert.ToInt32(dtAllEmployees.Rows[i]["gender"]), Convert.ToInt32(dtAllEmployees.Rows[i]["maritalStatus"]), dtAllEmployees.Rows[i]["department"].ToString(),
                            dtAllEmployees.Rows[i]["identityTicket"].ToString(), card_expirationDate, dtAllEmployees.Rows[i]["fiscalNumber"].ToString(), dtAllEmployees.Rows[i]["socialSecurity"].ToString(), dtAllEmployees.Rows[i]["passportNumber"].ToString(), dtAllEmployees.Rows[i]["rhEmployeeNumber"].ToString(), dtAllEmployees.Rows[i]["nib"].ToString(), dtAllEmployees.Rows[i]["address"].ToString(), dtAllEmployees.Rows[i]["postalCode"].ToString(), dtAllEmployees.Rows[i]["city"].ToString(),
                            dtAllEmployees.Rows[i]["nationality"].ToString(), dtAllEmployees.Rows[i]["personalHousePhone"].ToString(), dtAllEmployees.Rows[i]["personalMobilePhone"].ToString(), dtAllEmployees.Rows[i]["personalEmail"].ToString(), dtAllEmployees.Rows[i]["companyPhone"].ToString(), dtAllEmployees.Rows[i]["companyMobilePhone"].ToString(), dtAllEmployees.Rows[i]["companyEmail"].ToString(), Convert.ToInt32(dtAllEmployees.Rows[i]["enable"]), dtAllEmployees.Rows[i]["deviceName"].ToString(),
                            datePublicServiceEntry, dtAllEmployees.Rows[i]["professionalSituation"].ToString(), dtAllEmployees.Rows[i]["numberProfessionalSituation"].ToString(), cardValue, dtAllEmployees.Rows[i]["workCity"].ToString(), QRCode,
                            dtAllEmployees.Rows[i]["username"].ToString(), dtAllEmployees.Rows[i]["password"].ToString(), dtAllEmployees.Rows[i]["companyName"].ToString(), dtAllEmployees.Rows[i]["insuranceType"].ToString(), dtAllEmployees.Rows[i]["insuranceCompany"].ToString(), dtAllEmployees.Rows[i]["insurancePolicy"].ToString(), insuranceStartDate, insuranceEndDate, dtAllEmployees.Rows[i]["aptitudeExam"].ToString(), aptitudeExam,
                            aptitudeExamValidate, exitDate, daysOfVacations, oldDaysOfVacations, dtAllEmployees.Rows[i]["usernameAD"].ToString());
                    }

                    DownloadExcelFile(Resources.Localization.Resx.ExcelFile, dt);
                }
                else
                {
                    AppLog.Log.Debug("dtAllEmployees is null or empty");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Path.GetFileName keeps only the file name part of the client-side name. The server path
        /// is then tempPath plus that name, and a later upload with the same name overwrites it.
        /// The path goes to session for the Consult request.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            IntegrationExcelFileName = tempPath + Path.DirectorySeparatorChar + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(IntegrationExcelFileName);
        }

        /// <summary>
        /// Loads the uploaded workbook into dtExcel and rebuilds the grid. The import button is
        /// enabled before loading, whatever the result. A null file name, an unsupported or locked
        /// file, or an unreadable workbook is only logged.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonImport.Enabled = true;
                AppLog.Log.Debug("Process file: " + IntegrationExcelFileName);
                // Any name containing ".xls" passes, which already covers ".xlsx". Other files
                // skip loading, and the grid is rebound below to whatever dtExcel already held.
                if (IntegrationExcelFileName.Contains(".xls") || IntegrationExcelFileName.Contains(".xlsx"))
                {
                    using (var stream = File.Open(IntegrationExcelFileName, FileMode.Open, FileAccess.ReadWrite))
                    {
                        using (var reader = ExcelReaderFactory.CreateReader(stream))
                        {
                            // AsDataSet without options does not use a header row. Columns are
                            // named Column0, Column1 and so on, and the sheet's first row stays as
                            // data, which is why import checks for more than one row.
                            var result = reader.AsDataSet();

                            if (result.Tables.Count > 0)
                            {
                                // Only the first worksheet is used. Any other sheets are ignored.
                                dtExcel = result.Tables[0];

                                ASPxGridView1.Columns.Clear();

                                // The selection column's select-all checkbox covers every page of
                                // the grid, not just the visible one.
                                var chkColumn = new GridViewCommandColumn();
                                chkColumn.Caption = Resources.Localization.Resx.Select;
                                chkColumn.Visible = true;
                                chkColumn.ShowSelectCheckbox = true;
                                chkColumn.ShowClearFilterButton = true;
                                chkColumn.SelectAllCheckboxMode = GridViewSelectAllCheckBoxMode.AllPages;
                                ASPxGridView1.Columns.Add(chkColumn);

                                // One visible column per sheet column, captioned "Coluna" plus its
                                // index so users can match cells to the import layout. The field
                                // names match ExcelDataReader's default column names.
                                for (int i = 0; i < dtExcel.Columns.Count; i++)
                                {
                                    var c = new GridViewDataColumn();
                                    c.Caption = "Coluna " + i.ToString();
                                    c.FieldName = "Column" + i.ToString();
                                    c.Visible = true;
                                    ASPxGridView1.Columns.Add(c);
                                }

                                //add unique id for each row
                                dtExcel.Columns.Add("id", typeof(string));
                                foreach (DataRow row in dtExcel.Rows)
                                {
                                    // New random ids are made on every consult. Selections from an
                                    // earlier load therefore no longer match, and import finds no
                                    // rows for them.
                                    row["id"] = Guid.NewGuid().ToString("N");
                                }

                                // The id column stays hidden but must be in the grid, because it
                                // is the key that GetSelectedFieldValues returns.
                                var colId = new GridViewDataColumn();
                                colId.Caption = "id";
                                colId.FieldName = "id";
                                colId.Visible = false;
                                ASPxGridView1.Columns.Add(colId);

                                ASPxGridView1.Visible = true;
                                ASPxGridView1.KeyFieldName = "id";
                                ASPxGridView1.DataSource = dtExcel;
                                ASPxGridView1.DataBind();

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error open: " + ex.Message, ex);
            }

            // This binding also runs after a failed or skipped load. dtExcel may then be the
            // previous table or null, so the grid shows the last good data or nothing.
            ASPxGridView1.KeyFieldName = "id";
            ASPxGridView1.DataSource = dtExcel;
            ASPxGridView1.DataBind();
        }
    }
}
