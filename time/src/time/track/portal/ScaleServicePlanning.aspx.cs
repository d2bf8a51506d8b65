/*
 * Runs a DevExpress web page where a planner picks a scale service and a period, then assigns a
 * schedule to each employee for each day. Page_Load restores state. GetData reads the service and
 * dates from the controls, and InitScaleServiceData loads assignments, scales, vacations,
 * absences, schedules and rules into session-backed lists and rebuilds the schedule buttons, rule
 * labels and day columns. LoadGrid turns those lists into one row per employee plus one count row
 * per schedule. ASPxGridViewScales_HtmlDataCellPrepared colors each cell from the same lists, and
 * gridEditScale_CustomCallback saves one day through SaveScale and reloads the grid when the save
 * succeeds. All of these read the session lists, so InitScaleServiceData has to run before
 * LoadGrid, cell coloring or a save can see the current service.
 */
using track.application.Dtos.Aggregates;
using track.application.Models;
using track.application.ViewModels;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using DevExpress.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track.portal
{
    public partial class ScaleServicePlanning : BasePageExtended
    {
        /// <summary>
        /// Container for the per-schedule buttons, looked up again on every request by
        /// LoadControls; when the markup has no such element it stays null and the button methods
        /// return without doing anything.
        /// </summary>
        private HtmlGenericControl HolidayButtonsContainer;
        /// <summary>
        /// Container for the rule labels, resolved in LoadControls like the buttons container; a
        /// null value makes ClearRuleDivs and CreateRuleDiv return early.
        /// </summary>
        private HtmlGenericControl RulesContainer;
        #region Properties

        /// <summary>
        /// Rows bound to ASPxGridViewScales: employee rows first, then one count row per schedule.
        /// It is kept in session so postbacks and callbacks can rebind the grid without reloading
        /// anything.
        /// </summary>
        public List<ScaleServiceViewModel> ScaleServicePlanningList
        {
            get => this.GetSessionValue<List<ScaleServiceViewModel>>("ScaleServicePlanningList");
            set => this.SetSessionValue("ScaleServicePlanningList", value);
        }

        /// <summary>
        /// Employee assignments for the selected service after
        /// FilterAndGroupEmployeesByScaleService and the enabled-employee filter, so each employee
        /// appears at most once; LoadGrid builds one grid row from each entry.
        /// </summary>
        public List<EmployeeScaleServiceDto> EmployeeScaleServiceList
        {
            get => this.GetSessionValue<List<EmployeeScaleServiceDto>>("EmployeeScaleServiceList");
            set => this.SetSessionValue("EmployeeScaleServiceList", value);
        }

        /// <summary>
        /// Unfiltered copy of every assignment record for the service, including periods outside
        /// the planning range; IsDayWithinEmployeeScaleServicePeriod checks it so an employee with
        /// several assignment periods is tested against all of them.
        /// </summary>
        public List<EmployeeScaleServiceDto> EmployeeScaleServiceListOriginal
        {
            get => this.GetSessionValue<List<EmployeeScaleServiceDto>>("EmployeeScaleServiceListOriginal");
            set => this.SetSessionValue("EmployeeScaleServiceListOriginal", value);
        }

        public List<ScaleServiceRuleDto> ScaleServiceRuleList
        {
            get => this.GetSessionValue<List<ScaleServiceRuleDto>>("ScaleServiceRuleList");
            set => this.SetSessionValue("ScaleServiceRuleList", value);
        }

        public List<ScaleServiceScheduleDto> ScaleServiceScheduleList
        {
            get => this.GetSessionValue<List<ScaleServiceScheduleDto>>("ScaleServiceScheduleList");
            set => this.SetSessionValue("ScaleServiceScheduleList", value);
        }

        public List<ScaleServiceScheduleViewModel> ScaleServiceScheduleViewModelList
        {
            get => this.GetSessionValue<List<ScaleServiceScheduleViewModel>>("ScaleServiceScheduleViewModelList");
            set => this.SetSessionValue("ScaleServiceScheduleViewModelList", value);
        }

        public List<AbsenceWithReasonDto> ScaleServiceAbsenceWithReasonList
        {
            get => this.GetSessionValue<List<AbsenceWithReasonDto>>("ScaleServiceAbsenceWithReasonList");
            set => this.SetSessionValue("ScaleServiceAbsenceWithReasonList", value);
        }

        public List<VacationDto> ScaleServiceVacationList
        {
            get => this.GetSessionValue<List<VacationDto>>("ScaleServiceVacationList");
            set => this.SetSessionValue("ScaleServiceVacationList", value);
        }

        public List<WorkResumeDto> ScaleServiceWorkResumeList
        {
            get => this.GetSessionValue<List<WorkResumeDto>>("ScaleServiceWorkResumeList");
            set => this.SetSessionValue("ScaleServiceWorkResumeList", value);
        }

        /// <summary>
        /// Scale records (one employee, one date, one schedule) for the listed employees and the
        /// service, loaded without a date filter; SaveScale adds to it and removes from it as days
        /// are edited.
        /// </summary>
        public List<ScaleDto> ScaleList
        {
            get => this.GetSessionValue<List<ScaleDto>>("ScaleList");
            set => this.SetSessionValue("ScaleList", value);
        }

        /// <summary>
        /// Start of the planning period. GetData sets it to midnight, and every day index in the
        /// grid is counted from it (Day1 is this date).
        /// </summary>
        public DateTime ScaleServicePlanningStartDate
        {
            get => this.GetSessionValue<DateTime>("ScaleServicePlanningStartDate");
            set => this.SetSessionValue("ScaleServicePlanningStartDate", value);
        }

        /// <summary>
        /// End of the planning period. GetData sets it to the last second of the chosen end day,
        /// and LoadInitialData sets it from AppConstants.GetEndDay.
        /// </summary>
        public DateTime ScaleServicePlanningEndDate
        {
            get => this.GetSessionValue<DateTime>("ScaleServicePlanningEndDate");
            set => this.SetSessionValue("ScaleServicePlanningEndDate", value);
        }

        /// <summary>
        /// Selected scale service; LoadInitialData resets it to Guid.Empty and GetData sets it from
        /// the services combo.
        /// </summary>
        public Guid ScaleServicePlanningIdScaleService
        {
            get => this.GetSessionValue<Guid>("ScaleServicePlanningIdScaleService");
            set => this.SetSessionValue("ScaleServicePlanningIdScaleService", value);
        }

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Access passes when the logic reports a cloud install or the licence enables the
                // scales-services module; the null-conditional operators make a missing
                // TimeTrackLogic or licence count as false, and the page stops here when
                // ValidateUserAccess returns false.
                if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleScalesServices == true)) return;

                loadLanguageResources();

                // Runs on every request, before any event handler, so the dynamic-control
                // containers are never stale fields from an earlier request.
                LoadControls();

                // Only the first GET initializes the session lists and default dates; later
                // requests must not reset them, or the planner's selection and cached data would
                // be lost.
                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("Scales", "");
                    LoadInitialData();
                }
                else
                {
                    // Rebinding from the session list on postbacks and callbacks gives the grid
                    // its rows back, which HtmlDataCellPrepared and the custom callback rely on.
                    this.ASPxGridViewScales.DataSource = this.ScaleServicePlanningList;
                    this.ASPxGridViewScales.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is logged and swallowed, so the page still renders
                // with whatever state it reached.
                this.TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
            }
        }
        private void LoadControls()
        {
            this.HolidayButtonsContainer = FindControlRecursive(this, "holidayButtonsContainer") as HtmlGenericControl;
            this.RulesContainer = FindControlRecursive(this, "rulesContainer") as HtmlGenericControl;
        }

        #region Language
        private void loadLanguageResources()
        {
            try
            {
                this.UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.Scales);
                this.SetActiveMenuItems("ParentSchedules", "Scales");
                
                // Grid texts are configured before the page-specific labels; the labels below only
                // set captions and do not depend on data.
                this.ConfigureGridResources(ASPxGridViewScales);

                this.PageHeaderLabel.Text = Resources.Localization.Resx.Scales;
                this.ASPxLabel2.Text = Resources.Localization.Resx.Services + ":";
                this.ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
                this.ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
                this.ASPxButtonClearSchedule.Text = Resources.Localization.Resx.ClearAssignedTime;
                this.ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
            }
            catch (Exception ex)
            {
                // A failed resource lookup is logged and the page keeps the texts it had already
                // set.
                AppLog.Log.Error("Error load resources on vacations", ex);
            }
        }
        #endregion

        #region Initial Data
        /// <summary>
        /// Sets the first-load defaults: the period is the current calendar month and every cached
        /// list is empty, so later code sees empty lists rather than null until a service is
        /// consulted.
        /// </summary>
        private void LoadInitialData()
        {
            this.ASPxDateEditStartDate.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The end date is the last day of the current month passed through
            // AppConstants.GetEndDay; with a 31-day month the period covers 31 days.
            this.ASPxDateEditEndDate.Date = AppConstants.GetEndDay(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)));
            ScaleServicePlanningList = new List<ScaleServiceViewModel>();
            EmployeeScaleServiceList = new List<EmployeeScaleServiceDto>();
            ScaleServiceRuleList = new List<ScaleServiceRuleDto>();
            ScaleServiceScheduleList = new List<ScaleServiceScheduleDto>();
            ScaleServiceScheduleViewModelList = new List<ScaleServiceScheduleViewModel>();
            ScaleServiceAbsenceWithReasonList = new List<AbsenceWithReasonDto>();
            ScaleServiceVacationList = new List<VacationDto>();
            ScaleServiceWorkResumeList = new List<WorkResumeDto>();
            ScaleList = new List<ScaleDto>();
            ScaleServicePlanningIdScaleService = Guid.Empty;
            ScaleServicePlanningStartDate = this.ASPxDateEditStartDate.Date;
            ScaleServicePlanningEndDate = this.ASPxDateEditEndDate.Date;
            // Both values go through .Date, so the time part of the end value does not add a day;
            // a 31-day month gives 31 columns.
            int totalDays = (ScaleServicePlanningEndDate.Date - ScaleServicePlanningStartDate.Date).Days + 1;
            this.CreateDayColumns(totalDays);
            // The services combo is filled from the employee details list; LoadGrid later looks
            // the selected service up in this same list.
            this.ASPxComboBoxScalesServices.DataSource = this.EmployeeDetails.ScaleServiceList;
            this.ASPxComboBoxScalesServices.DataBind();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Depth-first search that checks the root itself first and returns the first control with
        /// a matching ID, or null when none exists at any depth.
        /// </summary>
        private Control FindControlRecursive(Control root, string id)
        {
            if (root.ID == id)
                return root;

            foreach (Control control in root.Controls)
            {
                Control found = FindControlRecursive(control, id);
                if (found != null)
                    return found;
            }
            return null;
        }
        /// <summary>
        /// Returns an empty list for null or empty input; otherwise one fresh copy per employee,
        /// taken from a record whose date range overlaps the planning period, and employees with no
        /// overlap are left out.
        /// </summary>
        private List<EmployeeScaleServiceDto> FilterAndGroupEmployeesByScaleService(List<EmployeeScaleServiceDto> originalList)
        {
            if (originalList == null || originalList.Count == 0)
                return new List<EmployeeScaleServiceDto>();

            DateTime startDate = ScaleServicePlanningStartDate.Date;
            DateTime endDate = ScaleServicePlanningEndDate.Date;

            var filtered = new List<EmployeeScaleServiceDto>();

            // Collapses every employee to one row. Only the first record of each group that
            // overlaps the period is copied, so its StartDate/EndDate drive later date clipping.
            var grouped = originalList.GroupBy(x => x.IdEmployees).ToList();

            foreach (var group in grouped)
            {
                // Verifica se algum registro do grupo cruza o período
                bool anyOverlap = group.Any(entry =>
                {
                    DateTime entryStart = entry.StartDate.Date;
                    DateTime entryEnd = entry.EndDate.Date;
                    // Inclusive overlap on whole days: a record for days 20 to 40 overlaps a
                    // period of days 1 to 30 because 20 <= 30 and 40 >= 1, while one ending on day
                    // 0 does not.
                    return entryStart <= endDate && entryEnd >= startDate;
                });

                if (!anyOverlap)
                    continue;

                // The same overlap test as above picks the record to copy, so First cannot fail
                // once anyOverlap is true.
                var first = group.First(entry => entry.StartDate.Date <= endDate && entry.EndDate.Date >= startDate);

                filtered.Add(new EmployeeScaleServiceDto
                {
                    IdEmployeesScalesServices = first.IdEmployeesScalesServices,
                    IdEmployees = first.IdEmployees,
                    Id_ScalesServices = first.Id_ScalesServices,
                    Percentage = first.Percentage,
                    StartDate = first.StartDate,
                    EndDate = first.EndDate,
                    CreatedAt = first.CreatedAt,
                    UpdatedAt = first.UpdatedAt,
                    DeletedAt = first.DeletedAt
                });
            }

            return filtered;
        }
        #endregion

        #region Events
        /// <summary>
        /// Changing the service reloads everything for the new service, using the dates currently
        /// in the date editors.
        /// </summary>
        protected void ASPxComboBoxScalesServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GetData();
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            this.GetData();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the service and period from the controls, then reloads the session data and
        /// rebuilds the grid in that order, because LoadGrid reads the lists that
        /// InitScaleServiceData fills.
        /// </summary>
        private void GetData()
        {
            try
            {
                // With no service selected nothing is reloaded and the grid keeps its current
                // rows.
                if(ASPxComboBoxScalesServices.SelectedItem == null)
                    return;

                ScaleServicePlanningIdScaleService = Conversions.GetGuid(this.ASPxComboBoxScalesServices.SelectedItem.Value);

                ScaleServicePlanningStartDate = ASPxDateEditStartDate.Date.Date;
                // The end becomes the last second of the chosen day (next midnight minus one
                // second), so ranges compared with <= include records at any time on that day.
                ScaleServicePlanningEndDate = ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1);

                InitScaleServiceData();
                LoadGrid();
            }
            catch (Exception ex)
            {
                this.TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Loads every session list for the selected service and rebuilds the dynamic controls. Old
        /// buttons and rule labels are removed first so a second consult does not show the previous
        /// service's schedules.
        /// </summary>
        private void InitScaleServiceData()
        {
            ClearScheduleButtons();
            ClearRuleDivs();

            // Assignments are read by the service column; the column is named "id_ScalesServices"
            // here and on the schedules table, but "idScalesServices" on the rules table below.
            EmployeeScaleServiceList = this.TimeTrackLogic.Logic.CrudService.GetByColumn<EmployeeScaleServiceDto>(ScaleServicePlanningIdScaleService, "id_ScalesServices").ToList();

            // The copy is taken before filtering so period checks can still see every assignment
            // record, including those outside the planning range and those collapsed away by the
            // grouping.
            EmployeeScaleServiceListOriginal = new List<EmployeeScaleServiceDto>(EmployeeScaleServiceList);

            EmployeeScaleServiceList = FilterAndGroupEmployeesByScaleService(EmployeeScaleServiceList);

            // Filtra apenas os employees habilitados que estão na lista de AuxiliarTables.Employees
            EmployeeScaleServiceList = EmployeeScaleServiceList
                .Where(ess => AuxiliarTables.Employees.Any(e => e.IdEmployees == ess.IdEmployees && e.Enable))
                .ToList();

            List<Guid> employeeIds = EmployeeScaleServiceList.Select(x => x.IdEmployees).Distinct().ToList();

            // No date filter is applied, so ScaleList also holds scales outside the period;
            // DayHasBrokenRules uses that to look at the day before and at the whole week, while
            // LoadGrid and BuildScheduleDailyCounts clip to the period themselves.
            ScaleList = this.CrudService
                .GetByFilters<ScaleDto>(
                CrudFilter.In(nameof(ScaleDto.IdEmployees), employeeIds),
                CrudFilter.Equal(nameof(ScaleDto.Id_ScalesServices), ScaleServicePlanningIdScaleService)
                )
                .ToList();

         
            // Vacations are always loaded because LoadGrid subtracts them from the expected hours;
            // absences and work summaries below are only needed for cell coloring.
            this.ScaleServiceVacationList = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(employeeIds, ScaleServicePlanningStartDate, ScaleServicePlanningEndDate, 1);

            // When details are off, the absence and work-summary lists are reset to empty, so cell
            // coloring falls through to the holiday and weekend colors only.
            if (ASPxCheckBoxShowDetails.Checked)
            {
                this.ScaleServiceAbsenceWithReasonList = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIds, ScaleServicePlanningStartDate, ScaleServicePlanningEndDate, null, 0, 1, false);
                // Work summaries are ordered by employee and date; the cell colorer takes the
                // first one matching an employee and day.
                this.ScaleServiceWorkResumeList = (from x in this.CrudService.GetByFilters<WorkResumeDto>(
                    CrudFilter.In(nameof(WorkResumeDto.IdEmployee), employeeIds),
                    CrudFilter.Between(nameof(WorkResumeDto.Date), ScaleServicePlanningStartDate, ScaleServicePlanningEndDate))
                                                   orderby x.IdEmployee, x.Date
                                                   select x).ToList();
            }
            else
            {
                this.ScaleServiceAbsenceWithReasonList = new List<AbsenceWithReasonDto>();
                this.ScaleServiceWorkResumeList = new List<WorkResumeDto>();
            }
         
            ScaleServiceScheduleList = TimeTrackLogic.Logic.CrudService.GetByColumn<ScaleServiceScheduleDto>(ScaleServicePlanningIdScaleService, "id_ScalesServices").ToList();

            ScaleServiceRuleList = TimeTrackLogic.Logic.CrudService.GetByColumn<ScaleServiceRuleDto>(ScaleServicePlanningIdScaleService, "idScalesServices").ToList();

            // The list always starts with a "clear assigned time" entry carrying
            // AppIdentifiers.idSchedules, zero hours and every day allowed; SaveScale treats that
            // id as a delete, and the entry also gets its own count row in the grid.
            ScaleServiceScheduleViewModelList = new List<ScaleServiceScheduleViewModel>
            {
                new ScaleServiceScheduleViewModel
                {
                    ScheduleName = Resources.Localization.Resx.ClearAssignedTime, 
                    MinWorkHours = "00:00", 
                    EntryHour = "00:00", 
                    ExitHour = "00:00", 
                    IdSchedules = AppIdentifiers.idSchedules,
                    Abbreviation = "",
                    NumberOfWorkingHours = 0,
                    Monday = true,
                    Tuesday = true,
                    Wednesday = true,
                    Thursday = true,
                    Friday = true,
                    Saturday = true,
                    Sunday = true,
                    Holiday = true,
                    NumberOfEmpl = 0,
                    NumberOfHoursCompensation = 0,
                    TextColor = "Black",
                    BackColor = "White",
                }
            };

            for (int i = 0; i < ScaleServiceScheduleList.Count; i++)
            {
                ScaleServiceScheduleDto scaleServiceSchedule = ScaleServiceScheduleList[i];

                // A service schedule whose schedule is missing from AuxiliarTables.Schedules is
                // skipped, so it gets no button, combo item or count row.
                ScheduleDto schedule = AuxiliarTables.Schedules.FirstOrDefault(s => s.IdSchedules == scaleServiceSchedule.IdSchedules);

                // The Exists check keeps one entry per schedule id, so a schedule listed twice for
                // the service, or one sharing the clear entry's id, is added only once and the
                // first listing's weekday flags win.
                if (schedule != null && !ScaleServiceScheduleViewModelList.Exists(x => x.IdSchedules == scaleServiceSchedule.IdSchedules))
                {
                    ScaleServiceScheduleViewModelList.Add(new ScaleServiceScheduleViewModel
                    {
                        ScheduleName = schedule.Abbreviation + " - " + schedule.Name,
                        MinWorkHours = schedule.MinWorkHours.ToString("HH:mm"),
                        EntryHour = schedule.EntryHour.ToString("HH:mm"),
                        ExitHour = schedule.ExitHour.ToString("HH:mm"),
                        IdSchedules = schedule.IdSchedules,
                        Abbreviation = schedule.Abbreviation,
                        NumberOfWorkingHours = (schedule.MinWorkHours.Hour * 60) + schedule.MinWorkHours.Minute,
                        Monday = scaleServiceSchedule.Seg,
                        Tuesday = scaleServiceSchedule.Ter,
                        Wednesday = scaleServiceSchedule.Qua,
                        Thursday = scaleServiceSchedule.Qui,
                        Friday = scaleServiceSchedule.Sex,
                        Saturday = scaleServiceSchedule.Sab,
                        Sunday = scaleServiceSchedule.Dom,
                        Holiday = scaleServiceSchedule.Fer,
                        NumberOfEmpl = scaleServiceSchedule.NumberOfEmpl,
                        NumberOfHoursCompensation = scaleServiceSchedule.NumberOfHoursCompensation,
                        TextColor = schedule.TextColor,
                        BackColor = schedule.Color
                    });

                    // ColorTranslator.FromHtml accepts "#RRGGBB" values and known color names; a
                    // string it cannot parse throws and aborts the rest of the load.
                    Color backColor = ColorTranslator.FromHtml(schedule.Color);
                    Color textColor = ColorTranslator.FromHtml(schedule.TextColor);
                    // The button shows two lines, for example "abbreviation - name (08:30)" and
                    // then "entry - exit" in HH:mm.
                    string text = string.Format("{0} - {1} ({2:HH:mm})\n{3:HH:mm} - {4:HH:mm}", schedule.Abbreviation, schedule.Name, schedule.MinWorkHours, schedule.EntryHour, schedule.ExitHour);

                    CreateScheduleButton(schedule.IdSchedules, backColor, textColor, text);
                }
            }

            // The shifts combo gets the clear entry plus one item per schedule; the schedule
            // buttons set this combo's value on the client.
            this.ASPxComboBoxShifts.DataSource = this.ScaleServiceScheduleViewModelList;
            this.ASPxComboBoxShifts.DataBind();

            if (ScaleServiceRuleList != null)
            {
                for(int i = 0; i < ScaleServiceRuleList.Count; i++)
                {
                    ScaleServiceRuleDto scaleServiceRule = ScaleServiceRuleList[i];

                    string text = string.Empty;
                    // Restrictions is pipe-separated. Hour and day-count rules read the first
                    // value, and the mandatory-rest rule reads working days from the first and
                    // rest days from the second.
                    var parameters = scaleServiceRule.Restrictions.Split('|');
                    if (scaleServiceRule.IdScalesRules == AppIdentifiers.idScalesRulesNumberWeekHours)
                    {
                        // Rule labels other than birthdays are built from fixed Portuguese text
                        // rather than from localized resources.
                        text = parameters[0] + " horas semanais";
                    }
                    else if(scaleServiceRule.IdScalesRules == AppIdentifiers.idScalesRulesNumberMonthHours)
                    {
                        text = parameters[0] + " horas mensais";
                    } 
                    else if (scaleServiceRule.IdScalesRules == AppIdentifiers.idScalesRulesNumberOfHoursOfRestBetweenShifts)
                    {
                        text = parameters[0] + " horas de descanso entre turnos";
                    }
                    else if (scaleServiceRule.IdScalesRules == AppIdentifiers.idScalesRulesNumberOfDaysBetweenDifferentShifts)
                    {
                        text = parameters[0] + " dias de descanso entre turnos";
                    }
                    else if (scaleServiceRule.IdScalesRules == AppIdentifiers.idScalesRulesNumberOfDaysOfMandatoryRestAfterXWorkingDays)
                    {
                        text = parameters[1] + " dia(s) de descanso obrigatório após " + parameters[0] + " dia(s) de trabalho";
                    }
                    else if (scaleServiceRule.IdScalesRules == AppIdentifiers.idScalesRulesEmployeeBirthday)
                    {
                        // A rule id outside the handled set leaves text empty, but a colored label
                        // is still added for it.
                        text = Resources.Localization.Resx.Birthdays;
                    }
                    Color backColor = ColorTranslator.FromHtml(scaleServiceRule.BackColor);
                    Color textColor = ColorTranslator.FromHtml(scaleServiceRule.TextColor);

                    // Passing i > 0 puts a separator before every label except the first, so
                    // separators only appear between labels.
                    CreateRuleDiv(text, backColor, textColor, i > 0);
                }
            }
            // End is the last second of its day, so the Days difference undercounts by one and + 1
            // corrects it: a start at midnight of day 1 and an end at 23:59:59 of day 3 give 2 + 1
            // = 3 columns.
            int totalDays = (ScaleServicePlanningEndDate - ScaleServicePlanningStartDate).Days + 1;
            CreateDayColumns(totalDays);
        }
        /// <summary>
        /// Builds the grid rows from the session lists: one row per assigned employee with per-day
        /// abbreviations and hour totals, sorted by employee number, then one count row per
        /// schedule. It needs InitScaleServiceData to have run for the same service and period.
        /// </summary>
        private void LoadGrid()
        {
            try
            {
                // The service supplies NumberOfHoursPerWorkingDay; if it is not in the employee
                // details list, the method returns before replacing the rows and the grid keeps
                // its old data.
                ScaleServiceDto scaleService = this.EmployeeDetails.ScaleServiceList.FirstOrDefault(x => x.Id_ScalesServices == ScaleServicePlanningIdScaleService);

                if (scaleService == null)
                    return;

                this.ScaleServicePlanningList = new List<ScaleServiceViewModel>();

                foreach (var employeeScaleService in EmployeeScaleServiceList)
                {
                    Guid idEmployees = employeeScaleService.IdEmployees;
                    var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees);

                    if (employee != null)
                    {
                        var schedulingViewModel = new ScaleServiceViewModel
                        {
                            IdEmployee = employee.IdEmployees,
                            Number = employee.Number,
                            Name = employee.Name,
                            RhEmployeeNumber = employee.RhEmployeeNumber
                        };

                        // 1) Normaliza datas do funcionário para o dia inteiro
                        DateTime empStart = employeeScaleService.StartDate.Date;
                        // The assignment end is stretched to the end of its day with
                        // AppConstants.GetEndDay so it compares correctly with the period end,
                        // which also holds the last second of a day.
                        DateTime empEnd = AppConstants.GetEndDay(employeeScaleService.EndDate);

                        // 2) Interseção com o período solicitado
                        DateTime start = empStart > ScaleServicePlanningStartDate ? empStart : ScaleServicePlanningStartDate;
                        // Clipping to the assignment keeps days before an employee joined or after
                        // they left out of the expected-hours count; when the ranges do not meet,
                        // end is before start and the loop below does not run.
                        DateTime end = empEnd < ScaleServicePlanningEndDate ? empEnd : ScaleServicePlanningEndDate;

                        // 3) Itera os dias reais presentes na escala
                        DateTime scanDate = start;
                        int countOfWeekdays = 0;
                        int countOfSundays = 0;

                        while (scanDate <= end)
                        {
                            // Expected working days are Monday to Friday minus the employee's
                            // holidays from Core.VerifyHolidays; a clipped range of two full weeks
                            // with one weekday holiday gives 9.
                            if (scanDate.DayOfWeek != DayOfWeek.Saturday && scanDate.DayOfWeek != DayOfWeek.Sunday && !Core.VerifyHolidays(scanDate.Date, idEmployees))
                                countOfWeekdays += 1;

                            // Sundays are counted whether or not they are holidays; the count is
                            // reduced below for each Sunday with a working shift, so what remains
                            // is the number of Sundays off.
                            if (scanDate.DayOfWeek == DayOfWeek.Sunday)
                                countOfSundays += 1;

                            scanDate = scanDate.AddDays(1);
                        }

                        int numberOfHoursPerWorkingDay = scaleService.NumberOfHoursPerWorkingDay;
                        // Expected hours are whole hours: 20 expected days at 8 hours per day give
                        // 160.
                        int totalExpectedHours = countOfWeekdays * numberOfHoursPerWorkingDay;
                        float monthHours = 0;
                        int numberOfHoursCompensation = 0;
                        int sundaysWorked = countOfSundays;
                        int balanceMonth = 0;
                        int negativeHours = 0;
                        int balanceBeforeMonth = 0;

                        // 5) Carrega o saldo do funcionário se houver hora de compensação  
                        if (empStart < start)
                        {
                            numberOfHoursCompensation = this.TimeTrackLogic.Logic.ScaleRepository.GetNumberOfHoursCompensation(this.ScaleServicePlanningIdScaleService, idEmployees, empStart.Date, ScaleServicePlanningStartDate.AddSeconds(-1));

                            var employeeMonthBalances = this.TimeTrackLogic.Logic.CrudService.GetByFilters<EmployeeMonthBalanceDto>(CrudFilter.Equal(nameof(EmployeeMonthBalanceDto.idEmployees), idEmployees), CrudFilter.Equal(nameof(EmployeeMonthBalanceDto.month), ScaleServicePlanningStartDate.AddMonths(-1).Month), CrudFilter.Equal(nameof(EmployeeMonthBalanceDto.year), ScaleServicePlanningStartDate.AddMonths(-1).Year)).ToList();
                            
                            if (employeeMonthBalances != null && employeeMonthBalances.Count > 0)
                            {
                                // Only the first matching balance record is used, and an empty
                                // result leaves balanceBeforeMonth at 0.
                                balanceBeforeMonth = employeeMonthBalances.First()?.Balance ?? 0;
                            }
                        }

                        // Scales are clipped to the planning period only, not to the employee's
                        // assignment dates, so the shift count and hours cover every scale the
                        // employee has in the period.
                        var employeeScales = ScaleList.Where(x => x.IdEmployees == idEmployees && x.Date >= ScaleServicePlanningStartDate && x.Date <= ScaleServicePlanningEndDate).ToList();
                        if (employeeScales != null)
                        {
                            foreach (var employeeScale in employeeScales)
                            {
                                // Scales whose schedule is not among this service's schedule
                                // entries are skipped: they show no abbreviation and add no hours,
                                // although they still count in NTurnos below.
                                ScaleServiceScheduleViewModel ssh = ScaleServiceScheduleViewModelList.FirstOrDefault(x => x.IdSchedules == employeeScale.IdSchedules);
                                if (ssh != null)
                                {
                                    DateTime day = employeeScale.Date;
                                    // Start is midnight, so a scale at any time on the third day
                                    // of the period gives index 2, which SetScheduleDay writes to
                                    // Day3.
                                    int dayIndex = (day - ScaleServicePlanningStartDate).Days;

                                    SetScheduleDay(schedulingViewModel, dayIndex, ssh.Abbreviation);

                                    monthHours += ssh.NumberOfWorkingHours;

                                    // há turno neste domingo -> decrementa
                                    if (ssh.NumberOfWorkingHours > 0 && day.DayOfWeek == DayOfWeek.Sunday)
                                        sundaysWorked -= 1;

                                    numberOfHoursCompensation += ssh.NumberOfHoursCompensation;

                                    // Compensation hours are split by sign: zero or positive
                                    // values add to the positive total and negative values to the
                                    // negative total, while numberOfHoursCompensation keeps the
                                    // signed sum on top of any carried value.
                                    if (ssh.NumberOfHoursCompensation >= 0)
                                        balanceMonth += ssh.NumberOfHoursCompensation;
                                    else
                                        negativeHours += ssh.NumberOfHoursCompensation;
                                }
                            }
                        }

                        // monthHours is in minutes: two 08:30 shifts give 510 + 510 = 1020, so
                        // hours = 17, minutes = 0 and the text is "17:00".
                        int hours = (int)(monthHours / 60);
                        int minutes = Convert.ToInt32((monthHours % 60));
                        string totalMonthHoursString = $"{hours:00}:{minutes:00}";
                        schedulingViewModel.MonthHours = new TimeSpan(hours, minutes, 0);

                        // Vacation hours are the number of this employee's vacation records in the
                        // period times the hours per working day, so each record counts as one day
                        // whatever its length.
                        int numberOfVacations = ScaleServiceVacationList.Where(x => x.IdEmployees == idEmployees).ToList().Count * numberOfHoursPerWorkingDay;

                        // Balance in minutes: worked minutes minus expected minutes net of
                        // vacation, plus the previous month's balance. With 160 expected hours,
                        // one vacation record of 8 hours and 9000 minutes worked, 9000 - 152 * 60
                        // + 0 = -120, shown below as "-02:00".
                        var totalExpectedHoursBalance = (int)monthHours - ((totalExpectedHours - numberOfVacations) * 60) + balanceBeforeMonth;

                        // Expected hours net of vacation are shown as whole hours, for example
                        // "152:00".
                        string expectedHours = (totalExpectedHours - numberOfVacations) + ":00";
                        string numberVacations = numberOfVacations + ":00";

                        hours = Convert.ToInt32((totalExpectedHoursBalance / 60));
                        minutes = Convert.ToInt32((totalExpectedHoursBalance % 60));

                        // Integer division and remainder keep the sign. -150 gives hours = -2 and
                        // minutes = -30, and the sign is printed once in front so it prints
                        // "-02:30". A deficit under one hour, such as -30, prints "-00:30".
                        string balance = $"{(totalExpectedHoursBalance < 0 ? "-" : "")}{Math.Abs(hours):00}:{Math.Abs(minutes):00}";
                        string positiveHours = $"{balanceMonth:00}:00";
                        // A negative sum keeps its sign in the format, so -3 prints as "-03:00".
                        string negativeHoursString = $"{negativeHours:00}:00";
                        string numberOfHoursCompensationString = $"{numberOfHoursCompensation:00}:00";
                        schedulingViewModel.NTurnos = employeeScales.Count.ToString();
                        schedulingViewModel.NHoras = totalMonthHoursString;
                        schedulingViewModel.Tipo = "0"; // 0 - mensalista, 1 - horista
                        schedulingViewModel.ExpectedHours = expectedHours;
                        schedulingViewModel.NumberVacations = numberVacations;
                        schedulingViewModel.Balance = balance;
                        schedulingViewModel.PositiveHours = positiveHours;
                        schedulingViewModel.NegativeHours = negativeHoursString;
                        schedulingViewModel.NumberOfHoursCompensation = numberOfHoursCompensationString;
                        schedulingViewModel.SundayDayOff = sundaysWorked.ToString();

                        ScaleServicePlanningList.Add(schedulingViewModel);
                    }
                }

                // Only employee rows are sorted; the schedule count rows are added afterwards so
                // they always sit below every employee.
                ScaleServicePlanningList = ScaleServicePlanningList.OrderBy(x => x.Number).ToList();

                // Pré-calcula os contadores por idSchedules e por dia
                var schedulesInService = BuildScheduleDailyCounts(ScaleList, ScaleServicePlanningStartDate, ScaleServicePlanningEndDate);
                // Period bounds go through .Date, so this matches the number of day columns built
                // in InitScaleServiceData.
                int totDays = (ScaleServicePlanningEndDate.Date - ScaleServicePlanningStartDate.Date).Days + 1;

                // Agora as linhas de schedule
                foreach (var ss in ScaleServiceScheduleViewModelList)
                {
                    // Count rows leave IdEmployee at its default Guid.Empty; that is how the cell
                    // colorer tells them from employee rows.
                    var dailyRow = new ScaleServiceViewModel
                    {
                        IdSchedules = ss.IdSchedules,
                        Name = ss.ScheduleName
                    };

                    // Garante array do mesmo tamanho e valores zerados por padrão
                    int[] counts = schedulesInService.TryGetValue(ss.IdSchedules, out var arr) ? arr : new int[totDays];

                    for (int i = 0; i < totDays; i++)
                    {
                        int value = counts[i];

                        // SetDayValue takes a 1-based day number, so index i goes to column Day(i
                        // + 1).
                        SetDayValue(dailyRow, i + 1, value.ToString());
                    }

                    ScaleServicePlanningList.Add(dailyRow);
                }

                this.ASPxGridViewScales.DataSource = this.ScaleServicePlanningList;
                this.ASPxGridViewScales.DataBind();
            }
            catch (Exception ex)
            {
                this.TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Counts non-deleted scales per schedule id and per day of the period. Each array has one
        /// slot per day, and every schedule id in the list gets an array even when none of its
        /// scales fall in the period; with a three-day period and two scales of one schedule on the
        /// second day, that schedule maps to [0, 2, 0].
        /// </summary>
        public Dictionary<Guid, int[]> BuildScheduleDailyCounts(List<ScaleDto> scaleList, DateTime startDate, DateTime endDate)
        {
            var start = startDate.Date;
            var end = AppConstants.GetEndDay(endDate.Date);
            // end keeps its time for the range test, but the day count uses end.Date, so a period
            // from day 1 at midnight to day 3 at the end of the day gives 3 slots.
            int totDays = (end.Date - start).Days + 1;

            // Pré-inicializa todos os IdSchedules presentes na lista (com zeros)
            var dict = new Dictionary<Guid, int[]>();

            foreach (var id in scaleList.Where(x => !x.DeletedAt.HasValue)
                                        .Select(x => x.IdSchedules)
                                        .Distinct())
            {
                dict[id] = new int[totDays];
            }

            // Conta ocorrências reais de escala
            foreach (var sch in scaleList)
            {
                if (sch.DeletedAt.HasValue) continue;

                var d = sch.Date.Date;
                // Scales outside the period are skipped, so records from earlier or later months
                // in ScaleList do not shift the counts.
                if (d < start || d > end) continue;

                int idx = (d - start).Days; // 0..totDays-1
                if (idx < 0 || idx >= totDays) continue;

                // The pre-initialization should already cover every non-deleted id; this branch
                // only adds an array when one is missing.
                if (!dict.TryGetValue(sch.IdSchedules, out var arr))
                    dict[sch.IdSchedules] = arr = new int[totDays];

                arr[idx]++; // soma +1 a cada ocorrência do schedule naquele dia
            }

            return dict;
        }
        /// <summary>
        /// Writes a text value to the DayN property named by dayNumber (1-based) through
        /// reflection; when ScaleServiceViewModel has no such property, the value is silently
        /// dropped.
        /// </summary>
        private void SetDayValue(ScaleServiceViewModel viewModel, int dayNumber, string value)
        {
            var day = $"Day{dayNumber}";
            var prop = typeof(ScaleServiceViewModel).GetProperty(day);
            if (prop != null)
            {
                prop.SetValue(viewModel, value);
            }
        }
        /// <summary>
        /// Same as SetDayValue but takes a 0-based index, so index 0 writes Day1.
        /// </summary>
        private void SetScheduleDay(ScaleServiceViewModel viewModel, int dayIndex, string abbreviation)
        {
            var day = $"Day{dayIndex + 1}";
            var prop = typeof(ScaleServiceViewModel).GetProperty(day);
            if (prop != null)
            {
                prop.SetValue(viewModel, abbreviation);
            }
        }
        /// <summary>
        /// Removes the dynamic schedule buttons but keeps ASPxButtonClearSchedule; the controls are
        /// gathered first because removing them while enumerating the collection would break the
        /// enumeration.
        /// </summary>
        private void ClearScheduleButtons()
        {
            if (HolidayButtonsContainer == null) return;

            var buttonsToRemove = new List<Control>();
            foreach (Control control in HolidayButtonsContainer.Controls)
            {
                if (control is ASPxButton && control.ID != "ASPxButtonClearSchedule")
                {
                    buttonsToRemove.Add(control);
                }
            }

            foreach (var control in buttonsToRemove)
            {
                HolidayButtonsContainer.Controls.Remove(control);
            }
        }
        private void CreateScheduleButton(Guid idSchedules, Color backColor, Color textColor, string text)
        {
            if (HolidayButtonsContainer == null) return;

            // The control ID and the client name both contain the schedule Guid, so each
            // schedule's button is unique and can be found on the client.
            ASPxButton button = new ASPxButton
            {
                ID = string.Format("ASPxButtonSchedule_{0}", idSchedules),
                ClientInstanceName = string.Format("ASPxButtonSchedule_{0}", idSchedules),
                CssClass = "scales_buttons",
                Text = text,
                AutoPostBack = false,
                BackColor = backColor,
                ForeColor = textColor
            };

            // Clicking the button runs no postback; it calls the client function
            // selectScheduleButton and sets the client object named shifts to this schedule's
            // Guid, which becomes the idSchedule sent in the grid callback.
            string scriptClickEvent = string.Format(@"function(s, e) {{ selectScheduleButton(s); shifts.SetValue('{0}'); }}", idSchedules);

            button.ClientSideEvents.Click = scriptClickEvent;
            HolidayButtonsContainer.Controls.Add(button);
        }
        /// <summary>
        /// Removes every control in the rules container, separators included, using the same
        /// gather-then-remove pattern as ClearScheduleButtons.
        /// </summary>
        private void ClearRuleDivs()
        {
            if (RulesContainer == null) return;

            var divsToRemove = new List<Control>();
            foreach (Control control in RulesContainer.Controls)
            {
                divsToRemove.Add(control);
            }

            foreach (var control in divsToRemove)
            {
                RulesContainer.Controls.Remove(control);
            }
        }
        private void CreateRuleDiv(string text, Color backColor, Color textColor, bool addSpace)
        {
            if (RulesContainer == null) return;

            // Adiciona espaçador (barra) antes da div, exceto se for a primeira
            if (addSpace)
            {
                HtmlGenericControl spacingBar = new HtmlGenericControl("div")
                {
                    ID = "space_" + Guid.NewGuid().ToString("N").Substring(0, 8)
                };
                spacingBar.Attributes.Add("class", "espaco");
                RulesContainer.Controls.Add(spacingBar);
            }

            HtmlGenericControl ruleDiv = new HtmlGenericControl("div")
            {
                ID = "divRule_" + Guid.NewGuid().ToString("N").Substring(0, 8)
            };

            ruleDiv.InnerText = text;
            // Rebuilding the color with FromArgb drops the known-color name, so
            // ColorTranslator.ToHtml writes a "#RRGGBB" value instead of a color name.
            ruleDiv.Style["color"] = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(textColor.ToArgb()));
            ruleDiv.Style["background"] = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(backColor.ToArgb()));

            RulesContainer.Controls.Add(ruleDiv);
        }
        /// <summary>
        /// Applies one cell edit and answers a status code for the client: "1" when a scale was
        /// added, changed or deleted, "0" when nothing changed or the employee or day is outside
        /// the loaded assignments, "-2" when the schedule is not allowed on that weekday or
        /// holiday, and "-99" when the delete fails.
        /// </summary>
        public string SaveScale(Guid idSchedulesSelected, Guid idEmployee, DateTime date)
        {
            // The employee must be in the filtered assignment list and the date inside one of the
            // employee's assignment periods; otherwise nothing is stored.
            if (EmployeeScaleServiceList == null
                || !EmployeeScaleServiceList.Any(x => x.IdEmployees == idEmployee)
                || !IsDayWithinEmployeeScaleServicePeriod(idEmployee, date))
            {
                return "0";
            }
            // The lookup needs the exact same DateTime value, so a scale stored with a time part
            // differs from a callback date parsed from a yyyy-MM-dd string, which is midnight.
            ScaleDto scale = ScaleList.FirstOrDefault(x => x.IdEmployees == idEmployee && x.Date == date);
            // Choosing the clear entry for a day with no scale is a no-op.
            if(scale == null && idSchedulesSelected == AppIdentifiers.idSchedules)
            {
                return "0";
            }
            if (scale != null && idSchedulesSelected == AppIdentifiers.idSchedules)
            {
                // A failed delete keeps the cached day and answers "-99" (not saved).
                if (!CrudService.Delete<ScaleDto>(scale.IdScale))
                    return "-99";
                ScaleList.Remove(scale);
                return "1";
            }
            // The weekday and holiday check runs only for real schedules, because the clear entry
            // was fully handled above.
            if (!this.IsDayOnService(idSchedulesSelected, date))
            {
                return "-2";
            }
            if (scale == null)
            {
                ScaleDto scaleDto = new ScaleDto
                {
                    IdEmployees = idEmployee,
                    Date = date,
                    Id_ScalesServices = ScaleServicePlanningIdScaleService,
                    IdSchedules = idSchedulesSelected,
                };

                // The new record is added to the database and then to the cached ScaleList, so the
                // next LoadGrid sees it without another query.
                CrudService.Add<ScaleDto>(scaleDto);
                ScaleList.Add(scaleDto);

                return "1";
            }
            else
            {
                // Only a different schedule causes an update; the cached record is changed in
                // place before CrudService.Update, and choosing the same schedule again returns
                // "0".
                if(scale.IdSchedules != idSchedulesSelected)
                {
                    scale.IdSchedules = idSchedulesSelected;
                    CrudService.Update<ScaleDto>(scale);

                    return "1";

                }

                return "0";
            }
        }
        /// <summary>
        /// When more than one month is not allowed, the end date is limited to the start plus the
        /// number of days in the start's month minus one, and it is also reset to that limit when
        /// it falls before the start. A start on day 10 of a 30-day month allows an end up to 29
        /// days later.
        /// </summary>
        protected void ASPxDateEditEndDate_ValueChanged(object sender, EventArgs e)
        {
            if (!ASPxCheckBoxAllowMoreOneMonth.Checked)
            {
                int lastDayOfMonth = DateTime.DaysInMonth(this.ASPxDateEditStartDate.Date.Year, this.ASPxDateEditStartDate.Date.Month) - 1;

                if (this.ASPxDateEditStartDate.Date.CompareTo(this.ASPxDateEditEndDate.Date) > 0)
                {
                    this.ASPxDateEditEndDate.Date = this.ASPxDateEditStartDate.Date.AddDays(lastDayOfMonth);
                }
                else if (this.ASPxDateEditStartDate.Date.AddDays(lastDayOfMonth).CompareTo(this.ASPxDateEditEndDate.Date) < 0)
                {
                    this.ASPxDateEditEndDate.Date = this.ASPxDateEditStartDate.Date.AddDays(lastDayOfMonth);
                }
            }
        }
        /// <summary>
        /// Applies the same limit as the end-date handler, so changing either date keeps the range
        /// within one month's length of the start.
        /// </summary>
        protected void ASPxDateEditStartDate_ValueChanged(object sender, EventArgs e)
        {
            if (!ASPxCheckBoxAllowMoreOneMonth.Checked)
            {
                int lastDayOfMonth = DateTime.DaysInMonth(this.ASPxDateEditStartDate.Date.Year, this.ASPxDateEditStartDate.Date.Month) - 1;

                if (this.ASPxDateEditStartDate.Date.CompareTo(this.ASPxDateEditEndDate.Date) > 0)
                {
                    this.ASPxDateEditEndDate.Date = this.ASPxDateEditStartDate.Date.AddDays(lastDayOfMonth);
                }
                else if (this.ASPxDateEditStartDate.Date.AddDays(lastDayOfMonth).CompareTo(this.ASPxDateEditEndDate.Date) < 0)
                {
                    this.ASPxDateEditEndDate.Date = this.ASPxDateEditStartDate.Date.AddDays(lastDayOfMonth);
                }
            }
        }
        /// <summary>
        /// Tells whether a schedule may be assigned on a day from its weekday flags; a holiday from
        /// TimeTrackLogic.Logic.IsHoliday uses the Holiday flag instead of the weekday one, and an
        /// unknown schedule id is never allowed.
        /// </summary>
        private bool IsDayOnService(Guid idSchedule, DateTime day)
        {
            var ssh = this.ScaleServiceScheduleViewModelList.FirstOrDefault(x => x.IdSchedules == idSchedule);
            if(ssh == null)
                return false;

            if (this.TimeTrackLogic.Logic.IsHoliday(day.Day, day.Month, day.Year))
            {
                return ssh.Holiday;
            }

            switch (day.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return ssh.Sunday;
                case DayOfWeek.Monday:
                    return ssh.Monday;
                case DayOfWeek.Tuesday:
                    return ssh.Tuesday;
                case DayOfWeek.Wednesday:
                    return ssh.Wednesday;
                case DayOfWeek.Thursday:
                    return ssh.Thursday;
                case DayOfWeek.Friday:
                    return ssh.Friday;
                case DayOfWeek.Saturday:
                    return ssh.Saturday;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Returns the first rule of the service that the employee's schedule on this day breaks,
        /// in ScaleServiceRuleList order, or null when none breaks or the day has no real schedule.
        /// Errors are logged and also give null.
        /// </summary>
        private ScaleServiceRuleDto DayHasBrokenRules(DateTime day, Guid idEmployee)
        {
            try
            {
                var employeeScales = ScaleList.Where(x => x.IdEmployees == idEmployee);
                var employeeScaleDay = employeeScales.FirstOrDefault(x => x.Date.Date == day.Date);
                if (employeeScaleDay != null && employeeScaleDay.IdSchedules != AppIdentifiers.idSchedules)
                {
                    foreach (var rule in this.ScaleServiceRuleList)
                    {
                        if (rule.IdScalesRules == AppIdentifiers.idScalesRulesNumberWeekHours)
                        {
                            // Restriction1 is in hours, so 40 gives 2400 minutes; five shifts of
                            // 08:30 in the same Monday-to-Sunday week add up to 2550 and break the
                            // rule.
                            var expectedMinutes = Conversions.GetInt(rule.Restriction1, 0) * 60;
                            var dateStartWeek = this.StartOfWeek(day, DayOfWeek.Monday);
                            // The week runs from Monday at midnight to one second before the next
                            // Monday; the loop steps one day at a time and visits seven days.
                            var dateFinsihWeek = dateStartWeek.AddDays(7).AddSeconds(-1);
                            int minutesWorkedWeek = 0;
                            while (dateStartWeek <= dateFinsihWeek)
                            {
                                var employeeScaleWeek = employeeScales.FirstOrDefault(x => x.Date.Date == dateStartWeek.Date);
                                if (employeeScaleWeek != null && employeeScaleWeek.IdSchedules != AppIdentifiers.idSchedules)
                                {
                                    var schedule = AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == employeeScaleWeek.IdSchedules);
                                    if (schedule != null)
                                    {
                                        minutesWorkedWeek += (schedule.MinWorkHours.Hour * 60) + schedule.MinWorkHours.Minute;
                                    }
                                }
                                dateStartWeek = dateStartWeek.AddDays(1);
                            }

                            if (minutesWorkedWeek > expectedMinutes)
                            {
                                return rule;
                            }
                        }
                        else if (rule.IdScalesRules == AppIdentifiers.idScalesRulesNumberOfDaysOfMandatoryRestAfterXWorkingDays)
                        {
                            int numberOfDaysAndRest = Conversions.GetInt(rule.Restriction1, 0);
                            int numberOfRests = Conversions.GetInt(rule.Restriction2, 0);
                            // The window runs from N + 1 days before the day up to the day itself,
                            // and numberOfWorked ends as the streak of worked days that ends on
                            // the day, because any free or cleared day resets it to 0. With N = 5
                            // the window is seven days.
                            DateTime dateStart = day.AddDays((numberOfDaysAndRest + 1) * -1);
                            DateTime dateEnd = day;
                            int numberOfWorked = 0;
                            while (dateStart <= dateEnd)
                            {
                                var employeeScaleWeek = employeeScales.FirstOrDefault(x => x.Date.Date == dateStart.Date);
                                if (employeeScaleWeek != null && employeeScaleWeek.IdSchedules != AppIdentifiers.idSchedules)
                                {
                                    numberOfWorked += 1;
                                }
                                else
                                {
                                    numberOfWorked = 0;
                                }
                                dateStart = dateStart.AddDays(1);
                            }

                            // A streak of exactly N means the next numberOfRests days must be
                            // free; any real schedule in them breaks the rule. With N = 5 and 2
                            // rests, a shift on either of the next two days breaks it.
                            if (numberOfWorked == numberOfDaysAndRest)
                            {
                                for (int i = 1; i <= numberOfRests; i++)
                                {
                                    var day1 = employeeScales.FirstOrDefault(x => x.Date.Date == day.AddDays(i).Date);
                                    if (day1 != null && day1.IdSchedules != AppIdentifiers.idSchedules)
                                    {
                                        return rule;
                                    }
                                }
                            }
                            else if (numberOfWorked > numberOfDaysAndRest)
                            {
                                return rule;
                            }
                        }
                        else if (rule.IdScalesRules == AppIdentifiers.idScalesRulesNumberOfDaysBetweenDifferentShifts)
                        {
                            var dayBefore = employeeScales.FirstOrDefault(x => x.Date.Date == day.AddDays(-1).Date);
                            if (dayBefore != null && dayBefore.IdSchedules != AppIdentifiers.idSchedules)
                            {
                                // Any change of schedule from the previous day breaks this rule;
                                // its restriction value is not read here.
                                if (employeeScaleDay.IdSchedules != dayBefore.IdSchedules)
                                {
                                    return rule;
                                }
                            }

                        }
                        else if (rule.IdScalesRules == AppIdentifiers.idScalesRulesNumberOfHoursOfRestBetweenShifts)
                        {
                            var dayBefore = day.AddDays(-1).Date;
                            var employeeScaleBeforeDay = employeeScales.FirstOrDefault(x => x.Date.Date == dayBefore.Date);
                            if (employeeScaleBeforeDay != null && employeeScaleBeforeDay.IdSchedules != AppIdentifiers.idSchedules)
                            {
                                // Restriction1 hours become minutes: with 11 hours, a previous
                                // exit at 22:00 moves the earliest allowed entry to 09:00 on this
                                // day, so an entry at 08:00 breaks the rule.
                                var minutes = Conversions.GetInt(rule.Restriction1, 0) * 60;

                                var shedule1 = AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == employeeScaleDay.IdSchedules);
                                var shedule2 = AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == employeeScaleBeforeDay.IdSchedules);

                                if (shedule1 != null && shedule2 != null)
                                {
                                    DateTime entryHour = new DateTime(day.Year, day.Month, day.Day, shedule1.EntryHour.Hour, shedule1.EntryHour.Minute, shedule1.EntryHour.Second);
                                    // The exit time is placed on the previous day and the entry
                                    // time on this day, both taken from the schedules' clock
                                    // times.
                                    DateTime exitHour = new DateTime(dayBefore.Year, dayBefore.Month, dayBefore.Day, shedule2.ExitHour.Hour, shedule2.ExitHour.Minute, shedule2.ExitHour.Second);

                                    var dtNewEntry = exitHour.AddMinutes(minutes);

                                    if (dtNewEntry.CompareTo(entryHour) > 0)
                                    {
                                        return rule;
                                    }
                                }
                            }
                        }
                        else if (rule.IdScalesRules == AppIdentifiers.idScalesRulesEmployeeBirthday)
                        {
                            var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                            if(employee != null)
                            {
                                // Only day and month are compared, so the birthday matches in any
                                // year.
                                var dateBirth = employee.DateBirthDecrypt;
                                if(dateBirth.Day == day.Day && dateBirth.Month == day.Month)
                                {
                                    return rule;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
            }
            return null;
        }
        /// <summary>
        /// Moves back to the most recent startOfWeek at midnight: a Wednesday with Monday gives
        /// diff 2 and goes back two days, while a Sunday gives 0 - 1 = -1, raised to 6, and goes
        /// back six days.
        /// </summary>
        public DateTime StartOfWeek(DateTime date, DayOfWeek startOfWeek)
        {
            int diff = date.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }

            return date.AddDays(-1 * diff).Date;
        }
        #endregion

        #region Grid Prepared
        /// <summary>
        /// Colors each grid cell from the session lists. Employee day cells are blocked, marked for
        /// absences, vacations, holidays or weekends when empty, or marked by broken rule or
        /// schedule color when filled; schedule count rows turn red or green against the required
        /// number of employees.
        /// </summary>
        protected void ASPxGridViewScales_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
        {
            try
            {
                var grid = sender as ASPxGridView;
                if (grid == null) return;

                var data = grid.GetRow(e.VisibleIndex) as ScaleServiceViewModel;
                if (data == null) return;

                // Rows without an employee are the per-schedule count rows that LoadGrid appends.
                bool isEmployeeRow = data.IdEmployee != Guid.Empty;
                // Non-day columns give AppConstants.GetMinimunDate, and that value is only used on
                // the day-column paths.
                DateTime date = GetDateFromColumn(e.DataColumn.FieldName);

                if (isEmployeeRow)
                {
                    if (e.DataColumn.FieldName.StartsWith("Day"))
                    {
                        // Days outside every assignment period of the employee are painted black
                        // on black and get a click handler that shows a message instead of
                        // assigning a schedule.
                        if (!IsDayWithinEmployeeScaleServicePeriod(data.IdEmployee, date))
                        {
                            e.Cell.BackColor = Color.Black;
                            e.Cell.ForeColor = Color.Black;
                            e.Cell.Attributes["data-blocked"] = "true";
                            e.Cell.Attributes["onclick"] = "showBlockedDayMessage(); return false;";
                            return;
                            
                        }
                        // An empty cell means no schedule is assigned that day; absences come
                        // first, then vacations, then holidays, then weekends, and only the first
                        // match sets the colors.
                        if (string.IsNullOrEmpty((e.CellValue ?? (object)"").ToString()))
                        {
                            List<AbsenceWithReasonDto> absences = new List<AbsenceWithReasonDto>();
                            List<VacationDto> vacations = new List<VacationDto>();

                            if (ASPxCheckBoxShowDetails.Checked)
                            {
                                DateTime startOfDay = date.Date;
                                DateTime endOfDay = AppConstants.GetEndDay(date.Date.AddDays(1).AddSeconds(-1));

                                var workSummaries = ScaleServiceWorkResumeList.FirstOrDefault(x => x.IdEmployee == data.IdEmployee && x.Date.Date == date.Date);
                                if (workSummaries != null)
                                {
                                    // When a work summary exists for that day, its StartOfDay and
                                    // EndOfDay replace the calendar day as the window for matching
                                    // absences and vacations.
                                    startOfDay = workSummaries.StartOfDay;
                                    endOfDay = workSummaries.EndOfDay;
                                }

                                // Matches depend only on the start time falling inside the window,
                                // so multi-day absences and vacations mark only their first day.
                                absences = ScaleServiceAbsenceWithReasonList.Where(x => x.Absence.IdEmployees == data.IdEmployee && x.Absence.StartDate >= startOfDay && x.Absence.StartDate <= endOfDay).ToList();
                                vacations = ScaleServiceVacationList.Where(x => x.IdEmployees == data.IdEmployee && x.StartDate >= startOfDay && x.StartDate <= endOfDay).ToList();
                            }
                            
                            if (absences.Count > 0)
                            {                                
                                var absence = absences.First();

                                e.Cell.BackColor = ColorTranslator.FromHtml(absence.Reason.BackColor);
                                e.Cell.ForeColor = ColorTranslator.FromHtml(absence.Reason.TextColor);
                                e.Cell.Text = absence.Reason.Code;
                            }
                            else if (vacations.Count > 0)
                            {
                                e.Cell.BackColor = ColorTranslator.FromHtml(ParametersDto.VacationsBackColor);
                                e.Cell.ForeColor = ColorTranslator.FromHtml(ParametersDto.VacationsTextColor);
                                e.Cell.Text = ParametersDto.VacationsCode;
                            }
                            else if (Core.VerifyHolidays(date, data.IdEmployee))
                            {
                                e.Cell.BackColor = ColorTranslator.FromHtml(ParametersDto.HolidaysBackColor);
                                e.Cell.ForeColor = ColorTranslator.FromHtml(ParametersDto.HolidaysTextColor);
                            }
                            else if (date.DayOfWeek == DayOfWeek.Sunday || date.DayOfWeek == DayOfWeek.Saturday)
                            {
                                e.Cell.BackColor = ColorTranslator.FromHtml(ParametersDto.WeekendsBackColor);
                                e.Cell.ForeColor = ColorTranslator.FromHtml(ParametersDto.WeekendsTextColor);
                            }
                        }
                        else
                        {
                            // Filled cells are checked against the service's rules first; a broken
                            // rule overrides the schedule's own colors and adds a thick red border
                            // and a tooltip with the rule description.
                            var scaleRule = DayHasBrokenRules(date, data.IdEmployee);
                            if (scaleRule != null)
                            {
                                var rule = AuxiliarTables.ScaleRules.FirstOrDefault(x => x.IdScalesRules == scaleRule.IdScalesRules);
                                if (rule != null)
                                {
                                    e.Cell.BackColor = ColorTranslator.FromHtml(scaleRule.BackColor);
                                    e.Cell.ForeColor = ColorTranslator.FromHtml(scaleRule.TextColor);
                                    e.Cell.ToolTip = rule.Description;
                                    e.Cell.BorderColor = Color.Red;
                                    e.Cell.BorderWidth = 3;
                                }
                            }
                            else
                            {
                                // The schedule is found by the abbreviation shown in the cell, so
                                // when two schedules share an abbreviation the first one's colors
                                // are used.
                                var ssh = this.ScaleServiceScheduleViewModelList.FirstOrDefault(x => x.Abbreviation == (e.CellValue ?? (object)"").ToString());
                                if (ssh != null)
                                {
                                    e.Cell.BackColor = ColorTranslator.FromHtml(ssh.BackColor);
                                    e.Cell.ForeColor = ColorTranslator.FromHtml(ssh.TextColor);
                                }
                            }
                        }

                        // Every non-blocked day cell, empty or filled, sends the employee id and
                        // the day as yyyy-MM-dd to the client function assignSchedule.
                        e.Cell.Attributes["onclick"] = $"assignSchedule('{data.IdEmployee}', '{date:yyyy-MM-dd}')";
                    }
                    else if (e.DataColumn.FieldName == "NHoras")
                    {
                        e.Cell.BackColor = Color.Gray;
                        e.Cell.ForeColor = Color.White;

                        // The monthly-hours rule, when the service has one, highlights the hours
                        // cell like a broken day rule.
                        var scaleServiceRule = this.ScaleServiceRuleList.FirstOrDefault(x=>x.IdScalesRules == AppIdentifiers.idScalesRulesNumberMonthHours);
                        if(scaleServiceRule != null)
                        {
                            double value = Conversions.GetDouble(scaleServiceRule.Restriction1, 0);
                            // Restriction1 is in hours, so it is multiplied by 60 before being
                            // compared with total minutes, as the other hour rules do.
                            if (data.MonthHours.TotalMinutes > value * 60)
                            {
                                e.Cell.BackColor = ColorTranslator.FromHtml(scaleServiceRule.BackColor);
                                e.Cell.ForeColor = ColorTranslator.FromHtml(scaleServiceRule.TextColor);
                                e.Cell.BorderColor = Color.Red;
                                e.Cell.BorderWidth = 3;
                                e.Cell.ToolTip = AuxiliarTables.ScaleRules.FirstOrDefault(x => x.IdScalesRules == scaleServiceRule.IdScalesRules)?.Description ?? string.Empty;
                            }
                        }

                    }
                    else
                    {
                        e.Cell.BackColor = Color.Gray;
                        e.Cell.ForeColor = Color.White;
                    }
                }
                else
                {
                    e.Cell.BackColor = Color.LightGray;
                    e.Cell.ForeColor = Color.Black;

                    if (e.DataColumn.FieldName.StartsWith("Day"))
                    {
                        var schedule = this.ScaleServiceScheduleViewModelList.FirstOrDefault(x => x.IdSchedules == data.IdSchedules);
                        // Only days where the schedule is allowed are judged; other days in a
                        // count row keep the light gray background.
                        if (schedule != null && this.IsDayOnService(data.IdSchedules, date))
                        {   
                            // The cell holds the number of employees on that schedule that day;
                            // fewer than NumberOfEmpl turns it red, otherwise green.
                            if (Conversions.GetInt(e.CellValue, 0) < schedule.NumberOfEmpl)
                            {
                                e.Cell.BackColor = Color.Red;
                                e.Cell.ForeColor = Color.Black;
                            }
                            else
                            {
                                e.Cell.BackColor = Color.Green;
                                e.Cell.ForeColor = Color.Black;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Replaces the generated day columns with one per day of the period, each bound to DayN
        /// and captioned with the day of the month. A period starting on the 30th of a 31-day month
        /// gives captions 30, 31, 1 for Day1 to Day3.
        /// </summary>
        private void CreateDayColumns(int totalDays)
        {
            // At most 200 day columns are created; days beyond that get no column, and SetDayValue
            // skips any DayN property that does not exist.
            if (totalDays > 200) totalDays = 200;

            List<GridViewColumn> columnsToRemove = new List<GridViewColumn>();
            foreach (GridViewColumn column in ASPxGridViewScales.Columns)
            {
                int day;
                // Only columns named "day" followed by an integer, in any case, are removed, so
                // fixed columns survive a rebuild.
                if (column.Name != null && column.Name.StartsWith("day", StringComparison.OrdinalIgnoreCase) &&
                    column.Name.Length > 3 && int.TryParse(column.Name.Substring(3), out day))
                {
                    columnsToRemove.Add(column);
                }
            }
            foreach (GridViewColumn col in columnsToRemove)
            {
                ASPxGridViewScales.Columns.Remove(col);
            }

            int insertIndex = -1;
            for (int i = 0; i < ASPxGridViewScales.Columns.Count; i++)
            {
                if (ASPxGridViewScales.Columns[i].Name == "name")
                {
                    insertIndex = i + 1;
                    break;
                }
            }
            // Without a column named "name", day columns are inserted at index 2.
            if (insertIndex == -1)
            {
                insertIndex = 2;
            }

            DateTime start = ScaleServicePlanningStartDate;
            // Columns are inserted from the last day to the first at the same index, so each new
            // one pushes the later ones right and they end up in ascending order after the name
            // column.
            for (int i = totalDays; i >= 1; i--)
            {
                GridViewDataTextColumn newColumn = new GridViewDataTextColumn();
                newColumn.Width = 40;
                int dayNumber = start.AddDays(i - 1).Day;
                newColumn.Caption = dayNumber.ToString();
                newColumn.FieldName = string.Format("Day{0}", i);
                newColumn.Name = string.Format("day{0}", i);
                newColumn.ReadOnly = true;
                newColumn.Visible = true;
                ASPxGridViewScales.Columns.Insert(insertIndex, newColumn);
            }
        }
        /// <summary>
        /// Checks the unfiltered assignment list so any of the employee's assignment periods
        /// counts, with both ends inclusive on whole days; when that list is null every day is
        /// allowed, and an employee with no records is never allowed.
        /// </summary>
        private bool IsDayWithinEmployeeScaleServicePeriod(Guid idEmployee, DateTime date)
        {
            if (EmployeeScaleServiceListOriginal == null)
                return true;

            DateTime dateToCheck = date.Date;

            return EmployeeScaleServiceListOriginal.Any(entry =>
            {
                if (entry.IdEmployees == idEmployee)
                {
                    return dateToCheck >= entry.StartDate.Date &&
                           dateToCheck <= entry.EndDate.Date;
                }
                return false;
            });
        }
        /// <summary>
        /// Turns a column field name into a date: "Day5" gives the period start plus four days.
        /// Names that do not start with "Day" or have no number after it give
        /// AppConstants.GetMinimunDate.
        /// </summary>
        private DateTime GetDateFromColumn(string columnName)
        {
            if (!columnName.StartsWith("Day", StringComparison.OrdinalIgnoreCase))
            {
                return AppConstants.GetMinimunDate();
            }

            int dayNumber;
            if (!int.TryParse(columnName.Substring(3), out dayNumber))
            {
                return AppConstants.GetMinimunDate();
            }

            DateTime date = ScaleServicePlanningStartDate.AddDays(dayNumber - 1);
            return date.Date;
        }
        #endregion

        #region Grid Events
        /// <summary>
        /// Handles a single cell edit sent from the client. It parses the JSON parameters, saves
        /// through SaveScale, rebuilds the rows only when the result is "1" so counts and totals
        /// refresh, and returns the code to the client in cpResult.
        /// </summary>
        protected void gridEditScale_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            var grid = sender as ASPxGridView;

            // Without a valid session the cached lists are not available, so the callback returns
            // without saving or setting cpResult.
            if (!EnsureSessionForGridCallback() || grid == null)
                return;

            try
            {
                // The parameters are expected to be a JSON object with string values for
                // idSchedule, idEmployee and date; a missing key or an unparsable value throws and
                // is answered below.
                var parameters =
                   JsonConvert.DeserializeObject<Dictionary<string, string>>(e.Parameters);

                Guid idSchedule = Guid.Parse(parameters["idSchedule"]);
                Guid idEmployee = Guid.Parse(parameters["idEmployee"]);
                DateTime date = DateTime.Parse(parameters["date"]);

                string result = this.SaveScale(idSchedule, idEmployee, date);

                if (result == "1")
                    LoadGrid();

                grid.JSProperties["cpResult"] = result;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Erro no CustomCallback", ex);
                // "-99" tells the client that parsing or saving threw an exception; SaveScale
                // gives the same answer when a delete fails.
                grid.JSProperties["cpResult"] = "-99";
            }
        }
        #endregion
    }
}
