/*
 * The kinds of a vacation calendar day, three with half-day forms; values run from Absence = 0 to
 * MarkedHalfDay = 7.
 */
namespace track.domain.Entities
{
    public enum VacationCalendarDayKind
    {
        Absence,
        Approved,
        ApprovedHalfDay,
        Holiday,
        InApproval,
        InApprovalHalfDay,
        Marked,
        MarkedHalfDay
    }
}
