/*
 * Backs a page that creates or edits a daily plan (a schedule) together with its breaks and
 * department links. On first load it checks the create or update permission, fills the color lists
 * and, in edit mode, copies the schedule found in the cached ScheduleList into the editors, then
 * sets which editors are enabled through the Check…State methods. Breaks and department links are
 * kept in session lists between requests. The grid events and the delete button only change the
 * break list, flagging rows IsNew or IsDeleted, and nothing reaches the CRUD service until Save.
 * Save writes the schedule first and, only when that succeeds, writes breaks and department links
 * and reloads the cached schedule and break tables.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.application;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using System.Security;
using track.application.Dtos.Helpers;
using DevExpress.Web.ASPxTreeList;
using track.application.Dtos;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

public partial class Schedules_ScheduleDetails : BasePageExtended
{
    /// <summary>
    /// Keeps only the time of day and places it on AppConstants.GetMinimunDate(), so every time
    /// editor and stored time shares one base date whatever date the control or DTO carried. For
    /// example, 14:30 on any day becomes the minimum date plus 14:30. Any whole days in the value
    /// are dropped.
    /// </summary>
    private static DateTime ToScheduleSqlSafeTime(DateTime value)
    {
        return AppConstants.GetMinimunDate().Add(value.TimeOfDay);
    }

    /// <summary>
    /// Working copy of the plan's breaks, kept under a fixed session key so grid callbacks and the
    /// final save see the same edited rows. Rows are never removed from it. Deletions only set
    /// IsDeleted, and SaveScheduleBreaks reads the flags.
    /// </summary>
    public List<BreakDto> ScheduleBreaksList
    {
        get
        {
            return GetSessionValue<List<BreakDto>>("ScheduleBreaksList");
        }
        set
        {
            SetSessionValue("ScheduleBreaksList", value);
        }
    }

    /// <summary>
    /// Department links as stored when the page was first loaded. SaveSchedulesDepartments compares
    /// the tree selection against this list to decide which links to add or remove, so it must not
    /// be replaced between load and save.
    /// </summary>
    public List<DepartmentDto> ScheduleDepartmentList
    {
        get
        {
            return GetSessionValue<List<DepartmentDto>>("ScheduleDepartmentList");
        }
        set
        {
            SetSessionValue("ScheduleDepartmentList", value);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, including grid callbacks and postbacks, before anything else on
        // the page.
        if (!ValidateUserAccess()) return;

        // Labels are set on every request, not only the first, so callbacks and postbacks also
        // render localized text.
        loadLanguageResources();


        // The permission check, audit, defaults and data loading happen once per visit. Later
        // postbacks keep the editor values the user typed, and the session lists carry the breaks
        // and departments.
        if (!IsCallback && !IsPostBack)
        {
            // The mode comes from whether the idSchedule query parameter is present, not from
            // whether it is valid. A malformed id is reported below.
            bool isCreate = Request.QueryString["idSchedule"] == null;

            // Creating needs the create function and editing needs the update function. Holding
            // only one of them allows only that mode.
            if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalSchedulesCreate) && isCreate) || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalSchedulesUpdate) && !isCreate))
            {
                ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            AddViewPageAudit("DailyPlan", "");

            LoadAllAuxiliarItems();

            if (!isCreate)
            {
                Guid idSchedule;
                if (Guid.TryParse(Request.QueryString["idSchedule"], out idSchedule))
                {
                    // The schedule is looked up in the cached list on the employee details. If
                    // none matches, the result is null, BindDetails returns at once, and the
                    // editors keep the defaults from LoadAllAuxiliarItems.
                    var schedule = TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.FirstOrDefault(x => x.IdSchedules == idSchedule);
                    BindDetails(schedule);
                }
                else
                {
                    ShowAlertBox(Resources.Localization.Resx.TheIdIsNotValid, "Warning", "ScheduleList.aspx");
                    return;
                }
            }
            else
            {
                ScheduleDepartmentList = new List<DepartmentDto>();
                // A new plan starts with no department links and with the breaks the repository
                // returns for AppIdentifiers.idSchedules as its initial break list.
                ScheduleBreaksList = TimeTrackLogic.Logic.ScheduleRepository.GetBreakListDtoBySchedule(AppIdentifiers.idSchedules);
            }
        }

        // Each color combo's background is set from the selected color's name on every request, so
        // the chosen color stays visible after postbacks.
        if (ASPxComboBoxColor.SelectedItem != null)
        {
            string color = ASPxComboBoxColor.SelectedItem.Text.ToString();
            ASPxComboBoxColor.BackColor = System.Drawing.Color.FromName(color);
        }

        if (ASPxComboBoxTextColor.SelectedItem != null)
        {
            string color = ASPxComboBoxTextColor.SelectedItem.Text.ToString();
            ASPxComboBoxTextColor.BackColor = System.Drawing.Color.FromName(color);
        }

        // The grid is rebound from the session list on every request so that insert, update and
        // delete callbacks work against the current rows.
        BindGridView();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.DailyPlans);

        SetActiveMenuItems("ParentSchedules", "DailyPlans");

        PageHeaderLabel.Text = Resources.Localization.Resx.DailyPlans;

        ASPxLabelName.Text = $"*{Resources.Localization.Resx.Name}:";
        ASPxLabelHourChangeDay.Text = $"{Resources.Localization.Resx.TheDayShiftTime}:";
        ASPxLabelWorkHours.Text = $"{Resources.Localization.Resx.WorkHours}:";
        ASPxLabelWorkWeek.Text = $"{Resources.Localization.Resx.WeeklyWorkingHours}:";
        ASPxLabelDepartamento.Text = $"{Resources.Localization.Resx.Departments}:";
        ASPxLabelToleranceWeekIsento.Text = $"{Resources.Localization.Resx.ToleranceWeekIsento}:";

        ASPxCheckBoxMonthIsento.Text = $"{Resources.Localization.Resx.MonthlyTimeFree}";
        ASPxLabelMinMonthWorkHours.Text = $"{Resources.Localization.Resx.MonthlyWorkingHours}:";
        ASPxLabelToleranceMonthIsento.Text = $"{Resources.Localization.Resx.MonthlyExemptTolerance}:";

        ASPxCheckBoxIsento.Text = Resources.Localization.Resx.ExemptOfSchedule;
        ASPxCheckBoxIsentWeek.Text = Resources.Localization.Resx.ExemptOfWeeklySchedule;
        ASPxLabelPauseTime.Text = $"{Resources.Localization.Resx.PauseIsentTime}:";
        ASPxLabelWorkHours2.Text = $"{Resources.Localization.Resx.TimeColor}:";
        ASPxCheckBoxPreviousDay.Text = Resources.Localization.Resx.Daybefore;

        ASPxCheckBoxRestWeek.Text = Resources.Localization.Resx.WeekRest;

        ASPxCheckBoxRestRequired.Text = Resources.Localization.Resx.WeekRest2;

        ASPxCheckBoxCountAsNightHours.Text = Resources.Localization.Resx.CountAsNightHours;

        Label1.Text = Resources.Localization.Resx.WorkHours;
        ASPxLabelAbrev.Text = $"{Resources.Localization.Resx.AbbreviationOfTheScale}:";
        ASPxTextBoxAbrev.ToolTip = Resources.Localization.Resx.NoteMaxCharsSchedule;
        ASPxLabelEntryHour.Text = $"{Resources.Localization.Resx.EntryHour}:";
        ASPxLabelTolBeforeEntry.Text = $"{Resources.Localization.Resx.ToleranceBeforeIn}:";
        ASPxLabelTolAfterEntry.Text = $"{Resources.Localization.Resx.ToleranceAfterIn}:";
        ASPxLabelOutHour.Text = $"{Resources.Localization.Resx.ExitHour}:";
        ASPxLabelTolBeforeOut.Text = $"{Resources.Localization.Resx.ToleranceBeforeOut}:";
        ASPxLabelAfterOut.Text = $"{Resources.Localization.Resx.ToleranceAfterOut}:";
        ASPxLabelTextColor.Text = $"{Resources.Localization.Resx.TextColor}:";

        ASPxCheckBoxIgnorePause.Text = Resources.Localization.Resx.IgnoreBreakHours;

        ASPxCheckBoxFirstPeriod.Text = Resources.Localization.Resx.FixPeriod;
        ASPxCheckBoxSecondPeriod.Text = Resources.Localization.Resx.FixPeriod2;
        ASPxLabelFirstDateFixed.Text = $"{Resources.Localization.Resx.FixPeriodBegin}:";
        ASPxLabelSecondDateFixed.Text = $"{Resources.Localization.Resx.FixPeriodEnd}:";
        ASPxLabelSecondDateInitFixed.Text = $"{Resources.Localization.Resx.FixPeriod2Begin}:";
        ASPxLabelSecondDateEndFixed.Text = $"{Resources.Localization.Resx.FixPeriod2End}:";

        Label3.Text = Resources.Localization.Resx.Breaks;
        ASPxButtonDeleteBreak.Text = Resources.Localization.Resx.Delete;

        ButtonSave.Text = Resources.Localization.Resx.Save;
        ButtonBack.Text = Resources.Localization.Resx.Back;
        ASPxLabelCode.Text = $"{Resources.Localization.Resx.Code}:";
        ASPxCheckBoxAtive.Text = Resources.Localization.Resx.ActiveM;
        ASPxLabelNotDiscount.Text = $"{Resources.Localization.Resx.NotDiscountPauseTime}:";
        ASPxCheckBoxAvailableToAll.Text = Resources.Localization.Resx.availableToAllDepartments;

        // Applies localized texts to the break grid through the base page helper.
        ConfigureGridResources(this.ASPxGridView1);
    }

    /// <summary>
    /// Copies every schedule field into its editor, then loads the department links and breaks,
    /// applies the enable rules and binds the grid. Time fields go through ToScheduleSqlSafeTime,
    /// so only their time of day is shown.
    /// </summary>
    private void BindDetails(ScheduleDto schedule)
    {
        if (schedule == null) return;

        ASPxTextBoxName.Text = schedule.Name;
        ASPxTimeEditWorkHours.DateTime = ToScheduleSqlSafeTime(schedule.MinWorkHours);
        ASPxTimeEditEntryHour.DateTime = ToScheduleSqlSafeTime(schedule.EntryHour);
        ASPxTimeEditExitHour.DateTime = ToScheduleSqlSafeTime(schedule.ExitHour);
        ASPxTimeEditToleranceBeforeEntry.DateTime = ToScheduleSqlSafeTime(schedule.StartEntryHour);
        ASPxTimeEditToleranceAfterEntry.DateTime = ToScheduleSqlSafeTime(schedule.StopEntryHour);
        ASPxTimeEditToleranceBeforeExit.DateTime = ToScheduleSqlSafeTime(schedule.StartExitHour);
        ASPxTimeEditToleranceAfterExit.DateTime = ToScheduleSqlSafeTime(schedule.StopExitHour);

        ASPxCheckBoxIsento.Checked = schedule.Isento;
        ASPxComboBoxColor.Value = schedule.Color;
        ASPxTextBoxAbrev.Text = schedule.Abbreviation;
        ASPxComboBoxTextColor.Value = schedule.TextColor;
        ASPxCheckBoxIgnorePause.Checked = schedule.IgnoreBreakHours;
        ASPxCheckBoxIsentWeek.Checked = schedule.WeekSchedule;
        DateTime weekWorkHours = schedule.MinWeekWorkHours;
        // Weekly hours are stored as a DateTime past the base date. Only the year is replaced
        // here; month, day and time of day are kept, because the day offset carries whole days of
        // hours.
        if (weekWorkHours.Year != 2000)
        {
            weekWorkHours = new DateTime(2000, weekWorkHours.Month, weekWorkHours.Day, weekWorkHours.Hour, weekWorkHours.Minute, weekWorkHours.Second);
        }
        // The spin editor shows hours measured from GetMinimunDate. A value 1 day and 16 hours
        // after it reads as 40, the inverse of the AddHours used on save.
        ASPxSpinEditWeekWorkHours.Value = (weekWorkHours - AppConstants.GetMinimunDate()).TotalHours;
        ASPxTimeEditHourChangeDay.DateTime = ToScheduleSqlSafeTime(schedule.HourToChangeDay);
        ASPxCheckBoxPreviousDay.Checked = schedule.StartPreviousDay;
        ASPxTextBoxCode.Text = schedule.Code;
        ASPxTimeEditPauseTime.DateTime = ToScheduleSqlSafeTime(schedule.IsentoBreakTime);
        ASPxCheckBoxFirstPeriod.Checked = schedule.Fixed1;
        ASPxTimeEditFirstDateFixed.DateTime = ToScheduleSqlSafeTime(schedule.FixedStart1);
        ASPxTimeEditSecondDateFixed.DateTime = ToScheduleSqlSafeTime(schedule.FixedStop1);
        ASPxCheckBoxSecondPeriod.Checked = schedule.Fixed2;
        ASPxTimeEditSecondDateInitFixed.DateTime = ToScheduleSqlSafeTime(schedule.FixedStart2);
        ASPxTimeEditSecondDateEndFixed.DateTime = ToScheduleSqlSafeTime(schedule.FixedStop2);
        ASPxTimeEditNotDiscountBreakIfWorkLessThan.DateTime = ToScheduleSqlSafeTime(schedule.NotDiscountBreakIfWorkLessThan);
        ASPxCheckBoxAvailableToAll.Checked = schedule.AvailableToAllDepartments;
        ASPxCheckBoxAtive.Checked = schedule.Enabled;
        ASPxCheckBoxRestWeek.Checked = schedule.WeeklyComplementaryBreak;
        ASPxCheckBoxRestRequired.Checked = schedule.WeeklyRequiredBreak;
        ASPxTimeEditToleranceWeekIsento.DateTime = ToScheduleSqlSafeTime(schedule.ToleranceWeekIsento);
        ASPxCheckBoxMonthIsento.Checked = schedule.MonthIsento;
        DateTime monthWorkHours = schedule.MinMonthWorkHours;
        // Same year normalization as for weekly hours, so monthly totals above 24 hours keep their
        // day offset.
        if (monthWorkHours.Year != 2000)
        {
            monthWorkHours = new DateTime(2000, monthWorkHours.Month, monthWorkHours.Day, monthWorkHours.Hour, monthWorkHours.Minute, monthWorkHours.Second);
        }
        // Converts the monthly total back to hours for the spin editor. A value 6 days and 12
        // hours past the base date shows as 156.
        ASPxSpinEditMinMonthWorkHours.Value = (monthWorkHours - AppConstants.GetMinimunDate()).TotalHours;
        ASPxTimeEditToleranceMonthIsento.DateTime = ToScheduleSqlSafeTime(schedule.ToleranceMonthIsento);
        ASPxCheckBoxCountAsNightHours.Checked = schedule.CountAsNightHours;

        // Department links are always loaded from the plan, so a later save compares against
        // them. The tree selection is set only when the plan is limited to certain departments.
        ScheduleDepartmentList = TimeTrackLogic.Logic.ScheduleRepository.GetDepartmentListDtoBySchedule(schedule.IdSchedules);
        if (!ASPxCheckBoxAvailableToAll.Checked)
        {
            List<TreeDto> departments = new List<TreeDto>();
            // Maps each link to a tree node id and name so the tree can mark the stored
            // departments as selected.
            departments = ScheduleDepartmentList.Select(scheduleDepartment => new TreeDto() { Id = scheduleDepartment.IdDepartment, Name = scheduleDepartment.Name }).ToList();
            this.SelectionTree.SetCustomSelection(departments);
        }

        // The order matters because each call overrides enabled states set by the previous ones.
        // CheckWeekState disables the entry and exit editors that CheckIsentoState may have
        // enabled, and CheckMonthState comes last because it forces the weekly and daily exempt
        // boxes on.
        CheckFixedState();
        CheckIsentoState();
        CheckWeekState();
        CheckMonthState();
        // Breaks are loaded after the state checks and replace any list left in the session from
        // an earlier visit.
        ScheduleBreaksList = TimeTrackLogic.Logic.ScheduleRepository.GetBreakListDtoBySchedule(schedule.IdSchedules);

        BindGridView();
    }

    private void BindGridView()
    {
        // The BreakType combo column gets the break type table on every bind so type ids show by
        // name. If no such column exists, the grid is bound without it.
        var typeColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "BreakType");
        if (typeColumn != null)
        {
            typeColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.BreakTypes;
        }

        // Rows flagged IsDeleted are hidden but stay in the session list, so the save can delete
        // them from storage.
        ASPxGridView1.DataSource = ScheduleBreaksList.Where(x => !x.IsDeleted).ToList();
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Defaults for a new plan: white background, black text and zero weekly and monthly hours. In
    /// edit mode BindDetails runs afterwards and overwrites them.
    /// </summary>
    private void LoadAllAuxiliarItems()
    {
        ASPxComboBoxColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxColor.DataBind();
        ASPxComboBoxColor.Value = "White";

        ASPxComboBoxTextColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxTextColor.DataBind();
        ASPxComboBoxTextColor.Value = "Black";

        ASPxSpinEditWeekWorkHours.Value = 0;
        ASPxSpinEditMinMonthWorkHours.Value = 0;
    }

    /// <summary>
    /// A daily exempt plan has no fixed entry and exit. The pause-time editor is enabled and the
    /// entry, exit and tolerance editors, the break grid and the delete button are disabled.
    /// Unchecking reverses all of these.
    /// </summary>
    private void CheckIsentoState()
    {
        bool isIsento = ASPxCheckBoxIsento.Checked;
        ASPxTimeEditPauseTime.Enabled = isIsento;
        ASPxTimeEditEntryHour.Enabled = !isIsento;
        ASPxTimeEditExitHour.Enabled = !isIsento;
        ASPxTimeEditToleranceBeforeEntry.Enabled = !isIsento;
        ASPxTimeEditToleranceBeforeExit.Enabled = !isIsento;
        ASPxTimeEditToleranceAfterEntry.Enabled = !isIsento;
        ASPxTimeEditToleranceAfterExit.Enabled = !isIsento;
        ASPxGridView1.Enabled = !isIsento;
        ASPxButtonDeleteBreak.Enabled = !isIsento;
    }

    /// <summary>
    /// Each pair of fixed-period time editors is enabled only while its own checkbox is checked.
    /// The two periods are independent.
    /// </summary>
    private void CheckFixedState()
    {
        ASPxTimeEditFirstDateFixed.Enabled = ASPxCheckBoxFirstPeriod.Checked;
        ASPxTimeEditSecondDateFixed.Enabled = ASPxCheckBoxFirstPeriod.Checked;
        ASPxTimeEditSecondDateInitFixed.Enabled = ASPxCheckBoxSecondPeriod.Checked;
        ASPxTimeEditSecondDateEndFixed.Enabled = ASPxCheckBoxSecondPeriod.Checked;
    }

    /// <summary>
    /// Weekly exempt implies daily exempt, so the daily box is checked and locked and the
    /// fixed-time editors are disabled. The daily check state is set directly without running
    /// CheckIsentoState, so the break grid's enabled state is left as it was.
    /// </summary>
    private void CheckWeekState()
    {
        if (ASPxCheckBoxIsentWeek.Checked)
        {
            ASPxCheckBoxIsento.Checked = true;
            ASPxSpinEditWeekWorkHours.Enabled = true;
            ASPxTimeEditToleranceWeekIsento.Enabled = true;
            ASPxCheckBoxIsento.Enabled = false;
            ASPxTimeEditPauseTime.Enabled = true;
            ASPxTimeEditEntryHour.Enabled = false;
            ASPxTimeEditExitHour.Enabled = false;
            ASPxTimeEditToleranceBeforeEntry.Enabled = false;
            ASPxTimeEditToleranceBeforeExit.Enabled = false;
            ASPxTimeEditToleranceAfterEntry.Enabled = false;
            ASPxTimeEditToleranceAfterExit.Enabled = false;
            // The minimum-work editor that controls break discounting is disabled only here, not
            // in CheckIsentoState.
            ASPxTimeEditNotDiscountBreakIfWorkLessThan.Enabled = false;

            ASPxButtonDeleteBreak.Enabled = false;
        }
        else
        {
            // Unchecking only turns off the weekly editors and unlocks the daily box. The entry,
            // exit and tolerance editors keep whatever state they had until CheckIsentoState runs
            // again.
            ASPxSpinEditWeekWorkHours.Enabled = false;
            ASPxTimeEditToleranceWeekIsento.Enabled = false;
            ASPxCheckBoxIsento.Enabled = true;
        }
    }

    private void CheckMonthState()
    {
        // Monthly exempt implies weekly and daily exempt. Both boxes are checked and locked, the
        // weekly hour editors are disabled because the monthly editors take their place, and the
        // monthly editors are enabled.
        if (ASPxCheckBoxMonthIsento.Checked)
        {
            ASPxCheckBoxIsento.Checked = true;
            ASPxCheckBoxIsento.Enabled = false;

            ASPxCheckBoxIsentWeek.Checked = true;
            ASPxCheckBoxIsentWeek.Enabled = false;
            ASPxSpinEditWeekWorkHours.Enabled = false;
            ASPxTimeEditToleranceWeekIsento.Enabled = false;

            ASPxSpinEditMinMonthWorkHours.Enabled = true;
            ASPxTimeEditToleranceMonthIsento.Enabled = true;
        }
        else
        {
            // The weekly editors are first enabled, then CheckWeekState applies the weekly box's
            // real state. The net effect is that they follow that box, turning off again when it
            // is unchecked.
            ASPxCheckBoxIsentWeek.Enabled = true;
            ASPxSpinEditWeekWorkHours.Enabled = true;
            ASPxTimeEditToleranceWeekIsento.Enabled = true;

            ASPxSpinEditMinMonthWorkHours.Enabled = false;
            ASPxTimeEditToleranceMonthIsento.Enabled = false;

            CheckWeekState();
        }
    }

    /// <summary>
    /// Validates input, rechecks permission, fills the DTO from the editors and saves it. Breaks
    /// and department links are written only after the schedule save reports success.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // The name is required before any other check. The abbreviation fallback below also relies
        // on it having at least one character.
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resources.Localization.Resx.PleaseEnterTheNameOfThePlanTime, "Error");
            return;
        }

        if (ValidateFields())
        {
            bool isCreate = Request.QueryString["idSchedule"] == null;
            // The permission is checked again because the save postback does not pass through the
            // first-load check in Page_Load.
            if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalSchedulesCreate) && isCreate) || (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalSchedulesUpdate) && !isCreate))
            {
                ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            // In edit mode the cached DTO found by the query id is changed in place and then
            // passed to Update.
            var schedule = isCreate ? new ScheduleDto() : TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.FirstOrDefault(x => x.IdSchedules == Guid.Parse(Request.QueryString["idSchedule"].ToString()));

            schedule.Name = ASPxTextBoxName.Text;
            schedule.MinWorkHours = ToScheduleSqlSafeTime(ASPxTimeEditWorkHours.DateTime);
            schedule.EntryHour = ToScheduleSqlSafeTime(ASPxTimeEditEntryHour.DateTime);
            schedule.ExitHour = ToScheduleSqlSafeTime(ASPxTimeEditExitHour.DateTime);
            schedule.StartEntryHour = ToScheduleSqlSafeTime(ASPxTimeEditToleranceBeforeEntry.DateTime);
            schedule.StopEntryHour = ToScheduleSqlSafeTime(ASPxTimeEditToleranceAfterEntry.DateTime);
            schedule.StartExitHour = ToScheduleSqlSafeTime(ASPxTimeEditToleranceBeforeExit.DateTime);
            schedule.StopExitHour = ToScheduleSqlSafeTime(ASPxTimeEditToleranceAfterExit.DateTime);
            schedule.Isento = ASPxCheckBoxIsento.Checked;
            schedule.Color = ASPxComboBoxColor.SelectedItem == null ? "White" : ASPxComboBoxColor.SelectedItem.Text;
            // An empty abbreviation falls back to the first character of the name. For example,
            // "Morning" gives "M".
            schedule.Abbreviation = string.IsNullOrEmpty(ASPxTextBoxAbrev.Text) ? ASPxTextBoxName.Text[0].ToString() : ASPxTextBoxAbrev.Text;
            schedule.TextColor = ASPxComboBoxTextColor.SelectedItem == null ? "Black" : ASPxComboBoxTextColor.SelectedItem.Text;
            schedule.IgnoreBreakHours = ASPxCheckBoxIgnorePause.Checked;
            schedule.WeekSchedule = ASPxCheckBoxIsentWeek.Checked;
            // Weekly hours are stored as the base date plus that many hours, the inverse of the
            // reading in BindDetails. For example, 40 becomes the base date plus 1 day and 16
            // hours.
            schedule.MinWeekWorkHours = AppConstants.GetMinimunDate().AddHours(Convert.ToDouble(ASPxSpinEditWeekWorkHours.Value));
            schedule.HourToChangeDay = ToScheduleSqlSafeTime(ASPxTimeEditHourChangeDay.DateTime);
            schedule.StartPreviousDay = ASPxCheckBoxPreviousDay.Checked;
            schedule.Code = ASPxTextBoxCode.Text;
            schedule.IsentoBreakTime = ToScheduleSqlSafeTime(ASPxTimeEditPauseTime.DateTime);
            schedule.Fixed1 = ASPxCheckBoxFirstPeriod.Checked;
            schedule.FixedStart1 = ToScheduleSqlSafeTime(ASPxTimeEditFirstDateFixed.DateTime);
            schedule.FixedStop1 = ToScheduleSqlSafeTime(ASPxTimeEditSecondDateFixed.DateTime);
            schedule.Fixed2 = ASPxCheckBoxSecondPeriod.Checked;
            schedule.FixedStart2 = ToScheduleSqlSafeTime(ASPxTimeEditSecondDateInitFixed.DateTime);
            schedule.FixedStop2 = ToScheduleSqlSafeTime(ASPxTimeEditSecondDateEndFixed.DateTime);
            schedule.NotDiscountBreakIfWorkLessThan = ToScheduleSqlSafeTime(ASPxTimeEditNotDiscountBreakIfWorkLessThan.DateTime);
            schedule.AvailableToAllDepartments = ASPxCheckBoxAvailableToAll.Checked;
            schedule.Enabled = ASPxCheckBoxAtive.Checked;
            schedule.WeeklyComplementaryBreak = ASPxCheckBoxRestWeek.Checked;
            schedule.WeeklyRequiredBreak = ASPxCheckBoxRestRequired.Checked;
            schedule.ToleranceWeekIsento = ToScheduleSqlSafeTime(ASPxTimeEditToleranceWeekIsento.DateTime);
            schedule.MonthIsento = ASPxCheckBoxMonthIsento.Checked;
            // Monthly hours use the same base-date-plus-hours encoding as weekly hours.
            schedule.MinMonthWorkHours = AppConstants.GetMinimunDate().AddHours(Convert.ToDouble(ASPxSpinEditMinMonthWorkHours.Value));
            schedule.ToleranceMonthIsento = ToScheduleSqlSafeTime(ASPxTimeEditToleranceMonthIsento.DateTime);
            schedule.CountAsNightHours = ASPxCheckBoxCountAsNightHours.Checked;
            bool result = isCreate ? TimeTrackLogic.Logic.CrudService.Add(schedule) : TimeTrackLogic.Logic.CrudService.Update(schedule);


            if (result)
            {
                // Breaks and department links use schedule.IdSchedules as their link, so they are
                // saved only after the schedule itself.
                SaveScheduleBreaks(schedule);

                // Errors inside this call are logged and swallowed, so the success message below
                // still appears if a department link fails to save.
                SaveSchedulesDepartments(schedule);

                // The cached schedule list is reloaded and sorted by name so other pages see the
                // new or changed plan.
                TimeTrackLogic.Logic.AuxiliarTables.Schedules = TimeTrackLogic.Logic.CrudService.GetAll<ScheduleDto>().OrderBy(x => x.Name).ToList();

                TimeTrackLogic.Logic.RefreshVisibleScheduleAndProfileLists();

                // The cached break table is reloaded after SaveScheduleBreaks has added, updated
                // or deleted rows.
                TimeTrackLogic.Logic.AuxiliarTables.Breaks = TimeTrackLogic.Logic.CrudService.GetAll<BreakDto>().ToList();

                ShowAlertBox(isCreate ? Resources.Localization.Resx.DailyPlanSuccessfullyAdded : Resources.Localization.Resx.DailyPlanChangedSuccessfully, "Success", "ScheduleList.aspx");
            }
            else
            {
                ShowAlertBox(isCreate ? Resources.Localization.Resx.ErrorAddingPlanDiary : Resources.Localization.Resx.ErrorChangingPlanDiary, "Error");
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Leaves without saving. The session lists keep the unsaved edits only until the next
        // first load of this page replaces them.
        Page.Response.Redirect("ScheduleList.aspx");
    }

    protected void ASPxCheckBoxIsento_CheckedChanged(object sender, EventArgs e)
    {
        CheckIsentoState();
    }

    /// <summary>
    /// Exempt plans skip the time checks. Otherwise only equal entry and exit times of day are
    /// rejected. For example, 08:00 to 08:00 fails, while 22:00 to 06:00 passes.
    /// </summary>
    protected bool ValidateFields()
    {
        if (ASPxCheckBoxIsento.Checked)
            return true;

        if (ASPxTimeEditEntryHour.DateTime.TimeOfDay == ASPxTimeEditExitHour.DateTime.TimeOfDay)
        {
            ShowAlertBox(Resources.Localization.Resx.TheRangeStartTimeCanNotBeEqualToTheEndTime, "Warning");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Applies the flags in the session list to storage. An exempt plan has all of its breaks
    /// removed, and a non-exempt plan has each row added, deleted or updated.
    /// </summary>
    protected void SaveScheduleBreaks(ScheduleDto schedule)
    {
        // For an exempt plan, a non-empty list triggers one delete of every break row linked to
        // the schedule id. With an empty list, nothing is called.
        if (schedule.Isento && ScheduleBreaksList.Count > 0)
        {
            TimeTrackLogic.Logic.CrudService.DeleteByColumn<BreakDto>(schedule.IdSchedules, "idSchedules");
        }
        else if (!schedule.Isento)
        {
            foreach (var schedulebreaks in ScheduleBreaksList)
            {
                // A row added and then removed in the same visit was never stored, so it is
                // skipped.
                if (schedulebreaks.IsNew && schedulebreaks.IsDeleted) continue;
                if (schedulebreaks.IsNew)
                {
                    // New rows get the schedule's id here, because their id is not known when they
                    // are added in the grid.
                    schedulebreaks.IdSchedules = schedule.IdSchedules;
                    TimeTrackLogic.Logic.CrudService.Add(schedulebreaks);
                }
                else if (schedulebreaks.IsDeleted)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<BreakDto>(schedulebreaks.IdBreaks);
                }
                else
                {
                    // Every stored row that is not deleted is updated, whether or not it was
                    // edited.
                    TimeTrackLogic.Logic.CrudService.Update(schedulebreaks);
                }
            }
        }
    }

    /// <summary>
    /// Brings the stored department links in line with the form. If the plan is available to all
    /// departments, all links are removed. Otherwise only the differences between the tree
    /// selection and the loaded list are written.
    /// </summary>
    protected void SaveSchedulesDepartments(ScheduleDto schedule)
    {
        try
        {
            if (schedule.AvailableToAllDepartments)
            {
                // The delete is issued only when links were loaded for this plan. A new plan
                // starts with an empty list and issues no call.
                if (ScheduleDepartmentList != null && ScheduleDepartmentList.Count > 0)
                {
                    TimeTrackLogic.Logic.CrudService.DeleteByColumn<ScheduleDepartmentDto>(schedule.IdSchedules, "idSchedules");
                }
                return;
            }

            // Department Shift
            var selectedDepartmentsIds = SelectionTree.TreeDeps.GetSelectedNodes().Select(node =>
            {
                var item = (TreeDto)node.DataItem;
                return item.Id;
            }).ToList();

            var departments = ScheduleDepartmentList.Select(d => d.IdDepartment).ToList();

            // Ids that are selected but not stored become new links. With stored {A, B} and
            // selected {B, C}, C is inserted.
            var departmentsToInsert = selectedDepartmentsIds.Except(departments).ToList();

            foreach (var id in departmentsToInsert)
            {
                ScheduleDepartmentDto scheduledepartment = new ScheduleDepartmentDto
                {
                    IdSchedules = schedule.IdSchedules,
                    IdDepartment = id
                };

                TimeTrackLogic.Logic.CrudService.Add(scheduledepartment);
            }

            // Ids that are stored but no longer selected are removed by schedule and department
            // id. With stored {A, B} and selected {B, C}, A is deleted.
            var scheduleDepartmentToDelete = departments.Except(selectedDepartmentsIds).ToList();

            foreach (var id in scheduleDepartmentToDelete)
            {
                TimeTrackLogic.Logic.CrudService.DeleteByColumns<ScheduleDepartmentDto>(new Dictionary<string, object>()
                {
                    { "idSchedules", schedule.IdSchedules },
                    { "idDepartment", id }
                });
            }
        }
        catch (Exception ex)
        {
            // Failures are only logged, and the caller continues with its cache refresh and
            // success message.
            AppLog.Log.Error("", ex);
        }
    }

    protected void ASPxCheckBoxIsentWeek_CheckedChanged(object sender, EventArgs e)
    {
        CheckWeekState();
    }

    protected void ASPxCheckBoxFirstPeriod_CheckedChanged(object sender, EventArgs e)
    {
        CheckFixedState();
    }

    protected void ASPxCheckBoxSecondPeriod_CheckedChanged(object sender, EventArgs e)
    {
        CheckFixedState();
    }

    protected void ASPxCheckBoxMonthIsento_CheckedChanged(object sender, EventArgs e)
    {
        CheckMonthState();
    }

    /// <summary>
    /// Builds a new break from the grid row and appends it to the session list flagged IsNew.
    /// Nothing is stored until Save.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        DateTime entryHour = AppConstants.GetMinimunDate().Add(Conversions.GetDateTime(e.NewValues["EntryHour"], false).TimeOfDay);
        DateTime exitHour = AppConstants.GetMinimunDate().Add(Conversions.GetDateTime(e.NewValues["ExitHour"], false).TimeOfDay);
        // An exit earlier than the entry is taken as crossing midnight. For example, 23:00 to
        // 01:00 moves the exit to the next day, so the computed duration is 2 hours rather than
        // negative.
        if (exitHour < entryHour)
        {
            exitHour = exitHour.AddDays(1);
        }
        Guid idTypeBreak = e.NewValues["BreakType"] == null ? AppIdentifiers.idBreakType : Guid.Parse(e.NewValues["BreakType"].ToString());
        // A typed duration is used as given. Only an empty one is derived from exit minus entry.
        TimeSpan duration = e.NewValues["Duration"] == null ? (exitHour - entryHour) : Conversions.GetDateTime(e.NewValues["Duration"], false).TimeOfDay;
        DateTime startExitHour = e.NewValues["StartExitHour"] == null ? AppConstants.GetMinimunDate() : AppConstants.GetMinimunDate().Add(Conversions.GetDateTime(e.NewValues["StartExitHour"], false).TimeOfDay);
        bool countToNoTimeHour = e.NewValues["CountToRemoveLunchHour"] == null ? true : Conversions.GetBool(e.NewValues["CountToRemoveLunchHour"], true);
        bool ignorePunchesAtMeals = e.NewValues["ProccessTimeAndMovs"] == null ? true : Conversions.GetBool(e.NewValues["ProccessTimeAndMovs"], true);

        // All four tolerance fields receive the same StartExitHour value.
        BreakDto sch = new BreakDto
        {
            BreakType = idTypeBreak,
            Duration = AppConstants.GetMinimunDate().Add(duration),
            EntryHour = entryHour,
            ExitHour = exitHour,
            StartEntryHour = startExitHour,
            StopEntryHour = startExitHour,
            StartExitHour = startExitHour,
            StopExitHour = startExitHour,
            CountToRemoveLunchHour = countToNoTimeHour,
            ProccessTimeAndMovs = ignorePunchesAtMeals,
            IsNew = true
        };

        ScheduleBreaksList.Add(sch);
        // Cancelling stops the grid from writing to a data source itself, and CancelEdit closes
        // the edit form. The rebind then shows the added row from the list.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key value is cast straight to Guid, and the row is looked up in the session list.
        Guid id = (Guid)e.Keys["IdBreaks"]; // Get the primary key value
        var item = ScheduleBreaksList.FirstOrDefault(x => x.IdBreaks == id);
        // Only flags the row. BindGridView hides it, and SaveScheduleBreaks later deletes it, or
        // skips it when the row is new.
        item.IsDeleted = true;
        e.Cancel = true;
        BindGridView();
    }

    /// <summary>
    /// Rewrites the matching list row with the same derivation rules as RowInserting, including the
    /// next-day exit and the derived duration. An id not found in the list leaves the list
    /// unchanged but still closes the edit form.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdBreaks"]; // Get the primary key value
        var item = ScheduleBreaksList.FirstOrDefault(x => x.IdBreaks == id);

        if (item != null)
        {
            DateTime entryHour = AppConstants.GetMinimunDate().Add(Conversions.GetDateTime(e.NewValues["EntryHour"], false).TimeOfDay);
            DateTime exitHour = AppConstants.GetMinimunDate().Add(Conversions.GetDateTime(e.NewValues["ExitHour"], false).TimeOfDay);
            if (exitHour < entryHour)
            {
                exitHour = exitHour.AddDays(1);
            }
            Guid idTypeBreak = e.NewValues["BreakType"] == null ? AppIdentifiers.idBreakType : Guid.Parse(e.NewValues["BreakType"].ToString());
            TimeSpan duration = e.NewValues["Duration"] == null ? (exitHour - entryHour) : Conversions.GetDateTime(e.NewValues["Duration"], false).TimeOfDay;
            DateTime startExitHour = e.NewValues["StartExitHour"] == null ? AppConstants.GetMinimunDate() : AppConstants.GetMinimunDate().Add(Conversions.GetDateTime(e.NewValues["StartExitHour"], false).TimeOfDay);
            bool countToNoTimeHour = e.NewValues["CountToRemoveLunchHour"] == null ? true : Conversions.GetBool(e.NewValues["CountToRemoveLunchHour"], true);
            bool ignorePunchesAtMeals = e.NewValues["ProccessTimeAndMovs"] == null ? true : Conversions.GetBool(e.NewValues["ProccessTimeAndMovs"], true);

            item.BreakType = idTypeBreak;
            item.Duration = AppConstants.GetMinimunDate().Add(duration);
            item.EntryHour = entryHour;
            item.ExitHour = exitHour;
            item.StartEntryHour = startExitHour;
            item.StopEntryHour = startExitHour;
            item.StartExitHour = startExitHour;
            item.StopExitHour = startExitHour;
            item.CountToRemoveLunchHour = countToNoTimeHour;
            item.ProccessTimeAndMovs = ignorePunchesAtMeals;
        }

        // As with inserting, the grid's own update is cancelled because the session list is the
        // only store until Save.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Both break times are required before the inserting or updating handler runs.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "ExitHour", "EntryHour" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Reads the keys of all checked rows, so several breaks can be flagged in one click.
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdBreaks");
            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var id in selectedIds)
            {
                Guid idToDelete = Guid.Parse(id.ToString());
                var item = ScheduleBreaksList.FirstOrDefault(x => x.IdBreaks == idToDelete);
                // As with row deletion, rows are only flagged. They leave storage on Save.
                item.IsDeleted = true;
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            // Any failure is logged and the grid is not rebound in that case.
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    /// <summary>
    /// Default values for a new grid row. Times start at the minimum date; the duration starts
    /// empty, so that RowInserting gives the break its length unless one is typed.
    /// </summary>
    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["BreakType"] = Guid.Parse(AppIdentifiers.idBreakType.ToString());
        e.NewValues["ExitHour"] = AppConstants.GetMinimunDate();
        e.NewValues["EntryHour"] = AppConstants.GetMinimunDate();
        e.NewValues["StartExitHour"] = AppConstants.GetMinimunDate();
        e.NewValues["CountToRemoveLunchHour"] = true;
        // This starting value is false, while RowInserting assumes true when the field comes back
        // empty.
        e.NewValues["ProccessTimeAndMovs"] = false;
    }
}
