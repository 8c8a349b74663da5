/*
 * Tests ServerAccess, Cache and UserProfile against a SignInService started on a free loopback
 * port for each test, since xUnit builds a new instance per test and disposes it afterwards. The
 * constructor points the process-wide environment variable and the Configuration.Instance
 * singleton at that server before it creates ServerAccess, so every call below goes to the local
 * server. SignInPageCode acts as the browser to obtain a fresh authorization code. The tests then
 * exchange that code for a profile, refresh tokens and check what happens when a code or refresh
 * token is refused.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Identity.Product.Services;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;
using SignInServer;
using Xunit;

// AccountController and AccountControllerImpl hold ProductData and ColorTheme, which need PresentationCore, so
// under Mono the jobs run through Cache and ServerAccess, the deepest parts without WPF types.
public sealed class ServicesTests : IDisposable
{
    private readonly SignInService _server;
    private readonly ServerAccess _access;

    public ServicesTests()
    {
        // Port 0 lets the system pick a free port; the listener is stopped right away so that
        // SignInService can bind the same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        listener.Stop();
        _server = new SignInService(address, "ann@example.test", "Ann Lee", 3600);
        _server.Start();
        // Both settings are process-wide and outlive the test, so each constructor overwrites them
        // with its own port.
        Environment.SetEnvironmentVariable("IdentityServerLocal", address);
        Configuration.Instance.Server = Configuration.ServerEnum.Local;
        _access = new ServerAccess("client", "secret", "en");
    }

    public void Dispose()
    {
        // This stops the server so that the next test's instance can start its own.
        _server.Dispose();
    }

    // As the sign-in window's browser: the sign-in page's link leads to a page it shows, whose address carries the code.
    private string SignInPageCode()
    {
        string page;
        using (var client = new WebClient())
            page = client.DownloadString(_access.GetSignInUrl());
        // This takes the first href on the page; HtmlDecode turns entities such as &amp; in the
        // attribute back into the real query separators.
        var link = WebUtility.HtmlDecode(Regex.Match(page, "href=\"([^\"]*)\"").Groups[1].Value);
        // WebRequest follows redirects, so ResponseUri is the final address, the one that carries
        // the code.
        using (var response = WebRequest.Create(link).GetResponse())
        {
            Assert.StartsWith("text/html", response.ContentType);
            return Helpers.ParseAuthorizationCode(response.ResponseUri.ToString());
        }
    }

    [Fact]
    public void CacheWriteAndRestoreRoundTrip()
    {
        // A new GUID folder keeps runs apart, and it is deleted at the end.
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var profile = new UserProfile { EmailAddress = "ann@example.test", DisplayName = "Ann", SoftwareKey = "key" };
        profile.Token.AccessToken = "access";
        profile.Token.ExpiresIn = 60;
        profile.Token.CreationTime = DateTime.Now;
        Cache.Write(profile, folder);
        // Cache writes one file, and the address never appears in it as plain text.
        Assert.DoesNotContain("ann@example.test", File.ReadAllText(Directory.GetFiles(folder)[0]));

        var restored = new UserProfile();
        Cache.Restore(restored, folder);
        Assert.Equal("ann@example.test", restored.EmailAddress);
        Assert.Equal("access", restored.Token.AccessToken);
        // The token was created now with a 60-second lifetime, so it is still valid after the
        // restore.
        Assert.True(restored.IsSignedIn);
        Assert.Null(restored.SoftwareKey);      // XmlIgnore stays out
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SignInCodeGivesTokensProfileAndRefresh()
    {
        // Result blocks on the task, so a failure arrives as an AggregateException, as
        // RefusedCodeAndFailedRefresh expects.
        var profile = _access.GetUserProfileAsync(SignInPageCode()).Result;
        Assert.True(profile.IsSignedIn);
        Assert.Equal("Ann Lee", profile.DisplayName);
        Assert.Equal("ann@example.test", profile.EmailAddress);
        var access = _access.GetAccessToken(profile);
        Assert.Equal(profile.Token.AccessToken, access);
        Assert.False(string.IsNullOrEmpty(_access.GetSignInToken(profile)));

        // This overload uses the profile's refresh token and returns a new access token.
        var refreshed = _access.GetUserProfileAsync(profile).Result;
        Assert.NotEqual(access, refreshed.Token.AccessToken);
        Assert.True(refreshed.Token.IsRefreshed);
        Assert.Equal("ann@example.test", refreshed.EmailAddress);
    }

    [Fact]
    public void ExpiredTokenIsRefreshedBeforeUse()
    {
        var profile = _access.GetUserProfileAsync(SignInPageCode()).Result;
        var old = profile.Token.AccessToken;
        // A zero lifetime makes the token expired, and an expired, unrefreshed token counts as not
        // signed in.
        profile.Token.ExpiresIn = 0;
        Assert.True(profile.Token.IsExpired);
        Assert.False(profile.IsSignedIn);

        // GetAccessToken refreshes the expired token in place on the same profile before it
        // returns.
        Assert.NotEqual(old, _access.GetAccessToken(profile));
        Assert.False(profile.Token.IsExpired);
        Assert.True(profile.Token.IsRefreshed);
        // Once the token is refreshed, IsSignedIn stays true even at zero lifetime.
        profile.Token.ExpiresIn = 0;
        Assert.True(profile.IsSignedIn);
    }

    [Fact]
    public void RefusedCodeAndFailedRefresh()
    {
        // An unknown code fails as a WebException wrapped by Result.
        Assert.IsType<WebException>(Assert.Throws<AggregateException>(() => _access.GetUserProfileAsync("never-issued").Result).InnerException);
        var code = SignInPageCode();
        var profile = _access.GetUserProfileAsync(code).Result;
        Assert.Throws<AggregateException>(() => _access.GetUserProfileAsync(code).Result);     // used once only

        profile.Token.RefreshToken = "never-issued";
        Assert.Throws<AggregateException>(() => _access.GetUserProfileAsync(profile).Result);
        // AccountControllerImpl clears the profile after a failed refresh: the account stays, the sign-in goes.
        profile.Clear();
        Assert.False(profile.IsSignedIn);
        Assert.Equal(string.Empty, profile.EmailAddress);
        Assert.True(profile.HasAccount);
    }

    [Fact]
    public void MemberwiseCopyKeepsTokenInstanceAndXmlIgnoreMembers()
    {
        var profile = new UserProfile { SoftwareKey = "mine", EmailAddress = "old" };
        var token = profile.Token;
        // A null source leaves every member as it was.
        profile.MemberwiseCopy(null);
        Assert.Equal("old", profile.EmailAddress);

        var copy = new UserProfile { SoftwareKey = "theirs", EmailAddress = "new", HasAccount = true };
        copy.Token.AccessToken = "a";
        profile.MemberwiseCopy(copy);
        Assert.Equal("new", profile.EmailAddress);
        Assert.True(profile.HasAccount);
        Assert.Equal("mine", profile.SoftwareKey);
        // The copy writes into the existing Token object rather than replacing it, so references
        // held elsewhere see the new values.
        Assert.Same(token, profile.Token);
        Assert.Equal("a", token.AccessToken);
        Assert.Equal(new DateTime(1601, 1, 1), token.CreationTime);   // a default time is not copied
    }
}
