/*
 * Evaluates each employee-defined alert row in the supplied table and, when its condition is met,
 * hands the row to NeedToSendEmails or appends it to the class-level report tables _dtAccessReport
 * and _dtEmployeesReport. Each row is first gated by the fingerprint check and then by
 * AlertsToCheckExecution/NeedToExecute, and is dispatched on its idAlertType Guid to one branch.
 * Most branches compare a figure from DbMethods, often read after Logic.Core.RecalcData refreshes
 * yesterday, against a threshold parsed from the row's "properties" column. Each branch also
 * decides the next last-process date, which DbMethods.UpdateEmployeesAlertsLastProcess stores at
 * the end of the loop body.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using Constants = track.domain.Constants;
using time.track;

namespace time.track
{
    /// <summary>
    /// Service that Process Time Track Alerts, sends alerts emails
    /// </summary>
    internal partial class timetrackService
    {
        /// <summary>
        /// Process the alerts defined in the table table_employees_alerts. This alerts must be defined by the employees and can be sent to the employee, superior or both
        /// </summary> 
        /// <param name="dtEmployeesAlerts"></param>
        private void ProcessEmployeesAlerts(DataTable dtEmployeesAlerts)
        {
            // The outer try wraps the whole loop. An exception that no branch's own try catches
            // ends processing of every remaining row, and the current row's last-process date is
            // not written. Examples are a malformed idAlertType in Guid.Parse, a throw from
            // NeedFingerPrintToSendAlert or AlertCanBeProcessed, or a RecalcData call placed
            // before an inner try.
            try
            {
                // Captured once, so every row in this pass is judged against the same instant.
                // Every branch's "yesterday" and "today" derive from this value, so a pass that
                // runs past midnight still treats all rows as the same day.
                DateTime datenow = DateTime.Now;

                // Rows are handled one at a time and in table order. Each row keeps its own
                // lastProcess, so one row's outcome never changes another row's stored date.
                foreach (DataRow alert in dtEmployeesAlerts.Rows)
                {
                    // The default next-process value is midnight of today. Branches that complete
                    // their check move it to tomorrow. A row keeps this value when it is not due,
                    // when AlertCanBeProcessed returns false, or when its type matches none of the
                    // branches, so the stored date becomes today at 00:00.
                    DateTime lastProcess = datenow.Date;
                    // The alert row's own id is the key for UpdateEmployeesAlertsLastProcess;
                    // idEmployee below is the person the checks are run against.
                    string idEmployeeAlert = alert["idEmployeesAlerts"].ToString();
                    //GET IDEMPLOYEe
                    string idEmployee = alert["idEmployees"].ToString();

                    //VERIFY IF EMPLOYEE NEEDS FINGERPRINT
                    if (NeedFingerPrintToSendAlert(Conversions.GetBoolFromString(alert["onlySendIfEmployeeHasFingerPrint"].ToString(), false), idEmployee))
                    {
                        // When the fingerprint requirement blocks the alert, the row is parked one
                        // week ahead. For example, a run on the 10th stores the 17th at 00:00,
                        // because lastProcess started at today's midnight.
                        lastProcess = lastProcess.AddDays(7);
                        // The date must be written here, because the continue below skips the
                        // shared update at the end of the loop body.
                        DbMethods.UpdateEmployeesAlertsLastProcess(idEmployeeAlert, lastProcess);
                        // Skips type parsing and the whole dispatch, so the fingerprint check runs
                        // before any idAlertType value is read.
                        continue;
                    }

                    //GET IDALERTTYPE
                    Guid idAlertType = Guid.Parse(alert["idAlertType"].ToString());

                    //VERIFY IF NEEDS TO RUN AT EXACT TIME - OPEN FROM THE SERVICE EVERY HOUR AND USE IT FOR NOTIFICATIONS   
                    bool okToExecute = (!AlertsToCheckExecution(idAlertType) ? true : NeedToExecute(alert, datenow));

                    // For types outside AlertsToCheckExecution, okToExecute is simply true. Only
                    // for the listed types does NeedToExecute decide, using the row and datenow.
                    // When it is false, no branch runs and lastProcess stays at today 00:00 for
                    // the final update.
                    if (okToExecute)
                    {
                        //YESTERDAY
                        DateTime yesterday = datenow.Date.AddDays(-1);

                        // These types are not evaluated in this method. Their row only gets its
                        // stored date pushed far ahead, so this loop does not touch them again
                        // until that date.
                        if (idAlertType == AppIdentifiers.idAlertsTypeApprovedRejectedInfo ||
                            idAlertType == AppIdentifiers.idAlertsTypeEmployeesVacationsFaults ||
                            idAlertType == AppIdentifiers.idAlertsTypeMarkVacations ||
                            idAlertType == AppIdentifiers.idAlertsTypeApproveVacations ||
                            idAlertType == AppIdentifiers.idAlertsTypeMarkAbsences ||
                            idAlertType == AppIdentifiers.idAlertsTypeApproveAbences ||
                            idAlertType == AppIdentifiers.idAlertsTypeApprovePackageHours ||
                            idAlertType == AppIdentifiers.idAlertsTypeMarkMoviments ||
                            idAlertType == AppIdentifiers.idAlertsTypeApproveMoviments ||
                            idAlertType == AppIdentifiers.idAlertsTypeProofOfLifeSuccess
                            )
                        {
                            // Adds 50 years to today's midnight, so the last-process date stored
                            // for these types lands half a century in the future.
                            lastProcess = lastProcess.AddYears(50);
                        }
                        //TYPE 1 - CONSECUTIVES FAULTS
                        else if (idAlertType == AppIdentifiers.idAlertsTypeConsecutiveFaults)
                        {
                            //get schedule for each employee
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                // The consecutive-faults count needs a schedule for yesterday.
                                // Without one, the counting is skipped, but lastProcess still
                                // moves one day because that line sits outside this if.
                                if (schedule.EmployeeHasSchedule)
                                {
                                    //recalc day before
                                    Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                    // RecalcData runs just before this try, so a failure in the
                                    // recalculation goes to the outer catch and stops the whole
                                    // pass, not just this alert.
                                    try
                                    {
                                        // The window runs from 30 days before yesterday to the end
                                        // of yesterday as returned by GetEndDay. A streak can
                                        // therefore be no longer than the rows this window yields.
                                        DateTime init = yesterday.AddDays(-30);
                                        DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                        // Reads the per-day work summary rows for the employee.
                                        // The branch below only reads the "fault" column of each
                                        // row.
                                        DataTable dt_WorkResume = DbMethods.GetWorkResume(init, end, idEmployee, Constants.AppConstants.EMPTY_ID, false);


                                        // "properties" holds the streak length that triggers the
                                        // alert. Convert.ToInt32 throws on a value it cannot
                                        // convert, and this inner catch logs that.
                                        int numFaults = Convert.ToInt32(alert["properties"]);
                                        // Counter for the trailing run of fault days; it stays 0
                                        // when the last row has no fault or the table is empty.
                                        int numberFaults = 0;
                                        // Walks from the last row backwards and stops at the first
                                        // row whose fault flag is false, so only the trailing run
                                        // counts. Example: flags false,true,false,true,true,true
                                        // give numberFaults 3. With properties 3 the alert fires,
                                        // with 4 it does not.
                                        for (int w = dt_WorkResume.Rows.Count - 1; w >= 0; w--)
                                        {
                                            // Convert.ToBoolean throws on DBNull, so a summary row
                                            // without a fault value aborts this alert through the
                                            // inner catch.
                                            if (Convert.ToBoolean(dt_WorkResume.Rows[w]["fault"]))
                                                numberFaults++;
                                            else
                                                break;
                                        }
                                        // The comparison is >=, unlike the month and year fault
                                        // types, which need the count to exceed properties. The
                                        // email gets the configured threshold as its fourth
                                        // argument, not the counted streak.
                                        if (numberFaults >= numFaults)
                                            NeedToSendEmails(alert, yesterday, "", numFaults.ToString(), "", "", "");
                                    }
                                    catch (Exception ex)
                                    {
                                        // Every branch logs through AppLog with the ClientId
                                        // prefix only when UseCloud is set. The employee id in the
                                        // message identifies which row failed, since the loop
                                        // continues with the next row.
                                        global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert ConsecutiveFaults, employee id: {idEmployee}, message: {ex.Message}", ex);
                                    }
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 2 - CONSECUTIVES LATES
                        else if (idAlertType == AppIdentifiers.idAlertsTypeConsecutivesLates)
                        {
                            //get schedule for each employee
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                // Same structure as the faults branch: no schedule means no count,
                                // but the date still advances one day.
                                if (schedule.EmployeeHasSchedule)
                                {
                                    //recalc day before
                                    Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);


                                    // As in the faults branch, the recalculation above is outside
                                    // this try, so its exceptions reach the outer catch.
                                    try
                                    {
                                        // Same 30-day window ending at the end of yesterday as the
                                        // faults count.
                                        DateTime init = yesterday.AddDays(-30);
                                        DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                        DataTable dt_WorkResume = DbMethods.GetWorkResume(init, end, idEmployee, Constants.AppConstants.EMPTY_ID, false);


                                        // Threshold for the trailing run of late days, parsed from
                                        // "properties".
                                        int numLates = Convert.ToInt32(alert["properties"]);
                                        int numberLates = 0;
                                        // Counts late days backwards from the last row until the
                                        // first non-late row. Example: flags true,false,true,true
                                        // give a streak of 2, because counting stops at the false
                                        // at index 1. With properties 2, the alert fires and
                                        // passes "2" as both the threshold and the count.
                                        for (int w = dt_WorkResume.Rows.Count - 1; w >= 0; w--)
                                        {
                                            if (Convert.ToBoolean(dt_WorkResume.Rows[w]["late"]))
                                                numberLates++;
                                            else
                                                break;
                                        }
                                        // Unlike the faults branch, the counted streak is also
                                        // passed, as the sixth argument.
                                        if (numberLates >= numLates)
                                            NeedToSendEmails(alert, yesterday, "", numLates.ToString(), "", numberLates.ToString(), "");
                                    }
                                    catch (Exception ex)
                                    {
                                        global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert ConsecutiveLates, employee id: {idEmployee}, message: {ex.Message}", ex);
                                    }
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 3 - DAY EXTRA HOURS
                        else if (idAlertType == AppIdentifiers.idAlertsTypeDayExtraHours)
                        {
                            //get extra hours
                            try
                            {
                                // Yesterday from 00:00:00; the end comes from GetEndDay, as in the
                                // other branches.
                                DateTime init = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 0, 0, 0);
                                DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                // There is no AlertCanBeProcessed gate and no recalculation here,
                                // so the extra hours read are whatever is already stored for
                                // yesterday.
                                int numExtraHours = Convert.ToInt32(alert["properties"]);
                                // Each returned row carries a "quantity" of extra hours; the loop
                                // below sums them.
                                DataTable dt_result = DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, init, end, Constants.AppConstants.EMPTY_ID);
                                // Ends up equal to the row count; it is passed to the email as the
                                // number of extra-hour entries.
                                int numberofExtraHours = 0;
                                // A null or empty result sends nothing, but lastProcess still
                                // advances after the try.
                                if (dt_result != null && dt_result.Rows.Count > 0)
                                {
                                    // Summed as double so fractional quantities are kept.
                                    double totalHours = 0;
                                    // Example: rows with quantity 1.5 and 1.0 give totalHours 2.5
                                    // and numberofExtraHours 2.
                                    for (int w = 0; w < dt_result.Rows.Count; w++)
                                    {
                                        numberofExtraHours++;
                                        totalHours += Convert.ToDouble(dt_result.Rows[w]["quantity"]);
                                    }
                                    // Strictly greater: with properties 2, a total of 2.0 sends
                                    // nothing, while 2.5 sends "2", "2.5" and "2".
                                    if (totalHours > numExtraHours)
                                        NeedToSendEmails(alert, yesterday, "", numExtraHours.ToString(), totalHours.ToString(), numberofExtraHours.ToString(), "");
                                }

                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert DayExtraHours, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 4 - DOCUMENTS ENDING
                        else if (idAlertType == AppIdentifiers.idAlertsTypeDocumentsEnding)
                        {
                            // Debug trace that marks entry into the documents branch for this row.
                            global::track.infrastructure.logging.AppLog.Log.Debug($"{(UseCloud ? ClientId : "")} Documents");

                            try
                            {
                                // ParseProperties splits "properties" into a day offset and a
                                // document number. A parse failure is logged by this branch's
                                // catch, and the date still advances one day.
                                var (dayOffset, docNumber) = ParseProperties(alert["properties"].ToString());

                                // An empty document number skips the check silently, but the row
                                // is still treated as processed for today.
                                if (!string.IsNullOrEmpty(docNumber))
                                {
                                    // Today's midnight plus the offset: on the 1st with offset 15,
                                    // CheckAndSendAlertsDocumentsEnding receives the 16th.
                                    DateTime relevantDate = datenow.Date.AddDays(dayOffset);

                                    // Whether an email is sent, and to whom, is decided inside
                                    // CheckAndSendAlertsDocumentsEnding from this row, the
                                    // employee, the document number and the date.
                                    CheckAndSendAlertsDocumentsEnding(alert, idEmployee, docNumber, relevantDate);
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert DocumentsEnding, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 5 - LATE LIMITE
                        else if (idAlertType == AppIdentifiers.idAlertsTypeLateLimite)
                        {
                            //get schedule for each employee
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //recalc day before
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get the lates for the month              
                                try
                                {
                                    // Month-to-date window, from the first of yesterday's month to
                                    // the end of yesterday. On the 1st, yesterday is the last day
                                    // of the previous month, so that whole month is read.
                                    DateTime init = new DateTime(yesterday.Year, yesterday.Month, 01, 0, 0, 0);
                                    // End of the window, from GetEndDay applied to yesterday.
                                    DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                    // In this branch "properties" is compared with total late
                                    // minutes, not with the number of late days.
                                    int numLates = Convert.ToInt32(alert["properties"]);
                                    // Work summary rows for the month so far; only late rows add
                                    // to the totals.
                                    DataTable dt_WorkResume = DbMethods.GetWorkResume(init, end, idEmployee, Constants.AppConstants.EMPTY_ID, false);
                                    // Running total of late duration in whole minutes.
                                    int totalminutes = 0;
                                    int numberLates = 0;
                                    // Every late row in the window counts, not just a trailing
                                    // run.
                                    for (int w = 0; w < dt_WorkResume.Rows.Count; w++)
                                    {
                                        if (Convert.ToBoolean(dt_WorkResume.Rows[w]["late"]))
                                        {
                                            numberLates++;
                                            // lateTime is a DateTime whose hour and minute are
                                            // used as the late duration. Seconds and the date part
                                            // are ignored.
                                            DateTime lateTime = Convert.ToDateTime(dt_WorkResume.Rows[w]["lateTime"]);
                                            totalminutes += lateTime.Hour * 60;
                                            totalminutes += lateTime.Minute;
                                        }

                                    }
                                    // Example: late durations 00:20 and 01:15 give 95 minutes.
                                    // With properties 90 the alert fires, because 95 > 90.
                                    if (totalminutes > numLates)
                                    {
                                        // Converted to hours with two decimals for the email: 95
                                        // minutes gives Math.Round(1.5833, 2) = 1.58.
                                        double totalHours = System.Math.Round(totalminutes / 60d, 2);
                                        NeedToSendEmails(alert, yesterday, "", numLates.ToString(), totalHours.ToString(), numberLates.ToString(), "");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert LateLimite, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 6 - MONTH EXTRA HOURS
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMonthExtraHours)
                        {
                            // The month extra-hours check is gated by AlertCanBeProcessed. When
                            // that returns false, lastProcess stays at today 00:00.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                // Refreshes yesterday's calculated data before reading, unlike the
                                // day extra-hours branch.
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get extra hours
                                try
                                {
                                    // Month-to-date, from the first of yesterday's month; on the
                                    // 1st it covers the whole previous month.
                                    DateTime init = new DateTime(yesterday.Year, yesterday.Month, 01, 0, 0, 0);
                                    DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                    // Threshold in hours that the month total must exceed.
                                    int numExtraHours = Convert.ToInt32(alert["properties"]);
                                    // Same extra-hours query as the daily branch, over the longer
                                    // window.
                                    DataTable dt_result = DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, init, end, Constants.AppConstants.EMPTY_ID);
                                    int numberofExtraHours = 0;
                                    // A null or empty result sends nothing.
                                    if (dt_result != null && dt_result.Rows.Count > 0)
                                    {
                                        double totalHours = 0;
                                        for (int w = 0; w < dt_result.Rows.Count; w++)
                                        {
                                            numberofExtraHours++;
                                            // Example: three rows of 4, 3.5 and 2 give totalHours
                                            // 9.5 and numberofExtraHours 3.
                                            totalHours += Convert.ToDouble(dt_result.Rows[w]["quantity"]);
                                        }
                                        // Strictly greater: with properties 10, the 9.5 total
                                        // above sends nothing.
                                        if (totalHours > numExtraHours)
                                            NeedToSendEmails(alert, yesterday, "", numExtraHours.ToString(), totalHours.ToString(), numberofExtraHours.ToString(), "");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthExtraHours, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }


                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 7 - MONTH FAULTS
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMonthFaults)
                        {
                            // The month faults check also depends on AlertCanBeProcessed; when it
                            // is false, no recalculation happens and the date stays at today.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //recalc day before
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get faults
                                try
                                {
                                    // First day of yesterday's month, so on the 1st the previous
                                    // month is counted.
                                    DateTime init = new DateTime(yesterday.Year, yesterday.Month, 01, 0, 0, 0);
                                    DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                    // Maximum number of fault absences tolerated in the month.
                                    int numFaults = Convert.ToInt32(alert["properties"]);
                                    // Only absences whose reason is AppIdentifiers.idReasonsFault
                                    // are returned, and each returned row counts as one.
                                    DataTable dt_result = DbMethods.GetEmployeeDatePeriodAbsencesByReason(idEmployee, init, end, AppIdentifiers.idReasonsFault.ToString());
                                    // Strictly greater: with properties 2, three rows fire the
                                    // alert and exactly two do not. The row count is passed as the
                                    // sixth argument.
                                    if (dt_result != null && dt_result.Rows.Count > numFaults)
                                    {
                                        NeedToSendEmails(alert, yesterday, "", numFaults.ToString(), "", dt_result.Rows.Count.ToString(), "");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthFaults, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }


                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 8 - PACKAGE HOURS AVAILABLE
                        else if (idAlertType == AppIdentifiers.idAlertsTypePackageHoursAvailable)
                        {
                            //send alert
                            NeedToSendEmails(alert, datenow, "", "", "", "", "");

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 9 - COMPLETE REPORT
                        else if (idAlertType == AppIdentifiers.idAlertsTypeReportsAvailaible)
                        {
                            // Report requests are not emailed here. They are queued into the
                            // class-level report tables, and any failure to read a column is
                            // logged by this catch.
                            try
                            {
                                // "properties" holds report codes; only the characters checked
                                // below matter for routing.
                                string properties = alert["properties"].ToString();

                                // A value containing "5" is routed only to the access report
                                // table. The else-if then prevents the same row from also reaching
                                // the employees report table, even if other codes are present.
                                if (properties.Contains("5")) //access report
                                {
                                    // Appends one row to _dtAccessReport. The argument order must
                                    // follow that table's column order; DataRowCollection.Add
                                    // throws when given more values than there are columns.
                                    _dtAccessReport.Rows.Add(idEmployee, alert["sendToEmployees"].ToString(), alert["employeesSubjectTemplate"].ToString(),
                                    alert["employeesBodyTemplate"].ToString(), alert["idEmployeesAlerts"].ToString(), alert["sendToSuperior"].ToString(),
                                    alert["superiorSubjectTemplate"].ToString(), alert["superiorBodyTemplate"].ToString(), properties, alert["sendToSpecificEmail"].ToString());
                                }
                                else if (properties.Contains("1") || properties.Contains("2") || properties.Contains("3") || properties.Contains("4") || properties.Contains("6"))//other reports
                                {
                                    // Other report codes produce one queued row per superior of
                                    // the employee. An employee with no superior rows queues
                                    // nothing.
                                    DataTable dt_EmployeeSuperiors = DbMethods.GetEmployeeSuperior(idEmployee);
                                    // A null or empty superiors table leaves _dtEmployeesReport
                                    // unchanged for this alert.
                                    if (dt_EmployeeSuperiors != null && dt_EmployeeSuperiors.Rows.Count > 0)
                                    {
                                        //add rows
                                        for (int e = 0; e < dt_EmployeeSuperiors.Rows.Count; e++)
                                        {
                                            // Confirms the superior exists as an employee before
                                            // queuing; the fetched record itself is not otherwise
                                            // used.
                                            DataTable dt_Employee = DbMethods.getEmployee(dt_EmployeeSuperiors.Rows[e]["idEmployeesSuperior"].ToString(), false);
                                            // A superior id without an employee record is skipped,
                                            // so the queued row count can be lower than the number
                                            // of superiors.
                                            if (dt_Employee != null && dt_Employee.Rows.Count > 0)
                                                _dtEmployeesReport.Rows.Add(idEmployee, dt_EmployeeSuperiors.Rows[e]["idEmployeesSuperior"].ToString(), alert["sendToEmployees"].ToString(), alert["employeesSubjectTemplate"].ToString(),
                                                alert["employeesBodyTemplate"].ToString(), alert["idEmployeesAlerts"].ToString(), alert["sendToSuperior"].ToString(),
                                                alert["superiorSubjectTemplate"].ToString(), alert["superiorBodyTemplate"].ToString(), properties, alert["sendToSpecificEmail"].ToString());
                                        }

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert ReportsAvailaible, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 10 - YEAR EXTRA HOURS
                        else if (idAlertType == AppIdentifiers.idAlertsTypeYearExtraHours)
                        {
                            // The year extra-hours check is gated by AlertCanBeProcessed like the
                            // other recalculating branches.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                // Refreshes yesterday only; earlier days of the year are read as
                                // already stored.
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get extra hours
                                try
                                {
                                    // Year-to-date, from 1 January of yesterday's year. On 1
                                    // January it covers the whole previous year.
                                    DateTime init = new DateTime(yesterday.Year, 1, 1, 0, 0, 0);
                                    DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                    // Threshold in hours for the year total.
                                    int numExtraHours = Convert.ToInt32(alert["properties"]);
                                    // Same extra-hours query as the daily and monthly branches,
                                    // over the year-to-date window.
                                    DataTable dt_result = DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, init, end, Constants.AppConstants.EMPTY_ID);
                                    int numberofExtraHours = 0;
                                    // A null or empty result sends nothing.
                                    if (dt_result != null && dt_result.Rows.Count > 0)
                                    {
                                        double totalHours = 0;
                                        for (int w = 0; w < dt_result.Rows.Count; w++)
                                        {
                                            numberofExtraHours++;
                                            // Sums "quantity" across every row from 1 January
                                            // onward.
                                            totalHours += Convert.ToDouble(dt_result.Rows[w]["quantity"]);
                                        }
                                        // Strictly greater, as in the daily and monthly variants.
                                        if (totalHours > numExtraHours)
                                            NeedToSendEmails(alert, yesterday, "", numExtraHours.ToString(), totalHours.ToString(), numberofExtraHours.ToString(), "");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert YearExtraHours, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 11 - YEAR FAULTS
                        else if (idAlertType == AppIdentifiers.idAlertsTypeYearFaults)
                        {
                            // The year faults check has the same gate and recalculation pattern as
                            // month faults.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                // Refreshes yesterday's calculated data before the fault absences
                                // are read.
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get faults
                                try
                                {
                                    // Year-to-date fault absences, from 1 January of yesterday's
                                    // year.
                                    DateTime init = new DateTime(yesterday.Year, 1, 1, 0, 0, 0);
                                    DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                    // Maximum fault absences tolerated in the year.
                                    int numFaults = Convert.ToInt32(alert["properties"]);
                                    // Same fault-reason absence query as the monthly branch, over
                                    // the year-to-date window.
                                    DataTable dt_result = DbMethods.GetEmployeeDatePeriodAbsencesByReason(idEmployee, init, end, AppIdentifiers.idReasonsFault.ToString());
                                    // Fires only when the row count exceeds the threshold; equal
                                    // counts send nothing.
                                    if (dt_result != null && dt_result.Rows.Count > numFaults)
                                    {
                                        NeedToSendEmails(alert, yesterday, "", numFaults.ToString(), "", dt_result.Rows.Count.ToString(), "");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert YearFaults, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 12 - MOVIMENT FAILURE
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMovimentFailure)
                        {
                            // The movement-failure check runs on yesterday's scheduled interval,
                            // taken from the ScheduleDto that AlertCanBeProcessed returns.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //are related with faults and records the last day exept if data fim dia just ran in the daily schedule
                                try
                                {
                                    // An employee without a schedule for yesterday is never
                                    // checked here, but the date still advances.
                                    if (schedule.EmployeeHasSchedule)
                                    {
                                        //this alert only applyes if employee had records in day before
                                        DataTable dt_movimentsOfEmployee = DbMethods.GetAllLastEmployeeMovimentsFrominterval(idEmployee, schedule.StartOfDay, schedule.EndOfDay);
                                        // Only a day with at least one movement is examined, so a
                                        // day with zero movements never alerts in this branch.
                                        if (dt_movimentsOfEmployee != null && dt_movimentsOfEmployee.Rows.Count > 0)
                                        {
                                            //employee is activated with automatic out
                                            if (Logic.Parameters.ParametersDto.AutomaticOutOnDayEnd &&
                                                dt_movimentsOfEmployee.Rows.Count % 2 != 0 && !schedule.Isento)
                                            {
                                                //close day
                                                Logic.Core.AutomaticCloseDays(idEmployee, dt_movimentsOfEmployee, schedule, false);

                                                //retrive data
                                                dt_movimentsOfEmployee = DbMethods.GetAllLastEmployeeMovimentsFrominterval(idEmployee, schedule.StartOfDay, schedule.EndOfDay);
                                            }

                                            //verify if dt_movimentsOfEmployee is ok and send alert
                                            if (dt_movimentsOfEmployee.Rows.Count % 2 != 0)
                                            {
                                                // An odd movement count after the optional automatic
                                                // close means an entry without a matching exit. For
                                                // example, three movements fire the alert, while
                                                // four do not. The entry-work movement type id is
                                                // passed as the third argument.
                                                NeedToSendEmails(alert, yesterday, AppIdentifiers.idMovimentsTypeEntryWork.ToString(), "", "", "", "");
                                            }

                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MovimentFailure, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 13 - MONTH LATE
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMonthLate)
                        {
                            // The month late check follows the same gate, recalculation and window
                            // as LateLimite.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //recalc day before
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get the lates for the month              
                                try
                                {
                                    // Month-to-date window ending with yesterday.
                                    DateTime init = new DateTime(yesterday.Year, yesterday.Month, 01, 0, 0, 0);
                                    DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                    // Here "properties" is a count of late days, not minutes as in
                                    // the LateLimite branch.
                                    int numLates = Convert.ToInt32(alert["properties"]);
                                    // Work summary rows for the month so far, read after the
                                    // recalculation above.
                                    DataTable dt_WorkResume = DbMethods.GetWorkResume(init, end, idEmployee, Constants.AppConstants.EMPTY_ID, false);
                                    int totalminutes = 0;
                                    int numberLates = 0;
                                    // Counts late rows and also totals their minutes, which appear
                                    // in the email as hours.
                                    for (int w = 0; w < dt_WorkResume.Rows.Count; w++)
                                    {
                                        if (Convert.ToBoolean(dt_WorkResume.Rows[w]["late"]))
                                        {
                                            numberLates++;
                                            // Only the hour and minute of lateTime contribute to
                                            // the total.
                                            DateTime lateTime = Convert.ToDateTime(dt_WorkResume.Rows[w]["lateTime"]);
                                            totalminutes += lateTime.Hour * 60;
                                            totalminutes += lateTime.Minute;
                                        }
                                    }
                                    //transform total minutes late in hours to show in email
                                    if (numberLates > numLates)
                                    {
                                        // Example: four late days totalling 130 minutes with
                                        // properties 3 fire the alert, because 4 > 3, and pass
                                        // Math.Round(130/60d, 2) = 2.17 hours.
                                        double totalHours = System.Math.Round(totalminutes / 60d, 2);
                                        NeedToSendEmails(alert, yesterday, "", numLates.ToString(), totalHours.ToString(), numberLates.ToString(), "");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthLate, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }


                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 14 - BIRTHDAY
                        else if (idAlertType == AppIdentifiers.idAlertsTypeBirthday)
                        {
                            //get birthday
                            try
                            {
                                // Reads the employee record to get the encrypted birth date; the
                                // second argument is passed as false.
                                DataTable dt_Employee = DbMethods.getEmployee(idEmployee, false);

                                // Missing employee data sends nothing, and the row still advances
                                // to tomorrow.
                                if (dt_Employee != null && dt_Employee.Rows.Count > 0)
                                {
                                    // dateBirth is stored encrypted and must be decrypted before
                                    // parsing; a decrypt or parse failure is logged by this
                                    // branch's catch.
                                    string dateBirthString = global::track.domain.Helpers.CryptorEngine.Decrypt(dt_Employee.Rows[0]["dateBirth"].ToString());
                                    // Convert.ToDateTime(string) parses with the current culture.
                                    // The match below compares only day and month with datenow, so
                                    // a birthday on 29 February only matches in leap years.
                                    DateTime dateBirth = Convert.ToDateTime(dateBirthString);
                                    // Debug trace of the parsed birth date, written before the day
                                    // and month comparison.
                                    global::track.infrastructure.logging.AppLog.Log.Debug($"{(UseCloud ? ClientId : "")} dateBirth:{dateBirth.ToString("yyyy-MM-dd")}");
                                    //verify if birthday is today
                                    if (dateBirth.Day == datenow.Day && dateBirth.Month == datenow.Month)
                                        NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                }

                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert Birthday, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 15 - SCHEDULE FAILURE (SHIFTS)
                        else if (idAlertType == AppIdentifiers.idAlertsTypeScheduleFailure)
                        {
                            //get schedule for each employee
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //recalc day before
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                // The shift-failure check reads one day of work summaries, fresh
                                // after the recalculation just above.
                                try
                                {
                                    // Yesterday from 00:00:00 to 23:59:59, built directly instead
                                    // of with GetEndDay.
                                    DataTable dt_WorkResume = DbMethods.GetWorkResume(yesterday.Date, yesterday.Date.AddDays(1).AddSeconds(-1), idEmployee, Constants.AppConstants.EMPTY_ID, false);

                                    // Each summary row is judged separately, so one day can
                                    // produce more than one email.
                                    for (int w = 0; w < dt_WorkResume.Rows.Count; w++)
                                    {
                                        // Rows on the AppIdentifiers.idSchedules schedule and rows
                                        // flagged weekSchedule are excluded. Week schedules are
                                        // judged only by the weekly check further down, which
                                        // reads schedule.WeekSchedule.
                                        string idSchedule = dt_WorkResume.Rows[w]["idSchedule"].ToString();
                                        //GERD A PARTE
                                        if ((idSchedule != AppIdentifiers.idSchedules.ToString()) &&
                                           !Convert.ToBoolean(dt_WorkResume.Rows[w]["weekSchedule"]))
                                        {
                                            // Rows flagged monthIsento are never checked for
                                            // shortfall.
                                            if (!Convert.ToBoolean(dt_WorkResume.Rows[w]["monthIsento"]))
                                            {
                                                //Verify if is holiday
                                                bool passAlert = Logic.Core.GetHolidayFromWorkResume(dt_WorkResume.Rows[w], yesterday, idEmployee);

                                                //verify if is vacations
                                                bool isOnAbsences = Convert.ToBoolean(dt_WorkResume.Rows[w]["isOnAbsences"]) && !Convert.ToBoolean(dt_WorkResume.Rows[w]["fault"]);
                                                // An absence excuses the day only when it is not a
                                                // fault, while any vacation excuses it. A fault
                                                // absence therefore still leads to the hours
                                                // comparison.
                                                bool isOnVacancies = Convert.ToBoolean(dt_WorkResume.Rows[w]["isOnVacancies"]);

                                                //CASO COM ABSENCIAS COM HORAS LANÇAMENTO
                                                if (!passAlert && !isOnAbsences && !isOnVacancies)
                                                {
                                                    // Both values are in minutes: min is the required
                                                    // minimum and worked is effective plus extra time.
                                                    int min = 0, worked = 0;
                                                    DateTime minTime = Convert.ToDateTime(dt_WorkResume.Rows[w]["minWorkHours"]);
                                                    DateTime worketTime = Convert.ToDateTime(dt_WorkResume.Rows[w]["efectiveWorkHours"]);
                                                    DateTime exTime = Convert.ToDateTime(dt_WorkResume.Rows[w]["extraHours"]);
                                                    // Example: minWorkHours 08:00 gives min 480.
                                                    // effectiveWorkHours 07:10 plus extraHours 00:20
                                                    // give worked 450, so 450 < 480 sends the alert.
                                                    min = (minTime.Hour * 60) + minTime.Minute;
                                                    worked = (worketTime.Hour * 60) + worketTime.Minute + ((exTime.Hour * 60) + exTime.Minute);

                                                    // min > 0 skips rows with no minimum, so
                                                    // zero-requirement days never alert.
                                                    if (min > 0 && worked < min)
                                                    {
                                                        // If "properties" does not parse as a bool, TryParse
                                                        // leaves notifyOnlyFailures false, so the last
                                                        // argument to NeedToSendEmails becomes true.
                                                        bool.TryParse(alert["properties"].ToString(), out bool notifyOnlyFailures);
                                                        NeedToSendEmails(alert, yesterday, "", "", "", "", "", false, false, "", !notifyOnlyFailures);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthLate, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }


                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 16 - LATE
                        else if (idAlertType == AppIdentifiers.idAlertsTypeLate)
                        {
                            //get schedule for each employee
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //recalc day before
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get the lates for the day              
                                try
                                {

                                    // Yesterday from 00:00:00 to 23:59:59, read after the
                                    // recalculation above.
                                    DataTable dt_WorkResume = DbMethods.GetWorkResume(yesterday.Date, yesterday.Date.AddDays(1).AddSeconds(-1), idEmployee, Constants.AppConstants.EMPTY_ID, false);

                                    // Null or empty work summary data sends nothing.
                                    if (dt_WorkResume != null && dt_WorkResume.Rows.Count > 0)
                                    {
                                        // Only the first row's late flag is read, even if the day
                                        // returns several rows.
                                        if (Convert.ToBoolean(dt_WorkResume.Rows[0]["late"]))
                                        {
                                            NeedToSendEmails(alert, yesterday, "", "", "", "", "");
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthLate, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 17 - WEEK SHIFT FAILURE 
                        else if (idAlertType == AppIdentifiers.idAlertsTypeWeekScheduleFailure)
                        {
                            // The weekly shift check runs on every pass but only acts on one day a
                            // week; its failures are logged by this branch's catch.
                            try
                            {
                                // Only runs when yesterday was Sunday, so the week is evaluated on
                                // Monday's pass. On other days nothing is checked, but the date
                                // still moves one day ahead.
                                if (yesterday.DayOfWeek == DayOfWeek.Sunday)
                                {
                                    DateTime startOfWeek = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 0, 0, 0);
                                    // Six days before Sunday is the Monday that starts the week
                                    // just ended.
                                    startOfWeek = startOfWeek.AddDays(-6);
                                    // Upper bound of the week, from GetEndDay applied to Sunday.
                                    DateTime endWeek = Constants.AppConstants.GetEndDay(yesterday);
                                    // The schedule in force on Monday decides whether the week is
                                    // judged as a week schedule. Guid.Parse throws on a malformed
                                    // employee id, and this catch logs that.
                                    ScheduleDto schedule = Logic.Core.GetScheduleFromDate(Guid.Parse(idEmployee), startOfWeek);
                                    // No schedule for Monday means no weekly check.
                                    if (schedule != null)
                                    {
                                        bool isWeekSchedule = schedule.WeekSchedule;
                                        // Only week-type schedules have a weekly minimum, so other
                                        // schedules end the check here.
                                        if (isWeekSchedule)
                                        {
                                            string idSchedules = schedule.IdSchedules.ToString();
                                            // The weekly minimum is held as a DateTime and is
                                            // measured from a fixed date to obtain a TimeSpan.
                                            DateTime maxTime = schedule.MinWeekWorkHours;
                                            // maxDateTime starts as the weekly target and is
                                            // reduced below by 8 hours for each excused day or
                                            // absence.
                                            TimeSpan maxDateTime = (maxTime - new DateTime(2001, 1, 1));

                                            // Steps one day at a time from Monday while the day is
                                            // before endWeek, applying the reductions for each
                                            // day.
                                            for (DateTime w = startOfWeek; w < endWeek; w = w.AddDays(1))
                                            {
                                                // Absences recorded on day w, read with the
                                                // schedule's Isento flag.
                                                DataTable dt_result = DbMethods.GetEmployeeAbsencesFromDate(idEmployee, w, w.AddDays(1).AddSeconds(-1), w, schedule.Isento, false, true);
                                                for (int a = 0; a < dt_result.Rows.Count; a++)
                                                {
                                                    // Every absence row whose reason is neither fault
                                                    // nor late takes off 8 hours. Two such rows on one
                                                    // day take off 16.
                                                    if (dt_result.Rows[a]["idReason"].ToString() != AppIdentifiers.idReasonsFault.ToString() && dt_result.Rows[a]["idReason"].ToString() != AppIdentifiers.idReasonsLate.ToString())
                                                    {
                                                        //HAVE TO DIVIDE BY STUFFS
                                                        maxDateTime = maxDateTime.Subtract(TimeSpan.FromHours(8));
                                                    }
                                                }
                                                // acertCount is passed as out only to satisfy
                                                // the call; it is not read afterwards.
                                                int acertCount = 0;

                                                //VERIFY VACATIONS
                                                if (Logic.Core.IsEmployeeOnVacations(idEmployee, w, out acertCount))
                                                {
                                                    // A vacation day takes off 8 hours; acertCount is
                                                    // filled by the call but not read.
                                                    maxDateTime = maxDateTime.Subtract(TimeSpan.FromHours(8));
                                                }
                                                //Verify if is holiday
                                                if (Logic.Core.VerifyHolidays(w, idEmployee))
                                                {
                                                    // A holiday takes off another 8 hours, independently
                                                    // of the vacation and absence checks for the same
                                                    // day.
                                                    maxDateTime = maxDateTime.Subtract(TimeSpan.FromHours(8));
                                                }
                                            }

                                            // Worked minutes summed over the whole week, counting
                                            // effective and extra time together.
                                            int worked = 0;
                                            // Work summaries for Monday through the end of Sunday.
                                            DataTable dt_WorkResume = DbMethods.GetWorkResume(startOfWeek, endWeek, idEmployee, Constants.AppConstants.EMPTY_ID, false);
                                            for (int w = 0; w < dt_WorkResume.Rows.Count; w++)
                                            {
                                                DateTime worketTime = Convert.ToDateTime(dt_WorkResume.Rows[w]["efectiveWorkHours"]);
                                                DateTime exTime = Convert.ToDateTime(dt_WorkResume.Rows[w]["extraHours"]);
                                                // Each row adds hour*60 + minute of effective time
                                                // plus hour*60 + minute of extra time.
                                                worked += (worketTime.Hour * 60) + worketTime.Minute + ((exTime.Hour * 60) + exTime.Minute);
                                            }

                                            // Example: a 40 h target with one vacation day and one
                                            // holiday falls to 24 h, which is 1440 minutes. 1400
                                            // worked minutes then send the alert. A negative
                                            // remaining target never alerts.
                                            if (worked < maxDateTime.TotalMinutes)
                                            {
                                                // The eighth argument, true, is set only by this
                                                // weekly branch among those here.
                                                NeedToSendEmails(alert, yesterday, "", "", "", "", "", true);
                                            }
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthLate, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }


                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 18 - DOCUMENTS NOT FILLED
                        else if (idAlertType == AppIdentifiers.idAlertsTypeDocumentsNotFilled)
                        {
                            // The missing-fields check tests each requested employee field for an
                            // empty value and sends one email per missing field.
                            try
                            {
                                // "properties" lists the field codes to check, separated by
                                // semicolons.
                                string fields = alert["properties"].ToString();
                                // When "properties" equals Constants.AppConstants.EMPTY_ID, no
                                // field is checked.
                                if (fields != Constants.AppConstants.EMPTY_ID)
                                {
                                    // The second argument here is true, unlike the other
                                    // getEmployee calls in this method.
                                    DataTable dt_Employee = DbMethods.getEmployee(idEmployee, true);

                                    if (dt_Employee != null && dt_Employee.Rows.Count > 0)
                                    {
                                        // Codes 1 to 3 are matched as exact tokens after
                                        // Split(';'). Example: "1;3" checks the fiscal number and
                                        // the passport number, but not the identity ticket.
                                        if (fields.Split(';').Contains("1"))
                                        {
                                            // DBNull.ToString() returns an empty string, so both
                                            // NULL and blank values count as missing.
                                            if (dt_Employee.Rows[0]["fiscalNumber"].ToString() == "")
                                            {
                                                // Each missing field sends its own email with the
                                                // field label as the tenth argument, so three
                                                // missing fields send three emails.
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "NIF");
                                            }
                                        }
                                        if (fields.Split(';').Contains("2"))
                                        {
                                            if (dt_Employee.Rows[0]["identityTicket"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "CC/BI");
                                            }
                                        }
                                        if (fields.Split(';').Contains("3"))
                                        {
                                            if (dt_Employee.Rows[0]["passportNumber"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Passaporte");
                                            }
                                        }
                                        // The codes from 4 onward are tested by calling Contains
                                        // on the whole "properties" string, not on the split
                                        // tokens.
                                        if (fields.Contains("4"))
                                        {
                                            if (dt_Employee.Rows[0]["address"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Morada");
                                            }
                                        }
                                        if (fields.Contains("5"))
                                        {
                                            if (dt_Employee.Rows[0]["postalCode"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Código-Postal");
                                            }
                                        }
                                        if (fields.Contains("6"))
                                        {
                                            if (dt_Employee.Rows[0]["personalMobilePhone"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Telemóvel Pessoal");
                                            }
                                        }
                                        if (fields.Contains("7"))
                                        {
                                            if (dt_Employee.Rows[0]["companyMobilePhone"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Telemóvel Empresa");
                                            }
                                        }
                                        if (fields.Contains("8"))
                                        {
                                            if (dt_Employee.Rows[0]["personalHousePhone"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Telefone Pessoal");
                                            }
                                        }

                                        if (fields.Contains("9"))
                                        {
                                            if (dt_Employee.Rows[0]["companyPhone"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Telefone Empresa");
                                            }
                                        }
                                        if (fields.Contains("10"))
                                        {
                                            if (dt_Employee.Rows[0]["personalEmail"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Email Pessoal");
                                            }
                                        }

                                        if (fields.Contains("11"))
                                        {
                                            if (dt_Employee.Rows[0]["companyEmail"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Email Empresa");
                                            }
                                        }
                                        if (fields.Contains("12"))
                                        {
                                            if (dt_Employee.Rows[0]["nib"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "NIB");
                                            }
                                        }
                                        if (fields.Contains("13"))
                                        {
                                            if (dt_Employee.Rows[0]["socialSecurity"].ToString() == "")
                                            {
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "", false, false, "Segurança Social");
                                            }
                                        }

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert DocumentsNotFilled, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 19 - HOME YEAR
                        else if (idAlertType == AppIdentifiers.idAlertsTypeHomeYears)
                        {
                            try
                            {
                                // "properties" is the number of years of service that triggers the
                                // message.
                                int numYears = Convert.ToInt32(alert["properties"]);
                                DataTable dt_Employee = DbMethods.getEmployee(idEmployee, false);

                                if (dt_Employee != null && dt_Employee.Rows.Count > 0)
                                {
                                    // joinDate is stored encrypted and is decrypted then parsed
                                    // like the birth date.
                                    string joinDateBirthString = global::track.domain.Helpers.CryptorEngine.Decrypt(dt_Employee.Rows[0]["joinDate"].ToString());
                                    DateTime joinDate = Convert.ToDateTime(joinDateBirthString);
                                    // The join date moved forward by the configured years gives
                                    // the anniversary day to match.
                                    DateTime joinDateVerify = joinDate.AddYears(numYears);
                                    global::track.infrastructure.logging.AppLog.Log.Debug($"{(UseCloud ? ClientId : "")} joinDate:{joinDateVerify.ToString("yyyy-MM-dd")}");
                                    // Only the date parts are compared, so the alert fires on the
                                    // exact anniversary day and no other day, whatever the time of
                                    // the run.
                                    if (joinDateVerify.Date == datenow.Date)
                                        NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                }

                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert HomeYears, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 20 - FIXED SCHEDULE FAILURE
                        else if (idAlertType == AppIdentifiers.idAlertsTypeFixedScheduleFailure)
                        {
                            // The fixed-schedule failure check is gated by AlertCanBeProcessed and
                            // refreshes yesterday before reading.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //recalc day before
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);

                                //get faults
                                try
                                {
                                    // Yesterday's full day, from 00:00:00 to GetEndDay.
                                    DateTime init = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 0, 0, 0);
                                    DateTime end = Constants.AppConstants.GetEndDay(yesterday);

                                    // Counts only absences with the fixed-schedule fault reason.
                                    DataTable dt_result = DbMethods.GetEmployeeDatePeriodAbsencesByReason(idEmployee, init, end, AppIdentifiers.idReasonsFaultFixedSchedule.ToString());
                                    if (dt_result != null && dt_result.Rows.Count > 0)
                                    {
                                        // Any such absence fires the alert, and the number of
                                        // absence rows is passed as the sixth argument.
                                        NeedToSendEmails(alert, yesterday, "", "", "", dt_result.Rows.Count.ToString(), "");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthFaults, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }


                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 21 - MOVIMENTS WITH REASONS
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMovementsWithReasons)
                        {
                            // okToContinue decides whether the row is rechecked later today. It
                            // starts false and is set while the absence and vacation paths run.
                            bool okToContinue = false;
                            try
                            {
                                //TODAY
                                DateTime today = datenow.Date;
                                // Today's window is datenow's date through GetEndDay(datenow).
                                DateTime todayend = Constants.AppConstants.GetEndDay(datenow);

                                // Blocks the vacation path once an absence-based alert has been
                                // sent.
                                bool alertSent = false;
                                // Today's absences; only those flagged alertsWhenMovements matter.
                                DataTable dt_result = DbMethods.GetEmployeeDatePeriodAbsences(idEmployee, today, todayend);
                                if (dt_result != null && dt_result.Rows.Count > 0)
                                {
                                    foreach (DataRow dataR in dt_result.Rows)
                                    {
                                        // A flagged absence sets okToContinue, so the row stays
                                        // pending unless a movement is found.
                                        if (Convert.ToBoolean(dataR["alertsWhenMovements"]))
                                        {
                                            //ok to send
                                            okToContinue = true;

                                            // Any movement today while on a flagged absence sends
                                            // the alert and marks the row done. Each flagged
                                            // absence row repeats this query, so several flagged
                                            // rows can send several emails.
                                            DataTable dt_LastMoviments = DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, today, todayend, false);
                                            if (dt_LastMoviments != null && dt_LastMoviments.Rows.Count > 0)
                                            {
                                                okToContinue = false;
                                                alertSent = true;
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                            }
                                        }
                                    }
                                }

                                //verify vacations
                                if (!okToContinue && !alertSent)
                                {
                                    // The vacation path is reached only when no flagged absence
                                    // exists, and only while the global
                                    // VacationsAlertsWhenMovements parameter is on.
                                    if (Logic.Parameters.ParametersDto.VacationsAlertsWhenMovements)
                                    {
                                        // With the parameter on, the row stays pending for later
                                        // passes unless the vacation check below sends an alert.
                                        okToContinue = true;
                                        // Today's vacations for the employee; the movement check
                                        // below runs only when one exists.
                                        DataTable dt_vacations = DbMethods.getEmployeeVacationsByPeriod(idEmployee, today, todayend);
                                        if (dt_vacations != null && dt_vacations.Rows.Count > 0)
                                        {
                                            // A movement on a vacation day sends the alert, and
                                            // the row is then treated as finished for today.
                                            DataTable dt_LastMovimentsOnVacations = DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, today, todayend, false);
                                            if (dt_LastMovimentsOnVacations != null && dt_LastMovimentsOnVacations.Rows.Count > 0)
                                            {
                                                okToContinue = false;
                                                NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                            }
                                        }
                                    }
                                }
                            }

                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MonthFaults, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            // Example: a flagged absence today with no movement yet leaves
                            // okToContinue true, so lastProcess becomes datenow, the current time.
                            // Otherwise the row moves to tomorrow 00:00.
                            if (okToContinue)
                            {
                                //no alert sent yet, keep verifying
                                lastProcess = datenow;
                            }
                            else
                            {
                                // Tomorrow's midnight, the same advance as the other branches.
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 22 - INFO OF SCHEDULES
                        else if (idAlertType == AppIdentifiers.idAlertsTypeInfoOfSchedule)
                        {
                            try
                            {
                                // "properties" is how many days ahead to look for device time
                                // zones.
                                int idaysforward = Convert.ToInt32(alert["properties"]);

                                // AddDays keeps datenow's time of day, so "today" here is a future
                                // date and time, and that value is passed to NeedToSendEmails.
                                DateTime today = datenow.AddDays(idaysforward);
                                string deviceListInfo = "";
                                //verify if is affected by any device
                                DataTable dt_deviceInfo = DbMethods.GetTimeZonesOfEmployeeForDate(idEmployee, today);
                                if (dt_deviceInfo != null && dt_deviceInfo.Rows.Count > 0)
                                {
                                    foreach (DataRow dev in dt_deviceInfo.Rows)
                                    {
                                        // Builds a "; "-separated device list. Devices A and B
                                        // give "A; B", which is passed as the last argument.
                                        deviceListInfo += deviceListInfo == "" ? string.Format("{0}", dev["device"]) : string.Format("; {0}", dev["device"]);
                                    }
                                    //EMAIL FOR EMPLOYEE WITH REPEAT VALUE DATE
                                    NeedToSendEmails(alert, today, "", "", "", "", "", false, false, "", true, deviceListInfo);
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert ReportsAvailaible, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 23 - MOVIMENT MISSING
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMovimentMissing)
                        {
                            // The missing-movement check runs only after AlertCanBeProcessed
                            // supplies yesterday's schedule.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                // Recalculates yesterday before testing schedule, holidays,
                                // vacations and absences.
                                Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);
                                //verify if has schedule and is not on holidays, vacations or absences
                                if (Logic.Core.EmployeeHasScheduleAndIsNotHolidaysVacationOrAbsence(yesterday, idEmployee, ref schedule))
                                {
                                    // Reads movements in the interval of the schedule, which the
                                    // call above may have updated through ref.
                                    DataTable dt_movimentsOfEmployee = DbMethods.GetAllLastEmployeeMovimentsFrominterval(idEmployee, schedule.StartOfDay, schedule.EndOfDay);
                                    // A null table sends nothing, and only an explicit zero-row
                                    // result alerts.
                                    if (dt_movimentsOfEmployee != null && dt_movimentsOfEmployee.Rows.Count == 0)
                                    {
                                        NeedToSendEmails(alert, yesterday, "", "", "", "", "");
                                    }
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }

                        }
                        //TYPE 24 - MOVIMENTS TO BE APPROVED
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMovementsTasksToBeApproved)
                        {
                            // Also gated by AlertCanBeProcessed, although the schedule it returns
                            // is not read in this branch.
                            if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto schedule, datenow))
                            {
                                //get the movements of employee and workins days with hours to be approved
                                try
                                {
                                    // "properties" is how many days back to look for movements
                                    // still awaiting approval.
                                    int numDaysBack = Convert.ToInt32(alert["properties"]);
                                    // Example: properties 7 queries from datenow minus 7 days,
                                    // keeping the current time of day.
                                    DataTable dt_result = DbMethods.GetTaskManagementMovementsToApprove(idEmployee, datenow.AddDays(-numDaysBack));
                                    if (dt_result != null && dt_result.Rows.Count > 0)
                                    {
                                        // One email per row however many movements are pending,
                                        // with the look-back days as the fourth argument.
                                        NeedToSendEmails(alert, yesterday, "", numDaysBack.ToString(), "", "", "");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert MovementsTasksToBeApproved, employee id: {idEmployee}, message: {ex.Message}", ex);
                                }

                                //ok tomorrow can run again
                                lastProcess = lastProcess.AddDays(1);
                            }
                        }
                        //TYPE 25 - PROOF OF LIFE APPROACHING DATE
                        else if (idAlertType == AppIdentifiers.idAlertsTypeProofOfLifeApproachingDate)
                        {

                            try
                            {
                                // "properties" is how many days ahead to look for an approaching
                                // proof-of-life date.
                                int numDaysForward = Convert.ToInt32(alert["properties"]);
                                // The target is datenow plus those days; whether a row matches is
                                // decided by the query.
                                DataTable dt_proofOfLifeToNotify = DbMethods.GetEmployeesProofOfLifeApprochingDate(datenow.AddDays(numDaysForward), idEmployee);
                                if (dt_proofOfLifeToNotify != null && dt_proofOfLifeToNotify.Rows.Count > 0)
                                {
                                    NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert ProofOfLifeApproachingDate, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);

                        }
                        //TYPE 26 - PERFORMANCE SURVEY DEADLINE APPROACHING
                        else if (idAlertType == AppIdentifiers.idAlertsTypePerformanceSurveyDeadlineApproaching)
                        {
                            try
                            {
                                // "properties" is how many days before the survey deadline to
                                // notify.
                                int numDaysBeforeDeadline = Convert.ToInt32(alert["properties"]);
                                // Zero or a negative number disables the check, while the date
                                // still advances.
                                if (numDaysBeforeDeadline > 0)
                                {
                                    DateTime targetDeadlineDate = datenow.Date.AddDays(numDaysBeforeDeadline);
                                    // Assignments whose period ends exactly on today's midnight
                                    // plus the configured days.
                                    var assignments = Logic.PerformanceSurveyRepository.GetAssignmentsWithPeriodEndOn(Guid.Parse(idEmployee), targetDeadlineDate);
                                    foreach (var assignment in assignments)
                                    {
                                        // Each assignment's survey is loaded individually to check
                                        // its state before notifying.
                                        var survey = Logic.CrudService.Get<PerformanceSurveyDto>(assignment.IdPerformanceSurvey);
                                        // Skips surveys that cannot be loaded, are deleted, or are
                                        // inactive.
                                        if (survey == null || survey.DeletedAt.HasValue || !survey.IsActive)
                                            continue;
                                        // Notification goes through PerformanceSurveyAlertNotifier
                                        // rather than NeedToSendEmails. A null portal URL is
                                        // passed as an empty string.
                                        global::track.composition.Services.PerformanceSurveyAlertNotifier.NotifyDeadlineApproaching(
                                            Logic,
                                            assignment,
                                            survey,
                                            numDaysBeforeDeadline,
                                            TimetrackPortalURL ?? string.Empty);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert PerformanceSurveyDeadlineApproaching, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }
                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 27 - PROOF OF LIFE SUSPENDED
                        else if (idAlertType == AppIdentifiers.idAlertsTypeProofOfLifeSuspended)
                        {

                            try
                            {
                                // Uses the approaching-date query with datenow minus one day, so
                                // this matches dates one day in the past relative to the current
                                // time.
                                DataTable dt_proofOfLifeToNotify = DbMethods.GetEmployeesProofOfLifeApprochingDate(datenow.AddDays(-1), idEmployee);
                                if (dt_proofOfLifeToNotify != null && dt_proofOfLifeToNotify.Rows.Count > 0)
                                {
                                    NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert ProofOfLifeSuspended, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);

                        }
                        //TYPE 28 - TRAVEL BREAK YEAR LIMIT
                        else if (idAlertType == AppIdentifiers.idAlertsTypeTravelBreakYearLimit)
                        {
                            try
                            {
                                // "properties" is the limit compared with both the day balance and
                                // the hour balance.
                                int limit = Convert.ToInt32(alert["properties"]);

                                // Travel-break contingent values for the employee as of yesterday.
                                DataTable dtTravelBreakContigents = DbMethods.GetEmployeeContingentValuesTravelBreakByDate(idEmployee, yesterday);

                                if (dtTravelBreakContigents != null && dtTravelBreakContigents.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dtTravelBreakContigents.Rows)
                                    {
                                        // Balances are read as strings and converted with the
                                        // current culture.
                                        double balanceDays = Convert.ToDouble(row["balanceDays"].ToString());
                                        double balanceHours = Convert.ToDouble(row["balanceHours"].ToString());

                                        // Either balance reaching the limit sends an email, and
                                        // each qualifying contingent row sends its own. Example:
                                        // limit 10 with balanceDays 10 sends, because the test is
                                        // >=.
                                        if (balanceDays >= limit || balanceHours >= limit)
                                        {
                                            NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert TravelBreakYearLimit, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 29 - CONSECUTIVE DAYS WITHOUT BREAK
                        else if (idAlertType == AppIdentifiers.idAlertsTypeTravelBreakDaysWithoutBreak)
                        {
                            try
                            {
                                // Maximum number of consecutive days without a break; it only acts
                                // as an on/off switch below.
                                int maxDaysWithoutBreak = Convert.ToInt32(alert["properties"]);

                                // Zero or a negative number disables the check.
                                if (maxDaysWithoutBreak > 0)
                                {
                                    // The absences query only runs when the employee has
                                    // travel-break contingent values for yesterday.
                                    DataTable dtTravelBreakContigents = DbMethods.GetEmployeeContingentValuesTravelBreakByDate(idEmployee, yesterday);

                                    if (dtTravelBreakContigents != null && dtTravelBreakContigents.Rows.Count > 0)
                                    {
                                        // Any returned absence row fires the alert. The number in
                                        // "properties" is not compared with anything here.
                                        DataTable dtAbsences = DbMethods.GetAbsencesEmployeeContingentValuesTravelBreakByDate(idEmployee, yesterday);
                                        if (dtAbsences != null && dtAbsences.Rows.Count > 0)
                                        {
                                            NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert TravelBreakDaysWithoutBreak, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 30 - TRAVEL BREAK OUTSIDE HOME AREA
                        else if (idAlertType == AppIdentifiers.idAlertsTypeTravelBreakOutsideHomeArea)
                        {
                            try
                            {
                                // "properties" is how many days back to check the location of
                                // movements.
                                int daysConsecToVerify = Convert.ToInt32(alert["properties"]);

                                if (daysConsecToVerify > 0)
                                {
                                    // Employee record, read for the fixed cost-center flag and the
                                    // cost center id.
                                    DataTable dt_Employee = DbMethods.getEmployee(idEmployee, false);

                                    if (dt_Employee != null && dt_Employee.Rows.Count > 0)
                                    {
                                        // When fixedCostCenter cannot be read as a bool, the
                                        // employee is treated as having a fixed cost center.
                                        bool fixedCostCenter = Conversions.GetBool(dt_Employee.Rows[0]["fixedCostCenter"], true);

                                        // Home area cost centers
                                        List<string> homeAreaCostCenters = new List<string>();

                                        // A fixed employee's home area is the single cost center
                                        // on the employee record. Otherwise it is every cost
                                        // center assigned to the employee.
                                        if (fixedCostCenter)
                                        {
                                            homeAreaCostCenters.Add(dt_Employee.Rows[0]["idCostCenter"].ToString());
                                        }
                                        else
                                        {
                                            DataTable dt_EmployeeCostCenters = DbMethods.GetEmployeesCostCenter(idEmployee);
                                            if (dt_EmployeeCostCenters != null && dt_EmployeeCostCenters.Rows.Count > 0)
                                            {
                                                foreach (DataRow cc in dt_EmployeeCostCenters.Rows)
                                                {
                                                    homeAreaCostCenters.Add(cc["idCostCenter"].ToString());
                                                }
                                            }
                                        }

                                        // With no home cost centers there is nothing to compare,
                                        // and no alert is sent.
                                        if (homeAreaCostCenters.Count > 0)
                                        {
                                            // Example: properties 5 with yesterday on the 10th
                                            // starts the window on the 5th at 00:00 and ends it at
                                            // the end of the 10th.
                                            DateTime initOfDaysVerification = yesterday.Date.AddDays(-daysConsecToVerify);

                                            // Movement locations inside that window; each row
                                            // carries the cost center that applied to it.
                                            DataTable dt_TimeZone = DbMethods.GetDeviceMovementsLocation(idEmployee, initOfDaysVerification, yesterday.Date.AddDays(1).AddSeconds(-1));

                                            if (dt_TimeZone != null && dt_TimeZone.Rows.Count > 0)
                                            {
                                                // Checking locations
                                                string filters = string.Join(" OR ", homeAreaCostCenters.Select(c => $"idCostCenterAffectation = '{c}'"));
                                                // The filter takes the form idCostCenterAffectation
                                                // = 'x' OR idCostCenterAffectation = 'y', so any row
                                                // inside the home area yields a match.
                                                DataRow[] foundRows = dt_TimeZone.Select(filters);

                                                // The alert needs every movement in the window to be
                                                // outside the home area.
                                                if (foundRows.Length == 0)
                                                {
                                                    // Takes the date of the table's first row as the
                                                    // earliest movement.
                                                    DateTime dt_FirstRecord = Convert.ToDateTime(dt_TimeZone.Rows[0]["date"]);

                                                    // That first movement must fall on the window's
                                                    // first day, before the 6th at 00:00 in the example
                                                    // above. Movements that begin later in the window
                                                    // send nothing.
                                                    if (dt_FirstRecord < initOfDaysVerification.AddDays(1))
                                                    {
                                                        NeedToSendEmails(alert, datenow, "", "", "", "", "");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert TravelBreakOutsideHomeArea, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }

                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                        //TYPE 31 - NO MOVIMENTS IN WORK DAY
                        else if (idAlertType == AppIdentifiers.idAlertsTypeNoMovementsInWorkDay)
                        {
                            try
                            {
                                // The schedule starts as null and is passed by ref. Its StartOfDay
                                // is read only after the call returns true.
                                ScheduleDto schedule = null;
                                // Records whether the first check already sent, so the check after
                                // the recalculation cannot send a second email.
                                bool firstCheckSent = false;
                                //verify if has schedule and is not on holidays, vacations or absences
                                if (Logic.Core.EmployeeHasScheduleAndIsNotHolidaysVacationOrAbsence(yesterday, idEmployee, ref schedule))
                                {
                                    // The first check runs on stored data, without
                                    // AlertCanBeProcessed or a recalculation.
                                    DataTable dt_movimentsOfEmployee = DbMethods.GetAllLastEmployeeMovimentsFrominterval(idEmployee, schedule.StartOfDay, schedule.EndOfDay);
                                    // Here a null table also counts as no movements.
                                    if (dt_movimentsOfEmployee == null || dt_movimentsOfEmployee.Rows.Count == 0)
                                    {
                                        NeedToSendEmails(alert, yesterday, "", "", "", "", "");
                                        firstCheckSent = true;
                                    }
                                }

                                // A separate schedule variable is used for the second check, which
                                // only runs when AlertCanBeProcessed allows it.
                                if (AlertCanBeProcessed(idEmployee, yesterday, out ScheduleDto processSchedule, datenow))
                                {
                                    // Recalculates yesterday before rechecking the schedule and
                                    // movements.
                                    Logic.Core.RecalcData(null, idEmployee, yesterday, yesterday, true);
                                    //verify again after recalc
                                    if (Logic.Core.EmployeeHasScheduleAndIsNotHolidaysVacationOrAbsence(yesterday, idEmployee, ref processSchedule))
                                    {
                                        // Movements re-read for the interval of the refreshed
                                        // schedule.
                                        DataTable dt_movimentsAfterRecalc = DbMethods.GetAllLastEmployeeMovimentsFrominterval(idEmployee, processSchedule.StartOfDay, processSchedule.EndOfDay);
                                        // Sends only when the first check did not. Unlike the
                                        // first check, a null table is not treated as empty here.
                                        if (!firstCheckSent && dt_movimentsAfterRecalc != null && dt_movimentsAfterRecalc.Rows.Count == 0)
                                        {
                                            NeedToSendEmails(alert, yesterday, "", "", "", "", "");
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error processing alert NoMovementsInWorkDay, employee id: {idEmployee}, message: {ex.Message}", ex);
                            }


                            //ok tomorrow can run again
                            lastProcess = lastProcess.AddDays(1);
                        }
                    }

                    //update last datetime process of employees alert
                    DbMethods.UpdateEmployeesAlertsLastProcess(idEmployeeAlert, lastProcess);
                }

            }
            catch (Exception ex)
            {
                // Logs a failure that ended the whole pass. Rows after the failing one keep their
                // previous last-process dates until the next call.
                global::track.infrastructure.logging.AppLog.Log.Error($"{(UseCloud ? ClientId : "")} Error process alerts: {ex.Message}", ex);
            }
        }
    }
}
