using System;
using System.Collections.Generic;

namespace track.application.Dtos.Aggregates;

/// <summary>
/// One employee with the profile assigned to each date.
/// </summary>
public class EmployeeProfileSchedulesDto
{
    public Guid IdEmployees { get; set; }
    public int Number { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// Contém as datas e o turno do colaborador [DateTime, IdProfile]
    /// </summary>
    public Dictionary<DateTime, Guid> Schedule { get; set; } = new Dictionary<DateTime, Guid>();
}
