/*
 * Models a user's profile, license and trial state around a Token. Members marked XmlIgnore,
 * including the software key, trial values and the computed flags, are skipped by XmlSerializer,
 * so a serialized profile keeps identity fields, CanPurchase, HasAccount, the token and the
 * notification count.
 */
using System.Xml.Serialization;

namespace Identity.Product.Services.Model
{
    public sealed class UserProfile
    {
        #region Fields

        private Token _token = new Token();

        #endregion Fields

        #region Properties

        [XmlIgnore]
        public bool IsRegistered
        {
            get { return !string.IsNullOrEmpty(SoftwareKey); }
        }

        [XmlIgnore]
        public bool CanRegister { get; set; }

        public bool CanPurchase { get; set; }

        [XmlIgnore]
        public string SoftwareKey { get; set; }

        [XmlIgnore]
        public int TrialLength { get; set; }

        [XmlIgnore]
        public int TrialDaysLeft { get; set; }

        [XmlIgnore]
        public bool TrialIsExtended { get; set; }

        [XmlIgnore]
        public int TrialExtensionDays { get; set; }

        public string ObsaDexId { get; set; }

        public string ProfileName { get; set; }

        public string DisplayName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string EmailAddress { get; set; }

        public bool IsActivated { get; set; }

        public string ProfilePictureUrl { get; set; }

        public bool HasAccount { get; set; }

        public Token Token
        {
            get { return _token; }
            set { _token = value; }
        }

        public int TrialExtensionExpirationNotifications { get; set; }

        [XmlIgnore]
        public bool IsSignedIn
        {
            get
            {
                // Signed in while the access token is present and unexpired; for example, an
                // access token issued an hour ago with ExpiresIn 1800 fails this check.
                if (!string.IsNullOrEmpty(Token.AccessToken) && !Token.IsExpired)
                    return true;

                // An expired access token still counts as signed in if a refresh token exists and
                // RefreshTime has been set past DateTime.MinValue.
                if (!string.IsNullOrEmpty(Token.RefreshToken) && Token.IsRefreshed)
                    return true;

                return false;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Wipes identity fields and revokes the token but leaves HasAccount, CanPurchase,
        /// CanRegister, the software key and trial values as they were.
        /// </summary>
        public void Clear()
        {
            ObsaDexId = string.Empty;
            ProfileName = string.Empty;
            DisplayName = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            EmailAddress = string.Empty;
            IsActivated = false;
            ProfilePictureUrl = string.Empty;
            Token.Revoke();
        }

        public void OnSignOut()
        {
            Token.Revoke();
        }

        /// <summary>
        /// A null source is ignored. CanPurchase, CanRegister, the software key and trial fields
        /// are not copied; the token is copied into the existing Token object rather than shared.
        /// </summary>
        public void MemberwiseCopy(UserProfile copy)
        {
            if (copy == null)
                return;

            ObsaDexId = copy.ObsaDexId;
            ProfileName = copy.ProfileName;
            DisplayName = copy.DisplayName;
            FirstName = copy.FirstName;
            LastName = copy.LastName;
            EmailAddress = copy.EmailAddress;
            IsActivated = copy.IsActivated;
            ProfilePictureUrl = copy.ProfilePictureUrl;
            HasAccount = copy.HasAccount;
            Token.MemberwiseCopy(copy.Token);
            TrialExtensionExpirationNotifications = copy.TrialExtensionExpirationNotifications;
        }

        #endregion Methods
    }
}
