/*
 * Lets a user pick employees and a date, fetch their vacation entries for that date's year through
 * the SAP logic object, review them in a grid and export them to a fixed-name text file opened in
 * a new browser window. Rows are kept in session, filled by Consult, rebound on later postbacks
 * and callbacks, and written out by Create file. A new SAP object is built in Page_Load on every
 * request before any handler uses it.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Logic.ImportExport;
using track.application.ViewModels.SapViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportContingentes : BasePageExtended
    {
        /// <summary>
        /// Built from TimeTrackLogic.Logic on every Page_Load and used by both the query and the
        /// file write.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed grid rows under a fixed key, carried from Consult to Create file.
        /// </summary>
        public List<SapVacation> SapVacationList
        {
            get { return GetSessionValue<List<SapVacation>>("SapVacationList"); }
            set
            {
                SetSessionValue("SapVacationList", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside cloud mode the export licence flag controls access, with a missing licence
            // counting as false; in cloud mode true is passed.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                // Both date edits start at today's date at midnight on the first GET.
                ASPxDateEdit1.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                ASPxDateEdit2.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }
            else
            {
                // Rebinds the grid from session on postbacks and callbacks, because its data
                // source is not kept between requests.
                if (SapVacationList != null)
                {
                    ASPxGridView1.DataSource = SapVacationList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = Resx.SAPExportContingentes;

            ASPxLabel2.Text = Resx.Employees + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ButtonImport.Text = Resx.Consult;

            ButtonCreate.Text = Resx.CreateFile;

            ConfigureGridResources(ASPxGridView1, null, null, null);
        }

        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Replaced with an empty list before loading so a new Consult does not keep earlier
            // rows; there is no date-range check on this page.
            SapVacationList = new List<SapVacation>();

            loadData();

            ASPxGridView1.DataSource = SapVacationList;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            foreach (var node in SelectionTree.GetSelectedNodesReport())
            {
                var idEmployee = node.IdEmployees.ToString();

                LoadEmployeeData(idEmployee);
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // Only the year of the first date edit is passed, so any date in a year gives the same
            // result, and the second date edit is not read.
            var listVacations = sap.getVacations(idEmployee, ASPxDateEdit1.Date.Year);
            if (listVacations != null && listVacations.Count > 0)
            {
                // Uses the stored list, or a new one if none exists, and writes it back through
                // the setter after appending.
                var sapVacationList = SapVacationList ?? new List<SapVacation>();
                sapVacationList.AddRange(listVacations);
                SapVacationList = sapVacationList;
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Refuses to export until a Consult has produced rows.
            if (SapVacationList == null || SapVacationList.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                var path = TimeTrackLogic.DownloadsPath;

                // Create the PATH in case it does not exist
                try
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    // Only logged, so the export is still attempted and any later exception
                    // reaches the outer catch.
                    AppLog.Log.Error("", ex);
                }

                // Fixed name, so each export from this page writes to the same path.
                var filename = "5_contigentes.txt";

                //Build file
                sap.generateFileVacations(System.IO.Path.Combine(path, filename), SapVacationList);

                //Check file exist to download
                System.IO.FileInfo file = new System.IO.FileInfo(System.IO.Path.Combine(path, filename));
                if (file.Exists)
                {
                    //Download route
                    var route = TimeTrackLogic.DownloadsUrl + file.Name;

                    //Download file with Url Route
                    string js = "window.open('" + route + "','_blank');";
                    // Opens the file in a new tab once the browser receives this postback's
                    // response.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", js, true);
                }
                ShowAlertBox(Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(Resx.ErrorCreatingFile + "!", "Error");
            }
        }
    }
}
