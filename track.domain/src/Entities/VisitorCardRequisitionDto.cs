/*
 * A card handed to a visitor, in the VisitorCardRequisition table: card and original numbers, a
 * balance kept as a string, card profile and device type, and the requisition, expiry and return
 * dates.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("VisitorCardRequisition")]
    public class VisitorCardRequisitionDto
    {
        [Key]
        public Guid IdVisitorCardRequisition { get; set; }
        public string Balance { get; set; }
        public string CardNumber { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// ExpiringDate and RequisitionDate are not nullable and start at
        /// AppConstants.GetMinimunDate() until set, while ReturnDate alone is nullable.
        /// </summary>
        public DateTime ExpiringDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdCardProfile { get; set; }
        public Guid IdDevicesType { get; set; }
        public Guid IdVisitor { get; set; }
        public string OriginalNumber { get; set; }
        public DateTime RequisitionDate { get; set; } = AppConstants.GetMinimunDate();
        // Empty until the card is returned (VisitorRepository.GetVisitorUnreturnedCard reads unreturned cards by it).
        public DateTime? ReturnDate { get; set; }
    }
}
