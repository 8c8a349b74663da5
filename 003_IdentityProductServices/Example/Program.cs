using System;
using System.IO;
using System.Windows;
using Identity.Product.Services;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Example
{
    /// <summary>
    /// Prints each callback; refuses every key and every trial extension.
    /// </summary>
    internal sealed class PrintingCallback : IProductCallback
    {
        public void Purchase() { Console.WriteLine("callback: Purchase"); }
        public void Register() { Console.WriteLine("callback: Register"); }
        public void Subscribe() { Console.WriteLine("callback: Subscribe"); }
        public void Survey() { Console.WriteLine("callback: Survey"); }
        public bool ExtendTrial() { Console.WriteLine("callback: ExtendTrial, refused"); return false; }
        public bool Unlock(string key) { Console.WriteLine("callback: Unlock, key refused"); return false; }
        public void GoPurchaseHistory() { Console.WriteLine("callback: GoPurchaseHistory"); }
        public void GoAccount() { Console.WriteLine("callback: GoAccount"); }
        public void GetFeedback() { Console.WriteLine("callback: GetFeedback"); }
        public void BlockAutoStart() { Console.WriteLine("callback: BlockAutoStart"); }
        public void OnSignedIn() { Console.WriteLine("callback: OnSignedIn"); }
        public void OnSignedOut() { Console.WriteLine("callback: OnSignedOut"); }
        public void OnSignInError(string message) { Console.WriteLine("callback: OnSignInError " + message); }
        public void OnSignInRefused() { Console.WriteLine("callback: OnSignInRefused"); }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The server calls go to the address in the setting IdentityServerLocal (the sign-in server stand-in).
            Configuration.Instance.Server = Configuration.ServerEnum.Local;
            var folder = Path.Combine(Path.GetTempPath(), "IdentityProductExample");
            // The product can be registered and bought: the sign-in window shows Register and Buy now, the account window Buy now.
            var profile = new UserProfile { CanRegister = true, CanPurchase = true };
            var callback = new PrintingCallback();

            Cache.Restore(profile, folder);
            Console.WriteLine("Cached profile: " + (profile.IsSignedIn ? profile.DisplayName + ", signed in" : "not signed in"));
            try
            {
                RunAccountController(profile, callback, folder);
            }
            catch (Exception ex) when (ex is TypeLoadException || ex is FileNotFoundException)
            {
                // ProductData and AccountController need PresentationCore (WPF).
                Console.WriteLine("AccountController steps run on Windows only: " + ex.Message);
            }
        }

        private static void RunAccountController(UserProfile profile, IProductCallback callback, string folder)
        {
            var product = new ProductData
            {
                ClientIdentifier = "example-client",
                ClientSecretKey = "example-secret",
                LanguageCode = "en",
                Name = "Example",
                ProfileCacheFolder = folder
            };
            var controller = new AccountController(product, profile, callback, null, null, null, null, IntPtr.Zero);
            controller.RestoreUserProfileFromCache();
            Console.WriteLine("Signed in: " + controller.IsSignedIn());

            // Opens the sign-in window first when nobody is signed in.
            Console.WriteLine("Access token: " + controller.GetAccessToken());
            Console.WriteLine("Sign-in token: " + controller.GetSignInToken());

            // The enter-key window hands the key to the callback, which refuses it.
            Console.WriteLine("Key accepted: " + controller.ShowEnterKey());
            // The account window's actions reach the callback; the example goes on once it is closed.
            var app = new Application { ShutdownMode = ShutdownMode.OnLastWindowClose };
            controller.ShowAccountWindow();
            app.Run();

            controller.SignOut();
            Console.WriteLine("Signed in after sign-out: " + controller.IsSignedIn());

            // Cached after the sign-out, so the next run starts signed out.
            controller.CacheUserProfile();
            var restored = new UserProfile();
            Cache.Restore(restored, folder);
            Console.WriteLine("Restored from cache: " + restored.DisplayName + " <" + restored.EmailAddress + ">");
        }
    }
}
