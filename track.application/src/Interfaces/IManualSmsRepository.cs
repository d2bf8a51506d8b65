using System;
using System.Collections.Generic;
using track.application.Dtos.Pages;

namespace track.application.Interfaces
{
    /// <summary>
    /// SMS history for a set of recipients over a period.
    /// </summary>
    public interface IManualSmsRepository
    {
        /// <summary>Histórico de SMS enviados aos colaboradores indicados, no período dado.</summary>
        List<ManualSmsHistoryRowDto> GetHistoryByRecipients(IReadOnlyList<Guid> recipientEmployeeIds, DateTime startDate, DateTime endDate);
    }
}
