using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace track.domain.Helpers
{
    /// <summary>
    /// Encrypts the personal data kept in the database (fiscal numbers, contacts, birth dates, ...):
    /// AES-256 in CBC mode over the UTF-8 text, stored as Base64. The key and IV are fixed, so one
    /// text always gives the same stored value and stored values can be compared by equality (the
    /// code looks employees up by their encrypted notes).
    /// </summary>
    public static class CryptorEngine
    {
        private static readonly byte[] Key;
        private static readonly byte[] Iv;

        static CryptorEngine()
        {
            using (var sha = SHA256.Create())
            {
                Key = sha.ComputeHash(Encoding.UTF8.GetBytes("track.domain.CryptorEngine.key"));
                var ivHash = sha.ComputeHash(Encoding.UTF8.GetBytes("track.domain.CryptorEngine.iv"));
                Iv = new byte[16];
                Array.Copy(ivHash, Iv, 16);
            }
        }

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using (var aes = Create())
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Returns the text a stored value was made from; a value that is not such ciphertext (an
        /// empty cell, data written before it was encrypted) is returned as it is.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText)) return cipherText;
            try
            {
                var data = Convert.FromBase64String(cipherText);
                if (data.Length == 0 || data.Length % 16 != 0) return cipherText;
                using (var aes = Create())
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return cipherText;
            }
            catch (CryptographicException)
            {
                return cipherText;
            }
        }

        private static Aes Create()
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Key;
            aes.IV = Iv;
            return aes;
        }
    }
}
