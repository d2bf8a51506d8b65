/*
 * Shows the system audit report for a date range. The Generate button first records its own use in
 * the system audit in four languages, then checks that the start date is not after the end date.
 * It then loads audit rows, filtered by the user's role, into dtResult9 as date, description in
 * the session language, name and app. GenerateReport either shows an alert when dtResult9 is empty
 * or renders a SystemAuditXtraReport from it in the web document viewer. dtResult9 is created with
 * the same four columns on first load and again in the click handler when it is null.
 */
using System;
using System.Data;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources;
using Resources = track.resources.Resources;

namespace time.track_portal
{
    public partial class ReportSystemAudit : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // Access needs the audit-report function id; when the check fails, nothing else runs
            // on the page.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsAudit))
                return;
            //////////////////////////////////////////////////
            ///First Load of Page
            //////////////////////////////////////////////////
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportSystemAudit");
                // Both pickers default to the current date on the first request only.
                ASPxDateEdit1.Date = DateTime.Now;
                ASPxDateEdit2.Date = DateTime.Now;

                //////////////////////////////////////////////////
                ///Init dtResult for auxiliar ASPxGridview Rules
                //////////////////////////////////////////////////
                dtResult9 = new DataTable();
                dtResult9.Columns.Add("date", typeof(string));
                dtResult9.Columns.Add("description", typeof(string));
                dtResult9.Columns.Add("name", typeof(string));
                dtResult9.Columns.Add("app", typeof(string));
            }
        }

        private void loadLanguageResources()
        {
            //UPDATE BREADCRUMBS///
            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.Audit);
            //SET ACTIVE MENU///
            SetActiveMenuItems("ParentReports", "ReportSystemAudit");

            PageHeaderLabel.Text = Resources.Localization.Resx.Audit;
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
        }

        /// <summary>
        /// The empty or null check comes before the report is built, so the viewer is hidden and an
        /// info alert is shown instead of an empty report.
        /// </summary>
        private void GenerateReport()
        {
            if ((dtResult9 == null) || (dtResult9.Rows.Count == 0))
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }
            SystemAuditXtraReport productAuditReport = new SystemAuditXtraReport(TimeTrackLogic.Logic);
            // The header text is the start and end dates in short format joined by the localized
            // "To" word.
            string dados = ASPxDateEdit1.Date.Date.ToShortDateString() + " " + Resources.Localization.Resx.To + " " + ASPxDateEdit2.Date.Date.ToShortDateString();
            productAuditReport.addReportData(dtResult9, dados, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a CachedReportSourceWeb before it is opened in the viewer.
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(productAuditReport);
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }

        /// <summary>
        /// Click Generate Report Button
        /// </summary>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            //GET & ADD AUDIT TO CLICK///
            string PT = String.Format(Shared.Rm_GetString("ConsultReport6", "PT"), Shared.Rm_GetString("ReportSystemAudit", "PT"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            // The same audit message is formatted from the ConsultReport6 and ReportSystemAudit
            // resources in each of the four languages, with the raw text of both pickers.
            string EN = String.Format(Shared.Rm_GetString("ConsultReport6", "EN"), Shared.Rm_GetString("ReportSystemAudit", "EN"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string FR = String.Format(Shared.Rm_GetString("ConsultReport6", "FR"), Shared.Rm_GetString("ReportSystemAudit", "FR"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string ES = String.Format(Shared.Rm_GetString("ConsultReport6", "ES"), Shared.Rm_GetString("ReportSystemAudit", "ES"), ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            // The click is logged before the dates are validated, so an invalid range is still
            // recorded.
            this.TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, PT, EN, FR, ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // A start date later than the end date stops the report with an error alert.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }
            // Old rows are cleared instead of replacing the table; if it is null, it is rebuilt
            // with the columns set in Page_Load.
            if (dtResult9 != null)
            {
                dtResult9.Rows.Clear();
            }
            else
            {
                dtResult9 = new DataTable();
                dtResult9.Columns.Add("date", typeof(string));
                dtResult9.Columns.Add("description", typeof(string));
                dtResult9.Columns.Add("name", typeof(string));
                dtResult9.Columns.Add("app", typeof(string));
            }
            //Admin / Anonymous cannot see all System Audit with their permissions
            string idEmployeeList = "";
            // A user limited to their own data sees only their own id. Other non-admins see only
            // their enabled employees. An admin passes an empty list to the query.
            if (this.TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                idEmployeeList = string.Format("'{0}'", this.TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else if (this.TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin == false)
            {
                foreach (global::track.application.Dtos.Aggregates.EmployeeAggregateDto employee in EmployeeDetails.EmployeeEnabledList)
                {
                    idEmployeeList += (idEmployeeList == "" ? "" : ", ") + string.Format("'{0}'", employee.IdEmployees.ToString());
                }
                // A non-admin with no enabled employees skips the query; GenerateReport then sees
                // the cleared table and shows the no-data alert.
                if (idEmployeeList == "")
                {
                    GenerateReport();
                    return;
                }
            }
            //BUSCA NA DATABASE///
            DataTable dtAux = this.TimeTrackLogic.DbMethods.GetSystemAuditByDate(ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), idEmployeeList);
            // The query covers midnight of the start day up to one second before midnight after
            // the end day, so an end day of the 10th still includes 23:59:59 on the 10th.
            if (dtAux != null)
            {
                foreach (DataRow row in dtAux.Rows)
                {
                    // Dates are stored as text in yyyy-MM-dd HH:mm:ss form.
                    string date = Convert.ToDateTime(row["date"]).ToString("yyyy-MM-dd HH:mm:ss");
                    string name = row["name"].ToString();
                    string app = row["app"].ToString();
                    // An empty name falls back to nameUser and then to username.
                    if (name == "")
                        name = row["nameUser"].ToString();
                    if (name == "")
                        name = row["username"].ToString();

                    // The description column is chosen from the session language. For example,
                    // "en-GB" matches the EN branch through "en-gb", while anything that matches
                    // no branch, such as "pt-PT", uses descriptionPT.
                    string description = "";
                    //Last two caracters of the language (-PT)
                    if (languageSession.EndsWith("ES") || languageSession.ToLower().Contains("es-es"))
                    {
                        description = row["descriptionES"].ToString();
                    }
                    else if (languageSession.EndsWith("FR") || languageSession.ToLower().Contains("fr-fr"))
                    {
                        description = row["descriptionFR"].ToString();
                    }
                    else if (languageSession.EndsWith("EN") || languageSession.ToLower().Contains("en-en") || languageSession.ToLower().Contains("en-gb"))
                    {
                        description = row["descriptionEN"].ToString();
                    }
                    else
                    {
                        description = row["descriptionPT"].ToString();
                    }

                    // The arguments are positional and follow the order date, description, name,
                    // app of dtResult9's columns.
                    dtResult9.Rows.Add(date, description, name, app);
                }
            }
            // Runs even when dtAux is null or empty, in which case GenerateReport shows the
            // no-data alert.
            GenerateReport();
        }
    }
}
