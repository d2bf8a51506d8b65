using System;
using System.Collections.Generic;

namespace track.application.Dtos.Aggregates;

/// <summary>
/// What the desktop's per-day clocking report (ReportSYDALORCustomExcel) reads of an employee: its id
/// and card, the zone that validates it, its schedule of each day and its entry and exit clockings.
/// </summary>
public partial class EmployeeAggregateDto
{
    public Guid Id => IdEmployees;

    public string? Card { get; set; }

    public EmployeeZoneValidationDto? ZoneValidation { get; set; }

    public List<EmployeeDailyScheduleDto> WorkSchedulesDaily { get; set; } = new();

    public List<EmployeeClockingDto> TimesIn { get; set; } = new();

    public List<EmployeeClockingDto> TimesOut { get; set; } = new();
}

/// <summary>The zone an employee's clockings are validated in: its name and acronym.</summary>
public class EmployeeZoneValidationDto
{
    public string? Name { get; set; }

    public string? Sigla { get; set; }
}

/// <summary>An employee's schedule of a day: the day, its name, entry and exit hours ("HH:mm") and its break in minutes.</summary>
public class EmployeeDailyScheduleDto
{
    public DateTime Date { get; set; }

    public string? Name { get; set; }

    public string? Start { get; set; }

    public string? Stop { get; set; }

    public int CanExceed { get; set; }
}

/// <summary>A clocking of an employee: its day and time; End and Rejected as the report marks them.</summary>
public class EmployeeClockingDto
{
    public DateTime Date { get; set; }

    public DateTime? Time { get; set; }

    public DateTime? End { get; set; }

    public bool Rejected { get; set; }
}
