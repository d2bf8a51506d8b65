/*
 * Builds the vacation-by-group report page. Page_Load checks access and sets the localized labels
 * on every request, and fills the year, month and period combos only on the first load. The report
 * button turns the chosen year, period and option into a query to
 * ReportsManager.Absence.GetVacationByGroupReport and keeps the result in session. It then opens
 * one of two XtraReport classes in the document viewer. The period combo handler switches between
 * the month combo and the period-option combo, whose items depend on the period index.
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
    public partial class ReportVacationsOverall : BasePageExtended
    {
        #region Loading
        /// <summary>
        /// Backed by session state under the key "ReportVacationsOverallList", so the last result
        /// survives postbacks for the same user session; it is assigned only by
        /// ButtonGenerateReport_Click.
        /// </summary>
        public VacationByGroupReportResult ReportVacationsOverallList
        {
            get { return GetSessionValue<VacationByGroupReportResult>("ReportVacationsOverallList"); }
            set { SetSessionValue("ReportVacationsOverallList", value); }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // When access validation fails, the labels, the audit and the initial data are all
            // skipped.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsVacationsOverall))
                return;

            // Runs on every request, postbacks and callbacks included, before the first-load
            // check.
            loadLanguageResources();

            // Auditing and combo filling happen only on the initial GET, so the items added in
            // InitData are not added again on postbacks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("VacationByGroup", "");
                InitData();
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AbsencesVacations, track.resources.Resources.Localization.Resx.VacationByGroup);
            SetActiveMenuItems("ParentAbsencesVacations", "ReportVacationsOverall");

            PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.VacationByGroup;
            ASPxLabel6.Text = track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.SeeReport;

            ASPxLabelYear.Text = track.resources.Resources.Localization.Resx.Year + ":";
            ASPxLabel4.Text = track.resources.Resources.Localization.Resx.Month + ":";
            ASPxLabel1.Text =  track.resources.Resources.Localization.Resx.Period + ":";

        }
        private void InitData()
        {
            // Users limited to their own data get no selection tree; the report click then uses
            // EmployeeDetails.EmployeeReportList instead of the tree's selection.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {                
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel6.Visible = false;                
            }

            ASPxComboBoxMonth.Items.AddRange(Logic.Parameters.Months);
            // SelectedIndex is zero-based, so March (month 3) selects index 2.
            ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;

            // Offers the years 2010 through 2050 and preselects the current year.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;

            // The order of these four items matters: index 0 monthly, 1 quarterly, 2 semester, 3
            // annual. The report click passes this index as the period and the
            // SelectedIndexChanged handler switches on it.
            ASPxComboBoxPeriod.Items.Add(" - " + Resources.Localization.Resx.Monthly);
            ASPxComboBoxPeriod.Items.Add(" - " + Resources.Localization.Resx.Quarterly);
            ASPxComboBoxPeriod.Items.Add(" - " + Resources.Localization.Resx.Semester);
            ASPxComboBoxPeriod.Items.Add(" - " + Resources.Localization.Resx.Annual);
            ASPxComboBoxPeriod.SelectedIndex = 0;

            ASPxComboBoxMonth.Enabled = true;

            // Monthly is the default selection, so the option combo starts disabled; its label is
            // preset to the quarterly caption.
            ASPxLabelPeriodOption.Text = Resources.Localization.Resx.Quarterly + ":";
            ASPxComboBoxPeriodOption.Enabled = false;

        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Falls back to the current year when the combo value cannot be converted to an int.
            int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
            int per = ASPxComboBoxPeriod.SelectedIndex;
            int option = 1;
            // For monthly the option is the 1-based month, e.g. index 5 gives 6 (June). For other
            // periods it is the option combo's zero-based index, e.g. quarter "2" gives 1.
            if (per == 0)
            {
                option = ASPxComboBoxMonth.SelectedIndex + 1;
            }
            else 
            {
                option = ASPxComboBoxPeriodOption.SelectedIndex;
            }            
            // The result is stored in the session property and then read back for the empty check
            // and the report data.
            ReportVacationsOverallList = ReportsManager.Absence.GetVacationByGroupReport(Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(), year, per, option);

            // A null result and an empty Rows collection both hide the viewer and show the no-data
            // alert instead of an empty report.
            if (ReportVacationsOverallList == null || ReportVacationsOverallList.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else
            {
                // The global parameter only selects the report class that includes the employee
                // department; both branches feed and open the report the same way.
                if (Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
                {
                    track.infrastructure.reporting.XtraReports.XtraReportVacationsOverallWithDepartment report = new track.infrastructure.reporting.XtraReports.XtraReportVacationsOverallWithDepartment(Logic);
                    report.AddData(ReportVacationsOverallList, BrandConfig);
                    ASPxWebDocumentViewer1.Visible = true;
                    // Wraps the report in a cached report source so the web document viewer can
                    // open it.
                    CachedReportSourceWeb WebRep = new CachedReportSourceWeb(report);
                    ASPxWebDocumentViewer1.OpenReport(WebRep);
                }
                else
                {
                    track.infrastructure.reporting.XtraReports.XtraReportVacationsOverall report = new track.infrastructure.reporting.XtraReports.XtraReportVacationsOverall(Logic);
                    report.AddData(ReportVacationsOverallList, BrandConfig);
                    ASPxWebDocumentViewer1.Visible = true;
                    CachedReportSourceWeb WebRep = new CachedReportSourceWeb(report);
                    ASPxWebDocumentViewer1.OpenReport(WebRep);
                }
            }       
        }

        /// <summary>
        /// Item lists are cleared before refilling so repeated period changes do not duplicate
        /// options. Each refill selects the first option. Annual (index 3) needs no sub-option and
        /// disables both combos.
        /// </summary>
        protected void ASPxComboBoxPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(this.ASPxComboBoxPeriod.SelectedIndex == 0)
            {
                ASPxComboBoxMonth.Enabled = true;
                this.ASPxComboBoxPeriodOption.Enabled = false;
            }
            else if(this.ASPxComboBoxPeriod.SelectedIndex == 1)
            {
                ASPxComboBoxMonth.Enabled = false;
                ASPxLabelPeriodOption.Text = Resources.Localization.Resx.Quarterly + ":";
                ASPxComboBoxPeriodOption.Enabled = true;
                ASPxComboBoxPeriodOption.Items.Clear();
                ASPxComboBoxPeriodOption.Items.Add("1");
                ASPxComboBoxPeriodOption.Items.Add("2");
                ASPxComboBoxPeriodOption.Items.Add("3");
                ASPxComboBoxPeriodOption.Items.Add("4");
                ASPxComboBoxPeriodOption.SelectedIndex = 0;
            }
            else if (this.ASPxComboBoxPeriod.SelectedIndex == 2)
            {
                ASPxComboBoxMonth.Enabled = false;
                ASPxLabelPeriodOption.Text = Resources.Localization.Resx.Semester + ":";
                ASPxComboBoxPeriodOption.Enabled = true;
                ASPxComboBoxPeriodOption.Items.Clear();
                ASPxComboBoxPeriodOption.Items.Add("1");
                ASPxComboBoxPeriodOption.Items.Add("2");
                ASPxComboBoxPeriodOption.SelectedIndex = 0;
            }
            else if (this.ASPxComboBoxPeriod.SelectedIndex == 3)
            {
                ASPxComboBoxMonth.Enabled = false;
                ASPxComboBoxPeriodOption.Enabled = false;
            }
            
        }

        #endregion
    }
}
