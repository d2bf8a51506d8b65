/*
 * Lets a user upload a department spreadsheet, parse it through the SAP logic object into a table
 * shown in a grid, and then import that table. On first load a randomly named temp folder is
 * created to receive uploads. UploadFile saves the file there, parses it and keeps the table in
 * session, where Page_Load rebinds it on each round trip. The import button reads the table and
 * then refreshes employee and department data.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using track.infrastructure.logging;

namespace time.track_portal.ImportExport
{
    public partial class SAPImportDepartments : BasePageExtended
    {
        //add SAP attribute
        private global::track.application.Logic.ImportExport.SAP sap;

        /// <summary>
        /// Session-held parsed table. It is null before a successful upload and is reset to null
        /// when parsing fails.
        /// </summary>
        public DataTable dtExcel13
        {
            get { return GetSessionValue<DataTable>("dtExcel13"); }
            set { SetSessionValue("dtExcel13", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            // Each change of the file input runs the client-side UploadFile function.
            FileUploadDocument.Attributes["onchange"] = "UploadFile(this)";

            //Load resources
            loadLanguageResources();

            //init sap logic
            sap = new global::track.application.Logic.ImportExport.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();

                String physicalTempPath = Server.MapPath("~");
                if (!physicalTempPath.EndsWith("\\")) physicalTempPath = physicalTempPath + "\\";
                // A trailing backslash is added to the root first so the parts join correctly. The
                // 8 random characters give each first visit its own upload folder.
                tempPath = physicalTempPath + "temp\\" + global::track.application.Helpers.StringHelper.RandomString(8);
                //Create upload folder
                try
                {
                    System.IO.Directory.CreateDirectory(tempPath); //guarantee that the folder exists
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("", ex);
                }
            }
            else
            {
                if (dtExcel13 != null)
                {
                    ASPxGridView1.Visible = true;
                    //SETUP GRID
                    ASPxGridView1.DataSource = dtExcel13;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            //Titles
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");
            PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.SAPImportDepartments;

            ButtonUploadDocument.Text = global::track.resources.Resources.Localization.Resx.Load;
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Import;

            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {
            
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            try
            {
                // With no table nothing is imported and no alert is shown. An empty table shows an
                // alert and returns before the refresh at the end.
                if (this.dtExcel13 != null)
                {
                    if (this.dtExcel13.Rows.Count == 0)
                    {
                        //Error! -> There are no Syncs here.. please press the update button.
                        ShowAlertBox(global::track.resources.Resources.Localization.Resx.ThereAreNoSyncDepartmentsUseTheUpdateButton, "Error", "");
                        return;
                    }

                    // The returned count is shown in the success message.
                    int total = this.sap.importDataTableDepartments(this.dtExcel13);

                    //Success!
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.Synchronized + " " + total.ToString() + "!", "Success", "");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import scales from SAP!", ex);

                //Error!
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorImportingFile, "Error", "");
            }

            // Runs after a success, a null table or a failed import, but not after the empty-table
            // early return.
            RefreshEmployeesDepartmentsData(false, true);
        }

        protected void UploadFile(object sender, EventArgs e)
        {
            //Grava ficheiro para pasta temp
            var fileName = Path.GetFileName(FileUploadDocument.FileName);
            // Path.GetFileName above drops any directory part of the client file name, so only the
            // bare name is joined to the temp folder.
            var tmpDocName = this.tempPath + "\\" + fileName;
            // A name that resolves outside the folder is logged and the upload is ignored.
            if (!IsInsideFolder(this.tempPath, tmpDocName))
            {
                AppLog.Log.Error("Invalid upload file name: " + fileName);
                return;
            }
            // The import button is enabled as soon as the file is saved. If parsing below fails,
            // the button is disabled again and the session table is cleared.
            this.FileUploadDocument.SaveAs(tmpDocName);
            this.Label1.Visible = true;
            this.ButtonImport.Enabled = true;

            try
            {
                //Import xls file
                this.dtExcel13 = this.sap.importFileDepartments(tmpDocName);

                //SETUP GRID
                ASPxGridView1.DataSource = dtExcel13;
                ASPxGridView1.DataBind();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import employees from SAP: " + ex.Message, ex);
                this.dtExcel13 = null;
                this.ButtonImport.Enabled = false;
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorImportingFile, "Error", "");
            }
        }

        /// <summary>
        /// Resolves both paths and compares the file's directory with the folder, ignoring case and
        /// trailing separators; an empty file name fails at once. For a folder F, F\a.xlsx passes.
        /// F\.. resolves to F's parent, whose directory differs from F, so it fails, and a file in
        /// a subfolder of F also fails.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            if (string.IsNullOrEmpty(Path.GetFileName(filePath))) return false;
            string baseFull = Path.GetFullPath(folder).TrimEnd('\\', '/');
            string fileDir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            return string.Equals(baseFull, fileDir?.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase);
        }
    }
}
