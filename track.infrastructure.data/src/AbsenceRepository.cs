/*
 * Reads and soft-deletes employee absences. It builds SQL Server text at run time and runs it
 * through the shared GenericRepository. The two absence queries add optional AND fragments to a
 * fixed base query: employees, dates, approval, reason, counting flag and export flag. Each row is
 * then mapped into an absence, its reason and a justification count. Every query and update starts
 * with SET DATEFORMAT ymd, so the date literals built by DateTimeHelper are read year-month-day.
 * Deleting an absence touches two tables in order: the employee–absence junction rows first, then
 * the absence row itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class AbsenceRepository : IAbsenceRepository
    {
        /// <summary>
        /// All reads and writes go through this one repository; the class keeps no other state.
        /// </summary>
        private readonly GenericRepository _repository;

        public AbsenceRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Null or empty lists and the default option values add no condition. Passing only
        /// employee ids therefore returns every live, fully approved absence of those employees,
        /// and an empty employee list returns live absences of all employees.
        /// </summary>
        public List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(
            List<Guid> idEmployeesList, DateTime? startDate = null, DateTime? endDate = null,
            List<Guid> reasonList = null, int countAbsenteeismOption = 0, int approvedFilter = 1, bool onlyToExport = false)
        {
            // The fragment begins with AND and follows WHERE a.deletedAt IS NULL, so it narrows
            // the base condition rather than replacing it.
            string employeesConModifier = idEmployeesList != null && idEmployeesList.Any()
                ? $"AND a.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})"
                : string.Empty;

            string reasonConModifier = "";
            if (reasonList != null && reasonList.Any())
            {
                reasonConModifier = $" AND a.reason IN ({DomainLogicHelper.ListGuidToStringSql(reasonList)})";
            }

            string countAbsenteeismConModifier = "";
            // Any value other than 1 or 2, including the default 0, leaves reasons unfiltered by
            // their counting flag.
            switch (countAbsenteeismOption)
            {
                case 1: // Count as absences
                    countAbsenteeismConModifier = " AND r.countAbsenteeism = 1";
                    break;
                case 2: // Do not count as absences
                    countAbsenteeismConModifier = " AND r.countAbsenteeism = 0";
                    break;
            }

            string approvedFilterSql = "";
            // Case 1 keeps only rows approved on both flags; 0 or any other value applies no
            // approval filter.
            switch (approvedFilter)
            {
                case 1:
                    approvedFilterSql = " AND a.approved = 1 AND a.approvedBySuperior = 1";
                    break;
                case 2:
                    // Pending approval: show items not fully approved
                    approvedFilterSql = " AND (a.approved = 0 OR a.approvedBySuperior = 0)";
                    break;
            }

            string dateParametersConModifier = "";
            // The date filter is added only when both bounds are given, so a single bound is
            // ignored. An absence matches if its start, end or process date falls in the range, or
            // if it covers the whole range. For example, with a range from day 10 to day 20, an
            // absence from day 5 to day 25 has neither end inside the range and is caught only by
            // the last clause.
            if (startDate.HasValue && endDate.HasValue)
            {
                dateParametersConModifier =
                    $@"
                AND (
                    a.startDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Value)}' AND '{DateTimeHelper.DateTimeToString(endDate.Value)}'
                    OR a.endDate BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Value)}' AND '{DateTimeHelper.DateTimeToString(endDate.Value)}'
                    OR a.dateOfProccess BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Value)}' AND '{DateTimeHelper.DateTimeToString(endDate.Value)}'
                    OR (a.startDate <= '{DateTimeHelper.DateTimeToString(startDate.Value)}' AND a.endDate >= '{DateTimeHelper.DateTimeToString(endDate.Value)}')
                )";
            }

            string toExportConModifier = "";
            // This filters on the reason's export flag, not the absence's.
            if (onlyToExport)
            {
                toExportConModifier = " AND r.isExported = 1 ";
            }

            // The empty Split1 column and the justificationsCount column mark the boundaries
            // between three column groups: Absences columns, then Reasons columns, then the count
            // of live justifications for that absence. Rows come back ordered by employee, then by
            // start date.
            string sqlQuery =
                $@"
                SET DATEFORMAT ymd;
                SELECT a.*,
                    '' AS Split1, r.*,
                    (SELECT COUNT(*) FROM AbsencesJustification aj WHERE aj.deletedAt IS NULL AND aj.idAbsences = a.idAbsences) AS justificationsCount
                FROM Absences a
                JOIN Reasons r ON a.reason = r.idReasons
                WHERE a.deletedAt IS NULL
                    {employeesConModifier}
                    {dateParametersConModifier}
                    {approvedFilterSql}
                    {reasonConModifier}
                    {countAbsenteeismConModifier}
                    {toExportConModifier}
                ORDER BY a.idEmployees, a.startDate";

            // The type array and the split names must keep the same order as those column groups,
            // because the mapper reads the objects by position 0, 1 and 2.
            var absences = _repository.QueryMultipleObjects<AbsenceWithReasonDto>(sqlQuery,
                new[] { typeof(AbsenceDto), typeof(ReasonDto), typeof(int) },
                objects =>
                {
                    var absence = objects[0] as AbsenceDto;
                    var reason = objects[1] as ReasonDto;
                    // A COUNT subquery always yields a number, so the direct cast to int never
                    // meets a null here.
                    var justificationsCount = (int)objects[2];
                    return new AbsenceWithReasonDto { Absence = absence, Reason = reason, JustificationsCount = justificationsCount };
                },
                null,
                "Split1,justificationsCount");

            return absences.ToList();
        }

        /// <summary>
        /// Returns absences created, updated or deleted since changedSince, soft-deleted rows
        /// included, so callers also learn of removals. Without changedSince it returns only live
        /// absences. The default approvedFilter of 0 applies no approval condition.
        /// </summary>
        public List<AbsenceWithReasonDto> GetAbsenceChangesDto(List<Guid> idEmployeesList, DateTime? changedSince, int approvedFilter = 0)
        {
            string employeesConModifier = idEmployeesList != null && idEmployeesList.Any()
                ? $"AND a.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})"
                : string.Empty;

            string approvedFilterSql = "";
            switch (approvedFilter)
            {
                // Deleted rows pass either approval filter, so a deletion is reported whatever the
                // row's approval flags were.
                case 1:
                    approvedFilterSql = " AND (a.deletedAt IS NOT NULL OR (a.approved = 1 AND a.approvedBySuperior = 1))";
                    break;
                case 2:
                    approvedFilterSql = " AND (a.deletedAt IS NOT NULL OR (a.approved = 0 OR a.approvedBySuperior = 0))";
                    break;
            }

            string dateFilterSql;
            // A row matches if any of its three timestamps is on or after the cutoff; no deletedAt
            // IS NULL condition is added on this path.
            if (changedSince.HasValue)
            {
                string changedSinceString = DateTimeHelper.DateTimeToString(changedSince.Value);
                dateFilterSql =
                    $@"
                    AND (
                        a.createdAt >= '{changedSinceString}'
                        OR a.updatedAt >= '{changedSinceString}'
                        OR a.deletedAt >= '{changedSinceString}'
                    )";
            }
            else
            {
                dateFilterSql = " AND a.deletedAt IS NULL";
            }

            // WHERE 1 = 1 lets every optional fragment start with AND. The LEFT JOIN keeps
            // absences whose reason row is missing. The count column is a constant 0 because this
            // query does not read justifications.
            string sqlQuery =
                $@"
                SET DATEFORMAT ymd;
                SELECT a.*,
                    '' AS Split1, r.*,
                    0 AS justificationsCount
                FROM Absences a
                LEFT JOIN Reasons r ON a.reason = r.idReasons
                WHERE 1 = 1
                    {employeesConModifier}
                    {dateFilterSql}
                    {approvedFilterSql}
                ORDER BY a.idEmployees, a.startDate";

            var absences = _repository.QueryMultipleObjects<AbsenceWithReasonDto>(sqlQuery,
                new[] { typeof(AbsenceDto), typeof(ReasonDto), typeof(int) },
                objects =>
                {
                    var absence = objects[0] as AbsenceDto;
                    // If the reason maps to null, an empty ReasonDto takes its place, so Reason is
                    // never null in the result.
                    var reason = objects[1] as ReasonDto ?? new ReasonDto();
                    var justificationsCount = (int)objects[2];
                    return new AbsenceWithReasonDto { Absence = absence, Reason = reason, JustificationsCount = justificationsCount };
                },
                null,
                "Split1,justificationsCount");

            return absences.ToList();
        }

        /// <summary>
        /// Returns the live reasons linked to the given user through live UsersReasons rows, sorted
        /// by name. A reason linked twice to the same user appears twice.
        /// </summary>
        public List<ReasonDto> GetReasonListDtoByUser(Guid idUsers)
        {
            string sqlQuery = $@"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM Reasons AS r
                JOIN UsersReasons AS ur ON r.idReasons = ur.idReasons
                WHERE r.deletedAt IS NULL AND ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'
                ORDER BY r.name";

            return _repository.QueryCustom<ReasonDto>(sqlQuery).ToList();
        }

        /// <summary>
        /// Inserts one junction row linking the employee to the absence; it does not check whether
        /// a live link already exists.
        /// </summary>
        public void AddEmployeeAbsencesJunction(Guid idEmployees, Guid idAbsences)
        {
            string sqlQuery = $"INSERT INTO EmployeeAbsences (idEmployee, idAbsences) VALUES ('{idEmployees}', '{idAbsences}')";
            _repository.ExecuteCustom(sqlQuery);
        }

        /// <summary>
        /// The junction rows are soft-deleted before the absence is loaded. They stay deleted even
        /// when the method then returns false for a missing or already deleted absence.
        /// </summary>
        public bool DeleteAbsenceWithJustification(Guid idEmployees, Guid idAbsences, string justification)
        {
            // Soft delete existing junctions
            SoftDeleteEmployeeAbsencesJunction(idEmployees, idAbsences);

            // Load and revoke the absence (soft-delete with justification)
            var absence = _repository.Get<AbsenceDto>(idAbsences);
            if (absence == null || absence.DeletedAt.HasValue) return false;

            // The deletion time is local DateTime.Now. The justification replaces any earlier
            // Comments rather than being appended, and the result is whatever Update returns.
            absence.DeletedAt = DateTime.Now;
            absence.Comments = justification;
            return _repository.Update(absence);
        }

        private void SoftDeleteEmployeeAbsencesJunction(Guid idEmployees, Guid idAbsences)
        {
            // Only live links for this exact employee and absence pair are stamped, so repeated
            // calls keep the first deletion time.
            string sqlUpdate =
                $@"SET DATEFORMAT ymd 
                UPDATE EmployeeAbsences SET deletedAt = '{DateTimeHelper.DateTimeNowToString()}' 
                WHERE deletedAt IS NULL AND idEmployee = '{idEmployees}' AND idAbsences = '{idAbsences}'";

            _repository.ExecuteCustom(sqlUpdate);
        }
    }
}
