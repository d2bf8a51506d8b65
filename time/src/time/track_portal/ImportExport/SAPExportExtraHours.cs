/*
 * Lets a user pick employees and a date range, fetch their extra hours through the SAP logic
 * object, review them in a grid and export them to a fixed-name text file opened in a new browser
 * window. Consult replaces the session rows and fills them per employee, later postbacks and
 * callbacks rebind the grid from them, and Create file writes them out. Page_Load rebuilds the SAP
 * object on each request, so the handlers can rely on it.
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
using track.domain.Constants;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportExtraHours : BasePageExtended
    {
        /// <summary>
        /// Created in every Page_Load from TimeTrackLogic.Logic, because page instances do not live
        /// across requests.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed rows under a fixed key, shared between the Consult and Create file
        /// clicks.
        /// </summary>
        public List<SapExtraHour> SapExtraHourList
        {
            get { return GetSessionValue<List<SapExtraHour>>("SapExtraHourList"); }
            set
            {
                SetSessionValue("SapExtraHourList", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without cloud mode the export licence flag decides, and a missing licence counts as
            // false; cloud mode passes true.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                // Date edits start from the employee filter dates on the logic object, only on the
                // first GET.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // The grid's data source is not kept between requests, so it is rebound from
                // session on postbacks and callbacks.
                if (SapExtraHourList != null)
                {
                    ASPxGridView1.DataSource = SapExtraHourList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = Resx.SAPExportExtraHours;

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
            // Refuses a range that ends before it starts; a single-day range is allowed.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Replaced before loading so results of an earlier Consult are not kept.
            SapExtraHourList = new List<SapExtraHour>();

            loadData();

            ASPxGridView1.DataSource = SapExtraHourList;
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
            // Drops any time part so the range starts at midnight of the first day.
            var startDate = ASPxDateEdit1.Date.Date;
            // The end of the range is the value AppConstants.GetEndDay returns for the selected
            // end date.
            var endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            var listExtraHours = sap.getExtraHours(idEmployee, startDate, endDate);
            if (listExtraHours != null && listExtraHours.Count > 0)
            {
                // Null or empty results skip this; otherwise rows are appended and the merged list
                // is stored back through the setter.
                var sapExtraHourList = SapExtraHourList ?? new List<SapExtraHour>();
                sapExtraHourList.AddRange(listExtraHours);
                SapExtraHourList = sapExtraHourList;
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Export needs rows from a prior Consult.
            if (SapExtraHourList == null || SapExtraHourList.Count == 0)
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
                    // Only logged; the method continues and the outer catch handles any later
                    // exception.
                    AppLog.Log.Error("", ex);
                }

                // Fixed name, so every export from this page writes to the same path.
                var filename = "6_TrabalhoSuplementar.txt";

                //Build file
                sap.generateFileExtraHours(System.IO.Path.Combine(path, filename), SapExtraHourList);

                //Check file exist to download
                System.IO.FileInfo file = new System.IO.FileInfo(System.IO.Path.Combine(path, filename));
                if (file.Exists)
                {
                    //Download route
                    var route = TimeTrackLogic.DownloadsUrl + file.Name;

                    //Download file with Url Route
                    string js = "window.open('" + route + "','_blank');";
                    // Registered through ScriptManager so the file opens in a new tab after this
                    // postback's response, inside the UpdatePanel too.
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
