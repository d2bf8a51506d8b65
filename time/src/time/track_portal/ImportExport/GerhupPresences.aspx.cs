/*
 * Builds a presence report for the employees and dates picked on the page, shows it in a grid and
 * can save it as an Excel file for download. A search reads each employee's daily work summaries
 * and movements and writes a row for each worked time found before the scheduled entry or after
 * the scheduled exit. It then adds the absences marked as counting as presence. The rows go into a
 * string-only DataTable held in the session, which later postbacks bind to the grid and the export
 * reads. The export copies that table into a new sheet, in the column order it expects, with two
 * more columns when the extra-fields box is checked.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using ClosedXML.Excel;
using DataLayer;
using DevExpress.Utils;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using Resources = track.resources.Resources.Localization.Resx;
using static track.application.Logic.Shared;

namespace time.track_portal.ImportExport
{
    public partial class GerhupPresences : BasePageExtended
    {
        /// <summary>The table built by the last search, kept in the session for postbacks and the export.</summary>
        private System.Data.DataTable finalResult
        {
            get => GetSessionValue<System.Data.DataTable>("GerhupPresencesfinalResult");
            set => SetSessionValue("GerhupPresencesfinalResult", value);
        }

        /// <summary>
        /// Runs on every request, so the grid is rebound from the session table whenever one
        /// exists.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page stops when ValidateUserAccess returns false. Outside the cloud, the
            // licence's exportation module flag is what gets passed. In the cloud, true is passed.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;
            loadLanguageResources();
            // The employee list is cleared on each request and filled again by loadData only when
            // a search runs, so it never carries over between postbacks.
            listEmployees = "";
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("GerhupPresences");
                // The date pickers start from the filter dates last stored by a search, so a
                // return visit shows the same range.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                // On callbacks and postbacks the table built by the last search is bound again.
                // Otherwise the grid would lose its rows between requests.
                if (finalResult != null)
                {
                    ASPxGridView1.DataSource = finalResult;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.ImportExport, Resources.GerhupPresences);
            SetActiveMenuItems("ParentImportExport", "GerhupPresences");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resources.GerhupPresences;
            ASPxLabel1.Text = Resources.EndDate + ":";
            ASPxLabel5.Text = Resources.StartDate + ":";
            ASPxLabel2.Text = Resources.Employees + ":";
            ButtonImport.Text = Resources.Consult;
            ButtonCreate.Text = Resources.CreateFile;
            ASPxCheckBoxDiscount.Text = Resources.ExportExtraFields;
        }

        /// <summary>
        /// The first load only creates an empty table, so the grid and the export see zero rows
        /// until a search runs.
        /// </summary>
        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Replaces the session table with a new empty one. All later reads use these column names,
        /// and the grid and BuildConfFile look the columns up by them.
        /// </summary>
        private void BuildFinalTable()
        {
            finalResult = new DataTable();
            finalResult.Rows.Clear();
            finalResult.Columns.Clear();
            finalResult.Columns.Add("professionalSituation", typeof(string));
            finalResult.Columns.Add("beginDate", typeof(string));
            finalResult.Columns.Add("endDate", typeof(string));
            finalResult.Columns.Add("code", typeof(string));
            finalResult.Columns.Add("hours", typeof(string));
            finalResult.Columns.Add("beginTime", typeof(string));
            finalResult.Columns.Add("endTime", typeof(string));
            finalResult.Columns.Add("compensation", typeof(string));
            finalResult.Columns.Add("fundament", typeof(string));
            finalResult.Columns.Add("name", typeof(string));
            finalResult.Columns.Add("comments", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An equal start and end date is allowed, and only an end before the start is
            // rejected.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.TheStartDateMayNotExceedTheEndDate);
                return;
            }

            // The chosen range is stored for later visits before the search runs, so it is kept
            // even if the search fails.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            try
            {
                // The table is rebuilt before each search so rows from an earlier search are never
                // mixed in.
                BuildFinalTable();
                loadData();
                // The selection is a comma-separated string. Each entry is trimmed and stripped of
                // single quotes, and anything that does not parse as a GUID is dropped, so an
                // empty selection gives an empty list.
                var listIdEmployees = listEmployees.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => Guid.TryParse(x, out _))
                    .Select(Guid.Parse)
                    .ToList();

                // Summaries are requested from the start date's midnight up to the value
                // AppConstants.GetEndDay gives for the end date.
                var resultWorkResume = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(listIdEmployees, ASPxDateEdit1.Date.Date,
                    AppConstants.GetEndDay(ASPxDateEdit2.Date), false, false, true, true);
                if (resultWorkResume != null && resultWorkResume.Count > 0)
                {
                    bool absencesLoaded = false;
                    foreach (var resume in resultWorkResume)
                    {
                        // The date text is the same for each row built from this summary, for
                        // example 05.03.2024.
                        string date = resume.WorkResume.Date.ToString("dd.MM.yyyy");
                        DateTime dateTime = resume.WorkResume.Date;
                        string firstEntry = "";
                        string lastExit = "";
                        // The code is left-padded with zeros to four characters, for example "12"
                        // becomes "0012". A missing code becomes "0000", and a code of four or
                        // more characters is kept as it is.
                        string code = resume.WorkResume.ValidationObs ?? string.Empty; // a day never validated has none
                        while (code.Length < 4)
                        {
                            code = "0" + code;
                        }

                        string Compensation = resume.WorkResume.Compensation;
                        string Fundament = resume.WorkResume.Fundament;
                        bool isHoliday = resume.WorkResume.IsHoliday;

                        DataTable auxTable = new DataTable();
                        // The call fills auxTable through the ref parameter, and only its first
                        // row is read below for the day's schedule. The returned movements are
                        // then compared against that schedule.
                        var timesTampsFromDate = TimeTrackLogic.Logic.Core.GetMovimentsFromDate(dateTime, resume.WorkResume.IdEmployee.ToString(), true,
                            DateTime.Now, DateTime.Now, DateTime.Now, false, ref auxTable);

                        // Holidays and days with no schedule row produce no movement rows, but
                        // they still reach the absence step below.
                        if (auxTable is { Rows.Count: > 0 } && !isHoliday)
                        {
                            DateTime entryHour = Convert.ToDateTime(auxTable.Rows[0]["entryHour"]);
                            // Only the time of day is taken from the schedule and put on the
                            // summary's date, so later comparisons with the real punch times use
                            // the same day.
                            entryHour = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);
                            DateTime exitHour = Convert.ToDateTime(auxTable.Rows[0]["exitHour"]);
                            exitHour = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);
                            DateTime auxEntryHour = entryHour;
                            DateTime auxExitHour = exitHour;
                            // With the tolerance setting on, the entry threshold moves earlier by
                            // the time of day in startEntryHour and the exit threshold moves later
                            // by stopExitHour. For example, entry 09:00 with 00:15 gives 08:45,
                            // and exit 18:00 with 00:10 gives 18:10.
                            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)
                            {
                                DateTime startEntryHour = Convert.ToDateTime(auxTable.Rows[0]["startEntryHour"]);
                                DateTime stopExitHour = Convert.ToDateTime(auxTable.Rows[0]["stopExitHour"]);

                                auxEntryHour = auxEntryHour.AddHours(-startEntryHour.Hour);
                                auxEntryHour = auxEntryHour.AddMinutes(-startEntryHour.Minute);
                                auxEntryHour = auxEntryHour.AddSeconds(-startEntryHour.Second);

                                auxExitHour = auxExitHour.AddHours(stopExitHour.Hour);
                                auxExitHour = auxExitHour.AddMinutes(stopExitHour.Minute);
                                auxExitHour = auxExitHour.AddSeconds(stopExitHour.Second);
                            }

                            // The thresholds are rebuilt on the summary's date with only their
                            // time of day kept.
                            auxEntryHour = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, auxEntryHour.Hour, auxEntryHour.Minute,
                                auxEntryHour.Second);

                            auxExitHour = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, auxExitHour.Hour, auxExitHour.Minute,
                                auxExitHour.Second);

                            if (timesTampsFromDate != null)
                            {
                                foreach (var timestamp in timesTampsFromDate)
                                {
                                    var realHourEntry = timestamp.Date;
                                    // Movement types are compared as strings against the entry
                                    // identifiers, and then against the exit identifiers in the
                                    // branch below. Movements of any other type add no row.
                                    if (timestamp.MovimentType.ToString() == AppIdentifiers.idMovimentsTypeEntryExtraHours.ToString() ||
                                        timestamp.MovimentType.ToString() == AppIdentifiers.idMovimentsTypeEntryWork.ToString())
                                    {
                                        // An entry punch earlier than the threshold gives a row
                                        // from the real punch to the scheduled entry, not to the
                                        // threshold. With entry 09:00, tolerance 00:15 and a punch
                                        // at 08:30, the row is 08:30–09:00. A punch at 08:50 adds
                                        // nothing.
                                        if (realHourEntry < auxEntryHour)
                                        {
                                            firstEntry = realHourEntry.ToString("HH:mm");
                                            lastExit = entryHour.ToString("HH:mm");
                                            int insertPos = finalResult.Rows.Count;
                                            // Times are compared at minute precision, so a gap
                                            // that rounds to the same HH:mm adds no row. For
                                            // example, a scheduled entry of 09:00:30 and a punch
                                            // at 09:00:10 both give "09:00".
                                            if (firstEntry != lastExit)
                                            {
                                                finalResult.Rows.Add();
                                                finalResult.Rows[insertPos]["professionalSituation"] = resume.Employee.NumberProfessionalSituationDecrypt;
                                                finalResult.Rows[insertPos]["beginDate"] = date;
                                                finalResult.Rows[insertPos]["endDate"] = date;
                                                finalResult.Rows[insertPos]["code"] = code;
                                                finalResult.Rows[insertPos]["hours"] = "";
                                                finalResult.Rows[insertPos]["beginTime"] = firstEntry;
                                                finalResult.Rows[insertPos]["endTime"] = lastExit;
                                                finalResult.Rows[insertPos]["compensation"] = Compensation;
                                                finalResult.Rows[insertPos]["fundament"] = Fundament;
                                                finalResult.Rows[insertPos]["name"] = resume.Employee.Name;
                                                finalResult.Rows[insertPos]["comments"] = "";
                                            }
                                        }
                                    }
                                    else if (timestamp.MovimentType.ToString() == AppIdentifiers.idMovimentsTypeExitExtraHours.ToString() ||
                                             timestamp.MovimentType.ToString() == AppIdentifiers.idMovimentsTypeExitWork.ToString())
                                    {
                                        // An exit punch later than the threshold gives a row from
                                        // the scheduled exit to the real punch. With exit 18:00,
                                        // tolerance 00:10 and a punch at 18:30, the row is
                                        // 18:00–18:30.
                                        if (realHourEntry > auxExitHour)
                                        {
                                            firstEntry = exitHour.ToString("HH:mm");
                                            lastExit = realHourEntry.ToString("HH:mm");
                                            int insertPos = finalResult.Rows.Count;
                                            if (firstEntry != lastExit)
                                            {
                                                finalResult.Rows.Add();
                                                finalResult.Rows[insertPos]["professionalSituation"] = resume.Employee.NumberProfessionalSituationDecrypt;
                                                finalResult.Rows[insertPos]["beginDate"] = date;
                                                finalResult.Rows[insertPos]["endDate"] = date;
                                                finalResult.Rows[insertPos]["code"] = code;
                                                finalResult.Rows[insertPos]["hours"] = "";
                                                finalResult.Rows[insertPos]["beginTime"] = firstEntry;
                                                finalResult.Rows[insertPos]["endTime"] = lastExit;
                                                finalResult.Rows[insertPos]["compensation"] = Compensation;
                                                finalResult.Rows[insertPos]["fundament"] = Fundament;
                                                finalResult.Rows[insertPos]["name"] = resume.Employee.Name;
                                                finalResult.Rows[insertPos]["comments"] = "";
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Absences are read only once, during the first summary, for the whole
                        // range and all selected employees. The later passes get null and add
                        // nothing, which keeps absence rows from being repeated for each summary.
                        // The end is the last second of the end date, for example 31.01 23:59:59.
                        var absence = absencesLoaded ? null : TimeTrackLogic.DbMethods.GetEmployeesAbsencesByList(listEmployees, ASPxDateEdit1.Date.Date,
                            ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                        absencesLoaded = true;
                        if (absence != null && absence.Rows.Count > 0)
                        {
                            for (int i = 0; i < absence.Rows.Count; i++)
                            {
                                // Only absences flagged to count as presence become rows, and the
                                // others are skipped.
                                if (Convert.ToBoolean(absence.Rows[i]["countAsPresence"]))
                                {
                                    int insertPos = finalResult.Rows.Count;
                                    int hours = Convert.ToInt32(absence.Rows[i]["hours"]);
                                    int minutes = Convert.ToInt32(absence.Rows[i]["minutes"]);
                                    DateTime startDate = Convert.ToDateTime(absence.Rows[i]["startDate"]);
                                    DateTime endDate = Convert.ToDateTime(absence.Rows[i]["endDate"]);

                                    // Each absence row takes its own start and end dates and
                                    // times, and these can span several days, unlike the movement
                                    // rows.
                                    date = startDate.ToString("dd.MM.yyyy");
                                    string endDateAux = endDate.ToString("dd.MM.yyyy");
                                    firstEntry = startDate.ToString("HH:mm");
                                    lastExit = endDate.ToString("HH:mm");

                                    // When the absence is 6 or 7 hours with zero minutes, the
                                    // begin and end times are left blank, so the row carries dates
                                    // only.
                                    if (hours == 6 || hours == 7)
                                    {
                                        if (minutes == 0)
                                        {
                                            firstEntry = "";
                                            lastExit = "";
                                        }
                                    }

                                    // The absence reason code is padded to four characters in the
                                    // same way as the summary code.
                                    string codeAbsence = absence.Rows[i]["codereason"].ToString();
                                    while (codeAbsence.Length < 4)
                                    {
                                        codeAbsence = "0" + codeAbsence;
                                    }

                                    // A row with blank times is always added. A row with times is
                                    // added only when the start and end differ at minute
                                    // precision.
                                    if ((firstEntry == "" && lastExit == "") || firstEntry != lastExit)
                                    {
                                        finalResult.Rows.Add();
                                        finalResult.Rows[insertPos]["professionalSituation"] = absence.Rows[i]["numberProfessionalSituation"];
                                        finalResult.Rows[insertPos]["beginDate"] = date;
                                        finalResult.Rows[insertPos]["endDate"] = endDateAux;
                                        finalResult.Rows[insertPos]["code"] = codeAbsence;
                                        finalResult.Rows[insertPos]["hours"] = "";
                                        finalResult.Rows[insertPos]["beginTime"] = firstEntry;
                                        finalResult.Rows[insertPos]["endTime"] = lastExit;
                                        finalResult.Rows[insertPos]["compensation"] = "";
                                        finalResult.Rows[insertPos]["fundament"] = "";
                                        finalResult.Rows[insertPos]["name"] = absence.Rows[i]["emplName"];
                                        finalResult.Rows[insertPos]["comments"] = absence.Rows[i]["comments"];
                                    }
                                }
                            }
                        }
                    }
                }

                // The audit entry is written in four languages. Each localized template is filled
                // with the page name, the selected tree text and the two date texts.
                var returnPT = Rm_GetString("ConsultMoviments", "PT");
                var returnEN = Rm_GetString("ConsultMoviments", "EN");
                var returnFR = Rm_GetString("ConsultMoviments", "FR");
                var returnES = Rm_GetString("ConsultMoviments", "ES");
                var nomePT = Rm_GetString("GerhupPresences", "PT");
                var nomeEN = Rm_GetString("GerhupPresences", "EN");
                var nomeFR = Rm_GetString("GerhupPresences", "FR");
                var nomeES = Rm_GetString("GerhupPresences", "ES");

                var resultingPT = string.Format(returnPT, nomePT, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                var resultingEN = string.Format(returnEN, nomeEN, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                var resultingFR = string.Format(returnFR, nomeFR, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                var resultingES = string.Format(returnES, nomeES, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, resultingPT, resultingEN, resultingFR, resultingES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The grid is bound only after the audit entry, so an error in the audit step
                // leads to the catch block and an empty grid.
                ASPxGridView1.DataSource = finalResult;
                ASPxGridView1.DataBind();
            }
            catch (Exception ex)
            {
                // Errors are logged and the partial result is discarded, so the grid shows an
                // empty table and nothing incomplete can be exported.
                AppLog.Log.Error("", ex);
                BuildFinalTable();
                ASPxGridView1.DataSource = finalResult;
                ASPxGridView1.DataBind();
            }
        }

        /// <summary>
        /// Reads the selected employee IDs from the selection tree into the field that
        /// ButtonImport_Click parses and passes to the absence query.
        /// </summary>
        private void loadData()
        {
            listEmployees = SelectionTree.GetSelectedIdEmployeesList();
        }

        /// <summary>
        /// The export works on the last search's session table, so a search must run first. With
        /// zero rows the user is warned and no file is created.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (finalResult.Rows.Count == 0)
            {
                ShowAlertBox(Resources.TheTableHasNoData);
                return;
            }

            BuildConfFile();
        }

        /// <summary>
        /// Copies the session table into a new workbook, saves it under the downloads folder and
        /// opens its download URL in a new browser window. The export action is then audited and a
        /// success alert is shown.
        /// </summary>
        private void BuildConfFile()
        {
            try
            {
                // The file name is fixed, so each export is saved in its own subfolder of the
                // downloads folder.
                string auxFileName = "S02_002_Presencas_v1.0_TP.xlsx";
                string exportFolder = Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(Path.Combine(TimeTrackLogic.DownloadsPath, exportFolder));
                string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, exportFolder, auxFileName);
                AppLog.Log.Debug("FileName: " + auxFileName);
                XLWorkbook wb = new XLWorkbook();
                DataTable table = new DataTable();
                // The headers are the export format's own labels. Rows are added by position, so
                // the values below must follow this column order.
                table.Columns.Add("Sit.Prof", typeof(string));
                table.Columns.Add("Início", typeof(string));
                table.Columns.Add("Real", typeof(string));
                table.Columns.Add("GeRHuP", typeof(string));
                table.Columns.Add("Hora de ausência", typeof(string));
                table.Columns.Add("Inicio", typeof(string));
                table.Columns.Add("Fim", typeof(string));
                table.Columns.Add("Tipo compensação", typeof(string));
                table.Columns.Add("Fundamento", typeof(string));
                // The name and comment columns are added only when the extra-fields box is
                // checked, and the row values below follow the same choice.
                if (ASPxCheckBoxDiscount.Checked)
                {
                    table.Columns.Add("Nome", typeof(string));
                    table.Columns.Add("Justificação", typeof(string));
                }

                for (int i = 0; i < finalResult.Rows.Count; i++)
                {
                    if (ASPxCheckBoxDiscount.Checked)
                    {
                        table.Rows.Add(finalResult.Rows[i]["professionalSituation"].ToString(),
                            finalResult.Rows[i]["beginDate"].ToString(),
                            finalResult.Rows[i]["endDate"].ToString(),
                            finalResult.Rows[i]["code"].ToString(),
                            finalResult.Rows[i]["hours"].ToString(),
                            finalResult.Rows[i]["beginTime"].ToString(),
                            finalResult.Rows[i]["endTime"].ToString(),
                            finalResult.Rows[i]["compensation"].ToString(),
                            finalResult.Rows[i]["fundament"].ToString(),
                            finalResult.Rows[i]["name"].ToString(),
                            finalResult.Rows[i]["comments"].ToString()
                        );
                    }
                    else
                    {
                        table.Rows.Add(finalResult.Rows[i]["professionalSituation"].ToString(),
                            finalResult.Rows[i]["beginDate"].ToString(),
                            finalResult.Rows[i]["endDate"].ToString(),
                            finalResult.Rows[i]["code"].ToString(),
                            finalResult.Rows[i]["hours"].ToString(),
                            finalResult.Rows[i]["beginTime"].ToString(),
                            finalResult.Rows[i]["endTime"].ToString(),
                            finalResult.Rows[i]["compensation"].ToString(),
                            finalResult.Rows[i]["fundament"].ToString()
                        );
                    }
                }

                // The table becomes the first sheet, under the same name as the file without its
                // extension. The column widths are then fitted to their contents.
                wb.Worksheets.Add(table, "S02_002_Presencas_v1.0_TP");
                wb.Worksheet(1).Columns().AdjustToContents();
                wb.SaveAs(filePath);

                FileInfo info = new FileInfo(filePath);
                // The download window is opened only when the saved file is found on disk.
                if (info.Exists)
                {
                    // The URL is built from the downloads URL, the new subfolder and the file
                    // name, in the same layout used for the path on disk.
                    string arquivoUrl = TimeTrackLogic.DownloadsUrl + exportFolder + "/" + info.Name;
                    // The script runs in the browser after this postback and opens the file in a
                    // new window.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + arquivoUrl + "','_blank');", true);
                }

                var returnPT = Rm_GetString("ExportFilesIntegration", "PT");
                var returnEN = Rm_GetString("ExportFilesIntegration", "EN");
                var returnFR = Rm_GetString("ExportFilesIntegration", "FR");
                var returnES = Rm_GetString("ExportFilesIntegration", "ES");
                var nomePT = Rm_GetString("GerhupPresences", "PT");
                var nomeEN = Rm_GetString("GerhupPresences", "EN");
                var nomeFR = Rm_GetString("GerhupPresences", "FR");
                var nomeES = Rm_GetString("GerhupPresences", "ES");

                // The export templates take one argument, the page name, in each of the four
                // languages.
                var resultingPT = string.Format(returnPT, nomePT);
                var resultingEN = string.Format(returnEN, nomeEN);
                var resultingFR = string.Format(returnFR, nomeFR);
                var resultingES = string.Format(returnES, nomeES);

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, resultingPT, resultingEN, resultingFR, resultingES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                ShowAlertBox(Resources.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // On any error the user sees an error alert and the exception is logged.
                ShowAlertBox(Resources.ErrorCreatingFile, "Error");
                AppLog.Log.Error("", ex);
            }
        }
    }
}
