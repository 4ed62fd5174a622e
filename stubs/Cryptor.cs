// Stand-in for Cryptor (an outside library that no package registry serves): reversible AES
// encryption of the stored passwords, and random passwords.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cryptor
{
    public static class Cryptor
    {
        private static readonly byte[] Key = new Rfc2898DeriveBytes("IISFtpManager", Encoding.UTF8.GetBytes("Cryptor.Key"), 1000).GetBytes(32);

        /// <summary>
        /// Gives Base64 of a random IV followed by the AES cipher text; null gives null.
        /// </summary>
        public static string Encrypt(string plainText)
        {
            if (plainText == null)
                return null;

            using (var aes = Aes.Create())
            using (var stream = new MemoryStream())
            {
                aes.Key = Key;
                stream.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static string Decrypt(string encryptedText)
        {
            if (encryptedText == null)
                return null;

            var data = Convert.FromBase64String(encryptedText);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
            }
        }
    }

    public static class PasswordHelper
    {
        private const string Characters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>
        /// A password of letters and digits from a cryptographic random source.
        /// </summary>
        public static string CreateSimplePassword(int length)
        {
            var password = new StringBuilder(length);
            var buffer = new byte[1];
            using (var random = RandomNumberGenerator.Create())
            {
                while (password.Length < length)
                {
                    random.GetBytes(buffer);
                    // Bytes beyond the last whole multiple of the alphabet are dropped, so every
                    // character is equally likely.
                    if (buffer[0] < 256 - 256 % Characters.Length)
                        password.Append(Characters[buffer[0] % Characters.Length]);
                }
            }
            return password.ToString();
        }
    }
}
