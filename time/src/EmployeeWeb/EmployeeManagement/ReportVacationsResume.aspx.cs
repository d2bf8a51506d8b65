/*
 * Builds the yearly vacation summary report page. Page_Load checks access and sets the labels on
 * every request, and on the first load hides the employee tree for data-restricted roles and fills
 * the year combo. The button fetches the summary list for the chosen year and the selected
 * employees, stores it in session and opens one of two XtraReport classes in the viewer.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.domain.Helpers;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using track.resources;
using track.application.Dtos.Helpers;
using track.application.ReportViewModel;
using Resources = track.resources.Resources;
using track.domain.Entities;

namespace EmployeeWeb.EmployeeManagement
{
    public partial class ReportVacationsResume : BasePageExtended
    {
        #region Loading
        /// <summary>
        /// Session-backed under "ReportVacationsResumeList", so the last fetched list persists
        /// across postbacks; it is written only by Button1_Click.
        /// </summary>
        public List<VacationResumeReportViewModel> ReportVacationsResumeList
        {
            get { return GetSessionValue<List<VacationResumeReportViewModel>>("ReportVacationsResumeList"); }
            set { SetSessionValue("ReportVacationsResumeList", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Nothing else runs for users who fail the access check for this function.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsVacations))
                return;

            loadLanguageResources();

            // Runs only on the first GET, not on postbacks or callbacks, so the audit entry and
            // the year binding happen once per visit.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportVacationsResume", "");
                InitData();
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AbsencesVacations, track.resources.Resources.Localization.Resx.ReportVacationsResume);
            SetActiveMenuItems("ParentAbsencesVacations", "ReportVacationsResume");

            PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ReportVacationsResume;
            ASPxLabel1.Text = track.resources.Resources.Localization.Resx.Employees +":";
            ASPxLabelYear.Text = track.resources.Resources.Localization.Resx.Year + ":";

            ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.SeeReport;
        }

        private void InitData()
        {
            // For data-restricted roles the tree and its label are hidden, because Button1_Click
            // then reports on EmployeeDetails.EmployeeReportList instead of the tree selection.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // Same 2010–2050 range as the other vacation report, preselecting the current year.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
        }
       

        protected void Button1_Click(object sender, EventArgs e)
        {
            // An unconvertible combo value falls back to the current year.
            int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
            ReportVacationsResumeList = ReportsManager.Absence.GetVacationResumeReport(Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(), year);
            
            // A null list and an empty list are handled the same way: the viewer is hidden and an
            // info alert is shown.
            if (ReportVacationsResumeList == null || ReportVacationsResumeList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else
            {
                // The department parameter only picks the report class; both receive the same
                // list, year, current username, title and branding.
                if(Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
                {
                    track.infrastructure.reporting.XtraReports.EmployeesVacacionsResumeWithDepartmentXtraReport report = new track.infrastructure.reporting.XtraReports.EmployeesVacacionsResumeWithDepartmentXtraReport(Logic);
                    report.AddData(ReportVacationsResumeList, year, Logic.EmployeeDetails.User.Username, Resources.Localization.Resx.ReportVacationsResume, BrandConfig);
                    ASPxWebDocumentViewer1.Visible = true;
                    CachedReportSourceWeb WebRep = new CachedReportSourceWeb(report);
                    ASPxWebDocumentViewer1.OpenReport(WebRep);
                }else
                {
                    track.infrastructure.reporting.XtraReports.EmployeesVacacionsResumeXtraReport report = new track.infrastructure.reporting.XtraReports.EmployeesVacacionsResumeXtraReport(Logic);
                    report.AddData(ReportVacationsResumeList, year, Logic.EmployeeDetails.User.Username, Resources.Localization.Resx.ReportVacationsResume, BrandConfig);
                    ASPxWebDocumentViewer1.Visible = true;
                    CachedReportSourceWeb WebRep = new CachedReportSourceWeb(report);
                    ASPxWebDocumentViewer1.OpenReport(WebRep);
                }
            }       
        }
        #endregion
    }
}
