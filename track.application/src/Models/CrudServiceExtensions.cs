using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;

namespace track.application.Models;

/// <summary>
/// The forms of ICrudService.GetByFilters its callers write besides the interface's own: the
/// filters listed one by one, and the order given as a list.
/// </summary>
public static class CrudServiceExtensions
{
    public static List<T> GetByFilters<T>(this ICrudService crudService, params CrudFilter[] filters) where T : class
    {
        return crudService.GetByFilters<T>((IEnumerable<CrudFilter>)filters);
    }

    public static List<T> GetByFilters<T>(this ICrudService crudService, IEnumerable<CrudFilter> filters, IEnumerable<CrudOrderBy> orderBy) where T : class
    {
        return crudService.GetByFilters<T>(filters, (orderBy ?? Enumerable.Empty<CrudOrderBy>()).ToArray());
    }
}
