using System;
using System.Security.Cryptography;
using System.Text;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Reversible encryption of a string for the current Windows user (DPAPI); the result is Base64.
    /// </summary>
    public static class Crypto
    {
        public static string Encrypt(string plainText)
        {
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string Decrypt(string encryptedText)
        {
            var data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedText), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
