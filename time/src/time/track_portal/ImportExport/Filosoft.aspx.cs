/*
 * Builds a payroll export of overtime, absences and vacation days for the employees and date range
 * chosen on the page, shows it in a grid and downloads it as a spreadsheet. Page_Load checks
 * module access, localises labels and, on first entry, seeds the date editors from the stored
 * filters and creates the empty shared table _finalresult19. ButtonImport_Click validates the
 * filters, clears that table and refills it through loadData, LoadEmployeeData and
 * calcVacationsDaysToExport, then binds it to the grid. ButtonCreate_Click copies the same table
 * into a spreadsheet with Portuguese column headers, downloads it and records a system audit.
 * Consulting first is required, because creating the file only reads rows that a consult has
 * added.
 */
namespace time.track_portal.ImportExport
{
    using DevExpress.Web;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using DataLayer;
    using global::track.infrastructure.logging;
    using global::track.resources.Resources.Localization;
    using global::track.domain;
    using System.Data;
    using System.Linq;
    using global::track.application.Models;
    using global::track.domain.Entities;
    using System.Collections.Generic;
    using global::track.application.Dtos.Aggregates;
    using global::track.domain.Helpers;
    using global::track.domain.Constants;

    /// <summary>
    /// Represents a way to export other program files.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This function uses many aspects of the application model.")]
    public partial class Filosoft : BasePageExtended
    {
        #region Declarations

        #endregion

        #region Events

        /// <summary>
        /// Handles the Load event of the Page control, reads all app settings file and it loads all controls first time.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // notes on page architecture: server-side code runs first, then any dynamically built controls are loaded, then client-side code runs
            // note that building controls as such allows the dynamically built controls to grab values from ViewState loaded in previously during the server-side code
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) { return; }

            // Runs on every request, postbacks and callbacks included, so texts are in place
            // before either branch below runs.
            loadLanguageResources();

