/*
 * Collects extra hours, absences and night-work time for the employees chosen in a selection tree
 * over a date range, shows them in a grid, and writes them to a semicolon-separated text file for
 * download. Page_Load checks access and, on the first request, restores the saved date filters and
 * creates the empty six-column table held in _finalresult15; later requests rebind that table to
 * the grid. ButtonImport_Click clears the table, refills it through loadData and LoadEmployeeData,
 * records an audit entry and binds the grid. ButtonCreate_Click refuses an empty table and has
 * BuildConfFile write one line per row, so a query must run before a file can be created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.application.Services;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class DynamicsNav : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud the module check is passed as true; otherwise it uses the licence's
            // ModuleExportation flag, and false when the logic object or licence is null. When
            // access is refused the page stops here.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation ?? false)) return;

            // Runs on every request, postbacks included, so the translated labels are set again
            // each time.
            loadLanguageResources();

            // First request only: the dates start from the filters saved by an earlier query, and
            // the result table starts empty.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DynamicsNav", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
                return;
            }
            // On postbacks the grid is given the same table again so it keeps showing the last
            // query's rows.
            if (_finalresult15 != null)
            {
                ASPxGridView1.DataSource = _finalresult15;
                ASPxGridView1.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.DynamicsNav);
            SetActiveMenuItems("ParentImportExport", "DynamicsNav");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.DynamicsNav;
            ASPxLabel3.Text = Resx.ExportType + ":";
            // The four options are labelled by position; LoadEmployeeData and BuildConfFile test
            // the list value as "0" for all, "1" for extra hours, "2" for absences and "3" for
            // night work.
            ASPxRadioButtonList1.Items[0].Text = Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Resx.NightWork;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Every column is typed String, so DateTime and integer values put into Data and Duracao
        /// are stored as text and parsed back later in BuildConfFile.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult15 = new System.Data.DataTable();
            _finalresult15.Columns.Add("Numero", typeof(String));
            _finalresult15.Columns.Add("Funcionario", typeof(String));
            _finalresult15.Columns.Add("Data", typeof(String));
            _finalresult15.Columns.Add("Codigo", typeof(String));
            _finalresult15.Columns.Add("Duracao", typeof(String));
            _finalresult15.Columns.Add("Horas", typeof(String));
        }


        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Rejects a range whose end date comes before its start date; equal dates are allowed.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate);
                return;
            }

            // The chosen dates are saved on the user's details so the next first load of the page
            // starts from them.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Removes the rows of the previous query so each query starts from an empty table with
            // the same columns.
            _finalresult15.Clear();
            loadData();

            // The same audit text is built in four languages from the "ConsultPhc" format, filled
            // with the page name, the selected export type, the selected tree nodes and both dates
            // as typed.
            string key = Shared.Rm_GetString("ConsultPhc", "PT");
            string PortugueseLabel = string.Format(key, Shared.Rm_GetString("DynamicsNav", "PT"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            key = Shared.Rm_GetString("ConsultPhc", "EN");
            string EnglishLabel = string.Format(key, Shared.Rm_GetString("DynamicsNav", "EN"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            key = Shared.Rm_GetString("ConsultPhc", "FR");
            string fRLabel = string.Format(key, Shared.Rm_GetString("DynamicsNav", "FR"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            key = Shared.Rm_GetString("ConsultPhc", "ES");
            string SpanishLabel = string.Format(key, Shared.Rm_GetString("DynamicsNav", "ES"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, PortugueseLabel, EnglishLabel, fRLabel, SpanishLabel, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            // Binding happens after the audit call, so a failure while auditing leaves the grid
            // unbound for this query.
            ASPxGridView1.DataSource = _finalresult15;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Each selected node adds its own rows, one employee after another, in the order the
            // tree returns them.
            foreach (var item in SelectionTree.GetSelectedNodesReport())
            {
                var idEmployee = item.IdEmployees;
                LoadEmployeeData(idEmployee.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // The id arrives as text and is parsed back to a Guid; it is also wrapped in a
            // one-item list because the queries below filter by a list of employees.
            Guid Id = Guid.Parse(idEmployee);
            var EmployeesToFilter = new List<Guid>() { Id };
            // Employees missing from the cached table are skipped without rows or an error.
            EmployeeDto Employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == Id);
            if (Employee == null) return;

            DateTime startDate, endDate;
            startDate = ASPxDateEdit1.Date.Date;
            // The start is cut to midnight; the end comes from AppConstants.GetEndDay applied to
            // the chosen end date.
            endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);
            EmployeeParameterSettings EmployeeParameters = Core.GetEmployeeParametersDto(Employee);
            var nightHours = false;

            // Only the time-of-day parts of these two values are used later, to place the night
            // window on each day.
            DateTime start = EmployeeParameters.ExtraHourNightShift;
            DateTime end = EmployeeParameters.ExtraHourNightShiftEnd;



            try
            {
                // The "All" option sets nightHours, and that flag makes each of the three sections
                // below run as well as the one picked by its own value.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    nightHours = true;
                }

                // Each section has its own try block, so a failure in one is only logged and the
                // others still add their rows.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || nightHours)
                {
                    // Extra-hour records for the employee between startDate and endDate, sorted by
                    // date so rows appear in date order.
                    var hornasExtra1 = CrudService.GetByFilters<ExtraHourDto>(new[] { CrudFilter.In(nameof(ExtraHourDto.IdEmployees), EmployeesToFilter),
                        CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endDate) }).OrderBy(x => x.Date).ToList();

                    if (hornasExtra1 != null && hornasExtra1.Count > 0)
                    {
                        // A positive minimum is subtracted from each quantity before export; zero
                        // or a negative value exports the raw quantity text.
                        int minExtraHoursToExport = EmployeeParameters.MinExtraHoursToExport;
                        foreach (ExtraHourDto extra in hornasExtra1)
                        {
                            string qnt = extra.Quantity.ToString();
                            // The payroll number is preferred; when it is blank after trimming,
                            // the internal employee number is used instead.
                            string numberToAdd = Employee.RhEmployeeNumber.Trim();
                            if (numberToAdd == string.Empty) numberToAdd = Employee.Number.ToString();

                            if (minExtraHoursToExport > 0)
                            {
                                try
                                {
                                    // Records below the minimum are skipped. With a minimum of 1,
                                    // a quantity of 2.5 exports as "1.50" and a quantity of
                                    // exactly 1 gives zero and is skipped by the else branch.
                                    if (minExtraHoursToExport > extra.Quantity)
                                        continue;

                                    decimal quantity = extra.Quantity - minExtraHoursToExport;

                                    if (quantity > decimal.Zero)
                                    {
                                        qnt = string.Format("{0:0.00}", quantity);
                                    }
                                    else
                                        continue;
                                }
                                catch (Exception ex)
                                {
                                    // An error here is only logged; the row is still added with
                                    // the unreduced quantity text.
                                    AppLog.Log.Error("", ex);
                                }


                            }
                            // Each row is added empty and then filled through the last index, so
                            // the six assignments must stay together with nothing adding rows
                            // between them.
                            _finalresult15.Rows.Add();
                            _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Numero"] = numberToAdd;
                            _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Funcionario"] = Employee.Name;
                            _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Data"] = extra.Date;
                            _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(extra.IdTypeExtraHours);
                            _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Duracao"] = qnt;
                            _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Horas"] = "H";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", ex);
            }

            //**************************************
            // Absences


            try
            {
                // Absences run for value "2" or, through nightHours, for "All".
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || nightHours)
                {
                    var AbsencesList = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(EmployeesToFilter, startDate, endDate);

                    if (AbsencesList != null)
                    {
                        foreach (var item in AbsencesList)
                        {
                            // Builds the absence length from its whole hours and minutes; seconds
                            // are not used.
                            TimeSpan tsAbsence = new TimeSpan(item.Hours, item.Minutes, 0);

                            // Absences of 12 minutes or less (0.2 h) are left out. For example, 0
                            // h 11 min gives about 0.18 h and is skipped, while 0 h 13 min passes.
                            if (tsAbsence.TotalHours > 0.2)
                            {
                                // More than 10 minutes rounds up by one hour: 2 h 15 min becomes 3
                                // h 15 min and exports as 3, while 2 h 10 min exports as 2.
                                if (tsAbsence.Minutes > 10)
                                {
                                    tsAbsence = tsAbsence.Add(new TimeSpan(1, 0, 0));
                                }

                                String numberToAdd = Employee.RhEmployeeNumber.Trim();
                                if (numberToAdd == string.Empty) numberToAdd = Employee.Number.ToString();

                                _finalresult15.Rows.Add();
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Numero"] = numberToAdd;
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Funcionario"] = Employee.Name;
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Data"] = item.StartDate;
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Codigo"] = item.ReasonCode;
                                // Only the 0–23 hour component is written; the minutes left after
                                // rounding are dropped.
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Duracao"] = tsAbsence.Hours;
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Horas"] = "H";
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }


            //**************************************
            //Tempo de trabalhado fora dos horarios

            try
            {
                // Night work runs for value "3" or, through nightHours, for "All".
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || nightHours)
                {
                    // Schedules are loaded from one day before the start to one day after the end,
                    // so days whose schedule begins on the previous day can still be looked up.
                    var scheduleGridLines = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), ASPxDateEdit1.Date.Date.AddDays(-1), AppConstants.GetEndDay(ASPxDateEdit2.Date.AddDays(1)));

                    // Walks one day at a time from startDate while the day stays before endDate;
                    // each day can add at most one row.
                    for (DateTime bdt = startDate; bdt < endDate; bdt = bdt.AddDays(1))
                    {
                        // Without a scheduled day the movements are read from the whole calendar
                        // day, midnight to 23:59:59.
                        DateTime startScheduleTime = new DateTime(bdt.Year, bdt.Month, bdt.Day, 0, 0, 0);
                        DateTime endScheduleTime = new DateTime(bdt.Year, bdt.Month, bdt.Day, 23, 59, 59);
                        bool crossOver = false;

                        //apanhar o horario do dia
                        if (scheduleGridLines.ContainsKey(bdt.Date) && scheduleGridLines[bdt.Date].EmployeeHasSchedule)
                        {
                            // A day with a schedule reads movements from that schedule's start and
                            // end instead, and StartPreviousDay marks a schedule that starts on
                            // the day before.
                            var schedule = scheduleGridLines[bdt.Date];
                            startScheduleTime = schedule.StartOfDay;
                            endScheduleTime = schedule.EndOfDay;
                            crossOver = schedule.StartPreviousDay;
                        }

                        //usar o parametro configurado para horario noturno
                        DateTime nightStartTime = new DateTime(bdt.Year, bdt.Month, bdt.Day, start.Hour, start.Minute, start.Second);
                        // The window runs from the start time on day bdt to the end time on the
                        // next day; with 22:00 and 06:00 on day 10 it covers day 10 22:00 to day
                        // 11 06:00.
                        DateTime nightEndTime = new DateTime(bdt.Year, bdt.Month, bdt.Day, end.Hour, end.Minute, end.Second);
                        nightEndTime = nightEndTime.AddDays(1);
                        // For a schedule that starts the day before, the whole window moves back a
                        // day, to day 9 22:00 to day 10 06:00 in the same example.
                        if (crossOver)
                        {
                            nightStartTime = nightStartTime.AddDays(-1);
                            nightEndTime = nightEndTime.AddDays(-1);
                        }

                        TimeSpan tsWorkedOffSchedule = new TimeSpan(0, 0, 0);
                        //total de horas do dia fora do horario

                        DateTime entryMoviment = DateTime.MinValue;

                        // Movements come back as rows with movimentType and date columns; each
                        // exit is paired with the latest entry seen before it.
                        var employeeMoveLines = TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startScheduleTime, endScheduleTime);

                        // Set when an entry falls before the end of the previous night's window,
                        // so the morning stretch up to that end can be counted at the next exit.
                        bool invertCounter = false;
                        if (employeeMoveLines != null)
                        {
                            for (int i = 0; i < employeeMoveLines.Rows.Count; i++)
                            {
                                // Each row's type is parsed as a Guid and its date converted, so a
                                // row with unreadable values throws and the whole night section
                                // stops through the outer catch.
                                Guid movimentType = Guid.Parse(employeeMoveLines.Rows[i]["movimentType"].ToString());
                                DateTime moveDate = Convert.ToDateTime(employeeMoveLines.Rows[i]["date"]);
                                if (movimentType == AppIdentifiers.idMovimentsTypeEntryWork
                                    || movimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak
                                    || movimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                                {
                                    // Each entry replaces the last one, so only the most recent
                                    // entry is paired with the next exit.
                                    entryMoviment = moveDate;
                                    DateTime endDateMinusMinute = nightEndTime.AddDays(-1);
                                    if (moveDate < endDateMinusMinute)
                                    {
                                        invertCounter = true;
                                    }
                                }
                                else if (movimentType == AppIdentifiers.idMovimentsTypeExitWork
                                    || movimentType == AppIdentifiers.idMovimentsTypeExitForBreak
                                    || movimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                                {
                                    // Exits at or before the window start add nothing in this
                                    // part; exits after it add the overlap of entry to exit with
                                    // the window.
                                    if (moveDate > nightStartTime)
                                    {
                                        if (moveDate > nightEndTime)
                                        {
                                            // The exit is past the window end: the time from the
                                            // later of entry and window start up to the window end
                                            // is added, provided the entry came before the window
                                            // end.
                                            if (entryMoviment < nightEndTime)
                                            {
                                                if (entryMoviment < nightStartTime)
                                                {
                                                    // For example, entry 21:00 and exit 07:00 the next
                                                    // day add the full 8 h of a 22:00–06:00 window.
                                                    tsWorkedOffSchedule += nightEndTime - nightStartTime;
                                                    invertCounter = false;
                                                }
                                                else
                                                {
                                                    tsWorkedOffSchedule += nightEndTime - entryMoviment;
                                                    invertCounter = false;
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // The exit falls inside the window: entry 21:00 and
                                            // exit 23:30 add 1 h 30 min, counted from 22:00.
                                            if (entryMoviment < nightStartTime)
                                            {
                                                tsWorkedOffSchedule += moveDate - nightStartTime;
                                                invertCounter = false;
                                            }
                                            else
                                            {
                                                tsWorkedOffSchedule += moveDate - entryMoviment;
                                                invertCounter = false;
                                            }
                                        }
                                    }
                                    // Morning part: with the window ending at day 11 06:00, this
                                    // compares against day 10 06:00, or the exit when it is
                                    // earlier. An entry at 04:00 with no later branch taken adds 2
                                    // h, or 1 h with an exit at 05:00. The flag is always cleared so
                                    // that one entry is counted at most once.
                                    if (invertCounter)
                                    {
                                        DateTime nightEndTimeMinus = moveDate < nightEndTime.AddDays(-1) ? moveDate : nightEndTime.AddDays(-1);
                                        if (entryMoviment < nightEndTimeMinus)
                                        {
                                            tsWorkedOffSchedule += (nightEndTimeMinus) - entryMoviment;
                                        }
                                        invertCounter = false;
                                    }
                                }
                            }
                        }

                        // More than 55 minutes rounds up by one hour: 1 h 56 min becomes 2 h 56
                        // min and exports as 2, while 1 h 30 min exports as 1.
                        if (tsWorkedOffSchedule.Minutes > 55)
                        {
                            tsWorkedOffSchedule = tsWorkedOffSchedule.Add(new TimeSpan(1, 0, 0));
                        }

                        // Days with less than one whole hour after rounding add no row, and only
                        // the 0–23 hour component is exported.
                        if (tsWorkedOffSchedule.Hours > 0)
                        {
                            if (Employee != null)
                            {
                                String numberToAdd = Employee.RhEmployeeNumber.Trim();
                                if (numberToAdd == string.Empty) numberToAdd = Employee.Number.ToString();

                                _finalresult15.Rows.Add();
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Numero"] = numberToAdd;
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Funcionario"] = Employee.Name;
                                // The day is stored as text through the current culture and parsed
                                // back with Convert.ToDateTime in DateBuilder.
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Data"] = bdt.ToString();
                                // Night-work rows always use this fixed code instead of a code
                                // looked up from a type.
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Codigo"] = "TS05";
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Duracao"] = tsWorkedOffSchedule.Hours.ToString().Replace('.', ',');
                                _finalresult15.Rows[_finalresult15.Rows.Count - 1]["Horas"] = "H";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding nightHours Dynamics", ex);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // A file needs rows from a query, so an empty table only shows an alert.
            if (_finalresult15.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData);
                return;
            }

            BuildConfFile();

        }

        /// <summary>
        /// The outer try catches failures before the writer exists, such as the audit call or
        /// creating the file; the inner one catches failures while lines are written.
        /// </summary>
        private void BuildConfFile()
        {
            try
            {
                // Audit text in four languages from the "ExportFilesIntegration" format, with the
                // integration name filled in.
                string key = Shared.Rm_GetString("ExportFilesIntegration", "PT");
                string PortugueseLabel = string.Format(key, "Dynamics Nav");

                key = Shared.Rm_GetString("ExportFilesIntegration", "EN");
                string EnglishLabel = string.Format(key, "Dynamics Nav");

                key = Shared.Rm_GetString("ExportFilesIntegration", "FR");
                string fRLabel = string.Format(key, "Dynamics Nav");

                key = Shared.Rm_GetString("ExportFilesIntegration", "ES");
                string SpanishLabel = string.Format(key, "Dynamics Nav");

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, PortugueseLabel, EnglishLabel, fRLabel, SpanishLabel, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                System.IO.StreamWriter file;
                // The name is built from the current local time to the minute plus a new Guid in
                // "N" form, giving "Dynamics" followed by the timestamp, an underscore, the Guid
                // and ".txt".
                string fileName = "Dynamics" + System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // Only "Extra hours" (1) and "Absences" (2) get a name prefix. "All" (0) and night
                // work (3) keep the plain name. The minute-level timestamp and a unique
                // suffix keep file names distinct.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {

                    case 1: fileName = Resx.ExtraHrs.Replace(" ", "") + fileName;

                        break;
                    case 2: fileName = Resx.Absences + fileName;

                        break;
                }

                // The file is created under the configured downloads folder, and the same name is
                // later appended to DownloadsUrl for the browser.
                string filePath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
                file = System.IO.File.CreateText(filePath);
                try
                {
                    string dataString;
                    string lineStr;
                    string numberBuilder;
                    string codeString;
                    string dateString;
                    string durationString;
                    // Durations are read from the grid's data source, which Page_Load sets to this
                    // same table on postbacks, so both tables are indexed by the same row number.
                    DataTable _tempGridTable = (DataTable)ASPxGridView1.DataSource;
                    for (int i = 0; i < _finalresult15.Rows.Count; i++)
                    {
                        numberBuilder = _finalresult15.Rows[i]["Numero"].ToString();
                        // Numbers shorter than five characters are left-padded with zeros: "123"
                        // becomes "00123"; longer numbers are kept whole.
                        while (numberBuilder.Length < 5)
                        {
                            numberBuilder = "0" + numberBuilder;
                        }
                        dataString = numberBuilder;


                        // Each line has the form number;code;ddMMyyyy;duration;H.
                        dataString += ";";

                        codeString = _finalresult15.Rows[i]["Codigo"].ToString();

                        dataString = dataString + codeString + ";";


                        dateString = _finalresult15.Rows[i]["Data"].ToString();

                        dataString = dataString + DateBuilder(dateString) + ";";



                        // Duration text is normalised in steps: FormatQuantity, then any ".00" or
                        // ",00" is removed, then commas become dots. A formatted "2,00" ends as
                        // "2" and "1,50" as "1.50".
                        durationString = _tempGridTable.Rows[i]["Duracao"].ToString();
                        durationString = StringHelper.FormatQuantity(durationString);
                        durationString = durationString.Replace(".00", "");
                        durationString = durationString.Replace(",00", "");
                        dataString = dataString + durationString.Replace(",", ".") + ";";

                        // The last field is the "H" unit stored in every row.
                        dataString += _finalresult15.Rows[i]["Horas"].ToString();


                        file.WriteLine(dataString);
                        dataString = string.Empty;
                    }

                    // The browser is asked to open the file's URL in a new window only when the
                    // file is found on disk after writing.
                    var fix = new System.IO.FileInfo(filePath);
                    if (fix.Exists)
                    {

                        string url = TimeTrackLogic.DownloadsUrl + fix.Name;
                        // The script is registered for this response, so the window opens when the
                        // page reloads after the click.
                        System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }

                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");

                    _tempGridTable?.Dispose();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(Resx.ErrorCreatingFile);
                }
                // Closing happens after the inner try and its catch, so the writer is closed
                // whether or not writing failed.
                if (file != null)
                    file.Close();

            }
            catch (Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(Resx.ErrorCreatingFile);
            }
        }


        /// <summary>
        /// Turns a stored date into day, month and four-digit year with no separators, using the
        /// current culture to parse it.
        /// </summary>
        private string DateBuilder(string Date)
        {
            DateTime date = Convert.ToDateTime(Date.ToString());

            string day = date.Day.ToString();
            if (day == string.Empty) day = "  ";
            // Day and month are zero-padded to two digits, so 5 March 2024 becomes "05032024".
            if (day.Length == 1) day = "0" + (date.Day.ToString());

            string month = date.Month.ToString();
            if (month == string.Empty) month = "  ";
            if (month.Length == 1) month = "0" + (date.Month.ToString());

            string year = date.Year.ToString();
            if (year == string.Empty) year = "  ";

            return day + month + year;
        }

    }
}
