/*
 * Runs one alert-processing pass for the time-tracking service. It loads alert settings, handles
 * the employee alert rows, and then runs follow-up PDF, access-report and missing-schedule steps
 * that read tables held in class fields after ProcessEmployeesAlerts returns. It passes the
 * visitor alert rows to ProcessAlertsVisitors, then walks the general alert rows and picks a
 * branch by alert type. Most branches fill the alert's superior templates through
 * TemplateHelper.ReplaceStringTemplates and queue messages with DbMethods.AddAlertsEmail and
 * AddAlertsSMS; the schedule branches call NeedToSendEmails with the employee alert row instead.
 * Each handled alert's LastProcess is written back after the branch's try/catch, and three
 * branches keep their own window starts in class fields that carry over between passes.
 */
using DataLayer;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net.Mail;
using System.ServiceProcess;
using track.application.Helpers;
using track.composition;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure;
using track.infrastructure.integration;
using track.infrastructure.licensing;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.infrastructure.reporting;
using Newtonsoft.Json;
using SupremaServer;

namespace time.track
{
    partial class timetrackService : ServiceBase
    {
        /// <summary>
        /// Returns nothing and lets no exception out. Failures inside a single alert branch are
        /// logged by that branch's catch, and anything else is logged by the outer catch, which
        /// ends the rest of the pass.
        /// </summary>
        private void CheckAlerts()
        {
            // Passed as out to IsEmployeeOnVacations and shared by every employee in every branch,
            // so it holds whatever the last vacation check wrote; nothing in this method reads it
            // afterwards.
            int absencesId = 0;
            // Covers every step that is not inside a branch's own try, such as
            // LoadAlertsVariables, the three initial queries, Guid.Parse of an alert type and the
            // LastProcess write-backs. A throw in any of these stops the remaining work of this
            // pass.
            try
            {
                // Runs before any query. If it throws, the outer catch logs the error and none of
                // the employee, visitor or general alerts are handled in this pass.
                LoadAlertsVariables();

                // Taken once and passed to both the employee-alert and visitor-alert queries, so
                // the two use the same instant. The general alert query below reads DateTime.Now
                // again instead.
                DateTime dateNow = DateTime.Now;

                // A null or empty result skips the whole employee block, including the PDF,
                // access-report and missing-schedule steps that depend on it.
                System.Data.DataTable dtEmployeesAlerts = DbMethods.getEmployeesAlertsByLastProcess(dateNow);
                if (dtEmployeesAlerts != null && dtEmployeesAlerts.Rows.Count > 0)
                {
                    // The log prefix is ClientId only when UseCloud is set; otherwise the message
                    // starts with an empty string. Every log call in this method builds its prefix
                    // the same way.
                    AppLog.Log.Debug(string.Format("{0} Process alerts", UseCloud ? ClientId : ""));
                    // The three checks that follow read _dtEmployeesReport, _dtAccessReport and
                    // _dtEmployeesMissingSchedule after this call returns, so they must stay after
                    // it.
                    ProcessEmployeesAlerts(dtEmployeesAlerts);

                    // PDFs are produced only when the employee report table has at least one row
                    // after ProcessEmployeesAlerts.
                    if (_dtEmployeesReport.Rows.Count > 0)
                    {
                        AppLog.Log.Debug(string.Format("{0} dtEmployeesReport have data", UseCloud ? ClientId : ""));
                        ProcessPDFs();
                    }

                    // The access report runs only when its table has rows, and it runs
                    // independently of whether PDFs were produced.
                    if (_dtAccessReport.Rows.Count > 0)
                    {
                        ProcessAccessReport();
                    }

                    // Only the first row of the missing-schedule table is used. An empty
                    // idEmployeesAlerts there means nothing is queued; otherwise its id, recipient
                    // list, subject and body become one queued email.
                    if (_dtEmployeesMissingSchedule.Rows[0]["idEmployeesAlerts"].ToString() != "")
                    {
                        // Queued with an empty fifth argument and all three trailing flags false,
                        // while the network, temperature and count-people branches pass true as
                        // the second flag.
                        DbMethods.AddAlertsEmail(_dtEmployeesMissingSchedule.Rows[0]["idEmployeesAlerts"].ToString(), _dtEmployeesMissingSchedule.Rows[0]["emails"].ToString(), _dtEmployeesMissingSchedule.Rows[0]["subject"].ToString(), _dtEmployeesMissingSchedule.Rows[0]["body"].ToString(), "", false, false, false);
                    }
                }

                // Uses the same dateNow as the employee query. It runs whether or not there were
                // employee alerts, because it sits outside the employee block.
                System.Data.DataTable dtVisitorsAlerts = DbMethods.getVisitorsAlertsByLastProcess(dateNow);
                if (dtVisitorsAlerts != null && dtVisitorsAlerts.Rows.Count > 0)
                {
                    ProcessAlertsVisitors(dtVisitorsAlerts);
                }


                // Rows that come back here are processed one by one below. The boolean argument is
                // passed as true and is not read again in this method.
                System.Data.DataTable dtAlerts = DbMethods.getAlertsByLastProcess(DateTime.Now, true);
                if (dtAlerts != null && dtAlerts.Rows.Count > 0)
                {

                    // Each row is matched against the AppIdentifiers alert-type constants in turn.
                    // A type that matches no branch is skipped without queuing anything and
                    // without touching its LastProcess.
                    for (int i = 0; i < dtAlerts.Rows.Count; i++)
                    {
                        // Taken per alert row. It is the value written back to LastProcess, and
                        // several branches also use it as the end of their query window and as the
                        // date for schedule, holiday and vacation checks.
                        DateTime proccessDate = DateTime.Now;
                        // Guid.Parse sits outside every branch try. A malformed idAlertType throws
                        // to the outer catch and ends the pass for the remaining alert rows.
                        Guid idAlertType = Guid.Parse(dtAlerts.Rows[i]["idAlertType"].ToString());
                        bool onlySendIfEmployeeHasFingerPrint = Conversions.GetBoolFromString(dtAlerts.Rows[i]["onlySendIfEmployeeHasFingerPrint"].ToString());
                        // Visitor-register branch. It queues one superior message per visitor
                        // notification that has a usable e-mail address.
                        if (idAlertType == AppIdentifiers.idAlertsTypeVisitorRegister)
                        {
                            try
                            {
                                // Parsed from the alert row, but this branch's query takes no time
                                // window.
                                DateTime lastProcess = Convert.ToDateTime(dtAlerts.Rows[i]["lastProcess"]);
                                // The notification rows are chosen by DbMethods alone. Each row is
                                // marked through UpdateVisitorsNotification after it is handled.
                                var dtVisitorsToNotify = DbMethods.GetVisitorsToNotify();
                                // Reset after the query, so the LastProcess stored for this alert
                                // is a time taken after the notification rows were fetched.
                                proccessDate = DateTime.Now;
                                if (dtVisitorsToNotify != null && dtVisitorsToNotify.Rows.Count > 0)
                                {
                                    for (int j = 0; j < dtVisitorsToNotify.Rows.Count; j++)
                                    {
                                        // The company e-mail is decrypted first. The personal
                                        // e-mail is decrypted only when the company value comes
                                        // back empty.
                                        string _supEmail = CryptorEngine.Decrypt(dtVisitorsToNotify.Rows[j]["companyEmail"].ToString());
                                        if (_supEmail == "")
                                        {
                                            _supEmail = CryptorEngine.Decrypt(dtVisitorsToNotify.Rows[j]["personalEmail"].ToString());
                                        }
                                        // A visitor with neither address gets no e-mail and no SMS
                                        // here, because the SMS block is also inside this check.
                                        // The notification row is still marked below.
                                        if (_supEmail != "")
                                        {
                                            // No employee table is passed. The visitor
                                            // notification row goes in as the data row, so its
                                            // fields are what the template can fill, together with
                                            // the current time and TimetrackPortalURL.
                                            string subject = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorSubjectTemplate"].ToString(),
                                                              DateTime.Now, "", "", "", "", "", dtVisitorsToNotify.Rows[j], "", "", "", "", TimetrackPortalURL);
                                            string body = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorBodyTemplate"].ToString(),
                                                              DateTime.Now, "", "", "", "", "", dtVisitorsToNotify.Rows[j], "", "", "", "", TimetrackPortalURL);

                                            // Both subject and body must be non-empty. An empty
                                            // template in either one stops the e-mail but not the
                                            // SMS, which checks only the body.
                                            if (subject != "" && body != "")
                                            {
                                                DbMethods.AddAlertsEmail(dtAlerts.Rows[i]["idAlerts"].ToString(), _supEmail, subject, body, "", false, false, Convert.ToBoolean(dtAlerts.Rows[i]["mergeEmailsIntoOne"]));
                                            }

                                            // The SMS list is split on ';' and empty pieces are
                                            // skipped; for example "111;222;" queues two SMS with
                                            // the same body. The alert's SMS list is repeated for
                                            // each visitor row.
                                            if (dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "" && body != "")
                                            {
                                                string[] smss = dtAlerts.Rows[i]["sendToSpecificSMS"].ToString().Split(';');
                                                foreach (string sms in smss)
                                                {
                                                    if (sms != "")
                                                    {
                                                        DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idAlerts"].ToString(), sms, body, false);
                                                    }
                                                }
                                            }
                                        }
                                        // Runs for every notification row, including rows with no
                                        // address, after any e-mail or SMS for that row has been
                                        // queued.
                                        DbMethods.UpdateVisitorsNotification(dtVisitorsToNotify.Rows[j]["idVisitorsNotification"].ToString());
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception here ends the loop over the remaining visitor rows
                                // for this pass. The LastProcess update below still runs.
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }

                            //Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            // The alert is reloaded by its idAlerts Guid and only its LastProcess
                            // is changed. This runs after the catch, so the time advances even if
                            // the processing above threw; a missing alert is simply not updated.
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeAccessOnUnauthorizedDoors)
                        {
                            // Unauthorized-door branch. It reports denied employee movements, then
                            // denied visitor movements, in the same window from the alert's stored
                            // lastProcess to now, queuing messages only to the alert's specific
                            // recipients.
                            try
                            {
                                DateTime lastProcess = Convert.ToDateTime(dtAlerts.Rows[i]["lastProcess"]);

                                // The window ends at the current time. Since LastProcess is later
                                // set to proccessDate, which was taken at the start of this
                                // iteration, the next pass's window starts at that earlier
                                // instant.
                                var dtMoviments = DbMethods.GetMovimentsDenied(lastProcess, DateTime.Now);
                                if (dtMoviments != null && dtMoviments.Rows.Count > 0)
                                {
                                    for (int j = 0; j < dtMoviments.Rows.Count; j++)
                                    {
                                        // Checked per movement. When neither a specific e-mail nor
                                        // a specific SMS list is set, no employee lookup or
                                        // template work is done for any row.
                                        if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" || dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "")
                                        {
                                            // The movement's idEmployee is looked up with the
                                            // second argument true. A missing employee means that
                                            // movement produces no message.
                                            DataTable dtEmployee = DbMethods.getEmployee(dtMoviments.Rows[j]["idEmployee"].ToString(), true);
                                            if (dtEmployee != null && dtEmployee.Rows.Count > 0)
                                            {

                                                string deviceName = dtMoviments.Rows[j]["deviceName"].ToString();
                                                // Defaults to -1, and any conversion failure is
                                                // swallowed, so a null or non-numeric doorID just
                                                // leaves the plain device name.
                                                int doorID = -1;
                                                try
                                                {
                                                    doorID = Convert.ToInt32(dtMoviments.Rows[j]["doorID"]);
                                                }
                                                catch { }
                                                // Only a positive door number triggers the name
                                                // lookup. For example, device "Reader A" with door 2
                                                // named "Main" becomes "Reader A - Main".
                                                if (doorID > 0)
                                                {
                                                    // The lookup takes the movement's device value and
                                                    // door number, and only the first returned row's
                                                    // doorName is appended.
                                                    DataTable dt = DbMethods.GetInbioDoorName(dtMoviments.Rows[j]["device"].ToString(), doorID);
                                                    if (dt != null && dt.Rows.Count > 0)
                                                    {
                                                        deviceName += " - " + dt.Rows[0]["doorName"].ToString();
                                                    }
                                                }

                                                // The employee table goes in as the first argument
                                                // and the composed device name in the device slot,
                                                // so templates can name both the person and the
                                                // door.
                                                string subject = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(dtEmployee, dtAlerts.Rows[i]["superiorSubjectTemplate"].ToString(),
                                                              DateTime.Now, "", "", "", "", "", null, "", "", deviceName, "", TimetrackPortalURL);
                                                string body = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(dtEmployee, dtAlerts.Rows[i]["superiorBodyTemplate"].ToString(),
                                                              DateTime.Now, "", "", "", "", "", null, "", "", deviceName, "", TimetrackPortalURL);

                                                if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" && subject != "" && body != "")
                                                {
                                                    DbMethods.AddAlertsEmail(dtAlerts.Rows[i]["idAlerts"].ToString(), dtAlerts.Rows[i]["sendToSpecificEmail"].ToString().Replace(',', ';'), subject, body, "", false, false, Convert.ToBoolean(dtAlerts.Rows[i]["mergeEmailsIntoOne"]));
                                                }

                                                // SMS numbers are split on ';' only, so commas are
                                                // not treated as separators here.
                                                if (dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "" && body != "")
                                                {
                                                    string[] smss = dtAlerts.Rows[i]["sendToSpecificSMS"].ToString().Split(';');
                                                    foreach (string sms in smss)
                                                    {
                                                        if (sms != "")
                                                        {
                                                            DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idAlerts"].ToString(), sms, body, false);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Same window as the employee query. Visitor rows reuse the same
                                // templates, with the visitor row as the data row instead of an
                                // employee table.
                                dtMoviments = DbMethods.GetMovimentsVisitorsDenied(lastProcess, DateTime.Now);
                                if (dtMoviments != null && dtMoviments.Rows.Count > 0)
                                {
                                    for (int j = 0; j < dtMoviments.Rows.Count; j++)
                                    {
                                        if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" || dtAlerts.Rows[i]["sendToSpecificSms"].ToString() != "")
                                        {
                                            // The visitor is looked up by the movement's
                                            // idVisitors, and only its first row is passed to the
                                            // templates. Unlike the employee case, no device or
                                            // door name is supplied.
                                            DataTable dtVisitor = DbMethods.getVisitor(dtMoviments.Rows[j]["idVisitors"].ToString());
                                            if (dtVisitor != null && dtVisitor.Rows.Count > 0)
                                            {
                                                string subject = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorSubjectTemplate"].ToString(),
                                                              DateTime.Now, "", "", "", "", "", dtVisitor.Rows[0], "", "", "", "", TimetrackPortalURL);
                                                string body = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorBodyTemplate"].ToString(),
                                                              DateTime.Now, "", "", "", "", "", dtVisitor.Rows[0], "", "", "", "", TimetrackPortalURL);

                                                // Same rule as for employees: an e-mail needs the
                                                // specific list plus a non-empty subject and body.
                                                if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" && subject != "" && body != "")
                                                {
                                                    DbMethods.AddAlertsEmail(dtAlerts.Rows[i]["idAlerts"].ToString(), dtAlerts.Rows[i]["sendToSpecificEmail"].ToString().Replace(',', ';'), subject, body, "", false, false, Convert.ToBoolean(dtAlerts.Rows[i]["mergeEmailsIntoOne"]));
                                                }

                                                if (dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "" && body != "")
                                                {
                                                    string[] smss = dtAlerts.Rows[i]["sendToSpecificSMS"].ToString().Split(';');
                                                    foreach (string sms in smss)
                                                    {
                                                        if (sms != "")
                                                        {
                                                            DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idAlerts"].ToString(), sms, body, false);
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
                                // A failure in either the employee part or the visitor part ends
                                // both for this pass. LastProcess is updated anyway below.
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }


                            //Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            // Same write-back as in the other branches. The next window for this
                            // alert starts at proccessDate.
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeNetworkFailure)
                        {
                            // Network-failure branch. It alerts about enabled devices whose last
                            // communication is older than a configured number of minutes, and it
                            // throttles repeat alerts per device using the device's lastEmailSend.
                            try
                            {
                                //Properties - 30|deviceid1,deviceid2|30
                                int minutesWithoutCommunication = 30;
                                // An empty device list means every device is checked; the defaults
                                // give 30 minutes of silence and 30 minutes between alerts.
                                string deviceIds = "";
                                int minutesSinceLastEmailSend = 30;

                                // For example, "15|abc,def|60" gives 15 minutes, the list
                                // "abc,def" and 60 minutes. An empty properties string splits into
                                // one empty piece, Convert.ToInt32 throws, and all three defaults
                                // stay.
                                string[] properties = dtAlerts.Rows[i]["properties"].ToString().Split('|');
                                // A conversion failure leaves the field that failed and every
                                // later field at its default. Values already parsed before the
                                // failure are kept.
                                try
                                {
                                    if (properties.Length > 0)
                                    {
                                        minutesWithoutCommunication = Convert.ToInt32(properties[0]);
                                    }
                                    if (properties.Length > 1)
                                    {
                                        deviceIds = properties[1];
                                    }
                                    if (properties.Length > 2)
                                    {
                                        minutesSinceLastEmailSend = Convert.ToInt32(properties[2]);
                                    }
                                }
                                catch (Exception ex_props)
                                {
                                    AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex_props);
                                }

                                DataTable dtDevices = DbMethods.getAllDevices();
                                if (dtDevices != null && dtDevices.Rows.Count > 0)
                                {
                                    foreach (DataRow dtr in dtDevices.Rows)
                                    {
                                        string lastCommunicationDevice = dtr["lastCommunication"].ToString();
                                        // The device filter uses substring Contains on the raw
                                        // list, so a device matches when its id text appears
                                        // anywhere in it. Devices equal to
                                        // AppIdentifiers.idDevices, disabled devices and devices
                                        // with no lastCommunication are skipped.
                                        if ((deviceIds == "" || deviceIds.Contains(dtr["idDevices"].ToString())) && dtr["idDevices"].ToString() != AppIdentifiers.idDevices.ToString() && Convert.ToBoolean(dtr["enable"]) && lastCommunicationDevice != "")
                                        {
                                            // For example, a last communication at 10:00 with 30
                                            // minutes configured counts as a failure on any pass
                                            // after 10:30.
                                            if (DateTime.Now > Convert.ToDateTime(lastCommunicationDevice).AddMinutes(minutesWithoutCommunication))
                                            {
                                                string lastEmailSend = dtr["lastEmailSend"].ToString();
                                                // With no stored send time, the default of one year
                                                // ago lets the first failure of a device pass the
                                                // throttle.
                                                DateTime lastEmailSendDate = DateTime.Now.AddYears(-1);
                                                // An unparsable lastEmailSend is logged and the
                                                // one-year-ago default is kept, so that device is
                                                // treated as never alerted.
                                                try { if (lastEmailSend != "") { lastEmailSendDate = Convert.ToDateTime(lastEmailSend); } }
                                                catch (Exception ex_date)
                                                {
                                                    AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex_date);
                                                }

                                                //Verificar o periodo de tempo para não levar spam
                                                if (DateTime.Now > lastEmailSendDate.AddMinutes(minutesSinceLastEmailSend))
                                                {
                                                    DbMethods.UpdateLastEmailSend(dtr["idDevices"].ToString()); //Fora do if do subject para registar o valor da ultima verificação independemente da existencia dos parametros

                                                    // Checked only after the device's send time was
                                                    // already stamped. A device that is offline but has
                                                    // no recipients still gets throttled.
                                                    if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" || dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "")
                                                    {
                                                        // The device's name is passed in the device slot; no
                                                        // employee table or visitor row is supplied.
                                                        string subject = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorSubjectTemplate"].ToString(),
                                                                      DateTime.Now, "", "", "", "", "", null, "", "", dtr["name"].ToString(), "", TimetrackPortalURL);
                                                        string body = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorBodyTemplate"].ToString(),
                                                                      DateTime.Now, "", "", "", "", "", null, "", "", dtr["name"].ToString(), "", TimetrackPortalURL);

                                                        if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" && subject != "" && body != "")
                                                        {
                                                            // This branch passes true as the second flag of
                                                            // AddAlertsEmail, unlike the door and visitor
                                                            // branches.
                                                            DbMethods.AddAlertsEmail(dtAlerts.Rows[i]["idAlerts"].ToString(), dtAlerts.Rows[i]["sendToSpecificEmail"].ToString().Replace(',', ';'), subject, body, "", false, true, Convert.ToBoolean(dtAlerts.Rows[i]["mergeEmailsIntoOne"]));
                                                        }

                                                        if (dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "" && body != "")
                                                        {
                                                            string[] smss = dtAlerts.Rows[i]["sendToSpecificSMS"].ToString().Split(';');
                                                            foreach (string sms in smss)
                                                            {
                                                                if (sms != "")
                                                                {
                                                                    DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idAlerts"].ToString(), sms, body, false);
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
                                // An exception here ends the scan of the remaining devices for
                                // this pass. Stamps already written by UpdateLastEmailSend stay as
                                // they are.
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }


                            //Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeTemperature)
                        {
                            // Temperature branch. Its window is the class field
                            // lastTemperatureNotificationCheck up to now, not the alert's stored
                            // LastProcess.
                            try
                            {
                                // The first argument is passed as the literal 1. Every returned
                                // record produces its own message, with the record's device value
                                // in the device slot.
                                DataTable dtTemperatureRecord = DbMethods.GetTemperatureRecord(1, lastTemperatureNotificationCheck, DateTime.Now);
                                if (dtTemperatureRecord != null && dtTemperatureRecord.Rows.Count > 0)
                                {
                                    AppLog.Log.Debug(string.Format("{0} Have temperature records to notify", UseCloud ? ClientId : ""));

                                    for (int j = 0; j < dtTemperatureRecord.Rows.Count; j++)
                                    {
                                        // The recipient check is repeated for every record. With
                                        // no specific e-mail or SMS set, records are read but
                                        // nothing is queued.
                                        if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" || dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "")
                                        {
                                            string subject = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorSubjectTemplate"].ToString(),
                                                          DateTime.Now, "", "", "", "", "", null, "", "", dtTemperatureRecord.Rows[j]["device"].ToString(), "", TimetrackPortalURL);
                                            string body = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorBodyTemplate"].ToString(),
                                                          DateTime.Now, "", "", "", "", "", null, "", "", dtTemperatureRecord.Rows[j]["device"].ToString(), "", TimetrackPortalURL);

                                            if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" && subject != "" && body != "")
                                            {
                                                // The debug log includes the full body and recipient
                                                // list, so log volume grows with the number of
                                                // records.
                                                AppLog.Log.Debug(string.Format("{0} Send email to {1}, body {2} ", UseCloud ? ClientId : "", dtAlerts.Rows[i]["sendToSpecificEmail"], body));
                                                DbMethods.AddAlertsEmail(dtAlerts.Rows[i]["idAlerts"].ToString(), dtAlerts.Rows[i]["sendToSpecificEmail"].ToString().Replace(',', ';'), subject, body, "", false, true, Convert.ToBoolean(dtAlerts.Rows[i]["mergeEmailsIntoOne"]));
                                            }

                                            if (dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "" && body != "")
                                            {
                                                string[] smss = dtAlerts.Rows[i]["sendToSpecificSMS"].ToString().Split(';');
                                                foreach (string sms in smss)
                                                {
                                                    if (sms != "")
                                                    {
                                                        AppLog.Log.Debug(string.Format("{0} Send SMS to {1}, body {2} ", UseCloud ? ClientId : "", sms, body));
                                                        DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idAlerts"].ToString(), sms, body, false);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Moves forward only when everything above succeeded. After an
                                // exception, the next pass queries again from the old value, so
                                // the same records can be reported again.
                                lastTemperatureNotificationCheck = DateTime.Now;
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }


                            //Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            // LastProcess is written even though this branch takes its window from
                            // lastTemperatureNotificationCheck.
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeImmediateWhenMovementsOutsideSchedule)
                        {

                            // Outside-schedule branch. It looks at movements without work code
                            // since the last run of this branch and alerts, through
                            // NeedToSendEmails, when a movement falls outside the employee's
                            // schedule windows.
                            try
                            {
                                DataTable dtEmployeesAlertsLate = DbMethods.getEmployeesAlertsByAlerts(dtAlerts.Rows[i]["idAlerts"].ToString());
                                if (dtEmployeesAlertsLate != null && dtEmployeesAlertsLate.Rows.Count > 0)
                                {
                                    // Builds a quoted, comma-separated id list for the query; for
                                    // example, employees A and B give "'A', 'B'". Employees for
                                    // whom NeedFingerPrintToSendAlert returns true are left out.
                                    string idEmployeesWithMoviment = "";
                                    foreach (DataRow dtr in dtEmployeesAlertsLate.Rows)
                                    {
                                        if (NeedFingerPrintToSendAlert(onlySendIfEmployeeHasFingerPrint, dtr["idEmployees"].ToString()))
                                        {
                                            //nothing
                                        }
                                        else
                                            idEmployeesWithMoviment += idEmployeesWithMoviment == "" ? "'" + dtr["idEmployees"].ToString() + "'" : ", '" + dtr["idEmployees"].ToString() + "'";
                                    }

                                    // When every employee was left out, no movement query runs,
                                    // but the window field below still moves forward.
                                    if (idEmployeesWithMoviment != "")
                                    {
                                        // The window runs from the class field
                                        // lastImmediateWhenMovementsOutsideSchedule to
                                        // proccessDate. Because that field is set to proccessDate
                                        // after this branch, consecutive passes cover touching
                                        // windows.
                                        DataTable dtMovimsWithoutWorkCode = DbMethods.GetEmployeesMovimentsWithoutWorkCodeFrominterval(idEmployeesWithMoviment, lastImmediateWhenMovementsOutsideSchedule, proccessDate, false);
                                        if (dtMovimsWithoutWorkCode != null && dtMovimsWithoutWorkCode.Rows.Count > 0)
                                        {
                                            foreach (DataRow dtrMov in dtMovimsWithoutWorkCode.Rows)
                                            {
                                                DateTime dateMoviment = Convert.ToDateTime(dtrMov["date"]);
                                                // The movement's employee is found back in the
                                                // alert's employee rows with a DataTable.Select
                                                // filter. That row, not the movement, is what
                                                // NeedToSendEmails receives.
                                                DataRow[] dtrEmployees = dtEmployeesAlertsLate.Select(string.Format("idEmployees = '{0}' ", dtrMov["idEmployees"].ToString()));
                                                // Skips movements whose employee is not in the
                                                // alert's employee rows.
                                                if (dtrEmployees.Length == 0) continue;

                                                // The schedule and the holiday check use
                                                // proccessDate, not the movement's own date, so a
                                                // movement from an earlier day in the window is
                                                // judged against today's schedule.
                                                ScheduleDto oSchedule = Logic.Core.GetScheduleFromDate(dtrMov["idEmployees"].ToString(), proccessDate);
                                                // When there is no schedule, the employee has no
                                                // schedule, or the day is a holiday, the else branch
                                                // below alerts on every movement in the window.
                                                if (oSchedule != null && oSchedule.EmployeeHasSchedule && !Logic.Core.VerifyHolidays(proccessDate, dtrMov["idEmployees"].ToString()))
                                                {

                                                    // For an Isento schedule no movement is reported,
                                                    // and the holiday fallback does not apply either.
                                                    if (!oSchedule.Isento)
                                                    {
                                                        // A movement earlier than the start of the entry
                                                        // window is always reported.
                                                        if (dateMoviment < oSchedule.StartEntryHourDate)
                                                        {
                                                            NeedToSendEmails(dtrEmployees[0], DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                        }
                                                        else if (dateMoviment > oSchedule.StopEntryHourDate && dateMoviment < oSchedule.StartExitHourDate)
                                                        {
                                                            //Verificar Pausas
                                                            var dtbreakList = oSchedule.BreaksList.Where(x => x.ProccessTimeAndMovs == false).ToList();
                                                            // A movement between the end of the entry window and
                                                            // the start of the exit window is reported unless it
                                                            // falls inside the entry or exit window of a break
                                                            // that is not marked ProccessTimeAndMovs. For
                                                            // example, a break exit window of 12:50 to 13:10
                                                            // stops an alert for a 13:00 movement but not for an
                                                            // 11:00 one.
                                                            if (dtbreakList != null && dtbreakList.Count > 0)
                                                            {
                                                                bool sendEmail = true;
                                                                foreach (var oBreak in dtbreakList)
                                                                {
                                                                    if (oBreak.ProccessTimeAndMovs) continue;
                                                                    // Both break checks include their bounds, so a
                                                                    // movement exactly at a window edge counts as inside
                                                                    // the break.
                                                                    if (dateMoviment >= oBreak.StartEntryHourDate && dateMoviment <= oBreak.StopEntryHourDate)
                                                                    {
                                                                        sendEmail = false;
                                                                        break;
                                                                    }
                                                                    else if (dateMoviment >= oBreak.StartExitHourDate && dateMoviment <= oBreak.StopExitHourDate)
                                                                    {
                                                                        sendEmail = false;
                                                                        break;
                                                                    }
                                                                }
                                                                // Reaching here with sendEmail still true means no
                                                                // break window held the movement.
                                                                if (sendEmail)
                                                                {
                                                                    NeedToSendEmails(dtrEmployees[0], DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // With no unprocessed breaks, any movement between
                                                                // the entry and exit windows is reported.
                                                                NeedToSendEmails(dtrEmployees[0], DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                            }
                                                        }
                                                        else if (dateMoviment > oSchedule.StopExitHourDate)
                                                        {
                                                            // A movement after the end of the exit window is
                                                            // reported. Movements inside the entry or exit
                                                            // window, or exactly on their end bounds, fall
                                                            // through every test and send nothing.
                                                            NeedToSendEmails(dtrEmployees[0], DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Covers the null-schedule, no-schedule and holiday
                                                    // cases described above.
                                                    NeedToSendEmails(dtrEmployees[0], DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }
                            // Set after the catch, so the window advances even when the processing
                            // above threw. Movements in a failed window are not looked at again.
                            lastImmediateWhenMovementsOutsideSchedule = proccessDate;

                            ////Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeImmediateWhenMissingMovementsOnSchedule)
                        {
                            // Missing-movement branch. For each eligible employee, it alerts when
                            // a pass falls in the minute right after a schedule or break window
                            // closes and that window had no movements without work code.
                            try
                            {
                                DataTable dtEmployeesAlertsLate = DbMethods.getEmployeesAlertsByAlerts(dtAlerts.Rows[i]["idAlerts"].ToString());
                                if (dtEmployeesAlertsLate != null && dtEmployeesAlertsLate.Rows.Count > 0)
                                {
                                    foreach (DataRow dtr in dtEmployeesAlertsLate.Rows)
                                    {
                                        string idEmployees = dtr["idEmployees"].ToString();

                                        // Employees for whom NeedFingerPrintToSendAlert returns
                                        // true, holidays, vacations, days with no schedule, Isento
                                        // schedules and absences are each skipped, in that order.
                                        if (NeedFingerPrintToSendAlert(onlySendIfEmployeeHasFingerPrint, idEmployees))
                                        {
                                            continue;
                                        }

                                        var today = Logic.Core.VerifyHolidays(proccessDate, idEmployees);
                                        if (today) continue;
                                        // The out parameter overwrites the shared absencesId. Only
                                        // the boolean result is used here.
                                        var onVacation = Logic.Core.IsEmployeeOnVacations(idEmployees, proccessDate, out absencesId);
                                        if (onVacation) continue;

                                        ScheduleDto oSchedule = Logic.Core.GetScheduleFromDate(idEmployees, proccessDate);
                                        if (!oSchedule.EmployeeHasSchedule) continue;
                                        if (oSchedule.Isento) continue;


                                        // The absence check covers the schedule's StartOfDay to
                                        // EndOfDay span on proccessDate.
                                        if (Logic.Core.IsEmployeeOnAbsenceForDate(idEmployees, proccessDate, oSchedule.StartOfDay, oSchedule.EndOfDay, false))
                                        {
                                            continue;
                                        }

                                        // Opens only in the minute after StopEntryHourDate, both
                                        // bounds excluded. For example, with a stop of 09:15:00 it
                                        // matches from just after 09:15:00 to just before
                                        // 09:16:00, so a pass must land in that minute for the
                                        // alert to fire.
                                        if (proccessDate > oSchedule.StopEntryHourDate && proccessDate < oSchedule.StopEntryHourDate.AddMinutes(1))
                                        {
                                            // Only a non-null table with zero rows sends the
                                            // alert. A null result sends nothing.
                                            DataTable dt = DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(dtr["idEmployees"].ToString(), oSchedule.StartEntryHourDate, oSchedule.StopEntryHourDate, false);
                                            if (dt != null && dt.Rows.Count == 0)
                                            {
                                                NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                            }
                                        }
                                        else if (proccessDate > oSchedule.StopExitHourDate && proccessDate < oSchedule.StopExitHourDate.AddMinutes(1))
                                        {
                                            // The same one-minute test applies to the exit window,
                                            // and the missing movement is looked for between
                                            // StartExitHourDate and StopExitHourDate.
                                            DataTable dt = DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(dtr["idEmployees"].ToString(), oSchedule.StartExitHourDate, oSchedule.StopExitHourDate, false);
                                            if (dt != null && dt.Rows.Count == 0)
                                            {
                                                NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                            }
                                        }
                                        else if (proccessDate > oSchedule.StopEntryHourDate && proccessDate < oSchedule.StartExitHourDate)
                                        {
                                            // Between the entry and exit windows, the breaks are
                                            // loaded again through CrudService by IdSchedules and
                                            // ordered by ExitHour, instead of using
                                            // oSchedule.BreaksList.
                                            var Breaks = Logic.CrudService.GetByColumn<BreakDto>(oSchedule.IdSchedules, "IdSchedules").OrderBy(b => b.ExitHour).ToList();
                                            if (Breaks != null && Breaks.Count > 0)
                                            {
                                                foreach (var oBreak in Breaks)
                                                {
                                                    var exitHour = oBreak.ExitHour;
                                                    // Moves the break's exit time onto proccessDate's
                                                    // calendar day, keeping its hour, minute and second.
                                                    exitHour = new DateTime(proccessDate.Year, proccessDate.Month, proccessDate.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);
                                                    var entryHour = oBreak.EntryHour;
                                                    entryHour = new DateTime(proccessDate.Year, proccessDate.Month, proccessDate.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);

                                                    var startExitHour = oBreak.StartExitHour;
                                                    // The start and stop fields are treated as time
                                                    // offsets around the exit time. For example, exit
                                                    // 12:00 with a start of 00:15 and a stop of 00:10
                                                    // gives a window of 11:45 to 12:10.
                                                    startExitHour = exitHour.AddHours(-startExitHour.Hour).AddMinutes(-startExitHour.Minute).AddSeconds(-startExitHour.Second);
                                                    var stopExitHour = oBreak.StopExitHour;
                                                    stopExitHour = exitHour.AddHours(stopExitHour.Hour).AddMinutes(stopExitHour.Minute).AddSeconds(stopExitHour.Second);
                                                    var startEntryHour = oBreak.StartEntryHour;
                                                    // The entry window is built the same way around the
                                                    // break's entry time; for example, entry 13:00 with
                                                    // offsets 00:05 and 00:20 gives 12:55 to 13:20.
                                                    startEntryHour = entryHour.AddHours(-startEntryHour.Hour).AddMinutes(-startEntryHour.Minute).AddSeconds(-startEntryHour.Second);
                                                    var stopEntryHour = oBreak.StopEntryHour;
                                                    stopEntryHour = entryHour.AddHours(stopEntryHour.Hour).AddMinutes(stopEntryHour.Minute).AddSeconds(stopEntryHour.Second);

                                                    // Uses the same exclusive one-minute test after the
                                                    // break's exit window closes. The entry-window test
                                                    // below is tried only when this one does not match.
                                                    if (proccessDate > stopExitHour && proccessDate < stopExitHour.AddMinutes(1))
                                                    {
                                                        DataTable dt = DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(dtr["idEmployees"].ToString(), startExitHour, stopExitHour, false);
                                                        if (dt != null && dt.Rows.Count == 0)
                                                        {
                                                            NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                        }
                                                    }
                                                    else if (proccessDate > stopEntryHour && proccessDate < stopEntryHour.AddMinutes(1))
                                                    {
                                                        // When the entry window of the break has just
                                                        // closed, an empty result for that window triggers
                                                        // the alert.
                                                        DataTable dt = DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(dtr["idEmployees"].ToString(), startEntryHour, stopEntryHour, false);
                                                        if (dt != null && dt.Rows.Count == 0)
                                                        {
                                                            NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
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
                                // An exception here ends the loop over the remaining employees of
                                // this alert for this pass.
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }

                            ////Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeImmediateMovimentFailure)
                        {
                            // Movement-failure branch. It compares the day's movements without
                            // work code against the schedule at the moments the entry window, the
                            // exit window and each break exit window close, and alerts on missing
                            // or too few movements.
                            try
                            {
                                AppLog.Log.Debug(string.Format("{0} oidAlertsTypeImmediateMovimentFailure", UseCloud ? ClientId : ""));
                                DataTable dtEmployeesAlertsLate = DbMethods.getEmployeesAlertsByAlerts(dtAlerts.Rows[i]["idAlerts"].ToString());
                                AppLog.Log.Debug(string.Format("{0} dtEmployeesAlertsLate.Rows.Count: {1}", UseCloud ? ClientId : "", dtEmployeesAlertsLate.Rows.Count));
                                if (dtEmployeesAlertsLate != null && dtEmployeesAlertsLate.Rows.Count > 0)
                                {
                                    foreach (DataRow dtr in dtEmployeesAlertsLate.Rows)
                                    {
                                        // Employees for whom the fingerprint rule applies are only
                                        // logged and get no further checks.
                                        if (NeedFingerPrintToSendAlert(onlySendIfEmployeeHasFingerPrint, dtr["idEmployees"].ToString()))
                                        {
                                            AppLog.Log.Debug(string.Format("{0} need fingerprint", UseCloud ? ClientId : ""));
                                        }
                                        else
                                        {
                                            string idEmployees = dtr["idEmployees"].ToString();
                                            AppLog.Log.Debug(string.Format("{0} idEmployees: {1}", UseCloud ? ClientId : "", idEmployees));

                                            ScheduleDto oSchedule = Logic.Core.GetScheduleFromDate(dtr["idEmployees"].ToString(), proccessDate);
                                            // The schedule must exist and have EmployeeHasSchedule
                                            // set, the day must not be a holiday, and the employee
                                            // must not be on vacation. The checks run left to
                                            // right, so the later calls are skipped once one
                                            // fails.
                                            if (oSchedule != null && oSchedule.EmployeeHasSchedule && !Logic.Core.VerifyHolidays(proccessDate, idEmployees) && !Logic.Core.IsEmployeeOnVacations(idEmployees, proccessDate, out absencesId))
                                            {
                                                AppLog.Log.Debug(string.Format("{0} proccess", UseCloud ? ClientId : ""));
                                                if (!oSchedule.Isento)
                                                {
                                                    AppLog.Log.Debug(string.Format("{0} !isento", UseCloud ? ClientId : ""));

                                                    // Any absence row for the day skips this employee.
                                                    // The continue moves to the next employee row, not
                                                    // to the next alert.
                                                    DataTable dtEmployeeAbsences = DbMethods.GetEmployeeAbsencesFromDate(idEmployees, oSchedule.StartOfDay, oSchedule.EndOfDay, proccessDate.Date, oSchedule.Isento, false, true);
                                                    if (dtEmployeeAbsences != null && dtEmployeeAbsences.Rows.Count > 0)
                                                    {
                                                        AppLog.Log.Debug(string.Format("{0} absence", UseCloud ? ClientId : ""));

                                                        continue;
                                                    }

                                                    // Loads the whole day's movements, from StartOfDay
                                                    // to EndOfDay, once. The three time tests below all
                                                    // count from this table.
                                                    DataTable todayMoviments = DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployees, oSchedule.StartOfDay, oSchedule.EndOfDay, false);
                                                    AppLog.Log.Debug(string.Format("{0} dateNow: {1}", UseCloud ? ClientId : "", proccessDate));
                                                    AppLog.Log.Debug(string.Format("{0} stopEntryHour: {1}", UseCloud ? ClientId : "", oSchedule.StopEntryHourDate));
                                                    AppLog.Log.Debug(string.Format("{0} stopExitHour: {1}", UseCloud ? ClientId : "", oSchedule.StopExitHourDate));
                                                    AppLog.Log.Debug(string.Format("{0} todayMoviments.Rows.Count: {1}", UseCloud ? ClientId : "", todayMoviments.Rows.Count));
                                                    AppLog.Log.Debug(string.Format("{0} stopEntryHour: {1}", UseCloud ? ClientId : "", oSchedule.StopEntryHourDate));
                                                    AppLog.Log.Debug(string.Format("{0} startExitHour: {1}", UseCloud ? ClientId : "", oSchedule.StartExitHourDate));
                                                    // This window includes both ends: from
                                                    // StopEntryHourDate up to one minute later. Because
                                                    // it is tested first, a time in that minute never
                                                    // reaches the break test below.
                                                    if (proccessDate >= oSchedule.StopEntryHourDate && proccessDate <= oSchedule.StopEntryHourDate.AddMinutes(1))
                                                    {
                                                        //Verificar se há movimento para o envio do alerta
                                                        if (todayMoviments.Rows.Count == 0)
                                                        {
                                                            NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                        }
                                                    }
                                                    else if (proccessDate >= oSchedule.StopExitHourDate && proccessDate <= oSchedule.StopExitHourDate.AddMinutes(1))
                                                    {
                                                        //Verificar se há movimento para o envio do alerta
                                                        if (todayMoviments.Rows.Count == 0)
                                                        {
                                                            // At the close of the exit window, a day with no
                                                            // movements at all triggers the alert straight away.
                                                            NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                        }
                                                        else
                                                        {
                                                            // Expects two movements plus two per break in
                                                            // BreaksList. For example, one break gives an
                                                            // expected count of 4.
                                                            var start = oSchedule.StopEntryHourDate;
                                                            int count = 2;
                                                            if (oSchedule.BreaksList != null && oSchedule.BreaksList.Count()>0)
                                                                count = count + (oSchedule.BreaksList.Count() * 2);
                                                            // Only a count different from the expected one leads
                                                            // to the closer check of the exit period below.
                                                            if (todayMoviments.Rows.Count != count)
                                                            {
                                                                // Looks for movements from two hours before
                                                                // StartExitHourDate up to StopExitHourDate, compared
                                                                // at minute precision as strings. For example, a
                                                                // start of 17:30 and a stop of 18:15 search 15:30 to
                                                                // 18:15; none found triggers the alert.
                                                                DataRow[] moviments = todayMoviments.Select(string.Format("date <= '{0:yyyy-MM-dd HH:mm}' AND date >= '{1:yyyy-MM-dd HH:mm}'", oSchedule.StopExitHourDate, oSchedule.StartExitHourDate.AddHours(-2)));
                                                                if (moviments.Length == 0)
                                                                {
                                                                    NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (proccessDate >= oSchedule.StopEntryHourDate && proccessDate <= oSchedule.StartExitHourDate)
                                                    {
                                                        // Between the entry and exit windows, only the
                                                        // breaks in oSchedule.BreaksList that are not marked
                                                        // ProccessTimeAndMovs are checked.
                                                        if (oSchedule.BreaksList != null && oSchedule.BreaksList.Count > 0)
                                                        {
                                                            var counter = 0;

                                                            foreach (BreakDto oBreak in oSchedule.BreaksList)
                                                            {
                                                                if (oBreak.ProccessTimeAndMovs) continue;
                                                                // Opens in the minute after the break's
                                                                // StopExitHourDate, with both bounds excluded.
                                                                if (proccessDate > oBreak.StopExitHourDate && proccessDate < oBreak.StopExitHourDate.AddMinutes(1))
                                                                {
                                                                    //Verificar se há movimento para o envio do alerta
                                                                    if (todayMoviments.Rows.Count == 0)
                                                                    {
                                                                        NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                                    }
                                                                    else
                                                                    {
                                                                        // Counts movements from the break's
                                                                        // StartEntryHourDate to its StopExitHourDate at
                                                                        // minute precision. Fewer than two movements
                                                                        // triggers the alert.
                                                                        DataRow[] moviments = todayMoviments.Select(string.Format("date >= '{0:yyyy-MM-dd HH:mm}' AND date <= '{1:yyyy-MM-dd HH:mm}'",
                                                                            oBreak.StartEntryHourDate, oBreak.StopExitHourDate));
                                                                        if (moviments.Length < 2)
                                                                        {
                                                                            NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, false, "", true, "", "");
                                                                        }
                                                                    }
                                                                }
                                                                counter++;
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
                                // An exception here ends the remaining employees of this alert for
                                // this pass. The LastProcess update still runs.
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }

                            ////Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeCountPeopleMinimunPeople || idAlertType == AppIdentifiers.idAlertsTypeCountPeopleMaximunPeople)
                        {
                            // Count-people branch for both the minimum and the maximum type. The
                            // properties hold the threshold and the number of minutes to wait
                            // before alerting again, as "threshold|minutes".
                            try
                            {
                                // Both values default to 0. With the defaults, there is no
                                // re-alert wait and the threshold is 0 people.
                                int minValueToAlert = 0;
                                int timeToRealertInMinutes = 0;

                                // For example, "5|60" gives a threshold of 5 and a wait of 60
                                // minutes. A failed conversion leaves that value and any later one
                                // at 0.
                                string[] properties = dtAlerts.Rows[i]["properties"].ToString().Split('|');
                                try
                                {
                                    if (properties.Length > 0)
                                    {
                                        minValueToAlert = Convert.ToInt32(properties[0]);
                                    }
                                    if (properties.Length > 1)
                                    {
                                        timeToRealertInMinutes = Convert.ToInt32(properties[1]);
                                    }
                                }
                                catch (Exception ex_props)
                                {
                                    AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex_props);
                                }

                                if (timeToRealertInMinutes > 0)
                                {
                                    // The first row of the alert's queued e-mails supplies the
                                    // dateSend the wait is measured from.
                                    DataTable dtLastAlert = DbMethods.GetAlertsEmailByAlert(dtAlerts.Rows[i]["idAlerts"].ToString());
                                    if (dtLastAlert != null && dtLastAlert.Rows.Count > 0)
                                    {
                                        try
                                        {
                                            DateTime lastAlert = Convert.ToDateTime(dtLastAlert.Rows[0]["dateSend"]);
                                            if (DateTime.Now <= lastAlert.AddMinutes(timeToRealertInMinutes))
                                            {
                                                // Continues the outer loop over alerts, so the rest
                                                // of this branch and this alert's LastProcess update
                                                // are skipped. For example, with a 60-minute wait
                                                // and a last send at 10:00, passes up to 11:00 do
                                                // nothing for this alert.
                                                continue;
                                            }
                                        }
                                        catch { }
                                    }
                                }

                                // With the default of 0 this is true. Only a negative threshold
                                // turns off the zone scan.
                                if (minValueToAlert >= 0)
                                {
                                    DataTable dtZones = DbMethods.GetAllAcessZones();
                                    // Each access zone is checked on its own, so several zones
                                    // over or under the threshold queue several messages in one
                                    // pass.
                                    foreach (DataRow drZones in dtZones.Rows)
                                    {
                                        DataTable dtZoneDevices = DbMethods.GetAllAccessZonesDevices(drZones["idAccessZones"].ToString());
                                        if (dtZoneDevices != null && dtZoneDevices.Rows.Count > 0)
                                        {
                                            string devicesId = "";
                                            foreach (DataRow drZoneDevice in dtZoneDevices.Rows)
                                            {
                                                if (devicesId != "")
                                                {
                                                    devicesId += ", ";
                                                }
                                                // Builds a quoted list of the zone's device ids, for
                                                // example "'d1', 'd2'", for the count query.
                                                devicesId += string.Format("'{0}'", drZoneDevice["idDevices"].ToString());
                                            }

                                            int countPeople = 0;
                                            DataTable dtCountPeople = DbMethods.GetLastCountPeopleRegisterByDevices(devicesId);
                                            if (dtCountPeople != null && dtCountPeople.Rows.Count > 0)
                                            {
                                                foreach (DataRow drCountPeople in dtCountPeople.Rows)
                                                {
                                                    int entryValue = drCountPeople["entryValue"].ToString() != "" ? Convert.ToInt32(drCountPeople["entryValue"]) : 0;
                                                    int exitValue = drCountPeople["exitValue"].ToString() != "" ? Convert.ToInt32(drCountPeople["exitValue"]) : 0;
                                                    // Adds entries minus exits over each device's last
                                                    // count register, and empty values count as 0. For
                                                    // example, device A with 10 in and 3 out and device
                                                    // B with 2 in and 5 out give 7 - 3 = 4.
                                                    countPeople = countPeople + (entryValue - exitValue);
                                                }
                                            }
                                            // A negative total is clamped to 0 before it is
                                            // compared with the threshold.
                                            if (countPeople < 0)
                                            {
                                                countPeople = 0;
                                            }



                                            // The minimum type fires when the count is at or below
                                            // the threshold, the maximum type when it is strictly
                                            // above. With a threshold of 20, a count of 20 fires
                                            // only the minimum type.
                                            if ((idAlertType == AppIdentifiers.idAlertsTypeCountPeopleMinimunPeople && countPeople <= minValueToAlert) ||
                                                (idAlertType == AppIdentifiers.idAlertsTypeCountPeopleMaximunPeople && countPeople > minValueToAlert))
                                            {
                                                if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" || dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "")
                                                {
                                                    // The templates get only the current time and
                                                    // TimetrackPortalURL; no zone name or count is
                                                    // passed, so every zone's message comes from the
                                                    // same inputs.
                                                    string subject = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorSubjectTemplate"].ToString(),
                                                     DateTime.Now, "", "", "", "", "", null, "", "", "", "", TimetrackPortalURL);
                                                    string body = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(null, dtAlerts.Rows[i]["superiorBodyTemplate"].ToString(),
                                                                  DateTime.Now, "", "", "", "", "", null, "", "", "", "", TimetrackPortalURL);

                                                    if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "" && subject != "" && body != "")
                                                    {
                                                        AppLog.Log.Debug(string.Format("{0}Send email to {1}, body {2} ", UseCloud ? ClientId : "", dtAlerts.Rows[i]["sendToSpecificEmail"], body));
                                                        // Uses the same recipient rules as the other
                                                        // specific-recipient branches, with true as the
                                                        // second flag.
                                                        DbMethods.AddAlertsEmail(dtAlerts.Rows[i]["idAlerts"].ToString(), dtAlerts.Rows[i]["sendToSpecificEmail"].ToString().Replace(',', ';'), subject, body, "", false, true, Convert.ToBoolean(dtAlerts.Rows[i]["mergeEmailsIntoOne"]));
                                                    }

                                                    if (dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "" && body != "")
                                                    {
                                                        string[] smss = dtAlerts.Rows[i]["sendToSpecificSMS"].ToString().Split(';');
                                                        foreach (string sms in smss)
                                                        {
                                                            if (sms != "")
                                                            {
                                                                AppLog.Log.Debug(string.Format("{0}Send SMS to {1}, body {2} ", UseCloud ? ClientId : "", sms, body));
                                                                DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idAlerts"].ToString(), sms, body, false);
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
                                // An exception here ends the remaining zones for this pass.
                                // LastProcess is still updated, unlike the re-alert skip above.
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }

                            ////Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeNoMovementsUntilEntryTolerance || idAlertType == AppIdentifiers.idAlertsTypeImmediateLate)
                        {
                            // Handles both the no-movements-until-tolerance type and the
                            // immediate-late type with the same logic. The employee skip rules are
                            // the same as in the missing-movement branch.
                            try
                            {
                                DataTable dtEmployeesAlertsLate = DbMethods.getEmployeesAlertsByAlerts(dtAlerts.Rows[i]["idAlerts"].ToString());
                                if (dtEmployeesAlertsLate != null && dtEmployeesAlertsLate.Rows.Count > 0)
                                {
                                    foreach (DataRow dtr in dtEmployeesAlertsLate.Rows)
                                    {
                                        string idEmployees = dtr["idEmployees"].ToString();

                                        if (NeedFingerPrintToSendAlert(onlySendIfEmployeeHasFingerPrint, idEmployees))
                                        {
                                            continue;
                                        }

                                        var today = Logic.Core.VerifyHolidays(proccessDate, idEmployees);
                                        if (today) continue;
                                        var onVacation = Logic.Core.IsEmployeeOnVacations(idEmployees, proccessDate, out absencesId);
                                        if (onVacation) continue;

                                        ScheduleDto oSchedule = Logic.Core.GetScheduleFromDate(idEmployees, proccessDate);
                                        if (!oSchedule.EmployeeHasSchedule) continue;
                                        if (oSchedule.Isento) continue;


                                        if (Logic.Core.IsEmployeeOnAbsenceForDate(idEmployees, proccessDate, oSchedule.StartOfDay, oSchedule.EndOfDay, false))
                                        {
                                            continue;
                                        }

                                        // Compares only hour and minute with StopEntryHourDate, so
                                        // the alert can fire only on a pass that runs during that
                                        // clock minute. For example, a stop of 09:15 matches any
                                        // pass from 09:15:00 to 09:15:59.
                                        if (proccessDate.Hour == oSchedule.StopEntryHourDate.Hour &&
                                                 proccessDate.Minute == oSchedule.StopEntryHourDate.Minute)
                                        {
                                            //Verificar se há movimento para o envio do alerta
                                            DataTable dt = DbMethods.GetEmployeesMovimentsWithoutWorkCodeFrominterval(idEmployees, oSchedule.StartOfDay, oSchedule.StopEntryHourDate, false);
                                            // Unlike the missing-movement branch, a null result
                                            // also counts as no movement and sends the alert.
                                            if (dt == null || dt.Rows.Count == 0)
                                            {
                                                // For example, an entry time of 09:00 and a stop of
                                                // 09:15 give a delay passed as "00:15".
                                                var delay = oSchedule.StopEntryHourDate - oSchedule.EntryHourDate;
                                                // The ninth argument is true here, where the other
                                                // schedule branches pass false, and the formatted
                                                // delay goes in the last argument.
                                                NeedToSendEmails(dtr, DateTime.Now, "", "", "", "", "", false, true, "", true, "", delay.ToString(@"hh\:mm"));
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }

                            ////Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            // LastProcess is written on every pass, even though the alert fires
                            // only in the matching minute.
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                        else if (idAlertType == AppIdentifiers.idAlertsTypeEntryExitDependencies)
                        {
                            // Entry-exit-dependencies branch. For each access movement since the
                            // last run, it sends the movement's employee data to the employee's
                            // dependency contacts, when the alert enables that, and to the
                            // specific recipients.
                            try
                            {
                                DataTable dtEmployeesAlert = DbMethods.getEmployeesAlertsByAlerts(dtAlerts.Rows[i]["idAlerts"].ToString());
                                if (dtEmployeesAlert != null && dtEmployeesAlert.Rows.Count > 0)
                                {
                                    string idEmployeesWithMoviment = "";
                                    foreach (DataRow dtr in dtEmployeesAlert.Rows)
                                    {
                                        if (NeedFingerPrintToSendAlert(onlySendIfEmployeeHasFingerPrint, dtr["idEmployees"].ToString()))
                                        {
                                            //nothing
                                        }
                                        else
                                            idEmployeesWithMoviment += idEmployeesWithMoviment == "" ? "'" + dtr["idEmployees"].ToString() + "'" : ", '" + dtr["idEmployees"].ToString() + "'";
                                    }

                                    if (idEmployeesWithMoviment != "")
                                    {
                                        // The window runs from the class field
                                        // lastEntryExitDependencies to proccessDate, with the same
                                        // quoted id list format as the outside-schedule branch.
                                        DataTable dtMovim = DbMethods.GetAccessMovimentsFrominterval(idEmployeesWithMoviment,lastEntryExitDependencies,proccessDate);
                                        if (dtMovim != null && dtMovim.Rows.Count > 0)
                                        {
                                            foreach (DataRow dtrMov in dtMovim.Rows)
                                            {
                                                // Movements of employees with no dependency rows
                                                // produce nothing.
                                                DataTable dtDependencies = DbMethods.GetEmployeesDependencies(dtrMov["idEmployees"].ToString());
                                                if (dtDependencies != null && dtDependencies.Rows.Count > 0)
                                                {
                                                    // Despite its name, this table is the employee
                                                    // lookup for the movement. It is the employee table
                                                    // given to the templates.
                                                    DataTable todayMoviments = DbMethods.getEmployee(dtrMov["idEmployees"].ToString(), true);
                                                    // The extra template argument is "Entrada" when
                                                    // doorID is "1" and "Saída" for any other value,
                                                    // empty included.
                                                    string doorid = dtrMov["doorID"].ToString();
                                                    string subject = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(todayMoviments, dtAlerts.Rows[i]["superiorSubjectTemplate"].ToString(),
                                                                   DateTime.Now, "", "", "", "", "", null, "", "", "", "", TimetrackPortalURL, "", doorid == "1" ? "Entrada" : "Saída");
                                                    string body = global::track.application.Helpers.TemplateHelper.ReplaceStringTemplates(todayMoviments, dtAlerts.Rows[i]["superiorBodyTemplate"].ToString(),
                                                                  DateTime.Now, "", "", "", "", "", null, "", "", "", "", TimetrackPortalURL, "", doorid == "1" ? "Entrada" : "Saída");

                                                    // An empty body stops every message for this
                                                    // movement, including specific SMS and e-mail; the
                                                    // subject is checked only for the e-mail.
                                                    if (body != "")
                                                    {
                                                        string email = "";
                                                        foreach (DataRow drDep in dtDependencies.Rows)
                                                        {
                                                            // Each dependency contributes an e-mail when
                                                            // sendToSuperior is set and an SMS when
                                                            // sendToSuperiorSMS is set. Both flags are converted
                                                            // from the alert row for every dependency row.
                                                            if (Convert.ToBoolean(dtAlerts.Rows[i]["sendToSuperior"]))
                                                            {
                                                                string _supEmail = CryptorEngine.Decrypt(drDep["companyEmail"].ToString());
                                                                if (_supEmail == "" || _supEmail.Length < 6)
                                                                {
                                                                    _supEmail = CryptorEngine.Decrypt(drDep["personalEmail"].ToString());
                                                                }
                                                                if (_supEmail != "" && _supEmail.Length >= 6)
                                                                {
                                                                    // Addresses are appended with a trailing ';',
                                                                    // building one list for a single e-mail per
                                                                    // movement.
                                                                    email = email + _supEmail + ";";
                                                                }
                                                            }
                                                            if (Convert.ToBoolean(dtAlerts.Rows[i]["sendToSuperiorSMS"]))
                                                            {
                                                                string _supMobilePhone = CryptorEngine.Decrypt(drDep["companyMobilePhone"].ToString());
                                                                // Mobile numbers follow the same 6-character rule,
                                                                // and each number that passes is queued as its own
                                                                // SMS at once.
                                                                if (_supMobilePhone == "" || _supMobilePhone.Length < 6)
                                                                {
                                                                    _supMobilePhone = CryptorEngine.Decrypt(drDep["personalMobilePhone"].ToString());
                                                                }
                                                                if (_supMobilePhone != "" && _supMobilePhone.Length >= 6)
                                                                {
                                                                    DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idEmployeesAlerts"].ToString(), _supMobilePhone, body, false);
                                                                }
                                                            }
                                                        }

                                                        if (dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() != "")
                                                        {
                                                            email = email + dtAlerts.Rows[i]["sendToSpecificEmail"].ToString() + ";";
                                                        }

                                                        if (dtAlerts.Rows[i]["sendToSpecificSMS"].ToString() != "")
                                                        {
                                                            string[] smss = dtAlerts.Rows[i]["sendToSpecificSMS"].ToString().Split(';');
                                                            foreach (string sms in smss)
                                                            {
                                                                if (sms != "")
                                                                {
                                                                    DbMethods.AddAlertsSMS(dtAlerts.Rows[i]["idAlerts"].ToString(), sms, body, false);
                                                                }
                                                            }
                                                        }

                                                        // One e-mail per movement goes to all collected
                                                        // addresses, and only when the subject is non-empty.
                                                        if (email != "" && subject != "")
                                                        {
                                                            DbMethods.AddAlertsEmail(dtAlerts.Rows[i]["idAlerts"].ToString(), email.Replace(',', ';'), subject, body, "", false, false, Convert.ToBoolean(dtAlerts.Rows[i]["mergeEmailsIntoOne"]));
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
                                AppLog.Log.Error(string.Format("{0} ", UseCloud ? ClientId : ""), ex);
                            }
                            // Set after the catch, so the next window starts at proccessDate even
                            // when this pass threw.
                            lastEntryExitDependencies = proccessDate;

                            ////Update Last Proccess
                            var alert = Logic.CrudService.Get<AlertDto>(Guid.Parse(dtAlerts.Rows[i]["idAlerts"].ToString()));
                            if (alert != null) { alert.LastProcess = proccessDate; Logic.CrudService.Update(alert); }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Only the exception message is added to the text. The exception object goes in as
                // the second argument.
                AppLog.Log.Error(string.Format("{0} Error recalc data: {1}", UseCloud ? ClientId : "", ex.Message), ex);
            }
        }

    }
}
