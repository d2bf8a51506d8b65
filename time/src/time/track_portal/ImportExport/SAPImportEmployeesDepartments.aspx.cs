/*
 * Lets a user upload a file, preview its parsed rows and import them, with both parsing and import
 * done by the SAP helper created on every request. UploadFile saves the file into the temp folder
 * made on first load and stores the parsed table in session through dtExcel14. Postbacks rebind
 * the grid from that table, and ButtonImport_Click hands it to importDataTableEmployeesDepartment.
 * The import click does nothing until a file has parsed.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using track.application.Helpers;
using track.application.Logic.ImportExport;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class SAPImportEmployeesDepartments : BasePageExtended
    {

        /// <summary>
        /// Created anew in every Page_Load from TimeTrackLogic.Logic, so both event handlers can
        /// use it on postbacks.
        /// </summary>
        private global::track.application.Logic.ImportExport.SAP sap;
        /// <summary>
        /// Parsed rows kept in session under dtExcel14; the value is null until a file parses and
        /// is reset to null when parsing fails.
        /// </summary>
        public DataTable dtExcel14
        {
            get
            {
                return GetSessionValue<DataTable>("dtExcel14");
            }
            set
            {
                SetSessionValue("dtExcel14", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud access is always allowed; elsewhere it needs the licence's exportation
            // module, and a refusal returns before setup.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;
            #region ASYNC

            FileUploadDocument.Attributes["onchange"] = "UploadFile(this)";

            #endregion


            loadLanguageResources();
            sap = new global::track.application.Logic.ImportExport.SAP(TimeTrackLogic.Logic);

            // The temp folder is created only on the first plain load; UploadFile saves into it
            // through tempPath.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                //Temp Path
                string rootPath = Server.MapPath("~");
                if (!rootPath.EndsWith("\\")) rootPath = rootPath + "\\";
                tempPath = rootPath + @"temp\" + StringHelper.RandomString(8);
                try
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("", ex);
                }
            }
            else
            {
                // Rebinds the preview from session, because the grid holds no data of its own
                // across postbacks.
                if (dtExcel14 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel14;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "");

            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = Resx.SAPImportEmployeesDepartments;
            ButtonUploadDocument.Text = Resx.Load;
            ButtonImport.Text = Resx.Import;

            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {

        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            try
            {
                // With no parsed table the click does nothing; an empty table shows an alert.
                if (dtExcel14 != null)
                {
                    if (dtExcel14.Rows.Count == 0) 
                    { 
                        ShowAlertBox(Resx.ThereAreNoSyncDepartmentsUseTheUpdateButton, "Error"); 
                        return; 
                    }

                    // The success alert shows the count returned by the helper.
                    int lines = sap.importDataTableEmployeesDepartment(dtExcel14);
                    ShowAlertBox(Resx.Synchronized + " " + lines.ToString() + "! ", "Success");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import schedules from SAP!", ex);
                ShowAlertBox(Resx.ErrorImportingFile, "Error");
            }
        }

        /// <summary>
        /// Saves the posted file under a random 8-character name in tempPath, then parses it
        /// through the helper and binds the grid.
        /// </summary>
        protected void UploadFile(object sender, EventArgs e)
        {
            string FilePath = StringHelper.RandomString(8);
            string saveLocation = tempPath + "\\" + FilePath;

            FileUploadDocument.SaveAs(saveLocation);
            Label1.Visible = true;
            ButtonImport.Enabled = true;

            try
            {
                // If parsing throws, the previous session table is cleared and import is disabled.
                dtExcel14 = sap.importFileEmployeesDepartment(saveLocation);

                ASPxGridView1.DataSource = dtExcel14;
                ASPxGridView1.DataBind();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import employees from SAP: " + ex.Message, ex);
                dtExcel14 = null;
                ButtonImport.Enabled = false;
                // The grid is also cleared, so it no longer shows the previous file's rows.
                ASPxGridView1.DataSource = null;
                ASPxGridView1.DataBind();
                ShowAlertBox(Resx.ErrorImportingFile, "Error");
            }
        }
    }
}
