/*
 * Reads and writes employee hour-package data: resume rows from HoursPackageResume, monthly manual
 * adjustments from HoursPackageManualAdjustments, and named per-employee values in
 * EmployeesPackageHours. All of it goes through the shared GenericRepository. Read queries embed
 * ids, type identifiers from AppIdentifiers, and dates formatted by
 * DateTimeHelper.DateTimeToString under SET DATEFORMAT ymd, and they skip soft-deleted rows.
 * UpsertEmployeePackageHours makes one lookup per entry, followed by an Update or an Insert. The
 * total method adds an optional manual-adjustment sum to a resume sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;

namespace track.infrastructure.data.Repositories
{
    public class HourPackageRepository : IHourPackageRepository
    {
        private readonly GenericRepository _repository;

        public HourPackageRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        public List<HourPackageResumeDto> GetHourPackageResumeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool all = false)
        {
            if (idEmployeesList is null || !idEmployeesList.Any())
                return new List<HourPackageResumeDto>();

            // When all is false, only rows of the package-hours real type, or with no type, are
            // kept; all = true removes this filter.
            var typeConditions = all ? "" : $"AND (idTypeHourPackageReal = '{AppIdentifiers.idTypeHoursPackageRealPackageHours}' OR idTypeHourPackageReal IS NULL)";
            // BETWEEN includes both ends, and endDate is used exactly as given. A midnight endDate
            // therefore leaves out later times on that day, whereas
            // GetTotalHoursPackageFromEmployeeAndDate extends the end to 23:59:59.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM HoursPackageResume 
                WHERE deletedAt IS NULL
                  AND idEmployee IN (" + DomainLogicHelper.ListGuidToStringSql(idEmployeesList) + @")
                  AND date BETWEEN '" + DateTimeHelper.DateTimeToString(startDate) + "' AND '" + DateTimeHelper.DateTimeToString(endDate) + @"'
                  " + typeConditions + @"
                ORDER BY idEmployee, date";

            return _repository.QueryCustom<HourPackageResumeDto>(sql).ToList();
        }

        public List<HourPackageResumeDto> GetHourPackageResumeListDtoToApproveByEmployees(List<Guid> idEmployeesList, bool deleted)
        {
            // With deleted true, the query selects approved rows whose real type is the ignore
            // identifier; otherwise it selects unapproved rows. Both cases are limited to rows
            // justified by the employee.
            string typeOption = deleted ? $"AND hpr.approved = 'true' AND hpr.idTypeHourPackageReal = '{AppIdentifiers.idTypeHoursPackageRealIgnore}'" : "AND hpr.approved = 'false'";
            var sql = @"SET DATEFORMAT ymd 
            SELECT hpr.*
            FROM HoursPackageResume hpr
            INNER JOIN Employees e ON hpr.idEmployee = e.idEmployees AND e.idEmployees in (" + DomainLogicHelper.ListGuidToStringSql(idEmployeesList) + @")
            WHERE hpr.deletedAt IS NULL AND hpr.justificationByEmployee = 'true' " + typeOption + @"
            ORDER BY e.number, hpr.date ";

            return _repository.QueryCustom<HourPackageResumeDto>(sql).ToList();
        }

        public List<HourPackageManualAdjustmentDto> GetHourPackageManualAdjustmentListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList is null || !idEmployeesList.Any())
                return new List<HourPackageManualAdjustmentDto>();

            // Year and month are compared as a pair so a range can cross a year. From 2023-11 to
            // 2024-02 keeps 2023-11, 2023-12, 2024-01 and 2024-02; the day part of either date is
            // ignored.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM HoursPackageManualAdjustments 
                WHERE deletedAt IS NULL
                  AND idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                  AND (year > {startDate.Year} OR (year = {startDate.Year} AND month >= {startDate.Month}))
                  AND (year < {endDate.Year} OR (year = {endDate.Year} AND month <= {endDate.Month}))
                ORDER BY idEmployees, year, month";

            return _repository.QueryCustom<HourPackageManualAdjustmentDto>(sql).ToList();
        }

        public bool UpsertEmployeePackageHours(Guid idEmployees, IList<KeyValuePair<string, string>> entries)
        {
            // With nothing to write, the method reports success.
            if (entries is null || entries.Count == 0)
                return true;

            var ok = true;

            foreach (var e in entries)
            {
                // Null keys and values become empty strings, so a null value is compared and
                // stored as "".
                var name = e.Key ?? string.Empty;
                var value = e.Value ?? string.Empty;

                // Names match without regard to case through LOWER on both sides. An entry "Bank"
                // therefore updates an existing "bank" row and keeps the stored casing. TOP 1
                // picks a single row if several match.
                var existing = _repository.QueryCustom<EmployeePackageHourDto>(@"SELECT TOP 1 *
                          FROM EmployeesPackageHours
                          WHERE deletedAt IS NULL
                            AND idEmployees = @IdEmployees
                            AND LOWER(name) = LOWER(@Name)",
                    new { IdEmployees = idEmployees, Name = name })
                    .FirstOrDefault();

                if (existing != null)
                {
                    // An unchanged value skips the write and leaves ok untouched.
                    if (existing.Value != value)
                    {
                        existing.Value = value;
                        existing.UpdatedAt = DateTime.Now;
                        // ok is ANDed with every write result. One failed Update or Insert makes
                        // the method return false, while the remaining entries are still
                        // processed.
                        ok &= _repository.Update(existing);
                    }
                }
                else
                {
                    var entity = new EmployeePackageHourDto
                    {
                        IdEmployees = idEmployees,
                        Name = name,
                        Value = value,
                        CreatedAt = DateTime.Now
                    };
                    ok &= _repository.Insert(entity);
                }
            }

            return ok;
        }

        public int GetTotalHoursPackageFromEmployeeAndDate(Guid idEmployee, DateTime startDate, DateTime endDate, int option, bool includeManual)
        {
            // Option 1 keeps only positive effective values, option 2 only negative ones, and any
            // other number keeps all. The effective value is totalManual when it is non-zero,
            // otherwise total.
            string optionStr = option switch
            {
                2 => " AND (CASE WHEN totalManual <> 0 THEN totalManual ELSE total END) < 0 ",
                1 => " AND (CASE WHEN totalManual <> 0 THEN totalManual ELSE total END) > 0 ",
                _ => ""
            };

            // The end bound moves to the last second of endDate's day, e.g. 2024-03-10 14:00
            // becomes 2024-03-10 23:59:59, so the whole end day counts. Only approved,
            // employee-justified rows of the package-hours type or no type are summed.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT ISNULL(SUM(CASE WHEN totalManual <> 0 THEN totalManual ELSE total END), 0)
                FROM HoursPackageResume
                WHERE deletedAt IS NULL AND idEmployee = '{idEmployee}'
                AND date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate.Date.AddDays(1).AddSeconds(-1))}'
                AND approved = 'true' AND justificationByEmployee = 'true'
                AND (idTypeHourPackageReal IS NULL OR idTypeHourPackageReal = '{AppIdentifiers.idTypeHoursPackageRealPackageHours}')
                {optionStr}";

            // Because of ISNULL, the scalar is 0 when no rows match.
            var total = _repository.QueryScalar<int>(sql);

            if (includeManual)
            {
                // Adjustments are summed up to endDate with no lower bound from startDate. With an
                // end of 2024-03, a row for 2024-02 matches the first branch, 2023-12 matches year
                // < 2024, and 2024-05 is excluded. The option filter does not apply here.
                var sqlManual = $@"
                    SET DATEFORMAT ymd;
                    SELECT ISNULL(SUM(balance), 0)
                    FROM HoursPackageManualAdjustments
                    WHERE deletedAt IS NULL AND idEmployees = '{idEmployee}'
                    AND ((month <= {endDate.Month} AND year <= {endDate.Year}) OR year < {endDate.Year})";
                total += _repository.QueryScalar<int>(sqlManual);
            }

            return total;
        }
    }
}
