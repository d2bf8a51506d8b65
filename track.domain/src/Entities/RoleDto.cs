/*
 * Record with a TableName attribute for Roles: a role's flags, audit text and many independent
 * email and warning switches. Alongside its stored columns it holds NotMapped working state. This
 * state is a Functions map edited through chgFunction, a Guid list whose stored counterpart is the
 * text column StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite, and two
 * aliases: Id over IdRoles and OnlyIsDataBool over OnlyIsData.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Roles")]
    public class RoleDto
    {
        [Key]
        public Guid IdRoles { get; set; }
        public bool AccessControl { get; set; }
        public int AccessRole { get; set; }
        /// <summary>The functions (permissions) of the role as edited in the desktop, with their access flag.</summary>
        [NotMapped]
        public Dictionary<Guid, bool> Functions { get; set; } = new Dictionary<Guid, bool>();

        /// <summary>
        /// Adds or overwrites the entry for idFunction through the indexer, so calling it twice
        /// with the same id keeps only the last flag (true then false leaves false). It throws
        /// NullReferenceException if Functions was later set to null, because the initializer only
        /// covers a fresh instance.
        /// </summary>
        public void chgFunction(Guid idFunction, bool access)
        {
            Functions[idFunction] = access;
        }
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedOn and ModifiedOn are strings, not DateTime, so this class does no date parsing.
        /// </summary>
        public string CreatedOn { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public string Error { get; set; }
        /// <summary>
        /// NotMapped alias for IdRoles, so the key is stored once; setting Id changes IdRoles.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdRoles; } set { IdRoles = value; } }
        public Guid? IdPerson { get; set; }
        /// <summary>The states (sites) the role is told about, as the desktop's roles screen sets them; stored as text in StringIdStates….</summary>
        [NotMapped]
        public List<Guid> IdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite { get; set; } = new List<Guid>();
        public bool IsAdmin { get; set; }
        public bool Manager { get; set; }
        public string ModifiedBy { get; set; }
        public string ModifiedOn { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// OnlyIsDataBool reads this as true only when it is exactly 1, so a stored 2 or -1 reads
        /// as false. Writing through the flag then stores 1 or 0, so such other values do not
        /// survive a round trip.
        /// </summary>
        public int OnlyIsData { get; set; }
        /// <summary>OnlyIsData (stored as 1 or 0) as a flag.</summary>
        [NotMapped]
        public bool OnlyIsDataBool { get => OnlyIsData == 1; set => OnlyIsData = value ? 1 : 0; }
        public bool OnlyTimeRoles { get; set; }
        /// <summary>
        /// These Receive_Email flags and the WarnAbout flags below are separate booleans with no
        /// logic tying them together in this class.
        /// </summary>
        public bool Receive_Email_AccessWithoutAuthorization { get; set; }
        public bool Receive_Email_AutomaticFormJustification { get; set; }
        public bool Receive_Email_BimestralTimeBalance { get; set; }
        public bool Receive_Email_DailyAlertsElapsedTime { get; set; }
        public bool Receive_Email_DailyAlertsTimeBalance { get; set; }
        public bool Receive_Email_DRHSchedulesWithUnknownPlanning { get; set; }
        public bool Receive_Email_EmployeeScheduleHasAssigned { get; set; }
        public bool Receive_Email_EmployeeScheduleNeedsApproval { get; set; }
        public bool Receive_Email_EmployeeScheduleWasApproved { get; set; }
        public bool Receive_Email_EmployeeScheduleWasCancelled { get; set; }
        public bool Receive_Email_EmployeeScheduleWasMovedToAnotherDate { get; set; }
        public bool Receive_Email_EmployeeVacationHasAssigned { get; set; }
        public bool Receive_Email_EmployeeVacationNeedsApproval { get; set; }
        public bool Receive_Email_EmployeeVacationWasApproved { get; set; }
        public bool Receive_Email_EmployeeVacationWasCancelled { get; set; }
        public bool Receive_Email_EmployeeVacationWasMovedToAnotherDate { get; set; }
        public bool Receive_Email_IllnessCertEmail { get; set; }
        public bool Receive_Email_IncompleteJustifications { get; set; }
        public bool Receive_Email_JustificationsWithDocuments { get; set; }
        public bool Receive_Email_ScheduleRequest { get; set; }
        public bool Receive_Email_SitesAlerts_RegisterNAccess { get; set; }
        public bool Receive_Email_SitesAlerts_RegisterNTA { get; set; }
        public bool Receive_Email_VacationRequest { get; set; }
        public string StringEmailsToSendEmail { get; set; }
        /// <summary>
        /// Stored text counterpart of the NotMapped Guid list. This class does not keep the two in
        /// step, so a caller that persists the list must fill this string first, and must parse it
        /// back to rebuild the list.
        /// </summary>
        public string StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite { get; set; }
        public bool System { get; set; }
        public int TimeRole { get; set; }
        public bool UsedInEmailNotifications { get; set; }
        public bool UseOnlyEmailFromSelectedUser { get; set; }
        public bool WarnAboutAccessControl_Register { get; set; }
        public bool WarnAboutAutomaticFormJustification { get; set; }
        public bool WarnAboutBimestralBalance { get; set; }
        public bool WarnAboutFlexibleJustification { get; set; }
        public bool WarnAboutIllnessCertificate { get; set; }
        public bool WarnAboutIncompleteJustifications { get; set; }
        public bool WarnAboutJustificationsWithDocuments { get; set; }
        public bool WarnAboutLatePeersEvaluation { get; set; }
        public bool WarnAboutMeetingProposal { get; set; }
        public bool WarnAboutOnlineTrainingStart { get; set; }
        public bool WarnAboutScheduleRequest { get; set; }
        public bool WarnAboutSchedulesWithUnknownPlanning { get; set; }
        public bool WarnAboutSitesAlerts_RegisterNAccess { get; set; }
        public bool WarnAboutSitesAlerts_RegisterNTA { get; set; }
        public bool WarnAboutSuggestions { get; set; }
        public bool WarnAboutTrainingEnd { get; set; }
        public bool WarnAboutVacationRequest { get; set; }
        public bool WarnSchedOutsideGuestsVisits { get; set; }
    }
}
