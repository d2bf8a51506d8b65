/*
 * A row linking one user to one device by their ids, tagged with the UsersDevices table.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersDevices")]
    public class UserDeviceDto
    {
        [Key]
        public Guid IdUsersDevices { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdUsers { get; set; }
    }
}
