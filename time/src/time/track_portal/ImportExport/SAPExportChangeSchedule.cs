/*
 * Lets a user pick employees and a date range, fetch their schedule changes through the SAP logic
 * object, review them in a grid and export them to a fixed-name text file opened in a new browser
 * window. The rows persist in session: Consult refills them, postbacks and callbacks rebind the
 * grid from them, and Create file exports them. Unlike replacing the list, Consult here clears the
 * stored list and lets LoadEmployeeData create it when it is still null. A fresh SAP object is
 * built in Page_Load on every request.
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
    public partial class SAPExportChangeSchedule : BasePageExtended
    {
        /// <summary>
        /// Recreated on each Page_Load from TimeTrackLogic.Logic, so it is always ready before any
        /// click handler runs.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed rows under a fixed key; null until the first Consult that finds data.
        /// </summary>
        public List<SapChangeSchedule> SapChangeScheduleList
        {
            get { return GetSessionValue<List<SapChangeSchedule>>("SapChangeScheduleList"); }
            set
            {
                SetSessionValue("SapChangeScheduleList", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Non-cloud installs need the export licence flag, a missing licence counting as
            // false; cloud installs pass true.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                // The date edits start from the employee filter dates held by the logic object,
                // only on the first GET.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // Rebinding from session keeps the grid populated on postbacks and callbacks,
                // since its data source is not kept between requests.
                if (SapChangeScheduleList != null)
                {
                    ASPxGridView1.DataSource = SapChangeScheduleList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = Resx.SAPExportChangeSchedule;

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
            // Rejects a range whose end precedes its start; equal dates are allowed.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The existing session list is emptied in place instead of being replaced; on the
            // first consult it is null and LoadEmployeeData creates it.
            if (SapChangeScheduleList != null)
            {
                SapChangeScheduleList.Clear();
            }

            loadData();

            // If no selected employee returned rows on the first Consult, the list stays null and
            // the grid is bound to null.
            ASPxGridView1.DataSource = SapChangeScheduleList;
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
            // The dates go in as selected, with no shift of the end date to the end of its day.
            var listSchedule = sap.getChangeSchedule(idEmployee, ASPxDateEdit1.Date, ASPxDateEdit2.Date);
            if (listSchedule != null && listSchedule.Count > 0)
            {
                // Falls back to a new list when the session holds none, then writes the merged
                // list back through the setter.
                var sapChangeScheduleList = SapChangeScheduleList ?? new List<SapChangeSchedule>();

                sapChangeScheduleList.AddRange(listSchedule);

                SapChangeScheduleList = sapChangeScheduleList;
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Export needs at least one row from a previous Consult.
            if (SapChangeScheduleList == null || SapChangeScheduleList.Count == 0)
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

                // Fixed name, so repeated exports from this page target the same file.
                var filename = "2_Subst.txt";

                //Build file
                sap.generateFileChangeSchedule(System.IO.Path.Combine(path, filename), SapChangeScheduleList);

                //Check file exist to download
                System.IO.FileInfo file = new System.IO.FileInfo(System.IO.Path.Combine(path, filename));
                if (file.Exists)
                {
                    //Download route
                    var route = TimeTrackLogic.DownloadsUrl + file.Name;

                    //Download file with Url Route
                    string js = "window.open('" + route + "','_blank');";
                    // ScriptManager emits the script with this postback's response, so the
                    // download opens after the update is applied.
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
