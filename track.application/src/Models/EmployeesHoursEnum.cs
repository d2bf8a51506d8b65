namespace track.application.Models;

/// <summary>
/// What an hours export holds: the export page offers all (0), extra hours only (1) and
/// absences only (2).
/// </summary>
public enum EmployeesHoursEnum
{
    OnlyExtraHours = 1,
    OnlyAbsencesHours = 2
}
