/*
 * Shows per-employee statistics for one day. GetTable reads the stored statistics for the picked
 * date, computes them once when today's are missing, and builds grid rows filtered by the selected
 * departments and the radio-button category. The rows are kept in session so postbacks rebind the
 * grid without a query, while each filter change, the consult button and the recalculate button
 * run GetTable again.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.application.ViewModels;
using track.application.Dtos.Aggregates;
using track.resources.Resources.Localization;

public class StatisticsList : BasePageExtended
{
    #region Controls

    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonRecalc;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelDepartment;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelDate;
    protected ASPxDateEdit ASPxDateEditDate;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    #endregion

    #region Properties

    public List<StatisticsListViewModel> StatisticsViewModelList
    {
        get => GetSessionValue<List<StatisticsListViewModel>>("StatisticsViewModelList");
        set => SetSessionValue("StatisticsViewModelList", value);
    }

    #endregion


    #region Page Load
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalStatistics))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Statistics", "");

            ASPxDateEditDate.Date = DateTime.Now;
            // The picker cannot go past the end of today.
            ASPxDateEditDate.MaxDate = AppConstants.GetEndDay(DateTime.Now);
            GetTable();
        }
        else
        {
            BindGridView();
        }
    }

    #endregion

    #region Functions

    private void loadLanguageResources()
    {
        //Titulos
        PageHeaderLabel.Text = Resx.Statistics;
        UpdateBreadcrumbText(Resx.Time, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentTime", "Statistics");
        //GridView
        ConfigureGridResources(ASPxGridView1);
        // Items 0 to 8 are set here, so the list needs at least nine items.
        ASPxRadioButtonList.Items[0].Text = Resx.AllM;
        ASPxRadioButtonList.Items[1].Text = Resx.AtWork;
        ASPxRadioButtonList.Items[2].Text = Resx.Delayed;
        ASPxRadioButtonList.Items[3].Text = Resx.AbsentToWork;
        ASPxRadioButtonList.Items[4].Text = Resx.IsPaused;
        ASPxRadioButtonList.Items[5].Text = Resx.Vacations;
        ASPxRadioButtonList.Items[6].Text = Resx.Absences;
        ASPxRadioButtonList.Items[7].Text = Resx.ExtraHours;
        ASPxRadioButtonList.Items[8].Text = Resx.OthersM;
        ASPxGridView1.Columns["type"].Caption = Resx.Type;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = StatisticsViewModelList;
        ASPxGridView1.DataBind();
    }

    private void GetTable()
    {
        var date = ASPxDateEditDate.Date.Date;

        // Emptied first so each early return below binds an empty grid instead of the previous
        // result.
        StatisticsViewModelList = new List<StatisticsListViewModel>();

        var dto = Logic.ReportRepository.GetStatisticListDtoByDate(date);

        // A past date without stored statistics just shows an empty grid; only today's are
        // computed on demand.
        if (dto == null && date != DateTime.Now.Date)
        {
            BindGridView();
            return;
        }

        if (dto == null)
        {
            // One calculation and one retry; if there is still nothing, the grid stays empty.
            Core.calcStatistics();
            dto = Logic.ReportRepository.GetStatisticListDtoByDate(date);

            if (dto == null)
            {
                BindGridView();
                return;
            }
        }

        var selectedDeparment = new HashSet<Guid>(SelectionTree.GetSelectedDepartments());
        // The raw radio value goes through NormalizeFilterIndex before BuildEmployeeRows applies
        // it with the department set.
        var typeOfFilter = StatisticsQueryHelper.NormalizeFilterIndex(Convert.ToInt32(ASPxRadioButtonList.Value));

        StatisticsViewModelList = StatisticsQueryHelper.BuildEmployeeRows(dto, typeOfFilter, EmployeeDetails.EmployeeList, selectedDeparment);

        BindGridView();
    }

    #endregion

    #region Events
    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        // Runs the statistics calculation before reading, whatever date is picked.
        Core.calcStatistics();

        GetTable();
    }

    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxDateEditDate_DateChanged(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }
    #endregion
}
