using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

/// <summary>
/// What saving a service scale's schedules and rules must write: the rows of the page's lists
/// matched to the stored rows by their key. A row with no stored twin (or no key yet) is
/// inserted, one with a stored twin is updated, a stored row missing from the list is deleted.
/// </summary>
public static class ScaleServiceDiffUtils
{
    public sealed class DiffResult<T>
    {
        public List<T> ToInsert { get; } = new List<T>();
        public List<T> ToUpdate { get; } = new List<T>();
        public List<T> ToDelete { get; } = new List<T>();
    }

    public static DiffResult<ScaleServiceScheduleDto> DiffSchedules(List<ScaleServiceScheduleDto> stored, List<ScaleServiceScheduleDto> current) =>
        Diff(stored, current, x => x.IdScalesServicesSchedules);

    public static DiffResult<ScaleServiceRuleDto> DiffRules(List<ScaleServiceRuleDto> stored, List<ScaleServiceRuleDto> current) =>
        Diff(stored, current, x => x.IdScalesServicesRules);

    private static DiffResult<T> Diff<T>(List<T> stored, List<T> current, Func<T, Guid> key)
    {
        var result = new DiffResult<T>();
        var storedKeys = new HashSet<Guid>((stored ?? new List<T>()).Select(key));
        var currentKeys = new HashSet<Guid>();
        foreach (var item in current ?? new List<T>())
        {
            var id = key(item);
            currentKeys.Add(id);
            if (id != Guid.Empty && storedKeys.Contains(id))
                result.ToUpdate.Add(item);
            else
                result.ToInsert.Add(item);
        }
        result.ToDelete.AddRange((stored ?? new List<T>()).Where(x => !currentKeys.Contains(key(x))));
        return result;
    }
}
