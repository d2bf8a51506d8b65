/*
 * Tagged for the EmployeesPicture table, this class stores one employee image as raw bytes with
 * its file name.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesPicture")]
    public class EmployeePictureDto
    {
        [Key]
        public Guid IdEmployeesPicture { get; set; }
        /// <summary>
        /// Singular IdEmployee here, where several sibling classes use IdEmployees.
        /// </summary>
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// Raw bytes with no size limit or format check here; null when unset.
        /// </summary>
        public byte[] ImageBytes { get; set; }
        public string ImageName { get; set; }
    }
}
