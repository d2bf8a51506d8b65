/*
 * Lets a user pick employees and a date range, fetch their absences through the SAP logic object,
 * review them in a grid and write them to a fixed-name text file that the browser then opens from
 * the downloads URL. The fetched rows live in session, so the Consult click fills them, later
 * postbacks and callbacks rebind the grid from them, and the Create file click exports them.
 * Create file therefore only has data after a successful Consult in the same session. Each request
 * rebuilds the SAP object in Page_Load before any handler uses it.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Logic.ImportExport;
using track.application.ViewModels.SapViewModel;
using track.domain.Constants;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using DevExpress.Web;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportAbsences : BasePageExtended
    {
        /// <summary>
        /// Created again on every Page_Load from TimeTrackLogic.Logic, because page instances do
        /// not survive between requests; all queries and the file write use it.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed rows under a fixed key, so they outlive the request that loaded them; the
        /// setter must be called for changes to a new list to reach the session.
        /// </summary>
        public List<SapAbsence> SapAbsenceList
        {
            get { return GetSessionValue<List<SapAbsence>>("SapAbsenceList"); }
            set
            {
                SetSessionValue("SapAbsenceList", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside cloud mode the export licence flag decides access, and a missing licence or
            // logic object counts as false; in cloud mode access is checked with true.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // The grid's data source is not kept between requests, so on postbacks and
                // callbacks it is rebound from the session rows to keep paging and sorting
                // working.
                if (SapAbsenceList != null)
                {
                    ASPxGridView1.DataSource = SapAbsenceList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = Resx.SAPExportAbsences;
            ASPxLabel2.Text = Resx.Employees + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel1.Text = Resx.EndDate + ":";

            ButtonImport.Text = Resx.Consult;

            ButtonCreate.Text = Resx.CreateFile;

            ConfigureGridResources(ASPxGridView1, null, null, null);
        }

        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Replaced before loading so a second Consult does not append to the rows of the
            // first.
            SapAbsenceList = new List<SapAbsence>();

            loadData();

            ASPxGridView1.DataSource = SapAbsenceList;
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
            // The end date is pushed to the last second of its day, so an end date at midnight
            // becomes 23:59:59 of the same day and absences on that day are included.
            var listAbsences = sap.getAbsences(idEmployee, ASPxDateEdit1.Date, ASPxDateEdit2.Date.AddDays(1).AddSeconds(-1));
            if (listAbsences != null && listAbsences.Count > 0)
            {
                // Null or empty results leave the session untouched; otherwise the rows are
                // appended and written back through the setter.
                var sapAbsenceList = SapAbsenceList ?? new List<SapAbsence>();
                sapAbsenceList.AddRange(listAbsences);
                SapAbsenceList = sapAbsenceList;
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Blocks export until a Consult has produced at least one row.
            if (SapAbsenceList == null || SapAbsenceList.Count == 0)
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
                    // A failure here is only logged; the export still goes on, and any later
                    // exception lands in the outer catch.
                    AppLog.Log.Error("", ex);
                }

                // The name is fixed, so every export from this page targets the same path in the
                // downloads folder.
                var filename = "3_ausencias.txt";

                //Build file
                sap.generateFileAbsences(System.IO.Path.Combine(path, filename), SapAbsenceList);

                //Check file exist to download
                System.IO.FileInfo file = new System.IO.FileInfo(System.IO.Path.Combine(path, filename));
                if (file.Exists)
                {
                    //Download route
                    var route = TimeTrackLogic.DownloadsUrl + file.Name;

                    //Download file with Url Route
                    string js = "window.open('" + route + "','_blank');";
                    // Registered through ScriptManager so the window opens after this postback's
                    // response, including partial updates inside the UpdatePanel.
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
