/*
 * Moves an employee's records to another employee in two steps that share the same queries: a
 * read-only preview and a transfer. GetPreview counts each selected kind for the source and checks
 * whether the destination already holds data of that kind. Transfer repeats those checks and moves
 * the data, skipping any conflicting kind or fingerprint index that the caller has not confirmed,
 * and soft-deleting the destination's rows when it has. Movements are copied to the destination
 * and the originals are flagged ignored; cards, faces, bio photos and palms are reassigned by
 * rewriting their employee column; fingerprints are reassigned one finger index at a time. Every
 * query, insert and update goes through the injected GenericRepository, with ids passed as
 * hyphenated GUID strings and dates as strings from DateTimeHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.infrastructure.logging;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.infrastructure.data.Repositories
{
    public class EmployeeDataTransferRepository : IEmployeeDataTransferRepository
    {
        /// <summary>
        /// Shared data access used by every count, query, insert and update in this class.
        /// </summary>
        private readonly GenericRepository _repository;

        public EmployeeDataTransferRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Writes nothing and adds one item per enabled option, in the same order Transfer
        /// processes them. Movement items leave HasConflict unset, because moved movements are
        /// added next to the destination's own rather than replacing them.
        /// </summary>
        public EmployeeDataTransferPreview GetPreview(
            Guid sourceEmployeeId,
            Guid destinationEmployeeId,
            DateTime startDate,
            DateTime endDate,
            EmployeeDataTransferOptions options)
        {
            var preview = new EmployeeDataTransferPreview();
            // Formatting the ids once gives every query in this call the same string form of each
            // id.
            var sourceId = FormatGuid(sourceEmployeeId);
            var destinationId = FormatGuid(destinationEmployeeId);
            // The movement queries run SET DATEFORMAT ymd before comparing dates against these
            // strings.
            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);

            if (options.TransferMovements)
            {
                preview.Items.Add(new EmployeeDataTransferPreviewItem
                {
                    Kind = EmployeeDataTransferKind.Movements,
                    SourceCount = CountMovements(sourceId, start, end)
                });
            }

            if (options.TransferCard)
                preview.Items.Add(BuildUniqueKindPreview(EmployeeDataTransferKind.Card, CountJunction("EmployeesRfidCards", sourceId), HasJunction("EmployeesRfidCards", destinationId)));

            if (options.TransferFingerPrint)
                preview.Items.Add(BuildFingerPrintPreview(sourceId, destinationId));

            if (options.TransferFace)
                preview.Items.Add(BuildUniqueKindPreview(EmployeeDataTransferKind.Face, CountJunction("EmployeesFace", sourceId), HasJunction("EmployeesFace", destinationId)));

            if (options.TransferFaceV2)
                preview.Items.Add(BuildUniqueKindPreview(EmployeeDataTransferKind.Faciall, CountJunction("EmployeesFaceVisibleLight", sourceId), HasJunction("EmployeesFaceVisibleLight", destinationId)));

            if (options.TransferBioPhoto)
                preview.Items.Add(BuildUniqueKindPreview(EmployeeDataTransferKind.Bio, CountJunction("EmployeesBioPhoto", sourceId), HasJunction("EmployeesBioPhoto", destinationId)));

            // Palm data uses the dedicated Palm queries instead of CountJunction, but the same
            // conflict rule applies.
            if (options.TransferPalm)
                preview.Items.Add(BuildUniqueKindPreview(EmployeeDataTransferKind.Palm, CountPalm(sourceId), HasPalm(destinationId)));

            return preview;
        }

        /// <summary>
        /// Each enabled kind is handled on its own, in a fixed order, so a kind that is skipped
        /// does not stop later kinds. Outcomes are reported through MovedCounts, SkippedKinds and
        /// SkippedFingerPrintIndexes, while Success keeps the value set at construction.
        /// </summary>
        public EmployeeDataTransferResult Transfer(
            Guid sourceEmployeeId,
            Guid destinationEmployeeId,
            DateTime startDate,
            DateTime endDate,
            EmployeeDataTransferOptions options,
            IReadOnlyCollection<EmployeeDataTransferConflictKey> replaceConfirmed)
        {
            var result = new EmployeeDataTransferResult { Success = true };
            // A null or empty list gives an empty set, so every conflict found is skipped. A
            // conflict counts as confirmed only if a freshly built key compares equal to one the
            // caller passed.
            var confirmed = replaceConfirmed != null && replaceConfirmed.Count > 0
                ? new HashSet<EmployeeDataTransferConflictKey>(replaceConfirmed)
                : new HashSet<EmployeeDataTransferConflictKey>();

            var sourceId = FormatGuid(sourceEmployeeId);
            var destinationId = FormatGuid(destinationEmployeeId);
            var start = DateTimeHelper.DateTimeToString(startDate);
            var end = DateTimeHelper.DateTimeToString(endDate);

            if (options.TransferMovements)
            {
                var moved = MoveMovements(sourceId, destinationId, start, end);
                // Only positive counts are recorded, so a kind that moved nothing has no entry in
                // MovedCounts.
                if (moved > 0)
                    result.MovedCounts[EmployeeDataTransferKind.Movements] = moved;
            }

            if (options.TransferCard)
                TryMoveUniqueJunction(EmployeeDataTransferKind.Card, "EmployeesRfidCards", sourceId, destinationId, confirmed, result);

            if (options.TransferFingerPrint)
                MoveFingerPrints(sourceId, destinationId, confirmed, result);

            if (options.TransferFace)
                TryMoveUniqueJunction(EmployeeDataTransferKind.Face, "EmployeesFace", sourceId, destinationId, confirmed, result);

            if (options.TransferFaceV2)
                TryMoveUniqueJunction(EmployeeDataTransferKind.Faciall, "EmployeesFaceVisibleLight", sourceId, destinationId, confirmed, result);

            if (options.TransferBioPhoto)
                TryMoveUniqueJunction(EmployeeDataTransferKind.Bio, "EmployeesBioPhoto", sourceId, destinationId, confirmed, result);

            if (options.TransferPalm)
                TryMovePalm(sourceId, destinationId, confirmed, result);

            return result;
        }

        /// <summary>
        /// Example: sourceCount 3 with destinationHasData true gives HasConflict true, while
        /// sourceCount 0 always gives false.
        /// </summary>
        private static EmployeeDataTransferPreviewItem BuildUniqueKindPreview(EmployeeDataTransferKind kind, int sourceCount, bool destinationHasData)
        {
            return new EmployeeDataTransferPreviewItem
            {
                Kind = kind,
                SourceCount = sourceCount,
                HasConflict = sourceCount > 0 && destinationHasData
            };
        }

        /// <summary>
        /// Conflicts are found per finger index. For example, source indexes {1,3,5} and
        /// destination indexes {3,7} give SourceCount 3 and ConflictingFingerPrintIndexes [3].
        /// </summary>
        private EmployeeDataTransferPreviewItem BuildFingerPrintPreview(string sourceId, string destinationId)
        {
            var sourceIndexes = GetFingerPrintIndexes(sourceId);
            var destinationIndexes = new HashSet<int>(GetFingerPrintIndexes(destinationId));
            var conflicting = sourceIndexes.Where(index => destinationIndexes.Contains(index)).ToList();

            return new EmployeeDataTransferPreviewItem
            {
                Kind = EmployeeDataTransferKind.FingerPrint,
                SourceCount = sourceIndexes.Count,
                HasConflict = conflicting.Count > 0,
                ConflictingFingerPrintIndexes = conflicting
            };
        }

        /// <summary>
        /// Uses the same filter as GetActiveMovements (not deleted, not ignored, date within the
        /// inclusive BETWEEN range), so the preview count matches the rows Transfer will try to
        /// move.
        /// </summary>
        private int CountMovements(string sourceId, string start, string end)
        {
            var query = @"
                SET DATEFORMAT ymd;
                SELECT COUNT(*)
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND m.idEmployee = @sourceId
                    AND m.date BETWEEN @start AND @end;";

            return ExecuteCount(query, new { sourceId, start, end });
        }

        /// <summary>
        /// Each row is copied before its source is hidden. If the insert fails, the source stays
        /// active. If the insert succeeds but the update fails, the inserted clone remains and the
        /// source stays active. Neither case is counted as moved.
        /// </summary>
        private int MoveMovements(string sourceId, string destinationId, string start, string end)
        {
            var rows = GetActiveMovements(sourceId, start, end);
            if (rows.Count == 0)
                return 0;

            // Round-trips the string produced by FormatGuid back to the Guid type that the
            // movement entity uses.
            var destinationGuid = Guid.Parse(destinationId);
            var moved = 0;

            foreach (var row in rows)
            {
                // A null clone skips only this row; the remaining rows are still processed.
                var clone = row.DeepClone();
                if (clone is null)
                {
                    AppLog.Log.Error($"EmployeeDataTransferRepository.MoveMovements: failed to clone movement {row.IdMoviments}.");
                    continue;
                }

                // A new id makes the clone a separate row from its source.
                clone.IdMoviments = Guid.NewGuid();
                clone.IdEmployee = destinationGuid;
                // The clone is marked active so the destination's active-movement queries include
                // it.
                clone.Ignored = false;
                clone.CreatedAt = DateTime.Now;
                clone.UpdatedAt = DateTime.Now;

                if (!_repository.Insert(clone))
                {
                    AppLog.Log.Error($"EmployeeDataTransferRepository.MoveMovements: failed to insert cloned movement for source {row.IdMoviments}.");
                    continue;
                }

                // The source is flagged ignored rather than deleted, so it drops out of the
                // active-movement queries while the row itself is kept.
                row.Ignored = true;
                row.UpdatedAt = DateTime.Now;

                if (!_repository.Update(row))
                {
                    AppLog.Log.Error($"EmployeeDataTransferRepository.MoveMovements: failed to mark source movement {row.IdMoviments} as ignored after clone insert.");
                    continue;
                }

                moved++;
            }

            return moved;
        }

        /// <summary>
        /// Ascending date order means clones are inserted in chronological order.
        /// </summary>
        private List<MovementDto> GetActiveMovements(string sourceId, string start, string end)
        {
            var query = @"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND m.idEmployee = @sourceId
                    AND m.date BETWEEN @start AND @end
                ORDER BY m.date ASC;";

            return _repository.QueryCustom<MovementDto>(query, new { sourceId, start, end }).ToList();
        }

        /// <summary>
        /// The table name is interpolated into the SQL text, so it must be a table with deletedAt
        /// and idEmployees columns. The callers in this class pass only fixed literal names.
        /// </summary>
        private int CountJunction(string tableName, string employeeId)
        {
            var query = $@"
                SELECT COUNT(*)
                FROM {tableName}
                WHERE deletedAt IS NULL
                    AND idEmployees = @employeeId;";

            return ExecuteCount(query, new { employeeId });
        }

        /// <summary>
        /// True when at least one active row exists for the employee.
        /// </summary>
        private bool HasJunction(string tableName, string employeeId)
        {
            return CountJunction(tableName, employeeId) > 0;
        }

        /// <summary>
        /// Same shape as CountJunction, but against the fixed Palm table.
        /// </summary>
        private int CountPalm(string employeeId)
        {
            var query = @"
                SELECT COUNT(*)
                FROM Palm
                WHERE deletedAt IS NULL
                    AND idEmployees = @employeeId;";

            return ExecuteCount(query, new { employeeId });
        }

        private bool HasPalm(string employeeId)
        {
            return CountPalm(employeeId) > 0;
        }

        /// <summary>
        /// Works all-or-nothing per kind, because the conflict key carries only the Kind. Once a
        /// conflict is confirmed, all of the destination's rows are soft-deleted and all of the
        /// source's rows are reassigned.
        /// </summary>
        private void TryMoveUniqueJunction(
            EmployeeDataTransferKind kind,
            string tableName,
            string sourceId,
            string destinationId,
            HashSet<EmployeeDataTransferConflictKey> confirmed,
            EmployeeDataTransferResult result)
        {
            // With nothing to move, it returns without recording a skip, even if the destination
            // has data.
            if (CountJunction(tableName, sourceId) == 0)
                return;

            if (HasJunction(tableName, destinationId))
            {
                var conflict = new EmployeeDataTransferConflictKey { Kind = kind };
                if (!confirmed.Contains(conflict))
                {
                    result.SkippedKinds.Add(kind);
                    return;
                }

                // Soft-deleting first leaves the destination holding only the rows reassigned from
                // the source.
                SoftDeleteJunction(tableName, destinationId);
            }

            var moved = ReassignJunction(tableName, sourceId, destinationId);
            if (moved > 0)
                result.MovedCounts[kind] = moved;
        }

        private void TryMovePalm(
            string sourceId,
            string destinationId,
            HashSet<EmployeeDataTransferConflictKey> confirmed,
            EmployeeDataTransferResult result)
        {
            // The count is taken before the update and later reported as the moved count, without
            // reading the number of rows the update affected.
            var sourceCount = CountPalm(sourceId);
            if (sourceCount == 0)
                return;

            if (HasPalm(destinationId))
            {
                var conflict = new EmployeeDataTransferConflictKey { Kind = EmployeeDataTransferKind.Palm };
                if (!confirmed.Contains(conflict))
                {
                    result.SkippedKinds.Add(EmployeeDataTransferKind.Palm);
                    return;
                }

                SoftDeletePalm(destinationId);
            }

            // Reassigns every active palm row of the source by rewriting its employee id in place.
            var sql = @"
                UPDATE Palm
                SET idEmployees = @destinationId, updatedAt = GETDATE()
                WHERE deletedAt IS NULL
                    AND idEmployees = @sourceId;";

            _repository.ExecuteCustom(sql, new { sourceId, destinationId });
            result.MovedCounts[EmployeeDataTransferKind.Palm] = sourceCount;
        }

        /// <summary>
        /// Conflicts are resolved per index. An unconfirmed index is listed in
        /// SkippedFingerPrintIndexes and left alone, while non-conflicting and confirmed indexes
        /// still move.
        /// </summary>
        private void MoveFingerPrints(
            string sourceId,
            string destinationId,
            HashSet<EmployeeDataTransferConflictKey> confirmed,
            EmployeeDataTransferResult result)
        {
            var sourceIndexes = GetFingerPrintIndexes(sourceId);
            if (sourceIndexes.Count == 0)
                return;

            var destinationIndexes = new HashSet<int>(GetFingerPrintIndexes(destinationId));
            var moved = 0;

            foreach (var index in sourceIndexes)
            {
                if (destinationIndexes.Contains(index))
                {
                    var conflict = new EmployeeDataTransferConflictKey
                    {
                        Kind = EmployeeDataTransferKind.FingerPrint,
                        FingerPrintIndex = index
                    };

                    if (!confirmed.Contains(conflict))
                    {
                        result.SkippedFingerPrintIndexes.Add(index);
                        continue;
                    }

                    // Only the destination's link rows at this index are soft-deleted before the
                    // source's links take their place.
                    SoftDeleteFingerPrintAtIndex(destinationId, index);
                }

                // The returned count can exceed 1 for an index if the source has several active
                // links at that index.
                moved += ReassignFingerPrintAtIndex(sourceId, destinationId, index);
            }

            if (moved > 0)
                result.MovedCounts[EmployeeDataTransferKind.FingerPrint] = moved;
        }

        /// <summary>
        /// Both the link row and the fingerprint row must be active. Distinct collapses several
        /// links that share one index, so each index is handled once.
        /// </summary>
        private List<int> GetFingerPrintIndexes(string employeeId)
        {
            var query = @"
                SELECT f.[index] AS FingerPrintIndex
                FROM FingerPrint AS f
                INNER JOIN EmployeesFingerPrint AS ef ON ef.idFingerPrint = f.idFingerPrint
                WHERE ef.deletedAt IS NULL
                    AND f.deletedAt IS NULL
                    AND ef.idEmployees = @employeeId;";

            var rows = _repository.QueryCustom<FingerPrintIndexRow>(query, new { employeeId });
            return rows.Select(row => row.FingerPrintIndex).Distinct().ToList();
        }

        /// <summary>
        /// Soft-deletes every active row of the employee in the given table by setting deletedAt
        /// and updatedAt; the rows stay in the table.
        /// </summary>
        private void SoftDeleteJunction(string tableName, string employeeId)
        {
            var sql = $@"
                UPDATE {tableName}
                SET deletedAt = GETDATE(), updatedAt = GETDATE()
                WHERE deletedAt IS NULL
                    AND idEmployees = @employeeId;";

            _repository.ExecuteCustom(sql, new { employeeId });
        }

        /// <summary>
        /// Counts before updating because the ExecuteCustom result is not read. The returned value
        /// is the number of active source rows just before the update.
        /// </summary>
        private int ReassignJunction(string tableName, string sourceId, string destinationId)
        {
            var moved = CountJunction(tableName, sourceId);
            if (moved == 0)
                return 0;

            var sql = $@"
                UPDATE {tableName}
                SET idEmployees = @destinationId, updatedAt = GETDATE()
                WHERE deletedAt IS NULL
                    AND idEmployees = @sourceId;";

            _repository.ExecuteCustom(sql, new { sourceId, destinationId });
            return moved;
        }

        /// <summary>
        /// Palm counterpart of SoftDeleteJunction: every active palm row of the employee is stamped
        /// deleted.
        /// </summary>
        private void SoftDeletePalm(string employeeId)
        {
            var sql = @"
                UPDATE Palm
                SET deletedAt = GETDATE(), updatedAt = GETDATE()
                WHERE deletedAt IS NULL
                    AND idEmployees = @employeeId;";

            _repository.ExecuteCustom(sql, new { employeeId });
        }

        /// <summary>
        /// Only the EmployeesFingerPrint link is stamped deleted; the FingerPrint row it joins to
        /// is not changed.
        /// </summary>
        private void SoftDeleteFingerPrintAtIndex(string employeeId, int index)
        {
            var sql = @"
                UPDATE ef
                SET ef.deletedAt = GETDATE(), ef.updatedAt = GETDATE()
                FROM EmployeesFingerPrint AS ef
                INNER JOIN FingerPrint AS f ON f.idFingerPrint = ef.idFingerPrint
                WHERE ef.deletedAt IS NULL
                    AND f.deletedAt IS NULL
                    AND ef.idEmployees = @employeeId
                    AND f.[index] = @index;";

            _repository.ExecuteCustom(sql, new { employeeId, index });
        }

        /// <summary>
        /// The count and the update use the same filter, so the returned count matches the rows the
        /// update selects when run back to back.
        /// </summary>
        private int ReassignFingerPrintAtIndex(string sourceId, string destinationId, int index)
        {
            var countSql = @"
                SELECT COUNT(*)
                FROM EmployeesFingerPrint AS ef
                INNER JOIN FingerPrint AS f ON f.idFingerPrint = ef.idFingerPrint
                WHERE ef.deletedAt IS NULL
                    AND f.deletedAt IS NULL
                    AND ef.idEmployees = @sourceId
                    AND f.[index] = @index;";

            var moved = ExecuteCount(countSql, new { sourceId, index });
            if (moved == 0)
                return 0;

            var updateSql = @"
                UPDATE ef
                SET ef.idEmployees = @destinationId, ef.updatedAt = GETDATE()
                FROM EmployeesFingerPrint AS ef
                INNER JOIN FingerPrint AS f ON f.idFingerPrint = ef.idFingerPrint
                WHERE ef.deletedAt IS NULL
                    AND f.deletedAt IS NULL
                    AND ef.idEmployees = @sourceId
                    AND f.[index] = @index;";

            _repository.ExecuteCustom(updateSql, new { sourceId, destinationId, index });
            return moved;
        }

        /// <summary>
        /// Runs a scalar COUNT query and returns its result as an int.
        /// </summary>
        private int ExecuteCount(string query, object parameters = null)
        {
            return _repository.QueryScalar<int>(query, parameters);
        }

        /// <summary>
        /// The "D" format gives 32 hex digits in hyphenated 8-4-4-4-12 groups; it is used for every
        /// id passed to SQL here.
        /// </summary>
        private static string FormatGuid(Guid id)
        {
            return id.ToString("D");
        }

        /// <summary>
        /// Maps the aliased FingerPrintIndex column of GetFingerPrintIndexes, which must match this
        /// property name.
        /// </summary>
        private sealed class FingerPrintIndexRow
        {
            public int FingerPrintIndex { get; set; }
        }
    }
}
