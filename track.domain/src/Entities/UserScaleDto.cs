/*
 * Links one user to one scales service in the UsersScales table; its key is named plainly Id.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersScales")]
    public class UserScaleDto
    {
        [Key]
        public Guid Id { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public Guid IdUsers { get; set; }
    }
}
