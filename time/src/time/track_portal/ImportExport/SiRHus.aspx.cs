/*
 * Collects records for the employees picked in SelectionTree between the dates in ASPxDateEdit1
 * and ASPxDateEdit2, shows them in ASPxGridView1, and writes them to a semicolon-separated text
 * file for download. ButtonImport_Click empties the two result tables, fills them through LoadData
 * and LoadEmployeeData, and binds _finalresultForm5 to the grid. ButtonCreate_Click then passes
 * the bound table to BuildConfFile. Each record adds one row to each table, with the same
 * idColumn, regType, ref, numFunc and nHoras. _finalresult8 keeps the source date value, while
 * _finalresultForm5 holds the date as text for the file. Both tables are created by
 * BuildFinalTable on the first load and are shared by every handler below.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;

using DataLayer;

using track.application.Dtos.Aggregates;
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
    /// <summary>
    /// Every handler reads or rebuilds _finalresult8 and _finalresultForm5, so both must keep the
    /// six columns that BuildFinalTable defines.
    /// </summary>
    public class Sirhus : BasePageExtended
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The module flag is true when IsCloud returns true or the licence grants
            // ModuleExportation. The null-conditional operators turn a missing TimeTrackLogic or
            // licence into false rather than an exception. When ValidateUserAccess returns false,
            // the method returns before any resources or data are loaded.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            LoadLanguageResources();

            // Only the first request seeds the date editors from the stored filters and creates
            // the empty tables. Later callbacks and postbacks skip this step, so the dates the
            // user entered are not reset.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SiRHus", "");

                // ASPxDateEdit1 is the start date and ASPxDateEdit2 the end date.
                // ButtonImport_Click writes both back to these same two properties, so a later
                // first load shows the last consulted range for as long as EmployeeDetails keeps
                // it.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // Rebind results on callbacks and postbacks
                if (_finalresultForm5 != null)
                {
                    // The grid needs its data source again on each round trip to keep showing its
                    // rows. The null check skips the rebind on a request where the table does not
                    // exist.
                    ASPxGridView1.DataSource = _finalresultForm5;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.SiRHus);
            SetActiveMenuItems($"Parent{nameof(Resx.ImportExport)}", nameof(Resx.SiRHus));
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.SiRHus;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";

            ASPxLabel2.Text = Resx.Employees + ":";

            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;

            ASPxCheckBoxSubsAlim.Text = Resx.SubFood;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Both tables get identical columns: idColumn as int, and regType, ref, numFunc, data and
        /// nHoras as strings. Because data is a string column, a DateTime stored in it is kept as
        /// text. The writers below use "Data", which DataTable resolves to this column because its
        /// column lookup ignores case when only one name matches.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult8 = new DataTable();
            _finalresult8.Columns.Add("idColumn", typeof(int));
            _finalresult8.Columns.Add("regType", typeof(string));
            _finalresult8.Columns.Add("ref", typeof(string));
            _finalresult8.Columns.Add("numFunc", typeof(string));
            _finalresult8.Columns.Add("data", typeof(string));
            _finalresult8.Columns.Add("nHoras", typeof(string));
            _finalresultForm5 = new DataTable();
            _finalresultForm5.Columns.Add("idColumn", typeof(int));
            _finalresultForm5.Columns.Add("regType", typeof(string));
            _finalresultForm5.Columns.Add("ref", typeof(string));
            _finalresultForm5.Columns.Add("numFunc", typeof(string));
            _finalresultForm5.Columns.Add("data", typeof(string));
            _finalresultForm5.Columns.Add("nHoras", typeof(string));
        }

        #endregion

        #region Button Click Events

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // The end date must not be earlier than the start date. Equal dates give a one-day
            // range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Both tables are emptied before loading, so a second consult replaces the previous
            // result rather than adding to it. The SA duplicate check in LoadEmployeeData scans
            // all of _finalresult8 and relies on this clearing.
            _finalresult8.Clear();
            _finalresultForm5.Clear();
            LoadData();

            // Audit
            if (ASPxCheckBoxSubsAlim.Checked)
            {
                // The audit text is built in PT, EN, FR and ES from the same resource keys. This
                // variant uses ConsultFilter and passes the SubFood label as a fifth format
                // argument, which the ConsultMoviments variant below does not receive.
                string audit1PT = string.Format(Shared.Rm_GetString("ConsultFilter", "PT"), Shared.Rm_GetString("SiRHus", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "PT"));
                string audit1EN = string.Format(Shared.Rm_GetString("ConsultFilter", "EN"), Shared.Rm_GetString("SiRHus", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "EN"));
                string audit1FR = string.Format(Shared.Rm_GetString("ConsultFilter", "FR"), Shared.Rm_GetString("SiRHus", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "FR"));
                string audit1ES = string.Format(Shared.Rm_GetString("ConsultFilter", "ES"), Shared.Rm_GetString("SiRHus", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, audit1PT, audit1EN, audit1FR, audit1ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                string audit2PT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("SiRHus", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string audit2EN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("SiRHus", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string audit2FR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("SiRHus", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string audit2ES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("SiRHus", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, audit2PT, audit2EN, audit2FR, audit2ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }

            // The info message only reports an empty result. The empty table is still bound
            // afterwards, so the grid stops showing the previous rows.
            if (_finalresultForm5.Rows.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            ASPxGridView1.DataSource = _finalresultForm5;
            ASPxGridView1.DataBind();
        }

        private void LoadData()
        {
            // LoadEmployeeData is called once per selected node. The GUID is turned into text here
            // and parsed back there.
            var myComboBoxResult = SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto dto in myComboBoxResult)
                LoadEmployeeData(dto.IdEmployees.ToString());
        }

        /// <summary>
        /// Appends one employee's rows to both tables, in the fixed order SA, E, A, F, limited to
        /// the chosen range. An id that is not in AuxiliarTables.Employees adds nothing, and
        /// Guid.Parse throws on text that is not a GUID.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            var idEmployeeGuid = Guid.Parse(idEmployee);
            var employeeIdsList = new List<Guid> { idEmployeeGuid };

            var employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmployeeGuid);
            if (employee == null)
            {
                return;
            }

            // startDate is midnight of the first day, and endDate comes from
            // AppConstants.GetEndDay for the last day. The movement and vacation queries build
            // their own end as the last day plus one day minus one second, which is 23:59:59 of
            // that day.
            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);
            // j numbers this employee's rows across all four sections and restarts at 0 for every
            // employee. As a result, idColumn is unique only within one employee's rows.
            int j = 0;

            #region SUBSIDIOS DE ALIMENTAÇÃO

            if (ASPxCheckBoxSubsAlim.Checked)
            {
                DataTable mydt = TimeTrackLogic.DbMethods.GetEmployeeAllMovimentsFrominterval(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

                if (mydt != null && mydt.Rows.Count > 0)
                {
                    for (int i = 0; i < mydt.Rows.Count; i++)
                    {
                        bool jmp = false;

                        DateTime x = Convert.ToDateTime(mydt.Rows[i]["date"]);

                        // Before an SA row is added, every row already in _finalresult8 is scanned
                        // for an SA row with the same number on the same calendar day. Time of day
                        // is ignored, so several movements on one day give a single row. Rows of
                        // employees loaded earlier in the same consult count too, and each row's
                        // data is parsed with Convert.ToDateTime whatever its regType.
                        for (int k = 0; k < _finalresult8.Rows.Count; k++)
                        {
                            DateTime h = Convert.ToDateTime(_finalresult8.Rows[k]["data"]);

                            if (_finalresult8.Rows[k]["regType"].ToString() == "SA"
                                && _finalresult8.Rows[k]["numFunc"].ToString() == mydt.Rows[i]["number"].ToString()
                                && x.Day == h.Day && x.Month == h.Month && x.Year == h.Year)
                            {
                                jmp = true;
                                break;
                            }
                        }

                        if (!jmp)
                        {
                            _finalresult8.Rows.Add();
                            _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = j;
                            _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "SA";
                            _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = "000";//código
                            _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = mydt.Rows[i]["number"];

                            var data = Convert.ToDateTime(mydt.Rows[i]["date"]);
                            // The yyyy-MM-dd text is built by hand: a month of 3 and a day of 5
                            // become "03" and "05", giving year-03-05. Only _finalresultForm5
                            // receives this text, while _finalresult8 gets the raw date value.
                            string dataFormatada = data.Year.ToString() + "-";
                            if (data.Month < 10)
                            {
                                dataFormatada += "0";
                            }
                            dataFormatada += data.Month.ToString() + "-";
                            if (data.Day < 10)
                            {
                                dataFormatada += "0";
                            }
                            dataFormatada += data.Day.ToString();

                            _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = mydt.Rows[i]["date"];
                            // Each SA row counts as one unit, no matter how many movements fall on
                            // that day.
                            _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = "1";

                            _finalresultForm5.Rows.Add();
                            _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = j;
                            _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "SA";
                            _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = "000";//código
                            _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = mydt.Rows[i]["number"];
                            _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = dataFormatada;
                            _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = "1";

                            j++;
                        }
                    }
                }
            }
            #endregion

            #region HORAS EXTRAS

            // Extra hours are fetched by employee id with Date between startDate and endDate. They
            // are then sorted by date, so the E rows appear in date order.
            IEnumerable<ExtraHourDto> extraHoursQuery = CrudService.GetByFilters<ExtraHourDto>(new[]
            {
                CrudFilter.In("IdEmployees", employeeIdsList),
                CrudFilter.Between("Date", startDate, endDate)
            });

            var myExtraHourResult = extraHoursQuery.OrderBy(x => x.Date).ToList();

            if (myExtraHourResult != null && myExtraHourResult.Count > 0)
            {
                // minHoursToExtract is a per-employee threshold. When it is above zero, only the
                // part of each quantity above it is exported.
                int minHoursToExtract = Core.GetMinExtraHoursToExport(employee);

                foreach (var myHoras in myExtraHourResult)
                {
                    string horasToExtract = myHoras.Quantity.ToString();
                    // With a threshold of 2, a quantity of 3.5 exports "1.50", using the current
                    // culture's decimal separator. A quantity of exactly 2 leaves 0 and is
                    // skipped, and a quantity of 1.5 is skipped as well. With a threshold of 0 or
                    // less, the quantity is exported as Quantity.ToString() gives it.
                    if (minHoursToExtract > 0)
                    {
                        try
                        {
                            if (minHoursToExtract <= myHoras.Quantity)
                            {
                                var res = myHoras.Quantity - minHoursToExtract;
                                if (res > 0)
                                {
                                    horasToExtract = string.Format("{0:0.00}", res);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // If this block throws, the error is logged and the row is still
                            // written with the unreduced quantity.
                            AppLog.Log.Error("", ex);
                        }
                    }

                    _finalresult8.Rows.Add();
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = j;
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "E";
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = "000";//código
                    // E rows always use employee.Number, whereas A rows prefer RhEmployeeNumber.
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = employee.Number;

                    var data = myHoras.Date;
                    string dataFormatada = data.Year.ToString() + "-";
                    if (data.Month < 10)
                        dataFormatada += "0";
                    dataFormatada += data.Month.ToString() + "-";
                    if (data.Day < 10)
                        dataFormatada += "0";
                    dataFormatada += data.Day.ToString();

                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = myHoras.Date;
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = horasToExtract;

                    _finalresultForm5.Rows.Add();
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = j;
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "E";
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = "000";//código
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = employee.Number;
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = dataFormatada;
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = horasToExtract;

                    j++;
                }
            }
            #endregion

            #region AUSÊNCIAS

            // When the repository returns null, no A rows are added.
            var myAbsenceResult = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIdsList, startDate, endDate, null, 0, 1, true);
            if (myAbsenceResult != null)
            {
                foreach (var result in myAbsenceResult)
                {
                    // numFunc for absences is RhEmployeeNumber with whitespace trimmed. When that
                    // leaves an empty string, it falls back to Number.
                    string idEmployeeToExport = employee.RhEmployeeNumber.Trim();
                    if (idEmployeeToExport == string.Empty)
                    {
                        idEmployeeToExport = employee.Number.ToString();
                    }

                    _finalresult8.Rows.Add();
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = j;
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "A";
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = result.ReasonCode;
                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = idEmployeeToExport;

                    var day = result.StartDate;
                    string dataFormatada = day.Year.ToString() + "-";
                    if (day.Month < 10)
                        dataFormatada += "0";
                    dataFormatada += day.Month.ToString() + "-";
                    if (day.Day < 10)
                        dataFormatada += "0";
                    dataFormatada += day.Day.ToString();

                    _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = result.StartDate;
                    double nHoras;
                    // Absences of one day or less are exported in hours from Hours and Minutes,
                    // and longer ones as the day count. For example, 7 hours 30 minutes gives
                    // TotalHours 7.5, written "7,5", and NumberDays 3 gives "3". Replacing '.'
                    // with ',' makes the decimal separator a comma whatever the current culture.
                    if (result.Absence.NumberDays <= 1)
                    {
                        TimeSpan ts = new TimeSpan(result.Hours, result.Minutes, 0);
                        nHoras = ts.TotalHours;
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = nHoras.ToString().Replace('.', ',');
                    }
                    else
                    {
                        nHoras = result.Absence.NumberDays;
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = nHoras.ToString().Replace('.', ',');
                    }

                    _finalresultForm5.Rows.Add();
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = j;
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "A";
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = result.ReasonCode;
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = idEmployeeToExport;
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = dataFormatada;
                    // The value computed once above is reused here, so both tables always carry
                    // the same nHoras text for an absence.
                    _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = nHoras.ToString().Replace('.', ',');

                    j++;
                }
            }
            #endregion

            #region FÉRIAS

            // Vacations use the same 23:59:59 end of interval as the movement query.
            DataTable mydtVac = TimeTrackLogic.DbMethods.GetEmployeeDatePeriodVacations(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
            if (mydtVac != null && mydtVac.Rows.Count > 0)
            {
                if (mydtVac != null && mydtVac.Rows.Count > 0)
                {
                    for (int i = 0; i < mydtVac.Rows.Count; i++)
                    {
                        _finalresult8.Rows.Add();
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = j;
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "F";
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = "000";
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = mydtVac.Rows[i]["number"];

                        var dateVac = Convert.ToDateTime(mydtVac.Rows[i]["startDate"]);
                        // Unlike the other sections, this text date has no separators: a month of
                        // 3 and a day of 5 give year0305.
                        string date = dateVac.Year.ToString();
                        if (dateVac.Month < 10)
                            date += "0";
                        date += dateVac.Month.ToString();
                        if (dateVac.Day < 10)
                            date += "0";
                        date += dateVac.Day.ToString();

                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = mydtVac.Rows[i]["startDate"];
                        // nHoras carries numberDays exactly as the query returns it, with no
                        // decimal conversion.
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = mydtVac.Rows[i]["numberDays"];

                        _finalresultForm5.Rows.Add();
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = j;
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "F";
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = "000";
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = mydtVac.Rows[i]["number"];
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = date;
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = mydtVac.Rows[i]["numberDays"];

                        j++;
                    }
                }
            }
            #endregion
        }

        #endregion


        #region Process Results

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The emptiness check reads _finalresult8, while BuildConfFile writes from the grid's
            // data source, which ButtonImport_Click sets to _finalresultForm5. After a consult,
            // both tables hold the same number of rows.
            if (_finalresult8.Rows.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }
            BuildConfFile();
        }

        #region File Creation

        /// <summary>
        /// Writes one line per grid row as regType;ref;numFunc;Data;nHoras, for example
        /// E;000;number;text date;1.50. It then asks the browser to open the file's URL and shows a
        /// success message. A failure while creating the file reaches the outer catch, and a
        /// failure while writing reaches the inner one; both log the error and show
        /// ErrorCreatingFile.
        /// </summary>
        private void BuildConfFile()
        {
            try
            {
                StreamWriter writer;
                // The name has minute resolution and a unique suffix, so two exports in the same minute
                // get separate files. The content is plain
                // semicolon-separated text despite the .xls extension.
                string confFileName = "siRHus" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".xls";
                // The file is saved under DownloadsPath, and the browser opens it through
                // DownloadsUrl plus the file name, so the two settings must point to the same
                // folder.
                var confFileToDownloadPath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, confFileName);

                FileHelper.EnsureDirectoryExists(confFileToDownloadPath);
                writer = File.CreateText(confFileToDownloadPath);
                try
                {
                    string linha;
                    // If no table is bound to the grid, myresult is null. The loop then throws
                    // into the inner catch, after the export audit has already been written.
                    var myresult = (DataTable)ASPxGridView1.DataSource;

                    string auditExport1PT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "SiRHus");
                    string auditExport1EN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "SiRHus");
                    string auditExport1FR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "SiRHus");
                    string auditExport1ES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "SiRHus");

                    // The export audit is recorded before any line is written, so it is logged
                    // even when writing fails afterwards.
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditExport1PT, auditExport1EN, auditExport1FR, auditExport1ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    for (int i = 0; i < myresult.Rows.Count; i++)
                    {
                        linha = myresult.Rows[i]["regType"].ToString();
                        linha += ";";
                        linha += myresult.Rows[i]["ref"].ToString();
                        linha += ";";
                        linha += myresult.Rows[i]["numFunc"].ToString();
                        linha += ";";
                        linha += myresult.Rows[i]["Data"].ToString();
                        linha += ";";
                        linha += myresult.Rows[i]["nHoras"].ToString();
                        writer.WriteLine(linha);
                        linha = string.Empty;
                    }

                    FileInfo f = new FileInfo(confFileToDownloadPath);
                    if (f.Exists)
                    {
                        string url = TimeTrackLogic.DownloadsUrl + f.Name;
                        // window.open runs in the browser once the response arrives, by which time
                        // writer has already been closed below.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }

                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

                    myresult?.Dispose();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                }

                // The inner catch absorbs writing errors, so this close is reached on both the
                // success path and the error path.
                if (writer != null)
                    writer.Close();
            }
            catch (Exception ex)
            {
                // This branch catches errors raised before or while creating the file, and errors
                // from Close.
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }

        #endregion

        #endregion

        #region Controls

        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ButtonImport;
        protected DevExpress.Web.ASPxLabel ASPxLabel2;
        /// <summary>
        /// Supplies the selected employees through GetSelectedNodesReport, and the DdNodes text
        /// written into the consult audit.
        /// </summary>
        protected SelectionTree SelectionTree;
        protected DevExpress.Web.ASPxLabel ASPxLabel5;
        /// <summary>
        /// Start of the consulted range; its Date part is used as the first day.
        /// </summary>
        protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
        protected DevExpress.Web.ASPxLabel ASPxLabel1;
        /// <summary>
        /// End of the consulted range; the whole of this day is included.
        /// </summary>
        protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
        /// <summary>
        /// When checked, LoadEmployeeData also adds SA rows, and the consult audit uses
        /// ConsultFilter instead of ConsultMoviments.
        /// </summary>
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxSubsAlim;
        /// <summary>
        /// Shows _finalresultForm5. Its DataSource is the table that BuildConfFile writes to the
        /// file.
        /// </summary>
        protected DevExpress.Web.ASPxGridView ASPxGridView1;
        protected DevExpress.Web.ASPxButton ButtonCreate;

        #endregion
    }
}
