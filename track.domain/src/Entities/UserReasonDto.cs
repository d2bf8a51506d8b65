/*
 * A row linking one user to one reason by their ids, tagged with the UsersReasons table.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersReasons")]
    public class UserReasonDto
    {
        [Key]
        public Guid IdUsersReasons { get; set; }
        public Guid IdReasons { get; set; }
        public Guid IdUsers { get; set; }
    }
}
