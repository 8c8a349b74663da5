using System;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services
{
    /// <summary>
    /// This works as controller to manage an account over APP lifecycle.    
    /// </summary>
    public sealed class AccountController
    {
        #region Fields

        /// <summary>
        /// Every public method forwards to this instance, which is set once in the constructor.
        /// </summary>
        private readonly AccountControllerImpl _impl;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// API Constructor.
        /// </summary>
        /// <param name="product">The product information.</param>        
        /// <param name="profile">The profile instance.</param>        
        /// <param name="callback">For callback returning from services.</param>
        /// <param name="provider">It provides the content and defines its layout.</param>
        /// <param name="theme">It defines color scheme.</param>
        /// <param name="signInControl">UserControl used for sign in.</param>
        /// <param name="buyControl">UserControl used for access purchase page.</param>
        /// <param name="parentHwnd">Reference to parent window if caller app has to define.</param>
        public AccountController(ProductData product, UserProfile profile, IProductCallback callback,
            IContentProvider provider, ColorTheme theme, SignInControl signInControl, BuyNowControl buyControl, IntPtr parentHwnd)
        {
            // The arguments are passed through unchanged, so null handling belongs to AccountControllerImpl.
            _impl = new AccountControllerImpl(product, profile, callback, provider, theme, signInControl, buyControl, parentHwnd);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// This method signs In the user showing Account Window.
        /// </summary>
        /// <param name="plain">True for only showing the controllers that are missing.</param>
        /// <param name="mandatory">True for always showing the dialog.</param>
        public bool SignIn(bool plain, bool mandatory)
        {
            // Returns false rather than throwing when there is no implementation; the other
            // forwarding methods have no such check.
            return _impl != null && _impl.SignIn(plain, mandatory);
        }

        /// <summary>
        /// This method signs out of the account.
        /// </summary>
        public bool SignOut()
        {
            return _impl != null && _impl.SignOutOfAccount();
        }

        /// <summary>
        /// Perform SignIn Refresh if the refresh time comes out
        /// </summary>
        public void RefreshSignIn()
        {
            // Does nothing here on its own; the refresh rules are in AccountControllerImpl.
            _impl.RefreshSignIn();
        }

        /// <summary>
        /// Return SignInWebviewControl.
        /// </summary>
        /// <returns>SignInWebviewControl instance.</returns>
        public SignInWebviewControl GetSignInWebviewControl()
        {
            return _impl.GetSignInWebviewControl();
        }

        /// <summary>
        /// This method checks whether the user is signed in.
        /// </summary>
        /// <returns>True if User is already Signed In; otherwise false.</returns>
        public bool IsSignedIn()
        {
            return _impl.IsSignedIn();
        }

        /// <summary>
        /// This method checks whether the enter key option is to be shown.
        /// </summary>
        public bool ShowEnterKey()
        {
            return _impl.ShowEnterKey();
        }

        /// <summary>
        /// This method opens and shows the account window.
        /// </summary>
        public void ShowAccountWindow()
        {
            _impl.ShowAccountWindow();
        }        

        /// <summary>
        /// This method returns the access token.
        /// </summary>
        /// <returns>The access token.</returns>
        public string GetAccessToken()
        {
            return _impl.GetAccessToken();
        }
        
        /// <summary>
        /// This method returns the sign-in token.
        /// </summary>
        /// <returns>The sign-in token.</returns>
        public string GetSignInToken()
        {
            return _impl.GetSignInToken();
        }

        /// <summary>
        /// Backup user profile 
        /// </summary>
        public void CacheUserProfile()
        {
            // Writes the current profile to the cache so RestoreUserProfileFromCache can read it
            // back later.
            _impl.CacheUserProfile();
        }

        /// <summary>
        /// Recover backed up profile
        /// </summary>
        public void RestoreUserProfileFromCache()
        {
            _impl.RestoreUserProfileFromCache();
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Returns the profile held by the implementation, not a copy of it.
        /// </summary>
        public UserProfile ProfileData
        {
            get { return _impl.ProfileData; }
        }        

        #endregion Properties
    }
}
