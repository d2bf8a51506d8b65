using System;
using System.Collections.Generic;
using track.application.Interfaces;
using track.application.Models;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Implementación del servicio CRUD genérico que delega al GenericRepository
    /// </summary>
    public class CrudService : ICrudService
    {
        /// <summary>
        /// Bound to the concrete GenericRepository rather than an interface, so every call here has
        /// exactly the behaviour of that class.
        /// </summary>
        private readonly GenericRepository _repository;

        /// <summary>
        /// No null check is made; a null repository surfaces as an exception on the first call
        /// rather than here.
        /// </summary>
        public CrudService(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Obtiene todos los registros de una tabla
        /// </summary>
        public IEnumerable<T> GetAll<T>() where T : class
        {
            return _repository.GetAll<T>();
        }

        /// <summary>
        /// Obtiene todos los registros de una tabla ordenados
        /// </summary>
        /// <param name="orderBy">Criterios de ordenamiento</param>
        public IEnumerable<T> GetAll<T>(params CrudOrderBy[] orderBy) where T : class
        {
            // An empty orderBy array is forwarded as is, so the order rules for that case are the
            // repository's.
            return _repository.GetAll<T>(orderBy);
        }

        /// <summary>
        /// Obtiene el total de registros en una tabla
        /// </summary>
        public int Count<T>() where T : class
        {
            return _repository.Count<T>();
        }

        /// <summary>
        /// Inserta un nuevo registro
        /// </summary>
        /// <param name="entity">Entidad a insertar</param>
        /// <returns>True si la inserción fue exitosa, False en caso contrario</returns>
        public bool Add<T>(T entity) where T : class
        {
            // The result is the repository's own success flag; this layer never retries or
            // catches.
            return _repository.Insert(entity);
        }

        /// <summary>
        /// Obtiene un registro por su ID
        /// </summary>
        /// <param name="id">ID del registro a obtener</param>
        /// <returns>El registro encontrado o null</returns>
        public T Get<T>(object id) where T : class
        {
            return _repository.Get<T>(id);
        }

        /// <summary>
        /// Actualiza un registro existente
        /// </summary>
        /// <param name="entity">Entidad con los datos actualizados</param>
        /// <returns>True si la actualización fue exitosa, False en caso contrario</returns>
        public bool Update<T>(T entity) where T : class
        {
            return _repository.Update(entity);
        }

        /// <summary>
        /// Elimina un registro por su ID
        /// </summary>
        /// <param name="id">ID del registro a eliminar</param>
        /// <returns>True si la eliminación fue exitosa, False en caso contrario</returns>
        public bool Delete<T>(Guid id) where T : class
        {
            // The null second argument is passed through unchanged; the repository decides what it
            // means, so this wrapper adds no rule of its own.
            return _repository.Delete<T>(id, null);
        }

        /// <summary>
        /// Elimina registros de una tabla por la columna indicada con el valor indicado
        /// </summary>
        /// <param name="value">Valor a buscar</param>
        /// <param name="columnName">Columna por la que se busca</param>
        /// <returns>True si la eliminación fue exitosa, False en caso contrario</returns>
        public bool DeleteByColumn<T>(object value, string columnName) where T : class
        {
            // columnName is forwarded untouched, so whatever the repository accepts as a column
            // name is accepted here too.
            return _repository.DeleteByColumn<T>(value, columnName);
        }

        /// <summary>
        /// Elimina registros de una tabla por múltiples columnas con sus valores
        /// </summary>
        /// <param name="conditions">Diccionario con columna y valor</param>
        /// <returns>True si la eliminación fue exitosa, False en caso contrario</returns>
        public bool DeleteByColumns<T>(Dictionary<string, object> conditions) where T : class
        {
            // Every key in conditions names a column; how an empty dictionary is treated is left
            // to the repository.
            return _repository.DeleteByColumns<T>(conditions);
        }

        /// <summary>
        /// Obtiene registros de una tabla por una columna específica
        /// </summary>
        /// <param name="value">Valor a buscar</param>
        /// <param name="columnName">Columna por la que se busca</param>
        /// <returns>Lista de registros encontrados</returns>
        public List<T> GetByColumn<T>(object value, string columnName) where T : class
        {
            return _repository.GetByColumn<T>(value, columnName);
        }

        /// <summary>
        /// Obtiene registros de una tabla por una columna específica con ordenamiento
        /// </summary>
        /// <param name="value">Valor a buscar</param>
        /// <param name="columnName">Columna por la que se busca</param>
        /// <param name="orderBy">Criterios de ordenamiento</param>
        /// <returns>Lista de registros encontrados</returns>
        public List<T> GetByColumn<T>(object value, string columnName, params CrudOrderBy[] orderBy) where T : class
        {
            return _repository.GetByColumn<T>(value, columnName, orderBy);
        }

        /// <summary>
        /// Obtiene registros de una tabla por múltiples columnas con sus valores
        /// </summary>
        /// <param name="conditions">Diccionario con columna y valor (AND)</param>
        /// <returns>Lista de registros encontrados</returns>
        public List<T> GetByColumns<T>(Dictionary<string, object> conditions) where T : class
        {
            // All pairs in conditions are combined with AND, so adding a pair can only narrow the
            // result.
            return _repository.GetByColumns<T>(conditions);
        }

        /// <summary>
        /// Obtiene registros de una tabla por múltiples columnas con sus valores y ordenamiento
        /// </summary>
        /// <param name="conditions">Diccionario con columna y valor (AND)</param>
        /// <param name="orderBy">Criterios de ordenamiento</param>
        /// <returns>Lista de registros encontrados</returns>
        public List<T> GetByColumns<T>(Dictionary<string, object> conditions, params CrudOrderBy[] orderBy) where T : class
        {
            return _repository.GetByColumns<T>(conditions, orderBy);
        }

        /// <summary>
        /// Obtiene registros aplicando un filtro.
        /// </summary>
        public List<T> GetByFilter<T>(CrudFilter filter) where T : class
        {
            return _repository.GetByFilter<T>(filter);
        }

        /// <summary>
        /// Obtiene registros aplicando un filtro con ordenamiento.
        /// </summary>
        public List<T> GetByFilter<T>(CrudFilter filter, params CrudOrderBy[] orderBy) where T : class
        {
            return _repository.GetByFilter<T>(filter, orderBy);
        }

        /// <summary>
        /// Combina varios filtros con AND.
        /// </summary>
        public List<T> GetByFilters<T>(IEnumerable<CrudFilter> filters) where T : class
        {
            // Filters are combined with AND; passing one filter gives the same rows as
            // GetByFilter.
            return _repository.GetByFilters<T>(filters);
        }

        /// <summary>
        /// Combina varios filtros con AND y ordenamiento.
        /// </summary>
        public List<T> GetByFilters<T>(IEnumerable<CrudFilter> filters, params CrudOrderBy[] orderBy) where T : class
        {
            return _repository.GetByFilters<T>(filters, orderBy);
        }
    }
}
