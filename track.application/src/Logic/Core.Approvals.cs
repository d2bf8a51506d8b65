/*
 * Validates absence requests against a reason's rules, derives production averages for task types,
 * and keeps approval and tracking records for requests. CheckReasonsContingent walks the requested
 * span day by day against the employee's schedule, checks duration limits and vacation balance,
 * and charges the matched contingent row when quota remains. An empty string means accepted and
 * any other string is the message to show. AddOrUpdateApprovals and CheckTrackingRequests keep
 * ';'-separated employee id lists plus level or count counters through shared ref helpers. The
 * string overloads at the end turn ids into Guids and forward to the Guid-based methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

namespace track.application.Logic
{
    /// <summary>The services core.</summary>
    public partial class Core
    {
        /// <summary>
        /// Check if reason is to verify Contingents
        /// </summary>
        public string CheckReasonsContingent(string idEmployee, string emplNumber, string idReasons, DateTime startDate, DateTime endDate, bool diasSeguidos = false, bool insert = true, bool reasonChanged = false, string idAbsences = "")
        {
            // An unparsable id or any thrown exception is logged, and the method returns a
            // non-empty message, so the absence is not accepted. A missing reason returns
            // an empty string.
            try
            {
                // Guid.Parse throws on a malformed idReasons, which lands in the outer catch and
                // returns the exception message. The reason is matched against the reasons held in
                // AuxiliarTables. When no reason matches, no check runs and the method falls
                // through to return an empty string.
                var reason = _logic.AuxiliarTables.Reasons.Where(x => x.IdReasons == Guid.Parse(idReasons)).FirstOrDefault();
                if (reason != null)
                {
                    var minDuration = reason.MinDuration; // Minimum number of days
                    var maxDuration = reason.MaxDuration; // Maximum number of days
                    // These reason flags are stored as integers, and only the value 1 counts as
                    // set.
                    var adjustFixedPeriod = reason.AdjustFixedPeriod == 1; // Adjust to the employees Fixed Period
                    var descontoDasFerias = reason.DiscountFromVacations == 1;
                    var necessitaContingent = reason.NeedContingent == 1; // Need to verify the employee contingent

                    // numDays counts only the days the loop below accepts. Those are scheduled
                    // non-holiday days, or every calendar day in diasSeguidos mode. The min and
                    // max duration checks compare against this count.
                    var numDays = 0;
                    // totalDays is the calendar span, plus one when the leftover part is at least
                    // 7 hours. Example: 09:00 Monday to 17:00 Tuesday gives 1 day 8 h, so 2. 09:00
                    // to 16:00 on one day gives 0 days 7 h, so 1. 09:00 to 15:00 gives 0.
                    var diff = endDate - startDate;
                    var totalDays = diff.Days;
                    if (diff.Hours >= 7) { totalDays++; }

                    // The vacation balance is only checked when inserting with a reason that
                    // discounts from vacations. Edits skip it.
                    if (descontoDasFerias && insert)
                    {
                        // Only the vacation summary for the employee and the start date's year is
                        // read, and only its first row is used.
                        var vacations = _logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal(nameof(VacationResumeDto.IdEmployee), Guid.Parse(idEmployee)), CrudFilter.Equal(nameof(VacationResumeDto.Year), startDate.Year) }, CrudOrderBy.Ascending(nameof(VacationResumeDto.Year))).ToList();
                        if (vacations.Count == 0) // Calcular período de férias caso ainda não exista
                        {
                            // When no summary exists yet, CalcVacationsResume is called and the
                            // query is repeated. If it is still empty, the balance check is
                            // skipped.
                            CalcVacationsResume(idEmployee, startDate.Year);
                            vacations = _logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal(nameof(VacationResumeDto.IdEmployee), Guid.Parse(idEmployee)), CrudFilter.Equal(nameof(VacationResumeDto.Year), startDate.Year) }, CrudOrderBy.Ascending(nameof(VacationResumeDto.Year))).ToList();
                        }
                        var vacationAvail = vacations.FirstOrDefault();

                        if (vacationAvail != null)
                        {
                            var VD = vacationAvail.Total;
                            var VA = vacationAvail.Older;
                            // Carried-over days count only once approved. Example: Total 22, Older
                            // 5 not approved, Used 10 gives 12 available, so a 13-day span is
                            // refused.
                            if (!vacationAvail.OlderApproved) { VA = 0; }
                            var VT = vacationAvail.Used;

                            var availableVacationDays = VD + VA - VT;

                            // This compares the calendar span totalDays, not the scheduled
                            // numDays. Weekends and holidays inside the range therefore count
                            // against the vacation balance.
                            if (totalDays > availableVacationDays)
                            {
                                return Resources.Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable + " " + emplNumber + "!";
                            }
                        }
                    }

                    var totalHoras = 0.0;
                    // dt keeps startDate's time of day, so the inclusive end test also compares
                    // times. Example: start day 1 at 09:00 and end day 3 at 08:00. dt on day 3 is
                    // 09:00, which is past endDate, so day 3 is not visited.
                    var dt = startDate;
                    var date7 = new TimeSpan(7, 0, 0);
                    while (dt <= endDate)
                    {
                        var dtTime = GetScheduleFromDate(idEmployee, dt);
                        // Days with no schedule are skipped and only logged, unless diasSeguidos
                        // is set. In that mode every calendar day counts.
                        if (dtTime.EmployeeHasSchedule || diasSeguidos)
                        {
                            // Holidays are skipped only in scheduled mode. In diasSeguidos mode
                            // they count as absence days.
                            if (VerifyHolidays(dt, idEmployee) && !diasSeguidos)
                            {
                                dt = dt.AddDays(1);
                                continue;
                            }
                            else
                            {
                                numDays++;

                                // These copies are reset on each pass, so clamping to one day's
                                // fixed periods does not carry into the next day.
                                var localStartDate = startDate;
                                var localEndDate = endDate;

                                // With fixed periods, the window is narrowed to the schedule's
                                // fixed bounds. When both periods are set, it runs from the first
                                // period's start to the second period's stop. When only one is
                                // set, it uses that period's own start and stop.
                                if (adjustFixedPeriod)
                                {
                                    if (dtTime.Fixed1 && dtTime.Fixed2)
                                    {
                                        if (localStartDate < dtTime.FixedStart1Date) { localStartDate = dtTime.FixedStart1Date; }
                                        if (localEndDate > dtTime.FixedStop2Date) { localEndDate = dtTime.FixedStop2Date; }
                                    }
                                    else if (dtTime.Fixed1)
                                    {
                                        if (localStartDate < dtTime.FixedStart1Date) { localStartDate = dtTime.FixedStart1Date; }
                                        if (localEndDate > dtTime.FixedStop1Date) { localEndDate = dtTime.FixedStop1Date; }
                                    }
                                    else if (dtTime.Fixed2)
                                    {
                                        if (localStartDate < dtTime.FixedStart2Date) { localStartDate = dtTime.FixedStart2Date; }
                                        if (localEndDate > dtTime.FixedStop2Date) { localEndDate = dtTime.FixedStop2Date; }
                                    }
                                }

                                var ts = new TimeSpan(0, 0, 0, 0);
                                // CalculateAbsenceTime is used for multi-day spans and for any
                                // non-diasSeguidos request. Only a span of at most one day in
                                // diasSeguidos mode records a flat 7 hours.
                                if (totalDays > 1)
                                {
                                    ts = CalculateAbsenceTime(dtTime, dt, localStartDate, localEndDate, TimeSpan.FromSeconds(0));
                                }
                                else if (!diasSeguidos)
                                {
                                    ts = CalculateAbsenceTime(dtTime, dt, localStartDate, localEndDate, TimeSpan.FromSeconds(0));
                                }
                                else
                                {
                                    ts = date7; // grava as 7h para os casos de DiasSeguidos
                                }

                                // Whole days are stripped so each day adds less than 24 hours.
                                // Example: 1 day 3 h becomes 3 h.
                                if (ts.Days >= 1) { ts = ts.Subtract(new TimeSpan(ts.Days, 0, 0, 0)); }

                                totalHoras += ts.TotalHours;
                            }
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Does not have schedule and not diasSeguidos");
                        }
                        dt = dt.AddDays(1);
                    }

                    // Hours are rounded to two decimals before being compared with hour balances
                    // and stored.
                    totalHoras = Math.Round(totalHoras, 2);

                    // A zero min or max means no limit on that side.
                    if (minDuration != 0 && numDays < minDuration)
                    {
                        return Resources.Localization.Resx.NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence + " " + emplNumber + "!";
                    }
                    if (maxDuration != 0 && numDays > maxDuration)
                    {
                        return Resources.Localization.Resx.HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason + " " + emplNumber + "!";
                    }

                    if (necessitaContingent) // Contingent verification
                    {
                        // The contingent is charged for a new absence, or for an edit whose reason
                        // changed. Edits with the same reason go to the branch below.
                        if (insert || (!insert & reasonChanged)) // New absence or updated reason
                        {
                            var employee = _logic.CrudService.Get<EmployeeDto>(Guid.Parse(idEmployee));
                            // CalcEmployeeContingent runs before the contingent values for
                            // startDate are read from the repository.
                            CalcEmployeeContingent(employee, null, startDate);
                            var ReasonHasContingent = false;
                            var ReasonHasContingentWithQuota = false;

                            var contingents = _logic.EmployeeRepository.GetEmployeeContingentValuesByDate(Guid.Parse(idEmployee), startDate);

                            // Each contingent linked to the reason is matched against the
                            // employee's values. The first value row with enough room is charged,
                            // and both loops stop. Rows that lack room are passed over, and the
                            // next row or contingent is tried.
                            foreach (var reasonContingent in _logic.CrudService.GetByColumn<ReasonContingentDto>(Guid.Parse(idReasons), nameof(ReasonContingentDto.IdReasons)))
                            {
                                var assignedContingents = contingents.Where(x => x.IdContingent == reasonContingent.IdContingent).ToList();
                                if (assignedContingents.Count > 0)
                                {
                                    ReasonHasContingent = true;
                                    foreach (var employeeContingent in assignedContingents)
                                    {
                                        // DaysOrHours 1 means a day-based contingent. Example:
                                        // BalanceDays 10, UsedDays 7 and 3 days requested gives 10
                                        // ≤ 10, so it is accepted and UsedDays becomes 10. With 4
                                        // days the total is 11, so the next row is tried.
                                        if (employeeContingent.DaysOrHours == 1)
                                        {
                                            // The casts to int drop any fractional part of the
                                            // balance and the used days.
                                            int BD = (int)employeeContingent.BalanceDays;
                                            int UD = (int)employeeContingent.UsedDays;

                                            if ((numDays + UD) <= BD)
                                            {
                                                // The row is reloaded by id before it is written. If
                                                // it is not found, nothing is saved, but the quota
                                                // still counts as found and validation passes.
                                                var employeesContingentValues = _logic.CrudService.Get<EmployeeContingentValueDto>(employeeContingent.IdEmployeesContingentValues);
                                                if (employeesContingentValues != null)
                                                {
                                                    employeesContingentValues.UsedDays = numDays + UD;
                                                    employeesContingentValues.UsedHours = numDays + UD;
                                                    _logic.CrudService.Update(employeesContingentValues);
                                                }
                                                ReasonHasContingentWithQuota = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Hour-based example: BalanceHours 16, UsedHours 10.5
                                            // and 5.5 requested hours gives 16 ≤ 16, so it is
                                            // accepted and UsedHours becomes 16.
                                            var BH = employeeContingent.BalanceHours;
                                            var UH = employeeContingent.UsedHours;

                                            if ((totalHoras + UH) <= BH)
                                            {
                                                var employeesContingentValues = _logic.CrudService.Get<EmployeeContingentValueDto>(employeeContingent.IdEmployeesContingentValues);
                                                if (employeesContingentValues != null)
                                                {
                                                    employeesContingentValues.UsedHours = (float)(totalHoras + UH);
                                                    employeesContingentValues.UsedDays = (float)(totalHoras + UH);
                                                    _logic.CrudService.Update(employeesContingentValues);
                                                }
                                                ReasonHasContingentWithQuota = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Once a row is charged, the outer loop over the reason's
                                    // contingents also stops, so only one row is ever updated.
                                    if (ReasonHasContingentWithQuota) { break; }
                                }
                            }
                            // The messages differ by case. The first means none of the reason's
                            // contingents is assigned to the employee. The second means some are
                            // assigned but none has enough balance left.
                            if (!ReasonHasContingent) { return Resources.Localization.Resx.DoesNotHaveNecessaryQuotaToUseAbsence + " " + emplNumber + "!"; }
                            if (!ReasonHasContingentWithQuota) { return Resources.Localization.Resx.TheEmployeeHasNoBalanceToUseThisAbsence + " " + emplNumber + "!"; }
                        }
                        else if (necessitaContingent && !string.IsNullOrEmpty(idAbsences) && idAbsences != "-1") // Update Absence
                        {
                            // An unparsable absence id, or an absence that is not found, skips the
                            // check, and the method returns an empty string.
                            if (Guid.TryParse(idAbsences, out Guid result))
                            {
                                var absence = _logic.CrudService.Get<AbsenceDto>(result);
                                if (absence != null)
                                {
                                    var employeeContingentValuesReturned = _logic.CrudService.Get<EmployeeDto>(Guid.Parse(idEmployee));
                                    CalcEmployeeContingent(employeeContingentValuesReturned, null, startDate);

                                    // The stored absence's hours and minutes become decimal hours.
                                    // Example: 7 h 30 m gives 7.5. If the new total is 9.5, only
                                    // the 2 extra hours are charged.
                                    var returnTime = new TimeSpan(absence.Hours, absence.Minutes, 0).TotalHours;

                                    // When the edited absence needs no more hours than before,
                                    // nothing is charged or released.
                                    if (totalHoras > returnTime)
                                    {
                                        var aux = totalHoras - returnTime;
                                        var ReasonHasContingentWithQuota = false;

                                        var contingents = _logic.EmployeeRepository.GetEmployeeContingentValuesByDate(Guid.Parse(idEmployee), startDate);

                                        foreach (var reasonContingent in _logic.CrudService.GetByColumn<ReasonContingentDto>(Guid.Parse(idReasons), nameof(ReasonContingentDto.IdReasons)))
                                        {
                                            var assignedContingents = contingents.Where(x => x.IdContingent == reasonContingent.IdContingent).ToList();
                                            if (assignedContingents.Count > 0)
                                            {
                                                foreach (var employeeContingent in assignedContingents)
                                                {
                                                    // On edits, day-based contingents are accepted
                                                    // without any balance check or update.
                                                    if (employeeContingent.DaysOrHours == 1)
                                                    {
                                                        ReasonHasContingentWithQuota = true;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        var BH = employeeContingent.BalanceHours;
                                                        var UH = employeeContingent.UsedHours;

                                                        if ((aux + UH) <= BH)
                                                        {
                                                            var updateThis = _logic.CrudService.Get<EmployeeContingentValueDto>(employeeContingent.IdEmployeesContingentValues);
                                                            if (updateThis != null)
                                                            {
                                                                // Only UsedHours is updated here, unlike the insert
                                                                // path, which writes both fields.
                                                                updateThis.UsedHours = (float)(aux + UH);
                                                                _logic.CrudService.Update(updateThis);
                                                            }
                                                            ReasonHasContingentWithQuota = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (ReasonHasContingentWithQuota) { break; }
                                            }
                                        }
                                        if (!ReasonHasContingentWithQuota) { return Resources.Localization.Resx.TheEmployeeHasNoBalanceToUseThisAbsence + " " + emplNumber + "!"; }
                                    }
                                }
                            }
                        }
                    }
                }
                // An empty string signals success. It is also returned when the reason is not
                // found.
                return "";
            }
            catch (Exception ex) { AppLog.Log.Error("", ex); return ex.Message + " " + emplNumber + "!"; }
            return "";
        }

        /// <summary>
        /// Analisa e calcula a taxa de produção dos tipos de tarefa
        /// </summary>
        public double RecalcTaskManagementProduction(string idEmployees,
                                                 DateTime startDate,
                                                 string idTaskManagement,
                                                 int taskManagementIndexType,
                                                 double taskManagementIndexValue)
        {
            // The result is the production average. It is 0 when the type is unknown or no
            // production rows are found, and -1 after a logged exception.
            try
            {
                // -1 asks for the defaults of the task type. The values are reset to 0 first, so a
                // task type that is not found yields type 0 and value 0.
                if (taskManagementIndexType == -1) // caso seja necessário procurar para Tipo de Tarefa
                {
                    taskManagementIndexType = 0;
                    taskManagementIndexValue = 0;

                    var taskManagement = _logic.CrudService.Get<TaskManagementDto>(Guid.Parse(idTaskManagement));
                    if (taskManagement != null)
                    {
                        taskManagementIndexType = taskManagement.TaskManagementIndexType;
                        taskManagementIndexValue = taskManagement.TaskManagementIndexValue;
                    }
                }

                // An employee-specific index for this task type, when present, overrides both the
                // passed values and the task type defaults.
                var pm = _logic.CrudService.GetByColumns<EmployeeTaskManagementIndexDto>(new Dictionary<string, object>()
                    {
                        { "idEmployees", Guid.Parse(idEmployees) },
                        { "idTaskManagement", Guid.Parse(idTaskManagement) }
                    }).FirstOrDefault();
                if (pm != null)
                {
                    try
                    {
                        taskManagementIndexType = pm.TaskManagementIndexType;
                        taskManagementIndexValue = pm.TaskManagementIndexValue;
                    }
                    catch (Exception ex) { AppLog.Log.Error("", ex); }
                }

                double Average = 0;
                // Only the three listed types compute a value. Any other type leaves Average at 0.
                switch ((int)taskManagementIndexType)
                {
                    case (int)TaskManagement_Type_production.Manual: // Manual
                        Average = taskManagementIndexValue;
                        break;
                    case (int)TaskManagement_Type_production.Dias_Trabalho: // Dias de trabalho
                        int cnt = 0;
                        double avgTot = 0;
                        // The window ends one second before startDate's midnight and reaches back
                        // taskManagementIndexValue days to midnight. Example: startDate 10th at
                        // 14:00 with value 5 covers the 4th at 00:00 to the 9th at 23:59:59.
                        var dtMaxDate = startDate.Date.AddSeconds(-1);
                        var productionsDays = _logic.TaskManagementRepository.GetTaskManagementProductionByDateAndEmployee(Guid.Parse(idEmployees),
                            dtMaxDate.AddDays(-taskManagementIndexValue).Date, dtMaxDate);
                        if (productionsDays != null && productionsDays.Count > 0)
                        {
                            foreach (var pmH in productionsDays)
                            {
                                cnt++;
                                // A row with no average adds 0 but still increases the count, so
                                // it pulls the mean down.
                                avgTot += pmH.Average.GetValueOrDefault();
                            }
                        }
                        if (cnt > 0)
                        {
                            // The mean is rounded to two decimals. It is only computed when at
                            // least one row was found, which avoids dividing by zero.
                            Average = Math.Round(avgTot / cnt, 2);
                        }
                        break;
                    case (int)TaskManagement_Type_production.Meses: // Meses
                        int cntt = 0;
                        double avgTott = 0;
                        // This covers whole months before startDate's month, with the value
                        // truncated to int. Example: 15 May with value 3 gives 1 Feb 00:00 to 30
                        // Apr 23:59:59.
                        var dtMinDatee = startDate.Date.AddMonths(-(int)taskManagementIndexValue);

                        //Begin of target calculation period.
                        dtMinDatee = new DateTime(dtMinDatee.Year, dtMinDatee.Month, 1);
                        var dtMaxDatee = dtMinDatee.AddMonths((int)taskManagementIndexValue);
                        //End of target calculation period.
                        dtMaxDatee = dtMaxDatee.AddSeconds(-1);
                        var productionsMonths = _logic.TaskManagementRepository.GetTaskManagementProductionByDateAndEmployee(Guid.Parse(idEmployees), dtMinDatee, dtMaxDatee);
                        if (productionsMonths != null && productionsMonths.Count > 0)
                        {
                            foreach (var pmH in productionsMonths)
                            {
                                cntt++;
                                avgTott += pmH.Average.GetValueOrDefault();
                            }
                        }
                        if (cntt > 0)
                        {
                            Average = Math.Round(avgTott / cntt, 2);
                        }
                        break;
                }
                return Average;
            }
            catch (Exception ex) { AppLog.Log.Error("", ex); }
            return -1;
        }

        /// <summary>
        /// idGeneral "-1" maps to Guid.Empty. The current user's IdEmployee is passed as the
        /// default for the requester, and Guid.Empty as the default for the employee the request is
        /// for.
        /// </summary>
        public bool CheckApprovedOrNot(string type, string idGeneral, string idEmployeeMakesRequest, string idEmployeeForWichIsRequest,
            bool automaticApproval, bool insert = false, bool isToApprove = false)
        {
            return CheckApprovedOrNot(type, idGeneral == "-1" ? Guid.Empty : Conversions.GetGuid(idGeneral, Guid.Empty), Conversions.GetGuid(idEmployeeMakesRequest, _logic.EmployeeDetails.IdEmployee),
            Conversions.GetGuid(idEmployeeForWichIsRequest, Guid.Empty), automaticApproval, insert, isToApprove);
        }

        /// <param name="idEmployeeMakesRequest">Who is doing the request</param>
        /// <param name="idEmployeeForWichIsRequest">For who is doing the request</param>
        /// <returns>1: OK; -2: Employee Already Processed the Request</returns>
        public int AddOrUpdateApprovals(string type, string idGeneral, string idEmployeeMakesRequest, string idEmployeeForWichIsRequest,
            bool approved, bool isToApprove = false)
        {
            // Approval state lives in one record per idGeneral. That record holds a ';'-separated
            // list of approver ids, an approval count, a level and the last decision.
            try
            {
                int numberOfApprovals = 0;
                int levelOfApproval = 0;
                string listIdEmployees = "";

                // All approvals for idGeneral are read, oldest first, and only the oldest one is
                // used and updated.
                var result = _logic.CrudService.GetByColumn<ApprovalDto>(Guid.Parse(idGeneral), nameof(ApprovalDto.IdGeneral), CrudOrderBy.Ascending(nameof(ApprovalDto.CreatedAt)));
                if (result != null && result.Count > 0)
                {
                    var approval = result.FirstOrDefault();
                    var idApprovals = approval.IdApprovals.ToString();
                    listIdEmployees = approval.IdEmployeesWhoApproved ?? "";
                    numberOfApprovals = approval.NumberOfApprovals;
                    levelOfApproval = approval.LevelOfApproval;

                    //Just to be sure that this employee does not do this approval again.
                    if (listIdEmployees.Contains(idEmployeeMakesRequest)) { return -2; }

                    // Without isToApprove, an existing approval is left unchanged and the method
                    // still returns 1.
                    if (isToApprove)
                    {
                        // UpdateApproval appends the approver and raises either the level or the
                        // count through the ref arguments. These values, with the latest decision,
                        // are then saved.
                        UpdateApproval(ref listIdEmployees, idEmployeeMakesRequest, ref numberOfApprovals, ref levelOfApproval,
                            type, idEmployeeForWichIsRequest, approved, idGeneral);
                        if (approval != null)
                        {
                            approval.IdEmployeesWhoApproved = listIdEmployees;
                            approval.NumberOfApprovals = numberOfApprovals;
                            approval.LevelOfApproval = levelOfApproval;
                            approval.Approved = approved;
                            _logic.CrudService.Update(approval);
                        }
                    }
                }
                else
                {
                    // A first decision creates the record with the approver list and counters
                    // produced by UpdateApproval.
                    if (isToApprove)
                    {
                        listIdEmployees = idEmployeeMakesRequest;
                        UpdateApproval(ref listIdEmployees, idEmployeeMakesRequest, ref numberOfApprovals, ref levelOfApproval,
                            type, idEmployeeForWichIsRequest, approved, idGeneral);
                    }
                    else
                    {
                        // A new record that is not yet a decision only adjusts its starting level
                        // for absences under level-based approval. AdjustLevelOfApproval receives
                        // no employees here, so only its reason-based step can apply.
                        if (_logic.Parameters.ParametersDto.ApprovalByLevels && type == "absences" && _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences)// Check if it is necessary to adjust the "levelOfApproval"
                        {
                            AdjustLevelOfApproval(type, idGeneral, ref levelOfApproval, approved, null, null);
                        }
                    }
                    var newApproval = new ApprovalDto
                    {
                        TypeOfApproval = type,
                        IdGeneral = Guid.Parse(idGeneral),
                        IdEmployeesWhoApproved = listIdEmployees,
                        NumberOfApprovals = numberOfApprovals,
                        LevelOfApproval = levelOfApproval,
                        Approved = approved
                    };
                    _logic.CrudService.Add(newApproval);
                }
            }
            catch (Exception ex) { AppLog.Log.Error("", ex); }
            // 1 is returned both after success and after a logged exception. Only the
            // duplicate-approver check returns -2.
            return 1;
        }

        /// <summary>
        /// The employee id is appended to the ';'-separated list. Example: "A" plus B gives "A;B".
        /// Level-based types then move the level, and otherwise the count goes up by one when a
        /// required number of approvals is configured.
        /// </summary>
        private void UpdateApproval(ref string listIdEmployees, string idEmployeeMakesRequest, ref int numberOfApprovals, ref int levelOfApproval,
            string type, string idEmployeeForWichIsRequest, bool approved, string idGeneral)
        {
            if (!string.IsNullOrEmpty(listIdEmployees)) { listIdEmployees += ";"; }
            listIdEmployees += idEmployeeMakesRequest;
            // Passing false restricts this check to the level-based settings, so the count branch
            // below handles the required-number mode.
            if (IsApprovalByLevelsRequired(type, false))
            {
                AdjustLevelOfApproval(type, idGeneral, ref levelOfApproval, approved, idEmployeeMakesRequest, idEmployeeForWichIsRequest);
            }
            else if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals)
            {
                numberOfApprovals += 1;
            }
        }

        /// <summary>
        /// Check if the approval is needed or not (before start the process)
        /// </summary>
        /// <param name="numberOfApprovals">If true check for the need of number of approvals, false the for Levels</param>
        private bool IsApprovalByLevelsRequired(string type, bool numberOfApprovals)
        {
            // Level-based approval needs the global ApprovalByLevels flag and the flag for the
            // type. "extraHours" uses ApprovalExtraHoursRequired. The type strings must match
            // exactly, case included. With numberOfApprovals true, RequiredNumberOfApprovals alone
            // also makes this true.
            return (_logic.Parameters.ParametersDto.ApprovalByLevels &&
                ((type == "vacations" && _logic.Parameters.ParametersDto.ApprovalByLevelsVacations) ||
                 (type == "absences" && _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences) ||
                 (type == "moviments" && _logic.Parameters.ParametersDto.ApprovalByLevelsMoviments) ||
                 (type == "extraHours" && _logic.Parameters.ParametersDto.ApprovalExtraHoursRequired)
                ))
                || (numberOfApprovals && _logic.Parameters.ParametersDto.RequiredNumberOfApprovals);
        }

        private void AdjustLevelOfApproval(string type, string idGeneral, ref int levelOfApproval, bool approved, string idEmployeeMakesRequest = null, string idEmployeeForWichIsRequest = null)
        {
            // When both employees are given, the level rises to the requester's level among the
            // target's superiors, but only if it is higher. The first match wins. Example: current
            // level 1 and superior level 3 give 3.
            if (!string.IsNullOrEmpty(idEmployeeMakesRequest) && !string.IsNullOrEmpty(idEmployeeForWichIsRequest))
            {
                var employeeSuperiors = _logic.CrudService.GetByColumn<EmployeeSuperiorDto>(Guid.Parse(idEmployeeForWichIsRequest), nameof(EmployeeSuperiorDto.IdEmployees));
                foreach (var employeeSuperior in employeeSuperiors)
                {
                    if (employeeSuperior.IdEmployeesSuperior.ToString() == idEmployeeMakesRequest && levelOfApproval < employeeSuperior.Level)
                    {
                        levelOfApproval = employeeSuperior.Level;
                        break;
                    }
                }
            }
            // This step applies only to an unapproved absence whose reason limits which levels may
            // approve.
            if (type == "absences" && idGeneral != "-1" && !approved)
            {
                //See if the Reason allows all levels or only specific levels
                var absence = _logic.CrudService.Get<AbsenceDto>(Guid.Parse(idGeneral));
                if (absence != null)
                {
                    var reason = _logic.CrudService.Get<ReasonDto>(absence.Reason);
                    if (reason != null)
                    {
                        if (!reason.AllSuperiorLevels)
                        {
                            string CustomApprovalLevels = reason.CustomApprovalLevels;
                            // The level is advanced until the next level's number appears in
                            // CustomApprovalLevels, or until it reaches 20. Example: level 1 and
                            // "1;4" go to 2, then 3, and stop because "4" is present, leaving
                            // level 4 as the next one due.
                            while (!CustomApprovalLevels.Contains((levelOfApproval + 1).ToString()) && levelOfApproval < 20)
                            {
                                levelOfApproval += 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One tracking record per idGeneral logs who approved or rejected and who deleted a
        /// request. Any exception is logged and swallowed.
        /// </summary>
        public void CheckTrackingRequests(string idGeneral, string type, string idEmployee, bool approved, bool delete = false, string idEmployeeApproveReject = "")
        {
            try
            {
                // When no acting employee is given, the current user is used.
                idEmployeeApproveReject = string.IsNullOrEmpty(idEmployeeApproveReject) ? _logic.EmployeeDetails.Employee.IdEmployees.ToString() : idEmployeeApproveReject;
                var result = _logic.CrudService.GetByColumn<TrackingRequestDto>(Conversions.GetGuid(idGeneral), nameof(TrackingRequestDto.IdGeneral));
                if (result != null && result.Count > 0) //Just update, it exists
                {
                    var trackingRequest = result.FirstOrDefault();
                    var idTrackingRequests = trackingRequest.IdTrackingRequests.ToString();
                    var listEmployeesApproved = trackingRequest.IdEmployeesApprovedRejected ?? "";
                    var listEmployeesDeleted = trackingRequest.IdEmployeesDeleted ?? "";

                    // An existing record changes only on approval or deletion. A plain rejection
                    // leaves it unchanged.
                    if (approved || delete)
                    {
                        UpdateApprovalAndDeletion(type, approved, delete, idEmployeeApproveReject, idTrackingRequests, ref listEmployeesApproved, ref listEmployeesDeleted);
                    }
                }
                else //New Tracking, add it.
                {
                    // A missing record is created with the acting employee as the one who made the
                    // request, and it is then marked with the given outcome.
                    var idTrackingRequests = AddTrackingRequest(type, idGeneral, idEmployee, idEmployeeApproveReject);

                    HandleNewTrackingRequest(idTrackingRequests, approved, delete, idEmployeeApproveReject);
                }
            }
            catch (Exception ex) { AppLog.Log.Error("", ex); }
        }

        /// <summary>
        /// Under level-based or required-number approval, each distinct employee is appended once.
        /// Otherwise only the first approver and the first deleter are recorded.
        /// </summary>
        private void UpdateApprovalAndDeletion(string type, bool approved, bool delete, string idEmployeeApproveReject, string idTrackingRequests,
            ref string listEmployeesApproved, ref string listEmployeesDeleted)
        {
            if (IsApprovalByLevelsRequired(type, true))
            {
                if (approved && !listEmployeesApproved.Contains(idEmployeeApproveReject))
                {
                    UpdateListAndDb(ref listEmployeesApproved, idEmployeeApproveReject, idTrackingRequests, approved, true);
                }
                if (delete && !listEmployeesDeleted.Contains(idEmployeeApproveReject))
                {
                    UpdateListAndDb(ref listEmployeesDeleted, idEmployeeApproveReject, idTrackingRequests, delete, false);
                }
            }
            else
            {
                if (approved && string.IsNullOrEmpty(listEmployeesApproved))
                {
                    UpdateListAndDb(ref listEmployeesApproved, idEmployeeApproveReject, idTrackingRequests, approved, true);
                }
                if (delete && string.IsNullOrEmpty(listEmployeesDeleted))
                {
                    UpdateListAndDb(ref listEmployeesDeleted, idEmployeeApproveReject, idTrackingRequests, delete, false);
                }
            }
        }

        /// <summary>
        /// Creates the tracking requests for each request (absences, vacations, moviments, overtime, ...)
        /// </summary>
        private string AddTrackingRequest(string typeOfTracking, string idGeneral, string idEmployeesRequest, string idEmployeesWhoMadeTheRequest)
        {
            // DateRequest uses local server time.
            var trackingRequest = new TrackingRequestDto
            {
                TypeOfTracking = typeOfTracking ?? "",
                IdGeneral = Conversions.GetGuid(idGeneral),
                IdEmployeesRequest = Conversions.GetGuid(idEmployeesRequest),
                IdEmployeesWhoMadeTheRequest = Conversions.GetGuid(idEmployeesWhoMadeTheRequest),
                DateRequest = DateTime.Now
            };
            // The id is read from the DTO after Add returns true. An empty string is returned when
            // Add returns false.
            if (_logic.CrudService.Add(trackingRequest))
            {
                return trackingRequest.IdTrackingRequests.ToString();
            }
            return "";
        }

        /// <summary>
        /// Update the tracking table, when the request has been approved or reject
        /// </summary>
        private void UpdateTrackingRequestApproved(string idTrackingRequests, string approvedRejected, string idEmployeesApprovedRejected)
        {
            // Guid.Parse throws on an empty or malformed id. Null arguments are stored as empty
            // strings.
            var trackingRequest = _logic.CrudService.Get<TrackingRequestDto>(Guid.Parse(idTrackingRequests));
            if (trackingRequest != null)
            {
                trackingRequest.ApprovedRejected = approvedRejected ?? "";
                trackingRequest.IdEmployeesApprovedRejected = idEmployeesApprovedRejected ?? "";
                trackingRequest.DateApprovedRejected = DateTime.Now;
                _logic.CrudService.Update(trackingRequest);
            }
        }

        /// <summary>
        /// Update the tracking table, when the request has been deleted
        /// </summary>
        private void UpdateTrackingRequestDeleted(string idTrackingRequests, string deleted, string idEmployeesDeleted)
        {
            var trackingRequest = _logic.CrudService.Get<TrackingRequestDto>(Guid.Parse(idTrackingRequests));
            if (trackingRequest != null)
            {
                trackingRequest.Deleted = deleted ?? "";
                trackingRequest.IdEmployeesDeleted = idEmployeesDeleted ?? "";
                trackingRequest.DateDeleted = DateTime.Now;
                _logic.CrudService.Update(trackingRequest);
            }
        }

        /// <summary>
        /// For a new record, a delete writes "false" as the approval and then "true" as deleted.
        /// When both flags are set, the "true" approval is overwritten with "false".
        /// </summary>
        private void HandleNewTrackingRequest(string idTrackingRequests, bool approved, bool delete, string idEmployeeApproveReject)
        {
            if (approved)
            {
                UpdateTrackingRequestApproved(idTrackingRequests, "true", idEmployeeApproveReject);
            }
            if (delete)
            {
                UpdateTrackingRequestApproved(idTrackingRequests, "false", idEmployeeApproveReject);
                UpdateTrackingRequestDeleted(idTrackingRequests, "true", idEmployeeApproveReject);
            }
        }

        /// <summary>
        /// bool.ToString writes "True" or "False" here, while HandleNewTrackingRequest writes
        /// lowercase "true" or "false". The whole accumulated list is saved, not only the new id.
        /// </summary>
        private void UpdateListAndDb(ref string list, string idEmployeeApproveReject, string idTrackingRequests, bool status, bool isApproval)
        {
            if (!string.IsNullOrEmpty(list)) { list += ";"; }
            list += idEmployeeApproveReject;
            if (isApproval)
            {
                UpdateTrackingRequestApproved(idTrackingRequests, status.ToString(), list);
            }
            else
            {
                UpdateTrackingRequestDeleted(idTrackingRequests, status.ToString(), list);
            }
        }

        /// <summary>
        /// String ids are converted with Conversions.GetGuid and passed to the Guid overload.
        /// </summary>
        public void MailBox(string idEmployee, string idAlertsType, DateTime occurrenceDate, string strApprovedDeleted)
        {
            MailBox(Conversions.GetGuid(idEmployee), Conversions.GetGuid(idAlertsType), occurrenceDate, strApprovedDeleted);
        }

        /// <summary>
        /// This overload already receives the alert type as a Guid and converts only the employee
        /// id and idGeneral before forwarding.
        /// </summary>
        public void needToSendAlert(string idEmployee, Guid idAlertsType, DateTime occurrenceDate, string movimentFailure, string alertLimit, string hoursTotal, string daysTotal,
            string documentType, string idGeneral, string strApprovedDeleted, string urlPath, string listOfDates, string timetrackPortalURL, string absencesVacationsMovements = "",
            string reasonName = "", int expenseLevel = -1)
        {
            NeedToSendAlert(Conversions.GetGuid(idEmployee), idAlertsType, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal,
                documentType, Conversions.GetGuid(idGeneral), strApprovedDeleted, urlPath, listOfDates, timetrackPortalURL, absencesVacationsMovements,
                reasonName, expenseLevel);
        }

        /// <summary>
        /// The same forwarding as above, except that the alert type id is converted from a string
        /// too.
        /// </summary>
        public void needToSendAlert(string idEmployee, string idAlertsType, DateTime occurrenceDate, string movimentFailure, string alertLimit, string hoursTotal, string daysTotal,
            string documentType, string idGeneral, string strApprovedDeleted, string urlPath, string listOfDates, string timetrackPortalURL, string absencesVacationsMovements = "",
            string reasonName = "", int expenseLevel = -1)
        {
            NeedToSendAlert(Conversions.GetGuid(idEmployee), Conversions.GetGuid(idAlertsType), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal,
                documentType, Conversions.GetGuid(idGeneral), strApprovedDeleted, urlPath, listOfDates, timetrackPortalURL, absencesVacationsMovements,
                reasonName, expenseLevel);
        }
    }
}
