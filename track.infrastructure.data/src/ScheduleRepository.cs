/*
 * Reads schedules, the departments and breaks linked to them, and which schedule a profile or
 * employee has on a given day. Day assignments are read from the MonthSchedules table, which has
 * one column per day of the month named "day" followed by the day number. Each query is
 * interpolated SQL text run through GenericRepository, and soft-deleted rows are excluded with
 * deletedAt IS NULL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ViewModels;
using static track.domain.AppIdentifiers;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class ScheduleRepository : IScheduleRepository
    {
        private readonly GenericRepository _repository;

        public ScheduleRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        public List<ScheduleDto> GetScheduleListDtos(List<Guid> idDepartmentList, bool isAdmin = false)
        {
            string whereClause;

            // Admins get every non-deleted schedule with no further filter.
            if (isAdmin)
            {
                whereClause = "";
            }
            else if (idDepartmentList == null || idDepartmentList.Count == 0)
            {
                // Se a lista de departamentos estiver vazia, retorna apenas horários não restritos
                whereClause = $"AND (availableToAllDepartments = 1 OR idSchedules = '{idSchedules}')";
            }
            else
            {
                // With departments, schedules linked through a non-deleted SchedulesDepartments
                // row to any listed department are also included.
                whereClause = $@"AND (availableToAllDepartments = 1 OR idSchedules = '{idSchedules}' OR idSchedules in (SELECT idSchedules FROM SchedulesDepartments WHERE deletedAt IS NULL AND idDepartment in ({DomainLogicHelper.ListGuidToStringSql(idDepartmentList)})))";
            }

            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Schedules 
                WHERE deletedAt IS NULL 
                {whereClause}
                ORDER BY name ";

            return _repository.QueryCustom<ScheduleDto>(sqlCommand).ToList();
        }

        public List<DepartmentDto> GetDepartmentListDtoBySchedule(Guid idSchedules)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT d.*
                FROM SchedulesDepartments sd
                JOIN Department d ON sd.idDepartment = d.idDepartment
                WHERE sd.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND sd.idSchedules = '{idSchedules}' ";

            return _repository.QueryCustom<DepartmentDto>(sqlCommand).ToList();
        }

        public List<BreakDto> GetBreakListDtoBySchedule(Guid idSchedules)
        {
            // A break is returned only if its BreakType row exists and is not soft-deleted, and
            // breaks are ordered by exitHour.
            var sqlCommand = $@"
                SET DATEFORMAT ymd
                SELECT b.*
                FROM Breaks b
                JOIN BreakType bt ON bt.idBreakType = b.breakType
                WHERE b.deletedAt IS NULL AND bt.deletedAt IS NULL 
                  AND b.idSchedules = '{idSchedules}'
                ORDER BY b.exitHour";

            return _repository.QueryCustom<BreakDto>(sqlCommand).ToList();
        }

        /// <summary>
        /// Obtém a lista de funcionários que estão escalados em uma determinada data
        /// Esta query verifica em qual mês a data está, extrai o dia correspondente (day1-day31)
        /// e busca todos os funcionários cujo perfil tem aquela escala no dia específico
        /// </summary>
        public List<EmployeViewModel> GetEmployeesOnScheduleOnDate(DateTime date, Guid idSchedule)
        {
            // The day column is picked by name from date.Day; for example, the 15th reads
            // ms.day15. Year and month go in as integers. The profile assignment must cover the
            // date, with BETWEEN including both ends. PhotoUrl is always returned empty.
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS idEmployee, e.number AS Number, e.name AS Name, d.name AS DepartmentName, '' AS PhotoUrl
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                INNER JOIN EmployeeProfile ep ON e.idEmployees = ep.idEmployee
                INNER JOIN ProfileMonthSchedules pms ON ep.idProfile = pms.idProfile
                INNER JOIN MonthSchedules ms ON pms.idMonthSchedules = ms.idMonthSchedules
                WHERE e.deletedAt IS NULL AND d.deletedAt IS NULL AND ep.deletedAt IS NULL AND pms.deletedAt IS NULL AND ms.deletedAt IS NULL
                  AND e.enable = 'True'
                  AND e.typeOfApproval IN (0, 3, 4)
                  AND pms.year = {date.Year}
                  AND pms.month = {date.Month}
                  AND ms.day{date.Day} = '{idSchedule}'
                  AND '{DateTimeHelper.DateTimeToString(date)}' BETWEEN ep.dataInit AND ep.dataEnd
                ORDER BY e.number";

            List<EmployeViewModel> employees = _repository.QueryCustom<EmployeViewModel>(sqlCommand).ToList();
            return employees;
        }

        public List<application.Dtos.Helpers.ProfileScheduleForDateDto> GetDateIdSchedules(DateTime date)
        {
            // O campo de dia no banco de dados é um nome como "day1", "day2", etc.
            string daySchedule = "ms.day" + date.Day.ToString();
            // The day column is not filtered, so every profile with a month schedule for that year
            // and month is returned, whatever its day value.
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT pms.idProfile AS IdProfile, {daySchedule} AS IdSchedule
                FROM ProfileMonthSchedules pms
                INNER JOIN MonthSchedules ms ON pms.idMonthSchedules = ms.idMonthSchedules
                WHERE pms.deletedAt IS NULL AND ms.deletedAt IS NULL
                  AND pms.year = {date.Year} AND pms.month = {date.Month}";

            return _repository.QueryCustom<application.Dtos.Helpers.ProfileScheduleForDateDto>(sqlCommand).ToList();
        }
    }
}
