/*
 * Holds one ManualSMSResponses row, tied to a sent message through IdManualSMS, with the number,
 * text and receipt date.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ManualSMSResponses")]
    public class ManualSmsResponseDto
    {
        [Key]
        public Guid IdManualSMSResponses { get; set; }
        /// <summary>
        /// DateReceived starts from AppConstants.GetMinimunDate() per instance.
        /// </summary>
        public DateTime DateReceived { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdManualSMS { get; set; }
        public string Message { get; set; }
        public string Number { get; set; }
    }
}
