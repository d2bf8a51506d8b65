/*
 * Presents a user and its role as one flat grid row for user lists. Almost every property reads
 * and writes straight through to the wrapped User or Role object, so edits on the row change those
 * objects. The employee display fields (Number, Name, PhotoUrl, DepartmentName) are the exception:
 * they live on the row itself and are filled apart from User.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;
using track.domain.Helpers;
using System.ComponentModel.DataAnnotations;
namespace track.application.ViewModels
{
    public class UserListViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// User has no initializer, so it must be assigned before any user-backed property is
        /// touched; otherwise the access throws NullReferenceException.
        /// </summary>
        public UserDto User { get; set; }
        /// <summary>
        /// The same rule holds for Role, which only IdRoles uses.
        /// </summary>
        public RoleDto Role { get; set; }
        public Guid IdRoles
        {
            get
            {
                return Role.IdRoles;
            }

            set
            {
                Role.IdRoles = value;
            }
        }

        /// <summary>
        /// Marked as the key, so the row's identity is the wrapped user's id.
        /// </summary>
        [Key]
        public Guid IdUsers
        {
            get
            {
                return User.IdUsers;
            }
            set
            {
                User.IdUsers = value;
            }
        }

        /// <summary>
        /// Satisfies IHasEmployeeDisplayInfo by mapping onto User.IdEmployees, so the employee link
        /// is the user's own field.
        /// </summary>
        public Guid IdEmployee
        {
            get
            {
                return User.IdEmployees;
            }
            set
            {
                User.IdEmployees = value;
            }
        }
       
        public string Username
        {
            get
            {
                return User.Username;
            }
            set
            {
                User.Username = value;
            }
        }
        public string UsernameAD
        {
            get
            {
                return User.UsernameAD;
            }

            set
            {
                User.UsernameAD = value;
            }
        }

        /// <summary>
        /// Active and the flags below it are pure pass-throughs with no defaults of their own;
        /// their values are whatever User holds.
        /// </summary>
        public bool Active
        {
            get
            {
                return User.Active;
            }
            set
            {
                User.Active = value;
            }
        }
        
        public bool AutomaticApproval
        {
            get
            {
                return User.AutomaticApproval;
            }
            set
            {
                User.AutomaticApproval = value;
            }
        }
        
        public bool ChangePasswordNextLogin
        {
            get
            {
                return User.ChangePasswordNextLogin;
            }
            set
            {
                User.ChangePasswordNextLogin = value;
            }
        }
        /// <summary>
        /// Raw integer flag; AdminApprovalBool below is the boolean view of it.
        /// </summary>
        public int AdminApproval
        {
            get
            {
                return User.AdminApproval;
            }
            set
            {
                User.AdminApproval = value;
            }
        }
        /// <summary>
        /// The getter reads -1 as false before any other conversion, and any other value goes
        /// through Conversions.GetBool with true as its second argument. The setter stores 1 for
        /// true and 0 for false. A stored -1 therefore reads as false and becomes 0 once the
        /// boolean is written back.
        /// </summary>
        public bool AdminApprovalBool
        {
            get
            {
                return AdminApproval == -1 ? false : Conversions.GetBool(AdminApproval, true);
            }
            set
            {
                AdminApproval = Convert.ToBoolean(value) ? 1 : 0;
            }
        }
        public bool Need2FA
        {
            get
            {
                return User.Need2FA;
            }
            set
            {
                User.Need2FA = value;
            }
        }
        
        public bool AllReasonsAvailable
        {
            get
            {
                return User.AllReasonsAvailable;
            }
            set
            {
                User.AllReasonsAvailable = value;
            }
        }
        
        public bool AllSectorsAvailable
        {
            get
            {
                return User.AllSectorsAvailable;
            }
            set
            {
                User.AllSectorsAvailable = value;
            }
        }
       
        public bool AllowCloseTasks
        {
            get
            {
                return User.AllowCloseTasks;
            }
            set
            {
                User.AllowCloseTasks = value;
            }
        }
        
        public bool AllScalesAvailable
        {
            get
            {
                return User.AllScalesAvailable;
            }
            set
            {
                User.AllScalesAvailable = value;
            }
        }
        
        public bool ShowAllTasks
        {
            get
            {
                return User.ShowAllTasks;
            }
            set
            {
                User.ShowAllTasks = value;
            }
        }
        
        public bool ShowAllSectorOnSectorsAddMovements
        {
            get
            {
                return User.ShowAllSectorOnSectorsAddMovements;
            }
            set
            {
                User.ShowAllSectorOnSectorsAddMovements = value;
            }
        }
        
        public bool NotAppearOnSectorsAddMovements
        {
            get
            {
                return User.NotAppearOnSectorsAddMovements;
            }
            set
            {
                User.NotAppearOnSectorsAddMovements = value;
            }
        }

        /// <summary>
        /// Not backed by User: these four display fields are held on the row and must be filled by
        /// whoever builds it.
        /// </summary>
        public int Number { get; set; }

        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
