/*
 * Lets a user pick employees and a date range, consult their integration rows in a grid and export
 * them to an Excel file for download. The consult button checks the dates, saves them as the
 * user's filters, rebuilds DtIntegrationCentralGest from one LogicImportExport.GetData call per
 * selected employee, writes an audit entry in four languages and binds the grid. On later
 * postbacks and callbacks Page_Load rebinds the grid from that same table whenever it is not null.
 * The create button passes the table to GenerateFileCentralGest and opens the file, so a consult
 * must come before an export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.application.Logic.ImportExport;
using track.domain;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public class CentralGest : BasePageExtended
    {
        /// <summary>
        /// Assigned a new instance in ButtonImport_Click before loadData runs, and again in
        /// BuildConfFile; LoadEmployeeData reads it without creating one.
        /// </summary>
        private LogicImportExport logicImportExport;

        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonImport;
        protected ASPxLabel ASPxLabel2;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabel5;
        protected ASPxDateEdit ASPxDateEdit1;
        protected ASPxLabel ASPxLabel1;
        protected ASPxDateEdit ASPxDateEdit2;
        protected ASPxLabel ASPxLabel3;
        protected ASPxRadioButtonList ASPxRadioButtonList1;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud the module check always passes; otherwise it needs the licence's
            // ModuleExportation flag, and a null TimeTrackLogic or licence counts as false.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;
            // Runs on every request, including postbacks, because it comes before the first-load
            // branch.
            loadLanguageResources();


            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("CentralGest");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                // The first load returns without binding, so the grid stays empty until a consult.
                return;
            }

            //apenas refazer tabela
            if (DtIntegrationCentralGest != null)
            {
                ASPxGridView1.DataSource = DtIntegrationCentralGest;
                ASPxGridView1.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            base.UpdateBreadcrumbText(Resx.ImportExport, "CentralGest");
            SetActiveMenuItems("ParentImportExport", "CentralGest");
            this.ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = "CentralGest";
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only an end date before the start date is rejected; equal dates give a one-day
            // range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;



            // Starts with no columns; LoadEmployeeData replaces it with a copy of the first
            // non-empty result. If every employee returns nothing, it stays empty and the no-data
            // alert below is shown.
            DtIntegrationCentralGest = new System.Data.DataTable();
            // Must be set before loadData, since LoadEmployeeData calls GetData on this field.
            logicImportExport = new LogicImportExport(TimeTrackLogic.Logic);
            loadData();


            string Message_PT = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "PT"), "CentralGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string Message_EN = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "EN"), "CentralGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string Message_FR = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "FR"), "CentralGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string Message_ES = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "ES"), "CentralGest", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            // The audit entry is written even when the consult finds no rows.
            TimeTrackLogic.Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, Message_PT, Message_EN, Message_FR, Message_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            if (DtIntegrationCentralGest.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }


            ASPxGridView1.DataSource = DtIntegrationCentralGest;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            List<EmployeeReportDto> list = SelectionTree.GetSelectedNodesReport();
            foreach (var emp in list)
            {
                LoadEmployeeData(emp.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// SelectedIndex 0 selects all three kinds, 1 only clockings, 2 only absences and 3 only
        /// cleaning; any other index, such as -1 when nothing is chosen, sets all three flags to
        /// false.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            //indicar nestes parametros quais os tipos de exportação a ser extraída
            bool isAbsence = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 2,
                 isCleaning = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 3,
                 isClocking = ASPxRadioButtonList1.SelectedIndex == 0 || ASPxRadioButtonList1.SelectedIndex == 1;
            // The end bound is the last second of the chosen end day, e.g. an end date of 10 March
            // gives 10 March 23:59:59.
            var getdata = logicImportExport.GetData(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), isAbsence, isCleaning, isClocking);
            // A null or empty result for an employee is skipped and leaves the table unchanged.
            if (getdata != null && getdata.Rows.Count > 0)
            {
                // The first non-empty result is copied so that the table takes its columns; later
                // results are appended by position and must use the same column order.
                if (DtIntegrationCentralGest == null || DtIntegrationCentralGest.Rows.Count == 0)
                {
                    DtIntegrationCentralGest = getdata.Copy();
                }
                else
                {
                    for (int i = 0; i < getdata.Rows.Count; i++)
                    {
                        // ItemArray copies the values, so the added row does not share state with
                        // the GetData table.
                        DtIntegrationCentralGest.Rows.Add(getdata.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // DtIntegrationCentralGest is null until the first consult; on a postback before that,
            // Page_Load does not bind it and this check treats it as having no data.
            if (DtIntegrationCentralGest == null || DtIntegrationCentralGest.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error", "");
                return;
            }
            BuildConfFile();
        }

        private void BuildConfFile()
        {
            // A timestamp down to the second keeps each export in its own file, unlike a name
            // based only on year and month.
            string filename = $"CentralGest_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";
            // The file goes straight into DownloadsPath, and the URL below is DownloadsUrl plus
            // the file name, so both must refer to the same folder.
            string fullname = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, filename);
            logicImportExport = new LogicImportExport(TimeTrackLogic.Logic);
            // Receives the whole consulted table, including rows from every selected employee.
            logicImportExport.GenerateFileCentralGest(fullname, DtIntegrationCentralGest);
            // The download is opened only if the file exists, and no message is shown when it does
            // not.
            if (System.IO.File.Exists(fullname))
            {
                string url = TimeTrackLogic.DownloadsUrl + filename;
                // The startup script runs after this postback completes and opens the file in a
                // new browser window or tab.
                ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "', '_blank');", true);
            }
        }

    }
}
