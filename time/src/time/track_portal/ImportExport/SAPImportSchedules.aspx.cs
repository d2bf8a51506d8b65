/*
 * Uploads a schedules file, previews the rows the SAP logic parses from it, and imports them when
 * the user clicks Import. Page_Load checks access, sets the page texts and builds the SAP helper,
 * and on the first request only it creates a random folder under the site's temp directory.
 * UploadFile saves the file there and keeps the parsed table in session. Later postbacks rebind
 * the grid from that table, and ButtonImport_Click imports it.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Helpers;
using track.application.Logic.ImportExport;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using System.Data;
using System.IO;
using System.Web;
using ExcelDataReader;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class SAPImportSchedules : BasePageExtended
	{
		/// <summary>
		/// Created in each Page_Load once access is granted, so the handlers of that request can
		/// use it.
		/// </summary>
		private global::track.application.Logic.ImportExport.SAP sap;
		
		/// <summary>
		/// Session storage carries the parsed rows from the upload to the import. Null means there
		/// is nothing to import.
		/// </summary>
		public DataTable dtExcel9
		{
			get { return GetSessionValue<DataTable>(nameof(dtExcel9)); }
			set { SetSessionValue(nameof(dtExcel9), value); }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Only a cloud deployment or a licence with the exportation module passes. Null logic
			// or licence objects count as a failure.
			if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return; 
			
			FileUploadDocument.Attributes["onchange"] = "UploadFile(this)";

			loadLanguageResources();

			sap = new global::track.application.Logic.ImportExport.SAP(TimeTrackLogic.Logic);
			
			if (!IsCallback && !IsPostBack)
			{
				LoadInitialData();
				
				string serverPath = Server.MapPath("~");

				if (!serverPath.EndsWith("\\")) {
		            serverPath += "\\";
		        }
		        // For example, C:\site becomes C:\site\temp\ plus an eight-character random name.
		        tempPath = serverPath + "temp\\" + StringHelper.RandomString(8);
				try
				{
					System.IO.Directory.CreateDirectory(tempPath);
				}
				catch (Exception ex)
				{
					AppLog.Log.Error("", ex);
				}
			}
			else if (dtExcel9 != null)
			{
				// The grid is rebound from session on every round trip, or it would render empty.
				ASPxGridView1.Visible = true;
				ASPxGridView1.DataSource = dtExcel9;
				ASPxGridView1.DataBind();
			}
		}

		private void loadLanguageResources()
		{
			UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport);
			SetActiveMenuItems("ParentImportExport");

			PageHeaderLabel.Text = Resources.Localization.Resx.SAPImportSchedules;
			ButtonUploadDocument.Text = Resources.Localization.Resx.Load;
			ButtonImport.Text = Resources.Localization.Resx.Import;

			ConfigureGridResources(ASPxGridView1);
		}

		private void LoadInitialData()
		{
		}

		protected void ButtonImport_Click(object sender, EventArgs e)
		{
			try
			{				
				if (dtExcel9 != null)
				{
					if(dtExcel9.Rows.Count == 0)
					{
						ShowAlertBox(Resources.Localization.Resx.ThereAreNoSyncSchedulesUseTheUpdateButton, "Error");
						return;
					}
					// The returned count goes straight into the success message.
					int totRows = sap.importDataTableSchedules(dtExcel9);
                    ShowAlertBox(Resources.Localization.Resx.Synchronized + " " + totRows.ToString() + "!", "Success");
                }
			}
			catch (Exception exception)
			{
				AppLog.Log.Error("Error import schedules from SAP!", exception);
				ShowAlertBox(Resources.Localization.Resx.ErrorImportingFile, "Error");
			}
		}

		protected void UploadFile(object sender, EventArgs e)
		{
			// A random file name per upload keeps files from colliding in the folder.
			string filePath = Path.Combine(tempPath, StringHelper.RandomString(8) + ".tmp");
			FileUploadDocument.SaveAs(filePath);
			Label1.Visible = true;
			ButtonImport.Enabled = true;
			try
			{
				// Parse errors clear the session table and disable the import.
				dtExcel9 = sap.importFileSchedules(filePath);
				ASPxGridView1.DataSource = dtExcel9;
				ASPxGridView1.DataBind();
			}
			catch (System.Exception ex)
			{
				AppLog.Log.Error("Error import employees from SAP: " + ex.Message, ex);
				// Label1 and the grid's visibility are left as they were.
				dtExcel9 = null;
				ButtonImport.Enabled = false;
				ShowAlertBox(Resources.Localization.Resx.ErrorImportingFile, "Error");
			}
		}

	}
}
