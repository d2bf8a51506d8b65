/*
 * Registers the regular and bold Montserrat TTF files with the DevExpress font repository once per
 * process, using a flag checked before and inside a lock. Files are searched under the assembly
 * folder, the application base folder and the working directory, and under named project folders
 * at up to eight levels from each of these upward. Registration is marked done only when both
 * files are found and added, so a missing file or a failed add is retried, and logged again, on
 * the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Drawing;
using track.infrastructure.logging;
using System.IO;

namespace track.infrastructure.reporting.PortalXtraReports;

/// <summary>
/// Registers the Montserrat fonts with <see cref="DXFontRepository"/> for advanced reports.
/// </summary>
public static class AdvancedReportMontserratFontHelper
{
    private static readonly object Sync = new();
    /// <summary>
    /// Set only after both AddFont calls succeed; the second check inside the lock stops two
    /// threads from registering the files twice.
    /// </summary>
    private static bool _fontsRegistered;

    /// <summary>
    /// Registers the Montserrat font files found on disk.
    /// </summary>
    public static void RegisterFonts() => EnsureFontsRegistered();

    private static void EnsureFontsRegistered()
    {
        if (_fontsRegistered)
        {
            return;
        }

        lock (Sync)
        {
            if (_fontsRegistered)
            {
                return;
            }

            string? regularPath = ResolveFontPath("MONTSERRAT-REGULAR.TTF");
            string? boldPath = ResolveFontPath("MONTSERRAT-BOLD.TTF");
            // Both files are needed; when either is missing neither is added and the flag stays
            // false.
            if (regularPath == null || boldPath == null)
            {
                AppLog.Log.Warn("Montserrat font files were not found for advanced reports. Text may fall back to system fonts.");
                return;
            }

            try
            {
                DXFontRepository.Instance.AddFont(regularPath);
                DXFontRepository.Instance.AddFont(boldPath);
                _fontsRegistered = true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Failed to register Montserrat fonts for advanced reports.", ex);
            }
        }
    }

    private static string? ResolveFontPath(string fileName)
    {
        // Null or blank roots are dropped and duplicates are removed ignoring case, so a folder
        // that is both the assembly folder and the base folder is searched once.
        string? infrastructureDirectory = Path.GetDirectoryName(typeof(AdvancedReportMontserratFontHelper).Assembly.Location);
        foreach (string root in new[]
                 {
                     infrastructureDirectory,
                     AppContext.BaseDirectory,
                     Directory.GetCurrentDirectory()
                 }.Where(path => !string.IsNullOrWhiteSpace(path))!.Distinct(StringComparer.OrdinalIgnoreCase).ToList())
        {
            foreach (string candidate in EnumerateFontCandidates(root, fileName))
            {
                if (File.Exists(candidate))
                {
                    return candidate;
                }
            }
        }

        return null;
    }

    private static IEnumerable<string> EnumerateFontCandidates(string root, string fileName)
    {
        yield return Path.Combine(root, "Reporting", "Fonts", fileName);
        yield return Path.Combine(root, "wwwroot", "fonts", fileName);

        DirectoryInfo? current = new DirectoryInfo(root);
        // Depth 0 is the root itself, so with 8 levels the root and its seven nearest ancestors
        // are searched, stopping early at the filesystem root.
        for (int depth = 0; depth < 8 && current != null; depth++)
        {
            yield return Path.Combine(current.FullName, "track.infrastructure.reporting", "Reporting", "Fonts", fileName);
            yield return Path.Combine(current.FullName, "track.portal", "wwwroot", "fonts", fileName);
            current = current.Parent;
        }
    }
}
