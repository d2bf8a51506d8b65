/*
 * Turns query rows into Primavera map rows for the grid and export. Rows without an employee
 * number are dropped, each movement type is reduced to the code "3" or "2", and dates are
 * formatted with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace track.application.Models
{
    /// <summary>Linha do mapa Primavera na grelha e na exportação.</summary>
    public sealed class PrimaveraTaskManagementGridRow
    {
        public string Number { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string MovType { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;

        public static List<PrimaveraTaskManagementGridRow> FromQueryRows(
            IEnumerable<PrimaveraTaskManagementQueryRow> rows)
        {
            var result = new List<PrimaveraTaskManagementGridRow>();
            foreach (var r in rows)
            {
                // A null, empty or whitespace-only number trims to length zero, and that row is
                // skipped entirely.
                var number = (r.RhEmployeeNumber ?? string.Empty).Trim();
                if (number.Length == 0)
                    continue;

                // Only these two movement-type ids produce "3". Every other Guid, including
                // Guid.Empty, produces "2".
                var movType = r.MovimentType == track.domain.AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork ||
                              r.MovimentType == track.domain.AppIdentifiers.idMovimentsTypeTaskStop
                    ? "3"
                    : "2";

                // The output keeps input order minus the skipped rows. A null work code becomes an
                // empty string, and the 24-hour pattern with the invariant culture keeps the date
                // text independent of the server locale.
                result.Add(new PrimaveraTaskManagementGridRow
                {
                    Number = number,
                    Date = r.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    MovType = movType,
                    Code = r.WorkCode ?? string.Empty
                });
            }

            return result;
        }
    }
}
