/*
 * Lets a user upload a fixed-width employee file, preview its rows and then create or update
 * employees from it. UploadFile saves the upload into a temp folder made on first load, and
 * importFile parses it into a four-column table of strings. That table is kept in session through
 * dtExcel10, so each later postback can rebind the preview grid and ButtonImport_Click can pass it
 * to importDataTable. importDataTable matches each row to a stored employee by its raw number,
 * updates or creates that employee, then replaces the employee's direct superior link. The
 * required order is upload first, then import; the import click does nothing until a parsed table
 * exists in session.
 */
using DataLayer;
using DevExpress.Data;
using DevExpress.Web;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using track.application.Helpers;
using track.application.Logic.ImportExport;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class SAPImportEmployees : BasePageExtended
    {

        /// <summary>
        /// Parsed upload rows, held in session under the key dtExcel10 so they survive postbacks.
        /// UploadFile writes the table, or sets it to null when parsing fails. Page_Load rebinds
        /// the grid from it and ButtonImport_Click imports it. Null means no file has been parsed
        /// yet, and every reader checks for that.
        /// </summary>
        public DataTable dtExcel10
        {
            get
            {
                return GetSessionValue<DataTable>("dtExcel10");
            }
            set
            {
                SetSessionValue("dtExcel10", value);
            }
        }

        /// <summary>
        /// Runs on every request: it checks access, wires the file input and localises the page. On
        /// the first plain load it then prepares a temp folder; on a postback or callback it
        /// rebinds the preview grid from session.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside the cloud, access needs the licence's exportation module; in the cloud the
            // flag is always true. The null-conditional chain turns a missing logic object or
            // licence into false, and a refusal returns before any other setup runs.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;
            #region ASYNC

            // The file input's change event runs a client-side script function named UploadFile.
            FileUploadDocument.Attributes["onchange"] = "UploadFile(this)";

            #endregion


            loadLanguageResources();

            // Only on the first plain load is a folder created with a random 8-character name
            // under the site root's temp folder. UploadFile builds its save path from tempPath.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                //Temp Path
                string rootPath = Server.MapPath("~");
                // Server.MapPath("~") may or may not end in a backslash, so one is added to keep
                // the concatenated temp path valid.
                if (!rootPath.EndsWith("\\")) rootPath = rootPath + "\\";
                tempPath = rootPath + @"temp\" + StringHelper.RandomString(8);
                try
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                catch (Exception ex)
                {
                    // A failure is only logged and the page still loads. The error then shows
                    // later, when UploadFile's SaveAs, which sits outside its try block, writes
                    // into the missing folder.
                    AppLog.Log.Error("", ex);
                }
            }
            else
            {
                // On postbacks the grid holds no data of its own, so it is rebound from the
                // session table. This keeps the preview visible after an upload or an import
                // click.
                if (dtExcel10 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel10;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "");

            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = Resx.SAPImportEmployees;
            ButtonUploadDocument.Text = Resx.Load;
            ButtonImport.Text = Resx.Import;

            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {

        }

        /// <summary>
        /// Imports every row of the parsed table and returns how many rows were saved. Each row's
        /// number is looked up among the known employees' RH numbers. A match is rewritten from its
        /// stored record; no match creates a new employee with default values. In both cases the
        /// superior link is then rebuilt. Rows that fail inside the per-row catch are skipped and
        /// not counted. The count returned is zero or more, and RefreshEmployeesDepartmentsData
        /// runs once after the loop.
        /// </summary>
        public int importDataTable(DataTable dtResult)
        {
            int countRows = 0;
            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                // This int is used only by the create branch. A non-numeric value throws outside
                // the per-row try, which ends the loop and lands in ButtonImport_Click's catch.
                // Later rows are then not imported, and the refresh after the loop is skipped.
                int number = Convert.ToInt32(dtResult.Rows[i]["number"]);
                // This is the untrimmed 8-character string from importFile, so the employee match
                // below and the stored RH number both use it exactly as read, padding included.
                string SAPNumber = dtResult.Rows[i]["number"].ToString();
                string numberSuperior = dtResult.Rows[i]["numberSuperior"].ToString();
                // Apostrophes are removed from the name and, below, from the email; for example,
                // ab'c becomes abc.
                string name = dtResult.Rows[i]["name"].ToString().Replace("'", "");

                string email = dtResult.Rows[i]["email"].ToString().Replace("'", "");

                #region DATA VALIDATION
                // These start at marker values (empty, 0, default DateTime or "-1") that mean not
                // supplied. The file supplies none of these fields. For an existing employee, each
                // check below therefore passes and the stored value is used. A new employee is
                // created with the markers themselves.
                string address = "";
                string postalCode = "";
                int dependenceNumber = 0;
                DateTime birthday = new DateTime();
                DateTime joinDate = new DateTime();
                string avatar = "Imagem_default.svg";
                int gender = 0;
                int deficiency = 0;
                string identityTicket = "-1";
                DateTime identityTicketDate = new DateTime();
                string fiscalNumber = "-1";
                string socialSecurity = "";
                string housePhone = string.Empty;
                string phone = "";

                // "0" means no matching employee was found. It selects the create branch and is
                // passed as the id when creating.
                string idEmp = "0";
                string deviceName = string.Empty;

                // These start from the global parameters; an existing employee's own stored flags
                // override them below when they are non-empty.
                bool ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays;
                bool ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours;

                // Matching is on the RH number only; if several employees share it, the first one
                // in AuxiliarTables.Employees is used.
                var emp = AuxiliarTables.Employees.FirstOrDefault(x => x.RhEmployeeNumber == SAPNumber);
                if (emp != null) idEmp = emp.IdEmployees.ToString();
                if (idEmp != "0")
                {
                    DataTable dtColaborador = TimeTrackLogic.DbMethods.getEmployee(idEmp, true);

                    // If the id is known but getEmployee returns no row, nothing is saved for this
                    // row and it is not counted; the create branch is not reached either.
                    if (dtColaborador != null && dtColaborador.Rows.Count > 0)
                    {
                        // Any exception for this row is logged, and the row is skipped uncounted
                        // while the loop moves on to the next row. An example is a null value in a
                        // column passed through Convert.ToDateTime or Convert.ToInt32.
                        try
                        {
                            // The department comes from the stored record, so this import keeps an
                            // existing employee in their current department.
                            string service = dtColaborador.Rows[0]["idDepartment"].ToString();
                            if (address == "") address = dtColaborador.Rows[0]["address"].ToString();
                            if (postalCode == "") postalCode = dtColaborador.Rows[0]["postalCode"].ToString();
                            if (dependenceNumber == 0) dependenceNumber = Convert.ToInt32(dtColaborador.Rows[0]["dependenceNumber"]);
                            if (birthday == new DateTime()) birthday = Convert.ToDateTime(dtColaborador.Rows[0]["dateBirth"]);
                            if (joinDate == new DateTime()) joinDate = Convert.ToDateTime(dtColaborador.Rows[0]["joinDate"]);
                            if (gender == 0) gender = Convert.ToInt32(dtColaborador.Rows[0]["gender"]);
                            if (deficiency == 0) deficiency = Convert.ToInt32(dtColaborador.Rows[0]["deficiency"]);
                            if (identityTicket == "-1") identityTicket = dtColaborador.Rows[0]["identityTicket"].ToString();
                            if (identityTicketDate == new DateTime()) identityTicketDate = Convert.ToDateTime(dtColaborador.Rows[0]["identityTicketDate"]);
                            if (fiscalNumber == "-1") fiscalNumber = dtColaborador.Rows[0]["fiscalNumber"].ToString();
                            if (socialSecurity == "") socialSecurity = dtColaborador.Rows[0]["socialSecurity"].ToString();
                            if (housePhone == "") housePhone = dtColaborador.Rows[0]["personalHousePhone"].ToString();
                            if (phone == "") phone = dtColaborador.Rows[0]["personalMobilePhone"].ToString();
                            
                            if (deviceName == "") deviceName = dtColaborador.Rows[0]["deviceName"].ToString();
                            
                            // A stored flag that is empty or fails to convert leaves the global
                            // parameter value in place.
                            try { if (dtColaborador.Rows[0]["ignoreHolidays"] != null && dtColaborador.Rows[0]["ignoreHolidays"].ToString() != "") ignoreHolidays = Convert.ToBoolean(dtColaborador.Rows[0]["ignoreHolidays"]); }
                            catch { ignoreHolidays = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays; }
                            try { if (dtColaborador.Rows[0]["ignoreExtraHours"] != null && dtColaborador.Rows[0]["ignoreExtraHours"].ToString() != "") ignoreExtraHours = Convert.ToBoolean(dtColaborador.Rows[0]["ignoreExtraHours"]); }
                            catch { ignoreExtraHours = TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours; }

                            // Rewrites the existing employee from its own stored row. Only these
                            // values change: the file's name, the file's email (passed in two
                            // positions), the RH number, the cost center from AppIdentifiers, the
                            // ignore flags and the literal arguments. The stored number column is
                            // reused, not the number from the file.
                            string num = TimeTrackLogic.DbMethods.AddOrUpdateEmployee(
                                Convert.ToInt32(dtColaborador.Rows[0]["number"]),
                                name, gender, deficiency, birthday, service,
                                fiscalNumber,
                                identityTicket, identityTicketDate,
                                dtColaborador.Rows[0]["identityTicketCity"].ToString(),
                                dtColaborador.Rows[0]["passportNumber"].ToString(),
                                dtColaborador.Rows[0]["passportCountry"].ToString(), joinDate,
                                dtColaborador.Rows[0]["nationality"].ToString(),
                                address,
                                postalCode,
                                dtColaborador.Rows[0]["companyMobilePhone"].ToString(),
                                dtColaborador.Rows[0]["city"].ToString(), dtColaborador.Rows[0]["country"].ToString(),
                                housePhone, phone, email,
                                dtColaborador.Rows[0]["companyPhone"].ToString(), email,
                                dtColaborador.Rows[0]["password"].ToString(), dtColaborador.Rows[0]["photo"].ToString(),
                                dtColaborador.Rows[0]["emergencyName1"].ToString(), dtColaborador.Rows[0]["emergencyPhone1"].ToString(),
                                dtColaborador.Rows[0]["emergencyName2"].ToString(), dtColaborador.Rows[0]["emergencyPhone2"].ToString(),
                                dtColaborador.Rows[0]["bloodType"].ToString(), true,
                                dtColaborador.Rows[0]["notes"].ToString(),

                                idEmp,
                                false,

                                dtColaborador.Rows[0]["idProfile"].ToString(),
                                socialSecurity,
                                dtColaborador.Rows[0]["idAcademicDegree"].ToString(),
                                dtColaborador.Rows[0]["workType"].ToString(),
                                deviceName,
                                Convert.ToInt32(dtColaborador.Rows[0]["devicePrivilege"]),
                                dtColaborador.Rows[0]["minWeekHours"].ToString(),
                                SAPNumber,
                                dtColaborador.Rows[0]["activeDirName"].ToString(),
                                Convert.ToInt32(dtColaborador.Rows[0]["hoursPackage"]),

                                Convert.ToInt32(dtColaborador.Rows[0]["maritalStatus"]),
                                dtColaborador.Rows[0]["vigilantNumber"].ToString(),
                                dtColaborador.Rows[0]["nib"].ToString(),

                                Convert.ToInt32(dtColaborador.Rows[0]["typeID1"]),
                                Convert.ToInt32(dtColaborador.Rows[0]["typeID2"]),
                                dependenceNumber,
                                dtColaborador.Rows[0]["initials"].ToString(),
                                0,
                                "1",
                                0,
                                dtColaborador.Rows[0]["nib2"].ToString(),
                                dtColaborador.Rows[0]["nib3"].ToString(),
                                dtColaborador.Rows[0]["nib4"].ToString(),
                                dtColaborador.Rows[0]["workCity"].ToString(),
                                ignoreHolidays,
                                Convert.ToDateTime(dtColaborador.Rows[0]["publicFunctionJoinDate"].ToString()),
                                dtColaborador.Rows[0]["professionalSituation"].ToString(),
                                dtColaborador.Rows[0]["numberProfessionalSituation"].ToString(),
                                ignoreExtraHours,
                                false,
                                0,
                                0,
                                0,
                                false,
                                false,
                                "",
                                true,
                                true,
                                dtColaborador.Rows[0]["companyNumber"].ToString(),
                                AppIdentifiers.idCostCenter.ToString(),
                                dtColaborador.Rows[0]["pharmaceuticalAssociationRegistrationNumber"].ToString(),
                                dtColaborador.Rows[0]["pharmaceuticalAssociationProfessionalCard"].ToString(),
                                dtColaborador.Rows[0]["insuranceType"].ToString(),
                                dtColaborador.Rows[0]["insuranceCompany"].ToString(),
                                dtColaborador.Rows[0]["insurancePolicy"].ToString(),
                                Convert.ToDateTime(dtColaborador.Rows[0]["insuranceStartDate"]),
                                Convert.ToDateTime(dtColaborador.Rows[0]["insuranceEndDate"]),
                                Convert.ToDateTime(dtColaborador.Rows[0]["exitDate"]),
                                Convert.ToDateTime(dtColaborador.Rows[0]["a1"]),
                                Convert.ToBoolean(dtColaborador.Rows[0]["differentTypeExtraHours"]),
                                Convert.ToBoolean(dtColaborador.Rows[0]["dislocated"]),
                                dtColaborador.Rows[0]["measure"].ToString(),
                                dtColaborador.Rows[0]["measureDescription"].ToString(),
                                dtColaborador.Rows[0]["humanResourcesArea"].ToString(),
                                dtColaborador.Rows[0]["humanResourcesAreaDescription"].ToString(),
                                dtColaborador.Rows[0]["humanResourcesSubarea"].ToString(),
                                dtColaborador.Rows[0]["humanResourcesSubareaDescription"].ToString(),
                                dtColaborador.Rows[0]["employeeGroup"].ToString(),
                                dtColaborador.Rows[0]["employeeGroupDescription"].ToString(),
                                dtColaborador.Rows[0]["employeeSubgroup"].ToString(),
                                dtColaborador.Rows[0]["employeeSubgroupDescription"].ToString(),
                                dtColaborador.Rows[0]["processingArea"].ToString(),
                                dtColaborador.Rows[0]["processingAreaDescription"].ToString(),
                                dtColaborador.Rows[0]["position"].ToString(),
                                dtColaborador.Rows[0]["positionDescription"].ToString(),
                                dtColaborador.Rows[0]["profession"].ToString(),
                                dtColaborador.Rows[0]["professionDescription"].ToString(),

                                Convert.ToBoolean(dtColaborador.Rows[0]["isPensioner"]),
                                Convert.ToBoolean(dtColaborador.Rows[0]["isDeceased"]),

                                true,
                                "",
                                true,
                                true,
                                "");

                            // "-1" is the failure result. Only a successful save rebuilds the
                            // superior link and counts the row.
                            if (num != "-1")
                            {
                                // All superior links of this employee are deleted first, so the
                                // file's superior replaces earlier links instead of adding to
                                // them. With an empty or unknown superior number, the employee is
                                // left with no superior.
                                TimeTrackLogic.Logic.CrudService.DeleteByColumn<global::track.domain.Entities.EmployeeSuperiorDto>(Guid.Parse(idEmp), "IdEmployees");
                                if (numberSuperior != "")
                                {
                                    // The superior is resolved by RH number, using the value
                                    // trimmed in importFile; only the first matching row is used.
                                    DataTable dtMultiEmployes = TimeTrackLogic.DbMethods.GetEmployeeFromRHNumber(numberSuperior, false);
                                    if (dtMultiEmployes != null && dtMultiEmployes.Rows.Count > 0)
                                    {
                                        string idEmpSuperior = dtMultiEmployes.Rows[0]["idEmployees"].ToString();
                                        // A single level-1 link is added, with TypeOfLevel stored
                                        // as the literal shown.
                                        TimeTrackLogic.Logic.CrudService.Add<global::track.domain.Entities.EmployeeSuperiorDto>(new global::track.domain.Entities.EmployeeSuperiorDto()
                                        {
                                            IdEmployees = Guid.Parse(idEmp),
                                            IdEmployeesSuperior = Guid.Parse(idEmpSuperior),
                                            Level = 1,
                                            TypeOfLevel = "0;1;2"
                                        });
                                    }
                                }
                                countRows++;
                            }

                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("PHC Employees, import button click ", ex);
                        }
                    }
                }
                else
                {
                    // Creates a new employee for an unmatched number. It uses the file's number,
                    // name and email, the marker values above, and defaults from AppIdentifiers.
                    // It also passes the global hour-package and ignore settings, the default
                    // avatar, "Full-Time" as the work type and fixed dates.
                    string num = TimeTrackLogic.DbMethods.AddOrUpdateEmployee(
                        number, name,
                        gender, deficiency,
                        birthday, AppIdentifiers.idDepartment.ToString(),
                        fiscalNumber,
                        identityTicket,
                        identityTicketDate, AppIdentifiers.idCity.ToString(),
                        "0", AppIdentifiers.idCountry.ToString(),
                        joinDate, AppIdentifiers.idNationality.ToString(),
                        address, postalCode,
                        string.Empty, AppIdentifiers.idCity.ToString(), AppIdentifiers.idCountry.ToString(),
                        housePhone, phone, email,
                        string.Empty, email,
                        "0", avatar,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true, string.Empty,

                        idEmp,
                        true,
                        AppIdentifiers.idProfile.ToString(),
                        socialSecurity,
                        AppIdentifiers.idAcademicDegree.ToString(),
                        "Full-Time",
                        deviceName,
                        1,
                        string.Empty,
                        SAPNumber,
                        string.Empty,
 
                        Convert.ToInt32(TimeTrackLogic.Logic.Parameters.ParametersDto.UseHourPackage),
                        0, 
                        "0",
                        "",
                        0, 
                        4,
                        dependenceNumber,
                        string.Empty,
                        0,
                        "1",
                        0,
                        "",
                        "", "",
                        AppIdentifiers.idCity.ToString(),
                        ignoreHolidays,
                        new DateTime(1900, 1, 1),
                        "",
                        "",
                        ignoreExtraHours,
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
                        new DateTime(1900, 1, 1),
                        new DateTime(1900, 1, 1),
                        new DateTime(2100, 12, 31),
                        new DateTime(2100, 12, 31),
                        false,
                        false,
                        "",
                        "", "", "", "", "", "", "",
                        "", "", "", "", "", "", "", "",
                        false,
                        false,
                        true,
                        "",
                        true,
                        true,
                        "");

                    // For a create, num is the new employee's id and is parsed as a Guid to key
                    // the superior link. This branch has no per-row try, so a parse failure here
                    // ends the whole import.
                    if (num != "-1")
                    {
                        // The superior handling is the same delete-then-add as in the update
                        // branch, but keyed by the new id.
                        TimeTrackLogic.Logic.CrudService.DeleteByColumn<global::track.domain.Entities.EmployeeSuperiorDto>(Guid.Parse(num), "IdEmployees");
                        if (numberSuperior != "")
                        {
                            DataTable dtMultiEmployes = TimeTrackLogic.DbMethods.GetEmployeeFromRHNumber(numberSuperior, false);
                            if (dtMultiEmployes != null && dtMultiEmployes.Rows.Count > 0)
                            {
                                string idEmpSuperior = dtMultiEmployes.Rows[0]["idEmployees"].ToString();
                                TimeTrackLogic.Logic.CrudService.Add<global::track.domain.Entities.EmployeeSuperiorDto>(new global::track.domain.Entities.EmployeeSuperiorDto()
                                {
                                    IdEmployees = Guid.Parse(num),
                                    IdEmployeesSuperior = Guid.Parse(idEmpSuperior),
                                    Level = 1,
                                    TypeOfLevel = "0,1,2"
                                });
                            }
                        }
                        countRows++;
                    }
                }
                #endregion
            }
            // Runs once after all rows, even when no row was saved.
            RefreshEmployeesDepartmentsData(true, false);

            return countRows;
        }

        /// <summary>
        /// Button to upload the data from the records file to the database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            try
            {
                // With no parsed table in session the click does nothing; an empty table shows an
                // alert and imports nothing.
                if (dtExcel10 != null)
                {
                    if (dtExcel10.Rows.Count == 0)
                    {
                        ShowAlertBox(Resx.ThereArentEmployeesToSynchronizeUseTheRefreshButton, "Error");
                        return;
                    }

                    // An exception that escapes importDataTable, such as a non-numeric number,
                    // shows the generic import error. Rows saved before it stay saved.
                    int lines = importDataTable(dtExcel10);
                    // The message reports saved rows only. For example, 10 rows with 2 skipped by
                    // the per-row catch report 8.
                    if (lines != -1)
                    {
                        string completedSynchronization = Resx.Synchronized + " " + lines.ToString() + " " + Resx.Employees + "!";
                        ShowAlertBox(completedSynchronization, "Success");
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import employees from SAP!", ex);
                ShowAlertBox(Resx.ErrorImportingFile, "Error");
            }
        }

        /// <summary>
        /// Saves the posted file under a random 8-character name inside tempPath. It then parses
        /// the file into the session table and binds the preview grid.
        /// </summary>
        protected void UploadFile(object sender, EventArgs e)
        {
            string FilePath = StringHelper.RandomString(8);
            string saveLocation = tempPath + "\\" + FilePath;

            // The grid is only refreshed if parsing succeeds; when parsing fails the import button
            // is disabled and the session table is cleared.
            FileUploadDocument.SaveAs(saveLocation);
            Label1.Visible = true;
            // Import is enabled before parsing; the catch turns it back off if the file cannot be
            // parsed.
            ButtonImport.Enabled = true;

            try
            {
                // A successful parse replaces any earlier table in session, so an import always
                // uses the most recently parsed upload.
                dtExcel10 = importFile(saveLocation);
                ASPxGridView1.DataSource = dtExcel10;
                ASPxGridView1.DataBind();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import employees from SAP: " + ex.Message, ex);
                dtExcel10 = null;
                ButtonImport.Enabled = false;
                ShowAlertBox(Resx.ErrorImportingFile, "Error");
            }
        }

        /// <summary>
        /// Reads the file as ISO-8859-1 and parses each line by fixed character positions into
        /// number, name, email and superior number, all stored as strings. A non-empty line shorter
        /// than 260 characters makes Substring throw. That aborts the whole parse, and UploadFile
        /// catches it.
        /// </summary>
        public DataTable importFile(string path)
        {
            DataTable dtRecords = new DataTable();
            dtRecords.Columns.Add("number", typeof(string) );
            dtRecords.Columns.Add("name", typeof(string));
            dtRecords.Columns.Add("email", typeof(string));
            dtRecords.Columns.Add("numberSuperior", typeof(string));
            if (dtRecords != null) dtRecords.Rows.Clear();

            using (StreamReader sr = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Only lines of length zero are skipped; a line made of spaces is still
                    // parsed.
                    if (line.Length > 0)
                    {
                        // Number
                        string number = line.Substring(0, 8);
                        // The number is characters 0–7, the name 8–87 and the email 210–259. A
                        // 300-character line, for example, yields all three fields but no superior
                        // number.
                        string name = line.Substring(8, 80);
                        string email = line.Substring(210, 50);
                        string numSuperior;
                        try
                        {
                            // The superior number is characters 492–499. A line shorter than 500
                            // characters throws here, and the superior is left empty, so the row
                            // still imports without a superior.
                            numSuperior = line.Substring(492, 8);
                        }
                        catch { numSuperior = ""; }
                        // Adds an empty row and fills the last one. The name, email and superior
                        // are trimmed, but the number is not.
                        dtRecords.Rows.Add();
                        dtRecords.Rows[dtRecords.Rows.Count - 1]["number"] = number;
                        dtRecords.Rows[dtRecords.Rows.Count - 1]["name"] = name.Trim();
                        dtRecords.Rows[dtRecords.Rows.Count - 1]["email"] = email.Trim();
                        dtRecords.Rows[dtRecords.Rows.Count - 1]["numberSuperior"] = numSuperior.Trim();
                    }
                }
            }
            return dtRecords; 

        }

    }
}
