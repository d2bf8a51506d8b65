/*
 * Imports employees from an uploaded fixed-width text file in three steps that must run in order:
 * upload, consult, import. The upload saves the file under a temporary folder and keeps its path
 * in the session. The consult reads the lines, cuts each one into eleven fields by character
 * position and shows them in a grid. The import first checks that every employee number is numeric
 * and that the new employees fit the licence limits. Only then does it create any missing
 * department or sub-department and create or update one employee per row.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.infrastructure.export.Helpers;
using track.domain.Entities;
using track.infrastructure.logging;
using DataLayer;
using track.domain;
using track.application.Logic;

namespace time.track_portal.ImportExport
{
    public partial class SendysImport : BasePageExtended
    {
        /// <summary>
        /// Full path of the last uploaded file, kept in the session so that the consult on a later
        /// request can read it.
        /// </summary>
        public string SendysImportFileName
        {
            get
            {
                return GetSessionValue<string>("SendysImportFileName");
            }
            set
            {
                SetSessionValue("SendysImportFileName", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud the module is always allowed; otherwise the licence flag decides, and a
            // missing logic object or licence counts as not licensed.
            bool hasModuleExportation = TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation == true;
            if (!ValidateUserAccess(null, hasModuleExportation))
                return;
            loadLanguageResources();
            // The first load creates the empty row table. Later requests rebind the grid to it so
            // the parsed rows stay visible between consult and import.
            if (!(IsCallback || IsPostBack))
            {
                AddViewPageAudit("SendysImportUsers", "");
                LoadInitialData();
                UpdateTempPath();
            }
            else
            {
                if (dtExcel7 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel7;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, global::track.resources.Resources.Localization.Resx.SendysImportUsers);
            SetActiveMenuItems("ParentImportExport", "SendysImportUsers");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.SendysImportUsers;
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Import;
        }

        private void LoadInitialData()
        {
            // Every column is a string; numbers and dates are converted only when the import runs.
            dtExcel7 = new DataTable();
            dtExcel7.Columns.Add("CodFirma", typeof(string));
            dtExcel7.Columns.Add("AnoFirma", typeof(string));
            dtExcel7.Columns.Add("NumEmp", typeof(string));
            dtExcel7.Columns.Add("NomeEmp", typeof(string));
            dtExcel7.Columns.Add("Dep", typeof(string));
            dtExcel7.Columns.Add("SubDep", typeof(string));
            dtExcel7.Columns.Add("DataAdmissao", typeof(string));
            dtExcel7.Columns.Add("DataDemissao", typeof(string));
            dtExcel7.Columns.Add("CodSituacaoEmp", typeof(string));
            dtExcel7.Columns.Add("UltimaAlteracao", typeof(string));
            dtExcel7.Columns.Add("LoginUltimaAlteracao", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            int create = 0;
            var currentEmployees = TimeTrackLogic.DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true);

            // The first pass writes nothing. It counts rows whose number is not yet an employee,
            // so 5 unknown numbers give create = 5. An unknown number listed twice in the file is
            // counted twice.
            for (int i = 0; i < dtExcel7.Rows.Count; i++)
            {
                // A non-numeric NumEmp rejects the whole file here, before any employee is written.
                int number;
                // A non-numeric NumEmp stops the import before the licence checks and before any
                // row is written.
                if (!int.TryParse(Convert.ToString(dtExcel7.Rows[i]["NumEmp"]), out number))
                {
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorLoadingEmployeesFileIncoherent, "Error", "");
                    return;
                }
                AppLog.Log.Debug("Check employees limit");
                // DataTable.Select filters the existing employees on the number column; no match
                // means this row would create a new employee.
                if (currentEmployees.Select(string.Format("number = '{0}'", number)).Length == 0)
                    create++;
            }

            // Blocks when the total would go over the limit. With 100 employees and 5 new, a limit
            // of 104 gives 105 and blocks, while a limit of 105 passes.
            if (TimeTrackLogic.DbMethods.getEmployeesCount() + create > TimeTrackLogic.fLicence.UsersLimit)
            {
                ShowAlertBox(
                       string.Format(
                           global::track.resources.Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier,
                           TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName,
                           TimeTrackLogic.fLicence.UsersLimit), "Warning", "IntegrationExcel.aspx");
                return;
            }

            // Check cloud database
            if (TimeTrackLogic.IsCloud())
            {
                var users = TimeTrackLogic.DbMethods.GetNumberOfUsersCloud();

                // This check blocks as soon as the total reaches the cloud limit. With 100 users
                // and 5 new, a cloud limit of 105 already blocks.
                if (users + create >= TimeTrackLogic.fLicence.UsersLimitCloud)
                {
                    AppLog.Log.Debug(string.Format("Current users in all database: {0}. Licence limit: {1}", users, TimeTrackLogic.fLicence.UsersLimitCloud));

                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouAreTryingToImportNewEmployeesThatExceedTheLicenseLimitEliminateTheseFileEmployeesOrContactTheSupplier, "Error", "IntegrationExcel.aspx");
                    return;
                }
            }

            // An empty table is rejected only after both licence checks; the grid is hidden as
            // well as the message shown.
            if (dtExcel7.Rows.Count == 0)
            {
                ASPxGridView1.Visible = false;
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoUsersToImportPlease, "Error", "");
                return;
            }

            int count = 0;
            for (int i = 0; i < dtExcel7.Rows.Count; i++)
            {
                // Every NumEmp was already parsed in the first pass, so this conversion sees only
                // numeric text.
                int number = Convert.ToInt32(dtExcel7.Rows[i]["NumEmp"]);
                string name = Convert.ToString(dtExcel7.Rows[i]["NomeEmp"]);
                string Dep = Convert.ToString(dtExcel7.Rows[i]["Dep"]);
                string SubDep = Convert.ToString(dtExcel7.Rows[i]["SubDep"]);

                DateTime processingDate = new DateTime();
                DateTime startContractDate;
                // The processing date is the day before admission, so an admission on the 10th
                // gives the 9th. If DataAdmissao is empty or cannot be parsed, both dates keep the
                // default DateTime value.
                try
                {
                    startContractDate = Convert.ToDateTime(dtExcel7.Rows[i]["DataAdmissao"]);
                    processingDate = Convert.ToDateTime(dtExcel7.Rows[i]["DataAdmissao"]);
                    processingDate = processingDate.AddDays(-1);
                }
                catch (Exception)
                {
                    startContractDate = new DateTime();
                }

                // An existing employee with this number is updated under its stored id; otherwise
                // id "0" and the new flag ask for a new employee.
                bool newEmployee = true;
                string idEmployees = "0";
                DataTable dataTableEmployees = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(number);
                if (dataTableEmployees != null && dataTableEmployees.Rows.Count != 0)
                {
                    newEmployee = false;
                    idEmployees = dataTableEmployees.Rows[0]["idEmployees"].ToString();
                }

                // Departments are matched by a generated name under the root department, so Dep 12
                // gives "Departamento 12". A new department is added to both in-memory lists so
                // later rows with the same code find it and do not add it again. If the add fails,
                // the root id is kept.
                string departmentName = "Departamento " + Dep;
                Guid idDepartment = AppIdentifiers.idDepartment;
                DepartmentDto departmentDto = TimeTrackLogic.Logic.AuxiliarTables.Departments.Where(x => x.Name == departmentName && x.IdFather == idDepartment).FirstOrDefault();

                if (departmentDto == null)
                {
                    departmentDto = new DepartmentDto(){ IdFather = AppIdentifiers.idDepartment, Name = departmentName, Description = departmentName };

                    if (TimeTrackLogic.Logic.CrudService.Add<DepartmentDto>(departmentDto))
                    {
                        TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Add(departmentDto);
                        TimeTrackLogic.Logic.AuxiliarTables.Departments.Add(departmentDto);
                        idDepartment = departmentDto.IdDepartment;
                    }
                }
                else
                {
                    idDepartment = departmentDto.IdDepartment;
                }

                // Sub-departments are matched under the department just resolved, so Dep 12 with
                // SubDep 3 gives "Departamento 12; Sub-departamento 3". If the add fails,
                // idSubDepartment keeps the root department id and the employee is placed there.
                string subDepartmentName = "Departamento " + Dep + "; Sub-departamento " + SubDep;
                Guid idSubDepartment = AppIdentifiers.idDepartment;
                DepartmentDto subDepartmentDto = TimeTrackLogic.Logic.AuxiliarTables.Departments.Where(x => x.Name == subDepartmentName && x.IdFather == idDepartment).FirstOrDefault();

                if (subDepartmentDto == null)
                {
                    subDepartmentDto = new DepartmentDto() { Name = subDepartmentName, Description = subDepartmentName, IdFather = idDepartment };

                    if (TimeTrackLogic.Logic.CrudService.Add<DepartmentDto>(subDepartmentDto))
                    {
                        TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Add(subDepartmentDto);
                        TimeTrackLogic.Logic.AuxiliarTables.Departments.Add(subDepartmentDto);
                        idSubDepartment = subDepartmentDto.IdDepartment;
                    }
                }
                else
                {
                    idSubDepartment = subDepartmentDto.IdDepartment;
                }

                // The employee gets only the sub-department id, and its department serves only as
                // that sub-department's parent. The short name is the first eight characters of
                // the name, so ABCDEFGHIJ gives ABCDEFGH. Most other arguments are fixed defaults
                // or ids from AppIdentifiers.
                string result = TimeTrackLogic.DbMethods.AddOrUpdateEmployee(
                      number
                    , name
                    , 0
                    , 0
                    , processingDate
                    , idSubDepartment.ToString()
                    , "1" // idOfficial, Department Administrative
                    , "1" // idOccupation, Manager
                    , new DateTime() //dateBeginContract
                    , AppIdentifiers.idCity.ToString()
                    , "-1"
                    , AppIdentifiers.idCountry.ToString()
                    , startContractDate //dateEndContract
                    , AppIdentifiers.idNationality.ToString()
                    , String.Empty //taxpayer
                    , String.Empty //ssn
                    , String.Empty //cardNumber
                    , AppIdentifiers.idCity.ToString()
                    , AppIdentifiers.idCountry.ToString()
                    , String.Empty //address
                    , String.Empty //address1
                    , String.Empty //address2
                    , String.Empty //phoneNumber
                    , String.Empty //mobileNumber
                    , "0"
                    , "deaultMen.gif"
                    , String.Empty //otherInformation
                    , String.Empty //email
                    , String.Empty //customLabel1
                    , String.Empty //customLabel2
                    , String.Empty //customLabel3
                    , true
                    , String.Empty
                    , idEmployees
                    , newEmployee
                    , AppIdentifiers.idProfile.ToString()
                    , "-1"
                    , AppIdentifiers.idAcademicDegree.ToString()
                    , "Full-Time"
                    , name.Length > 8 ? name.Remove(8) : name // ShortName
                    , 1
                    , "0" //labelGroup
                    , String.Empty //unionOrAssociation
                    , String.Empty // holidaysLocation
                    , Convert.ToInt32(TimeTrackLogic.Logic.Parameters.ParametersDto.UseHourPackage)
                    , 0
                    , "0"
                    , String.Empty //vacationProcessingType
                    , 0
                    , 0
                    , 0
                    , String.Empty
                    , 0
                    , "1"
                    , 0
                    , "" // AdmissionDate
                    , "" // GroupDepartment
                    , "" // PhotoPath
                    , AppIdentifiers.idCity.ToString()
                    , TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays
                    , new DateTime(1900, 1, 1)
                    , ""
                    , ""
                    , TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "", true, true, ""
                    , AppIdentifiers.idCostCenter.ToString(), String.Empty, String.Empty, String.Empty, String.Empty
                    , String.Empty, new DateTime(1900, 01, 01)/*startDate*/, new DateTime(1900, 01, 01)/*endDate*/
                    , new DateTime(2100, 12, 31)/*movementStartDate*/, new DateTime(2100, 12, 31)/*movementEndDate*/
                    , false, false
                    , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                    , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                    , false, false, true, String.Empty, true, true, String.Empty);
                // A result of "-1" counts as a failure; any other value adds to the count in the
                // success message.
                if (result != "-1")
                    count++;
            }

            // The refresh runs once after all rows are written, not once per row.
            RefreshEmployeesDepartmentsData(true);

            string logPT = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "PT"), "Sendys");
            string logEN = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "EN"), "Sendys");
            string logFR = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "FR"), "Sendys");
            string logES = string.Format(Shared.Rm_GetString("ImportEmployeesIntegration", "ES"), "Sendys");

            var Core = TimeTrackLogic.Logic.Core;
            Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, logPT, logEN, logFR, logES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The message reports only successful rows, so rows that failed are missing from the
            // count without being named.
            ShowAlertBox(global::track.resources.Resources.Localization.Resx.DateAdded + " " + count + " " + global::track.resources.Resources.Localization.Resx.OfficialsSuccessfully, "Success", "");
        }

        private void processDocument(System.Collections.ArrayList readedLines)
        {
            foreach (string line in readedLines)
            {
                // Fields are cut by fixed positions: CodFirma 0-3, AnoFirma 4-7, NumEmp 8-16, name
                // 17-76, Dep 77-84, SubDep 85-92, admission 93-102, dismissal 103-112, situation
                // 113-114 and last change 115-133. Each field is trimmed, so padding spaces are
                // dropped.
                string codFirma = line.Substring(0, 4).Trim();
                string anoFirma = line.Substring(4, 4).Trim();
                string numEmp = line.Substring(8, 9).Trim();
                string nomeEmployee = line.Substring(17, 60).Trim();
                string Dep = line.Substring(77, 8).Trim();
                string sudDep = line.Substring(85, 8).Trim();
                string dataAdmissao = line.Substring(93, 10).Trim();
                string dataDemissao = line.Substring(103, 10).Trim();
                string codSituacaoEmp = line.Substring(113, 2).Trim();
                string ultimaAlteracao = line.Substring(115, 19).Trim();
                // The login takes everything from position 134 to the end of the line. A line
                // shorter than 134 characters makes Substring throw, and rows added from earlier
                // lines stay in the table.
                string loginUltimaAlteracao = line.Substring(134, line.Length - 134).Trim();

                dtExcel7.Rows.Add(new Object[] { codFirma, anoFirma, numEmp, nomeEmployee, Dep, sudDep, dataAdmissao, dataDemissao,
                    codSituacaoEmp, ultimaAlteracao, loginUltimaAlteracao });
            }
        }

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Only the file name part of the upload is kept and placed under the temporary folder,
            // so a client-side folder path cannot change where the file is saved.
            SendysImportFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(SendysImportFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // The import button is enabled before the file is read, and stays enabled when parsing
            // fails.
            ButtonImport.Enabled = true;

            try
            {
                System.Collections.ArrayList readedLines = CsvHelper.ReadCSVText(SendysImportFileName);
                // Rows from an earlier consult are cleared so the grid and the import hold only
                // the current file.
                dtExcel7.Rows.Clear();
                processDocument(readedLines);

                ASPxGridView1.DataSource = dtExcel7;
                ASPxGridView1.DataBind();
            }
            catch (Exception)
            {
                // Any read or parse failure, including a line too short for the fixed layout,
                // shows the same incoherent-file message.
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorLoadingEmployeesFileIncoherent, "Error", "");
            }
        }
    }
}
