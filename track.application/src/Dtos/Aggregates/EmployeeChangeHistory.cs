/*
 * Holds one row of an employee's change history: the employee's number, name and department, a
 * related employee's number and name, a start date, an optional end date and a type text.
 */
using System;
using track.resources.Resources.Localization;

namespace track.application.Dtos.Aggregates;

public class EmployeeChangeHistory
{
    public Int32 Number { get; set; }
    public String Name { get; set; }
    public String Department { get; set; }
    public Int32 RelatedNumber { get; set; }
    public String RelatedName { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public String Type { get; set; }
}
