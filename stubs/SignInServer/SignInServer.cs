// Stand-in for the product's sign-in service: a small HTTP server on the address in IdentityServerLocal that answers what
// Identity.Product.Services.Impl.ServerAccess sends (authorize, token, profile, signintoken) and the signedin page.
// Its sign-in page (authorize) signs in its one user by a link to the signedin page with a code; it issues
// codes and tokens and accepts only those it issued.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace SignInServer
{
    public sealed class SignInService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _codes = new Dictionary<string, string>();
        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private readonly string _userId = NewId();
        private readonly string _email;
        private readonly string _displayName;
        private readonly int _expiresIn;

        /// <param name="prefix">The address to answer on, e.g. http://127.0.0.1:8731/.</param>
        public SignInService(string prefix, string email, string displayName, int expiresIn)
        {
            _listener.Prefixes.Add(prefix.TrimEnd('/') + "/");
            _email = email;
            _displayName = displayName;
            _expiresIn = expiresIn;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            var prefix = Environment.GetEnvironmentVariable("IdentityServerLocal");
            if (string.IsNullOrEmpty(prefix) || args.Length < 2)
            {
                Console.WriteLine("usage: IdentityServerLocal=http://127.0.0.1:<port>/ SignInServer <email> <display name>");
                return;
            }
            using (var service = new SignInService(prefix, args[0], args[1], 3600))
            {
                service.Start();
                Console.WriteLine("Sign-in server stand-in on " + prefix + ", press Enter to stop.");
                Console.ReadLine();
            }
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;     // closed
                }
                try
                {
                    lock (_listener)
                        Answer(context);
                }
                catch (Exception ex)
                {
                    Reply(context.Response, 500, new { error = ex.Message });
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var path = request.Url.AbsolutePath.TrimEnd('/');
            switch (path.Substring(path.LastIndexOf('/') + 1))
            {
                case "authorize":
                    var redirect = request.QueryString["redirect_uri"];
                    if (string.IsNullOrEmpty(redirect) || request.QueryString["response_type"] != "code")
                    {
                        Reply(response, 400, new { error = "invalid_request" });
                        return;
                    }
                    var code = NewId();
                    _codes[code] = request.QueryString["client_id"];
                    // The sign-in page: its one link signs the user in and leads to the signedin page with the code.
                    var target = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + code;
                    ReplyPage(response, "<a href=\"" + WebUtility.HtmlEncode(target) + "\">Sign in as " + WebUtility.HtmlEncode(_displayName) + "</a>");
                    return;
                case "signedin":
                    ReplyPage(response, "Signed in.");
                    return;
                case "token":
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    var form = HttpUtility.ParseQueryString(body);
                    string client;
                    var granted = form["grant_type"] == "authorization_code"
                        ? form["code"] != null && _codes.TryGetValue(form["code"], out client) && client == form["client_id"] && _codes.Remove(form["code"])
                        : form["grant_type"] == "refresh_token" && form["refresh_token"] != null && _refreshTokens.Remove(form["refresh_token"]);
                    if (!granted)
                    {
                        Reply(response, 400, new { error = "invalid_grant" });
                        return;
                    }
                    var accessToken = NewId();
                    var refreshToken = NewId();
                    _accessTokens[accessToken] = DateTime.UtcNow.AddSeconds(_expiresIn);
                    _refreshTokens.Add(refreshToken);
                    Reply(response, 200, new { access_token = accessToken, refresh_token = refreshToken, expires_in = _expiresIn, scope = "profile", token_type = "Bearer" });
                    return;
                case "profile":
                    if (!Authorized(request, response))
                        return;
                    var space = _displayName.IndexOf(' ');
                    Reply(response, 200, new
                    {
                        id = _userId,
                        profile_name = _email,
                        display_name = _displayName,
                        first_name = space < 0 ? _displayName : _displayName.Substring(0, space),
                        last_name = space < 0 ? string.Empty : _displayName.Substring(space + 1),
                        email = _email,
                        is_activated = true,
                        picture_url = string.Empty
                    });
                    return;
                case "signintoken":
                    if (Authorized(request, response))
                        Reply(response, 200, new { sign_in_token = NewId() });
                    return;
                default:
                    Reply(response, 404, new { error = "not_found" });
                    return;
            }
        }

        private bool Authorized(HttpListenerRequest request, HttpListenerResponse response)
        {
            var header = request.Headers["Authorization"] ?? string.Empty;
            DateTime expiry;
            if (header.StartsWith("Bearer ") && _accessTokens.TryGetValue(header.Substring(7), out expiry) && expiry > DateTime.UtcNow)
                return true;
            Reply(response, 401, new { error = "invalid_token" });
            return false;
        }

        private static void Reply(HttpListenerResponse response, int status, object answer)
        {
            var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        /// <summary>A page the sign-in window's browser shows.</summary>
        private static void ReplyPage(HttpListenerResponse response, string body)
        {
            var data = Encoding.UTF8.GetBytes("<html><body>" + body + "</body></html>");
            response.ContentType = "text/html; charset=utf-8";
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
