/*
 * Builds the SYDALOR report: the user picks employees and a date range, and Consult turns each
 * employee's work-resume days and clock movements into one row per entry/exit pair. Page_Load
 * checks access and sets labels on every request. On the first request only, it seeds the date
 * pickers from the stored filters and hides the employee tree for users limited to their own data.
 * Consult fills DtReportSYDALORCustomExcel, binds it to the grid, and then derives
 * DtToExportReportSYDALORCustomExcel with Excel headers and TimeSpan columns. The XLS button
 * downloads that second table, so it has rows only after a Consult run filled it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources;
using Resources = track.resources.Resources;

namespace time.track_portal
{
    public partial class ReportSYDALORCustomExcel : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // The access check runs before anything else; when it fails the page stops here, so
            // not even the labels are set.
            if (!ValidateUserAccess())
                return;
            //////////////////////////////////////////////////
            ///First Load of Page
            //////////////////////////////////////////////////
            loadLanguageResources();
            // Labels are reset on every request, but the date defaults and visibility rules apply
            // only to the first GET, so postbacks keep the dates the user chose.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SYDALOR");
                // Defaults come from the start and end date filters kept on EmployeeDetails, not
                // from today's date.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        /// <summary>
        /// Sets the breadcrumb, the active menu entries and the field captions; the page header is
        /// the literal text "SYDALOR" rather than a resource.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, "SYDALOR");
            SetActiveMenuItems("ParentReports", "ReportSYDALORCustomExcel");
            PageHeaderLabel.Text = "SYDALOR";
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        }

        /// <summary>
        /// Runs only from the first-load branch; for a role with OnlyIsDataBool set it disables and
        /// hides the department tree and hides the node dropdown and the employees caption.
        /// </summary>
        private void InitData()
        {
            //Caso o utilizador tenha acesso apenas aos seus dados, os niveis de pesquisa de departamento e centro de custo nao aparecem
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                //Esconder do utilizador de menor role
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                this.ASPxLabel1.Visible = false;
            }
        }

        /// <summary>
        /// Builds the report in three steps: it loads work resumes, absences, vacations and
        /// movements for the selection, writes one row per movement pair into
        /// DtReportSYDALORCustomExcel, and then converts those rows into
        /// DtToExportReportSYDALORCustomExcel for the Excel download.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // A new table is made on every click, so earlier results are dropped; times are
                // kept as formatted strings here and parsed into TimeSpan only for the export
                // table.
                DtReportSYDALORCustomExcel = new DataTable();
                DtReportSYDALORCustomExcel.Columns.Add("number", typeof(int));
                DtReportSYDALORCustomExcel.Columns.Add("card", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("name", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("area", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("acronym", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("date", typeof(DateTime));
                DtReportSYDALORCustomExcel.Columns.Add("entry", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("exit", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("justification", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("fr", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("vacations", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("proc", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("schedule", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("scheduleEntry", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("scheduleExit", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("scheduleBreak", typeof(string));
                DtReportSYDALORCustomExcel.Columns.Add("scheduleHours", typeof(string));

                // The Guid list drives the work-resume query and the per-employee loop; with zero
                // employees the user gets a warning and the method returns before any data is
                // read.
                List<Guid> employeesList = SelectionTree.GetSelectedEmployeesByRole();
                if (employeesList.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }
                string idEmployees = "";
                // The DbMethods queries take a string of quoted ids instead of the Guid list; a
                // user limited to their own data always gets just their own id, e.g. 'guid'.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
                {
                    idEmployees = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                }
                else
                {
                    idEmployees = this.SelectionTree.GetSelectedIdEmployeesList();
                }

                // The start is cut to midnight, while the end date goes through
                // AppConstants.GetEndDay.
                DateTime startDate = ASPxDateEdit1.Date.Date;
                DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

                List<WorkResumeAggregateDto> workResumeList = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(employeesList, startDate, endDate, false, false, false, false, false, false, false);

                //Buscar os dados necessários à exportação
                DataTable employeeAbsencesList = TimeTrackLogic.DbMethods.GetAllEmployeesAbsences(idEmployees, startDate.AddDays(-1), endDate.AddDays(1), true);
                // Absences, vacations and movements are read with one extra day on each side, so a
                // day whose StartOfDay or EndOfDay falls outside the chosen calendar range can
                // still find its rows.
                DataTable employeeVacationsList = TimeTrackLogic.DbMethods.GetAllEmployeesVacations(idEmployees, startDate.AddDays(-1), endDate.AddDays(1));
                DataTable employeeMovementsList = TimeTrackLogic.DbMethods.GetAllEmployeesMovements(idEmployees, startDate.AddDays(-1), endDate.AddDays(1));

                // Rows follow the order of employeesList. An employee is skipped when it is
                // missing from EmployeeDetails.EmployeeList or has no work-resume rows.
                foreach (var idEmployee in employeesList)
                {
                    EmployeeAggregateDto employeeAux = this.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if(employeeAux != null)
                    {
                        var filterWorkResume = workResumeList.Where(x => x.WorkResume.IdEmployee == idEmployee).ToList();
                        if(filterWorkResume != null && filterWorkResume.Count > 0)
                        {
                            var number = employeeAux.Number;
                            // The card number is read once per employee and reused for all of that
                            // employee's rows.
                            var card = TimeTrackLogic.DbMethods.getEmployeeCardNumber(idEmployee.ToString());
                            var name = employeeAux.Name;
                            var area = employeeAux.DepartmentName;
                            // The acronym is always written as an empty string.
                            var acronym = string.Empty;

                            foreach (var workResume in filterWorkResume)
                            {
                                List<string> justificationsReason = new List<string>();
                                // Both flags start as "N" for each work-resume day and switch to
                                // "S" only in the checks below.
                                string hasSystemFault = "N";
                                string hasDuplicate = "N";
                                // Isento on the work resume gives "S" or "N".
                                string fr = workResume.WorkResume.Isento ? "S" : "N";

                                DateTime date = workResume.WorkResume.Date;
                                DateTime startDateFilter = workResume.WorkResume.StartOfDay;
                                DateTime endDateFilter = workResume.WorkResume.EndOfDay;
                                string scheduleName = workResume.Schedule != null ? workResume.Schedule.Name : string.Empty;
                                // Schedule entry and exit stay empty when the day has no schedule
                                // or its IdSchedule equals AppIdentifiers.idSchedules; break and
                                // minimum hours below are formatted either way.
                                string scheduleEntry = workResume.WorkResume.IdSchedule != AppIdentifiers.idSchedules && workResume.Schedule != null ? workResume.Schedule.EntryHour.ToString("HH:mm") : string.Empty;
                                string scheduleExit = workResume.WorkResume.IdSchedule != AppIdentifiers.idSchedules && workResume.Schedule != null ? workResume.Schedule.ExitHour.ToString("HH:mm") : string.Empty;
                                string scheduleBreak = workResume.WorkResume.ExpectedBreakHours.ToString("HH:mm");
                                string scheduleHours = workResume.WorkResume.MinWorkHours.ToString("HH:mm");

                                // Movements are matched against the day's StartOfDay to EndOfDay
                                // window, with both ends inclusive; a day with no movements
                                // produces no row at all, even if it has absences or vacations.
                                DataRow[] movements = employeeMovementsList.Select(string.Format("idEmployee = '{0}' AND date >= '{1}' AND date <= '{2}' ", workResume.WorkResume.IdEmployee, DateTimeHelper.DateTimeToString(startDateFilter), DateTimeHelper.DateTimeToString(endDateFilter)));
                                if(movements.Length > 0)
                                {
                                    // An absence is matched only when both its start and its end
                                    // lie inside the day's window, so one that starts before
                                    // StartOfDay or ends after EndOfDay is left out.
                                    DataRow[] absences = employeeAbsencesList.Select(string.Format("idEmployee = '{0}' AND startDate >= '{1}' AND startDate <= '{2}' AND endDate >= '{3}' AND endDate <= '{4}'", workResume.WorkResume.IdEmployee, DateTimeHelper.DateTimeToString(startDateFilter), DateTimeHelper.DateTimeToString(endDateFilter), DateTimeHelper.DateTimeToString(startDateFilter), DateTimeHelper.DateTimeToString(endDateFilter)));
                                    if(absences.Length > 0)
                                    {
                                        // Every matching absence adds its reason name to the
                                        // justification list. hasSystemFault becomes "S" only when
                                        // there are matching absences and none of their idReason
                                        // values passes DomainLogicHelper.IsSystemFault.
                                        bool hasSystemFaultAux = false;
                                        foreach (DataRow absence in absences)
                                        {
                                            justificationsReason.Add(absence["reasonName"].ToString());

                                            if (DomainLogicHelper.IsSystemFault(absence["idReason"].ToString()))
                                            {
                                                hasSystemFaultAux = true;
                                            }
                                        }

                                        if(!hasSystemFaultAux)
                                        {
                                            hasSystemFault = "S";
                                        }
                                    }

                                    // Vacations are matched by the calendar day of the work-resume
                                    // date, not by the StartOfDay/EndOfDay window, and the filter
                                    // uses the idEmployees column name.
                                    DataRow[] vacations = employeeVacationsList.Select(string.Format("idEmployees = '{0}' AND startDate >= '{1}' AND startDate <= '{2}'", workResume.WorkResume.IdEmployee, DateTimeHelper.DateTimeToString(date.Date), DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(date))));
                                     // Any vacation on that day sets both flags to "S", whatever
                                     // the absence check decided.
                                     if (vacations.Length > 0)
                                     {
                                        hasSystemFault = "S";
                                        hasDuplicate = "S";
                                     }

                                    // Movements are paired in steps of two. For example, 08:00,
                                    // 12:00 and 13:00 give the rows (08:00, 12:00) and (13:00,
                                    // empty), because an odd last movement has no exit.
                                    for (int i = 0; i < movements.Length; i += 2)
                                    {
                                        string entry = Conversions.GetDateTime(movements[i]["date"]).ToString("HH:mm:ss");
                                        string exit = (i + 1) < movements.Length ? Conversions.GetDateTime(movements[i + 1]["date"]).ToString("HH:mm:ss") : string.Empty;

                                        // Values are added by position, so they must stay in the
                                        // same order as the 17 columns above. A card of "0" is
                                        // shown blank, and the justification list is joined with
                                        // ", ". Each pair row of a day repeats that day's flags
                                        // and schedule data.
                                        DtReportSYDALORCustomExcel.Rows.Add(number, card == "0" ? "" : card, name, area, acronym, date, entry, exit, string.Join(", ", justificationsReason), hasSystemFault, hasDuplicate, fr, scheduleName, scheduleEntry, scheduleExit, scheduleBreak, scheduleHours);
                                    }
                                }
                            }
                        }
                    }
                }

                //Flow to export to excel
                if (DtReportSYDALORCustomExcel != null)
                {
                    // The export table is rebuilt from the string table on each Consult. The
                    // trailing space in "ENTRADA " and "SAIDA " is part of those column names.
                    DtToExportReportSYDALORCustomExcel = new DataTable();
                    DtToExportReportSYDALORCustomExcel.Columns.Add("MEC", typeof(int));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Cartão", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Nome", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Área", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Acrónimo", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Data", typeof(DateTime));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Entrada", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Saída", typeof(TimeSpan));
                    // Total through Saldo Horas Faltas are filled with TimeSpan.Zero in every row
                    // below.
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Total", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Tempo fora", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Atraso", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Total Horas Faltas", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Total Horas Extras", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Saldo Horas Extras", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("Saldo Horas Faltas", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("JUSTIFICAÇÃO", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("FR", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("FÉRIAS", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("PROC", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("TURNO", typeof(string));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("ENTRADA ", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("SAIDA ", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("ALMOÇO", typeof(TimeSpan));
                    DtToExportReportSYDALORCustomExcel.Columns.Add("HORAS_DIA", typeof(TimeSpan));

                    // Each source row becomes exactly one export row at the same position.
                    for(int i = 0; i < DtReportSYDALORCustomExcel.Rows.Count; i++)
                    {
                        TimeSpan? entry = null;
                        // Empty strings, such as the missing exit of an unpaired movement or
                        // schedule times left blank above, become null instead of being passed to
                        // Conversions.GetTimeSpan.
                        if (!string.IsNullOrEmpty(DtReportSYDALORCustomExcel.Rows[i]["entry"].ToString()))
                        {
                            entry = Conversions.GetTimeSpan(DtReportSYDALORCustomExcel.Rows[i]["entry"]);
                        }
                        TimeSpan? exit = null;
                        if (!string.IsNullOrEmpty(DtReportSYDALORCustomExcel.Rows[i]["exit"].ToString()))
                        {
                            exit = Conversions.GetTimeSpan(DtReportSYDALORCustomExcel.Rows[i]["exit"]);
                        }
                        TimeSpan? scheduleEntry = null;
                        if (!string.IsNullOrEmpty(DtReportSYDALORCustomExcel.Rows[i]["scheduleEntry"].ToString()))
                        {
                            scheduleEntry = Conversions.GetTimeSpan(DtReportSYDALORCustomExcel.Rows[i]["scheduleEntry"]);
                        }
                        TimeSpan? scheduleExit = null;
                        if (!string.IsNullOrEmpty(DtReportSYDALORCustomExcel.Rows[i]["scheduleExit"].ToString()))
                        {
                            scheduleExit = Conversions.GetTimeSpan(DtReportSYDALORCustomExcel.Rows[i]["scheduleExit"]);
                        }
                        TimeSpan? scheduleBreak = null;
                        if (!string.IsNullOrEmpty(DtReportSYDALORCustomExcel.Rows[i]["scheduleBreak"].ToString()))
                        {
                            scheduleBreak = Conversions.GetTimeSpan(DtReportSYDALORCustomExcel.Rows[i]["scheduleBreak"]);
                        }
                        TimeSpan? scheduleHours = null;
                        if (!string.IsNullOrEmpty(DtReportSYDALORCustomExcel.Rows[i]["scheduleHours"].ToString()))
                        {
                            scheduleHours = Conversions.GetTimeSpan(DtReportSYDALORCustomExcel.Rows[i]["scheduleHours"]);
                        }

                        // Arguments are positional again, matching the 23 export columns: seven
                        // zero TimeSpans sit between the exit and the justification.
                        DtToExportReportSYDALORCustomExcel.Rows.Add(Convert.ToInt32(DtReportSYDALORCustomExcel.Rows[i]["number"]),
                                                                DtReportSYDALORCustomExcel.Rows[i]["card"].ToString(),
                                                                DtReportSYDALORCustomExcel.Rows[i]["name"].ToString(),
                                                                DtReportSYDALORCustomExcel.Rows[i]["area"].ToString(),
                                                                DtReportSYDALORCustomExcel.Rows[i]["acronym"].ToString(),
                                                                Convert.ToDateTime(DtReportSYDALORCustomExcel.Rows[i]["date"]),
                                                                entry,
                                                                exit,
                                                                TimeSpan.Zero,
                                                                TimeSpan.Zero,
                                                                TimeSpan.Zero,
                                                                TimeSpan.Zero,
                                                                TimeSpan.Zero,
                                                                TimeSpan.Zero,
                                                                TimeSpan.Zero,
                                                                DtReportSYDALORCustomExcel.Rows[i]["justification"].ToString(),
                                                                DtReportSYDALORCustomExcel.Rows[i]["fr"].ToString(),
                                                                DtReportSYDALORCustomExcel.Rows[i]["vacations"].ToString(),
                                                                DtReportSYDALORCustomExcel.Rows[i]["proc"].ToString(),
                                                                DtReportSYDALORCustomExcel.Rows[i]["schedule"].ToString(),
                                                                scheduleEntry,
                                                                scheduleExit,
                                                                scheduleBreak,
                                                                scheduleHours);
                    }
                }
                // The grid shows the string table, not the export table, and all rows of one
                // employee share the same number.
                ASPxGridView1.DataSource = DtReportSYDALORCustomExcel;
                ASPxGridView1.KeyFieldName = "number";
                ASPxGridView1.DataBind();
            }
            //Apanhar erros
            catch (Exception ex)
            {
                // Any failure in the build is logged with the method name; the user gets no alert
                // and the grid is not rebound.
                TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Downloads the export table prepared by the last Consult under the localized CustomExport
        /// name.
        /// </summary>
        protected void ImageButtonXLS_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                // When the export table is null or has no rows, nothing is downloaded and no
                // message is shown.
                if (DtToExportReportSYDALORCustomExcel != null && DtToExportReportSYDALORCustomExcel.Rows.Count > 0)
                {
                    //Export Data Table To Excel
                    DownloadExcelFile(Resources.Localization.Resx.CustomExport, DtToExportReportSYDALORCustomExcel);
                }
            }
            catch (Exception ex)
            {
                // Errors here go to AppLog instead of TimeTrackLogic.Logic.LogExceptions.
                AppLog.Log.Error("", ex);
            }
        }
    }
}
