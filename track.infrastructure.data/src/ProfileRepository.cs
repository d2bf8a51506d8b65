/*
 * Reads employee profile assignments, profile lists and employee ids by building SQL text and
 * running it through the injected GenericRepository.QueryCustom. For schedules, the public entry
 * splits employee ids into batches of 100. Each batch loads the overlapping EmployeeProfile rows
 * once, then builds one SELECT per employee with one column per day, unions those SELECTs and maps
 * each dynamic row back into a per-day Guid dictionary. The profile and employee-id queries add
 * WHERE clauses chosen by an admin flag, a department list and the calling user's employee id. No
 * state is shared beyond the repository field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class ProfileRepository : IProfileRepository
    {
        /// <summary>
        /// The only data access path: every query here is sent as raw SQL text through QueryCustom.
        /// </summary>
        private readonly GenericRepository _repository;

        public ProfileRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Null or empty input returns an empty list without querying. Otherwise results are
        /// concatenated in batch order; for example, 250 ids run as batches of 100, 100 and 50, so
        /// three SQL round trips.
        /// </summary>
        public List<EmployeeProfileSchedulesDto> GetEmployeeProfileSchedulesListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeProfileSchedulesDto>();
            }

            var allResults = new List<EmployeeProfileSchedulesDto>();

            // Process in batches of 100
            const int batchSize = 100;
            for (int i = 0; i < idEmployeesList.Count; i += batchSize)
            {
                var batch = idEmployeesList.Skip(i).Take(batchSize).ToList();
                var batchResults = GetEmployeeProfileSchedulesListDtoBatch(batch, startDate, endDate);
                allResults.AddRange(batchResults);
            }

            return allResults;
        }

        /// <summary>
        /// Produces one DTO per enabled, non-deleted employee in the batch. Disabled or deleted
        /// employees yield no row, so the result can be shorter than the input.
        /// </summary>
        private List<EmployeeProfileSchedulesDto> GetEmployeeProfileSchedulesListDtoBatch(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // Only startDate is truncated, so day columns fall on midnight; a time part on endDate
            // still lets that day pass the day <= endDate test.
            startDate = startDate.Date;

            // Profiles are loaded once for the whole batch and then searched in memory for each
            // employee and day.
            var list = this.GetEmployeeProfileListDto(idEmployeesList, startDate, endDate);

            var queries = new List<string>();

            foreach (var id in idEmployeesList)
            {
                var select = new List<string>();
                var joins = new List<string>();
                // Aliases pms1/ms1, pms2/ms2 and so on stay unique inside one employee's SELECT;
                // the counter restarts per employee because each employee gets a separate query.
                int joinIndex = 1;

                DateTime day = startDate;
                while (day <= endDate)
                {
                    // The list is ordered by employee and dataInit, so when assignments overlap
                    // the earliest-starting matching one is used.
                    var profile = list.AsEnumerable().FirstOrDefault(row =>
                        row.IdEmployee == id &&
                        day >= row.DataInit &&
                        day <= row.DataEnd);

                    if (profile != null)
                    {
                        var idProfile = profile.IdProfile;
                        var profileDataEnd = profile.DataEnd;
                        // monthEnd is the first day of the next month. For day 15 of a 31-day
                        // month, with endDate later, monthEndDate becomes day 31; if endDate falls
                        // inside the month, endDate is used instead.
                        var monthEnd = new DateTime(day.Year, day.Month, 1).AddMonths(1);
                        var monthEndDate = monthEnd <= endDate ? monthEnd.AddDays(-1) : endDate;

                        // se a data final da consulta ultpassar a data do perfil, altero pra data do perfil
                        if (monthEndDate > profileDataEnd) { monthEndDate = profileDataEnd; }

                        // The LEFT JOINs keep the employee row even when the profile has no
                        // schedule for that year and month; the day columns then come back NULL
                        // and become Guid.Empty during mapping.
                        joins.Add($@"
            LEFT JOIN ProfileMonthSchedules pms{joinIndex} ON pms{joinIndex}.idProfile = '{idProfile}' AND pms{joinIndex}.deletedAt IS NULL AND pms{joinIndex}.year = {day.Year} AND pms{joinIndex}.month = {day.Month}
            LEFT JOIN MonthSchedules ms{joinIndex} ON ms{joinIndex}.idMonthSchedules = pms{joinIndex}.idMonthSchedules");

                        // Add all columns from day to the last day of this month or endDate
                        while (day.Date <= monthEndDate)
                        {
                            // Reads the dayN column of that month's MonthSchedules row and aliases
                            // it with the ISO date, so the mapping loop can parse the alias back
                            // into a date.
                            var fieldName = $"day{day.Day}";
                            var column = $"ms{joinIndex}.{fieldName} as [{day:yyyy-MM-dd}]";
                            select.Add(column);

                            // When a profile ends mid-month, the outer loop resumes at the next
                            // day and repeats the lookup. A profile starting later in the same
                            // month gets its own join pair.
                            day = day.AddDays(1);
                        }

                        joinIndex++;
                    }
                    // se nao encontrar perfil pra o dia
                    else
                    {
                        // Days without a profile still add exactly one column. Every employee's
                        // SELECT therefore has the same column list, which the UNION ALL requires.
                        var column = $"'{Guid.Empty}' as [{day:yyyy-MM-dd}]";
                        select.Add(column);
                        day = day.AddDays(1);
                    }
                }

                // The leading comma follows e.name. The list is empty only when startDate is after
                // endDate, leaving just the three employee columns.
                string selectStatement = select.Count > 0 ? ", " + string.Join(", ", select) : string.Empty;

                queries.Add($@"
            SELECT e.idEmployees, 
                e.number, 
                e.name{selectStatement}
            FROM Employees e
                {string.Join(Environment.NewLine, joins)}
            WHERE e.deletedAt IS NULL 
                AND e.enable = 1
                AND e.idEmployees = '{id}'");
            }

            var sql = string.Join(" UNION ALL ", queries);

            // SET DATEFORMAT ymd is prefixed once for the whole unioned batch.
            var sqlAllRows = $@"SET DATEFORMAT ymd;
                {sql}";

            var allRows = this._repository.QueryCustom<dynamic>(sqlAllRows);

            var TurnList = new List<EmployeeProfileSchedulesDto>();
            foreach (var rec in allRows)
            {
                var e = new EmployeeProfileSchedulesDto()
                {
                    IdEmployees = Guid.Parse(rec.idEmployees.ToString()),
                    Number = int.Parse(rec.number.ToString()),
                    Name = rec.name.ToString()
                };

                // Dapper-style dynamic rows are enumerated as dictionaries. idEmployees, number
                // and name fail DateTime.TryParse, so only the date-aliased columns reach the
                // schedule.
                foreach (var d in rec as IDictionary<string, object>)
                {
                    if (DateTime.TryParse(d.Key, out DateTime day))
                    {
                        // NULL, empty or non-Guid values are all stored as Guid.Empty, so every
                        // day in the range gets an entry.
                        if (d.Value != null && !string.IsNullOrEmpty(d.Value.ToString()) && Guid.TryParse(d.Value.ToString(), out Guid id))
                        {
                            e.Schedule[day] = id;
                        }
                        else
                        {
                            e.Schedule[day] = Guid.Empty;
                        }
                    }
                }

                TurnList.Add(e);
            }

            return TurnList;
        }

        /// <summary>
        /// An assignment overlaps the range when it starts on or before endDate and ends on or
        /// after startDate. The ordering by employee and dataInit is what the batch method's
        /// FirstOrDefault relies on.
        /// </summary>
        public List<EmployeeProfileDto> GetEmployeeProfileListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeProfileDto>();
            }

            var sql = $@"
                SELECT ep.*
                FROM EmployeeProfile ep
                JOIN Profile p ON ep.idProfile = p.idProfile
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL 
                    AND ep.idEmployee in ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})                     
                    AND ep.dataInit <= '{DateTimeHelper.DateTimeToString(endDate)}' 
                    AND ep.dataEnd >= '{DateTimeHelper.DateTimeToString(startDate)}'
                ORDER BY ep.idEmployee, ep.dataInit";
            return this._repository.QueryCustom<EmployeeProfileDto>(sql).ToList();
        }

        /// <summary>
        /// Returns every active assignment of the given employees regardless of dates. It uses the
        /// same ordering as the ranged overload.
        /// </summary>
        public List<EmployeeProfileDto> GetEmployeeProfileListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeProfileDto>();
            }

            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ep.*
                FROM EmployeeProfile ep 
                JOIN Profile p ON p.idProfile = ep.idProfile
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL
                AND ep.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY ep.idEmployee, ep.dataInit ";
            return this._repository.QueryCustom<EmployeeProfileDto>(sql).ToList();
        }

        /// <summary>
        /// Admins get every non-deleted profile. Others get profiles available to all departments
        /// and the AppIdentifiers.idProfile profile. When departments are given, profiles linked to
        /// them through non-deleted ProfileDepartments rows are added.
        /// </summary>
        public List<ProfileDto> GetProfileListDtos(List<Guid> idDepartmentList, bool isAdmin = false)
        {
            string statement;
            if (isAdmin)
            {
                statement = $@"";
            }
            else
            {
                if (idDepartmentList == null || idDepartmentList.Count == 0)
                {
                    statement = $@"AND (availableToAllDepartments = 1 OR idProfile = '{AppIdentifiers.idProfile}')";
                }
                else
                {
                    statement = $@"AND (availableToAllDepartments = 1 OR idProfile = '{AppIdentifiers.idProfile}' OR idProfile in (SELECT idProfile FROM ProfileDepartments WHERE deletedAt IS NULL AND idDepartment in ({DomainLogicHelper.ListGuidToStringSql(idDepartmentList)})))";
                }
            }

            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Profile 
                WHERE deletedAt IS NULL 
                {statement}
                ORDER BY name ";
            return this._repository.QueryCustom<ProfileDto>(sql).ToList();
        }

        /// <summary>
        /// Passes isAdmin as true, so the department list and user id are ignored. It then parses
        /// the returned strings back into Guids.
        /// </summary>
        public List<Guid> GetEmployeeIdsByProfile(Guid idProfile, DateTime date)
        {
            return this.GetEmployeeIdsByProfileWithUserFilter(idProfile, date, true, null, Guid.Empty).Select(s => Guid.Parse(s)).ToList();
        }

        /// <summary>
        /// Matches employees whose assignment to idProfile covers the date inclusively. Employees
        /// must also be enabled and have typeOfApproval 0, 3 or 4. The result is then narrowed by
        /// the caller's visibility rules.
        /// </summary>
        public List<string> GetEmployeeIdsByProfileWithUserFilter(Guid idProfile, DateTime date, bool isAdmin, List<Guid> idDepartmentList, Guid idUserEmployee)
        {
            var sDate = DateTimeHelper.DateTimeToString(date);

            var sqlBase = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees
                FROM Employees e
                INNER JOIN EmployeeProfile ep ON e.idEmployees = ep.idEmployee
                INNER JOIN Profile p ON ep.idProfile = p.idProfile
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL
                  AND e.idEmployees = ep.idEmployee AND ep.idProfile = p.idProfile
                  AND ep.dataInit <= '{sDate}' AND ep.dataEnd >= '{sDate}'
                  AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4)
                  AND ep.idProfile = '{idProfile}'";

            // Apply filters
            string filter;
            // Admins see every matching employee, so no clause is appended.
            if (isAdmin)
            {
                filter = string.Empty; // No filter for admin
            }
            else if (idDepartmentList != null && idDepartmentList.Count > 0)
            {
                var deptFilter = string.Join(" OR ", idDepartmentList.Select(d => $"e.idDepartment = '{d}'"));
                // Non-admins with departments see employees in any of those departments, plus
                // their own record and their direct subordinates listed in non-deleted
                // EmployeeSuperior rows.
                filter = $" AND ({deptFilter} OR e.idEmployees = '{idUserEmployee}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idUserEmployee}'))";
            }
            else
            {
                // Without departments, visibility shrinks to the user's own record and their
                // subordinates.
                filter = $" AND (e.idEmployees = '{idUserEmployee}' OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idUserEmployee}'))";
            }

            var finalSql = sqlBase + filter;
            // Rows are mapped through EmployeeDto and returned as id strings in query order.
            return this._repository.QueryCustom<EmployeeDto>(finalSql).ToList().Select(r => r.IdEmployees.ToString()).ToList();
        }

    }
}