            // upon page entry, before the rest of the page content loads
            if (!IsCallback && !IsPostBack)
            {
                // Audit, date seeding and table creation happen only on first entry, so later
                // postbacks keep the user's edited dates.
                AddViewPageAudit("Filosoft", "");
                // The dates come from the filters that ButtonImport_Click writes back, so a return
                // to the page reopens with the last range consulted.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // this is necessary to be able to sort the data
                if (_finalresult19 != null)
                {
                    // Rebinding the existing table on each postback gives the grid its rows again,
                    // so sorting and paging work without a new consult.
                    ASPxGridView1.DataSource = _finalresult19;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Prepares all changed labels to current language;
        /// </summary>
        private void loadLanguageResources()
        {
            #region Breadcrumb + menu
            // Sets the breadcrumb and marks the parent and child menu entries, using the same key
            // used for the page audit.
            UpdateBreadcrumbText(Resx.ImportExport, Resx.Filosoft);
            SetActiveMenuItems("ParentImportExport", "Filosoft");
            #endregion

            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.Filosoft;

            ASPxLabel3.Text = Resx.ExportType + ":";
            // Texts are set by position, so the radio list must keep four items in this order.
            // LoadEmployeeData picks its sections by comparing the list's Value with "0" to "3".
            ASPxRadioButtonList1.Items[0].Text = Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Resx.Vacations;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }

        /// <summary>
        /// Only creates the table schema. Rows are added later by a consult.
        /// </summary>
        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Configures properties of final data table
        /// </summary>
        private void BuildFinalTable()
        {
            // Every column is a string, because values are stored already formatted: zero-padded
            // numbers and codes, comma decimals and dd/MM/yyyy dates. BuildConfFile reads these
            // column names, so a rename must be made in both places.
            _finalresult19 = new DataTable();
            _finalresult19.Columns.Add("number", typeof(string));
            _finalresult19.Columns.Add("type", typeof(string));
            _finalresult19.Columns.Add("allowanceAbsence", typeof(string));
            _finalresult19.Columns.Add("code", typeof(string));
            _finalresult19.Columns.Add("quantity", typeof(string));
            _finalresult19.Columns.Add("unity", typeof(string));
            _finalresult19.Columns.Add("startDate", typeof(string));
            _finalresult19.Columns.Add("endDate", typeof(string));
        }

        /// <summary>
        /// Handles the Click event of the ButtonImport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Blocks a reversed range such as start 10 and end 5. Equal dates pass and export a
            // single day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Requires at least one node selected in the tree before any data is read.
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            // Stores the range back so Page_Load can restore it on the next first entry.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

            // Clear removes the rows and keeps the columns, so repeated consults do not pile up
            // duplicates.
            _finalresult19.Clear();

            loadData();

            ASPxGridView1.DataSource = _finalresult19;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Rows follow the order of the selected employees, and within each employee they come
            // as overtime, then absences, then vacations.
            List<EmployeeReportDto> selectedEmployees = SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto emp in selectedEmployees)
            {
                // The id is turned into a string here and parsed back into a Guid in
                // LoadEmployeeData, while the vacation query receives it as the string.
                LoadEmployeeData(emp.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            Guid employeeId = Guid.Parse(idEmployee);
            List<Guid> employeesList = new List<Guid> { employeeId };

            // Employees not found in AuxiliarTables.Employees are skipped silently and add no
            // rows.
            EmployeeDto employeeDto = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == employeeId);

            if (employeeDto == null)
                return;

            // The start is cut to midnight of the chosen day. The end goes through
            // AppConstants.GetEndDay, and the result is used as the upper bound of the overtime
            // and absence queries.
            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);
            // When the radio value is "0", all is set true so that all three sections run.
            // Otherwise only the section whose value matches runs.
            bool all = false;

            /////////////////////////////////////////
            // EXTRA_HOURS ////////////
            /////////////////////////////////////////
            try
            {
                // Each section sits in its own try block, so a failure is logged and the remaining
                // sections still run. Rows a failed section has already added stay in the table.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                    all = true;

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || all)
                {                    
                    // Overtime is filtered on this employee and on Date between startDate and
                    // endDate, then sorted by date so rows are added in date order.
                    List<ExtraHourDto> extraHoursList = CrudService.GetByFilters<ExtraHourDto>(new[] { CrudFilter.In("IdEmployees", employeesList), CrudFilter.Between("Date", startDate, endDate) }).OrderBy(x => x.Date).ToList();
                    if (extraHoursList != null && extraHoursList.Count > 0)
                    {
                        // Read once per employee. Each positive value is taken off every overtime
                        // record below.
                        int minExtraHours = Core.GetMinExtraHoursToExport(employeeDto);
                        foreach (ExtraHourDto extraHoursDto in extraHoursList)
                        {
                            string cuantidade = extraHoursDto.Quantity.ToString();

                            #region Zeros à esquerda no Numero do Funcionario
                            // RhEmployeeNumber is used when it has text after trimming, otherwise
                            // Number is used. Either way it is left-padded with zeros to at least
                            // five characters, for example 42 becomes "00042", while longer values
                            // stay as they are.
                            string numero = employeeDto.RhEmployeeNumber.Trim();
                            if (numero == string.Empty)
                                numero = employeeDto.Number.ToString();

                            while (numero.Length < 5)
                            {
                                numero = "0" + numero;
                            }
                            #endregion

                            // Example: with a minimum of 2 and a Quantity of 5.5 the row exports
                            // "3.50" in the "{0:0.00}" format. A Quantity of 1 or 2 is skipped,
                            // because nothing would remain.
                            if (minExtraHours > 0)
                            {
                                try
                                {
                                    if (minExtraHours > extraHoursDto.Quantity) //o bonus é maior que as horas extras, não exporta esta linha
                                        continue;

                                    decimal novaQuantidade = extraHoursDto.Quantity - minExtraHours;
                                    if (novaQuantidade > 0)
                                        cuantidade = string.Format("{0:0.00}", novaQuantidade);
                                    else
                                        continue;
                                }
                                catch (Exception e)
                                {
                                    // If this inner block throws, the exception is logged and the
                                    // row is still added with the unreduced quantity set above.
                                    AppLog.Log.Error("", e);
                                }
                            }

                            #region Zeros à esquerda do cod. horas extras
                            // The overtime type code is left-padded to three characters, for
                            // example "7" becomes "007".
                            string codigoF = Core.GetCodeFromTypeExtraHours(extraHoursDto.IdTypeExtraHours);
                            while (codigoF.Length < 3)
                            {
                                codigoF = "0" + codigoF;
                            }
                            #endregion

                            #region Coloca linha com horas extras na tabela
                            // Rows.Add() with no arguments appends an empty row, and each column
                            // of that last row is then set by index Count - 1. Overtime rows use
                            // type "F", marker "A" and unit "H", with the record date as both
                            // start and end.
                            _finalresult19.Rows.Add();
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["number"] = numero;
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["type"] = "F";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["allowanceAbsence"] = "A";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["code"] = codigoF;
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["quantity"] = cuantidade;
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["unity"] = "H";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["startDate"] = extraHoursDto.Date.ToString("dd/MM/yyyy");
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["endDate"] = extraHoursDto.Date.ToString("dd/MM/yyyy");
                            #endregion
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Sage Soft", e);
            }
            /////////////////////////////////////////
            // ABSENCES ////////////
            /////////////////////////////////////////
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || all)
                {
                    #region Preenche table de faltas
                    // Gets the absences with reasons for this employee in the same range. Only a
                    // non-null list is processed.
                    List<AbsenceWithReasonDto> resAb = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeesList, startDate, endDate, null, 0, 1, true);


                    if (resAb != null)
                    {
                        foreach (AbsenceWithReasonDto absenceDto in resAb)
                        {
                            #region Zeros à esquerda no Numero do Funcionario
                            // Same employee number rule as the overtime rows: RhEmployeeNumber, or
                            // Number when it is empty, padded to five characters.
                            string numero = employeeDto.RhEmployeeNumber.Trim();
                            if (numero == string.Empty)
                                numero = employeeDto.Number.ToString();

                            while (numero.Length < 5)
                            {
                                numero = "0" + numero;
                            }
                            #endregion
                            #region Calcula duração da falta em horas
                            // The duration is built from the Hours and Minutes fields. For
                            // example, 1 hour and 30 minutes gives TotalHours 1.5.
                            TimeSpan ts = new TimeSpan(absenceDto.Hours, absenceDto.Minutes, 00);
                            double cuantidade = ts.TotalHours;
                            #endregion

                            #region Zeros à esquerda do cod. justificações/faltas
                            // The reason code is padded to three characters. Its Length is read
                            // directly, so an exception here ends the absence section for this
                            // employee through the outer catch.
                            string codigoF = absenceDto.ReasonCode;
                            while (codigoF.Length < 3)
                            {
                                codigoF = "0" + codigoF;
                            }
                            #endregion

                            #region Coloca linha com faltas na tabela
                            // Absence rows use marker "F". Any '.' in the quantity text becomes
                            // ',', so 1.5 is written as "1,5". The start and end come from the
                            // absence itself.
                            _finalresult19.Rows.Add();
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["number"] = numero;
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["type"] = "F";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["allowanceAbsence"] = "F";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["code"] = codigoF;
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["quantity"] = cuantidade.ToString().Replace('.', ',');
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["unity"] = "H";
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["startDate"] = absenceDto.StartDate.ToString("dd/MM/yyyy");
                            _finalresult19.Rows[_finalresult19.Rows.Count - 1]["endDate"] = absenceDto.EndDate.ToString("dd/MM/yyyy");

                            #endregion
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", e);
            }
            /////////////////////////////////////////
            // VACATIONS ////////////
            /////////////////////////////////////////
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || all)
                {
                    #region Preenche table de vacações
                    // Vacations are read through the data layer rather than CrudService, and come
                    // back as a DataTable with startDate, endDate and numberDays columns.
                    global::DataLayer.DataLayer dataLayer = TimeTrackLogic.DbMethods;
                    // The upper bound is the last second of the end day: AddDays(1).AddSeconds(-1)
                    // on a midnight value gives 23:59:59.
                    DataTable resF = dataLayer.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

                    if (resF != null && resF.Rows.Count != 0)
                    {
                        for (int i = 0; i < resF.Rows.Count; i++)
                        {
                            DateTime startVacationsDate = Convert.ToDateTime(resF.Rows[i]["startDate"]);
                            DateTime endVacationsDate = Convert.ToDateTime(resF.Rows[i]["endDate"]);
                            int numberDays = Convert.ToInt32(resF.Rows[i]["numberDays"]);

                            //Verifica se o período é maior ou igual que a Data de filtro e menor ou igual que a data fim de filtro
                            if (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                            {
                                calcVacationsDaysToExport(employeeDto,
                                                      startVacationsDate,
                                                      endVacationsDate,
                                                      resF,
                                                      i);
                            }
                            else if (endVacationsDate.Date >= ASPxDateEdit1.Date.Date && endVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                            {
                                // A period from day 5 to day 15 ends inside the filter. Its start
                                // is moved forward a day at a time to day 10, keeping its time of
                                // day.
                                while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                {
                                    startVacationsDate = startVacationsDate.AddDays(1);
                                } //incializa data de vaca.. para a data de filtro selecionada
                                calcVacationsDaysToExport(employeeDto,
                                                      startVacationsDate,
                                                      endVacationsDate,
                                                      resF,
                                                      i);
                            }
                            else if (ASPxDateEdit1.Date.Date > startVacationsDate.Date && ASPxDateEdit1.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date > startVacationsDate.Date)
                            {
                                while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                {
                                    startVacationsDate = startVacationsDate.AddDays(1);
                                } //incializa data de vaca.. para a data de filtro selecionada
                                calcVacationsDaysToExport(employeeDto,
                                                      startVacationsDate,
                                                      endVacationsDate,
                                                      resF,
                                                      i);
                            }
                        }
                    }

                    resF = null;
                    #endregion
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", e);
            }
        }

        /// <summary>
        /// Adds one row per eligible day of a vacation period, from startVacationsDate to the
        /// earliest of the period end and the filter end. Row i of resF supplies numberDays and the
        /// period dates that are written on every row.
        /// </summary>
        private void calcVacationsDaysToExport(EmployeeDto employeeDto, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {
            // The schedules are fetched from one day before the first day to the end of the day
            // after the period end, so every day the loop visits can be looked up by its date.
            Dictionary<DateTime, ScheduleDto> schedulesDictionary = Core.GetSchedulesDictionary(employeeDto.IdEmployees, startVacationsDate.Date.AddDays(-1), AppConstants.GetEndDay(endVacationsDate.AddDays(1)), false);

            // Each continue below moves to the next day first, so the loop always advances and
            // ends once a bound is passed.
            while (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date && startVacationsDate.Date <= endVacationsDate.Date)
            {
                // Unless ParametersDto.VacationsWithoutSchedule is set, a day with no schedule
                // entry, or whose entry has EmployeeHasSchedule false, is skipped.
                if (!ParametersDto.VacationsWithoutSchedule)
                    if (!schedulesDictionary.ContainsKey(startVacationsDate.Date) || !schedulesDictionary[startVacationsDate.Date].EmployeeHasSchedule)//Sem horario
                    {
                        startVacationsDate = startVacationsDate.AddDays(1);
                        continue;
                    }


                // Days for which VerifyHolidays returns true for this employee are skipped.
                if (TimeTrackLogic.Logic.Core.VerifyHolidays(startVacationsDate, employeeDto.IdEmployees))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                // Saturdays and Sundays are always skipped, whatever the schedule says.
                if ((startVacationsDate.DayOfWeek.ToString().Equals("Saturday")) || (startVacationsDate.DayOfWeek.ToString().Equals("Sunday")))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);

                    continue;
                }

                #region Zeros à esquerda no Numero do Funcionario
                string numero = employeeDto.RhEmployeeNumber.Trim();
                if (numero == string.Empty)
                    numero = employeeDto.Number.ToString();

                while (numero.Length < 5)
                {
                    numero = "0" + numero;
                }
                #endregion

                #region Zeros à esquerda do cod. Vacations
                // The vacation code comes from the parameters and is padded to three characters,
                // so every vacation row carries the same code.
                string codigoF = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                while (codigoF.Length < 3)
                {
                    codigoF = "0" + codigoF;
                }
                #endregion

                #region Calcula duração da ferias em horas
                // The hours for the day are the time of day of the schedule's MinWorkHours. A day
                // with no entry, which can only reach here when VacationsWithoutSchedule is set,
                // uses midnight and so gives 0 hours.
                DateTime minWorkHours = schedulesDictionary.ContainsKey(startVacationsDate.Date) ? schedulesDictionary[startVacationsDate.Date].MinWorkHours : DateTime.Now.Date;
                TimeSpan ts1 = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, minWorkHours.Second);
                double totalHours = ts1.TotalHours;
                // A period whose numberDays is below 1 is halved: a MinWorkHours of 08:00 gives 8
                // hours, and numberDays 0.5 turns that into 4.
                if (Conversions.GetDouble(resF.Rows[i]["numberDays"], 0) < 1)
                    totalHours /= 2;

                // A period whose start and end fall on the same day, with a non-zero start hour,
                // takes its hours from the time part, as end minus start.
                if (startVacationsDate.Date == endVacationsDate.Date && startVacationsDate.Hour > 0)
                {
                    // Example: a period from 09:00 to 13:00 on the same day gives 4 hours,
                    // replacing any halved value computed above.
                    TimeSpan ts2 = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute, startVacationsDate.Second);
                    ts1 = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - ts2;
                    totalHours = ts1.TotalHours;
                }
                #endregion

                #region Coloca linha com Ferias na tabela
                // Vacation rows use marker "F". Their start and end are the dates of the whole
                // period from resF, not of the day the row stands for, so a five-day period gives
                // five rows with identical dates.
                _finalresult19.Rows.Add();
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["number"] = numero;
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["type"] = "F";
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["allowanceAbsence"] = "F";
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["code"] = codigoF;
                // As with absences, any '.' in the hours text becomes ','. For example, 7.5 hours
                // is written as "7,5".
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["quantity"] = totalHours.ToString().Replace('.', ',');
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["unity"] = "H";
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["startDate"] = Convert.ToDateTime(resF.Rows[i]["startDate"]).ToString("dd/MM/yyyy");
                _finalresult19.Rows[_finalresult19.Rows.Count - 1]["endDate"] = Convert.ToDateTime(resF.Rows[i]["endDate"]).ToString("dd/MM/yyyy");
                #endregion

                startVacationsDate = startVacationsDate.AddDays(1);
            }
        }

