/*
 * Lets a user pick employees and a date range, fetch their night-work records through the SAP
 * logic object, review them in a grid and write them to a downloadable text file. Consult checks
 * the range, then replaces a session-held list with the rows of every selected employee. Create
 * file builds the file from that list, so it needs a prior consult. The date edits start from the
 * stored employee filter dates, and Page_Load rebinds the grid from session on each round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using track.application.ViewModels.SapViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportNightWork : BasePageExtended
    {
        // add SAP attribute
        private global::track.application.Logic.ImportExport.SAP sap;

        /// <summary>
        /// Kept in session so that consulted rows survive until the file-creation request; it is
        /// null before any consult.
        /// </summary>
        public List<global::track.application.ViewModels.SapViewModel.SapNightWork> SapNightWorkList
        {
            get { return GetSessionValue<List<global::track.application.ViewModels.SapViewModel.SapNightWork>>("SapNightWorkList"); }
            set { SetSessionValue("SapNightWorkList", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside the cloud, access follows the licence export-module flag, which counts as
            // false when the logic or licence is null; in the cloud access is granted. On refusal
            // nothing below runs.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            //Load resources
            loadLanguageResources();

            //init sap logic
            sap = new global::track.application.Logic.ImportExport.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                //Load data
                LoadInitialData();

                //date
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                // The date edits are seeded from the stored filter dates only on the first load,
                // so later postbacks keep the user's choice.
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            }
            else
            {
                if (this.SapNightWorkList != null)
                {
                    //SETUP GRID
                    ASPxGridView1.DataSource = this.SapNightWorkList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            //Titles
            UpdateBreadcrumbText(Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");
            PageHeaderLabel.Text = Resx.SAPExportNightWork;
            ASPxLabel2.Text = Resx.Employees + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel1.Text = Resx.EndDate + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {
            
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A range whose end date is earlier than its start date is refused with an alert, and
            // the previous list stays in place.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            }
            else
            {
                // A fresh empty list makes each consult replace earlier results.
                this.SapNightWorkList = new List<SapNightWork>();
                loadData();

                //SETUP GRID
                ASPxGridView1.DataSource = this.SapNightWorkList;
                ASPxGridView1.DataBind();
            }
        }

        private void loadData()
        {
            var nodesSelected = this.SelectionTree.GetSelectedNodesReport();

            foreach (var node in nodesSelected)
            {
                LoadEmployeeData(node.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // The edit values go to the SAP logic as they are. No start-of-day or end-of-day
            // adjustment is made here, so any time part they carry is kept.
            var result = sap.getNightWork(idEmployee, ASPxDateEdit1.Date, ASPxDateEdit2.Date);

            // A null or empty result for an employee leaves the list untouched; otherwise the rows
            // are appended and written back to session.
            if (result != null && result.Count > 0)
            {
                //Add
                List<global::track.application.ViewModels.SapViewModel.SapNightWork> tmpList;
                if (this.SapNightWorkList == null)
                {
                    tmpList = new List<global::track.application.ViewModels.SapViewModel.SapNightWork>();
                }
                else
                {
                    tmpList = this.SapNightWorkList;
                }
                tmpList.AddRange(result);
                this.SapNightWorkList = tmpList;
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Without consulted rows the user gets an error alert and no file is written.
            if (this.SapNightWorkList == null || this.SapNightWorkList.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData , "Error", "");
            }
            else
            {
                BuildConfFile();
            }
        }

        private void BuildConfFile()
        {
            try
            {
                string tempDownloadsPath = TimeTrackLogic.DownloadsPath;
                //Create downloads folder
                try
                {
                    // A failure to create the folder is only logged. Generation still runs, and
                    // any error it causes reaches the outer catch.
                    System.IO.Directory.CreateDirectory(tempDownloadsPath);
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("", ex);
                }
           
                // The name is fixed, so each export writes to the same path.
                string filename = "7_TrabalhoNocturno.txt";

                //Create file
                sap.generateFileNightWork(Path.Combine(tempDownloadsPath, filename), this.SapNightWorkList);

                FileInfo file = new FileInfo(Path.Combine(tempDownloadsPath, filename));

                // The window opens only if the file is on disk. Its URL appends the file name
                // directly to the downloads URL.
                if (file.Exists)
                {
                    //open file       
                    var tempFile = TimeTrackLogic.DownloadsUrl + file.Name;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + tempFile + "','_blank');", true);
                }

                //End Message
                ShowAlertBox(Resx.FileCreatedSuccess, "Success", "");
            }
            catch (Exception ex )
            {
                AppLog.Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(Resx.ErrorCreatingFile + "!", "Error", "");
            }
        }
    }
}
