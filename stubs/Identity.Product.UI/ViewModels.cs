// Stand-in for the sign-in UI library's view models (Identity.Product.UI.ViewModel): only what this project sets.
using System;
using System.ComponentModel;
using System.Windows.Media;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.UI.ViewModel
{
    public sealed class ContentViewModel : IContent
    {
        public string Headline { get; set; }
        public string BodyText { get; set; }
        public ImageSource Image { get; set; }

        /// <summary>Takes the values the source has; null values keep the current ones.</summary>
        public void CopyFrom(IContent source)
        {
            if (source == null)
                return;
            Headline = source.Headline ?? Headline;
            BodyText = source.BodyText ?? BodyText;
            Image = source.Image ?? Image;
        }
    }

    public sealed class ProductViewModel
    {
        public ProductViewModel(IAccountController controller)
        {
        }

        public string Language { get; set; }
        public string ProductName { get; set; }
        public ImageSource Logo { get; set; }
        public bool InWindowsStartMenu { get; set; }
        public string Price { get; set; }
    }

    public sealed class ProfileViewModel
    {
        public ProfileViewModel(IAccountController controller)
        {
            Controller = controller;
        }

        public IAccountController Controller { get; private set; }
        public bool FirstRun { get; set; }
        public bool SignInMandatory { get; set; }
        public bool Loading { get; set; }
        public bool ShowBuyNow { get; set; }
        public bool Registered { get; set; }
        public Brush AccountForeground { get; set; }
        public Brush AccountBackground { get; set; }
        public Brush SignInControlForeground { get; set; }
        public Brush SignInControlBackground { get; set; }
        public string DisplayName { get; private set; }
        public string EmailAddress { get; private set; }

        public void Update(bool signedIn, string displayName, string emailAddress, string profilePictureUrl)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
            Loading = false;
        }
    }

    public sealed class PurchaseViewModel
    {
        public string ProductName { get; set; }
        public int TrialLength { get; set; }
        public int DaysRemaining { get; set; }
        public int TrialExtensionDays { get; set; }
        public bool IsExtendedTrial { get; set; }
        public int TrialExtensionNoticeCount { get; set; }
        public bool Expired { get; set; }
    }

    public sealed class SignInViewModel : INotifyPropertyChanged
    {
        private string _currentViewState;

        public SignInViewModel(IAccountController controller)
        {
            Controller = controller;
            ProductVm = new ProductViewModel(controller);
            ProfileVm = new ProfileViewModel(controller);
            PurchaseVm = new PurchaseViewModel();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IAccountController Controller { get; private set; }
        public ProductViewModel ProductVm { get; private set; }
        public ProfileViewModel ProfileVm { get; private set; }
        public PurchaseViewModel PurchaseVm { get; private set; }
        public bool PlainSignIn { get; set; }
        public Uri SignInContentUri { get; set; }
        public bool SignedIn { get; set; }
        public string Key { get; set; }
        public Brush BannerForeground { get; set; }
        public Brush BannerBackground { get; set; }
        public bool UserCanRegister { get; set; }
        public string PriorViewState { get; set; }

        public string CurrentViewState
        {
            get { return _currentViewState; }
            set
            {
                PriorViewState = _currentViewState;
                _currentViewState = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CurrentViewState"));
            }
        }
    }
}
