/*
 * Produces the totals-by-period report for package hours, following the same flow as the
 * accumulated-by-period page with the totals logic and report class. Access needs a cloud
 * deployment or the package-hours licence module. The first load restores saved date filters,
 * prepares empty tables and hides employee selection for own-data roles. On the button click,
 * GenerateData fills result and selectedEmployees, and GenerateReport renders them in the web
 * document viewer. That order is required, since the report step reads only those fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using track.application.Interfaces;
using track.application.Reporting;
using track.domain;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;


namespace time.track_portal
{
    public partial class ReportPackageHoursTotalsPeriod : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ASPxButtonReport;
        protected DevExpress.Web.ASPxLabel ASPxLabel1;
        protected SelectionTree SelectionTree;
        protected DevExpress.Web.ASPxLabel ASPxLabel3;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
        protected DevExpress.Web.ASPxLabel ASPxLabel2;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
        protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

        /// <summary>
        /// Metodo page load da pagina
        /// </summary>
        /// <param name="sender">quem é invocado</param>
        /// <param name="e">argumentps</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // A missing TimeTrackLogic or licence makes the second argument false rather than
            // throwing, and IsCloud alone is enough to pass it.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalPackageHoursReport, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModulePackageHours ?? false))) return;

            // Localization runs on every request that passes the check, postbacks included.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                // This setup runs only on the first GET, so the dates a user changes survive
                // postbacks.
                AddViewPageAudit("TotalsByPeriod", "");

                // The start and end come from EmployeeDetails filter properties that the other
                // report pages in this document also use.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                InitData();
            }
        }

        /// <summary>
        /// Metodo que define o texto de acordo com a linguagem selecioanda
        /// </summary>
        private void loadLanguageResources()
        {
          UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.TotalsByPeriod);
          SetActiveMenuItems("ParentTime", "TotalsByPeriod");
          PageHeaderLabel.Text = Resources.Localization.Resx.TotalsByPeriod;

            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
        }

        /// <summary>
        /// Meotdo que inicia os dados da tabela de relatorios
        /// </summary>
        private void InitData()
        {
            // Roles limited to their own data get no tree, dropdown or employee label;
            // GenerateData uses the logged-in employee's id for them.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // Creates an empty result layout of 28 columns, the same as the accumulated-by-period
            // page: identification, five entry/exit text pairs, text summaries and four float
            // totals.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(String));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(String));
            result.Columns.Add("depName", typeof(String));
            result.Columns.Add("date", typeof(String));
            result.Columns.Add("weekDayName", typeof(String));
            result.Columns.Add("weekCalc", typeof(int));
            result.Columns.Add("movEntry1", typeof(String));
            result.Columns.Add("movExit1", typeof(String));
            result.Columns.Add("movEntry2", typeof(String));
            result.Columns.Add("movExit2", typeof(String));
            result.Columns.Add("movEntry3", typeof(String));
            result.Columns.Add("movExit3", typeof(String));
            result.Columns.Add("movEntry4", typeof(String));
            result.Columns.Add("movExit4", typeof(String));
            result.Columns.Add("movEntry5", typeof(String));
            result.Columns.Add("movExit5", typeof(String));
            result.Columns.Add("expectedHours", typeof(String));
            result.Columns.Add("efectiveHours", typeof(String));
            result.Columns.Add("extraHours", typeof(String));
            result.Columns.Add("late", typeof(String));
            result.Columns.Add("extraInfo", typeof(String));
            result.Columns.Add("absenceInfo", typeof(String));
            result.Columns.Add("hasErrors", typeof(String));
            result.Columns.Add("HoursExpectedWork", typeof(float));
            result.Columns.Add("HoursEfectiveWork", typeof(float));
            result.Columns.Add("HoursLateTime", typeof(float));
            result.Columns.Add("HoursExtra", typeof(float));

            // Holds per-employee header rows, with number as text although result types it as int.
            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(String));
            selectedEmployees.Columns.Add("number", typeof(String));
            selectedEmployees.Columns.Add("name", typeof(String));
            selectedEmployees.Columns.Add("depName", typeof(String));
        }

        /// <summary>
        /// Metodo que consulta os dados com base nos filtros escolhidos
        /// </summary>
        private void GenerateData()
        {
            try
            {
                // Saving the filters first keeps the chosen range even if no employee is selected
                // or the query fails.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                // The tables are reset before any check, so neither an early return nor an
                // exception leaves stale rows. The tables ConsultData returns replace them on
                // success.
                result = null;
                result = new DataTable();
                result.Columns.Add("idEmployee", typeof(String));
                result.Columns.Add("number", typeof(int));
                result.Columns.Add("name", typeof(String));
                result.Columns.Add("depName", typeof(String));
                result.Columns.Add("date", typeof(String));
                result.Columns.Add("weekDayName", typeof(String));
                result.Columns.Add("weekCalc", typeof(int));
                result.Columns.Add("movEntry1", typeof(String));
                result.Columns.Add("movExit1", typeof(String));
                result.Columns.Add("movEntry2", typeof(String));
                result.Columns.Add("movExit2", typeof(String));
                result.Columns.Add("movEntry3", typeof(String));
                result.Columns.Add("movExit3", typeof(String));
                result.Columns.Add("movEntry4", typeof(String));
                result.Columns.Add("movExit4", typeof(String));
                result.Columns.Add("movEntry5", typeof(String));
                result.Columns.Add("movExit5", typeof(String));
                result.Columns.Add("expectedHours", typeof(String));
                result.Columns.Add("efectiveHours", typeof(String));
                result.Columns.Add("extraHours", typeof(String));
                result.Columns.Add("late", typeof(String));
                result.Columns.Add("extraInfo", typeof(String));
                result.Columns.Add("absenceInfo", typeof(String));
                result.Columns.Add("hasErrors", typeof(String));
                result.Columns.Add("HoursExpectedWork", typeof(float));
                result.Columns.Add("HoursEfectiveWork", typeof(float));
                result.Columns.Add("HoursLateTime", typeof(float));
                result.Columns.Add("HoursExtra", typeof(float));

                selectedEmployees = new DataTable();
                selectedEmployees.Columns.Add("idEmployee", typeof(String));
                selectedEmployees.Columns.Add("number", typeof(String));
                selectedEmployees.Columns.Add("name", typeof(String));
                selectedEmployees.Columns.Add("depName", typeof(String));

                ArrayList alSelEmployees = new ArrayList();
                // An own-data role always reports on exactly one id, its own, and skips the
                // selection check.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    alSelEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                }
                else
                {
                    List<Guid> Selelectedemps = SelectionTree.GetSelectedEmployees();

                    // An empty selection returns with empty tables. The click handler still runs
                    // GenerateReport, which adds the no-data message after this warning.
                    if (Selelectedemps.Count == 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                        return;
                    }

                    foreach (var item in Selelectedemps)
                    {
                        alSelEmployees.Add(item.ToString());
                    }
                }

                //Obter o resultado do relatorio
                DataTable resultEmployees = new DataTable();
                DataTable resultReportSelectedEmployees = new DataTable();

                // The start goes in as picked, time included, while the end becomes 23:59:59 of
                // its day. The two output tables are passed by ref for ConsultData to fill or
                // swap.
                logicReportPackageHoursTotalsPeriod.ConsultData(TimeTrackLogic.Logic, alSelEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), ref resultEmployees, ref resultReportSelectedEmployees);
                result = resultEmployees;
                selectedEmployees = resultReportSelectedEmployees;

                // The demo notice is shown only when the query returned without throwing.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                    ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
            }
            catch (Exception ex)
            {
                // Exceptions are logged with an empty message and not rethrown. A failure inside
                // ConsultData leaves result as the empty table, so the report step shows no-data.
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Metodo que gera o relatorio
        /// </summary>
        private void GenerateReport()
        {
            // A null or empty result hides the viewer so an earlier report does not stay visible.
            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            XtraReportPackageHoursTotalsPeriod XR = new XtraReportPackageHoursTotalsPeriod(TimeTrackLogic.Logic);
            // addData receives the unwidened picker dates, the company name, an empty string and
            // the brand configuration.
            XR.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "",TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb cachedReport = new CachedReportSourceWeb(XR);
            ASPxWebDocumentViewer1.OpenReport(cachedReport);
        }

        /// <summary>
        /// Evento que é disparado quando o botão de gerar relatorio é chamado
        /// </summary>
        /// <param name="sender">Quem é invocado</param>
        /// <param name="e">Argumentos</param>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // The full values are compared, so an inverted range stops before filters are saved or
            // data queried; equal values pass.
            if(ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // GenerateReport is called whatever GenerateData did, and the reset tables lead it to
            // the no-data path after an early return or failure.
            GenerateData();
            GenerateReport();
        }
    }
}
