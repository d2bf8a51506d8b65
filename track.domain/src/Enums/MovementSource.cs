/*
 * Only NONE has an explicit value, so each later member is one more than the member above it,
 * running from Normal at 1 to OnlineSupportOfflineApplicationPayroll at 38.
 */
namespace track.domain.Enums
{
    /// <summary>
    /// Where a movement (clocking) came from; stored as its number in Moviments.movementSource.
    /// </summary>
    public enum MovementSource
    {
        NONE = 0,
        /// <summary>
        /// Because the number is what gets stored, inserting, removing or reordering a member
        /// shifts the value of every member below it; new members belong at the end.
        /// </summary>
        Normal,
        Manual,
        ManualCreatedMovement,
        Timeclock,
        Computer,
        Portal,
        PortalRequest,
        WebLogin,
        /// <summary>
        /// App (9), Application (10) and MobileApplication (11) are separate values, and a stored
        /// row tells them apart only by its number.
        /// </summary>
        App,
        Application,
        MobileApplication,
        TimetrackMobile,
        ZenvoLin,
        AutomaticExit,
        AutomaticInOuts,
        SystemAutomaticMovement,
        ByAutomaticClosureProcess,
        COREAsync,
        DeviceCommunicationOffline,
        DeviceCommunicationOfflineMobilePayroll,
        DeviceCommunicationOfflinePayroll,
        FaultJustificationInManual,
        FaultJustificationInManualPayroll,
        FaultJustificationInMobile,
        ManualAutomaticApproval,
        ManualAutomaticApprovalMobile,
        MobileApplicationPayroll,
        MobileAutomaticApprovalManager,
        MobilePayrollAutomaticApproval,
        MobilePayrollAutomaticApprovalManager,
        MobilePayrollAutomaticApprovalMobile,
        OnlineSupportOfflineApplication,
        OnlineSupportOfflineApplicationManual,
        OnlineSupportOfflineApplicationManualPayroll,
        OnlineSupportOfflineApplicationManualPayrollMobile,
        OnlineSupportOfflineApplicationMobile,
        OnlineSupportOfflineApplicationMobilePayroll,
        OnlineSupportOfflineApplicationPayroll
    }
}
