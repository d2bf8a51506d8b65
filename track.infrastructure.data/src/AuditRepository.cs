/*
 * Reads audit records: AuditLog entries with optional date-range and action filters, and
 * SystemAudit entries joined to users for a set of employees. GetAuditLogDto grows its WHERE
 * clause one condition at a time from a base that always matches and collects the matching named
 * parameters in a dictionary alongside, while ResolveActionFilters decides which action values to
 * filter on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Constants;

namespace track.infrastructure.data.Repositories
{
    public class AuditRepository : IAuditRepository
    {
        private readonly GenericRepository _repository;

        public AuditRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Either date bound may be omitted; both bounds are inclusive, and results are ordered by
        /// action date.
        /// </summary>
        public List<track.domain.Entities.AuditLogDto> GetAuditLogDto(DateTime? startDate = null, DateTime? endDate = null, string actionFilter = null, IReadOnlyList<string> actionFilters = null)
        {
            // WHERE 1 = 1 lets every optional condition be appended with a leading AND.
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT * 
                FROM AuditLog
                WHERE 1 = 1";
            var resolvedActionFilters = ResolveActionFilters(actionFilter, actionFilters);

            var parameters = new Dictionary<string, object>();

            if (startDate.HasValue)
            {
                sql += " AND ActionDate >= @StartDate";
                parameters["StartDate"] = startDate.Value;
            }

            if (endDate.HasValue)
            {
                sql += " AND ActionDate <= @EndDate";
                parameters["EndDate"] = endDate.Value;
            }

            if (resolvedActionFilters.Count > 0)
            {
                var actionParameterKeys = new List<string>();
                // One named parameter per action, e.g. two actions give 'Action IN
                // (@ActionFilter0, @ActionFilter1)' with values stored under ActionFilter0 and
                // ActionFilter1.
                for (int index = 0; index < resolvedActionFilters.Count; index++)
                {
                    string parameterKey = $"ActionFilter{index}";
                    actionParameterKeys.Add("@" + parameterKey);
                    parameters[parameterKey] = resolvedActionFilters[index];
                }

                sql += " AND Action IN (" + string.Join(", ", actionParameterKeys) + ")";
            }

            sql += " ORDER BY actionDate";

            return _repository.QueryCustom<track.domain.Entities.AuditLogDto>(sql, parameters).ToList();
        }

        /// <summary>
        /// A non-empty list wins over the single filter: blank entries are dropped and the rest
        /// trimmed and deduplicated ignoring case, keeping the first spelling. An empty result
        /// means no action condition is added.
        /// </summary>
        private static List<string> ResolveActionFilters(string actionFilter, IReadOnlyList<string> actionFilters)
        {
            if (actionFilters != null && actionFilters.Count > 0)
            {
                return actionFilters
                    .Where(action => !string.IsNullOrWhiteSpace(action))
                    .Select(action => action.Trim())
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }

            if (!string.IsNullOrWhiteSpace(actionFilter))
            {
                return new List<string> { actionFilter.Trim() };
            }

            return new List<string>();
        }

        /// <summary>
        /// An empty employee list drops the employee condition, returning entries for all users.
        /// The range runs from the start of startDate's day to AppConstants.GetEndDay(endDate),
        /// newest first.
        /// </summary>
        public List<track.domain.Entities.SystemAuditDto> GetSystemAuditListDtoByEmployees(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            string employeesSql = idEmployeeList.Count > 0 ? $@"AND u.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeeList)})" : string.Empty;
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT sa.*
                FROM SystemAudit sa
                JOIN Users u ON sa.idUsers = u.idUsers
                WHERE sa.deletedAt IS NULL                    
                    AND sa.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Date)}' AND '{DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate))}'
                    {employeesSql}
                ORDER BY sa.date DESC;";
            return _repository.QueryCustom<track.domain.Entities.SystemAuditDto>(sql).ToList();
        }
    }
}
