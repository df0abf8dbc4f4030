/*
 * Derives one AES key and IV from a fixed passphrase and salt, so every instance encrypts alike
 * and any instance can decrypt another's output; text goes to UTF-8, then through AES, then to
 * Base64, and back the same way.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Prism.Common.SecurityLibrary
{
    /// <summary>
    /// Encrypts settings text (such as mail passwords) with AES under the suite's key; the result is
    /// Base64 text.
    /// </summary>
    public class Security
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Prism.Common.SecurityLibrary");
        private readonly byte[] key;
        private readonly byte[] iv;

        public Security()
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes("Prism security-log suite", Salt, 1000))
            {
                // The first 32 derived bytes form the key (AES-256) and the next 16 form the IV;
                // the order of these two calls fixes which bytes are which.
                key = derive.GetBytes(32);
                iv = derive.GetBytes(16);
            }
        }

        public string EncryptData(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string DecryptData(string encrypted)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
            {
                // Text that is not Base64 throws FormatException; a wrong or altered cipher
                // usually fails on padding with CryptographicException.
                byte[] cipher = Convert.FromBase64String(encrypted);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
