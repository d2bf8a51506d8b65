/*
 * Lets a user upload an Excel workbook, preview its first sheet in a grid, tick rows and import
 * them as employees. UploadControl_FileUploadComplete saves the upload in the temporary folder and
 * keeps its path in session. ASPxButtonConsult_Click reads that path, builds a position-based
 * table through LoadExcelLcDataTableWithEarlyStop, gives each row a generated key and stores the
 * table in session. Page_Load rebinds that table on later requests so ButtonImport_Click can map
 * the ticked keys back to rows, check licence limits, and insert or update each employee with
 * card, QR code and health exam data. The user must upload, then preview, then import, because
 * each step reads what the previous one stored.
 */
using DevExpress.Web;
using track.resources.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using track.infrastructure.logging;
using track.domain.Entities;
using ExcelDataReader;
using QRCoder;
using track.infrastructure.export.Helpers;
using track.domain;
using track.application.Logic;
using track.application.Logic.ImportExport;
using System.Linq;
using static QRCoder.QRCodeGenerator;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationExcelLC : BasePageExtended
    {
        /// <summary>
        /// References to the page's controls. ASPxGridView1 carries both the preview and the row
        /// selection the import reads back.
        /// </summary>
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonConsult;
        protected ASPxButton ButtonImport;
        protected ASPxUploadControl UploadControl;
        /// <summary>
        /// Gates two things: the licence-limit checks in ButtonImport_Click and the insert of any
        /// number not yet stored.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxAddEmployee;
        /// <summary>
        /// When unticked, rows whose number already exists are left alone, including their card, QR
        /// and exam data from the sheet.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxUpdateEmployees;
        protected ASPxGridView ASPxGridView1;

        /// <summary>
        /// Kept in session so the parsed sheet and its generated ids survive postbacks between the
        /// preview and the import click.
        /// </summary>
        public DataTable dtExcelLC
        {
            // Null until a preview has run in this session. Page_Load and ButtonImport_Click both
            // test for null before touching it.
            get => GetSessionValue<DataTable>("dtExcelLC");
            set => SetSessionValue("dtExcelLC", value);
        }

        /// <summary>
        /// Full path of the last uploaded file. UploadControl_FileUploadComplete sets it and
        /// ASPxButtonConsult_Click reads it. It is null if nothing has been uploaded in this
        /// session.
        /// </summary>
        public string IntegrationExcelLCFileName
        {
            get => GetSessionValue<string>("IntegrationExcelLCFileName");
            set => SetSessionValue("IntegrationExcelLCFileName", value);
        }

        /// <summary>
        /// Runs on every request, grid callbacks included. A fresh GET audits the visit and sets
        /// the temp folder. Any callback or postback takes the rebind branch instead.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page is open only in cloud mode or when the licence includes the export module.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            // Runs on every request, postbacks included, so the breadcrumb, menu highlight and
            // button text are set each time.
            loadLanguageResources();

            // Both flags false means a first GET. Grid callbacks such as paging also count as
            // non-first requests, so they get the data source back too.
            if (!IsCallback && !IsPostBack)
            {
                // The audit entry is written once per fresh page view, not on postbacks.
                AddViewPageAudit("Microsoft Excel LC", "");
                // The temporary folder is set on first load, before any upload saves into it.
                UpdateTempPath();
            }
            else
            {
                // Rebinding the same session table on every postback lets the grid resolve the
                // selected keys before ButtonImport_Click reads them.
                if (dtExcelLC != null)
                {
                    // KeyFieldName is set before DataBind so row selection is tracked by the
                    // generated "id" column, not by row position.
                    ASPxGridView1.KeyFieldName = "id";
                    ASPxGridView1.DataSource = dtExcelLC;
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            // The header label is a fixed "Excel", while the import button text comes from
            // localised resources.
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Excel");
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelLC");
            PageHeaderLabel.Text = "Excel";
            ButtonImport.Text = Resources.Localization.Resx.Import;
        }

        /// <summary>
        /// Checks that a preview table exists, gathers the ticked rows, and, when adding is
        /// allowed, checks licence limits. It then walks the rows, updating existing numbers or
        /// inserting new ones along with card, QR and exam data. It ends with a data refresh, an
        /// audit entry and a success alert. Rows handled before an exception are not undone by this
        /// method.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A table with fewer than two rows is treated as having nothing to import.
            if (dtExcelLC == null || dtExcelLC.Rows.Count <= 1)
            {
                ShowAlertBox(Resources.Localization.Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                // Rows are collected in the order the grid returns the selected keys. A key with
                // no match in the session table is skipped, so a stale selection contributes
                // nothing.
                var selectedRows = new System.Collections.Generic.List<DataRow>();
                // Reads the "id" value of each ticked grid row. These are the keys generated
                // during preview, not spreadsheet data.
                foreach (var selectedValue in ASPxGridView1.GetSelectedFieldValues("id"))
                {
                    if (selectedValue == null) continue;

                    // An empty or whitespace key is skipped before the Select filter is built.
                    var id = selectedValue.ToString();
                    if (string.IsNullOrWhiteSpace(id)) continue;

                    // Single quotes are doubled because the id is embedded in a DataTable.Select
                    // string literal. Only the first matching row is used.
                    var rows = dtExcelLC.Select("id = '" + id.Replace("'", "''") + "'");
                    if (rows.Length == 0) continue;

                    selectedRows.Add(rows[0]);
                }

                if (TimeTrackLogic.IsCloud())
                {
                    int activeUsers = TimeTrackLogic.Logic.CrudService.GetByColumn<UserDto>(true, "Active").Count();
                }

                // Limit checks run only when adding is allowed. An update-only import is never
                // counted against a licence limit.
                if (ASPxCheckBoxAddEmployee.Checked)
                {
                    // Stays 0 when nothing is selected, so the checks below then compare the
                    // current count alone. For example, 52 stored employees against a limit of 50
                    // still blocks.
                    int employeesToAdd = 0;

                    //Get employees to add
                    if (selectedRows.Count > 0)
                    {
                        // The existing employees are loaded once for the whole selection and
                        // searched per row, rather than querying per row.
                        DataTable dtEmployees = TimeTrackLogic.DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true);
                        AppLog.Log.Debug("Check employees limit");
                        foreach (DataRow row in selectedRows)
                        {
                            int nr = -1;
                            // A row counts as a new employee only if its number parses as an
                            // integer, its name cell is not empty, and no existing employee has
                            // that number.
                            if (int.TryParse(row[1].ToString(), out nr) && row[2].ToString() != "")
                            {
                                // Each selected row with an unknown number is counted, so two rows
                                // both numbered 7 add 2. This holds even though the second one
                                // becomes an update once the first is inserted.
                                if (dtEmployees.Select(string.Format("number = '{0}'", nr)).Length == 0)
                                {
                                    employeesToAdd++;
                                }
                            }
                        }
                    }

                    // The new-employee count is added to the current count and compared with the
                    // licence limit. For example, 48 existing plus 3 new is 51, which exceeds a
                    // limit of 50, so nothing is imported.
                    if (TimeTrackLogic.DbMethods.getEmployeesCount() + employeesToAdd > TimeTrackLogic.fLicence.UsersLimit)
                    {
                        ShowAlertBox(
                            string.Format(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier,
                            TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName, TimeTrackLogic.fLicence.UsersLimit), "Warning", "IntegrationExcelLC.aspx");
                        return;
                    }

                    if (TimeTrackLogic.IsCloud())
                    {
                        // Despite its name, this holds the current user count across the cloud
                        // database, as the debug message below shows.
                        int limit = TimeTrackLogic.DbMethods.GetNumberOfUsersCloud();
                        // The cloud check uses >=, so reaching the limit exactly also blocks. For
                        // example, 97 users plus 3 new equals 100, which stops the import when
                        // UsersLimitCloud is 100.
                        if (limit + employeesToAdd >= TimeTrackLogic.fLicence.UsersLimitCloud)
                        {
                            AppLog.Log.Debug($"Current users in all database: {limit}. Licence limit: {TimeTrackLogic.fLicence.UsersLimitCloud}");
                            ShowAlertBox(Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, "Error", "IntegrationExcelLC.aspx");
                            return;
                        }
                    }
                }

                //Process File
                if (selectedRows.Count > 0)
                {
                    AppLog.Log.Debug("Proccess excel file");
                    foreach (DataRow row in selectedRows)
                    {
                        // nr is the parsed employee number. It is used for the existence lookup,
                        // the insert and the update alike.
                        int nr = -1;
                        // Rows whose number is not an integer or whose name is empty are skipped
                        // without any message.
                        if (int.TryParse(row[1].ToString(), out nr) && row[2].ToString() != "")
                        {
                            // The current time is taken once per row and reused below. Defaults
                            // derived from it act as "not in the sheet" markers that the update
                            // branch compares against by equality. A sheet value that happens to
                            // equal a marker is treated as not supplied.
                            var zeroDate = DateTime.Now;

                            AppLog.Log.Debug($"Process number: {nr.ToString()}");
                            string name = row[2].ToString();
                            DateTime birthDate = zeroDate.AddYears(-1);
                            DateTime joinDate = zeroDate;
                            // 2100-12-31 and 1900-01-01 serve as "no value" dates. The update
                            // branch replaces them with stored values when the stored value is
                            // present.
                            DateTime exitDate = new DateTime(2100, 12, 31);
                            // Neither gender nor civilState is read from the sheet. On update a 0
                            // gender takes the stored value, while civilState is sent as 0 in both
                            // branches.
                            int gender = 0;
                            int civilState = 0;
                            // The default ids from AppIdentifiers act as "not supplied" markers.
                            // The update branch swaps idDepartment, idCity, idNationality and
                            // idCityWork for stored values while they still equal these defaults.
                            string idDepartment = AppIdentifiers.idDepartment.ToString();
                            bool editDepartment = false;
                            string identityCardNumber = "";
                            DateTime identityCardDate = zeroDate.AddYears(5);
                            string fiscalNumber = "";
                            string socialSecurityNumber = "";
                            // No sheet column feeds passportNumber, rhNumber, nib, address,
                            // zipcode or the phone and email fields. They stay empty on insert and
                            // take stored values on update.
                            string passportNumber = "";
                            string rhNumber = "";
                            string nib = "";
                            string address = "";
                            string zipcode = "";
                            string idCity = AppIdentifiers.idCity.ToString();
                            string idNationality = AppIdentifiers.idNationality.ToString();
                            string personalPhone = "";
                            string personalMobilePhone = "";
                            string personalEmail = "";
                            string enterpriseNumber = "";
                            string enterpriseMobilePhone = "";
                            string enterpriseEmail = "";
                            // enable is never changed from true, so every row is passed on as an
                            // enabled employee.
                            bool enable = true;
                            // deviceName starts as the full name. The update branch sees it still
                            // equals name and keeps the stored device name, while an insert cuts
                            // it to 10 characters.
                            string deviceName = name;
                            DateTime joinDateRole = new DateTime(1900, 1, 1);
                            string situationProfessionName = "";
                            string situationProfessionNr = "";
                            string idCityWork = AppIdentifiers.idCity.ToString();
                            string companyNumber = "";
                            // professionalGroup, dateHealth and toDateHealth are not read from any
                            // column and are sent with these defaults in both branches.
                            string professionalGroup = "";
                            string professionalCaterory = "";
                            string numberProfessionalCategory = "";
                            DateTime dateHealth = new DateTime(1900, 1, 1);
                            DateTime toDateHealth = new DateTime(1900, 1, 1);
                            string aptitudeExamNameHealth = "";
                            DateTime exameDateHealth = new DateTime(1900, 1, 1);
                            DateTime expireDateHealth = new DateTime(1900, 1, 1);
                            // dateJob uses the far-future marker too, but the update branch does
                            // not swap it for a stored value. An update without column 15
                            // therefore sends 2100-12-31.
                            DateTime dateJob = new DateTime(2100, 12, 31);

                            //TRY GET VALUES
                            if (dtExcelLC.Columns.Count - 1 > 5 && row[5].ToString() != "")
                            {
                                // A GUID is taken as a department id with no lookup. Any other
                                // text is trimmed and matched against department names.
                                if (Guid.TryParse(row[5].ToString(), out Guid idDepartmentGuid))
                                    idDepartment = idDepartmentGuid.ToString();
                                else
                                {
                                    DepartmentDto departmentDto = TimeTrackLogic.Logic.CrudService.GetByColumn<DepartmentDto>(row[5].ToString().Trim(), "Name").FirstOrDefault();
                                    // An unknown name yields "-1", which keeps the default
                                    // department and leaves editDepartment false.
                                    string idDepartmentDto = departmentDto?.IdDepartment.ToString() ?? "-1";
                                    if (idDepartmentDto != "-1")
                                    {
                                        idDepartment = idDepartmentDto;
                                        // This flag marks the department as explicitly chosen from
                                        // the sheet, so the update branch will not replace it with
                                        // the stored department.
                                        editDepartment = true;
                                    }
                                }
                            }
                            // The same column 5 value is also carried as the company number.
                            if (dtExcelLC.Columns.Count - 1 > 5 && row[5] != null && row[5].ToString() != "")
                            {
                                companyNumber = row[5].ToString();
                            }
                            if (dtExcelLC.Columns.Count - 1 > 6 && row[6].ToString() != "")
                            {
                                try
                                {
                                    // A date cell that cannot be converted leaves the default date
                                    // in place rather than failing the row. The same applies to
                                    // every date column below.
                                    joinDate = Convert.ToDateTime(row[6]);
                                }
                                catch { }
                            }
                            if (dtExcelLC.Columns.Count - 1 > 7 && row[7] != null && row[7].ToString() != "")
                            {
                                try
                                {
                                    exitDate = Convert.ToDateTime(row[7]);
                                }
                                catch { }
                            }
                            // Columns 0, 3, 4, 8, 12, 14, 23 and 24 are not read by the import, so
                            // whatever they hold is ignored.
                            if (dtExcelLC.Columns.Count - 1 > 9 && row[9] != null && row[9].ToString() != "")
                            {
                                identityCardNumber = row[9].ToString();
                            }
                            if (dtExcelLC.Columns.Count - 1 > 10 && row[10].ToString() != "")
                            {
                                try
                                {
                                    identityCardDate = Convert.ToDateTime(row[10]);
                                }
                                catch { }
                            }
                            if (dtExcelLC.Columns.Count - 1 > 11 && row[11].ToString() != "")
                            {
                                try
                                {
                                    birthDate = Convert.ToDateTime(row[11]);
                                }
                                catch { }
                            }
                            if (dtExcelLC.Columns.Count - 1 > 13 && row[13].ToString() != "")
                            {
                                // As with departments, nationality accepts an id or a name, and an
                                // unknown name keeps the default.
                                if (Guid.TryParse(row[13].ToString(), out Guid idNationalityGuid))
                                    idNationality = idNationalityGuid.ToString();
                                else
                                {
                                    // Unlike department names, nationality names are matched
                                    // without trimming, so a trailing space makes the lookup miss
                                    // and keeps the default.
                                    NationalityDto nationalityDto = TimeTrackLogic.Logic.CrudService.GetByColumn<NationalityDto>(row[13].ToString(), "Name").FirstOrDefault();
                                    if (nationalityDto != null)
                                        idNationality = nationalityDto.IdNationality.ToString();
                                }
                            }
                            // Column 15 feeds the job date, which goes to both the insert and the
                            // update call.
                            if (dtExcelLC.Columns.Count - 1 > 15 && row[15].ToString() != "")
                            {
                                try
                                {
                                    dateJob = Convert.ToDateTime(row[15]);
                                }
                                catch { }
                            }
                            if (dtExcelLC.Columns.Count - 1 > 16 && row[16] != null && row[16].ToString() != "")
                            {
                                socialSecurityNumber = row[16].ToString();
                            }
                            if (dtExcelLC.Columns.Count - 1 > 17 && row[17] != null && row[17].ToString() != "")
                            {
                                fiscalNumber = row[17].ToString();
                            }
                            if (dtExcelLC.Columns.Count - 1 > 18 && row[18] != null && row[18].ToString() != "")
                            {
                                professionalCaterory = row[18].ToString();
                            }
                            if (dtExcelLC.Columns.Count - 1 > 19 && row[19] != null && row[19].ToString() != "")
                            {
                                numberProfessionalCategory = row[19].ToString();
                            }
                            if (dtExcelLC.Columns.Count - 1 > 20 && row[20] != null && row[20].ToString() != "")
                            {
                                aptitudeExamNameHealth = row[20].ToString();
                            }
                            // The exam date and expiry date default to 1900-01-01. They are used
                            // only when column 20 names an exam.
                            if (dtExcelLC.Columns.Count - 1 > 21 && row[21] != null && row[21].ToString() != "")
                            {
                                try
                                {
                                    exameDateHealth = Convert.ToDateTime(row[21]);
                                }
                                catch { }
                            }
                            if (dtExcelLC.Columns.Count - 1 > 22 && row[22] != null && row[22].ToString() != "")
                            {
                                try
                                {
                                    expireDateHealth = Convert.ToDateTime(row[22]);
                                }
                                catch { }
                            }

                            string rfidCardNumber = "";
                            // Column 25 holds the card number and column 26 the QR text. Either
                            // one being blank skips that step for the row.
                            if (dtExcelLC.Columns.Count - 1 > 25 && row[25].ToString() != "")
                            {
                                rfidCardNumber = row[25].ToString();
                            }
                            string qrCode = "";
                            if (dtExcelLC.Columns.Count - 1 > 26 && row[26] != null && row[26].ToString() != "")
                            {
                                qrCode = row[26].ToString();
                            }

                            // The employee number decides the path taken: update when a match
                            // exists, insert otherwise.
                            DataTable dtEmployeeExists = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(nr, true, true);
                            // A null or empty result sends the row to the insert branch.
                            if (dtEmployeeExists != null && dtEmployeeExists.Rows.Count > 0)
                            {
                                //Update
                                if (!ASPxCheckBoxUpdateEmployees.Checked)
                                    AppLog.Log.Debug("Number exists, ignore update");
                                else if (!Convert.ToBoolean(dtEmployeeExists.Rows[0]["enable"]) && !enable)
                                    AppLog.Log.Debug("Employee is not enable, ignore update");
                                else
                                {
                                    string idEmployee = dtEmployeeExists.Rows[0]["idEmployees"].ToString();
                                    AppLog.Log.Debug("Number exists, Update employee");
                                    // dependenceNumber and deficiencyOld fall back to 0 when the
                                    // stored value is blank or not an integer, because the catch
                                    // swallows the conversion error.
                                    int dependenceNumber = 0;
                                    try
                                    {
                                        if (dtEmployeeExists.Rows[0]["dependenceNumber"] != null
                                            && dtEmployeeExists.Rows[0]["dependenceNumber"].ToString() != "")
                                            dependenceNumber = Convert.ToInt32(dtEmployeeExists.Rows[0]["dependenceNumber"]);
                                    }
                                    catch { }
                                    // Each field that still holds its default or is empty falls
                                    // back to the stored value. This means a blank cell never
                                    // erases existing data on update.
                                    if (birthDate == zeroDate.AddYears(-1) && dtEmployeeExists.Rows[0]["dateBirth"].ToString() != "")
                                        birthDate = Convert.ToDateTime(dtEmployeeExists.Rows[0]["dateBirth"]);
                                    // joinDate is compared with the per-row zeroDate itself. Only
                                    // a date cell exactly equal to that instant would be mistaken
                                    // for "not supplied".
                                    if (joinDate == zeroDate && dtEmployeeExists.Rows[0]["joinDate"].ToString() != "")
                                        joinDate = Convert.ToDateTime(dtEmployeeExists.Rows[0]["joinDate"]);
                                    // gender is always 0 at this point, so the stored gender is
                                    // always used. A stored null makes Convert.ToInt32 throw,
                                    // which ends the whole import through the outer catch. The
                                    // same holds for the other unguarded Convert calls below.
                                    if (gender == 0)
                                        gender = Convert.ToInt32(dtEmployeeExists.Rows[0]["gender"]);
                                    int deficiencyOld = 0;
                                    try
                                    {
                                        if (dtEmployeeExists.Rows[0]["deficiency"] != null
                                            && dtEmployeeExists.Rows[0]["deficiency"].ToString() != "")
                                            deficiencyOld = Convert.ToInt32(dtEmployeeExists.Rows[0]["deficiency"]);
                                    }
                                    catch { }
                                    // Both "-1" and "" count as "not supplied" for the identity
                                    // card and fiscal numbers.
                                    if (identityCardNumber == "-1" || identityCardNumber == "") identityCardNumber = dtEmployeeExists.Rows[0]["identityTicket"].ToString();
                                    if (identityCardDate == zeroDate.AddYears(5) && dtEmployeeExists.Rows[0]["identityTicketDate"].ToString() != "")
                                        identityCardDate = Convert.ToDateTime(dtEmployeeExists.Rows[0]["identityTicketDate"]);
                                    if (fiscalNumber == "-1" || fiscalNumber == "") fiscalNumber = dtEmployeeExists.Rows[0]["fiscalNumber"].ToString();
                                    if (socialSecurityNumber == "") socialSecurityNumber = dtEmployeeExists.Rows[0]["socialSecurity"].ToString();
                                    if (passportNumber == "") passportNumber = dtEmployeeExists.Rows[0]["passportNumber"].ToString();
                                    if (rhNumber == "") rhNumber = dtEmployeeExists.Rows[0]["rhEmployeeNumber"].ToString();
                                    if (nib == "") nib = dtEmployeeExists.Rows[0]["nib"].ToString();
                                    if (address == "") address = dtEmployeeExists.Rows[0]["address"].ToString();
                                    if (zipcode == "") zipcode = dtEmployeeExists.Rows[0]["postalCode"].ToString();
                                    // The sheet never sets a city, so idCity always equals the
                                    // default here and the stored city is always used.
                                    if (idCity == AppIdentifiers.idCity.ToString()) idCity = dtEmployeeExists.Rows[0]["idCity"].ToString();
                                    // A nationality taken from column 13 differs from the default,
                                    // so it survives. Otherwise the stored nationality is kept.
                                    if (idNationality == AppIdentifiers.idNationality.ToString()) idNationality = dtEmployeeExists.Rows[0]["nationality"].ToString();
                                    if (personalPhone == "") personalPhone = dtEmployeeExists.Rows[0]["personalHousePhone"].ToString();
                                    if (personalMobilePhone == "") personalMobilePhone = dtEmployeeExists.Rows[0]["personalMobilePhone"].ToString();
                                    if (personalEmail == "") personalEmail = dtEmployeeExists.Rows[0]["personalEmail"].ToString();
                                    if (enterpriseNumber == "") enterpriseNumber = dtEmployeeExists.Rows[0]["companyPhone"].ToString();
                                    if (enterpriseMobilePhone == "") enterpriseMobilePhone = dtEmployeeExists.Rows[0]["companyMobilePhone"].ToString();
                                    if (enterpriseEmail == "") enterpriseEmail = dtEmployeeExists.Rows[0]["companyEmail"].ToString();
                                    // deviceName still equals name here, so the stored device name
                                    // is kept on update.
                                    if (deviceName == "" || deviceName == name) deviceName = dtEmployeeExists.Rows[0]["deviceName"].ToString();
                                    // Fields the sheet never supplies are copied from the stored
                                    // row, so the update call receives their current values.
                                    string password = dtEmployeeExists.Rows[0]["password"].ToString();
                                    string photo = dtEmployeeExists.Rows[0]["photo"].ToString();
                                    string emergencyName1 = dtEmployeeExists.Rows[0]["emergencyName1"].ToString();
                                    string emergencyPhone1 = dtEmployeeExists.Rows[0]["emergencyPhone1"].ToString();
                                    string emergencyName2 = dtEmployeeExists.Rows[0]["emergencyName2"].ToString();
                                    string emergencyPhone2 = dtEmployeeExists.Rows[0]["emergencyPhone2"].ToString();
                                    string bloodType = dtEmployeeExists.Rows[0]["bloodType"].ToString();
                                    string notes = dtEmployeeExists.Rows[0]["notes"].ToString();
                                    string rfidNumberOld = dtEmployeeExists.Rows[0]["idEmployees"].ToString();
                                    bool tokenChanged = false;
                                    string idProfile = dtEmployeeExists.Rows[0]["idProfile"].ToString();
                                    string idAcademicDegree = dtEmployeeExists.Rows[0]["idAcademicDegree"].ToString();
                                    string workType = dtEmployeeExists.Rows[0]["workType"].ToString();
                                    int devicePrivilege = Convert.ToInt32(dtEmployeeExists.Rows[0]["devicePrivilege"]);
                                    string minWeekHours = dtEmployeeExists.Rows[0]["minWeekHours"].ToString();
                                    // fingerPrint and iban reuse rhNumber and nib, which by now
                                    // hold the stored rhEmployeeNumber and nib values.
                                    string fingerPrint = rhNumber;
                                    string activeDirName = dtEmployeeExists.Rows[0]["activeDirName"].ToString();
                                    int extraHoursTPH = Convert.ToInt32(dtEmployeeExists.Rows[0]["hoursPackage"]);
                                    string governmentVigilantNumber = dtEmployeeExists.Rows[0]["vigilantNumber"].ToString();
                                    string iban = nib;
                                    int type1 = Convert.ToInt32(dtEmployeeExists.Rows[0]["typeID1"]);
                                    int type2 = Convert.ToInt32(dtEmployeeExists.Rows[0]["typeID2"]);
                                    int dependent = dependenceNumber;
                                    string initials = dtEmployeeExists.Rows[0]["initials"].ToString();
                                    int removeLunchHour = Convert.ToInt32(dtEmployeeExists.Rows[0]["removeLunchHour"]);
                                    string userPrice = dtEmployeeExists.Rows[0]["price"].ToString();
                                    int removeLunchHourWithoutMoviments = Convert.ToInt32(dtEmployeeExists.Rows[0]["removeLunchHourWithoutMoviments"]);
                                    string iban2 = dtEmployeeExists.Rows[0]["nib2"].ToString();
                                    string iban3 = dtEmployeeExists.Rows[0]["nib3"].ToString();
                                    string iban4 = dtEmployeeExists.Rows[0]["nib4"].ToString();
                                    // The stored flag is used when present. A blank or non-boolean
                                    // stored value falls back to the system parameter.
                                    bool ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                    try
                                    {
                                        if (dtEmployeeExists.Rows[0]["ignoreHolidays"] != null
                                            && dtEmployeeExists.Rows[0]["ignoreHolidays"].ToString() != "")
                                            ignoreHolidays = Convert.ToBoolean(dtEmployeeExists.Rows[0]["ignoreHolidays"]);
                                    }
                                    catch
                                    {
                                        ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                                    }
                                    // The sheet never sets a work city, so the stored workCity is
                                    // always used on update.
                                    if (idCityWork == AppIdentifiers.idCity.ToString()) idCityWork = dtEmployeeExists.Rows[0]["workCity"].ToString();
                                    // joinDateRole still holds its 1900-01-01 marker, so the
                                    // stored public-function join date replaces it when one
                                    // exists.
                                    if (joinDateRole == new DateTime(1900, 1, 1) && dtEmployeeExists.Rows[0]["publicFunctionJoinDate"].ToString() != "")
                                        joinDateRole = Convert.ToDateTime(dtEmployeeExists.Rows[0]["publicFunctionJoinDate"]);
                                    if (situationProfessionName == "") situationProfessionName = dtEmployeeExists.Rows[0]["professionalSituation"].ToString();
                                    if (situationProfessionNr == "") situationProfessionNr = dtEmployeeExists.Rows[0]["numberProfessionalSituation"].ToString();
                                    bool ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                    try
                                    {
                                        if (dtEmployeeExists.Rows[0]["ignoreExtraHours"] != null
                                            && dtEmployeeExists.Rows[0]["ignoreExtraHours"].ToString() != "")
                                            ignoreExtraHours = Convert.ToBoolean(dtEmployeeExists.Rows[0]["ignoreExtraHours"]);
                                    }
                                    catch
                                    {
                                        ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;
                                    }
                                    // A sheet exit date in column 7 wins. Without one, the
                                    // 2100-12-31 marker gives way to the stored exit date if there
                                    // is one.
                                    if (exitDate == new DateTime(2100, 12, 31) && dtEmployeeExists.Rows[0]["exitDate"].ToString() != "")
                                        exitDate = Convert.ToDateTime(dtEmployeeExists.Rows[0]["exitDate"]);
                                    // The stored department is kept unless the sheet supplied a
                                    // department by name or by an id different from the default.
                                    if (!editDepartment && idDepartment == AppIdentifiers.idDepartment.ToString())
                                        idDepartment = dtEmployeeExists.Rows[0]["idDepartment"].ToString();

                                    // The arguments are positional and must stay in the method's
                                    // parameter order. Stored values are passed for fields the
                                    // sheet does not carry.
                                    TimeTrackLogic.DbMethods.AddOrUpdateEmployee(
                                        nr, name, gender, deficiencyOld, birthDate, idDepartment,
                                        fiscalNumber, identityCardNumber, identityCardDate, dtEmployeeExists.Rows[0]["identityTicketCity"].ToString(), passportNumber, dtEmployeeExists.Rows[0]["passportCountry"].ToString(), joinDate,
                                        idNationality, address, zipcode, enterpriseMobilePhone, idCity, dtEmployeeExists.Rows[0]["country"].ToString(),
                                        personalPhone, personalMobilePhone, personalEmail, enterpriseNumber, enterpriseEmail,
                                        password, photo, emergencyName1, emergencyPhone1, emergencyName2, emergencyPhone2, bloodType, enable, notes, rfidNumberOld, tokenChanged, idProfile, socialSecurityNumber,
                                        idAcademicDegree, workType, deviceName, devicePrivilege, minWeekHours, fingerPrint, activeDirName, extraHoursTPH, civilState, governmentVigilantNumber,
                                        iban, type1, type2, dependent, initials, removeLunchHour, userPrice, removeLunchHourWithoutMoviments,
                                        iban2, iban3, iban4, idCityWork, ignoreHolidays, joinDateRole, situationProfessionName, situationProfessionNr, ignoreExtraHours,
                                        false, 0, 0, 0, false, false, "", true, true, dtEmployeeExists.Rows[0]["companyNumber"].ToString(),
                                        AppIdentifiers.idCostCenter.ToString(), dtEmployeeExists.Rows[0]["pharmaceuticalAssociationRegistrationNumber"].ToString(), dtEmployeeExists.Rows[0]["pharmaceuticalAssociationProfessionalCard"].ToString(),
                                        professionalGroup, professionalCaterory, numberProfessionalCategory, dateHealth, toDateHealth, exitDate, dateJob,
                                        Convert.ToBoolean(dtEmployeeExists.Rows[0]["differentTypeExtraHours"]), Convert.ToBoolean(dtEmployeeExists.Rows[0]["dislocated"]), dtEmployeeExists.Rows[0]["measure"].ToString(), dtEmployeeExists.Rows[0]["measureDescription"].ToString(), dtEmployeeExists.Rows[0]["humanResourcesArea"].ToString(), dtEmployeeExists.Rows[0]["humanResourcesAreaDescription"].ToString(),
                                        dtEmployeeExists.Rows[0]["humanResourcesSubarea"].ToString(), dtEmployeeExists.Rows[0]["humanResourcesSubareaDescription"].ToString(), dtEmployeeExists.Rows[0]["employeeGroup"].ToString(), dtEmployeeExists.Rows[0]["employeeGroupDescription"].ToString(), dtEmployeeExists.Rows[0]["employeeSubgroup"].ToString(), dtEmployeeExists.Rows[0]["employeeSubgroupDescription"].ToString(),
                                        dtEmployeeExists.Rows[0]["processingArea"].ToString(), dtEmployeeExists.Rows[0]["processingAreaDescription"].ToString(),
                                        dtEmployeeExists.Rows[0]["position"].ToString(), dtEmployeeExists.Rows[0]["positionDescription"].ToString(), dtEmployeeExists.Rows[0]["profession"].ToString(), dtEmployeeExists.Rows[0]["professionDescription"].ToString(), Convert.ToBoolean(dtEmployeeExists.Rows[0]["isPensioner"]), Convert.ToBoolean(dtEmployeeExists.Rows[0]["isDeceased"]), true, "", true, true, companyNumber);
                                  
                                    // The first card linked to the employee is reused and given
                                    // the new number. An employee with no card gets a new one.
                                    // Card errors are logged and the rest of the row still runs.
                                    if (rfidCardNumber != "")
                                    {
                                        try
                                        {
                                            // The employee's cards are listed and the first row
                                            // returned is taken as the card to reuse.
                                            DataTable dtCards = TimeTrackLogic.DbMethods.GetEmployeeRfidCards(dtEmployeeExists.Rows[0]["idEmployees"].ToString(), false);
                                            if (dtCards != null && dtCards.Rows.Count > 0)
                                            {
                                                // Guid.Parse throws on a malformed card id. The
                                                // surrounding catch logs it, and the QR and exam
                                                // steps for this row still run.
                                                RfidCardDto rfidCardDto = TimeTrackLogic.Logic.CrudService.Get<RfidCardDto>(Guid.Parse(dtCards.Rows[0]["idRfidCards"].ToString()));
                                                int cardUpdatedStverr = -1;
                                                if (rfidCardDto != null)
                                                {
                                                    // The reused card keeps its id, so its existing link
                                                    // to the employee stays and only its number, active
                                                    // flag and CustomID change.
                                                    rfidCardDto.Number = rfidCardNumber;
                                                    rfidCardDto.Active = true;
                                                    rfidCardDto.CustomID = Convert.ToInt32("0");
                                                    TimeTrackLogic.Logic.CrudService.Update(rfidCardDto);
                                                    cardUpdatedStverr = 0;
                                                }
                                                // cardUpdatedStverr stays -1 only when the card
                                                // record could not be loaded by its id.
                                                if (cardUpdatedStverr == -1)
                                                    AppLog.Log.Error("Error updating card to employee");
                                            }
                                            else
                                            {
                                                //Add new
                                                RfidCardDto rfidCardDto = new RfidCardDto { Number = rfidCardNumber, Active = true, CustomID = 0 };
                                                // The card is added before the link, since the link
                                                // reads rfidCardDto.IdRfidCards after the Add.
                                                TimeTrackLogic.Logic.CrudService.Add(rfidCardDto);
                                                TimeTrackLogic.Logic.CrudService.Add(new EmployeeRfidCardDto
                                                {
                                                    IdEmployees = Guid.Parse(dtEmployeeExists.Rows[0]["idEmployees"].ToString()),
                                                    IdRfidCards = rfidCardDto.IdRfidCards
                                                });
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            AppLog.Log.Error("Error processing card number", ex);
                                        }
                                    }

                                    //Qr CODE
                                    if (qrCode != "")
                                    {
                                        // The QR step runs for any row with text in column 26, on
                                        // update and insert alike.
                                        QRCodeGenerator qrGenerator = new QRCodeGenerator();
                                        // Error-correction level Q, rendered at 8 pixels per
                                        // module. The text and the image are stored together for
                                        // the employee.
                                        QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrCode, QRCodeGenerator.ECCLevel.Q);
                                        QRCode qrCode1 = new QRCode(qrCodeData);
                                        // The bitmap from GetGraphic is turned into bytes before
                                        // storage. The employee is identified by the matched row's
                                        // idEmployees value.
                                        TimeTrackLogic.DbMethods.AddEmployeesQRCode(qrCode, ImageHelper.Bitmap2Bytes(qrCode1.GetGraphic(8)), dtEmployeeExists.Rows[0]["idEmployees"].ToString());
                                    }

                                    //HEALTH EXAM
                                    if (aptitudeExamNameHealth != "")
                                    {
                                        // Exam names must match an existing exam exactly. Unknown
                                        // names are ignored without a message.
                                        DataTable result = TimeTrackLogic.DbMethods.getAptitudeExamsByName(aptitudeExamNameHealth);
                                        // Only the first exam whose name matches is used, and its
                                        // idAptitudeExams is attached to the employee.
                                        if (result != null && result.Rows.Count > 0)
                                        {
                                            bool aptitudeExamNotExists = true;
                                            // The employee's existing exam entries are scanned for
                                            // one dated on the same calendar day as column 21.
                                            DataTable dtAptitudeExams = TimeTrackLogic.DbMethods.getAllAptitudeExamsEmployee(dtEmployeeExists.Rows[0]["idEmployees"].ToString());
                                            if (dtAptitudeExams != null && dtAptitudeExams.Rows.Count > 0)
                                            {
                                                foreach (DataRow dr in dtAptitudeExams.Rows)
                                                {
                                                    // An existing exam entry on the same calendar date
                                                    // is updated in place, keeping its description. This
                                                    // prevents a re-import from duplicating it.
                                                    // Otherwise a new entry is added.
                                                    if (Convert.ToDateTime(dr["exameDate"].ToString()).Date == exameDateHealth.Date)
                                                    {
                                                        aptitudeExamNotExists = false;
                                                        // aptitudeExamNotExists is already false here. If
                                                        // the record cannot be loaded, nothing is written
                                                        // for this row's exam.
                                                        AptitudeExamEmployeeDto aptitudeExamEmployeeDto = TimeTrackLogic.Logic.CrudService.Get<AptitudeExamEmployeeDto>(Guid.Parse(dr["idAptitudeExamsEmployee"].ToString()));
                                                        if (aptitudeExamEmployeeDto != null)
                                                        {
                                                            aptitudeExamEmployeeDto.IdEmployee = Guid.Parse(dtEmployeeExists.Rows[0]["idEmployees"].ToString());
                                                            aptitudeExamEmployeeDto.IdAptitudeExam = Guid.Parse(result.Rows[0]["idAptitudeExams"].ToString());
                                                            aptitudeExamEmployeeDto.ExpirationDate = expireDateHealth;
                                                            aptitudeExamEmployeeDto.ExameDate = exameDateHealth;
                                                            aptitudeExamEmployeeDto.Description = dr["description"].ToString();
                                                            TimeTrackLogic.Logic.CrudService.Update(aptitudeExamEmployeeDto);
                                                        }
                                                        break;
                                                    }
                                                }
                                            }

                                            // Also reached when the employee has no exam entries
                                            // at all.
                                            if (aptitudeExamNotExists)
                                            {
                                                TimeTrackLogic.Logic.CrudService.Add(new AptitudeExamEmployeeDto
                                                {
                                                    IdEmployee = Guid.Parse(dtEmployeeExists.Rows[0]["idEmployees"].ToString()),
                                                    IdAptitudeExam = Guid.Parse(result.Rows[0]["idAptitudeExams"].ToString()),
                                                    ExpirationDate = expireDateHealth,
                                                    ExameDate = exameDateHealth,
                                                    Description = ""
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With adding unticked, an unknown number is skipped with only a
                                // debug log line.
                                if (!ASPxCheckBoxAddEmployee.Checked)
                                    AppLog.Log.Debug("Number does no exists, ignore insert");
                                else
                                {
                                    // Only new employees get this truncation. For example, "Maria
                                    // Silva" (11 characters) is stored as "Maria Silv".
                                    if (deviceName.Length > 10)
                                    {
                                        deviceName = deviceName.Substring(0, 10);
                                    }
                                    AppLog.Log.Debug("Number does not exists, insert employee");

                                    //Insert
                                    string idEmployee = TimeTrackLogic.DbMethods.AddOrUpdateEmployee(
                                        nr, name, gender, 0, birthDate, idDepartment,
                                        fiscalNumber, identityCardNumber, identityCardDate, AppIdentifiers.idCity.ToString(), passportNumber, AppIdentifiers.idCountry.ToString(), joinDate,
                                        idNationality, address, zipcode, enterpriseMobilePhone, idCity, AppIdentifiers.idCountry.ToString(),
                                        personalPhone, personalMobilePhone, personalEmail, enterpriseNumber, enterpriseEmail,
                                        "", "", "", "", "", "", "", enable, "", "-1", true,
                                        AppIdentifiers.idProfile.ToString(), socialSecurityNumber, AppIdentifiers.idAcademicDegree.ToString(), "", deviceName, 0, "", rhNumber, "", 0, civilState, "", nib, 0, 0, 0, "",
                                        0, "0", 0, "", "", "", AppIdentifiers.idCity.ToString(), TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, joinDateRole, situationProfessionName, situationProfessionNr,
                                        TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "", true, true, "",
                                        AppIdentifiers.idCostCenter.ToString(), "", "", professionalGroup, professionalCaterory, numberProfessionalCategory, dateHealth, toDateHealth, exitDate, dateJob,
                                        false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, companyNumber);
                                    // These return values are treated as failed inserts. In that
                                    // case no card, QR code or exam is attached.
                                    if (idEmployee != "-1" && idEmployee != "0" && idEmployee != "" && idEmployee != "-2" && idEmployee != "-3" && idEmployee != "-4")
                                    {
                                        // A new employee always gets a fresh card record. There is
                                        // no search for an existing card, unlike the update
                                        // branch.
                                        if (rfidCardNumber != "")
                                        {
                                            try
                                            {
                                                // A returned id that is not a GUID makes Guid.Parse
                                                // throw. The catch logs it, and the QR and exam
                                                // steps still run.
                                                RfidCardDto rfidCardDto = new RfidCardDto { Number = rfidCardNumber, Active = true, CustomID = 0 };
                                                TimeTrackLogic.Logic.CrudService.Add(rfidCardDto);
                                                TimeTrackLogic.Logic.CrudService.Add(new EmployeeRfidCardDto
                                                {
                                                    IdEmployees = Guid.Parse(idEmployee),
                                                    IdRfidCards = rfidCardDto.IdRfidCards
                                                });
                                            }
                                            catch (Exception ex)
                                            {
                                                AppLog.Log.Error("Error processing card number", ex);
                                            }
                                        }

                                        //Qr CODE
                                        if (qrCode != "")
                                        {
                                            QRCodeGenerator qrGenerator = new QRCodeGenerator();
                                            QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrCode, QRCodeGenerator.ECCLevel.Q);
                                            QRCode qrCode1 = new QRCode(qrCodeData);
                                            TimeTrackLogic.DbMethods.AddEmployeesQRCode(qrCode, ImageHelper.Bitmap2Bytes(qrCode1.GetGraphic(8)), idEmployee);
                                        }

                                        //HEALTH EXAM
                                        if (aptitudeExamNameHealth != "")
                                        {
                                            // A new employee gets the exam without the same-date
                                            // check used on update.
                                            DataTable result = TimeTrackLogic.DbMethods.getAptitudeExamsByName(aptitudeExamNameHealth);
                                            if (result != null && result.Rows.Count > 0)
                                            {
                                                TimeTrackLogic.Logic.CrudService.Add(new AptitudeExamEmployeeDto
                                                {
                                                    IdEmployee = Guid.Parse(idEmployee),
                                                    IdAptitudeExam = Guid.Parse(result.Rows[0]["idAptitudeExams"].ToString()),
                                                    ExpirationDate = expireDateHealth,
                                                    ExameDate = exameDateHealth,
                                                    Description = ""
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The employee data is refreshed once after the loop, and the audit entry is
                    // written in four languages.
                    RefreshEmployeesDepartmentsData(true, false);
                    // Each language string is a format template with the source name filled in, so
                    // the audit reads the same in every language.
                    string PT = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "PT"), "Microsoft Excel");
                    string EN = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "EN"), "Microsoft Excel");
                    string FR = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "FR"), "Microsoft Excel");
                    string ES = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "ES"), "Microsoft Excel");
                    // The audit entry is attributed to the signed-in user and tagged "Portal".
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, PT, EN, FR, ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    // Success is shown even when rows were skipped for a bad number, an empty name
                    // or unticked options, or had card errors that were only logged.
                    ShowAlertBox(Resources.Localization.Resx.ProcessImportCompleted, "Success");
                }               
            }
            catch (Exception ex)
            {
                // Any exception that escapes stops the remaining rows. Rows written before it stay
                // written, and the user sees a generic error.
                AppLog.Log.Error("Error import users from excel", ex);
                ShowAlertBox(Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        /// <summary>
        /// Fires when the upload control finishes. tempPath comes from the UpdateTempPath call made
        /// on the first page load.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName drops any client-side folders, so only the bare name lands in
            // tempPath. A later upload with the same name overwrites the earlier file.
            IntegrationExcelLCFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            // The preview button later opens the file from the path stored just above.
            e.UploadedFile.SaveAs(IntegrationExcelLCFileName);
        }

        /// <summary>
        /// Enables import first and then parses the file, so the import button stays enabled even
        /// if parsing fails.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonImport.Enabled = true;
                AppLog.Log.Debug("Process file: " + IntegrationExcelLCFileName);
                // Any name containing ".xls" matches, including ".xlsx". CreateReader chooses the
                // format from the stream contents.
                if (IntegrationExcelLCFileName.Contains(".xls") || IntegrationExcelLCFileName.Contains(".xlsx"))
                {
                    // The file is opened read-only. Stream and reader are both disposed when the
                    // block ends, which releases the file.
                    using (var stream = File.Open(IntegrationExcelLCFileName, FileMode.Open, FileAccess.Read))
                    using (var reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        // The session table is replaced before the column check. A sheet with no
                        // data rows stores an empty table, and the import button then reports
                        // nothing to import.
                        dtExcelLC = LoadExcelLcDataTableWithEarlyStop(reader);

                        // A table with no columns means no row had any fields. Grid setup is
                        // skipped, and no "id" column is added.
                        if (dtExcelLC.Columns.Count > 0)
                        {
                            // The grid columns are rebuilt for each file, because the width comes
                            // from the widest row of the sheet.
                            ASPxGridView1.Columns.Clear();
                            // The command column supplies the selection checkboxes. AllPages lets
                            // select-all tick rows on every page, not just the visible one.
                            var colSelect = new GridViewCommandColumn();
                            colSelect.Caption = Resources.Localization.Resx.Select;
                            colSelect.Visible = true;
                            colSelect.ShowSelectCheckbox = true;
                            colSelect.ShowClearFilterButton = true;
                            colSelect.SelectAllCheckboxMode = GridViewSelectAllCheckBoxMode.AllPages;
                            ASPxGridView1.Columns.Add(colSelect);
                            for (int i = 0; i < dtExcelLC.Columns.Count; i++)
                            {
                                var col = new GridViewDataColumn();
                                // The field names match those LoadExcelLcDataTableWithEarlyStop
                                // gives, so cell i shows under caption "Coluna i".
                                col.Caption = "Coluna " + i;
                                col.FieldName = "Column" + i;
                                col.Visible = true;
                                ASPxGridView1.Columns.Add(col);
                            }
                            // The key column is appended after the grid's "ColumnN" columns are
                            // built, so it gets no visible data column. Because it is last,
                            // positions 0 onward still match spreadsheet columns.
                            dtExcelLC.Columns.Add("id", typeof(string));
                            foreach (DataRow row in dtExcelLC.Rows)
                            {
                                // The "N" format gives 32 hex digits with no quotes or dashes.
                                // This keeps every key unique within the upload and safe inside
                                // the Select filter.
                                row["id"] = Guid.NewGuid().ToString("N");
                            }

                            // A hidden data column for the key, so the grid has an "id" field to
                            // use as KeyFieldName.
                            var col3 = new GridViewDataColumn
                            {
                                Caption = "id",
                                FieldName = "id",
                                Visible = false
                            };
                            ASPxGridView1.Columns.Add(col3);
                            ASPxGridView1.Visible = true;

                            ASPxGridView1.KeyFieldName = "id";
                            ASPxGridView1.DataSource = dtExcelLC;
                            ASPxGridView1.DataBind();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors are only logged. No alert is shown, and the grid falls back to
                // whatever table the session holds.
                AppLog.Log.Error("Error open: " + ex.Message, ex);
            }
            // Binding after the try block means the grid shows whatever table the session holds,
            // even when reading the file failed.
            ASPxGridView1.KeyFieldName = "id";
            ASPxGridView1.DataSource = dtExcelLC;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Reads the first sheet into a table whose columns are all typed object and named
        /// "Column0", "Column1" and so on, so the import can address cells by position whatever the
        /// header says. Rows with no fields are skipped. Rows whose number and name are both empty
        /// are never added. Reading stops after 10 such rows in a row. For example, 3 blank rows
        /// followed by a data row resets the count and the data row is kept, while 10 blank rows
        /// end the read even if more data follows.
        /// </summary>
        private static DataTable LoadExcelLcDataTableWithEarlyStop(IExcelDataReader reader)
        {
            // Columns are created lazily from the first row that has fields, so an input with no
            // such row returns a table with no columns and no rows.
            var dt = new DataTable();
            int consecutiveEmpty = 0;
            bool headerInitialized = false;

            while (reader.Read())
            {
                // FieldCount is read per row because rows may differ in width, and the table
                // widens to match.
                int fieldCount = reader.FieldCount;

                // A zero-field row is skipped without counting toward the blank-row limit.
                if (fieldCount <= 0)
                {
                    continue;
                }

                // The column count is set by the first row that has fields. Later, wider rows add
                // columns, so the table ends up as wide as its widest row.
                if (!headerInitialized)
                {
                    for (int i = 0; i < fieldCount; i++)
                    {
                        dt.Columns.Add("Column" + i, typeof(object));
                    }
                    headerInitialized = true;
                }
                else if (fieldCount > dt.Columns.Count)
                {
                    for (int i = dt.Columns.Count; i < fieldCount; i++)
                    {
                        dt.Columns.Add("Column" + i, typeof(object));
                    }
                }

                // Column 1 holds the employee number and column 2 the name, the same positions the
                // import loop reads. A row too short to reach a column passes null for it.
                string numberRaw = fieldCount > 1 ? Convert.ToString(reader.GetValue(1)) : null;
                string nameRaw = fieldCount > 2 ? Convert.ToString(reader.GetValue(2)) : null;

                // A row with text in columns 1 and 2, such as a heading, passes this test and is
                // loaded. ButtonImport_Click later skips it because its number does not parse as
                // an integer.
                if (ExcelEmployeeLcImportLimits.IsEmployeeNumberAndNameEmpty(numberRaw, nameRaw))
                {
                    consecutiveEmpty++;
                    // Once this threshold is reached, any trailing rows after a long gap of blanks
                    // are never loaded and cannot be imported.
                    if (consecutiveEmpty >= 10)
                    {
                        break;
                    }

                    continue;
                }

                // Only a kept row resets the counter, so only unbroken runs of blank rows count
                // toward the limit.
                consecutiveEmpty = 0;

                var row = dt.NewRow();
                // A row shorter than the table leaves its remaining cells as DBNull. Those cells
                // read back as "" through ToString, which is the "not supplied" test the import
                // uses.
                int toCopy = Math.Min(fieldCount, dt.Columns.Count);
                for (int i = 0; i < toCopy; i++)
                {
                    object value = reader.GetValue(i);
                    // Null cells are stored as DBNull.Value, which reads back as "" through
                    // ToString, the import's "not supplied" test.
                    row[i] = value ?? DBNull.Value;
                }

                dt.Rows.Add(row);
            }

            // The returned table has no key column. ASPxButtonConsult_Click appends "id" and fills
            // it after grid columns are built.
            return dt;
        }
    }
}
