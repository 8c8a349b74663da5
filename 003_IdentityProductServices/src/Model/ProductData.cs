/*
 * Settable description of the product passed into AccountController: client credentials, language,
 * name, logo, price text, start-menu flag and a profile cache folder path. No values are checked.
 */
using System.Windows.Media;

namespace Identity.Product.Services.Model
{
    public sealed class ProductData
    {
        #region Properties

        public string ClientIdentifier { get; set; }

        public string ClientSecretKey { get; set; }

        public string LanguageCode { get; set; }

        public string Name { get; set; }

        public ImageSource Logo { get; set; }

        public bool InWindowsStartMenu { get; set; }

        public string Price { get; set; }

        public string ProfileCacheFolder { get; set; }        

        #endregion Properties
    }
}
