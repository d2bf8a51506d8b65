/*
 * Shows a month-by-day schedule grid for the employees chosen in a selection tree. The first
 * request fills the year and month combos and stores an empty view model in session. Clicking the
 * button fetches the month's schedules into that session model and binds the grid to its
 * employees. Every later postback or callback rebinds the grid from session, and HtmlRowCreated
 * writes each employee's day values and colors into the matching day cells.
 */
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;

using System.Web.UI.WebControls;
using time.track.portal;
using track.application.ReportViewModel;
using track.domain.Helpers;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.infrastructure.logging;
using DataTable = System.Data.DataTable;
using track.domain;
using track.domain.Entities;

public partial class ReportSchedulesMonthWithTotals : BasePageExtended
{
    #region Properties
    /// <summary>
    /// Backed by session state under the key "ReportSchedulesMonthWithTotalsList", so the report
    /// survives postbacks. BindGridView and HtmlRowCreated both read it.
    /// </summary>
    public ScheduleByMonthReportViewModel ReportSchedulesMonthWithTotalsList
    {
        get { return GetSessionValue<ScheduleByMonthReportViewModel>("ReportSchedulesMonthWithTotalsList"); }
        set { SetSessionValue("ReportSchedulesMonthWithTotalsList", value); }
    }
    #endregion 

    #region Load Page
    /// <summary>
    /// Rebinding on postbacks and callbacks keeps the grid's data in place for paging, sorting and
    /// row events, which would otherwise find no data source.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportSchedulesMonthWithTotals))
            return;


        loadLanguageResources();
       
        if (!IsCallback && !IsPostBack)
        {

            AddViewPageAudit("HoursPerMonth");
            InitData();
        }
        else
        {
            // Fix bind ged gridview control after postbacks
            BindGridView();
        }

    }
    private void BindGridView()
    {
        ASPxGridView1.DataSource = ReportSchedulesMonthWithTotalsList.Employees;
        ASPxGridView1.DataBind();
    }
    #endregion

    #region Methods
    private void loadLanguageResources()
    {

        //Atualiza o breadcrumb
        UpdateBreadcrumbText(Resx.Schedules, Resx.HoursPerMonth);

        //Troca o menu ativo
        SetActiveMenuItems("ParentSchedules", "HoursPerMonth");

        PageHeaderLabel.Text = Resx.HoursPerMonth;

        ASPxLabelMonth.Text = Resx.Month + ":";
        ASPxLabelEmployees.Text = Resx.Employees + ":";
        ASPxLabelYear.Text = Resx.Year + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    /// <summary>
    /// For a data-only role the employee tree, its node dropdown and its label are hidden, and
    /// GetSelectedNodesReportByRole supplies the selection by role.
    /// </summary>
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployees.Visible = false;
        }

        LoadDataComboBoxYear();
        LoadComboMonth();

        // Starts with empty lists so the first BindGridView after a postback has a non-null
        // Employees list to bind.
        ReportSchedulesMonthWithTotalsList =
            new ScheduleByMonthReportViewModel()
            {
                Month = DateTime.Now.Month,
                Year = DateTime.Now.Year,
                Employees = new List<ScheduleByMonthReportEmployeeViewModel>(),
                Reasons = new List<SchedulesReportReasonViewModel>(),
                Schedules = new List<SchedulesReportScheduleViewModel >()
            };
    }
    #endregion

    #region Events
    protected void ButtonGerar_Click(object sender, System.EventArgs e) 
    {
        var selectedNodes = SelectionTree.GetSelectedNodesReportByRole();

        if (selectedNodes.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        var year = track.domain.Helpers.Conversions.GetInt(ASPxComboBoxYear.SelectedItem.Value);
        var month = track.domain.Helpers.Conversions.GetInt(ASPxComboBoxMonth.SelectedItem.Value);

        // Columns Day29 to Day31 are shown only if the month has that many days. For February
        // 2023, w is 28, so all three are hidden; for February 2024, w is 29, so only Day29 is
        // shown.
        var w = DateTime.DaysInMonth(year, month);

        for (var d = 29; d <= 31; d++)
        {
            var colName = string.Format("Day{0}", d);
            ASPxGridView1.Columns[colName].Visible = d <= w;
        }

        // A null result becomes an empty model for the chosen month and year, so the
        // Employees.Count check below cannot fail on null.
        ReportSchedulesMonthWithTotalsList = ReportsManager.Schedule.GetScheduleByMonthReport(selectedNodes, year, month, false, true, 1, false)
            ?? new ScheduleByMonthReportViewModel()
            {
                Month = month,
                Year = year,
                Employees = new List<ScheduleByMonthReportEmployeeViewModel>(),
                Reasons = new List<SchedulesReportReasonViewModel>(),
                Schedules = new List<SchedulesReportScheduleViewModel >()
            };
        
        // The empty model is still stored in session, so the next postback binds an empty grid.
        if (ReportSchedulesMonthWithTotalsList.Employees.Count == 0)
        {
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        BindGridView();

    }

    /// <summary>
    ///     Método que carrega os meses dos períodos a gerar o relatório
    /// </summary>
    private void LoadComboMonth()
    {


        ASPxComboBoxMonth.DataSource = MonthDto.GetData();
        ASPxComboBoxMonth.DataBind();

        // The combos default to the current month and year, matching the initial view model from
        // InitData.
        ASPxComboBoxMonth.Value = DateTime.Now.Month;

    }

    /// <summary>
    ///     Método que carrega os anos dos períodos a gerar o relatório
    /// </summary>
    private void LoadDataComboBoxYear()
    {
        // YearDto.GetData is given 2010 and 2050 as the bounds of the selectable years.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();

        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {

        try
        {

            // Rows whose key is null or not a Guid are left as rendered.
            if (e.KeyValue != null && Guid.TryParse(e.KeyValue.ToString(), out Guid idEmployee))
            {

                var employeeDay = ReportSchedulesMonthWithTotalsList.Employees.Find(x => x.IdEmployee == idEmployee);
                if (employeeDay != null)
                {
                    foreach (var d in employeeDay.Days)
                    {
                        // Builds a two-digit column name, so day 5 maps to "Day05". Days with no
                        // matching data column are skipped.
                        var colName = string.Format("Day{0:00}", d.Day);
                        var column = ASPxGridView1.Columns[colName] as GridViewDataColumn;
                        if (column != null)
                        {
                            var tableCell = e.Row.Cells[column.VisibleIndex];
                            if (tableCell != null)
                            {
                                tableCell.Text = d.Value;
                                tableCell.Style.Add("color", d.ForegroundColor);
                                tableCell.Style.Add("background-color", d.BackgroundColor);
                            }
                        }

                    }
                }

            }
        }
        catch (Exception exception)
        {
            // Errors are logged with an empty message and the row keeps whatever cells were
            // already filled.
            AppLog.Log.Error("", exception);
        }

    }

   #endregion  

}
