/*
 * Packs a kiosk template with its live layouts and images into a ZIP holding a JSON manifest, and
 * unpacks such a ZIP into new records. Create writes manifest.json first, then each layout and
 * image under a generated path that the manifest points to. TryRead checks the format and version
 * and reads every entry against one shared byte budget. It gives the template, each layout and
 * each image a fresh Guid. Layout XML and document JSON pass through
 * ParkKioskTemplateCopy.RemapImageIds with the map from old to new image ids, so images are read
 * before layouts. Any failure or exception returns false with empty outputs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using track.domain.Entities;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace track.application.Services.Parking;

/// <summary>
/// ZIP portável para importar/exportar modelos de quiosque Park entre servidores,
/// preservando referências internas às imagens do modelo.
/// </summary>
public static class ParkKioskTemplatePackage
{
    /// <summary>
    /// TryRead compares this id with an ordinal comparison and FormatVersion exactly, so any other
    /// value makes the package unreadable.
    /// </summary>
    public const string FormatId = "access.track.park-kiosk-template";
    public const int FormatVersion = 1;
    /// <summary>
    /// 30 * 1024 * 1024 = 31,457,280 bytes. This caps both the size of the packed input and the
    /// total bytes decompressed across all entries on import.
    /// </summary>
    public const int MaxBytes = 30 * 1024 * 1024;

    /// <summary>
    /// Writes camelCase names and omits nulls. The import uses Newtonsoft's default settings, which
    /// match property names case-insensitively, so these names still bind.
    /// </summary>
    private static readonly JsonSerializerSettings JsonSettings = new()
    {
        ContractResolver = new CamelCasePropertyNamesContractResolver(),
        NullValueHandling = NullValueHandling.Ignore
    };

    /// <summary>
    /// Replaces each character that Path.GetInvalidFileNameChars lists with '_' and falls back to
    /// "template" for null or blank names. For example, "A/B" becomes "A_B.zip".
    /// </summary>
    public static string DownloadFileName(string? templateName)
    {
        var invalid = Path.GetInvalidFileNameChars();
        var source = string.IsNullOrWhiteSpace(templateName) ? "template" : templateName.Trim();
        var builder = new StringBuilder(source.Length);
        foreach (var ch in source)
            builder.Append(Array.IndexOf(invalid, ch) >= 0 ? '_' : ch);
        var safe = builder.ToString().Trim();
        if (string.IsNullOrWhiteSpace(safe))
            safe = "template";
        return safe + ".zip";
    }

    /// <summary>
    /// A null template throws ArgumentNullException, while null layout or image lists are treated
    /// as empty.
    /// </summary>
    public static byte[] Create(
        ParkKioskTemplateDto template,
        IReadOnlyList<ParkKioskTemplateLayoutDto> layouts,
        IReadOnlyList<ParkKioskTemplateImageDto> images)
    {
        if (template == null)
            throw new ArgumentNullException(nameof(template));
        layouts ??= Array.Empty<ParkKioskTemplateLayoutDto>();
        images ??= Array.Empty<ParkKioskTemplateImageDto>();

        // A revision below 1 is stored as 1, and a blank DocumentJson becomes "{}", so the package
        // always carries a parsable document.
        var manifest = new Manifest
        {
            Format = FormatId,
            Version = FormatVersion,
            Name = template.Name ?? string.Empty,
            Active = template.Active,
            Revision = template.Revision < 1 ? 1 : template.Revision,
            DocumentJson = string.IsNullOrWhiteSpace(template.DocumentJson) ? "{}" : template.DocumentJson,
            Layouts = new List<LayoutEntry>(),
            Images = new List<ImageEntry>()
        };

        var fileEntries = new List<KeyValuePair<string, byte[]>>();
        // Counts only kept layouts, so the paths stay contiguous. For example, layouts [live,
        // deleted, live] give layouts/0.xml and layouts/1.xml.
        var layoutIndex = 0;
        foreach (var layout in layouts)
        {
            if (layout == null || layout.DeletedAt.HasValue) continue;
            var file = $"layouts/{layoutIndex}.xml";
            layoutIndex++;
            manifest.Layouts.Add(new LayoutEntry
            {
                Screen = string.IsNullOrWhiteSpace(layout.Screen) ? "idle" : layout.Screen,
                File = file
            });
            fileEntries.Add(new KeyValuePair<string, byte[]>(file, Encoding.UTF8.GetBytes(layout.DocumentXml ?? string.Empty)));
        }

        foreach (var image in images)
        {
            // An image with an empty id is left out because that id is the key used to remap
            // references on import.
            if (image == null || image.DeletedAt.HasValue || image.IdParkKioskTemplateImages == Guid.Empty)
                continue;
            // The path uses the id in "N" form (32 hex digits, no hyphens) plus a whitelisted
            // extension. The manifest keeps the id in "D" form and the original file name.
            var file = $"images/{image.IdParkKioskTemplateImages:N}{ImageExtension(image.FileName)}";
            manifest.Images.Add(new ImageEntry
            {
                Id = image.IdParkKioskTemplateImages.ToString("D"),
                FileName = image.FileName ?? string.Empty,
                ContentType = string.IsNullOrWhiteSpace(image.ContentType) ? "image/png" : image.ContentType,
                ContentHash = image.ContentHash ?? string.Empty,
                File = file
            });
            fileEntries.Add(new KeyValuePair<string, byte[]>(file, image.Bytes ?? Array.Empty<byte>()));
        }

        var manifestBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(manifest, JsonSettings));
        using var output = new MemoryStream();
        using (var zip = new ZipOutputStream(output))
        {
            // Keeps the MemoryStream open after the zip stream is disposed, so output.ToArray
            // below still works.
            zip.IsStreamOwner = false;
            zip.SetLevel(6);
            WriteEntry(zip, "manifest.json", manifestBytes);
            foreach (var entry in fileEntries)
                WriteEntry(zip, entry.Key, entry.Value);
            // Finish writes the ZIP central directory. Without it the archive could not be opened
            // by ZipFile in TryRead.
            zip.Finish();
        }
        return output.ToArray();
    }

    /// <summary>
    /// Outputs are initialised up front, so every false return leaves template null and both lists
    /// empty.
    /// </summary>
    public static bool TryRead(
        byte[] zipBytes,
        out ParkKioskTemplateDto? template,
        out List<ParkKioskTemplateLayoutDto> layouts,
        out List<ParkKioskTemplateImageDto> images)
    {
        template = null;
        layouts = new List<ParkKioskTemplateLayoutDto>();
        images = new List<ParkKioskTemplateImageDto>();
        // Rejects empty or oversized input before any ZIP parsing.
        if (zipBytes == null || zipBytes.Length == 0 || zipBytes.Length > MaxBytes)
            return false;

        try
        {
            using var stream = new MemoryStream(zipBytes, writable: false);
            using var zip = new ZipFile(stream);
            var manifestEntry = zip.GetEntry("manifest.json");
            if (manifestEntry == null)
                return false;
            // One budget is shared by the manifest, all images and all layouts. Each ReadEntry
            // subtracts the bytes it read, so the total decompressed data stays within MaxBytes.
            var remainingBudget = MaxBytes;
            var manifestBytes = ReadEntry(zip, manifestEntry, ref remainingBudget);
            if (manifestBytes == null)
                return false;
            var manifest = JsonConvert.DeserializeObject<Manifest>(Encoding.UTF8.GetString(manifestBytes));
            if (manifest == null || !string.Equals(manifest.Format, FormatId, StringComparison.Ordinal)
                || manifest.Version != FormatVersion)
                return false;

            // All rows share one new template id and one local timestamp.
            var templateId = Guid.NewGuid();
            var now = DateTime.Now;
            var imageMap = new Dictionary<Guid, Guid>();
            var seenOldImages = new HashSet<Guid>();
            foreach (var image in manifest.Images ?? new List<ImageEntry>())
            {
                // Rejects the whole package on a null entry, an unparsable or empty id, or a
                // repeated id, because HashSet.Add returns false for a duplicate and each old id
                // must map to exactly one new id.
                if (image == null || !Guid.TryParse(image.Id, out var oldId) || oldId == Guid.Empty || !seenOldImages.Add(oldId))
                    return false;
                // Checks the path before lookup, then turns backslashes into '/' to match ZIP
                // entry names.
                if (!IsSafeRelativePath(image.File)) return false;
                var imageEntry = zip.GetEntry(image.File.Replace('\\', '/'));
                if (imageEntry == null) return false;
                var bytes = ReadEntry(zip, imageEntry, ref remainingBudget);
                if (bytes == null) return false;
                var newId = Guid.NewGuid();
                imageMap[oldId] = newId;
                images.Add(new ParkKioskTemplateImageDto
                {
                    IdParkKioskTemplateImages = newId,
                    IdParkKioskTemplates = templateId,
                    FileName = image.FileName ?? string.Empty,
                    ContentType = string.IsNullOrWhiteSpace(image.ContentType) ? "image/png" : image.ContentType,
                    ContentHash = image.ContentHash ?? string.Empty,
                    Bytes = bytes,
                    CreatedAt = now,
                    UpdatedAt = now
                });
            }

            foreach (var layoutEntry in manifest.Layouts ?? new List<LayoutEntry>())
            {
                if (layoutEntry == null || !IsSafeRelativePath(layoutEntry.File)) return false;
                var entry = zip.GetEntry(layoutEntry.File.Replace('\\', '/'));
                if (entry == null) return false;
                var bytes = ReadEntry(zip, entry, ref remainingBudget);
                if (bytes == null) return false;
                // By this point imageMap holds every image from the manifest, so the layout text
                // is remapped against the full old-to-new set.
                var xml = ParkKioskTemplateCopy.RemapImageIds(Encoding.UTF8.GetString(bytes), imageMap);
                layouts.Add(new ParkKioskTemplateLayoutDto
                {
                    IdParkKioskTemplateLayouts = Guid.NewGuid(),
                    IdParkKioskTemplates = templateId,
                    Screen = string.IsNullOrWhiteSpace(layoutEntry.Screen) ? "idle" : layoutEntry.Screen,
                    DocumentXml = xml,
                    CreatedAt = now,
                    UpdatedAt = now
                });
            }

            var documentJson = ParkKioskTemplateCopy.RemapImageIds(
                string.IsNullOrWhiteSpace(manifest.DocumentJson) ? "{}" : manifest.DocumentJson,
                imageMap);
            template = new ParkKioskTemplateDto
            {
                IdParkKioskTemplates = templateId,
                Name = (manifest.Name ?? string.Empty).Trim(),
                Active = manifest.Active,
                Revision = manifest.Revision < 1 ? 1 : manifest.Revision,
                DocumentJson = documentJson,
                CreatedAt = now,
                UpdatedAt = now
            };
            return true;
        }
        catch (Exception)
        {
            template = null;
            layouts = new List<ParkKioskTemplateLayoutDto>();
            images = new List<ParkKioskTemplateImageDto>();
            return false;
        }
    }

    /// <summary>
    /// Uses a fixed entry timestamp, so entry times do not depend on the clock when the package is
    /// built.
    /// </summary>
    private static void WriteEntry(ZipOutputStream zip, string name, byte[] data)
    {
        var entry = new ZipEntry(name)
        {
            DateTime = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Local),
            Size = data.Length
        };
        zip.PutNextEntry(entry);
        // An empty payload still gets an entry, so the manifest's path resolves on import.
        if (data.Length > 0)
            zip.Write(data, 0, data.Length);
        zip.CloseEntry();
    }

    /// <summary>
    /// The declared size is only a first check. The loop counts the bytes actually decompressed, so
    /// an entry larger than its header claims still stops at the budget. For example, with 100
    /// bytes left, a 200-byte chunk returns null and the partial output is discarded.
    /// </summary>
    private static byte[]? ReadEntry(ZipFile zip, ZipEntry entry, ref int remainingBudget)
    {
        if (entry.Size > remainingBudget)
            return null;
        using var input = zip.GetInputStream(entry);
        using var output = new MemoryStream();
        var buffer = new byte[81920];
        int read;
        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            if (read > remainingBudget)
                return null;
            remainingBudget -= read;
            output.Write(buffer, 0, read);
        }
        return output.ToArray();
    }

    /// <summary>
    /// Accepts only relative paths: no leading '/', no ':', and no empty, "." or ".." segments. For
    /// example, "images/a.png" passes, while "../a.png", "C:/a.png" and "a//b" fail.
    /// </summary>
    private static bool IsSafeRelativePath(string? path)
    {
        if (string.IsNullOrWhiteSpace(path))
            return false;
        var normalized = path.Replace('\\', '/').Trim();
        if (normalized.StartsWith("/", StringComparison.Ordinal) || normalized.Contains(":"))
            return false;
        var segments = normalized.Split('/');
        return segments.All(segment => !string.IsNullOrWhiteSpace(segment) && segment != "." && segment != "..");
    }

    /// <summary>
    /// Lower-cases the extension and keeps it only if it is in the whitelist. "Logo.PNG" gives
    /// ".png", and "x.tiff" or a missing extension gives ".bin".
    /// </summary>
    private static string ImageExtension(string? fileName)
    {
        string ext = Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant();
        return ext is ".png" or ".jpg" or ".jpeg" or ".gif" or ".bmp" or ".webp" or ".svg" ? ext : ".bin";
    }

    /// <summary>
    /// The shape of manifest.json. On import, null Layouts or Images lists are treated as empty.
    /// </summary>
    private sealed class Manifest
    {
        public string Format { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public int Revision { get; set; }
        public string DocumentJson { get; set; }
        public List<LayoutEntry> Layouts { get; set; }
        public List<ImageEntry> Images { get; set; }
    }

    private sealed class LayoutEntry
    {
        public string Screen { get; set; }
        public string File { get; set; }
    }

    private sealed class ImageEntry
    {
        public string Id { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public string ContentHash { get; set; }
        public string File { get; set; }
    }
}
