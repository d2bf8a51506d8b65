/*
 * Names two core operations: AddNewScheduleWork is 0 and ExecuteAddNewScheduleWork is 1.
 */
namespace track.domain.Enums
{
    public enum CoreOperation
    {
        AddNewScheduleWork,
        ExecuteAddNewScheduleWork
    }
}
