using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace track.domain.Helpers
{
    /// <summary>
    /// Encrypts and decrypts the personal-data columns (AES, key and IV derived from one pass phrase
    /// kept here). Text is stored as Base64.
    /// </summary>
    public static class CryptorEngine
    {
        private const string PassPhrase = "track.domain.CryptorEngine";
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("track.domain.salt");

        private static SymmetricAlgorithm CreateAlgorithm()
        {
            var aes = Aes.Create();
            using (var derive = new Rfc2898DeriveBytes(PassPhrase, Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }

        /// <summary>Null or empty text is returned as it is.</summary>
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using (var aes = CreateAlgorithm())
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Null or empty text is returned as it is; text that is not a value this class encrypted is
        /// returned unchanged too: the HR import of the service writes the employee's companyName
        /// in plain text (the company token), and the employee lists decrypt that column.
        /// </summary>
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            try
            {
                byte[] cipher = Convert.FromBase64String(text);
                using (var aes = CreateAlgorithm())
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            // Not Base64, or not whole AES blocks (Mono throws ArgumentException for "ACME").
            catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
            {
                return text;
            }
        }
    }
}
