/*
 * A user account row of the Users table: login names, contact fields, a password field and flags
 * that widen or limit what the user sees and may do.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Users")]
    public class UserDto
    {
        [Key]
        public Guid IdUsers { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// AdminApproval is an int and AdminApprovalBool a separate bool; nothing in this class
        /// keeps them in step, so set whichever one the caller reads.
        /// </summary>
        public int AdminApproval { get; set; }
        public bool AdminApprovalBool { get; set; }
        public bool AllowCloseTasks { get; set; }
        public bool AllReasonsAvailable { get; set; }
        public bool AllScalesAvailable { get; set; }
        public bool AllSectorsAvailable { get; set; }
        public bool AutomaticApproval { get; set; }
        public bool ChangePasswordNextLogin { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// IdEmployees and IdVisitors are plain Guids, not nullable, so a user tied to neither
        /// holds Guid.Empty in them.
        /// </summary>
        public Guid IdEmployees { get; set; }
        public Guid IdVisitors { get; set; }
        /// <summary>
        /// Unlike the IsNew of VisitorDto, this IsNew carries no NotMapped attribute.
        /// </summary>
        public bool IsNew { get; set; }
        public string Name { get; set; }
        public bool Need2FA { get; set; }
        public bool NotAppearOnSectorsAddMovements { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public bool ShowAllSectorOnSectorsAddMovements { get; set; }
        public bool ShowAllTasks { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string Username { get; set; }
        public string UsernameAD { get; set; }
    }
}
