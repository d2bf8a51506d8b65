/*
 * Builds Wintouch grid and Excel rows from two kinds of source. FromDisplayTable copies ten named
 * DataTable columns as text, with no value mapping. The three Sage entry points materialize their
 * rows and pass them to a MapSageMovementRows overload picked by row type. Each overload extracts
 * the same six fields and hands them to MapSageMovementRow, which builds one row. Sage-sourced
 * rows fill only six properties, and the subsidy and exclusion columns remain empty strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using track.application.Logic.ImportExport;

namespace track.application.Models
{
    /// <summary>Linha do grid e do Excel (layout Wintouch).</summary>
    public sealed class WintouchExportGridRow
    {
        public string HorasFaltas { get; set; } = string.Empty;
        public string Funcionario { get; set; } = string.Empty;
        public string Data { get; set; } = string.Empty;
        public string Codigo { get; set; } = string.Empty;
        public string Duracao { get; set; } = string.Empty;
        public string Horas { get; set; } = string.Empty;
        public string Sub_Alimentacao { get; set; } = string.Empty;
        public string Sub_Turno { get; set; } = string.Empty;
        public string ExcluiEstatisticas { get; set; } = string.Empty;
        public string ExcluiProcessamento { get; set; } = string.Empty;

        /// <summary>Constrói as linhas da grelha a partir do <see cref="DataTable"/> de apresentação.</summary>
        public static List<WintouchExportGridRow> FromDisplayTable(DataTable form)
        {
            // The form argument is read directly, so it must not be null. A table with zero rows
            // returns an empty list.
            var result = new List<WintouchExportGridRow>();
            if (form.Rows.Count == 0)
                return result;

            foreach (DataRow rw in form.Rows)
            {
                // The dotted source column names "Sub.Alimentacao" and "Sub.Turno" fill the
                // underscore properties. A missing column makes the name indexer throw, and a
                // DBNull cell becomes an empty string.
                result.Add(new WintouchExportGridRow
                {
                    HorasFaltas = rw["HorasFaltas"]?.ToString() ?? string.Empty,
                    Funcionario = rw["Funcionario"]?.ToString() ?? string.Empty,
                    Data = rw["Data"]?.ToString() ?? string.Empty,
                    Codigo = rw["Codigo"]?.ToString() ?? string.Empty,
                    Duracao = rw["Duracao"]?.ToString() ?? string.Empty,
                    Horas = rw["Horas"]?.ToString() ?? string.Empty,
                    Sub_Alimentacao = rw["Sub.Alimentacao"]?.ToString() ?? string.Empty,
                    Sub_Turno = rw["Sub.Turno"]?.ToString() ?? string.Empty,
                    ExcluiEstatisticas = rw["ExcluiEstatisticas"]?.ToString() ?? string.Empty,
                    ExcluiProcessamento = rw["ExcluiProcessamento"]?.ToString() ?? string.Empty
                });
            }

            return result;
        }

        /// <summary>
        /// ToList materializes the sequence once, and the list's element type selects the matching
        /// private overload at compile time.
        /// </summary>
        public static List<WintouchExportGridRow> FromSageRhRows(IEnumerable<SageRhPortalExport.Row> rows)
            => MapSageMovementRows(rows.ToList());

        public static List<WintouchExportGridRow> FromSageRows(IEnumerable<SagePortalExport.Row> rows)
            => MapSageMovementRows(rows.ToList());

        public static List<WintouchExportGridRow> FromSagePastelRows(IEnumerable<SagePastelPortalExport.Row> rows)
            => MapSageMovementRows(rows.ToList());

        /// <summary>
        /// The three overloads differ only in row type. Each one passes movement kind, employee
        /// number, date, code, duration text and hours kind, in that order.
        /// </summary>
        private static List<WintouchExportGridRow> MapSageMovementRows(List<SageRhPortalExport.Row> rows)
            => rows.Select(r => MapSageMovementRow(r.MovementKind, r.EmployeeNumber, r.Date, r.Code, r.DurationDisplay, r.HoursKind)).ToList();

        private static List<WintouchExportGridRow> MapSageMovementRows(List<SagePortalExport.Row> rows)
            => rows.Select(r => MapSageMovementRow(r.MovementKind, r.EmployeeNumber, r.Date, r.Code, r.DurationDisplay, r.HoursKind)).ToList();

        private static List<WintouchExportGridRow> MapSageMovementRows(List<SagePastelPortalExport.Row> rows)
            => rows.Select(r => MapSageMovementRow(r.MovementKind, r.EmployeeNumber, r.Date, r.Code, r.DurationDisplay, r.HoursKind)).ToList();

        /// <summary>
        /// Null strings become empty. The date uses day/month/year order with a 24-hour clock and
        /// the invariant culture, which differs from the year-first pattern in the Primavera rows.
        /// </summary>
        private static WintouchExportGridRow MapSageMovementRow(
            string movementKind,
            string employeeNumber,
            DateTime date,
            string code,
            string durationDisplay,
            string hoursKind)
            => new()
            {
                HorasFaltas = movementKind ?? string.Empty,
                Funcionario = employeeNumber ?? string.Empty,
                Data = date.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                Codigo = code ?? string.Empty,
                Duracao = durationDisplay ?? string.Empty,
                Horas = hoursKind ?? string.Empty
            };
    }
}
