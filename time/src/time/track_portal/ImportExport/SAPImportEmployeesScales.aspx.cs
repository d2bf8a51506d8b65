/*
 * Uploads a file of employee scales, shows the rows the SAP logic parses from it in a grid, and
 * imports them when asked. Page_Load checks access, sets the texts, builds the SAP helper and, on
 * the first request only, creates a randomly named folder under the site's temp directory.
 * UploadFile saves the file there and keeps the parsed table in session, where later postbacks
 * rebind the grid and ButtonImport_Click finds it. Without that table the import click does
 * nothing.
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
    public partial class SAPImportEmployeesScales : BasePageExtended
	{
		private global::track.application.Logic.ImportExport.SAP sap;
		
		/// <summary>
		/// Kept in session under its own name, so the parsed rows survive from the upload request
		/// to the import click. Null means nothing has been parsed yet or the last parse failed.
		/// </summary>
		public DataTable dtExcel12
		{
			get { return GetSessionValue<DataTable>(nameof(dtExcel12)); }
			set { SetSessionValue(nameof(dtExcel12), value); }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Access needs a cloud deployment or a licence with the exportation module. A null
			// logic or licence object counts as denied, and a denied user skips the rest of the
			// load.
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
		        // For example, C:\site first gains a trailing backslash, and the folder becomes
		        // C:\site\temp\ plus eight random characters.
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
			else if (dtExcel12 != null)
			{
				// The grid holds no rows across round trips, so every postback or callback rebinds
				// it from the session table.
				ASPxGridView1.Visible = true;
				ASPxGridView1.DataSource = dtExcel12;
				ASPxGridView1.DataBind();
			}
		}

		private void loadLanguageResources()
		{
			UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport);
			SetActiveMenuItems("ParentImportExport");

			PageHeaderLabel.Text = Resources.Localization.Resx.SAPImportEmployeesScales;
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
				if (dtExcel12 != null)
				{
					if(dtExcel12.Rows.Count == 0)
					{
						ShowAlertBox(Resources.Localization.Resx.ThereAreNoEmployeeScalesToSynchronizeUseTheRefreshButton, "Error");
						return;
					}
					int totRows = sap.importDataTableEmployeesScales(dtExcel12);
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
			// A new random name for each upload keeps earlier files in the folder from being
			// overwritten.
			string filePath = Path.Combine(tempPath, StringHelper.RandomString(8) + ".tmp");
			FileUploadDocument.SaveAs(filePath);
			Label1.Visible = true;
			// Both are switched on before parsing, and the catch block switches them off again.
			ButtonImport.Enabled = true;
			try
			{
				// A parse failure clears the session table, hides the grid and Label1, disables the
				// Import button and shows an error.
				dtExcel12 = sap.importFileEmployeesScales(filePath);
				ASPxGridView1.DataSource = dtExcel12;
				ASPxGridView1.DataBind();
			}
			catch (System.Exception ex)
			{
				AppLog.Log.Error("Error import employees from SAP: " + ex.Message, ex);
				dtExcel12 = null;
				Label1.Visible = false;
				ButtonImport.Enabled = false;
				ASPxGridView1.Visible = false;
				ShowAlertBox(Resources.Localization.Resx.ErrorImportingFile, "Error");
			}
		}

	}
}
