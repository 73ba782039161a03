// Stand-in for the maker's PxUtils library (not served): a small working replacement written
// from FormBuilder's callers. ProtectData encrypts form text reversibly (AES, key derived from
// the password) so saved, temporary and exported form files can be read back.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PxUtils
{
    public static class ProtectData
    {
        // Passphrase used when the caller gives none (temporary and saved form files).
        private const string DefaultPassword = "PxUtils.ProtectData";
        private const int SaltSize = 16;
        private const int Iterations = 10000;

        public static string Encrypt(string text)
        {
            return Encrypt(text, DefaultPassword);
        }

        public static string Decrypt(string text)
        {
            return Decrypt(text, DefaultPassword);
        }

        public static string Encrypt(string text, string password)
        {
            byte[] salt = new byte[SaltSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            using (Aes aes = CreateAes(password, salt))
            using (MemoryStream output = new MemoryStream())
            {
                output.Write(salt, 0, salt.Length);
                using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                    crypto.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Reverses Encrypt. Throws CryptographicException or FormatException when the text was
        /// not encrypted with this password.
        /// </summary>
        public static string Decrypt(string text, string password)
        {
            byte[] data = Convert.FromBase64String(text.Trim());
            if (data.Length < SaltSize)
            {
                throw new CryptographicException("The data is not an encrypted form.");
            }
            byte[] salt = new byte[SaltSize];
            Array.Copy(data, salt, SaltSize);
            using (Aes aes = CreateAes(password, salt))
            using (MemoryStream input = new MemoryStream(data, SaltSize, data.Length - SaltSize))
            using (CryptoStream crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static Aes CreateAes(string password, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password ?? "", salt, Iterations))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }
    }
}
