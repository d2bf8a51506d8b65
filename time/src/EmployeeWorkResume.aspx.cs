/*
 * Shows a per-employee monthly summary of minimum, effective, extra and balance hours. The first
 * load sets up the department tree and the year and month combos; a button click or a change of
 * month or year calls LoadData. LoadData works out the month's interval and fetches the work
 * resumes of all selected employees in one query. It adds up each employee's records into one row,
 * stores the rows in session and binds them. Postbacks rebind the session list so the grid keeps
 * its data.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using System.Linq;

public partial class EmployeeWorkResume : BasePageExtended
{
    /// <summary>
    /// Session-backed result list, replaced by InitData (empty) and LoadData, and read by
    /// BindGridView.
    /// </summary>
    public List<EmployeeWorkResumeViewModel> EmployeeWorkResumeList
    {
        get => GetSessionValue<List<EmployeeWorkResumeViewModel>>("EmployeeWorkResumeList");
        set => SetSessionValue("EmployeeWorkResumeList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalMonthResume)) return;
        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MonthSummary");
            InitData();
        }
        else
        {
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.MonthSummary);
        SetActiveMenuItems("ParentTime", "MonthSummary");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.MonthSummary;
        ASPxLabelDepartamento.Text = $"{Resx.Department}:";
        ASPxLabelYear.Text = $"{Resx.Year}:";
        ASPxLabel000.Text = $"{Resx.Month}:";
        ASPxButtonConsult.Text = Resx.Consult;
    }

    private void InitData()
    {
        EmployeeWorkResumeList = new List<EmployeeWorkResumeViewModel>();

        // For data-only roles the department tree and its dropdown are hidden, since their
        // employee selection comes from the role.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelDepartamento.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }
        else
        {
            SelectionTree.TreeDeps.Visible = true;
            ASPxLabelDepartamento.Visible = true;
            SelectionTree.DdNodes.Visible = true;
        }

        LoadComboYear();
        LoadComboMonth();
    }

    /// <summary>
    /// The year combo offers 2010 to 2050 and defaults to the current year. The month combo
    /// likewise defaults to the current month.
    /// </summary>
    private void LoadComboYear()
    {
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }

    private void LoadComboMonth()
    {
        ASPxComboBoxMonth.DataSource = MonthDto.GetData();
        ASPxComboBoxMonth.DataBind();
        ASPxComboBoxMonth.Value = DateTime.Now.Month;
    }

    /// <summary>
    /// Builds one summary row per selected employee with data in the chosen month, then binds the
    /// grid. When no employee is selected, it binds an empty list and warns.
    /// </summary>
    private void LoadData()
    {
        var employeeWorkResumeViewModelList = new List<EmployeeWorkResumeViewModel>();

        // An unreadable combo value falls back to the current year or month. The month always
        // starts on day 1.
        var startDay = new DateTime(Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year), Conversions.GetInt(ASPxComboBoxMonth.Value, DateTime.Now.Month), 1);
        var finishDay = startDay.AddMonths(1);
        finishDay = finishDay.AddDays(-1);

        startDay = startDay.AddHours(-startDay.Hour);
        startDay = startDay.AddMinutes(-startDay.Minute);
        startDay = startDay.AddMinutes(-startDay.Second);

        finishDay = finishDay.AddHours(-finishDay.Hour);
        finishDay = finishDay.AddMinutes(-finishDay.Minute);
        finishDay = finishDay.AddMinutes(-finishDay.Second);

        // Moves the finish to the last second of the month's last day. For month 2 of a leap year:
        // day 1 plus one month, minus one day, gives day 29; plus one day minus one second gives
        // day 29 at 23:59:59.
        finishDay = finishDay.AddDays(1);
        finishDay = finishDay.AddSeconds(-1);

        var idEmployeeList = SelectionTree.GetSelectedEmployeesByRole();

        if (idEmployeeList.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            EmployeeWorkResumeList = employeeWorkResumeViewModelList;
            BindGridView();
            return;
        }

        // One query covers every employee and the whole interval. Extra hours are then fetched for
        // all returned work resume ids at once and grouped by id, so the per-employee loop makes
        // no further queries.
        var source = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(idEmployeeList, startDay, finishDay, false,false,false,false,false,false,false);
        var extraHoursByWorkResume = WorkResumeDisplayHoursHelper.GroupByWorkResume(
            TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeExtraHoursListDto(
                source.Select(x => x.WorkResume.IdWorkResume).ToList()));
        var parameters = TimeTrackLogic.Logic.Parameters.ParametersDto;

        foreach (var idEmployee in idEmployeeList)
        {
            var employeeWorkResumeList = source.Where(x => x.WorkResume.IdEmployee == idEmployee).ToList();

            // Employees with no work resume in the interval get no row at all.
            if (employeeWorkResumeList == null || employeeWorkResumeList.Count == 0)
                continue;

            bool closed = false;
            bool employeesCanViewFechamento = false;

            // The Closed and ClosedToEmployees flags end up taken from the last record in the
            // employee's list.
            foreach (var workResume in employeeWorkResumeList)
            {
                closed = workResume.WorkResume.Closed;
                employeesCanViewFechamento = workResume.WorkResume.ClosedToEmployees;
            }

            // The sum uses the grouped extra hours and the system parameters. Each total is then
            // formatted as hour text for the grid.
            var summedHours = WorkResumeDisplayHoursHelper.Sum(employeeWorkResumeList.Select(x => x.WorkResume), extraHoursByWorkResume, parameters);

            var minWorkHoursStr = DateTimeHelper.TimeSpanToHourFormat(summedHours.MinWorkHours);
            var efectiveWorkHoursStr = DateTimeHelper.TimeSpanToHourFormat(summedHours.EffectiveWorkHours);
            var extraHourStr = DateTimeHelper.TimeSpanToHourFormat(summedHours.ExtraHours);
            var balanceHourStr = DateTimeHelper.TimeSpanToHourFormat(summedHours.BalanceHours);

            var dto = new EmployeeWorkResumeViewModel
            {
                IdEmployee = idEmployee,
                MinWorkHours = minWorkHoursStr,
                EfectiveWorkHours = efectiveWorkHoursStr,
                ExtraHours = extraHourStr,
                BalanceHours = balanceHourStr,
                Closed = closed,
                ClosedToEmployees = employeesCanViewFechamento
            };

            employeeWorkResumeViewModelList.Add(dto);
        }

        MergeEmployee(employeeWorkResumeViewModelList);

        EmployeeWorkResumeList = employeeWorkResumeViewModelList;
        // The list is stored even when empty, so the grid clears and an info alert explains why.
        if (employeeWorkResumeViewModelList.Count == 0)
        {
            ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }

        BindGridView();
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = EmployeeWorkResumeList;
        ASPxGridView1.DataBind();
    }

    protected void ButtonLoad_Click(object sender, EventArgs e)
    {
        LoadData();
    }
    /// <summary>
    /// Changing month or year reloads at once, without waiting for the Consult button.
    /// </summary>
    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadData();
    }
    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadData();
    }
}
