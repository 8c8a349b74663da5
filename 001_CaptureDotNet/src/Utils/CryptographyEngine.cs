/*
 * Implements ICryptographyEngine by passing strings straight to the Crypto class's Encrypt and
 * Decrypt methods.
 */
using Identity.Product.Services.Impl;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.Utils
{
    public class CryptographyEngine : ICryptographyEngine
    {
        public string Encrypt(string plainText)
        {
            return Crypto.Encrypt(plainText);
        }

        public string Decrypt(string encryptedText)
        {
            return Crypto.Decrypt(encryptedText);
        }
    }
}
