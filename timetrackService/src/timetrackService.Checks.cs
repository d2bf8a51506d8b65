/*
 * Runs the service's periodic checks against the database and outside services. ProcessPDFs builds
 * one time report per superior from _dtEmployeesReport, exports it to an .xlsx file and queues an
 * alert email that carries the file. CheckEmails and CheckSMS send pending alert emails and SMS,
 * with an hour-of-day gate and, for SMS, licence quotas; CheckSMS also records delivery
 * confirmations and incoming replies. The other checks run maintenance tasks in fixed hour windows
 * or behind flags. Every method catches its own exceptions and logs them with a ClientId prefix
 * when UseCloud is set, so one failing check does not stop the others.
 */
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Threading;
using track.application.Helpers;
using track.application.Logic;
using track.infrastructure.logging;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.export;
using track.application.Reporting;
using track.infrastructure.reporting.XtraReports;
using track.infrastructure.notifications;
using track.composition;

namespace time.track
{
    partial class timetrackService
    {
        /// <summary>
        /// Reads the report type only from the first row of _dtEmployeesReport and applies it to
        /// every superior, then works out one date window for the whole run. For each distinct
        /// idSuperior it queries the report data, sorts it, builds an XtraReport and, when
        /// SaveReportsFiles is set, exports the report and queues an alert email for the recipients
        /// configured on that superior's first row. An empty _dtEmployeesReport gives no superiors,
        /// so nothing is produced.
        /// </summary>
        private void ProcessPDFs()
        {
            try
            {
                // Holds the distinct idSuperior values in the order they first appear, so
                // superiors are processed in table order.
                System.Collections.Generic.List<string> listSuperiors = new System.Collections.Generic.List<string>();
                // Stays 1 when the first row's value cannot be parsed, because the catch below
                // only logs the error.
                int reportType = 1;

                for (int i = 0; i < _dtEmployeesReport.Rows.Count; i++)
                {
                    if (i == 0)
                    {
                        try
                        {
                            string rep = _dtEmployeesReport.Rows[i]["report"].ToString();
                            // Only one trailing semicolon is removed. For example, "2;" becomes
                            // "2" and gives type 2, while "2;3" makes Convert throw and leaves the
                            // type at 1.
                            if (rep.EndsWith(";"))
                                rep = rep.Remove(rep.Length - 1);
                            reportType = Convert.ToInt32(rep);
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex);
                        }
                    }

                    if (!listSuperiors.Contains(_dtEmployeesReport.Rows[i]["idSuperior"].ToString()))
                    {
                        listSuperiors.Add(_dtEmployeesReport.Rows[i]["idSuperior"].ToString());
                    }
                }

                //Dias Anterior
                DateTime dateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                // The default window is the seven days ending yesterday. Run on the 10th, it
                // covers the 3rd at 00:00:00 to the 9th at 23:59:59. Any type without a case
                // below, such as 5, keeps this window.
                dateFrom = dateFrom.AddDays(-7);
                DateTime dateTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                dateTo = dateTo.AddDays(-1);
                switch (reportType)
                {
                    // Types 1, 4 and 6 cover yesterday only, from 00:00:00 to 23:59:59.
                    case 1:
                    case 4:
                    case 6:
                        {
                            dateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            dateFrom = dateFrom.AddDays(-1);
                            dateTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            dateTo = dateTo.AddDays(-1);
                        }
                        break;
                    // Type 2 sets again the same seven-day window as the default.
                    case 2:
                        {
                            dateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            dateFrom = dateFrom.AddDays(-7);
                            dateTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            dateTo = dateTo.AddDays(-1);
                        }
                        break;
                    // Type 3 goes back one month from yesterday. Run on the 10th of a month, it
                    // covers the 9th of the previous month to the 9th of this month. AddMonths
                    // clamps the day, so a run on 31 March starts on 28 or 29 February.
                    case 3:
                        {
                            dateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            dateFrom = dateFrom.AddDays(-1).AddMonths(-1);
                            dateTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            dateTo = dateTo.AddDays(-1);
                        }
                        break;
                }

                // These tables are created once and passed by ref to ConsultData for every
                // superior; only dtReport and dtReportGrouped are cleared at the start of each
                // pass.
                System.Data.DataTable dtReport = new System.Data.DataTable();
                System.Data.DataTable dtReportEmplComparation = new System.Data.DataTable();
                System.Data.DataTable dtReportGrouped = new System.Data.DataTable();
                System.Data.DataTable dtReportEmplComparationGrouped = new System.Data.DataTable();
                System.Data.DataTable dtMensalReport = new System.Data.DataTable();
                System.Data.DataTable dtMensalReportHours = new System.Data.DataTable();
                System.Data.DataTable dtReportAllEmployees = new System.Data.DataTable();
                System.Data.DataTable dtReportEmployeesRemarks = new System.Data.DataTable();
                System.Data.DataTable dtReportContinentAmerica = new System.Data.DataTable();
                System.Data.DataTable dtMensalReportEnviaInfo = new System.Data.DataTable();
                System.Data.DataTable dtReportAdditional = new System.Data.DataTable();

                for (int i = 0; i < listSuperiors.Count; i++)
                {
                    try
                    {
                        // Pauses one second before each superior. The empty catch keeps an
                        // interrupted sleep from ending the loop.
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch { }

                    dtReport.Rows.Clear();                
                    dtReportGrouped.Rows.Clear();
                    // Selects this superior's rows. Their first row later supplies the email
                    // templates, the send flags and the idEmployeesAlerts for the queued email.
                    var rowsFilter = _dtEmployeesReport.Select(string.Format(@"idSuperior = '{0}' ", listSuperiors[i]));
                    System.Collections.ArrayList listEmpls = new System.Collections.ArrayList();
                    for (int j = 0; j < rowsFilter.Length; j++)
                    {
                        // Collects the employee ids as strings, which is the form ConsultData
                        // takes.
                        listEmpls.Add(rowsFilter[j]["idEmployees"].ToString());
                    }

                    AppLog.Log.Debug(string.Format(@"{0} Process report {1}, on dates {2} and {3} to superior {4} ", UseCloud ? ClientId : "", reportType, DateTimeHelper.DateTimeToString(dateFrom), DateTimeHelper.DateTimeToString(dateTo), listSuperiors[i]));

                    DataTable dtResult;
                    DataTable dtResultGrouped;
                    // Hour-package reports are skipped for every superior while UseHourPackage is
                    // off. Ids that do not parse as a Guid are dropped without logging.
                    if (reportType == 6)
                    {
                        if (!Logic.Parameters.ParametersDto.UseHourPackage)
                            continue;

                        var employeeIds = new System.Collections.Generic.List<Guid>();
                        for (int idx = 0; idx < listEmpls.Count; idx++)
                        {
                            Guid employeeId;
                            if (Guid.TryParse(listEmpls[idx]?.ToString(), out employeeId))
                            {
                                employeeIds.Add(employeeId);
                            }
                        }

                        var queryResult = HourPackagePortalReportQueries.ConsultEmployeesDayResumeWithPackageHours(Logic, employeeIds, dateFrom, dateTo, false);
                        // The copies give the sort and the report their own tables, separate from
                        // the query result.
                        dtResult = queryResult.ReportResult.Copy();
                        dtResultGrouped = queryResult.ReportSelectedEmployees.Copy();
                    }
                    else
                    {
                        // Every type other than 6 goes through the general query. Types 1, 2 and 3
                        // use the detail and grouped tables it returns, type 4 switches to the
                        // monthly tables below, and any other type also keeps the detail tables.
                        logicReportGeneral.ConsultData(Logic, listEmpls, dateFrom, dateTo, Logic.Parameters.ParametersDto.ShowAbsencesColor,
                            false, false, false, false, false, ref dtReport, ref dtReportEmplComparation, ref dtMensalReportEnviaInfo, ref dtReportContinentAmerica,
                            ref dtMensalReport, ref dtReportGrouped, ref dtReportEmplComparationGrouped, ref dtReportAllEmployees,
                            ref dtReportEmployeesRemarks, ref dtMensalReportHours, ref dtReportAdditional,
                            false, false, false, false, false, false, false, false, false, false);

                        dtResult = dtReport.Copy();
                        dtResultGrouped = dtReportGrouped.Copy();

                        if (reportType == 1 || reportType == 2 || reportType == 3)
                        {
                        }
                        else if (reportType == 4)
                        {
                            dtResult = dtMensalReport.Copy();
                            dtResultGrouped = dtMensalReportHours.Copy();
                        }

                    }


                    // A superior gets no file and no email unless both the detail and the grouped
                    // tables have rows.
                    if (dtResult.Rows.Count > 0 && dtResultGrouped.Rows.Count > 0)
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Report has data to process");

                        DataView dv = dtResult.DefaultView;
                        // The sort needs a "number" column. If a table lacks it, DataView throws,
                        // and the outer catch then ends the run for all remaining superiors.
                        dv.Sort = "number asc";
                        DataTable sortedDT = dv.ToTable();
                        dtResult = sortedDT.Copy();

                        string filePath = "";
                        if (SaveReportsFiles != "")
                        {
                            // The name carries a timestamp to the second. Because each pass begins
                            // with the one-second pause, files from consecutive superiors normally
                            // get different names. Type 6 files get a separate prefix.
                            filePath = SaveReportsFiles + "\\" + @"Relatorio_" + System.DateTime.Now.ToString(@"yyyyMMdd_HHmmss") + @".xlsx";
                            if (reportType == 6)
                            {
                                filePath = SaveReportsFiles + "\\" + @"Relatorio_Bolsa_Horas_" + System.DateTime.Now.ToString(@"yyyyMMdd_HHmmss") + @".xlsx";
                            }
                        }

                        // Type 6 is rendered with the hour-package report class and all other
                        // types with the general one; each receives the grouped table and a
                        // further copy of the sorted detail table.
                        if (reportType == 6)
                        {
                            var emplDayResumeMovsWithPackageHoursXtraReport = new EmplDayResumeMovsWithPackageHoursXtraReport(Logic);
                            emplDayResumeMovsWithPackageHoursXtraReport.addData(dtResultGrouped, dtResult.Copy(), dateFrom, dateTo, "", "", false);

                            // With SaveReportsFiles empty, the report is built but not exported,
                            // and no email is queued below.
                            if (SaveReportsFiles != "")
                            {
                                emplDayResumeMovsWithPackageHoursXtraReport.ExportToXlsx(filePath);
                            }
                        }
                        else
                        {
                            var emplDayResumeMovsXtraReport = new EmplDayResumeMovsXtraReport(Logic);
                            emplDayResumeMovsXtraReport.addData(dtResultGrouped, dtResult.Copy(), dateFrom, dateTo, "", false, false);

                            if (SaveReportsFiles != "")
                            {
                                emplDayResumeMovsXtraReport.ExportToXlsx(filePath);
                            }
                        }

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Save file to folder " + SaveReportsFiles + " ");

                        if (SaveReportsFiles != "")
                        {
                            string subject = rowsFilter[0]["superiorSubjectTemplate"].ToString();
                            string body = rowsFilter[0]["superiorBodyTemplate"].ToString();

                            string sendTo = "";

                            // The company email is used when it has at least 6 characters,
                            // otherwise the personal one, and the result is kept only if it has
                            // more than 5 characters. A 5-character address from both fields
                            // therefore adds no recipient.
                            if (Convert.ToBoolean(rowsFilter[0]["sendToSuperior"]))
                            {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Need to send to superior ");
                                DataTable dtEmpl = DbMethods.getEmployee(listSuperiors[i], true);
                                if (dtEmpl != null && dtEmpl.Rows.Count > 0)
                                {
                                    string email = dtEmpl.Rows[0]["companyEmail"].ToString();
                                    if (email == "" || email.Length < 6)
                                        email = dtEmpl.Rows[0]["personalEmail"].ToString();
                                    if (email != "" && email.Length > 5)
                                        sendTo += email + ";";
                                }
                            }
                            // Recipients are built as a semicolon-terminated list, for example
                            // "superior;specific;".
                            if (rowsFilter[0]["sendToSpecificEmail"].ToString() != "")
                            {
                                sendTo += rowsFilter[0]["sendToSpecificEmail"].ToString() + ";";
                            }

                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " Emails to send: " + sendTo + " ");

                            if (sendTo != "")
                            {
                                // Queues the email with the exported file as its attachment. This
                                // is skipped when neither the superior nor a specific address
                                // produced a recipient.
                                DbMethods.AddAlertsEmail(rowsFilter[0]["idEmployeesAlerts"].ToString(), sendTo, subject, body, filePath, false, false, false);
                            }
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                // The whole loop sits inside this one catch, so an error for one superior stops
                // every superior after it.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error in worker send email: ", ex);
            }
        }


        /// <summary>
        /// Goes through the pending alert emails and decides for each row whether it may go out
        /// now. Rows that pass are sent, unless attachments are turned off, and are then marked
        /// with the current time. Rows that do not pass are left unmarked here.
        /// </summary>
        private void CheckEmails()
        {
            try
            {
                DataTable dt = DbMethods.getEmailsToSend();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    bool send = false;

                    // A null flag makes Convert.ToBoolean throw, and the outer catch then skips
                    // every remaining row.
                    bool onlyOnScheduleTime = Convert.ToBoolean(dt.Rows[i]["onlySendOnScheduledTime"]);

                    if (onlyOnScheduleTime)
                    {
                        // Scheduled rows are decided only by NeedToExecute, so the 8 o'clock rule
                        // below does not apply to them.
                        send = NeedToExecute(dt.Rows[i], DateTime.Now);
                    }
                    else
                    {
                        // From 08:00 onward every unscheduled row is sent. Before 08:00 only the
                        // alert types listed below go out, and the rest wait for a later pass.
                        if (DateTime.Now.Hour >= 8)
                        {
                            send = true;
                        }
                        else
                        {
                            try
                            {
                                //alarms from hardware send outside from 8 hour to 1 hours later
                                if (dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeAccessOnUnauthorizedDoors.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeVisitorRegister.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeImmediateLate.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeNetworkFailure.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeTemperature.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeImmediateWhenMovementsOutsideSchedule.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeImmediateWhenMissingMovementsOnSchedule.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeDocumentsEnding.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypePackageHoursAvailable.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeReportsAvailaible.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeDocumentsNotFilled.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeInfoOfSchedule.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeEntryExitDependencies.ToString())
                                {
                                    send = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex);
                            }
                        }
                    }
                    
                    
                    if (send)
                    {
                        bool sendEmail = true;
                        // With SendAttachEmails off, a row that has an attachment is not sent but
                        // is still marked as done below, so it is not offered again by this path.
                        if (!SendAttachEmails)
                        {
                            if (dt.Rows[i]["attachPath"].ToString() != "")
                            {
                                sendEmail = false;
                            }
                        }

                        if (sendEmail)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " SendEmail");
                            // The email settings are rebuilt from the current parameters for each
                            // email.
                            EmailConfig emailConfig = EmailConfigFactory.FromParameters(Logic.Parameters.ParametersDto);
                            EmailSendService.SendAlertEmail(emailConfig,
                            dt.Rows[i]["subjecToSend"].ToString(), dt.Rows[i]["bodyToSend"].ToString(),
                            dt.Rows[i]["emailsToSend"].ToString(), dt.Rows[i]["attachPath"].ToString(), TimetrackPortalURL);
                        }
                        // Runs after the send call returns, including when the attachment rule
                        // held the email back. If the send throws, the row is not marked.
                        DbMethods.UpdateAlertsEmail(dt.Rows[i]["idAlertsEmail"].ToString(), DateTime.Now);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error sendEmails: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Works in four phases: pending alert SMS under the licence quotas, delivery confirmations
        /// for manual and alert SMS, pending manual SMS under the same quotas, and, when enabled,
        /// incoming messages. Each phase reads its rows again with its own query.
        /// </summary>
        private void CheckSMS()
        {
            // A single message id is passed by ref to every SendSMS call. Only the manual-SMS
            // phase stores it, through UpdateManualSMS.
            int msgOutId = 0;
            try
            {
                DataTable dt = DbMethods.GetSMSToSend();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The licence is loaded only when alert SMS are pending. If UpdateLicence
                    // reports a change, the licence info is read again.
                    time.track.framework.Licence licence = new time.track.framework.Licence();
                    var info = licence.GetLicenceInfo("Service");
                    if (licence.UpdateLicence(timetrackService.GetCurrentDirectory()))
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " licence updated");
                        info = licence.GetLicenceInfo("Service");
                    }
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " numberOfSMS available: " + licence.NumberSms.ToString());

                    if (UseCloud)
                    {
                        info = licence.GetLicenceInfoCloud(ClientId, Logic, "Service");
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " numberOfSMS CLOUD available: " + licence.NumberSMSCloud.ToString());
                    }

                    

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        bool send = false;
                        // The sent total is read again for every row rather than once. When it has
                        // reached NumberSms, or NumberSMSCloud in cloud mode, the row is deleted
                        // instead of deferred. For example, a total of 100 against a limit of 100
                        // deletes the row.
                        int totSMS = DbMethods.GetTotalOfSMSSended();

