using System.Collections.Generic;
using track.application.Interfaces;

namespace track.infrastructure.data.Repositories
{
    /// <summary>
    /// Implementación del servicio CRUD cloud que delega al GenericRepositoryCloud.
    /// </summary>
    public class CrudServiceCloud : ICrudServiceCloud
    {
        /// <summary>
        /// Unlike the other members, this field is read through null-conditional calls below, so a
        /// null repository yields empty results instead of throwing.
        /// </summary>
        private readonly GenericRepositoryCloud _repository;

        public CrudServiceCloud(GenericRepositoryCloud repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Obtiene todos los documentos de una colección.
        /// </summary>
        public IEnumerable<T> GetAll<T>() where T : class
        {
            // With a null repository, or a null result, callers get an empty list rather than
            // null.
            return _repository?.GetAll<T>() ?? new List<T>();
        }

        /// <summary>
        /// Obtiene un documento por su id.
        /// </summary>
        public T Get<T>(string id) where T : class
        {
            // This member has no fallback, so it may return null both when nothing matches and
            // when the repository is null.
            return _repository?.Get<T>(id);
        }

        /// <summary>
        /// Obtiene documentos de una colección por el valor de una propiedad/campo.
        /// </summary>
        public List<T> GetByColumn<T>(object value, string columnName) where T : class
        {
            // The same empty-list fallback as GetAll, so callers can iterate without a null check.
            return _repository?.GetByColumn<T>(value, columnName) ?? new List<T>();
        }
    }
}
