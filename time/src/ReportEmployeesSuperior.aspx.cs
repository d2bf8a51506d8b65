/*
 * Lists employees with their superiors in a grid, or only employees without a superior when the
 * checkbox is ticked. Data-only roles skip the employee tree and use the employee list of their
 * own details. Other users pick employees in the selection tree. The result is stored in session
 * and rebound on every postback or callback, so the grid keeps its rows between requests.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

public partial class ReportEmployeesSuperior : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        // The access check here takes no function id.
        if (!ValidateUserAccess())
            return;
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Leadership");

            // Data-only roles have the tree dropdown and its label hidden, because the consult
            // uses their own employee list instead.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }
        }
        else
        {
            BindGridView();
        }
    }

    public List<EmployeesSuperiorReportViewModel> ReportEmployeesSuperiorList
    {
        get => GetSessionValue<List<EmployeesSuperiorReportViewModel>>("ReportEmployeesSuperiorList");
        set => SetSessionValue("ReportEmployeesSuperiorList", value);
    }

    private void loadLanguageResources()
    {

        UpdateBreadcrumbText(Resx.Employees, Resx.Leadership);
        SetActiveMenuItems("ParentEmployees", "Leadership");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.Leadership;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
        ASPxCheckBoxShowEmployeesWithoutSuperior.Text = Resx.EmployeesWithoutChef;
    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesSuperiorList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// The checkbox is inverted into hasSuperior: ticked asks for employees without a superior,
    /// unticked for those with one.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        ReportEmployeesSuperiorList = TimeTrackLogic.Logic.ReportRepository.GetEmployeesSuperiorReportViewModelList(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool
                                ? EmployeeDetails.IdEmployeeList
                                : SelectionTree.GetSelectedEmployees(),hasSuperior: !ASPxCheckBoxShowEmployeesWithoutSuperior.Checked);

        // When the result is null or empty, an alert is shown and the method returns before
        // binding. The session list has already been replaced, so the next postback binds that
        // result.
        if (ReportEmployeesSuperiorList == null || ReportEmployeesSuperiorList.Count == 0)
        {
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        BindGridView();
    }
}
