// Stand-in for the sign-in UI library's windows (Identity.Product.UI.Windows): the sign-in window (sign-in page,
// enter-key and trial views) and the account window, each calling back the controller of its view model.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Windows
{
    /// <summary>
    /// Hosts the sign-in page and closes accepted once an authorization code came back. In the
    /// EnterKeyViewState it shows a key box instead; the buttons show as the view model's flags say.
    /// </summary>
    public class SignInWindow : Window
    {
        private const string EnterKeyViewState = "EnterKeyViewState";
        private const string ExpiredViewState = "ExpiredViewState";

        private readonly SignInWebviewControl _webview = new SignInWebviewControl();
        private readonly TextBlock _notice = new TextBlock { Padding = new Thickness(8), TextWrapping = TextWrapping.Wrap };
        private readonly TextBox _key = new TextBox { Margin = new Thickness(8) };
        private readonly StackPanel _keyView = new StackPanel();
        private readonly WrapPanel _buttons = new WrapPanel { Margin = new Thickness(4) };
        private readonly Button _register, _buy, _enterKey, _extend, _continue, _signOut, _newsletter, _survey, _noAutoStart, _accept;
        private SignInViewModel _vm;

        public SignInWindow()
        {
            Width = 480;
            Height = 640;
            _keyView.Children.Add(new TextBlock { Margin = new Thickness(8, 8, 8, 0), Text = "Software key:" });
            _keyView.Children.Add(_key);
            _register = Buttons.Add(_buttons, "Register", () => Controller.RegisterProduct());
            _buy = Buttons.Add(_buttons, "Buy now", () => Controller.PurchaseProduct());
            _extend = Buttons.Add(_buttons, "Extend trial", () => Controller.ExtendTrial());
            _enterKey = Buttons.Add(_buttons, "Enter key", () => _vm.CurrentViewState = EnterKeyViewState);
            _continue = Buttons.Add(_buttons, "Continue", () => Controller.SignInToAccountAsync());
            _signOut = Buttons.Add(_buttons, "Sign out", () => Controller.SignOutOfAccount());
            _newsletter = Buttons.Add(_buttons, "Subscribe to newsletter", () => Controller.SubscribeNewsletter());
            _survey = Buttons.Add(_buttons, "Take survey", () => Controller.TakeSurvey());
            _noAutoStart = Buttons.Add(_buttons, "Don't start automatically", () => Controller.BlockAutoStart());
            _accept = Buttons.Add(_buttons, "Accept", () => DialogResult = Controller.UnlockProductFromKey(_key.Text));
            Buttons.Add(_buttons, "Cancel", () => DialogResult = false);

            var layout = new DockPanel();
            DockPanel.SetDock(_notice, Dock.Top);
            DockPanel.SetDock(_buttons, Dock.Bottom);
            DockPanel.SetDock(_keyView, Dock.Top);
            layout.Children.Add(_notice);
            layout.Children.Add(_buttons);
            layout.Children.Add(_keyView);
            layout.Children.Add(_webview);
            Content = layout;
            _webview.Authorized += (sender, args) => DialogResult = true;
            DataContextChanged += (sender, args) =>
            {
                if (_vm != null)
                    _vm.PropertyChanged -= OnViewModelChanged;
                _vm = DataContext as SignInViewModel;
                if (_vm != null)
                    _vm.PropertyChanged += OnViewModelChanged;
                ShowView();
            };
        }

        public Action<string> ClientAuthorizationResponse
        {
            get { return _webview.ClientAuthorizationResponse; }
            set { _webview.ClientAuthorizationResponse = value; }
        }

        private IAccountController Controller
        {
            get { return _vm.Controller; }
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
            ShowView();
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
            ShowView();
        }

        private void OnViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            ShowView();
        }

        /// <summary>The sign-in view turns into the trial view once the trial has expired.</summary>
        private void ShowView()
        {
            if (_vm == null)
                return;
            if (_vm.PurchaseVm.Expired && string.IsNullOrEmpty(_vm.CurrentViewState))
            {
                _vm.CurrentViewState = ExpiredViewState;
                return;
            }
            var enterKey = _vm.CurrentViewState == EnterKeyViewState;
            var expired = _vm.CurrentViewState == ExpiredViewState;
            _notice.Text = enterKey ? "Enter the software key for " + _vm.ProductVm.ProductName + "."
                : expired ? "The " + (_vm.PurchaseVm.IsExtendedTrial ? "extended " : string.Empty) + "trial of " + _vm.PurchaseVm.ProductName + " has ended."
                : string.Empty;
            _notice.Foreground = _vm.BannerForeground;
            _notice.Background = _vm.BannerBackground;
            Show(_notice, _notice.Text.Length > 0);
            Show(_keyView, enterKey);
            Show(_accept, enterKey);
            Show(_webview, !enterKey);
            Show(_register, !enterKey && _vm.UserCanRegister);
            Show(_buy, !enterKey && _vm.ProfileVm.ShowBuyNow);
            Show(_extend, expired && !_vm.PurchaseVm.IsExtendedTrial);
            Show(_enterKey, !enterKey);
            Show(_continue, !enterKey && _vm.SignedIn);
            Show(_signOut, !enterKey && _vm.SignedIn);
            Show(_newsletter, !enterKey);
            Show(_survey, !enterKey);
            Show(_noAutoStart, !enterKey);
        }

        private static void Show(UIElement element, bool visible)
        {
            element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>Shows the signed-in name and e-mail of its ProfileViewModel and offers the account actions.</summary>
    public class AccountWindow : Window
    {
        private readonly TextBlock _user = new TextBlock { Margin = new Thickness(8) };
        private readonly Button _buy;
        private ProfileViewModel _vm;

        public AccountWindow()
        {
            Width = 360;
            SizeToContent = SizeToContent.Height;
            var panel = new StackPanel();
            panel.Children.Add(_user);
            Buttons.Add(panel, "Account information", () => _vm.Controller.ShowAccountInformation());
            Buttons.Add(panel, "Purchase history", () => _vm.Controller.ShowPurchaseHistory());
            Buttons.Add(panel, "Feedback", () => _vm.Controller.GetFeedback());
            _buy = Buttons.Add(panel, "Buy now", () => _vm.Controller.PurchaseProduct());
            Buttons.Add(panel, "Sign out", () =>
            {
                if (_vm.Controller.SignOutOfAccount())
                    Close();
            });
            Content = panel;
            DataContextChanged += (sender, args) =>
            {
                _vm = DataContext as ProfileViewModel;
                if (_vm == null)
                    return;
                _user.Text = _vm.DisplayName + Environment.NewLine + _vm.EmailAddress;
                Foreground = _vm.AccountForeground;
                Background = _vm.AccountBackground;
                _buy.Visibility = _vm.ShowBuyNow ? Visibility.Visible : Visibility.Collapsed;
            };
        }
    }

    internal static class Buttons
    {
        /// <summary>Adds a button that runs the action when clicked.</summary>
        public static Button Add(Panel panel, string text, Action click)
        {
            var button = new Button { Content = text, Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += (sender, args) => click();
            panel.Children.Add(button);
            return button;
        }
    }
}
