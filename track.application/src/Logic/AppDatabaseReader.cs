/*
 * Finds AppDatabase.txt and turns its encoded contents into AppDatabaseSettings. Read looks in the
 * given folder and then its parent. ReadFromFile decodes the text with Globals.Decode, passing the
 * application's base directory, splits the result on '|' and keeps fields 1, 2 and 4. A missing
 * file, empty content, too few fields or any exception yields null; only the last two are logged.
 */
using System;
using System.IO;
using track.infrastructure.logging;

namespace track.application.Logic;

public static class AppDatabaseReader
{
    public static AppDatabaseSettings Read(string basePath)
    {
        // The trailing separator matters for the parent lookup below: trimming it and asking for
        // the parent of "app/bin/" yields "app".
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }

        string filePath = Path.Combine(basePath, "AppDatabase.txt");
        if (!File.Exists(filePath))
        {
            var parentPath = Directory.GetParent(basePath.TrimEnd(Path.DirectorySeparatorChar))?.FullName;
            if (!string.IsNullOrEmpty(parentPath))
            {
                filePath = Path.Combine(parentPath, "AppDatabase.txt");
            }
        }

        return File.Exists(filePath) ? ReadFromFile(filePath) : null;
    }

    public static AppDatabaseSettings ReadFromFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return null;
        }

        try
        {
            var content = File.ReadAllText(filePath);
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }

            var normalizedBaseDirectory = NormalizeMonitorStyleBaseDirectory();
            var decoded = Globals.Decode(content, normalizedBaseDirectory);

            string[] splitStr = decoded.Split('|');
            // Fields 0 and 3 are ignored; for "a|conn|true|b|pt-PT" the settings get "conn", true
            // and "pt-PT".
            if (splitStr.Length < 5)
            {
                AppLog.Log.Error($"Invalid AppDatabase format. Expected at least 5 pipe-separated values and got {splitStr.Length}. File: {filePath}");
                return null;
            }

            // Convert.ToBoolean accepts "true"/"false" in any case; other text throws and is
            // caught below, returning null.
            return new AppDatabaseSettings
            {
                ConnectionString = splitStr[1],
                UseCloud = Convert.ToBoolean(splitStr[2]),
                Language = splitStr[4]
            };
        }
        catch (Exception ex)
        {
            AppLog.Log.Error($"Error reading AppDatabase.txt at {filePath}", ex);
            return null;
        }
    }

    private static string NormalizeMonitorStyleBaseDirectory()
    {
        var normalizedBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        if (!normalizedBaseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            normalizedBaseDirectory += Path.DirectorySeparatorChar;
        }

        return normalizedBaseDirectory;
    }
}
