/*
 * Holds a flat employee row; EmployeeDetailsDto.EmployeeReportList fills one from its employee and
 * department.
 */
using System;

namespace track.application.Dtos.Aggregates;

public class EmployeeReportDto
{
    public Guid IdEmployees { get; set; }
    public Guid IdDepartment { get; set; }
    public int Number { get; set; }
    public string Name { get; set; }
    public string RhEmployeeNumber { get; set; }
    public string DepartmentName { get; set; }
}
