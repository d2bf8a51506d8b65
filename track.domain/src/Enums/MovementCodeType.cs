/*
 * Has the single member Work, which is the default value 0.
 */
namespace track.domain.Enums
{
    public enum MovementCodeType
    {
        Work
    }
}
