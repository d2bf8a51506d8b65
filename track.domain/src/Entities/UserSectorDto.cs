/*
 * A row linking one user to one sector by their ids, tagged with the UsersSectors table.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersSectors")]
    public class UserSectorDto
    {
        [Key]
        public Guid IdUsersSectors { get; set; }
        public Guid IdSectors { get; set; }
        public Guid IdUsers { get; set; }
    }
}
