using System;
using System.Security.Cryptography;
using System.Text;

namespace Encrypt
{
    /// <summary>
    /// Symmetric (AES) encryption of text under a pass key. The key and the IV are derived from
    /// the pass key, so the same key and data always give the same output; the output is
    /// lowercase hex, which stays intact in a URL query.
    /// </summary>
    public class FE_Symmetric
    {
        public string EncryptData(string key, string data)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            {
                aes.Key = sha.ComputeHash(keyBytes);
                aes.IV = md5.ComputeHash(keyBytes);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(data);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    return BitConverter.ToString(cipher).Replace("-", "").ToLower();
                }
            }
        }
    }
}
