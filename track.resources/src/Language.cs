/*
 * Gives localized strings from the Language resources. A ResourceManager created on first use
 * reads the embedded resources, Culture picks the language, and GetString falls back to the key
 * itself when no text is found. Each named property passes its own name as the key, so callers get
 * the translated text or, failing that, the key name.
 */
using System;
using System.Globalization;
using System.Resources;

namespace track.resources
{
    /// <summary>
    /// Texts of the desktop's integration forms (Language.resx), read by name or by key.
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// Cached manager, created on the first read of ResourceManager and reused by every later
        /// lookup.
        /// </summary>
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the embedded resource name in this assembly, or
                    // lookups throw MissingManifestResourceException.
                    resourceMan = new ResourceManager("track.resources.Language", typeof(Language).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// When left null, ResourceManager uses the thread's current UI culture for the lookup.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// The text of a key in the current culture; a key with no text is returned as it is.
        /// </summary>
        public static string GetString(string key)
        {
            // For example, an unknown key "cmnFoo" returns "cmnFoo", so a missing text shows its
            // key instead of null.
            return ResourceManager.GetString(key, Culture) ?? key;
        }

        /// <summary>
        /// The folder of the running program, where its lib folder lies.
        /// </summary>
        public static string GetAppPath()
        {
            // Trailing separators are trimmed, so a base directory of C:\app\ becomes C:\app and
            // callers can append their own separator.
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// nameof makes each property's name its resource key, so renaming a property changes the
        /// key it reads, and the name must match the resx entry.
        /// </summary>
        public static string ApiSGM_date_format => GetString(nameof(ApiSGM_date_format));
        public static string cmnCaption => GetString(nameof(cmnCaption));
        public static string cmnCode => GetString(nameof(cmnCode));
        public static string cmnDate => GetString(nameof(cmnDate));
        public static string cmnDepartment => GetString(nameof(cmnDepartment));
        public static string cmnDepartmentAD => GetString(nameof(cmnDepartmentAD));
        public static string cmnDescription => GetString(nameof(cmnDescription));
        public static string cmnExportToExcel => GetString(nameof(cmnExportToExcel));
        public static string cmnExtraHours => GetString(nameof(cmnExtraHours));
        public static string cmnFactor => GetString(nameof(cmnFactor));
        public static string cmnId => GetString(nameof(cmnId));
        public static string cmnIntegration => GetString(nameof(cmnIntegration));
        public static string cmnName => GetString(nameof(cmnName));
        public static string cmnNumber => GetString(nameof(cmnNumber));
        public static string cmnQuantity => GetString(nameof(cmnQuantity));
        public static string cmnRefresh => GetString(nameof(cmnRefresh));
        public static string cmnSearchNow => GetString(nameof(cmnSearchNow));
        public static string cmnStartDate => GetString(nameof(cmnStartDate));
        public static string cmnStopDate => GetString(nameof(cmnStopDate));
        public static string cmnTaskManagement => GetString(nameof(cmnTaskManagement));
        public static string cmnTypesOfExtraHours => GetString(nameof(cmnTypesOfExtraHours));
        public static string ExportCode => GetString(nameof(ExportCode));
        public static string mnuExtraHours => GetString(nameof(mnuExtraHours));
        public static string mnuPrimaveraTaskManagmnet => GetString(nameof(mnuPrimaveraTaskManagmnet));
        public static string mnuShifts => GetString(nameof(mnuShifts));
        public static string msgConfirmBeforeDelete => GetString(nameof(msgConfirmBeforeDelete));
        public static string msgErro => GetString(nameof(msgErro));
        public static string msgItDoesntHavePermissionToSyncData => GetString(nameof(msgItDoesntHavePermissionToSyncData));
        public static string msgYouNeedToSelectOneEmployeeAtLeast => GetString(nameof(msgYouNeedToSelectOneEmployeeAtLeast));
    }
}
