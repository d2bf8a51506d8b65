/*
 * Reads and changes canteen menu data: which plates are on a menu for each date and submenu,
 * employees' reservations of those plates, and reports built from them. Each method hands its SQL
 * to the shared GenericRepository and then turns the flat rows into view models. Menus either let
 * an employee pick single plates or treat all plates of a date and submenu as one slot, and the
 * grouping code branches on that setting. Reservation and cancellation first check a deadline
 * computed from the menu settings and return a negative code when it has passed. Export rows are
 * read by one method and flagged by another, so the flagged ones stop showing up as pending.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels.Canteen;
using track.infrastructure.logging;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// The batches here start with SET DATEFORMAT ymd, so the yyyy-MM-dd literals built in code are
    /// read as year, month, day.
    /// </summary>
    public sealed class CanteenRepository : ICanteenRepository
    {
        /// <summary>
        /// Built once and shared; used only to get weekday names and to upper-case their first
        /// letter in GetDishReservationAggregates.
        /// </summary>
        private static readonly CultureInfo PtCulture = new CultureInfo("pt-PT");
        /// <summary>
        /// All reads and writes go through this repository, via QueryCustom, QueryScalar or
        /// ExecuteCustom.
        /// </summary>
        private readonly GenericRepository _repository;

        public CanteenRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns one row per date and submenu, with that group's plate names joined by ", " and
        /// its menu-plate and plate ids collected in order.
        /// </summary>
        public List<CanteenMenuBuildGridRowViewModel> GetMenuBuildRows(Guid idCanteenMenu, DateTime startDate, DateTime endDate)
        {
            // Soft-deleted menu plates and plates are left out; both bounds are truncated to the
            // date and are inclusive. Ordering by plate name makes the joined names alphabetical
            // within each group.
            var flat = _repository.QueryCustom<MenuPlateFlatRow>(@"
SET DATEFORMAT ymd
SELECT cmp.id AS Id, cmp.date AS Date, cmp.submenuNumber AS SubmenuNumber, cp.name AS Plate, cmp.idCanteenPlates AS IdCanteenPlates
FROM CanteenMenuPlates cmp
INNER JOIN CanteenPlates cp ON cmp.idCanteenPlates = cp.id AND cp.deletedAt IS NULL
WHERE cmp.deletedAt IS NULL AND cmp.idCanteenMenu = @MenuId
  AND cmp.date >= @StartDate AND cmp.date <= @EndDate
ORDER BY cmp.date, cmp.submenuNumber, cp.name",
                new { MenuId = idCanteenMenu, StartDate = startDate.Date, EndDate = endDate.Date }).ToList();

            // An empty range or a menu with no plates returns an empty list.
            if (flat.Count == 0)
            {
                return new List<CanteenMenuBuildGridRowViewModel>();
            }

            var rows = new List<CanteenMenuBuildGridRowViewModel>();
            foreach (var dr in flat)
            {
                // The invariant text form of the date is the grouping key and the sort key below.
                var dateStr = dr.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                // Linear search on date plus submenu. Example: plates A, B and C on the same date
                // in submenu 1 end up in one row with Plates "A, B, C" and CompositeMenuPlateIds
                // "'id1','id2','id3'".
                var row = rows.FirstOrDefault(r => r.DateDisplay == dateStr && r.SubmenuNumber == dr.SubmenuNumber);
                if (row == null)
                {
                    // The composite id text is a comma-separated list of single-quoted GUIDs, the
                    // same shape MakeReservation strips and splits.
                    rows.Add(new CanteenMenuBuildGridRowViewModel
                    {
                        MenuPlateIds = new List<Guid> { dr.Id },
                        CanteenPlateIds = new List<Guid> { dr.IdCanteenPlates },
                        CompositeMenuPlateIds = $"'{dr.Id}'",
                        Date = dr.Date,
                        DateDisplay = dateStr,
                        SubmenuNumber = dr.SubmenuNumber,
                        Plates = dr.Plate,
                        PlateTypeNames = string.Empty
                    });
                }
                else
                {
                    row.MenuPlateIds.Add(dr.Id);
                    row.CanteenPlateIds.Add(dr.IdCanteenPlates);
                    // Each further plate appends a comma and its quoted id, keeping the list in
                    // query order.
                    row.CompositeMenuPlateIds = $"{row.CompositeMenuPlateIds},'{dr.Id}'";
                    row.Plates = row.Plates + ", " + dr.Plate;
                }
            }

            // Ordinal comparison of yyyy-MM-dd text orders rows by date; rows on the same date are
            // ordered by submenu number.
            rows.Sort((a, b) =>
            {
                var c = string.Compare(a.DateDisplay, b.DateDisplay, StringComparison.Ordinal);
                return c != 0 ? c : a.SubmenuNumber.CompareTo(b.SubmenuNumber);
            });

            return rows;
        }

        /// <summary>
        /// Builds the reservation view for one employee: plate slots of the menu in the range, each
        /// marked with that employee's active reservations and the menu's booking rules.
        /// </summary>
        public List<CanteenMenuReservationSlotViewModel> GetReservationSlots(Guid idCanteenMenu, Guid idEmployee, DateTime startDate, DateTime endDate)
        {
            // Joining CanteenMenu puts the menu settings on every plate row, and a plate whose
            // type is soft-deleted drops out. Ordering by type, then name, fixes how names are
            // joined in grouped slots.
            var flatRows = _repository.QueryCustom<ReservationPlateRow>(@"
SET DATEFORMAT ymd
SELECT cmp.id AS Id, cmp.date AS Date, cmp.submenuNumber AS SubmenuNumber, cp.name AS Plate, cpt.name AS PlateType, cmp.idCanteenPlates AS IdCanteenPlates,
cm.startTime AS StartTime, cm.endTime AS EndTime, cm.onlyOnePlateType AS OnlyOnePlateType, cm.allowSelectIndividualPlates AS AllowSelectIndividualPlates,
cm.reservationsNeedToBeInWeekBefore AS ReservationsNeedToBeInWeekBefore, cm.dayOfWeekUntilAllowReservation AS DayOfWeekUntilAllowReservation,
cm.minNumberDaysToMakeReservation AS MinNumberDaysToMakeReservation, cm.minNumberOfDaysToCancel AS MinNumberOfDaysToCancel
FROM CanteenMenuPlates cmp
INNER JOIN CanteenPlates cp ON cmp.idCanteenPlates = cp.id AND cp.deletedAt IS NULL
INNER JOIN CanteenMenu cm ON cm.id = cmp.idCanteenMenu AND cm.deletedAt IS NULL
INNER JOIN CanteenPlatesType cpt ON cpt.id = cp.idCanteenPlatesType AND cpt.deletedAt IS NULL
WHERE cmp.deletedAt IS NULL AND cmp.idCanteenMenu = @MenuId
  AND cmp.date >= @StartDate AND cmp.date <= @EndDate
ORDER BY cmp.date, cmp.submenuNumber, cpt.name, cp.name",
                new { MenuId = idCanteenMenu, StartDate = startDate.Date, EndDate = endDate.Date }).ToList();

            // With no plates there is nothing to mark, so the reservation query is skipped.
            if (flatRows.Count == 0)
            {
                return new List<CanteenMenuReservationSlotViewModel>();
            }

            // Loads the employee's non-canceled reservations by reservation date, not by menu;
            // they are only looked up by menu-plate id. GroupBy with First keeps one reservation
            // per menu plate, so duplicates cannot make ToDictionary throw.
            var resRows = _repository.QueryCustom<ReservationTinyRow>(@"
SET DATEFORMAT ymd
SELECT id AS Id, idCanteenMenuPlates AS IdCanteenMenuPlates, checkIn AS CheckIn
FROM CanteenMenuReservations
WHERE deletedAt IS NULL AND idEmployees = @EmpId
  AND dateReservation >= @StartDate AND dateReservation <= @EndDate AND canceled = 0",
                new { EmpId = idEmployee, StartDate = startDate.Date, EndDate = endDate.Date })
                .GroupBy(r => r.IdCanteenMenuPlates)
                .ToDictionary(g => g.Key, g => g.First());

            // All rows come from the single menu in the WHERE clause, so the first row's settings
            // hold for every slot.
            var allowIndividual = flatRows[0].AllowSelectIndividualPlates;
            var menuRow = flatRows[0];
            var slots = new List<CanteenMenuReservationSlotViewModel>();

            // Individual mode: every plate row becomes its own slot with its own reservation
            // state.
            if (allowIndividual)
            {
                foreach (var dr in flatRows)
                {
                    // When no reservation is found rr stays null, so resId is null and the slot
                    // gets an empty reservation id list.
                    var hasRes = resRows.TryGetValue(dr.Id, out var rr);
                    var reserved = hasRes;
                    var checkIn = hasRes && rr.CheckIn;
                    var resId = rr?.Id;
                    slots.Add(CreateSlot(dr, dr.Date, dr.SubmenuNumber, dr.Plate, dr.PlateType,
                        new List<Guid> { dr.Id }, $"'{dr.Id}'",
                        reserved, checkIn, resId.HasValue ? new List<Guid> { resId.Value } : new List<Guid>(), menuRow));
                }
            }
            else
            {
                // Grouped mode: plates sharing a date and submenu form one slot, as in
                // GetMenuBuildRows.
                foreach (var dr in flatRows)
                {
                    var hasRes = resRows.TryGetValue(dr.Id, out var rr);
                    var reserved = hasRes;
                    var checkIn = hasRes && rr.CheckIn;
                    var resId = rr?.Id;
                    var dateStr = dr.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    // The first plate of a group creates the slot, and that plate's reservation
                    // sets Reserved and CheckIn.
                    var row = slots.FirstOrDefault(r => r.DateDisplay == dateStr && r.SubmenuNumber == dr.SubmenuNumber);
                    if (row == null)
                    {
                        slots.Add(CreateSlot(dr, dr.Date, dr.SubmenuNumber, dr.Plate, dr.PlateType,
                            new List<Guid> { dr.Id }, $"'{dr.Id}'",
                            reserved, checkIn, resId.HasValue ? new List<Guid> { resId.Value } : new List<Guid>(), menuRow));
                    }
                    else
                    {
                        // Later plates only add their ids, names and type names; Reserved and
                        // CheckIn are not updated here.
                        row.MenuPlateIds.Add(dr.Id);
                        row.CompositeMenuPlateIds = $"{row.CompositeMenuPlateIds},'{dr.Id}'";
                        row.Plates = row.Plates + ", " + dr.Plate;
                        row.PlateTypeNames = row.PlateTypeNames + ", " + dr.PlateType;
                        // A reservation on a later plate still adds its id, so cancelling or
                        // confirming the slot covers every reserved plate.
                        if (resId.HasValue)
                        {
                            row.ReservationIds.Add(resId.Value);
                        }
                    }
                }
            }

            return slots;
        }

        /// <summary>
        /// Copies the given slot values and takes every booking rule and the start and end times
        /// from menuRow.
        /// </summary>
        private static CanteenMenuReservationSlotViewModel CreateSlot(ReservationPlateRow dr,
            DateTime date,
            int submenu,
            string plates,
            string plateType,
            List<Guid> menuPlateIds,
            string composite,
            bool reserved,
            bool checkIn,
            List<Guid> resIds,
            ReservationPlateRow menuRow)
        {
            return new CanteenMenuReservationSlotViewModel
            {
                Date = date,
                DateDisplay = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                SubmenuNumber = submenu,
                Plates = plates,
                PlateTypeNames = plateType,
                MenuPlateIds = menuPlateIds,
                CompositeMenuPlateIds = composite,
                Reserved = reserved,
                CheckIn = checkIn,
                ReservationIds = resIds,
                OnlyOnePlateType = menuRow.OnlyOnePlateType,
                AllowSelectIndividualPlates = menuRow.AllowSelectIndividualPlates,
                ReservationsNeedToBeInWeekBefore = menuRow.ReservationsNeedToBeInWeekBefore,
                DayOfWeekUntilAllowReservation = menuRow.DayOfWeekUntilAllowReservation,
                MinNumberDaysToMakeReservation = menuRow.MinNumberDaysToMakeReservation,
                MinNumberOfDaysToCancel = menuRow.MinNumberOfDaysToCancel,
                StartTime = menuRow.StartTime,
                EndTime = menuRow.EndTime
            };
        }

        /// <summary>
        /// Lists reservations of one menu in the date range for staff, filtered by status through
        /// filterOption, one row per reservation or per booking request depending on the menu mode.
        /// </summary>
        public List<CanteenEmployeeReservationListRowViewModel> GetAggregatedReservationList(
            Guid idCanteenMenu,
            DateTime startDate,
            DateTime endDate,
            int filterOption)
        {
            // The filter text is appended to the WHERE clause; options other than 1 to 4 add
            // nothing.
            var filter = BuildReservationFilter(filterOption);
            var sql = $@"
SET DATEFORMAT ymd
SELECT e.number AS EmployeeNumber, e.name AS EmployeeName, e.idEmployees AS IdEmployees,
cp.name AS Plate, cmp.submenuNumber AS SubmenuNumber, cm.allowSelectIndividualPlates AS AllowSelectIndividualPlates,
cmr.id AS ReservationId, cmr.dateReservation AS DateReservation, cmr.canceled AS Canceled,
cmr.dateCancel AS DateCancel, cmr.checkIn AS CheckIn, cmr.dateCheckIn AS DateCheckIn, cmr.createdAt AS CreatedAt, cmp.idCanteenPlates AS IdCanteenPlates
FROM CanteenMenuReservations cmr
INNER JOIN Employees e ON cmr.idEmployees = e.idEmployees AND e.deletedAt IS NULL
INNER JOIN CanteenMenuPlates cmp ON cmp.id = cmr.idCanteenMenuPlates AND cmp.deletedAt IS NULL
INNER JOIN CanteenPlates cp ON cp.id = cmp.idCanteenPlates AND cp.deletedAt IS NULL
INNER JOIN CanteenMenu cm ON cm.id = cmp.idCanteenMenu AND cm.deletedAt IS NULL
WHERE cmr.deletedAt IS NULL
  AND cmp.idCanteenMenu = @MenuId
  AND cmr.dateReservation >= @StartDate AND cmr.dateReservation <= @EndDate
  {filter}
ORDER BY cmr.dateReservation, cmr.createdAt";

            // Rows come ordered by reservation date, then creation time, which is the order of the
            // returned list.
            var raw = _repository.QueryCustom<ReservationListRawRow>(sql,
                new { MenuId = idCanteenMenu, StartDate = startDate.Date, EndDate = endDate.Date }).ToList();

            if (raw.Count == 0)
            {
                return new List<CanteenEmployeeReservationListRowViewModel>();
            }

            // The mode is read from the first row; every row belongs to the same menu.
            var allowIndividual = raw[0].AllowSelectIndividualPlates;
            var list = new List<CanteenEmployeeReservationListRowViewModel>();

            if (allowIndividual)
            {
                // Individual mode: each reservation is its own list row.
                foreach (var r in raw)
                {
                    // Dates not later than DateTime.MinValue plus 1800 years become null, so a
                    // default DateTime for an unset cancel or check-in time shows as empty.
                    list.Add(new CanteenEmployeeReservationListRowViewModel
                    {
                        IdEmployee = r.IdEmployees,
                        Number = r.EmployeeNumber,
                        Name = r.EmployeeName ?? string.Empty,
                        DateReservation = r.DateReservation.Date,
                        Plates = r.Plate ?? string.Empty,
                        CreatedAt = r.CreatedAt,
                        Canceled = r.Canceled,
                        DateCancel = r.DateCancel > DateTime.MinValue.AddYears(1800) ? r.DateCancel : (DateTime?)null,
                        CheckIn = r.CheckIn,
                        DateCheckIn = r.DateCheckIn > DateTime.MinValue.AddYears(1800) ? r.DateCheckIn : (DateTime?)null,
                        ReservationIds = new List<Guid> { r.ReservationId }
                    });
                }
            }
            else
            {
                // Bookings made in one request share the employee, the date and the exact
                // createdAt, because the insert batch reads GETDATE() once into a variable.
                // Grouping on these three fields rebuilds one row per request.
                foreach (var dr in raw)
                {
                    // The key compares EmployeeNumber rather than IdEmployee. Example: two plates
                    // booked by employee 12 in one request share date and createdAt and merge into
                    // one row; a second request that day has another createdAt and gets its own
                    // row.
                    var existing = list.FirstOrDefault(r =>
                        r.Number == dr.EmployeeNumber
                        && r.DateReservation.Date == dr.DateReservation.Date
                        && r.CreatedAt == dr.CreatedAt);
                    if (existing == null)
                    {
                        list.Add(new CanteenEmployeeReservationListRowViewModel
                        {
                            IdEmployee = dr.IdEmployees,
                            Number = dr.EmployeeNumber,
                            Name = dr.EmployeeName ?? string.Empty,
                            DateReservation = dr.DateReservation.Date,
                            Plates = dr.Plate ?? string.Empty,
                            CreatedAt = dr.CreatedAt,
                            Canceled = dr.Canceled,
                            DateCancel = dr.DateCancel > DateTime.MinValue.AddYears(1800) ? dr.DateCancel : (DateTime?)null,
                            CheckIn = dr.CheckIn,
                            DateCheckIn = dr.DateCheckIn > DateTime.MinValue.AddYears(1800) ? dr.DateCheckIn : (DateTime?)null,
                            ReservationIds = new List<Guid> { dr.ReservationId }
                        });
                    }
                    else
                    {
                        // Status fields of a merged row stay those of its first reservation; later
                        // ones add only a plate name and an id.
                        existing.Plates = existing.Plates + ", " + dr.Plate;
                        existing.ReservationIds.Add(dr.ReservationId);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Counts reservations per plate name and reservation date for one menu, with the same
        /// status filter as the list above.
        /// </summary>
        public List<CanteenDishAggregateReportRowViewModel> GetDishReservationAggregates(
            Guid idCanteenMenu,
            DateTime startDate,
            DateTime endDate,
            int filterOption)
        {
            var filter = BuildReservationFilter(filterOption);
            // Grouping is by plate name, so two plates with the same name on one date are counted
            // together.
            var sql = $@"
SET DATEFORMAT ymd
SELECT COUNT(*) AS Total, cp.name AS Plate, cmr.dateReservation AS DateReservation
FROM CanteenMenuReservations cmr
INNER JOIN Employees e ON cmr.idEmployees = e.idEmployees AND e.deletedAt IS NULL
INNER JOIN CanteenMenuPlates cmp ON cmp.id = cmr.idCanteenMenuPlates AND cmp.deletedAt IS NULL
INNER JOIN CanteenPlates cp ON cp.id = cmp.idCanteenPlates AND cp.deletedAt IS NULL
INNER JOIN CanteenMenu cm ON cm.id = cmp.idCanteenMenu AND cm.deletedAt IS NULL
WHERE cmr.deletedAt IS NULL
  AND cmp.idCanteenMenu = @MenuId
  AND cmr.dateReservation >= @StartDate AND cmr.dateReservation <= @EndDate
  {filter}
GROUP BY cp.name, cmr.dateReservation
ORDER BY cmr.dateReservation, cp.name";

            // Display fields are filled on the query rows before they are copied into view models.
            var raw = _repository.QueryCustom<DishAggRow>(sql,
                new { MenuId = idCanteenMenu, StartDate = startDate.Date, EndDate = endDate.Date }).ToList();
            foreach (var r in raw)
            {
                r.DateDisplay = r.DateReservation.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                // Gives the weekday name in the pt-PT culture, with its first letter then
                // upper-cased by the same culture.
                r.WeekDay = PtCulture.DateTimeFormat.GetDayName(r.DateReservation.DayOfWeek);
                if (!string.IsNullOrEmpty(r.WeekDay))
                {
                    r.WeekDay = char.ToUpper(r.WeekDay[0], PtCulture) + r.WeekDay.Substring(1);
                }
            }

            return raw.Select(r => new CanteenDishAggregateReportRowViewModel
            {
                Plate = r.Plate ?? string.Empty,
                DateReservation = r.DateReservation,
                DateDisplay = r.DateDisplay,
                WeekDay = r.WeekDay,
                Total = r.Total
            }).ToList();
        }

        /// <summary>
        /// Maps the status option to SQL: 1 active and not checked in, 2 canceled, 3 active and
        /// checked in, 4 any active; other values give no filter.
        /// </summary>
        private static string BuildReservationFilter(int option)
        {
            switch (option)
            {
                case 1:
                    return "AND cmr.canceled = 0 AND cmr.checkIn = 0";
                case 2:
                    return "AND cmr.canceled = 1";
                case 3:
                    return "AND cmr.canceled = 0 AND cmr.checkIn = 1";
                case 4:
                    return "AND cmr.canceled = 0";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Soft-deletes menu plates by id by setting deletedAt; rows already deleted are skipped.
        /// Null or empty input returns 0 without a query.
        /// </summary>
        public int DeleteMenuPlatesByIds(IReadOnlyList<Guid> ids)
        {
            if (ids == null || ids.Count == 0)
            {
                return 0;
            }

            // The helper turns the ids into the text placed inside IN (...).
            var list = DomainLogicHelper.ListGuidToStringSql(ids.ToList());
            var sql = "SET DATEFORMAT ymd UPDATE CanteenMenuPlates SET deletedAt = GETDATE() WHERE deletedAt IS NULL AND id IN (" + list + ")";
            return _repository.ExecuteCustom(sql, null);
        }

        /// <summary>
        /// Adds each given plate to the menu for one date and submenu in a single batch. Null or
        /// empty input returns 0 without a query.
        /// </summary>
        public int AddMenuPlates(Guid idCanteenMenu, IReadOnlyList<Guid> idCanteenPlates, DateTime date, int submenuNumber)
        {
            if (idCanteenPlates == null || idCanteenPlates.Count == 0)
            {
                return 0;
            }

            var sb = new StringBuilder("SET DATEFORMAT ymd;");
            // Time of day is dropped so the date matches the stored date column in the existence
            // check.
            var d = date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            foreach (var id in idCanteenPlates)
            {
                // A plate already active on the same menu, date and submenu is not inserted again,
                // so repeating a call adds no duplicates.
                sb.Append($@"
IF NOT EXISTS (SELECT 1 FROM CanteenMenuPlates WHERE idCanteenMenu = '{idCanteenMenu}' AND idCanteenPlates = '{id}' AND date = '{d}' AND submenuNumber = {submenuNumber} AND deletedAt IS NULL)
INSERT INTO CanteenMenuPlates (id, idCanteenMenu, idCanteenPlates, date, submenuNumber, createdAt) VALUES (NEWID(), '{idCanteenMenu}', '{id}', '{d}', {submenuNumber}, GETDATE());");
            }

            return _repository.ExecuteCustom(sb.ToString(), null);
        }

        /// <summary>
        /// Soft-deletes the old menu plates, then adds the new ones; the result is the add count
        /// only.
        /// </summary>
        public int ReplaceMenuPlates(Guid idCanteenMenu, IReadOnlyList<Guid> idsToSoftDelete, IReadOnlyList<Guid> idCanteenPlates, DateTime date, int submenuNumber)
        {
            if (idsToSoftDelete != null && idsToSoftDelete.Count > 0)
            {
                DeleteMenuPlatesByIds(idsToSoftDelete);
            }

            // Adding after deleting matters: the existence check ignores deleted rows, so a plate
            // both removed and re-chosen gets a fresh row instead of being skipped and then
            // deleted.
            return AddMenuPlates(idCanteenMenu, idCanteenPlates, date, submenuNumber);
        }

        /// <summary>
        /// Books the given menu plates for one employee and date. Returns -2 past the deadline, -3
        /// when a plate of the same type is already booked that day, -4 when any booking exists
        /// that day in grouped mode, -1 on any exception, 1 for an empty id list, and otherwise the
        /// ExecuteCustom result.
        /// </summary>
        public int MakeReservation(
            Guid idEmployee,
            string compositeMenuPlateIds,
            DateTime dateReservation,
            bool onlyOnePlateType,
            bool allowSelectIndividualPlates,
            bool reservationsNeedToBeInWeekBefore,
            int dayOfWeekUntilAllowReservation,
            int minNumberDaysToMakeReservation,
            DateTime startTime)
        {
            try
            {
                if (reservationsNeedToBeInWeekBefore)
                {
                    // .NET numbers Sunday as 0. Example: for a Wednesday (3) this steps back to
                    // that week's Sunday, then 7 more days; with dayOfWeekUntilAllowReservation 4
                    // the deadline is the previous week's Thursday at startTime's clock time.
                    var sunday = dateReservation.AddDays(-(int)dateReservation.DayOfWeek);
                    sunday = sunday.AddDays(-7);
                    var allowed = sunday.AddDays(dayOfWeekUntilAllowReservation);
                    allowed = new DateTime(allowed.Year, allowed.Month, allowed.Day, startTime.Hour, startTime.Minute, startTime.Second);
                    if (DateTime.Now > allowed)
                    {
                        return -2;
                    }
                }
                else if (minNumberDaysToMakeReservation >= 0)
                {
                    // Example: with minNumberDaysToMakeReservation 2, a booking for a Friday
                    // closes on Wednesday at startTime's clock time. A negative value skips the
                    // deadline check.
                    var allowed = dateReservation.AddDays(-minNumberDaysToMakeReservation);
                    allowed = new DateTime(allowed.Year, allowed.Month, allowed.Day, startTime.Hour, startTime.Minute, startTime.Second);
                    if (DateTime.Now > allowed)
                    {
                        return -2;
                    }
                }

                var d = dateReservation.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                // Strips the quotes from text such as "'id1','id2'", splits on commas and drops
                // any piece that is not a GUID.
                var ids = compositeMenuPlateIds
                    .Replace("'", string.Empty)
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => Guid.TryParse(s.Trim(), out var g) ? g : Guid.Empty)
                    .Where(g => g != Guid.Empty)
                    .ToList();

                if (allowSelectIndividualPlates)
                {
                    // Only the first requested plate's type is checked: a non-canceled booking by
                    // this employee that day on any plate of that type returns -3.
                    if (onlyOnePlateType && ids.Count > 0)
                    {
                        var firstId = ids[0];
                        var checkSql = @"
SET DATEFORMAT ymd
SELECT COUNT(1) AS c FROM CanteenMenuReservations cmr
WHERE cmr.deletedAt IS NULL AND cmr.idEmployees = @EmpId AND cmr.dateReservation = @Dt AND cmr.canceled = 0
AND cmr.idCanteenMenuPlates IN (
    SELECT cmp.id FROM CanteenMenuPlates cmp
    WHERE cmp.deletedAt IS NULL AND cmp.date = @Dt AND cmp.idCanteenPlates IN (
        SELECT cp.id FROM CanteenPlates cp WHERE cp.deletedAt IS NULL AND cp.idCanteenPlatesType IN (
            SELECT cp2.idCanteenPlatesType FROM CanteenPlates cp2
            WHERE cp2.deletedAt IS NULL AND cp2.id IN (
                SELECT cmp2.idCanteenPlates FROM CanteenMenuPlates cmp2 WHERE cmp2.id = @FirstCmp
            )
        )
    )
)";
                        var c = _repository.QueryScalar<int?>(checkSql, new
                        {
                            EmpId = idEmployee,
                            Dt = dateReservation.Date,
                            FirstCmp = firstId
                        });
                        if (c.GetValueOrDefault() > 0)
                        {
                            return -3;
                        }
                    }

                    // Each INSERT calls GETDATE() on its own, so in this mode the rows need not
                    // share a createdAt.
                    var sb = new StringBuilder("SET DATEFORMAT ymd;");
                    foreach (var cmp in ids)
                    {
                        sb.Append($"INSERT INTO CanteenMenuReservations (id, idCanteenMenuPlates, idEmployees, dateReservation, canceled, createdAt) VALUES (NEWID(), '{cmp}', '{idEmployee}', '{d}', 0, GETDATE());");
                    }

                    // An empty id list writes nothing and still returns 1.
                    return ids.Count == 0 ? 1 : _repository.ExecuteCustom(sb.ToString(), null);
                }

                // Grouped mode allows one booking request per employee per day: any non-canceled
                // reservation on that date, from any menu, returns -4.
                var dupSql = @"
SET DATEFORMAT ymd
SELECT COUNT(1) AS c FROM CanteenMenuReservations cmr
WHERE cmr.deletedAt IS NULL AND cmr.idEmployees = @EmpId AND cmr.dateReservation = @Dt AND cmr.canceled = 0";
                var dup = _repository.QueryScalar<int?>(dupSql, new { EmpId = idEmployee, Dt = dateReservation.Date });
                if (dup.GetValueOrDefault() > 0)
                {
                    return -4;
                }

                // Reading GETDATE() once into @now gives every row of the request the same
                // createdAt, which the reservation list groups on.
                var sb2 = new StringBuilder("SET DATEFORMAT ymd; DECLARE @now DATETIME = GETDATE();");
                foreach (var cmp in ids)
                {
                    sb2.Append($"INSERT INTO CanteenMenuReservations (id, idCanteenMenuPlates, idEmployees, dateReservation, canceled, createdAt) VALUES (NEWID(), '{cmp}', '{idEmployee}', '{d}', 0, @now);");
                }

                return ids.Count == 0 ? 1 : _repository.ExecuteCustom(sb2.ToString(), null);
            }
            catch (Exception ex)
            {
                // Every exception, from the checks or the inserts, is logged with its message and
                // turned into -1.
                AppLog.Log.Error("MakeReservation canteen: " + ex.Message, ex);
                return -1;
            }
        }

        /// <summary>
        /// Cancels reservations by id after the same deadline rule as MakeReservation, using
        /// minNumberOfDaysToCancel for the day-count case. Null or empty input returns 0; a passed
        /// deadline returns -2.
        /// </summary>
        public int CancelReservations(
            IReadOnlyList<Guid> reservationIds,
            DateTime dateReservation,
            bool reservationsNeedToBeInWeekBefore,
            int dayOfWeekUntilAllowReservation,
            int minNumberOfDaysToCancel,
            DateTime startTime)
        {
            if (reservationIds == null || reservationIds.Count == 0)
            {
                return 0;
            }

            // Same week-before computation as in MakeReservation: the chosen weekday of the
            // previous week at startTime's clock time.
            if (reservationsNeedToBeInWeekBefore)
            {
                var sunday = dateReservation.AddDays(-(int)dateReservation.DayOfWeek);
                sunday = sunday.AddDays(-7);
                var allowed = sunday.AddDays(dayOfWeekUntilAllowReservation);
                allowed = new DateTime(allowed.Year, allowed.Month, allowed.Day, startTime.Hour, startTime.Minute, startTime.Second);
                if (DateTime.Now > allowed)
                {
                    return -2;
                }
            }
            else if (minNumberOfDaysToCancel >= 0)
            {
                var allowed = dateReservation.AddDays(-minNumberOfDaysToCancel);
                allowed = new DateTime(allowed.Year, allowed.Month, allowed.Day, startTime.Hour, startTime.Minute, startTime.Second);
                if (DateTime.Now > allowed)
                {
                    return -2;
                }
            }

            var ids = DomainLogicHelper.ListGuidToStringSql(reservationIds.ToList());
            // Sets canceled with its time and updatedAt; rows are matched by id only.
            var sql = "SET DATEFORMAT ymd UPDATE CanteenMenuReservations SET canceled = 1, dateCancel = GETDATE(), updatedAt = GETDATE() WHERE id IN (" + ids + ")";
            return _repository.ExecuteCustom(sql, null);
        }

        /// <summary>
        /// Marks reservations as checked in with the current time; no deadline applies. Null or
        /// empty input returns 0.
        /// </summary>
        public int ConfirmReservations(IReadOnlyList<Guid> reservationIds)
        {
            if (reservationIds == null || reservationIds.Count == 0)
            {
                return 0;
            }

            var list = DomainLogicHelper.ListGuidToStringSql(reservationIds.ToList());
            var sql = "SET DATEFORMAT ymd UPDATE CanteenMenuReservations SET checkIn = 1, dateCheckIn = GETDATE(), updatedAt = GETDATE() WHERE id IN (" + list + ")";
            return _repository.ExecuteCustom(sql, null);
        }

        /// <summary>
        /// Returns reservations not yet flagged as exported, with employee and plate details, in
        /// reservation date order.
        /// </summary>
        public List<CanteenPhcReservationExportModel> GetReservationsPendingPhcExport(DateTime startDate, DateTime endDate)
        {
            var sql = @"
SET DATEFORMAT ymd
SELECT c.id AS Id, e.employeeGroup AS EmployeeGroup, e.name AS Name, e.number AS Number, e.position AS Position,
       e.employeeGroupDescription AS EmployeeGroupDescription, cp.name AS Plate, c.dateReservation AS Date
FROM CanteenMenuReservations c
INNER JOIN Employees e ON c.idEmployees = e.idEmployees AND e.deletedAt IS NULL
INNER JOIN CanteenMenuPlates cm ON c.idCanteenMenuPlates = cm.id AND cm.deletedAt IS NULL
INNER JOIN CanteenPlates cp ON cm.idCanteenPlates = cp.id AND cp.deletedAt IS NULL
WHERE c.deletedAt IS NULL
  AND c.sendPhc = 0
  AND c.dateReservation BETWEEN @StartDate AND @EndDate
ORDER BY c.dateReservation";
            // Unlike the other queries, the bounds are passed with their time of day, and BETWEEN
            // includes both ends.
            return _repository.QueryCustom<CanteenPhcReservationExportModel>(sql,
                new { StartDate = startDate, EndDate = endDate }).ToList();
        }

        /// <summary>
        /// Sets the export flag on the given reservations so the pending query stops returning
        /// them. Null or empty input returns 0.
        /// </summary>
        public int MarkReservationsSentToPhc(IReadOnlyList<Guid> reservationIds)
        {
            if (reservationIds == null || reservationIds.Count == 0)
            {
                return 0;
            }

            var list = DomainLogicHelper.ListGuidToStringSql(reservationIds.ToList());
            var sql = "SET DATEFORMAT ymd UPDATE CanteenMenuReservations SET sendPhc = 1, updatedAt = GETDATE() WHERE id IN (" + list + ")";
            return _repository.ExecuteCustom(sql, null);
        }

        /// <summary>
        /// Row shapes for the queries above; each property name matches a column alias in its
        /// SELECT.
        /// </summary>
        private sealed class MenuPlateFlatRow
        {
            public Guid Id { get; set; }
            public DateTime Date { get; set; }
            public int SubmenuNumber { get; set; }
            public string Plate { get; set; } = string.Empty;
            public Guid IdCanteenPlates { get; set; }
        }

        /// <summary>
        /// Each row carries the plate and the full settings of its menu, which CreateSlot copies
        /// into every slot.
        /// </summary>
        private sealed class ReservationPlateRow
        {
            public Guid Id { get; set; }
            public DateTime Date { get; set; }
            public int SubmenuNumber { get; set; }
            public string Plate { get; set; } = string.Empty;
            public string PlateType { get; set; } = string.Empty;
            public Guid IdCanteenPlates { get; set; }
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public bool OnlyOnePlateType { get; set; }
            public bool AllowSelectIndividualPlates { get; set; }
            public bool ReservationsNeedToBeInWeekBefore { get; set; }
            public int DayOfWeekUntilAllowReservation { get; set; }
            public int MinNumberDaysToMakeReservation { get; set; }
            public int MinNumberOfDaysToCancel { get; set; }
        }

        /// <summary>
        /// Only what is needed to mark a slot as reserved, checked in, and with which reservation
        /// id.
        /// </summary>
        private sealed class ReservationTinyRow
        {
            public Guid Id { get; set; }
            public Guid IdCanteenMenuPlates { get; set; }
            public bool CheckIn { get; set; }
        }

        /// <summary>
        /// Cancel and check-in times are non-nullable here; the list code turns early values into
        /// null.
        /// </summary>
        private sealed class ReservationListRawRow
        {
            public int EmployeeNumber { get; set; }
            public string EmployeeName { get; set; } = string.Empty;
            public Guid IdEmployees { get; set; }
            public string Plate { get; set; } = string.Empty;
            public int SubmenuNumber { get; set; }
            public bool AllowSelectIndividualPlates { get; set; }
            public Guid ReservationId { get; set; }
            public DateTime DateReservation { get; set; }
            public bool Canceled { get; set; }
            public DateTime DateCancel { get; set; }
            public bool CheckIn { get; set; }
            public DateTime DateCheckIn { get; set; }
            public DateTime CreatedAt { get; set; }
            public Guid IdCanteenPlates { get; set; }
        }

        /// <summary>
        /// DateDisplay and WeekDay are not selected by the query; GetDishReservationAggregates
        /// fills them afterwards.
        /// </summary>
        private sealed class DishAggRow
        {
            public string Plate { get; set; } = string.Empty;
            public DateTime DateReservation { get; set; }
            public int Total { get; set; }
            public string DateDisplay { get; set; } = string.Empty;
            public string WeekDay { get; set; } = string.Empty;
        }
    }
}
