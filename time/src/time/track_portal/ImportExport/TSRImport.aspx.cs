/*
 * Imports two kinds of XML export into the time-tracking data. Daily plans are named shifts with
 * up to four times, and they become ScheduleDto records with an optional break. Per-day work plans
 * become month schedules linked to each employee's profile. Each kind takes the same path over
 * several requests: an upload handler saves the file under tempPath and keeps its path in a
 * session-backed property, a consult handler parses that file into dtExcel5 or dtExcel6 and binds
 * it to a grid for review, and an import handler writes the reviewed rows. Page_Load creates both
 * tables empty only on the first load and rebinds them on later requests, so each import works on
 * whatever an earlier consult and any row deletions left in its table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using track.application.Helpers;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;
using static track.application.Logic.Shared;
using static track.infrastructure.logging.AppLog;

namespace time.track_portal.ImportExport
{
    /// <summary>
    /// All handlers share state through dtExcel5 (daily plans), dtExcel6 (work plans) and the two
    /// file-path properties rather than passing data to each other directly.
    /// </summary>
    public class TSRImport : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected DevExpress.Web.ASPxButton ASPxButtonConsult1;
        protected System.Web.UI.WebControls.Label Label1;
        protected DevExpress.Web.ASPxUploadControl ASPxUploadControl1;
        protected DevExpress.Web.ASPxGridView ASPxGridView1;
        protected DevExpress.Web.ASPxButton ASPxButton9;
        protected DevExpress.Web.ASPxButton ASPxButton1;
        protected System.Web.UI.WebControls.Label Label3;
        protected DevExpress.Web.ASPxUploadControl UploadControl;
        protected DevExpress.Web.ASPxGridView ASPxGridView2;
        protected DevExpress.Web.ASPxButton ASPxButton3;
        protected DevExpress.Web.ASPxButton ASPxButton2;

        /// <summary>
        /// SessionValue corresponding to the file to be imported.
        /// </summary>
        public string TSRImportFileName
        {
            // The work-plan file path is stored under the key "TSRImportFileName" through
            // GetSessionValue and SetSessionValue, so the path written by
            // UploadControl_FileUploadComplete is still there when ASPxButtonConsult_Click runs in
            // a later request.
            get { return GetSessionValue<string>("TSRImportFileName"); }
            set { SetSessionValue("TSRImportFileName", value); }
        }
        /// <summary>
        /// SessionValue corresponding to the file to be imported.
        /// </summary>
        public string TSRImportFileName1
        {
            // The daily-plan file path is kept under its own key, "TSRImportFileName1", so uploads
            // of the two kinds do not overwrite each other; it is written by
            // ASPxUploadControl1_FileUploadComplete and read by ASPxButtonConsult1_Click.
            get { return GetSessionValue<string>("TSRImportFileName1"); }
            set { SetSessionValue("TSRImportFileName1", value); }
        }

        /// <summary>
        /// Order matters here: access is checked first, texts are set on every request, and only a
        /// first, non-postback load writes the view audit, creates the empty tables and runs
        /// UpdateTempPath. A postback therefore keeps the tables and path from earlier requests.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //validate if user has permissions to access this page
            if (!ValidateUserAccess(requiredOid: null, module: (TimeTrackLogic?.IsCloud() ?? false) ||
                                                                          TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            // This runs before the postback branch, so grid and label texts are applied on every
            // request and not only on the first load.
            loadLanguageResources();

            if (Page.IsCallback || Page.IsPostBack)
            {
                // if this if for a callback, we have to load the datatable in each callback
                if (dtExcel5 != null)
                {
                    // After the first load the table exists even when it is empty, so the grid
                    // becomes visible on any postback, showing no rows until a consult fills it.
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel5;
                    ASPxGridView1.DataBind();
                }

                if (dtExcel6 != null)
                {
                    ASPxGridView2.Visible = true;
                    ASPxGridView2.DataSource = dtExcel6;
                    ASPxGridView2.DataBind();
                }

                // Postbacks and callbacks stop here, so the view audit and the table reset below
                // happen only when the page is first opened.
                return;
            }

            AddViewPageAudit("TsrSoftwareIpssMisericórdias", "");

            // Fresh empty tables replace any preview left from an earlier visit to the page.
            LoadInitialData();
            // The upload handlers build their save paths from tempPath, and this is the only place
            // on the page that calls UpdateTempPath.
            UpdateTempPath();
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.TsrSoftwareIpssMisericórdias);
            SetActiveMenuItems("ParentImportExport", "TSRImport");
            ConfigureGridResources(ASPxGridView1);
            ConfigureGridResources(ASPxGridView2);
            PageHeaderLabel.Text = Resx.TsrSoftwareIpssMisericórdias;
            Label1.Text = Resx.ImportPlansDaily;
            Label3.Text = Resx.ImportWorkPlans;
            ASPxButton9.Text = Resx.Delete;
            ASPxButton3.Text = Resx.Delete;
            ASPxButton2.Text = Resx.Import;
            ASPxButton1.Text = Resx.Import;
        }

        /// <summary>
        /// Column order matters: both consult handlers add rows as object arrays in exactly this
        /// order, so adding, removing or reordering a column here must be matched in the matching
        /// Rows.Add call.
        /// </summary>
        private void LoadInitialData()
        {
            // h1 to h4 hold the times read from Expr1 to Expr4. The import treats h1 to h2 as the
            // first span and h3 to h4 as the second, with the gap h2 to h3 becoming the break.
            dtExcel5 = new DataTable();
            dtExcel5.Columns.Add("id", typeof(int));
            dtExcel5.Columns.Add("name", typeof(string));
            dtExcel5.Columns.Add("h1", typeof(DateTime));
            dtExcel5.Columns.Add("h2", typeof(DateTime));
            dtExcel5.Columns.Add("h3", typeof(DateTime));
            dtExcel5.Columns.Add("h4", typeof(DateTime));

            // dtExcel6
            dtExcel6 = new DataTable();
            // idSchedule holds the matching ScheduleDto id as text, or "0" when no schedule with
            // that name existed at consult time. ASPxButton2_Click stops at the first "0" it
            // meets.
            dtExcel6.Columns.Add("id", typeof(int));
            dtExcel6.Columns.Add("year", typeof(int));
            dtExcel6.Columns.Add("month", typeof(int));
            dtExcel6.Columns.Add("day", typeof(int));
            dtExcel6.Columns.Add("employee", typeof(string));
            dtExcel6.Columns.Add("emplName", typeof(string));
            dtExcel6.Columns.Add("schedule", typeof(string));
            dtExcel6.Columns.Add("idSchedule", typeof(string));
        }

        /// <summary>
        /// Turns each previewed daily plan into a schedule. AddSchedule creates or overwrites the
        /// ScheduleDto by name, and plans with a second span also have their breaks replaced by a
        /// single break between the spans. Rows are written one at a time in table order.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An empty preview, whether no consult has run yet or every row was deleted, ends here
            // with an error alert.
            if (dtExcel5.Rows.Count == 0)
            {
                ShowAlertBox(Resx.ThereAreNoPlansToImportDiariesPleaseViewTheFirst, "Error");
                return;
            }

            //1st check existing names
            bool NamesAlreadyRegistered = false;
            // This loop stops at the first previewed name that matches an existing ScheduleDto
            // name.
            for (int n = 0; n < dtExcel5.Rows.Count; n++)
            {
                string name = dtExcel5.Rows[n]["name"].ToString();
                ScheduleDto existingSchedule = TimeTrackLogic.Logic.CrudService.GetByColumn<ScheduleDto>(name, "Name").FirstOrDefault();
                if ( existingSchedule != null )
                {
                    NamesAlreadyRegistered = true;
                    break;
                }
            }

            //2nd import and update
            for (int n = 0; n < dtExcel5.Rows.Count; n++)
            {
                string name = dtExcel5.Rows[n]["name"].ToString();

                // The consult handler fills all four time columns for every row it adds, so these
                // conversions read back the parsed DateTime values.
                DateTime h1 = Convert.ToDateTime(dtExcel5.Rows[n]["h1"]);
                DateTime h2 = Convert.ToDateTime(dtExcel5.Rows[n]["h2"]);
                DateTime h3 = Convert.ToDateTime(dtExcel5.Rows[n]["h3"]);
                DateTime h4 = Convert.ToDateTime(dtExcel5.Rows[n]["h4"]);

                // if they are all equal, no brake
                DateTime defaultDate = new DateTime(h1.Year, h1.Month, h1.Day, 0, 0, 0);

                // defaultDate is midnight of h1's date. A plan whose four times all equal it, for
                // example all 00:00 on the same day, carries no hours and is skipped, so no
                // schedule is created or updated for it.
                if (h1 != defaultDate ||
                    h2 != defaultDate ||
                    h3 != defaultDate ||
                    h4 != defaultDate)
                {
                    // The same minimum date goes into all four tolerance fields of the schedule
                    // and into the new break's duration and windows.
                    DateTime defaultWorkHoursDate = global::track.domain.Constants.AppConstants.GetMinimunDate();

                    // A plan has a single span only when both h3 and h4 are midnight; if either
                    // one has a time, the break branch runs and uses both. For example, h1 22:00
                    // and h2 06:00 on the same date gives h1 > h2, so h1 moves back to 22:00 of
                    // the previous day, the span is 8 hours and MinWorkHours becomes 1800-01-01
                    // 08:00.
                    if (h3 == defaultDate && h4 == defaultDate)
                    {
                        // no break

                        // first case: h1 > h2
                        if (h1 > h2)
                        {
                            // subtract 1 day from h1
                            h1 = h1.AddDays(-1);
                        }

                        // second case: h1 < h2
                        TimeSpan timeSpan = h2 - h1;
                        // timeSpan will have the correct time duration
                        DateTime time = new DateTime(1800, 1, 1, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);


                        // The minimum date (1900-01-01, 00:00) marks the tolerance windows as unset.
                        AddSchedule(name, time, h1, h2, defaultWorkHoursDate, defaultWorkHoursDate, defaultWorkHoursDate, defaultWorkHoursDate, false);
                    }
                    else
                    {
                        // there is a break

                        // checks for h1 and h2
                        // first case: h1 > h2
                        if (h1 > h2)
                        {
                            // subtract 1 day from h1
                            h1 = h1.AddDays(-1);
                        }

                        // second case: h1 < h2
                        TimeSpan shift1 = h2 - h1;

                        // checks for h3 and h4
                        // first case: h3 > h4
                        if (h3 > h4)
                        {
                            // subtract 1 day from h3
                            h3 = h3.AddDays(-1);
                        }

                        // second case: h3 < h4
                        TimeSpan shift2 = h4 - h3;

                        // Each span is made non-negative by moving its start back one day, then
                        // the two spans are added. For example, 08:00–12:00 and 13:00–17:00 give 4
                        // h + 4 h = 8 h. A night plan of 20:00–00:30 and 01:00–04:00 gives 4 h 30
                        // m + 3 h = 7 h 30 m.
                        TimeSpan totalTimeSpan = shift1 + shift2;
                        // Only the Hours, Minutes and Seconds parts of the total are kept, placed
                        // on the fixed date 1800-01-01, so a total of 24 hours or more keeps only
                        // the part beyond whole days.
                        DateTime time = new DateTime(1800, 1, 1, totalTimeSpan.Hours, totalTimeSpan.Minutes, totalTimeSpan.Seconds);

                        // The schedule runs from h1, possibly moved a day back, to h4, while h2
                        // and h3 bound the break added below. AddSchedule returns the id as text,
                        // which the following steps parse back with Guid.Parse.
                        var id = AddSchedule(name, time, h1, h4, defaultWorkHoursDate, defaultWorkHoursDate, defaultWorkHoursDate, defaultWorkHoursDate, false);

                        // break
                        List<BreakDto> list = TimeTrackLogic.Logic.CrudService.GetByColumn<BreakDto>(Guid.Parse(id), "IdSchedules").OrderBy(b => b.ExitHour).ToList();

                        // The schedule's existing breaks are removed before the new one is added,
                        // so importing the same plan again leaves one break instead of piling them
                        // up. A plan imported through the single-span branch keeps whatever breaks
                        // it already had.
                        if (list != null && list.Count > 0)
                        {
                            // The ScheduleBreakDto links of the schedule are deleted first, then
                            // each BreakDto that was found by its IdSchedules value.
                            TimeTrackLogic.Logic.CrudService.DeleteByColumn<ScheduleBreakDto>(Guid.Parse(id), "IdSchedules");

                            for (int i = 0; i < list.Count; i++)
                            {
                                string idBreak = list[i].IdBreaks.ToString();
                                TimeTrackLogic.Logic.CrudService.Delete<BreakDto>(Guid.Parse(idBreak));
                            }
                        }

                        // The new break starts at h2 and ends at h3, stored as EntryHour and
                        // ExitHour. h3 may already have been moved back a day above when it was
                        // later than h4.
                        BreakDto breakDto = new BreakDto()
                        {
                            IdSchedules = Guid.Parse(id),
                            BreakType = AppIdentifiers.idBreakType,
                            Duration = defaultWorkHoursDate,
                            EntryHour = h2,
                            ExitHour = h3,
                            StartExitHour = defaultWorkHoursDate,
                            StopExitHour = defaultWorkHoursDate,
                            StartEntryHour = defaultWorkHoursDate,
                            StopEntryHour = defaultWorkHoursDate,
                            CountToRemoveLunchHour = true,
                            ProccessTimeAndMovs = false,
                        };

                        TimeTrackLogic.Logic.CrudService.Add(breakDto);
                        // breakDto.IdBreaks is read after Add, so the link carries whatever id Add
                        // left on the object.
                        TimeTrackLogic.Logic.CrudService.Add(new ScheduleBreakDto()
                        {
                            IdSchedules = Guid.Parse(id),
                            IdBreaks = breakDto.IdBreaks
                        });
                    }
                }
            }

            // auditoria
            string names = "";
            // Names are joined with " ; ", including a trailing separator. Every previewed row is
            // listed, whether or not the loop above wrote it.
            for (int ij = 0; ij < dtExcel5.Rows.Count; ij++)
            {
                names += dtExcel5.Rows[ij]["name"].ToString() + " ; ";
            }

            string audPt = string.Format(Rm_GetString("ImportDailyPlans", "PT"), names);
            string audEn = string.Format(Rm_GetString("ImportDailyPlans", "EN"), names);
            string audFr = string.Format(Rm_GetString("ImportDailyPlans", "FR"), names);
            string audEs = string.Format(Rm_GetString("ImportDailyPlans", "ES"), names);
            // One audit entry covers the whole import. It is written only after every row has been
            // processed and is attributed to the logged-in user.
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, audPt, audEn, audFr, audEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ShowAlertBox(Resx.DataAddedSuccessfully, "Success");
        }

        /// <summary>
        /// Upserts a ScheduleDto by exact Name: the first match is overwritten, otherwise a new
        /// record is created. Either way, an audit entry naming "TSR" as the source is written
        /// before the change, and the schedule id is returned as text. Apart from the passed times
        /// and flag, both paths set the same fixed values, several of them taken from today's date,
        /// so every re-import resets those fields to these values.
        /// </summary>
        private string AddSchedule(string scheduleName, DateTime workHours, DateTime entryHour, DateTime exitHour,
            DateTime startEntryHour, DateTime stopEntryHour, DateTime startExitHour, DateTime stopExitHour, bool isIsento)
        {
            //insert
            ScheduleDto scheduleDto = TimeTrackLogic.Logic.CrudService.GetByColumn<ScheduleDto>(scheduleName, "Name").FirstOrDefault();

            // Only the first schedule with this name is used; any other schedules sharing the name
            // are left untouched.
            if (scheduleDto != null)
            {
                string idSchedule = scheduleDto.IdSchedules.ToString();

                // The same ScheduleIntegration text is formatted in four languages. Only the audit
                // type differs between the update and create paths.
                string audPt = string.Format(Rm_GetString("ScheduleIntegration", "PT"), "TSR", scheduleName);
                string audEn = string.Format(Rm_GetString("ScheduleIntegration", "EN"), "TSR", scheduleName);
                string audFr = string.Format(Rm_GetString("ScheduleIntegration", "FR"), "TSR", scheduleName);
                string audEs = string.Format(Rm_GetString("ScheduleIntegration", "ES"), "TSR", scheduleName);
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, audPt, audEn, audFr, audEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // when name exists, update plan
                ScheduleDto existingSchedule = TimeTrackLogic.Logic.CrudService.Get<ScheduleDto>(Guid.Parse(idSchedule));

                // The schedule is fetched again by id so that the update works on the full record.
                // If that lookup returns null, nothing is updated, but the id is still returned to
                // the caller.
                if (existingSchedule != null)
                {
                    existingSchedule.Name = scheduleName;
                    existingSchedule.MinWorkHours = workHours;
                    existingSchedule.EntryHour = entryHour;
                    existingSchedule.ExitHour = exitHour;
                    existingSchedule.StartEntryHour = startEntryHour;
                    existingSchedule.StopEntryHour = stopEntryHour;
                    existingSchedule.StartExitHour = startExitHour;
                    existingSchedule.StopExitHour = stopExitHour;
                    existingSchedule.Isento = isIsento;

                    // others
                    existingSchedule.Color = "White";
                    existingSchedule.MinEmpQuant = 1;
                    existingSchedule.MaxEmpQuant = 1;
                    existingSchedule.Abbreviation = "";
                    existingSchedule.TextColor = "Black";
                    existingSchedule.IgnoreBreakHours = false;
                    existingSchedule.WeekSchedule = false;
                    existingSchedule.MinWeekWorkHours = global::track.domain.Constants.AppConstants.GetMinimunDate();
                    // HourToChangeDay, IsentoBreakTime and the other date-only fields here take
                    // midnight of the day the import runs, so their stored date depends on when
                    // the import happens.
                    existingSchedule.HourToChangeDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                    existingSchedule.StartPreviousDay = false;
                    existingSchedule.Code = "";
                    existingSchedule.IsentoBreakTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                    existingSchedule.Fixed1 = false;
                    existingSchedule.FixedStart1 = DateTime.Now.Date;
                    existingSchedule.FixedStop1 = DateTime.Now.Date;
                    existingSchedule.Fixed2 = false;
                    existingSchedule.FixedStart2 = DateTime.Now.Date;
                    existingSchedule.FixedStop2 = DateTime.Now.Date;
                    existingSchedule.NotDiscountBreakIfWorkLessThan = DateTime.Now.Date;
                    existingSchedule.AvailableToAllDepartments = true;
                    existingSchedule.Enabled = true;
                    existingSchedule.WeeklyComplementaryBreak = false;
                    existingSchedule.WeeklyRequiredBreak = false;
                    existingSchedule.ToleranceWeekIsento = DateTime.Now.Date;
                    existingSchedule.MonthIsento = false;
                    existingSchedule.MinMonthWorkHours = DateTime.Now.Date;
                    existingSchedule.ToleranceMonthIsento = DateTime.Now.Date;
                    existingSchedule.CountAsNightHours = false;

                    TimeTrackLogic.Logic.CrudService.Update(existingSchedule);
                }
                

                return idSchedule;
            }
            else
            {
                string audPt = string.Format(Rm_GetString("ScheduleIntegration", "PT"), "TSR", scheduleName);
                string audEn = string.Format(Rm_GetString("ScheduleIntegration", "EN"), "TSR", scheduleName);
                string audFr = string.Format(Rm_GetString("ScheduleIntegration", "FR"), "TSR", scheduleName);
                string audEs = string.Format(Rm_GetString("ScheduleIntegration", "ES"), "TSR", scheduleName);
                // A create-type audit entry is written before the Add call, so it is logged even
                // if the insert that follows fails.
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeCreate, audPt, audEn, audFr, audEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // when name doesn't exist, create new plan
                ScheduleDto scheduleDtoNew = new ScheduleDto()
                {
                    Name = scheduleName,
                    Color = "White",
                    MinWorkHours = workHours,
                    EntryHour = entryHour,
                    ExitHour = exitHour,
                    MinEmpQuant = 1,
                    MaxEmpQuant = 1,
                    Isento = isIsento,
                    Abbreviation = "",
                    TextColor = "Black",
                    IgnoreBreakHours = false,
                    WeekSchedule = false,
                    MinWeekWorkHours = global::track.domain.Constants.AppConstants.GetMinimunDate(),
                    HourToChangeDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0),
                    StartEntryHour = startEntryHour,
                    StopEntryHour = stopEntryHour,
                    StartExitHour = startExitHour,
                    StopExitHour = stopExitHour,
                    StartPreviousDay = false,
                    Code = "",
                    IsentoBreakTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0),
                    Fixed1 = false,
                    FixedStart1 = DateTime.Now.Date,
                    FixedStop1 = DateTime.Now.Date,
                    Fixed2 = false,
                    FixedStart2 = DateTime.Now.Date,
                    FixedStop2 = DateTime.Now.Date,
                    NotDiscountBreakIfWorkLessThan = DateTime.Now.Date,
                    AvailableToAllDepartments = true,
                    Enabled = true,
                    WeeklyComplementaryBreak = false,
                    WeeklyRequiredBreak = false,
                    ToleranceWeekIsento = DateTime.Now.Date,
                    MonthIsento = false,
                    MinMonthWorkHours = DateTime.Now.Date,
                    ToleranceMonthIsento = DateTime.Now.Date,
                    CountAsNightHours = false
                };

                TimeTrackLogic.Logic.CrudService.Add(scheduleDtoNew);
                // The id is read from scheduleDtoNew after Add, so the caller gets whatever id Add
                // assigned to the object.
                return scheduleDtoNew.IdSchedules.ToString();
            }
        }

        /// <summary>
        /// Removes the focused row from the daily-plan grid. FocusedRowIndex is -1 when no row has
        /// focus, and then nothing happens. The name is read before DeleteRow so the audit entry
        /// can still name the removed plan.
        /// </summary>
        protected void ASPxButton9_Click(object sender, EventArgs e)
        {
            try
            {
                int index = ASPxGridView1.FocusedRowIndex;
                if (index != -1)
                {
                    string id = ASPxGridView1.GetRowValues(index, "id").ToString();
                    string scheduleName = ASPxGridView1.GetRowValues(index, "name").ToString();

                    ASPxGridView1.DeleteRow(index);

                    string audPt = string.Format(Rm_GetString("DailyPlan", "PT") + " {0}", scheduleName);
                    string audEn = string.Format(Rm_GetString("DailyPlan", "EN") + " {0}", scheduleName);
                    string audFr = string.Format(Rm_GetString("DailyPlan", "FR") + " {0}", scheduleName);
                    string audEs = string.Format(Rm_GetString("DailyPlan", "ES") + " {0}", scheduleName);

                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeDelete, audPt, audEn, audFr,
                        audEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Removes the focused row from the work-plan grid in the same way. The audit entry uses
        /// the row's schedule text with the same "DailyPlan" resource as the daily-plan delete.
        /// </summary>
        protected void ASPxButton3_Click(object sender, EventArgs e)
        {
            try
            {
                int index = ASPxGridView2.FocusedRowIndex;
                if (index != -1)
                {
                    string id = ASPxGridView2.GetRowValues(index, "id").ToString();
                    string schedule = ASPxGridView2.GetRowValues(index, "schedule").ToString();
                    ASPxGridView2.DeleteRow(index);

                    string audPt = string.Format(Rm_GetString("DailyPlan", "PT") + " {0}", schedule);
                    string audEn = string.Format(Rm_GetString("DailyPlan", "EN") + " {0}", schedule);
                    string audFr = string.Format(Rm_GetString("DailyPlan", "FR") + " {0}", schedule);
                    string audEs = string.Format(Rm_GetString("DailyPlan", "ES") + " {0}", schedule);
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeDelete, audPt, audEn, audFr,
                        audEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Imports the previewed work plans in two passes. The first pass makes sure each distinct
        /// employee number exists and has a profile of its own, creating one when needed. The
        /// second builds one month of day-to-schedule ids per employee and writes it as a
        /// MonthScheduleDto, linked to the profile through ProfileMonthScheduleDto. Any failure
        /// shows an alert and returns, keeping everything earlier steps already wrote.
        /// </summary>
        protected void ASPxButton2_Click(object sender, EventArgs e)
        {
            // An empty work-plan preview ends the handler with an error alert before anything is
            // written.
            if (dtExcel6.Rows.Count == 0)
            {
                ShowAlertBox(Resx.ThereAreNoPlansToImportWorkPleaseViewTheFirst, "Error");
                return;
            }

            // Criar uma hash apenas 1 funcionário
            Hashtable hashEmployee = new Hashtable();

            // descobrir se os funcionários existem
            for (int n = 0; n < dtExcel6.Rows.Count; n++)
            {

                // verificar se o funcionario existe ou não 
                string idEmployee = "0";
                // idProfile starts as the shared default profile id. An employee whose number is
                // not found keeps that value, but such employees are stopped by the idEmployee
                // check below.
                string idProfile = AppIdentifiers.idProfile.ToString();
                int employee = Convert.ToInt32(dtExcel6.Rows[n]["employee"]);


                // Hashtable keys are boxed ints, so each employee number is checked and profiled
                // once, however many day rows it has. The stored value is the subset of rows for
                // that number.
                if (!hashEmployee.Contains(employee))
                {
                    // The filter compares the employee column, which is a string column, against
                    // the quoted number, for example employee = '123'.
                    hashEmployee.Add(employee, DataTableHelper.FilterTable(dtExcel6, "employee = '" + employee.ToString() + "'"));

                    var employeeFromNumber = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(employee, false, false);
                    if (employeeFromNumber != null && employeeFromNumber.Rows.Count != 0)
                    {
                        idEmployee = employeeFromNumber.Rows[0]["idEmployees"].ToString();

                        // If null, user doesn't have a profile
                        EmployeeProfileDto employeeProfileActual = TimeTrackLogic.Logic.CrudService.GetByFilters<EmployeeProfileDto>(new CrudFilter[]
                        {
                            CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                            CrudFilter.LessThanOrEqual("DataInit", DateTime.Now),
                            CrudFilter.GreaterThanOrEqual("DataEnd", DateTime.Now),

                        }).FirstOrDefault();

                        // A profile counts as current when its DataInit to DataEnd range contains
                        // the present moment. When there is none, "-1" marks the employee as
                        // having no profile.
                        idProfile = employeeProfileActual != null ? employeeProfileActual.IdProfile.ToString() : "-1";
                    }

                    // The handler returns at the first unknown number. Employees handled before it
                    // in this loop keep any profile that was created for them.
                    if (idEmployee == "0") // not exit, has to be inserted in our data base
                    {
                        ShowAlertBox(Resx.ThereAreNotAddedToTheEmployeeApplicationAddThemOrElemineThemFromTheList, "Error");
                        return;

                    }

                    // An employee found with no current profile ("-1") or on the shared default
                    // AppIdentifiers.idProfile gets a profile of his own.
                    if (idProfile == AppIdentifiers.idProfile.ToString() || idProfile == "-1") // doesn't have profile 
                    {
                        // insert a profile
                        idProfile = TimeTrackLogic.Logic.Core.AddProfileDto(employee.ToString(), "TSR Import", "", "", true, true).IdProfile.ToString();

                        // The new profile is named after the employee number, with the description
                        // "TSR Import". Its id is accepted unless the text is "1", "0" or "-1".
                        if (idProfile != "1" && idProfile != "0" && idProfile != "-1")
                        {

                            // returnFlag becomes 1 only when the EmployeeDto is found and updated.
                            // The EmployeeProfileDto link below is added in either case, and the
                            // error alert comes after it.
                            int returnFlag = -1;

                            // Employee exists but doesn't have profile, so we associate him with newly created one
                            EmployeeDto employeeDto = TimeTrackLogic.Logic.CrudService.Get<EmployeeDto>(Guid.Parse(idEmployee));
                            if (employeeDto != null)
                            {
                                employeeDto.IdProfile = Guid.Parse(idProfile);
                                TimeTrackLogic.Logic.CrudService.Update(employeeDto);
                                returnFlag = 1;
                            }

                            //associate profile to employee permanently
                            TimeTrackLogic.Logic.CrudService.Add(new EmployeeProfileDto()
                            {
                                IdEmployee = Guid.Parse(idEmployee),
                                IdProfile = Guid.Parse(idProfile),
                                DataInit = new DateTime(1900, 1, 1),
                                DataEnd = new DateTime(2100, 1, 1)
                            });

                            // The link added just above runs from 1900 to 2100, so both the
                            // present-moment lookup and the month lookup in the second pass find
                            // it for any date in that range. An EmployeeDto that was not found
                            // still ends the import here.
                            if (returnFlag == -1)
                            {
                                ShowAlertBox(Resx.ErrorFoundPleaseContactTheAdministrator, "Error");
                                return;
                            }

                        }
                        else
                        {
                            ShowAlertBox(Resx.ErrorFoundPleaseContactTheAdministrator, "Error");
                            return;
                        }
                    }

                }
            }

            //
            // Preenchimento das months schedules
            //

            foreach (int employeeNum in hashEmployee.Keys)
            {
                // id do funcionario
                string idEmployee = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(employeeNum, false, false).Rows[0]["idEmployees"].ToString();

                // Each employee's rows come from the table stored in the first pass. The employee
                // id above takes Rows[0] without a check, because the first pass already returned
                // for any number it could not find. Hashtable keys are not kept in insertion
                // order, so employees are processed in no fixed order.
                DataTable dtEmployee = (DataTable)hashEmployee[employeeNum];

                // month and year stay 0 until the first row sets them. That first row's month is
                // the only month imported for this employee.
                int month = 0;
                int year = 0;

                Hashtable hashMonthSchedule = BuildMonthHashTable();

                // preencher a hash com os dados a inserir
                for (int k = 0; k < dtEmployee.Rows.Count; k++)
                {
                    // employee	year	month	day	employee	emplName	schedule	idSchedule
                    int employee = Convert.ToInt32(dtEmployee.Rows[k]["employee"]);
                    int year2 = Convert.ToInt32(dtEmployee.Rows[k]["year"]);
                    int month2 = Convert.ToInt32(dtEmployee.Rows[k]["month"]);
                    int day = Convert.ToInt32(dtEmployee.Rows[k]["day"]);
                    string idSchedule = dtEmployee.Rows[k]["idSchedule"].ToString();

                    // Dailyplan not exists in this ERP
                    if (idSchedule == "0")
                    {
                        // The import stops at the first row whose plan had no schedule at consult
                        // time. Employees processed before this one already have their month
                        // written.
                        ShowAlertBox(Resx.TheDailyPlanWithTheName + " " + dtEmployee.Rows[k]["schedule"] + " " + Resx.OtFoundPleaseAddIt, "Error");
                        return;
                    }

                    // Only rows whose number matches the employee being processed fill the month.
                    if (employeeNum == employee) // só o funcionario atual
                    {
                        // set year
                        if (year == 0)
                        {
                            year = year2;
                        }
                        else if (year != year2)
                        {
                            // Rows from a different year, or from a different month of the same
                            // year, are skipped. For example, March rows followed by April rows
                            // give a month built only from March, with April's days never written.
                            continue;
                        }

                        // set month
                        if (month == 0)
                        {
                            month = month2;
                        }
                        else if (month != month2)
                        {
                            continue;
                        }

                        // A later row for the same day overwrites an earlier one. Days missing
                        // from the file keep the default set by BuildMonthHashTable.
                        hashMonthSchedule[day] = idSchedule;
                    }
                }

                // Check if User profile exists
                EmployeeProfileDto employeeProfileActual = TimeTrackLogic.Logic.CrudService.GetByFilters<EmployeeProfileDto>(new CrudFilter[]
                                         {
                                             CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                                             CrudFilter.LessThanOrEqual("DataInit", new DateTime(year, month, 1)),
                                             CrudFilter.GreaterThanOrEqual("DataEnd", new DateTime(year, month, 1)),

                                         }).FirstOrDefault();

                // This is the profile whose range contains the 1st of the imported month, which
                // may differ from the profile checked against the present moment in the first
                // pass.
                string idProfile = employeeProfileActual != null ? employeeProfileActual.IdProfile.ToString() : "-1";
                // idReturn stays "0" unless a ProfileMonthScheduleDto already links this profile
                // to this month and year. That value decides between updating and inserting.
                string idReturn = "0";

                // Get ProfileMonthSchedule for this month
                ProfileMonthScheduleDto employeeMonthSchedule =
                     TimeTrackLogic.Logic.CrudService.GetByFilters<ProfileMonthScheduleDto>(new CrudFilter[]
                     {
                         CrudFilter.Equal("IdProfile", Guid.Parse(idProfile)),
                         CrudFilter.Equal("Month", month),
                         CrudFilter.Equal("Year", year),

                     }).FirstOrDefault();

                if (employeeMonthSchedule != null)
                {
                    // update
                    idReturn = employeeMonthSchedule.IdMonthSchedules.ToString();
                    var monthScheduleRetrieved = TimeTrackLogic.Logic.CrudService.Get<MonthScheduleDto>(Guid.Parse(idReturn));
                    // If the link exists but its MonthScheduleDto is not found, idReturn is
                    // already set, so neither the update nor the insert below runs.
                    if (monthScheduleRetrieved != null)
                    {
                        // All days from 1 to 31 are written, including days past the end of the
                        // month, which carry the default schedule id.
                        monthScheduleRetrieved.Day1 = Guid.Parse(hashMonthSchedule[1].ToString());
                        monthScheduleRetrieved.Day2 = Guid.Parse(hashMonthSchedule[2].ToString());
                        monthScheduleRetrieved.Day3 = Guid.Parse(hashMonthSchedule[3].ToString());
                        monthScheduleRetrieved.Day4 = Guid.Parse(hashMonthSchedule[4].ToString());
                        monthScheduleRetrieved.Day5 = Guid.Parse(hashMonthSchedule[5].ToString());
                        monthScheduleRetrieved.Day6 = Guid.Parse(hashMonthSchedule[6].ToString());
                        monthScheduleRetrieved.Day7 = Guid.Parse(hashMonthSchedule[7].ToString());
                        monthScheduleRetrieved.Day8 = Guid.Parse(hashMonthSchedule[8].ToString());
                        monthScheduleRetrieved.Day9 = Guid.Parse(hashMonthSchedule[9].ToString());
                        monthScheduleRetrieved.Day10 = Guid.Parse(hashMonthSchedule[10].ToString());
                        monthScheduleRetrieved.Day11 = Guid.Parse(hashMonthSchedule[11].ToString());
                        monthScheduleRetrieved.Day12 = Guid.Parse(hashMonthSchedule[12].ToString());
                        monthScheduleRetrieved.Day13 = Guid.Parse(hashMonthSchedule[13].ToString());
                        monthScheduleRetrieved.Day14 = Guid.Parse(hashMonthSchedule[14].ToString());
                        monthScheduleRetrieved.Day15 = Guid.Parse(hashMonthSchedule[15].ToString());
                        monthScheduleRetrieved.Day16 = Guid.Parse(hashMonthSchedule[16].ToString());
                        monthScheduleRetrieved.Day17 = Guid.Parse(hashMonthSchedule[17].ToString());
                        monthScheduleRetrieved.Day18 = Guid.Parse(hashMonthSchedule[18].ToString());
                        monthScheduleRetrieved.Day19 = Guid.Parse(hashMonthSchedule[19].ToString());
                        monthScheduleRetrieved.Day20 = Guid.Parse(hashMonthSchedule[20].ToString());
                        monthScheduleRetrieved.Day21 = Guid.Parse(hashMonthSchedule[21].ToString());
                        monthScheduleRetrieved.Day22 = Guid.Parse(hashMonthSchedule[22].ToString());
                        monthScheduleRetrieved.Day23 = Guid.Parse(hashMonthSchedule[23].ToString());
                        monthScheduleRetrieved.Day24 = Guid.Parse(hashMonthSchedule[24].ToString());
                        monthScheduleRetrieved.Day25 = Guid.Parse(hashMonthSchedule[25].ToString());
                        monthScheduleRetrieved.Day26 = Guid.Parse(hashMonthSchedule[26].ToString());
                        monthScheduleRetrieved.Day27 = Guid.Parse(hashMonthSchedule[27].ToString());
                        monthScheduleRetrieved.Day28 = Guid.Parse(hashMonthSchedule[28].ToString());
                        monthScheduleRetrieved.Day29 = Guid.Parse(hashMonthSchedule[29].ToString());
                        monthScheduleRetrieved.Day30 = Guid.Parse(hashMonthSchedule[30].ToString());
                        monthScheduleRetrieved.Day31 = Guid.Parse(hashMonthSchedule[31].ToString());

                        TimeTrackLogic.Logic.CrudService.Update(monthScheduleRetrieved);
                    }
                }

                // insert
                if (idReturn == "0")
                {
                    // A new month is created only when no link to this profile, month and year was
                    // found above.
                    MonthScheduleDto dtoNew = new MonthScheduleDto()
                    {
                        Day1 = Guid.Parse(hashMonthSchedule[1].ToString()),
                        Day2 = Guid.Parse(hashMonthSchedule[2].ToString()),
                        Day3 = Guid.Parse(hashMonthSchedule[3].ToString()),
                        Day4 = Guid.Parse(hashMonthSchedule[4].ToString()),
                        Day5 = Guid.Parse(hashMonthSchedule[5].ToString()),
                        Day6 = Guid.Parse(hashMonthSchedule[6].ToString()),
                        Day7 = Guid.Parse(hashMonthSchedule[7].ToString()),
                        Day8 = Guid.Parse(hashMonthSchedule[8].ToString()),
                        Day9 = Guid.Parse(hashMonthSchedule[9].ToString()),
                        Day10 = Guid.Parse(hashMonthSchedule[10].ToString()),
                        Day11 = Guid.Parse(hashMonthSchedule[11].ToString()),
                        Day12 = Guid.Parse(hashMonthSchedule[12].ToString()),
                        Day13 = Guid.Parse(hashMonthSchedule[13].ToString()),
                        Day14 = Guid.Parse(hashMonthSchedule[14].ToString()),
                        Day15 = Guid.Parse(hashMonthSchedule[15].ToString()),
                        Day16 = Guid.Parse(hashMonthSchedule[16].ToString()),
                        Day17 = Guid.Parse(hashMonthSchedule[17].ToString()),
                        Day18 = Guid.Parse(hashMonthSchedule[18].ToString()),
                        Day19 = Guid.Parse(hashMonthSchedule[19].ToString()),
                        Day20 = Guid.Parse(hashMonthSchedule[20].ToString()),
                        Day21 = Guid.Parse(hashMonthSchedule[21].ToString()),
                        Day22 = Guid.Parse(hashMonthSchedule[22].ToString()),
                        Day23 = Guid.Parse(hashMonthSchedule[23].ToString()),
                        Day24 = Guid.Parse(hashMonthSchedule[24].ToString()),
                        Day25 = Guid.Parse(hashMonthSchedule[25].ToString()),
                        Day26 = Guid.Parse(hashMonthSchedule[26].ToString()),
                        Day27 = Guid.Parse(hashMonthSchedule[27].ToString()),
                        Day28 = Guid.Parse(hashMonthSchedule[28].ToString()),
                        Day29 = Guid.Parse(hashMonthSchedule[29].ToString()),
                        Day30 = Guid.Parse(hashMonthSchedule[30].ToString()),
                        Day31 = Guid.Parse(hashMonthSchedule[31].ToString()),
                    };

                    TimeTrackLogic.Logic.CrudService.Add(dtoNew);
                    // The id is read from dtoNew after Add and checked against "0" and "-1" before
                    // the profile link is written.
                    idReturn = dtoNew.IdMonthSchedules.ToString();
                    if (idReturn == "0" || idReturn == "-1")
                    {
                        ShowAlertBox(Resx.ErrorInsertingDataInTheDatabasePleaseContactTheAdministrator, "Error");
                        return;
                    }


                    // The link ties the new month to the profile for the imported year and month,
                    // which is what the update branch looks up on the next import.
                    TimeTrackLogic.Logic.CrudService.Add(new ProfileMonthScheduleDto()
                    {
                        Year = year,
                        Month = month,
                        IdProfile = Guid.Parse(idProfile),
                        IdMonthSchedules = Guid.Parse(idReturn)
                    });
                }
            }

            // auditoria
            string employees = "";
            // Every row's employee number is listed, so a number appears once for each of its day
            // rows.
            for (int n = 0; n < dtExcel6.Rows.Count; n++)
            {
                employees += dtExcel6.Rows[n]["employee"].ToString() + " ; ";
            }

            string audPt = string.Format(Rm_GetString("ImportDailyWorks", "PT"), employees);
            string audEn = string.Format(Rm_GetString("ImportDailyWorks", "EN"), employees);
            string audFr = string.Format(Rm_GetString("ImportDailyWorks", "FR"), employees);
            string audEs = string.Format(Rm_GetString("ImportDailyWorks", "ES"), employees);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, audPt, audEn, audFr, audEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ShowAlertBox(Resx.DataAddedSuccessfully, "Success");
        }

        /// <summary>
        /// Keys 1..31, one per possible day, each preset to the default schedule, so every DayN lookup
        /// finds a schedule id even in short months or for days absent from the file.
        /// </summary>
        private Hashtable BuildMonthHashTable()
        {
            Hashtable hash = new Hashtable();
            for (int n = 1; n < 32; n++)
            {
                // Keys are boxed ints, so the later lookups with an int day or a literal int index
                // match them. A key of another numeric type would not match.
                hash.Add(n, AppIdentifiers.idSchedules);
            }

            return hash;
        }

        /// <summary>
        /// Saves the work-plan file under tempPath using only the file-name part of the client's
        /// name, and keeps the full path in TSRImportFileName. Only the path from the latest upload
        /// is kept.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            TSRImportFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(TSRImportFileName);
        }

        /// <summary>
        /// Saves the daily-plan file in the same way under TSRImportFileName1 and shows Label1 once
        /// the upload completes.
        /// </summary>
        protected void ASPxUploadControl1_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            TSRImportFileName1 = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(TSRImportFileName1);
            Label1.Visible = true;
        }

        /// <summary>
        /// Reads the work-plan XML with a forward-only reader. Each Consulta2 element is expected
        /// to hold Ano, Mês, Dia, five further nodes, CódigoFunc, CódigoSectTurno and Expr1 to
        /// Expr4, in that order. Each complete record with hours is added to dtExcel6, together
        /// with the employee's name and the schedule id found by name at this moment. The table is
        /// then bound to ASPxGridView2 for review.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            XmlTextReader reader;

            // With no upload yet, the path is null and the constructor throws
            // ArgumentNullException; an empty path gives ArgumentException. Both cases end with
            // the invalid-file alert.
            try { reader = new XmlTextReader(TSRImportFileName); }
            catch (ArgumentNullException ex)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error");
                return;
            }
            catch (ArgumentException ex)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error");
                return;
            }

            // DTDs are skipped and no resolver is set, so the reader fetches no external DTD or
            // entity.
            reader.DtdProcessing = DtdProcessing.Ignore;
            reader.XmlResolver = null;

            int count = 0;
            // A new consult replaces the previous preview instead of adding to it.
            dtExcel6.Rows.Clear();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // An error inside one record is logged, and the loop goes on from wherever the
                    // reader stopped, so the rest of the file is still read.
                    try
                    {
                        // Valores do horário
                        if (reader.Name == "Consulta2")
                        {
                            // ignore first two positions

                            // read ignored node
                            reader.Read();

                            // read wanted content
                            reader.Read();

                            // Each Read moves by exactly one node, and whitespace nodes count as
                            // nodes, so the fixed skips line up only with the expected layout. A
                            // failed name check drops the record without a message.
                            if (reader.Name == "Ano")
                            {
                                //// variáveis do horário
                                int year = reader.ReadElementContentAsInt();

                                int month = 0;
                                int day = 0;
                                int employee = 0;
                                string scheduleName = string.Empty;

                                // read? moving to next node
                                reader.Read();

                                // ReadElementContentAsInt leaves the reader just past the end tag,
                                // so one more Read is expected to reach the next element.
                                if (reader.Name == "Mês")
                                {
                                    month = reader.ReadElementContentAsInt();

                                    // read? moving to next node
                                    reader.Read();

                                    if (reader.Name == "Dia")
                                    {
                                        day = reader.ReadElementContentAsInt();

                                        // ler 5 nodes
                                        for (int i = 0; i < 5; i++)
                                        {
                                            // Five nodes are passed over between Dia and
                                            // CódigoFunc without being checked.
                                            reader.Read();
                                        }

                                        if (reader.Name== "CódigoFunc")
                                        {
                                            employee = reader.ReadElementContentAsInt();

                                            reader.Read();
                                            if (reader.Name== "CódigoSectTurno")
                                            {
                                                scheduleName = reader.ReadElementContentAsString();

                                                DateTime h1 = new DateTime();
                                                DateTime h2 = new DateTime();
                                                DateTime h3 = new DateTime();
                                                DateTime h4 = new DateTime();
                                                DateTime valueToCompare = new DateTime();

                                                // read
                                                reader.Read();
                                                if (reader.Name == "Expr1")
                                                {
                                                    // ReadElementContentAsDateTime expects xs:dateTime
                                                    // text. Any other format throws and is logged by the
                                                    // catch below.
                                                    h1 = reader.ReadElementContentAsDateTime();

                                                    // read
                                                    reader.Read();
                                                    if (reader.Name == "Expr2")
                                                    {
                                                        h2 = reader.ReadElementContentAsDateTime();

                                                        // read
                                                        reader.Read();
                                                        if (reader.Name == "Expr3")
                                                        {
                                                            h3 = reader.ReadElementContentAsDateTime();

                                                            // read
                                                            reader.Read();
                                                            if (reader.Name == "Expr4")
                                                            {
                                                                h4 = reader.ReadElementContentAsDateTime();

                                                                // ignorar todos os valores menos os que interessam
                                                                count++;

                                                                // descobrir nome do funcionario, o curioso é que vem só o funcionario de cada vez
                                                                string employeeName = Resx.NotFoundF;

                                                                // obter os valores da BD
                                                                string idSchedule = "0";

                                                                // An employee number that is not found keeps the
                                                                // NotFoundF text, so the preview still shows the
                                                                // row. ASPxButton2_Click later refuses such numbers.
                                                                DataTable dt = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(employee, false, false);
                                                                if (dt != null && dt.Rows.Count != 0)
                                                                {
                                                                    employeeName = dt.Rows[0]["name"].ToString();
                                                                }

                                                                // The schedule is matched by exact name at consult
                                                                // time. A schedule created after this consult is not
                                                                // picked up until the file is consulted again.
                                                                ScheduleDto scheduleDto = TimeTrackLogic.Logic.CrudService.GetByColumn<ScheduleDto>(scheduleName.ToString(), "Name").FirstOrDefault();
                                                                if (scheduleDto != null)
                                                                {
                                                                    idSchedule = scheduleDto.IdSchedules.ToString();
                                                                }

                                                                // comparing with default date time
                                                                valueToCompare = new DateTime(h4.Year, h4.Month, h4.Day);

                                                                // all equal equals 0 --> CURTO É NÃO
                                                                if (h1 != valueToCompare || h2 != valueToCompare || h3 != valueToCompare || h4 != valueToCompare)
                                                                {
                                                                    // A row is added only when at least one time differs
                                                                    // from midnight of h4's date. count has already
                                                                    // advanced for every complete record, including
                                                                    // skipped ones, so ids can have gaps.
                                                                    dtExcel6.Rows.Add(new object[] {
                                                                    count,
                                                                    year,
                                                                    month,
                                                                    day,
                                                                    employee,
                                                                    employeeName,
                                                                    scheduleName,
                                                                    idSchedule});
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Integration_TSR - MonthSchedule Error parsing XML.", ex);
                    }
                }
            }

            reader.Close();

            if (dtExcel6.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheXmlFileContainsNoInformationAboutWorkPlans, "Error");
                return;
            }

            // ASPxButton2 is enabled only when the consult found at least one row.
            ASPxButton2.Enabled = true;
            ASPxGridView2.Visible = true;
            ASPxGridView2.DataSource = dtExcel6;
            ASPxGridView2.DataBind();
        }

        /// <summary>
        /// Reads the daily-plan XML in the same way: each Chorários element is expected to hold
        /// CódigoSectTurno and then Expr1 to Expr4. The first record with hours for each schedule
        /// name goes into dtExcel5, which is then bound to ASPxGridView1.
        /// </summary>
        protected void ASPxButtonConsult1_Click(object sender, EventArgs e)
        {
            XmlTextReader reader;
            // schedulesNames keeps the first occurrence of each name, compared case-sensitively.
            // Later records with the same name are dropped even when their times differ.
            ArrayList schedulesNames = new ArrayList();

            try { reader = new XmlTextReader(TSRImportFileName1); }
            catch (ArgumentNullException ex)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error");
                return;
            }
            catch (ArgumentException ex)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error");
                return;
            }

            reader.DtdProcessing = DtdProcessing.Ignore;
            reader.XmlResolver = null;

            int count = 0;
            // Clearing the table before reading means a new consult replaces the previous
            // daily-plan preview.
            dtExcel5.Rows.Clear();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    try
                    {
                        // valores do horário
                        if (reader.Name == "Chorários")
                        {
                            // ignorar as primeiras posições
                            reader.Read();
                            // The two reads expect exactly one node between Chorários and
                            // CódigoSectTurno.
                            reader.Read();

                            if (reader.Name == "CódigoSectTurno")
                            {
                                //// variáveis do horário
                                string scheduleName = reader.ReadElementContentAsString();

                                DateTime h1 = new DateTime();
                                DateTime h2 = new DateTime();
                                DateTime h3 = new DateTime();
                                DateTime h4 = new DateTime();
                                DateTime valueToCompare = new DateTime();


                                // read
                                reader.Read();
                                if (reader.Name == "Expr1")
                                {
                                    h1 = reader.ReadElementContentAsDateTime();

                                    // read
                                    reader.Read();
                                    if (reader.Name == "Expr2")
                                    {
                                        h2 = reader.ReadElementContentAsDateTime();

                                        // read
                                        reader.Read();
                                        if (reader.Name == "Expr3")
                                        {
                                            h3 = reader.ReadElementContentAsDateTime();

                                            // read
                                            reader.Read();
                                            if (reader.Name == "Expr4")
                                            {
                                                h4 = reader.ReadElementContentAsDateTime();

                                                // ignorar todos os valores menos os que interessam
                                                count++;


                                                // comparing with default date time
                                                valueToCompare = new DateTime(h4.Year, h4.Month, h4.Day);

                                                // comparar com os valores por defeito

                                                // all equal equals 0 --> CURTO É NÃO
                                                if (h1 != valueToCompare || h2 != valueToCompare || h3 != valueToCompare || h4 != valueToCompare)
                                                {
                                                    // evitar repetidos
                                                    if (!schedulesNames.Contains(scheduleName))
                                                    {
                                                        // add schedule to auxiliar array
                                                        schedulesNames.Add(scheduleName);

                                                        // add schedule to datatable
                                                        dtExcel5.Rows.Add(new object[] {
                                                                        count,
                                                                        scheduleName,
                                                                        h1,
                                                                        h2,
                                                                        h3,
                                                                        h4});

                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A record that fails to parse is logged and skipped, and reading goes on
                        // with the next element.
                        Log.Error("Integration_TSR - Error parsing XML.", ex);
                    }
                }
            }

            reader.Close();

            if (dtExcel5.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheXmlFileContainsNoInformationAboutWorkPlans, "Error");
                // With no rows found, the import button is disabled as well, so an earlier
                // successful consult's button state does not carry over.
                ASPxButton1.Enabled = false;
                return;
            }

            // The grid is shown and the import button enabled only when at least one plan was
            // found.
            ASPxButton1.Enabled = true;
            ASPxGridView1.Visible = true;
            ASPxGridView1.DataSource = dtExcel5;
            ASPxGridView1.DataBind();
        }
    }
}
