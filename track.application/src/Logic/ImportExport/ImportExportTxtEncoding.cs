using System.IO;
using System.Text;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// The text encoding of the payroll text exports: UTF-8 without a byte order mark, the same
    /// whether a file is written through CreateWriter or GetBytes.
    /// </summary>
    public static class ImportExportTxtEncoding
    {
        private static readonly Encoding Utf8NoBom = new UTF8Encoding(false);

        public static StreamWriter CreateWriter(Stream stream, int bufferSize = 1024, bool leaveOpen = false)
        {
            return new StreamWriter(stream, Utf8NoBom, bufferSize, leaveOpen);
        }

        public static byte[] GetBytes(string text)
        {
            return Utf8NoBom.GetBytes(text ?? string.Empty);
        }
    }
}
