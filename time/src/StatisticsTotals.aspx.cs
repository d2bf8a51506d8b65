/*
 * Shows statistics totals over a date range. GetTable checks the range, saves it as the user's
 * filter dates, reads the stored statistics for the range and builds total rows filtered by the
 * selected departments and the radio-button category. The saved dates fill the pickers on the next
 * first load, and the rows are kept in session so postbacks rebind the grid without a query.
 * Unlike the single-day page, GetTable never computes missing statistics; only the recalculate
 * button runs that calculation before reading.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.Helpers;
using track.domain;
using track.domain.Entities;
using track.application.ViewModels;
using track.application.Dtos.Aggregates;
using track.resources.Resources.Localization;

public class StatisticsTotals : BasePageExtended
{
    #region Controls

    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonRecalc;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelDepartment;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    #endregion

    #region Properties

    /// <summary>
    /// Rows from the last successful GetTable; Page_Load rebinds them on every postback or
    /// callback.
    /// </summary>
    public List<StatisticsTotalsViewModel> StatisticsTotalsViewModelList
    {
        get => GetSessionValue<List<StatisticsTotalsViewModel>>("StatisticsTotalsViewModelList");
        set => SetSessionValue("StatisticsTotalsViewModelList", value);
    }

    #endregion

    #region Page Load
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalStatisticsTotals))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("StatisticsTotals", "");

            // GetTable writes these filter dates back, so the last valid range reappears on the
            // next first load.
            ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
            // When the role's OnlyIsDataBool is set, the department tree and its label are hidden.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartment.Visible = false;
            }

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
        PageHeaderLabel.Text = Resx.StatisticsTotals;
        UpdateBreadcrumbText(Resx.Time, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentTime", "StatisticsTotals");
        //GridView
        ConfigureGridResources(ASPxGridView1);

        ASPxLabelDepartment.Text = Resx.Department + ":";
        ASPxLabelStartDate.Text = Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resx.EndDate + ":";
        ASPxLabelFilter.Text = Resx.Filter + ":";
        ASPxButtonRecalc.Text = Resx.Recalculate;
        ASPxButtonConsult.Text = Resx.Consult;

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
        ASPxGridView1.Columns["date"].Caption = Resx.Date;
        ASPxGridView1.Columns["type"].Caption = Resx.Type;
        ASPxGridView1.Columns["quantity"].Caption = Resx.Quantity;
        // Guarded so a grid without summary items does not throw; the first summary shows the
        // localized "Total" word before its value.
        if (ASPxGridView1.TotalSummary.Count > 0)
        {
            ASPxGridView1.TotalSummary[0].DisplayFormat = Resx.Total + ": {0}";
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = StatisticsTotalsViewModelList;
        ASPxGridView1.DataBind();
    }

    private void GetTable()
    {
        // A start after the end shows an error, moves focus to the end date and leaves the grid
        // and the stored filter dates as they were.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
            ASPxDateEditEndDate.Focus();
            return;
        }

        // Saved only after validation, so an invalid range never becomes the default.
        Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        var selectedDeparment = new HashSet<Guid>(SelectionTree.GetSelectedDepartments());
        var typeOfFilter = StatisticsQueryHelper.NormalizeFilterIndex(Convert.ToInt32(ASPxRadioButtonList.Value));
        // .Date drops the time part, so both ends of the range are whole days.
        var allStatistics = Logic.ReportRepository.GetStatisticListDtoByDateRange(ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date);

        StatisticsTotalsViewModelList = StatisticsQueryHelper.BuildTotalRows(allStatistics, typeOfFilter, EmployeeDetails.EmployeeList, selectedDeparment);
        BindGridView();
    }

    #endregion

    #region Events
    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        // Runs the statistics calculation before reading, so the totals reflect freshly computed
        // figures.
        Core.calcStatistics();

        GetTable();
    }

    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }
    #endregion
}
