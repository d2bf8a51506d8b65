/*
 * Pairs entry and exit clock movements into export rows, one row per completed pair, for each
 * employee. Task movements and work-code movements are dropped first. Each remaining movement is
 * assigned to a process day taken from the work resume whose span contains it, or to its calendar
 * date if none does. Movements are sorted by employee number and time and then grouped by
 * employee. Within each group, a pending entry is held until an exit on the same process day
 * closes it into a row.
 */
using System.Globalization;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;

namespace track.application.Logic.ImportExport;

/// <summary>Paired entry/exit rows per employee and process day. Builds only; writing is done elsewhere.</summary>
public static class TalentiaMovementExportBuilder
{
    /// <param name="employeeIds">When empty, an empty list is returned without loading movements.</param>
    public static List<TalentiaMovementExportRow> BuildPreviewPairs(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endInclusive)
    {
        if (employeeIds.Count == 0)
            return new List<TalentiaMovementExportRow>();

        var allMovements = logic.MovementRepository.GetAggregateList(new MovementAggregateFilter
        {
            EmployeeIds = employeeIds.ToList(),
            StartDate = startDate,
            EndDate = endInclusive
        });
        var filteredMovements = allMovements.Where(movement =>
                !DomainLogicHelper.IsTaskMovement(movement.Movement.MovimentType) &&
                !DomainLogicHelper.IsWorkCodeMovement(movement.Movement.WorkCode ?? "0"))
            .ToList();
        if (filteredMovements.Count == 0)
            return new List<TalentiaMovementExportRow>();

        var workResumes =
            logic.WorkResumeRepository.GetWorkResumeAggregate(
                employeeIds.ToList(),
                startDate.Date.AddDays(-1),
                endInclusive.Date.AddDays(2).AddSeconds(-1));

        var rows = new List<TalentiaMovementExportRow>();
        foreach (var group in filteredMovements
                     .OrderBy(item => item.Employee.Number)
                     .ThenBy(item => item.Movement.Date)
                     .GroupBy(item => item.Movement.IdEmployee))
        {
            var entryDate = DateTime.MinValue;
            var entryRealDate = DateTime.MinValue;
            var entryMovementId = Guid.Empty;
            // The department name is taken from the employee's first movement and used for all of
            // that employee's rows.
            var departmentName = group.First().Department?.Name ?? string.Empty;
            var employeeWorkResumes = workResumes.Where(item => item.WorkResume.IdEmployee == group.Key).ToList();

            foreach (var movement in group)
            {
                var movementWorkDay = ResolveProcessDay(employeeWorkResumes, movement.Movement.Date);
                // The first movement of a new process day becomes the pending entry whatever its
                // type. For example, an exit that is the first movement of its day opens a pair
                // and is not exported as an exit.
                if (entryDate != movementWorkDay)
                {
                    entryRealDate = movement.Movement.Date;
                    entryDate = movementWorkDay;
                    entryMovementId = movement.Movement.IdMoviments;
                    continue;
                }

                // A later entry on the same day replaces the pending entry, so only the most
                // recent entry before an exit is paired.
                if (DomainLogicHelper.IsEntryMovement(movement.Movement.MovimentType))
                {
                    entryRealDate = movement.Movement.Date;
                    entryDate = movementWorkDay;
                    entryMovementId = movement.Movement.IdMoviments;
                    continue;
                }

                // An exit with no pending entry is skipped, and so is any movement that is neither
                // an entry nor an exit.
                if (entryMovementId == Guid.Empty || !DomainLogicHelper.IsExitMovement(movement.Movement.MovimentType))
                    continue;

                rows.Add(new TalentiaMovementExportRow
                {
                    EntryMovementId = entryMovementId,
                    ExitMovementId = movement.Movement.IdMoviments,
                    Number = movement.Employee.Number.ToString(CultureInfo.InvariantCulture),
                    Name = movement.Employee.Name ?? string.Empty,
                    DepartmentName = departmentName,
                    EntryDateTime = entryRealDate,
                    ExitDateTime = movement.Movement.Date
                });
                // Resetting entryDate to MinValue makes the next movement open a new pending
                // entry, because its process day no longer matches.
                entryRealDate = DateTime.MinValue;
                entryDate = DateTime.MinValue;
                entryMovementId = Guid.Empty;
            }
        }
        return rows;
    }

    private static DateTime ResolveProcessDay(IEnumerable<WorkResumeAggregateDto> workResumes, DateTime movementDate)
    {
        // Both bounds are strict, so a movement exactly at StartOfDay or EndOfDay matches no work
        // resume and falls back to its calendar date.
        var overlappingWorkResume = workResumes.FirstOrDefault(item =>
            movementDate > item.WorkResume.StartOfDay &&
            movementDate < item.WorkResume.EndOfDay);
        return overlappingWorkResume?.WorkResume.Date ?? movementDate.Date;
    }
}
