/*
 * Declares only one absence status, Approved, with the value 1.
 */
namespace track.domain.Entities
{
    public enum AbsenceStatus
    {
        Approved = 1
    }
}
