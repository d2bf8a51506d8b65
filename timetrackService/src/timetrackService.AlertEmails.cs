/*
 * Turns rows of alert definitions into queued email and SMS entries, and builds a daily
 * spreadsheet of access movements for each distinct report recipient. ProcessAlertsVisitors walks
 * visitor alert rows and checks visitor-specific dates (reactivation, annuity, birthday, monthly
 * payment, days without movements). When a check is due, it hands the row to
 * NeedToSendEmailsVisitors. NeedToSendEmails does the same for employee alert rows, resolving
 * recipients among the employee, their superiors and fixed addresses. When told not to send
 * directly, it merges content into the shared first row of _dtEmployeesMissingSchedule. Nothing is
 * sent here: every message goes through DbMethods.AddAlertsEmail or AddAlertsSMS, and each method
 * logs its own failures instead of throwing.
 */
using System;
using System.Security.Cryptography;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using DataLayer;
using track.application.Helpers;
using track.application.Services;
using AppLog = track.infrastructure.logging.AppLog;
using System.Timers;
using Microsoft.ApplicationBlocks.Data;
using track.domain.Helpers;
using System.Diagnostics;
using track.infrastructure.notifications;
using track.application;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using DeviceConnections;
using track.domain;
using track.infrastructure.integration;
using System.Data.SqlClient;
using track.infrastructure.licensing;
using track.infrastructure.licensing.Services;
using track.infrastructure.export;
using ClosedXML.Excel;

