/*
 * Implements a page for reviewing and correcting employees' daily work records. The user picks
 * employees and a date range, and Consult (or Recalc, which first recalculates the data) loads one
 * row per work record into the grid. Editing a row in the grid writes the changed flags, clock
 * times, manual hours, hour package values and observations straight to the services, optionally
 * recalculates that day, and then reloads the whole list. The loaded list is kept between requests
 * and shared by grid binding, the panel link buttons and row editing, so a Consult must run before
 * rows can be edited or opened. The filter dates are stored on EmployeeDetails so they come back
 * on the next first load.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain.Enums;
using track.resources.Resources.Localization;
using System.Diagnostics;
using static track.infrastructure.logging.AppLog;
using track.application.Dtos.Helpers;
using track.domain;
using System.Drawing;
using track.domain.Constants;
using track.domain.Helpers;
using track.application.Helpers;
using Resources = track.resources.Resources;
using track.infrastructure.logging;

public partial class EmployeesTreatment : BasePageExtended
{
    /// <summary>
    /// Default captions for the four row panels, replaced on every request by LoadLanguageResources
    /// with the localized texts; they are protected so the page markup, which derives from this
    /// class, can read them.
    /// </summary>
    protected String textAbsences = "Ausências";
    protected String textVacations = "Férias";
    protected String textMoviments = "Movimentos";
    protected String textApprovals = "Aprovações";

    /// <summary>
    /// The access check runs first and returns before any resource, column or data setup happens,
    /// so a user without access gets none of the page logic.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalEmployeesTreatment))
        {
            return;
        }
        LoadLanguageResources();
        // Runs on every request, before the first-load branch, so the column's visibility always
        // follows the current DoNotRegenerateSystemAbsencesAfterManualDeletion parameter; when
        // hidden, its value may arrive as null in RowUpdating.
        GridViewDataColumn systemAbsencesDeletedColumn = gridExceptionList.Columns["systemAbsencesDeleted"] as GridViewDataColumn;
        if (systemAbsencesDeletedColumn != null)
        {
            systemAbsencesDeletedColumn.Visible = TimeTrackLogic.Logic.Parameters.ParametersDto.DoNotRegenerateSystemAbsencesAfterManualDeletion;
        }
        this.EditTask = false;
        // On the first load only the filters and column binding are prepared and the grid stays
        // empty until Consult. Postbacks and grid callbacks rebind from the stored list so that
        // editing, sorting and paging find their rows.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Treating", "");
            LoadInitialData();
            return;
        }
        BindGridView();
    }

    private void BindGridView()
    {
        // A null list, as before any Consult, binds an empty list so DataBind still succeeds.
        gridExceptionList.DataSource = EmployeesTreatmentList ?? new List<EmployeeTreatmentViewModel>();
        gridExceptionList.DataBind();
    }

    private void LoadLanguageResources()
    {
        PageHeaderLabel.Text = Resources.Localization.Resx.Treating;
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentTime", "Treating");
        ConfigureGridResources(gridExceptionList);
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        textAbsences = Resources.Localization.Resx.Absences;
        textVacations = Resources.Localization.Resx.Vacations;
        textMoviments = Resources.Localization.Resx.Movements;
        textApprovals = Resources.Localization.Resx.Approvals;
    }

    /// <summary>
    /// Restores the date filters saved by the last RefreshData call and chooses which work-hours
    /// field the original effective hours column shows.
    /// </summary>
    private void LoadInitialData()
    {
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        GridViewDataTextColumn efectiveHoursOriginalColumn = gridExceptionList.Columns["efectiveHoursOriginal"] as GridViewDataTextColumn;
        if (efectiveHoursOriginalColumn != null)
        {
            // With FullEffectiveHours on, the column reads FullEfectiveWorkHours, otherwise
            // EfectiveWorkHours; the column key stays the same, so only the bound field changes.
            efectiveHoursOriginalColumn.FieldName = ParametersDto.FullEffectiveHours ? "FullEfectiveWorkHours" : "EfectiveWorkHours";
        }
    }

    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        RefreshData(false);
    }

    /// <summary>
    /// Finds the row whose IdWorkResume matches the link's command argument and asks the browser to
    /// open one of four client panels, chosen by index: 0 absences, 1 vacations, 2 movements, 3
    /// approvals. A non-Guid argument, a row missing from the stored list or any other index does
    /// nothing.
    /// </summary>
    private void ShowPanel(string commandArgument, int panel)
    {
        if (Guid.TryParse(commandArgument, out Guid idWorkResume))
        {
            EmployeeTreatmentViewModelSelected = EmployeesTreatmentList?.FirstOrDefault(x => x.IdWorkResume == idWorkResume);
            if (EmployeeTreatmentViewModelSelected != null)
            {
                // A day counts as locked when it is Closed, or when it is ClosedToEmployees and
                // the row belongs to the logged-in user's own employee; locked days only get a
                // warning and no panel opens.
                if (EmployeeTreatmentViewModelSelected.WorkResume.Closed ||
                    (EmployeeTreatmentViewModelSelected.WorkResume.ClosedToEmployees &&
                    EmployeeTreatmentViewModelSelected.WorkResume.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees))
                {
                    ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                }
                else
                {
                    switch (panel)
                    {
                        case 0: // Faltas
                            {
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanel", "showPanel();", true);
                                break;
                            }
                        case 1: // Férias
                            {
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelVacations", "showPanelVacations();", true);
                                break;
                            }
                        case 2: // Movimentos
                            {
                                // Only the movements panel needs the employee and date handed over
                                // through these properties before its client script opens it.
                                IdEmployeeToPanel = EmployeeTreatmentViewModelSelected.IdEmployee;
                                DateMovimentToPanel = EmployeeTreatmentViewModelSelected.WorkResume.Date;
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelMoviments", "showPanelMoviments();", true);
                                break;
                            }
                        case 3: // Aprovações
                            {
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelApprovals", "showPanelApprovals();", true);
                                break;
                            }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each of the four link handlers passes the button's CommandArgument, expected to be the row's
    /// IdWorkResume, and a fixed panel index to ShowPanel; a sender that is not a LinkButton is
    /// ignored.
    /// </summary>
    protected void LinkButtonAbsencesPanel_Click(object sender, EventArgs e)
    {
        if (sender is LinkButton linkButton)
        {
            ShowPanel(linkButton.CommandArgument, 0);
        }
    }

    protected void LinkButtonVacationsPanel_Click(object sender, EventArgs e)
    {
        if (sender is LinkButton linkButton)
        {
            ShowPanel(linkButton.CommandArgument, 1);
        }
    }

    protected void LinkButtonMovimentsPanel_Click(object sender, EventArgs e)
    {
        if (sender is LinkButton linkButton)
        {
            ShowPanel(linkButton.CommandArgument, 2);
        }
    }

    protected void LinkButtonApprovalsPanel_Click(object sender, EventArgs e)
    {
        if (sender is LinkButton linkButton)
        {
            ShowPanel(linkButton.CommandArgument, 3);
        }
    }

    /// <summary>
    /// Saves the chosen dates back to EmployeeDetails, then rebuilds the stored list from the
    /// employees selected in the tree and rebinds the grid. With recalc true, the selected
    /// employees are first recalculated over the same range. Both buttons and every successful row
    /// edit reach the data through here.
    /// </summary>
    protected void RefreshData(Boolean recalc)
    {
        try
        {
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            var employeeIds = SelectionTree.GetSelectedEmployeesByRole();
            // With no employee selected the user gets a warning and the previously loaded list and
            // grid stay as they were.
            if (employeeIds.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            }
            else
            {
                if (recalc)
                {
                    // The recalculation covers every selected employee for the full date range, so
                    // it runs before the list is loaded and the grid shows the recalculated
                    // values.
                    TimeTrackLogic.Logic.Core.RecalcData(employeeIds, ASPxDateEdit1.Date, ASPxDateEdit2.Date, true);
                }

                // The range starts at midnight of the first date and ends at the end-of-day value
                // from AppConstants.GetEndDay for the last date, so records on the end date are
                // included whatever their time.
                EmployeesTreatmentList = ReportsManager.WorkResume.GetEmployeeTreatmentViewModel(employeeIds, ASPxDateEdit1.Date.Date, track.domain.Constants.AppConstants.GetEndDay(ASPxDateEdit2.Date));
                BindGridView();

                // In demo mode the grid is still filled, and an extra info message says the rows
                // may not match the filters.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                {
                    ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
                }
            }
        }
        catch
        {
        }
    }

    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        RefreshData(true);
    }

    /// <summary>
    /// Colors every cell of a data row with the text and background colors stored on its work
    /// record, and only when both are set. Rows of other types and requests where the logic context
    /// or EmployeeDetails is missing are skipped.
    /// </summary>
    protected void gridExceptionList_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;
            var grid = sender as ASPxGridView;
            if (grid == null)
                return;
            if (e.VisibleIndex >= 0)
            {
                var viewModel = grid.GetRow(e.VisibleIndex) as EmployeeTreatmentViewModel;
                if (viewModel != null && !string.IsNullOrEmpty(viewModel.WorkResume.BackColor) && !string.IsNullOrEmpty(viewModel.WorkResume.TextColor))
                {
                    for (int index = 0; index < e.Row.Cells.Count; index++)
                    {
                        // Each color string is parsed by ColorTranslator.FromHtml and written back
                        // with ToHtml; a value FromHtml cannot parse throws, and the catch below
                        // logs it and stops coloring that row.
                        e.Row.Cells[index].Style.Add("color", ColorTranslator.ToHtml(ColorTranslator.FromHtml(viewModel.WorkResume.TextColor)));
                        e.Row.Cells[index].Style.Add("background-color", ColorTranslator.ToHtml(ColorTranslator.FromHtml(viewModel.WorkResume.BackColor)));
                    }
                }
            }
        }
        catch (Exception exception)
        {
            AppLog.Log.Error(new StackTrace(exception, true).GetFrame(0).GetFileLineNumber() + " ", exception);
        }
    }

    /// <summary>
    /// Processa a edição de um registo de WorkResume já existente ou criação automática de um registo para um Employee numa determinada data.
    /// A criação automática de um nomvo registo caso exista alguma alteração na linha acontece devido a que os registos de WorkResume são criados automaticamente
    /// para o calculo, mas sem serem guardados. Se acontecer alguma alteração novo registo é criado
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gridExceptionList_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The edit is cancelled and e.Cancel set before anything else, so the grid leaves edit
        // mode and never writes to its data source itself. All saving is done by hand below and
        // the grid is refreshed through RefreshData.
        gridExceptionList.CancelEdit();
        e.Cancel = true;
        try
        {
            // Row messages go back through the grid's JSProperties, cpAlertIcon ("w" warning, "e"
            // error) and cpAlertMessage, which DevExpress returns to the client with the callback
            // result.
            Guid id = (Guid)e.Keys["IdWorkResume"];
            if (EmployeesTreatmentList == null)
            {
                AppLog.Log.Warn("gridExceptionList_RowUpdating: EmployeesTreatmentList is null (session empty or expired); user must run Consult again.");
                gridExceptionList.JSProperties["cpAlertIcon"] = "w";
                gridExceptionList.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.SessionExpired;
                return;
            }
            // The edited row is looked up by key in the stored list; a key not found there ends
            // the method without changes.
            var updatedRow = EmployeesTreatmentList.FirstOrDefault(x => x.IdWorkResume == id);
            if (updatedRow != null)
            {
                WorkResumeDto workResume = updatedRow.WorkResume;
                HourPackageResumeDto hourPackageResume = updatedRow.HourPackageResume;
                DateTime startOfDay = workResume.Date.Date;
                DateTime endOfDay = AppConstants.GetEndDay(workResume.Date);
                // Movement times are later fitted into the day's bounds. Unsaved records take them
                // from the employee's schedule for that date and fall back to midnight through
                // GetEndDay when no schedule exists; saved records use their own stored StartOfDay
                // and EndOfDay.
                if (workResume.IsNew)
                {
                    ScheduleDto schedule = TimeTrackLogic.Logic.Core.GetScheduleFromDate(workResume.IdEmployee, workResume.Date);
                    if (schedule != null)
                    {
                        startOfDay = schedule.StartOfDay;
                        endOfDay = schedule.EndOfDay;
                    }
                }
                else
                {
                    startOfDay = workResume.StartOfDay;
                    endOfDay = workResume.EndOfDay;
                }
                Boolean changed = false;
                // The lock flags are compared as strings of old and new values and applied first,
                // so the lock test below already sees the edited Closed and ClosedToEmployees
                // values.
                if (e.OldValues["Closed"].ToString() != e.NewValues["Closed"].ToString())
                {
                    workResume.Closed = Conversions.GetBool(e.NewValues["Closed"], false);
                    changed = true;
                }
                if (e.OldValues["ClosedToEmployees"].ToString() != e.NewValues["ClosedToEmployees"].ToString())
                {
                    workResume.ClosedToEmployees = Conversions.GetBool(e.NewValues["ClosedToEmployees"], false);
                    changed = true;
                }
                // SystemAbsencesDeleted is only considered when a new value arrives; an old null
                // counts as a change, so the first time a value is set it is always saved.
                if (e.NewValues["SystemAbsencesDeleted"] != null)
                {
                    if (e.OldValues["SystemAbsencesDeleted"] == null || e.OldValues["SystemAbsencesDeleted"].ToString() != e.NewValues["SystemAbsencesDeleted"].ToString())
                    {
                        workResume.SystemAbsencesDeleted = Conversions.GetBool(e.NewValues["SystemAbsencesDeleted"], false);
                        changed = true;
                    }
                }
                // On a locked day, the same rule as in ShowPanel, only the flag changes above are
                // saved, as an Add for unsaved records or an Update otherwise. Edits to any other
                // field are ignored, and a submit with no flag change only returns the locked-day
                // warning.
                if (workResume.Closed || (workResume.ClosedToEmployees && workResume.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees))
                {
                    if (changed)
                    {
                        if (workResume.IsNew)
                        {
                            TimeTrackLogic.Logic.CrudService.Add(workResume);
                        }
                        else
                        {
                            TimeTrackLogic.Logic.CrudService.Update(workResume);
                        }
                        RefreshData(false);
                    }
                    else
                    {
                        gridExceptionList.JSProperties["cpAlertIcon"] = "w";
                        gridExceptionList.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    }
                }
                else
                {
                    Boolean recalcData = false;
                    // Null new values become "" so they compare equal to Convert.ToString of a
                    // null old value, which is also ""; this way clearing an empty cell is not
                    // seen as a change.
                    String movEntry1 = e.NewValues["MovEntry1"] == null ? "" : e.NewValues["MovEntry1"].ToString();
                    String movExit1 = e.NewValues["MovExit1"] == null ? "" : e.NewValues["MovExit1"].ToString();
                    String movEntry2 = e.NewValues["MovEntry2"] == null ? "" : e.NewValues["MovEntry2"].ToString();
                    String movExit2 = e.NewValues["MovExit2"] == null ? "" : e.NewValues["MovExit2"].ToString();
                    String movEntry3 = e.NewValues["MovEntry3"] == null ? "" : e.NewValues["MovEntry3"].ToString();
                    String movExit3 = e.NewValues["MovExit3"] == null ? "" : e.NewValues["MovExit3"].ToString();
                    String movEntry4 = e.NewValues["MovEntry4"] == null ? "" : e.NewValues["MovEntry4"].ToString();
                    String movExit4 = e.NewValues["MovExit4"] == null ? "" : e.NewValues["MovExit4"].ToString();
                    String movEntry5 = e.NewValues["MovEntry5"] == null ? "" : e.NewValues["MovEntry5"].ToString();
                    String movExit5 = e.NewValues["MovExit5"] == null ? "" : e.NewValues["MovExit5"].ToString();

                    // The ten time columns map in order to the stored movement times: MovEntry1 to
                    // M1, MovExit1 to M2, up to MovExit5 to M10. Each changed column retires the
                    // movement at its old time and adds one at the new time, and marks the day for
                    // saving and recalculation.
                    if (Convert.ToString(e.OldValues["MovEntry1"]) != movEntry1)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movEntry1, Convert.ToString(e.OldValues["MovEntry1"]), workResume.M1);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovExit1"]) != movExit1)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movExit1, Convert.ToString(e.OldValues["MovExit1"]), workResume.M2);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovEntry2"]) != movEntry2)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movEntry2, Convert.ToString(e.OldValues["MovEntry2"]), workResume.M3);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovExit2"]) != movExit2)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movExit2, Convert.ToString(e.OldValues["MovExit2"]), workResume.M4);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovEntry3"]) != movEntry3)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movEntry3, Convert.ToString(e.OldValues["MovEntry3"]), workResume.M5);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovExit3"]) != movExit3)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movExit3, Convert.ToString(e.OldValues["MovExit3"]), workResume.M6);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovEntry4"]) != movEntry4)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movEntry4, Convert.ToString(e.OldValues["MovEntry4"]), workResume.M7);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovExit4"]) != movExit4)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movExit4, Convert.ToString(e.OldValues["MovExit4"]), workResume.M8);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovEntry5"]) != movEntry5)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movEntry5, Convert.ToString(e.OldValues["MovEntry5"]), workResume.M9);
                        changed = true;
                        recalcData = true;
                    }
                    if (Convert.ToString(e.OldValues["MovExit5"]) != movExit5)
                    {
                        ProcessMovements(workResume, startOfDay, endOfDay, movExit5, Convert.ToString(e.OldValues["MovExit5"]), workResume.M10);
                        changed = true;
                        recalcData = true;
                    }
                    // Manual extra hours are stored as a DateTime offset from
                    // AppConstants.GetMinimunDate. For example, "02:15" sets ExtraHoursManual and
                    // stores the minimum date plus 2 h 15 min, while "" or "00:00" clears the flag
                    // and stores the bare minimum date.
                    if (e.OldValues["ExtraHoursManualValue"].ToString() != e.NewValues["ExtraHoursManualValue"].ToString())
                    {
                        if (e.NewValues["ExtraHoursManualValue"].ToString() == "" || e.NewValues["ExtraHoursManualValue"].ToString() == "00:00")
                        {
                            workResume.ExtraHoursManual = false;
                            workResume.ExtraHoursManualValue = AppConstants.GetMinimunDate();
                        }
                        else
                        {
                            workResume.ExtraHoursManual = true;
                            TimeSpan hours = Conversions.GetTimeSpanFromString(e.NewValues["ExtraHoursManualValue"].ToString());
                            workResume.ExtraHoursManualValue = AppConstants.GetMinimunDate().Add(hours);
                        }
                        changed = true;
                        recalcData = true;
                    }
                    // The manual package balance is only handled when both the old and the new
                    // value are present and differ. When the day has no hour package yet, a new
                    // one is built from the employee's parameter settings; if the employee is not
                    // in AuxiliarTables, nothing is saved for the package.
                    if (e.OldValues["PackageHoursBalanceDayManual"] != null && e.NewValues["PackageHoursBalanceDayManual"] != null && e.OldValues["PackageHoursBalanceDayManual"].ToString() != e.NewValues["PackageHoursBalanceDayManual"].ToString())
                    {
                        if (hourPackageResume == null)
                        {
                            EmployeeDto employee = this.AuxiliarTables?.Employees?.FirstOrDefault(x => x.IdEmployees == workResume.IdEmployee);
                            if (employee != null)
                            {
                                EmployeeParameterSettings employeeParameterSettings = Core.GetEmployeeParametersDto(employee);
                                hourPackageResume = new HourPackageResumeDto
                                {
                                    IdEmployee = workResume.IdEmployee,
                                    Date = workResume.Date,
                                    Day = workResume.Date.Day,
                                    Month = workResume.Date.Month,
                                    Year = workResume.Date.Year,
                                    Approved = employeeParameterSettings.HoursPackageAutomaticallyApproved,
                                    IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                    JustificationByEmployee = !employeeParameterSettings.HourPackageNeedEmployeeJustification,
                                    IsNew = true
                                };
                            }
                        }

                        if (hourPackageResume != null)
                        {
                            String packageHoursManual = e.NewValues["PackageHoursBalanceDayManual"].ToString();

                            // Empty, "00:00" and "-00:00" all mean no manual balance, so the
                            // package goes back to automatic with TotalManual 0 and is unlocked.
                            if (packageHoursManual == "" || packageHoursManual == "00:00" || packageHoursManual == "-00:00")
                            {
                                hourPackageResume.Manual = false;
                                hourPackageResume.TotalManual = 0;
                                hourPackageResume.Locked = false;
                            }
                            else
                            {
                                // Extrair hh e mm do valor original da string
                                string[] split = packageHoursManual.Split(':');
                                // The value is turned into signed minutes. For example, "-01:30"
                                // splits into "-01" and "30", gives 1 × 60 + 30 = 90, and the
                                // minus sign makes it -90; "-00:30" gives -30, because the sign is
                                // taken from the whole string and not from the hours part.
                                int result = (Convert.ToInt32(split[0].Replace("-", "")) * 60) + Convert.ToInt32(split[1].Replace("-", ""));
                                if (packageHoursManual.Contains("-"))
                                    result = result * -1;
                                hourPackageResume.Manual = true;
                                hourPackageResume.TotalManual = result;
                                hourPackageResume.Locked = true;
                            }
                            // The package is saved here on its own and not through the changed
                            // flag, which only controls saving the work record; it still marks the
                            // day for recalculation.
                            if (hourPackageResume.IsNew)
                            {
                                TimeTrackLogic.Logic.CrudService.Add(hourPackageResume);
                            }
                            else
                            {
                                TimeTrackLogic.Logic.CrudService.Update(hourPackageResume);
                            }
                            recalcData = true;
                        }
                    }
                    // Disapproving the extra-hour details is deferred until after the work record
                    // is saved below, so an unsaved record is added before its details are
                    // disapproved by IdWorkResume.
                    Boolean disapproveAll = false;
                    if (e.OldValues["ExtraHoursAproved"].ToString() != e.NewValues["ExtraHoursAproved"].ToString())
                    {
                        // When the new value cannot be read as a bool, the fallback passed to
                        // Conversions.GetBool is approved exactly when the
                        // ApprovalExtraHoursRequired parameter is off.
                        workResume.ExtraHoursAproved = Conversions.GetBool(e.NewValues["ExtraHoursAproved"], !ParametersDto.ApprovalExtraHoursRequired);
                        changed = true;
                        if (!workResume.ExtraHoursAproved)
                        {
                            disapproveAll = true;
                        }
                    }
                    // The package approval, justification and eliminated edits apply only when the
                    // day has an hour package, and each one saves the package at once. Approving
                    // the package also disapproves the extra hours for that employee and date.
                    if (e.OldValues["HourPackageApproved"].ToString() != e.NewValues["HourPackageApproved"].ToString() && hourPackageResume != null)
                    {
                        hourPackageResume.Approved = Conversions.GetBool(e.NewValues["HourPackageApproved"], ParametersDto.HoursPackageAutomaticallyApproved);
                        TimeTrackLogic.Logic.CrudService.Update(hourPackageResume);
                        if (hourPackageResume.Approved)
                        {
                            TimeTrackLogic.Logic.Core.DisapproveExtraHoursForEmployeeDate(workResume.IdEmployee, workResume.Date);
                        }
                    }
                    if (e.OldValues["JustificationByEmployee"].ToString() != e.NewValues["JustificationByEmployee"].ToString() && hourPackageResume != null)
                    {
                        hourPackageResume.JustificationByEmployee = Conversions.GetBool(e.NewValues["JustificationByEmployee"], true);
                        TimeTrackLogic.Logic.CrudService.Update(hourPackageResume);
                    }
                    if (e.OldValues["HoursPackageEliminated"].ToString() != e.NewValues["HoursPackageEliminated"].ToString() && hourPackageResume != null)
                    {
                        Boolean eliminated = Conversions.GetBool(e.NewValues["HoursPackageEliminated"], false);
                        // Eliminating a package sets its real type to the ignore type;
                        // un-eliminating sets it back to the package-hours type.
                        hourPackageResume.IdTypeHourPackageReal = eliminated ? AppIdentifiers.idTypeHoursPackageRealIgnore : AppIdentifiers.idTypeHoursPackageRealPackageHours;
                        TimeTrackLogic.Logic.CrudService.Update(hourPackageResume);
                    }
                    // Changes to the effective-hours manual flag and value only mark the record
                    // for saving and do not trigger recalculation. The value is stored as minimum
                    // date plus the parsed time, like the extra hours.
                    if (e.OldValues["EfectiveWorkHoursManual"].ToString() != e.NewValues["EfectiveWorkHoursManual"].ToString())
                    {
                        workResume.EfectiveWorkHoursManual = Conversions.GetBool(e.NewValues["EfectiveWorkHoursManual"], true);
                        changed = true;
                    }
                    if (e.OldValues["EfectiveWorkHoursManualValue"].ToString() != e.NewValues["EfectiveWorkHoursManualValue"].ToString())
                    {
                        TimeSpan hours = Conversions.GetTimeSpanFromString(e.NewValues["EfectiveWorkHoursManualValue"].ToString());
                        workResume.EfectiveWorkHoursManualValue = AppConstants.GetMinimunDate().Add(hours);
                        changed = true;
                    }
                    // Null observations on either side count as "", so a null becoming an empty
                    // string is not a change.
                    String originalObs = e.OldValues["Observations"] == null ? "" : e.OldValues["Observations"].ToString();
                    String obsChange = e.NewValues["Observations"] == null ? "" : e.NewValues["Observations"].ToString();
                    if (originalObs != obsChange)
                    {
                        workResume.Observations = obsChange;
                        changed = true;
                    }
                    // The work record is written once, after all field changes are applied: an Add
                    // for a record that only existed for calculation, or an Update for a saved
                    // one.
                    if (changed)
                    {
                        if (workResume.IsNew)
                        {
                            TimeTrackLogic.Logic.CrudService.Add(workResume);
                        }
                        else
                        {
                            TimeTrackLogic.Logic.CrudService.Update(workResume);
                        }
                    }
                    if (disapproveAll)
                    {
                        TimeTrackLogic.Logic.WorkResumeRepository.DisapproveAllExtraHourDetailsForWorkResume(workResume.IdWorkResume);
                    }
                    // Recalculation covers only this employee and this one day, and runs only when
                    // an edit that affects totals happened and the AutomaticRecalcData parameter
                    // is on.
                    if (recalcData && TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        TimeTrackLogic.Logic.Core.RecalcData(new List<Guid> { workResume.IdEmployee }, workResume.Date, AppConstants.GetEndDay(workResume.Date), true);
                    }
                    // The whole list is reloaded for the current filters and selection, so the
                    // grid shows the saved and recalculated values. If the tree selection is now
                    // empty, the warning appears and the old list stays.
                    RefreshData(false);
                }
            }
        }
        catch (Exception exception)
        {
            AppLog.Log.Error(new StackTrace(exception, true).GetFrame(0).GetFileLineNumber() + " gridExceptionList_RowUpdating: " + exception.Message, exception);
        }
    }

    /// <summary>
    /// Replaces one clock movement. When oldValue is non-empty, the movement found for the employee
    /// at oldDate is marked Ignored. When newTimeValue is non-empty, a manual movement at that time
    /// on the work date is added. An empty new value only removes, and a value TimeSpan cannot
    /// parse leaves everything unchanged.
    /// </summary>
    private void ProcessMovements(WorkResumeDto workResume, DateTime startOfDay, DateTime endOfDay, String newTimeValue, String oldValue, DateTime oldDate)
    {
        try
        {
            TimeSpan time = TimeSpan.Zero;
            if (newTimeValue == "" || TimeSpan.TryParse(newTimeValue, out time))
            {
                if (oldValue != "")
                {
                    // oldDate is the stored movement time from M1 to M10 that matches the edited
                    // column, and it is used as the lookup key for the movement to retire.
                    MovementDto movOld = TimeTrackLogic.Logic.MovementRepository.GetByEmployeeAndDate(workResume.IdEmployee, oldDate);
                    if (movOld != null)
                    {
                        movOld.Ignored = true;
                        TimeTrackLogic.Logic.CrudService.Update(movOld);
                    }
                }
                if (newTimeValue != "")
                {
                    // The typed time of day is added to midnight of the work date, for example
                    // "08:30" gives that date at 08:30, and the result goes to
                    // DomainLogicHelper.CorrectDate together with the day bounds chosen in
                    // RowUpdating.
                    DateTime date = DomainLogicHelper.CorrectDate(workResume.Date.Date.Add(time), startOfDay, endOfDay);
                    Boolean approved = true;
                    // Users with admin approval always create approved movements; for others,
                    // CheckApprovedOrNot decides from the acting employee, the target employee and
                    // the user's AutomaticApproval setting.
                    if (!TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                    {
                        approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("moviments", Guid.Empty, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, workResume.IdEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, true, true);
                    }
                    var result = Core.AddMovementDto(date, workResume.IdEmployee, MovementSource.Manual, AppIdentifiers.idMovimentsTypeEntryWork, null, "", false, false, "", EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, approved);
                    if (result.Success)
                    {
                        // A movement that is not approved gets an approval entry. Tracking
                        // requests are checked for every movement added, whether approved or not.
                        if (!approved)
                        {
                            TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("moviments", result.Data.IdMoviments, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, workResume.IdEmployee, approved, true);
                        }
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(result.Data.IdMoviments, "moviments", workResume.IdEmployee, approved, false, EmployeeDetails.Employee.IdEmployees);
                    }
                    else
                    {
                        // A failed add reports its error message to the client as an error alert;
                        // the old movement is still marked Ignored by then.
                        gridExceptionList.JSProperties["cpAlertIcon"] = "e";
                        gridExceptionList.JSProperties["cpAlertMessage"] = result.ErrorMessage;
                    }
                }
            }
        }
        catch (Exception exception)
        {
            AppLog.Log.Error(new StackTrace(exception, true).GetFrame(0).GetFileLineNumber() + " ProcessMovements: ", exception);
        }
    }
}
