/*
 * Builds a fixed-width text export of extra hours and absences for the selected employees and date
 * range. A query button fills a shared DataTable row by row and shows it in the grid, and a second
 * button writes that table out line by line and opens the download. The table's schema comes from
 * BuildFinalTable, so it must exist before querying, and the file can only be written after a
 * query has filled rows. The radio list picks extra hours only, absences only, or both, and each
 * query and export writes a system audit entry in four languages.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using AppDictionary = track.resources.Resources.Localization.Resx;

#endregion

namespace time.track_portal.ImportExport
{
	/// <summary>
	/// Page state lives in the _finalresult2 table, which each request both reads and writes:
	/// LoadEmployeeData appends rows to it, the grid binds to it, and BuildConfFile serialises it.
	/// </summary>
	public class Phc : BasePageExtended
	{
		#region Loaders

		/// <summary>
		/// The page is reachable only when the deployment is cloud or the licence enables the
		/// exportation module. Otherwise it returns before any control is set up.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
            //Page Access 
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return;

            // Labels are localised on every request, postbacks included, so the texts stay correct
            // after any round trip.
            loadLanguageResources();

            // The first load seeds the date pickers from the filters stored on the user's session
            // details, so the last range chosen elsewhere carries over.
            if (!IsCallback && !IsPostBack)
			{
                AddViewPageAudit("PhcManagementSoftware", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                
                // Only the empty column schema is created here, and no data is queried until the
                // user presses the query button.
                LoadInitialData();
			}
			else
				if (_finalresult2 != null)
				{
					// On postbacks and callbacks the grid is rebound to the existing table so
					// paging and sorting keep showing the last query's rows.
					ASPxGridView1.DataSource = _finalresult2;
					ASPxGridView1.DataBind();
				}
		}

		/// <summary>
		/// Radio items are addressed by index 0, 1, 2, which must match the values "0" (all), "1"
		/// (extra hours) and "2" (absences) that LoadEmployeeData and BuildConfFile test.
		/// </summary>
		private void loadLanguageResources()
		{
            UpdateBreadcrumbText(AppDictionary.ImportExport, AppDictionary.PhcManagementSoftware);
            SetActiveMenuItems("ParentImportExport", "PHCfile");

            // LOAD LANGUAGE RESOURCES
            ConfigureGridResources(ASPxGridView1);
            
            PageHeaderLabel.Text = AppDictionary.PhcManagementSoftware;
			ASPxLabel3.Text = AppDictionary.ExportType + ":";
			ASPxRadioButtonList1.Items[0].Text = AppDictionary.AllM;
			ASPxRadioButtonList1.Items[1].Text = AppDictionary.ExtraHours;
			ASPxRadioButtonList1.Items[2].Text = AppDictionary.Absences;
			
			ASPxLabel1.Text = AppDictionary.EndDate + ":";
			ASPxLabel5.Text = AppDictionary.StartDate + ":";
			ASPxLabel2.Text = AppDictionary.Employees + ":";
			ButtonImport.Text = AppDictionary.Consult;
			ButtonCreate.Text = AppDictionary.CreateFile;
		}

		#endregion

		#region Initial Data

		/// <summary>
		/// Initial data is only the table layout, because rows depend on the user's selection.
		/// </summary>
		private void LoadInitialData()
		{
			BuildFinalTable();
		}

		/// <summary>
		/// The column names here are the keys used by LoadEmployeeData when filling rows and by
		/// BuildConfFile when writing the file. Renaming a column means changing all three places.
		/// </summary>
		private void BuildFinalTable()
		{
			_finalresult2 = new DataTable();
			_finalresult2.Columns.Add("company");
			_finalresult2.Columns.Add("numberEmployee");
			_finalresult2.Columns.Add("nameEmployee");
			_finalresult2.Columns.Add("date");
			_finalresult2.Columns.Add("type");
			_finalresult2.Columns.Add("quantity");
			_finalresult2.Columns.Add("factor");
			_finalresult2.Columns.Add("code");
			_finalresult2.Columns.Add("codeDepartment");
		}

		#endregion

		#region General Events

		/// <summary>
		/// The query runs in order: check the range, store it, clear the rows, audit, load, then
		/// bind. Clearing keeps the columns and removes earlier rows, so a repeated query does not
		/// duplicate them.
		/// </summary>
		protected void ButtonImport_Click(object sender, EventArgs e)
		{
			// An end date before the start date stops the query before any state changes.
			if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
			{
				ShowAlertBox(AppDictionary.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
			}

            // The chosen range is written back to the session filters so the next first load of
            // this or another page starts from it.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            _finalresult2.Clear();
            #region Log Report

            // The same audit text is formatted once per language, using the selected export type,
            // the selection tree's node text and both dates as arguments.
            var logPT = string.Format(Shared.Rm_GetString("ConsultPhc", "PT"), Shared.Rm_GetString("PhcManagementSoftware", "PT"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var logEN = string.Format(Shared.Rm_GetString("ConsultPhc", "EN"), Shared.Rm_GetString("PhcManagementSoftware", "EN"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var logFR = string.Format(Shared.Rm_GetString("ConsultPhc", "FR"), Shared.Rm_GetString("PhcManagementSoftware", "FR"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var logES = string.Format(Shared.Rm_GetString("ConsultPhc", "ES"), Shared.Rm_GetString("PhcManagementSoftware", "ES"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, logPT, logEN, logFR, logES, "" + TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers, "Portal");
            #endregion
            loadData();
            // An empty result usually means no codes are set up for the types found, so the user
            // sees an info message, and the empty grid is still bound.
            if (_finalresult2.Rows.Count == 0)
            {
                ShowAlertBox(AppDictionary.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }
            ASPxGridView1.DataSource = _finalresult2;
            ASPxGridView1.DataBind();
		}

		/// <summary>
		/// Each selected employee is processed on its own, so one employee's failure is logged
		/// inside LoadEmployeeData and does not stop the rest.
		/// </summary>
		private void loadData()
		{
			foreach (EmployeeReportDto employee in this.SelectionTree.GetSelectedNodesReport())
			{
				LoadEmployeeData(employee.IdEmployees.ToString());
			} 
		}
		/// <summary>
		/// Extra hours and absences sit in separate try blocks, so a failure in the first still
		/// lets the second add rows for the same employee.
		/// </summary>
		private void LoadEmployeeData(string idEmployee)
		{
			
			// The id is parsed back into a Guid and wrapped in a one-item list because the
			// repository calls filter by a list of employees.
			Guid id = Guid.Parse(idEmployee);
			List<Guid> idEmployees = new List<Guid>();
			idEmployees.Add(id);
			// An employee not found in the cached auxiliary employees adds no rows.
			EmployeeDto employeeDto = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
			if (employeeDto == null) return;

			DateTime start = ASPxDateEdit1.Date.Date;
			DateTime end = ASPxDateEdit2.Date.GetEndDay();
			// Value "0" sets both, which makes both the "1" and "2" branches run.
			bool both = false;
			
			try
			{
                //Extra Hours
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
					both = true;
				if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 | both == true)
				{
					// Extra hours are fetched in date order within the selected range, from the
					// start day's midnight to the end date passed through GetEndDay.
					List<ExtraHourDto> extraHours = CrudService.GetByFilters<ExtraHourDto>(new[] { CrudFilter.In("IdEmployees", idEmployees), CrudFilter.Between("Date", start, end) }, new[] { CrudOrderBy.Ascending("Date") });
					if (extraHours != null && extraHours.Count > 0)
					{
                        // Work resumes are loaded for the same range with unapproved extra hours
                        // included, and are used only to check which days have a resume.
                        List<WorkResumeAggregateDto> workResumes = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(idEmployees, start, end, false, onlyExtraHoursApproved: false);
						// This threshold is subtracted from each qualifying record, and records
						// below it are dropped.
						int minToExport = Core.GetMinExtraHoursToExport(employeeDto);
						foreach (ExtraHourDto extraHour in extraHours)
						{
							string strQuantity = extraHour.Quantity.ToString();
							// A record is exported when its type counts as ignore-approved or a
							// work resume exists on its process date. Any other record is skipped.
							if (DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours) || workResumes.FirstOrDefault(wr => wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) != null)
							{
								if (minToExport > 0)
								{
									try
									{
										// A quantity below the threshold is skipped, and one equal
										// to it gives a difference of zero, which is skipped too.
										// For example, with a threshold of 1, a quantity of 3
										// becomes "2.00" and a quantity of 1 is dropped.
										if (minToExport > extraHour.Quantity) continue;
										decimal dec_subtraction = extraHour.Quantity - minToExport;
										if (dec_subtraction > 0)
										{
											strQuantity = string.Format("{0:0.00}", dec_subtraction);
										}
										else continue;
									}
									catch (Exception ex)
									{
										AppLog.Log.Error("", ex);
									}
								}
								// The HR number is preferred, and when it is blank after trimming
								// the internal employee number is used.
								string numEmployee = employeeDto.RhEmployeeNumber.Trim();
								if (numEmployee == string.Empty)
									numEmployee = employeeDto.Number.ToString();
								double valor = 0;
								try
								{
									// The quantity is parsed back to a double and rounded to one
									// decimal. If parsing throws, the value stays 0 and no row is
									// added.
									valor = Math.Round(Conversions.GetDouble(strQuantity, 0), 1);
								}
								catch (Exception ex)
								{
									AppLog.Log.Error("", ex);
								}
								
								// A type missing from the cached extra-hour types gives factor 0.
								decimal factor = AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours)?.Factor ?? 0;
								if (valor > 0)
								{
									// Extra-hour rows carry type "02", a two-decimal quantity and
									// a six-decimal factor. BuildConfFile later strips their
									// separators.
									_finalresult2.Rows.Add();
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["company"] = employeeDto.NotesDecrypt;
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["numberEmployee"] = numEmployee;
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["nameEmployee"] = employeeDto.Name;
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["date"] = extraHour.Date.ToString("yyyy-MM-dd");
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["type"] = "02";
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["quantity"] = valor.ToString("0.00");
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["factor"] = factor.ToString("0.000000");
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["code"] = Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
									_finalresult2.Rows[_finalresult2.Rows.Count - 1]["codeDepartment"] = AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employeeDto.IdDepartment)?.Code ?? string.Empty;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours PHC Soft", ex);
			}
			// The absence branch runs even when the extra-hour branch failed.
			try
			{   
				//Absences
				if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 | both == true)
				{
                    // Absences come with their reason, whose code goes into the row's code column.
                    List<AbsenceWithReasonDto> absences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployees, start, end);

					if (absences != null)
					{
						foreach (AbsenceWithReasonDto absence in absences)
						{
							// Zero-length absences are skipped.
							TimeSpan ts = new TimeSpan(absence.Hours, absence.Minutes, 0);
							if (ts.TotalMinutes>0)
							{
								string numEmployee = employeeDto.RhEmployeeNumber.Trim();
								if (numEmployee == string.Empty)
									numEmployee = employeeDto.Number.ToString();
								string subtotalltAbsences = "";
								//0,0
								if (ts.Minutes!=0)
								{
									// Leftover minutes round to half hours in a comma-decimal
									// string: 2h10 gives "2,50", 2h40 gives "3,00", and 2h00 gives
									// "2,00".
									if (ts.Minutes > 30)
										subtotalltAbsences = ((int)ts.TotalHours + 1).ToString() + ",00";
									else
										subtotalltAbsences = ((int)ts.TotalHours).ToString() + ",50";
								}
								else
									subtotalltAbsences = ((int)ts.TotalHours).ToString() + ",00";

								_finalresult2.Rows.Add();
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["company"] = employeeDto.NotesDecrypt;
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["numberEmployee"] = numEmployee;
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["nameEmployee"] = employeeDto.Name;
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["date"] = absence.StartDate.ToString("yyyy-MM-dd");
								// Absence rows carry type "01" and a fixed zero factor.
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["type"] = "01";
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["quantity"] = subtotalltAbsences;
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["factor"] = "0.000000";
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["code"] = absence.ReasonCode;
								_finalresult2.Rows[_finalresult2.Rows.Count - 1]["codeDepartment"] = AuxiliarTables?.Departments?.FirstOrDefault(x => x.IdDepartment == employeeDto.IdDepartment)?.Code ?? string.Empty;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences PHC Soft", ex);
			}
		}

		/// <summary>
		/// Writing needs at least one queried row in the current table.
		/// </summary>
		protected void ButtonCreate_Click(object sender, EventArgs e)
		{
			if (_finalresult2.Rows.Count==0)
			{
				ShowAlertBox(AppDictionary.TheTableHasNoData, "Error", "");
                return;
			}
			BuildConfFile();
		}

		/// <summary>
		/// The outer try catches failures before or while creating the file. The inner try covers
		/// writing the rows, so the writer is still closed after a row error.
		/// </summary>
		private void BuildConfFile()
		{
			try
			{
				#region Sistem Logs

				var logPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "PHC");
				var logEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "PHC");
				var logFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "PHC");
				var logES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "PHC");

				TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, logPT, logEN, logFR, logES, "" + TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers, "Portal");

				#endregion
				StreamWriter Linha = null;
				// The minute-level timestamp and a unique suffix make the file name unique, so a
				// second export within the same minute does not overwrite the file. Types 1 and 2 add a
				// localized prefix, and "all" has none.
				string sFilename = "PHC_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
				// Value 1 adds the localised extra-hours prefix with spaces removed, value 2 adds
				// the absences prefix, and value 0 adds none.
				switch (Convert		.ToInt32(ASPxRadioButtonList1.Value))
				{
					case 1:
						sFilename = AppDictionary.ExtraHrs.Replace(" ","") + sFilename;
						break;
					case 2:
						sFilename = AppDictionary.Absences + sFilename;
                        break;
				}
				string sDir = Path.Combine(TimeTrackLogic.DownloadsPath, sFilename);

				// Ensure directory exists
				FileHelper.EnsureDirectoryExists(sDir);

				// File.CreateText creates the file or overwrites an existing one, writing UTF-8
				// text.
				Linha = File.CreateText(sDir);


				try
				{
					string line;
					// Quantity and factor are read from the grid's bound source, and the other
					// fields from _finalresult2. Row index i is used for both, so the two must
					// hold the same rows.
					DataTable table = (DataTable)ASPxGridView1.DataSource;
					for (int i = 0; i < _finalresult2.Rows.Count; i++)
					{
						// Company is forced to exactly 3 characters: "ABCD" becomes "ABC" and "7"
						// becomes "007".
						string company = _finalresult2.Rows[i]["company"].ToString();
						while (company.Length > 3)
							company = company.Substring(0, 3);
						while (company.Length < 3)
							company = "0" + company;
						line = company;

						line += " ";
						// The employee number is left-padded with zeros to 11 characters. A longer
						// value is written as is, which shifts later columns.
						string numberEmployee = _finalresult2.Rows[i]["numberEmployee"].ToString();
						while (numberEmployee.Length < 11)
							numberEmployee = "0" + numberEmployee;
						line += numberEmployee;

						line += " ";
						// The name is cut or right-padded with spaces to exactly 20 characters.
						string nameEmployee = _finalresult2.Rows[i]["nameEmployee"].ToString();
						while (nameEmployee.Length > 20)
							nameEmployee = nameEmployee.Substring(0, 20);
						while (nameEmployee.Length < 20)
							nameEmployee += " ";
						line += nameEmployee;

						line += " ";
						// The date is already yyyy-MM-dd, which is 10 characters, and the type is
						// 2 characters, so neither is padded.
						line += _finalresult2.Rows[i]["date"].ToString();

						line += " ";
						line += _finalresult2.Rows[i]["type"].ToString();

						line += " ";
						// Decimal separators are stripped and the digits zero-padded to 10, so the
						// decimals are implied. For example, "1.50" becomes "0000000150", and an
						// absence "2,50" becomes "0000000250".
						string quantity = (table.Rows[i]["quantity"].ToString()).Replace(",", "").Replace(".", "");
						while (quantity.Length < 10)
							quantity = "0" + quantity;
						line += quantity;

						line += " ";
						// The factor becomes 10 implied-decimal digits: "1.500000" gives
						// "0001500000".
						string factor = (table.Rows[i]["factor"].ToString()).Replace(",", "").Replace(".", "");
						while (factor.Length < 10)
							factor = "0" + factor;
						line += factor;

						line += " ";
						// The code is left-padded with zeros to 3 characters, and a longer code is
						// written as is.
						string code = _finalresult2.Rows[i]["code"].ToString();
						while (code.Length < 3)
							code = "0" + code;
						line += code;

						line += " ";
						// The department code is right-padded to 24 characters, and the line ends
						// with one trailing space after it.
						string codeDepartment = _finalresult2.Rows[i]["codeDepartment"].ToString();
						while (codeDepartment.Length < 24)
							codeDepartment += " ";

                        line += codeDepartment;
						line += " ";

						Linha.WriteLine(line);
						line = string.Empty;
					}

                    // The download opens only if the file exists on disk. Its URL is the downloads
                    // base URL followed by the file name.
                    FileInfo tempFile = new FileInfo(sDir);

                    if (tempFile.Exists)
                    {
                        var path = TimeTrackLogic.DownloadsUrl + tempFile.Name;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + path + "','_blank');", true);
                    }
					
					ShowAlertBox(AppDictionary.FileCreatedSuccess, "Success", "");
					table?.Dispose();
				}
				catch (Exception ex)
				{
					// A row error is logged and reported, and the partly written file stays in the
					// downloads folder.
					AppLog.Log.Error("BuildConfFile", ex);

					ShowAlertBox(AppDictionary.ErrorCreatingFile, "Error", "");
				}
				// Closing flushes the buffered lines, so nothing reaches the file before this
				// point.
				if (Linha != null)
				{
					Linha.Close();
				}
			}
			catch(Exception ex)
			{
				// This catch handles failures in auditing, naming, directory setup or file
				// creation, which happen before any writer exists.
				AppLog.Log.Error("BuildConfFile", ex);
				ShowAlertBox(AppDictionary.ErrorCreatingFile, "Error", "");
			}
		}

		#endregion

		#region Controls
		/// <summary>
		/// Server controls declared in the page markup, referenced by the handlers above.
		/// </summary>
		protected UpdatePanel UpdatePanel1;
		protected DevExpress.Web.ASPxImage PageHeaderImage;
		protected DevExpress.Web.ASPxLabel PageHeaderLabel;
		protected DevExpress.Web.ASPxButton ButtonImport;
		protected DevExpress.Web.ASPxLabel ASPxLabel2;
		protected SelectionTree SelectionTree;
		protected DevExpress.Web.ASPxLabel ASPxLabel5;
		protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
		protected DevExpress.Web.ASPxLabel ASPxLabel1;
		protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
		protected DevExpress.Web.ASPxLabel ASPxLabel3;
		protected DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList1;
		protected DevExpress.Web.ASPxGridView ASPxGridView1;
		protected DevExpress.Web.ASPxButton ButtonCreate;
		#endregion
	}
}