namespace time.track
{
    partial class timetrackService
    {
        /// <summary>
        /// Each row of dtAlerts must carry idAlertType, idVisitors and idVisitorsAlerts, and the
        /// date-based types also read properties. The row's last-process stamp is updated
        /// differently by type: the five visitor checks and skipped rows get today at 04:00 through
        /// UpdateVisitorsAlertsLastProcess, while every other listed type gets now plus one year
        /// through UpdateEmployeesAlertsLastProcess. A type matching none of the branches gets no
        /// update at all.
        /// </summary>
        void ProcessAlertsVisitors(System.Data.DataTable dtAlerts)
        {
            try
            {
                DateTime datetimeNow = DateTime.Now;
                // Today's date at 04:00 is the stamp written for the visitor checks and for rows
                // whose schedule says not to run. Because it depends only on the calendar day,
                // every row handled in one pass gets the same value, whatever time the loop
                // reaches it.
                DateTime datetimeOccurenceDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 0, 0);

                for (int z = 0; z < dtAlerts.Rows.Count; z++)
                {
                    // Guid.Parse throws on a malformed or empty idAlertType. Control then jumps to
                    // the outer catch, so the rows after it in this pass are not processed.
                    Guid idAlertType = Guid.Parse(dtAlerts.Rows[z]["idAlertType"].ToString());

                    bool needToExecute = true;

                    // Only these three types consult the alert's own schedule through
                    // NeedToExecute. Every other type always counts as due and relies on its
                    // branch below to decide whether anything is queued.
                    if (idAlertType == AppIdentifiers.idAlertsTypeDocumentsEnding ||
                        idAlertType == AppIdentifiers.idAlertsTypePackageHoursAvailable ||
                        idAlertType == AppIdentifiers.idAlertsTypeReportsAvailaible)
                    {
                        needToExecute = NeedToExecute(dtAlerts.Rows[z], datetimeNow);
                    }

                    if (needToExecute)
                    {
                        string idVisitors = dtAlerts.Rows[z]["idVisitors"].ToString();
                        DateTime datetimeFromDate = DateTime.Now.AddDays(-1);

                        // For this type and the chain of types that follows it, no message is
                        // built. The row is only stamped one year ahead through
                        // UpdateEmployeesAlertsLastProcess, keyed by the visitor alert id.
                        if (idAlertType == AppIdentifiers.idAlertsTypeApprovedRejectedInfo)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType ==  AppIdentifiers.idAlertsTypeConsecutiveFaults)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeConsecutivesLates)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeDayExtraHours)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeDocumentsEnding)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeEmployeesVacationsFaults)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeLateLimite)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMonthExtraHours)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMonthFaults)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypePackageHoursAvailable)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeReportsAvailaible)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeYearExtraHours)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeYearFaults)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMovimentFailure)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMonthLate)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMarkVacations)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeApproveVacations)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMarkAbsences)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeApproveAbences)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeApprovePackageHours)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMarkMoviments)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeApproveMoviments)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeReactivation)
                        {
                            // Each of the five visitor checks wraps its lookup in an empty catch.
                            // A missing column, an unparsable date or a failed query therefore
                            // skips the email for that row. The last-process stamp after the catch
                            // is still written, so the row is not retried before the next day's
                            // check.
                            try
                            {
                                DataTable dtVisitor = DbMethods.getVisitor(idVisitors);

                                if (dtVisitor != null && dtVisitor.Rows.Count > 0)
                                {
                                    // The reactivation date is lastPayment plus the number of days
                                    // held in the alert's properties column. For example,
                                    // lastPayment of 1 March with properties 30 gives 31 March.
                                    DateTime dtReactivationDay = Convert.ToDateTime(dtVisitor.Rows[0]["lastPayment"]);
                                    int reactivationDays = Convert.ToInt32(dtAlerts.Rows[z]["properties"]);

                                    dtReactivationDay = dtReactivationDay.AddDays(reactivationDays);

                                    // The comparison is strictly earlier than today, so in the 31
                                    // March example the email is first queued on 1 April. It is
                                    // queued again on each later day this branch runs, until
                                    // lastPayment changes.
                                    if(dtReactivationDay.Date < DateTime.Now.Date)
                                    {
                                        NeedToSendEmailsVisitors(dtAlerts.Rows[z], DateTime.Now, "", "", "", "", "");
                                    }
                                }
                            }
                            catch
                            {
                            }

                            DbMethods.UpdateVisitorsAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), datetimeOccurenceDate);
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeAnnuity)
                        {
                            try
                            {
                                DataTable dtVisitor = DbMethods.getVisitor(idVisitors);

                                if (dtVisitor != null && dtVisitor.Rows.Count > 0)
                                {
                                    // Only the month and day of the stored annuity date matter.
                                    // They are moved into the current year, so the alert fires
                                    // once a year on that calendar day.
                                    DateTime dtAnnuity = Convert.ToDateTime(dtVisitor.Rows[0]["annuity"]);

                                    // A stored date of 29 February makes this constructor throw in
                                    // non-leap years. The empty catch below swallows the
                                    // exception, so no annuity email is queued in those years.
                                    dtAnnuity = new DateTime(DateTime.Now.Year, dtAnnuity.Month, dtAnnuity.Day, 0, 0, 0);

                                    if (dtAnnuity.Date == DateTime.Now.Date)
                                    {
                                        NeedToSendEmailsVisitors(dtAlerts.Rows[z], DateTime.Now, "", "", "", "", "");
                                    }
                                }
                            }
                            catch
                            {
                            }

                            DbMethods.UpdateVisitorsAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), datetimeOccurenceDate);
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeBirthday)
                        {
                            try
                            {
                                DataTable dtVisitor = DbMethods.getVisitor(idVisitors);

                                if (dtVisitor != null && dtVisitor.Rows.Count > 0)
                                {
                                    DateTime dateTimeBirth = Convert.ToDateTime(dtVisitor.Rows[0]["dateBirth"]);

                                    // As with the annuity, the birth date is moved into the
                                    // current year and compared by day only. A 29 February birth
                                    // date throws here in non-leap years, and that exception is
                                    // swallowed.
                                    dateTimeBirth = new DateTime(DateTime.Now.Year, dateTimeBirth.Month, dateTimeBirth.Day, 0, 0, 0);

                                    if (dateTimeBirth.Date == DateTime.Now.Date)
                                    {
                                        NeedToSendEmailsVisitors(dtAlerts.Rows[z], DateTime.Now, "", "", "", "", "");
                                    }
                                }
                            }
                            catch
                            {
                            }

                            DbMethods.UpdateVisitorsAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), datetimeOccurenceDate);
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMonthlyPayment)
                        {
                            try
                            {
                                DataTable dtVisitor = DbMethods.getVisitor(idVisitors);

                                if (dtVisitor != null && dtVisitor.Rows.Count > 0)
                                {
                                    DateTime dtMonthlyPayment = Convert.ToDateTime(dtVisitor.Rows[0]["monthlyPayment"]);
                                    int extraDays = Convert.ToInt32(dtAlerts.Rows[z]["properties"]);

                                    // The email goes out a set number of days before the payment
                                    // date, that number being taken from properties. For example,
                                    // monthlyPayment of 10 May with properties 3 gives 7 May, and
                                    // only an exact date match on that day queues the message.
                                    dtMonthlyPayment = dtMonthlyPayment.AddDays(-extraDays);

                                    if (dtMonthlyPayment.Date == DateTime.Now.Date)
                                    {
                                        NeedToSendEmailsVisitors(dtAlerts.Rows[z], DateTime.Now, "", "", "", "", "");
                                    }
                                }
                            }
                            catch
                            {
                            }

                            DbMethods.UpdateVisitorsAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), datetimeOccurenceDate);
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeUntrainedDays)
                        {
                            try
                            {
                                // A non-numeric properties value throws here. The catch swallows
                                // it, and the row is stamped without any email being queued.
                                int untrainedDays = Convert.ToInt32(dtAlerts.Rows[z]["properties"]);

                                // The window starts at midnight properties days ago and ends at
                                // 23:59:59 yesterday, so today's movements never count. For
                                // example, on the 15th with properties 7, the window runs from the
                                // 8th at 00:00 to the 14th at 23:59:59.
                                DateTime dtMinDate = DateTime.Now.AddDays(-untrainedDays);
                                dtMinDate = new DateTime(dtMinDate.Year, dtMinDate.Month, dtMinDate.Day, 0, 0, 0);

                                DateTime dtMaxDate = DateTime.Now.AddDays(-1);
                                dtMaxDate = new DateTime(dtMaxDate.Year, dtMaxDate.Month, dtMaxDate.Day, 23, 59, 59);

                                DataTable dtMoviments = DbMethods.getVisitorMoviments(idVisitors, dtMinDate, dtMaxDate);

                                // A null result is treated as unknown rather than as "no
                                // movements". Only an empty table queues the email.
                                if (dtMoviments != null)
                                {
                                    if (dtMoviments.Rows.Count == 0)
                                    {
                                        NeedToSendEmailsVisitors(dtAlerts.Rows[z], DateTime.Now, "", "", "", "", "");
                                    }
                                }
                            }
                            catch
                            {
                            }

                            DbMethods.UpdateVisitorsAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), datetimeOccurenceDate);
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeScheduleFailure)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeFixedScheduleFailure)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeLate)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMovimentMissing)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeMovementsTasksToBeApproved)
                        {
                            DbMethods.UpdateEmployeesAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), DateTime.Now.AddYears(1));
                        }
                    }
                    else
                    {
                        // Rows whose schedule said not to run still get today's 04:00 stamp, the
                        // same value the visitor checks write.
                        DbMethods.UpdateVisitorsAlertsLastProcess(dtAlerts.Rows[z]["idVisitorsAlerts"].ToString(), datetimeOccurenceDate);
                    }
                }
            }
            catch (Exception ex)
            {
                // The log prefix is ClientId only when UseCloud is set, so messages from several
                // clients can be told apart.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error process alerts: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// drAlert must supply the employee contact columns (encrypted), the sendTo* flags, the
        /// four subject and body templates, idEmployeesAlerts and mergeEmailsIntoOne. The optional
        /// strings are only substituted into the templates. With sendEmailScheduleFailure false,
        /// superior and specific emails are not queued. Their content is instead merged into row 0
        /// of _dtEmployeesMissingSchedule. That table must already hold a row with
        /// idEmployeesAlerts, subject, body and emails columns; otherwise the index throws and the
        /// error is logged.
        /// </summary>
        void NeedToSendEmails(System.Data.DataRow drAlert, DateTime occurrenceDate, string movimentFailure = "", string alertLimit = "", string hoursTotal = "", string daysTotal = "",
            string attachPath = "", bool checkOnlyEmail = false, bool checkEmailSendOnDate = false, string documentType = "", bool sendEmailScheduleFailure = true, string deviceName = "", 
            string lateTotalTime = "")
        {
            try
            {
                string idEmployees = drAlert["idEmployees"].ToString();
                string employeeNumber = drAlert["employeeNumber"].ToString();
                string employeeName = drAlert["employeeName"].ToString();
                // The employee's own contact values are stored encrypted and decrypted here. Any
                // value shorter than six characters after decryption counts as absent, and the
                // matching personal field is used instead.
                string companyEmail = global::track.domain.Helpers.CryptorEngine.Decrypt(drAlert["companyEmail"].ToString());

                if (string.IsNullOrEmpty(companyEmail) || companyEmail.Length < 6)
                {
                    companyEmail = global::track.domain.Helpers.CryptorEngine.Decrypt(drAlert["personalEmail"].ToString());
                }

                string department = drAlert["department"].ToString();
                string companyMobilePhone = global::track.domain.Helpers.CryptorEngine.Decrypt(drAlert["companyMobilePhone"].ToString());

                if (string.IsNullOrEmpty(companyMobilePhone) || companyMobilePhone.Length < 6)
                {
                    companyMobilePhone = global::track.domain.Helpers.CryptorEngine.Decrypt(drAlert["personalMobilePhone"].ToString());
                }

                string companyPhone = global::track.domain.Helpers.CryptorEngine.Decrypt(drAlert["companyPhone"].ToString());

                if (string.IsNullOrEmpty(companyPhone) || companyPhone.Length < 6)
                {
                    companyPhone = global::track.domain.Helpers.CryptorEngine.Decrypt(drAlert["personalHousePhone"].ToString());
                }

                // One subject and one body are rendered from the employee templates and shared by
                // both channels. The SMS receives only the body text.
                if ((System.Convert.ToBoolean(drAlert["sendToEmployees"])) ||
                    (System.Convert.ToBoolean(drAlert["sendToEmployeesSMS"])))
                {
                    //send to employees
                    string newSubject = TemplateHelper.ReplaceStringTemplates(null, drAlert["employeesSubjectTemplate"].ToString(), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, 
                        documentType, null, "", "", deviceName, "", TimetrackPortalURL, lateTotalTime, "", companyEmail, department, employeeNumber, companyMobilePhone, employeeName, companyPhone, "");
                    string newBody = TemplateHelper.ReplaceStringTemplates(null, drAlert["employeesBodyTemplate"].ToString(), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, 
                        documentType, null, "", "", deviceName, "", TimetrackPortalURL, lateTotalTime, "", companyEmail, department, employeeNumber, companyMobilePhone, employeeName, companyPhone, "");

                    // The fallback personal email, already decrypted above, is only used if it
                    // also reaches six characters. Otherwise no employee email is queued.
                    if (System.Convert.ToBoolean(drAlert["sendToEmployees"]))
                    {
                        if (!string.IsNullOrEmpty(companyEmail) && companyEmail.Length >= 6)
                        {
                            DbMethods.AddAlertsEmail(drAlert["idEmployeesAlerts"].ToString(), companyEmail, newSubject, newBody, attachPath, checkOnlyEmail, 
                                checkEmailSendOnDate, Convert.ToBoolean(drAlert["mergeEmailsIntoOne"]));
                        }
                    }

                    if (System.Convert.ToBoolean(drAlert["sendToEmployeesSMS"]))
                    {
                        if (!string.IsNullOrEmpty(companyMobilePhone) && companyMobilePhone.Length >= 6)
                        {
                            DbMethods.AddAlertsSMS(drAlert["idEmployeesAlerts"].ToString(), companyMobilePhone, newBody, checkEmailSendOnDate);
                        }
                    }
                }

                //send to superior
                if ((Convert.ToBoolean(drAlert["sendToSuperior"])) ||
                    (Convert.ToBoolean(drAlert["sendToSuperiorSMS"])))
                {
                    // Superiors are looked up only when one of the two superior flags is set. If
                    // no superior rows come back, neither superior email nor superior SMS is
                    // produced.
                    DataTable dtEmployeeSuperior = DbMethods.GetEmployeeSuperior(idEmployees);

                    if (dtEmployeeSuperior != null && dtEmployeeSuperior.Rows.Count > 0)
                    {
                        string newSubject = TemplateHelper.ReplaceStringTemplates(null, drAlert["superiorSubjectTemplate"].ToString(), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal,
                            documentType, null, "", "", deviceName, "", TimetrackPortalURL, lateTotalTime, "", companyEmail, department, employeeNumber, companyMobilePhone, employeeName, companyPhone, "");
                        // The superior templates receive the same employee data as the employee
                        // templates, so a superior message describes the employee it concerns.
                        string newBody = TemplateHelper.ReplaceStringTemplates(null, drAlert["superiorBodyTemplate"].ToString(), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal,
                            documentType, null, "", "", deviceName, "", TimetrackPortalURL, lateTotalTime, "", companyEmail, department, employeeNumber, companyMobilePhone, employeeName, companyPhone, "");

                        string superiorEmail = "";

                        // Each row supplies an idEmployeesSuperior whose details are loaded
                        // separately. Superiors whose details are not found are skipped without
                        // stopping the loop.
                        for (int i = 0; i < dtEmployeeSuperior.Rows.Count; i++)
                        {
                            DataTable dtEmployeeSuperiorDetails = DbMethods.getEmployee(dtEmployeeSuperior.Rows[i]["idEmployeesSuperior"].ToString(), true);

                            if (dtEmployeeSuperiorDetails != null && dtEmployeeSuperiorDetails.Rows.Count > 0)
                            {
                                if (System.Convert.ToBoolean(drAlert["sendToSuperior"]))
                                {
                                    // A superior's email is read as stored, with the same
                                    // six-character fallback to personalEmail used for the
                                    // employee.
                                    string sEmailSuperior = dtEmployeeSuperiorDetails.Rows[0]["companyEmail"].ToString();

                                    if (sEmailSuperior == "" || sEmailSuperior.Length < 6)
                                    {
                                        sEmailSuperior = dtEmployeeSuperiorDetails.Rows[0]["personalEmail"].ToString();
                                    }

                                    if (sEmailSuperior != "" && sEmailSuperior.Length >= 6)
                                    {
                                        superiorEmail += sEmailSuperior + ";";
                                    }
                                }

                                if (System.Convert.ToBoolean(drAlert["sendToSuperiorSMS"]))
                                {
                                    //send to superior sms
                                    string sSuperiorTelefone = dtEmployeeSuperiorDetails.Rows[0]["companyMobilePhone"].ToString();

                                    if (sSuperiorTelefone == "" || sSuperiorTelefone.Length < 6)
                                    {
                                        sSuperiorTelefone = dtEmployeeSuperiorDetails.Rows[0]["personalMobilePhone"].ToString();
                                    }

                                    if (sSuperiorTelefone != "" && sSuperiorTelefone.Length >= 6)
                                    {
                                        DbMethods.AddAlertsSMS(drAlert["idEmployeesAlerts"].ToString(), sSuperiorTelefone, newBody, checkEmailSendOnDate);
                                    }
                                }
                            }
                        }

                        // The combined email is only queued, or merged, when at least one superior
                        // had a usable address.
                        if (superiorEmail != "")
                        {
                            // Normally the combined superior email is queued right away. When
                            // sendEmailScheduleFailure is false, the content is instead folded
                            // into the shared row so that several employees' messages can go out
                            // together.
                            if (sendEmailScheduleFailure)
                            {
                                DbMethods.AddAlertsEmail(drAlert["idEmployeesAlerts"].ToString(), superiorEmail, newSubject, newBody, attachPath, checkOnlyEmail,
                                    checkEmailSendOnDate, Convert.ToBoolean(drAlert["mergeEmailsIntoOne"]));
                            }
                            else
                            {
                                // Only the first alert id and the first subject written to the
                                // shared row are kept. Later calls leave them unchanged and add to
                                // the body and the address list instead.
                                if (_dtEmployeesMissingSchedule.Rows[0]["idEmployeesAlerts"].ToString() == "")
                                {
                                    _dtEmployeesMissingSchedule.Rows[0]["idEmployeesAlerts"] = drAlert["idEmployeesAlerts"].ToString();
                                }

                                if (_dtEmployeesMissingSchedule.Rows[0]["subject"].ToString() == "")
                                {
                                    _dtEmployeesMissingSchedule.Rows[0]["subject"] = newSubject;
                                }

                                // Each employee's body is appended, followed by two HTML line
                                // breaks, so the merged body reads as a sequence of separate
                                // messages. The null-conditional guards a DBNull body only in that
                                // it turns into an empty string.
                                _dtEmployeesMissingSchedule.Rows[0]["body"] = _dtEmployeesMissingSchedule.Rows[0]["body"]?.ToString() + newBody + "<br/><br/>";

                                // The joined list ends with a semicolon, so splitting it yields an
                                // empty last item. That item is never appended, because every
                                // string contains the empty string.
                                var arrEmails = superiorEmail.Split(';');

                                if (arrEmails.Any())
                                {
                                    foreach (var item in arrEmails)
                                    {
                                        // Duplicates are avoided by a substring test on the
                                        // accumulated address string, not by comparing whole
                                        // addresses.
                                        if (!_dtEmployeesMissingSchedule.Rows[0]["emails"].ToString().Contains(item))
                                        {
                                            _dtEmployeesMissingSchedule.Rows[0]["emails"] = _dtEmployeesMissingSchedule.Rows[0]["emails"]?.ToString() + item + ";";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //send to specific email
                if (drAlert["sendToSpecificEmail"].ToString() != "" || drAlert["sendToSpecificSMS"].ToString() != "")
                {
                    // Fixed recipients use the superior templates when both of them are filled in,
                    // and fall back to the employee templates otherwise. The pair is never mixed:
                    // one template comes from the superior set only if the other does too.
                    string newBody;
                    string newSubject;

                    if (string.IsNullOrEmpty(drAlert["superiorSubjectTemplate"].ToString()) || string.IsNullOrEmpty(drAlert["superiorBodyTemplate"].ToString()))
                    {
                        newSubject = drAlert["employeesSubjectTemplate"].ToString();
                        newBody = drAlert["employeesBodyTemplate"].ToString();
                    }
                    else
                    {
                        newSubject = drAlert["superiorSubjectTemplate"].ToString();
                        newBody = drAlert["superiorBodyTemplate"].ToString();
                    }

                    // If the chosen pair is missing a subject or a body, neither the specific
                    // email nor the specific SMS is produced.
                    if(!string.IsNullOrEmpty(newSubject) && !string.IsNullOrEmpty(newBody))
                    {
                        newSubject = TemplateHelper.ReplaceStringTemplates(null, newSubject, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, 
                            documentType, null, "", "", deviceName, "", TimetrackPortalURL, lateTotalTime, "", companyEmail, department, employeeNumber, companyMobilePhone, employeeName, companyPhone, "");
                        newBody = TemplateHelper.ReplaceStringTemplates(null, newBody, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, 
                            documentType, null, "", "", deviceName, "", TimetrackPortalURL, lateTotalTime, "", companyEmail, department, employeeNumber, companyMobilePhone, employeeName, companyPhone, "");

                        //send to specific email
                        if (drAlert["sendToSpecificEmail"].ToString() != "" && newSubject != "" && newBody != "")
                        {
                            if (sendEmailScheduleFailure)
                            {
                                // Commas in the configured address list become semicolons, so both
                                // separators are accepted. Unlike the other recipients, this email
                                // is queued without the attachment path.
                                DbMethods.AddAlertsEmail(drAlert["idEmployeesAlerts"].ToString(), drAlert["sendToSpecificEmail"].ToString().Replace(',', ';'), newSubject, newBody, "", checkOnlyEmail,
                                    checkEmailSendOnDate, Convert.ToBoolean(drAlert["mergeEmailsIntoOne"]));
                            }
                            else
                            {
                                if (_dtEmployeesMissingSchedule.Rows[0]["idEmployeesAlerts"].ToString() == "")
                                {
                                    _dtEmployeesMissingSchedule.Rows[0]["idEmployeesAlerts"] = drAlert["idEmployeesAlerts"].ToString();
                                }

                                if (_dtEmployeesMissingSchedule.Rows[0]["subject"].ToString() == "")
                                {
                                    _dtEmployeesMissingSchedule.Rows[0]["subject"] = newSubject;
                                }

                                // In this merge path, bodies are separated by two newline
                                // characters, while the superior merge path uses HTML line breaks.
                                _dtEmployeesMissingSchedule.Rows[0]["body"] = _dtEmployeesMissingSchedule.Rows[0]["body"]?.ToString() + newBody + "\n\n";

                                // The same comma-to-semicolon normalization is applied before the
                                // addresses are merged into the shared list. The empty item left
                                // by a trailing separator is again never appended.
                                var arrEmails = drAlert["sendToSpecificEmail"].ToString().Replace(',', ';').Split(';');

                                if (arrEmails.Any())
                                {
                                    foreach (var item in arrEmails)
                                    {
                                        if (!_dtEmployeesMissingSchedule.Rows[0]["emails"].ToString().Contains(item))
                                        {
                                            _dtEmployeesMissingSchedule.Rows[0]["emails"] = _dtEmployeesMissingSchedule.Rows[0]["emails"]?.ToString() + item + ";";
                                        }
                                    }
                                }
                            }
                        }

                        //send to specific sms
                        if (drAlert["sendToSpecificSMS"].ToString() != "")
                        {
                            // SMS numbers are split on semicolons only. Empty entries, such as the
                            // one after a trailing semicolon, are skipped. No length check is made
                            // on these numbers, unlike the employee and superior numbers.
                            var arrSpecificSMS = drAlert["sendToSpecificSMS"].ToString().Split(';');

                            for (int b = 0; b < arrSpecificSMS.Length; b++)
                            {
                                if (arrSpecificSMS[b] != "")
                                {
                                    DbMethods.AddAlertsSMS(drAlert["idEmployeesAlerts"].ToString(), arrSpecificSMS[b], newBody, checkEmailSendOnDate);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception at any step stops the remaining recipients for this alert. Entries
                // already queued before the failure stay queued.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error process alerts: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Only the email to the visitor is handled. The visitor's database row is passed to the
        /// template helper so its fields can fill the templates, and the employee-specific template
        /// arguments are left empty. The entry is keyed by idVisitorsAlerts, not by an employee
        /// alert id.
        /// </summary>
        void NeedToSendEmailsVisitors(System.Data.DataRow drAlert, DateTime occurrenceDate, string movimentFailure, string alertLimit, string hoursTotal, string daysTotal,
            string attachPath)
        {
            try
            {
                string idVisitor = drAlert["idVisitors"].ToString();

                // If the visitor row cannot be found, no message is built, even when the calling
                // check had already decided to send.
                DataTable dtVisitor = DbMethods.getVisitor(idVisitor);

                if (dtVisitor != null && dtVisitor.Rows.Count > 0)
                {
                    if ((System.Convert.ToBoolean(drAlert["sendToEmployees"])))
                    {
                        string newSubject = TemplateHelper.ReplaceStringTemplates(null, drAlert["employeesSubjectTemplate"].ToString(), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal,
                            "", dtVisitor.Rows[0], "", "", "", "", TimetrackPortalURL, "", "", "", "", "", "", "", "", "");
                        string newBody = TemplateHelper.ReplaceStringTemplates(null, drAlert["employeesBodyTemplate"].ToString(), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal,
                            "", dtVisitor.Rows[0], "", "", "", "", TimetrackPortalURL, "", "", "", "", "", "", "", "", "");

                        // The address comes straight from the visitor row. As elsewhere, fewer
                        // than six characters counts as absent.
                        string email = dtVisitor.Rows[0]["email"].ToString();

                        if (email != "" && email.Length >= 6)
                        {
                            // The checkOnlyEmail and checkEmailSendOnDate arguments are fixed to
                            // false for visitor alerts. Only the merge flag comes from the alert
                            // row.
                            DbMethods.AddAlertsEmail(drAlert["idVisitorsAlerts"].ToString(), email, newSubject, newBody, attachPath, false, false, Convert.ToBoolean(drAlert["mergeEmailsIntoOne"]));
                        }
                    }

                    //send to superior
                    if ((Convert.ToBoolean(drAlert["sendToSuperior"])))
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error process alerts: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Reads the access-report rows from _dtAccessReport and groups them by the
        /// sendToSpecificEmail address. For each address, it writes one workbook of the covered
        /// employees' access movements into SaveReportsFiles, then queues one email with that file
        /// attached. Subject, body and alert id come from the first row of the group.
        /// </summary>
        void ProcessAccessReport()
        {
            try
            {
                // Without a target folder, no report file can be written, so the whole run is
                // skipped and logged at debug level.
                if (SaveReportsFiles == "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " saveReportFiles is not defined");
                    return;
                }

                // A DBNull address becomes an empty string here. It therefore forms its own group,
                // which the ISNULL filter below matches again.
                List<string> lstEmails = new List<string>();

                for (int z = 0; z < _dtAccessReport.Rows.Count; z++)
                {
                    if (!lstEmails.Contains(_dtAccessReport.Rows[z]["sendToSpecificEmail"].ToString()))
                    {
                        lstEmails.Add(_dtAccessReport.Rows[z]["sendToSpecificEmail"].ToString());
                    }
                }

                // The interval runs from yesterday at 00:00 to today at 23:59:59, covering two
                // calendar days. For example, a run on the 10th covers the 9th at 00:00 to the
                // 10th at 23:59:59.
                DateTime datetimeFromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                datetimeFromDate = datetimeFromDate.AddDays(-1);
                DateTime datetimeToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

                // One table is reused for every recipient and cleared at the start of each group.
                // Its six text columns become the worksheet's header row.
                DataTable dt = new DataTable();
                dt.Columns.Add("Número", typeof(string));
                dt.Columns.Add("Nome", typeof(string));
                dt.Columns.Add("Departamento", typeof(string));
                dt.Columns.Add("Data", typeof(string));
                dt.Columns.Add("Hora", typeof(string));
                dt.Columns.Add("Terminal", typeof(string));


                for (int z = 0; z < lstEmails.Count; z++)
                {
                    // File names carry a timestamp to the second. The one-second pause means
                    // consecutive recipients' workbooks get different names instead of overwriting
                    // each other.
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch { }

                    dt.Rows.Clear();

                    // Single quotes in the address are doubled so the value stays a valid string
                    // literal in the DataTable filter expression. Because every address in
                    // lstEmails came from this table, the selection always returns at least one
                    // row.
                    System.Data.DataRow[] dr = _dtAccessReport.Select(string.Format("ISNULL(sendToSpecificEmail, '') = '{0}' ", lstEmails[z].Replace("'", "''")));

                    foreach (System.Data.DataRow drDr in dr)
                    {
                        var arrUserOptions = drDr["report"].ToString().Split('|');
                        string filterDepartments = "";

                        if (arrUserOptions.Length > 1)
                        {
                            var arrDepartments = arrUserOptions[1].Split(';');

                            foreach (var itemDepartment in arrDepartments)
                            {
                                if (itemDepartment != "")
                                {
                                    if (filterDepartments != "")
                                    {
                                        filterDepartments += ", ";
                                    }

                                    filterDepartments += string.Format("'{0}'", itemDepartment);
                                }
                            }
                        }

                        // Movements are fetched per report row by idEmployees. Several rows in the
                        // same group all add their movements to the same sheet.
                        DataTable dtAccessMovimentsFrominterval = DbMethods.GetAccessMovimentsFrominterval(drDr["idEmployees"].ToString(), datetimeFromDate, datetimeToDate);

                        if (dtAccessMovimentsFrominterval != null && dtAccessMovimentsFrominterval.Rows.Count > 0)
                        {
                            for (int c = 0; c < dtAccessMovimentsFrominterval.Rows.Count; c++)
                            {
                                string emplnoString = dtAccessMovimentsFrominterval.Rows[c]["number"].ToString();
                                string emplname = dtAccessMovimentsFrominterval.Rows[c]["name"].ToString();
                                string depname = dtAccessMovimentsFrominterval.Rows[c]["depName"].ToString();
                                DateTime authDateTime = Convert.ToDateTime(dtAccessMovimentsFrominterval.Rows[c]["date"]);
                                string terminalValue = dtAccessMovimentsFrominterval.Rows[c]["deviceName"].ToString();

                                // Date and time are written as separate text cells in yyyy-MM-dd
                                // and HH:mm:ss form, not as Excel date values.
                                dt.Rows.Add(emplnoString, emplname, depname, authDateTime.ToString("yyyy-MM-dd"), authDateTime.ToString("HH:mm:ss"), terminalValue);
                            }
                        }
                    }

                    // A workbook is written even when no movements were found, in which case the
                    // sheet holds only the headers.
                    ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook();
                    wb.Worksheets.Add(dt, "Movimentos de acesso");

                    // The file goes directly under SaveReportsFiles with a backslash separator,
                    // named from the current local time.
                    string fileName = SaveReportsFiles + "\\" + "Relatorio_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx";
                    wb.SaveAs(fileName);

                    // The templates are sent as stored, with no placeholder substitution, and only
                    // the first row's values are used for the whole group.
                    string newSubject = dr[0]["superiorSubjectTemplate"].ToString();
                    string newBody = dr[0]["superiorBodyTemplate"].ToString();
                    string emailAddress = lstEmails[z];

                    // The group with an empty address still produces a workbook on disk, but no
                    // email is queued for it.
                    if (emailAddress != "")
                    {
                        DbMethods.AddAlertsEmail(dr[0]["idEmployeesAlerts"].ToString(), emailAddress, newSubject, newBody, fileName, false,
                            false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the run for the remaining recipients, though workbooks and
                // emails already created stay in place. Only the exception itself is logged, with
                // the optional client prefix.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex);
            }
        }
    }
}