        /// <summary>
        /// Handles the Click event of the ButtonCreate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Stops here when no consult has produced rows, so no empty file is downloaded.
            if (_finalresult19.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            // Repeats the check so the method also holds when called without the click handler.
            if (_finalresult19 != null && _finalresult19.Rows.Count > 0)
            {
                try
                {
                    #region Criar tabela com colunas novas
                    // The spreadsheet gets Portuguese headers. Columns are filled by position in
                    // the same order as the columns of _finalresult19.
                    DataTable excelNewResult = new DataTable();

                    excelNewResult.Columns.Add("Numero do Funcionário",typeof(string));
                    excelNewResult.Columns.Add("Tipo do Funcionário", typeof(string));
                    excelNewResult.Columns.Add("Abono / Falta", typeof(string));
                    excelNewResult.Columns.Add("Cod. Abono / Falta", typeof(string));
                    excelNewResult.Columns.Add("Quantidade", typeof(string));
                    excelNewResult.Columns.Add("Unidade", typeof(string));
                    excelNewResult.Columns.Add("Data Inicio", typeof(string));
                    excelNewResult.Columns.Add("Data Fim", typeof(string));
                    #endregion

                    #region Atualizar partindo do original para a tabela criada
                    for (int i = 0; i < _finalresult19.Rows.Count; i++)
                    {
                        // Copies each value as text, so the padding and comma decimals set during
                        // the consult are kept in the file.
                        excelNewResult.Rows.Add(_finalresult19.Rows[i]["number"].ToString(),
                                            _finalresult19.Rows[i]["type"].ToString(),
                                            _finalresult19.Rows[i]["allowanceAbsence"].ToString(),
                                            _finalresult19.Rows[i]["code"].ToString(),
                                            _finalresult19.Rows[i]["quantity"].ToString(),
                                            _finalresult19.Rows[i]["unity"].ToString(),
                                            _finalresult19.Rows[i]["startDate"].ToString(),
                                            _finalresult19.Rows[i]["endDate"].ToString());
                    }
                    #endregion
                    // The file name comes from Resx.ExcelFile. The audit and the success alert
                    // below run only if this call does not throw.
                    DownloadExcelFile(Resx.ExcelFile, excelNewResult);

                    // The audit text is resolved in four languages from the same resource key,
                    // each filled with the export name.
                    string descPT1 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Filosoft");
                    string descEN1 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Filosoft");
                    string descFR1 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Filosoft");
                    string descES1 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Filosoft");

                    // The audit is logged against the current user as an action from the portal.
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, descPT1, descEN1, descFR1, descES1, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    ShowAlertBox(Resx.FileCreatedSuccess, "Success", "");
                }
                catch (Exception ex)
                {
                    // Any exception from the copy, download or audit shows an error and is logged.
                    // The table is kept, so the file can be created again.
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error", "");
                    AppLog.Log.Error("", ex);
                }
            }
            else
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Error", "");
            }
        }
        #endregion
    }
}
