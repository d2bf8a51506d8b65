/*
 * Stores park ticket templates as JSON files, plus their images, in the single flat directory
 * given to the constructor. Every public call turns the caller's file name into a path through
 * ResolveJsonPath or ResolveImagePath. Both sanitize the name and return null when it or the
 * directory is blank, and that null becomes a null or false result instead of an exception. List
 * seeds Default.json before listing, so a fresh directory normally lists at least "Default". Read
 * and write errors inside the try blocks are logged through AppLog and reported as null or false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Interfaces;
using track.application.ViewModels.Parking.TicketTemplate;
using track.infrastructure.logging;

namespace track.application.Services.Parking
{
    /// <summary>
    /// ficheiros JSON e imagens do modelo de talão.
    /// </summary>
    public sealed class ParkTicketTemplateStorage : IParkTicketTemplateStorage
    {
        /// <summary>
        /// Template JSON is written as UTF-8 without a byte order mark.
        /// </summary>
        private static readonly Encoding Utf8NoBom = new UTF8Encoding(false);
        /// <summary>
        /// One allow-list shared by ResolveImagePath and ListImages, so changing it changes both
        /// which images can be read or written and which are listed.
        /// </summary>
        private static readonly string[] ImageExtensions = {".png", ".jpg", ".jpeg", ".bmp", ".gif"};

        private readonly string _directory;

        public ParkTicketTemplateStorage(string directory)
        {
            // A null directory becomes empty, and a blank directory makes both resolvers return
            // null, so every call fails softly: List and ListImages return empty lists, Load and
            // GetImage return null, and the rest return false.
            _directory = directory ?? string.Empty;
        }

        public IReadOnlyList<ParkTicketTemplateListItem> List()
        {
            // Directory creation and seeding run outside any try block, so an I/O error from
            // either propagates to the caller of List.
            EnsureDirectory();
            EnsureSeeded();

            if (!Directory.Exists(_directory))
            {
                return Array.Empty<ParkTicketTemplateListItem>();
            }

            // DisplayName is the file name without its extension, and the list is sorted by it
            // ignoring case; for example "b.json" and "A.json" come back as A, then b.
            return Directory.GetFiles(_directory, "*.json", SearchOption.TopDirectoryOnly)
                .Select(path =>
                {
                    var name = Path.GetFileName(path);
                    return new ParkTicketTemplateListItem {FileName = name, DisplayName = Path.GetFileNameWithoutExtension(name)};
                })
                .OrderBy(item => item.DisplayName, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        public ParkTicketTemplateDocument Load(string fileName)
        {
            var path = ResolveJsonPath(fileName);
            // A missing file, an unreadable file and JSON that fails to parse all end in null, so
            // callers cannot tell these cases apart.
            if (path == null || !File.Exists(path))
            {
                return null;
            }

            try
            {
                var json = File.ReadAllText(path);
                return ParkTicketTemplateDocumentSerializer.Parse(json);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Park ticket template load failed: " + fileName, ex);
                return null;
            }
        }

        public bool Save(string fileName, ParkTicketTemplateDocument document)
        {
            var path = ResolveJsonPath(fileName);
            if (path == null || document == null)
            {
                return false;
            }

            try
            {
                EnsureDirectory();
                var json = ParkTicketTemplateDocumentSerializer.ToJson(document);
                // Overwrites any existing file of that name; Create avoids this by checking for
                // the file before calling Save.
                File.WriteAllText(path, json, Utf8NoBom);
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Park ticket template save failed: " + fileName, ex);
                return false;
            }
        }

        public bool Delete(string fileName)
        {
            var path = ResolveJsonPath(fileName);
            if (path == null || !File.Exists(path))
            {
                return false;
            }

            try
            {
                File.Delete(path);
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Park ticket template delete failed: " + fileName, ex);
                return false;
            }
        }

        public bool Exists(string fileName)
        {
            var path = ResolveJsonPath(fileName);
            return path != null && File.Exists(path);
        }

        public bool Create(string fileName)
        {
            var path = ResolveJsonPath(fileName);
            if (path == null)
            {
                return false;
            }

            // An existing template is left untouched and reported as false rather than reset to
            // defaults.
            if (File.Exists(path))
            {
                return false;
            }

            return Save(fileName, ParkTicketTemplateDocumentSerializer.CreateDefault());
        }

        public byte[] GetImage(string fileName)
        {
            var path = ResolveImagePath(fileName);
            if (path == null || !File.Exists(path))
            {
                return null;
            }

            try
            {
                return File.ReadAllBytes(path);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Park ticket template image load failed: " + fileName, ex);
                return null;
            }
        }

        public bool SaveImage(string fileName, byte[] bytes)
        {
            var path = ResolveImagePath(fileName);
            // Null or zero-length byte arrays are rejected, so this method never writes an empty
            // image file.
            if (path == null || bytes == null || bytes.Length == 0)
            {
                return false;
            }

            try
            {
                EnsureDirectory();
                File.WriteAllBytes(path, bytes);
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Park ticket template image save failed: " + fileName, ex);
                return false;
            }
        }

        public IReadOnlyList<string> ListImages()
        {
            EnsureDirectory();
            if (!Directory.Exists(_directory))
            {
                return Array.Empty<string>();
            }

            // The extension filter ignores case, so "LOGO.PNG" is listed; unlike List, this method
            // does not seed Default.json.
            return Directory.GetFiles(_directory, "*.*", SearchOption.TopDirectoryOnly)
                .Where(path => ImageExtensions.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase))
                .Select(Path.GetFileName)
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Creates Default.json with default content only when it is missing, so an edited default
        /// is never overwritten; Save's result is ignored here, so a failed seed is only logged.
        /// </summary>
        public void EnsureSeeded()
        {
            EnsureDirectory();
            var path = ResolveJsonPath("Default.json");
            if (path == null || File.Exists(path))
            {
                return;
            }

            Save("Default.json", ParkTicketTemplateDocumentSerializer.CreateDefault());
        }

        private void EnsureDirectory()
        {
            if (string.IsNullOrWhiteSpace(_directory))
            {
                return;
            }

            if (!Directory.Exists(_directory))
            {
                Directory.CreateDirectory(_directory);
            }
        }

        private string ResolveJsonPath(string fileName)
        {
            var safe = ParkTicketTemplatePathResolver.SanitizeFileName(fileName);
            if (string.IsNullOrWhiteSpace(safe) || string.IsNullOrWhiteSpace(_directory))
            {
                return null;
            }

            return Path.Combine(_directory, safe);
        }

        private string ResolveImagePath(string fileName)
        {
            var safe = ParkTicketTemplatePathResolver.SanitizeImageFileName(fileName);
            if (string.IsNullOrWhiteSpace(safe) || string.IsNullOrWhiteSpace(_directory))
            {
                return null;
            }

            // The sanitized name must end in one of ImageExtensions; for example "logo.svg"
            // resolves to null and can be neither read nor written.
            var ext = Path.GetExtension(safe);
            if (!ImageExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase))
            {
                return null;
            }

            return Path.Combine(_directory, safe);
        }
    }
}
