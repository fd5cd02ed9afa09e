/*
 * Computes an HMAC-SHA256 of a message under a key and returns it as a hex string.
 */
using System;
using System.Text;


namespace QUABETO.Common
{
   public class Utils
    {
        /// <summary>
        /// To Get Encrypted Key 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static string GetEncryptedKey(string key, string message)
        {
            // Key and message are ASCII-encoded, so each non-ASCII character becomes '?' before
            // hashing, and a null argument throws.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            byte[] keyByte = encoding.GetBytes(key);
            byte[] messageBytes = encoding.GetBytes(message);

            using (System.Security.Cryptography.HMACSHA256 hmacsha256 = new System.Security.Cryptography.HMACSHA256(keyByte))
            {
                // The 32-byte hash becomes 95 characters such as "AB-01-..."; removing the dashes
                // leaves 64 hex digits, which are then lowercased.
                return BitConverter.ToString(hmacsha256.ComputeHash(messageBytes)).Replace("-", "").ToLower();
            }

        }
    }
}
