/*
 * Records localized audit entries, picks display colours for schedule cells, flags days with an
 * odd number of movements, imports task-terminal movements, creates scheduled movements after a
 * rejection, and processes break movements, all as members of the partial Core class. Most methods
 * read and write through _logic.CrudService or repositories and wrap their work in a catch that
 * logs through AppLog instead of rethrowing, so callers see only a return value or nothing. The
 * parameterless processTaskMoviments loads pending task movements by date and passes each one to
 * its overload, which resolves the device, employee and task before it records a movement and
 * marks the source row. ProccessTimeAndMovsFromBreaks marks paired movements as ignored and adds
 * fault time through CheckIfCanAddAbsence, which accumulates into the caller's tsTotalAbsences by
 * ref.
 */
using System;
using track.infrastructure.licensing;
using System.Collections.Generic;
using track.application.Helpers;
using track.domain.Entities;
using track.domain.Helpers;
using System.Data;
using track.domain.Enums;
using track.infrastructure.logging;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using System.Collections;
using track.application.Models;
using track.domain;
using System.Diagnostics;
using System.Drawing;
using track.infrastructure;

namespace track.application.Logic
{
    public partial class Core
    {

        /// <summary>
        /// Parses user with Guid.Parse in the call arguments, outside any try, so a malformed or
        /// null user string throws to the caller here, unlike failures inside the Guid overload.
        /// </summary>
        public void addSystemAudit(Guid oid, string descriptionPT, string descriptionEN, string descriptionFR, string descriptionES, string user, string app)
        {
            addSystemAudit(oid, descriptionPT, descriptionEN, descriptionFR, descriptionES, Guid.Parse(user), app);
        }

        /// <summary>
        /// Builds one audit record whose description is formatted into a localized template for
        /// each of PT, EN, FR and ES, then adds it; any failure while building or saving is logged
        /// and swallowed.
        /// </summary>
        public void addSystemAudit(Guid oid, string descriptionPT, string descriptionEN, string descriptionFR, string descriptionES, Guid user, string app)
        {
            try
            {
                // Audits for the user that resolves to AppIdentifiers.idUsersLP are skipped and
                // nothing is written.
                if (Conversions.GetGuid(user, AppIdentifiers.idUsers) == AppIdentifiers.idUsersLP) return;

                // The audit type Guid selects the resource key for the templates; an oid matching
                // none of the listed types keeps the initial value of key.
                string key = "";

                if (oid == AppIdentifiers.idSystemAuditTypeAction) key = "SystemAuditAction";
                else if (oid == AppIdentifiers.idSystemAuditTypeAppStart) key = "SystemAuditAppStart";
                else if (oid == AppIdentifiers.idSystemAuditTypeAppClose) key = "SystemAuditAppClose";
                else if (oid == AppIdentifiers.idSystemAuditTypeUserLogin) key = "SystemAuditUserLogin";
                else if (oid == AppIdentifiers.idSystemAuditTypeUserLogout) key = "SystemAuditUserLogout";
                else if (oid == AppIdentifiers.idSystemAuditTypeUserLoginError) key = "SystemAuditUserLoginError";
                else if (oid == AppIdentifiers.idSystemAuditTypeCreate) key = "SystemAuditCreate";
                else if (oid == AppIdentifiers.idSystemAuditTypeRead) key = "SystemAuditRead";
                else if (oid == AppIdentifiers.idSystemAuditTypeUpdate) key = "SystemAuditUpdate";
                else if (oid == AppIdentifiers.idSystemAuditTypeDelete) key = "SystemAuditDelete";

                // Each template is fetched for its language and receives that language's
                // description as argument {0}; a template with a placeholder above {0} makes
                // string.Format throw, which the catch below logs. Date is local time and
                // CreatedBy repeats the user.
                SystemAuditDto systemAudit = new SystemAuditDto
                {
                    IdUsers = user,
                    IdSystemAuditType = oid,
                    Date = DateTime.Now,
                    DescriptionPT = string.Format(Shared.Rm_GetString(key, "PT"), descriptionPT),
                    DescriptionEN = string.Format(Shared.Rm_GetString(key, "EN"), descriptionEN),
                    DescriptionFR = string.Format(Shared.Rm_GetString(key, "FR"), descriptionFR),
                    DescriptionES = string.Format(Shared.Rm_GetString(key, "ES"), descriptionES),
                    App = app,
                    CreatedBy = user
                };
                // Adding the record is the last step, so a formatting failure above leaves no
                // partial audit stored.
                _logic.CrudService.Add(systemAudit);
            }
            catch (Exception e)
            {
                // Errors are logged with an empty message and the exception, and the caller gets
                // no signal that the audit was lost.
                AppLog.Log.Error("", e);
            }

        }

