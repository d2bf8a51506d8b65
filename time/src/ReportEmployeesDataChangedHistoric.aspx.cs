/*
 * Shows a grid of the employee data change history to users who pass the base access check. The
 * first GET records a page-view audit and fetches the history from the reports manager into
 * session. Postbacks and callbacks bind that stored list again, so grid paging and sorting work on
 * the same rows.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using track.infrastructure.logging;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

public partial class ReportEmployeesDataChangedHistoric : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        // Unlike the employee and report pages gated by a named function, this check takes no
        // function id.
        if (!base.ValidateUserAccess())
            return;
        loadLanguageResources();
        // The history is loaded only on the first GET; later requests rebind the session copy.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ChangeHistory");
            GetTable();
        }
        else
        {
            BindGridView();
        }
    }

    public List<EmployeesDataChangedHistoricReportViewModel> ReportEmployeesDataChangedHistoricList
    {
        get => GetSessionValue<List<EmployeesDataChangedHistoricReportViewModel>>("ReportEmployeesDataChangedHistoricList");
        set => SetSessionValue("ReportEmployeesDataChangedHistoricList", value);
    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesDataChangedHistoricList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {

        UpdateBreadcrumbText(Resx.Employees, Resx.ChangeHistory);
        SetActiveMenuItems("ParentEmployees", "EmployeesDataChangedHistoric");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.ChangeHistory;
        
    }

    public void GetTable()
    {
        // The session copy is replaced even when the result is empty, so a later postback binds
        // that empty or null list.
        ReportEmployeesDataChangedHistoricList = ReportsManager.Employee.GetEmployeesDataChangedHistoricReport();

        // When the result is empty, only an alert is shown and the grid stays unbound on this
        // first load.
        if (ReportEmployeesDataChangedHistoricList == null || ReportEmployeesDataChangedHistoricList.Count == 0)
        {
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        BindGridView();
    }   
}
