/*
 * Shows a details report for employees taken from the in-memory employee list, with no date range.
 * Page_Load validates access and sets labels on each request. On the first request it audits the
 * view and runs InitData, which hides the selection tree when the role's OnlyIsDataBool flag is
 * set. On click, that flag decides whether the report holds only the signed-in employee or the
 * tree's selection. The chosen records go to an XtraReport opened in the document viewer.
 */
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using TimeLogic;
using track.application.Dtos.Aggregates;
using track.domain;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

public partial class ReportAccessEmployeeDetails : BasePageExtended
{
    /// <summary>
    /// Each click replaces the list stored in session under this key.
    /// </summary>
    public List<EmployeeAggregateDto> ReportAccessEmployeeDetailsList
    {
        get { return GetSessionValue<List<EmployeeAggregateDto>>("ReportAccessEmployeeDetailsList"); }
        set { SetSessionValue("ReportAccessEmployeeDetailsList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Verifica se o usuário tem acesso à página
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionsPortalAccessReportsEmployeesDetails))
            return;

        // Continua com o comportamento atual
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.IndividualDetails;
        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessEmployeeDetails");

        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // When the flag is set, the tree and its label are hidden, so the user cannot choose other
        // employees.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            // The list starts empty on every click, so records from an earlier run are never
            // carried over.
            ReportAccessEmployeeDetailsList = new List<EmployeeAggregateDto>();

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // Only the entry whose IdEmployees matches the signed-in employee is added.
                ReportAccessEmployeeDetailsList.Add(TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees));
            }
            else
            {
                // Selected IDs with no match in EmployeeList are skipped.
                foreach (Guid id in SelectionTree.GetSelectedEmployees())
                {
                    EmployeeAggregateDto employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == id);
                    if (employee != null)
                    {
                        ReportAccessEmployeeDetailsList.Add(employee);
                    }
                }
            }

            // An empty list means nothing was selected in the tree or no selected ID matched an
            // employee.
            if (ReportAccessEmployeeDetailsList.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            XtraReportAccessEmployeesDetail report = new XtraReportAccessEmployeesDetail(TimeTrackLogic.Logic);
            // An empty dictionary and an empty ArrayList are passed for the report's other two
            // data arguments.
            report.addData(ReportAccessEmployeeDetailsList, new Dictionary<string, bool>(), new ArrayList(), TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            CachedReportSourceWeb CachedReportSource = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(CachedReportSource);
        }
        catch (Exception ex)
        {
            // Failures are only logged, with an empty message.
            AppLog.Log.Error("", ex);
        }

    }
}
