// Stand-in for DevExpress.Data.ShellHelper and CurrencyDataController (DevExpress WinForms). The
// application's Start-menu shortcut is a desktop entry (".desktop" file) in the user's applications
// folder, which is where a Linux desktop lists programs.
using System;
using System.IO;

namespace DevExpress.Data
{
    public static class ShellHelper
    {
        /// <summary>The desktop entries folder: $XDG_DATA_HOME/applications, else ~/.local/share/applications.</summary>
        private static string ApplicationsFolder
        {
            get
            {
                var data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                return Path.Combine(data, "applications");
            }
        }

        private static string EntryPath(string applicationName) => Path.Combine(ApplicationsFolder, (applicationName ?? "application").Replace('/', '_') + ".desktop");

        public static bool IsApplicationShortcutExist(string applicationName) => File.Exists(EntryPath(applicationName));

        /// <summary>Writes a desktop entry that starts the executable under Mono; false when it cannot be written.</summary>
        public static bool TryCreateShortcut(string exePath, string applicationId, string applicationName, string iconPath)
        {
            try
            {
                Directory.CreateDirectory(ApplicationsFolder);
                File.WriteAllText(EntryPath(applicationName),
                    "[Desktop Entry]\n" +
                    "Type=Application\n" +
                    "Name=" + applicationName + "\n" +
                    "Exec=mono \"" + exePath + "\"\n" +
                    (string.IsNullOrEmpty(iconPath) ? "" : "Icon=" + iconPath + "\n") +
                    (string.IsNullOrEmpty(applicationId) ? "" : "X-AppUserModelID=" + applicationId + "\n") +
                    "Terminal=false\n");
                return true;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }

        public static bool TryCreateShortcut(string applicationId, string applicationName, string iconPath)
            => TryCreateShortcut(System.Reflection.Assembly.GetEntryAssembly()?.Location, applicationId, applicationName, iconPath);
    }

    /// <summary>Stand-in for DevExpress.Data.CurrencyDataController: the threading check switch is kept.</summary>
    public class CurrencyDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}
