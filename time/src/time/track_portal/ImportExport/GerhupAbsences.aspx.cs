/*
 * Builds an absence export for the employees picked in the selection tree over a chosen date
 * range. A consult click reads absences and vacations from the database, maps each record to a row
 * of an eleven-column table held in _finalresult33, and binds that table to the grid. A create
 * click writes the same rows to an Excel workbook in a new download folder and opens it in a new
 * window. Page_Load rebinds _finalresult33 on every postback or callback when it is set,
 * listEmployees is filled by loadData just before the queries, and each consult and each export
 * adds a system audit entry in four languages.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using ClosedXML.Excel;

using DevExpress.Web;

using time.track_portal;
using track.application;
using track.application.Logic;
using track.domain;
using track.resources.Resources.Localization;
using track.infrastructure.logging;

namespace time.track_portal.ImportExport
{
    public partial class GerhupAbsences : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The second argument is true when running in the cloud or when the licence enables
            // the exportation module; a null logic object or licence yields false instead of
            // throwing, and when access fails the rest of the load is skipped.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return;
            loadLanguageResources();

            // Reset on every request, so each consult takes the employee list fresh from loadData
            // rather than from a previous request.
            listEmployees = "";
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("GerhupAbsences", "");

                // The pickers start from the filter dates kept on EmployeeDetails, which
                // ButtonImport_Click overwrites, so a later first visit reopens with the last
                // consulted range.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is given the current table again so its rows
                // stay available to the grid between requests.
                if (_finalresult33 != null)
                {
                    ASPxGridView1.DataSource = _finalresult33;
                    ASPxGridView1.DataBind();
                }
            }
        }

        #region Language and Resources

        /// <summary>
        /// Runs on every request, postbacks included, so all texts follow the current localization
        /// resources.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, global::track.resources.Resources.Localization.Resx.GerhupAbsences);
            SetActiveMenuItems("ParentImportExport", "GerhupAbsences");
            ConfigureGridResources(ASPxGridView1);

            //Labels 
            PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.GerhupAbsences;
            // ASPxLabel1 labels the end date picker (ASPxDateEdit2) and ASPxLabel5 the start date
            // picker (ASPxDateEdit1).
            ASPxLabel1.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";

            //Botões
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;

            // This checkbox decides in BuildConfFile whether the name and comments columns are
            // written to the file.
            ASPxCheckBoxDiscount.Text = global::track.resources.Resources.Localization.Resx.ExportExtraFields;
        }
        #endregion

        #region Main Functions

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Replaces _finalresult33 with a new empty table; its column names are the keys used by
        /// ButtonImport_Click and BuildConfFile, so a rename must be made in all three places.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult33 = new System.Data.DataTable();
            _finalresult33.Rows.Clear();
            _finalresult33.Columns.Clear();

            _finalresult33.Columns.Add("professionalSituation");
            _finalresult33.Columns.Add("beginDate");
            _finalresult33.Columns.Add("endDate");
            _finalresult33.Columns.Add("code");
            _finalresult33.Columns.Add("hours");
            _finalresult33.Columns.Add("beginTime");
            _finalresult33.Columns.Add("endTime");
            _finalresult33.Columns.Add("relationship");
            _finalresult33.Columns.Add("familyCode");
            _finalresult33.Columns.Add("name");
            _finalresult33.Columns.Add("comments");
        }

        #endregion

        #region Buttons

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end date earlier than the start is rejected; equal dates give a one-day
            // consult.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate);
                return;
            }
            else
            {
                // Stored only after validation, so an invalid range is never restored on a later
                // first load.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            }

            // A new table each consult, so rows never accumulate across repeated clicks.
            BuildFinalTable();

            try
            {
                loadData();
                
                // The upper bound is the end date's midnight plus one day minus one second, so the
                // whole end day is included: an end date of 31.03 becomes 31.03 23:59:59.
                DataTable absences = TimeTrackLogic.DbMethods.GetEmployeesAbsencesByList(listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);

                if (absences != null && absences.Rows.Count > 0)
                {
                    for (int i = 0; i < absences.Rows.Count; i++)
                    {
                        // Only absences that do not count as presence are exported; a null or
                        // unconvertible value throws and is handled by the catch below, which
                        // discards all rows.
                        bool countAsPresence = Convert.ToBoolean(absences.Rows[i]["countAsPresence"]);

                        if (countAsPresence == false)
                        {
                            // The row about to be appended will sit at the current row count, so
                            // rIndex addresses it after Rows.Add.
                            int rIndex = _finalresult33.Rows.Count;
                            _finalresult33.Rows.Add();

                            int hours = Convert.ToInt32(absences.Rows[i]["hours"]);
                            int minutes = Convert.ToInt32(absences.Rows[i]["minutes"]);

                            DateTime startDate = Convert.ToDateTime(absences.Rows[i]["startDate"]);
                            DateTime endDate = Convert.ToDateTime(absences.Rows[i]["endDate"]);
                            // Dates are written day first with dots, as text, so the grid and the
                            // file show them exactly as formatted here.
                            string stringStartDate = startDate.ToString("dd.MM.yyyy");
                            string stringEndDate = endDate.ToString("dd.MM.yyyy");

                            string hourBegin = startDate.ToString("HH:mm");
                            string hourEnd = endDate.ToString("HH:mm");

                            // dia completo -> não apresenta hora 
                            if (((hours == 6 || hours == 7 || hours == 8) && minutes == 0) || (hourBegin == "00:00" && hourEnd == "23:59") ||
                                ((hourBegin == "00:00") && (hourEnd == "00:00")) || hourBegin == hourEnd)
                            {
                                // Times are blanked when the duration is exactly 6, 7 or 8 hours
                                // with zero minutes, when the span runs 00:00 to 23:59, or when
                                // start and end times are equal, which covers 00:00 to 00:00; for
                                // example 09:00 to 17:00 with 8 hours 0 minutes gives empty times,
                                // while 09:00 to 12:30 with 3 hours 30 minutes keeps them.
                                hourBegin = "";
                                hourEnd = "";
                            }

                            string code = absences.Rows[i]["codereason"].ToString();
                            // Left-pads the reason code with zeros to four characters: "7" becomes
                            // "0007" and "123" becomes "0123"; codes of four or more characters
                            // are kept unchanged.
                            while (code.Length < 4)
                            {
                                code = "0" + code;
                            }

                            _finalresult33.Rows[rIndex]["professionalSituation"] = absences.Rows[i]["numberProfessionalSituation"];
                            _finalresult33.Rows[rIndex]["beginDate"] = stringStartDate;
                            _finalresult33.Rows[rIndex]["endDate"] = stringEndDate;
                            _finalresult33.Rows[rIndex]["code"] = code;
                            // The hours, relationship and familyCode fields are left empty for
                            // both absences and vacations.
                            _finalresult33.Rows[rIndex]["hours"] = "";
                            _finalresult33.Rows[rIndex]["beginTime"] = hourBegin;
                            _finalresult33.Rows[rIndex]["endTime"] = hourEnd;
                            _finalresult33.Rows[rIndex]["relationship"] = "";
                            _finalresult33.Rows[rIndex]["familyCode"] = "";
                            _finalresult33.Rows[rIndex]["name"] = absences.Rows[i]["emplName"];
                            _finalresult33.Rows[rIndex]["comments"] = absences.Rows[i]["comments"];
                        }
                    }
                }

                // > FÉRIAS <
                DataTable vacations = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodAndListEmployees(listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                
                // Vacations use the same inclusive range and employee list as absences, and are
                // appended after all absence rows.
                if (vacations != null && vacations.Rows.Count > 0)
                {
                    for (int i = 0; i < vacations.Rows.Count; i++)
                    {
                        int rIndex = _finalresult33.Rows.Count;
                        _finalresult33.Rows.Add();

                        DateTime startDate = Convert.ToDateTime(vacations.Rows[i]["startDate"]);
                        DateTime endDate = Convert.ToDateTime(vacations.Rows[i]["endDate"]);
                        string stringStartDate = startDate.ToString("dd.MM.yyyy");
                        string stringEndDate = endDate.ToString("dd.MM.yyyy");

                        // Every vacation row gets the fixed code "0107" and no times, and no
                        // presence filter is applied to vacations.
                        string code = "0107";
                        string beginHour = "";
                        string endHour = "";
                        
                        _finalresult33.Rows[rIndex]["professionalSituation"] = vacations.Rows[i]["numberProfessionalSituation"];
                        _finalresult33.Rows[rIndex]["beginDate"] = stringStartDate;
                        _finalresult33.Rows[rIndex]["endDate"] = stringEndDate;
                        _finalresult33.Rows[rIndex]["code"] = code;
                        _finalresult33.Rows[rIndex]["hours"] = "";
                        _finalresult33.Rows[rIndex]["beginTime"] = beginHour;
                        _finalresult33.Rows[rIndex]["endTime"] = endHour;
                        _finalresult33.Rows[rIndex]["relationship"] = "";
                        _finalresult33.Rows[rIndex]["familyCode"] = "";
                        // The vacation query names its columns differently: "name" instead of
                        // "emplName" and "observations" instead of "comments".
                        _finalresult33.Rows[rIndex]["name"] = vacations.Rows[i]["name"];
                        _finalresult33.Rows[rIndex]["comments"] = vacations.Rows[i]["observations"];
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure here is logged, the partial rows are discarded and the user is alerted.
                // The audit entry and the grid binding below still run.
                AppLog.Log.Error("", ex);
                BuildFinalTable();
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData);
            }

            // The consult template is filled in Portuguese, English, French and Spanish with the
            // page name, the selection tree's text and the raw date texts, and the audit is
            // written even after a failed query.
            string auditaction = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("GerhupAbsences", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditaction_EN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("GerhupAbsences", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditaction_FR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("GerhupAbsences", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditaction_ES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("GerhupAbsences", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditaction, auditaction_EN, auditaction_FR, auditaction_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            
            ASPxGridView1.DataSource = _finalresult33;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // The same list string is passed unchanged to both the absence and the vacation
            // queries.
            this.listEmployees = this.SelectionTree.GetSelectedIdEmployeesList();
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Export is refused while the table has no rows, for instance before any consult or
            // after a consult that found nothing or failed.
            if(_finalresult33.Rows.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData);
                return;
            }
            else
            {
                BuildConfFile();
            }
        }
        #endregion

        #region Functions
        private void BuildConfFile()
        {
            try
            {
                // The file name is fixed, so each export is saved in its own subfolder of the
                // downloads folder.
                string fileName = "S02_001_Ausencias_v1.0_TP.xlsx";
                AppLog.Log.Debug("FileName: " + fileName);

                // The "N" format gives 32 hex digits with no hyphens, usable directly as a folder
                // name and as a URL segment.
                string exportFolder = Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(Path.Combine(TimeTrackLogic.DownloadsPath, exportFolder));
                string exportfilepath = Path.Combine(TimeTrackLogic.DownloadsPath, exportFolder, fileName);

                XLWorkbook workbook = new XLWorkbook();

                // Headers here are the column titles of the file; values are added by position, so
                // the order of values in each Rows.Add below must match this header order.
                DataTable oTable = new DataTable();
                oTable.Columns.Add("Sit.Prof");
                oTable.Columns.Add("Início");
                oTable.Columns.Add("Real");
                oTable.Columns.Add("GeRHuP");
                oTable.Columns.Add("Hora de ausência");
                oTable.Columns.Add("Inicio");
                oTable.Columns.Add("Fim");
                oTable.Columns.Add("Parentesco/Relação familiar");
                oTable.Columns.Add("Código do familiar");

                // The two extra columns exist only when the checkbox is checked, and the loop
                // checks the same flag; adding eleven values to a nine-column table would make
                // Rows.Add throw.
                if(ASPxCheckBoxDiscount.Checked)
                {
                    oTable.Columns.Add("Nome");
                    oTable.Columns.Add("Justificação");
                }

                for (int i = 0; i < _finalresult33.Rows.Count; i++)
                {
                    if (ASPxCheckBoxDiscount.Checked)
                    {
                        oTable.Rows.Add(
                            _finalresult33.Rows[i]["professionalSituation"].ToString(),
                            _finalresult33.Rows[i]["beginDate"].ToString(),
                            _finalresult33.Rows[i]["endDate"].ToString(),
                            _finalresult33.Rows[i]["code"].ToString(),
                            _finalresult33.Rows[i]["hours"].ToString(),
                            _finalresult33.Rows[i]["beginTime"].ToString(),
                            _finalresult33.Rows[i]["endTime"].ToString(),
                            _finalresult33.Rows[i]["relationship"].ToString(),
                            _finalresult33.Rows[i]["familyCode"].ToString(),
                            _finalresult33.Rows[i]["name"].ToString(),
                            _finalresult33.Rows[i]["comments"].ToString()
                            );
                    }
                    else
                    {
                        oTable.Rows.Add(
                            _finalresult33.Rows[i]["professionalSituation"].ToString(),
                            _finalresult33.Rows[i]["beginDate"].ToString(),
                            _finalresult33.Rows[i]["endDate"].ToString(),
                            _finalresult33.Rows[i]["code"].ToString(),
                            _finalresult33.Rows[i]["hours"].ToString(),
                            _finalresult33.Rows[i]["beginTime"].ToString(),
                            _finalresult33.Rows[i]["endTime"].ToString(),
                            _finalresult33.Rows[i]["relationship"].ToString(),
                            _finalresult33.Rows[i]["familyCode"].ToString()
                            );
                    }
                }

                // The sheet name repeats the file name without its extension.
                workbook.Worksheets.Add(oTable, "S02_001_Ausencias_v1.0_TP");

                // Worksheet(1) is one-based in ClosedXML and is the only sheet, the one just
                // added.
                workbook.Worksheet(1).Columns().AdjustToContents();

                workbook.SaveAs(exportfilepath);

                FileInfo fExportFile = new FileInfo(exportfilepath);

                if (fExportFile.Exists)
                {
                    // The download URL mirrors the folder layout: DownloadsUrl followed by the
                    // GUID folder and the file name.
                    string downloadUrl = TimeTrackLogic.DownloadsUrl + exportFolder + "/" + fExportFile.Name;
                    // Registered through ScriptManager so the script also runs after a partial
                    // postback inside the update panel.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + downloadUrl + "','_blank');", true);
                }

                // The export audit and the success alert follow whether or not the file check
                // above passed.
                string auditaction = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), Shared.Rm_GetString("GerhupAbsences", "PT"));
                string auditaction_EN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), Shared.Rm_GetString("GerhupAbsences", "EN"));
                string auditaction_FR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), Shared.Rm_GetString("GerhupAbsences", "FR"));
                string auditaction_ES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), Shared.Rm_GetString("GerhupAbsences", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditaction, auditaction_EN, auditaction_FR, auditaction_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // Any failure while building or saving shows the error alert and is logged, and no
                // export audit is written.
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile);
                AppLog.Log.Error("", ex);
            }
        }
        #endregion
    }
}
