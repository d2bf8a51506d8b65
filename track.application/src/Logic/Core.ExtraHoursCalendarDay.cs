/*
 * Turns an employee's worked time outside the schedule into extra-hour records, one calendar day
 * at a time. BuildExtraHourIntervals pairs entry and exit movements and keeps only the parts
 * before the schedule's entry limit and after its exit limit. AllocateExtraHoursByCalendarDay then
 * spreads a given total of extra hours over those intervals by calendar day.
 * ClassifyExtraHoursForCalendarSlice runs each day's share through a fixed cascade of type rules:
 * day off, holiday, weekend, by-period, monthly limits, night, third, second, day, and finally
 * first or default. Each stage records what it claims through AddExtraHoursDto and passes only the
 * remainder on, so the order of the stages decides which type gets the hours.
 */
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Helpers;
using track.infrastructure.logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Models;
using track.application.Services;

namespace track.application.Logic
{
	public partial class Core
	{
		/// <summary>
		/// Records the hours of one calendar-day slice under the configured extra-hour types. Types
		/// are looked up by fixed identifiers in typeExtraHoursList, and a missing type turns its
		/// rule off. The day-off, holiday, Saturday and Sunday rules take the whole slice and end
		/// the method. Otherwise the hours go through periods, limits, night types and the
		/// hour-count tiers, with each stage recording its share and reducing the running total.
		/// Hours that no rule claims are only logged.
		/// </summary>
		private void ClassifyExtraHoursForCalendarSlice(Guid idEmployees, DateTime processDate, CalendarDayExtraAllocation allocation, bool isHoliday, bool employeeHasSchedule, EmployeeParameterSettings employeeParameters, ScheduleDto schedule, List<TypeExtraHourDto> typeExtraHoursList)
		{
			decimal numbExtraHours = allocation.Hours;
			// The slice's intervals are turned back into entry/exit pairs so the day/night split
			// and the day-type check below can work on movement times. A slice with only a
			// zero-length interval yields no movements and counts as all day hours.
			List<MovementDto> movements = MovementsFromIntervals(allocation.Intervals);
			var split = SplitExtraHoursDayAndNight(numbExtraHours, movements, schedule, employeeParameters);
			decimal extraHoursDay = split.dayHours;
			decimal extraHoursNight = split.nightHours;
			TypeExtraHourDto typeExtraHourDefault = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault);
			TypeExtraHourDto typeExtraHourFirstExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour);
			TypeExtraHourDto typeExtraHourSecondExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour);
			TypeExtraHourDto typeExtraHourThirdExtraHour = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour);
			TypeExtraHourDto typeExtraHourSaturdays = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSaturdays);
			TypeExtraHourDto typeExtraHourSundays = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays);
			TypeExtraHourDto typeExtraHourHolidays = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays);
			TypeExtraHourDto typeExtraHourDay = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDay);
			TypeExtraHourDto typeExtraHourNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNight);
			TypeExtraHourDto typeExtraHourUntilLimit = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit);
			TypeExtraHourDto typeExtraHourAfterLimit = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit);
			TypeExtraHourDto typeExtraHourOnDayOff = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOff);
			TypeExtraHourDto typeExtraHourFirstExtraHourNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHourNight);
			TypeExtraHourDto typeExtraHourSecondExtraHourNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHourNight);
			TypeExtraHourDto typeExtraHourOnDayOffNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOffNight);

			// When the employee has no schedule and either day-off type is configured, the hours
			// of the slice go to the day-off types; without the plain one, the day hours go on to
			// the later rules as on an ordinary day.
			if ((typeExtraHourOnDayOff != null || typeExtraHourOnDayOffNight != null) && !employeeHasSchedule)
			{
				if (typeExtraHourOnDayOffNight != null && extraHoursNight > 0)
				{
					AddExtraHoursDto(idEmployees, processDate, processDate, extraHoursNight, typeExtraHourOnDayOffNight.IdTypeExtraHours, typeExtraHourOnDayOffNight.IdTypeExtraHoursByCountry);
					extraHoursNight = 0;
				}

				// Once the night hours are recorded, this total holds only the day hours. When the
				// night day-off type is absent, it holds the whole slice.
				numbExtraHours = extraHoursDay + extraHoursNight;

				if (typeExtraHourOnDayOff != null && numbExtraHours > 0)
				{
					AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourOnDayOff.IdTypeExtraHours, typeExtraHourOnDayOff.IdTypeExtraHoursByCountry);
				}

				// With the plain day-off type, everything has been recorded. With only the night
				// one, the remaining day hours continue through the rules below.
				if (typeExtraHourOnDayOff != null || numbExtraHours <= 0)
					return;
			}

			if (isHoliday)
			{
				// The condition holds when holiday hours don't go as normal or the employee has no
				// schedule. A holiday that fails it skips the weekend checks and goes straight to
				// the period rules.
				if (typeExtraHourHolidays != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal && !employeeHasSchedule)))
				{
					if (numbExtraHours > 0)
					{
						AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourHolidays.IdTypeExtraHours, typeExtraHourHolidays.IdTypeExtraHoursByCountry);
					}

					return;
				}
			}
			else
			{
				// Weekend types use the same test as holidays. Weekdays, and weekend days whose
				// test fails, fall through to the period rules. The weekday comes from the slice's
				// own calendar day, while every record is dated processDate.
				switch (allocation.Day.DayOfWeek)
				{
					case DayOfWeek.Sunday:
						if (typeExtraHourSundays != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSundayGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnSundayGoesNormal && !employeeHasSchedule)))
						{
							if (numbExtraHours > 0)
							{
								AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourSundays.IdTypeExtraHours, typeExtraHourSundays.IdTypeExtraHoursByCountry);
							}

							return;
						}

						break;
					case DayOfWeek.Saturday:
						if (typeExtraHourSaturdays != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSaturdayGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnSaturdayGoesNormal && !employeeHasSchedule)))
						{
							if (numbExtraHours > 0)
							{
								AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourSaturdays.IdTypeExtraHours, typeExtraHourSaturdays.IdTypeExtraHoursByCountry);
							}

							return;
						}

						break;
				}
			}

			// Hours inside by-period time windows are taken first, and the returned value is what
			// is left.
			numbExtraHours = ApplyExtraHourPeriodsForSlice(idEmployees, processDate, allocation, numbExtraHours, schedule, typeExtraHoursList);

			if (numbExtraHours <= 0)
				return;

			// The monthly until-limit and after-limit types take their share next, based on hours
			// already recorded in the current accounting month.
			numbExtraHours = ApplyExtraHourLimitsForSlice(idEmployees, processDate, numbExtraHours, typeExtraHourUntilLimit, typeExtraHourAfterLimit);

			if (numbExtraHours <= 0)
				return;

			// The split is recomputed on the reduced total because earlier stages may already have
			// consumed part of the hours. Hours the night day-off type left above are day hours.
			var nightSplit = !employeeHasSchedule && typeExtraHourOnDayOffNight != null ? (dayHours: numbExtraHours, nightHours: 0m) : SplitExtraHoursDayAndNight(numbExtraHours, movements, schedule, employeeParameters);
			extraHoursDay = nightSplit.dayHours;
			extraHoursNight = nightSplit.nightHours;
			// The night types consume night hours through the ref arguments. Night hours they
			// leave, for instance when only some night types exist, rejoin the day hours for the
			// tiers below.
			ApplyNightExtraHourTypes(idEmployees, processDate, ref extraHoursDay, ref extraHoursNight, typeExtraHourNight, typeExtraHourFirstExtraHourNight, typeExtraHourSecondExtraHourNight);
			numbExtraHours = extraHoursDay + extraHoursNight;

			//Verificação se tem o adicional de 3 horas extra
			if (numbExtraHours > 2 && typeExtraHourThirdExtraHour != null)
			{
				// Hours above the second go to the third-hour type, which leaves at most 2.
				// Example: 3.5 gives 1.5 here and leaves 2.
				decimal numbExtraHoursThirdExtraHour = numbExtraHours - 2;

				if (numbExtraHoursThirdExtraHour > 0)
					AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHoursThirdExtraHour, typeExtraHourThirdExtraHour.IdTypeExtraHours, typeExtraHourThirdExtraHour.IdTypeExtraHoursByCountry);

				numbExtraHours -= numbExtraHoursThirdExtraHour;
			}

			// Verificação  se tem o adicional de 2 horas extra
			if (numbExtraHours > 1 && typeExtraHourSecondExtraHour != null)
			{
				// Likewise, hours above the first go to the second-hour type, so 2 gives 1 here
				// and leaves 1.
				decimal numbExtraHoursSecondExtraHour = numbExtraHours - 1;

				if (numbExtraHoursSecondExtraHour > 0)
					AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHoursSecondExtraHour, typeExtraHourSecondExtraHour.IdTypeExtraHours, typeExtraHourSecondExtraHour.IdTypeExtraHoursByCountry);

				numbExtraHours -= numbExtraHoursSecondExtraHour;
			}

			// Verificação  se tem o adicional diurno
			if (typeExtraHourDay != null && movements.Count > 0)
			{
				try
				{
					// The last movement is the end of the slice's last interval. The night-shift
					// start time from the employee parameters is placed on the slice's calendar
					// day to give the boundary.
					DateTime movementHour = movements[movements.Count - 1].Date;
					DateTime endDate = new DateTime(allocation.Day.Year, allocation.Day.Month, allocation.Day.Day).Add(employeeParameters.ExtraHourNightShift.TimeOfDay);

					if (movementHour <= endDate)
					{
						if (numbExtraHours > 0)
						{
							AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourDay.IdTypeExtraHours, typeExtraHourDay.IdTypeExtraHoursByCountry);
						}

						return;
					}

					// The part of the slice after the night-shift boundary is measured in hours
					// and kept for the first-hour or default type, and only the rest goes to the
					// day type. Example: boundary 22:00, last movement 22:30 and 1 hour left gives
					// 0.5 to the day type and keeps 0.5. If the part after the boundary is at
					// least the remaining total, nothing is recorded here.
					double totalSeconds = (movementHour - endDate).TotalHours;
					decimal extraHourNightShift = Math.Round(Convert.ToDecimal(totalSeconds), 2);
					decimal extraHourRegular = numbExtraHours - extraHourNightShift;

					if (extraHourRegular > 0)
					{
						AddExtraHoursDto(idEmployees, processDate, processDate, extraHourRegular, typeExtraHourDay.IdTypeExtraHours, typeExtraHourDay.IdTypeExtraHoursByCountry);
						numbExtraHours -= extraHourRegular;
					}
				}
				catch (Exception ex)
				{
					// An exception here is logged, and the remaining hours still reach the final
					// rule.
					AppLog.Log.Error("", ex);
				}
			}

			// Verificação se tem o horario só noturno ou se tem  o adicional de 1 hora extra
			if (typeExtraHourFirstExtraHour != null)
			{
				if (numbExtraHours > 0)
					AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourFirstExtraHour.IdTypeExtraHours, typeExtraHourFirstExtraHour.IdTypeExtraHoursByCountry);
			}
			else if (typeExtraHourDefault != null)
			{
				if (numbExtraHours > 0)
					AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourDefault.IdTypeExtraHours, typeExtraHourDefault.IdTypeExtraHoursByCountry);
			}
			else if (numbExtraHours > 0)
			{
				// With neither the first-hour type nor the default type configured, leftover hours
				// are not recorded. Only a debug line is written, prefixed with the client id in
				// cloud mode.
				AppLog.Log.Debug((_logic.UseCloud ? this._logic.ClientId + " " : "") + "There are " + numbExtraHours.ToString() + " extraHours that not be contabelized for employee " + idEmployees.ToString() + " on day " + processDate.ToString("yyyy-MM-dd"));
			}
		}

		/// <summary>
		/// Records hours that fall inside the time windows of by-period types and returns what is
		/// left, never negative. It does nothing when there are no such types, no hours, or no
		/// employee schedule. Period types are tried in order of start time, so when windows
		/// overlap, the one that starts earlier is served first.
		/// </summary>
		private decimal ApplyExtraHourPeriodsForSlice(Guid idEmployees, DateTime processDate, CalendarDayExtraAllocation allocation, decimal numbExtraHours, ScheduleDto schedule, List<TypeExtraHourDto> typeExtraHoursList)
		{
			List<TypeExtraHourDto> typeExtraHoursByPeriodList = typeExtraHoursList.Where(x => x.IsByPeriod).OrderBy(x => x.StartTime).ToList();

			if (typeExtraHoursByPeriodList.Count == 0 || numbExtraHours <= 0 || schedule == null || !schedule.EmployeeHasSchedule)
				return numbExtraHours;

			foreach (var interval in allocation.Intervals)
			{
				if (numbExtraHours <= 0)
					break;

				// Each interval can give at most its own length, rounded to two decimals, and
				// never more than the total still unassigned.
				decimal remaining = Math.Round(Convert.ToDecimal((interval.end - interval.start).TotalHours), 2);

				if (remaining > numbExtraHours)
					remaining = numbExtraHours;

				foreach (TypeExtraHourDto periodType in typeExtraHoursByPeriodList)
				{
					if (remaining <= 0)
						break;

					if (numbExtraHours <= 0)
						break;

					// Each window is placed both on the slice's day and on the previous day, so
					// that a window crossing midnight still matches the early hours. Example:
					// window 22:00–05:00 and interval 01:00–03:00 give 0 on the slice's day and 2
					// on the previous day. The larger overlap is used, not the sum.
					decimal overlapHoursOnCalendarDay = OverlapHoursWithExtraHourPeriod(interval.start, interval.end, periodType, allocation.Day);
					decimal overlapHoursOnPreviousCalendarDay = OverlapHoursWithExtraHourPeriod(interval.start, interval.end, periodType, allocation.Day.AddDays(-1));
					decimal overlapHours = overlapHoursOnCalendarDay;

					if (overlapHoursOnPreviousCalendarDay > overlapHours)
						overlapHours = overlapHoursOnPreviousCalendarDay;

					// The share is capped by the interval's remaining hours and by the overall
					// total, so the hours recorded never exceed either.
					decimal numbExtraHoursForPeriod = overlapHours < remaining ? overlapHours : remaining;

					if (numbExtraHoursForPeriod > numbExtraHours)
						numbExtraHoursForPeriod = numbExtraHours;

					if (numbExtraHoursForPeriod <= 0)
						continue;

					AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHoursForPeriod, periodType.IdTypeExtraHours, periodType.IdTypeExtraHoursByCountry);
					remaining -= numbExtraHoursForPeriod;
					numbExtraHours -= numbExtraHoursForPeriod;
				}
			}

			return numbExtraHours < 0 ? 0 : numbExtraHours;
		}

		/// <summary>
		/// Returns the hours where the interval overlaps a type's daily time window placed on
		/// anchorDay, or 0 when they don't touch. Only the time of day of StartTime and EndTime is
		/// used.
		/// </summary>
		private decimal OverlapHoursWithExtraHourPeriod(DateTime intervalStart, DateTime intervalEnd, TypeExtraHourDto period, DateTime anchorDay)
		{
			DateTime periodStart = anchorDay.Date.Add(period.StartTime.TimeOfDay);
			DateTime periodEnd = anchorDay.Date.Add(period.EndTime.TimeOfDay);

			// An end that is not after the start means the window crosses midnight, so it ends on
			// the next day. Equal times give a full 24-hour window.
			if (periodEnd <= periodStart)
				periodEnd = periodEnd.AddDays(1);

			DateTime overlapStart = intervalStart > periodStart ? intervalStart : periodStart;
			DateTime overlapEnd = intervalEnd < periodEnd ? intervalEnd : periodEnd;

			if (overlapEnd <= overlapStart)
				return 0;

			// GetExtraHoursForPeriod converts the length of the overlap to hours.
			return GetExtraHoursForPeriod(overlapEnd - overlapStart);
		}

		/// <summary>
		/// Applies the monthly limit types and returns the hours still unassigned. The until-limit
		/// type fills up to its NumberHours across the accounting month, and hours beyond that stay
		/// for the after-limit check and the later stages. Example: limit 10, with 8 already
		/// recorded and 3 in the slice, gives 2 to the until-limit type and returns 1.
		/// </summary>
		private decimal ApplyExtraHourLimitsForSlice(Guid idEmployees, DateTime processDate, decimal numbExtraHours, TypeExtraHourDto typeExtraHourUntilLimit, TypeExtraHourDto typeExtraHourAfterLimit)
		{
			if (typeExtraHourUntilLimit != null && typeExtraHourUntilLimit.NumberHours > 0)
			{
				decimal amountExtraHoursInMonth = SumLimitExtraHours(idEmployees, processDate, AppIdentifiers.idTypeExtraHoursUntilLimit);

				// When the month is already at or above the limit, this type records nothing and
				// all hours move on.
				if (amountExtraHoursInMonth < typeExtraHourUntilLimit.NumberHours)
				{
					if (amountExtraHoursInMonth + numbExtraHours > typeExtraHourUntilLimit.NumberHours)
					{
						decimal extraHoursForUntilLimit = typeExtraHourUntilLimit.NumberHours - amountExtraHoursInMonth;

						if (extraHoursForUntilLimit > 0)
						{
							AddExtraHoursDto(idEmployees, processDate, processDate, extraHoursForUntilLimit, typeExtraHourUntilLimit.IdTypeExtraHours, typeExtraHourUntilLimit.IdTypeExtraHoursByCountry);
							numbExtraHours -= extraHoursForUntilLimit;
						}
					}
					else
					{
						if (numbExtraHours > 0)
						{
							AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourUntilLimit.IdTypeExtraHours, typeExtraHourUntilLimit.IdTypeExtraHoursByCountry);
						}

						return 0;
					}
				}
			}

			if (typeExtraHourAfterLimit != null && typeExtraHourAfterLimit.NumberHours > 0 && numbExtraHours > 0)
			{
				// The month total of the until-limit type is compared with the after-limit type's
				// own NumberHours. Once that total has reached it, the after-limit type takes all
				// remaining hours; otherwise they pass on.
				var amountExtraHoursInMonth = SumLimitExtraHours(idEmployees, processDate, AppIdentifiers.idTypeExtraHoursUntilLimit);

				if (amountExtraHoursInMonth >= typeExtraHourAfterLimit.NumberHours)
				{
					AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHours, typeExtraHourAfterLimit.IdTypeExtraHours, typeExtraHourAfterLimit.IdTypeExtraHoursByCountry);
					return 0;
				}
			}

			return numbExtraHours < 0 ? 0 : numbExtraHours;
		}

		/// <summary>
		/// Sums the effective quantity of one type's extra hours recorded for the employee, from
		/// the start of the accounting month up to processDate, rounded to two decimals. The
		/// accounting month starts on the day given by
		/// FirstDayOfProcessingExtraHoursUntilAndAfterLimit.
		/// </summary>
		private decimal SumLimitExtraHours(Guid idEmployees, DateTime processDate, Guid idTypeExtraHours)
		{
			int firstDayOfProcessingExtraHoursUntilAndAfterLimit = _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit;

			// A start day below 1 returns 0, so the limit rules see an empty month.
			if (firstDayOfProcessingExtraHoursUntilAndAfterLimit < 1)
				return 0;

			int daysInMonth = DateTime.DaysInMonth(processDate.Year, processDate.Month);

			// A start day beyond the month's length is clamped, so 31 becomes 30 in April.
			if (firstDayOfProcessingExtraHoursUntilAndAfterLimit > daysInMonth)
				firstDayOfProcessingExtraHoursUntilAndAfterLimit = daysInMonth;

			DateTime firstDayOfProcessingExtraHoursUntilAndAfterLimitInMonth = new DateTime(processDate.Year, processDate.Month, firstDayOfProcessingExtraHoursUntilAndAfterLimit);

			// A start day still ahead of processDate means the accounting month began in the
			// previous month. Example: start day 21 and processDate 10 March give 21 February.
			if (firstDayOfProcessingExtraHoursUntilAndAfterLimitInMonth > processDate)
				firstDayOfProcessingExtraHoursUntilAndAfterLimitInMonth = firstDayOfProcessingExtraHoursUntilAndAfterLimitInMonth.AddMonths(-1);

			List<ExtraHourDto> extraHours = _logic.CrudService.GetByFilters<ExtraHourDto>
				(
					new List<CrudFilter>()
					{
						CrudFilter.In("IdEmployees", new List<Guid>() { idEmployees }),
						CrudFilter.Between("Date", firstDayOfProcessingExtraHoursUntilAndAfterLimitInMonth, processDate),
						CrudFilter.Equal("IdTypeExtraHours", idTypeExtraHours)
					},
					new List<CrudOrderBy>()
					{
						CrudOrderBy.Ascending("Date")
					}
				);

			decimal amount = 0;

			// A null result counts as no hours.
			if (extraHours != null)
			{
				foreach (var extraHour in extraHours)
				{
					amount += extraHour.EffectiveQuantity;
				}
			}

			return Math.Round(amount, 2);
		}

		/// <summary>
		/// Records night hours under the night types and reduces extraHoursNight by what they take,
		/// while extraHoursDay is only read. It does nothing when there are no night hours or no
		/// night type. Day hours count toward the first extra hour, so the first-night and
		/// second-night types share only what the day hours leave of the tiers.
		/// </summary>
		private void ApplyNightExtraHourTypes(Guid idEmployees, DateTime processDate, ref decimal extraHoursDay, ref decimal extraHoursNight, TypeExtraHourDto typeExtraHourNight, TypeExtraHourDto typeExtraHourFirstExtraHourNight, TypeExtraHourDto typeExtraHourSecondExtraHourNight)
		{
			if (extraHoursNight <= 0 || (typeExtraHourNight == null && typeExtraHourFirstExtraHourNight == null && typeExtraHourSecondExtraHourNight == null))
				return;

			if (extraHoursDay == 0)
			{
				// 2º adicional noturno
				if (extraHoursNight > 1 && typeExtraHourSecondExtraHourNight != null)
				{
					// With no day hours, night hours above 1 go to the second-night type. Example:
					// 2.5 night hours give 1.5 here and 1 to the first-night type.
					decimal numbExtraHoursSecondExtraHourNight = extraHoursNight - 1;

					if (numbExtraHoursSecondExtraHourNight > 0)
						AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHoursSecondExtraHourNight, typeExtraHourSecondExtraHourNight.IdTypeExtraHours, typeExtraHourSecondExtraHourNight.IdTypeExtraHoursByCountry);

					extraHoursNight -= numbExtraHoursSecondExtraHourNight;
				}

				// 1º adicional noturno
				if (extraHoursNight > 0 && typeExtraHourFirstExtraHourNight != null)
				{
					AddExtraHoursDto(idEmployees, processDate, processDate, extraHoursNight, typeExtraHourFirstExtraHourNight.IdTypeExtraHours, typeExtraHourFirstExtraHourNight.IdTypeExtraHoursByCountry);
					extraHoursNight = 0;
				}
			}
			else
			{
				// 2º adicional noturno
				if (extraHoursNight + extraHoursDay > 1 && typeExtraHourSecondExtraHourNight != null)
				{
					// With day hours present, the day hours count toward the first hour. Example:
					// day 0.5 and night 2 gives 1.5 to the second-night type and leaves 0.5 night.
					// The amount is capped at the night hours, so day hours beyond the first hour
					// are never recorded under a night type.
					decimal numbExtraHoursSecondExtraHourNight = extraHoursNight + extraHoursDay - 1;

					if (numbExtraHoursSecondExtraHourNight > extraHoursNight)
						numbExtraHoursSecondExtraHourNight = extraHoursNight;

					if (numbExtraHoursSecondExtraHourNight > 0)
						AddExtraHoursDto(idEmployees, processDate, processDate, numbExtraHoursSecondExtraHourNight, typeExtraHourSecondExtraHourNight.IdTypeExtraHours, typeExtraHourSecondExtraHourNight.IdTypeExtraHoursByCountry);

					extraHoursNight -= numbExtraHoursSecondExtraHourNight;
				}

				// 1º adicional noturno
				if (extraHoursNight > 0 && typeExtraHourFirstExtraHourNight != null && extraHoursDay < 1)
				{
					// The first-night type gets whatever part of the first hour the day hours did
					// not fill, capped by the night hours. With day hours of 1 or more, it gets
					// nothing.
					decimal availableExtraHoursFirstExtraHourNight = 1 - extraHoursDay;

					if (availableExtraHoursFirstExtraHourNight > extraHoursNight)
						availableExtraHoursFirstExtraHourNight = extraHoursNight;

					AddExtraHoursDto(idEmployees, processDate, processDate, availableExtraHoursFirstExtraHourNight, typeExtraHourFirstExtraHourNight.IdTypeExtraHours, typeExtraHourFirstExtraHourNight.IdTypeExtraHoursByCountry);

					extraHoursNight -= availableExtraHoursFirstExtraHourNight;
				}
			}

			// Adicional noturno regular
			if (extraHoursNight > 0 && typeExtraHourNight != null)
			{
				// Night hours still left go to the regular night type. Without that type, they
				// stay in extraHoursNight for the caller.
				AddExtraHoursDto(idEmployees, processDate, processDate, extraHoursNight, typeExtraHourNight.IdTypeExtraHours, typeExtraHourNight.IdTypeExtraHoursByCountry);
				extraHoursNight = 0;
			}
		}

		/// <summary>
		/// Splits hours into day and night parts. Zero or negative hours give nothing, and without
		/// movements, a schedule or employee parameters all hours count as day. Otherwise
		/// GetExtraHoursDayAndNight decides the split.
		/// </summary>
		private (decimal dayHours, decimal nightHours) SplitExtraHoursDayAndNight(decimal hours, List<MovementDto> movements, ScheduleDto schedule, EmployeeParameterSettings employeeParameters)
		{
			if (hours <= 0)
				return (0, 0);

			if (movements == null || movements.Count == 0 || schedule == null || employeeParameters == null)
				return (hours, 0);

			return GetExtraHoursDayAndNight(hours, movements, schedule, employeeParameters);
		}

		/// <summary>
		/// Builds one entry/exit movement pair for each interval, in interval order, and skips
		/// intervals with no positive length.
		/// </summary>
		private static List<MovementDto> MovementsFromIntervals(List<(DateTime start, DateTime end)> intervals)
		{
			var movements = new List<MovementDto>();

			foreach (var interval in intervals)
			{
				if (interval.end <= interval.start)
					continue;

				movements.Add(new MovementDto { Date = interval.start, MovimentType = AppIdentifiers.idMovimentsTypeEntryWork });
				movements.Add(new MovementDto { Date = interval.end, MovimentType = AppIdentifiers.idMovimentsTypeExitWork });
			}

			return movements;
		}

		/// <summary>
		/// Pairs each entry with the next exit and keeps the parts outside the schedule through
		/// AddOutsideScheduleInterval. Moves marked IgnoreMove are skipped, and an exit without an
		/// open entry is ignored. A second entry in a row replaces the first, and an entry still
		/// open at the end gives no interval.
		/// </summary>
		private List<(DateTime start, DateTime end)> BuildExtraHourIntervals(List<MovementDto> movements, ScheduleDto schedule)
		{
			var intervals = new List<(DateTime start, DateTime end)>();
			DateTime lastMovementTime = DateTime.MinValue;
			bool lastIsEntry = false;

			foreach (var move in movements)
			{
				if (move.IgnoreMove)
					continue;

				// Each time is first corrected by the seconds setting and by
				// CheckMovementParameters, then snapped to the schedule's tolerance windows, so
				// both ends of an interval get the same treatment.
				DateTime movementTime = CheckMovementParameters(DomainLogicHelper.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, move), schedule);
				movementTime = SnapExtraHourBoundary(movementTime, schedule);

				if (DomainLogicHelper.IsEntryMovement(move.MovimentType, false))
				{
					lastIsEntry = true;
					lastMovementTime = movementTime;
				}
				else if (DomainLogicHelper.IsExitMovement(move.MovimentType, false) && lastIsEntry)
				{
					lastIsEntry = false;
					AddOutsideScheduleInterval(intervals, lastMovementTime, movementTime, schedule);
				}
			}

			return intervals;
		}

		/// <summary>
		/// Applies only when the discount-tolerance parameter is set and the schedule is not
		/// Isento. A time strictly inside the entry tolerance window moves to the entry hour, and
		/// one strictly inside the exit tolerance window moves to the exit hour, so time spent in
		/// those windows adds no extra hours. Times on the window edges or outside them are
		/// unchanged.
		/// </summary>
		private DateTime SnapExtraHourBoundary(DateTime movementDate, ScheduleDto schedule)
		{
			if (schedule == null || !schedule.EmployeeHasSchedule || schedule.Isento || !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)
				return movementDate;

			if (movementDate > schedule.StartEntryHourDate && movementDate < schedule.EntryHourDate)
				return schedule.EntryHourDate;

			if (movementDate > schedule.ExitHourDate && movementDate < schedule.StopExitHourDate)
				return schedule.ExitHourDate;

			return movementDate;
		}

		/// <summary>
		/// Adds only the parts of the worked interval that lie before the schedule's entry limit
		/// and after its exit limit, since time between the two is normal work. Without a schedule,
		/// the whole interval is extra. Example: schedule 09:00–18:00 and work 08:00–19:00 give
		/// 08:00–09:00 and 18:00–19:00, while work 10:00–17:00 gives nothing.
		/// </summary>
		private void AddOutsideScheduleInterval(List<(DateTime start, DateTime end)> intervals, DateTime start, DateTime end, ScheduleDto schedule)
		{
			if (end <= start)
				return;

			if (schedule == null || !schedule.EmployeeHasSchedule)
			{
				intervals.Add((start, end));
				return;
			}

			DateTime entryLimit = schedule.EntryHourDate;
			DateTime exitStart = schedule.ExitHourDate;

			// With tolerance removal on, the limits move out to the outer tolerance edges, so time
			// inside the tolerance windows is not counted as extra.
			if (_logic.Parameters.ParametersDto.RemoveToleranceTimeFromExtraHours && !schedule.Isento)
			{
				entryLimit = schedule.StartEntryHourDate;
				exitStart = schedule.StopExitHourDate;
			}

			if (start < entryLimit)
			{
				DateTime beforePartEnd = end < entryLimit ? end : entryLimit;

				if (beforePartEnd > start)
					intervals.Add((start, beforePartEnd));
			}

			if (end > exitStart)
			{
				DateTime afterPartStart = start > exitStart ? start : exitStart;

				if (end > afterPartStart)
					intervals.Add((afterPartStart, end));
			}
		}

		/// <summary>
		/// Spreads a total of extra hours over the intervals in start order, cut at calendar-day
		/// boundaries, until the total runs out. Example: an interval from 22:00 to 02:00 the next
		/// day with a total of 3 gives 2 hours on the first day and 00:00–01:00 on the next.
		/// </summary>
		private static List<CalendarDayExtraAllocation> AllocateExtraHoursByCalendarDay(List<(DateTime start, DateTime end)> intervals, decimal numbExtraHours, DateTime processDate)
		{
			var allocations = new List<CalendarDayExtraAllocation>();
			decimal remaining = numbExtraHours;

			foreach (var interval in intervals.OrderBy(item => item.start))
			{
				if (remaining <= 0)
					break;

				var daySlices = CalendarDayIntervalSplitter.Split(interval.start, interval.end);

				foreach (var slice in daySlices)
				{
					if (remaining <= 0)
						break;

					// The slice is clamped to both the interval and the calendar day, with
					// slice.Day treated as the start of that day.
					DateTime sliceStart = interval.start > slice.Day ? interval.start : slice.Day;
					DateTime sliceEnd = interval.end < slice.Day.AddDays(1) ? interval.end : slice.Day.AddDays(1);
					decimal sliceHours = slice.Hours;

					// When the slice holds more than is left, its end is moved in so that the
					// interval matches the capped hours.
					if (sliceHours > remaining)
					{
						sliceHours = remaining;
						sliceEnd = sliceStart.AddHours((double)sliceHours);
					}

					if (sliceHours <= 0 || sliceEnd <= sliceStart)
						continue;

					AddCalendarDayAllocation(allocations, slice.Day, sliceHours, sliceStart, sliceEnd);
					// Rounding at each step keeps the remainder at two decimal places.
					remaining = Math.Round(remaining - sliceHours, 2);
				}
			}

			// Hours the intervals could not hold are put on processDate's day with a zero-length
			// interval. Such a slice yields no movements, so it counts as day hours and takes no
			// by-period share.
			if (remaining > 0)
				AddCalendarDayAllocation(allocations, processDate.Date, remaining, processDate.Date, processDate.Date);

			return allocations;
		}
	}
}
