/*
 * Record with a TableName attribute for RfidCards: a card's number in several forms, facility
 * code, balance as text, conversion mode, custom id and device type, plus an optional card
 * profile.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("RfidCards")]
    public class RfidCardDto
    {
        [Key]
        public Guid IdRfidCards { get; set; }
        public bool Active { get; set; }
        public string Balance { get; set; }
        public int ConversionMode { get; set; }
        public int CustomID { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DesfireInput { get; set; }
        public string FacilityCode { get; set; }
        /// <summary>
        /// Nullable, so a card can have no profile, while IdDevicesType is a non-nullable Guid.
        /// </summary>
        public Guid? IdCardProfile { get; set; }
        public Guid IdDevicesType { get; set; }
        public string Number { get; set; }
        public string NumberIntegration { get; set; }
        public string OriginalNumber { get; set; }
    }
}
