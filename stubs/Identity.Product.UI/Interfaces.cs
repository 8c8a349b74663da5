// Stand-in for the sign-in UI library's interfaces (Identity.Product.UI.Interfaces): only what this project calls.
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Interfaces
{
    /// <summary>The values are the UI library's; this project names none of them.</summary>
    public enum ContentType { }

    public enum AssistanceType { }

    public interface IContent
    {
        string Headline { get; set; }
        string BodyText { get; set; }
        ImageSource Image { get; set; }
    }

    public interface IContentProvider
    {
        IContent GetContent(ContentType contentType);
        Uri GetHelpLink(AssistanceType linkType);
    }

    /// <summary>What the sign-in windows and view models call back on the account controller.</summary>
    public interface IAccountController
    {
        void PurchaseProduct();
        void RegisterProduct();
        void SubscribeNewsletter();
        void TakeSurvey();
        void ExtendTrial();
        Task<bool> SignInToAccountAsync();
        bool SignOutOfAccount();
        bool UnlockProductFromKey(string key);
        void ShowPurchaseHistory();
        void ShowAccountInformation();
        void GetFeedback();
        void BlockAutoStart();
    }
}

namespace Identity.Product.UI.Providers
{
    using Identity.Product.UI.Interfaces;

    /// <summary>Blank content; a caller's provider fills in what it has.</summary>
    public sealed class DefaultContentProvider : IContentProvider
    {
        public IContent GetContent(ContentType contentType)
        {
            return new ContentViewModel();
        }

        public Uri GetHelpLink(AssistanceType linkType)
        {
            return null;
        }
    }
}
