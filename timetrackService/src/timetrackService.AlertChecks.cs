/*
 * Decides whether a scheduled alert row should fire at a given moment, and checks an employee's
 * documents for expiry on a warning date. NeedToExecute reads the row's scheduling columns.
 * Monthly alerts match on day of month only. Repeating and one-off alerts must match on the day
 * and then on hour and minute. CheckAndSendAlertsDocumentsEnding turns a list of document-kind
 * digits into per-kind lookups, and hands each record whose expiry date equals the warning date to
 * NeedToSendEmails, with ProcessDocuments doing the table scan. Smaller helpers gate alerts on
 * fingerprint records, alert type and the end of the scheduled day, and split a property string.
 */
using System;
using System.Data;
using System.Linq;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.domain.Entities;


namespace time.track
{
    partial class timetrackService
    {
        /// <summary>
        /// Returns true only when the row's schedule matches dateToStart; any exception while
        /// reading or converting columns is logged and the result is false.
        /// </summary>
        bool NeedToExecute(DataRow dr, DateTime dateToStart)
        {
            bool bRet = false;

            try
            {
                // só é enviado se um dos Dias da semana e horas coicidirem
                bool oneTimePerMonth = Convert.ToBoolean(dr["oneTimePerMonth"]);
                // Monthly alerts compare the day number only and skip the time check, so
                // dayOfMonth 15 returns true for every call made on the 15th.
                if (oneTimePerMonth)
                {
                    int dayOfMonth = Convert.ToInt32(dr["dayOfMonth"]);
                    if (dateToStart.Day == dayOfMonth)
                    {
                        return true;
                    }
                }
                else
                {
                    bool repeat = Convert.ToBoolean(dr["repeat"]);
                    if (repeat)
                    {
                        string daysToRepeat = dr["daysToRepeat"].ToString();
                        // Weekday codes run 1 for Sunday through 7 for Saturday; the initial "1"
                        // is what is used if no case sets a value.
                        var weekDayId = "1";
                        switch (dateToStart.DayOfWeek.ToString())
                        {
                            case "Sunday":
                                weekDayId = "1";
                                break;
                            case "Monday":
                                weekDayId = "2";
                                break;
                            case "Tuesday":
                                weekDayId = "3";
                                break;
                            case "Wednesday":
                                weekDayId = "4";
                                break;
                            case "Thursday":
                                weekDayId = "5";
                                break;
                            case "Friday":
                                weekDayId = "6";
                                break;
                            case "Saturday":
                                weekDayId = "7";
                                break;
                        }
                        // Contains is a substring test on the stored text, so "2,4,6" matches
                        // Monday, Wednesday and Friday whatever separator is used.
                        if (daysToRepeat.Contains(weekDayId))
                        {
                            bRet = true;
                        }
                    }
                    else
                    {
                        // vê se se trata da data agendada
                        DateTime dateAlert = Convert.ToDateTime(dr["date"]);
                        // Only year, month and day are compared, so any time part stored in the
                        // date column is ignored here.
                        if (dateAlert.Day == dateToStart.Day && dateAlert.Month == dateToStart.Month && dateAlert.Year == dateToStart.Year)
                        {
                            bRet = true;
                        }
                    }

                    // bRet only records a day match at this point; true is returned only if the
                    // hour and minute also match below.
                    if (bRet)
                    {
                        // está no dia a recordar, pode avançar para as horas
                        string time = dr["time"].ToString();
                        // The time is read as "H:m[:s]" with missing parts defaulting to 0, so an
                        // empty value means midnight and "9:30" becomes 09:30:00.
                        var arrTime = string.IsNullOrEmpty(time) ? new string[0] : time.Split(':');
                        DateTime dtAlert = new DateTime(dateToStart.Year, dateToStart.Month, dateToStart.Day, arrTime.Length > 0 ? Convert.ToInt32(arrTime[0]) : 0, arrTime.Length > 1 ? Convert.ToInt32(arrTime[1]) : 0, arrTime.Length > 2 ? Convert.ToInt32(arrTime[2]) : 0);
                        // Seconds are not compared, so with "9:30" any dateToStart from 09:30:00
                        // to 09:30:59 returns true.
                        if (dtAlert.Hour == dateToStart.Hour && dtAlert.Minute == dateToStart.Minute)
                        {
                            return true;
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // The client id is prefixed to the message only in cloud mode.
                AppLog.Log.Error((UseCloud ? this.ClientId : "") + " Error function needToExecute: " + ex.Message, ex);
            }

            return false;
        }
        /// <summary>
        /// Returns true only when the flag is set and the employee has no fingerprint rows (null or
        /// empty table); with the flag off it always returns false.
        /// </summary>
        bool NeedFingerPrintToSendAlert(bool onlySendIfEmployeeHasFingerPrint, string idEmployees)
        {
            if (onlySendIfEmployeeHasFingerPrint)
            {
                var dt = DbMethods.GetEmployeeFingerPrint(idEmployees);
                if (dt == null || dt.Rows.Count == 0)
                    return true;
            }
            return false;
        }
        private bool AlertsToCheckExecution(Guid typeAlert)
        {
            // True for exactly these five alert type ids; every other type returns false.
            return typeAlert == AppIdentifiers.idAlertsTypeDocumentsEnding || typeAlert == AppIdentifiers.idAlertsTypePackageHoursAvailable ||
                    typeAlert == AppIdentifiers.idAlertsTypeReportsAvailaible || typeAlert == AppIdentifiers.idAlertsTypeDocumentsNotFilled || 
                    typeAlert == AppIdentifiers.idAlertsTypeInfoOfSchedule;
        }
        /// <summary>
        /// The schedule for dateProcess is always assigned to the out parameter, even when the
        /// result is false; the result is true only when dateNow is strictly later than that
        /// schedule's EndOfDay.
        /// </summary>
        private bool AlertCanBeProcessed(string idEmployees, DateTime dateProcess, out ScheduleDto schedules, DateTime dateNow)
        {
            schedules = Logic.Core.GetScheduleFromDate(idEmployees, dateProcess);
            if (dateNow > schedules.EndOfDay)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Expects "key=days:designation", for example "Days=30:Contract" gives (30, "Contract"); a
        /// non-numeric day count gives 0, and text without a colon gives (0, "").
        /// </summary>
        private (int days, string designation) ParseProperties(string properties)
        {
            var props = properties.Split(':');
            if (props.Length > 1)
            {
                int.TryParse(props[0].Split('=')[1], out int days);
                string designation = props[1];
                return (days, designation);
            }
            return (0, string.Empty);
        }
        private void CheckAndSendAlertsDocumentsEnding(DataRow drEmployeesAlerts, string idEmployees, string documents, DateTime warningDate)
        {
            // Strips the prefix and the separators so that each remaining character is one
            // document-kind code, for example "Documents=1,4;" becomes "14"; characters with no
            // matching case are ignored.
            documents = documents.Replace(",", "")
                           .Replace("Documents=", "")
                           .Replace(";", "");
            foreach (char d in documents)
            {
                switch (d)
                {
                    case '1':
                        //Contracto
                        var employeeContracts = Logic.EmployeeRepository.GetEmployeeContractAggregateListDto(Guid.Parse(idEmployees));
                        // Contracts without an end date are skipped, and one send happens when any
                        // contract ends on the warning date.
                        if (employeeContracts != null && employeeContracts.Count > 0 && employeeContracts.Any(x => x.EmployeeContract.EndDate.HasValue && x.EmployeeContract.EndDate.Value.Date == warningDate.Date))
                        {
                            NeedToSendEmails(drEmployeesAlerts, warningDate.Date);
                        }
                        break;
                    case '2':
                        //Competence
                        var employeeCompetences = DbMethods.GetEmployeeSkills(idEmployees);
                        ProcessDocuments(drEmployeesAlerts, idEmployees, warningDate, employeeCompetences, "dateEnd");
                        break;
                    case '3':
                        //Functions
                        var employeeFunctions = DbMethods.GetEmployeeCareerFunction(idEmployees);
                        ProcessDocuments(drEmployeesAlerts, idEmployees, warningDate, employeeFunctions, "endDate");
                        break;
                    case '4':
                        //Medicine Exams
                        var employeeMedicineExams = DbMethods.getAllAptitudeExamsEmployee(idEmployees);
                        ProcessDocuments(drEmployeesAlerts, idEmployees, warningDate, employeeMedicineExams, "expirationDate");
                        break;
                    case '5':
                        //Operational Skills
                        var employeeOperationalSkills = DbMethods.GetEmployeeOperationalSkills(idEmployees);
                        ProcessDocuments(drEmployeesAlerts, idEmployees, warningDate, employeeOperationalSkills, "dateEnd");
                        break;
                    case '6':
                        //Identity
                        DateTime expireDateIdentity = Conversions.GetDateTimeFromString(CryptorEngine.Decrypt(drEmployeesAlerts["identityTicketDate"].ToString()));
                        if (expireDateIdentity.Date == warningDate.Date)
                        {
                            NeedToSendEmails(drEmployeesAlerts, expireDateIdentity.Date);
                        }
                        break;
                    case '7':
                        //Generic document type
                        var employeeDocuments = DbMethods.GetEmployeeDocuments(idEmployees, ""); // employee documents
                        ProcessDocuments(drEmployeesAlerts, idEmployees, warningDate, employeeDocuments, "expirationDate");
                        break;
                }
            }
        }
        /// <summary>
        /// Scans the given table for a row whose named date column falls on the warning date; a
        /// null or empty table does nothing.
        /// </summary>
        private void ProcessDocuments(DataRow drEmployeesAlerts, string idEmployees, DateTime warningDate, DataTable dtDocuments, string dateColumnName)
        {
            if (dtDocuments != null && dtDocuments.Rows.Count > 0)
            {
                foreach (DataRow dr in dtDocuments.Rows)
                {
                    // Compares the date only. Rows whose column named by dateColumnName is DBNull
                    // are skipped.
                    if (Convert.IsDBNull(dr[dateColumnName]))
                        continue;
                    DateTime expireDateCompetence = Convert.ToDateTime(dr[dateColumnName]);
                    if (expireDateCompetence.Date == warningDate.Date)
                    {
                        NeedToSendEmails(drEmployeesAlerts, expireDateCompetence.Date);
                        // Stopping at the first match means each document kind triggers at most
                        // one NeedToSendEmails call, even if several records expire on the same
                        // day.
                        break;
                    }
                }
            }
        }
    }
}
