using System.Diagnostics.CodeAnalysis;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet
{
    /// <summary>
    /// The profile view model.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0100:AdvancedNamingRules", Justification = "ViewModel is fine")]
    public class ProfileViewModel : VmBase
    {
        /// <summary>
        /// The profile.
        /// </summary>
        private IProfile _profile;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileViewModel"/> class.
        /// </summary>
        public ProfileViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileViewModel"/> class.
        /// </summary>
        /// <param name="profile">
        /// The profile.
        /// </param>
        public ProfileViewModel(IProfile profile)
        {
            // The constructor sets the field directly, so no PropertyChanged is raised here.
            this._profile = profile;
        }

        /// <summary>
        /// Gets or sets the profile.
        /// </summary>
        public IProfile Profile
        {
            get
            {
                return this._profile;
            }

            set
            {
                // Changes inside the profile object itself are not relayed by this view model.
                this._profile = value;
                this.OnPropertyChanged("Profile");
            }
        }
    }
}
