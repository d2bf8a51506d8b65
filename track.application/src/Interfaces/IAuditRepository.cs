/*
 * Declares reads of audit data: audit log entries with optional date and action filters, and
 * system audit entries for given employees in a date range.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces;

#region ESPECÍFICOS
public interface IAuditRepository
{
    List<AuditLogDto> GetAuditLogDto(DateTime? startDate = null, DateTime? endDate = null, string actionFilter = null, IReadOnlyList<string> actionFilters = null);
    List<SystemAuditDto> GetSystemAuditListDtoByEmployees(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate);
}
#endregion
