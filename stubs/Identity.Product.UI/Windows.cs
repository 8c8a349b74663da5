// Stand-in for the sign-in UI library's windows (Identity.Product.UI.Windows): only what this project calls.
using System;
using System.Windows;
using Identity.Product.UI.Controls;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Windows
{
    /// <summary>Hosts the sign-in page and closes accepted once an authorization code came back.</summary>
    public class SignInWindow : Window
    {
        private readonly SignInWebviewControl _webview = new SignInWebviewControl();

        public SignInWindow()
        {
            Width = 480;
            Height = 640;
            Content = _webview;
            _webview.Authorized += (sender, args) => DialogResult = true;
        }

        public Action<string> ClientAuthorizationResponse
        {
            get { return _webview.ClientAuthorizationResponse; }
            set { _webview.ClientAuthorizationResponse = value; }
        }

        public void Update(bool signedIn, bool expired, string displayName, string emailAddress, string profilePictureUrl)
        {
            var vm = DataContext as SignInViewModel;
            if (vm == null)
                return;
            vm.SignedIn = signedIn;
            vm.PurchaseVm.Expired = expired;
            vm.ProfileVm.Update(signedIn, displayName, emailAddress, profilePictureUrl);
            Title = signedIn ? displayName : string.Empty;
        }

        public void UpdateTrial(int trialLength, int daysLeft, bool extended, bool expired)
        {
            var vm = DataContext as SignInViewModel;
            if (vm == null)
                return;
            vm.PurchaseVm.TrialLength = trialLength;
            vm.PurchaseVm.DaysRemaining = daysLeft;
            vm.PurchaseVm.IsExtendedTrial = extended;
            vm.PurchaseVm.Expired = expired;
        }
    }

    public class AccountWindow : Window
    {
    }
}
