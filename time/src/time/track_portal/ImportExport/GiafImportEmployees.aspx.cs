/*
 * Imports employees from an uploaded GIAF file in three steps. The upload saves the file to the
 * temp folder and keeps its path in session. Consult parses the file through GIAF into dtExcel7
 * and shows it in the grid. Import hands dtExcel7 to GIAF and reports how many employees were
 * synchronized, and postbacks rebind the grid from dtExcel7.
 */
using DevExpress.Web;
using System;
using System.Data;
using track.application.Logic.ImportExport;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class GiafImportEmployees : BasePageExtended
    {
        /// <summary>
        /// Path of the last uploaded file, kept in session so it is still there between the upload
        /// request and the later Consult click.
        /// </summary>
        public string GiafImportEmployeesFileName
        {
            get => GetSessionValue<string>("GiafImportEmployeesFileName");
            set => SetSessionValue("GiafImportEmployeesFileName", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            {
                return;
            }
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("GIAF");
                LoadInitialData();
                UpdateTempPath();
            }
            else
            {
                if (dtExcel7 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel7;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "GIAF");
            SetActiveMenuItems("ParentImportExport", "GIAF");

            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = "Importar Funcionários";
            ButtonImport.Text = Resx.Import;
        }

        private void LoadInitialData()
        {
            dtExcel7 = new DataTable();
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Import sends whatever dtExcel7 holds; before any Consult this is the empty table
            // created on the first load.
            var count = new GIAF(TimeTrackLogic.Logic).ImportDataTableEmployees(dtExcel7);

            ShowAlertBox(Resx.Synchronized + " " + count + " " + Resx.Employees, "Success");
        }

        protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            // Only the file-name part of the client's name is kept and joined to tempPath, so any
            // folder in the uploaded name is dropped.
            GiafImportEmployeesFileName = tempPath + "\\" + System.IO.Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(GiafImportEmployeesFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // Import is enabled before parsing, so it stays enabled even when the file fails to
            // load and the alert below is shown.
            ButtonImport.Enabled = true;
            try
            {
                GIAF objGIAF = new GIAF(TimeTrackLogic.Logic);

                dtExcel7 = objGIAF.ImportFileEmployees(GiafImportEmployeesFileName);

                ASPxGridView1.DataSource = dtExcel7;
                ASPxGridView1.DataBind();
            }
            catch (Exception)
            {
                ShowAlertBox(Resx.ErrorLoadingEmployeesFileIncoherent, "Error");
            }
        }
    }
}
