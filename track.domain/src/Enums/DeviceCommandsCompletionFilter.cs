/*
 * Filters device commands: All is 0, OnlyPending 1 and OnlyDone 2.
 */
namespace track.domain.Enums
{
    public enum DeviceCommandsCompletionFilter
    {
        All,
        OnlyPending,
        OnlyDone
    }
}
