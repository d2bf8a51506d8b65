/*
 * Returns the manual SMS history for a set of recipient employees within a date range. Each
 * message is joined to its sender and recipient employee rows and to its latest response. The SQL
 * is a constant with Dapper parameters and runs through the shared GenericRepository's
 * QueryCustom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Pages;
using track.application.Interfaces;
using track.domain.Constants;
using track.infrastructure.data.Repositories;

namespace track.infrastructure.data.Repositories
{
    public sealed class ManualSmsRepository : IManualSmsRepository
    {
        private readonly GenericRepository _repository;

        public ManualSmsRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        public List<ManualSmsHistoryRowDto> GetHistoryByRecipients(
            IReadOnlyList<Guid> recipientEmployeeIds,
            DateTime startDate,
            DateTime endDate)
        {
            // Empty input returns early, so Dapper never expands an empty list into IN
            // @RecipientIds.
            if (recipientEmployeeIds is null || recipientEmployeeIds.Count == 0)
                return new List<ManualSmsHistoryRowDto>();

            var start = startDate.Date;
            // The start is truncated to midnight and the end comes from AppConstants.GetEndDay;
            // both bounds are inclusive in the WHERE clause.
            var end = AppConstants.GetEndDay(endDate);

            // Each correlated subquery takes the response with the latest createdAt. Response
            // falls back to an empty string when there is none, while ResponseDate stays NULL. The
            // inner joins drop messages whose sender or recipient employee is soft-deleted.
            const string sql = @"
SET DATEFORMAT ymd;
SELECT m.idManualSMS AS IdManualSMS,
    e1.number AS EmployeesWhoSentNumber,
    e1.name AS EmployeesWhoSentName,
    e2.number AS EmployeesWhoReceivedNumber,
    e2.name AS EmployeesWhoReceivedName,
    m.message AS Message,
    m.dateSend AS DateSend,
    m.dateConfirmation AS DateConfirmation,
    ISNULL((
        SELECT TOP 1 mr.message FROM ManualSMSResponses mr
        WHERE mr.deletedAt IS NULL AND mr.idManualSMS = m.idManualSMS
        ORDER BY mr.createdAt DESC
    ), N'') AS Response,
    (
        SELECT TOP 1 mr.dateReceived FROM ManualSMSResponses mr
        WHERE mr.deletedAt IS NULL AND mr.idManualSMS = m.idManualSMS
        ORDER BY mr.createdAt DESC
    ) AS ResponseDate
FROM ManualSMS m
INNER JOIN Employees e1 ON m.idEmployeesWhoSent = e1.idEmployees AND e1.deletedAt IS NULL
INNER JOIN Employees e2 ON m.idEmployeesWhoReceived = e2.idEmployees AND e2.deletedAt IS NULL
WHERE m.deletedAt IS NULL
  AND m.idEmployeesWhoReceived IN @RecipientIds
  AND m.dateSend >= @StartDate AND m.dateSend <= @EndDate
ORDER BY m.dateSend DESC;";

            return _repository
                .QueryCustom<ManualSmsHistoryRowDto>(sql, new { RecipientIds = recipientEmployeeIds, StartDate = start, EndDate = end })
                .ToList();
        }
    }
}
