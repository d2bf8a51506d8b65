/*
 * Declares employee photo URL resolution, for one employee or in bulk, keyed by employee id and
 * client id with optional file-name hints and a forceRefresh flag. It also declares ways to
 * invalidate or refresh a photo, or to update a cached photo from image bytes.
 */
using System;
using System.Collections.Generic;

namespace track.application.Interfaces
{
    public interface IEmployeePhotoService
    {
        string ResolvePhotoUrl(ICrudService crudService, Guid employeeId, string clientId, string photoFileNameHint = "", bool forceRefresh = false);

        Dictionary<Guid, string> ResolvePhotoUrls(ICrudService crudService, IEnumerable<Guid> employeeIds, string clientId, IDictionary<Guid, string> photoFileNameHints = null, bool forceRefresh = false);

        void InvalidatePhoto(Guid employeeId, string clientId);

        string RefreshPhoto(ICrudService crudService, Guid employeeId, string clientId, string photoFileNameHint = "");

        void UpdatePhotoCache(Guid employeeId, string clientId, byte[] imageBytes, string photoFileNameHint = "");
    }
}
