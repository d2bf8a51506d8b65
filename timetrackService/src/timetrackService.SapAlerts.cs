/*
 * Writes movement records for a set of employees to a fixed-layout text file, and runs a daily
 * alert pass that emails employees' superiors about lateness, unjustified absences and extra
 * hours. ProcessInfosMULTIFiles reads movements through DbMethods, builds one line per movement
 * and writes them to a file whose name has date-time tokens filled in. ProcessAlertsSAP walks all
 * employees, checks each against several windows ending yesterday, and calls ProcessEmail once per
 * threshold crossed. ProcessEmail resolves the superiors' addresses and sends the message with the
 * configured email settings. LoadAlertsVariables resets three DataTable fields shared with the
 * rest of the partial class, and errors in each method are caught and logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using track.domain;
using track.domain.Constants;
using track.infrastructure.logging;

namespace time.track
{
    partial class timetrackService
    {
        /// <summary>
        /// Writes one fixed-layout line per movement that GetMovimentsFromIntervalByCreatedAt
        /// returns for the employees and date range, and returns true once the writer is closed. It
        /// returns false when that query gives null or when any step throws, and logs the exception
        /// in the second case. dtEmployees must have an idEmployees column.
        /// </summary>
        private bool ProcessInfosMULTIFiles(DateTime startDate, DateTime endDate, String companyCode, DataTable dtEmployees, String fileName)
        {
            try {

                DateTime now = System.DateTime.Now;
                
                List<String> employees = new List<string>();
                // The ids are collected as strings into a list, the form the movement query takes.
                foreach (DataRow dr in dtEmployees.Rows) employees.Add(dr["idEmployees"].ToString());

                // Every token is filled from the same captured now, so the fields agree with each
                // other. Replace is ordinal and case-sensitive, so "MM" (month) and "mm" (minute)
                // stay distinct. Any other part of the name containing these letter pairs is
                // replaced too.
                fileName = fileName.Replace("yyyy", now.ToString("yyyy")).Replace("MM", now.ToString("MM")).Replace("dd", now.ToString("dd")).Replace("HH", now.ToString("HH")).Replace("mm", now.ToString("mm")).Replace("ss", now.ToString("ss"));
                DataTable dtMoviments = DbMethods.GetMovimentsFromIntervalByCreatedAt(employees, startDate, endDate);

                // A null table creates no file and returns false, while an empty table still
                // creates an empty file.
                if (dtMoviments == null) return false;
                // A name without a backslash is treated as bare and placed in
                // InfosMULTIFolderLocation, and a name with one is used as given. CreateText then
                // overwrites any existing file of that name.
                if (!fileName.Contains("\\")) {
                    fileName = InfosMULTIFolderLocation + "\\" + fileName;
                }
                StreamWriter sw = System.IO.File.CreateText(fileName);
                StringBuilder lineOUTBuilder = new StringBuilder("");

                for (int i = 0; i < dtMoviments.Rows.Count; i++)
                {
                    // Record layout in order: "@", shifted device character, "0", B1 or B2, "1",
                    // yyMMddHHmm of the movement, "0", "000000", a two-character company code and
                    // a five-digit number. This gives 30 characters when the number fits in five
                    // digits.
                    lineOUTBuilder.Append("@");

                    // Only the first character of deviceNumber is used. An empty value throws, and
                    // the whole call then returns false.
                    char devNumber = dtMoviments.Rows[i]["deviceNumber"].ToString()[0];
                    int bufferint = System.Convert.ToInt32(devNumber);
                    // Shifting the character code by 16 moves the digits '0'..'9' to '@'..'I'. For
                    // example, '1' (49) becomes 'A' (65).
                    bufferint = bufferint + 16;
                    devNumber = System.Convert.ToChar(bufferint);

                    String numero = "" + devNumber;
                    lineOUTBuilder.Append(numero);
                    lineOUTBuilder.Append("0");
                    // The three entry movement types are written as B1, and every other type as
                    // B2.
                    if (dtMoviments.Rows[i]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryWork.ToString() || dtMoviments.Rows[i]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString() || dtMoviments.Rows[i]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryExtraHours.ToString()) {
                        lineOUTBuilder.Append("B1");
                    }else {
                        lineOUTBuilder.Append("B2");
                    }
                    lineOUTBuilder.Append("1");
                    // The five two-digit fields give ten digits with no separators on a 24-hour
                    // clock, and seconds are dropped.
                    DateTime aux = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                    lineOUTBuilder.Append(String.Format("{0:yy}", aux));
                    lineOUTBuilder.Append(String.Format("{0:MM}", aux));
                    lineOUTBuilder.Append(String.Format("{0:dd}", aux));
                    lineOUTBuilder.Append(String.Format("{0:HH}", aux));
                    lineOUTBuilder.Append(String.Format("{0:mm}", aux));
                    lineOUTBuilder.Append("0");
                    lineOUTBuilder.Append("000000");

                    // The company code is forced to exactly two characters: "ABC" becomes "AB",
                    // "7" becomes "07", and an empty code becomes "00".
                    String codEmpresa = companyCode;
                    if (codEmpresa.Length > 2)
                    {
                        codEmpresa = codEmpresa.Substring(0, 2);
                    }
                    while (codEmpresa.Length < 2) codEmpresa = "0" + codEmpresa;

                    lineOUTBuilder.Append(codEmpresa);

                    int checkNumber = Convert.ToInt32(dtMoviments.Rows[i]["number"]);
                    // "#00000" pads to at least five digits, so 42 becomes "00042". Values above
                    // 99999 print all their digits and lengthen the line.
                    lineOUTBuilder.Append(checkNumber.ToString("#00000"));

                    sw.WriteLine(lineOUTBuilder);
                    // A fresh builder per row keeps each line's text separate from the previous
                    // one.
                    lineOUTBuilder = new StringBuilder("");
                }
                if (dtMoviments != null) dtMoviments.Dispose();
                // Closing the writer flushes the buffered lines to the file.
                if (sw != null) sw.Close();
                
                return true;
            }
            catch (Exception ex) {
                // Log lines carry ClientId as a prefix only when UseCloud is set.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing Out Files", ex);
                return false;
            }
        }

        /*
         * Processamento dos alertas rh
         */
        private void ProcessAlertsSAP()
        {
            // Checks every employee returned by getAllEmployeesDetails against six rules measured
            // up to yesterday, calling ProcessEmail for each rule crossed, so one employee can
            // trigger several emails in a run. The try wraps the whole loop, so an exception for
            // one employee ends the run for the remaining ones. Email failures are caught inside
            // ProcessEmail and do not reach here.
            try {

                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start Process alerts SAP " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // All windows end at yesterday, so today's partial data is left out. Yesterday
                // also fixes the month and year, so on the first of a month the month windows
                // cover the whole previous month.
                DateTime date = DateTime.Now.AddDays(-1);

                DataTable employees = DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), false, false);
                for (int i = 0; i < employees.Rows.Count; i++)
                {
                    String idEmployee = employees.Rows[i]["idEmployees"].ToString();

                    // The lateness window starts at midnight 30 days before yesterday.
                    DateTime startDate = date.AddDays(-30);

                    startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
                    DateTime endDate = AppConstants.GetEndDay(date);

                    DataTable dt = DbMethods.GetWorkResume(startDate, endDate, idEmployee, "", false, false, false, false, false, false);
                    int numReatrasos = 0;
                    // Counts the unbroken run of late rows at the end of the table, stopping at
                    // the first row not flagged late. Flags F,T,T,T,T,T give 5 and raise
                    // ConsecutiveLates, while T,T,T,T,T,F give 0.
                    for (int i1 = dt.Rows.Count - 1; i1 >= 0; i1--)
                    {
                        if (Convert.ToBoolean(dt.Rows[i1]["late"])) {
                            numReatrasos++;
                        }else {
                            break;
                        }
                    }
                    if (numReatrasos >= 5) {
                        ProcessEmail(idEmployee, "ConsecutiveLates");
                    }

                    startDate = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
                    endDate = AppConstants.GetEndDay(date);
                    // Counts absences with reason idReasonsFault from the first of yesterday's
                    // month. More than 3 rows, that is 4 or more, raise MonthFaults.
                    dt = DbMethods.GetEmployeeDatePeriodAbsencesByReason(idEmployee, startDate, endDate, AppIdentifiers.idReasonsFault.ToString());
                    if (dt != null && dt.Rows.Count > 3) {
                        ProcessEmail(idEmployee, "MonthFaults");
                    }

                    startDate = new DateTime(date.Year, 1, 1, 0, 0, 0);
                    endDate = AppConstants.GetEndDay(date);
                    // Same count from January 1 of yesterday's year, where 13 or more rows raise
                    // YearFaults. A null result skips the check.
                    dt = DbMethods.GetEmployeeDatePeriodAbsencesByReason(idEmployee, startDate, endDate, AppIdentifiers.idReasonsFault.ToString());
                    if (dt != null && dt.Rows.Count > 12) {
                        ProcessEmail(idEmployee, "YearFaults");
                    }

                    startDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                    endDate = AppConstants.GetEndDay(date);
                    // Extra-hour quantities for yesterday alone are summed, and only a total above
                    // 2 alerts. For example, 1.5 plus 1.0 (2.5) alerts, while exactly 2 does not.
                    int maxHoursExtraDay = 2;
                    DataTable dtHEday = DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, startDate, endDate, "");
                    if (dtHEday != null && dtHEday.Rows.Count > 0) {
                        double sum = 0;
                        for (int i1 = 0; i1 < dtHEday.Rows.Count; i1++)
                        {
                            sum += Convert.ToDouble(dtHEday.Rows[i1]["quantity"]);
                        }
                        if (sum > maxHoursExtraDay) {
                            ProcessEmail(idEmployee, "ExtraHoursDay");
                        }
                    } 
                    
                    startDate = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
                    endDate = AppConstants.GetEndDay(date);
                    // Month-to-date quantities must sum to more than 40 to raise ExtraHoursMonth.
                    int maxHoursExtraMonth = 40;
                    DataTable dtHEmonth = DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, startDate, endDate, "");
                    if (dtHEmonth != null && dtHEmonth.Rows.Count > 0) {
                        double sum = 0;
                        for (int i1 = 0; i1 < dtHEmonth.Rows.Count; i1++)
                        {
                            sum += Convert.ToDouble(dtHEmonth.Rows[i1]["quantity"]);
                        }
                        if (sum > maxHoursExtraMonth) {
                            ProcessEmail(idEmployee, "ExtraHoursMonth");
                        }
                    }

                    startDate = new DateTime(date.Year, 1, 1, 0, 0, 0);
                    endDate = AppConstants.GetEndDay(date);
                    // Year-to-date quantities must sum to more than 200 to raise ExtraHoursYear.
                    int maxHoursExtraYear = 200;
                    DataTable dtHEyear = DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, startDate, endDate, "");
                    if (dtHEyear != null && dtHEyear.Rows.Count > 0) {
                        double sum = 0;
                        for (int i1 = 0; i1 < dtHEyear.Rows.Count; i1++)
                        {
                            sum += Convert.ToDouble(dtHEyear.Rows[i1]["quantity"]);
                        }
                        if (sum > maxHoursExtraYear) {
                            ProcessEmail(idEmployee, "ExtraHoursYear");
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error processing alerts: ", ex);
            }
            finally {
                // The finish line is logged whether the run completed or stopped on an exception.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish Process alerts SAP " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }


        /// <summary>
        /// Sends one alert email about idEmployee to the superiors listed by GetEmployeeSuperior,
        /// with the subject and body chosen by type. Nothing is sent when the employee or the
        /// superiors are not found, or when type is not one of the six handled names. Exceptions
        /// are logged and swallowed so the alert loop continues.
        /// </summary>
        private void ProcessEmail(String idEmployee, String type)
        {
            try {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Employee with ID: " + idEmployee + ", have an alert. Type of alert: " + type + " ");

                DataTable dtEmployee = DbMethods.getEmployee(idEmployee, true);

                DataTable dt = DbMethods.GetEmployeeSuperior(idEmployee);
                // Both lookups must return at least one row before any message is built.
                if (dt != null && dt.Rows.Count > 0 && dtEmployee != null && dtEmployee.Rows.Count > 0) {

                    String emails = "";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataTable dtl = DbMethods.getEmployee(dt.Rows[i]["idEmployeesSuperior"].ToString(), true);
                        if (dtl != null && dtl.Rows.Count > 0) {
                            String email = dtl.Rows[0]["companyEmail"].ToString();
                            // A company address shorter than 6 characters counts as missing, and
                            // the personal address is tried instead. An address is used only if it
                            // has at least 6 characters, and each accepted one is appended with a
                            // trailing ";" to form a single recipient list.
                            if (email == "" || email.Length < 6) {
                                email = dtl.Rows[0]["personalEmail"].ToString();
                            }
                            if (email != "" && email.Length >= 6) {
                                emails += email + ";";
                                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Send mail to: " + email);
                            }
                        }
                    }

                    // The employee's name and rhEmployeeNumber are placed in the body text.
                    String name = dtEmployee.Rows[0]["name"].ToString();
                    String number = dtEmployee.Rows[0]["rhEmployeeNumber"].ToString();

                    String subject = "";
                    String body = "";
                    // Type strings must match those passed by ProcessAlertsSAP exactly. The counts
                    // in each message are fixed text and are not read from the data.
                    switch (type)
                    {
                        case "ConsecutiveLates":
                            subject = "Aviso de atrasos";
                            body = "Bom dia, o funcionário " + name + ", com o número " + number + " teve atrasos em 5 dias consecutivos!";
                            break;
                        case "MonthFaults":
                            subject = "Aviso de faltas mensais";
                            body = "Bom dia, o funcionário " + name + ", com o número " + number + " teve 3 faltas injustificadas este mês!";
                            break;
                        case "YearFaults":
                            subject = "Aviso de faltas anuais";
                            body = "Bom dia, o funcionário " + name + ", com o número " + number + " teve 12 faltas injustificadas este ano!";
                            break;
                        case "ExtraHoursDay":
                            subject = "Aviso de horas extra";
                            body = "Bom dia, o funcionário " + name + ", com o número " + number + " atingiu o limite de horas extra diárias permitidas por lei!";
                            break;
                        case "ExtraHoursMonth":
                            subject = "Aviso de horas extra";
                            body = "Bom dia, o funcionário " + name + ", com o número " + number + " atingiu o limite de horas extra mensais permitidas por lei!";
                            break;
                        case "ExtraHoursYear":
                            subject = "Aviso de horas extra";
                            body = "Bom dia, o funcionário " + name + ", com o número " + number + " atingiu o limite de horas extra anuais permitidas por lei!";
                            break;
                        default:
                            // An unknown type returns before any email settings are read.
                            return;
                    }

                    // Email settings are built from the current parameters on each call. The
                    // recipient string is passed as built, so it is empty when no superior had a
                    // usable address.
                    global::track.infrastructure.notifications.EmailConfig emailConfig = global::track.infrastructure.notifications.EmailConfigFactory.FromParameters(Logic.Parameters.ParametersDto);
                    global::track.infrastructure.notifications.EmailSendService.SendEmail(emailConfig, subject, body, emails, "");
                }
            }
            catch (Exception ex) {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error send email: ", ex);
            }
        }

        /// <summary>
        /// Replaces the three DataTable fields with new tables, discarding any earlier rows, and
        /// every column holds strings. The two report tables share the same columns, except that
        /// _dtEmployeesReport also has idSuperior.
        /// </summary>
        private void LoadAlertsVariables()
        {
            _dtEmployeesReport = new DataTable();
            _dtEmployeesReport.Columns.Add("idEmployees", typeof(string));
            _dtEmployeesReport.Columns.Add("idSuperior", typeof(string));
            _dtEmployeesReport.Columns.Add("sendToEmployees", typeof(string));
            _dtEmployeesReport.Columns.Add("employeesSubjectTemplate", typeof(string));
            _dtEmployeesReport.Columns.Add("employeesBodyTemplate", typeof(string));
            _dtEmployeesReport.Columns.Add("idEmployeesAlerts", typeof(string));
            _dtEmployeesReport.Columns.Add("sendToSuperior", typeof(string));
            _dtEmployeesReport.Columns.Add("superiorSubjectTemplate", typeof(string));
            _dtEmployeesReport.Columns.Add("superiorBodyTemplate", typeof(string));
            _dtEmployeesReport.Columns.Add("report", typeof(string));
            _dtEmployeesReport.Columns.Add("sendToSpecificEmail", typeof(string));

            _dtAccessReport = new DataTable();
            _dtAccessReport.Columns.Add("idEmployees", typeof(string));
            _dtAccessReport.Columns.Add("sendToEmployees", typeof(string));
            _dtAccessReport.Columns.Add("employeesSubjectTemplate", typeof(string));
            _dtAccessReport.Columns.Add("employeesBodyTemplate", typeof(string));
            _dtAccessReport.Columns.Add("idEmployeesAlerts", typeof(string));
            _dtAccessReport.Columns.Add("sendToSuperior", typeof(string));
            _dtAccessReport.Columns.Add("superiorSubjectTemplate", typeof(string));
            _dtAccessReport.Columns.Add("superiorBodyTemplate", typeof(string));
            _dtAccessReport.Columns.Add("report", typeof(string));
            _dtAccessReport.Columns.Add("sendToSpecificEmail", typeof(string));

            _dtEmployeesMissingSchedule = new DataTable();
            _dtEmployeesMissingSchedule.Columns.Add("idEmployeesAlerts", typeof(string));
            _dtEmployeesMissingSchedule.Columns.Add("subject", typeof(string));
            _dtEmployeesMissingSchedule.Columns.Add("body", typeof(string));
            _dtEmployeesMissingSchedule.Columns.Add("emails", typeof(string));
            // _dtEmployeesMissingSchedule starts with one row of four empty strings, so Rows[0]
            // exists from the start.
            _dtEmployeesMissingSchedule.Rows.Add(new object[] { "", "", "", "" });
        }
    }
}
