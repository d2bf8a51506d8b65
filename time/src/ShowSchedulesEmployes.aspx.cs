/*
 * Shows the employees assigned to a chosen daily plan on a chosen date. The result is kept in
 * ShowSchedulesEmployesList. Page_Load fills the date and the plan combo only on the first
 * request, and on each postback or callback it rebinds the grid from the stored list.
 * Button1_Click replaces the list and rebinds.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using track.application.Logic;
using track.application.ViewModels;

using track.domain.Helpers;

using track.resources.Resources;

using domain = track.domain;
using Resources = track.resources.Resources;


public partial class ShowSchedulesEmployes : BasePageExtended
{
    public List<EmployeViewModel> ShowSchedulesEmployesList
    {
        // Reads and writes go through GetSessionValue and SetSessionValue under the key
        // "ShowSchedulesEmployesList", taken from nameof.
        get { return GetSessionValue<List<EmployeViewModel>>(nameof(ShowSchedulesEmployesList)); }
        set { SetSessionValue(nameof(ShowSchedulesEmployesList), value); }
    }

    /// <summary>
    /// Controlo de navegação na página
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(domain.AppIdentifiers.idFunctionstimetrackPortalSchedulesEmployees))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ConsultPlanDaily", "");

            LoadInitialData();
        }
        else
        {
            // Before the first consult the grid binds to whatever that stored value already holds.
            BindGridView();
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ShowSchedulesEmployesList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Load language resources
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.ConsultPlanDaily);
        SetActiveMenuItems("ParentSchedules", "ConsultPlanDaily");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Localization.Resx.ConsultPlanDaily;
        ASPxLabelSchedule.Text = Resources.Localization.Resx.DailyPlan + ":";
        ASPxLabelDate.Text = Resources.Localization.Resx.Date + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;

    }

    private void LoadInitialData()
    {
        // The date defaults to the server's current time, and the combo lists only
        // ScheduleEnabledList.
        ASPxDateEdit.Date = DateTime.Now;

        ASPxComboBoxSchedules.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScheduleEnabledList;
        ASPxComboBoxSchedules.DataBind();
    }

    /// <summary>
    /// Load application list using selected parameters to filter.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Without a selected plan, an alert of type "w" is shown and the stored list keeps its
        // previous contents.
        if (ASPxComboBoxSchedules.SelectedItem == null)
        {
            ShowAlertBox(Resources.Localization.Resx.ChooseTime, "w");
            return;
        }

        // The list is stored first. MergeEmployee then works on the value read back through the
        // property, and the grid is rebound after it.
        ShowSchedulesEmployesList = TimeTrackLogic.Logic.ScheduleRepository.GetEmployeesOnScheduleOnDate(ASPxDateEdit.Date, Conversions.GetGuid(ASPxComboBoxSchedules.Value));

        MergeEmployee(ShowSchedulesEmployesList);
        BindGridView();
    }
}