        /// <summary>
        /// Picks a colour from the prefix of the cell text after lower-casing it and removing
        /// spaces. For example, " J - 3" becomes "j-3" and matches "j-". backColor chooses between
        /// background and text colour only where a prefix defines both. cellText must not be null,
        /// because ToLower is called on it directly.
        /// </summary>
        public Color GetColorForCell(string cellText, bool backColor)
        {
            string p = cellText.ToLower();
            p = p.Replace(" ", "");

            // "f." is tested before "f-", and the two are distinct prefixes. Vacation colours come
            // from parameter strings parsed by ColorTranslator.FromHtml, so the stored values must
            // be in a form it accepts, such as "#RRGGBB" or a named colour.
            if (p.StartsWith("f."))
            {
                if (backColor) return ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
                else return ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            }
            else if (p.StartsWith("j-"))
            {
                if (backColor) return Color.FromArgb(255, 255, 255);
                else return Color.FromArgb(124, 146, 202);
            }
            else if (p.StartsWith("i-"))
            {
                if (backColor) return Color.FromArgb(255, 255, 255);
                else return Color.FromArgb(231, 78, 52);
            }
            else if (p.StartsWith("h-"))
            {
                // The "h-", "f-" and "a-" prefixes, and the exact text "e", return the same colour
                // whichever backColor is requested.
                return Color.FromArgb(234, 132, 62);
            }
            else if (p.StartsWith("f-"))
            {
                return Color.FromArgb(234, 216, 79);
            }
            else if (p.StartsWith("a-"))
            {
                return Color.FromArgb(124, 146, 202);
            }
            else if (p == "e")
            {
                // "e" is compared for equality, not as a prefix, so text such as "e1" falls
                // through to the default colours.
                return Color.FromArgb(176, 99, 168);
            }


            // Text matching no rule gets a white background or black text.
            if (backColor) return Color.White;
            else return Color.Black;
        }

        /// <summary>
        /// String overload: Guid.Parse throws on a malformed id before the Guid overload is
        /// reached.
        /// </summary>
        public void RefreshVacationsResume(string idEmployee, int year, string notes)
        {
            RefreshVacationsResume(Guid.Parse(idEmployee), year, notes);
        }

        /// <summary>
        /// Returns true only when the day's movement count is odd. Before returning, it marks the
        /// existing exceptions for that date, employee and first movement as ignored and adds a new
        /// odd-movements exception. An even count, including zero, returns false without touching
        /// storage, and so does any exception, which is only logged.
        /// </summary>
        public bool CheckExceptions(string idEmployee, DateTime date, List<MovementDto> todayTimeMovementsList)
        {

            try
            {
                // An odd count leaves one entry or exit without a partner. For example, movements
                // at 08:00, 12:00 and 13:00 have no closing exit, so work hours cannot be paired.
                if (todayTimeMovementsList.Count % 2 != 0)
                {
                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "ApplicationCore (resumeWorkHours) - unable to calculate work hours because exist exceptions not trated.");

                    // Earlier exceptions are matched on the same date, employee and first movement
                    // id that the new exception uses. Repeated calls for one day therefore leave
                    // only the newest exception active.
                    List<ExceptionDto> exceptions = _logic.CrudService.GetByFilters<ExceptionDto>(new[] { CrudFilter.Equal("Date", date), CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)), CrudFilter.Equal("IdMoviment", todayTimeMovementsList[0].IdMoviments) });
                    foreach (ExceptionDto e in exceptions)
                    {
                        e.Ignored = true;
                        _logic.CrudService.Update(e);
                    }

