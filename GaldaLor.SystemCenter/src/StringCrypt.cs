// The product's string encryption (GaldaLor.Utilities.StringCrypt), missing from the first
// commit: the at-rest encoding of the user names and passwords in StorageSystems.xml.
// AES with a key derived from a password kept in this class; text in and out is Base64.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GaldaLor.Utilities
{
    public static class StringCrypt
    {
        private const string cryptPassword = "GaldaLor.SystemCenter.StorageSystems";
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("SCStorageSystemsSalt");

        public static string EncryptStringWithPassword(string clearText)
        {
            if (clearText == null)
                return null;
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] clear = Encoding.UTF8.GetBytes(clearText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(clear, 0, clear.Length));
            }
        }

        public static string DecryptStringWithPassword(string cipherText)
        {
            if (cipherText == null)
                return null;
            using (Aes aes = CreateAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(cryptPassword, salt, 1000))
            {
                aes.Key = keyBytes.GetBytes(32);
                aes.IV = keyBytes.GetBytes(16);
            }
            return aes;
        }
    }
}
