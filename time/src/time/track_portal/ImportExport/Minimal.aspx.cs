/*
 * Imports employees from a CSV file in three steps tied together by session and page state. The
 * upload control saves the file under tempPath and keeps its full path in the MinimalFileName
 * session value; the consult button parses that file into dtExcel8 and shows it; the import button
 * creates or updates one employee per row. Before importing, the delete button lets the user drop
 * the focused row. The import matches rows to existing employees by number, calls either the
 * update routine or the full create routine, refreshes the cached employee data and writes an
 * audit entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.infrastructure.export.Helpers;
using track.application.Models;
using track.application.Services;
using track.infrastructure.logging;
using track.domain;
using track.domain.Constants;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.migration;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    [DesignerCategory("ASP")]
    public class Minimal : BasePageExtended
    {
        #region "Definições Iniciais"
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonConsult;
        protected ASPxButton ASPxButton1;
        protected ASPxUploadControl UploadControl;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ASPxButton9;

        /// <summary>
        /// The value is stored in session so that the path saved during the upload callback is
        /// still there when the consult button posts back.
        /// </summary>
        public string MinimalFileName
        {
            get { return GetSessionValue<string>("MinimalFileName"); }
            set { SetSessionValue("MinimalFileName", value); }
        }
        #endregion

        /// <summary>
        /// Uses the same access rule as the Excel export page. On the first GET the placeholder
        /// table is created and the temp path prepared; later requests rebind whatever dtExcel8
        /// holds and make the grid visible.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Minimal", "");
                LoadInitialData();
                UpdateTempPath();
            }
            else
            {
                if (dtExcel8 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel8;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.Minimal);
            SetActiveMenuItems("ParentImportExport", "Minimal");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.Minimal;

            ASPxButton9.Text = Resources.Localization.Resx.Delete.ToString();
            ASPxButton1.Text = Resources.Localization.Resx.Import.ToString();
        }

        /// <summary>
        /// This empty schema only lets the grid bind before a file is consulted. The consult step
        /// replaces the table with the CSV columns, which are the ones the import reads.
        /// </summary>
        private void LoadInitialData()
        {
            dtExcel8 = new DataTable();
            dtExcel8.Columns.Add("id", typeof(int));
            dtExcel8.Columns.Add("year", typeof(int));
            dtExcel8.Columns.Add("month", typeof(int));
            dtExcel8.Columns.Add("day", typeof(int));
            dtExcel8.Columns.Add("employee", typeof(string));
            dtExcel8.Columns.Add("emplName", typeof(string));
            dtExcel8.Columns.Add("schedule", typeof(string));
            dtExcel8.Columns.Add("idSchedule", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // With no consulted rows there is nothing to import, so the user is told to view the
            // file first.
            if (dtExcel8.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoStaffToImportPleaseViewTheFirst, "Error");
                return;
            }

            // The first pass maps each employee number from the file to the idEmployees of an
            // existing employee. The second pass can then choose between updating and creating
            // without querying again.
            Hashtable htEmployeesNumbers = new Hashtable();

            for (int i = 0; i < dtExcel8.Rows.Count; i++)
            {
                int idNumber = Convert.ToInt32(dtExcel8.Rows[i]["Efectv"]);
                DataTable emplData = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(idNumber, false, false);
                if (emplData != null && emplData.Rows.Count != 0) htEmployeesNumbers.Add(idNumber, emplData.Rows[0]["idEmployees"]);
            }

            int numEmployyesImported = 0;

            for (int i = 0; i < dtExcel8.Rows.Count; i++)
            {
                int idNumber = Convert.ToInt32(dtExcel8.Rows[i]["Efectv"]);
                string work_number = dtExcel8.Rows[i]["rhEmployeeNumber"].ToString();
                string name = dtExcel8.Rows[i]["Nome"].ToString();
                DateTime admissionDate = Convert.ToDateTime(dtExcel8.Rows[i]["DataAdmissao"]);
                // Only the digits of TipoHor are kept, and they become the time-zone id: a value
                // like T12 gives 12. Non-digit characters make Convert.ToInt32 throw and are
                // skipped by the empty catch.
                char[] chars = dtExcel8.Rows[i]["TipoHor"].ToString().ToCharArray();

                string sIdTimeZone = string.Empty;
                foreach (char c in chars)
                {
                    try
                    {
                        int num = Convert.ToInt32(c.ToString());
                        sIdTimeZone += num.ToString();
                    }
                    catch (Exception) { }
                }

                int idTimeZone = Convert.ToInt32(sIdTimeZone);

                // A known number is updated with its name, admission date and time zone; a return
                // value of 0 counts as imported.
                if (htEmployeesNumbers.ContainsKey(idNumber))
                {
                    string sID = htEmployeesNumbers[idNumber].ToString();

                    if (TimeTrackLogic.DbMethods.UpdateEmployee(idNumber, name, admissionDate, idTimeZone.ToString(), sID) == 0)
                    {
                        numEmployyesImported++;
                    }
                }
                else
                {
                    // An unknown number creates a new employee with the default department, city,
                    // country, nationality, profile, academic degree and cost center ids. The
                    // short name is the first 8 characters of the name, so ABCDEFGHIJ becomes
                    // ABCDEFGH. The hour-package and holiday settings come from the global
                    // parameters. Any result other than -1 counts as imported.
                    if (TimeTrackLogic.DbMethods.AddOrUpdateEmployee(
                        idNumber, name, 
                        0, 0, 
                        default(System.DateTime), 
                        AppIdentifiers.idDepartment.ToString(), "-1", "-1", default(System.DateTime), AppIdentifiers.idCity.ToString(), "-1", AppIdentifiers.idCountry.ToString(),
                        admissionDate,
                        AppIdentifiers.idNationality.ToString(), 
                        string.Empty, string.Empty, string.Empty, // married, children, license no
                        AppIdentifiers.idCity.ToString(), AppIdentifiers.idCountry.ToString(), // cardCity, cardCountry
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, // position entity, position section
                        "0", "Imagem_default.svg", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, // phone, treatment, legacycode, microsoft code, autodesk code, position code, profession category
                        true, string.Empty, "", true, // status, email, login password, accessAndroid
                        AppIdentifiers.idProfile.ToString(), "-1", AppIdentifiers.idAcademicDegree.ToString(), 
                        "Full-Time", name.Length > 8 ? name.Remove(8) : name, 
                        1, // PersonalCode
                        idTimeZone.ToString(), work_number, string.Empty, // GroupEmployee, workingcode
                        Convert.ToInt32(TimeTrackLogic.Logic.Parameters.ParametersDto.UseHourPackage), 
                        0, // hourPackage
                        "0", "", // AutomaticScheduleLastDate, immediateSupervisor
                        0, 4, 0, string.Empty, // SmallAbsencesTolerance, SmallAbsencesGracePeriod, clockingtype, Code
                        0, "1", // ExpectedEntryRestDuration, id Worklocation
                        0, "", "", "", // TimeRecordWidth, badgeld, loginandroid, passwordandroid
                        AppIdentifiers.idCity.ToString(), // Autocity 
                        TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, // AcceptHolidays
                        new DateTime(1900, 1, 1), // AcceptHolidaysStartDate
                        "", "", // AcceptHolidaysMaxNumberHoursNoFlexibilization, AcceptHolidaysPayDay
                        TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours, 
                        false, // AcceptHolidaysFlexibilization
                        0,0,0, //AcceptHolidaysDaysSeven, AcceptHolidaysDaysEight, AcceptHolidaysFlexibilizationDth
                        false, false, // AbsenceHoliday, holidayChoice
                        "", // authenticationlevel
                        true, true, "", // blockParameterizationPayday, signalR, signalRId
                        AppIdentifiers.idCostCenter.ToString(), // CostCenter
                        "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "", // admissiondate,fromtw, acctype, turntype,tolerances, actentity, actsection...
                        "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", // actcc, codeturn, nameturn, codcategory, namecategory
                        false,//aAutoScheduleLockDate
                        false,//autoFitPeriod
                        true, "", // payDay, parameterizationLockDate, hourBlockRecord
                        true, true, "" // confirmLocations, fullscorebeat, emplPhoto
                        ) != "-1") // error
                    {
                        numEmployyesImported++;
                    }
                }
            }

            // The cached employee and department data is refreshed after the loop. The count in
            // the final message includes only rows whose save reported success.
            RefreshEmployeesDepartmentsData(true);

            // The audit text uses the same key in four languages, with CSV Minimal as the source
            // argument.
            string description = string.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesIntegration", "PT"), "CSV Minimal");
            string descriptionEN = string.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesIntegration", "EN"), "CSV Minimal");
            string descriptionFR = string.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesIntegration", "FR"), "CSV Minimal");
            string descriptionES = string.Format(global::track.application.Logic.Shared.Rm_GetString("ImportEmployeesIntegration", "ES"), "CSV Minimal");
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, description, descriptionEN, descriptionFR, descriptionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ShowAlertBox(Resources.Localization.Resx.DateAdded.ToString()
                   + " " + numEmployyesImported + " " + Resources.Localization.Resx.OfficialsSuccessfully.ToString(), "Success");
        }
        protected void ASPxButton9_Click(object sender, EventArgs e)
        {
            try
            {
                #region "Apagar apenas uma linha"
                // Only the focused grid row is removed, and an index of -1 means no row has focus.
                // GetDataRow returns the underlying DataRow of dtExcel8, so removing it changes
                // what the import will process.
                int i = ASPxGridView1.FocusedRowIndex;

                if (i != -1)
                {
                    string idWeek = Convert.ToString(ASPxGridView1.GetRowValues(i, "Efectv"));
                    string name = Convert.ToString(ASPxGridView1.GetRowValues(i, "Nome"));
                    DataRow focusedRow = ASPxGridView1.GetDataRow(i);
                    if (focusedRow != null) dtExcel8.Rows.Remove(focusedRow);
                    ASPxGridView1.DataSource = dtExcel8;
                    ASPxGridView1.DataBind();

                    // The audit entry names the employee whose row was removed. Any exception in
                    // this handler is swallowed without a message.
                    string description = string.Format(global::track.application.Logic.Shared.Rm_GetString("DailyPlan", "PT") + " {0}", name);
                    string descriptionEN = string.Format(global::track.application.Logic.Shared.Rm_GetString("DailyPlan", "EN") + " {0}", name);
                    string descriptionFR = string.Format(global::track.application.Logic.Shared.Rm_GetString("DailyPlan", "FR") + " {0}", name);
                    string descriptionES = string.Format(global::track.application.Logic.Shared.Rm_GetString("DailyPlan", "ES") + " {0}", name);
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeDelete, description, descriptionEN, descriptionFR, descriptionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
                #endregion
            }
            catch (Exception) { }
        }

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Only the file-name part of the uploaded name is kept and joined to tempPath, so any
            // folder in the client-supplied name is dropped. A second upload replaces the path
            // held in MinimalFileName.
            MinimalFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(MinimalFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the file saved by the upload step. If no upload happened or the file
                // cannot be parsed, the catch shows the incoherent-file alert and dtExcel8 keeps
                // its previous content.
                ArrayList csvdata = CsvHelper.ReadCSVText(MinimalFileName);
                dtExcel8 = CsvHelper.GetCsvData(csvdata, 2);
                ASPxGridView1.DataSource = dtExcel8;
                ASPxGridView1.DataBind();
            }
            catch (Exception)
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorLoadingEmployeesFileIncoherent, "Error");
            }
        }
    }
}
