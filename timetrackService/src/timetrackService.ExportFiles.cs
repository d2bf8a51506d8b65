/*
 * Builds the daily export files from each employee's attendance data and writes them to disk or to
 * a network share. ProcessOutFiles and ProcessPrimaveraFiles each walk the employee table and
 * gather every employee's records in memory. Each file is written only after the last employee has
 * been read. ProcessExportFilesDrarilin wraps ProcessOutDrarilinFiles in a retry loop that depends
 * on its boolean result. ProcessExportFilesInfos works out a date window from the service row, may
 * first trigger a movement import or log on to a share, then calls ProcessInfosMULTIFiles and may
 * add a task record. Every method here catches its own exceptions and logs them, adding the client
 * id only when UseCloud is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using track.application.Logic.ImportExport;
using track.application.Models;
using track.application.ViewModels;
using track.application.ViewModels.SapViewModel;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track
{
    internal partial class timetrackService : ServiceBase
    {
        /// <summary>
        /// Collects yesterday's records for every employee row and writes each export whose
        /// file-name member is non-empty. An empty name turns that export off for both reading and
        /// writing. Files go into folderSAPOut, joined with a backslash. Any exception stops the
        /// remaining exports and is only logged, and exports generated before the failure are not
        /// undone here.
        /// </summary>
        private void ProcessOutFiles(string folderSAPOut, DataTable dtEmployees)
        {
            try
            {
                // There is one accumulator per export, shared across all employees, so each file
                // is generated once with every employee's rows.
                var sapAbsences = new List<SapAbsence>();
                var sapExtraHours = new List<SapExtraHour>();
                var sapMovements = new List<SapMovement>();
                var sapChangeScales = new List<SapChangeScale>();
                var sapChangeSchedules = new List<SapChangeSchedule>();
                var sapEmployeeIds = new List<SapEmployeeId>();
                var sapNightWork = new List<SapNightWork>();
                var sapPresences = new List<SapPresence>();
                var sapVacations = new List<SapVacation>();

                // The window is the whole previous calendar day in local time. For example, a run
                // on the 10th at 08:00 covers the 9th from 00:00:00 through 23:59:59. Vacations
                // use only the year of this window.
                var yesterday = DateTime.Now.AddDays(-1);
                var startDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 0, 0, 0);
                var endDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 23, 59, 59);

                for (int i = 0; i < dtEmployees.Rows.Count; i++)
                {
                    // idEmployees is read as text, and each sap query takes it in that form.
                    var employeeId = dtEmployees.Rows[i]["idEmployees"].ToString();
                    if (NameFileAbsences != "")
                    {
                        // A null or empty result is skipped; every query in this loop uses the
                        // same guard.
                        var absences = sap.getAbsences(employeeId, startDate, endDate);
                        if (absences != null && absences.Count > 0)
                        {
                            sapAbsences.AddRange(absences);
                        }
                    }

                    // Both absence queries append into the same sapAbsences list. When both names
                    // are set, each absence file is generated from the combined rows of the two
                    // queries.
                    if (NameFileAbsencesSapAO != "")
                    {
                        var absences = sap.getAbsencesAO(employeeId, startDate, endDate);
                        if (absences != null && absences.Count > 0)
                        {
                            sapAbsences.AddRange(absences);
                        }
                    }

                    // Extra hours are read once into the shared list, so both extra-hours files
                    // receive every row gathered under either setting.
                    if (NameFileExtraHours != "" || NameFileExtraHoursSapAO != "")
                    {
                        var extraHours = sap.getExtraHours(employeeId, startDate, endDate);
                        if (extraHours != null && extraHours.Count > 0)
                        {
                            sapExtraHours.AddRange(extraHours);
                        }
                    }

                    // Only one movement query runs per employee, picked in this order:
                    // MovimentsWithouTreatment first, then MovimentsByCreatedAt, otherwise the
                    // plain day-window query.
                    if (NameFileMoviments != "")
                    {
                        if (MovimentsWithouTreatment)
                        {
                            var moviments = sap.getMovimentsAll(employeeId, startDate, endDate);
                            if (moviments != null && moviments.Count > 0)
                            {
                                sapMovements.AddRange(moviments);
                            }
                        }
                        else if (MovimentsByCreatedAt)
                        {
                            // The created-at variant ignores the day window and passes only a
                            // start of 07:00 yesterday, with no end. For example, a run on the
                            // 10th asks for movements created from the 9th at 07:00.
                            var yesterdayMov = DateTime.Now.AddDays(-1);
                            var startDateMov = new DateTime(yesterdayMov.Year, yesterdayMov.Month, yesterdayMov.Day, 7, 0, 0);
                            var moviments = sap.getMovimentsByCreatedDate(employeeId, startDateMov);
                            if (moviments != null && moviments.Count > 0)
                            {
                                sapMovements.AddRange(moviments);
                            }
                        }
                        else
                        {
                            var moviments = sap.getMoviments(employeeId, startDate, endDate);
                            if (moviments != null && moviments.Count > 0)
                            {
                                sapMovements.AddRange(moviments);
                            }
                        }
                    }

                    if (NameFileChangeScale != "")
                    {
                        // Scale changes and IDs are queried by employee alone, with no date range.
                        var changeScale = sap.getChangeScale(employeeId);
                        if (changeScale != null && changeScale.Count > 0)
                        {
                            sapChangeScales.AddRange(changeScale);
                        }
                    }

                    if (NameFileChangeSchedules != "")
                    {
                        var changeSchedules = sap.getChangeSchedule(employeeId, startDate, endDate);
                        if (changeSchedules != null && changeSchedules.Count > 0)
                        {
                            sapChangeSchedules.AddRange(changeSchedules);
                        }
                    }

                    if (NameFileIDs != "")
                    {
                        var ids = sap.getIDs(employeeId);
                        if (ids != null && ids.Count > 0)
                        {
                            sapEmployeeIds.AddRange(ids);
                        }
                    }

                    if (NameFileNightWork != "")
                    {
                        var nightWork = sap.getNightWork(employeeId, startDate, endDate);
                        if (nightWork != null && nightWork.Count > 0)
                        {
                            sapNightWork.AddRange(nightWork);
                        }
                    }

                    if (NameFilePresences != "")
                    {
                        var presences = sap.getPresences(employeeId, startDate, endDate);
                        if (presences != null && presences.Count > 0)
                        {
                            sapPresences.AddRange(presences);
                        }
                    }

                    if (NameFileVacations != "")
                    {
                        // Vacations are requested for the whole year of yesterday, so a run on the
                        // first day of a year asks for the previous year.
                        var vacations = sap.getVacations(employeeId, startDate.Year);
                        if (vacations != null && vacations.Count > 0)
                        {
                            sapVacations.AddRange(vacations);
                        }
                    }
                }

                // Files are generated in a fixed order after the loop. Each generator is called
                // even when its list is empty, so a file is still requested on days with no rows.
                if (NameFileAbsences != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of absences");
                    sap.generateFileAbsences(folderSAPOut + "\\" + NameFileAbsences, sapAbsences);
                }
                if (NameFileAbsencesSapAO != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of absences SAP AO");
                    // The AO file name is a pattern: the literal text MM becomes the two-digit
                    // current month and yyyy the four-digit year. These come from DateTime.Now,
                    // not from the exported day, so a run on the first of a month names the file
                    // after the new month while holding the previous day's data.
                    sap.generateFileAbsencesAO(folderSAPOut + "\\" + NameFileAbsencesSapAO.Replace("MM", DateTime.Now.ToString("MM")).Replace("yyyy", DateTime.Now.ToString("yyyy")), sapAbsences);
                }
                if (NameFileExtraHours != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of extra hours");
                    sap.generateFileExtraHours(folderSAPOut + "\\" + NameFileExtraHours, sapExtraHours);
                }
                if (NameFileExtraHoursSapAO != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of extra hours SAP AO");
                    // Same month/year token replacement as the AO absence file, applied to the
                    // shared extra-hours list.
                    sap.generateFileExtraHoursAO(folderSAPOut + "\\" + NameFileExtraHoursSapAO.Replace("MM", DateTime.Now.ToString("MM")).Replace("yyyy", DateTime.Now.ToString("yyyy")), sapExtraHours);
                }
                if (NameFileMoviments != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of moviments");
                    sap.generateFileMoviments(folderSAPOut + "\\" + NameFileMoviments, sapMovements);
                }
                if (NameFileChangeScale != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of ChangeScale");
                    sap.generateFileChangeScale(folderSAPOut + "\\" + NameFileChangeScale, sapChangeScales);
                }
                if (NameFileChangeSchedules != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of ChangeSchedule");
                    sap.generateFileChangeSchedule(folderSAPOut + "\\" + NameFileChangeSchedules, sapChangeSchedules);
                }
                if (NameFileIDs != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of IDs");
                    sap.generateFileIDs(folderSAPOut + "\\" + NameFileIDs, sapEmployeeIds);
                }
                if (NameFileNightWork != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of NightWork");
                    sap.generateFileNightWork(folderSAPOut + "\\" + NameFileNightWork, sapNightWork);
                }
                if (NameFilePresences != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of Presences");
                    sap.generateFilePresences(folderSAPOut + "\\" + NameFilePresences, sapPresences);
                }
                if (NameFileVacations != "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of Vacations");
                    sap.generateFileVacations(folderSAPOut + "\\" + NameFileVacations, sapVacations);
                }
            }
            catch (Exception ex)
            {
                // The error is only logged. The method returns nothing, so the caller cannot tell
                // that the export stopped partway.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing Out Files", ex);
            }
        }


        /// <summary>
        /// Builds one table of extra hours (H), absences (F) and vacation days (F, code F50) for
        /// the last daysBack days and writes it through primavera.generateFile. Returns true when
        /// that call finishes and false on any exception. The finish is logged in finally either
        /// way. Rows whose rhEmployeeNumber is blank are skipped in all three sources.
        /// </summary>
        private bool ProcessPrimaveraFiles(int daysBack, DataTable dtEmployees)
        {
            AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export Primavera files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                // Every column is a string, so numeric values are stored already formatted. The
                // column names and their order define the layout handed to the generator.
                DataTable dtPrimavera = new DataTable();
                dtPrimavera.Columns.Add("HorasFaltas", typeof(string));
                dtPrimavera.Columns.Add("Funcionario", typeof(string));
                dtPrimavera.Columns.Add("Data", typeof(string));
                dtPrimavera.Columns.Add("Codigo", typeof(string));
                dtPrimavera.Columns.Add("Duracao", typeof(string));
                dtPrimavera.Columns.Add("Horas", typeof(string));
                dtPrimavera.Columns.Add("Subs.Alimentacao", typeof(string));
                dtPrimavera.Columns.Add("Subs.Turno", typeof(string));
                dtPrimavera.Columns.Add("ExcluiEstatisticas", typeof(string));
                dtPrimavera.Columns.Add("ExcluiProcessamento", typeof(string));

                // With daysBack = 1, run on the 10th, the window is the 9th from 00:00:00 to
                // 23:59:59. With daysBack = 3 it runs from the 7th at 00:00:00 to the 9th at
                // 23:59:59, so today is never included. A daysBack of 0 gives an end one second
                // before the start.
                var yesterday = DateTime.Now.AddDays(-daysBack);
                var startDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 0, 0, 0);
                var endDate = startDate.AddDays(daysBack).AddSeconds(-1);

                for (int i = 0; i < dtEmployees.Rows.Count; i++)
                {
                    // subsAlimentacao is set again for each absence and vacation row before it is
                    // written, so no value carries over between rows.
                    int subsAlimentacao = 0;
                    var employeeId = dtEmployees.Rows[i]["idEmployees"].ToString();
                    var dtExtraHours = DbMethods.GetEmployeeDatePeriodExtraHours(employeeId, startDate, endDate, "");
                    if (dtExtraHours != null && dtExtraHours.Rows.Count > 0)
                    {
                        for (int j = 0; j < dtExtraHours.Rows.Count; j++)
                        {

                            if (dtExtraHours.Rows[j]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                            {
                                continue;
                            }

                            // Rows.Add() appends an empty row, and each assignment that follows
                            // targets it through Rows.Count - 1.
                            dtPrimavera.Rows.Add();
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["HorasFaltas"] = "H";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Funcionario"] = dtExtraHours.Rows[j]["rhEmployeeNumber"];
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Data"] = dtExtraHours.Rows[j]["date"];
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Codigo"] = dtExtraHours.Rows[j]["code"];
                            // quantity is written with its default ToString. The absence and
                            // vacation durations below are instead rounded, with dots replaced by
                            // commas.
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Duracao"] = (dtExtraHours.Rows[j]["quantity"]).ToString();
                            // For extra-hour rows, Horas is fixed at 1 and the subsidy and
                            // exclusion flags at 0.
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Horas"] = "1";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Subs.Turno"] = "0";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["ExcluiProcessamento"] = "0";
                        }
                    }

                    var dtAbsences = DbMethods.GetEmployeeDatePeriodAbsencesAll(employeeId, startDate, endDate, true);
                    if (dtAbsences != null && dtAbsences.Rows.Count > 0)
                    {
                        if (dtAbsences != null && dtAbsences.Rows.Count > 0)
                        {
                            for (int j = 0; j < dtAbsences.Rows.Count; j++)
                            {
                                if (dtAbsences.Rows[j]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                {
                                    continue;
                                }

                                dtPrimavera.Rows.Add();
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["HorasFaltas"] = "F";
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Funcionario"] = dtAbsences.Rows[j]["rhEmployeeNumber"];
                                // Absences are dated by their endDate column, not their start.
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Data"] = dtAbsences.Rows[j]["endDate"];
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Codigo"] = (dtAbsences.Rows[j]["codeReason"]);
                                // The duration is hours plus minutes as decimal hours, rounded to
                                // two places with a comma separator. For example, 7 h 30 min gives
                                // 7.5, written 7,5, and 1 h 20 min gives 1.3333, rounded to 1.33
                                // and written 1,33. Under a culture whose decimal separator is
                                // already a comma, the Replace changes nothing.
                                var time = new TimeSpan(Convert.ToInt32(dtAbsences.Rows[j]["hours"]), Convert.ToInt32(dtAbsences.Rows[j]["minutes"]), 0);
                                var totalHours = time.TotalHours; totalHours = Math.Round(totalHours,2);
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Horas"] = "1";
                                // The meal-subsidy flag is 1 when the absence has at least 8 whole
                                // hours, so 8 h 0 min gives 1 and 7 h 59 min gives 0.
                                if (Convert.ToInt32(dtAbsences.Rows[j]["hours"].ToString()) >= 8)
                                    subsAlimentacao = 1;
                                else
                                    subsAlimentacao = 0;
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Subs.Alimentacao"] = subsAlimentacao.ToString();
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Subs.Turno"] = "0";
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                                dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["ExcluiProcessamento"] = "0";
                            }
                        }
                    }

                    // Outside the VacationsWithoutSchedule case, schedules are loaded from the day
                    // before startDate through GetEndDay of the day after endDate, a margin of one
                    // day on each side of the window.
                    var schedules = Logic.Parameters.ParametersDto.VacationsWithoutSchedule
                    ? new Dictionary<DateTime, ScheduleDto>()
                    : Logic.Core.GetSchedulesDictionary(Guid.Parse(employeeId), startDate.Date.AddDays(-1),
                        AppConstants.GetEndDay(endDate.AddDays(1)));

                    var dtVacations = DbMethods.getEmployeeVacationsByPeriodToPrimavera(employeeId, startDate, endDate);
                    if (dtVacations != null && dtVacations.Rows.Count > 0)
                    {
                        for (int j = 0; j < dtVacations.Rows.Count; j++)
                        {
                            if (dtVacations.Rows[j]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                            {
                                continue;
                            }
                            // Each vacation row produces at most one line, dated at its startDate;
                            // numberDays only decides between a full and a half day.
                            var date = Convert.ToDateTime(dtVacations.Rows[j]["startDate"]);
                            var countDays = Convert.ToDouble(dtVacations.Rows[j]["numberDays"]);
                            // A vacation row is dropped when the employee has no schedule that
                            // day, when VerifyHolidays returns true for the date, or when the date
                            // falls on a Saturday or Sunday.
                            if (!schedules.ContainsKey(date.Date) || !schedules[date.Date].EmployeeHasSchedule)
                                continue;
                            if (Logic.Core.VerifyHolidays(date, employeeId))
                                continue;
                            // DayOfWeek.ToString() returns the English enum names whatever the
                            // culture, so this comparison reliably matches weekends.
                            if (date.DayOfWeek.ToString().Equals("Saturday") || date.DayOfWeek.ToString().Equals("Sunday"))
                                continue;

                            dtPrimavera.Rows.Add();
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["HorasFaltas"] = "F";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Funcionario"] = dtVacations.Rows[j]["rhEmployeeNumber"];
                            // Data uses DateTime.ToString() in the current culture, while the
                            // other two sources copy the column value as it is.
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Data"] = date.ToString();
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Codigo"] = "F50";
                            // The duration is the schedule's MinWorkHours time of day read as a
                            // length. For example, 08:00:00 gives 8, halved to 4 when numberDays
                            // is below 1 (such as 0.5). 07:45 gives 7.75, or 3.875 when halved,
                            // which rounds to 3.88 and is written 3,88.
                            var f = schedules[date.Date].MinWorkHours;
                            var d = new TimeSpan(f.Hour, f.Minute, f.Second);
                            var durationHours = d.TotalHours;
                            if (countDays < 1)
                                durationHours /= 2;
                            durationHours = Math.Round(durationHours, 2);
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Duracao"] = durationHours.ToString().Replace('.', ',');
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Horas"] = "1";
                            if (countDays >= 8)
                                subsAlimentacao = 1;
                            else
                                subsAlimentacao = 0;
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Subs.Alimentacao"] = subsAlimentacao.ToString();
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["Subs.Turno"] = "0";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            dtPrimavera.Rows[dtPrimavera.Rows.Count - 1]["ExcluiProcessamento"] = "0";
                        }
                    }
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of moviments");
                // A single file is written for all employees, even when no rows were collected.
                primavera.generateFile(dtPrimavera, PrimaveraFolderLocation + "\\" + PrimaveraFilename, "", true);
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing Out Files", ex);
                return false;
            }
            finally
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export Primavera files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Runs the Drarilin export and, on failure, retries it up to 20 more times at one-minute
        /// intervals. In the worst case this blocks the calling thread for about 20 minutes. The
        /// employee list is read once and reused for every attempt.
        /// </summary>
        private void ProcessExportFilesDrarilin(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export Drarilin files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                int repeatTry = 0;
                // numberDaysBack must convert to an int. A null or non-numeric value throws, the
                // outer handler catches it, and no export is attempted.
                int daysBack = Convert.ToInt32(serviceRow["numberDaysBack"]);
                DataTable dtEmployees = GetEmployees(serviceRow);

                bool result = ProcessOutDrarilinFiles(FolderDrarilinExport, daysBack, dtEmployees);

                while (!result && repeatTry < 20)
                {
                    // The sleep comes before each retry and not after the last attempt, so a final
                    // failure returns right after that attempt.
                    System.Threading.Thread.Sleep(60000);
                    result = ProcessOutDrarilinFiles(FolderDrarilinExport, daysBack, dtEmployees);
                    repeatTry++;
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export Drarilin files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                // Only exceptions from reading the row or the employees end up here. Failures
                // inside the export come back through its return value.
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Returns false instead of throwing so that the retry loop in ProcessExportFilesDrarilin can
        /// repeat the whole export. The file is written once, after all employees have been read.
        /// </summary>
        private bool ProcessOutDrarilinFiles(string folderDrarilinExport, int daysBack, DataTable dtEmployees)
        {
            try
            {
                var drarilinTransactions = new List<DrarilinMovementViewModel>();

                var yesterday = DateTime.Now.AddDays(-daysBack);
                // The Drarilin window starts at 03:00 rather than midnight. With daysBack = 1 it
                // runs from 03:00 yesterday to 02:59:59 today, so movements shortly after midnight
                // count toward the previous day.
                var startDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 3, 0, 0);
                // endDate is the start plus daysBack days, minus one second. With daysBack = 2 the
                // window runs from 03:00 two days ago to 02:59:59 today.
                var endDate = startDate.AddDays(daysBack).AddSeconds(-1);

                for (int i = 0; i < dtEmployees.Rows.Count; i++)
                {
                    var employeeId = dtEmployees.Rows[i]["idEmployees"].ToString();
                    List<DrarilinMovementViewModel> drarilinMoviments;
                    // With MovimentsByCreatedAt, the filter sets only CreatedAtStart, at 07:00
                    // daysBack days ago, and leaves StartDate and EndDate unset instead of using
                    // the 03:00 window.
                    if (MovimentsByCreatedAt)
                    {
                        var yesterdayMov = DateTime.Now.AddDays(-daysBack);
                        var startDateMov = new DateTime(yesterdayMov.Year, yesterdayMov.Month, yesterdayMov.Day, 7, 0, 0);
                        // Guid.Parse throws on a malformed idEmployees. That ends the whole
                        // attempt with false, so the retry loop runs every employee again.
                        drarilinMoviments = drarilin.GetMovements(new MovementAggregateFilter()
                        {
                            EmployeeIds = new List<Guid>() { Guid.Parse(employeeId) },
                            CreatedAtStart = startDateMov
                        }, ConvertCardDrarilin);
                    }
                    else
                    {
                        drarilinMoviments = drarilin.GetMovements(new MovementAggregateFilter()
                        {
                            EmployeeIds = new List<Guid>() { Guid.Parse(employeeId) },
                            StartDate = startDate,
                            EndDate = endDate
                        }, ConvertCardDrarilin);
                    }

                    // AddRange throws if GetMovements returns null, and that also fails the
                    // attempt.
                    drarilinTransactions.AddRange(drarilinMoviments);
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Generate file of moviments");
                // The file is generated only after every employee has been read, so an attempt
                // that fails earlier writes nothing from this method.
                drarilin.GenerateFileDrarilin(folderDrarilinExport + "\\" + NameFileDrarilin, drarilinTransactions);
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing Out Files", ex);
                return false;
            }
        }

        /// <summary>
        /// Exports InfosMULTI data for a window taken from the service row, optionally after
        /// importing movements and optionally through a share opened with credentials. After a
        /// successful export, it adds a CloudServiceTaskDto for the service when none with a null
        /// DeletedAt exists. Any exception is logged and ends the run.
        /// </summary>
        private void ProcessExportFilesInfos(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export InfosMULTI files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                var cloudServiceId = serviceRow["idCloudService"].ToString();
                int daysBack = Convert.ToInt32(serviceRow["numberDaysBack"]);
                // The default window runs from midnight daysBack days ago up to now, so, unlike
                // the other exports, it includes today so far.
                var yesterday = DateTime.Now.AddDays(-daysBack);
                var startDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 0, 0, 0);
                var endDate = DateTime.Now;
                var companyCode = serviceRow["companyCode"].ToString();
                // With onlyFromLastExport set, the window becomes the span between the createdAt
                // values of the rows returned by GetCloudServiceTaskByName: row 1 gives the start
                // and row 0 the end. With fewer than two rows, the default window stays.
                if (Convert.ToBoolean(serviceRow["onlyFromLastExport"]))
                {
                    var last2Tasks = DbMethods.GetCloudServiceTaskByName(serviceRow["name"].ToString());
                    if (last2Tasks != null && last2Tasks.Rows.Count > 1)
                    {
                        startDate = Convert.ToDateTime(last2Tasks.Rows[1]["createdAt"]);
                        endDate = Convert.ToDateTime(last2Tasks.Rows[0]["createdAt"]);
                    }
                }

                AppLog.Log.Debug($"{(UseCloud ? ClientId : "")} startDate: {startDate:yyyy-MM-dd HH:mm},  endDate: {endDate:yyyy-MM-dd HH:mm}");

                // Import errors are caught separately so the export still runs when the import
                // fails.
                try
                {
                    if (ImportMovementsBeforeExport)
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Need to import before export");
                        // serviceRow["time"] is appended to today's date and parsed, so it must be
                        // time text that DateTime.Parse accepts, such as 06:30. The result is
                        // today at that time.
                        var importTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd ") + serviceRow["time"]);

                        // lastImportMovements is service state kept across runs. It is updated
                        // before ImportMovements runs, so it changes even if the import throws.
                        if (lastImportMovements < importTime)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " last import was before the date of process, start import: " + lastImportMovements.ToString("yyyy-MM-dd HH:mm") + " " + importTime.ToString("yyyy-MM-dd HH:mm"));
                            lastImportMovements = DateTime.Now;
                            ImportMovements(1);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex);
                }

                if (NeedNetworkCredentials)
                {
                    string inPath = serviceRow["fileName"].ToString();
                    // Only the directory part of the configured file name is used to log on to the
                    // share.
                    string directoryPath = System.IO.Path.GetDirectoryName(inPath);

                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " trying to login in path: " + directoryPath);

                    // The using block calls Dispose on the connection object at its end, whether
                    // or not the logon succeeded.
                    using (UNCAccessWithCredentials.UNCAccessWithCredentials UNC = new UNCAccessWithCredentials.UNCAccessWithCredentials())
                    {

                        // When the logon fails, the export is skipped, only the reason from
                        // LastError is logged, and no task record is added.
                        if (UNC.NetUseWithCredentials(directoryPath, NetworkCredentialsLogin, NetworkCredentialsDomain, NetworkCredentialsPassword))
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " succes in login on folder");

                            // In both branches, employees are read only when the export is about
                            // to run, here after a successful logon.
                            if (ProcessInfosMULTIFiles(startDate, endDate, companyCode, GetEmployees(serviceRow), serviceRow["fileName"].ToString()))
                            {
                                // This looks up the first task for this service whose DeletedAt is
                                // null. A record is added only when none is found, and the new
                                // record has both CreatedAt and DeletedAt set to now.
                                var lastCloudServiceTask = Logic.CrudService.GetByFilters<CloudServiceTaskDto>(
                                    CrudFilter.Equal("IdCloudService", Guid.Parse(cloudServiceId)),
                                    CrudFilter.IsNull("DeletedAt")).FirstOrDefault();

                                if (lastCloudServiceTask == null)
                                {
                                    Logic.CrudService.Add(new CloudServiceTaskDto()
                                    {
                                        IdCloudService = Guid.Parse(cloudServiceId),
                                        CreatedAt = DateTime.Now,
                                        DeletedAt = DateTime.Now
                                    });
                                }
                            }
                        }
                        else
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " error in login on folder: " + UNC.LastError);
                        }
                    }
                }
                else
                {
                    // Same export and task bookkeeping as the branch with credentials, without
                    // logging on to the share.
                    if (ProcessInfosMULTIFiles(startDate, endDate, companyCode, GetEmployees(serviceRow), serviceRow["fileName"].ToString()))
                    {
                        var lastCloudServiceTask = Logic.CrudService.GetByFilters<CloudServiceTaskDto>(
                            CrudFilter.Equal("IdCloudService", Guid.Parse(cloudServiceId)),
                            CrudFilter.IsNull("DeletedAt")).FirstOrDefault();

                        if (lastCloudServiceTask == null)
                        {
                            Logic.CrudService.Add(new CloudServiceTaskDto()
                            {
                                IdCloudService = Guid.Parse(cloudServiceId),
                                CreatedAt = DateTime.Now,
                                DeletedAt = DateTime.Now
                            });
                        }
                    }
                }

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export InfosMULTI files " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                // The error is logged with an empty message, without the client prefix used in the
                // other messages.
                AppLog.Log.Error("", ex);
            }
        }
    }
}
