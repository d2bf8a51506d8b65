using System;
using System.Collections.Generic;
using track.application.Interfaces;

namespace track.composition.Helpers
{
    /// <summary>
    /// Photo URLs of many employees at once, through the program's photo service.
    /// </summary>
    public static class EmployeePhotoUrlResolver
    {
        /// <summary>
        /// photoFileNameHints (optional) gives the stored photo file name per employee.
        /// </summary>
        public static Dictionary<Guid, string> ResolveForEmployeeIds(ILogicContext logic, IEmployeePhotoService photoService, IEnumerable<Guid> employeeIds,
            IDictionary<Guid, string> photoFileNameHints, string clientId)
        {
            return photoService.ResolvePhotoUrls(logic.CrudService, employeeIds, clientId, photoFileNameHints);
        }
    }
}
