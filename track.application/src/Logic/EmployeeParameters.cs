/*
 * Builds an employee's settings object in two layers and writes it back as name/value rows.
 * GetEmployeeParameters copies each readable and writable setting from the general parameters,
 * matching names regardless of case. It then lays the employee's stored rows over them and finally
 * takes HoursPackage from the employee record. SaveEmployeeParameters walks the same property
 * list, so a property added to EmployeeParameterSettings is loaded and saved without further code.
 * The new object is assigned only after it is fully built, so an exception midway leaves the
 * previous settings in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Logic
{
    /// <summary>
    /// An employee's own settings: each starts as the general setting of the same name
    /// (Parameters.ParametersDto) and is overridden by the employee's row of that name in the
    /// EmployeesParameters table.
    /// </summary>
    public class EmployeeParameters
    {
        /// <summary>
        /// Supplies the general parameters and the CrudService that reads and writes the employee's
        /// rows.
        /// </summary>
        private readonly ILogicContext _logic;

        public EmployeeParameters(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Never null: it starts as a default instance, and every load replaces it with a whole new
        /// object.
        /// </summary>
        public EmployeeParameterSettings EmployeeParametersDto { get; private set; } = new EmployeeParameterSettings();

        public void GetEmployeeParameters(EmployeeDto employee)
        {
            var settings = new EmployeeParameterSettings();
            // If Parameters or its ParametersDto is missing, general is null and the first layer
            // keeps the defaults of EmployeeParameterSettings.
            var general = _logic.Parameters?.ParametersDto;
            foreach (var property in WritableProperties())
            {
                // A general property whose type cannot be assigned to the setting's type is
                // skipped, so an int value never lands in a bool setting.
                var source = general?.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (source != null && property.PropertyType.IsAssignableFrom(source.PropertyType))
                    property.SetValue(settings, source.GetValue(general));
            }

            if (employee != null)
            {
                // Rows whose name matches no setting, or whose text TryConvertParameterValue
                // rejects, are ignored, so those settings keep their general value. When two rows
                // share a name, the later one in the list wins.
                foreach (var row in LoadRows(employee.IdEmployees))
                {
                    var property = WritableProperties().FirstOrDefault(p => string.Equals(p.Name, row.Name, StringComparison.OrdinalIgnoreCase));
                    if (property != null && Parameters.TryConvertParameterValue(row.Value, property.PropertyType, out var value))
                        property.SetValue(settings, value);
                }
                // Whether the employee uses the hour bank is the employee's own flag (EmployeeDetails, PanelParameters).
                settings.HoursPackage = employee.HoursPackage == 1;
            }

            EmployeeParametersDto = settings;
        }

        public void LoadParameters(EmployeeParameterSettings employeeParametersDto)
        {
            // A null argument gives default settings rather than null.
            EmployeeParametersDto = employeeParametersDto ?? new EmployeeParameterSettings();
        }

        /// <summary>
        /// Writes every setting as the employee's row of its name: changed values are updated and
        /// missing rows added.
        /// </summary>
        public void SaveEmployeeParameters(EmployeeDto employee)
        {
            // Without an employee there is no key for the rows, so nothing is written.
            if (employee == null)
                return;

            // Keys ignore case and a null name becomes the empty key. When several rows share a
            // name, only the first is compared and updated; the others stay as they are.
            var rows = LoadRows(employee.IdEmployees)
                .GroupBy(r => r.Name ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            // One timestamp is shared by every row written in this call.
            var now = DateTime.Now;

            foreach (var property in WritableProperties())
            {
                // Values are compared in the text form FormatParameterValueForSql gives, so a row
                // is written only when that text changes.
                var value = Parameters.FormatParameterValueForSql(property.GetValue(EmployeeParametersDto), property.PropertyType);
                if (rows.TryGetValue(property.Name, out var row))
                {
                    if (row.Value == value)
                        continue;

                    row.Value = value;
                    row.UpdatedAt = now;
                    _logic.CrudService.Update(row);
                }
                else
                {
                    _logic.CrudService.Add(new EmployeeParameterDto
                    {
                        IdEmployeesParameters = Guid.NewGuid(),
                        IdEmployees = employee.IdEmployees,
                        Name = property.Name,
                        Value = value,
                        CreatedAt = now,
                        UpdatedAt = now
                    });
                }
            }
        }

        /// <summary>
        /// A null result from GetByColumn counts as no rows.
        /// </summary>
        private List<EmployeeParameterDto> LoadRows(Guid idEmployees)
        {
            return _logic.CrudService.GetByColumn<EmployeeParameterDto>(idEmployees, nameof(EmployeeParameterDto.IdEmployees))
                ?? new List<EmployeeParameterDto>();
        }

        /// <summary>
        /// Indexers are excluded because GetValue and SetValue would need index arguments for them.
        /// </summary>
        private static IEnumerable<PropertyInfo> WritableProperties()
        {
            return typeof(EmployeeParameterSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);
        }
    }
}
