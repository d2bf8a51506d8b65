/*
 * Queries schedule change requests and applied schedule changes for a set of employees within a
 * date range. Each method returns an empty list when the id list is null or empty. Otherwise it
 * builds an IN list with ListGuidToStringSql, formats dates with DateTimeHelper and runs the SQL
 * text through GenericRepository. GetScheduleChangeViewModel uses Dapper multi-mapping to build
 * three objects from each row. GetScheduleChangeRequestRows adds an optional status filter and
 * returns flat rows with names, photos and departments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ViewModels;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class ScheduleChangeRepository : IScheduleChangeRepository
    {
        private readonly GenericRepository _repository;

        public ScheduleChangeRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Only requests with both status and statusSuperior equal to 1 are returned, and only
        /// where a listed employee is one of the two targets; being the requester alone does not
        /// match. This query has no SET DATEFORMAT ymd, so its date literals are read under the
        /// session's date format.
        /// </summary>
        public List<ScheduleChangeRequestDto> GetScheduleChangeRequestListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<ScheduleChangeRequestDto>();

            // The same IN list is used for both target columns.
            var lista_idEmployees = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);
            var sqlCommand = $@"
                SELECT sc.*
                FROM SchedulesChangesRequests sc
                WHERE sc.deletedAt IS NULL AND sc.status = 1 AND sc.statusSuperior = 1
                    AND (sc.idEmployeesTarget1 in ({lista_idEmployees}) OR sc.idEmployeesTarget2 in ({lista_idEmployees}))
                    AND sc.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' 
                ORDER BY sc.idEmployeesTarget1, sc.date";

            return _repository.QueryCustom<ScheduleChangeRequestDto>(sqlCommand).ToList();
        }

        public List<ScheduleChangeViewModel> GetScheduleChangeViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<ScheduleChangeViewModel>();

            // The empty Split1 and Split2 columns mark where Dapper starts the second and third
            // object, so they must match the splitOn string "Split1,Split2" passed below. When a
            // LEFT JOIN finds no schedule, its deletedAt is NULL, so the row still passes the
            // WHERE filter.
            var sqlCommand = $@"
                SET DATEFORMAT ymd;

                SELECT sc.*, '' AS Split1, s1.*, '' AS Split2, s2.*
                FROM SchedulesChanges sc
                LEFT JOIN Schedules s1 ON s1.idSchedules = sc.idScheduleBefore
                LEFT JOIN Schedules s2 ON s2.idSchedules = sc.idScheduleAfter

                WHERE sc.deletedAt IS NULL AND s1.deletedAt IS NULL AND s2.deletedAt IS NULL 
                AND sc.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}' 
                AND sc.idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY sc.date;
            ";

            // The type order must follow the column groups: change, then schedule before, then
            // schedule after.
            return _repository.QueryMultipleObjects<ScheduleChangeViewModel>(
                sqlCommand,
                new Type[] { typeof(ScheduleChangeDto), typeof(ScheduleDto), typeof(ScheduleDto) },
                objects =>
                {
                    var scheduleChange = (ScheduleChangeDto)objects[0];
                    // A null schedule is replaced with an empty ScheduleDto, so callers can read
                    // ScheduleBefore and ScheduleAfter without null checks.
                    var scheduleBefore = (ScheduleDto)objects[1] ?? new ScheduleDto();
                    var scheduleAfter = (ScheduleDto)objects[2] ?? new ScheduleDto();

                    return new ScheduleChangeViewModel
                    {
                        ScheduleChange = scheduleChange,
                        ScheduleBefore = scheduleBefore,
                        ScheduleAfter = scheduleAfter
                    };
                },
                null,
                "Split1,Split2"
            ).ToList();
        }

        public List<ScheduleChangeRequestRowViewModel> GetScheduleChangeRequestRows(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int statusFilter)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<ScheduleChangeRequestRowViewModel>();

            string statusWhereClause;
            // Each filter matches on either of the two status columns, so one request can fall
            // into more than one group. For example, status 1 with statusSuperior 0 appears under
            // both 1 (Pending) and 2 (Approved). The default case covers 0 and any other number.
            switch (statusFilter)
            {
                case 1: // Pending
                    statusWhereClause = "AND (scr.status = 0 OR scr.statusSuperior = 0)";
                    break;
                case 2: // Approved
                    statusWhereClause = "AND (scr.status = 1 OR scr.statusSuperior = 1)";
                    break;
                case 3: // Denied
                    statusWhereClause = "AND (scr.status = 2 OR scr.statusSuperior = 2)";
                    break;
                default: // 0 - All
                    statusWhereClause = string.Empty;
                    break;
            }

            // Here a listed employee matches as requester or as either target, which is wider than
            // GetScheduleChangeRequestListDto.
            var listaIdEmployees = DomainLogicHelper.ListGuidToStringSql(idEmployeesList);

            // The INNER JOINs drop a request if either target has no Employees row. The requester
            // is LEFT JOINed, so a missing requester gives 0 and empty strings through ISNULL. The
            // range runs from midnight of startDate to one second before the next midnight after
            // endDate, so an endDate at 14:30 covers up to 23:59:59 of that day.
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT scr.id AS Id,
                       scr.idEmployeesRequest AS IdEmployeesRequest,
                       scr.idEmployeesTarget1 AS IdEmployeesTarget1,
                       scr.idEmployeesTarget2 AS IdEmployeesTarget2,
                       scr.idSchedulesEmployee1 AS IdSchedulesEmployee1,
                       scr.idSchedulesEmployee2 AS IdSchedulesEmployee2,
                       scr.date AS Date,
                       scr.createdAt AS CreatedAt,
                       scr.status AS Status,
                       scr.statusSuperior AS StatusSuperior,
                       ISNULL(er.number, 0) AS RequesterNumber,
                       ISNULL(er.name, '') AS RequesterName,
                       et1.number AS Target1Number,
                       et1.name AS Target1Name,
                       et2.number AS Target2Number,
                       et2.name AS Target2Name,
                       ISNULL(se1.name, '') AS ScheduleEmployee1Name,
                       ISNULL(se2.name, '') AS ScheduleEmployee2Name,
                       ISNULL(er.photo, '') AS RequesterPhotoUrl,
                       ISNULL(et1.photo, '') AS Target1PhotoUrl,
                       ISNULL(et2.photo, '') AS Target2PhotoUrl,
                       ISNULL(dr.name, '') AS RequesterDepartmentName,
                       ISNULL(d1.name, '') AS Target1DepartmentName,
                       ISNULL(d2.name, '') AS Target2DepartmentName
                FROM SchedulesChangesRequests scr
                LEFT JOIN Employees er ON scr.idEmployeesRequest = er.idEmployees
                INNER JOIN Employees et1 ON scr.idEmployeesTarget1 = et1.idEmployees
                INNER JOIN Employees et2 ON scr.idEmployeesTarget2 = et2.idEmployees
                LEFT JOIN Department dr ON er.idDepartment = dr.idDepartment
                LEFT JOIN Department d1 ON et1.idDepartment = d1.idDepartment
                LEFT JOIN Department d2 ON et2.idDepartment = d2.idDepartment
                LEFT JOIN Schedules se1 ON se1.idSchedules = scr.idSchedulesEmployee1
                LEFT JOIN Schedules se2 ON se2.idSchedules = scr.idSchedulesEmployee2
                WHERE scr.deletedAt IS NULL
                    AND (scr.idEmployeesTarget1 IN ({listaIdEmployees}) OR scr.idEmployeesTarget2 IN ({listaIdEmployees}) OR scr.idEmployeesRequest IN ({listaIdEmployees}))
                    AND scr.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Date)}' AND '{DateTimeHelper.DateTimeToString(endDate.Date.AddDays(1).AddSeconds(-1))}'
                    {statusWhereClause}
                ORDER BY scr.createdAt ASC, scr.date ASC, scr.id";

            // Rows are ordered by creation time, then date, then id, so rows with equal timestamps
            // still come back in a fixed order.
            return _repository.QueryCustom<ScheduleChangeRequestRowViewModel>(sqlCommand).ToList();
        }
    }
}
