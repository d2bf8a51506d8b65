/*
 * Defines flat rows for three portal time reports: a per-employee balance row, a per-employee
 * daily summary row and a custom row. The first two implement IHasEmployeeDisplayInfo and share
 * the same employee id, name, photo URL, department and number fields. The custom row does not
 * implement it and carries its own card, name and area. Nearly every measure is a preformatted
 * string that defaults to empty; only dates, numbers and WeekCalc are typed.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels;

/// <summary>
/// Normal, Extra, Accumulated and the other balances are display strings, so any arithmetic on them
/// must happen before they are set.
/// </summary>
public sealed class PortalReportingBalanceRowViewModel : IHasEmployeeDisplayInfo
{
    public Guid IdEmployee { get; set; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }
    public DateTime? Date { get; set; }
    public string Normal { get; set; } = string.Empty;
    public string Extra { get; set; } = string.Empty;
    public string ExtraNight { get; set; } = string.Empty;
    public string Absence { get; set; } = string.Empty;
    public string Fault { get; set; } = string.Empty;
    public string Difference { get; set; } = string.Empty;
    public string Accumulated { get; set; } = string.Empty;
    public string Details { get; set; } = string.Empty;
}

public sealed class PortalReportingDayResumeRowViewModel : IHasEmployeeDisplayInfo
{
    public Guid IdEmployee { get; set; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }
    public DateTime? Date { get; set; }
    public string WeekDayName { get; set; } = string.Empty;
    public int WeekCalc { get; set; }
    /// <summary>
    /// Movements are five fixed entry/exit pairs, so this row cannot hold a sixth pair without new
    /// fields.
    /// </summary>
    public string MovEntry1 { get; set; } = string.Empty;
    public string MovExit1 { get; set; } = string.Empty;
    public string MovEntry2 { get; set; } = string.Empty;
    public string MovExit2 { get; set; } = string.Empty;
    public string MovEntry3 { get; set; } = string.Empty;
    public string MovExit3 { get; set; } = string.Empty;
    public string MovEntry4 { get; set; } = string.Empty;
    public string MovExit4 { get; set; } = string.Empty;
    public string MovEntry5 { get; set; } = string.Empty;
    public string MovExit5 { get; set; } = string.Empty;
    public string ExpectedHours { get; set; } = string.Empty;
    public string EffectiveHours { get; set; } = string.Empty;
    public string ExtraHours { get; set; } = string.Empty;
    public string Late { get; set; } = string.Empty;
    public string ExtraInfo { get; set; } = string.Empty;
    public string AbsenceInfo { get; set; } = string.Empty;
    /// <summary>
    /// Typed as a string like the other measures, not as a bool.
    /// </summary>
    public string HasErrors { get; set; } = string.Empty;
    public string ScheduleInfo { get; set; } = string.Empty;
    /// <summary>
    /// Kept as a string, separate from the integer Number.
    /// </summary>
    public string RhEmployeeNumber { get; set; } = string.Empty;
}

/// <summary>
/// Does not implement IHasEmployeeDisplayInfo, so it cannot be passed where that interface is
/// required.
/// </summary>
public sealed class PortalReportingSydalorCustomRowViewModel
{
    public int Number { get; set; }
    public DateTime Date { get; set; }
    public string Card { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Area { get; set; } = string.Empty;
    public string Acronym { get; set; } = string.Empty;
    public string Entry { get; set; } = string.Empty;
    public string Exit { get; set; } = string.Empty;
    public string Justification { get; set; } = string.Empty;
    public string Fr { get; set; } = string.Empty;
    public string Vacations { get; set; } = string.Empty;
    public string Proc { get; set; } = string.Empty;
    public string Schedule { get; set; } = string.Empty;
    public string ScheduleEntry { get; set; } = string.Empty;
    public string ScheduleExit { get; set; } = string.Empty;
    public string ScheduleBreak { get; set; } = string.Empty;
    public string ScheduleHours { get; set; } = string.Empty;
}
