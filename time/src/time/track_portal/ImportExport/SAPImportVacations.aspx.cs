/*
 * Imports vacation days from a fixed-width text file without going through the SAP helper.
 * UploadFile saves the file to a random temp folder that Page_Load creates on the first request.
 * importFile turns each line into a number, begin date and end date, and the result is kept in
 * session and shown in the grid. ButtonImport_Click then passes that table to importDataTable. For
 * each matching employee, importDataTable walks the date range one day at a time and adds a
 * one-day vacation wherever the day is free and the yearly balance allows it.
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
using track.application.Models;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class SAPImportVacations : BasePageExtended
	{		
		/// <summary>
		/// Held in session, so the rows parsed on upload are still there when Import is clicked.
		/// Null means no successful parse.
		/// </summary>
		public DataTable dtExcel15
		{
			get { return GetSessionValue<DataTable>(nameof(dtExcel15)); }
			set { SetSessionValue(nameof(dtExcel15), value); }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Access needs a cloud deployment or the exportation licence module. A denied user
			// skips the rest of the load.
			if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return; 
			
			FileUploadDocument.Attributes["onchange"] = "UploadFile(this)";

			loadLanguageResources();
			
			if (!IsCallback && !IsPostBack)
			{
				LoadInitialData();
				
				string serverPath = Server.MapPath("~");

				if (!serverPath.EndsWith("\\")) {
		            serverPath += "\\";
		        }
		        // For example, C:\site becomes C:\site\temp\ plus eight random characters.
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
			else if (dtExcel15 != null)
			{
				// Rebinding from session on every postback or callback keeps the preview visible.
				ASPxGridView1.Visible = true;
				ASPxGridView1.DataSource = dtExcel15;
				ASPxGridView1.DataBind();
			}
		}

		private void loadLanguageResources()
		{
			UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport);
			SetActiveMenuItems("ParentImportExport");

			PageHeaderLabel.Text = Resources.Localization.Resx.SAPImportVacations;
			ButtonUploadDocument.Text = Resources.Localization.Resx.Load;
			ButtonImport.Text = Resources.Localization.Resx.Import;

			ConfigureGridResources(ASPxGridView1);
		}

		private void LoadInitialData()
		{
		}

		/// <summary>
		/// Returns the number of vacation days added, not the number of rows, so a three-day range
		/// can count up to 3.
		/// </summary>
		public int importDataTable(DataTable dtResult)
        {
            int reg=0;

            for (int x=0; x<dtResult.Rows.Count; x++)
            {
                string number = dtResult.Rows[x]["number"].ToString();
                string beginDate = dtResult.Rows[x]["beginDate"].ToString();
                string endDate = dtResult.Rows[x]["endDate"].ToString();

                // Dates must be yyyyMMdd: characters 0-3 give the year, 4-5 the month and 6-7 the
                // day. A shorter or invalid value throws, and ButtonImport_Click catches it. Days
                // added before that row stay added.
                DateTime beginDt = new DateTime(Convert.ToInt32(beginDate.Substring(0,4)), Convert.ToInt32(beginDate.Substring(4,2)), Convert.ToInt32(beginDate.Substring(6,2)), 0, 0, 0);
                DateTime endDt = new DateTime(Convert.ToInt32(endDate.Substring(0,4)), Convert.ToInt32(endDate.Substring(4,2)), Convert.ToInt32(endDate.Substring(6,2)), 0, 0, 0);

                DataTable dtEmp = TimeTrackLogic.DbMethods.GetEmployeeFromRHNumber(number, false);

                // Rows whose number matches no employee are skipped. Only the first matching
                // employee is used.
                if(dtEmp!=null && dtEmp.Rows.Count>0)
                {
                    string idEmployee = dtEmp.Rows[0]["idEmployees"].ToString();
                    
                    // The range is inclusive, so equal begin and end dates process exactly one
                    // day.
                    while(beginDt <= endDt)
                    {
                        // Covers the whole day, from 00:00:00 to 23:59:59.
                        DateTime beginDate2 = beginDt.AddDays(1).AddSeconds(-1);

                        DataTable dtVac2 = TimeTrackLogic.DbMethods.GetEmployeeVacationFromDate(idEmployee, beginDt);
                        if(dtVac2 == null || dtVac2.Rows.Count == 0)
                        {
                            // A day that already has a vacation or an absence is left untouched.
                            DataTable dtAbsences = TimeTrackLogic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, beginDt, endDt, beginDt, false, false, true);
                            if(dtAbsences == null || dtAbsences.Rows.Count == 0)
                            {                                                            
                                double days = 1;

                                var vacations = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)), CrudFilter.Equal("Year", beginDt.Year)).ToList();
								if(vacations.Count == 0)
								{
									// If no summary exists for the year, it is calculated once and
									// read again. If there is still none, the day is skipped.
									TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmployee, beginDt.Year);
									vacations = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)), CrudFilter.Equal("Year", beginDt.Year)).ToList();
								}
								var vacationsResumeDbDt = vacations.FirstOrDefault();
								if(vacationsResumeDbDt == null)
								{
									beginDt = beginDt.AddDays(1);
									continue;
								}
								//Resume
								double total = vacationsResumeDbDt.Total;
								double older = vacationsResumeDbDt.Older;
								if(!vacationsResumeDbDt.OlderApproved)
									older = 0;
								double used = vacationsResumeDbDt.Used;
								// For example, with a total of 22, an older value of 3 that is not
								// approved, and 21 used, the balance is 22 + 0 - 21 = 1, so one
								// day fits. With 22 used, the balance is 0 and the day is skipped.
								double balance = total + older - used;
								if(days > (double)balance)
								{
									beginDt = beginDt.AddDays(1);
									continue;
								}

                                // The summary is read again for each day, and only a result other
                                // than "-1" counts as added.
                                if(TimeTrackLogic.Logic.VacationRepository.AddVacation(Guid.Parse(idEmployee),beginDt,beginDate2,days,"",true, AppIdentifiers.idVacationsDay, true) != "-1")
                                {
                                    reg++;
                                }
                            }
                        }
                        
                        // Each skip path advances the date itself before continue, so this line is
                        // reached only once per day.
                        beginDt = beginDt.AddDays(1);
                    }
                }
            }
            
            return reg;
        }

		protected void ButtonImport_Click(object sender, EventArgs e)
		{
			try
			{				
				if (dtExcel15 != null)
				{
					if(dtExcel15.Rows.Count == 0)
					{
						ShowAlertBox(Resources.Localization.Resx.ThereAreNoVacationsToSynchronizeUseTheRefreshButton, "Error");
						return;
					}
					int totRows = importDataTable(dtExcel15);
                    ShowAlertBox(Resources.Localization.Resx.Synchronized + " " + totRows.ToString() + "!", "Success");
                }
			}
			catch (Exception exception)
			{
				AppLog.Log.Error("Error import schedules from SAP!", exception);
				ShowAlertBox(Resources.Localization.Resx.ErrorImportingFile, "Error");
			}
		}

		/// <summary>
		/// Reads the file as ISO-8859-1 into a three-column string table.
		/// </summary>
		public DataTable importFile(string path)
        {
            DataTable dtTable = new DataTable();
			dtTable.Columns.Add("number", typeof(string));
			dtTable.Columns.Add("beginDate", typeof(string));
			dtTable.Columns.Add("endDate", typeof(string));
            if (dtTable != null)
            {
                dtTable.Rows.Clear();
            }

			using(StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("iso-8859-1")))
			{
				string line;
				while((line = sr.ReadLine()) != null)
				{
                    // Empty lines are ignored.
                    if(line.Length > 0)
                    {
                        // A non-empty line shorter than 24 characters throws here. The whole file
                        // is then rejected, and UploadFile reports the error.
                        string number = line.Substring(0, 8);
                        string beginDate = line.Substring(8, 8);
                        string endDate = line.Substring(16, 8);
						// Each field is trimmed, so padded numbers and dates are stored without
						// spaces. Characters after position 23 are ignored.
						dtTable.Rows.Add();					
						dtTable.Rows[dtTable.Rows.Count - 1]["number"] = number.Trim();					
						dtTable.Rows[dtTable.Rows.Count - 1]["beginDate"] = beginDate.Trim();					
						dtTable.Rows[dtTable.Rows.Count - 1]["endDate"] = endDate.Trim();					
                    }
				}
			}
			return dtTable;
		}

		protected void UploadFile(object sender, EventArgs e)
		{
			// Each upload gets a random .tmp name in the folder, so earlier uploads are not
			// overwritten.
			string filePath = Path.Combine(tempPath, StringHelper.RandomString(8) + ".tmp");
			FileUploadDocument.SaveAs(filePath);
			Label1.Visible = true;
			ButtonImport.Enabled = true;
			try
			{
				// On a read error the exception is logged and shown, the session table is cleared
				// and the Import button is disabled.
				dtExcel15 = importFile(filePath);
				// The grid is made visible here because the first load does not show it.
				ASPxGridView1.Visible = true;
				ASPxGridView1.DataSource = dtExcel15;
				ASPxGridView1.DataBind();
			}
			catch (System.Exception ex)
			{
				AppLog.Log.Error("Error import employees from SAP: " + ex.Message, ex);
				dtExcel15 = null;
				ButtonImport.Enabled = false;
				ShowAlertBox(Resources.Localization.Resx.ErrorImportingFile, "Error");
			}
		}
	}
}
