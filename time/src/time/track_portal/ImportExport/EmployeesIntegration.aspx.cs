/*
 * Builds an Artsoft2 export of extra hours and absences for the employees chosen in a selection
 * tree over a date range, shows the rows in a grid and writes them to a tab-separated .ASC file
 * for download. The consult button clears the table _finalresultArtsoft and refills it by calling
 * LoadEmployeeData once for each selected employee. The create-file button then reads that same
 * table, so a consult that yields rows has to come first; otherwise the user gets an alert. The
 * radio list value chooses extra hours, absences or both. It is read when rows are built and again
 * when the file is named. Each consult and each export adds a system audit entry in four
 * languages.
 */
namespace time.track_portal.ImportExport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Data;
    using DevExpress.Web;
    using Resources = global::track.resources.Resources;
    using Domain = global::track.domain;
    using Helpers = global::track.domain.Helpers;
    using AppLog = global::track.infrastructure.logging.AppLog;

    /// <summary>
    /// Page behind the Artsoft2 export screen. The controls below are filled by ASP.NET from the
    /// controls with the same IDs in the page markup.
    /// </summary>
    public class Artsoft2 : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonImport;
        protected ASPxLabel ASPxLabel2;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabel5;
        protected ASPxDateEdit ASPxDateEdit1;
        protected ASPxLabel ASPxLabel1;
        protected ASPxDateEdit ASPxDateEdit2;
        protected ASPxLabel ASPxLabel3;
        protected ASPxRadioButtonList ASPxRadioButtonList1;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        protected void Page_Load(object sender, EventArgs e)
        {
            // In cloud mode the module flag is not checked. Otherwise the licence must have
            // ModuleExportation, and a missing logic or licence object counts as false. When
            // access is refused, the page stops here before any setup.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;

            loadLanguageResources();

            // First GET: seed the date pickers from the filters stored on EmployeeDetails and
            // create an empty table. Every later postback or callback skips this.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Artsoft2", "");

                // These stored filters are written back by ButtonImport_Click, so the last
                // consulted range reappears when the page is opened again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters; 
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters; 

                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is bound again to the current table whenever
                // it is not null, so the grid keeps showing the last consulted rows.
                if (_finalresultArtsoft != null)
                {
                    ASPxGridView1.DataSource = _finalresultArtsoft; 
                    ASPxGridView1.DataBind(); 
                }
            }
        }

        /// <summary>
        /// Runs on every request, not only the first, so texts and menu state are set again on each
        /// round trip.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Artsoft2");
            SetActiveMenuItems("ParentImportExport", "Artsoft2");
            ConfigureGridResources(ASPxGridView1);
            ASPxLabel3.Text = Resources.Localization.Resx.ExportType + ":";
            // The three items must stay in this order, with values "0" = all, "1" = extra hours
            // and "2" = absences. LoadEmployeeData and BuildConfFile compare against these values.
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":"; 
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":"; 
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult; 
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile; 
            PageHeaderLabel.Text = "Artsoft2"; 
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Replaces the shared table with a new empty one. All columns are strings, and the column
        /// order here is the field order BuildConfFile writes to the file. Any column added here
        /// must be filled in both row builders in LoadEmployeeData and added to the format string.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresultArtsoft = new DataTable();
            _finalresultArtsoft.Columns.Add("NrEmpr", typeof(string));
            _finalresultArtsoft.Columns.Add("DataEf", typeof(string));
            _finalresultArtsoft.Columns.Add("DataVal", typeof(string));
            _finalresultArtsoft.Columns.Add("Evento", typeof(string));
            _finalresultArtsoft.Columns.Add("EventID", typeof(string));
            _finalresultArtsoft.Columns.Add("HrMinIni", typeof(string));
            _finalresultArtsoft.Columns.Add("HrMinFim", typeof(string));
            _finalresultArtsoft.Columns.Add("TipoUnid", typeof(string));
            _finalresultArtsoft.Columns.Add("NrUni", typeof(string));
            _finalresultArtsoft.Columns.Add("NrUniDec", typeof(string));
            _finalresultArtsoft.Columns.Add("Valor", typeof(string));
            _finalresultArtsoft.Columns.Add("CategDesc", typeof(string));
            _finalresultArtsoft.Columns.Add("EventDesc", typeof(string));
            _finalresultArtsoft.Columns.Add("NrUnidFmt", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end date before the start date is rejected; equal dates give a one-day
            // range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", ""); 
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            
            // The table is rebuilt before loading, so each consult replaces earlier rows instead
            // of adding to them.
            BuildFinalTable();
            loadData();
           
            // An empty result is only reported. The audit entry and the grid binding below still
            // run.
            if (_finalresultArtsoft.Rows.Count == 0)
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");

            // The same audit text is built for PT, EN, FR and ES from one resource key. It is
            // filled with the page name, the selected export type text, the tree's selection text
            // and both dates as shown in the pickers.
            string auditMessagePT = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultArtsoft2", "PT"), "Artsoft2", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditMessageEN = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultArtsoft2", "EN"), "Artsoft2", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditMessageFR = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultArtsoft2", "FR"), "Artsoft2", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditMessageES = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultArtsoft2", "ES"), "Artsoft2", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit(Domain.AppIdentifiers.idSystemAuditTypeAction, auditMessagePT, auditMessageEN, auditMessageFR, auditMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            
            ASPxGridView1.DataSource = _finalresultArtsoft;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Each node returned by the tree adds its rows in turn, so the table holds all rows of
            // one employee before the next employee starts.
            var employees = SelectionTree.GetSelectedNodesReport();

            foreach (var e in employees)
            {
                LoadEmployeeData(e.IdEmployees.ToString());
            }            
        }

        /// <summary>
        /// Adds the rows of one employee to the shared table. Extra hours run when the radio value
        /// is "0" or "1", and absences when it is "0" or "2". An unknown employee id adds nothing.
        /// </summary>
        private void LoadEmployeeData(string idEmployee) 
        {
            Guid idEmp = Guid.Parse(idEmployee); 
            List<Guid> listEmployeesIds = new List<Guid> { idEmp };

            var employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp); 
            
            if (employee == null)
                return;

            // The range runs from midnight of the start date to the last moment of the end date as
            // given by GetEndDay. Both queries below use it.
            DateTime startDate = ASPxDateEdit1.Date.Date; //primeira hora do dia valido   
            DateTime endDate = Domain.Constants.AppConstants.GetEndDay(ASPxDateEdit2.Date);  //ultima hora do dia valido
            
            // This flag becomes true only for the "0" (all) choice. It then lets both the
            // extra-hours and the absences sections run.
            Boolean bAbsences = false;

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                    bAbsences = true;

                if ((ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0) || bAbsences)
                {
                    var result1 = CrudService.GetByFilters<Domain.Entities.ExtraHourDto>(new[] {
                    global::track.application.Models.CrudFilter.In("IdEmployees", listEmployeesIds),
                    global::track.application.Models.CrudFilter.Between("Date", startDate, endDate) });

                    // Sorting by Date makes each employee's extra-hour rows appear in time order.
                    var result2 = result1.OrderBy(x => x.Date).ToList();

                    if (result2 != null)
                    {
                        if (result2.Count > 0)
                        {
                            // Minimum amount an extra-hour entry must pass before it is exported.
                            // Zero or less turns off the check, and the full Quantity is exported.
                            int numMinExtraHoursSuppExport = Core.GetMinExtraHoursToExport(employee);

                            foreach (var extraHour in result2)
                            {
                                string minutesToExport = extraHour.Quantity.ToString();
                                // With a threshold of 1 and a Quantity of 2.5, the remainder 1.5
                                // is exported as "1.50". A Quantity equal to or below the
                                // threshold is skipped entirely.
                                if (numMinExtraHoursSuppExport > 0)
                                {
                                    try
                                    {
                                        if (numMinExtraHoursSuppExport > extraHour.Quantity)
                                        {
                                            continue;
                                        }
                                        decimal remainder = extraHour.Quantity - numMinExtraHoursSuppExport;

                                        if (remainder > 0)
                                        {
                                            minutesToExport = $"{remainder:0.00}";
                                        }
                                        else
                                        {
                                            continue; // não exportar horas extras se não passarem das horas do extra hour
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        AppLog.Log.Error("", Ex);
                                    }
                                }

                                // The trimmed RH number is preferred. An empty one falls back to
                                // the internal employee number. The absences section uses the same
                                // rule.
                                string employeeId = employee.RhEmployeeNumber.Trim();
                                if (employeeId == string.Empty)
                                {
                                    employeeId = employee.Number.ToString();
                                }

                                // The amount is rounded to one decimal and then passed to
                                // TimeSpan.FromHours, so it is read as hours. For example, 2.5
                                // becomes 150 minutes, and 1.26 becomes 1.3, which is 78 minutes.
                                // Results of 0 or less add no row.
                                double extraHours = Math.Round(Helpers.Conversions.GetDouble(minutesToExport, 0), 1);
                                if (extraHours > 0)
                                {
                                    TimeSpan timeExtraHour = TimeSpan.FromHours(extraHours);
                                    var typeExtraHour = AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);  

                                    // An empty row is appended, and each field is then set on the
                                    // last row. This depends on nothing else adding rows between
                                    // these steps.
                                    _finalresultArtsoft.Rows.Add();

                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = employeeId; 
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataEf"] = extraHour.Date.ToString("yyyyMMdd");
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataVal"] = extraHour.Date.ToString("yyyyMMdd");
                                    // When no extra-hour type matches, the concatenation yields an
                                    // empty string.
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Evento"] = typeExtraHour?.NumberHours + "" ?? string.Empty;
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventID"] = typeExtraHour?.Code ?? string.Empty;
                                    // Start and end time are both taken from the same Date, so
                                    // both fields hold the same time.
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinIni"] = extraHour.Date.ToString("HH:mm");
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinFim"] = extraHour.Date.ToString("HH:mm");
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = "0";
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUni"] = "0";
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUniDec"] = "0";
                                    // The amount goes out in whole minutes, with the unit type and
                                    // both unit counts fixed at "0". NrUnidFmt shows the same
                                    // amount as text, for example "2h 30m".
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Valor"] = ((int)timeExtraHour.TotalMinutes).ToString();
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["CategDesc"] = "Trabalho Suplementar";
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventDesc"] = typeExtraHour?.Description ?? string.Empty;
                                    _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUnidFmt"] = string.Format("{0}h {1}m", timeExtraHour.Hours, timeExtraHour.Minutes);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex2)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Artsoft2 Soft", Ex2);
            }

            try
            {
                if ((ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0) || bAbsences)
                {
                    var monitorId = Guid.Parse(idEmployee);
                    // Schedules are loaded for one day before the start and one day after the end.
                    // This window is wider than the absence query, which uses the plain range.
                    var schedules = Core.GetSchedulesDictionary(monitorId, ASPxDateEdit1.Date.Date.AddDays(-1), Domain.Constants.AppConstants.GetEndDay(ASPxDateEdit2.Date.AddDays(1)));

                    // Absences come back with reason data: abbreviation, code, name, start, end
                    // and the duration split into Hours and Minutes.
                    var resultsAbsences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(listEmployeesIds, startDate, endDate, null, 0, 1, true);

                    if (resultsAbsences != null)
                    {
                        foreach (var row in resultsAbsences)
                        {
                            // The duration is rebuilt from the hour and minute parts. Absences of
                            // zero minutes add no row.
                            TimeSpan timeAbsence = new TimeSpan(row.Hours, row.Minutes, 0);

                            if (timeAbsence.TotalMinutes > 0)
                            {
                                string employeeId = employee.RhEmployeeNumber.Trim();
                                if (employeeId == string.Empty)
                                {
                                    employeeId = employee.Number.ToString();
                                }

                                _finalresultArtsoft.Rows.Add();

                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = employeeId;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataEf"] = row.StartDate.ToString("yyyyMMdd"); 
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["DataVal"] = row.StartDate.ToString("yyyyMMdd"); 
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Evento"] = row.Abbreviation; 
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventID"] = row.ReasonCode;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinIni"] = row.StartDate.ToString("HH:mm"); 
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["HrMinFim"] = row.EndDate.ToString("HH:mm");

                                // ART-54736 - escolher campo para a quantidade
                                string tipounid = "1";
                                string valor = "1";
                                string str = "1";
                                // The quantity unit depends on the schedule of the absence's start
                                // day. If the employee has a schedule that day and the absence
                                // lasts exactly the day's MinWorkHours, the row counts as one
                                // whole day. For example, 08:00 against an 8h 0m absence gives "1"
                                // / "1" / "1.00 dias". Otherwise, for example with 4h 30m, the row
                                // is "0" / "270" / "4h 30m". With no schedule that day, the
                                // defaults of "1" are kept.
                                if (schedules.ContainsKey(row.StartDate.Date) && schedules[row.StartDate.Date].EmployeeHasSchedule)
                                {
                                    var minhorasAbs = schedules[row.StartDate.Date].MinWorkHours;
                                    // Only the hour and minute parts are compared, so the match is
                                    // to the minute.
                                    if (minhorasAbs.Hour == timeAbsence.Hours && minhorasAbs.Minute == timeAbsence.Minutes)
                                    {
                                        tipounid = "1";
                                        valor = "1";
                                        str = "1.00 dias";
                                    }
                                    else
                                    { // manter atual, horas
                                        tipounid = "0";
                                        valor = ((int)timeAbsence.TotalMinutes).ToString();
                                        str = string.Format("{0}h {1}m", timeAbsence.Hours, timeAbsence.Minutes);
                                    }
                                }
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = tipounid;
                                // Absence rows always carry "100" in both unit count fields,
                                // unlike the "0" used for extra hours.
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUni"] = "100";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUniDec"] = "100";
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["Valor"] = valor;
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["CategDesc"] = "Faltas"; 
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["EventDesc"] = row.ReasonName; 
                                _finalresultArtsoft.Rows[_finalresultArtsoft.Rows.Count - 1]["NrUnidFmt"] = str;

                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Artsoft2 Soft", Ex);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The table is checked only for rows. Its contents come from the last consult,
            // whatever the radio list and date pickers show now.
            if (_finalresultArtsoft.Rows.Count == 0)
            { 
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error", ""); 
                return;
            }
            BuildConfFile();
        }

        /// <summary>
        /// Writes one tab-separated line per table row to a new file in the downloads folder, then
        /// opens it in a new browser window and reports success. The audit entry is added before
        /// the file is created, so it is recorded even when writing fails.
        /// </summary>
        private void BuildConfFile()
        {
            try
            {
                StreamWriter sw = null;

                string auditMessagePT = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Artsoft2");
                string auditMessageEN = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Artsoft2");
                string auditMessageFR = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Artsoft2");
                string auditMessageES = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Artsoft2");

                TimeTrackLogic.Logic.Core.addSystemAudit(Domain.AppIdentifiers.idSystemAuditTypeAction, auditMessagePT, auditMessageEN, auditMessageFR, auditMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The timestamp has minute precision and a unique suffix, so two exports in the same
                // minute do not share one name.
                string fileName = "GRHEVP_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N")  + ".ASC";

                // The name prefix follows the current radio value. With "1", the ExtraHrs text is
                // used with spaces removed; with "2", the Absences text is used; with "0", there
                // is no prefix.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        fileName = Resources.Localization.Resx.ExtraHrs.Replace(" ","") + fileName;
                        break;
                    case 2:
                        fileName = Resources.Localization.Resx.Absences + fileName;
                        break;
                    default:
                        break;
                }

                //EXPORT FILE 
                var path = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
                // A failure in path building or file creation goes to the outer catch. In that
                // case the writer is never opened, so nothing is closed.
                sw = File.CreateText(path);

                try
                {
                    string buffer2;

                    for (var i = 0; i < _finalresultArtsoft.Rows.Count; i++)
                    {
                        // The fourteen fields follow the column order set in BuildFinalTable.
                        // Values are written as stored, so a tab inside any field would shift the
                        // later fields.
                        buffer2 = String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}", 
                                _finalresultArtsoft.Rows[i]["NrEmpr"],
                                _finalresultArtsoft.Rows[i]["DataEf"],
                                _finalresultArtsoft.Rows[i]["DataVal"],
                                _finalresultArtsoft.Rows[i]["Evento"],
                                _finalresultArtsoft.Rows[i]["EventID"],
                                _finalresultArtsoft.Rows[i]["HrMinIni"],
                                _finalresultArtsoft.Rows[i]["HrMinFim"],                            
                                _finalresultArtsoft.Rows[i]["TipoUnid"],
                                _finalresultArtsoft.Rows[i]["NrUni"],
                                _finalresultArtsoft.Rows[i]["NrUniDec"],
                                _finalresultArtsoft.Rows[i]["Valor"],
                                _finalresultArtsoft.Rows[i]["CategDesc"],
                                _finalresultArtsoft.Rows[i]["EventDesc"],
                                _finalresultArtsoft.Rows[i]["NrUnidFmt"]
                            );

                        sw.WriteLine(buffer2);
                    }

                    //abre o ficheiro automaticamente NAV-13087
                    var fileToDownload = new FileInfo(path);

                    if (fileToDownload.Exists)
                    {
                        // The browser URL is DownloadsUrl joined directly to the file name, so
                        // DownloadsUrl must already end with a separator.
                        var filePath = TimeTrackLogic.DownloadsUrl + fileToDownload.Name;

                        // The startup script opens the file in a new tab after this response
                        // reaches the browser.
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + filePath + "','_blank');", true);
                    }

                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success", "");
                }
                catch (Exception Ex)
                {
                    AppLog.Log.Error("BuildConfFile", Ex);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                }

                // The writer is closed after the inner try/catch has run, so it is closed whether
                // the write loop succeeded or failed.
                if (sw != null)
                    sw.Close();
            }
            catch (Exception Ex)
            {
                AppLog.Log.Error("BuildConfFile", Ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }
    }
}
