/*
 * Holds six WPF colors, a foreground and background pair each for the account, banner and sign-in
 * controls; AccountController receives it as its theme argument.
 */
using System.Windows;
using System.Windows.Media;

namespace Identity.Product.Services.Model
{
    public class ColorTheme
    {
        #region Properties

        public Color AccountControlForeground { get; set; }
        public Color AccountControlBackground { get; set; }
        public Color BannerControlForeground { get; set; }
        public Color BannerControlBackground { get; set; }
        public Color SignInControlForeground { get; set; }
        public Color SignInControlBackground { get; set; }

        #endregion Properties
    }
}
