/*
 * Builds a semicolon-separated export of extra hours, absences and vacations for the employees
 * picked in a selection tree over a date range. It shows the rows in a grid and can write them to
 * a downloadable text file. A query click checks the range and saves it back as the user's date
 * filters. It then clears the shared result table and fills it employee by employee, with one
 * section for each export type chosen in the radio list. Every row holds the same six text
 * columns: record kind, zero-padded employee number, year-month, month, code and a five-character
 * hour-minute quantity. The create-file click reads that same table, and Page_Load rebinds it to
 * the grid on callbacks and postbacks.
 */
using DataLayer;
using DevExpress.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class FreSoft : BasePageExtended
    {
        /// <summary>
        /// Runs on every request. First loads audit the page view, seed both date pickers from the
        /// user's stored filters and create the empty result table. Later requests only rebind what
        /// is already there.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is granted when the deployment is cloud or the licence enables the export
            // module. A null logic object or licence counts as not granted, and the rest of the
            // page load is skipped.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
            {
                return;
            }
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("FreSoft", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                // Rebinds only when a table exists, so the grid shows the last query's rows again
                // when a callback or postback rebuilds it.
                if (_finalresult19 != null)
                {
                    ASPxGridView1.DataSource = _finalresult19;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Sets the breadcrumb, active menu, grid resources and captions from localized resources
        /// on every request. The four radio items are captioned by position: all, extra hours,
        /// absences, vacations.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "FreSoft");
            SetActiveMenuItems("ParentImportExport", "FreSoft");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "FreSoft";
            ASPxLabel3.Text = Resources.Localization.Resx.ExportType + ":";
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Resources.Localization.Resx.Vacations;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";

            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Creates the result table with six string columns in the order the export file writes
        /// them. Every row added later fills all six as text.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult19 = new DataTable();
            _finalresult19.Columns.Add("id", typeof(string));
            _finalresult19.Columns.Add("number", typeof(string));
            _finalresult19.Columns.Add("month", typeof(string));
            _finalresult19.Columns.Add("monthRef", typeof(string));
            _finalresult19.Columns.Add("code", typeof(string));
            _finalresult19.Columns.Add("quantity", typeof(string));
        }

        /// <summary>
        /// Checks the inputs, stores the range, then rebuilds the result table from scratch and
        /// binds it to the grid.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Rejects an end date earlier than the start. Equal dates are accepted and cover a
            // single day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }
            // Saves the chosen range into the user's filters, which Page_Load reads to seed the
            // pickers on the next first load.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Removes rows but keeps the columns, so repeated queries do not pile up rows from
            // earlier ones.
            _finalresult19.Clear();

            loadData();

            ASPxGridView1.DataSource = _finalresult19;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Appends rows for each item GetSelectedNodesReport returns, in the order returned.
        /// </summary>
        private void loadData()
        {
            foreach (var item in SelectionTree.GetSelectedNodesReport())
            {
                LoadEmployeeData(item.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Adds one employee's rows. Radio value "0" sets all, so every section runs; "1" runs
        /// extra hours only, "2" absences only and "3" vacations only. Each section has its own try
        /// block, so an exception in one is logged, rows already added stay, and the next section
        /// still runs.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            Guid idEmployees = Guid.Parse(idEmployee);
            List<Guid> idEmployeeList = new List<Guid>() { idEmployees };
            // An employee not found in the auxiliary employee list produces no rows at all.
            EmployeeDto employeeDto = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmployees);
            if (employeeDto == null)
            {
                return;
            }

            // Extra hours and absences use the start day at midnight and the end bound from
            // AppConstants.GetEndDay. Vacations build their own bound further down.
            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);
            bool all = false;

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    all = true;
                }

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || all)
                {
                    List<ExtraHourDto> results = CrudService.GetByFilters<ExtraHourDto>(new CrudFilter[]
                    {
                        CrudFilter.In("IdEmployees", idEmployeeList),
                        CrudFilter.Between("Date", startDate, endDate)
                    }).OrderBy(x => x.Date).ToList();

                    if (results != null && results.Count > 0)
                    {
                        // The employee's minimum, read once and applied to each record separately
                        // rather than to a total.
                        int minExtraHoursToExport = Core.GetMinExtraHoursToExport(employeeDto);
                        foreach (ExtraHourDto row in results)
                        {
                            // Export number: the trimmed HR number, or the internal number when
                            // that is blank, left-padded with zeros to 15 characters. For example,
                            // "427" becomes "000000000000427", and longer values are kept whole.
                            string number = employeeDto.RhEmployeeNumber.Trim();
                            if (number == string.Empty)
                            {
                                number = employeeDto.Number.ToString();
                            }
                            while (number.Length < 15)
                            {
                                number = "0" + number;
                            }

                            double qty = row.Quantity.GetDouble();
                            // With a minimum of 2, a 3.5-hour record exports 1.5 hours, and
                            // records of 2 hours or less are dropped. A minimum of 0 or less
                            // leaves quantities untouched.
                            if (minExtraHoursToExport > 0)
                            {
                                try
                                {
                                    if (minExtraHoursToExport > qty)
                                    {
                                        continue;
                                    }
                                    qty = qty - minExtraHoursToExport;
                                    if (qty <= 0)
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error("", ex);
                                }
                            }

                            // Quantity is "0" followed by the span's hours and minutes: 1.5 hours
                            // gives "0130", written as "00130". The hh specifier takes only the
                            // hours component, so whole days in a span of 24 hours or more are not
                            // shown.
                            TimeSpan TimeQuantity = TimeSpan.FromHours(qty);
                            _finalresult19.Rows.Add();
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["id"] = "H";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["number"] = number;
                            // Both month columns come from the extra-hours record's own date, and
                            // the code comes from its extra-hours type.
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["month"] = row.Date.ToString("yyyyMM");
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["monthRef"] = row.Date.ToString("MM");
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["code"] = Core.GetCodeFromTypeExtraHours(row.IdTypeExtraHours);
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["quantity"] = "0" + TimeQuantity.ToString(@"hhmm");
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Sage Soft", ex);
            }
            
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || all)
                {
                    // Absence rows use the reason code as their code. Both month columns come from
                    // the absence start date, so an absence running past the end of a month stays
                    // in its starting month.
                    List<AbsenceWithReasonDto> results = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployeeList, startDate, endDate, null, 0, 1, true);
                    if (results != null)
                    {
                        foreach (AbsenceWithReasonDto row in results)
                        {
                            string number = employeeDto.RhEmployeeNumber.Trim();
                            if (number == string.Empty)
                            {
                                number = employeeDto.Number.ToString();
                            }
                            while (number.Length < 15)
                            {
                                number = "0" + number;
                            }

                            // Built from the stored hours and minutes: 2 hours 15 minutes gives
                            // "0215", written as "00215".
                            TimeSpan TimeQuantity = new TimeSpan(row.Hours, row.Minutes, 0);
                            string reason = row.ReasonCode;

                            _finalresult19.Rows.Add();
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["id"] = "F";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["number"] = number;
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["month"] = row.StartDate.ToString("yyyyMM");
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["monthRef"] = row.StartDate.ToString("MM");
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["code"] = reason;
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["quantity"] = "0" + TimeQuantity.ToString(@"hhmm");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", ex);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || all)
                {
                    // Vacations come back as a table with startDate, endDate and numberDays
                    // columns. The upper bound is one second before the midnight after the end
                    // date, so the whole last chosen day is included.
                    DataTable resF = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1.0).AddSeconds(-1.0));
                    if (resF != null && resF.Rows.Count > 0)
                    {
                        for (int i = 0; i < resF.Rows.Count; i++)
                        {
                            string number = employeeDto.RhEmployeeNumber.Trim();
                            if (number == string.Empty)
                            {
                                number = employeeDto.Number.ToString();
                            }

                            DateTime startVacationsDate = Convert.ToDateTime(resF.Rows[i]["startDate"]);
                            DateTime endVacationsDate = Convert.ToDateTime(resF.Rows[i]["endDate"]);
                            int numberDays = Convert.ToInt32(resF.Rows[i]["numberDays"]);

                            // Three overlap cases, each passing the record to
                            // calcVacationsDaysToExport at most once: the start lies inside the
                            // window; otherwise the end lies inside it; otherwise the record
                            // begins before the window and ends after it. Records wholly before or
                            // after the window fail all three and add nothing.
                            if ((startVacationsDate.Date >= (ASPxDateEdit1.Date.Date)) && (startVacationsDate.Date <= (ASPxDateEdit2.Date.Date))) //start date present
                            {
                                if ((startVacationsDate.Date <= (endVacationsDate.Date)))
                                {
                                    calcVacationsDaysToExport(employeeDto, startVacationsDate, endVacationsDate, resF, i);
                                    continue;
                                }
                            }
                            if ((endVacationsDate.Date >= (ASPxDateEdit1.Date.Date)) && (endVacationsDate.Date <= (ASPxDateEdit2.Date.Date))) //end date present. endVacationsDate still greater than endPeriodDate
                            {
                                // Moves the start forward one day at a time, keeping its time of
                                // day, until it reaches the window's first day, so days before the
                                // window are not counted.
                                while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                {
                                    startVacationsDate = startVacationsDate.AddDays(1.0);
                                }

                                calcVacationsDaysToExport(employeeDto, startVacationsDate, endVacationsDate, resF, i);
                                continue;
                            }
                            // Handles a vacation that starts before the window and ends after it.
                            // Its start is advanced to the window's first day, and the day loop
                            // then stops at the window's last day.
                            if ((ASPxDateEdit1.Date.Date > startVacationsDate.Date) && (ASPxDateEdit1.Date.Date < endVacationsDate.Date) && (ASPxDateEdit2.Date.Date < endVacationsDate.Date)) //another whole vacations period in the middle
                            {
                                if (ASPxDateEdit2.Date.Date > startVacationsDate.Date)
                                {
                                    while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                    {
                                        startVacationsDate = startVacationsDate.AddDays(1.0);
                                    }
                                    calcVacationsDaysToExport(employeeDto, startVacationsDate, endVacationsDate, resF, i);
                                }
                            }
                        }
                    }
                    resF = null;
                }
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", ex);
            }
        }

        /// <summary>
        /// Adds one "F" row for each counted day of one vacation record, limited to days inside
        /// both the record and the chosen window. Schedules are loaded by date from the day before
        /// the start to the end of the day after the end. A day is skipped when it has no schedule
        /// (unless vacations without a schedule are allowed), is a holiday for the employee, or
        /// falls on Saturday or Sunday.
        /// </summary>
        private void calcVacationsDaysToExport(EmployeeDto employeeDto, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {
            Dictionary<DateTime, ScheduleDto> dicSchedule_EmployeeFirst = Core.GetSchedulesDictionary(employeeDto.IdEmployees, startVacationsDate.Date.AddDays(-1), AppConstants.GetEndDay(endVacationsDate.AddDays(1.0)), false, null, null, null, null, null, null, null, null, null, null, null, false);
            while ((startVacationsDate.Date >= (ASPxDateEdit1.Date.Date)) && (startVacationsDate.Date <= (ASPxDateEdit2.Date.Date)) && (startVacationsDate.Date <= (endVacationsDate.Date)))
            {
                if (!ParametersDto.VacationsWithoutSchedule)
                {
                    // Unless the parameter allows vacations without a schedule, a day is not
                    // counted when it is missing from the dictionary or the employee has no
                    // schedule that day.
                    if (!dicSchedule_EmployeeFirst.ContainsKey(startVacationsDate.Date) || !dicSchedule_EmployeeFirst[startVacationsDate.Date].EmployeeHasSchedule)
                    {
                        startVacationsDate = startVacationsDate.AddDays(1.0);
                        continue;
                    }
                }

                // A holiday only advances the day; the loop condition then decides whether
                // counting goes on.
                if (TimeTrackLogic.Logic.Core.VerifyHolidays(startVacationsDate, employeeDto.IdEmployees))
                {// Verificar se é feriado
                    startVacationsDate = startVacationsDate.AddDays(1.0);
                }
                else
                {
                    if (startVacationsDate.DayOfWeek.ToString().Equals("Saturday") || startVacationsDate.DayOfWeek.ToString().Equals("Sunday"))
                    {
                        startVacationsDate = startVacationsDate.AddDays(1.0);
                        continue;
                    }
                    else
                    {
                        string number = employeeDto.RhEmployeeNumber.Trim();
                        if (number == string.Empty)
                        {
                            number = employeeDto.Number.ToString();
                        }
                        while (number.Length < 15)
                        {
                            number = "0" + number;
                        }

                        string reason = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                        // Day hours come from the time of day in the schedule's MinWorkHours:
                        // 08:00 gives 8 hours, written as "00800". A day with no schedule entry,
                        // reachable only when vacations without a schedule are allowed, uses
                        // midnight and so yields 0 hours.
                        DateTime dt = dicSchedule_EmployeeFirst.ContainsKey(startVacationsDate.Date) ? dicSchedule_EmployeeFirst[startVacationsDate.Date].MinWorkHours : DateTime.Now.Date;
                        var ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
                        double numberOfHours = ts.TotalHours;
                        // A record of less than one day, such as 0.5, halves each day's hours: 8
                        // becomes 4, written as "00400".
                        if (resF.Rows[i]["numberDays"].GetDouble() < 1)
                        {
                            numberOfHours = numberOfHours / 2;
                        }

                        // se for num mesmo dia a hora do registo tem de ser maior que a hora de inicio da ausencia pela janela de justificação unica
                        if (startVacationsDate.Date == endVacationsDate.Date && startVacationsDate.Hour > 0)
                        {
                            // For a one-day record with a start hour, the hours become end time
                            // minus start time, replacing the schedule value and the halving. For
                            // example, 09:00 to 13:30 gives 4.5 hours, written as "00430".
                            var ts2 = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute, startVacationsDate.Second);
                            ts = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - ts2;
                            numberOfHours = ts.TotalHours;
                        }

                        TimeSpan TimeQuantity = TimeSpan.FromHours(numberOfHours);


                        _finalresult19.Rows.Add();
                        _finalresult19.Rows[_finalresult19.Rows.Count - 1]["id"] = "F";
                        _finalresult19.Rows[_finalresult19.Rows.Count - 1]["number"] = number;
                        // Both month columns use the record's start date, not the day being
                        // counted, so a vacation crossing into a new month keeps all its rows in
                        // the starting month.
                        _finalresult19.Rows[_finalresult19.Rows.Count - 1]["month"] = Convert.ToDateTime(resF.Rows[i]["startDate"]).ToString("yyyyMM");
                        _finalresult19.Rows[_finalresult19.Rows.Count - 1]["monthRef"] = Convert.ToDateTime(resF.Rows[i]["startDate"]).ToString("MM");
                        _finalresult19.Rows[_finalresult19.Rows.Count - 1]["code"] = reason;
                        _finalresult19.Rows[_finalresult19.Rows.Count - 1]["quantity"] = "0" + TimeQuantity.ToString(@"hhmm");

                        startVacationsDate = startVacationsDate.AddDays(1.0);
                    }
                }
            }

        }

        /// <summary>
        /// Warns instead of writing when the result table has no rows.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_finalresult19.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }
            BuildConfFile();
        }

        /// <summary>
        /// Writes each result row as one line joined by semicolons, in the order
        /// id;number;month;monthRef;code;quantity. The file goes under the downloads path and is
        /// named with the current time to the second.
        /// </summary>
        private void BuildConfFile()
        {
            if ((_finalresult19 != null) && (_finalresult19.Rows.Count > 0))
            {
                try
                {
                    string path = "FreSoft_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                    string pathToSave = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, path);
                    global::track.infrastructure.logging.AppLog.Log.Debug("FileName: " + path);

                    StreamWriter sw = File.CreateText(pathToSave);
                    for (int i = 0; i < _finalresult19.Rows.Count; i++)
                    {
                        sw.WriteLine(string.Format("{0};{1};{2};{3};{4};{5}",

                            _finalresult19.Rows[i]["id"].ToString() //1
                            , _finalresult19.Rows[i]["number"].ToString() //Número Funcionário 15
                            , _finalresult19.Rows[i]["month"].ToString()  //Mês yyyyMM
                            , _finalresult19.Rows[i]["monthRef"].ToString()  //Mês Referencia MM
                            , _finalresult19.Rows[i]["code"].ToString()  //Tipo Falta
                            , _finalresult19.Rows[i]["quantity"].ToString() // HHMM

                            ));

                    }

                    if (sw != null)
                    {
                        // Closing the writer flushes every line to disk before the file is checked
                        // and offered for download.
                        sw.Close();
                    }

                    // The download URL is opened in a new browser window through a startup script,
                    // and only when the file exists.
                    FileInfo file2 = new FileInfo(pathToSave);
                    if (file2.Exists)
                    {
                        string urlToFile = TimeTrackLogic.DownloadsUrl + file2.Name;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + urlToFile + "','_blank');", true);
                    }


                    // Records one system audit entry with the message in four languages,
                    // attributed to the current user and the portal.
                    String translatePT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "FreSoft");
                    String translateEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "FreSoft");
                    String translateFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "FreSoft");
                    String translateES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "FreSoft");

                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, translatePT, translateEN, translateFR, translateES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success", "");
                }
                catch (Exception ex)
                {
                    // Any failure while writing, opening or auditing shows an error alert instead
                    // of the success alert and logs the exception.
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                    global::track.infrastructure.logging.AppLog.Log.Error("", ex);
                }
            }
            else
            {
                // Reached when the table is null or has no rows.
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Error", "");
            }
        }
    }
}
