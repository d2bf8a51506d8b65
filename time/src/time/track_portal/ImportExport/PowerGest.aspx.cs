/*
 * Code-behind for a page that builds a DataTable of employee records for a chosen date range and
 * record type, shows it in a grid and writes it to a downloadable text file. A consult click
 * creates the logic object and queries each selected employee one by one. The per-employee tables
 * are merged into DtIntegrationPowerGest, which Page_Load rebinds to the grid on later postbacks.
 * The create-file click writes that same table to a timestamped file and opens it in a new window.
 * The logic object is a plain field, so each handler that needs it creates its own.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using track.application.Logic.ImportExport;
using track.application.Logic;
using track.resources.Resources;
using track.domain;
using track.application;
using track.application.ViewModels;
using track.application.Helpers;
using track.application.Dtos.Aggregates;
using track.infrastructure.integration;
using track.application.Models;
using Localization = track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class PowerGest : BasePageExtended
    {

        /// <summary>
        /// Not kept between requests; ButtonImport_Click must assign it before loadData, and
        /// BuildConfFile creates its own.
        /// </summary>
        private LogicImportExport logicImportExport;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access needs a cloud install or the exportation licence module; otherwise nothing
            // else in Page_Load runs.
            if (ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true) is false) return;
            
            loadLanguageResources();
            // The first, non-callback load only shows the saved filter dates and returns, so the
            // grid stays unbound until a consult.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("PowerGest", "");

              ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
              ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
              return;
            }



            // Postbacks and callbacks rebind the grid from the table filled by the last consult,
            // when one exists.
            if (DtIntegrationPowerGest != null)
            {
                ASPxGridView1.DataSource = DtIntegrationPowerGest;
                ASPxGridView1.DataBind();
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.Resx.ImportExport, "PowerGest");
            SetActiveMenuItems("ParentImportExport", "PowerGest");
            base.ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "PowerGest";
            ASPxLabel1.Text = Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Localization.Resx.Employees + ":";
            ButtonImport.Text = Localization.Resx.Consult;
            ButtonCreate.Text = Localization.Resx.CreateFile;
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Starting from an empty table means the first employee with rows takes the Copy
            // branch in LoadEmployeeData.
            DtIntegrationPowerGest = new DataTable();
            logicImportExport = new LogicImportExport(TimeTrackLogic.Logic);

            //Load Grid
            loadData();



            string auditTypeAction = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditTypeActionEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditTypeActionFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string auditTypeActionES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), "PowerGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditTypeAction, auditTypeActionEN, auditTypeActionFR, auditTypeActionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // An empty result after the audit gives an informational hint, and the empty table is
            // still bound.
            if (DtIntegrationPowerGest.Rows.Count == 0)
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");

            ASPxGridView1.DataSource = DtIntegrationPowerGest;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            List<EmployeeReportDto> list = SelectionTree.GetSelectedNodesReport();

            foreach (var item in list)
                LoadEmployeeData(item.IdEmployees.ToString());
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // The radio index selects the record types. Index 0 includes all three, 1 only
            // entry/exit, 2 only await and 3 only absence; for example, index 2 gives await true
            // and the other two false. Any other index turns all three off.
            bool includeAwait = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 2;
            bool includeAbsence = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 3;
            bool includeEntryExit = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 1;

            // The end bound is the last second of the end day: date at midnight, plus one day,
            // minus one second, giving 23:59:59.
            DataTable dtResult = logicImportExport.GetData(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), includeAwait, includeAbsence, includeEntryExit);

            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                // The first non-empty result is copied so the merged table takes its columns.
                // Later results are appended row by row through ItemArray, which relies on every
                // per-employee table having the same column order.
                if (DtIntegrationPowerGest == null || DtIntegrationPowerGest.Rows.Count == 0)
                {
                    DtIntegrationPowerGest = dtResult.Copy();
                }
                else
                {
                    for (int i = 0; i < dtResult.Rows.Count; i++)
                    {
                        DtIntegrationPowerGest.Rows.Add(dtResult.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (DtIntegrationPowerGest == null || DtIntegrationPowerGest.Rows.Count == 0)
            {
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            // The second-resolution timestamp gives each export its own file name, unless two
            // exports fall within the same second.
            string fileName = $"PowerGest_{DateTime.Now:yyyyMMdd_HHmmss}.txt";
            string fullPath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);

            logicImportExport = new LogicImportExport(TimeTrackLogic.Logic);
            logicImportExport.GenerateFilePowerGest(fullPath, DtIntegrationPowerGest);


            // No alert is shown here on success or on failure; the only feedback is the download
            // window, which opens when the file exists.
            if (File.Exists(fullPath))
            {
                string tempName = TimeTrackLogic.DownloadsUrl + fileName;
                ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", $@"window.open('{tempName}', '_blank');", true);
            }
        }

    }
}
