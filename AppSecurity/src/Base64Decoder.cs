/*
 * Decodes Base64 text and reads the resulting bytes as UTF-16 little-endian characters.
 */
namespace App.Security
{
    internal partial class Base64Decoder
    {
        internal static string DecodeBase64(string e)
        {
            // Throws FormatException if the input is not valid Base64.
            byte[] p = System.Convert.FromBase64String(e);
            return System.Text.Encoding.Unicode.GetString(p, 0, p.Length);
        }
    }
}
