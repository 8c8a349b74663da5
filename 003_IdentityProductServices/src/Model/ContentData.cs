/*
 * A mutable IContent implementation holding a headline, body text and a WPF ImageSource, all
 * settable with no validation.
 */
using System.Windows.Media;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services.Model
{
    public sealed class ContentData : IContent
    {
        #region Properties

        public string Headline { get; set; }

        public string BodyText { get; set; }

        public ImageSource Image { get; set; }

        #endregion Properties
    }
}
