/*
 * Lists work-resume days for the selected employees within a date range and lets an approver set
 * or clear each day's drive-hour flag. Page_Load checks access and localizes labels, then either
 * seeds defaults on the first request or rebinds the grid from the session-held list on postbacks
 * and callbacks. Consult validates the dates and calls LoadGrid, which queries aggregates,
 * optionally narrows them to days with movements, merges employee display info and stores the rows
 * in session. Row preparation shows only the button that flips the current flag, and both command
 * handlers go through ChangeDriveHour, which saves the change and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ViewModels;
using track.domain;
using track.infrastructure.logging;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.domain.Constants;
using track.domain.Helpers;
using track.domain.Entities;
using _loc = track.resources.Resources.Localization.Resx;

public partial class ApproveDriveHour : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonListFilter;
    protected ASPxGridView ASPxGridViewDriveHour;
    protected GenericExport btnExport;

    /// <summary>
    /// Kept in session so the grid can be rebound on each postback or callback without requerying;
    /// LoadGrid replaces it, and ChangeDriveHour uses it to confirm that a clicked id was actually
    /// listed.
    /// </summary>
    public List<ApproveDriveHourViewModel> ApproveDriveHourList
    {
        get { return GetSessionValue<List<ApproveDriveHourViewModel>>("ApproveDriveHourList"); }
        set { SetSessionValue("ApproveDriveHourList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Without the drive-hour approval function the rest of the load is skipped, so labels and
        // data stay unset.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalApproveDriveHour)) return;
        LoadLanguageResources();

        // On later requests the grid gets its rows from the session list, so it is rebound before
        // row events and commands run against it.
        if (!IsCallback && !IsPostBack)
        {
            LoadInitialData();
        }
        else
        {
            BindGridView();
        }

    }

    private void LoadInitialData()
    {
        this.AddViewPageAudit("ApproveDrivingTime", "");
        // Clears any list left in session by an earlier visit, so the first render shows an empty
        // grid until Consult is pressed.
        ApproveDriveHourList = new List<ApproveDriveHourViewModel>();
        this.ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        this.ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // Users limited to their own data get no department tree or employee picker.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.ASPxLabelEmployees.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(_loc.Time, _loc.ApproveDrivingTime);
        SetActiveMenuItems("ParentTime", "ApproveDrivingTime");

        ConfigureGridResources(ASPxGridViewDriveHour);

        PageHeaderLabel.Text = _loc.ApproveDrivingTime;
        ASPxLabelEmployees.Text = _loc.Employees + ":";
        ASPxLabelStartDate.Text = _loc.StartDate + ":";
        ASPxLabelEndDate.Text = _loc.EndDate + ":";
        ASPxButtonConsult.Text = _loc.Consult;
    }

    private void LoadGrid()
    {
        // Saves the chosen range as the employee filter settings; the end date passes through
        // GetEndDay, and the same adjusted bounds feed both queries below.
        EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date.Date;
        EmployeeDetails.EndDateFilters = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

        var selectedEmployeesList = this.SelectionTree.GetSelectedEmployeesByRole();
        // With no employees selected the query is skipped, and the previous session list and grid
        // stay as they were.
        if (selectedEmployeesList == null || selectedEmployeesList.Count == 0)
        {
            ShowAlertBox(_loc.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        var rel = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(selectedEmployeesList, ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date));

        var list = new List<ApproveDriveHourViewModel>();

        // Filter value 0 keeps every work resume in range; any other value keeps only the days
        // matched by a movement returned by MovementRepository.GetList.
        if (Convert.ToInt32(ASPxRadioButtonListFilter.Value) == 0)
        {
            // All
            foreach (var gwr in rel)
            {
                list.Add(MapToViewModel(gwr));
            }
        }
        else
        {
            // Portal
            var movementList = TimeTrackLogic.Logic.MovementRepository.GetList(selectedEmployeesList, EmployeeDetails.StartDateFilters, EmployeeDetails.EndDateFilters, true);
            foreach (var movement in movementList)
            {
                // A movement belongs to a work resume when it is for the same employee and its
                // date falls between StartOfDay and EndOfDay inclusive; the first matching
                // aggregate is taken.
                var wrDto = rel.FirstOrDefault(wr => wr.Employee.IdEmployees == movement.IdEmployee && wr.WorkResume.StartOfDay <= movement.Date && wr.WorkResume.EndOfDay >= movement.Date);
                // Several movements on one day map to the same work resume, so the IdWorkResume
                // check keeps one row per day; for example, three punches on one day yield a
                // single row.
                if (wrDto != null && !list.Any(x => x.IdWorkResume == wrDto.WorkResume.IdWorkResume.ToString()))
                {
                    list.Add(MapToViewModel(wrDto));
                }
            }
        }

        ApproveDriveHourList = list;
        // Fills the employee display fields on the listed rows from the cached employee list
        // before the grid is bound.
        track.application.ViewModels.EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveDriveHourList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
        BindGridView();

        // An empty result is still bound, which clears earlier rows, before the info message is
        // shown.
        if (ApproveDriveHourList.Count == 0)
        {
            ShowAlertBox(_loc.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }
    }

    /// <summary>
    /// Flattens one aggregate into a grid row; the id becomes a string so it can travel as a button
    /// command argument and be parsed back in ChangeDriveHour, and a missing department becomes an
    /// empty name.
    /// </summary>
    private static ApproveDriveHourViewModel MapToViewModel(WorkResumeAggregateDto workResume)
    {
        return new ApproveDriveHourViewModel
        {
            IdWorkResume = workResume.WorkResume.IdWorkResume.ToString(),
            IdEmployee = workResume.Employee.IdEmployees,
            Number = workResume.Employee.Number,
            Name = workResume.Employee.Name,
            DepartmentName = workResume.Department?.Name ?? string.Empty,
            Date = workResume.WorkResume.Date,
            DriveHour = workResume.WorkResume.DriveHour
        };
    }

    private void BindGridView()
    {
        ASPxGridViewDriveHour.DataSource = ApproveDriveHourList;
        ASPxGridViewDriveHour.DataBind();
    }

    protected void ASPxGridViewDriveHour_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows get buttons; the null checks skip the row when the logic context is
            // unavailable.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null) return;

            ASPxButton buttonAprovar = (ASPxButton)ASPxGridViewDriveHour.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridViewDriveHour.Columns["alterarEstado"], "ASPxButtonAprovar");
            ASPxButton buttonRecusar = (ASPxButton)ASPxGridViewDriveHour.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridViewDriveHour.Columns["alterarEstado"], "ASPxButtonRecusar");

            // Rows whose template lacks either button are left untouched.
            if (buttonAprovar == null || buttonRecusar == null) return;

            buttonAprovar.Visible = false;
            buttonRecusar.Visible = false;

            // A missing or unconvertible DriveHour counts as false, so such rows offer Approve.
            var driveHour = Conversions.GetBool(e.GetValue("DriveHour"), false);

            // Exactly one button shows: an approved day offers Refuse, and an unapproved day
            // offers Approve.
            if (driveHour)
            {
                buttonRecusar.Visible = true;
            }
            else
            {
                buttonAprovar.Visible = true;
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so one bad row does not stop the grid from
            // rendering.
            AppLog.Log.Error("error in ASPxGridViewDriveHour_HtmlRowPrepared:  " + ex.Message, ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Equal dates pass; only a start date after the end date is rejected.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(_loc.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        LoadGrid();
    }

    private void ChangeDriveHour(string idWorkResume, bool driveHour)
    {
        // An unparseable argument is ignored without any message.
        if (!Guid.TryParse(idWorkResume, out Guid workResumeId)) return;

        // Before anything is written, the work resume must be one listed in this session, and the
        // stored record's employee must match the listed row.
        var listedItem = ApproveDriveHourList?.FirstOrDefault(x => Guid.TryParse(x.IdWorkResume, out Guid listedId) && listedId == workResumeId);
        if (listedItem == null) return;

        var workResumeDto = TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(workResumeId);
        if (workResumeDto == null || workResumeDto.IdEmployee != listedItem.IdEmployee) return;

        workResumeDto.DriveHour = driveHour;
        CrudService.Update(workResumeDto);

        // The employee's data for that day is recalculated only when the automatic recalculation
        // parameter is on.
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
        {
            Core.RecalcData(workResumeDto.IdEmployee, workResumeDto.Date);
        }

        // Reloads from the current filter controls, so the row shows the saved flag and its button
        // flips.
        LoadGrid();
    }

    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        // A null or empty argument does nothing; Approve sets the flag to true.
        var commandArg = e.CommandArgument?.ToString() ?? string.Empty;
        if (string.IsNullOrEmpty(commandArg))
            return;

        ChangeDriveHour(commandArg, true);
    }

    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        // Refuse clears the flag through the same path as Approve.
        var commandArg = e.CommandArgument?.ToString() ?? string.Empty;
        if (string.IsNullOrEmpty(commandArg))
            return;

        ChangeDriveHour(commandArg, false);
    }
}
