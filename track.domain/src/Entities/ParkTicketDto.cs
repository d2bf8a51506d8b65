/*
 * Holds one ParkTickets row: a ticket issued by a device, with integer AlreadyEnter and
 * AlreadyExit values, an optional tariff, and payment fields that stay null until set.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ParkTickets")]
    public class ParkTicketDto
    {
        [Key]
        public Guid IdParkTickets { get; set; }
        public int AlreadyEnter { get; set; }
        public int AlreadyExit { get; set; }
        public decimal? AmountPaid { get; set; }
        public Guid IdDevices { get; set; }
        public Guid? IdParkingTariffs { get; set; }
        /// <summary>
        /// IssuedAt starts at AppConstants.GetMinimunDate() until a value is assigned.
        /// </summary>
        public DateTime IssuedAt { get; set; } = AppConstants.GetMinimunDate();
        public int? NPedido { get; set; }
        public DateTime? PaidAt { get; set; }
        public string PaidDocumentId { get; set; }
        public string PosArticleCode { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
