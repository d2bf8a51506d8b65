using System.IO;
using System.IO.Compression;

namespace time.track
{
    /// <summary>Packs a file into a zip archive (the database backup before its .bak is deleted).</summary>
    public static class ZipHelper
    {
        public static void ZipPack(string fileName, string zipFileName)
        {
            if (File.Exists(zipFileName))
            {
                File.Delete(zipFileName);
            }

            using (ZipArchive archive = ZipFile.Open(zipFileName, ZipArchiveMode.Create))
            {
                archive.CreateEntryFromFile(fileName, Path.GetFileName(fileName), CompressionLevel.Optimal);
            }
        }
    }
}
