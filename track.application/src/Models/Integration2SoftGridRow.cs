/*
 * Turns the raw 2SOFT export table into report rows. FromRawTable calls FromRawRow for each row.
 * FromRawRow copies most cells as text, keeps the date as a DateTime and replaces flag cells with
 * labels.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace track.application.Models;

/// <summary>
/// Linha tipada do grid de exportação 2SOFT (valores já formatados em texto para o relatório).
/// </summary>
public sealed class Integration2SoftGridRow
{
    /// <summary>Data do registo.</summary>
    public DateTime Data { get; set; }

    public string HorasFaltas { get; set; } = string.Empty;

    public string Funcionario { get; set; } = string.Empty;

    public string Codigo { get; set; } = string.Empty;

    public string Duracao { get; set; } = string.Empty;

    public string Horas { get; set; } = string.Empty;

    public string SubAlimentacao { get; set; } = string.Empty;

    public string SubTurno { get; set; } = string.Empty;

    public string ExcluiEstatisticas { get; set; } = string.Empty;

    public string ExcluiProcessamento { get; set; } = string.Empty;

    public static List<Integration2SoftGridRow> FromRawTable(DataTable? raw)
    {
        var list = new List<Integration2SoftGridRow>();
        // Both a null table and an empty one give an empty list, never null.
        if (raw is null || raw.Rows.Count == 0)
        {
            return list;
        }

        foreach (DataRow r in raw.Rows)
        {
            list.Add(FromRawRow(r));
        }

        return list;
    }

    public static Integration2SoftGridRow FromRawRow(DataRow r)
    {
        // A raw hours value of exactly "0" labels the row "Dias", and any other value, an empty
        // cell included, labels it "Horas".
        var horasRaw = r["Horas"]?.ToString() ?? string.Empty;
        // A date cell that isn't already a DateTime goes through Convert.ToDateTime, which reads
        // strings with the current culture.
        return new Integration2SoftGridRow
        {
            HorasFaltas = r["HorasFaltas"]?.ToString() ?? string.Empty,
            Funcionario = r["Funcionario"]?.ToString() ?? string.Empty,
            Data = r["Data"] is DateTime d ? d : Convert.ToDateTime(r["Data"]),
            Codigo = r["Codigo"]?.ToString() ?? string.Empty,
            Duracao = r["Duracao"]?.ToString() ?? string.Empty,
            Horas = horasRaw == "0" ? "Dias" : "Horas",
            SubAlimentacao = MapZeroOneToSimNao(r["Subs.Alimentacao"]?.ToString()),
            SubTurno = MapZeroOneToSimNao(r["Subs.Turno"]?.ToString()),
            ExcluiEstatisticas = MapZeroOneToSimNao(r["ExcluiEstatisticas"]?.ToString()),
            ExcluiProcessamento = MapZeroOneToSimNao(r["ExcluiProcessamento"]?.ToString()),
        };
    }

    /// <summary>
    /// Only the text "0" maps to "Sim"; "1", null and an empty string all map to "Não".
    /// </summary>
    private static string MapZeroOneToSimNao(string? value)
        => value == "0" ? "Sim" : "Não";
}
