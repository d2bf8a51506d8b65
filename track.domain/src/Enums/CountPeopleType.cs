/*
 * Has the single member People, which is the default value 0.
 */
namespace track.domain.Enums
{
    public enum CountPeopleType
    {
        People
    }
}
