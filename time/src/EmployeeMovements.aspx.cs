/*
 * Shows one employee's time-clock movements for a chosen month in a grid, with one row per day and
 * a Total row, and lets the user validate, reopen, recalculate or edit that month. Page_Load
 * checks access first. On the first request it picks the employee: the user's own record for
 * data-only roles, otherwise the last viewed selection, a query-string id or the focused tree
 * node. It then calls LoadData, which builds a DataTable from the month's WorkResume aggregates
 * and per-day movement queries and binds it. The table and the last employee, year and month are
 * kept in page members, so postbacks rebind without querying and revisits reopen the same view.
 * ASPxGridView1_HtmlRowCreated styles each row from the table's flag and colour columns, and the
 * buttons read the tree selection and the month and year combos.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.application.Helpers;

/// <summary>
/// Page to alter the movements.
/// </summary>
public partial class Employees_EmployeeMovements : BasePageExtended
{

    /// <summary>
    /// Localized captions, replaced in loadLanguageResources on every request and protected so the
    /// page markup can read them. textConfirmation holds the localized question about validating a
    /// sheet that contains errors.
    /// </summary>
    protected string textMoviments = "Movimentos";
    protected string textConfirmation = "";



    /// <summary>
    /// Load.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load( object sender, EventArgs e )
    {
        // Every request, including postbacks and callbacks, stops here when the user lacks the
        // edit-movements function, and nothing else in Page_Load runs.
        if ( !ValidateUserAccess( AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdate ) )
            return;

        // Captions and grid resources are reapplied on each request, before any data is bound.
        this.loadLanguageResources();

        EditTask = false;

        // First GET only: sets button visibility, audits the view, resets the cached table and
        // chooses which employee and month to show. Postbacks and callbacks take the else branch
        // and only rebind.
        if ( !IsCallback && !IsPostBack )
        {
            //desativa a existencia do botao Acrescentar movimento se o utilizador não tiver função para isso.
            if ( !TimeTrackLogic.Logic.FunctionExists( AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateAddMoviment ) )
                ASPxButtonNew.Visible = false;

            //desativa a existencia do botao Validar e Validar Folha se o utilizador não tiver função para isso.
            if ( !TimeTrackLogic.Logic.FunctionExists( AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateValidate ) )
            {
                ASPxButtonValid.Visible = false;
                ASPxButtonValidToEmployees.Visible = false;
            }

            //desativa a existencia do botao DesValidar e DesValidar Folha se o utilizador não tiver função para isso.
            if ( !TimeTrackLogic.Logic.FunctionExists( AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateInvalidate ) )
            {
                ASPxButtonInvalid.Visible = false;
                ASPxButtonInvalidToEmployees.Visible = false;
            }

            // Records the page view once per first load, not on postbacks.
            AddViewPageAudit( "EditMovements", "" );

            // Clears the table left from a previous visit, so a later postback cannot rebind old
            // rows before LoadData fills it again.
            dtEmployeeMovements = null;

            // Defaults used when the query string carries no values; emp "0" means no employee id
            // was passed.
            var emp = "0";
            var month = 0;
            var year = 0;

            //Vem de outro sitio
            if ( Request.QueryString[ "emp" ] != null )
                emp = Request.QueryString[ "emp" ].ToString();

            //Vem de outro sitio
            if ( Request.QueryString[ "month" ] != null )
                month = Convert.ToInt32( Request.QueryString[ "month" ] );

            //Vem de outro sitio
            if ( Request.QueryString[ "year" ] != null )
                year = Convert.ToInt32( Request.QueryString[ "year" ] );


            // Fills the year and month combos with today's year and month before any branch below
            // reads them.
            LoadInitialData();

            //se o employee for dataonly então carregá-lo e mais nada
            if ( TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool )
            {
                // Data-only users always see their own record. The year falls back to the current
                // year when the combo value cannot be converted, and the month is the selected
                // index plus one, so index 0 is month 1.
                int iYear = Conversions.GetInt( ASPxComboBoxYear.Value, DateTime.Now.Year );
                int iMonth = Convert.ToInt32( ASPxComboBoxMonth.SelectedIndex + 1 );

                LoadData( TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), iYear, iMonth );
            }
            else if ( idEmployeeEmployeeMovements != null )
            {
                //anteriormente visitada
                ASPxComboBoxYear.Value = yearEmployeeMovements;
                // idEmployeeEmployeeMovements, yearEmployeeMovements and monthEmployeeMovements
                // are the values LoadData stored on its last run. They take precedence over the
                // query string, so returning to the page reopens the last employee and month.
                ASPxComboBoxMonth.SelectedIndex = monthEmployeeMovements - 1;

                // The stored id is matched as text against the employees this user may see. An id
                // that is no longer in that list loads nothing.
                var mexercise = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault( x => x.IdEmployees.ToString() == idEmployeeEmployeeMovements );

                if ( mexercise != null )
                {
                    // Focusing the tree node keeps later button handlers, which read the focused
                    // node, pointed at the same employee.
                    this.SelectionTree.SetFocusedNode( mexercise.IdEmployees, mexercise.Name );
                    LoadData( idEmployeeEmployeeMovements, yearEmployeeMovements, monthEmployeeMovements );
                }
            }
            //Veio de outra página já com o id do colab
            else if ( emp != "0" )
            {
                // Same lookup for an id passed in the query string, loaded with the query-string
                // month and year.
                var mexercise = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault( x => x.IdEmployees.ToString() == emp );

                if ( mexercise != null )
                {
                    this.SelectionTree.SetFocusedNode( mexercise.IdEmployees, mexercise.Name );
                    LoadData( emp, year, month );
                }
            }
            else
            {
                // No employee chosen yet: LoadData reads the tree's focused node and returns
                // without binding when none is focused.
                LoadData( "0", 0, 0 );
            }

            // Detail rows are collapsed and no row is focused after every fresh load.
            this.ASPxGridView1.DetailRows.CollapseAllRows();

            ASPxGridView1.FocusedRowIndex = -1;
        }
        else
        {
            // On postbacks and callbacks the grid is rebound from the table LoadData last built,
            // so it keeps its rows without querying again.
            if ( dtEmployeeMovements != null )
            {
                ASPxGridView1.DataSource = dtEmployeeMovements;
                ASPxGridView1.DataBind();
            }
        }


    }



    /// <summary>
    /// Sets the breadcrumb, the active menu, the grid configuration and every caption from the
    /// localization resources. The two employee-wide validate captions append the localized word
    /// for employees in brackets.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText( track.resources.Resources.Localization.Resx.Time, track.resources.Resources.Localization.Resx.EditMovements );
        this.SetActiveMenuItems( "ParentTime", "EditMovements" );

        //inicializa as configs da grelha1
        ConfigureGridResources( this.ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateEditMoviment );

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.EditMovements;

        this.ASPxLabel6.Text = track.resources.Resources.Localization.Resx.Employee + ":";
        this.ASPxLabelYear.Text = track.resources.Resources.Localization.Resx.Year + ":";
        this.ASPxLabelMonth.Text = track.resources.Resources.Localization.Resx.Month + ":";
        this.ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;
        this.ASPxButtonRecalc.Text = track.resources.Resources.Localization.Resx.Recalculate;
        this.ASPxButtonNew.Text = track.resources.Resources.Localization.Resx.New;
        this.ASPxButtonValid.Text = track.resources.Resources.Localization.Resx.ValidateAttendanceSheet;
        this.ASPxButtonInvalid.Text = track.resources.Resources.Localization.Resx.InvalidateAttendanceSheet;
        this.ASPxButtonValidToEmployees.Text = track.resources.Resources.Localization.Resx.ValidateAttendanceSheet + " (" + track.resources.Resources.Localization.Resx.Employees + ")";
        this.ASPxButtonInvalidToEmployees.Text = track.resources.Resources.Localization.Resx.InvalidateAttendanceSheet + " (" + track.resources.Resources.Localization.Resx.Employees + ")";

        this.textMoviments = track.resources.Resources.Localization.Resx.Movements;
        this.textConfirmation = track.resources.Resources.Localization.Resx.DoesTheAttendanceSheetContainErrorsDoYouWantToValidateAnyway;
    }



    /// <summary>
    /// Carrega dados de inicialização da página.
    /// </summary>
    private void LoadInitialData()
    {
        // Data-only users cannot pick anyone, so the department tree, its dropdown and the
        // employee label are hidden.
        if ( TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool )
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabel6.Visible = false;

            SelectionTree.DdNodes.Visible = false;
        }

        // The year list is built by YearDto.GetData for the bounds 2010 and 2050, and the current
        // year is preselected.
        this.ASPxComboBoxYear.DataSource = YearDto.GetData( 2010, 2050 );
        this.ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;

        //faz um clear antes devido a opção do início do ano ser o mês anterior ao atual
        this.ASPxComboBoxMonth.Items.Clear();
        // Month items must stay in calendar order, because every handler takes the month number as
        // SelectedIndex + 1. The current month is preselected.
        this.ASPxComboBoxMonth.Items.AddRange( TimeTrackLogic.Logic.Parameters.Months );
        this.ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;

        //desabilita as coluans mov5 até mov10
        ASPxGridView1.Columns[ "mov5" ].Visible = false;
        // LoadData turns each of mov5 to mov10 back on as soon as any day has that many movements.
        ASPxGridView1.Columns[ "mov6" ].Visible = false;
        ASPxGridView1.Columns[ "mov7" ].Visible = false;
        ASPxGridView1.Columns[ "mov8" ].Visible = false;
        ASPxGridView1.Columns[ "mov9" ].Visible = false;
        ASPxGridView1.Columns[ "mov10" ].Visible = false;
    }



    /// <summary>
    /// Consult only reloads the grid for the current selection.
    /// </summary>
    protected void ButtonConsult_Click( object sender, EventArgs e )
    {
        refreshData();
    }



    /// <summary>
    /// This handler reloads without recalculating; the recalculation itself is done in
    /// ASPxButtonRecalc_Click.
    /// </summary>
    protected void ButtonRecalc_Click( object sender, EventArgs e )
    {
        refreshData();
    }



    /// <summary>
    /// Reloads page data after recalculating, to prevent using old data.
    /// </summary>
    public void refreshData()
    {
        // Null-conditional access: a missing logic object or missing employee details only logs a
        // warning and leaves the grid untouched.
        var employeeDetails = TimeTrackLogic?.Logic?.EmployeeDetails;

        if ( employeeDetails == null )
        {
            AppLog.Log.Warn( "refreshData: TimeTrackLogic or EmployeeDetails is not available." );
            return;
        }

        // A null Role counts as not data-only, so a tree selection is then required.
        var isDataOnly = employeeDetails.Role != null && employeeDetails.Role.OnlyIsDataBool;

        //só permite seleccionar colabs na árvore se não for data only
        if ( !isDataOnly )
        {
            //Valida se o colab foi preenchido
            var treeDto = this.SelectionTree?.GetFocusedNode();
            if ( treeDto == null )
            {
                ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                return;
            }
            //Verificar se é um funcionario ou um departamento seleccionado. Terá de ser funcionário para consultar os movimentos.
            if ( TimeTrackLogic.Logic.AuxiliarTables?.Departments is var departmentlist && departmentlist != null
                && departmentlist.Any( x => x.IdDepartment == treeDto.Id ) )
            {
                // The focused node may be a department. When its id matches any department id the
                // selection is rejected, because movements are loaded per employee.
                ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                return;
            }
        }

        if ( isDataOnly )
        {
            //ano deste mês ou anterior e n pode ser ano posterior
            int iYear = Conversions.GetInt( ASPxComboBoxYear.Value, DateTime.Now.Year );

            int iMonth = Convert.ToInt32( ASPxComboBoxMonth.SelectedIndex + 1 );

            // Only months that have already started are allowed. On the 10th of a month, choosing
            // the next month gives a first day later than now and is rejected, while the current
            // month passes.
            if ( DateTime.Now < new DateTime( iYear, iMonth, 1 ) )
            {
                ShowAlertBox( track.resources.Resources.Localization.Resx.YouCanOnlyViewDataForMonthsAlreadyPassed, "Error", "" );
                return;
            }

            if ( employeeDetails.Employee == null )
            {
                AppLog.Log.Warn( "refreshData: Employee is null for data-only portal role." );
                ShowAlertBox( track.resources.Resources.Localization.Resx.EmployeeNotFound, "Error", "" );
                return;
            }

            // Data-only users load their own id with the combo values. Everyone else passes "0",
            // so LoadData resolves the tree node and the combos itself.
            LoadData( employeeDetails.Employee.IdEmployees.ToString(), iYear, iMonth );
        }
        else
        {
            //Se não for dataonly envia "0" e usa o colab seleccionado na árvore
            LoadData( "0", 0, 0 );
        }

        // Same reset as on the first load, so no old detail row or row focus remains.
        this.ASPxGridView1.DetailRows.CollapseAllRows();

        ASPxGridView1.FocusedRowIndex = -1;
    }



    /// <summary>
    /// Builds one grid row per calendar day plus a Total row. When Emp is "0" the employee comes
    /// from the tree and the period from the combos; otherwise the arguments are used. For each day
    /// it matches the WorkResume from a single month query, derives the processing window, labels,
    /// totals and up to ten movement cells, then binds the table. Any exception is logged and the
    /// grid keeps its previous data.
    /// </summary>
    private void LoadData( string Emp, int Year, int Month )
    {
        try
        {
            // The column order defined here must match the positional values of every Rows.Add
            // below.
            var dataTable = CreateTable();

            var movs = new string[8];
            var strJustFunc = "";
            var strJustRH = string.Empty;
            var terminal = string.Empty;
            var idEmployees = "0";
            var year = 0;
            var month = 0;

            if ( Emp == "0" )
            {
                //obter o nó seleccionado TreeDto
                TreeDto treeDto = this.SelectionTree.GetFocusedNode();

                // Nothing is focused, so it returns before the stored selection or the grid is
                // touched.
                if ( treeDto == null )
                    return;

                //validação para erros
                if ( TimeTrackLogic.Logic.AuxiliarTables?.Departments is var departmentlist && departmentlist != null
                    && departmentlist.Any( x => x.IdDepartment == treeDto.Id ) )
                {
                    // A department is focused: the dropdown text is cleared and nothing loads.
                    this.SelectionTree.DdNodes.Text = "";
                    return;
                }

                idEmployees = treeDto.Id.ToString();
                year = Conversions.GetInt( ASPxComboBoxYear.Value, DateTime.Now.Year );
                month = ASPxComboBoxMonth.SelectedIndex + 1;
            }
            else
            {
                idEmployees = Emp;
                year = Year;
                month = Month;
            }

            // Stored before any data work, so Page_Load can restore this employee and month on the
            // next visit even if the load fails later on.
            yearEmployeeMovements = year;
            monthEmployeeMovements = month;
            idEmployeeEmployeeMovements = idEmployees;


            // dateObj starts on day 1 and advances by one day on each pass of the loop.
            DateTime dateObj = new DateTime( year, month, 1 );

            // Number of loop passes; for example, February of a leap year gives 29.
            int daysCont = DateTime.DaysInMonth( year, month );

            // Month accumulators. totalHours sums each day's minimum work hours,
            // totalEfectiveHours the effective hours, and totHoursScales the durations parsed from
            // absence descriptions.
            TimeSpan totalHours = new TimeSpan( 0, 0, 0 );
            TimeSpan totalEfectiveHours = new TimeSpan( 0, 0, 0 );
            TimeSpan totHoursScales = new TimeSpan( 0, 0, 0 );

            // One query loads the employee's WorkResume aggregates from day 1 at 00:00 to the
            // month's last day at 23:59:59, and each day is then matched in memory. Guid.Parse
            // throws on an id that is not a GUID, and the outer catch logs it.
            var _resumes = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(
                    new List<Guid> { Guid.Parse( idEmployees ) },
                    dateObj.Date, dateObj.Date.AddMonths( 1 ).AddSeconds( -1 ) );

            // Lower bound for the first day's window. After each day it becomes that day's end, so
            // a day's window never starts before the previous one ended.
            var minimunDate = AppConstants.GetMinimunDate();

            for ( int i = 0; i < daysCont; i++ )
            {
                // Per-day values are reset on each pass; only the three TimeSpan totals carry
                // across days.
                strJustFunc = "";
                strJustRH = string.Empty;
                terminal = string.Empty;

                // Ten slots, one per column mov1 to mov10. Unused slots stay null and show as
                // empty cells.
                movs = new string[ 10 ];
                var sheduleName = "";
                var totalEfectiveHoursS = "00:00";
                var totalEfectiveHoursFull = "00:00";
                var backColor = "";
                var textColor = "";
                var hasError = false;
                var isHoliday = false;

                var hasVacations = false;
                var isSickLeave = false;

                string strAbsenceTot = "";

                var closed = false;
                var closedToEmployees = false;

                // The default window is the calendar day from 00:00:00 to 23:59:59. It is replaced
                // below by the resume's or the schedule's start and end.
                var dayOfProcessStart = dateObj.Date;
                var dayOfProcessStop = dateObj.Date.AddDays( 1 ).AddSeconds( -1 );

                bool recordExists = false;

                //atualizar dados Schedule da tabela WorkResume
                var _ResumeDto = _resumes?.FirstOrDefault( wr => ( wr.WorkResume.Date >= dayOfProcessStart ) && ( wr.WorkResume.Date <= dayOfProcessStop ) );

                // A resume exists for this date, so its stored hours, colours, schedule name,
                // flags and window are used.
                if ( _ResumeDto != null )
                {
                    recordExists = true;

                    // Minimum hours are formatted as HH:mm, so they can be shown and later parsed
                    // back into a TimeSpan for the month total.
                    totalEfectiveHoursS = _ResumeDto.WorkResume.MinWorkHours.ToString( "HH:mm" );
                    var _hourEfective = _ResumeDto.WorkResume.EfectiveWorkHours;
                    isHoliday = _ResumeDto.WorkResume.IsHoliday;
                    // Full effective hours replace the effective ones only when extra hours are
                    // not hidden and FullEffectiveHours is on.
                    if ( !TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHideExtraHours && TimeTrackLogic.Logic.Parameters.ParametersDto.FullEffectiveHours )
                        _hourEfective = _ResumeDto.WorkResume.FullEfectiveWorkHours;

                    totalEfectiveHoursFull = _hourEfective.ToString( "HH:mm" );
                    //o BackColor e o TextColor vêm da tabela WorkResume e são aplicados na ASPxGridView1_HtmlRowCreated
                    backColor = _ResumeDto.WorkResume.BackColor;
                    textColor = _ResumeDto.WorkResume.TextColor;

                    sheduleName = _ResumeDto.Schedule?.Name ?? string.Empty;
                    hasVacations = _ResumeDto.WorkResume.IsOnVacancies;
                    isSickLeave = _ResumeDto.WorkResume.IsOnAbsences;
                    strAbsenceTot = _ResumeDto.WorkResume.AbsenceDescription;

                    // The resume's own day boundaries, which can differ from the calendar day,
                    // decide which movements belong to this row.
                    dayOfProcessStart = _ResumeDto.WorkResume.StartOfDay;
                    dayOfProcessStop = _ResumeDto.WorkResume.EndOfDay;

                    // closed and closedToEmployees drive the two status images in
                    // ASPxGridView1_HtmlRowCreated.
                    closed = _ResumeDto.WorkResume.Closed;
                    closedToEmployees = _ResumeDto.WorkResume.ClosedToEmployees;
                }

                if ( !recordExists )
                {
                    // Without a resume, the holiday flag and the window come from the holiday and
                    // schedule lookups. If no schedule is found, the calendar-day window stays.
                    isHoliday = TimeTrackLogic.Logic.Core.VerifyHolidays( dayOfProcessStart, idEmployees );

                    //verifica o início e o fim do horário de forma a poder trabalhar os movimentos antes do dia atual
                    var tmp = Core.GetScheduleFromDate( idEmployees, dateObj );
                    if ( tmp != null )
                    {
                        dayOfProcessStart = tmp.StartOfDay;
                        dayOfProcessStop = tmp.EndOfDay;
                    }
                }

                //se a data não for válidao mete início mínimo
                if ( dayOfProcessStart < minimunDate )
                    dayOfProcessStart = minimunDate;

                //se a data de saída for inferior à de entrada mete igual
                if ( dayOfProcessStop < dayOfProcessStart )
                    dayOfProcessStop = dayOfProcessStart;

                // Chains the windows. If one day ends at 06:00 the next morning, the next day's
                // start is raised to at least that time, so a movement cannot fall into two days.
                minimunDate = dayOfProcessStop;

                #region definir justifications
                // Labels are joined with " | " in the order holiday, vacations, absence. For
                // example, a schedule named X on a holiday becomes "X | " followed by the
                // localized holiday word.
                if ( isHoliday )
                {
                    if ( sheduleName.Length < 1 )
                        sheduleName = track.resources.Resources.Localization.Resx.Holiday;
                    else
                        sheduleName += " | " + track.resources.Resources.Localization.Resx.Holiday;
                }

                if ( hasVacations )
                {
                    if ( sheduleName.Length < 1 )
                        sheduleName = track.resources.Resources.Localization.Resx.Vacations;
                    else
                        sheduleName += " | " + track.resources.Resources.Localization.Resx.Vacations;
                }

                if ( isSickLeave )
                {
                    if ( sheduleName.Length < 1 )
                        sheduleName = track.resources.Resources.Localization.Resx.Absence;
                    else
                        sheduleName += " | " + track.resources.Resources.Localization.Resx.Absence;

                    // Only absence days add justification text, and that text is what the duration
                    // parsing below reads.
                    strJustFunc += strAbsenceTot;
                }


                //aqui tem de ser todos os abonos
                try
                {
                    // Each "|"-separated part is split on "-" and its second piece is parsed as a
                    // TimeSpan. A part such as "Name - 02:30" adds 2 h 30 min to the month's
                    // absence total, and a part without a parsable second piece adds nothing.
                    if ( strJustFunc != "" )
                    {
                        var absences = strJustFunc.Split( ( '|' ) );
                        foreach ( var absence in absences )
                        {
                            var abstmp = new TimeSpan();
                            var xmenosy = absence.Split( new char[] { ( '-' ) } );
                            if ( xmenosy.Length > 1 && TimeSpan.TryParse( xmenosy[ 1 ].Trim(), out abstmp ) )
                                totHoursScales = totHoursScales.Add( abstmp );
                        }
                    }
                }
                catch ( Exception err )
                {
                    // Parsing failures are logged, and the day still gets its row.
                    AppLog.Log.Error( "LoadData EmployeeMovements: " + strJustFunc + " " + err.Message, err );
                }


                #endregion


                //se for a partir da data atual então termina de ver o ciclo
                if ( i >= DateTime.Now.Day && month >= DateTime.Now.Month && year >= DateTime.Now.Year )
                {
                    //verifica se o role é dataonly e deve mostrar apenas os dias que têm erros
                    if ( !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || !TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors )
                        dataTable.Rows.Add( i, dateObj.Day.ToString(), movs[ 0 ], movs[ 1 ], movs[ 2 ], movs[ 3 ], movs[ 4 ], movs[ 5 ], movs[ 6 ], movs[ 7 ],
                            movs[ 8 ], movs[ 9 ], sheduleName, totalEfectiveHoursS, "00:00", strJustFunc, strJustRH, terminal, false,
                            isHoliday, hasVacations, "", "", closed, closedToEmployees );

                    // Future days are those where the zero-based index i is at or past today's day
                    // number, in a month and year not below the current ones; on the 15th, i = 15
                    // is the 16th. They get a row with no movements, 00:00 effective hours, no
                    // colours and no error, and add nothing to the totals. Data-only users with
                    // the errors-only option get no row for them.
                    dateObj = dateObj.AddDays( 1 );

                    continue;
                }

                // Collects the distinct device or user names of the day's movements for the
                // terminal column.
                string strJustAbonos = string.Empty;

                // Loads the movements inside this day's processing window.
                var dtm = TimeTrackLogic.DbMethods.GetAllEmployeeMovimentsWithoutWorkCodeFrominterval( idEmployees, dayOfProcessStart, dayOfProcessStop, false );
                if ( dtm != null )
                {
                    for ( int j = 0; j < dtm.Rows.Count; j++ )
                    {
                        // Only the first ten movements get a cell, but every row still counts
                        // toward the odd-count check below.
                        if ( j < 10 )
                        {
                            // Shows the column for this position. Once shown, it stays visible for
                            // every day of this load.
                            ASPxGridView1.Columns[ "mov" + ( j + 1 ) ].Visible = true;

                            var movColumn = "";

                            // The cell text starts as the movement time in HH:mm and then gains
                            // markers: (A) or (M) for the idDevices device, (NA) when not
                            // approved, and (TT) for telework. An unapproved telework entry at
                            // 08:05 from another device shows "08:05 (NA) (TT)".
                            movColumn = Convert.ToDateTime( dtm.Rows[ j ][ "date" ] ).ToString( "HH:mm" );

                            string deviceName = dtm.Rows[ j ][ "deviceName" ].ToString();
                            string device = dtm.Rows[ j ][ "device" ].ToString();
                            // For entries from the idDevices device, (A) marks the automatic
                            // schedule-exit justification text and (M) marks any other. The
                            // terminal name is replaced by the recording user's login when one is
                            // found.
                            if ( device == AppIdentifiers.idDevices.ToString() )
                            {
                                if ( dtm.Rows[ j ][ "justification" ].ToString() == "Saída automática de horário" )
                                {
                                    movColumn += " (A)";
                                }
                                else
                                {
                                    movColumn += " (M)";
                                }
                                string idUserCredential = "0";
                                try
                                {
                                    // A missing idUser column makes the DataRow indexer throw. The
                                    // empty catch then keeps "0", and the device name stays.
                                    idUserCredential = dtm.Rows[ j ][ "idUser" ].ToString();
                                }
                                catch { }

                                if ( idUserCredential != "0" )
                                {
                                    // An id that is not a GUID, a user that is not found, or an
                                    // empty username leaves the device name as it is.
                                    var userCredential = Guid.TryParse( idUserCredential, out Guid _idUser ) ? TimeTrackLogic.Logic.CrudService.Get<UserDto>( _idUser ) : null;
                                    string login = "";
                                    if ( userCredential != null )
                                        login = userCredential.Username;
                                    if ( login.Length > 0 )
                                        deviceName = login;
                                }
                            }
                            // Both flags default to true, so an unreadable column adds no (NA)
                            // marker; either flag being false adds it.
                            bool manual = true;
                            bool approv = true;

                            try
                            {
                                manual = Convert.ToBoolean( dtm.Rows[ j ][ "approved" ] );
                                approv = Convert.ToBoolean( dtm.Rows[ j ][ "approvedBySuperior" ] );
                            }
                            catch { }
                            if ( !manual || !approv )
                            {
                                movColumn += " (NA)";
                            }

                            if ( Conversions.GetBool( dtm.Rows[ j ][ "isTelework" ], false ) )
                                movColumn += " (TT)";

                            movs[ j ] = movColumn;

                            // This is a text-containment check: a name that already appears
                            // anywhere in the collected text, even inside a longer name, is not
                            // added again.
                            if ( !strJustAbonos.Contains( deviceName ) )
                                strJustAbonos += " | " + deviceName;
                        }
                    }
                }

                // Drops the leading " |" of the first entry, so " | A | B" becomes " A | B".
                if ( strJustAbonos.Length >= 2 )
                    terminal = strJustAbonos.Substring( 2 );

                // A day before today with an odd number of movements, such as three, has an
                // unmatched entry or exit and is flagged as an error.
                if ( dayOfProcessStart.Date < DateTime.Now.Date && dtm.Rows.Count % 2 != 0 )
                    hasError = true;

                // Past and current days add their HH:mm strings to the month totals; "08:00" adds
                // eight hours.
                totalHours = totalHours.Add( TimeSpan.Parse( totalEfectiveHoursS ) );
                totalEfectiveHours = totalEfectiveHours.Add( TimeSpan.Parse( totalEfectiveHoursFull ) );

                // Data-only users with the errors-only option see only flagged days; everyone else
                // sees every day.
                if ( ( !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || !TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors ) || hasError )
                    dataTable.Rows.Add( i, dateObj.Day.ToString(), movs[ 0 ], movs[ 1 ], movs[ 2 ], movs[ 3 ], movs[ 4 ], movs[ 5 ], movs[ 6 ], movs[ 7 ],
                        movs[ 8 ], movs[ 9 ], sheduleName, totalEfectiveHoursS, totalEfectiveHoursFull, strJustFunc, strJustRH, terminal, hasError, isHoliday, hasVacations, backColor, textColor, closed, closedToEmployees );


                dateObj = dateObj.AddDays( 1 );
            }

            // Totals are written as hours:minutes with hours past 24 kept. 4 days 4 h 30 min gives
            // 4*24+4, so "100:30", and 5 h 5 min gives "05:05". TimeSpan's own format would put
            // whole days in a separate field.
            var sHoursH = totalHours.Days * 24 + totalHours.Hours;
            var sHours = sHoursH.ToString();
            if ( sHours.Length < 2 ) sHours = "0" + sHours;
            sHours = sHours + ":";
            if ( totalHours.Minutes < 10 ) sHours = sHours + "0";
            sHours = sHours + totalHours.Minutes;


            // Same formatting for the effective-hours total.
            var ssHour = totalEfectiveHours.Days * 24 + totalEfectiveHours.Hours;
            var ssH = ssHour.ToString();
            if ( ssH.Length < 2 ) ssH = "0" + ssH;
            ssH = ssH + ":";
            if ( totalEfectiveHours.Minutes < 10 ) ssH = ssH + "0";
            ssH = ssH + totalEfectiveHours.Minutes;


            // Same formatting for the absence durations parsed from the justifications.
            var shinHour = totHoursScales.Days * 24 + totHoursScales.Hours;
            var shinH = shinHour.ToString();
            if ( shinH.Length < 2 ) shinH = "0" + shinH;
            shinH = shinH + ":";
            if ( totHoursScales.Minutes < 10 ) shinH = shinH + "0";
            shinH = shinH + totHoursScales.Minutes;



            //verifica se o role é dataonly e deve mostrar apenas os dias que têm erros, n mostra a linha final
            if ( !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || !TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors )
                dataTable.Rows.Add( 99, "Total", "", "", "", "", "", "", "", "", "", "", "", sHours, ssH, shinH, "", "", false,
                                     false, false, "", "", false, false );

            // The summary row, when added, has id 99 and day "Total", and its justFunc column
            // carries the absence total. ASPxGridView1_HtmlRowCreated recognises it by that day
            // text.
            dtEmployeeMovements = dataTable;

            ASPxGridView1.DataSource = dataTable;
            ASPxGridView1.DataBind();
        }
        catch ( Exception err )
        {
            AppLog.Log.Error( "Error loadData EmployeeMovements: " + err.Message, err );
        }
    }



    /// <summary>
    /// Defines 25 columns in the order every Rows.Add in LoadData supplies values. They are id,
    /// day, ten movement columns, schedule and hour texts, justifications and terminal, then the
    /// flag and colour columns read by ASPxGridView1_HtmlRowCreated.
    /// </summary>
    private DataTable CreateTable()
    {
        return new DataTable
        {
            Columns =
                {
                    { "id", typeof(int) },
                    { "day", typeof(string) },
                    { "mov1", typeof(string) },
                    { "mov2", typeof(string) },
                    { "mov3", typeof(string) },
                    { "mov4", typeof(string) },
                    { "mov5", typeof(string) },
                    { "mov6", typeof(string) },
                    { "mov7", typeof(string) },
                    { "mov8", typeof(string) },
                    { "mov9", typeof(string) },
                    { "mov10", typeof(string) },
                    { "sheduleName", typeof(string) },
                    { "totHoursScales", typeof(string) },
                    { "nHorasEfe", typeof(string) },
                    { "justFunc", typeof(string) },
                    { "justRH", typeof(string) },
                    { "terminal", typeof(string) },
                    { "hasError", typeof (bool)},
                    { "isHoliday", typeof (bool)},
                    { "hasVacations", typeof (bool)},
                    { "backColor", typeof (string) },
                    { "textColor", typeof (string) },
                    { "closed", typeof (bool)},
                    { "closedToEmployees", typeof (bool)}
                }
        };
    }



    protected void ASPxComboBoxDepartments_SelectedIndexChanged( object sender, EventArgs e )
    {

    }

    /// <summary>
    /// Generic method to set visibility for Image controls.
    /// </summary>
    /// <param name="img">The Image control to modify.</param>
    /// <param name="isVisible">The desired visibility state.</param>
    private void SetImageVisibility(System.Web.UI.WebControls.Image img, bool isVisible)
    {
        // A null control is ignored, so callers can pass whatever GetImage returned.
        try
        {
            if (img != null)
                img.Visible = isVisible;
        }
        catch (Exception ex)
        {
            TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
        }
    }

    /// <summary>
    /// Generic method to get an Image control from the grid.
    /// </summary>
    /// <param name="grid">The grid view.</param>
    /// <param name="name">The unique ID of the image.</param>
    /// <param name="index">The visible index of the row.</param>
    /// <returns>The Image control, or null if not found or an error occurs.</returns>
    private System.Web.UI.WebControls.Image GetImage(ASPxGridView grid, string name, int index)
    {
        try
        {
            // A found control that is not an Image fails the cast. The catch logs it with the
            // client id prefix and returns null.
            var control = grid.FindRowCellTemplateControl(index, null, name);
            return (control != null) ? ((System.Web.UI.WebControls.Image)control) : null;
        }
        catch (Exception ex)
        {
            string method = MethodBase.GetCurrentMethod().Name;
            string message = ((TimeTrackLogic.Logic.ClientId != "") ? TimeTrackLogic.Logic.ClientId + " " : "") + "Error on " + method + ": " + ex.Message + " | StackTrace: " + ex.StackTrace;
            AppLog.Log.Error(message, ex);
            return null;
        }
    }

    /// <summary>
    /// Runs for each rendered row, but only data rows are processed. It sets the two status-image
    /// pairs from closed and closedToEmployees, then colours the row. The Total row is white on
    /// dark grey and centred; other rows are coloured by priority: stored resume colours, error,
    /// vacations, holiday, then weekend. Any exception is logged, and the row keeps its default
    /// styling.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Returns early for header and footer rows, and when no year item is selected.
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null ||
                e == null || e.Row == null || sender == null || e.RowType != GridViewRowType.Data || ASPxComboBoxYear.SelectedItem == null)
                return;

            ASPxGridView gridView = sender as ASPxGridView;
            if (gridView == null)
                return;

            // Retrieve the various image controls from the grid row.
            System.Web.UI.WebControls.Image imgNotApproved = GetImage(gridView, "ImageNotApp", e.VisibleIndex);
            System.Web.UI.WebControls.Image imgApproved = GetImage(gridView, "ImageApp", e.VisibleIndex);
            System.Web.UI.WebControls.Image imgNotClosedToEmployees = GetImage(gridView, "ImageNotclosedToEmployees", e.VisibleIndex);
            System.Web.UI.WebControls.Image imgClosedToEmployees = GetImage(gridView, "ImageclosedToEmployees", e.VisibleIndex);

            // Hide all images initially.
            SetImageVisibility(imgNotApproved, false);
            SetImageVisibility(imgApproved, false);
            SetImageVisibility(imgNotClosedToEmployees, false);
            SetImageVisibility(imgClosedToEmployees, false);

            // Determine which approval image to show based on "closed" value.
            object closedValObj = gridView.GetRowValues(e.VisibleIndex, new string[] { "closed" });
            // A missing value counts as false, which shows the not-approved image.
            bool isClosed = Conversions.GetBool(closedValObj ?? false, false);
            if (isClosed)
                SetImageVisibility(imgApproved, true);
            else
                SetImageVisibility(imgNotApproved, true);

            // Determine which employee closure image to show based on "closedToEmployees" value.
            object closedToEmployeesValObj = gridView.GetRowValues(e.VisibleIndex, new string[] { "closedToEmployees" });
            bool isClosedToEmployees = Conversions.GetBool(closedToEmployeesValObj, false);
            if (isClosedToEmployees)
                SetImageVisibility(imgClosedToEmployees, true);
            else
                SetImageVisibility(imgNotClosedToEmployees, true);

            // If the row contains a key value, process additional coloring.
            if (e.KeyValue != null)
            {
                // The day column holds "Total" for the summary row and the day number for every
                // other row.
                var value = e.GetValue("day");
                var strValue = value != null ? value.ToString() : string.Empty;

                // --- Special Row Styling Based on Day ---
                if ( strValue == "Total" )
                {
                    for ( int j = 0; j < e.Row.Cells.Count; j++ )
                    {
                        e.Row.Cells[ j ].Style.Add( "color", System.Drawing.ColorTranslator.ToHtml( System.Drawing.Color.White ) );
                        e.Row.Cells[ j ].Style.Add( "background-color", System.Drawing.ColorTranslator.ToHtml( System.Drawing.Color.DarkGray ) );
                        e.Row.Cells[ j ].Style.Add( "text-align", "center" );
                    }
                }
                else
                {
                    // Stays 0 when the day text is not a number.
                    int intValue = 0;
                    //para pintar os valores independentemente de serem de outro mês
                    bool hasError = false;
                    //para pintar os valores independentemente de serem de outro mês
                    bool isHoliday = false;
                    //para pintar os valores independentemente de serem de outro mês
                    bool hasVacations = false;
                    //backColor com o valor da base de dados
                    string backColor = "";
                    //textColor com o valor da base de dados
                    string textColor = "";

                    // Safely parse the day value.
                    try
                    {
                        object dayObj = e.GetValue("day");
                        if (dayObj != null && int.TryParse(dayObj.ToString(), out int parsedInt))
                            intValue = parsedInt;

                        // If a conversion fails partway, the values not yet read keep their
                        // defaults, so the row falls through to later styling rules.
                        hasError = Convert.ToBoolean( e.GetValue( "hasError" ) );
                        isHoliday = Convert.ToBoolean( e.GetValue( "isHoliday" ) );
                        hasVacations = Convert.ToBoolean( e.GetValue( "hasVacations" ) );

                        backColor = e.GetValue( "backColor" )?.ToString() ?? string.Empty;
                        textColor = e.GetValue( "textColor" )?.ToString() ?? string.Empty;
                    }
                    catch (Exception)
                    {
                    }

                    // Ensure there are enough cells and gather required values.
                    if (e.Row.Cells.Count > 2)
                    {
                        // Month and year come from the combos, not from the loaded data, so the
                        // weekday is computed for the period currently selected.
                        int selectedMonth = Convert.ToInt32(ASPxComboBoxMonth.SelectedIndex + 1);
                        int selectedYear = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
                        int daysInMonth = DateTime.DaysInMonth(selectedYear, selectedMonth);
                        
                        if ( intValue <= daysInMonth )
                        {
                            // Colours stored on the resume win over all flags. When only one is
                            // set, the other takes a default; a background alone gets black text.
                            if ( backColor != "" || textColor != "" )
                            {
                                if ( backColor == "" )
                                    backColor = "White";
                                if ( textColor == "" )
                                    textColor = "Black";

                                for ( int i = 0; i < e.Row.Cells.Count; i++ )
                                {
                                    e.Row.Cells[ i ].Style.Add( "background-color", backColor );
                                    e.Row.Cells[ i ].Style.Add( "color", textColor );
                                }
                            }
                            else if ( hasError )
                            {
                                for ( int i = 0; i < e.Row.Cells.Count; i++ )
                                {
                                    // Error colours take precedence over vacation and holiday
                                    // colours.
                                    e.Row.Cells[ i ].Style.Add( "background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.ExceptionsBackColor );
                                    e.Row.Cells[ i ].Style.Add( "color", TimeTrackLogic.Logic.Parameters.ParametersDto.ExceptionsTextColor );
                                }
                            }
                            else if ( hasVacations )
                            {
                                for ( int i = 0; i < e.Row.Cells.Count; i++ )
                                {
                                    e.Row.Cells[ i ].Style.Add( "background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsBackColor );
                                    e.Row.Cells[ i ].Style.Add( "color", TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsTextColor );
                                }
                            }
                            else if ( isHoliday )
                            {
                                for ( int i = 0; i < e.Row.Cells.Count; i++ )
                                {
                                    e.Row.Cells[ i ].Style.Add( "background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor );
                                    e.Row.Cells[ i ].Style.Add( "color", TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor );
                                }
                            }
                            else
                            {
                                //verificar o dia da semana e pintar em conformidade
                                DateTime curDate = new DateTime( selectedYear, selectedMonth, intValue );
                                // Compares DayOfWeek names: Saturday and Sunday get the weekend
                                // colours, and weekdays keep the default styling.
                                if ( curDate.DayOfWeek.ToString().Equals( "Saturday" ) || curDate.DayOfWeek.ToString().Equals( "Sunday" ) )
                                {
                                    for ( int i = 0; i < e.Row.Cells.Count; i++ )
                                    {
                                        e.Row.Cells[ i ].Style.Add( "background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor );
                                        e.Row.Cells[ i ].Style.Add( "color", TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor );
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error( ex.Message, ex );
        }
    }



    /// <summary>
    /// Closes the selected employee's month. Each WorkResume in the range gets Closed = true, then
    /// the movements in the same range are flagged as manually classified by the employee.
    /// </summary>
    protected void ButtonValidar_Click( object sender, EventArgs e )
    {
        try
        {
            //Valida se o colab foi preenchido
            var treeDto = this.SelectionTree.GetFocusedNode();
            if (treeDto == null)
            {
                ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                return;
            }

            var month = ASPxComboBoxMonth.SelectedIndex + 1;
            var year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

            // Inicio do mês
            DateTime startOfMonth = new DateTime(year, month, 1);

            // Fim do mês
            DateTime endOfMonth = startOfMonth.AddMonths(1).AddSeconds(-1);
            // When the month's end is still ahead, the range stops at 23:59:59 of yesterday. On
            // the 15th of the current month, it covers day 1 to the 14th.
            if (endOfMonth > DateTime.Now)
                endOfMonth = DateTime.Now.Date.AddSeconds(-1);

            //workResume closed = true por o parametro de false a true
            var wr = TimeTrackLogic.Logic.CrudService.GetByFilters< WorkResumeDto >( new List<CrudFilter>
            {
                CrudFilter.Equal( "IdEmployee", treeDto.Id ),
                CrudFilter.Between( "Date", startOfMonth, endOfMonth )
            } );
            // Each resume is updated on its own. A failure partway leaves the earlier ones closed
            // and skips the movement update and the success alert.
            foreach ( var w in wr )
            {
                w.Closed = true;
                TimeTrackLogic.Logic.CrudService.Update(w);
            }

            //movimentos - campo manualyClassifiedByEmployee = true por o parametro de false a true
            TimeTrackLogic.DbMethods.UpdateMovimentsManualyClassifiedByEmployeeAndDate( treeDto.Id.ToString(), true, startOfMonth, endOfMonth );

            ShowAlertBox( track.resources.Resources.Localization.Resx.LeafValidated, "Success", "" );
        }
        catch ( Exception err )
        {
            track.infrastructure.logging.AppLog.Log.Error( "", err );
        }
    }

    /// <summary>
    /// Clears row focus on the first render only; postbacks keep the row the user focused.
    /// </summary>
    protected void ASPxGridView1_PreRender( object sender, EventArgs e )
    {
        if ( !IsPostBack )
        {
            ASPxGridView1.FocusedRowIndex = -1;
        }
    }


    /// <summary>
    /// Reopens the selected month: every WorkResume from day 1 to the month's last second gets
    /// Closed = false, with no limit at today. The movements' classification flag set on validation
    /// is left as it is, and the result is shown in the Error alert style.
    /// </summary>
    protected void ButtonDesValidar_Click( object sender, EventArgs e )
    {
        try
        {
            //Valida se o colab foi preenchido
            var treeDto = this.SelectionTree.GetFocusedNode();
            if ( treeDto == null )
            {
                ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                return;
            }

            // The node id is turned into text here and parsed back into a Guid for the filter.
            var idEmployees = treeDto.Id.ToString();

            var month = ASPxComboBoxMonth.SelectedIndex + 1;
            var year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

            //inicio do mês
            DateTime startOfMonth = new DateTime(year, month, 1);

            //fim do mês
            DateTime endOfMonth = startOfMonth.AddMonths(1).AddSeconds(-1);

            //workResume closed = false por o parametro de true a false
            var wr = TimeTrackLogic.Logic.CrudService.GetByFilters< WorkResumeDto >( new List<CrudFilter>
            {
                CrudFilter.Equal( "IdEmployee", Guid.Parse( idEmployees ) ),
                CrudFilter.Between( "Date", startOfMonth, endOfMonth )
            } );
            foreach ( var w in wr )
            {
                w.Closed = false;
                TimeTrackLogic.Logic.CrudService.Update( w );
            }

            ShowAlertBox( track.resources.Resources.Localization.Resx.LeafNotValidated, "Error", "" );
        }
        catch ( Exception err )
        {
            track.infrastructure.logging.AppLog.Log.Error( "", err );
        }

    }

    /// <summary>
    /// Prepares the add-movement panel for the tree's employee, or for the user's own record when
    /// data-only. It sets the panel fields and then registers the client script that opens it.
    /// </summary>
    protected void ASPxButtonNew_Click( object sender, EventArgs e )
    {
        try
        {
            if (TimeTrackLogic?.Logic?.EmployeeDetails == null)
                return;

            var employeeDetails = TimeTrackLogic.Logic.EmployeeDetails;

            var isDataOnly = employeeDetails.Role != null && employeeDetails.Role.OnlyIsDataBool;

            Guid idEmployee = Guid.Empty;

            //Só permite escolher o colab na árvore se não for dataonly
            if ( !isDataOnly )
            {
                //Valida se o colab foi preenchido
                var treeDto = this.SelectionTree?.GetFocusedNode();
                if ( treeDto == null )
                {
                    ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                    return;
                }

                //Validação para erros
                if ( TimeTrackLogic.Logic.AuxiliarTables?.Departments is var departmentlist && departmentlist != null
                    && departmentlist.Any( x => x.IdDepartment == treeDto.Id ) )
                {
                    this.SelectionTree.DdNodes.Text = "";
                    ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                    return;
                }

                idEmployee = treeDto.Id;
            }
            else
            {
                if ( employeeDetails.Employee == null )
                {
                    ShowAlertBox( track.resources.Resources.Localization.Resx.EmployeeNotFound, "Error", "" );
                    return;
                }
                idEmployee = employeeDetails.Employee.IdEmployees;
            }

            // An empty movement id together with the current time is what this handler passes for
            // a new entry.
            IdEmployeeToPanel = idEmployee;
            DateMovimentToPanel = DateTime.Now;
            IdMovimentsToPanel = Guid.Empty;

            // The script runs on the client after this response, so the fields must be set before
            // it is registered.
            ScriptManager.RegisterStartupScript( this, GetType(), "showPanelAddMovements", "showPanelAddMovements();", true );

        }
        catch ( Exception err )
        {
            track.infrastructure.logging.AppLog.Log.Error( "", err );
        }
    }



    /// <summary>
    /// The command argument is the row's day, and the "Total" argument does nothing. The date is
    /// built from the selected year and month plus that day; month index 2 with argument "7" gives
    /// "&lt;year&gt;-3-7". Locked days get a warning, and other days open the edit panel on the
    /// client.
    /// </summary>
    protected void ImageButtonEditPanel_Command( object sender, CommandEventArgs e )
    {
        try
        {
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null )
                return;

            var employeeDetails = TimeTrackLogic.Logic.EmployeeDetails;

            var strArg = e.CommandArgument.ToString();

            if ( strArg != "Total" )
            {
                Guid idEmployee = Guid.Empty;

                if ( employeeDetails.Role != null && employeeDetails.Role.OnlyIsDataBool )
                {
                    if ( employeeDetails.Employee == null )
                        return;
                    idEmployee = employeeDetails.Employee.IdEmployees;
                }
                else
                {
                    //Valida se o colab foi preenchido
                    var treeDto = this.SelectionTree?.GetFocusedNode();
                    // No focused node ends silently, without an alert, just as a data-only user
                    // without an employee does above.
                    if ( treeDto == null )
                        return;
                    idEmployee = treeDto.Id;
                }

                int iYear = Conversions.GetInt( ASPxComboBoxYear.Value, DateTime.Now.Year );
                string dt = iYear.ToString() + "-" + ( ASPxComboBoxMonth.SelectedIndex + 1 ).ToString() + "-" + strArg;

                IdEmployeeToPanel = idEmployee;
                // Convert.ToDateTime parses the text with the current culture. A day value that
                // does not form a date throws, and the catch logs it.
                DateMovimentToPanel = Convert.ToDateTime( dt );

                if ( Core.CheckIfDayIsLocked( null, IdEmployeeToPanel, DateMovimentToPanel ) )
                {
                    ShowAlertBox( track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "" );
                    return;
                }

                ScriptManager.RegisterStartupScript( this, GetType(), "showPanelEditMovements", "showPanelEditMovements();", true );
            }
        }
        catch ( Exception err )
        {
            track.infrastructure.logging.AppLog.Log.Error( "", err );
        }
    }


    /// <summary>
    /// Records a system audit in four languages. It recalculates the selected employee's whole
    /// month only when AutomaticRecalcData is on, then reloads the grid and reports which message
    /// Core's IgnoredRecalc calls for.
    /// </summary>
    protected void ASPxButtonRecalc_Click( object sender, EventArgs e )
    {
        try
        {
            if ( TimeTrackLogic == null || TimeTrackLogic.Logic == null
                 || TimeTrackLogic.Logic.Core == null
                 || TimeTrackLogic.Logic.EmployeeDetails == null
                 || TimeTrackLogic.Logic.EmployeeDetails.Role == null )
            {
                AppLog.Log.Error( "ASPxButtonRecalc_Click: TimeTrackLogic, Core, or EmployeeDetails context is not available.", null );
                return;
            }

            // SelectedIndex -1 would give month 0, which new DateTime rejects, so this check
            // reports it first.
            if ( ASPxComboBoxMonth.SelectedIndex < 0 )
            {
                AppLog.Log.Error( $"ASPxButtonRecalc_Click: Month combo has no valid selection (SelectedIndex={ASPxComboBoxMonth.SelectedIndex}).", null );
                ShowAlertBox( track.resources.Resources.Localization.Resx.Error, "Error", "" );
                return;
            }

            var month = ASPxComboBoxMonth.SelectedIndex + 1;
            var year = Conversions.GetInt( ASPxComboBoxYear.Value, DateTime.Now.Year );

            // Inicio do mês
            DateTime startOfMonth = new DateTime( year, month, 1 );

            // Fim do mês
            DateTime endOfMonth = startOfMonth.AddMonths( 1 ).AddSeconds( -1 );

            var selectedEmployeeId = string.Empty;
            var selectedEmployeeName = string.Empty;

            if ( TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool )
            {
                if ( TimeTrackLogic.Logic.EmployeeDetails.Employee == null )
                {
                    AppLog.Log.Error( "ASPxButtonRecalc_Click: Employee is null for data-only portal user.", null );
                    ShowAlertBox( track.resources.Resources.Localization.Resx.Error, "Error", "" );
                    return;
                }
                selectedEmployeeId = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                selectedEmployeeName = TimeTrackLogic.Logic.EmployeeDetails.Employee.Name ?? string.Empty;
            }
            else
            {
                //Valida se o colab foi preenchido
                var treeDto = this.SelectionTree.GetFocusedNode();
                if ( treeDto == null )
                {
                    ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                    return;
                }

                //Verificar se é um funcionario ou um departamento seleccionado. Terá de ser funcionário para fazer o recalculo.
                if ( TimeTrackLogic.Logic.AuxiliarTables?.Departments is var departments && departments == null )
                {
                    AppLog.Log.Error( "ASPxButtonRecalc_Click: AuxiliarTables or Departments is null.", null );
                    ShowAlertBox( track.resources.Resources.Localization.Resx.Error, "Error", "" );
                    return;
                }
                // Same department rejection as in refreshData, applied once Departments is known
                // to be non-null.
                if ( departments.Any( x => x.IdDepartment == treeDto.Id ) )
                {
                    ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                    return;
                }

                selectedEmployeeId = treeDto.Id.ToString();
                selectedEmployeeName = treeDto.Name ?? string.Empty;
            }

            // The same resource key is formatted in PT, EN, FR and ES with the employee name and
            // the range written as yyyy-MM-dd - yyyy-MM-dd.
            var textPT = string.Format( Shared.Rm_GetString( "RecalculatedEmployeesWorkResume0ForDate1", "PT" ), selectedEmployeeName, $"{startOfMonth.ToString( "yyyy-MM-dd" )} - {endOfMonth.ToString( "yyyy-MM-dd" )}" );
            var textEN = string.Format( Shared.Rm_GetString( "RecalculatedEmployeesWorkResume0ForDate1", "EN" ), selectedEmployeeName, $"{startOfMonth.ToString( "yyyy-MM-dd" )} - {endOfMonth.ToString( "yyyy-MM-dd" )}" );
            var textFR = string.Format( Shared.Rm_GetString( "RecalculatedEmployeesWorkResume0ForDate1", "FR" ), selectedEmployeeName, $"{startOfMonth.ToString( "yyyy-MM-dd" )} - {endOfMonth.ToString( "yyyy-MM-dd" )}" );
            var textES = string.Format( Shared.Rm_GetString( "RecalculatedEmployeesWorkResume0ForDate1", "ES" ), selectedEmployeeName, $"{startOfMonth.ToString( "yyyy-MM-dd" )} - {endOfMonth.ToString( "yyyy-MM-dd" )}" );

            // Empty when EmployeeDetails has no User.
            string recalcDoneBy = TimeTrackLogic.Logic.EmployeeDetails.User?.IdUsers.ToString() ?? string.Empty;

            TimeTrackLogic.Logic.Core.addSystemAudit(
                AppIdentifiers.idSystemAuditTypeAction,
                textPT, textEN, textFR, textES,
                recalcDoneBy, "Portal"
            );

            // Missing parameters count as false, so only the audit entry and the reload happen.
            if ( TimeTrackLogic.Logic.Parameters?.ParametersDto?.AutomaticRecalcData ?? false )
            {
                TimeTrackLogic.Logic.Core.RecalcData( null, selectedEmployeeId, startOfMonth, endOfMonth, true, null );
            }

            // Reloads after recalculating so the grid shows the new resumes; refreshData repeats
            // the employee checks done above.
            refreshData();


            // Core's IgnoredRecalc selects the warning about validated days that were not
            // recalculated. It is reset afterwards, so the next recalculation starts from false.
            if ( TimeTrackLogic.Logic.Core.IgnoredRecalc )
                ShowAlertBox( track.resources.Resources.Localization.Resx.CalculationOfFinishedDataNthereAreDaysThatHaveNotBeenRecalculatedBecauseTheyHaveBeenValidated, "Warning", "" );
            else
                ShowAlertBox( track.resources.Resources.Localization.Resx.DataCalculationIsOver, "Info", "" );

            TimeTrackLogic.Logic.Core.IgnoredRecalc = false;

        }
        catch ( Exception err )
        {
            track.infrastructure.logging.AppLog.Log.Error( "", err );
        }
    }

    /// <summary>
    /// Both employee-wide buttons share CloseToEmployees: true closes the month to employees, and
    /// false reopens it.
    /// </summary>
    protected void ASPxButtonValidToEmployees_Click( object sender, EventArgs e )
    {
        CloseToEmployees( true );
    }

    protected void ASPxButtonInvalidToEmployees_Click( object sender, EventArgs e )
    {
        CloseToEmployees( false );
    }

    /// <summary>
    /// Sets ClosedToEmployees to state on each WorkResume of the selected month. Like
    /// ButtonValidar_Click, the range stops at 23:59:59 of yesterday when the month's end is ahead.
    /// Both outcomes use the Success alert style.
    /// </summary>
    private void CloseToEmployees( bool state )
    {
        try
        {
            //Valida se o colab foi preenchido
            var treeDto = this.SelectionTree.GetFocusedNode();
            if ( treeDto == null )
            {
                ShowAlertBox( track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "" );
                return;
            }

            var month = ASPxComboBoxMonth.SelectedIndex + 1;
            var year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

            // Inicio do mês
            DateTime startOfMonth = new DateTime(year, month, 1);

            // Fim do mês
            DateTime endOfMonth = startOfMonth.AddMonths(1).AddSeconds(-1);
            if ( endOfMonth > DateTime.Now )
                endOfMonth = DateTime.Now.Date.AddSeconds(-1);

            // workResume ClosedToEmployees conforme o parametro
            var wr = TimeTrackLogic.Logic.CrudService.GetByFilters< WorkResumeDto >( new List<CrudFilter>
            {
                CrudFilter.Equal( "IdEmployee", treeDto.Id ),
                CrudFilter.Between( "Date", startOfMonth, endOfMonth )
            } );

            foreach ( var w in wr )
            {
                w.ClosedToEmployees = state;
                TimeTrackLogic.Logic.CrudService.Update(w);
            }

            ShowAlertBox( state ? track.resources.Resources.Localization.Resx.LeafValidated : track.resources.Resources.Localization.Resx.LeafNotValidated, "Success", "" );
        }
        catch ( Exception err )
        {
            track.infrastructure.logging.AppLog.Log.Error( "", err );
        }
    }
}
