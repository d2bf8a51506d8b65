/*
 * Serves a page that reports proof-of-life statistics for a date range, optionally grouped by day,
 * through a DevExpress web document viewer. Page_Load checks the function right and the
 * proof-of-life licence module, localizes the controls on every request and restores the shared
 * EmployeeDetails date filters on the first load only. ButtonGenerateReport_Click rejects a start
 * after the end, stores the range back into the filters and queries statistics for
 * EmployeeDetails.DepartmentIds. It then hides the viewer with an alert when no rows come back, or
 * fills and opens the report.
 */
using System;
using System.Web.UI;

using track.application.Interfaces;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using Resources = track.resources.Resources;

namespace time.track_portal
{
    public partial class ProofOfLifeReportStatistics : BasePageExtended
    {
        #region "Page Load"

        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalEmployeesProofOfLifeReportStatistics,
                TimeTrackLogic.fLicence.ModuleProofOfLife))
                return;

            loadLanguageResources();

            // Restoring the dates only on the first request keeps a postback from replacing the
            // user's entered range.
            if (IsCallback || IsPostBack) return;

            AddViewPageAudit("LifeProofStatistics");
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.LifeProofStatistics);
            SetActiveMenuItems("ParentEmployees", "LifeProofStatistics");

            PageHeaderLabel.Text = Resources.Localization.Resx.LifeProofStatistics;

            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }
        #endregion

        #region "Buttons"
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {

            //Validate start and end date
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The range is stored even if the query then finds nothing, and pages sharing these
            // filters start from it.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // The end is widened to 23:59:59 of its day and the start is cut to midnight, so both
            // boundary days are included whole. The group-by-day checkbox is passed straight to
            // the query.
            dtProofOfLifeReportStatistics = TimeTrackLogic.DbMethods.GetProofOfLifeReportStatistics(
                ASPxDateEditStartDate.Date.Date,
                ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1),
                TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds,
                ASPxCheckBoxGroupByDay.Checked
            );

            // A null result and an empty table are handled alike.
            if (dtProofOfLifeReportStatistics == null || dtProofOfLifeReportStatistics.Rows.Count == 0)
            {
                // This stops a previously shown report from staying visible.
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // The report gets the picker dates with their time parts as entered, not the widened
            // query bounds.
            var report = new XtraReportProofOfLifeReportStatistics(TimeTrackLogic.Logic);
            report.addData(
                dtProofOfLifeReportStatistics,
                ASPxDateEditStartDate.Date,
                ASPxDateEditEndDate.Date,
                TimeTrackLogic.BrandConfig
            );
            ASPxWebDocumentViewer1.Visible = true;
            var reportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSource);
        }
        #endregion
    }
}
