/*
 * Callbacks handed to AccountController for user actions, such as purchase, unlock or feedback,
 * and for sign-in state changes. Only ExtendTrial and Unlock return a bool.
 */
namespace Identity.Product.Services
{
    public interface IProductCallback
    {
        #region Methods

        void Purchase();

        void Register();

        void Subscribe();

        void Survey();

        bool ExtendTrial();

        bool Unlock(string key);

        void GoPurchaseHistory();

        void GoAccount();

        void GetFeedback();

        void BlockAutoStart();

        void OnSignedIn();

        void OnSignedOut();

        void OnSignInError(string message);

        void OnSignInRefused();

        #endregion Methods
    }
}
