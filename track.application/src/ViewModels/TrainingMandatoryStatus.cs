/*
 * Lists the states a mandatory training can be in for an employee.
 */
namespace track.application.ViewModels
{
    public enum TrainingMandatoryStatus
    {
        NoTraining,
        UpToDate,
        ExpiringSoon,
        Due,
        Expired
    }
}
