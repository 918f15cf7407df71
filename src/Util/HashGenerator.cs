using System;
using System.Text;
using System.Security.Cryptography;

namespace Util
{
    public static class HashGenerator
    {
        // keyed SHA-1 (HMAC) of the text, HEX encoded by CodeGenerator
        public static String GenerateHash(String key, String text)
        {
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
            {
                return CodeGenerator.HashEncode(hmac.ComputeHash(Encoding.ASCII.GetBytes(text)));
            }
        }
    }
}
