/*
 * Writes settings data through the shared generic repository. It can reset every parameter to its
 * default, move the active employees of one department to the application's fixed department, and
 * insert or update an employee's named parameters one entry at a time. The first two run
 * hand-built UPDATE statements through the repository's custom update call. The upsert reads first
 * and then decides whether to update, skip or insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories;

public class SettingsRepository : ISettingsRepository
{
    private readonly GenericRepository _repository;
    
    public SettingsRepository(GenericRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// The UPDATE has no WHERE clause, so every row of Parameters gets its defaultValue copied into
    /// value and updatedAt set to the current time.
    /// </summary>
    public bool SetDefaultParameters()
    {
        var query = @"SET DATEFORMAT ymd UPDATE [Parameters] SET value = defaultValue, updatedAt = '" + DateTimeHelper.DateTimeNowToString() + "' ";
        var result = _repository
            .UpdateDeleteCustom
            (
                query,
                "idParameters",
                "Parameters", 
                string.Empty
            );
        
        return result;
    }

    /// <summary>
    /// Moves every non-deleted employee of the given department to the department in AppIdentifiers
    /// and reports the repository's result.
    /// </summary>
    public bool SetDefaultDepartmentToEmployees(Guid idDepartment)
    {
        // The shared FROM/WHERE tail is appended to both the UPDATE and the SELECT, so both
        // statements address the same set of employees.
        var query2 = $@"
                FROM Employees as e
                WHERE e.deletedAt IS NULL 
                    AND e.idDepartment = '{idDepartment}';";
        
        var query = $@"
                SET DATEFORMAT ymd;
                UPDATE e
                SET e.updatedAt = '{DateTimeHelper.DateTimeNowToString()}',
                    e.idDepartment = '{AppIdentifiers.idDepartment}'
                {query2}";

        var query3 = @"
                SET DATEFORMAT ymd;
                SELECT e.*
                " + query2;
        
        var result = _repository
            .UpdateDeleteCustom
            (
                query,
                "idEmployees",
                "Employees",
                query3
            );
        
        return result;
    }

    /// <summary>
    /// A null or empty list counts as success. Each entry's result is ANDed in, so one failed write
    /// makes the result false while the remaining entries are still processed.
    /// </summary>
    public bool UpsertEmployeeParameters(Guid idEmployees, IList<KeyValuePair<string, string>> entries)
    {
        if (entries == null || entries.Count == 0) return true;

        var result = true;
        foreach (var entry in entries)
        {
            var name = entry.Key ?? string.Empty;
            var value = entry.Value ?? string.Empty;

            // Names match case-insensitively through LOWER. For example, an existing row
            // "Theme"="dark" and the entry ("theme","dark") find each other, compare equal and
            // cause no write.
            var existing = _repository
                .QueryCustom<EmployeeParameterDto>(
                    @"SELECT TOP 1 *
                          FROM EmployeesParameters
                          WHERE deletedAt IS NULL
                            AND idEmployees = @IdEmployees
                            AND LOWER(name) = LOWER(@Name)",
                    new { IdEmployees = idEmployees, Name = name })
                .FirstOrDefault();

            if (existing != null)
            {
                if (existing.Value != value)
                {
                    existing.Value = value;
                    existing.UpdatedAt = DateTime.Now;
                    result &= _repository.Update(existing);
                }
                continue;
            }

            var dto = new EmployeeParameterDto
            {
                IdEmployees = idEmployees,
                Name = name,
                Value = value,
                CreatedAt = DateTime.Now
            };
            result &= _repository.Insert(dto);
        }

        return result;
    }
}
