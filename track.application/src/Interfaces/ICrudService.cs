/*
 * Declares a generic data-access contract over any reference type T. It can read all rows, one row
 * by key, or rows matching one or more column values or CrudFilter objects, and it can add,
 * update, delete and count. Each query form has an overload that takes params CrudOrderBy values
 * for ordering. Get takes an object key, while Delete takes a Guid.
 */
using System;
using System.Collections.Generic;
using track.application.Models;

namespace track.application.Interfaces
{
    public interface ICrudService
    {
        IEnumerable<T> GetAll<T>() where T : class;

        T Get<T>(object id) where T : class;

        bool Add<T>(T entity) where T : class;

        bool Update<T>(T entity) where T : class;

        bool Delete<T>(Guid id) where T : class;

        bool DeleteByColumn<T>(object value, string columnName) where T : class;

        /// <summary>
        /// Conditions map column names to values, the same shape GetByColumns takes.
        /// </summary>
        bool DeleteByColumns<T>(Dictionary<string, object> conditions) where T : class;

        List<T> GetByColumn<T>(object value, string columnName) where T : class;

        List<T> GetByColumns<T>(Dictionary<string, object> conditions) where T : class;

        List<T> GetByFilter<T>(CrudFilter filter) where T : class;

        List<T> GetByFilters<T>(IEnumerable<CrudFilter> filters) where T : class;

        int Count<T>() where T : class;

        /// <summary>
        /// When called with no arguments, C# overload resolution picks the parameterless GetAll
        /// rather than this overload with an empty array. The same holds for the other ordered
        /// overloads below.
        /// </summary>
        IEnumerable<T> GetAll<T>(params CrudOrderBy[] orderBy) where T : class;

        List<T> GetByColumn<T>(object value, string columnName, params CrudOrderBy[] orderBy) where T : class;

        List<T> GetByColumns<T>(Dictionary<string, object> conditions, params CrudOrderBy[] orderBy) where T : class;

        List<T> GetByFilter<T>(CrudFilter filter, params CrudOrderBy[] orderBy) where T : class;

        List<T> GetByFilters<T>(IEnumerable<CrudFilter> filters, params CrudOrderBy[] orderBy) where T : class;
    }
}
