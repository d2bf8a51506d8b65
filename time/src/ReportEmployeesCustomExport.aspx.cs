/*
 * Runs the employees custom export report and shows its rows in a grid. The result list is kept in
 * session under a fixed key, so Page_Load can rebind it on postbacks and callbacks. First load
 * only records an audit entry and hides the tree for OnlyIsDataBool roles. Consult fetches the
 * report for the allowed or selected employees, stores it and binds it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using track.application.Models;
using track.domain;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class ReportEmployeesCustomExport : BasePageExtended
{
    public List<EmployeesCustomExportReportViewModel> ReportEmployeesCustomExportList
    {
        // This is backed by session state and stays null until the first consult.
        get => GetSessionValue<List<EmployeesCustomExportReportViewModel>>("ReportEmployeesCustomExportList");
        set => SetSessionValue("ReportEmployeesCustomExportList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess()) return;
        // Labels are set on every request, not only on first load.
        loadLanguageResources();

        if (!this.IsCallback && !this.IsPostBack)
        {
            AddViewPageAudit("CustomExport", "");

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }
        }
        else
        {
            // This rebind happens before any click handler runs, so during a consult the grid is
            // bound twice: first with the old list, then with the new one.
            BindGridView();
        }
    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesCustomExportList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.CustomExport);

        SetActiveMenuItems("ParentEmployees", "CustomExport");

        //Set Language Properties
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.CustomExport;

        ASPxLabelDepartamento.Text = Resx.Employees + ":";

        ASPxButton2.Text = Resx.Consult;
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // OnlyIsDataBool roles get EmployeeDetails.IdEmployeeList instead of the tree selection,
        // since their tree is hidden on first load.
        ReportEmployeesCustomExportList = ReportsManager.Employee.GetEmployeesCustomExportReport(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool 
                ? EmployeeDetails.IdEmployeeList 
                : SelectionTree.GetSelectedEmployees());

        // On an empty result the alert shows and the grid is rebound to the empty result.
        if (ReportEmployeesCustomExportList == null || ReportEmployeesCustomExportList.Count == 0)
        {
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            BindGridView();
            return;
        }

        BindGridView();
    }
}
