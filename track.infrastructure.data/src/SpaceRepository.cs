/*
 * Stores and queries reserves of spaces, space places, rooms and room places through the shared
 * generic repository, using Dapper parameters for most SQL. Adding and updating first run an
 * overlap check in SQL, but only when the reserve names a space place or a room place. A conflict
 * is reported through an out flag, apart from ordinary failure. HasReserveConflict does a separate
 * in-memory check over the active reserves. Most public methods catch exceptions, log them and
 * return false or an empty list, so callers see failure as a value rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using track.application.Dtos.Access;
using track.application.Interfaces;
using track.domain.Constants;
using track.domain.Entities;
using static track.infrastructure.logging.AppLog;

namespace track.infrastructure.data.Repositories;

public class SpaceRepository : ISpaceRepository
{
    private readonly GenericRepository _repository;

    public SpaceRepository(GenericRepository repository)
    {
        _repository = repository;
    }

    public List<ReserveDto> GetActiveReserves()
    {
        var rows = _repository.QueryCustom<ReserveDto>(@"
SELECT idReserves AS IdReserves, idSpaces AS IdSpaces, idSpacesPlaces AS IdSpacesPlaces, idRooms AS IdRooms,
       idRoomsPlaces AS IdRoomsPlaces, idVisitors AS IdVisitors, startDate AS StartDate, endDate AS EndDate,
       startTime AS StartTime, endTime AS EndTime, createdAt AS CreatedAt, updatedAt AS UpdatedAt, deletedAt AS DeletedAt
FROM Reserves
WHERE deletedAt IS NULL
ORDER BY startDate, startTime");

        return rows.ToList();
    }

    /// <summary>
    /// Checks in memory whether the candidate overlaps another active reserve of the same space
    /// place, skipping excludeReserveId. A null candidate, or one with no space place, never
    /// conflicts.
    /// </summary>
    public bool HasReserveConflict(ReserveDto candidate, Guid? excludeReserveId)
    {
        // Joins the date part of one value with the time of day of another, so split date and time
        // columns can be compared as single instants.
        DateTime Combine(DateTime date, DateTime time)
            => date.Date.Add(time.TimeOfDay);

        if (candidate == null || candidate.IdSpacesPlaces == Guid.Empty)
            return false;

        var startA = Combine(candidate.StartDate, candidate.StartTime);
        var endA = Combine(candidate.EndDate, candidate.EndTime);

        var sameSlot = GetActiveReserves().Where(r => r.IdSpacesPlaces == candidate.IdSpacesPlaces);
        foreach (var other in sameSlot)
        {
            if (excludeReserveId.HasValue && other.IdReserves == excludeReserveId.Value)
                continue;
            var s2 = Combine(other.StartDate, other.StartTime);
            var e2 = Combine(other.EndDate, other.EndTime);
            // The interval test is half-open, so reserves that only touch do not conflict. For
            // example, 10:00–11:00 against 11:00–12:00 gives 10:00 < 12:00 true and 11:00 > 11:00
            // false, so there is no conflict.
            if (startA < e2 && endA > s2)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Lists the reserves active on the given day, with visitor, space, room and place names. It
    /// can be limited to the given spaces; a null or empty list means all spaces.
    /// </summary>
    public IReadOnlyList<ReserveListGridRow> GetReservesByDateAndSpaces(
        IReadOnlyList<Guid> spaceIds,
        DateTime date)
    {
        var day = date.Date;
        var spaceFilter = string.Empty;
        var dp = new DynamicParameters();
        dp.Add("FilterDate", day);
        if (spaceIds is { Count: > 0 })
        {
            // Dapper expands the array parameter into an IN list, so the filter text only holds
            // the parameter name.
            spaceFilter = " AND r.idSpaces IN @SpaceIds";
            dp.Add("SpaceIds", spaceIds.ToArray());
        }

        // Each UNION branch handles one reserve shape: space only, space place, room, and room
        // place. The IS NULL checks and the inner joins keep the branches disjoint, so each
        // reserve appears at most once. A reserve whose joined visitor, space, room or place is
        // soft-deleted drops out. The empty CAST columns keep the column types aligned, and the
        // column names come from the first branch.
        var sql = @"
SELECT * FROM (
    SELECT r.idReserves AS IdReserves, v.number AS VisitorNumber, v.name AS VisitorName, s.name AS SpaceName,
           CAST('' AS nvarchar(500)) AS RoomName, CAST('' AS nvarchar(500)) AS PlaceName,
           r.startTime AS StartTime, r.endTime AS EndTime
    FROM Reserves r
    INNER JOIN Visitors v ON r.idVisitors = v.idVisitors AND v.deletedAt IS NULL
    INNER JOIN Spaces s ON r.idSpaces = s.idSpaces AND s.deletedAt IS NULL
    WHERE r.deletedAt IS NULL
      AND r.idSpacesPlaces IS NULL AND r.idRooms IS NULL AND r.idRoomsPlaces IS NULL
      AND @FilterDate BETWEEN r.startDate AND r.endDate
      " + spaceFilter + @"
    UNION ALL
    SELECT r.idReserves, v.number, v.name, s.name, CAST('' AS nvarchar(500)), sp.name,
           r.startTime, r.endTime
    FROM Reserves r
    INNER JOIN Visitors v ON r.idVisitors = v.idVisitors AND v.deletedAt IS NULL
    INNER JOIN Spaces s ON r.idSpaces = s.idSpaces AND s.deletedAt IS NULL
    INNER JOIN SpacesPlaces sp ON r.idSpacesPlaces = sp.idSpacesPlaces AND sp.deletedAt IS NULL
    WHERE r.deletedAt IS NULL
      AND r.idRooms IS NULL AND r.idRoomsPlaces IS NULL
      AND @FilterDate BETWEEN r.startDate AND r.endDate
      " + spaceFilter + @"
    UNION ALL
    SELECT r.idReserves, v.number, v.name, s.name, ro.name, CAST('' AS nvarchar(500)),
           r.startTime, r.endTime
    FROM Reserves r
    INNER JOIN Visitors v ON r.idVisitors = v.idVisitors AND v.deletedAt IS NULL
    INNER JOIN Spaces s ON r.idSpaces = s.idSpaces AND s.deletedAt IS NULL
    INNER JOIN Rooms ro ON r.idRooms = ro.idRooms AND ro.deletedAt IS NULL
    WHERE r.deletedAt IS NULL
      AND r.idSpacesPlaces IS NULL AND r.idRoomsPlaces IS NULL
      AND @FilterDate BETWEEN r.startDate AND r.endDate
      " + spaceFilter + @"
    UNION ALL
    SELECT r.idReserves, v.number, v.name, s.name, ro.name, rp.name,
           r.startTime, r.endTime
    FROM Reserves r
    INNER JOIN Visitors v ON r.idVisitors = v.idVisitors AND v.deletedAt IS NULL
    INNER JOIN Spaces s ON r.idSpaces = s.idSpaces AND s.deletedAt IS NULL
    INNER JOIN Rooms ro ON r.idRooms = ro.idRooms AND ro.deletedAt IS NULL
    INNER JOIN RoomsPlaces rp ON r.idRoomsPlaces = rp.idRoomsPlaces AND rp.deletedAt IS NULL
    WHERE r.deletedAt IS NULL
      AND r.idSpacesPlaces IS NULL
      AND @FilterDate BETWEEN r.startDate AND r.endDate
      " + spaceFilter + @"
) AS u
ORDER BY u.StartTime";

        try
        {
            var rows = _repository.QueryCustom<ReserveListGridRow>(sql, dp).ToList();
            foreach (var add in rows)
            {
                // The query returns only times, so each row is stamped with the requested day for
                // display.
                add.DisplayDate = day;
            }

            return rows;
        }
        catch (Exception ex)
        {
            Log.Error("SpaceRepository.GetReservesByDateAndSpaces", ex);
            // On error, an empty list is returned, the same as a day with no reserves.
            return Array.Empty<ReserveListGridRow>();
        }
    }

    /// <summary>
    /// Returns the start and end times of the visitor's reserves active on the day. The join to
    /// Spaces leaves out reserves whose space is soft-deleted. Errors give an empty list.
    /// </summary>
    public IReadOnlyList<ReserveVisitorDaySlotDto> GetReserveVisitorDaySlots(Guid visitorId, DateTime date)
    {
        var day = date.Date;
        try
        {
            return _repository
                .QueryCustom<ReserveVisitorDaySlotDto>(
                    @"
SELECT r.startTime AS StartTime, r.endTime AS EndTime
FROM Reserves r
INNER JOIN Spaces s ON r.idSpaces = s.idSpaces AND s.deletedAt IS NULL
WHERE r.deletedAt IS NULL
  AND r.idVisitors = @VisitorId
  AND @FilterDate BETWEEN r.startDate AND r.endDate
ORDER BY r.startTime",
                    new { VisitorId = visitorId, FilterDate = day })
                .ToList();
        }
        catch (Exception ex)
        {
            Log.Error("SpaceRepository.GetReserveVisitorDaySlots", ex);
            return Array.Empty<ReserveVisitorDaySlotDto>();
        }
    }

    /// <summary>
    /// Finds the opening and closing times that a time-zone schedule assigns to the weekday of
    /// date. Both out values start at the minimum date, so every false path still leaves them set.
    /// </summary>
    public bool TryGetSpaceScheduleDayBounds(Guid idTimeZones, DateTime date, out DateTime scheduleStart, out DateTime scheduleStop)
    {
        scheduleStart = AppConstants.GetMinimunDate();
        scheduleStop = AppConstants.GetMinimunDate();
        try
        {
            var tzs = _repository.GetByColumn<TimeZoneScheduleDto>(idTimeZones, nameof(TimeZoneScheduleDto.IdTimeZones))
                .Where(r => !r.DeletedAt.HasValue).ToList();
            if (tzs.Count == 0)
                return false;

            // Only the first non-deleted row is used, whatever other rows exist for the same time
            // zone.
            var tz = tzs[0];
            Guid? scheduleId = date.DayOfWeek switch
            {
                DayOfWeek.Sunday => tz.Sun,
                DayOfWeek.Monday => tz.Mon,
                DayOfWeek.Tuesday => tz.Tue,
                DayOfWeek.Wednesday => tz.Wed,
                DayOfWeek.Thursday => tz.Thu,
                DayOfWeek.Friday => tz.Fri,
                DayOfWeek.Saturday => tz.Sat,
                _ => tz.Mon
            };

            // A weekday with no schedule, or an empty one, means there are no bounds for that day.
            if (!scheduleId.HasValue || scheduleId.Value == Guid.Empty)
                return false;

            var sched = _repository.Get<AccessScheduleDto>(scheduleId.Value);
            if (sched == null || sched.DeletedAt.HasValue || !sched.Enable)
                return false;

            // The results keep only the time of day, placed on the minimum date. For example, a
            // start of 08:30 becomes the minimum date plus 08:30, so callers should compare only
            // the time part.
            var baseDay = AppConstants.GetMinimunDate().Date;
            scheduleStart = baseDay.Add(sched.Start.TimeOfDay);
            scheduleStop = baseDay.Add(sched.Stop.TimeOfDay);
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("SpaceRepository.TryGetSpaceScheduleDayBounds", ex);
            return false;
        }
    }

    /// <summary>
    /// Inserts a reserve and returns the id used. duplicateSlot is set only when the overlap check
    /// blocks the insert. Reserves of a whole space or room with no place are never checked for
    /// overlap.
    /// </summary>
    public bool TryAddReserve(ReserveDto reserve, out Guid newId, out bool duplicateSlot)
    {
        newId = Guid.Empty;
        duplicateSlot = false;
        try
        {
            if (HasPlaceOrRoomPlace(reserve))
            {
                if (HasOverlappingReserve(reserve, null))
                {
                    duplicateSlot = true;
                    return false;
                }
            }

            // A caller-supplied id is kept; otherwise a new one is generated. Either way it is
            // written back onto the reserve.
            newId = reserve.IdReserves != Guid.Empty ? reserve.IdReserves : Guid.NewGuid();
            reserve.IdReserves = newId;
            var ca = DateTime.Now;
            var prm = BuildReserveParameters(newId, reserve, ca);
            const string ins = @"
INSERT INTO Reserves (idReserves, idSpaces, idSpacesPlaces, idRooms, idRoomsPlaces, idVisitors, startDate, endDate, startTime, endTime, createdAt)
VALUES (@IdReserves, @IdSpaces, @IdSpacesPlaces, @IdRooms, @IdRoomsPlaces, @IdVisitors, @StartDate, @EndDate, @StartTime, @EndTime, @CreatedAt)";
            return _repository.ExecuteCustom(ins, prm) > 0;
        }
        catch (Exception ex)
        {
            Log.Error("SpaceRepository.TryAddReserve", ex);
            return false;
        }
    }

    /// <summary>
    /// Updates a reserve after an overlap check that excludes the reserve itself. It returns false
    /// when no row changes, which includes a reserve that is already soft-deleted.
    /// </summary>
    public bool TryUpdateReserve(ReserveDto reserve, out bool duplicateSlot)
    {
        duplicateSlot = false;
        try
        {
            if (HasPlaceOrRoomPlace(reserve) && HasOverlappingReserve(reserve, reserve.IdReserves))
            {
                duplicateSlot = true;
                return false;
            }

            var parameters = new
            {
                IdReserves = reserve.IdReserves,
                IdSpaces = reserve.IdSpaces,
                IdSpacesPlaces = NullIfEmpty(reserve.IdSpacesPlaces),
                IdRooms = NullIfEmpty(reserve.IdRooms),
                IdRoomsPlaces = NullIfEmpty(reserve.IdRoomsPlaces),
                IdVisitors = reserve.IdVisitors,
                StartDate = reserve.StartDate.Date,
                EndDate = reserve.EndDate.Date,
                StartTime = reserve.StartTime,
                EndTime = reserve.EndTime,
                UpdatedAt = DateTime.Now
            };
            const string sql = @"
UPDATE Reserves SET
    idSpaces = @IdSpaces,
    idSpacesPlaces = @IdSpacesPlaces,
    idRooms = @IdRooms,
    idRoomsPlaces = @IdRoomsPlaces,
    idVisitors = @IdVisitors,
    startDate = @StartDate,
    endDate = @EndDate,
    startTime = @StartTime,
    endTime = @EndTime,
    updatedAt = @UpdatedAt
WHERE idReserves = @IdReserves AND deletedAt IS NULL";
            return _repository.ExecuteCustom(sql, parameters) > 0;
        }
        catch (Exception ex)
        {
            Log.Error("SpaceRepository.TryUpdateReserve", ex);
            return false;
        }
    }

    /// <summary>
    /// Decides whether the overlap check runs. Only a space place or a room place triggers it.
    /// </summary>
    private static bool HasPlaceOrRoomPlace(ReserveDto r)
        => r.IdSpacesPlaces != Guid.Empty || r.IdRoomsPlaces != Guid.Empty;

    /// <summary>
    /// Dates lose their time part before storage, while start and end times are passed as they are.
    /// Empty place and room ids are stored as NULL.
    /// </summary>
    private static object BuildReserveParameters(Guid idReserves, ReserveDto reserve, DateTime createdAt)
    {
        var sd = reserve.StartDate.Date;
        var ed = reserve.EndDate.Date;
        return new
        {
            IdReserves = idReserves,
            IdSpaces = reserve.IdSpaces,
            IdSpacesPlaces = NullIfEmpty(reserve.IdSpacesPlaces),
            IdRooms = NullIfEmpty(reserve.IdRooms),
            IdRoomsPlaces = NullIfEmpty(reserve.IdRoomsPlaces),
            IdVisitors = reserve.IdVisitors,
            StartDate = sd,
            EndDate = ed,
            StartTime = reserve.StartTime,
            EndTime = reserve.EndTime,
            CreatedAt = createdAt
        };
    }

    /// <summary>
    /// Mapping Guid.Empty to NULL keeps stored rows consistent with the IS NULL branches of the
    /// overlap query.
    /// </summary>
    private static Guid? NullIfEmpty(Guid g)
        => g == Guid.Empty ? null : g;

    /// <summary>
    /// A single-column shape so Dapper can map the ids returned by the overlap query.
    /// </summary>
    private sealed class ReserveIdRow
    {
        public Guid IdReserves { get; set; }
    }

    /// <summary>
    /// Looks for reserves with the same space, the same place and room ids (empty means IS NULL)
    /// and exactly the same start and end dates. Reserves with a different date range are not
    /// compared. The BETWEEN tests are inclusive, so touching intervals count as overlapping here,
    /// unlike in HasReserveConflict: an existing 10:00–11:00 and a new 11:00–12:00 match because
    /// 11:00 lies between 10:00 and 11:00.
    /// </summary>
    private bool HasOverlappingReserve(ReserveDto reserve, Guid? excludeReserveId)
    {
        try
        {
            var q = new System.Text.StringBuilder();
            q.Append($@"SET DATEFORMAT ymd SELECT idReserves FROM Reserves WHERE deletedAt IS NULL
AND idSpaces = @IdSpaces
AND idSpacesPlaces {(reserve.IdSpacesPlaces == Guid.Empty ? "IS NULL" : "= @IdSpacesPlaces")}
AND idRooms {(reserve.IdRooms == Guid.Empty ? "IS NULL" : "= @IdRooms")}
AND idRoomsPlaces {(reserve.IdRoomsPlaces == Guid.Empty ? "IS NULL" : "= @IdRoomsPlaces")}
AND startDate = @StartDate
AND endDate = @EndDate
AND (
    (startTime = @StartTime AND endTime = @EndTime)
    OR (@StartTime BETWEEN startTime AND endTime)
    OR (@EndTime BETWEEN startTime AND endTime)
    OR (startTime > @StartTime AND endTime < @EndTime)
)");
            var parameters = new
            {
                IdSpaces = reserve.IdSpaces,
                IdSpacesPlaces = reserve.IdSpacesPlaces,
                IdRooms = reserve.IdRooms,
                IdRoomsPlaces = reserve.IdRoomsPlaces,
                StartDate = reserve.StartDate.Date,
                EndDate = reserve.EndDate.Date,
                StartTime = reserve.StartTime,
                EndTime = reserve.EndTime
            };
            var rows = _repository
                .QueryCustom<ReserveIdRow>(q.ToString(), parameters)
                .ToList();
            if (rows.Count == 0)
                return false;
            // When updating, the match is ignored only when every matched row is the reserve being
            // updated.
            if (excludeReserveId.HasValue)
                return rows.Any(r => r.IdReserves != excludeReserveId.Value);
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("SpaceRepository.HasOverlappingReserve", ex);
            // An error counts as an overlap, so callers report a duplicate slot and skip the
            // write.
            return true;
        }
    }
}
