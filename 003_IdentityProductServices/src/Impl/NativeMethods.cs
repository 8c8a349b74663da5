/*
 * Declares WinINet entry points and the cache-entry struct they fill. Cache entries are walked
 * with FindFirstUrlCacheEntry, FindNextUrlCacheEntry and FindCloseUrlCache, removed with
 * DeleteUrlCacheEntry, and InternetSetOption sets options.
 */
using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// WinINet calls used to clear session and sign-in cookies.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Sequential layout keeps the fields in the native struct's order, which marshalling
        /// depends on; Auto picks the Unicode entry points on Windows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct INTERNET_CACHE_ENTRY_INFO
        {
            public uint dwStructSize;
            public string lpszSourceUrlName;
            public string lpszLocalFileName;
            public uint CacheEntryType;
            public uint dwUseCount;
            public uint dwHitRate;
            public uint dwSizeLow;
            public uint dwSizeHigh;
            public FILETIME LastModifiedTime;
            public FILETIME ExpireTime;
            public FILETIME LastAccessTime;
            public FILETIME LastSyncTime;
            public IntPtr lpHeaderInfo;
            public uint dwHeaderInfoSize;
            public string lpszFileExtension;
            public uint dwExemptDelta;
        }

        /// <summary>
        /// SetLastError lets callers read the Win32 error with Marshal.GetLastWin32Error after a
        /// false or zero return.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        public static extern bool InternetSetOption(IntPtr hInternet, uint dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// On a too-small buffer the call fails and writes the needed size into the ref argument,
        /// so callers allocate and retry.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindFirstUrlCacheEntry(string lpszUrlSearchPattern, IntPtr lpFirstCacheEntryInfo, ref int lpdwFirstCacheEntryInfoBufferSize);

        /// <summary>
        /// Returns false once no entries remain, and uses the same buffer-size protocol as the
        /// first call.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool FindNextUrlCacheEntry(IntPtr hEnumHandle, IntPtr lpNextCacheEntryInfo, ref int lpdwNextCacheEntryInfoBufferSize);

        /// <summary>
        /// Releases the handle returned by FindFirstUrlCacheEntry.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        public static extern bool FindCloseUrlCache(IntPtr hEnumHandle);

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool DeleteUrlCacheEntry(string lpszUrlName);
    }
}
