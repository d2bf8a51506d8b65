/*
 * Extends Version with three feature flags parsed from strings when the object is built. The
 * version name, limits and app name go to the Version base constructor. Each flag starts false and
 * becomes true only when its string converts to true. Text that cannot be converted leaves the
 * flag false and is logged.
 */
using System;
using track.infrastructure.logging;

namespace track.application.Logic
{
    public class AppPermitions : Version
    {
        private bool _reportGO = false;
        private bool _allRolesAccess = false;
        private bool _elroro = false;

        /// <summary>
        /// Tells if the user has requested Elroro modules
        /// </summary>       

        public bool IsElroro => _elroro;

        /// <summary>
        /// Tells if the user has requested Report GO
        /// </summary>       

        public bool IsReportGO => _reportGO;

        /// <summary>
        /// Tells if the user has permission to access reports for other roles
        /// </summary>
        
        public bool HasAllRolesAccess => _allRolesAccess;

        /// <summary>
        /// The three flag strings sit between versionName and the limits, so callers must keep this
        /// parameter order.
        /// </summary>
        public AppPermitions(string versionName,string elroro, string reportGO, string allRolesAccess, int devicesLimit, int usersLimit, string appName) : base(versionName, devicesLimit, usersLimit, appName)
        {
            LoadElroroPermitions(elroro);
            LoadReportGOPermitions(reportGO);
            LoadAllRolesAccessPermitions(allRolesAccess);
        }

        /// <summary>
        /// Convert.ToBoolean treats null as false without throwing and accepts "true"/"false" in
        /// any case; other text throws FormatException, which lands in the general handler.
        /// </summary>
        private void LoadElroroPermitions(string elroro)
        {
            try
            {
                // Only ever sets true; since each loader runs once from the constructor, a false
                // input simply leaves the initial value.
                if (Convert.ToBoolean(elroro)) { this._elroro = true; }            
            }
            catch (InvalidCastException e)
            {
                this._elroro = false;
                AppLog.Log.Error("LoadElroroPermitions InvalidCast", e);
            }
            catch (Exception ex)
            {
                this._elroro = false;
                AppLog.Log.Error("LoadElroroPermitions", ex);
            }
        }

        /// <summary>
        /// Same parsing and logging rules as LoadElroroPermitions, for the report flag.
        /// </summary>
        private void LoadReportGOPermitions(string reportGO)
        {
            try
            {
                if (Convert.ToBoolean(reportGO)) { this._reportGO = true; }            
            }
            catch (InvalidCastException e)
            {
                this._reportGO = false;
                AppLog.Log.Error("LoadReportGOPermitions InvalidCast", e);
            }
            catch (Exception ex)
            {
                this._reportGO = false;
                AppLog.Log.Error("LoadReportGOPermitions", ex);
            }
        }

        /// <summary>
        /// Same parsing and logging rules as LoadElroroPermitions, for access to other roles'
        /// reports.
        /// </summary>
        private void LoadAllRolesAccessPermitions(string reportAllRoles)
        {
            try
            {
                if (Convert.ToBoolean(reportAllRoles)) { this._allRolesAccess = true; }            
            }
            catch (InvalidCastException e)
            {
                this._allRolesAccess = false;
                AppLog.Log.Error("LoadAllRolesAccessPermitions InvalidCast", e);
            }
            catch (Exception ex)
            {
                this._allRolesAccess = false;
                AppLog.Log.Error("LoadAllRolesAccessPermitions", ex);
            }
        }
    }
}
