/*
 * Lets a user pick employees in a selection tree, fetch their ID records through the SAP logic
 * object, review them in a grid and write them to a downloadable text file. Consult replaces a
 * session-held list with the rows of every selected employee. Create file builds the file from
 * that same list, so it only works after a consult. Page_Load rebinds the grid from the session
 * list on each round trip.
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
    public partial class SAPExportIds : BasePageExtended
    {
        // add SAP attribute
        private global::track.application.Logic.ImportExport.SAP sap;

        /// <summary>
        /// Kept in session so that consulted rows survive until the file-creation request; it is
        /// null before the first consult.
        /// </summary>
        public List<global::track.application.ViewModels.SapViewModel.SapEmployeeId> SapEmployeeIdList
        {
            get { return GetSessionValue<List<global::track.application.ViewModels.SapViewModel.SapEmployeeId>>("SapEmployeeIdList"); }
            set { SetSessionValue("SapEmployeeIdList", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside the cloud, access follows the licence export-module flag, which counts as
            // false when the logic or licence is null; in the cloud access is granted. On refusal
            // nothing below runs, including creation of the logic object.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            //Load resources
            loadLanguageResources();

            //init sap logic
            sap = new global::track.application.Logic.ImportExport.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                //Load data
                LoadInitialData();
            }
            else
            {
                if (this.SapEmployeeIdList != null)
                {
                    //SETUP GRID
                    ASPxGridView1.DataSource = this.SapEmployeeIdList;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            //Titles
            UpdateBreadcrumbText(Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");
            PageHeaderLabel.Text = Resx.SAPExportIds;
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {
            
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A fresh empty list makes each consult replace earlier results instead of adding to
            // them.
            this.SapEmployeeIdList = new List<SapEmployeeId>();
            loadData();

            //SETUP GRID
            ASPxGridView1.DataSource = this.SapEmployeeIdList;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            var nodesSelected = this.SelectionTree.GetSelectedNodesReport();

            // For two selected nodes whose employees return 3 and 0 rows, the list ends with 3
            // rows.
            foreach (var node in nodesSelected)
            {
                LoadEmployeeData(node.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            var result = sap.getIDs(idEmployee);

            if (result != null && result.Count > 0)
            {
                //Add
                List<global::track.application.ViewModels.SapViewModel.SapEmployeeId> tmpList;
                // The appended list is written back through the setter so that session holds the
                // updated rows.
                if(this.SapEmployeeIdList == null)
                {
                    tmpList = new List<global::track.application.ViewModels.SapViewModel.SapEmployeeId>();
                }
                else
                {
                    tmpList = this.SapEmployeeIdList;
                }
                tmpList.AddRange(result);
                this.SapEmployeeIdList = tmpList;
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Without consulted rows the user gets an error alert and no file is written.
            if (this.SapEmployeeIdList == null || this.SapEmployeeIdList.Count == 0)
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
           
                string filename = "9_IDs.txt";

                //Create file
                sap.generateFileIDs(Path.Combine(tempDownloadsPath, filename), this.SapEmployeeIdList);

                FileInfo file = new FileInfo(Path.Combine(tempDownloadsPath, filename));

                // The window opens only if the file is on disk. Its URL appends the file name
                // directly to the downloads URL, with no separator added.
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
