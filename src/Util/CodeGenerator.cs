/*
 * Produces random identifier strings and a keyed SHA-1 digest. The three random generators share
 * one scheme: the caller's reference text is cleaned and uppercased, a fixed alphabet is appended,
 * and each of maxSize non-zero cryptographically random bytes picks one character of that combined
 * pool, so characters of the reference appear more often in the result. GenerateHashKey sends the
 * message and the two key strings from Constants through a chain of helpers: the keys are
 * hex-decoded, the message is ASCII-encoded, the nested hash is computed, and the 20-byte result
 * is written back out as lowercase hex.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Util
{
    public static class CodeGenerator
    {
        /// <summary>
        /// A null keyCode throws on Trim, and a maxSize of 0 gives an empty string.
        /// </summary>
        public static String GetUniqueId(String keyCode, int maxSize)
        {
            char[] chars = new char[256];
            string availableAlphaNumerics = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
            
            StringBuilder str = new StringBuilder();
            str.Append(RemoveSpecialCharacters(keyCode.Trim().ToUpper()));
            str.Append(availableAlphaNumerics);

            chars = str.ToString().ToCharArray();
            byte[] data = new byte[1];
            RNGCryptoServiceProvider crypto = new RNGCryptoServiceProvider();
            crypto.GetNonZeroBytes(data);
            data = new byte[maxSize];
            crypto.GetNonZeroBytes(data);
            crypto.Dispose();
            StringBuilder result = new StringBuilder(maxSize);
            foreach (byte b in data)
            {
                // The index is b modulo one less than the pool length, so it runs from 0 to
                // Length-2. Example: keyCode "ab-1" becomes "AB1", the pool is 39 characters, and
                // byte 200 gives 200 % 38 = 10, which is 'H'.
                result.Append(chars[b % (chars.Length - 1)]);
            }
            return result.ToString();
        }

        public static String GetUniqueKeyOfLength(String keyReference, int maxSize)
        {
            char[] chars = new char[512];
            string availableAlphaNumerics = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890";

            StringBuilder str = new StringBuilder();
            // The reference is uppercased before filtering, so lowercase letters in the output can
            // only come from the appended alphabet.
            str.Append(RemoveSpecialCharacters(keyReference.Trim().ToUpper()));
            str.Append(availableAlphaNumerics);

            chars = str.ToString().ToCharArray();
            byte[] data = new byte[1];
            RNGCryptoServiceProvider crypto = new RNGCryptoServiceProvider();
            crypto.GetNonZeroBytes(data);
            data = new byte[maxSize];
            crypto.GetNonZeroBytes(data);
            crypto.Dispose();
            StringBuilder result = new StringBuilder(maxSize);
            foreach (byte b in data)
            {
                result.Append(chars[b % (chars.Length - 1)]);
            }
            return result.ToString();
        }

        public static String GetUniqueNumericKeyOfLength(String keyReference, int maxSize)
        {
            char[] chars = new char[512];
            string availableAlphaNumerics = "1234567890";

            StringBuilder str = new StringBuilder();
            // Only digits from the reference survive, so the pool holds digits alone and the
            // result is all digits; ToUpper has no effect here.
            str.Append(RemoveNonNumericCharacters(keyReference.Trim().ToUpper()));
            str.Append(availableAlphaNumerics);

            chars = str.ToString().ToCharArray();
            byte[] data = new byte[1];
            RNGCryptoServiceProvider crypto = new RNGCryptoServiceProvider();
            crypto.GetNonZeroBytes(data);
            data = new byte[maxSize];
            crypto.GetNonZeroBytes(data);
            StringBuilder result = new StringBuilder(maxSize);
            foreach (byte b in data)
            {
                result.Append(chars[b % (chars.Length - 1)]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Keeps ASCII letters and digits in their order and drops everything else, including
        /// accented letters and whitespace; for example "a-b c9" becomes "abc9".
        /// </summary>
        private static String RemoveSpecialCharacters(String str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static String RemoveNonNumericCharacters(String str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') )
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();

        }




        /// <summary>
        /// The same input always yields the same 40-character lowercase hex string because both
        /// keys are fixed; changing either Constants key changes every hash.
        /// </summary>
        public static String GenerateHashKey(String referenceString)
        {
            String HashKey;
            HashKey = HashSHAHex(Constants.INNERKEY, Constants.OUTERKEY, referenceString);
            return HashKey;
        }


        static String HashSHAHex(String innerKeyHex, String outerKeyHex, String message)
        {
            byte[] hash;

            // convert keys from HEX encoded string and message from ASCII
            // into binary representation

            // perform keyed SHA-1
            hash = HashSHA(HexDecode(innerKeyHex), HexDecode(outerKeyHex),
                            StringEncode(message));

            // encode output into HEX encoded string
            return HashEncode(hash);
        } // HashSHAHex


        // convert HEX encoded string into binary representation
        static byte[] HexDecode(String hex)
        {
            // Reads two hex digits per byte, so "0fa0" gives {0x0F, 0xA0}. An odd trailing digit
            // is ignored, and a non-hex pair makes byte.Parse throw FormatException.
            int length = hex.Length / 2;
            byte[] bytes = new byte[length];

            for (int index = 0; index < bytes.Length; index++)
            {
                bytes[index] = byte.Parse(hex.Substring(
                                index * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }

            return bytes;
        } // HexDecode

        // encode hash into HEX string representation
        internal static String HashEncode(byte[] hash)
        {
            // BitConverter gives "0F-A0"; removing the dashes and lowercasing gives "0fa0".
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        } // HashEncode

        // encode string into binary representation
        static byte[] StringEncode(String text)
        {
            // Characters outside ASCII are encoded as '?', so different non-ASCII messages can
            // produce the same hash.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(text);
        } // StringEncode

        // perform nested keyed SHA-1 with an inner and an outer key
        static byte[] HashSHA(byte[] innerKey, byte[] outerKey, byte[] message)
        {
            // Computes SHA1(outerKey + SHA1(innerKey + message)) and reuses one SHA1Managed
            // instance for both passes, since ComputeHash starts fresh on each call.
            SHA1Managed sha1 = new SHA1Managed();
            // append inner key to message
            byte[] temp = new byte[innerKey.Length + message.Length];
            Buffer.BlockCopy(innerKey, 0, temp, 0, innerKey.Length);
            Buffer.BlockCopy(message, 0, temp, innerKey.Length, message.Length);

            // hash combined key and message
            byte[] hash = sha1.ComputeHash(temp);

            // append outter key to hash
            byte[] outerTemp = new byte[outerKey.Length + hash.Length];
            Buffer.BlockCopy(outerKey, 0, outerTemp, 0, outerKey.Length);
            Buffer.BlockCopy(hash, 0, outerTemp, outerKey.Length, hash.Length);

            // hash combined key and inner hash
            byte[] hashFinal = sha1.ComputeHash(outerTemp);
            sha1.Dispose();

            return hashFinal;
        } // HashSHA

        
        
    }
}
