/*
 * Builds a payroll export for the chosen employees and date range from three sources: extra hours,
 * absences and vacations. The radio list picks one source, and its value 0 runs all three. Each
 * exported line is written first into _finalresult, which holds the raw codes for the file, and
 * then copied by position into _finalresultForm, where 0/1 flags become Sim/Não and Dias/Horas for
 * the grid. Page_Load builds both empty tables on the first request, and the Consult button clears
 * them and refills them employee by employee. The Create File button hands _finalresult to
 * Primavera.generateFile and opens the written file from the downloads URL, while later postbacks
 * and callbacks rebind the grid from _finalresultForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataLayer;
using DevExpress.Web;
using time.track.framework;
using track.application;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.application.Logic.ImportExport;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Localization = track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    /// <summary>
    /// Página para exportação de dados para o sistema RH Primavera.
    /// </summary>
    public class Wintouch : BasePageExtended
    {
        #region Campos

        /// <summary>
        /// Export writer. Page_Load creates one on the first request, but BuildConfFile assigns a
        /// new instance right before it calls generateFile, so the written file never uses the
        /// instance made at page load.
        /// </summary>
        private global::track.application.Logic.ImportExport.Primavera primavera;

        protected UpdatePanel UpdatePanel1;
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
        /// <summary>
        /// Export type selector. LoadEmployeeData reads its Value as the strings "0" to "3", and
        /// BuildConfFile converts the same Value to an integer, so the item values have to stay
        /// numeric.
        /// </summary>
        protected ASPxRadioButtonList ASPxRadioButtonList1;
        /// <summary>
        /// When checked, an extra F40 row is added after absences of more than 3 units that carry
        /// one of five listed reason codes, and after vacation days longer than 4 hours.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxCreate;
        /// <summary>
        /// When checked, each vacation day is exported in days, as "1" or as "0,5" for a half-day
        /// vacation, with Horas "0". Otherwise it is exported in hours with Horas "1".
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxExportHolidays;
        /// <summary>
        /// When checked, absences whose reason has GroupOnExport are summed per reason and emitted
        /// as a single row, and only when the total exceeds 4 hours.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxGroupAbsences;
        /// <summary>
        /// When checked, every vacation row and its F40 companion get Subs.Alimentacao "1";
        /// otherwise they get "0".
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxDiscountMealVacations;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        #endregion Campos

        #region Métodos Page Events

        /// <summary>
        /// Carrega a página inicial e dados de definições.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access needs either a cloud installation or a licence with the exportation module; a
            // null TimeTrackLogic or licence makes each test false. When ValidateUserAccess
            // returns false, the page stops before any caption is set or any table is built.
            bool isCloud = TimeTrackLogic?.IsCloud() ?? false;
            if (!ValidateUserAccess(null, isCloud || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
            {
                return;
            }
            // Runs on every request, postbacks and callbacks included, so all captions are
            // reapplied each time.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                // The view audit is recorded only on the first request, not on each postback.
                AddViewPageAudit("Wintouch", "");
                // The pickers start from the filter dates held on
                // TimeTrackLogic.Logic.EmployeeDetails. ButtonImport_Click writes those dates back
                // after validation, so the last consulted range is offered again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                // LoadInitialData builds the two empty tables that ButtonImport_Click clears and
                // LoadEmployeeData fills.
                LoadInitialData();
                // Inicializar instância da classe Primavera para exportação.
                primavera = new global::track.application.Logic.ImportExport.Primavera();
            }
            else if (_finalresultForm != null)
            {
                // On postbacks and callbacks the grid is rebound from the display table whenever
                // it is set, so the rows from the last Consult stay in the grid.
                ASPxGridView1.DataSource = _finalresultForm;
                ASPxGridView1.DataBind();
            }
        }

        #endregion Métodos Page Events

        #region Métodos Page Behaviour

        /// <summary>
        /// Hides the base loadLanguageResources with new, so the call in Page_Load binds to this
        /// version. It sets the breadcrumb, the active menu, the grid resources and every label,
        /// radio and button caption.
        /// </summary>
        private new void loadLanguageResources()
        {
            // Atualiza os textos de UI
            UpdateBreadcrumbText(Localization.Resx.ImportExport, "Wintouch");
            SetActiveMenuItems("ParentImportExport", "Wintouch");
            // Configure grid with breadcrumb resources
            ConfigureGridResources(
                ASPxGridView1
            );

            // The page title and the F40 checkbox caption are fixed strings rather than resources,
            // so they read the same in every language.
            PageHeaderLabel.Text = "Wintouch";
            
            ASPxLabel3.Text = Localization.Resx.ExportType + ":";
            // The radio item order must match the values tested in LoadEmployeeData: 0 is all, 1 is
            // extra hours, 2 is absences and 3 is vacations.
            ASPxRadioButtonList1.Items[0].Text = Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Localization.Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Localization.Resx.Vacations;

            ASPxCheckBoxCreate.Text = "Criar ausência F40 em caso de férias/ausências";
            ASPxLabel1.Text = Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Localization.Resx.Employees + ":";
            ButtonImport.Text = Localization.Resx.Consult;
            ButtonCreate.Text = Localization.Resx.CreateFile;
        }

        /// <summary>
        /// Carrega os dados iniciais quando a página é aberta.
        /// </summary>
        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Both tables get the same ten string columns in the same order, because each display row
        /// is made from the raw row's ItemArray, which copies values by position. The subsidy
        /// columns are named Subs.* in _finalresult and Sub.* in _finalresultForm, so any write
        /// must use the name of the table it targets. Reordering or adding a column in only one
        /// table would shift values into the wrong column.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult = new DataTable();
            _finalresultForm = new DataTable();
            // HorasFaltas is "H" for extra-hour rows and "F" for absence, grouped absence,
            // vacation and F40 rows.
            _finalresult.Columns.Add("HorasFaltas", typeof(string)); // H-Horas || F-Faltas
            _finalresult.Columns.Add("Funcionario", typeof(string));
            _finalresult.Columns.Add("Data", typeof(string));
            _finalresult.Columns.Add("Codigo", typeof(string));
            _finalresult.Columns.Add("Duracao", typeof(string));
            // Horas holds "1" when Duracao is in hours and "0" when it is in days; the display
            // copy shows these as Horas and Dias.
            _finalresult.Columns.Add("Horas", typeof(string)); // exportHourlyOrDays
            _finalresult.Columns.Add("Subs.Alimentacao", typeof(string)); //exportFoodSubsidy
            _finalresult.Columns.Add("Subs.Turno", typeof(string)); //exportShiftAllowance
            _finalresult.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult.Columns.Add("ExcluiProcessamento", typeof(string));

            _finalresultForm.Columns.Add("HorasFaltas", typeof(string)); // H-Horas || F-Faltas
            _finalresultForm.Columns.Add("Funcionario", typeof(string));
            _finalresultForm.Columns.Add("Data", typeof(string));
            _finalresultForm.Columns.Add("Codigo", typeof(string));
            _finalresultForm.Columns.Add("Duracao", typeof(string));
            _finalresultForm.Columns.Add("Horas", typeof(string)); // exportHourlyOrDays
            _finalresultForm.Columns.Add("Sub.Alimentacao", typeof(string)); //exportFoodSubsidy
            _finalresultForm.Columns.Add("Sub.Turno", typeof(string)); //exportShiftAllowance
            _finalresultForm.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm.Columns.Add("ExcluiProcessamento", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An end date before the start date is rejected, while equal dates are allowed and
            // cover a single day. Both checks run before the filter dates are saved, so a rejected
            // request leaves the previous filters on EmployeeDetails.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }
            else if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Both tables are emptied before loading so that repeated Consult clicks don't pile up
            // rows. Clear keeps the column schema that BuildFinalTable created.
            _finalresult.Clear();
            _finalresultForm.Clear();

            loadData();
            // The display table receives exactly one row for each raw row, so an empty display
            // also means Create File would refuse to write.
            if (_finalresultForm.Rows.Count == 0)
            {
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }
            ASPxGridView1.DataSource = _finalresultForm;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Employees are processed in the order of the selected nodes. For each one, rows are
            // appended as extra hours first, then absences, then vacations. If the list holds the
            // same employee twice, that employee's rows are added twice.
            foreach (var item in SelectionTree.GetSelectedNodesReport())
            {
                LoadEmployeeData(item.IdEmployees.ToString());
            }
        }

        #region LoadEmployeeData 

        private void LoadEmployeeData(string idEmployee)
        {
            // Guid.Parse sits outside the section try blocks, so a malformed id throws out to
            // ButtonImport_Click instead of being logged here.
            Guid idEmp = Guid.Parse(idEmployee);
            List<Guid> empIds = new List<Guid> { idEmp };
            // The employee record comes from the AuxiliarTables.Employees list; an id not found
            // there adds no rows and no message.
            EmployeeDto employeeProcess = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp);
            if (employeeProcess is null)
            {
                return;
            }

            // The extra-hour and absence queries run from midnight of the start date to the bound
            // that AppConstants.GetEndDay returns for the end date. The vacation section reads the
            // pickers directly instead.
            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            // Set when the radio value is "0" (All), which makes all three sections run regardless
            // of their own values. Each section has its own try/catch, so an exception in one is
            // logged and the next section still runs.
            bool isFaults = false;

            #region Extra Hours to Export
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    isFaults = true;
                }
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || isFaults)
                {
                    // The work-resume aggregate is used only to test whether a resume exists on
                    // the day of an extra hour's DateOfProccess.
                    List<WorkResumeAggregateDto> workResumes = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(empIds, startDate, endDate, false, false, true, true, false, false, false);

                    // Extra hours for this employee with Date between the query bounds arrive
                    // sorted by ascending Date, so their rows are added in date order.
                    List<ExtraHourDto> extraHours = CrudService.GetByFilters<ExtraHourDto>(
                        new[]
                        {
                            CrudFilter.In("IdEmployees", empIds),
                            CrudFilter.Between("Date", startDate, endDate)
                        },
                        new[] { CrudOrderBy.Ascending("Date") }
                    );

                    // A null or empty result skips extra-hour rows for this employee.
                    if (extraHours != null && extraHours.Count > 0)
                    {
                        // Minimum extra hours for this employee, applied below only when it is
                        // positive. With a minimum of 1, Quantity 3.5 exports 2.50. Quantity 1
                        // leaves 0 and is skipped, and Quantity 0.5 is skipped by the first test.
                        int min_extrahours_to_export = Core.GetMinExtraHoursToExport(employeeProcess);

                        foreach (ExtraHourDto extraHour in extraHours)
                        {
                            string quanty = extraHour.Quantity.ToString();
                            // The export employee code is the trimmed RH number, falling back to
                            // the internal Number when the trimmed RH number is empty. The absence
                            // loop repeats the same rule.
                            string id_funcionario = employeeProcess.RhEmployeeNumber.Trim();
                            if (id_funcionario == string.Empty)
                            {
                                id_funcionario = employeeProcess.Number.ToString();
                            }

                            // An extra hour is exported only when IsTypeExtraHoursToIgnoreApproved
                            // accepts its type or when a work resume exists on its DateOfProccess
                            // day. The comparison uses dates only, so the time of day plays no
                            // part.
                            if ((DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours))
                                || workResumes.FirstOrDefault(wr => wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) != null)
                            {
                                // With no positive minimum, Duracao keeps Quantity.ToString()
                                // unrounded. With a positive minimum, Duracao becomes the
                                // remainder formatted to two decimals with the current culture's
                                // separator.
                                if (min_extrahours_to_export > 0)
                                {
                                    try
                                    {
                                        // Faz o cálculo
                                        if (min_extrahours_to_export > extraHour.Quantity)
                                        {
                                            continue;
                                        }
                                        decimal value = extraHour.Quantity - min_extrahours_to_export;
                                        if (value > 0)
                                        {
                                            quanty = String.Format("{0:0.00}", value);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // After a logged failure, execution falls through to the
                                        // row writes, so the row is still added with the unreduced
                                        // quantity.
                                        AppLog.Log.Error("", ex);
                                    }
                                }
                                // Extra-hour rows are always in hours (Horas "1"), with both
                                // subsidies and both exclusion flags at "0". Codigo is looked up
                                // from the extra hour's type.
                                _finalresult.Rows.Add();
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "H";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = id_funcionario;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = extraHour.Date;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = quanty;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                                // ItemArray copies the values by position into the display table,
                                // which is why the two column lists in BuildFinalTable must line
                                // up.
                                _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);

                                // Each flag value "0" is shown as "Sim" and any other value as
                                // "Não"; Horas "0" is shown as "Dias" and anything else as
                                // "Horas". The same five checks follow every copied row in this
                                // class.
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                                }
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                                }
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";
                                }
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                                }
                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exHE)
            {
                // Logs the failure and abandons the rest of this employee's extra hours; rows
                // added before the failure stay in both tables.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", exHE);
            }

            #endregion Extra Hours

            #region Absences to Export
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || isFaults)
                {
                    // Schedules are fetched from the day before the start date through the day
                    // after the end date. Below, they are looked up by the date of each absence's
                    // EndDate.
                    Dictionary<DateTime, ScheduleDto> schedulesCache = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), ASPxDateEdit1.Date.AddDays(-1).Date, AppConstants.GetEndDay(ASPxDateEdit2.Date.AddDays(1)));
                    // Grouping state for one employee. The key is the reason id, and the value
                    // holds the summed duration, the employee code and the reason code taken from
                    // the first absence seen for that reason.
                    Dictionary<Guid, Tuple<TimeSpan, string, string>> lstabsencesGroup = new Dictionary<Guid, Tuple<TimeSpan, string, string>>();

                    // A null list adds no individual rows, and the grouped emission after the loop
                    // then has nothing to write.
                    List<AbsenceWithReasonDto> item_resF = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(empIds, startDate, endDate, null, 0, 1, true);

                    if (item_resF != null)
                    {
                        foreach (var absence in item_resF)
                        {
                            String id_funcionario = employeeProcess.RhEmployeeNumber.Trim();
                            if (id_funcionario == string.Empty)
                            {
                                id_funcionario = employeeProcess.Number.ToString();
                            }
                            // Grouping needs both the page checkbox and the reason's GroupOnExport
                            // flag. Grouped absences never produce an individual row or an F40
                            // row.
                            if (ASPxCheckBoxGroupAbsences.Checked && absence.Reason.GroupOnExport)
                            {
                                // Aglomera faltas
                                if (lstabsencesGroup.ContainsKey(absence.IdReasons))
                                {
                                    // Já existe falta registada, soma tempo
                                    lstabsencesGroup[absence.IdReasons] = new Tuple<TimeSpan, string, string>
                                        (lstabsencesGroup[absence.IdReasons].Item1.Add(new TimeSpan(absence.Hours, absence.Minutes, 0)), lstabsencesGroup[absence.IdReasons].Item2, lstabsencesGroup[absence.IdReasons].Item3);
                                }
                                else
                                {
                                    // Criar Falta
                                    lstabsencesGroup.Add(absence.IdReasons, new Tuple<TimeSpan, string, string>(new TimeSpan(absence.Hours, absence.Minutes, 0), id_funcionario, absence.ReasonCode));
                                }
                                // Skips the individual row, so a grouped absence appears only
                                // inside the summed row written after the loop.
                                continue;
                            }
                            _finalresult.Rows.Add();
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = id_funcionario;
                            // Each absence gives one row dated by its EndDate, and the schedule
                            // lookup below uses that same date.
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = absence.EndDate;
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = absence.ReasonCode;

                            // Duration comes only from the Hours and Minutes fields; for example,
                            // 3 hours 45 minutes gives 3.75.
                            TimeSpan ts = new TimeSpan(absence.Hours, absence.Minutes, 0);
                            double quantityHours = Math.Round(ts.TotalHours, 2);

                            // The default is today's midnight, so when the absence day has no
                            // schedule, its hour and minute are both 0. The full-day and subsidy
                            // comparisons below can then match only a 0h00 absence.
                            DateTime schedule = DateTime.Now.Date;
                            DateTime dayToQueryAbsence = absence.EndDate;
                            // A schedule counts only when the cache holds the absence day and that
                            // entry has EmployeeHasSchedule true.
                            bool employeeHasSchedule = schedulesCache.ContainsKey(dayToQueryAbsence.Date) && schedulesCache[dayToQueryAbsence.Date].EmployeeHasSchedule;
                            if (employeeHasSchedule)
                            {
                                // Caso tenha horário associado no dia, pegar hora do dia
                                schedule = schedulesCache[dayToQueryAbsence.Date].MinWorkHours;
                            }

                            // voll becomes the Horas value: "1" exports in hours and "0" in days.
                            // For reasons exported in days, the amount starts at 1 day. When the
                            // day has a schedule that the absence does not fill exactly, the
                            // amount becomes a fraction of the day: 4h against an 08:00 schedule
                            // gives 0.5, and 2h30 against 07:30 gives 0.33.
                            string voll = "1";
                            if (absence.Reason.ExportedInDays)
                            {
                                voll = "0";
                                quantityHours = 1;
                                if (employeeHasSchedule)
                                {
                                    // A full day needs an exact hour and minute match with the
                                    // schedule. A near match such as 7h59 against 08:00 goes
                                    // through the ratio, and 0.998 still rounds to 1.
                                    if (schedule.Hour == ts.Hours && schedule.Minute == ts.Minutes)
                                    {
                                        //entao é dia completo
                                        voll = "0";
                                        quantityHours = 1;
                                    }
                                    else
                                    {
                                        var dur_todos = new TimeSpan(schedule.Hour, schedule.Minute, 0);
                                        quantityHours = ts.TotalHours / dur_todos.TotalHours;
                                        quantityHours = Math.Round(quantityHours, 2);
                                    }
                                }
                            }
                            // Points are turned into commas, so 0.5 is written as "0,5" under any
                            // culture; a culture that already uses commas is left unchanged.
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = quantityHours.ToString().Replace('.', ',');
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = voll;

                            //Subsídios - se for feriado 1, se tiver duração 8 horas também 1
                            int subs = 0;
                            // The meal subsidy flag is 1 for a full day exported in days, or when
                            // the absence length equals the schedule's hours and minutes. For
                            // example, an 8h00 absence on an 08:00 schedule gets 1 even when it is
                            // exported in hours.
                            if ((voll == "0" && quantityHours == 1) || (ts.Hours == schedule.Hour && ts.Minutes == schedule.Minute))
                            {
                                subs = 1;
                            }
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = subs.ToString();
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                            //Cópia tabela, para visualização das horas
                            _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);

                            // These fields are rewritten with the same values that the ItemArray
                            // copy already brought over.
                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = absence.ReasonCode;
                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = quantityHours.ToString().Replace('.', ',');
                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = id_funcionario;
                            _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = absence.EndDate;

                            if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }

                            if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }

                            if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }

                            if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }

                            if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                            }

                            //Ausência de apenas 1 dia e 8 horas mete ausencia de bens também
                            if (ASPxCheckBoxCreate.Checked && quantityHours > 3)
                            {
                                if (absence.ReasonCode == "F01" || absence.ReasonCode == "F81" || absence.ReasonCode == "F10" || absence.ReasonCode == "F09" || absence.ReasonCode == "F62")
                                {
                                    //Adicionar falta Bens, se a falta for por doença
                                    _finalresult.Rows.Add();
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = id_funcionario;
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = absence.EndDate;
                                    // The F40 row is dated like its absence, counts one unit in
                                    // hours (Horas "1") and carries the same meal subsidy flag as
                                    // the absence row.
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = "F40";
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "1";
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";
                                    //Subsídios - se for feriado 1, se tiver duração 8 horas também 1
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = subs.ToString();
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                    _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                                    //Cópia tabela, para visualização das horas
                                    _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);

                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = "F40";
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = "1";
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = id_funcionario;
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = absence.EndDate;

                                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                                    }
                                    else
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                                    }

                                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                                    }
                                    else
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                                    }

                                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                                    }
                                    else
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";
                                    }

                                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                                    }
                                    else
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                                    }

                                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                                    }
                                    else
                                    {
                                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                                    }
                                }
                            }
                            continue;
                        }
                    }
                    // After all absences are read, each reason group is emitted only when its
                    // total exceeds 240 minutes. For example, 3h plus 2h (300 minutes) gives one
                    // row of "5", while two 2h absences (exactly 240 minutes) are dropped.
                    if (lstabsencesGroup.Count > 0)
                    {
                        // Criar absências que estão aglomeradas
                        foreach (KeyValuePair<Guid, Tuple<TimeSpan, string, string>> item in lstabsencesGroup)
                        {
                            if (item.Value.Item1.TotalMinutes > 240)
                            {
                                //Caso a ausência seja somada ser superior a 4h adiciona-a
                                _finalresult.Rows.Add();
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = item.Value.Item2;
                                // Grouped rows are dated with the end-date picker's value rather
                                // than an absence date. They are always in hours and carry no
                                // subsidy.
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date;
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = item.Value.Item3;

                                // The summed TotalHours is rounded to two places; for example,
                                // 4h20 gives 4.33, written as "4,33".
                                double quantityHours = item.Value.Item1.TotalHours;
                                quantityHours = Math.Round(quantityHours, 2);
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = quantityHours.ToString().Replace('.', ',');
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                                //Cópia tabela, para visualização das horas
                                _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);

                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = item.Value.Item3;
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = quantityHours.ToString().Replace('.', ',');
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = item.Value.Item2;
                                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date;

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                                }

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                                }

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";
                                }

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                                }

                                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                                }
                                else
                                {
                                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exF)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", exF);
            }

            #endregion

            #region Vacations to Export
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || isFaults)
                {
                    // Vacations are read from midnight of the start date to one second before the
                    // day after the end date, which is the last second of the end date. The code
                    // reads startDate, endDate, numberDays and rhEmployeeNumber from each row.
                    DataTable item_resF = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

                    if (item_resF != null && item_resF.Rows.Count > 0)
                    {
                        for (int i = 0; i < item_resF.Rows.Count; i++)
                        {
                            String id_funcionario = employeeProcess.RhEmployeeNumber.Trim();
                            if (id_funcionario == string.Empty)
                            {
                                id_funcionario = employeeProcess.Number.ToString();
                            }
                            // Convert throws on a DBNull or unparsable cell; the section's catch
                            // then logs the error and ends the vacation rows for this employee.
                            DateTime startVacationsDate = Convert.ToDateTime(item_resF.Rows[i]["startDate"]);
                            DateTime endVacationsDate = Convert.ToDateTime(item_resF.Rows[i]["endDate"]);
                            int numberDays = Convert.ToInt32(item_resF.Rows[i]["numberDays"]);

                            // Contabiliza Férias dentro da Data seleccionada
                            if (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                            {
                                calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, item_resF, i);
                            }
                            else if (endVacationsDate.Date >= ASPxDateEdit1.Date.Date && endVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                            {
                                //Se data de inicio estiver fora da data selecionada fazer ciclo para adicionar as outras
                                while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                {
                                    startVacationsDate = startVacationsDate.AddDays(1);
                                }

                                calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, item_resF, i);
                            }
                            //Caso data inicio e data fim estejam ddo lado de fora da data selecionada
                            else if (ASPxDateEdit1.Date.Date > startVacationsDate.Date && ASPxDateEdit1.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date > startVacationsDate.Date)
                            {
                                //Se data de inicio estiver fora da data selecionada fazer ciclo para adicionar as outras
                                while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                {
                                    startVacationsDate = startVacationsDate.AddDays(1);
                                }

                                calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, item_resF, i);
                            }
                        }
                    }
                    item_resF = null;
                }
            }
            catch (Exception exV)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", exV);
            }

            #endregion
        }
        /// <summary>
        /// Adds one row for each counted vacation day, plus an optional F40 row for that day. Days
        /// run from startVacationsDate for as long as they stay inside the picker range and do not
        /// pass the vacation's end date. The index i selects the vacation row in resF that supplies
        /// the employee number, the original start date and numberDays.
        /// </summary>
        private void calcVacationsDaysToExport(String idEmployee, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {
            // With VacationsWithoutSchedule set, no schedules are loaded and every day in the span
            // is exported at the default length. Otherwise the cache covers the day before to the
            // day after the span, and days without a schedule are skipped.
            Dictionary<DateTime, ScheduleDto> schedulesCache = ParametersDto.VacationsWithoutSchedule
                ? new Dictionary<DateTime, ScheduleDto>()
                : Core.GetSchedulesDictionary(Guid.Parse(idEmployee), startVacationsDate.Date.AddDays(-1), AppConstants.GetEndDay(endVacationsDate.AddDays(1)));
            // All three bounds are compared as dates, so a start time never excludes the
            // vacation's last day.
            while (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date && startVacationsDate.Date <= endVacationsDate.Date)
            {
                // The default day length is 08:00, meaning 8 hours. It is replaced when the day
                // has a schedule.
                DateTime minWorkHours = new DateTime(2001, 1, 1, 8, 0, 0);

                // Skips days with no schedule entry, or whose entry has EmployeeHasSchedule false,
                // unless VacationsWithoutSchedule is set.
                if (!ParametersDto.VacationsWithoutSchedule && (!schedulesCache.ContainsKey(startVacationsDate.Date) || !schedulesCache[startVacationsDate.Date].EmployeeHasSchedule))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                _finalresult.Rows.Add();
                _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                // The employee code comes from the vacation row's rhEmployeeNumber, not from the
                // employee record. The date is written as startVacationsDate.ToString() in the
                // current culture, time included.
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                if (schedulesCache.ContainsKey(startVacationsDate.Date) && schedulesCache[startVacationsDate.Date].EmployeeHasSchedule)
                {
                    // Only the time of day of the schedule's MinWorkHours is used as the day
                    // length; its date part is ignored.
                    minWorkHours = schedulesCache[startVacationsDate.Date].MinWorkHours;
                }
                TimeSpan ts = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, minWorkHours.Second);
                double quantityHours = ts.TotalHours;
                // For a single-day vacation with a start time, the duration is the span between
                // its start and end times. For example, 09:00 to 13:00 gives 4 hours. This needs
                // the vacation to start and end on the same day.
                if (Convert.ToDateTime(resF.Rows[i]["startDate"]).Date == endVacationsDate.Date && startVacationsDate.Hour > 0)
                {
                    // valor hora a hora - obter diferença entre ultima hora e 1 hora
                    TimeSpan t1 = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute, startVacationsDate.Second);
                    // The test uses the row's original startDate because startVacationsDate may
                    // already have been moved forward. For example, 09:30 to 12:00 gives 2.5
                    // hours. A start at hour 0 skips this step and keeps the schedule or default
                    // length.
                    TimeSpan t2 = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second);
                    ts = t2 - t1;
                    quantityHours = ts.TotalHours;
                }
                // A computed length of zero, such as a schedule whose MinWorkHours is 00:00, falls
                // back to 8 hours.
                quantityHours = Math.Round(quantityHours, 2);
                if (quantityHours == 0)
                {
                    quantityHours = 8;
                }

                // numberDays is checked for the whole vacation, not day by day, after turning a
                // point into a comma, so only a vacation of exactly 0.5 days gets "0,5" per day.
                // For example, numberDays 1.5 still writes "1" for each counted day.
                if (ASPxCheckBoxExportHolidays.Checked)
                {
                    if (resF.Rows[i]["numberDays"].ToString().Replace('.', ',') == "0,5")
                    {
                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "0,5";
                    }
                    else
                    {
                        _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "1";
                    }
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "0";
                    //Day
                }
                else
                {
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = quantityHours.ToString().Replace('.', ',');
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "1";
                    //Hourly
                }

                int subs = ASPxCheckBoxDiscountMealVacations.Checked ? 1 : 0;
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = subs.ToString();
                _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                //Cópia tabela, para visualização das horas
                _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);

                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                // The display copy repeats the same Duracao rule so that the grid matches the file
                // row.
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
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = quantityHours.ToString().Replace('.', ',');
                }
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = startVacationsDate.ToString();

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                }
                else
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                }

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                }
                else
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                }

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                }
                else
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";
                }

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                }
                else
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                }

                if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                }
                else
                {
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                }

                // The vacation F40 test uses the length in hours even when the row was exported in
                // days. A default 8-hour day qualifies, while a 09:00 to 13:00 single-day vacation
                // (4 hours) does not. Unlike the absence F40, this row is in days (Horas "0").
                if (ASPxCheckBoxCreate.Checked && quantityHours > 4)
                {
                    _finalresult.Rows.Add();
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["HorasFaltas"] = "F";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Codigo"] = "F40";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Duracao"] = "1";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Horas"] = "0";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Alimentacao"] = subs.ToString();
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["Subs.Turno"] = "0";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                    _finalresult.Rows[_finalresult.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                    //Cópia tabela, para visualização das horas
                    _finalresultForm.Rows.Add(_finalresult.Rows[_finalresult.Rows.Count - 1].ItemArray);

                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["HorasFaltas"] = "F";
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Codigo"] = "F40";
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Duracao"] = "1";
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                    _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Data"] = startVacationsDate.ToString();

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                    }

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                    }

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Turno"] = "Não";
                    }

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                    }

                    if (_finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Dias";
                    }
                    else
                    {
                        _finalresultForm.Rows[_finalresultForm.Rows.Count - 1]["Horas"] = "Horas";
                    }
                }
                // Advancing by one day keeps the time of day. The loop ends when the date leaves
                // the picker range or passes the vacation's end date.
                startVacationsDate = startVacationsDate.AddDays(1);
            }
        }
        #endregion

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Create File writes the rows from the last Consult; an empty raw table shows an error
            // instead of writing a file.
            if (_finalresult.Rows.Count == 0)
            {
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                // Example filename: "Wintouch2024_01_31_17_05_<32 hex digits>.txt". The unique suffix
                // keeps two exports in the same minute apart. Only "extra hours" (1) and
                // "absences" (2) get a localized prefix, with spaces removed for extra hours.
                // "All" (0) and "vacations" (3) keep the bare name.
                string filename = "Wintouch" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // Convert.ToInt32 throws on a non-numeric radio value; the outer handler catches
                // it, logs it and reports a file creation error.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        filename = Localization.Resx.ExtraHrs.Replace(" ","") + filename;
                        break;
                    case 2:
                        filename = Localization.Resx.Absences + filename;
                        break;
                }
                try
                {
                    // The grid's data source is the display table set by ButtonImport_Click or
                    // Page_Load. Here it is only disposed after writing, while the file itself is
                    // generated from _finalresult.
                    DataTable gridTable = (DataTable)ASPxGridView1.DataSource;
                    // The file goes under TimeTrackLogic.DownloadsPath, and its directory is
                    // ensured before generateFile writes it.
                    string diskFilename = Path.Combine(TimeTrackLogic.DownloadsPath, filename);

                    FileHelper.EnsureDirectoryExists(diskFilename);

                    primavera = new global::track.application.Logic.ImportExport.Primavera();
                    primavera.generateFile(_finalresult, diskFilename, "", true);

                    // A new window opens only if the file exists after generation, at DownloadsUrl
                    // plus the file name. The success message is shown whenever generateFile
                    // returns without throwing.
                    FileInfo fiFile = new FileInfo(diskFilename);
                    if (fiFile.Exists)
                    {
                        string urlFilename = TimeTrackLogic.DownloadsUrl + fiFile.Name;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + urlFilename + "','_blank');", true);
                    }
                    ShowAlertBox(Localization.Resx.FileCreatedSuccess, "Success");
                    if (gridTable != null)
                    {
                        gridTable.Dispose();
                    }
                }
                catch (Exception ex2)
                {
                    // Both handlers log under "BuildConfFile" and show the same error, so the user
                    // sees one message whichever step failed.
                    AppLog.Log.Error("BuildConfFile", ex2);
                    ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
                }
            }
            catch (Exception ex3)
            {
                AppLog.Log.Error("BuildConfFile", ex3);
                ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        /// <summary>
        /// Returns, as DateTime entries, the days of the given month for which IsHoliday is true
        /// and that fall Monday to Friday; holidays on weekends are left out. A 30-day month checks
        /// i from 1 to 30, and IsHoliday receives day, month and year in that order.
        /// </summary>
        private ArrayList GetAvailableWorkDays(int month, int year)
        {
            ArrayList dates = new ArrayList();
            int daysInMonth = DateTime.DaysInMonth(year, month);
            for (int i = 1; i <= daysInMonth; i++)
            {
                DateTime candidate = new DateTime(year, month, i);
                if (TimeTrackLogic.Logic.IsHoliday(i, month, year) && candidate.DayOfWeek != DayOfWeek.Saturday && candidate.DayOfWeek != DayOfWeek.Sunday)
                {
                    dates.Add(candidate);
                }
            }
            return dates;
        }

        #endregion Métodos Button Events
    }
}
