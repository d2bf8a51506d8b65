/*
 * Lets a user download a blank 31-day template, upload a filled spreadsheet, preview its first
 * sheet in a grid, and import each employee's daily schedule codes for a chosen month and year.
 * The steps must run in order: the upload handler saves the file and keeps its path in session,
 * Consult reads that path into dtExcel2 and binds the grid, Page_Load rebinds dtExcel2 on every
 * later request, and Import reads dtExcel2. For each resolved employee, Import makes sure the
 * employee has a profile active on the first day of the month. It then converts 31 cells into
 * schedule ids by abbreviation and either updates the profile's month schedule for that month and
 * year or creates and links a new one.
 */
using ClosedXML.Excel;
using DevExpress.Utils;
using DevExpress.Web;
using ExcelDataReader;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.Logic;
using track.application.Models;
using track.application.Services;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationScalesExcel : BasePageExtended
    {
        /// <summary>
        /// The uploaded file's full path is kept in session so it survives from the upload callback
        /// to the later Consult postback; it is written only by UploadControl_FileUploadComplete
        /// and read by ASPxButtonConsult_Click.
        /// </summary>
        public string IntegrationScalesExcelFileName
        {
            get { return GetSessionValue<string>("IntegrationScalesExcelFileName"); }
            set { SetSessionValue("IntegrationScalesExcelFileName", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // When the app runs in the cloud, access only needs to pass ValidateUserAccess;
            // otherwise the licence's ModuleExportation flag must be true. A null TimeTrackLogic
            // or licence counts as not cloud and not licensed, so access is refused and the method
            // returns before anything else runs.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;
            loadLanguageResources();
            // Combos and the view audit are set up only on the first GET; on callbacks and
            // postbacks the grid is rebound from dtExcel2 instead, so the previewed sheet stays
            // visible across requests.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Excel", "");
                LoadData();
                UpdateTempPath();
            }
            else
            {
                if (dtExcel2 != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel2;
                    ASPxGridView1.DataBind();
                }
            }
        }
        /// <summary>
        /// Sets the breadcrumb, the active menu entries and the localized captions for the month,
        /// year and import controls on every request.
        /// </summary>
        private void loadLanguageResources()
        {
            // Update breadcrumb
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, "Excel");

            // Menu
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelScales");

            // Resources
            PageHeaderLabel.Text = "Excel";
            ASPxLabelMonth.Text = global::track.resources.Resources.Localization.Resx.Month + ":";
            ASPxLabelYear.Text = global::track.resources.Resources.Localization.Resx.Year + ":";
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Import;
        }

        /// <summary>
        /// Fills the month combo from the parameter list and the year combo with 2010 to 2050,
        /// preselecting the current month and year.
        /// </summary>
        private void LoadData()
        {
            ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);
            // The month is stored as a zero-based index and the import turns it back with
            // SelectedIndex + 1, so in March index 2 is selected and imports as month 3; this
            // assumes the Months list starts with January.
            ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;

            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
        }

        /// <summary>
        /// Walks dtExcel2 top to bottom: rows up to the header are used only to find the day-1
        /// column, and every later row is treated as one employee's 31 daily schedule codes for the
        /// selected month and year.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // A sheet with one row or fewer is rejected, because the header row is used up
            // locating day 1 and leaves nothing to import.
            if (dtExcel2 == null || dtExcel2.Rows.Count <= 1)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoUsersToImportPlease, "Error", "");
                return;
            }

            try
            {
                if (dtExcel2.Rows.Count > 1)
                {
                    int month = ASPxComboBoxMonth.SelectedIndex + 1;
                    // If the year combo value cannot be converted, the current year is used.
                    int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
                    AppLog.Log.Debug("Proccess excel file");
                    // ic is the column index of day 1 and stays -1 until a row holds a cell that
                    // parses to exactly 1. For a file made from the template, the header row is
                    // "Number", "1", "2" and so on, so ic becomes 1. That header row, and any rows
                    // above it, are never imported.
                    int ic = -1;
                    int number;
                    for (int i = 0; i < dtExcel2.Rows.Count; i++)
                    {
                        // number is reset for each row because int.TryParse writes 0 to it on
                        // failure, and -1 is the marker for a row with no employee.
                        number = -1;
                        if (ic == -1)
                        {
                            for (int ib = 0; ib < dtExcel2.Columns.Count; ib++)
                            {
                                if (int.TryParse(dtExcel2.Rows[i][ib].ToString(), out number) && number == 1)
                                {
                                    ic = ib;
                                    break;
                                }
                            }
                        }
                        else if (ic != -1)
                        {
                            // When column 0 is empty, column 1 is tried and then column 2. A
                            // numeric cell is looked up as an employee number; any other text is
                            // looked up in employee notes, and number is then taken from the
                            // matched row. A non-empty column 0 must be numeric, or the row is
                            // skipped.
                            DataTable dt = null;
                            if (dtExcel2.Rows[i][0].ToString() == "")
                            {
                                if (dtExcel2.Rows[i][1].ToString() != "")
                                {
                                    if (int.TryParse(dtExcel2.Rows[i][1].ToString(), out number))
                                        dt = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(number);
                                    else
                                    {
                                        // Reset because the failed TryParse left number at 0; it
                                        // becomes a real number only if the notes lookup finds an
                                        // employee.
                                        number = -1;
                                        dt = TimeTrackLogic.DbMethods.GetEmployeeFromNotes(dtExcel2.Rows[i][1].ToString());
                                        if (dt != null && dt.Rows.Count > 0)
                                            number = Convert.ToInt32(dt.Rows[0]["number"]);
                                    }
                                }
                                else if (dtExcel2.Rows[i][2].ToString() != "")
                                {
                                    if (int.TryParse(dtExcel2.Rows[i][2].ToString(), out number))
                                        dt = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(number);
                                    else
                                    {
                                        number = -1;
                                        dt = TimeTrackLogic.DbMethods.GetEmployeeFromNotes(dtExcel2.Rows[i][2].ToString());
                                        if (dt != null && dt.Rows.Count > 0)
                                            number = Convert.ToInt32(dt.Rows[0]["number"]);
                                    }
                                }
                            }
                            else if (int.TryParse(dtExcel2.Rows[i][0].ToString(), out number))
                                dt = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(number);
                            else
                                number = -1;

                            // Rows without a number, and numbers with no matching employee (dt
                            // empty), are skipped without any message.
                            if (number != -1)
                            {
                                AppLog.Log.Debug("Process number: " + number.ToString());
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    AppLog.Log.Debug("Number found in database");
                                    string idEmployee = dt.Rows[0]["idEmployees"].ToString();
                                    string employeeName = dt.Rows[0]["name"].ToString();

                                    // Finds the employee's profile assignment that covers the
                                    // first day of the selected month (DataInit <= day 1 <=
                                    // DataEnd); if more than one overlaps, the first returned is
                                    // used.
                                    var profile = TimeTrackLogic.Logic.CrudService.GetByFilters<EmployeeProfileDto>(new CrudFilter[] { CrudFilter.Equal("IdEmployee", new Guid(idEmployee)), CrudFilter.LessThanOrEqual("DataInit", new DateTime(year, month, 1)), CrudFilter.GreaterThanOrEqual("DataEnd", new DateTime(year, month, 1)) }).FirstOrDefault();

                                    string idProfile = profile != null ? profile.IdProfile.ToString() : "-1";
                                    // With no covering assignment, or one pointing to
                                    // AppIdentifiers.idProfile, a new profile named "number -
                                    // name" is created and assigned. Later rows or imports for the
                                    // same employee then find that assignment and reuse the
                                    // profile; any other existing profile is used as it is.
                                    if (idProfile == AppIdentifiers.idProfile.ToString() || idProfile == "-1")
                                    {
                                        AppLog.Log.Debug("Profile does not exist. Adding profile!");
                                        string[] split = employeeName.Split(' ');
                                        // Names of more than two words are shortened to the first
                                        // and last word, so "A B C D" becomes "A D" in the profile
                                        // name.
                                        if (split.Length > 2) employeeName = split[0] + " " + split[split.Length - 1];
                                        idProfile = TimeTrackLogic.Logic.Core.AddProfileDto(number.ToString() + " - " + employeeName, "Importação Excel", "", "", true, true).IdProfile.ToString();
                                        // AddProfileDto returning AppIdentifiers.idProfile is
                                        // treated as a failed creation.
                                        if (idProfile != AppIdentifiers.idProfile.ToString())
                                        {
                                            // result records whether the employee record was
                                            // updated; the assignment changes below still run
                                            // before it is checked.
                                            int result = -1;
                                            EmployeeDto employee = TimeTrackLogic.Logic.CrudService.Get<EmployeeDto>(new Guid(idEmployee));
                                            if (employee != null)
                                            {
                                                employee.IdProfile = new Guid(idProfile);
                                                TimeTrackLogic.Logic.CrudService.Update(employee);
                                                result = 1;
                                            }
                                            if (profile != null)
                                            {
                                                // Closes the previous assignment on the day before
                                                // the month starts; for March 2023 this gives 28
                                                // February 2023.
                                                profile.DataEnd = new DateTime(year, month, 1).AddDays(-1);
                                                TimeTrackLogic.Logic.CrudService.Update(profile);
                                            }
                                            // The new assignment runs from day 1 of the selected
                                            // month to 1 January 2100.
                                            TimeTrackLogic.Logic.CrudService.Add(new EmployeeProfileDto()
                                            {
                                                IdEmployee = new Guid(idEmployee),
                                                IdProfile = new Guid(idProfile),
                                                DataInit = new DateTime(year, month, 1),
                                                DataEnd = new DateTime(2100, 1, 1)
                                            });
                                            if (result == -1)
                                            {
                                                AppLog.Log.Debug("Error changing profile");
                                                // This return ends the whole import, so remaining
                                                // rows, the system audit and the success alert are
                                                // all skipped; earlier rows' changes are not undone
                                                // here.
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            AppLog.Log.Debug("Error adding profile!");
                                            return;
                                        }
                                    }

                                    // Schedules bank
                                    Hashtable schedulesJulyBank = new Hashtable();
                                    // Keys are absolute column indexes ic to ic+30, one for each
                                    // day. The placeholder 1 is overwritten for every key below,
                                    // through the cell, the out-of-range default or the catch, so
                                    // each entry ends up as a schedule id string.
                                    for (int icc = ic; icc < ic + 31; icc++)
                                        schedulesJulyBank.Add(icc, 1);

                                    for (int icc = ic; icc < ic + 31; icc++)
                                    {
                                        try
                                        {
                                            // Days beyond the sheet width get the default schedule
                                            // id. With ic = 1 and 20 columns, columns 20 to 31
                                            // (days 20 to 31) fall back to
                                            // AppIdentifiers.idSchedules.
                                            if (dtExcel2.Columns.Count > icc)
                                            {
                                                string data = dtExcel2.Rows[i][icc].ToString();
                                                string idBase1 = AppIdentifiers.idSchedules.ToString();
                                                // A non-empty cell is matched against schedule
                                                // abbreviations and the first match wins; empty or
                                                // unknown codes keep the default id.
                                                if (data != "")
                                                {
                                                    ScheduleDto si = TimeTrackLogic.Logic.CrudService.GetByColumn<ScheduleDto>(data, "Abbreviation").FirstOrDefault();
                                                    if (si != null)
                                                        idBase1 = si.IdSchedules.ToString();
                                                }
                                                schedulesJulyBank[icc] = idBase1;
                                            }
                                            else
                                                schedulesJulyBank[icc] = AppIdentifiers.idSchedules.ToString();
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure on one cell is logged and that day falls
                                            // back to the default id, so the rest of the row still
                                            // imports.
                                            AppLog.Log.Error("", ex);
                                            schedulesJulyBank[icc] = AppIdentifiers.idSchedules.ToString();
                                        }
                                    }

                                    // "0" means no month schedule exists yet for this profile,
                                    // month and year, and selects the create branch below.
                                    string monthBank = "0";
                                    ProfileMonthScheduleDto profileMonthSchedule = TimeTrackLogic.Logic.CrudService.GetByFilters<ProfileMonthScheduleDto>(new CrudFilter[] { CrudFilter.Equal("IdProfile", new Guid(idProfile)), CrudFilter.Equal("Month", month), CrudFilter.Equal("Year", year) }).FirstOrDefault();
                                    if (profileMonthSchedule != null)
                                    {
                                        monthBank = profileMonthSchedule.IdMonthSchedules.ToString();
                                        AppLog.Log.Debug("Update monthschedule: " + monthBank);
                                        MonthScheduleDto dtm = TimeTrackLogic.Logic.CrudService.Get<MonthScheduleDto>(new Guid(monthBank));
                                        if (dtm != null)
                                        {
                                            // Day n comes from column ic + n - 1. All 31 days are
                                            // written whatever the month's length, so days past
                                            // the month's end are taken from the sheet the same
                                            // way.
                                            dtm.Day1 = new Guid(schedulesJulyBank[ic].ToString());
                                            dtm.Day2 = new Guid(schedulesJulyBank[ic + 1].ToString());
                                            dtm.Day3 = new Guid(schedulesJulyBank[ic + 2].ToString());
                                            dtm.Day4 = new Guid(schedulesJulyBank[ic + 3].ToString());
                                            dtm.Day5 = new Guid(schedulesJulyBank[ic + 4].ToString());
                                            dtm.Day6 = new Guid(schedulesJulyBank[ic + 5].ToString());
                                            dtm.Day7 = new Guid(schedulesJulyBank[ic + 6].ToString());
                                            dtm.Day8 = new Guid(schedulesJulyBank[ic + 7].ToString());
                                            dtm.Day9 = new Guid(schedulesJulyBank[ic + 8].ToString());
                                            dtm.Day10 = new Guid(schedulesJulyBank[ic + 9].ToString());
                                            dtm.Day11 = new Guid(schedulesJulyBank[ic + 10].ToString());
                                            dtm.Day12 = new Guid(schedulesJulyBank[ic + 11].ToString());
                                            dtm.Day13 = new Guid(schedulesJulyBank[ic + 12].ToString());
                                            dtm.Day14 = new Guid(schedulesJulyBank[ic + 13].ToString());
                                            dtm.Day15 = new Guid(schedulesJulyBank[ic + 14].ToString());
                                            dtm.Day16 = new Guid(schedulesJulyBank[ic + 15].ToString());
                                            dtm.Day17 = new Guid(schedulesJulyBank[ic + 16].ToString());
                                            dtm.Day18 = new Guid(schedulesJulyBank[ic + 17].ToString());
                                            dtm.Day19 = new Guid(schedulesJulyBank[ic + 18].ToString());
                                            dtm.Day20 = new Guid(schedulesJulyBank[ic + 19].ToString());
                                            dtm.Day21 = new Guid(schedulesJulyBank[ic + 20].ToString());
                                            dtm.Day22 = new Guid(schedulesJulyBank[ic + 21].ToString());
                                            dtm.Day23 = new Guid(schedulesJulyBank[ic + 22].ToString());
                                            dtm.Day24 = new Guid(schedulesJulyBank[ic + 23].ToString());
                                            dtm.Day25 = new Guid(schedulesJulyBank[ic + 24].ToString());
                                            dtm.Day26 = new Guid(schedulesJulyBank[ic + 25].ToString());
                                            dtm.Day27 = new Guid(schedulesJulyBank[ic + 26].ToString());
                                            dtm.Day28 = new Guid(schedulesJulyBank[ic + 27].ToString());
                                            dtm.Day29 = new Guid(schedulesJulyBank[ic + 28].ToString());
                                            dtm.Day30 = new Guid(schedulesJulyBank[ic + 29].ToString());
                                            dtm.Day31 = new Guid(schedulesJulyBank[ic + 30].ToString());
                                            TimeTrackLogic.Logic.CrudService.Update(dtm);
                                        }
                                    }

                                    // Create path: builds a month schedule from the same 31 mapped
                                    // ids and then links it to the profile for this month and
                                    // year.
                                    if (monthBank == "0")
                                    {
                                        AppLog.Log.Debug("Add monthschedule");
                                        MonthScheduleDto monthSchedule = new MonthScheduleDto()
                                        {
                                            Day1 = new Guid(schedulesJulyBank[ic].ToString()),
                                            Day2 = new Guid(schedulesJulyBank[ic + 1].ToString()),
                                            Day3 = new Guid(schedulesJulyBank[ic + 2].ToString()),
                                            Day4 = new Guid(schedulesJulyBank[ic + 3].ToString()),
                                            Day5 = new Guid(schedulesJulyBank[ic + 4].ToString()),
                                            Day6 = new Guid(schedulesJulyBank[ic + 5].ToString()),
                                            Day7 = new Guid(schedulesJulyBank[ic + 6].ToString()),
                                            Day8 = new Guid(schedulesJulyBank[ic + 7].ToString()),
                                            Day9 = new Guid(schedulesJulyBank[ic + 8].ToString()),
                                            Day10 = new Guid(schedulesJulyBank[ic + 9].ToString()),
                                            Day11 = new Guid(schedulesJulyBank[ic + 10].ToString()),
                                            Day12 = new Guid(schedulesJulyBank[ic + 11].ToString()),
                                            Day13 = new Guid(schedulesJulyBank[ic + 12].ToString()),
                                            Day14 = new Guid(schedulesJulyBank[ic + 13].ToString()),
                                            Day15 = new Guid(schedulesJulyBank[ic + 14].ToString()),
                                            Day16 = new Guid(schedulesJulyBank[ic + 15].ToString()),
                                            Day17 = new Guid(schedulesJulyBank[ic + 16].ToString()),
                                            Day18 = new Guid(schedulesJulyBank[ic + 17].ToString()),
                                            Day19 = new Guid(schedulesJulyBank[ic + 18].ToString()),
                                            Day20 = new Guid(schedulesJulyBank[ic + 19].ToString()),
                                            Day21 = new Guid(schedulesJulyBank[ic + 20].ToString()),
                                            Day22 = new Guid(schedulesJulyBank[ic + 21].ToString()),
                                            Day23 = new Guid(schedulesJulyBank[ic + 22].ToString()),
                                            Day24 = new Guid(schedulesJulyBank[ic + 23].ToString()),
                                            Day25 = new Guid(schedulesJulyBank[ic + 24].ToString()),
                                            Day26 = new Guid(schedulesJulyBank[ic + 25].ToString()),
                                            Day27 = new Guid(schedulesJulyBank[ic + 26].ToString()),
                                            Day28 = new Guid(schedulesJulyBank[ic + 27].ToString()),
                                            Day29 = new Guid(schedulesJulyBank[ic + 28].ToString()),
                                            Day30 = new Guid(schedulesJulyBank[ic + 29].ToString()),
                                            Day31 = new Guid(schedulesJulyBank[ic + 30].ToString())
                                        };
                                        TimeTrackLogic.Logic.CrudService.Add <MonthScheduleDto>(monthSchedule);
                                        // The new schedule's id is read back from the DTO after
                                        // Add, so Add must fill IdMonthSchedules for the link
                                        // below to point at the right row.
                                        monthBank = monthSchedule.IdMonthSchedules.ToString();
                                        if (monthBank == "-1")
                                            return;
                                        TimeTrackLogic.Logic.CrudService.Add(new ProfileMonthScheduleDto()
                                        {
                                            Year = year,
                                            Month = month,
                                            IdProfile = new Guid(idProfile),
                                            IdMonthSchedules = new Guid(monthBank)
                                        });
                                    }
                                }
                            }
                        }
                    }
                    // Audit
                    string Action = string.Format(Shared.Rm_GetString("ImportScalesIntegration", "PT"), "Microsoft Excel");
                    string Action1 = string.Format(Shared.Rm_GetString("ImportScalesIntegration", "EN"), "Microsoft Excel");
                    string Action2 = string.Format(Shared.Rm_GetString("ImportScalesIntegration", "FR"), "Microsoft Excel");
                    string Action3 = string.Format(Shared.Rm_GetString("ImportScalesIntegration", "ES"), "Microsoft Excel");
                    // One system audit entry is written after all rows, with the action text
                    // formatted in PT, EN, FR and ES from the same resource key.
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, Action, Action1, Action2, Action3, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.ProcessImportCompleted, "Success", "");
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop at the failing row; rows already processed keep the
                // changes made for them before it.
                AppLog.Log.Error("Error import users from excel", ex);
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure, "Error", "");
            }
        }

        /// <summary>
        /// Builds an empty table with a localized Number column of type int and text columns "1" to
        /// "31", and sends it as an Excel download.
        /// </summary>
        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtExcel = new DataTable();
                dtExcel.Columns.Add(global::track.resources.Resources.Localization.Resx.Number, typeof(int));
                // The import finds day 1 by locating a header cell that parses to 1, so this
                // caption is what lets files made from this template import.
                dtExcel.Columns.Add("1", typeof(string));
                dtExcel.Columns.Add("2", typeof(string));
                dtExcel.Columns.Add("3", typeof(string));
                dtExcel.Columns.Add("4", typeof(string));
                dtExcel.Columns.Add("5", typeof(string));
                dtExcel.Columns.Add("6", typeof(string));
                dtExcel.Columns.Add("7", typeof(string));
                dtExcel.Columns.Add("8", typeof(string));
                dtExcel.Columns.Add("9", typeof(string));
                dtExcel.Columns.Add("10", typeof(string));
                dtExcel.Columns.Add("11", typeof(string));
                dtExcel.Columns.Add("12", typeof(string));
                dtExcel.Columns.Add("13", typeof(string));
                dtExcel.Columns.Add("14", typeof(string));
                dtExcel.Columns.Add("15", typeof(string));
                dtExcel.Columns.Add("16", typeof(string));
                dtExcel.Columns.Add("17", typeof(string));
                dtExcel.Columns.Add("18", typeof(string));
                dtExcel.Columns.Add("19", typeof(string));
                dtExcel.Columns.Add("20", typeof(string));
                dtExcel.Columns.Add("21", typeof(string));
                dtExcel.Columns.Add("22", typeof(string));
                dtExcel.Columns.Add("23", typeof(string));
                dtExcel.Columns.Add("24", typeof(string));
                dtExcel.Columns.Add("25", typeof(string));
                dtExcel.Columns.Add("26", typeof(string));
                dtExcel.Columns.Add("27", typeof(string));
                dtExcel.Columns.Add("28", typeof(string));
                dtExcel.Columns.Add("29", typeof(string));
                dtExcel.Columns.Add("30", typeof(string));
                dtExcel.Columns.Add("31", typeof(string));

                DownloadExcelFile(global::track.resources.Resources.Localization.Resx.ExcelFile, dtExcel);
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user gets no message.
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Saves the uploaded file under tempPath using only the file-name part of the client path,
        /// and remembers the full saved path in session for Consult.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            IntegrationScalesExcelFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(IntegrationScalesExcelFileName);
        }

        /// <summary>
        /// Reads the saved file's first worksheet into dtExcel2 and rebuilds the grid columns to
        /// match the sheet, so the user can check the data before importing.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // The import button is enabled before the file is read, so it stays enabled even
                // when reading fails.
                ButtonImport.Enabled = true;
                AppLog.Log.Debug("Process file: " + IntegrationScalesExcelFileName);
                // The ".xls" substring test accepts both .xls and .xlsx paths; other files are
                // ignored without a message.
                if (IntegrationScalesExcelFileName.Contains(".xls"))
                {
                    using (var stream = File.Open(IntegrationScalesExcelFileName, FileMode.Open, FileAccess.ReadWrite))
                    {
                        // ExcelReaderFactory.CreateReader detects whether the stream is a binary
                        // or an OpenXML workbook.
                        using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                        {
                            // AsDataSet without configuration keeps the header as an ordinary data
                            // row and names columns Column0, Column1 and so on. That is why the
                            // grid binds FieldName "Column" + i and why the import has to scan the
                            // rows for the day-1 header.
                            DataSet result = reader.AsDataSet();
                            if (result.Tables.Count > 0)
                            {
                                // Only the first worksheet is used; later sheets are ignored.
                                dtExcel2 = result.Tables[0];
                                // Columns are cleared and rebuilt on every consult so the grid
                                // matches the width of the sheet just read.
                                ASPxGridView1.Columns.Clear();
                                for (int i = 0; i < dtExcel2.Columns.Count; i++)
                                {
                                    GridViewDataColumn column = new GridViewDataColumn();
                                    column.Caption = "Coluna " + i.ToString();
                                    column.FieldName = "Column" + i.ToString();
                                    column.Visible = true;
                                    ASPxGridView1.Columns.Add(column);
                                }

                                ASPxGridView1.Visible = true;
                                ASPxGridView1.DataSource = dtExcel2;
                                ASPxGridView1.DataBind();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while opening or reading the file are only logged, and any earlier
                // dtExcel2 stays as it was.
                AppLog.Log.Error("Error open: " + ex.Message, ex);
            }
        }
    }
}
