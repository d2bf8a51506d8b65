using System;

namespace track.application.Dtos.Aggregates;

/// <summary>What the desktop's organisation trees read of an employee (AppUtils): its department, abbreviation and id, from the employee.</summary>
public partial class EmployeeAggregateDto
{
    /// <summary>The department the employee is listed under in a department tree.</summary>
    public Guid IdScalesDepartment => Employee?.IdDepartment ?? Guid.Empty;

    public string? Abbreviation => Employee?.Abbreviation;

    /// <summary>The employee's id, as the trees set it on the employee's node.</summary>
    public Guid IdEmployee => IdEmployees;
}
