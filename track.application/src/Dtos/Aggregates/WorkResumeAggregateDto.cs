/*
 * Gathers one work summary with its movements, work information, employee, department, schedule,
 * absences, hour package summary, vacations and extra hours. Each property starts as a new empty
 * object or list, so readers need no null checks unless a caller assigns null.
 */
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class WorkResumeAggregateDto
{
    public WorkResumeDto WorkResume { get; set; } = new WorkResumeDto();

    public List<MovementDto> Moviments { get; set; } = new List<MovementDto>();

    public WorkInformationDto WorkInformation { get; set; } = new WorkInformationDto();

    public EmployeeDto Employee { get; set; } = new EmployeeDto();

    public DepartmentDto Department { get; set; } = new DepartmentDto();

    public ScheduleDto Schedule { get; set; } = new ScheduleDto();

    public List<AbsenceWithReasonDto> Absences { get; set; } = new List<AbsenceWithReasonDto>();

    public HourPackageResumeDto HoursPackageResume { get; set; } = new HourPackageResumeDto();

    public List<VacationDto> Vacations { get; set; } = new List<VacationDto>();

    public List<WorkResumeExtraHourDto> WorkResumeExtraHours { get; set; } = new List<WorkResumeExtraHourDto>();
}
