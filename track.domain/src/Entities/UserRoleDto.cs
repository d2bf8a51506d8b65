/*
 * A row linking a user to a role in the UsersRoles table; it carries both IdUsers and Users_Id as
 * separate Guids.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersRoles")]
    public class UserRoleDto
    {
        [Key]
        public Guid IdUsersRoles { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdRoles { get; set; }
        public Guid IdUsers { get; set; }
        public Guid Users_Id { get; set; }
    }
}
