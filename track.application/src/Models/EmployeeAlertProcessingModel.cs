/*
 * Groups an alert for one employee with its alert, employee and department name; each object
 * starts as a new empty instance and the name starts empty.
 */
using track.domain.Entities;

namespace track.application.Models;

/// <summary>Resultado de processar alertas de um funcionário.</summary>
public sealed class EmployeeAlertProcessingModel
{
    public EmployeeAlertDto EmployeeAlert { get; set; } = new EmployeeAlertDto();
    public AlertDto Alert { get; set; } = new AlertDto();
    public EmployeeDto Employee { get; set; } = new EmployeeDto();
    public string DepartmentName { get; set; } = string.Empty;
}
