/*
 * A row of the UsersInDevice table recording, for one device and one employee, which credentials
 * the device holds; the Has fields are ints, not bools.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersInDevice")]
    public class UserInDeviceDto
    {
        [Key]
        public Guid IdUsersInDevice { get; set; }
        public DateTime? DeletedAt { get; set; }
        public int HasBiophoto { get; set; }
        public int HasCard { get; set; }
        public int HasFace { get; set; }
        public int HasFaceVisibleLight { get; set; }
        public int HasFingerPrint { get; set; }
        public int HasPalm { get; set; }
        public int HasPassword { get; set; }
        public Guid Id_Device { get; set; }
        public Guid Id_Employees { get; set; }
        /// <summary>
        /// Id_UsersInDevice is a separate Guid from the key IdUsersInDevice; nothing here keeps the
        /// two equal.
        /// </summary>
        public Guid Id_UsersInDevice { get; set; }
    }
}
