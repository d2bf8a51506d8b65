/*
 * Builds an export of employees' extra hours, absences and vacations for a chosen date range and
 * export type, shows it in a grid, and writes it to a downloadable text file. Page_Load checks
 * module access and sets labels, and on the first request creates two tables with matching
 * columns. ButtonImport_Click clears both tables and calls loadData, which runs LoadEmployeeData
 * once per selected employee; vacation records are expanded day by day in
 * calcVacationsDaysToExport. Rows are added in pairs: _finalresult keeps the raw codes written to
 * the file, and _finalresultForm keeps the same row with readable text for the grid.
 * ButtonCreate_Click needs a prior consult that produced rows, and then passes _finalresult to the
 * file generator in BuildConfFile.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using time.track_portal;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.application.Logic.ImportExport;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources;
using track.application.Constants;
using Localization = track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class Primavera : BasePageExtended
    {
        /// <summary>
        /// File generator. Page_Load assigns it only on the first request, and BuildConfFile
        /// replaces it before calling generateFile, so no state carries over from one export to the
        /// next.
        /// </summary>
        global::track.application.Logic.ImportExport.Primavera primavera;
        #region Events
        /// <summary>
        /// Page_Load event handler
        /// </summary>
        /// <returns>NA</returns>
        protected void Page_Load(object sender, EventArgs e)
        {
            // In a cloud deployment the module check always passes; otherwise it depends on the
            // licence's exportation flag. If TimeTrackLogic is null, both null-conditional reads
            // give null, the comparison is false, and access is checked with module false.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            // Runs before the postback branch, so captions and grid resources are set again on
            // every request, callbacks included.
            loadLanguageResources();

            // On callbacks and postbacks the grid gets its data source again from the display
            // table, so that grid callbacks such as paging or sorting have rows to work on; this
            // depends on _finalresultForm still holding the last consult's rows between requests.
            if (IsCallback || IsPostBack)
            {
                //Volta a carregar os dados da tabela
                if (_finalresultForm != null)
                {
                    // The grid always shows the display table, with Sim/Não and Dias/Horas, and
                    // never the raw file table.
                    ASPxGridView1.DataSource = _finalresultForm;
                    ASPxGridView1.DataBind();
                }
            }
            else
            {
                //Audit Page View
                AddViewPageAudit("Primavera", "");

                //Set Date Filters
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                // Filters start from the dates stored for the user, which ButtonImport_Click
                // writes back after each consult, so a later first load shows the last range used.
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                //Load data
                LoadInitialData();
                // Only built on the first load. BuildConfFile creates its own instance before it
                // generates the file.
                primavera = new global::track.application.Logic.ImportExport.Primavera();
            }
        }

        /// <summary>
        /// Loads Language resources for the page.
        /// </summary>
        /// <returns>NA</returns>
        private void loadLanguageResources()
        {
            // Breadcrumb, active menu item and header take the same fixed page name on every
            // request; only the labels below come from the localized resources.
            UpdateBreadcrumbText(Localization.Resx.ImportExport, "Primavera");
            SetActiveMenuItems("ParentImportExport", "Primavera");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = "Primavera";
            //Filters
            this.ASPxLabel3.Text = Localization.Resx.ExportType + ":";
            // Items are addressed by position. Their values "0" to "3" mean all, extra hours,
            // absences and vacations. LoadEmployeeData and BuildConfFile both rely on that mapping.
            this.ASPxRadioButtonList1.Items[0].Text = Localization.Resx.AllM;
            this.ASPxRadioButtonList1.Items[1].Text = Localization.Resx.ExtraHours;
            this.ASPxRadioButtonList1.Items[2].Text = Localization.Resx.Absences;
            this.ASPxRadioButtonList1.Items[3].Text = Localization.Resx.Vacations;
            // This caption is a literal rather than a resource. The checkbox decides whether extra
            // F40 rows are added for long absences with certain codes and for long vacation days.
            this.ASPxCheckBoxCreate.Text = "Criar ausência F40 em caso de férias/ausências";
            this.ASPxLabel1.Text = Localization.Resx.EndDate + ":";
            this.ASPxLabel5.Text = Localization.Resx.StartDate + ":";
            this.ASPxLabel2.Text = Localization.Resx.Employees + ":";
            // The consult button fills the preview tables; the create button only writes what the
            // last consult produced.
            this.ButtonImport.Text = Localization.Resx.Consult;
            this.ButtonCreate.Text = Localization.Resx.CreateFile;
        }

        /// <summary>
        /// Loda Initial data for the page.
        /// </summary>
        /// <returns>NA</returns>
        private void LoadInitialData()
        {
            //Reset datatable                                       
            BuildFinalTable(); // final result FullStep           
        }

        /// <summary>
        /// Creates both tables with ten string columns in the same order. The display table gets
        /// rows by copying ItemArray, which matches values by position, so the two column lists
        /// must keep the same order and count.
        /// </summary>
        private void BuildFinalTable()
        {
            // New instances replace any earlier tables and drop their rows; this only runs on the
            // first request, and consults afterwards only clear rows.
            _finalresult = new DataTable();
            _finalresultForm = new DataTable();
            _finalresult.Columns.Add("HorasFaltas", typeof(string)); // H or F
            _finalresult.Columns.Add("Funcionario", typeof(string)); // ID
            _finalresult.Columns.Add("Data", typeof(string));
            _finalresult.Columns.Add("Codigo", typeof(string));
            _finalresult.Columns.Add("Duracao", typeof(string));
            // Holds "1" when Duracao is in hours and "0" when it is in days; the display table
            // shows these as "Horas" and "Dias".
            _finalresult.Columns.Add("Horas", typeof(string));
            // The file table spells these two columns "Subs."; the display table uses "Sub." at
            // the same positions, so code that addresses them by name must use the spelling of the
            // table it touches.
            _finalresult.Columns.Add("Subs.Alimentacao", typeof(string));
            _finalresult.Columns.Add("Subs.Turno", typeof(string));
            _finalresult.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult.Columns.Add("ExcluiProcessamento", typeof(string));

            // Same positions as the file table above, so each copied ItemArray lands column for
            // column.
            _finalresultForm.Columns.Add("HorasFaltas", typeof(string)); // H or F
            _finalresultForm.Columns.Add("Funcionario", typeof(string)); // ID
            _finalresultForm.Columns.Add("Data", typeof(string));
            _finalresultForm.Columns.Add("Codigo", typeof(string));
            _finalresultForm.Columns.Add("Duracao", typeof(string));
            _finalresultForm.Columns.Add("Horas", typeof(string));
            // "Sub." spelling here; the per-row conversion code reads and writes these names on
            // the display table.
            _finalresultForm.Columns.Add("Sub.Alimentacao", typeof(string));
            _finalresultForm.Columns.Add("Sub.Turno", typeof(string));
            _finalresultForm.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm.Columns.Add("ExcluiProcessamento", typeof(string));
        }

        /// <summary>
        /// ButtonImport event handler
        /// </summary>
        /// <returns>NA</returns>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            //Checks if a start date was inserted
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                // Rejects a range whose end lies before its start; equal dates pass and give a
                // one-day range, because LoadEmployeeData widens the end date with GetEndDay.
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }
            //Get Selection
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                // Returns before the tables are cleared, so the grid keeps showing the previous
                // consult's rows.
                ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            //Sets the dates to match the filters again
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            // Saves the chosen range so the next first load of the page starts with it (see
            // Page_Load).
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            //Reset datatable
            _finalresult.Clear();
            // Both tables are cleared together so their rows stay paired; Clear keeps the columns
            // made in BuildFinalTable.
            _finalresultForm.Clear();

            //load WorkResume data
            loadData();
            // Only the display table is checked; both tables have the same number of rows because
            // every row is added in pairs.
            if (_finalresultForm.Rows.Count == 0)
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");

            // Rebinding right away shows the new rows in this response; later requests rebind in
            // Page_Load.
            ASPxGridView1.DataSource = _finalresultForm;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// loadData event handler
        /// </summary>
        /// <returns>NA</returns>
        private void loadData()
        {
            // Nothing here removes duplicates, so if the selection reports the same employee
            // twice, that employee's rows are added twice.
            foreach (EmployeeReportDto item in SelectionTree.GetSelectedNodesReport())
            {
                // The id goes to LoadEmployeeData as a string and is parsed back to a Guid there.
                LoadEmployeeData(item.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Adds one employee's rows in this order: extra hours, per-absence rows, grouped absence
        /// rows, then vacation days. Each of the three sections has its own try block, so an
        /// exception is logged and the sections after it still run. The selected radio value ("0"
        /// to "3") decides which sections run.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            //Format parameter to GUID
            var employeeId = Guid.Parse(idEmployee);
            // Single-element list, because the repository and CRUD queries below take a collection
            // of employee ids.
            var EmployeesIds = new List<Guid>();
            EmployeesIds.Add(employeeId);

            //Obtain the employee by Guid
            EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employeeId);
            // An employee missing from the cached employee list produces no rows and no message.
            if (employee == null) return;

            //Gets filter dates   
            DateTime startDate = ASPxDateEdit1.Date.Date;
            // The start is cut to midnight, and the end is passed through GetEndDay so that
            // records on the last selected day fall inside the range.
            DateTime endDate = ASPxDateEdit2.Date.GetEndDay();
            // Although named for extra hours, this flag is set when "0" (all) is selected, and the
            // absence and vacation sections read it too.
            bool flagFilterExtraHours = false;
            try
            {
                #region ExtraHours
                // Value is read with ToString() in each section; if no item were selected, each
                // section would throw, log its error and add no rows.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    flagFilterExtraHours = true;
                }

                // Runs for "1" (extra hours) or when all types are selected.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || flagFilterExtraHours)
                {
                    //Get WorkResume aggregate 
                    List<WorkResumeAggregateDto> workResumes = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(EmployeesIds, startDate, endDate, false, false, true, true);
                    //Get list of Extrahours by Emp and Date
                    List<ExtraHourDto> listOfExtraHours = CrudService.GetByFilters<ExtraHourDto>(
                        new[]
                        {
                            CrudFilter.In("IdEmployees", EmployeesIds),
                            CrudFilter.Between("Date", startDate, endDate)
                        },
                        CrudOrderBy.Ascending(nameof(ExtraHourDto.Date))
                    );

                    // A null or empty result skips the extra-hour export for this employee; the
                    // work resumes fetched above are only used to match dates inside this loop.
                    if (listOfExtraHours != null && listOfExtraHours.Count > 0)
                    {
                        //minimum quantity of extrahours to export
                        int minToExport = Core.GetMinExtraHoursToExport(employee);
                        //Foreach Extrahour in the workResume
                        foreach (var extraHour in listOfExtraHours)
                        {
                            // Defaults to the full recorded quantity; the minimum threshold below
                            // can replace it with the part above the threshold or skip the record.
                            string tempQuantity = extraHour.Quantity.ToString();

                            // The exported employee id is the trimmed HR number, with a fallback
                            // to the internal employee number when that is blank; the absence
                            // section repeats the same rule.
                            string rhEmployeeNumber = employee.RhEmployeeNumber.Trim();
                            if (rhEmployeeNumber == string.Empty)
                            {
                                rhEmployeeNumber = employee.Number.ToString();
                            }

                            #region Extrahour code

                            // An extra hour is exported when its type is on the ignore-approval
                            // list, or when a work resume exists for its processing date; any
                            // other record is skipped.
                            bool isIgnoredType = DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours);
                            // Matching uses DateOfProccess, while the row's Data column below
                            // takes extraHour.Date.
                            if (isIgnoredType || workResumes.FirstOrDefault(wr => wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) != null)
                            {
                                #region Export code

                                // With a threshold of 0 or less, the quantity is exported
                                // unchanged. Example with threshold 1: quantity 3.5 becomes 2.50,
                                // quantity 1 gives t = 0 and is skipped, quantity 0.5 is skipped
                                // at the next line.
                                if (minToExport > 0)
                                {
                                    try
                                    {
                                        if ((decimal)minToExport > extraHour.Quantity) continue;

                                        // The threshold is subtracted in the same units as
                                        // Quantity; the "0.00" format always gives two decimals,
                                        // and its separator follows the current culture.
                                        decimal t = extraHour.Quantity - (decimal)minToExport;
                                        //to export the value now we need decimal separator equal to "."
                                        if (t > 0)
                                            tempQuantity = String.Format("{0:0.00}", t);
                                        else
                                            continue;
                                    }
                                    catch (Exception ex)
                                    {
                                        // If the adjustment throws, the error is logged and the
                                        // row is still added with the quantity text set before the
                                        // failure.
                                        AppLog.Log.Error("", ex);
                                    }
                                }

                                // Rows are appended empty and then filled through the last index;
                                // Rows[Count - 1] is the row just added, because nothing else adds
                                // rows between these lines.
                                _finalresult.Rows.Add();
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "H";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = extraHour.Date;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = tempQuantity;
                                // Extra hours are always exported in hours ("1"), with both
                                // subsidies and both exclusion flags at "0".
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                                ///// Variávei para a página, ou seja Forms
                                _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);
                                // In the display row, a file value of "0" in these four columns
                                // shows as "Sim" and any other value as "Não"; Horas "0" shows as
                                // "Dias" and anything else as "Horas". The same conversion follows
                                // every row added in this file.
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                                #endregion
                            }
                            #endregion
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", ex);
            }

            #region Absences and Vacations

            #region Absences
            try
            {
                // Runs for "2" (absences) or when all types are selected. Schedules are read from
                // one day before the start to the end of the day after the end, then looked up by
                // each absence's end date.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || flagFilterExtraHours)
                {
                    // The id is parsed again from the string; it is the same value as employeeId.
                    var schedules = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), ASPxDateEdit1.Date.Date.AddDays(-1), ASPxDateEdit2.Date.AddDays(1).GetEndDay());
                    // Key is the reason id; the value holds the summed duration, the employee id
                    // to export and the reason code. The first absence of a reason fixes the last
                    // two.
                    var absencesToGroupByReason = new Dictionary<Guid, Tuple<TimeSpan, string, string>>();

                    //Get list of Absences With Reasons 
                    List<AbsenceWithReasonDto> absencesWithReasonList = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(EmployeesIds, startDate, endDate, null, AbsenceStatus.Approved, AbsenceType.AbsenceOrJustification, true);
                    // A null list gives no per-absence rows, and the grouping loop then runs over
                    // an empty dictionary.
                    if (absencesWithReasonList != null)
                    {
                        foreach (AbsenceWithReasonDto absence in absencesWithReasonList)
                        {
                            string rhEmployeeNumber = employee.RhEmployeeNumber.Trim();
                            if (rhEmployeeNumber == string.Empty)
                            {
                                rhEmployeeNumber = employee.Number.ToString();
                            }

                            // An absence is summed per reason only when the group checkbox is
                            // ticked and its reason is marked GroupOnExport; otherwise it gets its
                            // own row below.
                            if (ASPxCheckBoxGroupAbsences.Checked && absence.Reason.GroupOnExport)
                            {
                                if (absencesToGroupByReason.ContainsKey(absence.IdReasons))
                                {
                                    // Tuples are immutable, so the entry is replaced with the new
                                    // sum. Example: 3h00 and then 2h30 for the same reason leave
                                    // 5h30.
                                    absencesToGroupByReason[absence.IdReasons] = new Tuple<TimeSpan, string, string>(absencesToGroupByReason[absence.IdReasons].Item1.Add(new TimeSpan(absence.Hours, absence.Minutes, 0)), absencesToGroupByReason[absence.IdReasons].Item2, absencesToGroupByReason[absence.IdReasons].Item3);
                                }
                                else
                                {
                                    // Hours and minutes are read into a TimeSpan; an absence of
                                    // 1h45 starts the group at 105 minutes.
                                    absencesToGroupByReason.Add(absence.IdReasons, new Tuple<TimeSpan, string, string>(new TimeSpan(absence.Hours, absence.Minutes, 0), rhEmployeeNumber, absence.ReasonCode));
                                }
                            }
                            else
                            {
                                _finalresult.Rows.Add();
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                                // Dated by the absence's end date; the schedule for that date sets
                                // the day length used below.
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = absence.EndDate;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = absence.ReasonCode;

                                //Converter Hora em Duracao

                                TimeSpan temp = new TimeSpan(absence.Hours, absence.Minutes, 0);
                                // Hours rounded to two places; example 2h20 gives 2.333 and then
                                // 2.33.
                                double HorasTotal = Math.Round(temp.TotalHours, 2);

                                // Without a schedule this stays at today's midnight, so its hour
                                // and minute are both 0 in the comparisons below.
                                DateTime dtMinWorkHours = DateTime.Now.Date;
                                DateTime dtTemp = absence.EndDate;
                                // A day counts as scheduled only when a schedule entry exists for
                                // the date and its EmployeeHasSchedule flag is set.
                                bool hasSchedule = schedules.ContainsKey(dtTemp.Date) && schedules[dtTemp.Date].EmployeeHasSchedule;
                                if (hasSchedule)
                                {
                                    dtMinWorkHours = schedules[dtTemp.Date].MinWorkHours;
                                }

                                string horainteiraZero = "1";
                                // Reasons exported in days switch Horas to "0" and default to one
                                // day; with no schedule the duration stays 1 whatever the absence
                                // length.
                                if (absence.Reason.ExportedInDays)
                                {
                                    horainteiraZero = "0";
                                    HorasTotal = 1;
                                    if (hasSchedule)
                                    {
                                        // An absence exactly as long as the scheduled minimum work
                                        // hours is one whole day; any other length becomes a
                                        // fraction of that day.
                                        if (dtMinWorkHours.Hour == temp.Hours && dtMinWorkHours.Minute == temp.Minutes)
                                        {
                                            horainteiraZero = "0";
                                            HorasTotal = 1;
                                        }
                                        else
                                        {
                                            var minwh = new TimeSpan(dtMinWorkHours.Hour, dtMinWorkHours.Minute, 0);
                                            // Example: a 4h00 absence on a day with 8h00 minimum
                                            // work hours gives 4 / 8 = 0.5; 6h00 of 8h00 gives
                                            // 0.75.
                                            HorasTotal = temp.TotalHours / minwh.TotalHours;
                                            HorasTotal = Math.Round(HorasTotal, 2);
                                        }
                                    }
                                }

                                // ToString() follows the current culture; replacing '.' with ','
                                // makes the file use a comma either way, so 2.33 is written as
                                // "2,33".
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = HorasTotal.ToString().Replace('.', ',');
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = horainteiraZero;

                                // Set to 1 when the absence covers a whole day, either as a
                                // day-based duration of exactly 1 or as an absence equal to the
                                // scheduled minimum hours; otherwise 0.
                                int descontarsubAlimentacao;
                                // Example: an hour-based 8h00 absence with an 8h00 schedule gives
                                // 1; a day-based 0.5 gives 0; with no schedule, only a 0h00
                                // absence matches the midnight default.
                                if ((horainteiraZero == "0" && HorasTotal == 1) || (temp.Hours == dtMinWorkHours.Hour && temp.Minutes == dtMinWorkHours.Minute)) //isto tem de ser assim , depois repito mas é noutra condição pois isto é no total para as faltas que são o que interessa
                                {
                                    descontarsubAlimentacao = 1;
                                }
                                else
                                {
                                    descontarsubAlimentacao = 0;
                                }

                                // This flag follows the absence's length, while the shift subsidy
                                // and both exclusion flags are always "0" for absence rows.
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = descontarsubAlimentacao.ToString();

                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                                ///// Variávei para a página, ou seja Forms
                                _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);
                                // The display row starts as a copy of the file row; these columns
                                // are written again, and the flag columns are then converted to
                                // readable text.
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = absence.ReasonCode;
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = HorasTotal.ToString().Replace('.', ',');
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = absence.EndDate;
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";

                                // The F40 row depends on HorasTotal, which is in hours for
                                // hour-based reasons and a day fraction for day-based ones.
                                // Example: a 3.5h absence exported in hours qualifies, but a whole
                                // day exported as 1 does not.
                                if (ASPxCheckBoxCreate.Checked && HorasTotal > 3)
                                {
                                    // Only these reason codes get the extra row; for any other
                                    // code the checkbox has no effect.
                                    if (absence.ReasonCode == "F01" || absence.ReasonCode == "F81" || absence.ReasonCode == "F10" || absence.ReasonCode == "F09" || absence.ReasonCode == "F62")
                                    {
                                        // The extra row shares the date, employee id and
                                        // meal-subsidy flag of the absence that led to it.
                                        _finalresult.Rows.Add();
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = absence.EndDate;
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = "F40";
                                        // The F40 row is always one unit in hours ("1" in Horas),
                                        // whatever the source absence's unit.
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "1";
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = descontarsubAlimentacao.ToString();
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                        _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                                        ///// Variávei para a página, ou seja Forms
                                        _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = "F40";
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = "1";
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = absence.EndDate;
                                        if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                                        else
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                                        if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                                        else
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                                        if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                                        else
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";

                                        if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                                        else
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                                        if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                                        else
                                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                                    }
                                }
                            }
                        }
                    }

                    // Grouped totals become one row per reason for this employee, since the
                    // dictionary is built again on each LoadEmployeeData call.
                    if (absencesToGroupByReason.Count > 0)
                    {
                        foreach (var absenceToGroupByReason in absencesToGroupByReason)
                        {
                            // Only totals above 240 minutes are exported; smaller groups add no
                            // row at all. Example: 2h + 1h30 = 210 minutes is dropped, while 3h +
                            // 1h30 = 270 minutes gives a row with "4,5".
                            if (absenceToGroupByReason.Value.Item1.TotalMinutes > 240)
                            {
                                _finalresult.Rows.Add();
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = absenceToGroupByReason.Value.Item2;
                                // Grouped rows are dated with the filter's end date, not with any
                                // single absence's date.
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = absenceToGroupByReason.Value.Item3;

                                // Grouped totals are always in hours ("1" below) and never
                                // converted to days, even for reasons exported in days.
                                double HorasTotal = absenceToGroupByReason.Value.Item1.TotalHours;
                                HorasTotal = Math.Round(HorasTotal, 2);

                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = HorasTotal.ToString().Replace('.', ',');
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";

                                // Grouped rows never discount the meal subsidy, unlike per-absence
                                // rows.
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = "0";

                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                                ///// Variávei para a página, ou seja Forms
                                _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = absenceToGroupByReason.Value.Item3;
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = HorasTotal.ToString().Replace('.', ',');
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = absenceToGroupByReason.Value.Item2;
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date;
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                                else
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }

            try
            {
                #region Vacations
                // Runs for "3" (vacations) or when all types are selected; the query's end bound
                // is one second before the midnight after the end date.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || flagFilterExtraHours)
                {
                    //Get Employee Vacation by period and number of Dayss
                    DataTable resF = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

                    // Null and empty results both skip the vacation export.
                    if (resF != null)
                    {
                        if (resF.Rows.Count > 0)
                        {
                            for (int i = 0; i < resF.Rows.Count; i++)
                            {
                                var rhEmployeeNumber = employee.RhEmployeeNumber.Trim();
                                if (rhEmployeeNumber == string.Empty)
                                    rhEmployeeNumber = employee.Number.ToString();

                                // The start keeps its time of day; calcVacationsDaysToExport uses
                                // it for single-day partial vacations.
                                DateTime startVacationsDate = Convert.ToDateTime(resF.Rows[i]["startDate"]);
                                DateTime endVacationsDate = Convert.ToDateTime(resF.Rows[i]["endDate"]);
                                // Read from each record; the whole-day or half-day choice reads
                                // numberDays again from the table inside
                                // calcVacationsDaysToExport.
                                int numberDias = Convert.ToInt32(resF.Rows[i]["numberDays"]);
                                //verificar as ferias dentro da periodo filtrado, o data incial e final
                                #region verificacao c data
                                if (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                                {
                                    //datainicial e data final estao dentro do periodo
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                                else if (endVacationsDate.Date >= ASPxDateEdit1.Date.Date && endVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                                {
                                    //datainicial nao dentro, mas a data final esta..      
                                    while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                    {
                                        // The start moves forward one day at a time until it
                                        // reaches the filter start, and keeps its original time of
                                        // day. Example: vacation from day 1 to day 10 with a
                                        // filter from day 5 to day 20 is exported for days 5 to
                                        // 10.
                                        startVacationsDate = startVacationsDate.AddDays(1);
                                    }
                                    // The record index goes along so the helper can read the
                                    // employee id, original start and numberDays from the same
                                    // row.
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                                else if (ASPxDateEdit1.Date.Date > startVacationsDate.Date && ASPxDateEdit1.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date > startVacationsDate.Date)
                                {
                                    //datainicial filtrado esta a meio das ferias E datafinal filtrada esta a meio das ferias..                                    
                                    while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                    {
                                        // Here the vacation covers the whole filter; the start
                                        // moves to the filter start, and the helper stops at the
                                        // filter end. Example: vacation from day 1 to day 10 with
                                        // a filter from day 5 to day 8 gives days 5 to 8.
                                        startVacationsDate = startVacationsDate.AddDays(1);
                                    }
                                    // Same helper as the other branches; only the start date
                                    // passed differs.
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                                #endregion
                            }
                        }
                    }
                    resF = null;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logged with the same message text as the absences section, so the log entry
                // alone does not show which section failed.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }
            #endregion
        }
        #region Calc Da;s
        /// <summary>
        /// Adds one row per day of a vacation record, from the given start until the vacation end
        /// or the filter end, whichever comes first, both days included. Each day may also get an
        /// F40 row. The caller must already have moved the start into the filter range, or the loop
        /// adds nothing.
        /// </summary>
        private void calcVacationsDaysToExport(string idEmployee, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {
            // When vacations are set to ignore schedules, the dictionary is left empty and is
            // never consulted, so every day is exported with the default length; otherwise
            // schedules cover one day on each side of the vacation.
            var schedules = ParametersDto.VacationsWithoutSchedule ? new Dictionary<DateTime, ScheduleDto>() : Core.GetSchedulesDictionary(Guid.Parse(idEmployee), startVacationsDate.Date.AddDays(-1), endVacationsDate.AddDays(1).GetEndDay());

            // The comparisons use dates only, so the time carried by startVacationsDate does not
            // stop the last day from being included.
            while (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date && startVacationsDate.Date <= endVacationsDate.Date)
            {
                // Default day length of 8h00; only the hour, minute and second of this value are
                // read.
                DateTime dtMinWorkHours = new DateTime(2001, 1, 1, 8, 0, 0);

                // When schedules are used, days without a scheduled shift are skipped and produce
                // no row.
                if (!ParametersDto.VacationsWithoutSchedule && (!schedules.ContainsKey(startVacationsDate.Date) || !schedules[startVacationsDate.Date].EmployeeHasSchedule))
                {
                    //no work shift
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                _finalresult.Rows.Add();
                _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                // The employee id comes from the vacation query's own column, not from the
                // HR-number fallback used for extra hours and absences.
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                // Stored as the date's culture-formatted text, including its time of day.
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                // Every vacation row uses the configured vacation code.
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                //calculo da duração, considerando 8 horas como standard e 4 como meio dia                                
                if (schedules.ContainsKey(startVacationsDate.Date) && schedules[startVacationsDate.Date].EmployeeHasSchedule)
                {
                    dtMinWorkHours = schedules[startVacationsDate.Date].MinWorkHours;
                }

                // The scheduled minimum work hours are read as a duration from the time-of-day
                // part.
                TimeSpan temp = new TimeSpan(dtMinWorkHours.Hour, dtMinWorkHours.Minute, dtMinWorkHours.Second);
                double HorasTotal = temp.TotalHours;

                // For a vacation that starts and ends on the same day with a non-midnight start
                // hour, the duration is end time minus start time. Example: 09:00 to 13:00 gives
                // 4h instead of the full day length.
                if (Convert.ToDateTime(resF.Rows[i]["startDate"]).Date == endVacationsDate.Date && startVacationsDate.Hour > 0)
                {
                    var startVacationsDateTime = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute, startVacationsDate.Second);
                    temp = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - startVacationsDateTime;
                    HorasTotal = temp.TotalHours;
                }

                HorasTotal = Math.Round(HorasTotal, 2);
                // A zero result falls back to 8 hours, for example when the schedule's minimum
                // work hours are 00:00.
                if (HorasTotal == 0)
                    HorasTotal = 8;

                // With this box ticked, each day is exported in days ("0" in Horas): "0,5" when
                // the record's numberDays reads as half a day, otherwise "1". Unticked, each day
                // is exported in hours.
                if (ASPxCheckBoxExportHolidays.Checked)
                {
                    // The '.' to ',' replacement accepts 0.5 written in either culture; the
                    // half-day value is applied to every day of the record.
                    if (resF.Rows[i]["numberDays"].ToString().Replace('.', ',') == "0,5")
                    {
                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "0,5";
                    }
                    else
                    {
                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "1";
                    }
                    // Day-based vacation rows mark Horas "0", which the display table shows as
                    // "Dias".
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "0";
                }
                else
                {
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = HorasTotal.ToString().Replace('.', ',');
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";
                }

                // The meal-subsidy discount comes only from its checkbox and is the same for every
                // vacation day.
                int descontarsubAlimentacao = ASPxCheckBoxDiscountMealVacations.Checked == true ? 1 : 0;

                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = descontarsubAlimentacao.ToString();
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                // The display copy then gets Duracao set again with the same holiday-box rule as
                // the file row.
                _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                //calculo da duração nessa tabela usada para o forms
                if (ASPxCheckBoxExportHolidays.Checked)
                {
                    if (resF.Rows[i]["numberDays"].ToString().Replace('.', ',') == "0,5")
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = "0,5";
                    }
                    else
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = "1";
                    }
                }
                else
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = HorasTotal.ToString().Replace('.', ',');
                }

                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                else
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                else
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                else
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                else
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                else
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";

                // The threshold uses the day's hours even when Duracao was exported in days.
                // Example: an 8h day adds the F40 row, while a 4h half day does not.
                if (ASPxCheckBoxCreate.Checked && HorasTotal > 4)
                {
                    _finalresult.Rows.Add();
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = "F40";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "1";
                    // Unlike the F40 row for absences, the vacation F40 row is in days ("0").
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "0";
                    // Carries the same vacation meal-subsidy flag as the day row above it.
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = descontarsubAlimentacao.ToString();
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                    _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = "F40";
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = "1";
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                    else
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                    else
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                    else
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                    else
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                    else
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                }

                //incremento do dia a seguir nas ferias
                startVacationsDate = startVacationsDate.AddDays(1);
            }
        }
        #endregion
        /// <summary>
        /// ButtonCreate event handler
        /// </summary>
        /// <returns>NA</returns>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            //Checks if the table is empty
            if (_finalresult.Rows.Count == 0)
            {
                // A page with no consult yet also ends here, because BuildFinalTable leaves both
                // tables empty.
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error");
                return;
            }
            // Writes the file from the rows the last consult left in _finalresult.
            BuildConfFile();
        }

        /// <summary>
        /// BuildConfFile event handler
        /// </summary>
        /// <returns>NA</returns>
        private void BuildConfFile()
        {
            // The outer handler also covers the file-name and export-type steps, which come before
            // the inner try.
            try
            {
                // The timestamp is to the minute, with a unique suffix, so two exports within one
                // minute do not share a file name.
                string filename = "Primavera" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // Convert.ToInt32 turns a null value into 0, which adds no prefix; a non-numeric
                // value throws and reaches the outer catch.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 0:
                        {
                            break;
                        }
                    case 1:
                        {
                            // Extra-hour exports start with the localized label, with its spaces
                            // removed.
                            filename = Localization.Resx.ExtraHrs.Replace(" ", "") + filename;
                            break;
                        }
                    case 2:
                        {
                            // Absence exports start with the localized label as it is; "all" (0)
                            // and vacations (3) keep the plain name.
                            filename = Localization.Resx.Absences + filename;
                            break;
                        }
                    case 3:
                        {
                            break;
                        }
                }
                try
                {
                    DataTable dt = (DataTable)ASPxGridView1.DataSource;

                    // The file goes in the configured downloads folder; the folder is created
                    // first if needed, so a fresh deployment does not fail on a missing directory.
                    string path = Path.Combine(TimeTrackLogic.DownloadsPath, filename);
                    FileHelper.EnsureDirectoryExists(path);

                    primavera = new global::track.application.Logic.ImportExport.Primavera();
                    // The generator gets the raw-code table and not the display table bound to the
                    // grid.
                    primavera.generateFile(_finalresult, path, "", true);


                    FileInfo info = new FileInfo(path);

                    // The download window opens only if the file exists on disk; the success
                    // message below is shown in either case.
                    if (info.Exists)
                    {
                        // The download URL is the downloads base with the file name added
                        // directly, so DownloadsUrl must point at the same folder as
                        // DownloadsPath.
                        string fileUrl = TimeTrackLogic.DownloadsUrl + info.Name;
                        // Registered through ScriptManager so the script also runs after a partial
                        // postback from the UpdatePanel.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + fileUrl + "','_blank');", true);
                    }

                    // The audit text is formatted in four languages, each with the page's name
                    // filled into the same resource template.
                    string pt = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Primavera");
                    string us = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Primavera");
                    string fr = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Primavera");
                    string es = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Primavera");

                    // Log to system audit
                    TimeTrackLogic.Logic.Core.addSystemAudit(
                        AppIdentifiers.idSystemAuditTypeAction,
                        pt, us, fr, es,
                        TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),
                        "Portal");

                    // Reached only when generation and auditing did not throw; failures log and
                    // show the error message instead.
                    ShowAlertBox(Localization.Resx.FileCreatedSuccess, "Success");
                }
                catch (Exception ex1)
                {
                    AppLog.Log.Error("BuildConfFile", ex1);
                    ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
                }
                finally
                {
                    // Runs whether the file was written or not, and disposes the grid's current
                    // data source, which is the display table bound in Page_Load or after a
                    // consult.
                    DataTable dt = (DataTable)ASPxGridView1.DataSource;
                    if (dt != null)
                        dt.Dispose();
                }
            }
            catch (Exception ex2)
            {
                // Catches failures while building the file name, which the inner try does not
                // cover.
                AppLog.Log.Error("BuildConfFile", ex2);
                ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
            }
        }
        #endregion
    }
}
