/*
 * A password change request of one user, in the UsersPasswordRequestChange table, with its
 * nullable creation time and whether the password was since changed.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersPasswordRequestChange")]
    public class UserPasswordRequestChangeDto
    {
        [Key]
        public Guid IdUsersPasswordRequestChange { get; set; }
        public DateTime? CreatedAt { get; set; }
        public Guid IdUsers { get; set; }
        public bool PasswordChanged { get; set; }
    }
}
