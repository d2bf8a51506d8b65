/*
 * Declares a read-only subset of the generic data-access contract, where Get takes a string key
 * instead of an object.
 */
using System.Collections.Generic;

namespace track.application.Interfaces
{
    public interface ICrudServiceCloud
    {
        IEnumerable<T> GetAll<T>() where T : class;
        T Get<T>(string id) where T : class;
        List<T> GetByColumn<T>(object value, string columnName) where T : class;
    }
}
