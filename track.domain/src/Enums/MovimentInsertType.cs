/*
 * Manual is 1 and App is 2; no member stands for 0.
 */
namespace track.domain.Enums
{
    public enum MovimentInsertType
    {
        Manual = 1,
        App = 2
    }
}
