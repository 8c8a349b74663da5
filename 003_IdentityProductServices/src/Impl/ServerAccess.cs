/*
 * Wraps the sign-in server's endpoints: a browser sign-in address, a token endpoint that trades an
 * authorization code or a refresh token for a Token, a profile endpoint read with that token as
 * bearer, and a sign-in token endpoint. Each request opens its own WebClient, so an instance keeps
 * only the client values and base address fixed at construction. The GetUserProfileAsync overloads
 * run their blocking requests on the thread pool, while GetAccessToken and GetSignInToken block
 * the caller.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Identity.Product.Services.Model;
using Newtonsoft.Json.Linq;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Talks to the sign-in server that Configuration.Instance.Server names. Its address is the
    /// setting (environment variable) IdentityServer followed by the server name, e.g. IdentityServerLocal.
    /// </summary>
    internal sealed class ServerAccess
    {
        /// <summary>
        /// Set once in the constructor; the secret is sent only with token requests.
        /// </summary>
        private readonly string _clientIdentifier;
        private readonly string _clientSecretKey;
        private readonly string _languageCode;
        private readonly Uri _server;

        public ServerAccess(ProductData product)
            : this(product.ClientIdentifier, product.ClientSecretKey, product.LanguageCode)
        {
        }

        /// <summary>
        /// Takes only the values it sends, so it holds no ProductData (whose Logo needs PresentationCore).
        /// </summary>
        public ServerAccess(string clientIdentifier, string clientSecretKey, string languageCode)
        {
            _clientIdentifier = clientIdentifier;
            _clientSecretKey = clientSecretKey;
            _languageCode = languageCode;
            var setting = "IdentityServer" + Configuration.Instance.Server;
            var address = Environment.GetEnvironmentVariable(setting);
            if (string.IsNullOrEmpty(address))
                throw new InvalidOperationException("The setting " + setting + " holds no sign-in server address.");
            // The trailing slash makes relative paths append: with a base path ending in /api,
            // token resolves to /api/token, whereas without it it would resolve to /token.
            _server = new Uri(address.TrimEnd('/') + "/");
        }

        /// <summary>
        /// The sign-in page; after sign-in it goes on to the signedin address with the authorization code.
        /// </summary>
        public Uri GetSignInUrl()
        {
            // Every value is escaped, and the redirect address is built from the same base, so the
            // code comes back to signedin on this server.
            return new Uri(_server, "authorize?response_type=code&client_id=" + Escape(_clientIdentifier)
                + "&redirect_uri=" + Escape(new Uri(_server, "signedin").ToString()) + "&lang=" + Escape(_languageCode));
        }

        /// <summary>
        /// Exchanges the authorization code for tokens and reads the profile with them.
        /// </summary>
        public Task<UserProfile> GetUserProfileAsync(string authorizationCode)
        {
            // A failing request surfaces as the task's exception rather than on the calling
            // thread.
            return Task.Run(() => ReadProfile(RequestToken("authorization_code", "code", authorizationCode)));
        }

        /// <summary>
        /// Refreshes the profile's tokens with its refresh token and reads the profile with them.
        /// </summary>
        public Task<UserProfile> GetUserProfileAsync(UserProfile profile)
        {
            return Task.Run(() => ReadProfile(Refresh(profile)));
        }

        public string GetAccessToken(UserProfile profile)
        {
            // The refresh request is made only when the token reports expiry; the new values go
            // into the existing Token object, so profile.Token keeps the same reference.
            if (profile.Token.IsExpired)
                profile.Token.MemberwiseCopy(Refresh(profile));
            return profile.Token.AccessToken;
        }

        /// <summary>
        /// A short-lived token that signs the user in to the account's web pages.
        /// </summary>
        public string GetSignInToken(UserProfile profile)
        {
            using (var client = CreateClient(GetAccessToken(profile)))
            {
                // An empty form still makes this a POST; the access token, refreshed first if
                // expired, is the only credential sent.
                var response = client.UploadValues(new Uri(_server, "signintoken"), new NameValueCollection());
                return (string)JObject.Parse(Encoding.UTF8.GetString(response))["sign_in_token"];
            }
        }

        private Token Refresh(UserProfile profile)
        {
            var token = RequestToken("refresh_token", "refresh_token", profile.Token.RefreshToken);
            // RefreshTime is assigned only here, so a token obtained from an authorization code
            // leaves it unassigned.
            token.RefreshTime = DateTime.Now;
            return token;
        }

        private Token RequestToken(string grantType, string grantName, string grant)
        {
            var values = new NameValueCollection
            {
                { "grant_type", grantType },
                { grantName, grant },
                { "client_id", _clientIdentifier },
                { "client_secret", _clientSecretKey }
            };
            using (var client = CreateClient(null))
            {
                // String fields missing from the reply read as null, whereas a missing expires_in
                // makes the int cast throw.
                var json = JObject.Parse(Encoding.UTF8.GetString(client.UploadValues(new Uri(_server, "token"), values)));
                return new Token
                {
                    AccessToken = (string)json["access_token"],
                    RefreshToken = (string)json["refresh_token"],
                    ExpiresIn = (int)json["expires_in"],
                    Scope = (string)json["scope"],
                    TokenType = (string)json["token_type"],
                    CreationTime = DateTime.Now
                };
            }
        }

        private UserProfile ReadProfile(Token token)
        {
            using (var client = CreateClient(token.AccessToken))
            {
                var json = JObject.Parse(client.DownloadString(new Uri(_server, "profile")));
                // HasAccount is true for every profile read here, and the token it was read with
                // is attached so a later refresh can use its refresh token.
                return new UserProfile
                {
                    ObsaDexId = (string)json["id"],
                    ProfileName = (string)json["profile_name"],
                    DisplayName = (string)json["display_name"],
                    FirstName = (string)json["first_name"],
                    LastName = (string)json["last_name"],
                    EmailAddress = (string)json["email"],
                    IsActivated = (bool)json["is_activated"],
                    ProfilePictureUrl = (string)json["picture_url"],
                    HasAccount = true,
                    Token = token
                };
            }
        }

        private static WebClient CreateClient(string accessToken)
        {
            var client = new WebClient { Encoding = Encoding.UTF8 };
            // Token requests pass null, so they carry no Authorization header and authenticate
            // with the client id and secret in the form instead.
            if (accessToken != null)
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
            return client;
        }

        private static string Escape(string value)
        {
            // A null value becomes an empty parameter instead of throwing.
            return Uri.EscapeDataString(value ?? string.Empty);
        }
    }
}
