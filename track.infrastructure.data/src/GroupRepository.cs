/*
 * Reads group memberships of employees and visitors, and the employees in a group, through the
 * shared GenericRepository's QueryCustom, mapping rows to GroupDto or EmployeeDto. Each query
 * embeds its ids directly in the SQL text. Rows are skipped when deletedAt is set on either the
 * entity or the link table, and each method returns a materialized list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.application.Helpers;
using track.application.Interfaces;

namespace track.infrastructure.data.Repositories
{
    public class GroupRepository : IGroupRepository
    {
        private readonly GenericRepository _repository;

        public GroupRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        public List<GroupDto> GetGroupListDto(List<Guid> idEmployeesList)
        {
            // A null or empty id list returns an empty result without querying.
            if (idEmployeesList is null || !idEmployeesList.Any())
                return new List<GroupDto>();

            // The IN list text comes from DomainLogicHelper.ListGuidToStringSql. With no DISTINCT,
            // a group shared by several of the given employees appears once per matching link row.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM GroupsEmployees eg
                JOIN Groups g ON g.idGroups = eg.idGroups
                WHERE eg.deletedAt IS NULL AND g.deletedAt IS NULL 
                AND eg.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY g.name ";

            return _repository.QueryCustom<GroupDto>(sql).ToList();
        }

        public List<GroupDto> GetGroupListDtoByEmployee(Guid idEmployee)
        {
            // Unlike GetGroupListDto, this query has no ORDER BY, so rows come back in whatever
            // order SQL Server returns them.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM Groups g
                INNER JOIN GroupsEmployees eg ON eg.idGroups = g.idGroups
                WHERE g.deletedAt IS NULL AND eg.deletedAt IS NULL
                  AND eg.idEmployees = '{idEmployee}';";
            return _repository.QueryCustom<GroupDto>(sql).ToList();
        }

        public List<GroupDto> GetGroupListDtoByVisitor(Guid idVisitor)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM Groups g
                INNER JOIN GroupsVisitors vg ON vg.idGroups = g.idGroups
                WHERE g.deletedAt IS NULL AND vg.deletedAt IS NULL
                  AND vg.idVisitors = '{idVisitor}';";
            return _repository.QueryCustom<GroupDto>(sql).ToList();
        }

        public List<EmployeeDto> GetEmployeeDtoByGroup(Guid idGroup)
        {
            // Only employees linked to the group through a non-deleted GroupsEmployees row are
            // returned, sorted by their number column.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                JOIN GroupsEmployees ge ON ge.idEmployees = e.idEmployees
                WHERE e.deletedAt IS NULL AND ge.deletedAt IS NULL
                  AND ge.idGroups = '{idGroup}'
                ORDER BY e.number ";
            return _repository.QueryCustom<EmployeeDto>(sql).ToList();
        }
    }
}
