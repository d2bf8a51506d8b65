/*
 * Serves a page that filters employee proof-of-life records by date range, a status option and a
 * not-done checkbox, then shows them as a DevExpress report in a web document viewer. Page_Load
 * checks the function right and the proof-of-life licence module, localizes the controls on every
 * request and, on the first load only, restores the date range from the shared EmployeeDetails
 * filters. ButtonGenerateReport_Click validates the range, writes it back to those filters and
 * queries data for EmployeeDetails.DepartmentIds. It then either hides the viewer with an info
 * alert or builds the report and opens it.
 */
using System;
using System.Web.UI;

using track.application.Interfaces;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using Resources = track.resources.Resources;

namespace time.track_portal
{
    public partial class ProofOfLifeReportEmployees : BasePageExtended
    {
        #region "Page Load"

        private void Page_Load(object sender, EventArgs e)
        {
            // When access fails the method returns before localizing, so the controls keep their
            // markup texts and the date pickers stay unset.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalEmployeesProofOfLifeReportEmployees,
                    TimeTrackLogic.fLicence.ModuleProofOfLife))
                return;

            loadLanguageResources();

            // Dates are restored only on the first request, so a postback or callback keeps what
            // the user entered instead of overwriting it with the stored filters.
            if (IsCallback || IsPostBack) return;
            
            AddViewPageAudit("PensionersReport");
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.PensionersReport);
            SetActiveMenuItems("ParentEmployees", "PensionersReport");
            
            PageHeaderLabel.Text = Resources.Localization.Resx.PensionersReport;
            
            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
            ASPxLabelFilter.Text = Resources.Localization.Resx.Filter + ":";
            // The radio list must have at least three items in this order, and its selected value
            // is later read as the integer status filter.
            ASPxRadioButtonList.Items[0].Text = Resources.Localization.Resx.All;
            ASPxRadioButtonList.Items[1].Text = Resources.Localization.Resx.Suspended;
            ASPxRadioButtonList.Items[2].Text = Resources.Localization.Resx.Regular;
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

            // The range is saved before the query, so it is kept even when no rows come back.
            // Other pages that read these EmployeeDetails properties pick it up too.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // The query window runs from midnight of the start day to 23:59:59 of the end day; for
            // example, an end date picked at 14:30 becomes 23:59:59 of that day. A radio item must
            // be selected and its value must convert to an integer.
            dtProofOfLifeReportEmployees = TimeTrackLogic.DbMethods.GetProofOfLifeReportEmployees(
                ASPxDateEditStartDate.Date.Date,
                ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1),
                Convert.ToInt32(ASPxRadioButtonList.SelectedItem.Value),
                TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds,
                ASPxCheckBoxShowNotDone.Checked
            );

            if (dtProofOfLifeReportEmployees == null || dtProofOfLifeReportEmployees.Rows.Count == 0)
            {
                // Hiding the viewer stops a report from an earlier click from staying on screen
                // beside the alert.
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            var report = new XtraReportProofOfLifeReportEmployees(TimeTrackLogic.Logic);
            report.addData(
                dtProofOfLifeReportEmployees, 
                ASPxDateEditStartDate.Date, 
                ASPxDateEditEndDate.Date,
                TimeTrackLogic.BrandConfig
            );
            ASPxWebDocumentViewer1.Visible = true;
            // The viewer opens the report through a cached web source. addData receives the
            // untruncated picker dates, not the widened query window.
            var reportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSource);
        }
        #endregion
    }
}
