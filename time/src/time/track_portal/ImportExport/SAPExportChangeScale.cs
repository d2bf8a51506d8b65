/*
 * Lets a user pick employees, fetch their schedule scale changes through the SAP logic object with
 * no date filter, show them in a grid and export them to a fixed-name text file opened in a new
 * browser window. The rows are kept in session: Consult replaces and fills them, later postbacks
 * and callbacks rebind the grid from them, and Create file writes them out. Each request builds a
 * fresh SAP object in Page_Load before any handler can use it.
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
    public partial class SAPExportChangeScale : BasePageExtended
    {
        /// <summary>
        /// Rebuilt on each Page_Load from TimeTrackLogic.Logic; the handlers rely on that having
        /// run first.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed grid rows under a fixed key, shared by the Consult and Create file clicks
        /// across requests.
        /// </summary>
        public List<SapChangeScale> SAPExportChangeScaleList
        {
            get { return GetSessionValue<List<SapChangeScale>>("SAPExportChangeScaleList"); }
            set
            {
                SetSessionValue("SAPExportChangeScaleList", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside cloud mode the export licence flag must be set, with a missing licence
            // treated as false; cloud mode passes true.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
            }
            else
            {
                // The grid keeps no data source between requests, so it is rebound from the
                // session rows on every postback or callback.
                if (SAPExportChangeScaleList != null)
                {
                    ASPxGridView1.DataSource = SAPExportChangeScaleList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = Resx.SAPExportChangeScale;

            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;

            ButtonCreate.Text = Resx.CreateFile;

            ConfigureGridResources(ASPxGridView1, null, null, null);
        }

        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // This page has no date range; a new empty list is stored first so LoadEmployeeData can
            // append to it directly.
            SAPExportChangeScaleList = new List<SapChangeScale>();

            loadData();

            ASPxGridView1.DataSource = SAPExportChangeScaleList;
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
            // Only the employee id is passed, since this page offers no date range.
            var listChangeScales = sap.getChangeScale(idEmployee);
            if (listChangeScales != null && listChangeScales.Count > 0)
            {
                // Appends straight to the session list, which relies on ButtonImport_Click having
                // stored a fresh list before loadData runs.
                SAPExportChangeScaleList.AddRange(listChangeScales);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Export is refused until a Consult has found at least one row.
            if (SAPExportChangeScaleList == null || SAPExportChangeScaleList.Count == 0)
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
                    // Only logged, so a folder that cannot be created does not stop the attempt; a
                    // later exception is handled by the outer catch.
                    AppLog.Log.Error("", ex);
                }

                // A fixed name means each export from this page writes to the same path.
                var filename = "2_AltHorario.txt";

                //Build file
                sap.generateFileChangeScale(System.IO.Path.Combine(path, filename), SAPExportChangeScaleList);

                //Check file exist to download
                System.IO.FileInfo file = new System.IO.FileInfo(System.IO.Path.Combine(path, filename));
                if (file.Exists)
                {
                    //Download route
                    var route = TimeTrackLogic.DownloadsUrl + file.Name;

                    //Download file with Url Route
                    string js = "window.open('" + route + "','_blank');";
                    // The script runs in the browser once this postback completes and opens the
                    // file in a new tab.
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
