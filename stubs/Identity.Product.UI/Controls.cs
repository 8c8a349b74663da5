// Stand-in for the sign-in UI library's controls (Identity.Product.UI.Controls): only what this project calls.
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Controls
{
    /// <summary>Shows the signed-in state held by its ProfileViewModel.</summary>
    public class SignInControl : UserControl
    {
        public void SetRegisteredUser(bool registered)
        {
            var vm = DataContext as ProfileViewModel;
            if (vm != null)
                vm.Registered = registered;
        }

        public void BeginUpdate()
        {
            var vm = DataContext as ProfileViewModel;
            if (vm != null)
                vm.Loading = true;
        }

        public void Update(bool signedIn, string displayName, string emailAddress, string profilePictureUrl)
        {
            var vm = DataContext as ProfileViewModel;
            if (vm != null)
                vm.Update(signedIn, displayName, emailAddress, profilePictureUrl);
            Content = signedIn ? displayName + " <" + emailAddress + ">" : string.Empty;
        }
    }

    public class BuyNowControl : UserControl
    {
    }

    /// <summary>
    /// Opens the SignInViewModel's sign-in page and hands the address that carries the
    /// authorization code to ClientAuthorizationResponse.
    /// </summary>
    public class SignInWebviewControl : UserControl
    {
        public SignInWebviewControl()
        {
            var browser = new WebBrowser();
            browser.Navigated += OnNavigated;
            Content = browser;
            Loaded += (sender, args) =>
            {
                var vm = DataContext as SignInViewModel;
                if (vm != null && vm.SignInContentUri != null)
                    browser.Navigate(vm.SignInContentUri);
            };
        }

        public Action<string> ClientAuthorizationResponse { get; set; }

        internal event EventHandler Authorized;

        private void OnNavigated(object sender, NavigationEventArgs e)
        {
            if (e.Uri == null || e.Uri.Query.IndexOf("code=", StringComparison.Ordinal) < 0)
                return;
            if (ClientAuthorizationResponse != null)
                ClientAuthorizationResponse(e.Uri.ToString());
            if (Authorized != null)
                Authorized(this, EventArgs.Empty);
        }
    }
}
