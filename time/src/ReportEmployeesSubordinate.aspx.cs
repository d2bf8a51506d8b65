/*
 * Shows a subordinate report for the selected employees, with results cached in session so grid
 * postbacks can rebind without rerunning the query. The first load audits the view and, for users
 * limited to their own data, hides the department picker. The Consult button runs the report for
 * either the tree selection or the user's own employee list, then binds it.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using track.application.Logic;
using track.application.Reporting;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;


public partial class ReportEmployeesSubordinate : BasePageExtended 
{
    public List<EmployeesSubordinateReportViewModel> ReportEmployeesSubordinateList
    {

        // Session storage lets the report survive postbacks until the next consult replaces it.
        get { return GetSessionValue<List<EmployeesSubordinateReportViewModel>>("ReportEmployeesSubordinateList"); }
        set { SetSessionValue("ReportEmployeesSubordinateList", value); }
    }
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
        {
            return;
        }
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Subordinate", "");
            // The early return only ends the first-load branch, since nothing else in Page_Load
            // runs after it.
            if(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
                return;
            }

        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Employees, track.resources.Resources.Localization.Resx.Subordinate);
        SetActiveMenuItems("ParentEmployees", "Subordinate");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Subordinate;
        ASPxLabelDepartamento.Text = track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxButton2.Text = track.resources.Resources.Localization.Resx.Consult;
    }

    #region Methods

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesSubordinateList; ;
        ASPxGridView1.DataBind();
    }

    #endregion

    #region Controls Events

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Users limited to their own data are reported on their own employee list, so the hidden
        // tree is never consulted for them.
        ReportEmployeesSubordinateList = TimeTrackLogic.Logic.ReportRepository.GetEmployeesSubordinateReportViewModelList(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? this.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees());
        // Both a null and an empty list trigger the alert, and in that case the grid is not
        // rebound here.
        if (ReportEmployeesSubordinateList == null || ReportEmployeesSubordinateList.Count == 0)
        {
            this.ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        BindGridView();
    }
    #endregion
}
