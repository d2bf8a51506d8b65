/*
 * Holds one ExtraHours record, keyed by IdExtraHours. It ties an employee (IdEmployees) and an
 * extra-hours type to a day, a process date and three quantity values, with a manual flag and a
 * nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ExtraHours")]
    public class ExtraHourDto
    {
        [Key]
        public Guid IdExtraHours { get; set; }
        /// <summary>
        /// Both dates are set from AppConstants.GetMinimunDate() each time an instance is built,
        /// before any object initializer runs.
        /// </summary>
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateOfProccess { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public decimal EffectiveQuantity { get; set; }
        public Guid IdEmployees { get; set; }
        public bool IsManual { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        /// <summary>
        /// This id is nullable, unlike IdTypeExtraHours, so a record may carry no per-country type.
        /// </summary>
        public Guid? IdTypeExtraHoursByCountry { get; set; }
        public decimal Quantity { get; set; }
        public double QuantityDouble { get; set; }
    }
}
