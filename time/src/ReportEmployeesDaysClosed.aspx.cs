/*
 * Shows a session-held report of employees' days, filtered by date range and, when ticked, to
 * closed days only. The consult button stores the chosen dates in EmployeeDetails and fetches the
 * list through ReportsManager.Employee.GetEmployeesDaysClosedReport. It keeps the list in session,
 * so every later postback or callback rebinds the grid from session without querying again. Users
 * whose role has OnlyIsDataBool set cannot pick employees; their own IdEmployeeList is used
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Logic;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;
using track.application.Helpers;
using track.infrastructure.logging;
using track.infrastructure.reporting;
using DevExpress.Web.ASPxTreeList;
using track.application.Dtos.Helpers;
using System.Security.Cryptography;


public partial class ReportEmployeesDaysClosed : BasePageExtended
{
    #region "Properties"
    public List<EmployeesDaysClosedReportViewModel> ReportEmployeesDaysClosedList
    {
        // The list lives in session under a fixed key, so it survives postbacks.
        get { return GetSessionValue<List<EmployeesDaysClosedReportViewModel>>("ReportEmployeesDaysClosedList"); }
        set { SetSessionValue("ReportEmployeesDaysClosedList", value); }
    }
    #endregion
    #region Events

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess()) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DaysClosed");
            
            // The selector is hidden because these users' report always uses their own employee
            // list.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }
            
            // The date pickers start from the range kept in EmployeeDetails, which
            // ASPxButtonConsult_Click updates.
            ASPxDateEditStartDate.Date = this.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = this.EmployeeDetails.EndDateFilters;
        }
        else
            BindGridView();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.Days + " " + Resx.Validated.ToLower());
        SetActiveMenuItems("ParentEmployees", "DaysClosed");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.Days + " " + Resx.Validated.ToLower();
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;        
    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesDaysClosedList;
        ASPxGridView1.DataBind();
    }

    #endregion

    #region Methods

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Saving the range first means it is kept even when the report returns no rows.
        Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        ReportEmployeesDaysClosedList = ReportsManager.Employee.GetEmployeesDaysClosedReport(Logic.EmployeeDetails.Role.OnlyIsDataBool ? this.EmployeeDetails.IdEmployeeList : this.SelectionTree.GetSelectedEmployees(), ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, ASPxCheckBoxOnlyDaysClosed.Checked);
        // On an empty or null result the alert shows and the grid is rebound to the empty result.
        if (ReportEmployeesDaysClosedList == null || ReportEmployeesDaysClosedList.Count == 0)
        {
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            BindGridView();
            return;
        }

        BindGridView();
    }

    #endregion   
}
