/*
 * Holds one ManualSMS row: who sent it, who received it, the number, the text, and the send,
 * confirmation and deletion dates.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ManualSMS")]
    public class ManualSmsDto
    {
        [Key]
        public Guid IdManualSMS { get; set; }
        public DateTime? DateConfirmation { get; set; }
        /// <summary>
        /// DateSend is filled from AppConstants.GetMinimunDate() per instance, while
        /// DateConfirmation stays null until set.
        /// </summary>
        public DateTime DateSend { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployeesWhoReceived { get; set; }
        public Guid IdEmployeesWhoSent { get; set; }
        public string Message { get; set; }
        public string Number { get; set; }
    }
}
