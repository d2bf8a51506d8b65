/*
 * Turns approved overtime into truck-station conversions for each employee and month, and reverses
 * them. BuildMonthlyBalance does the core work. It loads the month's work-resume records and the
 * stored conversions, splits approved extra minutes into a weekday pool and a Saturday pool,
 * subtracts what earlier conversions consumed, and yields one grid row per distinct employee.
 * Convert and Unconvert both rebuild that grid first. They use its remaining balance, converted
 * count and closed-month flag to decide whether to add or delete conversion records through the
 * CRUD service. Each conversion unit costs a fixed amount from both pools, so both must hold
 * enough.
 */
using Newtonsoft.Json;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Logic
{
    /// <summary>Controle de conversões em estação lenhador por mês (grade e ações).</summary>
    public class TruckStationLogic
    {
        /// <summary>Minutos em dias de semana (seg–sex) correspondentes a 1 estação lenhador.</summary>
        public const int WeekdayMinutesPerTruckStation = 600;

        /// <summary>Minutos em sábados correspondentes a 1 estação lenhador.</summary>
        public const int SaturdayMinutesPerTruckStation = 480;

        /// <summary>
        /// Supplies the repositories and the CRUD service that every instance method reads from or
        /// writes to.
        /// </summary>
        private readonly ILogicContext _logic;

        public TruckStationLogic(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Minutos extras aprovados (positivos) a exibir na grade para o dia.
        /// </summary>
        public static int GetDisplayExtraMinutes(WorkResumeDto workResume)
        {
            // A missing record, or one whose extra hours are not approved, contributes nothing to
            // the monthly sums.
            if (workResume == null || !workResume.ExtraHoursAproved)
                return 0;

            // The cast truncates, so 90.7 minutes becomes 90, and a negative span is clamped to 0,
            // which keeps the monthly pools non-negative.
            var minutes = (int)workResume.ExtraHoursToDisplayTimeSpan.TotalMinutes;
            return minutes > 0 ? minutes : 0;
        }

        public List<TruckStationMonthlyGridRowViewModel> BuildMonthlyBalance(List<Guid> employeeIds, int year, int month)
        {
            // With no employees there is nothing to query, so an empty grid is returned without
            // touching the repositories.
            if (employeeIds == null || employeeIds.Count == 0)
                return new List<TruckStationMonthlyGridRowViewModel>();

            // The window covers the whole month: for month 3 it runs from the 1st at midnight to
            // 23:59:59 on the 31st, one second before the next month starts.
            var start = new DateTime(year, month, 1);
            var end = start.AddMonths(1).AddSeconds(-1);

            var jobs = _logic.WorkResumeRepository.GetWorkResumeAggregate(
                employeeIds, start, end,
                false, false, true, false, false, false, false);

            // The result is indexed by employee, so the repository is expected to return at most
            // one summed row per employee and month; ToDictionary throws on a duplicate key.
            var convertedByEmployee = _logic.TruckStationRepository
                .GetConvertedMinutesByEmployeeMonth(employeeIds, year, month)
                .ToDictionary(x => x.IdEmployee);

            var weekdayApproved = new Dictionary<Guid, int>();
            var saturdayApproved = new Dictionary<Guid, int>();
            var allClosedFlags = new Dictionary<Guid, bool>();
            var hasAnyFlags = new Dictionary<Guid, bool>();

            // Each employee's records are summed into a weekday pool and a Saturday pool; Sunday
            // records fall into the weekday pool because only Saturday is tested.
            foreach (var g in jobs.GroupBy(x => x.WorkResume.IdEmployee))
            {
                var employeeId = g.Key;
                var wService = 0;
                var sService = 0;
                var hasAny = false;
                var allClosed = true;

                foreach (var agg in g)
                {
                    var wr = agg.WorkResume;
                    hasAny = true;
                    // One open record is enough to clear the closed flag, and this check runs
                    // before the extra-minutes filter, so days without overtime still count.
                    if (!wr.Closed)
                        allClosed = false;
                    var extra = GetDisplayExtraMinutes(wr);
                    if (extra <= 0)
                        continue;

                    if (wr.Date.DayOfWeek == DayOfWeek.Saturday)
                    {
                        sService += extra;
                    }
                    else
                    {
                        wService += extra;
                    }
                }

                weekdayApproved[employeeId] = wService;
                saturdayApproved[employeeId] = sService;
                // An employee counts as closed for the month only with at least one record and
                // every record closed; an employee with no records is treated as not closed.
                allClosedFlags[employeeId] = hasAny && allClosed;
                hasAnyFlags[employeeId] = hasAny;
            }

            var list = new List<TruckStationMonthlyGridRowViewModel>();
            // Rows come from the requested ids, not from the records, so an employee without any
            // work record still gets a row with zero approved minutes. Distinct keeps one row per
            // id, which Convert and Unconvert rely on when they index the grid.
            foreach (var employeeId in employeeIds.Distinct())
            {
                // A missing key leaves the out variable at its default: 0 minutes, or false for
                // the closed flag.
                weekdayApproved.TryGetValue(employeeId, out var aw);
                saturdayApproved.TryGetValue(employeeId, out var as_);
                allClosedFlags.TryGetValue(employeeId, out var allClosed);

                convertedByEmployee.TryGetValue(employeeId, out var convRow);
                var cw = convRow?.WeekdayMinutesConsumed ?? 0;
                var cs = convRow?.SaturdayMinutesConsumed ?? 0;
                var tc = convRow?.TruckStationCount ?? 0;

                // Consumption above approval is clamped, so remaining balances never go negative.
                var remW = Math.Max(0, aw - cw);
                var remS = Math.Max(0, as_ - cs);

                // Example: 1300 weekday and 500 Saturday minutes remaining give min(1300/600,
                // 500/480) = min(2, 1) = 1. The row is offered for conversion only while no
                // conversion exists yet for the month, so the stored maximum is always 0 or 1.
                var maxConvert = CalculateMaxConvertibleCount(remW, remS);
                var showConvert = tc < 1 && maxConvert > 0 ? 1 : 0;

                list.Add(new TruckStationMonthlyGridRowViewModel
                {
                    IdEmployee = employeeId,
                    ApprovedWeekdayMinutes = aw,
                    ApprovedSaturdayMinutes = as_,
                    ConsumedWeekdayMinutes = cw,
                    ConsumedSaturdayMinutes = cs,
                    RemainingWeekdayMinutes = remW,
                    RemainingSaturdayMinutes = remS,
                    TruckStationConvertedCount = tc,
                    MaxConvertibleCount = showConvert,
                    ApprovedWeekdayDisplay = MinutesToDisplay(aw),
                    ApprovedSaturdayDisplay = MinutesToDisplay(as_),
                    RemainingWeekdayDisplay = MinutesToDisplay(remW),
                    RemainingSaturdayDisplay = MinutesToDisplay(remS),
                    AllDaysClosedInMonth = allClosed
                });
            }

            return list.OrderBy(x => x.Number).ThenBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Uma linha por registro de conversão em estação lenhador em cada competência no intervalo
        /// [início mês/ano, fim mês/ano] inclusive. Para um mês só, passe início e fim iguais.
        /// </summary>
        public List<TruckStationConsultGridRowViewModel> BuildConsultListing(
            List<Guid> employeeIds,
            int startYear,
            int startMonth,
            int endYear,
            int endMonth)
        {
            // An empty selection or an inverted period yields an empty list before any query runs.
            if (employeeIds == null || employeeIds.Count == 0)
                return new List<TruckStationConsultGridRowViewModel>();

            // Months are compared through their ordinals, so a range that crosses a year boundary
            // compares correctly.
            if (ToMonthOrdinal(startYear, startMonth) > ToMonthOrdinal(endYear, endMonth))
                return new List<TruckStationConsultGridRowViewModel>();

            var conversions = _logic.TruckStationRepository.GetConversionsInPeriod(employeeIds, startYear, startMonth, endYear, endMonth);
            if (conversions.Count == 0)
                return new List<TruckStationConsultGridRowViewModel>();

            // Month labels use the current thread culture and show the full month name followed by
            // the four-digit year.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            return conversions
                .Select(conversion => new TruckStationConsultGridRowViewModel
                {
                    IdTruckStation = conversion.IdTruckStation,
                    IdEmployee = conversion.IdEmployee,
                    Year = conversion.Year,
                    Month = conversion.Month,
                    MonthDisplay = new DateTime(conversion.Year, conversion.Month, 1).ToString("MMMM yyyy", culture)
                })
                .ToList()
                .OrderBy(x => x.Number)
                .ThenBy(x => x.Name)
                .ThenBy(x => x.Year)
                .ThenBy(x => x.Month)
                .ToList();
        }

        /// <summary>Calendário para comparação e enumeração: <paramref name="year" /> * 12 + <paramref name="month" /> (meses 1..12).</summary>
        public static int ToMonthOrdinal(int year, int month)
        {
            // Consecutive months map to consecutive integers across years: year 5 month 12 gives
            // 72 and year 6 month 1 gives 73, so ordinals can be compared, or subtracted to count
            // months.
            return year * 12 + month;
        }

        public TruckStationConvertResult Convert(List<Guid> employeeIds, int year, int month, int quantityPerEmployee, Guid createdByEmployeeId)
        {
            var result = new TruckStationConvertResult();
            // All validation happens before any repository call; each failure returns with Success
            // left false and only a message set.
            if (employeeIds == null || employeeIds.Count == 0)
            {
                result.Message = Resx.SelectAtLeastOneRecord;
                return result;
            }

            if (quantityPerEmployee < 1)
            {
                result.Message = Resx.TruckStationInvalidQuantity;
                return result;
            }

            if (createdByEmployeeId == Guid.Empty)
            {
                result.Message = Resx.ImpossibleToIdentify;
                return result;
            }

            // The balance grid is rebuilt here rather than taken from the caller, so the decision
            // uses the stored conversions as they are now. Its ids are distinct, which keeps the
            // ToDictionary below from failing when input ids repeat.
            var grid = BuildMonthlyBalance(employeeIds, year, month);
            var balanceByEmployee = grid.ToDictionary(x => x.IdEmployee);
            var successCount = 0;

            foreach (var employeeId in employeeIds.Distinct())
            {
                // Employees without a row, or with a fully closed month, are skipped silently and
                // do not count toward success.
                if (!balanceByEmployee.TryGetValue(employeeId, out var row))
                    continue;
                if (row.AllDaysClosedInMonth)
                    continue;

                // Because the grid caps MaxConvertibleCount at 1, any quantity above 1 stops the
                // whole batch here. Rows with nothing available are skipped below instead.
                if (row.MaxConvertibleCount > 0 && quantityPerEmployee > row.MaxConvertibleCount)
                {
                    result.Message = Resx.TruckStationConversionQuantityExceedsAvailable;
                    return result;
                }

                if (row.MaxConvertibleCount <= 0)
                    continue;

                // Each unit consumes both pools: a quantity of 1 records 600 weekday and 480
                // Saturday minutes, matching the thresholds in CalculateMaxConvertibleCount.
                var wMin = quantityPerEmployee * WeekdayMinutesPerTruckStation;
                var sMin = quantityPerEmployee * SaturdayMinutesPerTruckStation;
                var dto = new TruckStationDto
                {
                    IdTruckStation = Guid.NewGuid(),
                    IdEmployee = employeeId,
                    Year = year,
                    Month = month,
                    Quantity = quantityPerEmployee,
                    WeekdayMinutesConsumed = wMin,
                    SaturdayMinutesConsumed = sMin,
                    IdCreatedByEmployee = createdByEmployeeId,
                    CreatedAt = DateTime.Now
                };
                _logic.CrudService.Add(dto);
                // Only employees that actually received a record are counted.
                successCount++;
            }

            // Zero successes covers both an all-closed selection and a selection where nobody had
            // enough balance, and both cases report the same message.
            if (successCount == 0)
            {
                result.Message = Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                return result;
            }

            result.Success = true;
            result.ConvertedEmployees = successCount;
            result.Message = Resx.DataSavedSuccessfully;
            return result;
        }

        /// <summary>Remove conversões por QUANTIDADE (mais recente primeiro).</summary>
        public TruckStationConvertResult Unconvert(List<Guid> employeeIds, int year, int month, int quantityPerEmployee)
        {
            var result = new TruckStationConvertResult();
            if (employeeIds == null || employeeIds.Count == 0)
            {
                result.Message = Resx.SelectAtLeastOneRecord;
                return result;
            }

            if (quantityPerEmployee < 1)
            {
                result.Message = Resx.TruckStationInvalidQuantity;
                return result;
            }

            // The grid supplies the closed flag and the converted count; the stored records,
            // newest first, decide which rows get deleted.
            var grid = BuildMonthlyBalance(employeeIds, year, month);
            var gridByEmployee = grid.ToDictionary(x => x.IdEmployee);
            var allConv = _logic.TruckStationRepository.GetConversionsByEmployeeMonth(employeeIds, year, month);
            // Records without a creation time sort as DateTime.MinValue, so they are removed last.
            var byEmployee = allConv
                .GroupBy(x => x.IdEmployee)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.CreatedAt ?? DateTime.MinValue).ToList());
            var successCount = 0;

            foreach (var employeeId in employeeIds.Distinct())
            {
                if (!gridByEmployee.TryGetValue(employeeId, out var row))
                    continue;
                if (row.AllDaysClosedInMonth)
                    continue;

                // Asking to remove more than the grid's converted count stops the whole batch with
                // an error message.
                if (quantityPerEmployee > row.TruckStationConvertedCount)
                {
                    result.Message = Resx.TruckStationUnconversionQuantityExceedsConverted;
                    return result;
                }

                if (!byEmployee.TryGetValue(employeeId, out var list) || list.Count == 0)
                    continue;

                var remaining = quantityPerEmployee;
                // Whole records are deleted newest first while their quantity fits in what is left
                // to remove. Example: asking for 2 against records of quantity 1 and 1 deletes
                // both and stops at 0. Asking for 1 when the newest record has quantity 2 hits the
                // error below, because a record is never partly reduced.
                foreach (var row2 in list)
                {
                    if (row2.Quantity <= remaining)
                    {
                        _logic.CrudService.Delete<TruckStationDto>(row2.IdTruckStation);
                        remaining -= row2.Quantity;
                        if (remaining == 0)
                            break;
                        continue;
                    }

                    result.Message = Resx.TruckStationUnconversionQuantityExceedsConverted;
                    return result;
                }

                // This is reached when the records run out before the requested quantity is
                // covered.
                if (remaining > 0)
                {
                    result.Message = Resx.TruckStationUnconversionQuantityExceedsConverted;
                    return result;
                }

                successCount++;
            }

            if (successCount == 0)
            {
                result.Message = Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                return result;
            }

            result.Success = true;
            result.ConvertedEmployees = successCount;
            result.Message = Resx.DataSavedSuccessfully;
            return result;
        }

        public static int CalculateMaxConvertibleCount(int remainingWeekdayMinutes, int remainingSaturdayMinutes)
        {
            // Both pools must cover at least one unit, so 1200 weekday minutes with 400 Saturday
            // minutes yields 0. Otherwise the result is the smaller number of whole units either
            // pool can pay for.
            if (remainingWeekdayMinutes < WeekdayMinutesPerTruckStation || remainingSaturdayMinutes < SaturdayMinutesPerTruckStation)
                return 0;
            var byWeekday = remainingWeekdayMinutes / WeekdayMinutesPerTruckStation;
            var bySaturday = remainingSaturdayMinutes / SaturdayMinutesPerTruckStation;
            return Math.Min(byWeekday, bySaturday);
        }

        private static string MinutesToDisplay(int totalMinutes)
        {
            // Formats the minutes as an hour string through the shared date-time helper, for the
            // grid's display columns.
            return DateTimeHelper.TimeSpanToHourFormat(TimeSpan.FromMinutes(totalMinutes));
        }
    }
}
