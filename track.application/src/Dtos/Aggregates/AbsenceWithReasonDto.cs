using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

/// <summary>
/// An absence with its reason. The absence fields read and write through to Absence; the reason
/// fields read from Reason and are empty while it is null. Absence starts as a new instance, so the
/// pass-through members work on a freshly created object. The employee's display fields are
/// merged in by the pages that list it.
/// </summary>
public class AbsenceWithReasonDto : IHasEmployeeDisplayInfo
{
    public AbsenceDto Absence { get; set; } = new AbsenceDto();
    public ReasonDto Reason { get; set; }
    public int JustificationsCount { get; set; }

    public Guid IdAbsences { get => Absence.IdAbsences; set => Absence.IdAbsences = value; }
    public Guid IdEmployee { get => Absence.IdEmployees; set => Absence.IdEmployees = value; }
    public DateTime StartDate { get => Absence.StartDate; set => Absence.StartDate = value; }
    public DateTime EndDate { get => Absence.EndDate; set => Absence.EndDate = value; }
    public int Hours { get => Absence.Hours; set => Absence.Hours = value; }
    public int Minutes { get => Absence.Minutes; set => Absence.Minutes = value; }
    public string Justify { get => Absence.Justify; set => Absence.Justify = value; }

    public Guid IdReasons => Reason?.IdReasons ?? Absence.Reason;
    public string ReasonCode => Reason?.Code;
    public string ReasonName => Reason?.Name;
    public string Abbreviation => Reason?.Abbreviation;

    public int Number { get; set; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
}
