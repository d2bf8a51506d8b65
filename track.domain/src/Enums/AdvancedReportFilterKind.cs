/*
 * Declares no members, so any value of it comes from a cast.
 */
namespace track.domain.Enums
{
    public enum AdvancedReportFilterKind
    {
    }
}
