/*
 * Coordinates account sign-in for a WPF desktop product. It builds view models from a shared
 * UserProfile and ProductData, and shows modal sign-in and modeless account windows owned by a
 * native parent window. Host events go back to the app through IProductCallback. Sign-in results
 * arrive through HandleAuthorizationResponse or RefreshSignInAsync: each fetches the profile on a
 * background task, copies it into the shared profile, updates the windows through their
 * dispatchers and then signals a static completion event. GetAccessToken and GetSignInToken prompt
 * and block on that event, so one call can yield a token. Sign-out and successful sign-in also
 * remove some cookie entries from the URL cache through native calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Identity.Product.Logging;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Providers;
using Identity.Product.UI.ViewModel;
using Identity.Product.UI.Windows;

namespace Identity.Product.Services.Impl
{
    // This implements the whole IAccountController interface (which the app uses for Account stuff)
    internal sealed class AccountControllerImpl : IAccountController
    {
        /// <summary>
        /// Win32 error code checked against Marshal.GetLastWin32Error in NextCookie, to tell the
        /// normal end of the cookie enumeration from a real failure.
        /// </summary>
        private const int ErrorNoMoreItems = 259;
        /// <summary>
        /// Option value passed to InternetSetOption in ClearSessionCookies; the log message there
        /// names it as the end-browser-session option.
        /// </summary>
        private const uint InternetOptionEndBrowserSession = 42;

        private readonly ProductData _product;
        /// <summary>
        /// Shared mutable state: sign-in paths copy fetched data into this same instance
        /// (MemberwiseCopy), clear it or sign it out, but never replace the reference. View models
        /// built later, and ProfileData callers, therefore read current values.
        /// </summary>
        private readonly UserProfile _profile;
        /// <summary>
        /// May be null. Every call into it is guarded by a null check, except in
        /// UnlockProductFromKey, which throws instead.
        /// </summary>
        private readonly IProductCallback _callback;
        private readonly IContentProvider _provider;
        private readonly ColorTheme _theme;
        /// <summary>
        /// Embedded control supplied by the host, possibly null. Updates made from background
        /// continuations reach it through its Dispatcher.
        /// </summary>
        private readonly SignInControl _signInControl;
        /// <summary>
        /// Non-null only while a sign-in window exists. ShowEnterKey and PromptForSignIn set it,
        /// and it is cleared after the dialog closes, by RestartSignIn or by SignInToAccountAsync.
        /// Dispatched delegates check it again because it can be cleared before they run.
        /// </summary>
        private SignInWindow _signInWnd;
        /// <summary>
        /// Non-null while the modeless account window is open. The Closed handler resets it, so
        /// ShowAccountWindow focuses the open window instead of creating a second one.
        /// </summary>
        private AccountWindow _accountWnd;
        /// <summary>
        /// Native handle set as the dialogs' owner through WindowInteropHelper, since the owner may
        /// not be a WPF window.
        /// </summary>
        private readonly IntPtr _parentHwnd;
        /// <summary>
        /// These two flags are stored by SignIn and read by PromptForSignIn, which takes no
        /// parameters. RestartSignIn re-enters SignIn with plain true and mandatory false, which
        /// overwrites them.
        /// </summary>
        private bool _plainSignInExperience;
        private bool _signInIsMandatory;
        /// <summary>
        /// HandleAuthorizationResponse and RefreshSignInAsync set this to true when a profile fetch
        /// starts. After SignIn returns, GetAccessToken and GetSignInToken read it to decide
        /// whether to wait on the completion event, so they block only when a fetch really began.
        /// </summary>
        private bool _signInTaskBegun;
        private IContentProvider _defaultProvider;

        /// <summary>
        /// Takes all state from its arguments. It also fills in the view models of the optional
        /// embedded sign-in and buy controls, so they show the profile as it is at construction.
        /// </summary>
        public AccountControllerImpl(ProductData product, UserProfile profile,
                           IProductCallback callback, IContentProvider provider, ColorTheme theme, SignInControl signInControl, BuyNowControl buyControl, IntPtr parentHwnd)
        {
            _product = product;
            _profile = profile;
            _callback = callback;
            _provider = provider;
            // Fallback palette used when theme is null, so later brush creation can read _theme
            // without a null check.
            _theme = theme ?? new ColorTheme
            {
                AccountControlForeground = Colors.Black,
                AccountControlBackground = Colors.White,
                BannerControlForeground = Colors.LightYellow,
                BannerControlBackground = Colors.Salmon,
                SignInControlForeground = Colors.DarkOliveGreen,
                SignInControlBackground = Colors.LightGray
            };
            _parentHwnd = parentHwnd;
            _signInControl = signInControl;

            if (_signInControl != null)
            {
                // FirstRun follows HasAccount: a profile with HasAccount false gives FirstRun
                // true. The embedded control is never marked mandatory here.
                _signInControl.DataContext = new ProfileViewModel(this)
                {
                    FirstRun = !_profile.HasAccount,
                    SignInMandatory = false,
                    Loading = false,
                    ShowBuyNow = _profile.CanPurchase,
                    AccountForeground = new SolidColorBrush(_theme.AccountControlForeground),
                    AccountBackground = new SolidColorBrush(_theme.AccountControlBackground),
                    SignInControlForeground = new SolidColorBrush(_theme.SignInControlForeground),
                    SignInControlBackground = new SolidColorBrush(_theme.SignInControlBackground),
                };
                _signInControl.SetRegisteredUser(_profile.IsRegistered);
                _signInControl.Update(_profile.IsSignedIn, _profile.DisplayName, _profile.EmailAddress, _profile.ProfilePictureUrl);
            }

            // The buy control gets only a ProductViewModel bound back to this controller.
            if (buyControl != null)
                buyControl.DataContext = new ProductViewModel(this);
        }

        #region IAccountController methods
        /// <summary>
        /// In plain mode the test is IsSignedIn, otherwise IsRegistered. Example: a registered user
        /// who is not signed in, with plain false, gives needsSignIn false and IsSignedIn false, so
        /// it returns true with no prompt and no refresh. The same user with plain true is
        /// prompted. It returns the prompt's dialog result, otherwise true.
        /// </summary>
        public bool SignIn(bool plain, bool mandatory)
        {
            // Must be stored before PromptForSignIn runs, since that method reads these fields to
            // build its view model.
            _plainSignInExperience = plain;
            _signInIsMandatory = mandatory;

            var needsSignIn = !_profile.IsRegistered;
            if (plain)
                needsSignIn = !_profile.IsSignedIn;
            if (needsSignIn)
                return PromptForSignIn();
            if (_profile.IsSignedIn)
                RegisteredSignInAsync();
            return true;
        }

        /// <summary>
        /// Builds the same sign-in view as PromptForSignIn, but as an embedded control, always
        /// plain and never mandatory. Its authorization response goes to
        /// HandleAuthorizationResponse, so finishing sign-in in the control follows the same
        /// profile-fetch path as the window.
        /// </summary>
        public SignInWebviewControl GetSignInWebviewControl()
        {
            var access = new ServerAccess(_product);
            var vm = new SignInViewModel(this)
            {
                PlainSignIn = true,
                SignInContentUri = access.GetSignInUrl(),
                SignedIn = _profile.IsSignedIn,
                Key = _profile.SoftwareKey,
                BannerForeground = new SolidColorBrush(_theme.BannerControlForeground),
                BannerBackground = new SolidColorBrush(_theme.BannerControlBackground),
                UserCanRegister = _profile.CanRegister,
                CurrentViewState = string.Empty,
                PriorViewState = string.Empty
            };
            vm.ProductVm.Language = _product.LanguageCode;
            vm.ProductVm.ProductName = _product.Name;
            vm.ProductVm.Logo = _product.Logo;
            vm.ProductVm.InWindowsStartMenu = _product.InWindowsStartMenu;
            vm.ProductVm.Price = _product.Price;
            vm.ProfileVm.FirstRun = !_profile.HasAccount;
            vm.ProfileVm.SignInMandatory = false;
            vm.ProfileVm.Loading = false;
            vm.ProfileVm.Registered = _profile.IsRegistered;
            vm.ProfileVm.ShowBuyNow = _profile.CanPurchase;
            vm.ProfileVm.AccountForeground = new SolidColorBrush(_theme.AccountControlForeground);
            vm.ProfileVm.AccountBackground = new SolidColorBrush(_theme.AccountControlBackground);
            vm.ProfileVm.SignInControlForeground = new SolidColorBrush(_theme.SignInControlForeground);
            vm.ProfileVm.SignInControlBackground = new SolidColorBrush(_theme.SignInControlBackground);
            // Pushes the current identity fields (signed-in state, name, email, picture) into the
            // profile view model.
            vm.ProfileVm.Update(_profile.IsSignedIn, _profile.DisplayName, _profile.EmailAddress, _profile.ProfilePictureUrl);
            vm.PurchaseVm.ProductName = _product.Name;
            // Trial figures are copied once; later changes to the profile do not reach this
            // control unless it is rebuilt.
            vm.PurchaseVm.TrialLength = _profile.TrialLength;
            vm.PurchaseVm.DaysRemaining = _profile.TrialDaysLeft;
            vm.PurchaseVm.TrialExtensionDays = _profile.TrialExtensionDays;
            vm.PurchaseVm.IsExtendedTrial = _profile.TrialIsExtended;
            vm.PurchaseVm.TrialExtensionNoticeCount = _profile.TrialExtensionExpirationNotifications;

            return new SignInWebviewControl
            {
                DataContext = vm,
                ClientAuthorizationResponse = HandleAuthorizationResponse
            };
        }

        /// <summary>
        /// Thin wrapper; SignOutOfAccount does the work and always returns true.
        /// </summary>
        public bool SignOut()
        {
            return SignOutOfAccount();
        }

        /// <summary>
        /// Returns silently unless the profile holds a token with both an access and a refresh
        /// string, and again when offline. The refresh task is started but not awaited.
        /// </summary>
        public void RefreshSignIn()
        {
            if (_profile.Token == null
                || String.IsNullOrEmpty(_profile.Token.AccessToken)
                || String.IsNullOrEmpty(_profile.Token.RefreshToken))
                return;
            if (UI.Helpers.HaveInternetConnection(false))
                RefreshSignInAsync();
        }

        public bool IsSignedIn()
        {
            return _profile.IsSignedIn;
        }
 
        /// <summary>
        /// Opens the sign-in window directly in the enter-key view state, with no sign-in URL and
        /// no authorization handler, so this dialog cannot start a profile fetch. Keys are handled
        /// through UnlockProductFromKey. Returns true only when the dialog result is true.
        /// </summary>
        public bool ShowEnterKey()
        {
            var vm = new SignInViewModel(this)
            {
                PlainSignIn = false,
                SignInContentUri = null,
                SignedIn = _profile.IsSignedIn,
                Key = _profile.SoftwareKey,
                BannerForeground = new SolidColorBrush(_theme.BannerControlForeground),
                BannerBackground = new SolidColorBrush(_theme.BannerControlBackground),
                UserCanRegister = _profile.CanRegister,
                CurrentViewState = "EnterKeyViewState",
                PriorViewState = string.Empty
            };
            vm.ProductVm.Language = _product.LanguageCode;
            vm.ProductVm.ProductName = _product.Name;
            vm.ProductVm.Logo = _product.Logo;
            vm.ProductVm.InWindowsStartMenu = _product.InWindowsStartMenu;
            vm.ProductVm.Price = _product.Price;

            _signInWnd = new SignInWindow { DataContext = vm, Owner = null, ClientAuthorizationResponse = null };
            // The second argument marks the trial as expired: TrialDaysLeft of 0 or -3 gives true,
            // and 5 gives false.
            _signInWnd.Update(_profile.IsSignedIn, _profile.TrialDaysLeft <= 0, _profile.DisplayName, _profile.EmailAddress,
                            _profile.ProfilePictureUrl);
            // Setting Owner through the interop helper makes the native parent own the WPF dialog;
            // the WPF Owner is left null above.
            var interop = new WindowInteropHelper(_signInWnd) { Owner = _parentHwnd };
            // ShowDialog blocks this thread until the window closes.
            var isDialogResult = _signInWnd.ShowDialog();
            if (!isDialogResult.HasValue)
            {
                // didn't close through Accept or Cancel buttons, must've just closed the window (app shutting down...)
                Log.Error("SignInWindow.ShowDialog returned prematurely (app shutting down?)");
            }
            // Checked because another path (RestartSignIn or SignInToAccountAsync) may already
            // have cleared the field while the dialog was open.
            if (_signInWnd != null)
            {
                _signInWnd.DataContext = null;
                _signInWnd = null;
            }
            // A null dialog result counts as false.
            return isDialogResult.HasValue && isDialogResult.Value;	// may be no message loop, like in unit tests
        }

        /// <summary>
        /// Keeps at most one account window: a second call focuses the existing one. The window is
        /// modeless, so Show returns at once.
        /// </summary>
        public void ShowAccountWindow()
        {
            if (_accountWnd != null)
                _accountWnd.Focus();
            else
            {
                var productVm = new ProductViewModel(this);
                productVm.Language = _product.LanguageCode;
                var vm = new ProfileViewModel(this)
                {
                    FirstRun = false,
                    SignInMandatory = false,
                    Loading = false,
                    Registered = _profile.IsRegistered,
                    ShowBuyNow = _profile.CanPurchase,
                    AccountForeground = new SolidColorBrush(_theme.AccountControlForeground),
                    AccountBackground = new SolidColorBrush(_theme.AccountControlBackground),
                    SignInControlForeground = new SolidColorBrush(_theme.SignInControlForeground),
                    SignInControlBackground = new SolidColorBrush(_theme.SignInControlBackground)
                };
                vm.Update(_profile.IsSignedIn, _profile.DisplayName, _profile.EmailAddress, _profile.ProfilePictureUrl);
                _accountWnd = new AccountWindow { DataContext = vm, Owner = null };
                var interop = new WindowInteropHelper(_accountWnd) { Owner = _parentHwnd };
                _accountWnd.Show();
                // Clearing the field on close lets the next call create a fresh window.
                _accountWnd.Closed += (obj, args) =>
                    {
                        _accountWnd.DataContext = null;
                        _accountWnd = null;
                    };
            }
        }

        /// <summary>
        /// Returns an empty string when offline, or when the user is still not signed in after
        /// prompting. Otherwise it asks ServerAccess for a token from the current profile. It must
        /// be called on a thread that can show the modal prompt, and that thread then blocks until
        /// any fetch started during the prompt completes.
        /// </summary>
        public string GetAccessToken()
        {
            // The connection check gets false only when the profile has the test display name.
            if (!UI.Helpers.HaveInternetConnection(!IsUnitTestRunning()))
                return String.Empty;

            // Shortcut for applications that don't care whether user is actually signed in. Just prompt
            // the user to log in if they're not. Used by apps that just need to talk to the cloud storage
            // and backend.
            if (!_profile.IsSignedIn)
            {
                // A new unsignalled event for each prompt, so a Set left on the previous event
                // instance cannot release this wait.
                _signInCompletionEvent = new AutoResetEvent(false);
                // Cleared so that only a fetch started during this SignIn call causes a wait.
                _signInTaskBegun = false;
                if (!SignIn(true, false))
                    return String.Empty;
                if (_signInTaskBegun)
                {
                    _signInTaskBegun = false;	// for good measure, so a spurious signal doesn't mess this up later
                    // WaitOne with no timeout blocks until a fetch continuation calls Set, which
                    // happens on both success and failure.
                    if (!_signInCompletionEvent.WaitOne())
                        return String.Empty;
                }
                // The event only says the fetch ended, so the profile is checked again to tell
                // success from failure or cancel.
                if (!_profile.IsSignedIn)	// may have failed or been canceled..
                    return String.Empty;
            }

            if (!_profile.IsSignedIn)
                return String.Empty;

            var access = new ServerAccess(_product);
            return access.GetAccessToken(_profile);
        }

        /// <summary>
        /// Same flow as GetAccessToken, differing only in the final ServerAccess call. Both rely on
        /// _signInTaskBegun and the shared event, so changes must keep them in step.
        /// </summary>
        public string GetSignInToken()
        {
            if (!UI.Helpers.HaveInternetConnection(!IsUnitTestRunning()))
                return String.Empty;

            // Shortcut for applications that don't care whether user is actually signed in. Just prompt
            // the user to log in if they're not. Used by apps that just need to talk to the cloud storage
            // and backend.
            if (!_profile.IsSignedIn)
            {
                _signInCompletionEvent = new AutoResetEvent(false);
                _signInTaskBegun = false;
                if (!SignIn(true, false))
                    return String.Empty;
                if (_signInTaskBegun)
                {
                    _signInTaskBegun = false;	// for good measure, so a spurious signal doesn't mess this up later
                    if (!_signInCompletionEvent.WaitOne())
                        return String.Empty;
                }
                if (!_profile.IsSignedIn)	// may have failed or been canceled..
                    return String.Empty;
            }

            if (!_profile.IsSignedIn)
                return String.Empty;

            var access = new ServerAccess(_product);
            return access.GetSignInToken(_profile);
        }

        public void CacheUserProfile()
        {
            // The profile is written to the folder configured in the product data.
            HelpersImpl.CacheUserProfile(_profile, _product.ProfileCacheFolder);
        }

        /// <summary>
        /// After overwriting the profile from the cache, it re-renders the embedded control on that
        /// control's dispatcher. Invoke blocks until the update has run, so this can be called from
        /// any thread.
        /// </summary>
        public void RestoreUserProfileFromCache()
        {
            HelpersImpl.RestoreUserProfileFromCache(_profile, _product.ProfileCacheFolder);

            if (_signInControl != null)
                _signInControl.Dispatcher.Invoke(
                    new Action(
                        delegate
                            {
                                _signInControl.Update(_profile.IsSignedIn, _profile.DisplayName, _profile.EmailAddress,
                                                     _profile.ProfilePictureUrl);
                            }));
        }

        public UserProfile ProfileData
        {
            get { return _profile; }
        }
		#endregion

        #region callbacks from the client windows


        /// <summary>
        /// Receives the raw authorization response from the sign-in window or webview control. A
        /// signed-in profile is refreshed from its own data; otherwise the parsed code is exchanged
        /// for a profile. Two chained continuations follow: the first copies the result or records
        /// an error message, the second reports the outcome and signals the event. Failure means a
        /// non-empty message, for example "Exception thrown: \n..." from a faulted fetch.
        /// </summary>
        private void HandleAuthorizationResponse(string response)
        {
            var access = new ServerAccess(_product);
            var auth = Helpers.ParseAuthorizationCode(response);
            // Captured on the calling UI thread; the continuations may run elsewhere, where
            // CurrentDispatcher would name a different dispatcher.
            var dispatcher = Dispatcher.CurrentDispatcher;
            if (_signInControl != null)
                _signInControl.BeginUpdate();
            var profileTask = _profile.IsSignedIn ? access.GetUserProfileAsync(_profile) : access.GetUserProfileAsync(auth);	// if we're just refreshing, there will be no auth found
            var tcs = new TaskCompletionSource<bool>();
            var result = String.Empty;
            // Set before the continuations are attached, so a caller blocked in GetAccessToken
            // finds it true once the dialog closes.
            _signInTaskBegun = true;
            profileTask.ContinueWith(antecedentTask =>
                {
                    if (antecedentTask.IsFaulted)
                    {
                        result = HandleAggregateException(antecedentTask.Exception);
                        tcs.TrySetResult(false);
                    }
                    else
                        _profile.MemberwiseCopy(antecedentTask.Result);
                }).ContinueWith(t =>
                    {
                        if (String.IsNullOrEmpty(result))
                            OnSuccessfulSignIn();
                        else
                        {
                            OnUnsuccessfulSignIn(result);
                            // A failed sign-in clears the profile before the window is shown
                            // again, so the new attempt does not start with stale tokens. The
                            // windows belong to the UI thread, so the restart is queued there.
                            _profile.Clear();
                            dispatcher.BeginInvoke(new Action(RestartSignIn));
                        }
                        // Signalled on both outcomes, so a waiting token call always wakes and
                        // then checks IsSignedIn itself.
                        _signInCompletionEvent.Set();   // this may be a no-op if GetAccessToken isn't being used
                    });
        }

        /// <summary>
        /// Closes and drops the current sign-in window, then calls SignIn in plain, non-mandatory
        /// mode, which prompts again if the profile is not signed in. It touches windows, so it
        /// must run on their UI thread, and callers queue it through a captured dispatcher. Because
        /// the prompt is modal, it blocks until the new dialog closes.
        /// </summary>
        private void RestartSignIn()
        {
            if (_signInWnd != null)
            {
                // Closing ends the ShowDialog still running in PromptForSignIn or ShowEnterKey;
                // their cleanup then finds the field already null.
                _signInWnd.Close();
                _signInWnd.DataContext = null;
                _signInWnd = null;
            }
            SignIn(true, false);
        }

        #endregion

        #region helpers and private methods

        // Present a window here for login/out and gets the user profile (token)
        // False to exit (app is to block until this is done, unless we have cached credentials)
        private bool PromptForSignIn()
        {
            var access = new ServerAccess(_product);
            var vm = new SignInViewModel(this)
            {
                PlainSignIn = _plainSignInExperience,
                SignInContentUri = access.GetSignInUrl(),
                SignedIn = _profile.IsSignedIn,
                Key = _profile.SoftwareKey,
                BannerForeground = new SolidColorBrush(_theme.BannerControlForeground),
                BannerBackground = new SolidColorBrush(_theme.BannerControlBackground),
                UserCanRegister = _profile.CanRegister,
                CurrentViewState = string.Empty,
                PriorViewState = string.Empty
            };
            vm.ProductVm.Language = _product.LanguageCode;
            vm.ProductVm.ProductName = _product.Name;
            vm.ProductVm.Logo = _product.Logo;
            vm.ProductVm.InWindowsStartMenu = _product.InWindowsStartMenu;
            vm.ProductVm.Price = _product.Price;
            vm.ProfileVm.FirstRun = !_profile.HasAccount;
            // Comes from the most recent SignIn call, not from the profile.
            vm.ProfileVm.SignInMandatory = _signInIsMandatory;
            vm.ProfileVm.ShowBuyNow = _profile.CanPurchase;
            vm.ProfileVm.Update(_profile.IsSignedIn, _profile.DisplayName, _profile.EmailAddress, _profile.ProfilePictureUrl);
            vm.PurchaseVm.ProductName = _product.Name;
            vm.PurchaseVm.TrialLength = _profile.TrialLength;
            vm.PurchaseVm.DaysRemaining = _profile.TrialDaysLeft;
            vm.PurchaseVm.TrialExtensionDays = _profile.TrialExtensionDays;
            vm.PurchaseVm.IsExtendedTrial = _profile.TrialIsExtended;
            vm.PurchaseVm.TrialExtensionNoticeCount = _profile.TrialExtensionExpirationNotifications;
            // Only for extended trials. Each change of the view state into the expired view adds
            // one to the profile's notice count, so showing the expired view twice in one dialog
            // adds 2.
            if (_profile.TrialIsExtended)
                vm.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName == "CurrentViewState" && vm.CurrentViewState == "ExpiredViewState")
                        _profile.TrialExtensionExpirationNotifications++;
                };
            // Unlike ShowEnterKey, the authorization handler is wired here, so finishing the web
            // sign-in starts the profile fetch.
            _signInWnd = new SignInWindow { DataContext = vm, Owner = null, ClientAuthorizationResponse = HandleAuthorizationResponse };
            _signInWnd.Update(_profile.IsSignedIn, _profile.TrialDaysLeft <= 0, _profile.DisplayName, _profile.EmailAddress,
                            _profile.ProfilePictureUrl);
            var interop = new WindowInteropHelper(_signInWnd) { Owner = _parentHwnd };
            // Blocks until the window closes; a fetch started meanwhile may finish before or after
            // this returns.
            var isDialogResult = _signInWnd.ShowDialog();
            if (!isDialogResult.HasValue)
            {
                // didn't close through Accept or Cancel buttons, must've just closed the window (app shutting down...)
                Log.Error("SignInWindow.ShowDialog returned prematurely (app shutting down?)");
            }
            if (_signInWnd != null)
            {
                _signInWnd.DataContext = null;
                _signInWnd = null;
            }
            return isDialogResult.HasValue && isDialogResult.Value;	// may be no message loop, like in unit tests
        }

        // Let's kick off the server to update the token and refresh the profile token, not that we're waiting for an answer
        private void RegisteredSignInAsync()
        {
            // Does nothing when offline; the refresh task is not observed.
            if (UI.Helpers.HaveInternetConnection(false))
                RefreshSignInAsync();
        }

        /// <summary>
        /// Runs on the thread of the fetch continuation. UI updates are queued with BeginInvoke
        /// rather than Invoke, and each delegate checks its field again before use. The host's
        /// OnSignedIn runs on the continuation's thread. Cookie entries for the fixed host list are
        /// removed last.
        /// </summary>
        private void OnSuccessfulSignIn()
        {
            if (_signInWnd != null)
            {
                // refresh ourselves on the ui thread, without waiting: that thread may be blocked in
                // GetAccessToken or GetSignInToken until this sign-in completes
                _signInWnd.Dispatcher.BeginInvoke(
                    new Action(
                        delegate
                        {
                            if (_signInWnd != null)
                                _signInWnd.Update(_profile.IsSignedIn, _profile.TrialDaysLeft <= 0, _profile.DisplayName, _profile.EmailAddress,
                                                _profile.ProfilePictureUrl);
                        }));
            }

            if (_signInControl != null)
                _signInControl.Dispatcher.BeginInvoke(
                    new Action(
                        delegate
                        {
                            if (_signInControl != null)
                                _signInControl.Update(_profile.IsSignedIn, _profile.DisplayName, _profile.EmailAddress,
                                                    _profile.ProfilePictureUrl);
                        }));

            if (_callback != null)
                _callback.OnSignedIn();

            DeleteThirdPartyAuthenticationCookies();
        }

        private void OnUnsuccessfulSignIn(string message)
        {
            // The message is logged as a warning and passed to the host when a callback exists; no
            // exception is thrown.
            Log.Warning(message);
            if (_callback != null)
                _callback.OnSignInError(message);
        }

        /// <summary>
        /// Builds one message from the inner exceptions of the aggregate and logs each one.
        /// Example: one exception "timeout" with inner "socket closed" gives "Exception thrown:
        /// \ntimeout\nsocket closed". A null aggregate gives an empty string, which callers treat
        /// as success.
        /// </summary>
        private static string HandleAggregateException(AggregateException aggregateEx)
        {
            if (aggregateEx == null)
                return String.Empty;
            var message = "Exception thrown: ";
            aggregateEx.Handle((ex) =>
                {
                    Log.Exception(ex);
                    message += "\n" + ex.Message;
                    if (ex.InnerException != null)
                        message += "\n" + ex.InnerException.Message;
                    // Returning true marks each exception handled, so Handle does not rethrow.
                    return true;	// exception handled
                });
            return message;
        }

        /// <summary>
        /// Created on first use by GetContent and reused afterwards.
        /// </summary>
        private IContentProvider DefaultProvider { get { return _defaultProvider ?? (_defaultProvider = new DefaultContentProvider()); } }


        /// <summary>
        /// Detects a test run by one fixed display name. On a match, the connection checks receive
        /// false and sign-out skips cookie removal.
        /// </summary>
        private bool IsUnitTestRunning()
        {
            return _profile.DisplayName == "identity.common.testuser";
        }

        /// <summary>
        /// A failure is only logged with the Win32 error code and never thrown, so sign-out
        /// continues.
        /// </summary>
        private static void ClearSessionCookies()
        {
            if (!NativeMethods.InternetSetOption(IntPtr.Zero, InternetOptionEndBrowserSession, IntPtr.Zero, 0))
            {
                var error = Marshal.GetLastWin32Error();
                Log.Warning(String.Format("InternetSetOption(INTERNET_OPTION_END_BROWSER_SESSION) failed. Err={0}", error));
            }
        }

        /// <summary>
        /// Collects the distinct cookie cache entry names whose URL contains either of two
        /// hard-coded host names, then deletes each entry. Enumeration finishes completely before
        /// any delete runs, because the list is filled first.
        /// </summary>
        private static void DeleteThirdPartyAuthenticationCookies()
        {
            // whitelist...
            var cookies = new List<string>();
            // Null names are skipped and repeated names are dropped by the Contains check before
            // they are added.
            foreach (string cookie in NextCookie().Where(cookie => cookie != null && !cookies.Contains(cookie) && (cookie.Contains(@"google.com") || cookie.Contains(@"twitter.com"))))
                cookies.Add(cookie);
            // Select is lazy, so this empty loop is what actually calls DeleteUrlCacheEntry for
            // each entry. The returned results are discarded.
            foreach (bool result in cookies.Select(NativeMethods.DeleteUrlCacheEntry))
            {
            }
        }

        /// <summary>
        /// Lazy iterator over cache entries that match the "cookie:" pattern, yielding each entry's
        /// source URL name. It uses the two-call pattern: a first call with no buffer only reports
        /// the size needed.
        /// </summary>
        private static IEnumerable<string> NextCookie()
        {
            var neededBytes = 0;
            NativeMethods.FindFirstUrlCacheEntry("cookie:", IntPtr.Zero, ref neededBytes);
            // This error right after the sizing call means there are no cookie entries, so nothing
            // is yielded and no buffer is allocated.
            if (Marshal.GetLastWin32Error() == ErrorNoMoreItems)
                yield break;

            var bufferByteSize = neededBytes;
            var bufferPtr = Marshal.AllocHGlobal(bufferByteSize);
            try
            {
                // The second call fills the buffer with the first entry and returns the
                // enumeration handle used by the later calls.
                var hEnumHandle = NativeMethods.FindFirstUrlCacheEntry("cookie:", bufferPtr, ref neededBytes);
                bool successful;
                do
                {
                    // The entry is copied out of the unmanaged buffer before the next call
                    // overwrites it.
                    var cacheItem = (NativeMethods.INTERNET_CACHE_ENTRY_INFO)Marshal.PtrToStructure(bufferPtr,
                           typeof(NativeMethods.INTERNET_CACHE_ENTRY_INFO));

                    // Reset to the real buffer size before each call, because the API writes the
                    // required size back into this variable.
                    neededBytes = bufferByteSize;

                    // The next entry is fetched before the current name is yielded; the copied
                    // struct keeps the current one intact.
                    successful = NativeMethods.FindNextUrlCacheEntry(hEnumHandle, bufferPtr, ref neededBytes);

                    // Code run by the caller's loop executes between two native fetches, while the
                    // enumeration handle stays open.
                    yield return cacheItem.lpszSourceUrlName;

                    // A failure other than the end of the list enlarges the buffer when the
                    // reported size exceeds it, and the loop continues. Any other failure ends the
                    // loop.
                    if (!successful && Marshal.GetLastWin32Error() != ErrorNoMoreItems)
                    {
                        //if neededBytes was greater than the bufferSize update the buffer
                        if (neededBytes > bufferByteSize)
                        {
                            bufferByteSize = neededBytes;
                            // ReAllocHGlobal may move the block, so bufferPtr is reassigned; the
                            // finally frees whichever block is current.
                            bufferPtr = Marshal.ReAllocHGlobal(bufferPtr, (IntPtr)bufferByteSize);
                            //the last call had failed due to insufficient buffer. Set 'successful' to true so we can make
                            //another attempt using the new buffer
                            successful = true;
                        }

                    }
                } while (successful);
                NativeMethods.FindCloseUrlCache(hEnumHandle);
            }
            finally
            {
                // In an iterator, the finally runs when enumeration completes or when the
                // enumerator is disposed, which foreach does on exit.
                Marshal.FreeHGlobal(bufferPtr);
            }
        }

        #endregion

        #region content strings

        /// <summary>
        /// Starts from the default provider's content and then applies the client provider's
        /// content for the same type, so client values are applied after the defaults.
        /// </summary>
        public ContentViewModel GetContent(ContentType contentType)
        {
            var content = new ContentViewModel();
            content.CopyFrom(DefaultProvider.GetContent(contentType));
            if (_provider != null)
            {
                content.CopyFrom(_provider.GetContent(contentType));
            }
            return content;
        }
        #endregion Content strings

        public Uri GetHelpLink(AssistanceType linkType)
        {
            // Without a client provider, every link type maps to the same fixed address.
            return _provider != null
                    ? _provider.GetHelpLink(linkType)
                    : new Uri("http://www.vendor.example");
        }

        #region callbacks to the client
        /// <summary>
        /// These forwarders call the host's handler when a callback exists and do nothing
        /// otherwise.
        /// </summary>
        public void PurchaseProduct()
        {
            if (_callback != null)
                _callback.Purchase();
        }

        public void RegisterProduct()
        {
            if (_callback != null)
                _callback.Register();
        }

        public void SubscribeNewsletter()
        {
            if (_callback != null)
                _callback.Subscribe();
        }

        public void TakeSurvey()
        {
            if (_callback != null)
                _callback.Survey();
        }

        /// <summary>
        /// Acts only when the host reports that the trial was extended. It then refreshes the open
        /// window and calls RestartSignIn, which closes the window and prompts again with the new
        /// trial figures. Both touch windows, so this must run on their UI thread.
        /// </summary>
        public void ExtendTrial()
        {
            if (_callback != null && _callback.ExtendTrial())
            {
                if (_signInWnd != null)
                    _signInWnd.Update(_profile.IsSignedIn, _profile.TrialDaysLeft <= 0, _profile.DisplayName, _profile.EmailAddress,
                                    _profile.ProfilePictureUrl);
                RestartSignIn();
            }
        }
        #endregion

        #region callbacks to the sign in window

        // Kicks off the sign in window if not signed in, otherwise refreshes the sign in
        public Task<bool> SignInToAccountAsync()
        {
            // FromCurrentSynchronizationContext throws InvalidOperationException when the thread
            // has no synchronization context, so this must be called from the UI thread.
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            if (!_profile.IsSignedIn)   // invoke sign in window if not signed in
                return Task.Factory.StartNew(() => SignIn(true, false), new CancellationToken(false), TaskCreationOptions.None, scheduler);

            // The signed-in path expects an open sign-in window and throws otherwise.
            if (_signInWnd == null)
                throw new InvalidOperationException("Expecting a UI.Windows.SignInWindow in this callback");
            // The returned task is the refresh's own task, so awaiting it does not wait for the
            // window-closing continuation below.
            var task = RefreshSignInAsync();
            // The first continuation only forwards the result. The second runs on the UI scheduler
            // and, when the refresh succeeded, closes and drops the sign-in window.
            task.ContinueWith(antecedentTask => antecedentTask.Result).ContinueWith(t =>
                                                {
                                                    // refresh ourselves on the ui thread
                                                    if (t.Result && _signInWnd != null)
                                                        _signInWnd.Dispatcher.Invoke(
                                                            new Action(
                                                                delegate
                                                                    {
                                                                        if (_signInWnd != null)
                                                                        {
                                                                            _signInWnd.Close();
                                                                            _signInWnd.DataContext = null;
                                                                            _signInWnd = null;
                                                                        }
                                                                    }));
                                                    return t.Result;
                                                }, scheduler);
            return task;
        }

        /// <summary>
        /// Refreshes from the existing profile. The returned task completes in the first
        /// continuation (true when the fetch succeeds, false when it faults), before success or
        /// failure is reported in the second. A caller that awaits it can therefore resume before
        /// OnSuccessfulSignIn has run.
        /// </summary>
        public Task<bool> RefreshSignInAsync()
        {
            var access = new ServerAccess(_product);
            // Captured on the calling thread so RestartSignIn is queued to that thread's
            // dispatcher.
            var dispatcher = Dispatcher.CurrentDispatcher;
            if (_signInControl != null)
                _signInControl.BeginUpdate();
            var profileTask = access.GetUserProfileAsync(_profile);
            var tcs = new TaskCompletionSource<bool>();
            var result = String.Empty;
            // Lets a token call that is waiting know that this fetch will signal the completion
            // event.
            _signInTaskBegun = true;
            profileTask.ContinueWith(antecedentTask =>
                                            {
                                                if (antecedentTask.IsFaulted)
                                                {
                                                    result = HandleAggregateException(antecedentTask.Exception);
                                                    tcs.TrySetResult(false);
                                                }
                                                else
                                                {
                                                    _profile.MemberwiseCopy(antecedentTask.Result);
                                                    tcs.TrySetResult(true);
                                                }
                                            }).ContinueWith(t =>
                                                            {
                                                                if (String.IsNullOrEmpty(result))
                                                                    OnSuccessfulSignIn();
                                                                else
                                                                {
                                                                    OnUnsuccessfulSignIn(result);
                                                                    // Clearing before the restart means the new prompt
                                                                    // starts from an empty profile rather than the
                                                                    // failed tokens.
                                                                    _profile.Clear();
                                                                    // A failed refresh clears the profile and prompts
                                                                    // for sign-in again, on the UI thread.
                                                                    dispatcher.BeginInvoke(new Action(RestartSignIn));
                                                                }
                                                                // Signalled on both outcomes, matching
                                                                // HandleAuthorizationResponse.
                                                                _signInCompletionEvent.Set();   // this may be a no-op if GetAccessToken isn't being used
                                                            });
            return tcs.Task;
        }

        // Signs the user out, updates the sign in window and control and clears the authentication cookies
        public bool SignOutOfAccount()
        {
            // Clear out the tokens
            _profile.OnSignOut();

            // The window and control are updated directly, not through a dispatcher, so this must
            // run on the thread that owns them.
            if (_signInWnd != null)
            {
                _signInWnd.Update(_profile.IsSignedIn, _profile.TrialDaysLeft <= 0, _profile.DisplayName, _profile.EmailAddress,
                                _profile.ProfilePictureUrl);
            }
            if (_signInControl != null)
                _signInControl.Update(_profile.IsSignedIn, _profile.DisplayName, _profile.EmailAddress, _profile.ProfilePictureUrl);

            // get rid of persistent IE cookies..while in theory this shouldn't be a problem, in practice
            // it is - e.g. picasa login will blow up if there's a cookie lurking
            // instead we'll just delete some credential cookies specifically
            // but we don't want to do this if under unit test...
            if (!IsUnitTestRunning())
            {
                DeleteThirdPartyAuthenticationCookies();
                ClearSessionCookies();
            }

            if (_callback != null)
                _callback.OnSignedOut();

            // Always returns true; the outcome of the cookie cleanup is not reported.
            return true;
        }

        /// <summary>
        /// The host callback is required, and the host turns the key into a license; a rejected key
        /// returns false. The key "reset" in any case (for example "RESET") returns true after the
        /// trial display is updated, without storing the key or changing the registered state. Any
        /// other accepted key is stored and the control's registered state is refreshed.
        /// </summary>
        public bool UnlockProductFromKey(string key)
        {
            if (_callback == null)
                throw new InvalidOperationException("Client is expected to provide a handler for the IProductCallback.Unlock method");
            // product code converts the key to a license
            if (!_callback.Unlock(key))
                return false;

            if (_signInWnd != null)
                _signInWnd.UpdateTrial(_profile.TrialLength, _profile.TrialDaysLeft, _profile.TrialIsExtended,
                                       _profile.TrialDaysLeft <= 0);

            // let control know not to offer to buy
            if (key.ToLower(CultureInfo.InvariantCulture) == "reset")
                return true;
            // Stored only after the host accepted it, so a rejected key never replaces the current
            // one.
            _profile.SoftwareKey = key;
            if (_signInControl != null)
                _signInControl.SetRegisteredUser(_profile.IsRegistered);

            return true;
        }

        public void ShowPurchaseHistory()
        {
            // Like the other forwarders, these do nothing when no callback was supplied.
            if (_callback != null)
                _callback.GoPurchaseHistory();
        }

        public void ShowAccountInformation()
        {
            if (_callback != null)
                _callback.GoAccount();
        }

        public void GetFeedback()
        {
            if (_callback != null)
                _callback.GetFeedback();
        }

        public void BlockAutoStart()
        {
            if (_callback != null)
                _callback.BlockAutoStart();
        }
        #endregion callbacks to the sign in window

        /// <summary>
        /// Static, so all instances of this class share it. Token calls replace it before each
        /// prompt, and fetch continuations Set whichever instance the field holds at that moment.
        /// The initializer keeps Set from meeting null when no token call has run.
        /// </summary>
        private static AutoResetEvent _signInCompletionEvent = new AutoResetEvent(false);
    }
}
