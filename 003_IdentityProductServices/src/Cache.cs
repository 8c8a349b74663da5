/*
 * Passes a user profile and file name straight through to HelpersImpl's cache and restore helpers,
 * adding no checks of its own.
 */
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;

namespace Identity.Product.Services
{   
    public static class Cache
    {
        public static void Write(UserProfile data, string filename)
        {
            HelpersImpl.CacheUserProfile(data, filename);
        }

        public static void Restore(UserProfile data, string filename)
        {
            HelpersImpl.RestoreUserProfileFromCache(data, filename);
        }
    }
}
