/*
 * Builds the proof-of-life report for a date range. The page checks access against the
 * proof-of-life module and localizes its labels. On first load it restores the start and end dates
 * saved in the employee's filter settings. The report button validates the range, writes it back
 * to those settings and queries report rows for the employee's departments. If rows come back, it
 * passes them to the report class and opens the result in the web document viewer.
 */
using DevExpress.Web;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using track.infrastructure.reporting.XtraReports;
using DevExpress.XtraReports.Web;
using track.resources.Resources.Localization;
using track.domain;
using Resources = track.resources.Resources;

namespace time.track_portal
{
    public partial class ProofOfLifeReport : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ASPxButtonReport;
        protected DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

        /// <summary>
        /// Metodo page load da pagina
        /// </summary>
        /// <param name="sender">quem é invocado</param>
        /// <param name="e">argumentps</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // Returning here skips localization and the first-load date setup.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalEmployeesProofOfLifeReport, TimeTrackLogic.fLicence.ModuleProofOfLife)) return;

            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("LifeProofReport", "");
                // The package-hours pages in this document read and write the same EmployeeDetails
                // filter properties, so the range restored here is shared with them.
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
        }

        /// <summary>
        /// Metodo que define o texto de acordo com a linguagem selecioanda
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.LifeProofReport);
            SetActiveMenuItems("ParentEmployees", "LifeProofReport");
            PageHeaderLabel.Text = Resources.Localization.Resx.LifeProofReport;

            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }

        /// <summary>
        /// evento do botão de gerar relatorio
        /// </summary>
        /// <param name="sender">Quem é invocado</param>
        /// <param name="e">Argumentos</param>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // The comparison uses the full values, time of day included; an equal start and end
            // passes.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // The range is saved before the query, so it is kept even when no rows are found.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;
            // The start is cut to midnight and the end is stretched to the last second of its day.
            // An end of 14:30 becomes midnight of that day, plus one day, minus one second, which
            // is 23:59:59 the same day, so the whole end day is included. Rows are limited to the
            // employee's DepartmentIds.
            dtProofOfLifeReport = TimeTrackLogic.DbMethods.GetProofOfLifeReport(ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds);

            // A null result and an empty result are handled alike. The viewer is hidden so that an
            // earlier report is not left on screen under the info message.
            if (dtProofOfLifeReport == null || dtProofOfLifeReport.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            XtraReportProofOfLifeReport XR = new XtraReportProofOfLifeReport(TimeTrackLogic.Logic);
            // addData receives the picker values as chosen, not the widened query bounds, along
            // with the brand configuration.
            XR.addData(dtProofOfLifeReport, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date,TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb cachedReport = new CachedReportSourceWeb(XR);
            ASPxWebDocumentViewer1.OpenReport(cachedReport);
        }
    }
}
