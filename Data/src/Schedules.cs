using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Data
{
    /// <summary>
    /// Schedules as they apply to employees: scales, schedule changes, month plans, time zones,
    /// extra hours and the daily work resume. Values travel as SQL parameters.
    /// </summary>
    public class Schedules : MainObject
    {
        public Schedules(string conn)
        {
            SetConnection(conn);
        }

        /// <summary>
        /// The employee's scale days in the period, with the schedule of each day.
        /// </summary>
        public DataTable GetScalesFromEmployeeBetweenDate(string idEmp, DateTime init, DateTime end)
        {
            return GetTable(@"SELECT sc.*, s.name AS scheduleName, s.abbreviation FROM Scale sc LEFT JOIN Schedules s ON s.idSchedules = sc.idSchedules
                WHERE sc.deletedAt IS NULL AND sc.idEmployees = @id AND sc.date BETWEEN @start AND @end ORDER BY sc.date",
                Param("@id", idEmp), Param("@start", init), Param("@end", end));
        }

        /// <summary>
        /// The employee's schedule change on the calendar day of date, with both schedules.
        /// </summary>
        public DataTable GetEmployeeScheduleChangeFromDateSAP(string idEmployee, DateTime date)
        {
            return GetTable(@"SELECT sc.*, sb.name AS scheduleBeforeName, sb.abbreviation AS scheduleBeforeAbbreviation, sa.name AS scheduleAfterName, sa.abbreviation AS scheduleAfterAbbreviation
                FROM SchedulesChanges sc LEFT JOIN Schedules sb ON sb.idSchedules = sc.idScheduleBefore LEFT JOIN Schedules sa ON sa.idSchedules = sc.idScheduleAfter
                WHERE sc.deletedAt IS NULL AND sc.idEmployee = @id AND sc.year = @year AND sc.month = @month AND sc.day = @day",
                Param("@id", idEmployee), Param("@year", date.Year), Param("@month", date.Month), Param("@day", date.Day));
        }

        /// <summary>
        /// Extra hours of the employee (or of the listed employees) in the period with the type's
        /// code; an empty or all-zero idTypeExtraHours means every type.
        /// </summary>
        public DataTable GetEmployeeDatePeriodExtraHours(string idEmployees, DateTime startDate, DateTime endDate, string listIdEmployees, string idTypeExtraHours)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate), Param("@type", idTypeExtraHours) };
            string employees = string.IsNullOrEmpty(listIdEmployees) ? "eh.idEmployees = @id" : $"eh.idEmployees IN ({InParameters(listIdEmployees, "id", parameters)})";
            parameters.Add(Param("@id", idEmployees));
            bool allTypes = string.IsNullOrEmpty(idTypeExtraHours) || (Guid.TryParse(idTypeExtraHours, out Guid type) && type == Guid.Empty);
            return GetTable($@"SELECT eh.*, t.code, t.description, t.factor, e.number, e.name, e.rhEmployeeNumber FROM ExtraHours eh
                INNER JOIN Employees e ON e.idEmployees = eh.idEmployees LEFT JOIN TypeExtraHours t ON t.idTypeExtraHours = eh.idTypeExtraHours
                WHERE eh.deletedAt IS NULL AND {employees} AND eh.date BETWEEN @start AND @end{(allTypes ? "" : " AND eh.idTypeExtraHours = @type")}
                ORDER BY e.number, eh.date", parameters.ToArray());
        }

        /// <summary>
        /// Sets the schedule of one day (1-31) of a month plan; returns the rows changed, or -1.
        /// </summary>
        public int SetMonthScheduleIdScheduleInDay(string idMonthSchedule, int day, string idSchedule)
        {
            if (day < 1 || day > 31)
                return -1;
            return ExecuteNonQuery($"UPDATE MonthSchedules SET day{day} = @idSchedule, updatedAt = @now WHERE idMonthSchedules = @id",
                Param("@idSchedule", idSchedule), Param("@now", DateTime.Now), Param("@id", idMonthSchedule));
        }

        /// <summary>
        /// The profile's month plan of the date's month and the schedule it sets for that day
        /// (idMonthSchedules, idSchedule).
        /// </summary>
        public DataSet GetProfileIdScheduleAndIdMonthScheduleFromDate(string idProfile, DateTime date)
        {
            return GetFromDB($@"SELECT pms.idMonthSchedules, ms.day{date.Day} AS idSchedule FROM ProfileMonthSchedules pms
                INNER JOIN MonthSchedules ms ON ms.idMonthSchedules = pms.idMonthSchedules
                WHERE pms.deletedAt IS NULL AND ms.deletedAt IS NULL AND pms.idProfile = @id AND pms.year = @year AND pms.month = @month",
                Param("@id", idProfile), Param("@year", date.Year), Param("@month", date.Month));
        }

        /// <summary>
        /// Total extra hours of the listed employees' work resume in the period, in minutes.
        /// </summary>
        public int GetTotalWorkResumeExtraHours(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate) };
            DataTable dt = GetTable($@"SELECT ISNULL(SUM(DATEPART(hour, wr.extraHours) * 60 + DATEPART(minute, wr.extraHours)), 0) FROM WorkResume wr
                WHERE wr.deletedAt IS NULL AND wr.idEmployee IN ({InParameters(listIdEmployees, "id", parameters)}) AND wr.date BETWEEN @start AND @end", parameters.ToArray());
            return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
        }

        /// <summary>
        /// The employee's time zones valid on the date, each with its device's name (device).
        /// </summary>
        public DataTable GetTimeZonesOfEmployeeForDate(string idEmployees, DateTime date)
        {
            return GetTable(@"SELECT tzes.*, tz.name AS timeZoneName, d.name AS device FROM TimeZonesEmployeesSchedules tzes
                INNER JOIN Devices d ON d.idDevices = tzes.idDevices LEFT JOIN TimeZones tz ON tz.idTimeZones = tzes.idTimeZones
                WHERE tzes.deletedAt IS NULL AND d.deletedAt IS NULL AND tzes.idEmployees = @id AND tzes.startDate <= @date AND (tzes.endDate IS NULL OR tzes.endDate >= @date)
                ORDER BY d.name", Param("@id", idEmployees), Param("@date", date));
        }

        /// <summary>
        /// Daily work resume with the employee and department, of one employee or of the listed
        /// ones (an empty or all-zero list means none), filtered as the flags ask.
        /// </summary>
        public DataTable GetWorkResume(DateTime startDate, DateTime endDate, string idEmployee, string listIdEmployees, bool onlyWithErrors, bool orderDesc,
            bool onlyExtraHoursApproved, bool onlyExtraHoursGreaterThan0, bool errorsAndNotApproved, bool onlyValidated)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate), Param("@id", idEmployee) };
            string sql = @"SELECT wr.*, e.idEmployees, e.number, e.name, e.rhEmployeeNumber, dep.name AS depName FROM WorkResume wr
                INNER JOIN Employees e ON e.idEmployees = wr.idEmployee LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                WHERE wr.deletedAt IS NULL AND e.deletedAt IS NULL AND wr.date BETWEEN @start AND @end";
            if (!string.IsNullOrEmpty(idEmployee))
                sql += " AND wr.idEmployee = @id";
            else if (!string.IsNullOrEmpty(listIdEmployees) && !(Guid.TryParse(listIdEmployees.Trim('\''), out Guid id) && id == Guid.Empty))
                sql += $" AND wr.idEmployee IN ({InParameters(listIdEmployees, "e", parameters)})";
            if (onlyWithErrors)
                sql += " AND (wr.fault = 1 OR wr.hasExceptions = 1)";
            else if (errorsAndNotApproved)
                sql += " AND (wr.fault = 1 OR wr.hasExceptions = 1 OR wr.hasMovementsToApprove = 1 OR wr.hasAbsencesToApprove = 1 OR wr.hasVacationsToApprove = 1)";
            if (onlyExtraHoursApproved)
                sql += " AND wr.extraHoursAproved = 1";
            if (onlyExtraHoursGreaterThan0)
                sql += " AND DATEPART(hour, wr.extraHours) * 60 + DATEPART(minute, wr.extraHours) > 0";
            if (onlyValidated)
                sql += " AND wr.closed = 1";
            return GetTable(sql + (orderDesc ? " ORDER BY e.number, wr.date DESC" : " ORDER BY e.number, wr.date"), parameters.ToArray());
        }

        /// <summary>
        /// Meal allowances of the period summed per listed employee.
        /// </summary>
        public DataTable GetWorkResumeMealAllowanceTotal(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate) };
            return GetTable($@"SELECT e.idEmployees, e.number, e.name, e.rhEmployeeNumber, dep.name AS depName, SUM(ISNULL(wr.meal, 0)) AS total FROM WorkResume wr
                INNER JOIN Employees e ON e.idEmployees = wr.idEmployee LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                WHERE wr.deletedAt IS NULL AND e.deletedAt IS NULL AND wr.idEmployee IN ({InParameters(listIdEmployees, "id", parameters)}) AND wr.date BETWEEN @start AND @end
                GROUP BY e.idEmployees, e.number, e.name, e.rhEmployeeNumber, dep.name ORDER BY e.number", parameters.ToArray());
        }

        /// <summary>
        /// Schedule swap requests made by or aimed at the listed employees in the period; status
        /// and statusSuperior filter when not negative and not zero respectively.
        /// </summary>
        public DataTable GetSchedulesChangesRequests(string listIdEmployees, DateTime startDate, DateTime endDate, int status, int statusSuperior)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { Param("@start", startDate), Param("@end", endDate), Param("@status", status), Param("@statusSuperior", statusSuperior) };
            string ids = InParameters(listIdEmployees, "id", parameters);
            return GetTable($@"SELECT scr.*, er.number, er.name AS nameEmployeeRequest, e1.name AS nameEmployeeTarget1, e2.name AS nameEmployeeTarget2,
                s1.name AS scheduleEmployee1, s2.name AS scheduleEmployee2 FROM SchedulesChangesRequests scr
                INNER JOIN Employees er ON er.idEmployees = scr.idEmployeesRequest
                LEFT JOIN Employees e1 ON e1.idEmployees = scr.idEmployeesTarget1 LEFT JOIN Employees e2 ON e2.idEmployees = scr.idEmployeesTarget2
                LEFT JOIN Schedules s1 ON s1.idSchedules = scr.idSchedulesEmployee1 LEFT JOIN Schedules s2 ON s2.idSchedules = scr.idSchedulesEmployee2
                WHERE scr.deletedAt IS NULL AND scr.date BETWEEN @start AND @end
                AND (scr.idEmployeesRequest IN ({ids}) OR scr.idEmployeesTarget1 IN ({ids}) OR scr.idEmployeesTarget2 IN ({ids}))
                {(status >= 0 ? "AND scr.status = @status " : "")}{(statusSuperior > 0 ? "AND scr.statusSuperior = @statusSuperior " : "")}ORDER BY scr.date", parameters.ToArray());
        }
    }
}
