/*
 * Declares a two-step transfer of data between employees over a date range. GetPreview returns a
 * preview for the given options. Transfer takes the same arguments plus the conflict keys whose
 * replacement the caller has confirmed.
 */
using System;
using System.Collections.Generic;
using track.application.Models;

namespace track.application.Interfaces
{
    /// <summary>
    /// Preview e execução da transferência de dados entre colaboradores.
    /// </summary>
    public interface IEmployeeDataTransferRepository
    {
        EmployeeDataTransferPreview GetPreview(
            Guid sourceEmployeeId,
            Guid destinationEmployeeId,
            DateTime startDate,
            DateTime endDate,
            EmployeeDataTransferOptions options);

        EmployeeDataTransferResult Transfer(
            Guid sourceEmployeeId,
            Guid destinationEmployeeId,
            DateTime startDate,
            DateTime endDate,
            EmployeeDataTransferOptions options,
            IReadOnlyCollection<EmployeeDataTransferConflictKey> replaceConfirmed);
    }
}
