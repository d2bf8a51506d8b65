/*
 * Shows which daily schedule applies to one employee on one date and records a change from that
 * schedule to another chosen one. Page_Load checks access, sets the label texts, and on the first
 * request fills the new-schedule combo and sets the date to today. The consult button runs
 * LoadSchedulesTime. It resolves the employee, reads the base schedule, lets the newest active
 * ScheduleChangeDto for that day replace it, and shows the result. ButtonChange_Click runs the
 * same lookup again, then writes a four-language audit entry and either updates the found change
 * record or adds a new one. The two flags sessionIdPrimarySchedule and sessionIdSchedulesChange
 * use "0" to mean "none", and together with tbIdOldSchedule they carry the lookup result into the
 * save.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Helpers;

/// <summary>
/// Page where an employee or manager looks up the daily work schedule for one date and records a
/// change to another schedule. The change is stored as a ScheduleChangeDto keyed by employee and
/// day/month/year.
/// </summary>
public class Schedules_ChangeWorkPlane : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelEmployee;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelDate;
    protected ASPxDateEdit ASPxDateEdit1;
    protected Label Label12;
    protected ASPxLabel ASPxLabelOldSchedule;
    protected ASPxTextBox ASPxTextBoxOldSchedule;
    /// <summary>
    /// Holds the id of the schedule shown in ASPxTextBoxOldSchedule as text. ButtonChange_Click
    /// parses it into IdScheduleBefore, and an empty value means the lookup found no schedule.
    /// </summary>
    protected ASPxTextBox tbIdOldSchedule;
    protected ASPxLabel ASPxLabelNewSchedule;
    /// <summary>
    /// Item values are IdSchedules values, and they are compared as strings against
    /// sessionIdPrimarySchedule.
    /// </summary>
    protected ASPxComboBox ASPxComboBoxNewSchedule;

    /// <summary>
    /// If the access check fails, the method returns before any text is set. Label texts are set on
    /// every request, but LoadInitialData runs only on the first request, so a postback does not
    /// reset the chosen date back to DateTime.Now.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalChangeWorkPlan))
            return;
            
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ChangesInTheWorkPlan", "");
            LoadInitialData();
            // The old schedule is display-only, because its value always comes from
            // LoadSchedulesTime.
            ASPxTextBoxOldSchedule.Enabled = false;
        }
    }

    private void loadLanguageResources()
    {
        // The breadcrumb and the header use a fixed literal, while the other labels come from the
        // Resx resources.
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Schedules, "Pedido trocas de horário");
        SetActiveMenuItems("ParentSchedules", "ChangeWorkPlane");

        PageHeaderLabel.Text = "Pedido trocas de horário";
        ASPxLabelEmployee.Text = track.resources.Resources.Localization.Resx.Employee + ":";
        ASPxLabelDate.Text = track.resources.Resources.Localization.Resx.Date + ":";
        Label12.Text = track.resources.Resources.Localization.Resx.Alteration;
        ASPxLabelOldSchedule.Text = track.resources.Resources.Localization.Resx.OldDailyPlan;
        ASPxLabelNewSchedule.Text = track.resources.Resources.Localization.Resx.NewDailyPlan;
        ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        ButtonBack.Text = track.resources.Resources.Localization.Resx.Cancel;
    }

    /// <summary>
    /// Users in the data-only role can act only on themselves, because the id comes from
    /// EmployeeDetails. For them the employee tree and its label are hidden.
    /// </summary>
    private void LoadInitialData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelEmployee.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }


        // "0" marks that there is no active change record and no base schedule yet.
        sessionIdSchedulesChange = "0";
        sessionIdPrimarySchedule = "0";

        //Support New Shifts

        ASPxComboBoxNewSchedule.ValueField = "IdSchedules";
        ASPxComboBoxNewSchedule.TextField = "Name";
        // The combo takes its values from IdSchedules and its text from Name.
        ASPxComboBoxNewSchedule.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScheduleEnabledList;
        ASPxComboBoxNewSchedule.DataBind();

        ASPxDateEdit1.Date = DateTime.Now;

    }

    /// <summary>
    /// If no employee can be resolved, the method returns before the reset below, so the fields
    /// keep the values from the previous lookup.
    /// </summary>
    private void LoadSchedulesTime()
    {
        string idnodo;

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // The id is turned into a string here and parsed back with Guid.Parse below, for both
            // the self path and the tree path.
            idnodo = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
        }
        else
        {
            var selectedNode = SelectionTree.GetFocusedNode();
            if (selectedNode == null)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            // A focused tree node can also be a department. Its id matches a department, so the
            // lookup is refused because it needs an employee id.
            if(TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == selectedNode.Id))
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            // The Guid.Parse calls below throw a FormatException if this text is not a Guid.
            idnodo = selectedNode.Id.ToString();
        }

        var date = ASPxDateEdit1.Date;

        //Schedules
        sessionIdPrimarySchedule = "0";
        // Clearing the fields before the lookup stops values from an earlier employee or date from
        // surviving when nothing is found. An empty tbIdOldSchedule then stops the save.
        ASPxTextBoxOldSchedule.Text = string.Empty;
        tbIdOldSchedule.Text = string.Empty;
        sessionIdSchedulesChange = "0";
        
        // The base schedule for the date. It is kept in sessionIdPrimarySchedule so a later save
        // can tell whether the chosen schedule equals the original one.
        var schedule = TimeTrackLogic.Logic.Core.GetScheduleFromDate(Guid.Parse(idnodo), date);
        if (schedule != null && schedule.IdSchedules != Guid.Empty)
        {
            sessionIdPrimarySchedule = schedule.IdSchedules.ToString();
        }

        //Verify if there are Schedule change
        var records = TimeTrackLogic.Logic.CrudService
            .GetByFilters<ScheduleChangeDto>(new[]
            {
                CrudFilter.Equal("IdEmployee", Guid.Parse(idnodo)),
                CrudFilter.Equal("Day", date.Day),
                CrudFilter.Equal("Month", date.Month),
                CrudFilter.Equal("Year", date.Year),
                CrudFilter.Equal("Status", 1)
            })
            .OrderByDescending(x => x.IdSchedulesChange)
            .ToList();

        if (records != null && records.Count > 0)
        {
            // The change id is kept even if the after-schedule cannot be loaded, and in that case
            // the base schedule stays on display.
            sessionIdSchedulesChange = records[0].IdSchedulesChange.ToString();
            var scheduleNew = TimeTrackLogic.Logic.CrudService.Get<ScheduleDto>(records[0].IdScheduleAfter);
            if (scheduleNew != null)
            {
                // The shown schedule becomes the effective one. For example, if the base is A and
                // an active change goes to B, B is shown, and saving C stores Before = B.
                schedule = scheduleNew;
            }
        }

        //Display the data        
        if (schedule != null && schedule.IdSchedules != Guid.Empty)
        {
            var idSchedule = schedule.IdSchedules.ToString();

            // The name from the AuxiliarTables schedule list is used first, with the name on the
            // loaded schedule as a fallback.
            var scheduleDetailsName = TimeTrackLogic.Logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == schedule.IdSchedules);
            ASPxTextBoxOldSchedule.Text = scheduleDetailsName != null ? scheduleDetailsName.Name : schedule.Name;

            tbIdOldSchedule.Text = idSchedule;

            // Reaching AppIdentifiers.idSchedules means the employee has no schedule planned for
            // that day, so a warning is shown while the fields stay filled.
            if (idSchedule == AppIdentifiers.idSchedules.ToString())
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.TheEmployeeHasNoScheduledForTheSelectedDay, "Warning");
            }
        }
    }

    /// <summary>
    /// Only navigates to the schedule details page and saves nothing.
    /// </summary>
    protected void ButtonAddSchedule_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("../Schedules/ScheduleDetails.aspx");
    }

    /// <summary>
    /// Saves or updates the schedule change for the selected employee and date, using the state
    /// that the lookup call below refreshes.
    /// </summary>
    protected void ButtonChange_Click(object sender, EventArgs e)
    {
        // Reload the schedule state first, so sessionIdPrimarySchedule, sessionIdSchedulesChange
        // and tbIdOldSchedule match the current employee and date before saving.
        LoadSchedulesTime();

        string nameEmployee;
        string idEmployee;

        // The employee is resolved the same way as in LoadSchedulesTime, and the name is used only
        // in the audit text.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            idEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
            nameEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.Name;
        }
        else
        {
            TreeDto focusedNode = SelectionTree.GetFocusedNode();
            if (focusedNode == null)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == focusedNode.Id))
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            idEmployee = focusedNode.Id.ToString();
            nameEmployee = focusedNode.Name;
        }

        var date = ASPxDateEdit1.Date;

        string idOldSchedule;
        try
        {
            idOldSchedule = tbIdOldSchedule.Text.ToString();
        }
        catch (Exception)
        {
            return;
        }

        // The same selection checks ran just above, so an empty value here means that no schedule
        // was found for the date.
        if (string.IsNullOrEmpty(idOldSchedule))
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheEmployeeHasNoScheduledForTheSelectedDay, "Error");
            return;
        }

        if (ASPxComboBoxNewSchedule.SelectedItem == null)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorMakeTheChange, "Error");
            return;
        }

        //Special scenario
        if (ASPxComboBoxNewSchedule.SelectedItem.Value.ToString() == sessionIdPrimarySchedule && sessionIdSchedulesChange != "0")
        {
            //Existing item of change, which I want now to delete 
            TimeTrackLogic.Logic.CrudService.Delete<ScheduleChangeDto>(Guid.Parse(sessionIdSchedulesChange));
        }

        // Users who are not in the data-only role save changes with Status 1, which is the active
        // status the lookup filters on. Data-only users save with Status 0, so their requests do
        // not show up as active changes.
        int validationResult = !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? 1 : 0;

        // This branch runs when the lookup found an active change record for this employee and
        // day.
        if (sessionIdSchedulesChange != "0")
        {
            //UPDATE EXISTING CHANGE SHIFT    
    
            var ptAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "PT"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var enAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "EN"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var frAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "FR"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var esAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "ES"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            // The audit entry is written before the record is read, so it is recorded whether or
            // not the update happens.
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate,ptAudit, enAudit, frAudit, esAudit, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            var scheduleChange = TimeTrackLogic.Logic.CrudService.Get<ScheduleChangeDto>(Guid.Parse(sessionIdSchedulesChange));
            // If the record is missing, nothing is updated, yet the success message is still
            // shown.
            if (scheduleChange != null)
            {
                // Date and the split Day, Month and Year fields are all set from the same date,
                // and the lookup matches on the split fields.
                scheduleChange.Date = date;
                scheduleChange.Day = date.Day;
                scheduleChange.Month = date.Month;
                scheduleChange.Year = date.Year;
                scheduleChange.IdEmployee = Guid.Parse(idEmployee);
                scheduleChange.IdScheduleAfter = Guid.Parse(ASPxComboBoxNewSchedule.SelectedItem.Value.ToString());
                // tbIdOldSchedule was checked above, so it holds the schedule found for the
                // date.
                scheduleChange.IdScheduleBefore = Guid.Parse(idOldSchedule);
                scheduleChange.Comments = string.Empty;
                scheduleChange.Status = validationResult;
                // UpdatedAt is set only on this update path. The create path below does not set
                // it.
                scheduleChange.UpdatedAt = DateTime.Now;
                TimeTrackLogic.Logic.CrudService.Update<ScheduleChangeDto>(scheduleChange);
            }
            ShowAlertBox(track.resources.Resources.Localization.Resx.ChangeWasSuccessful, "Success");
        }
        else
        {
            //CREATE NEW CHANGE SHIFT
            var ptAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "PT"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var enAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "EN"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var frAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "FR"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var esAudit = string.Format(track.application.Logic.Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "ES"), nameEmployee, date.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            // The create path logs with the create audit type and the same four texts as the
            // update path.
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeCreate, ptAudit, enAudit, frAudit, esAudit, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // IdSchedulesChange is not set here. The check below reads it from this same object
            // after Add.
            var scheduleChange = new ScheduleChangeDto
            {
                Date = date,
                Day = date.Day,
                Month = date.Month,
                Year = date.Year,
                IdEmployee = Guid.Parse(idEmployee),
                IdScheduleAfter = Guid.Parse(ASPxComboBoxNewSchedule.SelectedItem.Value.ToString()),
                IdScheduleBefore = Guid.Parse(idOldSchedule),
                Comments = string.Empty,
                Status= validationResult
            };

            TimeTrackLogic.Logic.CrudService.Add<ScheduleChangeDto>(scheduleChange);

            // A result of "-1" means the add failed. A Guid id never formats as "-1", so this
            // check depends on how the id type formats its value.
            if (scheduleChange.IdSchedulesChange.ToString() != "-1")
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.ChangeWasSuccessful, "Success");
            }
            else
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorMakeTheChange, "Error");
            }
        }

    }

    /// <summary>
    /// Leaves the page for the dashboard without saving.
    /// </summary>
    protected void ButtonCancelar_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Common/DashboardStack.aspx");
    }

    /// <summary>
    /// Only refreshes the displayed schedule and the two flags, and never writes a record.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadSchedulesTime();
    }




}
