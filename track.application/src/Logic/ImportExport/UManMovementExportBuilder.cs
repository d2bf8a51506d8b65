/*
 * Queries movement aggregates for the given employees and date range, then maps each one to a
 * U-Man export row. Rows are sorted by internal employee number and then by movement time. The
 * terminal value is the trimmed device code, or the device number when the code is empty. The
 * company is the employee's company number, or the context's ClientId when that is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Builds U-Man export rows: employee RH number, timestamp, terminal code and company.
    /// </summary>
    public static class UManMovementExportBuilder
    {
        public static List<UManMovementExportRow> BuildPreviewRows(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endInclusive)
        {
            // Returns a new empty list without querying the repository when no employee ids are
            // given.
            if (employeeIds.Count == 0)
            {
                return new List<UManMovementExportRow>();
            }

            var filter = new MovementAggregateFilter
            {
                EmployeeIds = employeeIds.ToList(),
                StartDate = startDate,
                EndDate = endInclusive,
            };

            var rows = logic.MovementRepository.GetAggregateList(filter);
            // An empty query result also returns a new empty list, which is the same result the
            // mapping below would give.
            if (rows.Count == 0)
            {
                return new List<UManMovementExportRow>();
            }

            // Used for every employee whose CompanyNumber is null or whitespace; a null ClientId
            // becomes an empty string.
            var defaultCompany = logic.ClientId ?? string.Empty;

            return rows
                .OrderBy(r => r.Employee.Number)
                .ThenBy(r => r.Movement.Date)
                .Select(r => new UManMovementExportRow
                {
                    EmployeeId = r.Employee.RhEmployeeNumber ?? string.Empty,
                    Timestamp = r.Movement.Date,
                    TerminalId = ResolveTerminalId(r),
                    EmployeeCompany = string.IsNullOrWhiteSpace(r.Employee.CompanyNumber)
                        ? defaultCompany
                        : r.Employee.CompanyNumber,
                })
                .ToList();
        }

        /// <summary>
        /// Returns the trimmed device code if it is non-empty, otherwise the device number as text;
        /// for example, code "  " with number 12 gives "12", and a null Device gives an empty
        /// string.
        /// </summary>
        private static string ResolveTerminalId(MovementAggregateDto movement)
        {
            var code = (movement.Device?.Code ?? string.Empty).Trim();
            if (!string.IsNullOrEmpty(code))
            {
                return code;
            }

            return movement.Device?.Number.ToString() ?? string.Empty;
        }
    }
}
