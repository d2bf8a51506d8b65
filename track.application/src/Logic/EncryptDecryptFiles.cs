/*
 * Reversibly scrambles text and byte arrays by XOR-ing each element with a key byte that cycles
 * through one static key array shared by every instance and static call. Text is XOR-ed character
 * by character and then Base64-encoded over its UTF-16 bytes, and decoding reverses both steps.
 * The static Encode and Decode load the key from a file in the given folder only when no key is
 * set yet, while either constructor replaces the key. Failures inside the conversion return an
 * empty string or null instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace track.application.Logic
{
    public class EncryptDecryptFiles
    {
        /// <summary>
        /// Static, so setting it through Keys or through any constructor changes the key for all
        /// later calls, including calls on text that was encoded earlier under another key.
        /// </summary>
        private static byte[] _Keys;
        public static byte[] Keys
        {
            get => _Keys;
            set => _Keys = value;
        }

        /// <summary>
        /// Fills 1024 random bytes; text encoded with this key decodes only while the key stays
        /// set, or after it is read from Keys and restored later.
        /// </summary>
        public EncryptDecryptFiles()
        {
            using (var vRandom = RandomNumberGenerator.Create())
            {
                _Keys = new byte[1024];
                vRandom.GetBytes(_Keys);
            }
        }

        public EncryptDecryptFiles(byte[] pKeys)
        {
            _Keys = pKeys;
        }

        public static string Encode(string pText, string path)
        {
            // Appends a backslash so the file name joins onto the folder, e.g. "dir" becomes
            // "dir\"; a null path throws here, outside any catch.
            if (!path.EndsWith(@"\")) path += @"\";
            // An existing key is kept, so the file is read only when nothing has set the key yet.
            if (_Keys == null && File.Exists(path + "BrandingItens.dll"))
            {
                _Keys = File.ReadAllBytes(path + "BrandingItens.dll");
            }

            var vResult = Convert(pText, Sentido.OriginalFinal);

            return vResult;
        }

        public static string Decode(string pText, string path)
        {
            if (!path.EndsWith(@"\")) path += @"\";
            if (_Keys == null && File.Exists(path + "BrandingItens.dll"))
            {
                _Keys = File.ReadAllBytes(path + "BrandingItens.dll");
            }

            var vResult = Convert(pText, Sentido.FinalOriginal);

            return vResult;
        }

        public byte[] EncodeObj(byte[] pObj)
        {
            var vResult = ConvertObj(pObj);
            return vResult;
        }

        /// <summary>
        /// XOR is its own inverse, so decoding is the same operation as encoding.
        /// </summary>
        public byte[] DecodeObj(byte[] pObj)
        {
            var vResult = ConvertObj(pObj);
            return vResult;
        }

        private static string Convert(string pText, Sentido pSentido)
        {
            string vResult;
            try
            {
                if (pSentido == Sentido.FinalOriginal)
                {
                    pText = DecodeFrom64(pText);
                }

                int vKeyPosition = 0, vHelperPosition = 0;
                var vTextChars = pText.ToCharArray();
                var vResultChars = new char[vTextChars.Length];

                //Process all the block
                for (vKeyPosition = 0; vKeyPosition < vTextChars.Length; vKeyPosition++)
                {
                    // Key bytes are 0–255, so only the low 8 bits of each character change; e.g.
                    // 'A' (0x41) XOR 0x0F gives 'N' (0x4E), and XOR-ing 'N' with 0x0F again
                    // restores 'A'.
                    vResultChars[vKeyPosition] = (char)(_Keys[vHelperPosition] ^ vTextChars[vKeyPosition]);
                    // Wraps the key index so texts longer than the key reuse it: with a 1024-byte
                    // key, character 1024 uses key byte 0 again.
                    if (vHelperPosition < _Keys.Length - 1)
                    {
                        vHelperPosition++;
                    }
                    else
                    {
                        vHelperPosition = 0;
                    }
                }

                vResult = new string(vResultChars);

                if (pSentido == Sentido.OriginalFinal)
                {
                    vResult = EncodeTo64(vResult);
                }
            }
            catch (Exception e)
            {
                // A null key, null text or invalid Base64 input ends here and yields an empty
                // string.
                vResult = "";
            }

            return vResult;
        }

        public byte[] ConvertObj(byte[] pObject)
        {
            byte[] vResult;
            try
            {
                int vKeyPosition, vHelperPosition = 0;
                vResult = new byte[pObject.Length];

                //Process all the block
                for (vKeyPosition = 0; vKeyPosition < pObject.Length; vKeyPosition++)
                {
                    vResult[vKeyPosition] = (byte)(_Keys[vHelperPosition] ^ pObject[vKeyPosition]);
                    if (vHelperPosition < _Keys.Length - 1)
                    {
                        vHelperPosition++;
                    }
                    else
                    {
                        vHelperPosition = 0;
                    }
                }
            }
            catch (Exception e)
            {
                vResult = null;
            }

            return vResult;
        }

        public static string EncodeTo64(string toEncode)
        {
            var toEncodeAsBytes = Encoding.Unicode.GetBytes(toEncode);
            var returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        public static string DecodeFrom64(string encodedData)
        {
            var encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            var returnValue = Encoding.Unicode.GetString(encodedDataAsBytes);
            return returnValue;
        }
    }
}
