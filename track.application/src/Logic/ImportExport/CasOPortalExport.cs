/*
 * Builds pipe-separated absence lines for a list of employees over a date range and writes them
 * into a byte array. BuildRows makes one Row per absence of each known employee, computes its hour
 * count and returns the rows sorted. BuildTextFileUtf8 then writes each Row as number,
 * day/month/year, reason code and hours.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Pipe-separated absence rows, without header.
/// </summary>
public static class CasOPortalExport
{
	public sealed class Row
	{
		public string NumFunc { get; init; } = string.Empty;

		public DateTime Data { get; init; }

		public string Ref { get; init; } = string.Empty;

		public string NHoras { get; init; } = string.Empty;
	}

	/// <summary>
	/// Employees missing from the enabled list, or from the full list when that is null, are
	/// skipped. Every absence returned becomes a row, zero-length ones included, and there is no
	/// exception handling, so a failing repository call reaches the caller.
	/// </summary>
	public static List<Row> BuildRows(
		track.application.Interfaces.ILogicContext logic,
		IReadOnlyList<Guid> employeeIds,
		DateTime startDate,
		DateTime endInclusive)
	{
		var enabled = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
		List<Row> rows = new List<Row>();
		foreach (Guid id in employeeIds)
		{
			track.application.Dtos.Aggregates.EmployeeAggregateDto? agg = enabled.FirstOrDefault((track.application.Dtos.Aggregates.EmployeeAggregateDto e) => e.IdEmployees == id) ;
			if (agg == null)
				continue;
			List<track.application.Dtos.Aggregates.AbsenceWithReasonDto> abs = logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { id }, startDate, endInclusive);
			if (abs != null && abs.Count != 0)
			{
				foreach (track.application.Dtos.Aggregates.AbsenceWithReasonDto a in abs)
				{
					string code = a.ReasonCode ?? string.Empty;
					// Reason codes shorter than two characters get one leading zero, so "5"
					// becomes "05" and an empty code becomes "0".
					if (code.Length < 2)
						code = "0" + code;
					// The number comes from the aggregate's trimmed RhEmployeeNumber, falling back
					// to Number when that is empty.
					string num = (agg.RhEmployeeNumber ?? string.Empty).Trim();
					if (string.IsNullOrEmpty(num))
						num = agg.Number.ToString(CultureInfo.InvariantCulture);
					double hours;
					// Absences of at most one day use their hours and minutes, so 1h30 gives 1.5.
					// Longer ones count seven hours per day, so 3 days give 21, written as
					// "21.0000".
					if (a.Absence.NumberDays <= 1)
					{
						TimeSpan ts = new TimeSpan(a.Hours, a.Minutes, 0);
						hours = ts.TotalHours;
					}
					else
						hours = a.Absence.NumberDays * 7;

					rows.Add(new Row
					{
						NumFunc = num,
						Data = a.StartDate,
						Ref = code,
						NHoras = hours.ToString("#0.0000", CultureInfo.InvariantCulture)
					});
				}
			}
		}
		// Sorting is ordinal on the number text, so "100" comes before "20", and then by start
		// date.
		return rows
			.OrderBy((Row r) => r.NumFunc, StringComparer.Ordinal)
			.ThenBy((Row r) => r.Data)
			.ToList();
	}

	/// <summary>
	/// Day and month are written without leading zeros, and there is no header line. The writer is
	/// disposed before ToArray so its buffer is flushed into the stream.
	/// </summary>
	public static byte[] BuildTextFileUtf8(IEnumerable<Row> rows)
	{
		using MemoryStream ms = new MemoryStream();
		using (StreamWriter w = ImportExportTxtEncoding.CreateWriter(ms, 1024, true))
		{
			foreach (Row r in rows)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(r.NumFunc);
				sb.Append('|');
				sb.Append(r.Data.Day.ToString(CultureInfo.InvariantCulture));
				sb.Append('/');
				sb.Append(r.Data.Month.ToString(CultureInfo.InvariantCulture));
				sb.Append('/');
				sb.Append(r.Data.Year.ToString(CultureInfo.InvariantCulture));
				sb.Append('|');
				sb.Append(r.Ref);
				sb.Append('|');
				sb.Append(r.NHoras.Replace(',', '.'));
				w.WriteLine(sb.ToString());
			}
		}
		return ms.ToArray();
	}
}