                        if (totSMS >= licence.NumberSms)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " No SMS from licence available");
                            DbMethods.DeleteAlertsSMS(dt.Rows[i]["idAlertsSMS"].ToString());
                            continue;
                        }

                        if (UseCloud)
                        {
                            if (totSMS >= licence.NumberSMSCloud)
                            {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " No SMS from CLOUD available");
                                DbMethods.DeleteAlertsSMS(dt.Rows[i]["idAlertsSMS"].ToString());
                                continue;
                            }
                        }

                        // Uses the same 8 o'clock rule and alert-type list as the emails, but
                        // there is no scheduled-time option for SMS.
                        if (DateTime.Now.Hour >= 8)
                        {
                            send = true;
                        }
                        else
                        {
                            try
                            {
                                //alarms from hardware send outside from 8 hour to 1 hours later
                                if (dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeAccessOnUnauthorizedDoors.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeVisitorRegister.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeImmediateLate.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeNetworkFailure.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeTemperature.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeImmediateWhenMovementsOutsideSchedule.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeImmediateWhenMissingMovementsOnSchedule.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeDocumentsEnding.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypePackageHoursAvailable.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeReportsAvailaible.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeDocumentsNotFilled.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeInfoOfSchedule.ToString() ||
                                    dt.Rows[i]["idAlertType"].ToString() == global::track.domain.AppIdentifiers.idAlertsTypeEntryExitDependencies.ToString())
                                {
                                    send = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " ", ex);
                            }
                        }

                        if (send)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " SendSMS");
                            // Only a successful send records the message with Licence.AddMessage
                            // and marks the alert row as sent. A failed send leaves the row
                            // unchanged here.
                            if (SmsService.SendSMS(dt.Rows[i]["numberToSend"].ToString(), dt.Rows[i]["messageToSend"].ToString(),
                                ClientSMS, ref msgOutId))
                            {
                                Licence.AddMessage("time Alert SMS", dt.Rows[i]["numberToSend"].ToString(), dt.Rows[i]["messageToSend"].ToString(), ClientSMS);
                                DbMethods.UpdateAlertsSMS(dt.Rows[i]["idAlertsSMS"].ToString(), DateTime.Now);
                            }
                        }
                    }
                }

                //update manual sms pending confirmation

                dt = DbMethods.GetManualSMSPendingConfirmation();
                if (dt!=null && dt.Rows.Count>0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++) 
                    {
                        // Looks up each pending message by its integer id. A null dateSend means
                        // it is not delivered yet, and the row stays pending for a later pass.
                        SmsService.SmsMessageOut smsMessageOut = SmsService.GetMessageOut(Convert.ToInt32(dt.Rows[i]["id"]));
                        if (smsMessageOut.dateSend != null)
                        {
                            DbMethods.UpdateManualSMSConfirmation(dt.Rows[i]["idManualSMS"].ToString(), smsMessageOut.dateSend.Value);
                        }
                    }
                }


                //update alerts sms pending confirmation
                dt = DbMethods.GetAlertsSMSPendingConfirmation();
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        SmsService.SmsMessageOut smsMessageOut = SmsService.GetMessageOut(Convert.ToInt32(dt.Rows[i]["id"]));
                        if (smsMessageOut.dateSend != null)
                        {
                            DbMethods.UpdateAlertsSMSConfirmation(dt.Rows[i]["idAlertsSMS"].ToString(), smsMessageOut.dateSend.Value);
                        }
                    }
                }


                dt = DbMethods.GetManualSMSToSend();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The manual phase loads and updates the licence on its own, separately from
                    // the alert phase.
                    time.track.framework.Licence licence = new time.track.framework.Licence();
                    var info = licence.GetLicenceInfo("Service");
                    if (licence.UpdateLicence(timetrackService.GetCurrentDirectory()))
                    {
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " licence updated");
                        info = licence.GetLicenceInfo("Service");
                    }
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " numberOfSMS available: " + licence.NumberSms.ToString());

                    if (UseCloud)
                    {
                        info = licence.GetLicenceInfoCloud(ClientId, Logic, "Service");
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " numberOfSMS CLOUD available: " + licence.NumberSMSCloud.ToString());
                    }

                    // Manual SMS follow the same quota rule, deleting the row once the limit is
                    // reached, but have no hour restriction.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        int totSMS = DbMethods.GetTotalOfSMSSended();

                        if (totSMS >= licence.NumberSms)
                        {
                            AppLog.Log.Debug((UseCloud ? ClientId : "") + " No SMS from licence available");
                            DbMethods.DeleteManualSMS(dt.Rows[i]["idManualSMS"].ToString());
                            continue;
                        }

                        if (UseCloud)
                        {
                            if (totSMS >= licence.NumberSMSCloud)
                            {
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " No SMS from CLOUD available");
                                DbMethods.DeleteManualSMS(dt.Rows[i]["idManualSMS"].ToString());
                                continue;
                            }
                        }

                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Send manual SMS");
                        if (SmsService.SendSMS(dt.Rows[i]["number"].ToString(), dt.Rows[i]["message"].ToString(),
                            ClientSMS, ref msgOutId))
                        {
                            Licence.AddMessage("time Manual SMS", dt.Rows[i]["number"].ToString(), dt.Rows[i]["message"].ToString(), ClientSMS);
                            DbMethods.UpdateManualSMS(dt.Rows[i]["idManualSMS"].ToString(), DateTime.Now, msgOutId);
                        }
                    }
                }


                // An incoming message is attached as a response to the first manual SMS found for
                // its number and is then marked as processed for ClientSMS.
                if (ProccessReceivedSMS)
                {
                    //load received sms and process
                    System.Collections.Generic.List<SmsService.SmsMessageIn> receivedSMS = SmsService.GetMessagesIn();
                    foreach (SmsService.SmsMessageIn smsMessageIn in receivedSMS)
                    {
                        DataTable dtSMS = DbMethods.GetManualSMSByNumber(smsMessageIn.number);
                        if (dtSMS != null && dtSMS.Rows.Count > 0)
                        {
                            DbMethods.AddManualSMSResponses(dtSMS.Rows[0]["idManualSMS"].ToString(),
                                smsMessageIn.number, smsMessageIn.message, smsMessageIn.createdAt.Value);
                            smsMessageIn.dateProcessed = DateTime.Now;
                            smsMessageIn.client = ClientSMS;
                            SmsService.UpdateMessageIn(smsMessageIn);
                        }
                        else
                        {
                            // Unmatched messages are marked as processed only when they were
                            // created before today. Unmatched messages from today stay open for
                            // later passes.
                            if (smsMessageIn.createdAt.Value < DateTime.Now.Date) //process messages older than today
                            {
                                smsMessageIn.dateProcessed = DateTime.Now;
                                smsMessageIn.client = ClientSMS;
                                SmsService.UpdateMessageIn(smsMessageIn);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error sendSMS: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Returns the folder of the running assembly, always with a trailing backslash. For
        /// example, C:\svc becomes C:\svc\.
        /// </summary>
        public static string GetCurrentDirectory()
        {
            string path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (!path.EndsWith("\\"))
                path = path + "\\";

            return path;
        }

        /// <summary>
        /// Runs the inactive-user update only while the flag is set and the time is from 00:00 to
        /// 00:05, which is six minutes. It runs again on every call that falls inside that window.
        /// </summary>
        private void CheckEmployeesDeleted()
        {
            try
            {
                if (NeedToProcessEmployeesDeleted)
                {
                    if (System.DateTime.Now.Hour == 0)
                    {
                        if (System.DateTime.Now.Minute <= 5)
                        {
                            DbMethods.UpdateInactiveUsersInAccess();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error update employees deleted: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses the same 00:00–00:05 window, with no flag. It syncs the assignments for today and
        /// hands the result to the notifier, passing an empty URL when TimetrackPortalURL is null.
        /// </summary>
        private void CheckPerformanceSurveyAssignments()
        {
            try
            {
                if (System.DateTime.Now.Hour == 0)
                {
                    if (System.DateTime.Now.Minute <= 5)
                    {
                        var sqlResult = Logic.PerformanceSurveyRepository.SyncPerformanceSurveyAssignments(System.DateTime.Today);
                        global::track.composition.Services.PerformanceSurveyAlertNotifier.ProcessSyncResult(Logic, sqlResult, TimetrackPortalURL ?? string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error syncing performance survey assignments: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Re-processes untreated movements when the flag is set. LoadParameters runs once before
        /// the loop, so AutomaticAnalyseMovs reflects the current settings. With automatic analysis
        /// on, movements not classified by hand go through NewMoviment and the others through
        /// CheckMovementsParameters. In every case the movement's AprovmentLevel is then set to 1
        /// and saved.
        /// </summary>
        private void CheckNotTratedMovements()
        {
            try
            {
                if (NeedToProcessNotTratedMoviments)
                {
                    DataTable dtMov = DbMethods.GetMovimentsNotTrated();
                    if (dtMov != null && dtMov.Rows.Count > 0)
                    {
                        AppLog.Log.Info((UseCloud ? ClientId : "") + " Moviments not trated: " + dtMov.Rows.Count.ToString());
                        LoadParameters();
                        for (int i = 0; i < dtMov.Rows.Count; i++)
                        {
                            if (Logic.Parameters.ParametersDto.AutomaticAnalyseMovs)
                            {
                                if (!Convert.ToBoolean(dtMov.Rows[i]["manualyClassified"]))
                                {
                                    Logic.Core.NewMoviment(dtMov.Rows[i]["device"].ToString(), 0, Convert.ToDateTime(dtMov.Rows[i]["date"]), Convert.ToInt32(dtMov.Rows[i]["number"]), 0, false, dtMov.Rows[i]["workCode"].ToString(), true, -1, dtMov.Rows[i]["idEmployee"].ToString(), dtMov.Rows[i]["name"].ToString());
                                }
                                else
                                {
                                    Logic.Core.CheckMovementsParameters(dtMov.Rows[i]["idEmployee"].ToString(), dtMov.Rows[i]["workCode"].ToString(), Convert.ToDateTime(dtMov.Rows[i]["date"]), dtMov.Rows[i]["device"].ToString(), dtMov.Rows[i]["latitude"].ToString(), dtMov.Rows[i]["longitude"].ToString(), null, true);
                                }
                            }

                            // An id that is not a valid Guid throws here, and the outer catch then
                            // skips the remaining movements.
                            Guid idMov = Guid.Parse(dtMov.Rows[i]["idMoviments"].ToString());
                            MovementDto mov = Logic.CrudService.Get<MovementDto>(idMov);
                            if (mov != null)
                            {
                                mov.AprovmentLevel = 1;
                                Logic.CrudService.Update<MovementDto>(mov);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error need to process not trated moviments: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs only when the hour is from 3 to 7, that is 03:00 to 07:59.
        /// </summary>
        private void CheckAutomaticInsOuts()
        {
            try
            {
                if (DateTime.Now.Hour > 2 && DateTime.Now.Hour < 8)
                {
                    bool continueProc = true;

                    if (UseCloud && Licence.CloudDemo)
                    {
                        // In cloud demo mode the run stops once the movement count is above the
                        // limit. A count of -1 means the count could not be read, and processing
                        // continues.
                        int idMov = DbMethods.getMovimentsCount();
                        if (idMov != -1)
                        {
                            if (idMov > Licence.CloudDemoMovsLimit)
                            {
                                AppLog.Log.Warn("Service in cloud demo mode, movement limit reached: " + Licence.CloudDemoMovsLimit.ToString());
                                continueProc = false;
                            }
                        }
                    }

                    if (continueProc)
                    {
                        Logic.Core.CheckAutomaticInsOuts(null);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error process automatic ins and outs files: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Reloads the parameters before each run so that task movements are processed with the
        /// current settings.
        /// </summary>
        private void CheckNotTratedTaskMovements()
        {
            try
            {
                if (NeedToProcessNotTratedTaskMoviments)
                {
                    LoadParameters();
                    Logic.Core.processTaskMoviments();
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error need to process not trated moviments: " + ex.Message, ex);
            }
        }

        
    }
}
