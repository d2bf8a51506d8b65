/*
 * Declares settings writes that each return a bool: applying default parameters, setting a default
 * department on employees, and upserting key-value parameters for one employee.
 */
using System;
using System.Collections.Generic;

namespace track.application.Interfaces
{
    public interface ISettingsRepository
    {
        bool SetDefaultParameters();
        bool SetDefaultDepartmentToEmployees(Guid idDepartment);
        /// <summary>
        /// entries is an IList of pairs rather than a dictionary, so the type does not rule out
        /// duplicate keys.
        /// </summary>
        bool UpsertEmployeeParameters(Guid idEmployees, IList<KeyValuePair<string, string>> entries);
    }
}
