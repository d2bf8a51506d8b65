/*
 * Builds a table of clock records for the employees and date range chosen on the page, and writes
 * it to a fixed-layout text file for download. A search reads the employees picked in the
 * selection tree and loads each one's rows for the range. It adds each row to a session-held table
 * as an eight-digit number, a yyyyMMdd date and an HHmmss time. Postbacks rebind the grid from
 * that table, and the file export reads the grid's data source, so a file can only hold what the
 * last search found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;

namespace time.track_portal.ImportExport
{
    public partial class Renvelin : BasePageExtended
    {
        /// <summary>The table built by the last search, kept in the session for postbacks and the export.</summary>
        private System.Data.DataTable finalresult
        {
            get => GetSessionValue<System.Data.DataTable>("Renvelinfinalresult");
            set => SetSessionValue("Renvelinfinalresult", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud the export module is always allowed; otherwise the licence flag
            // decides, and a null logic object or licence counts as not licensed.
            bool hasModuleExportation = TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation == true;
            if (!ValidateUserAccess(null, hasModuleExportation))
                return;
            loadLanguageResources();

            // Only the first GET seeds the date pickers from the filters saved by the last search
            // and creates the empty result table. Postbacks and callbacks rebind the grid to the
            // session table so its rows stay visible across requests.
            if (!(IsCallback || IsPostBack))
            {
                AddViewPageAudit("Renvelin", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                if (finalresult != null)
                {
                    ASPxGridView1.DataSource = finalresult;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, global::track.resources.Resources.Localization.Resx.Renvelin);
            SetActiveMenuItems("ParentImportExport", "Renvelin");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.Renvelin;
            ASPxLabel1.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        private void BuildFinalTable()
        {
            // All three columns are strings holding already formatted text, so the grid and the
            // file show the values exactly as LoadEmployeeData built them.
            finalresult = new DataTable();
            finalresult.Columns.Add("number", typeof(string));
            finalresult.Columns.Add("date", typeof(string));
            finalresult.Columns.Add("time", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A range that ends before it starts is rejected before anything changes; equal dates
            // are allowed and cover one whole day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // The chosen range is saved so that the next first load of the page opens with the
            // same dates.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = (DateTime)ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = (DateTime)ASPxDateEdit2.Date;

            // Rows from the previous search are dropped so results do not pile up, while the
            // column layout is kept.
            finalresult.Clear();

            // The audit text is built in four languages from one template, filled with the page
            // name, the text shown in the selection tree and both dates as typed.
            string logPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("Renvelin", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string logEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("Renvelin", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string logFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("Renvelin", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string logES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("Renvelin", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            var Core = TimeTrackLogic.Logic.Core;
            Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, logPT, logEN, logFR, logES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            loadData();
            ASPxGridView1.DataSource = finalresult;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Employees are loaded one after another, so rows come grouped by employee in
            // selection order; an empty selection leaves the table empty.
            List<EmployeeReportDto> e = SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto numero in e)
            {
                LoadEmployeeData(numero.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // The range runs from midnight of the start day to 23:59:59 of the end day, whatever
            // time the pickers hold, so both end days are included in full.
            DateTime startDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
            DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);

            DataTable dt = TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startDate, endDate);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                finalresult.Rows.Add();
                string emplId = dt.Rows[i]["number"].ToString();
                // Numbers shorter than eight characters are left-padded with zeros, so 123 becomes
                // 00000123; longer numbers are kept unchanged and make that line longer.
                while (emplId.Length < 8)
                {
                    emplId = "0" + emplId;
                }
                finalresult.Rows[finalresult.Rows.Count - 1]["number"] = emplId;
                // Date and time both come from the same date column, so a record at 14:30:05 gives
                // time 143005 next to its eight-digit date.
                finalresult.Rows[finalresult.Rows.Count - 1]["date"] = Convert.ToDateTime(dt.Rows[i]["date"]).ToString("yyyyMMdd");
                finalresult.Rows[finalresult.Rows.Count - 1]["time"] = Convert.ToDateTime(dt.Rows[i]["date"]).ToString("HHmmss");
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Exporting needs at least one row from a search; an empty result shows an error and
            // no file is written.
            if (finalresult.Rows.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                string logPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Renvelin");
                string logEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Renvelin");
                string logFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Renvelin");
                string logES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Renvelin");

                var Core = TimeTrackLogic.Logic.Core;
                Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, logPT, logEN, logFR, logES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The file name holds only the year and an unpadded month, such as "_3" for March.
                // Each export is written to its own subfolder, so an export in the same month does
                // not replace the previous one.
                string folder = Guid.NewGuid().ToString("N");
                string fileName = Path.Combine(TimeTrackLogic.DownloadsPath, folder, "Integration_Renvelin_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + ".txt");
                FileHelper.EnsureDirectoryExists(fileName);
                // The grid's data source is the session result table, set either by the search or
                // by the postback rebind in Page_Load.
                generateFile(fileName, (DataTable)ASPxGridView1.DataSource);

                System.IO.FileInfo file = new System.IO.FileInfo(fileName);

                // The download window opens only when the file exists on disk; the success message
                // is shown either way.
                if (file.Exists)
                {
                    // The URL mirrors the disk path: the downloads URL, the unique folder, then
                    // the file name.
                    string urlName = TimeTrackLogic.DownloadsUrl + folder + "/" + file.Name;

                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + urlName + "','_blank');", true);
                }

                ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");
            }
            catch (Exception)
            {
                // A failure in auditing, writing or building the link ends here with a generic
                // error; generateFile has already logged its own failure before rethrowing.
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }

        /// <summary>
        /// Writes one line per row with number, date and time joined without separators, each line
        /// ended by a line break. For example, 00000123, an eight-digit date and 143005 give 22
        /// characters. An existing file at the path is overwritten.
        /// </summary>
        public void generateFile(string fileName, DataTable dtSource)
        {
            try
            {
                StreamWriter sw = File.CreateText(fileName);
                StringBuilder conteudo = new StringBuilder();

                for (int i = 0; i < dtSource.Rows.Count; i++)
                {
                    conteudo.Append(dtSource.Rows[i]["number"].ToString());
                    conteudo.Append(dtSource.Rows[i]["date"].ToString());
                    conteudo.Append(dtSource.Rows[i]["time"].ToString());

                    sw.WriteLine(conteudo);

                    // A new builder for each row keeps a line from carrying text from the row
                    // before it.
                    conteudo = new StringBuilder();
                }

                if (sw != null)
                {
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                // The error is logged and rethrown so BuildConfFile can show its error message.
                AppLog.Log.Error("BuildConfFile", e);
                throw;
            }
        }
    }
}
