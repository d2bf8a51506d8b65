/*
 * Uploads a schedule-scales file, previews the rows the SAP logic parses from it in a grid, and
 * imports them on demand. Page_Load checks access, sets the texts and builds the SAP helper, and
 * on the first request only it creates a random upload folder under the site's temp directory.
 * UploadFile saves the file there and stores the parsed table in session. Postbacks rebind the
 * grid from that table, and ButtonImport_Click imports it.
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
    public partial class SAPImportScales : BasePageExtended
	{
		/// <summary>
		/// Rebuilt in every Page_Load after the access check, so the upload and import handlers of
		/// the same request can use it.
		/// </summary>
		private global::track.application.Logic.ImportExport.SAP sap;
		
		/// <summary>
		/// Session-backed under its own name, so it persists between requests. Null means no
		/// successful parse has happened.
		/// </summary>
		public DataTable dtExcel11
		{
			get { return GetSessionValue<DataTable>(nameof(dtExcel11)); }
			set { SetSessionValue(nameof(dtExcel11), value); }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// A cloud deployment or the exportation licence module grants access. A missing logic
			// or licence object denies it and ends the load early.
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
		        // With a root of C:\site this yields C:\site\temp\ followed by eight random
		        // characters.
		        tempPath = serverPath + "temp\\" + StringHelper.RandomString(8);
				try
				{
					System.IO.Directory.CreateDirectory(tempPath);
				}
				catch (Exception ex)
				{
					// A folder creation error is logged, and the page still loads.
					AppLog.Log.Error("", ex);
				}
			}
			else if (dtExcel11 != null)
			{
				// Rebinding on each round trip keeps the preview grid filled after postbacks and
				// callbacks.
				ASPxGridView1.Visible = true;
				ASPxGridView1.DataSource = dtExcel11;
				ASPxGridView1.DataBind();
			}
		}

		private void loadLanguageResources()
		{
			UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport);
			SetActiveMenuItems("ParentImportExport");

			PageHeaderLabel.Text = Resources.Localization.Resx.SAPImportScales;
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
				// A null table, meaning no successful upload yet, makes the click do nothing.
				if (dtExcel11 != null)
				{
					if(dtExcel11.Rows.Count == 0)
					{
						ShowAlertBox(Resources.Localization.Resx.ThereAreNoSyncSchedulesUseTheUpdateButton, "Error");
						return;
					}
					int totRows = sap.importDataTableScales(dtExcel11);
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
			// Each upload gets its own random .tmp name, so earlier files are kept.
			string filePath = Path.Combine(tempPath, StringHelper.RandomString(8) + ".tmp");
			FileUploadDocument.SaveAs(filePath);
			Label1.Visible = true;
			ButtonImport.Enabled = true;
			try
			{
				// On a parse error the exception is logged, the session table is cleared and the
				// Import button is disabled.
				dtExcel11 = sap.importFileScales(filePath);
				ASPxGridView1.DataSource = dtExcel11;
				ASPxGridView1.DataBind();
			}
			catch (System.Exception ex)
			{
				AppLog.Log.Error("Error import employees from SAP: " + ex.Message, ex);
				dtExcel11 = null;
				ButtonImport.Enabled = false;
				ShowAlertBox(Resources.Localization.Resx.ErrorImportingFile, "Error");
			}
		}
	}
}
