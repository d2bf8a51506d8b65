/*
 * Converts the rows of a raw DataTable into Sendys grid and Excel rows. FromRawTable loops over
 * the table and delegates each row to FromRawRow. That method reads columns by name, copies most
 * values as text, turns the Horas source into a "Dias"/"Horas" label, and turns four flag columns
 * into "Sim"/"Não" text. Data is the only field kept as a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace track.application.Models
{
    /// <summary>Linha da grelha e do Excel (Sendys); valores alinhados com a consulta em C#.</summary>
    public sealed class SendysExportGridRow
    {
        public string HorasFaltas { get; set; } = string.Empty;
        public string Funcionario { get; set; } = string.Empty;
        public DateTime Data { get; set; }
        public string Codigo { get; set; } = string.Empty;
        public string Duracao { get; set; } = string.Empty;
        public string Horas { get; set; } = string.Empty;
        public string SubAlimentacao { get; set; } = string.Empty;
        public string SubTurno { get; set; } = string.Empty;
        public string ExcluiEstatisticas { get; set; } = string.Empty;
        public string ExcluiProcessamento { get; set; } = string.Empty;
        public string Departamento { get; set; } = string.Empty;
        public string SubDepartamento { get; set; } = string.Empty;

        /// <summary>
        /// A null table or a table with zero rows returns an empty list. Otherwise every row is
        /// converted in table order.
        /// </summary>
        public static List<SendysExportGridRow> FromRawTable(DataTable? raw)
        {
            var list = new List<SendysExportGridRow>();
            if (raw == null || raw.Rows.Count == 0)
                return list;
            foreach (DataRow r in raw.Rows)
                list.Add(FromRawRow(r));
            return list;
        }

        /// <summary>
        /// Every listed column must exist, because the DataRow name indexer throws for a missing
        /// column. A DBNull cell turns into an empty string through ToString.
        /// </summary>
        public static SendysExportGridRow FromRawRow(DataRow r)
        {
            // Only the exact text "0" yields "Dias". Any other value, including empty or DBNull,
            // yields "Horas".
            var hSource = r["Horas"]?.ToString() ?? string.Empty;
            return new SendysExportGridRow
            {
                HorasFaltas = r["HorasFaltas"]?.ToString() ?? string.Empty,
                Funcionario = r["Funcionario"]?.ToString() ?? string.Empty,
                Data = r["Data"] is DateTime d ? d : Convert.ToDateTime(r["Data"]),
                Codigo = r["Codigo"]?.ToString() ?? string.Empty,
                Duracao = r["Duracao"]?.ToString() ?? string.Empty,
                Horas = hSource == "0" ? "Dias" : "Horas",
                SubAlimentacao = MapZeroOneToSimNao(r["Subs.Alimentacao"]?.ToString()),
                SubTurno = MapZeroOneToSimNao(r["Subs.Turno"]?.ToString()),
                ExcluiEstatisticas = MapZeroOneToSimNao(r["ExcluiEstatisticas"]?.ToString()),
                ExcluiProcessamento = MapZeroOneToSimNao(r["ExcluiProcessamento"]?.ToString()),
                Departamento = r["Departamento"]?.ToString() ?? string.Empty,
                SubDepartamento = r["SubDepartamento"]?.ToString() ?? string.Empty,
            };
        }

        /// <summary>
        /// Only "0" maps to "Sim". "1", null, empty or any other text maps to "Não".
        /// </summary>
        private static string MapZeroOneToSimNao(string? value)
            => value == "0" ? "Sim" : "Não";
    }
}
