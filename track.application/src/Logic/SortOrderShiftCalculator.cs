/*
 * Computes 1-based positions for ordered lists and the order changes other rows need when a row is
 * inserted, moved or deleted. The Resolve methods clamp a requested position into the valid range,
 * and the GetShiftUpdates methods lazily yield (Id, NewOrder) pairs for the affected rows only,
 * leaving the inserted or moved row itself to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Logic
{
    public static class SortOrderShiftCalculator
    {
        public const int MinimumSortOrder = 1;

        /// <summary>
        /// A maximum below the minimum is raised to it, e.g. ClampSortOrder(9, 1, 0) returns 1, and
        /// ClampSortOrder(0, 1, 5) also returns 1.
        /// </summary>
        public static int ClampSortOrder(int sortOrder, int minimum, int maximum)
        {
            if (maximum < minimum)
            {
                maximum = minimum;
            }

            var normalizedOrder = sortOrder < minimum ? minimum : sortOrder;

            return normalizedOrder > maximum ? maximum : normalizedOrder;
        }

        /// <summary>
        /// Allows one past the end so an item can be appended, e.g. 3 items give the range 1 to 4
        /// and an empty list gives 1.
        /// </summary>
        public static int ResolveInsertOrder(int requestedOrder, int existingCount)
        {
            return ClampSortOrder(requestedOrder, MinimumSortOrder, Math.Max(1, existingCount + 1));
        }

        public static int ResolveMoveOrder(int requestedOrder, int existingCount)
        {
            // A move stays within existing positions, e.g. 1 to 3 for 3 items.
            return ClampSortOrder(requestedOrder, MinimumSortOrder, Math.Max(1, existingCount));
        }

        public static int ResolveDefaultOrderForNew(int existingCount)
        {
            return Math.Max(1, existingCount + 1);
        }

        public static IEnumerable<(Guid Id, int NewOrder)> GetShiftUpdatesForInsert<T>(
            IReadOnlyList<T> items,
            Func<T, Guid> idSelector,
            Func<T, int> orderSelector,
            int insertOrder)
        {
            // Rows at or after the insert position move down one, e.g. orders 1, 2, 3 with an
            // insert at 2 turn 2 into 3 and 3 into 4.
            foreach (var row in items.Where(row => orderSelector(row) >= insertOrder))
            {
                yield return (idSelector(row), orderSelector(row) + 1);
            }
        }

        public static IEnumerable<(Guid Id, int NewOrder)> GetShiftUpdatesForMove<T>(
            IReadOnlyList<T> items,
            Func<T, Guid> idSelector,
            Func<T, int> orderSelector,
            Guid movedItemId,
            int oldOrder,
            int newOrder)
        {
            if (oldOrder == newOrder)
            {
                yield break;
            }

            // Moving up from 4 to 2 pushes rows 2 and 3 to 3 and 4; moving down from 2 to 4 pulls
            // rows 3 and 4 to 2 and 3. The moved row is excluded by id, and equal orders yield
            // nothing.
            if (newOrder < oldOrder)
            {
                foreach (var row in items.Where(row => idSelector(row) != movedItemId &&
                    orderSelector(row) >= newOrder &&
                    orderSelector(row) < oldOrder))
                {
                    yield return (idSelector(row), orderSelector(row) + 1);
                }
            }
            else
            {
                foreach (var row in items.Where(row => idSelector(row) != movedItemId &&
                    orderSelector(row) > oldOrder &&
                    orderSelector(row) <= newOrder))
                {
                    yield return (idSelector(row), orderSelector(row) - 1);
                }
            }
        }

        public static IEnumerable<(Guid Id, int NewOrder)> GetShiftUpdatesForDelete<T>(
            IReadOnlyList<T> items,
            Func<T, Guid> idSelector,
            Func<T, int> orderSelector,
            int deletedOrder)
        {
            // Closes the gap, e.g. deleting order 2 from 1, 2, 3 turns 3 into 2; rows before it
            // are not yielded.
            foreach (var row in items.Where(row => orderSelector(row) > deletedOrder))
            {
                yield return (idSelector(row), orderSelector(row) - 1);
            }
        }
    }
}