                    // Day, Month and Year repeat the parts of Date. Priority 1 and Trated=false
                    // leave the exception pending for handling.
                    ExceptionDto ex = new ExceptionDto
                    {
                        Day = date.Day,
                        Month = date.Month,
                        Year = date.Year,
                        Date = date,
                        IdEmployee = Guid.Parse(idEmployee),
                        IdMoviment = todayTimeMovementsList[0].IdMoviments,
                        ExceptionType = AppIdentifiers.idExceptionTypeOddMoviments,
                        Priority = 1,
                        Comments = "Employee has odd movements!",
                        Trated = false,
                        Ignored = false
                    };

                    _logic.CrudService.Add(ex);

                    // True tells the caller that hours for this day should not be calculated.
                    return true;
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
            }

            return false;
        }

        /// <summary>
        /// Converts each element of the untyped list with ToString and Guid.Parse, then
        /// recalculates data for those employees over the date range. A null or non-Guid element
        /// throws inside the try, so the whole recalculation is skipped and only logged.
        /// </summary>
        public void ReportRecalData(ArrayList selectedIdEmployees, DateTime startDate, DateTime endDate)
        {

            try
            {
                List<Guid> selectedIdEmployeesReal = selectedIdEmployees.Cast<Object>().Select(x => Guid.Parse(x.ToString())).ToList();
                RecalcData(null, "", startDate, endDate, true, null, selectedIdEmployeesReal);

            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
            }
        }

        /// <summary>
        /// Loads task movements whose Imported flag is 0, oldest first, and imports them one at a
        /// time in that order. The overload catches its own failures, so one bad row does not stop
        /// the rest.
        /// </summary>
        public void processTaskMoviments()
        {
            try
            {
                List<TaskManagementMovimentDto> taskMoviments = _logic.CrudService.GetByFilter<TaskManagementMovimentDto>(CrudFilter.Equal("Imported", 0), CrudOrderBy.Ascending("Date"));

                if (taskMoviments != null && taskMoviments.Count > 0)
                {

                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Task moviments not trated: " + taskMoviments.Count);

                    foreach (TaskManagementMovimentDto item in taskMoviments)
                    {
                        // Null card, task and IP values are replaced with empty strings before the
                        // overload normalizes and looks them up.
                        processTaskMoviments(item.IdTaskManagementMoviments.ToString(), item.CardNumber ?? "", item.TaskNumber ?? "", item.Date, item.Ip ?? "");
                    }
                }

            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
            }
        }

        /// <summary>
        /// Sets the source row's Imported flag to 1 after a movement is recorded and to 2 when no
        /// employee matches the card. The flag stays 0 when no task resolves, when NewMoviment
        /// returns false, or when an exception occurs, so the pending query picks the row up again
        /// on the next run.
        /// </summary>
        public void processTaskMoviments(string idTaskManagementMoviments, string cardNumber, string taskNumber, DateTime date, string ip)
        {
            try
            {

                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "taskNumber before: " + taskNumber);

                // Normalizes the task text with StringHelper.GetNumbers and removes any "%" left
                // in the result. The value is logged before and after so that mismatches can be
                // traced.
                taskNumber = StringHelper.GetNumbers(taskNumber).Replace("%", "");

                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "taskNumber after: " + taskNumber);



                // These defaults apply when no device has the sender's IP; the first device with a
                // matching IpAddress supplies both the device and its cost centre.
                string idDevice = AppIdentifiers.idDevices.ToString();
                string idCostCenter = AppIdentifiers.idCostCenter.ToString();


                DeviceDto device = _logic.CrudService.GetByColumn<DeviceDto>(ip, "IpAddress").FirstOrDefault();
                if (device != null)
                {
                    idDevice = device.IdDevices.ToString();
                    idCostCenter = device.IdCostCenter.ToString();

                }

                // The employee is looked up by card number alone; a null result sends the row to
                // the Imported=2 branch.
                EmployeeDto employee = _logic.EmployeeRepository.GetEmployeeByCardNumberWithoutUser(cardNumber);
                if (employee != null)
                {
                    string task = "";

                    // Resolves the task in order: first a task whose Code equals the number, then
                    // a task whose BarcodeNumber equals it (using that task's Code), and otherwise
                    // a newly created task.
                    if (_logic.CrudService.GetByColumn<TaskManagementDto>(taskNumber, "Code").FirstOrDefault() != null)
                    {
                        task = taskNumber;
                    }
                    else
                    {
                        TaskManagementDto taskByBarcode = _logic.CrudService.GetByColumn<TaskManagementDto>(taskNumber, "BarcodeNumber").FirstOrDefault();
                        if (taskByBarcode != null)
                        {
                            task = taskByBarcode.Code;
                        }
                        else
                        {
                            // The new task uses the number as code, name, barcode and device name,
                            // is active, has the task profile and the resolved cost centre, and
                            // has ExpectedHours set to today's date at midnight. If Add fails,
                            // task stays empty and no movement is recorded.
                            TaskManagementDto task1 = new TaskManagementDto();
                            task1.Code = taskNumber;
                            task1.Name = taskNumber;
                            task1.IdTaskManagementProfile = AppIdentifiers.idTaskManagementProfileTask;
                            task1.Active = 1;
                            task1.BarcodeNumber = taskNumber;
                            task1.IdCostCenter = Guid.Parse(idCostCenter);
                            task1.NameDevice = taskNumber;
                            task1.ExpectedHours = DateTime.Now.Date;

                            if (_logic.CrudService.Add(task1))
                            {
                                task = taskNumber;
                            }
                        }

                    }

                    if (task != "")
                    {
                        // Records the movement on the resolved device at the original scan date,
                        // tagged with the task code and the employee's number, id and name. Only a
                        // true result marks the source row as imported.
                        if (NewMoviment(idDevice, 0, date, employee.Number, 0, false, task, false, -1, employee.IdEmployees.ToString(), employee.Name))
                        {
                            // The source row is re-read by its id and updated, and a row that no
                            // longer exists is skipped.
                            TaskManagementMovimentDto item = _logic.CrudService.Get<TaskManagementMovimentDto>(Guid.Parse(idTaskManagementMoviments));
                            if (item != null)
                            {
                                item.Imported = 1;
                                _logic.CrudService.Update<TaskManagementMovimentDto>(item);
                            }
                        }

                    }

                }
                else
                {
                    // No employee matches the card, so the row is marked 2, which keeps it out of
                    // the pending query that selects only 0.
                    TaskManagementMovimentDto item = _logic.CrudService.Get<TaskManagementMovimentDto>(Guid.Parse(idTaskManagementMoviments));
                    if (item != null)
                    {
                        item.Imported = 2;
                        _logic.CrudService.Update<TaskManagementMovimentDto>(item);
                    }
                }

            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
            }
        }


        /// <summary>
        /// Acts only when the employee's parameters enable creating a movement on schedule after a
        /// rejection. It finds the rejected movement in dtMovements and, when its time lies outside
        /// a schedule or break window, adds a movement at the scheduled time if that window has no
        /// movement yet. An unknown employee returns silently.
        /// </summary>
        public void CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(string idEmployees, string idMoviments, DataTable dtMovements)
        {
            try
            {
                // Guid.Parse runs inside the predicate for each employee compared, so a malformed
                // idEmployees throws and is logged by the catch below.
                EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault((EmployeeDto x) => x.IdEmployees == Guid.Parse(idEmployees));
                if (employee == null)
                {
                    return;
                }

                EmployeeParameterSettings employeeParameters = GetEmployeeParametersDto(employee);

                if (employeeParameters.RejectedMovementsOutsideScheduleCreateMovementOnSchedule)
                {

                    // Single quotes in the id are doubled so the value stays a literal inside the
                    // DataTable filter expression. A null id is filtered as empty, and only the
                    // first matching row is used.
                    DataRow[] result = dtMovements.Select(string.Format("idMoviments = '{0}'", (idMoviments ?? "").Replace("'", "''")));

                    if (result != null && result.Length > 0)
                    {
                        DateTime date = Convert.ToDateTime(result[0]["date"]);
                        string movimentType = result[0]["movimentType"].ToString();


                        // The schedule is taken for the day of the rejected movement's own date,
                        // not the current day.
                        ScheduleDto schedule = GetScheduleFromDate(idEmployees, date);

                        // A missing schedule, or one where the employee has no schedule that day,
                        // creates nothing.
                        if (schedule != null && schedule.EmployeeHasSchedule)
                        {
                            // For a movement before the earliest allowed entry, an entry is added
                            // at the scheduled EntryHourDate if the entry window holds no
                            // movement. For example, with entry at 09:00 and a window of 08:30 to
                            // 09:30, a rejected 07:00 movement adds 09:00 when nothing lies
                            // between 08:30 and 09:30.
                            if (date < schedule.StartEntryHourDate)
                            {
                                List<MovementDto> moves = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, schedule.StartEntryHourDate, schedule.StopEntryHourDate, true, false, 1, false);

                                if (moves != null && moves.Count == 0)
                                {
                                    // Created movements are attributed to the logged-in user in
                                    // _logic.EmployeeDetails and carry a fixed Portuguese note
                                    // saying they were created when an out-of-schedule movement
                                    // was rejected.
                                    AddMovementDto(schedule.EntryHourDate, Guid.Parse(idEmployees), MovementSource.App, AppIdentifiers.idMovimentsTypeEntryWork, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0");
                                }
                            }
                            else if (date > schedule.StopExitHourDate)
                            {
                                // A movement after the latest allowed exit mirrors the entry case,
                                // using the exit window and ExitHourDate.
                                List<MovementDto> moves = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, schedule.StartExitHourDate, schedule.StopExitHourDate, true, false, 1, false);

                                if (moves != null && moves.Count == 0)
                                {
                                    AddMovementDto(schedule.ExitHourDate, Guid.Parse(idEmployees), MovementSource.App, AppIdentifiers.idMovimentsTypeExitWork, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0");
                                }
                            }
                            else if (movimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString() || movimentType == AppIdentifiers.idMovimentsTypeExitForBreak.ToString())
                            {
                                // Break movement types that fall inside the work window are
                                // checked against each break's own entry and exit windows. Several
                                // breaks can each add a movement in one call.
                                foreach (BreakDto @break in schedule.BreaksList)
                                {
                                    // Breaks flagged ProccessTimeAndMovs are left to
                                    // ProccessTimeAndMovsFromBreaks and are never given created
                                    // movements here.
                                    if (@break.ProccessTimeAndMovs) continue;

                                    if (date < @break.StartEntryHourDate)
                                    {
                                        // Before the break's entry window, an exit-for-break
                                        // movement is added at the break's EntryHourDate if that
                                        // window is empty.
                                        List<MovementDto> moves = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, @break.StartEntryHourDate, @break.StopEntryHourDate, true, false, 1, false);

                                        if (moves != null && moves.Count == 0)
                                        {
                                            AddMovementDto(@break.EntryHourDate, Guid.Parse(idEmployees), MovementSource.App, AppIdentifiers.idMovimentsTypeExitForBreak, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0");
                                        }
                                    }
                                    else if (date > @break.StopExitHourDate)
                                    {
                                        // After the break's exit window, an entry-after-break
                                        // movement is added at the break's ExitHourDate if that
                                        // window is empty.
                                        List<MovementDto> moves = _logic.MovementRepository.GetList(new List<Guid> { Guid.Parse(idEmployees) }, @break.StartExitHourDate, @break.StopExitHourDate, true, false, 1, false);

                                        if (moves != null && moves.Count == 0)
                                        {
                                            AddMovementDto(@break.ExitHourDate, Guid.Parse(idEmployees), MovementSource.App, AppIdentifiers.idMovimentsTypeEntryAfterBreak, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0");
                                        }
                                    }

                                }
                            }
                        }


                    }

                }

            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
            }
        }

        /// <summary>
        /// For each break flagged ProccessTimeAndMovs, finds the first inner exit that pairs with
        /// the break and marks it, and usually the following entry, as ignored for break time. Time
        /// beyond the allowed break is added as fault through CheckIfCanAddAbsence, which updates
        /// tsTotalAbsences by ref.
        /// </summary>
        public void ProccessTimeAndMovsFromBreaks(Guid idEmployees, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences, WorkResumeDto workResume)
        {
            try
            {
                // Needs more than two movements, because the first and last of the day are never
                // examined; a day with only an entry and an exit has no break pair.
                if (todayTimeMovementsList.Count > 2 && schedule.BreaksList.Count > 0)
                {
                    for (int i = 0; i < schedule.BreaksList.Count; i++)
                    {
                        BreakDto currrentBreakDto = schedule.BreaksList[i];

                        if (currrentBreakDto.ProccessTimeAndMovs)
                        {
                            // j covers inner movements only. Each break stops scanning at its
                            // first pair, so it consumes at most one exit and entry.
                            for (int j = 1; j < todayTimeMovementsList.Count - 1; j++)
                            {
                                MovementDto currentMoviment = todayTimeMovementsList[j];

                                DateTime correctMovDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, currentMoviment);

                                if (DomainLogicHelper.IsExitMovement(currentMoviment.MovimentType, false))
                                {
                                    // The exit falls inside the break window, from
                                    // StartEntryHourDate to StopExitHourDate, inclusive at both
                                    // ends.
                                    if (correctMovDate >= currrentBreakDto.StartEntryHourDate && correctMovDate <= currrentBreakDto.StopExitHourDate)
                                    {
                                        if (j + 1 < todayTimeMovementsList.Count)
                                        {
                                            MovementDto nextMoviment = todayTimeMovementsList[j + 1];

                                            DateTime nextCorrectMovDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMoviment);

                                            TimeSpan tsDifInMovements = nextCorrectMovDate - correctMovDate;

                                            // If the gap is more than twice the break duration and
                                            // the return comes after the next break's window
                                            // opens, this exit is left for the next break and the
                                            // scan moves to the next j. For example, with a
                                            // 30-minute duration, a 70-minute gap exceeds the
                                            // 60-minute limit.
                                            if (tsDifInMovements > (currrentBreakDto.TsDuration + currrentBreakDto.TsDuration) && i + 1 < schedule.BreaksList.Count && nextCorrectMovDate > schedule.BreaksList[i + 1].StartEntryHourDate)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                //movimento de entrada a seguir inserido no intervalo que é para ignorar
                                                nextMoviment.IgnoreToBreakTime = true;
                                                nextMoviment.IgnoreMove = true;

                                                // When the interval is wider than the duration, only
                                                // time beyond the duration is fault, placed just
                                                // before the return. For example, with a 60-minute
                                                // duration, an exit at 12:10 and a return at 13:25
                                                // give a 75-minute gap and a 15-minute fault from
                                                // 13:10 to 13:25.
                                                if (currrentBreakDto.TsInterval > currrentBreakDto.TsDuration)
                                                {
                                                    if(tsDifInMovements > currrentBreakDto.TsDuration)
                                                    {
                                                        TimeSpan tsFaultToAdd = tsDifInMovements - currrentBreakDto.TsDuration;
                                                       
                                                        CheckIfCanAddAbsence(idEmployees, nextCorrectMovDate.Add(-tsFaultToAdd), nextCorrectMovDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                                                    }
                                                }
                                                else
                                                {

                                                    // With a fixed interval, only a return after the
                                                    // window's end is fault, counted from the scheduled
                                                    // ExitHourDate to the return.
                                                    if (nextCorrectMovDate > currrentBreakDto.StopExitHourDate)
                                                    {
                                                        CheckIfCanAddAbsence(idEmployees, currrentBreakDto.ExitHourDate, nextCorrectMovDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                                                    }
                                                }
                                                
                                            }
                                        }

                                        // The exit is ignored as well and the scan for this break
                                        // ends.
                                        currentMoviment.IgnoreToBreakTime = true;
                                        currentMoviment.IgnoreMove = true;

                                        break;

                                    }


                                    // The exit lies outside the break window. This checks whether
                                    // the next movement, which must not be the day's last, is an
                                    // entry that falls in or spans the break.
                                    if(j + 1 < todayTimeMovementsList.Count -1)
                                    {

                                        MovementDto nextMoviment = todayTimeMovementsList[j + 1];

                                        DateTime nextCorrectMovDate = DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMoviment);

                                        if (DomainLogicHelper.IsEntryMovement(nextMoviment.MovimentType, false))
                                        {
                                            // The return lands inside the window. A flexible
                                            // interval charges any excess over the duration,
                                            // measured from the exit. A fixed interval charges an
                                            // early departure from the exit up to the scheduled
                                            // EntryHourDate.
                                            if (nextCorrectMovDate >= currrentBreakDto.StartEntryHourDate && nextCorrectMovDate <= currrentBreakDto.StopExitHourDate)
                                            {

                                                if (currrentBreakDto.TsInterval > currrentBreakDto.TsDuration)
                                                {
                                                    TimeSpan tsDif = nextCorrectMovDate - correctMovDate;

                                                    if (tsDif > currrentBreakDto.TsDuration)
                                                    {
                                                        TimeSpan tsFaultToAdd = tsDif - currrentBreakDto.TsDuration;
                                                        CheckIfCanAddAbsence(idEmployees, nextCorrectMovDate.Add(-tsFaultToAdd), nextCorrectMovDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                                                    }
                                                }
                                                else
                                                {
                                                    if (correctMovDate < currrentBreakDto.StartEntryHourDate)
                                                    {
                                                        CheckIfCanAddAbsence(idEmployees, correctMovDate, currrentBreakDto.EntryHourDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                                                    }
                                                }



                                                // Both movements of the pair are marked so that
                                                // break time and later pairing skip them.
                                                nextMoviment.IgnoreToBreakTime = true;
                                                nextMoviment.IgnoreMove = true;


                                                currentMoviment.IgnoreToBreakTime = true;
                                                currentMoviment.IgnoreMove = true;
                                                break;

                                            }
                                            else if (correctMovDate < currrentBreakDto.StartEntryHourDate && nextCorrectMovDate > currrentBreakDto.StopExitHourDate)
                                            {

                                                // The exit comes before the window and the return
                                                // after it, so the pair spans the whole break. A
                                                // fixed interval then charges both the part before
                                                // EntryHourDate and the part after ExitHourDate as
                                                // separate faults.
                                                if (currrentBreakDto.TsInterval > currrentBreakDto.TsDuration)
                                                {
                                                    TimeSpan tsDif = nextCorrectMovDate - correctMovDate;

                                                    if (tsDif > currrentBreakDto.TsDuration)
                                                    {
                                                        TimeSpan tsFaultToAdd = tsDif - currrentBreakDto.TsDuration;
                                                        CheckIfCanAddAbsence(idEmployees, nextCorrectMovDate.Add(-tsFaultToAdd), nextCorrectMovDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                                                    }
                                                }
                                                else
                                                {
                                                    CheckIfCanAddAbsence(idEmployees, correctMovDate, currrentBreakDto.EntryHourDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);
                                                    CheckIfCanAddAbsence(idEmployees, currrentBreakDto.ExitHourDate, nextCorrectMovDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences, workResume);

                                                }

                                                // As in the other branch, both movements are ignored
                                                // and the scan for this break ends.
                                                nextMoviment.IgnoreToBreakTime = true;
                                                nextMoviment.IgnoreMove = true;


                                                currentMoviment.IgnoreToBreakTime = true;
                                                currentMoviment.IgnoreMove = true;
                                                break;
                                            }
                                        }
                                    }
                                    
                                }
                            }

                        }

                    }

                }

            }
            catch (Exception e)
            {
                // Any failure is logged with an empty message, and flags and absences set before
                // it remain in place.
                AppLog.Log.Error("", e);
            }
        }
    }


}
