/*
 * Builds tab-separated export rows of extra hours and absences for a list of employees over a date
 * range, then writes them into a byte array and names the file. BuildRows takes the employee ids
 * in the given order. For each one it reads extra-hour records and absences as the mode allows,
 * and turns every record into a Row of preformatted strings. BuildTxtUtf8 writes the fourteen Row
 * fields of each row as one tab-joined line. GetFileName is independent of the rows and uses only
 * the mode and a timestamp.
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

/// <summary>
/// Tab-separated export of extra hours and absences in Artsoft rows.
/// </summary>
public static class Artsoft2PortalExport
{
	/// <summary>
	/// Mode values read by BuildRows and GetFileName. ModeAll turns on both the extra-hours and
	/// absences sections, and any number other than these three turns on neither in BuildRows,
	/// which then returns an empty list.
	/// </summary>
	public const int ModeAll = 0;

	public const int ModeExtraHours = 1;

	public const int ModeAbsences = 2;

	/// <summary>
	/// One output line; every field is already formatted text, held in the column order
	/// BuildTxtUtf8 writes, and defaults to an empty string.
	/// </summary>
	public sealed class Row
	{
		/// <summary>
		/// Filled with the employee's trimmed RhEmployeeNumber, or with Number when that is null or
		/// blank.
		/// </summary>
		public string NrEmpr { get; init; } = string.Empty;

		public string DataEf { get; init; } = string.Empty;

		public string DataVal { get; init; } = string.Empty;

		public string Evento { get; init; } = string.Empty;

		public string EventID { get; init; } = string.Empty;

		public string HrMinIni { get; init; } = string.Empty;

		public string HrMinFim { get; init; } = string.Empty;

		public string TipoUnid { get; init; } = string.Empty;

		public string NrUni { get; init; } = string.Empty;

		public string NrUniDec { get; init; } = string.Empty;

		/// <summary>
		/// Minutes for extra hours and partial absences; for an absence it can also be "1" or "1.00
		/// dias", depending on the schedule check in BuildRows.
		/// </summary>
		public string Valor { get; init; } = string.Empty;

		public string CategDesc { get; init; } = string.Empty;

		public string EventDesc { get; init; } = string.Empty;

		public string NrUnidFmt { get; init; } = string.Empty;
	}

	/// <summary>
	/// Returns rows grouped per employee in the order of employeeIdsOrdered, with each employee's
	/// extra hours (ordered by Date) before its absences. Ids not found in the enabled employee
	/// list, or in the full list when that is null, are skipped without a row.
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
		// Looked up per extra-hour record to fill Evento, EventID and EventDesc; when no type
		// matches, those three columns stay empty.
		List<TypeExtraHourDto> extraTypes = logic.AuxiliarTables.TypeExtraHours ?? new List<TypeExtraHourDto>();
		List<Row> rows = new List<Row>();
		foreach (Guid id in employeeIdsOrdered)
		{
			track.application.Dtos.Aggregates.EmployeeAggregateDto? agg = enabled.FirstOrDefault((track.application.Dtos.Aggregates.EmployeeAggregateDto e) => e.IdEmployees == id) ;
			if (agg == null)
				continue;
			EmployeeDto employee = agg.Employee;
			List<Guid> oneEmployee = new List<Guid> { id };
			if (includesExtras)
			{
				// A failure while reading or converting one employee's extra hours is logged and
				// ends that employee's extra-hour rows. Rows already added are kept, and the
				// absences section still runs.
				try
				{
					List<ExtraHourDto> extras = logic.CrudService.GetByFilters<ExtraHourDto>(new CrudFilter[]
					{
						CrudFilter.In<Guid>("IdEmployees", oneEmployee),
						CrudFilter.Between("Date", startDate, endInclusive)
					}, new CrudOrderBy[] { CrudOrderBy.Ascending("Date") });
					if (extras != null && extras.Count > 0)
					{
						// With a positive threshold only the part above it is exported: Quantity
						// 2.5 with a threshold of 1 gives "1.50", and quantities at or below the
						// threshold give no row. A threshold of zero or less exports the full
						// quantity.
						int minToExport = logic.Core.GetMinExtraHoursToExport(employee);
						foreach (ExtraHourDto extraHour in extras)
						{
							string qty = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);
							if (minToExport > 0)
							{
								if ((decimal)minToExport > extraHour.Quantity)
									continue;
								decimal diff = extraHour.Quantity - (decimal)minToExport;
								if (!(diff > decimal.Zero))
									continue;
								qty = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", diff);
							}
							string num = (employee.RhEmployeeNumber ?? string.Empty).Trim();
							if (num.Length == 0)
								num = employee.Number.ToString(CultureInfo.InvariantCulture);
							// The quantity text is converted back to a number and rounded to one
							// decimal with halves away from zero, so 1.25 becomes 1.3. Zero or
							// negative results are not exported.
							double hours = Math.Round(Conversions.GetDouble(qty, 0d), 1, MidpointRounding.AwayFromZero);
							if (!(hours <= 0d))
							{
								// For 1.5 hours this gives Valor "90" and NrUnidFmt "1h 30m".
								TimeSpan ts = TimeSpan.FromHours(hours);
								TypeExtraHourDto? extraType = extraTypes.FirstOrDefault((TypeExtraHourDto x) => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);
								DateTime d = extraHour.Date;
								// Both date columns hold the record's Date as yyyyMMdd, and both
								// time columns hold its time of day. The unit columns are fixed to
								// "0".
								rows.Add(new Row
								{
									NrEmpr = num,
									DataEf = d.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
									DataVal = d.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
									Evento = extraType?.NumberHours.ToString(CultureInfo.InvariantCulture) ?? string.Empty,
									EventID = extraType?.Code ?? string.Empty,
									HrMinIni = d.ToString("HH:mm", CultureInfo.InvariantCulture),
									HrMinFim = d.ToString("HH:mm", CultureInfo.InvariantCulture),
									TipoUnid = "0",
									NrUni = "0",
									NrUniDec = "0",
									Valor = ((int)ts.TotalMinutes).ToString(CultureInfo.InvariantCulture),
									CategDesc = "Trabalho Suplementar",
									EventDesc = extraType?.Description ?? string.Empty,
									NrUnidFmt = $"{ts.Hours}h {ts.Minutes}m"
								});
							}
						}
					}
				}
				catch (Exception ex)
				{
					logic.LogExceptions("Artsoft2PortalExport extra hours", ex, "BuildRows");
				}
			}
			// In ModeExtraHours the loop moves on to the next employee here.
			if (!includesAbsences)
				continue;
			try
			{
				// Schedules are fetched for a window starting one day before startDate and
				// running, through AppConstants.GetEndDay, to the day after endInclusive. Only the
				// entry for each absence's start date is read from it.
				Dictionary<DateTime, ScheduleDto> schedules = logic.Core.GetSchedulesDictionary(id, startDate.Date.AddDays(-1.0), AppConstants.GetEndDay(endInclusive.AddDays(1.0)));
				List<track.application.Dtos.Aggregates.AbsenceWithReasonDto> absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(oneEmployee, startDate, endInclusive);
				// A null result ends this employee's absences and moves to the next employee.
				if (absences == null)
					continue;
				foreach (track.application.Dtos.Aggregates.AbsenceWithReasonDto absence in absences)
				{
					TimeSpan absencePeriod = new TimeSpan(absence.Hours, absence.Minutes, 0);
					// Absences with zero hours and minutes are not exported.
					if (!(absencePeriod.TotalMinutes <= 0.0))
					{
						string nrEmpr = (employee.RhEmployeeNumber ?? string.Empty).Trim();
						if (nrEmpr.Length == 0)
							nrEmpr = employee.Number.ToString(CultureInfo.InvariantCulture);
						// When there is no schedule for the absence's start day these defaults
						// stand, giving TipoUnid "1", Valor "1" and NrUnidFmt "1".
						string tipoUnid = "1";
						string nrUnidFmt = "1";
						string valor = "1";
						DateTime startDateTime = absence.StartDate;
						if (schedules.ContainsKey(startDateTime.Date) && schedules[startDateTime.Date].EmployeeHasSchedule)
						{
							DateTime minWorkHours = schedules[startDateTime.Date].MinWorkHours;
							// An absence whose length equals the time of day of that day's
							// MinWorkHours counts as one whole day, so 8h00 against 08:00 gives
							// Valor "1.00 dias". Any other length, such as 3h15, gives TipoUnid
							// "0", Valor "195" and NrUnidFmt "3h 15m".
							if (minWorkHours.Hour == absencePeriod.Hours && minWorkHours.Minute == absencePeriod.Minutes)
							{
								tipoUnid = "1";
								nrUnidFmt = "1";
								valor = "1.00 dias";
							}
							else
							{
								tipoUnid = "0";
								valor = ((int)absencePeriod.TotalMinutes).ToString(CultureInfo.InvariantCulture);
								nrUnidFmt = $"{absencePeriod.Hours}h {absencePeriod.Minutes}m";
							}
						}
						DateTime ad = absence.StartDate;
						// The time columns take the absence's start and end times of day, and both
						// unit columns are fixed to "100".
						rows.Add(new Row
						{
							NrEmpr = nrEmpr,
							DataEf = ad.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
							DataVal = ad.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
							Evento = absence.Abbreviation ?? string.Empty,
							EventID = absence.ReasonCode ?? string.Empty,
							HrMinIni = ad.ToString("HH:mm", CultureInfo.InvariantCulture),
							HrMinFim = absence.EndDate.ToString("HH:mm", CultureInfo.InvariantCulture),
							TipoUnid = tipoUnid,
							NrUni = "100",
							NrUniDec = "100",
							Valor = valor,
							CategDesc = "Faltas",
							EventDesc = absence.ReasonName ?? string.Empty,
							NrUnidFmt = nrUnidFmt
						});
					}
				}
			}
			catch (Exception ex2)
			{
				logic.LogExceptions("Artsoft2PortalExport absences", ex2, "BuildRows");
			}
		}
		return rows;
	}

	/// <summary>
	/// Writes each row as its fourteen fields joined by tabs, with no header and no escaping, so
	/// fields must not contain tabs or line breaks.
	/// </summary>
	public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
	{
		using MemoryStream ms = new MemoryStream();
		// The writer is disposed before ms.ToArray, so its buffered text has been flushed into the
		// stream.
		using (StreamWriter w = ImportExportTxtEncoding.CreateWriter(ms, 4096, true))
		{
			foreach (Row r in rows)
			{
				string line = string.Join("\t", r.NrEmpr, r.DataEf, r.DataVal, r.Evento, r.EventID, r.HrMinIni, r.HrMinFim, r.TipoUnid, r.NrUni, r.NrUniDec, r.Valor, r.CategDesc, r.EventDesc, r.NrUnidFmt);
				w.WriteLine(line);
			}
		}
		return ms.ToArray();
	}

	public static string GetFileName(int mode, DateTime stamp)
	{
		// The stamp is formatted to the minute with underscores and ends in .ASC. ModeExtraHours
		// prefixes the localised ExtraHrs text with its spaces removed, and ModeAbsences prefixes
		// the localised Absences text unchanged. Every other mode uses the stamp part alone.
		string stampPart = "GRHEVP_" + stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".ASC";
		return mode switch
		{
			ModeExtraHours => Resx.ExtraHrs.Replace(" ", string.Empty) + stampPart,
			ModeAbsences => Resx.Absences + stampPart,
			_ => stampPart,
		};
	}
}
