/*
 * Holds one row of the CanteenMovement table: a dated canteen movement of an employee, whose kind
 * is held as text. Its key IdCanteenMovement is a different field from IdCanteenMovements.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("CanteenMovement")]
    public class CanteenMovementDto
    {
        [Key]
        public Guid IdCanteenMovement { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdCanteenMovements { get; set; }
        public Guid IdEmployees { get; set; }
        public string TypeMovement { get; set; }
    }
}
