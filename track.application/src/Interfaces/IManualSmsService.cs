using System;
using System.Collections.Generic;
using track.application.Dtos.Pages;

namespace track.application.Interfaces
{
    /// <summary>
    /// Sends one message to many employees and stores one record per recipient.
    /// </summary>
    public interface IManualSmsService
    {
        /// <summary>Envia por FX a partir do emissor; grava um registo por destinatário.</summary>
        bool Send(Guid idEmployeesWhoSent, IReadOnlyList<Guid> recipientEmployeeIds, string message);

        /// <summary>Lista envios ao conjunto de colaboradores indicado.</summary>
        IReadOnlyList<ManualSmsHistoryRowDto> GetHistoryByRecipients(IReadOnlyList<Guid> recipientEmployeeIds, DateTime startDate, DateTime endDate);
    }
}
