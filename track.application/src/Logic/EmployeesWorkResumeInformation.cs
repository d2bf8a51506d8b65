/*
 * Groups one employee's data for a work summary: the employee, parameter settings, schedules keyed
 * by date, and lists of absences, vacations, movements, work resumes and contingents; it holds
 * only settable properties and no logic.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain.Entities;

namespace track.application.Logic
{
    public class EmployeesWorkResumeInformation
    {
        public EmployeeDto Employee { get; set; }
        public EmployeeParameterSettings EmployeeParameters { get; set; }
        public Dictionary<DateTime, ScheduleDto> SchedulesDictionary { get; set; }
        public List<AbsenceWithReasonDto> AbsencesList { get; set; }
        public List<VacationDto> VacationsList { get; set; }
        public List<MovementDto> MovementsList { get; set; }
        public List<WorkResumeDto> WorkResumesList { get; set; }
        public List<EmployeeContingentDto> EmployeeContingentList { get; set; }
    }
}
