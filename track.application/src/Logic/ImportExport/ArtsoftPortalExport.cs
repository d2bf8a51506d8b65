/*
 * Builds comma-separated export rows of extra hours and absences for a list of employees over a
 * date range, writes them into a byte array and names the file. BuildRows takes the employees in
 * the given order and looks each one up among the enabled employees. It then turns their extra
 * hours, and then their absences, into Rows of nine preformatted strings, as the mode allows.
 * BuildTxtUtf8 writes one line per row, and GetFileName depends only on the mode and a timestamp.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

public static class ArtsoftPortalExport
{
	/// <summary>
	/// ModeAll turns on both sections in BuildRows. Any value other than these three turns on
	/// neither and gives an empty result.
	/// </summary>
	public const int ModeAll = 0;

	public const int ModeExtraHours = 1;

	public const int ModeAbsences = 2;

	/// <summary>
	/// One output line of preformatted text fields, held in the order BuildTxtUtf8 writes them.
	/// </summary>
	public sealed class Row
	{
		public string NrEmpr { get; init; } = string.Empty;

		public string DataEf { get; init; } = string.Empty;

		public string DataVal { get; init; } = string.Empty;

		public string Evento { get; init; } = string.Empty;

		public string HrMinIni { get; init; } = string.Empty;

		public string TipoUnid { get; init; } = string.Empty;

		public string NrUni { get; init; } = string.Empty;

		/// <summary>
		/// Minutes for extra hours and partial absences; otherwise "1" for an absence.
		/// </summary>
		public string Valor { get; init; } = string.Empty;

		public string LocTrab { get; init; } = string.Empty;
	}

	/// <summary>
	/// Returns rows per employee in the order of employeeIdsOrdered, with extra hours ordered by
	/// Date before absences. Ids missing from the enabled list, or from the full list when that is
	/// null, are skipped.
	/// </summary>
	public static List<Row> BuildRows(
		track.application.Interfaces.ILogicContext logic,
		IReadOnlyList<Guid> employeeIdsOrdered,
		DateTime startDate,
		DateTime endInclusive,
		int mode)
	{
		bool includesExtras = mode == ModeAll || mode == ModeExtraHours;
		bool includesAbsences = mode == ModeAll || mode == ModeAbsences;
		var enabled = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
		List<Row> rows = new List<Row>();
		foreach (Guid id in employeeIdsOrdered)
		{
			track.application.Dtos.Aggregates.EmployeeAggregateDto? agg = enabled.FirstOrDefault((track.application.Dtos.Aggregates.EmployeeAggregateDto e) => e.IdEmployees == id) ;
			if (agg == null)
				continue;
			EmployeeDto em = agg.Employee;
			List<Guid> ids = new List<Guid> { id };
			if (includesExtras)
			{
				// An exception in one employee's extra-hour section is logged and ends only that
				// section. Rows already added stay, and the absences still run.
				try
				{
					List<ExtraHourDto> extras = logic.CrudService.GetByFilters<ExtraHourDto>(new CrudFilter[]
					{
						CrudFilter.In<Guid>("IdEmployees", ids),
						CrudFilter.Between("Date", startDate, endInclusive)
					}, new CrudOrderBy[] { CrudOrderBy.Ascending("Date") });
					if (extras != null && extras.Count > 0)
					{
						// A positive threshold exports only the surplus: Quantity 3 with threshold
						// 2 gives "1.00", and quantities not above the threshold are skipped.
						int minToExport = logic.Core.GetMinExtraHoursToExport(em);
						foreach (ExtraHourDto eh in extras)
						{
							string qty = eh.Quantity.ToString(CultureInfo.InvariantCulture);
							if (minToExport > 0)
							{
								if ((decimal)minToExport > eh.Quantity)
									continue;
								decimal diff = eh.Quantity - (decimal)minToExport;
								if (!(diff > decimal.Zero))
									continue;
								qty = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", diff);
							}
							string num = (em.RhEmployeeNumber ?? string.Empty).Trim();
							if (num.Length == 0)
								num = em.Number.ToString(CultureInfo.InvariantCulture);
							// Rounded to one decimal with halves away from zero; for 1.5 hours
							// Valor becomes "90". Zero or negative hours give no row.
							double hrs = Math.Round(Conversions.GetDouble(qty, 0d), 1, MidpointRounding.AwayFromZero);
							if (!(hrs <= 0d))
							{
								DateTime d = eh.Date;
								// Evento takes the code returned for the record's extra-hour type,
								// while NrUni and LocTrab are fixed to "0".
								rows.Add(new Row
								{
									NrEmpr = num,
									DataEf = d.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
									DataVal = d.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
									Evento = logic.Core.GetCodeFromTypeExtraHours(eh.IdTypeExtraHours),
									HrMinIni = d.ToString("HH:mm", CultureInfo.InvariantCulture),
									TipoUnid = "0",
									NrUni = "0",
									Valor = ((int)TimeSpan.FromHours(hrs).TotalMinutes).ToString(CultureInfo.InvariantCulture),
									LocTrab = "0"
								});
							}
						}
					}
				}
				catch (Exception ex)
				{
					logic.LogExceptions("ArtsoftPortalExport extra hours", ex, "BuildRows");
				}
			}
			if (!includesAbsences)
				continue;
			try
			{
				// Only the entry for an absence's start date is read from this schedule window,
				// which reaches a day past each end of the requested range.
				Dictionary<DateTime, ScheduleDto> schedules = logic.Core.GetSchedulesDictionary(id, startDate.Date.AddDays(-1.0), AppConstants.GetEndDay(endInclusive.AddDays(1.0)));
				List<track.application.Dtos.Aggregates.AbsenceWithReasonDto> abs = logic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, startDate, endInclusive);
				if (abs == null)
					continue;
				foreach (track.application.Dtos.Aggregates.AbsenceWithReasonDto a in abs)
				{
					TimeSpan abTs = new TimeSpan(a.Hours, a.Minutes, 0);
					// Absences of zero length are skipped.
					if (!(abTs.TotalMinutes <= 0.0))
					{
						string nrEmpr = (em.RhEmployeeNumber ?? string.Empty).Trim();
						if (nrEmpr.Length == 0)
							nrEmpr = em.Number.ToString(CultureInfo.InvariantCulture);
						// With no schedule for the start day, TipoUnid and Valor both stay "1".
						// With a schedule, an absence equal to MinWorkHours keeps "1", and any
						// other length switches TipoUnid to "0" with Valor in minutes, so 2h30
						// gives "150".
						string tipo = "1";
						string nrU = "1";
						DateTime su = a.StartDate;
						if (schedules.ContainsKey(su.Date) && schedules[su.Date].EmployeeHasSchedule)
						{
							DateTime mw = schedules[su.Date].MinWorkHours;
							if (mw.Hour == abTs.Hours && mw.Minute == abTs.Minutes)
							{
								tipo = "1";
								nrU = "1";
							}
							else
							{
								tipo = "0";
								nrU = ((int)abTs.TotalMinutes).ToString(CultureInfo.InvariantCulture);
							}
						}
						DateTime dEf = a.StartDate;
						rows.Add(new Row
						{
							NrEmpr = nrEmpr,
							DataEf = dEf.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
							DataVal = dEf.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
							Evento = a.ReasonCode ?? string.Empty,
							HrMinIni = dEf.ToString("HH:mm", CultureInfo.InvariantCulture),
							TipoUnid = tipo,
							NrUni = "0",
							Valor = nrU,
							LocTrab = "0"
						});
					}
				}
			}
			catch (Exception ex2)
			{
				logic.LogExceptions("ArtsoftPortalExport absences", ex2, "BuildRows");
			}
		}
		return rows;
	}

	/// <summary>
	/// Each line is the nine fields joined by commas, with only HrMinIni in double quotes. Nothing
	/// is escaped, so fields must not contain commas or line breaks.
	/// </summary>
	public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
	{
		using MemoryStream ms = new MemoryStream();
		// Disposing the writer before ms.ToArray flushes its buffered text into the stream.
		using (StreamWriter w = ImportExportTxtEncoding.CreateWriter(ms, 4096, true))
		{
			foreach (Row r in rows)
			{
				string line = r.NrEmpr + "," + r.DataEf + "," + r.DataVal + "," + r.Evento + ",\"" + r.HrMinIni + "\"," + r.TipoUnid + "," + r.NrUni + "," + r.Valor + "," + r.LocTrab;
				w.WriteLine(line);
			}
		}
		return ms.ToArray();
	}

	public static string GetFileName(int mode, DateTime stamp)
	{
		// The stamp is formatted to the minute with underscores and ends in .txt. ModeExtraHours
		// prefixes ExtraHrs without spaces, ModeAbsences prefixes Absences, and other modes use
		// the stamp alone.
		string stampPart = "Artsoft_" + stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".txt";
		return mode switch
		{
			ModeExtraHours => Resx.ExtraHrs.Replace(" ", string.Empty) + stampPart,
			ModeAbsences => Resx.Absences + stampPart,
			_ => stampPart,
		};
	}
}
