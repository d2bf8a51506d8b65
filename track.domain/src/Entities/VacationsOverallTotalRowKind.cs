/*
 * An enum with no members; any value of it can only come from casting an int.
 */
namespace track.domain.Entities
{
    public enum VacationsOverallTotalRowKind
    {
    }
}
