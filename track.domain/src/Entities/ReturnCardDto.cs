/*
 * Plain holder of a visitor, a card requisition and a card number.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ReturnCardDto
    {
        public Guid IdVisitor { get; set; }
        public Guid IdVisitorCardRequisition { get; set; }
        public string Number { get; set; }
    }
}
