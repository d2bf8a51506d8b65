/*
 * Pulls the employee list from the uMan API into the local employee table. It tests the
 * connection, reads every local employee once, then walks the remote list. For each remote
 * employee whose id is numeric, it updates the matching local row or inserts a new one with
 * default values. The async client calls are awaited synchronously with GetAwaiter().GetResult(),
 * so the import blocks its thread until each call ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using track.domain;
using track.infrastructure.integration;
using track.infrastructure.logging;

namespace time.track
{
    partial class timetrackService
    {
        /// <summary>The one gate of the process that caps the recalculation services running at once.</summary>
        private static readonly RecalcConcurrencyGate RecalcGate = CreateRecalcGate();

        /// <summary>The Eticadata session cookies of the last login, sent with every later call.</summary>
        private List<Cookie> cookies;

        /// <summary>
        /// Creates or updates local employees from the uMan employee list, matched by employee
        /// number; an employee stays enabled until the resignation date passes.
        /// </summary>
        private void uManImportEmployees(string apiUrl, string login, string pass)
        {
            // The client is built on each call from the URL and credentials passed in; nothing of
            // it is kept between imports.
            uManWS uManApi = new uManWS(apiUrl, login, pass);

            // If the connection test fails, the import is logged and ends before any local data is
            // read or written.
            if (!uManApi.TestConnection().GetAwaiter().GetResult())
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Error connect to uMan API");
                return;
            }

            // The local list is read once, before the loop, so rows inserted during this run are
            // not in it. If two uMan entries share a number, both miss the lookup and both go
            // through AddOrUpdateEmployee, not UpdateEmployee.
            DataTable dtAllEmployees = DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false);
            List<uManWS.EmployeeUMan> employees = uManApi.GetEmployees().GetAwaiter().GetResult();

            foreach (uManWS.EmployeeUMan e in employees)
            {
                // The remote id must parse as an int to be matched. For example, "0123" becomes
                // 123, while "A12" is logged and skipped.
                if (!int.TryParse(e.employeeId, out int number))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " uMan employee without a number: " + e.employeeId);
                    continue;
                }

                // DateTime.MinValue means no resignation date, so the employee stays enabled. The
                // compare uses DateTime.Now with its time, so a resignation dated today at
                // midnight already counts as passed. A date of tomorrow keeps the employee
                // enabled.
                bool enable = e.resignationDate == DateTime.MinValue || e.resignationDate > DateTime.Now;
                // A missing admission date falls back to today's date with the time cut off. The
                // value is only used in the insert branch.
                DateTime admissionDate = e.admissionDate == DateTime.MinValue ? DateTime.Now.Date : e.admissionDate;

                // The filter compares the number column as text. Only the first matching row is
                // updated if several share the number.
                DataRow[] dr = dtAllEmployees.Select("number = '" + number + "'");
                if (dr != null && dr.Length > 0)
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Update employee " + number);
                    // An update sends only the name and enabled state from uMan. The admission
                    // date and every other remote field are left out of this call.
                    DbMethods.UpdateEmployee(dr[0]["idEmployees"].ToString(), number, e.name, enable);
                }
                else
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " insert employee " + number);
                    // The arguments are positional, so adding or reordering a parameter of
                    // AddOrUpdateEmployee shifts every value after it. The raw employeeId text
                    // goes in along with the parsed number, and the name is passed twice.
                    DbMethods.AddOrUpdateEmployee(number, e.name, 0, 0, new DateTime(1900, 1, 1), AppIdentifiers.idDepartment, "", "", DateTime.Now, AppIdentifiers.idCity, "0", AppIdentifiers.idCountry, admissionDate, AppIdentifiers.idNationality, "", "", string.Empty, AppIdentifiers.idCity, AppIdentifiers.idCountry, "", "", "", string.Empty, string.Empty, "0", "", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, enable, string.Empty, "-1", true, AppIdentifiers.idProfile, "", AppIdentifiers.idAcademicDegree, "Full-Time", e.name, 1, string.Empty, e.employeeId, string.Empty, Convert.ToInt32(Logic.Parameters.ParametersDto.UseHourPackage), 0, "0", "", 0, 4, 0, string.Empty, 0, "1", 0, "", "", "", AppIdentifiers.idCity, Logic.Parameters.ParametersDto.IgnoreHolidays, new DateTime(1900, 1, 1), "", "", Logic.Parameters.ParametersDto.IgnoreExtraHours, false, 0, 0, 0, false, false, "", true, true, "", AppIdentifiers.idCostCenter, "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");
                }
            }
        }
    }
}
