/*
 * Tagged for the EmployeesQRCode table, this class stores a generated QR code image for an
 * employee as bytes, with a name and generation time.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesQRCode")]
    public class EmployeeQRCodeDto
    {
        [Key]
        public Guid IdEmployeesQRCode { get; set; }
        /// <summary>
        /// No initializer, so an unset value is default(DateTime), unlike siblings that start at
        /// GetMinimunDate.
        /// </summary>
        public DateTime GenerationDate { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// Raw image bytes; null when unset.
        /// </summary>
        public byte[] ImageBytes { get; set; }
        public string ImageName { get; set; }
    }
}
