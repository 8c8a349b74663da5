using System;

namespace Identity.Product.Services.Impl
{
    internal static class Helpers
    {
        /// <summary>
        /// Returns the code parameter of the sign-in page's response (an address or a query string),
        /// or an empty string when it holds none.
        /// </summary>
        public static string ParseAuthorizationCode(string response)
        {
            if (string.IsNullOrEmpty(response))
                return string.Empty;
            var query = response.Substring(response.IndexOf('?') + 1);
            foreach (var pair in query.Split('&', '#'))
            {
                if (pair.StartsWith("code=", StringComparison.Ordinal))
                    return Uri.UnescapeDataString(pair.Substring(5));
            }
            return string.Empty;
        }
    }
}
