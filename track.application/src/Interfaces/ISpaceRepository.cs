using System;
using System.Collections.Generic;
using track.application.Dtos.Access;
using track.domain.Entities;

namespace track.application.Interfaces
{
   public interface ISpaceRepository
   {
      /// <summary>
      /// Every reserve with IdSpaces populated from SpacesReserves, ordered by StartDate.
      /// </summary>
      List<ReserveDto> GetActiveReserves();

      /// <summary>
      /// Detect reserve overlap conflicts with the same visitor, on the same day or in a
      /// window around the candidate. Optionally excludes a specific reserve id (used when
      /// editing an existing reserve so the row being edited is not counted as a conflict).
      /// </summary>
      bool HasReserveConflict(ReserveDto candidate, Guid? excludeReserveId);
      /// <summary>
      /// Takes a single date, so results are limited to that day for the given spaces.
      /// </summary>
      IReadOnlyList<ReserveListGridRow> GetReservesByDateAndSpaces(IReadOnlyList<Guid> spaceIds, DateTime date);
      IReadOnlyList<ReserveVisitorDaySlotDto> GetReserveVisitorDaySlots(Guid visitorId, DateTime date);
      /// <summary>
      /// A false result with duplicateSlot set tells a slot clash apart from any other failure;
      /// newId is meaningful only when the call returns true.
      /// </summary>
      bool TryAddReserve(ReserveDto reserve, out Guid newId, out bool duplicateSlot);
      /// <summary>
      /// Callers should check duplicateSlot after a false result, as for TryAddReserve.
      /// </summary>
      bool TryUpdateReserve(ReserveDto reserve, out bool duplicateSlot);
      /// <summary>
      /// Returns false when there are no schedule bounds for that time zone and date; in that case
      /// the out values must not be used.
      /// </summary>
      bool TryGetSpaceScheduleDayBounds(Guid idTimeZones, DateTime date, out DateTime scheduleStart, out DateTime scheduleStop);
   }
}
