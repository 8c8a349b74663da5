/*
 * Saving serializes the profile to XML text in memory, encrypts it and overwrites UserProfile.dat.
 * Restoring reverses those steps and copies the result onto the caller's profile object instead of
 * returning a new one.
 */
using System.IO;
using System.Xml.Serialization;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Keeps the profile in an encrypted XML file in the cache folder; XmlIgnore members stay out.
    /// </summary>
    internal static class HelpersImpl
    {
        private const string CacheFileName = "UserProfile.dat";

        public static void CacheUserProfile(UserProfile profile, string folder)
        {
            // Does nothing when the folder already exists, so a first save works on an empty
            // cache.
            Directory.CreateDirectory(folder);
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(UserProfile)).Serialize(writer, profile);
                File.WriteAllText(Path.Combine(folder, CacheFileName), Crypto.Encrypt(writer.ToString()));
            }
        }

        public static void RestoreUserProfileFromCache(UserProfile profile, string folder)
        {
            var path = Path.Combine(folder, CacheFileName);
            // With no cached file, the profile is left exactly as the caller passed it.
            if (!File.Exists(path))
                return;
            // DPAPI in CurrentUser scope means only the Windows user who cached the file can
            // decrypt it.
            using (var reader = new StringReader(Crypto.Decrypt(File.ReadAllText(path))))
                profile.MemberwiseCopy((UserProfile)new XmlSerializer(typeof(UserProfile)).Deserialize(reader));
        }
    }
}
